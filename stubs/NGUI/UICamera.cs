// Stand-in for NGUI's UICamera and UIAnchor. FindCameraForLayer returns the first enabled UICamera in
// the scene whose Camera (if it has one) draws the layer.
using UnityEngine;

public class UICamera : MonoBehaviour
{
	public static UICamera FindCameraForLayer(int layer)
	{
		foreach (GameObject root in EngineHost.RootObjects())
			foreach (UICamera c in root.GetComponentsInChildren<UICamera>())
			{
				if (!c.enabled) continue;
				Camera cam = c.GetComponent<Camera>();
				if (cam == null || (cam.cullingMask & (1 << layer)) != 0) return c;
			}
		return null;
	}
}

public class UIAnchor : MonoBehaviour { }

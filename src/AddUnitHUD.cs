/*
 * Spawns the prefab once as a unit HUD under the UI camera that renders the prefab's layer, points
 * its UnitHUD at this object, and then removes this component.
 */
using UnityEngine;

/// <summary>
/// This script allows you to easily instantiate a unit HUD at run-time.
/// </summary>

[AddComponentMenu("NGUI/Examples/Add Unit HUD")]
public class AddUnitHUD : MonoBehaviour
{
	public GameObject prefab;

	void Start ()
	{
		if (prefab != null)
		{
			UICamera cam = UICamera.FindCameraForLayer(prefab.layer);

			if (cam != null)
			{
				GameObject content = cam.gameObject;
				UIAnchor anchor = content.GetComponent<UIAnchor>();
				if (anchor != null) content = anchor.gameObject;

				GameObject go = Instantiate(prefab);
				Transform t = go.transform;
				t.parent = content.transform;
				t.localPosition = Vector3.zero;
				t.localRotation = Quaternion.identity;
				t.localScale = Vector3.one;

				UnitHUD hud = go.GetComponent<UnitHUD>();
				if (hud != null) hud.target = transform;
			}
			else Debug.LogWarning("No camera found for layer " + LayerMask.LayerToName(prefab.layer), gameObject);
		}
		// Destroy(this) removes only this component, not the GameObject, so the spawn is attempted
		// once even when no prefab or camera is found.
		Destroy(this);
	}
}

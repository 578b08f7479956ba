// Stand-in for NGUI's UIRoot: the virtual screen size of the UI.
using UnityEngine;

public class UIRoot : MonoBehaviour
{
	public int manualWidth = 640;
	public int manualHeight = 960;
}

// Stand-in for NGUI's UIInput: the typed text.
using UnityEngine;

public class UIInput : MonoBehaviour
{
	public string value = "";
}

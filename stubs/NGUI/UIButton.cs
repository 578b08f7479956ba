// Stand-in for NGUI's UIButtonColor and UIButton: the default colour (applied to the widget on its object),
// the normal sprite, and the onClick handlers. The host clicks through OnClick(), which fires only
// while the button is enabled and its object active in the hierarchy.
using System.Collections.Generic;
using UnityEngine;

public class UIButtonColor : MonoBehaviour
{
	[SerializeField] Color mDefaultColor = Color.white;
	[SerializeField] bool mColorSet;

	public Color defaultColor
	{
		get
		{
			UIWidget w = GetComponent<UIWidget>();
			return mColorSet || w == null ? mDefaultColor : w.color;
		}
		set
		{
			mDefaultColor = value;
			mColorSet = true;
			UIWidget w = GetComponent<UIWidget>();
			if (w != null) w.color = value;
		}
	}
}

public class UIButton : UIButtonColor
{
	public List<EventDelegate> onClick = new List<EventDelegate>();
	[SerializeField] string mNormalSprite;

	public string normalSprite
	{
		get { return mNormalSprite; }
		set
		{
			mNormalSprite = value;
			UISprite s = GetComponent<UISprite>();
			if (s != null) s.spriteName = value;
		}
	}

	public bool OnClick()
	{
		if (!enabled || !gameObject.activeInHierarchy) return false;
		EventDelegate.Execute(onClick);
		return true;
	}
}

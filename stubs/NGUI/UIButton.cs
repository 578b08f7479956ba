// Stand-in for NGUI's UIButtonColor and UIButton: the default colour (applied to the target widget),
// the normal sprite, and the onClick handlers. The host clicks through OnClick(), which fires only
// while the button is enabled and its object active in the hierarchy.
using System.Collections.Generic;
using UnityEngine;

public class UIButtonColor : MonoBehaviour
{
	public GameObject tweenTarget;
	[SerializeField] Color mDefaultColor = Color.white;
	[SerializeField] bool mColorSet;

	protected GameObject Target { get { return tweenTarget != null ? tweenTarget : gameObject; } }

	public Color defaultColor
	{
		get
		{
			UIWidget w = Target.GetComponent<UIWidget>();
			return mColorSet || w == null ? mDefaultColor : w.color;
		}
		set
		{
			mDefaultColor = value;
			mColorSet = true;
			UIWidget w = Target.GetComponent<UIWidget>();
			if (w != null) w.color = value;
		}
	}
}

public class UIButton : UIButtonColor
{
	public static UIButton current;
	public List<EventDelegate> onClick = new List<EventDelegate>();
	[SerializeField] string mNormalSprite;

	public string normalSprite
	{
		get { return mNormalSprite; }
		set
		{
			mNormalSprite = value;
			UISprite s = Target.GetComponent<UISprite>();
			if (s != null) s.spriteName = value;
		}
	}

	public bool OnClick()
	{
		if (!enabled || !gameObject.activeInHierarchy) return false;
		current = this;
		EventDelegate.Execute(onClick);
		current = null;
		return true;
	}
}

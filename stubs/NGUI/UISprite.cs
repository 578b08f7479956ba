// Stand-in for NGUI's UISprite and UIAtlas: a sprite is a name in an atlas; nothing is drawn.
using UnityEngine;

public class UISprite : UIWidget
{
	public string spriteName = "";
}

public class UIAtlas : MonoBehaviour { }

using System;
using UnityEngine;

/// <summary>
/// Plain builders for scene objects: a named child, a label, a sprite (a name only: no art) and a
/// labelled button wired to its handler.
/// </summary>
public static class UiKit {

	public static GameObject Obj(Transform parent, string name, bool active = true)
	{
		GameObject obj = new GameObject(name);
		if (parent != null) {
			obj.transform.parent = parent;
		}
		obj.SetActive(active);
		return obj;
	}

	public static T Add<T>(Transform parent, string name, bool active = true) where T : Component
	{
		return Obj(parent, name, active).AddComponent<T>();
	}

	public static UILabel Label(Transform parent, string name, string text = "")
	{
		UILabel label = Add<UILabel>(parent, name);
		label.text = text;
		return label;
	}

	public static UISprite Sprite(Transform parent, string name, string spriteName = "none")
	{
		UISprite sprite = Add<UISprite>(parent, name);
		sprite.spriteName = spriteName;
		return sprite;
	}

	public static UIButton Button(Transform parent, string name, string caption, Action onClick)
	{
		UIButton button = Add<UIButton>(parent, name);
		Label(button.transform, "Label", caption);
		if (onClick != null) {
			button.onClick.Add(new EventDelegate(onClick));
		}
		return button;
	}

	public static GameObject Prefab(string name)
	{
		return EngineHost.NewPrefab(name);
	}
}

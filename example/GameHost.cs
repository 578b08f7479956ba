using System;
using System.IO;
using System.Globalization;
using UnityEngine;

/// <summary>
/// What the start and the tests share: booting the game as Unity would, and the player's commands
/// (show, click PATH, type PATH TEXT, drag PATH DY, wait SECONDS, tap X Y, key NAME, pause, resume,
/// quit).
/// </summary>
public static class GameHost {

	public static void Start()
	{
		Scenes.Register();
		EngineHost.LoadScene("Battle");
		EngineHost.Frame();
		EngineHost.Frame();
	}

	public static void Stop()
	{
		EngineHost.Quit();
	}

	// Runs one command; false when the game should end.
	public static bool Command(string line, TextWriter output)
	{
		string[] words = line.Trim().Split(new char[]{' '}, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) {
			return true;
		}
		switch (words[0]) {
		case "show":
			output.Write(Show());
			break;
		case "click":
			output.WriteLine(Click(line.Trim().Substring(5).Trim()));
			break;
		case "type":
			output.WriteLine(Type(line.Trim().Substring(4).Trim()));
			break;
		case "drag":
			output.WriteLine(Drag(line.Trim().Substring(4).Trim()));
			break;
		case "wait":
			EngineHost.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
			break;
		case "tap":
			EngineHost.SetMouseDown(new Vector3(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture), 0));
			EngineHost.Frame();
			break;
		case "key":
			EngineHost.SetKeyDown((KeyCode)Enum.Parse(typeof(KeyCode), words[1], true));
			EngineHost.Frame();
			break;
		case "pause":
			EngineHost.Pause(true);
			break;
		case "resume":
			EngineHost.Pause(false);
			EngineHost.Frame();
			break;
		case "quit":
			return false;
		default:
			output.WriteLine("unknown command: " + words[0]);
			break;
		}
		return !EngineHost.QuitRequested;
	}

	// Each active label's text and each active button, with its path and whether it is enabled.
	public static string Show()
	{
		StringWriter w = new StringWriter();
		w.WriteLine("scene " + EngineHost.SceneName);
		foreach (GameObject root in EngineHost.RootObjects()) {
			if (!root.activeSelf) {
				continue;
			}
			foreach (UIWidget widget in root.GetComponentsInChildren<UIWidget>()) {
				UILabel label = widget as UILabel;
				if (label != null && label.enabled && label.text != "") {
					w.WriteLine("  " + EngineHost.PathOf(label.gameObject) + ": " + label.text.Replace("\n", "\\n"));
				}
			}
			foreach (UIButton button in root.GetComponentsInChildren<UIButton>()) {
				w.WriteLine("  [button] " + EngineHost.PathOf(button.gameObject) + (button.enabled ? "" : " (disabled)"));
			}
		}
		return w.ToString();
	}

	// Clicks the active button at PATH; the button fires only while enabled.
	public static string Click(string path)
	{
		GameObject obj = FindActive(path);
		UIButton button = obj == null ? null : obj.GetComponent<UIButton>();
		if (button == null) {
			return "no active button " + path;
		}
		if (!button.OnClick()) {
			return "button disabled " + path;
		}
		EngineHost.Frame();
		return "clicked " + path;
	}

	// Sets the text of the active input whose path begins the line, as the keyboard would.
	public static string Type(string pathAndText)
	{
		for (int i = pathAndText.IndexOf(' '); i > 0; i = pathAndText.IndexOf(' ', i + 1)) {
			GameObject obj = FindActive(pathAndText.Substring(0, i));
			UIInput input = obj == null ? null : obj.GetComponent<UIInput>();
			if (input != null) {
				input.value = pathAndText.Substring(i + 1);
				return "typed " + EngineHost.PathOf(obj);
			}
		}
		return "no active input " + pathAndText;
	}

	// Moves the active object at PATH up by DY, as dragging a list does, and runs a frame.
	public static string Drag(string pathAndDy)
	{
		int cut = pathAndDy.LastIndexOf(' ');
		GameObject obj = cut > 0 ? FindActive(pathAndDy.Substring(0, cut)) : null;
		if (obj == null) {
			return "no active object " + pathAndDy;
		}
		obj.transform.position += new Vector3(0, float.Parse(pathAndDy.Substring(cut + 1), CultureInfo.InvariantCulture), 0);
		EngineHost.Frame();
		return "dragged " + EngineHost.PathOf(obj);
	}

	public static GameObject FindActive(string path)
	{
		foreach (GameObject root in EngineHost.RootObjects()) {
			if (!root.activeSelf) {
				continue;
			}
			foreach (Transform t in root.GetComponentsInChildren<Transform>()) {
				if (EngineHost.PathOf(t.gameObject) == path) {
					return t.gameObject;
				}
			}
		}
		return null;
	}
}

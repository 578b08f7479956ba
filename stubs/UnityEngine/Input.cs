// Stand-in for UnityEngine.Input: the host sets a tap or a key for the next frame only
// (EngineHost.SetMouseDown / SetKeyDown).
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode { Escape = 27, Space = 32 }

	public static class Input
	{
		internal static bool nextMouse, mouse;
		internal static Vector3 nextPos, pos;
		internal static HashSet<KeyCode> nextKeys = new HashSet<KeyCode>(), keys = new HashSet<KeyCode>();

		public static Vector3 mousePosition { get { return pos; } }
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouse; }
		/// <summary>
		/// True for one set frame only, unlike Unity, true while the key is held.
		/// </summary>
		public static bool GetKey(KeyCode key) { return keys.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }

		internal static void BeginFrame()
		{
			mouse = nextMouse;
			if (nextMouse) pos = nextPos;
			nextMouse = false;
			HashSet<KeyCode> k = keys; keys = nextKeys; nextKeys = k; nextKeys.Clear();
		}
		internal static void EndFrame() { mouse = false; keys.Clear(); }
	}
}

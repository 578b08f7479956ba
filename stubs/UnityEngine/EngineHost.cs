// Stand-in for the Unity player itself: the host-facing API that builds scenes,
// registers prefabs, runs frames and feeds input. Prefab assets (NewPrefab and what is parented under
// one) are kept out of the scene: never awoken, never updated, kept across scene loads. Parent a
// child under a prefab before adding components to it, so its scripts are never awoken.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class EngineHost
	{
		public const float FrameSeconds = 1f / 30f;
		internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();

		public static string SceneName { get; private set; }
		public static bool QuitRequested { get { return Engine.quit; } }

		public static void RegisterScene(string name, Action build) { scenes[name] = build; }
		public static void RegisterPrefab(string path, Object prefab) { Resources.registry[path] = prefab; }

		public static GameObject NewPrefab(string name)
		{
			GameObject g = new GameObject(name);
			Engine.MakeAsset(g);
			return g;
		}

		// Destroys the scene's objects (OnDisable/OnDestroy), builds the named scene with Awake/OnEnable
		// held back, then runs Awake and OnEnable per component in creation order.
		public static void LoadScene(string name)
		{
			Action build;
			if (!scenes.TryGetValue(name, out build)) throw new ArgumentException("Scene not registered: " + name);
			PlayerPrefs.Save();
			foreach (GameObject g in Engine.scene.ToArray())
				if (ReferenceEquals(g.transform.par, null)) Engine.DestroyNow(g, true);
			ClearScene();
			SceneName = name;
			Engine.building = true;
			try { build(); }
			finally { Engine.building = false; }
			Component[] created = Engine.pendingAwake.ToArray();
			Engine.pendingAwake.Clear();
			foreach (Component c in created) c.Refresh();
		}

		static void ClearScene()
		{
			Engine.scene.Clear();
			Engine.live.Clear();
			Engine.pendingAwake.Clear();
			Engine.coroutines.Clear();
			Engine.invokes.Clear();
			Engine.destroys.Clear();
			Engine.touching.Clear();
			Engine.pendingLoad = null;
		}

		public static void Frame() { Engine.Frame(); }
		public static void Run(float seconds)
		{
			int n = Mathf.RoundToInt(seconds * 30f);
			for (int i = 0; i < n; i++) Engine.Frame();
		}

		public static void SetMouseDown(Vector3 screenPos) { Input.nextMouse = true; Input.nextPos = screenPos; }
		public static void SetKeyDown(KeyCode key) { Input.nextKeys.Add(key); }

		public static void Pause(bool paused)
		{
			foreach (Component c in Engine.live.ToArray())
				if (c is MonoBehaviour && c.on && !c.destroyed) Engine.Message((MonoBehaviour)c, "OnApplicationPause", paused);
		}

		public static List<GameObject> RootObjects()
		{
			return Engine.scene.FindAll(g => !g.destroyed && ReferenceEquals(g.transform.par, null));
		}

		public static string PathOf(GameObject go)
		{
			string p = go.name;
			for (Transform t = go.transform.par; !ReferenceEquals(t, null); t = t.par) p = t.gameObject.name + "/" + p;
			return p;
		}

		public static T Find<T>() where T : Component
		{
			foreach (GameObject g in Engine.scene)
				foreach (Component c in g.components)
					if (c is T && !c.destroyed) return (T)c;
			return null;
		}

		public static void Quit() { PlayerPrefs.Save(); }

		// For tests: drops the scene without messages (its objects then compare equal to null), clears the
		// registries, resets time, input, the random seed, the ads plugin state, and reloads PlayerPrefs
		// from its file.
		public static void Reset()
		{
			foreach (GameObject g in Engine.scene.ToArray()) Engine.DestroyNow(g, false);
			ClearScene();
			scenes.Clear();
			Resources.registry.Clear();
			SceneName = null;
			Engine.building = Engine.inFrame = Engine.quit = false;
			Engine.frame = 0;
			Engine.pluginQueue.Clear();
			Time.now = 0;
			Time.timeScale = 1f;
			Time.deltaTime = FrameSeconds;
			Input.nextMouse = Input.mouse = false;
			Input.nextKeys.Clear();
			Input.keys.Clear();
			Random.Reseed();
			PlayerPrefs.Load();
			GoogleMobileAd.ResetState();
		}
	}
}

// Stand-in for the Unity player loop (internal): scene lists, messages called by reflection, Start and
// Update, Invoke and coroutine scheduling, trigger detection, deferred Destroy. EngineHost drives it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Engine
	{
		internal class InvokeCall { internal MonoBehaviour owner; internal string name; internal double due; }

		internal static readonly List<GameObject> scene = new List<GameObject>();     // creation order
		internal static readonly List<Component> live = new List<Component>();        // scene components, creation order
		internal static readonly List<Component> pendingAwake = new List<Component>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<InvokeCall> invokes = new List<InvokeCall>();
		internal static readonly List<KeyValuePair<Object, double>> destroys = new List<KeyValuePair<Object, double>>();
		internal static List<Action> pluginQueue = new List<Action>();
		internal static HashSet<long> touching = new HashSet<long>();
		internal static bool building, inFrame, inEndOfFrame, quit;
		internal static int frame;
		internal static string pendingLoad;
		internal static Camera renderingCamera;

		// ---- messages ----
		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

		static MethodInfo Find(Type type, string name, int argCount)
		{
			var key = (type, name, argCount);
			MethodInfo m;
			if (methods.TryGetValue(key, out m)) return m;
			for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (mi.Name == name && mi.GetParameters().Length == argCount) { m = mi; break; }
			methods[key] = m;
			return m;
		}

		internal static object Message(MonoBehaviour b, string name, params object[] args)
		{
			bool found;
			return Message(b, name, out found, args);
		}

		// Calls b.name(args) if declared (private too); exceptions are logged, as Unity does.
		internal static object Message(MonoBehaviour b, string name, out bool found, params object[] args)
		{
			MethodInfo m = Find(b.GetType(), name, args.Length);
			found = m != null;
			if (m == null) return null;
			try { return m.Invoke(b, args); }
			catch (TargetInvocationException e) { LogException(e.InnerException, b.GetType().Name + "." + name); }
			catch (ArgumentException e) { LogException(e, b.GetType().Name + "." + name); }
			return null;
		}

		internal static void LogException(Exception e, string where)
		{
			Console.Error.WriteLine("Exception in " + where + ": " + e);
		}

		// ---- activation ----
		internal static void RefreshTree(GameObject g)
		{
			foreach (Component c in g.components.ToArray()) c.Refresh();
			foreach (Transform t in g.transform.children.ToArray()) RefreshTree(t.gameObject);
		}

		internal static void MakeAsset(GameObject g)
		{
			g.isAsset = true;
			scene.RemoveAll(x => ReferenceEquals(x, g));
			foreach (Component c in g.components) { live.RemoveAll(x => ReferenceEquals(x, c)); pendingAwake.RemoveAll(x => ReferenceEquals(x, c)); }
			foreach (Transform t in g.transform.children) MakeAsset(t.gameObject);
		}

		// ---- coroutines ----
		internal static Coroutine StartCo(MonoBehaviour owner, IEnumerator routine, string name)
		{
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine { owner = owner, routine = routine, name = name };
			coroutines.Add(c);
			Step(c);
			return c;
		}

		static void Step(Coroutine c)
		{
			object y;
			try
			{
				if (!c.routine.MoveNext()) { c.done = true; return; }
				y = c.routine.Current;
			}
			catch (Exception e) { LogException(e, c.owner.GetType().Name + " coroutine " + c.name); c.done = true; return; }
			// Any other yielded value, including a nested Coroutine or IEnumerator, resumes next
			// frame; Unity waits for a nested coroutine to finish.
			c.readyFrame = frame + 1;
			c.readyTime = 0;
			c.endOfFrame = y is WaitForEndOfFrame;
			if (c.endOfFrame && inFrame && !inEndOfFrame) c.readyFrame = frame;
			WaitForSeconds w = y as WaitForSeconds;
			if (w != null) c.readyTime = Time.now + w.seconds;
		}

		static void RunCoroutines(bool endOfFrame)
		{
			foreach (Coroutine c in coroutines.ToArray())
				if (!c.done && c.endOfFrame == endOfFrame && frame >= c.readyFrame && Time.now >= c.readyTime - 1e-6
				    && Object.Alive(c.owner))
					Step(c);
			coroutines.RemoveAll(c => c.done || !Object.Alive(c.owner));
		}

		// ---- one frame ----
		internal static void Frame()
		{
			frame++;
			inFrame = true;
			// Every frame lasts exactly FrameSeconds, unlike Unity's measured frame times.
			Time.deltaTime = EngineHost.FrameSeconds * Time.timeScale;
			Time.now += Time.deltaTime;
			Input.BeginFrame();
			List<Action> queued = pluginQueue;
			pluginQueue = new List<Action>();
			foreach (Action a in queued) a();

			Component[] snap = live.ToArray();
			foreach (Component c in snap)
			{
				MonoBehaviour b = c as MonoBehaviour;
				if (b == null || !b.on || b.started || b.destroyed) continue;
				b.started = true;
				IEnumerator r = Message(b, "Start") as IEnumerator;
				if (r != null) StartCo(b, r, "Start");
			}
			// Of the per-frame messages only Update is sent; Unity also calls FixedUpdate and
			// LateUpdate.
			foreach (Component c in snap)
			{
				MonoBehaviour b = c as MonoBehaviour;
				if (b != null && b.on && b.started && !b.destroyed) Message(b, "Update");
			}

			List<InvokeCall> due = invokes.FindAll(i => i.due <= Time.now + 1e-6);
			due.Sort((a, b) => a.due.CompareTo(b.due));
			foreach (InvokeCall i in due)
			{
				if (!invokes.Remove(i) || !Object.Alive(i.owner)) continue;
				bool found;
				Message(i.owner, i.name, out found);
				if (!found) Debug.LogError("Trying to Invoke method: " + i.owner.GetType().Name + "." + i.name + " couldn't be called.");
			}
			RunCoroutines(false);
			// Trigger messages follow Update and coroutines here, while Unity sends them in its
			// physics step before Update.
			Triggers();

			// OnWillRenderObject goes to every enabled renderer's scripts under the main camera
			// alone, without Unity's visibility and per-camera checks.
			Camera cam = Camera.main;
			if (cam != null)
			{
				renderingCamera = cam;
				foreach (Component c in live.ToArray())
				{
					Renderer r = c as Renderer;
					if (r == null || !r.enabled || r.destroyed || !r.gameObject.activeInHierarchy) continue;
					foreach (Component s in r.gameObject.components.ToArray())
						if (s is MonoBehaviour && s.on) Message((MonoBehaviour)s, "OnWillRenderObject");
				}
				renderingCamera = null;
			}

			inEndOfFrame = true;
			RunCoroutines(true);
			inEndOfFrame = false;
			DestroyDue();
			inFrame = false;
			Input.EndFrame();
			if (pendingLoad != null)
			{
				string n = pendingLoad;
				pendingLoad = null;
				if (EngineHost.scenes.ContainsKey(n)) EngineHost.LoadScene(n);
				else Debug.LogError("Scene '" + n + "' couldn't be loaded: it is not registered.");
			}
		}

		// ---- Destroy ----
		static void DestroyDue()
		{
			List<KeyValuePair<Object, double>> now = destroys.FindAll(d => d.Value < 0 || d.Value <= Time.now + 1e-6);
			destroys.RemoveAll(d => d.Value < 0 || d.Value <= Time.now + 1e-6);
			foreach (KeyValuePair<Object, double> d in now) DestroyNow(d.Key, true);
			live.RemoveAll(c => c.destroyed);
		}

		internal static void DestroyNow(Object o, bool messages)
		{
			if (!Object.Alive(o)) return;
			GameObject g = o as GameObject;
			Component comp = o as Component;
			if (g != null)
			{
				if (g.isAsset) { Debug.LogError("Destroying assets is not permitted: " + g.name); return; }
				foreach (Component c in g.components.ToArray()) Kill(c, messages);
				foreach (Transform t in g.transform.children.ToArray()) DestroyNow(t.gameObject, messages);
				g.destroyed = true;
				Transform p = g.transform.par;
				if (!ReferenceEquals(p, null)) p.children.RemoveAll(x => ReferenceEquals(x, g.transform));
				scene.RemoveAll(x => ReferenceEquals(x, g));
			}
			else if (comp != null)
			{
				if (comp is Transform) { Debug.LogError("Can't destroy a Transform; destroy its GameObject."); return; }
				Kill(comp, messages);
				comp.gameObject.components.RemoveAll(x => ReferenceEquals(x, comp));
			}
			else o.destroyed = true;
		}

		static void Kill(Component c, bool messages)
		{
			if (c.destroyed) return;
			MonoBehaviour b = c as MonoBehaviour;
			if (messages) c.SetOn(false);
			if (b != null) b.StopAllCoroutines();
			if (messages && b != null && b.awoken) Message(b, "OnDestroy");
			c.destroyed = true;
		}

		// ---- triggers ----
		static void Triggers()
		{
			// Any two overlapping enabled colliders raise OnTriggerEnter on both, once per new
			// contact and with no Stay or Exit; Unity needs one trigger collider and a Rigidbody.
			var cols = new List<Collider>();
			foreach (Component c in live)
			{
				Collider col = c as Collider;
				if (col != null && col.enabled && !col.destroyed && col.gameObject.activeInHierarchy) cols.Add(col);
			}
			var vols = new Physics.Vol[cols.Count];
			for (int i = 0; i < cols.Count; i++) vols[i] = cols[i].Volume();
			var now = new HashSet<long>();
			var enter = new List<KeyValuePair<Collider, Collider>>();
			for (int i = 0; i < cols.Count; i++)
				for (int j = i + 1; j < cols.Count; j++)
				{
					if (!Physics.Overlap(vols[i], vols[j])) continue;
					int a = cols[i].GetInstanceID(), b = cols[j].GetInstanceID();
					long key = ((long)Math.Min(a, b) << 32) | (uint)Math.Max(a, b);
					now.Add(key);
					if (!touching.Contains(key)) enter.Add(new KeyValuePair<Collider, Collider>(cols[i], cols[j]));
				}
			touching = now;
			foreach (KeyValuePair<Collider, Collider> p in enter)
			{
				SendTrigger(p.Key, p.Value);
				SendTrigger(p.Value, p.Key);
			}
		}

		static void SendTrigger(Collider self, Collider other)
		{
			GameObject g = self.gameObject;
			SendAll(g, "OnTriggerEnter", other);
			if (g.GetComponent(typeof(Rigidbody)) == null)
				for (Transform t = g.transform.par; !ReferenceEquals(t, null); t = t.par)
					if (t.gameObject.GetComponent(typeof(Rigidbody)) != null) { SendAll(t.gameObject, "OnTriggerEnter", other); break; }
		}

		internal static void SendAll(GameObject g, string name, params object[] args)
		{
			if (!Object.Alive(g)) return;
			foreach (Component c in g.components.ToArray())
				if (c is MonoBehaviour && !c.destroyed) Message((MonoBehaviour)c, name, args);
		}
	}
}

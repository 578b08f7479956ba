// Stand-in for UnityEngine.GameObject: components, active flags, tag, layer, SendMessage and the
// tag searches over the current scene.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool isActive = true, isAsset;
		readonly Transform m_Transform;

		/// <summary>
		/// Any int is stored here, unlike Unity, which logs an error for a layer outside 0 to 31.
		/// </summary>
		public int layer;
		public string tag = "Untagged";

		public GameObject(string name)
		{
			this.name = name;
			m_Transform = new Transform();
			m_Transform.gameObject = this;
			components.Add(m_Transform);
			Engine.scene.Add(this);
		}

		public Transform transform { get { return m_Transform; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return isActive; } }
		public bool activeInHierarchy { get { return isActive && (ReferenceEquals(m_Transform.par, null) || m_Transform.par.gameObject.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			if (isActive == value) return;
			isActive = value;
			Engine.RefreshTree(this);
		}


		internal void Attach(Component c)
		{
			c.gameObject = this;
			components.Add(c);
			if (isAsset) return;
			Engine.live.Add(c);
			if (Engine.building) Engine.pendingAwake.Add(c);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(r.m_Type0) == null) AddComponent(r.m_Type0);
			Component c = (Component)Activator.CreateInstance(type, true);
			Attach(c);
			c.Refresh();
			return c;
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components) if (type.IsInstanceOfType(c) && !c.destroyed) return c;
			return null;
		}
		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public T[] GetComponents<T>()
		{
			var r = new List<T>();
			foreach (Component c in components) if (c is T && !c.destroyed) r.Add((T)(object)c);
			return r.ToArray();
		}
		public T GetComponentInChildren<T>(bool includeInactive = false)
		{
			T[] all = GetComponentsInChildren<T>(includeInactive);
			return all.Length > 0 ? all[0] : default(T);
		}
		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			var r = new List<T>();
			Collect(this, includeInactive, r);
			return r.ToArray();
		}
		static void Collect<T>(GameObject g, bool includeInactive, List<T> r)
		{
			if (!includeInactive && !g.activeInHierarchy) return;
			foreach (Component c in g.components) if (c is T && !c.destroyed) r.Add((T)(object)c);
			foreach (Transform t in g.m_Transform.children) Collect(t.gameObject, includeInactive, r);
		}

		// Calls the method (private too) on every script of this object; without a receiver it logs.
		public void SendMessage(string methodName) { SendMessage(methodName, null); }
		public void SendMessage(string methodName, object value)
		{
			bool any = false;
			foreach (Component c in components.ToArray())
			{
				MonoBehaviour b = c as MonoBehaviour;
				if (b == null) continue;
				bool found;
				if (value != null) { Engine.Message(b, methodName, out found, value); if (found) { any = true; continue; } }
				Engine.Message(b, methodName, out found);
				any |= found;
			}
			if (!any) Debug.LogError("SendMessage " + methodName + " has no receiver! (" + name + ")");
		}

		public static GameObject FindWithTag(string tag)
		{
			GameObject[] all = FindGameObjectsWithTag(tag);
			return all.Length > 0 ? all[0] : null;
		}
		/// <summary>
		/// A tag that no object uses gives an empty array here (and null from FindWithTag), while
		/// Unity throws for a tag not defined in the project's tag list; as in Unity, only objects
		/// active in the hierarchy are returned.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			var r = new List<GameObject>();
			foreach (GameObject g in Engine.scene) if (!g.destroyed && g.tag == tag && g.activeInHierarchy) r.Add(g);
			return r.ToArray();
		}
	}
}

// Stand-in for UnityEngine.Component and UnityEngine.Behaviour: the owner object, component lookups,
// and the enabled flag that drives OnEnable/OnDisable.
using System;

namespace UnityEngine
{
	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }
		public T GetComponentInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentInChildren<T>(includeInactive); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentsInChildren<T>(includeInactive); }
		public void SendMessage(string methodName) { gameObject.SendMessage(methodName, null); }
		public void SendMessage(string methodName, object value) { gameObject.SendMessage(methodName, value); }

		// Engine state: Awake done, and whether the component counts as enabled on an active object.
		internal bool awoken, on;
		internal virtual bool IsEnabled { get { return true; } }
		internal virtual void OnStateChanged(bool nowOn) { }
		internal virtual void OnInactive() { }

		// Brings Awake/OnEnable/OnDisable up to date with the object's active state (no-op for prefab
		// assets and while a scene is being built). As in Unity, OnApplicationPause(false) follows Awake.
		internal void Refresh()
		{
			if (destroyed || gameObject.isAsset || Engine.building) return;
			if (!gameObject.activeInHierarchy) { SetOn(false); OnInactive(); return; }
			if (!awoken) { awoken = true; MonoBehaviour b = this as MonoBehaviour; if (b != null) { Engine.Message(b, "Awake"); Engine.Message(b, "OnApplicationPause", false); } }
			SetOn(!destroyed && IsEnabled && gameObject.activeInHierarchy);
		}
		internal void SetOn(bool v)
		{
			if (v == on) return;
			on = v;
			OnStateChanged(v);
		}
	}

	public class Behaviour : Component
	{
		[SerializeField] bool m_Enabled = true;
		public bool enabled
		{
			get { return m_Enabled; }
			set { if (m_Enabled == value) return; m_Enabled = value; Refresh(); }
		}
		internal override bool IsEnabled { get { return m_Enabled; } }
	}
}

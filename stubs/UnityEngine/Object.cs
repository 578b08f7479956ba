// Stand-in for UnityEngine.Object: name, instance id, deferred Destroy, Unity's "destroyed equals null"
// comparisons, and Instantiate (deep copy of a GameObject hierarchy with serialized fields remapped).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		static int nextId;
		int id = ++nextId;
		string m_Name = "";
		internal bool destroyed;

		public string name
		{
			get { Component c = this as Component; return c != null ? c.gameObject.name : m_Name; }
			set { Component c = this as Component; if (c != null) c.gameObject.name = value; else m_Name = value; }
		}

		public int GetInstanceID() { return id; }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }
		public override int GetHashCode() { return id; }
		public override bool Equals(object other)
		{
			if (other != null && !(other is Object)) return false;
			return Same(this, (Object)other);
		}

		internal static bool Alive(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
		static bool Same(Object a, Object b)
		{
			bool an = !Alive(a), bn = !Alive(b);
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator ==(Object a, Object b) { return Same(a, b); }
		public static bool operator !=(Object a, Object b) { return !Same(a, b); }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t)
		{
			if (!Alive(obj)) return;
			Engine.destroys.Add(new KeyValuePair<Object, double>(obj, t <= 0f ? -1 : Time.now + t));
		}

		public static Object Instantiate(Object original) { return Clone(original, false, Vector3.zero, Quaternion.identity); }
		public static T Instantiate<T>(T original) where T : Object { return (T)Clone(original, false, Vector3.zero, Quaternion.identity); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Clone(original, true, position, rotation); }

		static Object Clone(Object original, bool placed, Vector3 pos, Quaternion rot)
		{
			if (!Alive(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original as GameObject;
			if (src == null && original is Component) src = ((Component)original).gameObject;
			if (src == null)
			{
				Object o = (Object)original.MemberwiseClone();
				o.id = ++nextId;
				o.m_Name = original.m_Name + "(Clone)";
				return o;
			}
			var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			var comps = new List<Component>();
			GameObject copy = CopyTree(src, null, map, comps);
			copy.name = src.name + "(Clone)";
			copy.transform.lp = placed ? pos : src.transform.position;
			copy.transform.lr = placed ? rot : src.transform.rotation;
			foreach (Component c in comps) CopyFields(c, map[c], map);
			if (!Engine.building) Engine.RefreshTree(copy);
			return map[original];
		}

		static GameObject CopyTree(GameObject s, Transform parent, Dictionary<Object, Object> map, List<Component> comps)
		{
			GameObject g = new GameObject(s.name);
			g.isActive = s.isActive;
			g.tag = s.tag;
			g.layer = s.layer;
			map[s] = g;
			map[s.transform] = g.transform;
			Transform t = g.transform;
			t.lp = s.transform.lp; t.lr = s.transform.lr; t.ls = s.transform.ls;
			if (parent != null) { t.par = parent; parent.children.Add(t); }
			foreach (Component c in s.components)
			{
				if (c is Transform) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				g.Attach(n);
				map[c] = n;
				comps.Add(c);
			}
			foreach (Transform child in s.transform.children) CopyTree(child.gameObject, t, map, comps);
			return g;
		}

		// Unity's rule: public or [SerializeField] fields of serializable types are copied; the rest keep
		// their initializer values. References into the copied hierarchy point at the copies.
		static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
		{
			for (Type t = src.GetType(); t != typeof(Component) && t != null; t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false) || !Serializable(f.FieldType)) continue;
					if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), true)) continue;
					f.SetValue(dst, CopyValue(f.GetValue(src), map));
				}
		}

		static bool Serializable(Type t)
		{
			if (t.IsArray) return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
			// Nested collections such as a list of lists or a list of arrays pass this test,
			// though Unity does not serialize them.
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			if (typeof(Delegate).IsAssignableFrom(t)) return false;
			return t.IsValueType ? t.Namespace == "UnityEngine" || t.IsDefined(typeof(SerializableAttribute), false) : t.IsDefined(typeof(SerializableAttribute), false);
		}

		static object CopyValue(object v, Dictionary<Object, Object> map)
		{
			Object o = v as Object;
			if (!ReferenceEquals(o, null)) { Object m; return map.TryGetValue(o, out m) ? m : o; }
			Array a = v as Array;
			if (a != null)
			{
				Array n = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) n.SetValue(CopyValue(a.GetValue(i), map), i);
				return n;
			}
			IList l = v as IList;
			if (l != null)
			{
				IList n = (IList)Activator.CreateInstance(v.GetType());
				foreach (object e in l) n.Add(CopyValue(e, map));
				return n;
			}
			// An instance of a [Serializable] class or any other reference type is returned as is,
			// so the clone shares it with the original, whereas Unity gives the copy its own deep
			// copy of serialized class fields.
			return v;
		}
	}
}

// Stand-in for UnityEngine.Transform: parent/children, local and world position, rotation and scale,
// Translate, Rotate, RotateAround, LookAt; enumerating a Transform yields its children.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum Space { World = 0, Self = 1 }

	public class Transform : Component, IEnumerable
	{
		internal Vector3 lp, ls = Vector3.one;
		internal Quaternion lr = Quaternion.identity;
		internal Transform par;
		internal readonly List<Transform> children = new List<Transform>();

		internal Transform() { }

		public Vector3 localPosition { get { return lp; } set { lp = value; } }
		public Quaternion localRotation { get { return lr; } set { lr = value; } }
		public Vector3 localScale { get { return ls; } set { ls = value; } }
		public Vector3 localEulerAngles { get { return lr.eulerAngles; } set { lr = Quaternion.Euler(value); } }

		public Vector3 position
		{
			get { return HasParent ? par.TransformPoint(lp) : lp; }
			set { lp = HasParent ? par.InverseTransformPoint(value) : value; }
		}
		public Quaternion rotation
		{
			get { return HasParent ? par.rotation * lr : lr; }
			set { lr = HasParent ? Quaternion.Inverse(par.rotation) * value : value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		/// <summary>
		/// Scales are multiplied per axis and rotation is ignored, so under a rotated parent with
		/// non-uniform scale this can differ from Unity's lossyScale.
		/// </summary>
		public Vector3 lossyScale { get { return HasParent ? Vector3.Scale(par.lossyScale, ls) : ls; } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }

		bool HasParent { get { return !ReferenceEquals(par, null); } }

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 v = lr * Vector3.Scale(ls, p) + lp;
			return HasParent ? par.TransformPoint(v) : v;
		}
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 v = (HasParent ? par.InverseTransformPoint(p) : p) - lp;
			v = Quaternion.Inverse(lr) * v;
			return new Vector3(Div(v.x, ls.x), Div(v.y, ls.y), Div(v.z, ls.z));
		}
		static float Div(float a, float b) { return b == 0f ? 0f : a / b; }

		public Transform parent { get { return par; } set { SetParent(value, true); } }
		/// <summary>
		/// No check refuses a parent that is this transform or one of its descendants, which Unity
		/// rejects with an error; with such a loop the position and rotation getters would call
		/// themselves without end.
		/// </summary>
		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (ReferenceEquals(p, par)) return;
			Vector3 wp = position, ws = lossyScale;
			Quaternion wr = rotation;
			if (HasParent) par.children.RemoveAll(x => ReferenceEquals(x, this));
			par = p;
			if (HasParent) par.children.Add(this);
			if (worldPositionStays)
			{
				position = wp;
				rotation = wr;
				Vector3 s = HasParent ? par.lossyScale : Vector3.one;
				ls = new Vector3(Div(ws.x, s.x), Div(ws.y, s.y), Div(ws.z, s.z));
			}
			if (HasParent && par.gameObject.isAsset && !gameObject.isAsset) Engine.MakeAsset(gameObject);
			Engine.RefreshTree(gameObject);
		}

		public int childCount { get { return children.Count; } }
		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
		public Transform Find(string n)
		{
			Transform t = this;
			foreach (string part in n.Split('/'))
			{
				Transform hit = null;
				foreach (Transform c in t.children) if (c.gameObject.name == part) { hit = c; break; }
				if (hit == null) return null;
				t = hit;
			}
			return t;
		}

		public void Translate(Vector3 translation) { Translate(translation, Space.Self); }
		public void Translate(Vector3 translation, Space relativeTo)
		{
			position += relativeTo == Space.Self ? rotation * translation : translation;
		}
		public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z), Space.Self); }

		public void Rotate(Vector3 eulers) { lr = lr * Quaternion.Euler(eulers); }

		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}

		public void LookAt(Vector3 worldPosition) { LookAt(worldPosition, Vector3.up); }
		public void LookAt(Vector3 worldPosition, Vector3 worldUp)
		{
			Vector3 d = worldPosition - position;
			if (d.sqrMagnitude > 1e-12f) rotation = Quaternion.LookRotation(d, worldUp);
		}
	}
}

// Stand-in for UnityEngine's Collider, SphereCollider, CapsuleCollider, BoxCollider and Rigidbody: the
// shapes as world-space volumes (transform position and lossy scale; boxes stay axis-aligned).
using System;

namespace UnityEngine
{
	public abstract class Collider : Component
	{
		[SerializeField] bool m_Enabled = true;
		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
		internal abstract Physics.Vol Volume();

		internal float MaxScale()
		{
			Vector3 s = transform.lossyScale;
			return Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
		}
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
		internal override Physics.Vol Volume()
		{
			Vector3 c = transform.position;
			return new Physics.Vol { a = c, b = c, r = radius * MaxScale() };
		}
	}

	public class CapsuleCollider : Collider
	{
		public float radius = 0.5f;
		public float height = 2f;
		public int direction = 1;   // 0 X, 1 Y, 2 Z (local axis)
		internal override Physics.Vol Volume()
		{
			Vector3 axis = direction == 0 ? Vector3.right : direction == 2 ? Vector3.forward : Vector3.up;
			float half = Math.Max(0f, height * 0.5f - radius);
			// Radius scales by the largest scale axis; Unity uses only the two axes across the
			// capsule.
			return new Physics.Vol { a = transform.TransformPoint(-axis * half), b = transform.TransformPoint(axis * half), r = radius * MaxScale() };
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
		internal override Physics.Vol Volume()
		{
			Vector3 c = transform.position, s = transform.lossyScale;
			Vector3 h = new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y), Math.Abs(size.z * s.z)) * 0.5f;
			return new Physics.Vol { box = true, a = c - h, b = c + h };
		}
	}

	/// <summary>
	/// Empty: no mass, velocity or simulation, unlike Unity's Rigidbody.
	/// </summary>
	public class Rigidbody : Component { }
}

// Stand-in for UnityEngine.Physics, Ray, RaycastHit and LayerMask: colliders are world-space volumes
// (segment + radius for spheres and capsules, axis-aligned boxes); Raycast finds the nearest one.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Ray
	{
		Vector3 m_Origin, m_Direction;
		public Ray(Vector3 origin, Vector3 direction) { m_Origin = origin; m_Direction = direction.normalized; }
		public Vector3 origin { get { return m_Origin; } }
		public Vector3 direction { get { return m_Direction; } }
		public Vector3 GetPoint(float distance) { return m_Origin + m_Direction * distance; }
	}

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
		public Vector3 point { get; internal set; }
	}

	[Serializable]
	public struct LayerMask
	{
		/// <summary>
		/// Layer names and numbers come from this fixed table rather than from the project's layer
		/// settings that Unity reads.
		/// </summary>
		static readonly Dictionary<string, int> layers = new Dictionary<string, int> {
			{ "Default", 0 }, { "TransparentFX", 1 }, { "Ignore Raycast", 2 }, { "Water", 4 }, { "UI", 5 },
			{ "Player", 8 }, { "Enemy", 9 }, { "Character", 10 } };

		[SerializeField] int m_Mask;
		public static implicit operator int(LayerMask m) { return m.m_Mask; }
		public static implicit operator LayerMask(int i) { LayerMask m = new LayerMask(); m.m_Mask = i; return m; }

		public static int NameToLayer(string layerName) { int l; return layerName != null && layers.TryGetValue(layerName, out l) ? l : -1; }
		public static string LayerToName(int layer)
		{
			foreach (KeyValuePair<string, int> p in layers) if (p.Value == layer) return p.Key;
			return "";
		}
	}

	public static class Physics
	{
		public const int DefaultRaycastLayers = -5;

		// A collider's world volume: a segment a-b with radius r, or an axis-aligned box min-max.
		internal struct Vol { internal bool box; internal Vector3 a, b; internal float r; }

		/// <summary>
		/// A collider that contains the ray origin is hit at distance 0 here, while Unity's Raycast
		/// does not detect colliders whose volume holds the origin.
		/// </summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			hitInfo = new RaycastHit();
			float best = maxDistance;
			foreach (Component c in Engine.live)
			{
				Collider col = c as Collider;
				if (col == null || !col.enabled || col.destroyed || !col.gameObject.activeInHierarchy) continue;
				if (((layerMask >> col.gameObject.layer) & 1) == 0) continue;
				float d = Hit(ray, col.Volume());
				if (d >= 0 && d <= best) { best = d; hitInfo = new RaycastHit { collider = col, point = ray.GetPoint(d) }; }
			}
			return hitInfo.collider != null;
		}

		static float Hit(Ray ray, Vol v)
		{
			if (v.box)
			{
				float t0 = 0f, t1 = float.MaxValue;
				for (int i = 0; i < 3; i++)
				{
					float o = Axis(ray.origin, i), d = Axis(ray.direction, i), lo = Axis(v.a, i), hi = Axis(v.b, i);
					if (Math.Abs(d) < 1e-8f) { if (o < lo || o > hi) return -1; continue; }
					float ta = (lo - o) / d, tb = (hi - o) / d;
					t0 = Math.Max(t0, Math.Min(ta, tb));
					t1 = Math.Min(t1, Math.Max(ta, tb));
				}
				return t0 <= t1 ? t0 : -1;
			}
			float best = -1;
			// Spheres and capsules are tested as nine spheres spaced evenly along the segment, so
			// a capsule's hit point and edges are approximate, unlike Unity's exact test.
			for (int i = 0; i <= 8; i++)
			{
				Vector3 c = Vector3.Lerp(v.a, v.b, i / 8f), oc = ray.origin - c;
				float bq = Vector3.Dot(oc, ray.direction), cq = oc.sqrMagnitude - v.r * v.r, disc = bq * bq - cq;
				if (disc < 0) continue;
				float t = -bq - (float)Math.Sqrt(disc);
				if (t < 0) t = cq <= 0 ? 0 : -1;
				if (t >= 0 && (best < 0 || t < best)) best = t;
			}
			return best;
		}

		static float Axis(Vector3 v, int i) { return i == 0 ? v.x : i == 1 ? v.y : v.z; }

		internal static bool Overlap(Vol p, Vol q)
		{
			if (p.box && q.box)
				return p.a.x <= q.b.x && q.a.x <= p.b.x && p.a.y <= q.b.y && q.a.y <= p.b.y && p.a.z <= q.b.z && q.a.z <= p.b.z;
			if (p.box) { Vol t = p; p = q; q = t; }
			if (q.box)
			{
				for (int i = 0; i <= 8; i++)
				{
					Vector3 c = Vector3.Lerp(p.a, p.b, i / 8f);
					Vector3 k = new Vector3(Mathf.Clamp(c.x, q.a.x, q.b.x), Mathf.Clamp(c.y, q.a.y, q.b.y), Mathf.Clamp(c.z, q.a.z, q.b.z));
					if ((c - k).sqrMagnitude <= p.r * p.r) return true;
				}
				return false;
			}
			return SegmentDistance(p.a, p.b, q.a, q.b) <= p.r + q.r;
		}

		// Closest distance between segments p1-q1 and p2-q2.
		static float SegmentDistance(Vector3 p1, Vector3 q1, Vector3 p2, Vector3 q2)
		{
			Vector3 d1 = q1 - p1, d2 = q2 - p2, r = p1 - p2;
			float a = Vector3.Dot(d1, d1), e = Vector3.Dot(d2, d2), f = Vector3.Dot(d2, r), s, t;
			if (a <= 1e-8f && e <= 1e-8f) return r.magnitude;
			if (a <= 1e-8f) { s = 0; t = Mathf.Clamp01(f / e); }
			else
			{
				float c = Vector3.Dot(d1, r);
				if (e <= 1e-8f) { t = 0; s = Mathf.Clamp01(-c / a); }
				else
				{
					float b = Vector3.Dot(d1, d2), den = a * e - b * b;
					s = den != 0 ? Mathf.Clamp01((b * f - c * e) / den) : 0;
					t = (b * s + f) / e;
					if (t < 0) { t = 0; s = Mathf.Clamp01(-c / a); }
					else if (t > 1) { t = 1; s = Mathf.Clamp01((b - c) / a); }
				}
			}
			return ((p1 + d1 * s) - (p2 + d2 * t)).magnitude;
		}
	}
}

// Stand-in for the Unity engine: overlap queries over the box colliders, and Rigidbody (no simulation).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Physics
	{
		// Enabled colliders of objects active in the hierarchy, on a layer of the mask, whose
		// world box the sphere touches.
		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask)
		{
			var hits = new List<Collider>();
			float r2 = radius * radius;
			foreach (Collider c in Host.s_Colliders)
			{
				GameObject g = c.m_GameObject;
				if (c.m_Destroyed || !c.enabled || !g.m_ActiveInHierarchy || ((1 << g.m_Layer) & layerMask) == 0)
				{
					continue;
				}
				c.Cache();
				float dx = Math.Max(Math.Max(c.m_Min.x - position.x, position.x - c.m_Max.x), 0f);
				float dy = Math.Max(Math.Max(c.m_Min.y - position.y, position.y - c.m_Max.y), 0f);
				float dz = Math.Max(Math.Max(c.m_Min.z - position.z, position.z - c.m_Max.z), 0f);
				if (dx * dx + dy * dy + dz * dz <= r2)
				{
					hits.Add(c);
				}
			}
			return hits.ToArray();
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;

		// The world box, kept until the transform's world values change.
		internal Vector3 m_Min, m_Max;
		internal int m_Stamp = -1;

		internal void Cache()
		{
			Transform t = transform;
			t.Compute();
			if (m_Stamp != t.m_Stamp)
			{
				Bounds b = bounds;
				m_Min = b.min;
				m_Max = b.max;
				m_Stamp = t.m_Stamp;
			}
		}

		// The world box the collider covers.
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
	}

	public class BoxCollider : Collider
	{
		Vector3 m_Center = Vector3.zero;
		Vector3 m_Size = Vector3.one;

		public Vector3 center { get { return m_Center; } set { m_Center = value; m_Stamp = -1; } }
		public Vector3 size { get { return m_Size; } set { m_Size = value; m_Stamp = -1; } }

		// The box turned and scaled with its transform, as an axis-aligned world box.
		public override Bounds bounds { get { return transform.WorldBox(m_Center, m_Size * 0.5f); } }
	}

	// No simulation: forces and torques have no effect.
	public class Rigidbody : Component
	{
		public void AddForce(float x, float y, float z) { }
		public void AddTorque(Vector3 torque) { }
	}
}

// Stand-in for the Unity engine: Transform (local and world position, rotation, scale; the hierarchy).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Transform m_Parent;
		internal readonly List<Transform> m_Children = new List<Transform>();

		Vector3 m_LocalPosition;
		Quaternion m_LocalRotation = Quaternion.identity;
		Vector3 m_LocalScale = Vector3.one;

		// World values, recomputed on demand: the columns of the world matrix (rotation and scale),
		// its translation, the world rotation and the lossy scale. A dirty transform has dirty children.
		bool m_Dirty = true;
		// Changes each time the world values are recomputed (the colliders cache their box by it).
		internal int m_Stamp;
		static int s_Stamps;
		Vector3 m_C0, m_C1, m_C2, m_T;
		Quaternion m_WRot;
		Vector3 m_WScale;

		internal Transform() { }

		void Changed()
		{
			if (!m_Dirty)
			{
				m_Dirty = true;
				foreach (Transform c in m_Children)
				{
					c.Changed();
				}
			}
		}

		internal void Compute()
		{
			if (!m_Dirty)
			{
				return;
			}
			Vector3 c0 = m_LocalRotation * new Vector3(m_LocalScale.x, 0f, 0f);
			Vector3 c1 = m_LocalRotation * new Vector3(0f, m_LocalScale.y, 0f);
			Vector3 c2 = m_LocalRotation * new Vector3(0f, 0f, m_LocalScale.z);
			Transform p = m_Parent;
			if (p is null)
			{
				m_C0 = c0; m_C1 = c1; m_C2 = c2;
				m_T = m_LocalPosition;
				m_WRot = m_LocalRotation;
				m_WScale = m_LocalScale;
			}
			else
			{
				p.Compute();
				m_C0 = p.Dir(c0); m_C1 = p.Dir(c1); m_C2 = p.Dir(c2);
				m_T = p.Dir(m_LocalPosition) + p.m_T;
				m_WRot = p.m_WRot * m_LocalRotation;
				m_WScale = Vector3.Scale(p.m_WScale, m_LocalScale);
			}
			m_Dirty = false;
			m_Stamp = ++s_Stamps;
		}

		Vector3 Dir(Vector3 v) { return m_C0 * v.x + m_C1 * v.y + m_C2 * v.z; }

		// ---- local values ----

		public Vector3 localPosition
		{
			get { return m_LocalPosition; }
			set { m_LocalPosition = value; Changed(); }
		}

		public Quaternion localRotation
		{
			get { return m_LocalRotation; }
			set { m_LocalRotation = value; Changed(); }
		}

		public Vector3 localScale
		{
			get { return m_LocalScale; }
			set { m_LocalScale = value; Changed(); }
		}

		// 0..360, as the engine reports them.
		public Vector3 localEulerAngles
		{
			get { return m_LocalRotation.eulerAngles; }
		}

		internal void SetLocal(Vector3 position, Quaternion rotation, Vector3 scale)
		{
			m_LocalPosition = position;
			m_LocalRotation = rotation;
			m_LocalScale = scale;
			Changed();
		}

		// ---- world values ----

		public Vector3 position
		{
			get { Compute(); return m_T; }
			set { localPosition = m_Parent is null ? value : m_Parent.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { Compute(); return m_WRot; }
			set { localRotation = m_Parent is null ? value : Quaternion.Inverse(m_Parent.rotation) * value; }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
		}

		public Vector3 lossyScale { get { Compute(); return m_WScale; } }

		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public Vector3 right { get { return rotation * Vector3.right; } }

		// The world box of a local box (its centre and half size), for the colliders.
		internal Bounds WorldBox(Vector3 center, Vector3 half)
		{
			Compute();
			Vector3 c0 = m_C0 * half.x, c1 = m_C1 * half.y, c2 = m_C2 * half.z;
			Vector3 e = new Vector3(
				System.Math.Abs(c0.x) + System.Math.Abs(c1.x) + System.Math.Abs(c2.x),
				System.Math.Abs(c0.y) + System.Math.Abs(c1.y) + System.Math.Abs(c2.y),
				System.Math.Abs(c0.z) + System.Math.Abs(c1.z) + System.Math.Abs(c2.z));
			return new Bounds(Dir(center) + m_T, e * 2f);
		}

		public Vector3 TransformDirection(Vector3 d) { return rotation * d; }

		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Compute();
			Vector3 d = p - m_T;
			Vector3 r0 = Vector3.Cross(m_C1, m_C2), r1 = Vector3.Cross(m_C2, m_C0), r2 = Vector3.Cross(m_C0, m_C1);
			float det = Vector3.Dot(m_C0, r0);
			if (System.Math.Abs(det) > 1e-12f)
			{
				return new Vector3(Vector3.Dot(r0, d), Vector3.Dot(r1, d), Vector3.Dot(r2, d)) / det;
			}
			// A zero scale: undo the rotation and the axes that have a scale.
			Vector3 l = Quaternion.Inverse(m_WRot) * d;
			return new Vector3(Div(l.x, m_WScale.x), Div(l.y, m_WScale.y), Div(l.z, m_WScale.z));
		}

		static float Div(float a, float b) { return b == 0f ? 0f : a / b; }

		// ---- moving ----

		// In the object's own space.
		public void Translate(Vector3 translation) { position += TransformDirection(translation); }
		public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }
		public void Rotate(Vector3 eulers) { localRotation = m_LocalRotation * Quaternion.Euler(eulers); }
		public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z)); }

		// ---- hierarchy ----

		// Setting the parent keeps the world position, rotation and scale.
		public Transform parent
		{
			get { return m_Parent; }
			set { SetParent(value, true); }
		}

		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (!(p is null) && p.m_Destroyed)
			{
				p = null;
			}
			if (ReferenceEquals(p, m_Parent) || m_Destroyed)
			{
				return;
			}
			for (Transform t = p; !(t is null); t = t.m_Parent)
			{
				if (ReferenceEquals(t, this))
				{
					Debug.LogError("SetParent: " + name + " cannot be its own ancestor.");
					return;
				}
			}
			if (worldPositionStays)
			{
				Vector3 wp = position, ws = lossyScale;
				Quaternion wr = rotation;
				SetParentRaw(p);
				if (p is null)
				{
					SetLocal(wp, wr, ws);
				}
				else
				{
					Vector3 ps = p.lossyScale;
					SetLocal(p.InverseTransformPoint(wp), Quaternion.Inverse(p.rotation) * wr,
						new Vector3(ps.x == 0f ? ws.x : ws.x / ps.x, ps.y == 0f ? ws.y : ws.y / ps.y, ps.z == 0f ? ws.z : ws.z / ps.z));
				}
			}
			else
			{
				SetParentRaw(p);
			}
			m_GameObject.UpdateActive();
		}

		// Links without keeping the world values and without the activity update.
		internal void SetParentRaw(Transform p)
		{
			if (!(m_Parent is null))
			{
				m_Parent.m_Children.Remove(this);
			}
			m_Parent = p;
			if (!(p is null))
			{
				p.m_Children.Add(this);
			}
			Changed();
		}

		// A child by name, or a path of names separated by '/'.
		public Transform Find(string n)
		{
			Transform t = this;
			foreach (string part in n.Split('/'))
			{
				Transform next = null;
				foreach (Transform c in t.m_Children)
				{
					if (c.name == part)
					{
						next = c;
						break;
					}
				}
				if (next is null)
				{
					return null;
				}
				t = next;
			}
			return t;
		}

		// Over a copy of the children, so the loop may move or destroy them.
		public IEnumerator GetEnumerator() { return m_Children.ToArray().GetEnumerator(); }
	}
}

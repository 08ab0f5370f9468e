// Stand-in for the Unity engine: GameObject (activity, layer, components).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_Components = new List<Component>();
		internal bool m_ActiveSelf = true;
		internal bool m_ActiveInHierarchy;
		internal int m_Layer;
		readonly Transform m_Transform;

		// A new game object is active, at the root of the scene.
		public GameObject(string name) : this(name, true) { }

		internal GameObject(string name, bool live)
		{
			m_Name = name;
			m_Transform = new Transform();
			m_Transform.m_GameObject = this;
			m_Components.Add(m_Transform);
			m_ActiveInHierarchy = live;
			Host.AddObject(this);
		}

		public Transform transform { get { return m_Transform; } }
		public int layer { get { return m_Layer; } set { m_Layer = value; } }
		public bool activeSelf { get { return m_ActiveSelf; } }
		public bool activeInHierarchy { get { return m_ActiveInHierarchy; } }

		public void SetActive(bool value)
		{
			// A destroyed object ignores the call here without any error, whereas Unity throws a
			// MissingReferenceException.
			if (m_Destroyed || m_ActiveSelf == value)
			{
				return;
			}
			m_ActiveSelf = value;
			UpdateActive();
		}

		// Recomputes activeInHierarchy below this object after a change of activeSelf or parent,
		// then lets the components whose object changed react (Awake, OnEnable, OnDisable).
		internal void UpdateActive()
		{
			Transform p = m_Transform.m_Parent;
			bool parentActive = p is null || p.m_GameObject.m_ActiveInHierarchy;
			var changed = new List<GameObject>();
			Propagate(this, parentActive, changed);
			foreach (GameObject g in changed)
			{
				if (g.m_Components.Count == 1)
				{
					continue;
				}
				foreach (Component c in g.m_Components.ToArray())
				{
					if (!c.m_Destroyed)
					{
						c.Refresh();
					}
				}
			}
		}

		static void Propagate(GameObject g, bool parentActive, List<GameObject> changed)
		{
			bool now = parentActive && g.m_ActiveSelf && !g.m_Destroyed;
			if (now == g.m_ActiveInHierarchy)
			{
				return;
			}
			g.m_ActiveInHierarchy = now;
			changed.Add(g);
			foreach (Transform child in g.m_Transform.m_Children)
			{
				Propagate(child.m_GameObject, now, changed);
			}
		}

		// Destroys this object's components, then its children (OnDisable, OnDestroy).
		internal void DestroyTree()
		{
			if (m_Destroyed)
			{
				return;
			}
			foreach (Component c in m_Components.ToArray())
			{
				c.Kill();
			}
			foreach (Transform child in m_Transform.m_Children.ToArray())
			{
				child.m_GameObject.DestroyTree();
			}
			m_Destroyed = true;
			m_ActiveInHierarchy = false;
			Host.RemoveObject(this);
		}

		// ---- components ----

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			// On a destroyed object this logs an error and returns null, whereas Unity throws a
			// MissingReferenceException.
			if (m_Destroyed || type == typeof(Transform) || !typeof(Component).IsAssignableFrom(type) || type.IsAbstract)
			{
				Debug.LogError("AddComponent: cannot add a " + type.Name + " to " + m_Name);
				return null;
			}
			Component c = (Component)Activator.CreateInstance(type, true);
			c.m_GameObject = this;
			m_Components.Add(c);
			Host.Register(c);
			// Awake and OnEnable now if the object is active.
			c.Refresh();
			return c;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in m_Components)
			{
				if (c is T)
				{
					return (T)(object)c;
				}
			}
			return default(T);
		}

		public T[] GetComponents<T>()
		{
			var list = new List<T>();
			Collect(this, list, true, false);
			return list.ToArray();
		}

		public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }

		public T GetComponentInChildren<T>(bool includeInactive)
		{
			T[] all = GetComponentsInChildren<T>(includeInactive);
			return all.Length > 0 ? all[0] : default(T);
		}

		// This object and everything below it, depth first.
		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			var list = new List<T>();
			Collect(this, list, includeInactive, true);
			return list.ToArray();
		}

		static void Collect<T>(GameObject g, List<T> list, bool includeInactive, bool deep)
		{
			if (!includeInactive && !g.m_ActiveInHierarchy)
			{
				return;
			}
			foreach (Component c in g.m_Components)
			{
				if (c is T)
				{
					list.Add((T)(object)c);
				}
			}
			if (deep)
			{
				foreach (Transform child in g.m_Transform.m_Children)
				{
					Collect(child.m_GameObject, list, includeInactive, true);
				}
			}
		}

		// This object, then its parents.
		public T GetComponentInParent<T>(bool includeInactive)
		{
			for (Transform t = m_Transform; !(t is null); t = t.m_Parent)
			{
				if (includeInactive || t.m_GameObject.m_ActiveInHierarchy)
				{
					T c = t.m_GameObject.GetComponent<T>();
					if (c != null)
					{
						return c;
					}
				}
			}
			return default(T);
		}
	}
}

// Stand-in for the Unity engine: Object (name, null semantics of destroyed objects, Instantiate, Destroy).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal string m_Name = string.Empty;
		internal bool m_Destroyed;

		// A component's name is its game object's name.
		public string name
		{
			get
			{
				Component c = this as Component;
				return c != null && !(c.m_GameObject is null) ? c.m_GameObject.m_Name : m_Name;
			}
			set
			{
				Component c = this as Component;
				if (c != null && !(c.m_GameObject is null))
				{
					c.m_GameObject.m_Name = value;
				}
				else
				{
					m_Name = value;
				}
			}
		}

		static bool Alive(Object o) { return !(o is null) && !o.m_Destroyed; }

		// As in the engine: a destroyed object equals null.
		public static bool operator ==(Object a, Object b)
		{
			if (a is null)
			{
				return b is null || b.m_Destroyed;
			}
			if (b is null)
			{
				return a.m_Destroyed;
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public override bool Equals(object other)
		{
			if (other != null && !(other is Object))
			{
				return false;
			}
			return this == (Object)other;
		}

		public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		// ---- Instantiate ----

		public static T Instantiate<T>(T original) where T : Object { return (T)Clone(original, null, null); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Clone(original, position, rotation); }

		// Assets (materials and such) are copied as they are; game objects and components copy the
		// whole hierarchy of the game object.
		internal virtual Object CloneAsset() { return (Object)MemberwiseClone(); }

		static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			if (!Alive(original))
			{
				throw new ArgumentException("The Object you want to instantiate is null.");
			}
			GameObject src = original as GameObject;
			if (src == null)
			{
				Component comp = original as Component;
				if (comp == null)
				{
					Object copy = original.CloneAsset();
					copy.m_Destroyed = false;
					copy.m_Name = original.m_Name + "(Clone)";
					return copy;
				}
				src = comp.gameObject;
			}

			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			var made = new List<Component>();
			GameObject root = CloneTree(src, map, made);
			root.m_Name = src.m_Name + "(Clone)";
			foreach (Component c in made)
			{
				RemapFields(c, c.GetType(), map);
			}

			// At the root of the scene, where the original is in the world unless told otherwise.
			root.transform.SetLocal(position ?? src.transform.position, rotation ?? src.transform.rotation, src.transform.localScale);
			foreach (Component c in made)
			{
				Host.Register(c);
			}
			// Awake and OnEnable of the clone, if it is active.
			root.UpdateActive();
			return map[original] as Object;
		}

		static GameObject CloneTree(GameObject src, Dictionary<object, object> map, List<Component> made)
		{
			GameObject g = new GameObject(src.m_Name, false);
			g.m_ActiveSelf = src.m_ActiveSelf;
			g.m_Layer = src.m_Layer;
			map[src] = g;
			Transform st = src.transform;
			map[st] = g.transform;
			g.transform.SetLocal(st.localPosition, st.localRotation, st.localScale);
			foreach (Component c in src.m_Components)
			{
				if (c is Transform || c.m_Destroyed)
				{
					continue;
				}
				Component copy = c.CloneComponent(g);
				g.m_Components.Add(copy);
				map[c] = copy;
				made.Add(copy);
			}
			foreach (Transform child in st.m_Children.ToArray())
			{
				GameObject cg = CloneTree(child.gameObject, map, made);
				cg.transform.SetParentRaw(g.transform);
			}
			return g;
		}

		// ---- Field remapping: references into the cloned hierarchy point at the clone ----

		static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();

		// Fields of the type and its bases, stopping at the engine's own base classes.
		static FieldInfo[] FieldsOf(Type type)
		{
			FieldInfo[] fields;
			if (!fieldCache.TryGetValue(type, out fields))
			{
				var list = new List<FieldInfo>();
				for (Type t = type; t != null && t != typeof(object) && t.Namespace != "UnityEngine"; t = t.BaseType)
				{
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						// Structs (vectors, colours) hold no references to remap.
						if (!f.FieldType.IsValueType && f.FieldType != typeof(string))
						{
							list.Add(f);
						}
					}
				}
				fields = list.ToArray();
				fieldCache[type] = fields;
			}
			return fields;
		}

		static void RemapFields(object obj, Type type, Dictionary<object, object> map)
		{
			foreach (FieldInfo f in FieldsOf(type))
			{
				object v = f.GetValue(obj);
				if (v == null)
				{
					continue;
				}
				object nv = CopyValue(v, map);
				if (!ReferenceEquals(nv, v))
				{
					f.SetValue(obj, nv);
				}
			}
		}

		// Arrays and lists are copied (as the engine's serialisation does); event handlers are not.
		static object CopyValue(object v, Dictionary<object, object> map)
		{
			object mapped;
			if (v is Object)
			{
				return map.TryGetValue(v, out mapped) ? mapped : v;
			}
			if (v is Delegate)
			{
				return null;
			}
			Type t = v.GetType();
			if (t.IsArray)
			{
				Array a = (Array)((Array)v).Clone();
				Type et = t.GetElementType();
				if (!et.IsValueType && et != typeof(string) && a.Rank == 1)
				{
					for (int i = 0; i < a.Length; i++)
					{
						object e = a.GetValue(i);
						if (e != null)
						{
							a.SetValue(CopyValue(e, map), i);
						}
					}
				}
				return a;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList src = (IList)v;
				IList list = (IList)Activator.CreateInstance(t, src.Count);
				foreach (object e in src)
				{
					list.Add(e == null ? null : CopyValue(e, map));
				}
				return list;
			}
			return v;
		}

		// ---- Destroy ----

		// Game objects and components go at once (OnDisable is called for active ones).
		public static void Destroy(Object obj)
		{
			if (Alive(obj))
			{
				DestroyNow(obj);
			}
		}

		internal static void DestroyNow(Object obj)
		{
			GameObject g = obj as GameObject;
			Component c = obj as Component;
			if (obj is Transform)
			{
				Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
			}
			else if (g != null)
			{
				g.DestroyTree();
				Transform p = g.transform.m_Parent;
				if (!(p is null))
				{
					p.m_Children.Remove(g.transform);
					g.transform.m_Parent = null;
				}
			}
			else if (c != null)
			{
				c.Kill();
				c.m_GameObject.m_Components.Remove(c);
			}
			else
			{
				obj.m_Destroyed = true;
			}
		}
	}
}

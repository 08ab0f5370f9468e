// Stand-in for the Unity engine: Component, Behaviour, MonoBehaviour, coroutines and the script attributes.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject m_GameObject;

		public GameObject gameObject { get { return m_GameObject; } }
		public Transform transform { get { return m_GameObject.transform; } }

		public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }
		public T[] GetComponents<T>() { return m_GameObject.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return m_GameObject.GetComponentInChildren<T>(false); }
		/// <summary>
		/// Only the overload taking includeInactive is here; Unity's Component also has a
		/// parameterless GetComponentsInChildren&lt;T&gt;() that leaves inactive objects out.
		/// </summary>
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return m_GameObject.GetComponentsInChildren<T>(includeInactive); }
		public T GetComponentInParent<T>() { return m_GameObject.GetComponentInParent<T>(false); }

		// Called when the object's activeInHierarchy or the component's enabled flag changed.
		internal virtual void Refresh() { }

		internal virtual void Kill()
		{
			m_Destroyed = true;
			Host.s_Dirty = true;
		}

		// A copy for Instantiate, with the engine's own bookkeeping fresh.
		internal virtual Component CloneComponent(GameObject owner)
		{
			Component c = (Component)MemberwiseClone();
			c.m_GameObject = owner;
			c.m_Destroyed = false;
			return c;
		}
	}

	public class Behaviour : Component
	{
		internal bool m_Enabled = true;
		internal bool m_Awoken;
		// OnEnable delivered and OnDisable not yet: active in the hierarchy and enabled.
		internal bool m_Live;

		public bool enabled
		{
			get { return m_Enabled; }
			// On a destroyed behaviour the new flag is still stored and only the callbacks are
			// skipped, whereas Unity throws a MissingReferenceException when a destroyed object is
			// used.
			set
			{
				if (m_Enabled != value)
				{
					m_Enabled = value;
					if (!m_Destroyed)
					{
						Refresh();
					}
				}
			}
		}

		internal override void Refresh()
		{
			bool active = m_GameObject.m_ActiveInHierarchy;
			if (active && !m_Awoken)
			{
				m_Awoken = true;
				OnAwake();
				if (m_Destroyed)
				{
					return;
				}
				active = m_GameObject.m_ActiveInHierarchy;
			}
			bool want = active && m_Enabled;
			if (want && !m_Live)
			{
				m_Live = true;
				OnEnabled();
			}
			else if (!want && m_Live)
			{
				m_Live = false;
				OnDisabled();
			}
			if (!m_GameObject.m_ActiveInHierarchy)
			{
				OnDeactivated();
			}
		}

		internal override void Kill()
		{
			if (m_Destroyed)
			{
				return;
			}
			if (m_Live)
			{
				m_Live = false;
				OnDisabled();
			}
			OnDeactivated();
			base.Kill();
		}

		internal override Component CloneComponent(GameObject owner)
		{
			Behaviour b = (Behaviour)base.CloneComponent(owner);
			b.m_Awoken = false;
			b.m_Live = false;
			return b;
		}

		internal virtual void OnAwake() { }
		internal virtual void OnEnabled() { }
		internal virtual void OnDisabled() { }
		internal virtual void OnDeactivated() { }
	}

	// Game scripts: Awake, OnEnable, Start, Update, OnDisable and OnApplicationPause are found by
	// name, at any access level.
	public class MonoBehaviour : Behaviour
	{
		Host.Messages m_Messages;
		internal bool m_Started;
		internal List<Coroutine> m_Routines;

		internal Host.Messages Messages
		{
			get
			{
				if (m_Messages == null)
				{
					m_Messages = Host.MessagesOf(GetType());
				}
				return m_Messages;
			}
		}

		internal override void OnAwake() { Host.Call(this, Messages.Awake); }
		internal override void OnEnabled() { Host.Call(this, Messages.OnEnable); }
		internal override void OnDisabled() { Host.Call(this, Messages.OnDisable); }

		// Coroutines stop when the object goes inactive.
		internal override void OnDeactivated() { StopAllCoroutines(); }

		internal override Component CloneComponent(GameObject owner)
		{
			MonoBehaviour b = (MonoBehaviour)base.CloneComponent(owner);
			b.m_Started = false;
			b.m_Routines = null;
			return b;
		}

		// Runs the routine to its first yield now; an inactive object starts nothing.
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (routine == null)
			{
				Debug.LogError("StartCoroutine: the routine is null.");
				return null;
			}
			if (m_Destroyed || !m_GameObject.m_ActiveInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine(this, routine);
			if (m_Routines == null)
			{
				m_Routines = new List<Coroutine>();
			}
			m_Routines.Add(co);
			Host.s_Coroutines.Add(co);
			co.Step();
			return co;
		}

		public void StopAllCoroutines()
		{
			if (m_Routines != null && m_Routines.Count > 0)
			{
				foreach (Coroutine c in m_Routines.ToArray())
				{
					c.Stop();
				}
			}
		}
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float m_Seconds;
		public WaitForSeconds(float seconds) { m_Seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	// A running coroutine: a stack of routines (a yielded IEnumerator runs nested) and what it waits for.
	public sealed class Coroutine : YieldInstruction
	{
		enum Wait { NextFrame, Seconds, EndOfFrame, Other }

		internal readonly MonoBehaviour m_Owner;
		readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
		internal bool m_Done;
		Wait m_Wait;
		int m_Frame;
		double m_Until;
		Coroutine m_Other;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			m_Owner = owner;
			m_Stack.Push(routine);
		}

		internal void Stop()
		{
			if (!m_Done)
			{
				m_Done = true;
				if (m_Owner.m_Routines != null)
				{
					m_Owner.m_Routines.Remove(this);
				}
			}
		}

		// Runs until the next yield; an exception is logged and ends the coroutine.
		internal void Step()
		{
			while (!m_Done)
			{
				IEnumerator top = m_Stack.Peek();
				bool more;
				try
				{
					more = top.MoveNext();
				}
				catch (Exception e)
				{
					Stop();
					Host.Report(e);
					return;
				}
				if (m_Done)
				{
					return;
				}
				if (!more)
				{
					m_Stack.Pop();
					if (m_Stack.Count == 0)
					{
						Stop();
					}
					continue;
				}
				object y = top.Current;
				IEnumerator nested = y as IEnumerator;
				if (nested != null)
				{
					m_Stack.Push(nested);
					continue;
				}
				m_Frame = Time.frameCount + 1;
				m_Other = y as Coroutine;
				if (y is WaitForSeconds)
				{
					m_Wait = Wait.Seconds;
					m_Until = Time.s_Time + ((WaitForSeconds)y).m_Seconds;
				}
				else if (y is WaitForEndOfFrame)
				{
					m_Wait = Wait.EndOfFrame;
					// The end of this frame if one is running and not yet at its end.
					if (Host.s_InFrame && !Host.s_InEndOfFrame)
					{
						m_Frame = Time.frameCount;
					}
				}
				else
				{
					m_Wait = m_Other != null ? Wait.Other : Wait.NextFrame;
				}
				return;
			}
		}

		internal bool Ready(bool endOfFrame)
		{
			if (Time.frameCount < m_Frame)
			{
				return false;
			}
			switch (m_Wait)
			{
			case Wait.Seconds:
				return !endOfFrame && Time.s_Time + 1e-6 >= m_Until;
			case Wait.EndOfFrame:
				return endOfFrame;
			case Wait.Other:
				return !endOfFrame && m_Other.m_Done;
			default:
				return !endOfFrame;
			}
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute { }
}

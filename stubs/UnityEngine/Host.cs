// Stand-in for the Unity engine: the host that runs the scene (the stand-in's own API, not the engine's).
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		// Set by Application.Quit().
		public static bool QuitRequested;

		// Every exception a script threw into the engine (type, message, first stack line).
		public static readonly List<string> Errors = new List<string>();

		internal static bool s_InFrame;
		internal static bool s_InEndOfFrame;
		internal static bool s_Clearing;
		// Something was destroyed: the lists below drop it at the next frame.
		internal static bool s_Dirty;

		static readonly HashSet<GameObject> objects = new HashSet<GameObject>();
		// Behaviours with Start or Update that have not started yet, in creation order.
		static readonly List<MonoBehaviour> toStart = new List<MonoBehaviour>();
		static readonly List<MonoBehaviour> updaters = new List<MonoBehaviour>();
		static readonly List<MonoBehaviour> pausers = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
		internal static readonly List<Collider> s_Colliders = new List<Collider>();
		static readonly List<Animator> animators = new List<Animator>();

		/// <summary>
		/// One frame of the given length: Start for behaviours not yet started, Update, the
		/// coroutines (yield null, WaitForSeconds), animators, then WaitForEndOfFrame.
		/// </summary>
		public static void Frame(float seconds)
		{
			Time.BeginFrame(seconds);
			Input.BeginFrame();
			s_InFrame = true;
			try
			{
				Compact();
				// Starts may enable more behaviours; they start in this frame too.
				for (int pass = 0, started = 1; pass < 10 && started > 0; pass++)
				{
					started = 0;
					for (int i = 0; i < toStart.Count; i++)
					{
						MonoBehaviour b = toStart[i];
						if (b.m_Live && !b.m_Started)
						{
							b.m_Started = true;
							started++;
							Call(b, b.Messages.Start);
						}
					}
				}
				toStart.RemoveAll(b => b.m_Started || b.m_Destroyed);

				int n = updaters.Count;
				for (int i = 0; i < n; i++)
				{
					MonoBehaviour b = updaters[i];
					if (b.m_Live && b.m_Started)
					{
						Call(b, b.Messages.Update);
					}
				}
				StepCoroutines(false);
				foreach (Animator a in animators.ToArray())
				{
					if (a.m_Live)
					{
						a.Advance(Time.deltaTime);
					}
				}
				s_InEndOfFrame = true;
				StepCoroutines(true);
			}
			finally
			{
				s_InFrame = false;
				s_InEndOfFrame = false;
				Input.EndFrame();
			}
		}

		static void StepCoroutines(bool endOfFrame)
		{
			int n = s_Coroutines.Count;
			for (int i = 0; i < n; i++)
			{
				Coroutine c = s_Coroutines[i];
				if (!c.m_Done && c.Ready(endOfFrame))
				{
					c.Step();
				}
			}
			s_Coroutines.RemoveAll(c => c.m_Done);
		}

		static void Compact()
		{
			if (s_Dirty)
			{
				s_Dirty = false;
				updaters.RemoveAll(b => b.m_Destroyed);
				pausers.RemoveAll(b => b.m_Destroyed);
				s_Colliders.RemoveAll(c => c.m_Destroyed);
				animators.RemoveAll(a => a.m_Destroyed);
			}
		}

		/// <summary>Input.GetKeyDown(key) is true during the next frame.</summary>
		public static void PressKey(KeyCode key) { Input.Press(key); }

		/// <summary>OnApplicationPause(paused) on every active and enabled behaviour that has it.</summary>
		public static void SendApplicationPause(bool paused)
		{
			foreach (MonoBehaviour b in pausers.ToArray())
			{
				if (b.m_Live)
				{
					try
					{
						b.Messages.OnApplicationPause(b, paused);
					}
					catch (Exception e)
					{
						Report(e);
					}
				}
			}
		}

		/// <summary>
		/// Destroys every object of the scene without running game code, and resets the time
		/// (timeScale 1, time 0), the keys, the errors and QuitRequested. PlayerPrefs stay.
		/// </summary>
		public static void Clear()
		{
			s_Clearing = true;
			try
			{
				foreach (GameObject g in new List<GameObject>(objects))
				{
					if (!g.m_Destroyed && g.transform.m_Parent is null)
					{
						Object.DestroyNow(g);
					}
				}
			}
			finally
			{
				s_Clearing = false;
			}
			objects.Clear();
			toStart.Clear();
			updaters.Clear();
			pausers.Clear();
			s_Coroutines.Clear();
			s_Colliders.Clear();
			animators.Clear();
			Errors.Clear();
			Input.Clear();
			Time.Reset();
			QuitRequested = false;
			RenderTexture.active = null;
			AudioListener.volume = 1f;
		}

		/// <summary>Reads PlayerPrefs again from its file, as after a restart.</summary>
		public static void ReloadPrefs() { PlayerPrefs.Reload(); }

		// ---- bookkeeping ----

		internal static void AddObject(GameObject g) { objects.Add(g); }
		internal static void RemoveObject(GameObject g) { objects.Remove(g); }

		internal static void Register(Component c)
		{
			MonoBehaviour b = c as MonoBehaviour;
			if (b != null)
			{
				Messages m = b.Messages;
				if (m.Start != null || m.Update != null)
				{
					toStart.Add(b);
				}
				if (m.Update != null)
				{
					updaters.Add(b);
				}
				if (m.OnApplicationPause != null)
				{
					pausers.Add(b);
				}
			}
			else if (c is Collider)
			{
				s_Colliders.Add((Collider)c);
			}
			else if (c is Animator)
			{
				animators.Add((Animator)c);
			}
		}

		// Logs an exception a script threw, as the engine does, and goes on.
		internal static void Report(Exception e)
		{
			string[] stack = (e.StackTrace ?? string.Empty).Split('\n');
			string text = e.GetType().Name + ": " + e.Message + (stack[0].Length > 0 ? "\n  " + stack[0].Trim() : string.Empty);
			Errors.Add(text);
			Console.Error.WriteLine(text);
		}

		internal static void Call(MonoBehaviour b, Action<MonoBehaviour> message)
		{
			if (message == null || s_Clearing)
			{
				return;
			}
			try
			{
				message(b);
			}
			catch (Exception e)
			{
				Report(e);
			}
		}

		// ---- the messages of each script type, compiled once ----

		internal sealed class Messages
		{
			public Action<MonoBehaviour> Awake, Start, Update, OnEnable, OnDisable;
			public Action<MonoBehaviour, bool> OnApplicationPause;
		}

		static readonly Dictionary<Type, Messages> messages = new Dictionary<Type, Messages>();

		internal static Messages MessagesOf(Type type)
		{
			Messages m;
			if (!messages.TryGetValue(type, out m))
			{
				m = new Messages();
				m.Awake = Compile(type, "Awake");
				m.Start = Compile(type, "Start");
				m.Update = Compile(type, "Update");
				m.OnEnable = Compile(type, "OnEnable");
				m.OnDisable = Compile(type, "OnDisable");
				MethodInfo pause = Find(type, "OnApplicationPause", new[] { typeof(bool) });
				if (pause != null)
				{
					ParameterExpression p = Expression.Parameter(typeof(MonoBehaviour)), v = Expression.Parameter(typeof(bool));
					m.OnApplicationPause = Expression.Lambda<Action<MonoBehaviour, bool>>(
						Expression.Call(Expression.Convert(p, pause.DeclaringType), pause, v), p, v).Compile();
				}
				messages[type] = m;
			}
			return m;
		}

		// The most derived instance method of that name, any access level.
		static MethodInfo Find(Type type, string name, Type[] args)
		{
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				MethodInfo mi = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, args, null);
				if (mi != null)
				{
					return mi;
				}
			}
			return null;
		}

		static Action<MonoBehaviour> Compile(Type type, string name)
		{
			MethodInfo mi = Find(type, name, Type.EmptyTypes);
			if (mi == null || mi.IsGenericMethodDefinition)
			{
				return null;
			}
			ParameterExpression p = Expression.Parameter(typeof(MonoBehaviour));
			Expression call = Expression.Call(Expression.Convert(p, mi.DeclaringType), mi);
			return Expression.Lambda<Action<MonoBehaviour>>(call, p).Compile();
		}
	}
}

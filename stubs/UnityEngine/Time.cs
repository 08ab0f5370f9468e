// Stand-in for the Unity engine: Time, Input (keys pressed by the host), KeyCode and Debug.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		internal static double s_Time;
		static float s_Delta;
		static int s_Frame;

		public static float timeScale = 1f;

		public static float deltaTime { get { return s_Delta; } }
		public static int frameCount { get { return s_Frame; } }

		internal static void BeginFrame(float seconds)
		{
			s_Frame++;
			s_Delta = seconds * timeScale;
			s_Time += s_Delta;
		}

		internal static void Reset()
		{
			timeScale = 1f;
			s_Time = 0;
			s_Delta = 0f;
			s_Frame = 0;
		}
	}

	public enum KeyCode
	{
		None,
		Escape
	}

	// Keys come from the host: a key pressed before a frame is down during that frame only.
	public static class Input
	{
		static readonly HashSet<KeyCode> pending = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();

		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }

		internal static void Press(KeyCode key) { pending.Add(key); }

		internal static void BeginFrame()
		{
			down.Clear();
			down.UnionWith(pending);
			pending.Clear();
		}

		internal static void EndFrame() { down.Clear(); }

		internal static void Clear()
		{
			pending.Clear();
			down.Clear();
		}
	}

	// Log lines go to standard output, warnings and errors to standard error.
	public static class Debug
	{
		static string Text(object message) { return message == null ? "Null" : message.ToString(); }

		public static void Log(object message) { Console.WriteLine(Text(message)); }
		public static void LogWarning(object message) { Console.Error.WriteLine("Warning: " + Text(message)); }
		public static void LogError(object message) { Console.Error.WriteLine("Error: " + Text(message)); }
	}
}

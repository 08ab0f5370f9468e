// Stand-in for the Unity engine: Application, Screen, Resources and TextAsset.
using System;
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		public static int targetFrameRate = -1;

		// PERSISTENT_DATA_PATH if set, else a folder in the user's local data; created if missing.
		public static string persistentDataPath
		{
			get
			{
				string path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
				if (string.IsNullOrEmpty(path))
				{
					string local = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
					path = Path.Combine(string.IsNullOrEmpty(local) ? Path.GetTempPath() : local, "SmashGame");
				}
				Directory.CreateDirectory(path);
				return path;
			}
		}

		// Ends the host's loop.
		public static void Quit() { Host.QuitRequested = true; }
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public static class Screen
	{
		public static int sleepTimeout = SleepTimeout.SystemSetting;
	}

	public class TextAsset : Object
	{
		readonly string m_Text;

		public TextAsset(string text) { m_Text = text ?? string.Empty; }

		public string text { get { return m_Text; } }
	}

	public static class Resources
	{
		// Resources/<path>.* beside the program, as a TextAsset; null if there is none.
		public static Object Load(string path)
		{
			string full = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			string dir = Path.GetDirectoryName(full);
			if (!Directory.Exists(dir))
			{
				return null;
			}
			string[] files = Directory.GetFiles(dir, Path.GetFileName(full) + ".*");
			if (files.Length == 0)
			{
				return null;
			}
			Array.Sort(files, StringComparer.Ordinal);
			TextAsset asset = new TextAsset(File.ReadAllText(files[0]));
			asset.name = Path.GetFileName(full);
			return asset;
		}
	}
}

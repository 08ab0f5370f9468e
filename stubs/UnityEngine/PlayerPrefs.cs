// Stand-in for the Unity engine: PlayerPrefs, kept in PlayerPrefs.json in Application.persistentDataPath.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace UnityEngine
{
	// Every change is written at once, so the values survive a restart without Save. The file is
	// read again when persistentDataPath changes (or by Host.ReloadPrefs).
	public static class PlayerPrefs
	{
		sealed class Data
		{
			public Dictionary<string, int> Ints { get; set; } = new Dictionary<string, int>();
			public Dictionary<string, float> Floats { get; set; } = new Dictionary<string, float>();
			public Dictionary<string, string> Strings { get; set; } = new Dictionary<string, string>();
		}

		static Data data;
		static string file;
		static readonly JsonSerializerOptions options = new JsonSerializerOptions { NumberHandling = JsonNumberHandling.AllowNamedFloatingPointLiterals };

		static Data Current
		{
			get
			{
				// Unity keeps PlayerPrefs in platform storage, such as the registry on Windows or
				// a plist on macOS, not in persistentDataPath. Here, changing persistentDataPath
				// switches to a different set of values.
				string f = Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
				if (data == null || f != file)
				{
					file = f;
					data = File.Exists(f) ? Read(f) : new Data();
				}
				return data;
			}
		}

		static Data Read(string f)
		{
			try
			{
				return JsonSerializer.Deserialize<Data>(File.ReadAllText(f), options) ?? new Data();
			}
			catch (JsonException)
			{
				Debug.LogWarning("PlayerPrefs: " + f + " is not readable; starting empty.");
				return new Data();
			}
		}

		static void Write()
		{
			File.WriteAllText(file, JsonSerializer.Serialize(data, options));
		}

		internal static void Reload() { data = null; }

		static void Set<T>(Dictionary<string, T> into, string key, T value)
		{
			Data d = Current;
			T old;
			if (into.TryGetValue(key, out old) && EqualityComparer<T>.Default.Equals(old, value))
			{
				return;
			}
			// A key holds one type at a time.
			d.Ints.Remove(key);
			d.Floats.Remove(key);
			d.Strings.Remove(key);
			into[key] = value;
			Write();
		}

		public static void SetInt(string key, int value) { Set(Current.Ints, key, value); }
		public static void SetFloat(string key, float value) { Set(Current.Floats, key, value); }
		public static void SetString(string key, string value) { Set(Current.Strings, key, value ?? string.Empty); }

		public static int GetInt(string key) { return GetInt(key, 0); }

		public static int GetInt(string key, int defaultValue)
		{
			int v;
			return Current.Ints.TryGetValue(key, out v) ? v : defaultValue;
		}

		public static float GetFloat(string key, float defaultValue)
		{
			float v;
			return Current.Floats.TryGetValue(key, out v) ? v : defaultValue;
		}

		public static string GetString(string key, string defaultValue)
		{
			string v;
			return Current.Strings.TryGetValue(key, out v) ? v : defaultValue;
		}

		public static void DeleteAll()
		{
			Current.Ints.Clear();
			Current.Floats.Clear();
			Current.Strings.Clear();
			Write();
		}

		// Already written at every change.
		public static void Save() { }
	}
}

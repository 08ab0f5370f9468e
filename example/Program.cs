using System;
using UnityEngine;

/// <summary>
/// The host's part: builds the scene, runs it at 30 frames a second and reads commands from
/// standard input, printing the screen after each. With "export" it runs the level exporter instead.
/// </summary>
public static class Program
{
	const float FrameTime = 1f / 30f;

	public static int Main(string[] args)
	{
		if (args.Length > 0 && args[0] == "export")
		{
			Export();
			return 0;
		}

		Scene.Build();
		Frame();
		Console.Write(Scene.Describe());

		string line;
		while (!Host.QuitRequested && (line = Console.ReadLine()) != null)
		{
			line = line.Trim();
			if (line.Length == 0 || line.StartsWith("#"))
			{
				continue;
			}
			Console.WriteLine("> " + line);
			int frames = 1;
			string error = Run(line, ref frames);
			if (error != null)
			{
				Console.WriteLine("error: " + error);
				continue;
			}
			for (int i = 0; i < frames && !Host.QuitRequested; i++)
			{
				Frame();
			}
			if (!Host.QuitRequested)
			{
				Console.Write(Scene.Describe());
			}
		}
		if (Host.QuitRequested)
		{
			Console.WriteLine("quit");
		}
		return 0;
	}

	// Carries out one command; returns an error text or null.
	static string Run(string line, ref int frames)
	{
		string[] parts = line.Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
		string arg = parts.Length > 1 ? parts[1].Trim() : string.Empty;
		switch (parts[0])
		{
		case "wait":
			float seconds;
			if (!float.TryParse(arg, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out seconds) || seconds < 0)
			{
				return "wait takes seconds, e.g. wait 2";
			}
			frames = Math.Max(1, (int)Math.Round(seconds * 30));
			return null;
		case "down":
		case "up":
		case "tap":
			return Scene.Push(parts[0], arg) ? null : "no button at " + arg;
		case "key":
			KeyCode key;
			if (!Enum.TryParse(arg, true, out key))
			{
				return "unknown key " + arg;
			}
			Host.PressKey(key);
			return null;
		case "answer":
			if (!AVMsgBox.IsOpen)
			{
				return "no message box is open";
			}
			switch (arg.ToLowerInvariant())
			{
			case "yes": AVMsgBox.Answer(AVMsgBoxResponse.YES); return null;
			case "no": AVMsgBox.Answer(AVMsgBoxResponse.NO); return null;
			case "ok": AVMsgBox.Answer(AVMsgBoxResponse.OK); return null;
			}
			return "answer yes, no or ok";
		case "background":
			Host.SendApplicationPause(true);
			return null;
		case "foreground":
			Host.SendApplicationPause(false);
			return null;
		case "show":
			return null;
		}
		return "unknown command " + parts[0] + " (wait S, down/up/tap PATH, key Escape, answer yes|no|ok, background, foreground, show)";
	}

	// One frame; an exception in the game is printed and the run goes on.
	static void Frame()
	{
		try
		{
			Host.Frame(FrameTime);
		}
		catch (Exception e)
		{
			Console.WriteLine("exception: " + e);
		}
	}

	// Runs LevelExporter over the tile prefabs and lists the files it wrote.
	static void Export()
	{
		Host.Clear();
		ServiceStandIns.Reset();
		GameObject holder = new GameObject("prefabs");
		holder.SetActive(false);
		World.Build(holder.transform);

		LevelExporter exporter = new GameObject("levelExporter").AddComponent<LevelExporter>();
		exporter.tiles = new System.Collections.Generic.List<TilePrefab>(World.TilePrefabs);
		Frame();

		for (int k = 0; AVFile.Exists("Assets/Resources/JSON/LevelData" + k + ".json"); k++)
		{
			Console.WriteLine("wrote Assets/Resources/JSON/LevelData" + k + ".json");
		}
	}
}

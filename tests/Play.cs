using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

// The scene and the game's statics are shared, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Builds the example's scene on fresh saved data and plays it as the player does: presses,
/// releases and taps buttons by their field paths and runs frames of 1/30 s.
/// </summary>
public class Play
{
	public const float FrameTime = 1f / 30f;
	public MenuManager menu;
	public GameController game;
	public StringWriter output = new StringWriter();

	// GameData's statics as the program starts.
	static readonly FieldInfo[] gameData = typeof(GameData).GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
	static readonly object[] startValues = Array.ConvertAll(gameData, f => f.GetValue(null));

	static void ResetStatics()
	{
		for (int i = 0; i < gameData.Length; i++)
		{
			gameData[i].SetValue(null, startValues[i]);
		}
	}

	public Play(Action<Play> beforeStart = null)
	{
		Console.SetOut(output);
		Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N")));
		Host.ReloadPrefs();
		SaveData.Reload();
		ResetStatics();
		foreach (AVInAppID iap in AVAppConstants.InAppPurchases)
		{
			iap.AmountBought = 0;
		}
		RetentionSaveData.Clock = () => DateTime.UtcNow;
		UnityEngine.Random.InitState(7);
		if (beforeStart != null)
		{
			beforeStart(this);
		}
		menu = Scene.Build();
		game = Scene.Controller;
		Frame();
	}

	// Saved data that a player who already played a while would have.
	public static void SkipTutorials(Play p)
	{
		SaveData.DestroyBuildingTutorial = true;
		SaveData.RampageTutorial = true;
		SaveData.RearDamageTutorial = true;
	}

	public PlayerController Player { get { return Get<PlayerController>("gameController.playerController"); } }
	public string Current { get { return ((Menu)Scene.Resolve("m_CurrentMenu")).gameObject.name; } }
	public T Get<T>(string path) { return (T)Scene.Resolve(path); }
	public GameObject Object(string path) { object o = Scene.Resolve(path); return o as GameObject ?? ((Component)o).gameObject; }
	public bool Shown(string path) { return Object(path).activeInHierarchy; }
	public string Text(string path) { return Get<tk2dTextMesh>(path).text; }

	// Puts the monster on the ground just south of a piece's building, facing it (+z), so its next
	// swipes hit that building.
	public void PlaceBefore(BuildingPiece piece)
	{
		Vector3 at = piece.transform.position;
		Player.transform.rotation = Quaternion.identity;
		Player.transform.position = new Vector3(at.x, 0.1f, at.z - World.BuildingSize / 2 - 6);
	}

	public void Frame() { Host.Frame(FrameTime); }
	public void Wait(float seconds)
	{
		for (int i = 0; i < Math.Max(1, (int)Math.Round(seconds * 30)); i++)
		{
			Frame();
		}
	}
	public void Down(string path) { Push("down", path); }
	public void Up(string path) { Push("up", path); }
	public void Tap(string path) { Push("tap", path); }
	void Push(string how, string path)
	{
		Assert.True(Scene.Push(how, path), "no button at " + path);
		Frame();
	}
	public void Key(KeyCode key) { Host.PressKey(key); Frame(); }

	// From the title into a run.
	public void Start()
	{
		Down("hud.leftBtn");
		Up("hud.leftBtn");
	}

	// Health to 0, then the game-over screen with its newspaper and buttons (time runs at half speed).
	public void Die()
	{
		Tap("hud.killBtn");
		Wait(6f);
	}

	// A new process on the same saved data.
	public void Restart()
	{
		Host.ReloadPrefs();
		SaveData.Reload();
		ResetStatics();
		menu = Scene.Build();
		game = Scene.Controller;
		Frame();
	}
}

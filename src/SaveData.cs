using UnityEngine;

/// <summary>
/// Saved player data in PlayerPrefs. Most values are written at once when set. Coins are set in
/// PlayerPrefs and saved by SaveCoins. GameTime changes every frame, so it is kept in memory and
/// written by SaveGameTime. The tutorial flags are written when set and read back by LoadTutorialValues.
/// </summary>
public static class SaveData
{
	private const string DefaultCharacter = "unlockeddefault";

	private static bool m_GameTimeLoaded;
	private static float m_GameTime;

	private static bool m_TutorialsLoaded;
	private static bool m_DestroyBuildingTutorial;
	private static bool m_DestroyBuildingTutorial2;
	private static bool m_RampageTutorial;
	private static bool m_RearDamageTutorial;

	/// <summary>
	/// Drops the values kept in memory, so the next read takes them from PlayerPrefs again (after
	/// the prefs were reloaded or cleared). Unsaved game time is lost.
	/// </summary>
	public static void Reload()
	{
		m_GameTimeLoaded = false;
		m_TutorialsLoaded = false;
	}

	// Settings

	public static bool LeftHand
	{
		get { return GetBool("LeftHand", false); }
		set { SetBool("LeftHand", value); }
	}

	public static bool Muted
	{
		get { return GetBool("Muted", false); }
		set { SetBool("Muted", value); }
	}

	public static bool HighQuality
	{
		get { return GetBool("HighQuality", true); }
		set { SetBool("HighQuality", value); }
	}

	public static bool Rated
	{
		get { return GetBool("Rated", false); }
		set { SetBool("Rated", value); }
	}

	// Characters

	public static string CurrentCharacter
	{
		get { return PlayerPrefs.GetString("CurrentCharacter", DefaultCharacter); }
		set { PlayerPrefs.SetString("CurrentCharacter", value); PlayerPrefs.Save(); }
	}

	/// <summary>
	/// Characters unlocked by hatching or buying; the free "unlocked…" ones are not counted.
	/// </summary>
	public static int CharactersUnlocked
	{
		get { return PlayerPrefs.GetInt("CharactersUnlocked", 0); }
	}

	public static bool CharacterUnlocked(string id)
	{
		return id.StartsWith("unlocked") || PlayerPrefs.GetInt("Unlocked_" + id, 0) == 1;
	}

	public static void UnlockCharacter(string id)
	{
		if (CharacterUnlocked(id))
		{
			return;
		}
		PlayerPrefs.SetInt("Unlocked_" + id, 1);
		PlayerPrefs.SetInt("CharactersUnlocked", CharactersUnlocked + 1);
		PlayerPrefs.Save();

		AVAchievementManager.Instance.AddProgressToAchievements(
			AVAchievementID.AchievementType.UnlockCharacters, 1);
	}

	// Scores and counters

	public static int BestScore
	{
		get { return PlayerPrefs.GetInt("BestScore", 0); }
		set { SetInt("BestScore", value); }
	}

	public static int BestCowScore
	{
		get { return PlayerPrefs.GetInt("BestCowScore", 0); }
		set { SetInt("BestCowScore", value); }
	}

	public static int TotalPlays
	{
		get { return PlayerPrefs.GetInt("TotalPlays", 0); }
		set { SetInt("TotalPlays", value); }
	}

	public static int GiftCount
	{
		get { return PlayerPrefs.GetInt("GiftCount", 0); }
		set { SetInt("GiftCount", value); }
	}

	public static int LastTryPanelPlays
	{
		get { return PlayerPrefs.GetInt("LastTryPanelPlays", 0); }
		set { SetInt("LastTryPanelPlays", value); }
	}

	public static float LastTryTime
	{
		get { return PlayerPrefs.GetFloat("LastTryTime", 0f); }
		set { SetFloat("LastTryTime", value); }
	}

	public static int LastBuyPanelPlays
	{
		get { return PlayerPrefs.GetInt("LastBuyPanelPlays", 0); }
		set { SetInt("LastBuyPanelPlays", value); }
	}

	public static float LastBuyTime
	{
		get { return PlayerPrefs.GetFloat("LastBuyTime", 0f); }
		set { SetFloat("LastBuyTime", value); }
	}

	public static float NextVideoTime
	{
		get { return PlayerPrefs.GetFloat("NextVideoTime", 0f); }
		set { SetFloat("NextVideoTime", value); }
	}

	public static int LastVideoPlayCount
	{
		get { return PlayerPrefs.GetInt("LastVideoPlayCount", 0); }
		set { SetInt("LastVideoPlayCount", value); }
	}

	// Saved on request

	public static int Coins
	{
		get { return PlayerPrefs.GetInt("Coins", 0); }
		set { PlayerPrefs.SetInt("Coins", value); }
	}

	public static void SaveCoins()
	{
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Seconds played in runs, over all sessions.
	/// </summary>
	public static float GameTime
	{
		get
		{
			if (!m_GameTimeLoaded)
			{
				m_GameTime = PlayerPrefs.GetFloat("GameTime", 0f);
				m_GameTimeLoaded = true;
			}
			return m_GameTime;
		}
		set
		{
			m_GameTime = value;
			m_GameTimeLoaded = true;
		}
	}

	public static void SaveGameTime()
	{
		SetFloat("GameTime", GameTime);
	}

	// Tutorials

	public static void LoadTutorialValues()
	{
		m_DestroyBuildingTutorial = GetBool("DestroyBuildingTutorial", false);
		m_DestroyBuildingTutorial2 = GetBool("DestroyBuildingTutorial2", false);
		m_RampageTutorial = GetBool("RampageTutorial", false);
		m_RearDamageTutorial = GetBool("RearDamageTutorial", false);
		m_TutorialsLoaded = true;
	}

	public static bool DestroyBuildingTutorial
	{
		get { LoadTutorialsOnce(); return m_DestroyBuildingTutorial; }
		set { LoadTutorialsOnce(); m_DestroyBuildingTutorial = value; SetBool("DestroyBuildingTutorial", value); }
	}

	public static bool DestroyBuildingTutorial2
	{
		get { LoadTutorialsOnce(); return m_DestroyBuildingTutorial2; }
		set { LoadTutorialsOnce(); m_DestroyBuildingTutorial2 = value; SetBool("DestroyBuildingTutorial2", value); }
	}

	public static bool RampageTutorial
	{
		get { LoadTutorialsOnce(); return m_RampageTutorial; }
		set { LoadTutorialsOnce(); m_RampageTutorial = value; SetBool("RampageTutorial", value); }
	}

	public static bool RearDamageTutorial
	{
		get { LoadTutorialsOnce(); return m_RearDamageTutorial; }
		set { LoadTutorialsOnce(); m_RearDamageTutorial = value; SetBool("RearDamageTutorial", value); }
	}

	private static void LoadTutorialsOnce()
	{
		if (!m_TutorialsLoaded)
		{
			LoadTutorialValues();
		}
	}

	// PlayerPrefs helpers

	private static bool GetBool(string key, bool defaultValue)
	{
		return PlayerPrefs.GetInt(key, defaultValue ? 1 : 0) == 1;
	}

	private static void SetBool(string key, bool value)
	{
		SetInt(key, value ? 1 : 0);
	}

	private static void SetInt(string key, int value)
	{
		PlayerPrefs.SetInt(key, value);
		PlayerPrefs.Save();
	}

	private static void SetFloat(string key, float value)
	{
		PlayerPrefs.SetFloat(key, value);
		PlayerPrefs.Save();
	}
}

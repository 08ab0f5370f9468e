using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Counts progress towards every achievement in AVAppConstants.AchievementsArray. OneRun ones count
/// this run only (kept in memory), the others keep a saved total. An achievement is unlocked
/// through the games service once, the first time its total reaches its goal.
/// </summary>
public class AVAchievementManager
{
	private static AVAchievementManager m_Instance;

	public static AVAchievementManager Instance
	{
		get
		{
			if (m_Instance == null)
			{
				m_Instance = new AVAchievementManager();
			}
			return m_Instance;
		}
	}

	private Dictionary<string, float> runTotals = new Dictionary<string, float>();

	public void AddProgressToAchievements(AVAchievementID.AchievementType type, float amount)
	{
		foreach (AVAchievementID achievement in AVAppConstants.AchievementsArray)
		{
			if (achievement.Type != type)
			{
				continue;
			}

			float total = GetProgress(achievement) + amount;

			if (achievement.OneRun)
			{
				runTotals[achievement.Name] = total;
			}
			else
			{
				PlayerPrefs.SetFloat(ProgressKey(achievement), total);
			}

			// Goals are floats, so reaching one is checked with >=.
			if (total >= achievement.Goal && !IsUnlocked(achievement))
			{
				PlayerPrefs.SetInt(UnlockedKey(achievement), 1);
				AVGameServices.Instance.UnlockAchievement(achievement);
			}
		}
		PlayerPrefs.Save();
	}

	public void ResetOneRunAchievements()
	{
		runTotals.Clear();
	}

	/// <summary>
	/// This run's total for a OneRun achievement, the saved total for the others.
	/// </summary>
	public float GetProgress(AVAchievementID achievement)
	{
		if (achievement.OneRun)
		{
			float total;
			return runTotals.TryGetValue(achievement.Name, out total) ? total : 0f;
		}
		return PlayerPrefs.GetFloat(ProgressKey(achievement), 0f);
	}

	public bool IsUnlocked(AVAchievementID achievement)
	{
		return PlayerPrefs.GetInt(UnlockedKey(achievement), 0) == 1;
	}

	private static string ProgressKey(AVAchievementID achievement)
	{
		return "AchievementProgress_" + achievement.Name;
	}

	private static string UnlockedKey(AVAchievementID achievement)
	{
		return "AchievementUnlocked_" + achievement.Name;
	}
}

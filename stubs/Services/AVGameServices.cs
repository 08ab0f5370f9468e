// Stand-in for the games service (Google Play Games / Game Center): prints each call.
using System;

public class AVGameServices
{
	private static AVGameServices m_Instance;

	public static AVGameServices Instance
	{
		get { return m_Instance ?? (m_Instance = new AVGameServices()); }
	}

	public void ShowAchievements()
	{
		Console.WriteLine("[games] show achievements");
	}

	public void ShowLeaderboards()
	{
		Console.WriteLine("[games] show leaderboards");
	}

	public void UpdateLeaderboard(AVLeaderboardID leaderboard, long score)
	{
		Console.WriteLine("[games] leaderboard " + leaderboard.Name + ": " + score);
	}

	public void UnlockAchievement(AVAchievementID achievement)
	{
		Console.WriteLine("[games] achievement unlocked: " + achievement.Name);
	}
}

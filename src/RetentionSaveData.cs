using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The free-gift clock, saved in PlayerPrefs. The first gift is ready at once; each claim starts
/// the wait for the next one, which grows with the number of gifts received.
/// </summary>
public static class RetentionSaveData
{
	/// <summary>
	/// Minutes to wait after the n-th gift (SaveData.GiftCount, counted before the claim); the last
	/// wait repeats.
	/// </summary>
	public static readonly int[] GiftWaitMinutes = new int[] {5, 15, 30, 60, 120, 240, 360};

	/// <summary>
	/// The current time in UTC. Tests may replace it to move the clock.
	/// </summary>
	public static Func<DateTime> Clock = () => DateTime.UtcNow;

	private const string NextGiftKey = "NextGiftTime";

	public static bool RecievedFirstGift
	{
		get { return PlayerPrefs.GetInt("RecievedFirstGift", 0) == 1; }
		set { PlayerPrefs.SetInt("RecievedFirstGift", value ? 1 : 0); PlayerPrefs.Save(); }
	}

	public static bool RecievedFreeCharacter
	{
		get { return PlayerPrefs.GetInt("RecievedFreeCharacter", 0) == 1; }
		set { PlayerPrefs.SetInt("RecievedFreeCharacter", value ? 1 : 0); PlayerPrefs.Save(); }
	}

	public static void ClaimGift()
	{
		RecievedFirstGift = true;

		// GiftPanel.AnimateAmount has already counted this gift, so the first claim waits
		// GiftWaitMinutes[0].
		int index = Mathf.Clamp(SaveData.GiftCount - 1, 0, GiftWaitMinutes.Length - 1);
		DateTime next = Clock().AddMinutes(GiftWaitMinutes[index]);

		PlayerPrefs.SetString(NextGiftKey, next.Ticks.ToString(CultureInfo.InvariantCulture));
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Seconds until the next gift; zero or less when it is ready.
	/// </summary>
	public static float GetTimeToNextGift()
	{
		return (float)(NextGiftUtc() - Clock()).TotalSeconds;
	}

	public static bool IsGiftReady()
	{
		return GetTimeToNextGift() <= 0;
	}

	/// <summary>
	/// When the next gift is ready, in local time (for the reminder notification).
	/// </summary>
	public static DateTime GetNextGiftTime()
	{
		return NextGiftUtc().ToLocalTime();
	}

	private static DateTime NextGiftUtc()
	{
		long ticks;
		if (long.TryParse(PlayerPrefs.GetString(NextGiftKey, string.Empty), NumberStyles.Integer,
			CultureInfo.InvariantCulture, out ticks))
		{
			return new DateTime(ticks, DateTimeKind.Utc);
		}
		// Never claimed: the first gift is ready now.
		return Clock();
	}
}

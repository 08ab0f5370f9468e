// Stand-in for the Unity Ads rewarded-video plugin: no ad network, so no video unless a test makes one available.
using System;

public class AVUnityAdsManager
{
	private static AVUnityAdsManager m_Instance;

	public static AVUnityAdsManager Instance
	{
		get { return m_Instance ?? (m_Instance = new AVUnityAdsManager()); }
	}

	public event Action OnVideoShown;
	public event Action OnVideoDismissed;
	public event Action<string> OnVideoWatched;

	private bool videoAvailable;

	// A fresh instance: no handlers, no video (ServiceStandIns.Reset).
	internal static void Reset()
	{
		m_Instance = null;
	}

	/// <summary>
	/// Tests only: pretends the ad network has a video ready.
	/// </summary>
	public void SetVideoAvailable(bool available)
	{
		videoAvailable = available;
	}

	public bool VideoAvailable()
	{
		return videoAvailable;
	}

	/// <summary>
	/// Plays the video through at once: shown, watched to the end, dismissed.
	/// </summary>
	public void ShowVideo()
	{
		if (!videoAvailable)
		{
			Console.WriteLine("[ads] no video available");
			return;
		}
		Console.WriteLine("[ads] rewarded video played");
		if (OnVideoShown != null)
		{
			OnVideoShown();
		}
		if (OnVideoWatched != null)
		{
			OnVideoWatched(AVAppConstants.AndroidUnityAdZoneKey);
		}
		if (OnVideoDismissed != null)
		{
			OnVideoDismissed();
		}
	}
}

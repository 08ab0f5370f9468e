// Stand-in for the AdMob interstitial plugin: no ad network here, prints each call.
using System;

public class AVAdMobManager
{
	private static AVAdMobManager m_Instance;

	public static AVAdMobManager Instance
	{
		get { return m_Instance ?? (m_Instance = new AVAdMobManager()); }
	}

	public void CreateAdMobInterstitials()
	{
		Console.WriteLine("[ads] interstitials requested (no ad network)");
	}

	public void ShowAbMobIntersitial()
	{
		Console.WriteLine("[ads] interstitial shown (no ad network)");
	}
}

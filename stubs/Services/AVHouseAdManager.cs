// Stand-in for the house-ad feed: there is no server, so nothing is fetched.
using System;

public class AVHouseAdManager
{
	private static AVHouseAdManager m_Instance;

	public static AVHouseAdManager Instance
	{
		get { return m_Instance ?? (m_Instance = new AVHouseAdManager()); }
	}

	public void GetXMLFromServer(bool force)
	{
		Console.WriteLine("[ads] house ads: no server, nothing fetched");
	}
}

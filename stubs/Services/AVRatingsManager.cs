// Stand-in for the store rating and social sharing plugin: prints each call.
using System;

public class AVRatingsManager
{
	private static AVRatingsManager m_Instance;

	public static AVRatingsManager Instance
	{
		get { return m_Instance ?? (m_Instance = new AVRatingsManager()); }
	}

	public void OpenStoreToRate()
	{
		Console.WriteLine("[share] open the store page to rate");
	}

	public void ShareImageTwitter(string text, string imagePath)
	{
		Console.WriteLine("[share] twitter: \"" + text + "\" image " + imagePath);
	}

	public void ShareImageFacebook(string text, string imagePath)
	{
		Console.WriteLine("[share] facebook: \"" + text + "\" image " + imagePath);
	}
}

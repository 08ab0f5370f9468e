// Stand-in for the Google Analytics plugin: prints each page view and event.
using System;

public class GoogleAnalytics
{
	private static GoogleAnalytics m_Instance;

	public static GoogleAnalytics Instance
	{
		get { return m_Instance ?? (m_Instance = new GoogleAnalytics()); }
	}

	public void LogPageView(string page)
	{
		Console.WriteLine("[analytics] page view: " + page);
	}

	public void LogEvent(string category, string action, string label, long value)
	{
		Console.WriteLine("[analytics] event: " + category + " / " + action + " / " + label + " / " + value);
	}
}

// Stand-in for the local notifications plugin: keeps the pending notifications in a list.
using System;
using System.Collections.Generic;

public class AVNotificationsManager
{
	public class Notification
	{
		public DateTime Time;
		public string Title;
		public string Message;
	}

	private static AVNotificationsManager m_Instance;

	public static AVNotificationsManager Instance
	{
		get { return m_Instance ?? (m_Instance = new AVNotificationsManager()); }
	}

	public readonly List<Notification> Pending = new List<Notification>();

	public void SetNotification(DateTime time, string title, string message)
	{
		Pending.Add(new Notification { Time = time, Title = title, Message = message });
		Console.WriteLine("[notify] scheduled for " + time.ToString("yyyy-MM-dd HH:mm:ss") + ": " + title + " - " + message);
	}

	public void CancelNotifications()
	{
		Pending.Clear();
		Console.WriteLine("[notify] pending notifications cancelled");
	}

	public void RequestNotificationPermission()
	{
		Console.WriteLine("[notify] permission requested");
	}
}

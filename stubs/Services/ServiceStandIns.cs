// Stand-in helper (no real counterpart): resets the service stand-ins for a fresh scene or test.
public static class ServiceStandIns
{
	/// <summary>
	/// Drops the event handlers of the last scene and closes an open message box, makes the video
	/// unavailable and clears pending notifications.
	/// </summary>
	public static void Reset()
	{
		AVUnityAdsManager.Reset();
		AVNotificationsManager.Instance.Pending.Clear();
		AVMsgBox.Close();
	}
}

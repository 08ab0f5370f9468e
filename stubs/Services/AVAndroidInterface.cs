// Stand-in for the Android native interface: the host never starts the game from a notification.
public class AVAndroidInterface
{
	public static class Notification
	{
		public static bool FromNotification()
		{
			return false;
		}
	}
}

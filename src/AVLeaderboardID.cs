/// <summary>
/// One online leaderboard: a readable Name and its ID on each games service.
/// </summary>
public class AVLeaderboardID
{
	public string Name;
	public string AndroidID;
	public string iOSID;
	public string AmazonID;
}

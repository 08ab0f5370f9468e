/// <summary>
/// One achievement: its ID on each games service and the Goal that progress of its Type must
/// reach. OneRun achievements count a single run only, the others count over all runs.
/// </summary>
public class AVAchievementID
{
	public enum AchievementType
	{
		GetPoints,
		UnlockCharacters,
		SmashPoliceCars,
		SmashSwatVans,
		SmashTanks,
		SmashHelicopters,
		SmashIceCreamTrucks
	}

	public string Name;
	public string AndroidID;
	public string iOSID;
	public string AmazonID;
	public bool OneRun;
	public float Goal;
	public AchievementType Type;
}

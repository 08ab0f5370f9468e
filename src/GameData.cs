/*
 * Holds game-wide state in static fields shared by the controller, HUD and menus; playerHealth is
 * the only member with logic. While inRampage is true, writes to playerHealth are dropped
 * entirely. Any accepted positive write plays the pain sound, even when health goes up, as on a
 * refill to full.
 */
using UnityEngine;

public class GameData : MonoBehaviour {
	public static bool ShowRate = false;
	/// <summary>
	/// GameController.MyUpdate keeps this between 1 (or 8 for cow spawners) and 80 while in game.
	/// </summary>
	public static float threatLevel = 0;
	
	public static float playerMaxHealth = 1;
		
	static float m_playerHealth = 1;
	
	public static bool CanSpawnCows = false;
	public static bool CanSpawnXmas = false;
	public static bool LoadedInters = false;

	public static bool CoinDoubler = false;
	
	public static float rampageDuration;
	
	public static bool IsPaused = false;
	
	public static bool InTrial = false;
	public static int TrialCount = 0;
	
	/// <summary>
	/// Default id used as the trial character until a panel writes another one.
	/// </summary>
	public static string TrialCharacter = "unlockeddefault";
	
	public static bool HitFromBehind = false;
	
	public static float playerHealth{
		get{
			return m_playerHealth;
		}
		set{
			if(!inRampage){
				//changed health play noise
				if(value > 0){
					AudioManager.Instance.PlaySound(AudioManager.Instance.painSound,false, 1);
				}
				
				m_playerHealth = value;
			}
		}
	}
	
	
	public static int score = 0;
	public static int cowScore = 0;
	
	public static bool destroyedBuilding = false;
	
	public static Vector3 lastCollisionPosition = Vector3.zero;
	
	public static int rampageValue = 0;
	public static int rampageLimit = 0;
	
	public static bool inRampage = false;
	
	public static float rampageTime = 0;
	
	public static int ToShowBottomBar = 0;
	public static int ToShowMiddleBar = 0;
	
	
}

/*
 * Drives the in-game overlay from the static GameData each MyUpdate: hearts, threat stars, a score
 * that counts up, the rage bar, the rampage buttons and one-time tutorials. It also advances
 * gameController every frame. Steering buttons only record held state, which other code polls
 * through IsLeftDown and IsRightDown. A rampage click sets a latch that ShouldStartRampage
 * consumes once. EnterStartMode hides the gameplay widgets and shows the steering hints,
 * EnterGameMode reveals them and fades the hints, and MyEnable resets the bar and the score text.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HUD : Menu {
	
	public tk2dUIItem leftBtn;
	public tk2dUIItem rightBtn;
	public tk2dUIItem rampageBtn;
	
	/// <summary>
	/// Held state of the steering buttons, set on OnDown and cleared on OnUp.
	/// </summary>
	private bool leftDown = false;
	private bool rightDown = false;
	
	public tk2dTextMesh scoreTxt;
	public tk2dTextMesh cowScore;
	
	/// <summary>
	/// Seconds spent at zero health; once it passes 2 the game-over sequence runs and the counter
	/// resets.
	/// </summary>
	private float deathTime = 0f;
	
	public GameController gameController;
	
	public GameObject[] threatStars;
	
	public tk2dClippedSprite rageBar;
	public tk2dClippedSprite rageBarLeft;
	/// <summary>
	/// Latch set by any of the three rampage buttons and cleared by ShouldStartRampage, so one
	/// accepted click yields one rampage start. MyUpdate also reads it to close the rampage
	/// tutorial.
	/// </summary>
	private bool startRampage = false;
	
	public GameObject tutorialFade;
	public tk2dUIItem damageBuildingsTutorial;
	public tk2dUIItem rampageTutorial;
	public tk2dUIItem rearDamageTutorial;
	
	public bool inTutorial = false;
	
	public GameObject gameRoot;
	
	/// <summary>
	/// Countdown started when a tutorial appears. While it is positive, EndTutorial ignores clicks
	/// and the tap prompt stays hidden, so the panel stays up for at least about one second.
	/// </summary>
	private float tutorialTime = 0f;
	
	public GameObject tapText;
	
	public tk2dUIItem rampageBtn2;
	public tk2dUIItem rampageBtn2Left;
	
	public tk2dUIItem pauseBtn;
	
	public tk2dUIItem killBtn;
	
	public HeartHolder heartHolder;
	
	public tk2dSprite monsterIcon;
	public tk2dSprite monsterIconLeft;
	
	public GameObject scoreHolder;
	
	public GameObject gauge;
	public GameObject gaugeLeft;
	
	public tk2dSprite leftBtnSprite;
	public tk2dSprite rightBtnSprite;
	
	/// <summary>
	/// Score shown on screen, which catches up to GameData.score over several frames in MyUpdate.
	/// </summary>
	private int displayScore = 0;
	
	public void SetCharacter(PlayerController playerController){
		monsterIcon.SetSprite(playerController.spriteicon);
		monsterIconLeft.SetSprite(playerController.spriteicon);
	}
	
	// Use this for initialization
	void Start () {
		leftBtn.OnDown += LeftBtn_OnDown;
		leftBtn.OnUp += LeftBtn_OnUp;
		rightBtn.OnDown += RightBtn_OnDown;
		rightBtn.OnUp += RightBtn_OnUp;
		rampageBtn.OnClick += RampageBtn_OnClick;
		rampageBtn2.OnClick += RampageBtn_OnClick;
		rampageBtn2Left.OnClick += RampageBtn_OnClick;
		
		// Only the two damage tutorials close through EndTutorial; the rampage tutorial closes
		// when a rampage is requested.
		damageBuildingsTutorial.OnClick += EndTutorial;
		rearDamageTutorial.OnClick += EndTutorial;
		
		pauseBtn.OnClick += PauseBtn_OnClick;
		
		killBtn.OnClick += KillBtn_OnClick;
	}

    private void KillBtn_OnClick()
    {
        // Zeroing health sends the run through the normal death path in MyUpdate: the pause button
        // hides and the game-over menu follows after 2 seconds.
        GameData.playerHealth = 0f;
    }

    public void PauseBtn_OnClick(){
		// Pause toggles only while alive. When the flag turns on, animations stop, the pause menu
		// shows and both steering sprites become fully transparent.
		if ( GameData.playerHealth > 0 ){
			GameData.IsPaused = !GameData.IsPaused;
			if ( GameData.IsPaused ){
				MenuManager.Instance.StopAnimations();
				MenuManager.Instance.ShowPause();
				Color c = leftBtnSprite.color;
				c.a = 0;
				leftBtnSprite.color = c;
				rightBtnSprite.color = c;
			}
		}
	}
	
	void RampageBtn_OnClick(){
		// A click is accepted only when the meter is full and the player is alive; otherwise it
		// does nothing.
		if (GameData.rampageValue >= GameData.rampageLimit && GameData.playerHealth > 0)
		{
			startRampage = true;
		}
	}

	public bool ShouldStartRampage(){
		// Health is checked again because the player can die between the click and this poll. On
		// success the meter empties, so the bar starts again from zero.
		if (startRampage && GameData.playerHealth > 0)
		{
			startRampage = false;
			GameData.rampageValue = 0;
			return true;
		}else{
			return false;
		}
	}
	
	/// <summary>
	/// Pre-run layout: gauges, score, pause and stars are hidden, and the steering sprites are set
	/// fully opaque as hints.
	/// </summary>
	public void EnterStartMode(){
		pauseBtn.gameObject.SetActive(false);
		
		gauge.SetActive(false);
		gaugeLeft.SetActive(false);
		scoreHolder.SetActive(false);
		
		scoreTxt.gameObject.SetActive(false);
		
		Color c = leftBtnSprite.color;
		c.a = 1f;
		leftBtnSprite.color = c;
		rightBtnSprite.color = c;
		
		for(int m = 0; m < threatStars.Length; m++)
		{
			threatStars[m].SetActive(false);
		}
	}
	
	public void EnterGameMode(){
	
		pauseBtn.gameObject.SetActive(true);
		// Only the gauge for the side chosen in SaveData.LeftHand is shown.
		if(SaveData.LeftHand)
		{
			gaugeLeft.SetActive(true);
		}else{
			gauge.SetActive(true);
		}
		scoreHolder.SetActive(true);
		heartHolder.SetHearts(GameData.playerHealth, GameData.playerMaxHealth);
		StartCoroutine(FadeButtons());
		// Modes with cows show the cow counter in place of the money score.
		if(GameData.CanSpawnCows)
		{
			cowScore.gameObject.SetActive(true);
			scoreTxt.gameObject.SetActive(false);
		}else{
			cowScore.gameObject.SetActive(false);
			scoreTxt.gameObject.SetActive(true);
		}
	}
	
	private IEnumerator FadeButtons()
	{
		float time = 0;
		Color c = leftBtnSprite.color;
		// Alpha is 1 minus the elapsed time. With deltaTime 0.3 it goes 0.7, 0.4, 0.1, then -0.2
		// ends the loop, and the last assignment pins it to 0.
		while(time < 1f)
		{
			time += Time.deltaTime;
			c.a = 1f-time;
			leftBtnSprite.color = c;
			rightBtnSprite.color = c;
			yield return new WaitForEndOfFrame();
		}
		c.a = 0f;
		leftBtnSprite.color = c;
		rightBtnSprite.color = c;
	
	}
	
	public override void MyEnable(){
		
		// The bar collapses to zero height so that the smoothing in MyUpdate grows it from empty.
		// The score text is reset to match displayScore.
		rageBar.ClipRect = new Rect(0f,0f,1f,0f);
		rageBarLeft.ClipRect = rageBar.ClipRect;
		displayScore = 0;
		scoreTxt.text = "$0";
	}
	
	// Update is called once per frame
	public override void MyUpdate () {
		
		// Escape toggles pause, but not while a tutorial overlay is shown.
		if (Input.GetKeyDown(KeyCode.Escape) && !tutorialFade.activeSelf){
			PauseBtn_OnClick();
		}
		
		if (tutorialTime > 0)
		{
			tutorialTime -= Time.deltaTime;
			
			// When the countdown crosses zero, the tap prompt appears.
			if (tutorialTime <= 0)
			{
				tapText.SetActive(true);
			}
		}
		
		gameController.MyUpdate(true);
		
		if (GameData.playerHealth <= 0)
		{
			deathTime  += Time.deltaTime;
			// After more than 2 seconds dead, the final score goes to achievement progress, the
			// game-over menu shows and coins are saved.
			if (deathTime > 2f)
			{
				AVAchievementManager.Instance.AddProgressToAchievements(AVAchievementID.AchievementType.GetPoints, GameData.score);
				MenuManager.Instance.ShowGameOverMenu();
				SaveData.SaveCoins();
				deathTime = 0f;
			}
		}
		
		for(int i = 0; i < threatStars.Length; i++)
		{
			// Each star stands for two threat levels. Threat 5 gives 5/2 = 2.5, truncated to 2, so
			// stars 0 and 1 are lit.
			threatStars[i].SetActive(i < (int)(GameData.threatLevel/2f));
		}
		
		pauseBtn.gameObject.SetActive(GameData.playerHealth > 0);
		
		rampageBtn.gameObject.SetActive(GameData.rampageValue >= GameData.rampageLimit);
		rampageBtn2.gameObject.SetActive(GameData.rampageValue >= GameData.rampageLimit);
		rampageBtn2Left.gameObject.SetActive(GameData.rampageValue >= GameData.rampageLimit);
		
		// With no tutorial open, at most one tutorial starts per frame, in this priority order.
		// Each is gated by a saved flag that is set at once, so each shows only once across
		// sessions.
		if (!inTutorial)
		{
			tapText.SetActive(false);
			// The building tutorial also needs the meter above a tenth of its limit, for example
			// above 10 when the limit is 100.
			if (GameData.destroyedBuilding && !SaveData.DestroyBuildingTutorial && GameData.rampageValue > GameData.rampageLimit/10)
			{
				SaveData.DestroyBuildingTutorial = true;
				tutorialFade.SetActive(true);
				damageBuildingsTutorial.gameObject.SetActive(true);
				inTutorial = true;
				tutorialTime = 1f;
				tapText.SetActive(false);
				MenuManager.Instance.StopAnimations();
				GoogleAnalytics.Instance.LogEvent("Tutorial", "Shown", "Destroy buildings", 0);
				
			}else if (GameData.rampageValue >= GameData.rampageLimit && !SaveData.RampageTutorial)
			{
				SaveData.RampageTutorial = true;
				tutorialFade.SetActive(true);
				rampageTutorial.gameObject.SetActive(true);
				inTutorial = true;
				MenuManager.Instance.StopAnimations();
				tutorialTime = 1f;
				tapText.SetActive(false);
				GoogleAnalytics.Instance.LogEvent("Tutorial", "Shown", "Rampage", 0);
			}else if (GameData.HitFromBehind && !SaveData.RearDamageTutorial)
			{
				SaveData.RearDamageTutorial = true;
				tutorialFade.SetActive(true);
				tutorialTime = 1f;
				rearDamageTutorial.gameObject.SetActive(true);
				inTutorial = true;
				MenuManager.Instance.StopAnimations();
				GoogleAnalytics.Instance.LogEvent("Tutorial", "Shown", "Rear Damage", 0);
			}
		}else{
			// The rampage tutorial ends when a rampage click has been accepted, not through
			// EndTutorial.
			if (rampageTutorial.gameObject.activeSelf && startRampage)
			{
				inTutorial = false;
				rampageTutorial.gameObject.SetActive(false);
				tutorialFade.SetActive(false);
				GoogleAnalytics.Instance.LogEvent("Tutorial", "Completed", "Rampage", 0);
				MenuManager.Instance.ResumeAniations();
			}
		}
		//health gauge
		heartHolder.SetHearts(GameData.playerHealth, GameData.playerMaxHealth);
		
		//score
		if (displayScore < GameData.score)
		{
			int difference = GameData.score - displayScore;
			// Small gaps close at once. Larger ones close by ten times the frame time per frame: a
			// gap of 1000 at deltaTime 0.016 adds 160.
			if (difference < 50){
				displayScore += difference;
			}else{
				displayScore += (int)( difference * Time.deltaTime * 10f);
			}
			scoreTxt.text = "$" + displayScore.ToString("N0");
		}
		cowScore.text = GameData.cowScore.ToString("N0");
		
		//rage bar
		
		if (GameData.inRampage)
		{
			// During a rampage the bar shows rampageTime as a fraction of rampageDuration, with no
			// smoothing.
			float percentage = GameData.rampageTime/GameData.rampageDuration;
			rageBar.ClipRect = new Rect(0,0,1,percentage);
			rageBarLeft.ClipRect = rageBar.ClipRect;
			
		}else{
		
			float rage = (float)GameData.rampageValue / GameData.rampageLimit;
			rage = Mathf.Clamp(rage, 0f, 1f);
			float startHeight = rageBar.ClipRect.height;
			// The bar eases toward the target. With a target of 0.5, a current height of 0.2 and
			// deltaTime 0.02, t is 0.06 and the height becomes 0.218.
			float h = Mathf.Lerp(startHeight, rage, Time.deltaTime*3f);
			rageBar.ClipRect = new Rect(0f, 0f, 1f, h);
			rageBarLeft.ClipRect = rageBar.ClipRect;
		}
	}
	
	private void EndTutorial()
	{
		// Clicks during the countdown are ignored. Analytics are logged only for the panel that is
		// visible, and then every tutorial panel is hidden.
		if (tutorialTime <= 0)
		{
			inTutorial = false;
			if (rearDamageTutorial.gameObject.activeSelf)
			{
				GoogleAnalytics.Instance.LogEvent("Tutorial", "Completed", "Rear Damage", 0);
			}
			if (damageBuildingsTutorial.gameObject.activeSelf)
			{
				GoogleAnalytics.Instance.LogEvent("Tutorial", "Completed", "Damage Buildings", 0);
			}
			rearDamageTutorial.gameObject.SetActive(false);
			rampageTutorial.gameObject.SetActive(false);
			damageBuildingsTutorial.gameObject.SetActive(false);
			tutorialFade.SetActive(false);
			MenuManager.Instance.ResumeAniations();
		}
	}
	
	public bool IsLeftDown(){ return leftDown;}
	public bool IsRightDown(){ return rightDown;}
	
	private void LeftBtn_OnDown(){
		leftDown = true;
	}
		
	private void LeftBtn_OnUp(){
		leftDown = false;
	}
	
	private void RightBtn_OnDown(){
		rightDown = true;
	}
		
	private void RightBtn_OnUp(){
		rightDown = false;
	}
	
}

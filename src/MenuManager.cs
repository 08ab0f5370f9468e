/*
 * Switches the game between its screens. One Menu is current at a time, and each transition method
 * hides it, assigns the new one, shows it and usually calls its MyEnable. Assigning currentMenu
 * also records the menu being left, which GoToPreviousMenu uses to step back. Start sets the first
 * visibility and depth of every screen, links ad video events to muting, and sets the static
 * Instance that the screens use to call back in. Each frame, Update forwards to the current menu's
 * MyUpdate and refreshes the coin text.
 */
using UnityEngine;
using System.Collections;

public class MenuManager : MonoBehaviour {

	private Menu m_CurrentMenu;
	
	/// <summary>
	/// Every assignment moves the old value into previousMenu, so setting A and then B leaves
	/// previousMenu at A. Stepping back from B then makes A current and B previous, so two back
	/// steps in a row swap between the same two menus.
	/// </summary>
	private Menu currentMenu
    {
        get
        {
            return m_CurrentMenu;
        }
        set
        {
            previousMenu = m_CurrentMenu;
            m_CurrentMenu = value;
        }
    }
	private Menu previousMenu;
	
	public GameController gameController;
	public HUD hud;
	public GameOver gameOver;
	public StartScreen startScreen;
	public CharacterSelectScreen characterSelect;
	public SettingsScreen settingsScreen;
	public BoughtCharacterUnlockScreen boughtCharacterScreen;
	public PauseScreen pauseScreen;
    public LoadingScreen loadingScreen;
	public tk2dTextMesh moneyTxt;
	public GameObject gameRoot;

	void MuteGame()
	{
		AudioManager.Instance.MuteAllGameSounds();
	}
	void UnMuteGame()
	{
		AudioManager.Instance.UnMuteAllGameSounds();
	}
	// Use this for initialization
	void Start () {
		
		//turn off sleepmode
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		
		// The analytics event is logged only when the app was launched from a notification, before
		// pending notifications are cancelled below.
		if(AVAndroidInterface.Notification.FromNotification())
		{
			GoogleAnalytics.Instance.LogEvent("Notification", "opened from notification", string.Empty, 0);
		}
		
        loadingScreen.gameObject.SetActive(true);

		
		AVNotificationsManager.Instance.CancelNotifications();

		
		AVInAppUnity.Instance.RequestPurchasePrices();
		// Game audio is muted while an ad video plays and unmuted when the video is dismissed.
		AVUnityAdsManager.Instance.OnVideoShown += MuteGame;
		AVUnityAdsManager.Instance.OnVideoDismissed += UnMuteGame;
		SaveData.LoadTutorialValues();
		// Instance returns null until this line runs, and the screens reach back into this class
		// through it.
		m_Instance = this;
		//intial menu is start menu
		currentMenu = startScreen;
		
		// gameOver and characterSelect are initialised here, before they are deactivated below.
		gameOver.MyStart();
		characterSelect.MyStart();
		
		//set up menus
		//gameover is off by default
		gameOver.gameObject.SetActive(false);
		//start screen is on by default
		startScreen.gameObject.SetActive(true);
		//character screen is off by default
		characterSelect.gameObject.SetActive(false);
		//hud is on by default
		hud.gameObject.SetActive(true);
		//set gameController for new spawner
		gameController.SetUp(true);
		//set up full time menus
		settingsScreen.gameObject.SetActive(false);
		boughtCharacterScreen.gameObject.SetActive(false);
		pauseScreen.gameObject.SetActive(false);
		
		//move menus up
		hud.transform.localPosition = new Vector3(0,0,20);
		startScreen.transform.localPosition = new Vector3(0,0,10);
		gameOver.transform.localPosition = new Vector3(0,0,10);
		characterSelect.transform.localPosition = new Vector3(0,0,10);
		settingsScreen.transform.localPosition = new Vector3(0,0,10);
		boughtCharacterScreen.transform.localPosition = new Vector3(0,0,10);
		pauseScreen.transform.localPosition = new Vector3(0,0,10);
		
		
		//call the first enable
		currentMenu.MyEnable();
		
		// Game sounds are unmuted three seconds after startup.
		StartCoroutine(UnMute());
	}
	
	IEnumerator UnMute()
	{
		yield return new WaitForSeconds(3);
		AudioManager.Instance.UnMuteAllGameSounds();
	}
	
	void OnApplicationPause(bool pauseStatus)
	{
		// Runs when the app goes to the background, but a notification is scheduled only when the
		// gift count is at least three.
		if(pauseStatus && SaveData.GiftCount >= 3)
		{
			string notificationMessage = "Your Free Gift is ready!";
			
			// Random.Range with ints excludes the upper bound, so rand is 0, 1 or 2: 0 and 1 pick
			// the other texts and 2 keeps the default.
			int rand = Random.Range(0,3);
			
			if(rand == 0)
			{
				notificationMessage = "Come get your Free Gift!";
			}
			else if(rand == 1)
			{
				notificationMessage = "Open your Free Gift!";
			}
			
			// Cancelling first leaves a single pending notification, set for the next gift time,
			// even after repeated pauses.
			AVNotificationsManager.Instance.CancelNotifications();
			AVNotificationsManager.Instance.SetNotification(RetentionSaveData.GetNextGiftTime(), "Smashy City", notificationMessage);
			
		}
		
	}
	
	/// <summary>
	/// Hides the current menu and shows the recorded previous one again without calling its
	/// MyEnable. Going back to the title also brings back the loading screen, which the settings
	/// and character screens hide.
	/// </summary>
	public void GoToPreviousMenu()
	{
		currentMenu.gameObject.SetActive(false);
		currentMenu = previousMenu;
		currentMenu.gameObject.SetActive(true);
		
		if(currentMenu == startScreen)
		{
			if(!loadingScreen.gameObject.activeSelf)
			{
				loadingScreen.gameObject.SetActive(true);
			}
			
		}
	}
	
	/// <summary>
	/// The game camera is turned off for the character select screen and turned back on for the
	/// title and the bought character screen.
	/// </summary>
	void DisableGame()
	{
		gameController.gameCamera.gameObject.SetActive(false);
	}
	
	void EnableGame()
	{
		gameController.gameCamera.gameObject.SetActive(true);
	}
	
	/// <summary>
	/// Ignored while the settings screen, the HUD or this screen is current, so an unlock screen
	/// never interrupts a run or the settings. The character is set before MyEnable runs.
	/// </summary>
	public void GoToBoughtCharacterScreen(string trialCharacter)
	{
		if(currentMenu != settingsScreen && currentMenu != hud && currentMenu != boughtCharacterScreen)
		{
			EnableGame();
			hud.gameObject.SetActive(false);
			currentMenu.gameObject.SetActive(false);
			currentMenu = boughtCharacterScreen;
			boughtCharacterScreen.SetCharacter(trialCharacter);
			currentMenu.gameObject.SetActive(true);
			currentMenu.MyEnable();
		}
	}

	/// <summary>
	/// Game time is saved before the game over screen is shown.
	/// </summary>
	public void ShowGameOverMenu()
	{
		SaveData.SaveGameTime();
		
		//turn off current menu
		currentMenu.gameObject.SetActive(false);
		
		//turn on game over
		currentMenu = gameOver;
		currentMenu.gameObject.SetActive(true);
		//call enable
		currentMenu.MyEnable();
	}

	/// <summary>
	/// Unlike RestartGame, this swaps the monster with ChangeCurrentMonster rather than restarting
	/// the game, and it does not call the start screen's MyEnable.
	/// </summary>
	public void ReturnToTitle()
	{
		EnableGame();
		if(!loadingScreen.gameObject.activeSelf)
        {
			loadingScreen.gameObject.SetActive(true);
        }
		currentMenu.gameObject.SetActive(false);
		
		
		//set current
		currentMenu = startScreen;
		currentMenu.gameObject.SetActive(true);
		
		//current monster
		hud.gameObject.SetActive(true);
		//reset the new monster
		gameController.ChangeCurrentMonster();
	}
	
	/// <summary>
	/// Clears the trial flag that TryCharacterPanel sets, then hides the loading screen, the HUD
	/// and the game camera.
	/// </summary>
	public void ShowCharacterSelectScreen()
	{
		DisableGame();
        if (loadingScreen.gameObject.activeSelf)
        {
			loadingScreen.gameObject.SetActive(false);
        }
		GameData.InTrial = false;
		hud.gameObject.SetActive(false);
		currentMenu.gameObject.SetActive(false);
		currentMenu = characterSelect;
		//call enable
		currentMenu.MyEnable();
		
		currentMenu.gameObject.SetActive(true);
	}
	
	void Update()
	{
		//go back a screen
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			// On the title, Escape asks for confirmation before quitting. On the pause screen it
			// does the same as the pause menu button. Escape does nothing on the other screens.
			if(currentMenu == startScreen)
			{
				AVMsgBox.Show("Quit", "Are You Sure You Want To Quit?", AVMsgBoxType.YES_NO, delegate(AVMsgBoxResponse response) {
					if(response == AVMsgBoxResponse.YES)
					{
						Application.Quit();
					}
				} );
			}
			else if(currentMenu == pauseScreen)
			{
				ResumeAniations();
				GameData.IsPaused = false;
				RestartGame();
			}
		}
		// Only the current menu gets a per-frame update; the start screen uses it to run the game
		// and detect taps.
		currentMenu.MyUpdate();
		
		// Adding the coin count to an empty string turns it into text, and the text is rewritten
		// every frame.
		moneyTxt.text = string.Empty + SaveData.Coins;
	}
	
	
	//keep a static refernece so dont have to find it
	public static MenuManager Instance{
		get{
			return m_Instance;
		}
	} 
	private static MenuManager m_Instance;
	
	public void ShowSettingsScreen()
	{
		
        if (loadingScreen.gameObject.activeSelf)
        {
			loadingScreen.gameObject.SetActive(false);
        }
        currentMenu.gameObject.SetActive(false);
		currentMenu = settingsScreen;
		currentMenu.gameObject.SetActive(true);
		currentMenu.MyEnable();
	}
	
	/// <summary>
	/// Used by the pause menu button, by Escape on the pause screen and by the try buttons to
	/// return to the title with a fresh game. The loading screen is shown every time.
	/// </summary>
	public void RestartGame()
	{
		loadingScreen.gameObject.SetActive(true);
		currentMenu.gameObject.SetActive(false);	
		
		currentMenu = startScreen;
		
		currentMenu.gameObject.SetActive(true);
		
		//current monster
		hud.gameObject.SetActive(true);
		//restart game
		gameController.Restart();
		
		//call the enable after the monster is back on
		currentMenu.MyEnable();
	}
	
	public void StartGame()
    {
		
		GoogleAnalytics.Instance.LogPageView("InGame");
		

        loadingScreen.RemoveText();
		//log in game play
		SaveData.TotalPlays++;
		
        // Every fifth play (5, 10, 15 and so on) logs a run event that carries the running total.
        if(SaveData.TotalPlays % 5 == 0)
        {
            GoogleAnalytics.Instance.LogEvent("Run", "Complete", string.Empty + SaveData.TotalPlays, 0);
        }

		currentMenu.gameObject.SetActive(false);
		currentMenu = hud;
		hud.MyEnable();
		currentMenu.gameObject.SetActive(true);
		
		// Per-run achievement progress is reset only here, so ResumeGame keeps it.
		AVAchievementManager.Instance.ResetOneRunAchievements();
	}
	
	/// <summary>
	/// Returns from pause to the HUD without counting a play or resetting achievements.
	/// </summary>
	public void ResumeGame()
	{
		currentMenu.gameObject.SetActive(false);
		currentMenu = hud;
		
		hud.MyEnable();
		
		currentMenu.gameObject.SetActive(true);
	}
	
	public void ShowPause()
	{
		currentMenu.gameObject.SetActive(false);
		currentMenu = pauseScreen;
		
		currentMenu.MyEnable();
		
		currentMenu.gameObject.SetActive(true);
		
		
	}
	
	public void ResumeAniations()
	{
		// Passing true also collects animators on inactive children, so every animator under
		// gameRoot is turned back on; StopAnimations turns the same set off.
		Animator[] anims = gameRoot.GetComponentsInChildren<Animator>(true);
		
		for(int i=0;i<anims.Length;i++)
		{
			anims[i].enabled = true;
		}
	}
	
	public void StopAnimations()
	{
		Animator[] anims = gameRoot.GetComponentsInChildren<Animator>(true);
		
		for(int i=0;i<anims.Length;i++)
		{
			anims[i].enabled = false;
		}
	}
	
}

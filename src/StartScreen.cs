/*
 * Title screen. While it is current, MenuManager's per-frame call lets it run the game controller
 * and start a run on the first left or right press. On enable it puts the HUD in start mode and
 * hides the seasonal panel. Once the seasonal offer has been bought at least once, it hides that
 * button too.
 */
using UnityEngine;

public class StartScreen : Menu {

	public GameController gameController;
	public HUD hud;
	public tk2dUIItem characterBtn;
	public tk2dUIItem settingsBtn;
	public tk2dUIItem seasonalBtn;
	public SeasonalPanel seasonalPanel;

	
	public override void MyEnable ()
	{
		hud.EnterStartMode();
		GoogleAnalytics.Instance.LogPageView("Start Screen");
		
		seasonalPanel.gameObject.SetActive(false);
		
		//turns off sale btn after buy item
		if(AVInAppUnity.Instance.GetInAppWithReferenceName(seasonalPanel.iapID).AmountBought > 0)
		{
			seasonalBtn.gameObject.SetActive(false);
		}
	}
	
	// Use this for initialization
	void Start () {
		characterBtn.OnClick += CharacterBtn_OnClick;
		settingsBtn.OnClick += SettingsBtn_OnClick;
		seasonalBtn.OnClick += SeasonalBtn_OnClick;
	}

	void SeasonalBtn_OnClick ()
	{
		// Hides the loading screen before showing the seasonal panel.
		MenuManager.Instance.loadingScreen.gameObject.SetActive(false);
		seasonalPanel.gameObject.SetActive(true);
	}

	void SettingsBtn_OnClick ()
	{
		MenuManager.Instance.ShowSettingsScreen();
	}
	
	void CharacterBtn_OnClick ()
	{
		MenuManager.Instance.ShowCharacterSelectScreen();
	}
	
	
	public override void MyUpdate ()
	{
		gameController.MyUpdate(false);
		
		
		
		//tap to start
		if(hud.IsLeftDown() || hud.IsRightDown())
		{
			// StartGame makes the HUD the current menu, and then the HUD switches to game mode.
			MenuManager.Instance.StartGame();
			hud.EnterGameMode();
		}
		
		
	}
	
	
}

/*
 * Settings menu with the same mute and quality toggles as the pause screen, applied the same way
 * through SaveData. It adds a left hand toggle, purchase restore and a tutorial reset. Each toggle
 * flips its SaveData value and then updates its sprite and the setting it controls. The back
 * button returns, through MenuManager, to the menu that was current before this one.
 */
using UnityEngine;

public class SettingsScreen : Menu {

	public tk2dUIItem backBtn;
	public tk2dUIItem restoreBtn;
	public tk2dUIItem resetTutorialBtn;
	public tk2dUIItem muteBtn;
	public tk2dSprite muteSprite;
	public AudioListener audioListener;
	
	public tk2dUIItem qualityBtn;
	public tk2dSprite qualitySprite;
	
	public tk2dUIItem notificationBtn;
	
	public tk2dUIItem leftHandModeBtn;
	public tk2dSprite leftHandModeSprite;

	public Light gameLight;
	
	// Use this for initialization
	void Start () {
		backBtn.OnClick += BackBtn_OnClick;
		muteBtn.OnClick += MuteBtn_OnClick;
		
		qualityBtn.OnClick += QualityBtn_OnClick;
		leftHandModeBtn.OnClick += LeftHandModeBtn_OnClick;
		
		restoreBtn.OnClick += RestoreBtn_OnClick;
		notificationBtn.OnClick += NotificationBtn_OnClick;
		resetTutorialBtn.OnClick += ResetTutorial_OnClick;
		
		SetSounds();
		SetQuality();
		
		Debug.Log("settingsscreen start");
		// The notification button is hidden as soon as the screen starts.
		notificationBtn.gameObject.SetActive(false);
		
		// The left hand sprite is set only here and on each toggle; MyEnable does not refresh it.
		SetLeftHand();
	}

	void ResetTutorial_OnClick ()
	{
		// Sets the four tutorial flags to false and resets nothing else.
		SaveData.DestroyBuildingTutorial = false;
		SaveData.DestroyBuildingTutorial2 = false;
		
		SaveData.RampageTutorial = false;
		
		SaveData.RearDamageTutorial = false;
	}
	
	void LeftHandModeBtn_OnClick ()
	{
		SaveData.LeftHand = !SaveData.LeftHand;
		SetLeftHand();
	}
	
	void SetLeftHand()
	{
		if(SaveData.LeftHand)
		{
			leftHandModeSprite.SetSprite("radiobutton-press");
		}
		else
		{
			leftHandModeSprite.SetSprite("radiobutton");
		}
	}
	
	void NotificationBtn_OnClick ()
	{
		AVNotificationsManager.Instance.RequestNotificationPermission();
	}

	/// <summary>
	/// Mute and quality are read again each time the screen opens, because the pause screen can
	/// change them too.
	/// </summary>
	public override void MyEnable()
	{
		base.MyEnable();
		
		SetSounds();
		SetQuality();
		
		GoogleAnalytics.Instance.LogPageView("Settings Screen");
	}
	
	
	/// <summary>
	/// Uses the same mapping as the pause screen: hard shadows and 60 fps when high, no shadows and
	/// 30 fps when low.
	/// </summary>
	void SetQuality()
	{
		if(SaveData.HighQuality)
		{
			gameLight.shadows = LightShadows.Hard;
			Application.targetFrameRate =60;
			qualitySprite.SetSprite("radiobutton");
		}
		else
		{
			gameLight.shadows = LightShadows.None;
			qualitySprite.SetSprite("radiobutton-press");
			Application.targetFrameRate =30;
		}
	}
	
	void QualityBtn_OnClick ()
	{
		SaveData.HighQuality = !SaveData.HighQuality;
		
		SetQuality();
	}
	
	void RestoreBtn_OnClick ()
	{
		AVInAppUnity.Instance.RestorePurchases();
	}
	
	void SetSounds()
	{
		if(SaveData.Muted)
		{
			muteSprite.SetSprite("radiobutton");
			AudioListener.volume = 0;
		}
		else
		{
			muteSprite.SetSprite("radiobutton-press");
			AudioListener.volume = 1;
		}
	}
	
	void MuteBtn_OnClick ()
	{
		SaveData.Muted = !SaveData.Muted;
		SetSounds();
	}
	
	/// <summary>
	/// Goes back to the menu that opened settings, using the previous menu that MenuManager
	/// recorded.
	/// </summary>
	void BackBtn_OnClick ()
	{
		MenuManager.Instance.GoToPreviousMenu();
	}
}

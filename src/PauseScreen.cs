/*
 * Pause menu shown over a running game. The mute and quality toggles flip their SaveData values
 * and apply them at once. The resume and menu buttons turn the animators back on and clear
 * GameData.IsPaused, and then MenuManager either returns to the HUD or restarts from the title.
 */
using UnityEngine;

public class PauseScreen : Menu {
	
	public tk2dUIItem muteBtn;
	public tk2dSprite muteSprite;
	public tk2dUIItem resumeBtn;
	public tk2dUIItem menuBtn;
	public AudioListener audioListener;
	public tk2dUIItem qualityBtn;
	public tk2dSprite qualitySprite;
	public Light gameLight;
	
	// Use this for initialization
	void Start () {
		muteBtn.OnClick += MuteBtn_OnClick;
		resumeBtn.OnClick += ResumeBtn_OnClick;
		menuBtn.OnClick += MenuBtn_OnClick;
		qualityBtn.OnClick += QualityBtn_OnClick;
		
		SetSounds();
		SetQuality();
		
	}
	
	void QualityBtn_OnClick ()
	{
		SaveData.HighQuality = !SaveData.HighQuality;
		SetQuality();
	}
	
	/// <summary>
	/// Turns the animators back on and clears the pause flag before restarting from the title.
	/// </summary>
	void MenuBtn_OnClick ()
	{
		MenuManager.Instance.ResumeAniations();
		GameData.IsPaused = false;
		MenuManager.Instance.RestartGame();
	}
	
	void ResumeBtn_OnClick ()
	{
		MenuManager.Instance.ResumeAniations();
		GameData.IsPaused = false;
		MenuManager.Instance.ResumeGame();
	}
	
	void MuteBtn_OnClick ()
	{
		SaveData.Muted = !SaveData.Muted;
		SetSounds();
	}
	
	public override void MyEnable()
	{
		base.MyEnable();
		
		// Refreshed on each open because the settings screen can change the same settings.
		SetSounds();
		SetQuality();
		
		GoogleAnalytics.Instance.LogPageView("Pause Screen");
	}
	
	void SetSounds()
	{
		if(SaveData.Muted)
		{
			muteSprite.SetSprite("radiobutton");
			// Sets the global listener volume, so all audio goes silent, not only one source.
			AudioListener.volume = 0;
		}
		else
		{
			muteSprite.SetSprite("radiobutton-press");
			AudioListener.volume = 1;
		}
	}
	
	/// <summary>
	/// High quality gives hard shadows and a 60 fps target; low quality gives no shadows and a 30
	/// fps target.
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
}

/*
 * Runs the game-over screen. MyEnable records best scores and picks a headline. It spins the
 * newspaper in and chooses one follow-up: the trial buy offer, the try panel, the buy panel or the
 * slide-in reward bars. MyUpdate runs each frame to keep the layout centred and the coin prize and
 * gift countdown current. MyStart must run first, because it caches the rest positions that later
 * tweens return to and wires the buttons and the video reward event. Share taps render the
 * newspaper through shareCamera to a PNG and pass it with a score message to the ratings manager.
 */
using System;
using System.IO;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Random = UnityEngine.Random;

public class GameOver : Menu
{
	public GameController gameController;

	public tk2dUIItem retryBtn;
	public tk2dUIItem shareBtn;
	public tk2dUIItem settingsBtn;

	public tk2dUIItem leaderBtn;
	public tk2dUIItem achBtn;

	public Camera shareCamera;
	public RenderTexture renderTexture;
	public GameObject newspaper;

	public GameObject[] slideInBars;
	/// <summary>
	/// Rest local positions of slideInBars, cached in MyStart; bars are parked 8 units to the right
	/// of these and tweened back to them.
	/// </summary>
	private Vector3[] barPositions;

	public tk2dUIItem videoBtn;
	public tk2dUIItem giftBtn;
	public tk2dUIItem characterBtn;

	public tk2dTextMesh videoText;
	public tk2dTextMesh giftTxt;
	public tk2dTextMesh moneyToPrizeTxt;

	public GiftPanel giftPanel;
	public HatchCharacterPanel characterPanel;

	public tk2dTextMesh headline;
	public tk2dTextMesh subText;

	/// <summary>
	/// Set once the gift is claimed on this screen, so MyUpdate stops re-showing the gift button
	/// and overwriting giftTxt; each MyEnable clears it.
	/// </summary>
	private bool earnedThisTime;

	public TryCharacterPanel tryCharacterPanel;
	public BuyCharacterPanel buyCharacterPanel;

	public GameObject ratePanel;
	public GameObject videoPanel;

	public GameObject leftTrackingObject;
	public GameObject rightTrackingObject;

	public tk2dTextMesh currentScore;
	public tk2dTextMesh bestScore;

	public GameObject scoreLeftTrackingObject;
	public GameObject scoreRightTrackingObject;

	public tk2dUIItem rateBtn;

	public tk2dUIItem facebookBtn;
	public tk2dUIItem twitterBtn;

	public tk2dUIItem dismissShareBtnsBtn;

	/// <summary>
	/// True while a share-button tween runs; ShareBtn_OnClick ignores taps until FinishMoving
	/// clears it.
	/// </summary>
	private bool movingShareBtns;
	/// <summary>
	/// Open positions of the two share buttons, captured in MyStart before the buttons are
	/// collapsed to the local origin.
	/// </summary>
	private Vector3 faceBookStart;
	private Vector3 twitterStart;

	public GameObject cowIcon;

	private enum ShareType
	{
		FACEBOOK,
		TWITTER
	}

	/// <summary>
	/// While true, MyUpdate stops re-centring the newspaper, so StartShare can move it and the
	/// capture camera without being overwritten.
	/// </summary>
	private bool sharing;

	public GameObject houseAd;

	public override void MyStart()
	{
		// Capture the laid-out positions first; the next lines overwrite them with (0, 0, original
		// z).
		faceBookStart = facebookBtn.transform.localPosition;
		twitterStart = twitterBtn.transform.localPosition;

		facebookBtn.transform.localPosition = new Vector3(0, 0,
			facebookBtn.transform.localPosition.z);
		twitterBtn.transform.localPosition = new Vector3(0, 0,
			twitterBtn.transform.localPosition.z);

		// The dismiss button's active state doubles as the open/closed flag for the share buttons.
		dismissShareBtnsBtn.gameObject.SetActive(false);

		giftPanel.gameObject.SetActive(false);
		characterPanel.gameObject.SetActive(false);

		retryBtn.OnClick += RetryBtn_OnClick;
		shareBtn.OnClick += ShareBtn_OnClick;
		// The dismiss button uses the same toggle handler, so tapping it closes the open buttons.
		dismissShareBtnsBtn.OnClick += ShareBtn_OnClick;

		facebookBtn.OnClick += FacebookBtn_OnClick;
		twitterBtn.OnClick += TwitterBtn_OnClick;

		settingsBtn.OnClick += SettingsBtn_OnClick;
		leaderBtn.OnClick += LeaderBtn_OnClick;
		achBtn.OnClick += AchBtn_OnClick;

		// MyEnable, SlideInBars and MyUpdate index barPositions, so it must be filled before the
		// screen is first enabled.
		barPositions = new Vector3[slideInBars.Length];
		for (int i = 0; i < slideInBars.Length; i++)
		{
			barPositions[i] = slideInBars[i].transform.localPosition;
		}

		videoBtn.OnClick += VideoClick;
		characterBtn.OnClick += CharacterBtn_OnClick;
		giftBtn.OnClick += GiftBtn_OnClick;

		// The coin reward arrives through this event, not from VideoClick, which only requests the
		// video.
		AVUnityAdsManager.Instance.OnVideoWatched += VideoWatched;

		rateBtn.OnClick +=RateBtn_OnClick;
	}

	private void AchBtn_OnClick()
	{
		AVGameServices.Instance.ShowAchievements();
	}

	private void TwitterBtn_OnClick()
	{
		StartCoroutine(StartShare(ShareType.TWITTER));
	}

	private void FacebookBtn_OnClick()
	{
		StartCoroutine(StartShare(ShareType.FACEBOOK));
	}

	private void LeaderBtn_OnClick()
	{
		AVGameServices.Instance.ShowLeaderboards();
	}

	private void SettingsBtn_OnClick()
	{
		MenuManager.Instance.ShowSettingsScreen();
	}

	private void RateBtn_OnClick()
	{
		// Marked as rated before the store opens, so SlideInBars will not swap in the rate panel
		// again.
		SaveData.Rated = true;
		AVRatingsManager.Instance.OpenStoreToRate();
	}

	private void ShareBtn_OnClick()
	{
		if (!movingShareBtns)
		{
			if (dismissShareBtnsBtn.gameObject.activeSelf)
			{
				HideShareBtns();
			}
			else
			{
				ShowShareBtns();
			}
		}
	}

	public void HideShareBtns()
	{
		movingShareBtns = true;
		dismissShareBtnsBtn.gameObject.SetActive(false);
		// One table serves both buttons: the same local target (0,0) and the same 0.3 s duration.
		Hashtable ht = new Hashtable();
		ht.Add("x", 0);
		ht.Add("y", 0);
		ht.Add("isLocal", true);
		ht.Add("time", 0.3f);
		iTween.MoveTo(facebookBtn.gameObject, ht);
		iTween.MoveTo(twitterBtn.gameObject, ht);
		// The buttons are deactivated only later, in FinishMoving, so they stay visible while
		// sliding back.
		StartCoroutine(FinishMoving(true));
	}

	public void ShowShareBtns()
	{
		// Activated first so they can tween out from the collapsed position they were left at.
		facebookBtn.gameObject.SetActive(true);
		twitterBtn.gameObject.SetActive(true);

		// Set as in HideShareBtns, so taps are ignored until FinishMoving runs.
		movingShareBtns = true;
		dismissShareBtnsBtn.gameObject.SetActive(true);

		Hashtable ht = new Hashtable();
		ht.Add("x", faceBookStart.x);
		ht.Add("y", faceBookStart.y);
		ht.Add("isLocal", true);
		ht.Add("time", 0.3f);
		iTween.MoveTo(facebookBtn.gameObject, ht);

		ht = new Hashtable();
		ht.Add("x", twitterStart.x);
		ht.Add("y", twitterStart.y);
		ht.Add("isLocal", true);
		ht.Add("time", 0.3f);
		iTween.MoveTo(twitterBtn.gameObject, ht);

		StartCoroutine(FinishMoving(false));
	}

	private IEnumerator FinishMoving(bool hiding)
	{
		// The 0.35 s wait outlasts the 0.3 s tweens, so the flag clears and the buttons hide only
		// after they arrive.
		yield return new WaitForSeconds(0.35f);

		movingShareBtns = false;

		if (hiding)
		{
			facebookBtn.gameObject.SetActive(false);
			twitterBtn.gameObject.SetActive(false);
		}
	}

	private IEnumerator StartShare(ShareType shareType)
	{
		sharing = true;

		// Forces full size in case a share tap lands while MyEnable's scale-up tween is still
		// running.
		newspaper.transform.localScale = new Vector3(1, 1, 1);

		// Remembers visibility, so an inactive newspaper can be hidden again and moved back after
		// the capture.
		var active = newspaper.activeSelf;

		if (!newspaper.activeSelf)
		{
			// An inactive newspaper is shown 10 units to the left for the capture and given one
			// frame to render; Translate(10,0,0) below undoes the move.
			newspaper.transform.Translate(-10, 0, 0);
			shareCamera.transform.position = newspaper.transform.position;
			newspaper.SetActive(true);

			yield return new WaitForEndOfFrame();
		}

		shareCamera.transform.rotation = newspaper.transform.rotation;
		shareCamera.transform.position = newspaper.transform.position;

		// The camera takes the newspaper's rotation, then steps 5 units back along its own z axis
		// to frame it.
		shareCamera.transform.Translate(0,0,-5);

		// Two frame ends let the moved camera and newspaper settle before the manual render.
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();

		// Saves the current target so it can be restored after ReadPixels, which copies from
		// RenderTexture.active.
		RenderTexture currentRT = RenderTexture.active;

		RenderTexture.active = renderTexture;
		shareCamera.Render();
		// The copy is sized from the camera's target texture and stored as RGB24 without mipmaps.
		Texture2D imageOverview = new Texture2D(shareCamera.targetTexture.width,
			shareCamera.targetTexture.height, TextureFormat.RGB24, false);
		imageOverview.ReadPixels(new Rect(0, 0, shareCamera.targetTexture.width,
			shareCamera.targetTexture.height), 0, 0);
		imageOverview.Apply();
		RenderTexture.active = currentRT;

		var bytes = imageOverview.EncodeToPNG();
		// Only the PNG bytes are needed from here on, so the temporary texture is destroyed.
		Destroy(imageOverview);

		var path = Application.persistentDataPath
		           + "/newsapaper.png";

		// The file name is fixed, so each share overwrites the previous image.
		File.WriteAllBytes(path, bytes);

		if (!active)
		{
			newspaper.transform.Translate(10, 0, 0);
			shareCamera.transform.position = newspaper.transform.position;
			newspaper.SetActive(false);
		}

		// During a trial the message names the trial character instead of the saved one.
		var characterName = gameController.GetCharacterPrefabForId(SaveData.CurrentCharacter).characterName;

		if (GameData.InTrial)
		{
			characterName = gameController.GetCharacterPrefabForId(GameData.TrialCharacter).characterName;
		}

		// Cow mode reports cowScore, otherwise the money score; N0 adds group separators, e.g.
		// 12345 becomes 12,345 under an English culture.
		if (GameData.CanSpawnCows)
		{
			if (shareType == ShareType.TWITTER)
			{
				AVRatingsManager.Instance.ShareImageTwitter("I abducted " +
				                                            GameData.cowScore.ToString("N0") + " cows with "
				                                            + characterName + "! #smashycity http://torriro.com/a/redirect/Smashy_City", path);
			}
			else if (shareType == ShareType.FACEBOOK)
			{
				AVRatingsManager.Instance.ShareImageFacebook("I abducted " +
				                                             GameData.cowScore.ToString("N0") + " cows with "
				                                             + characterName + "! #smashycity http://torriro.com/a/redirect/Smashy_City", path);
			}
		}
		else
		{
			if (shareType == ShareType.TWITTER)
			{
				AVRatingsManager.Instance.ShareImageTwitter("I smashed the city for $" +
				                                            GameData.score.ToString("N0") + " with "
				                                            + characterName + "! #smashycity http://torriro.com/a/redirect/Smashy_City", path);
			}
			else if (shareType == ShareType.FACEBOOK)
			{
				AVRatingsManager.Instance.ShareImageFacebook("I smashed the city for $" +
				                                             GameData.score.ToString("N0") + " with "
				                                             + characterName + "! #smashycity http://torriro.com/a/redirect/Smashy_City", path);
			}
		}

		// Cleared only after the share call returns, which resumes MyUpdate's tracking.
		sharing = false;
	}

	private string OurTempSquareImageLocation()
	{
		return Application.persistentDataPath
		       + "/p.png";
	}



	private void CharacterBtn_OnClick()
	{
		// Under 200 coins, the bar at index 2 goes back to its parked position, 8 units right of
		// rest.
		if (SaveData.Coins < 200)
		{
			slideInBars[2].transform.localPosition = barPositions[2] + new Vector3(8,0,
				0);
		}

		// Recorded so that SlideInBars can offer all three bars from now on.
		RetentionSaveData.RecievedFreeCharacter = true;

		characterPanel.gameObject.SetActive(true);
		characterPanel.MyEnable();
	}

	private void GiftBtn_OnClick()
	{
		giftPanel.gameObject.SetActive(true);
		giftBtn.gameObject.SetActive(false);

		// AnimateAmount rolls and displays the amount, but GiftPanel credits the coins only when
		// the box is tapped open.
		var amount = giftPanel.AnimateAmount();
		giftTxt.text = "Earned " + amount;

		earnedThisTime = true;

		RetentionSaveData.ClaimGift();
	}

	private void VideoWatched(string obj)
	{
		GoogleAnalytics.Instance.LogEvent("WatchVideo", String.Empty, String.Empty, 0);

		// CoinDoubler raises the 20-coin reward to 40; the coins are saved at once and the button
		// is hidden, so one screen pays once.
		if (GameData.CoinDoubler)
		{
			SaveData.Coins += 40;
			videoText.text = "Earned 40";
		}
		else
		{
			SaveData.Coins += 20;
			videoText.text = "Earned 20";
		}
		SaveData.SaveCoins();

		videoBtn.gameObject.SetActive(false);
	}

	/// <summary>
	/// Runs at each game-over. It sets texts and records, hides every panel, starts the newspaper
	/// animation and opens at most one follow-up.
	/// </summary>
	public override void MyEnable()
	{
		// Interstitial and house-ad data are requested only on the first game-over of a run,
		// guarded by GameData.LoadedInters.
		if (!GameData.LoadedInters)
		{
			GameData.LoadedInters = true;
			AVHouseAdManager.Instance.GetXMLFromServer(true);
			AVAdMobManager.Instance.CreateAdMobInterstitials();
		}

		// The lists come from the trial character during a trial, otherwise from the selected one.
		// The tagline is a format string whose {0} receives the formatted score. Integer
		// Random.Range excludes its upper bound, so indices stay within 0..Length-1.
		if (GameData.InTrial)
		{
			var headlines = gameController.GetCharacterPrefabForId(GameData.TrialCharacter).headlines;
			var taglines = gameController.GetCharacterPrefabForId(GameData.TrialCharacter).taglines;

			if (GameData.CanSpawnCows)
			{
				headline.text = headlines[Random.Range(0, headlines.Length)].ToUpper();
				subText.text = string.Format(taglines[Random.Range(0, taglines.Length)], GameData.cowScore.ToString("N0"));
			}
			else
			{
				headline.text = headlines[Random.Range(0, headlines.Length)].ToUpper();
				subText.text = string.Format(taglines[Random.Range(0, taglines.Length)], GameData.score.ToString("N0"));
			}
		}
		else
		{
			var headlines = gameController.GetCharacterPrefabForId(SaveData.CurrentCharacter).headlines;
			var taglines = gameController.GetCharacterPrefabForId(SaveData.CurrentCharacter).taglines;

			if (GameData.CanSpawnCows)
			{
				headline.text = headlines[Random.Range(0, headlines.Length)].ToUpper();
				subText.text = string.Format(taglines[Random.Range(0, taglines.Length)], GameData.cowScore.ToString("N0"));
			}
			else
			{
				headline.text = headlines[Random.Range(0, headlines.Length)].ToUpper();
				subText.text = string.Format(taglines[Random.Range(0, taglines.Length)], GameData.score.ToString("N0"));
			}
		}

		GoogleAnalytics.Instance.LogPageView("Game Over Screen");

		// A strictly higher score replaces the record and posts to leaderboard slot 1 for cows or
		// slot 0 for money; a tie posts nothing.
		if (GameData.CanSpawnCows)
		{
			if (GameData.cowScore > SaveData.BestCowScore)
			{
				SaveData.BestCowScore = GameData.cowScore;

				AVGameServices.Instance.UpdateLeaderboard(AVAppConstants.LeaderboardArray[1], SaveData.BestCowScore);
			}
		}
		else
		{
			if (GameData.score > SaveData.BestScore)
			{
				SaveData.BestScore = GameData.score;

				AVGameServices.Instance.UpdateLeaderboard(AVAppConstants.LeaderboardArray[0], SaveData.BestScore);
			}
		}

		if (GameData.CanSpawnCows)
		{
			cowIcon.SetActive(true);
			currentScore.text = GameData.cowScore.ToString("N0");
			bestScore.text = "Best:" + SaveData.BestCowScore.ToString("N0");
		}
		else
		{
			cowIcon.SetActive(false);
			currentScore.text = "$" + GameData.score.ToString("N0");
			bestScore.text = "Best:$" + SaveData.BestScore.ToString("N0");
		}

		// All follow-up panels start hidden; the chain below reopens at most one of them.
		tryCharacterPanel.gameObject.SetActive(false);
		buyCharacterPanel.gameObject.SetActive(false);
		characterPanel.gameObject.SetActive(false);
		giftPanel.gameObject.SetActive(false);

		// Bars are parked 8 units right of rest so that SlideInBars or MyUpdate can tween them in.
		for (int i = 0; i < slideInBars.Length; i++)
		{
			slideInBars[i].transform.localPosition = barPositions[i] + new Vector3(8,0,
				0);
		}

		earnedThisTime = false;
		// The newspaper grows from zero to full scale over 0.5 s while RotateNewsPaper spins it
		// for the same 0.5 s, so both end together.
		newspaper.transform.localScale = new Vector3(0,0, 0);
		Hashtable ht = new Hashtable();

		AudioManager.Instance.PlaySound(AudioManager.Instance.newspaperSpinSound,
			true, 1f);

		StartCoroutine(RotateNewsPaper());

		ht.Add("time", 0.5f);
		ht.Add("isLocal", true);
		ht.Add("x", 1f);
		ht.Add("y", 1f);
		ht.Add("z", 1f);

		iTween.ScaleTo(newspaper, ht);

		var showTry = false;

		var hasRetention = RetentionSaveData.IsGiftReady();
		// True under 100 coins, when the player cannot yet afford the character prize.
		var tooFewCoins = SaveData.Coins < 100;

		// Try panel conditions: no trial, at least 3 unlocked, more than 5 plays and 300 GameTime
		// since the last one, at least 5 still locked, under 100 coins and no gift ready. With 10
		// prefabs, 5 unlocked passes (9 < 10) but 6 fails (10 < 10). Its counters reset as soon as
		// it qualifies, even though a trial branch can take precedence.
		if (!GameData.InTrial
		    && SaveData.CharactersUnlocked >= 3
		    && SaveData.TotalPlays > SaveData.LastTryPanelPlays + 5
		    && SaveData.GameTime > SaveData.LastTryTime + 300
		    && SaveData.CharactersUnlocked + 4 < gameController.GetCharacterPrefabs().Length
		    && tooFewCoins
		    && !hasRetention
		   )
		{
			showTry = true;

			SaveData.LastTryPanelPlays = SaveData.TotalPlays;

			SaveData.LastTryTime = SaveData.GameTime;
		}
		var showBuy = false;

		// Buy panel conditions: more than 4 plays and 300 GameTime since the last buy panel, at
		// least 3 still locked, and the same coin and gift checks. Its counters reset only in the
		// branch that actually shows it.
		if (SaveData.TotalPlays > SaveData.LastBuyPanelPlays + 4
		    && SaveData.GameTime > SaveData.LastBuyTime + 300
		    && SaveData.CharactersUnlocked + 2 < gameController.GetCharacterPrefabs().Length
		    && tooFewCoins && !hasRetention)
		{
			showBuy = true;
		}

		// Each game-over during a trial uses one trial run; the buy panel offers the trial
		// character every time, the last run too, and the trial ends at zero.
		if (GameData.InTrial)
		{
			// Also restarts the try-panel play count, so the try panel cannot follow straight
			// after a trial.
			SaveData.LastTryPanelPlays = SaveData.TotalPlays;

			ShowBuyCharacterPanel();

			GameData.TrialCount--;

			if (GameData.TrialCount <= 0)
			{
				GameData.InTrial = false;
			}

			newspaper.SetActive(true);
		}
		else if (showTry)
		{
			// The try panel is the only branch that hides the newspaper.
			ShowTryPanel();
			newspaper.SetActive(false);
		}
		else if (showBuy)
		{
			SaveData.LastBuyPanelPlays = SaveData.TotalPlays;
			SaveData.LastBuyTime = SaveData.GameTime;

			ShowBuyCharacterPanel();
			newspaper.SetActive(true);
		}
		else
		{
			SlideInBars();
			newspaper.SetActive(true);
		}

		videoText.text = "Earn";
		videoBtn.gameObject.SetActive(true);

		// Coins still needed for the 100-coin prize, e.g. 63 coins shows "37 To go"; at 100 or
		// more the text hides and the character button shows.
		moneyToPrizeTxt.text = 100 - SaveData.Coins + " To go";

		if (SaveData.Coins >= 100)
		{
			characterBtn.gameObject.SetActive(true);
			moneyToPrizeTxt.gameObject.SetActive(false);
		}
		else
		{
			characterBtn.gameObject.SetActive(false);
			moneyToPrizeTxt.gameObject.SetActive(true);
		}

		// Scores and buttons stay hidden until RotateNewsPaper finishes. The buttons drop 1 unit
		// here, and RotateNewsPaper later tweens them to the absolute local y 0.6, so repeated
		// game-overs do not shift them.
		shareBtn.gameObject.SetActive(false);
		retryBtn.gameObject.SetActive(false);
		settingsBtn.gameObject.SetActive(false);
		leaderBtn.gameObject.SetActive(false);
		achBtn.gameObject.SetActive(false);

		bestScore.gameObject.SetActive(false);
		currentScore.gameObject.SetActive(false);

		shareBtn.gameObject.transform.Translate(0, -1, 0);
		settingsBtn.gameObject.transform.Translate(0, -1, 0);
		retryBtn.gameObject.transform.Translate(0, -1, 0);
		leaderBtn.gameObject.transform.Translate(0, -1, 0);
		achBtn.gameObject.transform.Translate(0, -1, 0);
	}

	private void VideoClick()
	{
		if (AVUnityAdsManager.Instance.VideoAvailable())
		{
			// The next video is allowed 150 to 209 GameTime later, because integer Random.Range
			// excludes 60; SlideInBars also requires 60 more and two further plays.
			SaveData.NextVideoTime = SaveData.GameTime + 150 + Random.Range(0, 60);
			SaveData.LastVideoPlayCount = SaveData.TotalPlays;

			AVUnityAdsManager.Instance.ShowVideo();

			GoogleAnalytics.Instance.LogEvent("RequestVideo", String.Empty, String.Empty, 0);
		}
		else
		{
			AVMsgBox.Show("No Video", "No Video Available", AVMsgBoxType.OK);
		}
	}

	private void ShowBuyCharacterPanel()
	{
		buyCharacterPanel.gameObject.SetActive(true);
		buyCharacterPanel.SetUp();
	}

	private void ShowTryPanel()
	{
		tryCharacterPanel.gameObject.SetActive(true);
		tryCharacterPanel.SetUp();
	}

	/// <summary>
	/// Chooses which bars to show and tweens them in, staggered. show holds three entries indexed
	/// by bar, so slideInBars may hold at most three bars.
	/// </summary>
	private void SlideInBars()
	{
		var show = new bool[3];

		// Before the first gift only bar 1 shows; before the free character, bars 1 and 2; after
		// both, all three.
		if (!RetentionSaveData.RecievedFirstGift)
		{
			show = new bool[] {false, true, false};
		}
		else if (!RetentionSaveData.RecievedFreeCharacter)
		{
			show = new bool[] {false, true, true};
		}
		else
		{
			show = new bool[] {true, true, true};
		}

		// Bar 2 is dropped when at most one character is still locked.
		if (show[2] && SaveData.CharactersUnlocked + 1 >= gameController.GetCharacterPrefabs().Length)
		{
			show[2] = false;
		}

		// A pending rate prompt forces bar 0 to show and swaps its content from the video panel to
		// the rate panel.
		if (GameData.ShowRate && !SaveData.Rated)
		{
			Debug.Log("showing rate");
			show[0] = true;

			ratePanel.SetActive(true);
			videoPanel.SetActive(false);
		}
		else
		{
			ratePanel.SetActive(false);
			videoPanel.SetActive(true);
		}

		// Otherwise bar 0 waits until GameTime passes NextVideoTime + 60 and two plays since the
		// last video; with LastVideoPlayCount 10 it stays hidden until TotalPlays reaches 12.
		if (show[0] && !GameData.ShowRate)
		{
			if (SaveData.GameTime <= SaveData.NextVideoTime + 60
				|| SaveData.TotalPlays < SaveData.LastVideoPlayCount + 2)
			{
				show[0] = false;
			}
		}

		if (show[1])
		{
			// When the next gift is more than 20 away, bar 1 shows only every third time: the
			// counter steps 3 to 2 (hide), 1 (hide), then 0 (show, reset to 3). A near gift, or a
			// rate prompt, shows it and resets the counter.
			var timeToNextGift = RetentionSaveData.GetTimeToNextGift();

			if (timeToNextGift > 20)
			{
				GameData.ToShowMiddleBar--;

				if (GameData.ToShowMiddleBar > 0 && !GameData.ShowRate)
				{
					show[1] = false;
				}
				else
				{
					GameData.ToShowMiddleBar = 3;
				}
			}
			else
			{
				GameData.ToShowMiddleBar = 3;
			}
		}

		if (show[2])
		{
			// Bar 2 uses the same every-third countdown, but only under 100 coins; with 100 or
			// more it always shows.
			if (SaveData.Coins < 100)
			{
				GameData.ToShowBottomBar--;

				if (GameData.ToShowBottomBar > 0 && !GameData.ShowRate)
				{
					show[2] = false;
				}
				else
				{
					GameData.ToShowBottomBar = 3;
				}
			}
		}

		// Each rate request is consumed after one pass.
		GameData.ShowRate = false;

		// Each shown bar starts 0.25 s after the previous shown one: 0.5, 0.75, then 1.0 s.
		var delay = 0.5f;

		for (int i = 0; i < slideInBars.Length; i++)
		{
			slideInBars[i].transform.localPosition = barPositions[i] + new Vector3(8, 0, 0);

			if (show[i])
			{
				slideInBars[i].SetActive(true);

				Hashtable ht = new Hashtable();
				ht.Add("x", barPositions[i].x);
				ht.Add("time", 0.3f);
				ht.Add("isLocal", true);
				ht.Add("delay", delay);

				iTween.MoveTo(slideInBars[i], ht);

				delay += 0.25f;
			}
			else
			{
				slideInBars[i].SetActive(false);
			}
		}
	}

	/// <summary>
	/// Spins the newspaper for 0.5 s. The angle 5 + time*2160 starts at 1085 degrees (three full
	/// turns plus 5) and falls to 5 as time runs out. It then lands the paper, shows the scores,
	/// and 0.5 s later raises the buttons.
	/// </summary>
	private IEnumerator RotateNewsPaper()
	{
		var time = 0.5f;

		while (time >= 0)
		{
			newspaper.transform.localRotation = Quaternion.Euler(new Vector3(0, 0,
				5 + time * 2160));

			time -= Time.deltaTime;

			yield return new WaitForEndOfFrame();
		}

		AudioManager.Instance.PlaySound(AudioManager.Instance.newspaperLandSound,
			true, 1f);

		// Snaps to the final 5 degrees, since the loop's last frame can stop slightly short.
		newspaper.transform.localRotation = Quaternion.Euler(new Vector3(0, 0,5));

		bestScore.gameObject.SetActive(true);
		currentScore.gameObject.SetActive(true);

		yield return new WaitForSeconds(0.5f);

		Hashtable ht = new Hashtable();
		ht.Add("y", 0.6f);
		ht.Add("time", 0.5f);
		ht.Add("isLocal", true);

		shareBtn.gameObject.SetActive(true);
		retryBtn.gameObject.SetActive(true);
		settingsBtn.gameObject.SetActive(true);
		leaderBtn.gameObject.SetActive(true);
		achBtn.gameObject.SetActive(true);

		iTween.MoveTo(shareBtn.gameObject, ht);
		iTween.MoveTo(retryBtn.gameObject, ht);
		iTween.MoveTo(settingsBtn.gameObject, ht);
		iTween.MoveTo(leaderBtn.gameObject, ht);
		iTween.MoveTo(achBtn.gameObject, ht);
	}

	public override void MyUpdate()
	{
		// Centres the newspaper and both score texts horizontally between their tracking objects,
		// keeping y and z; this is paused during a share.
		if (!sharing)
		{
			newspaper.transform.position = new Vector3((leftTrackingObject.transform.position.x
			                                            + rightTrackingObject.transform.position.x) / 2.0f, newspaper.transform.position.y,
				newspaper.transform.position.z);

			currentScore.transform.position = new Vector3((scoreLeftTrackingObject.transform.position.x
			                                               + scoreRightTrackingObject.transform.position.x) / 2.0f, currentScore.transform.position.y,
				currentScore.transform.position.z);

			bestScore.transform.position = new Vector3((scoreLeftTrackingObject.transform.position.x
			                                            + scoreRightTrackingObject.transform.position.x) / 2.0f, bestScore.transform.position.y,
				bestScore.transform.position.z);
		}

		// If coins reach 100 while the screen is open, e.g. from a video or a gift, the character
		// button appears; until then the "To go" count follows the coin total.
		if (!characterBtn.gameObject.activeSelf)
		{
			if (SaveData.Coins >= 100)
			{
				characterBtn.gameObject.SetActive(true);
				moneyToPrizeTxt.gameObject.SetActive(false);
			}
			else
			{
				moneyToPrizeTxt.text = 100 - SaveData.Coins + " To go";
			}
		}

		// Bar 2 slides in immediately, with no SlideInBars delay, as soon as coins reach 100.
		if (SaveData.Coins >= 100 && !slideInBars[2].activeSelf)
		{
			slideInBars[2].SetActive(true);

			Hashtable ht = new Hashtable();
			ht.Add("x", barPositions[2].x);
			ht.Add("time", 0.3f);
			ht.Add("isLocal", true);

			iTween.MoveTo(slideInBars[2], ht);
		}

		gameController.MyUpdate(true);

		var timeToNext = RetentionSaveData.GetTimeToNextGift();

		// A ready gift (time 0 or less) shows the claim button, unless a gift was already claimed
		// on this screen.
		if (timeToNext <= 0 && !earnedThisTime)
		{
			giftBtn.gameObject.SetActive(true);
			giftTxt.text = "Free Gift";
		}
		else if (!earnedThisTime)
		{
			giftBtn.gameObject.SetActive(false);
			// The labels treat the value as seconds. Under 60 shows whole seconds; under an hour
			// shows minutes plus one, e.g. 125 gives 3M; otherwise hours plus one, e.g. 5400 gives
			// 2H.
			if (timeToNext < 60)
			{
				giftTxt.text = "Free Gift: " + (int) timeToNext + "S";
			}
			else if (timeToNext < 3600)
			{
				giftTxt.text = "Free Gift: " + ((int) (timeToNext / 60) + 1) + "M";
			}
			else
			{
				giftTxt.text = "Free Gift: " +
				               ((int) (timeToNext / 60 / 60) + 1) + "H";
			}
		}
	}

	private void RetryBtn_OnClick()
	{
		MenuManager.Instance.RestartGame();

		// Counting from TotalPlays 3, read after RestartGame: when (TotalPlays-1)%6 is 2 the house
		// ad shows (3, 9, 15); other counts with even TotalPlays-1 show an interstitial (5, 7,
		// 11); the rest show nothing.
		if (SaveData.TotalPlays >= 3)
		{
			if ((SaveData.TotalPlays -1) % 6 == 2)
			{
				houseAd.SetActive(true);
			}
			else if ((SaveData.TotalPlays-1) % 2 == 0)
			{
				AVAdMobManager.Instance.ShowAbMobIntersitial();
			}
		}
	}
}

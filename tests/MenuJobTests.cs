/*
 * Plays the example's menus end to end through a Play harness, one Fact per job, and checks screen
 * names, shown objects, texts, static save data and the lines the game prints to p.output. A Play
 * is built with an optional setup action, and most tests reach the game-over screen through Over,
 * which starts a run, optionally scores with Smash, and dies. The services are checked by their
 * tagged output lines such as "[games]", "[store]" and "[share]". Many tests finish by asserting
 * that Host.Errors stayed empty. The tests read and write shared static state (SaveData, GameData,
 * RetentionSaveData, PlayerPrefs).
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// Jobs 8-22, 25, 26, 28, 29 of JOBS.md, played through the example's scene.
public class MenuJobTests
{
	/// <summary>
	/// Looks up an in-app item by its reference name, for CompletePurchase.
	/// </summary>
	static AVInAppID Iap(string id) { return AVInAppUnity.Instance.GetInAppWithReferenceName(id); }
	/// <summary>
	/// First throws InvalidOperationException when no achievement has this exact name, so a
	/// misspelt name fails the test at once.
	/// </summary>
	static AVAchievementID Ach(string name) { return AVAppConstants.AchievementsArray.First(a => a.Name == name); }
	static float Progress(string name) { return AVAchievementManager.Instance.GetProgress(Ach(name)); }
	/// <summary>
	/// Maps the character name shown at a path back to its purchase reference name. First throws
	/// unless the text is exactly some prefab's characterName, as it is once an egg has hatched.
	/// </summary>
	static string Id(Play p, string path) { return p.game.GetCharacterPrefabs().First(c => c.characterName == p.Text(path)).purchaseReferenceName; }

	// Runs the monster into a building until it scores.
	static void Smash(Play p)
	{
		// Takes the first building piece active in the hierarchy across all tiles, and throws if
		// none is. The one-second wait gives the hit time to score.
		p.PlaceBefore(p.game.tiles.SelectMany(t => t.buildingPieces).First(b => b.gameObject.activeInHierarchy));
		p.Wait(1);
	}

	// A run to the game-over screen, its buttons landed.
	static Play Over(Action<Play> before = null, bool smash = false)
	{
		// SkipTutorials runs before the caller's setup, so the setup can set values after it.
		Play p = new Play(q => { Play.SkipTutorials(q); if (before != null) before(q); });
		p.Start();
		if (smash)
		{
			Smash(p);
		}
		// Every caller of Over starts from the game-over screen, which is asserted here.
		p.Die();
		Assert.Equal("gameOver", p.Current);
		return p;
	}

	[Fact]
	public void Job08_GameOver()
	{
		// Job 8: headline, tagline, score, new best to the leaderboard, a new player's gift bar only.
		Play p = Over(null, true);
		// The headline and tagline are checked against this prefab's lists, so the run must have
		// been played with it.
		PlayerController c = p.game.GetCharacterPrefabForId("unlockeddefault");
		// "N0" groups thousands with no decimals in the current culture, for example 12345 gives
		// "12,345". The taglines are format strings with the score as argument 0.
		string s = GameData.score.ToString("N0");
		Assert.True(GameData.score > 0);
		// The headlines are upper-cased before comparing, so the screen is expected to show them
		// in capitals.
		Assert.Contains(p.Text("gameOver.headline"), c.headlines.Select(h => h.ToUpper()));
		Assert.Contains(p.Text("gameOver.subText"), c.taglines.Select(t => string.Format(t, s)));
		Assert.Equal("$" + s, p.Text("gameOver.currentScore"));
		Assert.Equal("Best:$" + s, p.Text("gameOver.bestScore"));
		Assert.Equal(GameData.score, SaveData.BestScore);
		Assert.Contains("[games] leaderboard Top Damage: " + GameData.score, p.output.ToString());
		// Only the middle slide-in bar is expected for a new player. Its local x of 0 to two
		// places means its slide-in has ended.
		Assert.False(p.Shown("gameOver.slideInBars[0]"));
		Assert.True(p.Shown("gameOver.slideInBars[1]"));
		Assert.False(p.Shown("gameOver.slideInBars[2]"));
		Assert.Equal(0f, p.Object("gameOver.slideInBars[1]").transform.localPosition.x, 2);
		Assert.True(p.Shown("gameOver.newspaper"));
		Assert.False(p.Shown("gameOver.tryCharacterPanel") || p.Shown("gameOver.buyCharacterPanel"));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void Job09_Retry()
	{
		// Job 9: retry goes back to the title with a new world; the third play brings the house ad.
		Play p = Over(q => SaveData.TotalPlays = 2, true);
		p.Tap("gameOver.retryBtn");
		p.Wait(0.2f);
		Assert.Equal("startScreen", p.Current);
		Assert.True(p.Shown("hud.leftBtn") && p.Shown("loadingScreen"));
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(0, GameData.score);
		// The new world puts the player within 10 units of this point.
		Assert.True(Vector3.Distance(new Vector3(100, 0.1f, 100), p.Player.transform.position) < 10);
		Assert.True(p.Shown("gameOver.houseAd"));
		Assert.DoesNotContain("interstitial shown", p.output.ToString());
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void Job10_Share()
	{
		// Job 10: a PNG of the newspaper in the data folder, the text with score and character.
		Play p = Over(null, true);
		p.Tap("gameOver.shareBtn");
		p.Wait(0.5f);
		p.Tap("gameOver.twitterBtn");
		p.Wait(0.2f);
		string png = Application.persistentDataPath + "/newsapaper.png";
		byte[] b = File.ReadAllBytes(png);
		// Only the first four bytes are checked: 0x89 then "PNG" start every PNG signature.
		Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, b.Take(4));
		// The expected text ends at the character's name plus a space, so whatever follows is not
		// checked.
		Assert.Contains("[share] twitter: \"I smashed the city for $" + GameData.score.ToString("N0") + " with Rex the Monster! ", p.output.ToString());
		Assert.Contains("image " + png, p.output.ToString());
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void Job11_LeaderboardsAndAchievements()
	{
		// Job 11: the game-over buttons call the games service.
		Play p = Over();
		p.Tap("gameOver.leaderBtn");
		p.Tap("gameOver.achBtn");
		Assert.Contains("[games] show leaderboards", p.output.ToString());
		Assert.Contains("[games] show achievements", p.output.ToString());
	}

	[Fact]
	public void Job12_VideoReward()
	{
		// Job 12: "No Video" box; a watched video pays 20 coins, 40 with the coin doubler.
		Play p = Over(q =>
		{
			RetentionSaveData.RecievedFirstGift = true;
			RetentionSaveData.RecievedFreeCharacter = true;
			SaveData.GameTime = 100;
			SaveData.TotalPlays = 2;
		});
		// With no video available, the tap only opens the "No Video" box, which OK closes before
		// the video is made available.
		p.Tap("gameOver.videoBtn");
		Assert.True(AVMsgBox.IsOpen);
		Assert.Equal("No Video", AVMsgBox.Title);
		AVMsgBox.Answer(AVMsgBoxResponse.OK);
		AVUnityAdsManager.Instance.SetVideoAvailable(true);
		int c = SaveData.Coins;
		p.Tap("gameOver.videoBtn");
		Assert.Equal(c + 20, SaveData.Coins);
		Assert.Equal("Earned 20", p.Text("gameOver.videoText"));
		// After paying, the video button is hidden.
		Assert.False(p.Shown("gameOver.videoBtn"));
		// The next run with the coin-doubling robot, its video due again.
		SaveData.CurrentCharacter = "smashycityrobot";
		// Both video limits are cleared so the next game-over offers a video again, this time with
		// the robot, which doubles 20 to 40.
		SaveData.NextVideoTime = 0;
		SaveData.LastVideoPlayCount = 0;
		p.Tap("gameOver.retryBtn");
		// Retry leads to the title, so the next run has to be started again.
		p.Start();
		p.Die();
		c = SaveData.Coins;
		p.Tap("gameOver.videoBtn");
		Assert.Equal(c + 40, SaveData.Coins);
		Assert.Equal("Earned 40", p.Text("gameOver.videoText"));
	}

	[Fact]
	public void Job13_FreeGift()
	{
		// Job 13: the gift text counts down, then the gift pays coins by the table and restarts the clock.
		DateTime now = DateTime.UtcNow;
		Play p = Over(q =>
		{
			// The lambda captures the variable now, so each later change to now moves the game's
			// clock. The gift is claimed at now, then 270 of its 300 seconds pass, leaving "30S".
			RetentionSaveData.Clock = () => now;
			RetentionSaveData.ClaimGift();
			now = now.AddSeconds(270);
		});
		Assert.Equal("Free Gift: 30S", p.Text("gameOver.giftTxt"));
		Assert.False(p.Shown("gameOver.giftBtn"));
		// 31 more seconds make 301 since the claim, so the gift is ready; one frame lets the text
		// refresh.
		now = now.AddSeconds(31);
		p.Frame();
		Assert.Equal("Free Gift", p.Text("gameOver.giftTxt"));
		p.Tap("gameOver.giftBtn");
		Assert.True(p.Shown("gameOver.giftPanel"));
		Assert.False(p.Shown("gameOver.giftPanel.mainGameOver"));
		// The earned amount is read from the panel's text and must be in 100..119.
		int n = int.Parse(Regex.Match(p.Text("gameOver.giftPanel.text"), @"You Earned (\d+) Coins").Groups[1].Value);
		Assert.InRange(n, 100, 119);
		Assert.Equal("Earned " + n, p.Text("gameOver.giftTxt"));
		int c = SaveData.Coins;
		p.Tap("gameOver.giftPanel.touchArea");
		p.Tap("gameOver.giftPanel.touchArea");
		// Coins are checked only after both taps, so either tap may be the one that pays.
		Assert.Equal(c + n, SaveData.Coins);
		// The prefs key "Coins" holds the same value as SaveData.Coins.
		Assert.Equal(c + n, PlayerPrefs.GetInt("Coins"));
		p.Wait(1.1f);
		p.Tap("gameOver.giftPanel.resumeBtn");
		Assert.False(p.Shown("gameOver.giftPanel"));
		Assert.True(p.Shown("gameOver.giftPanel.mainGameOver"));
		Assert.Equal(1, SaveData.GiftCount);
		// The claim restarts the clock: 300 seconds to the next gift with the clock unchanged.
		Assert.Equal(300f, RetentionSaveData.GetTimeToNextGift(), 0);
	}

	[Fact]
	public void Job14_Hatch()
	{
		// Job 14: a 100-coin egg unlocks one of the four first characters, a duplicate says try again, play makes it current.
		string[] four = { "smashycitylizardgreen", "smashycitywolfblue", "smashycityaligatorgreen", "smashycityshrimp" };
		// 200 coins pay for two 100-coin eggs: 100 are left after the first hatch and 0 after the
		// second.
		Play p = Over(q => { SaveData.Coins = 200; });
		p.Tap("gameOver.characterBtn");
		p.Tap("gameOver.characterPanel.touchArea");
		string id = Id(p, "gameOver.characterPanel.tapToHatchText");
		Assert.Contains(id, four);
		Assert.True(SaveData.CharacterUnlocked(id));
		Assert.Equal(1, SaveData.CharactersUnlocked);
		Assert.Equal(100, SaveData.Coins);
		Assert.False(p.Shown("gameOver.characterPanel.tryAgainTxt"));
		p.Wait(1.1f);
		// 1.1 seconds after hatching, the starburst is expected at scale 4.
		Assert.Equal(4f, p.Object("gameOver.characterPanel.starburstHolder").transform.localScale.x, 2);
		p.Tap("gameOver.characterPanel.backBtn");
		Assert.False(p.Shown("gameOver.characterPanel"));
		// Everything hatchable owned: the egg gives a duplicate.
		foreach (PlayerController c in p.game.GetCharacterPrefabs().Where(c => c.hatchable))
		{
			SaveData.UnlockCharacter(c.purchaseReferenceName);
		}
		int owned = SaveData.CharactersUnlocked;
		p.Tap("gameOver.characterBtn");
		p.Tap("gameOver.characterPanel.touchArea");
		id = Id(p, "gameOver.characterPanel.tapToHatchText");
		Assert.True(p.Shown("gameOver.characterPanel.tryAgainTxt"));
		Assert.True(p.game.GetCharacterPrefabForId(id).hatchable && !id.StartsWith("unlocked"));
		Assert.Equal(owned, SaveData.CharactersUnlocked);
		Assert.Equal(0, SaveData.Coins);
		p.Wait(1.1f);
		// Play after a duplicate still makes that character current, on the title and on the
		// player.
		p.Tap("gameOver.characterPanel.playBtn");
		Assert.Equal("startScreen", p.Current);
		Assert.Equal(id, SaveData.CurrentCharacter);
		Assert.Equal(id, p.Player.purchaseReferenceName);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void Job15_TryPanel()
	{
		// Job 15: three locked characters; a try button starts a three-run trial with that one.
		Play p = Over(q =>
		{
			// Three of the four first characters are unlocked, with five plays and 400 seconds
			// played and the gift claimed; under these values the try panel is expected in place
			// of the newspaper.
			SaveData.UnlockCharacter("smashycitylizardgreen");
			SaveData.UnlockCharacter("smashycitywolfblue");
			SaveData.UnlockCharacter("smashycityshrimp");
			SaveData.TotalPlays = 5;
			SaveData.GameTime = 400;
			RetentionSaveData.ClaimGift();
		});
		Assert.True(p.Shown("gameOver.tryCharacterPanel"));
		Assert.False(p.Shown("gameOver.newspaper"));
		// Only active PlayerControllers under the panel's view camera count as shown (the false
		// excludes inactive ones).
		string[] shown = p.Get<TryCharacterPanel>("gameOver.tryCharacterPanel").viewCamera.GetComponentsInChildren<PlayerController>(false)
			.Select(c => c.purchaseReferenceName).ToArray();
		Assert.Equal(3, shown.Distinct().Count());
		Assert.DoesNotContain(shown, id => SaveData.CharacterUnlocked(id));
		p.Tap("gameOver.tryCharacterPanel.try2");
		Assert.Equal("startScreen", p.Current);
		Assert.True(GameData.InTrial);
		// A trial is three runs: 3 when it starts, 2 after the first run; after two more runs
		// InTrial is false.
		Assert.Equal(3, GameData.TrialCount);
		Assert.Contains(GameData.TrialCharacter, shown);
		Assert.Equal(GameData.TrialCharacter, p.Player.purchaseReferenceName);
		// A trial run ends with that character offered for sale.
		p.Start();
		p.Die();
		Assert.Equal(2, GameData.TrialCount);
		Assert.True(p.Shown("gameOver.buyCharacterPanel"));
		Assert.Equal(p.game.GetCharacterPrefabForId(GameData.TrialCharacter).characterName, p.Text("gameOver.buyCharacterPanel.characterNameText"));
		// The last trial run still offers the character tried.
		string tried = GameData.TrialCharacter;
		for (int run = 0; run < 2; run++)
		{
			p.Tap("gameOver.retryBtn");
			p.Start();
			p.Die();
		}
		Assert.False(GameData.InTrial);
		// Even after the trial's last run, the buy panel still names the character tried.
		Assert.Equal(p.game.GetCharacterPrefabForId(tried).characterName, p.Text("gameOver.buyCharacterPanel.characterNameText"));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void Job16_BuyPanel()
	{
		// Job 16: a locked character offered; the buy button asks the store, which does not sell.
		Play p = Over(q =>
		{
			SaveData.TotalPlays = 4;
			SaveData.GameTime = 400;
			RetentionSaveData.ClaimGift();
		});
		Assert.True(p.Shown("gameOver.buyCharacterPanel"));
		Assert.False(p.Shown("gameOver.tryCharacterPanel"));
		// The setup sets TotalPlays to 4, and after this run the assert expects 5.
		Assert.Equal(5, SaveData.LastBuyPanelPlays);
		string id = Id(p, "gameOver.buyCharacterPanel.characterNameText");
		Assert.False(SaveData.CharacterUnlocked(id));
		Assert.Equal("BUY", p.Text("gameOver.buyCharacterPanel.costText"));
		p.Tap("gameOver.buyCharacterPanel.buyBtn");
		// The buy button only logs a request, so the character stays locked and the screen does
		// not change.
		Assert.Contains("[store] purchase of " + id + " requested: no store, no purchase was made", p.output.ToString());
		Assert.False(SaveData.CharacterUnlocked(id));
		Assert.Equal("gameOver", p.Current);
	}

	[Fact]
	public void Job17_BoughtCharacter()
	{
		// Job 17: a completed purchase opens the bought screen (once); the egg makes it current; play restarts.
		Play p = new Play(Play.SkipTutorials);
		AVInAppUnity.Instance.CompletePurchase(Iap("smashycitygolem"));
		// The bought screen appears only after a frame. The second purchase, made while that
		// screen is open, does not replace the golem it shows.
		p.Frame();
		Assert.Equal("boughtCharacterScreen", p.Current);
		Assert.Equal("Tap To hatch", p.Text("boughtCharacterScreen.tapToHatchText"));
		AVInAppUnity.Instance.CompletePurchase(Iap("smashycityblob"));
		p.Tap("boughtCharacterScreen.touchArea");
		Assert.Equal("Sylvester the Golem", p.Text("boughtCharacterScreen.tapToHatchText"));
		Assert.True(SaveData.CharacterUnlocked("smashycitygolem"));
		Assert.Equal("smashycitygolem", SaveData.CurrentCharacter);
		p.Wait(0.6f);
		// 0.6 seconds after hatching, the starburst is expected at scale 1.3.
		Assert.Equal(1.3f, p.Object("boughtCharacterScreen.starburstHolder").transform.localScale.x, 2);
		p.Tap("boughtCharacterScreen.playBtn");
		Assert.Equal("startScreen", p.Current);
		Assert.Equal("smashycitygolem", p.Player.purchaseReferenceName);
		Assert.True(p.Shown("hud"));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void Job18_Settings()
	{
		// Job 18: settings shows what the pause screen changed, toggles, resets tutorials, restores, goes back.
		Play p = new Play(Play.SkipTutorials);
		p.Start();
		p.Tap("hud.pauseBtn");
		// Mute is toggled on the pause screen first, so the settings screen must show that change
		// when it opens.
		p.Tap("pauseScreen.muteBtn");
		p.Tap("pauseScreen.menuBtn");
		p.Tap("startScreen.settingsBtn");
		Assert.Equal("settingsScreen", p.Current);
		Assert.False(p.Shown("loadingScreen"));
		Func<string, string> sprite = s => p.Get<tk2dSprite>("settingsScreen." + s).CurrentSprite;
		Assert.Equal("radiobutton", sprite("muteSprite"));
		p.Tap("settingsScreen.muteBtn");
		Assert.False(SaveData.Muted);
		Assert.Equal(1f, AudioListener.volume);
		Assert.Equal("radiobutton-press", sprite("muteSprite"));
		p.Tap("settingsScreen.qualityBtn");
		Assert.False(SaveData.HighQuality);
		// Turning quality off also turns off the game light's shadows.
		Assert.Equal(LightShadows.None, p.game.gameLight.shadows);
		Assert.Equal("radiobutton-press", sprite("qualitySprite"));
		p.Tap("settingsScreen.leftHandModeBtn");
		Assert.True(SaveData.LeftHand);
		Assert.Equal("radiobutton-press", sprite("leftHandModeSprite"));
		p.Tap("settingsScreen.resetTutorialBtn");
		Assert.False(SaveData.DestroyBuildingTutorial || SaveData.RampageTutorial || SaveData.RearDamageTutorial);
		p.Tap("settingsScreen.restoreBtn");
		Assert.Contains("[store] restore purchases: no store, nothing restored", p.output.ToString());
		p.Tap("settingsScreen.backBtn");
		Assert.Equal("startScreen", p.Current);
		Assert.True(p.Shown("loadingScreen"));
	}

	[Fact]
	public void Job19_CharacterSelect()
	{
		// Job 19: browse, a locked one asks the store, an unlocked one becomes the title's monster, back.
		Play p = new Play(q => SaveData.UnlockCharacter("smashycitylizardgreen"));
		p.Tap("startScreen.characterBtn");
		Assert.Equal("characterSelect", p.Current);
		Assert.Equal("Rex the Monster", p.Text("characterSelect.characterNameText"));
		// The list runs Rex, then the lizard (unlocked, "Play"), then the wolf (locked, "BUY").
		p.Tap("characterSelect.nextBtn");
		Assert.Equal("Claire the Lizard", p.Text("characterSelect.characterNameText"));
		Assert.Equal("Play", p.Text("characterSelect.costText"));
		Assert.False(p.Shown("characterSelect.lockedIcon"));
		p.Tap("characterSelect.nextBtn");
		Assert.True(p.Shown("characterSelect.lockedIcon"));
		Assert.Equal("BUY", p.Text("characterSelect.costText"));
		// Selecting a locked character only asks the store and stays on this screen.
		p.Tap("characterSelect.selectBtn");
		Assert.Contains("[store] purchase of smashycitywolfblue requested", p.output.ToString());
		Assert.Equal("characterSelect", p.Current);
		p.Tap("characterSelect.prevBtn");
		p.Tap("characterSelect.selectBtn");
		Assert.Equal("startScreen", p.Current);
		Assert.Equal("smashycitylizardgreen", SaveData.CurrentCharacter);
		Assert.Equal("smashycitylizardgreen", p.Player.purchaseReferenceName);
		// The HUD icon follows the chosen character.
		Assert.Equal("lizardgreen-icon", p.Get<tk2dSprite>("hud.monsterIcon").CurrentSprite);
		Assert.True(p.game.gameCamera.gameObject.activeSelf);
		p.Tap("startScreen.characterBtn");
		// Reopening the select screen starts at the current character, not at Rex.
		Assert.Equal("Claire the Lizard", p.Text("characterSelect.characterNameText"));
		p.Tap("characterSelect.backBtn");
		Assert.Equal("startScreen", p.Current);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void Job20_SeasonalPanel()
	{
		// Job 20: the panel hides the loading screen, buy asks the store, close; bought, the button goes.
		Play p = new Play();
		p.Tap("startScreen.seasonalBtn");
		Assert.True(p.Shown("startScreen.seasonalPanel"));
		Assert.False(p.Shown("loadingScreen"));
		p.Tap("startScreen.seasonalPanel.buyBtn");
		Assert.Contains("[store] purchase of smashycitynutcracker requested: no store, no purchase was made", p.output.ToString());
		p.Tap("startScreen.seasonalPanel.closeBtn");
		Assert.False(p.Shown("startScreen.seasonalPanel"));
		Assert.True(p.Shown("loadingScreen") && p.Shown("startScreen.seasonalBtn"));
		AVInAppUnity.Instance.CompletePurchase(Iap("smashycitynutcracker"));
		// After a restart the bought seasonal character hides its button, so the purchase is kept.
		p.Restart();
		Assert.False(p.Shown("startScreen.seasonalBtn"));
	}

	[Fact]
	public void Job21_Quit()
	{
		// Job 21: Escape on the title asks to quit; no stays, yes quits.
		Play p = new Play();
		p.Key(KeyCode.Escape);
		// The box is checked right after Key, so Key must let a frame that reads Escape run. NO
		// plus a frame does not quit; YES quits with no frame in between.
		Assert.True(AVMsgBox.IsOpen);
		Assert.Equal("Are You Sure You Want To Quit?", AVMsgBox.Message);
		AVMsgBox.Answer(AVMsgBoxResponse.NO);
		p.Frame();
		Assert.False(Host.QuitRequested);
		p.Key(KeyCode.Escape);
		AVMsgBox.Answer(AVMsgBoxResponse.YES);
		Assert.True(Host.QuitRequested);
	}

	[Fact]
	public void Job22_Background()
	{
		// Job 22: going to background schedules one gift reminder once three gifts were received.
		Play p = new Play(q => SaveData.GiftCount = 2);
		DateTime now = DateTime.UtcNow;
		RetentionSaveData.Clock = () => now;
		// With two gifts received nothing is scheduled. With three, two pauses still leave a
		// single reminder, timed at the next gift time under the frozen clock.
		Host.SendApplicationPause(true);
		Assert.Empty(AVNotificationsManager.Instance.Pending);
		SaveData.GiftCount = 3;
		Host.SendApplicationPause(true);
		Host.SendApplicationPause(true);
		AVNotificationsManager.Notification n = Assert.Single(AVNotificationsManager.Instance.Pending);
		Assert.False(string.IsNullOrEmpty(n.Title));
		Assert.Contains(n.Message, new[] { "Your Free Gift is ready!", "Come get your Free Gift!", "Open your Free Gift!" });
		Assert.Equal(RetentionSaveData.GetNextGiftTime(), n.Time);
	}

	[Fact]
	public void Job25_LevelExport()
	{
		// Job 25: 120 tiles go out as JSON batches of 50, each batch in its own file.
		Play p = new Play();
		GameObject hold = new GameObject("hold");
		// The holder is inactive, so the 120 copies stay inactive under it and only their data
		// matters.
		hold.SetActive(false);
		List<TilePrefab> tiles = new List<TilePrefab>();
		for (int i = 0; i < 120; i++)
		{
			// i % Count cycles through the tile prefabs, so 120 tiles can come from a shorter
			// list.
			TilePrefab t = UnityEngine.Object.Instantiate(World.TilePrefabs[i % World.TilePrefabs.Count]);
			t.transform.parent = hold.transform;
			t.gameObject.name = "tile" + i;
			tiles.Add(t);
		}
		new GameObject("exporter").AddComponent<LevelExporter>().tiles = tiles;
		p.Frame();
		// 120 tiles in batches of 50 give 50, 50 and 20, in files 0 to 2 and no file 3.
		for (int k = 0; k < 3; k++)
		{
			Assert.True(AVFile.Exists("Assets/Resources/JSON/LevelData" + k + ".json"));
		}
		Assert.False(AVFile.Exists("Assets/Resources/JSON/LevelData3.json"));
		// Each batch is also printed as a line starting with {"Tiles":, which the test parses.
		List<JsonElement> batches = p.output.ToString().Split('\n').Where(l => l.StartsWith("{\"Tiles\":"))
			.Select(l => JsonDocument.Parse(l).RootElement.GetProperty("Tiles")).ToList();
		Assert.Equal(new[] { 50, 50, 20 }, batches.Select(b => b.GetArrayLength()));
		// Batch 1 starts at tile 50; the last batch's item 19 is tile 100 + 19 = 119.
		Assert.Equal("tile50", batches[1][0].GetProperty("Name").GetString());
		Assert.Equal("tile119", batches[2][19].GetProperty("Name").GetString());
		Assert.True(batches[0][0].GetProperty("BuildingPieces").GetArrayLength() > 0);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void Job26_AVFile()
	{
		// Job 26: writes stay in memory (Exists), reads come from Resources beside the program.
		AVFile.WriteAllText("T2/mem.json", "a");
		// The second write replaces the first; the path exists for AVFile but not on disk.
		AVFile.WriteAllText("T2/mem.json", "b");
		Assert.True(AVFile.Exists("T2/mem.json"));
		Assert.False(AVFile.Exists("T2/other.json"));
		Assert.False(File.Exists("T2/mem.json"));
		string dir = Path.Combine(AppContext.BaseDirectory, "Resources", "T2");
		Directory.CreateDirectory(dir);
		File.WriteAllText(Path.Combine(dir, "level.json"), "{\"Tiles\":[]}");
		// A resource is read without its ".json" extension from Resources beside the program.
		// Exists still says false, as it sees only written paths.
		Assert.Equal("{\"Tiles\":[]}", AVFile.ReadAllText("T2/level"));
		Assert.False(AVFile.Exists("T2/level"));
		// A path with no resource, even one written, reads as absent.
		Assert.Null(AVFile.ReadAllText("T2/mem.json"));
	}

	[Fact]
	public void Job28_Achievements()
	{
		// Job 28: the 4th character unlocks "4 characters" once; a smashed police car and the run's points count.
		Play p = new Play(q =>
		{
			Play.SkipTutorials(q);
			SaveData.UnlockCharacter("smashycitylizardgreen");
			SaveData.UnlockCharacter("smashycitywolfblue");
			SaveData.UnlockCharacter("smashycityshrimp");
		});
		// Three characters unlocked give progress 3 of 4.
		Assert.Equal(3f, Progress("4 characters"));
		Assert.False(AVAchievementManager.Instance.IsUnlocked(Ach("4 characters")));
		p.Start();
		// Bought during a run: unlocked, the run goes on.
		AVInAppUnity.Instance.CompletePurchase(Iap("smashycitygolem"));
		p.Frame();
		Assert.Equal("hud", p.Current);
		Assert.True(AVAchievementManager.Instance.IsUnlocked(Ach("4 characters")));
		// A fifth unlock must not log the achievement again; "8 characters" then stands at 5.
		SaveData.UnlockCharacter("smashycityblob");
		Assert.Single(Regex.Matches(p.output.ToString(), "achievement unlocked: 4 characters"));
		Assert.Equal(5f, Progress("8 characters"));
		MilitaryVehicle police = UnityEngine.Object.Instantiate(VehicleManager.Instance.hostilePrefabs[0]);
		// The first hostile prefab is placed 8 units in front of the player, and half a second
		// brings the first police car smashed.
		police.transform.position = p.Player.transform.position + p.Player.transform.forward * 8;
		p.Wait(0.5f);
		Assert.Equal(1f, Progress("smash 1000 police cars"));
		Smash(p);
		int score = GameData.score;
		p.Die();
		Assert.Equal("gameOver", p.Current);
		// Both damage achievements advance by the run's whole score.
		Assert.Equal((float)score, Progress("10,000,000 damage"));
		Assert.Equal((float)score, Progress("500,000,000 damage"));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void Job29_SavedData()
	{
		// Job 29: coins, best score, settings, a hatched character and the gift clock survive a restart.
		DateTime now = DateTime.UtcNow;
		// The frozen clock keeps the gift time unchanged across the restart; the 100 coins pay for
		// the hatch.
		Play p = Over(q => { RetentionSaveData.Clock = () => now; SaveData.Coins = 100; }, true);
		p.Tap("gameOver.giftBtn");
		p.Tap("gameOver.giftPanel.touchArea");
		p.Wait(1.1f);
		p.Tap("gameOver.giftPanel.resumeBtn");
		// The hatch's spending stays with nothing after it that saves coins.
		int coins = SaveData.Coins - 100;
		p.Tap("gameOver.characterBtn");
		p.Tap("gameOver.characterPanel.touchArea");
		string id = Id(p, "gameOver.characterPanel.tapToHatchText");
		p.Wait(1.1f);
		p.Tap("gameOver.characterPanel.backBtn");
		p.Tap("gameOver.settingsBtn");
		p.Tap("settingsScreen.muteBtn");
		p.Tap("settingsScreen.leftHandModeBtn");
		p.Tap("settingsScreen.backBtn");
		// Settings opened from game-over returns to game-over.
		Assert.Equal("gameOver", p.Current);
		int best = SaveData.BestScore;
		float gift = RetentionSaveData.GetTimeToNextGift();
		Assert.True(best > 0 && gift > 0);
		p.Restart();
		Assert.Equal(coins, SaveData.Coins);
		Assert.Equal(coins.ToString(), p.Text("moneyTxt"));
		Assert.Equal(best, SaveData.BestScore);
		Assert.True(SaveData.Muted && SaveData.LeftHand);
		// A muted save restores volume 0 after the restart.
		Assert.Equal(0f, AudioListener.volume);
		Assert.True(SaveData.CharacterUnlocked(id));
		Assert.Equal(1, SaveData.CharactersUnlocked);
		Assert.Equal(gift, RetentionSaveData.GetTimeToNextGift());
		Assert.Empty(Host.Errors);
	}
}

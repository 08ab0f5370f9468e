/*
 * End-to-end tests that drive the game through a Play object and check what it does. Each test
 * builds a fresh Play, sometimes with a setup callback such as Play.SkipTutorials. It then
 * presses, taps or keys named UI objects by dotted path, advances frames or seconds, and asserts
 * on screen names, shown objects, texts and the static GameData, SaveData and VehicleManager
 * state. Ahead, Smash, Stars, Until and Pick are shared steps built on those Play calls. Every
 * test ends by asserting that Host.Errors is empty.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RunJobTests
{
	/// <summary>
	/// Finds the standing piece nearest the player among all tiles' pieces whose collider holder is
	/// active and whose local y is below 1. The filter uses local position but the distance uses
	/// world position. First throws if nothing matches, so callers need at least one such piece in
	/// the loaded tiles.
	/// </summary>
	static BuildingPiece Ahead(Play p)
	{
		Vector3 m = p.Player.transform.position;
		return p.game.tiles.SelectMany(t => t.buildingPieces).Where(b => b.boxColliderHolder.activeInHierarchy && b.transform.localPosition.y < 1)
			.OrderBy(b => (b.transform.position - m).magnitude).First();
	}

	/// <summary>
	/// Places the player before the nearest piece from Ahead, then lets the given seconds of play
	/// pass so the monster can hit it.
	/// </summary>
	static void Smash(Play p, float seconds)
	{
		p.PlaceBefore(Ahead(p));
		p.Wait(seconds);
	}

	/// <summary>
	/// Counts only the HUD threat stars whose own object is active; three active stars give 3.
	/// </summary>
	static int Stars(Play p) { return p.Get<HUD>("hud").threatStars.Count(s => s.activeSelf); }

	// Job 1: launch shows loading, title, HUD in start mode, coins, tiles, cars; the monster walks.
	[Fact]
	public void Job01_Launch()
	{
		Play p = new Play();
		Assert.Equal("startScreen", p.Current);
		Assert.True(p.Shown("loadingScreen") && p.Shown("hud.leftBtn"));
		// The loading screen blocks touches until its backdrop has faded.
		BoxCollider blocker = p.Get<LoadingScreen>("loadingScreen").boxCollider;
		// Right after launch the loading screen's collider is on, so touches are still blocked.
		Assert.True(blocker.enabled);
		Assert.False(p.Shown("hud.pauseBtn") || p.Shown("hud.scoreHolder"));
		Assert.Equal("0", p.Text("moneyTxt"));
		// Nine tiles are loaded before any run starts.
		Assert.Equal(9, p.game.tiles.Count);
		Assert.NotEmpty(VehicleManager.Instance.activeNonHostileVehicles);
		float z = p.Player.transform.position.z;
		p.Wait(1);
		Assert.False(blocker.enabled);
		// After one second on the title the player has moved more than 10 units along z.
		Assert.True(p.Player.transform.position.z > z + 10);
		Assert.Equal("startScreen", p.Current);
		Assert.Empty(Host.Errors);
	}

	// Job 2: a press on the title starts the run: HUD in game mode, "$0", hearts, plays + 1, loading text away.
	[Fact]
	public void Job02_StartRun()
	{
		Play p = new Play();
		// The score text already reads "$0" on the press; the screen only changes to the HUD on
		// release.
		p.Down("hud.rightBtn");
		Assert.Equal("$0", p.Text("hud.scoreTxt"));
		p.Up("hud.rightBtn");
		Assert.Equal("hud", p.Current);
		Assert.True(p.Shown("hud.pauseBtn") && p.Shown("hud.scoreTxt"));
		// Heart index 2 is shown and index 3 is hidden at full starting health.
		Assert.True(p.Shown("hud.heartHolder.hearts[2]"));
		Assert.Equal("heart-red", p.Get<Heart>("hud.heartHolder.hearts[2]").right.CurrentSprite);
		Assert.False(p.Shown("hud.heartHolder.hearts[3]"));
		// The count of 1 assumes the save held zero plays before this start.
		Assert.Equal(1, SaveData.TotalPlays);
		p.Wait(0.3f);
		// Within 0.3 s the loading text has slid left past x = -1, and by 0.7 s the loading screen
		// is hidden.
		Assert.True(p.Get<tk2dTextMesh>("loadingScreen.text").transform.localPosition.x < -1);
		p.Wait(0.4f);
		Assert.False(p.Shown("loadingScreen"));
		Assert.Empty(Host.Errors);
	}

	// Job 3: steering, smashing (score, meter, stars), coins, vehicles by threat, hostile hits, tile streaming.
	[Fact]
	public void Job03_Play()
	{
		Play p = new Play(Play.SkipTutorials);
		p.Start();
		Assert.Equal(0, Stars(p));
		// At zero threat only police cars are hostile; Assert.All also passes if the list is
		// empty.
		Assert.All(VehicleManager.Instance.activeHostileVehicles, v => Assert.Equal("policeCar(Clone)", v.gameObject.name));
		Assert.Empty(VehicleManager.Instance.activeHelicopters);
		int score = GameData.score;
		Smash(p, 2);
		Assert.True(GameData.score >= score + 500);
		Assert.True(GameData.rampageValue >= 500);
		Assert.NotEqual("$0", p.Text("hud.scoreTxt"));
		p.Down("hud.leftBtn");
		p.Wait(0.5f);
		p.Up("hud.leftBtn");
		// eulerAngles wraps into 0..360, so a left turn away from +z reads as 270..310, which is
		// 50 to 90 degrees.
		Assert.InRange(p.Player.transform.eulerAngles.y, 270, 310);
		p.Down("hud.rightBtn");
		p.Wait(0.5f);
		p.Up("hud.rightBtn");
		// Tile locations are kept before walking on, so that later ones can be compared against
		// them.
		TileLocation[] first = p.game.tiles.Select(t => t.location).ToArray();
		p.Wait(5f);
		// At least one old location has been dropped and at least one new one added, which shows
		// tiles stream as the player moves.
		Assert.Contains(first, l => !p.game.tiles.Any(t => t.location == l));
		Assert.Contains(p.game.tiles, t => !first.Contains(t.location));
		int coins = SaveData.Coins;
		// A money pickup placed 5 units ahead is collected within one frame and adds exactly one
		// coin.
		FXManager.Instance.GetMoney().transform.position = p.Player.transform.position + p.Player.transform.forward * 5;
		p.Frame();
		Assert.Equal(coins + 1, SaveData.Coins);
		// By now the threat has risen: a tank is hostile, helicopters are active and at least
		// three stars show.
		Assert.Contains(VehicleManager.Instance.activeHostileVehicles, v => v.gameObject.name == "tank(Clone)");
		Assert.NotEmpty(VehicleManager.Instance.activeHelicopters);
		Assert.True(Stars(p) >= 3);
		MilitaryVehicle h = VehicleManager.Instance.activeHostileVehicles.First();
		// A hostile placed 10 units behind the player damages it within 3 s, and that turns the
		// right half of heart 2 white.
		h.transform.position = p.Player.transform.position - p.Player.transform.forward * 10;
		float health = GameData.playerHealth;
		p.Wait(3);
		Assert.True(GameData.playerHealth < health);
		Assert.Equal("heart-white", p.Get<Heart>("hud.heartHolder.hearts[2]").right.CurrentSprite);
		Assert.Empty(Host.Errors);
	}

	// Job 4: a full meter and a rampage press: any hit fells a piece, health holds, the bar drains, then normal play.
	[Fact]
	public void Job04_Rampage()
	{
		Play p = new Play(Play.SkipTutorials);
		// A meter limit of 800 and a 2 s rampage let one smash fill the meter and keep the timing
		// checks short.
		p.Player.rampageLimit = 800;
		p.Player.rampageDuration = 2;
		p.Start();
		Assert.False(p.Shown("hud.rampageBtn"));
		p.PlaceBefore(Ahead(p));
		Until(p, () => p.Shown("hud.rampageBtn"));
		p.Tap("hud.rampageBtn");
		Assert.True(GameData.inRampage);
		// Pressing rampage empties the meter, and hits during the rampage leave it at 0.
		Assert.Equal(0, GameData.rampageValue);
		BuildingPiece piece = Ahead(p);
		int score = GameData.score;
		Smash(p, 0.26f);
		// After only 0.26 s the piece's collider holder is off, so a single hit felled it.
		Assert.False(piece.boxColliderHolder.activeSelf);
		Assert.True(GameData.score > score);
		Assert.Equal(0, GameData.rampageValue);
		float health = GameData.playerHealth;
		// The kill button leaves health unchanged while the rampage runs.
		p.Tap("hud.killBtn");
		Assert.Equal(health, GameData.playerHealth);
		float bar = p.Get<tk2dClippedSprite>("hud.rageBar").ClipRect.height;
		// The bar drains at 1/2 per second with a 2 s duration, so 0.5 s takes off 0.25, which
		// falls inside the 0.2..0.3 drop checked next.
		Assert.InRange(bar, 0.5f, 0.9f);
		p.Wait(0.5f);
		Assert.InRange(p.Get<tk2dClippedSprite>("hud.rageBar").ClipRect.height, bar - 0.3f, bar - 0.2f);
		p.Wait(1.2f);
		Assert.False(GameData.inRampage);
		Smash(p, 1);
		// Once the rampage is over, smashing fills the meter again.
		Assert.True(GameData.rampageValue > 0);
		Assert.Equal("hud", p.Current);
		Assert.Empty(Host.Errors);
	}

	/// <summary>
	/// Runs one frame at a time until the condition holds, giving up after 300 frames. The final
	/// assert makes the test fail if the condition never came true.
	/// </summary>
	static void Until(Play p, System.Func<bool> done)
	{
		for (int i = 0; i < 300 && !done(); i++)
		{
			p.Frame();
		}
		Assert.True(done());
	}

	// Job 5: each tutorial shows once, closes on a tap after a second (rampage: on a rampage press); reset brings them back.
	[Fact]
	public void Job05_Tutorials()
	{
		// Tutorials are not skipped here, so each one appears in the run.
		Play p = new Play();
		p.Player.rampageLimit = 1500;
		p.Player.rampageDuration = 0.5f;
		p.Start();
		p.PlaceBefore(Ahead(p));
		Until(p, () => p.Shown("hud.damageBuildingsTutorial"));
		// At first the fade is shown but the "tap" prompt is not.
		Assert.True(p.Shown("hud.tutorialFade") && !p.Shown("hud.tapText"));
		Vector3 at = p.Player.transform.position;
		p.Tap("hud.damageBuildingsTutorial");
		// A tap before a second has passed does not close the tutorial.
		Assert.True(p.Shown("hud.damageBuildingsTutorial"));
		p.Wait(1);
		// While the tutorial is open the player does not move, and after one second the tap prompt
		// appears.
		Assert.Equal(at, p.Player.transform.position);
		Assert.True(p.Shown("hud.tapText"));
		p.Tap("hud.damageBuildingsTutorial");
		Assert.False(p.Shown("hud.damageBuildingsTutorial") || p.Shown("hud.tutorialFade"));
		Until(p, () => p.Shown("hud.rampageTutorial"));
		p.Wait(1.1f);
		p.Tap("hud.rampageTutorial");
		// A plain tap, even after 1.1 s, leaves the rampage tutorial open; only the rampage button
		// closes it.
		Assert.True(p.Shown("hud.rampageTutorial"));
		p.Tap("hud.rampageBtn");
		Assert.False(p.Shown("hud.rampageTutorial") || p.Shown("hud.tutorialFade"));
		p.Frame();
		Assert.True(GameData.inRampage);
		Until(p, () => VehicleManager.Instance.activeHostileVehicles.Count > 0 && !GameData.inRampage);
		// Moving the first hostile 10 units behind the player brings up the rear-damage tutorial.
		VehicleManager.Instance.activeHostileVehicles[0].transform.position = p.Player.transform.position - p.Player.transform.forward * 10;
		Until(p, () => p.Shown("hud.rearDamageTutorial"));
		p.Wait(1);
		p.Tap("hud.rearDamageTutorial");
		Assert.False(p.Shown("hud.rearDamageTutorial") || p.Shown("hud.tutorialFade"));
		// A full meter a second time must not bring back the rampage tutorial, because each
		// tutorial shows once.
		GameData.rampageValue = GameData.rampageLimit;
		p.Wait(1);
		Assert.False(p.Get<HUD>("hud").inTutorial || p.Shown("hud.tutorialFade"));
		// This is the route to the reset: pause, go to the menu, open settings, reset the
		// tutorials and go back.
		p.Key(KeyCode.Escape);
		p.Tap("pauseScreen.menuBtn");
		p.Tap("startScreen.settingsBtn");
		p.Tap("settingsScreen.resetTutorialBtn");
		p.Tap("settingsScreen.backBtn");
		Assert.Equal("startScreen", p.Current);
		p.Start();
		// After the reset the next run starts without the rear tutorial, and the building tutorial
		// shows again.
		Assert.False(p.Shown("hud.rearDamageTutorial"));
		p.PlaceBefore(Ahead(p));
		Until(p, () => p.Shown("hud.damageBuildingsTutorial"));
		Assert.Empty(Host.Errors);
	}

	// Job 6: pause by button or Escape; the pause screen's toggles; resume; menu back to the title.
	[Fact]
	public void Job06_Pause()
	{
		Play p = new Play(Play.SkipTutorials);
		p.Start();
		p.Tap("hud.pauseBtn");
		Assert.Equal("pauseScreen", p.Current);
		Assert.True(GameData.IsPaused);
		// Opening the pause screen writes an analytics page-view line to the captured output.
		Assert.Contains("[analytics] page view: Pause Screen", p.output.ToString());
		Vector3 at = p.Player.transform.position;
		p.Wait(0.5f);
		// While paused, half a second passes with no movement.
		Assert.Equal(at, p.Player.transform.position);
		p.Tap("pauseScreen.muteBtn");
		Assert.True(SaveData.Muted);
		// Muting sets the listener volume to 0; unmuting later restores it to 1.
		Assert.Equal(0, AudioListener.volume);
		Assert.Equal("radiobutton", p.Get<tk2dSprite>("pauseScreen.muteSprite").CurrentSprite);
		p.Tap("pauseScreen.qualityBtn");
		Assert.False(SaveData.HighQuality);
		// Turning quality off sets the game light's shadows to None.
		Assert.Equal(LightShadows.None, p.game.gameLight.shadows);
		p.Tap("pauseScreen.muteBtn");
		Assert.Equal(1, AudioListener.volume);
		p.Tap("pauseScreen.resumeBtn");
		Assert.Equal("hud", p.Current);
		Assert.False(GameData.IsPaused);
		p.Wait(0.2f);
		Assert.NotEqual(at, p.Player.transform.position);
		p.Key(KeyCode.Escape);
		Assert.Equal("pauseScreen", p.Current);
		p.Tap("pauseScreen.menuBtn");
		Assert.Equal("startScreen", p.Current);
		Assert.False(GameData.IsPaused);
		// Going to the menu unpauses the game, shows the loading screen again, hides the HUD pause
		// button and resets the score to 0.
		Assert.True(p.Shown("loadingScreen"));
		Assert.False(p.Shown("hud.pauseBtn"));
		Assert.Equal(0, GameData.score);
		// The back key leaves the pause screen as its menu button does: the next run pauses at once.
		p.Start();
		// The first Escape pauses the run and the second one leaves the pause screen for the
		// title.
		p.Key(KeyCode.Escape);
		p.Key(KeyCode.Escape);
		Assert.Equal("startScreen", p.Current);
		p.Start();
		p.Tap("hud.pauseBtn");
		Assert.Equal("pauseScreen", p.Current);
		Assert.Empty(Host.Errors);
	}

	// Job 7: death slows time, closes the camera in, game over two seconds later; coins saved; GetPoints gets the score.
	[Fact]
	public void Job07_Death()
	{
		Play p = new Play(Play.SkipTutorials);
		p.Start();
		Smash(p, 1);
		// A coin is dropped on the player just before death, so the coin total checked later is
		// above zero.
		FXManager.Instance.GetMoney().transform.position = p.Player.transform.position;
		p.Tap("hud.killBtn");
		float size = p.game.gameCamera.orthographicSize;
		// The camera's size and its distance to the body are taken right at death so the zoom-in
		// can be measured against them.
		float gap = (p.game.cameraHolder.transform.position - p.Player.GetBodyPosition()).magnitude;
		p.Wait(0.5f);
		Assert.True(Time.timeScale < 0.8f);
		Assert.True(p.game.gameCamera.orthographicSize < size);
		Assert.True((p.game.cameraHolder.transform.position - p.Player.GetBodyPosition()).magnitude < gap);
		p.Wait(1.5f);
		// Two seconds after death the HUD is still up; the game-over screen is there by four
		// seconds.
		Assert.Equal("hud", p.Current);
		p.Wait(2);
		Assert.Equal("gameOver", p.Current);
		// By game over the camera size is back in the 24..25 range.
		Assert.InRange(p.game.gameCamera.orthographicSize, 24, 25);
		// Both the first achievement and the last GetPoints achievement report the final score as
		// their progress.
		Assert.Equal(GameData.score, AVAchievementManager.Instance.GetProgress(AVAppConstants.AchievementsArray[0]));
		Assert.Equal(GameData.score, AVAchievementManager.Instance.GetProgress(AVAppConstants.AchievementsArray.Last(a => a.Type == AVAchievementID.AchievementType.GetPoints)));
		Assert.True(GameData.score > 0);
		int coins = SaveData.Coins;
		// Reloading the prefs and SaveData from storage shows that the coin total was written out.
		Host.ReloadPrefs();
		SaveData.Reload();
		Assert.True(coins > 0);
		Assert.Equal(coins, SaveData.Coins);
		Assert.Empty(Host.Errors);
	}

	// The example's "monster:" line.
	static string Monster() { return Scene.Describe().Split('\n').First(l => l.StartsWith("monster:")); }

	/// <summary>
	/// Opens character select and taps next at most 20 times until the name matches, then selects.
	/// If the name never appears, whichever character is current gets selected.
	/// </summary>
	static void Pick(Play p, string name)
	{
		p.Tap("startScreen.characterBtn");
		for (int i = 0; i < 20 && p.Text("characterSelect.characterNameText") != name; i++)
		{
			p.Tap("characterSelect.nextBtn");
		}
		p.Tap("characterSelect.selectBtn");
		Assert.Equal("startScreen", p.Current);
	}

	// Job 23: the cow character: cows on tiles, abducted for the cow score, threat floor 8, cow leaderboard; a switch removes them.
	[Fact]
	public void Job23_Cows()
	{
		// The callback skips the tutorials and sets the UFO character, and cows are already on the
		// tiles once construction returns.
		Play p = new Play(q => { Play.SkipTutorials(q); SaveData.CurrentCharacter = "smashycityufo"; });
		// This check is rebuilt on each call, so it reflects the tiles as they are at that moment.
		System.Func<bool> cows = () => p.game.tiles.Any(t => t.cows.Any(c => c.activeInHierarchy));
		Assert.True(cows());
		Assert.Matches(@"^monster: UFO .*, cows \d+$", Monster());
		p.Start();
		// For this character the cow score takes the place of the money score text, and the threat
		// starts at 8 or higher.
		Assert.True(p.Shown("hud.cowScore") && !p.Shown("hud.scoreTxt"));
		Assert.True(GameData.threatLevel >= 8);
		p.Wait(2);
		Assert.True(GameData.cowScore > 0);
		// N0 adds group separators in the current culture, so 1234 would read "1,234" in an
		// English culture.
		Assert.Equal(GameData.cowScore.ToString("N0"), p.Text("hud.cowScore"));
		int n = GameData.cowScore;
		p.Die();
		Assert.Equal("gameOver", p.Current);
		// On death the cow score goes to the "Cows Abducted" leaderboard line and is saved as the
		// best cow score.
		Assert.Contains("[games] leaderboard Cows Abducted: " + n, p.output.ToString());
		Assert.Equal(n, SaveData.BestCowScore);
		p.Wait(2);
		p.Tap("gameOver.retryBtn");
		// A retry keeps the cows, but switching character removes them, drops "cows" from the
		// description and clears CanSpawnCows.
		Assert.True(cows());
		Pick(p, "Rex the Monster");
		Assert.False(cows());
		Assert.DoesNotContain("cows", Monster());
		Assert.False(GameData.CanSpawnCows);
		Assert.Empty(Host.Errors);
	}

	// Job 24: the snow character puts the city's materials on the snow shader; another character puts them back.
	[Fact]
	public void Job24_Snow()
	{
		Play p = new Play(q => SaveData.CurrentCharacter = "smashycitynutcracker");
		MaterialManager mm = MaterialManager.Instance;
		// Every city material uses the snow shader and the snow particles are active.
		Assert.All(mm.gameMaterials, m => Assert.Equal("TorriRo/Mobile/DiffuseSnow", m.shader.name));
		Assert.True(mm.snowParticleManager.activeSelf);
		Assert.EndsWith(", snow", Monster());
		Pick(p, "Rex the Monster");
		// After switching to another character every material is back on the tint shader and the
		// particles are off.
		Assert.All(mm.gameMaterials, m => Assert.Equal("TorriRo/Mobile/DiffuseTint", m.shader.name));
		Assert.DoesNotContain("snow", Monster());
		Assert.False(mm.snowParticleManager.activeSelf);
		Assert.Empty(Host.Errors);
	}

	// Job 27: hearts by health, left-hand swap, coin icon kept left of the coin text.
	[Fact]
	public void Job27_SmallParts()
	{
		Play p = new Play(Play.SkipTutorials);
		Transform icon = p.Object("moneyTxt").GetComponentInChildren<LeftTextAdjuster>().transform;
		p.Frame();
		// With 0 coins the icon sits at -1.1, compared to 3 decimal places.
		Assert.Equal(-1.1f, icon.localPosition.x, 3);
		SaveData.Coins = 100;
		p.Wait(0.1f);
		// At 100 coins the icon moves to -2.1, which keeps it left of the wider text.
		Assert.Equal(-2.1f, icon.localPosition.x, 3);
		LeftHandController lhc = p.Get<HUD>("hud").GetComponentInChildren<LeftHandController>();
		// The first right-hand item is shown and the first left-hand item is hidden by default.
		Assert.True(lhc.rightItems[0].activeSelf && !lhc.leftItems[0].activeSelf);
		p.Tap("startScreen.settingsBtn");
		p.Tap("settingsScreen.leftHandModeBtn");
		p.Tap("settingsScreen.backBtn");
		p.Tap("startScreen.characterBtn");
		p.Tap("characterSelect.backBtn");
		// After left-hand mode is set and the screens are left, the first left item shows and the
		// first right item is hidden.
		Assert.True(lhc.leftItems[0].activeSelf && !lhc.rightItems[0].activeSelf);
		p.Start();
		Assert.True(p.Shown("hud.gaugeLeft") && !p.Shown("hud.gauge"));
		HeartHolder hh = p.Get<HeartHolder>("hud.heartHolder");
		GameData.playerHealth = 3;
		p.Frame();
		Assert.Equal(new[] { "heart-red", "heart-red", "heart-red", "heart-white", "heart-white", "heart-white" },
			hh.hearts.Take(3).SelectMany(h => new[] { h.left.CurrentSprite, h.right.CurrentSprite }));
		Assert.False(hh.heartFlash.activeSelf);
		GameData.playerHealth = 1;
		p.Frame();
		// The heart flash is off at health 3 and turns on at health 1.
		Assert.True(hh.heartFlash.activeSelf);
		p.Tap("hud.killBtn");
		// Death turns the flash off and whitens the first half heart.
		Assert.False(hh.heartFlash.activeSelf);
		Assert.Equal("heart-white", hh.hearts[0].left.CurrentSprite);
		Assert.Empty(Host.Errors);
	}
}

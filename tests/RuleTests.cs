/*
 * Plays the scene through Play and checks game rules against the saved data, GameData's statics
 * and the UI that is shown. Each test builds a fresh Play, which points saved data at a new temp
 * folder, resets the statics and seeds Random with 7, so each test starts from the same state.
 * Tests then set statics or saved fields directly, run frames or click items, and assert on what
 * the components report. Several tests pin RetentionSaveData.Clock to a fixed time so that gift
 * cooldowns depend only on the test, and most end by asserting that Host.Errors is empty.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.Json;
using REUtility;
using UnityEngine;
using Xunit;

// The rules the jobs rest on, through the first commit's code as the scene joins it.
public class RuleTests
{
	/// <summary>
	/// The first three hatches must come from these ids; TryBuyAndTrial unlocks the first three of
	/// them before its panel checks.
	/// </summary>
	static readonly string[] FirstHatch = { "smashycitylizardgreen", "smashycitywolfblue", "smashycityaligatorgreen", "smashycityshrimp" };

	static bool[] Bars(Play p)
	{
		// The bars are read by their own activeSelf flags, in array order, so a bar counts as
		// shown whatever its parents' state.
		return p.Get<GameOver>("gameOver").slideInBars.Select(b => b.activeSelf).ToArray();
	}

	// Re-arms the egg and hatches it, returning the hatched id.
	static string Hatch(Play p)
	{
		HatchCharacterPanel c = p.Get<HatchCharacterPanel>("gameOver.characterPanel");
		// Because MyEnable runs before every click, the loops in HatchRules can hatch again and
		// again without closing the panel.
		c.MyEnable();
		Scene.Item("gameOver.characterPanel.touchArea").Click();
		// The id is read right after the click, with no frame between, so the click must set
		// previousMonster at once.
		return c.previousMonster.GetComponent<PlayerController>().purchaseReferenceName;
	}

	// Tile index floors for negative positions; tiles spawn and recycle at 300 units (jobs 1, 3).
	[Fact]
	public void TilesAroundMonster()
	{
		var p = new Play();
		Transform m = p.Player.transform;
		m.localPosition = new Vector3(-50, 0.1f, -250);
		// x -50 lands in tile -1 and x 399 in tile 1, so x floors by 300 instead of truncating
		// toward zero; z -0.5 already counts as -1.
		Assert.Equal(new TileLocation(-1, -2), p.game.GetUserTileLocation());
		m.localPosition = new Vector3(399, 0.1f, -0.5f);
		Assert.Equal(new TileLocation(1, -1), p.game.GetUserTileLocation());
		m.localPosition = new Vector3(-50, 0.1f, -50);
		// Only this frame makes the controller spawn and recycle tiles around the new position.
		p.Frame();
		var got = p.game.tiles.Select(t => t.location.x + "," + t.location.y).OrderBy(s => s).ToArray();
		// Both lists are sorted before comparing, since the order of p.game.tiles is not part of
		// the rule.
		var want = new[] { "0,0", "0,-1", "-1,0", "-1,-1", "-2,-1", "-1,-2", "-2,0", "0,-2" }.OrderBy(s => s).ToArray();
		Assert.Equal(want, got);
		foreach (Tile t in p.game.tiles)
		{
			// Each tile must sit exactly where GetLocationFromTilePos puts its location, so a
			// recycled tile has been moved and not left at its old place.
			Assert.Equal(p.game.GetLocationFromTilePos(t.location), t.transform.position);
			Assert.True(t.gameObject.activeSelf);
		}
		Assert.Empty(Host.Errors);
	}

	// A piece falls once and scores once; a rampage fells at any hit; missiles give no score (job 3, 4).
	[Fact]
	public void PieceFallsOnce()
	{
		var p = new Play(Play.SkipTutorials);
		p.Start();
		BuildingPiece[] pc = p.game.tiles.First(t => t.location == new TileLocation(1, 0)).buildingPieces;
		// All later checks are deltas from these baselines, not from zero.
		int s = GameData.score, r = GameData.rampageValue;
		float th = GameData.threatLevel;
		// The first 50 damage doesn't fell the piece and scores nothing; the second 50 fells it,
		// returns true, and adds 100 to both score and rampage meter.
		Assert.False(pc[0].Attack(50));
		Assert.Equal(s, GameData.score);
		Assert.True(pc[0].Attack(50));
		Assert.Equal(s + 100, GameData.score);
		Assert.Equal(r + 100, GameData.rampageValue);
		Assert.True(GameData.threatLevel > th);
		// A felled piece returns false, both in the same frame and after one, and the score stays
		// at s + 100.
		Assert.False(pc[0].Attack(100));
		p.Frame();
		Assert.False(pc[0].Attack(100));
		Assert.Equal(s + 100, GameData.score);
		// After Reset, 50 damage again doesn't fell the piece.
		pc[0].Reset();
		Assert.False(pc[0].Attack(50));
		GameData.inRampage = true;
		// In a rampage, a 1-damage hit fells pc[1] and scores 100, yet the rampage meter stays at
		// r + 100.
		Assert.True(pc[1].Attack(1));
		Assert.Equal(s + 200, GameData.score);
		Assert.Equal(r + 100, GameData.rampageValue);
		GameData.inRampage = false;
		// A missile turns off the piece's collider holder; a later attack neither fells it nor
		// scores.
		pc[2].AttackWithMissile();
		Assert.False(pc[2].boxColliderHolder.activeSelf);
		Assert.False(pc[2].Attack(100));
		Assert.Equal(s + 200, GameData.score);
	}

	// Civilians cap at 50 - 5*(int)threat, hostiles at 5*(int)threat in their threat range, helicopters above 5 (job 3).
	[Fact]
	public void VehicleCaps()
	{
		var p = new Play(Play.SkipTutorials);
		p.Start();
		VehicleManager vm = VehicleManager.Instance;
		// run clears all cars and then, for secs * 30 frames, pins threat and health again each
		// frame. It records the highest non-hostile, hostile and helicopter counts seen and checks
		// every hostile's threat range on every frame.
		Func<float, float, int[]> run = (threat, secs) => {
			vm.ClearAllCars();
			int[] max = new int[3];
			for (int i = 0; i < secs * 30; i++)
			{
				GameData.threatLevel = threat;
				GameData.playerHealth = 100;
				p.Frame();
				max[0] = Math.Max(max[0], vm.activeNonHostileVehicles.Count);
				max[1] = Math.Max(max[1], vm.activeHostileVehicles.Count);
				max[2] = Math.Max(max[2], vm.activeHelicopters.Count);
				Assert.All(vm.activeHostileVehicles, v => Assert.True(v.minThreatValue <= threat && threat < v.maxThreatValue));
			}
			return max;
		};
		Assert.Equal(0, run(5f, 1)[2]);
		int[] high = run(8.5f, 3);
		// At 8.5, (int)threat is 8, so civilians cap at 50 - 40 = 10; helicopters reach 4 within
		// 90 frames.
		Assert.Equal(10, high[0]);
		Assert.Equal(4, high[2]);
		Assert.True(high[1] > 0);
		int[] low = run(1.5f, 3.5f);
		// At 1.5, (int)threat is 1, so hostiles cap at 5 * 1 = 5 over 105 frames.
		Assert.Equal(5, low[1]);
		Assert.Equal(0, low[2]);
		Assert.Empty(Host.Errors);
	}

	// The rampage request is taken once and resets the meter; none is taken at zero health (job 4).
	[Fact]
	public void RampageRequest()
	{
		var p = new Play(Play.SkipTutorials);
		p.Start();
		HUD hud = p.Get<HUD>("hud");
		tk2dUIItem btn = Scene.Item("hud.rampageBtn");
		GameData.rampageValue = GameData.rampageLimit;
		p.Frame();
		// A click at a full meter stores a request; ShouldStartRampage takes it once and zeroes
		// the meter, so the second call returns false.
		btn.Click();
		Assert.True(hud.ShouldStartRampage());
		Assert.Equal(0, GameData.rampageValue);
		Assert.False(hud.ShouldStartRampage());
		// One below the limit, a click stores nothing.
		GameData.rampageValue = GameData.rampageLimit - 1;
		btn.Click();
		Assert.False(hud.ShouldStartRampage());
		GameData.rampageValue = GameData.rampageLimit;
		btn.Click();
		// A request stored at a full meter is still refused once health is 0.
		GameData.playerHealth = 0;
		Assert.False(hud.ShouldStartRampage());
	}

	// Bars by the player's progress; gift and character bars every third time (job 8).
	[Fact]
	public void GameOverBars()
	{
		var p = new Play(Play.SkipTutorials);
		p.Start();
		p.Die();
		Assert.Equal("gameOver", p.Current);
		// On a first game over, only the middle bar shows.
		Assert.Equal(new[] { false, true, false }, Bars(p));
		// After the first gift is received, the third bar shows as well.
		RetentionSaveData.RecievedFirstGift = true;
		p.menu.ShowGameOverMenu();
		Assert.Equal(new[] { false, true, true }, Bars(p));
		RetentionSaveData.RecievedFreeCharacter = true;
		// With 1000 s played, 5 plays and 150 coins, the first bar shows with its video panel.
		SaveData.GameTime = 1000;
		SaveData.TotalPlays = 5;
		SaveData.Coins = 150;
		p.menu.ShowGameOverMenu();
		Assert.Equal(new[] { true, true, true }, Bars(p));
		Assert.True(p.Shown("gameOver.videoPanel"));
		// ShowRate puts the rate panel in the first bar even with GameTime 0, and showing it sets
		// the flag back to false.
		GameData.ShowRate = true;
		SaveData.GameTime = 0;
		p.menu.ShowGameOverMenu();
		Assert.True(Bars(p)[0]);
		Assert.True(p.Shown("gameOver.ratePanel"));
		Assert.False(GameData.ShowRate);
		// Gift more than 20 s away and under 100 coins: bars 1 and 2 show on every third game over.
		SaveData.Coins = 0;
		DateTime now = DateTime.UtcNow;
		RetentionSaveData.Clock = () => now;
		RetentionSaveData.ClaimGift();
		// Zeroing both counters starts the every-third cycle at a known point: shown, hidden,
		// hidden, shown.
		GameData.ToShowMiddleBar = 0;
		GameData.ToShowBottomBar = 0;
		var seen = new List<string>();
		for (int i = 0; i < 4; i++)
		{
			p.menu.ShowGameOverMenu();
			seen.Add(Bars(p)[1] + "" + Bars(p)[2]);
		}
		Assert.Equal(new[] { "TrueTrue", "FalseFalse", "FalseFalse", "TrueTrue" }, seen);
		// A ready gift always shows; the character bar hides with every character owned.
		RetentionSaveData.Clock = () => now.AddDays(1);
		foreach (PlayerController c in p.game.GetCharacterPrefabs())
		{
			SaveData.UnlockCharacter(c.purchaseReferenceName);
		}
		p.menu.ShowGameOverMenu();
		Assert.Equal(new[] { true, false }, Bars(p).Skip(1).ToArray());
		Assert.Empty(Host.Errors);
	}

	// Try and buy panels by their cooldowns; a try starts three trial runs (jobs 8, 15, 16).
	[Fact]
	public void TryBuyAndTrial()
	{
		var p = new Play(Play.SkipTutorials);
		p.Start();
		GameObject tryP = p.Object("gameOver.tryCharacterPanel"), buyP = p.Object("gameOver.buyCharacterPanel");
		foreach (string id in FirstHatch.Take(3))
		{
			SaveData.UnlockCharacter(id);
		}
		// Ten plays, 1000 s, no coins and a gift just claimed let the try panel show first; it
		// stores the play count in LastTryPanelPlays.
		SaveData.TotalPlays = 10;
		SaveData.GameTime = 1000;
		SaveData.Coins = 0;
		DateTime now = DateTime.UtcNow;
		RetentionSaveData.Clock = () => now;
		RetentionSaveData.ClaimGift();
		p.menu.ShowGameOverMenu();
		Assert.True(tryP.activeSelf);
		Assert.False(buyP.activeSelf);
		Assert.Equal(10, SaveData.LastTryPanelPlays);
		// On the next game over the try panel waits out its cooldown, so the buy panel takes its
		// turn; the third game over shows neither.
		p.menu.ShowGameOverMenu();
		Assert.False(tryP.activeSelf);
		Assert.True(buyP.activeSelf);
		Assert.Equal(10, SaveData.LastBuyPanelPlays);
		p.menu.ShowGameOverMenu();
		Assert.False(tryP.activeSelf || buyP.activeSelf);
		// Not while a gift is ready or with 100 coins.
		SaveData.LastTryPanelPlays = SaveData.LastBuyPanelPlays = 0;
		SaveData.LastTryTime = SaveData.LastBuyTime = 0;
		RetentionSaveData.Clock = () => now.AddDays(1);
		p.menu.ShowGameOverMenu();
		Assert.False(tryP.activeSelf || buyP.activeSelf);
		RetentionSaveData.Clock = () => now;
		SaveData.Coins = 100;
		p.menu.ShowGameOverMenu();
		Assert.False(tryP.activeSelf || buyP.activeSelf);
		SaveData.Coins = 0;
		p.menu.ShowGameOverMenu();
		Assert.True(tryP.activeSelf);
		p.Frame();
		// Tapping try1 goes back to the start screen with a trial character that isn't owned.
		p.Tap("gameOver.tryCharacterPanel.try1");
		Assert.Equal("startScreen", p.Current);
		string trial = GameData.TrialCharacter;
		Assert.False(SaveData.CharacterUnlocked(trial));
		// Each of the three trial runs plays the trial character and shows the buy panel at its
		// game over; InTrial turns false on the third.
		for (int run = 1; run <= 3; run++)
		{
			Assert.True(GameData.InTrial);
			Assert.Equal(trial, p.Player.purchaseReferenceName);
			p.Start();
			p.menu.ShowGameOverMenu();
			Assert.True(buyP.activeSelf);
			Assert.Equal(run < 3, GameData.InTrial);
			if (GameData.InTrial)
			{
				Assert.Equal(trial, GameData.TrialCharacter);
			}
			p.menu.RestartGame();
			p.Frame();
		}
		// After the trial, the player is the saved current character again.
		Assert.Equal(SaveData.CurrentCharacter, p.Player.purchaseReferenceName);
		Assert.Empty(Host.Errors);
	}

	// Gift amounts by gift number: first 100..119, third 89, past the eighth the last range (job 13).
	[Fact]
	public void GiftAmounts()
	{
		var p = new Play();
		GiftPanel g = p.Get<GiftPanel>("gameOver.giftPanel");
		// draw sets GiftCount before each of its 600 draws, so all of them use the same gift
		// number, and it checks that AnimateAmount raises the count by one.
		Func<int, List<int>> draw = count => {
			var got = new List<int>();
			for (int i = 0; i < 600; i++)
			{
				SaveData.GiftCount = count;
				got.Add(g.AnimateAmount());
				Assert.Equal(count + 1, SaveData.GiftCount);
			}
			return got;
		};
		var first = draw(0);
		Assert.Equal(new[] { 100, 119 }, new[] { first.Min(), first.Max() });
		// The panel's text shows the last amount drawn.
		Assert.Equal("You Earned " + first.Last() + " Coins", g.text.text);
		Assert.Equal(new[] { 89 }, draw(2).Distinct());
		var late = draw(8);
		Assert.Equal(new[] { 70, 119 }, new[] { late.Min(), late.Max() });
	}

	// First three hatches from the four named ids; then new characters only, never an unhatchable one;
	// the egg opens only from a shown button (job 14).
	[Fact]
	public void HatchRules()
	{
		var p = new Play(Play.SkipTutorials);
		SaveData.Coins = 100;
		p.Start();
		p.Die();
		p.Tap("gameOver.characterBtn");
		HatchCharacterPanel c = p.Get<HatchCharacterPanel>("gameOver.characterPanel");
		// An id that starts with "unlocked" never counts as hatchable, whatever its prefab says.
		Func<string, bool> hatchable = id => !id.StartsWith("unlocked") && p.game.GetCharacterPrefabForId(id).hatchable;
		// Reseeding gives the 40 rounds the same sequence of draws on every run of the test.
		UnityEngine.Random.InitState(11);
		for (int round = 0; round < 40; round++)
		{
			// Each round wipes prefs and reloads saved data, so the first-three rule is checked
			// from nothing owned, 40 times.
			PlayerPrefs.DeleteAll();
			SaveData.Reload();
			for (int k = 0; k < 7; k++)
			{
				string id = Hatch(p);
				Assert.True(k >= 3 || FirstHatch.Contains(id), id);
				Assert.True(hatchable(id), id);
				// tryAgainTxt stays off, and the count of unlocked characters rises by one with
				// each of the seven hatches.
				Assert.False(c.tryAgainTxt.activeSelf, id);
				Assert.Equal(k + 1, SaveData.CharactersUnlocked);
			}
		}
		HashSet<string> hatched = new HashSet<string>();
		// In 300 more hatches, with characters by now owned, every result must still be hatchable.
		for (int i = 0; i < 300; i++)
		{
			string id = Hatch(p);
			Assert.True(hatchable(id), id);
			hatched.Add(id);
		}
		// The weight-1 UFO, the last hatchable entry, comes out too.
		Assert.Contains("smashycityufo", hatched);
		// Opened under 200 coins, the egg pushed the character bar off the screen: its button takes no tap.
		p.Wait(1.1f);
		p.Tap("gameOver.characterPanel.backBtn");
		p.Tap("gameOver.characterBtn");
		Assert.False(p.Shown("gameOver.characterPanel"));
		Assert.Empty(Host.Errors);
	}

	// First gift at once, then the wait by gift count; ready at <= 0 s (jobs 8, 13).
	[Fact]
	public void GiftClock()
	{
		new Play();
		// With the clock fixed and nothing claimed yet, the first gift is ready at once.
		DateTime t = new DateTime(2024, 1, 1, 12, 0, 0, DateTimeKind.Utc);
		RetentionSaveData.Clock = () => t;
		Assert.True(RetentionSaveData.IsGiftReady());
		Assert.True(RetentionSaveData.GetTimeToNextGift() <= 0);
		Assert.False(RetentionSaveData.RecievedFirstGift);
		int[] w = RetentionSaveData.GiftWaitMinutes;
		// The wait after a claim is picked by GiftCount: count 1 waits w[0] minutes and count 2
		// waits w[1] minutes.
		SaveData.GiftCount = 1;
		RetentionSaveData.ClaimGift();
		Assert.True(RetentionSaveData.RecievedFirstGift);
		Assert.Equal(w[0] * 60f, RetentionSaveData.GetTimeToNextGift(), 1f);
		Assert.Equal(t.AddMinutes(w[0]), RetentionSaveData.GetNextGiftTime().ToUniversalTime());
		// One second before w[0] minutes have passed the gift isn't ready; at exactly w[0] minutes
		// it is, and the time left is at most 0.
		t = t.AddMinutes(w[0]).AddSeconds(-1);
		Assert.False(RetentionSaveData.IsGiftReady());
		t = t.AddSeconds(1);
		Assert.True(RetentionSaveData.IsGiftReady());
		Assert.True(RetentionSaveData.GetTimeToNextGift() <= 0);
		SaveData.GiftCount = 2;
		RetentionSaveData.ClaimGift();
		Assert.Equal(w[1] * 60f, RetentionSaveData.GetTimeToNextGift(), 1f);
		Assert.True(w[1] > w[0]);
		// A count past the end of the table uses its last wait.
		SaveData.GiftCount = 50;
		RetentionSaveData.ClaimGift();
		Assert.Equal(w[w.Length - 1] * 60f, RetentionSaveData.GetTimeToNextGift(), 1f);
	}

	// OneRun totals reset between runs, saved ones add up; an unlock is reported once (jobs 7, 28).
	[Fact]
	public void AchievementGoals()
	{
		var p = new Play();
		AVAchievementManager m = AVAchievementManager.Instance;
		// one is the one-run goal of 5e6 points; saved is the first points goal whose progress is
		// kept across runs.
		AVAchievementID one = AVAppConstants.AchievementsArray.First(a => a.OneRun && a.Type == AVAchievementID.AchievementType.GetPoints && a.Goal == 5e6f);
		AVAchievementID saved = AVAppConstants.AchievementsArray.First(a => !a.OneRun && a.Type == AVAchievementID.AchievementType.GetPoints);
		// lines counts lines of Play's captured console output that start with "[games]", the form
		// an unlock report takes.
		Func<int> lines = () => p.output.ToString().Split('\n').Count(l => l.StartsWith("[games]"));
		var get = AVAchievementID.AchievementType.GetPoints;
		// After two runs of 3e6 each, the one-run total is back to 3e6 while the saved total is
		// 6e6, and nothing is reported.
		m.ResetOneRunAchievements();
		m.AddProgressToAchievements(get, 3e6f);
		m.ResetOneRunAchievements();
		m.AddProgressToAchievements(get, 3e6f);
		Assert.False(m.IsUnlocked(one));
		Assert.Equal(3e6f, m.GetProgress(one));
		Assert.Equal(6e6f, m.GetProgress(saved));
		Assert.Equal(0, lines());
		// Another 2e6 brings the run to 5e6 and unlocks one; more progress and a later 5e6 run add
		// no second report.
		m.AddProgressToAchievements(get, 2e6f);
		Assert.True(m.IsUnlocked(one));
		m.AddProgressToAchievements(get, 1e6f);
		m.ResetOneRunAchievements();
		m.AddProgressToAchievements(get, 5e6f);
		Assert.Equal(1, lines());
		// The single report names the one-run achievement.
		Assert.Contains(one.Name, p.output.ToString().Split('\n').First(l => l.StartsWith("[games]")));
	}

	// Saved data comes back in a new process, and the scene uses it (job 29).
	[Fact]
	public void SavedAcrossRestart()
	{
		var p = new Play();
		DateTime t = DateTime.UtcNow;
		RetentionSaveData.Clock = () => t;
		SaveData.Coins = 123;
		SaveData.GameTime = 45.5f;
		// GameTime is written through SaveGameTime before the restart.
		SaveData.SaveGameTime();
		SaveData.BestScore = 5000;
		SaveData.LeftHand = true;
		SaveData.HighQuality = false;
		SaveData.RampageTutorial = true;
		SaveData.UnlockCharacter("smashycitygolem");
		SaveData.CurrentCharacter = "smashycitygolem";
		SaveData.GiftCount = 1;
		RetentionSaveData.ClaimGift();
		AVAchievementManager.Instance.AddProgressToAchievements(AVAchievementID.AchievementType.SmashTanks, 3);
		p.Restart();
		Assert.Equal(123, SaveData.Coins);
		Assert.Equal(45.5f, SaveData.GameTime);
		Assert.Equal(5000, SaveData.BestScore);
		Assert.True(SaveData.LeftHand);
		Assert.False(SaveData.HighQuality);
		Assert.True(SaveData.RampageTutorial);
		// Only the tutorial flag that was set comes back set.
		Assert.False(SaveData.DestroyBuildingTutorial);
		Assert.True(SaveData.CharacterUnlocked("smashycitygolem"));
		Assert.Equal(1, SaveData.CharactersUnlocked);
		// The rebuilt scene spawns the saved current character.
		Assert.Equal("smashycitygolem", p.Player.purchaseReferenceName);
		Assert.True(RetentionSaveData.RecievedFirstGift);
		// The clock is still t, so the gift claimed before the restart isn't ready.
		Assert.False(RetentionSaveData.IsGiftReady());
		AVAchievementID tanks = AVAppConstants.AchievementsArray.First(a => a.Type == AVAchievementID.AchievementType.SmashTanks);
		Assert.Equal(3f, AVAchievementManager.Instance.GetProgress(tanks));
	}

	// Numbers in the invariant culture and escaped strings, so the export stays valid JSON (job 25).
	[Fact]
	public void JsonInvariantAndEscaped()
	{
		var p = new Play();
		CultureInfo old = CultureInfo.CurrentCulture;
		try
		{
			// German culture writes 1.5 as "1,5", so these checks fail if numbers are formatted
			// with the current culture.
			CultureInfo.CurrentCulture = new CultureInfo("de-DE");
			var sb = new StringBuilder();
			JSONParsing.AppendKeyValueJSONPair("f", 1.5f, sb);
			Assert.Equal("\"f\":1.5", sb.ToString());
			sb.Clear();
			JSONParsing.AppendKeyValueJSONPair("i", -1234567, sb);
			Assert.Equal("\"i\":-1234567", sb.ToString());
			BuildingPiece piece = p.game.tiles[0].buildingPieces[0];
			// A quote, a backslash, a newline and a tab all need escaping in JSON; parsing must
			// give the name back unchanged.
			string name = "say \"hi\"\\ \n\t";
			piece.name = name;
			piece.transform.localPosition = new Vector3(1.5f, 0.25f, -3.75f);
			string json = (string)piece.GetJson();
			Assert.Contains("\"X\":1.5", json);
			JsonElement e = JsonDocument.Parse(json).RootElement;
			Assert.Equal(name, e.GetProperty("Name").GetString());
			Assert.Equal(-3.75, e.GetProperty("Z").GetDouble());
		}
		finally
		{
			// Restoring the culture in finally keeps a failed assert from leaving German culture
			// in place for later tests.
			CultureInfo.CurrentCulture = old;
		}
	}
}

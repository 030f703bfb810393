/*
 * Plays whole runs through the Player to check power-ups (dino mode, megabombs, life-ups), pause
 * and resume, game over with shop and retry, mission rewards, and tutorial tips. Each test starts
 * a game on its own temporary saved-data file, places pooled elements ahead of the runner with
 * helpers imported from Runner, and sets statics such as SPECIAL_MODE_PROB or generationEnabled to
 * force a case. Results are read from the printed runner line, texts and energy bar, from live
 * statics, and from the saved file after the game ends or quits.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;
using static Runner;

// Power-ups, pause, retry, missions and tutorial tips, driven through the example's player
public class PowerTests
{
	/// <summary>
	/// Only first_launch and need_coins are written by default; tests that do not pass "howToOn=0"
	/// get the tutorial tips.
	/// </summary>
	static string Prefs(params string[] saved)
	{
		string prefs = Path.GetTempFileName();
		File.WriteAllLines(prefs, new[] { "first_launch=1", "need_coins=2" }.Concat(saved));
		return prefs;
	}

	static Player Run(string prefs) => RunTests.Begin("android", prefs);

	static Player Quiet(string prefs) => Run(prefs).Quiet();

	// An enemy that runs into the runner where it is
	static void Kill() => Pooled<EnemyHandler>("Caveman01").InitElement(Ahead(30, PlayerHandler.objectTransform.position.x));

	/// <summary>
	/// Returns the rest of the "runner:" line, or "" when none is printed.
	/// </summary>
	static string Runner(string screen) => Regex.Match(screen, "runner: (.*)\n").Groups[1].Value;
	/// <summary>
	/// int.Parse throws when the energy bar is not printed, so this is called only while it shows.
	/// </summary>
	static int Energy(string screen) => int.Parse(Regex.Match(screen, "energyBarForeground\\((\\d+)%\\)").Groups[1].Value);
	/// <summary>
	/// Every given value must be a whole line of the saved file; other lines may be there too.
	/// </summary>
	static void AssertSaved(string prefs, params string[] values) => Assert.Subset(File.ReadAllLines(prefs).ToHashSet(), values.ToHashSet());

	[Fact]
	public void AGirlOffersDinoModeWhichTurnsTheRunnerIntoADinosaurThatCrushesWhatItMeetsUntilItsEnergyIsSpent()
	{
		Player game = Quiet(Prefs("howToOn=0"));
		// Set before the girl is placed 20 ahead; her offer buttons are read 1.5 s later.
		LevelsConfigurator.SPECIAL_MODE_PROB = 100;
		Pooled<BonusHandler>("Girl01").InitElement(Ahead(20), Vector3.zero);
		string offer = game.Run("wait 1.5", "look");
		Assert.Contains("buttonInvincibilityInGame", offer);
		Assert.Equal("Lv.0", Text(offer, "textInvincibilityCount"));

		string dino = game.Run("press buttonInvincibilityInGame", "wait 0.5", "look");
		// form is whichever dinosaur name the runner line holds, and "" if none, which the next
		// check rejects.
		string form = Regex.Match(Runner(dino), "TRex|Triceratops|Ptero").Value;
		Assert.NotEqual("", form);
		Assert.Contains("buttonActionJump", dino);
		Assert.DoesNotContain("buttonActionShoot", dino);
		// A rock 20 ahead and a caveman 40 ahead must both be DEAD within 2 s, while the runner
		// stays in the same form.
		ElementHandler rock = Pooled<ElementHandler>("SmallRock");
		rock.InitElement(Ahead(20));
		EnemyHandler caveman = Pooled<EnemyHandler>("Caveman01");
		caveman.InitElement(Ahead(40));
		string later = game.Run("wait 2", "look");
		Assert.Equal(ElementHandler.DEAD, rock.state);
		Assert.Equal(EnemyHandler.DEAD, caveman.state);
		Assert.Contains(form, Runner(later));
		// Energy must stay at least 1 and drop by 30 or more in those 2 s: from 100 it must be at
		// most 70.
		Assert.InRange(Energy(later), 1, Energy(dino) - 30);

		// Four seconds on, the runner is back to normal with an invincibility field, the shoot
		// button replaces jump, and the energy bar is gone. The field itself goes within 3 more
		// seconds.
		string back = game.Run("wait 4", "look");
		Assert.Equal("middle lane, height 0.0, jungle day, level 1, generator off, InvincibilityField, eaten 1", Runner(back));
		Assert.Contains("buttonActionShoot", back);
		Assert.DoesNotContain("buttonActionJump", back);
		Assert.DoesNotContain("energyBar", back);
		Assert.DoesNotContain("InvincibilityField", game.Run("wait 3", "look"));
	}

	[Fact]
	public void AMegabombLaunchesFiveMeteorsOneASecondWhoseExplosionsBlastEnemiesAndOneMegabombIsUsedAndSaved()
	{
		string prefs = Prefs("howToOn=0", "megabombCount=2");
		Player game = Quiet(prefs);
		LevelsConfigurator.SPECIAL_MODE_PROB = 100;
		Pooled<BonusHandler>("Girl01").InitElement(Ahead(20), Vector3.zero);
		string offer = game.Run("wait 1.5", "look");
		Assert.Contains("buttonMegabombInGame", offer);
		Assert.Equal("x2", Text(offer, "textMegabombCount"));

		// Three cavemen 150 ahead, one at each of x = 3.5, 0 and -3.5.
		foreach (float x in new[] { 3.5f, 0, -3.5f }) Pooled<EnemyHandler>("Caveman01").InitElement(Ahead(150, x));
		MeteorHandler[] meteors = Host.SceneObjects.Select(g => g.GetComponent<MeteorHandler>()).Where(m => m != null).ToArray();
		var launched = new List<float>();
		// 180 frames of about 1/30 s, roughly 6 s. A launch is the frame where a meteor goes from
		// free to in use, timed with Time.time; frame 0 is the button press itself.
		for (int frame = 0; frame < 180; frame++)
		{
			bool[] free = meteors.Select(m => m.isFree).ToArray();
			game.Run(frame == 0 ? "press buttonMegabombInGame" : "wait 0.0333");
			launched.AddRange(meteors.Where((m, i) => free[i] && !m.isFree).Select(m => Time.time));
		}
		Assert.Equal(5, launched.Count);
		// Five launches, each 0.95 to 1.1 s after the one before.
		Assert.All(launched.Zip(launched.Skip(1), (a, b) => b - a), gap => Assert.InRange(gap, 0.95f, 1.1f));
		// All three cavemen count as blasted, none as killed, and the stock drops from 2 to 1.
		Assert.Equal(new[] { 3, 0 }, new[] { ScoreHandler.enemiesBlastedCount, ScoreHandler.enemiesKilledCount });
		Assert.Contains("blasted 3", Runner(game.Run("look")));
		Assert.Equal(1, LoopHandler.megabombCount);

		// Ending the run writes the reduced count to the saved file.
		Kill();
		Assert.Contains("-- GAMEOVER", game.Run("wait 5", "look"));
		AssertSaved(prefs, "megabombCount=1");
	}

	[Fact]
	public void ALifeUpUsedAtTheStartShowsTheArmorAndRevivesTheRunnerOnceWithAShortInvincibility()
	{
		string prefs = Prefs("howToOn=0", "lifeCount=2");
		Player game = Run(prefs);
		string offer = game.Run("wait 3", "look");
		Assert.Equal("x2", Text(offer, "textLifeUpCount"));
		// Using a life-up hides its button, shows Armor on the runner and takes the count from 2
		// to 1.
		string armored = game.Run("press buttonLifeUpInGame", "wait 0.5", "look");
		Assert.DoesNotContain("buttonLifeUpInGame", armored);
		Assert.EndsWith(", Armor", Runner(armored));
		Assert.Equal(1, LoopHandler.lifeCount);

		game.Run("wait 5");
		// Generation is switched off so no spawned element meets the runner before the placed
		// enemy does.
		ElementsGenerator.generationEnabled = false;
		game.Run("wait 3");
		Transform fallen = PlayerHandler.objectTransform;
		Kill();
		string revived = game.Run("wait 2", "look");
		// Unity's == treats a destroyed Transform as null, so the fallen runner must be destroyed
		// while a live one runs on.
		Assert.True(fallen == null && PlayerHandler.state == PlayerHandler.LIVE, "the runner that fell is gone and a new one runs");
		Assert.Contains("-- PLAY", revived);
		Assert.EndsWith(", InvincibilityField", Runner(revived));
		Assert.DoesNotContain("Armor", revived);
		Assert.DoesNotContain("InvincibilityField", game.Run("wait 3", "look"));

		// The second hit, with no armor left, ends the run, and lifeCount=1 is saved.
		Kill();
		Assert.Contains("-- GAMEOVER", game.Run("wait 5", "look"));
		AssertSaved(prefs, "lifeCount=1");
	}

	[Fact]
	public void ThePauseButtonBackAndTheAppGoingToTheBackgroundPauseTheRunResumeGoesOnAndMenuAbandonsIt()
	{
		string prefs = Prefs("howToOn=0", "availableCoins=100");
		Player game = Quiet(prefs);
		Pooled<BonusHandler>("Coin05").InitElement(Ahead(20), Vector3.zero);
		game.Run("wait 2");
		// Three ways to pause: the button, the Escape key, and the app going to the background and
		// back. Each is followed by 2 s and a look.
		foreach (string[] pause in new[] { new[] { "press buttonPause" }, new[] { "key escape" }, new[] { "pause", "wait 0.1", "resume" } })
		{
			string paused = game.Run(pause.Concat(new[] { "wait 2", "look" }).ToArray());
			Assert.Contains("-- PAUSE", paused);
			Assert.Equal("Paused", Text(paused, "textPause"));
			Assert.Contains("buttons: buttonMenu01 buttonResume01", paused);
			Assert.Contains("music: none", paused);
			// Distance and the runner's z are taken while paused and must not change over 2 s.
			int metres = StageHandler.distTraveled;
			float z = PlayerHandler.objectTransform.position.z;
			game.Run("wait 2");
			Assert.Equal((metres, z), (StageHandler.distTraveled, PlayerHandler.objectTransform.position.z));

			// The Escape pause is resumed with Escape; the others use the resume button.
			string resumed = game.Run(pause[0] == "key escape" ? "key escape" : "press buttonResume01", "wait 2", "look");
			Assert.Contains("-- PLAY", resumed);
			// Two seconds of play after resuming must add between 10 and 50 metres.
			Assert.InRange(Metres(resumed) - metres, 10, 50);
		}
		// Only the placed Coin05 is picked up, across all three pauses.
		Assert.Equal(5, ScoreHandler.coinsCollectedCount);
		// Leaving for the menu abandons the run, so availableCoins and the saved file keep 100,
		// not 100 plus the run's coins.
		Assert.Contains("-- MAIN", game.Run("press buttonPause", "wait 2", "press buttonMenu01", "wait 4", "look"));
		Assert.Equal(100, LoopHandler.availableCoins);
		AssertSaved(prefs, "availableCoins=100");
	}

	[Fact]
	public void GameOverOpensTheShopAndComesBackThenRetryStartsAFreshRun()
	{
		Player game = Quiet(Prefs("howToOn=0", "availableCoins=300"));
		Kill();
		string over = game.Run("wait 5", "look");
		Assert.Contains("-- GAMEOVER", over);
		string shop = game.Run("press buttonShop02", "wait 2", "look");
		Assert.Contains("-- SHOP_ITEMS", shop);
		Assert.Equal("300", Text(shop, "textCoinsAvailable02"));
		Assert.Contains("buttonItemPurchase01", shop);
		string back = game.Run("press buttonBack03", "wait 2", "look");
		Assert.Contains("-- GAMEOVER", back);
		// The playtime stat must be the same before and after the trip to the shop.
		Assert.Equal(Text(over, "textStatBonusPlaytime"), Text(back, "textStatBonusPlaytime"));
		Assert.Contains("buttons: buttonMenu02 buttonRetry buttonShop02", back);

		// Retry starts again from 0 m with Get Ready, the life-up offer and no coins; the element
		// generator is on by 9 s in.
		string fresh = game.Run("press buttonRetry", "wait 5", "look");
		Assert.Contains("-- PLAY", fresh);
		Assert.Equal("0m", Text(fresh, "textPlayScore"));
		Assert.Equal("Get Ready!", Text(fresh, "textGetReady"));
		Assert.Contains("buttonLifeUpInGame", fresh);
		Assert.Equal(PlayerHandler.LIVE, PlayerHandler.state);
		Assert.Equal(0, ScoreHandler.coinsCollectedCount);
		Assert.Contains("generator on", game.Run("wait 9", "look"));
	}

	[Fact]
	public void TheHudShowsTheFirstOpenMissionAndOnceItIsDoneGameOverShowsItsRewardBanksAndSavesItAndTheNextRunShowsTheNext()
	{
		string prefs = Prefs("howToOn=0");
		Player game = Run(prefs);
		Assert.Equal("01: Save 2 Girls!", Text(game.Run("wait 3", "look"), "textCurrentMission"));
		// the girls come from the huts the runner breaks with its axes on the way
		game.Run("wait 7");
		// Up to 900 steps of 0.1 s, shooting, until two girls are saved.
		for (int i = 0; i < 900 && ScoreHandler.savedGirlsCount < 2; i++) game.Play(0.1f, shoot: true);
		Assert.Equal(2, ScoreHandler.savedGirlsCount);
		Kill();
		string done = game.Run("wait 5", "look");
		Assert.Contains("-- MISSIONS", done);
		Assert.Equal("Mission Complete!", Text(done, "textMissions"));
		Assert.Equal("01: Save 2 Girls!", Text(done, "textCurrentMission02"));
		Assert.Equal("Mission 01", Text(done, "textMissionInfoMsg"));
		Assert.Equal("+50", Text(done, "textMissionCoinsCount"));
		int coins = ScoreHandler.coinsCollectedCount;
		// The coins collected must come to at least 60 and equal the coins now available, all of
		// which are saved along with mission 0 done and mission 1 open.
		Assert.True(coins >= 50 + 2 * 5);
		Assert.Equal(coins, LoopHandler.availableCoins);
		AssertSaved(prefs, "availableCoins=" + coins, "missionsGlobalStatus-0=1", "missionsGlobalStatus-1=0");

		string over = game.Run("press buttonResume03", "wait 3", "look");
		Assert.Contains("-- GAMEOVER", over);
		// Game over then prints the same total, with a leading ": +".
		Assert.Equal(": +" + coins + " coins", Text(over, "textStatCoinsCollected"));
		game.Run("press buttonRetry");
		// After Retry, the second mission must show in the HUD within twenty looks 0.5 s apart.
		Assert.Contains("02: Run for 500m!", Enumerable.Range(0, 20).Select(_ => Text(game.Run("wait 0.5", "look"), "textCurrentMission")));
	}

	[Fact]
	public void TheFirstRunPausesOnEachOfTheTwelveTipsUntilResumeThenTipsAreSavedAsSeenAndTurnedOff()
	{
		string prefs = Prefs();
		Player game = Run(prefs);
		string first = game.Run("wait 12", "look");
		// For each tip: it is the only thing shown over bgBlack, Resume is the only button, and
		// distance stays put for a second until Resume is pressed.
		for (int tip = 0; tip < LoopHandler.HOW_TO_COUNT; tip++)
		{
			string card = tip == 0 ? first : game.Run("wait 0.5", "look");
			Assert.Contains("-- PLAY", card);
			Assert.Matches("shown: bgBlack howTo" + tip + "[ \n]", card);
			Assert.Contains("buttons: buttonResume02\n", card);
			int metres = StageHandler.distTraveled;
			game.Run("wait 1");
			Assert.Equal(metres, StageHandler.distTraveled);
			game.Run("press buttonResume02");
		}
		string running = game.Run("wait 2", "look");
		Assert.DoesNotContain("howTo", running);
		Assert.Contains("buttons: buttonPause buttonActionJump buttonActionShoot", running);
		Assert.Equal(0, LoopHandler.enableHowToPlay);
		game.Run("quit");
		// After the last tip, every tip is saved with show=2 and tips are turned off, so a
		// relaunch shows none.
		AssertSaved(prefs, Enumerable.Range(0, LoopHandler.HOW_TO_COUNT).Select(i => "howTo" + i + "-show=2").Append("howToOn=0").ToArray());

		game = Run(prefs);
		Assert.DoesNotContain("howTo", game.Run("wait 12", "look"));
	}

	// The rules these plays rest on

	[Fact]
	public void DinoModeLastsLongerByTheShopLevelAndTheOffersNeedLifeUpsOrMegabombsLeft()
	{
		// Saved invincibility level 6 prints as "Lv.5", just as the default printed "Lv.0". With
		// no life-ups or megabombs left, neither offer appears.
		Player game = Run(Prefs("howToOn=0", "invincibilityDurationLevel=6", "megabombCount=0", "lifeCount=0"));
		Assert.DoesNotContain("buttonLifeUpInGame", game.Run("wait 3", "look"));
		game.Run("wait 5");
		ElementsGenerator.generationEnabled = false;
		game.Run("wait 3");
		LevelsConfigurator.SPECIAL_MODE_PROB = 100;
		Pooled<BonusHandler>("Girl01").InitElement(Ahead(20), Vector3.zero);
		string offer = game.Run("wait 1.5", "look");
		Assert.Equal("Lv.5", Text(offer, "textInvincibilityCount"));
		Assert.DoesNotContain("buttonMegabombInGame", offer);
		string dino = game.Run("press buttonInvincibilityInGame", "wait 10", "look");
		Assert.Matches("TRex|Triceratops|Ptero", Runner(dino));
		// With level 6, after 10 s of dino mode the energy is still 15–35, and 4 s later the
		// runner has an invincibility field.
		Assert.InRange(Energy(dino), 15, 35);
		Assert.Contains("InvincibilityField", Runner(game.Run("wait 4", "look")));
	}

	[Fact]
	public void TipsLeftUnseenWhenTheAppQuitComeBackAtTheNextLaunchAndTheSeenOnesDoNot()
	{
		string prefs = Prefs();
		Player game = Run(prefs);
		// Two tips are closed, so the third, howTo2, is showing when the app quits.
		game.Run("wait 12", "press buttonResume02", "wait 0.5", "press buttonResume02", "wait 0.5");
		Assert.Contains("shown: bgBlack howTo2\n", game.Run("look"));
		game.Run("quit");
		// Closed tips are saved with show=2 and unseen ones with show=1; at the next launch the
		// run starts at howTo2.
		AssertSaved(prefs, "howTo1-show=2", "howTo2-show=1", "howTo11-show=1");

		game = Run(prefs);
		Assert.Contains("shown: bgBlack howTo2\n", game.Run("wait 12", "look"));
	}

	[Fact]
	public void WithAllFortyMissionsDoneTheHudShowsNoneAndTheFifthDoneInARunUnlocksAdvanced()
	{
		Player game = Run(Prefs(new[] { "howToOn=0" }.Concat(Enumerable.Range(0, 40).Select(i => "missionsGlobalStatus-" + i + "=1")).ToArray()));
		// With all forty missions done, the mission frame must be absent from each of twenty looks
		// 0.5 s apart.
		for (int i = 0; i < 20; i++) Assert.DoesNotContain("eMissionFrameInGame", game.Run("wait 0.5", "look"));

		// Four missions are done, so Advanced is refused first, and a Beginner run is played
		// instead.
		string prefs = Prefs(new[] { "howToOn=0" }.Concat(Enumerable.Range(0, 4).Select(i => "missionsGlobalStatus-" + i + "=1")).ToArray());
		game = Fresh.Start("android", prefs);
		Assert.Contains("alert: Advanced Mode", game.Run("wait 9", "press buttonGPlusClose", "wait 2", "press buttonStart", "wait 1", "press buttonRunAdvanced", "look"));
		game.Run("answer Ok", "press buttonRunBeginner", "wait 10");
		// Generation is switched off again before every 1 s wait until 1000 m are run.
		while (StageHandler.distTraveled < 1000)
		{
			ElementsGenerator.generationEnabled = false;
			game.Run("wait 1");
		}
		Kill();
		string done = game.Run("wait 5", "look");
		// The fifth mission, the 1000 m run, is completed for 90 coins, and on the way back
		// through the menu Advanced now starts a run.
		Assert.Equal("05: Run for 1000m!", Text(done, "textCurrentMission02"));
		Assert.Equal("+90", Text(done, "textMissionCoinsCount"));
		game.Run("press buttonResume03", "wait 3", "press buttonMenu02", "wait 6", "press buttonStart", "wait 1", "press buttonRunAdvanced", "wait 2");
		Assert.Equal(StageHandler.ADVANCED_MODE, StageHandler.stageMode);
		Assert.Contains("-- PLAY", game.Run("look"));
	}
}

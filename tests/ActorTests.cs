/*
 * Tests that drive a run through a Player from RunTests.Run, Quiet or Fresh.Start. Each test
 * advances it with script commands to game.Run ("wait", "look", "press", "hold") or with game.Play
 * steps, and reads the results from the game's static fields, from Host.SceneObjects and from
 * named texts on a "look" screen through Text. The tests that set up a scene take pooled prefabs
 * with Pooled and place them with InitElement at positions given by Ahead, then wait and check
 * what happened. Game state is kept in static fields, so each test builds its own run before it
 * reads any of them.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;
using static Runner;

// A run under way: shooting, enemies, obstacles, pick-ups, death and game over
public class ActorTests
{
	// A run under way on the first level, with the generator stopped so that only what a test places comes
	static Player Quiet(string platform = "android", params string[] saved) => RunTests.Run(platform, saved).Quiet();

	[Fact]
	public void HoldingShootThrowsAxesThatKillAnEnemyWhichScoresFliesOffAsARagdollAndShowsKillsAndPoints()
	{
		Player game = RunTests.Run("android");
		game.Run("wait 10");
		// At most 600 steps of 0.1, so 60 seconds of play, stopping at the first kill that
		// ScoreHandler counts.
		for (int step = 0; step < 600 && ScoreHandler.enemiesKilledCount == 0; step++) game.Play(0.1f, true);
		string killed = game.Run("wait 0.1", "look");
		Assert.Equal("Kills x1", Text(killed, "textEnemyCount"));
		Assert.Equal("+" + EnemyHandler.LATEST_ENEMY_SCORE + "pts", Text(killed, "textEnemyScore"));
		// The text reads like "x075", so Substring(1) drops the leading "x"; a count under 30
		// means at least one shot was spent.
		Assert.True(int.Parse(Text(killed, "textShootLeft").Substring(1)) < 30);
		Assert.Contains("eCurrentWpn(RockAxe)", killed);
		// Single throws unless exactly one RagdollHandler is in the scene, so exactly one ragdoll
		// must exist here.
		RagdollHandler ragdoll = Host.SceneObjects.Select(g => g.GetComponent<RagdollHandler>()).Single(r => r != null);
		game.Run("wait 0.3");
		Assert.True(ragdoll.ragdollRootRigidbody.transform.position.y > 2, "the ragdoll flies off");
	}

	[Fact]
	public void EnemiesComeFromTheFirstLevelsTableAndRunAtTheRunner()
	{
		Player game = RunTests.Run("android");
		game.Run("wait 10");
		var seen = new HashSet<string>();
		var start = new Dictionary<EnemyHandler, float>();
		bool approached = false;
		// 300 steps of 0.1 cover 30 seconds of play.
		for (int step = 0; step < 300; step++)
		{
			game.Play(0.1f);
			foreach (EnemyHandler enemy in Host.SceneObjects.Select(g => g.GetComponent<EnemyHandler>()).Where(e => e != null && e.gameObject.activeInHierarchy && e.state == EnemyHandler.LIVE))
			{
				// The EnemyHandler sits below the pooled instance, so its parent's name without
				// "(Clone)" is the prefab name that the table check uses.
				seen.Add(enemy.transform.parent.name.Replace("(Clone)", ""));
				// TryAdd stores an enemy's z the first time it is seen; on later steps, approached
				// turns true once that enemy is more than 3 past its first z.
				if (!start.TryAdd(enemy, enemy.transform.position.z)) approached |= enemy.transform.position.z > start[enemy] + 3;
			}
		}
		Assert.Equal(1, StageHandler.currentLevel);
		Assert.NotEmpty(seen);
		// The seen names must all come from these four, though not every one has to appear.
		Assert.Subset(new HashSet<string> { "Caveman01", "Caveman02", "Trice02", "TRex03" }, seen);
		Assert.True(approached, "an enemy runs toward the runner");
	}

	[Fact]
	public void ACavemanThrowsItsAxeAtSevenTenthsOfItsThrowAndTheAxeKillsTheRunner()
	{
		Player game = Quiet();
		EnemyHandler caveman = Pooled<EnemyHandler>("Caveman02");
		caveman.InitElement(Ahead(45));
		EnemyShootHandler axe = null;
		float thrownAt = 0;
		for (int frame = 0; frame < 90 && axe == null; frame++)
		{
			// Read before the step, so the frame in which the axe appears shows the throw crossing
			// 0.7 between this reading and the next.
			float before = caveman.animation["Shoot"].normalizedTime;
			game.Run("wait 0.0333");
			axe = Host.SceneObjects.Select(g => g.GetComponent<EnemyShootHandler>()).FirstOrDefault(h => h != null && h.gameObject.activeInHierarchy);
			if (axe != null) { thrownAt = caveman.animation["Shoot"].normalizedTime; Assert.True(before < 0.7f); }
		}
		Assert.NotNull(axe);
		Assert.InRange(thrownAt, 0.7f, 0.8f);
		Assert.Equal("RockAxe(Clone)", axe.name);
		// At most 45 frames of 0.0333, about 1.5 seconds, for the thrown axe to reach the runner.
		for (int frame = 0; frame < 45 && PlayerHandler.state != PlayerHandler.DEAD; frame++) game.Run("wait 0.0333");
		Assert.Equal(PlayerHandler.OTHER, PlayerHandler.causeOfDeath);
		// At death the runner is more than 5 ahead of the caveman in z, so only the axe could have
		// reached it.
		Assert.True(PlayerHandler.objectTransform.position.z - caveman.transform.position.z > 5, "the axe, not the caveman, hits");
	}

	[Fact]
	public void APterodactylSpitsItsFireballAtFourTenthsOfItsAttack()
	{
		Player game = Quiet();
		EnemyHandler ptero = Pooled<EnemyHandler>("Ptero03");
		ptero.InitElement(Ahead(45));
		EnemyShootHandler fireball = null;
		for (int frame = 0; frame < 90 && fireball == null; frame++)
		{
			game.Run("wait 0.0333");
			fireball = Host.SceneObjects.Select(g => g.GetComponent<EnemyShootHandler>()).FirstOrDefault(h => h != null && h.gameObject.activeInHierarchy);
		}
		Assert.Equal("Fireball(Clone)", fireball.name);
		// Read in the first frame in which the fireball is active, so the spit happens between
		// 0.43 and 0.5 of the attack.
		Assert.InRange(ptero.animation["Attack"].normalizedTime, 0.43f, 0.5f);
		Assert.True(fireball.transform.position.y > 2, "it leaves from the flying pterodactyl");
		game.Run("wait 0.5");
		Assert.True(fireball.transform.position.y < 1, "and falls toward the road");
	}

	[Fact]
	public void AShotHutBreaksAndDropsWhatTheTableSaysWhereASmallRockLetsTheAxesByAndStopsTheRunner()
	{
		Player game = Quiet();
		// With the none chance at 0 and the coin chance at 100, the test expects the broken hut to
		// drop a Coin01.
		LevelsConfigurator.RND_NONE_PROB = 0;
		LevelsConfigurator.RND_COIN_PROB = 100;
		ElementHandler hut = Pooled<ElementHandler>("Hut");
		hut.InitElement(Ahead(30));
		game.Run("wait 0.1", "hold buttonActionShoot 0.5");
		Assert.Equal(ElementHandler.DEAD, hut.state);
		Assert.False(hut.gameObject.activeSelf);
		BonusHandler coin = Host.SceneObjects.Select(g => g.GetComponent<BonusHandler>()).Single(b => b != null && b.gameObject.activeInHierarchy);
		Assert.Equal("Coin01(Clone)", coin.transform.parent.name);
		// The drop appears at the hut's own z.
		Assert.Equal(hut.transform.position.z, coin.transform.parent.position.z);
		Assert.Equal("1", Text(game.Run("wait 2.5", "look"), "textCoins"));

		ElementHandler rock = Pooled<ElementHandler>("SmallRock");
		rock.InitElement(Ahead(30));
		game.Run("wait 0.1", "hold buttonActionShoot 0.5");
		// The rock is still LIVE after half a second of shooting; running into it 2 seconds later
		// kills the runner with cause OTHER.
		Assert.Equal(ElementHandler.LIVE, rock.state);
		game.Run("wait 2");
		Assert.Equal(PlayerHandler.DEAD, PlayerHandler.state);
		Assert.Equal(PlayerHandler.OTHER, PlayerHandler.causeOfDeath);
	}

	[Fact]
	public void CoinsStarsWeaponsGirlsAndAMagnetArePickedUpOnTheWay()
	{
		Player game = Quiet();
		Pooled<BonusHandler>("Coin05").InitElement(Ahead(20), Vector3.zero);
		Pooled<BonusHandler>("Star").InitElement(Ahead(35), Vector3.zero);
		Pooled<BonusHandler>("WpnSpear").InitElement(Ahead(50), Vector3.zero);
		Pooled<BonusHandler>("Girl01").InitElement(Ahead(65), Vector3.zero);
		Pooled<BonusHandler>("Magnet").InitElement(Ahead(80), Vector3.zero);
		// This coin is placed further ahead with a second argument of 3.5, which the last check
		// calls the other lane.
		Pooled<BonusHandler>("Coin01").InitElement(Ahead(120, 3.5f), Vector3.zero);
		string girl = game.Run("wait 4.7", "look");
		// After 4.7 seconds, every pick-up up to the girl has been taken, but not the coin at 120.
		Assert.Equal(new[] { 60, 1, 1 }, new[] { ScoreHandler.coinsCollectedCount, ScoreHandler.starsPickedCount, ScoreHandler.savedGirlsCount });
		Assert.Equal("Girls x1", Text(girl, "textGirlsCount"));
		Assert.Equal("60", Text(girl, "textCoins"));
		Assert.Contains("eCurrentWpn(RockSpear)", girl);
		// The spear pick-up replaces the axe and loads 20 shots.
		Assert.Equal("x020", Text(girl, "textShootLeft"));
		game.Run("wait 1.5");
		Assert.True(PlayerHandler.enableMagnet);
		game.Run("wait 3");
		// The runner never left x 0, so only the magnet can explain the extra coin.
		Assert.Equal(0, PlayerHandler.objectTransform.position.x);
		Assert.Equal(61, ScoreHandler.coinsCollectedCount); // the magnet pulled in the coin of the other lane
	}

	[Fact]
	public void HitWithoutALifeUpTheRunnerFallsAndGameOverShowsAndSavesTheRun()
	{
		string prefs = Path.GetTempFileName();
		// Saved data puts the game just past its first launch with 100 coins and 3 megabombs, so
		// the run starts from known totals.
		File.WriteAllLines(prefs, new[] { "first_launch=1", "need_coins=2", "howToOn=0", "availableCoins=100", "megabombCount=3" });
		Player game = Fresh.Start("android", prefs);
		game.Run("wait 9", "press buttonGPlusClose", "wait 2", "press buttonStart", "wait 1", "press buttonRunBeginner", "wait 8");
		// Generation is stopped only once the run has begun, so the menus and the start of the run
		// behave as usual.
		ElementsGenerator.generationEnabled = false;
		game.Run("wait 3");
		Pooled<BonusHandler>("Coin05").InitElement(Ahead(20), Vector3.zero);
		Pooled<EnemyHandler>("Caveman01").InitElement(Ahead(45));
		game.Run("wait 3");
		Assert.Equal(PlayerHandler.DEAD, PlayerHandler.state);
		Assert.NotNull(GameObject.Find("PlayerRagdoll(Clone)"));
		string over = game.Run("wait 3", "look");
		Assert.Contains("-- GAMEOVER", over);
		Assert.Equal("Distance : " + StageHandler.distTraveled + "m", Text(over, "textStatBonusPlaytime"));
		Assert.Equal("Enemies Killed : 0", Text(over, "textStatEnemiesKilled"));
		Assert.Equal(": 0 x 50 coins", Text(over, "textStatStarsPicked"));
		// Only the Coin05 was picked up before the caveman hit, so the run earns 5 coins.
		Assert.Equal(": +5 coins", Text(over, "textStatCoinsCollected"));
		Assert.Equal("Total Score : " + (int)ScoreHandler.currentScore + " pts", Text(over, "textStatTotalScore"));
		Assert.Equal(105, LoopHandler.availableCoins);
		// The file written at game over must hold these lines: 100 + 5 coins, the megabombs
		// unchanged and the first mission's status.
		Assert.Subset(File.ReadAllLines(prefs).ToHashSet(), new HashSet<string> { "availableCoins=105", "megabombCount=3", "missionsGlobalStatus-0=0" });
	}

	[Fact]
	public void EachWeaponPickedUpIsLoadedByItsUpgradeLevelAndThrowsItsOwnShot()
	{
		// Upgrade levels come from the saved data; at axe level 6 the runner starts with 75 shots.
		Player game = Quiet("desktop", "wpnAxeLevel=6", "wpnBoomerangLevel=2", "wpnSpearLevel=3", "wpnTorchLevel=4", "wpnStoneLevel=5");
		Assert.Equal("x075", Text(game.Run("look"), "textShootLeft"));
		game.Run("hold buttonActionShoot 0.1");
		Assert.Equal(2, Host.SceneObjects.Count(g => g.name == "Axe(Clone)" && g.activeSelf)); // two axes at a time at level 6
		// Each row gives the pick-up prefab, the icon shown as eCurrentWpn, the shots it loads at
		// its saved level and the name of the object it throws.
		foreach (var (pickUp, icon, loaded, shot) in new[] { ("WpnBoomerang", "Boomerang", "x030", "Boomerang"), ("WpnSpear", "RockSpear", "x040", "Spear"),
			("WpnTorch", "ExpTorch", "x020", "Torch"), ("WpnStone", "RollingStone", "x040", "RollingStone") })
		{
			Pooled<BonusHandler>(pickUp).InitElement(Ahead(15), Vector3.zero);
			string loadedScreen = game.Run("wait 1.5", "look");
			Assert.Contains("eCurrentWpn(" + icon + ")", loadedScreen);
			Assert.Equal(loaded, Text(loadedScreen, "textShootLeft"));
			game.Run("hold buttonActionShoot 0.1");
			Assert.Contains(Host.SceneObjects, g => g.name == shot + "(Clone)" && g.activeSelf);
			// One tap spends at least one shot, so the count differs from the loaded one.
			Assert.NotEqual(loaded, Text(game.Run("look"), "textShootLeft"));
			// Only the torch goes on to the check for a burst where it lands.
			if (shot != "Torch") continue;
			game.Run("wait 0.3");
			Assert.Contains(Host.SceneObjects, g => g.GetComponent<TorchExplosionHandler>() != null && g.activeSelf && g.transform.position.y < 1); // it bursts where it lands
		}
	}
}

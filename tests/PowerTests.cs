using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// Power-ups, pause, retry, missions and tutorial tips, driven through the example's player
public class PowerTests
{
	static string Prefs(params string[] saved)
	{
		string prefs = Path.GetTempFileName();
		File.WriteAllLines(prefs, new[] { "first_launch=1", "need_coins=2" }.Concat(saved));
		return prefs;
	}

	// A Beginner run on the saved data, started as a user would
	static Player Run(string prefs)
	{
		Player game = Fresh.Start("android", prefs);
		game.Run("wait 9", "press buttonGPlusClose", "wait 2", "press buttonStart", "wait 1", "press buttonRunBeginner");
		return game;
	}

	// A run under way with the generator stopped, so that only what a test places comes
	static Player Quiet(string prefs)
	{
		Player game = Run(prefs);
		game.Run("wait 8");
		ElementsGenerator.generationEnabled = false;
		game.Run("wait 3");
		return game;
	}

	static Vector3 Ahead(float distance, float x = 0) => new Vector3(x, ElementsGenerator.currentYGenPos, PlayerHandler.objectTransform.position.z - distance);

	// A free actor of the generator's pools, by the name of its prefab
	static T Pooled<T>(string prefab) where T : Component =>
		Host.SceneObjects.Where(g => g.name == prefab + "(Clone)").SelectMany(g => g.GetComponentsInChildren(typeof(T), true).Cast<T>())
			.First(c => (bool)c.GetType().GetField("isFree").GetValue(c));

	// An enemy that runs into the runner where it is
	static void Kill() => Pooled<EnemyHandler>("Caveman01").InitElement(Ahead(30, PlayerHandler.objectTransform.position.x));

	static string Text(string screen, string name) => Regex.Match(screen, name + "=\"([^\"]*)\"").Groups[1].Value;
	static int Metres(string screen) => int.Parse(Regex.Match(screen, "textPlayScore=\"(\\d+)m\"").Groups[1].Value);
	static void AssertSaved(string prefs, params string[] values) => Assert.Subset(File.ReadAllLines(prefs).ToHashSet(), values.ToHashSet());

	[Fact]
	public void ThePauseButtonBackAndTheAppGoingToTheBackgroundPauseTheRunResumeGoesOnAndMenuAbandonsIt()
	{
		string prefs = Prefs("howToOn=0", "availableCoins=100");
		Player game = Quiet(prefs);
		Pooled<BonusHandler>("Coin05").InitElement(Ahead(20), Vector3.zero);
		game.Run("wait 2");
		foreach (string[] pause in new[] { new[] { "press buttonPause" }, new[] { "key escape" }, new[] { "pause", "wait 0.1", "resume" } })
		{
			string paused = game.Run(pause.Concat(new[] { "wait 2", "look" }).ToArray());
			Assert.Contains("-- PAUSE", paused);
			Assert.Equal("Paused", Text(paused, "textPause"));
			Assert.Contains("buttons: buttonMenu01 buttonResume01", paused);
			Assert.Contains("music: none", paused);
			int metres = StageHandler.distTraveled;
			float z = PlayerHandler.objectTransform.position.z;
			game.Run("wait 2");
			Assert.Equal((metres, z), (StageHandler.distTraveled, PlayerHandler.objectTransform.position.z));

			string resumed = game.Run(pause[0] == "key escape" ? "key escape" : "press buttonResume01", "wait 2", "look");
			Assert.Contains("-- PLAY", resumed);
			Assert.InRange(Metres(resumed) - metres, 10, 50);
		}
		Assert.Equal(5, ScoreHandler.coinsCollectedCount);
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
		Assert.Equal(Text(over, "textStatBonusPlaytime"), Text(back, "textStatBonusPlaytime"));
		Assert.Contains("buttons: buttonMenu02 buttonRetry buttonShop02", back);

		string fresh = game.Run("press buttonRetry", "wait 5", "look");
		Assert.Contains("-- PLAY", fresh);
		Assert.Equal("0m", Text(fresh, "textPlayScore"));
		Assert.Equal("Get Ready!", Text(fresh, "textGetReady"));
		Assert.Contains("buttonLifeUpInGame", fresh);
		Assert.Equal(PlayerHandler.LIVE, PlayerHandler.state);
		Assert.Equal(0, ScoreHandler.coinsCollectedCount);
		Assert.Contains("generator on", game.Run("wait 9", "look"));
	}
}

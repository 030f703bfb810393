/*
 * Checks the phone services by reading what the game prints to the console while script lines run:
 * paid and unpaid coin packs, the coin balance kept in step with Tapjoy and the saved-data file,
 * ads and offers with their fallbacks, and Play Games sign-in, leaderboards and achievements.
 * Printed captures the console during an action, and its overload appends the screen text returned
 * by the player after that output, so one string can be searched for both. ToTitle and ToShop are
 * fixed android scripts that reach the title and shop screens. Static values such as
 * GoogleIAB.paid and TapjoyPlugin.points are set before the presses that read them.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// The phone services through their stand-ins: coin packs, coin balance, ads and offers, social
public class ServiceTests
{
	// What the stand-ins print meanwhile; with a script, also what the player printed
	static string Printed(Action action)
	{
		// The old writer is kept and put back in finally, so a throwing action does not leave
		// later output captured.
		TextWriter console = Console.Out;
		var printed = new StringWriter();
		Console.SetOut(printed);
		try { action(); return printed.ToString(); }
		finally { Console.SetOut(console); }
	}
	static string Printed(Player game, params string[] lines)
	{
		string shown = null;
		// The lambda runs inside Printed before the concatenation, so shown is already set when it
		// is appended after the printed lines.
		return Printed(() => shown = game.Run(lines)) + shown;
	}

	/// <summary>
	/// Waits out the loader and splash, then closes the sign-in frame.
	/// </summary>
	static readonly string[] ToTitle = { "wait 9", "press buttonGPlusClose", "wait 2" };
	static readonly string[] ToShop = { "wait 9", "press buttonGPlusClose", "wait 2", "press buttonStart", "wait 1", "press buttonShop", "wait 1" };

	[Fact]
	public void CoinPacksGoThroughBillingOnAndroidAndAnUnpaidPurchaseAddsNoCoins()
	{
		string prefs = Path.GetTempFileName();
		// A new empty prefs file means the game starts with no coins.
		Player game = Fresh.Start("android", prefs);
		game.Run(ToShop);
		// With no coins, the first item opens the need-more-coins alert instead of buying.
		game.Run("press buttonItemPurchase01", "wait 0.5");
		Assert.Contains("alert: Need more Coins?: Earn 250 coins to upgrade. [Ok] [Get Coins!]", game.Look());

		string coins = game.Run("answer Get Coins!", "wait 3", "look");
		Assert.Contains("-- SHOP_COINS", coins);
		Assert.DoesNotContain("alert:", coins);
		// GoogleIAB.paid is not set in this test, and each of the five packs is expected to be
		// reported unpaid.
		for (int pack = 1; pack <= 5; pack++)
		{
			string bought = Printed(game, "press buttonCoinsPurchase0" + pack, "wait 0.5", "look");
			Assert.Contains("[GoogleIAB] purchaseProduct cavedinorush_buy.coins.0" + pack + " unpaid", bought);
			Assert.Contains("alert: Purchase Failed: Your recent purchase has failed! Please try later. [Ok]", bought);
			Assert.Contains("textCoinsAvailable03=\"0\"", bought);
			// Each failure alert is dismissed before the next pack is pressed.
			game.Run("answer Ok");
		}
		// After five unpaid packs the balance, the Tapjoy points and the saved file all still hold
		// 0.
		Assert.Equal(0, LoopHandler.availableCoins);
		Assert.Equal(0, TapjoyPlugin.points);
		Assert.Contains("availableCoins=0", File.ReadAllLines(prefs));
	}

	[Fact]
	public void APaidPackIsConsumedAndAddsItsCoinsOnceToTheBalanceTapjoyAndTheSavedData()
	{
		string prefs = Path.GetTempFileName();
		Player game = Fresh.Start("android", prefs);
		game.Run(ToShop);
		game.Run("press buttonBuyCoins", "wait 2");
		// Set before the press, so the purchase of pack 04 is reported paid.
		GoogleIAB.paid = true;
		string bought = Printed(game, "press buttonCoinsPurchase04", "wait 0.5", "look");
		Assert.Contains("[GoogleIAB] consumeProduct cavedinorush_buy.coins.04", bought);
		// Pack 04 is worth 100000, and from a balance of 0 the award leaves Tapjoy at 100000.
		Assert.Contains("[Tapjoy] AwardTapPoints 100000 = 100000", bought);
		Assert.Contains("[Etcetera] showAlert Purchase Done: Your recent purchased item has been received! [Ok]", bought);
		Assert.Contains("alert: New Reward:: You earned 100000 Coins!! [Ok]", bought);
		Assert.Contains("textCoinsAvailable03=\"100000\"", bought);
		Assert.Equal(100000, LoopHandler.availableCoins);
		Assert.Contains("availableCoins=100000", File.ReadAllLines(prefs));

		// A second start on the same file, waited past loading, must bring the same balance back,
		// with Tapjoy in step.
		Fresh.Start("android", prefs).Run("wait 4.5");
		Assert.Equal(100000, LoopHandler.availableCoins);
		Assert.Equal(100000, TapjoyPlugin.points);
	}

	[Fact]
	public void TheFirstLaunchAdoptsTheTapjoyBalanceAndASpendingReachesTapjoyAndIsSaved()
	{
		string prefs = Path.GetTempFileName();
		Player game = Fresh.Start("android", prefs);
		// Points are set on the first launch before the title is reached, and the balance shown
		// adopts them.
		TapjoyPlugin.points = 2500;
		game.Run(ToTitle);
		Assert.Contains("textCoinsAvailable01=\"2500\"", game.Run("press buttonStart", "wait 1", "look"));
		Assert.Contains("need_coins=2", File.ReadAllLines(prefs));

		string bought = Printed(game, "press buttonShop", "wait 1", "press buttonItemPurchase06", "wait 0.5", "look");
		// Item 06 costs 200, so 2500 becomes 2300 on Tapjoy, on screen and in the file.
		Assert.Contains("[Tapjoy] SpendTapPoints 200 = 2300", bought);
		Assert.Contains("textCoinsAvailable02=\"2300\"", bought);
		Assert.Equal(2300, TapjoyPlugin.points);
		Assert.Contains("availableCoins=2300", File.ReadAllLines(prefs));
	}

	[Fact]
	public void ALaterLaunchTakesTheSavedBalanceAndSpendsWhatTapjoyHoldsBeyondIt()
	{
		string prefs = Path.GetTempFileName();
		// Saved 300 against Tapjoy's 1000: the saved value wins and the extra 700 is spent so the
		// two agree.
		File.WriteAllLines(prefs, new[] { "first_launch=1", "need_coins=2", "availableCoins=300" });
		Player game = Fresh.Start("android", prefs);
		TapjoyPlugin.points = 1000;
		Assert.Contains("[Tapjoy] SpendTapPoints 700 = 300", Printed(game, "wait 4.5"));
		Assert.Equal(300, LoopHandler.availableCoins);
	}

	[Fact]
	public void AdsAndOffersReachTheirStandInsAndTheGamesFallbacksRun()
	{
		Player game = Fresh.Start("android");
		string title = Printed(game, ToTitle);
		Assert.Contains("[AppFlood] Preload", title);
		// No review prompt at the first title visit; it appears on coming back from the stage
		// screen below.
		Assert.DoesNotContain("askForReview", title);

		string moreGames = Printed(game, "press buttonMoreGames", "wait 0.5");
		Assert.Contains("[ChartBoost] cacheMoreApps", moreGames);
		// More Games caches more apps and opens a store search for the publisher.
		Assert.Contains("[AndroidStore] OpenAndroidStore market://search?q=pub:\"CyroLin Games\"", moreGames);

		string freeCoins = Printed(game, "press buttonStart", "wait 1", "press buttonFreeCoins", "wait 1", "look");
		// With no video available, Free Coins adds nothing to the balance or to Tapjoy.
		Assert.Contains("[AdColony] OfferV4VC: no video available", freeCoins);
		Assert.Contains("textCoinsAvailable01=\"0\"", freeCoins);
		Assert.Equal(0, TapjoyPlugin.points);

		Assert.Contains("[Etcetera] askForReview Rate Caveman Dino Rush", Printed(game, "press buttonBack02", "wait 3"));
		string run = Printed(game, "press buttonStart", "wait 1", "press buttonRunBeginner", "wait 2");
		Assert.Contains("[AdMob] createBanner", run);
	}

	[Fact]
	public void SignInAtTheSplashThenTheSocialButtonShowsLeaderboardsAndAchievements()
	{
		Player game = Fresh.Start("android");
		Assert.Contains("buttons: buttonGPlusClose buttonGPlusSignIn", game.Run("wait 9", "look"));
		string signIn = Printed(game, "press buttonGPlusSignIn", "wait 2", "look");
		Assert.Contains("[PlayGames] authenticate: signed in local-player", signIn);
		Assert.Contains("-- MAIN", signIn);
		Assert.Equal(SocialGaming.CONNECTED, SocialGaming.state);

		string social = Printed(game, "press buttonSocialGaming", "wait 0.5");
		Assert.Contains("[PlayGames] showLeaderboards", social);
		Assert.Contains("[PlayGames] showAchievements", social);
	}

	[Fact]
	public void AtGameOverTheScoreGoesToTheModesLeaderboardTheInterstitialFallsBackAndDoneMissionsUnlockTheirAchievements()
	{
		string prefs = Path.GetTempFileName();
		// The two saved mission entries marked done lead to the two achievement unlocks at run
		// start.
		File.WriteAllLines(prefs, new[] { "first_launch=1", "need_coins=2", "howToOn=0", "missionsGlobalStatus-0=1", "missionsGlobalStatus-1=1" });
		Player game = Fresh.Start("android", prefs);
		game.Run("wait 9", "press buttonGPlusSignIn", "wait 2", "press buttonStart", "wait 1");
		string run = Printed(game, "press buttonRunBeginner", "wait 3");
		// Splitting on the word gives one piece more than its number of uses, so 3 pieces mean two
		// unlocks.
		Assert.Equal(2, run.Split("unlockAchievement").Length - 1);
		Assert.Equal(new[] { "CgkIktXo16IaEAIQAg", "CgkIktXo16IaEAIQDQ" }, PlayGameServices.achievements);

		// Forty seconds with no steering ends the run.
		string over = Printed(game, "wait 40", "look");
		Assert.Contains("-- GAMEOVER", over);
		// The score goes to one leaderboard only, truncated to a whole number.
		Assert.Equal((int)ScoreHandler.currentScore, PlayGameServices.scores["CgkIktXo16IaEAIQAA"]);
		Assert.Single(PlayGameServices.scores);
		Assert.Contains("[AdMob] hideBanner False", over); // the banner comes back at game over
		Assert.Contains("[ChartBoost] hasCachedInterstitial: none cached", over);
		// Searching only after the interstitial check proves the preload comes after the empty
		// cache was found.
		Assert.Contains("[AppFlood] Preload", over.Substring(over.IndexOf("hasCachedInterstitial")));
		Assert.Equal(2, PlayGameServices.achievements.Count);
	}
}

/*
 * Plays the menus that change saved data through the Player and then checks the live statics and
 * the lines of the saved file. Each test writes its own temporary saved-data file and starts the
 * game on it, and some quit and start again on the same file to show that what changed is kept.
 * The options, clear-data, quit, mode-lock, shop and remove-ads flows are covered, and alert
 * dialogs are answered by button label with "answer".
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The menus that change saved data, each driven through the example's player as a user would
public class MenuTests
{
	// A saved-data file of a player who has started the game before, with some more saved values
	static string Saved(params string[] values)
	{
		// Each call makes a new temporary file, so no test reads another test's saved values.
		string path = Path.GetTempFileName();
		File.WriteAllLines(path, new[] { "first_launch=1", "need_coins=2" }.Concat(values));
		return path;
	}

	// Starts the game on the saved data and goes on to the title screen (closing the Google+ offer on android)
	static Player Title(string platform, string prefs)
	{
		Player game = Fresh.Start(platform, prefs);
		// On non-android platforms "#" is passed in place of the close press, keeping the script
		// the same shape.
		game.Run("wait 9", platform == "android" ? "press buttonGPlusClose" : "#", "wait 2");
		return game;
	}

	/// <summary>
	/// GameObject.Find runs on every use, so after Title starts a new game, Loop finds that game's
	/// LoopHandler.
	/// </summary>
	static LoopHandler Loop => GameObject.Find("LoopHandler").GetComponent<LoopHandler>();
	/// <summary>
	/// Every given value must be a whole line of the file; other lines may be there too, and order
	/// does not matter.
	/// </summary>
	static void AssertSaved(string prefs, params string[] values) => Assert.Subset(File.ReadAllLines(prefs).ToHashSet(), values.ToHashSet());

	[Fact]
	public void OptionsSwitchMusicSoundAndTipsAndAreKeptAfterARestart()
	{
		string prefs = Saved();
		Player game = Title("android", prefs);
		// The credits screen is where the option toggles live; music is playing before any toggle
		// is pressed.
		Assert.Contains("music: Audio/swing_the_bongos_60_loop", game.Run("press buttonCredits", "wait 1", "look"));
		string off = game.Run("press buttonMusicOn", "press buttonSoundOn", "press buttonHowToOn", "wait 1", "look");
		Assert.Contains("shown: bgStatic buttonHowToOff buttonMusicOff buttonSoundOff", off);
		Assert.Contains("music: none", off);
		Assert.Equal(new[] { 0, 0, 0 }, new[] { LoopHandler.enableMusic, LoopHandler.enableSound, LoopHandler.enableHowToPlay });
		// Quitting is what writes the settings out, so the file is checked only after "quit". Tips
		// 0 and 11 are also saved with show=2.
		game.Run("quit");
		AssertSaved(prefs, "musicOn=0", "soundOn=0", "howToOn=0", "howTo0-show=2", "howTo11-show=2");

		// A new game on the same file must come up with all three options still off, and one press
		// brings the music back.
		game = Title("android", prefs);
		string again = game.Run("press buttonCredits", "wait 1", "look");
		Assert.Contains("shown: bgStatic buttonHowToOff buttonMusicOff buttonSoundOff", again);
		Assert.Contains("music: none", again);
		Assert.Contains("music: Audio/swing_the_bongos_60_loop", game.Run("press buttonMusicOn", "wait 1", "look"));
	}

	[Fact]
	public void ClearDataResetsSettingsTipsAndAchievementFlagsAndKeepsCoinsLevelsCountsAndMissions()
	{
		string prefs = Saved("availableCoins=5000", "musicOn=0", "soundOn=0", "howToOn=0", "howTo0-show=2", "coinsLevel=3", "lifeCount=7",
			"megabombCount=8", "missionsGlobalStatus-0=1", "local-player-cavedinorush_save_girls_01=1");
		Player game = Fresh.Start("android", prefs);
		// Signing in before clearing is what makes SAVE_GIRLS_01 read 1 from the saved
		// local-player line.
		game.Run("wait 9", "press buttonGPlusSignIn", "wait 2", "press buttonCredits", "wait 1", "press buttonClearData");
		Assert.Equal(1, SocialGaming.SAVE_GIRLS_01);
		Assert.Contains("alert: Clear Data: Do you really want to clear all the game's data? [Clear] [No]", game.Look());
		// Answering No leaves all three options off.
		Assert.Contains("shown: bgStatic buttonHowToOff buttonMusicOff buttonSoundOff", game.Run("answer No", "wait 1", "look"));

		string cleared = game.Run("press buttonClearData", "answer Clear", "wait 1", "look");
		// After Clear, only bgStatic is shown, with none of the toggles' off images; music plays
		// and the three option flags are back on.
		Assert.Contains("shown: bgStatic\n", cleared);
		Assert.Contains("music: Audio/swing_the_bongos_60_loop", cleared);
		Assert.Equal(new[] { 1, 1, 1, 0 }, new[] { LoopHandler.enableMusic, LoopHandler.enableSound, LoopHandler.enableHowToPlay, SocialGaming.SAVE_GIRLS_01 });
		// Every line starting with musicOn, soundOn, howTo or local-player must be gone, while the
		// coins, levels, counts and mission lines listed next stay.
		Assert.DoesNotContain(File.ReadAllLines(prefs), line => line.StartsWith("musicOn") || line.StartsWith("soundOn") || line.StartsWith("howTo") || line.StartsWith("local-player"));
		AssertSaved(prefs, "availableCoins=5000", "coinsLevel=3", "lifeCount=7", "megabombCount=8", "missionsGlobalStatus-0=1");
	}

	[Fact]
	public void QuitGoesThroughAppLiftsExitOfferOrTheGamesAlertOnAndroidAndAtOnceOnDesktop()
	{
		// On android with a plain saved file, Quit requests the exit at once and opens no alert.
		Title("android", Saved()).Run("press buttonQuit");
		Assert.True(Host.quitRequested);
		Assert.Null(EtceteraAndroid.openAlert);

		// With the no-ads purchase saved, Quit asks first. Cancel returns to MAIN without
		// quitting, and Escape opens the same question, which Quit then answers.
		Player game = Title("android", Saved("cavedinorush_content_1_no.ads=1"));
		game.Run("press buttonQuit");
		Assert.Contains("alert: Quit Game: Do you really want to quit? [Quit] [Cancel]", game.Look());
		Assert.Contains("-- MAIN", game.Run("answer Cancel", "wait 1", "look"));
		Assert.False(Host.quitRequested);
		game.Run("key escape", "answer Quit");
		Assert.True(Host.quitRequested);

		Title("desktop", Saved()).Run("press buttonQuit");
		Assert.True(Host.quitRequested);
	}

	[Fact]
	public void BeginnerLeavesForARunWhereAdvancedIsRefusedToANewPlayer()
	{
		Player game = Title("android", Saved());
		// A new player's Advanced press opens an alert; Ok leaves the stage screen in place and
		// Beginner still starts a run.
		game.Run("press buttonStart", "wait 1", "press buttonRunAdvanced");
		Assert.Contains("alert: Advanced Mode: Complete at least 5 missions in Beginner Mode to unlock! [Ok]", game.Look());
		Assert.Contains("-- STAGE", game.Run("answer Ok", "wait 2", "look"));
		Assert.Contains("-- PLAY", game.Run("press buttonRunBeginner", "wait 2", "look"));
		Assert.Equal(StageHandler.BEGINNER_MODE, StageHandler.stageMode);
	}

	[Fact]
	public void AdvancedIsLockedUntilMissionsOneToFiveAreDoneInTheSavedData()
	{
		string[] missions = Enumerable.Range(0, 5).Select(i => "missionsGlobalStatus-" + i + "=1").ToArray();
		// With only missions 0–3 saved as done, the Advanced button shows its Off texture and
		// pressing it leaves the game on STAGE.
		Player game = Title("desktop", Saved(missions.Take(4).ToArray()));
		game.Run("press buttonStart", "wait 1");
		Assert.Equal("Textures/UserInterface/UIWideButton_Run_02_Off", Loop.buttonRunAdvancedRenderer.material.mainTexture.name);
		Assert.Contains("-- STAGE", game.Run("press buttonRunAdvanced", "wait 2", "look"));

		// With all five done, the button shows its normal texture and Advanced starts a run in
		// ADVANCED_MODE.
		game = Title("desktop", Saved(missions));
		game.Run("press buttonStart", "wait 1");
		Assert.Equal("Textures/UserInterface/UIWideButton_Run_02", Loop.buttonRunAdvancedRenderer.material.mainTexture.name);
		Assert.Contains("-- PLAY", game.Run("press buttonRunAdvanced", "wait 2", "look"));
		Assert.Equal(StageHandler.ADVANCED_MODE, StageHandler.stageMode);
	}

	[Fact]
	public void ShopBuysEachOfTheElevenItemsOnItsTwoPagesAndKeepsWhatWasBought()
	{
		string prefs = Saved("availableCoins=20000");
		Player game = Title("android", prefs);
		game.Run("press buttonStart", "wait 1", "press buttonShop", "wait 1");
		Assert.InRange(Loop.buttonRemoveAdsRenderer.transform.localScale.x, 6, 7); // keeps its stage scale, not the Buy-Coins one
		// One purchase of each first-page item. The printed costs are for the next level: item01
		// now costs 500 after 250 was paid. Paid was 250 + 750 + 500 + 1000 + 200 + 400 = 3100,
		// leaving 16900.
		string first = game.Run("press buttonItemPurchase01", "press buttonItemPurchase02", "press buttonItemPurchase03", "press buttonItemPurchase04",
			"press buttonItemPurchase05", "press buttonItemPurchase06", "wait 1", "look");
		Assert.Contains("eItem01Levels0 eItem02Levels0 eItem03Levels0 eItem04Levels0 bgStatic", first);
		Assert.Contains("textCoinsAvailable02=\"16900\" textItem01Cost=\"500\" textItem02Cost=\"1500\" textItem03Cost=\"1000\" textItem04Cost=\"2000\" "
			+ "textShopMegabombCost=\"200\" textShopLifeUpCost=\"400\" textShopMegabombCount=\"[7]\" textShopLifeUpCount=\"[6]\"", first);

		// The five second-page items each cost half their printed next-level price: 200 + 300 +
		// 400 + 500 + 600 = 2000, which brings 16900 to 14900.
		string second = game.Run("press buttonShopExtender", "wait 1", "press buttonItemPurchase07", "press buttonItemPurchase08", "press buttonItemPurchase09",
			"press buttonItemPurchase10", "press buttonItemPurchase11", "wait 1", "look");
		Assert.Contains("buttons: buttonBack03 buttonBuyCoins buttonShopExtender buttonItemPurchase07 buttonItemPurchase08 buttonItemPurchase09 buttonItemPurchase10 buttonItemPurchase11\n", second);
		Assert.Contains("textCoinsAvailable02=\"14900\" textItem05Cost=\"400\" textItem06Cost=\"600\" textItem07Cost=\"800\" textItem08Cost=\"1000\" textItem09Cost=\"1200\"", second);
		// The plugin's point balance must match the coins left.
		Assert.Equal(14900, TapjoyPlugin.points);
		// Pressing the extender again returns to the first page.
		Assert.Contains("buttonItemPurchase01", game.Run("press buttonShopExtender", "wait 1", "look"));
		Assert.Contains("-- STAGE", game.Run("press buttonBack03", "wait 1", "look"));
		AssertSaved(prefs, "availableCoins=14900", "coinsLevel=2", "starsFrequencyLevel=2", "magnetDurationLevel=2", "invincibilityDurationLevel=2", "lifeCount=6",
			"megabombCount=7", "wpnAxeLevel=2", "wpnBoomerangLevel=2", "wpnSpearLevel=2", "wpnTorchLevel=2", "wpnStoneLevel=2");
	}

	[Fact]
	public void UpgradesCostPriceTimesLevelUpToLevelSixAndLifeUpsAndMegabombsStopAtNine()
	{
		Player game = Title("desktop", Saved("availableCoins=6000", "lifeCount=8", "megabombCount=8"));
		game.Run("press buttonStart", "wait 1", "press buttonShop", "wait 1");
		var paid = new List<int>();
		// Records what each of six presses of item01 takes from availableCoins.
		for (int i = 0; i < 6; i++)
		{
			int before = LoopHandler.availableCoins;
			game.Run("press buttonItemPurchase01");
			paid.Add(before - LoopHandler.availableCoins);
		}
		// Cost is 250 times the current level, so 250 to 1250 for levels 1 to 5. At level 6 the
		// press costs nothing and the level stays at 6.
		Assert.Equal(new[] { 250, 500, 750, 1000, 1250, 0 }, paid);
		Assert.Equal(6, LoopHandler.coinsLevel);

		// From 8, one press each brings life-ups and megabombs to 9, and the second press each
		// charges nothing. 6000 - 3750 - 400 - 200 leaves 1650.
		string shop = game.Run("press buttonItemPurchase05", "press buttonItemPurchase05", "press buttonItemPurchase06", "press buttonItemPurchase06", "wait 1", "look");
		Assert.Equal(new[] { 9, 9, 6000 - 3750 - 400 - 200 }, new[] { LoopHandler.lifeCount, LoopHandler.megabombCount, LoopHandler.availableCoins });
		Assert.Contains("eItem01Levels0 eItem01Levels1 eItem01Levels2 eItem01Levels3 eItem01Levels4 bgStatic", shop);
		Assert.Contains("textItem01Cost=\"max\"", shop);
		Assert.Contains("textShopMegabombCost=\"max\" textShopLifeUpCost=\"max\" textShopMegabombCount=\"[9]\" textShopLifeUpCount=\"[9]\"", shop);
	}

	[Fact]
	public void TooFewCoinsAsksForMoreAndGetCoinsOpensTheCoinPacks()
	{
		Player game = Title("android", Saved("availableCoins=100"));
		game.Run("press buttonStart", "wait 1", "press buttonShop", "wait 1", "press buttonItemPurchase01");
		// 100 coins is below the 250 an upgrade costs, so an alert opens and neither coins nor
		// level change.
		Assert.Contains("alert: Need more Coins?: Earn 250 coins to upgrade. [Ok] [Get Coins!]", game.Look());
		Assert.Equal(new[] { 100, 1 }, new[] { LoopHandler.availableCoins, LoopHandler.coinsLevel });
		// Get Coins! leads to the coin-pack screen, which still shows the same 100.
		string packs = game.Run("answer Get Coins!", "wait 2", "look");
		Assert.Contains("-- SHOP_COINS", packs);
		Assert.Contains("texts: textCoinsAvailable03=\"100\"", packs);
	}

	[Fact]
	public void RemoveAdsTakes40000CoinsTurnsAdsOffAndHidesItsButtonForGood()
	{
		string prefs = Saved("availableCoins=45000");
		Player game = Title("android", prefs);
		game.Run("press buttonStart", "wait 1", "press buttonRemoveAds");
		Assert.Contains("alert: Remove All Ads!: You can now remove all Ads from the game! [Remove Now!] [Cancel]", game.Look());
		// Removing ads takes 40000 of the 45000 coins, leaving 5000. The button is gone and the
		// no-ads line is saved.
		string after = game.Run("answer Remove Now!", "wait 1", "look");
		Assert.Contains("texts: textCoinsAvailable01=\"5000\"", after);
		Assert.DoesNotContain("buttonRemoveAds", after);
		Assert.True(LoopHandler.adsRemoved);
		Assert.Equal(5000, TapjoyPlugin.points);
		AssertSaved(prefs, "availableCoins=5000", "cavedinorush_content_1_no.ads=1");

		// A new game on the same file must not show the button either.
		game = Title("android", prefs);
		Assert.DoesNotContain("buttonRemoveAds", game.Run("press buttonStart", "wait 1", "look"));
	}
}

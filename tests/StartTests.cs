/*
 * Follows a fresh game from start: the loading text, the splash logo fading in and out, the title
 * screen with its music, moves between the menus, and the coin balance loaded from saved data and
 * copied to Tapjoy.
 */
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void LoaderThenSplashLogoThenTitleScreenWithMusic()
	{
		Player game = Fresh.Start("desktop");
		Assert.Contains("texts: textLoadingGame=\"Loading...\"", game.Run("wait 1", "look"));

		string splash = game.Run("wait 3.5", "look");
		Assert.Contains("-- SPLASH", splash);
		Assert.Contains("shown: eLANBEVIALogo eLANBEVIAName", splash);
		Assert.DoesNotContain("Loading...", splash);
		Renderer logo = GameObject.Find("eLANBEVIALogo").renderer;
		// At 4.5 seconds the logo is part way through fading in.
		Assert.InRange(logo.material.color.a, 0.1f, 0.9f);
		game.Run("wait 2");
		// At 6.5 seconds it is fully opaque, and at 8 seconds it is fading out again.
		Assert.Equal(1, logo.material.color.a);
		game.Run("wait 1.5");
		Assert.InRange(logo.material.color.a, 0.1f, 0.9f);

		string title = game.Run("wait 3", "look");
		Assert.Contains("-- MAIN", title);
		Assert.DoesNotContain("eLANBEVIALogo", title);
		Assert.Contains("eGameTitle", title);
		Assert.Contains("buttons: buttonStart buttonMoreGames buttonSocialGaming buttonCredits buttonQuit", title);
		Assert.Contains("music: Audio/swing_the_bongos_60_loop", title);
	}

	[Fact]
	public void MovingBetweenTheMenus()
	{
		Player game = Fresh.Start("android");
		// On android the sign-in frame shows before the title.
		Assert.Contains("shown: frameGPlus", game.Run("wait 9", "look"));
		Assert.Contains("-- MAIN", game.Run("press buttonGPlusClose", "wait 2", "look"));

		string stages = game.Run("press buttonStart", "wait 1", "look");
		Assert.Contains("-- STAGE", stages);
		Assert.Contains("textCoinsAvailable01=\"0\"", stages);
		Assert.Contains("buttonRunBeginner buttonRunAdvanced buttonShop buttonFreeCoins buttonRemoveAds", stages);

		Assert.Contains("-- MAIN", game.Run("press buttonBack02", "wait 1", "look"));
		string options = game.Run("press buttonCredits", "wait 1", "look");
		Assert.Contains("-- CREDITS", options);
		// Only the On button of each sound and tips pair is listed.
		Assert.Contains("buttons: buttonClearData buttonBack01 buttonHowToOn buttonMusicOn buttonSoundOn", options);
		Assert.DoesNotContain("buttonMusicOff", options);
		// The escape key leaves the credits just as the back button would.
		Assert.Contains("-- MAIN", game.Run("key escape", "wait 1", "look"));
	}

	[Fact]
	public void CoinBalanceIsLoadedFromTheSavedDataAndKeptInStepWithTapjoy()
	{
		string prefs = System.IO.Path.GetTempFileName();
		// A later launch with 1234 saved.
		System.IO.File.WriteAllLines(prefs, new[] { "first_launch=1", "need_coins=2", "availableCoins=1234" });
		Player game = Fresh.Start("desktop", prefs);
		game.Run("wait 4.5");
		Assert.Equal(1234, LoopHandler.availableCoins);
		// The loaded balance is also written to Tapjoy's points.
		Assert.Equal(1234, TapjoyPlugin.points);
		Assert.Contains("textCoinsAvailable01=\"1234\"", game.Run("press buttonStart", "wait 1", "look"));
	}
}

using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// Sound (job 26), driven through the example's player and read from what `look` prints
public class EffectsTests
{
	// A player who has seen the tips, with some more saved values, at the title screen
	static Player Title(string platform, params string[] saved)
	{
		string prefs = Path.GetTempFileName();
		File.WriteAllLines(prefs, new[] { "first_launch=1", "need_coins=2", "howToOn=0" }.Concat(saved));
		Player game = Fresh.Start(platform, prefs);
		game.Run("wait 9", platform == "android" ? "press buttonGPlusClose" : "#", "wait 2");
		return game;
	}

	static string Line(string screen, string name) => Regex.Match(screen, name + ": (.*)\n").Groups[1].Value;

	[Fact]
	public void MenuMusicOnTheTitleInGameMusicInARunEffectsOnPressesAndPickUpsAndNothingWhenSwitchedOff()
	{
		Player game = Title("android");
		AudioSource music = GameObject.Find("Music").GetComponent<AudioSource>();
		AudioClip menu = music.clip;
		Assert.Equal("Audio/swing_the_bongos_60_loop", Line(game.Run("look"), "music"));
		Assert.Equal("Audio/SFX/ui_show_title", Line(game.Run("press buttonStart", "look"), "sound"));
		string loading = game.Run("wait 1", "press buttonRunBeginner", "wait 1", "look");
		Assert.Equal("Audio/SFX/ui_button_pressed", Line(loading, "sound"));
		Assert.Equal("none", Line(loading, "music"));
		// the in-game music, loaded for the run from the same file as the menu's, and the runner's footsteps
		Assert.Equal("Audio/swing_the_bongos_60_loop Audio/footstep_jungle", Line(game.Run("wait 2", "look"), "music"));
		Assert.NotSame(menu, music.clip);
		Assert.Equal("Audio/SFX/player_jump", Line(game.Run("wait 7", "tap", "look"), "sound"));
		for (int step = 0; step < 600 && ScoreHandler.coinsCollectedCount == 0; step++) game.Play(0.1f);
		Assert.Equal("Audio/SFX/bonus_coin", Line(game.Run("look"), "sound"));

		game = Title("android", "musicOn=0", "soundOn=0");
		Assert.Equal("none", Line(game.Run("look"), "music"));
		Assert.Equal("none", Line(game.Run("press buttonStart", "look"), "sound"));
		string quiet = game.Run("wait 1", "press buttonRunBeginner", "wait 10", "tap", "look");
		Assert.Contains("-- PLAY", quiet);
		Assert.Equal("none", Line(quiet, "music"));
		Assert.Equal("none", Line(quiet, "sound"));
	}
}

/*
 * Drives a fresh game through the Player's scripts of host events ("wait", "press", "tap", "key",
 * "look") and checks sound and visual effects by reading the named lines that `look` prints:
 * music, sound, effects, shown and buttons. Line returns the rest of one `name: ...` line, and
 * Figure pulls a single number out of one entry of the effects line, so every assertion depends on
 * that print format. Several tests set game statics directly to force a case, such as a torch in
 * hand, night, or the megabomb button, and then read the effect it leads to. The last test calls
 * GameUtility's three angle helpers directly with fixed directions.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// Sound and scene effects, driven through the example's player and read from what `look` prints, and
// GameUtility's angle helpers, which nothing in the game calls
public class EffectsTests
{
	// A player who has seen the tips, with some more saved values, at the title screen
	static Player Title(string platform, params string[] saved)
	{
		// Each call gets its own temporary file, so the saved values one test's game writes never
		// reach another test's game.
		string prefs = Path.GetTempFileName();
		// Extra saved values follow the three base lines, so Title("android", "musicOn=0",
		// "soundOn=0") writes a five-line file.
		File.WriteAllLines(prefs, new[] { "first_launch=1", "need_coins=2", "howToOn=0" }.Concat(saved));
		// Fresh.Start first restores the static fields snapshotted when the assembly loaded, so
		// counters and flags left by an earlier run do not carry over.
		Player game = Fresh.Start(platform, prefs);
		// Only android gets the buttonGPlusClose press between the two waits; other platforms pass
		// "#" in its place, so the script keeps the same shape.
		game.Run("wait 9", platform == "android" ? "press buttonGPlusClose" : "#", "wait 2");
		return game;
	}

	/// <summary>
	/// The name is used unescaped as a regex. When no such line is printed the match fails and
	/// Groups[1].Value is "", so a missing line compares as an empty string instead of throwing.
	/// </summary>
	static string Line(string screen, string name) => Regex.Match(screen, name + ": (.*)\n").Groups[1].Value;

	[Fact]
	public void MenuMusicOnTheTitleInGameMusicInARunEffectsOnPressesAndPickUpsAndNothingWhenSwitchedOff()
	{
		Player game = Title("android");
		AudioSource music = GameObject.Find("Music").GetComponent<AudioSource>();
		// The menu's clip reference is kept so that the NotSame check further down can show the
		// run loads a new clip object, even though `look` prints the same path for both.
		AudioClip menu = music.clip;
		Assert.Equal("Audio/swing_the_bongos_60_loop", Line(game.Run("look"), "music"));
		Assert.Equal("Audio/SFX/ui_show_title", Line(game.Run("press buttonStart", "look"), "sound"));
		// One second after Beginner is pressed, the button sound is the latest sound and no music
		// plays; the run's music starts only by the next look, two seconds later.
		string loading = game.Run("wait 1", "press buttonRunBeginner", "wait 1", "look");
		Assert.Equal("Audio/SFX/ui_button_pressed", Line(loading, "sound"));
		Assert.Equal("none", Line(loading, "music"));
		// the in-game music, loaded for the run from the same file as the menu's, and the runner's footsteps
		Assert.Equal("Audio/swing_the_bongos_60_loop Audio/footstep_jungle", Line(game.Run("wait 2", "look"), "music"));
		Assert.NotSame(menu, music.clip);
		Assert.Equal("Audio/SFX/player_jump", Line(game.Run("wait 7", "tap", "wait 0.1", "look"), "sound"));
		// Plays in 0.1 s steps, for at most 600 steps (60 s of game time), and stops as soon as
		// the first coin is counted, so the look that follows is taken right after the pick-up.
		for (int step = 0; step < 600 && ScoreHandler.coinsCollectedCount == 0; step++) game.Play(0.1f);
		Assert.Equal("Audio/SFX/bonus_coin", Line(game.Run("look"), "sound"));

		// A second game on a file with music and sound saved off; Title resets the statics again
		// before it starts.
		game = Title("android", "musicOn=0", "soundOn=0");
		Assert.Equal("none", Line(game.Run("look"), "music"));
		Assert.Equal("none", Line(game.Run("press buttonStart", "look"), "sound"));
		// The tap comes 10 s into the run, where the first game printed the jump sound. The PLAY
		// check confirms the run really started, so the two "none" results are not simply a screen
		// without audio.
		string quiet = game.Run("wait 1", "press buttonRunBeginner", "wait 10", "tap", "look");
		Assert.Contains("-- PLAY", quiet);
		Assert.Equal("none", Line(quiet, "music"));
		Assert.Equal("none", Line(quiet, "sound"));
	}

	[Fact]
	public void PausingARunFadesTheMusicOutAndPausesItAndResumingFadesItBackIn()
	{
		Player game = RunTests.Run("android");
		AudioSource music = GameObject.Find("Music").GetComponent<AudioSource>();
		// 0.1 s after the pause press the volume must lie strictly between full and silent, that
		// is, mid-fade. By 0.4 s it is exactly 0 and the music line reads none.
		game.Run("wait 10", "press buttonPause", "wait 0.1");
		Assert.InRange(music.volume, 0.05f, 0.95f);
		string paused = game.Run("wait 0.3", "look");
		Assert.Contains("-- PAUSE", paused);
		Assert.Equal("none", Line(paused, "music"));
		Assert.Equal(0, music.volume);
		// Once paused for a further second, the latest sound is the one the title screen also
		// plays.
		Assert.Equal("Audio/SFX/ui_show_title", Line(game.Run("wait 1", "look"), "sound"));
		// Resuming fades back in. It is still mid-fade at 0.7 s and back at volume 1 by 1.2 s,
		// while the printed music again lists the loop and the footsteps.
		game.Run("press buttonResume01", "wait 0.7");
		Assert.True(music.isPlaying);
		Assert.InRange(music.volume, 0.05f, 0.95f);
		string back = game.Run("wait 0.5", "look");
		Assert.Contains("-- PLAY", back);
		Assert.Equal("Audio/swing_the_bongos_60_loop Audio/footstep_jungle", Line(back, "music"));
		Assert.Equal(1, music.volume);
	}

	// A figure of an effect in motion as `look` prints it ("textGo scale 1.20"), or null when that effect is not in motion
	static float? Figure(string screen, string effect, string figure)
	{
		// The \b on each side keeps one effect name from matching inside a longer one. [^,]*?
		// stays lazily within that comma-separated entry, so "textGo scale 1.20" with effect
		// textGo and figure scale captures 1.20, while a figure that belongs to the next entry is
		// not taken.
		Match m = Regex.Match(Line(screen, "effects"), "\\b" + effect + "\\b[^,]*? " + figure + " (-?[\\d.]+)");
		// The number is parsed with the invariant culture so that "1.20" reads the same whatever
		// the machine's locale.
		return m.Success ? float.Parse(m.Groups[1].Value, System.Globalization.CultureInfo.InvariantCulture) : null;
	}

	[Fact]
	public void TheLogoBouncesScreensSlideButtonsFlashCyanAndTheRunsTextsZoomAndFade()
	{
		string prefs = Path.GetTempFileName();
		File.WriteAllLines(prefs, new[] { "first_launch=1", "need_coins=2", "howToOn=0" });
		Player game = Fresh.Start("desktop", prefs);
		// 4.7 s after launch the logo's scale must still be moving, somewhere between 2 and 11.5.
		// Half a second later it has left the effects line and its real localScale.x is back to 1.
		Assert.InRange(Figure(game.Run("wait 4.7", "look"), "eLANBEVIALogo", "scale").Value, 2, 11.5f);
		Assert.Null(Figure(game.Run("wait 0.5", "look"), "eLANBEVIALogo", "scale"));
		Assert.Equal(1, GameObject.Find("eLANBEVIALogo").transform.localScale.x);

		LoopHandler loop = GameObject.Find("LoopHandler").GetComponent<LoopHandler>();
		// 0.1 s after the credits press, the button's colour, the main screen's slide and, 0.3 s
		// later, the credits screen's slide are all caught mid-way, with values between 0.1 and
		// 0.9.
		string pressed = game.Run("wait 4.8", "press buttonCredits", "wait 0.1", "look");
		Assert.InRange(Figure(pressed, "buttonCredits", "colour").Value, 0.3f, 0.9f); // red fading: toward cyan
		// Figure captures only the first colour channel. This search starts at the buttonCredits
		// colour entry and looks for the first " 1.00 1.00," after it, the two channels that
		// follow.
		Assert.Contains(" 1.00 1.00,", pressed.Substring(pressed.IndexOf("buttonCredits colour")));
		Assert.InRange(Figure(pressed, "mainScreen", "x").Value, 0.1f, 0.9f);
		Assert.InRange(Figure(game.Run("wait 0.3", "look"), "creditsScreen", "x").Value, 0.1f, 0.9f);
		string credits = game.Run("wait 0.5", "look");
		// After 0.8 s in all, the slide is over: the credits screen is out of the effects line,
		// sits at the camera's x to 4 decimals, and the button is white again.
		Assert.Null(Figure(credits, "creditsScreen", "x"));
		Assert.Equal(Camera.main.transform.position.x, loop.creditsScreenTransitionScript.transform.position.x, 4);
		Assert.Equal(Color.white, loop.buttonCreditsRenderer.material.color);

		// Back from credits to a Beginner run; the look comes 1.4 s after the run was chosen.
		game.Run("press buttonBack01", "wait 1", "press buttonStart", "wait 1", "press buttonRunBeginner", "wait 1.4");
		string ready = game.Run("look");
		// Get Ready is caught part-way through its zoom, with a scale between 1 and 1.9 and a
		// faint alpha.
		Assert.InRange(Figure(ready, "textGetReady", "scale").Value, 1, 1.9f);
		Assert.InRange(Figure(ready, "textGetReady", "alpha").Value, 0.01f, 0.5f);
		string offer = game.Run("wait 0.6", "look");
		// 0.6 s later the Get Ready zoom has settled at exactly 1, while the life-up button and
		// the shoot-left text are in their own grow effects.
		Assert.Equal(1, Figure(offer, "textGetReady", "scale"));
		Assert.InRange(Figure(offer, "buttonLifeUpInGame", "scale").Value, 1.5f, 4.2f);
		Assert.InRange(Figure(offer, "textShootLeft", "scale").Value, 1.5f, 5);
		// By 1.4 s later those have settled or gone, textGetReady is printed at scale 2 and reads
		// "Run!", and textGo shows at scale 1.
		string go = game.Run("wait 1.4", "look");
		Assert.Equal(1, Figure(go, "buttonLifeUpInGame", "scale"));
		Assert.Null(Figure(go, "textShootLeft", "scale"));
		Assert.Equal(2, Figure(go, "textGetReady", "scale"));
		Assert.Equal(1, Figure(go, "textGo", "scale"));
		Assert.Contains("textGo=\"Run!\"", go);
		Assert.DoesNotContain("Get Ready!", go);
	}

	[Fact]
	public void ACavePassagesDoorsOpenAsTheRunnerReachesThemItsWallFadesAsItRunsThroughAndItsLampsFlickerAfterDark()
	{
		Player game = RunTests.Run("android");
		game.Run("wait 10");
		string reached = "";
		// reached starts as "", on which Figure returns null, so the loop always plays at least
		// one step. It ends once any Doors entry carries a "left" figure, or after 600 steps.
		for (int step = 0; step < 600 && Figure(reached, "Doors", "left") == null; step++)
		{
			game.Play(0.1f);
			reached = game.Run("look");
		}
		// The Doors object checked is the first active one whose left door has a positive world x.
		GameObject doors = Host.SceneObjects.First(g => g.name == "Doors" && g.activeInHierarchy && g.GetComponent<ObjectHandler>().doorLeftTransform.position.x > 0);
		// The runner's z must be at the doors' z or at most 8 units past it when the doors first
		// start moving.
		Assert.InRange(PlayerHandler.objectTransform.position.z - doors.transform.position.z, 0, 8);
		float left = Figure(reached, "Doors", "left").Value;
		// The right door's figure is the exact negative of the left's, so both doors open by the
		// same amount in opposite directions.
		Assert.Equal(-left, Figure(reached, "Doors", "right"));
		Assert.Equal(0.92f, Figure(reached, "FakeWall", "alpha"));
		string through = game.Run("wait 0.5", "look");
		// Half a second later the left figure has grown by 0.75, to 2 decimals, and the fake
		// wall's alpha has dropped from 0.92 into 0.3–0.9.
		Assert.Equal(left + 0.75f, Figure(through, "Doors", "left").Value, 2);
		Assert.InRange(Figure(through, "FakeWall", "alpha").Value, 0.3f, 0.9f);

		// the lamps of the canyon side's passage are put out by day; after dark they are mostly on, off now and then
		string lamps = "";
		// Plays until any Lamp entry appears; 0.1 s later two lamps print as off in daylight.
		for (int step = 0; step < 600 && !lamps.Contains("Lamp"); step++)
		{
			game.Play(0.1f);
			lamps = Line(game.Run("look"), "effects");
		}
		Assert.Contains("Lamp off, Lamp off", game.Run("wait 0.1", "look"));
		// Night is forced by setting envTime directly, and 3 s are played before sampling so that
		// the change is under way.
		StageHandler.envTime = StageHandler.ENV_NIGHT;
		game.Play(3);
		int on = 0, off = 0;
		// 40 samples 0.1 s apart, adding up every "Lamp on" and "Lamp off" entry across all lamps
		// shown.
		for (int step = 0; step < 40; step++)
		{
			game.Play(0.1f);
			string look = Line(game.Run("look"), "effects");
			on += Regex.Matches(look, "Lamp on").Count;
			off += Regex.Matches(look, "Lamp off").Count;
		}
		// At least one "off", but no more than a third of the "on" count, using integer division:
		// with on = 90, off must be between 1 and 30.
		Assert.InRange(off, 1, on / 3);
	}

	[Fact]
	public void ATorchShotAndAMegabombsMeteorsBlastGrowingToTheirSizeThenShrinkingAway()
	{
		Player game = RunTests.Run("android");
		game.Run("wait 10");
		// the torch as its pick-up gives it (BonusHandler), then one throw
		PlayerHandler.axeEnabled = false;
		PlayerHandler.torchEnabled = true;
		PlayerHandler.currentTorchShoots = PlayerHandler.maxTorchShoots;
		game.Run("hold buttonActionShoot 0.1");
		// Twelve looks 0.1 s apart, 1.2 s in all. First throws if no explosion ever shows, which
		// fails the test. The blast must start small (0.3–0.5), peak between 1 and 1.5, and be
		// gone by the last look.
		var torch = Enumerable.Range(0, 12).Select(i => Figure(game.Run("wait 0.1", "look"), "Explosion", "scale")).ToList();
		Assert.InRange(torch.First(x => x != null).Value, 0.3f, 0.5f);
		Assert.InRange(torch.Max(x => x ?? 0), 1, 1.5f);
		Assert.Null(torch.Last());

		// the megabomb button, as a saved girl may offer it (BonusHandler), pressed: meteors fall and blast to size 2
		LoopHandler.needMegabombButton = true;
		// The flag is set directly; 0.2 s later the button must be listed on the buttons line.
		string offered = game.Run("wait 0.2", "look");
		Assert.Contains("buttonMegabombInGame", Line(offered, "buttons"));
		game.Run("press buttonMegabombInGame");
		// Thirty looks over 3 s. At least one must carry the meteor whistle, the largest explosion
		// scale must be 1.8–2.1, and the highest alpha seen must reach 1, with looks that show no
		// explosion counting as 0.
		var meteors = Enumerable.Range(0, 30).Select(i => game.Run("wait 0.1", "look")).ToList();
		Assert.Contains(meteors, m => Line(m, "sound") == "Audio/SFX/meteor_whistle");
		var blast = meteors.Select(m => Figure(m, "Explosion", "scale")).ToList();
		Assert.InRange(blast.Max(x => x ?? 0), 1.8f, 2.1f);
		Assert.Equal(1, meteors.Select(m => Figure(m, "Explosion", "alpha") ?? 0).Max());
	}

	[Fact]
	public void TheFirstTipsFingerShowsTheFourSlidesInTurnAndTheNextTipsArrowGoesToAndFroTowardTheShootButton()
	{
		string prefs = Path.GetTempFileName();
		// Unlike the other saved files, this one leaves out howToOn=0, so the tips are shown.
		File.WriteAllLines(prefs, new[] { "first_launch=1", "need_coins=2" });
		Player game = Fresh.Start("android", prefs);
		game.Run("wait 9", "press buttonGPlusClose", "wait 2", "press buttonStart", "wait 1", "press buttonRunBeginner", "wait 8");
		// Sixty looks over 6 s, each of which must still show the first tip.
		var slides = Enumerable.Range(0, 60).Select(i => game.Run("wait 0.1", "look")).ToList();
		Assert.All(slides, s => Assert.Contains("howTo0", Line(s, "shown")));
		// Shown returns the first sampled look whose shown line contains the given arrow; First
		// throws if that arrow never appears.
		string Shown(string arrow) => slides.First(s => Line(s, "shown").Contains(arrow));
		// The four names are sorted by the index of the first look that shows each arrow, and that
		// order must come out as Left, Right, Up, Down.
		Assert.Equal(new[] { "Left", "Right", "Up", "Down" }, new[] { "Left", "Right", "Up", "Down" }.OrderBy(a => slides.IndexOf(Shown("fingerArrow" + a))));
		Assert.True(slides.Min(s => Figure(s, "finger", "at") ?? 0) < -0.1f && slides.Max(s => Figure(s, "finger", "at") ?? 0) > 0.1f, "it slides both ways");
		// The finger must have moved past 0.1 on both sides and be back at 0, to 2 decimals, in
		// the last look.
		Assert.Equal(0, Figure(slides.Last(), "finger", "at").Value, 2);

		game.Run("press buttonResume02", "wait 1");
		var arrow = Enumerable.Range(0, 25).Select(i => game.Run("wait 0.1", "look")).ToList();
		Assert.All(arrow, s => Assert.Contains("howTo1 arrow", Line(s, "shown")));
		// The regex skips the first value after "arrow at" and takes the second, so ys is the
		// arrow's y offset in each of 25 looks.
		var ys = arrow.Select(s => float.Parse(Regex.Match(Line(s, "effects"), "arrow at \\S+ (\\S+)").Groups[1].Value, System.Globalization.CultureInfo.InvariantCulture)).ToList();
		// The arrow must swing below zero, to between -0.03 and -0.01, and above it, to between
		// 0.005 and 0.03.
		Assert.InRange(ys.Min(), -0.03f, -0.01f);
		Assert.InRange(ys.Max(), 0.005f, 0.03f);
	}

	[Fact]
	public void PooledActorsAreLetGoOnceOutOfSightAndTheSurfaceWavesUnlessTheGameIsPaused()
	{
		Player game = RunTests.Run("android");
		game.Run("wait 10");
		EnemyHandler enemy = null;
		// Plays until the first enemy that is both visible and active in the hierarchy, or for 600
		// steps.
		for (int step = 0; step < 600 && enemy == null; step++)
		{
			game.Play(0.1f);
			enemy = Host.SceneObjects.Select(g => g.GetComponent<EnemyHandler>()).FirstOrDefault(e => e != null && e.isVisible && e.gameObject.activeInHierarchy);
		}
		Assert.False(enemy.isFree);
		// Up to 100 further steps of 0.1 s, stopping early if the enemy's z reaches 30 past the
		// runner's. Either way, the enemy must then be freed, invisible and inactive.
		for (int step = 0; step < 100 && enemy.transform.position.z < PlayerHandler.objectTransform.position.z + 30; step++) game.Play(0.1f);
		Assert.True(enemy.isFree);
		Assert.False(enemy.isVisible);
		Assert.False(enemy.gameObject.activeSelf);

		Mesh surface = GameObject.Find("Surface").GetComponent<MeshFilter>().mesh;
		var heights = Enumerable.Range(0, 30).Select(i => { game.Run("wait 0.1"); return surface.vertices.Select(v => v.z).ToArray(); }).ToList();
		// Thirty samples 0.1 s apart; every vertex height must stay within ±2.
		Assert.All(heights, z => Assert.All(z, h => Assert.InRange(h, -2, 2)));
		Assert.True(heights.Distinct().Count() > 20, "it waves");
		// The surface mesh has four vertices whose x values must be -8, 8, -8, 8, in that order.
		Assert.Equal(new[] { -8f, 8, -8, 8 }, surface.vertices.Select(v => v.x));
		// Escape pauses the game. The heights read then must be unchanged after another second.
		game.Run("key escape", "wait 0.5");
		Assert.True(LoopHandler.gameInPause);
		float[] paused = surface.vertices.Select(v => v.z).ToArray();
		game.Run("wait 1");
		Assert.Equal(paused, surface.vertices.Select(v => v.z));
	}

	[Fact]
	public void TheSpriteTablesFilledAtLoadCutEachAtlasIntoItsFrames()
	{
		Player game = Fresh.Start("android");
		// 5 s after launch the effects line must report 71 frame tables.
		Assert.Contains("SpriteInfo 71 frame tables", Line(game.Run("wait 5", "look"), "effects"));
		// Each tuple is a frame count and its frame size in UV units: 8 frames of 0.25 by 0.5 fill
		// 4 columns and 2 rows.
		foreach (var (count, width, height) in new[] { (1, 1f, 1f), (2, 0.5f, 1f), (4, 0.5f, 0.5f), (8, 0.25f, 0.5f), (16, 0.25f, 0.25f) })
		{
			// Fields are fetched by name, SPRITE_X{count}_FRAME_{01..count}. A name that does not
			// exist makes GetField return null, and the test fails with an exception.
			var frames = Enumerable.Range(1, count).Select(i => (Vector2[])typeof(SpriteInfo).GetField("SPRITE_X" + count + "_FRAME_" + i.ToString("00")).GetValue(null)).ToList();
			Assert.All(frames, f => Assert.Equal(4, f.Length));
			Assert.All(frames, f => Assert.Equal((width, height), (f.Max(v => v.x) - f.Min(v => v.x), f.Max(v => v.y) - f.Min(v => v.y))));
			// Counting distinct lower-left corners checks that no two frames of one table start at
			// the same cell.
			Assert.Equal(count, frames.Select(f => (f.Min(v => v.x), f.Min(v => v.y))).Distinct().Count());
			Assert.All(frames, f => Assert.All(f, v => Assert.True(v.x >= 0 && v.x <= 1 && v.y >= 0 && v.y <= 1)));
			if (count == 16) // played in turn, the sixteen go down one column after the other
				Assert.Equal(Enumerable.Range(0, 16).Select(i => (i / 4 * 0.25f, 0.75f - i % 4 * 0.25f)), frames.Select(f => (f.Min(v => v.x), f.Min(v => v.y))));
		}
	}

	[Fact]
	public void EachOrientedAngleHelperGivesTheSignedAngleBetweenTwoDirections()
	{
		// the first counts counter-clockwise from the first direction to the second, the other two clockwise;
		// the fast one takes unit directions
		Vector3 right = Vector3.right, up = Vector3.up, upLeft = new Vector3(-1, 1, 0).normalized, downLeft = new Vector3(-1, -1, 0).normalized;
		// Slow1 gets `to` scaled by 3 and Slow2 gets `from` scaled by 2, so lengths other than 1
		// are tested. From upLeft (135°) to right (0°), the counter-clockwise angle is -135, so
		// the two clockwise helpers must give +135.
		foreach (var (from, to, counterClockwise) in new[] { (right, up, 90f), (up, right, -90f), (upLeft, right, -135f), (upLeft, downLeft, 90f) })
		{
			Assert.Equal(counterClockwise, GameUtility.ComputeOrientedAngleSlow1(from, to * 3), 3);
			Assert.Equal(-counterClockwise, GameUtility.ComputeOrientedAngleSlow2(from * 2, to), 3);
			Assert.Equal(-counterClockwise, GameUtility.ComputeOrientedAngleFast(from, to), 3);
		}
		// Two parallel directions of different length give 0 from each helper.
		Assert.Equal(new[] { 0f, 0, 0 }, new[] { GameUtility.ComputeOrientedAngleSlow1(up, up * 2), GameUtility.ComputeOrientedAngleSlow2(up, up * 2), GameUtility.ComputeOrientedAngleFast(up, up) });
	}
}

/*
 * Drives a started game through script lines (wait, press, look, steer, tap, key) and checks the
 * text screen it reports: the get-ready stage, the road blocks laid ahead and recycled behind,
 * lane changes and jumps on phone and desktop, and the environment changes with their bonus and
 * level rise, ending with a pit killing the runner. Run writes a saved-data file in which the tips
 * were already seen, and Begin starts the game on it and presses through to a Beginner run, so
 * each test begins on the play screen. Distance and Road pull block names and metre marks out of a
 * look screen.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;
using static Runner;

// A run, driven through the example's player: the stage, the runner, the road, steering and jumping, environments
public class RunTests
{
	// A player who has seen the tips starts a Beginner run
	public static Player Run(string platform, params string[] saved)
	{
		// Each call gets its own new temporary file, so the saved data of one test does not reach
		// another.
		string prefs = Path.GetTempFileName();
		// The three fixed keys come first and any extra lines follow, so Run("android",
		// "availableCoins=5") writes four lines.
		File.WriteAllLines(prefs, new[] { "first_launch=1", "need_coins=2", "howToOn=0" }.Concat(saved));
		return Begin(platform, prefs);
	}

	// A Beginner run on the saved data, started as a user would
	public static Player Begin(string platform, string prefs)
	{
		Player game = Fresh.Start(platform, prefs);
		// Only android needs the sign-in frame closed after the splash; other platforms get "#" in
		// that slot instead of a press.
		game.Run("wait 9", platform == "android" ? "press buttonGPlusClose" : "#", "wait 2", "press buttonStart", "wait 1", "press buttonRunBeginner");
		return game;
	}

	/// <summary>
	/// Takes the first signed whole number directly followed by "m", so "JungleRoad01 -12m" gives
	/// -12.
	/// </summary>
	static int Distance(string block) => int.Parse(Regex.Match(block, "(-?\\d+)m").Groups[1].Value);
	/// <summary>
	/// Takes the rest of the "road: " line and splits it on comma and space, giving one entry per
	/// block; with no road line the result is a single empty string.
	/// </summary>
	static string[] Road(string screen) => Regex.Match(screen, "road: (.*)\n").Groups[1].Value.Split(", ");

	[Fact]
	public void ARunSaysGetReadyOffersTheLifeUpThenLaysTheRoadAheadAndRecyclesItBehind()
	{
		Player game = Run("android");
		string ready = game.Run("wait 3", "look");
		Assert.Contains("-- PLAY", ready);
		Assert.Contains("textGetReady=\"Get Ready!\"", ready);
		Assert.Contains("textLifeUpMsg=\"Use Armor?\" textLifeUpCount=\"x5\"", ready);
		Assert.Contains("buttons: buttonPause buttonLifeUpInGame", ready);
		Assert.Contains("runner: middle lane, height 0.0, jungle day, level 1, generator off", ready);
		Assert.Equal(new[] { "JungleRoad01", "JungleRoad01", "JungleRoad02", "JungleRoad01", "JungleRoad02" }, Road(ready).Select(b => b.Split(' ')[0]));
		// Pairs each distance with the next to get the gaps between blocks, so marks 0, 101, 201,
		// 301, 401 give 101, 100, 100, 100.
		Assert.Equal(new[] { 101, 100, 100, 100 }, Road(ready).Select(Distance).Zip(Road(ready).Select(Distance).Skip(1), (a, b) => b - a));

		string running = game.Run("wait 7", "look");
		Assert.DoesNotContain("buttonLifeUpInGame", running);
		Assert.Contains("generator on", running);
		// No time passes between the two looks, so the metre count must not change.
		Assert.Equal(0, Metres(running) - Metres(game.Run("look")));
		game.Play(1);
		int metres = Metres(game.Run("look"));
		game.Play(10);
		string later = game.Run("look");
		// Ten seconds of play must add 100 to 160 metres, which is 10 to 16 metres a second.
		Assert.InRange(Metres(later) - metres, 100, 160);
		Assert.True(Road(later).Select(Distance).Max() > Road(ready).Select(Distance).Max(), "a block passed by is laid again ahead");

		// a road block made with two pits only opens both
		BlockHandler twoPits = Host.SceneObjects.Select(g => g.GetComponent<BlockHandler>()).First(b => b != null && b.pitsRendererList.Length == 3);
		twoPits.pitsRendererList = twoPits.pitsRendererList.Take(2).ToArray();
		// Init runs after the list is cut, so the block works from the two remaining pits.
		twoPits.Init();
		// With PIT_PROB at 100, the assertion below expects every remaining pit to open.
		LevelsConfigurator.PIT_PROB = 100;
		twoPits.EnablePits();
		// An open pit has its renderer off while every collider below it, inactive ones included,
		// stays enabled.
		Assert.All(twoPits.pitsRendererList, pit => Assert.True(!pit.enabled && pit.GetComponentsInChildren(typeof(Collider), true).All(edge => ((Collider)edge).enabled)));
	}

	[Fact]
	public void TiltAndTapOnAPhoneOrTheArrowKeysOnDesktopSteerTheRunnerBetweenLanesAndJump()
	{
		foreach (var (platform, jump) in new[] { ("android", "tap"), ("desktop", "key up") })
		{
			Player game = Run(platform);
			// Twelve seconds take the run past the get-ready phase, so steering is live.
			game.Run("wait 12");
			Assert.Contains("runner: right lane, height 0.0", game.Run("steer 1 0.5", "look"));
			// Steering -1 for a full second carries the runner from the right lane past the middle
			// one to the left.
			Assert.Contains("runner: left lane, height 0.0", game.Run("steer -1 1", "look"));
			Match up = Regex.Match(game.Run(jump, "wait 0.2", "look"), "runner: left lane, height ([0-9.]+)");
			// The height is parsed with the invariant culture because the screen writes it with a
			// dot.
			Assert.InRange(float.Parse(up.Groups[1].Value, System.Globalization.CultureInfo.InvariantCulture), 1.5f, 3.3f);
			// After another 0.8 seconds the jump is over and the runner is back at height 0.0.
			Assert.Contains("runner: left lane, height 0.0", game.Run("wait 0.8", "look"));
		}
	}

	[Fact]
	public void JungleCaveAndCanyonFollowOneAnotherEachWorth500ShownAsAPlaytimeBonusAndALevelUpThenThePitsOfTheHarderRoadKill()
	{
		Player game = Run("android");
		game.Run("wait 10");
		string[] names = { "jungle", "cave", "canyon" }, times = { "day", "sunset", "night" };
		var passed = new List<string>();
		int env = StageHandler.actualEnv;
		// Steps of 0.1 seconds, at most 1800 of them (180 seconds of play), stopping after four
		// environment changes.
		for (int step = 0; step < 1800 && passed.Count < 4; step++)
		{
			float score = ScoreHandler.currentScore;
			game.Play(0.1f);
			if (StageHandler.actualEnv == env) continue;
			env = StageHandler.actualEnv;
			// The environment equal to STAGE_02_STATE is recorded without a time of day, which is
			// why "cave" in the expected list has none.
			passed.Add(names[env] + (env == StageHandler.STAGE_02_STATE ? "" : " " + times[StageHandler.envTime]));
			// The score gained in the step must be at least ENV_SCORE, with up to 20 more for the
			// distance run in that same step.
			Assert.InRange(ScoreHandler.currentScore - score, StageHandler.ENV_SCORE, StageHandler.ENV_SCORE + 20);
			// One more step lets the bonus texts reach the screen before the look.
			game.Play(0.1f);
			string bonus = game.Run("look");
			Assert.Equal("Playtime Bonus", Text(bonus, "textPlaytimeMsg"));
			Assert.Equal("+500pts", Text(bonus, "textPlaytimeScore"));
			// The pit chance rises by 3 for each level past the first, so level 4 gives 9.
			Assert.Equal(3 * (StageHandler.currentLevel - 1), LevelsConfigurator.PIT_PROB);
		}
		Assert.Equal(new[] { "cave", "canyon day", "cave", "jungle sunset" }, passed);
		Assert.Equal(4, StageHandler.currentLevel);

		// the runner keeps to the lane of an open pit with nothing else on the way, and falls in
		for (int step = 0; step < 600 && PlayerHandler.state != PlayerHandler.DEAD; step++)
		{
			// Reads each "name distance lane" entry of the look screen into a tuple.
			var ahead = Regex.Matches(game.Run("look"), "(\\w+) (-?\\d+)m (left|middle|right)").Select(m => (what: m.Groups[1].Value, d: int.Parse(m.Groups[2].Value), lane: m.Groups[3].Value));
			// A pit is chosen only if its lane holds nothing other than pits and the listed
			// pickups up to 5 metres beyond it.
			var pit = ahead.FirstOrDefault(p => p.what == "pit" && !ahead.Any(o => o.lane == p.lane && o.d < p.d + 5 && !Regex.IsMatch(o.what, "^(pit|Coin|Star|Magnet|Wpn|Girl)")));
			// With no such pit, FirstOrDefault returns the default tuple, whose name is null, so
			// the run simply goes on.
			if (pit.what == null) { game.Play(0.1f); continue; }
			float x = PlayerHandler.objectTransform.position.x, target = pit.lane == "left" ? 3.5f : pit.lane == "right" ? -3.5f : 0;
			// Steers in proportion to the distance from the pit's lane, 1.5 units for a full
			// steer, so from x 0 to the left lane (3.5) the value -2.33 is clamped to -1.
			game.Run("steer " + Mathf.Clamp((x - target) / 1.5f, -1, 1).ToString(System.Globalization.CultureInfo.InvariantCulture) + " 0.1");
		}
		Assert.Equal(PlayerHandler.PIT, PlayerHandler.causeOfDeath);
		Assert.Contains("-- GAMEOVER", game.Run("wait 4", "look"));
	}
}

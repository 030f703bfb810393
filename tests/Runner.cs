using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;

// Plays a run as a user would: looks at what stands on the road ahead of the runner and answers with the example's
// steer and jump lines, a tenth of a second at a time
static class Runner
{
	/// <summary>
	/// The lane centres are left, middle and right; left is positive x, and a positive steer moves
	/// the runner toward negative x.
	/// </summary>
	static readonly float[] lanes = { 3.5f, 0, -3.5f };

	// The run goes on with the generator stopped (once it has started), so that only what a test places comes
	public static Player Quiet(this Player game)
	{
		// The 8 s let the generator start before it is switched off, as the comment above
		// requires.
		game.Run("wait 8");
		ElementsGenerator.generationEnabled = false;
		game.Run("wait 3");
		return game;
	}

	// A place on the road ahead of the runner
	public static Vector3 Ahead(float distance, float x = 0) => new Vector3(x, ElementsGenerator.currentYGenPos, PlayerHandler.objectTransform.position.z - distance);

	// A free actor of the generator's pools, by the name of its prefab
	public static T Pooled<T>(string prefab) where T : Component =>
		Host.SceneObjects.Where(g => g.name == prefab + "(Clone)").SelectMany(g => g.GetComponentsInChildren(typeof(T), true).Cast<T>())
			.First(c => (bool)c.GetType().GetField("isFree").GetValue(c));

	public static string Text(string screen, string name) => Regex.Match(screen, name + "=\"([^\"]*)\"").Groups[1].Value;
	/// <summary>
	/// Drops the trailing m, so "123m" gives 123.
	/// </summary>
	public static int Metres(string screen) => int.Parse(Text(screen, "textPlayScore").TrimEnd('m'));

	// Plays until the time is up or the runner is down, shooting at what can be shot in its lane if asked;
	// the lines it gave are added to the script
	public static void Play(this Player game, float seconds, bool shoot = false, StringBuilder script = null)
	{
		// Stops early once the runner is dead, so the script only holds lines played while alive.
		for (float t = 0; t < seconds && PlayerHandler.state != PlayerHandler.DEAD; t += 0.1f)
		{
			string line = Next(shoot);
			game.Run(line);
			script?.AppendLine(line);
		}
	}

	static string Next(bool shoot)
	{
		Vector3 at = PlayerHandler.objectTransform.position;
		var threats = Threats(at).ToList();
		(float d, bool low, bool target) Nearest(float x) =>
			threats.Where(t => Math.Abs(t.x - x) < t.half + 0.7f).Select(t => (t.d, t.low, t.target)).DefaultIfEmpty((99f, false, false)).Min();
		// A threat covers a lane when the lane centre lies within its half width plus 0.7; a clear
		// lane reads 99 m, and Min compares the distance first.
		var ahead = lanes.Select(Nearest).ToArray();
		// The current lane is the nearest centre; x 2.0 is the left lane, 1.5 from 3.5.
		int lane = Array.IndexOf(lanes, lanes.OrderBy(x => Math.Abs(x - at.x)).First()), best = lane;
		// Only targets in its own lane between 7 and 25 m ahead are shot at.
		if (shoot && ahead[lane].target && ahead[lane].d > 7 && ahead[lane].d < 25) return "hold buttonActionShoot 0.1";
		// The runner changes lane only when something lies within 16 m. Another lane must be more
		// than 1 m freer, and a move two lanes over needs the middle clear beyond 8 m.
		if (ahead[lane].d < 16)
			for (int i = 0; i < 3; i++)
				if (ahead[i].d > ahead[best].d + 1 && (Math.Abs(i - lane) == 1 || ahead[1].d > 8)) best = i;
		// It jumps only when keeping its lane, over a low threat less than 3 m ahead, and only
		// while on the ground.
		if (best == lane && ahead[lane].low && ahead[lane].d < 3 && at.y <= PlayerHandler.PLAYER_BASE_Y + 0.01f)
			return LoopHandler.devicePlatform == LoopHandler.PLATFORM_DESKTOP ? "key up" : "tap";
		float dx = at.x - lanes[best];
		// Within 0.05 of the lane centre it just waits; a gap of 3.5 steers at the full 1.
		return Math.Abs(dx) < 0.05f ? "wait 0.1" : "steer " + Mathf.Clamp(dx / 1.5f, -1, 1).ToString("0.00", CultureInfo.InvariantCulture) + " 0.1";
	}

	// What can stop the runner: live colliders of enemies, obstacles, enemy shots and pits, as far ahead as their near side
	// and as wide as their box; those lower than a jump are marked low, those above the runner's head are left out, and
	// enemies and the obstacles that break are targets
	static IEnumerable<(float x, float half, float d, bool low, bool target)> Threats(Vector3 at)
	{
		foreach (GameObject go in Host.SceneObjects)
		{
			// Only layers from ENEMY_01 to ENEMY_03 count.
			if (!go.activeInHierarchy || go.layer < StageHandler.ENEMY_01 || go.layer > StageHandler.ENEMY_03) continue;
			Collider c = go.GetComponent<Collider>();
			if (c == null || !c.enabled) continue;
			Vector3 s = go.transform.lossyScale, center, half;
			if (c is BoxCollider box) { center = go.transform.TransformPoint(box.center); half = Vector3.Scale(box.size, s) * 0.5f; }
			else { var sphere = (SphereCollider)c; center = go.transform.TransformPoint(sphere.center); half = Vector3.one * sphere.radius * Mathf.Abs(s.x); }
			// A negative scale would give negative half sizes.
			half = new Vector3(Math.Abs(half.x), Math.Abs(half.y), Math.Abs(half.z));
			// The run heads toward negative z: a runner at z 0 and a centre at -10 with half depth
			// 1 gives 9.
			float d = at.z - center.z - half.z;
			// Keeps things from 1 m behind to 40 m ahead whose bottom is at most 2 m up.
			if (d < -1 || d > 40 || center.y - half.y > 2) continue;
			int type = go.GetComponent<ElementHandler>() is ElementHandler o ? o.type : -1;
			bool target = go.GetComponent<EnemyHandler>() != null || type == ElementHandler.TYPE_HUT || type >= ElementHandler.TYPE_PLANT;
			yield return (center.x, half.x, d, center.y + half.y <= 1.01f, target);
		}
	}
}

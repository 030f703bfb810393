// The host's part: runs the frames, delivers the input of a script (one host event a line) and prints the screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// Drives the game one script line at a time: each command runs whole frames through Host and then
/// returns the text it prints.
/// </summary>
public class Player
{
	readonly bool touchScreen;
	public bool quit => Host.quitRequested;

	public Player(string platform, string prefsPath, int seed)
	{
		// Only "desktop" and "ios" are recognised; any other platform string runs as Android.
		Application.platform = platform == "desktop" ? RuntimePlatform.LinuxPlayer : platform == "ios" ? RuntimePlatform.IPhonePlayer : RuntimePlatform.Android;
		// Desktop gets mouse clicks and both phone platforms get touches; Touch branches on this
		// flag.
		touchScreen = Application.platform != RuntimePlatform.LinuxPlayer;
		Host.prefsPath = prefsPath;
		Host.seed = seed;
		Scenes.Register();
		Host.LoadLevel(0);
	}

	// Runs one line of the input script; returns what it prints
	public string Run(string line)
	{
		string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		// Blank lines and lines that start with # do nothing and print nothing.
		if (words.Length == 0 || words[0].StartsWith("#")) return "";
		string arg = words.Length > 1 ? words[1] : null;
		// With no third word the hold time is zero seconds, so Touch keeps the press down for
		// exactly one frame.
		string held = words.Length > 2 ? words[2] : "0"; // how long a tap or hold lasts
		switch (words[0])
		{
			case "wait": Frames(Seconds(arg)); return "";
			case "press": return Press(arg);
			// The tap always lands at 2% of the screen width and at mid height. The object word is
			// ignored, and only the third word, the hold time, is used.
			case "tap": Touch(new Vector3(Screen.width * 0.02f, Screen.height * 0.5f, 0), Seconds(held)); return "";
			case "hold": { GameObject go = GameObject.Find(arg); if (go == null) return "hold: " + arg + " is not on screen\n"; Touch(ScreenPoint(go), Seconds(held)); return ""; }
			// The key counts as held for one frame. keysDown is cleared inside Frames after that
			// frame, and keys is cleared here.
			case "key": Input.keys.Add(arg); Input.keysDown.Add(arg); Frames(1); Input.keys.Clear(); return "";
			case "steer":
				Input.acceleration = new Vector3(float.Parse(arg, CultureInfo.InvariantCulture), 0, 0);
				Input.horizontal = Input.acceleration.x;
				// steer needs both a tilt and a duration in seconds. The tilt goes back to zero
				// after that many frames.
				Frames(Seconds(words[2]));
				Input.acceleration = Vector3.zero; Input.horizontal = 0;
				return "";
			case "answer":
				if (EtceteraAndroid.openAlert == null) return "answer: no alert is open\n";
				// An alert is an array of title, message and then button labels from index 2.
				// Labels can contain spaces, so every word after the command is joined back
				// together.
				if (!EtceteraAndroid.openAlert.Skip(2).Contains(string.Join(" ", words.Skip(1)))) return "answer: the alert has no button " + string.Join(" ", words.Skip(1)) + "\n";
				EtceteraAndroidManager.alertButtonClicked(string.Join(" ", words.Skip(1)));
				Frames(1);
				return "";
			case "pause": Host.Pause(true); return "";
			case "resume": Host.Pause(false); return "";
			case "look": return Look();
			case "quit": Application.Quit(); return "";
			default: return "unknown command: " + line + "\n";
		}
	}

	/// <summary>
	/// Converts seconds to whole frames, rounded to the nearest. For example, if frameTime were
	/// 0.02, "0.5" would give 25 frames.
	/// </summary>
	static int Seconds(string s) => (int)Math.Round(float.Parse(s, CultureInfo.InvariantCulture) / Host.frameTime);

	void Frames(int count)
	{
		// Stops early once the game has asked to quit, so no later frame runs after a quit.
		for (int i = 0; i < count && !quit; i++)
		{
			Host.Frame();
			// The "down" flags must last exactly one frame. A touch that began is turned
			// Stationary after its first frame, so Began is seen only once.
			Input.keysDown.Clear();
			Input.mouseButtonsDown[0] = false;
			if (Input.touches.Length > 0 && Input.touches[0].phase == TouchPhase.Began) Input.touches[0].phase = TouchPhase.Stationary;
		}
	}

	// Waits (up to ten seconds) until the game takes input on the object: it is on screen, no screen slides,
	// the state has settled and the button is released; then taps it once
	string Press(string name)
	{
		// The bound is ten seconds' worth of frames, checked one frame at a time.
		for (int i = 0; i < Seconds("10"); i++)
		{
			GameObject go = GameObject.Find(name);
			ButtonStandardHandler button = go == null ? null : go.GetComponent<ButtonStandardHandler>();
			bool sliding = Host.SceneObjects.Any(g => g.activeInHierarchy && g.GetComponent<ScreenTransition>() is ScreenTransition t && t.state != ScreenTransition.NONE);
			// Input counts as settled on the splash screen or whenever the loop is in its update
			// substate.
			bool settled = LoopHandler.loopMainState == LoopHandler.SPLASH_STATE || LoopHandler.loopSubState == LoopHandler.UPDATE_STATE;
			// An object without a ButtonStandardHandler only has to be on screen; a button must
			// also be back in its released state.
			if (go != null && !sliding && settled && (button == null || button.state == ButtonStandardHandler.RELEASED))
			{
				Touch(ScreenPoint(go), 0);
				return "";
			}
			Frames(1);
		}
		return "press: " + name + " is not on screen\n";
	}

	static Vector3 ScreenPoint(GameObject go) => Camera.main.WorldToScreenPoint(go.transform.position);

	// A touch (phone) or a mouse click (desktop) at a screen point, held for some frames after the first
	void Touch(Vector3 point, int heldFrames)
	{
		if (touchScreen) Input.touches = new[] { new Touch { position = point, phase = TouchPhase.Began } };
		else { Input.mousePosition = point; Input.mouseButtons[0] = Input.mouseButtonsDown[0] = true; }
		// The first frame presses and heldFrames more keep it down. Only then are both the touch
		// and the mouse button released.
		Frames(1 + heldFrames);
		Input.touches = new UnityEngine.Touch[0];
		Input.mouseButtons[0] = false;
	}

	static readonly string[] envNames = { "jungle", "cave", "canyon" }, timeNames = { "day", "sunset", "night" };

	// The run: the runner's lane and height, the environment, the road blocks and what stands on the road ahead
	static string Run()
	{
		Vector3 at = PlayerHandler.objectTransform.position;
		// The lane comes from x. Above 1.6 is "left" and below -1.6 is "right", so x = 2 reads as
		// left and x = 0.5 as middle.
		string Lane(float x) => x > 1.6f ? "left" : x < -1.6f ? "right" : "middle";
		var road = new List<(float, string)>();
		var ahead = new List<(float, string)>();
		foreach (GameObject go in Host.SceneObjects)
		{
			if (!go.activeInHierarchy) continue;
			// d is the runner's z minus the object's z. Non-road objects are listed only when d
			// lies between -5 and 80, but meteors are listed at any distance.
			float d = at.z - go.transform.position.z;
			Transform actor = go.transform;
			while (actor.parent != null && !actor.name.EndsWith("(Clone)")) actor = actor.parent;
			string name = actor.name.Replace("(Clone)", "");
			bool meteor = go.GetComponent<MeteorHandler>() != null; // a megabomb's meteors fall far ahead
			if (go.GetComponent<BlockHandler>() != null) road.Add((d, name + " " + d.ToString("0") + "m"));
			else if ((d < -5 || d > 80) && !meteor) continue;
			else if (meteor || go.GetComponent<EnemyHandler>() is EnemyHandler e && e.state != EnemyHandler.DEAD || go.GetComponent<ElementHandler>() is ElementHandler o && o.state != ElementHandler.DEAD
				|| go.GetComponent<BonusHandler>() != null || go.GetComponent<EnemyShootHandler>() is EnemyShootHandler h && h.state != EnemyHandler.DEAD || go.GetComponent<RagdollHandler>() != null || go.layer == StageHandler.ENEMY_03 && go.GetComponent<Collider>().enabled && go.name == "PitEdge" && go.transform.localPosition.z < 0)
				ahead.Add((d, (go.layer == StageHandler.ENEMY_03 ? "pit" : name) + " " + d.ToString("0") + "m " + Lane(go.transform.position.x)));
		}
		// Tuples compare their first item first, so both lists come out ordered by distance.
		road.Sort(); ahead.Sort();
		bool generating = ElementsGenerator.generationEnabled && GameObject.Find("ElementsGenerator").GetComponent<ElementsGenerator>().enabled;
		// the form it runs in (a dinosaur of Dino mode), the armor of a life-up and the invincibility field, as far as they show
		string shows = string.Concat(new[] { "TRex", "Triceratops", "Ptero", "Armor", "InvincibilityField" }.Where(part => GameObject.Find(part) != null).Select(part => ", " + part))
			+ (ScoreHandler.enemiesEatenCount > 0 ? ", eaten " + ScoreHandler.enemiesEatenCount : "") + (ScoreHandler.enemiesBlastedCount > 0 ? ", blasted " + ScoreHandler.enemiesBlastedCount : "");
		// Height is measured from PLAYER_BASE_Y. An environment or time of -1 prints "-" instead
		// of indexing the name tables.
		return string.Format(CultureInfo.InvariantCulture, "runner: {0} lane, height {1:0.0}, {2} {3}, level {4}, generator {5}{6}\n", Lane(at.x), at.y - PlayerHandler.PLAYER_BASE_Y,
				StageHandler.actualEnv >= 0 ? envNames[StageHandler.actualEnv] : "-", StageHandler.envTime >= 0 ? timeNames[StageHandler.envTime] : "-", StageHandler.currentLevel, generating ? "on" : "off", shows)
			+ "road: " + string.Join(", ", road.Select(b => b.Item2)) + "\n" + "ahead: " + string.Join(", ", ahead.Select(a => a.Item2)) + "\n";
	}

	static readonly string[] stateNames = { "SPLASH", "MAIN", "CREDITS", "STAGE", "SHOP_ITEMS", "SHOP_COINS", "PLAY", "PAUSE", "GAMEOVER", "MISSIONS" };

	// The screen: the loop state, what is shown, the texts, the buttons, the music and an open alert
	public string Look()
	{
		var shown = new List<string>();
		var texts = new List<string>();
		var buttons = new List<string>();
		var playing = new List<string>();
		foreach (GameObject go in Host.SceneObjects)
		{
			if (!go.activeInHierarchy) continue;
			if (go.GetComponent<AudioSource>() is AudioSource a && a.isPlaying && !a.mute) playing.Add(a.clip.name);
			Renderer r = go.GetComponent<Renderer>();
			// Renderers that are disabled or fully transparent are treated as not shown at all.
			if (r != null && (!r.enabled || r.material.color.a <= 0)) continue;
			// A point more than half a screen width from the centre lies on a screen slid out of
			// view.
			if (r != null && Mathf.Abs(Camera.main.WorldToScreenPoint(go.transform.position).x - Screen.width / 2f) > Screen.width / 2f) continue; // on a screen slid out (either side)
			if (go.GetComponent<Collider>() != null && go.name.StartsWith("button")) buttons.Add(go.name);
			else if (go.GetComponent<TextMesh>() is TextMesh t) { if (t.text != "") texts.Add(go.name + "=\"" + t.text.Replace("\n", " ") + "\""); }
			else if (r != null && go.transform.parent != null && go.transform.root == Camera.main.transform)
				shown.Add(go.name + (r.material.mainTexture is Texture icon && icon.name.Contains("UIIcons_") ? "(" + icon.name.Substring(icon.name.IndexOf("UIIcons_") + 8) + ")" : "")
					+ (go.name == "energyBarForeground" ? "(" + Math.Round(go.transform.localScale.y * 100) + "%)" : "")); // how full the energy bar of Dino mode is
		}
		// Level 0 is the loader, which has no loop state to look up.
		string state = Host.loadedLevel == 0 ? "LOADER" : stateNames[LoopHandler.loopMainState];
		string screen = string.Format(CultureInfo.InvariantCulture, "-- {0} at {1:0.0}s\n", state, Time.time)
			+ "shown: " + string.Join(" ", shown) + "\n" + "texts: " + string.Join(" ", texts) + "\n"
			+ "buttons: " + string.Join(" ", buttons) + "\n" + "music: " + (playing.Count > 0 ? string.Join(" ", playing) : "none") + "\n" + Effects.Look();
		// The run section is added only while the runner's transform exists.
		if (PlayerHandler.objectTransform) screen += Run();
		if (EtceteraAndroid.openAlert is string[] alert)
			screen += "alert: " + alert[0] + ": " + alert[1].Replace("\n", " ") + " [" + string.Join("] [", alert.Skip(2)) + "]\n";
		return screen;
	}
}

// The game's two scenes, composed in code in their plainest working form (the Unity scenes are not here):
// scene 0 is the loader, scene 1 the game with its camera, UI screens, audio, loop handler and stage.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// Host.LoadLevel runs scenes[index], so the order of these adds sets the level numbers: Loader
	/// becomes level 0 and Game level 1. Clearing first keeps a second call from adding them twice.
	/// </summary>
	public static void Register()
	{
		Host.scenes.Clear();
		Host.scenes.Add(Loader);
		Host.scenes.Add(Game);
	}

	/// <summary>
	/// Each object Make creates, looked up by its name. A later object with the same name replaces
	/// the earlier entry, which is why Game clears the table first. The holder pass at the end of
	/// Game reads it.
	/// </summary>
	static readonly Dictionary<string, GameObject> made = new Dictionary<string, GameObject>();

	/// <summary>
	/// The parent is set before the local position, so the position is taken relative to that
	/// parent. A name listed in places overrides the x, y and z passed in, so the button layout
	/// lives in that one table.
	/// </summary>
	static GameObject Make(string name, Transform parent, float x = 0, float y = 0, float z = 0)
	{
		var go = new GameObject(name);
		made[name] = go;
		go.transform.parent = parent;
		go.transform.localPosition = places.TryGetValue(name, out Vector3 place) ? place : new Vector3(x, y, z);
		return go;
	}

	/// <summary>
	/// The MeshRenderer is added beside the TextMesh, so each text has a renderer that the game can
	/// switch on and off.
	/// </summary>
	static TextMesh Text(string name, Transform parent, string text = "")
	{
		GameObject go = Make(name, parent);
		go.AddComponent<MeshRenderer>();
		TextMesh mesh = go.AddComponent<TextMesh>();
		mesh.text = text;
		return mesh;
	}

	static void Loader()
	{
		// It is tagged MainCamera so that Camera.main finds it.
		Camera cam = Make("Camera", null, 0, 0, -10).AddComponent<Camera>();
		cam.tag = "MainCamera";
		TextMesh loading = Text("textLoadingGame", null, "Loading...");
		// The loader script lives on the loading text's object and is given both texts to write
		// into.
		GameLoader loader = loading.gameObject.AddComponent<GameLoader>();
		loader.loadingTextMesh = loading;
		loader.timerTextMesh = Text("textLoadingTip", null, "Cave Dino Rush");
	}

	// Which UI screen (the object its ScreenTransition slides) holds each element of LoopHandler; the rest is the HUD
	static readonly Dictionary<string, string> screens = new Dictionary<string, string>
	{
		["mainScreenTransitionScript"] = "eGameTitle buttonStart buttonMoreGames buttonSocialGaming buttonCredits buttonQuit gameTitleParticleFX",
		["creditsScreenTransitionScript"] = "buttonClearData buttonHowToOn buttonMusicOn buttonSoundOn buttonHowToOff buttonMusicOff buttonSoundOff buttonBack01 textGameVersion textSpecialThanks textThankYou_1 textThankYou_2 textThankYou_3 textThankYou_4",
		["stagesScreenTransitionScript"] = "eCoin01 buttonRunBeginner buttonRunAdvanced buttonShop buttonFreeCoins buttonBack02 buttonRemoveAds textCoinsAvailable01",
		["shopItemsScreenTransitionScript"] = "eCoin02 buttonItemPurchase01 buttonItemPurchase02 buttonItemPurchase03 buttonItemPurchase04 buttonItemPurchase05 buttonItemPurchase06 buttonItemPurchase07 buttonItemPurchase08 buttonItemPurchase09 buttonItemPurchase10 buttonItemPurchase11 buttonShopExtender buttonBuyCoins buttonBack03 textCoinsAvailable02 eItems eItem01Levels eItem02Levels eItem03Levels eItem04Levels eItem05Levels eItem06Levels eItem07Levels eItem08Levels eItem09Levels textItem01Cost textItem02Cost textItem03Cost textItem04Cost textItem05Cost textItem06Cost textItem07Cost textItem08Cost textItem09Cost textShopMegabombCost textShopLifeUpCost textShopMegabombCount textShopLifeUpCount shopExtenderExtraText",
		["shopCoinsScreenTransitionScript"] = "eCoin03 eCoins buttonCoinsPurchase01 buttonCoinsPurchase02 buttonCoinsPurchase03 buttonCoinsPurchase04 buttonCoinsPurchase05 buttonBack04 textCoinsAvailable03",
		["pauseScreenTransitionScript"] = "buttonMenu01 buttonResume01 textPause",
		["gameoverScreenTransitionScript"] = "eGameOverFrame01 eGameOverFrame02 eGameOverFrame03 eGameOverFrame04 eGameOverFrame05 eGameOverCoin eGameOverStar buttonMenu02 buttonRetry buttonShop02 textGameOver textStatBonusPlaytime textStatEnemiesKilled textStatStarsPicked textStatCoinsCollected textStatTotalScore",
		["missionsScreenTransitionScript"] = "eCoin04 eMissionFrame02InGame eMissionFrame03InGame eMissionFrame04InGame buttonResume03 textMissions textCurrentMission02 textMissionInfoMsg textMissionRewardMsg textMissionCoinsCount",
	};

	// Places of the buttons that AdjustToCurrentScreen does not place, and the wide ones
	static readonly Dictionary<string, Vector3> places = new Dictionary<string, Vector3>
	{
		["buttonStart"] = new Vector3(0, -0.06f, 0),
		["buttonRunBeginner"] = new Vector3(0, 0.16f, 0), ["buttonRunAdvanced"] = new Vector3(0, 0.1f, 0),
		["buttonShop"] = new Vector3(0, 0.04f, 0), ["buttonFreeCoins"] = new Vector3(0, -0.02f, 0),
		["buttonShopExtender"] = new Vector3(0.2f, -0.12f, 0),
		["buttonGPlusClose"] = new Vector3(0.15f, 0.15f, 0), ["buttonGPlusSignIn"] = new Vector3(0, -0.05f, 0),
	};
	/// <summary>
	/// Adds the places of the numbered shop and coin buttons, which follow a regular pattern
	/// instead of being listed in the table.
	/// </summary>
	static Scenes()
	{
		// The shop buttons form a grid of three columns, 0.2 apart, with rows 0.07 apart. Button 5
		// has (5-1)%3 = 1 and (5-1)/3 = 1, so it sits at (0, 0.11); button 11 lands at (0, -0.03).
		for (int i = 1; i <= 11; i++) places["buttonItemPurchase" + i.ToString("00")] = new Vector3(-0.2f + 0.2f * ((i - 1) % 3), 0.18f - 0.07f * ((i - 1) / 3), 0);
		// The coin buttons form one column that steps down by 0.06: button 1 at y 0.18, button 5
		// at y -0.06.
		for (int i = 1; i <= 5; i++) places["buttonCoinsPurchase" + i.ToString("00")] = new Vector3(0, 0.24f - 0.06f * i, 0);
	}
	static readonly string wideButtons = "buttonRunBeginner buttonRunAdvanced buttonShop buttonFreeCoins";

	// The scene's fixed labels (the game writes the other texts itself)
	static readonly Dictionary<string, string> labels = new Dictionary<string, string>
	{
		["textLoading"] = "Loading...", ["textGameVersion"] = "v1.0", ["textSpecialThanks"] = "Special Thanks",
		["textThankYou_1"] = "to you", ["textThankYou_2"] = "for playing", ["textThankYou_3"] = "Cave Dino Rush", ["textThankYou_4"] = "Thank You!",
		["textPause"] = "Paused", ["textGameOver"] = "Game Over", ["textMissions"] = "Mission Complete!",
		["textPlaytimeMsg"] = "Playtime Bonus", ["textBossMsg"] = "Boss Defeated", ["textLifeUpMsg"] = "Use Armor?",
		["textMissionRewardMsg"] = "Reward:",
	};
	static readonly string simpleTexts = "textPause textGameOver textMissions textGirlsCount textEnemyCount textShootLeft textPlaytimeMsg textPlaytimeScore textBossMsg textBossScore";

	static void Game()
	{
		// Names left from an earlier build of this scene must not be found by the holder pass
		// below.
		made.Clear();
		// made first, so that it wakes first: its start-up sets the screen figures that the tips and the stage read as they wake
		LoopHandler loop = Make("LoopHandler", null).AddComponent<LoopHandler>();
		Camera cam = Make("Camera", null, 0, 4, -12).AddComponent<Camera>();
		cam.tag = "MainCamera";
		// An orthographic size of 0.3 makes the view 0.6 units high, the range that the places
		// above are laid out in.
		cam.orthographicSize = 0.3f;
		Make("StreetPlane", null).layer = StageHandler.STREET_PLANE;

		GameObject audio = Make("AudioManager", null);
		AudioManager audioManager = audio.AddComponent<AudioManager>();
		audioManager.ASMusic = Make("Music", audio.transform).AddComponent<AudioSource>();
		audioManager.ASSounds = Make("Sounds", audio.transform).AddComponent<AudioSource>();

		// The UI hangs under the camera, one unit in front of it, so it moves with the camera.
		Transform ui = Make("UI", cam.transform, 0, 0, 1).transform;
		var parents = new Dictionary<string, Transform>();
		foreach (var screen in screens)
		{
			// Each screen gets an object named after its key minus "TransitionScript", for example
			// "mainScreen", and its ScreenTransition slides that object.
			GameObject go = Make(screen.Key.Replace("TransitionScript", ""), ui);
			ScreenTransition transition = go.AddComponent<ScreenTransition>();
			transition.screenTransform = go.transform;
			// The key is also the name of the LoopHandler field that receives the transition,
			// found by reflection.
			typeof(LoopHandler).GetField(screen.Key).SetValue(loop, transition);
			// Records each listed element's screen so that the field loop below can parent it
			// there.
			foreach (string name in screen.Value.Split(' ')) parents[name] = go.transform;
		}
		Transform hud = Make("HUD", ui).transform;
		// This frame holds the buttonGPlus elements and starts hidden.
		Transform gPlusFrame = Make("frameGPlus", ui).transform;
		gPlusFrame.gameObject.AddComponent<MeshRenderer>();
		gPlusFrame.gameObject.SetActive(false);

		// Builds one scene object for each public LoopHandler field, choosing what to make by the
		// field's type and taking the object's name from the field's name.
		foreach (FieldInfo field in typeof(LoopHandler).GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			// For example "buttonStartRenderer" gives "buttonStart" and "eItemsRendererList" gives
			// "eItems". "RendererList" is stripped before "Renderer" so that no "List" is left
			// over.
			string name = field.Name.Replace("RendererList", "").Replace("Renderer", "").Replace("Collider", "");
			// An element listed on no screen goes under the G+ frame when its name starts with
			// buttonGPlus, and under the HUD otherwise.
			Transform parent = parents.TryGetValue(name, out Transform p) ? p : name.StartsWith("buttonGPlus") ? gPlusFrame : hud;
			// Of the single images, only bgBlack starts shown.
			if (field.FieldType == typeof(MeshRenderer)) field.SetValue(loop, Element(name, parent, name == "bgBlack"));
			else if (field.FieldType == typeof(MeshRenderer[]))
			{
				// The array already stored in the field sets how many elements are made. They are
				// named by index, for example eItems0 and eItems1, and written back into that same
				// array.
				var list = (MeshRenderer[])field.GetValue(loop);
				for (int i = 0; i < list.Length; i++) list[i] = Element(name + i, parent, false);
			}
			else if (field.FieldType == typeof(TextMesh))
			{
				TextMesh text = Text(name, parent, labels.TryGetValue(name, out string label) ? label : "");
				// a text that comes and goes is hidden until its handler brings it in: a screen's title is done once in,
				// the ammo stays until a dinosaur takes over, the notes go after a second
				if (simpleTexts.Contains(name))
				{
					SimpleTextHandler handler = text.gameObject.AddComponent<SimpleTextHandler>();
					handler.textTransform = text.transform;
					handler.type = "textPause textGameOver textMissions".Contains(name) ? 0 : name == "textShootLeft" ? 2 : 1;
					handler.waitTTL = 1;
					text.renderer.enabled = false;
				}
				// the scores float up for a second
				if (name == "textEnemyScore" || name == "textGirlScore")
				{
					ScoreOnScreenHandler score = text.gameObject.AddComponent<ScoreOnScreenHandler>();
					score.textTransform = text.transform;
					score.waitTTL = 1;
				}
				// Every text starts inactive. The holder pass below turns on those that sit on
				// another element, and the game shows the others.
				text.gameObject.SetActive(false);
				field.SetValue(loop, text);
			}
			else if (field.FieldType == typeof(Collider))
			{
				BoxCollider box = Make(name, parent).AddComponent<BoxCollider>();
				// The tiny box is scaled with its object, as every box is. Element gives buttons
				// the same size.
				box.size = new Vector3(0.01f, 0.01f, 0.01f);
				field.SetValue(loop, box);
			}
			else if (field.FieldType == typeof(ParticleSystem))
			{
				GameObject go = Make(name, parent);
				go.AddComponent<MeshRenderer>();
				field.SetValue(loop, go.AddComponent<ParticleSystem>());
			}
			else if (field.FieldType == typeof(GameObject))
			{
				// Each GameObject field of LoopHandler gets a hidden text object that reads "More
				// upgrades".
				GameObject go = Text(name, parent, "More upgrades").gameObject;
				go.SetActive(false);
				field.SetValue(loop, go);
			}
		}
		// Each built object that has a holder is moved under it and switched on, so it shows and
		// hides together with its holder. Every holder name must have been made, or made[holder]
		// throws.
		foreach (GameObject go in new List<GameObject>(made.Values))
			if (Holder(go.name) is string holder)
			{
				go.transform.parent = made[holder].transform;
				go.SetActive(true);
			}
		// The in-game mission frame pops up by itself through its BounceEffect in auto-popup mode.
		loop.frameCurrentMissionScript = loop.eMissionFrameInGameRenderer.gameObject.AddComponent<BounceEffect>();
		loop.frameCurrentMissionScript.type = BounceEffect.AUTO_POPUP_TYPE;
		loop.energyBarForegroundTransform = loop.energyBarForegroundRenderer.transform;
		loop.energyBarBackgroundMeshFilter = loop.energyBarBackgroundRenderer.gameObject.AddComponent<MeshFilter>();
		loop.energyBarForegroundMeshFilter = loop.energyBarForegroundRenderer.gameObject.AddComponent<MeshFilter>();
		loop.eLANBEVIALogoRenderer.gameObject.AddComponent<LogoEffectHandler>();
		SetMissions(loop);

		GameObject stage = Make("Stage", null);
		StageHandler stageHandler = stage.AddComponent<StageHandler>();
		// The host loop gives disabled scripts neither Start nor Update, so this stage script, and
		// the score, start-text and generator scripts below that are also disabled, stay idle
		// until something enables them.
		stageHandler.enabled = false;
		stageHandler.levelConfigScript = stage.AddComponent<LevelsConfigurator>();
		stageHandler.scoreScript = stage.AddComponent<ScoreHandler>();
		stageHandler.scoreScript.enabled = false;
		stageHandler.scoreScript.textCombo = Text("textCombo", hud);
		stageHandler.scoreScript.textCoins = Text("textCoins", hud);
		stageHandler.scoreScript.eCoinRenderer = Element("eCoin", hud, false);
		Simple2TextHandler startText = Make("StartGameText", hud).AddComponent<Simple2TextHandler>();
		startText.enabled = false;
		startText.textMsg01 = Text("textGetReady", startText.transform, "Get Ready!");
		startText.textMsg02 = Text("textGo", startText.transform, "Run!");
		startText.textMsg01Transform = startText.textMsg01.transform;
		startText.textMsg02Transform = startText.textMsg02.transform;
		startText.textMsg01.gameObject.SetActive(false);
		startText.textMsg02.gameObject.SetActive(false);
		stageHandler.startGameTextScript = startText;
		stageHandler.dayLight = Make("DayLight", null);
		stageHandler.sunsetLight = Make("SunsetLight", null);
		stageHandler.nightLight = Make("NightLight", null);
		stageHandler.skyDayTransform = Make("SkyDay", null).transform;
		stageHandler.skySunsetTransform = Make("SkySunset", null).transform;
		stageHandler.skyNightTransform = Make("SkyNight", null).transform;
		Stage(stageHandler);
		ElementsGenerator generator = Make("ElementsGenerator", null).AddComponent<ElementsGenerator>();
		generator.enabled = false;
		Generator(generator);
		stageHandler.generatorScript = generator;
		loop.stageScript = stageHandler;

		HowToPlayManager howTo = Make("HowToPlayManager", hud).AddComponent<HowToPlayManager>();
		// One background image per how-to page, HOW_TO_COUNT in all; each page's transform is its
		// image's transform.
		howTo.howToTransformList = new Transform[LoopHandler.HOW_TO_COUNT];
		howTo.bgRendererList = new MeshRenderer[LoopHandler.HOW_TO_COUNT];
		for (int i = 0; i < LoopHandler.HOW_TO_COUNT; i++)
		{
			howTo.bgRendererList[i] = Element("howTo" + i, howTo.transform, false);
			howTo.howToTransformList[i] = howTo.bgRendererList[i].transform;
		}
		for (int i = 1; i <= 14; i++)
			typeof(HowToPlayManager).GetField("element" + i.ToString("00") + "Renderer").SetValue(howTo, Element("howToElement" + i, howTo.transform, false));
		loop.howToManagerScript = howTo;
		SceneEffects(loop, howTo);
	}

	// The element an element sits on and shows with (the others are switched on and off by the game itself):
	// a shop item's icon, cost and level marks sit on its button, the coin packs' coins on theirs
	static string Holder(string name)
	{
		// The item number is the two digits after the prefix, so "eItem07Levels" and
		// "textItem07Cost" both give 7. "eItems..." names give 0 here because they lack "Levels".
		int k = name.StartsWith("eItem") && name.Contains("Levels") ? int.Parse(name.Substring(5, 2))
			: name.StartsWith("textItem") ? int.Parse(name.Substring(8, 2)) : 0;
		// Items 1 to 4 sit on buttons 01 to 04. Items 5 to 9 skip buttons 05 and 06, which hold
		// the LifeUp and Megabomb texts (see holders), so item 7 sits on button 09.
		if (k > 0) return "buttonItemPurchase" + (k <= 4 ? k : k + 2).ToString("00");
		// Image n sits on button n + 1, so eItems3 sits on button 04.
		if (name.StartsWith("eItems")) return "buttonItemPurchase" + (int.Parse(name.Substring(6)) + 1).ToString("00");
		// There are four coin images per pack: eCoins0 to eCoins3 sit on button 01, and eCoins7
		// sits on button 02.
		if (name.StartsWith("eCoins")) return "buttonCoinsPurchase" + (int.Parse(name.Substring(6)) / 4 + 1).ToString("00");
		// Any other name has a holder only if it is listed; null leaves the object where the field
		// loop put it.
		return holders.TryGetValue(name, out string holder) ? holder : null;
	}
	static readonly Dictionary<string, string> holders = new Dictionary<string, string>
	{
		["textShopLifeUpCost"] = "buttonItemPurchase05", ["textShopLifeUpCount"] = "buttonItemPurchase05",
		["textShopMegabombCost"] = "buttonItemPurchase06", ["textShopMegabombCount"] = "buttonItemPurchase06",
		["eGameOverCoin"] = "eGameOverFrame01", ["eGameOverStar"] = "eGameOverFrame01", ["gameTitleParticleFX"] = "eGameTitle",
		["eCoinInGame"] = "eCurrentWpn", ["textCoinsCount"] = "eCurrentWpn", ["textCurrentMission"] = "eMissionFrameInGame",
	};

	// A UI image; a button ("button..." but the "...Off" marks) also gets a collider and its handler script
	static MeshRenderer Element(string name, Transform parent, bool active)
	{
		GameObject go = Make(name, parent);
		MeshRenderer renderer = go.AddComponent<MeshRenderer>();
		// "...Off" names are the off marks of the credit screen's toggles, and they get no
		// collider or handler.
		if (name.StartsWith("button") && !name.EndsWith("Off"))
		{
			// Wide buttons are stretched to 14 by 3.5, which also stretches their 0.01 collider to
			// 0.14 by 0.035.
			if (wideButtons.Contains(name)) go.transform.localScale = new Vector3(14, 3.5f, 3.5f);
			go.AddComponent<BoxCollider>().size = new Vector3(0.01f, 0.01f, 0.01f);
			// In-game buttons other than the action buttons get a BounceEffect instead of the
			// standard button handler.
			if (name.EndsWith("InGame") && !name.StartsWith("buttonAction")) go.AddComponent<BounceEffect>();
			else go.AddComponent<ButtonStandardHandler>();
		}
		go.SetActive(active);
		return renderer;
	}

	// The mission thresholds: ten girl, distance and hunt missions, five Dino-mode and meteor missions
	static void SetMissions(LoopHandler loop)
	{
		// The thresholds grow in equal steps: girl missions 2, 4 … 20, distance 500 … 5000, and
		// hunts 10 … 100.
		for (int i = 0; i < 10; i++)
		{
			loop.saveGirlTypeMissions[i] = 2 + 2 * i;
			loop.walkMilesTypeMissions[i] = 500 + 500 * i;
			loop.killEnemyTypeMissions[i] = 10 + 10 * i;
		}
		for (int i = 0; i < 5; i++)
		{
			// Both kinds run 5, 10 … 25.
			loop.killEnemyDinoModeTypeMissions[i] = 5 + 5 * i;
			loop.killEnemyWithMeteorTypeMissions[i] = 5 + 5 * i;
		}
	}
}

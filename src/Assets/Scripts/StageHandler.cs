/*
 * Builds and recycles the track for an endless runner. It instantiates fixed pools of jungle,
 * canyon, cave and passage blocks once. After that, each frame it moves the first off-screen block
 * of the needed type to the end of the track, following the player's current direction. Update
 * drives two state machines: stageState (initializing, waiting for the start signal, updating,
 * clearing) and, while updating, envSubState. On a timer, envSubState closes off crossings,
 * inserts a passage block and swaps the live pool, so the track cycles jungle, cave, canyon, cave,
 * jungle. Public statics are shared with PlayerHandler, LoopHandler, ScoreHandler and the
 * generator and config scripts, which set the direction, death and start flags read here. Init
 * must run first, since it fills the pools, enables the component and sets INITIALIZING. Clear
 * resets state, while ClearFinal destroys every child object and restores the menu camera and
 * render settings.
 */
using System;

using UnityEngine;

using System.Collections;

/// <summary>
/// Holds both the shared static game values and the per-scene stage state; the statics outlive this
/// component and are reset only by Clear.
/// </summary>
[Serializable]
public class StageHandler : MonoBehaviour
{
	[NonSerialized]
	public static int PLAYER = 8;

	[NonSerialized]
	public static int ENEMY_01 = 9;

	[NonSerialized]
	public static int ENEMY_02 = 10;

	[NonSerialized]
	public static int ENEMY_03 = 11;

	[NonSerialized]
	public static int AVOID_GEN = 12;

	[NonSerialized]
	public static int BONUS_GIRL = 13;

	[NonSerialized]
	public static int BONUS_WEAPON = 14;

	[NonSerialized]
	public static int BONUS_COIN = 15;

	[NonSerialized]
	public static int BONUS_STAR = 16;

	[NonSerialized]
	public static int BONUS_MAGNET = 17;

	[NonSerialized]
	public static int MAGNET_FIELD = 18;

	[NonSerialized]
	public static int INVINCIBILITY_FIELD = 19;

	[NonSerialized]
	public static int STREET_PLANE = 20;

	[NonSerialized]
	public static int RAGDOLL = 21;

	[NonSerialized]
	public static int END_OF_ENV = 22;

	[NonSerialized]
	public static int NEAR_GALLERY = 23;

	[NonSerialized]
	public static int GALLERY = 24;

	[NonSerialized]
	public static int GEN_POINT = 25;

	[NonSerialized]
	public static int START_GEN = 26;

	[NonSerialized]
	public static int STOP_GEN = 27;

	[NonSerialized]
	public static int EXPLOSION = 28;

	[NonSerialized]
	public static int OPEN_DOOR = 29;

	[NonSerialized]
	public static int PLAYER_SHOOT = 30;

	[NonSerialized]
	public static int CHANGE_FOOTSTEP = 31;

	/// <summary>
	/// String constants used as Unity tags or names; NEED_DESTROY selects the children CleanUpScene
	/// destroys, and GEN_OBJECT is the tag CreatePlayer searches for to find the generation point.
	/// </summary>
	[NonSerialized]
	public static String NEED_DESTROY = "need_destroy";

	[NonSerialized]
	public static String LIGHT_OBJECT = "light_object";

	[NonSerialized]
	public static String LIGHT_FX = "light_fx";

	[NonSerialized]
	public static String LIGHT_FX_2 = "light_fx_2";

	[NonSerialized]
	public static String ENV_BASIC = "env_basic";

	[NonSerialized]
	public static String GEN_OBJECT = "gen_object";

	[NonSerialized]
	public static String COIN_01 = "coin_01";

	[NonSerialized]
	public static String COIN_02 = "coin_02";

	[NonSerialized]
	public static String COIN_03 = "coin_03";

	[NonSerialized]
	public static String COIN_04 = "coin_04";

	[NonSerialized]
	public static String COIN_05 = "coin_05";

	[NonSerialized]
	public static String MONSTER = "monster";

	[NonSerialized]
	public static String DOOR_ENTER = "door_enter";

	[NonSerialized]
	public static String DOOR_EXIT = "door_exit";

	[NonSerialized]
	public static String WPN_AXE = "wpn_axe";

	[NonSerialized]
	public static String WPN_BOOMERANG = "wpn_boomerang";

	[NonSerialized]
	public static String WPN_SPEAR = "wpn_spear";

	[NonSerialized]
	public static String WPN_TORCH = "wpn_torch";

	[NonSerialized]
	public static String WPN_STONE = "wpn_stone";

	[NonSerialized]
	public static String WPN_FIREBALL = "wpn_fireball";

	[NonSerialized]
	public static String WPN_EXPLOSION = "wpn_explosion";

	[NonSerialized]
	public static String JUNGLE_FOOTSTEP = "jungle_footstep";

	[NonSerialized]
	public static String CAVE_FOOTSTEP = "cave_footstep";

	[NonSerialized]
	public static String METEOR = "meteor";

	[NonSerialized]
	public static String OBSTACLE_SMALL = "obstacle_small";

	[NonSerialized]
	public static String CAVEMAN_ATK_RANGE = "caveman_atk_range";

	/// <summary>
	/// NONE (-1) is the shared unset sentinel; INITIALIZING has no initializer and so is 0, giving
	/// stageState the values 0 to 3 that Update switches on.
	/// </summary>
	[NonSerialized]
	public static int NONE = -1;

	[NonSerialized]
	public static int INITIALIZING;

	[NonSerialized]
	public static int WAITING = 1;

	[NonSerialized]
	public static int UPDATING = 2;

	[NonSerialized]
	public static int CLEARING = 3;

	/// <summary>
	/// Camera poses as world position and Euler angles: Init applies the in-game pair and
	/// ClearFinal restores the menu pair.
	/// </summary>
	[NonSerialized]
	public static Vector3 CAM_MENU_POS = new Vector3(0, 0, 5);

	[NonSerialized]
	public static Vector3 CAM_MENU_ROT = new Vector3(0, -180, 0);

	[NonSerialized]
	public static Vector3 CAM_INGAME_POS = new Vector3(0, 4, 0);

	[NonSerialized]
	public static Vector3 CAM_INGAME_ROT = new Vector3(20, 180, 0);

	/// <summary>
	/// Lane offsets along x, 2.8 units either side of the centre, with left on positive x.
	/// </summary>
	[NonSerialized]
	public static Vector3 LANE_LEFT_POS = new Vector3(2.8f, 0, 0);

	[NonSerialized]
	public static Vector3 LANE_MIDDLE_POS = new Vector3(0, 0, 0);

	[NonSerialized]
	public static Vector3 LANE_RIGHT_POS = new Vector3(-2.8f, 0, 0);

	/// <summary>
	/// Unset, so 0; every block start position is STAGE_Z_POS + DEFAULT_BLOCK_LENGTH * 0.2 = 0 +
	/// 100 * 0.2 = 20.
	/// </summary>
	[NonSerialized]
	public static float STAGE_Z_POS;

	/// <summary>
	/// Step added to the placement cursor after a block of each kind: straight roads and cave
	/// tunnels advance 100, crossings 50, passage entries 25.
	/// </summary>
	[NonSerialized]
	public static float DEFAULT_BLOCK_LENGTH = 100;

	[NonSerialized]
	public static float CROSS_BLOCK_LENGTH = 50;

	[NonSerialized]
	public static float PASSAGE_BLOCK_LENGTH = 25;

	/// <summary>
	/// Seconds each environment lasts before Update starts the change sequence, compared against
	/// stageUpTimer, which sums clamped frame times.
	/// </summary>
	[NonSerialized]
	public static float STAGE_01_TTL = 12;

	[NonSerialized]
	public static float STAGE_02_TTL = 6;

	[NonSerialized]
	public static float STAGE_03_TTL = 12;

	/// <summary>
	/// Environment ids held in envState and actualEnv: 0 selects the jungle pool, 1 the cave pool,
	/// 2 the canyon pool.
	/// </summary>
	[NonSerialized]
	public static int STAGE_01_STATE;

	[NonSerialized]
	public static int STAGE_02_STATE = 1;

	[NonSerialized]
	public static int STAGE_03_STATE = 2;

	/// <summary>
	/// Steps of the envSubState transition; STOP_GEN_ENV_CROSS_STATE defaults to 0, so Update walks
	/// 0, 1, 2, 3 and then returns to NONE.
	/// </summary>
	[NonSerialized]
	public static int WAIT_ENV_CROSS_DISABLE_STATE = 1;

	[NonSerialized]
	public static int GEN_END_ENV_BLOCK_STATE = 2;

	[NonSerialized]
	public static int WAIT_END_ENV_STATE = 3;

	[NonSerialized]
	public static int GEN_ENV_BOSS_STATE = 4;

	[NonSerialized]
	public static int WAIT_ENV_BOSS_DEFEAT_STATE = 5;

	[NonSerialized]
	public static int STOP_GEN_ENV_CROSS_STATE;

	/// <summary>
	/// Block type ids compared against BlockHandler.blockType; JUNGLE_ROAD_01 defaults to 0.
	/// </summary>
	[NonSerialized]
	public static int JUNGLE_ROAD_01;

	[NonSerialized]
	public static int JUNGLE_ROAD_02 = 1;

	[NonSerialized]
	public static int JUNGLE_CROSS = 2;

	[NonSerialized]
	public static int CAVE_UNDERGROUND = 3;

	[NonSerialized]
	public static int CAVE_PASSAGE_ENTER = 4;

	[NonSerialized]
	public static int CAVE_PASSAGE_EXIT = 5;

	[NonSerialized]
	public static int CANYON_ROAD = 6;

	[NonSerialized]
	public static int CANYON_CROSS = 7;

	/// <summary>
	/// Time-of-day ids for envTime; ENV_DAY defaults to 0, and each return to the jungle advances
	/// day, sunset, night and back to day.
	/// </summary>
	[NonSerialized]
	public static int ENV_SUNSET = 1;

	[NonSerialized]
	public static int ENV_NIGHT = 2;

	[NonSerialized]
	public static int ENV_DAY;

	/// <summary>
	/// Values of stageMode; SaveData picks the leaderboard by them, and any other value posts no
	/// score.
	/// </summary>
	[NonSerialized]
	public static int BEGINNER_MODE;

	[NonSerialized]
	public static int ADVANCED_MODE = 1;

	/// <summary>
	/// A distance award fires when the player is at least 2.5 units from lastPlayerPos and adds
	/// DIST_SCORE; finishing an environment change adds ENV_SCORE.
	/// </summary>
	[NonSerialized]
	public static float MIN_DIST_FOR_SCORE = 2.5f;

	[NonSerialized]
	public static int DIST_SCORE = 1;

	[NonSerialized]
	public static int ENV_SCORE = 500;

	/// <summary>
	/// Outer state for Update; NONE means idle, and it is reached again after CLEARING.
	/// </summary>
	[NonSerialized]
	public static int stageState = NONE;

	[NonSerialized]
	public static int currentLevel = NONE;

	[NonSerialized]
	public static int lastLevel = NONE;

	[NonSerialized]
	public static int stageMode = NONE;

	[NonSerialized]
	public static int stageStartLevel;

	[NonSerialized]
	public static Vector3 lastPlayerPos = Vector3.zero;

	/// <summary>
	/// When set, the next running frame raises currentLevel by one and passes the previous level to
	/// the config and generator scripts.
	/// </summary>
	[NonSerialized]
	public static bool needLevelUp;

	[NonSerialized]
	public static bool playerRecreated;

	[NonSerialized]
	public static int MSG_NONE = -1;

	[NonSerialized]
	public static int needMessageType = MSG_NONE;

	/// <summary>
	/// Running distance counter advanced in Update; lastDistTraveled keeps the value from before
	/// the latest step.
	/// </summary>
	[NonSerialized]
	public static int distTraveled;

	[NonSerialized]
	public static int lastDistTraveled;

	[NonSerialized]
	public static int destroyedBossCount;

	[NonSerialized]
	public static int envBossLevel = 1;

	[NonSerialized]
	public static bool envBossMode;

	[NonSerialized]
	public static bool envBossDefeated;

	/// <summary>
	/// Seconds spent in the current environment; it grows only while envSubState is NONE and is
	/// zeroed when a transition completes.
	/// </summary>
	float stageUpTimer;

	/// <summary>
	/// Duration limit for the current environment, copied from one of the STAGE_xx_TTL constants.
	/// </summary>
	float stageUpTTL;

	/// <summary>
	/// Raised when a transition starts closing crossings and lowered when it completes. This class
	/// only clears reachedEndOfEnv, and WAIT_END_ENV_STATE waits for it to become true.
	/// </summary>
	[NonSerialized]
	public static bool stopEnvCrossGen;

	[NonSerialized]
	public static bool reachedEndOfEnv;

	/// <summary>
	/// envState is the pool new blocks come from, and it switches as soon as the passage block is
	/// placed. actualEnv follows it only when the transition completes, so the two differ while the
	/// player is still running toward the passage.
	/// </summary>
	[NonSerialized]
	public static int envTime = NONE;

	[NonSerialized]
	public static int envState = NONE;

	[NonSerialized]
	public static int actualEnv = NONE;

	/// <summary>
	/// Current step of the environment transition; NONE between transitions.
	/// </summary>
	int envSubState;

	/// <summary>
	/// Decides where the next cave exit leads: 0 goes to canyon, 1 goes back to jungle.
	/// </summary>
	int envCounter;

	/// <summary>
	/// Type BlocksPlacement will take from the pool next; lastPlacedBlock is the type just placed,
	/// and it decides how far the cursor moves before the following block.
	/// </summary>
	int nextNeededBlock;

	int lastPlacedBlock;

	/// <summary>
	/// Placement cursor: the world x and z where the next recycled block goes.
	/// </summary>
	float currentBlockZPos;

	float currentBlockXPos;

	/// <summary>
	/// Prevents handling the same turn twice: set when ChangeBlocksPosDir runs, cleared when the
	/// first block after the turn is placed.
	/// </summary>
	bool dirChangeManaged;

	/// <summary>
	/// After BlocksPreallocation this refers to one of the four pools below rather than holding
	/// blocks of its own, so reordering it reorders that pool too.
	/// </summary>
	UnityScript.Lang.Array liveBlocksList;

	UnityScript.Lang.Array jungleBlocksList;

	UnityScript.Lang.Array canyonBlocksList;

	UnityScript.Lang.Array caveBlocksList;

	UnityScript.Lang.Array cavePassageBlocksList;

	public Simple2TextHandler startGameTextScript;

	public LevelsConfigurator levelConfigScript;

	public ElementsGenerator generatorScript;

	public ScoreHandler scoreScript;

	public GameObject dayLight;

	public GameObject sunsetLight;

	public GameObject nightLight;

	public Transform skyDayTransform;

	public Transform skySunsetTransform;

	public Transform skyNightTransform;

	Transform playerTransform;

	Transform cameraTransform;

	Transform objectTransform;

	/// <summary>
	/// Surface lightmaps, one per time of day, go in lightmap slot 0; the underground one goes in
	/// slot 1, which cave blocks are pointed at by SetLightmapIndex(1).
	/// </summary>
	public Texture2D dayTimeLightmap;

	public Texture2D sunsetTimeLightmap;

	public Texture2D nightTimeLightmap;

	public Texture2D undergroundLightmap;

	/// <summary>
	/// Prefabs are instantiated at their own position and rotation; only the prefab's y survives
	/// when a block is positioned.
	/// </summary>
	public Transform playerPrefab;

	public Transform blockJungleRoad01Prefab;

	public Transform blockJungleRoad02Prefab;

	public Transform blockJungleCrossPrefab;

	public Transform blockCaveUndergroundPrefab;

	public Transform blockCavePassageEnter01Prefab;

	public Transform blockCavePassageEnter02Prefab;

	public Transform blockCavePassageExit01Prefab;

	public Transform blockCavePassageExit02Prefab;

	public Transform blockCanyonRoadPrefab;

	public Transform blockCanyonCrossPrefab;

	/// <summary>
	/// Sets the block cursors to NONE and the z cursor to the start offset of 20; Clear repeats the
	/// same values, so a restarted stage begins like a fresh one.
	/// </summary>
	public StageHandler() : base()
	{
		envSubState = NONE;
		envCounter = NONE;
		nextNeededBlock = NONE;
		lastPlacedBlock = NONE;
		currentBlockZPos = StageHandler.STAGE_Z_POS + StageHandler.DEFAULT_BLOCK_LENGTH * 0.2f;
	}

	/// <summary>
	/// Caches transforms and creates empty pools; Camera.main must exist here, or reading its
	/// transform throws.
	/// </summary>
	public virtual void Awake()
	{
		objectTransform = this.transform;
		cameraTransform = Camera.main.transform;
		liveBlocksList = new UnityScript.Lang.Array();
		jungleBlocksList = new UnityScript.Lang.Array();
		canyonBlocksList = new UnityScript.Lang.Array();
		caveBlocksList = new UnityScript.Lang.Array();
		cavePassageBlocksList = new UnityScript.Lang.Array();
		AdjustToCurrentScreen();
	}

	public virtual void AdjustToCurrentScreen()
	{
		float tmpScreenAR = LoopHandler.yHeight / LoopHandler.xWidth;
		float cameraFOV = tmpScreenAR / (2 / 3f);
		float adjust = 1;
		// Scales the ratio by a factor for the aspect class LoopHandler reports; an unmatched
		// class keeps a factor of 1.
		if (LoopHandler.deviceScreenAR == LoopHandler.SCREEN_AR_3_2) adjust = 1;
		else if (LoopHandler.deviceScreenAR == LoopHandler.SCREEN_AR_4_3) adjust = 0.9f;
		else if (LoopHandler.deviceScreenAR == LoopHandler.SCREEN_AR_16_10) adjust = 0.97f;
		else if (LoopHandler.deviceScreenAR == LoopHandler.SCREEN_AR_5_3) adjust = 0.95f;
		else if (LoopHandler.deviceScreenAR == LoopHandler.SCREEN_AR_5_3_B) adjust = 0.945f;
		else if (LoopHandler.deviceScreenAR == LoopHandler.SCREEN_AR_16_9) adjust = 0.935f;
		cameraFOV *= adjust;
	}

	public virtual void LoadInGameAssets()
	{
	}

	public virtual void UnloadInGameAssets()
	{
	}

	public virtual void WarmUp()
	{
		generatorScript.WarmUp();
	}

	/// <summary>
	/// Spawns the player under this object, waits one frame, hands the generator the object tagged
	/// GEN_OBJECT and gives every pooled block the new player transform. Respawning reuses it, so
	/// all blocks follow the current player instance. The pools must already be filled by
	/// BlocksPreallocation.
	/// </summary>
	public virtual IEnumerator CreatePlayer()
	{
		playerTransform = (Transform) UnityEngine.Object.Instantiate(playerPrefab, playerPrefab.position, playerPrefab.rotation);
		playerTransform.parent = objectTransform;
		yield return null;
		// FindWithTag returns null when no active object carries the tag, and the next line would
		// then throw.
		GameObject genPointObject = GameObject.FindWithTag(GEN_OBJECT);
		generatorScript.SetGenPoint(genPointObject.transform);
		int i = default(int);
		BlockHandler newBlockScript = null;
		for(i = 0; i < jungleBlocksList.length; i++)
		{
			newBlockScript = (BlockHandler) jungleBlocksList[i];
			newBlockScript.playerTransform = playerTransform;
		}
		for(i = 0; i < canyonBlocksList.length; i++)
		{
			newBlockScript = (BlockHandler) canyonBlocksList[i];
			newBlockScript.playerTransform = playerTransform;
		}
		for(i = 0; i < caveBlocksList.length; i++)
		{
			newBlockScript = (BlockHandler) caveBlocksList[i];
			newBlockScript.playerTransform = playerTransform;
		}
		for(i = 0; i < cavePassageBlocksList.length; i++)
		{
			newBlockScript = (BlockHandler) cavePassageBlocksList[i];
			newBlockScript.playerTransform = playerTransform;
		}
	}

	/// <summary>
	/// Coroutine that prepares a run: it starts at level 1, moves the camera to the in-game pose,
	/// turns fog on and builds the block pools. It then enables this component and sets
	/// INITIALIZING, so the next Update spawns the player.
	/// </summary>
	public virtual IEnumerator Init()
	{
		StageHandler.stageStartLevel = 1;
		StageHandler.currentLevel = StageHandler.stageStartLevel;
		LoadInGameAssets();
		cameraTransform.position = StageHandler.CAM_INGAME_POS;
		cameraTransform.eulerAngles = StageHandler.CAM_INGAME_ROT;
		RenderSettings.fog = true;
		// The fog mode is changed only at the lowest quality setting; otherwise the mode already
		// in RenderSettings is kept.
		if (LoopHandler.gameBestQuality == 0) RenderSettings.fogMode = FogMode.ExponentialSquared;
		WarmUp();
		yield return StartCoroutine("BlocksPreallocation");
		// Update runs only once the component is enabled here; CLEARING later disables it again.
		enabled = true;
		StageHandler.stageState = StageHandler.INITIALIZING;
	}

	/// <summary>
	/// Creates every block once. Five jungle roads are laid end to end and left active; five canyon
	/// roads, three cave tunnels and four passage blocks are parked inactive at the start position.
	/// It then makes the jungle pool live in daytime and applies the matching render settings.
	/// Nothing is instantiated later; BlocksPlacement only moves these objects.
	/// </summary>
	public virtual void BlocksPreallocation()
	{
		int i = 0;
		int blockCount = 0;
		Transform newBlockPrefab = null;
		Transform newBlockTransform = null;
		BlockHandler newBlockScript = null;
		currentBlockZPos = StageHandler.STAGE_Z_POS + StageHandler.DEFAULT_BLOCK_LENGTH * 0.2f;
		blockCount = 5;
		for(i = 0; i < blockCount; i += 1)
		{
			// For i = 0..4 the pattern is ROAD_01, ROAD_01, ROAD_02, ROAD_01, ROAD_02. The cursor
			// starts at 20 and drops 100 after each block but the last, so the blocks sit at z =
			// 20, -80, -180, -280, -380.
			if (i <= 1 || i == 3)
			{
				newBlockPrefab = blockJungleRoad01Prefab;
				lastPlacedBlock = JUNGLE_ROAD_01;
			}
			else
			{
				newBlockPrefab = blockJungleRoad02Prefab;
				lastPlacedBlock = JUNGLE_ROAD_02;
			}
			newBlockTransform = (Transform) UnityEngine.Object.Instantiate(newBlockPrefab, newBlockPrefab.position, newBlockPrefab.rotation);
			newBlockTransform.parent = objectTransform;
			newBlockScript = newBlockTransform.GetComponent<BlockHandler>();
			newBlockScript.Init();
			jungleBlocksList.Push(newBlockScript);
			newBlockScript.blockTransform.position = new Vector3(0, newBlockPrefab.position.y, currentBlockZPos);
			newBlockScript.blockTransform.gameObject.SetActive(true);
			// The cursor is not moved after the last block, so it holds that block's z;
			// BlocksPlacement adds the step for lastPlacedBlock before placing the next one.
			if (i < blockCount - 1)
			{
				if (lastPlacedBlock == JUNGLE_ROAD_01 || lastPlacedBlock == JUNGLE_ROAD_02) 
				{
					currentBlockZPos -= DEFAULT_BLOCK_LENGTH;
				}
				else if (lastPlacedBlock == JUNGLE_CROSS) 
				{
					currentBlockZPos -= CROSS_BLOCK_LENGTH;
				}
			}
			newBlockScript.EnableLightsFx(false);
			newBlockScript.EnablePits();
		}
		blockCount = 5;
		for(i = 0; i < blockCount; i += 1)
		{
			newBlockPrefab = blockCanyonRoadPrefab;
			newBlockTransform = (Transform) UnityEngine.Object.Instantiate(newBlockPrefab, newBlockPrefab.position, newBlockPrefab.rotation);
			newBlockTransform.parent = objectTransform;
			newBlockScript = newBlockTransform.GetComponent<BlockHandler>();
			newBlockScript.Init();
			canyonBlocksList.Push(newBlockScript);
			newBlockScript.blockTransform.position = new Vector3(0, newBlockPrefab.position.y, STAGE_Z_POS + DEFAULT_BLOCK_LENGTH * 0.2f);
			newBlockScript.blockTransform.gameObject.SetActive(false);
			newBlockScript.EnableLightsFx(false);
			newBlockScript.EnablePits();
		}
		blockCount = 3;
		for(i = 0; i < blockCount; i += 1)
		{
			newBlockPrefab = blockCaveUndergroundPrefab;
			newBlockTransform = (Transform) UnityEngine.Object.Instantiate(newBlockPrefab, newBlockPrefab.position, newBlockPrefab.rotation);
			newBlockTransform.parent = objectTransform;
			newBlockScript = newBlockTransform.GetComponent<BlockHandler>();
			newBlockScript.Init();
			caveBlocksList.Push(newBlockScript);
			newBlockScript.blockTransform.position = new Vector3(0, newBlockPrefab.position.y, STAGE_Z_POS + DEFAULT_BLOCK_LENGTH * 0.2f);
			newBlockScript.blockTransform.gameObject.SetActive(false);
			newBlockScript.EnableLightsFx(false);
			newBlockScript.EnablePits();
		}
		blockCount = 4;
		for(i = 0; i < blockCount; i += 1)
		{
			// Order matters: Update picks passage blocks by index, using 0 and 2 as entries from
			// jungle and canyon, and 1 and 3 as exits into jungle and canyon.
			if (i == 0) newBlockPrefab = blockCavePassageEnter01Prefab;
			else if (i == 1) newBlockPrefab = blockCavePassageExit01Prefab;
			else if (i == 2) newBlockPrefab = blockCavePassageEnter02Prefab;
			else if (i == 3) newBlockPrefab = blockCavePassageExit02Prefab;
			newBlockTransform = (Transform) UnityEngine.Object.Instantiate(newBlockPrefab, newBlockPrefab.position, newBlockPrefab.rotation);
			newBlockTransform.parent = objectTransform;
			newBlockScript = newBlockTransform.GetComponent<BlockHandler>();
			newBlockScript.Init();
			cavePassageBlocksList.Push(newBlockScript);
			newBlockScript.blockTransform.position = new Vector3(0, newBlockPrefab.position.y, STAGE_Z_POS + DEFAULT_BLOCK_LENGTH * 0.2f);
			newBlockScript.blockTransform.gameObject.SetActive(false);
			newBlockScript.EnableLightsFx(false);
			newBlockScript.EnablePits();
		}
		stageUpTTL = StageHandler.STAGE_01_TTL;
		envTime = ENV_DAY;
		envState = STAGE_01_STATE;
		actualEnv = STAGE_01_STATE;
		envCounter = 0;
		liveBlocksList = jungleBlocksList;
		nextNeededBlock = JUNGLE_ROAD_01;
		// All preallocated jungle blocks face DIR_UP; their light effects turn on only above the
		// lowest quality.
		for(i = 0; i < liveBlocksList.length; i += 1)
		{
			newBlockScript = (BlockHandler) liveBlocksList[i];
			newBlockScript.blockDir = PlayerHandler.DIR_UP;
			if (LoopHandler.gameBestQuality > 0) newBlockScript.EnableLightsFx(true);
		}
		// Cave tunnels read the underground lightmap in slot 1.
		for(i = 0; i < caveBlocksList.length; i += 1)
		{
			newBlockScript = (BlockHandler) caveBlocksList[i];
			newBlockScript.SetLightmapIndex(1);
		}
		SetupEnvRenderSettings();
	}

	/// <summary>
	/// Called every frame in WAITING and UPDATING. After handling a pending turn, it scans the live
	/// pool and recycles at most one block: the first one that is off-screen, of nextNeededBlock's
	/// type and marked recycle. That block is turned to the player's direction, the cursor is
	/// advanced by the length of the block placed before it, and the block moves there and to the
	/// end of the pool. Blocks of other environments, and passage blocks no longer fresh, are then
	/// disabled once off-screen.
	/// </summary>
	public virtual void BlocksPlacement()
	{
		int i = 0;
		BlockHandler newBlockScript = null;
		// A turn re-anchors the cursor at the crossing through ChangeBlocksPosDir and forces a
		// straight road next in jungle or canyon; in the cave state the needed type is left as it
		// is.
		if (PlayerHandler.isDirChanged && !dirChangeManaged)
		{
			ChangeBlocksPosDir();
			if (envState == STAGE_01_STATE)
			{
				nextNeededBlock = JUNGLE_ROAD_01;
			}
			else if (envState == STAGE_03_STATE) 
			{
				nextNeededBlock = CANYON_ROAD;
			}
			dirChangeManaged = true;
		}
		for(i = 0; i < liveBlocksList.length; i += 1)
		{
			newBlockScript = (BlockHandler) liveBlocksList[i];
			// recycle becomes true only after a block has been visible once. A block just moved
			// into place has recycle false, so it cannot be taken again until the player has seen
			// it and it has left the view.
			if (!newBlockScript.blockRenderer.isVisible && newBlockScript.blockType == nextNeededBlock && newBlockScript.recycle)
			{
				// Yaw per direction: up 180, down 0, left 90, right 270. Running up moves the
				// cursor toward negative z, down toward positive z, left toward positive x and
				// right toward negative x. Example: running up after a road at z -380, the next
				// block goes to -480.
				if (PlayerHandler.currentDir == PlayerHandler.DIR_UP)
				{
					if (newBlockScript.blockDir != PlayerHandler.DIR_UP)
					{
						newBlockScript.blockDir = PlayerHandler.DIR_UP;
						newBlockScript.blockTransform.localEulerAngles = new Vector3(0, 180, 0);
					}
					// The first block after a turn goes exactly where ChangeBlocksPosDir put the
					// cursor, with no step; clearing isDirChanged here ends the turn handling.
					if (!PlayerHandler.isDirChanged)
					{
						if (lastPlacedBlock == JUNGLE_ROAD_01 || lastPlacedBlock == JUNGLE_ROAD_02 || lastPlacedBlock == CANYON_ROAD || lastPlacedBlock == CAVE_UNDERGROUND) 
						{
							currentBlockZPos -= DEFAULT_BLOCK_LENGTH;
						}
						else if (lastPlacedBlock == JUNGLE_CROSS || lastPlacedBlock == CANYON_CROSS) 
						{
							currentBlockZPos -= CROSS_BLOCK_LENGTH;
						}
						else if (lastPlacedBlock == CAVE_PASSAGE_ENTER) 
						{
							currentBlockZPos -= PASSAGE_BLOCK_LENGTH;
						}
					}
					else
					{
						PlayerHandler.isDirChanged = false;
						dirChangeManaged = false;
					}
				}
				else if (PlayerHandler.currentDir == PlayerHandler.DIR_DOWN)
				{
					if (newBlockScript.blockDir != PlayerHandler.DIR_DOWN)
					{
						newBlockScript.blockDir = PlayerHandler.DIR_DOWN;
						newBlockScript.blockTransform.localEulerAngles = new Vector3(0, 0, 0);
					}
					if (!PlayerHandler.isDirChanged)
					{
						if (lastPlacedBlock == JUNGLE_ROAD_01 || lastPlacedBlock == JUNGLE_ROAD_02 || lastPlacedBlock == CANYON_ROAD || lastPlacedBlock == CAVE_UNDERGROUND) 
						{
							currentBlockZPos += DEFAULT_BLOCK_LENGTH;
						}
						else if (lastPlacedBlock == JUNGLE_CROSS || lastPlacedBlock == CANYON_CROSS) 
						{
							currentBlockZPos += CROSS_BLOCK_LENGTH;
						}
						else if (lastPlacedBlock == CAVE_PASSAGE_ENTER) 
						{
							currentBlockZPos += PASSAGE_BLOCK_LENGTH;
						}
					}
					else
					{
						PlayerHandler.isDirChanged = false;
						dirChangeManaged = false;
					}
				}
				else if (PlayerHandler.currentDir == PlayerHandler.DIR_LEFT)
				{
					if (newBlockScript.blockDir != PlayerHandler.DIR_LEFT)
					{
						newBlockScript.blockDir = PlayerHandler.DIR_LEFT;
						newBlockScript.blockTransform.localEulerAngles = new Vector3(0, 90, 0);
					}
					if (!PlayerHandler.isDirChanged)
					{
						if (lastPlacedBlock == JUNGLE_ROAD_01 || lastPlacedBlock == JUNGLE_ROAD_02 || lastPlacedBlock == CANYON_ROAD || lastPlacedBlock == CAVE_UNDERGROUND) 
						{
							currentBlockXPos += DEFAULT_BLOCK_LENGTH;
						}
						else if (lastPlacedBlock == JUNGLE_CROSS || lastPlacedBlock == CANYON_CROSS) 
						{
							currentBlockXPos += CROSS_BLOCK_LENGTH;
						}
						else if (lastPlacedBlock == CAVE_PASSAGE_ENTER) 
						{
							currentBlockXPos += PASSAGE_BLOCK_LENGTH;
						}
					}
					else
					{
						PlayerHandler.isDirChanged = false;
						dirChangeManaged = false;
					}
				}
				else if (PlayerHandler.currentDir == PlayerHandler.DIR_RIGHT)
				{
					if (newBlockScript.blockDir != PlayerHandler.DIR_RIGHT)
					{
						newBlockScript.blockDir = PlayerHandler.DIR_RIGHT;
						newBlockScript.blockTransform.localEulerAngles = new Vector3(0, 270, 0);
					}
					if (!PlayerHandler.isDirChanged)
					{
						if (lastPlacedBlock == JUNGLE_ROAD_01 || lastPlacedBlock == JUNGLE_ROAD_02 || lastPlacedBlock == CANYON_ROAD || lastPlacedBlock == CAVE_UNDERGROUND) 
						{
							currentBlockXPos -= DEFAULT_BLOCK_LENGTH;
						}
						else if (lastPlacedBlock == JUNGLE_CROSS || lastPlacedBlock == CANYON_CROSS) 
						{
							currentBlockXPos -= CROSS_BLOCK_LENGTH;
						}
						else if (lastPlacedBlock == CAVE_PASSAGE_ENTER) 
						{
							currentBlockXPos -= PASSAGE_BLOCK_LENGTH;
						}
					}
					else
					{
						PlayerHandler.isDirChanged = false;
						dirChangeManaged = false;
					}
				}
				newBlockScript.blockTransform.position = new Vector3(currentBlockXPos, newBlockScript.blockTransform.position.y, currentBlockZPos);
				// Moving the block to the end keeps the pool ordered from oldest to newest
				// placement; the loop breaks right after, so the shifted indexes are never walked.
				liveBlocksList.RemoveAt(i);
				liveBlocksList.Push(newBlockScript);
				lastPlacedBlock = newBlockScript.blockType;
				newBlockScript.recycle = false;
				// distTimer 2 marks a freshly placed block; the passage cleanup at the end keeps
				// any passage block still holding that value.
				newBlockScript.distTimer = 2;
				newBlockScript.EnablePits();
				int k;
				Component[] components;
				int l, length;
				// Random.Range(1, 101) yields 1 to 100, so for a crossing 75 placements in 100
				// activate the first BlockedEnv child found, counting inactive ones, and the rest
				// deactivate it.
				if (newBlockScript.blockType == JUNGLE_CROSS || newBlockScript.blockType == CANYON_CROSS)
				{
					components = null;
					if (UnityEngine.Random.Range(1, 101) <= 75)
					{
						components = newBlockScript.GetComponentsInChildren(typeof(BlockedEnv), true);
						for (k = 0, length = components.Length; k < length; ++k)
						{
						   ((BlockedEnv) components[k]).gameObject.SetActive(true);
						   break;
						}
					}
					else
					{
						components = newBlockScript.GetComponentsInChildren(typeof(BlockedEnv), true);
						for (l = 0, length = components.Length; l < length; ++l)
						{
						   ((BlockedEnv) components[l]).gameObject.SetActive(false);
						   break;
						}
					}
				}
				// Picks the following block: jungle roads alternate 50/50 between the two road
				// types, the cave always wants a tunnel and the canyon always wants a canyon road.
				if (envState == STAGE_01_STATE)
				{
					if (lastPlacedBlock == JUNGLE_CROSS) 
					{
						if (UnityEngine.Random.Range(1, 101) <= 50) nextNeededBlock = JUNGLE_ROAD_01;
						else nextNeededBlock = JUNGLE_ROAD_02;
					}
					else if (lastPlacedBlock == JUNGLE_ROAD_01 || lastPlacedBlock == JUNGLE_ROAD_02) 
					{
						if (UnityEngine.Random.Range(1, 101) <= 50) nextNeededBlock = JUNGLE_ROAD_01;
						else nextNeededBlock = JUNGLE_ROAD_02;
					}
				}
				else if (envState == STAGE_02_STATE) 
				{
					nextNeededBlock = CAVE_UNDERGROUND;
				}
				else if (envState == STAGE_03_STATE) 
				{
					if (lastPlacedBlock == CANYON_CROSS) 
					{
						nextNeededBlock = CANYON_ROAD;
					}
					else if (lastPlacedBlock == CANYON_ROAD) 
					{
						nextNeededBlock = CANYON_ROAD;
					}
				}
				break;
			}
			else if (newBlockScript.blockRenderer.isVisible) 
			{
				// A block seen on screen becomes reusable as soon as it leaves the view again.
				newBlockScript.recycle = true;
			}
		}
		UnityScript.Lang.Array otherEnvBlocksList;
		UnityScript.Lang.Array otherEnvBlocksList2;
		otherEnvBlocksList = null;
		otherEnvBlocksList2 = null;
		// Pools of environments not currently being laid are switched off as their blocks leave
		// the view, so leftovers behind the player vanish without popping on screen.
		if (envState == STAGE_01_STATE || envState == STAGE_03_STATE) 
		{
			otherEnvBlocksList = caveBlocksList;
		}
		else if (envState == STAGE_02_STATE) 
		{
			otherEnvBlocksList = jungleBlocksList;
			otherEnvBlocksList2 = canyonBlocksList;
		}
		if (otherEnvBlocksList != null)
		{
			for(i = 0; i < otherEnvBlocksList.length; i += 1)
			{
				newBlockScript = (BlockHandler) otherEnvBlocksList[i];
				if (!newBlockScript.blockRenderer.isVisible && newBlockScript.gameObject.activeSelf)
				{
					newBlockScript.gameObject.SetActive(false);
				}
			}
		}
		if (otherEnvBlocksList2 != null)
		{
			for(i = 0; i < otherEnvBlocksList2.length; i += 1)
			{
				newBlockScript = (BlockHandler) otherEnvBlocksList2[i];
				if (!newBlockScript.blockRenderer.isVisible && newBlockScript.gameObject.activeSelf)
				{
					newBlockScript.gameObject.SetActive(false);
				}
			}
		}
		// Passage blocks stay active while visible or while their distTimer is still 2.
		for(i = 0; i < cavePassageBlocksList.length; i += 1)
		{
			newBlockScript = (BlockHandler) cavePassageBlocksList[i];
			if (!newBlockScript.blockRenderer.isVisible && newBlockScript.gameObject.activeSelf && newBlockScript.distTimer != 2)
			{
				newBlockScript.gameObject.SetActive(false);
			}
		}
	}

	public virtual void Update()
	{
	    // Nothing advances while the game is paused, including the environment timer.
	    if(LoopHandler.gameInPause) return;
		float myDT = Time.deltaTime;
		// Caps the frame time at 0.0625 s, so one long frame advances the environment timer by at
		// most a sixteenth of a second.
		if (myDT > 0.0625f) myDT = 0.0625f;
		if (stageState == INITIALIZING)
		{
			// INITIALIZING shows the start notice, spawns the player and moves straight to WAITING
			// within the same frame.
			startGameTextScript.Init(Simple2TextHandler.TYPE_NOTIFY_01);
			LoopHandler.needLifeUpButton = true;
			StartCoroutine(CreatePlayer());
			stageState = WAITING;
		}
		else if (stageState == WAITING)
		{
			BlocksPlacement();
			// The run begins only once the start text is done and LoopHandler raises
			// startStageNow; the level, generator and score scripts are initialised in that order,
			// and the flag is consumed.
			if (startGameTextScript.state == Simple2TextHandler.DONE && LoopHandler.startStageNow)
			{
				startGameTextScript.Clear();
				levelConfigScript.Init();
				generatorScript.Init();
				scoreScript.Init();
				LoopHandler.startStageNow = false;
				stageState = UPDATING;
			}
		}
		else if (stageState == UPDATING && PlayerHandler.causeOfDeath == PlayerHandler.NONE)
		{
			// This branch runs only while the player has no cause of death.
			int i;
			if (StageHandler.currentLevel == 1)
			{
				for(i = 0; i < LoopHandler.HOW_TO_COUNT; i += 1)
				{
					// At level 1, when hints are enabled, every hint not yet shown is marked
					// shown, saved under the key howTo<i>-show and requests a pause.
					if (LoopHandler.enableHowToPlay == 1 && LoopHandler.howToTextsNeededList[i] == 0)
					{
						LoopHandler.needHowToPlayPause = true;
						LoopHandler.howToTextsNeededList[i] = 1;
						PlayerPrefs.SetInt("howTo" + i + "-show", LoopHandler.howToTextsNeededList[i]);
					}
				}
			}
			if (needLevelUp)
			{
				needLevelUp = false;
				lastLevel = currentLevel;
				currentLevel++;
				levelConfigScript.LevelUp(lastLevel);
				StartCoroutine(generatorScript.LevelUp(lastLevel));
			}
			// The timer runs only outside a transition; once it reaches stageUpTTL, or while a
			// transition is in progress, one transition step runs per frame.
			if (envSubState == NONE) stageUpTimer += myDT;
			if (stageUpTimer >= stageUpTTL || envSubState != NONE)
			{
				i = 0;
				BlockHandler tmpBlock = null;
				if (envSubState == NONE)
				{
					// Step sequence: start, stop new crossings, wait for safe ground, place the
					// passage block and swap pools, then wait for the player to reach the end of
					// the old environment.
					envSubState = STOP_GEN_ENV_CROSS_STATE;
					reachedEndOfEnv = false;
				}
				else if (envSubState == STOP_GEN_ENV_CROSS_STATE)
				{
					envSubState = WAIT_ENV_CROSS_DISABLE_STATE;
					stopEnvCrossGen = true;
				}
				else if (envSubState == WAIT_ENV_CROSS_DISABLE_STATE)
				{
					// Safe ground means the last placed block is a straight road or tunnel and no
					// crossing in the live pool is visible; otherwise this step repeats on the
					// next frame.
					if (lastPlacedBlock == JUNGLE_ROAD_01 || lastPlacedBlock == JUNGLE_ROAD_02 || lastPlacedBlock == CANYON_ROAD || lastPlacedBlock == CAVE_UNDERGROUND) 
					{
						bool disableCross = true;
						for(i = 0; i < liveBlocksList.length; i += 1)
						{
							tmpBlock = (BlockHandler) liveBlocksList[i];
							if (tmpBlock.blockType == JUNGLE_CROSS || tmpBlock.blockType == CANYON_CROSS)
							{
								if (tmpBlock.blockRenderer.isVisible) disableCross = false;
							}
						}
						if (disableCross) envSubState = GEN_END_ENV_BLOCK_STATE;
					}
				}
				else if (envSubState == WAIT_ENV_BOSS_DEFEAT_STATE)
				{
				}
				else if (envSubState == GEN_ENV_BOSS_STATE)
				{
					envSubState = WAIT_ENV_BOSS_DEFEAT_STATE;
				}
				else if (envSubState == GEN_END_ENV_BLOCK_STATE)
				{
					envSubState = WAIT_END_ENV_STATE;
					// Leaving jungle or canyon makes the cave pool live for 6 seconds. The entry
					// passage is chosen by the environment the player was actually in: index 0
					// after jungle, index 2 after canyon.
					if (envState == STAGE_01_STATE || envState == STAGE_03_STATE) 
					{
						stageUpTTL = StageHandler.STAGE_02_TTL;
						envState = STAGE_02_STATE;
						liveBlocksList = caveBlocksList;
						nextNeededBlock = CAVE_UNDERGROUND;
						if (actualEnv == STAGE_01_STATE)
						{
							tmpBlock = (BlockHandler) cavePassageBlocksList[0];
						} 
						else 
						{
							tmpBlock = (BlockHandler) cavePassageBlocksList[2];
						}
						tmpBlock.gameObject.SetActive(true);
						// envState is already the cave here, so SetEndBlockPos steps 100 and turns
						// the block like a road. Example running up, with the last road at -480:
						// the passage sits at -580, and if its blockType is CAVE_PASSAGE_ENTER the
						// first tunnel follows at -605.
						SetEndBlockPos(tmpBlock);
						tmpBlock.blockTransform.position = new Vector3(currentBlockXPos, tmpBlock.blockTransform.position.y, currentBlockZPos);
						lastPlacedBlock = tmpBlock.blockType;
						tmpBlock.distTimer = 2;
					    if (LoopHandler.gameBestQuality > 0) tmpBlock.EnableLightsFx(true);
					}
					else if (envState == STAGE_02_STATE) 
					{
						// Leaving the cave: with envCounter 1 the track returns to jungle and the
						// time of day advances; with envCounter 0 it goes to canyon. The exit
						// passage is index 1 into jungle and index 3 into canyon.
						if(envCounter == 1)
						{
							stageUpTTL = StageHandler.STAGE_01_TTL;
							envState = STAGE_01_STATE;
							envCounter = 0;
							liveBlocksList = jungleBlocksList;
							nextNeededBlock = JUNGLE_ROAD_01;
							if(envTime == ENV_DAY)
							{
								envTime = ENV_SUNSET;
							}
							else if(envTime == ENV_SUNSET)
							{
								envTime = ENV_NIGHT;
							}
							else
							{
								envTime = ENV_DAY;
							}
						}
						else if(envCounter == 0)
						{
							stageUpTTL = StageHandler.STAGE_03_TTL;
							envState = STAGE_03_STATE;
							envCounter = 1;
							liveBlocksList = canyonBlocksList;
							nextNeededBlock = CANYON_ROAD;
						}
						if (envState == STAGE_01_STATE)
						{
							tmpBlock = (BlockHandler) cavePassageBlocksList[1];
						} 
						else 
						{
							tmpBlock = (BlockHandler) cavePassageBlocksList[3];
						}
						tmpBlock.gameObject.SetActive(true);
						SetEndBlockPos(tmpBlock);
						tmpBlock.blockTransform.position = new Vector3(currentBlockXPos, tmpBlock.blockTransform.position.y, currentBlockZPos);
						lastPlacedBlock = tmpBlock.blockType;
						tmpBlock.distTimer = 2;
					    if (LoopHandler.gameBestQuality > 0) tmpBlock.EnableLightsFx(true);
						// Lightmaps are rebuilt here because the time of day may have just
						// advanced; slot 1 keeps the underground map.
						LightmapData[] tmpLightmaps = new LightmapData[2];
						tmpLightmaps[0] = new LightmapData();
						tmpLightmaps[1] = new LightmapData();
						if (envTime == ENV_DAY) 
						{
							tmpLightmaps[0].lightmapFar = dayTimeLightmap;
						}
						else if (envTime == ENV_SUNSET) 
						{
							tmpLightmaps[0].lightmapFar = sunsetTimeLightmap;
						}
						else
						{
							tmpLightmaps[0].lightmapFar = nightTimeLightmap;
						}
						tmpLightmaps[1].lightmapFar = undergroundLightmap;
						LightmapSettings.lightmaps = tmpLightmaps;
					}
					// Blocks of the new pool are switched on and marked recyclable, so placement
					// can take them at once even though they were never seen.
					for(i = 0; i < liveBlocksList.length; i += 1)
					{
						tmpBlock = (BlockHandler) liveBlocksList[i];
						if (envState == STAGE_01_STATE)
						{
							if (tmpBlock.blockType == JUNGLE_ROAD_01 || tmpBlock.blockType == JUNGLE_ROAD_02 || tmpBlock.blockType == JUNGLE_CROSS)
							{
								tmpBlock.gameObject.SetActive(true);
							}
						}
						else if (envState == STAGE_03_STATE)
						{
							if (tmpBlock.blockType == CANYON_ROAD || tmpBlock.blockType == CANYON_CROSS)
							{
								tmpBlock.gameObject.SetActive(true);
							}
						}
						else if (envState == STAGE_02_STATE)
						{
							if (tmpBlock.blockType == CAVE_UNDERGROUND)
							{
								tmpBlock.gameObject.SetActive(true);
							}
						}
						tmpBlock.recycle = true;
					    if (LoopHandler.gameBestQuality > 0) tmpBlock.EnableLightsFx(true);
					}
				}
				else if (envSubState == WAIT_END_ENV_STATE && reachedEndOfEnv)
				{
					// Once the player reaches the end of the old environment, actualEnv catches up
					// with envState and the transition state and timer reset. The level scripts
					// are called with lastLevel, which stays NONE until the first level-up.
					// ENV_SCORE is added, and the render settings switch to the new environment.
					if (envState == STAGE_01_STATE) actualEnv = STAGE_01_STATE;
					else if (envState == STAGE_03_STATE) actualEnv = STAGE_03_STATE;
					else actualEnv = STAGE_02_STATE;
					envSubState = NONE;
					stopEnvCrossGen = false;
					reachedEndOfEnv = false;
					stageUpTimer = 0;
					levelConfigScript.LevelUp(lastLevel);
					StartCoroutine(generatorScript.LevelUp(lastLevel));
					LoopHandler.needPlaytimeScoreText = true;
					ScoreHandler.ComputeScore(ENV_SCORE, false, Vector3.zero);
					// Returning to jungle offers the life-up button again unless a life-up is
					// already enabled.
					if (actualEnv == STAGE_01_STATE && !PlayerHandler.enableLifeUp) LoopHandler.needLifeUpButton = true;
					SetupEnvRenderSettings();
				}
			}
			// Placement runs after the transition step, so a pool swapped this frame is used at
			// once.
			BlocksPlacement();
			if (PlayerHandler.subState != PlayerHandler.NONE)
			{
				// Sky domes counter-rotate by the camera's yaw while PlayerHandler.subState is
				// set.
				skyDayTransform.eulerAngles = new Vector3(0, -cameraTransform.eulerAngles.y, 0);
				skySunsetTransform.eulerAngles = new Vector3(0, -cameraTransform.eulerAngles.y, 0);
				skyNightTransform.eulerAngles = new Vector3(0, -cameraTransform.eulerAngles.y, 0);
			}
			//SCORE
			float dist = Vector3.Distance(playerTransform.position, lastPlayerPos);
			// At most one award per frame. distTraveled is an int, so (int)(distTraveled + 2.5)
			// truncates: 0 becomes 2, then 4, growing by 2 per award.
			if (dist >= MIN_DIST_FOR_SCORE)
			{
				lastDistTraveled = distTraveled;
				distTraveled = (int) (distTraveled + MIN_DIST_FOR_SCORE);
				lastPlayerPos = playerTransform.position;
				ScoreHandler.ComputeScore(DIST_SCORE, false, Vector3.zero);
			}
		}
		else if (stageState == UPDATING && PlayerHandler.causeOfDeath != PlayerHandler.NONE && PlayerHandler.enableLifeUp && !PlayerHandler.waitForCamReposition)
		{
			// Respawns when a death occurs with a life-up available and the camera not
			// repositioning: the old player is destroyed and a new one created, which also
			// re-links every pooled block.
			if (playerTransform != null) UnityEngine.Object.Destroy(playerTransform.gameObject);
			StartCoroutine(CreatePlayer());
			playerRecreated = true;
		}
		else if (stageState == CLEARING)
		{
			// Stops Update until Init enables the component again.
			enabled = false;
			stageState = NONE;
			levelConfigScript.Reset();
		}
	}

	/// <summary>
	/// Resets every static and cursor to its start value and sets CLEARING, so the next Update
	/// disables the component; it destroys nothing. With full, the mode and start level are also
	/// reset.
	/// </summary>
	public virtual void Clear(bool full)
	{
		stageState = CLEARING;
		currentLevel = NONE;
		lastLevel = NONE;
		if (full){
			stageMode = NONE;
			stageStartLevel = 0;
		}
		needLevelUp = false;
		playerRecreated = false;
		lastPlayerPos = Vector3.zero;
		needMessageType = MSG_NONE;
		distTraveled = lastDistTraveled = 0;
		destroyedBossCount = 0;
		envBossLevel = 1;
		envBossMode = false;
		envBossDefeated = false;
		stageUpTimer = 0;
		stageUpTTL = 0;
		stopEnvCrossGen = false;
		reachedEndOfEnv = false;
		envTime = NONE;
		envState = NONE;
		actualEnv = NONE;
		envSubState = NONE;
		envCounter = NONE;
		nextNeededBlock = NONE;
		lastPlacedBlock = NONE;
		currentBlockZPos = STAGE_Z_POS + DEFAULT_BLOCK_LENGTH * 0.2f;
		currentBlockXPos = 0;
		dirChangeManaged = false;
		LoopHandler.startStageNow = false;
	}

	/// <summary>
	/// Tears the stage down: clears the sub-scripts and pool lists, destroys the player and every
	/// child object of this transform, and returns the camera, fog, ambient light, lights and skies
	/// to their menu values. BlocksPreallocation must run again before another run.
	/// </summary>
	public virtual void ClearFinal()
	{
		levelConfigScript.Clear();
		generatorScript.Clear();
		scoreScript.Clear(false);
		liveBlocksList.Clear();
		jungleBlocksList.Clear();
		canyonBlocksList.Clear();
		caveBlocksList.Clear();
		cavePassageBlocksList.Clear();
		if (playerTransform != null) UnityEngine.Object.Destroy(playerTransform.gameObject);
		// GetComponentsInChildren includes this object's own transform, hence the check; Destroy
		// takes effect at the end of the frame.
		Component[] transforms = this.GetComponentsInChildren(typeof(Transform), true);
		foreach(Transform childTransform in transforms)
		{
			if (childTransform != objectTransform) UnityEngine.Object.Destroy(childTransform.gameObject);
		}
		cameraTransform.position = StageHandler.CAM_MENU_POS;
		cameraTransform.eulerAngles = StageHandler.CAM_MENU_ROT;
		RenderSettings.fog = false;
		RenderSettings.ambientLight = Color.white;
		Camera.main.backgroundColor = Color.black;
		dayLight.SetActive(false);
		sunsetLight.SetActive(false);
		nightLight.SetActive(false);
		skyDayTransform.gameObject.SetActive(false);
		skySunsetTransform.gameObject.SetActive(false);
		skyNightTransform.gameObject.SetActive(false);
		UnloadInGameAssets();
	}

	/// <summary>
	/// Destroys only children tagged NEED_DESTROY, leaving blocks and other children in place.
	/// </summary>
	public virtual void CleanUpScene()
	{
		Component[] transforms = this.GetComponentsInChildren(typeof(Transform), true);
		foreach(Transform childTransform in transforms)
		{
			if (childTransform != objectTransform && childTransform.CompareTag(StageHandler.NEED_DESTROY)) UnityEngine.Object.Destroy(childTransform.gameObject);
		}
	}

	/// <summary>
	/// Posts the score to the leaderboard for the current mode. When coins were collected, it adds
	/// them to the saved balance, awards them through the plugin and saves the mission status. The
	/// megabomb count is always saved, and PlayerPrefs is then flushed.
	/// </summary>
	public virtual void SaveData()
	{
		if (stageMode == BEGINNER_MODE) SocialGaming.PostScore((int) ScoreHandler.currentScore, SocialGaming.BEGINNER_HIGHSCORES_LB_ID);
		else if (stageMode == ADVANCED_MODE) SocialGaming.PostScore((int) ScoreHandler.currentScore, SocialGaming.ADVANCED_HIGHSCORES_LB_ID);
		if (ScoreHandler.coinsCollectedCount > 0)
		{
			LoopHandler.availableCoins += ScoreHandler.coinsCollectedCount;
			LoopHandler.lastAvailableCoins = LoopHandler.availableCoins;
			TapjoyPlugin.AwardTapPoints(ScoreHandler.coinsCollectedCount);
			PlayerPrefs.SetInt("availableCoins", LoopHandler.availableCoins);
			for(int i = 0; i < LoopHandler.missionsGlobalStatus.Length; i += 1)
			{
				PlayerPrefs.SetInt("missionsGlobalStatus-" + i, LoopHandler.missionsGlobalStatus[i]);
			}
		}
		PlayerPrefs.SetInt("megabombCount", LoopHandler.megabombCount);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Applies the look of envState and envTime. Fog colour always matches the camera background,
	/// fog ends at 300 on the surface and 150 in the cave, and lightmap slot 0 holds the
	/// time-of-day map while slot 1 keeps the underground map.
	/// </summary>
	void SetupEnvRenderSettings()
	{
		Camera currentCam = Camera.main;
		LightmapData[] tmpLightmaps = new LightmapData[2];
		tmpLightmaps[0] = new LightmapData();
		tmpLightmaps[1] = new LightmapData();
		// Surface branches only switch lights and skies on; the cave branch, which this method
		// reaches between any two surface environments, switches all of them off.
		if (envState == STAGE_01_STATE)
		{
			if (envTime == ENV_DAY)
			{
				currentCam.backgroundColor = new Color(0.309f, 0.69f, 0.984f, 1);
				RenderSettings.fogColor = currentCam.backgroundColor;
				RenderSettings.fogEndDistance = 300;
				RenderSettings.ambientLight = new Color(0.56f, 0.627f, 0.76f, 1);
				dayLight.SetActive(true);
				if (LoopHandler.gameBestQuality > 0) skyDayTransform.gameObject.SetActive(true);
				tmpLightmaps[0].lightmapFar = dayTimeLightmap;
				tmpLightmaps[1].lightmapFar = undergroundLightmap;
				LightmapSettings.lightmaps = tmpLightmaps;
			}
			else if (envTime == ENV_SUNSET)
			{
				currentCam.backgroundColor = new Color(0.996f, 0.682f, 0.309f, 1);
				RenderSettings.fogColor = currentCam.backgroundColor;
				RenderSettings.fogEndDistance = 300;
				RenderSettings.ambientLight = new Color(0.588f, 0.274f, 0.38f, 1);
				sunsetLight.SetActive(true);
				if (LoopHandler.gameBestQuality > 0) skySunsetTransform.gameObject.SetActive(true);
				tmpLightmaps[0].lightmapFar = sunsetTimeLightmap;
				tmpLightmaps[1].lightmapFar = undergroundLightmap;
				LightmapSettings.lightmaps = tmpLightmaps;
			}
			else if (envTime == ENV_NIGHT)
			{
				currentCam.backgroundColor = new Color(0, 0.254f, 0.498f, 1);
				RenderSettings.fogColor = currentCam.backgroundColor;
				RenderSettings.fogEndDistance = 300;
				RenderSettings.ambientLight = new Color(0.388f, 0.6f, 1, 1);
				nightLight.SetActive(true);
				if (LoopHandler.gameBestQuality > 0) skyNightTransform.gameObject.SetActive(true);
				tmpLightmaps[0].lightmapFar = nightTimeLightmap;
				tmpLightmaps[1].lightmapFar = undergroundLightmap;
				LightmapSettings.lightmaps = tmpLightmaps;
			}
		}
		else if (envState == STAGE_03_STATE)
		{
			if (envTime == ENV_DAY)
			{
				currentCam.backgroundColor = new Color(0.309f, 0.69f, 0.984f, 1);
				RenderSettings.fogColor = currentCam.backgroundColor;
				RenderSettings.fogEndDistance = 300;
				RenderSettings.ambientLight = new Color(0.56f, 0.627f, 0.76f, 1);
				dayLight.SetActive(true);
				if (LoopHandler.gameBestQuality > 0) skyDayTransform.gameObject.SetActive(true);
				tmpLightmaps[0].lightmapFar = dayTimeLightmap;
				tmpLightmaps[1].lightmapFar = undergroundLightmap;
				LightmapSettings.lightmaps = tmpLightmaps;
			}
			else if (envTime == ENV_SUNSET)
			{
				currentCam.backgroundColor = new Color(0.996f, 0.682f, 0.309f, 1);
				RenderSettings.fogColor = currentCam.backgroundColor;
				RenderSettings.fogEndDistance = 300;
				RenderSettings.ambientLight = new Color(0.588f, 0.274f, 0.38f, 1);
				sunsetLight.SetActive(true);
				if (LoopHandler.gameBestQuality > 0) skySunsetTransform.gameObject.SetActive(true);
				tmpLightmaps[0].lightmapFar = sunsetTimeLightmap;
				tmpLightmaps[1].lightmapFar = undergroundLightmap;
				LightmapSettings.lightmaps = tmpLightmaps;
			}
			else if (envTime == ENV_NIGHT)
			{
				currentCam.backgroundColor = new Color(0, 0.254f, 0.498f, 1);
				RenderSettings.fogColor = currentCam.backgroundColor;
				RenderSettings.fogEndDistance = 300;
				RenderSettings.ambientLight = new Color(0.388f, 0.6f, 1, 1);
				nightLight.SetActive(true);
				if (LoopHandler.gameBestQuality > 0) skyNightTransform.gameObject.SetActive(true);
				tmpLightmaps[0].lightmapFar = nightTimeLightmap;
				tmpLightmaps[1].lightmapFar = undergroundLightmap;
				LightmapSettings.lightmaps = tmpLightmaps;
			}
		}
		else if (envState == STAGE_02_STATE)
		{
			currentCam.backgroundColor = new Color(0.219f, 0.274f, 0.321f, 1);
			RenderSettings.fogColor = currentCam.backgroundColor;
			RenderSettings.fogEndDistance = 150;
			skyDayTransform.gameObject.SetActive(false);
			skySunsetTransform.gameObject.SetActive(false);
			skyNightTransform.gameObject.SetActive(false);
			// In the cave the surface lightmap still follows envTime, ready for blocks using slot
			// 0.
			if (envTime == ENV_DAY) 
			{
				tmpLightmaps[0].lightmapFar = dayTimeLightmap;
			}
			else if (envTime == ENV_SUNSET) 
			{
				tmpLightmaps[0].lightmapFar = sunsetTimeLightmap;
			}
			else 
			{
				tmpLightmaps[0].lightmapFar = nightTimeLightmap;
			}
			tmpLightmaps[1].lightmapFar = undergroundLightmap;
			LightmapSettings.lightmaps = tmpLightmaps;
			RenderSettings.ambientLight = new Color(0.56f, 0.627f, 0.76f, 1);
			dayLight.SetActive(false);
			sunsetLight.SetActive(false);
			nightLight.SetActive(false);
		}
	}

	/// <summary>
	/// Re-anchors the cursor at the crossing where the player turned. The coordinate along the new
	/// direction is set 25, half a crossing, ahead of the crossing's centre; the other coordinate
	/// is shifted 25 along the old direction of travel. Example: crossing at (0, -500), turning up
	/// after running left gives a cursor of (25, -525).
	/// </summary>
	void ChangeBlocksPosDir()
	{
		if (PlayerHandler.currentDir == PlayerHandler.DIR_UP) 
		{
			currentBlockZPos = PlayerHandler.currentCrossPos.z - CROSS_BLOCK_LENGTH * 0.5f;
			if (PlayerHandler.lastDir == PlayerHandler.DIR_LEFT) 
			{
				currentBlockXPos = PlayerHandler.currentCrossPos.x + CROSS_BLOCK_LENGTH * 0.5f;
			}
			else if (PlayerHandler.lastDir == PlayerHandler.DIR_RIGHT) 
			{
				currentBlockXPos = PlayerHandler.currentCrossPos.x - CROSS_BLOCK_LENGTH * 0.5f;
			}
		}
		else if (PlayerHandler.currentDir == PlayerHandler.DIR_DOWN) 
		{
			currentBlockZPos = PlayerHandler.currentCrossPos.z + CROSS_BLOCK_LENGTH * 0.5f;
			if (PlayerHandler.lastDir == PlayerHandler.DIR_LEFT) 
			{
				currentBlockXPos = PlayerHandler.currentCrossPos.x + CROSS_BLOCK_LENGTH * 0.5f;
			}
			else if (PlayerHandler.lastDir == PlayerHandler.DIR_RIGHT) 
			{
				currentBlockXPos = PlayerHandler.currentCrossPos.x - CROSS_BLOCK_LENGTH * 0.5f;
			}
		}
		else if (PlayerHandler.currentDir == PlayerHandler.DIR_LEFT) 
		{
			if (PlayerHandler.lastDir == PlayerHandler.DIR_UP) 
			{
				currentBlockZPos = PlayerHandler.currentCrossPos.z - CROSS_BLOCK_LENGTH * 0.5f;
			}
			else if (PlayerHandler.lastDir == PlayerHandler.DIR_DOWN) 
			{
				currentBlockZPos = PlayerHandler.currentCrossPos.z + CROSS_BLOCK_LENGTH * 0.5f;
			}
			currentBlockXPos = PlayerHandler.currentCrossPos.x + CROSS_BLOCK_LENGTH * 0.5f;
		}
		else if (PlayerHandler.currentDir == PlayerHandler.DIR_RIGHT) 
		{
			if (PlayerHandler.lastDir == PlayerHandler.DIR_UP) 
			{
				currentBlockZPos = PlayerHandler.currentCrossPos.z - CROSS_BLOCK_LENGTH * 0.5f;
			}
			else if (PlayerHandler.lastDir == PlayerHandler.DIR_DOWN) 
			{
				currentBlockZPos = PlayerHandler.currentCrossPos.z + CROSS_BLOCK_LENGTH * 0.5f;
			}
			currentBlockXPos = PlayerHandler.currentCrossPos.x - CROSS_BLOCK_LENGTH * 0.5f;
		}
	}

	/// <summary>
	/// Moves the cursor to where a passage block goes and orients it, reading envState after the
	/// swap. When the cave has just become envState (entry passage), the step is 100 and the block
	/// faces like a road. When a surface environment has just become envState (exit passage), the
	/// step is 125 and the block is turned 180 degrees from a road.
	/// </summary>
	void SetEndBlockPos(BlockHandler blockScript)
	{
		if (PlayerHandler.currentDir == PlayerHandler.DIR_UP)
		{
			if (envState == STAGE_02_STATE) 
			{
				currentBlockZPos -= DEFAULT_BLOCK_LENGTH;
				blockScript.blockTransform.localEulerAngles = new Vector3(0, 180, 0);
			}
			else if (envState == STAGE_01_STATE || envState == STAGE_03_STATE)
			{
				currentBlockZPos -= DEFAULT_BLOCK_LENGTH + PASSAGE_BLOCK_LENGTH;
				blockScript.blockTransform.localEulerAngles = new Vector3(0, 0, 0);
			}
		}
		else if (PlayerHandler.currentDir == PlayerHandler.DIR_DOWN) 
		{
			if (envState == STAGE_02_STATE) 
			{
				currentBlockZPos += DEFAULT_BLOCK_LENGTH;
				blockScript.blockTransform.localEulerAngles = new Vector3(0, 0, 0);
			}
			else if (envState == STAGE_01_STATE || envState == STAGE_03_STATE) 
			{
				currentBlockZPos += DEFAULT_BLOCK_LENGTH + PASSAGE_BLOCK_LENGTH;
				blockScript.blockTransform.localEulerAngles = new Vector3(0, 180, 0);
			}
		}
		else if (PlayerHandler.currentDir == PlayerHandler.DIR_LEFT)
		{
			if (envState == STAGE_02_STATE) 
			{
				currentBlockXPos += DEFAULT_BLOCK_LENGTH;
				blockScript.blockTransform.localEulerAngles = new Vector3(0, 90, 0);
			}
			else if (envState == STAGE_01_STATE || envState == STAGE_03_STATE) 
			{
				currentBlockXPos += DEFAULT_BLOCK_LENGTH + PASSAGE_BLOCK_LENGTH;
				blockScript.blockTransform.localEulerAngles = new Vector3(0, 270, 0);
			}
		}
		else if (PlayerHandler.currentDir == PlayerHandler.DIR_RIGHT)
		{
			if (envState == STAGE_02_STATE) 
			{
				currentBlockXPos -= DEFAULT_BLOCK_LENGTH;
				blockScript.blockTransform.localEulerAngles = new Vector3(0, 270, 0);
			}
			else if (envState == STAGE_01_STATE || envState == STAGE_03_STATE) 
			{
				currentBlockXPos -= DEFAULT_BLOCK_LENGTH + PASSAGE_BLOCK_LENGTH;
				blockScript.blockTransform.localEulerAngles = new Vector3(0, 90, 0);
			}
		}
	}

	public virtual void Main()
	{
	}
}

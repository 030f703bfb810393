/*
 * Holds the stage generator's spawn weights, counts per wave and spawn distances as static fields,
 * so every instance and every reader shares one set. LevelUp rewrites most of them from the level
 * just finished. Init, and Reset and Clear through it, return them to level-1 values by calling
 * LevelUp(0). Fields that LevelUp never writes, such as the baby dinosaur, small rock, first
 * crystal and bonus weights, keep their declared values for the whole run.
 */
using UnityEngine;

public class LevelsConfigurator : MonoBehaviour
{
	public static int CAVEMAN_01_PROB = 40;
	public static int CAVEMAN_02_PROB = 10;
	public static int CAVEMAN_03_PROB = 0;
	public static int PTERO_01_PROB = 0;
	public static int PTERO_02_PROB = 0;
	public static int PTERO_03_PROB = 0;
	public static int TRICE_01_BIG_PROB = 0;
	public static int TRICE_02_BABY_PROB = 10;
	public static int TREX_01_BIG_PROB = 0;
	public static int TREX_02_MID_PROB = 0;
	public static int TREX_03_BABY_PROB = 10;

	public static int HUT_PROB = 50;
	public static int CAMPFIRE_PROB = 5;
	public static int SMALLROCK_PROB = 10;
	public static int LARGEROCK_PROB = 0;
	public static int PLANT_PROB = 15;
	public static int CRYSTALS_01_PROB = 10;
	public static int CRYSTALS_02_PROB = 5;

	public static int PIT_PROB = 0;
	public static int SPECIAL_MODE_PROB = 50;
	public static int BONUS_STAR_PROB = 50;
	public static int BONUS_MAGNET_PROB = 50;
	public static int WPN_AXE_PROB = 50;

	public static int ENEMY_COUNT = 1;
	public static int OBSTACLE_COUNT = 1;
	public static float ENEMIES_GEN_DIST = 60f;
	public static float OBSTACLES_GEN_DIST = 40f;

	public static int RND_NONE_PROB = 15;
	public static int RND_COIN_PROB = 10;
	public static int RND_WPN_AXE_PROB = 10;
	public static int RND_WPN_BOOMERANG_PROB = 5;
	public static int RND_WPN_SPEAR_PROB = 0;
	public static int RND_WPN_TORCH_PROB = 0;
	public static int RND_WPN_STONE_PROB = 0;
	// the girls are held in the huts: most huts shot free one, one every RND_GIRL_TTL seconds at most
	public static int RND_GIRL_PROB = 60;

	public static float RND_WPN_AXE_TTL = 5f;
	public static float RND_WPN_BOOMERANG_TTL = 10f;
	public static float RND_WPN_SPEAR_TTL = 10f;
	public static float RND_WPN_TORCH_TTL = 15f;
	public static float RND_WPN_STONE_TTL = 15f;
	public static float RND_GIRL_TTL = 5f;

	public virtual void Init()
	{
		LevelUp(0);
	}

	/// <summary>
	/// Traced at the cap, d = 10 gives CAVEMAN_01 10, PIT 30, ENEMY_COUNT and OBSTACLE_COUNT 2, and
	/// spawn distances of 30 and 20.
	/// </summary>
	public virtual void LevelUp(int lastLevel)
	{
		// lastLevel is the level just finished (0 gives level 1); difficulty stops growing after 10 level-ups
		int d = lastLevel;
		if (d < 0) d = 0;
		if (d > 10) d = 10;
		CAVEMAN_01_PROB = 40 - 3 * d;
		CAVEMAN_02_PROB = 10 + d / 2;
		CAVEMAN_03_PROB = d;
		PTERO_01_PROB = d;
		PTERO_02_PROB = d / 2;
		PTERO_03_PROB = d / 2;
		TRICE_01_BIG_PROB = d;
		TREX_01_BIG_PROB = d / 3;
		TREX_02_MID_PROB = d;
		HUT_PROB = 50 - d;
		CAMPFIRE_PROB = 5 + d;
		LARGEROCK_PROB = d;
		PLANT_PROB = 15 - d;
		CRYSTALS_02_PROB = 5 + d / 2;
		PIT_PROB = 3 * d;
		// at most 2 per wave so one of the 3 lanes stays open
		ENEMY_COUNT = 1 + d / 6;
		OBSTACLE_COUNT = 1 + d / 6;
		ENEMIES_GEN_DIST = 60 - 3 * d;
		OBSTACLES_GEN_DIST = 40 - 2 * d;
		// The spear, torch and stone weights switch on one after another at d = 1, 2 and 3, each
		// worth 5.
		RND_WPN_SPEAR_PROB = d < 1 ? 0 : 5;
		RND_WPN_TORCH_PROB = d < 2 ? 0 : 5;
		RND_WPN_STONE_PROB = d < 3 ? 0 : 5;
		// No drop gets whatever the other weights leave of 100. At d = 0 that is 100 - 10 - 10 - 5
		// - 60 = 15, the declared value. From d = 3 the three later weapons take the other 15, and
		// it reaches 0.
		RND_NONE_PROB = 100 - RND_COIN_PROB - RND_WPN_AXE_PROB - RND_WPN_BOOMERANG_PROB - RND_WPN_SPEAR_PROB - RND_WPN_TORCH_PROB - RND_WPN_STONE_PROB - RND_GIRL_PROB;
	}

	public virtual void Reset()
	{
		Init();
	}

	public virtual void Clear()
	{
		Init();
	}
}

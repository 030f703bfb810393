/*
 * Checks the probability tables and spawn distances that LevelsConfigurator keeps in public static
 * fields and rewrites as the level rises. The helpers sum or count groups of those fields, so each
 * test reads them straight after calling Init, LevelUp, Reset or Clear on the component, added to
 * a new GameObject. One test walks levels 1 to 60 and checks each table's bounds; the other
 * compares level-one values with those after LevelUp, Reset and Clear.
 */
using UnityEngine;
using Xunit;

public class LevelsConfiguratorTests
{
	static int EnemyTotal() => LevelsConfigurator.CAVEMAN_01_PROB + LevelsConfigurator.CAVEMAN_02_PROB + LevelsConfigurator.CAVEMAN_03_PROB
		+ LevelsConfigurator.PTERO_01_PROB + LevelsConfigurator.PTERO_02_PROB + LevelsConfigurator.PTERO_03_PROB
		+ LevelsConfigurator.TRICE_01_BIG_PROB + LevelsConfigurator.TRICE_02_BABY_PROB
		+ LevelsConfigurator.TREX_01_BIG_PROB + LevelsConfigurator.TREX_02_MID_PROB + LevelsConfigurator.TREX_03_BABY_PROB;
	static int ObstacleTotal() => LevelsConfigurator.HUT_PROB + LevelsConfigurator.CAMPFIRE_PROB + LevelsConfigurator.SMALLROCK_PROB
		+ LevelsConfigurator.LARGEROCK_PROB + LevelsConfigurator.PLANT_PROB + LevelsConfigurator.CRYSTALS_01_PROB + LevelsConfigurator.CRYSTALS_02_PROB;
	static int DropTotal() => LevelsConfigurator.RND_NONE_PROB + LevelsConfigurator.RND_COIN_PROB + LevelsConfigurator.RND_WPN_AXE_PROB
		+ LevelsConfigurator.RND_WPN_BOOMERANG_PROB + LevelsConfigurator.RND_WPN_SPEAR_PROB + LevelsConfigurator.RND_WPN_TORCH_PROB
		+ LevelsConfigurator.RND_WPN_STONE_PROB + LevelsConfigurator.RND_GIRL_PROB;
	/// <summary>
	/// Sums the seven enemy chances that BigEnemies treats as the harder group.
	/// </summary>
	static int BigEnemies() => LevelsConfigurator.CAVEMAN_03_PROB + LevelsConfigurator.PTERO_01_PROB + LevelsConfigurator.PTERO_02_PROB
		+ LevelsConfigurator.PTERO_03_PROB + LevelsConfigurator.TRICE_01_BIG_PROB + LevelsConfigurator.TREX_01_BIG_PROB + LevelsConfigurator.TREX_02_MID_PROB;
	/// <summary>
	/// Counts how many of the spear, torch and stone drops have a nonzero chance, from 0 to 3.
	/// </summary>
	static int WeaponKinds() => (LevelsConfigurator.RND_WPN_SPEAR_PROB > 0 ? 1 : 0) + (LevelsConfigurator.RND_WPN_TORCH_PROB > 0 ? 1 : 0) + (LevelsConfigurator.RND_WPN_STONE_PROB > 0 ? 1 : 0);

	[Fact]
	public void TablesStayWithinOneHundredAtEveryLevel()
	{
		var config = new GameObject("Stage").AddComponent<LevelsConfigurator>();
		config.Init();
		// LevelUp is called with each level in turn, 1 to 60, on the same component, so any change
		// that builds up from level to level is covered too.
		for (int level = 1; level <= 60; level++)
		{
			config.LevelUp(level);
			Assert.InRange(EnemyTotal(), 1, 100);
			Assert.InRange(ObstacleTotal(), 1, 100);
			// The drop table must total exactly 100, while the enemy and obstacle totals need only
			// fall between 1 and 100.
			Assert.Equal(100, DropTotal());
			Assert.True(LevelsConfigurator.RND_NONE_PROB >= 0 && LevelsConfigurator.CAVEMAN_01_PROB >= 0 && LevelsConfigurator.HUT_PROB >= 0);
			Assert.InRange(LevelsConfigurator.PIT_PROB, 0, 100);
			Assert.True(LevelsConfigurator.ENEMIES_GEN_DIST > 0 && LevelsConfigurator.OBSTACLES_GEN_DIST > 0);
		}
	}

	[Fact]
	public void LevelUpMakesTheNextLevelHarderAndResetOrClearBringBackLevelOne()
	{
		var config = new GameObject("Stage").AddComponent<LevelsConfigurator>();
		config.Init();
		// Level-one values are taken right after Init, which must leave every one of the three
		// weapon drops at zero.
		int pits = LevelsConfigurator.PIT_PROB, big = BigEnemies(), kinds = WeaponKinds();
		float enemyGap = LevelsConfigurator.ENEMIES_GEN_DIST;
		Assert.Equal(0, WeaponKinds());

		config.LevelUp(1);
		Assert.True(LevelsConfigurator.PIT_PROB > pits);
		Assert.True(BigEnemies() > big);
		Assert.True(LevelsConfigurator.ENEMIES_GEN_DIST < enemyGap);
		Assert.True(WeaponKinds() > kinds);
		config.LevelUp(8);
		Assert.Equal(2, LevelsConfigurator.ENEMY_COUNT);

		// Reset must bring back level one's pit chance and big-enemy share and an enemy count of 1
		// after LevelUp(8) had raised it to 2.
		config.Reset();
		Assert.Equal(pits, LevelsConfigurator.PIT_PROB);
		Assert.Equal(big, BigEnemies());
		Assert.Equal(1, LevelsConfigurator.ENEMY_COUNT);
		config.LevelUp(5);
		// Clear after LevelUp(5) must restore the level-one enemy gap and zero weapon drops.
		config.Clear();
		Assert.Equal(enemyGap, LevelsConfigurator.ENEMIES_GEN_DIST);
		Assert.Equal(0, WeaponKinds());
	}
}

/*
 * Fills the shop's and the missions' texts from the saved progress fields that the class already
 * holds. UpdateShopUI writes every coin count, every upgrade's next price or "max", its level
 * pips, the coin item's picture and the megabomb and life-up stock. SearchForMissions totals the
 * stored mission statuses to decide whether a current-mission line is wanted at all.
 * UpdateCurrentMissionText then names the first unfinished of the forty missions in a fixed order,
 * taking its target from one of five per-kind tables. The mission arrays must be filled before
 * either mission method runs.
 */
using UnityEngine;

public partial class LoopHandler : MonoBehaviour
{
    /// <summary>
    /// Rewrites the whole shop each call, so it can be called again after any purchase or level
    /// change without tracking what changed.
    /// </summary>
    private void UpdateShopUI()
    {
        int i = 0;
        textCoinsAvailable01.text = string.Empty + availableCoins;
        textCoinsAvailable02.text = string.Empty + availableCoins;
        textCoinsAvailable03.text = string.Empty + availableCoins;
        // Keeps the count just written to the three labels, so it matches what the shop shows.
        lastAvailableCoins = availableCoins;
        // Each of the nine upgrades follows the same pattern: while below MAX_POW_LEVEL, the price
        // is its constant times the current level, so level 3 costs three times the constant, and
        // at or above the cap the label reads "max".
        if (coinsLevel < MAX_POW_LEVEL) textItem01Cost.text = string.Empty + (COINS_LVL_UP_COST * coinsLevel);
        else textItem01Cost.text = "max";
        i = 0;
        // Pip i is lit only when i + 1 is below the level, so level L lights L - 1 pips: at level
        // 3, pips 0 and 1 are on and pip 2 is off. Level 1 lights none, and the loop also clears
        // pips left lit by an earlier, higher level.
        for ( ; i < eItem01LevelsRendererList.Length; i++) if (i + 1 < coinsLevel) eItem01LevelsRendererList[i].enabled = true; else eItem01LevelsRendererList[i].enabled = false;
        if (starsFrequencyLevel < MAX_POW_LEVEL) textItem02Cost.text = string.Empty + (STARS_FREQ_UP_COST * starsFrequencyLevel);
        else textItem02Cost.text = "max";
        i = 0;
        for ( ; i < eItem02LevelsRendererList.Length; i++) if (i + 1 < starsFrequencyLevel) eItem02LevelsRendererList[i].enabled = true; else eItem02LevelsRendererList[i].enabled = false;
        if (magnetDurationLevel < MAX_POW_LEVEL) textItem03Cost.text = string.Empty + (MAGNET_DURATION_UP_COST * magnetDurationLevel);
        else textItem03Cost.text = "max";
        i = 0;
        for ( ; i < eItem03LevelsRendererList.Length; i++) if (i + 1 < magnetDurationLevel) eItem03LevelsRendererList[i].enabled = true; else eItem03LevelsRendererList[i].enabled = false;
        if (invincibilityDurationLevel < MAX_POW_LEVEL) textItem04Cost.text = string.Empty + (INVINCIBILITY_DURATION_UP_COST * invincibilityDurationLevel);
        else textItem04Cost.text = "max";
        i = 0;
        for ( ; i < eItem04LevelsRendererList.Length; i++) if (i + 1 < invincibilityDurationLevel) eItem04LevelsRendererList[i].enabled = true; else eItem04LevelsRendererList[i].enabled = false;
        if (wpnAxeLevel < MAX_POW_LEVEL) textItem05Cost.text = string.Empty + (WPN_AXE_UP_COST * wpnAxeLevel);
        else textItem05Cost.text = "max";
        i = 0;
        for ( ; i < eItem05LevelsRendererList.Length; i++) if (i + 1 < wpnAxeLevel) eItem05LevelsRendererList[i].enabled = true; else eItem05LevelsRendererList[i].enabled = false;
        if (wpnBoomerangLevel < MAX_POW_LEVEL) textItem06Cost.text = string.Empty + (WPN_BOOMERANG_UP_COST * wpnBoomerangLevel);
        else textItem06Cost.text = "max";
        i = 0;
        for ( ; i < eItem06LevelsRendererList.Length; i++) if (i + 1 < wpnBoomerangLevel) eItem06LevelsRendererList[i].enabled = true; else eItem06LevelsRendererList[i].enabled = false;
        if (wpnSpearLevel < MAX_POW_LEVEL) textItem07Cost.text = string.Empty + (WPN_SPEAR_UP_COST * wpnSpearLevel);
        else textItem07Cost.text = "max";
        i = 0;
        for ( ; i < eItem07LevelsRendererList.Length; i++) if (i + 1 < wpnSpearLevel) eItem07LevelsRendererList[i].enabled = true; else eItem07LevelsRendererList[i].enabled = false;
        if (wpnTorchLevel < MAX_POW_LEVEL) textItem08Cost.text = string.Empty + (WPN_TORCH_UP_COST * wpnTorchLevel);
        else textItem08Cost.text = "max";
        i = 0;
        for ( ; i < eItem08LevelsRendererList.Length; i++) if (i + 1 < wpnTorchLevel) eItem08LevelsRendererList[i].enabled = true; else eItem08LevelsRendererList[i].enabled = false;
        if (wpnStoneLevel < MAX_POW_LEVEL) textItem09Cost.text = string.Empty + (WPN_STONE_UP_COST * wpnStoneLevel);
        else textItem09Cost.text = "max";
        i = 0;
        for ( ; i < eItem09LevelsRendererList.Length; i++) if (i + 1 < wpnStoneLevel) eItem09LevelsRendererList[i].enabled = true; else eItem09LevelsRendererList[i].enabled = false;
        // Levels 1 to 4 pick textures 0 to 3 and every level from 5 up picks texture 4. A level of
        // 0 or below matches no case and leaves the current texture in place.
        if (coinsLevel == 1) eItemsRendererList[0].material.mainTexture = coinsTexList[0];
		else if (coinsLevel == 2) eItemsRendererList[0].material.mainTexture = coinsTexList[1];
		else if (coinsLevel == 3) eItemsRendererList[0].material.mainTexture = coinsTexList[2];
		else if (coinsLevel == 4) eItemsRendererList[0].material.mainTexture = coinsTexList[3];
		else if (coinsLevel >= 5) eItemsRendererList[0].material.mainTexture = coinsTexList[4];
        // The stock counts are shown in brackets, and a purchase price is shown only while the
        // stock is below 9.
        textShopMegabombCount.text = "[" + megabombCount + "]";
        textShopLifeUpCount.text = "[" + lifeCount + "]";
        if (megabombCount >= 9) textShopMegabombCost.text = "max"; else textShopMegabombCost.text = string.Empty + MEGABOMB_UP_COST;
        if (lifeCount >= 9) textShopLifeUpCost.text = "max"; else textShopLifeUpCost.text = string.Empty + LIFE_UP_COST;
    }
    /// <summary>
    /// Decides only whether a current-mission text is needed and does not write the text itself.
    /// </summary>
    void SearchForMissions()
    {
        int completedMissionsCount = 0;
        // Reads each status from PlayerPrefs under "missionsGlobalStatus-" plus its index rather
        // than from the array, counting 0 for a key that was never saved, so the result reflects
        // what is stored even when the array differs.
        for (int n = 0; n < missionsGlobalStatus.Length; n++) completedMissionsCount += PlayerPrefs.GetInt("missionsGlobalStatus-" + n, 0);
        // A total of 40 or more turns the text off. With forty missions stored as 1 when done,
        // this means every mission is finished.
        if (completedMissionsCount < 40) needCurrentMissionText = true; else needCurrentMissionText = false;
    }
    /// <summary>
    /// Shows the lowest-numbered mission whose status in missionsGlobalStatus is 0. When all forty
    /// are nonzero, no branch matches and the previous text stays.
    /// </summary>
    void UpdateCurrentMissionText()
    {
        // Each kind's table is indexed by how many missions of that kind come earlier in the list.
        // Mission 3 is the first hunt, so it uses killEnemyTypeMissions[0], and mission 12 is the
        // third hunt, so it uses index 2. The girls, run and hunt tables are read at indices 0 to
        // 9, while the Dino Mode and meteor tables are read at indices 0 to 4.
        if (missionsGlobalStatus[0] == 0) textCurrentMission.text = "01: Save " + saveGirlTypeMissions[0] + " Girls!";
        else if (missionsGlobalStatus[1] == 0) textCurrentMission.text = "02: Run for " + walkMilesTypeMissions[0] + "m!";
        else if (missionsGlobalStatus[2] == 0) textCurrentMission.text = "03: Hunt " + killEnemyTypeMissions[0] + " enemies!";
        else if (missionsGlobalStatus[3] == 0) textCurrentMission.text = "04: Save " + saveGirlTypeMissions[1] + " Girls!";
        else if (missionsGlobalStatus[4] == 0) textCurrentMission.text = "05: Run for " + walkMilesTypeMissions[1] + "m!";
        else if (missionsGlobalStatus[5] == 0) textCurrentMission.text = "06: Eat " + killEnemyDinoModeTypeMissions[0] + " enemies! [Dino Mode]";
        else if (missionsGlobalStatus[6] == 0) textCurrentMission.text = "07: Hunt " + killEnemyTypeMissions[1] + " enemies!";
        else if (missionsGlobalStatus[7] == 0) textCurrentMission.text = "08: Blast " + killEnemyWithMeteorTypeMissions[0] + " enemies! [Meteors]";
        else if (missionsGlobalStatus[8] == 0) textCurrentMission.text = "09: Save " + saveGirlTypeMissions[2] + " Girls!";
        else if (missionsGlobalStatus[9] == 0) textCurrentMission.text = "10: Run for " + walkMilesTypeMissions[2] + "m!";
        else if (missionsGlobalStatus[10] == 0) textCurrentMission.text = "11: Save " + saveGirlTypeMissions[3] + " Girls!";
        else if (missionsGlobalStatus[11] == 0) textCurrentMission.text = "12: Hunt " + killEnemyTypeMissions[2] + " enemies!";
        else if (missionsGlobalStatus[12] == 0) textCurrentMission.text = "13: Save " + saveGirlTypeMissions[4] + " Girls!";
        else if (missionsGlobalStatus[13] == 0) textCurrentMission.text = "14: Blast " + killEnemyWithMeteorTypeMissions[1] + " enemies! [Meteors]";
        else if (missionsGlobalStatus[14] == 0) textCurrentMission.text = "15: Hunt " + killEnemyTypeMissions[3] + " enemies!";
        else if (missionsGlobalStatus[15] == 0) textCurrentMission.text = "16: Run for " + walkMilesTypeMissions[3] + "m!";
        else if (missionsGlobalStatus[16] == 0) textCurrentMission.text = "17: Save " + saveGirlTypeMissions[5] + " Girls!";
        else if (missionsGlobalStatus[17] == 0) textCurrentMission.text = "18: Run for " + walkMilesTypeMissions[4] + "m!";
        else if (missionsGlobalStatus[18] == 0) textCurrentMission.text = "19: Hunt " + killEnemyTypeMissions[4] + " enemies!";
        else if (missionsGlobalStatus[19] == 0) textCurrentMission.text = "20: Eat " + killEnemyDinoModeTypeMissions[1] + " enemies! [Dino Mode]";
        else if (missionsGlobalStatus[20] == 0) textCurrentMission.text = "21: Run for " + walkMilesTypeMissions[5] + "m!";
        else if (missionsGlobalStatus[21] == 0) textCurrentMission.text = "22: Blast " + killEnemyWithMeteorTypeMissions[2] + " enemies! [Meteors]";
        else if (missionsGlobalStatus[22] == 0) textCurrentMission.text = "23: Hunt " + killEnemyTypeMissions[5] + " enemies!";
        else if (missionsGlobalStatus[23] == 0) textCurrentMission.text = "24: Run for " + walkMilesTypeMissions[6] + "m!";
        else if (missionsGlobalStatus[24] == 0) textCurrentMission.text = "25: Eat " + killEnemyDinoModeTypeMissions[2] + " enemies! [Dino Mode]";
        else if (missionsGlobalStatus[25] == 0) textCurrentMission.text = "26: Save " + saveGirlTypeMissions[6] + " Girls!";
        else if (missionsGlobalStatus[26] == 0) textCurrentMission.text = "27: Hunt " + killEnemyTypeMissions[6] + " enemies!";
        else if (missionsGlobalStatus[27] == 0) textCurrentMission.text = "28: Save " + saveGirlTypeMissions[7] + " Girls!";
        else if (missionsGlobalStatus[28] == 0) textCurrentMission.text = "29: Run for " + walkMilesTypeMissions[7] + "m!";
        else if (missionsGlobalStatus[29] == 0) textCurrentMission.text = "30: Hunt " + killEnemyTypeMissions[7] + " enemies!";
        else if (missionsGlobalStatus[30] == 0) textCurrentMission.text = "31: Blast " + killEnemyWithMeteorTypeMissions[3] + " enemies! [Meteors]";
        else if (missionsGlobalStatus[31] == 0) textCurrentMission.text = "32: Run for " + walkMilesTypeMissions[8] + "m!";
        else if (missionsGlobalStatus[32] == 0) textCurrentMission.text = "33: Save " + saveGirlTypeMissions[8] + " Girls!";
        else if (missionsGlobalStatus[33] == 0) textCurrentMission.text = "34: Eat " + killEnemyDinoModeTypeMissions[3] + " enemies! [Dino Mode]";
        else if (missionsGlobalStatus[34] == 0) textCurrentMission.text = "35: Hunt " + killEnemyTypeMissions[8] + " enemies!";
        else if (missionsGlobalStatus[35] == 0) textCurrentMission.text = "36: Run for " + walkMilesTypeMissions[9] + "m!";
        else if (missionsGlobalStatus[36] == 0) textCurrentMission.text = "37: Hunt " + killEnemyTypeMissions[9] + " enemies!";
        else if (missionsGlobalStatus[37] == 0) textCurrentMission.text = "38: Blast " + killEnemyWithMeteorTypeMissions[4] + " enemies! [Meteors]";
        else if (missionsGlobalStatus[38] == 0) textCurrentMission.text = "39: Eat " + killEnemyDinoModeTypeMissions[4] + " enemies! [Dino Mode]";
        else if (missionsGlobalStatus[39] == 0) textCurrentMission.text = "40: Save " + saveGirlTypeMissions[9] + " Girls!";
    }
}

/*
 * Checks run progress against a fixed, ordered chain of missions, pays coins for the first one
 * met, and refreshes two parts of the HUD: the current weapon icon and the available-coins labels.
 * CheckForCompletedMission reads missionsGlobalStatus, where 0 is open and 1 is done, to pick the
 * first open mission. It shows that mission's number and reward, then tests only that mission
 * against counters kept in ScoreHandler and StageHandler. UpdateCurrentWpnUI copies an item
 * texture chosen by PlayerHandler weapon flags, and UpdateCoinsEarned rewrites the coin labels
 * only when availableCoins differs from the value it last saw.
 */
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang;

public partial class LoopHandler : MonoBehaviour
{
	/// <summary>
	/// Returns true only when the first open mission has been met on this call, so at most one
	/// mission completes per call, even if later missions' goals are already reached.
	/// </summary>
	bool CheckForCompletedMission ()
	{
		int currentCoinsReward = 0;
		
		// Copies the current mission text into the second label before the reward labels below are
		// refreshed.
		textCurrentMission02.text = textCurrentMission.text;
		
		// For indices 0 to 39, the first 0 found here is the same mission the else-if chain below
		// tests, so the displayed number and reward match the mission being checked.
		for (int i = 0; i < missionsGlobalStatus.Length; i++)
			if(missionsGlobalStatus[i] == 0)
			{
				// Pads single-digit mission numbers to two digits: i = 8 shows "Mission 09", and i
				// = 9 shows "Mission 10".
				if(i < 9)
					textMissionInfoMsg.text = "Mission 0" + (i + 1);
				else
					textMissionInfoMsg.text = "Mission " + (i + 1);
				
				// The reward grows by 10 per mission from a base of 50: i = 0 pays 50, i = 5 pays
				// 100, and i = 39 pays 440.
				textMissionCoinsCount.text = "+" + ((i * 10) + 50);
				// If no status is 0, the loop never breaks and the reward stays 0, but the chain
				// then returns false, so nothing is paid.
				currentCoinsReward = (i * 10) + 50;
				break;
			}
		
		// Only the branch for the lowest open index runs. Each mission kind reads its own
		// threshold array in order; for example, saveGirlTypeMissions[0..9] are used by missions
		// 0, 3, 8, 10, 12, 16, 25, 27, 32 and 39.
		if(missionsGlobalStatus[0] == 0)
		{
			// The comparison is >=, so a count equal to the threshold completes the mission.
			if(ScoreHandler.savedGirlsCount >= saveGirlTypeMissions[0])
			{
				// Marking the mission done makes both the loop and the chain skip it on later
				// calls, so its reward is paid once and the next mission becomes current.
				missionsGlobalStatus[0] = 1;
				// The reward is added to ScoreHandler.coinsCollectedCount, not to availableCoins,
				// so it does not by itself trigger the alert in UpdateCoinsEarned.
				ScoreHandler.coinsCollectedCount += currentCoinsReward;
				return true;
			}
		}
		else if(missionsGlobalStatus[1] == 0)
		{
			// Distance missions compare StageHandler.distTraveled with walkMilesTypeMissions, in
			// order from index 0 to 9.
			if(StageHandler.distTraveled >= walkMilesTypeMissions[0])
			{
				missionsGlobalStatus[1] = 1;
				ScoreHandler.coinsCollectedCount += currentCoinsReward;
				return true;
			}
		}
		else if(missionsGlobalStatus[2] == 0)
		{
			if(ScoreHandler.enemiesKilledCount >= killEnemyTypeMissions[0])
			{
				missionsGlobalStatus[2] = 1;
				ScoreHandler.coinsCollectedCount += currentCoinsReward;
				return true;
			}
		}
		
		else if(missionsGlobalStatus[3] == 0)
		{
			if(ScoreHandler.savedGirlsCount >= saveGirlTypeMissions[1])
			{
				missionsGlobalStatus[3] = 1;
				ScoreHandler.coinsCollectedCount += currentCoinsReward;
				return true;
			}
		}
		else if(missionsGlobalStatus[4] == 0)
		{
			if(StageHandler.distTraveled >= walkMilesTypeMissions[1])
			{
				missionsGlobalStatus[4] = 1;
				ScoreHandler.coinsCollectedCount += currentCoinsReward;
				return true;
			}
		}
		else if(missionsGlobalStatus[5] == 0)
		{
			// Missions that use killEnemyDinoModeTypeMissions are measured by
			// ScoreHandler.enemiesEatenCount, not by enemiesKilledCount.
			if(ScoreHandler.enemiesEatenCount >= killEnemyDinoModeTypeMissions[0])
			{
				missionsGlobalStatus[5] = 1;
				ScoreHandler.coinsCollectedCount += currentCoinsReward;
				return true;
			}
		}
		else if(missionsGlobalStatus[6] == 0)
		{
			if(ScoreHandler.enemiesKilledCount >= killEnemyTypeMissions[1])
			{
				missionsGlobalStatus[6] = 1;
				ScoreHandler.coinsCollectedCount += currentCoinsReward;
				return true;
			}
		}
		else if(missionsGlobalStatus[7] == 0)
		{
			// Missions that use killEnemyWithMeteorTypeMissions are measured by
			// ScoreHandler.enemiesBlastedCount.
			if(ScoreHandler.enemiesBlastedCount >= killEnemyWithMeteorTypeMissions[0])
			{
				missionsGlobalStatus[7] = 1;
				ScoreHandler.coinsCollectedCount += currentCoinsReward;
				return true;
			}
		}
		else if(missionsGlobalStatus[8] == 0)
		{
			if(ScoreHandler.savedGirlsCount >= saveGirlTypeMissions[2])
			{
				missionsGlobalStatus[8] = 1;
				ScoreHandler.coinsCollectedCount += currentCoinsReward;
				return true;
			}
		}
		else if(missionsGlobalStatus[9] == 0)
		{
			if(StageHandler.distTraveled >= walkMilesTypeMissions[2])
			{
				missionsGlobalStatus[9] = 1;
				ScoreHandler.coinsCollectedCount += currentCoinsReward;
				return true;
			}
		}
		else if(missionsGlobalStatus[10] == 0)
		{
			if(ScoreHandler.savedGirlsCount >= saveGirlTypeMissions[3])
			{
				missionsGlobalStatus[10] = 1;
				ScoreHandler.coinsCollectedCount += currentCoinsReward;
				return true;
			}
		}
		else if(missionsGlobalStatus[11] == 0)
		{
			if(ScoreHandler.enemiesKilledCount >= killEnemyTypeMissions[2])
			{
				missionsGlobalStatus[11] = 1;
				ScoreHandler.coinsCollectedCount += currentCoinsReward;
				return true;
			}
		}
		else if(missionsGlobalStatus[12] == 0)
		{
			if(ScoreHandler.savedGirlsCount >= saveGirlTypeMissions[4])
			{
				missionsGlobalStatus[12] = 1;
				ScoreHandler.coinsCollectedCount += currentCoinsReward;
				return true;
			}
		}
		else if(missionsGlobalStatus[13] == 0)
		{
			if(ScoreHandler.enemiesBlastedCount >= killEnemyWithMeteorTypeMissions[1])
			{
				missionsGlobalStatus[13] = 1;
				ScoreHandler.coinsCollectedCount += currentCoinsReward;
				return true;
			}
		}
		else if(missionsGlobalStatus[14] == 0)
		{
			if(ScoreHandler.enemiesKilledCount >= killEnemyTypeMissions[3])
			{
				missionsGlobalStatus[14] = 1;
				ScoreHandler.coinsCollectedCount += currentCoinsReward;
				return true;
			}
		}
		else if(missionsGlobalStatus[15] == 0)
		{
			if(StageHandler.distTraveled >= walkMilesTypeMissions[3])
			{
				missionsGlobalStatus[15] = 1;
				ScoreHandler.coinsCollectedCount += currentCoinsReward;
				return true;
			}
		}
		else if(missionsGlobalStatus[16] == 0)
		{
			if(ScoreHandler.savedGirlsCount >= saveGirlTypeMissions[5])
			{
				missionsGlobalStatus[16] = 1;
				ScoreHandler.coinsCollectedCount += currentCoinsReward;
				return true;
			}
		}
		else if(missionsGlobalStatus[17] == 0)
		{
			if(StageHandler.distTraveled >= walkMilesTypeMissions[4])
			{
				missionsGlobalStatus[17] = 1;
				ScoreHandler.coinsCollectedCount += currentCoinsReward;
				return true;
			}
		}
		else if(missionsGlobalStatus[18] == 0)
		{
			if(ScoreHandler.enemiesKilledCount >= killEnemyTypeMissions[4])
			{
				missionsGlobalStatus[18] = 1;
				ScoreHandler.coinsCollectedCount += currentCoinsReward;
				return true;
			}
		}
		else if(missionsGlobalStatus[19] == 0)
		{
			if(ScoreHandler.enemiesEatenCount >= killEnemyDinoModeTypeMissions[1])
			{
				missionsGlobalStatus[19] = 1;
				ScoreHandler.coinsCollectedCount += currentCoinsReward;
				return true;
			}
		}
		else if(missionsGlobalStatus[20] == 0)
		{
			if(StageHandler.distTraveled >= walkMilesTypeMissions[5])
			{
				missionsGlobalStatus[20] = 1;
				ScoreHandler.coinsCollectedCount += currentCoinsReward;
				return true;
			}
		}
		else if(missionsGlobalStatus[21] == 0)
		{
			if(ScoreHandler.enemiesBlastedCount >= killEnemyWithMeteorTypeMissions[2])
			{
				missionsGlobalStatus[21] = 1;
				ScoreHandler.coinsCollectedCount += currentCoinsReward;
				return true;
			}
		}
		else if(missionsGlobalStatus[22] == 0)
		{
			if(ScoreHandler.enemiesKilledCount >= killEnemyTypeMissions[5])
			{
				missionsGlobalStatus[22] = 1;
				ScoreHandler.coinsCollectedCount += currentCoinsReward;
				return true;
			}
		}
		else if(missionsGlobalStatus[23] == 0)
		{
			if(StageHandler.distTraveled >= walkMilesTypeMissions[6])
			{
				missionsGlobalStatus[23] = 1;
				ScoreHandler.coinsCollectedCount += currentCoinsReward;
				return true;
			}
		}
		else if(missionsGlobalStatus[24] == 0)
		{
			if(ScoreHandler.enemiesEatenCount >= killEnemyDinoModeTypeMissions[2])
			{
				missionsGlobalStatus[24] = 1;
				ScoreHandler.coinsCollectedCount += currentCoinsReward;
				return true;
			}
		}
		else if(missionsGlobalStatus[25] == 0)
		{
			if(ScoreHandler.savedGirlsCount >= saveGirlTypeMissions[6])
			{
				missionsGlobalStatus[25] = 1;
				ScoreHandler.coinsCollectedCount += currentCoinsReward;
				return true;
			}
		}
		else if(missionsGlobalStatus[26] == 0)
		{
			if(ScoreHandler.enemiesKilledCount >= killEnemyTypeMissions[6])
			{
				missionsGlobalStatus[26] = 1;
				ScoreHandler.coinsCollectedCount += currentCoinsReward;
				return true;
			}
		}
		else if(missionsGlobalStatus[27] == 0)
		{
			if(ScoreHandler.savedGirlsCount >= saveGirlTypeMissions[7])
			{
				missionsGlobalStatus[27] = 1;
				ScoreHandler.coinsCollectedCount += currentCoinsReward;
				return true;
			}
		}
		else if(missionsGlobalStatus[28] == 0)
		{
			if(StageHandler.distTraveled >= walkMilesTypeMissions[7])
			{
				missionsGlobalStatus[28] = 1;
				ScoreHandler.coinsCollectedCount += currentCoinsReward;
				return true;
			}
		}
		else if(missionsGlobalStatus[29] == 0)
		{
			if(ScoreHandler.enemiesKilledCount >= killEnemyTypeMissions[7])
			{
				missionsGlobalStatus[29] = 1;
				ScoreHandler.coinsCollectedCount += currentCoinsReward;
				return true;
			}
		}
		else if(missionsGlobalStatus[30] == 0)
		{
			if(ScoreHandler.enemiesBlastedCount >= killEnemyWithMeteorTypeMissions[3])
			{
				missionsGlobalStatus[30] = 1;
				ScoreHandler.coinsCollectedCount += currentCoinsReward;
				return true;
			}
		}
		else if(missionsGlobalStatus[31] == 0)
		{
			if(StageHandler.distTraveled >= walkMilesTypeMissions[8])
			{
				missionsGlobalStatus[31] = 1;
				ScoreHandler.coinsCollectedCount += currentCoinsReward;
				return true;
			}
		}
		else if(missionsGlobalStatus[32] == 0)
		{
			if(ScoreHandler.savedGirlsCount >= saveGirlTypeMissions[8])
			{
				missionsGlobalStatus[32] = 1;
				ScoreHandler.coinsCollectedCount += currentCoinsReward;
				return true;
			}
		}
		else if(missionsGlobalStatus[33] == 0)
		{
			if(ScoreHandler.enemiesEatenCount >= killEnemyDinoModeTypeMissions[3])
			{
				missionsGlobalStatus[33] = 1;
				ScoreHandler.coinsCollectedCount += currentCoinsReward;
				return true;
			}
		}
		else if(missionsGlobalStatus[34] == 0)
		{
			if(ScoreHandler.enemiesKilledCount >= killEnemyTypeMissions[8])
			{
				missionsGlobalStatus[34] = 1;
				ScoreHandler.coinsCollectedCount += currentCoinsReward;
				return true;
			}
		}
		else if(missionsGlobalStatus[35] == 0)
		{
			if(StageHandler.distTraveled >= walkMilesTypeMissions[9])
			{
				missionsGlobalStatus[35] = 1;
				ScoreHandler.coinsCollectedCount += currentCoinsReward;
				return true;
			}
		}
		else if(missionsGlobalStatus[36] == 0)
		{
			if(ScoreHandler.enemiesKilledCount >= killEnemyTypeMissions[9])
			{
				missionsGlobalStatus[36] = 1;
				ScoreHandler.coinsCollectedCount += currentCoinsReward;
				return true;
			}
		}
		else if(missionsGlobalStatus[37] == 0)
		{
			if(ScoreHandler.enemiesBlastedCount >= killEnemyWithMeteorTypeMissions[4])
			{
				missionsGlobalStatus[37] = 1;
				ScoreHandler.coinsCollectedCount += currentCoinsReward;
				return true;
			}
		}
		else if(missionsGlobalStatus[38] == 0)
		{
			if(ScoreHandler.enemiesEatenCount >= killEnemyDinoModeTypeMissions[4])
			{
				missionsGlobalStatus[38] = 1;
				ScoreHandler.coinsCollectedCount += currentCoinsReward;
				return true;
			}
		}
		else if(missionsGlobalStatus[39] == 0)
		{
			if(ScoreHandler.savedGirlsCount >= saveGirlTypeMissions[9])
			{
				missionsGlobalStatus[39] = 1;
				ScoreHandler.coinsCollectedCount += currentCoinsReward;
				return true;
			}
		}
		
		// Reached when the current open mission is not yet met, or when missions 0 to 39 are all
		// done.
		return false;
	}
	
	/// <summary>
	/// When reset is true, the first item texture is used no matter which weapon flags are set.
	/// </summary>
	void UpdateCurrentWpnUI (bool reset)
	{
		// The flag is cleared first, so the update runs once per request even when no branch below
		// matches.
		needWpnUIUpdate = false;
		
		// Flags are checked in priority order: axe, boomerang, spear, torch, then rolling stone,
		// using item textures 6 to 10. If several are set, the earliest wins. If none is set and
		// reset is false, the current texture is left as it is.
		if(PlayerHandler.axeEnabled || reset)
			eCurrentWpnRenderer.material.mainTexture = eItemsRendererList[6].material.mainTexture;
		else if(PlayerHandler.boomerangEnabled)
			eCurrentWpnRenderer.material.mainTexture = eItemsRendererList[7].material.mainTexture;
		else if(PlayerHandler.spearEnabled)
			eCurrentWpnRenderer.material.mainTexture = eItemsRendererList[8].material.mainTexture;
		else if(PlayerHandler.torchEnabled)
			eCurrentWpnRenderer.material.mainTexture = eItemsRendererList[9].material.mainTexture;
		else if(PlayerHandler.rollingStoneEnabled)
			eCurrentWpnRenderer.material.mainTexture = eItemsRendererList[10].material.mainTexture;
	}
	
	/// <summary>
	/// Runs its work only when the coin total has changed since the last call, so calling it often
	/// costs little.
	/// </summary>
	void UpdateCoinsEarned ()
	{
		if(availableCoins != lastAvailableCoins)
		{
			// An alert is shown only when coins went up, and only on Android. A drop in coins just
			// updates the labels. Example: lastAvailableCoins 100 and availableCoins 150 gives
			// "You earned 50 Coins!!".
			if(availableCoins > lastAvailableCoins)
				if(devicePlatform == PLATFORM_ANDROID)
					EtceteraAndroid.showAlert("New Reward:","You earned " + (availableCoins - lastAvailableCoins) + " Coins!!","Ok");
				else if(devicePlatform == PLATFORM_IOS) {
				}
			
			// The three coin labels on different screens are always set to the same value.
			textCoinsAvailable01.text = "" + availableCoins;
			textCoinsAvailable02.text = "" + availableCoins;
			textCoinsAvailable03.text = "" + availableCoins;
			
			// Saving the new total stops the same increase from raising the alert again on the
			// next call.
			lastAvailableCoins = availableCoins;
		}
	}
}

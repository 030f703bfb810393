/*
 * Shows and hides the game's UI objects on screen-state changes, and loads, saves and resets the
 * player data kept in PlayerPrefs. ActivateUI reads loopMainState and loopPrevState: it first
 * switches on the objects of the new state, then switches off those of the previous one.
 * InitUserData copies settings, upgrade levels, item counts and mission status from PlayerPrefs
 * into fields. ClearUserData wipes PlayerPrefs but writes back first_launch, the coin-fetch flag,
 * the coin total, the ad flag, the levels, the counts and the mission status. It then calls
 * InitUserData, so only the settings and how-to progress fall back to their defaults.
 */
using Boo.Lang;
using UnityEngine;
using UnityScript.Lang;

public partial class LoopHandler : MonoBehaviour
{
	/// <summary>
	/// The caller must set loopMainState and loopPrevState before calling. The activation chain
	/// runs before the deactivation chain, so if both states are the same, the objects of that
	/// state end up switched off.
	/// </summary>
	private void ActivateUI()
	{
		if (loopMainState == SPLASH_STATE)
		{
			// The logo and name objects are made active, but their renderers are turned off. They
			// draw nothing until those renderers are enabled.
			eLANBEVIALogoRenderer.gameObject.SetActive(true);
			eLANBEVIANameRenderer.gameObject.SetActive(true);
			bgBlackRenderer.gameObject.SetActive(true);
			eLANBEVIALogoRenderer.enabled = false;
			eLANBEVIANameRenderer.enabled = false;
		}
		else if (loopMainState == MAIN_STATE)
		{
			eGameTitleRenderer.gameObject.SetActive(true);
			bgStaticRenderer.gameObject.SetActive(true);
			buttonStartRenderer.gameObject.SetActive(true);
			buttonMoreGamesRenderer.gameObject.SetActive(true);
			// The social gaming button is hidden only on the Samsung market when
			// samsungSocialGaming is false. Every other combination shows it.
			if (!isSamsungAndroidMarket || samsungSocialGaming)
			{
				buttonSocialGamingRenderer.gameObject.SetActive(true);
			}
			else
			{
				buttonSocialGamingRenderer.gameObject.SetActive(false);
			}
			buttonCreditsRenderer.gameObject.SetActive(true);
			// The quit button exists only on Android and desktop. On other platforms it is
			// explicitly hidden.
			if (devicePlatform == PLATFORM_ANDROID || devicePlatform == PLATFORM_DESKTOP)
			{
				buttonQuitRenderer.gameObject.SetActive(true);
			}
			else
			{
				buttonQuitRenderer.gameObject.SetActive(false);
			}
		}
		else if (loopMainState == CREDITS_STATE)
		{
			buttonClearDataRenderer.gameObject.SetActive(true);
			buttonHowToOnRenderer.gameObject.SetActive(true);
			buttonMusicOnRenderer.gameObject.SetActive(true);
			buttonSoundOnRenderer.gameObject.SetActive(true);
			buttonBack01Renderer.gameObject.SetActive(true);
			textGameVersion.gameObject.SetActive(true);
			textSpecialThanks.gameObject.SetActive(true);
			textThankYou_1.gameObject.SetActive(true);
			textThankYou_2.gameObject.SetActive(true);
			textThankYou_3.gameObject.SetActive(true);
			textThankYou_4.gameObject.SetActive(true);
			// Each Off object is shown over its On button when the setting is anything but 1. For
			// example, enableMusic = 0 makes the music-off object active.
			buttonHowToOffRenderer.gameObject.SetActive(enableHowToPlay != 1);
			buttonMusicOffRenderer.gameObject.SetActive(enableMusic != 1);
			buttonSoundOffRenderer.gameObject.SetActive(enableSound != 1);
		}
		else if (loopMainState == STAGE_STATE)
		{
			eCoin01Renderer.gameObject.SetActive(true);
			buttonRunBeginnerRenderer.gameObject.SetActive(true);
			buttonRunAdvancedRenderer.gameObject.SetActive(true);
			buttonShopRenderer.gameObject.SetActive(true);
			// This branch has no else, so the free coins button keeps its current state when the
			// condition fails. Leaving the stage screen always hides it.
			if (!isSamsungAndroidMarket || samsungExtraAds)
			{
				buttonFreeCoinsRenderer.gameObject.SetActive(true);
			}
			buttonBack02Renderer.gameObject.SetActive(true);
			// The remove-ads button is shown only while adsRemoved is false.
			if (!adsRemoved)
			{
				buttonRemoveAdsRenderer.gameObject.SetActive(true);
			}
			textCoinsAvailable01.gameObject.SetActive(true);
		}
		else if (loopMainState == SHOP_ITEMS_STATE)
		{
			eCoin02Renderer.gameObject.SetActive(true);
			// Only items 01 to 06 are switched on here. Leaving this state also switches off items
			// 07 to 11.
			buttonItemPurchase01Renderer.gameObject.SetActive(true);
			buttonItemPurchase02Renderer.gameObject.SetActive(true);
			buttonItemPurchase03Renderer.gameObject.SetActive(true);
			buttonItemPurchase04Renderer.gameObject.SetActive(true);
			buttonItemPurchase05Renderer.gameObject.SetActive(true);
			buttonItemPurchase06Renderer.gameObject.SetActive(true);
			buttonShopExtenderRenderer.gameObject.SetActive(true);
			// The buy-coins button is never shown on the Samsung market.
			if (!isSamsungAndroidMarket)
			{
				buttonBuyCoinsRenderer.gameObject.SetActive(true);
			}
			buttonBack03Renderer.gameObject.SetActive(true);
			textCoinsAvailable02.gameObject.SetActive(true);
		}
		else if (loopMainState == SHOP_COINS_STATE)
		{
			eCoin03Renderer.gameObject.SetActive(true);
			buttonCoinsPurchase01Renderer.gameObject.SetActive(true);
			buttonCoinsPurchase02Renderer.gameObject.SetActive(true);
			buttonCoinsPurchase03Renderer.gameObject.SetActive(true);
			buttonCoinsPurchase04Renderer.gameObject.SetActive(true);
			buttonCoinsPurchase05Renderer.gameObject.SetActive(true);
			buttonBack04Renderer.gameObject.SetActive(true);
			textCoinsAvailable03.gameObject.SetActive(true);
		}
		else if (loopMainState == PLAY_STATE)
		{
			eCurrentWpnRenderer.gameObject.SetActive(true);
			buttonPauseRenderer.gameObject.SetActive(true);
			// Jump appears when the how-to setting is 1 or any of the three dinosaur flags is set.
			// Shoot appears only when none of the dinosaur flags is set. With enableTRex true,
			// jump is shown and shoot is not. With how-to at 1 and no dinosaur, both are shown.
			if (enableHowToPlay == 1 || PlayerHandler.enablePtero || PlayerHandler.enableTriceratops || PlayerHandler.enableTRex)
			{
				buttonActionJumpRenderer.gameObject.SetActive(true);
			}
			if (!PlayerHandler.enableTRex && !PlayerHandler.enableTriceratops && !PlayerHandler.enablePtero)
			{
				buttonActionShootRenderer.gameObject.SetActive(true);
			}
			textPlayScore.gameObject.SetActive(true);
			textGirlsCount.gameObject.SetActive(true);
			textEnemyCount.gameObject.SetActive(true);
			textShootLeft.gameObject.SetActive(true);
			textPlaytimeMsg.gameObject.SetActive(true);
			textPlaytimeScore.gameObject.SetActive(true);
			textBossMsgScript.gameObject.SetActive(true);
			textBossScoreScript.gameObject.SetActive(true);
			textEnemyScoreScript.gameObject.SetActive(true);
			textGirlScoreScript.gameObject.SetActive(true);
		}
		else if (loopMainState == PAUSE_STATE)
		{
			buttonMenu01Renderer.gameObject.SetActive(true);
			buttonResume01Renderer.gameObject.SetActive(true);
			textPause.gameObject.SetActive(true);
		}
		else if (loopMainState == GAMEOVER_STATE)
		{
			eGameOverFrame01Renderer.gameObject.SetActive(true);
			eGameOverFrame02Renderer.gameObject.SetActive(true);
			eGameOverFrame03Renderer.gameObject.SetActive(true);
			eGameOverFrame04Renderer.gameObject.SetActive(true);
			eGameOverFrame05Renderer.gameObject.SetActive(true);
			buttonMenu02Renderer.gameObject.SetActive(true);
			buttonRetryRenderer.gameObject.SetActive(true);
			buttonShop02Renderer.gameObject.SetActive(true);
			textGameOver.gameObject.SetActive(true);
			textStatBonusPlaytime.gameObject.SetActive(true);
			textStatEnemiesKilled.gameObject.SetActive(true);
			textStatStarsPicked.gameObject.SetActive(true);
			textStatCoinsCollected.gameObject.SetActive(true);
			textStatTotalScore.gameObject.SetActive(true);
		}
		else if (loopMainState == MISSIONS_STATE)
		{
			eCoin04Renderer.gameObject.SetActive(true);
			eMissionFrame02InGameRenderer.gameObject.SetActive(true);
			eMissionFrame03InGameRenderer.gameObject.SetActive(true);
			eMissionFrame04InGameRenderer.gameObject.SetActive(true);
			buttonResume03Renderer.gameObject.SetActive(true);
			textMissions.gameObject.SetActive(true);
			textCurrentMission02.gameObject.SetActive(true);
			textMissionInfoMsg.gameObject.SetActive(true);
			textMissionRewardMsg.gameObject.SetActive(true);
			textMissionCoinsCount.gameObject.SetActive(true);
		}

		// The second chain hides what the previous state showed. It runs after activation, so an
		// object shared by both states would end up off.
		if (loopPrevState == SPLASH_STATE)
		{
			// Only the logo renderer is null-checked. The name renderer is assumed to exist
			// whenever the logo does.
			if (eLANBEVIALogoRenderer != null)
			{
				eLANBEVIALogoRenderer.gameObject.SetActive(false);
				eLANBEVIANameRenderer.gameObject.SetActive(false);
			}
		}
		else if (loopPrevState == MAIN_STATE)
		{
			// bgStaticRenderer is left on here, so the background carries over to the next menu
			// screen. bgBlackRenderer is not switched off by this method.
			eGameTitleRenderer.gameObject.SetActive(false);
			buttonStartRenderer.gameObject.SetActive(false);
			buttonMoreGamesRenderer.gameObject.SetActive(false);
			// The social gaming button is switched off whatever the market flags were, matching
			// either branch of the activation above.
			buttonSocialGamingRenderer.gameObject.SetActive(false);
			buttonCreditsRenderer.gameObject.SetActive(false);
			if (devicePlatform == PLATFORM_ANDROID || devicePlatform == PLATFORM_DESKTOP)
			{
				buttonQuitRenderer.gameObject.SetActive(false);
			}
		}
		else if (loopPrevState == CREDITS_STATE)
		{
			buttonClearDataRenderer.gameObject.SetActive(false);
			buttonHowToOnRenderer.gameObject.SetActive(false);
			buttonMusicOnRenderer.gameObject.SetActive(false);
			buttonSoundOnRenderer.gameObject.SetActive(false);
			buttonBack01Renderer.gameObject.SetActive(false);
			textGameVersion.gameObject.SetActive(false);
			textSpecialThanks.gameObject.SetActive(false);
			textThankYou_1.gameObject.SetActive(false);
			textThankYou_2.gameObject.SetActive(false);
			textThankYou_3.gameObject.SetActive(false);
			textThankYou_4.gameObject.SetActive(false);
			buttonHowToOffRenderer.gameObject.SetActive(false);
			buttonMusicOffRenderer.gameObject.SetActive(false);
			buttonSoundOffRenderer.gameObject.SetActive(false);
		}
		else if (loopPrevState == STAGE_STATE)
		{
			eCoin01Renderer.gameObject.SetActive(false);
			// The static background is dropped only on the way from the stage screen into play.
			// Going to a shop or back to the main screen keeps it.
			if (loopMainState == PLAY_STATE)
			{
				bgStaticRenderer.gameObject.SetActive(false);
			}
			buttonRunBeginnerRenderer.gameObject.SetActive(false);
			buttonRunAdvancedRenderer.gameObject.SetActive(false);
			buttonShopRenderer.gameObject.SetActive(false);
			buttonFreeCoinsRenderer.gameObject.SetActive(false);
			buttonBack02Renderer.gameObject.SetActive(false);
			if (!adsRemoved)
			{
				buttonRemoveAdsRenderer.gameObject.SetActive(false);
			}
			textCoinsAvailable01.gameObject.SetActive(false);
		}
		else if (loopPrevState == SHOP_ITEMS_STATE)
		{
			eCoin02Renderer.gameObject.SetActive(false);
			buttonItemPurchase01Renderer.gameObject.SetActive(false);
			buttonItemPurchase02Renderer.gameObject.SetActive(false);
			buttonItemPurchase03Renderer.gameObject.SetActive(false);
			buttonItemPurchase04Renderer.gameObject.SetActive(false);
			buttonItemPurchase05Renderer.gameObject.SetActive(false);
			buttonItemPurchase06Renderer.gameObject.SetActive(false);
			buttonItemPurchase07Renderer.gameObject.SetActive(false);
			buttonItemPurchase08Renderer.gameObject.SetActive(false);
			buttonItemPurchase09Renderer.gameObject.SetActive(false);
			buttonItemPurchase10Renderer.gameObject.SetActive(false);
			buttonItemPurchase11Renderer.gameObject.SetActive(false);
			buttonShopExtenderRenderer.gameObject.SetActive(false);
			buttonBuyCoinsRenderer.gameObject.SetActive(false);
			buttonBack03Renderer.gameObject.SetActive(false);
			textCoinsAvailable02.gameObject.SetActive(false);
		}
		else if (loopPrevState == SHOP_COINS_STATE)
		{
			eCoin03Renderer.gameObject.SetActive(false);
			buttonCoinsPurchase01Renderer.gameObject.SetActive(false);
			buttonCoinsPurchase02Renderer.gameObject.SetActive(false);
			buttonCoinsPurchase03Renderer.gameObject.SetActive(false);
			buttonCoinsPurchase04Renderer.gameObject.SetActive(false);
			buttonCoinsPurchase05Renderer.gameObject.SetActive(false);
			buttonBack04Renderer.gameObject.SetActive(false);
			textCoinsAvailable03.gameObject.SetActive(false);
		}
		else if (loopPrevState == PLAY_STATE)
		{
			eCurrentWpnRenderer.gameObject.SetActive(false);
			buttonPauseRenderer.gameObject.SetActive(false);
			// Deactivation also covers the in-game item buttons, the energy bar and the item
			// counts, which the play branch above never switches on.
			buttonLifeUpInGameRenderer.gameObject.SetActive(false);
			buttonInvincibilityInGameRenderer.gameObject.SetActive(false);
			buttonMegabombInGameRenderer.gameObject.SetActive(false);
			buttonActionJumpRenderer.gameObject.SetActive(false);
			buttonActionShootRenderer.gameObject.SetActive(false);
			energyBarBackgroundRenderer.gameObject.SetActive(false);
			energyBarForegroundRenderer.gameObject.SetActive(false);
			textPlayScore.gameObject.SetActive(false);
			textGirlsCount.gameObject.SetActive(false);
			textEnemyCount.gameObject.SetActive(false);
			textShootLeft.gameObject.SetActive(false);
			textPlaytimeMsg.gameObject.SetActive(false);
			textPlaytimeScore.gameObject.SetActive(false);
			textBossMsgScript.gameObject.SetActive(false);
			textBossScoreScript.gameObject.SetActive(false);
			textEnemyScoreScript.gameObject.SetActive(false);
			textGirlScoreScript.gameObject.SetActive(false);
			textLifeUpMsg.gameObject.SetActive(false);
			textLifeUpCount.gameObject.SetActive(false);
			textInvincibilityCount.gameObject.SetActive(false);
			textMegabombCount.gameObject.SetActive(false);
		}
		else if (loopPrevState == PAUSE_STATE)
		{
			buttonMenu01Renderer.gameObject.SetActive(false);
			buttonResume01Renderer.gameObject.SetActive(false);
			textPause.gameObject.SetActive(false);
		}
		else if (loopPrevState == GAMEOVER_STATE)
		{
			eGameOverFrame01Renderer.gameObject.SetActive(false);
			eGameOverFrame02Renderer.gameObject.SetActive(false);
			eGameOverFrame03Renderer.gameObject.SetActive(false);
			eGameOverFrame04Renderer.gameObject.SetActive(false);
			eGameOverFrame05Renderer.gameObject.SetActive(false);
			buttonMenu02Renderer.gameObject.SetActive(false);
			buttonRetryRenderer.gameObject.SetActive(false);
			buttonShop02Renderer.gameObject.SetActive(false);
			textGameOver.gameObject.SetActive(false);
			textStatBonusPlaytime.gameObject.SetActive(false);
			textStatEnemiesKilled.gameObject.SetActive(false);
			textStatStarsPicked.gameObject.SetActive(false);
			textStatCoinsCollected.gameObject.SetActive(false);
			textStatTotalScore.gameObject.SetActive(false);
		}
		else if (loopPrevState == MISSIONS_STATE)
		{
			eCoin04Renderer.gameObject.SetActive(false);
			eMissionFrame02InGameRenderer.gameObject.SetActive(false);
			eMissionFrame03InGameRenderer.gameObject.SetActive(false);
			eMissionFrame04InGameRenderer.gameObject.SetActive(false);
			buttonResume03Renderer.gameObject.SetActive(false);
			textMissions.gameObject.SetActive(false);
			textCurrentMission02.gameObject.SetActive(false);
			textMissionInfoMsg.gameObject.SetActive(false);
			textMissionRewardMsg.gameObject.SetActive(false);
			textMissionCoinsCount.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Fills the user-data fields from PlayerPrefs. A missing key falls back to its default.
	/// </summary>
	private void InitUserData()
	{
		// On first launch the flag is missing or 0. It is set to 1, and need_coins is set to 1 so
		// that needFetchingCoins becomes true further down.
		if (PlayerPrefs.GetInt("first_launch", 0) == 0)
		{
			PlayerPrefs.SetInt("first_launch", 1);
			PlayerPrefs.SetInt("need_coins", 1);
		}
		// A missing key defaults to 1, so how-to, music and sound all start on for new data.
		enableHowToPlay = PlayerPrefs.GetInt("howToOn", 1);
		enableMusic = PlayerPrefs.GetInt("musicOn", 1);
		enableSound = PlayerPrefs.GetInt("soundOn", 1);
		int index = 0;
		bool allHowToSeen = true;
		// A new array is allocated on every call, with HOW_TO_COUNT entries read from the keys
		// howTo0-show, howTo1-show and so on, each defaulting to 0.
		howToTextsNeededList = new int[HOW_TO_COUNT];
		for (index = 0; index < howToTextsNeededList.Length; index++)
		{
			howToTextsNeededList[index] = PlayerPrefs.GetInt("howTo" + index + "-show", 0);
			// A stored 1 is turned into 0 in the array. Both 0 and 1 therefore clear allHowToSeen,
			// and only other values, such as 2, count as seen.
			if (howToTextsNeededList[index] == 1)
			{
				howToTextsNeededList[index] = 0;
			}
			if (howToTextsNeededList[index] == 0)
			{
				allHowToSeen = false;
			}
		}
		// When every entry counts as seen, how-to is forced off and stored. If HOW_TO_COUNT is 0
		// the loop never runs, so this branch is taken.
		if (allHowToSeen)
		{
			enableHowToPlay = 0;
			PlayerPrefs.SetInt("howToOn", enableHowToPlay);
		}
		// Any nonzero value for the ad flag marks ads as removed.
		if (PlayerPrefs.GetInt("cavedinorush_content_1_no.ads", 0) == 0)
		{
			adsRemoved = false;
		}
		else
		{
			adsRemoved = true;
		}
		// Fresh data starts every level at 1, with 6 megabombs and 5 lives.
		coinsLevel = PlayerPrefs.GetInt("coinsLevel", 1);
		starsFrequencyLevel = PlayerPrefs.GetInt("starsFrequencyLevel", 1);
		magnetDurationLevel = PlayerPrefs.GetInt("magnetDurationLevel", 1);
		invincibilityDurationLevel = PlayerPrefs.GetInt("invincibilityDurationLevel", 1);
		wpnAxeLevel = PlayerPrefs.GetInt("wpnAxeLevel", 1);
		wpnBoomerangLevel = PlayerPrefs.GetInt("wpnBoomerangLevel", 1);
		wpnSpearLevel = PlayerPrefs.GetInt("wpnSpearLevel", 1);
		wpnTorchLevel = PlayerPrefs.GetInt("wpnTorchLevel", 1);
		wpnStoneLevel = PlayerPrefs.GetInt("wpnStoneLevel", 1);
		megabombCount = PlayerPrefs.GetInt("megabombCount", 6);
		lifeCount = PlayerPrefs.GetInt("lifeCount", 5);
		// needFetchingCoins is true only for the exact value 1. ClearUserData writes 1 or 2, and a
		// 2 reads back as false.
		if (PlayerPrefs.GetInt("need_coins", 0) == 1)
		{
			needFetchingCoins = true;
		}
		else
		{
			needFetchingCoins = false;
		}
		// missionsGlobalStatus must already be allocated. Its length sets how many
		// missionsGlobalStatus-N keys are read, each defaulting to 0.
		for (index = 0; index < missionsGlobalStatus.Length; index++)
		{
			missionsGlobalStatus[index] = PlayerPrefs.GetInt("missionsGlobalStatus-" + index, 0);
		}
		// Flushes the writes made above, including first_launch, need_coins and howToOn, to
		// storage.
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Resets the settings and how-to progress while keeping the values written back below, then
	/// refreshes the credits toggles and the audio.
	/// </summary>
	private void ClearUserData()
	{
		// first_launch is read before DeleteAll so it survives the reset. The default of 1 means a
		// missing key is stored as 1, so InitUserData does not treat the next load as a first
		// launch.
		int firstLaunch = PlayerPrefs.GetInt("first_launch", 1);
		PlayerPrefs.DeleteAll();
		PlayerPrefs.SetInt("first_launch", firstLaunch);
		// The fetch flag is encoded as 1 for true and 2 for false, which InitUserData decodes back
		// into needFetchingCoins.
		if (needFetchingCoins)
		{
			PlayerPrefs.SetInt("need_coins", 1);
		}
		else
		{
			PlayerPrefs.SetInt("need_coins", 2);
		}
		// The coin total is kept in storage, though InitUserData does not read this key.
		PlayerPrefs.SetInt("availableCoins", availableCoins);
		if (adsRemoved)
		{
			PlayerPrefs.SetInt("cavedinorush_content_1_no.ads", 1);
		}
		else
		{
			PlayerPrefs.SetInt("cavedinorush_content_1_no.ads", 0);
		}
		// Levels, counts and mission status are restored from the current fields. howToOn,
		// musicOn, soundOn and the howTo-show keys are not written back.
		PlayerPrefs.SetInt("coinsLevel", coinsLevel);
		PlayerPrefs.SetInt("starsFrequencyLevel", starsFrequencyLevel);
		PlayerPrefs.SetInt("magnetDurationLevel", magnetDurationLevel);
		PlayerPrefs.SetInt("invincibilityDurationLevel", invincibilityDurationLevel);
		PlayerPrefs.SetInt("wpnAxeLevel", wpnAxeLevel);
		PlayerPrefs.SetInt("wpnBoomerangLevel", wpnBoomerangLevel);
		PlayerPrefs.SetInt("wpnSpearLevel", wpnSpearLevel);
		PlayerPrefs.SetInt("wpnTorchLevel", wpnTorchLevel);
		PlayerPrefs.SetInt("wpnStoneLevel", wpnStoneLevel);
		PlayerPrefs.SetInt("megabombCount", megabombCount);
		PlayerPrefs.SetInt("lifeCount", lifeCount);
		for (int i = 0; i < missionsGlobalStatus.Length; i++)
		{
			PlayerPrefs.SetInt("missionsGlobalStatus-" + i, missionsGlobalStatus[i]);
		}
		// Reloading sets music and sound back to 1 and the how-to entries back to 0. how-to ends
		// at 1 unless HOW_TO_COUNT is 0, in which case it is turned off.
		InitUserData();
		SocialGaming.ClearSocialGamingData();
		// The review prompt is reset only on Android.
		if (devicePlatform == PLATFORM_ANDROID)
		{
			EtceteraAndroid.resetAskForReview();
		}
		// After the reset, each setting that is back at 1 has its Off object hidden on the credits
		// screen, which shows every toggle as on.
		if (enableHowToPlay == 1)
		{
			buttonHowToOffRenderer.gameObject.SetActive(false);
		}
		if (enableMusic == 1)
		{
			buttonMusicOffRenderer.gameObject.SetActive(false);
		}
		if (enableSound == 1)
		{
			buttonSoundOffRenderer.gameObject.SetActive(false);
		}
		// Music and sound are normally 1 after the reset, so the menu music restarts and the
		// clear-data sound plays.
		if (enableMusic == 1)
		{
			AudioManager.PlayMusic(AudioManager.MENU_MUSIC);
		}
		if (enableSound == 1)
		{
			AudioManager.PlaySoundFX(AudioManager.UI_CLEAR_DATA);
		}
	}
}

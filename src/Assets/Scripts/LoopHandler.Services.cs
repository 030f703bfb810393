/*
 * Lays out the menu and in-game UI for the device's aspect ratio and handles the game's outside
 * services: banner and full-screen ads, in-app coin purchases, coin-funded upgrades and
 * alert-button replies. AdjustToCurrentScreen derives one scale factor and applies it to renderer
 * transforms. ShowExtraInterstitialAd requests an ad from one network, and the callbacks below
 * either show it or hand off to another network. During active play they reset
 * interstitialShowInterval and interstitialTimer instead, so a later request retries. Purchases
 * are consumed first, and only the consume-success callback credits coins, through
 * CompletePurchase; every coin change is written back to PlayerPrefs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class LoopHandler : MonoBehaviour{

/// <summary>
/// Derives a single scale factor from the screen's height/width ratio and applies it to positions
/// and sizes. Only x positions are multiplied by it, while y positions stay fixed, so widgets
/// spread apart or close in horizontally on wider or narrower screens.
/// </summary>
private void AdjustToCurrentScreen(){
	var arMulti = yHeight/xWidth;
	// Dividing by about two thirds makes a height/width ratio of 2/3 give a base scale of exactly
	// 1.
	var sxyScale = arMulti/(0.6666667f);
	var colc = 1.0f;
	// Each known aspect-ratio constant trims the scale by its own factor, and an unmatched value
	// keeps 1.0. For example, a ratio of 0.5625 with SCREEN_AR_16_9 gives 0.5625 / 0.6666667 =
	// 0.84375, then 0.84375 × 0.935 ≈ 0.789.
	if(deviceScreenAR == SCREEN_AR_3_2)colc=1.0f;
	else if(deviceScreenAR == SCREEN_AR_4_3)colc=0.9f;
	else if(deviceScreenAR == SCREEN_AR_16_10)colc=0.97f;
	else if(deviceScreenAR == SCREEN_AR_5_3)colc=0.95f;
	else if(deviceScreenAR == SCREEN_AR_5_3_B)colc=0.945f;
	else if(deviceScreenAR == SCREEN_AR_16_9)colc=0.935f;
	sxyScale *=colc;
	eGameTitleRenderer.transform.localScale = new Vector3((13*sxyScale),(6.5f*sxyScale),(6.5f*sxyScale));
	// The background may grow with the scale but never shrink below its base size: 23 in general
	// and 26 on 4:3 screens. With the 0.789 example, 23 × 0.789 ≈ 18.1 is below 23, so the flat 23
	// is used.
	if (deviceScreenAR != SCREEN_AR_4_3){
		if ((23*sxyScale)>= 23.0f){
			bgStaticRenderer.transform.localScale = new Vector3((23*sxyScale),(23*sxyScale),(23*sxyScale));
		}else{
			bgStaticRenderer.transform.localScale = new Vector3((23.0f),(23.0f),(23.0f));
		}
	}else{
		if ((26*sxyScale)>= 26.0f){
			bgStaticRenderer.transform.localScale = new Vector3((26*sxyScale),(26*sxyScale),(26*sxyScale));
		}else{
			bgStaticRenderer.transform.localScale = new Vector3((26.0f),(26.0f),(26.0f));
		}
	}
	// Android and desktop place four buttons, including Quit, in a two-row layout. iOS places only
	// three of them, with no Quit button, all on the lower row.
	if( devicePlatform == PLATFORM_ANDROID || devicePlatform == PLATFORM_DESKTOP )
	{
		buttonCreditsRenderer.transform.localPosition = new Vector3((-0.07f*sxyScale), (-0.235f),(0.0f));
		buttonMoreGamesRenderer.transform.localPosition = new Vector3((0.07f*sxyScale), (-0.235f),(0.0f));
		buttonSocialGamingRenderer.transform.localPosition = new Vector3((0.14f*sxyScale), (-0.14f),(0.0f));
		buttonQuitRenderer.transform.localPosition = new Vector3((-0.14f*sxyScale), (-0.14f),(0.0f));
	}else if(devicePlatform == PLATFORM_IOS)
	{
		buttonCreditsRenderer.transform.localPosition = new Vector3((0.0f*sxyScale), (-0.235f),(0.0f));
		buttonMoreGamesRenderer.transform.localPosition = new Vector3((-0.13f*sxyScale), (-0.235f),(0.0f));
		buttonSocialGamingRenderer.transform.localPosition = new Vector3((0.13f*sxyScale), (-0.235f),(0.0f));
	}
	// A factor of 0.0 here keeps the widget centred horizontally on every screen; the
	// multiplication has no effect.
	buttonClearDataRenderer.transform.localPosition = new Vector3((0.0f*sxyScale), (-0.005f),(0.0f));
	buttonHowToOnRenderer.transform.localPosition = new Vector3((0.12f*sxyScale), (-0.07f),(0.0f));
	buttonMusicOnRenderer.transform.localPosition = new Vector3((-0.12f*sxyScale), (-0.07f),(0.0f));
	buttonSoundOnRenderer.transform.localPosition = new Vector3((0.0f*sxyScale), (-0.12f),(0.0f));
	buttonBack01Renderer.transform.localPosition = new Vector3((0.12f*sxyScale), (-0.23f),(0.0f));
	buttonBack02Renderer.transform.localPosition = new Vector3((0.12f*sxyScale), (-0.23f),(0.0f));
	buttonBack03Renderer.transform.localPosition = new Vector3((0.14f*sxyScale), (-0.23f),(0.0f));
	buttonBack04Renderer.transform.localPosition = new Vector3((0.12f*sxyScale), (-0.23f),(0.0f));
	// The remove-ads position set here is nudged further left at the end of the method, so the
	// nudge must stay after this assignment.
	buttonRemoveAdsRenderer.transform.localPosition = new Vector3((-0.1f*sxyScale), (-0.22f),(0.0f));
	buttonRemoveAdsRenderer.transform.localScale = new Vector3((6.5f*sxyScale),(6.5f*sxyScale),(6.5f*sxyScale));
	buttonBuyCoinsRenderer.transform.localPosition = new Vector3((-0.14f*sxyScale), (-0.23f),(0.0f));
	buttonRunBeginnerRenderer.transform.localScale = new Vector3((14*sxyScale),(3.5f*sxyScale),(3.5f*sxyScale));
	buttonRunAdvancedRenderer.transform.localScale = new Vector3((14*sxyScale),(3.5f*sxyScale),(3.5f*sxyScale));
	buttonShopRenderer.transform.localScale = new Vector3((14*sxyScale),(3.5f*sxyScale),(3.5f*sxyScale));
	buttonFreeCoinsRenderer.transform.localScale = new Vector3((14*sxyScale),(3.5f*sxyScale),(3.5f*sxyScale));
	textSpecialThanks.transform.localScale = new Vector3((1*sxyScale),(1*sxyScale),(1*sxyScale));
	textThankYou_1.transform.localScale = new Vector3((1*sxyScale),(1*sxyScale),(1*sxyScale));
	textThankYou_2.transform.localScale = new Vector3((1*sxyScale),(1*sxyScale),(1*sxyScale));
	textThankYou_3.transform.localScale = new Vector3((1*sxyScale),(1*sxyScale),(1*sxyScale));
	textThankYou_4.transform.localScale = new Vector3((1*sxyScale),(1*sxyScale),(1*sxyScale));
	textGameVersion.transform.localPosition = new Vector3((-0.14f*sxyScale), (-0.27f),(0.0f));

	eCoinInGameRenderer.transform.localPosition = new Vector3((-0.155f*sxyScale), (0.02f),(0.0f));
	eCurrentWpnRenderer.transform.localPosition = new Vector3((-0.12f*sxyScale), (-0.05f),(0.0f));
	buttonMenu01Renderer.transform.localPosition = new Vector3((0.13f*sxyScale), (-0.15f),(0.0f));
	buttonMenu02Renderer.transform.localPosition = new Vector3((0.13f*sxyScale), (-0.15f),(0.0f));
	buttonResume01Renderer.transform.localPosition = new Vector3((-0.13f*sxyScale), (-0.15f),(0.0f));
	buttonResume02Renderer.transform.localPosition = new Vector3((-0.13f*sxyScale), (-0.175f),(0.0f));
	buttonResume03Renderer.transform.localPosition = new Vector3((-0.13f*sxyScale), (-0.175f),(0.0f));
	buttonRetryRenderer.transform.localPosition = new Vector3((-0.13f*sxyScale), (-0.15f),(0.0f));
	// Unlike its neighbours, this button's x is not multiplied by the scale, so it stays at the
	// same horizontal offset on every screen.
	buttonShop02Renderer.transform.localPosition = new Vector3((0.0f), (-0.15f),(0.0f));
	
	buttonPauseRenderer.transform.localPosition = new Vector3((0.17f*sxyScale), (0.265f),(0.0f));
	buttonLifeUpInGameRenderer.transform.localPosition = new Vector3((0.0f*sxyScale), (0.24f),(0.0f));
	buttonInvincibilityInGameRenderer.transform.localPosition = new Vector3((0.0f*sxyScale), (0.26f),(0.0f));
	buttonMegabombInGameRenderer.transform.localPosition = new Vector3((0.15f*sxyScale), (0.26f),(0.0f));
	
	buttonActionJumpRenderer.transform.localPosition = new Vector3((0.15f*sxyScale), (-0.125f),(0.0f));
	buttonActionShootRenderer.transform.localPosition = new Vector3((-0.15f*sxyScale), (-0.125f),(0.0f));
	
	textPlayScore.transform.localPosition = new Vector3((-0.18f*sxyScale), (0.265f),(0.0f));
	textGirlsCount.transform.localPosition = new Vector3((0.0f*sxyScale), (-0.048f),(0.0f));
	textEnemyCount.transform.localPosition = new Vector3((0.0f*sxyScale), (-0.018f),(0.0f));
	textShootLeft.transform.localPosition = new Vector3((-0.138f*sxyScale), (-0.055f),(0.0f));
	textPlaytimeMsg.transform.localPosition = new Vector3((0.0f*sxyScale), (-0.035f),(0.0f));
	textPlaytimeScore.transform.localPosition = new Vector3((0.0f*sxyScale), (-0.075f),(0.0f));
	textCoinsCount.transform.localPosition = new Vector3((-0.155f*sxyScale), (0.0f),(0.0f));
	textLifeUpMsg.transform.localPosition = new Vector3((0.0f*sxyScale), (0.19f),(0.0f));
	textLifeUpCount.transform.localPosition = new Vector3((-0.02f*sxyScale), (0.23f),(0.0f));
	textInvincibilityCount.transform.localPosition = new Vector3((0.0f*sxyScale), (0.245f),(0.0f));
	textMegabombCount.transform.localPosition = new Vector3((0.168f*sxyScale), (0.25f),(0.0f));

	// The defaults are read only after sizing, so they hold the scaled remove-ads size. The
	// buy-coins button keeps whatever scale it already had, since this method does not resize it.
	defaultRemoveAdsButtonScale = buttonRemoveAdsRenderer.transform.localScale;
	defaultBuyCoinsButtonScale = buttonBuyCoinsRenderer.transform.localScale;
	
	// The balloon maximum is multiplied in place, so each extra call compounds it. On screens
	// other than 3:2 and 4:3 it grows at half the rate, e.g. a scale of 0.789 multiplies it by
	// about 0.39.
	if (deviceScreenAR == SCREEN_AR_3_2 || deviceScreenAR == SCREEN_AR_4_3){
		BALOON_BTN_MAX_SCALE *=sxyScale;
	}else{
		BALOON_BTN_MAX_SCALE *=sxyScale*0.5f;
	}

	// On screens other than 3:2 and 4:3, both shop buttons shift left by 0.004 × scale, applied on
	// top of the positions set above.
	if (deviceScreenAR != SCREEN_AR_3_2 && deviceScreenAR != SCREEN_AR_4_3){
		Vector3 removeAdsPosition = buttonRemoveAdsRenderer.transform.localPosition;
		removeAdsPosition.x -= (0.004f*sxyScale);
		buttonRemoveAdsRenderer.transform.localPosition = removeAdsPosition;
		Vector3 buyCoinsPosition = buttonBuyCoinsRenderer.transform.localPosition;
		buyCoinsPosition.x -= (0.004f*sxyScale);
		buttonBuyCoinsRenderer.transform.localPosition = buyCoinsPosition;
	}
}

/// <summary>
/// Coroutine that shows or hides the banner, optionally after a delay. A waitTime of zero or less
/// acts at once.
/// </summary>
private IEnumerator ShowBannerAd(bool show, float waitTime) {
	if (waitTime > 0)
	{
		// The main state is remembered before waiting; if it changed during the wait, the request
		// is dropped so a stale show or hide does not apply to a new screen.
		int currentMainState = loopMainState;
		yield return new WaitForSeconds(waitTime);
		if (currentMainState != loopMainState) yield break;
	}
	if (show == false)
	{
		if (devicePlatform == PLATFORM_ANDROID)
		{
			// Hiding is only sent if a banner was created earlier on this device.
			if (isBannerCreated == true) AdMobAndroid.hideBanner(true);
		}else if (devicePlatform == PLATFORM_IOS)
		{
			if (isBannerCreated == true)
			{
			}
		}
	}else
	{
		// A show request is ignored while the network is unreachable, and isBannerCreated stays
		// unchanged, so a later call can still create the banner.
		if (Application.internetReachability != NetworkReachability.NotReachable)
		{
			if (devicePlatform == PLATFORM_ANDROID)
			{
				if (isBannerCreated == false)
				{
					// The flag is set before creating, so repeated show calls create the banner
					// only once and just unhide it afterwards.
					isBannerCreated = true;
					// Tablets get the wider leaderboard size; phones get the standard banner.
					if (!isTablet) AdMobAndroid.createBanner(AdMobAndroidAd.BANNER, AdMobAdPlacement.bottomCenter);
					else AdMobAndroid.createBanner(AdMobAndroidAd.IAB_LEADERBOARD, AdMobAdPlacement.bottomCenter);
				}else
				{
					AdMobAndroid.hideBanner(false);
				}
			}else if (devicePlatform == PLATFORM_IOS)
			{
				if (isBannerCreated == false)
				{
				}
			}
		}
	}
}

/// <summary>
/// Paces full-screen ads by call count and time. When interstitialShowInterval is 0 and
/// interstitialTimer is -1 or has reached INTERSTITIAL_TTL, an ad is requested and the counter
/// starts at 1. Later calls only count until it exceeds currentFrequency, then wrap to 0. With a
/// frequency of 3 the counter runs 1→2→3→4, which resets it, so at most one request is made per
/// four calls. interstitialTimer is not advanced in this file.
/// </summary>
private void ShowExtraInterstitialAd(int serviceType, float currentFrequency)
{
	if (devicePlatform == PLATFORM_IOS || devicePlatform == PLATFORM_ANDROID){
		// While the counter is 0 but the timer has not expired, nothing changes, so the next call
		// checks again.
		if (interstitialShowInterval == 0){
			if (interstitialTimer == -1 || interstitialTimer >= INTERSTITIAL_TTL) {
				interstitialShowInterval ++;
				interstitialTimer = 0;
				if(serviceType == TAPJOY) TapjoyPlugin.GetFullScreenAd();
				else if(serviceType == CHARTBOOST) {
					// If no interstitial is cached, this only starts caching, and
					// DidCacheInterstitialEvent decides later whether to show it.
					if(!ChartBoostAndroid.hasCachedInterstitial(null)) ChartBoostAndroid.cacheInterstitial(null);
					else ChartBoostAndroid.showInterstitial(null);
				}
				else if(serviceType == APPFLOOD) AppFlood.Preload(AppFlood.AD_FULLSCREEN, AppFlood.LIST_GAME, gameObject.name, "LoadedAppFloodAd");
				return;
			}
		}else if(interstitialShowInterval > 0){
			interstitialShowInterval ++;
			if(interstitialShowInterval > currentFrequency) interstitialShowInterval = 0;
		}
	}
}

private void AntiPiracyCheck() {
}

/// <summary>
/// Credits coins for a coin-pack product ID. The balance is re-read from PlayerPrefs first, so any
/// unsaved in-memory change to availableCoins is replaced. An unknown ID adds nothing but still
/// re-saves the stored balance.
/// </summary>
private void CompletePurchase(string productId) {
	availableCoins = PlayerPrefs.GetInt("availableCoins",0);
	if (productId == "cavedinorush_buy.coins.01") {
		availableCoins += 5000;
		// Each pack also awards the same number of Tapjoy points, so that balance moves with the
		// local coin count.
		TapjoyPlugin.AwardTapPoints(5000);
	}
	else if (productId == "cavedinorush_buy.coins.02") {
		availableCoins += 15000;
		TapjoyPlugin.AwardTapPoints(15000);
	}
	else if (productId == "cavedinorush_buy.coins.03") {
		availableCoins += 40000;
		TapjoyPlugin.AwardTapPoints(40000);
	}
	else if (productId == "cavedinorush_buy.coins.04") {
		availableCoins += 100000;
		TapjoyPlugin.AwardTapPoints(100000);
	}
	else if (productId == "cavedinorush_buy.coins.05") {
		availableCoins += 250000;
		TapjoyPlugin.AwardTapPoints(250000);
	}
	PlayerPrefs.SetInt("availableCoins",availableCoins);
	PlayerPrefs.Save();
}

/// <summary>
/// Marks ads as removed and stores the flag under its PlayerPrefs key. On Android it also destroys
/// any banner and clears isBannerCreated.
/// </summary>
private void RemoveAds() {
	if (devicePlatform == PLATFORM_ANDROID)
	{
		adsRemoved = true;
		PlayerPrefs.SetInt("cavedinorush_content_1_no.ads", 1);
		PlayerPrefs.Save();
		if (isBannerCreated == true) {
			isBannerCreated = false;
			AdMobAndroid.destroyBanner();
		}
		// The remove-ads button is hidden at once only while in STAGE_STATE; other states are left
		// unchanged here.
		if (loopMainState == STAGE_STATE) buttonRemoveAdsRenderer.gameObject.SetActive(false);
	}else if (devicePlatform == PLATFORM_IOS)
	{
	}else if (devicePlatform == PLATFORM_DESKTOP)
	{
		adsRemoved = true;
		PlayerPrefs.SetInt("cavedinorush_content_1_no.ads", 1);
		PlayerPrefs.Save();
		if (loopMainState == STAGE_STATE) buttonRemoveAdsRenderer.gameObject.SetActive(false);
	}
}

/// <summary>
/// Applies one upgrade or consumable, paying from availableCoins only when spendCoins is true;
/// passing false grants it free. Levelled upgrades cost their base cost times the current level
/// before the increment, so going from level 1 to 2 costs 1×, and from 3 to 4 costs 3×. At
/// MAX_POW_LEVEL nothing changes. No balance check is made here, so the caller decides whether the
/// item can be afforded.
/// </summary>
public void UnlockItem(int itemId, bool spendCoins) {
	string alertMsg = null;
	if (itemId == COINS_LVL_UP_REQUEST){
		if (coinsLevel < MAX_POW_LEVEL){
			// Each branch saves its new level and refreshes the shop UI right away. availableCoins
			// is saved once at the end, whatever branch ran.
			if (spendCoins) availableCoins -= (COINS_LVL_UP_COST*coinsLevel);
			coinsLevel ++;
			PlayerPrefs.SetInt("coinsLevel", coinsLevel);
			PlayerPrefs.Save();
			UpdateShopUI();
		}
	}else if (itemId == STARS_FREQ_UP_REQUEST){
		if (starsFrequencyLevel < MAX_POW_LEVEL){
			if (spendCoins) availableCoins -= (STARS_FREQ_UP_COST*starsFrequencyLevel);
			starsFrequencyLevel ++;
			PlayerPrefs.SetInt("starsFrequencyLevel", starsFrequencyLevel);
			PlayerPrefs.Save();
			UpdateShopUI();
		}
	}else if (itemId == MAGNET_DURATION_UP_REQUEST){
		if (magnetDurationLevel < MAX_POW_LEVEL){
			if (spendCoins) availableCoins -= (MAGNET_DURATION_UP_COST*magnetDurationLevel);
			magnetDurationLevel ++;
			PlayerPrefs.SetInt("magnetDurationLevel", magnetDurationLevel);
			PlayerPrefs.Save();
			UpdateShopUI();
		}
	}else if (itemId == INVINCIBILITY_DURATION_UP_REQUEST){
		if (invincibilityDurationLevel < MAX_POW_LEVEL){
			if (spendCoins) availableCoins -= (INVINCIBILITY_DURATION_UP_COST*invincibilityDurationLevel);
			invincibilityDurationLevel ++;
			PlayerPrefs.SetInt("invincibilityDurationLevel", invincibilityDurationLevel);
			PlayerPrefs.Save();
			UpdateShopUI();
			// The level-up alert text is picked by the new level, from 2 to 6, and shown on
			// Android through a native alert with a single Ok button.
			if (invincibilityDurationLevel == 2) alertMsg = "[Level 1 - Dino Mode]\n-Triceratops mode +5%";
			else if (invincibilityDurationLevel == 3) alertMsg = "[Level 2 - Dino Mode]\n-TRex mode +5%";
			else if (invincibilityDurationLevel == 4) alertMsg = "[Level 3 - Dino Mode]\n-Triceratops mode +5%";
			else if (invincibilityDurationLevel == 5) alertMsg = "[Level 4 - Dino Mode]\n-Triceratops mode +5%";
			else if (invincibilityDurationLevel == 6) alertMsg = "[Level 5 - Dino Mode]\n-TRex mode +5%";
			if (devicePlatform == PLATFORM_ANDROID) EtceteraAndroid.showAlert("Level Up!", alertMsg, "Ok");
			else if (devicePlatform == PLATFORM_IOS) {
			}
		}
	}else if (itemId == WPN_AXE_UP_REQUEST){
		if (wpnAxeLevel < MAX_POW_LEVEL){
			if (spendCoins) availableCoins -= (WPN_AXE_UP_COST*wpnAxeLevel);
			wpnAxeLevel ++;
			PlayerPrefs.SetInt("wpnAxeLevel", wpnAxeLevel);
			PlayerPrefs.Save();
			UpdateShopUI();
			if (wpnAxeLevel == 2) alertMsg = "[Level 1]\n-Shots +10 [40]";
			else if (wpnAxeLevel == 3) alertMsg = "[Level 2]\n-Shots +10 [50]\n-Range extended";
			else if (wpnAxeLevel == 4) alertMsg = "[Level 3]\n-Shots +10 [60]";
			else if (wpnAxeLevel == 5) alertMsg = "[Level 4]\n-Shots +10 [70]";
			else if (wpnAxeLevel == 6) alertMsg = "[Level 5]\n-Shots +5 [75 max]\n-Double throw!";
			if (devicePlatform == PLATFORM_ANDROID) EtceteraAndroid.showAlert("Level Up!", alertMsg, "Ok");
			else if (devicePlatform == PLATFORM_IOS) {
			}
		}
	}else if (itemId == WPN_BOOMERANG_UP_REQUEST){
		if (wpnBoomerangLevel < MAX_POW_LEVEL){
			if (spendCoins) availableCoins -= (WPN_BOOMERANG_UP_COST*wpnBoomerangLevel);
			wpnBoomerangLevel ++;
			PlayerPrefs.SetInt("wpnBoomerangLevel", wpnBoomerangLevel);
			PlayerPrefs.Save();
			UpdateShopUI();
			if (wpnBoomerangLevel == 2) alertMsg = "[Level 1]\n-Shots +10 [30]\n-Turns back!";
			else if (wpnBoomerangLevel == 3) alertMsg = "[Level 2]\n-Shots +10 [40]\n-Speed increased";
			else if (wpnBoomerangLevel == 4) alertMsg = "[Level 3]\n-Shots +10 [50]\n-Range extended";
			else if (wpnBoomerangLevel == 5) alertMsg = "[Level 4]\n-Shots +10 [60]";
			else if (wpnBoomerangLevel == 6) alertMsg = "[Level 5]\n-Shots +10 [70 max]\n-Speed increased";
			if (devicePlatform == PLATFORM_ANDROID) EtceteraAndroid.showAlert("Level Up!", alertMsg, "Ok");
			else if (devicePlatform == PLATFORM_IOS) {
			}
		}
	}else if (itemId == WPN_SPEAR_UP_REQUEST){
		if (wpnSpearLevel < MAX_POW_LEVEL){
			if (spendCoins) availableCoins -= (WPN_SPEAR_UP_COST*wpnSpearLevel);
			wpnSpearLevel ++;
			PlayerPrefs.SetInt("wpnSpearLevel", wpnSpearLevel);
			PlayerPrefs.Save();
			UpdateShopUI();
			if (wpnSpearLevel == 2) alertMsg = "[Level 1]\n-Shots +10 [30]\n-Sticks in the ground!";
			else if (wpnSpearLevel == 3) alertMsg = "[Level 2]\n-Shots +10 [40]";
			else if (wpnSpearLevel == 4) alertMsg = "[Level 3]\n-Shots +10 [50]\n-Range extended";
			else if (wpnSpearLevel == 5) alertMsg = "[Level 4]\n-Shots +10 [60]";
			else if (wpnSpearLevel == 6) alertMsg = "[Level 5]\n-Shots +5 [65 max]\n-Pierces 1 enemy!";
			if (devicePlatform == PLATFORM_ANDROID) EtceteraAndroid.showAlert("Level Up!", alertMsg, "Ok");
			else if (devicePlatform == PLATFORM_IOS) {
			}
		}
	}else if (itemId == WPN_TORCH_UP_REQUEST){
		if (wpnTorchLevel < MAX_POW_LEVEL){
			if (spendCoins) availableCoins -= (WPN_TORCH_UP_COST*wpnTorchLevel);
			wpnTorchLevel ++;
			PlayerPrefs.SetInt("wpnTorchLevel", wpnTorchLevel);
			PlayerPrefs.Save();
			UpdateShopUI();
			if (wpnTorchLevel == 2) alertMsg = "[Level 1]\n-Shots +5 [10]";
			else if (wpnTorchLevel == 3) alertMsg = "[Level 2]\n-Shots +5 [15]\n-Explosion increased";
			else if (wpnTorchLevel == 4) alertMsg = "[Level 3]\n-Shots +5 [20]";
			else if (wpnTorchLevel == 5) alertMsg = "[Level 4]\n-Shots +5 [25]\n-Range extended";
			else if (wpnTorchLevel == 6) alertMsg = "[Level 5]\n-Shots +10 [30 max]\n-Explosion increased";
			if (devicePlatform == PLATFORM_ANDROID) EtceteraAndroid.showAlert("Level Up!", alertMsg, "Ok");
			else if (devicePlatform == PLATFORM_IOS) {
			}
		}
	}else if (itemId == WPN_STONE_UP_REQUEST){
		if (wpnStoneLevel < MAX_POW_LEVEL){
			if (spendCoins) availableCoins -= (WPN_STONE_UP_COST*wpnStoneLevel);
			wpnStoneLevel ++;
			PlayerPrefs.SetInt("wpnStoneLevel", wpnStoneLevel);
			PlayerPrefs.Save();
			UpdateShopUI();
			if (wpnStoneLevel == 2) alertMsg = "[Level 1]\n-Shots +5 [20]\n-Tramples 1 enemy!";
			else if (wpnStoneLevel == 3) alertMsg = "[Level 2]\n-Shots +5 [25]";
			else if (wpnStoneLevel == 4) alertMsg = "[Level 3]\n-Shots +5 [30]\n-Speed increased";
			else if (wpnStoneLevel == 5) alertMsg = "[Level 4]\n-Shots +10 [40]";
			else if (wpnStoneLevel == 6) alertMsg = "[Level 5]\n-Shots +10 [50 max]\n-Tramples 2 enemies!";
			if (devicePlatform == PLATFORM_ANDROID) EtceteraAndroid.showAlert("Level Up!", alertMsg, "Ok");
			else if (devicePlatform == PLATFORM_IOS) {
			}
		}
	}else if (itemId == LIFE_UP_REQUEST){
		// Lives and megabombs have a flat cost and no level cap, so each call adds one.
		if (spendCoins) availableCoins -= LIFE_UP_COST;
		lifeCount ++;
		PlayerPrefs.SetInt("lifeCount", lifeCount);
		PlayerPrefs.Save();
		UpdateShopUI();
	}else if (itemId == MEGABOMB_UP_REQUEST){
		if (spendCoins) availableCoins -= MEGABOMB_UP_COST;
		megabombCount ++;
		PlayerPrefs.SetInt("megabombCount", megabombCount);
		PlayerPrefs.Save();
		UpdateShopUI();
	}else if (itemId == REMOVE_ADS_REQUEST){
		// The remove-ads purchase goes through RemoveAds, which also persists the flag and removes
		// the banner.
		if (spendCoins) availableCoins -= REMOVE_ADS_COST;
		RemoveAds();
	}
	PlayerPrefs.SetInt("availableCoins", availableCoins);
	PlayerPrefs.Save();
}

/// <summary>
/// Dispatches on the text of the alert button that was pressed, so these strings must match the
/// button labels used when the alerts are opened.
/// </summary>
private void AlertButtonClickedEvent(string positiveButton)
{
	if (positiveButton == "Quit")
	{
		Application.Quit();
	}else if (positiveButton == "Retry")
	{
		AntiPiracyCheck();
		// Retry restarts timer1 from 0.
		timer1 = 0;
	}else if (positiveButton == "Clear")
	{
		ClearUserData();
	}else if (positiveButton == "Remove Now!")
	{
		UnlockItem(REMOVE_ADS_REQUEST, true);
		// Coins are spent locally through UnlockItem, and the same cost is also taken from the
		// Tapjoy balance so the two stay matched.
		TapjoyPlugin.SpendTapPoints(REMOVE_ADS_COST);
	}else if (positiveButton == "Get Coins!")
	{
		// Starts the shop screen's fade-out and sets loopSubState to EXIT_STATE and loopNewState
		// to SHOP_COINS_STATE.
		buttonBuyCoinsScript.Init(0);
		shopItemsScreenTransitionScript.Init(ScreenTransition.START_FADE_OUT, 2.5f, 0.0f);
		loopSubState = EXIT_STATE;
		loopNewState = SHOP_COINS_STATE;
	}
}

// Billing in-app
private void BillingSupportedEvent() {
	// Once billing is supported, the inventory of the five coin packs is queried so that any
	// purchases still unconsumed can be found.
	isInAppBillingSupported = true;
	string[] productList = new string[5];
	productList[0] = "cavedinorush_buy.coins.01";
	productList[1] = "cavedinorush_buy.coins.02";
	productList[2] = "cavedinorush_buy.coins.03";
	productList[3] = "cavedinorush_buy.coins.04";
	productList[4] = "cavedinorush_buy.coins.05";
	GoogleIAB.queryInventory(productList);
}

private void QueryInventorySucceededEvent(List<GooglePurchase> purchases, List<GoogleSkuInfo> skuList) {
	// Every pack still in the Purchased state is consumed. In this file, coins are credited only
	// in ConsumePurchaseSucceededEvent, through CompletePurchase.
	foreach (GooglePurchase transaction in purchases)
	{
		if (transaction.purchaseState == GooglePurchase.GooglePurchaseState.Purchased)
		{
			GoogleIAB.consumeProduct(transaction.productId);
		}
	}
}

private void PurchaseSucceededEvent(GooglePurchase transaction)
{
	// The purchase is consumed rather than credited here, so coin packs can be bought again and
	// coins come only from the consume callback.
	GoogleIAB.consumeProduct(transaction.productId);
	EtceteraAndroid.showAlert("Purchase Done", "Your recent purchased item has been received!", "Ok");
}

private void PurchaseFailedEvent(string error){
	EtceteraAndroid.showAlert("Purchase Failed", "Your recent purchase has failed! Please try later.", "Ok");
}

public void ConsumePurchaseSucceededEvent(GooglePurchase transaction)
{
	// The single place in this file where a purchase turns into coins.
	CompletePurchase(transaction.productId);
}

public void ConsumePurchaseFailedEvent(string error){}

// Chartboost extra-interstitial
private void DidCacheInterstitialEvent(string location)
{
	// The condition amounts to "not actively playing": any state other than PLAY_STATE, or
	// PLAY_STATE while the stage is not UPDATING. In that case the cached ad is shown. Otherwise
	// the counter is reset and the timer set to -1, so the next ShowExtraInterstitialAd call
	// passes its check at once and tries again.
	if (loopMainState != PLAY_STATE || (loopMainState == PLAY_STATE && StageHandler.stageState != StageHandler.UPDATING)) ChartBoostAndroid.showInterstitial(null);
	else if ((devicePlatform == PLATFORM_IOS || devicePlatform == PLATFORM_ANDROID)){
		interstitialShowInterval = 0;
		interstitialTimer = -1;
	}
}

private void DidFailToLoadInterstitialEvent(string location)
{
	// When the Chartboost interstitial fails outside active play, AppFlood is asked for a
	// full-screen ad instead. During play the pacing is reset the same way as above.
	if (loopMainState != PLAY_STATE || (loopMainState == PLAY_STATE && StageHandler.stageState != StageHandler.UPDATING)) AppFlood.Preload(AppFlood.AD_FULLSCREEN, AppFlood.LIST_GAME, gameObject.name, "LoadedAppFloodAd");
	else if ((devicePlatform == PLATFORM_IOS || devicePlatform == PLATFORM_ANDROID)){
		interstitialShowInterval = 0;
		interstitialTimer = -1;
	}
}
// Chartboost More Apps
private void DidCacheMoreAppsEvent()
{
	// More-apps content is shown only if it was requested and the game is still on the main menu.
	// The request is then cleared and a new copy is cached for next time.
	if (requestMoreApps)
	{
		if (loopMainState == MAIN_STATE) {
			ChartBoostAndroid.showMoreApps();
		}
		requestMoreApps = false;
		ChartBoostAndroid.cacheMoreApps();
	}
}

private void DidFailToLoadMoreAppsEvent()
{
	// If loading fails while a request is pending on the main menu, a store search page opens
	// instead. The request flag is cleared in every case.
	if (requestMoreApps && loopMainState == MAIN_STATE) {
		if (!isSamsungAndroidMarket) AndroidStoreFacade.OpenAndroidStore("market://search?q=pub:\"CyroLin Games\"");
		else AndroidStoreFacade.OpenAndroidStore("samsungapps://SellerDetail/SELLER_ID");
	}
	requestMoreApps = false;
}
// AppFlood extra-ad
public void LoadedAppFloodAd()
{
	// The loaded AppFlood ad is shown only outside active play. Otherwise it is skipped and the
	// pacing counters are left as they are.
	if (loopMainState != PLAY_STATE || (loopMainState == PLAY_STATE && StageHandler.stageState != StageHandler.UPDATING)) AppFlood.ShowFullScreen();
}
// Tapjoy extra-interstitial
public void FullScreenAdLoaded(string message)
{
	// Shows the loaded Tapjoy ad outside active play. During play it resets the pacing so
	// ShowExtraInterstitialAd retries on its next call.
	if (loopMainState != PLAY_STATE || (loopMainState == PLAY_STATE && StageHandler.stageState != StageHandler.UPDATING)) TapjoyPlugin.ShowFullScreenAd();
	else if ((devicePlatform == PLATFORM_IOS || devicePlatform == PLATFORM_ANDROID)){
		interstitialShowInterval = 0;
		interstitialTimer = -1;
	}
}
		
public void FullScreenAdError(string message)
{
	// On a Tapjoy failure outside active play, Chartboost is tried next: it caches if needed, or
	// shows a cached ad.
	if (loopMainState != PLAY_STATE || (loopMainState == PLAY_STATE && StageHandler.stageState != StageHandler.UPDATING)){
		if(!ChartBoostAndroid.hasCachedInterstitial(null)) ChartBoostAndroid.cacheInterstitial(null);
		else ChartBoostAndroid.showInterstitial(null);
	}else if ((devicePlatform == PLATFORM_IOS || devicePlatform == PLATFORM_ANDROID)){
		interstitialShowInterval = 0;
		interstitialTimer = -1;
	}
}

public void TapjoyConnectSuccess(string message)
{
	// The tap-point balance is fetched once per run, guarded by tapjoyConnectCalled.
	if (!tapjoyConnectCalled){
		tapjoyConnectCalled = true;
		TapjoyPlugin.GetTapPoints();
	}
}

public void TapjoyConnectFail(string message)
{
	// A failed connect also fetches the balance once under the same guard, so whichever callback
	// comes first makes the request.
	if (!tapjoyConnectCalled){
		tapjoyConnectCalled = true;
		TapjoyPlugin.GetTapPoints();
	}
}
}

/*
 * Loads and releases the textures behind the menu and in-game UI, and reacts to the app being
 * paused or closed. LoadMenuAssets and LoadInGameAssets fetch textures with Resources.Load,
 * choosing some of them by platform and loop state, and assign them to renderer materials. They
 * then pass control to AudioManager, and the in-game loader also to the how-to script. The
 * matching Unload methods set the same textures and cached texture fields to null so that
 * CleanUp's Resources.UnloadUnusedAssets can free them. LoadInGameAssets expects LoadMenuAssets to
 * have run first, because the current-weapon icon is copied from an item renderer that the menu
 * loader fills. UpdateStagesUI swaps between the two run-button textures that the menu loader
 * caches.
 */
using UnityEngine;

public partial class LoopHandler : MonoBehaviour
{
	/// <summary>
	/// Unity calls this with pause true when the app loses focus and with false when it returns;
	/// only the true case during play does anything here.
	/// </summary>
	public void OnApplicationPause(bool pause) {
		// Pauses are only requested while the loop is in its play state and update sub-state, so
		// splash, menu or other phases ignore backgrounding.
		if (loopMainState == PLAY_STATE && loopSubState == UPDATE_STATE) {
			// This only raises the needGamePauseState request flag. It skips the request when a
			// game over or pause is already pending or the game is already paused, so one pause is
			// requested at most once.
			if (pause && !needGameOverState && !needGamePauseState && !gameInPause)
				needGamePauseState = true;
		}
	}

	/// <summary>
	/// Only the three textures set through sharedMaterial are cleared here. A sharedMaterial change
	/// applies to the material asset itself, so every renderer using it sees the change, unlike the
	/// per-renderer copies returned by .material.
	/// </summary>
	public void OnApplicationQuit() {
		// Indexes element 0, so eCoinsRendererList must hold at least one renderer when the app
		// quits.
		eCoinsRendererList[0].sharedMaterial.mainTexture = null;
		eItem01LevelsRendererList[0].sharedMaterial.mainTexture = null;
		buttonMusicOffRenderer.sharedMaterial.mainTexture = null;
	}

	/// <summary>
	/// Releases objects before CleanUp. The order matters: CleanUp runs last so that whatever the
	/// earlier steps release is no longer referenced when unused assets are swept.
	/// </summary>
	private void UnloadUnusedGameAssets() {
		// The Tapjoy plugin object is only removed on platforms other than Android and iOS
		if (devicePlatform != PLATFORM_ANDROID && devicePlatform != PLATFORM_IOS) {
			// GameObject.Find returns null when no active object has this name, hence the null
			// check before Destroy.
			GameObject tapjoyPlugin = GameObject.Find("TapjoyPlugin");
			if (tapjoyPlugin != null)
				Destroy(tapjoyPlugin);
		}
		// Lets the social-gaming code drop its own references before the sweep in CleanUp.
		SocialGaming.UnloadUnusedGameAssets();
		CleanUp();
	}

	/// <summary>
	/// Static, so other code can request a sweep without a LoopHandler instance.
	/// </summary>
	public static void CleanUp() {
		// Frees only assets nothing references anymore, which is why the Unload methods null out
		// material textures and cached fields first. The call starts an asynchronous operation
		// that is not awaited here.
		Resources.UnloadUnusedAssets();
		// Forces a managed garbage collection right after requesting the asset unload.
		System.GC.Collect();
	}

	/// <summary>
	/// Every texture is loaded before any is assigned. Resources.Load gives null for a missing
	/// path, which the casts pass through, but an asset of another type at a path would make the
	/// cast throw.
	/// </summary>
	private void LoadMenuAssets() {
		Texture2D logoTex = null;
		Texture2D nameTex = null;
		Texture2D gplusFrameTex = null;
		// The logo, name and frame textures are only wanted on the splash screen. On later menu
		// entries these locals stay null and are never assigned.
		if (loopMainState == SPLASH_STATE) {
			logoTex = (Texture2D)Resources.Load("Textures/UserInterface/cyrolin_logo");
			nameTex = (Texture2D)Resources.Load("Textures/UserInterface/cyrolin_name");
			// The sign-in frame texture is loaded only on Android and desktop; the same platform
			// test guards its assignment later.
			if (devicePlatform == PLATFORM_ANDROID || devicePlatform == PLATFORM_DESKTOP)
				gplusFrameTex = (Texture2D)Resources.Load("Textures/UserInterface/frame_g+");
		}
		Texture2D titleTex = (Texture2D)Resources.Load("Textures/UserInterface/Game_Title");
		Texture2D starFxTex = (Texture2D)Resources.Load("Textures/InGame_Elements/FxStar");
		Texture2D splashTex = (Texture2D)Resources.Load("Textures/UserInterface/Game_Splash");
		Texture2D socialGamingTex = null;
		// Android and desktop use the sign-in texture for the social button and keep both textures
		// in fields, iOS loads its own texture, and any other platform leaves socialGamingTex
		// null, so that button shows no texture.
		if (devicePlatform == PLATFORM_ANDROID || devicePlatform == PLATFORM_DESKTOP) {
			gplayControllerTex = (Texture2D)Resources.Load("Textures/UserInterface/UIButtons_SG_PlayGames");
			gplaySignInTex = (Texture2D)Resources.Load("Textures/UserInterface/UIButtons_SG_G+");
			socialGamingTex = gplaySignInTex;
		} else if (devicePlatform == PLATFORM_IOS) {
			socialGamingTex = (Texture2D)Resources.Load("Textures/UserInterface/UIButtons_SG_GameCenter");
		}
		Texture2D moreGamesTex = (Texture2D)Resources.Load("Textures/UserInterface/UIButtons_MoreGames");
		Texture2D optionsTex = (Texture2D)Resources.Load("Textures/UserInterface/UIButtons_Options");
		Texture2D quitTex = null;
		// On iOS and other platforms quitTex stays null, so the quit button is given no texture.
		if (devicePlatform == PLATFORM_ANDROID || devicePlatform == PLATFORM_DESKTOP)
			quitTex = (Texture2D)Resources.Load("Textures/UserInterface/UIButtons_Quit");
		Texture2D removeAdsTex = (Texture2D)Resources.Load("Textures/UserInterface/UIMedButtons_RemoveAds");
		Texture2D buyTex = (Texture2D)Resources.Load("Textures/UserInterface/UIMedButtons_Buy");
		Texture2D shopExtenderTex = (Texture2D)Resources.Load("Textures/UserInterface/UI_VCJump");
		Texture2D backTex = (Texture2D)Resources.Load("Textures/UserInterface/UIButtons_Back");
		Texture2D clearTex = (Texture2D)Resources.Load("Textures/UserInterface/UIButtons_Clear");
		Texture2D musicTex = (Texture2D)Resources.Load("Textures/UserInterface/UIButtons_Music");
		Texture2D soundTex = (Texture2D)Resources.Load("Textures/UserInterface/UIButtons_Sound");
		Texture2D tutorialTex = (Texture2D)Resources.Load("Textures/UserInterface/UIButtons_Tutorial");
		Texture2D buttonOffTex = (Texture2D)Resources.Load("Textures/UserInterface/button_off");
		Texture2D runBeginnerTex = (Texture2D)Resources.Load("Textures/UserInterface/UIWideButton_Run_01");
		// The two advanced-run textures are kept in fields rather than locals because
		// UpdateStagesUI later picks one of them based on mission progress.
		buttonRunAdvancedTex = (Texture2D)Resources.Load("Textures/UserInterface/UIWideButton_Run_02");
		buttonRunAdvancedOffTex = (Texture2D)Resources.Load("Textures/UserInterface/UIWideButton_Run_02_Off");
		Texture2D shopTex = (Texture2D)Resources.Load("Textures/UserInterface/UIWideButton_Shop");
		Texture2D watchVideoTex = (Texture2D)Resources.Load("Textures/UserInterface/UIWideButton_Watchvideo");
		Texture2D neutralTex = (Texture2D)Resources.Load("Textures/UserInterface/UIWideButton_Neutral");

		// This must match the splash check above, because the splash locals are only non-null when
		// that branch loaded them.
		if (loopMainState == SPLASH_STATE) {
			eLANBEVIALogoRenderer.material.mainTexture = logoTex;
			eLANBEVIANameRenderer.material.mainTexture = nameTex;
			if (devicePlatform == PLATFORM_ANDROID || devicePlatform == PLATFORM_DESKTOP)
				buttonGPlusCloseCollider.transform.parent.GetComponent<Renderer>().material.mainTexture = gplusFrameTex;
		}
		eGameTitleRenderer.material.mainTexture = titleTex;
		gameTitleParticleFX.GetComponent<Renderer>().material.mainTexture = starFxTex;

		// Fills slots 0 to 4, so coinsTexList must have at least five entries. Slot 0 is also
		// reused for the menu coin icons and the first item icon.
		coinsTexList[0] = (Texture2D)Resources.Load("Textures/UserInterface/UIIcons_MoneyYellow");
		coinsTexList[1] = (Texture2D)Resources.Load("Textures/UserInterface/UIIcons_MoneyRed");
		coinsTexList[2] = (Texture2D)Resources.Load("Textures/UserInterface/UIIcons_MoneyGreen");
		coinsTexList[3] = (Texture2D)Resources.Load("Textures/UserInterface/UIIcons_MoneyBlue");
		coinsTexList[4] = (Texture2D)Resources.Load("Textures/UserInterface/UIIcons_MoneyPurple");
		// Reading .material gives each renderer its own material copy, so the three coin renderers
		// each get the texture separately. Coins 02 and 03 copy coin 01's texture, which is
		// coinsTexList[0].
		eCoin01Renderer.material.mainTexture = coinsTexList[0];
		eCoin02Renderer.material.mainTexture = eCoin01Renderer.material.mainTexture;
		eCoin03Renderer.material.mainTexture = eCoin01Renderer.material.mainTexture;
		// Set through sharedMaterial, so every renderer using this material shows this texture;
		// OnApplicationQuit clears it again.
		eCoinsRendererList[0].sharedMaterial.mainTexture = (Texture)Resources.Load("Textures/UserInterface/UIIcons_MoneyYellow_2");

		// Requires at least eleven entries (0 to 10). Index 6 is later read by LoadInGameAssets as
		// the current-weapon icon.
		eItemsRendererList[0].material.mainTexture = coinsTexList[0];
		eItemsRendererList[1].material.mainTexture = (Texture)Resources.Load("Textures/UserInterface/UIIcons_Star");
		eItemsRendererList[2].material.mainTexture = (Texture)Resources.Load("Textures/UserInterface/UIIcons_Magnet");
		eItemsRendererList[3].material.mainTexture = (Texture)Resources.Load("Textures/UserInterface/UIIcons_DinoCrystal");
		eItemsRendererList[4].material.mainTexture = (Texture)Resources.Load("Textures/UserInterface/UIIcons_Armor");
		eItemsRendererList[5].material.mainTexture = (Texture)Resources.Load("Textures/UserInterface/UIIcons_Meteor");
		eItemsRendererList[6].material.mainTexture = (Texture)Resources.Load("Textures/UserInterface/UIIcons_RockAxe");
		eItemsRendererList[7].material.mainTexture = (Texture)Resources.Load("Textures/UserInterface/UIIcons_Boomerang");
		eItemsRendererList[8].material.mainTexture = (Texture)Resources.Load("Textures/UserInterface/UIIcons_RockSpear");
		eItemsRendererList[9].material.mainTexture = (Texture)Resources.Load("Textures/UserInterface/UIIcons_ExpTorch");
		eItemsRendererList[10].material.mainTexture = (Texture)Resources.Load("Textures/UserInterface/UIIcons_RollingStone");
		// Also set on the shared material, so every renderer using it gets this texture, and it is
		// likewise cleared on quit.
		eItem01LevelsRendererList[0].sharedMaterial.mainTexture = (Texture)Resources.Load("Textures/InGame_Elements/FxParticleExplode");

		bgStaticRenderer.material.mainTexture = splashTex;
		buttonMoreGamesRenderer.material.mainTexture = moreGamesTex;
		buttonSocialGamingRenderer.material.mainTexture = socialGamingTex;
		buttonCreditsRenderer.material.mainTexture = optionsTex;
		buttonQuitRenderer.material.mainTexture = quitTex;
		buttonRemoveAdsRenderer.material.mainTexture = removeAdsTex;
		buttonBuyCoinsRenderer.material.mainTexture = buyTex;
		buttonShopExtenderRenderer.material.mainTexture = shopExtenderTex;
		buttonBack01Renderer.material.mainTexture = backTex;
		buttonBack02Renderer.material.mainTexture = backTex;
		buttonBack03Renderer.material.mainTexture = backTex;
		buttonBack04Renderer.material.mainTexture = backTex;
		buttonClearDataRenderer.material.mainTexture = clearTex;
		buttonMusicOnRenderer.material.mainTexture = musicTex;
		buttonSoundOnRenderer.material.mainTexture = soundTex;
		buttonHowToOnRenderer.material.mainTexture = tutorialTex;
		// The music-off overlay goes through sharedMaterial, unlike the other buttons, so every
		// renderer sharing that material shows the same off texture.
		buttonMusicOffRenderer.sharedMaterial.mainTexture = buttonOffTex;
		buttonRunBeginnerRenderer.material.mainTexture = runBeginnerTex;
		buttonRunAdvancedRenderer.material.mainTexture = buttonRunAdvancedTex;
		buttonShopRenderer.material.mainTexture = shopTex;
		buttonFreeCoinsRenderer.material.mainTexture = watchVideoTex;
		buttonItemPurchase01Renderer.material.mainTexture = neutralTex;
		buttonItemPurchase02Renderer.material.mainTexture = neutralTex;
		buttonItemPurchase03Renderer.material.mainTexture = neutralTex;
		buttonItemPurchase04Renderer.material.mainTexture = neutralTex;
		buttonItemPurchase05Renderer.material.mainTexture = neutralTex;
		buttonItemPurchase06Renderer.material.mainTexture = neutralTex;
		buttonItemPurchase07Renderer.material.mainTexture = neutralTex;
		buttonItemPurchase08Renderer.material.mainTexture = neutralTex;
		buttonItemPurchase09Renderer.material.mainTexture = neutralTex;
		buttonItemPurchase10Renderer.material.mainTexture = neutralTex;
		buttonItemPurchase11Renderer.material.mainTexture = neutralTex;
		buttonCoinsPurchase01Renderer.material.mainTexture = neutralTex;
		buttonCoinsPurchase02Renderer.material.mainTexture = neutralTex;
		buttonCoinsPurchase03Renderer.material.mainTexture = neutralTex;
		buttonCoinsPurchase04Renderer.material.mainTexture = neutralTex;
		buttonCoinsPurchase05Renderer.material.mainTexture = neutralTex;
		// Audio menu assets load after all textures are assigned; UnloadMenuAssets calls the
		// matching audio unload.
		AudioManager.LoadMenuAssets();
	}

	/// <summary>
	/// Assumes LoadMenuAssets has already run, because the weapon icon comes from an item renderer
	/// filled there and not cleared by UnloadMenuAssets.
	/// </summary>
	private void LoadInGameAssets() {
		Texture2D coinTex = (Texture2D)Resources.Load("Textures/UserInterface/UIIcons_MoneyYellow");
		Texture2D coinInGameTex = (Texture2D)Resources.Load("Textures/UserInterface/UIIcons_MoneyYellow_2");
		Texture2D starTex = (Texture2D)Resources.Load("Textures/UserInterface/UIIcons_Star");
		Texture2D armorTex = (Texture2D)Resources.Load("Textures/UserInterface/UIIcons_Armor");
		Texture2D dinoCrystalTex = (Texture2D)Resources.Load("Textures/UserInterface/UIIcons_DinoCrystal");
		Texture2D meteorTex = (Texture2D)Resources.Load("Textures/UserInterface/UIIcons_Meteor");
		Texture2D neutralTex = (Texture2D)Resources.Load("Textures/UserInterface/UIWideButton_Neutral");
		Texture2D energyBarBackgroundTex = (Texture2D)Resources.Load("Textures/UserInterface/UI_EnergyBar_Background");
		Texture2D energyBarForegroundTex = (Texture2D)Resources.Load("Textures/UserInterface/UI_EnergyBar_Foreground");
		Texture2D menuTex = (Texture2D)Resources.Load("Textures/UserInterface/UIButtons_Menu");
		Texture2D resumeTex = (Texture2D)Resources.Load("Textures/UserInterface/UIButtons_Resume");
		Texture2D retryTex = (Texture2D)Resources.Load("Textures/UserInterface/UIButtons_Retry");
		Texture2D pauseTex = (Texture2D)Resources.Load("Textures/UserInterface/UIButtons_Pause");
		Texture2D jumpTex = (Texture2D)Resources.Load("Textures/UserInterface/UI_VCJump");
		Texture2D shootTex = (Texture2D)Resources.Load("Textures/UserInterface/UI_VCShoot");
		Texture2D shopTex = (Texture2D)Resources.Load("Textures/UserInterface/UIButtons_Shop");

		eCoinInGameRenderer.material.mainTexture = coinInGameTex;
		eCoin04Renderer.material.mainTexture = coinInGameTex;
		// Copies whatever texture item slot 6 holds, so the in-game weapon icon matches the menu
		// item icon without a second load.
		eCurrentWpnRenderer.material.mainTexture = eItemsRendererList[6].material.mainTexture;
		eMissionFrameInGameRenderer.material.mainTexture = neutralTex;
		eMissionFrame02InGameRenderer.material.mainTexture = neutralTex;
		eMissionFrame03InGameRenderer.material.mainTexture = neutralTex;
		eMissionFrame04InGameRenderer.material.mainTexture = neutralTex;
		eGameOverFrame01Renderer.material.mainTexture = neutralTex;
		eGameOverFrame02Renderer.material.mainTexture = neutralTex;
		eGameOverFrame03Renderer.material.mainTexture = neutralTex;
		eGameOverFrame04Renderer.material.mainTexture = neutralTex;
		eGameOverFrame05Renderer.material.mainTexture = neutralTex;
		eGameOverCoinRenderer.material.mainTexture = coinTex;
		eGameOverStarRenderer.material.mainTexture = starTex;
		energyBarBackgroundRenderer.material.mainTexture = energyBarBackgroundTex;
		energyBarForegroundRenderer.material.mainTexture = energyBarForegroundTex;
		buttonMenu01Renderer.material.mainTexture = menuTex;
		buttonMenu02Renderer.material.mainTexture = menuTex;
		buttonResume01Renderer.material.mainTexture = resumeTex;
		buttonResume02Renderer.material.mainTexture = resumeTex;
		buttonResume03Renderer.material.mainTexture = resumeTex;
		buttonRetryRenderer.material.mainTexture = retryTex;
		buttonShop02Renderer.material.mainTexture = shopTex;
		buttonPauseRenderer.material.mainTexture = pauseTex;
		buttonLifeUpInGameRenderer.material.mainTexture = armorTex;
		buttonInvincibilityInGameRenderer.material.mainTexture = dinoCrystalTex;
		buttonMegabombInGameRenderer.material.mainTexture = meteorTex;
		buttonActionJumpRenderer.material.mainTexture = jumpTex;
		buttonActionShootRenderer.material.mainTexture = shootTex;
		// The audio and how-to loads come after the textures; UnloadInGameAssets releases them in
		// the same order.
		AudioManager.LoadInGameAssets();
		howToManagerScript.LoadInGameAssets();
	}

	/// <summary>
	/// Clears material textures and cached texture fields so that a later CleanUp can free them. It
	/// calls the audio unload that matches LoadMenuAssets.
	/// </summary>
	private void UnloadMenuAssets() {
		// All three splash renderers are cleared only when the logo renderer reference is
		// non-null; the name and frame renderers are then used without their own checks.
		if (eLANBEVIALogoRenderer != null) {
			eLANBEVIALogoRenderer.material.mainTexture = null;
			eLANBEVIANameRenderer.material.mainTexture = null;
			buttonGPlusCloseCollider.transform.parent.GetComponent<Renderer>().material.mainTexture = null;
		}
		eGameTitleRenderer.material.mainTexture = null;
		eCoin01Renderer.material.mainTexture = null;
		bgStaticRenderer.material.mainTexture = null;
		buttonMoreGamesRenderer.material.mainTexture = null;
		buttonSocialGamingRenderer.material.mainTexture = null;
		buttonCreditsRenderer.material.mainTexture = null;
		buttonQuitRenderer.material.mainTexture = null;
		buttonRemoveAdsRenderer.material.mainTexture = null;
		buttonBack01Renderer.material.mainTexture = null;
		buttonBack02Renderer.material.mainTexture = null;
		buttonClearDataRenderer.material.mainTexture = null;
		buttonMusicOnRenderer.material.mainTexture = null;
		buttonSoundOnRenderer.material.mainTexture = null;
		buttonHowToOnRenderer.material.mainTexture = null;
		buttonMusicOffRenderer.sharedMaterial.mainTexture = null;
		buttonRunBeginnerRenderer.material.mainTexture = null;
		buttonRunAdvancedRenderer.material.mainTexture = null;
		buttonShopRenderer.material.mainTexture = null;
		buttonFreeCoinsRenderer.material.mainTexture = null;
		// Dropping these cached fields removes the last script-held references to the platform
		// button and run-button textures. UpdateStagesUI needs the run-button textures again, so
		// it must not run until LoadMenuAssets has reloaded them.
		gplayControllerTex = null;
		gplaySignInTex = null;
		buttonRunAdvancedTex = null;
		buttonRunAdvancedOffTex = null;
		AudioManager.UnloadMenuAssets();
	}

	/// <summary>
	/// Mirrors LoadInGameAssets renderer by renderer, then releases the audio and how-to assets
	/// that that loader requested.
	/// </summary>
	private void UnloadInGameAssets() {
		eCoinInGameRenderer.material.mainTexture = null;
		eCoin04Renderer.material.mainTexture = null;
		eCurrentWpnRenderer.material.mainTexture = null;
		eMissionFrameInGameRenderer.material.mainTexture = null;
		eMissionFrame02InGameRenderer.material.mainTexture = null;
		eMissionFrame03InGameRenderer.material.mainTexture = null;
		eMissionFrame04InGameRenderer.material.mainTexture = null;
		eGameOverFrame01Renderer.material.mainTexture = null;
		eGameOverFrame02Renderer.material.mainTexture = null;
		eGameOverFrame03Renderer.material.mainTexture = null;
		eGameOverFrame04Renderer.material.mainTexture = null;
		eGameOverFrame05Renderer.material.mainTexture = null;
		eGameOverCoinRenderer.material.mainTexture = null;
		eGameOverStarRenderer.material.mainTexture = null;
		energyBarBackgroundRenderer.material.mainTexture = null;
		energyBarForegroundRenderer.material.mainTexture = null;
		buttonMenu01Renderer.material.mainTexture = null;
		buttonMenu02Renderer.material.mainTexture = null;
		buttonResume01Renderer.material.mainTexture = null;
		buttonResume02Renderer.material.mainTexture = null;
		buttonResume03Renderer.material.mainTexture = null;
		buttonRetryRenderer.material.mainTexture = null;
		buttonShop02Renderer.material.mainTexture = null;
		buttonPauseRenderer.material.mainTexture = null;
		buttonLifeUpInGameRenderer.material.mainTexture = null;
		buttonInvincibilityInGameRenderer.material.mainTexture = null;
		buttonMegabombInGameRenderer.material.mainTexture = null;
		buttonActionJumpRenderer.material.mainTexture = null;
		buttonActionShootRenderer.material.mainTexture = null;
		AudioManager.UnloadInGameAssets();
		howToManagerScript.UnloadInGameAssets();
	}

	/// <summary>
	/// Sums the first five mission status entries and locks the advanced run while the total is
	/// below 5. For example, statuses 1, 1, 1, 1, 0 sum to 4 and show the off texture, while a
	/// total of 5 shows the active one.
	/// </summary>
	private void UpdateStagesUI() {
		// The advanced run stays locked until all five missions are completed
		if (missionsGlobalStatus[0] + missionsGlobalStatus[1] + missionsGlobalStatus[2] + missionsGlobalStatus[3] + missionsGlobalStatus[4] < 5)
			buttonRunAdvancedRenderer.material.mainTexture = buttonRunAdvancedOffTex;
		else
			buttonRunAdvancedRenderer.material.mainTexture = buttonRunAdvancedTex;
		// Concatenating with an empty string turns the integer count into text; all three coin
		// labels show the same value.
		textCoinsAvailable01.text = "" + availableCoins;
		textCoinsAvailable02.text = "" + availableCoins;
		textCoinsAvailable03.text = "" + availableCoins;
		// Stores the count just written to the labels in lastAvailableCoins.
		lastAvailableCoins = availableCoins;
	}
}

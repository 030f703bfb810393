/*
 * Runs the whole game flow once per frame in two passes. First, this frame's touches or mouse
 * clicks become local "pleaseUpdate" flags, found by raycasting against the colliders of the
 * current screen's buttons. Then one branch of a screen state machine, keyed on loopMainState,
 * reads those flags. Each screen moves through loopSubState ENTER_STATE (set up, fade in),
 * UPDATE_STATE (react to input) and EXIT_STATE (wait for the pressed button and fade, then
 * switch). loopNewState holds the target screen and loopPrevState the previous one, so some setup
 * runs only after certain screens.
 */
using UnityEngine;

public partial class LoopHandler : MonoBehaviour {
	/// <summary>
	/// Runs every frame. The input flags below are locals, so a press found in one frame is acted
	/// on in that same frame and then forgotten. Only class fields such as timers, alphas, counters
	/// and the state variables carry over between frames.
	/// </summary>
	public virtual void Update(){
		// Every fade, pulse and timer in this method advances by this one value, so they all stay
		// in step with each other.
		float frameTime = Time.deltaTime;
		// Caps the step at 1/16 s so a long stall moves fades and timers by at most 0.0625. For
		// example, a 0.3 s hitch advances the 0.75-per-second splash fade by only 0.046875 instead
		// of 0.225. It also delays the 2 s splash hold and the 6 s life-up timeout by no more than
		// one capped step.
		if(frameTime > 0.0625f) frameTime = 0.0625f;
		// interstitialTimer counts up only while it is zero or more. Entering play sets it to -1,
		// which stops this count.
		if(interstitialTimer >= 0) interstitialTimer += frameTime;
		
		//Logic Intercomunication---------------------------------------------------------------------------
		Ray ray;
		// Collider.Raycast needs an out RaycastHit, but only its boolean result is used anywhere
		// below.
		RaycastHit hit;
		// One flag per kind of input for this frame. Each starts false and is read only by the
		// Control section below. The Touch and TouchHeld flags are set only on the touch
		// platforms, so on desktop the jump rule in play can fire only through the jump button.
		bool pleaseUpdateTouchHeld = false, pleaseUpdateTouch = false, pleaseUpdateButtonGPlusClose = false, pleaseUpdateButtonGPlusSignIn = false;
		bool pleaseUpdateButtonStart = false, pleaseUpdateButtonMoreGames = false, pleaseUpdateButtonSocialGaming = false, pleaseUpdateButtonCredits = false, pleaseUpdateButtonQuit = false;
		// Flags for the credits/settings screen and the first back button; each group of flags
		// matches one screen's buttons.
		bool pleaseUpdateButtonClearData = false, pleaseUpdateButtonMusicOn = false, pleaseUpdateButtonSoundOn = false, pleaseUpdateButtonHowToOn = false, pleaseUpdateButtonBack01 = false;
		bool pleaseUpdateButtonRunBeginner = false, pleaseUpdateButtonRunAdvanced = false, pleaseUpdateButtonShop01 = false, pleaseUpdateButtonFreeCoins = false, pleaseUpdateButtonBack02 = false, pleaseUpdateButtonRemoveAds = false;
		// Flags for the item shop: eleven purchase buttons, the buy-coins and extender buttons and
		// its back button.
		bool pleaseUpdateButtonItemPurchase01 = false, pleaseUpdateButtonItemPurchase02 = false, pleaseUpdateButtonItemPurchase03 = false, pleaseUpdateButtonItemPurchase04 = false, pleaseUpdateButtonItemPurchase05 = false, pleaseUpdateButtonItemPurchase06 = false, pleaseUpdateButtonItemPurchase07 = false, pleaseUpdateButtonItemPurchase08 = false, pleaseUpdateButtonItemPurchase09 = false, pleaseUpdateButtonItemPurchase10 = false, pleaseUpdateButtonItemPurchase11 = false, pleaseUpdateButtonBuyCoins = false, pleaseUpdateButtonShopExtender = false, pleaseUpdateButtonBack03 = false;
		bool pleaseUpdateButtonCoinsPurchase01 = false, pleaseUpdateButtonCoinsPurchase02 = false, pleaseUpdateButtonCoinsPurchase03 = false, pleaseUpdateButtonCoinsPurchase04 = false, pleaseUpdateButtonCoinsPurchase05 = false, pleaseUpdateButtonBack04 = false;
		// In-game flags. ActionShoot can also be set by a held touch or held mouse button, not
		// only by a new tap.
		bool pleaseUpdateButtonPause = false, pleaseUpdateButtonResume02 = false, pleaseUpdateButtonLifeUpInGame = false, pleaseUpdateButtonInvincibilityInGame = false, pleaseUpdateButtonMegabombInGame = false, pleaseUpdateButtonActionJump = false, pleaseUpdateButtonActionShoot = false;
		bool pleaseUpdateButtonMenu01 = false, pleaseUpdateButtonResume01 = false;
		bool pleaseUpdateButtonMenu02 = false, pleaseUpdateButtonRetry = false, pleaseUpdateButtonShop02 = false;
		bool pleaseUpdateButtonResume03 = false;
		
		// Mobile path. Every active touch is handled on its own, so two fingers can set two flags
		// in the same frame, for example jump with one and shoot with the other.
		if(devicePlatform == PLATFORM_IOS || devicePlatform == PLATFORM_ANDROID)
		{
			// Input.touches lists every finger currently on the screen. With no touches the loop
			// does nothing and all flags stay false.
			foreach(Touch touch in Input.touches){
				// The ray goes from the camera through the touch point. Each Collider.Raycast
				// below tests only its own collider, out to a distance of 20 units.
				ray = mainCamera.ScreenPointToRay(touch.position);
				
				// Only the first frame of a touch counts as a tap. Buttons are tested in an
				// else-if chain, so at most one button flag is set per touch, and the one listed
				// first wins where colliders overlap.
				if(touch.phase == TouchPhase.Began){
					// Set for any new touch, even one that hits no button. Play uses this to make
					// a tap anywhere on the screen count as a jump.
					pleaseUpdateTouch = true;
					
					if(loopMainState == SPLASH_STATE)
					{
						// Unlike the other screens, these two sign-in panel colliders are tested
						// without a button-state check.
						if(buttonGPlusCloseCollider.Raycast(ray, out hit, 20)) pleaseUpdateButtonGPlusClose = true;
						else if(buttonGPlusSignInCollider.Raycast(ray, out hit, 20)) pleaseUpdateButtonGPlusSignIn = true;
					} else if(loopMainState == MAIN_STATE){
						// A button counts only while its handler is RELEASED. Init, called further
						// down when a button fires, moves the handler out of RELEASED, and the
						// exit states wait for it to return. Taps during that time are ignored, so
						// one action cannot fire twice.
						if(buttonStartScript.state == ButtonStandardHandler.RELEASED && buttonStartCollider.Raycast(ray, out hit, 20)) pleaseUpdateButtonStart = true;
						else if(buttonMoreGamesScript.state == ButtonStandardHandler.RELEASED && buttonMoreGamesCollider.Raycast(ray, out hit, 20)) pleaseUpdateButtonMoreGames = true;
						else if(buttonSocialGamingScript.state == ButtonStandardHandler.RELEASED && buttonSocialGamingCollider.Raycast(ray, out hit, 20)) pleaseUpdateButtonSocialGaming = true;
						else if(buttonCreditsScript.state == ButtonStandardHandler.RELEASED && buttonCreditsCollider.Raycast(ray, out hit, 20)) pleaseUpdateButtonCredits = true;
						else if(buttonQuitScript.state == ButtonStandardHandler.RELEASED && buttonQuitCollider.Raycast(ray, out hit, 20)) pleaseUpdateButtonQuit = true;
					} else if(loopMainState == CREDITS_STATE){
						// Credits screen: clear data, how-to toggle, music toggle, sound toggle
						// and back, in that order of priority.
						if(buttonClearDataScript.state == ButtonStandardHandler.RELEASED && buttonClearDataCollider.Raycast(ray, out hit, 20)) pleaseUpdateButtonClearData = true;
						else if(buttonHowToOnScript.state == ButtonStandardHandler.RELEASED && buttonHowToOnCollider.Raycast(ray, out hit, 20)) pleaseUpdateButtonHowToOn = true;
						else if(buttonMusicOnScript.state == ButtonStandardHandler.RELEASED && buttonMusicOnCollider.Raycast(ray, out hit, 20)) pleaseUpdateButtonMusicOn = true;
						else if(buttonSoundOnScript.state == ButtonStandardHandler.RELEASED && buttonSoundOnCollider.Raycast(ray, out hit, 20)) pleaseUpdateButtonSoundOn = true;
						else if(buttonBack01Script.state == ButtonStandardHandler.RELEASED && buttonBack01Collider.Raycast(ray, out hit, 20)) pleaseUpdateButtonBack01 = true;
					} else if(loopMainState == STAGE_STATE){
						// Stage-select screen: the two run modes, shop, free coins, back and
						// remove ads.
						if(buttonRunBeginnerScript.state == ButtonStandardHandler.RELEASED && buttonRunBeginnerCollider.Raycast(ray, out hit, 20)) pleaseUpdateButtonRunBeginner = true;
						else if(buttonRunAdvancedScript.state == ButtonStandardHandler.RELEASED && buttonRunAdvancedCollider.Raycast(ray, out hit, 20)) pleaseUpdateButtonRunAdvanced = true;
						else if(buttonShopScript.state == ButtonStandardHandler.RELEASED && buttonShopCollider.Raycast(ray, out hit, 20)) pleaseUpdateButtonShop01 = true;
						else if(buttonFreeCoinsScript.state == ButtonStandardHandler.RELEASED && buttonFreeCoinsCollider.Raycast(ray, out hit, 20)) pleaseUpdateButtonFreeCoins = true;
						else if(buttonBack02Script.state == ButtonStandardHandler.RELEASED && buttonBack02Collider.Raycast(ray, out hit, 20)) pleaseUpdateButtonBack02 = true;
						else if(buttonRemoveAdsScript.state == ButtonStandardHandler.RELEASED && buttonRemoveAdsCollider.Raycast(ray, out hit, 20)) pleaseUpdateButtonRemoveAds = true;
					} else if(loopMainState == SHOP_ITEMS_STATE){
						// All eleven item buttons are tested on every tap. The shop extender
						// handled below switches which page of them is shown.
						if(buttonItemPurchase01Script.state == ButtonStandardHandler.RELEASED && buttonItemPurchase01Collider.Raycast(ray, out hit, 20)) pleaseUpdateButtonItemPurchase01 = true;
						else if(buttonItemPurchase02Script.state == ButtonStandardHandler.RELEASED && buttonItemPurchase02Collider.Raycast(ray, out hit, 20)) pleaseUpdateButtonItemPurchase02 = true;
						else if(buttonItemPurchase03Script.state == ButtonStandardHandler.RELEASED && buttonItemPurchase03Collider.Raycast(ray, out hit, 20)) pleaseUpdateButtonItemPurchase03 = true;
						else if(buttonItemPurchase04Script.state == ButtonStandardHandler.RELEASED && buttonItemPurchase04Collider.Raycast(ray, out hit, 20)) pleaseUpdateButtonItemPurchase04 = true;
						else if(buttonItemPurchase05Script.state == ButtonStandardHandler.RELEASED && buttonItemPurchase05Collider.Raycast(ray, out hit, 20)) pleaseUpdateButtonItemPurchase05 = true;
						else if(buttonItemPurchase06Script.state == ButtonStandardHandler.RELEASED && buttonItemPurchase06Collider.Raycast(ray, out hit, 20)) pleaseUpdateButtonItemPurchase06 = true;
						else if(buttonItemPurchase07Script.state == ButtonStandardHandler.RELEASED && buttonItemPurchase07Collider.Raycast(ray, out hit, 20)) pleaseUpdateButtonItemPurchase07 = true;
						else if(buttonItemPurchase08Script.state == ButtonStandardHandler.RELEASED && buttonItemPurchase08Collider.Raycast(ray, out hit, 20)) pleaseUpdateButtonItemPurchase08 = true;
						else if(buttonItemPurchase09Script.state == ButtonStandardHandler.RELEASED && buttonItemPurchase09Collider.Raycast(ray, out hit, 20)) pleaseUpdateButtonItemPurchase09 = true;
						else if(buttonItemPurchase10Script.state == ButtonStandardHandler.RELEASED && buttonItemPurchase10Collider.Raycast(ray, out hit, 20)) pleaseUpdateButtonItemPurchase10 = true;
						else if(buttonItemPurchase11Script.state == ButtonStandardHandler.RELEASED && buttonItemPurchase11Collider.Raycast(ray, out hit, 20)) pleaseUpdateButtonItemPurchase11 = true;
						else if(buttonShopExtenderScript.state == ButtonStandardHandler.RELEASED && buttonShopExtenderCollider.Raycast(ray, out hit, 20)) pleaseUpdateButtonShopExtender = true;
						else if(buttonBuyCoinsScript.state == ButtonStandardHandler.RELEASED && buttonBuyCoinsCollider.Raycast(ray, out hit, 20)) pleaseUpdateButtonBuyCoins = true;
						else if(buttonBack03Script.state == ButtonStandardHandler.RELEASED && buttonBack03Collider.Raycast(ray, out hit, 20)) pleaseUpdateButtonBack03 = true;
					} else if(loopMainState == SHOP_COINS_STATE){
						// Coin-pack screen: five packs and its back button.
						if(buttonCoinsPurchase01Script.state == ButtonStandardHandler.RELEASED && buttonCoinsPurchase01Collider.Raycast(ray, out hit, 20)) pleaseUpdateButtonCoinsPurchase01 = true;
						else if(buttonCoinsPurchase02Script.state == ButtonStandardHandler.RELEASED && buttonCoinsPurchase02Collider.Raycast(ray, out hit, 20)) pleaseUpdateButtonCoinsPurchase02 = true;
						else if(buttonCoinsPurchase03Script.state == ButtonStandardHandler.RELEASED && buttonCoinsPurchase03Collider.Raycast(ray, out hit, 20)) pleaseUpdateButtonCoinsPurchase03 = true;
						else if(buttonCoinsPurchase04Script.state == ButtonStandardHandler.RELEASED && buttonCoinsPurchase04Collider.Raycast(ray, out hit, 20)) pleaseUpdateButtonCoinsPurchase04 = true;
						else if(buttonCoinsPurchase05Script.state == ButtonStandardHandler.RELEASED && buttonCoinsPurchase05Collider.Raycast(ray, out hit, 20)) pleaseUpdateButtonCoinsPurchase05 = true;
						else if(buttonBack04Script.state == ButtonStandardHandler.RELEASED && buttonBack04Collider.Raycast(ray, out hit, 20)) pleaseUpdateButtonBack04 = true;
					} else if(loopMainState == PLAY_STATE){
						// In play, Pause is tested first. Resume02 counts only while its
						// renderer's object is active, which is while a how-to message is up. The
						// power-up and action buttons are gated only on their collider's object
						// being active, with no handler-state check.
						if(buttonPauseScript.state == ButtonStandardHandler.RELEASED && buttonPauseCollider.Raycast(ray, out hit, 20)) pleaseUpdateButtonPause = true;
						else if(buttonResume02Renderer.gameObject.activeSelf && buttonResume02Script.state == ButtonStandardHandler.RELEASED && buttonResume02Collider.Raycast(ray, out hit, 20)) pleaseUpdateButtonResume02 = true;
						else if(buttonLifeUpInGameCollider.gameObject.activeSelf && buttonLifeUpInGameCollider.Raycast(ray, out hit, 20)) pleaseUpdateButtonLifeUpInGame = true;
						else if(buttonInvincibilityInGameCollider.gameObject.activeSelf && buttonInvincibilityInGameCollider.Raycast(ray, out hit, 20)) pleaseUpdateButtonInvincibilityInGame = true;
						else if(buttonMegabombInGameCollider.gameObject.activeSelf && buttonMegabombInGameCollider.Raycast(ray, out hit, 20)) pleaseUpdateButtonMegabombInGame = true;
						else if(buttonActionJumpCollider.gameObject.activeSelf && buttonActionJumpCollider.Raycast(ray, out hit, 20)) pleaseUpdateButtonActionJump = true;
						else if(buttonActionShootCollider.gameObject.activeSelf && buttonActionShootCollider.Raycast(ray, out hit, 20)) pleaseUpdateButtonActionShoot = true;
					} else if(loopMainState == PAUSE_STATE){
						// Pause screen: menu and resume.
						if(buttonMenu01Script.state == ButtonStandardHandler.RELEASED && buttonMenu01Collider.Raycast(ray, out hit, 20)) pleaseUpdateButtonMenu01 = true;
						else if(buttonResume01Script.state == ButtonStandardHandler.RELEASED && buttonResume01Collider.Raycast(ray, out hit, 20)) pleaseUpdateButtonResume01 = true;
					} else if(loopMainState == GAMEOVER_STATE){
						// Game-over screen: menu, retry and shop.
						if(buttonMenu02Script.state == ButtonStandardHandler.RELEASED && buttonMenu02Collider.Raycast(ray, out hit, 20)) pleaseUpdateButtonMenu02 = true;
						else if(buttonRetryScript.state == ButtonStandardHandler.RELEASED && buttonRetryCollider.Raycast(ray, out hit, 20)) pleaseUpdateButtonRetry = true;
						else if(buttonShop02Script.state == ButtonStandardHandler.RELEASED && buttonShop02Collider.Raycast(ray, out hit, 20)) pleaseUpdateButtonShop02 = true;
					} else if(loopMainState == MISSIONS_STATE){
						// The mission-complete screen has a single continue button.
						if(buttonResume03Script.state == ButtonStandardHandler.RELEASED && buttonResume03Collider.Raycast(ray, out hit, 20)) pleaseUpdateButtonResume03 = true;
					}
				} else if(touch.phase == TouchPhase.Stationary || touch.phase == TouchPhase.Moved){
					// A finger that rests or slides counts as held. In play, the jump rule uses
					// this to keep jumping while pterodactyl mode is on.
					pleaseUpdateTouchHeld = true;
					
					// A held finger keeps the shoot flag set for as long as it stays on the
					// visible shoot button.
					if(loopMainState == PLAY_STATE && buttonActionShootCollider.gameObject.activeSelf && buttonActionShootCollider.Raycast(ray, out hit, 20)) pleaseUpdateButtonActionShoot = true;
				}
			}  //End if touch.phase
		} else if(devicePlatform == PLATFORM_DESKTOP){
			// Desktop uses the mouse as a single pointer, with the same button tests as the touch
			// path. Button 0 going down is the tap; button 0 held only feeds continuous shooting
			// in play.
			ray = mainCamera.ScreenPointToRay(Input.mousePosition);
			
			// GetMouseButtonDown is true only in the frame the button goes down, which matches
			// TouchPhase.Began on mobile.
			if(Input.GetMouseButtonDown(0)){
				if(loopMainState == SPLASH_STATE)
				{
					// Same sign-in panel tests as on mobile.
					if(buttonGPlusCloseCollider.Raycast(ray, out hit, 20)) pleaseUpdateButtonGPlusClose = true;
					else if(buttonGPlusSignInCollider.Raycast(ray, out hit, 20)) pleaseUpdateButtonGPlusSignIn = true;
				} else if(loopMainState == MAIN_STATE) {
					// Same main-menu tests and priority order as on mobile.
					if(buttonStartScript.state == ButtonStandardHandler.RELEASED && buttonStartCollider.Raycast(ray, out hit, 20)) pleaseUpdateButtonStart = true;
					else if(buttonMoreGamesScript.state == ButtonStandardHandler.RELEASED && buttonMoreGamesCollider.Raycast(ray, out hit, 20)) pleaseUpdateButtonMoreGames = true;
					else if(buttonSocialGamingScript.state == ButtonStandardHandler.RELEASED && buttonSocialGamingCollider.Raycast(ray, out hit, 20)) pleaseUpdateButtonSocialGaming = true;
					else if(buttonCreditsScript.state == ButtonStandardHandler.RELEASED && buttonCreditsCollider.Raycast(ray, out hit, 20)) pleaseUpdateButtonCredits = true;
					else if(buttonQuitScript.state == ButtonStandardHandler.RELEASED && buttonQuitCollider.Raycast(ray, out hit, 20)) pleaseUpdateButtonQuit = true;
				} else if(loopMainState == MAIN_STATE || loopMainState == CREDITS_STATE){
					if(buttonClearDataScript.state == ButtonStandardHandler.RELEASED && buttonClearDataCollider.Raycast(ray, out hit, 20)) pleaseUpdateButtonClearData = true;
					else if(buttonHowToOnScript.state == ButtonStandardHandler.RELEASED && buttonHowToOnCollider.Raycast(ray, out hit, 20)) pleaseUpdateButtonHowToOn = true;
					else if(buttonMusicOnScript.state == ButtonStandardHandler.RELEASED && buttonMusicOnCollider.Raycast(ray, out hit, 20)) pleaseUpdateButtonMusicOn = true;
					else if(buttonSoundOnScript.state == ButtonStandardHandler.RELEASED && buttonSoundOnCollider.Raycast(ray, out hit, 20)) pleaseUpdateButtonSoundOn = true;
					else if(buttonBack01Script.state == ButtonStandardHandler.RELEASED && buttonBack01Collider.Raycast(ray, out hit, 20)) pleaseUpdateButtonBack01 = true;
				} else if(loopMainState == STAGE_STATE){
					// Same stage-select tests as on mobile.
					if(buttonRunBeginnerScript.state == ButtonStandardHandler.RELEASED && buttonRunBeginnerCollider.Raycast(ray, out hit, 20)) pleaseUpdateButtonRunBeginner = true;
					else if(buttonRunAdvancedScript.state == ButtonStandardHandler.RELEASED && buttonRunAdvancedCollider.Raycast(ray, out hit, 20)) pleaseUpdateButtonRunAdvanced = true;
					else if(buttonShopScript.state == ButtonStandardHandler.RELEASED && buttonShopCollider.Raycast(ray, out hit, 20)) pleaseUpdateButtonShop01 = true;
					else if(buttonFreeCoinsScript.state == ButtonStandardHandler.RELEASED && buttonFreeCoinsCollider.Raycast(ray, out hit, 20)) pleaseUpdateButtonFreeCoins = true;
					else if(buttonBack02Script.state == ButtonStandardHandler.RELEASED && buttonBack02Collider.Raycast(ray, out hit, 20)) pleaseUpdateButtonBack02 = true;
					else if(buttonRemoveAdsScript.state == ButtonStandardHandler.RELEASED && buttonRemoveAdsCollider.Raycast(ray, out hit, 20)) pleaseUpdateButtonRemoveAds = true;
				} else if(loopMainState == SHOP_ITEMS_STATE){
					// Same item shop tests as on mobile.
					if(buttonItemPurchase01Script.state == ButtonStandardHandler.RELEASED && buttonItemPurchase01Collider.Raycast(ray, out hit, 20)) pleaseUpdateButtonItemPurchase01 = true;
					else if(buttonItemPurchase02Script.state == ButtonStandardHandler.RELEASED && buttonItemPurchase02Collider.Raycast(ray, out hit, 20)) pleaseUpdateButtonItemPurchase02 = true;
					else if(buttonItemPurchase03Script.state == ButtonStandardHandler.RELEASED && buttonItemPurchase03Collider.Raycast(ray, out hit, 20)) pleaseUpdateButtonItemPurchase03 = true;
					else if(buttonItemPurchase04Script.state == ButtonStandardHandler.RELEASED && buttonItemPurchase04Collider.Raycast(ray, out hit, 20)) pleaseUpdateButtonItemPurchase04 = true;
					else if(buttonItemPurchase05Script.state == ButtonStandardHandler.RELEASED && buttonItemPurchase05Collider.Raycast(ray, out hit, 20)) pleaseUpdateButtonItemPurchase05 = true;
					else if(buttonItemPurchase06Script.state == ButtonStandardHandler.RELEASED && buttonItemPurchase06Collider.Raycast(ray, out hit, 20)) pleaseUpdateButtonItemPurchase06 = true;
					else if(buttonItemPurchase07Script.state == ButtonStandardHandler.RELEASED && buttonItemPurchase07Collider.Raycast(ray, out hit, 20)) pleaseUpdateButtonItemPurchase07 = true;
					else if(buttonItemPurchase08Script.state == ButtonStandardHandler.RELEASED && buttonItemPurchase08Collider.Raycast(ray, out hit, 20)) pleaseUpdateButtonItemPurchase08 = true;
					else if(buttonItemPurchase09Script.state == ButtonStandardHandler.RELEASED && buttonItemPurchase09Collider.Raycast(ray, out hit, 20)) pleaseUpdateButtonItemPurchase09 = true;
					else if(buttonItemPurchase10Script.state == ButtonStandardHandler.RELEASED && buttonItemPurchase10Collider.Raycast(ray, out hit, 20)) pleaseUpdateButtonItemPurchase10 = true;
					else if(buttonItemPurchase11Script.state == ButtonStandardHandler.RELEASED && buttonItemPurchase11Collider.Raycast(ray, out hit, 20)) pleaseUpdateButtonItemPurchase11 = true;
					else if(buttonShopExtenderScript.state == ButtonStandardHandler.RELEASED && buttonShopExtenderCollider.Raycast(ray, out hit, 20)) pleaseUpdateButtonShopExtender = true;
					else if(buttonBuyCoinsScript.state == ButtonStandardHandler.RELEASED && buttonBuyCoinsCollider.Raycast(ray, out hit, 20)) pleaseUpdateButtonBuyCoins = true;
					else if(buttonBack03Script.state == ButtonStandardHandler.RELEASED && buttonBack03Collider.Raycast(ray, out hit, 20)) pleaseUpdateButtonBack03 = true;
				} else if(loopMainState == SHOP_COINS_STATE){
					// Same coin-pack tests as on mobile.
					if(buttonCoinsPurchase01Script.state == ButtonStandardHandler.RELEASED && buttonCoinsPurchase01Collider.Raycast(ray, out hit, 20)) pleaseUpdateButtonCoinsPurchase01 = true;
					else if(buttonCoinsPurchase02Script.state == ButtonStandardHandler.RELEASED && buttonCoinsPurchase02Collider.Raycast(ray, out hit, 20)) pleaseUpdateButtonCoinsPurchase02 = true;
					else if(buttonCoinsPurchase03Script.state == ButtonStandardHandler.RELEASED && buttonCoinsPurchase03Collider.Raycast(ray, out hit, 20)) pleaseUpdateButtonCoinsPurchase03 = true;
					else if(buttonCoinsPurchase04Script.state == ButtonStandardHandler.RELEASED && buttonCoinsPurchase04Collider.Raycast(ray, out hit, 20)) pleaseUpdateButtonCoinsPurchase04 = true;
					else if(buttonCoinsPurchase05Script.state == ButtonStandardHandler.RELEASED && buttonCoinsPurchase05Collider.Raycast(ray, out hit, 20)) pleaseUpdateButtonCoinsPurchase05 = true;
					else if(buttonBack04Script.state == ButtonStandardHandler.RELEASED && buttonBack04Collider.Raycast(ray, out hit, 20)) pleaseUpdateButtonBack04 = true;
				} else if(loopMainState == PLAY_STATE){
					// Same in-game tests as on mobile, including the active-object gates on the
					// power-up and action buttons.
					if(buttonPauseScript.state == ButtonStandardHandler.RELEASED && buttonPauseCollider.Raycast(ray, out hit, 20)) pleaseUpdateButtonPause = true;
					else if(buttonResume02Renderer.gameObject.activeSelf && buttonResume02Script.state == ButtonStandardHandler.RELEASED && buttonResume02Collider.Raycast(ray, out hit, 20)) pleaseUpdateButtonResume02 = true;
					else if(buttonLifeUpInGameCollider.gameObject.activeSelf && buttonLifeUpInGameCollider.Raycast(ray, out hit, 20)) pleaseUpdateButtonLifeUpInGame = true;
					else if(buttonInvincibilityInGameCollider.gameObject.activeSelf && buttonInvincibilityInGameCollider.Raycast(ray, out hit, 20)) pleaseUpdateButtonInvincibilityInGame = true;
					else if(buttonMegabombInGameCollider.gameObject.activeSelf && buttonMegabombInGameCollider.Raycast(ray, out hit, 20)) pleaseUpdateButtonMegabombInGame = true;
					else if(buttonActionJumpCollider.gameObject.activeSelf && buttonActionJumpCollider.Raycast(ray, out hit, 20)) pleaseUpdateButtonActionJump = true;
					else if(buttonActionShootCollider.gameObject.activeSelf && buttonActionShootCollider.Raycast(ray, out hit, 20)) pleaseUpdateButtonActionShoot = true;
				} else if(loopMainState == PAUSE_STATE){
					// Same pause-screen tests as on mobile.
					if(buttonMenu01Script.state == ButtonStandardHandler.RELEASED && buttonMenu01Collider.Raycast(ray, out hit, 20)) pleaseUpdateButtonMenu01 = true;
					else if(buttonResume01Script.state == ButtonStandardHandler.RELEASED && buttonResume01Collider.Raycast(ray, out hit, 20)) pleaseUpdateButtonResume01 = true;
				} else if(loopMainState == GAMEOVER_STATE){
					// Same game-over tests as on mobile.
					if(buttonMenu02Script.state == ButtonStandardHandler.RELEASED && buttonMenu02Collider.Raycast(ray, out hit, 20)) pleaseUpdateButtonMenu02 = true;
					else if(buttonRetryScript.state == ButtonStandardHandler.RELEASED && buttonRetryCollider.Raycast(ray, out hit, 20)) pleaseUpdateButtonRetry = true;
					else if(buttonShop02Script.state == ButtonStandardHandler.RELEASED && buttonShop02Collider.Raycast(ray, out hit, 20)) pleaseUpdateButtonShop02 = true;
				} else if(loopMainState == MISSIONS_STATE){
					// Same mission-complete test as on mobile.
					if(buttonResume03Script.state == ButtonStandardHandler.RELEASED && buttonResume03Collider.Raycast(ray, out hit, 20)) pleaseUpdateButtonResume03 = true;
				}
			} else if(Input.GetMouseButton(0)){
				ray = mainCamera.ScreenPointToRay(Input.mousePosition);
				
				// Holding the mouse button matters only in play. There it keeps shooting while the
				// pointer stays over the shoot button.
				if(loopMainState == PLAY_STATE && buttonActionShootCollider.gameObject.activeSelf && buttonActionShootCollider.Raycast(ray, out hit, 20)) pleaseUpdateButtonActionShoot = true;
			}  //End if Input.mousePosition
		}
		//-------------------------------------------------------------------------------------------------
		
		//Control---------------------------------------------------------------------------------------------------
		if(loopMainState == SPLASH_STATE){
			//Init
			if(loopSubState == ENTER_STATE){
				// A disabled logo renderer marks the very first splash frame. That frame loads
				// menu assets, starts the menu music and shows both logo parts at alpha 0; every
				// later frame fades them in.
				if(eLANBEVIALogoRenderer.enabled == false){
					LoadMenuAssets();
					AudioManager.PlayMusic(AudioManager.MENU_MUSIC);
					eLANBEVIALogoRenderer.enabled = true;
					eLANBEVIANameRenderer.enabled = true;
					// Both parts start at alpha 0 in the same frame, so the fade always begins
					// fully transparent and the two parts stay in sync.
					SetMaterialAlpha(eLANBEVIALogoRenderer, 0);
					SetMaterialAlpha(eLANBEVIANameRenderer, 0);
					// logoEffect1Script.Init runs once, alongside the start of the fade-in.
					logoEffect1Script.Init();
				} else {
					// Fades in at 0.75 alpha per second, about 1.33 s from 0 to 1. Only the logo's
					// alpha is tested, and both are snapped to exactly 1 so the hold starts from a
					// clean value.
					SetMaterialAlpha(eLANBEVIALogoRenderer, eLANBEVIALogoRenderer.material.color.a + frameTime*0.75f);
					SetMaterialAlpha(eLANBEVIANameRenderer, eLANBEVIANameRenderer.material.color.a + frameTime*0.75f);
					if(eLANBEVIALogoRenderer.material.color.a >= 1){
						// timer1 is reset here so the 2 s hold below is measured from full
						// opacity.
						timer1 = 0;
						SetMaterialAlpha(eLANBEVIALogoRenderer, 1);
						SetMaterialAlpha(eLANBEVIANameRenderer, 1);
						loopSubState = UPDATE_STATE;
					}
				}
			} else if(loopSubState == UPDATE_STATE){
				// Holds the logo for 2 s of capped frame time. loopNewState records MAIN_STATE as
				// the target before the fade-out.
				if(timer1 < 2) timer1 += frameTime;
				else if(timer1 >= 2)
				{
					loopSubState = EXIT_STATE;
					loopNewState = MAIN_STATE;
				}
			} else if(loopSubState == EXIT_STATE){
				// Fades out at the same 0.75 per second. The exit checks below run only once the
				// logo alpha is at or below 0, and this decrement keeps running every frame while
				// the sign-in decision is pending.
				SetMaterialAlpha(eLANBEVIALogoRenderer, eLANBEVIALogoRenderer.material.color.a - frameTime*0.75f);
				SetMaterialAlpha(eLANBEVIANameRenderer, eLANBEVIANameRenderer.material.color.a - frameTime*0.75f);
				
				if(eLANBEVIALogoRenderer.material.color.a <= 0){
					// needExitSplash stays false unless the platform rules below allow leaving.
					// When isAppLicensed is false, the splash is never left on any platform.
					bool needExitSplash = false;
					
					// iOS, desktop and the isSamsungAndroidMarket Android build leave as soon as
					// the app is licensed.
					if(devicePlatform == PLATFORM_IOS
						|| devicePlatform == PLATFORM_DESKTOP
						|| (devicePlatform == PLATFORM_ANDROID && isSamsungAndroidMarket))
					{
						if(isAppLicensed) needExitSplash = true;
					} else if(devicePlatform == PLATFORM_ANDROID && !isSamsungAndroidMarket) {
						if(isAppLicensed){
							// Android builds other than the isSamsungAndroidMarket one ask the
							// player to sign in. The sign-in panel is the parent of the close
							// button's collider, and it is turned on only when nobody is signed
							// in.
							bool pgPlayerOn = SocialGaming.IsPlayerAuthenticated();
							
							if(!pgPlayerOn && !buttonGPlusCloseCollider.transform.parent.gameObject.activeSelf)
							{
								buttonGPlusCloseCollider.transform.parent.gameObject.SetActive(true);
							}
							
							// Tapping sign-in starts authentication and leaves without waiting for
							// the result. Close, Escape (Unity's Android back key) or an already
							// signed-in player also leave.
							if(pleaseUpdateButtonGPlusSignIn && !pgPlayerOn){
								needExitSplash = true;
								buttonGPlusCloseCollider.transform.parent.gameObject.SetActive(false);
								SocialGaming.AuthenticatePlayer();
								loopSubState = EXIT_STATE;
								loopNewState = MAIN_STATE;
							} else if(pleaseUpdateButtonGPlusClose || Input.GetKeyDown(KeyCode.Escape) || pgPlayerOn) {
								needExitSplash = true;
								buttonGPlusCloseCollider.transform.parent.gameObject.SetActive(false);
								loopSubState = EXIT_STATE;
								loopNewState = MAIN_STATE;
							}
						}
					}
					
					// Leaving the splash destroys the logo objects and the sign-in panel, so this
					// scene cannot run the splash again. It also sets the black background to full
					// alpha, which MAIN_STATE's ENTER_STATE needs in order to run its first-entry
					// setup.
					if(needExitSplash){
						//Clearing
						timer1 = 0;
						SetMaterialAlpha(bgBlackRenderer, 1);
						Destroy(eLANBEVIALogoRenderer.gameObject);
						Destroy(eLANBEVIANameRenderer.gameObject);
						Destroy(buttonGPlusCloseCollider.transform.parent.gameObject);
						AudioManager.PlaySoundFX(AudioManager.UI_SHOW_TITLE);
						
						// Switches straight to MAIN_STATE in ENTER_STATE with SPLASH_STATE as the
						// previous state; the usual EXIT_STATE wait is not used for this switch.
						CleanUp();
						loopMainState = MAIN_STATE;
						loopSubState = ENTER_STATE;
						loopPrevState = SPLASH_STATE;
						loopNewState = NONE;
					}  //End if pleaseUpdateButtonGPlusClose
				}  //End if eLANBEVIALogoRenderer.material.color.a
			}  //End if loopMainState == SPLASH_STATE
		} else if(loopMainState == MAIN_STATE){
			//Init
			if(loopSubState == ENTER_STATE){
				//Init Cofiguration
				if(bgBlackRenderer.material.color.a == 1){
					// This runs only after pause or game over, the paths that swapped the in-game
					// assets out. It restores normal screen sleep on mobile, shows the menu
					// banner, hides the loading text and restarts the menu music. The alpha == 1
					// test limits this block to the first frame, because the fade below lowers
					// alpha right away.
					if(loopPrevState == PAUSE_STATE || loopPrevState == GAMEOVER_STATE){
						if(devicePlatform == PLATFORM_IOS || devicePlatform == PLATFORM_ANDROID) Screen.sleepTimeout = SleepTimeout.SystemSetting;
						if(!adsRemoved) StartCoroutine(ShowBannerAd(false,0));
						textLoading.gameObject.SetActive(false);
						textLoading.renderer.enabled = false;
						AudioManager.PlayMusic(AudioManager.MENU_MUSIC);
					}
					
					// After splash, pause or game over, the menu UI is activated and faded in at
					// once, while the black layer fades away over the menu.
					ActivateUI();
					mainScreenTransitionScript.Init(ScreenTransition.START_FADE_IN,4,1);
				}
				
				// Resets the title pulse so that its sine starts at the base scale of 13 by 6.5.
				angleRot1 = 0;
				eGameTitleTransform.localScale = new Vector3(13,6.5f,6.5f);
				// Fades the black layer out at 1 alpha per second. Coming from full black, the
				// menu reaches UPDATE_STATE after about 1 s, roughly 60 frames at 60 fps.
				SetMaterialAlpha(bgBlackRenderer, bgBlackRenderer.material.color.a - frameTime);
				
				if(bgBlackRenderer.material.color.a <= 0){
					SetMaterialAlpha(bgBlackRenderer, 0);
					
					// From credits or stage, the black layer is normally already clear, so the
					// alpha == 1 block above is skipped. The UI is activated here instead, on the
					// first frame the alpha is at or below 0.
					if(loopPrevState == CREDITS_STATE || loopPrevState == STAGE_STATE)
					{
						ActivateUI();
						mainScreenTransitionScript.Init(ScreenTransition.START_FADE_IN,4,1);
					}
					
					// Extra interstitials are attempted only with ads not removed and a network
					// connection. The isSamsungAndroidMarket build shows them only when
					// samsungExtraAds is set.
					if(!adsRemoved && Application.internetReachability != NetworkReachability.NotReachable)
					{
						if((!isSamsungAndroidMarket || samsungExtraAds)) ShowExtraInterstitialAd(APPFLOOD,INTERSTITIAL_MENU_FREQUENCY);
					}

					//Ask for review on Google Play
					if(devicePlatform == PLATFORM_ANDROID && Application.internetReachability != NetworkReachability.NotReachable && interstitialShowInterval != 1)
					{
						if(!isSamsungAndroidMarket) EtceteraAndroid.askForReview(2,0,1,"Rate Caveman Dino Rush","Support this game and rate it on Google Play! Thank You!",false);
					} //End if Application.internetReachability

					// Every return to the menu drops any pending more-apps request and, on
					// Android, caches the more-apps content again.
					if(requestMoreApps) requestMoreApps = false;
					if(devicePlatform == PLATFORM_ANDROID) 
					{
						if(!isSamsungAndroidMarket || samsungExtraAds) ChartBoostAndroid.cacheMoreApps();
					}


					// Re-checks the Google Play Games connection on each menu entry. The social
					// button texture below is chosen from SocialGaming.state every frame.
					if(devicePlatform == PLATFORM_ANDROID && !isSamsungAndroidMarket) SocialGaming.CheckConnectionToGooglePlus();
					
					loopSubState = UPDATE_STATE;
				}  //End if bgBlackRenderer.material.color.a
			} else if(loopSubState == UPDATE_STATE){
				//Functions for "Start Game" button
				if(needFxState == 0){						
					// needFxState 0 fades the start button down at 4 per second to 0; state 1
					// raises it at 2 per second to 1.5. From 1.5 that is 0.375 s down and 0.75 s
					// up, a 1.125 s cycle. Alpha above 1 is kept, not clamped.
					SetMaterialAlpha(buttonStartRenderer, buttonStartRenderer.material.color.a - frameTime*4);
					
					if(buttonStartRenderer.material.color.a <= 0){
						SetMaterialAlpha(buttonStartRenderer, 0);
						needFxState = 1;
					}
				} else if(needFxState == 1){						
					SetMaterialAlpha(buttonStartRenderer, buttonStartRenderer.material.color.a + frameTime*2);
					
					if(buttonStartRenderer.material.color.a >= 1.5f){
						SetMaterialAlpha(buttonStartRenderer, 1.5f);
						needFxState = 0;
					}
				}

				// The title breathes by adding sin(angle*4)*0.2 to its x and y scale. The period
				// is 2π/4, about 1.57 s, swinging between 12.8 and 13.2 wide and 6.3 and 6.7 tall.
				angleRot1 += frameTime;
				scaleValue = Mathf.Sin(angleRot1*4)*0.2f;
				eGameTitleTransform.localScale = new Vector3(13,6.5f,6.5f)+new Vector3(scaleValue,scaleValue,0);
				
				if(devicePlatform == PLATFORM_ANDROID && !isSamsungAndroidMarket)
				{
					// When connected, the controller texture is used. When not connected, or when
					// gplayControllerTex is null, the sign-in texture is used if it exists.
					if(SocialGaming.state == SocialGaming.CONNECTED && gplayControllerTex != null) buttonSocialGamingRenderer.material.mainTexture = gplayControllerTex;
					else if(gplaySignInTex != null) buttonSocialGamingRenderer.material.mainTexture = gplaySignInTex;
				}
				
				// Transition code from Main Screen to Stage Screen
				if(pleaseUpdateButtonStart && mainScreenTransitionScript.state == ScreenTransition.NONE){
					// Start fixes its alpha at 1, which ends the pulse on a visible value. It then
					// begins the fade-out and waits in EXIT_STATE for its button to be RELEASED
					// again.
					buttonStartScript.Init(1);
					SetMaterialAlpha(buttonStartRenderer, 1);
					mainScreenTransitionScript.Init(ScreenTransition.START_FADE_OUT,2.5f,0);
					
					loopSubState = EXIT_STATE;
					loopNewState = STAGE_STATE;
				} else if(pleaseUpdateButtonMoreGames && mainScreenTransitionScript.state == ScreenTransition.NONE) {
					buttonMoreGamesScript.Init(0);
					// requestMoreApps is raised first. On Android it is cleared only when cached
					// content is actually shown; if nothing is cached yet, the call only starts
					// caching and the flag stays up until the next menu entry.
					if(requestMoreApps == false) requestMoreApps = true;
					
					if(devicePlatform == PLATFORM_ANDROID)
					{
						if(!isSamsungAndroidMarket)
						{
							if(!ChartBoostAndroid.hasCachedMoreApps()) ChartBoostAndroid.cacheMoreApps();
							else
							{
								requestMoreApps = false;
								ChartBoostAndroid.showMoreApps();
								ChartBoostAndroid.cacheMoreApps();
							}
						}
						else
						{
							if(!samsungExtraAds) AndroidStoreFacade.OpenAndroidStore("samsungapps://SellerDetail/YOUR_SAMSUNG_SELLER_ID");
							else
							{
								if(!ChartBoostAndroid.hasCachedMoreApps()) ChartBoostAndroid.cacheMoreApps();
								else
								{
									requestMoreApps = false;
									ChartBoostAndroid.showMoreApps();
									ChartBoostAndroid.cacheMoreApps();
								}
							}
						}
					}  //End if devicePlatform
				} else if(pleaseUpdateButtonSocialGaming && mainScreenTransitionScript.state == ScreenTransition.NONE) {
					// Android opens both leaderboards and achievements, iOS only leaderboards, and
					// desktop only plays the button press.
					buttonSocialGamingScript.Init(0);
					
					if(devicePlatform == PLATFORM_ANDROID)
					{
						SocialGaming.ShowLeaderboards();
						SocialGaming.ShowAchievements();
					}else if(devicePlatform == PLATFORM_IOS){
						SocialGaming.ShowLeaderboards();
					}  //End if devicePlatform
				} else if(pleaseUpdateButtonCredits && mainScreenTransitionScript.state == ScreenTransition.NONE) {
					buttonCreditsScript.Init(0);
					mainScreenTransitionScript.Init(ScreenTransition.START_FADE_OUT,2.5f,0);
					
					loopSubState = EXIT_STATE;
					loopNewState = CREDITS_STATE;
				} else if(pleaseUpdateButtonQuit || (Input.GetKeyDown(KeyCode.Escape) && mainScreenTransitionScript.state == ScreenTransition.NONE)){
					buttonQuitScript.Init(0);
					
					// On Android with ads on and a network connection, the build that is not
					// isSamsungAndroidMarket shows an AppBrain interstitial. In every other
					// Android case a quit confirmation alert appears. Desktop quits at once, and
					// iOS only plays the button press.
					if(devicePlatform == PLATFORM_ANDROID)
					{
						if(!adsRemoved && Application.internetReachability != NetworkReachability.NotReachable)
						{
							if(!isSamsungAndroidMarket) AppLift.AppBrain.GetAds().ShowInterstitial(true);
							else EtceteraAndroid.showAlert("Quit Game", "Do you really want to quit?", "Quit", "Cancel");
						} else EtceteraAndroid.showAlert("Quit Game", "Do you really want to quit?", "Quit", "Cancel");
					}
					else if(devicePlatform == PLATFORM_DESKTOP) Application.Quit();
				} //End if pleaseUpdateButtonListeners
			} else if(loopSubState == EXIT_STATE){
				// Each exit waits until the button that started it is RELEASED again, so the press
				// animation finishes; the fade-out started earlier runs at the same time.
				if(loopNewState == STAGE_STATE && buttonStartScript.state == ButtonStandardHandler.RELEASED)
				{
					loopMainState = STAGE_STATE;
					loopSubState = ENTER_STATE;
					loopPrevState = MAIN_STATE;
					loopNewState = NONE;
				} else if(loopNewState == CREDITS_STATE && buttonCreditsScript.state == ButtonStandardHandler.RELEASED)
				{
					loopMainState = CREDITS_STATE;
					loopSubState = ENTER_STATE;
					loopPrevState = MAIN_STATE;
					loopNewState = NONE;
				}
			}  //End if loopMainState == MAIN_STATE
		} else if(loopMainState == CREDITS_STATE){
			//Init
			if(loopSubState == ENTER_STATE){
				// Credits setup takes a single frame: activate the UI, start the fade-in and move
				// on to UPDATE_STATE.
				ActivateUI();
				creditsScreenTransitionScript.Init(ScreenTransition.START_FADE_IN,4,1);
				angleRot1 = 0;
				loopSubState = UPDATE_STATE;
			} else if(loopSubState == UPDATE_STATE){
				//Arrow scale animation
				if(creditsScreenTransitionScript.state == ScreenTransition.NONE)
				{
					// The special-thanks text pulses ±0.05 at sin(angle*6), about 1.05 s per
					// cycle, and only once the fade-in has finished.
					angleRot1 += frameTime;
					scaleValue = Mathf.Sin(angleRot1*6)*0.05f;
					textSpecialThanks.transform.localScale = new Vector3(1,1,1)+new Vector3(scaleValue,scaleValue,0);
				}
				
				if((pleaseUpdateButtonBack01 || Input.GetKeyDown(KeyCode.Escape))){
					// Back or Escape is ignored while the credits transition is still running. The
					// return leaves Update for this frame, and the key can be pressed again once
					// the transition is idle.
					if(creditsScreenTransitionScript.state != ScreenTransition.NONE) return;
					else
					{
						buttonBack01Script.Init(0);
						creditsScreenTransitionScript.Init(ScreenTransition.START_FADE_OUT,2.5f,0);
						
						loopSubState = EXIT_STATE;
						loopNewState = MAIN_STATE;
					}
				} else if(pleaseUpdateButtonHowToOn && creditsScreenTransitionScript.state == ScreenTransition.NONE){
					buttonHowToOnScript.Init(0);
					
					// Toggling how-to rewrites every entry of howToTextsNeededList and its
					// PlayerPrefs key "howTo<i>-show": 2 for all when switching off, 0 for all
					// when switching on. With three entries, for example, howTo0-show through
					// howTo2-show are written. The "off" marker object is shown while the feature
					// is disabled.
					if(enableHowToPlay == 1){
						enableHowToPlay = 0;
						buttonHowToOffRenderer.gameObject.SetActive(true);
						
						for(int i = 0; i < howToTextsNeededList.Length; i++){
							howToTextsNeededList[i] = 2;
							PlayerPrefs.SetInt("howTo"+i+"-show",howToTextsNeededList[i]);
						}
					} else {
						enableHowToPlay = 1;
						buttonHowToOffRenderer.gameObject.SetActive(false);
						
						for(int i = 0; i < howToTextsNeededList.Length; i++){
							howToTextsNeededList[i] = 0;
							PlayerPrefs.SetInt("howTo"+i+"-show",howToTextsNeededList[i]);
						}
					}
					
					// The setting is saved to PlayerPrefs as 0 or 1 right away. Music and sound
					// below use the same save-on-toggle pattern.
					PlayerPrefs.SetInt("howToOn",enableHowToPlay);
				} else if(pleaseUpdateButtonMusicOn && creditsScreenTransitionScript.state == ScreenTransition.NONE){
					buttonMusicOnScript.Init(0);
					
					// Turning music off stops it immediately, and turning it on restarts the menu
					// track. Sound only stores its flag here.
					if(enableMusic == 1){
						enableMusic = 0;
						buttonMusicOffRenderer.gameObject.SetActive(true);
						AudioManager.StopMusic();
					} else {
						enableMusic = 1;
						buttonMusicOffRenderer.gameObject.SetActive(false);
						AudioManager.PlayMusic(AudioManager.MENU_MUSIC);
					}
					
					PlayerPrefs.SetInt("musicOn",enableMusic);
				} else if(pleaseUpdateButtonSoundOn && creditsScreenTransitionScript.state == ScreenTransition.NONE){
					buttonSoundOnScript.Init(0);
					
					if(enableSound == 1){
						enableSound = 0;
						buttonSoundOffRenderer.gameObject.SetActive(true);
					} else {
						enableSound = 1;
						buttonSoundOffRenderer.gameObject.SetActive(false);
					}
					
					PlayerPrefs.SetInt("soundOn",enableSound);
				} else if(pleaseUpdateButtonClearData && creditsScreenTransitionScript.state == ScreenTransition.NONE){
					buttonClearDataScript.Init(0);
					
					// Android asks for confirmation with an alert, iOS only plays the button
					// press, and desktop clears the user data immediately with no confirmation.
					if(devicePlatform == PLATFORM_ANDROID) EtceteraAndroid.showAlert("Clear Data", "Do you really want to clear all the game's data?", "Clear", "No");
					else if(devicePlatform == PLATFORM_IOS) return;
					else if(devicePlatform == PLATFORM_DESKTOP) ClearUserData();
				} //End if pleaseUpdateButtonListeners
			} else if(loopSubState == EXIT_STATE){
				// Credits always returns to MAIN_STATE, so only the back button's release is
				// awaited.
				if(buttonBack01Script.state == ButtonStandardHandler.RELEASED){
					loopMainState = MAIN_STATE;
					loopSubState = ENTER_STATE;
					loopPrevState = CREDITS_STATE;
					loopNewState = NONE;
				}
			}  //End if creditsScreenTransitionScript.state
		} else if(loopMainState == STAGE_STATE){
			//Init
			if(loopSubState == ENTER_STATE){
				// UpdateStagesUI refreshes the stage screen before it fades in. The remove-ads
				// button is reset to its default scale so its pulse starts from there.
				ActivateUI();
				UpdateStagesUI();
				stagesScreenTransitionScript.Init(ScreenTransition.START_FADE_IN,4,1);
				angleRot1 = 0;
				
				//Set Rem Ads initial button size
				buttonRemoveAdsTransform.localScale = defaultRemoveAdsButtonScale;
				
				loopSubState = UPDATE_STATE;
			} else if(loopSubState == UPDATE_STATE){
				//Size animation for "Rem Ads" button
				angleRot1 += frameTime;
				// The remove-ads button pulses with an amplitude of 0.3 times
				// BALOON_BTN_MAX_SCALE, added to its default scale on x and y, at 6 rad/s, about
				// 1.05 s per cycle.
				scaleValue = Mathf.Sin(angleRot1*6)*(BALOON_BTN_MAX_SCALE*0.3f);
				buttonRemoveAdsTransform.localScale = defaultRemoveAdsButtonScale+new Vector3(scaleValue,scaleValue,0);

				//Update Coins if any has been changed
				UpdateCoinsEarned();
				
				//Stages Screen Transition code------------------------
				if(pleaseUpdateButtonBack02 || Input.GetKeyDown(KeyCode.Escape)){
					if(stagesScreenTransitionScript.state != ScreenTransition.NONE) return;
					else
					{
						// Back or Escape fades the stage screen out and returns to the menu once
						// the back button is released.
						buttonBack02Script.Init(0);
						stagesScreenTransitionScript.Init(ScreenTransition.START_FADE_OUT,2.5f,0);
						
						loopSubState = EXIT_STATE;
						loopNewState = MAIN_STATE;
					}
				} else if(pleaseUpdateButtonRemoveAds && stagesScreenTransitionScript.state == ScreenTransition.NONE){
					// Remove-ads reacts only while ads are still on. On Android, the alert offers
					// removal once availableCoins reaches REMOVE_ADS_COST and otherwise states the
					// cost. Desktop unlocks directly after the same coin check, and iOS only plays
					// the button press.
					if(!adsRemoved){
						buttonRemoveAdsScript.Init(0);
						if(devicePlatform == PLATFORM_ANDROID) {
							if(availableCoins >= REMOVE_ADS_COST) EtceteraAndroid.showAlert("Remove All Ads!", "You can now remove all Ads from the game!", "Remove Now!", "Cancel");
							else EtceteraAndroid.showAlert("Remove All Ads?", "Earn "+REMOVE_ADS_COST+" coins to remove all Ads from the game.", "Ok");
						} else if(devicePlatform == PLATFORM_IOS) return;
						else if(devicePlatform == PLATFORM_DESKTOP) {
							if(availableCoins >= REMOVE_ADS_COST) UnlockItem(REMOVE_ADS_REQUEST,true);
						}
					}
				} else if(pleaseUpdateButtonRunBeginner && stagesScreenTransitionScript.state == ScreenTransition.NONE){
					buttonRunBeginnerScript.Init(0);
					// Beginner mode starts without fading the stage screen out. The EXIT_STATE
					// below fades the black layer in instead, so both run buttons lead to the same
					// loading path.
					StageHandler.stageMode = StageHandler.BEGINNER_MODE;
					
					loopSubState = EXIT_STATE;
					loopNewState = PLAY_STATE;
				} else if(pleaseUpdateButtonRunAdvanced && stagesScreenTransitionScript.state == ScreenTransition.NONE){
					buttonRunAdvancedScript.Init(0);
					
					//Execute this only if we have corresponding mission(s) completed
					if((missionsGlobalStatus[0]+missionsGlobalStatus[1]+missionsGlobalStatus[2]+missionsGlobalStatus[3]+missionsGlobalStatus[4]) == 5)
					{
						StageHandler.stageMode = StageHandler.ADVANCED_MODE;
						
						loopSubState = EXIT_STATE;
						loopNewState = PLAY_STATE;
					} else {
						if(devicePlatform == PLATFORM_ANDROID)
						{
							EtceteraAndroid.showAlert("Advanced Mode", "Complete at least 5 missions in Beginner Mode to unlock!", "Ok");
						}
					}  //End if
				} else if(pleaseUpdateButtonShop01 && stagesScreenTransitionScript.state == ScreenTransition.NONE){
					buttonShopScript.Init(0);
					stagesScreenTransitionScript.Init(ScreenTransition.START_FADE_OUT,2.5f,0);

					loopSubState = EXIT_STATE;
					loopNewState = SHOP_ITEMS_STATE;
				} else if(pleaseUpdateButtonFreeCoins && stagesScreenTransitionScript.state == ScreenTransition.NONE){
					buttonFreeCoinsScript.Init(0);
					// The free-coins button opens an AdColony V4VC offer and leaves the screen as
					// it is.
					AdColony.OfferV4VC(false);
				} //End if pleaseUpdateButtonListeners---------
			} else if(loopSubState == EXIT_STATE){
				// The back and shop paths each wait for their own button's release. The play path
				// waits for both run buttons, because either one may have started it.
				if(loopNewState == MAIN_STATE && buttonBack02Script.state == ButtonStandardHandler.RELEASED)
				{
					loopMainState = MAIN_STATE;
					loopSubState = ENTER_STATE;
					loopPrevState = STAGE_STATE;
					loopNewState = NONE;
				} else if(loopNewState == SHOP_ITEMS_STATE && buttonShopScript.state == ButtonStandardHandler.RELEASED)
				{
					loopMainState = SHOP_ITEMS_STATE;
					loopSubState = ENTER_STATE;
					loopPrevState = STAGE_STATE;
					loopNewState = NONE;
				} else if(loopNewState == PLAY_STATE && buttonRunBeginnerScript.state == ButtonStandardHandler.RELEASED && buttonRunAdvancedScript.state == ButtonStandardHandler.RELEASED)
				{
					// An alpha of exactly 0 marks the first exit frame. That frame stops the
					// music, shows the loading text and hides the coin counter. The black layer
					// then rises at 1 per second, so loading starts about 1 s after the tap.
					if(bgBlackRenderer.material.color.a == 0)
					{
						AudioManager.StopMusic();
						textLoading.gameObject.SetActive(true);
						textLoading.renderer.enabled = true;
						eCoin01Renderer.gameObject.SetActive(false);
						textCoinsAvailable01.gameObject.SetActive(false);
					}
					
					SetMaterialAlpha(bgBlackRenderer, bgBlackRenderer.material.color.a + frameTime);
					
					if(bgBlackRenderer.material.color.a >= 1){
						SetMaterialAlpha(bgBlackRenderer, 1);
						// The asset swap happens only at full black, while nothing is visible.
						// Play is then entered with STAGE_STATE as the previous state, which is
						// what starts the in-game music.
						UnloadMenuAssets();
						CleanUp();
						LoadInGameAssets();

						//Start Interstitial ADS counter
						if(devicePlatform == PLATFORM_IOS || devicePlatform == PLATFORM_ANDROID)
						{
							// On mobile, each run resets the interstitial interval to 0 and stops
							// the interstitial timer at -1.
							interstitialShowInterval = 0;
							
							//Time will start again when we enter the Menu screen...
							interstitialTimer = -1;
						}

						if(!adsRemoved) StartCoroutine(ShowBannerAd(true,0));
						
						//Another way to reset some leash in case of this class gets initialized before some of these classes
						if(devicePlatform == PLATFORM_ANDROID && !isSamsungAndroidMarket) SocialGaming.CheckConnectionToGooglePlus();
						
						loopMainState = PLAY_STATE;
						loopSubState = ENTER_STATE;
						loopPrevState = STAGE_STATE;
						loopNewState = NONE;
					}  //End if bgBlackRenderer.material.color.a
				}  //End if loopMainState == STAGE_STATE
			} //End if loopSubState == ENTER_STATE
		} else if(loopMainState == SHOP_ITEMS_STATE){
			//Init
			if(loopSubState == ENTER_STATE){
				// UpdateShopUI refreshes the item screen before it fades in, and the buy-coins
				// pulse restarts from its default scale.
				ActivateUI();
				UpdateShopUI();
				shopItemsScreenTransitionScript.Init(ScreenTransition.START_FADE_IN,4,1);
				angleRot1 = 0;
				
				//Rem Ads button initial scale
				buttonBuyCoinsTransform.localScale = defaultBuyCoinsButtonScale;
				
				loopSubState = UPDATE_STATE;
			} else if(loopSubState == UPDATE_STATE){
				//Size animation for "Buy Coins" button
				angleRot1 += frameTime;
				// The buy-coins button pulses with 0.25 times BALOON_BTN_MAX_SCALE, a little less
				// than the remove-ads pulse, at the same 6 rad/s.
				scaleValue = Mathf.Sin(angleRot1*6)*(BALOON_BTN_MAX_SCALE*0.25f);
				buttonBuyCoinsTransform.localScale = defaultBuyCoinsButtonScale+new Vector3(scaleValue,scaleValue,0);
				
				//Update Coins if any has been changed
				UpdateCoinsEarned();
				
				//Shop Items Screen Transition code--------------------
				if(pleaseUpdateButtonBack03 || Input.GetKeyDown(KeyCode.Escape)){
					// Back goes to the stage screen, or to game over when the shop was opened from
					// there (isInGameShopping).
					if(shopItemsScreenTransitionScript.state != ScreenTransition.NONE) return;
					else
					{
						buttonBack03Script.Init(0);
						shopItemsScreenTransitionScript.Init(ScreenTransition.START_FADE_OUT,2.5f,0);
						
						loopSubState = EXIT_STATE;
						
						if(!isInGameShopping) loopNewState = STAGE_STATE;
						else loopNewState = GAMEOVER_STATE;
					}
				} else if(pleaseUpdateButtonItemPurchase01 && shopItemsScreenTransitionScript.state == ScreenTransition.NONE){
					// Each level-based upgrade is capped at MAX_POW_LEVEL. At the cap, a tap does
					// nothing, not even the button animation. The price grows with the current
					// level: a unit cost of 100 at level 3 needs 300 coins.
					if(coinsLevel < MAX_POW_LEVEL)
					{
						buttonItemPurchase01Script.Init(0);
						
						if(availableCoins >= COINS_LVL_UP_COST*coinsLevel){
							// On mobile the price is spent through TapjoyPlugin.SpendTapPoints and
							// then UnlockItem applies the upgrade. On desktop only UnlockItem is
							// called.
							if(devicePlatform == PLATFORM_ANDROID || devicePlatform == PLATFORM_IOS)
							{
								TapjoyPlugin.SpendTapPoints(COINS_LVL_UP_COST*coinsLevel);
								UnlockItem(COINS_LVL_UP_REQUEST,true);
							}
							else if(devicePlatform == PLATFORM_DESKTOP) UnlockItem(COINS_LVL_UP_REQUEST,true);					
						} else {
							if(devicePlatform == PLATFORM_ANDROID) {
								// When the player is short of coins, the alert on the
								// non-isSamsungAndroidMarket build adds a second "Get Coins!"
								// button, while the isSamsungAndroidMarket build shows only Ok.
								// iOS returns with no message.
								if(!isSamsungAndroidMarket) EtceteraAndroid.showAlert("Need more Coins?", "Earn "+COINS_LVL_UP_COST*coinsLevel+" coins to upgrade.", "Ok","Get Coins!");
								else EtceteraAndroid.showAlert("Not enough Coins", "Earn "+COINS_LVL_UP_COST*coinsLevel+" coins to upgrade.", "Ok");
							}
							else if(devicePlatform == PLATFORM_IOS) return;
						}
					}
				} else if(pleaseUpdateButtonItemPurchase02 && shopItemsScreenTransitionScript.state == ScreenTransition.NONE){
					// Same pattern for the stars frequency upgrade, priced at STARS_FREQ_UP_COST
					// times starsFrequencyLevel.
					if(starsFrequencyLevel < MAX_POW_LEVEL)
					{
						buttonItemPurchase02Script.Init(0);
						
						if(availableCoins >= STARS_FREQ_UP_COST*starsFrequencyLevel){
							if(devicePlatform == PLATFORM_ANDROID || devicePlatform == PLATFORM_IOS)
							{
								TapjoyPlugin.SpendTapPoints(STARS_FREQ_UP_COST*starsFrequencyLevel);
								UnlockItem(STARS_FREQ_UP_REQUEST,true);
							}
							else if(devicePlatform == PLATFORM_DESKTOP) UnlockItem(STARS_FREQ_UP_REQUEST,true);
						} else {
							if(devicePlatform == PLATFORM_ANDROID) {
								if(!isSamsungAndroidMarket) EtceteraAndroid.showAlert("Need more Coins?", "Earn "+STARS_FREQ_UP_COST*starsFrequencyLevel+" coins to upgrade.", "Ok","Get Coins!");
								else EtceteraAndroid.showAlert("Not enough Coins", "Earn "+STARS_FREQ_UP_COST*starsFrequencyLevel+" coins to upgrade.", "Ok");
							}
							else if(devicePlatform == PLATFORM_IOS) return;
						}
					}
				} else if(pleaseUpdateButtonItemPurchase03 && shopItemsScreenTransitionScript.state == ScreenTransition.NONE){
					// Same pattern for magnet duration, priced at MAGNET_DURATION_UP_COST times
					// magnetDurationLevel.
					if(magnetDurationLevel < MAX_POW_LEVEL)
					{
						buttonItemPurchase03Script.Init(0);
						
						if(availableCoins >= MAGNET_DURATION_UP_COST*magnetDurationLevel){
							if(devicePlatform == PLATFORM_ANDROID || devicePlatform == PLATFORM_IOS)
							{
								TapjoyPlugin.SpendTapPoints(MAGNET_DURATION_UP_COST*magnetDurationLevel);
								UnlockItem(MAGNET_DURATION_UP_REQUEST,true);
							}
							else if(devicePlatform == PLATFORM_DESKTOP) UnlockItem(MAGNET_DURATION_UP_REQUEST,true);
						} else {
							if(devicePlatform == PLATFORM_ANDROID) {
								if(!isSamsungAndroidMarket) EtceteraAndroid.showAlert("Need more Coins?", "Earn "+MAGNET_DURATION_UP_COST*magnetDurationLevel+" coins to upgrade.", "Ok","Get Coins!");
								else EtceteraAndroid.showAlert("Not enough Coins", "Earn "+MAGNET_DURATION_UP_COST*magnetDurationLevel+" coins to upgrade.", "Ok");
							}
							else if(devicePlatform == PLATFORM_IOS) return;
						}
					}
				} else if(pleaseUpdateButtonItemPurchase04 && shopItemsScreenTransitionScript.state == ScreenTransition.NONE){
					// Same pattern for invincibility duration. This level also sets the dinosaur
					// odds and the "Lv." label in play.
					if(invincibilityDurationLevel < MAX_POW_LEVEL)
					{
						buttonItemPurchase04Script.Init(0);
						
						if(availableCoins >= INVINCIBILITY_DURATION_UP_COST*invincibilityDurationLevel){
							if(devicePlatform == PLATFORM_ANDROID || devicePlatform == PLATFORM_IOS)
							{
								TapjoyPlugin.SpendTapPoints(INVINCIBILITY_DURATION_UP_COST*invincibilityDurationLevel);
								UnlockItem(INVINCIBILITY_DURATION_UP_REQUEST,true);
							}
							else if(devicePlatform == PLATFORM_DESKTOP) UnlockItem(INVINCIBILITY_DURATION_UP_REQUEST,true);
						} else {
							if(devicePlatform == PLATFORM_ANDROID) {
								if(!isSamsungAndroidMarket) EtceteraAndroid.showAlert("Need more Coins?", "Earn "+INVINCIBILITY_DURATION_UP_COST*invincibilityDurationLevel+" coins to upgrade.", "Ok","Get Coins!");
								else EtceteraAndroid.showAlert("Not enough Coins", "Earn "+INVINCIBILITY_DURATION_UP_COST*invincibilityDurationLevel+" coins to upgrade.", "Ok");
							}
							else if(devicePlatform == PLATFORM_IOS) return;
						}
					}
				} else if(pleaseUpdateButtonItemPurchase05 && shopItemsScreenTransitionScript.state == ScreenTransition.NONE){
					// Lives and megabombs are consumables. They can be bought only while fewer
					// than 9 are owned, and they cost a flat LIFE_UP_COST or MEGABOMB_UP_COST, not
					// a multiple of a level.
					if(lifeCount < 9)
					{
						buttonItemPurchase05Script.Init(0);
						
						if(availableCoins >= LIFE_UP_COST){
							if(devicePlatform == PLATFORM_ANDROID || devicePlatform == PLATFORM_IOS)
							{
								// For these two consumables UnlockItem is called first and the
								// same amount is spent afterwards.
								UnlockItem(LIFE_UP_REQUEST,true);
								TapjoyPlugin.SpendTapPoints(LIFE_UP_COST);
							} else if(devicePlatform == PLATFORM_DESKTOP) UnlockItem(LIFE_UP_REQUEST,true);
						} else {
							if(devicePlatform == PLATFORM_ANDROID) {
								if(!isSamsungAndroidMarket) EtceteraAndroid.showAlert("Need more Coins?", "Earn "+LIFE_UP_COST+" coins to upgrade.", "Ok","Get Coins!");
								else EtceteraAndroid.showAlert("Not enough Coins", "Earn "+LIFE_UP_COST+" coins to upgrade.", "Ok");
							}
							else if(devicePlatform == PLATFORM_IOS) return;
						}
					}
				} else if(pleaseUpdateButtonItemPurchase06 && shopItemsScreenTransitionScript.state == ScreenTransition.NONE){
					if(megabombCount < 9)
					{
						buttonItemPurchase06Script.Init(0);
						
						if(availableCoins >= MEGABOMB_UP_COST){
							if(devicePlatform == PLATFORM_ANDROID || devicePlatform == PLATFORM_IOS)
							{
								UnlockItem(MEGABOMB_UP_REQUEST,true);
								TapjoyPlugin.SpendTapPoints(MEGABOMB_UP_COST);
							} else if(devicePlatform == PLATFORM_DESKTOP) UnlockItem(MEGABOMB_UP_REQUEST,true);
						} else {
							if(devicePlatform == PLATFORM_ANDROID) {
								if(!isSamsungAndroidMarket) EtceteraAndroid.showAlert("Need more Coins?", "Earn "+MEGABOMB_UP_COST+" coins to upgrade.", "Ok","Get Coins!");
								else EtceteraAndroid.showAlert("Not enough Coins", "Earn "+MEGABOMB_UP_COST+" coins to upgrade.", "Ok");
							}
							else if(devicePlatform == PLATFORM_IOS) return;
						}
					}
				} else if(pleaseUpdateButtonItemPurchase07 && shopItemsScreenTransitionScript.state == ScreenTransition.NONE){
					// Items 07 to 11 use the level-priced upgrade pattern for the axe, boomerang,
					// spear, torch and stone weapons.
					if(wpnAxeLevel < MAX_POW_LEVEL)
					{
						buttonItemPurchase07Script.Init(0);
						
						if(availableCoins >= WPN_AXE_UP_COST*wpnAxeLevel){
							if(devicePlatform == PLATFORM_ANDROID || devicePlatform == PLATFORM_IOS)
							{
								TapjoyPlugin.SpendTapPoints(WPN_AXE_UP_COST*wpnAxeLevel);
								UnlockItem(WPN_AXE_UP_REQUEST,true);
							} else if(devicePlatform == PLATFORM_DESKTOP) UnlockItem(WPN_AXE_UP_REQUEST,true);
						} else {
							if(devicePlatform == PLATFORM_ANDROID) {
								if(!isSamsungAndroidMarket) EtceteraAndroid.showAlert("Need more Coins?", "Earn "+WPN_AXE_UP_COST*wpnAxeLevel+" coins to upgrade.", "Ok","Get Coins!");
								else EtceteraAndroid.showAlert("Not enough Coins", "Earn "+WPN_AXE_UP_COST*wpnAxeLevel+" coins to upgrade.", "Ok");
							}
							else if(devicePlatform == PLATFORM_IOS) return;
						}
					}
				} else if(pleaseUpdateButtonItemPurchase08 && shopItemsScreenTransitionScript.state == ScreenTransition.NONE){
					if(wpnBoomerangLevel < MAX_POW_LEVEL)
					{
						buttonItemPurchase08Script.Init(0);
						
						if(availableCoins >= WPN_BOOMERANG_UP_COST*wpnBoomerangLevel){
							if(devicePlatform == PLATFORM_ANDROID || devicePlatform == PLATFORM_IOS)
							{
								TapjoyPlugin.SpendTapPoints(WPN_BOOMERANG_UP_COST*wpnBoomerangLevel);
								UnlockItem(WPN_BOOMERANG_UP_REQUEST,true);
							} else if(devicePlatform == PLATFORM_DESKTOP) UnlockItem(WPN_BOOMERANG_UP_REQUEST,true);
						} else {
							if(devicePlatform == PLATFORM_ANDROID) {
								if(!isSamsungAndroidMarket) EtceteraAndroid.showAlert("Need more Coins?", "Earn "+WPN_BOOMERANG_UP_COST*wpnBoomerangLevel+" coins to upgrade.", "Ok","Get Coins!");
								else EtceteraAndroid.showAlert("Not enough Coins", "Earn "+WPN_BOOMERANG_UP_COST*wpnBoomerangLevel+" coins to upgrade.", "Ok");
							}
							else if(devicePlatform == PLATFORM_IOS) return;
						}
					}
				} else if(pleaseUpdateButtonItemPurchase09 && shopItemsScreenTransitionScript.state == ScreenTransition.NONE){
					if(wpnSpearLevel < MAX_POW_LEVEL)
					{
						buttonItemPurchase09Script.Init(0);
						
						if(availableCoins >= WPN_SPEAR_UP_COST*wpnSpearLevel){
							if(devicePlatform == PLATFORM_ANDROID || devicePlatform == PLATFORM_IOS)
							{
								TapjoyPlugin.SpendTapPoints(WPN_SPEAR_UP_COST*wpnSpearLevel);
								UnlockItem(WPN_SPEAR_UP_REQUEST,true);
							} else if(devicePlatform == PLATFORM_DESKTOP) UnlockItem(WPN_SPEAR_UP_REQUEST,true);
						} else {
							if(devicePlatform == PLATFORM_ANDROID) {
								if(!isSamsungAndroidMarket) EtceteraAndroid.showAlert("Need more Coins?", "Earn "+WPN_SPEAR_UP_COST*wpnSpearLevel+" coins to upgrade.", "Ok","Get Coins!");
								else EtceteraAndroid.showAlert("Not enough Coins", "Earn "+WPN_SPEAR_UP_COST*wpnSpearLevel+" coins to upgrade.", "Ok");
							}
							else if(devicePlatform == PLATFORM_IOS) return;
						}
					}
				} else if(pleaseUpdateButtonItemPurchase10 && shopItemsScreenTransitionScript.state == ScreenTransition.NONE){
					if(wpnTorchLevel < MAX_POW_LEVEL)
					{
						buttonItemPurchase10Script.Init(0);
						
						if(availableCoins >= WPN_TORCH_UP_COST*wpnTorchLevel){
							if(devicePlatform == PLATFORM_ANDROID || devicePlatform == PLATFORM_IOS)
							{
								TapjoyPlugin.SpendTapPoints(WPN_TORCH_UP_COST*wpnTorchLevel);
								UnlockItem(WPN_TORCH_UP_REQUEST,true);
							} else if(devicePlatform == PLATFORM_DESKTOP) UnlockItem(WPN_TORCH_UP_REQUEST,true);
						} else {
							if(devicePlatform == PLATFORM_ANDROID) {
								if(!isSamsungAndroidMarket) EtceteraAndroid.showAlert("Need more Coins?", "Earn "+WPN_TORCH_UP_COST*wpnTorchLevel+" coins to upgrade.", "Ok","Get Coins!");
								else EtceteraAndroid.showAlert("Not enough Coins", "Earn "+WPN_TORCH_UP_COST*wpnTorchLevel+" coins to upgrade.", "Ok");
							}
							else if(devicePlatform == PLATFORM_IOS) return;
						}
					}
				} else if(pleaseUpdateButtonItemPurchase11 && shopItemsScreenTransitionScript.state == ScreenTransition.NONE){
					if(wpnStoneLevel < MAX_POW_LEVEL)
					{
						buttonItemPurchase11Script.Init(0);
						
						if(availableCoins >= WPN_STONE_UP_COST*wpnStoneLevel){
							if(devicePlatform == PLATFORM_ANDROID || devicePlatform == PLATFORM_IOS)
							{
								TapjoyPlugin.SpendTapPoints(WPN_STONE_UP_COST*wpnStoneLevel);
								UnlockItem(WPN_STONE_UP_REQUEST,true);
							} else if(devicePlatform == PLATFORM_DESKTOP) UnlockItem(WPN_STONE_UP_REQUEST,true);
						} else {
							if(devicePlatform == PLATFORM_ANDROID) {
								if(!isSamsungAndroidMarket) EtceteraAndroid.showAlert("Need more Coins?", "Earn "+WPN_STONE_UP_COST*wpnStoneLevel+" coins to upgrade.", "Ok","Get Coins!");
								else EtceteraAndroid.showAlert("Not enough Coins", "Earn "+WPN_STONE_UP_COST*wpnStoneLevel+" coins to upgrade.", "Ok");
							}
							else if(devicePlatform == PLATFORM_IOS) return;
						}
					}
				} else if(pleaseUpdateButtonBuyCoins && shopItemsScreenTransitionScript.state == ScreenTransition.NONE){
					// Opens the coin-pack screen with the usual fade-out. The exit waits for the
					// buy-coins button's release.
					buttonBuyCoinsScript.Init(0);
					shopItemsScreenTransitionScript.Init(ScreenTransition.START_FADE_OUT,2.5f,0);
					
					loopSubState = EXIT_STATE;
					loopNewState = SHOP_COINS_STATE;
				} else if(pleaseUpdateButtonShopExtender && shopItemsScreenTransitionScript.state == ScreenTransition.NONE){
					buttonShopExtenderScript.Init(0);
					
					// The extender flips between two pages: items 1 to 6 with the arrow at 180°
					// and the extra text shown, or items 7 to 11 with the arrow at 0° and the text
					// hidden. Item 1's active state tells which page is currently up.
					if(buttonItemPurchase01Renderer.gameObject.activeSelf){
						buttonShopExtenderScript.transform.localEulerAngles = new Vector3(0,0,0);
						shopExtenderExtraText.SetActive(false);
						buttonItemPurchase01Renderer.gameObject.SetActive(false);
						buttonItemPurchase02Renderer.gameObject.SetActive(false);
						buttonItemPurchase03Renderer.gameObject.SetActive(false);
						buttonItemPurchase04Renderer.gameObject.SetActive(false);
						buttonItemPurchase05Renderer.gameObject.SetActive(false);
						buttonItemPurchase06Renderer.gameObject.SetActive(false);
						buttonItemPurchase07Renderer.gameObject.SetActive(true);
						buttonItemPurchase08Renderer.gameObject.SetActive(true);
						buttonItemPurchase09Renderer.gameObject.SetActive(true);
						buttonItemPurchase10Renderer.gameObject.SetActive(true);
						buttonItemPurchase11Renderer.gameObject.SetActive(true);
					} else {
						buttonShopExtenderScript.transform.localEulerAngles = new Vector3(0,0,180);
						shopExtenderExtraText.SetActive(true);
						buttonItemPurchase01Renderer.gameObject.SetActive(true);
						buttonItemPurchase02Renderer.gameObject.SetActive(true);
						buttonItemPurchase03Renderer.gameObject.SetActive(true);
						buttonItemPurchase04Renderer.gameObject.SetActive(true);
						buttonItemPurchase05Renderer.gameObject.SetActive(true);
						buttonItemPurchase06Renderer.gameObject.SetActive(true);
						buttonItemPurchase07Renderer.gameObject.SetActive(false);
						buttonItemPurchase08Renderer.gameObject.SetActive(false);
						buttonItemPurchase09Renderer.gameObject.SetActive(false);
						buttonItemPurchase10Renderer.gameObject.SetActive(false);
						buttonItemPurchase11Renderer.gameObject.SetActive(false);
					}
				} //End if pleaseUpdateButtonListeners-------------
			} else if(loopSubState == EXIT_STATE){
				// Leaving the shop resets the arrow to 180° and shows the extra text, but leaves
				// the item pages as they are.
				if(loopNewState == STAGE_STATE || loopNewState == GAMEOVER_STATE)
				{
					if(buttonBack03Script.state == ButtonStandardHandler.RELEASED)
					{
						buttonShopExtenderScript.transform.localEulerAngles = new Vector3(0,0,180);
						shopExtenderExtraText.SetActive(true);
						
						// isInGameShopping sends the player back to game over instead of stage
						// select.
						if(!isInGameShopping) loopMainState = STAGE_STATE;
						else loopMainState = GAMEOVER_STATE;
						
						loopSubState = ENTER_STATE;
						loopPrevState = SHOP_ITEMS_STATE;
						loopNewState = NONE;
					}
				} else if(loopNewState == SHOP_COINS_STATE && buttonBuyCoinsScript.state == ButtonStandardHandler.RELEASED)
				{
					// Going to the coin packs resets the arrow and the extra text the same way.
					buttonShopExtenderScript.transform.localEulerAngles = new Vector3(0,0,180);
					shopExtenderExtraText.SetActive(true);

					loopMainState = SHOP_COINS_STATE;
					loopSubState = ENTER_STATE;
					loopPrevState = SHOP_ITEMS_STATE;
					loopNewState = NONE;
				} //End if loopNewState
			}  //End if loopMainState == SHOP_ITEMS_STATE
		} else if(loopMainState == SHOP_COINS_STATE){
			//Init
			if(loopSubState == ENTER_STATE){
				// Coin-shop setup takes a single frame. There is no pulse animation on this
				// screen, only the coin counter refresh below.
				ActivateUI();
				shopCoinsScreenTransitionScript.Init(ScreenTransition.START_FADE_IN,4,1);
				loopSubState = UPDATE_STATE;
			} else if(loopSubState == UPDATE_STATE){
				//Update Coins if any has been changed
				UpdateCoinsEarned();
				
				//Shop Coins Screen Transition code--------------------
				if(pleaseUpdateButtonBack04 || Input.GetKeyDown(KeyCode.Escape)){
					// Back or Escape is ignored while the transition runs; otherwise it returns to
					// the item shop.
					if(shopCoinsScreenTransitionScript.state != ScreenTransition.NONE) return;
					else 
					{
						buttonBack04Script.Init(0);
						shopCoinsScreenTransitionScript.Init(ScreenTransition.START_FADE_OUT,2.5f,0);
						
						loopSubState = EXIT_STATE;
						loopNewState = SHOP_ITEMS_STATE;
					}
				} else if(pleaseUpdateButtonCoinsPurchase01 && shopCoinsScreenTransitionScript.state == ScreenTransition.NONE){
					buttonCoinsPurchase01Script.Init(0);
					
					// Android buys the pack through GoogleIAB with its product id when in-app
					// billing is supported, and shows an alert otherwise. iOS does nothing.
					// Desktop adds the coins directly: 5000, 15000, 40000, 100000 and 250000 for
					// packs 1 to 5.
					if(devicePlatform == PLATFORM_ANDROID){
						if(isInAppBillingSupported) GoogleIAB.purchaseProduct("cavedinorush_buy.coins.01");
						else EtceteraAndroid.showAlert("Service Unavailable", "In App Billing is not available on this Android device. Update your device or the Google Play App.", "Ok");
					} else if(devicePlatform == PLATFORM_IOS) return;
					else if(devicePlatform == PLATFORM_DESKTOP) availableCoins += 5000;
				} else if(pleaseUpdateButtonCoinsPurchase02 && shopCoinsScreenTransitionScript.state == ScreenTransition.NONE){
					buttonCoinsPurchase02Script.Init(0);
					
					if(devicePlatform == PLATFORM_ANDROID) {
						if(isInAppBillingSupported) GoogleIAB.purchaseProduct("cavedinorush_buy.coins.02");
						else EtceteraAndroid.showAlert("Service Unavailable", "In App Billing is not available on this Android device. Update your device or the Google Play App.", "Ok");
					} else if(devicePlatform == PLATFORM_IOS) return;
					else if(devicePlatform == PLATFORM_DESKTOP) availableCoins += 15000;
				} else if(pleaseUpdateButtonCoinsPurchase03 && shopCoinsScreenTransitionScript.state == ScreenTransition.NONE){
					buttonCoinsPurchase03Script.Init(0);
					
					if(devicePlatform == PLATFORM_ANDROID){
						if(isInAppBillingSupported) GoogleIAB.purchaseProduct("cavedinorush_buy.coins.03");
						else EtceteraAndroid.showAlert("Service Unavailable", "In App Billing is not available on this Android device. Update your device or the Google Play App.", "Ok");
					} else if(devicePlatform == PLATFORM_IOS) return;
					else if(devicePlatform == PLATFORM_DESKTOP) availableCoins += 40000;
				} else if(pleaseUpdateButtonCoinsPurchase04 && shopCoinsScreenTransitionScript.state == ScreenTransition.NONE){
					buttonCoinsPurchase04Script.Init(0);
					
					if(devicePlatform == PLATFORM_ANDROID){
						if(isInAppBillingSupported) GoogleIAB.purchaseProduct("cavedinorush_buy.coins.04");
						else EtceteraAndroid.showAlert("Service Unavailable", "In App Billing is not available on this Android device. Update your device or the Google Play App.", "Ok");
					} else if(devicePlatform == PLATFORM_IOS) return;
					else if(devicePlatform == PLATFORM_DESKTOP) availableCoins += 100000;
				} else if(pleaseUpdateButtonCoinsPurchase05 && shopCoinsScreenTransitionScript.state == ScreenTransition.NONE){
					buttonCoinsPurchase05Script.Init(0);
					
					if(devicePlatform == PLATFORM_ANDROID){
						if(isInAppBillingSupported) GoogleIAB.purchaseProduct("cavedinorush_buy.coins.05");
						else EtceteraAndroid.showAlert("Service Unavailable", "In App Billing is not available on this Android device. Update your device or the Google Play App.", "Ok");
					} else if(devicePlatform == PLATFORM_IOS) return;
					else if(devicePlatform == PLATFORM_DESKTOP) availableCoins += 250000;
				} //End if pleaseUpdateButtonListeners--------------
			} else if(loopSubState == EXIT_STATE){
				// Returns to the item shop once the back button is released; the item shop's
				// ENTER_STATE rebuilds its UI.
				if(loopNewState == SHOP_ITEMS_STATE && buttonBack04Script.state == ButtonStandardHandler.RELEASED)
				{
					loopMainState = SHOP_ITEMS_STATE;
					loopSubState = ENTER_STATE;
					loopPrevState = SHOP_COINS_STATE;
					loopNewState = NONE;
				}
			}  //End if loopMainState == SHOP_COINS_STATE
		} else if(loopMainState == PLAY_STATE){
			//Init
			if(loopSubState == ENTER_STATE){	
				// A stage state of NONE marks a fresh run. stageScript.Init runs as a coroutine,
				// so the stage keeps initializing over later frames while UPDATE_STATE is already
				// running.
				if(StageHandler.stageState == StageHandler.NONE){
					//Init Configuration
					ActivateUI();
					StartCoroutine(stageScript.Init());
					// needInGameFadeIn makes UPDATE_STATE fade the black layer out before it
					// handles any other in-game logic.
					needInGameFadeIn = true;
					textLoading.gameObject.SetActive(false);
					textLoading.renderer.enabled = false;

					//Reset Power-Ups
					needLifeUpButton = false;
					// Power-up offer requests from an earlier run are dropped so that no button
					// appears at the start.
					needInvincibilityButton = false;
					needMegabombButton = false;
					
					//Reset Global Vars
					textPlayScore.text = string.Empty+ScoreHandler.currentScore+"m";
					// The lives and megabomb labels are refreshed from the current stock, which
					// may have changed in the shop.
					textLifeUpCount.text = "x"+lifeCount;
					textMegabombCount.text = "x"+megabombCount;

					//Update current weapon on screen
					UpdateCurrentWpnUI(true);
					
					//Init Timers
					timer2 = -1f;
					// -1 is the stopped value for timer2 and timer3. The life-up timer counts only
					// from 0, which it gets when its button first appears.
					timer3 = -1f;
					
					SearchForMissions();
					// The in-game music starts here only when arriving from stage select.
					if(loopPrevState == STAGE_STATE) AudioManager.PlayMusic(AudioManager.INGAME_MUSIC);
					// Mobile screens stay awake during play; every way out of play sets them back
					// to the system setting.
					if(devicePlatform == PLATFORM_IOS || devicePlatform == PLATFORM_ANDROID) Screen.sleepTimeout = SleepTimeout.NeverSleep;
					// The banner call uses different arguments here than on resume, where the
					// second argument is 1.
					if(!adsRemoved) StartCoroutine(ShowBannerAd(false,10));
					
					loopSubState = UPDATE_STATE;
				} else if(StageHandler.stageState == StageHandler.UPDATING){	
					//Init Configuration
					ActivateUI();
					// The UPDATING branch handles returns to a stage that is already running: from
					// pause, or after retrying from game over.
					needInGameFadeIn = true;

					//Reset Global Vars
					textPlayScore.text = string.Empty+ScoreHandler.currentScore+"m";
					textLifeUpCount.text = "x"+lifeCount;
					textMegabombCount.text = "x"+megabombCount;
					
					//Reset to Stage State on Game Over or hide Pause UI on its own
					if(loopPrevState == GAMEOVER_STATE) StartCoroutine(stageScript.CreatePlayer());
					if(loopPrevState == PAUSE_STATE) AudioManager.PlayMusic(AudioManager.INGAME_MUSIC);
					if(devicePlatform == PLATFORM_IOS || devicePlatform == PLATFORM_ANDROID) Screen.sleepTimeout = SleepTimeout.NeverSleep;
					if(!adsRemoved) StartCoroutine(ShowBannerAd(false,1));
					
					loopSubState = UPDATE_STATE;
				}  //End if StageHandler.stageState
			}else{
				//Update
				if(loopSubState == UPDATE_STATE){
					// UPDATE acts only while the stage is initializing, waiting or updating.
					// Inside, the order is fade-in first, then game over, then pause, then the
					// normal HUD work, so no in-game input is handled during the fade.
					if(StageHandler.stageState == StageHandler.INITIALIZING || StageHandler.stageState == StageHandler.WAITING || StageHandler.stageState == StageHandler.UPDATING){
						//Background Fade out effect
						if(needInGameFadeIn){
							// The black layer fades out at 2 per second, 0.5 s from full black.
							SetMaterialAlpha(bgBlackRenderer, bgBlackRenderer.material.color.a - frameTime*2);
							if(bgBlackRenderer.material.color.a <= 0){
								needInGameFadeIn = false;
								bgBlackRenderer.enabled = false;
								SetMaterialAlpha(bgBlackRenderer, 0);
								
								//Reset Player Shoot Meter
								textShootLeftScript.Init(SimpleTextHandler.START_FADE_IN);
								// Shot counts are shown padded with zeros to three digits: 7
								// becomes x007, 42 becomes x042, 150 becomes x150. A
								// lastShootCount of -1 forces the refresh below to redraw on the
								// next frame.
								if(PlayerHandler.currentAxeShoots < 10) textShootLeft.text = "x00"+PlayerHandler.currentAxeShoots;
								else if(PlayerHandler.currentAxeShoots < 100) textShootLeft.text = "x0"+PlayerHandler.currentAxeShoots;
								else textShootLeft.text = "x"+PlayerHandler.currentAxeShoots;
								lastShootCount = -1;
								
								//If we have no lives left, start new game
								if(lifeCount == 0){
									// With no lives left the stage starts at once. Otherwise
									// startStageNow is also set when the life-up offer below is
									// used or times out.
									startStageNow = true;
								}
							}
							//Game Over handling
						} else if(needGameOverState && StageHandler.stageState == StageHandler.UPDATING){
							// Game over is acted on only while the stage is UPDATING. It freezes
							// play and goes to the missions screen when CheckForCompletedMission
							// reports a completed mission, or straight to game over otherwise.
							gameInPause = true;
							if(needGamePauseState) needGamePauseState = false;
							
							loopSubState = EXIT_STATE;
							if(!CheckForCompletedMission()) loopNewState = GAMEOVER_STATE;
							else loopNewState = MISSIONS_STATE;
							
							//Save Data in Game Over state only to avoid Game being "resumed" when running in the background
							stageScript.SaveData();
						} else {
							//In Game Pause handling
							if((needGamePauseState || pleaseUpdateButtonPause || Input.GetKeyDown(KeyCode.Escape)) && StageHandler.stageState == StageHandler.UPDATING && currentHowToPlayState == -1 && PlayerHandler.causeOfDeath == PlayerHandler.NONE){
								// Pause is accepted from the button, Escape or needGamePauseState.
								// The stage must be UPDATING, no how-to message may be up
								// (currentHowToPlayState -1) and the player must be alive. The
								// music is paused, and the exit waits for the pause button's
								// release.
								buttonPauseScript.Init(0);
								gameInPause = true;
								if(!needGamePauseState) needGamePauseState = true;
								AudioManager.PauseMusic();
								
								loopSubState = EXIT_STATE;
								loopNewState = PAUSE_STATE;
							} else {
								//How to Play message handling
								if(currentHowToPlayState == 1){
									// How-to states: 0 means a message is showing, 1 means
									// dismissal was requested, -1 means none. Once Resume02 is
									// released, Clear() returning true unpauses and restores the
									// HUD. When it returns false, the state only drops back to -1.
									if(buttonResume02Script.state == ButtonStandardHandler.RELEASED){
										if(howToManagerScript.Clear()){
											gameInPause = false;
											currentHowToPlayState = -1;
											
											buttonResume02Renderer.gameObject.SetActive(false);
											buttonPauseRenderer.gameObject.SetActive(true);
											buttonActionJumpRenderer.gameObject.SetActive(true);
											buttonActionShootRenderer.gameObject.SetActive(true);
											textPlayScore.gameObject.SetActive(true);
											eCurrentWpnRenderer.gameObject.SetActive(true);
											textShootLeftScript.Init(SimpleTextHandler.START_FADE_IN);
											
											bgBlackRenderer.enabled = false;
											SetMaterialAlpha(bgBlackRenderer, 0);
										} else currentHowToPlayState = -1;
									}
								} else if(pleaseUpdateButtonResume02){
									// Resume02 dismisses the how-to message. Pressing it only
									// requests the dismissal, which is carried out on later
									// frames.
									buttonResume02Script.Init(0);
									currentHowToPlayState = 1;
								} else if(needHowToPlayPause && PlayerHandler.causeOfDeath == PlayerHandler.NONE){
									// A how-to message pauses play, dims the screen to half black
									// and hides every HUD control except Resume02, then hands the
									// message to howToManagerScript.
									gameInPause = true;
									bgBlackRenderer.enabled = true;
									SetMaterialAlpha(bgBlackRenderer, 0.5f);
									
									needHowToPlayPause = false;
									currentHowToPlayState = 0;
									
									buttonResume02Renderer.gameObject.SetActive(true);
									buttonPauseRenderer.gameObject.SetActive(false);
									buttonLifeUpInGameRenderer.gameObject.SetActive(false);
									textLifeUpCount.gameObject.SetActive(false);
									textLifeUpMsg.gameObject.SetActive(false);
									buttonInvincibilityInGameRenderer.gameObject.SetActive(false);
									textInvincibilityCount.gameObject.SetActive(false);
									buttonMegabombInGameRenderer.gameObject.SetActive(false);
									textMegabombCount.gameObject.SetActive(false);
									buttonActionJumpRenderer.gameObject.SetActive(false);
									buttonActionShootRenderer.gameObject.SetActive(false);
									textPlayScore.gameObject.SetActive(false);
									frameCurrentMissionScript.gameObject.SetActive(false);
									eCurrentWpnRenderer.gameObject.SetActive(false);
									textShootLeftScript.Clear();
									
									howToManagerScript.Init();
								}
								
								//Update Distance traveled text
								if(StageHandler.distTraveled != StageHandler.lastDistTraveled) textPlayScore.text = string.Empty+StageHandler.distTraveled+"m";
								
								//In Game LifeUP button Timer
								if(needLifeUpButton && !showingInvincibilityButton && !PlayerHandler.enablePtero && !PlayerHandler.enableTriceratops && !PlayerHandler.enableTRex){
									// Life-up is offered only when no invincibility offer is
									// showing, no dinosaur mode is on, and at least one life is in
									// stock. timer2 starts from 0 if it was stopped.
									needLifeUpButton = false;
									
									if(lifeCount > 0){
										buttonLifeUpInGameRenderer.gameObject.SetActive(true);
										textLifeUpCount.gameObject.SetActive(true);
										textLifeUpMsg.gameObject.SetActive(true);
										textLifeUpCount.text = "x"+lifeCount;
										
										if(timer2 < 0) timer2 = 0;
										
										buttonLifeUpScript.Init(2, 3.2f);
									}
								} else {
									//LifeUp Button
									if(timer2 >= 0) timer2 += frameTime;
									
									// The offer closes on a press or after 6 s. Both set
									// startStageNow, but only a press enables the life-up, spends
									// a life and saves lifeCount to PlayerPrefs.
									if(pleaseUpdateButtonLifeUpInGame || timer2 >= 6){
										// Stops the timer so the else branch does not close the
										// offer again on later frames.
										timer2 = -1f;
										
										if(pleaseUpdateButtonLifeUpInGame) {
											PlayerHandler.enableLifeUp = true;
											if(lifeCount > 0){
												lifeCount--;
												PlayerPrefs.SetInt("lifeCount",lifeCount);
											}
											AudioManager.PlaySoundFX(AudioManager.UI_BUTTON_SP_PRESSED);
										}
										
										buttonLifeUpInGameRenderer.gameObject.SetActive(false);
										textLifeUpCount.gameObject.SetActive(false);
										textLifeUpMsg.gameObject.SetActive(false);
										
										startStageNow = true;
									}  //End if pleaseUpdateButtonListeners
								}  //End if needLifeUpButton
								
								//In Game Invincibility Button Timer
								if(needInvincibilityButton && !showingInvincibilityButton && enableHowToPlay == 0 && !buttonLifeUpInGameRenderer.gameObject.activeSelf){
									// The invincibility offer needs how-to disabled
									// (enableHowToPlay 0) and no life-up button on screen. Its
									// label shows invincibilityDurationLevel minus one, so level 1
									// reads "Lv.0".
									needInvincibilityButton = false;
									showingInvincibilityButton = true;
									buttonInvincibilityInGameRenderer.gameObject.SetActive(true);
									textInvincibilityCount.gameObject.SetActive(true);
									textInvincibilityCount.text = "Lv."+(invincibilityDurationLevel-1);
									buttonInvincibilityScript.Init(2, 3.2f);
								} else if(pleaseUpdateButtonInvincibilityInGame || PlayerHandler.causeOfDeath != PlayerHandler.NONE || buttonLifeUpInGameRenderer.gameObject.activeSelf){
									// The offer closes on a press, on the player's death, or when
									// the life-up button is shown. Only a press rolls which
									// dinosaur mode to enable.
									if(pleaseUpdateButtonInvincibilityInGame)
									{
										int invPercentIni1 = 34;
										int invPercentIni2 = 33;
										int invPercentIni3 = 33;
										
										// Levels 1 to 6 each set cumulative limits out of 100 for
										// pterodactyl, triceratops and T-rex, and every one of
										// them ends at 100. Level 3 gives 50, 80 and 100, so a
										// roll of 1 to 50 picks the pterodactyl, 51 to 80 the
										// triceratops, and 81 to 100 the T-rex.
										if(invincibilityDurationLevel == 1)
										{
											invPercentIni1 = 60;
											invPercentIni2 = invPercentIni1+25;
											invPercentIni3 = invPercentIni2+15;
										} else if(invincibilityDurationLevel == 2)
										{
											invPercentIni1 = 55;
											invPercentIni2 = invPercentIni1+30;
											invPercentIni3 = invPercentIni2+15;
										} else if(invincibilityDurationLevel == 3)
										{
											invPercentIni1 = 50;
											invPercentIni2 = invPercentIni1+30;
											invPercentIni3 = invPercentIni2+20;
										} else if(invincibilityDurationLevel == 4)
										{
											invPercentIni1 = 45;
											invPercentIni2 = invPercentIni1+35;
											invPercentIni3 = invPercentIni2+20;
										} else if(invincibilityDurationLevel == 5)
										{
											invPercentIni1 = 40;
											invPercentIni2 = invPercentIni1+40;
											invPercentIni3 = invPercentIni2+20;
										} else if(invincibilityDurationLevel == 6)
										{
											invPercentIni1 = 40;
											invPercentIni2 = invPercentIni1+35;
											invPercentIni3 = invPercentIni2+25;
										}
										
										// Random.Range with int arguments leaves out the upper
										// bound, so the roll is 1 to 100 inclusive. For example,
										// 65 at level 1 (limits 60, 85, 100) enables the
										// triceratops.
										int invPercent = Random.Range(1,101);
										
										if(invPercent <= invPercentIni1) PlayerHandler.enablePtero = true;
										else if(invPercent > invPercentIni1 && invPercent <= invPercentIni2) PlayerHandler.enableTriceratops = true;
										else if(invPercent > invPercentIni2 && invPercent <= invPercentIni3) PlayerHandler.enableTRex = true;
										
										AudioManager.PlaySoundFX(AudioManager.UI_BUTTON_SP_PRESSED);
									}

									showingInvincibilityButton = false;
									buttonInvincibilityInGameRenderer.gameObject.SetActive(false);
									textInvincibilityCount.gameObject.SetActive(false);
								}  //End if needInvincibilityButton
								
								// timer3 advances every frame here and goes back to 0 each time
								// the megabomb offer closes.
								timer3 += frameTime;
								
								//In Game Megabomb Button Timer
								if(needMegabombButton && !showingMegabombButton && enableHowToPlay == 0 && !buttonLifeUpInGameRenderer.gameObject.activeSelf){
									needMegabombButton = false;
									
									// The megabomb offer needs stock. A press enables the meteor
									// and spends one, and the offer also closes when the player
									// dies.
									if(megabombCount > 0){
										showingMegabombButton = true;
										textMegabombCount.text = "x"+megabombCount;
										buttonMegabombInGameRenderer.gameObject.SetActive(true);
										textMegabombCount.gameObject.SetActive(true);
										buttonMegabombScript.Init(2, 3.2f);
									}
								} else if(pleaseUpdateButtonMegabombInGame || PlayerHandler.causeOfDeath != PlayerHandler.NONE){
									if(pleaseUpdateButtonMegabombInGame)
									{
										PlayerHandler.enableMeteor = true;
										
										if(megabombCount > 0) megabombCount--;
										
										AudioManager.PlaySoundFX(AudioManager.UI_BUTTON_SP_PRESSED);
									}
									
									timer3 = 0;
									showingMegabombButton = false;
									buttonMegabombInGameRenderer.gameObject.SetActive(false);
									textMegabombCount.gameObject.SetActive(false);
								}  //End if needMegabombButton
								
								//In Game Jumping Button
								if(pleaseUpdateButtonActionJump || (pleaseUpdateTouch || (pleaseUpdateTouchHeld && PlayerHandler.enablePtero)) && (!pleaseUpdateButtonActionShoot || pleaseUpdateTouchHeld) && !pleaseUpdateButtonMegabombInGame && !pleaseUpdateButtonInvincibilityInGame && !pleaseUpdateButtonLifeUpInGame && !pleaseUpdateButtonPause)
								{		
									// && binds tighter than ||, so the jump button alone always
									// jumps. Otherwise a new touch anywhere, or a held touch in
									// pterodactyl mode, jumps unless it hit shoot without being
									// held or hit a power-up or pause button. Jump wins over shoot
									// in the same frame, and with neither flagged both actions are
									// cleared.
									PlayerHandler.executeJumpAction = true;
								//In Game Shooting Button
								} else if(pleaseUpdateButtonActionShoot)
								{
									PlayerHandler.executeShootAction = true;
								} else {
									PlayerHandler.executeShootAction = false;
									PlayerHandler.executeJumpAction = false;
								}
								
								//Check if we need to show "enemy approaching" text
								if(needEnemyScoreText)
								{
									needEnemyScoreText = false;
									
									// The kill text shows the run's total kill count together with
									// the score of the latest enemy.
									textEnemyCount.text = "Kills x"+ScoreHandler.enemiesKilledCount;
									textEnemyScore.text = "+"+EnemyHandler.LATEST_ENEMY_SCORE+"pts";
									
									textEnemyCountScript.Init(SimpleTextHandler.START_FADE_IN);
									textEnemyScoreScript.Init(ScoreOnScreenHandler.START_FADE_IN);
								}
								
								//Check if we need to show "girl found" text
								if(needGirlScoreText)
								{
									needGirlScoreText = false;
									
									textGirlsCount.text = "Girls x"+ScoreHandler.savedGirlsCount;
									// The shown bonus is GIRL_SCORE times all girls saved this
									// run. With GIRL_SCORE at 100 and 3 girls, for example, it
									// reads +300pts.
									textGirlScore.text = "+"+(BonusHandler.GIRL_SCORE*ScoreHandler.savedGirlsCount)+"pts";
									
									textGirlsCountScript.Init(SimpleTextHandler.START_FADE_IN);
									textGirlScoreScript.Init(ScoreOnScreenHandler.START_FADE_IN);
								}
								
								//Check if we need to show "playtime bonus" text
								if(needPlaytimeScoreText)
								{
									needPlaytimeScoreText = false;
									
									// The playtime bonus always shows the fixed
									// StageHandler.ENV_SCORE.
									textPlaytimeScore.text = "+"+StageHandler.ENV_SCORE+"pts";
									
									textPlaytimeMsgScript.Init(SimpleTextHandler.START_FADE_IN);
									textPlaytimeScoreScript.Init(SimpleTextHandler.START_FADE_IN);
								}

								//Check if we need to show "current mission" text frame
								if(needCurrentMissionText)
								{
									needCurrentMissionText = false;
									
									// The mission frame is started and then filled with the
									// current mission's text.
									frameCurrentMissionScript.Init();
									
									UpdateCurrentMissionText();
								}
								
								//Set current shoots amount
								int sCount = 0;
								// Shots left come from the first enabled weapon, in the order axe,
								// rolling stone, boomerang, spear, torch. With none enabled the
								// count is 0.
								if(PlayerHandler.axeEnabled) sCount = PlayerHandler.currentAxeShoots;
								else if(PlayerHandler.rollingStoneEnabled) sCount = PlayerHandler.currentRollingStoneShoots;
								else if(PlayerHandler.boomerangEnabled) sCount = PlayerHandler.currentBoomerangShoots;
								else if(PlayerHandler.spearEnabled) sCount = PlayerHandler.currentSpearShoots;
								else if(PlayerHandler.torchEnabled) sCount = PlayerHandler.currentTorchShoots;
								
								// The text is rebuilt only when the count changes. Reaching 0
								// shows x000, fades the meter in, requests a weapon UI update and
								// plays the disarm sound once per change.
								if(lastShootCount != sCount)
								{
									lastShootCount = sCount;
									
									if(sCount > 0)
									{
										if(sCount < 10) textShootLeft.text = "x00"+sCount;
										else if(sCount < 100) textShootLeft.text = "x0"+sCount;
										else textShootLeft.text = "x"+sCount;
									} else {
										textShootLeft.text = "x000";
										textShootLeftScript.Init(SimpleTextHandler.START_FADE_IN);
										needWpnUIUpdate = true;
										AudioManager.PlaySoundFX(AudioManager.WPN_DISARMED);
									}
								}
								
								//Update in-game weapons
								if(needWpnUIUpdate) UpdateCurrentWpnUI(false);

								//Check if we can show power meter
								if(PlayerHandler.enableTRex || PlayerHandler.enableTriceratops || PlayerHandler.enablePtero)
								{
									// Entering a dinosaur mode swaps the shoot button and weapon
									// icon for the energy bar and the jump button. This happens
									// once, on the first frame the bar is still inactive.
									if(!energyBarBackgroundRenderer.gameObject.activeSelf)
									{
										energyBarBackgroundRenderer.gameObject.SetActive(true);
										energyBarForegroundRenderer.gameObject.SetActive(true);
										buttonActionShootRenderer.gameObject.SetActive(false);
										if(enableHowToPlay == 1 || PlayerHandler.enablePtero || PlayerHandler.enableTriceratops || PlayerHandler.enableTRex) buttonActionJumpRenderer.gameObject.SetActive(true);
										eCurrentWpnRenderer.gameObject.SetActive(false);
										textShootLeftScript.Clear();
									}
									
									float tempValue = 0;
									// Bar height is specialModeLife divided by 100, capped at 1. A
									// value of 50 gives half height, and 130 gives a full bar.
									tempValue = PlayerHandler.specialModeLife*0.01f;
									if(tempValue > 1) tempValue = 1;
									Vector3 energyBarScale = energyBarForegroundTransform.localScale;
									energyBarScale.y = tempValue;
									energyBarForegroundTransform.localScale = energyBarScale;
								} else if(energyBarBackgroundRenderer.gameObject.activeSelf)  //If power meter is active
								{
									// When no mode is on, the bar is removed, the shoot button and
									// weapon UI come back, and the meter is reset to the axe
									// shots. lastShootCount -1 forces the next refresh.
									energyBarBackgroundRenderer.gameObject.SetActive(false);
									energyBarForegroundRenderer.gameObject.SetActive(false);
									buttonActionShootRenderer.gameObject.SetActive(true);
									buttonActionJumpRenderer.gameObject.SetActive(false);
									eCurrentWpnRenderer.gameObject.SetActive(true);
									textShootLeftScript.Init(SimpleTextHandler.START_FADE_IN);
									
									//Reset Player Shoot Meter
									if(PlayerHandler.currentAxeShoots < 10) textShootLeft.text = "x00"+PlayerHandler.currentAxeShoots;
									else if(PlayerHandler.currentAxeShoots < 100) textShootLeft.text = "x0"+PlayerHandler.currentAxeShoots;
									else textShootLeft.text = "x"+PlayerHandler.currentAxeShoots;
									lastShootCount = -1;
								}
							}  //End if pause handling
						}  //End if needInGameFadeIn
						
						//Social Gaming loop updater
						SocialGaming.UpdateSocialGaming();
					}
				} else if(loopSubState == EXIT_STATE && buttonPauseScript.state == ButtonStandardHandler.RELEASED){
					//Clear HowToManager functions if leaving current State on an early state
					currentHowToPlayState = -1;
					// Pending HUD messages are dropped so they cannot appear on the next frames in
					// play.
					needHowToPlayPause = false;
					needEnemyScoreText = false;
					needGirlScoreText = false;
					needPlaytimeScoreText = false;
					needBossScoreText = false;
					needCurrentMissionText = false;
					
					//Restore In Game Set Items
					if(loopNewState == PAUSE_STATE && buttonLifeUpInGameRenderer.gameObject.activeSelf) needLifeUpButton = true;
					else needLifeUpButton = false;
					// Offers that were visible at pause are requested again, so UPDATE shows them
					// after resume. For every other target they are dropped. Resetting the
					// "showing" flags lets the offer conditions pass again.
					if(loopNewState == PAUSE_STATE && buttonInvincibilityInGameRenderer.gameObject.activeSelf)
					{
						needInvincibilityButton = true;
						showingInvincibilityButton = false;
					} else {
						needInvincibilityButton = false;
						showingInvincibilityButton = false;
					}
					if(loopNewState == PAUSE_STATE && buttonMegabombInGameRenderer.gameObject.activeSelf)
					{
						needMegabombButton = true;
						showingMegabombButton = false;
					} else {
						needMegabombButton = false;
						showingMegabombButton = false;
					}
					
					//Hiding Missions Frame...
					frameCurrentMissionScript.Clear();
					
					// Leaving play restores normal screen sleep on mobile and shows the banner.
					if(devicePlatform == PLATFORM_IOS || devicePlatform == PLATFORM_ANDROID) Screen.sleepTimeout = SleepTimeout.SystemSetting;
					if(!adsRemoved) StartCoroutine(ShowBannerAd(true,0));
					
					// Play is left only for pause, game over or missions.
					if(loopNewState == PAUSE_STATE) loopMainState = PAUSE_STATE;
					else if(loopNewState == GAMEOVER_STATE) loopMainState = GAMEOVER_STATE;
					else if(loopNewState == MISSIONS_STATE) loopMainState = MISSIONS_STATE;
					
					loopSubState = ENTER_STATE;
					loopPrevState = PLAY_STATE;
					loopNewState = NONE;
				}  //End if loopSubState == UPDATE_STATE
			}  //End if loopSubState == ENTER_STATE
		} else if(loopMainState == PAUSE_STATE){
			//Init
			if(loopSubState == ENTER_STATE){				
				ActivateUI();
				// Pause dims the frozen game with the black layer at half alpha and fades the
				// pause text and screen in.
				bgBlackRenderer.enabled = true;
				SetMaterialAlpha(bgBlackRenderer, 0.5f);
				textPauseScript.Init(SimpleTextHandler.START_FADE_IN);
				pauseScreenTransitionScript.Init(ScreenTransition.START_FADE_IN,4,1);
				angleRot1 = 0;
				loopSubState = UPDATE_STATE;
			} else if(loopSubState == UPDATE_STATE){
				//Text Pause Handling
				if(textPauseScript.state == SimpleTextHandler.DONE)
				{
					// When the pause text finishes fading in (DONE), it is cleared to NONE and the
					// pause sound plays. From then on it pulses ±0.05 at 6 rad/s.
					textPauseScript.Clear();
					AudioManager.PlaySoundFX(AudioManager.UI_PAUSE);
				}else if(textPauseScript.state == SimpleTextHandler.NONE){
					angleRot1 += frameTime;
					scaleValue = Mathf.Sin(angleRot1*6)*0.05f;
					textPause.transform.localScale = new Vector3(1,1,1)+new Vector3(scaleValue,scaleValue,0);
				}  //End if
				
				//Pause Screen Transition
				if((pleaseUpdateButtonResume01 || Input.GetKeyDown(KeyCode.Escape))){
					// Resume or Escape is ignored until both the screen transition and the pause
					// text are idle.
					if(pauseScreenTransitionScript.state != ScreenTransition.NONE || textPauseScript.state != SimpleTextHandler.NONE) return;
					else {
						buttonResume01Script.Init(0);
						textPauseScript.Init(SimpleTextHandler.START_FADE_OUT);
						pauseScreenTransitionScript.Init(ScreenTransition.START_FADE_OUT,2.5f,0);
						
						loopSubState = EXIT_STATE;
						loopNewState = PLAY_STATE;
					}
				} else if(pleaseUpdateButtonMenu01 && pauseScreenTransitionScript.state == ScreenTransition.NONE && textPauseScript.state == SimpleTextHandler.NONE){
					buttonMenu01Script.Init(0);
					textPauseScript.Init(SimpleTextHandler.START_FADE_OUT);
					pauseScreenTransitionScript.Init(ScreenTransition.START_FADE_OUT,2.5f,0);
					// Going to the menu clears the stage and the player before the fade-out.
					stageScript.Clear(true);	//true flag to clear player (together with stage stuff)
					
					loopSubState = EXIT_STATE;
					loopNewState = MAIN_STATE;
				}
			} else if(loopSubState == EXIT_STATE){
				// Resume waits for the button's release and for the fade-out to finish. It then
				// hides the black layer and re-enters play with PAUSE_STATE as the previous state,
				// which restarts the in-game music.
				if(loopNewState == PLAY_STATE && buttonResume01Script.state == ButtonStandardHandler.RELEASED && pauseScreenTransitionScript.state == ScreenTransition.NONE)
				{
					gameInPause = false;
					needGamePauseState = false;
					
					bgBlackRenderer.enabled = false;
					SetMaterialAlpha(bgBlackRenderer, 0);
					
					stageScript.CleanUpScene();
					CleanUp();
					
					loopMainState = PLAY_STATE;
					loopSubState = ENTER_STATE;
					loopPrevState = PAUSE_STATE;
					loopNewState = NONE;
				} else if(loopNewState == MAIN_STATE && buttonMenu01Script.state == ButtonStandardHandler.RELEASED && pauseScreenTransitionScript.state == ScreenTransition.NONE)
				{
					//Fadeout Scene
					if(!textLoading.gameObject.activeSelf)
					{
						// The loading text is inactive only on the first frame of the menu exit.
						// That frame shows it and hides the pause controls; the black layer then
						// rises at 1 per second.
						textLoading.gameObject.SetActive(true);
						textLoading.renderer.enabled = true;
						buttonMenu01Renderer.gameObject.SetActive(false);
						buttonResume01Renderer.gameObject.SetActive(false);
						textPause.gameObject.SetActive(false);
					}
					
					SetMaterialAlpha(bgBlackRenderer, bgBlackRenderer.material.color.a + frameTime);
					
					if(bgBlackRenderer.material.color.a >= 1){
						gameInPause = false;
						needGamePauseState = false;
						
						SetMaterialAlpha(bgBlackRenderer, 1);
						
						// At full black the stage is torn down and the in-game assets are swapped
						// for menu assets. MAIN's ENTER_STATE then sees alpha 1 with PAUSE_STATE
						// as the previous state, so it restores the menu music, banner and sleep
						// setting.
						stageScript.ClearFinal();
						UnloadInGameAssets();
						CleanUp();
						LoadMenuAssets();

						loopMainState = MAIN_STATE;
						loopSubState = ENTER_STATE;
						loopPrevState = PAUSE_STATE;
						loopNewState = NONE;
					}  //End if loopSubState == EXIT_STATE
				}  //End if loopNewState
			}  //End if loopSubState == ENTER_STATE
		} else if(loopMainState == GAMEOVER_STATE){
			//Init
			if(loopSubState == ENTER_STATE){
				ActivateUI();
				// Combo statistics are flushed before the score texts below read the ScoreHandler
				// totals.
				ScoreHandler.FlushComboStats();
				// timer2 is reused here as time spent in EXIT_STATE. It advances only there, and
				// the retry and menu exits each need at least 4 s of it.
				timer2 = 0;

				// Coming back from the in-game shop clears isInGameShopping and brings the banner
				// back.
				if(isInGameShopping)
				{
					isInGameShopping = false;
					
					if(!adsRemoved) StartCoroutine(ShowBannerAd(true,0));
				}

				//Set shop screens values
				shopItemsScreenTransitionScript.transform.parent = mainScreenTransitionScript.transform.parent.parent;
				// Puts both shop screens back at the main screen's place (parent, position,
				// rotation and scale). This undoes the move to the game-over screen's place that
				// is made when the shop is opened from here.
				shopItemsScreenTransitionScript.transform.position = mainScreenTransitionScript.transform.position;
				shopItemsScreenTransitionScript.transform.rotation = mainScreenTransitionScript.transform.rotation;
				shopItemsScreenTransitionScript.transform.localScale = mainScreenTransitionScript.transform.localScale;
				shopCoinsScreenTransitionScript.transform.parent = mainScreenTransitionScript.transform.parent.parent;
				shopCoinsScreenTransitionScript.transform.position = mainScreenTransitionScript.transform.position;
				shopCoinsScreenTransitionScript.transform.rotation = mainScreenTransitionScript.transform.rotation;
				shopCoinsScreenTransitionScript.transform.localScale = mainScreenTransitionScript.transform.localScale;

				//Display stats
				textStatBonusPlaytime.text = "Distance : "+StageHandler.distTraveled+"m";
				// The stars line only labels the count "x 50 coins"; no coins are worked out here.
				textStatEnemiesKilled.text = "Enemies Killed : "+ScoreHandler.enemiesKilledCount;
				textStatStarsPicked.text = ": "+ScoreHandler.starsPickedCount+" x 50 coins";
				textStatCoinsCollected.text = ": +"+ScoreHandler.coinsCollectedCount+" coins";
				textStatTotalScore.text = "Total Score : "+ScoreHandler.currentScore+" pts";
	
				//Show Background black fade in
				bgBlackRenderer.enabled = true;
				// Game over dims the stage to half black and fades its text and screen in.
				SetMaterialAlpha(bgBlackRenderer, 0.5f);
				textGameOverScript.Init(SimpleTextHandler.START_FADE_IN);
				gameoverScreenTransitionScript.Init(ScreenTransition.START_FADE_IN,4,1);
				angleRot1 = 0;
				loopSubState = UPDATE_STATE;
			} else if(loopSubState == UPDATE_STATE){
				//Text Pause Handling
				if(textGameOverScript.state == SimpleTextHandler.DONE)
				{
					// When the game-over text finishes fading in, CleanUp runs, the text is
					// cleared, and an interstitial is tried at INTERSTITIAL_INGAME_FREQUENCY when
					// ads are on and a network is reachable.
					CleanUp();
					textGameOverScript.Clear();
					
					//Show Interstitial Ads
					if(!adsRemoved && Application.internetReachability != NetworkReachability.NotReachable)
					{
						if(!isSamsungAndroidMarket || samsungExtraAds) ShowExtraInterstitialAd(CHARTBOOST,INTERSTITIAL_INGAME_FREQUENCY);
					}
				}else if(textGameOverScript.state == SimpleTextHandler.NONE){
					// The game-over text pulses ±0.05 at 6 rad/s once it is idle.
					angleRot1 += frameTime;
					scaleValue = Mathf.Sin(angleRot1*6)*0.05f;
					textGameOver.transform.localScale = new Vector3(1,1,1)+new Vector3(scaleValue,scaleValue,0);
				}  //End if
				
				//Pause Screen Transition
				if(pleaseUpdateButtonRetry || Input.GetKeyDown(KeyCode.Escape)){
					// Retry or Escape clears the stage but keeps the player (Clear(false)). Menu
					// clears both, and Shop clears neither.
					if(gameoverScreenTransitionScript.state != ScreenTransition.NONE || textGameOverScript.state != SimpleTextHandler.NONE) return;
					else {
						buttonRetryScript.Init(0);
						textGameOverScript.Init(SimpleTextHandler.START_FADE_OUT);
						gameoverScreenTransitionScript.Init(ScreenTransition.START_FADE_OUT,2.5f,0);
						stageScript.Clear(false);
						
						loopSubState = EXIT_STATE;
						loopNewState = PLAY_STATE;
					}
				} else if(pleaseUpdateButtonMenu02 && gameoverScreenTransitionScript.state == ScreenTransition.NONE && textGameOverScript.state == SimpleTextHandler.NONE){
					buttonMenu02Script.Init(0);
					textGameOverScript.Init(SimpleTextHandler.START_FADE_OUT);
					gameoverScreenTransitionScript.Init(ScreenTransition.START_FADE_OUT,2.5f,0);
					stageScript.Clear(true);  //true flag to clear player (together with stage stuff)
					
					loopSubState = EXIT_STATE;
					loopNewState = MAIN_STATE;
				} else if(pleaseUpdateButtonShop02 && gameoverScreenTransitionScript.state == ScreenTransition.NONE && textGameOverScript.state == SimpleTextHandler.NONE){
					buttonShop02Script.Init(0);
					textGameOverScript.Init(SimpleTextHandler.START_FADE_OUT);
					gameoverScreenTransitionScript.Init(ScreenTransition.START_FADE_OUT,2.5f,0);
					
					loopSubState = EXIT_STATE;
					loopNewState = SHOP_ITEMS_STATE;
				}
			} else if(loopSubState == EXIT_STATE){
				timer2 += frameTime;
				
				if(loopNewState == PLAY_STATE && buttonRetryScript.state == ButtonStandardHandler.RELEASED && gameoverScreenTransitionScript.state == ScreenTransition.NONE)
				{
					// The first exit frame hides the game-over frames, buttons and stats and shows
					// the loading text; the branch then fades to black.
					if(!textLoading.gameObject.activeSelf)
					{
						textLoading.gameObject.SetActive(true);
						textLoading.renderer.enabled = true;
						eGameOverFrame01Renderer.gameObject.SetActive(false);
						eGameOverFrame02Renderer.gameObject.SetActive(false);
						eGameOverFrame03Renderer.gameObject.SetActive(false);
						eGameOverFrame04Renderer.gameObject.SetActive(false);
						eGameOverFrame05Renderer.gameObject.SetActive(false);
						buttonMenu02Renderer.gameObject.SetActive(false);
						buttonRetryRenderer.gameObject.SetActive(false);
						textGameOver.gameObject.SetActive(false);
						textStatBonusPlaytime.gameObject.SetActive(false);
						textStatEnemiesKilled.gameObject.SetActive(false);
						textStatStarsPicked.gameObject.SetActive(false);
						textStatCoinsCollected.gameObject.SetActive(false);
						textStatTotalScore.gameObject.SetActive(false);
					}
					
					SetMaterialAlpha(bgBlackRenderer, bgBlackRenderer.material.color.a + frameTime);
					
					// Needs both full black and 4 s in EXIT_STATE. From the half-black game-over
					// screen, the 1-per-second fade is done in 0.5 s, so the 4 s wait is what sets
					// the delay.
					if(bgBlackRenderer.material.color.a >= 1 && timer2 >= 4)
					{
						gameInPause = false;
						needGameOverState = false;
						
						SetMaterialAlpha(bgBlackRenderer, 1);
						
						// Retry tears the stage down with ClearFinal but keeps the in-game assets
						// loaded. It then re-enters play with GAMEOVER_STATE as the previous
						// state, which recreates the player.
						stageScript.ClearFinal();
						CleanUp();
						
						loopMainState = PLAY_STATE;
						loopSubState = ENTER_STATE;
						loopPrevState = GAMEOVER_STATE;
						loopNewState = NONE;
					}
				} else if(loopNewState == MAIN_STATE && buttonMenu02Script.state == ButtonStandardHandler.RELEASED && gameoverScreenTransitionScript.state == ScreenTransition.NONE)
				{
					//Fadeout Scene
					if(!textLoading.gameObject.activeSelf)
					{
						textLoading.gameObject.SetActive(true);
						textLoading.renderer.enabled = true;
						// Same first-frame hiding as the retry path, before fading to the menu.
						eGameOverFrame01Renderer.gameObject.SetActive(false);
						eGameOverFrame02Renderer.gameObject.SetActive(false);
						eGameOverFrame03Renderer.gameObject.SetActive(false);
						eGameOverFrame04Renderer.gameObject.SetActive(false);
						eGameOverFrame05Renderer.gameObject.SetActive(false);
						buttonMenu02Renderer.gameObject.SetActive(false);
						buttonRetryRenderer.gameObject.SetActive(false);
						textGameOver.gameObject.SetActive(false);
						textStatBonusPlaytime.gameObject.SetActive(false);
						textStatEnemiesKilled.gameObject.SetActive(false);
						textStatStarsPicked.gameObject.SetActive(false);
						textStatCoinsCollected.gameObject.SetActive(false);
						textStatTotalScore.gameObject.SetActive(false);
					}
					
					SetMaterialAlpha(bgBlackRenderer, bgBlackRenderer.material.color.a + frameTime);
					
					if(bgBlackRenderer.material.color.a >= 1 && timer2 >= 4)
					{
						gameInPause = false;
						needGameOverState = false;
						
						SetMaterialAlpha(bgBlackRenderer, 1);
						
						// The menu path also swaps the in-game assets back to menu assets at full
						// black.
						stageScript.ClearFinal();
						UnloadInGameAssets();
						CleanUp();
						LoadMenuAssets();

						loopMainState = MAIN_STATE;
						loopSubState = ENTER_STATE;
						loopPrevState = GAMEOVER_STATE;
						loopNewState = NONE;
					}
				} else if(loopNewState == SHOP_ITEMS_STATE && buttonShop02Script.state == ButtonStandardHandler.RELEASED && gameoverScreenTransitionScript.state == ScreenTransition.NONE)
				{
					// Shop from game over sets isInGameShopping so the shop's back button returns
					// here. It also moves both shop screens to the game-over screen's place.
					// Neither the stage nor the timer2 wait is involved in this switch.
					isInGameShopping = true;

					//Set shop screens values
					shopItemsScreenTransitionScript.transform.parent = gameoverScreenTransitionScript.transform.parent.parent;
					shopItemsScreenTransitionScript.transform.position = gameoverScreenTransitionScript.transform.position;
					shopItemsScreenTransitionScript.transform.rotation = gameoverScreenTransitionScript.transform.rotation;
					shopItemsScreenTransitionScript.transform.localScale = gameoverScreenTransitionScript.transform.localScale;
					shopCoinsScreenTransitionScript.transform.parent = gameoverScreenTransitionScript.transform.parent.parent;
					shopCoinsScreenTransitionScript.transform.position = gameoverScreenTransitionScript.transform.position;
					shopCoinsScreenTransitionScript.transform.rotation = gameoverScreenTransitionScript.transform.rotation;
					shopCoinsScreenTransitionScript.transform.localScale = gameoverScreenTransitionScript.transform.localScale;

					// The banner call on this switch uses false as its first argument; the shop's
					// back button returns to game over, whose ENTER_STATE calls it with true.
					if(!adsRemoved) StartCoroutine(ShowBannerAd(false,0));

					loopMainState = SHOP_ITEMS_STATE;
					loopSubState = ENTER_STATE;
					loopPrevState = GAMEOVER_STATE;
					loopNewState = NONE;
				}  //End if loopNewState
			}  //End if loopSubState == ENTER_STATE
		} else if(loopMainState == MISSIONS_STATE){
			//Init
			if(loopSubState == ENTER_STATE){
				// The mission-complete screen dims the stage like game over and fades its own text
				// in.
				ActivateUI();
				bgBlackRenderer.enabled = true;
				SetMaterialAlpha(bgBlackRenderer, 0.5f);
				textMissionsScript.Init(SimpleTextHandler.START_FADE_IN);
				missionsScreenTransitionScript.Init(ScreenTransition.START_FADE_IN,4,1);
				angleRot1 = 0;
				loopSubState = UPDATE_STATE;
			} else if(loopSubState == UPDATE_STATE){
				//Text Pause Handling
				if(textMissionsScript.state == SimpleTextHandler.DONE)
				{
					textMissionsScript.Clear();
					// The mission-complete sound plays once, when the text finishes fading in.
					AudioManager.PlaySoundFX(AudioManager.UI_MISSION_COMPLETE);
				}else if(textMissionsScript.state == SimpleTextHandler.NONE){
					angleRot1 += frameTime;
					// The missions text pulses more gently: ±0.02 at 5 rad/s, about 1.26 s per
					// cycle.
					scaleValue = Mathf.Sin(angleRot1*5)*0.02f;
					textMissions.transform.localScale = new Vector3(1,1,1)+new Vector3(scaleValue,scaleValue,0);
				}  //End if
				
				//Pause Screen Transition
				if((pleaseUpdateButtonResume03 || Input.GetKeyDown(KeyCode.Escape))){
					// Continue or Escape is ignored until the transition and the text are idle; it
					// always leads on to game over.
					if(missionsScreenTransitionScript.state != ScreenTransition.NONE || textMissionsScript.state != SimpleTextHandler.NONE) return;
					else {
						buttonResume03Script.Init(0);
						textMissionsScript.Init(SimpleTextHandler.START_FADE_OUT);
						missionsScreenTransitionScript.Init(ScreenTransition.START_FADE_OUT,2.5f,0);
						
						loopSubState = EXIT_STATE;
						loopNewState = GAMEOVER_STATE;
					}
				}
			} else if(loopSubState == EXIT_STATE){
				// Moves on to game over with MISSIONS_STATE as the previous state once the button
				// is released and the fade has finished.
				if(buttonResume03Script.state == ButtonStandardHandler.RELEASED && missionsScreenTransitionScript.state == ScreenTransition.NONE)
				{			
					loopMainState = GAMEOVER_STATE;
					loopSubState = ENTER_STATE;
					loopPrevState = MISSIONS_STATE;
					loopNewState = NONE;
				}
			}  //End if loopSubState == ENTER_STATE
		}  //End if loopMainState == MISSIONS_STATE
		//---------------------------------------------------------------------------------------------------------
	}
	
	/// <summary>
	/// Color is a struct, so a copy is changed and written back. Reading Renderer.material gives
	/// the renderer its own material instance, so a fade changes only that renderer. Alpha is not
	/// clamped; callers clamp at 0, 1 or 1.5 themselves.
	/// </summary>
	private static void SetMaterialAlpha(Renderer target, float alpha){
		Color color = target.material.color;
		color.a = alpha;
		target.material.color = color;
	}
}

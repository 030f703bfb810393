/*
 * Plays the game's background music and one-shot sound effects through two AudioSources, all
 * reached through static members so any script can call them by integer id. Awake copies the two
 * sources from the scene instance into static fields, so the component must have woken before any
 * static call. Scene code loads clips with LoadMenuAssets or LoadInGameAssets and drops them with
 * the matching Unload method. PlayMusic, PauseMusic and StopMusic only set the shared fadeState
 * (and sometimes currentMusic); Update then runs the fade each frame and swaps, plays, pauses or
 * stops the music source once the volume reaches zero. PlaySoundFX maps an id to a loaded clip and
 * plays it over anything already sounding on the effects source.
 */
using UnityEngine;

[System.Serializable]
public class AudioManager : MonoBehaviour
{
	  /// <summary>
	  /// Music source set in the inspector; Awake copies it to aSourceMusic, and its volume at that
	  /// moment becomes the fade-in target.
	  /// </summary>
	  public AudioSource ASMusic;
	  /// <summary>
	  /// Effects source set in the inspector; Awake copies it to aSourceSounds, which every
	  /// PlaySoundFX call uses.
	  /// </summary>
	  public AudioSource ASSounds;
    
    // audio id's
    [System.NonSerialized]
    public static int MENU_MUSIC = 0;
    [System.NonSerialized]
    public static int INGAME_MUSIC = 1;
    [System.NonSerialized]
    public static int UI_BUTTON_PRESSED = 0;
    [System.NonSerialized]
    public static int UI_BUTTON_SP_PRESSED = 1;
    [System.NonSerialized]
    public static int UI_PAUSE = 2;
    [System.NonSerialized]
    public static int UI_SHOW_TITLE = 3;
    [System.NonSerialized]
    public static int UI_TOUCH_TO_START = 4;
    [System.NonSerialized]
    public static int UI_CLEAR_DATA = 5;
    [System.NonSerialized]
    public static int UI_MISSION_COMPLETE = 100;
    [System.NonSerialized]
    public static int BONUS_COIN = 6;
    [System.NonSerialized]
    public static int BONUS_STAR = 7;
    [System.NonSerialized]
    public static int BONUS_MAGNET = 8;
    [System.NonSerialized]
    public static int BONUS_WEAPON = 9;
    [System.NonSerialized]
    public static int BONUS_GIRL = 10;
    [System.NonSerialized]
    public static int PLAYER_CRASH = 11;
    [System.NonSerialized]
    public static int PLAYER_JUMP = 12;
    [System.NonSerialized]
    public static int PLAYER_FOOTSTEP = 13;
    [System.NonSerialized]
    public static int PLAYER_INVINCIBILITY = 14;
    [System.NonSerialized]
    public static int SPECIAL_MODE_ENTER = 15;
    [System.NonSerialized]
    public static int SPECIAL_MODE_FOOTSTEP = 16;
    [System.NonSerialized]
    public static int WPN_AXE_SHOOT = 17;
    [System.NonSerialized]
    public static int WPN_BOOMERANG_SHOOT = 18;
    [System.NonSerialized]
    public static int WPN_SPEAR_SHOOT = 19;
    [System.NonSerialized]
    public static int WPN_TORCH_SHOOT = 20;
    [System.NonSerialized]
    public static int WPN_STONE_SHOOT = 21;
    [System.NonSerialized]
    public static int WPN_DISARMED = 22;
    [System.NonSerialized]
    public static int OBSTACLE_DESTROY = 23;
    [System.NonSerialized]
    public static int BOX_WOOD_SHATTER = 24;
    [System.NonSerialized]
    public static int BOX_METAL_HIT = 25;
    [System.NonSerialized]
    public static int BOX_EXPLOSION = 26;
    [System.NonSerialized]
    public static int ENEMY_SMASH = 27;
    [System.NonSerialized]
    public static int ENEMY_SHOOT_01 = 28;
    [System.NonSerialized]
    public static int ENEMY_SHOOT_02 = 29;
    [System.NonSerialized]
    public static int ENEMY_DEATH_01 = 30;
    [System.NonSerialized]
    public static int ENEMY_DEATH_02 = 31;
    [System.NonSerialized]
    public static int ENEMY_DEATH_03 = 32;
    [System.NonSerialized]
    public static int ENEMY_TRICE_HIT = 33;
    [System.NonSerialized]
    public static int ENEMY_TREX_ENTER = 34;
    [System.NonSerialized]
    public static int ENEMY_TREX_BITE = 35;
    [System.NonSerialized]
    public static int METEOR_WHISTLE = 36;
    /// <summary>
    /// Shared "nothing" value for currentMusic and fadeState; no sound id matches it, so
    /// PlaySoundFX(NONE) plays nothing.
    /// </summary>
    [System.NonSerialized]
    public static int NONE = -1;

    // audio media
    [System.NonSerialized]
    static AudioSource aSourceMusic = null;
    /// <summary>
    /// Static copies of the inspector sources, so static methods can reach them without an
    /// instance; they stay null until Awake runs.
    /// </summary>
    [System.NonSerialized]
    static AudioSource aSourceSounds = null;
    [System.NonSerialized]
    static AudioClip menuMusicClip = null;
    [System.NonSerialized]
    static AudioClip inGameMusicClip = null;
    [System.NonSerialized]
    static AudioClip uiButtonPressedSFX = null;
    [System.NonSerialized]
    static AudioClip uiButtonSpPressedSFX = null;
    [System.NonSerialized]
    static AudioClip uiPauseSFX = null;
    [System.NonSerialized]
    static AudioClip uiShowTitleSFX = null;
    [System.NonSerialized]
    static AudioClip uiTouchToStartSFX = null;
    [System.NonSerialized]
    static AudioClip uiClearDataSFX = null;
    [System.NonSerialized]
    static AudioClip uiMissionCompleteSFX = null;
    [System.NonSerialized]
    static AudioClip bonusCoinSFX = null;
    [System.NonSerialized]
    static AudioClip bonusStarSFX = null;
    [System.NonSerialized]
    static AudioClip bonusMagnetSFX = null;
    [System.NonSerialized]
    static AudioClip bonusWeaponSFX = null;
    [System.NonSerialized]
    static AudioClip bonusGirlSFX = null;
    [System.NonSerialized]
    static AudioClip playerCrashSFX = null;
    [System.NonSerialized]
    static AudioClip playerDamageSFX = null;
    [System.NonSerialized]
    static AudioClip playerJumpSFX = null;
    [System.NonSerialized]
    static AudioClip playerFootstepSFX = null;
    [System.NonSerialized]
    static AudioClip playerInvincibilitySFX = null;
    [System.NonSerialized]
    static AudioClip specialModeEnterSFX = null;
    [System.NonSerialized]
    static AudioClip specialModeFootstepSFX = null;
    [System.NonSerialized]
    static AudioClip wpnAxeShootSFX = null;
    [System.NonSerialized]
    static AudioClip wpnBoomerangShootSFX = null;
    [System.NonSerialized]
    static AudioClip wpnSpearShootSFX = null;
    [System.NonSerialized]
    static AudioClip wpnTorchShootSFX = null;
    [System.NonSerialized]
    static AudioClip wpnStoneShootSFX = null;
    [System.NonSerialized]
    static AudioClip wpnDisarmedSFX = null;
    [System.NonSerialized]
    static AudioClip obstacleDestroySFX = null;
    [System.NonSerialized]
    static AudioClip boxWoodShatterSFX = null;
    [System.NonSerialized]
    static AudioClip boxMetalHitSFX = null;
    [System.NonSerialized]
    static AudioClip boxExplodeSFX = null;
    [System.NonSerialized]
    static AudioClip enemySmash01SFX = null;
    [System.NonSerialized]
    static AudioClip enemySmash02SFX = null;
    [System.NonSerialized]
    static AudioClip enemySmash03SFX = null;
    [System.NonSerialized]
    static AudioClip enemyShoot01SFX = null;
    [System.NonSerialized]
    static AudioClip enemyShoot02SFX = null;
    [System.NonSerialized]
    static AudioClip enemyDeath01SFX = null;
    [System.NonSerialized]
    static AudioClip enemyDeath02SFX = null;
    [System.NonSerialized]
    static AudioClip enemyDeath03SFX = null;
    [System.NonSerialized]
    static AudioClip enemyDeath04SFX = null;
    [System.NonSerialized]
    static AudioClip enemyDeath05SFX = null;
    [System.NonSerialized]
    static AudioClip enemyTriceHitSFX = null;
    [System.NonSerialized]
    static AudioClip enemyTRexEnterSFX = null;
    [System.NonSerialized]
    static AudioClip enemyTRexBiteSFX = null;
    [System.NonSerialized]
    static AudioClip meteorWhistleSFX = null;

    // music handler
    [System.NonSerialized]
    static int currentMusic = NONE;
    /// <summary>
    /// Volume the music fades back up to; captured from the music source in Awake, so an inspector
    /// volume of 0.8 makes 0.8 the ceiling for MUSIC_FADE_IN.
    /// </summary>
    [System.NonSerialized]
    static float defaultMusicVolume = 1;
    /// <summary>
    /// Fade states kept as plain ints; only one fade can be pending, and a new request replaces the
    /// old one at once, from the current volume.
    /// </summary>
    [System.NonSerialized]
    public static int MUSIC_FADE_OUT_THEN_PLAY = 1;
    [System.NonSerialized]
    public static int MUSIC_FADE_OUT_THEN_PAUSE = 2;
    [System.NonSerialized]
    public static int MUSIC_FADE_OUT_THEN_STOP = 3;
    [System.NonSerialized]
    public static int MUSIC_FADE_IN = 0;
    /// <summary>
    /// NONE means no fade is running; Update also uses this to decide whether it may skip its work
    /// while the game is paused.
    /// </summary>
    [System.NonSerialized]
    public static int fadeState = NONE;

    /// <summary>
    /// Resets the static fade and music state because statics outlive scene loads, then publishes
    /// this instance's sources for the static methods.
    /// </summary>
    public void Awake()
    {
        fadeState = NONE;
        currentMusic = NONE;

        aSourceMusic = this.ASMusic;
        aSourceSounds = this.ASSounds;
        // Read after the source is copied so the fade-in ceiling matches the volume set on the
        // scene object.
        defaultMusicVolume = aSourceMusic.volume;
    }

    /// <summary>
    /// Loads clips needed by the menu; the music and button clips are loaded only when still null,
    /// so they survive repeated calls, while the title clip is reloaded on every call.
    /// </summary>
    public static void LoadMenuAssets()
    {
        if (menuMusicClip == null)
        {
            // Random.Range with int bounds excludes the upper bound, so the roll is 1 to 100 and
            // each branch covers half the rolls.
            int randomNum = UnityEngine.Random.Range(1, 101);
            if (randomNum <= 50)
                menuMusicClip = (AudioClip)Resources.Load("Audio/swing_the_bongos_60_loop");
            else if (randomNum <= 100)
                menuMusicClip = (AudioClip)Resources.Load("Audio/swing_the_bongos_60_loop");
        }

        // The button-press clip is never cleared by either Unload method, so once loaded it stays
        // available in menu and in game.
        if (uiButtonPressedSFX == null)
            uiButtonPressedSFX = (AudioClip)Resources.Load("Audio/SFX/ui_button_pressed");

        uiShowTitleSFX = (AudioClip)Resources.Load("Audio/SFX/ui_show_title");

        // references only
        uiTouchToStartSFX = uiShowTitleSFX;
        // These ids share the title clip, so they must be set after uiShowTitleSFX is loaded; set
        // earlier, they would keep the previous value.
        uiClearDataSFX = uiShowTitleSFX;
    }

    /// <summary>
    /// Loads every in-game clip; only the in-game music keeps an existing clip, and the rest are
    /// reloaded each call. Call it before the in-game sound ids are played, since PlaySoundFX reads
    /// these fields directly.
    /// </summary>
    public static void LoadInGameAssets()
    {
        // Same half-and-half roll as the menu music, done only while no in-game music clip is
        // held.
        if (inGameMusicClip == null)
        {
            int randomNum = UnityEngine.Random.Range(1, 101);
            if (randomNum <= 50)
                inGameMusicClip = (AudioClip)Resources.Load("Audio/swing_the_bongos_60_loop");
            else if (randomNum <= 100)
                inGameMusicClip = (AudioClip)Resources.Load("Audio/swing_the_bongos_60_loop");
        }
        
        uiButtonSpPressedSFX = (AudioClip)Resources.Load("Audio/SFX/ui_button_special_pressed");
        // The pause sound loads the same resource path as the menu title sound, but into its own
        // field, so unloading the menu assets does not clear it.
        uiPauseSFX = (AudioClip)Resources.Load("Audio/SFX/ui_show_title");
        uiMissionCompleteSFX = (AudioClip)Resources.Load("Audio/SFX/ui_mission_complete");

        bonusCoinSFX = (AudioClip)Resources.Load("Audio/SFX/bonus_coin");
        bonusStarSFX = (AudioClip)Resources.Load("Audio/SFX/bonus_star");
        bonusMagnetSFX = (AudioClip)Resources.Load("Audio/SFX/bonus_magnet");
        bonusWeaponSFX = (AudioClip)Resources.Load("Audio/SFX/bonus_weapon");
        bonusGirlSFX = (AudioClip)Resources.Load("Audio/SFX/bonus_girl");

        playerCrashSFX = (AudioClip)Resources.Load("Audio/SFX/player_crash");
        playerDamageSFX = (AudioClip)Resources.Load("Audio/SFX/player_damage");
        playerJumpSFX = (AudioClip)Resources.Load("Audio/SFX/player_jump");
        playerInvincibilitySFX = (AudioClip)Resources.Load("Audio/SFX/player_invincibility");

        specialModeEnterSFX = (AudioClip)Resources.Load("Audio/SFX/special_mode_enter");

        wpnAxeShootSFX = (AudioClip)Resources.Load("Audio/SFX/wpn_axe_shoot");
        wpnBoomerangShootSFX = (AudioClip)Resources.Load("Audio/SFX/wpn_boomerang_shoot");
        wpnSpearShootSFX = (AudioClip)Resources.Load("Audio/SFX/wpn_spear_shoot");
        // Must follow the axe load; moving it above would copy the previous axe value, which is
        // null after UnloadInGameAssets.
        wpnTorchShootSFX = wpnAxeShootSFX; // reference only
        wpnStoneShootSFX = (AudioClip)Resources.Load("Audio/SFX/wpn_stone_shoot");
        wpnDisarmedSFX = (AudioClip)Resources.Load("Audio/SFX/wpn_disarmed");

        obstacleDestroySFX = (AudioClip)Resources.Load("Audio/SFX/obstacle_destroy");

        boxWoodShatterSFX = (AudioClip)Resources.Load("Audio/SFX/box_wood_shatter");
        boxMetalHitSFX = (AudioClip)Resources.Load("Audio/SFX/box_metal_hit");
        boxExplodeSFX = (AudioClip)Resources.Load("Audio/SFX/box_explode");

        enemySmash01SFX = (AudioClip)Resources.Load("Audio/SFX/enemy_smash_01");
        enemySmash02SFX = (AudioClip)Resources.Load("Audio/SFX/enemy_smash_02");
        enemySmash03SFX = (AudioClip)Resources.Load("Audio/SFX/enemy_smash_03");

        enemyShoot01SFX = (AudioClip)Resources.Load("Audio/SFX/enemy_shoot_01");
        enemyShoot02SFX = (AudioClip)Resources.Load("Audio/SFX/enemy_shoot_02");

        enemyDeath01SFX = (AudioClip)Resources.Load("Audio/SFX/enemy_death_01");
        enemyDeath02SFX = (AudioClip)Resources.Load("Audio/SFX/enemy_death_02");
        enemyDeath03SFX = (AudioClip)Resources.Load("Audio/SFX/enemy_death_03");
        enemyDeath04SFX = (AudioClip)Resources.Load("Audio/SFX/enemy_death_04");
        enemyDeath05SFX = (AudioClip)Resources.Load("Audio/SFX/enemy_death_05");
        
        enemyTriceHitSFX = (AudioClip)Resources.Load("Audio/SFX/enemy_trice_hit");

        enemyTRexEnterSFX = (AudioClip)Resources.Load("Audio/SFX/enemy_trex_enter");
        enemyTRexBiteSFX = (AudioClip)Resources.Load("Audio/SFX/enemy_trex_bite");

        meteorWhistleSFX = (AudioClip)Resources.Load("Audio/SFX/meteor_whistle");
    }

    /// <summary>
    /// Drops the menu clip references; the music source's own clip is not cleared here, and the
    /// next LoadMenuAssets call rolls for the menu music again because menuMusicClip is null.
    /// </summary>
    public static void UnloadMenuAssets()
    {
        menuMusicClip = null;

        uiShowTitleSFX = null;

        uiTouchToStartSFX = null;
        uiClearDataSFX = null;
    }

    /// <summary>
    /// Clears every field that LoadInGameAssets sets, plus inGameMusicClip, so the next
    /// LoadInGameAssets rolls and loads everything again. The effect ids stay without clips until
    /// that call.
    /// </summary>
    public static void UnloadInGameAssets()
    {
        inGameMusicClip = null;
        
        uiButtonSpPressedSFX = null;
        uiPauseSFX = null;
        uiMissionCompleteSFX = null;

        bonusCoinSFX = null;
        bonusStarSFX = null;
        bonusMagnetSFX = null;
        bonusWeaponSFX = null;
        bonusGirlSFX = null;
        
        playerCrashSFX = null;
        playerDamageSFX = null;
        playerJumpSFX = null;
        playerInvincibilitySFX = null;

        specialModeEnterSFX = null;

        wpnAxeShootSFX = null;
        wpnBoomerangShootSFX = null;
        wpnSpearShootSFX = null;
        wpnTorchShootSFX = null;
        wpnStoneShootSFX = null;
        wpnDisarmedSFX = null;

        obstacleDestroySFX = null;

        boxWoodShatterSFX = null;
        boxMetalHitSFX = null;
        boxExplodeSFX = null;

        enemySmash01SFX = null;
        enemySmash02SFX = null;
        enemySmash03SFX = null;

        enemyShoot01SFX = null;
        enemyShoot02SFX = null;

        enemyDeath01SFX = null;
        enemyDeath02SFX = null;
        enemyDeath03SFX = null;
        enemyDeath04SFX = null;
        enemyDeath05SFX = null;
        
        enemyTriceHitSFX = null;

        enemyTRexEnterSFX = null;
        enemyTRexBiteSFX = null;

        meteorWhistleSFX = null;
    }

    /// <summary>
    /// Drives the fade state machine once per frame: fading out steps toward zero and then acts,
    /// and fading in steps back toward defaultMusicVolume and then clears fadeState.
    /// </summary>
    public void Update()
    {
        // While the game is paused and nothing is fading, nothing happens; a pending fade still
        // runs during pause so that PauseMusic can finish silencing the music.
        if (LoopHandler.gameInPause == true && fadeState == NONE)
            return;

        float deltaTime = Time.deltaTime;
        // Caps the step at 1/16 second so a long frame cannot jump the volume; at 10 fps a 0.1 s
        // frame counts as 0.0625, so a fade-out at rate 2 drops 0.125 instead of 0.2.
        if (deltaTime > .0625f) deltaTime = .0625f;

        // Fade-out-then-play runs at 2 volume units per second, so from a volume of 1 it reaches
        // silence in about half a second, capped frames aside.
        if (fadeState == MUSIC_FADE_OUT_THEN_PLAY)
        {
            aSourceMusic.volume -= deltaTime * 2;
            if (aSourceMusic.volume <= 0f)
            {
                aSourceMusic.volume = 0f;
                // Switching to MUSIC_FADE_IN here chains the fade-out straight into the fade-in on
                // the next frame.
                fadeState = MUSIC_FADE_IN;

                // currentMusic is NONE when PlayMusic found the requested clip already loaded, so
                // the clip is kept and only the fade-out and fade-in run; otherwise the clip
                // matching the id is swapped in at zero volume.
                if (currentMusic != NONE)
                {
                    if (currentMusic == MENU_MUSIC)
                        aSourceMusic.clip = menuMusicClip;
                    else if (currentMusic == INGAME_MUSIC)
                        aSourceMusic.clip = inGameMusicClip;
                }

                // Play starts at zero volume so the fade-in is audible from silence; with
                // LoopHandler.enableMusic not equal to 1, the source stays silent while its volume
                // still climbs.
                if (LoopHandler.enableMusic == 1 && aSourceMusic.isPlaying == false)
                    aSourceMusic.Play();
            }
        }
        else if (fadeState == MUSIC_FADE_OUT_THEN_PAUSE)
        {
            // Pause and stop fade at 4 units per second, twice the play rate, so from a volume of
            // 1 the music goes quiet in about a quarter second.
            aSourceMusic.volume -= deltaTime * 4;
            if (aSourceMusic.volume <= 0f)
            {
                aSourceMusic.volume = 0;
                // Unlike the play branch, this ends the fade at zero volume, so a later PlayMusic
                // is needed to start the fade-out-then-fade-in path that restores the volume.
                fadeState = NONE;
                
                if (currentMusic != NONE)
                {
                    if (currentMusic == MENU_MUSIC)
                        aSourceMusic.clip = menuMusicClip;
                    else if (currentMusic == INGAME_MUSIC)
                        aSourceMusic.clip = inGameMusicClip;
                }

                // Pause keeps the playback position, so a later Play on the same clip resumes
                // where it left off.
                if (aSourceMusic.isPlaying == true)
                    aSourceMusic.Pause();
            }
        }
        else if (fadeState == MUSIC_FADE_OUT_THEN_STOP)
        {
            aSourceMusic.volume -= deltaTime * 4;
            if (aSourceMusic.volume <= 0f)
            {
                aSourceMusic.volume = 0f;
                fadeState = NONE;
                
                if (currentMusic != NONE)
                {
                    if (currentMusic == MENU_MUSIC)
                        aSourceMusic.clip = menuMusicClip;
                    else if (currentMusic == INGAME_MUSIC)
                        aSourceMusic.clip = inGameMusicClip;
                }

                if (aSourceMusic.isPlaying == true)
                    aSourceMusic.Stop();
            }
        }
        else if (fadeState == MUSIC_FADE_IN)
        {
            // Rises at 2 units per second; starting from 0 with a default volume of 1 it needs
            // about half a second.
            aSourceMusic.volume += deltaTime * 2;
            if (aSourceMusic.volume >= defaultMusicVolume)
            {
                // Clamps any overshoot, because the last step can pass the ceiling; with a default
                // of 0.8, a step from 0.75 to 0.875 is set back to 0.8.
                aSourceMusic.volume = defaultMusicVolume;
                fadeState = NONE;
            	
            	// Second chance to start playback, for when the source was not playing when the
            	// fade-in began, as happens after a fade-out-then-play that found music disabled.
            	if (LoopHandler.enableMusic == 1 && aSourceMusic.isPlaying == false)
                    aSourceMusic.Play();
            }
        }
    }

    /// <summary>
    /// Play music.
    /// </summary>
    public static void PlayMusic(int music)
    {
        // check for the current music
        if (music == MENU_MUSIC)
        {
            // A different clip is swapped in by Update after the fade-out; the same clip keeps
            // playing, and only its volume dips and recovers.
            if (aSourceMusic.clip != menuMusicClip)
            {
                fadeState = MUSIC_FADE_OUT_THEN_PLAY;
                currentMusic = music;
            }
            else
            {
                // currentMusic set to NONE tells Update to keep the current clip, so replaying the
                // same menu music only dips and restores the volume.
                fadeState = MUSIC_FADE_OUT_THEN_PLAY;
                currentMusic = NONE;
            }
        }
        else if (music == INGAME_MUSIC)
        {
            if (aSourceMusic.clip != inGameMusicClip)
            {
                fadeState = MUSIC_FADE_OUT_THEN_PLAY;
                currentMusic = music;
            }
            else if (LoopHandler.gameInPause == false)
            {
                // Only reached while the game is not paused; requesting the loaded in-game clip
                // during pause sets no fade, so the music stays paused.
                fadeState = MUSIC_FADE_OUT_THEN_PLAY;
                currentMusic = NONE;
            }
        }
    }

    /// <summary>
    /// Pause current music.
    /// </summary>
    public static void PauseMusic()
    {
        // The fade runs in Update, and the pause happens only once the volume reaches zero; a
        // later PlayMusic or StopMusic call before then replaces this request.
        fadeState = MUSIC_FADE_OUT_THEN_PAUSE;
    }

    /// <summary>
    /// Stop current music.
    /// </summary>
    public static void StopMusic()
    {
        // Like PauseMusic but ends with Stop, which sends the clip back to its start instead of
        // keeping the position.
        fadeState = MUSIC_FADE_OUT_THEN_STOP;
    }

    /// <summary>
    /// Play sound clip on sound effects AudioSource.
    /// </summary>
    public static void PlaySoundFX(int sfx)
    {
        // A single check covers every effect when LoopHandler.enableSound is 0; any value other
        // than 0 lets sounds through.
        if (LoopHandler.enableSound == 0)
            return;
            
        if (sfx == UI_BUTTON_PRESSED)
            aSourceSounds.PlayOneShot(uiButtonPressedSFX);
        else if (sfx == UI_BUTTON_SP_PRESSED)
            aSourceSounds.PlayOneShot(uiButtonSpPressedSFX);
        else if (sfx == UI_PAUSE)
            aSourceSounds.PlayOneShot(uiPauseSFX);
        else if (sfx == UI_SHOW_TITLE)
            aSourceSounds.PlayOneShot(uiShowTitleSFX);
        else if (sfx == UI_TOUCH_TO_START)
            aSourceSounds.PlayOneShot(uiTouchToStartSFX);
        else if (sfx == UI_CLEAR_DATA)
            aSourceSounds.PlayOneShot(uiClearDataSFX);
        else if (sfx == UI_MISSION_COMPLETE)
            aSourceSounds.PlayOneShot(uiMissionCompleteSFX);
        else if (sfx == BONUS_COIN)
            aSourceSounds.PlayOneShot(bonusCoinSFX);
        else if (sfx == BONUS_STAR)
            aSourceSounds.PlayOneShot(bonusStarSFX);
        else if (sfx == BONUS_MAGNET)
            aSourceSounds.PlayOneShot(bonusMagnetSFX);
        else if (sfx == BONUS_WEAPON)
            aSourceSounds.PlayOneShot(bonusWeaponSFX);
        else if (sfx == BONUS_GIRL)
            aSourceSounds.PlayOneShot(bonusGirlSFX);
        else if (sfx == PLAYER_CRASH)
        {
            aSourceSounds.PlayOneShot(playerCrashSFX);
            // Plays the damage clip over the crash clip, since PlayOneShot lets clips overlap,
            // unless PlayerHandler.enableLifeUp is true.
            if (PlayerHandler.enableLifeUp == false)
                aSourceSounds.PlayOneShot(playerDamageSFX);
        }
        else if (sfx == PLAYER_JUMP)
            aSourceSounds.PlayOneShot(playerJumpSFX);
        else if (sfx == PLAYER_INVINCIBILITY)
            aSourceSounds.PlayOneShot(playerInvincibilitySFX);
        else if (sfx == SPECIAL_MODE_ENTER)
            aSourceSounds.PlayOneShot(specialModeEnterSFX);
        else if (sfx == WPN_AXE_SHOOT)
            aSourceSounds.PlayOneShot(wpnAxeShootSFX);
        else if (sfx == WPN_BOOMERANG_SHOOT)
            aSourceSounds.PlayOneShot(wpnBoomerangShootSFX);
        else if (sfx == WPN_SPEAR_SHOOT)
            aSourceSounds.PlayOneShot(wpnSpearShootSFX);
        else if (sfx == WPN_TORCH_SHOOT)
            aSourceSounds.PlayOneShot(wpnTorchShootSFX);
        else if (sfx == WPN_STONE_SHOOT)
            aSourceSounds.PlayOneShot(wpnStoneShootSFX);
        else if (sfx == WPN_DISARMED)
            aSourceSounds.PlayOneShot(wpnDisarmedSFX);
        else if (sfx == OBSTACLE_DESTROY)
            aSourceSounds.PlayOneShot(obstacleDestroySFX);
        else if (sfx == BOX_WOOD_SHATTER)
            aSourceSounds.PlayOneShot(boxWoodShatterSFX);
        else if (sfx == BOX_METAL_HIT)
            aSourceSounds.PlayOneShot(boxMetalHitSFX);
        else if (sfx == BOX_EXPLOSION)
            aSourceSounds.PlayOneShot(boxExplodeSFX);
        else if (sfx == ENEMY_SMASH)
        {
            // The int bounds 0 to 3 give 0, 1 or 2, so each smash clip has a one-in-three chance;
            // the else branch catches 2.
            int randomNum = UnityEngine.Random.Range(0, 3);
            if (randomNum == 0)
                aSourceSounds.PlayOneShot(enemySmash01SFX);
            else if (randomNum == 1)
                aSourceSounds.PlayOneShot(enemySmash02SFX);
            else
                aSourceSounds.PlayOneShot(enemySmash03SFX);
        }
        else if (sfx == ENEMY_SHOOT_01)
            aSourceSounds.PlayOneShot(enemyShoot01SFX);
        else if (sfx == ENEMY_SHOOT_02)
            aSourceSounds.PlayOneShot(enemyShoot02SFX);
        else if (sfx == ENEMY_DEATH_01)
        {
            // Picks one of the first two death clips, each half the time, since the roll is 0 or
            // 1.
            int randomNum = UnityEngine.Random.Range(0, 2);
            if (randomNum == 0)
                aSourceSounds.PlayOneShot(enemyDeath01SFX);
            else if (randomNum == 1)
                aSourceSounds.PlayOneShot(enemyDeath02SFX);
        }
        else if (sfx == ENEMY_DEATH_02)
        {
            // Same coin flip for the next pair of death clips; ENEMY_DEATH_03 below always uses
            // the fifth clip.
            int randomNum = UnityEngine.Random.Range(0, 2);
            if (randomNum == 0)
                aSourceSounds.PlayOneShot(enemyDeath03SFX);
            else if (randomNum == 1)
                aSourceSounds.PlayOneShot(enemyDeath04SFX);
        }
        else if (sfx == ENEMY_DEATH_03)
            aSourceSounds.PlayOneShot(enemyDeath05SFX);
        else if (sfx == ENEMY_TRICE_HIT)
            aSourceSounds.PlayOneShot(enemyTriceHitSFX);
        else if (sfx == ENEMY_TREX_ENTER)
            aSourceSounds.PlayOneShot(enemyTRexEnterSFX);
        else if (sfx == ENEMY_TREX_BITE)
            aSourceSounds.PlayOneShot(enemyTRexBiteSFX);
        else if (sfx == METEOR_WHISTLE)
            aSourceSounds.PlayOneShot(meteorWhistleSFX);
    }
}

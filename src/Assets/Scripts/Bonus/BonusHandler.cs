/*
 * Runs one pooled pickup (coin, star, magnet, weapon or girl) through a small state machine. Start
 * caches references and returns the pickup to the pool by deactivating its parent, so it stays
 * hidden until InitElement places the parent, resets state to BORN and reactivates it. Update
 * promotes BORN to LIVE on the next frame, animates LIVE pickups, pulls coins toward a magnet
 * field and frees DEAD ones. A player trigger marks the pickup DEAD and writes its reward into the
 * static ScoreHandler, PlayerHandler and LoopHandler state. Pickups other than the girl also
 * return to the pool once they leave the screen after being seen.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

[Serializable]
public class BonusHandler : MonoBehaviour
{
    // TYPE CONSTANTS
    [NonSerialized] public static int    NONE               = -1;
    [NonSerialized] public static int    BORN               = 0;
    [NonSerialized] public static int    LIVE               = 1;
    [NonSerialized] public static int    DEAD               = 2;
    /// <summary>
    /// Used as a subState: the coin is inside a magnet field and follows it.
    /// </summary>
    [NonSerialized] public static int    REACH_PLAYER       = 3;

    [NonSerialized] public static int    TYPE_COIN          = 0;
    [NonSerialized] public static int    TYPE_STAR          = 1;
    [NonSerialized] public static int    TYPE_MAGNET        = 2;
    [NonSerialized] public static int    TYPE_WEAPON        = 3;
    [NonSerialized] public static int    TYPE_GIRL          = 4;

    // POINTS CONSTANT
    [NonSerialized] public static int    COIN_SCORE         = 1;
    [NonSerialized] public static int    STAR_SCORE         = 100;
    [NonSerialized] public static int    MAGNET_SCORE       = 10;
    [NonSerialized] public static int    GIRL_SCORE         = 50;

    // ASSETS
    public Transform    shadowTransform;
    /// <summary>
    /// True while pooled; InitElement clears it and FreeElement sets it.
    /// </summary>
    public bool         isFree;
    public int          bonusType;
    public int          state;
    int                 subState;
    /// <summary>
    /// Set once the pickup has been on screen. OnBecameInvisible frees only after this, so a pickup
    /// spawned off screen is not freed early.
    /// </summary>
    public bool         isVisible;

    // GLOBAL MOVEMENT
    float               acc;
    float               baseScale;
    /// <summary>
    /// Phase of the star and magnet scale pulse. It is never reset, so the pulse continues across
    /// reuses.
    /// </summary>
    float               angleRot;
    Vector3             dirVec;


    // CACHED REFERENCES
    Transform           objectTransform;
    Renderer            objectRenderer;
    Transform           magnetTransform;

    public BonusHandler()
    {
        isFree = true;

        bonusType = NONE;
        state = NONE;
        subState = NONE;

        dirVec = Vector3.zero;
    }

    /// <summary>
    /// Empty hooks called from Start and OnDestroy; being virtual, a subclass may override them.
    /// </summary>
    public virtual void LoadInGameAssets()
    {
    }

    public virtual void UnloadInGameAssets()
    {
    }

    public virtual void FreeElement()
    {
        isFree = true;
        isVisible = false;

        // Deactivating the parent also stops this child's Update until InitElement reactivates it.
        objectTransform.parent.gameObject.SetActive( false );
    }

    /// <summary>
    /// Requires Start to have run, since objectTransform is set there. pos moves the parent, while
    /// rot is applied locally to this object.
    /// </summary>
    public virtual void InitElement( Vector3 pos, Vector3 rot )
    {
        isFree = false;
        state = BORN;
        subState = NONE;

        objectTransform.parent.position = pos;
        objectTransform.localEulerAngles = rot;
        // Weapons and girls keep their current scale.
        if( (bonusType != TYPE_WEAPON) && (bonusType != TYPE_GIRL) ) objectTransform.localScale = new Vector3( 1.0f, 1.0f, 1.0f );

        //  SHADOWs
        float yPos = ElementsGenerator.currentYGenPos + 0.01f;
        Vector3 shadowPos = shadowTransform.position;
        shadowPos.y = yPos;
        shadowTransform.position = shadowPos;

        acc = 0;

        objectTransform.parent.gameObject.SetActive( true );

        if( bonusType == TYPE_GIRL ) AudioManager.PlaySoundFX( AudioManager.BONUS_GIRL );
    }


    public virtual void Start()
    {
        objectTransform = transform;
        objectRenderer = renderer;

        // Only the x scale is read; the pulse and resets use it for all three axes.
        baseScale = objectTransform.localScale.x;

        LoadInGameAssets();
        // Every pickup starts in the pool, hidden.
        FreeElement();
    }

    public virtual void Update()
    {
        if( LoopHandler.gameInPause ) return;

        float deltaTime = Time.deltaTime;
        if( deltaTime > 0.0625f ) deltaTime = 0.0625f;

        // BORN lasts one frame. Triggers are ignored until LIVE, so a pickup cannot be collected
        // on its spawn frame.
        if( state == BORN )
        {
            state = LIVE;
        }
        else if( state == LIVE )
        {
            // AUTO BONUS ROTATION

            if( bonusType == TYPE_COIN ) objectTransform.Rotate( 0, deltaTime * 400, 0 );
            else if( bonusType == TYPE_WEAPON ) objectTransform.Rotate( 0, deltaTime * 200, deltaTime * 100 );
            else if( bonusType != TYPE_GIRL ) objectTransform.Rotate( 0, 0, deltaTime * 200 );

            // AUTO SCALE and SHADOW ROTATION

            if( bonusType == TYPE_STAR || bonusType == TYPE_MAGNET )
            {
                angleRot += deltaTime;
                // Period is 2π/12 ≈ 0.52 s. At angleRot ≈ 0.131, sin is 1, so x and y grow by 0.5.
                // Negative halves are reset below, so the pickup only swells.
                float theScale = Mathf.Sin( angleRot * 12 ) * 0.5f;
                objectTransform.localScale = new Vector3( baseScale, baseScale, baseScale ) + new Vector3( theScale, theScale, 0 );

                if( objectTransform.localScale.x < baseScale )
                    objectTransform.localScale = new Vector3( baseScale, baseScale, baseScale );
            }

            if( bonusType == TYPE_WEAPON ) shadowTransform.Rotate( 0, 0, deltaTime * 200 );


            // MAGNET EFFECT

            if( (bonusType == TYPE_COIN) && (subState == REACH_PLAYER) )
            {
                // If the magnet is gone or inactive, or the player has a cause of death, subState
                // drops to NONE and the coin stops where it is.
                if( (magnetTransform != null) && magnetTransform.gameObject.activeSelf && (PlayerHandler.causeOfDeath == PlayerHandler.NONE) )
                {
                    if( !PlayerHandler.enablePtero )
                    {
                        dirVec.x = magnetTransform.position.x - objectTransform.position.x;
                        // Aims 1.5 units above the magnet's origin; in ptero mode it aims at the
                        // ptero's position.
                        dirVec.y = ( magnetTransform.position.y + 1.5f ) - objectTransform.position.y;
                        dirVec.z = magnetTransform.position.z - objectTransform.position.z;
                    }
                    else if( PlayerHandler.enablePtero )
                    {
                        dirVec.x = PlayerHandler.pteroTransform.position.x - objectTransform.position.x;
                        dirVec.y = PlayerHandler.pteroTransform.position.y - objectTransform.position.y;
                        dirVec.z = PlayerHandler.pteroTransform.position.z - objectTransform.position.z;
                    }

                    dirVec.Normalize();

                    // acc grows by 5 per second up to 10: after 1 s the coin moves 5 ×
                    // currentSpeed units per second, and after 2 s it moves 10 ×.
                    acc = Mathf.Clamp( acc + deltaTime * 5.0f, 0.0f, 10.0f );
                    Vector3 parentPos = objectTransform.parent.position;
                    parentPos.x += dirVec.x * deltaTime * acc * PlayerHandler.currentSpeed;
                    objectTransform.parent.position = parentPos;
                    parentPos = objectTransform.parent.position;
                    parentPos.y += dirVec.y * deltaTime * acc * PlayerHandler.currentSpeed;
                    objectTransform.parent.position = parentPos;
                    parentPos = objectTransform.parent.position;
                    parentPos.z += dirVec.z * deltaTime * acc * PlayerHandler.currentSpeed;
                    objectTransform.parent.position = parentPos;

                }
                else subState = NONE;
            }
        }
        else if( state == DEAD )
        {
            // Returns to the pool on the frame after pickup.
            FreeElement();
        }
    }

    public virtual void OnBecameVisible()
    {
        // Girls are excluded, so they are never freed for leaving the screen.
        if( isVisible == false && bonusType != TYPE_GIRL ) isVisible = true;
    }

    public virtual void OnBecameInvisible()
    {
        if( isVisible && bonusType != TYPE_GIRL ) FreeElement();
    }

    public virtual void OnDestroy()
    {
        UnloadInGameAssets();
    }

    public virtual void OnTriggerEnter( Collider other )
    {
        // The state becomes DEAD before rewards are given, so later triggers on the same pickup
        // are ignored.
        if( state == LIVE )
        {
            int layer = other.gameObject.layer;
            if( layer == StageHandler.PLAYER )
            {
                state = DEAD;

                if( bonusType == TYPE_COIN )
                {
                    ScoreHandler.ComputeScore( COIN_SCORE, false, Vector3.zero );
                    ScoreHandler.ShowCoins();

                    // The coin count comes from the tag, so COIN_03 adds 3. A coin with none of
                    // these tags still scores but adds no coins.
                    if( CompareTag(StageHandler.COIN_01) ) ScoreHandler.coinsCollectedCount += 1;
                    else if( CompareTag(StageHandler.COIN_02) ) ScoreHandler.coinsCollectedCount += 2;
                    else if( CompareTag(StageHandler.COIN_03) ) ScoreHandler.coinsCollectedCount += 3;
                    else if( CompareTag(StageHandler.COIN_04) ) ScoreHandler.coinsCollectedCount += 4;
                    else if( CompareTag(StageHandler.COIN_05) ) ScoreHandler.coinsCollectedCount += 5;

                    AudioManager.PlaySoundFX( AudioManager.BONUS_COIN );
                }
                else if( bonusType == TYPE_STAR )
                {
                    ScoreHandler.ComputeScore( STAR_SCORE, false, Vector3.zero );
                    ScoreHandler.ShowCoins();

                    ScoreHandler.starsPickedCount += 1;
                    // A star is also worth 50 coins.
                    ScoreHandler.coinsCollectedCount += 50;

                    AudioManager.PlaySoundFX( AudioManager.BONUS_STAR );
                }
                else if( bonusType == TYPE_MAGNET )
                {
                    ScoreHandler.ComputeScore( MAGNET_SCORE, false, Vector3.zero );

                    PlayerHandler.enableMagnet = true;
                    PlayerHandler.magnetTimer = 0;

                    AudioManager.PlaySoundFX( AudioManager.BONUS_MAGNET );
                }
                else if( bonusType == TYPE_WEAPON )
                {
                    AudioManager.PlaySoundFX( AudioManager.BONUS_WEAPON );

                    // Picking up an axe while no axe is enabled plays the sound and consumes the
                    // pickup but leaves weapons unchanged.
                    if( CompareTag(StageHandler.WPN_AXE) && !PlayerHandler.axeEnabled ) return;

                    // Only one weapon is active at a time. Any tag not matched below enables the
                    // axe, and axe shots are refilled in every case that reaches here.
                    PlayerHandler.axeEnabled = false;
                    PlayerHandler.rollingStoneEnabled = false;
                    PlayerHandler.boomerangEnabled = false;
                    PlayerHandler.torchEnabled = false;
                    PlayerHandler.spearEnabled = false;

                    if( CompareTag(StageHandler.WPN_BOOMERANG) )
                    {
                        PlayerHandler.boomerangEnabled = true;
                        PlayerHandler.currentBoomerangShoots = PlayerHandler.maxBoomerangShoots;
                    }
                    else if( CompareTag(StageHandler.WPN_SPEAR) )
                    {
                        PlayerHandler.spearEnabled = true;
                        PlayerHandler.currentSpearShoots = PlayerHandler.maxSpearShoots;
                    }
                    else if( CompareTag(StageHandler.WPN_TORCH) )
                    {
                        PlayerHandler.torchEnabled = true;
                        PlayerHandler.currentTorchShoots = PlayerHandler.maxTorchShoots;
                    }
                    else if( CompareTag(StageHandler.WPN_STONE) )
                    {
                        PlayerHandler.rollingStoneEnabled = true;
                        PlayerHandler.currentRollingStoneShoots = PlayerHandler.maxRollingStoneShoots;
                    }
                    else PlayerHandler.axeEnabled = true;

                    PlayerHandler.currentAxeShoots = PlayerHandler.maxAxeShoots;
                    LoopHandler.needWpnUIUpdate = true;
                }
                else if( bonusType == TYPE_GIRL )
                {
                    ScoreHandler.ComputeScore( GIRL_SCORE, false, Vector3.zero );
                    ScoreHandler.ShowCoins();

                    ScoreHandler.coinsCollectedCount += 5;

                    ScoreHandler.savedGirlsCount += 1;
                    LoopHandler.needGirlScoreText = true;

                    // Both special modes are rolled, in random order.
                    int modeOrder = Random.Range( 0, 2 );
                    if( modeOrder == 0 )
                    {
                        GenerateSpecialDinoMode();
                        GenerateSpecialMeteorsMode();
                    }
                    else
                    {
                        GenerateSpecialMeteorsMode();
                        GenerateSpecialDinoMode();
                    }

                    AudioManager.PlaySoundFX( AudioManager.BONUS_STAR );
                }
            }
            else if( layer == StageHandler.MAGNET_FIELD )
            {
                subState = REACH_PLAYER;
                magnetTransform = other.gameObject.transform;
            }
        }
    }

    /// <summary>
    /// Rolls for the invincibility button. The roll is skipped while that button is showing or
    /// while invincibility or any ptero, triceratops or T-rex mode is active.
    /// </summary>
    void GenerateSpecialDinoMode()
    {
        int rand = 0;
        int modeProb = LevelsConfigurator.SPECIAL_MODE_PROB;

        if( LoopHandler.showingInvincibilityButton || PlayerHandler.enableInvincibility ||
            PlayerHandler.enablePtero || PlayerHandler.enableTriceratops || PlayerHandler.enableTRex )
            return;

        rand = Random.Range( 0, 101 );
        // A roll of 0 to 100 succeeds on 1 to modeProb; with modeProb 10, that is 10 of 101
        // outcomes.
        if( (rand > 0) && (rand <= modeProb) )
            LoopHandler.needInvincibilityButton = true;
    }

    /// <summary>
    /// Rolls for the megabomb button, with the same odds. The roll is skipped while that button is
    /// showing or no megabombs remain.
    /// </summary>
    void GenerateSpecialMeteorsMode()
    {
        int rand = 0;
        int modeProb = LevelsConfigurator.SPECIAL_MODE_PROB;

        // MEGABOMBS MODE GENERATOR
        if( LoopHandler.showingMegabombButton || (LoopHandler.megabombCount <= 0) )
            return;

        rand = Random.Range( 0, 101 );
        if( (rand > 0) && (rand <= modeProb) )
            LoopHandler.needMegabombButton = true;
    }

}

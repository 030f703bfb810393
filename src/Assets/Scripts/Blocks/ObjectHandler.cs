/*
 * Drives small per-object effects selected by objectType: blinking traffic and flashing lights, a
 * scrolling river texture, sliding enter and exit doors, and a wall that fades once the player
 * touches it. Start caches the transform and renderer, disables the script of basic lights and
 * deactivates smoke below top quality. Update then runs only the branch for this object's type
 * while the game is not paused. Door animation is started by static flags shared by every door of
 * that type, and the fake wall is tinted when it becomes visible and restored when it leaves the
 * screen.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

[Serializable]
public class ObjectHandler : MonoBehaviour
{
    // TYPE CONSTANTS
    [NonSerialized] public static int    NONE               = -1;
    [NonSerialized] public static int    BASIC_LIGHT        = 1;
    [NonSerialized] public static int    FLASHING_LIGHT     = 2;
    [NonSerialized] public static int    PARTICLE_SMOKE     = 3;
    [NonSerialized] public static int    RIVER_FLOW         = 4;
    [NonSerialized] public static int    DOOR_ENTER         = 5;
    [NonSerialized] public static int    DOOR_EXIT          = 6;
    [NonSerialized] public static int    FAKE_WALL          = 7;
    [NonSerialized] public static int    PIT                = 8;

    /// <summary>
    /// Selects which effect Start, Update and the visibility and trigger callbacks apply.
    /// </summary>
    public int                  objectType;

    // TRAFFIC LIGHTS ANIMATION
    [NonSerialized] public static int TRAFFIC_LIGHT;

    // DOORS ANIMATION VAR
    [NonSerialized] public static bool  needDoorEnterAnim;
    /// <summary>
    /// Shared by all DOOR_EXIT objects. The first door whose left panel reaches x 8 clears it for
    /// all of them.
    /// </summary>
    [NonSerialized] public static bool  needDoorExitAnim;
    /// <summary>
    /// Time accumulated toward the next blink toggle.
    /// </summary>
    float               animTimer;
    /// <summary>
    /// Length of the current flashing phase. It starts at 0, so the first visible frame toggles at
    /// once.
    /// </summary>
    float               animTTL;
    /// <summary>
    /// Set by a player touching the fake wall; cleared when the wall leaves the screen.
    /// </summary>
    bool                startFading;


    // CACHED REFERENCES
    Transform           objectTransform;
    MeshRenderer        objectRenderer;
    MeshRenderer        parentRenderer;

    // DOORS
    public Transform    doorLeftTransform;
    public Transform    doorRightTransform;

    public ObjectHandler()
    {
        objectType = NONE;
    }

    // START
    public virtual void Start()
    {
        objectTransform = transform;
        // Smoke and doors skip the MeshRenderer cast; their Update branches never use
        // objectRenderer.
        if( (objectType != PARTICLE_SMOKE) && (objectType != DOOR_ENTER) && (objectType != DOOR_EXIT) )
            objectRenderer = (MeshRenderer)renderer;

        // The parent's renderer is cached so blinking only advances while the parent is on screen.
        if( (objectType == TRAFFIC_LIGHT) || (objectType == FLASHING_LIGHT) )
            parentRenderer = (MeshRenderer)objectTransform.parent.renderer;

        // Basic lights have no animation, so the script is disabled to stop its Update.
        if( objectType == BASIC_LIGHT ) enabled = false;
        else if( objectType == PARTICLE_SMOKE )
        {
            // Smoke is kept only at quality level 2.
            if( LoopHandler.gameBestQuality < 2 ) gameObject.SetActive( false );
        }
    }

    public virtual void Update()
    {
        if( LoopHandler.gameInPause ) return;

        float deltaTime = Time.deltaTime;
        if( deltaTime > 0.0625f ) deltaTime = 0.0625f;

        if( objectType == TRAFFIC_LIGHT )
        {
            animTimer += deltaTime;
            // The timer keeps growing while the parent is off screen. On return it toggles once
            // per frame, subtracting 0.5 each time: 1.6 s stored gives about three quick toggles.
            if( animTimer >= 0.5f && parentRenderer.isVisible )
            {
                animTimer -= 0.5f;

                if( objectRenderer.enabled ) objectRenderer.enabled = false;
                else                         objectRenderer.enabled = true;
            }
        }
        else if( objectType == FLASHING_LIGHT )
        {
            animTimer += deltaTime;
            if( animTimer >= animTTL && parentRenderer.isVisible )
            {
                animTimer -= animTTL;

                // In daytime the light is only switched off, and it stays off.
                if( StageHandler.envTime == StageHandler.ENV_DAY )
                {
                    if( objectRenderer.enabled ) objectRenderer.enabled = false;
                }
                else
                {
                    // Otherwise the light stays on for 0.25 to 2 s, then off for 0 to 0.25 s.
                    if( objectRenderer.enabled )
                    {
                        objectRenderer.enabled = false;
                        animTTL = Random.Range( 0.0f, 0.25f );
                    }
                    else
                    {
                        objectRenderer.enabled = true;
                        animTTL = Random.Range( 0.25f, 2.0f );
                    }
                }
            }
        }
        else
        {
            if( objectType == RIVER_FLOW )
            {
                // Scrolls at 0.35 texture widths per second, about 2.9 s per full loop.
                float xOffset = objectRenderer.material.mainTextureOffset.x + ( deltaTime * 0.35f );
                Vector2 texOffset = objectRenderer.material.mainTextureOffset;
                texOffset.x = xOffset;
                objectRenderer.material.mainTextureOffset = texOffset;
                // Wraps the offset back into 0 to 1, so 1.02 becomes 0.02.
                if( objectRenderer.material.mainTextureOffset.x >= 1.0f )
                {
                    float newXOffset = objectRenderer.material.mainTextureOffset.x - 1.0f;
                    texOffset = objectRenderer.material.mainTextureOffset;
                    texOffset.x = newXOffset;
                    objectRenderer.material.mainTextureOffset = texOffset;
                }
            }

            else if( objectType == DOOR_ENTER )
            {
                if( needDoorEnterAnim )
                {
                    // Panels move apart along world x at 1.5 units per second, left toward +x and
                    // right toward -x.
                    float posLeft = doorLeftTransform.position.x + ( deltaTime * 1.5f );
                    Vector3 leftPos = doorLeftTransform.position;
                    leftPos.x = posLeft;
                    doorLeftTransform.position = leftPos;

                    float posRight = doorRightTransform.position.x - ( deltaTime * 1.5f );
                    Vector3 rightPos = doorRightTransform.position;
                    rightPos.x = posRight;
                    doorRightTransform.position = rightPos;

                    // Only the left panel is checked. Starting from x 0, it arrives after 8 / 1.5
                    // ≈ 5.3 s, and then both panels snap back to x 0 and the flag is cleared.
                    if( doorLeftTransform.position.x >= 8.0f )
                    {
                        needDoorEnterAnim = false;
                        leftPos = doorLeftTransform.position;
                        leftPos.x = 0;
                        doorLeftTransform.position = leftPos;
                        rightPos = doorRightTransform.position;
                        rightPos.x = 0;
                        doorRightTransform.position = rightPos;
                    }
                }
            }

            else if( objectType == DOOR_EXIT )
            {
                if( needDoorExitAnim )
                {
                    // Same motion as the enter door, driven by needDoorExitAnim instead.
                    float posLeft = doorLeftTransform.position.x + ( deltaTime * 1.5f );
                    Vector3 leftPos = doorLeftTransform.position;
                    leftPos.x = posLeft;
                    doorLeftTransform.position = leftPos;

                    float posRight = doorRightTransform.position.x - ( deltaTime * 1.5f );
                    Vector3 rightPos = doorRightTransform.position;
                    rightPos.x = posRight;
                    doorRightTransform.position = rightPos;

                    if( doorLeftTransform.position.x >= 8.0f )
                    {
                        needDoorExitAnim = false;
                        leftPos = doorLeftTransform.position;
                        leftPos.x = 0;
                        doorLeftTransform.position = leftPos;
                        rightPos = doorRightTransform.position;
                        rightPos.x = 0;
                        doorRightTransform.position = rightPos;
                    }
                }
            }

            else if( objectType == FAKE_WALL )
            {
                if( startFading )
                {
                    // Alpha drops by 1 per second and is not clamped. From 0.921 it reaches 0
                    // after about 0.92 s.
                    float currAlpha = objectRenderer.material.color.a - deltaTime;
                    Color wallColor = objectRenderer.material.color;
                    wallColor.a = currAlpha;
                    objectRenderer.material.color = wallColor;
                }
            }
        }
    }

    /// <summary>
    /// Tints the wall by time of day, only on stage states 01 and 03. Alpha is set to 0.921
    /// afterwards because the three-argument Color has alpha 1.
    /// </summary>
    public virtual void OnBecameVisible()
    {
        if( objectType == FAKE_WALL )
        {
            if( StageHandler.envTime == StageHandler.ENV_DAY )
            {
                if( StageHandler.envState == StageHandler.STAGE_01_STATE || StageHandler.envState == StageHandler.STAGE_03_STATE )
                {
                    objectRenderer.material.color = new Color( 1.0f, 1.0f, 0.75f );

                    float newAlpha = 0.921f;
                    Color wallColor = objectRenderer.material.color;
                    wallColor.a = newAlpha;
                    objectRenderer.material.color = wallColor;
                }
            }
            else if( StageHandler.envTime == StageHandler.ENV_SUNSET )
            {
                if( StageHandler.envState == StageHandler.STAGE_01_STATE || StageHandler.envState == StageHandler.STAGE_03_STATE )
                {
                    objectRenderer.material.color = new Color( 1.0f, 0.5f, 0.5f );

                    float newAlpha = 0.921f;
                    Color wallColor = objectRenderer.material.color;
                    wallColor.a = newAlpha;
                    objectRenderer.material.color = wallColor;
                }
            }
            else if( StageHandler.envTime == StageHandler.ENV_NIGHT )
            {
                if( StageHandler.envState == StageHandler.STAGE_01_STATE || StageHandler.envState == StageHandler.STAGE_03_STATE )
                {
                    objectRenderer.material.color = new Color( 0.4f, 0.6f, 1.0f );

                    float newAlpha = 0.921f;
                    Color wallColor = objectRenderer.material.color;
                    wallColor.a = newAlpha;
                    objectRenderer.material.color = wallColor;
                }
            }
        }
    }

    public virtual void OnBecameInvisible()
    {
        if( objectType == FAKE_WALL )
        {
            // Stops the fade and restores alpha, so the wall is opaque again the next time it is
            // seen.
            startFading = false;
            float newAlpha = 0.921f;
            Color wallColor = objectRenderer.material.color;
            wallColor.a = newAlpha;
            objectRenderer.material.color = wallColor;
        }
    }

    public virtual void OnTriggerEnter( Collider other )
    {
        if( objectType == FAKE_WALL )
        {
            // Only the player layer starts the fade.
            int layer = other.gameObject.layer;
            if( layer == StageHandler.PLAYER )
                startFading = true;
        }
    }

}

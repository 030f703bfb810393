/*
 * Drives one pooled projectile of the kind chosen by the public type field: an axe, a rolling
 * stone, a boomerang, a torch, a spear or a fireball. InitElement reactivates it and places it
 * relative to the shooter position. It also loads speed, target scale and level-based hit points,
 * range or explosion size from LoopHandler. Update then runs a frame-by-frame state machine: BORN
 * moves the projectile while its child model grows, LIVE runs the per-type flight and its
 * sub-states, and DEAD shrinks and fades it before FreeElement deactivates it. The trigger
 * callbacks push the projectile to DEAD, or to a falling sub-state, on enemy contact; a player
 * death forces DEAD as well.
 */
using System;

[Serializable]
public class ShootHandler : UnityEngine.MonoBehaviour
{
    [NonSerialized]
    private static int BORN;
    /// <summary>
    /// Compared against the TYPE_* constants. A value matching none of them gets no flight in LIVE
    /// and no branch in DEAD, so Update never frees it.
    /// </summary>
    public int type;
    /// <summary>
    /// Holds BORN, LIVE or DEAD; subState holds the type-specific phase inside LIVE.
    /// </summary>
    private int state;
    private int subState;
    /// <summary>
    /// Uniform scale of childTransform at which BORN ends; DEAD shrinks from here back to 0.
    /// </summary>
    private float scaleToReach;
    /// <summary>
    /// Seconds since InitElement, summed from the clamped delta; only the rolling stone reads it,
    /// dying after ROLLING_STONE_TTL.
    /// </summary>
    private float shootTimer;
    private float speed;
    /// <summary>
    /// Downward speed subtracted from y each LIVE frame; the arcing types add gravity to it every
    /// frame, so their paths curve down.
    /// </summary>
    private float ySpeed;
    /// <summary>
    /// Every movement subtracts this vector (or its z part), so the projectile travels opposite to
    /// the axis it was taken from.
    /// </summary>
    private UnityEngine.Vector3 dirVec;
    /// <summary>
    /// Unit vector from the boomerang to the player, recomputed each frame while returning.
    /// </summary>
    private UnityEngine.Vector3 toPlayerVec;
    /// <summary>
    /// Seconds accumulated for the boomerang's sine wobble; reset on each InitElement so the wobble
    /// restarts.
    /// </summary>
    private float yRotAcc;
    /// <summary>
    /// Number of ENEMY_01 hits a stone or spear survives before dying; ENEMY_02 kills regardless.
    /// </summary>
    private int hp;
    /// <summary>
    /// Distance along z from the player at which a boomerang turns back or a spear dives or dies.
    /// </summary>
    private float maxRange;
    private float explosionSize;
    /// <summary>
    /// True while an axe fired with ABOVE is still rising to axeMaxY; it holds that axe in BORN
    /// even at full scale.
    /// </summary>
    private bool secondAxe;
    private float axeMaxY;
    /// <summary>
    /// Shared scratch vector reused for positions, Euler angles and scales, so no new vectors are
    /// allocated per frame.
    /// </summary>
    private UnityEngine.Vector3 tmpVec;
    /// <summary>
    /// False from InitElement until FreeElement; a pooled instance with this set can be handed out
    /// again.
    /// </summary>
    public bool isFree;
    /// <summary>
    /// Cached on the first InitElement; Update dereferences it, so InitElement has to run before
    /// the object updates.
    /// </summary>
    private UnityEngine.Transform objectTransform;
    public UnityEngine.Transform childTransform;
    public UnityEngine.GameObject torchExplosionGO;
    public TorchExplosionHandler torchExplosionScript;
    public UnityEngine.TrailRenderer trailRenderer;
    public UnityEngine.ParticleSystem fireParticles;
    public UnityEngine.Renderer flameGORenderer;
    public UnityEngine.ParticleSystem smokeParticles;
    /// <summary>
    /// Puts a fresh instance in BORN with no sub-state; static fields are initialized before any
    /// instance constructor runs, so NONE is already -1 here.
    /// </summary>
    public ShootHandler()
    {
        state = ShootHandler.BORN;
        subState = NONE;
        tmpVec = UnityEngine.Vector3.zero;
    }

    [NonSerialized]
    private static int NONE = -1;
    [NonSerialized]
    private static int LIVE = 1;
    [NonSerialized]
    private static int DEAD = 2;
    [NonSerialized]
    private static int ON_AIR = 3;
    [NonSerialized]
    private static int ON_FLOOR = 4;
    [NonSerialized]
    private static int ON_FALL = 5;
    [NonSerialized]
    private static int GO_FORWARD = 6;
    [NonSerialized]
    private static int REACH_PLAYER = 7;
    [NonSerialized]
    private static int GO_DOWN = 8;
    /// <summary>
    /// Projectile kinds matched against the type field.
    /// </summary>
    [NonSerialized]
    public static int TYPE_AXE = 3;
    [NonSerialized]
    public static int TYPE_ROLLING_STONE = 4;
    [NonSerialized]
    public static int TYPE_BOOMERANG = 5;
    [NonSerialized]
    public static int TYPE_TORCH = 6;
    [NonSerialized]
    public static int TYPE_SPEAR = 7;
    [NonSerialized]
    public static int TYPE_FIREBALL = 8;
    /// <summary>
    /// Direction codes for InitElement's dir argument; only ABOVE changes anything, turning an axe
    /// into the rising second axe.
    /// </summary>
    [NonSerialized]
    public static int CENTRAL = 7;
    [NonSerialized]
    public static int LEFT = 8;
    [NonSerialized]
    public static int RIGHT = 9;
    [NonSerialized]
    public static int ABOVE = 10;
    /// <summary>
    /// Travel speeds in units per second, multiplied by the clamped frame delta.
    /// </summary>
    [NonSerialized]
    private static float AXE_SPEED = 80f;
    [NonSerialized]
    private static float ROLLING_STONE_SPEED = 40f;
    [NonSerialized]
    private static float BOOMERANG_SPEED = 60f;
    [NonSerialized]
    private static float TORCH_SPEED = 50f;
    [NonSerialized]
    private static float SPEAR_SPEED = 100f;
    [NonSerialized]
    private static float FIREBALL_SPEED = 120f;
    /// <summary>
    /// Growth and shrink rates of the child scale per second; for example an axe grows from 0 to
    /// 1.25 at 10 per second in 0.125 s.
    /// </summary>
    [NonSerialized]
    private static float BASE_SCALE_SPEED = 10f;
    [NonSerialized]
    private static float BASE_SCALE_SPEED_2 = 20f;
    /// <summary>
    /// Spin rates in degrees per second for the child model's Rotate calls.
    /// </summary>
    [NonSerialized]
    private static float ROTATE_SPEED = 300f;
    [NonSerialized]
    private static float ROTATE_SPEED_2 = 1000f;
    [NonSerialized]
    private static float ROTATE_SPEED_3 = 1300f;
    [NonSerialized]
    private static float AXE_TTL = 0.6f;
    /// <summary>
    /// Rolling stone lifetime in seconds, measured by shootTimer from launch.
    /// </summary>
    [NonSerialized]
    private static float ROLLING_STONE_TTL = 1.5f;
    [NonSerialized]
    private static float SPEAR_TTL = 1f;
    [NonSerialized]
    private static UnityEngine.Vector3 LEFT_VECTOR = new UnityEngine.Vector3(0.25f, 0, 1f);
    [NonSerialized]
    private static UnityEngine.Vector3 RIGHT_VECTOR = new UnityEngine.Vector3(-0.25f, 0, 1f);
    /// <summary>
    /// Gravity added to ySpeed per second; a smaller value at higher weapon levels gives a flatter
    /// and longer arc.
    /// </summary>
    [NonSerialized]
    private static float AXE_BASE_Y_DELTA = 110f;
    [NonSerialized]
    private static float AXE_LV3_Y_DELTA = 90f;
    [NonSerialized]
    private static float TORCH_BASE_Y_DELTA = 120f;
    [NonSerialized]
    private static float TORCH_LV5_Y_DELTA = 110f;
    [NonSerialized]
    private static float ROLLING_STONE_BASE_Y_DELTA = 40f;
    /// <summary>
    /// Range limits compared with the z distance between projectile and player; level 4 and above
    /// uses the longer one.
    /// </summary>
    [NonSerialized]
    private static float BOOMERANG_RANGE_BASE = 30f;
    [NonSerialized]
    private static float BOOMERANG_RANGE_LV4 = 50f;
    [NonSerialized]
    private static float SPEAR_RANGE_BASE = 25f;
    [NonSerialized]
    private static float SPEAR_RANGE_LV4 = 30f;

    /// <summary>
    /// Resets a pooled projectile and launches it from the point (x, y, z), offset per type. Each
    /// branch sets speed, target scale and start position, and some also set level-based stats and
    /// reset particles or the trail. After the branches, the graphics quality decides whether the
    /// model starts at full size or grows from zero. The dir argument matters only for the axe.
    /// </summary>
    public virtual void InitElement(float x, float y, float z, int dir)
    {
        isFree = false;
        gameObject.SetActive(true);
        // DEAD turns the collider off, so a reused projectile needs it back on before it can hit
        // anything.
        if (!collider.enabled)
            collider.enabled = true;
        // subState is not reset here for axe, torch and fireball, which never read it.
        state = ShootHandler.BORN;
        shootTimer = 0;
        if (objectTransform == null)
            objectTransform = transform;
        // Taken before the per-type branches; spear and fireball overwrite it with an up-axis
        // direction.
        dirVec = objectTransform.forward;
        if (type == TYPE_AXE)
        {
            scaleToReach = 1.25f;
            speed = AXE_SPEED;
            ySpeed = 0;
            tmpVec.x = x - 0.4f;
            // The ABOVE axe starts 0.4 higher than a normal axe and rises another 1.3 during BORN;
            // with y = 0 it starts at 2 and stops at 3.3.
            if (dir == ABOVE)
            {
                secondAxe = true;
                tmpVec.y = y + 2f;
                axeMaxY = tmpVec.y + 1.3f;
            }
            else
            {
                secondAxe = false;
                tmpVec.y = y + 1.6f;
            }
            tmpVec.z = z;
            objectTransform.position = tmpVec;
            AudioManager.PlaySoundFX(AudioManager.WPN_AXE_SHOOT);
        }
        else
        {
            if (type == TYPE_ROLLING_STONE)
            {
                // The stone falls in ON_AIR until it lands and switches to rolling.
                subState = ON_AIR;
                scaleToReach = 1.25f;
                speed = ROLLING_STONE_SPEED;
                ySpeed = 0;
                // Stone hit points by level: below 2 gives 1, 2 to 5 gives 2, and 6 or more gives
                // 3.
                if (LoopHandler.wpnStoneLevel < 2)
                    hp = 1;
                else
                    { if (LoopHandler.wpnStoneLevel >= 2 && LoopHandler.wpnStoneLevel < 6)
                        hp = 2;
                    else
                        hp = 3; }
                
                tmpVec.x = x - 0.4f;
                tmpVec.y = y + 2f;
                tmpVec.z = z - 0.4f;
                objectTransform.position = tmpVec;
                // Clears leftover smoke from a previous use and restarts looping; the TTL or a
                // kill sets loop false again.
                smokeParticles.Clear();
                smokeParticles.loop = true;
                if (LoopHandler.gameBestQuality < 2)
                    smokeParticles.enableEmission = false;
                AudioManager.PlaySoundFX(AudioManager.WPN_STONE_SHOOT);
            }
            else
            {
                if (type == TYPE_BOOMERANG)
                {
                    subState = GO_FORWARD;
                    scaleToReach = 1.25f;
                    speed = BOOMERANG_SPEED;
                    // The trail time is restored to 1 because DEAD fades it to 0 before the object
                    // is freed.
                    yRotAcc = 0;
                    trailRenderer.time = 1f;
                    tmpVec.x = x - 0.4f;
                    tmpVec.y = y + 1.4f;
                    tmpVec.z = z;
                    objectTransform.position = tmpVec;
                    // Cleared so no stale homing direction from a previous flight remains.
                    toPlayerVec = UnityEngine.Vector3.zero;
                    if (LoopHandler.wpnBoomerangLevel < 4)
                        maxRange = BOOMERANG_RANGE_BASE;
                    else
                        maxRange = BOOMERANG_RANGE_LV4;
                    AudioManager.PlaySoundFX(AudioManager.WPN_BOOMERANG_SHOOT);
                }
                else
                {
                    if (type == TYPE_TORCH)
                    {
                        scaleToReach = 1.25f;
                        speed = TORCH_SPEED;
                        ySpeed = 0;
                        // Explosion size by torch level: below 3 gives 1, 3 to 5 gives 1.25, and 6
                        // or more gives 1.5; it is passed to the explosion on impact.
                        if (LoopHandler.wpnTorchLevel < 3)
                            explosionSize = 1f;
                        else
                            { if (LoopHandler.wpnTorchLevel >= 3 && LoopHandler.wpnTorchLevel < 6)
                                explosionSize = 1.25f;
                            else
                                explosionSize = 1.5f; }
                        
                        tmpVec.x = x - 0.4f;
                        tmpVec.y = y + 2f;
                        tmpVec.z = z;
                        objectTransform.position = tmpVec;
                        // Clears old fire particles and loops them until impact sets loop false.
                        fireParticles.Clear();
                        fireParticles.loop = true;
                        AudioManager.PlaySoundFX(AudioManager.WPN_TORCH_SHOOT);
                    }
                    else
                    {
                        if (type == TYPE_SPEAR)
                        {
                            subState = GO_FORWARD;
                            scaleToReach = 1.5f;
                            speed = SPEAR_SPEED;
                            trailRenderer.time = 1f;
                            // Spear hit points: 2 from level 6, otherwise 1, so a top-level spear
                            // pierces one ENEMY_01.
                            if (LoopHandler.wpnSpearLevel < 6)
                                hp = 1;
                            else
                                hp = 2;
                            tmpVec.x = x;
                            tmpVec.y = y + 1.8f;
                            tmpVec.z = z;
                            objectTransform.position = tmpVec;
                            // Tilts the spear to 270 degrees on x; dirVec is then read from the
                            // spear's up axis rather than its forward axis.
                            tmpVec.x = 270f;
                            tmpVec.y = 0;
                            tmpVec.z = 0;
                            objectTransform.localEulerAngles = tmpVec;
                            dirVec = -objectTransform.up;
                            if (LoopHandler.wpnSpearLevel < 4)
                                maxRange = SPEAR_RANGE_BASE;
                            else
                                maxRange = SPEAR_RANGE_LV4;
                            AudioManager.PlaySoundFX(AudioManager.WPN_SPEAR_SHOOT);
                        }
                        else
                        {
                            if (type == TYPE_FIREBALL)
                            {
                                // The fireball moves opposite its up axis and starts 2.5 above and
                                // 6 behind the given point in z.
                                dirVec = objectTransform.up;
                                scaleToReach = 1f;
                                speed = FIREBALL_SPEED;
                                tmpVec.x = x;
                                tmpVec.y = y + 2.5f;
                                tmpVec.z = z - 6f;
                                objectTransform.position = tmpVec;
                                AudioManager.PlaySoundFX(AudioManager.ENEMY_SHOOT_02);
                            }
                        }
                    }
                }
            }
        }
        // When gameBestQuality is below 2, the projectile is pushed 2 back in z and starts at full
        // scale. The first BORN frame then ends the growth, except for the rising ABOVE axe.
        // Otherwise the model starts at scale 0 and grows during BORN.
        if (LoopHandler.gameBestQuality < 2)
        {
            float shiftedZ = objectTransform.position.z - 2f;
            UnityEngine.Vector3 shiftedPosition = objectTransform.position;
            shiftedPosition.z = shiftedZ;
            objectTransform.position = shiftedPosition;
            tmpVec.x = tmpVec.y = tmpVec.z = scaleToReach;
        }
        else
            tmpVec.x = tmpVec.y = tmpVec.z = 0;
        childTransform.localScale = tmpVec;
    }

    /// <summary>
    /// Marks the instance reusable and deactivates it, which stops its Update and trigger calls
    /// until the next InitElement.
    /// </summary>
    public virtual void FreeElement()
    {
        isFree = true;
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Advances the projectile once per frame through BORN, LIVE and DEAD. Movement uses a clamped
    /// delta, so a long frame doesn't teleport projectiles past floor or range checks in one step.
    /// The checks above the state branches can force DEAD before the branch runs.
    /// </summary>
    public virtual void Update()
    {
        if (LoopHandler.gameInPause)
        {
            return;
        }
        float delta = UnityEngine.Time.deltaTime;
        // Caps delta at 1/16 s; at SPEAR_SPEED, one frame then moves at most 6.25 units.
        if (delta > 1f / 16f)
            delta = 1f / 16f;
        // A dead player forces every active projectile into DEAD, so it fades out and frees
        // itself.
        if (PlayerHandler.state == PlayerHandler.DEAD && state != DEAD)
            state = DEAD;
        shootTimer += delta;
        // After 1.5 s a stone dies whatever its sub-state; setting loop false lets the smoke
        // finish instead of cutting it off.
        if (type == TYPE_ROLLING_STONE && shootTimer >= ROLLING_STONE_TTL && state != DEAD)
        {
            smokeParticles.loop = false;
            state = DEAD;
        }
        // BORN moves the projectile along -dirVec in full 3D at its type speed while the child
        // model grows to scaleToReach.
        if (state == BORN)
        {
            objectTransform.position -= dirVec * speed * delta;
            if (type == TYPE_FIREBALL)
            {
                // The fireball grows at 20 per second and scrolls its flame texture 1.8 per
                // second. When the offset goes past 1 it wraps back by 1; for example 0.98 plus
                // 0.03 gives 1.01, which becomes 0.01.
                tmpVec.x = childTransform.localScale.x + delta * BASE_SCALE_SPEED_2;
                tmpVec.y = tmpVec.z = tmpVec.x;
                childTransform.localScale = tmpVec;
                float offsetX = flameGORenderer.material.mainTextureOffset.x + delta * 1.8f;
                UnityEngine.Vector2 newOffset = flameGORenderer.material.mainTextureOffset;
                newOffset.x = offsetX;
                flameGORenderer.material.mainTextureOffset = newOffset;
                if (flameGORenderer.material.mainTextureOffset.x > 1f)
                {
                    float wrappedOffsetX = flameGORenderer.material.mainTextureOffset.x - 1f;
                    UnityEngine.Vector2 wrappedOffset = flameGORenderer.material.mainTextureOffset;
                    wrappedOffset.x = wrappedOffsetX;
                    flameGORenderer.material.mainTextureOffset = wrappedOffset;
                }
            }
            else
            {
                // Spears grow at twice the base rate; every other type uses BASE_SCALE_SPEED.
                if (type == TYPE_SPEAR)
                    tmpVec.x = childTransform.localScale.x + delta * BASE_SCALE_SPEED_2;
                else
                    tmpVec.x = childTransform.localScale.x + delta * BASE_SCALE_SPEED;
                tmpVec.y = tmpVec.z = tmpVec.x;
                childTransform.localScale = tmpVec;
                if (type == TYPE_BOOMERANG)
                    childTransform.Rotate(ROTATE_SPEED_2 * delta, 0, 0);
            }
            // The ABOVE axe climbs 5.5 units per second until axeMaxY, then snaps to it and clears
            // the flag. From 2 to 3.3 the climb takes about 0.24 s, while it keeps spinning.
            if (secondAxe)
            {
                if (objectTransform.position.y < axeMaxY)
                {
                    float raisedY = objectTransform.position.y + 5.5f * delta;
                    UnityEngine.Vector3 raisedPosition = objectTransform.position;
                    raisedPosition.y = raisedY;
                    objectTransform.position = raisedPosition;
                }
                else
                {
                    float topY = axeMaxY;
                    UnityEngine.Vector3 topPosition = objectTransform.position;
                    topPosition.y = topY;
                    objectTransform.position = topPosition;
                    secondAxe = false;
                }
                childTransform.Rotate(2f * ROTATE_SPEED * delta, 0, ROTATE_SPEED * delta);
            }
            // Snaps the scale to the exact target so overshoot from the last step is removed. The
            // move to LIVE waits while an ABOVE axe is still rising.
            if (childTransform.localScale.x >= scaleToReach)
            {
                tmpVec.x = tmpVec.y = tmpVec.z = scaleToReach;
                childTransform.localScale = tmpVec;
                if (!secondAxe)
                    state = LIVE;
            }
        }
        else
        {
            if (state == LIVE)
            {
                // The axe flies along world -z at constant speed while ySpeed grows. Below level
                // 3, ySpeed is 11 after 0.1 s and 22 after 0.2 s, so the drop steepens each frame.
                // Reaching PLAYER_BASE_Y clamps it there and kills it.
                if (type == TYPE_AXE)
                {
                    tmpVec.x = objectTransform.position.x;
                    tmpVec.y = objectTransform.position.y - ySpeed * delta;
                    tmpVec.z = objectTransform.position.z - speed * delta;
                    objectTransform.position = tmpVec;
                    if (LoopHandler.wpnAxeLevel < 3)
                        ySpeed += AXE_BASE_Y_DELTA * delta;
                    else
                        ySpeed += AXE_LV3_Y_DELTA * delta;
                    childTransform.Rotate(2f * ROTATE_SPEED * delta, 0, ROTATE_SPEED * delta);
                    if (objectTransform.position.y <= PlayerHandler.PLAYER_BASE_Y)
                    {
                        float floorY = PlayerHandler.PLAYER_BASE_Y;
                        UnityEngine.Vector3 floorPosition = objectTransform.position;
                        floorPosition.y = floorY;
                        objectTransform.position = floorPosition;
                        state = DEAD;
                    }
                }
                else
                {
                    if (type == TYPE_ROLLING_STONE)
                    {
                        // ON_AIR falls like the axe but with gravity 40, landing at y 0.5 and
                        // switching to ON_FLOOR.
                        if (subState == ON_AIR)
                        {
                            tmpVec.x = objectTransform.position.x;
                            tmpVec.y = objectTransform.position.y - ySpeed * delta;
                            tmpVec.z = objectTransform.position.z - speed * delta;
                            objectTransform.position = tmpVec;
                            ySpeed += ROLLING_STONE_BASE_Y_DELTA * delta;
                            if (objectTransform.position.y <= 0.5f)
                            {
                                float floorY = 0.5f;
                                UnityEngine.Vector3 floorPosition = objectTransform.position;
                                floorPosition.y = floorY;
                                objectTransform.position = floorPosition;
                                subState = ON_FLOOR;
                            }
                        }
                        else
                        {
                            if (subState == ON_FLOOR)
                            {
                                // The smoke rate is restored to 10 if it was zeroed; ON_FALL and
                                // DEAD set it to 0.
                                if (smokeParticles.emissionRate <= 0)
                                    smokeParticles.emissionRate = 10f;
                                ySpeed = 0;
                                // Each frame the roll speed is drawn between 25 and 40 and the
                                // height jitters within 0.1 of 0.5, which gives an uneven bounce.
                                float rollSpeed = speed - UnityEngine.Random.Range(0, 15f);
                                tmpVec.x = objectTransform.position.x;
                                tmpVec.y = 0.5f + UnityEngine.Random.Range(-0.1f, 0.1f);
                                tmpVec.z = objectTransform.position.z - dirVec.z * rollSpeed * delta;
                                objectTransform.position = tmpVec;
                                childTransform.Rotate(ROTATE_SPEED * delta, 0, 0);
                            }
                            else
                            {
                                // Set by OnTriggerStay on ENEMY_03 contact. The stone creeps 2
                                // units per second in z while ySpeed, zeroed on the floor, grows
                                // again, so it drops until the TTL ends it.
                                if (subState == ON_FALL)
                                {
                                    if (smokeParticles.emissionRate > 0)
                                        smokeParticles.emissionRate = 0;
                                    tmpVec.x = objectTransform.position.x;
                                    tmpVec.y = objectTransform.position.y - ySpeed * delta;
                                    tmpVec.z = objectTransform.position.z - 2f * delta;
                                    objectTransform.position = tmpVec;
                                    ySpeed += ROLLING_STONE_BASE_Y_DELTA * delta;
                                }
                            }
                        }
                    }
                    else
                    {
                        if (type == TYPE_BOOMERANG)
                        {
                            // Outbound, the boomerang moves only in z. At maxRange from the
                            // player, level 2 and above turns it back; lower levels kill it. In
                            // this nested if, the else belongs to the level check.
                            if (subState == GO_FORWARD)
                            {
                                float forwardZ = objectTransform.position.z - dirVec.z * speed * delta;
                                UnityEngine.Vector3 forwardPosition = objectTransform.position;
                                forwardPosition.z = forwardZ;
                                objectTransform.position = forwardPosition;
                                if (UnityEngine.Mathf.Abs(objectTransform.position.z - PlayerHandler.objectTransform.position.z) >= maxRange)
                                    if (LoopHandler.wpnBoomerangLevel >= 2)
                                        subState = REACH_PLAYER;
                                    else
                                        state = DEAD;
                                childTransform.Rotate(ROTATE_SPEED_2 * delta, 0, 0);
                                yRotAcc += delta;
                                tmpVec.x = childTransform.localEulerAngles.x;
                                tmpVec.y = childTransform.localEulerAngles.y;
                                // The z angle wobbles 20 degrees either side of 90 at 21 radians
                                // per second, one full swing about every 0.3 s.
                                tmpVec.z = 90f + UnityEngine.Mathf.Sin(yRotAcc * 21f) * 20f;
                                childTransform.localEulerAngles = tmpVec;
                            }
                            else
                            {
                                if (subState == REACH_PLAYER)
                                {
                                    // Homing is recomputed every frame from the current player
                                    // position, so the return path follows a moving player.
                                    toPlayerVec = PlayerHandler.objectTransform.position - objectTransform.position;
                                    toPlayerVec.Normalize();
                                    objectTransform.position = objectTransform.position + toPlayerVec * speed * delta;
                                    childTransform.Rotate(ROTATE_SPEED_2 * delta, 0, 0);
                                    yRotAcc += delta;
                                    tmpVec.x = childTransform.localEulerAngles.x;
                                    tmpVec.y = childTransform.localEulerAngles.y;
                                    tmpVec.z = 90f + UnityEngine.Mathf.Sin(yRotAcc * 21f) * 20f;
                                    childTransform.localEulerAngles = tmpVec;
                                    // The return ends within 5 units of the player's z, or once
                                    // the boomerang is level with or past it.
                                    if (UnityEngine.Mathf.Abs(objectTransform.position.z - PlayerHandler.objectTransform.position.z) <= 5f || objectTransform.position.z >= PlayerHandler.objectTransform.position.z)
                                        state = DEAD;
                                }
                            }
                        }
                        else
                        {
                            if (type == TYPE_TORCH)
                            {
                                // The torch arcs like the axe but moves in z by dirVec.z, with
                                // gravity 120, or 110 from level 5. At half a unit above
                                // PLAYER_BASE_Y it explodes there. The DEAD branch then waits for
                                // torchExplosionGO to go inactive before freeing.
                                tmpVec.x = objectTransform.position.x;
                                tmpVec.y = objectTransform.position.y - ySpeed * delta;
                                tmpVec.z = objectTransform.position.z - dirVec.z * speed * delta;
                                objectTransform.position = tmpVec;
                                if (LoopHandler.wpnTorchLevel < 5)
                                    ySpeed += TORCH_BASE_Y_DELTA * delta;
                                else
                                    ySpeed += TORCH_LV5_Y_DELTA * delta;
                                childTransform.Rotate(2f * ROTATE_SPEED * delta, 0, ROTATE_SPEED * delta);
                                if (objectTransform.position.y <= PlayerHandler.PLAYER_BASE_Y + 0.5f)
                                {
                                    AudioManager.PlaySoundFX(AudioManager.BOX_EXPLOSION);
                                    float floorY = PlayerHandler.PLAYER_BASE_Y + 0.5f;
                                    UnityEngine.Vector3 floorPosition = objectTransform.position;
                                    floorPosition.y = floorY;
                                    objectTransform.position = floorPosition;
                                    state = DEAD;
                                    torchExplosionGO.SetActive(true);
                                    torchExplosionScript.InitElement(objectTransform.position.x, objectTransform.position.y, objectTransform.position.z, explosionSize);
                                    fireParticles.loop = false;
                                }
                            }
                            else
                            {
                                if (type == TYPE_SPEAR)
                                {
                                    // The spear flies straight in z, spinning about its own y
                                    // axis. At maxRange, level 2 and above makes it dive; lower
                                    // levels kill it.
                                    if (subState == GO_FORWARD)
                                    {
                                        float forwardZ = objectTransform.position.z - dirVec.z * speed * delta;
                                        UnityEngine.Vector3 forwardPosition = objectTransform.position;
                                        forwardPosition.z = forwardZ;
                                        objectTransform.position = forwardPosition;
                                        childTransform.Rotate(0, ROTATE_SPEED_3 * delta, 0);
                                        if (UnityEngine.Mathf.Abs(objectTransform.position.z - PlayerHandler.objectTransform.position.z) >= maxRange)
                                            if (LoopHandler.wpnSpearLevel >= 2)
                                                subState = GO_DOWN;
                                            else
                                                state = DEAD;
                                    }
                                    else
                                    {
                                        if (subState == GO_DOWN)
                                        {
                                            // Subtracting -up moves the spear along its up axis
                                            // while it pitches 600 degrees per second, so its
                                            // heading bends downward each frame until y reaches 0.
                                            objectTransform.position = objectTransform.position - -objectTransform.up * speed * delta;
                                            childTransform.Rotate(0, ROTATE_SPEED_3 * delta, 0);
                                            objectTransform.Rotate(-600f * delta, 0, 0);
                                            if (objectTransform.position.y <= 0)
                                            {
                                                float floorY = 0;
                                                UnityEngine.Vector3 floorPosition = objectTransform.position;
                                                floorPosition.y = floorY;
                                                objectTransform.position = floorPosition;
                                                subState = ON_FLOOR;
                                            }
                                        }
                                        else
                                        {
                                            if (subState == ON_FLOOR)
                                            {
                                                // A landed spear stays put while its trail fades at
                                                // 3 per second, from 1 to 0 in a third of a second.
                                                // It dies once its z is at or beyond the player's z.
                                                if (trailRenderer.time > 0)
                                                    trailRenderer.time -= 3f * delta;
                                                if (trailRenderer.time < 0)
                                                    trailRenderer.time = 0;
                                                if (objectTransform.position.z >= PlayerHandler.objectTransform.position.z)
                                                    state = DEAD;
                                            }
                                            else
                                            {
                                                // After ENEMY_03 contact, the spear keeps moving
                                                // along its up axis with no further pitching, until
                                                // it reaches the player's z.
                                                if (subState == ON_FALL)
                                                {
                                                    objectTransform.position = objectTransform.position - -objectTransform.up * speed * delta;
                                                    childTransform.Rotate(0, ROTATE_SPEED_3 * delta, 0);
                                                    if (objectTransform.position.z >= PlayerHandler.objectTransform.position.z)
                                                        state = DEAD;
                                                }
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    if (type == TYPE_FIREBALL)
                                    {
                                        // LIVE fireballs keep moving along -dirVec; the floor
                                        // check only clamps y, so they slide on at PLAYER_BASE_Y
                                        // rather than stopping.
                                        objectTransform.position = objectTransform.position - dirVec * speed * delta;
                                        if (objectTransform.position.y <= PlayerHandler.PLAYER_BASE_Y)
                                        {
                                            float floorY = PlayerHandler.PLAYER_BASE_Y;
                                            UnityEngine.Vector3 floorPosition = objectTransform.position;
                                            floorPosition.y = floorY;
                                            objectTransform.position = floorPosition;
                                        }
                                        float offsetX = flameGORenderer.material.mainTextureOffset.x + delta * 1.8f;
                                        UnityEngine.Vector2 newOffset = flameGORenderer.material.mainTextureOffset;
                                        newOffset.x = offsetX;
                                        flameGORenderer.material.mainTextureOffset = newOffset;
                                        if (flameGORenderer.material.mainTextureOffset.x > 1f)
                                        {
                                            float wrappedOffsetX = flameGORenderer.material.mainTextureOffset.x - 1f;
                                            UnityEngine.Vector2 wrappedOffset = flameGORenderer.material.mainTextureOffset;
                                            wrappedOffset.x = wrappedOffsetX;
                                            flameGORenderer.material.mainTextureOffset = wrappedOffset;
                                        }
                                        // The fireball dies once it is 45 units from the player in
                                        // z, in either direction.
                                        if (UnityEngine.Mathf.Abs(objectTransform.position.z - PlayerHandler.objectTransform.position.z) >= 45f)
                                            state = DEAD;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                if (state == DEAD)
                {
                    // Disabling the collider stops further trigger calls for the dying projectile.
                    if (collider.enabled)
                        collider.enabled = false;
                    if (type == TYPE_AXE || type == TYPE_ROLLING_STONE || type == TYPE_TORCH || type == TYPE_FIREBALL)
                    {
                        if (smokeParticles != null)
                            if (smokeParticles.emissionRate > 0)
                                smokeParticles.emissionRate = 0;
                        // Speed bleeds off at 2 per second while the model shrinks, at 20 per
                        // second or 10 for the stone. An axe shrinks from 1.25 in 0.0625 s, so it
                        // keeps drifting at nearly full speed until it vanishes.
                        speed -= 2f * delta;
                        if (speed < 0)
                            speed = 0;
                        float slowedZ = objectTransform.position.z - dirVec.z * speed * delta;
                        UnityEngine.Vector3 slowedPosition = objectTransform.position;
                        slowedPosition.z = slowedZ;
                        objectTransform.position = slowedPosition;
                        if (type != TYPE_ROLLING_STONE)
                            tmpVec.x = childTransform.localScale.x - delta * BASE_SCALE_SPEED_2;
                        else
                            tmpVec.x = childTransform.localScale.x - delta * BASE_SCALE_SPEED;
                        tmpVec.y = tmpVec.z = tmpVec.x;
                        childTransform.localScale = tmpVec;
                        if (childTransform.localScale.x <= 0)
                        {
                            tmpVec.x = tmpVec.y = tmpVec.z = 0;
                            childTransform.localScale = tmpVec;
                            // A torch is freed only after its explosion object has gone inactive,
                            // so the explosion isn't deactivated with it mid-effect.
                            if (type != TYPE_TORCH || type == TYPE_TORCH && !torchExplosionGO.activeSelf)
                                FreeElement();
                        }
                    }
                    else
                    {
                        if (type == TYPE_BOOMERANG)
                        {
                            // Boomerang and spear shrink to 0 and fade the trail at 3 per second,
                            // and are freed only when both reach 0. From a trail time of 1, the
                            // fade takes about 0.33 s, far longer than the 0.0625 s shrink.
                            if (childTransform.localScale.x > 0)
                            {
                                tmpVec.x = childTransform.localScale.x - delta * BASE_SCALE_SPEED_2;
                                tmpVec.y = tmpVec.z = tmpVec.x;
                                childTransform.localScale = tmpVec;
                            }
                            if (childTransform.localScale.x < 0)
                            {
                                tmpVec.x = tmpVec.y = tmpVec.z = 0;
                                childTransform.localScale = tmpVec;
                            }
                            if (trailRenderer.time > 0)
                                trailRenderer.time -= 3f * delta;
                            if (trailRenderer.time < 0)
                                trailRenderer.time = 0;
                            if (childTransform.localScale.x <= 0 && trailRenderer.time <= 0)
                                FreeElement();
                        }
                        else
                        {
                            if (type == TYPE_SPEAR)
                            {
                                if (childTransform.localScale.x > 0)
                                {
                                    tmpVec.x = childTransform.localScale.x - delta * BASE_SCALE_SPEED_2;
                                    tmpVec.y = tmpVec.z = tmpVec.x;
                                    childTransform.localScale = tmpVec;
                                }
                                if (childTransform.localScale.x < 0)
                                {
                                    tmpVec.x = tmpVec.y = tmpVec.z = 0;
                                    childTransform.localScale = tmpVec;
                                }
                                if (trailRenderer.time > 0)
                                    trailRenderer.time -= 3f * delta;
                                if (trailRenderer.time < 0)
                                    trailRenderer.time = 0;
                                if (childTransform.localScale.x <= 0 && trailRenderer.time <= 0)
                                    FreeElement();
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// While the projectile is not dead, contact with an ENEMY_01 or ENEMY_02 layer object decides
    /// its fate. Axe, boomerang, spear and fireball pass through objects tagged OBSTACLE_SMALL.
    /// Stone and spear spend hit points on ENEMY_01 and die at once on ENEMY_02; every other type
    /// dies on any hit. Checking DEAD first keeps a torch that already exploded on the floor from
    /// exploding again.
    /// </summary>
    public virtual void OnTriggerEnter(UnityEngine.Collider other)
    {
        if (state != DEAD)
        {
            int otherLayer = other.gameObject.layer;
            if (otherLayer == StageHandler.ENEMY_01 || otherLayer == StageHandler.ENEMY_02)
            {
                if (type == TYPE_AXE || type == TYPE_BOOMERANG || type == TYPE_SPEAR || type == TYPE_FIREBALL)
                    if (other.CompareTag(StageHandler.OBSTACLE_SMALL))
                        return;
                if (type == TYPE_ROLLING_STONE || type == TYPE_SPEAR)
                {
                    if (otherLayer == StageHandler.ENEMY_02)
                    {
                        if (smokeParticles != null)
                            smokeParticles.loop = false;
                        state = DEAD;
                    }
                    else
                    {
                        if (otherLayer == StageHandler.ENEMY_01)
                        {
                            // For example, a stone at level 4 has hp 2, so it rolls on after its
                            // first ENEMY_01 hit and dies on the second.
                            hp -= 1;
                            if (hp <= 0)
                            {
                                if (smokeParticles != null)
                                    smokeParticles.loop = false;
                                state = DEAD;
                            }
                        }
                    }
                }
                else
                    state = DEAD;
                // The torch explodes where it is at the moment of contact, using the size chosen
                // in InitElement for its level.
                if (type == TYPE_TORCH)
                {
                    fireParticles.loop = false;
                    torchExplosionGO.SetActive(true);
                    torchExplosionScript.InitElement(objectTransform.position.x, objectTransform.position.y, objectTransform.position.z, explosionSize);
                    AudioManager.PlaySoundFX(AudioManager.BOX_EXPLOSION);
                }
            }
        }
    }

    /// <summary>
    /// Runs every physics step while overlapping, so a stone or spear already touching an ENEMY_03
    /// object switches to ON_FALL as soon as it lands or dives. This holds only while it is on the
    /// floor or diving, and only until it is dead.
    /// </summary>
    public virtual void OnTriggerStay(UnityEngine.Collider other)
    {
        if (state != DEAD)
        {
            int otherLayer = other.gameObject.layer;
            if (otherLayer == StageHandler.ENEMY_03)
                if (type == TYPE_ROLLING_STONE || type == TYPE_SPEAR)
                    if (subState == ON_FLOOR || subState == GO_DOWN)
                        subState = ON_FALL;
        }
    }
}

/*
 * Moves a reusable falling meteor through three stages: grow (BORN), fall (LIVE) and shrink
 * (DEAD). InitElement resets it and places it. Update then grows it to full size, moves it against
 * its up axis and scrolls its flame texture. When it reaches the player's base height it sets off
 * a torch explosion. In the DEAD stage it shrinks to nothing, and FreeElement deactivates it and
 * sets isFree. Update does nothing while the game is paused. It forces the DEAD stage once the
 * player is dead or the meteor has lived past METEOR_TTL.
 */
using UnityEngine;

[System.Serializable]
public class MeteorHandler : MonoBehaviour
{
    /// <summary>
    /// BORN has no initializer, so it holds 0, which differs from LIVE (1) and DEAD (2).
    /// </summary>
    [System.NonSerialized]
    static private int BORN;

    private int state = BORN;

    [System.NonSerialized]
    static private int NONE = -1;

    [System.NonSerialized]
    static private int LIVE = 1;

    [System.NonSerialized]
    static private int DEAD = 2;

    [System.NonSerialized]
    public static int CENTRAL = 7;

    [System.NonSerialized]
    public static int LEFT = 8;

    [System.NonSerialized]
    public static int RIGHT = 9;

    private float scaleToReach;

    [System.NonSerialized]
    static private float METEOR_SPEED = 100f;

    /// <summary>
    /// This rate is in scale units per second. At 10, growing from 0 to 1 takes 0.1 s, and
    /// shrinking takes the same time.
    /// </summary>
    [System.NonSerialized]
    static private float BASE_SCALE_SPEED = 10f;

    [System.NonSerialized]
    static private float ROTATE_SPEED = 1200f;

    [System.NonSerialized]
    static private float ROTATE_SPEED_2 = 600f;

    /// <summary>
    /// This is the number of seconds after InitElement before the meteor is forced into the DEAD
    /// stage.
    /// </summary>
    [System.NonSerialized]
    static private float METEOR_TTL = 3f;

    private float meteorTimer = 0;

    private float speed;

    private Vector3 dirVec;

    /// <summary>
    /// This scratch vector is reused on every frame instead of building a new Vector3 each time.
    /// </summary>
    private Vector3 tmpVec = Vector3.zero;

    public bool isFree;

    private Transform objectTransform;

    public Transform meteorTransform;

    public Transform meteorTrailTransform;

    public GameObject torchExplosionGO;

    public TorchExplosionHandler torchExplosionScript;

    public Renderer flameGORenderer;

    public ParticleSystem smokeParticles;

    /// <summary>
    /// The x and y arguments are not used. The meteor gets a random x within the player's lateral
    /// limits, y 30, and z 150 less than the given z (z=400 puts it at 250).
    /// </summary>
    public virtual void InitElement(float x, float y, float z)
    {
        isFree = false;
        gameObject.SetActive(true);
        // The DEAD stage turns the collider off, so it has to be turned back on for reuse.
        if (!(collider.enabled))
            collider.enabled = true;
        state = BORN;
        meteorTimer = 0;
        // This clears the particles left from the last use and restores the looping and emission
        // that the DEAD stage turned off.
        smokeParticles.Clear();
        smokeParticles.loop = true;
        smokeParticles.emissionRate = 10f;
        if (!(objectTransform))
            objectTransform = transform;
        // The direction is read once, here. Movement subtracts it, so the meteor moves against its
        // up axis.
        dirVec = objectTransform.up;
        scaleToReach = 1f;
        speed = METEOR_SPEED;
        tmpVec.x = UnityEngine.Random.Range(-PlayerHandler.PLAYER_LATERAL_LIMIT, PlayerHandler.PLAYER_LATERAL_LIMIT);
        tmpVec.y = 30f;
        tmpVec.z = z - 150f;
        objectTransform.position = tmpVec;
        tmpVec.x = tmpVec.y = tmpVec.z = 0;
        meteorTransform.localScale = meteorTrailTransform.localScale = tmpVec;
        AudioManager.PlaySoundFX(AudioManager.METEOR_WHISTLE);
    }

    public virtual void FreeElement()
    {
        isFree = true;
        gameObject.SetActive(false);
    }

    public virtual void Update()
    {
        if (LoopHandler.gameInPause)
            return;
        float deltaTime = Time.deltaTime;
        // Capping the step at 0.0625 s keeps a long frame from moving or scaling the meteor too
        // far in one jump.
        if (!(deltaTime <= 0.0625f))
            deltaTime = 0.0625f;
        if (PlayerHandler.state == PlayerHandler.DEAD
                && state != DEAD
            ) state = DEAD;
        meteorTimer = meteorTimer + deltaTime;
        if (meteorTimer >= METEOR_TTL
                && state != DEAD
            ) {
            // Stopping the loop lets the smoke already emitted fade out on its own.
            smokeParticles.loop = false;
            state = DEAD;
        }
        if (state == BORN) {
            objectTransform.position = objectTransform.position - dirVec
                * speed
                * deltaTime;
            // At 60 fps each frame adds about 0.167 to the scale, so full size comes after about
            // six frames.
            tmpVec.x = meteorTransform.localScale.x
                + deltaTime
                    * BASE_SCALE_SPEED;
            tmpVec.y = tmpVec.z = tmpVec.x;
            meteorTransform.localScale = meteorTrailTransform.localScale = tmpVec;
            // The flame texture scrolls 1.8 per second and is wrapped back by 1 after passing 1,
            // which keeps the offset small.
            float xValue = flameGORenderer.material.mainTextureOffset.x + deltaTime * 1.8f;
            Vector2 tmpTextureOffset = flameGORenderer.material.mainTextureOffset;
            tmpTextureOffset.x = xValue;
            flameGORenderer.material.mainTextureOffset = tmpTextureOffset;
            if (flameGORenderer.material.mainTextureOffset.x > 1f) {
                float _xValue = flameGORenderer.material.mainTextureOffset.x - 1f;
                Vector2 _tmpTextureOffset = flameGORenderer.material.mainTextureOffset;
                _tmpTextureOffset.x = _xValue;
                flameGORenderer.material.mainTextureOffset = _tmpTextureOffset;
            }
            // The scale is set to exactly scaleToReach before the stage changes to LIVE.
            if (tmpVec.x >= scaleToReach) {
                tmpVec.x = tmpVec.y = tmpVec.z = scaleToReach;
                meteorTransform.localScale = meteorTrailTransform.localScale = tmpVec;
                state = LIVE;
            }
        }
        else if (state == LIVE) {
            objectTransform.position = objectTransform.position - dirVec
                * speed
                * deltaTime;
            // At the player's base height the meteor explodes. Its y is snapped to that height so
            // that it does not sink below it.
            if (objectTransform.position.y <= PlayerHandler.PLAYER_BASE_Y) {
                state = DEAD;
                smokeParticles.loop = false;
                torchExplosionGO.SetActive(true);
                torchExplosionScript.InitElement(objectTransform.position.x, objectTransform.position.y, objectTransform.position.z, 2f);
                float tmpY = PlayerHandler.PLAYER_BASE_Y;
                Vector3 _tmpPos = objectTransform.position;
                _tmpPos.y = tmpY;
                objectTransform.position = _tmpPos;
                AudioManager.PlaySoundFX(AudioManager.BOX_EXPLOSION);
            }
            float xValue = flameGORenderer.material.mainTextureOffset.x + deltaTime * 1.8f;
            Vector2 tmpTextureOffset = flameGORenderer.material.mainTextureOffset;
            tmpTextureOffset.x = xValue;
            flameGORenderer.material.mainTextureOffset = tmpTextureOffset;
            if (flameGORenderer.material.mainTextureOffset.x > 1f) {
                float _xValue = flameGORenderer.material.mainTextureOffset.x - 1f;
                Vector2 _tmpTextureOffset = flameGORenderer.material.mainTextureOffset;
                _tmpTextureOffset.x = _xValue;
                flameGORenderer.material.mainTextureOffset = _tmpTextureOffset;
            }
            // The trail spins about its y axis and the body about its x axis, each at its own
            // rate.
            meteorTrailTransform.Rotate(0, ROTATE_SPEED * deltaTime, 0);
            meteorTransform.Rotate(ROTATE_SPEED_2 * deltaTime, 0, 0);
        }
        else if (state == DEAD) {
            // Turning the collider off means a dying meteor no longer registers contacts.
            if (collider.enabled)
                collider.enabled = false;
            if (smokeParticles && smokeParticles.emissionRate > 0)
                smokeParticles.emissionRate = 0;
            // Speed falls by 2 per second and never drops below 0. Only the z part of the movement
            // is applied, so the meteor stops falling and only drifts along z.
            speed -= 2f * deltaTime;
            if (!(speed >= 0))
                speed = 0;
            float _z = objectTransform.position.z - dirVec.z
                * speed
                * deltaTime;
            Vector3 _tmpPos = objectTransform.position;
            _tmpPos.z = _z;
            objectTransform.position = _tmpPos;
            // The meteor shrinks at the growth rate, so from scale 1 it is gone in 0.1 s.
            tmpVec.x = meteorTransform.localScale.x
                - deltaTime
                    * BASE_SCALE_SPEED;
            tmpVec.y = tmpVec.z = tmpVec.x;
            meteorTransform.localScale = meteorTrailTransform.localScale = tmpVec;
            // The scale is clamped to zero. The meteor is freed only after the explosion object
            // has become inactive, and until then this check repeats on every frame.
            if (!(meteorTransform.localScale.x > 0)) {
                tmpVec.x = tmpVec.y = tmpVec.z = 0;
                meteorTransform.localScale = meteorTrailTransform.localScale = tmpVec;
                if (!(torchExplosionGO.activeSelf))
                    FreeElement();
            }
        }
    }

    public virtual void OnTriggerEnter(Collider other)
    {
    }
}

/*
 * Controls the player of a lane runner. Start resets the public static fields that other classes
 * read and write, sets the touch threshold from screen density, and fills the projectile pools, so
 * it must run before Update depends on them. Each Update reads input: keyboard and mouse on
 * desktop, or the accelerometer plus the externally set executeJumpAction and executeShootAction
 * flags elsewhere. It then pushes the player along z, clamps x, runs the jump arc between minY and
 * maxY, fires pooled shots and moves the camera behind the player. OnTriggerEnter and
 * OnTriggerExit switch on the collider's layer. Enemy layers kill the player or drain
 * specialModeLife, and gallery layers move the floor between the base height and the ship height.
 * The remaining layers raise flags on the stage, generator and door classes.
 */
using UnityEngine;

[System.Serializable]
public class PlayerHandler : MonoBehaviour
{
 	/// <summary>
 	/// Codes for state. DEAD is also compared with ElementHandler.state in OnTriggerEnter, so these
 	/// values have to match the codes used by that class.
 	/// </summary>
 	public static int NONE				= -1;
 	public static int BORN				= 0;
 	public static int LIVE				= 1;
 	public static int DEAD				= 2;
 	/// <summary>
 	/// DIR_UP is the only direction Start assigns. DIR_DOWN, DIR_RIGHT and DIR_LEFT are declared
 	/// further down, and only DIR_UP and DIR_DOWN change the movement code below.
 	/// </summary>
 	public static int DIR_UP			= 0;
 	/// <summary>
 	/// Values for jumpState. ON_FLOOR means resting at minY, JUMP_RISE climbs at a constant speed
 	/// until maxY, and JUMP_FALL decelerates and then drops back to minY.
 	/// </summary>
 	public static int JUMP_RISE			= 7;
 	public static int JUMP_FALL			= 8;
 	public static int ON_FLOOR			= 9;
 	public static int FLY				= 10;
 	/// <summary>
 	/// Codes for subState. NEAR_GALLERY and ON_GALLERY are set by gallery triggers. Any value other
 	/// than NONE blocks jump and lateral input in Update.
 	/// </summary>
 	public static int ON_CROSS			= 10;
 	public static int ON_GALLERY		= 11;
 	public static int NEAR_GALLERY		= 12;
	
 	/// <summary>
 	/// Static, so the whole game sees a single player state. Start sets BORN, the first Update
 	/// moves it to LIVE, and a fatal trigger sets DEAD. Update and the trigger handlers do nothing
 	/// of their own once it is DEAD, apart from the death fades.
 	/// </summary>
 	public static int state				= NONE;
 	public static int subState			= NONE;
 	public static int currentDir		= DIR_UP;
 	public static int lastDir			= NONE;
 	/// <summary>
 	/// Statics that are initialised from this field (PLAYER_BASE_MAX_Y, minY) copy its value when
 	/// the type is initialised. With the default 0, PLAYER_BASE_MAX_Y is 1.8, and assigning this
 	/// field later does not change those copies.
 	/// </summary>
 	public static float PLAYER_BASE_Y;
 	public static float DELTA_ERROR		= 1;
 	public static float DELTA_ERROR_2		= 0.1f;
 	/// <summary>
 	/// Set every LIVE frame to Z_SPEED * zAccelerationFactor, which gives 30 * 0.5 = 15 up to 30 *
 	/// 0.7 = 21 units per second. On death it is copied into lastSpeed.
 	/// </summary>
 	public static float currentSpeed;
 	public static float lastSpeed;
 	/// <summary>
 	/// Alternates between WING_DOWN and WING_UP to play the flight clip back and forth between two
 	/// normalized times. Update sets it to WING_DOWN whenever the flying model is shown.
 	/// </summary>
 	private int flyState					=NONE;
 	public static bool isDirChanged				= false;
 	/// <summary>
 	/// Horizontal movement is clamped to x in [-3.5, 3.5]. The half value is 1.75.
 	/// </summary>
 	public static float PLAYER_LATERAL_LIMIT	= 3.5f;
 	public static float PLAYER_LATERAL_LIMIT_HALF = PLAYER_LATERAL_LIMIT * 0.5f;
 	/// <summary>
 	/// Distance of the side lanes from the centre. The camera lanes are narrower, at 3.2 * 0.7 =
 	/// 2.24, so the camera follows the player sideways for only part of the way.
 	/// </summary>
 	public static float LANE_HALF_WIDTH		= 3.2f;
 	public static float LANE_HALF_WIDTH_CAMERA = LANE_HALF_WIDTH * 0.7f;
 	public static float MAX_Y_ROT			= 20;
 	public static float X_SPEED			= 15;
 	public static float Y_SPEED			= 12;
 	public static float Z_SPEED			= 30;
 	/// <summary>
 	/// Rate, in units per second, at which minY and maxY move between the base and ship heights on
 	/// a gallery. It is multiplied by 1.3 (7.67 units per second) while invincibility is on.
 	/// </summary>
 	public static float DESCENT_SPEED		= 5.9f;
 	/// <summary>
 	/// Bounds for zAccelerationFactor. Update moves the factor by 0.5 per second toward Z_MAX_ACC
 	/// during invincibility or a special mode, and toward Z_MIN_ACC otherwise, so a full swing
 	/// takes 0.4 s.
 	/// </summary>
 	public static float Z_MIN_ACC			= 0.5f;
 	public static float Z_MAX_ACC			= 0.7f;
 	public static float PLAYER_ROT_SPEED		= 100;
 	public static float CAMERA_ROT_SPEED		= PLAYER_ROT_SPEED * 0.6f;
 	/// <summary>
 	/// Derived rotation speeds: 100 * 0.6 = 60 for the camera, 100 * (0.7 / 0.5) = 140 for the
 	/// skate variant, and 140 * 0.6 = 84 for its camera.
 	/// </summary>
 	public static float PLAYER_ROT_SPEED_SKATE	= PLAYER_ROT_SPEED * (Z_MAX_ACC / Z_MIN_ACC);
 	public static float CAMERA_ROT_SPEED_SKATE	= PLAYER_ROT_SPEED_SKATE * 0.6f;
 	public static float CAMERA_X_SPEED		= 8;
 	public static float CAMERA_DIST_FROM_PLAYER	= 5;
 	public static float CAMERA_BASE_Y_SPECIAL_MODE	= 7;
 	public static float CAMERA_SHIP_Y_SPECIAL_MODE	= 6;
 	public static float CAMERA_Z_SPECIAL_MODE	= 7.5f;
 	/// <summary>
 	/// Swipe distance in pixels at BASE_DPI. Start rescales pixelDeltaAction from the actual screen
 	/// density on non-desktop platforms.
 	/// </summary>
 	public static float BASE_PIXEL_DELTA_ACTION	= 50;
 	public static float pixelDeltaAction		= BASE_PIXEL_DELTA_ACTION;
 	/// <summary>
 	/// Vertical flight speed in special flying mode, multiplied by flyDir in [-1, 1]. The player
 	/// can therefore climb or sink at up to 10 units per second.
 	/// </summary>
 	public static float FLY_SPEED			= 10;
 	/// <summary>
 	/// Rates at which flyDir changes. Holding up raises it by 2.5 per second, so 0 to 1 takes 0.4
 	/// s. Releasing lowers it by 4 per second, so 1 to -1 takes 0.5 s.
 	/// </summary>
 	public static float DIRECTION_CHANGE_SPEED_UP	= 2.5f;
 	public static float DIRECTION_CHANGE_SPEED_DOWN	= 4;
	/// <summary>
	/// The right lane sits at negative x, which matches the negated horizontal input in Update:
	/// pressing right lowers x. Start writes these points back to their values, because statics
	/// keep whatever was assigned during a previous run.
	/// </summary>
	public static Vector3 rightPoint			= new Vector3(-LANE_HALF_WIDTH, 0, 0);
 	public static Vector3 centerPoint			= Vector3.zero;
 	public static Vector3 leftPoint			= new Vector3(LANE_HALF_WIDTH, 0, 0);
	/// <summary>
	/// Reference screen density at which BASE_PIXEL_DELTA_ACTION applies unchanged.
	/// </summary>
	public static float BASE_DPI				= 218.1045f;
	public static int DIR_DOWN			= 1;
	public static int DIR_RIGHT			= 2;
	public static int DIR_LEFT			= 3;
	/// <summary>
	/// Height of the camera above the player on foot. CAMERA_SHIP_Y adds it to the ship floor: 9.65
	/// + 4 = 13.65.
	/// </summary>
	public static float CAMERA_BASE_Y			= 4;
	/// <summary>
	/// Upper floor height that minY climbs to on a gallery. The top of the jump there is 9.65 + 1.8
	/// = 11.45.
	/// </summary>
	public static float PLAYER_SHIP_Y			= 9.65f;
	public static float CAMERA_SHIP_Y			= PLAYER_SHIP_Y + CAMERA_BASE_Y;
	public static float PLAYER_BASE_MAX_Y		= PLAYER_BASE_Y + 1.8f;
	public static float PLAYER_SHIP_MAX_Y		= PLAYER_SHIP_Y + 1.8f;

	public static Vector3 currentCrossPos		= Vector3.zero;
	/// <summary>
	/// Multiplies Z_SPEED and stays within [Z_MIN_ACC, Z_MAX_ACC] through Mathf.Clamp in Update.
	/// </summary>
	public static float zAccelerationFactor	= Z_MIN_ACC;
	public static float cameraAcc				= 1.0f;
	/// <summary>
	/// Set on death to MONSTER, OTHER or PIT, depending on the layer and tag of the collider that
	/// was hit.
	/// </summary>
	public static int causeOfDeath				= NONE;
	/// <summary>
	/// True while the player is on, or returning to, the base floor; false for the ship floor. Each
	/// gallery trigger flips it, and Update then moves minY and maxY toward the new floor. It also
	/// selects the camera height in special modes and the shadow height.
	/// </summary>
	public static bool descentGallery			= true;
	
	/// <summary>
	/// Camera lane targets. Start rewrites their z to the player's z minus camera forward.z *
	/// CAMERA_DIST_FROM_PLAYER. Only the x values are read afterwards: for x-clamping while alive,
	/// and for recentering the camera after death.
	/// </summary>
	private static Vector3 cameraCenterPoint		= new Vector3(0, 0, CAMERA_DIST_FROM_PLAYER);
	private static Vector3 cameraRightPoint		= new Vector3(-LANE_HALF_WIDTH_CAMERA, 0, CAMERA_DIST_FROM_PLAYER);
	private static Vector3 cameraLeftPoint			= new Vector3(LANE_HALF_WIDTH_CAMERA, 0, CAMERA_DIST_FROM_PLAYER);

	/// <summary>
	/// Lifetime in seconds of the bonus-pickup particle burst. Both bonus systems count down
	/// against the single fxBonusParticlesTimer.
	/// </summary>
	public static float FX_BONUS_TTL				= 0.5f;
	public static float DOWN_ACTION_TTL			= 0.8f;
	
	// Camera
	public static float minY						= PLAYER_BASE_Y;
	/// <summary>
	/// True until the first frame of a special mode runs its setup block. It becomes true again
	/// when specialModeLife runs out, so the next special mode runs the setup again.
	/// </summary>
	private bool justEnabledSpecialMode			= true;
	/// <summary>
	/// Top of the jump arc. It moves with minY on galleries between PLAYER_BASE_MAX_Y and
	/// PLAYER_SHIP_MAX_Y.
	/// </summary>
	public static float maxY						= PLAYER_BASE_MAX_Y;
	/// <summary>
	/// Start sets it to true. After a death with an extra life, Update clears it once the camera
	/// has slid back to cameraCenterPoint.x.
	/// </summary>
	public static bool waitForCamReposition		= true;
	
	// Attack
	public static float AXE_SHOOT_TTL				= 0.2f;
	/// <summary>
	/// Minimum seconds between shots for each weapon and level. Update caps shootTimer at the
	/// active weapon's interval, so firing can start at once but never faster than this.
	/// </summary>
	public static float ROLLING_STONE_SHOOT_TTL	= 0.47f;
	public static float ROLLING_STONE_SHOOT_LV4_TTL= 0.44f;
	public static float BOOMERANG_SHOOT_TTL		= 0.4f;
	public static float BOOMERANG_SHOOT_LV3_TTL	= 0.38f;
	public static float BOOMERANG_SHOOT_LV6_TTL	= 0.36f;
	public static float TORCH_SHOOT_TTL			= 0.5f;
	public static float SPEAR_SHOOT_TTL			= 0.35f;
	public static float SPECIAL_MODE_SHOOT_TTL	= 0.4f;
	public static float METEOR_SHOOT_TTL			= 1.0f;
	
	/// <summary>
	/// Request flags set from outside this class and consumed here. A jump request is cleared even
	/// when a jump cannot start. A shoot request stays set while the axe is empty and unfired.
	/// </summary>
	public static bool executeJumpAction			= false;
	public static bool executeShootAction			= false;
	public static bool enableMagnet				= false;
	public static bool enableMeteor				= false;
	public static bool enableTRex					= false;
	public static bool enableTriceratops			= false;
	public static bool enablePtero				= false;
	public static bool enableLifeUp				= false;
	public static bool enableInvincibility		= false;
	public static bool enableSpecialMode			= false;
	/// <summary>
	/// Weapon selection. Start enables only the axe. When any other weapon's ammo reaches zero, the
	/// firing code turns it off and turns the axe back on.
	/// </summary>
	public static bool axeEnabled					= false;
	public static bool rollingStoneEnabled		= false;
	public static bool boomerangEnabled			= false;
	public static bool torchEnabled				= false;
	public static bool spearEnabled				= false;
	/// <summary>
	/// Remember whether each weapon was already active, so Update can detect the frame a weapon
	/// becomes active. On that frame shootTimer is primed to the weapon's interval and the first
	/// shot does not wait.
	/// </summary>
	private static bool axeJustEnabled				= false;
	private static bool rollingStoneJustEnabled	= false;
	private static bool boomerangJustEnabled		= false;
	private static bool torchJustEnabled			= false;
	private static bool spearJustEnabled			= false;
	
	/// <summary>
	/// Seconds since the last weapon shot and since the last meteor. Each is capped at its interval
	/// rather than growing without bound.
	/// </summary>
	private float shootTimer						= 0;
	private float meteorTimer						= 0;
	/// <summary>
	/// Sized from static pool sizes declared below. Static fields are initialised before any
	/// instance field, so the sizes are already set when these arrays are created.
	/// </summary>
	private ShootHandler[] axeShootsPool			= new ShootHandler[AXE_SHOOTS_POOL_SIZE];
	private ShootHandler[] rollingStoneShootsPool = new ShootHandler[ROLLING_STONE_SHOOTS_POOL_SIZE];
	private ShootHandler[] boomerangShootsPool	= new ShootHandler[BOOMERANG_SHOOTS_POOL_SIZE];
	private ShootHandler[] torchShootsPool		= new ShootHandler[TORCH_SHOOTS_POOL_SIZE];
	private ShootHandler[] spearShootsPool		= new ShootHandler[SPEAR_SHOOTS_POOL_SIZE];
	private ShootHandler[] pteroShootsPool		= new ShootHandler[PTERO_SHOOTS_POOL_SIZE];
	private MeteorHandler[] meteorShootsPool		= new MeteorHandler[METEOR_SHOOTS_POOL_SIZE];
	/// <summary>
	/// Start fills exactly this many entries in each pool, while the firing loops walk the array
	/// Length. These values must therefore stay the same from construction through Start.
	/// </summary>
	public static int AXE_SHOOTS_POOL_SIZE		= 7;
	public static int ROLLING_STONE_SHOOTS_POOL_SIZE	= 10;
	public static int BOOMERANG_SHOOTS_POOL_SIZE	= 15;
	public static int TORCH_SHOOTS_POOL_SIZE		= 6;
	public static int SPEAR_SHOOTS_POOL_SIZE		= 20;
	public static int PTERO_SHOOTS_POOL_SIZE		= 10;
	public static int METEOR_SHOOTS_POOL_SIZE		= 5;

	/// <summary>
	/// True while fire input is held. The disarmed sound plays only when this is still false, so it
	/// sounds once per press rather than on every frame the button is held.
	/// </summary>
	private bool isShooting						= false;
	/// <summary>
	/// Remaining ammo per weapon. Start fills each from its max, which depends on the weapon's
	/// upgrade level.
	/// </summary>
	public static int currentAxeShoots			= 0;
	public static int currentRollingStoneShoots	= 0;
	public static int currentBoomerangShoots		= 0;
	public static int currentSpearShoots			= 0;
	public static int currentTorchShoots			= 0;
	public static int currentMeteorShoots			= 0;
	public static int maxAxeShoots				= 0;
	public static int maxRollingStoneShoots		= 0;
	public static int maxBoomerangShoots			= 0;
	public static int maxSpearShoots				= 0;
	public static int maxTorchShoots				= 0;
	/// <summary>
	/// Counts time after fire input stops. Once it reaches 0.25 s the attack animation flag is
	/// cleared, and after that it stops counting.
	/// </summary>
	private float attackAnimTimer					= 0;
	/// <summary>
	/// Used only at axe level 6, where it alternates volleys of two axes and one axe.
	/// </summary>
	private bool doubleAxe						= true;

	/// <summary>
	/// Special-mode health from 0 to 100. It drains by 3 every deltaDuration seconds, and
	/// OnTriggerEnter raises or lowers it on hits. At 0 the mode ends.
	/// </summary>
	public static float specialModeLife			= 0;
	private float specialModeTimer				= 0;
	private float deltaDuration					= 0;

	/// <summary>
	/// Animator parameter hashes computed once in Start, so SetBool does not hash the strings on
	/// every call.
	/// </summary>
	private int attackId;
	private int jumpId;

	public static int WING_DOWN			= 1;
	public static int WING_UP			= 0;

	/// <summary>
	/// Calibrated accelerometer reading from FixAcceleration; its x drives lateral movement on
	/// touch devices.
	/// </summary>
	public Vector3 acc;

	public static float WAIT_GAMEOVER_TTL			= 2.0f;

	// Causes of death
	public static int MONSTER		= 0;
	public static int OTHER			= 1;
	public static int PIT			= 2;

	/// <summary>
	/// Tint colours read from the materials in Start. Only their alpha is animated, and each change
	/// is written back with SetColor.
	/// </summary>
	private Color colorInvincibility;
	private Color colorMagnet;
	private Vector3 rotVec				= new Vector3(0, 0, 0);
	/// <summary>
	/// Scratch vector. Transform.position returns a copy, so each coordinate change is read into
	/// this vector, edited and assigned back.
	/// </summary>
	private Vector3 tmpVec				= new Vector3(0, 0, 0);
	private float flyDir					= 0;
	/// <summary>
	/// Static so other classes can reach the player's transform. Each Start overwrites it with the
	/// newest player.
	/// </summary>
	public static Transform objectTransform;
	private Transform cameraTransform;
	public Transform playerShadowTransform;
	public Transform ragdollPrefab;
	private Transform ragdollTransform;
	private bool startAction				= false;
	/// <summary>
	/// Touch tracking fields. The only writes shown here are the resets when a near-gallery trigger
	/// is hit on non-desktop platforms.
	/// </summary>
	private int currentFingerId			= -1;
	private bool touchAction				= false;
	private Vector2 startTouchPos			= Vector2.zero;
	private Vector2 endTouchPos			= Vector2.zero;

	// Power-ups
	public GameObject magnetGO1;
	/// <summary>
	/// magnetGO1 is the root that is toggled and spun; magnetGO2 is the child whose scale pulses
	/// and whose tint fades.
	/// </summary>
	public GameObject magnetGO2;
	public GameObject invincibilityGO;
	public GameObject armorGO;
	public GameObject trexGO;
	public GameObject triceratopsGO;
	public GameObject pteroGO;
	/// <summary>
	/// Static copy of the flying model's transform, assigned in Start.
	/// </summary>
	public static Transform pteroTransform;
	public GameObject playerSkinnedGO;
	public GameObject playerHips;
	public BoxCollider playerBoxCollider;
	public ParticleSystem fxSpecialModeParticles;
	public ParticleSystem fxBonusParticles;
	public ParticleSystem fxBonusSpecialModeParticles;
	public Transform fxBonusSMParticlesTransform;
	public ParticleSystem fxSmokeParticles;
	public ExplosionFXHandler fxMegaBombHandler;

	/// <summary>
	/// Time the magnet has been on. It resets to 0 when magnetTTL is reached. magnetTTL is chosen
	/// by upgrade level when the magnet first appears, and is left as it was for levels outside 1
	/// to 6.
	/// </summary>
	public static float magnetTimer				= 0;
	private float magnetTTL						= 5;
	private float invincibilityTimer				= 0;
	/// <summary>
	/// Invincibility lasts one second from the frame it is enabled, or from the moment its timer
	/// was last reset.
	/// </summary>
	private float invincibilityTTL				= 1.0f;
	private float specialInvincibilityTTL			= 2.0f;
	/// <summary>
	/// Single timer shared by both bonus particle systems. It is reset to 0 on every coin or star
	/// pickup.
	/// </summary>
	private float fxBonusParticlesTimer			= 0;
	// Misc
	private Transform streetPlaneTransform;
	// Animation
	public Animator playerAnimator;
	// Weapons
	public Transform axeShootPrefab;
	/// <summary>
	/// Projectile prefabs that Start instantiates into the pools. The prefab's ShootHandler or
	/// MeteorHandler component is what gets stored in the pool.
	/// </summary>
	public Transform rollingStoneShootPrefab;
	public Transform boomerangShootPrefab;
	public Transform torchShootPrefab;
	public Transform spearShootPrefab;
	public Transform pteroShootPrefab;
	public Transform meteorShootPrefab;
	// Sound
	public AudioSource footstepASource;
	/// <summary>
	/// Footstep clips. Stage, trigger tag or special mode decides which one plays and at what
	/// pitch.
	/// </summary>
	public AudioClip playerFootstep01AClip;
	public AudioClip playerFootstep02AClip;
	public AudioClip dinosaurFootstepAClip;

	/// <summary>
	/// lastGalleryGO holds the gallery collider last handled, so that entering the same collider
	/// again is ignored. It is cleared when a near-gallery zone is active.
	/// </summary>
	private GameObject lastCrossGO;
	private GameObject lastGalleryGO;
	/// <summary>
	/// Lateral target while subState is NEAR_GALLERY. It is always centerPoint in the code shown.
	/// </summary>
	private Vector3 pointToReach 					= Vector3.zero;
	/// <summary>
	/// Rotation that maps the device's held orientation to neutral. It is written by
	/// CalibrateAccelerometer and applied by FixAcceleration.
	/// </summary>
	public static Quaternion calibrationQuaternion	= Quaternion.identity;
	
	private bool firstCross						= true;

	private int jumpState 						= ON_FLOOR;
	/// <summary>
	/// Vertical speed multiplier. It stays at 1 while rising. During the fall it drops by 4 per
	/// second to a floor of -2, and it is reset to 1 on landing.
	/// </summary>
	private float jumpAcc						= 1.0f;
	private float downTimer						= 0;
	private float xToReach;
	
	private bool endRotPlayer						= false;
	private bool endRotCamera						= false;
	private bool endAnimPlayer					= false;
	private bool endAnimCamera					= false;
	
	/// <summary>
	/// Set by OnTriggerExit when the player leaves a gallery collider. subState returns to NONE
	/// only after this is set and both minY and maxY have reached the target floor.
	/// </summary>
	private bool endGallery						= false;
	private bool startLateralMove					= true;
	
	/// <summary>
	/// Empty hook that Start calls last, after the pools and state are ready; overriding classes
	/// can load their assets here.
	/// </summary>
	public virtual void LoadInGameAssets()
	{
	}
	
	/// <summary>
	/// Empty hook called from OnDestroy after the ragdoll and the magnet root are destroyed.
	/// </summary>
	public virtual void UnloadInGameAssets()
	{
	}
	
	/// <summary>
	/// Runs once per player instance. It rescales the touch threshold, resets the shared statics
	/// and builds the shot pools. It finally reads weapon and duration levels from LoopHandler to
	/// set ammo and timings.
	/// </summary>
	public virtual void Start()
	{
		objectTransform = transform;
		pteroTransform = pteroGO.transform;
				
		// Scales the swipe threshold inversely with density. For example, a 326 dpi screen gives
		// 50 * 218.1045 / 326 ≈ 33.45 pixels. Desktop keeps whatever value pixelDeltaAction
		// already has.
		if(LoopHandler.devicePlatform != LoopHandler.PLATFORM_DESKTOP)
		{
			float newDpi				= Screen.dpi;
		
			if(newDpi > 0)
			{
				pixelDeltaAction = BASE_PIXEL_DELTA_ACTION * BASE_DPI / newDpi;
			}
			else if(LoopHandler.isTablet)
			{
				// Used when the density is unknown (0 or less). Tablets get 30 pixels at heights
				// up to 1024 and 60 at 2048 or more. Heights in between keep the existing value.
				if(Screen.height <= 1024)
				{
					pixelDeltaAction = BASE_PIXEL_DELTA_ACTION * 0.6f;
				}
				else if(Screen.height >= 2048)
				{
					pixelDeltaAction = BASE_PIXEL_DELTA_ACTION * 1.2f;
				}
			}
			else
			{
				// Phones with unknown density get 30 pixels below a height of 960 and 74 pixels
				// from 960 up.
				if(Screen.height < 960)
				{
					pixelDeltaAction = BASE_PIXEL_DELTA_ACTION * 0.6f;
				}
				else if(Screen.height >= 960)
				{
					pixelDeltaAction = BASE_PIXEL_DELTA_ACTION * 1.48f;
				}
			}
		}
		
		// When the animator has a second layer, it is given full weight.
		if(playerAnimator.layerCount == 2)
		{
			playerAnimator.SetLayerWeight(1,1.0f);
		}
		
		attackId = Animator.StringToHash("attack");
		jumpId = Animator.StringToHash("jump");
		
		// Static points and floors keep values from a previous player, so a fresh run restores
		// them. A recreated player instead keeps the current floor and is placed relative to the
		// camera that is already positioned.
		if(StageHandler.playerRecreated == false)
		{ //-- Only first time
			cameraCenterPoint.x = cameraCenterPoint.y = 0;
			cameraCenterPoint.z = CAMERA_DIST_FROM_PLAYER;
			cameraRightPoint.x = -LANE_HALF_WIDTH_CAMERA;
			cameraRightPoint.y = 0;
			cameraRightPoint.z = CAMERA_DIST_FROM_PLAYER;
			cameraLeftPoint.x = LANE_HALF_WIDTH_CAMERA;
			cameraLeftPoint.y = 0;
			cameraLeftPoint.z = CAMERA_DIST_FROM_PLAYER;
		
			cameraTransform = GameObject.Find("Camera").transform;
			// Camera lane z = player z minus camera forward.z * 5. For example, a player at z 0
			// with camera forward.z 1 gives z -5, and the camera is moved to that z.
			cameraCenterPoint.z = cameraRightPoint.z = cameraLeftPoint.z = objectTransform.position.z - cameraTransform.forward.z * CAMERA_DIST_FROM_PLAYER;
			
			tmpVec = cameraTransform.position;
			tmpVec.z = cameraCenterPoint.z;
			cameraTransform.position = tmpVec;
			
			currentDir = DIR_UP;
			lastDir = NONE;
			rightPoint.x = -LANE_HALF_WIDTH;
			rightPoint.y = 0;
			rightPoint.z = 0;
			centerPoint.x = centerPoint.y = centerPoint.z = 0;
			leftPoint.x = LANE_HALF_WIDTH;
			leftPoint.y = leftPoint.z = 0;
			minY = PLAYER_BASE_Y;
			maxY = PLAYER_BASE_MAX_Y;
			descentGallery = true;
		}
		else
		{
			// Recreated player: placed at the camera's x and z at height minY, then pushed 5 units
			// along its own forward so it sits ahead of the camera.
			cameraTransform = GameObject.Find("Camera").transform;
			tmpVec = cameraTransform.position;
			tmpVec.y = minY;
			objectTransform.position = tmpVec;
			objectTransform.position += objectTransform.forward * CAMERA_DIST_FROM_PLAYER;
		}
		
		// The StreetPlane object is located by name. Its height is later switched between -3.5
		// (base floor), 6.2 (ship floor) and -10 (pit death).
		streetPlaneTransform = GameObject.Find("StreetPlane").transform;
		
		tmpVec = streetPlaneTransform.position;
		tmpVec.y = -3.5f;
		streetPlaneTransform.position = tmpVec;
		
		// Each pool entry is spawned at the player and parented to the player's parent rather than
		// to the player. Fired shots therefore do not inherit the player's later movement.
		for(int i = 0; i < AXE_SHOOTS_POOL_SIZE; i++)
		{
			Transform newElement;
			newElement = (Transform) Instantiate(axeShootPrefab, objectTransform.position, axeShootPrefab.rotation);
			newElement.parent = objectTransform.parent;
			axeShootsPool[i] = (ShootHandler) newElement.GetComponent(typeof(ShootHandler));
		}
		
		for(int i = 0; i < ROLLING_STONE_SHOOTS_POOL_SIZE; i++)
		{
			Transform newElement;
			newElement = (Transform) Instantiate(rollingStoneShootPrefab, objectTransform.position, rollingStoneShootPrefab.rotation);
			newElement.parent = objectTransform.parent;
			rollingStoneShootsPool[i] = (ShootHandler) newElement.GetComponent(typeof(ShootHandler));
		}
		
		for(int i = 0; i < BOOMERANG_SHOOTS_POOL_SIZE; i++)
		{
			Transform newElement;
			newElement = (Transform) Instantiate(boomerangShootPrefab, objectTransform.position, boomerangShootPrefab.rotation);
			newElement.parent = objectTransform.parent;
			boomerangShootsPool[i] = (ShootHandler) newElement.GetComponent(typeof(ShootHandler));
		}
		
		for(int i = 0; i < TORCH_SHOOTS_POOL_SIZE; i++)
		{
			Transform newElement;
			newElement = (Transform) Instantiate(torchShootPrefab, objectTransform.position, torchShootPrefab.rotation);
			newElement.parent = objectTransform.parent;
			torchShootsPool[i] = (ShootHandler) newElement.GetComponent(typeof(ShootHandler));
		}
		
		for(int i = 0; i < SPEAR_SHOOTS_POOL_SIZE; i++)
		{
			Transform newElement;
			newElement = (Transform) Instantiate(spearShootPrefab, objectTransform.position, spearShootPrefab.rotation);
			newElement.parent = objectTransform.parent;
			spearShootsPool[i] = (ShootHandler) newElement.GetComponent(typeof(ShootHandler));
		}
		
		for(int i = 0; i < PTERO_SHOOTS_POOL_SIZE; i++)
		{
			Transform newElement;
			newElement = (Transform) Instantiate(pteroShootPrefab, objectTransform.position, pteroShootPrefab.rotation);
			newElement.parent = objectTransform.parent;
			pteroShootsPool[i] = (ShootHandler) newElement.GetComponent(typeof(ShootHandler));
		}
		
		for(int i = 0; i < METEOR_SHOOTS_POOL_SIZE; i++)
		{
			Transform newElement;
			newElement = (Transform) Instantiate(meteorShootPrefab, objectTransform.position, meteorShootPrefab.rotation);
			newElement.parent = objectTransform.parent;
			meteorShootsPool[i] = (MeteorHandler) newElement.GetComponent(typeof(MeteorHandler));
		}
		
		// Per-run state that must start clean even when the statics still hold values from a
		// previous player.
		state = BORN;
		subState = NONE;
		isDirChanged = false;
		pointToReach = centerPoint;
		currentCrossPos.x = currentCrossPos.y = currentCrossPos.z = 0;
		zAccelerationFactor = Z_MIN_ACC;
		cameraAcc = 1.0f;
		currentSpeed = 0;
		lastSpeed = 0;
		causeOfDeath = NONE;
		magnetTimer = 0;
		waitForCamReposition = true;
		flyDir = 0;
		executeJumpAction = false;
		executeShootAction = false;
		doubleAxe = true;
		enableMeteor = false;
		enableLifeUp = false;
		enableMagnet = false;
		enableTRex = false;
		enableTriceratops = false;
		enablePtero = false;
		
		// A recreated player starts invincible. The flag is then cleared, so the next Start
		// behaves like a fresh run unless it is set again.
		if(StageHandler.playerRecreated)
		{
			enableInvincibility = true;
			StageHandler.playerRecreated = false;
		}
		else
		{
			enableInvincibility = false;
		}
		
		// Every run begins with only the axe. needWpnUIUpdate asks LoopHandler to refresh the
		// weapon display.
		axeEnabled = true;
		boomerangEnabled = false;
		spearEnabled = false;
		torchEnabled = false;
		rollingStoneEnabled = false;
		LoopHandler.needWpnUIUpdate = true;
		
		// Ammo capacity by upgrade level. For levels outside 1 to 6 the max keeps its previous
		// static value, which is 0 before any run has set it.
		switch(LoopHandler.wpnAxeLevel)
		{
			case 1:
				maxAxeShoots = 30;
				break;
				
			case 2:
				maxAxeShoots = 40;
				break;
				
			case 3:
				maxAxeShoots = 50;
				break;
				
			case 4:
				maxAxeShoots = 60;
				break;
				
			case 5:
				maxAxeShoots = 70;
				break;
				
			case 6:
				maxAxeShoots = 75;
				break;
		}
		
		currentAxeShoots = maxAxeShoots;
		
		switch(LoopHandler.wpnStoneLevel)
		{
			case 1:
				maxRollingStoneShoots = 15;
				break;
				
			case 2:
				maxRollingStoneShoots = 20;
				break;
				
			case 3:
				maxRollingStoneShoots = 25;
				break;
				
			case 4:
				maxRollingStoneShoots = 30;
				break;
				
			case 5:
				maxRollingStoneShoots = 40;
				break;
				
			case 6:
				maxRollingStoneShoots = 50;
				break;
		}
		
		currentRollingStoneShoots = maxRollingStoneShoots;
		
		switch(LoopHandler.wpnBoomerangLevel)
		{
			case 1:
				maxBoomerangShoots = 20;
				break;
				
			case 2:
				maxBoomerangShoots = 30;
				break;
				
			case 3:
				maxBoomerangShoots = 40;
				break;
				
			case 4:
				maxBoomerangShoots = 50;
				break;
				
			case 5:
				maxBoomerangShoots = 60;
				break;
				
			case 6:
				maxBoomerangShoots = 70;
				break;
		}
		
		currentBoomerangShoots = maxBoomerangShoots;
		
		switch(LoopHandler.wpnSpearLevel)
		{
			case 1:
				maxSpearShoots = 20;
				break;
				
			case 2:
				maxSpearShoots = 30;
				break;
				
			case 3:
				maxSpearShoots = 40;
				break;
				
			case 4:
				maxSpearShoots = 50;
				break;
				
			case 5:
				maxSpearShoots = 60;
				break;
				
			case 6:
				maxSpearShoots = 65;
				break;
		}
		
		currentSpearShoots = maxSpearShoots;
		
		switch(LoopHandler.wpnTorchLevel)
		{
			case 1:
				maxTorchShoots = 5;
				break;
				
			case 2:
				maxTorchShoots = 10;
				break;
				
			case 3:
				maxTorchShoots = 15;
				break;
				
			case 4:
				maxTorchShoots = 20;
				break;
				
			case 5:
				maxTorchShoots = 25;
				break;
				
			case 6:
				maxTorchShoots = 30;
				break;
		}
		
		currentTorchShoots = maxTorchShoots;
		
		// Meteor volleys hold 5 shots. The firing code refills the count to 5 when it runs out.
		currentMeteorShoots = 5;
		
		specialModeLife = 100;
		
		// Special-mode drain interval by level. Starting from 100 at 3 per tick takes 34 ticks, so
		// level 1 lasts about 34 * 0.15 = 5.1 s and level 6 about 13.6 s, before pickups and hits.
		switch(LoopHandler.invincibilityDurationLevel)
		{
			case 1:
				deltaDuration = 0.15f;
				break;
				
			case 2:
				deltaDuration = 0.2f;
				break;
				
			case 3:
				deltaDuration = 0.25f;
				break;
				
			case 4:
				deltaDuration = 0.3f;
				break;
				
			case 5:
				deltaDuration = 0.35f;
				break;
				
			case 6:
				deltaDuration = 0.4f;
				break;
		}
		
		// Alpha of these colours is animated each frame, so the starting tint is captured once
		// here.
		colorInvincibility = invincibilityGO.renderer.material.GetColor("_TintColor");
		colorMagnet = magnetGO2.renderer.material.GetColor("_TintColor");
		
		// At quality levels below 2 the smoke object is switched off. Update still sets its
		// emission rate.
		if(LoopHandler.gameBestQuality < 2)
		{
			fxSmokeParticles.gameObject.SetActive(false);
		}
		
		LoadInGameAssets();
	}
	
	/// <summary>
	/// Frame loop. A pause freezes everything and returns early. A resume restores animation
	/// speeds. Then the current state runs: BORN starts footsteps, LIVE handles input, shots,
	/// special modes, galleries, jumping and camera, and DEAD plays the death fades.
	/// </summary>
	public virtual void Update()
	{
		// Pausing sets animation speeds to 0 and mutes the playing footstep source. The mute acts
		// as a marker that the resume code checks before playing it again.
		if(LoopHandler.gameInPause)
		{
			if(LoopHandler.enableSound != 0 && footstepASource != null && footstepASource.clip != null && footstepASource.isPlaying)
			{
				footstepASource.Pause();
				footstepASource.mute = true;
			}
			
			playerAnimator.speed = 0;
			trexGO.animation["Run2"].speed = 0;
			triceratopsGO.animation["Run"].speed = 0;
			pteroGO.animation["Attack_player_02"].speed = 0;
			
			if(fxSmokeParticles.emissionRate > 0)
			{
				fxSmokeParticles.emissionRate = 0;
			}
			
			return;
		}
		
		// The T-Rex run clip speed is only below 1 after a pause set it to 0, so this block runs
		// on the first unpaused frame. It restores speeds and smoke, and resumes footsteps that
		// were muted by the pause.
		if(trexGO.animation["Run2"].speed < 1.0f)
		{
			if(jumpState == ON_FLOOR && enableTRex == false && enableTriceratops == false && enablePtero == false)
			{
				if(fxSmokeParticles.emissionRate <= 0)
				{
					fxSmokeParticles.emissionRate = 31;
				}
			}
			
			if(LoopHandler.enableSound != 0 && footstepASource != null && footstepASource.clip != null && footstepASource.isPlaying == false && footstepASource.mute == true)
			{
				footstepASource.Play();
				footstepASource.mute = false;
			}
			
			playerAnimator.speed = 1.0f;
			trexGO.animation["Run2"].speed = 1.0f;
			triceratopsGO.animation["Run"].speed = 1.0f;
			pteroGO.animation["Attack_player_02"].speed = 0.8f;
		}
		
		float deltaSeconds						= Time.deltaTime;
		float ySpeed;
		Vector2 auxOffset;
		
		if(deltaSeconds > 0.0625f)
		{ //-- 1 frame 62,5ms
			deltaSeconds							= 0.0625f;
		}
		
		// The first frame after Start only chooses the footstep clip and pitch for the current
		// mode or stage, then switches to LIVE. It returns before any movement, so the player does
		// not move on that frame.
		if(state == BORN)
		{
			if(LoopHandler.enableSound != 0 && footstepASource != null)
			{
				if(enableTRex || enableTriceratops)
				{
					footstepASource.clip = dinosaurFootstepAClip;
					footstepASource.pitch = 1.0f;
				}
				else if(enablePtero)
				{
					footstepASource.clip = null;
				}
				else if(StageHandler.actualEnv == StageHandler.STAGE_01_STATE || StageHandler.actualEnv == StageHandler.STAGE_03_STATE)
				{
					footstepASource.clip = playerFootstep02AClip;
					footstepASource.pitch = 1.2f;
				}
				else if(StageHandler.actualEnv == StageHandler.STAGE_02_STATE)
				{
					footstepASource.clip = playerFootstep01AClip;
					footstepASource.pitch = 1.2f;
				}
				
				if(footstepASource.clip != null && footstepASource.isPlaying == false)
				{
					footstepASource.Play();
				}
			}
			
			state = LIVE;
			return;
		}
		
		if(state == LIVE)
		{
			bool isTouch							= false;
			
			// Desktop input is read only while subState is NONE. During gallery sequences neither
			// keys nor the mouse move or jump the player.
			if(LoopHandler.devicePlatform == LoopHandler.PLATFORM_DESKTOP && subState == NONE)
			{
				// A jump starts only from the floor. The request flag is still consumed mid-air,
				// so it cannot fire later when the player lands.
				if((executeJumpAction || Input.GetKeyDown("up")) && enablePtero == false)
				{
					executeJumpAction = false;
					
					if(jumpState == ON_FLOOR)
					{
						jumpState = JUMP_RISE;
						jumpAcc = 1.0f;
						
						playerAnimator.SetBool(jumpId, true);
						
						AudioManager.PlaySoundFX(AudioManager.PLAYER_JUMP);
						if(LoopHandler.enableSound != 0 && footstepASource != null && footstepASource.isPlaying)
						{
							footstepASource.Stop();
						}
					}
				}
				else if(enablePtero)
				{
					// While flying, holding up steers flyDir upward and releasing steers it down.
					// flyDir is clamped to [-1, 1].
					if(Input.GetKey("up")) flyDir += deltaSeconds * DIRECTION_CHANGE_SPEED_UP;
					else flyDir -= deltaSeconds * DIRECTION_CHANGE_SPEED_DOWN;
					
					flyDir = Mathf.Clamp(flyDir, -1.0f, 1.0f);
				}
				
				// Shooting is disabled in every special mode. With an empty axe, the disarmed
				// sound plays on the first frame of a press, and the request flag is kept.
				if((executeShootAction || Input.GetMouseButton(0)) && enableTRex == false && enableTriceratops == false && enablePtero == false)
				{
					if(isShooting == false && axeEnabled && currentAxeShoots == 0)
					{
						AudioManager.PlaySoundFX(AudioManager.WPN_DISARMED);
					}
					else
					{
						executeShootAction = false;
						
						if(axeEnabled && currentAxeShoots == 0)
						{
							playerAnimator.SetBool(attackId, false);
						}
						else
						{
							playerAnimator.SetBool(attackId, true);
						}
						
						attackAnimTimer = 0;
					}
					
					isShooting = true;
				}
				else
				{
					isShooting = false;
					
					// After fire input stops, the attack animation flag stays on for 0.25 s and is
					// then cleared.
					if(attackAnimTimer <= 0.25f)
					{
						attackAnimTimer += deltaSeconds;
						
						if(attackAnimTimer >= 0.25f)
						{
							playerAnimator.SetBool(attackId, false);
						}
					}
				}
				
				// The right mouse button starts a random special mode when none is active.
				// Random.Range(1, 101) returns 1 to 100: 1–34 gives flight (34%), 35–67
				// Triceratops (33%), 68–100 T-Rex (33%).
				if(Input.GetMouseButtonDown(1))
				{
					if(enableTRex == false && enableTriceratops == false && enablePtero == false)
					{
						int p = Random.Range(1, 101);
						
						if(p <= 34)
						{
							enablePtero = true;
						}
						else if(p <= 67)
						{
							enableTriceratops = true;
						}
						else if(p <= 100)
						{
							enableTRex = true;
						}
						
						if(LoopHandler.enableSound != 0 && footstepASource != null)
						{
							if(enableTRex || enableTriceratops)
							{
								footstepASource.clip = dinosaurFootstepAClip;
							}
						}
						
						AudioManager.PlaySoundFX(AudioManager.SPECIAL_MODE_ENTER);
					}
				}
				
				// The axis is negated, so positive Horizontal input moves toward negative x, where
				// rightPoint lies. At full input the move is 15 units per second, then x is
				// clamped to ±3.5.
				tmpVec = objectTransform.position;
				tmpVec.x = objectTransform.position.x + -Input.GetAxis("Horizontal") * X_SPEED * deltaSeconds;
				objectTransform.position = tmpVec;
				
				if(objectTransform.position.x > PLAYER_LATERAL_LIMIT)
				{
					tmpVec = objectTransform.position;
					tmpVec.x = PLAYER_LATERAL_LIMIT;
					objectTransform.position = tmpVec;
				}
				else if(objectTransform.position.x < -PLAYER_LATERAL_LIMIT)
				{
					tmpVec = objectTransform.position;
					tmpVec.x = -PLAYER_LATERAL_LIMIT;
					objectTransform.position = tmpVec;
				}
			}
			else if(subState == NONE)
			{
				// Touch path: the same jump, flight and shoot rules as desktop, but driven only by
				// the external request flags. isTouch enables accelerometer steering below.
				if(executeJumpAction && jumpState != ON_FLOOR && enablePtero == false)
				{
					executeJumpAction = false;
				}
				else if(executeJumpAction && jumpState == ON_FLOOR && enablePtero == false)
				{
					executeJumpAction = false;
					jumpState = JUMP_RISE;
					jumpAcc = 1.0f;
					
					playerAnimator.SetBool(jumpId, true);
					
					AudioManager.PlaySoundFX(AudioManager.PLAYER_JUMP);
					if(LoopHandler.enableSound != 0 && footstepASource != null && footstepASource.isPlaying)
					{
						footstepASource.Stop();
					}
				}
				else if(enablePtero)
				{
					if(executeJumpAction) flyDir += deltaSeconds * DIRECTION_CHANGE_SPEED_UP;
					else flyDir -= deltaSeconds * DIRECTION_CHANGE_SPEED_DOWN;
				
					flyDir = Mathf.Clamp(flyDir, -1.0f, 1.0f);
				}
				
				if(executeShootAction && enableTRex == false && enableTriceratops == false && enablePtero == false)
				{
					if(isShooting == false && axeEnabled && currentAxeShoots == 0)
					{
						AudioManager.PlaySoundFX(AudioManager.WPN_DISARMED);
					}
					else
					{
						executeShootAction = false;
						
						if(axeEnabled && currentAxeShoots == 0)
						{
							playerAnimator.SetBool(attackId, false);
						}
						else
						{
							playerAnimator.SetBool(attackId, true);
						}
						
						attackAnimTimer = 0;
					}
					
					isShooting = true;
				}
				else
				{
					isShooting = false;
					
					if(attackAnimTimer <= 0.25f)
					{
						attackAnimTimer += deltaSeconds;
						
						if(attackAnimTimer >= 0.25f)
						{
							playerAnimator.SetBool(attackId, false);
						}
					}
				}
				
				isTouch = true;
			}
			else
			{
				// While a gallery sequence owns the player, any jump request is discarded so it
				// does not fire when control returns.
				executeJumpAction = false;
			}
				
			if(isTouch == true && subState == NONE)
			{
				// Tilt is applied through the calibration first. For example, acc.x of 0.5 moves x
				// by -0.5 * 15 = -7.5 units per second before clamping.
				acc = FixAcceleration(Input.acceleration);
				
				tmpVec = objectTransform.position;
				tmpVec.x = objectTransform.position.x + -acc.x * X_SPEED * deltaSeconds;
				objectTransform.position = tmpVec;
				
				if(objectTransform.position.x > PLAYER_LATERAL_LIMIT)
				{
					tmpVec = objectTransform.position;
					tmpVec.x = PLAYER_LATERAL_LIMIT;
					objectTransform.position = tmpVec;
				}
				else if(objectTransform.position.x < -PLAYER_LATERAL_LIMIT)
				{
					tmpVec = objectTransform.position;
					tmpVec.x = -PLAYER_LATERAL_LIMIT;
					objectTransform.position = tmpVec;
				}
			}
			
			// Runs faster while invincible or in any special mode, slower otherwise, at 0.5 per
			// second within [0.5, 0.7].
			if(enableInvincibility || enableTRex || enableTriceratops || enablePtero)
			{
				zAccelerationFactor = Mathf.Clamp(zAccelerationFactor + deltaSeconds * 0.5f, Z_MIN_ACC, Z_MAX_ACC);
			}
			else
			{
				zAccelerationFactor = Mathf.Clamp(zAccelerationFactor - deltaSeconds * 0.5f, Z_MIN_ACC, Z_MAX_ACC);
			}
			
			// The timer is capped at the interval of the weapon that will fire (flying mode
			// first), so that weapon can fire as soon as input arrives.
			shootTimer += deltaSeconds;
			
			if(enablePtero)
			{
				if(shootTimer >= SPECIAL_MODE_SHOOT_TTL)
				{
					shootTimer = SPECIAL_MODE_SHOOT_TTL;
				}
			}
			else if(axeEnabled)
			{
				if(shootTimer >= AXE_SHOOT_TTL)
				{
					shootTimer = AXE_SHOOT_TTL;
				}
			}
			else if(rollingStoneEnabled)
			{
				if(LoopHandler.wpnStoneLevel < 4)
				{
					if(shootTimer >= ROLLING_STONE_SHOOT_TTL)
					{
						shootTimer = ROLLING_STONE_SHOOT_TTL;
					}
				}
				else if(LoopHandler.wpnStoneLevel >= 4)
				{
					if(shootTimer >= ROLLING_STONE_SHOOT_LV4_TTL)
					{
						shootTimer = ROLLING_STONE_SHOOT_LV4_TTL;
					}
				}
			}
			else if(boomerangEnabled)
			{
				if(LoopHandler.wpnBoomerangLevel < 3)
				{
					if(shootTimer >= BOOMERANG_SHOOT_TTL)
					{
						shootTimer = BOOMERANG_SHOOT_TTL;
					}
				}
				else if(LoopHandler.wpnBoomerangLevel >= 3 && LoopHandler.wpnBoomerangLevel < 6)
				{
					if(shootTimer >= BOOMERANG_SHOOT_LV3_TTL)
					{
						shootTimer = BOOMERANG_SHOOT_LV3_TTL;
					}
				}
				else if(LoopHandler.wpnBoomerangLevel == 6)
				{
					if(shootTimer >= BOOMERANG_SHOOT_LV6_TTL)
					{
						shootTimer = BOOMERANG_SHOOT_LV6_TTL;
					}
				}
			}
			else if(torchEnabled)
			{
				if(shootTimer >= TORCH_SHOOT_TTL)
				{
					shootTimer = TORCH_SHOOT_TTL;
				}
			}
			else if(spearEnabled)
			{
				if(shootTimer >= SPEAR_SHOOT_TTL)
				{
					shootTimer = SPEAR_SHOOT_TTL;
				}
			}
			
			// Same cap for meteors, which fire on their own timer whenever enableMeteor is set.
			meteorTimer += deltaSeconds;
			
			if(enableMeteor)
			{
				if(meteorTimer >= METEOR_SHOOT_TTL)
				{
					meteorTimer = METEOR_SHOOT_TTL;
				}
			}
			
			// Shoot
			if(isShooting == true && enableTRex == false && enableTriceratops == false && enablePtero == false)
			{
				int nShoot;
				
				// One axe per volley normally. At level 6 with doubleAxe true, the loop keeps
				// going after the first free slot (CENTRAL) to a second one (ABOVE), and only then
				// resets the timer and flips doubleAxe. Volleys therefore alternate 2, 1, 2, 1
				// axes, and each axe costs one ammo. If no pool slot is free, nothing fires and
				// the timer stays full.
				if(axeEnabled && currentAxeShoots > 0)
				{
					int counter = 0;
					
					if(shootTimer >= AXE_SHOOT_TTL)
					{
						for(nShoot = 0; nShoot < axeShootsPool.Length; nShoot++)
						{
							if(axeShootsPool[nShoot].isFree)
							{
								if(counter == 0)
								{
									axeShootsPool[nShoot].InitElement(objectTransform.position.x, objectTransform.position.y, objectTransform.position.z, ShootHandler.CENTRAL);
								}
								else if(counter == 1)
								{
									axeShootsPool[nShoot].InitElement(objectTransform.position.x, objectTransform.position.y, objectTransform.position.z, ShootHandler.ABOVE);
								}
								
								currentAxeShoots--;
								counter++;
								
								if(LoopHandler.wpnAxeLevel != 6 || doubleAxe == false || counter == 2)
								{
									if(LoopHandler.wpnAxeLevel == 6)
									{
										doubleAxe = !doubleAxe;
									}
									
									shootTimer = 0;
									break;
								}
							}
						}
					}
				}
				else if(rollingStoneEnabled && currentRollingStoneShoots > 0)
				{
					// Stone, boomerang, torch and spear each fire into the first free pool slot
					// once their level's interval has passed. When that weapon's ammo reaches 0,
					// control returns to the axe and the UI is flagged for refresh.
					if((LoopHandler.wpnStoneLevel < 4 && shootTimer >= ROLLING_STONE_SHOOT_TTL) || (LoopHandler.wpnStoneLevel >= 4 && shootTimer >= ROLLING_STONE_SHOOT_LV4_TTL))
					{
						for(nShoot = 0; nShoot < rollingStoneShootsPool.Length; nShoot++)
						{
							if(rollingStoneShootsPool[nShoot].isFree)
							{
								rollingStoneShootsPool[nShoot].InitElement(objectTransform.position.x, objectTransform.position.y, objectTransform.position.z, ShootHandler.CENTRAL);
								currentRollingStoneShoots--;
								
								if(currentRollingStoneShoots == 0)
								{
									axeEnabled = true;
									rollingStoneEnabled = false;
									LoopHandler.needWpnUIUpdate = true;
								}
								
								shootTimer = 0;
								break;
							}
						}
					}
				}
				else if(boomerangEnabled && currentBoomerangShoots > 0)
				{
					// Boomerang interval by level: 0.4 s below level 3, 0.38 s for levels 3 to 5,
					// and 0.36 s at level 6.
					if((LoopHandler.wpnBoomerangLevel < 3 && shootTimer >= BOOMERANG_SHOOT_TTL) || ((LoopHandler.wpnBoomerangLevel >= 3 && LoopHandler.wpnBoomerangLevel < 6) && shootTimer >= BOOMERANG_SHOOT_LV3_TTL) || (LoopHandler.wpnBoomerangLevel == 6 && shootTimer >= BOOMERANG_SHOOT_LV6_TTL))
					{
						for(nShoot = 0; nShoot < boomerangShootsPool.Length; nShoot++)
						{
							if(boomerangShootsPool[nShoot].isFree)
							{
								boomerangShootsPool[nShoot].InitElement(objectTransform.position.x, objectTransform.position.y, objectTransform.position.z, ShootHandler.CENTRAL);
								currentBoomerangShoots--;
								
								if(currentBoomerangShoots == 0)
								{
									axeEnabled = true;
									boomerangEnabled = false;
									LoopHandler.needWpnUIUpdate = true;
								}
								
								shootTimer = 0;
								break;
							}
						}
					}
				}
				else if(torchEnabled && currentTorchShoots > 0)
				{
					if(shootTimer >= TORCH_SHOOT_TTL)
					{
						for(nShoot = 0; nShoot < torchShootsPool.Length; nShoot++)
						{
							if(torchShootsPool[nShoot].isFree)
							{
								torchShootsPool[nShoot].InitElement(objectTransform.position.x, objectTransform.position.y, objectTransform.position.z, ShootHandler.CENTRAL);
								currentTorchShoots--;
								
								if(currentTorchShoots == 0)
								{
									axeEnabled = true;
									torchEnabled = false;
									LoopHandler.needWpnUIUpdate = true;
								}
								
								shootTimer = 0;
								break;
							}
						}
					}
				}
				else if(spearEnabled && currentSpearShoots > 0)
				{
					if(shootTimer >= SPEAR_SHOOT_TTL)
					{
						for(nShoot = 0; nShoot < spearShootsPool.Length; nShoot++)
						{
							if(spearShootsPool[nShoot].isFree)
							{
								spearShootsPool[nShoot].InitElement(objectTransform.position.x, objectTransform.position.y, objectTransform.position.z, ShootHandler.CENTRAL);
								currentSpearShoots--;
								
								if(currentSpearShoots == 0)
								{
									axeEnabled = true;
									spearEnabled = false;
									LoopHandler.needWpnUIUpdate = true;
								}
								
								shootTimer = 0;
								break;
							}
						}
					}
				}
			}
			else if(enableTRex || enableTriceratops || enablePtero)
			{
				// Setup on the first frame of a special mode: life refilled to 100, burst of
				// particles, and any invincibility ended at once with its tint reset, so the
				// shield starts fading.
				if(justEnabledSpecialMode)
				{
					justEnabledSpecialMode			= false;
					specialModeTimer				= 0;
					specialModeLife					= 100;
					fxSpecialModeParticles.Emit(20);
					
					invincibilityTimer				= 0;
					colorInvincibility.a			= 0.6f;
					invincibilityGO.renderer.material.SetColor("_TintColor", colorInvincibility);
					enableInvincibility				= false;
					
					if(LoopHandler.enableSound != 0 && footstepASource != null)
					{
						if(enableTRex || enableTriceratops)
						{
							footstepASource.clip = dinosaurFootstepAClip;
						}
					}
					
					AudioManager.PlaySoundFX(AudioManager.SPECIAL_MODE_ENTER);
				}
				
				// Drains 3 life each time the timer passes deltaDuration. The timer restarts from
				// 0 rather than keeping the overshoot.
				specialModeTimer += deltaSeconds;
				
				if(specialModeTimer >= deltaDuration)
				{
					specialModeTimer = 0;
					specialModeLife -= 3;
				}
				
				// When life runs out, only the first active mode in T-Rex, Triceratops, flight
				// order is cleared. The player then gets invincibility, and the stage footstep
				// clip is restored.
				if(specialModeLife <= 0)
				{
					specialModeLife = 0;
					
					if(enableTRex)
					{
						enableTRex					= false;
					}
					else if(enableTriceratops)
					{
						enableTriceratops			= false;
					}
					else if(enablePtero)
					{
						enablePtero					= false;
					}
					
					justEnabledSpecialMode = true;
					fxSpecialModeParticles.Emit(20);
					
					enableInvincibility				= true;
					
					if(LoopHandler.enableSound != 0 && footstepASource != null)
					{
						if(StageHandler.actualEnv == StageHandler.STAGE_01_STATE || StageHandler.actualEnv == StageHandler.STAGE_03_STATE)
						{
							footstepASource.clip = playerFootstep02AClip;
							footstepASource.pitch = 1.2f;
						}
						else if(StageHandler.actualEnv == StageHandler.STAGE_02_STATE)
						{
							footstepASource.clip = playerFootstep01AClip;
							footstepASource.pitch = 1.2f;
						}
						
						if(footstepASource.isPlaying == false)
						{
							footstepASource.Play();
						}
					}
				}
				
				// Flying mode fires pooled shots every 0.4 s with no ammo limit, as long as a pool
				// slot is free.
				if(enablePtero)
				{
					if(shootTimer >= SPECIAL_MODE_SHOOT_TTL)
					{
						for(int i = 0; i < pteroShootsPool.Length; i++)
						{
							if(pteroShootsPool[i].isFree)
							{
								pteroShootsPool[i].InitElement(objectTransform.position.x, objectTransform.position.y, objectTransform.position.z, ShootHandler.CENTRAL);
								
								shootTimer = 0;
								break;
							}
						}
					}
				}
			}
			
			// Edge detection: on the first frame a weapon is active outside special modes,
			// shootTimer is set to that weapon's interval. Because the cap above holds it there,
			// the first shot fires immediately.
			if(enableTRex == false && enableTriceratops == false && enablePtero == false)
			{
				if(axeEnabled && axeJustEnabled == false)
				{
					shootTimer = AXE_SHOOT_TTL;
					axeJustEnabled = true;
				}
				else if(axeEnabled == false && axeJustEnabled == true)
				{
					axeJustEnabled = false;
				}
				
				if(rollingStoneEnabled && rollingStoneJustEnabled == false)
				{
					if(LoopHandler.wpnStoneLevel < 4) shootTimer = ROLLING_STONE_SHOOT_TTL;
					else if(LoopHandler.wpnStoneLevel >= 4) shootTimer = ROLLING_STONE_SHOOT_LV4_TTL;
					
					rollingStoneJustEnabled = true;
				}
				else if(rollingStoneEnabled == false && rollingStoneJustEnabled == true)
				{
					rollingStoneJustEnabled = false;
				}
				
				if(spearEnabled && spearJustEnabled == false)
				{
					shootTimer = SPEAR_SHOOT_TTL;
					spearJustEnabled = true;
				}
				else if(spearEnabled == false && spearJustEnabled == true)
				{
					spearJustEnabled = false;
				}
				
				if(boomerangEnabled && boomerangJustEnabled == false)
				{
					if(LoopHandler.wpnBoomerangLevel < 3) shootTimer = BOOMERANG_SHOOT_TTL;
					else if(LoopHandler.wpnBoomerangLevel >= 3 && LoopHandler.wpnBoomerangLevel < 6) shootTimer = BOOMERANG_SHOOT_LV3_TTL;
					else if(LoopHandler.wpnBoomerangLevel == 6) shootTimer = BOOMERANG_SHOOT_LV6_TTL;
					
					boomerangJustEnabled = true;
				}
				else if(boomerangEnabled == false && boomerangJustEnabled == true)
				{
					boomerangJustEnabled = false;
				}
				
				if(torchEnabled && torchJustEnabled == false)
				{
					shootTimer = TORCH_SHOOT_TTL;
					torchJustEnabled = true;
				}
				else if(torchEnabled == false && torchJustEnabled == true)
				{
					torchJustEnabled = false;
				}
			}
			
			// Model swaps follow the flags on the first frame they differ from the object's active
			// state. Entering a mount hides the player, disables its box collider and enlarges the
			// shadow to 6 × 6 × 10. Leaving restores a 1.5 shadow and the collider.
			if(enableTRex && trexGO.activeSelf == false)
			{
				fxBonusParticles.enableEmission = false;
				
				trexGO.SetActive(true);
				playerSkinnedGO.SetActive(false);
				playerHips.SetActive(false);
				shootTimer = SPECIAL_MODE_SHOOT_TTL;
				
				tmpVec = playerShadowTransform.localScale;
				tmpVec.y = tmpVec.x = 6;
				tmpVec.z = 10;
				playerShadowTransform.localScale = tmpVec;
				
				playerBoxCollider.enabled = false;
				armorGO.SetActive(false);
				
				// The special-mode bonus particles are moved to 3.6 above and 1.85 behind the
				// player whenever a mount appears.
				tmpVec.x = objectTransform.position.x;
				tmpVec.y = objectTransform.position.y + 3.6f;
				tmpVec.z = objectTransform.position.z - 1.85f;
				fxBonusSMParticlesTransform.position = tmpVec;
			}
			else if(enableTRex == false && trexGO.activeSelf)
			{
				fxBonusSpecialModeParticles.enableEmission = false;
				
				trexGO.SetActive(false);
				playerSkinnedGO.SetActive(true);
				playerHips.SetActive(true);
				
				tmpVec = playerShadowTransform.localScale;
				tmpVec.z = 1.5f;
				tmpVec.y = tmpVec.x = 1.5f;
				playerShadowTransform.localScale = tmpVec;
				
				playerBoxCollider.enabled = true;
			}
			
			if(enableTriceratops && triceratopsGO.activeSelf == false)
			{
				fxBonusParticles.enableEmission = false;
				
				triceratopsGO.SetActive(true);
				playerSkinnedGO.SetActive(false);
				playerHips.SetActive(false);
				shootTimer = SPECIAL_MODE_SHOOT_TTL;
				
				tmpVec = playerShadowTransform.localScale;
				tmpVec.y = tmpVec.x = 6;
				tmpVec.z = 10;
				playerShadowTransform.localScale = tmpVec;
				
				playerBoxCollider.enabled = false;
				armorGO.SetActive(false);
				
				tmpVec.x = objectTransform.position.x;
				tmpVec.y = objectTransform.position.y + 3.6f;
				tmpVec.z = objectTransform.position.z - 1.85f;
				fxBonusSMParticlesTransform.position = tmpVec;
			}
			else if(enableTriceratops == false && triceratopsGO.activeSelf)
			{
				fxBonusSpecialModeParticles.enableEmission = false;
				
				triceratopsGO.SetActive(false);
				playerSkinnedGO.SetActive(true);
				playerHips.SetActive(true);
				
				tmpVec = playerShadowTransform.localScale;
				tmpVec.z = 1.5f;
				tmpVec.y = tmpVec.x = 1.5f;
				playerShadowTransform.localScale = tmpVec;
				
				playerBoxCollider.enabled = true;
			}
			
			// Flying also restarts the wing cycle from WING_DOWN. On exit the player is dropped to
			// minY and the jump state is reset, because flight may have left it anywhere from -1.7
			// to 3.
			if(enablePtero && pteroGO.activeSelf == false)
			{
				fxBonusParticles.enableEmission = false;
				
				pteroGO.SetActive(true);
				playerSkinnedGO.SetActive(false);
				playerHips.SetActive(false);
				shootTimer = SPECIAL_MODE_SHOOT_TTL;
				
				tmpVec = playerShadowTransform.localScale;
				tmpVec.z = tmpVec.y = tmpVec.x = 2.2f;
				playerShadowTransform.localScale = tmpVec;
				
				playerBoxCollider.enabled = false;
				armorGO.SetActive(false);
				
				flyState = WING_DOWN;
				pteroGO.animation.Rewind ("Attack_player_02");
				
				tmpVec.x = objectTransform.position.x;
				tmpVec.y = objectTransform.position.y + 3.6f;
				tmpVec.z = objectTransform.position.z - 1.85f;
				fxBonusSMParticlesTransform.position = tmpVec;
			}
			else if(enablePtero == false && pteroGO.activeSelf)
			{
				fxBonusSpecialModeParticles.enableEmission = false;
				
				pteroGO.SetActive(false);
				playerSkinnedGO.SetActive(true);
				playerHips.SetActive(true);
				
				tmpVec = playerShadowTransform.localScale;
				tmpVec.z = 1.5f;
				tmpVec.y = tmpVec.x = 1.5f;
				playerShadowTransform.localScale = tmpVec;
				
				playerBoxCollider.enabled = true;
				
				tmpVec = objectTransform.position;
				tmpVec.y = minY;
				objectTransform.position = tmpVec;
				
				jumpState = ON_FLOOR;
				jumpAcc = 1.0f;
				playerAnimator.SetBool(jumpId, false);
			}
			
			// Armour shows only on foot with an extra life. It is hidden as soon as the extra life
			// is gone; entering a mount hides it directly.
			if(enableLifeUp && armorGO.activeSelf == false && enableTRex == false && enableTriceratops == false && enablePtero == false)
			{
				armorGO.SetActive(true);
			}
			else if(enableLifeUp == false && armorGO.activeSelf)
			{
				armorGO.SetActive(false);
			}
			
			// The street plane follows the current floor: -3.5 at the base floor, 6.2 at any minY
			// above it up to the ship floor.
			if(minY <= PLAYER_BASE_Y)
			{
				tmpVec = streetPlaneTransform.position;
				tmpVec.y = -3.5f;
				streetPlaneTransform.position = tmpVec;
			}
			else if(minY <= PLAYER_SHIP_Y)
			{
				tmpVec = streetPlaneTransform.position;
				tmpVec.y = 6.2f;
				streetPlaneTransform.position = tmpVec;
			}
			
			// Slides x toward pointToReach.x at 15 units per second and snaps onto it when a step
			// passes it. At 60 fps each step is 0.25 units.
			if(subState == NEAR_GALLERY)
			{
				if(lastGalleryGO != null)
				{
					lastGalleryGO = null;
				}
				
				if(currentDir == DIR_UP)
				{
					if(objectTransform.position.x > pointToReach.x)
					{
						tmpVec = objectTransform.position;
						tmpVec.x -= X_SPEED * deltaSeconds;
						objectTransform.position = tmpVec;
						
						if(objectTransform.position.x <= pointToReach.x)
						{
							tmpVec = objectTransform.position;
							tmpVec.x = pointToReach.x;
							objectTransform.position = tmpVec;
						}
					}
					else if(objectTransform.position.x < pointToReach.x)
					{
						tmpVec = objectTransform.position;
						tmpVec.x += X_SPEED * deltaSeconds;
						objectTransform.position = tmpVec;
						
						if(objectTransform.position.x >= pointToReach.x)
						{
							tmpVec = objectTransform.position;
							tmpVec.x = pointToReach.x;
							objectTransform.position = tmpVec;
						}
					}
				}
			}
			else if(subState == ON_GALLERY)
			{
				// Moves the floor and jump ceiling toward the other level. Climbing from 0 to 9.65
				// at 5.9 units per second takes about 1.64 s.
				ySpeed = DESCENT_SPEED * deltaSeconds;
				
				if(enableInvincibility)
				{
					ySpeed *= 1.3f;
				}
				if(descentGallery == true)
				{
					if(minY > PLAYER_BASE_Y)
					{
						minY = Mathf.Clamp(minY - ySpeed, PLAYER_BASE_Y, PLAYER_SHIP_Y);
					}
					
					if(maxY > PLAYER_BASE_MAX_Y)
					{
						maxY = Mathf.Clamp(maxY - ySpeed, PLAYER_BASE_MAX_Y, PLAYER_SHIP_MAX_Y);
					}
					
					// subState returns to NONE only once the heights have arrived and
					// OnTriggerExit has set endGallery, whichever happens last.
					if(minY <= PLAYER_BASE_Y && maxY <= PLAYER_BASE_MAX_Y)
					{
						if(endGallery)
						{
							subState = NONE;
							endGallery = false;
						}
					}
				}
				else
				{
					if(minY < PLAYER_SHIP_Y)
					{
						minY = Mathf.Clamp(minY + ySpeed, PLAYER_BASE_Y, PLAYER_SHIP_Y);
					}
					
					if(maxY < PLAYER_SHIP_MAX_Y)
					{
						maxY = Mathf.Clamp(maxY + ySpeed, PLAYER_BASE_MAX_Y, PLAYER_SHIP_MAX_Y);
					}
					
					if(minY >= PLAYER_SHIP_Y && maxY >= PLAYER_SHIP_MAX_Y)
					{
						if(endGallery)
						{
							subState = NONE;
							endGallery = false;
						}
					}
				}
			}
			
			// On-foot jump: rises at a constant 12 units per second until maxY, so 0 to 1.8 takes
			// 0.15 s. During the fall jumpAcc drops 4 per second from 1 to -2. The player keeps
			// rising for 0.25 s, is capped at maxY + 3, then falls at up to 24 units per second
			// until landing on minY.
			if(enableTRex == false && enableTriceratops == false && enablePtero == false)
			{
				if(jumpState == ON_FLOOR)
				{
					if(LoopHandler.enableSound != 0 && footstepASource != null && footstepASource.isPlaying == false)
					{
						footstepASource.Play();
					}
					
					// Smoke shows only while running on the floor; it is switched off during jumps
					// and mounts.
					fxSmokeParticles.emissionRate = 31;
				}
				else if(jumpState == JUMP_RISE)
				{
					if(fxSmokeParticles.emissionRate > 0)
					{
						fxSmokeParticles.emissionRate = 0;
					}
					
					tmpVec = objectTransform.position;
					tmpVec.y = objectTransform.position.y + Y_SPEED * jumpAcc * deltaSeconds;
					objectTransform.position = tmpVec;
					
					if(objectTransform.position.y >= maxY)
					{
						tmpVec = objectTransform.position;
						tmpVec.y = maxY;
						objectTransform.position = tmpVec;
						jumpState = JUMP_FALL;
					}
				}
				else if(jumpState == JUMP_FALL)
				{
					jumpAcc = Mathf.Clamp(jumpAcc - 4 * deltaSeconds, -2.0f, 1.0f);
					
					tmpVec = objectTransform.position;
					tmpVec.y = objectTransform.position.y + Y_SPEED * jumpAcc * deltaSeconds;
					objectTransform.position = tmpVec;
					
					if(objectTransform.position.y >= maxY + 3)
					{
						tmpVec = objectTransform.position;
						tmpVec.y = maxY + 3;
						objectTransform.position = tmpVec;
					}
					
					if(objectTransform.position.y <= minY)
					{
						tmpVec = objectTransform.position;
						tmpVec.y = minY;
						objectTransform.position = tmpVec;
						jumpState = ON_FLOOR;
						jumpAcc = 1.0f;
						
						playerAnimator.SetBool(jumpId, false);
					}
				}
			}
			else
			{
				if(fxSmokeParticles.emissionRate > 0)
				{
					fxSmokeParticles.emissionRate = 0;
				}
				
				// The T-Rex uses the same arc but plays its Attack clip while rising and Run2 on
				// the floor.
				if(enableTRex)
				{
					if(jumpState == ON_FLOOR)
					{
						if(trexGO.animation.IsPlaying("Run2") == false)
						{
							trexGO.animation.CrossFade("Run2", 0.1f);
							
							if(LoopHandler.enableSound != 0 && footstepASource != null && footstepASource.isPlaying == false)
							{
								footstepASource.Play();
							}
						}
						
						if(LoopHandler.enableSound != 0 && footstepASource != null && footstepASource.isPlaying == false)
						{
							footstepASource.Play();
						}
					}
					else if(jumpState == JUMP_RISE)
					{
						if(trexGO.animation.IsPlaying("Attack") == false)
						{
							trexGO.animation.CrossFade("Attack", 0.1f);
						}
						
						tmpVec = objectTransform.position;
						tmpVec.y = objectTransform.position.y + Y_SPEED * jumpAcc * deltaSeconds;
						objectTransform.position = tmpVec;
						
						if(objectTransform.position.y >= maxY)
						{
							tmpVec = objectTransform.position;
							tmpVec.y = maxY;
							objectTransform.position = tmpVec;
							jumpState = JUMP_FALL;
						}
					}
					else if(jumpState == JUMP_FALL)
					{
						jumpAcc = Mathf.Clamp(jumpAcc - 4 * deltaSeconds, -2.0f, 1.0f);
						
						tmpVec = objectTransform.position;
						tmpVec.y = objectTransform.position.y + Y_SPEED * jumpAcc * deltaSeconds;
						objectTransform.position = tmpVec;
						
						if(objectTransform.position.y >= maxY + 3)
						{
							tmpVec = objectTransform.position;
							tmpVec.y = maxY + 3;
							objectTransform.position = tmpVec;
						}
						
						if(objectTransform.position.y <= minY)
						{
							tmpVec = objectTransform.position;
							tmpVec.y = minY;
							objectTransform.position = tmpVec;
							jumpState = ON_FLOOR;
							jumpAcc = 1.0f;
							
							playerAnimator.SetBool(jumpId, false);
						}
					}
				}
				else if(enableTriceratops)
				{
					// The Triceratops keeps its Run clip playing in every jump state.
					if(triceratopsGO.animation.IsPlaying("Run") == false)
					{
						triceratopsGO.animation.CrossFade("Run", 0.1f);
						
						if(LoopHandler.enableSound != 0 && footstepASource != null && footstepASource.isPlaying == false)
						{
							footstepASource.Play();
						}
					}
					
					if(jumpState == ON_FLOOR)
					{
						if(LoopHandler.enableSound != 0 && footstepASource != null && footstepASource.isPlaying == false)
						{
							footstepASource.Play();
						}
					}
					else if(jumpState == JUMP_RISE)
					{
						tmpVec = objectTransform.position;
						tmpVec.y = objectTransform.position.y + Y_SPEED * jumpAcc * deltaSeconds;
						objectTransform.position = tmpVec;
						
						if(objectTransform.position.y >= maxY)
						{
							tmpVec = objectTransform.position;
							tmpVec.y = maxY;
							objectTransform.position = tmpVec;
							jumpState = JUMP_FALL;
						}
					}
					else if(jumpState == JUMP_FALL)
					{
						jumpAcc = Mathf.Clamp(jumpAcc - 4 * deltaSeconds, -2.0f, 1.0f);
						
						tmpVec = objectTransform.position;
						tmpVec.y = objectTransform.position.y + Y_SPEED * jumpAcc * deltaSeconds;
						objectTransform.position = tmpVec;
						
						if(objectTransform.position.y >= maxY + 3)
						{
							tmpVec = objectTransform.position;
							tmpVec.y = maxY + 3;
							objectTransform.position = tmpVec;
						}
						
						if(objectTransform.position.y <= minY)
						{
							tmpVec = objectTransform.position;
							tmpVec.y = minY;
							objectTransform.position = tmpVec;
							jumpState = ON_FLOOR;
							jumpAcc = 1.0f;
							
							playerAnimator.SetBool(jumpId, false);
						}
					}
				}
				else if(enablePtero)
				{
					// Flight moves y by flyDir * 10 units per second within [-1.7, 3]. At either
					// bound flyDir is zeroed, so the input must build it up again.
					tmpVec = objectTransform.position;
					tmpVec.y = objectTransform.position.y + FLY_SPEED * flyDir * deltaSeconds;
					objectTransform.position = tmpVec;
					
					if(objectTransform.position.y <= -1.7f)
					{
						tmpVec = objectTransform.position;
						tmpVec.y = -1.7f;
						objectTransform.position = tmpVec;
						flyDir = 0;
					}
					else if(objectTransform.position.y >= 3.0f)
					{
						tmpVec = objectTransform.position;
						tmpVec.y = 3.0f;
						objectTransform.position = tmpVec;
						flyDir = 0;
					}
					
					if(pteroGO.animation.IsPlaying("Attack_player_02") == false)
					{
						pteroGO.animation.CrossFade("Attack_player_02", 0.1f);
						
						if(LoopHandler.enableSound != 0 && footstepASource != null && footstepASource.isPlaying == false)
						{
							footstepASource.Play();
						}
					}
					
					// Plays the wing clip forward at 0.8 up to normalized time 0.57, then backward
					// at -0.8 down to 0.3, and repeats.
					if(flyState == WING_DOWN)
					{
						if(pteroGO.animation["Attack_player_02"].speed != 0.8f)
						{
							pteroGO.animation["Attack_player_02"].speed = 0.8f;
						}
						
						if(pteroGO.animation["Attack_player_02"].normalizedTime >= 0.57f)
						{
							pteroGO.animation["Attack_player_02"].normalizedTime = 0.57f;
							flyState = WING_UP;
						}
					}
					else if(flyState == WING_UP)
					{
						if(pteroGO.animation["Attack_player_02"].speed != -0.8f)
						{
							pteroGO.animation["Attack_player_02"].speed = -0.8f;
						}
						
						if(pteroGO.animation["Attack_player_02"].normalizedTime <= 0.3f)
						{
							pteroGO.animation["Attack_player_02"].normalizedTime = 0.3f;
							flyState = WING_DOWN;
						}
					}
				}
			}
			
			// While on a gallery the floor is moving, so a grounded player is pinned to the
			// current minY every frame.
			if(subState == ON_GALLERY && jumpState == ON_FLOOR)
			{
				tmpVec = objectTransform.position;
				tmpVec.y = minY;
				objectTransform.position = tmpVec;
			}
			
			// Fires one meteor per second into a free slot. After the fifth, meteors turn off and
			// the count refills to 5 for the next activation.
			if(enableMeteor)
			{
				if(meteorTimer >= METEOR_SHOOT_TTL)
				{
					for(int i = 0; i < meteorShootsPool.Length; i++)
					{
						if(meteorShootsPool[i].isFree)
						{
							meteorShootsPool[i].InitElement(objectTransform.position.x, objectTransform.position.y, objectTransform.position.z);
							currentMeteorShoots--;
							
							if(currentMeteorShoots == 0)
							{
								enableMeteor = false;
								currentMeteorShoots = 5;
							}

							meteorTimer = 0;
							break;
						}
					}
				}
			}
			
			// Magnet
			Transform magnetTransform;
			magnetTransform = null;
			
			// magnetTTL is chosen only on the frame the magnet object first appears, from
			// LoopHandler.magnetDurationLevel: 6 to 16 seconds.
			if(enableMagnet)
			{
				magnetTransform = magnetGO1.transform;
				
				if(magnetGO1.activeSelf == false)
				{
					magnetGO1.SetActive(true);
					
					switch(LoopHandler.magnetDurationLevel)
					{
						case 1:
							magnetTTL = 6;
							break;
							
						case 2:
							magnetTTL = 8;
							break;
							
						case 3:
							magnetTTL = 10;
							break;
							
						case 4:
							magnetTTL = 12;
							break;
							
						case 5:
							magnetTTL = 14;
							break;
							
						case 6:
							magnetTTL = 16;
							break;
					}
				}
				
				magnetTransform.Rotate(0, 400 * deltaSeconds, 0);
				
				float auxScale;
				
				if(enableTRex == false && enableTriceratops == false && enablePtero == false)
				{
					// The scale pulses between 1 and 1.5 on foot, or between 2 and 1.5 + 1 = 2.5
					// on a mount, to cover the larger model.
					auxScale = 1 + Mathf.PingPong(Time.time * 1.7f, 0.5f);
				}
				else
				{
					auxScale = 2 + Mathf.PingPong(Time.time * 1.7f, 0.5f);
				}
				
				tmpVec = magnetGO2.transform.localScale;
				tmpVec.z = auxScale;
				tmpVec.y = auxScale;
				tmpVec.x = auxScale;
				magnetGO2.transform.localScale = tmpVec;
				
				// Alpha pulses between 0.1 and 0.4 while the magnet is active.
				colorMagnet.a = 0.1f + Mathf.PingPong(Time.time * 1.5f, 0.3f);
				magnetGO2.renderer.material.SetColor("_TintColor", colorMagnet);
				
				magnetTimer += deltaSeconds;
				
				if(magnetTimer >= magnetTTL)
				{
					magnetTimer = 0;
					enableMagnet = false;
				}
			}
			else if(magnetGO1.activeSelf)
			{
				magnetTransform = magnetGO1.transform;
				magnetTransform.Rotate(0, 400 * deltaSeconds, 0);
				
				colorMagnet.a -= deltaSeconds * 0.6f;
				magnetGO2.renderer.material.SetColor("_TintColor", colorMagnet);
					
				if(colorMagnet.a <= 0)
				{
					colorMagnet.a = 0;
					magnetGO1.SetActive(false);
				}
			}
			
			// Invincibility
			if(enableInvincibility)
			{
				// The shield object appears with a sound on the first invincible frame. Its alpha
				// then pulses between 0.1 and 0.6, and its texture scrolls at 3 per second with
				// the offset kept within (0, 1].
				if(invincibilityGO.activeSelf == false)
				{
					AudioManager.PlaySoundFX(AudioManager.PLAYER_INVINCIBILITY);
					invincibilityGO.SetActive(true);
				}
				
				colorInvincibility.a = 0.1f + Mathf.PingPong(Time.time * 2, 0.5f);
				invincibilityGO.renderer.material.SetColor("_TintColor", colorInvincibility);
				
				auxOffset = invincibilityGO.renderer.material.mainTextureOffset;
				auxOffset.y = invincibilityGO.renderer.material.mainTextureOffset.y + deltaSeconds * 3;
				invincibilityGO.renderer.material.mainTextureOffset = auxOffset;
				
				if(invincibilityGO.renderer.material.mainTextureOffset.y > 1)
				{
					auxOffset = invincibilityGO.renderer.material.mainTextureOffset;
					auxOffset.y = invincibilityGO.renderer.material.mainTextureOffset.y - 1;
					invincibilityGO.renderer.material.mainTextureOffset = auxOffset;
				}
				
				invincibilityTimer += deltaSeconds;
				
				// Ends after invincibilityTTL. Alpha is set to 0.6 so the fade-out below starts
				// from a visible shield. Hits stay ignored until the object is inactive.
				if(invincibilityTimer >= invincibilityTTL)
				{
					invincibilityTimer = 0;
					colorInvincibility.a = 0.6f;
					invincibilityGO.renderer.material.SetColor("_TintColor", colorInvincibility);
					enableInvincibility = false;
				}
			}
			else if(invincibilityGO.activeSelf)
			{
				// Fades at 0.4 alpha per second, 1.5 s from 0.6, then deactivates.
				colorInvincibility.a -= deltaSeconds * 0.4f;
				invincibilityGO.renderer.material.SetColor("_TintColor", colorInvincibility);
				
				if(colorInvincibility.a <= 0)
				{
					colorInvincibility.a = 0;
					invincibilityGO.SetActive(false);
				}
				
				auxOffset = invincibilityGO.renderer.material.mainTextureOffset;
				auxOffset.y = invincibilityGO.renderer.material.mainTextureOffset.y + deltaSeconds * 3;
				invincibilityGO.renderer.material.mainTextureOffset = auxOffset;
				
				if(invincibilityGO.renderer.material.mainTextureOffset.y > 1)
				{
					auxOffset = invincibilityGO.renderer.material.mainTextureOffset;
					auxOffset.y = invincibilityGO.renderer.material.mainTextureOffset.y - 1;
					invincibilityGO.renderer.material.mainTextureOffset = auxOffset;
				}
			}
			
			// Z, X movement fix
			if(subState != ON_CROSS)
			{
				// Forward speed applies outside ON_CROSS; only DIR_UP and DIR_DOWN move along z.
				currentSpeed = Z_SPEED * zAccelerationFactor;
				
				if(currentDir == DIR_UP || currentDir == DIR_DOWN)
				{
					float evolvedSpeed;
					float deltaDistance;
					
					// Per-frame step for the camera height: 6 units per second on a gallery, where
					// the floor moves, and 3 units per second otherwise.
					if(subState == ON_GALLERY)
					{
						evolvedSpeed = 6 * deltaSeconds;
					}
					else
					{
						evolvedSpeed = 3 * deltaSeconds;
					}
					
					if(enableTRex == false && enableTriceratops == false && enablePtero == false)
					{
						// The gap is measured before the player moves. When it exceeds 5, the
						// camera moves at 1.2 times the player's speed; otherwise it is set
						// exactly 5 behind the player.
						deltaDistance = Mathf.Abs(objectTransform.position.z - cameraTransform.position.z);
						
						tmpVec = objectTransform.position;
						tmpVec.z += objectTransform.forward.z * currentSpeed * deltaSeconds;
						objectTransform.position = tmpVec;
						
						if(deltaDistance > CAMERA_DIST_FROM_PLAYER)
						{
							tmpVec = cameraTransform.position;
							tmpVec.z += objectTransform.forward.z * currentSpeed * 1.2f * deltaSeconds;
							cameraTransform.position = tmpVec;
						
							if(deltaDistance < CAMERA_DIST_FROM_PLAYER)
							{
								tmpVec = cameraTransform.position;
								tmpVec.z = objectTransform.position.z - objectTransform.forward.z * CAMERA_DIST_FROM_PLAYER;
								cameraTransform.position = tmpVec;
							}
						}
						else
						{
							tmpVec = cameraTransform.position;
							tmpVec.z = objectTransform.position.z - objectTransform.forward.z * CAMERA_DIST_FROM_PLAYER;
							cameraTransform.position = tmpVec;
						}
					
						// The camera height moves toward player y + 4 by one step, then snaps once
						// within one step of it.
						if(cameraTransform.position.y < objectTransform.position.y + CAMERA_BASE_Y - evolvedSpeed)
						{
							tmpVec = cameraTransform.position;
							tmpVec.y += evolvedSpeed;
							cameraTransform.position = tmpVec;
						}
						else if(cameraTransform.position.y > objectTransform.position.y + CAMERA_BASE_Y + evolvedSpeed)
						{
							tmpVec = cameraTransform.position;
							tmpVec.y -= evolvedSpeed;
							cameraTransform.position = tmpVec;
						}
						else
						{
							tmpVec = cameraTransform.position;
							tmpVec.y = objectTransform.position.y + CAMERA_BASE_Y;
							cameraTransform.position = tmpVec;
						}
					}
					else
					{
						// On a mount the camera trails farther back. When the gap has reached 7.5
						// or more it is set to exactly 7.5. While the gap is shorter the camera z
						// is left alone, so the moving player opens the gap.
						deltaDistance = Mathf.Abs(objectTransform.position.z - cameraTransform.position.z);
						tmpVec = objectTransform.position;
						tmpVec.z += objectTransform.forward.z * currentSpeed * deltaSeconds;
						objectTransform.position = tmpVec;
						
						if(deltaDistance < CAMERA_Z_SPECIAL_MODE)
						{
							if(deltaDistance > CAMERA_Z_SPECIAL_MODE)
							{
								tmpVec = cameraTransform.position;
								tmpVec.z = objectTransform.position.z - objectTransform.forward.z * CAMERA_Z_SPECIAL_MODE;
								cameraTransform.position = tmpVec;
							}
						}
						else
						{
							tmpVec = cameraTransform.position;
							tmpVec.z = objectTransform.position.z - objectTransform.forward.z * CAMERA_Z_SPECIAL_MODE;
							cameraTransform.position = tmpVec;
						}
						
						// Mount camera height target: 7 above the player on the base floor, 6
						// above on the ship floor, approached by the same stepping rule.
						if(descentGallery == true)
						{
							if(cameraTransform.position.y < objectTransform.position.y + CAMERA_BASE_Y_SPECIAL_MODE - evolvedSpeed)
							{
								tmpVec = cameraTransform.position;
								tmpVec.y += evolvedSpeed;
								cameraTransform.position = tmpVec;
							}
							else if(cameraTransform.position.y > objectTransform.position.y + CAMERA_BASE_Y_SPECIAL_MODE + evolvedSpeed)
							{
								tmpVec = cameraTransform.position;
								tmpVec.y -= evolvedSpeed;
								cameraTransform.position = tmpVec;
							}
							else
							{
								tmpVec = cameraTransform.position;
								tmpVec.y = objectTransform.position.y + CAMERA_BASE_Y_SPECIAL_MODE;
								cameraTransform.position = tmpVec;
							}
						}
						else if(descentGallery == false)
						{
							if(cameraTransform.position.y < objectTransform.position.y + CAMERA_SHIP_Y_SPECIAL_MODE - evolvedSpeed)
							{
								tmpVec = cameraTransform.position;
								tmpVec.y += evolvedSpeed;
								cameraTransform.position = tmpVec;
							}
							else if(cameraTransform.position.y > objectTransform.position.y + CAMERA_SHIP_Y_SPECIAL_MODE + evolvedSpeed)
							{
								tmpVec = cameraTransform.position;
								tmpVec.y -= evolvedSpeed;
								cameraTransform.position = tmpVec;
							}
							else
							{
								tmpVec = cameraTransform.position;
								tmpVec.y = objectTransform.position.y + CAMERA_SHIP_Y_SPECIAL_MODE;
								cameraTransform.position = tmpVec;
							}
						}
					}
				}
				
				// While heading up, the camera copies the player's x but stays within the camera
				// lanes at ±2.24. The player can still reach ±3.5.
				if(currentDir == DIR_UP)
				{
					tmpVec = cameraTransform.position;
					tmpVec.x = objectTransform.position.x;
					cameraTransform.position = tmpVec;
					
					if(cameraTransform.position.x <= cameraRightPoint.x)
					{
						tmpVec = cameraTransform.position;
						tmpVec.x = cameraRightPoint.x;
						cameraTransform.position = tmpVec;
					}
					else if(cameraTransform.position.x >= cameraLeftPoint.x)
					{
						tmpVec = cameraTransform.position;
						tmpVec.x = cameraLeftPoint.x;
						cameraTransform.position = tmpVec;
					}
				}
			}
			
			// Each bonus burst stops after 0.5 s. Both share one timer, reset by each pickup.
			if(fxBonusParticles.enableEmission)
			{
				fxBonusParticlesTimer += deltaSeconds;
					
				if(fxBonusParticlesTimer >= FX_BONUS_TTL)
				{
					fxBonusParticles.enableEmission = false;
				}
			}
			
			if(fxBonusSpecialModeParticles.enableEmission)
			{
				fxBonusParticlesTimer += deltaSeconds;
					
				if(fxBonusParticlesTimer >= FX_BONUS_TTL)
				{
					fxBonusSpecialModeParticles.enableEmission = false;
				}
			}
			
			// Off a gallery the shadow sits 0.05 above the current floor. On a gallery it follows
			// the player's own y, which is pinned to the moving floor there.
			if(subState != ON_GALLERY)
			{
				if(descentGallery == true)
				{
					tmpVec = playerShadowTransform.position;
					tmpVec.y = PLAYER_BASE_Y + 0.05f;
					playerShadowTransform.position = tmpVec;
				}
				else
				{
					tmpVec = playerShadowTransform.position;
					tmpVec.y = PLAYER_SHIP_Y + 0.05f;
					playerShadowTransform.position = tmpVec;
				}
			}
			else if(subState == ON_GALLERY)
			{
				tmpVec = playerShadowTransform.position;
				tmpVec.y = objectTransform.position.y + 0.05f;
				playerShadowTransform.position = tmpVec;
			}
		}
		else if(state == DEAD)
		{
			// Death: smoke stops, and the shield and magnet fade out instead of vanishing.
			if(fxSmokeParticles.emissionRate > 0)
			{
				fxSmokeParticles.emissionRate = 0;
			}
			
			if(invincibilityGO.activeSelf)
			{
				colorInvincibility.a -= deltaSeconds * 0.5f;
				invincibilityGO.renderer.material.SetColor("_TintColor", colorInvincibility);
				
				if(colorInvincibility.a <= 0)
				{
					colorInvincibility.a = 0;
					invincibilityGO.SetActive(false);
				}
				
				auxOffset = invincibilityGO.renderer.material.mainTextureOffset;
				auxOffset.y = invincibilityGO.renderer.material.mainTextureOffset.y + deltaSeconds * 3;
				invincibilityGO.renderer.material.mainTextureOffset = auxOffset;
				
				if(invincibilityGO.renderer.material.mainTextureOffset.y > 1)
				{
					auxOffset = invincibilityGO.renderer.material.mainTextureOffset;
					auxOffset.y = invincibilityGO.renderer.material.mainTextureOffset.y - 1;
					invincibilityGO.renderer.material.mainTextureOffset = auxOffset;
				}
			}
			
			// The fading magnet keeps following the player's x and z at its own height. Here it
			// spins about its local z axis.
			if(magnetGO1.activeSelf)
			{
				tmpVec.x = objectTransform.position.x;
				tmpVec.y = magnetGO1.transform.position.y;
				tmpVec.z = objectTransform.position.z;
				magnetGO1.transform.position = tmpVec;
				magnetGO1.transform.Rotate(0, 0, 400 * deltaSeconds);
				
				colorMagnet.a -= deltaSeconds * 0.6f;
				magnetGO2.renderer.material.SetColor("_TintColor", colorMagnet);
					
				if(colorMagnet.a <= 0)
				{
					colorMagnet.a = 0;
					magnetGO1.SetActive(false);
				}
			}
			
			if(fxBonusParticles.enableEmission)
			{
				fxBonusParticles.enableEmission = false;
			}
			
			if(fxBonusSpecialModeParticles.enableEmission)
			{
				fxBonusSpecialModeParticles.enableEmission = false;
			}
			
			// With an extra life the camera slides back to centre x and then clears
			// waitForCamReposition. Without one, game over is requested only after both the shield
			// and the magnet have finished fading.
			if(enableLifeUp)
			{
				if(currentDir == DIR_UP)
				{
					if(cameraTransform.position.x > cameraCenterPoint.x)
					{
						tmpVec = cameraTransform.position;
						// The step is signed by camera right.x, so the direction of the slide
						// depends on the camera's orientation.
						tmpVec.x += cameraTransform.right.x * CAMERA_X_SPEED * deltaSeconds;
						cameraTransform.position = tmpVec;
						
						if(cameraTransform.position.x <= cameraCenterPoint.x)
						{
							waitForCamReposition = false;
							tmpVec = cameraTransform.position;
							tmpVec.x = cameraCenterPoint.x;
							cameraTransform.position = tmpVec;
						}
					}
					else if(cameraTransform.position.x < cameraCenterPoint.x)
					{
						tmpVec = cameraTransform.position;
						tmpVec.x -= cameraTransform.right.x * CAMERA_X_SPEED * deltaSeconds;
						cameraTransform.position = tmpVec;
						
						if(cameraTransform.position.x >= cameraCenterPoint.x)
						{
							waitForCamReposition = false;
							tmpVec = cameraTransform.position;
							tmpVec.x = cameraCenterPoint.x;
							cameraTransform.position = tmpVec;
						}
					}
					else
					{
						waitForCamReposition = false;
					}
				}
			}
			else if(invincibilityGO.activeSelf == false && magnetGO1.activeSelf == false)
			{
				LoopHandler.needGameOverState = true;
			}
			
			// Footsteps fade at 0.75 volume per second. When silent they stop and the volume is
			// reset to 1 for the next use.
			if(LoopHandler.enableSound != 0 && footstepASource != null && footstepASource.isPlaying)
			{
				footstepASource.volume -= deltaSeconds * 0.75f;
				
				if(footstepASource.volume <= 0)
				{
					footstepASource.volume = 1;
					footstepASource.Stop();
				}
			}
		}
	}
	
	/// <summary>
	/// The ragdoll and the magnet root are destroyed explicitly when the player goes.
	/// </summary>
	public virtual void OnDestroy()
	{
		if(ragdollTransform != null)
		{
			Destroy(ragdollTransform.gameObject);
		}
		
		if(magnetGO1 != null)
		{
			Destroy(magnetGO1);
		}
		
		UnloadInGameAssets();
	}

	/// <summary>
	/// Trigger responses are chosen by the other collider's layer and only run while LIVE. After
	/// death the collider is destroyed, so no further triggers arrive.
	/// </summary>
	public virtual void OnTriggerEnter(Collider other)
	{
		if(state != LIVE)
		{
			return;
		}
		
		int layer = other.gameObject.layer;
		
		// Enemy layers only count while neither the invincibility flag nor the still-fading shield
		// object is active. Invincibility therefore protects until its fade-out ends.
		if(((layer == StageHandler.ENEMY_01 || layer == StageHandler.ENEMY_02) && (invincibilityGO.activeSelf == false && enableInvincibility == false)) || (layer == StageHandler.ENEMY_03 && (invincibilityGO.activeSelf == false && enableInvincibility == false)))
		{
			if(enableTRex)
			{
				// The first EnemyHandler found, including on inactive children, identifies big
				// enemies. When none is found, only the layer and tag checks apply.
				Component[] components = other.gameObject.GetComponentsInChildren(typeof(EnemyHandler), true);
				EnemyHandler enemyHandlerAux = null;
				if(components != null && components.Length > 0)
				{
					enemyHandlerAux = (EnemyHandler) components[0];
				}
				
				// The T-Rex takes no damage from ordinary enemies and counts tagged monsters as
				// eaten. A pit-layer hit or a big T-Rex sets life to 0, and Update ends the mode
				// on its next frame.
				if(layer == StageHandler.ENEMY_01 && other.CompareTag(StageHandler.MONSTER))
				{
					ScoreHandler.enemiesEatenCount++;
				}
						
				if(layer == StageHandler.ENEMY_03 || (enemyHandlerAux != null && enemyHandlerAux.type == EnemyHandler.TREX_01_BIG))
				{
					specialModeLife = 0;
					AudioManager.PlaySoundFX(AudioManager.PLAYER_CRASH);
				}
			}
			else if(enableTriceratops)
			{
				Component[] components = other.gameObject.GetComponentsInChildren(typeof(EnemyHandler), true);
				EnemyHandler enemyHandlerAux = null;
				if(components != null && components.Length > 0)
				{
					enemyHandlerAux = (EnemyHandler) components[0];
				}
				
				// The Triceratops gains 5 life per tagged monster and loses 15 for anything else.
				// Big T-Rex or Triceratops enemies, or the pit layer, end the mode. Life is then
				// kept within 0 to 100.
				if(layer == StageHandler.ENEMY_01 && other.CompareTag(StageHandler.MONSTER))
				{
					specialModeLife += 5;
					ScoreHandler.enemiesEatenCount++;
				}
				else
				{
					specialModeLife -= 15;
				}
				
				if(layer == StageHandler.ENEMY_03 || (enemyHandlerAux != null && (enemyHandlerAux.type == EnemyHandler.TREX_01_BIG || enemyHandlerAux.type == EnemyHandler.TRICE_01_BIG)))
				{
					specialModeLife = 0;
					AudioManager.PlaySoundFX(AudioManager.PLAYER_CRASH);
				}
				
				if(specialModeLife > 100)
				{
					specialModeLife = 100;
				}
				else if(specialModeLife < 0)
				{
					specialModeLife = 0;
				}
			}
			else if(enablePtero)
			{
				Component[] components = other.gameObject.GetComponentsInChildren(typeof(EnemyHandler), true);
				EnemyHandler enemyHandlerAux = null;
				if(components != null && components.Length > 0)
				{
					enemyHandlerAux = (EnemyHandler) components[0];
				}
				
				// Flying loses 15 life on every enemy hit and ends immediately against a big T-Rex
				// or Triceratops.
				specialModeLife -= 15;
				
				if(enemyHandlerAux != null)
				{
					if(enemyHandlerAux.type == EnemyHandler.TREX_01_BIG || enemyHandlerAux.type == EnemyHandler.TRICE_01_BIG)
					{
						specialModeLife = 0;
						AudioManager.PlaySoundFX(AudioManager.PLAYER_CRASH);
					}
				}
				
				if(specialModeLife < 0)
				{
					specialModeLife = 0;
				}
			}
			else
			{
				// On foot, a hit kills the player if the collider is tagged as a monster or has no
				// ElementHandler. An element whose own state is DEAD is harmless.
				bool isOtherMonster = false;
				ElementHandler elementHandlerAux = null;
				
				if(other.gameObject.tag == StageHandler.MONSTER)
				{
					isOtherMonster = true;
				}
				else
				{
					elementHandlerAux = (ElementHandler) other.gameObject.GetComponent(typeof(ElementHandler));
					
					if(elementHandlerAux != null && elementHandlerAux.state != DEAD)
					{
						isOtherMonster = true;
					}
					else if(elementHandlerAux == null)
					{
						isOtherMonster = true;
					}
				}
				
				if(isOtherMonster)
				{
					// A ragdoll replaces the player at its current pose. Setting DEAD here stops
					// further trigger handling and switches Update to the death branch.
					ragdollTransform = (Transform) Instantiate(ragdollPrefab, objectTransform.position, objectTransform.rotation);
					ragdollTransform.parent = objectTransform.parent;
					state = DEAD;
					
					// Pit deaths drop the street plane to -10 so the floor visibly falls away.
					if(layer == StageHandler.ENEMY_03)
					{
						float auxY = -10;
						Vector3 auxVector3 = streetPlaneTransform.position;
						auxVector3.y = auxY;
						streetPlaneTransform.position = auxVector3;
						
						causeOfDeath = PIT;
					}
					else if(other.gameObject.tag == StageHandler.MONSTER)
					{
						causeOfDeath = MONSTER;
					}
					else
					{
						causeOfDeath = OTHER;
					}
					
					// The speed at impact is kept in lastSpeed. The collider and every player
					// model, including mounts, shadow and armour, are hidden or removed.
					lastSpeed = currentSpeed;
					Destroy(this.collider);
					
					playerShadowTransform.gameObject.SetActive(false);
					armorGO.SetActive(false);
					trexGO.SetActive(false);
					triceratopsGO.SetActive(false);
					pteroGO.SetActive(false);
					playerSkinnedGO.SetActive(false);
					playerHips.SetActive(false);
					
					AudioManager.PlaySoundFX(AudioManager.PLAYER_CRASH);
				}
			}
		}
		else if(layer == StageHandler.NEAR_GALLERY && subState != ON_GALLERY)
		{
			// A near-gallery zone resets touch tracking and stops shooting. It then hands control
			// to the NEAR_GALLERY slide toward centerPoint.
			if(LoopHandler.devicePlatform != LoopHandler.PLATFORM_DESKTOP)
			{
				currentFingerId = -1;
				startTouchPos.x = startTouchPos.y = 0;
				endTouchPos.x = endTouchPos.y = 0;
			}
			
			pointToReach = centerPoint;
			subState = NEAR_GALLERY;
			startLateralMove = true;
			isShooting = false;
		}
		else if(layer == StageHandler.GALLERY && descentGallery == true)
		{
			// Each gallery collider is handled once. Entering flips descentGallery, so Update
			// moves the floor to the other level. The player is repositioned 13 units behind the
			// gallery's origin along its forward, keeping its height.
			if(lastGalleryGO == other.gameObject) return;
			lastGalleryGO = other.gameObject;
			
			subState = ON_GALLERY;
			
			descentGallery = false;
			
			tmpVec = other.gameObject.transform.position - objectTransform.forward * 13;
			tmpVec.y = objectTransform.position.y;
			objectTransform.position = tmpVec;
		}
		else if(layer == StageHandler.GALLERY && descentGallery == false)
		{
			if(lastGalleryGO == other.gameObject) return;
			lastGalleryGO = other.gameObject;
			
			subState = ON_GALLERY;
			
			descentGallery = true;
			
			tmpVec = other.gameObject.transform.position - objectTransform.forward * 13;
			tmpVec.y = objectTransform.position.y;
			objectTransform.position = tmpVec;
		}
		else if(layer == StageHandler.BONUS_COIN || layer == StageHandler.BONUS_STAR)
		{
			// A coin or star restarts the shared 0.5 s burst. The burst plays on the special-mode
			// system when mounted and on the normal one when on foot.
			fxBonusParticlesTimer 			= 0;
			
			if(enableTRex || enableTriceratops || enablePtero)
			{
				if(fxBonusSpecialModeParticles.enableEmission == false)
				{
					fxBonusSpecialModeParticles.enableEmission = true;
				}
			}
			
			if(enableTRex == false && enableTriceratops == false && enablePtero == false)
			{
				if(fxBonusParticles.enableEmission == false)
				{
					fxBonusParticles.enableEmission = true;
				}
			}
		}
		else if(layer == StageHandler.END_OF_ENV)
		{
			// The next few layers only raise flags for the stage, generator and door classes.
			StageHandler.reachedEndOfEnv = true;
		}
		else if(layer == StageHandler.START_GEN)
		{
			StageHandler.needLevelUp = true;
			ElementsGenerator.generationEnabled = true;
			// Generation starts at the trigger's height plus 0.01.
			ElementsGenerator.currentYGenPos = other.transform.position.y + 0.01f;
		}
		else if(layer == StageHandler.STOP_GEN)
		{
			ElementsGenerator.generationEnabled = false;
		}
		else if(layer == StageHandler.OPEN_DOOR)
		{
			if(other.CompareTag(StageHandler.DOOR_ENTER)) ObjectHandler.needDoorEnterAnim	= true;
			else if(other.CompareTag(StageHandler.DOOR_EXIT)) ObjectHandler.needDoorExitAnim = true;
		}
		else if(layer == StageHandler.CHANGE_FOOTSTEP)
		{
			// Footstep zones choose the clip by the trigger's tag on foot. Mounts keep the
			// dinosaur clip, and flight uses no clip.
			if(LoopHandler.enableSound != 0 && footstepASource != null)
			{
				if(enableTRex || enableTriceratops)
				{
					footstepASource.clip = dinosaurFootstepAClip;
					footstepASource.pitch = 1.0f;
				}
				else if(enablePtero)
				{
					footstepASource.clip = null;
				}
				else if(other.CompareTag(StageHandler.JUNGLE_FOOTSTEP))
				{
					footstepASource.clip = playerFootstep02AClip;
					footstepASource.pitch = 1.2f;
				}
				else if(other.CompareTag(StageHandler.CAVE_FOOTSTEP))
				{
					footstepASource.clip = playerFootstep01AClip;
					footstepASource.pitch = 1.2f;
				}
				
				if(footstepASource.clip != null && footstepASource.isPlaying == false)
				{
					footstepASource.Play();
				}
			}
		}
	}

	/// <summary>
	/// Leaving a gallery collider lets the ON_GALLERY logic return subState to NONE once the floor
	/// has reached its target.
	/// </summary>
	public virtual void OnTriggerExit(Collider other)
	{
		if(state != LIVE)
		{
			return;
		}
		
		int layer = other.gameObject.layer;
		
		if(layer == StageHandler.GALLERY)
		{
			endGallery = true;
		}
	}
	
	/// <summary>
	/// Takes the current gravity reading as neutral. It stores the inverse of the rotation that
	/// turns (0, 0, -1) into that reading. A device lying flat, reading about (0, 0, -1), gives
	/// roughly the identity.
	/// </summary>
	public static void CalibrateAccelerometer()
	{
		Vector3 accelerator					= Input.acceleration;
		Quaternion rotateQuaternion			= Quaternion.FromToRotation(new Vector3(0.0f, 0.0f, -1.0f), accelerator);
		calibrationQuaternion				= Quaternion.Inverse(rotateQuaternion);
	}
	
	/// <summary>
	/// Applies the stored calibration, so a device held at its calibrated angle reads as flat and
	/// lateral tilt is measured from there.
	/// </summary>
	public virtual Vector3 FixAcceleration(Vector3 acceleration)
	{
		return calibrationQuaternion * acceleration;
	}
}

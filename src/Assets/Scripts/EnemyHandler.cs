/*
 * Runs one pooled enemy of the game. Start prepares each instance once and parks it with
 * FreeElement. InitElement reuses the instance, resetting its transform, timers, speed, colliders
 * and hit points from its numeric type. Each frame, Update runs a per-type state machine: it
 * promotes a freshly spawned enemy from BORN to LIVE, then walks, flies, charges or jumps it
 * forward, and fires its EnemyShootHandler projectile when the player is in range. OnTriggerEnter
 * handles player shots, explosions and an armoured player, spawning ragdolls and effects and
 * updating the static counters in ScoreHandler and PlayerHandler.
 */
using UnityEngine;

/// <summary>
/// Type codes, states and sub-states are plain public static ints, so any code can compare them or
/// reassign them. Subclasses can override the virtual lifecycle methods.
/// </summary>
public class EnemyHandler : MonoBehaviour {
	
	#region ENUMS
	
	/// <summary>
	/// Values for the state field. NONE also marks an unset type, sub-state or direction.
	/// </summary>
	public static int NONE = -1;
	public static int LIVE = 1;
	public static int DEAD = 2;
	
	/// <summary>
	/// Sub-state values, shared across enemy kinds: RUN serves both the triceratops and the T-rex
	/// types, and ATTACK serves both cavemen and pterosaurs.
	/// </summary>
	public static int WALK = 1;
	public static int RUN = 2;
	public static int FLOAT = 3;
	public static int JUMP_RISE = 4;
	public static int JUMP_FALL = 5;
	public static int ATTACK = 6;
	public static int HIT = 7;
	/// <summary>
	/// BORN and STAY have no initializer, so both are 0. A freshly spawned enemy keeps state 0
	/// until its first unpaused Update changes it to LIVE.
	/// </summary>
	public static int BORN;
	public static int STAY;
	/// <summary>
	/// A sub-state of ESCAPE makes OnTriggerEnter skip weapon damage.
	/// </summary>
	public static int GO_DOWN = 17;
	public static int ESCAPE = 18;
	
	/// <summary>
	/// Type codes run from 0 to 10, and CAVEMAN_01 has no initializer so it is 0. The type is
	/// tested in long if-chains, so a new type has to be added to each chain in InitElement, Start,
	/// Update and OnTriggerEnter.
	/// </summary>
	public static int CAVEMAN_01;
	public static int CAVEMAN_02 = 1;
		
	public static int CAVEMAN_03 = 2;
	public static int PTERO_01 = 3;
		
	public static int PTERO_02 = 4;
	public static int PTERO_03 = 5;
		
	public static int TRICE_01_BIG = 6;
		
	public static int TRICE_02_BABY = 7;
	public static int TREX_01_BIG = 8;
		
	public static int TREX_02_MID = 9;
	public static int TREX_03_BABY = 10;
	
	/// <summary>
	/// DIR_LEFT is 0 and DIR_RIGHT is 1. Random.Range with int bounds excludes its upper bound, so
	/// passing DIR_RIGHT+1 picks either direction with equal chance.
	/// </summary>
	public static int DIR_LEFT;
	public static int DIR_RIGHT = 1;
	
	#endregion
	
	#region CONSTANTS
	
	/// <summary>
	/// A shooting enemy fires at most once per WPN_SHOOT_TTL seconds, and only while its z distance
	/// to the player is strictly between SHOOT_MIN_DISTANCE and SHOOT_MAX_DISTANCE. For example, at
	/// 25 units with the timer at 1.2 it fires; at 8 units it does not.
	/// </summary>
	public static float WPN_SHOOT_TTL = 1;
	public static float SHOOT_MAX_DISTANCE = 30;
	public static float SHOOT_MIN_DISTANCE = 10;
	/// <summary>
	/// Forward speed is BASE_SPEED times an acceleration factor: a walking caveman moves at 10 × .4
	/// = 4 units per second.
	/// </summary>
	public static float BASE_SPEED = 10;
	public static float DEATH_ROT_SPEED = 300;
	/// <summary>
	/// Vertical speed of the baby T-rex jump, multiplied each frame by jumpAcc.
	/// </summary>
	public static float Y_SPEED = 12;
	
	/// <summary>
	/// Points per kill, by type, passed to ScoreHandler.ComputeScore.
	/// </summary>
	public static int CAVEMAN_01_SCORE = 5;
	public static int CAVEMAN_02_SCORE = 10;
	public static int CAVEMAN_03_SCORE = 15;
	public static int PTERO_01_SCORE = 15;
	public static int PTERO_02_SCORE = 20;
	public static int PTERO_03_SCORE = 30;
	public static int TRICE_01_BIG_SCORE = 50;
	public static int TRICE_02_BABY_SCORE = 10;
	public static int TREX_01_BIG_SCORE = 100;
	public static int TREX_02_MID_SCORE = 25;
	public static int TREX_03_BABY_SCORE = 5;
	
	/// <summary>
	/// Points from the most recent kill by any enemy, shared across all instances. It is set
	/// together with LoopHandler.needEnemyScoreText.
	/// </summary>
	public static int LATEST_ENEMY_SCORE;
	
	#endregion
	
	
	#region USER VARIABLES ELEMENTS ENGINE
	
	/// <summary>
	/// True while the instance sits inactive in the pool; InitElement clears it.
	/// </summary>
	public bool isFree =  true;
	/// <summary>
	/// Must be set before Start runs, because Start picks animation clips and the projectile prefab
	/// from it.
	/// </summary>
	public int type = NONE;
	public int state = NONE;
	public int subState = NONE;
	public float currentSpeed = 0;
	public bool isVisible;
	
	#endregion
	
	#region USER VARIABLES CUSTOM
	
	/// <summary>
	/// Playback speed of the movement clips. Update treats any clip speed below this as paused and
	/// restores it.
	/// </summary>
	public float basicAnimationSpeed = 0;
	
	#endregion
	
	#region GAME VARIABLES
	
	/// <summary>
	/// Set per type in InitElement and lowered only by player shots in OnTriggerEnter.
	/// </summary>
	private int hp;
	private float rotCounter = 0;
	private float rot1;
	private float rot2;
	private int beamVerse;
	
	/// <summary>
	/// Baby T-rex jump: jumpTimer counts up to jumpTTL, a random 1 to 2 seconds, and jumpAcc scales
	/// vertical speed from 1 at take-off down to -2 while falling.
	/// </summary>
	private float jumpTimer;
	private float jumpTTL;
	private float jumpAcc = 1;
	/// <summary>
	/// Seconds the big T-rex has been running; after 1.5 it switches from Run1 to Run2.
	/// </summary>
	private float tRexTimer;
	
	private float changeDirTTL;
	private float changeDirTimer;
	/// <summary>
	/// Picked at random on spawn for the baby triceratops and the T-rexes. It sets the sign of
	/// their sideways yaw sway.
	/// </summary>
	private int currentDir = NONE;
	
	public float shootTimer;
	/// <summary>
	/// Running time fed to the sine curves for bobbing, rolling and sway. It is reset to 0 on each
	/// spawn, so every life starts at the same phase.
	/// </summary>
	private float yRotAcc;
	/// <summary>
	/// Speed factor. Cavemen ramp it toward .4 and down to 0 while shooting; the big triceratops
	/// ramps it toward .8 and down to 0 when hit.
	/// </summary>
	private float acceleration = 1;
	private float deathAcc = 1;
	private float deathRotSpeed = DEATH_ROT_SPEED;
	/// <summary>
	/// Spawn rotation. Only y is used: 0 or 180, depending on which way the player faces.
	/// </summary>
	private Vector3 rotVec = new Vector3(0,180,0);
	private float t,t2;
	
	/// <summary>
	/// Scratch vector reused for scale, sway angles and effect positions, so no new vector is built
	/// each time.
	/// </summary>
	private Vector3 tmpVec = Vector3.zero;
	/// <summary>
	/// Time toward the next bite sound of the mid T-rex. Starting at .8 makes it play on the first
	/// running frame.
	/// </summary>
	private float timeToBiteSfx = .8f;
	
	/// <summary>
	/// Ground shadow, used only by pterosaurs and the baby T-rex. Update keeps it at a fixed height
	/// and slides it under the body.
	/// </summary>
	public Transform shadowTransform;
	private Transform objectTransform;
	private Transform ragdollTransform;
	/// <summary>
	/// Assigned in Start only for CAVEMAN_02, CAVEMAN_03, PTERO_02 and PTERO_03; null for every
	/// other type.
	/// </summary>
	private EnemyShootHandler enemyShootScript;
	
	public GameObject fxShootGO;
	/// <summary>
	/// For PTERO_02 this must already be assigned before Start, which only reads its
	/// EnemyShootHandler; for the other shooting types Start creates it.
	/// </summary>
	public Transform shootTransform; //<<-- sempre o mesmo shoot nesse seria o ideal
	
	/// <summary>
	/// When ragdollPrefab is null, the death paths in OnTriggerEnter spawn no ragdoll and leave the
	/// enemy active.
	/// </summary>
	public Transform ragdollPrefab;
	public Transform killCavemanFXPrefab;
	public Transform killDinosaurFXPrefab;
	public Transform rockAxeShootPrefab;
	public Transform rollingStoneShootPrefab;
	public Transform fireballShootPrefab;
	public Transform splashHitPrefab;

	#endregion
	
	#region ENEMY VALE
	
	/// <summary>
	/// Empty hooks for subclasses. LoadInGameAssets runs at the end of Start, and
	/// UnloadInGameAssets runs in OnDestroy.
	/// </summary>
	public virtual void LoadInGameAssets() {
		
	}
	
	public virtual void UnloadInGameAssets() {
		
	}
	
	/// <summary>
	/// Returns the enemy to the pool: stops its audio, deactivates the object, and hides the shadow
	/// for the types that own one.
	/// </summary>
	public virtual void FreeElement() {
		
		isFree = true;
		isVisible = false;
		
		if(audio != null) {
			
			audio.Stop();
			
		} // END IF
		
		gameObject.SetActive(false);
		
		// Only pterosaurs and the baby T-rex use shadowTransform, so the other types may leave it
		// unassigned.
		if(type == PTERO_01 || type == PTERO_02 || type == PTERO_03 || type == TREX_03_BABY) {
			
			shadowTransform.gameObject.SetActive(false);
			
		} // END IF
		
	} // END FREE
	
	/// <summary>
	/// Spawns the enemy at pos. Start must have run first, since this uses objectTransform and, for
	/// PTERO_02, enemyShootScript. The state becomes BORN, and the next unpaused Update promotes it
	/// to LIVE.
	/// </summary>
	public virtual void InitElement(Vector3 pos) {
		
		isFree = false;
		
		state = BORN;
		subState = NONE;
		
		// A pterosaur body is a child of a holder object. The holder is moved to pos and the body
		// sits at its origin, so the hover height set below is relative to the holder.
		if(type == PTERO_01 || type == PTERO_02 || type == PTERO_03) {
			
			objectTransform.parent.position = pos;
			objectTransform.localPosition = Vector3.zero;
			
		} else {
			
			objectTransform.position = pos;
			
		} // END IF
		rotVec.x = rotVec.z = 0;
		
		// Facing follows the player: yaw 0 when the player faces DIR_UP, otherwise 180.
		if(PlayerHandler.currentDir == PlayerHandler.DIR_UP) {
			
			rotVec.y = 0;
			
		} else {
			
			rotVec.y = 180;
			
		} // END IF
		
		objectTransform.localEulerAngles = rotVec;
		
		// Clears every per-life counter so a reused instance carries no timers, sway phase or jump
		// state over from its previous life.
		tRexTimer = 0;
		yRotAcc = deathAcc = rotCounter = rot1 = rot2 = 0;
		deathRotSpeed = DEATH_ROT_SPEED;
		tmpVec = Vector3.zero;
		timeToBiteSfx = .8f;
				
		if(type == CAVEMAN_01 || type == CAVEMAN_02 || type == CAVEMAN_03) {
			
			// Cavemen spawn already at full walking speed: 10 × .4 = 4.
			acceleration = .4f;
			currentSpeed = BASE_SPEED*acceleration;
			shootTimer = 0;
			
		} else if(type == PTERO_01 || type == PTERO_02 || type == PTERO_03) {
			
			// currentSpeed is not set here for pterosaurs, so their forward drift in Update uses
			// whatever value the field already holds.
			acceleration = 0;
			shootTimer = 0;
			
			// The body hovers 3.5 units above its holder. The shadow is pinned just above
			// PlayerHandler.PLAYER_BASE_Y so it lies on the ground.
			float tmp = 3.5f;
	
			objectTransform.localPosition = new Vector3(objectTransform.localPosition.x, tmp, objectTransform.localPosition.z);
			
			tmp = PlayerHandler.PLAYER_BASE_Y+.05f;
			shadowTransform.position = new Vector3(shadowTransform.position.x, tmp, shadowTransform.position.z);
			
			if(type == PTERO_01) {
				
				tmpVec.x = .35f;
				tmpVec.y = .35f;
				tmpVec.z = .35f;
				objectTransform.localScale = tmpVec;
				
			} else if(type == PTERO_02) {
				
				tmpVec.x = .4f;
				tmpVec.y = .4f;
				tmpVec.z = .4f;
				objectTransform.localScale = tmpVec;
				
				// PTERO_02 launches its projectile as soon as it spawns, and Update frees the
				// pterosaur once that projectile is no longer visible.
				enemyShootScript.InitElement(objectTransform.position.x, objectTransform.position.y, objectTransform.position.z);
				
			} else if(type == PTERO_03) {
				
				tmpVec.x = .5f;
				tmpVec.y = .5f;
				tmpVec.z = .5f;
				objectTransform.localScale = tmpVec;
				
			} // END IF
			
		} else if(type == TRICE_01_BIG || type == TRICE_02_BABY) {
			
			if(type == TRICE_01_BIG) {
				
				acceleration = .8f;
				
				// The big triceratops spawns 5 units back in z; the big T-rex below spawns 15
				// units back.
				objectTransform.position = new Vector3(objectTransform.position.x, objectTransform.position.y, objectTransform.position.z-5);
				
			} else {
				
				acceleration = .6f;
				
				// Random side for the weaving sway in Update: 0 or 1.
				currentDir = Random.Range(DIR_LEFT, DIR_RIGHT+1);
				
			} // END OF
			
			currentSpeed = BASE_SPEED*acceleration;
			
		} else if(type == TREX_01_BIG || type == TREX_02_MID || type == TREX_03_BABY) {
		
			if(type == TREX_01_BIG || type == TREX_02_MID) {

				acceleration = .5f;
				currentSpeed = BASE_SPEED*acceleration;

				currentDir = Random.Range(DIR_LEFT, DIR_RIGHT+1);

				if(type == TREX_01_BIG) {

					tmpVec.x = 1.25f;
					tmpVec.y = 1.25f;
					tmpVec.z = 1.25f;
					objectTransform.localScale = tmpVec;

					objectTransform.position = new Vector3(objectTransform.position.x, objectTransform.position.y, objectTransform.position.z-15);

					AudioManager.PlaySoundFX(AudioManager.ENEMY_TREX_ENTER);
					
				} else if(type == TREX_02_MID) {

					tmpVec.x = .7f;
					tmpVec.y = .7f;
					tmpVec.z = .7f;
					objectTransform.localScale = tmpVec;

				} // END IF

			} else if(type == TREX_03_BABY) {

				acceleration = .4f;
				currentSpeed = BASE_SPEED*acceleration;

				currentDir = Random.Range(DIR_LEFT, DIR_RIGHT+1);

				jumpTimer = 0;
				// The first jump comes after a random 1 to 2 seconds of running. Later jumps reuse
				// the same interval, since jumpTTL is rolled only here.
				jumpTTL = Random.Range(1f, 2f);
				subState = RUN;
				jumpAcc = 1;

				float tmp = PlayerHandler.PLAYER_BASE_Y+.05f;
				shadowTransform.position = new Vector3(shadowTransform.position.x, tmp, shadowTransform.position.z);

				// A zero-length cross-fade starts the run clip instantly, so the spawn frame shows
				// no blend.
				if(!animation.IsPlaying("Run1")) {

					animation.CrossFade("Run1", 0);

				} // END IF

				tmpVec.x = .35f;
				tmpVec.y = .35f;
				tmpVec.z = .35f;
				objectTransform.localScale = tmpVec;

			} // END IF
			
		} // END IF
		
		// Flying enemies and the baby T-rex are moved by code. Their rigidbody is kinematic with
		// no gravity, and their collider is a trigger on layer ENEMY_01.
		if(type == PTERO_01 || type == PTERO_02 || type == PTERO_03 || type == TREX_03_BABY) {
			
			rigidbody.useGravity = false;
			rigidbody.isKinematic = true;
			collider.enabled = true;
			gameObject.layer = StageHandler.ENEMY_01;
			
			if(type == TREX_03_BABY) {
				
				// These casts assume a BoxCollider on the baby T-rex and a SphereCollider on
				// pterosaurs; any other collider type throws InvalidCastException.
				BoxCollider bCollider = (BoxCollider)gameObject.collider;
				bCollider.isTrigger = true;
				
			} else if(type == PTERO_01 || type == PTERO_02 || type == PTERO_03) {
				
				SphereCollider sCollider = (SphereCollider)gameObject.collider;
				sCollider.isTrigger = true;
				
			} // END IF
			
		} // END IF
		
		// CASO NAO HAJA PROB - CASO NECESSARIO INICIAR O HP PELO TIPO
		
		if(type == CAVEMAN_01) {
			
			// Hit points by type. For example, a spear (2 damage) kills CAVEMAN_02 in one hit,
			// while an axe (1 damage) needs two.
			hp = 1;
			
		} else if (type == CAVEMAN_02) {
			
			hp = 2;
			
		} else if (type == CAVEMAN_03) {
			
			hp = 3;
			
		} else if(type == PTERO_01) {
			
			hp = 1;
			
		} else if (type == PTERO_02) {
			
			hp = 2;
			
		} else if (type == PTERO_03) {
			
			hp = 2;
			
		} else if (type == TRICE_01_BIG) {
			
			hp = 8;
			
		} else if (type == TRICE_02_BABY) {
			
			hp = 3;
			
		} else if (type == TREX_01_BIG) {
			
			hp = 100;
			
		} else if (type == TREX_02_MID) {
			
			hp = 5;
			
		} else if (type == TREX_03_BABY) {
			
			hp = 1;
			
		} // END OF
		
		// The object is activated before the audio call at the end, because an AudioSource on an
		// inactive object cannot play.
		gameObject.SetActive(true);
		
		// ATIVA SOMBRA CASO NAO HAJA UM INIMIGO TERRESTRE EMBAIXO
		
		if(type == PTERO_01 || type == PTERO_02 || type == PTERO_03 || type == TREX_03_BABY) {
			
			if(type == TREX_03_BABY) {
				
				shadowTransform.gameObject.SetActive(true);
				
			} else {
				
				// A pterosaur shows its shadow only if no collider on layer ENEMY_03 lies within a
				// 2.7-radius capsule. The capsule runs from above the holder down to 4 units below
				// it, so no shadow is drawn over a ground enemy.
				int layerMask = 1 << StageHandler.ENEMY_03;
				
				if(!Physics.CheckCapsule(objectTransform.parent.position + new Vector3(0, (objectTransform.position.y), 0), objectTransform.parent.position - new Vector3(0, 4, 0), 2.7f, layerMask)) {
					
					shadowTransform.gameObject.SetActive(true);
					
				} // END IF
				
			} // END IF
			
		} // END IF
		
		// Starts the enemy's own looping sound, if it has one. FreeElement stops it again.
		if(audio != null && audio.clip != null) {
			
			audio.Play();
			
		} // END IF
		
	} // END INIT
	
	/// <summary>
	/// Runs once per instance. It caches the transform, sets clip speeds by type, creates the
	/// projectile for shooting types, and finally calls FreeElement. Every instance therefore
	/// starts inactive and free until InitElement is called.
	/// </summary>
	public virtual void Start() {
		
		objectTransform = transform;
		
		if(type == CAVEMAN_01 || type == CAVEMAN_02 || type == CAVEMAN_03) {
			
			animation["Run"].speed = basicAnimationSpeed;
			animation["Shoot"].speed = 1.3f;
			
		} else if(type == PTERO_01 || type == PTERO_02 || type == PTERO_03) {
			
			animation["Fly"].speed = basicAnimationSpeed;
			animation["Attack"].speed = 1;
			
		} else if(type == TRICE_01_BIG || type == TRICE_02_BABY) {

			animation["Run"].speed = basicAnimationSpeed;
			animation["Hit"].speed = 1;
			
		} else if(type == TREX_01_BIG || type == TREX_02_MID || type == TREX_03_BABY) {

			animation["Run1"].speed = basicAnimationSpeed;
			animation["Run2"].speed = basicAnimationSpeed;
			animation["Attack"].speed = 1;
			
		} // END IF
		
		if(type == CAVEMAN_02) {
			
			// Caveman projectiles sit beside the caveman under the same parent. The PTERO_03
			// fireball goes one level higher, beside the pterosaur's holder.
			shootTransform = (Transform)Instantiate(rockAxeShootPrefab, objectTransform.position, rockAxeShootPrefab.rotation);
			shootTransform.parent = objectTransform.parent;
			
			enemyShootScript = (EnemyShootHandler)shootTransform.GetComponent(typeof(EnemyShootHandler));
			
		} else if(type == CAVEMAN_03) {
			
			shootTransform = (Transform)Instantiate(rollingStoneShootPrefab, objectTransform.position, rollingStoneShootPrefab.rotation);
			shootTransform.parent = objectTransform.parent;
			
			enemyShootScript = (EnemyShootHandler)shootTransform.GetComponent(typeof(EnemyShootHandler));
			
		} else if(type == PTERO_02) {
			
			enemyShootScript = (EnemyShootHandler)shootTransform.GetComponent(typeof(EnemyShootHandler));
			
		} else if(type == PTERO_03) {
			
			shootTransform = (Transform)Instantiate(fireballShootPrefab, objectTransform.position, fireballShootPrefab.rotation);
			shootTransform.parent = objectTransform.parent.parent;
			
			enemyShootScript = (EnemyShootHandler)shootTransform.GetComponent(typeof(EnemyShootHandler));
			
		} // END IF
		
		LoadInGameAssets();
		
		FreeElement();
		
	} // END START
	
	/// <summary>
	/// Per-frame logic. While LoopHandler.gameInPause is set, it only pauses audio and freezes
	/// clips. Otherwise it restores them and advances the per-type state machine.
	/// </summary>
	public virtual void Update() {
		
		float deltaTime = Time.deltaTime;
		// Caps the step at 1/16 s so a slow frame cannot throw an enemy far. For example, a 0.2 s
		// frame moves a 4-unit-per-second caveman only 0.25 units.
		if(deltaTime > .0625f) {
			
			deltaTime = .0625f;
			
		} // END IF
		
		if(LoopHandler.gameInPause) {
			
			if(audio != null && audio.clip != null && audio.isPlaying) {
				
				// Muting marks that the pause stopped this audio, not the clip ending; the resume
				// branch restarts only muted sources.
				audio.Pause();
				audio.mute = true;
				
			} // END IF
			
			if(type == CAVEMAN_01 || type == CAVEMAN_02 || type == CAVEMAN_03) {
				
				// A clip speed of 0 freezes the pose. The resume branch detects this as a speed
				// below basicAnimationSpeed.
				animation["Run"].speed = 0f;
				animation["Shoot"].speed = 0f;
				
			} else if(type == PTERO_01 || type == PTERO_02 || type == PTERO_03) {
				
				animation["Fly"].speed = 0f;
				animation["Attack"].speed = 0;
			
			} else if(type == TRICE_01_BIG || type == TRICE_02_BABY) {

				animation["Run"].speed = 0f;
				animation["Hit"].speed = 0;
			
			} else if(type == TREX_01_BIG || type == TREX_02_MID || type == TREX_03_BABY) {

				animation["Run1"].speed = 0f;
				animation["Run2"].speed = 0f;
				animation["Attack"].speed = 0;
			
			} // END IF
			
		} else {
			
			// Resumes only audio that the pause branch stopped and muted.
			if(audio != null && audio.clip != null && !audio.isPlaying && audio.mute) {
				
				audio.Play();
				audio.mute = false;
				
			} // END IF
			
			if(type == CAVEMAN_01 || type == CAVEMAN_02 || type == CAVEMAN_03) {
				
				if(animation["Run"].speed < basicAnimationSpeed) {
					
					animation["Run"].speed = basicAnimationSpeed;
					animation["Shoot"].speed = 1.3f;
				
				} // END IF
				
			} else if(type == PTERO_01 || type == PTERO_02 || type == PTERO_03) {
				
				if(animation["Fly"].speed < basicAnimationSpeed) {
					
					animation["Fly"].speed = basicAnimationSpeed;
					animation["Attack"].speed = 1;
				
				} // END IF
			
			} else if(type == TRICE_01_BIG || type == TRICE_02_BABY) {

				if(animation["Run"].speed < basicAnimationSpeed) {
					
					animation["Run"].speed = basicAnimationSpeed;
					animation["Hit"].speed = 1;
				
				} // END IF
			
			} else if(type == TREX_01_BIG || type == TREX_02_MID || type == TREX_03_BABY) {
				
				if(animation["Run1"].speed < basicAnimationSpeed || animation["Run2"].speed < basicAnimationSpeed) {
					
					animation["Run1"].speed = basicAnimationSpeed;
					animation["Run2"].speed = basicAnimationSpeed;
					animation["Attack"].speed = 1;
				
				} // END IF
			
			} // END IF
			
			// Once the projectile PTERO_02 launched at spawn is no longer visible, the pterosaur
			// goes back to the pool.
			if(type == PTERO_02) {
				
				if(!enemyShootScript.isVisible) {
					
					FreeElement();
					
				} // END IF
				
			} // END IF
			
			// The spawn frame only chooses the starting sub-state; movement begins on the
			// following frame.
			if(state == BORN) {
				
				state = LIVE;
				
				if(type == CAVEMAN_01 || type == CAVEMAN_02 || type == CAVEMAN_03) {
					
					subState = WALK;
					
				} else if(type == PTERO_01 || type == PTERO_02 || type == PTERO_03) {
					
					subState = FLOAT;
				
				} else if(type == TRICE_01_BIG || type == TRICE_02_BABY) {

					subState = RUN;
				
				} else if(type == TREX_01_BIG || type == TREX_02_MID || type == TREX_03_BABY) {

					subState = RUN;
				
				} // END IF
				
			} else if(state == LIVE) {
				
				if(type == CAVEMAN_01 || type == CAVEMAN_02 || type == CAVEMAN_03) {
					
					// Cavemen step forward on every live frame, even while shooting. In ATTACK,
					// acceleration eases down so they slide to a stop.
					objectTransform.position = objectTransform.position + objectTransform.forward * currentSpeed * deltaTime;
					
					if(subState == WALK) {
						
						// After a shot, acceleration regains 1 per second up to .4. Starting from
						// 0, it reaches full walking speed in .4 s.
						if(acceleration < .4f) {
							
							acceleration += deltaTime;
							
							if(acceleration > .4f) {
								
								acceleration = .4f;
								
							} // END IF
							
							currentSpeed = BASE_SPEED*acceleration;
							
						} // END IF
						
						if(!animation.IsPlaying("Run")) { 
							
							animation.CrossFade("Run", .3f);
							
						} // END IF
						
						if(type == CAVEMAN_02 || type == CAVEMAN_03) {
							
							shootTimer += deltaTime;
							
							// Range is measured along z only, so sideways distance does not
							// matter.
							float dist = Mathf.Abs(objectTransform.position.z - PlayerHandler.objectTransform.position.z);
							
							if(dist < SHOOT_MAX_DISTANCE && dist > SHOOT_MIN_DISTANCE && shootTimer >= WPN_SHOOT_TTL) {
								
								shootTimer = 0;
								subState = ATTACK;
								
							} // END IF
							
						} // END IF
						
					} else if(subState == ATTACK) {
						
						// Shooting slows the caveman by 1 per second of acceleration, clamped at
						// 0; from .4 it stops in .4 s.
						if(acceleration > 0) {
							
							acceleration -= deltaTime;
							
							if(acceleration < 0) { 
								
								acceleration = 0;
								
							} // END IF
							
							currentSpeed = BASE_SPEED*acceleration;
							
						} // END IF
						
						if(!animation.IsPlaying("Shoot")) { 
							
							animation.CrossFade("Shoot", .2f);
							
						} // END IF
						
						// The projectile is launched 70% of the way through the Shoot clip, offset
						// to hand height, and then the caveman walks again. shootTimer was cleared
						// on entering ATTACK, so the next shot waits at least WPN_SHOOT_TTL.
						if(animation["Shoot"].normalizedTime >= .7f) {
							
							enemyShootScript.InitElement(objectTransform.position.x+.2f, objectTransform.position.y+1.32f, objectTransform.position.z+.2f);
							subState = WALK;
							
						} // END IF
						
					} // END IF
					
				} else if(type == PTERO_01 || type == PTERO_02 || type == PTERO_03) {
					
					// The shadow keeps its own height and follows the body's x and z.
					tmpVec.x = objectTransform.position.x;
					tmpVec.y = shadowTransform.position.y;
					tmpVec.z = objectTransform.position.z;
					shadowTransform.position = tmpVec;
					
					if(subState == FLOAT) {
						
						if(!animation.IsPlaying("Fly")) { 
							
							animation.CrossFade("Fly", .3f);
							
						} // END IF
						
						// Bobbing: height is 3.5 ± .5 (± .2 for PTERO_03) at 5 rad/s of yRotAcc.
						// For example, at yRotAcc = .314 the sine of 1.57 is about 1, so PTERO_01
						// sits at 4.0.
						yRotAcc += deltaTime;
						
						if(type == PTERO_01 || type == PTERO_02) {

							float tmp2 = 3.5f+Mathf.Sin(yRotAcc*5)*.5f;
							objectTransform.localPosition = new Vector3(objectTransform.localPosition.x, tmp2, objectTransform.localPosition.z);

						} else if(type == PTERO_03) {

							float tmp2 = 3.5f+Mathf.Sin(yRotAcc*5)*.2f;
							objectTransform.localPosition = new Vector3(objectTransform.localPosition.x, tmp2, objectTransform.localPosition.z);

						} // END IF
						
						// Sets the whole local rotation every frame: no yaw relative to the
						// holder, and only a ±10 degree roll at 7 rad/s.
						objectTransform.localEulerAngles = new Vector3(0, 0, Mathf.Sin(yRotAcc*7)*10);

						objectTransform.position = objectTransform.position + objectTransform.forward * currentSpeed * deltaTime;
						
						if(type == PTERO_03) {
							
							shootTimer += deltaTime;
							
							float dist = Mathf.Abs(objectTransform.position.z - PlayerHandler.objectTransform.position.z);
							
							if(dist < SHOOT_MAX_DISTANCE && dist > SHOOT_MIN_DISTANCE && shootTimer >= WPN_SHOOT_TTL) {
								
								shootTimer = 0;
								subState = ATTACK;
								
							} // END IF
							
						} // END IF
						
					} else if(subState == ATTACK) {

						if(!animation.IsPlaying("Attack")) { 
							
							animation.CrossFade("Attack", .3f);
							
						} // END IF
						
						// The shot leaves 43% of the way into the Attack clip, and then the
						// pterosaur floats again.
						if(animation["Attack"].normalizedTime >= .43f) {
							
							enemyShootScript.InitElement(objectTransform.position.x, objectTransform.position.y, objectTransform.position.z);
							subState = FLOAT;
							
						} // END IF
						
					} // END IF
					
				} else if(type == TRICE_01_BIG) {
					
					if(subState == RUN) {
						
						if(!animation.IsPlaying("Run")) { 
							
							animation.CrossFade("Run", .3f);
							
						} // END IF
						
						// Acceleration climbs 2 per second up to .8, giving a top speed of 8 units
						// per second.
						acceleration += deltaTime*2;

						if(acceleration >= .8f) {

							acceleration = .8f;

						} // END IF

						currentSpeed = BASE_SPEED*acceleration;

						objectTransform.position = objectTransform.position + objectTransform.forward * currentSpeed * deltaTime;
						
					} else if(subState == HIT) {

						if(!animation.IsPlaying("Hit")) { 
							
							animation.CrossFade("Hit", .3f);
							
						} // END IF
						
						// On HIT, acceleration falls 2 per second, so it stops within .4 s. It
						// runs again once the Hit clip reaches its end.
						acceleration -= deltaTime*2;

						if(acceleration < 0) {

							acceleration = 0;

						} // END IF

						currentSpeed = BASE_SPEED*acceleration;

						objectTransform.position = objectTransform.position + objectTransform.forward * currentSpeed * deltaTime;
						
						if(animation["Hit"].normalizedTime >= 1) {
							
							subState = RUN;
							
						} // END IF
						
					} // END IF
					
				} else if(type == TRICE_02_BABY) {
					
					if(subState == RUN) {

						if(!animation.IsPlaying("Run")) { 
							
							animation.CrossFade("Run", 0);
							
						} // END IF

						// Yaw swings ±30 degrees at 3 rad/s, mirrored by currentDir. Since the
						// forward step follows this swinging heading, the baby weaves from side to
						// side.
						yRotAcc += deltaTime;

						if(currentDir == DIR_LEFT) {

							tmpVec.y = -Mathf.Sin(yRotAcc*3)*30;

						} else {

							tmpVec.y = Mathf.Sin(yRotAcc*3)*30;

						} // END IF

						tmpVec.x = tmpVec.z = 0;
						objectTransform.localEulerAngles = tmpVec;

						objectTransform.position = objectTransform.position + objectTransform.forward * currentSpeed * deltaTime;
						
					} // END IF
					
				} else if(type == TREX_01_BIG || type == TREX_02_MID) {
					
					if(subState == RUN) {
						
						if(type == TREX_01_BIG) {

							// The big T-rex plays Run1 for its first 1.5 s, then Run2 together
							// with a bite sound.
							tRexTimer += deltaTime;

							if(tRexTimer <= 1.5f && !animation.IsPlaying("Run1")) { 

								animation.CrossFade("Run1", .5f);

							} else if(tRexTimer > 1.5f && !animation.IsPlaying("Run2")) { 

								animation.CrossFade("Run2", .5f);

								AudioManager.PlaySoundFX(AudioManager.ENEMY_TREX_BITE);
								
							} // END IF

						} else if(type == TREX_02_MID && !animation.IsPlaying("Run2")) { 

							animation.CrossFade("Run2", .5f);

						} // END IF

						yRotAcc += deltaTime;

						// Sway: the mid T-rex swings ±28 degrees at 2 rad/s; the big one swings
						// ±12 degrees at 1.5 rad/s.
						float swaySpeed,swayAngle;

						if(type == TREX_02_MID) {

							swaySpeed = 2f;
							swayAngle = 28;

						} else {

							swaySpeed = 1.5f;
							swayAngle = 12;

						} // END IF

						// Subtracting .8 instead of resetting to 0 keeps the mid T-rex bite on a
						// steady .8 s rhythm even when a frame overshoots.
						timeToBiteSfx += deltaTime;
						
						if(type == TREX_02_MID && timeToBiteSfx >= .8f) {
							
							timeToBiteSfx -= .8f;
							AudioManager.PlaySoundFX(AudioManager.ENEMY_TREX_BITE);
							
						} // END IF
						
						if(currentDir == DIR_LEFT) {

							tmpVec.y = -Mathf.Sin(yRotAcc*swaySpeed)*swayAngle;

						} else {

							tmpVec.y = Mathf.Sin(yRotAcc*swaySpeed)*swayAngle;

						} // END IF

						tmpVec.x = tmpVec.z = 0;
						objectTransform.localEulerAngles = tmpVec;

						objectTransform.position = objectTransform.position + objectTransform.forward * currentSpeed * deltaTime;
						
					} // END IF
					
				} else if(type == TREX_03_BABY) {

					// The shadow stays on the ground and follows the body while it jumps.
					tmpVec.x = objectTransform.position.x;
					tmpVec.y = shadowTransform.position.y;
					tmpVec.z = objectTransform.position.z;
					shadowTransform.position = tmpVec;

					if(subState == RUN) {

						if(!animation.IsPlaying("Run1")) { 

							animation.CrossFade("Run1", .1f);

						} // END IF

						yRotAcc += deltaTime;

						if(currentDir == DIR_LEFT) {

							tmpVec.y = -Mathf.Sin(yRotAcc*3)*30;

						} else {

							tmpVec.y = Mathf.Sin(yRotAcc*3)*30;

						} // END IF

						tmpVec.x = tmpVec.z = 0;
						objectTransform.localEulerAngles = tmpVec;

						objectTransform.position = objectTransform.position + objectTransform.forward * currentSpeed * deltaTime;

						// The timer is not reset when the jump test fails, so once jumpTTL has
						// passed the test is retried on every frame.
						jumpTimer += deltaTime;

						if(jumpTimer >= jumpTTL) {

							// A jump starts when x is below the positive limit with yaw 330–360,
							// or x is above the negative limit with yaw 0–30, or at any yaw once x
							// has reached either limit.
							if((objectTransform.position.x < PlayerHandler.PLAYER_LATERAL_LIMIT_HALF && objectTransform.localEulerAngles.y <= 360 && objectTransform.localEulerAngles.y >= 330) || (objectTransform.position.x > -PlayerHandler.PLAYER_LATERAL_LIMIT_HALF && objectTransform.localEulerAngles.y >= 000 && objectTransform.localEulerAngles.y <= 030) || (objectTransform.position.x >= PlayerHandler.PLAYER_LATERAL_LIMIT_HALF || objectTransform.position.x <= -PlayerHandler.PLAYER_LATERAL_LIMIT_HALF)) {

								subState = JUMP_RISE;
								jumpTimer = 0;

								if(!animation.IsPlaying("Attack")) { 

									animation.CrossFade("Attack", .1f);

								} // END IF

							} // END IF

						} // END IF

					} else if(subState == JUMP_RISE) {

						// Rising moves up at 12 × jumpAcc units per second, and forward motion
						// continues below.
						objectTransform.position = new Vector3(objectTransform.position.x, objectTransform.position.y+(Y_SPEED*jumpAcc*deltaTime), objectTransform.position.z);

						// Holds the Attack clip at 26% or later during the jump.
						if(animation["Attack"].normalizedTime <= .26f) {

							animation["Attack"].normalizedTime = .26f;

						} // END IF

						// Reaching PlayerHandler.maxY ends the rise at that height.
						if(objectTransform.position.y >= PlayerHandler.maxY) {

							objectTransform.position = new Vector3(objectTransform.position.x, PlayerHandler.maxY, objectTransform.position.z);
							subState = JUMP_FALL;

						} // END IF

						objectTransform.position = objectTransform.position + objectTransform.forward * currentSpeed * deltaTime;

					} else if(subState == JUMP_FALL) {

						// jumpAcc loses 4 per second, clamped to -2..1. Vertical speed 12 ×
						// jumpAcc therefore turns downward after .25 s and reaches -24 after .75
						// s.
						jumpAcc = Mathf.Clamp(jumpAcc-(4*deltaTime), -2, 1);

						objectTransform.position = new Vector3(objectTransform.position.x, objectTransform.position.y+(Y_SPEED*jumpAcc*deltaTime), objectTransform.position.z);

						// Caps the height at maxY+3 while falling.
						if(objectTransform.position.y >= PlayerHandler.maxY+3) {

							objectTransform.position = new Vector3(objectTransform.position.x, PlayerHandler.maxY+3, objectTransform.position.z);

						} // END IF

						if(jumpAcc <= 0) {

							if(animation["Attack"].normalizedTime <= .26f) {

								animation["Attack"].normalizedTime = .26f;

							} // END IF

						} // END IF

						// Landing clamps to minY, returns to RUN and resets jumpAcc to 1, so the
						// next jump rises at full speed.
						if(objectTransform.position.y <= PlayerHandler.minY) {

							objectTransform.position = new Vector3(objectTransform.position.x, PlayerHandler.minY, objectTransform.position.z);

							subState = RUN;
							jumpAcc = 1;

						} // END IF

						objectTransform.position = objectTransform.position + objectTransform.forward * currentSpeed * deltaTime;

					} // END IF
					
				} // END OF
				
			} // END IF
			
		} // END IF
		
	} // END OF
	
	/// <summary>
	/// Removes the last ragdoll this enemy spawned, then calls the subclass unload hook.
	/// </summary>
	public virtual void OnDestroy() {
		
		if(ragdollTransform != null) {
			
			Destroy(ragdollTransform.gameObject);
			
		} // END IF
		
		UnloadInGameAssets();
		
	} // END DESTROY
	
	/// <summary>
	/// Handles triggers only while the enemy is LIVE. Player shots deal damage; explosions and the
	/// invincibility field kill at once; touching the player kills only while an armour mode is on.
	/// A kill sets state to DEAD, so later triggers are ignored.
	/// </summary>
	public virtual void OnTriggerEnter(Collider other) {
		
		if(state == LIVE) {
			
			int layer = other.gameObject.layer;
			
			Transform killFXTransform = null;
			
			// TREX_01_BIG takes no damage from player shots.
			if(layer == StageHandler.PLAYER_SHOOT && type != TREX_01_BIG) {
				
				// SE FOR PLAYER SHOOT		
				
				if(subState != ESCAPE) {
					
					// Damage by weapon tag: axe 1, boomerang 1, spear 2, torch, stone and fireball
					// 3, explosion 10. Other tags deal 0 but still spawn the hit effects below.
					if(other.CompareTag(StageHandler.WPN_AXE)) {
						
						hp -= 1;
						
					} else if(other.CompareTag(StageHandler.WPN_BOOMERANG)) {
						
						hp -= 1;	
						
					} else if(other.CompareTag(StageHandler.WPN_SPEAR)) {
						
						hp -= 2;	
						
					} else if(other.CompareTag(StageHandler.WPN_TORCH)) {
						
						hp -= 3;	
						
					} else if(other.CompareTag(StageHandler.WPN_STONE)) {
						
						hp -= 3;
						
					} else if(other.CompareTag(StageHandler.WPN_FIREBALL)) {
						
						hp -= 3;	
						
					} else if(other.CompareTag(StageHandler.WPN_EXPLOSION)) {
						
						hp -= 10;	
						
					} // END IF
					
					// The big triceratops enters HIT on a damaging hit unless it is already in
					// HIT, so a second hit neither restarts the slowdown nor replays the sound.
					if(type == TRICE_01_BIG && subState != HIT) {
						
						subState = HIT;
						AudioManager.PlaySoundFX(AudioManager.ENEMY_TRICE_HIT);
						
					} // END IF
					
				} // END IF
				
				// A hit that leaves hp at 0 or below kills the enemy. A hit that does not kill
				// still spawns the effects further down.
				if(hp <= 0) {
					
					// MORREU
					
					state = DEAD;
					
					if(enemyShootScript != null) {
						
						enemyShootScript.state = DEAD;
						
					} // END IF
					
					if(ragdollPrefab != null) {
						
						// Pterosaur ragdolls spawn at a fixed height of 1.5, under the holder's
						// parent rather than the holder.
						if(type == PTERO_01 || type == PTERO_02 || type == PTERO_03) {
							
							Vector3 tmpV = objectTransform.position;
							tmpV.y = 1.5f;
							ragdollTransform = (Transform)Instantiate(ragdollPrefab, tmpV, objectTransform.rotation);
							ragdollTransform.parent = objectTransform.parent.parent;
							
						} else {
							
							ragdollTransform = (Transform)Instantiate(ragdollPrefab, objectTransform.position, objectTransform.rotation);
							ragdollTransform.parent = objectTransform.parent;
							
						} // END IF

						// PTERO 02 PODE DEIXAR VER AS LEZIRONHAS E SOMBRA
						
						if(type == PTERO_02) {
							
							// PTERO_02's projectile is set back to LIVE and moved out from under
							// the pterosaur. The pterosaur is hidden by zero scale instead of
							// being deactivated, so its Update keeps running and frees it once the
							// projectile is no longer visible.
							enemyShootScript.state = LIVE;
							enemyShootScript.objectTransform.parent = enemyShootScript.objectTransform.parent.parent;

							objectTransform.localScale = Vector3.zero;
							shadowTransform.gameObject.SetActive(false);
							
						} else {
							
							gameObject.SetActive(false);
							
						} // END IF

						// FIM
					
					} // END IF

					// A fireball kill while PlayerHandler.enablePtero is set adds 3 special-mode
					// life, capped at 100 (98 becomes 100). It is counted as eaten instead of
					// killed.
					if(PlayerHandler.enablePtero && other.CompareTag(StageHandler.WPN_FIREBALL)) {
						
						PlayerHandler.specialModeLife += 3;

						if(PlayerHandler.specialModeLife > 100) {

							PlayerHandler.specialModeLife = 100;

						} // END IF

						ScoreHandler.enemiesEatenCount += 1;

					} // END OF
					
					if(type == CAVEMAN_01) {
						
						ScoreHandler.ComputeScore(CAVEMAN_01_SCORE, false, Vector3.zero);
						LATEST_ENEMY_SCORE = CAVEMAN_01_SCORE;
						
					} else if (type == CAVEMAN_02) {
						
						ScoreHandler.ComputeScore(CAVEMAN_02_SCORE, false, Vector3.zero);
						LATEST_ENEMY_SCORE = CAVEMAN_02_SCORE;
						
					} else if (type == CAVEMAN_03) {
						
						ScoreHandler.ComputeScore(CAVEMAN_03_SCORE, false, Vector3.zero);
						LATEST_ENEMY_SCORE = CAVEMAN_03_SCORE;
						
					} else if(type == PTERO_01) {
						
						ScoreHandler.ComputeScore(PTERO_01_SCORE, false, Vector3.zero);
						LATEST_ENEMY_SCORE = PTERO_01_SCORE;
						
					} else if (type == PTERO_02) {
						
						ScoreHandler.ComputeScore(PTERO_02_SCORE, false, Vector3.zero);
						LATEST_ENEMY_SCORE = PTERO_02_SCORE;
						
					} else if (type == PTERO_03) {
						
						ScoreHandler.ComputeScore(PTERO_03_SCORE, false, Vector3.zero);
						LATEST_ENEMY_SCORE = PTERO_03_SCORE;
						
					} else if (type == TRICE_01_BIG) {
						
						ScoreHandler.ComputeScore(TRICE_01_BIG_SCORE, false, Vector3.zero);
						LATEST_ENEMY_SCORE = TRICE_01_BIG_SCORE;
						
					} else if (type == TRICE_02_BABY) {
						
						ScoreHandler.ComputeScore(TRICE_02_BABY_SCORE, false, Vector3.zero);
						LATEST_ENEMY_SCORE = TRICE_02_BABY_SCORE;
						
					} else if (type == TREX_01_BIG) {
						
						// SAI FORA DA TELA - NEM PONTUA
						
					} else if (type == TREX_02_MID) {
						
						ScoreHandler.ComputeScore(TREX_02_MID_SCORE, false, Vector3.zero);
						LATEST_ENEMY_SCORE = TREX_02_MID_SCORE;
						
					} else if (type == TREX_03_BABY) {
						
						ScoreHandler.ComputeScore(TREX_03_BABY_SCORE, false, Vector3.zero);
						LATEST_ENEMY_SCORE = TREX_03_BABY_SCORE;
						
					} // END IF

					// Every other kill through this path raises the killed count.
					if(!PlayerHandler.enablePtero || !other.CompareTag(StageHandler.WPN_FIREBALL)) {

						// PARA NÃO SOMAR NA PONTUAÇÃO COM PTERO
						
						ScoreHandler.enemiesKilledCount += 1;

					} // END IF
					
					// Tells LoopHandler to show the score of this kill, which is held in
					// LATEST_ENEMY_SCORE.
					LoopHandler.needEnemyScoreText = true;
					
				} // END IF
				
				// Effects appear at the body, raised by .5 for flyers and the baby T-rex, 1.25 for
				// triceratops and 1.5 otherwise. They play on every shot hit, fatal or not.
				tmpVec.x = objectTransform.position.x;
				
				if(type == PTERO_01 || type == PTERO_02 || type == PTERO_03 || type == TREX_03_BABY) {
					
					tmpVec.y = objectTransform.position.y + .5f;
					
				} else if(type == TRICE_01_BIG || type == TRICE_02_BABY) {

					tmpVec.y = objectTransform.position.y + 1.25f;

				} else {
					
					tmpVec.y = objectTransform.position.y + 1.5f;
					
				} // END IF
				
				tmpVec.z = objectTransform.position.z;

				if(type == CAVEMAN_01 || type == CAVEMAN_02 || type == CAVEMAN_03) {

					killFXTransform = (Transform)Instantiate(killCavemanFXPrefab, tmpVec, killCavemanFXPrefab.rotation);

				} else {

					killFXTransform = (Transform)Instantiate(killDinosaurFXPrefab, tmpVec, killDinosaurFXPrefab.rotation);

				} // END IF

				killFXTransform.parent = objectTransform.parent;

				// The kill effect lasts 3 s and the splash .15 s; the splash is scaled 1.3 for the
				// baby triceratops and 1.9 for the big one.
				Destroy(killFXTransform.gameObject, 3);
				
				Transform tmp2 = (Transform)Instantiate(splashHitPrefab, tmpVec, splashHitPrefab.rotation);
				tmp2.parent = objectTransform.parent.parent;
				
				if(type == TRICE_02_BABY) {
					
					tmp2.localScale = tmp2.localScale * 1.3f;
					
				} else if(type == TRICE_01_BIG) {
					
					tmp2.localScale = tmp2.localScale * 1.9f;
					
				} // END IF
				
				Destroy(tmp2.gameObject, .15f);
				
				AudioManager.PlaySoundFX(AudioManager.ENEMY_SMASH);

				// The death sound depends on the group.
				if(hp <= 0) {

					if(type == CAVEMAN_01 || type == CAVEMAN_02 || type == CAVEMAN_03) {

						AudioManager.PlaySoundFX(AudioManager.ENEMY_DEATH_01);

					} else if(type == PTERO_01 || type == PTERO_02 || type == PTERO_03 || type == TRICE_02_BABY || type == TREX_03_BABY) {

						AudioManager.PlaySoundFX(AudioManager.ENEMY_DEATH_02);

					} else if(type == TRICE_01_BIG || type == TREX_02_MID) {

						AudioManager.PlaySoundFX(AudioManager.ENEMY_DEATH_03);

					} // END OF

				} // END IF

			} else if(layer == StageHandler.EXPLOSION || layer == StageHandler.INVINCIBILITY_FIELD) {

				// SE FOR EXPLOSION E ALGUMAS OUTRAS OPÇÕES DE MATAR INSTANTANEAMENTE
					
				state = DEAD;
				
				// Instant kills ignore hp and the ESCAPE sub-state, and apply to every type,
				// including TREX_01_BIG.
				if(enemyShootScript != null) {
					
					enemyShootScript.state = DEAD;
					
				} // END IF
					
				if(ragdollPrefab != null) {
					
					// On this path PTERO_02 is only shrunk to zero, and its projectile keeps the
					// DEAD state set above.
					if(type == PTERO_01 || type == PTERO_02 || type == PTERO_03) {
						
						Vector3 tmpV = objectTransform.position;
						tmpV.y = 1.5f;
						ragdollTransform = (Transform)Instantiate(ragdollPrefab, tmpV, objectTransform.rotation);
						ragdollTransform.parent = objectTransform.parent.parent;

						// PTERO 02 PODE DEIXAR VER AS LEZIRONHAS E SOMBRA
						
						if(type == PTERO_02) {
							
							objectTransform.localScale = Vector3.zero;
							
						} else {
							
							gameObject.SetActive(false);
							
						} // END IF
						
					} else {
						
						ragdollTransform = (Transform)Instantiate(ragdollPrefab, objectTransform.position, objectTransform.rotation);
						ragdollTransform.parent = objectTransform.parent;
						
						gameObject.SetActive(false);
						
					} // END IF
					
				} // END IF
				
				// A meteor kill raises the blasted count instead of the killed count.
				if(layer == StageHandler.EXPLOSION && other.CompareTag(StageHandler.METEOR)) {
					
					ScoreHandler.enemiesBlastedCount += 1;
					
				} // END IF
					
				if(type == CAVEMAN_01) {
						
					ScoreHandler.ComputeScore(CAVEMAN_01_SCORE, false, Vector3.zero);
					LATEST_ENEMY_SCORE = CAVEMAN_01_SCORE;

				} else if (type == CAVEMAN_02) {
						
					ScoreHandler.ComputeScore(CAVEMAN_02_SCORE, false, Vector3.zero);
					LATEST_ENEMY_SCORE = CAVEMAN_02_SCORE;

				} else if (type == CAVEMAN_03) {
						
					ScoreHandler.ComputeScore(CAVEMAN_03_SCORE, false, Vector3.zero);
					LATEST_ENEMY_SCORE = CAVEMAN_03_SCORE;

				} else if(type == PTERO_01) {
						
					ScoreHandler.ComputeScore(PTERO_01_SCORE, false, Vector3.zero);
					LATEST_ENEMY_SCORE = PTERO_01_SCORE;

				} else if (type == PTERO_02) {
						
					ScoreHandler.ComputeScore(PTERO_02_SCORE, false, Vector3.zero);
					LATEST_ENEMY_SCORE = PTERO_02_SCORE;

				} else if (type == PTERO_03) {
						
					ScoreHandler.ComputeScore(PTERO_03_SCORE, false, Vector3.zero);
					LATEST_ENEMY_SCORE = PTERO_03_SCORE;

				} else if (type == TRICE_01_BIG) {
						
					ScoreHandler.ComputeScore(TRICE_01_BIG_SCORE, false, Vector3.zero);
					LATEST_ENEMY_SCORE = TRICE_01_BIG_SCORE;

				} else if (type == TRICE_02_BABY) {
						
					ScoreHandler.ComputeScore(TRICE_02_BABY_SCORE, false, Vector3.zero);
					LATEST_ENEMY_SCORE = TRICE_02_BABY_SCORE;

				} else if (type == TREX_01_BIG) {
						
					ScoreHandler.ComputeScore(TREX_01_BIG_SCORE, false, Vector3.zero);
					LATEST_ENEMY_SCORE = TREX_01_BIG_SCORE;

				} else if (type == TREX_02_MID) {
						
					ScoreHandler.ComputeScore(TREX_02_MID_SCORE, false, Vector3.zero);
					LATEST_ENEMY_SCORE = TREX_02_MID_SCORE;

				} else if (type == TREX_03_BABY) {
						
					ScoreHandler.ComputeScore(TREX_03_BABY_SCORE, false, Vector3.zero);
					LATEST_ENEMY_SCORE = TREX_03_BABY_SCORE;

				} // END IF

				if(layer != StageHandler.EXPLOSION || !other.CompareTag(StageHandler.METEOR)) {

					// PARA NÃO SOMAR NA PONTUAÇÃO COM WPN METEOR
					
					ScoreHandler.enemiesKilledCount += 1;

				} // END IF
					
				LoopHandler.needEnemyScoreText = true;
				
				// Same effect placement as for shots, but with no splash.
				tmpVec.x = objectTransform.position.x;
				
				if(type == PTERO_01 || type == PTERO_02 || type == PTERO_03 || type == TREX_03_BABY) {
					
					tmpVec.y = objectTransform.position.y + .5f;
					
				} else if(type == TRICE_01_BIG || type == TRICE_02_BABY) {

					tmpVec.y = objectTransform.position.y + 1.25f;

				} else {
					
					tmpVec.y = objectTransform.position.y + 1.5f;
					
				} // END IF
				
				tmpVec.z = objectTransform.position.z;
					
				if(type == CAVEMAN_01 || type == CAVEMAN_02 || type == CAVEMAN_03) {
						
					killFXTransform = (Transform)Instantiate(killCavemanFXPrefab, tmpVec, killCavemanFXPrefab.rotation);
					
				} else {
						
					killFXTransform = (Transform)Instantiate(killDinosaurFXPrefab, tmpVec, killDinosaurFXPrefab.rotation);
					
				} // END IF

				killFXTransform.parent = objectTransform.parent;

				Destroy(killFXTransform.gameObject, 3);
				
				AudioManager.PlaySoundFX(AudioManager.ENEMY_SMASH);
				
			} else if(layer == StageHandler.PLAYER) {
				
				// SE FOR PLAYER - CONFERE SE USANDO ARMOR
				
				if(PlayerHandler.enableTRex || PlayerHandler.enableTriceratops || PlayerHandler.enablePtero) {
					
					// Touching the player kills the enemy only while one of the three armour modes
					// is on. This path adds no kill count and spawns no splash.
					state = DEAD;
				
					if(enemyShootScript != null) {

						enemyShootScript.state = DEAD;

					} // END IF

					if(ragdollPrefab != null) {

						if(type == PTERO_01 || type == PTERO_02 || type == PTERO_03) {

							Vector3 tmpV = objectTransform.position;
							tmpV.y = 1.5f;
							ragdollTransform = (Transform)Instantiate(ragdollPrefab, tmpV, objectTransform.rotation);
							ragdollTransform.parent = objectTransform.parent.parent;

							// PTERO 02 PODE DEIXAR VER AS LEZIRONHAS E SOMBRA
							
							if(type == PTERO_02) {
								
								objectTransform.localScale = Vector3.zero;
								
							} else {
								
								gameObject.SetActive(false);
								
							} // END IF
							
							
						} else {

							ragdollTransform = (Transform)Instantiate(ragdollPrefab, objectTransform.position, objectTransform.rotation);
							ragdollTransform.parent = objectTransform.parent;

							gameObject.SetActive(false);

						} // END IF

					} // END IF
					
					if(type == CAVEMAN_01) {
						
						ScoreHandler.ComputeScore(CAVEMAN_01_SCORE, false, Vector3.zero);
						LATEST_ENEMY_SCORE = CAVEMAN_01_SCORE;
						
					} else if (type == CAVEMAN_02) {
						
						ScoreHandler.ComputeScore(CAVEMAN_02_SCORE, false, Vector3.zero);
						LATEST_ENEMY_SCORE = CAVEMAN_02_SCORE;
						
					} else if (type == CAVEMAN_03) {
						
						ScoreHandler.ComputeScore(CAVEMAN_03_SCORE, false, Vector3.zero);
						LATEST_ENEMY_SCORE = CAVEMAN_03_SCORE;
						
					} else if(type == PTERO_01) {
						
						ScoreHandler.ComputeScore(PTERO_01_SCORE, false, Vector3.zero);
						LATEST_ENEMY_SCORE = PTERO_01_SCORE;
						
					} else if (type == PTERO_02) {
						
						ScoreHandler.ComputeScore(PTERO_02_SCORE, false, Vector3.zero);
						LATEST_ENEMY_SCORE = PTERO_02_SCORE;
						
					} else if (type == PTERO_03) {
						
						ScoreHandler.ComputeScore(PTERO_03_SCORE, false, Vector3.zero);
						LATEST_ENEMY_SCORE = PTERO_03_SCORE;
						
					} else if (type == TRICE_01_BIG) {
						
						ScoreHandler.ComputeScore(TRICE_01_BIG_SCORE, false, Vector3.zero);
						LATEST_ENEMY_SCORE = TRICE_01_BIG_SCORE;
						
					} else if (type == TRICE_02_BABY) {
						
						ScoreHandler.ComputeScore(TRICE_02_BABY_SCORE, false, Vector3.zero);
						LATEST_ENEMY_SCORE = TRICE_02_BABY_SCORE;
						
					} else if (type == TREX_01_BIG) {
						
						ScoreHandler.ComputeScore(TREX_01_BIG_SCORE, false, Vector3.zero);
						LATEST_ENEMY_SCORE = TREX_01_BIG_SCORE;
						
					} else if (type == TREX_02_MID) {
						
						ScoreHandler.ComputeScore(TREX_02_MID_SCORE, false, Vector3.zero);
						LATEST_ENEMY_SCORE = TREX_02_MID_SCORE;
						
					} else if (type == TREX_03_BABY) {
						
						ScoreHandler.ComputeScore(TREX_03_BABY_SCORE, false, Vector3.zero);
						LATEST_ENEMY_SCORE = TREX_03_BABY_SCORE;
						
					} // END IF
					
					LoopHandler.needEnemyScoreText = true;
					
					tmpVec.x = objectTransform.position.x;
					
					if(type == PTERO_01 || type == PTERO_02 || type == PTERO_03 || type == TREX_03_BABY) {
						
						tmpVec.y = objectTransform.position.y + .5f;
						
					} else if(type == TRICE_01_BIG || type == TRICE_02_BABY) {

						tmpVec.y = objectTransform.position.y + 1.25f;

					} else {
						
						tmpVec.y = objectTransform.position.y + 1.5f;
						
					} // END IF
					
					tmpVec.z = objectTransform.position.z;
					
					if(type == CAVEMAN_01 || type == CAVEMAN_02 || type == CAVEMAN_03) {
						
						killFXTransform = (Transform)Instantiate(killCavemanFXPrefab, tmpVec, killCavemanFXPrefab.rotation);
						
					} else {
						
						killFXTransform = (Transform)Instantiate(killDinosaurFXPrefab, tmpVec, killDinosaurFXPrefab.rotation);
						
					} // END IF

					killFXTransform.parent = objectTransform.parent;

					Destroy(killFXTransform.gameObject, 3);
				
					// The smash sound plays for every armoured-contact kill.
					AudioManager.PlaySoundFX(AudioManager.ENEMY_SMASH);
					
				} // END IF
				
			} // END IF
			
		} // END IF
		
	} // END IF
	
	#endregion
	
} // END CLASS

/*
 * Drives one pooled enemy projectile (axe, rolling stone, round rock or fireball) from launch to
 * removal. InitElement must run first: it resets the state to BORN, places the object according to
 * its type and zeroes the child's scale. Update then moves it through three states each frame. In
 * BORN the projectile grows in, or a round rock waits on its carrier. In LIVE it moves in a way
 * that depends on its type. In DEAD it shrinks and drifts until FreeElement deactivates it.
 * OnTriggerEnter and the player's death push it into DEAD or, for a round rock, into the FALL
 * sub-state.
 */
using UnityEngine;

[System.Serializable]
public class EnemyShootHandler : MonoBehaviour
{
	// *************************************************************************************************
	// Stages
	// *************************************************************************************************
	[System.NonSerialized]
	static int NONE = -1;
	/// <summary>
	/// State codes kept in state. FALL is used only as a value of subState.
	/// </summary>
	[System.NonSerialized]
	static int LIVE = 1;
	[System.NonSerialized]
	static int DEAD = 2;
	[System.NonSerialized]
	static int FALL = 7;
	
	[System.NonSerialized]
	static int BORN = 0;
	 
	/// <summary>
	/// A new instance starts in BORN, and InitElement sets BORN again each time the object is
	/// reused.
	/// </summary>
	public int state = BORN;
	/// <summary>
	/// NONE or FALL. Only a round rock reads it, and FALL stops its floor clamp so it keeps
	/// sinking.
	/// </summary>
	public int subState = NONE;
	/// <summary>
	/// Expected to hold one of the TYPE_ constants; any other value gets no movement branch in
	/// InitElement or Update.
	/// </summary>
	public int type;
	public bool isVisible;
	
	// *************************************************************************************************
	// Enemy type constants
	// *************************************************************************************************
	[System.NonSerialized]
	public static int TYPE_AXE = 3; 
	[System.NonSerialized]
	public static int TYPE_ROLLING_STONE = 4;
	[System.NonSerialized]
	public static int TYPE_ROUND_ROCK = 5;
	[System.NonSerialized]
	public static int TYPE_FIREBALL = 6;
	
	// *************************************************************************************************
	// Specific enemy speeds
	// *************************************************************************************************
	[System.NonSerialized]
	static float AXE_SPEED = 20f; 
	[System.NonSerialized]
	static float ROLLING_STONE_SPEED = 20f;
	[System.NonSerialized]
	static float ROUND_ROCK_SPEED = 2f;
	[System.NonSerialized]
	static float FIREBALL_SPEED = 13f;
	
	[System.NonSerialized]
	static float BASE_SCALE_SPEED = 20f;
	[System.NonSerialized]
	static float BASE_SCALE_SPEED_2 = 5f;
	
	[System.NonSerialized]
	static float ROTATE_SPEED = 300f;
	
	[System.NonSerialized]
	static float ROTATE_SPEED_2 = 50f;
	
	[System.NonSerialized]
	static float SHOOT_TTL = 2f;
	
	
	[System.NonSerialized]
	public static float SHOOT_X_FROM_ALIEN_01  = -0.4f;
	[System.NonSerialized]
	public static float SHOOT_Y_FROM_ALIEN_01  = 1.4f;
	[System.NonSerialized]
	public static float SHOOT_Z_FROM_ALIEN_01  = -1f;

	[System.NonSerialized]
	public static float SHOOT_X_FROM_ALIEN_02  = -0.4f;
	[System.NonSerialized]
	public static float SHOOT_Y_FROM_ALIEN_02  = 1.4f;
	[System.NonSerialized]
	public static float SHOOT_Z_FROM_ALIEN_02  = -1f;
	
	
	/// <summary>
	/// Final uniform child scale that ends BORN: 0.5 for a fireball and 1.5 otherwise.
	/// </summary>
	float scaleToReach;
	/// <summary>
	/// Seconds since InitElement. Once it reaches SHOOT_TTL, every type except the round rock is
	/// forced to DEAD.
	/// </summary>
	float shootTimer;
	
	float speed;
	/// <summary>
	/// Multiplier on a round rock's fall speed. InitElement resets it to 1 and LIVE adds deltaTime
	/// each frame, so the drop speeds up over time.
	/// </summary>
	float acceleration = 1f;
	
	/// <summary>
	/// Unit direction taken from the transform at launch. Axe and rolling stone use -forward,
	/// fireball uses -up, and the round rock never sets it.
	/// </summary>
	Vector3 dirVec; 
	
	/// <summary>
	/// False while the projectile is in use. InitElement clears it and FreeElement sets it.
	/// </summary>
	public bool isFree = true;
	
	/// <summary>
	/// Shared scratch vector. Each step overwrites the components it needs before assigning it, so
	/// no step can rely on values left from an earlier step.
	/// </summary>
	Vector3 tmpVec = Vector3.zero;
	
	
	/// <summary>
	/// Pointer to objectTransform. It's Used to speed up and reduce <c>gameObject</c> calls.
	/// </summary>
	public Transform  	objectTransform;
	Renderer  			objectRenderer;
	public Transform 	childTransform;
	
	/// <summary>
	/// ROUND ROCK only. Pointer to Pterodactyl <c>parentTransform</c>.
	/// </summary>
	public Transform  	parentTransform;

	
	public Renderer  flameGORenderer;


	/// <summary>
	/// Reactivates the object at world position (x, y, z) and sets it up by type. For every type
	/// except the round rock, childTransform must be set, because Update scales it with no null
	/// check.
	/// </summary>
	public void InitElement(float x, float y, float z)
	{
		isFree = false;
		
		gameObject.SetActive(true);
		
		if(!collider.enabled) 
			collider.enabled = true;
		
		// The state is reset here because a reused object may still carry DEAD or FALL from its
		// previous use.
		state = BORN;
		subState = NONE;
		
		shootTimer = 0;
		
		if(objectTransform == null) 
			objectTransform = transform;
	    if(objectRenderer == null) 
			objectRenderer =  renderer;
		
		
		if(type == TYPE_FIREBALL)
			scaleToReach = 0.5f;
		else
			scaleToReach = 1.5f;
		
		tmpVec.x = x;
		tmpVec.y = y; 
		tmpVec.z = z;
		
		objectTransform.position = tmpVec;
		
		if(childTransform != null)
		{
			// The child starts at scale 0 so that BORN can grow it to scaleToReach.
			tmpVec.x = tmpVec.y = tmpVec.z = 0;
			childTransform.localScale = tmpVec;
			childTransform.localEulerAngles = new Vector3(0.0f, 0.0f, 0.0f);
		}

		/* Based on type change initial Y */
		if(type == TYPE_AXE)
		{
			tmpVec.x = x;
			tmpVec.y = y;
			tmpVec.z = z; 
				
			 
			objectTransform.position = tmpVec;
			 
			speed =  AXE_SPEED;			
			dirVec = -objectTransform.forward; 
			
			// SOUND
			AudioManager.PlaySoundFX(AudioManager.ENEMY_SHOOT_01);
		}
		else if(type == TYPE_ROLLING_STONE)
		{
			tmpVec.x = x;
			// The rolling stone ignores the y argument and always starts at height 1, close to the
			// 1 to 1.1 range that LIVE keeps it in.
			tmpVec.y = 1.0f;
			tmpVec.z = z; 
				
			objectTransform.position = tmpVec; 
			
			speed =  ROLLING_STONE_SPEED;			
			dirVec = -objectTransform.forward; 
			
			// SOUND
			AudioManager.PlaySoundFX(AudioManager.ENEMY_SHOOT_01);
		}
		else if(type == TYPE_ROUND_ROCK)
		{
			// The rock is attached to its carrier, so it moves with the carrier while it waits in
			// BORN.
			objectTransform.parent = parentTransform;
		
			tmpVec.x = 0;
			tmpVec.y = -3.35f;
			tmpVec.z = -1.025f;
				
			objectTransform.localPosition = tmpVec; 
			
			tmpVec.x = tmpVec.y = tmpVec.z = 2.5f;
			
			objectTransform.localScale = tmpVec;
			
			speed =  ROUND_ROCK_SPEED;			
			acceleration = 1f; 
		}
		else if(type == TYPE_FIREBALL)
		{
			tmpVec.x = x;
			tmpVec.y = y;
			// The fireball starts 4 units ahead of the given z.
			tmpVec.z = z + 4f; 
				
			objectTransform.position = tmpVec;
			 
			speed =  FIREBALL_SPEED;			
			dirVec = -objectTransform.up; 
			
			// SOUND
			AudioManager.PlaySoundFX(AudioManager.ENEMY_SHOOT_02);
		}
	}
	
	
	/// <summary>
	/// Returns the object to the free state and deactivates it. DEAD calls this once the child
	/// scale reaches 0, and VisibilityHandler calls it when the object leaves view while isVisible
	/// is true.
	/// </summary>
	public void FreeElement()
	{
		isFree = true;
		isVisible = false;
		
		gameObject.SetActive(false);
	}

	public void Update()
	{
		if(LoopHandler.gameInPause) 
			return;

		float 	deltaTime = Time.deltaTime;
		// deltaTime is capped at 1/16 s, so a slow frame cannot make the object jump far.
		if(deltaTime > 0.0625f) 
			deltaTime = 0.0625f;
		
		
		/* enemyClip has some issue while playing animation while enemy is dying */
		/* To Avoid this here I set enemy just die when player is dead */
		if(PlayerHandler.state == PlayerHandler.DEAD && state != DEAD)
			state = DEAD;	
		
		
		shootTimer += deltaTime; 
		 
		// Example: at 60 fps the timer passes 2 after about 120 frames, and the shot then begins
		// its shrink-out.
		if( (shootTimer >= SHOOT_TTL) && state != DEAD && type != TYPE_ROUND_ROCK)
			state = DEAD;
		
		
		// *********************************************************************************
		/* Actions based on states */
		// *********************************************************************************
		if(state == BORN)	/* This phase is to increase scale on enemy born */
		{	
			// Growing at 20 per second, the axe and stone reach 1.5 in about 0.075 s. The fireball
			// grows at 5 per second and reaches 0.5 in 0.1 s.
			if(type == TYPE_AXE ||  type == TYPE_ROLLING_STONE || type == TYPE_FIREBALL )
			{
				// Safe instruction just to be sure not be exceeded scale
				if(type == TYPE_FIREBALL)
				{
					objectTransform.position += dirVec * speed * deltaTime;
					
					// Moves along -up and scrolls the flame texture by 1.8 per second, wrapping it
					// back by 1 when the offset passes 1.
					tmpVec.x = childTransform.localScale.x + deltaTime *  BASE_SCALE_SPEED_2;
					
					float offsetX = flameGORenderer.material.mainTextureOffset.x + deltaTime * 1.8f;
					Vector2 newOffset = flameGORenderer.material.mainTextureOffset;
					newOffset.x = offsetX;
					flameGORenderer.material.mainTextureOffset = newOffset;
					
					if(flameGORenderer.material.mainTextureOffset.x > 1f)
					{
						float wrappedOffsetX = flameGORenderer.material.mainTextureOffset.x - 1f;
						Vector2 wrappedOffset = flameGORenderer.material.mainTextureOffset;
						wrappedOffset.x = wrappedOffsetX;
						flameGORenderer.material.mainTextureOffset = wrappedOffset;
					}
						
				}
				else
				{
					// Subtracting dirVec, which is -forward, moves the shot along its transform's
					// forward axis.
					objectTransform.position -= dirVec * speed * deltaTime;
					
					tmpVec.x = childTransform.localScale.x + deltaTime *  BASE_SCALE_SPEED;
				}
						
				tmpVec.y = tmpVec.z = tmpVec.x;
					
				childTransform.localScale = tmpVec;
		
				// The scale is snapped to exactly scaleToReach, so overshooting on the last growth
				// frame does not leave it larger.
				if(tmpVec.x >= scaleToReach)
				{	
					tmpVec.x = tmpVec.y = tmpVec.z = scaleToReach;
				
					childTransform.localScale = tmpVec;
					
					state = LIVE;
				}      
			} 	
			else if(type == TYPE_ROUND_ROCK)
			{
				// The rock waits until it is within 10 units of the player along z.
				float dist = Mathf.Abs(objectTransform.position.z - PlayerHandler.objectTransform.position.z);
				
				if(dist < 10)
				{
					state = LIVE;
					// The rock is re-parented to its carrier's parent, so it stops following the
					// carrier and falls on its own.
					objectTransform.parent = objectTransform.parent.parent;
					
					AudioManager.PlaySoundFX(AudioManager.ENEMY_SHOOT_01);
				}
			}		   	
		} 		
		else if(state == LIVE)	 	/* This phase just make enemy move 	*/
		{            			// ************************************* //  
			/* Shoot move */	// ************************************* //
			if(type == TYPE_AXE)
			{
				// The axe moves only along z, using dirVec.z, and spins its child twice as fast
				// about x as about z.
				float forwardZ = objectTransform.position.z - dirVec.z * speed * deltaTime;
				Vector3 forwardPosition = objectTransform.position;
				forwardPosition.z = forwardZ;
				objectTransform.position = forwardPosition;
				
				childTransform.Rotate(2 * ROTATE_SPEED * deltaTime , 0, ROTATE_SPEED * deltaTime
				);
			}
			else if(type == TYPE_ROLLING_STONE)
			{
				// The effective speed changes at random each frame, between 5 and 20, and the
				// height jitters between 1 and 1.1, which gives a bumpy roll.
				float tempSpeed = speed - Random.Range(0.0f, 15.0f);
				
				tmpVec.x = objectTransform.position.x;
				tmpVec.y = 1 + Random.Range(0.0f, 0.1f);
				tmpVec.z = objectTransform.position.z - dirVec.z * tempSpeed * deltaTime;
	
				objectTransform.position = tmpVec;
				
				childTransform.Rotate( ROTATE_SPEED * deltaTime , 0, 0);
			}
			else if(type == TYPE_ROUND_ROCK)
			{	
				tmpVec.x = objectTransform.position.x;
				// Example: after 1 s of falling, acceleration is about 2, so y drops about 8 units
				// per second while z advances at 2 per second.
				tmpVec.y = objectTransform.position.y - deltaTime * acceleration * 4f;
				tmpVec.z = objectTransform.position.z + speed * deltaTime;
				
				objectTransform.position = tmpVec;
				
				acceleration += deltaTime;
				
				if(subState == NONE) 
				{
					// The floor clamp at 0.9 applies only while subState is NONE, so after FALL
					// the rock drops through.
					if(objectTransform.position.y <= 0.9f)
					{
							
						float floorY = 0.9f;
						Vector3 floorPosition = objectTransform.position;
						floorPosition.y = floorY;
						objectTransform.position = floorPosition;
						
					}
				}
				
				objectTransform.Rotate( ROTATE_SPEED_2 * deltaTime , 0, 0);
			}
			else if(type == TYPE_FIREBALL)
			{
					objectTransform.position += dirVec * speed * deltaTime;
					
					float offsetX = flameGORenderer.material.mainTextureOffset.x + deltaTime * 1.8f;
					Vector2 newOffset = flameGORenderer.material.mainTextureOffset;
					newOffset.x = offsetX;
					flameGORenderer.material.mainTextureOffset = newOffset;
					
					if(flameGORenderer.material.mainTextureOffset.x > 1f)
					{
						float wrappedOffsetX = flameGORenderer.material.mainTextureOffset.x - 1f;
						Vector2 wrappedOffset = flameGORenderer.material.mainTextureOffset;
						wrappedOffset.x = wrappedOffsetX;
						flameGORenderer.material.mainTextureOffset = wrappedOffset;
					}
			}
		}	// ********************************************************************** //
		else if(state == DEAD) // ********************************************************************** //
		{
			/* Type AXE, ROLLING_STONE AND FIREBALL */
			if(type == TYPE_AXE  || type == TYPE_ROLLING_STONE || type == TYPE_FIREBALL)
			{
				// The collider is disabled first, so a dying shot cannot trigger further hits.
				if(collider.enabled)
					collider.enabled = false;
				 		
				if(type != TYPE_FIREBALL)
				{
					objectTransform.position -= dirVec * speed * deltaTime;
					
					tmpVec.x = childTransform.localScale.x - deltaTime * BASE_SCALE_SPEED;
				
					tmpVec.y = tmpVec.z = tmpVec.x;
				}
				else if(type == TYPE_FIREBALL)
				{
					objectTransform.position += dirVec * speed * deltaTime;
					
					tmpVec.x = childTransform.localScale.x - deltaTime *  BASE_SCALE_SPEED_2;
				}
				
				
				tmpVec.y = tmpVec.z = tmpVec.x;
					
				childTransform.localScale = tmpVec;
		
				// The object frees itself once the child's x scale reaches 0 or below.
				if(childTransform.localScale.x <= 0)
				{
					FreeElement();
				}
			}
			/* Type ROUND_ROCK */
			else if(type == TYPE_ROUND_ROCK)
			{
				// The round rock disables its collider on the first DEAD frame and starts
				// shrinking on the next, at no less than 0.1. This branch never frees it; it keeps
				// sinking at 5 and moving back along z at 10 per second.
				if(collider.enabled) 
					collider.enabled = false;
				else if(objectTransform.localScale.x > 0)
				{
					tmpVec.x = objectTransform.localScale.x - deltaTime * BASE_SCALE_SPEED;
					
					if(tmpVec.x <= 0.1f) 
						tmpVec.x = 0.1f;
					
					tmpVec.y = tmpVec.z = tmpVec.x;
				
					objectTransform.localScale = tmpVec;
				}
				
				tmpVec.x = objectTransform.position.x;
				tmpVec.y = objectTransform.position.y - deltaTime * 5f;
				tmpVec.z = objectTransform.position.z - 10f * deltaTime;
				
				objectTransform.position = tmpVec;
			}   
		}
	}
	
	
	/// <summary>
	/// Raises the trigger enter event. If collide with <c>StageHandler.ENEMY_01</c> or <c>StageHandler.ENEMY_02</c> or <c>StageHandler.ENEMY_03</c> 
	/// or  <c>StageHandler.EXPLOSION</c>, enemyShoot is destroyed
	/// </summary>
	/// <param name='other'>
	/// If collide with <c>StageHandler.PLAYER_SHOOT</c> OR <c>StageHandler.PLAYER</c>, enemyShoot is destroyed
	/// (this second <c>if</c>is because stageElements (only if shield is enabled) can still destroy enemies when collides with them.
	/// In this situation the <c>other</c> <c>StageHandler</c> tag will be of the player).
	/// </param>
	public void OnTriggerEnter(Collider other)
	{
		// Hits are ignored once the projectile is DEAD.
		if(state != DEAD)
		{
			int layer = other.gameObject.layer;
			if(layer == StageHandler.ENEMY_01 || layer == StageHandler.ENEMY_02 ||  layer == StageHandler.ENEMY_03 || layer == StageHandler.EXPLOSION || layer == StageHandler.INVINCIBILITY_FIELD)
			{
				// For a round rock, ENEMY_03 only starts FALL. ENEMY_01 and ENEMY_02 have no
				// effect, and only an explosion or the invincibility field destroys it.
				if(type == TYPE_ROUND_ROCK)
				{
					if(layer == StageHandler.ENEMY_03)
						subState = FALL;
					else if(layer == StageHandler.EXPLOSION  || layer == StageHandler.INVINCIBILITY_FIELD)
					{
						state = DEAD;
							// SOUND
						AudioManager.PlaySoundFX(AudioManager.OBSTACLE_DESTROY);
					}
				}
				else if(type != TYPE_FIREBALL)
				{
					state = DEAD;
					// SOUND
					AudioManager.PlaySoundFX(AudioManager.OBSTACLE_DESTROY);
				}
			}
			else if(layer == StageHandler.PLAYER_SHOOT || (layer ==  StageHandler.PLAYER && (PlayerHandler.enableTRex ||  PlayerHandler.enableTriceratops || PlayerHandler.enablePtero)) )
			{
				if(type != TYPE_FIREBALL && type != TYPE_ROUND_ROCK)
				{
					state = DEAD;
					// SOUND
					AudioManager.PlaySoundFX(AudioManager.OBSTACLE_DESTROY);
				}
				else if(type == TYPE_ROUND_ROCK)
				{
					// SOUND
					AudioManager.PlaySoundFX(AudioManager.BOX_METAL_HIT);
				}
				else if(type == TYPE_FIREBALL)
				{
					// A fireball is destroyed only by an object tagged WPN_EXPLOSION. Other player
					// shots and the player pass through it.
					if(other.CompareTag(StageHandler.WPN_EXPLOSION))
						state = DEAD;
				}
			}
		}
	}
}

/*
 * Controls one reusable stage obstacle: a hut, firecamp, rock, plant or crystal, chosen by type.
 * Start caches the transform and frees the element at once, so it stays inactive until InitElement
 * places it as BORN; Update then moves it to LIVE on the next unpaused frame. While LIVE, trigger
 * contacts decide destruction by layer and type, spawning a three-second effect, playing a sound
 * and sometimes asking generatorScript for a bonus. Leaving the screen after being seen frees it
 * again.
 */
using UnityEngine;
using System;

[Serializable]
public class ElementHandler : MonoBehaviour
{
	/// <summary>
	/// Lifecycle values for state: NONE before first use, BORN right after InitElement, LIVE once
	/// Update has run, DEAD after destruction.
	/// </summary>
	[NonSerialized]
	public static int NONE = -1;

	[NonSerialized]
	public static int BORN = 0;
	
	[NonSerialized]
	public static int LIVE = 1;

	[NonSerialized]
	public static int DEAD = 2;

	[NonSerialized]
	public static int TYPE_HUT = 0;

	[NonSerialized]
	public static int TYPE_FIRECAMP = 1;

	[NonSerialized]
	public static int TYPE_ROCKSMALL = 2;

	[NonSerialized]
	public static int TYPE_ROCKLARGE = 3;
	
	[NonSerialized]
	public static int TYPE_PLANT = 4;

	[NonSerialized]
	public static int TYPE_CRYSTALS_01 = 5;

	[NonSerialized]
	public static int TYPE_CRYSTALS_02 = 6;

	[NonSerialized]
	public static float BASE_SPEED = 5.0f;
	
	/// <summary>
	/// Cleared by InitElement and set again by FreeElement; shows whether this instance is
	/// available for reuse.
	/// </summary>
	public bool isFree = true;

	public int type = NONE;
	public int state = NONE;
	public int subState = NONE;
	
	public float currentSpeed;

	/// <summary>
	/// Set on the first OnBecameVisible and cleared by FreeElement, so going off screen frees an
	/// element only after it was seen.
	/// </summary>
	public bool isVisible;

	private int rotState = NONE;
	private float yRotAcc = 0.0f;
	private Vector3 rotVec = new Vector3(0.0f,180.0f,0.0f);


	
	private float acceleration = 1.0f;
	
	private float baseValue = 0.0f;
	
	private MeshRenderer objectRenderer;
	private Transform objectTransform;
	private Transform objectParent;
	
	public Transform shadowTransform;
	
	public ElementsGenerator generatorScript;
	
	public Transform destroy01FXPrefab;
	
	// Use this for initialization
	public virtual void LoadInGameAssets ()
	{	
		
	}
	
	// Unload the element's assets 
	public virtual void UnloadInGameAssets ()
	{	

	}

	// Set the Element as free and deactivate it
	public virtual void FreeElement()
	{
		isFree = true;
		isVisible = false;
		
		// Desativa o som
		if(audio != null)
		{
			audio.Stop();
			audio.clip = null;
		}
		
		gameObject.SetActive(false);
		
		//Desativa o shadow
		if(shadowTransform && shadowTransform.gameObject.activeSelf)
			shadowTransform.gameObject.SetActive(false);
	}

	/// <summary>
	/// Needs Start to have run first, since objectTransform is cached there.
	/// </summary>
	public virtual void InitElement (Vector3 pos)
	{		
		isFree = false;
		
		state = BORN;
		subState = NONE;
		
		objectTransform.position = pos;

		rotVec.x = rotVec.z = 0;
		
		if(PlayerHandler.currentDir == PlayerHandler.DIR_UP)
			rotVec.y = 0;
		
		if(type == TYPE_HUT || type == TYPE_PLANT || type == TYPE_CRYSTALS_01 || type == TYPE_CRYSTALS_02)
		{
			// Random.Range with ints excludes the upper bound, so a hut or crystal yaw falls in
			// 160 to 179 and a plant yaw in 135 to 224; firecamps and rocks keep their rotation.
			if(type != TYPE_PLANT)
				objectTransform.localEulerAngles = new Vector3(0, 180 + UnityEngine.Random.Range(-20,20), 0);
			else
				objectTransform.localEulerAngles = new Vector3(0, 180 + UnityEngine.Random.Range(-45,45), 0);
		}
			
		gameObject.SetActive(true);
		
		//Ativa o shadow
		if(shadowTransform && !shadowTransform.gameObject.activeSelf)
			shadowTransform.gameObject.SetActive(true);
	}
	
	#region MONOBEHAVIOUR
	
	public virtual void Start ()
	{
		objectRenderer = ((MeshRenderer)renderer);
		
		objectTransform = transform;
		
		LoadInGameAssets();
		// Freeing right after loading leaves every new instance inactive until InitElement spawns
		// it.
		FreeElement();
	}
	
	// Update is called once per frame
	public virtual void Update ()
	{	
		///////////////   VERIFICA AS FUNÇÕES VITAIS   ////////////////////////////////
	
		if(LoopHandler.gameInPause)
		{
			// Pausing also mutes the source; mute then marks sounds this code paused, so the
			// resume branch below restarts only those.
			if(audio != null && audio.clip != null && audio.isPlaying)
			{
				audio.Pause();
				audio.mute = true;
			}
		}
		else
		{
			//Resume a song if it's needed
			if(audio != null && audio.clip != null && !audio.isPlaying && audio.mute)
			{
				audio.Play();
				audio.mute = false;
			}
				
			//////////////////////////////////////////
			//////////////////////////////////////////
			///   STATE			///////////////////////////////////
			//////////////////////////////////////////
			//////////////////////////////////////////
			
			if(state == BORN)
				state = LIVE;
		}
	}

	public virtual void OnBecameVisible()
	{	
		if(!isVisible)
			isVisible = true;
	}
	
	/// <summary>
	/// Only frees an element that was seen; this guard keeps one that was never visible active.
	/// </summary>
	public virtual void OnBecameInvisible()
	{
		if(isVisible)
			FreeElement();
	}
	
	public virtual void OnDestroy ()
	{
		UnloadInGameAssets();
	}
	
	public virtual void OnTriggerEnter(Collider other)
	{	
		if(state == LIVE)
		{
			int otherLayer = other.gameObject.layer;
			
			Vector3 tempPos = Vector3.zero;
			
			 Transform tempFXTrans;
			
			if(otherLayer == StageHandler.PLAYER)
			{			
				if(type == TYPE_HUT || type == TYPE_FIRECAMP || type == TYPE_ROCKSMALL 
				|| type == TYPE_ROCKLARGE || type == TYPE_PLANT || type == TYPE_CRYSTALS_01 || type == TYPE_CRYSTALS_02)
				{					
					// Plain player contact destroys nothing; one of the three dinosaur powers must
					// be enabled, and this path generates no bonus.
					if(PlayerHandler.enableTRex || PlayerHandler.enableTriceratops || PlayerHandler.enablePtero)
					{
						state = DEAD;
						gameObject.SetActive(false);
						
						tempPos = objectTransform.position;
						
						// Crystal effects spawn 1.5 units above the element's position, other
						// types 1 unit.
						if(type == TYPE_CRYSTALS_01 || type == TYPE_CRYSTALS_02)
							tempPos.y += 1.5f;
						else
							tempPos.y += 1.0f;
						
                        tempFXTrans = (Transform)Instantiate(destroy01FXPrefab, tempPos, destroy01FXPrefab.rotation);

                        // The effect goes under the element's parent, not the element, which was
                        // just deactivated and would hide it.
                        tempFXTrans.parent = objectTransform.parent;
						
						Destroy(tempFXTrans.gameObject,3.0f);
						
						AudioManager.PlaySoundFX(AudioManager.OBSTACLE_DESTROY);
					}
				}
			}
			else
			if(otherLayer == StageHandler.INVINCIBILITY_FIELD || otherLayer == StageHandler.EXPLOSION 
			|| otherLayer == StageHandler.ENEMY_01)
			{	
				if(type == TYPE_HUT || type == TYPE_FIRECAMP || type == TYPE_ROCKSMALL 
				|| type == TYPE_ROCKLARGE || type == TYPE_PLANT || type == TYPE_CRYSTALS_01 || type == TYPE_CRYSTALS_02)
				{					
					state = DEAD;
					gameObject.SetActive(false);
					
					// Firecamps and rocks give no bonus; the other types pass their type and
					// position to the generator.
					if(type == TYPE_HUT || type == TYPE_PLANT || type == TYPE_CRYSTALS_01 || type == TYPE_CRYSTALS_02)
						generatorScript.GenerateRandomBonus(type, objectTransform.position);
					
					tempPos = objectTransform.position;
						
					if(type == TYPE_CRYSTALS_01 || type == TYPE_CRYSTALS_02)
						tempPos.y += 1.5f;
					else
						tempPos.y += 1.0f;
						
					tempFXTrans = (Transform)Instantiate(destroy01FXPrefab, tempPos, destroy01FXPrefab.rotation);

                    tempFXTrans.parent = objectTransform.parent;
					
					Destroy(tempFXTrans.gameObject,3.0f);
				
					AudioManager.PlaySoundFX(AudioManager.OBSTACLE_DESTROY);

				}
			}	
			else			
			if(otherLayer == StageHandler.PLAYER_SHOOT)
			{
				// Shots break huts, plants and crystals with a wood-shatter sound, each one
				// dropping a bonus.
				if(type == TYPE_HUT || type == TYPE_PLANT || type == TYPE_CRYSTALS_01 || type == TYPE_CRYSTALS_02)
				{
					state = DEAD;
					gameObject.SetActive(false);
					
					generatorScript.GenerateRandomBonus(type, objectTransform.position);
					
					tempPos = objectTransform.position;
						
					if(type == TYPE_CRYSTALS_01 || type == TYPE_CRYSTALS_02)
						tempPos.y += 1.5f;
					else
						tempPos.y += 1.0f;
						
					tempFXTrans = (Transform)Instantiate(destroy01FXPrefab, tempPos, destroy01FXPrefab.rotation);

                    tempFXTrans.parent = objectTransform.parent;
					
					Destroy(tempFXTrans.gameObject,3.0f);
					
					AudioManager.PlaySoundFX(AudioManager.BOX_WOOD_SHATTER);
				}
				else
				if(type == TYPE_FIRECAMP || type == TYPE_ROCKSMALL 
				|| type == TYPE_ROCKLARGE)
				{					
					// A shot never destroys these; a large rock always plays the metal hit, small
					// rocks and firecamps only when the shot is tagged torch or stone.
					if(type == TYPE_ROCKLARGE || ( other.CompareTag(StageHandler.WPN_TORCH) || other.CompareTag(StageHandler.WPN_STONE)) )
						AudioManager.PlaySoundFX(AudioManager.BOX_METAL_HIT);          

				}
			}		
		}
	}
	#endregion
}

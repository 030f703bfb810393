/*
 * Spawns enemies, obstacles, power-ups and coin runs ahead of a moving generation point along
 * three lanes. It reuses fixed pools of prefab clones rather than creating objects during play.
 * SetGenPoint supplies the point and Init builds the pools. Each frame, Update goes through the
 * kinds in turn: it waits until the point has moved far enough along the travel axis from that
 * kind's last spawn, rolls weighted chances from LevelsConfigurator, picks a lane slot, rejects
 * the slot if a physics capsule overlaps listed layers, and activates the first free pooled
 * handler there. GenerateRandomBonus drops one random bonus at a given position, and Clear stops
 * generation and resets the shared static and per-instance state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Boo.Lang;
using UnityScript.Lang;

[System.Serializable]
public class ElementsGenerator : MonoBehaviour
{
	/// <summary>
	/// Lane identifiers. RIGHT_LANE is 1 and MIDDLE_LANE is 2, so the numbering does not follow
	/// left-to-right order; NO_LANE (−1) lies outside the range of real lanes.
	/// </summary>
	[System.NonSerialized]
	public static int LEFT_LANE = 0;
	/// <summary>
	/// Element type codes stored in lastGeneratedElementType. COIN_TYPE is 0, the same value
	/// lastGeneratedElementType starts with and that Clear resets it to. A fresh generator
	/// therefore counts as if a coin was placed last, which lets the first coin run skip the
	/// element-spacing test.
	/// </summary>
	[System.NonSerialized]
	public static int COIN_TYPE = 0;
	/// <summary>
	/// Base distances in world units along the travel axis. Update scales the star and magnet
	/// values by upgrade level. Coin runs start DEFAULT_COINS_GEN_DIST after the previous run ended
	/// and stop once a run spans DEFAULT_COINS_GEN_LENGHT. The axe uses DEFAULT_GUNS_GEN_DIST
	/// unchanged.
	/// </summary>
	[System.NonSerialized]
	public static float DEFAULT_COINS_GEN_DIST = 125f;
	[System.NonSerialized]
	public static float DEFAULT_STARS_GEN_DIST = 250f;
	[System.NonSerialized]
	public static float DEFAULT_MAGNETS_GEN_DIST = 175f;
	[System.NonSerialized]
	public static float DEFAULT_GUNS_GEN_DIST = 200f;
	[System.NonSerialized]
	public static float DEFAULT_COINS_GEN_LENGHT = 100f;
	/// <summary>
	/// Minimum gap along the travel axis between the most recent spawn of any kind and the
	/// generation point. The next enemy, obstacle, star, magnet or axe needs this gap, and a coin
	/// needs it unless it follows a coin or an enemy.
	/// </summary>
	[System.NonSerialized]
	public static float DEFAULT_DIST_BTW_ELEMENTS = 4f;
	/// <summary>
	/// Spacing between consecutive coins of a run. Despite the name it changes at runtime and is
	/// static, so every instance shares it. Update sets it to 1 inside a wave and to 4 otherwise,
	/// and every reset path restores 4.
	/// </summary>
	[System.NonSerialized]
	public static float DEFAULT_DIST_BTW_COINS = 4f;
	/// <summary>
	/// Sentinel for "nothing generated yet", placed 1000 units up. Distance checks copy the stored
	/// point's own y into the comparison point, so height never adds to them. While an anchor still
	/// holds the sentinel, its distance equals the absolute x or z of the generation point.
	/// </summary>
	[System.NonSerialized]
	public static Vector3 DEFAULT_POINT = new Vector3(0f, 1000f, 0f);
	[System.NonSerialized]
	public static int NO_LANE = -1;
	[System.NonSerialized]
	public static int RIGHT_LANE = 1;
	[System.NonSerialized]
	public static int MIDDLE_LANE = 2;
	[System.NonSerialized]
	public static int STAR_TYPE = 1;
	[System.NonSerialized]
	public static int MAGNET_TYPE = 2;
	[System.NonSerialized]
	public static int WPN_AXE_TYPE = 3;
	[System.NonSerialized]
	public static int ENEMY_TYPE = 4;
	[System.NonSerialized]
	public static int OBSTACLE_TYPE = 5;
	/// <summary>
	/// Coin-run shapes. CENTER, LEFT and RIGHT put coins on a lane point. CENTER_LX and CENTER_RX
	/// offset the center point by half of LANE_HALF_WIDTH, with opposite signs. The three WAVE
	/// modes lay an arc that rises and falls with a sine over one lane. Random.Range(0, 8) in the
	/// reset paths can pick any of the eight values 0–7.
	/// </summary>
	[System.NonSerialized]
	public static int COINS_MODE_LEFT = 1;
	[System.NonSerialized]
	public static int COINS_MODE_RIGHT = 2;
	[System.NonSerialized]
	public static int COINS_MODE_WAVE_CT = 3;
	[System.NonSerialized]
	public static int COINS_MODE_WAVE_LX = 4;
	[System.NonSerialized]
	public static int COINS_MODE_WAVE_RX = 5;
	[System.NonSerialized]
	public static int COINS_MODE_CENTER_LX = 6;
	[System.NonSerialized]
	public static int COINS_MODE_CENTER_RX = 7;
	[System.NonSerialized]
	public static int COINS_MODE_CENTER = 0;
	/// <summary>
	/// Static, so shared by every instance and writable from elsewhere. While it is false, Update
	/// places nothing and keeps resetting the coin-run state; Init sets it true and Clear sets it
	/// false.
	/// </summary>
	[System.NonSerialized]
	public static bool generationEnabled = true;
	/// <summary>
	/// Vertical offset added to the prefab height of every spawn, and the drop height
	/// GenerateRandomBonus uses in place of its caller's y. Clear returns it to 0.
	/// </summary>
	[System.NonSerialized]
	public static float currentYGenPos = 0f;

	/// <summary>
	/// Position of the most recent spawn of any kind. Each stage measures it against the generation
	/// point to keep DEFAULT_DIST_BTW_ELEMENTS between neighbours. A stage whose type or chance
	/// roll gives nothing copies it into its own anchor, so that kind waits its full threshold
	/// again, measured from this element.
	/// </summary>
	private Vector3 lastGeneratedElementPos = DEFAULT_POINT;
	/// <summary>
	/// Kind of the most recent spawn. The coin stage reads it to let a coin follow a coin or an
	/// enemy without the spacing test.
	/// </summary>
	private int lastGeneratedElementType = 0;
	/// <summary>
	/// Per-kind anchors. The gap between each anchor and the generation point along the travel axis
	/// decides when that kind may spawn again. Every anchor starts at DEFAULT_POINT and Clear
	/// returns it there.
	/// </summary>
	private Vector3 lastEnemyPos = DEFAULT_POINT;
	private Vector3 lastObstaclePos = DEFAULT_POINT;
	private Vector3 lastObstacleDynPos = DEFAULT_POINT;
	/// <summary>
	/// Marks that the next coin is the first of a wave. While it is set, that coin's overlap
	/// capsule is stretched over the stretch the arc will cover and the spacing stays 4. It is
	/// cleared after every coin attempt.
	/// </summary>
	private bool waveModeStarted = false;
	/// <summary>
	/// False between runs. The first coin pass of a run anchors firstCoinPos and lastCoinPos at the
	/// generation point and sets it.
	/// </summary>
	private bool startCoinsGen = false;
	/// <summary>
	/// Keeps the per-frame coin while loop running; each path out of the loop clears it, and every
	/// reset sets it true again.
	/// </summary>
	private bool coinsGenContinous = true;
	private int coinsGenMode = COINS_MODE_CENTER;
	/// <summary>
	/// Coins laid in the current shape. Once it passes 5, a lane shape is re-rolled and the count
	/// restarts at 0.
	/// </summary>
	private int coinsGenCount = 0;
	/// <summary>
	/// Start of the current coin run. Its 3D distance to lastCoinPos is the run length compared
	/// with DEFAULT_COINS_GEN_LENGHT.
	/// </summary>
	private Vector3 firstCoinPos = DEFAULT_POINT;
	private Vector3 lastCoinPos = DEFAULT_POINT;
	private Vector3 lastStarPos = DEFAULT_POINT;
	private Vector3 lastMagnetPos = DEFAULT_POINT;
	private Vector3 lastAxePos = DEFAULT_POINT;
	/// <summary>
	/// Where the previous coin run ended. The next run waits until the generation point is
	/// DEFAULT_COINS_GEN_DIST past it along the travel axis.
	/// </summary>
	private Vector3 lastCoinsGenerationPos = DEFAULT_POINT;
	/// <summary>
	/// Phase of the current wave in radians. It grows by 0.1π per wave coin and is capped at π,
	/// where sin is back to 0.
	/// </summary>
	private float sinAcc = 0;
	private float coinTimer = 0;
	/// <summary>
	/// Seconds since each random drop was last granted by GenerateRandomBonus. Update advances
	/// every timer by the clamped frame time, and a grant resets only its own timer.
	/// </summary>
	private float girlTimer = 0f;
	private float wpnAxeTimer = 0f;
	private float wpnBoomerangTimer = 0f;
	private float wpnSpearTimer = 0f;
	private float wpnTorchTimer = 0f;
	private float wpnStoneTimer = 0f;
	/// <summary>
	/// Moving point where new elements appear. SetGenPoint sets it and Clear nulls it. While it is
	/// null, Update returns before doing any work.
	/// </summary>
	private Transform genPointTransform;
	private Transform objectTransform;
	private Transform camTransform;
	/// <summary>
	/// Fixed-size pools filled by Init. A handler is reused whenever its isFree is true, so each
	/// array's length caps how many of that kind can be live at once.
	/// </summary>
	private EnemyHandler[] caveman01List;
	private EnemyHandler[] caveman02List;
	private EnemyHandler[] caveman03List;
	private EnemyHandler[] ptero01List;
	private EnemyHandler[] ptero02List;
	private EnemyHandler[] ptero03List;
	private EnemyHandler[] trice01List;
	private EnemyHandler[] trice02List;
	private EnemyHandler[] trex01List;
	private EnemyHandler[] trex02List;
	private EnemyHandler[] trex03List;
	private ElementHandler[] hutList;
	private ElementHandler[] campFireList;
	private ElementHandler[] smallRockList;
	private ElementHandler[] largeRockList;
	private ElementHandler[] plantList;
	private ElementHandler[] crystals01List;
	private ElementHandler[] crystals02List;
	private BonusHandler[] bonusCoin01List;
	private BonusHandler[] bonusCoin02List;
	private BonusHandler[] bonusCoin03List;
	private BonusHandler[] bonusCoin04List;
	private BonusHandler[] bonusCoin05List;
	private BonusHandler[] bonusStarList;
	private BonusHandler[] bonusMagnetList;
	private BonusHandler[] bonusGirlList;
	private BonusHandler[] bonusGunList;
	private BonusHandler[] bonusMachineGunList;
	private BonusHandler[] bonusPlasmaGunList;
	private BonusHandler[] bonusBazookaList;
	private BonusHandler[] bonusFlameThrowerList;
	/// <summary>
	/// Inspector-assigned prefabs. Init clones each one at the prefab's own stored position and
	/// rotation. Update and GenerateRandomBonus read the prefab y as the base height for spawns, so
	/// that y must be the resting height of the element.
	/// </summary>
	public Transform caveman01Prefab;
	public Transform caveman02Prefab;
	public Transform caveman03Prefab;
	public Transform ptero01Prefab;
	public Transform ptero02Prefab;
	public Transform ptero03Prefab;
	public Transform trice01Prefab;
	public Transform trice02Prefab;
	public Transform trex01Prefab;
	public Transform trex02Prefab;
	public Transform trex03Prefab;
	public Transform hutPrefab;
	public Transform campFirePrefab;
	public Transform smallRockPrefab;
	public Transform largeRockPrefab;
	public Transform plantPrefab;
	public Transform crystals01Prefab;
	public Transform crystals02Prefab;
	public Transform bonusCoin01Prefab;
	public Transform bonusCoin02Prefab;
	public Transform bonusCoin03Prefab;
	public Transform bonusCoin04Prefab;
	public Transform bonusCoin05Prefab;
	public Transform bonusStarPrefab;
	public Transform bonusMagnetPrefab;
	public Transform bonusGirl01Prefab;
	public Transform bonusGirl02Prefab;
	public Transform bonusGirl03Prefab;
	public Transform bonusGunPrefab;
	public Transform bonusMachineGunPrefab;
	public Transform bonusPlasmaGunPrefab;
	public Transform bonusBazookaPrefab;
	public Transform bonusFlameThrowerPrefab;


	/// <summary>
	/// Caches this object's transform as the parent for all pooled clones. Camera.main looks up an
	/// enabled camera tagged MainCamera, so one must exist when Awake runs.
	/// </summary>
	public virtual void  Awake()
	{
		objectTransform = transform;
		camTransform = Camera.main.transform;
	}
	
	public virtual void  WarmUp()
	{
	}
	
	/// <summary>
	/// Supplies the transform whose position drives every distance check. Update does nothing until
	/// it is set, and Clear removes it again.
	/// </summary>
	public virtual void  SetGenPoint( Transform  gpTransform  )
	{
		genPointTransform = gpTransform;
	}

	/// <summary>
	/// Re-enables the component and the shared generation flag, then allocates and fills every
	/// pool. Clones are parented under this object, and the handler is found with
	/// GetComponentInChildren, so each prefab must carry its matching handler on itself or on a
	/// child. Calling Init twice builds a second set of clones, because nothing here reuses the
	/// first set.
	/// </summary>
	public virtual void Init()
	{        
		enabled = true;
		generationEnabled = true;
		// Pool sizes bound the number of simultaneous instances. For example: one star, one magnet
		// and one of each weapon at most, three girl bonuses (one per girl prefab), and thirty of
		// the lowest coin tier down to ten of the highest.
		caveman01List = new EnemyHandler[6];
		caveman02List = new EnemyHandler[6];
		caveman03List = new EnemyHandler[6];
		ptero01List = new EnemyHandler[6];
		ptero02List = new EnemyHandler[6];
		ptero03List = new EnemyHandler[6];
		trice01List = new EnemyHandler[3];
		trice02List = new EnemyHandler[9];
		trex01List = new EnemyHandler[1];
		trex02List = new EnemyHandler[3];
		trex03List = new EnemyHandler[9];
		hutList = new ElementHandler[5];
		campFireList = new ElementHandler[4];
		smallRockList = new ElementHandler[4];
		largeRockList = new ElementHandler[3];
		plantList = new ElementHandler[10];
		crystals01List = new ElementHandler[5];
		crystals02List = new ElementHandler[5];
		bonusCoin01List = new BonusHandler[30];
		bonusCoin02List = new BonusHandler[25];
		bonusCoin03List = new BonusHandler[20];
		bonusCoin04List = new BonusHandler[15];
		bonusCoin05List = new BonusHandler[10];
		bonusStarList = new BonusHandler[1];
		bonusMagnetList = new BonusHandler[1];
		bonusGirlList = new BonusHandler[3];
		bonusGunList = new BonusHandler[1];
		bonusMachineGunList = new BonusHandler[1];
		bonusPlasmaGunList = new BonusHandler[1];
		bonusBazookaList = new BonusHandler[1];
		bonusFlameThrowerList = new BonusHandler[1];
		int i = 0;
		Transform futureTransform = null;
		Transform newTransform = null;
		
		// Each pass clones the prefab, hangs the clone under this object in the hierarchy, and
		// stores its handler for reuse. The same steps repeat for every pool below.
		for (i = 0; i < caveman01List.Length; i++)
		{
			futureTransform = caveman01Prefab;
			newTransform = ((Transform)(UnityEngine.Object.Instantiate(futureTransform, futureTransform.position, futureTransform.rotation)));
			newTransform.parent = objectTransform;
			caveman01List[i] = (EnemyHandler)newTransform.GetComponentInChildren(typeof(EnemyHandler));
		}
		for (i = 0; i < caveman02List.Length; i++)
		{
			futureTransform = caveman02Prefab;
			newTransform = ((Transform)(UnityEngine.Object.Instantiate(futureTransform, futureTransform.position, futureTransform.rotation)));
			newTransform.parent = objectTransform;
			caveman02List[i] = (EnemyHandler)newTransform.GetComponentInChildren(typeof(EnemyHandler));
		}
		for (i = 0; i < caveman03List.Length; i++)
		{
			futureTransform = caveman03Prefab;
			newTransform = ((Transform)(UnityEngine.Object.Instantiate(futureTransform, futureTransform.position, futureTransform.rotation)));
			newTransform.parent = objectTransform;
			caveman03List[i] = (EnemyHandler)newTransform.GetComponentInChildren(typeof(EnemyHandler));
		}
		for (i = 0; i < ptero01List.Length; i++)
		{
			futureTransform = ptero01Prefab;
			newTransform = ((Transform)(UnityEngine.Object.Instantiate(futureTransform, futureTransform.position, futureTransform.rotation)));
			newTransform.parent = objectTransform;
			ptero01List[i] = (EnemyHandler)newTransform.GetComponentInChildren(typeof(EnemyHandler));
		}
		for (i = 0; i < ptero02List.Length; i++)
		{
			futureTransform = ptero02Prefab;
			newTransform = ((Transform)(UnityEngine.Object.Instantiate(futureTransform, futureTransform.position, futureTransform.rotation)));
			newTransform.parent = objectTransform;
			ptero02List[i] = (EnemyHandler)newTransform.GetComponentInChildren(typeof(EnemyHandler));
		}
		for (i = 0; i < ptero03List.Length; i++)
		{
			futureTransform = ptero03Prefab;
			newTransform = ((Transform)(UnityEngine.Object.Instantiate(futureTransform, futureTransform.position, futureTransform.rotation)));
			newTransform.parent = objectTransform;
			// Passing true includes inactive children, so every transform inside the clone is
			// switched on except those named PlayerDinoPose2. Those keep whatever active state the
			// prefab gave them.
			Component[] components = newTransform.GetComponentsInChildren(typeof(Transform), true);
			int componentIndex = 0;
			int componentCount = components.Length;
			for (; componentIndex < componentCount; componentIndex++)
			{
				if(!(components[componentIndex].gameObject.name == "PlayerDinoPose2"))
				{
					components[componentIndex].gameObject.SetActive(true);
				}
			}
			
			ptero03List[i] = (EnemyHandler)newTransform.GetComponentInChildren(typeof(EnemyHandler));
		}
		for (i = 0; i < trice01List.Length; i++)
		{
			futureTransform = trice01Prefab;
			newTransform = ((Transform)(UnityEngine.Object.Instantiate(futureTransform, futureTransform.position, futureTransform.rotation)));
			newTransform.parent = objectTransform;
			trice01List[i] = (EnemyHandler)newTransform.GetComponentInChildren(typeof(EnemyHandler));
		}
		for (i = 0; i < trice02List.Length; i++)
		{
			futureTransform = trice02Prefab;
			newTransform = ((Transform)(UnityEngine.Object.Instantiate(futureTransform, futureTransform.position, futureTransform.rotation)));
			newTransform.parent = objectTransform;
			trice02List[i] = (EnemyHandler)newTransform.GetComponentInChildren(typeof(EnemyHandler));
		}
		for (i = 0; i < trex01List.Length; i++)
		{
			futureTransform = trex01Prefab;
			newTransform = ((Transform)(UnityEngine.Object.Instantiate(futureTransform, futureTransform.position, futureTransform.rotation)));
			newTransform.parent = objectTransform;
			trex01List[i] = (EnemyHandler)newTransform.GetComponentInChildren(typeof(EnemyHandler));
		}
		for (i = 0; i < trex02List.Length; i++)
		{
			futureTransform = trex02Prefab;
			newTransform = ((Transform)(UnityEngine.Object.Instantiate(futureTransform, futureTransform.position, futureTransform.rotation)));
			newTransform.parent = objectTransform;
			trex02List[i] = (EnemyHandler)newTransform.GetComponentInChildren(typeof(EnemyHandler));
		}
		for (i = 0; i < trex03List.Length; i++)
		{
			futureTransform = trex03Prefab;
			newTransform = ((Transform)(UnityEngine.Object.Instantiate(futureTransform, futureTransform.position, futureTransform.rotation)));
			newTransform.parent = objectTransform;
			trex03List[i] = (EnemyHandler)newTransform.GetComponentInChildren(typeof(EnemyHandler));
		}
		for (i = 0; i < hutList.Length; i++)
		{
			newTransform = ((Transform)(UnityEngine.Object.Instantiate(hutPrefab, hutPrefab.position, hutPrefab.rotation)));
			newTransform.parent = objectTransform;
			hutList[i] = (ElementHandler)newTransform.GetComponentInChildren(typeof(ElementHandler));
			// Huts, plants and both crystal kinds get a back-reference to this generator.
			// Campfires and both rock kinds do not.
			hutList[i].generatorScript = this;
		}
		for (i = 0; i < campFireList.Length; i++)
		{
			newTransform = ((Transform)(UnityEngine.Object.Instantiate(campFirePrefab, campFirePrefab.position, campFirePrefab.rotation)));
			newTransform.parent = objectTransform;
			campFireList[i] = (ElementHandler)newTransform.GetComponentInChildren(typeof(ElementHandler));
		}
		for (i = 0; i < smallRockList.Length; i++)
		{
			newTransform = ((Transform)(UnityEngine.Object.Instantiate(smallRockPrefab, smallRockPrefab.position, smallRockPrefab.rotation)));
			newTransform.parent = objectTransform;
			smallRockList[i] = (ElementHandler)newTransform.GetComponentInChildren(typeof(ElementHandler));
		}
		for (i = 0; i < largeRockList.Length; i++)
		{
			newTransform = ((Transform)(UnityEngine.Object.Instantiate(largeRockPrefab, largeRockPrefab.position, largeRockPrefab.rotation)));
			newTransform.parent = objectTransform;
			largeRockList[i] = (ElementHandler)newTransform.GetComponentInChildren(typeof(ElementHandler));
		}
		for (i = 0; i < plantList.Length; i++)
		{
			newTransform = ((Transform)(UnityEngine.Object.Instantiate(plantPrefab, plantPrefab.position, plantPrefab.rotation)));
			newTransform.parent = objectTransform;
			plantList[i] = (ElementHandler)newTransform.GetComponentInChildren(typeof(ElementHandler));
			plantList[i].generatorScript = this;
		}
		for (i = 0; i < crystals01List.Length; i++)
		{
			newTransform = ((Transform)(UnityEngine.Object.Instantiate(crystals01Prefab, crystals01Prefab.position, crystals01Prefab.rotation)));
			newTransform.parent = objectTransform;
			crystals01List[i] = (ElementHandler)newTransform.GetComponentInChildren(typeof(ElementHandler));
			crystals01List[i].generatorScript = this;
		}
		for (i = 0; i < crystals02List.Length; i++)
		{
			newTransform = ((Transform)(UnityEngine.Object.Instantiate(crystals02Prefab, crystals02Prefab.position, crystals02Prefab.rotation)));
			newTransform.parent = objectTransform;
			crystals02List[i] = (ElementHandler)newTransform.GetComponentInChildren(typeof(ElementHandler));
			crystals02List[i].generatorScript = this;
		}
		for (i = 0; i < bonusCoin01List.Length; i++)
		{
			newTransform = ((Transform)(UnityEngine.Object.Instantiate(bonusCoin01Prefab, bonusCoin01Prefab.position, bonusCoin01Prefab.rotation)));
			newTransform.parent = objectTransform;
			bonusCoin01List[i] = (BonusHandler)newTransform.GetComponentInChildren(typeof(BonusHandler));
		}
		for (i = 0; i < bonusCoin02List.Length; i++)
		{
			newTransform = ((Transform)(UnityEngine.Object.Instantiate(bonusCoin02Prefab, bonusCoin02Prefab.position, bonusCoin02Prefab.rotation)));
			newTransform.parent = objectTransform;
			bonusCoin02List[i] = (BonusHandler)newTransform.GetComponentInChildren(typeof(BonusHandler));
		}
		for (i = 0; i < bonusCoin03List.Length; i++)
		{
			newTransform = ((Transform)(UnityEngine.Object.Instantiate(bonusCoin03Prefab, bonusCoin03Prefab.position, bonusCoin03Prefab.rotation)));
			newTransform.parent = objectTransform;
			bonusCoin03List[i] = (BonusHandler)newTransform.GetComponentInChildren(typeof(BonusHandler));
		}
		for (i = 0; i < bonusCoin04List.Length; i++)
		{
			newTransform = ((Transform)(UnityEngine.Object.Instantiate(bonusCoin04Prefab, bonusCoin04Prefab.position, bonusCoin04Prefab.rotation)));
			newTransform.parent = objectTransform;
			bonusCoin04List[i] = (BonusHandler)newTransform.GetComponentInChildren(typeof(BonusHandler));
		}
		for (i = 0; i < bonusCoin05List.Length; i++)
		{
			newTransform = ((Transform)(UnityEngine.Object.Instantiate(bonusCoin05Prefab, bonusCoin05Prefab.position, bonusCoin05Prefab.rotation)));
			newTransform.parent = objectTransform;
			bonusCoin05List[i] = (BonusHandler)newTransform.GetComponentInChildren(typeof(BonusHandler));
		}
		for (i = 0; i < bonusStarList.Length; i++)
		{
			newTransform = ((Transform)(UnityEngine.Object.Instantiate(bonusStarPrefab, bonusStarPrefab.position, bonusStarPrefab.rotation)));
			newTransform.parent = objectTransform;
			bonusStarList[i] = (BonusHandler)newTransform.GetComponentInChildren(typeof(BonusHandler));
		}
		for (i = 0; i < bonusMagnetList.Length; i++)
		{
			newTransform = ((Transform)(UnityEngine.Object.Instantiate(bonusMagnetPrefab, bonusMagnetPrefab.position, bonusMagnetPrefab.rotation)));
			newTransform.parent = objectTransform;
			bonusMagnetList[i] = (BonusHandler)newTransform.GetComponentInChildren(typeof(BonusHandler));
		}
		// The three girl slots each get their own prefab by index, so index 0, 1 or 2 in
		// GenerateRandomBonus means girl prefab 01, 02 or 03.
		for (i = 0; i < bonusGirlList.Length; i++)
		{
			if(i == 0)
			{
				futureTransform = bonusGirl01Prefab;
			} else if(i == 1)
			{
				futureTransform = bonusGirl02Prefab;
			} else if(i == 2)
			{
				futureTransform = bonusGirl03Prefab;
			}            
			newTransform = ((Transform)(UnityEngine.Object.Instantiate(futureTransform, futureTransform.position, futureTransform.rotation)));
			newTransform.parent = objectTransform;
			bonusGirlList[i] = (BonusHandler)newTransform.GetComponentInChildren(typeof(BonusHandler));
		}
		for (i = 0; i < bonusGunList.Length; i++)
		{
			newTransform = ((Transform)(UnityEngine.Object.Instantiate(bonusGunPrefab, bonusGunPrefab.position, bonusGunPrefab.rotation)));
			newTransform.parent = objectTransform;
			bonusGunList[i] = (BonusHandler)newTransform.GetComponentInChildren(typeof(BonusHandler));
		}
		for (i = 0; i < bonusMachineGunList.Length; i++)
		{
			newTransform = ((Transform)(UnityEngine.Object.Instantiate(bonusMachineGunPrefab, bonusMachineGunPrefab.position, bonusMachineGunPrefab.rotation)));
			newTransform.parent = objectTransform;
			bonusMachineGunList[i] = (BonusHandler)newTransform.GetComponentInChildren(typeof(BonusHandler));
		}
		for (i = 0; i < bonusPlasmaGunList.Length; i++)
		{
			newTransform = ((Transform)(UnityEngine.Object.Instantiate(bonusPlasmaGunPrefab, bonusPlasmaGunPrefab.position, bonusPlasmaGunPrefab.rotation)));
			newTransform.parent = objectTransform;
			bonusPlasmaGunList[i] = (BonusHandler)newTransform.GetComponentInChildren(typeof(BonusHandler));
		}
		for (i = 0; i < bonusBazookaList.Length; i++)
		{
			newTransform = ((Transform)(UnityEngine.Object.Instantiate(bonusBazookaPrefab, bonusBazookaPrefab.position, bonusBazookaPrefab.rotation)));
			newTransform.parent = objectTransform;
			bonusBazookaList[i] = (BonusHandler)newTransform.GetComponentInChildren(typeof(BonusHandler));
		}
		for (i = 0; i < bonusFlameThrowerList.Length; i++)
		{
			newTransform = ((Transform)(UnityEngine.Object.Instantiate(bonusFlameThrowerPrefab, bonusFlameThrowerPrefab.position, bonusFlameThrowerPrefab.rotation)));
			newTransform.parent = objectTransform;
			bonusFlameThrowerList[i] = (BonusHandler)newTransform.GetComponentInChildren(typeof(BonusHandler));
		}
		// Starts with a one-second hold. LevelUp disables this component, which stops Unity
		// calling Update, and re-enables it after the wait.
		StartCoroutine(LevelUp(1));
	}

	/// <summary>
	/// Disabling a MonoBehaviour stops Update but not a running coroutine, which is why this
	/// coroutine can re-enable itself after the wait. WaitForSeconds counts scaled time, so a zero
	/// timeScale makes the hold last until time runs again.
	/// </summary>
	public virtual IEnumerator LevelUp( int currentLevel  )
	{
		enabled = false;
		yield return new WaitForSeconds(1f);
		enabled = true;
	}

	/// <summary>
	/// Runs the generation stages in a fixed order: enemies, obstacles, star, magnet, axe, then
	/// coins. Each stage may move lastGeneratedElementPos, and the next stage's spacing test sees
	/// that move, so the order decides which kind wins when several are due in one frame.
	/// </summary>
	public virtual void Update()
	{
		// Generation is skipped while paused, while the shared flag is off, while the player is in
		// any sub-state, or before a generation point exists.
		if(LoopHandler.gameInPause || !generationEnabled || PlayerHandler.subState != PlayerHandler.NONE || genPointTransform == null)
		{
			// Only a sub-state or the disabled flag resets the coin run. A plain pause leaves it
			// intact, so the run resumes where it stopped. The new shape is any of the eight
			// modes, and a wave shape is flagged as just started.
			if(PlayerHandler.subState != PlayerHandler.NONE || !generationEnabled)
			{
				sinAcc = 0;
				coinsGenCount = 0;
				startCoinsGen = false;
				coinsGenContinous = true;
				coinsGenMode = UnityEngine.Random.Range(0, 8);
				if(coinsGenMode == COINS_MODE_WAVE_CT || coinsGenMode == COINS_MODE_WAVE_LX || coinsGenMode == COINS_MODE_WAVE_RX)
				{
					waveModeStarted = true;
				}
				DEFAULT_DIST_BTW_COINS = 4f;
			}
			return;
		}

		// Frame time is capped at 0.0625 s, so a long hitch adds at most that much to each drop
		// timer.
		float deltaTime = Time.deltaTime;
		if(deltaTime > 0.0625f)
		{
			deltaTime = 0.0625f;
		}

		int prob1 = 0;
		int prob2 = 0;
		int prob3 = 0;
		int prob4 = 0;
		int prob5 = 0;
		int prob6 = 0;
		int prob7 = 0;
		int elementIndex = 0;
		int prob8 = 0;
		int prob9 = 0;
		int prob10 = 0;
		int prob11 = 0;
		int typeProb = 0;
		int randomProb = 0;
		Vector3 newPos = new Vector3(0f, 0f, 0f);
		Vector3 elementRWO = new Vector3(0f, 0f, 0f);
		Vector3 elementDirection = new Vector3(0f, 0f, 0f);
		Vector3 gizmoPos = Vector3.zero;
		float elementRadius = 0f;
		int layerMask = 0;
		Transform auxPrefab = null;
		EnemyHandler auxEnemyHandler1 = null;
		EnemyHandler[] enemyList = null;
		ElementHandler auxElementHandler1 = null;
		ElementHandler[] elementList = null;
		BonusHandler auxBonusHandler1 = null;
		BonusHandler[] bonusList = null;
		float aux1 = 0f;
		float aux2 = 0f;
		bool auxBool = true;
		coinTimer += deltaTime;
		girlTimer += deltaTime;
		wpnAxeTimer += deltaTime;
		wpnBoomerangTimer += deltaTime;
		wpnSpearTimer += deltaTime;
		wpnTorchTimer += deltaTime;
		wpnStoneTimer += deltaTime;
		float lastEnemyDist = 0f;
		// Gaps are measured along the travel axis only. For up and down, the stored point is
		// compared with a copy whose z is the generation point's z, which leaves |genZ − lastZ|;
		// left and right do the same with x. Example: generation z 130 and last enemy z 100 give
		// 30. Any other direction leaves the gap at 0.
		if(PlayerHandler.currentDir == PlayerHandler.DIR_UP || PlayerHandler.currentDir == PlayerHandler.DIR_DOWN)
		{            
			lastEnemyDist = Vector3.Distance(new Vector3(lastEnemyPos.x, lastEnemyPos.y, genPointTransform.position.z), lastEnemyPos);
		} else if(PlayerHandler.currentDir == PlayerHandler.DIR_LEFT || PlayerHandler.currentDir == PlayerHandler.DIR_RIGHT)
		{        
			lastEnemyDist = Vector3.Distance(new Vector3(genPointTransform.position.x, lastEnemyPos.y, lastEnemyPos.z), lastEnemyPos);
		}
		// auxBool starts true each frame, so this first spacing check always runs. Later stages
		// refresh aux1 only while auxBool is still true; otherwise they reuse the value from an
		// earlier check.
		if(auxBool)
		{
			auxBool = false;
			if(PlayerHandler.currentDir == PlayerHandler.DIR_UP || PlayerHandler.currentDir == PlayerHandler.DIR_DOWN)
			{   
				aux1 = Vector3.Distance(new Vector3(lastGeneratedElementPos.x, lastGeneratedElementPos.y, genPointTransform.position.z), lastGeneratedElementPos);
			} else if(PlayerHandler.currentDir == PlayerHandler.DIR_LEFT || PlayerHandler.currentDir == PlayerHandler.DIR_RIGHT)
			{        
				aux1 = Vector3.Distance(new Vector3(genPointTransform.position.x, lastGeneratedElementPos.y, lastGeneratedElementPos.z), lastGeneratedElementPos);
			}
		}

		// Enemies need the configured enemy threshold, the common element spacing, and no
		// environment boss mode. Each of the ENEMY_COUNT attempts rolls its own type, so several
		// enemies can appear in one frame. The conditions are checked once, before the attempts
		// start.
		if(lastEnemyDist >= LevelsConfigurator.ENEMIES_GEN_DIST && aux1 >= DEFAULT_DIST_BTW_ELEMENTS && !StageHandler.envBossMode)
		{
			for(elementIndex = 0; elementIndex < LevelsConfigurator.ENEMY_COUNT; elementIndex++)
			{
				// Rolls 1–100 (Random.Range with int arguments excludes the upper bound) against
				// cumulative weights. Example: weights 20, 10 and 0 for the three caveman kinds
				// make 1–20 caveman01 and 21–30 caveman02, and caveman03 can never be picked. A
				// roll above the sum of all eleven weights picks nothing.
				typeProb = UnityEngine.Random.Range(1, 100 + 1);
				prob1 = LevelsConfigurator.CAVEMAN_01_PROB;
				prob2 = prob1 + LevelsConfigurator.CAVEMAN_02_PROB;
				prob3 = prob2 + LevelsConfigurator.CAVEMAN_03_PROB;
				prob4 = prob3 + LevelsConfigurator.PTERO_01_PROB;
				prob5 = prob4 + LevelsConfigurator.PTERO_02_PROB;
				prob6 = prob5 + LevelsConfigurator.PTERO_03_PROB;
				prob7 = prob6 + LevelsConfigurator.TRICE_01_BIG_PROB;
				prob8 = prob7 + LevelsConfigurator.TRICE_02_BABY_PROB;
				prob9 = prob8 + LevelsConfigurator.TREX_01_BIG_PROB;
				prob10 = prob9 + LevelsConfigurator.TREX_02_MID_PROB;
				prob11 = prob10 + LevelsConfigurator.TREX_03_BABY_PROB;
				if(typeProb > 0 && typeProb <= prob1)
				{   
					enemyList = caveman01List;
					auxPrefab = caveman01Prefab;
				} else if(typeProb > prob1 && typeProb <= prob2)
				{
					enemyList = caveman02List;
					auxPrefab = caveman02Prefab;
				} else if(typeProb > prob2 && typeProb <= prob3)
				{
					enemyList = caveman03List;
					auxPrefab = caveman03Prefab;
				} else if(typeProb > prob3 && typeProb <= prob4)
				{
					enemyList = ptero01List;
					auxPrefab = ptero01Prefab;
				} else if(typeProb > prob4 && typeProb <= prob5)
				{
					enemyList = ptero02List;
					auxPrefab = ptero02Prefab;
				} else if(typeProb > prob5 && typeProb <= prob6)
				{
					enemyList = ptero03List;
					auxPrefab = ptero03Prefab;
				} else if(typeProb > prob6 && typeProb <= prob7)
				{
					enemyList = trice01List;
					auxPrefab = trice01Prefab;
				} else if(typeProb > prob7 && typeProb <= prob8)
				{
					enemyList = trice02List;
					auxPrefab = trice02Prefab;
				} else if(typeProb > prob8 && typeProb <= prob9)
				{
					enemyList = trex01List;
					auxPrefab = trex01Prefab;
				} else if(typeProb > prob9 && typeProb <= prob10)
				{
					enemyList = trex02List;
					auxPrefab = trex02Prefab;
				} else if(typeProb > prob10 && typeProb <= prob11)
				{
					enemyList = trex03List;
					auxPrefab = trex03Prefab;
				} else
				{
					enemyList = null;
				}
				if(enemyList != null)
				{
					// Lane roll: 1–33 right lane, 34–66 left, 67–100 center. Only the up direction
					// jitters the spawn along the path, by an integer from −3 to 1.
					randomProb = UnityEngine.Random.Range(1, 100 + 1);
					if(PlayerHandler.currentDir == PlayerHandler.DIR_UP)
					{
						// elementRWO is the offset from newPos to each end of the overlap capsule.
						// Going up it is 15 for trice01/02, 14 for cavemen, 13 for trex02/03 and
						// 10 for the rest; the other directions use 14 for every kind. Its y of
						// 0.15 spreads the two ends slightly in height.
						if(Boo.Lang.Runtime.RuntimeServices.op_Equality((System.Array) enemyList, (System.Array) trice01List) || Boo.Lang.Runtime.RuntimeServices.op_Equality((System.Array) enemyList, (System.Array) trice02List))
						{   
							elementRWO = new Vector3(0f, 0.15f, 15f);
						} else if(Boo.Lang.Runtime.RuntimeServices.op_Equality((System.Array) enemyList, (System.Array) caveman01List) || Boo.Lang.Runtime.RuntimeServices.op_Equality((System.Array) enemyList, (System.Array) caveman02List) || Boo.Lang.Runtime.RuntimeServices.op_Equality((System.Array) enemyList, (System.Array) caveman03List))
						{
							elementRWO = new Vector3(0f, 0.15f, 14f);
						} else if(Boo.Lang.Runtime.RuntimeServices.op_Equality((System.Array) enemyList, (System.Array) trex02List) || Boo.Lang.Runtime.RuntimeServices.op_Equality((System.Array) enemyList, (System.Array) trex03List))
						{
							elementRWO = new Vector3(0f, 0.15f, 13f);
						} else
						{       
							elementRWO = new Vector3(0f, 0.15f, 10f);
						}
						if(randomProb <= 33)
						{
							newPos = new Vector3(PlayerHandler.rightPoint.x, auxPrefab.position.y + currentYGenPos, genPointTransform.position.z + UnityEngine.Random.Range(-3, 2));
						} else if(randomProb <= 66)
						{
							newPos = new Vector3(PlayerHandler.leftPoint.x, auxPrefab.position.y + currentYGenPos, genPointTransform.position.z + UnityEngine.Random.Range(-3, 2));
						} else if(randomProb <= 100)
						{
							newPos = new Vector3(PlayerHandler.centerPoint.x, auxPrefab.position.y + currentYGenPos, genPointTransform.position.z + UnityEngine.Random.Range(-3, 2));
						}                        
					} else if(PlayerHandler.currentDir == PlayerHandler.DIR_DOWN)
					{
						elementRWO = new Vector3(0f, 0.15f, -14f);
						if(randomProb <= 33)
						{
							newPos = new Vector3(PlayerHandler.rightPoint.x, auxPrefab.position.y + currentYGenPos, genPointTransform.position.z);
						} else if(randomProb <= 66)
						{
							newPos = new Vector3(PlayerHandler.leftPoint.x, auxPrefab.position.y + currentYGenPos, genPointTransform.position.z);
						} else if(randomProb <= 100)
						{
							newPos = new Vector3(PlayerHandler.centerPoint.x, auxPrefab.position.y + currentYGenPos, genPointTransform.position.z);
						}                        
					} else if(PlayerHandler.currentDir == PlayerHandler.DIR_LEFT)
					{
						elementRWO = new Vector3(-14f, 0.15f, 0f);
						if(randomProb <= 33)
						{
							newPos = new Vector3(genPointTransform.position.x, auxPrefab.position.y + currentYGenPos, PlayerHandler.rightPoint.z);
						} else if(randomProb <= 66)
						{
							newPos = new Vector3(genPointTransform.position.x, auxPrefab.position.y + currentYGenPos, PlayerHandler.leftPoint.z);
						} else if(randomProb <= 100)
						{
							newPos = new Vector3(genPointTransform.position.x, auxPrefab.position.y + currentYGenPos, PlayerHandler.centerPoint.z);
						}                        
					} else if(PlayerHandler.currentDir == PlayerHandler.DIR_RIGHT)
					{
						elementRWO = new Vector3(14f, 0.15f, 0f);
						if(randomProb <= 33)
						{
							newPos = new Vector3(genPointTransform.position.x, auxPrefab.position.y + currentYGenPos, PlayerHandler.rightPoint.z);
						} else if(randomProb <= 66)
						{
							newPos = new Vector3(genPointTransform.position.x, auxPrefab.position.y + currentYGenPos, PlayerHandler.leftPoint.z);
						} else if(randomProb <= 100)
						{
							newPos = new Vector3(genPointTransform.position.x, auxPrefab.position.y + currentYGenPos, PlayerHandler.centerPoint.z);
						}                        
					}
					// gizmoPos stays zero except for ptero kinds, where it cancels the vertical
					// part of elementRWO.
					gizmoPos = Vector3.zero;
					// Capsule radius per kind: cavemen 0.6, ptero 1.2, trice01 1.4, trice02 0.7,
					// trex01 1.4, trex02 0.8, trex03 0.4.
					if(Boo.Lang.Runtime.RuntimeServices.op_Equality((System.Array) enemyList, (System.Array) caveman01List) || Boo.Lang.Runtime.RuntimeServices.op_Equality((System.Array) enemyList, (System.Array) caveman02List) || Boo.Lang.Runtime.RuntimeServices.op_Equality((System.Array) enemyList, (System.Array) caveman03List))
					{   
						elementRadius = 0.6f;
					} else if(Boo.Lang.Runtime.RuntimeServices.op_Equality((System.Array) enemyList, (System.Array) ptero01List) || Boo.Lang.Runtime.RuntimeServices.op_Equality((System.Array) enemyList, (System.Array) ptero02List) || Boo.Lang.Runtime.RuntimeServices.op_Equality((System.Array) enemyList, (System.Array) ptero03List))
					{
						// For ptero kinds the test capsule is lifted to y 3.5 and made level. With
						// newPos.y 3.5, elementRWO.y 3.5 and gizmoPos.y −3.5, both ends come out
						// at 3.5 − 3.5 + 3.5 = 3.5. This height is absolute and does not include
						// currentYGenPos. For other kinds the ends sit at newPos.y ∓ 0.15.
						elementRadius = 1.2f;
						elementRWO.y = 3.5f;
						newPos.y = elementRWO.y;
						gizmoPos.y = -elementRWO.y;
					} else if(Boo.Lang.Runtime.RuntimeServices.op_Equality((System.Array) enemyList, (System.Array) trice01List))
					{
						elementRadius = 1.4f;
					} else if(Boo.Lang.Runtime.RuntimeServices.op_Equality((System.Array) enemyList, (System.Array) trice02List))
					{
						elementRadius = 0.7f;
					} else if(Boo.Lang.Runtime.RuntimeServices.op_Equality((System.Array) enemyList, (System.Array) trex01List))
					{
						elementRadius = 1.4f;
					} else if(Boo.Lang.Runtime.RuntimeServices.op_Equality((System.Array) enemyList, (System.Array) trex02List))
					{
						elementRadius = 0.8f;
					} else if(Boo.Lang.Runtime.RuntimeServices.op_Equality((System.Array) enemyList, (System.Array) trex03List))
					{   
						elementRadius = 0.4f;
					}

					// Assumed placeable until an overlap test says otherwise.
					auxBool = true;
					if(Boo.Lang.Runtime.RuntimeServices.op_Equality((System.Array) enemyList, (System.Array) ptero01List) || Boo.Lang.Runtime.RuntimeServices.op_Equality((System.Array) enemyList, (System.Array) ptero02List) || Boo.Lang.Runtime.RuntimeServices.op_Equality((System.Array) enemyList, (System.Array) ptero03List))
					{
						// Each layer index becomes its bit through 1 << (index & 31); the & 31
						// keeps the shift within Unity's 32 layers. Ptero kinds ignore the
						// AVOID_GEN layer, while ground kinds must also stay clear of it.
						layerMask = (1 << (StageHandler.ENEMY_01 & 31)) | (1 << (StageHandler.ENEMY_02 & 31));
					} else
					{
						layerMask = (1 << (StageHandler.ENEMY_01 & 31)) | (1 << (StageHandler.ENEMY_02 & 31)) | (1 << (StageHandler.AVOID_GEN & 31));
					}                    
					// If the lane slot overlaps, one off-lane slot is tried. For up and down it
					// sits half of LANE_HALF_WIDTH beyond the right or left lane point (50/50).
					// For left and right it sits that far to either side of the center point. The
					// capsule and the ptero lift are rebuilt the same way. If this slot also
					// overlaps, this attempt spawns nothing.
					if(Physics.CheckCapsule(newPos - elementRWO - gizmoPos, newPos + elementRWO + gizmoPos, elementRadius, layerMask))
					{
						randomProb = UnityEngine.Random.Range(1, 100 + 1);
						if(PlayerHandler.currentDir == PlayerHandler.DIR_UP)
						{
							if(Boo.Lang.Runtime.RuntimeServices.op_Equality((System.Array) enemyList, (System.Array) trice01List) || Boo.Lang.Runtime.RuntimeServices.op_Equality((System.Array) enemyList, (System.Array) trice02List))
							{   
								elementRWO = new Vector3(0f, 0.15f, 15f);
							} else if(Boo.Lang.Runtime.RuntimeServices.op_Equality((System.Array) enemyList, (System.Array) caveman01List) || Boo.Lang.Runtime.RuntimeServices.op_Equality((System.Array) enemyList, (System.Array) caveman02List) || Boo.Lang.Runtime.RuntimeServices.op_Equality((System.Array) enemyList, (System.Array) caveman03List))
							{ 
								elementRWO = new Vector3(0f, 0.15f, 14f);
							} else if(Boo.Lang.Runtime.RuntimeServices.op_Equality((System.Array) enemyList, (System.Array) trex02List) || Boo.Lang.Runtime.RuntimeServices.op_Equality((System.Array) enemyList, (System.Array) trex03List))
							{   
								elementRWO = new Vector3(0f, 0.15f, 13f);
							} else
							{       
								elementRWO = new Vector3(0f, 0.15f, 10f);
							}
							if(randomProb <= 50)
							{
								newPos = new Vector3(PlayerHandler.rightPoint.x + PlayerHandler.LANE_HALF_WIDTH * 0.5f, auxPrefab.position.y + currentYGenPos, genPointTransform.position.z + UnityEngine.Random.Range(-3, 2));
							} else if(randomProb <= 100)
							{
								newPos = new Vector3(PlayerHandler.leftPoint.x - PlayerHandler.LANE_HALF_WIDTH * 0.5f, auxPrefab.position.y + currentYGenPos, genPointTransform.position.z + UnityEngine.Random.Range(-3, 2));
							}
						} else if(PlayerHandler.currentDir == PlayerHandler.DIR_DOWN)
						{
							elementRWO = new Vector3(0f, 0.15f, -14f);
							if(randomProb <= 50)
							{
								newPos = new Vector3(PlayerHandler.rightPoint.x - PlayerHandler.LANE_HALF_WIDTH * 0.5f, auxPrefab.position.y + currentYGenPos, genPointTransform.position.z);
							} else if(randomProb <= 100)
							{
								newPos = new Vector3(PlayerHandler.leftPoint.x + PlayerHandler.LANE_HALF_WIDTH * 0.5f, auxPrefab.position.y + currentYGenPos, genPointTransform.position.z);
							}
						} else if(PlayerHandler.currentDir == PlayerHandler.DIR_LEFT)
						{
							elementRWO = new Vector3(-14f, 0.15f, 0f);
							if(randomProb <= 50)
							{
								newPos = new Vector3(genPointTransform.position.x, auxPrefab.position.y + currentYGenPos, PlayerHandler.centerPoint.z + PlayerHandler.LANE_HALF_WIDTH * 0.5f);
							} else if(randomProb <= 100)
							{
								newPos = new Vector3(genPointTransform.position.x, auxPrefab.position.y + currentYGenPos, PlayerHandler.centerPoint.z - PlayerHandler.LANE_HALF_WIDTH * 0.5f);
							}
						} else if(PlayerHandler.currentDir == PlayerHandler.DIR_RIGHT)
						{
							elementRWO = new Vector3(14f, 0.15f, 0f);
							if(randomProb <= 50)
							{
								newPos = new Vector3(genPointTransform.position.x, auxPrefab.position.y + currentYGenPos, PlayerHandler.centerPoint.z - PlayerHandler.LANE_HALF_WIDTH * 0.5f);
							} else if(randomProb <= 100)
							{
								newPos = new Vector3(genPointTransform.position.x, auxPrefab.position.y + currentYGenPos, PlayerHandler.centerPoint.z + PlayerHandler.LANE_HALF_WIDTH * 0.5f);
							}
						}
						if(Boo.Lang.Runtime.RuntimeServices.op_Equality((System.Array) enemyList, (System.Array) ptero01List) || Boo.Lang.Runtime.RuntimeServices.op_Equality((System.Array) enemyList, (System.Array) ptero02List) || Boo.Lang.Runtime.RuntimeServices.op_Equality((System.Array) enemyList, (System.Array) ptero03List))
						{
							elementRWO.y = 3.5f;
							newPos.y = elementRWO.y;
							gizmoPos.y = -elementRWO.y;
						}                        
						if(Physics.CheckCapsule(newPos - elementRWO - gizmoPos, newPos + elementRWO + gizmoPos, elementRadius, layerMask))
						{
							auxBool = false;
						}
					}
					// The 3.5 lift served only the overlap test. Ptero kinds spawn at their prefab
					// height plus currentYGenPos like every other kind.
					if(Boo.Lang.Runtime.RuntimeServices.op_Equality((System.Array) enemyList, (System.Array) ptero01List) || Boo.Lang.Runtime.RuntimeServices.op_Equality((System.Array) enemyList, (System.Array) ptero02List) || Boo.Lang.Runtime.RuntimeServices.op_Equality((System.Array) enemyList, (System.Array) ptero03List))
					{
						newPos.y = auxPrefab.position.y + currentYGenPos;
					}
					// The first free handler takes the spot. If every handler in the pool is busy,
					// nothing spawns, the anchors stay put, and auxBool stays true.
					if(auxBool)
					{
						foreach (EnemyHandler enemyHandler in enemyList)
						{
							auxEnemyHandler1 = enemyHandler;
							if(auxEnemyHandler1.isFree)
							{
								auxEnemyHandler1.InitElement(newPos);
								lastEnemyPos = newPos;
								auxBool = true; lastGeneratedElementType = ENEMY_TYPE;
								lastGeneratedElementPos = lastEnemyPos;
								break;
							}
						}
					}
				} else
				{
					// The type roll picked nothing, so the enemy anchor jumps to the last spawn of
					// any kind. Later frames then wait ENEMIES_GEN_DIST measured from there.
					lastEnemyPos = lastGeneratedElementPos;
				}
			}
		}

		float lastObstDist = 0f;
		if(PlayerHandler.currentDir == PlayerHandler.DIR_UP || PlayerHandler.currentDir == PlayerHandler.DIR_DOWN)
		{            
			lastObstDist = Vector3.Distance(new Vector3(lastObstaclePos.x, lastObstaclePos.y, genPointTransform.position.z), lastObstaclePos);
		} else if(PlayerHandler.currentDir == PlayerHandler.DIR_LEFT || PlayerHandler.currentDir == PlayerHandler.DIR_RIGHT)
		{        
			lastObstDist = Vector3.Distance(new Vector3(genPointTransform.position.x, lastObstaclePos.y, lastObstaclePos.z), lastObstaclePos);
		}
		if(auxBool)
		{
			auxBool = false;
			if(PlayerHandler.currentDir == PlayerHandler.DIR_UP || PlayerHandler.currentDir == PlayerHandler.DIR_DOWN)
			{   
				aux1 = Vector3.Distance(new Vector3(lastGeneratedElementPos.x, lastGeneratedElementPos.y, genPointTransform.position.z), lastGeneratedElementPos);
			} else if(PlayerHandler.currentDir == PlayerHandler.DIR_LEFT || PlayerHandler.currentDir == PlayerHandler.DIR_RIGHT)
			{        
				aux1 = Vector3.Distance(new Vector3(genPointTransform.position.x, lastGeneratedElementPos.y, lastGeneratedElementPos.z), lastGeneratedElementPos);
			}
		}
		// Obstacles need OBSTACLES_GEN_DIST since the last obstacle plus the common spacing.
		// Unlike enemies, they are not stopped by boss mode.
		if(lastObstDist >= LevelsConfigurator.OBSTACLES_GEN_DIST && aux1 >= DEFAULT_DIST_BTW_ELEMENTS)
		{
			for(elementIndex = 0; elementIndex < LevelsConfigurator.OBSTACLE_COUNT; elementIndex++)
			{
				// This roll runs 0–100. A roll of 0 fails every branch, because each needs
				// typeProb > 0, so it gives no obstacle even when the weights sum to 100.
				typeProb = UnityEngine.Random.Range(0, 100 + 1);
				prob1 = LevelsConfigurator.HUT_PROB;
				prob2 = prob1 + LevelsConfigurator.CAMPFIRE_PROB;
				prob3 = prob2 + LevelsConfigurator.SMALLROCK_PROB;
				prob4 = prob3 + LevelsConfigurator.LARGEROCK_PROB;
				prob5 = prob4 + LevelsConfigurator.PLANT_PROB;
				prob6 = prob5 + LevelsConfigurator.CRYSTALS_01_PROB;
				prob7 = prob6 + LevelsConfigurator.CRYSTALS_02_PROB;
				if(typeProb > 0 && typeProb <= prob1)
				{
					elementList = hutList;
					auxPrefab = hutPrefab;
				} else if(typeProb > prob1 && typeProb <= prob2)
				{
					elementList = campFireList;
					auxPrefab = campFirePrefab;
				} else if(typeProb > prob2 && typeProb <= prob3)
				{
					elementList = smallRockList;
					auxPrefab = smallRockPrefab;
				} else if(typeProb > prob3 && typeProb <= prob4)
				{
					elementList = largeRockList;
					auxPrefab = largeRockPrefab;
				} else if(typeProb > prob4 && typeProb <= prob5)
				{
					elementList = plantList;
					auxPrefab = plantPrefab;
				} else if(typeProb > prob5 && typeProb <= prob6)
				{
					elementList = crystals01List;
					auxPrefab = crystals01Prefab;
				} else if(typeProb > prob6 && typeProb <= prob7)
				{
					elementList = crystals02List;
					auxPrefab = crystals02Prefab;
				} else
				{
					elementList = null;
				}
				if(elementList != null)
				{
					randomProb = UnityEngine.Random.Range(1, 100 + 1);
					// Campfire, small rock, plant and both crystal kinds use radius 1, a capsule
					// offset of 2 and five slots. Going up: 1–24 right lane, 25–48 left, 49–72
					// center, 73–86 leftPoint.x minus half of LANE_HALF_WIDTH, 87–100 rightPoint.x
					// plus the same. The last two slots jitter forward by 0–3. Down flips the
					// signs of those last two offsets. Left and right put them at the center point
					// ± half of LANE_HALF_WIDTH.
					if(Boo.Lang.Runtime.RuntimeServices.op_Equality((System.Array) elementList, (System.Array) campFireList) || Boo.Lang.Runtime.RuntimeServices.op_Equality((System.Array) elementList, (System.Array) smallRockList) || Boo.Lang.Runtime.RuntimeServices.op_Equality((System.Array) elementList, (System.Array) plantList) || Boo.Lang.Runtime.RuntimeServices.op_Equality((System.Array) elementList, (System.Array) crystals01List) || Boo.Lang.Runtime.RuntimeServices.op_Equality((System.Array) elementList, (System.Array) crystals02List))
					{
						elementRadius = 1f;
						if(PlayerHandler.currentDir == PlayerHandler.DIR_UP)
						{       
							elementRWO = new Vector3(0f, 0f, 2f);
							if(randomProb <= 24)
							{
								newPos = new Vector3(PlayerHandler.rightPoint.x, auxPrefab.position.y + currentYGenPos, genPointTransform.position.z + UnityEngine.Random.Range(-3, 2));
							} else if(randomProb <= 48)
							{
								newPos = new Vector3(PlayerHandler.leftPoint.x, auxPrefab.position.y + currentYGenPos, genPointTransform.position.z + UnityEngine.Random.Range(-3, 2));
							} else if(randomProb <= 72)
							{
								newPos = new Vector3(PlayerHandler.centerPoint.x, auxPrefab.position.y + currentYGenPos, genPointTransform.position.z + UnityEngine.Random.Range(-3, 2));
							} else if(randomProb <= 86)
							{
								newPos = new Vector3(PlayerHandler.leftPoint.x - PlayerHandler.LANE_HALF_WIDTH * 0.5f, auxPrefab.position.y + currentYGenPos, genPointTransform.position.z + UnityEngine.Random.Range(0, 4));
							} else if(randomProb <= 100)
							{
								newPos = new Vector3(PlayerHandler.rightPoint.x + PlayerHandler.LANE_HALF_WIDTH * 0.5f, auxPrefab.position.y + currentYGenPos, genPointTransform.position.z + UnityEngine.Random.Range(0, 4));
							}                            
						} else if(PlayerHandler.currentDir == PlayerHandler.DIR_DOWN)
						{
							elementRWO = new Vector3(0f, 0f, -2f);
							if(randomProb <= 24)
							{
								newPos = new Vector3(PlayerHandler.rightPoint.x, auxPrefab.position.y + currentYGenPos, genPointTransform.position.z);
							} else if(randomProb <= 48)
							{
								newPos = new Vector3(PlayerHandler.leftPoint.x, auxPrefab.position.y + currentYGenPos, genPointTransform.position.z);
							} else if(randomProb <= 72)
							{
								newPos = new Vector3(PlayerHandler.centerPoint.x, auxPrefab.position.y + currentYGenPos, genPointTransform.position.z);
							} else if(randomProb <= 86)
							{
								newPos = new Vector3(PlayerHandler.leftPoint.x + PlayerHandler.LANE_HALF_WIDTH * 0.5f, auxPrefab.position.y + currentYGenPos, genPointTransform.position.z);
							} else if(randomProb <= 100)
							{
								newPos = new Vector3(PlayerHandler.rightPoint.x - PlayerHandler.LANE_HALF_WIDTH * 0.5f, auxPrefab.position.y + currentYGenPos, genPointTransform.position.z);
							}
						} else if(PlayerHandler.currentDir == PlayerHandler.DIR_LEFT)
						{
							elementRWO = new Vector3(-2f, 0f, 0f);
							if(randomProb <= 24)
							{
								newPos = new Vector3(genPointTransform.position.x, auxPrefab.position.y + currentYGenPos, PlayerHandler.rightPoint.z);
							} else if(randomProb <= 48)
							{
								newPos = new Vector3(genPointTransform.position.x, auxPrefab.position.y + currentYGenPos, PlayerHandler.leftPoint.z);
							} else if(randomProb <= 72)
							{
								newPos = new Vector3(genPointTransform.position.x, auxPrefab.position.y + currentYGenPos, PlayerHandler.centerPoint.z);
							} else if(randomProb <= 86)
							{
								newPos = new Vector3(genPointTransform.position.x, auxPrefab.position.y + currentYGenPos, PlayerHandler.centerPoint.z + PlayerHandler.LANE_HALF_WIDTH * 0.5f);
							} else if(randomProb <= 100)
							{
								newPos = new Vector3(genPointTransform.position.x, auxPrefab.position.y + currentYGenPos, PlayerHandler.centerPoint.z - PlayerHandler.LANE_HALF_WIDTH * 0.5f);
							}
						} else if(PlayerHandler.currentDir == PlayerHandler.DIR_RIGHT)
						{
							elementRWO = new Vector3(2f, 0f, 0f);
							if(randomProb <= 24)
							{
								newPos = new Vector3(genPointTransform.position.x, auxPrefab.position.y + currentYGenPos, PlayerHandler.rightPoint.z);
							} else if(randomProb <= 48)
							{
								newPos = new Vector3(genPointTransform.position.x, auxPrefab.position.y + currentYGenPos, PlayerHandler.leftPoint.z);
							} else if(randomProb <= 72)
							{
								newPos = new Vector3(genPointTransform.position.x, auxPrefab.position.y + currentYGenPos, PlayerHandler.centerPoint.z);
							} else if(randomProb <= 86)
							{
								newPos = new Vector3(genPointTransform.position.x, auxPrefab.position.y + currentYGenPos, PlayerHandler.centerPoint.z - PlayerHandler.LANE_HALF_WIDTH * 0.5f);
							} else if(randomProb <= 100)
							{
								newPos = new Vector3(genPointTransform.position.x, auxPrefab.position.y + currentYGenPos, PlayerHandler.centerPoint.z + PlayerHandler.LANE_HALF_WIDTH * 0.5f);
							}
						}
					} else if(Boo.Lang.Runtime.RuntimeServices.op_Equality((System.Array) elementList, (System.Array) hutList) || Boo.Lang.Runtime.RuntimeServices.op_Equality((System.Array) elementList, (System.Array) largeRockList))
					{
						elementRadius = 2.1f;                        
						if(PlayerHandler.currentDir == PlayerHandler.DIR_UP)
						{       
							elementRWO = new Vector3(0f, 0f, 3f);
							if(randomProb <= 33)
							{
								newPos = new Vector3(PlayerHandler.rightPoint.x, auxPrefab.position.y + currentYGenPos, genPointTransform.position.z + UnityEngine.Random.Range(-3, 2));
							} else if(randomProb <= 66)
							{
								newPos = new Vector3(PlayerHandler.leftPoint.x, auxPrefab.position.y + currentYGenPos, genPointTransform.position.z + UnityEngine.Random.Range(-3, 2));
							} else if(randomProb <= 100)
							{
								newPos = new Vector3(PlayerHandler.centerPoint.x, auxPrefab.position.y + currentYGenPos, genPointTransform.position.z + UnityEngine.Random.Range(-3, 2));
							}                            
						} else if(PlayerHandler.currentDir == PlayerHandler.DIR_DOWN)
						{
							elementRWO = new Vector3(0f, 0f, -3f);
							if(randomProb <= 33)
							{
								newPos = new Vector3(PlayerHandler.rightPoint.x, auxPrefab.position.y + currentYGenPos, genPointTransform.position.z);
							} else if(randomProb <= 66)
							{
								newPos = new Vector3(PlayerHandler.leftPoint.x, auxPrefab.position.y + currentYGenPos, genPointTransform.position.z);
							} else if(randomProb <= 100)
							{
								newPos = new Vector3(PlayerHandler.centerPoint.x, auxPrefab.position.y + currentYGenPos, genPointTransform.position.z);
							}
						} else if(PlayerHandler.currentDir == PlayerHandler.DIR_LEFT)
						{
							elementRWO = new Vector3(-3f, 0f, 0f);
							if(randomProb <= 33)
							{
								newPos = new Vector3(genPointTransform.position.x, auxPrefab.position.y + currentYGenPos, PlayerHandler.rightPoint.z);
							} else if(randomProb <= 66)
							{
								newPos = new Vector3(genPointTransform.position.x, auxPrefab.position.y + currentYGenPos, PlayerHandler.leftPoint.z);
							} else if(randomProb <= 100)
							{
								newPos = new Vector3(genPointTransform.position.x, auxPrefab.position.y + currentYGenPos, PlayerHandler.centerPoint.z);
							}
						} else if(PlayerHandler.currentDir == PlayerHandler.DIR_RIGHT)
						{
							elementRWO = new Vector3(3f, 0f, 0f);
							if(randomProb <= 33)
							{
								newPos = new Vector3(genPointTransform.position.x, auxPrefab.position.y + currentYGenPos, PlayerHandler.rightPoint.z);
							} else if(randomProb <= 66)
							{
								newPos = new Vector3(genPointTransform.position.x, auxPrefab.position.y + currentYGenPos, PlayerHandler.leftPoint.z);
							} else if(randomProb <= 100)
							{
								newPos = new Vector3(genPointTransform.position.x, auxPrefab.position.y + currentYGenPos, PlayerHandler.centerPoint.z);
							}
						}
					}
					auxBool = true;
					// Obstacles also avoid every bonus layer, so none is placed overlapping a
					// coin, star, magnet or weapon already in the scene. Here elementRWO has no y
					// part, so the capsule is level at newPos height.
					layerMask = (1 << (StageHandler.ENEMY_01 & 31)) | (1 << (StageHandler.ENEMY_02 & 31)) | (1 << (StageHandler.AVOID_GEN & 31)) | (1 << (StageHandler.BONUS_COIN & 31)) | (1 << (StageHandler.BONUS_STAR & 31)) | (1 << (StageHandler.BONUS_MAGNET & 31)) | (1 << (StageHandler.BONUS_WEAPON & 31));
					if(Physics.CheckCapsule(newPos - elementRWO, newPos + elementRWO, elementRadius, layerMask))
					{
						auxBool = false;
					}
					// The first free pooled obstacle takes the spot; if all are busy, nothing
					// spawns and the obstacle anchor stays put.
					if(auxBool)
					{
						foreach (ElementHandler elementHandler in elementList)
						{
							auxElementHandler1 = elementHandler;
							if(auxElementHandler1.isFree)
							{
								auxElementHandler1.InitElement(newPos);
								lastObstaclePos = newPos;
								auxBool = true; lastGeneratedElementType = OBSTACLE_TYPE;
								lastGeneratedElementPos = lastObstaclePos;
								break;
							}
						}
					}
				} else
				{
					// The type roll picked nothing, so the obstacle anchor moves to the last spawn
					// of any kind, which resets its wait.
					lastObstaclePos = lastGeneratedElementPos;
				}
			}
		}

		float lastCoinsGenDist = 0f;
		float coinsGenLength = 0f;
		float lastCoinDist = 0f;
		float lastStarDist = 0f;
		float lastMagnetDist = 0f;
		float lastAxeDist = 0f;
		// The same axis-only gaps for the bonus anchors. coinsGenLength is instead a full 3D
		// distance between the run's first and last coin, so lane shifts and wave heights add to
		// it.
		if(PlayerHandler.currentDir == PlayerHandler.DIR_UP || PlayerHandler.currentDir == PlayerHandler.DIR_DOWN)
		{        
			lastCoinsGenDist = Vector3.Distance(new Vector3(lastCoinsGenerationPos.x, lastCoinsGenerationPos.y, genPointTransform.position.z), lastCoinsGenerationPos);
			coinsGenLength = Vector3.Distance(lastCoinPos, firstCoinPos);
			lastCoinDist = Vector3.Distance(new Vector3(lastCoinPos.x, lastCoinPos.y, genPointTransform.position.z), lastCoinPos);
			lastStarDist = Vector3.Distance(new Vector3(lastStarPos.x, lastStarPos.y, genPointTransform.position.z), lastStarPos);
			lastMagnetDist = Vector3.Distance(new Vector3(lastMagnetPos.x, lastMagnetPos.y, genPointTransform.position.z), lastMagnetPos);
			lastAxeDist = Vector3.Distance(new Vector3(lastAxePos.x, lastAxePos.y, genPointTransform.position.z), lastAxePos);
		} else if(PlayerHandler.currentDir == PlayerHandler.DIR_LEFT || PlayerHandler.currentDir == PlayerHandler.DIR_RIGHT)
		{        
			lastCoinsGenDist = Vector3.Distance(new Vector3(genPointTransform.position.x, lastCoinsGenerationPos.y, lastCoinsGenerationPos.z), lastCoinsGenerationPos);
			coinsGenLength = Vector3.Distance(lastCoinPos, firstCoinPos);
			lastCoinDist = Vector3.Distance(new Vector3(genPointTransform.position.x, lastCoinPos.y, lastCoinPos.z), lastCoinPos);
			lastStarDist = Vector3.Distance(new Vector3(genPointTransform.position.x, lastStarPos.y, lastStarPos.z), lastStarPos);
			lastMagnetDist = Vector3.Distance(new Vector3(genPointTransform.position.x, lastMagnetPos.y, lastMagnetPos.z), lastMagnetPos);
			lastAxeDist = Vector3.Distance(new Vector3(genPointTransform.position.x, lastAxePos.y, lastAxePos.z), lastAxePos);
		}        
		if(auxBool)
		{
			auxBool = false;
			if(PlayerHandler.currentDir == PlayerHandler.DIR_UP || PlayerHandler.currentDir == PlayerHandler.DIR_DOWN)
			{   
				aux1 = Vector3.Distance(new Vector3(lastGeneratedElementPos.x, lastGeneratedElementPos.y, genPointTransform.position.z), lastGeneratedElementPos);
			} else if(PlayerHandler.currentDir == PlayerHandler.DIR_LEFT || PlayerHandler.currentDir == PlayerHandler.DIR_RIGHT)
			{        
				aux1 = Vector3.Distance(new Vector3(genPointTransform.position.x, lastGeneratedElementPos.y, lastGeneratedElementPos.z), lastGeneratedElementPos);
			}
		}
		// The star threshold is DEFAULT_STARS_GEN_DIST × (7 − starsFrequencyLevel): 1500 units at
		// level 1 and 250 at level 6. A star is offered only while the magnet pool's single slot
		// is free, and the magnet stage requires the star's slot to be free, so each waits on the
		// other.
		if(lastStarDist >= DEFAULT_STARS_GEN_DIST + (DEFAULT_STARS_GEN_DIST * 6 - LoopHandler.starsFrequencyLevel * DEFAULT_STARS_GEN_DIST) && bonusMagnetList[0].isFree && aux1 >= DEFAULT_DIST_BTW_ELEMENTS)
		{
			// Chance roll 0–100 compared with <. A weight of 50 passes on 50 of the 101 values,
			// and a weight of 0 never passes.
			if(UnityEngine.Random.Range(0, 100 + 1) < LevelsConfigurator.BONUS_STAR_PROB)
			{
				randomProb = UnityEngine.Random.Range(1, 100 + 1);
				// Going up or down, a star sits half of LANE_HALF_WIDTH beyond the right or left
				// lane point (50/50); left and right offset the lane points' z instead.
				// elementDirection is the rotation passed to InitElement: 0, 180, 270 or 90
				// degrees about y for up, down, left and right. The capsule runs one unit from
				// newPos along the travel axis.
				if(PlayerHandler.currentDir == PlayerHandler.DIR_UP)
				{   
					elementDirection = new Vector3(0f, 0f, 0f);
					elementRWO = new Vector3(0f, 0f, 1f);
					if(randomProb <= 50)
					{
						newPos = new Vector3(PlayerHandler.rightPoint.x + PlayerHandler.LANE_HALF_WIDTH * 0.5f, bonusStarPrefab.position.y + currentYGenPos, genPointTransform.position.z);
					} else if(randomProb <= 100)
					{
						newPos = new Vector3(PlayerHandler.leftPoint.x - PlayerHandler.LANE_HALF_WIDTH * 0.5f, bonusStarPrefab.position.y + currentYGenPos, genPointTransform.position.z);
					}
				} else if(PlayerHandler.currentDir == PlayerHandler.DIR_DOWN)
				{
					elementDirection = new Vector3(0f, 180f, 0f);
					elementRWO = new Vector3(0f, 0f, -1f);
					if(randomProb <= 50)
					{
						newPos = new Vector3(PlayerHandler.rightPoint.x - PlayerHandler.LANE_HALF_WIDTH * 0.5f, bonusStarPrefab.position.y + currentYGenPos, genPointTransform.position.z);
					} else if(randomProb <= 100)
					{
						newPos = new Vector3(PlayerHandler.leftPoint.x + PlayerHandler.LANE_HALF_WIDTH * 0.5f, bonusStarPrefab.position.y + currentYGenPos, genPointTransform.position.z);
					}
				} else if(PlayerHandler.currentDir == PlayerHandler.DIR_LEFT)
				{
					elementDirection = new Vector3(0f, 270f, 0f);
					elementRWO = new Vector3(-1f, 0f, 0f);
					if(randomProb <= 50)
					{
						newPos = new Vector3(genPointTransform.position.x, bonusStarPrefab.position.y + currentYGenPos, PlayerHandler.rightPoint.z + PlayerHandler.LANE_HALF_WIDTH * 0.5f);
					} else if(randomProb <= 100)
					{
						newPos = new Vector3(genPointTransform.position.x, bonusStarPrefab.position.y + currentYGenPos, PlayerHandler.leftPoint.z - PlayerHandler.LANE_HALF_WIDTH * 0.5f);
					}
				} else if(PlayerHandler.currentDir == PlayerHandler.DIR_RIGHT)
				{
					elementDirection = new Vector3(0f, 90f, 0f);
					elementRWO = new Vector3(1f, 0f, 0f);
					if(randomProb <= 50)
					{      
						newPos = new Vector3(genPointTransform.position.x, bonusStarPrefab.position.y + currentYGenPos, PlayerHandler.rightPoint.z - PlayerHandler.LANE_HALF_WIDTH * 0.5f);
					} else if(randomProb <= 100)
					{
						newPos = new Vector3(genPointTransform.position.x, bonusStarPrefab.position.y + currentYGenPos, PlayerHandler.leftPoint.z + PlayerHandler.LANE_HALF_WIDTH * 0.5f);
					}
				}
				elementRadius = 1.5f;
				// Bonus placement checks only the AVOID_GEN and ENEMY_02 layers. A star placed
				// beside the lanes can therefore share space with anything on other layers.
				layerMask = (1 << (StageHandler.AVOID_GEN & 31)) | (1 << (StageHandler.ENEMY_02 & 31));
				auxBool = true;
				if(Physics.CheckCapsule(newPos, newPos + elementRWO, elementRadius, layerMask))
				{
					auxBool = false;
				}
				if(auxBool)
				{
					foreach (BonusHandler bonusHandler in bonusStarList)
					{
						auxBonusHandler1 = bonusHandler;
						if(auxBonusHandler1.isFree)
						{
							auxBonusHandler1.InitElement(newPos, elementDirection);
							lastStarPos = newPos;
							auxBool = true; lastGeneratedElementType = STAR_TYPE;
							lastGeneratedElementPos = lastStarPos;
							break;
						}
					}
				}
			} else
			{   
				// A failed chance roll moves the star anchor to the last spawn of any kind, so the
				// next roll waits until the generation point is the threshold past that element. A
				// blocked slot or a busy pool leaves the anchor alone, and the stage retries on
				// the next frame.
				lastStarPos = lastGeneratedElementPos;
			}
		}
		if(auxBool)
		{
			auxBool = false;
			if(PlayerHandler.currentDir == PlayerHandler.DIR_UP || PlayerHandler.currentDir == PlayerHandler.DIR_DOWN)
			{   
				aux1 = Vector3.Distance(new Vector3(lastGeneratedElementPos.x, lastGeneratedElementPos.y, genPointTransform.position.z), lastGeneratedElementPos);
			} else if(PlayerHandler.currentDir == PlayerHandler.DIR_LEFT || PlayerHandler.currentDir == PlayerHandler.DIR_RIGHT)
			{        
				aux1 = Vector3.Distance(new Vector3(genPointTransform.position.x, lastGeneratedElementPos.y, lastGeneratedElementPos.z), lastGeneratedElementPos);
			}
		}
		// The magnet threshold is DEFAULT_MAGNETS_GEN_DIST × (7 − magnetDurationLevel): 1050 at
		// level 1 and 175 at level 6. Placement, rotation, capsule and anchor handling follow the
		// star stage.
		if(lastMagnetDist >= DEFAULT_MAGNETS_GEN_DIST + (DEFAULT_MAGNETS_GEN_DIST * 6 - LoopHandler.magnetDurationLevel * DEFAULT_MAGNETS_GEN_DIST) && bonusStarList[0].isFree && aux1 >= DEFAULT_DIST_BTW_ELEMENTS)
		{
			if(UnityEngine.Random.Range(0, 100 + 1) < LevelsConfigurator.BONUS_MAGNET_PROB)
			{
				randomProb = UnityEngine.Random.Range(1, 100 + 1);
				if(PlayerHandler.currentDir == PlayerHandler.DIR_UP)
				{   
					elementDirection = new Vector3(0f, 0f, 0f);
					elementRWO = new Vector3(0f, 0f, 1f);
					if(randomProb <= 50)
					{
						newPos = new Vector3(PlayerHandler.rightPoint.x + PlayerHandler.LANE_HALF_WIDTH * 0.5f, bonusMagnetPrefab.position.y + currentYGenPos, genPointTransform.position.z);
					} else if(randomProb <= 100)
					{
						newPos = new Vector3(PlayerHandler.leftPoint.x - PlayerHandler.LANE_HALF_WIDTH * 0.5f, bonusMagnetPrefab.position.y + currentYGenPos, genPointTransform.position.z);
					}
				} else if(PlayerHandler.currentDir == PlayerHandler.DIR_DOWN)
				{
					elementDirection = new Vector3(0f, 180f, 0f);
					elementRWO = new Vector3(0f, 0f, -1f);
					if(randomProb <= 50)
					{
						newPos = new Vector3(PlayerHandler.rightPoint.x - PlayerHandler.LANE_HALF_WIDTH * 0.5f, bonusMagnetPrefab.position.y + currentYGenPos, genPointTransform.position.z);
					} else if(randomProb <= 100)
					{
						newPos = new Vector3(PlayerHandler.leftPoint.x + PlayerHandler.LANE_HALF_WIDTH * 0.5f, bonusMagnetPrefab.position.y + currentYGenPos, genPointTransform.position.z);
					}
				} else if(PlayerHandler.currentDir == PlayerHandler.DIR_LEFT)
				{
					elementDirection = new Vector3(0f, 270f, 0f);
					elementRWO = new Vector3(-1f, 0f, 0f);
					if(randomProb <= 50)
					{
						newPos = new Vector3(genPointTransform.position.x, bonusMagnetPrefab.position.y + currentYGenPos, PlayerHandler.rightPoint.z + PlayerHandler.LANE_HALF_WIDTH * 0.5f);
					} else if(randomProb <= 100)
					{
						newPos = new Vector3(genPointTransform.position.x, bonusMagnetPrefab.position.y + currentYGenPos, PlayerHandler.leftPoint.z - PlayerHandler.LANE_HALF_WIDTH * 0.5f);
					}
				} else if(PlayerHandler.currentDir == PlayerHandler.DIR_RIGHT)
				{
					elementDirection = new Vector3(0f, 90f, 0f);
					elementRWO = new Vector3(1f, 0f, 0f);
					if(randomProb <= 50)
					{
						newPos = new Vector3(genPointTransform.position.x, bonusMagnetPrefab.position.y + currentYGenPos, PlayerHandler.rightPoint.z - PlayerHandler.LANE_HALF_WIDTH * 0.5f);
					} else if(randomProb <= 100)
					{
						newPos = new Vector3(genPointTransform.position.x, bonusMagnetPrefab.position.y + currentYGenPos, PlayerHandler.leftPoint.z + PlayerHandler.LANE_HALF_WIDTH * 0.5f);
					}
				}
				elementRadius = 1.5f;                
				layerMask = (1 << (StageHandler.AVOID_GEN & 31)) | (1 << (StageHandler.ENEMY_02 & 31));
				auxBool = true;
				if(Physics.CheckCapsule(newPos, newPos + elementRWO, elementRadius, layerMask))
				{
					auxBool = false;
				}
				if(auxBool)
				{
					foreach (BonusHandler bonusHandler in bonusMagnetList)
					{
						auxBonusHandler1 = bonusHandler;
						if(auxBonusHandler1.isFree)
						{
							auxBonusHandler1.InitElement(newPos, elementDirection);
							lastMagnetPos = newPos;
							auxBool = true; lastGeneratedElementType = MAGNET_TYPE;
							lastGeneratedElementPos = lastMagnetPos;
							break;
						}
					}
				}
			} else
			{   
				lastMagnetPos = lastGeneratedElementPos;
			}
		}
		if(auxBool)
		{
			auxBool = false;
			if(PlayerHandler.currentDir == PlayerHandler.DIR_UP || PlayerHandler.currentDir == PlayerHandler.DIR_DOWN)
			{   
				aux1 = Vector3.Distance(new Vector3(lastGeneratedElementPos.x, lastGeneratedElementPos.y, genPointTransform.position.z), lastGeneratedElementPos);
			} else if(PlayerHandler.currentDir == PlayerHandler.DIR_LEFT || PlayerHandler.currentDir == PlayerHandler.DIR_RIGHT)
			{        
				aux1 = Vector3.Distance(new Vector3(genPointTransform.position.x, lastGeneratedElementPos.y, lastGeneratedElementPos.z), lastGeneratedElementPos);
			}
		}
		// The axe uses a flat DEFAULT_GUNS_GEN_DIST threshold and appears only while
		// PlayerHandler.axeEnabled is set. It draws from the gun pool at the gun prefab's height
		// and records WPN_AXE_TYPE.
		if(lastAxeDist >= DEFAULT_GUNS_GEN_DIST && aux1 >= DEFAULT_DIST_BTW_ELEMENTS && PlayerHandler.axeEnabled)
		{
			if(UnityEngine.Random.Range(0, 100 + 1) < LevelsConfigurator.WPN_AXE_PROB)
			{
				randomProb = UnityEngine.Random.Range(1, 100 + 1);
				if(PlayerHandler.currentDir == PlayerHandler.DIR_UP)
				{   
					elementDirection = new Vector3(0f, 0f, 0f);
					elementRWO = new Vector3(0f, 0f, 1f);
					if(randomProb <= 50)
					{
						newPos = new Vector3(PlayerHandler.rightPoint.x + PlayerHandler.LANE_HALF_WIDTH * 0.5f, bonusGunPrefab.position.y + currentYGenPos, genPointTransform.position.z);
					} else if(randomProb <= 100)
					{
						newPos = new Vector3(PlayerHandler.leftPoint.x - PlayerHandler.LANE_HALF_WIDTH * 0.5f, bonusGunPrefab.position.y + currentYGenPos, genPointTransform.position.z);
					}
				} else if(PlayerHandler.currentDir == PlayerHandler.DIR_DOWN)
				{
					elementDirection = new Vector3(0f, 180f, 0f);
					elementRWO = new Vector3(0f, 0f, -1f);
					if(randomProb <= 50)
					{
						newPos = new Vector3(PlayerHandler.rightPoint.x - PlayerHandler.LANE_HALF_WIDTH * 0.5f, bonusGunPrefab.position.y + currentYGenPos, genPointTransform.position.z);
					} else if(randomProb <= 100)
					{
						newPos = new Vector3(PlayerHandler.leftPoint.x + PlayerHandler.LANE_HALF_WIDTH * 0.5f, bonusGunPrefab.position.y + currentYGenPos, genPointTransform.position.z);
					}
				} else if(PlayerHandler.currentDir == PlayerHandler.DIR_LEFT)
				{
					elementDirection = new Vector3(0f, 270f, 0f);
					elementRWO = new Vector3(-1f, 0f, 0f);
					if(randomProb <= 50)
					{
						newPos = new Vector3(genPointTransform.position.x, bonusGunPrefab.position.y + currentYGenPos, PlayerHandler.rightPoint.z + PlayerHandler.LANE_HALF_WIDTH * 0.5f);
					} else if(randomProb <= 100)
					{
						newPos = new Vector3(genPointTransform.position.x, bonusGunPrefab.position.y + currentYGenPos, PlayerHandler.leftPoint.z - PlayerHandler.LANE_HALF_WIDTH * 0.5f);
					}
				} else if(PlayerHandler.currentDir == PlayerHandler.DIR_RIGHT)
				{
					elementDirection = new Vector3(0f, 90f, 0f);
					elementRWO = new Vector3(1f, 0f, 0f);
					if(randomProb <= 50)
					{      
						newPos = new Vector3(genPointTransform.position.x, bonusGunPrefab.position.y + currentYGenPos, PlayerHandler.rightPoint.z - PlayerHandler.LANE_HALF_WIDTH * 0.5f);
					} else if(randomProb <= 100)
					{
						newPos = new Vector3(genPointTransform.position.x, bonusGunPrefab.position.y + currentYGenPos, PlayerHandler.leftPoint.z + PlayerHandler.LANE_HALF_WIDTH * 0.5f);
					}
				}
				elementRadius = 1.5f;
				layerMask = (1 << (StageHandler.AVOID_GEN & 31)) | (1 << (StageHandler.ENEMY_02 & 31));
				auxBool = true;
				if(Physics.CheckCapsule(newPos, newPos + elementRWO, elementRadius, layerMask))
				{
					auxBool = false;
				}
				if(auxBool)
				{
					foreach (BonusHandler bonusHandler in bonusGunList)
					{
						auxBonusHandler1 = bonusHandler;
						if(auxBonusHandler1.isFree)
						{
							auxBonusHandler1.InitElement(newPos, elementDirection);
							lastAxePos = newPos;
							auxBool = true; lastGeneratedElementType = WPN_AXE_TYPE;
							lastGeneratedElementPos = lastAxePos;
							break;
						}
					}
				}
			} else
			{
				lastAxePos = lastGeneratedElementPos;
			}
		}
		if(auxBool)
		{
			auxBool = false;
			if(PlayerHandler.currentDir == PlayerHandler.DIR_UP || PlayerHandler.currentDir == PlayerHandler.DIR_DOWN)
			{   
				aux1 = Vector3.Distance(new Vector3(lastGeneratedElementPos.x, lastGeneratedElementPos.y, genPointTransform.position.z), lastGeneratedElementPos);
			} else if(PlayerHandler.currentDir == PlayerHandler.DIR_LEFT || PlayerHandler.currentDir == PlayerHandler.DIR_RIGHT)
			{        
				aux1 = Vector3.Distance(new Vector3(genPointTransform.position.x, lastGeneratedElementPos.y, lastGeneratedElementPos.z), lastGeneratedElementPos);
			}
		}
		// A coin run may start once the generation point is DEFAULT_COINS_GEN_DIST past where the
		// previous run ended. It continues while the run spans at most DEFAULT_COINS_GEN_LENGHT.
		if(lastCoinsGenDist >= DEFAULT_COINS_GEN_DIST)
		{     
			if(coinsGenLength <= DEFAULT_COINS_GEN_LENGHT)
			{
				// Coins may follow a coin or an enemy directly; after any other kind they need the
				// common element spacing.
				if(lastGeneratedElementType == COIN_TYPE || lastGeneratedElementType == ENEMY_TYPE || aux1 >= DEFAULT_DIST_BTW_ELEMENTS)
				{
					coinsGenContinous = true;
					if(!startCoinsGen)
					{
						startCoinsGen = true;
						lastCoinPos = genPointTransform.position;
						firstCoinPos = lastCoinPos;
					}
					// If the last coin lies 40 or more units past the generation point on z, the
					// chain restarts from the generation point. This test reads z in every
					// direction.
					if(lastCoinPos.z >= genPointTransform.position.z + 40f)
					{
						lastCoinPos = genPointTransform.position;
					}
					// Each pass places at most one coin, and one frame can lay several to fill the
					// gap between the last coin and the generation point.
					while(coinsGenContinous)
					{
						// Lane shapes stop once the gap between the last coin and the generation
						// point is under one spacing. Example going up, spacing 4: generation z
						// 100 and last coin z 112 lay coins at 108, 104 and 100, then stop because
						// 100 < 104. Wave shapes skip this check and end through the phase cap, an
						// overlap or a busy pool.
						if(coinsGenMode != COINS_MODE_WAVE_CT && coinsGenMode != COINS_MODE_WAVE_LX && coinsGenMode != COINS_MODE_WAVE_RX)
						{
							if(PlayerHandler.currentDir == PlayerHandler.DIR_UP)
							{
								if(lastCoinPos.z < genPointTransform.position.z + DEFAULT_DIST_BTW_COINS)
								{
									coinsGenContinous = false;
									break;
								}                        
							} else if(PlayerHandler.currentDir == PlayerHandler.DIR_DOWN)
							{
								if(lastCoinPos.z > genPointTransform.position.z - DEFAULT_DIST_BTW_COINS)
								{
									coinsGenContinous = false;
									break;
								}
							} else if(PlayerHandler.currentDir == PlayerHandler.DIR_LEFT)
							{
								if(lastCoinPos.x > genPointTransform.position.x - DEFAULT_DIST_BTW_COINS)
								{
									coinsGenContinous = false;
									break;
								}
							} else if(PlayerHandler.currentDir == PlayerHandler.DIR_RIGHT)
							{
								if(lastCoinPos.x < genPointTransform.position.x + DEFAULT_DIST_BTW_COINS)
								{
									coinsGenContinous = false;
									break;
								}
							}
						}
						// Once six coins have been laid in a lane shape, the shape is re-rolled.
						// CENTER moves to CENTER, CENTER_LX, CENTER_RX or WAVE_CT at 25% each.
						// LEFT and RIGHT go to their CENTER_ variant, stay, or start their own
						// wave, split 33/33/34.
						if(coinsGenMode == COINS_MODE_CENTER || coinsGenMode == COINS_MODE_LEFT || coinsGenMode == COINS_MODE_RIGHT)
						{
							if(coinsGenCount > 5)
							{
								sinAcc = 0;
								coinsGenCount = 0;
								waveModeStarted = false;
								randomProb = UnityEngine.Random.Range(1, 100 + 1);
								if(coinsGenMode == COINS_MODE_CENTER)
								{
									if(randomProb <= 25)
									{   
										coinsGenMode = COINS_MODE_CENTER;
									} else if(randomProb <= 50)
									{
										coinsGenMode = COINS_MODE_CENTER_LX;
									} else if(randomProb <= 75)
									{
										coinsGenMode = COINS_MODE_CENTER_RX;
									} else if(randomProb <= 100)
									{
										coinsGenMode = COINS_MODE_WAVE_CT;
										waveModeStarted = true;
									}
								} else if(coinsGenMode == COINS_MODE_LEFT)
								{
									if(randomProb <= 33)
									{   
										coinsGenMode = COINS_MODE_CENTER_LX;
									} else if(randomProb <= 66)
									{
										coinsGenMode = COINS_MODE_LEFT;
									} else if(randomProb <= 100)
									{
										coinsGenMode = COINS_MODE_WAVE_LX;
										waveModeStarted = true;
									}
								} else if(coinsGenMode == COINS_MODE_RIGHT)
								{
									if(randomProb <= 33)
									{   
										coinsGenMode = COINS_MODE_CENTER_RX;
									} else if(randomProb <= 66)
									{
										coinsGenMode = COINS_MODE_RIGHT;
									} else if(randomProb <= 100)
									{
										coinsGenMode = COINS_MODE_WAVE_RX;
										waveModeStarted = true;
									}
								}
							}
						}
						// CENTER_LX and CENTER_RX re-roll into CENTER, themselves, or LEFT and
						// RIGHT respectively, split 33/33/34.
						if(coinsGenMode == COINS_MODE_CENTER_LX || coinsGenMode == COINS_MODE_CENTER_RX)
						{
							if(coinsGenCount > 5)
							{
								sinAcc = 0;
								coinsGenCount = 0;
								waveModeStarted = false;
								randomProb = UnityEngine.Random.Range(1, 100 + 1);
								if(coinsGenMode == COINS_MODE_CENTER_LX)
								{
									if(randomProb <= 33)
									{   
										coinsGenMode = COINS_MODE_CENTER;
									} else if(randomProb <= 66)
									{
										coinsGenMode = COINS_MODE_CENTER_LX;
									} else if(randomProb <= 100)
									{
										coinsGenMode = COINS_MODE_LEFT;
									}
								} else if(coinsGenMode == COINS_MODE_CENTER_RX)
								{
									if(randomProb <= 33)
									{   
										coinsGenMode = COINS_MODE_CENTER;
									} else if(randomProb <= 66)
									{
										coinsGenMode = COINS_MODE_CENTER_RX;
									} else if(randomProb <= 100)
									{
										coinsGenMode = COINS_MODE_RIGHT;
									}
								}
							}
						}
						// A wave ends when its phase reaches π, roughly ten coins at 0.1π each.
						// The next shape is always a lane shape, and the loop stops for this frame
						// so the new shape starts on a later frame.
						if(coinsGenMode == COINS_MODE_WAVE_CT || coinsGenMode == COINS_MODE_WAVE_LX || coinsGenMode == COINS_MODE_WAVE_RX)
						{
							if(sinAcc >= Mathf.PI)
							{
								sinAcc = 0;
								coinsGenCount = 0;
								waveModeStarted = false;
								randomProb = UnityEngine.Random.Range(1, 100 + 1);
								if(coinsGenMode == COINS_MODE_WAVE_CT)
								{
									if(randomProb <= 33)
									{   
										coinsGenMode = COINS_MODE_CENTER;
									} else if(randomProb <= 66)
									{
										coinsGenMode = COINS_MODE_CENTER_LX;
									} else if(randomProb <= 100)
									{
										coinsGenMode = COINS_MODE_CENTER_RX;
									}
								} else if(coinsGenMode == COINS_MODE_WAVE_LX)
								{
									if(randomProb <= 50)
									{   
										coinsGenMode = COINS_MODE_LEFT;
									} else if(randomProb <= 100)
									{
										coinsGenMode = COINS_MODE_CENTER_LX;
									}
								} else if(coinsGenMode == COINS_MODE_WAVE_RX)
								{
									if(randomProb <= 50)
									{   
										coinsGenMode = COINS_MODE_RIGHT;
									} else if(randomProb <= 100)
									{
										coinsGenMode = COINS_MODE_CENTER_RX;
									}
								}
								coinsGenContinous = false;
								break;
							}
						}
						// Inside a wave, the first coin keeps spacing 4 (phase still 0, or
						// waveModeStarted set) and later coins use 1, which keeps the arc compact.
						// Because the field is static, this also changes the spacing used by the
						// lane-shape gap check.
						if(coinsGenMode == COINS_MODE_WAVE_CT || coinsGenMode == COINS_MODE_WAVE_LX || coinsGenMode == COINS_MODE_WAVE_RX)
						{
							if(sinAcc > 0 && !waveModeStarted)
							{
								DEFAULT_DIST_BTW_COINS = 1f;
							} else
							{
								DEFAULT_DIST_BTW_COINS = 4f;
							}
						} else
						{
							DEFAULT_DIST_BTW_COINS = 4f;
						}
						// aux1 now serves as the phase step (0.1 of π) and aux2 as a 1.2 lift
						// added to wave coin heights. Its earlier role as a spacing distance ends
						// here.
						elementRadius = 1.5f;
						aux1 = 0.1f;
						aux2 = 1.2f;
						if(PlayerHandler.currentDir == PlayerHandler.DIR_UP)
						{       
							elementDirection = new Vector3(0f, 0f, 0f);
							elementRWO = new Vector3(0f, 0f, 1f);
							if(coinsGenMode == COINS_MODE_CENTER)
							{
								newPos = new Vector3(PlayerHandler.centerPoint.x, bonusCoin01Prefab.position.y + currentYGenPos, genPointTransform.position.z);
							} else if(coinsGenMode == COINS_MODE_LEFT)
							{
								newPos = new Vector3(PlayerHandler.leftPoint.x, bonusCoin01Prefab.position.y + currentYGenPos, genPointTransform.position.z);
							} else if(coinsGenMode == COINS_MODE_RIGHT)
							{
								newPos = new Vector3(PlayerHandler.rightPoint.x, bonusCoin01Prefab.position.y + currentYGenPos, genPointTransform.position.z);
							} else if(coinsGenMode == COINS_MODE_CENTER_LX)
							{
								newPos = new Vector3(PlayerHandler.centerPoint.x + PlayerHandler.LANE_HALF_WIDTH * 0.5f, bonusCoin01Prefab.position.y + currentYGenPos, genPointTransform.position.z);
							} else if(coinsGenMode == COINS_MODE_CENTER_RX)
							{
								newPos = new Vector3(PlayerHandler.centerPoint.x - PlayerHandler.LANE_HALF_WIDTH * 0.5f, bonusCoin01Prefab.position.y + currentYGenPos, genPointTransform.position.z);
							} else if(coinsGenMode == COINS_MODE_WAVE_CT || coinsGenMode == COINS_MODE_WAVE_LX || coinsGenMode == COINS_MODE_WAVE_RX)
							{
								// Wave height is prefab y + currentYGenPos + sin(phase) ×
								// PLAYER_BASE_MAX_Y + 1.2. Example: at phase 0.1π the sine is
								// about 0.31, and at 0.5π it is 1, the peak. At the π cap it is 0
								// again, leaving only the 1.2 lift.
								sinAcc += Mathf.PI * aux1;
								if(sinAcc > Mathf.PI)
								{
									sinAcc = Mathf.PI;
								}
								if(coinsGenMode == COINS_MODE_WAVE_CT)
								{
									newPos = new Vector3(PlayerHandler.centerPoint.x, bonusCoin01Prefab.position.y + currentYGenPos + (Mathf.Sin(sinAcc) * PlayerHandler.PLAYER_BASE_MAX_Y) + aux2, genPointTransform.position.z);
								} else if(coinsGenMode == COINS_MODE_WAVE_LX)
								{
									newPos = new Vector3(PlayerHandler.leftPoint.x, bonusCoin01Prefab.position.y + currentYGenPos + (Mathf.Sin(sinAcc) * PlayerHandler.PLAYER_BASE_MAX_Y) + aux2, genPointTransform.position.z);
								} else if(coinsGenMode == COINS_MODE_WAVE_RX)
								{
									newPos = new Vector3(PlayerHandler.rightPoint.x, bonusCoin01Prefab.position.y + currentYGenPos + (Mathf.Sin(sinAcc) * PlayerHandler.PLAYER_BASE_MAX_Y) + aux2, genPointTransform.position.z);
								}
							}
							// The coin lands on the generation point only when that point is
							// exactly one spacing from the previous coin. Otherwise it goes one
							// spacing from the previous coin along −z going up, +z down, +x left,
							// or −x right.
							if(Mathf.Abs(genPointTransform.position.z - lastCoinPos.z) != DEFAULT_DIST_BTW_COINS)
							{
								newPos.z = lastCoinPos.z - DEFAULT_DIST_BTW_COINS;
							}
						} else if(PlayerHandler.currentDir == PlayerHandler.DIR_DOWN)
						{
							elementDirection = new Vector3(0f, 180f, 0f);
							elementRWO = new Vector3(0f, 0f, -1f);
							if(coinsGenMode == COINS_MODE_CENTER)
							{
								newPos = new Vector3(PlayerHandler.centerPoint.x, bonusCoin01Prefab.position.y + currentYGenPos, genPointTransform.position.z);
							} else if(coinsGenMode == COINS_MODE_LEFT)
							{
								newPos = new Vector3(PlayerHandler.leftPoint.x, bonusCoin01Prefab.position.y + currentYGenPos, genPointTransform.position.z);
							} else if(coinsGenMode == COINS_MODE_RIGHT)
							{
								newPos = new Vector3(PlayerHandler.rightPoint.x, bonusCoin01Prefab.position.y + currentYGenPos, genPointTransform.position.z);
							} else if(coinsGenMode == COINS_MODE_CENTER_LX)
							{
								newPos = new Vector3(PlayerHandler.centerPoint.x - PlayerHandler.LANE_HALF_WIDTH * 0.5f, bonusCoin01Prefab.position.y + currentYGenPos, genPointTransform.position.z);
							} else if(coinsGenMode == COINS_MODE_CENTER_RX)
							{
								newPos = new Vector3(PlayerHandler.centerPoint.x + PlayerHandler.LANE_HALF_WIDTH * 0.5f, bonusCoin01Prefab.position.y + currentYGenPos, genPointTransform.position.z);
							} else if(coinsGenMode == COINS_MODE_WAVE_CT || coinsGenMode == COINS_MODE_WAVE_LX || coinsGenMode == COINS_MODE_WAVE_RX)
							{
								sinAcc += Mathf.PI * aux1;
								if(sinAcc > Mathf.PI)
								{
									sinAcc = Mathf.PI;
								}
								if(coinsGenMode == COINS_MODE_WAVE_CT)
								{
									newPos = new Vector3(PlayerHandler.centerPoint.x, bonusCoin01Prefab.position.y + currentYGenPos + (Mathf.Sin(sinAcc) * PlayerHandler.PLAYER_BASE_MAX_Y) + aux2, genPointTransform.position.z);
								} else if(coinsGenMode == COINS_MODE_WAVE_LX)
								{
									newPos = new Vector3(PlayerHandler.leftPoint.x, bonusCoin01Prefab.position.y + currentYGenPos + (Mathf.Sin(sinAcc) * PlayerHandler.PLAYER_BASE_MAX_Y) + aux2, genPointTransform.position.z);
								} else if(coinsGenMode == COINS_MODE_WAVE_RX)
								{
									newPos = new Vector3(PlayerHandler.rightPoint.x, bonusCoin01Prefab.position.y + currentYGenPos + (Mathf.Sin(sinAcc) * PlayerHandler.PLAYER_BASE_MAX_Y) + aux2, genPointTransform.position.z);
								}
							}
							if(Mathf.Abs(genPointTransform.position.z - lastCoinPos.z) != DEFAULT_DIST_BTW_COINS)
							{
								newPos.z = lastCoinPos.z + DEFAULT_DIST_BTW_COINS;
							}
						} else if(PlayerHandler.currentDir == PlayerHandler.DIR_LEFT)
						{
							elementDirection = new Vector3(0f, 270f, 0f);
							elementRWO = new Vector3(-1f, 0f, 0f);
							if(coinsGenMode == COINS_MODE_CENTER)
							{
								newPos = new Vector3(genPointTransform.position.x, bonusCoin01Prefab.position.y + currentYGenPos, PlayerHandler.centerPoint.z);
							} else if(coinsGenMode == COINS_MODE_LEFT)
							{
								newPos = new Vector3(genPointTransform.position.x, bonusCoin01Prefab.position.y + currentYGenPos, PlayerHandler.leftPoint.z);
							} else if(coinsGenMode == COINS_MODE_RIGHT)
							{
								newPos = new Vector3(genPointTransform.position.x, bonusCoin01Prefab.position.y + currentYGenPos, PlayerHandler.rightPoint.z);
							} else if(coinsGenMode == COINS_MODE_CENTER_LX)
							{
								newPos = new Vector3(genPointTransform.position.x, bonusCoin01Prefab.position.y + currentYGenPos, PlayerHandler.centerPoint.z + PlayerHandler.LANE_HALF_WIDTH * 0.5f);
							} else if(coinsGenMode == COINS_MODE_CENTER_RX)
							{
								newPos = new Vector3(genPointTransform.position.x, bonusCoin01Prefab.position.y + currentYGenPos, PlayerHandler.centerPoint.z - PlayerHandler.LANE_HALF_WIDTH * 0.5f);
							} else if(coinsGenMode == COINS_MODE_WAVE_CT || coinsGenMode == COINS_MODE_WAVE_LX || coinsGenMode == COINS_MODE_WAVE_RX)
							{
								sinAcc += Mathf.PI * aux1;
								if(sinAcc > Mathf.PI)
								{
									sinAcc = Mathf.PI;
								}
								if(coinsGenMode == COINS_MODE_WAVE_CT)
								{
									newPos = new Vector3(genPointTransform.position.x, bonusCoin01Prefab.position.y + currentYGenPos + (Mathf.Sin(sinAcc) * PlayerHandler.PLAYER_BASE_MAX_Y) + aux2, PlayerHandler.centerPoint.z);
								} else if(coinsGenMode == COINS_MODE_WAVE_LX)
								{
									newPos = new Vector3(genPointTransform.position.x, bonusCoin01Prefab.position.y + currentYGenPos + (Mathf.Sin(sinAcc) * PlayerHandler.PLAYER_BASE_MAX_Y) + aux2, PlayerHandler.leftPoint.z);
								} else if(coinsGenMode == COINS_MODE_WAVE_RX)
								{
									newPos = new Vector3(genPointTransform.position.x, bonusCoin01Prefab.position.y + currentYGenPos + (Mathf.Sin(sinAcc) * PlayerHandler.PLAYER_BASE_MAX_Y) + aux2, PlayerHandler.rightPoint.z);
								}
							}
							if(Mathf.Abs(genPointTransform.position.x - lastCoinPos.x) != DEFAULT_DIST_BTW_COINS)
							{
								newPos.x = lastCoinPos.x + DEFAULT_DIST_BTW_COINS;
							}
						} else if(PlayerHandler.currentDir == PlayerHandler.DIR_RIGHT)
						{
							elementDirection = new Vector3(0f, 90f, 0f);
							elementRWO = new Vector3(1f, 0f, 0f);
							if(coinsGenMode == COINS_MODE_CENTER)
							{
								newPos = new Vector3(genPointTransform.position.x, bonusCoin01Prefab.position.y + currentYGenPos, PlayerHandler.centerPoint.z);
							} else if(coinsGenMode == COINS_MODE_LEFT)
							{
								newPos = new Vector3(genPointTransform.position.x, bonusCoin01Prefab.position.y + currentYGenPos, PlayerHandler.leftPoint.z);
							} else if(coinsGenMode == COINS_MODE_RIGHT)
							{
								newPos = new Vector3(genPointTransform.position.x, bonusCoin01Prefab.position.y + currentYGenPos, PlayerHandler.rightPoint.z);
							} else if(coinsGenMode == COINS_MODE_CENTER_LX)
							{
								newPos = new Vector3(genPointTransform.position.x, bonusCoin01Prefab.position.y + currentYGenPos, PlayerHandler.centerPoint.z - PlayerHandler.LANE_HALF_WIDTH * 0.5f);
							} else if(coinsGenMode == COINS_MODE_CENTER_RX)
							{
								newPos = new Vector3(genPointTransform.position.x, bonusCoin01Prefab.position.y + currentYGenPos, PlayerHandler.centerPoint.z + PlayerHandler.LANE_HALF_WIDTH * 0.5f);
							} else if(coinsGenMode == COINS_MODE_WAVE_CT || coinsGenMode == COINS_MODE_WAVE_LX || coinsGenMode == COINS_MODE_WAVE_RX)
							{
								sinAcc += Mathf.PI * aux1;
								if(sinAcc > Mathf.PI)
								{
									sinAcc = Mathf.PI;
								}
								if(coinsGenMode == COINS_MODE_WAVE_CT)
								{
									newPos = new Vector3(genPointTransform.position.x, bonusCoin01Prefab.position.y + currentYGenPos + (Mathf.Sin(sinAcc) * PlayerHandler.PLAYER_BASE_MAX_Y) + aux2, PlayerHandler.centerPoint.z);
								} else if(coinsGenMode == COINS_MODE_WAVE_LX)
								{
									newPos = new Vector3(genPointTransform.position.x, bonusCoin01Prefab.position.y + currentYGenPos + (Mathf.Sin(sinAcc) * PlayerHandler.PLAYER_BASE_MAX_Y) + aux2, PlayerHandler.leftPoint.z);
								} else if(coinsGenMode == COINS_MODE_WAVE_RX)
								{
									newPos = new Vector3(genPointTransform.position.x, bonusCoin01Prefab.position.y + currentYGenPos + (Mathf.Sin(sinAcc) * PlayerHandler.PLAYER_BASE_MAX_Y) + aux2, PlayerHandler.rightPoint.z);
								}
							}
							if(Mathf.Abs(genPointTransform.position.x - lastCoinPos.x) != DEFAULT_DIST_BTW_COINS)
							{
								newPos.x = lastCoinPos.x - DEFAULT_DIST_BTW_COINS;
							}
						}
						// Assumed placeable until the overlap test below.
						auxBool = true;
						// For a wave's first coin the capsule is flipped and stretched to 8 units,
						// pointing the way the following wave coins are laid, and dropped 0.25.
						// This checks the whole arc's stretch once before the wave starts.
						if(waveModeStarted)
						{
							elementRWO *= -8;
							elementRWO.y = elementRWO.y - 0.25f;
						}
						// Coins avoid enemies, AVOID_GEN and the other bonus kinds, but not
						// BONUS_COIN, so a run may touch coins already in the scene.
						layerMask = (1 << (StageHandler.ENEMY_01 & 31)) | (1 << (StageHandler.ENEMY_02 & 31)) | (1 << (StageHandler.AVOID_GEN & 31)) | (1 << (StageHandler.BONUS_STAR & 31)) | (1 << (StageHandler.BONUS_MAGNET & 31)) | (1 << (StageHandler.BONUS_WEAPON & 31));
						if(Physics.CheckCapsule(newPos, newPos + elementRWO, elementRadius, layerMask))
						{
							auxBool = false;
							// If a wave's first coin is blocked, the phase jumps to π, so the next
							// pass ends the wave and picks a lane shape instead of drawing the
							// arc.
							if(waveModeStarted)
							{
								if(coinsGenMode == COINS_MODE_WAVE_CT || coinsGenMode == COINS_MODE_WAVE_LX || coinsGenMode == COINS_MODE_WAVE_RX)
								{
									sinAcc = Mathf.PI;
								}
							}
						}
						waveModeStarted = false;
						randomProb = UnityEngine.Random.Range(1, 100 + 1);
						// Coin tier by LoopHandler.coinsLevel. Level 1 is always coin01, level 2
						// is 90/10 between 01 and 02, and each step up shifts weight toward the
						// higher tiers, reaching 40/30/15/10/5 across 01–05 at level 6. Only
						// levels 1 to 6 choose a list.
						if(LoopHandler.coinsLevel == 1)
						{
							bonusList = bonusCoin01List;
						} else if(LoopHandler.coinsLevel == 2)
						{
							if(randomProb <= 90)
							{
								bonusList = bonusCoin01List;
							} else
							{
								bonusList = bonusCoin02List;
							}
						} else if(LoopHandler.coinsLevel == 3)
						{
							if(randomProb <= 75)
							{
								bonusList = bonusCoin01List;
							} else if(randomProb <= 90)
							{
								bonusList = bonusCoin02List;
							} else
							{
								bonusList = bonusCoin03List;
							}
						} else if(LoopHandler.coinsLevel == 4)
						{
							if(randomProb <= 70)
							{
								bonusList = bonusCoin01List;
							} else if(randomProb <= 85)
							{
								bonusList = bonusCoin02List;
							} else if(randomProb <= 95)
							{
								bonusList = bonusCoin03List;
							} else
							{
								bonusList = bonusCoin04List;
							}
						} else if(LoopHandler.coinsLevel == 5)
						{
							if(randomProb <= 50)
							{
								bonusList = bonusCoin01List;
							} else if(randomProb <= 70)
							{
								bonusList = bonusCoin02List;
							} else if(randomProb <= 85)
							{
								bonusList = bonusCoin03List;
							} else if(randomProb <= 95)
							{
								bonusList = bonusCoin04List;
							} else
							{
								bonusList = bonusCoin05List;
							}
						} else if(LoopHandler.coinsLevel == 6)
						{
							if(randomProb <= 40)
							{
								bonusList = bonusCoin01List;
							} else if(randomProb <= 70)
							{
								bonusList = bonusCoin02List;
							} else if(randomProb <= 85)
							{
								bonusList = bonusCoin03List;
							} else if(randomProb <= 95)
							{
								bonusList = bonusCoin04List;
							} else
							{
								bonusList = bonusCoin05List;
							}
						}
						if(auxBool)
						{
							auxBool = false;
							foreach (BonusHandler bonusHandler in bonusList)
							{
								auxBonusHandler1 = bonusHandler;
								if(auxBonusHandler1.isFree)
								{
									auxBonusHandler1.InitElement(newPos, elementDirection);
									lastCoinPos = newPos;
									coinsGenCount++; auxBool = true;
									auxBool = true; lastGeneratedElementType = COIN_TYPE;
									lastGeneratedElementPos = lastCoinPos;
									break;
								}
							}
							// When every coin in the chosen pool is busy, the position is still
							// recorded and counted as a laid coin. This keeps the run's spacing
							// and shape, and the loop then ends for this frame.
							if(!auxBool)
							{
								lastCoinPos = newPos;
								coinsGenCount++;
								auxBool = true; lastGeneratedElementType = COIN_TYPE;
								lastGeneratedElementPos = lastCoinPos;
								break;
							}                            
						} else
						{
							// A blocked coin ends this frame's run. lastCoinPos is pulled to the
							// last spawn of any kind, which moves the starting point for the next
							// coin.
							lastCoinPos = lastGeneratedElementPos;
							coinsGenContinous = false;
						}
					}
				}
			} else
			{
				// The run has grown past DEFAULT_COINS_GEN_LENGHT. The state resets, a new random
				// shape is chosen, and this run's last coin becomes the reference for the
				// DEFAULT_COINS_GEN_DIST wait before the next run.
				sinAcc = 0;
				coinsGenCount = 0;
				startCoinsGen = false;
				coinsGenContinous = true;
				coinsGenMode = UnityEngine.Random.Range(0, 8);
				if(coinsGenMode == COINS_MODE_WAVE_CT || coinsGenMode == COINS_MODE_WAVE_LX || coinsGenMode == COINS_MODE_WAVE_RX)
				{
					waveModeStarted = true;
				}
				lastCoinsGenerationPos = lastCoinPos;
				firstCoinPos = lastCoinPos;
				DEFAULT_DIST_BTW_COINS = 4f;
			}
		}
	}

	public virtual void GenerateBoss( int type , Vector3 pos  )
	{
	}

	/// <summary>
	/// Drops at most one bonus at pos. A roll of 0–100 is checked against cumulative bands in this
	/// order: nothing, coin, axe, boomerang, spear, torch, stone, girl. For TYPE_HUT the configured
	/// weights apply directly, and the axe band exists only while the axe is enabled. Other object
	/// types cannot drop a girl; instead the girl weight is shared out among the other bands.
	/// </summary>
	public virtual void GenerateRandomBonus( int objectType , Vector3 pos  )
	{
		int randomProb = UnityEngine.Random.Range(0, 100 + 1);
		BonusHandler auxBonusHandler1 = null;
		BonusHandler[] bonusList = null;
		int prob2 = 0;
		int prob3 = 0;
		int prob4 = 0;
		int prob5 = 0;
		int prob6 = 0;
		int prob7 = 0;
		int prob8 = 0;
		int prob9 = 0;
		int auxCalc = 0;
		int bonusKindCount = 0;
		if(objectType == ElementHandler.TYPE_HUT)
		{
			prob2 = LevelsConfigurator.RND_NONE_PROB;
			prob3 = prob2 + LevelsConfigurator.RND_COIN_PROB;
			if(PlayerHandler.axeEnabled)
			{
				prob4 = prob3 + LevelsConfigurator.RND_WPN_AXE_PROB;
			} else
			{
				prob4 = prob3;
			}
			prob5 = prob4 + LevelsConfigurator.RND_WPN_BOOMERANG_PROB;
			prob6 = prob5 + LevelsConfigurator.RND_WPN_SPEAR_PROB;
			prob7 = prob6 + LevelsConfigurator.RND_WPN_TORCH_PROB;
			prob8 = prob7 + LevelsConfigurator.RND_WPN_STONE_PROB;
			prob9 = prob8 + LevelsConfigurator.RND_GIRL_PROB;
		} else
		{
			// The girl weight is split with integer division among the "nothing" band and each
			// kind whose weight is above zero, and the share is added to each of them. Example
			// with nothing 20, coin 30, axe 10, girl 12, everything else 0 and the axe enabled:
			// three kinds share 12, 4 each, giving bands 0–24, 25–58 and 59–72. Rolls of 73–100
			// drop nothing.
			auxCalc = LevelsConfigurator.RND_GIRL_PROB;
			bonusKindCount = 1;
			if(LevelsConfigurator.RND_COIN_PROB > 0)
			{
				bonusKindCount++;
			}
			if(LevelsConfigurator.RND_WPN_AXE_PROB > 0)
			{
				bonusKindCount++;
			}
			if(LevelsConfigurator.RND_WPN_BOOMERANG_PROB > 0)
			{
				bonusKindCount++;
			}
			if(LevelsConfigurator.RND_WPN_SPEAR_PROB > 0)
			{
				bonusKindCount++;
			}
			if(LevelsConfigurator.RND_WPN_TORCH_PROB > 0)
			{
				bonusKindCount++;
			}
			if(LevelsConfigurator.RND_WPN_STONE_PROB > 0)
			{
				bonusKindCount++;
			}
			auxCalc /= bonusKindCount;
			prob2 = LevelsConfigurator.RND_NONE_PROB + auxCalc;
			if(LevelsConfigurator.RND_COIN_PROB > 0)
			{
				prob3 = prob2 + LevelsConfigurator.RND_COIN_PROB + auxCalc;
			} else
			{
				prob3 = prob2;
			}
			if(PlayerHandler.axeEnabled && LevelsConfigurator.RND_WPN_AXE_PROB > 0)
			{
				prob4 = prob3 + LevelsConfigurator.RND_WPN_AXE_PROB + auxCalc;
			} else
			{
				prob4 = prob3;
			}
			if(LevelsConfigurator.RND_WPN_BOOMERANG_PROB > 0)
			{
				prob5 = prob4 + LevelsConfigurator.RND_WPN_BOOMERANG_PROB + auxCalc;
			} else
			{
				prob5 = prob4;
			}
			if(LevelsConfigurator.RND_WPN_SPEAR_PROB > 0)
			{
				prob6 = prob5 + LevelsConfigurator.RND_WPN_SPEAR_PROB + auxCalc;
			} else
			{
				prob6 = prob5;
			}
			if(LevelsConfigurator.RND_WPN_TORCH_PROB > 0)
			{
				prob7 = prob6 + LevelsConfigurator.RND_WPN_TORCH_PROB + auxCalc;
			} else
			{
				prob7 = prob6;
			}
			if(LevelsConfigurator.RND_WPN_STONE_PROB > 0)
			{
				prob8 = prob7 + LevelsConfigurator.RND_WPN_STONE_PROB + auxCalc;
			} else
			{
				prob8 = prob7;
			}
			prob9 = prob8;
		}
		// The drop height always comes from currentYGenPos; the caller's y is replaced.
		pos.y = currentYGenPos;      
		if(randomProb >= 0 && randomProb <= prob2)
		{
			return;
		} else if(randomProb > prob2 && randomProb <= prob3)
		{
			// The coin tier uses the same coinsLevel table as the coin stage in Update. The first
			// free coin in that tier is placed unrotated, and if all are busy nothing drops.
			auxCalc = UnityEngine.Random.Range(1, 100 + 1);
			if(LoopHandler.coinsLevel == 1)
			{
				bonusList = bonusCoin01List;
			} else if(LoopHandler.coinsLevel == 2)
			{
				if(auxCalc <= 90)
				{
					bonusList = bonusCoin01List;
				} else
				{
					bonusList = bonusCoin02List;
				}
			} else if(LoopHandler.coinsLevel == 3)
			{
				if(auxCalc <= 75)
				{
					bonusList = bonusCoin01List;
				} else if(auxCalc <= 90)
				{
					bonusList = bonusCoin02List;
				} else
				{
					bonusList = bonusCoin03List;
				}
			} else if(LoopHandler.coinsLevel == 4)
			{
				if(auxCalc <= 70)
				{
					bonusList = bonusCoin01List;
				} else if(auxCalc <= 85)
				{
					bonusList = bonusCoin02List;
				} else if(auxCalc <= 95)
				{
					bonusList = bonusCoin03List;
				} else
				{
					bonusList = bonusCoin04List;
				}
			} else if(LoopHandler.coinsLevel == 5)
			{
				if(auxCalc <= 50)
				{
					bonusList = bonusCoin01List;
				} else if(auxCalc <= 70)
				{
					bonusList = bonusCoin02List;
				} else if(auxCalc <= 85)
				{
					bonusList = bonusCoin03List;
				} else if(auxCalc <= 95)
				{
					bonusList = bonusCoin04List;
				} else
				{
					bonusList = bonusCoin05List;
				}
			} else if(LoopHandler.coinsLevel == 6)
			{
				if(auxCalc <= 40)
				{
					bonusList = bonusCoin01List;
				} else if(auxCalc <= 70)
				{
					bonusList = bonusCoin02List;
				} else if(auxCalc <= 85)
				{
					bonusList = bonusCoin03List;
				} else if(auxCalc <= 95)
				{
					bonusList = bonusCoin04List;
				} else
				{
					bonusList = bonusCoin05List;
				}
			}               
			foreach (BonusHandler bonusHandler in bonusList)
			{
				auxBonusHandler1 = bonusHandler;
				if(auxBonusHandler1.isFree)
				{
					auxBonusHandler1.InitElement(pos, new Vector3(0f, 0f, 0f));
					break;
				}
			}
		} else if(randomProb > prob3 && randomProb <= prob4)
		{
			// Each weapon drop is allowed only once its timer reaches the configured TTL in
			// seconds. The timer resets on the grant even if the single pooled slot is busy and
			// nothing appears. Before the TTL, the drop is skipped and no other band is tried.
			if(!(wpnAxeTimer < LevelsConfigurator.RND_WPN_AXE_TTL))
			{
				wpnAxeTimer = 0;
				foreach (BonusHandler bonusHandler in bonusGunList)
				{
					auxBonusHandler1 = bonusHandler;
					if(auxBonusHandler1.isFree)
					{
						auxBonusHandler1.InitElement(pos, new Vector3(0f, 0f, 0f));
						break;
					}
				}
			} else
			{
				return;
			}            
		} else if(randomProb > prob4 && randomProb <= prob5)
		{
			// Bands map to pools as follows: boomerang to the machine-gun pool, spear to plasma
			// gun, torch to bazooka, and stone to flame thrower.
			if(!(wpnBoomerangTimer < LevelsConfigurator.RND_WPN_BOOMERANG_TTL))
			{
				wpnBoomerangTimer = 0;
				foreach (BonusHandler bonusHandler in bonusMachineGunList)
				{
					auxBonusHandler1 = bonusHandler;
					if(auxBonusHandler1.isFree)
					{
						auxBonusHandler1.InitElement(pos, new Vector3(0f, 0f, 0f));
						break;
					}
				}
			} else
			{
				return;
			}            
		} else if(randomProb > prob5 && randomProb <= prob6)
		{
			if(!(wpnSpearTimer < LevelsConfigurator.RND_WPN_SPEAR_TTL))
			{
				wpnSpearTimer = 0;
				foreach (BonusHandler bonusHandler in bonusPlasmaGunList)
				{
					auxBonusHandler1 = bonusHandler;
					if(auxBonusHandler1.isFree)
					{
						auxBonusHandler1.InitElement(pos, new Vector3(0f, 0f, 0f));
						break;
					}
				}
			} else
			{
				return;
			}
		} else if(randomProb > prob6 && randomProb <= prob7)
		{
			if(!(wpnTorchTimer < LevelsConfigurator.RND_WPN_TORCH_TTL))
			{
				wpnTorchTimer = 0;
				foreach (BonusHandler bonusHandler in bonusBazookaList)
				{
					auxBonusHandler1 = bonusHandler;
					if(auxBonusHandler1.isFree)
					{
						auxBonusHandler1.InitElement(pos, new Vector3(0f, 0f, 0f));
						break;
					}
				}
			} else
			{
				return;
			}            
		} else if(randomProb > prob7 && randomProb <= prob8)
		{
			if(!(wpnStoneTimer < LevelsConfigurator.RND_WPN_STONE_TTL))
			{
				wpnStoneTimer = 0;
				foreach (BonusHandler bonusHandler in bonusFlameThrowerList)
				{
					auxBonusHandler1 = bonusHandler;
					if(auxBonusHandler1.isFree)
					{
						auxBonusHandler1.InitElement(pos, new Vector3(0f, 0f, 0f));
						break;
					}
				}
			} else
			{
				return;
			}            
		} else if(randomProb > prob8 && randomProb <= prob9)
		{
			// A girl slot is picked at random. If it is busy, the next slot in the order 0→1→2→0
			// is tried once, and if that one is busy too, nothing drops.
			if(!(girlTimer < LevelsConfigurator.RND_GIRL_TTL))
			{
				girlTimer = 0;   
				auxCalc = UnityEngine.Random.Range(0, 3);
				auxBonusHandler1 = bonusGirlList[auxCalc];
				if(auxBonusHandler1.isFree)
				{
					auxBonusHandler1.InitElement(pos, new Vector3(0f, 0f, 0f));
				} else
				{
					if(auxCalc == 0)
					{
						auxBonusHandler1 = bonusGirlList[1];
						if(auxBonusHandler1.isFree)
						{
							auxBonusHandler1.InitElement(pos, new Vector3(0f, 0f, 0f));
						}
					} else if(auxCalc == 1)
					{
						auxBonusHandler1 = bonusGirlList[2];
						if(auxBonusHandler1.isFree)
						{
							auxBonusHandler1.InitElement(pos, new Vector3(0f, 0f, 0f));
						}
					} else if(auxCalc == 2)
					{
						auxBonusHandler1 = bonusGirlList[0];
						if(auxBonusHandler1.isFree)
						{
							auxBonusHandler1.InitElement(pos, new Vector3(0f, 0f, 0f));
						}
					}
				}
			} else
			{
				return;
			}            
		} else
		{
			return;
		}
	}
	
	/// <summary>
	/// Stops generation and returns every field to its initial value. The static ones
	/// (generationEnabled false, currentYGenPos 0, coin spacing 4) change for every instance. The
	/// pool arrays are only set to null and no instance is destroyed here. Init must run again, and
	/// SetGenPoint must be called again, before Update generates anything.
	/// </summary>
	public virtual void  Clear()
	{
		enabled = false;
		genPointTransform = null;        
		generationEnabled = false;
		currentYGenPos = 0;
		lastGeneratedElementType = 0;
		lastGeneratedElementPos = DEFAULT_POINT;
		caveman01List = null;
		caveman02List = null;
		caveman03List = null;
		ptero01List = null;
		ptero02List = null;
		ptero03List = null;
		trice01List = null;
		trice02List = null;
		trex01List = null;
		trex02List = null;
		trex03List = null;
		hutList = null;
		campFireList = null;
		smallRockList = null;
		largeRockList = null;
		plantList = null;
		crystals01List = null;
		crystals02List = null;
		bonusCoin01List = null;
		bonusCoin02List = null;
		bonusCoin03List = null;
		bonusCoin04List = null;
		bonusCoin05List = null;
		bonusStarList = null;
		bonusMagnetList = null;
		bonusGirlList = null;
		bonusGunList = null;
		bonusMachineGunList = null;
		bonusPlasmaGunList = null;
		bonusBazookaList = null;
		bonusFlameThrowerList = null;
		lastEnemyPos = DEFAULT_POINT;
		lastObstaclePos = DEFAULT_POINT;
		lastObstacleDynPos = DEFAULT_POINT;
		sinAcc = 0;
		coinsGenCount = 0;
		startCoinsGen = false;
		coinsGenContinous = true;
		coinsGenMode = COINS_MODE_CENTER;
		waveModeStarted = false;
		firstCoinPos = DEFAULT_POINT;
		lastCoinPos = DEFAULT_POINT;
		lastStarPos = DEFAULT_POINT;
		lastMagnetPos = DEFAULT_POINT;
		lastAxePos = DEFAULT_POINT;
		lastCoinsGenerationPos = DEFAULT_POINT;
		// Restores the shared coin spacing in case Clear runs in the middle of a wave, when it is
		// 1.
		DEFAULT_DIST_BTW_COINS = 4f;
		coinTimer = 0;
		girlTimer = 0f;
		wpnAxeTimer = 0f;
		wpnBoomerangTimer = 0f;
		wpnSpearTimer = 0f;
		wpnTorchTimer = 0f;
		wpnStoneTimer = 0f;
	}
	
	public virtual void  Main()
	{
	}

}

/*
 * Trigger that switches the linked enemy's subState to EnemyHandler.RUN when a player-layer
 * collider enters it, but only while boundingType equals TYPE_UP.
 */
using UnityEngine;
using System;

[Serializable]
public class BoundingHandler : MonoBehaviour
{
	[NonSerialized]
	public static int TYPE_UP = 0;

	public int boundingType;

	public Transform objectTransform;
	public Transform parentTransform;

	public EnemyHandler enemyScript;
	
	public virtual void InitElement ()
	{	
		
	}
	
	// Use this for initialization
	public virtual void Start ()
	{
		objectTransform = transform;
		parentTransform = transform.parent;
	}
	
	public virtual void OnTriggerEnter(Collider other)
	{
		int otherLayer = other.gameObject.layer;

		if(otherLayer == StageHandler.PLAYER)
		{
			// boundingType defaults to 0, which matches TYPE_UP.
			if(boundingType == TYPE_UP)
				enemyScript.subState = EnemyHandler.RUN;
		}
	}
}

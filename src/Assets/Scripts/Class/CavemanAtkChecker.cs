/*
 * Sets the linked enemy's shootTimer to -10000 when a hut element on the ENEMY_02 layer enters
 * this trigger.
 */
using UnityEngine;
using System;

[Serializable]
public class CavemanAtkChecker : MonoBehaviour
{
	public EnemyHandler enemyScript;

	public virtual void OnTriggerEnter(Collider other)
	{
		int otherLayer = other.gameObject.layer;
		
		if(otherLayer == StageHandler.ENEMY_02)
		{
			ElementHandler tempElement =  (ElementHandler)other.GetComponent(typeof(ElementHandler));
					
			// Colliders without an ElementHandler give null and are ignored.
			if(tempElement != null)
			{
				if(tempElement.type == ElementHandler.TYPE_HUT)
					enemyScript.shootTimer = -10000;	
			}
		}
	}
}

using System;
using UnityEngine;

[Serializable]
public class VisibilityHandler : MonoBehaviour
{
	/// <summary>
	/// This variable keeps a pointer to <c>EnemyHandler script</c>. Just used to update <c>EnemyHandler isVisible</c>
	/// </summary>
	public EnemyHandler enemyScript;
	/// <summary>
	/// This variable keeps a pointer to <c>EnemyShootHandler script</c>. Just used to update <c>EnemyShootHandler isVisible</c>
	/// </summary>
	public EnemyShootHandler enemyShootScript;
	/// <summary>
	/// This variable keeps a pointer to <c>ElementHandler script</c>. Just used to update <c>ElementHandler isVisible</c>
	/// </summary>
	public ElementHandler elementScript;
	/// <summary>
	/// This variable keeps a pointer to <c>BonusHandler script</c>. Just used to update <c>BonusHandler isVisible</c>
	/// </summary>
	public BonusHandler bonusScript;
	/// <summary>
	/// This variable keeps a pointer to <c>RagdollHandler script</c>. Just used to update <c>RagdollHandler isVisible</c>
	/// </summary>
	public RagdollHandler ragdollScript;
	
	
	
	/// <summary>
	/// Only the first assigned script in this chain is updated, so each object should set just one
	/// reference.
	/// </summary>
	public void OnBecameVisible()
	{
		if(enemyScript != null)
		{
			if(!enemyScript.isVisible)
				enemyScript.isVisible = true;
		}
		else if(enemyShootScript != null)
		{
			if(!enemyShootScript.isVisible)
				enemyShootScript.isVisible = true;
		}
		else if(elementScript != null)
		{
			if(!elementScript.isVisible)
				elementScript.isVisible = true;
		}
		else if(bonusScript != null)
		{
			if(!bonusScript.isVisible)
				bonusScript.isVisible = true;
		}
		else if(ragdollScript != null)
		{
			if(!ragdollScript.isVisible)
				ragdollScript.isVisible = true;
		}
	}
	
	/// <summary>
	/// Only objects already marked visible are freed. EnemyShootHandler.FreeElement clears
	/// isVisible, so a later invisible event does nothing. A ragdoll is only flagged with
	/// toDestroy.
	/// </summary>
	public void OnBecameInvisible()
	{
		
		if(enemyScript != null)
		{
			if(enemyScript.isVisible)
				enemyScript.FreeElement();
		}
		else if(enemyShootScript != null)
		{
			if(enemyShootScript.isVisible)
				enemyShootScript.FreeElement();
		}
		
		else if(elementScript != null)
		{	 
			if(elementScript.isVisible)
				elementScript.FreeElement();
		}
		else if(bonusScript != null)
		{
			if(bonusScript.isVisible)
				bonusScript.FreeElement();
		}
		else if(ragdollScript != null)
		{
			if(ragdollScript.isVisible)
				ragdollScript.toDestroy = true;
		}
	}

}

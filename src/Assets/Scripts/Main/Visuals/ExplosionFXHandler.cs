/*
 * Animates an explosion mesh. While LIVE it grows uniformly at 16 units per second, raises the
 * "_TintColor" alpha by 2.5 per second and scrolls the texture upward, until x scale reaches 6 for
 * type NONE or 10 for MEGABOMB. It then goes DEAD and shrinks and fades at the same rates. At zero
 * scale a NONE object is destroyed, while a MEGABOMB one is zeroed, set LIVE again and deactivated
 * so that reactivating it replays the effect. Start caches the transform, the renderer and the
 * starting tint color, which Update keeps changing.
 */
using UnityEngine;

[System.Serializable]
public class ExplosionFXHandler : MonoBehaviour
{
	public static int NONE = 0;
	public static int LIVE = 1;
	public static int DEAD = 2;
	
	public static int MEGABOMB = 1;
	
	public int type;
	private int state;
	
	private Transform objectTransform;
	private Renderer objectRenderer;
	private Color colorExplosion;
	
	public ExplosionFXHandler()
	{
		state = LIVE;
	}
	
	public virtual void Start()
	{
		objectTransform = transform;
		objectRenderer = renderer;
		colorExplosion = objectRenderer.material.GetColor("_TintColor");
	}
	public virtual void Update()
	{
		if (LoopHandler.gameInPause)
		{
			return;
		}
		float dt = Time.deltaTime;
		if (dt>0.0625f)
		{
			dt = 0.0625f;
		}
		
		if (state==LIVE) 
		{
			// Starting from scale 0, reaching 6 takes 0.375 s and reaching 10 takes 0.625 s.
			if ((objectTransform.localScale.x>=6 && type==NONE) || (objectTransform.localScale.x>=10 && type==MEGABOMB))
			{
				state = DEAD;
			}
			else
			{
				Vector3 scale = objectTransform.localScale;
				scale.x += dt*16;
				scale.z = scale.x;
				scale.y = scale.x;
				objectTransform.localScale = scale;
				
				colorExplosion.a = Mathf.Clamp(colorExplosion.a+2.5f*dt, 0, 1);
				objectRenderer.material.SetColor("_TintColor", colorExplosion);
				
				Vector2 offset = objectRenderer.material.mainTextureOffset;
				offset.y += dt*3;
				objectRenderer.material.mainTextureOffset = offset;
				// Wraps the offset back into range; with dt capped at 0.0625 a step adds at most
				// 0.1875, so one subtraction is enough.
				if (objectRenderer.material.mainTextureOffset.y>1)
				{
					offset = objectRenderer.material.mainTextureOffset;
					offset.y -= 1;
					objectRenderer.material.mainTextureOffset = offset;
				}
			}
		}
		else if (state==DEAD) 
		{
			if (objectTransform.localScale.x<=0)
			{
				if (type==NONE)
				{
					Object.Destroy(gameObject);
				}
				else
				{
					Vector3 scale = objectTransform.localScale;
					scale.z = 0;
					scale.y = 0;
					scale.x = 0;
					objectTransform.localScale = scale;
					
					colorExplosion.a = 0;
					objectRenderer.material.SetColor("_TintColor", colorExplosion);
					
					// State is reset before deactivation because Start does not run again when the
					// object is reactivated.
					state = LIVE;
					gameObject.SetActive(false);
				}
			}
			else
			{
				Vector3 scale = objectTransform.localScale;
				// Clamping at 0 lets the next frame see exactly 0 and take the finishing branch.
				scale.x = Mathf.Clamp(objectTransform.localScale.x - dt*16, 0, 10);
				scale.z = scale.x;
				scale.y = scale.x;
				objectTransform.localScale = scale;
				
				colorExplosion.a -= dt*2.5f;
				objectRenderer.material.SetColor("_TintColor", colorExplosion);
				
				Vector2 offset = objectRenderer.material.mainTextureOffset;
				offset.y += dt*3;
				objectRenderer.material.mainTextureOffset = offset;
				if (objectRenderer.material.mainTextureOffset.y>1)
				{
					offset = objectRenderer.material.mainTextureOffset;
					offset.y -= 1;
					objectRenderer.material.mainTextureOffset = offset;
				}
			}
		}
	}
}

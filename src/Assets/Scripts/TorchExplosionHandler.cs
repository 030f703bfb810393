/*
 * Animates one explosion effect. InitElement places it at a world point under torchShootTransform
 * with a small scale and faint tint. Update then grows it and raises its alpha until its scale
 * reaches maxSize, then shrinks and fades it until it deactivates its GameObject. The texture
 * offset scrolls in both phases, and nothing moves while LoopHandler.gameInPause is set.
 */
using System;
using UnityEngine;

[Serializable]
public class TorchExplosionHandler : MonoBehaviour
{
	[NonSerialized]
	public static int LIVE = 1;

	[NonSerialized]
	public static int DEAD = 2;

	public int state = LIVE;

	private Transform objectTransform;

	private Renderer objectRenderer;

	public float maxSize;

	public float scaleSpeed;

	private Color colorExplosion;

	private Vector3 tmpVec = Vector3.zero;

	public Transform torchShootTransform;

	/// <summary>
	/// Must run before Update, because it stores the transform and renderer that Update uses. It
	/// turns the collider back on and sets the target size.
	/// </summary>
	public virtual void InitElement(float x, float y, float z, float size)
	{
		state = LIVE;
		if (!base.collider.enabled)
		{
			base.collider.enabled = true;
		}
		if (objectTransform == null)
		{
			objectTransform = base.transform;
		}
		if (objectRenderer == null)
		{
			objectRenderer = base.renderer;
		}
		objectTransform.parent = torchShootTransform;
		colorExplosion = objectRenderer.material.GetColor("_TintColor");
		colorExplosion.a = 0.1f;
		objectRenderer.material.SetColor("_TintColor", colorExplosion);
		// Uniform start scale of 0.3. If size is 0.3 or less, the first live Update switches
		// straight to DEAD.
		tmpVec.x = (tmpVec.y = (tmpVec.z = 0.3f));
		objectTransform.localScale = tmpVec;
		tmpVec.x = x;
		tmpVec.y = y;
		tmpVec.z = z;
		objectTransform.position = tmpVec;
		maxSize = size;
	}

	public virtual void Update()
	{
		if (LoopHandler.gameInPause)
		{
			return;
		}
		float dt = Time.deltaTime;
		if (dt > 0.0625f)
		{
			dt = 0.0625f;
		}
		if (state == LIVE)
		{
			// On the first live frame the effect moves up to the parent of torchShootTransform, so
			// it no longer follows that transform.
			if (objectTransform.parent != torchShootTransform.parent)
			{
				objectTransform.parent = torchShootTransform.parent;
			}
			if (objectTransform.localScale.x >= maxSize)
			{
				state = DEAD;
			}
			else
			{
				Vector3 localScale = objectTransform.localScale;
				localScale.x = objectTransform.localScale.x + dt * scaleSpeed;
				localScale.z = localScale.x;
				localScale.y = localScale.x;
				objectTransform.localScale = localScale;
				// Starting from 0.1, alpha rises 2.5 per second and reaches 1 after about 0.36 s.
				colorExplosion.a = Mathf.Clamp(colorExplosion.a + 2.5f * dt, 0f, 1f);
				objectRenderer.material.SetColor("_TintColor", colorExplosion);
				Vector2 offset = objectRenderer.material.mainTextureOffset;
				// Scrolls the texture 3 units per second and wraps the offset back by 1 once it
				// passes 1.
				offset.y = objectRenderer.material.mainTextureOffset.y + dt * 3f;
				objectRenderer.material.mainTextureOffset = offset;
				if (objectRenderer.material.mainTextureOffset.y > 1f)
				{
					offset = objectRenderer.material.mainTextureOffset;
					offset.y -= 1f;
					objectRenderer.material.mainTextureOffset = offset;
				}
			}
		}
		else if (state == DEAD)
		{
			if (objectTransform.localScale.x <= 0f)
			{
				base.gameObject.SetActive(false);
			}
			else
			{
				// Shrinks at the same scaleSpeed it grew with. The GameObject is turned off once
				// the scale is zero or below.
				tmpVec.x = objectTransform.localScale.x - dt * scaleSpeed;
				tmpVec.y = (tmpVec.z = tmpVec.x);
				objectTransform.localScale = tmpVec;
				colorExplosion.a -= dt * 2.5f;
				objectRenderer.material.SetColor("_TintColor", colorExplosion);
				Vector2 offset = objectRenderer.material.mainTextureOffset;
				offset.y = objectRenderer.material.mainTextureOffset.y + dt * 3f;
				objectRenderer.material.mainTextureOffset = offset;
				if (objectRenderer.material.mainTextureOffset.y > 1f)
				{
					offset = objectRenderer.material.mainTextureOffset;
					offset.y -= 1f;
					objectRenderer.material.mainTextureOffset = offset;
				}
			}
		}
	}

	public virtual void Main()
	{
	}
}

/*
 * Plays a scale-and-fade animation on one text mesh, and what it does after fading in depends on
 * the public type. Type 0 finishes at once, type 1 holds for waitTTL seconds and then fades out,
 * and type 2 waits until PlayerHandler sets enableTRex, enableTriceratops or enablePtero and then
 * fades out. Init picks the starting state and sets scale and acceleration to match it. Update
 * advances the animation by LoopHandler.BestDT of the frame time. COMPLETE_FADE_OUT leads to
 * Clear, which disables the component.
 */
using System;
using UnityEngine;

/*
 * SimpleTextHandler
 */

[System.Serializable]
public class SimpleTextHandler : MonoBehaviour
{
	[NonSerialized] public static int NONE = -1;
	[NonSerialized] public static int START_FADE_IN = 0;
	[NonSerialized] public static int COMPLETE_FADE_IN = 1;
	[NonSerialized] public static int START_FADE_OUT = 2;
    [NonSerialized] public static int COMPLETE_FADE_OUT = 3;
    [NonSerialized] public static int DONE = 4;
	
	public int state = NONE;
	/// <summary>
	/// The code's own labels are 0 title screen, 1 logo and 2 level trailer. Types of 1 or more
	/// hide the renderer in Init and Clear.
	/// </summary>
	public int type = NONE;
	/// <summary>
	/// Seconds to hold at full opacity. It is read only for type 1.
	/// </summary>
	public float waitTTL;
	private float acceleration;
	private float timer;
	
	// Text Animation
	public Transform textTransform;
	
	private MeshRenderer textRenderer;
	
	public virtual void Awake()
	{
		textRenderer = (MeshRenderer)textTransform.renderer;
	}

	/*
	 * Init
	 */
	public virtual void Init(int fadeState)
	{
		enabled = true;
		
		state = fadeState;
		
		// Level trailer
		if(type >= 1)
		{
			textRenderer.enabled = false;
		}
		
		if(fadeState == START_FADE_IN)
		{
			// Scale falls 10 per second from 5, so it reaches 1 after 0.4 s. Alpha rises 0.75 per
			// second, so it is about 0.3 at that point, and COMPLETE_FADE_IN raises the rest at 4
			// per second.
			acceleration = 5.0f;
			
			textTransform.localScale = new Vector3(5.0f, 5.0f, 5.0f);
			
			textRenderer.enabled = true;
			float alpha = 0.0f;
			Color tempAlpha = textRenderer.material.color;
			tempAlpha.a = alpha;
			textRenderer.material.color = tempAlpha;
		}
		else if(fadeState == START_FADE_OUT)
		{
			acceleration = 1.0f;
			
			textTransform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		}
		else
		{
			acceleration = 1.0f;
		}
		
		timer = 0.0f;
	}

	/*
	 * Update
	 */
	public virtual void Update()
	{
		float t = LoopHandler.BestDT(Time.deltaTime);
		
		// Simple fade in animation
		if(state == START_FADE_IN)
		{
			if(LoopHandler.gameBestQuality > 0)
			{
				acceleration -= (t * 10.0f);
				
				float alpha = textRenderer.material.color.a + (t * 0.75f);
				Color tempAlpha = textRenderer.material.color;
				tempAlpha.a = alpha;
				textRenderer.material.color = tempAlpha;
				
				textTransform.localScale = new Vector3(acceleration, acceleration, acceleration);
				
				if(textTransform.localScale.x <= 1.0f)
				{
					state = COMPLETE_FADE_IN;
					textTransform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
				}
			}
			else
			{
				state = COMPLETE_FADE_IN;
				textTransform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
				
				float alpha = 1.0f;
				Color tempAlpha = textRenderer.material.color;
				tempAlpha.a = alpha;
				textRenderer.material.color = tempAlpha;
			}
		}
		// Simple fade out animation
		else if(state == START_FADE_OUT)
		{
			if(LoopHandler.gameBestQuality > 0)
			{
				// Scale falls 2.5 per second from 1 and reaches 0 after 0.4 s. Alpha is not
				// changed here, so the text vanishes by shrinking.
				acceleration-= (t * 2.5f);
				
				textTransform.localScale = new Vector3(acceleration, acceleration, acceleration);
				
				if(textTransform.localScale.x <= 0)
				{
					state = COMPLETE_FADE_OUT;
					textTransform.localScale = new Vector3(0, 0, 0);
				}
			}
			else
			{
				state = COMPLETE_FADE_OUT;
				textTransform.localScale = new Vector3(0, 0, 0);
				
				float alpha = 0;
				Color tempAlpha = textRenderer.material.color;
				tempAlpha.a = alpha;
				textRenderer.material.color = tempAlpha;
			}
		}
		else if(state == COMPLETE_FADE_IN)
		{
			if(LoopHandler.gameBestQuality > 0)
			{
				if(textRenderer.material.color.a < 1.0f)
				{
					float alpha = textRenderer.material.color.a + (t * 4.0f);
					Color tempAlpha = textRenderer.material.color;
					tempAlpha.a = alpha;
					textRenderer.material.color = tempAlpha;
				}
				else
				{
					if(textRenderer.material.color.a != 1.0f)
					{
						float alpha = 1.0f;
						Color tempAlpha = textRenderer.material.color;
						tempAlpha.a = alpha;
						textRenderer.material.color = tempAlpha;
					}
				}
			}
			
			/* Title screen */
			if(textRenderer.material.color.a == 1.0f && type == 0)
			{
				state = DONE;
			}
			/* Logo */
			else if(textRenderer.material.color.a == 1.0f && type == 1)
			{
				// The timer only runs once alpha is exactly 1, so the hold starts after the
				// fade-in has finished.
				timer+= t;
				
				if(timer >= waitTTL)
				{
					timer = 0;
					state = START_FADE_OUT;
				}
			}
			/* Level trailer */
			else if(textRenderer.material.color.a == 1.0f && type == 2)
			{
				// IF PLAYER START RUNNING THEN FADE OUT LEVEL TRAILER
				if(PlayerHandler.enableTRex || PlayerHandler.enableTriceratops || PlayerHandler.enablePtero)
				{
					state = START_FADE_OUT;
				}
			}
		}
		else if(state == COMPLETE_FADE_OUT)
		{
			// Clear then sets state to NONE, so DONE does not last past this frame.
			state = DONE;
			
			Clear();
		}
	}
	
	/*
	 * Clear
	 */
	public virtual void Clear()
	{
		enabled = false;
		
		state = NONE;

		// Type 0 text stays visible after Clear. Only types of 1 or more are hidden.
		if(type >= 1)
		{
			// Level trailer
			textRenderer.enabled = false;
		}
	}

	/*
	 * OnDisable
	 */
	public virtual void OnDisable()
	{
		Clear();
	}

	/*
	 * Main
	 */
	public virtual void Main ()
	{
		
	}
}

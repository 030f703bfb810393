/*
 * Plays a notification of one or two text meshes, where each message fades in while shrinking from
 * scale 2 to 1, holds for 1.5 seconds, then fades out while growing back to 2. Init resets alpha
 * and scale on both texts and starts the state machine; InitAdvanced sets text and colours first
 * and then calls Init. Update moves through the states each frame and does nothing while
 * LoopHandler.gameInPause is set. With TYPE_NOTIFY_01 the second message follows the first, and
 * any other type ends at DONE after the first. When LoopHandler.gameBestQuality is not above zero,
 * each animated state jumps straight to its end values.
 */
using System;
using UnityEngine;

/*
 * Simple2TextHandler
 */

[System.Serializable]
public class Simple2TextHandler : MonoBehaviour
{
	/// <summary>
	/// States in the order Update moves through them. NONE holds before Init and after Clear.
	/// </summary>
	[NonSerialized] public static int NONE = -1;
	[NonSerialized] public static int MSG01_FADE_IN = 0;
	[NonSerialized] public static int MSG01_FADE_WAIT = 1;
    [NonSerialized] public static int MSG01_FADE_OUT = 2;
	[NonSerialized] public static int MSG02_FADE_IN = 3;
	[NonSerialized] public static int MSG02_FADE_WAIT = 4;
	[NonSerialized] public static int MSG02_FADE_OUT = 5;
    [NonSerialized] public static int DONE = 6;
	
	/// <summary>
	/// Only TYPE_NOTIFY_01 is compared, so any other value shows just the first message.
	/// </summary>
	[NonSerialized] public static int TYPE_NOTIFY_01 = 0;
	[NonSerialized] public static int TYPE_NOTIFY_02 = 1;
	
	public int state = NONE;
	private int type = NONE;
	/// <summary>
	/// Seconds spent in a wait state. It is reset on leaving each wait, so both holds last 1.5
	/// seconds.
	/// </summary>
	private float fadeWaitTimer;
	/// <summary>
	/// Current uniform scale of the message that is fading in. It is reset to 2 by Init and at the
	/// end of each wait.
	/// </summary>
	private float acceleration;
	
	// Text Animation
	public TextMesh textMsg01;
	public TextMesh textMsg02;
	public Transform textMsg01Transform;
	public Transform textMsg02Transform;
	
	private MeshRenderer textMsg01Renderer;
	private MeshRenderer textMsg02Renderer;
	
	public virtual void Awake()
	{
		// The transforms must be assigned before Awake, and each must carry a MeshRenderer for the
		// cast.
		textMsg01Renderer = (MeshRenderer)textMsg01Transform.renderer;
		textMsg02Renderer = (MeshRenderer)textMsg02Transform.renderer;
	}

	/*
	 * Init
	 */
	public virtual void Init(int notifyType)
	{
		// Enables the component so Update runs again after Clear has disabled it.
		enabled = true;
		
		state = MSG01_FADE_IN;
		
		type = notifyType;
		
		fadeWaitTimer = 0.0f;
		
		acceleration = 2.0f;
		
		// Notification 01
		textMsg01Renderer.gameObject.SetActive(true);
		textMsg01Renderer.enabled = true;
		
		// Both texts start fully transparent at scale 2, which is the start point of the fade-in.
		float alpha = 0.0f;
		Color tempAlpha = textMsg01Renderer.material.color;
		tempAlpha.a = alpha;
		textMsg01Renderer.material.color = tempAlpha;
		
		textMsg01Transform.localScale = new Vector3(2.0f, 2.0f, 2.0f);
		
		// Notification 02
		textMsg02Renderer.gameObject.SetActive(true);
		textMsg02Renderer.enabled = true;
		
		alpha = 0.0f;
		tempAlpha = textMsg02Renderer.material.color;
		tempAlpha.a = alpha;
		textMsg02Renderer.material.color = tempAlpha;
		
		textMsg02Transform.localScale = new Vector3(2.0f, 2.0f, 2.0f);
	}
	
	/*
	 * InitAdvanced
	 */
	public virtual void InitAdvanced(int notifyType, string msgText01, string msgText02, Color msgColor01, Color msgColor02)
	{
		textMsg01.text = msgText01;
		
		textMsg02.text = msgText02;
		
		// Init later sets alpha back to 0, so only the RGB part of these colours is kept.
		textMsg01Renderer.material.color = msgColor01;
		
		textMsg02Renderer.material.color = msgColor02;
		
		Init(notifyType);
	}

	/*
	 * Update
	 */
	public virtual void Update()
	{
		if(LoopHandler.gameInPause)
		{
			return;
		}
		
		// Caps the step at 0.0625 s, so one long frame advances the animation by at most that
		// much.
		float t = Time.deltaTime;
		if(t > 0.0625f)
		{
			t = 0.0625f;
		}
		
		if(state == MSG01_FADE_IN)
		{
			if(LoopHandler.gameBestQuality > 0)
			{
				// Scale falls 6 per second and alpha rises 1 per second. Going from 2 to 1 takes
				// about 0.17 s, so alpha is only about 0.17 on entering the wait. The wait state
				// raises the rest.
				acceleration -= t * 6.0f;
				
				float alpha = textMsg01Renderer.material.color.a + t;
				Color tempAlpha = textMsg01Renderer.material.color;
				tempAlpha.a = alpha;
				textMsg01Renderer.material.color = tempAlpha;
				
				textMsg01Transform.localScale = new Vector3(acceleration, acceleration, acceleration);
				
				if(textMsg01Transform.localScale.x <= 1.0f)
				{
					state = MSG01_FADE_WAIT;
					
					textMsg01Transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
				}
			}
			else
			{
				// On low quality the message appears at full size and opacity in one frame.
				state = MSG01_FADE_WAIT;
				
				textMsg01Transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
				
				float alpha = 1.0f;
				Color tempAlpha = textMsg01Renderer.material.color;
				tempAlpha.a = alpha;
				textMsg01Renderer.material.color = tempAlpha;
			}
		}
		else if(state == MSG01_FADE_WAIT)
		{
			fadeWaitTimer+= t;
			
			// The timer is checked before the alpha step, so alpha keeps rising during the hold
			// until it reaches 1.
			if(fadeWaitTimer >= 1.5f)
			{
				state = MSG01_FADE_OUT;
				
				fadeWaitTimer = 0.0f;
				
				acceleration = 2.0f;
			}
			
			if(LoopHandler.gameBestQuality > 0)
			{
				if(textMsg01Renderer.material.color.a < 1.0f)
				{
					float alpha = textMsg01Renderer.material.color.a + t;
					Color tempAlpha = textMsg01Renderer.material.color;
					tempAlpha.a = alpha;
					textMsg01Renderer.material.color = tempAlpha;
				}
				else
				{
					// Alpha can overshoot above 1 by one step, and this snaps it back to exactly
					// 1.
					if(textMsg01Renderer.material.color.a != 1.0f)
					{
						float alpha = 1.0f;
						Color tempAlpha = textMsg01Renderer.material.color;
						tempAlpha.a = alpha;
						textMsg01Renderer.material.color = tempAlpha;
					}
				}
			}
		}
		else if(state == MSG01_FADE_OUT)
		{
			if(LoopHandler.gameBestQuality > 0)
			{
				// Alpha falls 3 per second and scale grows 3 per second. From 1 to 2 takes about
				// 0.33 s, which brings alpha from 1 down to about 0.
				float alpha = textMsg01Renderer.material.color.a - (t * 3.0f);
				Color tempAlpha = textMsg01Renderer.material.color;
				tempAlpha.a = alpha;
				textMsg01Renderer.material.color = tempAlpha;
				
				textMsg01Transform.localScale = textMsg01Transform.localScale + new Vector3((t * 3.0f), (t * 3.0f), (t * 3.0f));
				
				// At scale 2 the first message is hidden and reset to its start values, ready for
				// a later Init.
				if(textMsg01Transform.localScale.x >= 2.0f)
				{
					if(type == TYPE_NOTIFY_01)
					{
						state = MSG02_FADE_IN;
					}
					else
					{
						state = DONE;
					}
					
					float fAlpha = 0.0f;
					Color fTempAlpha = textMsg01Renderer.material.color;
					fTempAlpha.a = fAlpha;
					textMsg01Renderer.material.color = fTempAlpha;
					
					textMsg01Transform.localScale = new Vector3(2.0f, 2.0f, 2.0f);
				}
			}
			else
			{
				if(type == TYPE_NOTIFY_01)
				{
					state = MSG02_FADE_IN;
				}
				else
				{
					state = DONE;
				}
				
				float alpha = 0.0f;
				Color tempAlpha = textMsg01Renderer.material.color;
				tempAlpha.a = alpha;
				textMsg01Renderer.material.color = tempAlpha;
				
				textMsg01Transform.localScale = new Vector3(2.0f, 2.0f, 2.0f);
			}
			
			// For TYPE_NOTIFY_01 the second message starts fading in while the first fades out. It
			// uses acceleration, which was reset to 2 at the end of the wait, and shrinks 3 per
			// second.
			if(type == TYPE_NOTIFY_01)
			{
				if(LoopHandler.gameBestQuality > 0)
				{
					acceleration -= (t * 3.0f);
					
					float alpha = textMsg02Renderer.material.color.a + t;
					Color tempAlpha = textMsg02Renderer.material.color;
					tempAlpha.a = alpha;
					textMsg02Renderer.material.color = tempAlpha;
					
					textMsg02Transform.localScale = new Vector3(acceleration, acceleration, acceleration);
					
					// This caps the second message at scale 1 without changing state.
					// MSG02_FADE_IN then goes on from whatever value acceleration has reached.
					if(textMsg02Transform.localScale.x <= 1.0f)
					{
						float fAlpha = 1.0f;
						Color fTempAlpha = textMsg02Renderer.material.color;
						fTempAlpha.a = fAlpha;
						textMsg02Renderer.material.color = fTempAlpha;
						
						textMsg02Transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
					}
				}
				else
				{
					float alpha = 1.0f;
					Color tempAlpha = textMsg02Renderer.material.color;
					tempAlpha.a = alpha;
					textMsg02Renderer.material.color = tempAlpha;
					
					textMsg02Transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
				}
			}
		}
		else if(state == MSG02_FADE_IN)
		{
			if(LoopHandler.gameBestQuality > 0)
			{
				// The second message shrinks at 3 per second, half the rate of the first.
				acceleration -= (t * 3.0f);
				
				float alpha = textMsg02Renderer.material.color.a + t;
				Color tempAlpha = textMsg02Renderer.material.color;
				tempAlpha.a = alpha;
				textMsg02Renderer.material.color = tempAlpha;
				
				textMsg02Transform.localScale = new Vector3(acceleration, acceleration, acceleration);
				
				if(textMsg02Transform.localScale.x <= 1.0f)
				{
					state = MSG02_FADE_WAIT;
					
					textMsg02Transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
				}
			}
			else
			{
				state = MSG02_FADE_WAIT;
				
				textMsg02Transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
				
				float alpha = 1.0f;
				Color tempAlpha = textMsg02Renderer.material.color;
				tempAlpha.a = alpha;
				textMsg02Renderer.material.color = tempAlpha;
			}
		}
		else if(state == MSG02_FADE_WAIT)
		{
			fadeWaitTimer+= t;
			
			if(fadeWaitTimer >= 1.5f)
			{
				state = MSG02_FADE_OUT;
				
				fadeWaitTimer = 0.0f;
				
				acceleration = 2.0f;
			}
			
			if(LoopHandler.gameBestQuality > 0)
			{
				if(textMsg02Renderer.material.color.a < 1.0f)
				{
					float alpha = textMsg02Renderer.material.color.a + t;
					Color tempAlpha = textMsg02Renderer.material.color;
					tempAlpha.a = alpha;
					textMsg02Renderer.material.color = tempAlpha;
				}
				else
				{
					if(textMsg02Renderer.material.color.a != 1.0f)
					{
						float alpha = 1.0f;
						Color tempAlpha = textMsg02Renderer.material.color;
						tempAlpha.a = alpha;
						textMsg02Renderer.material.color = tempAlpha;
					}
				}
			}
		}
		else if(state == MSG02_FADE_OUT)
		{
			if(LoopHandler.gameBestQuality > 0)
			{
				float alpha = textMsg02Renderer.material.color.a - (t * 3.0f);
				Color tempAlpha = textMsg02Renderer.material.color;
				tempAlpha.a = alpha;
				textMsg02Renderer.material.color = tempAlpha;
				
				textMsg02Transform.localScale = textMsg02Transform.localScale + new Vector3((t * 3.0f), (t * 3.0f), (t * 3.0f));
				
				if(textMsg02Transform.localScale.x >= 2.0f)
				{
					// DONE has no branch in Update, so the component stays enabled and idle until
					// Clear or disable.
					state = DONE;
					
					float fAlpha = 0.0f;
					Color fTempAlpha = textMsg02Renderer.material.color;
					fTempAlpha.a = fAlpha;
					textMsg02Renderer.material.color = fTempAlpha;
					
					textMsg02Transform.localScale = new Vector3(2.0f, 2.0f, 2.0f);
				}
			}
			else
			{
				state = DONE;
				
				float alpha = 0.0f;
				Color tempAlpha = textMsg02Renderer.material.color;
				tempAlpha.a = alpha;
				textMsg02Renderer.material.color = tempAlpha;
				
				textMsg02Transform.localScale = new Vector3(2.0f, 2.0f, 2.0f);
			}
		}
	}
	
	/*
	 * Clear
	 */
	public virtual void Clear()
	{
		// Hides both text objects and renderers. Init turns them back on.
		enabled = false;
		
		state = NONE;
		
		textMsg01Renderer.gameObject.SetActive(false);
		textMsg01Renderer.enabled = false;
		
		textMsg02Renderer.gameObject.SetActive(false);
		textMsg02Renderer.enabled = false;
	}

	/*
	 * OnDisable
	 */
	public virtual void OnDisable()
	{
		// Disabling the component by any route also resets the state and hides the texts.
		Clear();
	}

	/*
	 * Main
	 */
	public virtual void Main ()
	{
		
	}
}

/*
 * Animates a button press. Init sets PRESSED and plays a sound chosen by sfxType, Update blends
 * the material colour from baseColor to pressedColor, and Clear restores the base colour and
 * disables the component.
 */
using UnityEngine;
using System;

[Serializable]
public class ButtonStandardHandler : MonoBehaviour {
	
	public static int RELEASED = 0;
	public static int WAITING = -1;
	public static int PRESSED = 1;
			
	public static float CHANGECOLOR_TIMER_TTL = 0.2f;

	public int state = RELEASED;
	
	private float changeColorTimer = 0;
	
	public Color pressedColor = Color.cyan;
	public Color baseColor = Color.white;
	private MeshRenderer buttonRenderer;
	
	public void Awake(){
		
		// The material's colour replaces any inspector value for baseColor.
		buttonRenderer = (MeshRenderer)GetComponent<Renderer>();
		baseColor = buttonRenderer.material.color;
	}
	
	public void Init( int sfxType ){
		
		enabled = true;
		state = PRESSED;
		
		changeColorTimer = 0;
		buttonRenderer.material.color = baseColor;
		
		if( sfxType == 0 )
			AudioManager.PlaySoundFX( AudioManager.UI_BUTTON_PRESSED );
		else if( sfxType == 1 )
			AudioManager.PlaySoundFX( AudioManager.UI_TOUCH_TO_START );
	}
	
	public void Update(){
		
		float dt = Time.deltaTime;
		if( dt > 0.0625f )
			dt = 0.0625f;
		
		if( state == PRESSED ){
			
			// Color.Lerp clamps its factor, so after about 0.25 s the colour equals pressedColor
			// exactly and the state moves to WAITING.
			changeColorTimer += dt * 4;
			
			buttonRenderer.material.color = Color.Lerp( baseColor, pressedColor, changeColorTimer );
			if( buttonRenderer.material.color == pressedColor )
				state = WAITING;
		}
		else if( state == WAITING ){
			
			// The timer carries over from PRESSED, where it reached at least 1, so it already
			// exceeds 0.4 and Clear runs on the first WAITING frame.
			changeColorTimer += dt;
			
			if( changeColorTimer >= CHANGECOLOR_TIMER_TTL*2 )
				Clear();
		}
	}
	
	public void Clear(){
		
		enabled = false;
		state = RELEASED;
		
		changeColorTimer = 0;
		buttonRenderer.material.color = baseColor;
	}
	
	public void OnDisable(){
		Clear();
	}
}

/*
 * Animates a floating score text. Init places it at a random offset and, for START_FADE_IN, makes
 * it large and transparent, then Update shrinks and fades it in, lets it drift upward for waitTTL
 * seconds, and finally Clear hides it.
 */
using UnityEngine;
using System;

[Serializable]
public class ScoreOnScreenHandler : MonoBehaviour {

	public static int NONE = -1;
	public static int START_FADE_IN = 0;
	public static int FLOAT_UP = 1;
	public static int DONE = 2;

	public int state = NONE;

	public float waitTTL;

    public Transform textTransform;
	private MeshRenderer textRenderer;

	private float currentScale;

	private float timer;
	
	public void Awake(){
		textRenderer = (MeshRenderer)textTransform.GetComponent<Renderer>();
	}
	
	public void Init( int fadeState ){
		
		enabled = true;
		state = fadeState;
			
		if( fadeState == START_FADE_IN ){
			
			// Update applies currentScale on its first frame, so the text starts near 5, not 4.
			currentScale = 5f;
			
			textTransform.localScale = new Vector3(4,4,4);
			
			textRenderer.enabled = true;
			
			Color auxC = textRenderer.material.color;
			auxC.a = 0;
			textRenderer.material.color = auxC;
		}
		
		timer = 0;
		
		Vector2 relativeDisplacementVector = new Vector2( UnityEngine.Random.Range(-0.12f,0.12f), UnityEngine.Random.Range(-0.15f,0.075f) );
		// Offsets inside the central box (|x| ≤ 0.075, −0.075 ≤ y ≤ 0.01) move to (0, 0.02), and
		// those in the lower left (x ≤ −0.075, y ≤ −0.01) get y = 0.02. All others keep their
		// random values, with x in [−0.12, 0.12] and y in [−0.15, 0.075].
		if( (relativeDisplacementVector.x <= 0.075f && relativeDisplacementVector.x >= -0.075f && relativeDisplacementVector.y <= 0.01f && relativeDisplacementVector.y >= -0.075f) ){
			
			relativeDisplacementVector.x = 0;
			relativeDisplacementVector.y = 0.02f;
		}
		else if( relativeDisplacementVector.x <= -0.075f && relativeDisplacementVector.y <= -0.01f ){

			relativeDisplacementVector.y = 0.02f;
		}
		
		//Set Position
		textTransform.localPosition = new Vector3( relativeDisplacementVector.x, relativeDisplacementVector.y, 0 );
	}
	
	public void Update(){
		
		float dt = Time.deltaTime;
		if( dt > 0.0625f )
			dt = 0.0625f;
		
		if( state == START_FADE_IN ){
            // Shrinking at 10 per second from 5, the text reaches scale 1 after about 0.4 s, by
            // which time alpha has risen by about 1.6. With quality 0 the text jumps straight to
            // scale 1 and full opacity.
            if (LoopHandler.gameBestQuality > 0)
            {
    			currentScale -= dt * 10;
    			
    			float auxF = textRenderer.material.color.a + (dt * 4);
    			Color auxC = textRenderer.material.color;
    			auxC.a = auxF;
    			textRenderer.material.color = auxC;
    			
    			textTransform.localScale = new Vector3(currentScale,currentScale,currentScale);
    			
    			if( textTransform.localScale.x <= 1f ){
    				
    				state = FLOAT_UP;
    				textTransform.localScale= new Vector3(1f, 1f, 1f);
    			}
            }
            else
            {
                state = FLOAT_UP;
                textTransform.localScale = new Vector3(1f, 1f, 1f);
                float auxF = 1f;
                Color auxC = textRenderer.material.color;
                auxC.a = auxF;
                textRenderer.material.color = auxC;
            }
		}
		else if( state == FLOAT_UP ){
			
			// The timer counts only this phase, and the text rises 0.01 units per second until
			// waitTTL.
			timer += dt;
			
			if( timer >= waitTTL )
				state = DONE;
			else{
				
				float auxF = textTransform.localPosition.y + (dt * 0.01f);
				Vector3 auxV = textTransform.localPosition;
				auxV.y = auxF;
				textTransform.localPosition = auxV;
			}
		}
		else if( state == DONE ){
			
			state = DONE;
			
			Clear();
		}
	}
	
	public void Clear(){
		
		enabled = false;
		state = NONE;
		
		textRenderer.enabled = false;
	}
	
	public void OnDisable(){
		Clear();
	}
}

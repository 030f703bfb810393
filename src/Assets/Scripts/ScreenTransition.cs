/*
 * Slides a screen panel horizontally relative to the main camera. Init with START_FADE_IN places
 * it xPos to the side of the camera, and Update moves it toward the camera at accFact units per
 * second; START_FADE_OUT moves it from the camera back out to that offset. On arrival the panel
 * snaps into place, passes through a complete state and then DONE, and Clear disables it two
 * frames later.
 */
using UnityEngine;
using System;

[Serializable]
public class ScreenTransition : MonoBehaviour {
	
	public static int NONE = -1;
	public static int START_FADE_IN = 0;
	public static int START_FADE_IN_TYPE_2 = 1;
	public static int COMPLETE_FADE_IN = 2;
	public static int START_FADE_OUT = 3;
	public static int COMPLETE_FADE_OUT = 4;
	public static int DONE = 5;
	
	public int state = NONE;
	private float startXPos;
	
	private float currentXPos;
	private float slideSpeed;
	
    public Transform screenTransform;
	private Transform camTransform;
	
	public void Awake(){
		camTransform = Camera.main.transform;
	}
	
	public void Init( int fadeState, float accFact, float xPos ){
		
		enabled = true;
		state = fadeState;
			
		if( state == START_FADE_IN ){
			
			startXPos = xPos;
			
			float auxF = camTransform.position.x + startXPos;
			Vector3 auxV = screenTransform.position;
			auxV.x = auxF;
			screenTransform.position = auxV;
			
			currentXPos = camTransform.position.x + startXPos;
		}
		else
			currentXPos = camTransform.position.x;
		
		slideSpeed = accFact;
	}
	
	public void Update(){
		
		float dt = Time.deltaTime;
		if( dt > 0.0625f )
			dt = 0.0625f;
		
		if( state == START_FADE_IN ){
			
			currentXPos -= dt * slideSpeed;
			
			float auxF = currentXPos;
			Vector3 auxV = screenTransform.position;
			auxV.x = auxF;
			screenTransform.position = auxV;
			
			// The target is the camera's current x, so a moving camera shifts the end point, and
			// with xPos ≤ 0 the panel arrives on the first frame. For example, xPos 10 with
			// accFact 20 takes 0.5 s.
			if( screenTransform.position.x <= camTransform.position.x ){
				
				state = COMPLETE_FADE_IN;
				auxF = camTransform.position.x;
				auxV = screenTransform.position;
				auxV.x = auxF;
				screenTransform.position = auxV;
			}
		}
		else if( state == START_FADE_OUT ){
			
			currentXPos += dt * slideSpeed;
			
			float auxF = currentXPos;
			Vector3 auxV = screenTransform.position;
			auxV.x = auxF;
			screenTransform.position = auxV;
			
			if( screenTransform.position.x >= camTransform.position.x + startXPos ){
				
				state = COMPLETE_FADE_IN;
				auxF = camTransform.position.x + startXPos;
				auxV = screenTransform.position;
				auxV.x = auxF;
				screenTransform.position = auxV;
			}
		}
		else if( state == COMPLETE_FADE_IN || state == COMPLETE_FADE_OUT ){
			
			state = DONE;
		}
		else if( state == DONE ){
			
			Clear();
		}
	}
	
	public void Clear(){
		
		enabled = false;
		state = NONE;
	}
	
	public void OnDisable(){
		Clear();
	}
}

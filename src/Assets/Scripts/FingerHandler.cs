/*
 * Plays a looping swipe tutorial in which a finger sprite slides through four phases (toward +x,
 * -x, +y, -y), each revealing its own arrow and text. Each phase waits until timer reaches 1,
 * moves 0.3 units per second until it is 0.15 from defaultPos, then hides the finger, snaps it
 * back and resets timer for the next phase. Arrows and texts stay shown once revealed, until Clear
 * or OnBecomeActive hides them all again.
 */
using UnityEngine;
using System;

[Serializable]
public class FingerHandler : MonoBehaviour {

	/// <summary>
	/// These are the phase codes for slideAnimState. They run in order 0, 1, 2, 3 and then wrap
	/// back to 0.
	/// </summary>
	public static int SLIDE_LEFT = 0;
	public static int SLIDE_RIGHT = 1;
	public static int SLIDE_UP = 2;
	public static int SLIDE_DOWN = 3;

	public MeshRenderer leftArrowRenderer;
	public MeshRenderer rightArrowRenderer;
	public MeshRenderer upArrowRenderer;
	public MeshRenderer downArrowRenderer;
	
	public MeshRenderer leftTextRenderer;
	public MeshRenderer rightTextRenderer;
	public MeshRenderer upTextRenderer;
	public MeshRenderer downTextRenderer;
	
	private Vector3 defaultPos;
	private int slideAnimState = SLIDE_LEFT;
	
	private float timer;
	
	private Transform eTransform;
	private MeshRenderer eRenderer;
	
	public void Awake() {
		
		eTransform = transform;
		eRenderer = (MeshRenderer)GetComponent<Renderer>();
		
		// This world position is the origin and return point for every slide.
		defaultPos = eTransform.position;
		// Starting at 0.5 shortens the first wait to half a second. Later phases reset the timer
		// to 0 and wait a full second.
		timer = 0.5f;
		
		eRenderer.enabled = false;
		
		leftArrowRenderer.enabled = false;
		rightArrowRenderer.enabled = false;
		upArrowRenderer.enabled = false;
		downArrowRenderer.enabled = false;
		
		leftTextRenderer.enabled = false;
		rightTextRenderer.enabled = false;
		upTextRenderer.enabled = false;
		downTextRenderer.enabled = false;
	}

	public void OnBecomeActive(){
		
		timer = 0.5f;
		
		eRenderer.enabled = false;
		
		leftArrowRenderer.enabled = false;
		rightArrowRenderer.enabled = false;
		upArrowRenderer.enabled = false;
		downArrowRenderer.enabled = false;
		
		leftTextRenderer.enabled = false;
		rightTextRenderer.enabled = false;
		upTextRenderer.enabled = false;
		downTextRenderer.enabled = false;
	}

	public void Init(){
		enabled = true;
	}
	
	public void Update () {
		
		// Clamping dt to 1/16 s keeps one long frame from overshooting the slide in a single step.
		float dt = Time.deltaTime;
		if( dt > 0.0625f )
			dt = 0.0625f;
		
		timer += dt;
		
		float auxF;
		float limitF;
		Vector3 auxV = Vector3.zero;
		
		if( slideAnimState == SLIDE_LEFT ){
			
			if( timer >= 1f ){
				
				// The finger is hidden at the end of each phase, so this fires once per phase and
				// reveals that phase's arrow and text.
				if( !eRenderer.enabled ){
					eRenderer.enabled = true;
					leftArrowRenderer.enabled = true;
					leftTextRenderer.enabled = true;
				}
				
				limitF = defaultPos.x + 0.15f;
				
				auxF = eTransform.position.x + (dt * 0.3f);
				auxV = eTransform.position;
				auxV.x = auxF;
				eTransform.position = auxV;
				
				// At 0.3 units per second the 0.15 offset takes about 0.5 s, after which the
				// finger snaps back to the origin.
				if( eTransform.position.x >= limitF ){
					
					eRenderer.enabled = false;
					
					auxF = defaultPos.x;
					auxV = eTransform.position;
					auxV.x = auxF;
					eTransform.position = auxV;
					
					slideAnimState = SLIDE_RIGHT;
					timer = 0;
				}
			}
		}
		else if( slideAnimState == SLIDE_RIGHT ){
			
			if( timer >= 1f ){
				
				if( !eRenderer.enabled ){
					eRenderer.enabled = true;
					rightArrowRenderer.enabled = true;
					rightTextRenderer.enabled = true;
				}
				
				limitF = defaultPos.x - 0.15f;
				
				auxF = eTransform.position.x - (dt * 0.3f);
				auxV = eTransform.position;
				auxV.x = auxF;
				eTransform.position = auxV;
				
				if( eTransform.position.x <= limitF ){
					
					eRenderer.enabled = false;
					
					auxF = defaultPos.x;
					auxV = eTransform.position;
					auxV.x = auxF;
					eTransform.position = auxV;
					
					slideAnimState = SLIDE_UP;
					timer = 0;
				}
			}
		}
		else if( slideAnimState == SLIDE_UP ){
			
			if( timer >= 1f ){
				
				if( !eRenderer.enabled ){
					eRenderer.enabled = true;
					upArrowRenderer.enabled = true;
					upTextRenderer.enabled = true;
				}
				
				limitF = defaultPos.y + 0.15f;
				
				auxF = eTransform.position.y + (dt * 0.3f);
				auxV = eTransform.position;
				auxV.y = auxF;
				eTransform.position = auxV;
				
				if( eTransform.position.y >= limitF ){
					
					eRenderer.enabled = false;
					
					auxF = defaultPos.y;
					auxV = eTransform.position;
					auxV.y = auxF;
					eTransform.position = auxV;
					
					slideAnimState = SLIDE_DOWN;
					timer = 0;
				}
			}
		}
		else if( slideAnimState == SLIDE_DOWN ){
			
			if( timer >= 1f ){
				
				if( !eRenderer.enabled ){
					eRenderer.enabled = true;
					downArrowRenderer.enabled = true;
					downTextRenderer.enabled = true;
				}
				
				limitF = defaultPos.y - 0.15f;
				
				auxF = eTransform.position.y - (dt * 0.3f);
				auxV = eTransform.position;
				auxV.y = auxF;
				eTransform.position = auxV;
				
				if( eTransform.position.y <= limitF ){
					
					eRenderer.enabled = false;
					
					auxF = defaultPos.y;
					auxV = eTransform.position;
					auxV.y = auxF;
					eTransform.position = auxV;
					
					slideAnimState = SLIDE_LEFT;
					timer = 0;
				}
			}
		}
	}

	/// <summary>
	/// The position is restored before OnBecomeActive, so the next Init restarts the cycle from the
	/// first phase at the origin with everything hidden.
	/// </summary>
	public void Clear () {
		
		enabled = false;
		slideAnimState = SLIDE_LEFT;
		eTransform.position = defaultPos;
		OnBecomeActive();
	}
}

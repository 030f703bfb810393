/*
 * Plays a one-second bouncing scale on a logo after Init. Update is skipped while the game is
 * paused and otherwise advances Bounce until it restores the default scale, after which Clear
 * disables the component on the next frame.
 */
using UnityEngine;
using System;

[Serializable]
public class LogoEffectHandler : MonoBehaviour {
	
	public static int BOUNCE = 2;
	public static float MAX_SCALE = 10.5f;
	
	public static float P1_BOUNCE = Mathf.PI * BOUNCE;
	public static float P2_BOUNCE = Mathf.PI * 1.5f;
	
	private int state = -1;
	private float t;
	
	private Vector3 tmpVec = Vector3.zero;
	private Vector3 defaultScale = Vector3.zero;
	private Transform objectTransform;
	
	public void Awake () {
		
		objectTransform = transform;
		defaultScale = objectTransform.localScale;
	}
	
	public void Init () {
		
		enabled = true;
		state = 0;
	}
	
	public void Update () {
		
		if( LoopHandler.gameInPause )
			return;
		
		float dt = Time.deltaTime;
		if( dt > 0.0625f )
			dt = 0.0625f;
		
		if( state == 0 ){
			
			if( Bounce(dt) )
				state = 1;
		}
		else if( state == 1 ){
			
			Clear();
		}
	}
	
	private bool Bounce( float dt ){
		
		t += dt;
		
		if( t >= 1 ){
			
			t = 0;
			tmpVec.x = defaultScale.x;
			tmpVec.y = defaultScale.y;
			tmpVec.z = defaultScale.z;
			objectTransform.localScale = tmpVec;
			
			return true;
		}
		else{
			
			float p1 = P1_BOUNCE * t;
			float p2 = P2_BOUNCE;
			
			// cos(x + 1.5π) equals sin(x), so the added scale is |sin(2πt)| × 10.5 × (1 − t),
			// which gives two decaying humps over the second. At t = 0.25 it adds 7.875. The y
			// scale is also based on defaultScale.x.
			float localScaleF = Mathf.Cos(p1 + p2) * (MAX_SCALE * (1-t));
			if( localScaleF < 0 )
				localScaleF = -localScaleF;
			localScaleF += defaultScale.x;
			
			tmpVec.x = localScaleF;
			tmpVec.y = localScaleF;
			tmpVec.z = defaultScale.z;
			objectTransform.localScale = tmpVec;
			
			return false;
		}
	}
	
	public void Clear () {
		
		enabled = false;
		state = 2;
	}
	
	public void OnDisable () {
		Clear ();
	}
}

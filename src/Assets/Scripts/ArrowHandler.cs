/*
 * Oscillates an arrow along the x/y line toward pointingTransform: it moves out at three times
 * speed until it is more than delta from its starting local position, then back at plain speed
 * until it is past delta on the other side, and repeats.
 */
using UnityEngine;
using System;

[Serializable]
public class ArrowHandler : MonoBehaviour {

	public float speed;
	public float delta;

	private int slideDir;

	private Transform eTransform;
	private Vector3 originalPos;
	private Vector3 dirVector;

	public Transform pointingTransform;

	public ArrowHandler(){
		originalPos = Vector3.zero;
		dirVector = Vector3.zero;
	}
	
	public void Awake(){
		
		eTransform = transform;
		originalPos = eTransform.localPosition;
	}

	public void Init(){
		enabled = true;
	}
	
	public void Update () {
	
		float dt = Time.deltaTime;
		if( dt > 0.0625f )
			dt = 0.0625f;
		
		// The direction runs from this object's local position to the target's world position and
		// is recomputed each frame. Its z stays 0, so the motion is planar.
		dirVector.x = pointingTransform.position.x - eTransform.localPosition.x;
		dirVector.y = pointingTransform.position.y - eTransform.localPosition.y;
		dirVector.Normalize();
		
		float distanceFromOriginal = 0;
		
		if( slideDir == 0 ){
			
			eTransform.localPosition += dirVector * dt * speed * 3;
			distanceFromOriginal = Vector3.Distance( eTransform.localPosition, originalPos );
			
			if( distanceFromOriginal > delta ){
				
				slideDir = 1;
				// Undoing the step keeps the arrow within delta. For example, speed 1 and dt 0.05
				// give an outward step of 0.15 and a return step of 0.05.
				eTransform.localPosition -= dirVector * dt * speed * 3;
			}
		}
		else if( slideDir == 1 ){
			
			eTransform.localPosition -= dirVector * dt * speed;
			distanceFromOriginal = Vector3.Distance( eTransform.localPosition, originalPos );
			
			if( distanceFromOriginal > delta ){
				
				slideDir = 0;
				eTransform.localPosition += dirVector * dt * speed;
			}
		}
	}

	public void Clear () {
		enabled = false;
	}
}

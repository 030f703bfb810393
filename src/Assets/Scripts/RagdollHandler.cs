/*
 * Drives a short death animation for the player or an enemy once it is spawned. Start reads the
 * type field and, for the player, the static death cause on PlayerHandler to choose a spin, a top
 * speed and an opening impulse on the root rigidbody. FixedUpdate then moves and spins the object
 * each step from those values. Player ragdolls stop once ragdollTimer reaches RAGDOLL_TTL, while
 * enemy ragdolls slide until their speed decays to zero and, after a delay, lose the root
 * rigidbody and shrink to nothing. type must be set before Start runs.
 */
using UnityEngine;

[System.Serializable]
public class RagdollHandler : MonoBehaviour {
	[System.NonSerialized]
	public static int TYPE_PLAYER = 1;
	[System.NonSerialized]
	public static int TYPE_CAVEMAN = 2;
	[System.NonSerialized]
	public static int TYPE_DINOSAUR = 3;
	[System.NonSerialized]
	public static int TYPE_DINOSAUR_BIG = 4;
	[System.NonSerialized]
	public static float RAGDOLL_TTL = 0.5f;
	[System.NonSerialized]
	public static float ENEMY_RAGDOLL_TTL = 1.0f;

	public int type = 0;
	public bool isVisible = false;
	public bool toDestroy = false;
	
	private float speed = 0;
	private float acc = 1;
	private float ragdollTimer = 0;
	private Vector3 currentTorque;
	private float currentRot = 0;
	
	private float maxSpeed = 30;
	private Vector3 tmpVec = Vector3.zero;
	
	public Rigidbody ragdollRootRigidbody;
	
	private Transform objectTransform;
	
	public void Start () {
		objectTransform = transform;

		// mySign is random in [-1, 1], so both the strength and the direction of the spin vary,
		// and a value near zero barely spins.
		float mySign = Random.Range(-1.0f, 1.0f);

		if(type == TYPE_CAVEMAN) {
			currentTorque = Vector3.up * 2000 * mySign;
			ragdollRootRigidbody.AddForce(objectTransform.up * 170, ForceMode.Impulse);
		} else if (type == TYPE_DINOSAUR) {
			currentTorque = Vector3.up * 1000 * mySign;
			ragdollRootRigidbody.AddForce(objectTransform.up * 170, ForceMode.Impulse);
		} else if (type == TYPE_DINOSAUR_BIG) {
			currentTorque = Vector3.up * 1000 * mySign;
			ragdollRootRigidbody.AddForce(objectTransform.up * 270, ForceMode.Impulse);
		} else if (PlayerHandler.causeOfDeath == PlayerHandler.MONSTER) {
			maxSpeed = 10;
			currentRot = 200 * mySign;
		} else if (PlayerHandler.causeOfDeath == PlayerHandler.OTHER) {
			currentRot = 200 * mySign;
			ragdollRootRigidbody.AddForce(objectTransform.up * 200, ForceMode.Impulse);
		} else if (PlayerHandler.causeOfDeath == PlayerHandler.PIT) {
			// The integer Random.Range excludes its maximum, so myRotDir is 0 or 1, which picks
			// +100 or -100.
			int myRotDir = Random.Range(0, 2);
			
			if(myRotDir == 0) currentRot = 100;
			else currentRot = -100;
		
			// FixedUpdate decays this by 100 per second, so a speed of 25 stops after 0.25 s,
			// inside RAGDOLL_TTL.
			maxSpeed = PlayerHandler.currentSpeed;
			// Raised so the impulse torque below can spin the body faster than the rigidbody's
			// default angular velocity limit.
			ragdollRootRigidbody.maxAngularVelocity = 50;
			ragdollRootRigidbody.AddTorque((objectTransform.up + objectTransform.right) * currentRot, ForceMode.Impulse);
		}
	}
	public void FixedUpdate () {
		float myDeltaTime = Time.deltaTime;
		// Caps the step at 1/16 s, so a long hitch cannot jump the ragdoll far in one step.
		if(myDeltaTime > 0.0625f) myDeltaTime = 0.0625f;
		// Destroy is deferred to the end of the frame, so the rest of this step still runs.
		if(toDestroy) Destroy(gameObject);
		
		if(type == TYPE_PLAYER) {
			if(PlayerHandler.causeOfDeath == PlayerHandler.MONSTER) {
				if(ragdollTimer < RAGDOLL_TTL) {
					objectTransform.Rotate(0, currentRot * myDeltaTime, 0);
					// Starting from 10 and dropping 40 per second, the backward slide stops after
					// 0.25 s.
					maxSpeed = Mathf.Clamp(maxSpeed - myDeltaTime * 40, 0, maxSpeed);
					objectTransform.position = objectTransform.position - objectTransform.forward * maxSpeed * myDeltaTime;
					ragdollTimer += myDeltaTime;
				}
			} else if (PlayerHandler.causeOfDeath == PlayerHandler.OTHER) {
				if(ragdollTimer < RAGDOLL_TTL) {
					objectTransform.Rotate(0, currentRot * myDeltaTime, 0);
					// A constant 10 units per second over the 0.5 s TTL moves the body back about
					// 5 units.
					objectTransform.position = objectTransform.position - objectTransform.forward * 10 * myDeltaTime;
					ragdollTimer += myDeltaTime;
				}
			} else if (PlayerHandler.causeOfDeath == PlayerHandler.PIT) {
				if(ragdollTimer < RAGDOLL_TTL) {
					maxSpeed = Mathf.Clamp(maxSpeed - myDeltaTime * 100, 0, maxSpeed);
					objectTransform.position = objectTransform.position + objectTransform.forward * maxSpeed * myDeltaTime;
					ragdollTimer += myDeltaTime;
				}
			}
		} else {
			if(type == TYPE_CAVEMAN) {
				ragdollTimer += myDeltaTime;
				
				if(ragdollTimer >= ENEMY_RAGDOLL_TTL) {
					// The null check lets later steps skip this, since a destroyed component
					// compares equal to null.
					if(ragdollRootRigidbody != null) Destroy(ragdollRootRigidbody);
					if(objectTransform.localScale.x > 0) {
						// Shrinks uniformly by 2 per second, so a scale of 1 reaches 0 in 0.5 s
						// and the block then stops.
						tmpVec.x = objectTransform.localScale.x - myDeltaTime * 2;
						if(tmpVec.x < 0) tmpVec.x = 0;
						tmpVec.y = tmpVec.z = tmpVec.x;
						objectTransform.localScale = tmpVec;
					}
				}

				// From the default 30 at 40 per second, speed hits 0 after 0.75 s, before the 1.0
				// s TTL destroys the rigidbody that AddTorque uses.
				if(maxSpeed > 0) {
					maxSpeed = Mathf.Clamp(maxSpeed - myDeltaTime * 40, 0, maxSpeed);

					ragdollRootRigidbody.AddTorque(currentTorque);
					objectTransform.position = objectTransform.position - objectTransform.forward * maxSpeed * myDeltaTime;
				}
			} else if(type == TYPE_DINOSAUR) {
				ragdollTimer += myDeltaTime;
				
				if(ragdollTimer >= ENEMY_RAGDOLL_TTL) {
					if(ragdollRootRigidbody != null) Destroy(ragdollRootRigidbody);
					if(objectTransform.localScale.x > 0) {
						tmpVec.x = objectTransform.localScale.x - myDeltaTime * 2;
						if(tmpVec.x < 0) tmpVec.x = 0;
						tmpVec.y = tmpVec.z = tmpVec.x;
						objectTransform.localScale = tmpVec;
					}
				}

				if(maxSpeed > 0) {
					// At 60 per second, 30 decays to 0 in 0.5 s, and the movement is along world z
					// only, not the object's forward.
					maxSpeed = Mathf.Clamp(maxSpeed - myDeltaTime * 60, 0, maxSpeed);

					ragdollRootRigidbody.AddTorque(currentTorque);
					
					float myZ = objectTransform.position.z - maxSpeed * myDeltaTime;
					Vector3 myPos = objectTransform.position;
					myPos.z = myZ;
					objectTransform.position = myPos;
				}
			} else if (type == TYPE_DINOSAUR_BIG) {
				ragdollTimer += myDeltaTime;
				
				// The big dinosaur waits 3.0 s in total before it starts to shrink.
				if(ragdollTimer >= ENEMY_RAGDOLL_TTL + 2.0f) {
					if(ragdollRootRigidbody != null) Destroy(ragdollRootRigidbody);
					if(objectTransform.localScale.x > 0) {
						tmpVec.x = objectTransform.localScale.x - myDeltaTime * 2;
						if(tmpVec.x < 0) tmpVec.x = 0;
						tmpVec.y = tmpVec.z = tmpVec.x;
						objectTransform.localScale = tmpVec;
					}
				}

				if(maxSpeed > 0) {
					maxSpeed = Mathf.Clamp(maxSpeed - myDeltaTime * 60, 0, maxSpeed);

					ragdollRootRigidbody.AddTorque(currentTorque);
					
					float myZ = objectTransform.position.z - maxSpeed * myDeltaTime;
					Vector3 myPos = objectTransform.position;
					myPos.z = myZ;
					objectTransform.position = myPos;
				}
			}
		}
	}
}

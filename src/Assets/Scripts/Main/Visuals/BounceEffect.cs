/*
 * Plays a one-second pop on the object, then holds for waitTime seconds and disables itself.
 * During the pop, x and y scale swing above the default by a decaying absolute cosine, and at the
 * end the default scale is put back. Init, or Start when useStart is set, puts state at 0. Update
 * then runs Bounce until it returns true (state 1), and counts waitTimer up to Clear (state 2).
 * For AUTO_POPUP_TYPE, Init activates the object and Clear deactivates it, and OnDisable also goes
 * through Clear.
 */
using UnityEngine;

[System.Serializable]
public class BounceEffect : MonoBehaviour
{
	public static int STANDARD_TYPE = 0;
	public static int AUTO_POPUP_TYPE = 1;
	
	public bool useStart;
	public int type = STANDARD_TYPE;
	
	public float waitTime = 1;
	
	private int state = -1;

	public int BOUNCE = 2;
	public float MAX_SCALE = 4;
	private float P1_BOUNCE;
	
	private float P2_BOUNCE = 4.712389f;
	
	private float t;
	private Transform objectTransform;
	private Vector3 tmpVec = Vector3.zero;
	private Vector3 defaultScale = Vector3.zero;
	
	private float waitTimer;
	
	public BounceEffect()
	{
		// Init recomputes this, since BOUNCE may be changed after construction.
		P1_BOUNCE = Mathf.PI*BOUNCE;
	}
	
	public virtual void Awake()
	{
		objectTransform = transform;
		defaultScale = objectTransform.localScale;
	}
	public virtual void Start()
	{
		if (useStart)
		{
			Init(BOUNCE, MAX_SCALE);
		}
	}
	public virtual void Init()
	{
		Init(BOUNCE, MAX_SCALE);
	}
	public virtual void Init(int bounce, float maxScale)
	{
		enabled = true;
		
		state = 0;
		// Init can run before Awake; calling Awake here caches the transform and takes the current
		// scale as the default.
		if (objectTransform==null) {Awake();}
		if (type==AUTO_POPUP_TYPE){
			if (!gameObject.activeSelf){
				gameObject.SetActive(true);
			}	
		}
		
		t = 0;
		tmpVec = Vector3.zero;
		
		waitTimer = 0;
		
		BOUNCE = bounce;
		MAX_SCALE = maxScale;
		
		P1_BOUNCE = Mathf.PI*BOUNCE;
		objectTransform.localScale = defaultScale;
	}

	public virtual void Init(int bounce, float maxScale, Vector3 pos)
	{
		Init(bounce, maxScale);
		
		Vector3 position = objectTransform.position;
		position.x = pos.x;
		objectTransform.position = position;
	}
	
	public virtual void Update()
	{
		if (LoopHandler.gameInPause)
		{
			return;
		}
		float dt = Time.deltaTime;
		// Caps each step at 1/16 s so one long frame cannot skip most of the bounce.
		if (dt>0.0625f)
		{
			dt = 0.0625f;
		}
		
		if (state==0)
		{
			if (Bounce(dt))
			{
				state = 1;
			}
		}
		else if (state==1)
		{
			waitTimer += dt;
			if (waitTimer>=waitTime)
			{
				Clear();
			}
		}
	}
	
	private bool Bounce(float dt)
	{
		t += dt;
		
		if (t>=1) {
			t = 0;
			tmpVec.x = defaultScale.x;
			tmpVec.y = defaultScale.y;
			tmpVec.z = defaultScale.z;
			objectTransform.localScale = tmpVec;
			return true;
		}
		
		// With BOUNCE 2 and MAX_SCALE 4, at t 0.25 the angle is 2π and the cosine is 1, so x and y
		// become default.x plus 3. The offset is 0 at t 0 and decays to 0 at t 1.
		float scalar = P1_BOUNCE*t+P2_BOUNCE;
		float addScale = Mathf.Cos(scalar)*(MAX_SCALE*(1-t));	
		// The absolute value keeps the object from shrinking below its default size.
		if (addScale<0) {addScale = -addScale;}
		
		addScale += defaultScale.x;
		
		tmpVec.x = addScale;
		tmpVec.y = addScale;
		tmpVec.z = defaultScale.z;
		
		objectTransform.localScale = tmpVec;
		return false;
	}
	
	public virtual void Clear()
	{
		enabled = false;
		state = 2;
		
		if (type==AUTO_POPUP_TYPE){
			if (gameObject.activeSelf){
				gameObject.SetActive(false);
			}	
		}
	}
	
	public virtual void OnDisable()
	{
		Clear();
	}
}

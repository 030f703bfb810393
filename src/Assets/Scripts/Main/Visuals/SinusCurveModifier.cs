/*
 * Waves a mesh every frame and writes the array back to the mesh. Each vertex from index onward is
 * set to its base position plus sin(Time.time*speed + x+y+z of the base vertex) times scale along
 * the chosen axis. Start copies the base vertices once from the MeshFilter's mesh.
 */
using UnityEngine;

[System.Serializable]
public class SinusCurveModifier : MonoBehaviour
{
	public static int AXIS_X = 0;
	public static int AXIS_Y = 1;
	public static int AXIS_Z = 2;
	
	public float scale = 1.0f;
	public float speed = 1.0f;
	public int axis = AXIS_Z;
	
	private float timer = 0;
	private int index = 0;
	
	private Vector3[] baseVertices;
	private Vector3[] currentVertices;
	
	public MeshFilter meshFilter;
	
	private Mesh mesh;
	
	public virtual void Start()
	{
		mesh = meshFilter.mesh;
		if (baseVertices==null)
		{
			baseVertices = mesh.vertices;
		}
		currentVertices = new Vector3[baseVertices.Length];
	}
	
	public virtual void Update()
	{
		if (LoopHandler.gameInPause)
		{
			return;
		}
		float dt = Time.deltaTime;
		if (dt>0.0625f)
		{
			dt = 0.0625f;
		}
		
		timer += dt;
		for (int i=index; i<currentVertices.Length; i++)
		{
			Vector3 v = baseVertices[i];
			// Each time 0.06 s has built up, this vertex gets double amplitude and index moves
			// past it. Later frames start after it, so vertices before index keep their last
			// values until index wraps.
			if (timer>=0.06f) {
				index = i+1;
				timer = 0;
				
				if (axis==AXIS_X)
				{
					v.x += Mathf.Sin(Time.time*speed + baseVertices[i].x + baseVertices[i].y + baseVertices[i].z) * (scale*2);
				}
				else if (axis==AXIS_Y)
				{
					v.y += Mathf.Sin(Time.time*speed + baseVertices[i].x + baseVertices[i].y + baseVertices[i].z) * (scale*2);
				}
				else if (axis==AXIS_Z)
				{
					v.z += Mathf.Sin(Time.time*speed + baseVertices[i].x + baseVertices[i].y + baseVertices[i].z) * (scale*2);
				}
			}
			else if (axis==AXIS_X)
			{
				v.x += Mathf.Sin(Time.time*speed + baseVertices[i].x + baseVertices[i].y + baseVertices[i].z) * scale;
			}
			else if (axis==AXIS_Y)
			{
				v.y += Mathf.Sin(Time.time*speed + baseVertices[i].x + baseVertices[i].y + baseVertices[i].z) * scale;
			}
			else if (axis==AXIS_Z)
			{
				v.z += Mathf.Sin(Time.time*speed + baseVertices[i].x + baseVertices[i].y + baseVertices[i].z) * scale;
			}
			
			currentVertices[i] = v;
		}
		
		// Once every vertex has been passed, the next frame rewrites the whole mesh again.
		if (index>=currentVertices.Length)
		{
			index = 0;
		}
		
		mesh.vertices = currentVertices;
	}
}

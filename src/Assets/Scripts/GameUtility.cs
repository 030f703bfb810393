/*
 * Signed angles in degrees between two vectors, measured in the XY plane; an angle of 0.001 or
 * less becomes 0.
 */
using System;
using UnityEngine;

[Serializable]
public class GameUtility : MonoBehaviour
{
	public static float ComputeOrientedAngleSlow1(Vector3 vecN1, Vector3 vecN2)
	{
		// 57.29578 converts radians to degrees, and the result is wrapped into the range -180 to
		// 180. Example: from (1,0) to (0,1) gives 90.
		float	angle  = 57.29578f * (Mathf.Atan2(vecN2.y, vecN2.x) - Mathf.Atan2(vecN1.y, vecN1.x));
		if (angle > 180.0f) angle -= 360.0f;
		else if (angle < -180.0f) angle += 360.0f;
		
		return (Mathf.Abs(angle) > 0.001f)  ?  angle  :  0.0f;
	}

	public static float ComputeOrientedAngleSlow2(Vector3 v1, Vector3 v2)
	{
		float result   = Vector3.Dot(v1, v2);
		float angle    = Vector3.Angle(v1, v2);
		
		return (Mathf.Abs(angle) > 0.001f)  ?  ((Vector3.Cross(v2, v1).z >= 0.0f)  ?  angle  :  -angle)  :  0.0f;
	}
	
	public static float ComputeOrientedAngleFast(Vector3 v1, Vector3 v2)
	{
		// The dot product is treated as a cosine, so the inputs should be unit vectors. The sign
		// comes from the z of the cross product of v2 and v1.
		float	angle  = 57.29578f * Mathf.Acos(Mathf.Clamp(Vector3.Dot(v1, v2), -1.0f, 1.0f));
		
		return (Mathf.Abs(angle) > 0.001f)  ?  ((Vector3.Cross(v2, v1).z >= 0.0f)  ?  angle  :  -angle)  :  0.0f;
	}
}

/*
 * Rotates a vector about the x or the z axis by an angle in degrees, leaving that axis's component
 * as it was.
 */
using UnityEngine;

public class Vector3Util
{
	public static Vector3 RotateX(Vector3 v, float degrees)
	{
		float sin = Mathf.Sin(degrees * Mathf.Deg2Rad);
		float cos = Mathf.Cos(degrees * Mathf.Deg2Rad);
		// RotateX((0,1,0), 90) gives about (0,0,1).
		return new Vector3(v.x, v.y * cos - v.z * sin, v.y * sin + v.z * cos);
	}

	public static Vector3 RotateZ(Vector3 v, float degrees)
	{
		float sin = Mathf.Sin(degrees * Mathf.Deg2Rad);
		float cos = Mathf.Cos(degrees * Mathf.Deg2Rad);
		return new Vector3(v.x * cos - v.y * sin, v.x * sin + v.y * cos, v.z);
	}
}

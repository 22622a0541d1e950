/*
 * Static helpers that draw rectangle outlines with Debug.DrawLine, visible in the scene view for
 * one frame.
 */
using UnityEngine;

public class DebugEx
{

	public static void DrawRect (Vector3 center, Vector3 normal, float width, float height, Color c)
	{
		// create corner points
		Vector3 p1 = center + (Vector3Util.RotateX (normal, 90) * height + Vector3Util.RotateZ (normal, 90) * width) / 2;
		Vector3 p2 = center + (Vector3Util.RotateZ (normal, 90) * width + Vector3Util.RotateX (normal, -90) * height) / 2;
		Vector3 p3 = center + (Vector3Util.RotateX (normal, -90) * height + Vector3Util.RotateZ (normal, -90) * width) / 2;
		Vector3 p4 = center + (Vector3Util.RotateZ (normal, -90) * width + Vector3Util.RotateX (normal, 90) * height) / 2;

		// draw
		Debug .DrawLine (p1, p2, c);
		Debug .DrawLine (p2, p3, c);
		Debug .DrawLine (p3, p4, c);
		Debug .DrawLine (p4, p1, c);
	}
	
	public static void DrawRectXZ (Vector3 center, float width, float height, Color c)
	{
		// create 4 points
		Vector3 p1 = new Vector3 (center.x - width / 2, center.y, center.z - height / 2);	// dl
		Vector3 p2 = new Vector3 (center.x - width / 2, center.y, center.z + height / 2);	// ul
		Vector3 p3 = new Vector3 (center.x + width / 2, center.y, center.z + height / 2);	// ur
		Vector3 p4 = new Vector3 (center.x + width / 2, center.y, center.z - height / 2);	// lr
		
		// draw
		Debug .DrawLine (p1, p2, c);
		Debug .DrawLine (p2, p3, c);
		Debug .DrawLine (p3, p4, c);
		Debug .DrawLine (p4, p1, c);
	}
	
	public static void DrawRectCrossXZ (Vector3 center, float width, float height, Color c)
	{
		// create 4 points
		Vector3 p1 = new Vector3 (center.x - width / 2, center.y, center.z - height / 2);	// dl
		Vector3 p2 = new Vector3 (center.x - width / 2, center.y, center.z + height / 2);	// ul
		Vector3 p3 = new Vector3 (center.x + width / 2, center.y, center.z + height / 2);	// ur
		Vector3 p4 = new Vector3 (center.x + width / 2, center.y, center.z - height / 2);	// lr
		
		// draw
		Debug .DrawLine (p1, p2, c);
		Debug .DrawLine (p2, p3, c);
		Debug .DrawLine (p3, p4, c);
		Debug .DrawLine (p4, p1, c);
		
		// The two diagonals add a cross through the center.
		Debug .DrawLine (p1, p3, c);
		Debug .DrawLine (p2, p4, c);
	}


}

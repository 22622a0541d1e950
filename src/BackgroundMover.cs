/*
 * Slides this object by a fixed offset each frame, doing nothing while time is paused.
 */
using UnityEngine;

public class BackgroundMover : MonoBehaviour 
{
	public Vector3 speed;
	
	void Update () 
	{
		if( Time.timeScale == 0 ) return;
		
		gameObject.transform.position += speed;
	}
}

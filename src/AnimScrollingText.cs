/*
 * Moves the transform backward along its forward axis at speed units per second, every frame.
 * StartIn and StartOut do nothing, so the movement does not stop.
 */
using UnityEngine;

public class AnimScrollingText : MonoBehaviour {
	
	public float speed = 5.0f;
	
	private void Update () {
		
		transform.position += transform.forward * -1.0f * (speed * Time.deltaTime);
	}
	
	public void StartIn()
	{
	}
	
	public void StartOut()
	{
	}
}

/*
 * On start, moves the camera to startPos's position and rotation and sets its field of view to
 * startFov, keeping the previous field of view in fov.
 */
using UnityEngine;

public class CameraHandler : MonoBehaviour
{
	public Transform startPos;
	public float startFov;


	private float fov;
	private Transform pos;
	private Vector3 rot;
	// Use this for initialization
	
	void Start()
	{
		pos=transform;
		
		fov=camera.fieldOfView;
		
		transform.position=startPos.position;
		transform.rotation=startPos.rotation;
		
		camera.fieldOfView=startFov;
	}
	
	// Update is called once per frame
	void Update()
	{
	}
}

using UnityEngine;

public class RotatorObj : MonoBehaviour 
{
	public Vector3 rot;
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		gameObject.transform.Rotate( rot.x * Time.deltaTime, rot.y * Time.deltaTime, rot.z * Time.deltaTime);
	}
}

using UnityEngine;

public class offset : MonoBehaviour 
{
	public GameObject go;
	public float valx;
	public float valy;
	float texx = 0;
	float texy = 0;
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		texx += valx * Time.deltaTime;
		texy += valy * Time.deltaTime;
		
		go.renderer.material.mainTextureOffset = new Vector2(texx,texy);
	}
}

using UnityEngine;

public class offset : MonoBehaviour 
{
	public GameObject go;
	public float valx;
	public float valy;
	float offsetX = 0;
	float offsetY = 0;
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		offsetX += valx * Time.deltaTime;
		offsetY += valy * Time.deltaTime;
		
		go.renderer.material.mainTextureOffset = new Vector2(offsetX,offsetY);
	}
}

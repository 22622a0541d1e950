using UnityEngine;

public class TextureOffseter : MonoBehaviour 
{
	public GameObject go;
	public float valx;
	public float valy;
	public Color c;
	Vector2 tex = Vector2.zero;
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		tex.x += valx * Time.deltaTime;
		tex.y += valy * Time.deltaTime;
		
		go.renderer.material.SetTextureOffset("_MainTex",tex);
		go.renderer.material.SetColor("_Color",c);
	}
}

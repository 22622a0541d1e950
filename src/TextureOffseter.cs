using UnityEngine;

public class TextureOffseter : MonoBehaviour 
{
	public GameObject go;
	public float valx;
	public float valy;
	public Color c;
	Vector2 textureOffset = Vector2.zero;
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		textureOffset.x += valx * Time.deltaTime;
		textureOffset.y += valy * Time.deltaTime;
		
		go.renderer.material.SetTextureOffset("_MainTex",textureOffset);
		go.renderer.material.SetColor("_Color",c);
	}
}

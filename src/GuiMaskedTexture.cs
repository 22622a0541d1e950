using UnityEngine;

public class GuiMaskedTexture : GuiObject
{
	public Texture2D texture;
	public bool maskGuide;
	public Rect maskRect;
	
	private Rect tempClip;
	private Rect tempClipChild;
	
	public static void SetMaskRect (GameObject go, Rect r)
	{
		GuiMaskedTexture gmtex = (GuiMaskedTexture)go.GetComponent(typeof(GuiMaskedTexture));
		
		if (!gmtex) {
			return ;
		}
		
		gmtex.maskRect = r;
	}
	
	
	public static Rect GetMaskRect (GameObject go)
	{		
		GuiMaskedTexture gmtex = (GuiMaskedTexture)go.GetComponent(typeof(GuiMaskedTexture));
		
		if (!gmtex) {
			return new Rect();
		}
		
		return gmtex.maskRect;
	}
	
	protected virtual void Awake ()
	{
		if (texture != null) {
			if (width == 0) {
				width = texture.width;
			}
			
			if (height == 0) {
				height = texture.height;
			}
		}
	}
}

/*
 * Draws a texture clipped to maskRect, a sub-rectangle given in the object's unscaled local units,
 * and scales the mask by the same ratio the base class applied to the object's size. Awake fills a
 * zero width or height from the texture. The static helpers read or write the mask on any object
 * that carries this component.
 */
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
		
		// With no component on the object, the call does nothing.
		if (!gmtex) {
			return ;
		}
		
		gmtex.maskRect = r;
	}
	
	
	public static Rect GetMaskRect (GameObject go)
	{		
		GuiMaskedTexture gmtex = (GuiMaskedTexture)go.GetComponent(typeof(GuiMaskedTexture));
		
		// With no component on the object, an empty Rect is returned.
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
	
	public override void GuiDraw ()
	{
		base.GuiDraw ();
		
		// This is the ratio between drawn and authored size: width 100 drawn at 200 gives scaleX
		// 2, so a mask at x 10 starts 20 pixels right of finalRect.x. A zero authored size falls
		// back to 1.
		float scaleX = (width != 0) ? finalRect.width / width : 1.0f;
		float scaleY = (height != 0) ? finalRect.height / height : 1.0f;
		
		tempClip.x = finalRect.x + maskRect.x * scaleX;
		tempClip.y = finalRect.y + maskRect.y * scaleY;
		tempClip.width = maskRect.width * scaleX;
		tempClip.height = maskRect.height * scaleY;
		
		// Inside the group, coordinates are relative to tempClip, so offsetting the texture by the
		// negative mask origin keeps it at its unclipped screen position while the group cuts away
		// everything outside the mask.
		tempClipChild.x = finalRect.x - tempClip.x;
		tempClipChild.y = finalRect.y - tempClip.y;
		tempClipChild.width = finalRect.width;
		tempClipChild.height = finalRect.height;
		
		if (texture != null) {
			GUI.BeginGroup(tempClip);
			GUI.DrawTexture(tempClipChild, texture);
			GUI.EndGroup();
		}
		
		if (maskGuide) {
			GUI.Box(tempClip, "");
		}
	}
}

/*
 * Draws a texture in finalRect. Awake fills a zero width or height from the texture's own size, so
 * a 32x32 texture with width 0 gets width 32.
 */
using UnityEngine;

public class GuiCursor : GuiObject {
	
	public Texture2D texture;
	
	virtual protected void Awake()
	{
		if(texture != null)
		{
			if(width==0)
			{
				width = texture.width;
			}
			
			if(height==0)
			{
				height = texture.height;
			}
		}
	}
	
	public override void GuiDraw () {
		
		base.GuiDraw ();

		if(texture != null)
		{
			GUI.DrawTexture(finalRect, texture);
		}
	}
}

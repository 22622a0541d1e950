/*
 * Draws a texture stretched over the computed rectangle. Awake fills a zero width or height from
 * the texture. UpdateSize and SetTexture size the object to the texture size times Scale, writing
 * the authored, base and final sizes together.
 */
using UnityEngine;

public class GuiTexture : GuiObject
{
	public bool Adjust;
	public float Scale = 1;
	public Texture2D texture;
	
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
	
	public void Update ()
	{
		// Setting Adjust in the inspector triggers one resize on the next Update, then the flag
		// clears itself.
		if (Adjust) {
			UpdateSize();
			Adjust = false;
		}	
	}

	public void UpdateSize ()
	{
		// A 128-pixel texture with Scale 0.5 gives 64. The cast truncates fractions.
		base_width = (int) (texture.width * Scale);
		base_height = (int) (texture.height * Scale);
		
		width = base_width;
		height = base_height;
		
		// finalRect is set at once, so the new size applies before the next GuiPreDraw recomputes
		// it from width and height.
		finalRect.width = base_width;
		finalRect.height = base_height;
	}
	
	public void SetTexture (Texture2D tex)
	{
		texture = tex;
		
		base_width = (int) (texture.width * Scale);
		base_height = (int) (texture.height * Scale);
		
		width = base_width;
		height = base_height;
		
		finalRect.width = base_width;
		finalRect.height = base_height;
	}
	


	public override void GuiDraw ()
	{
		base.GuiDraw ();
		
		// Without a texture, only the base color and rotation state are set.
		if (texture != null) {
			GUI.DrawTexture(finalRect, texture);
		}
	}
}

using UnityEngine;

// This class is used to build and draw a GuiTexture which repeats the image x number of times
public class GuiTileableTexture : GuiTexture
{
	
    private Texture2D tileableTexture = null;
	
	public GuiTileableTexture()
	{
	}
	
	protected override void Awake()
	{
        base.Awake();
        
        if (texture != null)
        {
            // Create the new Texture
            tileableTexture = new Texture2D(width, height, TextureFormat.ARGB32, false);
            // Calculate how many whole times the texture fits, horizontal and vertical
            float xTimes = Mathf.Floor(width / texture.width);
            float yTimes = Mathf.Floor(height / texture.height);
            // Calculate the remaining pixels, horizontal and vertical
            float remainingWidth = width - (xTimes * texture.width);
            float remainingHeight = height - (yTimes * texture.height);
            // Get the Pixel array of the three possible images, the normal one and two subtextures
            Color[] normalPixels = texture.GetPixels(0, 0, texture.width, texture.height);
            Color[] subTextureWPixels = texture.GetPixels(0, 0, (int)remainingWidth, texture.height);
            Color[] subTextureHPixels = texture.GetPixels(0, 0, (int)remainingWidth, (int)remainingHeight);
            // Draw
            int currentXpos = 0;
            int currentYpos = 0;
            for (int wpos = 0; wpos < xTimes; wpos++)
            {
                currentYpos = 0;
                for (int hpos = 0; hpos < yTimes; hpos++)
                {
                    tileableTexture.SetPixels(currentXpos, currentYpos, texture.width, texture.height, normalPixels, 0);
                    currentYpos += texture.height;
                    if (hpos == yTimes - 1 && remainingHeight > 0)
                    {
                        tileableTexture.SetPixels(currentXpos, currentYpos, texture.width, (int)remainingHeight, normalPixels, 0);
                    }
                    if (wpos == xTimes - 1 && remainingWidth > 0)
                    {
                        tileableTexture.SetPixels(currentXpos + texture.width, currentYpos - texture.height, (int)remainingWidth, texture.height, subTextureWPixels, 0);
                    }
                    if (wpos == xTimes - 1 && hpos == yTimes - 1 && remainingWidth > 0 && remainingHeight > 0)
                    {
                        tileableTexture.SetPixels(currentXpos + texture.width, currentYpos, (int)remainingWidth, (int)remainingHeight, subTextureHPixels, 0);
                    }
                }
                currentXpos += texture.width;
            }
            // Apply all pixel modifications
            tileableTexture.Apply(false);
        }
	}
	
	public override void GuiDraw()
	{
        base.GuiDraw();
        if (tileableTexture != null)
        {
            GUI.DrawTexture(finalRect, tileableTexture);
        }
	}
	
}

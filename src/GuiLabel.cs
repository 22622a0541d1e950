/*
 * Draws a text or texture label at the rectangle computed by the base class, optionally drawing an
 * offset, tinted shadow copy of the text first. The displayed string is kept apart from the text
 * field, built on the first draw or explicitly through SetText, and other code can reach SetText
 * through the static SetTextOn helper.
 */
using UnityEngine;


public class GuiLabel : GuiObject
{
	public GUISkin GUISkin;
	public GUIStyle GUIStyle;
	public bool DropShadow;
	public Color DropShadowColor;
	public int DropShadowX;
	public int DropShadowY;
	public string text;
	public int SpacesBetweenCharacters;
	public Texture2D texture;
	
	private Color tempDropShadowColor;
	private Rect DropShadowRect;
	
	
	private string m_TextFinal = "";
	

	/// <summary>
	/// Fetches the GuiLabel component on the given object and forwards the text to it.
	/// </summary>
	public static void SetTextOn(GameObject go, string txt)
	{
		GuiLabel label;
		label = (GuiLabel)go.GetComponent(typeof(GuiLabel));
		label.SetText(txt);
	}
	
	/// <summary>
	/// Builds the displayed string by adding SpacesBetweenCharacters spaces after every character,
	/// the last one included: with 2, "ab" becomes "a  b  ". With zero, the text is used as it is.
	/// </summary>
	public void SetText(string txt)
	{		
		m_TextFinal = "";
		if(SpacesBetweenCharacters != 0)
		{
			for(int ii = 0 ; ii < txt.Length ; ii++)
			{
				m_TextFinal +=txt[ii];
				for(int s = 0 ; s < SpacesBetweenCharacters ; s++)
				{
					m_TextFinal += " ";
				}
			}			
		}else
		{
			m_TextFinal = txt;
		}
	}
	
	public override void GuiDraw()
	{
		// An empty cached string makes the label rebuild it from the text field, so text set in
		// the inspector shows without a call to SetText.
		if(m_TextFinal.Length < 1)
		{
			SetText(text);
		}
		
		base.GuiDraw();
		
		DropShadowRect.x = finalRect.x + DropShadowX;
		DropShadowRect.y = finalRect.y + DropShadowY;
		DropShadowRect.width = finalRect.width;
		DropShadowRect.height = finalRect.height;
		
		GUI.skin = GUISkin;

		GUIStyle style;
		if (GUISkin == null) {
			style = GUIStyle;
		} else {
			style = GUISkin.GetStyle("Label");
		}

		
		if (texture != null) {
			GUI.Label(finalRect, texture, style);
		} else {
			if (DropShadow) {
				// The shadow is tinted by the label's own final color but takes the label's alpha,
				// so fading the label fades its shadow equally.
				tempDropShadowColor = finalColor * DropShadowColor;
				tempDropShadowColor.a = finalColor.a;
				
				GUI.color = tempDropShadowColor;
				GUI.Label(DropShadowRect, m_TextFinal, style);
				
				GUI.color = finalColor;
			} 
			GUI.Label(finalRect, m_TextFinal, style);
		}

	}
}

/*
 * Draws a Unity IMGUI button with text in finalRect when visible. The style comes from the skin's
 * "Button" entry if a skin is set, otherwise from GUIStyle.
 */
using UnityEngine;

public class GuiButton : GuiObject {
	
	public GUISkin GUISkin;
	public GUIStyle GUIStyle;
	public string text;
	
	public override void GuiDraw () {
		
		base.GuiDraw ();
	
		GUIStyle finalStyle;
		if(GUISkin == null)
		{
			finalStyle = GUIStyle;
		}
		else
		{
			finalStyle = GUISkin.GetStyle("Button");
		}

		if(visible)
		{
			GUI.Button (finalRect, text, finalStyle);
		}
	}
}

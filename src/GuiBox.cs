/*
 * Draws a Unity IMGUI box with text in finalRect when visible. It takes the skin's "Box" style
 * when a skin is set, otherwise GUIStyle, after the base GuiDraw runs.
 */
using UnityEngine;

public class GuiBox : GuiObject {
	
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
			finalStyle = GUISkin.GetStyle("Box");
		}
		
		if(visible)
		{
			GUI.Box (finalRect, text, finalStyle);
		}
	}
}

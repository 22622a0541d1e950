/*
 * Draws a Unity IMGUI horizontal slider in finalRect and stores the value it returns back into
 * currentValue. That lets a drag carry over between frames. A set skin supplies the
 * "HorizontalSlider" and "HorizontalSliderThumb" styles, otherwise the two style fields are used.
 */
using UnityEngine;

public class GuiHorizontalSlider : GuiObject
{
	public GUISkin GUISkin;
	public GUIStyle GUISliderStyle;
	public GUIStyle GUIThumbStyle;
	public float minimumValue = 0.0f;
	public float currentValue = 0.0f;
	public float maximumValue = 1.0f;
    
	public override void GuiDraw ()
	{
		base.GuiDraw ();
		
		GUIStyle finalSliderStyle;
		GUIStyle finalThumbStyle;
		if(GUISkin == null)
		{
			finalSliderStyle = GUISliderStyle;
			finalThumbStyle = GUIThumbStyle;
		}
		else
		{
			finalSliderStyle = GUISkin.GetStyle("HorizontalSlider");
			finalThumbStyle = GUISkin.GetStyle("HorizontalSliderThumb");
		}
		
		if(visible)
		{
			// While the object is hidden the slider is not drawn, so currentValue keeps its last
			// value.
			currentValue = GUI.HorizontalSlider (finalRect, currentValue, minimumValue, maximumValue, finalSliderStyle, finalThumbStyle);
		}
	}
}

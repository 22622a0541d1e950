/*
 * Draws a text field, or a password field masking characters with '*', at the computed rectangle.
 * It uses the skin's Label style or the given style, and can draw a shadow label behind the field.
 * The value Unity returns is written back to text only when Editable is set, so a non-editable
 * field shows the text but discards edits. A non-zero MaxLength is passed to Unity to cap the
 * length.
 */
using System;
using UnityEngine;

public class GuiTextField : GuiObjectInteractive
{
	public bool Editable;
	public GUISkin GUISkin;
	public GUIStyle GUIStyle;
	public bool DropShadow;
	public Color DropShadowColor;
	public int DropShadowX;
	public int DropShadowY;
	public int MaxLength;
	public bool OnlyUppercase;
	public bool PasswordField;
	public string text;
	
		
	private string lockedText;
	
	private Color tempDropShadowColor;
	private Rect DropShadowRect;
	
	public override void GuiDraw ()
	{
		base.GuiDraw ();
		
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
		
		// Text is uppercased in place on every draw, so typed lowercase letters are converted on
		// the next pass.
		if (OnlyUppercase) {
			text = text.ToUpper();
		}
		
		if (DropShadow) {
			// The shadow is tinted by the parent's final color. Its alpha is the product of both
			// alphas rather than this field's alpha.
			tempDropShadowColor = Parent.finalColor * DropShadowColor;
			GUI.color = tempDropShadowColor;
			
			if (MaxLength == 0) {
				GUI.Label(DropShadowRect, text, style);
			} else {
				GUI.Label(DropShadowRect, text, style);
			}
			
			GUI.color = finalColor;
		}
		
		// MaxLength 0 selects the overloads without a length cap.
		if (MaxLength == 0) {
			if (Editable == false) {
				if (PasswordField == false) {
					GUI.TextField(finalRect, text, style);
				} else {
					GUI.PasswordField(finalRect, text, '*', style);
				}
			} else {
				if (PasswordField == false) {
					text = GUI.TextField(finalRect, text, style);
				} else {
					text = GUI.PasswordField(finalRect, text, '*', style);
				}
			}
		} else {
			if (Editable == false) {
				if (PasswordField == false) {
					GUI.TextField(finalRect, text, MaxLength, style);
				} else {
					GUI.PasswordField(finalRect, text, '*', MaxLength, style);
				}
			} else {
				if (PasswordField == false) {
					text = GUI.TextField(finalRect, text, MaxLength, style);
				} else {
					text = GUI.PasswordField(finalRect, text, '*', MaxLength, style);
				}
			}
		}
	}
}

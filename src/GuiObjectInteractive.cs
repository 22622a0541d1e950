/*
 * Adds one global keyboard focus to GuiObject. focus stores this object in
 * GuiParameters.focusedControl, blur clears it only if this object holds it, and disabling blurs
 * the object.
 */
using UnityEngine;


public class GuiObjectInteractive : GuiObject 
{
	public GuiObjectInteractive ()
	{
	}
	
	
	public override void OnDisable ()
	{
		base.OnDisable ();
		
		if (GuiParameters.IsInitialized) {
			if (GuiParameters.focusedControl == this) {
				blur();
			}
		}
	}
	
	public virtual void OnFocus()
	{
	}
	
	public virtual void OnBlur()
	{
	}
	
	public override void GuiDraw ()
	{
		// Naming the next control lets the GUI.FocusControl call in GuiParameters find the control
		// that the subclass draws right after this call.
		base.GuiDraw ();
		// esto es para que cuando se llame a "GUI.FocusControl()" sepan el nombre
		GUI.SetNextControlName (name);
	}
	
	public void focus()
	{
		GuiParameters.focusedControl = this;
	}
	
	public void blur()
	{
		if (GuiParameters.focusedControl == this) {
			GuiParameters.focusedControl = null;
		}
	}
}

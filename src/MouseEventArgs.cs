using System;

/**
 * Custom event args for mouse events
 */
public class MouseEventArgs : EventArgs
{
	private MouseInteraction type;
	
	#region constructors
	/**
	 * Create a mouse event args specifying the mouse interaction type.
	 */
	public MouseEventArgs(MouseInteraction type)
	{
		this.type = type;
	}
	#endregion
	
	#region properties
	/**
	 * Returns the enum MouseInteraction, detailing the mouse event.
	 */
	public MouseInteraction Type
	{
		get
		{
			return type;
		}
	}
	#endregion
}

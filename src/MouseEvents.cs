/// <summary>
/// Mouse event callback signature taking a sender and mouse event arguments.
/// </summary>
public delegate void MouseEventHandler(
	object sender,
	MouseEventArgs e
);

/*
 * Mouse interaction kinds, plus a three-level red, yellow, green status.
 */
using UnityEngine;

public enum MouseInteraction
{
	Nothing,
	MouseDown,
	MouseUp,
	MouseOver,
	MouseOut,
	DragOut,
	DragOver,
}

public enum SeedOMeterStatus
{
	Red,
	Yellow,
	Green
}

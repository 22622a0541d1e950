/*
 * Drives the whole GUI from one scene object. It marks the system as initialized and lets
 * descendant objects register with their containers. It keeps the static screen scale factors
 * current in Update, and in OnGUI runs pre-draw, input, draw and post-draw on the container on its
 * own object. Its statics also hold the per-pass mouse state and the focused control shared by
 * every GuiObject.
 */
using UnityEngine;

[ExecuteInEditMode()]
public class GuiParameters : MonoBehaviour
{
	public bool release;
	public bool printScreenSize;
	
	private static bool isInitialized;
	
	/// <summary>
	/// This is the reference resolution the layout is authored at. The scale factors are the screen
	/// size divided by these values.
	/// </summary>
	public static int nativeScreenWidth = 688;
	public static int nativeScreenHeight = 375;
	
	public static float scaleFactorX = 1.0f;
	public static float scaleFactorY = 1.0f;
	
	public static GuiObjectInteractive focusedControl;
	
	[HideInInspector]
	public GuiObjectContainer baseContainer;	
	[HideInInspector]
	public static bool mouseTriggered;
	[HideInInspector]
	public static  GuiObject previousMouseObject;
	[HideInInspector]
	public static MouseInteraction previousMouseInteraction;
	
	
	
	void OnEnable ()
	{
		
		baseContainer = (GuiObjectContainer)gameObject.GetComponent(typeof(GuiObjectContainer));
		
		isInitialized = true;
		
		// Children may have been enabled before this object, so their OnEnable is run again now
		// that IsInitialized is true.
		foreach(GuiObject guiChild in gameObject.GetComponentsInChildren(typeof(GuiObject))) {
			if (guiChild.gameObject != gameObject) {
				guiChild.OnEnable();
			}
		}
	}
	
	void Update ()
	{
		if (printScreenSize) {
			print (Screen.width + " x " + Screen.height);
		}
		
		// A 1376-pixel-wide screen gives scaleFactorX 2. In a windowed release build, the factors
		// stay at 1.
		if (Screen.fullScreen == true || release == false) {
			scaleFactorX = (float) Screen.width / nativeScreenWidth;
			scaleFactorY = (float) Screen.height / nativeScreenHeight;
		} else {
			scaleFactorX = 1.0f;
			scaleFactorY = 1.0f;
		}
	}
	
	void OnApplicationQuit ()
	{
		scaleFactorX = 1.0f;
		scaleFactorY = 1.0f;
	}


	
	void OnGUI ()
	{
		// The flag is cleared for every OnGUI event, so exactly one object can claim the mouse per
		// event.
		mouseTriggered = false;
		
		if (baseContainer != null && baseContainer.visible && baseContainer.enabled) {
			// posicion final
			baseContainer.GuiPreDraw ();
			
			// input
			baseContainer.CheckMouseInput ();

			// dibujado
			baseContainer.GuiDraw ();
			
			// guia visual
			baseContainer.GuiPostDraw ();
		}
		
		// Focus is applied after drawing, so the control name set by GuiObjectInteractive exists
		// in this event.
		if (focusedControl != null && focusedControl.enabled == true && focusedControl.visible) {
			GUI.FocusControl(focusedControl.name);
		}
	}
	
	
	// Properties
	public static bool IsInitialized{
		get {
			return isInitialized;
		}
	}
	
	void OnDisable ()
	{
		isInitialized = false;
	}
}

/*
 * Base of a tree of immediate-mode GUI objects that turns authored position, size, rotation, depth
 * and color into screen-space final values on every OnGUI pass. A container calls GuiPreDraw, then
 * CheckMouseInput, then GuiDraw and GuiPostDraw. GuiPreDraw combines the authored fields, the
 * global scale factors and the parent's already computed final values. Mouse state is shared
 * through static fields of GuiParameters, so only one object reacts per pass, and each interaction
 * is raised both as MouseEvent and as an overridable On method. Objects register with a
 * GuiObjectContainer on their parent transform.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;

[ExecuteInEditMode()]
public class GuiObject : MonoBehaviour 
{
	public enum HorizontalPosition {Left, Center, Right};
	public HorizontalPosition HorizontalPositioning;
	public enum VerticalPosition {Top, Middle, Bottom};
	public VerticalPosition VerticalPositioning;
	
	/// <summary>
	/// Legacy flags. OnEnable turns a set flag into the matching Both mode and clears it.
	/// </summary>
	[HideInInspector]
	public bool ProportionalPositioning;
	[HideInInspector]
	public bool ProportionalScaling;
	
	/// <summary>
	/// The plain modes multiply by the global factors of their own axis. The aspect-ratio modes use
	/// one factor for both axes. The stretch modes, which exist only for scale, add the parent's
	/// final size.
	/// </summary>
	public enum ProportionalPos{Disabled, Horizontal, Vertical, Horizontal_Mantaining_Aspect_Ratio, Vertical_Mantaining_Aspect_Ratio, Both};
	public ProportionalPos ProportionalPosition;
	public enum ProportionalSca{Disabled, Horizontal, Vertical, Horizontal_Mantaining_Aspect_Ratio, Vertical_Mantaining_Aspect_Ratio, Both, StretchHorizontal, StretchVertical, StretchBoth};
	public ProportionalSca ProportionalScale;
	
	/// <summary>
	/// Offset from the top-left of finalRect, used as the centre of rotation and shown by
	/// ShowPivot.
	/// </summary>
	public Vector2 pivot;
	
	public int x;
	public int y;
	public int width;
	public int height;
	public float rotation;
	/// <summary>
	/// The container sorts its children by depth with its comparer. A mismatch with finalDepth
	/// tells it to resort.
	/// </summary>
	public int depth;
	public Color color;
	
	public bool MouseEnabled;
	public bool guide;
	public bool ShowPivot;
	
	public bool visible;
	
	// internal calc
	[HideInInspector]
	public Rect finalRect;
	/// <summary>
	/// The final values are recomputed every pass by GuiPreDraw. Children read their parent's final
	/// values, so a parent must be pre-drawn before its children.
	/// </summary>
	[HideInInspector]	
	public Color finalColor;
	[HideInInspector]
	public float finalRotation;
	[HideInInspector]
	public float finalDepth;
	[HideInInspector]
	public Vector2 finalPivot;
	
	// temp fade stuff
	[HideInInspector]
	public int base_x;
	/// <summary>
	/// The base values are a snapshot of the authored values taken in Start. GuiTexture also writes
	/// them when it resizes.
	/// </summary>
	[HideInInspector]
	public int base_y;
	[HideInInspector]
	public int base_width;
	[HideInInspector]
	public int base_height;
	[HideInInspector]
	public Vector2 base_pivot;
	
	// fade overlay
	public static Texture2D s_GuiFadeTexture;
	
	// call stuff
	private MouseEventHandler mouseEventHandler;
	/// <summary>
	/// The accessors are synchronized and combine handlers into the private delegate that the Mouse
	/// methods invoke.
	/// </summary>
	public event MouseEventHandler MouseEvent {
		[MethodImpl(MethodImplOptions.Synchronized)]
		add {
			mouseEventHandler = (MouseEventHandler) Delegate.Combine(mouseEventHandler, value);
		}
		
		[MethodImpl(MethodImplOptions.Synchronized)]
		remove {
			mouseEventHandler = (MouseEventHandler) Delegate.Remove(mouseEventHandler, value);
		}
	}
	
	private Transform parentTransform;
	private GuiObjectContainer parent;
	/// <summary>
	/// Holds the GUI.matrix saved in GuiPreDraw, before this object's rotation, so that GuiPostDraw
	/// can restore it.
	/// </summary>
	protected Matrix4x4 guiMatrix;
	
	
	// Properties
	public GuiObjectContainer Parent{
		// This is the container found on the parent transform, or null when there is none.
		get {
			return parent;
		}
	}
	
	
	/// <summary>
	/// Calling OnEnable here gives registration a second chance once GuiParameters may be
	/// initialized. RegisterObject ignores duplicates, so a second call is harmless.
	/// </summary>
	protected virtual void Start () 
	{
		base_x = x;
		base_y = y;
		base_width = width;
		base_height = height;
		base_pivot.x = pivot.x;
		base_pivot.y = pivot.y;
		
		if (s_GuiFadeTexture == null) {
			s_GuiFadeTexture = (Texture2D)Resources.Load("PixelNegro");
		}
		
		OnEnable();
	}
	
	public void GuiPreDraw()
	{
		// calcular posicion final
		guiMatrix = GUI.matrix;
		
		// The pass starts again from the authored values every time, so scaling never compounds
		// across frames.
		finalRect.width = width;
		finalRect.height = height;
		finalRect.x = x;
		finalRect.y = y;
		
		// Width 100 with Horizontal and scaleFactorX 2 becomes 200. Both scales each axis by its
		// own factor, so the aspect changes when the screen's aspect differs from the native one.
		if (ProportionalScale == ProportionalSca.Horizontal || ProportionalScale == ProportionalSca.Both) {
			finalRect.width *= GuiParameters.scaleFactorX;
		}
		
		if (ProportionalScale == ProportionalSca.Vertical || ProportionalScale == ProportionalSca.Both) {
			finalRect.height *= GuiParameters.scaleFactorY;
		}
		
		// This mode uses one factor for both axes. A 100 by 50 rect with scaleFactorX 2 becomes
		// 200 by 100.
		if (ProportionalScale == ProportionalSca.Horizontal_Mantaining_Aspect_Ratio) {
			finalRect.width *= GuiParameters.scaleFactorX;
			finalRect.height *= GuiParameters.scaleFactorX;
		}
		
		if (ProportionalScale == ProportionalSca.Vertical_Mantaining_Aspect_Ratio) {
			finalRect.width *= GuiParameters.scaleFactorY;
			finalRect.height *= GuiParameters.scaleFactorY;
		}
		
		if (ProportionalPosition == ProportionalPos.Horizontal || ProportionalPosition == ProportionalPos.Both) {
			finalRect.x *= GuiParameters.scaleFactorX;
		}
		
		if (ProportionalPosition == ProportionalPos.Vertical || ProportionalPosition == ProportionalPos.Both) {
			finalRect.y *= GuiParameters.scaleFactorY;
		}
		
		if (ProportionalPosition == ProportionalPos.Horizontal_Mantaining_Aspect_Ratio) {
			finalRect.x *= GuiParameters.scaleFactorX;
			finalRect.y *= GuiParameters.scaleFactorX;
		}
		
		if (ProportionalPosition == ProportionalPos.Vertical_Mantaining_Aspect_Ratio) {
			finalRect.x *= GuiParameters.scaleFactorY;
			finalRect.y *= GuiParameters.scaleFactorY;
		}
		
		// Stretch adds the parent's final size to the authored one, so width 0 matches the parent
		// and -20 is 20 narrower. It uses the parent known before the reparent check below.
		if (ProportionalScale == ProportionalSca.StretchHorizontal || ProportionalScale == ProportionalSca.StretchBoth) {
			finalRect.width += Parent.finalRect.width;
		}
		
		if (ProportionalScale == ProportionalSca.StretchVertical || ProportionalScale == ProportionalSca.StretchBoth) {
			finalRect.height += Parent.finalRect.height;
		}
		
		// A change of parent is detected by comparing the cached transform. The object leaves the
		// old container, joins the new one if it has a container, and is told through
		// OnParentChange.
		if (parentTransform != transform.parent) {
			if (parent) {
				parent.UnregisterObject(this);
			}
			parentTransform = transform.parent;
			parent = parentTransform ? (GuiObjectContainer)parentTransform.GetComponent(typeof(GuiObjectContainer)) : null;
			
			if (parent) {
				parent.RegisterObject(this);
			}
			
			OnParentChange();
		}

		// Inside a parent, the position is relative to the parent's final top-left, colors
		// multiply and rotations add up.
		if (parent && parentTransform) {
			
			// The container compares depth with finalDepth before this call to decide on sorting,
			// so copying it here marks the change as handled.
			if (finalDepth != depth) {
				finalDepth = depth;
			}
			finalRotation = parent.finalRotation + rotation;
			
			finalRect.x += parent.finalRect.x;
			finalRect.y += parent.finalRect.y;
			
			finalColor = parent.finalColor * color;
			finalPivot = parent.finalPivot + finalPivot;
			
			
			// Alignment adds an offset within the parent on top of the relative position. With
			// parent x 50 and width 400, and a child of width 100 at x 10, finalRect.x is 60, and
			// Center makes it 150 + 60 = 210.
			switch (HorizontalPositioning) {
			case HorizontalPosition.Center:
				finalRect.x = (parent.finalRect.width / 2 - finalRect.width / 2) + finalRect.x;
				break;
			case HorizontalPosition.Right:
				finalRect.x = (parent.finalRect.width - finalRect.width) + finalRect.x;
				break;
			}
			
			switch (VerticalPositioning) {
			case VerticalPosition.Middle:
				finalRect.y = (parent.finalRect.height / 2 - finalRect.height / 2) + finalRect.y;
				break;
			case VerticalPosition.Bottom:
				finalRect.y = (parent.finalRect.height - finalRect.height) + finalRect.y;
				break;
			}
		} else {
			// With no parent, only the object's own color applies, and alignment uses the screen
			// size instead of a parent rectangle.
			finalColor = color;
			
			switch (HorizontalPositioning) {
			case HorizontalPosition.Center:
				finalRect.x = Screen.width / 2 - finalRect.width / 2 + finalRect.x;
				break;
			case HorizontalPosition.Right:
				finalRect.x = Screen.width - finalRect.width + finalRect.x;
				break;
			}
			
			switch (VerticalPositioning) {
			case VerticalPosition.Middle:
				finalRect.y = Screen.height / 2 - finalRect.height / 2 + finalRect.y;
				break;
			case VerticalPosition.Bottom:
				finalRect.y = Screen.height - finalRect.height + finalRect.y;
				break;
			}
		}
		
		// calcular posicion final
		finalPivot.x = finalRect.x + pivot.x;
		// The pivot becomes absolute, in screen coordinates.
		finalPivot.y = finalRect.y + pivot.y;
	}
	
	/// <summary>
	/// Guides and the pivot marker are drawn only outside play mode. The matrix is restored under
	/// the same rotation test that GuiDraw used.
	/// </summary>
	public void GuiPostDraw()
	{
		if (!Application.isPlaying) {
			
			if (ShowPivot) {
				Rect cruz = new Rect (finalPivot.x,finalPivot.y, 1, 1);
				GUI.Box(cruz, "Pivot");
			}
			
			if (guide) {
				GUI.color = Color.white;
				GUI.Box(finalRect, "");
				Rect nombre = new Rect (finalRect.x, finalRect.y, 300, 30);
				GUI.Label (nombre, name);
			}
		}
		
		if ( !Mathf.Approximately ( rotation,0.0f) ) {
			GUI.matrix = guiMatrix;
		}
	}
	
	
	/// <summary>
	/// Subclasses call this first so that rotation and color apply to what they draw.
	/// </summary>
	public virtual void GuiDraw()
	{
		if ( !Mathf.Approximately ( rotation, 0.0f ) ) {
			// RotateAroundPivot changes GUI.matrix until GuiPostDraw restores it. A container
			// rotates before it pre-draws and draws its children, so children inherit its
			// rotation.
			GUIUtility.RotateAroundPivot (rotation , finalPivot);
		}
		
		// setear color
		GUI.color = finalColor;
	}
	
	/// <summary>
	/// The Mouse methods share one pattern. Most of them claim the pass through mouseTriggered and
	/// record this object and the interaction as the mouse's current state, then raise the event
	/// and then the virtual hook.
	/// </summary>
	private void MouseOver()
	{
		GuiParameters.mouseTriggered = true;
		GuiParameters.previousMouseInteraction = MouseInteraction.MouseOver;
		GuiParameters.previousMouseObject = this;
		
		if (mouseEventHandler != null) {
			mouseEventHandler(this, new MouseEventArgs(MouseInteraction.MouseOver));
		}
		
		OnMouseOver();
	}
	
	/// <summary>
	/// Unlike the entering interactions, this one neither claims the pass nor changes
	/// previousMouseObject. Callers clear or replace it.
	/// </summary>
	private void MouseOut()
	{
		GuiParameters.previousMouseInteraction = MouseInteraction.MouseOut;
		
		if (mouseEventHandler != null) {
			mouseEventHandler(this, new MouseEventArgs(MouseInteraction.MouseOut));
		}
		
		OnMouseOut();
	}
	
	private void MouseUp()
	{
		GuiParameters.mouseTriggered = true;
		GuiParameters.previousMouseInteraction = MouseInteraction.MouseUp;
		GuiParameters.previousMouseObject = this;
		
		if (mouseEventHandler != null) {
			mouseEventHandler(this, new MouseEventArgs(MouseInteraction.MouseUp));
		}
		
		OnMouseUp();
	}
	
	private void MouseDown()
	{
		GuiParameters.mouseTriggered = true;
		GuiParameters.previousMouseInteraction = MouseInteraction.MouseDown;
		GuiParameters.previousMouseObject = this;
		
		if (mouseEventHandler != null) {
			mouseEventHandler(this, new MouseEventArgs(MouseInteraction.MouseDown));
		}
		
		OnMouseDown();
	}
	
	private void MouseDragOver()
	{
		GuiParameters.mouseTriggered = true;
		GuiParameters.previousMouseInteraction = MouseInteraction.DragOver;
		GuiParameters.previousMouseObject = this;
		
		if (mouseEventHandler != null) {
			mouseEventHandler(this, new MouseEventArgs(MouseInteraction.DragOver));
		}
		
		OnMouseDragOver();
	}
	
	private void MouseDragOut()
	{
		GuiParameters.previousMouseInteraction = MouseInteraction.DragOut;
		
		if (mouseEventHandler != null) {
			mouseEventHandler(this, new MouseEventArgs(MouseInteraction.DragOut));
		}
				
		OnMouseDragOut();
	}
	
	// funciones publicas -- con override	
	public virtual void OnMouseOver()
	{		
	}
	
	/// <summary>
	/// The On methods are empty hooks meant for subclasses to override.
	/// </summary>
	public virtual void OnMouseOut()
	{
	}
	
	public virtual void OnMouseUp()
	{
	}
	
	public virtual void OnMouseDown()
	{
	}
	
	public virtual void OnMouseDragOver()
	{
	}
	
	public virtual void OnMouseDragOut()
	{
	}
	
	public virtual void OnParentChange()
	{	
	}
	
	/// <summary>
	/// This does nothing until GuiParameters is enabled. GuiParameters.OnEnable calls this method
	/// on all descendants for that reason.
	/// </summary>
	public virtual void OnEnable()
	{
		if (GuiParameters.IsInitialized) {
			// just for backwards compatibility
			if (ProportionalPositioning) {
				ProportionalPositioning = false;
				ProportionalPosition = ProportionalPos.Both;
			}
			if (ProportionalScaling) {
				ProportionalScaling = false;
				ProportionalScale = ProportionalSca.Both;
			}
			
			// get parent and let it know that this is a child
			if (gameObject.transform.parent) {
				parent = (GuiObjectContainer)gameObject.transform.parent.GetComponent(typeof(GuiObjectContainer));
				parentTransform = gameObject.transform.parent;
				
				if (parent != null) {
					parent.RegisterObject(this);
				}
			}
				
		}
	}

	/// <summary>
	/// The object leaves its container, so the container no longer updates or draws it.
	/// </summary>
	public virtual void OnDisable()
	{
		if (GuiParameters.IsInitialized) {
			if (parent) {
				parent.UnregisterObject(this);
			}
		}
	}
	
	/// <summary>
	/// This is a per-pass state machine driven by the shared previousMouseObject and
	/// previousMouseInteraction. A click on one object plays out over successive passes as
	/// MouseOver, then MouseDown, then MouseUp.
	/// </summary>
	public virtual void CheckMouseInput ()
	{
		Matrix4x4 invert = GUI.matrix * GUI.matrix.inverse;
		Vector3 mousepos = new Vector3(Event.current.mousePosition.x, Event.current.mousePosition.y);
		
		// Once any object has claimed this pass, the rest skip. GuiParameters clears the flag at
		// the start of each OnGUI.
		if (GuiParameters.mouseTriggered) {
			return;
		}
		
		// ahi estoy yo
		if (MouseEnabled == true) {
			// The mouse point is tested against the rectangle computed by GuiPreDraw.
			Vector3 mousePoint = invert.MultiplyPoint3x4(mousepos);
			if (finalRect.Contains(mousePoint)) {
				// si es la primera vez seteo mouse over
				if (GuiParameters.previousMouseObject == null) {
					// With no tracked object, the pointer enters as DragOver if the left button is
					// held and as MouseOver otherwise.
					if ( Input.GetMouseButton(0) == true)  {
						MouseDragOver();
					} else {
						MouseOver();
					}
					return;
				} else {
					//es el mismo?
					if (GuiParameters.previousMouseObject == this) {
						// For the same object, MouseOver plus a press becomes MouseDown, MouseDown
						// or DragOver plus a release becomes MouseUp, and MouseUp plus a press
						// becomes MouseDown. Otherwise the object only claims the pass.
						switch (GuiParameters.previousMouseInteraction) {
						case MouseInteraction.MouseOver:
							if ( Input.GetMouseButton(0) == true)  {
								MouseDown();
							} else {
								GuiParameters.mouseTriggered = true;
							}
							break;
						case MouseInteraction.MouseDown:
						case MouseInteraction.DragOver:
							if ( Input.GetMouseButton(0) == false) {
								MouseUp();
							} else {
								GuiParameters.mouseTriggered = true;
							}
							break;
						case MouseInteraction.MouseUp:
							if ( Input.GetMouseButton(0) == true)  {
								MouseDown();
							} else {
								GuiParameters.mouseTriggered = true;
							}
							break;
						}	// end switch
					} else {
						// no es el mismo - mando mouse out en el anterior y mandale mouse over
						if ( GuiParameters.previousMouseObject != this && GuiParameters.previousMouseObject != null) {
							// Another object is tracked, so it is closed first: DragOut if it was
							// pressed, MouseOut otherwise. Then this object is entered as DragOver
							// or MouseOver, depending on the button.
							if ( Input.GetMouseButton(0) == true) {
								if (GuiParameters.previousMouseInteraction == MouseInteraction.MouseDown) {
									GuiParameters.previousMouseObject.MouseDragOut();
								} else {
									GuiParameters.previousMouseObject.MouseOut();
								}
								MouseDragOver();
							} else {
								if (GuiParameters.previousMouseInteraction == MouseInteraction.MouseDown) {
									GuiParameters.previousMouseObject.MouseDragOut();
								} else {
									GuiParameters.previousMouseObject.MouseOut();
								}							
								MouseOver();
							}
							return;
						}
					}
				}
			} else {
				// chequeo si es el mismo que estamos trabajando -- si lo es envio mouse out
				if (GuiParameters.previousMouseObject == this) {
					
					// The pointer left the tracked object. With the button held, it ends as
					// DragOut. If MouseOut was already sent, the state resets to Nothing.
					// Otherwise MouseOut is sent. In all cases tracking is cleared.
					if ( Input.GetMouseButton(0) == true)  {
						MouseDragOut();
						GuiParameters.previousMouseObject = null;
						return;
					}
					if (GuiParameters.previousMouseInteraction == MouseInteraction.MouseOut) {
						GuiParameters.previousMouseInteraction = MouseInteraction.Nothing;
						GuiParameters.previousMouseObject = null;
						
						return;
					} else {
						MouseOut();
						GuiParameters.previousMouseObject = null;
					}
					return;
				}
			} // end finalRect.contains
		} // end MouseEnabled
	} // end CheckMouseInput()
	
}

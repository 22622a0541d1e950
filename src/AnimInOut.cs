/*
 * Drives a GuiObject's scale, position and color from one tween, chosen by Type. GuiAnimation
 * calls these overrides: Reset holds still values, Update applies the current tween value every
 * frame, and In and Out set start and end pairs before starting a run. Scale resizes the object
 * about its pivot and, for a container, each child about its own pivot.
 */
using UnityEngine;

public class AnimInOut : GuiAnimation
{
	public enum AnimationTypes
	{
		Scale,
		Position,
		Color,
		All
	}
	
	public AnimationTypes Type;	
	public int ID;
	public Vector2 InPosition;
	public Vector2 OutPosition;
	public Vector2 InScale;
	public Vector2 OutScale;	
	public Color InColor;
	public Color OutColor;
	/// <summary>
	/// These are the scale endpoints for the current run. Reset sets both to OutScale, In goes
	/// OutScale to InScale, and Out goes back.
	/// </summary>
	private float xScaleStart, xScaleEnd, yScaleStart, yScaleEnd;
	private Vector2 positionStart, positionEnd;
	private Color startColor, endColor;
	
		
	public override void GuiAnimation_Awake()
	{
		GuiAnimation_Reset();
	}
	
	public override void GuiAnimation_Reset()
	{
		// Default - Zoom
		if(Type == AnimationTypes.Scale || Type == AnimationTypes.All)
		{
			// Start and end are equal, so the object holds at OutScale until In or Out runs.
			xScaleEnd = xScaleStart = OutScale.x;
			yScaleEnd = yScaleStart = OutScale.y;
		}

		// Position
		if(Type == AnimationTypes.Position || Type == AnimationTypes.All)
		{
			positionEnd = positionStart = InPosition;
		}
		
		// Color
		if(Type == AnimationTypes.Color || Type == AnimationTypes.All)
		{
			// The color pair is not equal here, so after a reset the color lerps by whatever the
			// tween value currently is.
			startColor = InColor;
			endColor = OutColor;
		}
	}
	
	public override void GuiAnimation_Update()
	{
		if(Type == AnimationTypes.Scale || Type == AnimationTypes.All)
		{
			DoScale();
		}
		
		// Position
		if(Type == AnimationTypes.Position || Type == AnimationTypes.All)
		{
			DoPosition();
		}
		
		// Color
		if(Type == AnimationTypes.Color || Type == AnimationTypes.All)
		{
			DoColor();
		}
	}
	
	private void DoScale()
	{
		float xScale,yScale;
		
		// This is a linear interpolation. For example, with start 0.5, end 1 and value 0.5 the
		// scale is 0.75.
		xScale = xScaleStart + value * (xScaleEnd-xScaleStart);		
		yScale = yScaleStart + value * (yScaleEnd-yScaleStart);
		
		// The position keeps the pivot point fixed. With base_x 100, pivot.x 50 and scale 0.5, x =
		// 150 - 25 = 125 and width is half of base_width. The two parts are truncated to int
		// separately.
		m_GuiObject.x = (int)(m_GuiObject.base_x + m_GuiObject.base_pivot.x);
		m_GuiObject.x -= (int)(m_GuiObject.base_pivot.x * xScale);
		m_GuiObject.y = (int)(m_GuiObject.base_y + m_GuiObject.base_pivot.y);
		m_GuiObject.y -= (int)(m_GuiObject.base_pivot.y * yScale);
		
		m_GuiObject.width = (int)(m_GuiObject.base_width * xScale);
		m_GuiObject.height = (int)(m_GuiObject.base_height * yScale);
		
		// Check if we have a container
		if(this.IsContainer())
		{
			GuiObject child;
			GuiObject[] children = m_Container.Children;
			// Each child is scaled from its own base values and pivot with the same factors, not
			// relative to the parent's new rectangle.
			for(int i=0, imax=children.Length; i<imax; i++)
			{
				child = children[i];
				child.x = (int)(child.base_x + child.base_pivot.x);
				child.x -= (int)(child.base_pivot.x * xScale);
				child.y = (int)(child.base_y + child.base_pivot.y);
				child.y -= (int)(child.base_pivot.y * yScale);
				
				child.width = (int)(child.base_width * xScale);
				child.height = (int)(child.base_height * yScale);	
			}	
		}			
	}
	
	private void DoPosition()
	{
		// Position moves only when Type is exactly Position, so with All the DoPosition call
		// changes nothing.
		if(Type == AnimationTypes.Position)
		{
			m_GuiObject.x = (int)Mathf.Lerp(positionStart.x, positionEnd.x, value);
			m_GuiObject.y = (int)Mathf.Lerp(positionStart.y, positionEnd.y, value);	
		}
	}
	
	private void DoColor()
	{
		m_GuiObject.color = Color.Lerp(startColor, endColor, value);
	}
	
	/// <summary>
	/// An In run goes from OutScale to InScale, from InColor to OutColor, and from InPosition to
	/// OutPosition. Only the pairs that Type selects are applied in Update.
	/// </summary>
	public override void GuiAnimation_In()
	{
		xScaleStart = OutScale.x;
		yScaleStart = OutScale.y;
		
		xScaleEnd = InScale.x;
		yScaleEnd = InScale.y;
		
		startColor = InColor;
		endColor = OutColor;	
		
		positionStart = InPosition;
		positionEnd = OutPosition;	
		
		start();
	}
	
	/// <summary>
	/// An Out run reverses every pair that In set.
	/// </summary>
	public override void GuiAnimation_Out()
	{
		xScaleStart = InScale.x;
		yScaleStart = InScale.y;
		
		xScaleEnd = OutScale.x;
		yScaleEnd = OutScale.y;
		
		startColor = OutColor;
		endColor = InColor;	
		
		positionStart = OutPosition;
		positionEnd = InPosition;
		
		start();
	}
}

/*
 * Scales a GuiObject about its pivot between OutScale and InScale with the inherited tween. It
 * also scales each child of a container about that child's own pivot. Reset holds OutScale, In
 * grows to InScale, and Out shrinks back. goToSize, comeFromSize and setSize are entry points
 * filtered by name that route to In and Out.
 */
using UnityEngine;

public class AnimSizeFromTo : GuiAnimation
{
	public Vector2 InScale;
	public Vector2 OutScale;
	private float xScaleStart, xScaleEnd, yScaleStart, yScaleEnd;
	
	public override void GuiAnimation_Awake()
	{
		GuiAnimation_Reset();
	}
	
	public override void GuiAnimation_Reset()
	{
		// Start and end are equal, so nothing resizes until In or Out starts a run.
		xScaleEnd = xScaleStart = OutScale.x;
		yScaleEnd = yScaleStart = OutScale.y;
	}
	
	public override void GuiAnimation_Update()
	{
		// This is a linear interpolation between the run's endpoints. For example, start 1, end 2
		// and value 0.25 gives 1.25.
		float xScale = xScaleStart + value * (xScaleEnd - xScaleStart);
		float yScale = yScaleStart + value * (yScaleEnd - yScaleStart);
		
		// The pivot point stays put. With base_y 40, pivot.y 20 and scale 2, y = 60 - 40 = 20 and
		// height doubles.
		m_GuiObject.x = (int)(m_GuiObject.base_x + m_GuiObject.base_pivot.x);
		m_GuiObject.x -= (int)(m_GuiObject.base_pivot.x * xScale);
		m_GuiObject.y = (int)(m_GuiObject.base_y + m_GuiObject.base_pivot.y);
		m_GuiObject.y -= (int)(m_GuiObject.base_pivot.y * yScale);
		
		m_GuiObject.width = (int)(m_GuiObject.base_width * xScale);
		m_GuiObject.height = (int)(m_GuiObject.base_height * yScale);
		
		// Scale the children of a container the same way
		if(IsContainer())
		{
			foreach(GuiObject child in m_Container.Children)
			{
				child.x = (int)(child.base_x + child.base_pivot.x);
				child.x -= (int)(child.base_pivot.x * xScale);
				child.y = (int)(child.base_y + child.base_pivot.y);
				child.y -= (int)(child.base_pivot.y * yScale);
				
				child.width = (int)(child.base_width * xScale);
				child.height = (int)(child.base_height * yScale);
			}
		}
	}
	
	public override void GuiAnimation_In()
	{
		xScaleStart = OutScale.x;
		yScaleStart = OutScale.y;
		
		xScaleEnd = InScale.x;
		yScaleEnd = InScale.y;
		
		start();
	}
	
	public override void GuiAnimation_Out()
	{
		xScaleStart = InScale.x;
		yScaleStart = InScale.y;
		
		xScaleEnd = OutScale.x;
		yScaleEnd = OutScale.y;
		
		start();
	}
	
	public void goToSize(string id)
	{
		if(name==id)
		{
			In();
		}
	}
	
	public void comeFromSize(string id)
	{
		if(name==id)
		{
			Out();
		}
	}
	
	public void setSize(string id)
	{
		if(name==id)
		{
			goToSize(id);
			// After goToSize starts the In run, fforward is called on the tween.
			t.fforward();
		}
	}
}

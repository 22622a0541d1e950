/*
 * Orders GuiObjects by finalDepth, lowest first, for use in sorting. Null entries sort before any
 * object, and two nulls count as equal.
 */
using System.Collections.Generic;

public class GuiComparer : IComparer<GuiObject>
{

	public int Compare(GuiObject x, GuiObject y)
	{
		if(x == null)
		{
			if(y == null)
			{
				return 0;
			}
			else
			{
				return -1;
			}
		}
		else	
		{
			if(y == null)
			{
				return 1;
			}
			else
			{
				// Lower finalDepth comes first, so sorting a list with this comparer puts depth 1
				// before depth 5.
				if(x.finalDepth < y.finalDepth)
				{
					return -1;
				}
				else if(x.finalDepth > y.finalDepth)
				{
					return 1;
				}
				else if(x.finalDepth == y.finalDepth)
				{
					return 0;
				}
				return 0;
			}
		}		
	}
}

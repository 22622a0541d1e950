using UnityEngine;
//To Perform automatic modification of visible on a Hyerarchy of GUI Elements and other Animations

public class GuiUtils
{
	//Automatically perform an In Animation in a Hyerarchy
	public static void In(GameObject go)
	{
		if(go == null) return;
		Component[] cs = go.GetComponents(typeof(GuiAnimation));
		foreach(Component c in cs)
		{
			((GuiAnimation)c).In();
		}
	}
	
	//Automatically perform an Out Animation in a Hyerarchy
	public static void Out(GameObject go)
	{
		if(go == null) return;
		Component[] cs = go.GetComponents(typeof(GuiAnimation));
		foreach(Component c in cs)
		{
			((GuiAnimation)c).Out();
		}
	}
	
	//Automatically reset of the GUI Elements
	public static void Restart(GameObject go)
	{
		if(go == null) return;
		Component[] cs = go.GetComponents(typeof(GuiAnimation));
		foreach(Component c in cs)
		{
			((GuiAnimation)c).Restart();
		}
	}
	
	//Automatically set visible status for all the GUI Elements in a Hyerarchy
	public static void SetVisible(GameObject go, bool visible)
	{
		if(!go) return;
		GuiObject c = (GuiObject)go.GetComponent(typeof(GuiObject));
		if(!c) return;
		c.visible = visible;
	}
}

/*
 * Debug OnGUI draws two buttons; one broadcasts goToSize and goToColor, the other comeFromSize and
 * comeFromColor, to children with the "GUIGroup" tag.
 */
using UnityEngine;

public class GuiTestManager : MonoBehaviour
{
	public GuiObject Grupo;

	void achicarGrupo()
	{
		BroadcastMessage("goToSize","GUIGroup");
		BroadcastMessage("goToColor","GUIGroup");
	}
	
	void agrandarGrupo()
	{
		BroadcastMessage("comeFromSize","GUIGroup");
		BroadcastMessage("comeFromColor","GUIGroup");
	}
	
	void OnGUI()
	{
		Rect rect = new Rect(0 , 0 ,60 , 30);
		if ( GUI.Button (rect, "ACHIC" ) )
		{
			achicarGrupo();
		}
		
		Rect rect1 = new Rect(80 , 0 ,60 , 30);
		if ( GUI.Button (rect1, "AGRAN" ) )
		{
			agrandarGrupo();
		}	
	}
}

/*
 * Debug buttons that trigger the countdown and the level-up message through MessagesManager's
 * static starters.
 */
using UnityEngine;

public class MessagesTest : MonoBehaviour 
{
		
	void Awake() {
				
	}
	
	void OnGUI() {
		Rect r = new Rect(100, 100, 200, 50);
		if(GUI.Button(r, "Start countdown"))
		{
			MessagesManager.StartCountDown();			
		}
		
		r = new Rect(100, 200, 200, 50);
		if(GUI.Button(r, "Level Up message"))
		{
			MessagesManager.ShowLevelUp();
		}
	}

	
}

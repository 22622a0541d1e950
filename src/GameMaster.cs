/*
 * Restarts play by destroying the objects named SoundManager and Score, reloading the game scene
 * and clearing the pause flag.
 */
using UnityEngine;

public class GameMaster {

	static public void ResetGame(){
		GameObject.Destroy (GameObject.Find("SoundManager"));
		GameObject.Destroy (GameObject.Find("Score"));
		Application.LoadLevel((int)Scenes.List.Game);
		Options.OnPause = false;
	}
}

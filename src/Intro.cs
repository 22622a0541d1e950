/*
 * Each frame, loads the game scene once it has fully streamed in (progress 1).
 */
using UnityEngine;

public class Intro : MonoBehaviour {

	void Update () {

		if(Application.GetStreamProgressForLevel((int)Scenes.List.Game) == 1)
			Application.LoadLevel((int)Scenes.List.Game);
	}
}

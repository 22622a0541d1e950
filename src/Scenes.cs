/*
 * The enum values are the scene build indices passed to Application.LoadLevel and
 * GetStreamProgressForLevel.
 */
using UnityEngine;

public class Scenes : MonoBehaviour
{

	// Each level will have its own index
	public enum List
	{
		Intro = 0,
		Game = 1,
		Score = 2,
	};
}

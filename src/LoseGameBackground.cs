using UnityEngine;

public partial class LoseGame
{
	// The level's BackgroundMovers stay disabled until the bird is caught.
	private void moveBackground()
	{
		foreach(BackgroundMover mover in GameObject.FindObjectsOfType(typeof(BackgroundMover)))
		{
			mover.enabled = true;
		}
	}
}

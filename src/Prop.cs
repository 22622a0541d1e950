/*
 * Obstacle that scrolls back with the player's movement, calls PropManager.SwitchToNext once past
 * z -20, and reports Roadrunner or Coyote contact to their state masters.
 */
using UnityEngine;

public class Prop : MonoBehaviour 
{
	public float Radius = 2.0f;
		
	void Start () 
	{
	
	}
	
	void FixedUpdate() 
 	{
		gameObject.transform.Translate(-PlayerStateMaster.movement  * TimeManager.GetDeltaTime());
		if (gameObject.transform.position.z < -20) {
			PropManager.SwitchToNext();
		}
	}
 	
	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.name == "Roadrunner")
		{
			 PlayerStateMaster.OnPropHit();
		}
		if (other.gameObject.name == "Coyote")
		{
			 CoyoteStateMaster.OnPropHit();
		}
	}
}

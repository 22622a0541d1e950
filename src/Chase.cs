/*
 * Keeps the coyote a fixed chaseDistance behind the roadrunner on z for a cooldown taken from a
 * per-level table. When the cooldown runs out, it hands over to tailgating.
 */
using UnityEngine;

public class Chase : BaseState
{
	Vector3 chasePos;
	float chaseCooldown;

	public override void Awake()
	{
		name = CoyoteStateMaster.CHASE;
		GetCoyoteStats();
	}
	
	public override void Wake()
	{
		HUDManager.SetRadarIcon(HUDManager.RadarIcon.Far);
		chaseCooldown = cs.chaseCooldown[CoyoteStateMaster.instance.timesCrashed];
		// The Wake placement at the camera's position is overwritten by the first FixedUpdate,
		// which snaps the coyote behind the enemy.
		Vector3 newpos = Camera.main.transform.position;
		newpos.y = enemy.transform.position.y;
		character.transform.position = newpos;
		Follow.instance.SwapToZoomCam();
		
		characterAnimation.Play("chasing");
	}
	
	public override void FixedUpdate()
	{
		chasePos = enemy.transform.position;
		chasePos.z -= cs.chaseDistance;
		character.transform.position = chasePos;
		
		// The cooldown counts down in TimeManager time. A value of 3 swaps after about 3 s of it.
		chaseCooldown -= TimeManager.GetDeltaTime();
		
		if(chaseCooldown < 0)
		{
			SwapState(CoyoteStateMaster.TAILGATE);
		}
	}
}

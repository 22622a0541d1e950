/*
 * Lets the coyote fall back while the player uses turbo. Each fixed step it moves back by the
 * player's z movement, and BackOnTrack returns to whichever state it came from.
 */
using UnityEngine;

public class StayBehind : BaseState
{
	public override void Awake()
	{
		name = CoyoteStateMaster.STAYBEHIND;
	}
	
	public override void BackOnTrack()
	{
		// LastState is set by the state master before Wake, so this returns to the state that was
		// active before, such as Tailgate.
		SwapState(LastState.Name);
	}
	
	public override void Wake()
	{
		HUDManager.SetRadarIcon(HUDManager.RadarIcon.Far);
	}
	
	public override void FixedUpdate()
	{
		character.transform.Translate(0, 0, -PlayerStateMaster.movement.z * TimeManager.GetDeltaTime());
	}
}

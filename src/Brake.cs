/*
 * Holds the coyote in a looping stop clip for one clip length, then returns to tailgating, where
 * Tailgate.Wake treats entry from this state specially.
 */
using UnityEngine;

public class Brake : BaseState
{
	float animTime;
	
	public override void Awake()
	{
		name = CoyoteStateMaster.BRAKE;
		
		characterAnimation["stop"].wrapMode = WrapMode.Loop;
		
	}
	
	public override void Wake()
	{
		characterAnimation.Play("stop");
		// The countdown covers one clip length regardless of loop mode. For example, a 0.8 s clip
		// swaps after about 0.8 s of Time.deltaTime.
		animTime = characterAnimation["stop"].length;
	}
	
	public override void Update()
	{
		animTime -= Time.deltaTime;
		if(animTime < 0)
			SwapState(CoyoteStateMaster.TAILGATE);
	}
}

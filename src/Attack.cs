/*
 * Runs the coyote's attack. On entry it plays the attack clip, queues a return-to-idle clip and
 * shows the net. The net is hidden once the attack clip stops, and the state returns to tailgating
 * when no clip is playing. A trigger entry reported by TriggerHandler catches the player and moves
 * to the lose cut scene, while a collision moves to the crash state.
 */
using UnityEngine;

public class Attack : BaseState
{
	Transform net;
	bool attackAnimFinished;
	
	public override void Awake()
	{
		name = CoyoteStateMaster.ATTACK;
		GetCoyoteStats();
		GetCoyoteAnimTime();
		
		characterAnimation["attack"].wrapMode = WrapMode.Once;
		characterAnimation["attackToIdle"].wrapMode = WrapMode.Once;
		
		// GetComponentsInChildren includes the root and every descendant, and the loop keeps the
		// last Transform named "FakeNet".
		Transform[] allChildren = character.GetComponentsInChildren<Transform>();
		foreach (Transform child in allChildren)
		{
			if(child.name == "FakeNet")
				net = child;
		}
	}
	
	public override void Start()
	{
		// The subscription is made once and removed only inside catched, so after one catch later
		// trigger entries no longer reach this method.
		TriggerHandler.instance.onTriggerEnter += catched;
		net.gameObject.SetActiveRecursively(false);
	}
	
	public override void Wake()
	{
		SoundManager.PlaySound(character.transform.position, SndId.SND_COYOTE_ATTACKING);
		characterAnimation.Play("attack");
		characterAnimation.PlayQueued("attackToIdle");
		attackAnimFinished = false;
		net.gameObject.SetActiveRecursively(true);
	}
	
	public override void OnCollide()
	{
		SwapState(CoyoteStateMaster.CRASH);
	}
	
	public override void FixedUpdate()
	{
		// Speeds are reloaded from the per-level tables on every fixed step, so the Focus halving
		// never compounds. For example, a speed of 2 becomes 1 while Focus is held and is 2 again
		// on release.
		characterAnimation["attack"].speed = cat.attack[CoyoteStateMaster.instance.timesCrashed];
		characterAnimation["attackToIdle"].speed = cat.toIdle[CoyoteStateMaster.instance.timesCrashed];
		if(Input.GetAxisRaw("Focus") != 0)
		{
			characterAnimation["attack"].speed /= 2;
			characterAnimation["attackToIdle"].speed /= 2;
		}
	}
	
	public override void LateUpdate()
	{
		// The net hides as soon as the attack clip ends, even while the queued attackToIdle clip
		// is still playing.
		if(!characterAnimation.IsPlaying("attack"))
		{
			net.gameObject.SetActiveRecursively(false);	
		}
		
		// isPlaying turns false only after the queued attackToIdle clip has also finished.
		if(!characterAnimation.isPlaying)
		{
			SwapState(CoyoteStateMaster.TAILGATE);
		}
	}
	
	void catched()
	{
		PlayerStateMaster.instance.GotCatched();
		SwapState(CoyoteStateMaster.LOSECUTSCENE);
		TriggerHandler.instance.onTriggerEnter -= catched;
	}
}

/*
 * Plays the game-over sequence after the player is caught. The camera moves to the cut-scene view,
 * and the coyote plays its game-over clips and eases toward x 0 while a cooldown runs. The camera
 * then returns to the road. A collision during that return switches the camera to the crash
 * ending, advances PropManager and swaps the sounds, after which the coyote is held at x -0.3.
 */
using UnityEngine;

public class LoseCutScene : BaseState
{
	float posx;
	float cooldown;
	int sndChannel;
	
	enum CutSceneState
	{
		Watch,
		ToRoad,
		Crash,
		Mock
	}
	/// <summary>
	/// currentState starts at Watch, the enum default, and Wake does not reset it.
	/// </summary>
	CutSceneState currentState;
	
	public override void Awake()
	{
		name = CoyoteStateMaster.LOSECUTSCENE;
		GetCoyoteStats();
		characterAnimation["attackGameOver"].wrapMode = WrapMode.Once;
		characterAnimation["idleGameOver"].wrapMode = WrapMode.Loop;
		
	}
	
	
	public override void Wake()
	{
		Follow.instance.SwapToLoseCS();
		posx = GameObject.Find("Road").transform.position.x;
		character.transform.rotation = Quaternion.identity;
		cooldown = cs.watchingRunnerCooldown;
		sndChannel = SoundManager.PlaySound(character.transform.position, SndId.SND_COYOTE_ACCEL);
		
		characterAnimation.Play("attackGameOver");
		characterAnimation.PlayQueued("idleGameOver");
	}
	
	float vel = 0;
	
	public override void FixedUpdate()
	{
		switch(currentState)
		{
		case CutSceneState.Watch:
			Vector3 newPos = character.transform.position;
			// The coyote eases toward x 0 with a 1 s smooth time, keeping its velocity in vel.
			newPos.x = Mathf.SmoothDamp(newPos.x, 0, ref vel, 1f);
			character.transform.position = newPos;
			cooldown -= Time.deltaTime;
			if(cooldown < 0)
				currentState = CutSceneState.ToRoad;
			break;
		case CutSceneState.ToRoad:
			// SwapToRoad is called on every fixed step until a collision moves the cut scene on.
			Follow.instance.SwapToRoad();
			break;
		case CutSceneState.Crash:
			Vector3 pos = character.transform.position;
			pos.x = -0.3f;
			character.transform.position = pos;
			break;
		}
	}

	public override void OnCollide()
	{
		// Collisions count only during the return to the road, so hits while watching or after the
		// crash are ignored.
		if(currentState == CutSceneState.ToRoad)
		{
			Follow.instance.SwapToCrash();
			currentState = CutSceneState.Crash;
			PropManager.SwitchToNext();
			// sndChannel stops the acceleration sound started in Wake.
			SoundManager.StopSound(sndChannel);
			SoundManager.PlaySound(character.transform.position, SndId.SND_COYOTE_FINAL_CRASH);
		}
	}
}

/*
 * Brings the coyote up behind the roadrunner and, after a wait, starts the attack. Each fixed step
 * it eases z toward a point tailgateDistance behind the roadrunner, using an approach speed that
 * keeps rising. It offsets x against the player's horizontal input and then pulls it back toward
 * the roadrunner, and it applies Focus and Turbo effects that depend on the seed-o-meter colour.
 * Once the wait has run out and the coyote is close enough, it plays the prepare clip and switches
 * to Attack when the clip's time passes its length. Wake branches on LastState.
 */
using UnityEngine;

public class Tailgate : BaseState 
{	
	Vector3 tailgatePos;
	Vector3 newPos;
	float approachSpeed;
	
	float approachVelocity;
	
	public float waitForAttackTime;
	
	bool playSound;
	
	int accelId;
	
	float speedPenalty;
	
	bool startedAttack;
	
	float turboOffset;
	
	float lastInput;
	float firstAlignVelocity;
    float alignVelocity;
	
	public override void Awake()
	{
		name = CoyoteStateMaster.TAILGATE;
		GetCoyoteStats();
		GetCoyoteAnimTime();
		
		characterAnimation["attackPrepare"].wrapMode = WrapMode.PingPong;
		
		newPos = new Vector3();
	}
	
	public override void Wake()
	{
		
		// Coming back from Brake keeps the wait timer. If a prepare had started, it raises the
		// penalty by 25% of the level's prepare speed, so a speed of 2 adds 0.5 per brake.
		if(LastState.Name != CoyoteStateMaster.BRAKE)
		{
			waitForAttackTime = cs.prepareAttackCooldown;
			speedPenalty = 0;
		}
		else
		{
			if(startedAttack)
			{
				speedPenalty += cat.prepare[CoyoteStateMaster.instance.timesCrashed] * 25 / 100;
				
				startedAttack = false;
			}

		}
		
		characterAnimation.Play("chasing");
		// The approach speed and turbo offset are reset only when arriving from Chase.
		if(LastState.Name == CoyoteStateMaster.CHASE)
		{
			approachSpeed = cs.approachSpeed;	
			turboOffset = 0.5f;
		}
		
		playSound = false;
		
		accelId = SoundManager.PlaySound(character.transform.position, SndId.SND_COYOTE_ACCEL);
		
		
		// The coyote is placed startDistance behind the roadrunner except when resuming from
		// StayBehind, Attack or Brake, which keep its position.
		if(LastState.Name != CoyoteStateMaster.STAYBEHIND && LastState.Name != CoyoteStateMaster.ATTACK && LastState.Name != CoyoteStateMaster.BRAKE)
		{
			Vector3 startPos = enemy.transform.position;
			startPos.z -= cs.startDistance[CoyoteStateMaster.instance.timesCrashed];
			character.transform.position = startPos;
		}
		
		Follow.instance.SwapToChaseCam();
		HUDManager.SetRadarIcon(HUDManager.RadarIcon.Near);
		
		lastInput = Input.GetAxis("Horizontal");
	}
	
	public override void Sleep()
	{
		base.Sleep();
		// This stops the acceleration sound started in Wake, which would otherwise overlap the
		// next state.
		SoundManager.StopSound(accelId);
	}
	
	public override void OnCollide()
	{
		SwapState(CoyoteStateMaster.CRASH);
	}
	
	public override void StayBehind()
	{
		SwapState(CoyoteStateMaster.STAYBEHIND);
	}
	
	
	public override void FixedUpdate()
	{
		tailgatePos = enemy.transform.position;
		tailgatePos.z -= cs.tailgateDistance;
		
		// A maxSpeed of 1 limits the rise to 1 unit per second. Going from 2 to 50 therefore takes
		// at least 48 s.
		approachSpeed = Mathf.SmoothDamp(approachSpeed, 50, ref approachVelocity, 
			cs.approachTime[CoyoteStateMaster.instance.timesCrashed], 1f);
		
		// The speed is rebuilt on every step, so the Focus halving below never compounds.
		characterAnimation["attackPrepare"].speed = cat.prepare[CoyoteStateMaster.instance.timesCrashed] + speedPenalty;
		
		float alignSpeed = cs.alignSpeed[CoyoteStateMaster.instance.timesCrashed];
		float inputFactor = cs.inputFactor[CoyoteStateMaster.instance.timesCrashed] * TimeManager.GetDeltaTime();
		
		if(Input.GetAxisRaw("Focus") != 0)
		{
			if(HUDManager.GetSeedOMeterStatus() == SeedOMeterStatus.Yellow || 
				HUDManager.GetSeedOMeterStatus() == SeedOMeterStatus.Green)
			{
				characterAnimation["attackPrepare"].speed /= 2;
				// alignSpeed is used as a SmoothDamp smooth time, so multiplying it slows the pull
				// back toward the roadrunner. In the next line, an inputFactor of 0.5 becomes 0.6.
				alignSpeed *= cs.focusSpeedDecrease;
				inputFactor += inputFactor*20/100;
			}
		}
		
		// The lerp factor is the time step times approachSpeed. With 0.02 and 5, each step closes
		// 10% of the z gap.
		newPos.z = Mathf.Lerp(character.transform.position.z, tailgatePos.z, TimeManager.GetDeltaTime() * approachSpeed);
		if(Input.GetAxisRaw("Turbo1") > 0)
		{
			if(HUDManager.GetSeedOMeterStatus() == SeedOMeterStatus.Green)
			{
				// The turbo push-back shrinks by turboDecreaseFactor per second down to 0. From
				// 0.5 at 0.05, it lasts 10 s of held turbo.
				newPos.z -= turboOffset;
				turboOffset -= TimeManager.GetDeltaTime() * cs.turboDecreaseFactor; 
				if(turboOffset < 0)
					turboOffset = 0;
			}
		}
		
		newPos.y = enemy.transform.position.y;
		// x is shifted opposite the input, then smoothed from the current x toward that target,
		// then smoothed again toward the roadrunner's x.
		newPos.x = enemy.transform.position.x - (Input.GetAxis("Horizontal") * inputFactor);
		newPos.x = Mathf.SmoothDamp(character.transform.position.x, newPos.x, ref firstAlignVelocity, cs.firstAlignFactor);
		newPos.x = Mathf.SmoothDamp(newPos.x, enemy.transform.position.x, ref alignVelocity, alignSpeed);

		character.transform.position = newPos;
		
		waitForAttackTime -= TimeManager.GetDeltaTime();
		float maxAnimTime = characterAnimation["attackPrepare"].length;
		float animTime = characterAnimation["attackPrepare"].time;
		float dist = Vector3.Distance(enemy.transform.position, character.transform.position);
		
		// Until the wait ends, the coyote only faces the roadrunner. After that, it attacks only
		// within minDistanceToAttack.
		if(waitForAttackTime < 0)
		{
			if(dist < cs.minDistanceToAttack)
			{
				HUDManager.SetRadarIcon(HUDManager.RadarIcon.Close);
				if(!characterAnimation.IsPlaying("attackPrepare"))
				{
					characterAnimation.Play("attackPrepare");
					startedAttack = true;
					SoundManager.PlaySound(character.transform.position, SndId.SND_COYOTE_ON_SCREEN);
				}
				// The state's time keeps growing past length under PingPong, so this fires after
				// one full forward pass of the prepare clip.
				if(animTime > maxAnimTime)
				{
					// Clearing startedAttack keeps a later Brake from adding a penalty for this
					// prepare.
					startedAttack = false;
					SwapState(CoyoteStateMaster.ATTACK);
				}
			}
		}
		else
		{
			character.transform.LookAt(enemy.transform);
		}
	}
}

/*
 * Speeds the runner up every fixed step toward a cap, and uses a higher cap and step while turbo
 * is held. It keeps the runner on the road by pushing it sideways when a downward ray at either
 * side misses the road mesh. Sound ids of -1 mean no sound: the turbo-in sound hands over to a
 * turbo loop once it ends, and the release sound hands back to the acceleration loop. Crash events
 * subscribed in Start play a mocking clip, then queue the run or sprint clip that matches the
 * turbo state.
 */
using UnityEngine;

public class Accelerate : BaseState
{
    private float maxSpeed;
    private float speedIncrease;

    /// <summary>
    /// Set by the first Nitro and cleared by NitroBurnout or Sleep; it picks sprint over run2 and
    /// blocks focus input.
    /// </summary>
    private bool onTurbo;

    private float turn;

    private float speedDelta;
private int turboId;
    private int loopId;
    private int releaseId;
    private int accelId;

    
    /// <summary>
    /// Reused by both edge probes on every fixed step.
    /// </summary>
    private Ray ray;
    private RaycastHit info;
    //METHODS

    
    public override void Awake()
    {
        base.Awake();
        // GetSpeedStats, GetLegs and GetParticleSystem all read from character, which must be
        // assigned before Awake runs.
        GetSpeedStats();

        name = PlayerStateMaster.ACCELERATE;
        GetLegs();
        
        //sounds that use all accelerate states
        turboId = -1;//sound for turbo going on, see fixedupdate & nitroburnout
        loopId = -1;//sound for looping turbo, see fixedupdate & nitroburnout
        accelId = -1;//sound for looping acceleration, see ontop at wake
        releaseId = -1;//see nitroburnout

        ray = new Ray();
        
        GetParticleSystem();
    }

    public override void Start()
    {
        TurnLegs(true);
        // The handlers belong to this instance, so they fire even while another state is current.
        Crash.instance.OnCrash += doMock;
        Crash.instance.OnLevelUpCrash += doMockery;
    }

    private void doMock()
    {
        SoundManager.PlaySound(character.transform.position, SndId.SND_ROADRUNNER_MOCK);
        characterAnimation.Play("runMock");
        if (onTurbo)
        {

            characterAnimation.PlayQueued("sprint");
        }
        else
        {

            characterAnimation.PlayQueued("run2");
        }
    }
    private void doMockery()
    {
        SoundManager.PlaySound(character.transform.position, SndId.SND_ROADRUNNER_MOCK);
        characterAnimation.Play("mockery");
        if (onTurbo)
        {
            // Mockery turns the normal legs on; FixedUpdate switches back to the sprint legs once
            // "mockery" stops playing.
            TurnLegs(true);
            characterAnimation.PlayQueued("sprint");
        }
        else
        {
            characterAnimation.PlayQueued("run2");
        }
    }

    public override void Wake()
    {
        // Reloads the normal cap and step so turbo values from an earlier visit don't carry over.
        maxSpeed = ss.maxSpeed;
        speedIncrease = ss.speedIncrease;

        turboId = -1;
        loopId = -1;
        accelId = SoundManager.PlaySound(character.transform.position, SndId.SND_ROADRUNNER_ACCEL);
        Debug.Log("wake");
    }
    public override void Sleep()
    {
        base.Sleep();
        onTurbo = false;
        if (turboId != -1)
        {
            SoundManager.StopSound(turboId);
        }
        if (loopId != -1)
        {
            SoundManager.StopSound(loopId);
        }
        turboId = -1;
        loopId = -1;

        
        SoundManager.StopSound(accelId);

        TurnLegs(true);
    }
    public override void Turn()
    {
        turn = Input.GetAxis("Horizontal") * TimeManager.GetDeltaTime();
        speedDelta = PlayerStateMaster.movement.z * ss.maxTurn / ss.maxSpeed;
    }

    public override void Brake()
    {
        SwapState(PlayerStateMaster.DECELERATE);
    }

    public override void Nitro()
    {
        if (!focusActive)
        {
            // Nitro runs on every fixed step that turbo is held with a green meter, so
            // TurboDecrease drains once per step, while the sound, legs and animation switch only
            // on the first step.
            maxSpeed = ss.turboMaxSpeed;
            speedIncrease = ss.turboSpeedMultiplier;

            Item.TurboDecrease();
            if (!onTurbo)
            {
                SoundManager.StopSound(accelId);
                turboId = SoundManager.PlaySound(character.transform.position, SndId.SND_TURBO_IN);  
                TurnLegs(false);
                characterAnimation.Play("sprint");

                CoyoteStateMaster.instance.OnTurbo();
            }
            onTurbo = true;
        }
    }
    
    public override void NitroBurnout()
    {
        if (!focusActive)
        {
            // Restores the normal cap, and FixedUpdate then snaps any higher speed down in one
            // step: 30 with a normal cap of 20 becomes 20.
            maxSpeed = ss.maxSpeed;
            speedIncrease = ss.speedIncrease;
            if (onTurbo)
            {
                disableTurbo();
            }
            onTurbo = false;
        }
    }

    public override void Nirvana()
    {
        if (!onTurbo)//if on turbo, don't accept nirvana input
        {

            base.Nirvana();
        }
    }

    public override void Shotgun()
    {
        if (!onTurbo)//if on turbo, don't accept shotgun input
        {
            base.Shotgun();
        }
    }

    public override void FixedUpdate()
    {
        //if not on focus, run.
        if (!focusActive)
        {
            // Animation rate scales with speed: at maxSpeed it equals animMaxSpeed, and at half
            // that speed it runs half as fast.
            characterAnimation["run2"].speed = PlayerStateMaster.movement.z * ss.animMaxSpeed / ss.maxSpeed;
            //linear speed increase (if not max)
            if (PlayerStateMaster.movement.z < maxSpeed)
            {
                // The cap is checked before adding, so speed can pass it by up to one step for a
                // single step: cap 10, step 0.5 and speed 9.8 give 10.3, then 10.
                PlayerStateMaster.movement.z += speedIncrease;
            }
            else
            {
                PlayerStateMaster.movement.z = maxSpeed;
            }
            //if just turbed
            if (turboId != -1 && !SoundManager.GetChannelById(turboId).isPlaying && loopId == -1)
            {
                // Starts the loop only once: when the turbo-in sound has ended and no loop id is
                // held yet.
                loopId = SoundManager.PlaySound(character.transform.position, SndId.SND_TURBO_LOOP);
            }
            //if just finished sound of turbo so it can loop
            if (releaseId != -1 && SoundManager.GetChannelById(releaseId).isPlaying == false)
            {
                accelId = SoundManager.PlaySound(character.transform.position, SndId.SND_ROADRUNNER_ACCEL);
                // Clearing the id keeps the acceleration sound from restarting on later steps.
                releaseId = -1;
            }
            if (onTurbo && !characterAnimation.IsPlaying("mockery"))
            {
                TurnLegs(false);
            }
        }
        
        //SCORE
        ScoreMaster.instance.SetScore(PlayerStateMaster.movement.z / ss.minSpeed);

        //TURNING
        float sideMove = Input.GetAxis("Horizontal") * ss.minTurn;

        // Each ray starts one unit up and one unit to one side, then looks 100 units down at the
        // road mesh; a miss leaves info without a collider.
        ray.direction = Vector3.down;
        ray.origin = character.transform.position + new Vector3(1, 1, 0);
        RoadCreator.meshCollider.Raycast(ray, out info, 100f);
        if (info.collider == null)
        {
            // The right side is off the road, so the runner is pushed left.
            sideMove = -10;
        }

        ray.origin = character.transform.position + new Vector3(-1, 1, 0);
        RoadCreator.meshCollider.Raycast(ray, out info, 100f);
        if (info.collider == null)
        {
            // The left probe is checked last, so if both rays miss, the push to the right wins.
            sideMove = 10;
        }

        PlayerStateMaster.movement.x = sideMove;
    }


    //used when turbo is released.
    //see nitroburnout
    private void disableTurbo()
    {
        // Shows the normal legs and run clip and stops any turbo sounds. It then starts the
        // release sound, whose end FixedUpdate uses to restart the acceleration loop.
        TurnLegs(true);
        characterAnimation.Play("run2");

        if (turboId != -1)
        {
            SoundManager.StopSound(turboId);
        }
        if (loopId != -1)
        {
            SoundManager.StopSound(loopId);
        }

        releaseId = SoundManager.PlaySound(character.transform.position, SndId.SND_TURBO_RELEASE);

        CoyoteStateMaster.instance.OnBurnout();
    }

}

/*
 * Slows the runner while gas isn't held. PlayerStateMaster calls Brake on each such fixed step,
 * and each call removes speedDecrease until speed reaches minSpeed; the next call requests IDLE.
 * Example: minSpeed 5, step 0.4 and speed 6 give 5.6, 5.2, 4.8, then IDLE, whose Wake resets speed
 * to minSpeed. Gas requests ACCELERATE. Edge correction matches Accelerate but pushes 5 instead of
 * 10.
 */
using UnityEngine;

public class Decelerate : BaseState
{
    //METHODS
    private Ray ray;
    private RaycastHit info;

    private float speedDelta;

    private int sndId;

    public override void Awake()
    {
        base.Awake();
        GetSpeedStats();
        name = PlayerStateMaster.DECELERATE;

        ray = new Ray();

        GetParticleSystem();
        GetLegs();
    }

    public override void Wake()
    {
        characterAnimation.Play("run2");
        sndId = SoundManager.PlaySound(character.transform.position, SndId.SND_ROADRUNNER_ACCEL);
    }
    public override void Sleep()
    {
        base.Sleep();
        SoundManager.StopSound(sndId);
    }

    public override void Gas()
    {
        SwapState(PlayerStateMaster.ACCELERATE);
    }


    public override void Turn()
    {
        speedDelta = PlayerStateMaster.movement.z * ss.maxTurn / ss.maxSpeed;
    }

    public override void Brake()
    {
        if (!focusActive)
        {
            // At maxSpeed the clip runs at animMaxSpeed.
            characterAnimation["run2"].speed = PlayerStateMaster.movement.z * ss.animMaxSpeed / ss.maxSpeed;
            //linear speed decrease (if not minimum), else, go to idle state.
            if (PlayerStateMaster.movement.z > ss.minSpeed)
            {
                PlayerStateMaster.movement.z -= ss.speedDecrease;
            }
            else
            {
                // Speed isn't raised back here; Idle's Wake sets it to minSpeed.
                SwapState(PlayerStateMaster.IDLE);
            }
        }
    }

    public override void FixedUpdate()
    {
        //SCORE
        ScoreMaster.instance.SetScore(PlayerStateMaster.movement.z / ss.minSpeed);

        //TURNING
        float sideMove = Input.GetAxis("Horizontal") * ss.minTurn;

        ray.direction = Vector3.down;
        ray.origin = character.transform.position + new Vector3(1, 1, 0);
        RoadCreator.meshCollider.Raycast(ray, out info, 100f);
        if (info.collider == null)
        {
            sideMove = -5;
        }

        ray.origin = character.transform.position + new Vector3(-1, 1, 0);
        RoadCreator.meshCollider.Raycast(ray, out info, 100f);
        if (info.collider == null)
        {
            // The left probe is checked last, so if both rays miss, the push to the right wins.
            sideMove = 5;
        }

        PlayerStateMaster.movement.x = sideMove;
    }
}

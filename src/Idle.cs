/*
 * Keeps the runner at minSpeed and lets it steer until gas requests ACCELERATE. Each fixed step
 * outside focus it re-pins speed and sets the run rate. It then scores and pushes back from road
 * edges as Accelerate does.
 */
using UnityEngine;

public class Idle : BaseState
{
    private Ray ray;
    private RaycastHit info;
    private int sndId;
    public Idle()
    {
        ray = new Ray();
    }

    public override void Awake()
    {
        base.Awake();
        name = PlayerStateMaster.IDLE;
        
        GetSpeedStats();
        
        //running loops, the mock animations play once
        characterAnimation["run2"].wrapMode = WrapMode.Loop; 
        characterAnimation["runMock"].wrapMode = WrapMode.Once; 
        characterAnimation["mockery"].wrapMode = WrapMode.Once; 

        GetParticleSystem();
    }

    public override void Wake()
    {
        // Also restores speed after Stop zeroed it or Decelerate dropped below the minimum.
        PlayerStateMaster.movement.z = ss.minSpeed;
        characterAnimation["run2"].speed = 1f;
        characterAnimation.Play("run2");
        sndId = SoundManager.PlaySound(character.transform.position, SndId.SND_ROADRUNNER_ACCEL);
    }

    public override void Sleep()
    {
        base.Sleep();
        SoundManager.StopSound(sndId);
    }

    public override void FixedUpdate()
    {
        if (!focusActive)
        {
            PlayerStateMaster.movement.z = ss.minSpeed;
            // Example: minSpeed 5, maxSpeed 20 and animMaxSpeed 2 give a run rate of 0.5.
            characterAnimation["run2"].speed = PlayerStateMaster.movement.z * ss.animMaxSpeed / ss.maxSpeed;
        }

        //SCORE
        ScoreMaster.instance.SetScore(PlayerStateMaster.movement.z / ss.minSpeed);

        //TURNING
        float sideMove = Input.GetAxis("Horizontal") * ss.minTurn;

        ray.direction = Vector3.down;
        ray.origin = character.transform.position + new Vector3(1, 1, 0);
        RoadCreator.meshCollider.Raycast(ray, out info, 100f);
        if (info.collider == null)
        {
            sideMove = -10;
        }

        ray.origin = character.transform.position + new Vector3(-1, 1, 0);
        RoadCreator.meshCollider.Raycast(ray, out info, 100f);
        if (info.collider == null)
        {
            sideMove = 10;
        }

        PlayerStateMaster.movement.x = sideMove;
    }


    public override void Gas()
    {
        SwapState(PlayerStateMaster.ACCELERATE);
    }
    public override void Turn()
    {
        // Accumulates steering per call and clamps it to ±2; a full stick adds Time.deltaTime per
        // call until the clamp.
        PlayerStateMaster.turnForce.y += Input.GetAxis("Horizontal") * Time.deltaTime;
        PlayerStateMaster.turnForce.y = Mathf.Clamp(PlayerStateMaster.turnForce.y, -2f, 2f);
    }
    
}

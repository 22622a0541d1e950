/*
 * Final state after capture. Awake finds the enemy's net joint. Wake plays the net clip, clears
 * sideways movement, resets the score multiplier, and hides the tongue and particles. Each frame
 * the runner faces the enemy and, in LateUpdate, is placed at the net joint. Halt, Nirvana and
 * Shotgun are empty so no input changes it.
 */
using UnityEngine;

public partial class LoseGame : BaseState
{
    private Transform netJoint;

    public LoseGame()
    {
    }

    public override void Awake()
    {
        base.Awake();
        name = PlayerStateMaster.LOSEGAME;
        GetSpeedStats();

        foreach(Transform t in enemy.GetComponentsInChildren(typeof(Transform)))
        {
            //need to get the position of the net
            if(t.name == "net_jnt4") 
            {
                // The last match of the name is kept.
                netJoint = t;
            }
        }
        GetParticleSystem();
    }
    public override void Halt()
    {
    }
    public override void Nirvana()
    {
    }
    public override void Shotgun()
    {
    }

    public override void Wake()
    {
        characterAnimation.Play("net");
        PlayerStateMaster.movement.z = ss.maxSpeed;
        PlayerStateMaster.movement.x = 0;

        ScoreMaster.instance.ResetMultiplier();

        foreach(Transform t in character.GetComponentsInChildren(typeof(Transform)))
        {
            if(t.name == "RoadRunnerTongueMesh")
            {
                t.gameObject.SetActiveRecursively(false);
            }
        }

        particleSystem.SetActiveRecursively(false);
        moveBackground();
    }

    public override void FixedUpdate()
    {
        //keeps the bird looking at the enemy.
        character.transform.LookAt(enemy.transform);
    }

    public override void LateUpdate()
    {
        // Runs after animation each frame, so the runner follows the net's animated pose.
        character.transform.position = netJoint.position;
    }
}

/*
 * Holds the start of a round. Wake starts the on-screen countdown. The runner begins at minSpeed;
 * any other character is placed at the camera's position at the enemy's height. The 321GO-finished
 * event then requests IDLE. Halt, Nirvana and Shotgun are empty, so prop hits and focus input are
 * ignored meanwhile.
 */
using UnityEngine;

public class Countdown : BaseState
{
    //METHODS

    public override void Awake()
    {

        name = PlayerStateMaster.COUNTDOWN;
        // Only the "Roadrunner" branch of Wake reads ss.
        if (character.name == "Roadrunner")
        {
            GetSpeedStats();
        }
    }

    public override void Start()
    {
        MessagesManager.s_Instance.Message321GOFinishedEvent += StartGame;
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
        MessagesManager.StartCountDown();
        //local values.

        if (character.name == "Roadrunner")
        {
            characterAnimation.Play("run2");
            PlayerStateMaster.movement.z = ss.minSpeed;
        }
        else
        {
            characterAnimation.Play("chasing");
            Vector3 pos = Camera.main.transform.position;
            pos.y = enemy.transform.position.y;
            character.transform.position = pos;
        }
        Follow.instance.SwapToCountdown();
    }

    private void StartGame(object sender)
    {
        if (character.name == "Roadrunner")
        {
            // Both branches request the same state.
            SwapState(PlayerStateMaster.IDLE);
        }
        else
        {
            SwapState(PlayerStateMaster.IDLE);
        }
    }
}

/*
 * Starting state, which ignores prop hits and focus input. It requests COUNTDOWN when the splash's
 * how-to-play event ends.
 */
using UnityEngine;

public class Inactive : BaseState
{
    //METHODS
    public Inactive()
    {

    }

    public override void Awake()
    {
        name = PlayerStateMaster.INACTIVE;
    }

    public override void Start()
    {
        Splash.instance.OnHowToPlayEnd += EnterStage;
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
    public void EnterStage()
    {
        SwapState(PlayerStateMaster.COUNTDOWN);
    }
}

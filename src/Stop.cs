/*
 * Entered when a prop is hit. Wake stops the runner and signals the coyote to brake. It plays the
 * stop clip and sound, switches props, spawns a vanish effect and applies a crash penalty.
 * FixedUpdate waits for the clip's length and then requests IDLE; Sleep resets the multiplier and
 * breaks the item chain. Halt is empty, so further hits don't restart the stop.
 */
using UnityEngine;

public class Stop : BaseState
{
    private float animCooldown;
    public Stop()
    {
    }

    public override void Awake()
    {
        base.Awake();
        name = PlayerStateMaster.STOP;
        
    }

    public override void Wake()
    {
        CoyoteStateMaster.instance.OnBrake();

        PlayerStateMaster.movement.z = 0f;
        PlayerStateMaster.movement.x = 0f;

        characterAnimation.Play("suddenStop");
        SoundManager.PlaySound(character.transform.position, SndId.SND_ROADRUNNER_HALT);

        PropManager.SwitchToNext();

        FXManager.instance.GetFX(FXID.PROP_VANISH, character.transform.position, character.transform.rotation);

        ScoreMaster.instance.CrashPenalty();

        // Example: a 1.2 s clip with 0.02 s fixed steps lasts about 60 steps.
        animCooldown = characterAnimation["suddenStop"].length;
    }

    public override void Sleep()
    {
        base.Sleep();
        ScoreMaster.instance.ResetMultiplier();

        Item.ChainBroken();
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

    public override void Nitro()
    {
        // Turbo input can't start a turbo here; it only sends the burnout signal.
        CoyoteStateMaster.instance.OnBurnout();
    }

    public override void FixedUpdate()
    {
        animCooldown -= Time.deltaTime;
        if(animCooldown < 0)
        {
        SwapState(PlayerStateMaster.IDLE);   
        }
    }
}

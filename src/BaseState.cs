/*
 * Base for the player states. PlayerStateMaster assigns character, enemy and characterAnimation,
 * then calls Awake and Start on every state. On each fixed step it sends input hooks to the
 * current state and swaps states when one reports MustSwap. Focus data is static, so it is shared
 * by all states and survives a swap.
 */
using UnityEngine;

public class BaseState
{
    //SWAPPING
    protected bool mustSwap;
    /// <summary>
    /// -1 after Sleep means no request is pending.
    /// </summary>
    protected int swapTo;
    /// <summary>
    /// Holds one of PlayerStateMaster's state constants; swaps find their target by this value.
    /// </summary>
    protected int name;
    protected BaseState lastState;

    protected Vector3 direction;
    
    protected  SpeedStats ss;
    protected  CoyoteStats cs;
    protected  CoyoteAnimTime cat;


    //FOCUS
    protected static bool focusActive;
    /// <summary>
    /// Saved when focus starts and restored by Shotgun.
    /// </summary>
    private static float currentSpeed;
    private static float currentAnimSpeed;

    //HIDE RUN MESHES
    protected Transform legs;
    protected Transform fx;
    protected GameObject particleSystem;

    //COMMON COMPONENTS
    public GameObject character;
    public Animation characterAnimation;
    
    //THIRD PERSON
    public GameObject enemy;

    public BaseState()
    {
    }

    public virtual void Gas()
    {

    }

    public virtual void Turn()
    {

    }

    public virtual void Brake()
    {

    }

    public virtual void Nitro()
    {

    }

    public virtual void NitroBurnout()
    {

    }

    public virtual void Halt()
    {
        // States that must ignore prop hits override this with an empty body.
        SwapState(PlayerStateMaster.STOP);
    }

    public virtual void Win()
    {
        SwapState(PlayerStateMaster.WINGAME);
    }
    public virtual void Lose()
    {
        SwapState(PlayerStateMaster.LOSEGAME);
    }

    public virtual void StartMock()
    {
        SwapState(PlayerStateMaster.MOCK);
    }
    public virtual void StayBehind()
    {
    }

    public virtual void BackOnTrack()
    {
    }

    public virtual void Nirvana()
    {
        if (!focusActive)
        {
            // Only the first call saves speed and animation rate and switches to focus values.
            // FocusDecrease still runs on every call, which is each fixed step that focus is held.
            focusActive = true;
            currentSpeed = PlayerStateMaster.movement.z;
            PlayerStateMaster.movement.z = ss.focusTurn;
            SoundManager.PlaySound(character.transform.position, SndId.SND_FOCUS_MODE);
            CoyoteStateMaster.instance.OnTurbo();

            currentAnimSpeed = characterAnimation["run2"].speed;
            characterAnimation["run2"].speed = ss.focusSpeed;

            particleSystem.SetActiveRecursively(false);
        }
        Item.FocusDecrease();
    }

    public virtual void Shotgun()
    {
        // Called on every step that focus isn't held; it acts only if focus is active, restoring
        // the saved speed and run rate.
        if (focusActive)
        {
            focusActive = false;
            PlayerStateMaster.movement.z = currentSpeed;
            characterAnimation["run2"].speed = currentAnimSpeed;
            
            CoyoteStateMaster.instance.OnBurnout();
            
            particleSystem.SetActiveRecursively(true);
        }
    }

    public bool MustSwap
    {
        get { return mustSwap; }
    }

    public int SwapTo
    {
        get { return swapTo; }
    }

    public int Name
    {
        get { return name; }
    }

    public BaseState LastState
    {
        get { return lastState; }
        set { lastState = value; }
    }

    public virtual void Wake()
    {
    }

    public virtual void Sleep()
    {
        mustSwap = false;
        swapTo = -1;
    }
    
    public virtual void SwapState(int nextState)
    {
        // The first request wins: with Brake asking for DECELERATE, a Halt on the same step is
        // ignored until Sleep clears mustSwap.
        if (!mustSwap)
        {
            mustSwap = true;
            swapTo = nextState;
        }
    }
    
    protected void GetSpeedStats()
    {
        ss = character.GetComponent(typeof(SpeedStats)) as SpeedStats;
    }
    protected void GetCoyoteStats()
    {
        cs = character.GetComponent(typeof(CoyoteStats)) as CoyoteStats;
    }
    protected void GetCoyoteAnimTime()
    {
        cat = character.GetComponent(typeof(CoyoteAnimTime)) as CoyoteAnimTime;
    }

    protected void GetLegs()
    {
        // Keeps the last child with each name.
        foreach (Transform t in character.GetComponentsInChildren(typeof(Transform)))
        {
            if (t.name == "RoadRunnerLegsMesh")
            {
                legs = t;
            }
            if (t.name == "roadRunnerLegsLoop")
            {
                fx = t;
            }
        }


    }
    protected void GetParticleSystem()
    {
        foreach (Transform t in character.GetComponentsInChildren(typeof(Transform)))
        {
            if (t.name == "Particle System")
            {
                particleSystem = t.gameObject;
            }   
        }
    }

    protected void TurnLegs(bool on)
    {
        // On shows the normal legs and hides the looping-legs object; off does the reverse.
        legs.gameObject.SetActiveRecursively(on);
        fx.gameObject.SetActiveRecursively(!on);
    }

    public virtual void Awake()
    {
        focusActive = false;
    }
    
    public virtual void Start()
    {
    }

    public virtual void OnEnable()
    {
    }
    
    public virtual void OnDisable()
    {
    }
    
    public virtual void FixedUpdate()
    {
    }
    
    public virtual void Update()
    {
    }

    public virtual void LateUpdate()
    {
    }
    
    public virtual void OnCollide()
    {
    }
}

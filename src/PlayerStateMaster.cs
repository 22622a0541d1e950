using UnityEngine;
using System.Collections.Generic;

public class PlayerStateMaster : MonoBehaviour
{
    public const int INACTIVE = 0;
    public const int COUNTDOWN = 1;
    public const int IDLE = 2;
    public const int ACCELERATE = 3;
    public const int DECELERATE = 4;
    public const int STOP = 5;
    public const int FOCUS = 6;
    public const int TURBO = 7;
    public const int WINGAME = 8;
    public const int LOSEGAME = 9;
    public const int MOCK = 10;

    //STATES
    private List<BaseState> states;
    [HideInInspector]
    public BaseState currentState;

    public GameObject coyote;

    public static Vector3 movement;
    public static Vector3 turnForce;

    //DEBUG
    public float minDeltaTime;

    public static PlayerStateMaster instance;

    private List<Renderer> meshes;

    public float lerpTime;

    public float minDistanceToTrap;

    private Vector3 m_ClampTemp;
    private float[] m_HorizontalLimits = new float[2];

    public float turnFactor;
    

    public void Awake()
    {
        //pointing instance
        instance = this;

        states = new List<BaseState>();
        //adding all possible states for player to the list.
        states.Add(new Inactive());
        states.Add(new Countdown());
        states.Add(new Idle());
        states.Add(new Accelerate());
        states.Add(new Decelerate());
        states.Add(new Stop());

        states.Add(new LoseGame());

        //setting beginning state of the game
        currentState = states[0];

        //all states need the animation so it's only going to get it once, instead of asking for it every time it is added to a state.
        Animation characterAnimation = GetComponentInChildren(typeof(Animation)) as Animation;

        foreach(BaseState b in states)
        {
            //boring fixed values
            b.character = this.gameObject;
            b.enemy = coyote;
            b.characterAnimation = characterAnimation;
            b.Awake();
        }

        movement = Vector3.zero;
        turnForce = Vector3.zero;

        //used so coyote can find the roadrunner after using powerups
        meshes = new List<Renderer> ();

        // Go through all children (including self) and collect all renderers.
        foreach (Renderer mesh in GetComponentsInChildren(typeof(Renderer)))
        {
            meshes.Add(mesh);
        }
        //Reseting this static variable
        Item.seedAmount = 0f;
    }

    public void Start()
    {
        foreach (BaseState b in states)
        {
            b.Start();
        }

        RoadCreator rc = GameObject.Find("Road").GetComponent(typeof(RoadCreator)) as RoadCreator;
        rc.LimitsChangedEvent += OnLimitsChanged;
    }

    public void OnEnable()
    {
        foreach (BaseState b in states)
        {
            b.OnEnable();
        }
    }

    public void OnDisable()
    {
        foreach (BaseState b in states)
        {
            b.OnDisable();
        }
    }

    public void FixedUpdate()
    {
        HandleInput();

        RefreshStates();

        currentState.FixedUpdate();

        if (currentState.Name != LOSEGAME)
        {
            //Rotating our little bird in respect to the camera.
            transform.Rotate(0, 0, -Input.GetAxis("Horizontal") * turnFactor, Space.World);
            //lerping back to identity.
            transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.identity, lerpTime);
            
            m_ClampTemp = gameObject.transform.localPosition;
            m_ClampTemp.x += (gameObject.transform.localPosition.x - Mathf.Max(Mathf.Min(m_ClampTemp.x, m_HorizontalLimits[1]), m_HorizontalLimits[0])) * -0.1f;
            gameObject.transform.localPosition = m_ClampTemp;
        }
    }

    public void Update()
    {
        currentState.Update();
    }
    
    public void LateUpdate()
    {
        currentState.LateUpdate();
    }

    public void HandleInput()
    {
        if (Input.GetAxisRaw("Vertical") > 0) // GAS (Accelerate)
        {
            currentState.Gas();
        }
        else // BRAKE (Decelerate)
        {
            currentState.Brake();
        }

        if (Input.GetAxisRaw("Horizontal") != 0) // TURNING
        {
            currentState.Turn();
        }

        if (Input.GetAxisRaw("Turbo1") > 0) //TURBO
        {
            if (HUDManager.GetSeedOMeterStatus() == SeedOMeterStatus.Green)
            {
                currentState.Nitro();
            }
            else
            {
                currentState.NitroBurnout();
            }
        }

        if (currentState.Name != STOP) //if roadrunner is completely stopped, skip to next 'if'.
        {
            if (Input.GetAxis("Focus") > 0)//FOCUS
            {
                if (HUDManager.GetSeedOMeterStatus() == SeedOMeterStatus.Yellow || HUDManager.GetSeedOMeterStatus() == SeedOMeterStatus.Green)
                {
                    currentState.Nirvana();
                }
                else
                {
                    currentState.Shotgun();
                }
            }
            else
            {
                currentState.Shotgun();
            }
        }
        if (Input.GetAxisRaw("Turbo1") == 0)
        {
            currentState.NitroBurnout();
        }
    }
    
    public static void OnPropHit()
    {
        if (instance.currentState.Name != LOSEGAME)
        {
            instance.currentState.Halt();
        }
    }

    public static void SwapToMock()
    {
        instance.currentState.StartMock();
    }

    public void RefreshStates()
    {
        //if it must swap, SwapStates
        foreach (BaseState state in states)
        {
            if (state.MustSwap)
            {
                SwapStates(state.SwapTo);
            }
        }
    }

    private void SwapStates(int nextState)
    {
        BaseState current = null;
        BaseState last = null;

        foreach (BaseState state in states)
        {
            if (state.Name == nextState)
            {
                current = state;
                break;
            }
        }

        //tell current state to go to sleep.
        currentState.Sleep();
        //save it and then swap next state.
        last = currentState;
        currentState = current;

        currentState.LastState = last;
        //wake up new state
        currentState.Wake();
    }

    public void GotCatched()
    {
        currentState.SwapState(LOSEGAME);
    }

    private void OnLimitsChanged(object sender, float l, float r)
    {
        m_HorizontalLimits[0] = l;
        m_HorizontalLimits[1] = r;
    }
}

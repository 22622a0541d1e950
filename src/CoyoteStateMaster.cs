/*
 * Drives the coyote as a state machine. Awake builds one instance of each state, gives every state
 * the same character, Animation and roadrunner references, then calls each state's Awake. Unity
 * lifecycle calls go to all states, while the update calls go only to the current state. States
 * request a transition through MustSwap and SwapTo, and FixedUpdate applies these requests before
 * the current state's step. timesCrashed is the shared crash level used to index the per-level
 * tables.
 */
using UnityEngine;
using System.Collections.Generic;

public class CoyoteStateMaster : MonoBehaviour 
{
	List<BaseState> states;
	BaseState currentState;
	
	public static CoyoteStateMaster instance;
	

	/// <summary>
	/// Transitions look up a state by its Name, not by list position, so each constant must equal
	/// the name that the state assigns in its Awake.
	/// </summary>
	public const int CHASE = 2;
	public const int TAILGATE = 3;
	public const int ATTACK = 4;
	public const int CRASH = 5;
	public const int STAYBEHIND = 6;
	public const int LOSECUTSCENE = 7;
	public const int BRAKE = 8;
	
	public int timesCrashed;
	
	public GameObject roadrunner;
	
	public void Awake()
	{
		instance = this;	
		states = new List<BaseState>();
		// The first entry, Inactive, becomes the starting state.
		states.Add(new Inactive());
		states.Add(new Countdown());
		states.Add(new Chase());
		states.Add(new Tailgate());
		states.Add(new Attack());
		states.Add(new Crash());
		states.Add(new StayBehind());
		states.Add(new LoseCutScene());
		states.Add(new Brake());
		currentState = states[0];
		
		Animation anim = GetComponentInChildren(typeof(Animation)) as Animation;
		foreach(BaseState state in states)
		{
			state.character = this.gameObject;	
			state.characterAnimation = anim;
			state.enemy = roadrunner;
			state.Awake();
		}
		
		timesCrashed = 0;
	}
	
	public void Start()
	{
		foreach(BaseState state in states)
			state.Start();
	}
	
	public void OnEnable()
	{
		foreach(BaseState state in states)
			state.OnEnable();
	}
	
	public void OnDisable()
	{
		foreach(BaseState state in states)
			state.OnDisable();
	}
	
	public void FixedUpdate()
	{
		RefreshStates();
		currentState.FixedUpdate();
	}
	
	public void Update()
	{
		currentState.Update();	
	}
	
	public void LateUpdate()
	{
		currentState.LateUpdate();	
	}
	
	public static void OnPropHit()
	{
		instance.currentState.OnCollide();
	}

	public void OnTurbo()
	{
		// Only states that override StayBehind react to this call, as Tailgate does.
		currentState.StayBehind();
	}
	
	public void OnBurnout()
	{
		currentState.BackOnTrack();
	}
	public void OnBrake()
	{
		// Braking only interrupts tailgating, and any other state ignores it.
		if(currentState.Name == TAILGATE)
		{
			currentState.SwapState(BRAKE);
		}
	}
	
	public void RefreshStates()
	{
		// Every state with MustSwap set triggers a swap, in list order.
		foreach(BaseState state in states)
			if(state.MustSwap)
				SwapStates(state.SwapTo);
	}
	
	void SwapStates(int nextState)
	{
		BaseState nextStateObject = null;
		BaseState lastState = null;
		foreach(BaseState state in states)
			if(state.Name == nextState)
			{
				nextStateObject = state;
				break;
			}
		
		// The old state sleeps before the new one wakes. LastState is set before Wake so that Wake
		// can branch on the previous state, as Tailgate and StayBehind do.
		currentState.Sleep();
		lastState = currentState;
		currentState = nextStateObject;
		currentState.LastState = lastState;
		currentState.Wake();
	}
}

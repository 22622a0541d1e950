/*
 * Base behaviour for animated GUI objects: it holds a Tween t plus its settings, and subclasses
 * call start() once and update() each frame to advance it. The Tween writes its eased position
 * into value and calls the onMotion* hooks back, and the started and finished hooks raise events
 * that listeners such as GuiManager subscribe to. getEasingFunction turns a stored integer into
 * one of the easing delegates.
 */
using UnityEngine;
using System.Runtime.CompilerServices;

// This class act as a base class for UnityEngine.GameObjects that need AS3 like Motions like GuiElement
public class Tweenable : MonoBehaviour {
	
	/// <summary>
	/// Order must match the integer switch in getEasingFunction; reordering changes which curve a
	/// stored number selects.
	/// </summary>
	public enum easings
	{
		None, RegularEaseIn, RegularEaseOut, RegularEaseInOut, 
		StrongEaseIn, StrongEaseOut, StrongEaseInOut,
		BackEaseIn, BackEaseOut, BackEaseInOut,
		ElasticEaseIn, ElasticEaseOut, ElasticEaseInOut,
		BounceEaseIn, BounceEaseOut, BounceEaseInOut
	}
	
	/// <summary>
	/// The Tween writes the current eased position here on every update.
	/// </summary>
	[HideInInspector]
	public float value; // field for the movement
	public Tween t = null; // the tween to use
	
	[HideInInspector]
	public float begin; // inicial position
	[HideInInspector]
	public float finish = 1.0f;// final position
	[HideInInspector]
	public float duration = 1.0f;// in seconds
	[HideInInspector]
	public bool useSeconds = true;//true: time=seconds, false: time=frames
	/// <summary>
	/// Linear by default.
	/// </summary>
	public easing easingFunc = new easing (None.easeNone);
	
	
	//Motion Events
	public event TweenEventHandler MotionStartedEvent;
	public event TweenEventHandler MotionFinishedEvent;
	
	
	protected void start()
	{
		if(t != null)
			t.start ();
		return;
	}
	/// <summary>
	/// The Tween moves only when this runs: in seconds mode it jumps to real time since start, in
	/// frame mode it advances one frame per call.
	/// </summary>
	protected void update()
	{
		if(t != null)
			t.updateTween();
	}
	
	/// <summary>
	/// Unknown values fall back to linear easing.
	/// </summary>
	protected easing getEasingFunction(int easingValue)
	{
		switch (easingValue)
		{
		case (int)easings.None: return new easing(None.easeNone);
		case (int)easings.RegularEaseIn: return new easing(Regular.easeIn);
		case (int)easings.RegularEaseOut: return new easing(Regular.easeOut);
		case (int)easings.RegularEaseInOut: return new easing(Regular.easeInOut);
		case (int)easings.StrongEaseIn: return new easing(Strong.easeIn);
		case (int)easings.StrongEaseOut: return new easing(Strong.easeOut);
		case (int)easings.StrongEaseInOut: return new easing(Strong.easeInOut);
		case (int)easings.BackEaseIn: return new easing(Back.easeIn);
		case (int)easings.BackEaseOut: return new easing(Back.easeOut);
		case (int)easings.BackEaseInOut: return new easing(Back.easeInOut);
		case (int)easings.ElasticEaseIn: return new easing(Elastic.easeIn);
		case (int)easings.ElasticEaseOut: return new easing(Elastic.easeOut);
		case (int)easings.ElasticEaseInOut: return new easing(Elastic.easeInOut);
		case (int)easings.BounceEaseIn: return new easing(Bounce.easeIn);
		case (int)easings.BounceEaseOut: return new easing(Bounce.easeOut);
		case (int)easings.BounceEaseInOut: return new easing(Bounce.easeInOut);
		default: return new easing(None.easeNone);
		}
	}
	/// <summary>
	/// Called when a non-looping tween passes its duration, after it has stopped.
	/// </summary>
	public virtual void onMotionFinished(Tween tween)
	{
		if(MotionFinishedEvent != null)
		{
			MotionFinishedEvent(this);
		}
	}
	public virtual void onMotionLooped(Tween tween)
	{
	}
	public virtual void onMotionChanged(Tween tween)
	{
	}
	/// <summary>
	/// Called by Tween.start after rewinding to time 0.
	/// </summary>
	public virtual void onMotionStarted(Tween tween)
	{
		if(MotionStartedEvent != null)
		{
			
			MotionStartedEvent(this);
		}
		
	}
	public virtual void onMotionStopped(Tween tween)
	{
	}
	public virtual void onMotionResumed(Tween tween)
	{
	}
}

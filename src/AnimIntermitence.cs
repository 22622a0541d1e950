/*
 * Blinks a GuiObject by flipping its visible flag on repeating Interval timers. Start hides it
 * and, with playOnStart, begins a steady blink at playFPS. An in transition blinks at fadeFPS for
 * fadeDuration, then shows the object solid and starts the steady blink. An out transition stops
 * the other timers, blinks for fadeDuration, then hides the object. All timers share one toggle in
 * changeVisibility.
 */
using UnityEngine;
using System;

public class AnimIntermitence : MonoBehaviour {
	
	public float fadeDuration = 0.5f;
	public bool playOnStart = false;
	
	/// <summary>
	/// 0 turns off the steady blink. The cadence is 1/playFPS seconds per toggle.
	/// </summary>
	public float playFPS = 0;
	public float fadeFPS = 30;
	
	private GuiObject obj;
	/// <summary>
	/// This holds the state the next toggle will apply. It is shared by the play, in and out
	/// timers, so they all alternate one sequence.
	/// </summary>
	private bool nextVisible;
	private int playIntervalId;
	private int inIntervalId;
	private int outIntervalId;
	
	// Use this for initialization
	private void Start () {
		
		obj = (GuiObject)gameObject.GetComponent("GuiObject");
		
		nextVisible = false;
		obj.visible = nextVisible;
		
		if(playOnStart)
		{
			startIntermitence();
		}
	}
	
	public void StartIn()
	{
		intermitenceIn(name);
	}
	
	public void StartOut()
	{
		intermitenceOut(name);
	}
	
	private void startIntermitence()
	{
		if(playFPS!=0)
		{
			// For example, playFPS 2 gives a toggle every 0.5 s, so a full on-off cycle takes 1 s.
			float cadence = 1.0f / playFPS;

			playIntervalId = Interval.SetInterval(cadence, new TimerElapsed(changeVisibility),true);
		}
	}
	
	private void skipIntermitenceIn(string id)
	{
		if(id==name)
		{
			cancelIntermitenceIn();
		}
	}
	
	private void intermitenceIn (string id)
	{
		if(id==name && fadeFPS!=0)
		{
			float cadence = 1.0f/fadeFPS;
			
			inIntervalId = Interval.SetInterval(cadence, new TimerElapsed(changeVisibility),true);
			// When fadeDuration elapses, cancelIntermitenceIn stops this fast blink, forces the
			// object visible and begins the steady blink.
			Invoke("cancelIntermitenceIn", fadeDuration);
		}
	}
	
	private void cancelIntermitenceIn() {
		Interval.ClearInterval(inIntervalId);
		obj.visible = true;
		
		startIntermitence();
	}
	
	
	private void intermitenceOut (string id)
	{
		if(id==transform.name && fadeFPS!=0)
		{
			float cadence = 1.0f/fadeFPS;

			// Every earlier timer and the pending in-cancel are stopped first, so a late
			// cancelIntermitenceIn cannot make the object visible again or restart the blink
			// during the fade-out.
			Interval.ClearInterval(playIntervalId);
			Interval.ClearInterval(inIntervalId);
			CancelInvoke("cancelIntermitenceIn");
			outIntervalId = Interval.SetInterval(cadence, new TimerElapsed(changeVisibility),true);
			Invoke("cancelIntermitenceOut", fadeDuration );
		}
	}
	
	private void cancelIntermitenceOut() {
		
		Interval.ClearInterval(outIntervalId);
		
		obj.visible = false;
	}
	
	private void changeVisibility(System.Object source, EventArgs e)
	{
		obj.visible = nextVisible;
		if(nextVisible==false)
		{
			nextVisible = true;
		}
		else
		{
			nextVisible = false;
		}
	}
	
	/// <summary>
	/// This clears all three interval ids, so no timer keeps toggling a disabled object.
	/// </summary>
	private void OnDisable()
	{
		Interval.ClearInterval(playIntervalId);
		Interval.ClearInterval(inIntervalId);
		Interval.ClearInterval(outIntervalId);
	}
}

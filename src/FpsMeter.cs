/*
 * Counts frames over intervals of at least one real second; the owner must call Update once per
 * frame. GetFPS returns the count from the last full interval, e.g. 60.
 */
using UnityEngine;

public class FpsMeter
{	
	// Time accumulation since last FPS count
	private float accumDeltaTime;
	
	// Frames accumulated from last estimation
	private int frames;
	
	private float fps;
	
	private float lastSample;
	
	private int gotIntervals;
	
	public float GetFPS()
	{
		return fps;	
	}
	
	public bool HasFPS()
	{
		return gotIntervals>2;	
	}

	
	// Update is called once per frame
	public void Update()
	{
		frames++;

		float t = Time.realtimeSinceStartup;
		
		float deltaTime=0;
		
		// The first call only records a time, since there is no earlier sample.
		if(lastSample!=0)
		{
			deltaTime = t - lastSample;
			accumDeltaTime += deltaTime;
		}
		
		lastSample = t;
		
		// Interval should be at least 1 second
		if(accumDeltaTime >= 1.0f)
		{
			fps = frames;
			
			// Reset time acumm
			accumDeltaTime-=1.0f;
			
			// Reset frame counter
			frames=0;

			gotIntervals++;
		}
	}
}

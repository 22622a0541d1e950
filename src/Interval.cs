/*
 * Runs timed callbacks on real time from one hidden object, created on the first SetInterval and
 * kept across level loads. Each timer gets the next id, which ClearInterval removes. Update adds
 * the real time since the last frame and fires a timer once per whole period passed, removing
 * one-shot timers before their handler runs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Interval : MonoBehaviour
{
	private class Timer
	{
		public float seconds;
		public float elapsed;
		public TimerElapsed handler;
		public bool repeat;
	}

	private static Interval instance;
	private static int lastId;

	private Dictionary<int, Timer> timers = new Dictionary<int, Timer>();
	private float lastTime;

	public static int SetInterval(float seconds, TimerElapsed handler, bool repeat)
	{
		if(instance == null)
		{
			GameObject go = new GameObject("Interval");
			DontDestroyOnLoad(go);
			instance = (Interval)go.AddComponent(typeof(Interval));
			instance.lastTime = Time.realtimeSinceStartup;
		}

		Timer timer = new Timer();
		timer.seconds = seconds;
		timer.handler = handler;
		timer.repeat = repeat;
		instance.timers[++lastId] = timer;
		return lastId;
	}

	public static void ClearInterval(int id)
	{
		if(instance != null)
		{
			instance.timers.Remove(id);
		}
	}

	// Real time, so the timers keep going while the game is paused.
	void Update()
	{
		float delta = Time.realtimeSinceStartup - lastTime;
		lastTime = Time.realtimeSinceStartup;

		// Keys are copied so handlers can add or clear timers during the loop.
		foreach(int id in new List<int>(timers.Keys))
		{
			Timer timer;
			if(!timers.TryGetValue(id, out timer))
			{
				continue;
			}

			timer.elapsed += delta;
			// A zero period never fires; the 0.0001 margin absorbs float error.
			while(timer.seconds > 0 && timer.elapsed + 0.0001f >= timer.seconds && timers.ContainsKey(id))
			{
				timer.elapsed -= timer.seconds;
				if(!timer.repeat)
				{
					timers.Remove(id);
				}
				timer.handler(this, EventArgs.Empty);
			}
		}
	}
}

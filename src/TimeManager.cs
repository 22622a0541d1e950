/*
 * Returns Time.deltaTime, the seconds since the previous frame, through one static call.
 */
using UnityEngine;

public class TimeManager
{
	public static float GetDeltaTime()
	{
		return Time.deltaTime;
	}
}

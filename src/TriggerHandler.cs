/*
 * Singleton that calls one registered callback when an object named Roadrunner enters its trigger.
 */
using UnityEngine;

public class TriggerHandler : MonoBehaviour
{

	public static TriggerHandler instance;

	public event OnTriggerEnterMsg onTriggerEnter;
	void Awake()
	{

		instance = this;

	}
	public void OnEnable()
	{

	}
	public void AddHandler(OnTriggerEnterMsg cbFn)
	{	
		// Assignment replaces any earlier subscribers, so only the latest callback runs.
		onTriggerEnter = cbFn;
	}
	public void OnTriggerEnter(Collider c)
	{

		if (c.gameObject.name == "Roadrunner")
		{
			if (onTriggerEnter != null)
			{
				onTriggerEnter();
			}
			else
			{
				Debug.Log("onTriggerEnter is null");
			}
		}

	}
}

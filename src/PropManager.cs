/*
 * Spawns obstacles on road segment changes and keeps a static FIFO queue of live props for other
 * code to query. A prop spawns when the segment count passes a goal, and the goal then shrinks
 * toward MinValueAllowed, so spawns grow more frequent. The placement mode cycles RANDOM, SINE,
 * ONPLAYER. Static methods read or remove the queue's front. When TriggerHandler fires, regular
 * spawning stops and one ending prop follows after truckDelay.
 */
using UnityEngine;
using System.Collections;

public class PropManager : MonoBehaviour
{
	
	public GameObject[] PropsToUseToHitThePlayer;
	
	public GameObject[] propsToUseInEnding;
	public float truckDelay;
	
	public int FirstAmmountOfSegmentsToStart = 100;
	public int DecrementAmmountBy = 2;
	public int MinValueAllowed = 10;
	
	public float LeftGuideForSpawns = -2.1f,RightGuideForSpawns = 3.0f;
	public int SegmentsToSwitchBetweenModes = 20;
	
	private Prop[] prop;
	private RoadCreator roadCreator;
	private Prop newProp;
	private GameObject m_Player;
	
	private int m_Count;
	
	private enum Modes
	{
		RANDOM = 0,
		SINE = 1,
		ONPLAYER = 2,
		MAX = 3
	}
	
	private int m_SegmentCounter;
	private int m_SegmentGoal;
	private int m_SegmentToSwitchModes;
	
	private Modes m_Mode;
	
	/// <summary>
	/// Props are enqueued in spawn order, so the front is the oldest live prop, and every static
	/// accessor acts on that entry.
	/// </summary>
	private static Queue s_List;
		
	private bool m_endGame;
		
	void Start()
	{
		roadCreator = GameObject.Find("Road").GetComponent(typeof(RoadCreator)) as RoadCreator;
		roadCreator.SegmentChangeEvent += OnSegmentChange;	
		m_Player = GameObject.Find("Roadrunner");
		m_SegmentCounter = 0;
		m_SegmentGoal = FirstAmmountOfSegmentsToStart;
		m_Mode = Modes.ONPLAYER;
		RecountProps();
		for (int i = 0; i < prop.Length; i++)
		{
			prop[i].gameObject.SetActiveRecursively(false);
		}	
		s_List = new Queue(100);
		m_SegmentToSwitchModes = SegmentsToSwitchBetweenModes;
		TriggerHandler.instance.onTriggerEnter += ending;
		m_endGame = false;
	}
	
	

	
	void OnSegmentChange(object sender, int hw, RoadCreator.ChildTypes t, RoadCreator.ChildSide s)
	{		
		if (m_endGame)
			return;
		
		m_SegmentCounter++;
		if (--m_SegmentToSwitchModes < 0)
		{
			// With the default of 20, the mode advances every 21 segments and wraps through MAX
			// back to RANDOM.
			m_Mode = (Modes) (((int) m_Mode + 1) % (int) Modes.MAX);
			m_SegmentToSwitchModes = SegmentsToSwitchBetweenModes;
		}
		// With defaults, the first prop comes at segment 101, then the gaps shrink by 2 (99, 97,
		// …) down to 11 segments once the goal reaches 10.
		if (m_SegmentCounter > m_SegmentGoal)
		{
			m_SegmentCounter = 0;
			m_SegmentGoal = Mathf.Max(m_SegmentGoal - DecrementAmmountBy, MinValueAllowed);
				
			int idx = Random.RandomRange(0, prop.Length);
			// guide is a whole number from 0 to 99, so values below 55 put about 55% of RANDOM
			// props at the left guide.
			float guide = Random.Range(0, 100);
			float spawnX = 0.0f;
			Vector3 pos = new Vector3(0,0,0);
			
			GameObject propTemplate = prop[idx].gameObject;
			// A spawn in ONPLAYER mode rewrites m_Mode itself to RANDOM (draw above 50) or SINE,
			// which also sets where the cycle continues.
			if (m_Mode == Modes.ONPLAYER)
				m_Mode = Random.Range(0, 100) > 50 ? Modes.RANDOM : Modes.SINE;
			
			switch (m_Mode) 
			{
			case Modes.RANDOM :
				if (guide < 55)
				{
					spawnX = LeftGuideForSpawns;
				} else
				{
					spawnX = RightGuideForSpawns;
				}
				pos = roadCreator.GetLastPosition() + new Vector3(spawnX, 0,0);  
				break;
				
			case Modes.SINE :
				// Seconds since level load are read as degrees, so the ±1.55 x offset takes 360
				// seconds per full swing.
				spawnX = Mathf.Sin(Time.timeSinceLevelLoad * Mathf.Deg2Rad) * 1.55f;
				pos = roadCreator.GetLastPosition() + new Vector3(spawnX, 0, 0);  
				break;
				
			case Modes.ONPLAYER :
				Vector3 playerPos = m_Player.transform.localPosition;
				pos = new Vector3(playerPos.x,0,roadCreator.GetLastPosition().z);
				propTemplate = PropsToUseToHitThePlayer[Random.Range(0,PropsToUseToHitThePlayer.Length)].gameObject;
				break;
			}
			// Clones are activated because their templates were deactivated in Start, and they are
			// named Prop0, Prop1 and so on.
			GameObject aux = (GameObject) Instantiate(propTemplate);
			aux.SetActiveRecursively(true);
			aux.name = "Prop" + m_Count;
			m_Count++;
			newProp = (Prop) aux.GetComponent(typeof(Prop));
			s_List.Enqueue(newProp);
			aux.transform.position = pos;
			
		}
	}
	public static float GetDistanceTo(Vector3 pos)
	{
		if (s_List == null)
			return 9999;
		if (s_List.Count <= 0)
			return 9999;
		
		Prop frontProp = (Prop) s_List.Peek();
		// Distance is a straight line to the root of the front prop's hierarchy; 9999 means the
		// queue does not exist yet or is empty.
		GameObject propRoot = frontProp.gameObject.transform.root.gameObject;		
		Vector3 localPos = pos - propRoot.gameObject.transform.position;
		return Mathf.Sqrt(localPos.x * localPos.x + localPos.y * localPos.y + localPos.z * localPos.z);
	}
	
	public static float GetCurrentRadius()
	{
		if (s_List == null)
			return 0.0f;
		if (s_List.Count <= 0)
			return 0.0f;
			
		Prop frontProp = (Prop) s_List.Peek();
		return frontProp.Radius;
	}
	
	/// <summary>
	/// Removes the queue's front prop, whichever prop made the call. Queue.Peek throws
	/// InvalidOperationException when the queue is empty.
	/// </summary>
	public static void SwitchToNext()
	{
		Prop frontProp = (Prop) s_List.Peek();
		GameObject propRoot = frontProp.gameObject.transform.root.gameObject;
		propRoot.transform.root.gameObject.SetActiveRecursively(false);
		Destroy(propRoot);
		Destroy((Prop) s_List.Dequeue());
	}

	public static Prop GetCrashedProp()
	{
		return (Prop) s_List.Peek();
	}
		
	private void RecountProps() 
	{
		Component[] comArray = GetComponentsInChildren(typeof(Prop));
		int count = comArray.Length;
		if (count > 0)
		{
			prop = new Prop[count];
			for (int i = 0; i < count; i++)
			{
				prop[i] = comArray[i] as Prop;
			}
		}
	}
	
	private void ending()
	{
		m_endGame = true;
		// Invoke calls SendTruck by name after truckDelay seconds, and unsubscribing keeps ending
		// from running twice.
		Invoke("SendTruck",truckDelay);
		TriggerHandler.instance.onTriggerEnter -= ending;
	}
	public void SendTruck()
	{
		// Random.Range(0,5) yields 0 to 4, so propsToUseInEnding needs five entries; the same
		// index goes to Follow, and the truck is queued like any prop, 0.3 right of the road end.
		int endingIndex = Random.Range(0,5);
		GameObject aux = (GameObject) Instantiate(propsToUseInEnding[endingIndex].gameObject);
		Follow.instance.SetCurrentEnding(endingIndex);
		aux.name = "Prop" + m_Count;
		m_Count++;
		newProp = (Prop) aux.GetComponent(typeof(Prop));
		s_List.Enqueue(newProp);
		Vector3 pos = roadCreator.GetLastPosition();
		pos.x +=0.3f;
		aux.transform.position = pos;
	}
	
}

/*
 * Spawns item pickups on the road in runs, driven by the road's segment-change event. Child Item
 * components serve as templates: they are deactivated at Start and cloned for each spawn. A run
 * lasts NumberOfSegmentsToStart plus a random extra, then a pause of about as many segments
 * follows. Within a run, items sit in one of five lanes and drift one lane left or right every few
 * items. After the TriggerHandler's onTriggerEnter event fires, ending stops all further spawns.
 */
using UnityEngine;

public class ItemManager : MonoBehaviour 
{
	private Item[] item;
	
	public float ItemRandomOffset = 3.0f;
	public float ItemBasePosScale = 0.7f;
	
	public float LeftGuideForSpawns = -2.1f,RightGuideForSpawns = 3.0f;
	
	public int NumberOfSegmentsToStart = 20;
	public int NumberOfItemsAtStart = 20;
	public int MinimalNumberOfItemsAllowed = 3;
	public int RandomItemsToAdd = 2;
	public int DecrementFactor = 1;
	
	public float difficulty = 2.0f;
	
	private bool m_ShouldSpawnItems;
	private int m_ItemSpawnCounter;
	private int m_ItemWaitCounter;
	
	private enum SpawnSide
	{
		LEFT = 0,
		LEFT_CENTER = 1,
		CENTER = 2,
		RIGHT_CENTER = 3,		
		RIGHT = 4
	};
	private SpawnSide m_ItemSide;
	
	private RoadCreator roadCreator;
	
	private bool m_endGame;
	
	private int minItemsToChange;
	private int itemsToChange;
			
	void Start()
	{
		roadCreator = GameObject.Find("Road").GetComponent(typeof(RoadCreator)) as RoadCreator;
		RecountItems();
		roadCreator.SegmentChangeEvent += OnSegmentChange;	
		for (int i = 0; i < item.Length; i++)
		{
			item[i].gameObject.SetActiveRecursively(false);
		}	
		m_ItemSide = SpawnSide.LEFT;
		m_ShouldSpawnItems = true;
		// -9999 marks that no run has started yet; the check in OnSegmentChange treats it, like
		// any non-positive count, as the cue to begin a new run.
		m_ItemSpawnCounter = -9999;
		TriggerHandler.instance.onTriggerEnter += ending;
		m_endGame = false;
	}
	
	void OnSegmentChange(object sender, int hw, RoadCreator.ChildTypes t, RoadCreator.ChildSide s)
	{
		if (m_endGame)
			return;
		if (m_ShouldSpawnItems == false)
		{
			// During a pause each segment lowers m_ItemWaitCounter, and spawning resumes once it
			// drops below zero, so a run of N segments is followed by N+1 silent segments.
			if (--m_ItemWaitCounter < 0)
				m_ShouldSpawnItems = true;
			return;
		}
		
		if (m_ItemSpawnCounter == -9999 || m_ItemSpawnCounter <= 0)
		{
			// Integer Random.Range excludes its maximum, so the defaults 20 and 2 give runs of 20
			// or 21 segments. The start lane is LEFT, LEFT_CENTER or CENTER, and the lane changes
			// every 5 to 10 items.
			m_ItemSpawnCounter = NumberOfSegmentsToStart + Random.Range(0, RandomItemsToAdd);
			m_ItemWaitCounter = m_ItemSpawnCounter;
			m_ShouldSpawnItems = true;			
			m_ItemSide = (SpawnSide) Random.Range(0, 3);
			minItemsToChange =  Random.Range(5,11);
			itemsToChange = minItemsToChange;
		}
		
			
		// The count drops before spawning, so a 20-segment run places 19 items and its last
		// segment only starts the pause.
		if (--m_ItemSpawnCounter <= 0)
		{
			m_ShouldSpawnItems = false;
			return;
		}
		
		int idx = Random.RandomRange(0, item.Length);
		float guide = Random.RandomRange(0, ItemRandomOffset);
		float basePos = 0.0f;
		
		GameObject newItem = (GameObject) Instantiate(item[idx].gameObject);
		newItem.SetActiveRecursively(true);
		
		// hw/2 is integer division, so with hw 5 the center lanes sit at ±2 * 0.7 = ±1.4. The
		// random guide is negated for RIGHT and LEFT_CENTER and dropped for CENTER.
		switch (m_ItemSide) {
			case SpawnSide.LEFT :
				basePos = -hw * ItemBasePosScale;
				break;
			case SpawnSide.CENTER :
				guide = 0;
				break;
			case SpawnSide.RIGHT :
				basePos = hw * ItemBasePosScale;			
				guide = -guide;
				break;
			case SpawnSide.RIGHT_CENTER :
				basePos = hw/2 * ItemBasePosScale;
				break;
			case SpawnSide.LEFT_CENTER :
				basePos = -(hw/2) * ItemBasePosScale;			
				guide = -guide;
				break;			
		}
		
		newItem.transform.position = roadCreator.GetLastPosition() + new Vector3(basePos + guide, 0, -5.0f);
		// After minItemsToChange+1 items, a shift of -1, 0 or +1 is drawn, and a shift that would
		// leave the LEFT..RIGHT range keeps the current lane.
		if (--itemsToChange < 0)
		{
			itemsToChange = minItemsToChange;
			int modif = Random.Range(-1,2);
			if ((int) m_ItemSide + modif >= 0 && (int) m_ItemSide + modif <= (int) SpawnSide.RIGHT)
				m_ItemSide = (SpawnSide) ( (int) (m_ItemSide) + modif);
		}
			
	}
	
	private void RecountItems() 
	{
		// item stays null if no child carries an Item.
		Component[] comArray = GetComponentsInChildren(typeof(Item));
		int count = comArray.Length;
		if (count > 0)
		{
			item = new Item[count];
			for (int i = 0; i < count; i++)
			{
				item[i] = comArray[i] as Item;
			}
		}
	}
	
	private void ending()
	{
		m_endGame = true;
		TriggerHandler.instance.onTriggerEnter -= ending;
	}
}

/*
 * Moves scenery back with the player at a per-layer speed and recycles it with a different look.
 * Layer 1 to 4 picks the speed and the list of allowed child indices. Start caches each child's
 * MeshRenderer and shows one. Once past z -20, the object jumps to the road's last position plus
 * its start offset and picks another child.
 */
using UnityEngine;

public class OffroadObject : MonoBehaviour 
{		
	private RoadCreator roadCreator;
	public int Layer = 1;

	public GameObject[] ChildGOs;

	public int[] Layer1Objects;
	public int[] Layer2Objects;
	public int[] Layer3Objects;
	public int[] Layer4Objects;

	public float Layer1Speed;
	public float Layer2Speed;
	public float Layer3Speed;
	public float Layer4Speed;
	
	private Vector3 m_StartPos;
	private int m_CurrentIdx;
	private MeshRenderer[] m_ChildRenderers;

	private float m_Speed;
	void Start()
	{
		roadCreator = GameObject.Find("Road").GetComponent(typeof(RoadCreator)) as RoadCreator;
		m_StartPos = gameObject.transform.position;
		// z is cleared so a recycled object lands at the road end's z with its original x and y
		// offset.
		m_StartPos.z = 0;
		m_ChildRenderers = new MeshRenderer[ChildGOs.Length];
		for (int i = 0; i < ChildGOs.Length; i++)
		{
			m_ChildRenderers[i] = ChildGOs[i].GetComponent(typeof(MeshRenderer)) as MeshRenderer;
		}

		m_Speed = 1.0f;
		// A Layer outside 1 to 4 keeps speed 1.
		switch (Layer)
		{
			case 1 : 
				m_Speed = Layer1Speed;
				break;
			case 2 : 
				m_Speed = Layer2Speed;
				break;
			case 3 : 
				m_Speed = Layer3Speed;
				break;
			case 4 : 
				m_Speed = Layer4Speed;
				break;
		}
		ChangeCurrentMesh();
	}
	
	void FixedUpdate() 
	{			
		gameObject.transform.Translate(-(PlayerStateMaster.movement * TimeManager.GetDeltaTime()
		                               *m_Speed));
		
		if (gameObject.transform.position.z < -20)
		{
			gameObject.transform.position = roadCreator.GetLastPosition() + m_StartPos;
			ChangeCurrentMesh();
		}
	}
	
	void ChangeCurrentMesh()
	{
		int maxIdx = 9999;
		int lastIdx = m_CurrentIdx;
		int tryout = 0;
		int currentProp = 0;
		
		switch (Layer)
		{
			case 1 : 
				maxIdx = Layer1Objects.Length;
				break;
			case 2 : 
				maxIdx = Layer2Objects.Length;
				break;
			case 3 : 
				maxIdx = Layer3Objects.Length;
				break;
			case 4 : 
				maxIdx = Layer4Objects.Length;
				break;
		}
		
		// Up to six draws try to avoid repeating the previous index, and after that a repeat is
		// accepted; a one-entry list always repeats.
		do 
		{
			m_CurrentIdx = Random.Range(0, maxIdx);
			if (++tryout > 5)
				break; // starts to get weird... 
				
		} while (m_CurrentIdx == lastIdx);
				

		foreach (MeshRenderer r in m_ChildRenderers)
		{
			r.enabled = false;
		}

		switch (Layer)
		{
			case 1 : 
				currentProp = Layer1Objects[m_CurrentIdx];
				break;
			case 2 : 
				currentProp = Layer2Objects[m_CurrentIdx];
				break;
			case 3 : 
				currentProp = Layer3Objects[m_CurrentIdx];
				break;
			case 4 : 
				currentProp = Layer4Objects[m_CurrentIdx];
				break;
		}
		// Layer entries are indices into ChildGOs, so each must be below ChildGOs.Length; only
		// that child's renderer stays enabled.
		m_ChildRenderers[currentProp].enabled = true;

	}
}

/*
 * Each frame, stretches two arm objects between pairs of end points. Each arm is placed at the
 * midpoint of its from and to objects, aimed at from, and scaled along its own Y axis.
 */
using UnityEngine;
public class ArmsController : MonoBehaviour
{

	private Vector3 dist;

	private float len;

	public GameObject[] arm=new GameObject[2];

	public GameObject[] from=new GameObject[2];

	public GameObject[] to=new GameObject[2];

	// Use this for initialization
	void Start ()
	{

	}
	
	// Update is called once per frame
	void Update ()
	{
		dist=from[0].transform.position-to[0].transform.position;
		len=dist.magnitude/2;

		arm[0].transform.position=from[0].transform.position+(to[0].transform.position-from[0].transform.position)*0.5f;

		// LookAt points local Z at from, and the 90-degree turn about local X swings local Y onto
		// that line, so the Y scale below stretches the arm along the segment.
		arm[0].transform.LookAt(from[0].transform);
		arm[0].transform.Rotate(90.0f,0.0f,0.0f,Space.Self);



		// Y scale is half the distance, e.g. ends 4 units apart give 2.
		arm[0].transform.localScale=new Vector3(0.08f,len,0.08f);




		dist=from[1].transform.position-to[1].transform.position;
		len=dist.magnitude/2;
		
		arm[1].transform.position=from[1].transform.position+(to[1].transform.position-from[1].transform.position)*0.5f;
		
		arm[1].transform.LookAt(from[1].transform);
		arm[1].transform.Rotate(90.0f,0.0f,0.0f,Space.Self);
		
		arm[1].transform.localScale=new Vector3(0.08f,len,0.08f);
	}
}

/*
 * Builds and scrolls an endless ground strip of length quads. Each quad has four vertices at
 * ±(width+2) in x and spans depth*2 in z. Awake fills vertices and random floor-tile UVs and has
 * RoadCreator.MakeStrip build the mesh. Each physics step moves the strip back by the player's
 * movement. On RoadCreator's RoadNewPosX event, once the strip has slid one quad back, it steps
 * forward one quad, shifts vertex x/y and UVs down one slot and appends a new far edge centred on
 * the given x. The event also updates the static targetTagPosition and targetTagRotation.
 */
using UnityEngine;

public class OffroadCreator : MonoBehaviour
{
	public GameObject RoadCreatorGO;
	
	private MeshFilter roadFilter;
	private Mesh roadMesh;
	public int length = 9;
	public int width = 4;
	public int depth = 8;
	private Vector3[] normals;
	private Vector3[] vertices;
	private Vector2[] uv;
	private Color[] colors;
	private int[] triangles;
	public static MeshCollider meshCollider;
	public static Vector3 targetTagPosition;
	public static Quaternion targetTagRotation;
	public Material mat;
	public static Quaternion rot;

	private RoadCreator m_RoadCreator;
	
	/// <summary>
	/// Returns the midpoint of the last quad's far-edge vertices, which are 34 and 35 for length 9,
	/// offset by this object's x and z but not its y.
	/// </summary>
	public Vector3 GetLastPosition() 
	{
		Vector3 basePosition = new Vector3(transform.position.x, 0, transform.position.z);
		return basePosition + (vertices[length * 4 - 1] 
		                       + vertices[length * 4 - 2])/2;
	}
	
	void Awake()
	{
		m_RoadCreator = (RoadCreator) RoadCreatorGO.GetComponent(typeof(RoadCreator));
		m_RoadCreator.RoadNewPosX += OnNewX;
		
		vertices = new Vector3[length * 4];
		uv = new Vector2[length * 4];
		for(int i = 0; i < length; ++i)
		{
			// With width 4 and depth 8, quad i spans x ±6 and z from (i-1)*16 to i*16, so quad 0
			// starts 16 units behind the origin.
			vertices[i * 4 +0] = new Vector3(width + 2, 0, (i - 1) * depth * 2);
			vertices[i * 4 +1] = new Vector3(-(width + 2), 0, (i - 1) * depth * 2);
			vertices[i * 4 +2] = new Vector3(width + 2, 0, i * depth * 2);
			vertices[i * 4 +3] = new Vector3(-(width + 2), 0, i * depth * 2);
			SetFloorTile(Random.RandomRange(0, 16), i);
		}
		
		roadMesh = RoadCreator.MakeStrip(vertices, uv, length);
		roadFilter = (MeshFilter) GetComponent(typeof(MeshFilter));
		roadFilter.mesh = roadMesh;
	}
	
	private void SetFloorTile(int tile, int patch)
	{
		
		// tile/4 is integer division, so the 16 tile values pick one of four texture rows, each
		// 0.25 high, inset by 3/512 at both ends. For example, tile 9 gives row 2, ty ≈ 0.506. u
		// always spans 0 to 1.
		float ty = ((tile / 4) * (0.25f) + 3.0f/512); 
		
		uv[patch * 4 + 0].x = 1.0f;
		uv[patch * 4 + 0].y = 1.0f - ty;
		uv[patch * 4 + 1].x = 0.0f;
		uv[patch * 4 + 1].y = 1.0f - ty;
		uv[patch * 4 + 2].x = 1.0f;
		uv[patch * 4 + 2].y = 1.0f - (ty + 0.25f - 3.0f/256);
		uv[patch * 4 + 3].x = 0.0f;
		uv[patch * 4 + 3].y = 1.0f - (ty + 0.25f - 3.0f/256);
	}
	
	void FixedUpdate() 
 	{			
 		gameObject.transform.Translate(-PlayerStateMaster.movement * TimeManager.GetDeltaTime());
	}
	
	private float angle = 0.0f;
	private float angle2 = 0.0f;
	
	void OnNewX(object sender, float x, float hw)
	{
		Vector3 pos = gameObject.transform.position;
		// Stepping forward by depth*2 cancels one quad of scrolling, and the slot shift below
		// keeps the geometry at the same world z.
		if(pos.z < -depth * 2)
		{
			gameObject.transform.Translate(0, 0, depth * 2);	
			
			float ex = x;
			float hx = 0;
			
			angle += 0.17f;
			angle2 += 0.37f;
		
			// Only x and y move down a slot; the z of each slot stays fixed, so quad spacing never
			// changes.
			for(int i = 0; i < length - 1; ++i)
			{
				// vertices
				vertices[i * 4 +0].y = vertices[(i+1) * 4 +0].y;
				vertices[i * 4 +1].y = vertices[(i+1) * 4 +1].y;
				vertices[i * 4 +2].y = vertices[(i+1) * 4 +2].y;
				vertices[i * 4 +3].y = vertices[(i+1) * 4 +3].y;
				
				vertices[i * 4 +0].x = vertices[(i+1) * 4 +0].x;
				vertices[i * 4 +1].x = vertices[(i+1) * 4 +1].x;
				vertices[i * 4 +2].x = vertices[(i+1) * 4 +2].x;
				vertices[i * 4 +3].x = vertices[(i+1) * 4 +3].x;
				
				// uv
				uv[i * 4 +0] = uv[(i+1) * 4 +0];
				uv[i * 4 +1] = uv[(i+1) * 4 +1];
				uv[i * 4 +2] = uv[(i+1) * 4 +2];
				uv[i * 4 +3] = uv[(i+1) * 4 +3];

			}
			
			// The new last quad's near edge copies the old far edge, and its far edge is centred
			// on x with half-width width+2, at height 0 since hx is 0.
			vertices[(length-1) * 4 +0].y = vertices[(length-1) * 4 +2].y;
			vertices[(length-1) * 4 +1].y = vertices[(length-1) * 4 +3].y;
			vertices[(length-1) * 4 +2].y = hx;
			vertices[(length-1) * 4 +3].y = hx;
			
			vertices[(length-1) * 4 +0].x = vertices[(length-1) * 4 +2].x;
			vertices[(length-1) * 4 +1].x = vertices[(length-1) * 4 +3].x;
			vertices[(length-1) * 4 +2].x = ex + (width + hx/2 + 2);
			vertices[(length-1) * 4 +3].x = ex - (width + hx/2 + 2);
			
			SetFloorTile(Random.RandomRange(0, 16), length - 1);
			
			roadMesh.vertices = vertices;
			roadMesh.uv = uv;
			roadMesh.RecalculateBounds();

			roadFilter.mesh = roadMesh;
			// meshCollider is static and assigned outside this class; it is updated only when set.
			if (meshCollider != null)
				meshCollider.sharedMesh = roadMesh;
		}
		
		// dist is the fraction of a quad scrolled since the last recycle, e.g. z -8 with depth 8
		// gives 0.5. The target sits that far between the far-edge midpoints of quads 2 and 3 and
		// faces along that segment.
		float dist = -gameObject.transform.position.z/(depth*2);
		Vector3 near = (vertices[10] + vertices[11])/2;
		Vector3 far = (vertices[14] + vertices[15])/2;
		
		targetTagPosition = transform.position + Vector3.Lerp(near, far, dist);
		targetTagRotation = Quaternion.LookRotation(far - near);
	}
}

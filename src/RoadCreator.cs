/*
 * Builds a road mesh of segments and scrolls it toward the player, reshaping it as it goes. Awake
 * lays out straight segments and gives the mesh to the filter and the static collider. Each
 * FixedUpdate moves the road back by the bird's movement; once it passes one segment length it
 * jumps forward by that length, shifts every segment's x one slot nearer, and adds a new bend at
 * the far end from two sine waves. It then reports the road's edges at the bird's distance and the
 * far end's centre to listeners.
 */
using UnityEngine;

public class RoadCreator : MonoBehaviour
{
	public enum ChildTypes
	{
		NONE = 0
	}
	
	public enum ChildSide
	{
		NONE = 0
	}
	
	public event RoadEventHandler SegmentChangeEvent;
	public event RoadEventLimitsChangedHandler LimitsChangedEvent;
	public event RoadEventPosXHandler RoadNewPosX;
	
	private MeshFilter roadFilter;
	private Mesh roadMesh;
	public int length = 30;
	public int width = 4;
	public int depth = 2;
	public float curve = 2.0f;
	private Vector3[] vertices;
	private Vector2[] uv;
	public static MeshCollider meshCollider;
	
	private float angle = 0.0f;
	private float angle2 = 0.0f;
	
	public Vector3 GetLastPosition()
	{
		Vector3 basePosition = new Vector3(transform.position.x, 0, transform.position.z);
		// The far end's centre is the average of the last two vertices, the far edge.
		return basePosition + (vertices[length * 4 - 1]
		                       + vertices[length * 4 - 2])/2;
	}
	
	// A mesh of length segments of 4 vertices, two triangles each (the road and the offroad strips).
	public static Mesh MakeStrip(Vector3[] vertices, Vector2[] uv, int length)
	{
		int[] triangles = new int[length * 6];
		for(int i = 0; i < length; ++i)
		{
			// Each segment's vertices run near right, near left, far right, far left (0..3), and
			// each quad gets triangles 1-3-2 and 1-2-0.
			triangles[i * 6 +0] = i * 4 +1;
			triangles[i * 6 +1] = i * 4 +3;
			triangles[i * 6 +2] = i * 4 +2;
			triangles[i * 6 +3] = i * 4 +1;
			triangles[i * 6 +4] = i * 4 +2;
			triangles[i * 6 +5] = i * 4 +0;
		}
		Mesh mesh = new Mesh();
		mesh.vertices = vertices;
		mesh.uv = uv;
		mesh.triangles = triangles;
		mesh.RecalculateBounds();
		return mesh;
	}
	
	void Awake()
	{
		vertices = new Vector3[length * 4];
		uv = new Vector2[length * 4];
		for(int i = 0; i < length; ++i)
		{
			vertices[i * 4 +0] = new Vector3(width, 0, (i - 1) * depth * 2);
			vertices[i * 4 +1] = new Vector3(-width, 0, (i - 1) * depth * 2);
			vertices[i * 4 +2] = new Vector3(width, 0, i * depth * 2);
			vertices[i * 4 +3] = new Vector3(-width, 0, i * depth * 2);
			
			uv[i * 4 +0] = new Vector2(1, 0);
			uv[i * 4 +1] = new Vector2(0, 0);
			uv[i * 4 +2] = new Vector2(1, 1);
			uv[i * 4 +3] = new Vector2(0, 1);
		}
		
		roadMesh = MakeStrip(vertices, uv, length);
		
		roadFilter = (MeshFilter) GetComponent(typeof(MeshFilter));
		roadFilter.mesh = roadMesh;
		meshCollider = (MeshCollider) GetComponent(typeof(MeshCollider));
		meshCollider.sharedMesh = roadMesh;
	}
	
	void FixedUpdate()
	{
		gameObject.transform.Translate(-PlayerStateMaster.movement * TimeManager.GetDeltaTime());
		
		if(gameObject.transform.position.z < -depth * 2)
		{
			gameObject.transform.Translate(0, 0, depth * 2);
			
			angle += 0.17f;
			angle2 += 0.37f;
			// ex = (sin angle + sin angle2 / 2) * curve, so |ex| stays within 1.5*curve; with
			// curve 1.5 the far end bends up to 2.25 to either side.
			float ex = (Mathf.Sin(angle) + Mathf.Sin(angle2) / 2) * curve;
			
			for(int i = 0; i < length - 1; ++i)
			{
				vertices[i * 4 +0].x = vertices[(i+1) * 4 +0].x;
				vertices[i * 4 +1].x = vertices[(i+1) * 4 +1].x;
				vertices[i * 4 +2].x = vertices[(i+1) * 4 +2].x;
				vertices[i * 4 +3].x = vertices[(i+1) * 4 +3].x;
			}
			
			// The new last segment's near edge copies its old far edge, so it stays joined to the
			// segment before it.
			vertices[(length-1) * 4 +0].x = vertices[(length-1) * 4 +2].x;
			vertices[(length-1) * 4 +1].x = vertices[(length-1) * 4 +3].x;
			vertices[(length-1) * 4 +2].x = ex + width;
			vertices[(length-1) * 4 +3].x = ex - width;
			
			roadMesh.vertices = vertices;
			roadMesh.RecalculateBounds();
			
			roadFilter.mesh = roadMesh;
			meshCollider.sharedMesh = roadMesh;
			
			if (SegmentChangeEvent != null)
				SegmentChangeEvent(this, width, ChildTypes.NONE, ChildSide.NONE);
		}
		
		float z = -gameObject.transform.position.z;
		if (PlayerStateMaster.instance != null)
			z += PlayerStateMaster.instance.transform.position.z;
		// s is the segment under z and t the fraction along it; e.g. depth 1, z 3: s =
		// floor(1.5)+1 = 2 and t = 1.5+1-2 = 0.5, both clamped to the mesh.
		int s = (int) Mathf.Clamp(Mathf.Floor(z / (depth * 2)) + 1, 0, length - 1);
		float t = Mathf.Clamp01(z / (depth * 2) + 1 - s);
		float x = gameObject.transform.position.x;
		
		if (LimitsChangedEvent != null)
			LimitsChangedEvent(this, x + Mathf.Lerp(vertices[s * 4 +1].x, vertices[s * 4 +3].x, t),
			                   x + Mathf.Lerp(vertices[s * 4 +0].x, vertices[s * 4 +2].x, t));
		
		if (RoadNewPosX != null)
			RoadNewPosX(this, (vertices[length * 4 - 1].x + vertices[length * 4 - 2].x) / 2, width);
	}
}

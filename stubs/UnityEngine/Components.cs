// Stand-in for the game engine (not the engine itself): colliders (a box, and a mesh that rays hit),
// meshes, renderers, materials, the camera, textures and resources. Nothing is rendered; every
// value set is kept.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public Vector3 size = Vector3.one;

		// Boxes of size around the objects' positions.
		internal bool Overlaps(Collider other)
		{
			Vector3 a = transform.position, b = other.transform.position;
			for (int i = 0; i < 3; i++)
				if (Mathf.Abs(a[i] - b[i]) * 2 > size[i] + other.size[i]) return false;
			return true;
		}
	}

	public class BoxCollider : Collider { }

	public class MeshCollider : Collider
	{
		public Mesh sharedMesh;

		// Hits the triangles of sharedMesh in world space.
		public bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
		{
			hitInfo = new RaycastHit();
			if (sharedMesh == null || !enabled || !gameObject.active) return false;
			Vector3[] v = sharedMesh.vertices;
			int[] t = sharedMesh.triangles;
			Matrix4x4 m = transform.localToWorldMatrix;
			float best = distance;
			bool hit = false;
			for (int i = 0; i + 2 < t.Length; i += 3)
			{
				float d;
				if (Intersect(ray, m.MultiplyPoint3x4(v[t[i]]), m.MultiplyPoint3x4(v[t[i + 1]]), m.MultiplyPoint3x4(v[t[i + 2]]), out d) && d <= best)
				{
					best = d;
					hit = true;
				}
			}
			if (hit)
			{
				hitInfo.collider = this;
				hitInfo.distance = best;
				hitInfo.point = ray.GetPoint(best);
			}
			return hit;
		}

		static bool Intersect(Ray ray, Vector3 a, Vector3 b, Vector3 c, out float d)
		{
			d = 0;
			Vector3 e1 = b - a, e2 = c - a;
			Vector3 p = Vector3.Cross(ray.direction, e2);
			float det = Vector3.Dot(e1, p);
			if (Mathf.Abs(det) < 1e-7f) return false;
			Vector3 s = ray.origin - a;
			float u = Vector3.Dot(s, p) / det;
			if (u < 0 || u > 1) return false;
			Vector3 q = Vector3.Cross(s, e1);
			float w = Vector3.Dot(ray.direction, q) / det;
			if (w < 0 || u + w > 1) return false;
			d = Vector3.Dot(e2, q) / det;
			return d >= 0;
		}
	}

	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
		public Vector2[] uv = new Vector2[0];
		public int[] triangles = new int[0];
		/// <summary>
		/// Empty in this stub; Unity recomputes the mesh's bounds from its vertices.
		/// </summary>
		public void RecalculateBounds() { }
	}

	public class MeshFilter : Component
	{
		public Mesh mesh;
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Vector2 mainTextureOffset = Vector2.zero;

		public Material() { }
		public Material(Material source)
		{
			name = source.name;
			color = source.color;
			mainTextureOffset = source.mainTextureOffset;
		}

		// The shader's main colour and texture.
		public void SetColor(string propertyName, Color c)
		{
			// Names other than _Color here, and other than _MainTex in SetTextureOffset, are
			// ignored in this stub; Unity sets whichever named shader property is given.
			if (propertyName == "_Color") color = c;
		}
		public void SetTextureOffset(string propertyName, Vector2 offset)
		{
			if (propertyName == "_MainTex") mainTextureOffset = offset;
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material sharedMaterial;
		[NonSerialized]
		bool m_OwnMaterial;

		// As the engine does, the first use of .material gives this renderer its own copy.
		public Material material
		{
			get
			{
				if (!m_OwnMaterial)
				{
					sharedMaterial = sharedMaterial == null ? new Material() : new Material(sharedMaterial);
					m_OwnMaterial = true;
				}
				return sharedMaterial;
			}
			set
			{
				sharedMaterial = value;
				m_OwnMaterial = true;
			}
		}
	}

	public class MeshRenderer : Renderer { }
	public class ParticleRenderer : Renderer { }

	public class Camera : Behaviour
	{
		public float fieldOfView = 60;

		public static Camera main
		{
			get
			{
				foreach (GameObject go in Scene.objects)
					if (go.active && !go.destroyed && go.tag == "MainCamera")
					{
						Camera c = go.GetComponent(typeof(Camera)) as Camera;
						if (c != null && c.enabled) return c;
					}
				return null;
			}
		}
	}

	public class Texture : Object
	{
		public int width, height;
	}

	public enum TextureFormat { Alpha8 = 1, ARGB32 = 5, RGB24 = 3, RGBA32 = 4 }

	public class Texture2D : Texture
	{
		Color[] m_Pixels;

		/// <summary>
		/// format and mipmap are ignored here; Unity allocates the texture in that format, with
		/// mipmaps when mipmap is true.
		/// </summary>
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }
		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
			m_Pixels = new Color[width * height];
		}

		public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
		{
			Color[] block = new Color[blockWidth * blockHeight];
			for (int j = 0; j < blockHeight; j++)
				for (int i = 0; i < blockWidth; i++)
					block[j * blockWidth + i] = m_Pixels[(y + j) * width + x + i];
			return block;
		}
		public void SetPixels(Color[] colors) { SetPixels(0, 0, width, height, colors); }
		/// <summary>
		/// miplevel is ignored here, so every call writes the full-size pixels; Unity writes the
		/// given mip level.
		/// </summary>
		public void SetPixels(int x, int y, int blockWidth, int blockHeight, Color[] colors, int miplevel) { SetPixels(x, y, blockWidth, blockHeight, colors); }
		public void SetPixels(int x, int y, int blockWidth, int blockHeight, Color[] colors)
		{
			for (int j = 0; j < blockHeight; j++)
				for (int i = 0; i < blockWidth; i++)
					m_Pixels[(y + j) * width + x + i] = colors[j * blockWidth + i];
		}
		/// <summary>
		/// Empty here; Unity uploads the pixels to the GPU, rebuilding mipmaps when asked.
		/// </summary>
		public void Apply(bool updateMipmaps) { }
	}

	public static class Resources
	{
		internal static Dictionary<string, Object> table = new Dictionary<string, Object>();

		public static Object Load(string path) { return table.TryGetValue(path, out Object o) ? o : null; }

		public static Object[] LoadAll(string path, Type systemTypeInstance)
		{
			List<string> keys = new List<string>(table.Keys);
			keys.Sort(string.CompareOrdinal);
			List<Object> found = new List<Object>();
			foreach (string key in keys)
				if (key.StartsWith(path.TrimEnd('/') + "/") && systemTypeInstance.IsInstanceOfType(table[key])) found.Add(table[key]);
			return found.ToArray();
		}
	}
}

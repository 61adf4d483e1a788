// Stand-in for the Unity engine (UnityEngine): cameras, lights, renderers, materials, textures and meshes, holding their values.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public int cullingMask { get; set; } = -1;
		public float fieldOfView { get; set; } = 60;

		public static Camera main
		{
			get
			{
				foreach (Camera c in Host.All<Camera>())
					if (c.enabled && c.gameObject.tag == "MainCamera") return c;
				return null;
			}
		}
	}

	public class Light : Behaviour
	{
		public float intensity { get; set; } = 1;
	}

	public class Renderer : Component
	{
		public bool enabled { get; set; } = true;
		public bool castShadows { get; set; } = true;
		public Material[] materials { get; set; } = { new Material() };
		public Material material
		{
			// The stored first material is returned as it is, while Unity's material getter gives
			// this renderer its own copy on first access.
			get { return materials.Length > 0 ? materials[0] : null; }
			set
			{
				if (materials.Length == 0) materials = new Material[1];
				materials[0] = value;
			}
		}

		internal override void AfterClone() { materials = (Material[])materials.Clone(); }
	}

	public class MeshRenderer : Renderer
	{
	}

	public class SkinnedMeshRenderer : Renderer
	{
		public Mesh sharedMesh { get; set; }
		public Transform[] bones { get; set; } = new Transform[0];
	}

	public class LineRenderer : Renderer
	{
		Vector3[] positions = new Vector3[2];
		public bool useWorldSpace { get; set; } = true;
		public Color startColor { get; private set; } = Color.white;
		public Color endColor { get; private set; } = Color.white;

		public void SetVertexCount(int count) { System.Array.Resize(ref positions, Mathf.Max(0, count)); }

		public void SetPosition(int index, Vector3 position)
		{
			if (index >= positions.Length) System.Array.Resize(ref positions, index + 1);
			positions[index] = position;
		}

		public Vector3 GetPosition(int index) { return positions[index]; }

		public void SetColors(Color start, Color end)
		{
			startColor = start;
			endColor = end;
		}

		internal override void AfterClone()
		{
			base.AfterClone();
			positions = (Vector3[])positions.Clone();
		}
	}

	public class Shader : Object
	{
	}

	public class Material : Object
	{
		Dictionary<string, Color> colors = new Dictionary<string, Color>();
		Dictionary<string, float> floats = new Dictionary<string, float>();

		public Material() { }
		public Color color { get { return GetColor("_Color"); } }
		public void SetColor(string property, Color value) { colors[property] = value; }
		public Color GetColor(string property) { return colors.TryGetValue(property, out Color c) ? c : Color.white; }
		public void SetFloat(string property, float value) { floats[property] = value; }
		public float GetFloat(string property) { return floats.TryGetValue(property, out float f) ? f : 0; }
	}

	public class Texture : Object
	{
	}

	public class Texture2D : Texture
	{
		static Texture2D white;

		public static Texture2D whiteTexture { get { return white ?? (white = new Texture2D { name = "UnityWhite" }); } }
	}

	public struct BoneWeight
	{
		public float weight0;
		public int boneIndex0;
	}

	public class Mesh : Object
	{
		public Vector3[] vertices { get; set; } = new Vector3[0];
		public Vector3[] normals { get; set; } = new Vector3[0];
		public Vector2[] uv { get; set; } = new Vector2[0];
		public int[] triangles { get; set; } = new int[0];
		public BoneWeight[] boneWeights { get; set; } = new BoneWeight[0];
		public Matrix4x4[] bindposes { get; set; } = new Matrix4x4[0];

		// Each face adds cross(v1 - v0, v2 - v0) (its normal times twice its area) to its corners.
		public void RecalculateNormals()
		{
			Vector3[] n = new Vector3[vertices.Length];
			for (int i = 0; i + 2 < triangles.Length; i += 3)
			{
				int a = triangles[i], b = triangles[i + 1], c = triangles[i + 2];
				Vector3 face = Vector3.Cross(vertices[b] - vertices[a], vertices[c] - vertices[a]);
				n[a] += face;
				n[b] += face;
				n[c] += face;
			}
			for (int i = 0; i < n.Length; i++) n[i] = n[i].normalized;
			normals = n;
		}

		/// <summary>
		/// The body is empty, since the stub mesh has no bounds, while Unity recomputes the
		/// bounding volume from the vertices.
		/// </summary>
		public void RecalculateBounds() { }
	}

	public class MeshFilter : Component
	{
		public Mesh sharedMesh { get; set; }
		/// <summary>
		/// Returns the shared mesh itself and creates one only when none is set, while Unity's mesh
		/// getter duplicates the shared mesh for this filter.
		/// </summary>
		public Mesh mesh { get { return sharedMesh ?? (sharedMesh = new Mesh()); } }
	}

	public class TextMesh : Component
	{
		public string text { get; set; }
	}
}

/*
 * Merges several meshes into one skinned mesh at start. Each source MeshFilter becomes a bone with
 * an identity bind pose, and its vertices, kept in the source's local space, are weighted fully to
 * that bone, so the source's transform places and moves that part. Source renderers are hidden,
 * and this object gets a SkinnedMeshRenderer with one material.
 */
using UnityEngine;

public class MeshMerger : MonoBehaviour
{
	public MeshFilter[] meshFilters;
	public Material material;

	private void Start ()
	{
		// An empty array means every MeshFilter on this object and its children is used.
		if (meshFilters.Length == 0)
		{
			Component[] filters = GetComponentsInChildren(typeof(MeshFilter));
			meshFilters = new MeshFilter[filters.Length];
	 
			int i = 0;
			foreach (Component filter in filters)
				meshFilters[i++] = (MeshFilter)filter;
		}
		// The first pass only totals sizes, so each combined array is allocated once.
		int vertices = 0;
		int normals = 0;
		int triangles = 0;
		int uvs = 0;
		
		foreach (MeshFilter meshFilter in meshFilters)
		{
			vertices += meshFilter.mesh.vertices.Length;
			normals += meshFilter.mesh.normals.Length;
			triangles += meshFilter.mesh.triangles.Length;
			uvs += meshFilter.mesh.uv.Length;
			
			// With no material assigned, the first source's renderer material is used.
			if (material == null) material = meshFilter.gameObject.renderer.material;
		}
		
		Vector3[] newVertices = new Vector3[vertices];
		Vector3[] newNormals = new Vector3[normals];
		Transform[] bones = new Transform[meshFilters.Length];
		Matrix4x4[] bindPoses = new Matrix4x4[meshFilters.Length];
		BoneWeight[] weights = new BoneWeight[vertices];
		int[] newTriangles = new int[triangles];
		Vector2[] newUvs = new Vector2[uvs];
		
		int vertex = 0;
		int normal = 0;
		int tri = 0;
		int uv = 0;
		int index = 0;
		
		foreach (MeshFilter meshFilter in meshFilters)
		{
			// Indices are shifted by the count of vertices copied so far, so this loop must run
			// before the vertex loop; e.g. after a 4-vertex mesh, index 0 becomes 4.
			foreach (int t in meshFilter.mesh.triangles)
				newTriangles[tri++] = t + vertex;
			
			bones[index] = meshFilter.transform;
			bindPoses[index] = Matrix4x4.identity;
			
			foreach (Vector3 v in meshFilter.mesh.vertices)
			{
				weights[vertex].weight0 = 1.0f;
				weights[vertex].boneIndex0 = index;
				
				newVertices[vertex++] = v;
			}
			
			foreach (Vector3 n in meshFilter.mesh.normals)
				newNormals[normal++] = n;
			
			foreach (Vector2 u in meshFilter.mesh.uv)
				newUvs[uv++] = u;
			
			index++;
			
			MeshRenderer ren = meshFilter.gameObject.GetComponent(typeof(MeshRenderer)) as MeshRenderer;
			// Sources are hidden rather than destroyed because their transforms act as the bones.
			if (ren) ren.enabled = false;
		}
		
		Mesh mesh = new Mesh();
		mesh.name = gameObject.name;
		mesh.vertices = newVertices;
		mesh.normals = newNormals;
		mesh.boneWeights = weights;
		mesh.uv = newUvs;
		mesh.triangles = newTriangles;
		mesh.bindposes = bindPoses;
		
		// This object's own MeshRenderer would conflict with the skinned one, so it goes first.
		MeshRenderer own = gameObject.GetComponent(typeof(MeshRenderer)) as MeshRenderer;
		if (own) DestroyImmediate(own);
		
		SkinnedMeshRenderer ren2 = gameObject.AddComponent(typeof(SkinnedMeshRenderer)) as SkinnedMeshRenderer;
		ren2.sharedMesh = mesh;
		ren2.bones = bones;
		renderer.material = material;
	}
}

/*
 * Creates a new GameObject with a MeshFilter, a MeshRenderer and a single-triangle mesh whose
 * corners sit at 1 on each axis, with UVs, computed normals and bounds; no material is set.
 */
using UnityEngine;

public class ProceduralUtilities {
	public static GameObject CreateTriangle()
	{
		GameObject go = new GameObject();
		MeshFilter mf = (MeshFilter)go.AddComponent( typeof( MeshFilter) );
		go.AddComponent( typeof( MeshRenderer) );
		Mesh mesh = new Mesh();
		mesh.name = go.name;
		Vector3[] vs = new Vector3[3];
		Vector2[] uvs = new Vector2[3];
		int[] tris = {0,1,2} ;
		vs[0] = new Vector3( 1, 0, 0 );
		vs[1] = new Vector3( 0, 1, 0 );
		vs[2] = new Vector3( 0, 0, 1 );
		uvs[0] = new Vector2( 0, 0 );
		uvs[1] = new Vector2( 0, 1 );
		uvs[2] = new Vector2( 1, 1 );
		mesh.vertices = vs;
		mesh.uv = uvs;
		mesh.triangles = tris;
		mesh.RecalculateNormals();
		mf.sharedMesh = mesh;
		mesh.RecalculateBounds();
		return go;
	}
}

/*
 * Fill outputs new edge, triangle and triangle-edge index arrays.
 */
using UnityEngine;
public interface ITriangulator
{
	void Fill(out int[] newEdges, out int[] newTriangles, out int[] newTriangleEdges);
}

/*
 * A hull exposes its mesh and emptiness, and splits along a local-space plane into two hulls.
 */
using UnityEngine;
public interface IHull
{

	Mesh GetMesh();
	void Split(Vector3 localPointOnPlane, Vector3 localPlaneNormal, bool fillCut, UvMapper uvMapper, ColorMapper colorMapper, out IHull resultA, out IHull resultB);
	bool IsEmpty { get; }

}

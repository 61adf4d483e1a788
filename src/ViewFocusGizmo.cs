/*
 * Marks this object in the editor by drawing the Eye.png gizmo icon.
 */
using UnityEngine;

public class ViewFocusGizmo : MonoBehaviour 
{
	void OnDrawGizmos()
	{ 
		Gizmos.DrawIcon( transform.position, "Eye.png", true);
    }
}

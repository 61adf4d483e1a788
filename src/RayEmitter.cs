/*
 * Emits a ray along the object's forward axis every frame, sends OnRayStopSent on this object when
 * disabled, and draws an editor gizmo.
 */
using UnityEngine;

public class RayEmitter : MonoBehaviour
{
	public float range = 10.0f;
	public float intensity = 1.0f;

	void Update()
	{
		RayInfo.Emit(transform.position, transform.forward, range, range, intensity, transform);
	}

	void OnDisable()
	{
		SendMessage("OnRayStopSent", this, SendMessageOptions.DontRequireReceiver);
	}


	void OnDrawGizmos()
	{
		// The previous gizmo color is put back afterward.
		Color oldColor = Gizmos.color;
		Gizmos.color = Color.yellow;
		Gizmos.DrawRay(transform.position, transform.forward * 4.0f);
		Gizmos.DrawWireSphere(transform.position, 0.5f);
		Gizmos.color = oldColor;
	}
}

/*
 * Logs the emitter's name when a ray enters, stays on, or leaves this object.
 */
using UnityEngine;

public class RayLog : MonoBehaviour
{


	void OnRayEnter(RayInfo ray)
	{
		Debug.Log("Enter - " + ray.emitter.name);
	}

	void OnRay(RayInfo ray)
	{
		Debug.Log("Stay - " + ray.emitter.name);
	}

	void OnRayExit(RayInfo ray)
	{
		Debug.Log("Exit - " + ray.emitter.name);
	}
}

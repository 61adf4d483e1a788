/*
 * Turns OnRay messages into OnRayEnter and OnRayExit when reception starts or stops.
 */
using UnityEngine;

public class RayListener : MonoBehaviour
{
	bool _received;
	bool received;

	RayInfo _ray;

	void OnRay(RayInfo ray)
	{
		_ray = ray;
		received = true;
	}

	void LateUpdate()
	{
		if (_received != received)
		{
			SendMessage(received ? "OnRayEnter" : "OnRayExit", _ray, SendMessageOptions.DontRequireReceiver);
		}
		_received = received;
		// Reset so that a frame without OnRay counts as an exit.
		received = false;
	}
}

using UnityEngine;

/// <summary>
/// One emitted laser ray: where it starts and ends, and how much of its range is left at the end.
/// </summary>
public class RayInfo
{
	public Vector3 from;
	public Vector3 to;
	public Vector3 direction;
	public float initialRange;
	public float finalRange;
	public float maxRange;
	public float intensity;
	public Transform emitter;

	/// <summary>
	/// Casts the ray over its range. The object hit gets OnRay and the emitter OnRaySent, each with
	/// the record; a ray that hits nothing ends at its range with none of it left.
	/// </summary>
	public static RayInfo Emit(Vector3 from, Vector3 direction, float range, float maxRange, float intensity, Transform emitter)
	{
		RayInfo ray = new RayInfo();
		ray.from = from;
		ray.direction = direction.normalized;
		ray.initialRange = range;
		ray.maxRange = maxRange;
		ray.intensity = intensity;
		ray.emitter = emitter;

		RaycastHit hit;
		if (Physics.Raycast(from, ray.direction, out hit, range))
		{
			ray.to = hit.point;
			ray.finalRange = range - hit.distance;
			hit.collider.SendMessage("OnRay", ray, SendMessageOptions.DontRequireReceiver);
		}
		else
		{
			ray.to = from + ray.direction * range;
		}

		emitter.SendMessage("OnRaySent", ray, SendMessageOptions.DontRequireReceiver);
		return ray;
	}
}

/*
 * Shows a line for each OnRaySent ray, fading each end by the range left there, and hides the line
 * on OnRayStopSent.
 */
using UnityEngine;

[RequireComponent(typeof(LineRenderer))]
public class RayDraw : MonoBehaviour
{
	LineRenderer _renderer;

	public float Offset;

	void Start()
	{
		_renderer = GetComponent<LineRenderer>();
		_renderer.SetVertexCount(2);
		_renderer.useWorldSpace = true;
		_renderer.enabled = false;
	}

	void OnRaySent(RayInfo info)
	{
		_renderer.enabled = true;
		_renderer.useWorldSpace = true;
		
		// Offset pushes both ends of the line outward along the ray.
		_renderer.SetPosition(0, info.from - info.direction * Offset);
		_renderer.SetPosition(1, info.to + info.direction * Offset);

		Color startColor = Color.white;
		// For example, initialRange 5 of maxRange 10 at intensity 1 gives an alpha of 0.5.
		startColor.a = (info.initialRange / info.maxRange) * info.intensity;
		Color endColor = Color.white;
		endColor.a = (info.finalRange / info.maxRange) * info.intensity;

		_renderer.SetColors(startColor, endColor);
	}

	void OnRayStopSent(Component emitter)
	{
		_renderer.enabled = false;
	}
}

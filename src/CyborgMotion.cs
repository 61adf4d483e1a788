using UnityEngine;

/// <summary>
/// Feeds the agent's speed and heading to the cyborg's Walk-Run states through damped floats.
/// </summary>
public class CyborgMotion
{
	private Animator Actor;

	public CyborgMotion(Animator Actor)
	{
		this.Actor = Actor;
	}

	public void Still(float speed, float angle) { Locomotion(speed, angle); }
	public void LowAlertness(float speed, float angle) { Locomotion(speed, angle); }

	private void Locomotion(float speed, float angle)
	{
		Actor.SetFloat("Speed", speed, 0.1f, Time.deltaTime);
		Actor.SetFloat("Direction", angle, 0.1f, Time.deltaTime);
	}
}

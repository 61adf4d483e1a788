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

	// A still cyborg eases into its gait; a low-alert one follows its heading more sharply.
	public void Still(float speed, float angle) { Locomotion(speed, angle, 0.25f); }
	public void LowAlertness(float speed, float angle) { Locomotion(speed, angle, 0.1f); }

	private void Locomotion(float speed, float angle, float damping)
	{
		Actor.SetFloat("Speed", speed, damping, Time.deltaTime);
		Actor.SetFloat("Direction", angle, damping, Time.deltaTime);
	}
}

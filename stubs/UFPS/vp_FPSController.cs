// Replacement for UFPS (vp_FPSController, the first-person motor), written from its callers in this game.
using UnityEngine;

/// <summary>
/// Moves its CharacterController each frame. Preset values are metre-sized and this game's units are
/// centimetres, so thrust, jump speed and gravity are scaled by UnitsPerMetre. Per 60 Hz step a held
/// direction adds MotorAcceleration·100 units/s and the speed keeps (1 - MotorDamping) of itself:
/// the top speed is MotorAcceleration·100·(1 - MotorDamping)/MotorDamping units/s.
/// </summary>
[RequireComponent(typeof(CharacterController))]
public class vp_FPSController : MonoBehaviour
{
	public const float UnitsPerMetre = 100f;

	public float MotorAcceleration = 0.3f;
	public float MotorDamping = 0.17f;
	public float MotorJumpForce = 3.2f;
	public float PhysicsGravityModifier = 1f;

	CharacterController m_Controller;
	Vector3 m_Thrust;
	Vector3 m_Velocity;

	void Awake() { m_Controller = GetComponent<CharacterController>(); }

	public void Load(string path) { vp_ComponentPreset.LoadFromResources(this, path); }

	public void MoveForward() { m_Thrust += transform.forward; }
	public void MoveBack() { m_Thrust -= transform.forward; }
	public void MoveLeft() { m_Thrust -= transform.right; }
	public void MoveRight() { m_Thrust += transform.right; }

	public bool IsGrounded() { return m_Controller != null && m_Controller.isGrounded; }

	public void Jump()
	{
		if (IsGrounded()) m_Velocity.y = MotorJumpForce * UnitsPerMetre;
	}

	// Runs after the Updates that call Move*/Jump, so input moves the player in the same frame.
	void LateUpdate()
	{
		float dt = Time.deltaTime;
		if (dt <= 0f || m_Controller == null) { m_Thrust = Vector3.zero; return; }
		float steps = dt * 60f;

		Vector3 flat = new Vector3(m_Velocity.x + m_Thrust.x * MotorAcceleration * UnitsPerMetre * steps, 0f,
			m_Velocity.z + m_Thrust.z * MotorAcceleration * UnitsPerMetre * steps);
		flat *= (float)System.Math.Pow(Mathf.Clamp01(1f - MotorDamping), steps);
		m_Thrust = Vector3.zero;

		float up = m_Velocity.y;
		if (m_Controller.isGrounded && up < 0f) up = 0f;
		up += Physics.gravity.y * PhysicsGravityModifier * UnitsPerMetre * dt;

		m_Velocity = new Vector3(flat.x, up, flat.z);
		m_Controller.Move(m_Velocity * dt);
		if (m_Controller.isGrounded && m_Velocity.y < 0f) m_Velocity.y = 0f;
	}
}

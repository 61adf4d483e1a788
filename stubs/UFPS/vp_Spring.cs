// Replacement for UFPS (vp_Spring, a damped spring driving a transform), written from its callers in this game.
using UnityEngine;

public class vp_Spring
{
	public enum TransformType { Position, PositionAdditive, Rotation, RotationAdditive }

	public Vector3 State = Vector3.zero;
	public Vector3 RestState = Vector3.zero;
	public Vector3 Stiffness = new Vector3(0.5f, 0.5f, 0.5f);
	/// <summary>The share of the velocity kept per step.</summary>
	public Vector3 Damping = new Vector3(0.75f, 0.75f, 0.75f);
	public float MinVelocity = 0.0000001f;
	public Vector3 MinState = new Vector3(-10000f, -10000f, -10000f);

	readonly Transform m_Transform;
	readonly TransformType m_Type;
	Vector3 m_Velocity;

	public vp_Spring(Transform transform, TransformType type)
	{
		m_Transform = transform;
		m_Type = type;
	}

	public void AddForce(Vector3 force) { m_Velocity += force; }
	public void AddForce(float x, float y, float z) { AddForce(new Vector3(x, y, z)); }
	public void Stop() { m_Velocity = Vector3.zero; }

	/// <summary>One step: pull toward rest, damp, move, clamp, then apply to the transform.</summary>
	public void FixedUpdate()
	{
		m_Velocity += Vector3.Scale(RestState - State, Stiffness);
		m_Velocity = Vector3.Scale(m_Velocity, Damping);
		if (m_Velocity.sqrMagnitude < MinVelocity * MinVelocity) m_Velocity = Vector3.zero;
		State += m_Velocity;
		State = new Vector3(Mathf.Max(State.x, MinState.x), Mathf.Max(State.y, MinState.y), Mathf.Max(State.z, MinState.z));

		if (m_Transform == null) return;
		switch (m_Type)
		{
			case TransformType.Position: m_Transform.localPosition = State; break;
			case TransformType.PositionAdditive: m_Transform.localPosition += State; break;
			case TransformType.Rotation: m_Transform.localEulerAngles = State; break;
			case TransformType.RotationAdditive: m_Transform.localEulerAngles += State; break;
		}
	}
}

// Replacement for UFPS (vp_FPSWeapon and vp_FPSShooter, the weapon model and its shooter), written from their callers in this game.
using UnityEngine;

/// <summary>A weapon held by the camera: a position and a rotation spring around its starting pose.</summary>
public class vp_FPSWeapon : MonoBehaviour
{
	public GameObject WeaponCamera;
	public float PositionSpringStiffness = 0.01f;
	public float PositionSpringDamping = 0.25f;
	public float RotationSpringStiffness = 0.01f;
	public float RotationSpringDamping = 0.25f;
	/// <summary>Units down and degrees of pitch per unit of fall impact.</summary>
	public float PositionKneeling = 1f;
	public float RotationKneeling = 10f;

	vp_Spring m_Position;
	vp_Spring m_Rotation;

	void Awake()
	{
		m_Position = new vp_Spring(transform, vp_Spring.TransformType.Position);
		m_Position.RestState = m_Position.State = transform.localPosition;
		m_Rotation = new vp_Spring(transform, vp_Spring.TransformType.Rotation);
		m_Rotation.RestState = m_Rotation.State = transform.localEulerAngles;
		RefreshSettings();
	}

	void FixedUpdate()
	{
		m_Position.FixedUpdate();
		m_Rotation.FixedUpdate();
	}

	public void RefreshSettings()
	{
		if (m_Position == null) return;
		m_Position.Stiffness = Vector3.one * PositionSpringStiffness;
		m_Position.Damping = Vector3.one * (1f - PositionSpringDamping);
		m_Rotation.Stiffness = Vector3.one * RotationSpringStiffness;
		m_Rotation.Damping = Vector3.one * (1f - RotationSpringDamping);
	}

	public void ApplyFallImpact(float impact) { AddForce(new Vector3(0f, -impact * PositionKneeling, 0f), new Vector3(impact * RotationKneeling, 0f, 0f)); }

	public void AddForce(Vector3 position, Vector3 rotation)
	{
		if (m_Position == null) return;
		m_Position.AddForce(position);
		m_Rotation.AddForce(rotation);
	}

	/// <summary>Shows or hides the child named "Pivot" (a marker of the weapon's turning point), if any.</summary>
	public void SetPivotVisible(bool visible)
	{
		Transform pivot = transform.FindChild("Pivot");
		if (pivot != null) pivot.gameObject.SetActive(visible);
	}
}

public class vp_FPSShooter : MonoBehaviour
{
	public GameObject MuzzleFlash;
}

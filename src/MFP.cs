using UnityEngine;
using RootMotion.FinalIK;

/// <summary>
/// Fixed foot placement: plants each foot of a biped on the ground below it.
/// </summary>
public class MFP
{
	// How far above and below each foot the ground is looked for.
	private const float Reach = 100f;

	/// <summary>
	/// When enabled, each foot goal sits on the first surface of the mask under the foot, raised by
	/// the vertical and heel offsets, at full weight; otherwise, or over no ground, the goal is let go.
	/// </summary>
	public static void FootPlacement(BipedIK IK, bool Enabled, float Offset, float HeelOffset, LayerMask Mask)
	{
		Place(IK, AvatarIKGoal.LeftFoot, IK.references.leftFoot, Enabled, Offset + HeelOffset, Mask);
		Place(IK, AvatarIKGoal.RightFoot, IK.references.rightFoot, Enabled, Offset + HeelOffset, Mask);
	}

	private static void Place(BipedIK IK, AvatarIKGoal Goal, Transform Foot, bool Enabled, float Height, LayerMask Mask)
	{
		RaycastHit Ground;

		if (Enabled && Physics.Raycast(Foot.position + Vector3.up * Reach, Vector3.down, out Ground, Reach * 2f, Mask))
		{
			IK.SetIKPosition(Goal, Ground.point + Vector3.up * Height);
			IK.SetIKPositionWeight(Goal, 1f);
		}
		else
		{
			IK.SetIKPositionWeight(Goal, 0f);
		}
	}
}

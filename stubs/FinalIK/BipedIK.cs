// Replacement for RootMotion FinalIK (BipedIK, the biped IK solver), written from its callers in this game: it holds the goals set on it.
using UnityEngine;

namespace RootMotion.FinalIK
{
	public class BipedReferences
	{
		public Transform leftFoot, rightFoot;
	}

	public class BipedIK : MonoBehaviour
	{
		public BipedReferences references = new BipedReferences();

		Vector3[] m_Positions = new Vector3[2];
		float[] m_Weights = new float[2];

		public void SetIKPosition(AvatarIKGoal goal, Vector3 position) { m_Positions[(int)goal] = position; }
		public void SetIKPositionWeight(AvatarIKGoal goal, float weight) { m_Weights[(int)goal] = Mathf.Clamp01(weight); }
		public Vector3 GetIKPosition(AvatarIKGoal goal) { return m_Positions[(int)goal]; }
		public float GetIKPositionWeight(AvatarIKGoal goal) { return m_Weights[(int)goal]; }

		internal override void AfterClone()
		{
			references = new BipedReferences { leftFoot = references.leftFoot, rightFoot = references.rightFoot };
			m_Positions = (Vector3[])m_Positions.Clone();
			m_Weights = (float[])m_Weights.Clone();
		}
	}
}

using UnityEngine;

namespace RootMotion.FinalIK {
	/// <summary>
	/// Definitions of the full-body biped chains
	/// </summary>
	[System.Serializable]
	public enum FullBodyBipedChain
	{
		LeftArm,
		RightArm,
		LeftLeg,
		RightLeg
	}
	
	/// <summary>
	/// Definitions of the full-body biped effectors
	/// </summary>
	[System.Serializable]
	public enum FullBodyBipedEffector
	{
		/// <summary>
		/// Values follow declaration order from Body at 0; reordering alters serialized assets.
		/// </summary>
		Body,
		LeftShoulder,
		RightShoulder,
		LeftThigh,
		RightThigh,
		LeftHand,
		RightHand,
		LeftFoot,
		RightFoot
	}
}

using UnityEngine;

/// <summary>
/// Marks an object the hand can hold; HandOffset raises it above the hand.
/// </summary>
public class HighLight : MonoBehaviour
{
	public float HandOffset;
}

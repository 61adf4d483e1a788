/*
 * Parents colliders in the trigger to the platform and sends them OnPlatform; on exit it sends
 * OnLeavePlatform without unparenting.
 */
using UnityEngine;

public class MovingPlatform : MonoBehaviour {
		
	void OnTriggerStay (Collider Other) {
		if (Other.transform.parent != transform) {
			Other.transform.parent = transform;
			Other.SendMessage("OnPlatform", SendMessageOptions.DontRequireReceiver);}
	}
	
	void OnTriggerExit (Collider Other) {
		if (Other.transform.parent == transform) {
			Other.SendMessage("OnLeavePlatform", SendMessageOptions.DontRequireReceiver);}
	}
}

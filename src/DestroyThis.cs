/*
 * Kill destroys this object and then optionally sends Message to Messenger; destruction is
 * deferred, so the send still happens.
 */
using UnityEngine;

public class DestroyThis : MonoBehaviour {
	
	public bool SendMessageOnDestroy;
	public GameObject Messenger;
	public string Message;
	
	public void Kill() {
		Destroy(gameObject);
		if (SendMessageOnDestroy) {
			Messenger.SendMessage(Message, SendMessageOptions.RequireReceiver);}
	}
}

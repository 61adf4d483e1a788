/*
 * Sends OnSight up the hierarchy on each physics step that a Player-tagged collider is in this
 * trigger.
 */
using UnityEngine;

public class SecurityCameraFOV : MonoBehaviour {
	
	void OnTriggerEnter(Collider Collisor) { 
							
		if (Collisor.gameObject.tag != Tags.Player) return;						
		
		// Logs an error if nothing handles the message.
		SendMessageUpwards("OnSight", SendMessageOptions.RequireReceiver);	
		
	}
  
  	void OnTriggerStay(Collider Collisor) { 
							
		if (Collisor.gameObject.tag != Tags.Player) return;						
		
		SendMessageUpwards("OnSight", SendMessageOptions.RequireReceiver);	
		
	}  
}

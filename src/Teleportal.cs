/*
 * Teleports the player to Exit, 100 units below it. While the player stays inside, it starts its
 * sound and sends DeactivateNow; just after one second of playback it sends ActivateNow and moves
 * them. Leaving the trigger moves them at once.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class Teleportal : MonoBehaviour {
	
	public Transform Exit;
	
	void OnTriggerStay (Collider Contact) {
		if (Contact.gameObject.tag == Tags.Player) {
			if (!audio.isPlaying) {
				audio.Play();
				Contact.SendMessage("DeactivateNow");}
			else if (audio.time > 0.99f) {
				Contact.SendMessage("ActivateNow");
				Contact.transform.position = new Vector3(Exit.position.x, Exit.position.y - 100, Exit.position.z);}
		}
	}
	
	void OnTriggerExit (Collider Contact) {
		if (Contact.gameObject.tag == Tags.Player) {
			Contact.SendMessage("ActivateNow");
			Contact.transform.position = new Vector3(Exit.position.x, Exit.position.y - 100, Exit.position.z);}
	}
}

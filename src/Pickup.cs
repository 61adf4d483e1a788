/*
 * Hides itself when the player's glove ID already reaches this ID; otherwise, on player contact,
 * it sends AddGlove with ID and destroys itself.
 */
using UnityEngine;

public class Pickup : MonoBehaviour {
		
	// Glove ID
	public int ID;
	
	// Get player script access
	private FPP Player;

	// Current glove id
	private int Current;
	
	void Start () {
		Player = GameObject.Find("PLAYER").GetComponent<FPP>();
		Current = Player.CheckGloves();
		if (Current >= ID) {
			gameObject.SetActive(false);}
	}
	
	void OnTriggerEnter (Collider Other) {
		if (Other.tag != Tags.Player) return;
		Other.SendMessage("AddGlove", ID);
		Destroy(gameObject);
	}
	
	
}

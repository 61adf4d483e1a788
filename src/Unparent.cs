/*
 * Detaches from its parent 0.1 seconds after enabling and, if Lifetime is positive, destroys
 * itself after that many seconds.
 */
using UnityEngine;

public class Unparent : MonoBehaviour {
	
	public float Lifetime;
	
	void OnEnable () {
		Invoke("Detach", 0.1f);
		if (Lifetime > 0f) {
			Invoke ("Kill", Lifetime);}
	}
	
	void Detach () {
		transform.parent = null;}
	
	void Kill () {
		Destroy(gameObject);}
}

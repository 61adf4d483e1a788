/*
 * While enabled, reacts to PLAYER.IDie by enabling this object's AudioFadeOut, if it has one.
 */
using UnityEngine;

public class DeathListener : MonoBehaviour {
		
	void OnEnable() {
		PLAYER.IDie += Silence;}
	
	void OnDisable () {
		PLAYER.IDie -= Silence;}
	
	void Silence () {
		try { gameObject.GetComponent<AudioFadeOut>().enabled = true;} catch { return;}}
}

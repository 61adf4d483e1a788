/*
 * On PLAYER.IActivate, plays its clip once, dissolves and then destroys itself.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class Materialization : MonoBehaviour {

	public bool Do;
	public AudioClip Audio;
	private float Slice;
	private bool DidAudio;

	void Update () {
		if (Do) {
			Slice -= Time.deltaTime * 0.15f;
			// Slice falls from zero by 0.15 per second and sin(0.9) is about 0.78, so the power
			// drops from 0.65 below 0.2 after about 3.8 seconds.
			transform.renderer.material.SetFloat("_DissolvePower", .65f + Mathf.Sin(0.9f) * Slice);
			if (renderer.material.GetFloat("_DissolvePower") < 0.2f) {
				Destroy(gameObject);}
			if (!audio.isPlaying && !DidAudio) {
				DidAudio = true;
				audio.PlayOneShot(Audio);}
		}	
	}
	
	void OnEnable ()  {
		PLAYER.IActivate+= Dissolve;}
	
	void OnDisable ()  {
		PLAYER.IActivate-= Dissolve;}
	
	void Dissolve () {
		Do = true;}
}

/*
 * Plays a character's movement, hit and death sounds through one AudioSource. Walk and run swap in
 * a looping clip, stopping any other clip first; jump, hit and hurt play once and mostly wait for
 * silence; death layers two one-shots.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class ACT : MonoBehaviour {
	
	public AudioClip Step;
	public AudioClip Run;
	public AudioClip Jump;
	public AudioClip Hit;	
	public AudioClip Die;
	public AudioClip Death;
	
	void ActingStop () {
		if (audio.isPlaying) {
			if (audio.clip == Step || audio.clip == Run) {
				audio.Stop();}}
	}

	void ActingWalk () {
		
		if (audio.clip != Step) {
			audio.Stop();}
		
		if (!audio.isPlaying) {
			audio.clip = Step;
			audio.volume = .35f;
			audio.loop = true;
			audio.Play();}
		
	}
	
	void ActingRun () {
		
		if (audio.clip != Run) {
			audio.Stop();}
		
		if (!audio.isPlaying) {
			audio.clip = Run;
			audio.volume = .5f;
			audio.loop = true;
			audio.Play();}	
	}
	
	void ActingJump () {
		
		int Chance = Random.Range(0, 100);
		
		// Chance is 0 to 99, so a different clip is stopped only for 51 to 99; otherwise the jump
		// plays only if the source is already silent.
		if (audio.clip != Jump) { if (Chance > 50) { 
			audio.Stop();}}
		
		if (!audio.isPlaying) {
			audio.clip = Jump;
			audio.volume = .8f;
			audio.loop = false;
			audio.Play();}	
	}
	
	void ActingHit () {
		int Chance = Random.Range(0, 100);
		// A Chance under 10 gives roughly a one-in-ten hit sound, and only when nothing else is
		// playing.
		if (!audio.isPlaying) { if (Chance < 10) {
			audio.clip = Hit;
			audio.volume = .2f;
			audio.loop = false;
			audio.Play();}}
	}
	
	void ActingHurt () {
		Invoke("Hurt", .2f);
	}
	
	void Hurt() {
		if (!audio.isPlaying) {
			audio.clip = Hit;
			audio.volume = .9f;
			audio.loop = false;
			audio.Play();}}
	
	void Dead () {
		audio.volume = 1f;
		audio.loop = false;
		audio.PlayOneShot(Die);
		audio.PlayOneShot(Death);
	}
}

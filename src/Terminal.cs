using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class Terminal : MonoBehaviour {
	
	// Discussion based voice lines
	public AudioClip[] Acting;
	public GameObject[] Network;
	public GameObject[] Interface;
	
	// What message to send to the cores after the entire dialogue is said
	public GameObject[] Cores;
	public string Message;
	public bool DisableCoreOnMessage;
		
	// Get the dialogue ID
	private int ID;
	private bool Networking;
	
	/// <summary>
	/// Each call advances the dialogue at most one line, so it is meant to be called repeatedly.
	/// </summary>
	void Activate () {
		// Do not do anything until all network sounds are complete
		foreach (GameObject NetAudio in Network) {
			// Nothing happens while any network source is still playing.
			if(NetAudio.audio.isPlaying) return;}
		
		// Disable rest of sounds so the only audible commands are what the net is saying
		foreach (GameObject InAudio in Interface) { try { InAudio.audio.enabled = false;} catch { } }
		
		// ID only grows, so each clip in Acting plays once, in order.
		if (!audio.isPlaying && ID < Acting.Length) {
			audio.clip = Acting[ID];
			audio.Play();
			ID ++;}
			
		// Do not ask next question until player has finished talking
		foreach (GameObject NetAudio in Network) {
			// The finishing message waits until both the network and this terminal are silent.
			if(NetAudio.audio.isPlaying || audio.isPlaying) return;}
			
		// If list is done, do done part; ID steps past the end so the message goes out once
		if (ID == Acting.Length) {
			ID ++;
			foreach (GameObject Core in Cores) {
				try {Core.SendMessage(Message, SendMessageOptions.DontRequireReceiver); if (DisableCoreOnMessage) { Core.SetActive(false);}} catch {}
			}
		}
	}
}

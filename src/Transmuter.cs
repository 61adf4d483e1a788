/*
 * Seats up to three active objects into Slots in arrival order and activates MegaCube once all
 * three are in. Each object is parented at its slot's origin, retagged, frozen, made heavy and
 * given a constant spin, and its slot effect is shown; the first also starts this object's audio.
 * After the third, the creation clip plays and the player may then speak a line.
 */
using UnityEngine;

public class Transmuter : MonoBehaviour {
	
	public GameObject MegaCube;
	public GameObject Output;
	public AudioClip CubeCreation;
	public Transform[] Slots;
	public Transform[] Effects;
	private int Count;
	
	private Rigidbody LastBody;

	private Transform Player;
	
	void Awake () {
		Player = GameObject.Find("PLAYER").transform;
	}
	
	void OnTriggerStay (Collider Body) {
		
		// Only Objects-layer objects tagged Active are accepted; retagging them Untagged below keeps
		// each from being taken twice.
		if (Body.gameObject.layer == Layers.Objects && Body.tag == Tags.Active) {
			Transform PulseField = Body.transform.FindChild("Pulse Field");
			string Parent = string.Empty;
			
			try {Parent = Body.transform.parent.name;}
			catch {}
			
			// Objects carrying a Pulse Field child, or held under a parent named Hand, are left
			// alone.
			if (PulseField || Parent == "Hand") return;
			
			// Count selects the next slot, 0 to 2; once it reaches 3, further objects match no
			// branch and are not seated.
			if (Count == 0 && Body.transform.parent != Slots[0]) {
				Count ++;
				Body.transform.parent = Slots[0];
				Effects[0].gameObject.SetActive(true);
				try {Body.rigidbody.useGravity = false; Body.rigidbody.isKinematic = true;} catch {}
				Body.tag = Tags.Untagged;
				Body.transform.localPosition = Vector3.zero;
				try {
					LastBody = Body.rigidbody;
					// The Ignore Raycast layer and the large mass keep the seated cube from being pushed or picked
					// again.
					LastBody.gameObject.layer = Layers.IgnoreRayCast;
					LastBody.mass = 100000;
					// LastBody holds a single body, so Unfreeze acts on whichever body was stored
					// last when it runs.
					Invoke("Unfreeze", 0.5f);}
				catch {}
				ConstantForce Forces = Body.gameObject.AddComponent<ConstantForce>();
				// The torque is applied continuously, so the heavy seated object keeps spinning
				// once it is no longer kinematic.
				Forces.torque = new Vector3(250000, 1000000, 500000);
				audio.enabled = true;
				audio.Play();}
				
			else if (Count == 1 && Body.transform.parent != Slots[1]) {
				Count ++;
				Body.transform.parent = Slots[1];
				Effects[1].gameObject.SetActive(true);
				try {Body.rigidbody.useGravity = false; Body.rigidbody.isKinematic = true;} catch {}
				Body.tag = Tags.Untagged;
				Body.transform.localPosition = Vector3.zero;
				try {
					LastBody = Body.rigidbody;
					LastBody.gameObject.layer = Layers.IgnoreRayCast;
					LastBody.mass = 100000;
					Invoke("Unfreeze", 0.5f);}
				catch {}
				ConstantForce Forces = Body.gameObject.AddComponent<ConstantForce>();
				Forces.torque = new Vector3(250000, 1000000, 500000);}
			
			else if (Count == 2 && Body.transform.parent != Slots[2]) {
				Count ++;
				Body.transform.parent = Slots[2];
				Effects[2].gameObject.SetActive(true);
				try {Body.rigidbody.useGravity = false; Body.rigidbody.isKinematic = true;} catch {}
				Body.tag = Tags.Untagged;
				Body.transform.localPosition = Vector3.zero;
				try {
					LastBody = Body.rigidbody;
					LastBody.gameObject.layer = Layers.IgnoreRayCast;
					LastBody.mass = 100000;
					Invoke("Unfreeze", 0.5f);}
				catch {}
				ConstantForce Forces = Body.gameObject.AddComponent<ConstantForce>();
				Forces.torque = new Vector3(250000, 1000000, 500000);}
			
			// An active MegaCube serves as the done flag, so this runs once; PlayerTalk waits for
			// the creation clip's length plus 1.2 seconds.
			if (Count == 3 && !MegaCube.activeInHierarchy) {
				MegaCube.SetActive(true);
				audio.PlayOneShot(CubeCreation);
				Output.renderer.material = MegaCube.renderer.material;
				Invoke("PlayerTalk", CubeCreation.length + 1.2f);}
		}
	}
	
	void Unfreeze () {
		if (!LastBody) return;
		LastBody.isKinematic = false;
		LastBody = null;
	}
	
	void PlayerTalk () {
		int Chance = Random.Range(0, 100);
		// A Chance of 61 to 99, about 39 percent, makes the player speak; the shared Phrase array
		// is filled just before broadcasting.
		if (Chance > 60) {
			VOICE.Phrase[0] = "RA"; VOICE.Phrase[1] = 12; VOICE.Phrase[2] = false;
			Player.BroadcastMessage("Talk", VOICE.Phrase);}
	}
}

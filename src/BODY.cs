using UnityEngine;

public class BODY : MonoBehaviour {
	
	// Get information whether player needs to crouch (FPP.cs)
	private bool CeilingContact;
	
	/// <summary>
	/// Any other trigger overlapping in the same step overwrites the flag, so the result depends on
	/// which stay came last.
	/// </summary>
	void OnTriggerStay (Collider Other) {
		
		// The Level layer counts as a ceiling; the flag is reset when that contact ends.
		if (Other.gameObject.layer == Layers.Level) { CeilingContact = true;} else { CeilingContact = false;}
	}
	
	void OnTriggerExit (Collider Other) {
		
		if (Other.gameObject.layer == Layers.Level) { CeilingContact = false;}
	}
	
	public bool HasCeiling () {
		
		if (CeilingContact) {return (true);} else { return(false);}
	}	
}

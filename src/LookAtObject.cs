using UnityEngine;

public class LookAtObject : MonoBehaviour {

    public GameObject lookAtObject;
	
	// Use this for initialization
	void Start () {
	    
	}
	
	// Update is called once per frame
	void Update () {
	    // Turns the main camera, not this object, toward the target every frame.
	    Camera.main.transform.LookAt(lookAtObject.transform);
	}
}

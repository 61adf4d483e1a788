using UnityEngine;

public class WorldGravity : MonoBehaviour {

    public Vector3 worldGravity = new Vector3(0, 0, 0);

	// Use this for initialization
	void Start () {
        // Applied once at start; later edits to worldGravity have no effect.
        Physics.gravity = worldGravity;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

/*
 * Moves the object in its own X and Z directions each frame from the horizontal and vertical input
 * axes.
 */
using UnityEngine;

public class MoveVacuum : MonoBehaviour {

    public float movementSpeed;
	
	// Use this for initialization
	void Start () {
	    
	}
	
	// Update is called once per frame
	void Update () {
        // At full tilt, a movementSpeed of 5 moves the object 5 units per second.
        float translationX = movementSpeed * Input.GetAxis("Horizontal");
        float translationZ = movementSpeed * Input.GetAxis("Vertical");

        if (translationX != 0)
            transform.Translate(new Vector3(translationX * Time.deltaTime, 0, 0));

        if (translationZ != 0)
            transform.Translate(new Vector3(0, 0, translationZ * Time.deltaTime));
	}
}

/*
 * Disables this component as soon as it awakes.
 */
using UnityEngine;

public class DisableOnAwake : MonoBehaviour {
	
	void Awake () {
		enabled = false;}
}

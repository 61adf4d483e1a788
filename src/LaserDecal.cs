using UnityEngine;

public class LaserDecal : MonoBehaviour {

	void Update () {
		if (transform.parent == null) return;
		// A decal on a parent in layer 15 or 22 removes itself.
		if (transform.parent.gameObject.layer == 15 || transform.parent.gameObject.layer == 22)
		Destroy(gameObject);
	}
}

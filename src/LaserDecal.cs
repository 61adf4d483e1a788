using UnityEngine;

public class LaserDecal : MonoBehaviour {

	void Update () {
		if (transform.parent == null) return;
		// A decal on a parent in the Enemy or Debris layer removes itself.
		if (transform.parent.gameObject.layer == Layers.Enemy || transform.parent.gameObject.layer == Layers.Debris)
		Destroy(gameObject);
	}
}

using UnityEngine;

public class Shoot : MonoBehaviour {

    public GameObject bullet;
    public string inputControl = "Jump";
    public float bulletPower = 1000;
    public float bulletLife = 10;

    private bool fire;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // The press is read every frame and fired on the next physics step, so none is missed or
        // fired twice.
        if (Input.GetButtonDown(inputControl)) fire = true;
	}

    void FixedUpdate()
    {
        if (fire)
        {
            fire = false;
            GameObject bulletInstance = Instantiate(bullet, transform.position, transform.rotation) as GameObject;
            // Force goes to every rigidbody in the spawned copy, so multi-part bullets launch
            // together.
            Rigidbody[] rigidbodies = bulletInstance.GetComponentsInChildren<Rigidbody>();
            foreach (Rigidbody rigidbody in rigidbodies)
            {
                rigidbody.AddForce(transform.forward * bulletPower);

            }
            // Removed bulletLife seconds after spawning, whether it hit anything or not.
            DestroyObject(bulletInstance, bulletLife);
        }
    }
}

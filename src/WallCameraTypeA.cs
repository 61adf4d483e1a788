/*
 * Sweeps a wall camera's yaw until it sights the player, then tracks the player with a pulsing
 * light and audio. OnSight aims rays at three player heights; hitting the player sends Penalise,
 * and a hit at the second or third height starts tracking. The camera freezes on the player's IDie
 * event and explodes when its health runs out.
 */
using UnityEngine;

[RequireComponent (typeof (Light))]

public class WallCameraTypeA : MonoBehaviour {
	
	public Transform CHARACTER;
	public GameObject Explosion;
	private Light VFX;
	RaycastHit Hit;
	private bool Sighted = false;
	private float X; private float Y;
	public int PatrolSight = 180;
	public int PatrolSpeed = 20;	
	
	/// <summary>
	/// Layer masks, combined for the sight rays.
	/// </summary>
	private int Others = 1 << Layers.Default;
	private int Levels = 1 << Layers.Level;					
	private int Player = 1 << Layers.Player;					

	private int Objects = 1 << Layers.Objects;					
	private int Interactives = 1 << Layers.Interactive;					
	private int Synaptics = 1 << Layers.Synaptic;					
	
	protected int Health = 20;
		
		
	void OnEnable () 
	{ 					
		PLAYER.IDie += Freeze; 	
	}
    
	void OnDisable () 
	{ 			
		PLAYER.IDie -= Freeze;
	}
    
    
    void Freeze() 
	{ 
		// Disabling also runs OnDisable, so the camera unsubscribes from IDie and Update stops.
		enabled = false; 									
    }
    		
	void Awake () 
	{				
		CHARACTER = GameObject.Find ("PLAYER").transform;		
		VFX = GetComponent <Light> ();
		
		// Clamps the sweep half-angle; X keeps the starting pitch for every patrol rotation.
		if (PatrolSight > 360) PatrolSight = 360;
		X = transform.localRotation.eulerAngles.x;
    }
	
		
	void Update () 
	{
		if (Sighted) Look (); else Patrol (); 
      	
    }
	        
    
	void Look () 
	{			
		// Past 5000 units the player is lost, and patrol resumes on the next frame.
		if (Vector3.Distance (CHARACTER.position, transform.position) > 5000) 
		{ 
			Sighted = false;
			audio.Stop ();
			return;
		}
		else
		{					
			Vector3 TARGET = new Vector3 (CHARACTER.position.x, CHARACTER.position.y +180, CHARACTER.position.z);
			transform.LookAt (TARGET);
		
			if (!audio.isPlaying) audio.Play ();	
			// The light is first lit at zero, then pulses from 0 to 8 and back once a second.
			if (!VFX.enabled) { VFX.intensity = 0; VFX.enabled = true; }
			VFX.intensity = Mathf.PingPong (Time.time * 16, 8);
		}
	}
     
     
    void Patrol () 
	{ 
      	if (VFX.enabled) VFX.enabled = false;
        
        // For example, with PatrolSight 180, PingPong runs 0 to 360 and back; subtracting 180
        // gives a yaw from -180 to 180.
        Y = Mathf.PingPong (Time.time * PatrolSpeed, PatrolSight *2) - PatrolSight;
        
		// Using Time.deltaTime as the Slerp step eases toward that yaw instead of snapping.
		transform.localRotation = Quaternion.Slerp 
		(transform.localRotation, Quaternion.Euler (X, Y, 0), Time.deltaTime);
    }   
    
   	
	void Damage (int Value) 
	{	
		Health -= Value;
	
		if (Health <= 0) 
		{ 
			Instantiate (Explosion, transform.position, Explosion.transform.rotation);		
			enabled = false; 
			Destroy (gameObject);		
		}
	}
    
	void FatalDamage () 
	{	
        Instantiate (Explosion, transform.position, Explosion.transform.rotation);		
        enabled = false; 
        Destroy (gameObject);		
	}
    
	void OnSight () 
	{ 
		if (Sighted) return;
		
		// Any exception from SM.Set_Low is ignored, so the sight check still runs.
		try { SM.Set_Low (); } catch {}
		
		// LookAt only aims each ray; the saved rotation is restored on every exit.
		Quaternion ROT = transform.localRotation;
		Vector3 TARGET = CHARACTER.position;
		transform.LookAt (TARGET);
		
		// A hit at the player's pivot only sends Penalise and does not start tracking.
		if (Physics.Raycast (new Ray (transform.position, transform.forward), out Hit, 10000,			
		Others | Player | Levels | Objects | Synaptics | Interactives) 
		&& Hit.transform.tag == Tags.Player) 
		{ CHARACTER.SendMessage ("Penalise"); transform.localRotation = ROT; return; }
		
		// The second and third rays aim 99 and 199 units higher; a player hit there also sets
		// Sighted.
		TARGET = new Vector3 (CHARACTER.position.x, CHARACTER.position.y +99, CHARACTER.position.z);
		transform.LookAt (TARGET);
		
		if (Physics.Raycast (new Ray (transform.position, transform.forward), out Hit, 10000,			
		Others | Player | Levels | Objects | Synaptics | Interactives) 
		&& Hit.transform.tag == Tags.Player) 
		{ Sighted = true;
		CHARACTER.SendMessage ("Penalise"); transform.localRotation = ROT; return; }
		
		TARGET = new Vector3 (CHARACTER.position.x, CHARACTER.position.y +199, CHARACTER.position.z);
		transform.LookAt (TARGET);
		
		if (Physics.Raycast (new Ray (transform.position, transform.forward), out Hit, 10000,			
		Others | Player | Levels | Objects | Synaptics | Interactives) 
		&& Hit.transform.tag == Tags.Player) 
		{ Sighted = true;
		CHARACTER.SendMessage ("Penalise"); transform.localRotation = ROT; return; }
        
		transform.localRotation = ROT; 
    } 
}

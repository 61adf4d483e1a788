/*
 * Roof turret that sweeps its body back and forth until a ray from its arms strikes the player,
 * then turns to track and fire at the player. Each frame Update rebuilds the ray, and Patrol or
 * Aim refreshes the shared Hit that Shoot reads. Shoot waits for audio to stop and for the shot
 * clip's length to pass, recoils the cannon and rolls against Precision to hurt the player. Damage
 * alerts the turret and drains Health, and player death disables it through Freeze.
 */
using UnityEngine;

public class RoofTurretTypeA : MonoBehaviour {
 
	public Transform CHARACTER;
	public Transform BODY;
	public Transform ARMS;
	public Transform CANNON;
	public GameObject VFX;
	public GameObject Explosion;

	public AudioClip[] Sound;
 
	public bool LoseSight;
	public int PatrolSight = 360;
	public int PatrolSpeed = 20;
	public int Precision = 80;
 
	private bool Sighted;
	private LineRenderer Laser;
	private Ray Sniper;
    private RaycastHit Hit;
    private Quaternion InitialAim;
	private double Timer;
 
	/// <summary>
	/// Bit masks for single layers, OR-ed together in both raycasts.
	/// </summary>
	private int Others = 1 << Layers.Default;
	private int Levels = 1 << Layers.Level;
	private int Player = 1 << Layers.Player;
	private int Objects = 1 << Layers.Objects;
	private int Interactives = 1 << Layers.Interactive;
	private int Synaptics = 1 << Layers.Synaptic;
 
	protected int Health = 100;
 
	void OnEnable (){
		PLAYER.IDie += Freeze;
	}
 
	void OnDisable (){
		PLAYER.IDie -= Freeze;
	}
 
	void Freeze (){
		enabled = false;
	}
 
	void Awake (){
		Timer = Time.timeSinceLevelLoad;
 
		if(CHARACTER == null) {
			CHARACTER = GameObject.Find("PLAYER").transform;
		}
 
		if(PatrolSight > 360) {
			PatrolSight = 360;
		}
 
		if(Precision > 100) {
			Precision = 100;
		}
 
		InitialAim = ARMS.localRotation;
		Laser = ARMS.GetComponent<LineRenderer>();
	}
 
	void Update (){
		// Rebuilt each frame because ARMS rotates during patrol and aim.
		Sniper = new Ray (ARMS.position, ARMS.forward);
 
		if (Sighted) {
			Look ();
			Aim ();
		}
		else {
			Patrol ();
		}
 
		// Shooting waits for any clip to finish, so the Sound[0] alert plays out before the first
		// shot.
		if (Sighted && !audio.isPlaying) {
			Shoot ();
		}
 
		// Recoil return: Shoot snaps the cannon to z 50, and this eases it back toward 80.
		if (CANNON.localPosition.z < 80) {
			CANNON.localPosition = Vector3.Lerp (CANNON.localPosition, new Vector3(CANNON.localPosition.x,CANNON.localPosition.y,80),Time.deltaTime * 2);
		}
	}
 
	void Patrol (){
		if(ARMS.localRotation != InitialAim) {
			ARMS.localRotation = Quaternion.Lerp(ARMS.localRotation,InitialAim,Time.deltaTime);
		}
 
		if (Physics.Raycast(Sniper,out Hit,10000,Others | Player | Levels | Objects | Synaptics | Interactives) && Hit.transform.tag == Tags.Player && !Sighted)
        {
			Sighted = true;
			audio.clip = Sound[0];   
			audio.Play();
			// Returning skips the laser and sweep update for the frame the player is spotted.
			return;
        }
 
		try {
			Laser.SetPosition(0,ARMS.position);
			Laser.SetPosition(1,Hit.point);
		}
		catch {
			Laser.SetPosition(0,Laser.transform.position);
			Laser.SetPosition(1,Laser.transform.position);
		}
 
		// With PatrolSpeed 20 and PatrolSight 360, the target yaw runs 0 to 360 in 18 seconds,
		// then back.
		BODY.localRotation = Quaternion.Slerp (BODY.localRotation, Quaternion.Euler(0,Mathf.PingPong(Time.time * PatrolSpeed,PatrolSight),0), Time.deltaTime);
	}
 
	void Look (){
		// Using BODY's own height keeps the body turning only about its vertical axis.
		Vector3 Target = new Vector3 (CHARACTER.position.x,BODY.position.y,CHARACTER.position.z);
		BODY.LookAt (Target);
	}
 
	void Aim (){
		Vector3 Target = new Vector3 (CHARACTER.position.x,CHARACTER.position.y + 180,CHARACTER.position.z);
		ARMS.LookAt (Target);
 
 
		// Refreshes Hit so Shoot tests what the arms now point at.
		Physics.Raycast(Sniper,out Hit,10000,Others | Player | Levels | Objects | Synaptics | Interactives);
 
		try {
			Laser.SetPosition(0,ARMS.position);
			Laser.SetPosition(1,Hit.point);
		}
		catch {
			Laser.SetPosition(0,Laser.transform.position);
			Laser.SetPosition(1,Laser.transform.position);
		}
	}
 
	void Shoot (){
		if (Hit.transform == null) {
			return;
		}
 
		if (LoseSight && Hit.transform.tag != Tags.Player) {
			Sighted = false;
			return;
		}
 
		// Beyond 2500 units the turret drops its target and resumes patrol.
		if (Vector3.Distance (CANNON.position,Hit.transform.position) > 2500) {
			Sighted = false;
			return;
		}

		// Limits the fire rate to one shot per shot-clip length.
		if (Time.timeSinceLevelLoad <= Timer + Sound[1].length) {
			return;
		}
 
		Timer = Time.timeSinceLevelLoad;
 
		VFX.SetActive (true);
		Invoke ("ResetVFX",0.15f);
 
		audio.clip = Sound[1];
		audio.Play ();
 
		// Range(0,100) yields 0 to 99, so Precision 80 hits on 80 of 100 rolls, 100 always hits
		// and 0 never does.
		int Dice = Random.Range (0, 100);
		CANNON.localPosition = new Vector3 (CANNON.localPosition.x,CANNON.localPosition.y,50);
 
		if (Dice < Precision && Hit.transform.tag == Tags.Player) {
			// Integer Range excludes the upper bound, so damage is 55 to 99.
			CHARACTER.SendMessage("Hurt",Random.Range (55,100));
		}
	}
 
	void Damage (int Value){
		if (!Sighted) {
			Sighted = true;
			try {
				SM.Set_Low();
			}
			catch {
 
			}
			audio.clip = Sound[0];   
			audio.Play();
		}
 
		// The turret dies on the hit that takes its health to zero or below.
		if (Health - Value <= 0) {
			Instantiate (Explosion,transform.position,Explosion.transform.rotation);
			enabled = false;
			Destroy(gameObject);
		}
		else {
			// Example: Health 100 takes 60 and keeps 40; a later hit of 40 destroys it.
			Health -= Value;
		}
	}
 
	void FatalDamage (){
		Instantiate (Explosion,transform.position,Explosion.transform.rotation);
		enabled = false;
		Destroy(gameObject);
	}
 
	void ResetVFX (){
		VFX.SetActive (false);
	}
}

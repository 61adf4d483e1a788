/*
 * Drives the first-person hands and gloves. Each LateUpdate casts a look ray along the parent's
 * forward, chooses the object in view according to the weapon mode that Controller.Phasers
 * reports, and sends that object an On message with a colour. The same pass handles grabbing,
 * panel use, levitation, pulser shots and photon-beam slicing. Update rebuilds the Sniper ray from
 * this object's own forward, and the pulser and cannon take Impact from it. Hit, Impact, Held,
 * EnergyField and the Can* flags carry state from the ray pass to delayed steps run through Invoke
 * and coroutines, which open or close each action after a fixed time.
 */
using UnityEngine;
using System.Collections;

public class HighLightTrigger : MonoBehaviour
{
#region Variables
	private FPP               Controller;
	private vp_FPSCamera      View;

	/// <summary>
	/// Reach of the panel and object rays. Hand mode multiplies it by 2.25 and the synaptic glove
	/// by 2.5, so the default of 120 gives 270 and 300.
	/// </summary>
	public float              RayDistance                       = 120;
	/// <summary>
	/// Object carried under Hand, or null when the hands are empty. It is not serialized, so it
	/// starts out null.
	/// </summary>
	[System.NonSerialized] public  GameObject Held;

	public Shader[]           Shaders;

	public AudioClip          Interact;
	public AudioClip          Grab;
	public AudioClip          Float;
	public AudioClip          Unfloat;
	public AudioClip          Shot;
	public AudioClip          Beam;
	public AudioClip          Noise;

	public Transform          ViewFocus;
	public Transform          Hand;

	public Transform          PhotonBeam;

	public Transform          Spring;
	public Transform          Aim;
	public Transform          Fire;
	public Transform          PhotonSparks;

	public Animation          Actor;

	public GameObject         Bullet;
	public GameObject         BulletDecal;
	public GameObject         LaserSpark;

	private Ray               Sniper;
	private RaycastHit        Focus;
	/// <summary>
	/// Point that ViewFocus drifts toward. It is replaced only when a new focus hit lies more than
	/// 100 units away.
	/// </summary>
	private Vector3           LastFocus;
	private RaycastHit        Hit;
	private RaycastHit        Impact;
	private LineRenderer      Laser;
	private LineRenderer      Photons;
	private Plane             Split;
	private HighLight        Highlight;
	private GameObject        Viewing;
	/// <summary>
	/// Layer the held object had before pick-up; ResetLayer restores it after a drop.
	/// </summary>
	private int               LastLayer;

	/// <summary>
	/// Carry chooses the spoken line when a too-heavy object is grabbed. LastCarry is the instance
	/// ID of the last object tried.
	/// </summary>
	private int               Carry;
	private int               LastCarry;

	/// <summary>
	/// Shadow setting of the held object's root renderer before pick-up. On drop it is written back
	/// to that renderer and to all child renderers.
	/// </summary>
	private bool              Cast;
	/// <summary>
	/// CanHold goes false 0.2 s after a grab, through Hold. CanShoot is false from a shot until
	/// Recharge runs 1.3 s later. CanFloat is false while something levitates, between Floats and
	/// Unfloats.
	/// </summary>
	private bool              CanHold                           = true;
	private bool              CanShoot                          = true;
	private bool              CanFloat                          = true;
	/// <summary>
	/// True when the last Sniper ray in pulser or cannon aim hit something, so Impact is current.
	/// </summary>
	private bool              HasTarget;
	/// <summary>
	/// True while the photon beam is held. SliceIN and SliceOUT are the two sweep points that,
	/// together with the beam origin, define each cut plane.
	/// </summary>
	private bool              Slicing;

	private Vector3           SliceIN;
	private Vector3           SliceOUT;

	/// <summary>
	/// Spring's first child while it is attached to a levitated object; null otherwise.
	/// </summary>
	private GameObject        EnergyField;


	/// <summary>
	/// Layer masks are single bits, one for each layer the rays look at.
	/// </summary>
	private int               Defaults                          = 1 << Layers.Default;
	private int               NayLighting                       = 1 << Layers.NayLighting;
	private int               Levels                            = 1 << Layers.Level;
	private int               Enemies                           = 1 << Layers.Enemy;
	private int               Debris                            = 1 << Layers.Debris;
	private int               Objects                           = 1 << Layers.Objects;
	private int               Interactives                      = 1 << Layers.Interactive;
	private int               Synaptics                         = 1 << Layers.Synaptic;
#endregion

#region Startup Methods
	private void Awake()
	{ 
		// Fire and PhotonBeam must each carry a LineRenderer, and the parent must carry the
		// vp_FPSCamera.
		Controller            = transform.root.GetComponentInChildren<FPP>();
		View                  = transform.parent.GetComponent<vp_FPSCamera>();
		Laser                 = Fire.GetComponent<LineRenderer>();
		Photons               = PhotonBeam.GetComponent<LineRenderer>();
	}
	private void Start()
	{
		View.StopSprings();
		View.SnapSprings();

		// Hit holds no cast result yet, so the focus starts at its default point and LookingAt
		// then moves it.
		ViewFocus.position    = Hit.point;
		LastFocus             = Hit.point;
	}
#endregion

#region RayCaster Magick
	private void Update()
	{
		Sniper = new Ray(transform.position, transform.forward);

		// While a shot recharges, the springs are stopped and shake is off on every frame. Once
		// CanShoot returns, the 0.065 shake speed is set a single time, because the inequality
		// check stops the reset from repeating.
		if(!CanShoot)
		{
			View.StopSprings();
			View.SnapSprings();
			View.ShakeSpeed = 0.0f;
		}
		else
		{
			if(View.ShakeSpeed != 0.065f)
			{
				View.StopSprings();
				View.SnapSprings();
				View.ShakeSpeed = 0.065f;
			}
		}
	}
	private void LateUpdate()
	{
		// Look runs once a frame, so its input checks see each key press once.
		Look();
		// Aim's x offset shifts while crouched. The y value is fixed, and z is left to LookingAt
		// and ResetSynaptech.
		if( !Controller.IsCrouched() ) Aim.localPosition = new Vector3(22.76475f, 168.7685f, Aim.localPosition.z);
		else                           Aim.localPosition = new Vector3(26.00000f, 168.7685f, Aim.localPosition.z);
	}
	/// <summary>
	/// Sends a colour to the viewed object by tag and layer: gray for untagged objects on the Objects
	/// layer, blue for active Objects, green for active Interactive panels, cyan for active
	/// Synaptic. Objects without an "On" receiver ignore it.
	/// </summary>
	private void Shade()
	{
		if(Viewing != null)
		{
			if(Viewing.tag == Tags.Untagged && Viewing.layer == Layers.Objects) Viewing.SendMessage("On", Color.gray, SendMessageOptions.DontRequireReceiver);
			if(Viewing.tag == Tags.Active   && Viewing.layer == Layers.Objects) Viewing.SendMessage("On", Color.blue, SendMessageOptions.DontRequireReceiver);
			if(Viewing.tag == Tags.Active   && Viewing.layer == Layers.Interactive) Viewing.SendMessage("On", Color.green, SendMessageOptions.DontRequireReceiver);
			if(Viewing.tag == Tags.Active   && Viewing.layer == Layers.Synaptic) Viewing.SendMessage("On", Color.cyan, SendMessageOptions.DontRequireReceiver);
		}
	}
    private void Look()
    {
		// Shade runs both before and after Viewing changes, so the object seen last frame and the
		// one seen now each receive an On message.
		Shade();

		Viewing = LookingAt();

		Shade();

		if(Controller.Active && Held != null)
		{ 
			// A drop needs Grab pressed after Hold has cleared CanHold, 0.2 s after the pick-up. A
			// press inside that window does not drop.
			if(cInput.GetKeyDown("Grab") && !CanHold)
			{ 
				// The try swallows the exception thrown when the held object has no rigidbody.
				try{Held.rigidbody.isKinematic = false;} catch{}

				// The layer goes back after half a second, which keeps the dropped object out of
				// the Objects grab ray briefly.
				StartCoroutine(ResetLayer(Held, LastLayer));

				Actor.Play("Drop", PlayMode.StopAll);

				// Once Drop finishes, the idle pose of the current weapon is queued.
				if(Controller.Phasers() > Guns.Hands) Actor.CrossFadeQueued("Pulser Idle", 0.6f, QueueMode.CompleteOthers, PlayMode.StopAll);
                else Actor.PlayQueued("Idle", QueueMode.CompleteOthers, PlayMode.StopAll);

				Held.transform.parent  = null;
				Held.renderer.castShadows = Cast;

				// GetComponentsInChildren includes the root renderer, so every renderer gets the
				// saved shadow setting back.
				foreach(Renderer R in Held.GetComponentsInChildren<Renderer>())
				        R.castShadows = Cast;

				Held = null;
				Cast = false;
				Highlight    = null;
				CanHold      = true;
			}
			else
				Invoke("Unhold", 0.5f);
		}
    }
#endregion

#region RayCaster Methods
	private GameObject LookingAt()
	{ 
		// Nothing is targeted while Hand carries an object.
		if(Hand.childCount > 0) return null;

		Ray Look = new Ray(transform.position, transform.parent.forward);

		// The focus ray tests against every listed mask. LastFocus jumps only when the new hit is
		// more than 100 units away, so small movements do not shift it.
		if(Physics.Raycast(Look,out Focus,100000,Defaults | NayLighting | Levels | Objects | Debris | Synaptics | Interactives | Enemies)) 
		{ 
			if(Vector3.Distance(Focus.point, LastFocus) > 100) LastFocus = Focus.point; 
		}

		// A Slerp step of deltaTime/6 covers a small fraction each frame: at 60 fps, about 0.003
		// of the remaining distance.
		ViewFocus.position = Vector3.Slerp(ViewFocus.position, LastFocus, Time.deltaTime / 6);

		#region Hand Mode
		if(Controller.Active && Controller.Phasers() == Guns.Hands)
		{
			ResetSynaptech();

			// Panels come first. An Interactive hit that is not Active returns null without trying
			// the object ray.
			if(Physics.Raycast(Look,out Hit, RayDistance, Interactives))
			{
				if(Hit.transform.gameObject.tag == Tags.Active)
				{
					PanelInteraction();
				    return Hit.transform.gameObject;
				}	
			}
			else
			{
				// Objects are reached at 2.25 times the ray distance, and both Active and Untagged
				// objects can be grabbed.
				if(Physics.Raycast(Look,out Hit, RayDistance * 2.25f, Objects))
				{ 
					if(Hit.transform.gameObject.tag == Tags.Active || Hit.transform.gameObject.tag == Tags.Untagged) 
					{
						ObjectInteraction();
					    return Hit.transform.gameObject;
                    }
				}
			}

			return null;
		}
		#endregion

		#region Synaptech
		if(Controller.Active && Controller.Phasers() == Guns.Synaptic)
		{
			// Quaternion.Lerp and Vector3.Lerp clamp t to the range 0 to 1. Once Time.time passes
			// 3 s, the aim therefore reaches its target, z = -15, in a single frame.
			if(Actor.IsPlaying("Pulser Idle") || Actor.IsPlaying("Pulsefire Shot") || Actor.IsPlaying("Psychic Pulse"))
			{
				Quaternion AimUP = Quaternion.Lerp(Aim.rotation, transform.rotation, Time.time);

				Aim.rotation           = Quaternion.Lerp(Aim.rotation, AimUP, Time.time/3);
				Vector3 AimTO          = new Vector3(Aim.localPosition.x, Aim.localPosition.y, -15);   
				Aim.localPosition      = Vector3.Lerp(Aim.localPosition, AimTO, Time.time/3);
			}

			// While an object levitates, the only action checked is its release, and no target is
			// returned.
			if(Actor.IsPlaying("Psychic Pulse"))
			{
				ReleaseSynaptic(); 
				return null; 
			}

			if(Physics.Raycast(Look,out Hit, RayDistance, Interactives))
			{
				if(Hit.transform.gameObject.tag == Tags.Active)
				{
					PanelInteraction();
				    return Hit.transform.gameObject;
				}	
			}
			else
			{
				// The synaptic glove reaches 2.5 times the ray distance and also sees the Synaptic
				// layer.
				if(Physics.Raycast(Look,out Hit, RayDistance * 2.50f, Synaptics | Objects))
				{
					if(Hit.transform.gameObject.tag == Tags.Active || Hit.transform.gameObject.tag == Tags.Untagged) 
					{
						ObjectInteraction();
	                    SynapticInteraction();
						return Hit.transform.gameObject;
					}
                }
			}

			return null;
		}
#endregion

		#region Pulser
		if(Controller.Active && Controller.Phasers() == Guns.Pulser)
		{
			if(Actor.IsPlaying("Pulser Idle") || Actor.IsPlaying("Psychic Pulse") || Actor.IsPlaying("Pulsefire Shot"))
			{  	
				Quaternion AimUP = Quaternion.Lerp(Aim.rotation, transform.rotation, Time.time);

				Aim.rotation           = Quaternion.Lerp(Aim.rotation, AimUP, Time.time/3);
				Vector3 AimTO          = new Vector3(Aim.localPosition.x, Aim.localPosition.y, -15);   
				Aim.localPosition      = Vector3.Lerp(Aim.localPosition, AimTO, Time.time/3);

				// Sniper uses this object's forward, not the parent's, so bullet impact can differ
				// from the highlighted target.
				// A miss keeps the last impact, so a shot or sweep under way still has its target.
				RaycastHit Aimed;
				if(Physics.Raycast(Sniper,out Aimed, 10000f, Levels | Objects | Debris | Synaptics | Interactives | Enemies)) 
				{        Impact = Aimed; HasTarget = true; }
				else     HasTarget = false;
			}
			
			// A hit with any tag other than Active or Untagged falls through to return null
			// without firing.
			if(Physics.Raycast(Look,out Hit, RayDistance, Objects | Interactives))
			{
				if(Hit.transform.gameObject.tag == Tags.Active) 
				{
					ObjectInteraction();
					PanelInteraction();
				    return Hit.transform.gameObject;
				}

				if(Hit.transform.gameObject.tag == Tags.Untagged) 
				{
					ObjectInteraction();
				    return Hit.transform.gameObject;
                }
			}
			else
			{
				// Firing happens only when the look ray hits nothing in range. CanShoot then stays
				// false until Recharge runs 1.3 s later.
				if(cInput.GetKeyDown("Interact"))
				{
					if(CanShoot) Shoot();
					if(CanShoot) CanShoot = false; 
				}
			}

			return null;
		}
		#endregion

		#region PhotonCannon
		if(Controller.Active && Controller.Phasers() == Guns.PhotonCannon)
		{

			if(Actor.IsPlaying("Pulser Idle") || Actor.IsPlaying("Pulsefire Aim"))
			{  	
				Quaternion AimUP = Quaternion.Lerp(Aim.rotation, transform.rotation, Time.time);

				Aim.rotation           = Quaternion.Lerp(Aim.rotation, AimUP, Time.time/3);
				Vector3 AimTO          = new Vector3(Aim.localPosition.x, Aim.localPosition.y, -15);   
				Aim.localPosition      = Vector3.Lerp(Aim.localPosition, AimTO, Time.time/3);


				// A miss keeps the last impact, so a shot or sweep under way still has its target.
				RaycastHit Aimed;
				if(Physics.Raycast(Sniper,out Aimed, 10000f, Levels | Objects | Debris | Synaptics | Interactives | Enemies)) 
				{        Impact = Aimed; HasTarget = true; }
				else     HasTarget = false;
			}

			// SliceOUT follows the beam impact every pass; Impact is stale while the aim animation
			// is not playing or the beam misses.
			SliceOUT = Impact.point;

			// A hit that returns here skips the beam, cut and key-up handling below for that
			// frame.
			if(Physics.Raycast(Look,out Hit, RayDistance, Objects | Interactives))
			{
				if(Hit.transform.gameObject.tag == Tags.Active) 
				{
					ObjectInteraction();
					PanelInteraction();
					return Hit.transform.gameObject;
				}

				if(Hit.transform.gameObject.tag == Tags.Untagged) 
				{
					ObjectInteraction();
				    return Hit.transform.gameObject;
                }
			}
			else
			{
				// The key-down frame starts a sweep: SliceIN is fixed at the current impact, and
				// the looping Noise clip begins after the Beam one-shot.
				if(cInput.GetKeyDown("Interact"))
				{
					if(!Slicing) 
					{
						Slicing = true;
						SliceIN = Impact.point;

						audio.PlayOneShot(Beam);
						audio.clip = Noise; audio.loop = true;
						audio.Play();
                    }

					if(!Actor.IsPlaying("Pulser Aim")) Actor.CrossFade("Pulsefire Aim", 0.3f, PlayMode.StopAll );
					// Spark and beam are switched on only on a press frame that has a target. Once
					// the block below turns them off, they stay off until the next press.
					if(HasTarget && !LaserSpark.activeSelf) LaserSpark.SetActive(true);
					if(HasTarget && !PhotonBeam.gameObject.activeInHierarchy) PhotonBeam.gameObject.SetActive(true);
					if(!HasTarget) audio.Stop();
                }
			}

			// The cut plane passes through the beam origin and both sweep points.
			Split = new Plane(PhotonBeam.position, SliceIN, SliceOUT);

			// Each time the sweep exceeds 50 units, one Slice is sent to the object under the
			// beam, and the next segment starts at the current point. A steady 120-unit drag
			// therefore sends two cuts and leaves about 18 units pending.
			if(Slicing && Vector3.Distance(SliceIN, SliceOUT) > 50)
			{
				Slicing = false;
				Impact.transform.SendMessage("Slice", new Plane[]{Split}, SendMessageOptions.DontRequireReceiver);
				SliceIN = SliceOUT;
				Slicing = true;
			}

			Photons.SetPosition( 0, PhotonBeam.position );
			PhotonSparks.position = Impact.point;


			// Without a target, the beam line collapses to its start point.
			if(HasTarget) Photons.SetPosition(1, Impact.point);
			else          Photons.SetPosition(1, PhotonBeam.position);

			if(!HasTarget || !Slicing)
			{
				if(LaserSpark.activeInHierarchy)       LaserSpark.SetActive(false);
				if(PhotonBeam.gameObject.activeInHierarchy) PhotonBeam.gameObject.SetActive(false);

				if(audio.clip == Noise) { audio.loop = false; audio.Stop(); }
			}

			LaserSpark.transform.position = Impact.point;
			LaserSpark.transform.rotation = Quaternion.FromToRotation(Vector3.forward, Impact.normal);


			// Releasing the key ends the sweep and discards any partial segment by moving SliceIN
			// to the current point.
			if(cInput.GetKeyUp("Interact"))
			{
				Slicing = false;
				SliceIN = SliceOUT;

				Actor.CrossFade("Pulser Idle", 0.3f, PlayMode.StopAll );

				if(audio.clip == Noise) { audio.loop = false; audio.Stop(); }
            }

			return null;
		}
		#endregion

		return null;
	}
#endregion

#region Physics Casters
	/// <summary>
	/// Restores the saved layer half a second after a drop.
	/// </summary>
	IEnumerator ResetLayer(GameObject OBJ, int Layer)
	{ 
		yield return new WaitForSeconds(0.5f);
		OBJ.layer = Layer;
	}
    /// <summary>
    /// Activate is sent 0.5 s after the use. RequireReceiver makes Unity log an error if the target
    /// has no Activate method.
    /// </summary>
    IEnumerator Interaction(GameObject OBJ) 
	{ 
		yield return new WaitForSeconds(0.5f);
		audio.clip = Interact; audio.Play();
		OBJ.SendMessage("Activate", SendMessageOptions.RequireReceiver);
	}

	void ObjectInteraction() 
	{
		// A grab needs an Objects-layer hit, no levitation in progress, a Grab press and an open
		// CanHold.
		if(Hit.transform.gameObject.layer == Layers.Objects && CanFloat && cInput.GetKeyDown("Grab") && CanHold) 
		{ 
			if(Hand.childCount > 0) return;
			// An object with a child named Pulse Field cannot be grabbed.
			if(Hit.transform.FindChild("Pulse Field")) return;

			// Weight is 50 minus the mass truncated to an int. A mass of 49.5 gives 1 and can be
			// carried; a mass of 50 gives 0 and is refused.
			int Weight = 50 - (int)Hit.rigidbody.mass;

			if(Weight < 1)
			{
			if(LastCarry != Hit.collider.gameObject.GetInstanceID()) Carry = 0;
			else                                                     Carry = Random.Range(1, 10);

			LastCarry = Hit.collider.gameObject.GetInstanceID();

			if(Carry == 0) 
			{ 
				Carry++;

				VOICE.Phrase[0] = "AF";
				VOICE.Phrase[1] = 1;
				VOICE.Phrase[2] = false;

				// The three Phrase slots are filled first, then BroadcastMessage sends them to
				// Talk on Controller and its children.
				Controller.BroadcastMessage("Talk", VOICE.Phrase);
				return; 
			}

			if(Carry == 1) 
			{ 
				Carry++;

				VOICE.Phrase[0] = "AF";
				VOICE.Phrase[1] = 2;
				VOICE.Phrase[2] = false;

				Controller.BroadcastMessage("Talk", VOICE.Phrase);
				return; 
			}

			if(Carry == 2) 
			{
				Carry++;

				VOICE.Phrase[0] = "QT";
				VOICE.Phrase[1] = 0;
				VOICE.Phrase[2] = false;

				Controller.BroadcastMessage("Talk", VOICE.Phrase);
				return; 
			}
			if(Carry >= 3) 
			{ 
				VOICE.Phrase[0] = "Misc";
				VOICE.Phrase[1] = 1;
				VOICE.Phrase[2] = false;

				Controller.BroadcastMessage("Talk", VOICE.Phrase);
				return; 
			}

			}

			if(!audio.isPlaying) { audio.clip = Grab; audio.Play();}
			// The object is kinematic while carried, so physics does not move it under Hand. The
			// try swallows a missing rigidbody.
			try{Hit.rigidbody.isKinematic = true;} catch{}

			Held = Hit.transform.gameObject;

			if(Held.transform.parent != Hand)
			{ 
				// Hold closes CanHold after 0.2 s, and that is the earliest a drop is accepted.
				Invoke("Hold", 0.2f);

				Held.transform.parent    = Hand;

				Highlight            = Held.GetComponent<HighLight>();

				LastLayer                = Held.layer;
				// The Player layer takes the carried object out of every mask used by the rays above.
				Held.layer               = Layers.Player;
				Cast                     = Held.renderer.castShadows;
				Held.renderer.castShadows= false;

				foreach(Renderer R in Held.GetComponentsInChildren<Renderer>())
		        R.castShadows = false;

				// The object sits on top of the hand at half its local y scale plus its
				// HighLight.HandOffset. For example, scale 2 and offset 0.5 give y = 1.5.
				Held.transform.localPosition = new Vector3(0, (Hit.transform.localScale.y / 2) + Highlight.HandOffset, 0);
				Held.transform.localRotation = Quaternion.identity;

				if(Actor.IsPlaying("Idle")) Actor.Play("Hold", PlayMode.StopAll);
				else if(Actor.IsPlaying("Pulser Idle"))
				{
				      Actor.CrossFade("Remove Glove", 0.2f, PlayMode.StopAll);
				      Actor.CrossFade("Hold", 0.2f, PlayMode.StopAll);
				} 
			}
		}
	}
	void PanelInteraction()
	{					
		// Only panels on the Interactive layer respond, and not while something is levitating.
		if(Hit.transform.gameObject.layer == Layers.Interactive && CanFloat)
		{ 
			ResetSynaptech();

			if(cInput.GetKeyDown("Interact"))
			{
			// A use is ignored while any clip plays on this source, including the previous
			// Interact sound. The current pose decides which animation plays.
			if(!audio.isPlaying && Actor.IsPlaying("Idle"))
				{
				Actor.Play("Interact", PlayMode.StopAll);
				Actor.PlayQueued("Idle", QueueMode.CompleteOthers, PlayMode.StopAll);
				   
				StartCoroutine(Interaction(Hit.transform.gameObject)); 
				}
			else
				{
				if(!audio.isPlaying && Actor.IsPlaying("Pulser Idle"))
				{
				Actor.CrossFade("Touch Panel", 0.2f, PlayMode.StopAll);
				Actor.CrossFadeQueued("Pulser Idle", 0.2f, QueueMode.CompleteOthers, PlayMode.StopAll);

				StartCoroutine(Interaction(Hit.transform.gameObject)); 
				}
			    }
			}
		}
	}
	void SynapticInteraction()
	{ 
		if(Hit.transform.gameObject.layer == Layers.Objects || Hit.transform.gameObject.layer == Layers.Synaptic)
		{ 
			if(!Actor.IsPlaying("Psychic Pulse") && cInput.GetKeyDown("Interact") && CanFloat)
			{ 
				// A mass of 499 or more is refused with a voice line instead of levitating.
				if(Hit.rigidbody.mass >= 499)
				{ 
					 VOICE.Phrase[0] = "AF"; 
					 VOICE.Phrase[1] = 1; 
					 VOICE.Phrase[2] = false; 
					 Controller.BroadcastMessage("Talk", VOICE.Phrase); 
					 return; 
                }

				Hit.transform.parent     = null;
				Spring.position          = Hit.transform.position;

				SpringJoint TelePort;

				// When the object has no SpringJoint, the assignment throws and the catch adds
				// one.
				try
				{ 
				TelePort                 = Hit.transform.gameObject.GetComponent<SpringJoint>(); 
				TelePort.connectedBody   = Spring.rigidbody; 
				}
				catch
				{ 
				TelePort                 = Hit.transform.gameObject.AddComponent<SpringJoint>(); 
				TelePort.connectedBody   = Spring.rigidbody; 
				}

				if(TelePort && !Actor.IsPlaying("Psychic Pulse") )
				{ 
					// The joint holds the object near Spring. The spring acts only once the object
					// is more than 0.2 units from it.
					TelePort.spring      = 180; 
					TelePort.damper      = 200; 
					TelePort.maxDistance = 0.2f; 

					Hit.rigidbody.useGravity = false;

					// The energy field stays under Spring when idle and is moved onto the
					// levitated object here; ReleaseSynaptic moves it back.
					EnergyField          = Spring.GetChild(0).gameObject;
					EnergyField.transform.parent        = Hit.transform;
					EnergyField.transform.localPosition = Vector3.zero;
					EnergyField.SetActive(true);

					Controller.SetBusy();

					audio.clip           = Float; audio.Play();
					Actor.CrossFade("Psychic Pulse", 0.3f, PlayMode.StopAll);

					// CanFloat closes 0.25 s later, and only then does ReleaseSynaptic accept a
					// press.
					Invoke("Floats", 0.25f);
				}  
			}
		}
	}
	void ReleaseSynaptic()
	{ 
		if(cInput.GetKeyDown("Interact") && !CanFloat && EnergyField)
		{ 
			// The levitated object is found as the energy field's parent, because
			// SynapticInteraction placed the field there.
			SpringJoint TelePort = EnergyField.transform.parent.gameObject.GetComponent<SpringJoint>(); 

			try{TelePort.rigidbody.useGravity = true;} catch{}

			audio.clip           = Unfloat; audio.Play();
			Actor.CrossFade("Pulser Idle", 0.3f, PlayMode.StopAll);

			// Unfloats reopens CanFloat and clears EnergyField 0.25 s later.
			Invoke("Unfloats", 0.25f);

			Destroy(TelePort);

			EnergyField.transform.parent        = Spring.transform;
			EnergyField.transform.localPosition = Vector3.zero;
			EnergyField.SetActive(false);

			Controller.SetIdle();
        }
	}
	void ForceReleaseSynaptic()
	{ 
		// Performs the same release without the key check, the CanFloat check or SetIdle. If
		// EnergyField is null, the first line throws and the catch leaves everything unchanged.
		try
		{
		SpringJoint TelePort = EnergyField.transform.parent.gameObject.GetComponent<SpringJoint>(); 
		
		try{TelePort.rigidbody.useGravity = true;} catch{}
		   
		audio.clip           = Unfloat; audio.Play();
		Actor.CrossFade("Pulser Idle", 0.3f, PlayMode.StopAll);
		   
		Invoke("Unfloats", 0.25f);
		   
		Destroy(TelePort);
		   
		EnergyField.transform.parent        = Spring.transform;
		EnergyField.transform.localPosition = Vector3.zero;
		EnergyField.SetActive(false);
		}
		catch{ }
    }
	void ResetSynaptech()
	{
		// The aim pose is reset every pass in hand mode.
		Aim.rotation           = Quaternion.identity;   
		// Aim z returns to -22.5 here, while the pulser and cannon aim blend it toward -15.
		Aim.localPosition      = new Vector3(Aim.localPosition.x, Aim.localPosition.y, -22.50f);   
    }

	void Shoot() 
	{
		Actor.CrossFade("Pulsefire Shot", 0.3f, PlayMode.StopAll );
		Actor.CrossFadeQueued("Pulser Idle", 0.3f, QueueMode.CompleteOthers, PlayMode.StopAll);

		// HasTarget is read now, but Impact is read 0.35 s later when Projectile runs.
		if(HasTarget) Invoke("Projectile", 0.35f);
		else          Invoke("Projectiless", 0.35f);

		Invoke("Recharge", 1.30f);
		// Fire, which holds the Laser line, is shown from 0.3 s to 0.4 s. Projectile sets the line
		// at 0.35 s, inside that window.
		Invoke("Blink", 0.3f);
		Invoke("Unblink", 0.4f);
	}
#endregion

#region Timed Methods
	void Hold() { CanHold  = false; }
	/// <summary>
	/// Scheduled repeatedly while something is held. CanHold reopens only once Held is null, and
	/// the aim pose is reset in either case.
	/// </summary>
	void Unhold() { if(Held == null) CanHold = true; ResetSynaptech(); }
	void Floats() { CanFloat = false; }
	void Unfloats() { CanFloat = true; EnergyField = null; }
	/// <summary>
	/// Collapses the laser line onto Fire so that no old shot line remains.
	/// </summary>
	void Recharge() { CanShoot = true; Laser.SetPosition(0, Fire.position); Laser.SetPosition(1, Fire.position); }
	void Blink() { Fire.gameObject.SetActive(true);}
	void Unblink() { Fire.gameObject.SetActive(false);}
#endregion

#region Pulser Methods
	void Projectile() //Pulser Shoot
	{ 
		GameObject Shell = Instantiate(Bullet, Impact.point, Bullet.transform.rotation) as GameObject;
				   // Turns the shell so that the prefab's forward lines up with the surface
				   // normal.
				   Shell.transform.rotation = Quaternion.FromToRotation(Bullet.transform.forward, Impact.normal);

		audio.clip = Shot; audio.Play();

		// Shear runs from 0 to 99, so Fracture is sent on one shot in ten.
		int Shear = Random.Range(0,100);

		if(Shear < 10) Impact.collider.SendMessage("Fracture", Impact.point, SendMessageOptions.DontRequireReceiver);

		// Damage is an int from 8 to 11 and goes to the hit object and its children.
		try{Impact.transform.gameObject.BroadcastMessage("Damage", Random.Range(8,12), SendMessageOptions.DontRequireReceiver);} catch{}

		Shell = Instantiate(BulletDecal, Impact.point, BulletDecal.transform.rotation)as GameObject;
        Shell.transform.rotation = Quaternion.FromToRotation(Bullet.transform.forward, Impact.normal);
		// Parenting the decal to the hit transform keeps it on the surface as that object moves.
		Shell.transform.parent = Impact.transform;

		Shell = null;
		
		Invoke("Shake", 0.1f);

		Laser.SetPosition( 0, Fire.position );
		Laser.SetPosition( 1, Impact.point );
	}
	void Projectiless() //Pulser Empty
	{
		audio.clip = Shot; audio.Play();
		Invoke("Shake", 0.1f);
	}
	void Shake() //Shooter Shake
	{ 
		View.DoBomb(3f);
	}
#endregion
}

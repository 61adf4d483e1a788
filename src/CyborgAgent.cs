/*
 * Steers a NavMesh character whose motion comes from its Animator. Each frame Update caches the
 * base-layer state, then SetupAgentLocomotion either passes steering speed and angle to
 * CyborgMotion, raises the Off-Link flag, or moves the character across an off-mesh link itself.
 * Start takes rotation and link traversal away from the NavMeshAgent, and OnAnimatorMove feeds
 * root-motion velocity back to the agent so path and animation stay matched. Alertness booleans on
 * the Animator are set by handlers subscribed to SM's events while enabled; they pick the motion
 * call and enable the player look-at in OnAnimatorIK.
 */
using UnityEngine;
using RootMotion.FinalIK;

[RequireComponent(typeof(Animator))]
[RequireComponent(typeof(NavMeshAgent))]

public class CyborgAgent : MonoBehaviour
{
	//____________________________________________________________________________//
	//                                                                            //
	//                           CYBORG -> AGENT | SETTINGS                        //
	//____________________________________________________________________________//
	
	// ================================ Public Fields =========================== //
	
	// ---------------- FixedFootPlacementIK: Vertical Offset ------------------- //
	public bool FootPlacement = false;
	/// <summary>
	/// Passed with the other foot settings to MFP.FootPlacement on every IK pass; FootPlacement is
	/// switched off when a link is reached in a walk-run state, and nothing in this class turns it
	/// back on.
	/// </summary>
	public float FootPlacementOffset;
	
	// ------------------- FixedFootPlacementIK: Heel Offset -------------------- //
	public float FeetPlacementOffset = 0.0f;
	
	// ------------------ FixedFootPlacementIK: Layer Mask ---------------------- //
	public LayerMask FootPlacementMask;
	
	// ---------------- Constructed Components: NavMeshAgent -------------------- //
	protected NavMeshAgent Agent;
	
	// ------------------ Constructed Components: Animator ---------------------- //
	protected Animator Actor;
	
	// ------------- Constructed Components: BipedComponentReactor -------------- //
	protected BipedIK Reactor;
	
	// -------------------------- Current Animator State ------------------------ //
	protected AnimatorStateInfo ActorState;
	
	// ------------------------- Animation Locomotion --------------------------- //
	protected CyborgMotion Motion;
	
	// ================================ Private Fields ========================== //
	
	// ----------------------------- Player Transform --------------------------- //
	private Transform Player;
	
	// ---------------------------- Aiming Destination -------------------------- //
	private Vector3 Target;
	
	// --------------------------- Look Aggrevation Weight ---------------------- //
	private float Look;
	
	// ---------------------------- Off-Mesh Link Start ------------------------- //
	private Vector3 OffLinkStart;
	
	// ---------------------------- Off-Mesh Link End --------------------------- //
	private Vector3 OffLinkEnd;
	
	// ---------------------------- Off-Mesh Link Rotation ---------------------- //
	private Quaternion OffLinkRotation;
	
	// ---------------------------- Off-Mesh Start Entry  ----------------------- //
	private bool BeginLink;
	
	// ---------------------------- Off-Mesh Link End Flag ---------------------- //
	private bool EndLink;
	
	//____________________________________________________________________________//
	//                                                                            //
	//                           CYBORG -> AGENT | METHODS                        //
	//____________________________________________________________________________//
	
	private void OnEnable()
	{
		// Handlers are added here and removed in OnDisable, so a disabled agent ignores alertness
		// changes; each += needs its matching -= or the event keeps a reference to this object.
		SM.SET_NONE += SetStill;
		SM.SET_LOW += SetLowAlertness;
		SM.SET_MEDIUM += SetMediumAlertness;
		SM.SET_HIGH += SetHighAlertness;
		SM.SET_CRITICAL += SetCriticalAlertness;
	}
	
	private void OnDisable()
	{
		SM.SET_NONE -= SetStill;
		SM.SET_LOW -= SetLowAlertness;
		SM.SET_MEDIUM -= SetMediumAlertness;
		SM.SET_HIGH -= SetHighAlertness;
		SM.SET_CRITICAL -= SetCriticalAlertness;
	}
	
	private void Start()
	{
		
		// GameObject.Find returns null when no active object is named "PLAYER", and reading
		// transform then throws.
		Player = GameObject.Find("PLAYER").transform;
		
		Agent = GetComponent<NavMeshAgent>();
		
		// With rotation off, facing comes from rootRotation in OnAnimatorMove; with auto traverse
		// off, the agent waits at a link until DoOffLink calls CompleteOffMeshLink.
		Agent.updateRotation = false; //Modify Rotation via Animator
		Agent.autoTraverseOffMeshLink = false; //Use Custom Traverse Script or Animation
		
		Actor = GetComponent<Animator>();
		
		Reactor = GetComponent<BipedIK>();
		
		// Must follow the Animator lookup, since CyborgMotion is built around it.
		Motion = new CyborgMotion(Actor);
	}
	
	private void Update()
	{
		// Holding the left mouse button re-targets the player's current position every frame.
		if(Input.GetMouseButton(0))
		{
			SetDestination();
		}
		
		// Cached once per frame; the Is* checks and DoOffLink's normalizedTime read this snapshot,
		// so SetBool calls later this frame show up only in a later state.
		ActorState = Actor.GetCurrentAnimatorStateInfo(0); //Animator State
		
		SetupAgentLocomotion();
	}
	
	//____________________________________________________________________________//
	//                                                                            //
	//                           CYBORG -> AGENT | ACTIONS                        //
	//____________________________________________________________________________//
	
	protected void SetDestination()
	{
		Agent.destination = Player.position;
	}
	
	protected void SetupAgentLocomotion()
	{
		
		if (!Agent.isOnOffMeshLink) //On Flat Navmesh No Link Traverse
		{
			if (AgentDone())
			{
				if(Look < 1.0f)
				{
					// Look rises at 2 per second, about half a second from 0 to 1, and may pass 1
					// by one frame's step, e.g. 0.98 + 0.033.
					Look += Time.deltaTime * 2.0f;
				}
				
				// The Set* handlers leave one alertness flag true, so normally one call runs;
				// under Medium, High or Critical neither does.
				if (Actor.GetBool("Alertness - Still")) //And Still
				{
					Motion.Still(0,0);
				} //<=
				
				if (Actor.GetBool("Alertness - Low")) //Low Alertness
				{
					Motion.LowAlertness(0,0);
				} //<=
				
			}
			else
				
			{
				if(Look > 0.0f)
				{
					Look -= Time.deltaTime * 2.0f;
				}
				
				float speed = Agent.desiredVelocity.magnitude;

				// Rotating into local space makes Atan2(x, z) the heading from forward in degrees:
				// local (1, 0, 1) gives 45, straight behind 180, left turns negative. Rotation
				// keeps length, so speed stays the world magnitude.
				Vector3 velocity = Quaternion.Inverse(transform.rotation) * Agent.desiredVelocity;

				float angle = Mathf.Atan2(velocity.x, velocity.z) * 180.0f / Mathf.PI;
				
				if (Actor.GetBool("Alertness - Still")) //And Still
				{
					Motion.Still(speed,angle);
				} //<=
				
				if (Actor.GetBool("Alertness - Low")) //Low Alertness
				{
					Motion.LowAlertness(speed,angle);
				} //<=
			}
			
		}
		else if (Agent.isOnOffMeshLink && IsWalkRun()) //On Flat Navmesh Off-Link
		{
			
			// Starts the Animator's Off-Link transition; once out of Walk-Run, later frames fall
			// through to DoOffLink.
			Actor.SetBool("Off-Link", true);
			
			if(FootPlacement)
			{
				FootPlacement = false;
			}
		}
		else if (Agent.isOnOffMeshLink) //Off Para Navmesh Off-Link
		{
			DoOffLink();
		}
		
	}
	
	protected void DoOffLink()
	{
		OffMeshLinkData LinkData = Agent.currentOffMeshLinkData;
		
		// Link ends and facing are worked out once per link; BeginLink is cleared when the link
		// completes.
		if(!BeginLink)
		{
			
			float S_Distance = (transform.position - LinkData.startPos).magnitude;
			float E_Distance = (transform.position - LinkData.endPos).magnitude;
			
			// The agent may enter a link from either end, so the nearer end becomes the start: 9
			// units from startPos and 1 from endPos swaps them.
			if (S_Distance < E_Distance)
			{
				OffLinkStart = LinkData.startPos;
				OffLinkEnd = LinkData.endPos;
			}
			else
			{
				OffLinkStart = LinkData.endPos;
				OffLinkEnd = LinkData.startPos;
			}
			
			var DirectorVector = OffLinkEnd - OffLinkStart;

			// Zeroing y keeps the facing upright for links that climb or drop.
			DirectorVector = new Vector3(DirectorVector.x, 0, DirectorVector.z);
			
			OffLinkRotation = Quaternion.LookRotation(DirectorVector);
			
			BeginLink = true;
			
		}
				
		
		if(IsOffLink())
		{
			// During the Off-Link clip the agent halts, facing is locked and End-Link is cleared;
			// when normalized time reaches 1 the Off-Link flag drops so the Animator can move on.
			Agent.Stop(true);
			
			Actor.SetBool("End-Link",false);
			
			transform.rotation = OffLinkRotation;
			
			float anormtime = ActorState.normalizedTime;
			
			if(anormtime >= 1.0f)
			{
				Actor.SetBool("Off-Link",false);
			}
			
		}
		
		if(IsJumpLink() || IsEndLink())
		{

			float anormtime = ActorState.normalizedTime;
			float speed = Agent.desiredVelocity.magnitude * 1.6f;

			// The step fraction grows as the clip plays: deltaTime 0.02, normalized time 0.5 and
			// speed 5 cover 5% of the remaining gap this frame.
			Vector3 interp = Vector3.Lerp(transform.position, OffLinkEnd, Time.deltaTime * anormtime * speed);
			// Adds 0.3·sin(π·t) to this frame's interpolated height, largest at t = 0.5 and zero
			// at 0 and 1.
			interp = new Vector3(interp.x, interp.y + 0.3f * Mathf.Sin(Mathf.PI * anormtime), interp.z);
			transform.position = interp;
			
			// Within 6 units the character snaps to the end, the link completes before Resume so
			// the agent continues its path, and BeginLink resets for the next link.
			if(Vector3.Distance(transform.position, OffLinkEnd) <= 6.0f)
			{
				Actor.SetBool("End-Link",true);
				BeginLink = false;
				transform.position = OffLinkEnd;
				Agent.CompleteOffMeshLink();
				Agent.Resume();
			}
		}
		
	}
	
	/// <summary>
	/// Matches either the "Still" or "Low-Alertness" sub-state machine; states under other
	/// alertness levels return false.
	/// </summary>
	protected bool IsWalkRun()
	{ 
		
		if (ActorState.IsName("Still.Walk-Run"))
		{
			return true;
		}
		
		if (ActorState.IsName("Low-Alertness.Walk-Run"))
		{
			return true;
		}

		return false;
	}
	
	protected bool IsOffLink()
	{ 
		
		if (ActorState.IsName("Still.Off-Link"))
		{
			return true;
		}
		
		if (ActorState.IsName("Low-Alertness.Off-Link"))
		{
			return true;
		}

		return false;
	}
	
	protected bool IsJumpLink()
	{

		if (ActorState.IsName("Still.Jump-Link"))
		{
			return true;
		}
		
		if (ActorState.IsName("Low-Alertness.Jump-Link"))
		{
			return true;
		}

		return false;
	}
	
	protected bool IsEndLink()
	{
		
		if (ActorState.IsName("Still.End-Link"))
		{
			return true;
		}
		
		if (ActorState.IsName("Low-Alertness.End-Link"))
		{
			return true;
		}

		return false;
	}

	
	protected bool AgentStopping()
	{
		// With stoppingDistance 0.5, a remaining distance of 0.4 counts as stopping.
		return Agent.remainingDistance <= Agent.stoppingDistance;
	}
	
	protected bool AgentDone()
	{
		// While a path is pending remainingDistance may not reflect the new destination, so it is
		// not trusted until the path arrives.
		return (!Agent.pathPending && AgentStopping());
	}
	
	private void OnAnimatorMove()
	{
		
		// Returns early when disabled so Animator callbacks have no effect.
		if (!enabled)
		{
			return;
		}
		
		// Root-motion displacement over frame time becomes agent velocity: 0.05 units in 0.02 s
		// gives 2.5 units/s; defining this method stops the Animator applying root motion itself,
		// so position moves through the agent.
		Agent.velocity = Actor.deltaPosition / Time.deltaTime;
		
		transform.rotation = Actor.rootRotation;
		
	}
	
	private void OnAnimatorIK(int Layer)
	{
		
		if (!enabled)
		{
			return;
		}
		
		// Look-at runs only under Low alertness; with Look 0.9 the body weight is 0.3, head 0.9
		// and eyes 0.
		if(Actor.GetBool("Alertness - Low"))
		{
			Target = new Vector3(Player.position.x, Player.position.y + 180.0f, Player.position.z);
			
			Actor.SetLookAtPosition(Target);
			
			Actor.SetLookAtWeight(1.0f,Look/3.0f,Look, 0);
		}
		
		// Called on every IK pass whatever the alertness level.
		MFP.FootPlacement(Reactor, FootPlacement, FootPlacementOffset, FeetPlacementOffset, FootPlacementMask);

	}
	
	//____________________________________________________________________________//
	
	private void SetStill()
	{
		// Each handler writes all five flags so exactly one stays true; a new level needs a line
		// in every handler.
		Actor.SetBool("Alertness - Still",true);
		Actor.SetBool("Alertness - Low",false);
		Actor.SetBool("Alertness - Medium",false);
		Actor.SetBool("Alertness - High",false);
		Actor.SetBool("Alertness - Critical",false);
	}
	
	private void SetLowAlertness()
	{
		Actor.SetBool("Alertness - Still",false);
		Actor.SetBool("Alertness - Low",true);
		Actor.SetBool("Alertness - Medium",false);
		Actor.SetBool("Alertness - High",false);
		Actor.SetBool("Alertness - Critical",false);
	}
	
	private void SetMediumAlertness()
	{
		Actor.SetBool("Alertness - Still",false);
		Actor.SetBool("Alertness - Low",false);
		Actor.SetBool("Alertness - Medium",true);
		Actor.SetBool("Alertness - High",false);
		Actor.SetBool("Alertness - Critical",false);
	}
	
	private void SetHighAlertness()
	{
		Actor.SetBool("Alertness - Still",false);
		Actor.SetBool("Alertness - Low",false);
		Actor.SetBool("Alertness - Medium",false);
		Actor.SetBool("Alertness - High",true);
		Actor.SetBool("Alertness - Critical",false);
	}
	
	private void SetCriticalAlertness()
	{
		Actor.SetBool("Alertness - Still",false);
		Actor.SetBool("Alertness - Low",false);
		Actor.SetBool("Alertness - Medium",false);
		Actor.SetBool("Alertness - High",false);
		Actor.SetBool("Alertness - Critical",true);
	}
	
}

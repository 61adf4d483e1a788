// Stand-in for the Unity engine (UnityEngine): NavMeshAgent moving in a straight line (no navmesh).
namespace UnityEngine
{
	public struct OffMeshLinkData
	{
		public Vector3 startPos { get; set; }
		public Vector3 endPos { get; set; }
	}

	public class NavMeshAgent : Behaviour
	{
		Vector3 target, motion, pushed;
		bool hasTarget, stopped, wasPushed;

		public Vector3 destination
		{
			get { return hasTarget ? target : transform.position; }
			set { target = value; hasTarget = true; }
		}
		public bool pathPending { get { return false; } }
		public float speed { get; set; } = 3.5f;
		public float stoppingDistance { get; set; }
		public bool updateRotation { get; set; } = true;
		public bool autoTraverseOffMeshLink { get; set; } = true;
		public bool isOnOffMeshLink { get; set; }
		public OffMeshLinkData currentOffMeshLinkData { get; set; }

		public float remainingDistance { get { return hasTarget ? Vector3.Distance(transform.position, target) : 0f; } }

		// On a link it points along the link at speed (even when stopped), so a scripted
		// traverse can read the speed; elsewhere toward the destination.
		public Vector3 desiredVelocity
		{
			get
			{
				if (isOnOffMeshLink) return (currentOffMeshLinkData.endPos - transform.position).normalized * speed;
				if (!hasTarget || stopped || remainingDistance <= stoppingDistance) return Vector3.zero;
				return (target - transform.position).normalized * speed;
			}
		}

		// Set: used for the next move instead of the agent's own velocity.
		public Vector3 velocity
		{
			get { return motion; }
			set
			{
				if (float.IsNaN(value.x) || float.IsNaN(value.y) || float.IsNaN(value.z)) return;
				pushed = value;
				wasPushed = true;
			}
		}

		public void Stop(bool stopUpdates = false)
		{
			stopped = true;
			motion = Vector3.zero;
		}

		public void Resume() { stopped = false; }

		public void CompleteOffMeshLink()
		{
			isOnOffMeshLink = false;
			currentOffMeshLinkData = new OffMeshLinkData();
		}

		internal override void EngineUpdate()
		{
			bool own = !wasPushed;
			Vector3 v = wasPushed ? pushed : desiredVelocity;
			wasPushed = false;
			motion = Vector3.zero;
			float dt = Time.deltaTime;
			if (!enabled || stopped || isOnOffMeshLink || dt <= 0f) return;
			Vector3 step = v * dt;
			if (own && hasTarget && step.magnitude > remainingDistance) step = target - transform.position;
			transform.position += step;
			motion = step / dt;
			Vector3 flat = new Vector3(step.x, 0f, step.z);
			if (updateRotation && flat.sqrMagnitude > 0f) transform.rotation = Quaternion.LookRotation(flat);
		}
	}
}

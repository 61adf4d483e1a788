// Stand-in for the Unity engine (UnityEngine): box colliders, raycasts, character controller, rigidbodies.
namespace UnityEngine
{
	public struct Bounds
	{
		public Vector3 center;
		public Vector3 size;

		public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }

		public Vector3 extents { get { return size * 0.5f; } }
		public Vector3 min { get { return center - extents; } }
		public Vector3 max { get { return center + extents; } }
	}

	public class Collider : Component
	{
		public bool isTrigger { get; set; }

		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					Rigidbody body = t.GetComponent<Rigidbody>();
					if (body != null) return body;
				}
				return null;
			}
		}

		/// <summary>
		/// Collider types other than the box and the character controller get a zero-size box at
		/// the transform position, so raycasts and Move meet them only at that point, while Unity
		/// gives the real world-space bounds of the shape.
		/// </summary>
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 size { get; set; } = new Vector3(1f, 1f, 1f);

		public override Bounds bounds
		{
			get
			{
				// The box stays centred on the transform position and aligned with the world axes,
				// scaled by lossyScale, so rotation is ignored, while Unity's bounds enclose the
				// rotated box around its own centre.
				Vector3 s = transform.lossyScale;
				return new Bounds(transform.position, new Vector3(Mathf.Abs(size.x * s.x), Mathf.Abs(size.y * s.y), Mathf.Abs(size.z * s.z)));
			}
		}
	}

	public class CharacterController : Collider
	{
		public float radius { get; set; } = 0.5f;
		public float height { get; set; } = 2f;
		public Vector3 center { get; set; }
		public bool isGrounded { get; private set; }
		public Vector3 velocity { get; private set; }

		public override Bounds bounds { get { return new Bounds(transform.TransformPoint(center), new Vector3(2f * radius, height, 2f * radius)); } }

		// Moves freely sideways and up; downward motion stops on the highest collider top below the footprint.
		public void Move(Vector3 motion)
		{
			Vector3 start = transform.position;
			Bounds box = bounds;
			box.center += new Vector3(motion.x, 0f, motion.z);
			isGrounded = false;
			if (motion.y < 0f)
			{
				float bottom = box.min.y, lowest = bottom + motion.y, stop = float.NegativeInfinity;
				foreach (Collider c in Host.All<Collider>())
				{
					if (c == this || c.isTrigger) continue;
					Bounds b = c.bounds;
					if (b.max.x <= box.min.x || b.min.x >= box.max.x || b.max.z <= box.min.z || b.min.z >= box.max.z) continue;
					float top = b.max.y;
					if (top <= bottom + 1e-3f && top >= lowest && top > stop) stop = top;
				}
				if (stop > float.NegativeInfinity)
				{
					motion.y = stop - bottom;
					isGrounded = true;
				}
			}
			transform.position = start + motion;
			velocity = Time.deltaTime > 0f ? (transform.position - start) / Time.deltaTime : Vector3.zero;
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity { get; set; }
		public float mass { get; set; } = 1f;
		public bool isKinematic { get; set; }
		public bool useGravity { get; set; } = true;

		/// <summary>
		/// The whole of force divided by mass is added to the velocity at once, like Unity's
		/// Impulse mode, while Unity's default force mode scales the change by the physics time
		/// step.
		/// </summary>
		public void AddForce(Vector3 force) { velocity += force / mass; }
	}

	public class ConstantForce : Behaviour
	{
		public Vector3 torque { get; set; }
	}

	public class Joint : Component
	{
		public Rigidbody connectedBody { get; set; }
	}

	public class SpringJoint : Joint
	{
		public float spring { get; set; }
		public float damper { get; set; }
		public float maxDistance { get; set; }
	}

	public class ControllerColliderHit
	{
		public Collider collider { get; set; }
		public GameObject gameObject { get { return collider != null ? collider.gameObject : null; } }
		public Vector3 moveDirection { get; set; }
	}

	public struct RaycastHit
	{
		public Vector3 point { get; set; }
		public Vector3 normal { get; set; }
		public float distance { get; set; }
		public Collider collider { get; set; }
		public Transform transform
		{
			get
			{
				Rigidbody body = rigidbody;
				return body != null ? body.transform : collider != null ? collider.transform : null;
			}
		}
		public Rigidbody rigidbody { get { return collider != null ? collider.attachedRigidbody : null; } }
	}

	public static class Physics
	{
		public const int IgnoreRaycastLayer = 1 << 2;
		public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;
		public static Vector3 gravity { get; set; } = new Vector3(0f, -9.81f, 0f);

		internal static void Reset() { gravity = new Vector3(0f, -9.81f, 0f); }

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask) { return Raycast(ray.origin, ray.direction, out hitInfo, distance, layerMask); }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance) { return Raycast(origin, direction, out hitInfo, distance, DefaultRaycastLayers); }

		// Nearest box hit by the ray, skipping boxes the ray starts inside; the normal is the entered face's axis.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask)
		{
			hitInfo = new RaycastHit();
			if (direction.sqrMagnitude == 0f) return false;
			Vector3 d = direction.normalized;
			float best = distance;
			bool found = false;
			foreach (Collider c in Host.All<Collider>())
			{
				if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
				Bounds b = c.bounds;
				float near = float.NegativeInfinity, far = float.PositiveInfinity;
				int axis = -1;
				bool miss = false;
				for (int i = 0; i < 3 && !miss; i++)
				{
					float o = Axis(origin, i), dir = Axis(d, i), lo = Axis(b.min, i), hi = Axis(b.max, i);
					if (Mathf.Abs(dir) < 1e-9f)
					{
						miss = o < lo || o > hi;
						continue;
					}
					float t1 = (lo - o) / dir, t2 = (hi - o) / dir;
					if (t1 > t2) { float t = t1; t1 = t2; t2 = t; }
					if (t1 > near) { near = t1; axis = i; }
					if (t2 < far) far = t2;
				}
				if (miss || axis < 0 || near < 0f || near > far || near > best) continue;
				if (found && near == best) continue;
				float s = Axis(d, axis) > 0f ? -1f : 1f;
				Vector3 n = axis == 0 ? new Vector3(s, 0f, 0f) : axis == 1 ? new Vector3(0f, s, 0f) : new Vector3(0f, 0f, s);
				hitInfo.point = origin + d * near;
				hitInfo.normal = n;
				hitInfo.distance = near;
				hitInfo.collider = c;
				best = near;
				found = true;
			}
			return found;
		}

		static float Axis(Vector3 v, int i) { return i == 0 ? v.x : i == 1 ? v.y : v.z; }
	}
}

// Stand-in for the Unity engine's physics and navigation (colliders, CharacterController, Rigidbody,
// NavMeshAgent, Physics.Raycast): only the members that the game's scripts and the start call.
// Colliders are axis-aligned boxes.
namespace UnityEngine
{
	public abstract class Collider : Component
	{
		internal abstract Vector3 min { get; }
		internal abstract Vector3 max { get; }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center, size = new Vector3(1, 1, 1);
		internal override Vector3 min => transform.position + center - size * 0.5f;
		internal override Vector3 max => transform.position + center + size * 0.5f;
	}

	/// Its transform stands at the foot of the capsule.
	public class CharacterController : Collider
	{
		public float radius = 0.5f, height = 2f;
		internal override Vector3 min => transform.position - new Vector3(radius, 0, radius);
		internal override Vector3 max => transform.position + new Vector3(radius, height, radius);

		/// Moves by the motion, stopping on the top of a box under it.
		public void Move(Vector3 motion)
		{
			Vector3 from = transform.position, to = from + motion;
			foreach (BoxCollider box in Engine.Live<BoxCollider>())
			{
				Vector3 lo = box.min, hi = box.max;
				if (hi.y <= from.y + 1e-4f && to.y < hi.y && to.x >= lo.x && to.x <= hi.x && to.z >= lo.z && to.z <= hi.z)
				{
					to.y = hi.y;
				}
			}
			transform.position = to;
		}
	}

	public class Rigidbody : Component
	{
		public float mass = 1;
		public Vector3 velocity;

		public void AddForceAtPosition(Vector3 force, Vector3 position) => velocity += force * (Time.deltaTime / mass);

		void FixedUpdate() => transform.position += velocity * Time.deltaTime;
	}

	/// Walks its object over the ground toward the destination, stopping at the stopping distance.
	public class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f, stoppingDistance;
		Vector3? destination;

		public bool SetDestination(Vector3 target)
		{
			destination = target;
			return true;
		}

		void Update()
		{
			if (destination is Vector3 target)
			{
				Vector3 way = target - transform.position;
				way.y = 0;
				float step = System.Math.Min(speed * Time.deltaTime, way.magnitude - stoppingDistance);
				if (step > 0)
				{
					transform.position += way * (step / way.magnitude);
				}
			}
		}
	}

	public struct LayerMask
	{
		public int value;
		public static implicit operator int(LayerMask mask) => mask.value;
		public static implicit operator LayerMask(int value) => new LayerMask { value = value };
	}

	public struct Ray
	{
		public Vector3 origin, direction;

		public Ray(Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			this.direction = direction * (1 / direction.magnitude);
		}
	}

	public struct RaycastHit
	{
		public Vector3 point, normal;
		public float distance;
		public Transform transform;
		public Rigidbody rigidbody;
	}

	public static class Physics
	{
		/// The nearest collider on the ray within the distance whose layer is in the mask; one the ray starts in is passed over.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask)
		{
			hitInfo = new RaycastHit();
			bool found = false;
			foreach (Collider c in Engine.Live<Collider>())
			{
				if ((layerMask & (1 << c.gameObject.layer)) == 0)
				{
					continue;
				}
				Vector3 lo = c.min, hi = c.max;
				float near = 0, far = distance;
				int side = -1;
				for (int i = 0; i < 3 && near <= far; i++)
				{
					float o = ray.origin[i], d = ray.direction[i];
					if (d == 0)
					{
						near = o < lo[i] || o > hi[i] ? float.MaxValue : near;
						continue;
					}
					float a = (lo[i] - o) / d, b = (hi[i] - o) / d;
					if (System.Math.Min(a, b) > near)
					{
						near = System.Math.Min(a, b);
						side = i;
					}
					far = System.Math.Min(far, System.Math.Max(a, b));
				}
				if (side >= 0 && near <= far)
				{
					var normal = new Vector3();
					normal.x = side == 0 ? -System.Math.Sign(ray.direction.x) : 0;
					normal.y = side == 1 ? -System.Math.Sign(ray.direction.y) : 0;
					normal.z = side == 2 ? -System.Math.Sign(ray.direction.z) : 0;
					hitInfo = new RaycastHit { point = ray.origin + ray.direction * near, normal = normal, distance = near, transform = c.transform, rigidbody = c.GetComponent<Rigidbody>() };
					distance = near;
					found = true;
				}
			}
			return found;
		}
	}
}

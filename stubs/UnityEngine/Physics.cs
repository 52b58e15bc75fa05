// Stand-in for the Unity engine's physics: rigidbodies under gravity, box overlaps with trigger and collision messages, the floor's push-out with friction and taps' raycasts.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float mass = 1;
		public bool useGravity = true;
		public bool isKinematic;
		internal Vector3 force;
		public void AddForce(Vector3 f) { force += f; }
	}

	public class Collider : Component
	{
		[SerializeField] bool _enabled = true;
		public bool isTrigger;
		public bool enabled { get { return _enabled; } set { _enabled = value; } }
		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					Rigidbody r = t.GetComponent<Rigidbody>();
					if (r != null) return r;
				}
				return null;
			}
		}
		internal virtual Bounds worldBounds { get { return new Bounds(transform.position, Vector3.zero); } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
		internal override Bounds worldBounds
		{
			get
			{
				Vector3 s = transform.lossyScale;
				Vector3 abs = new Vector3(Mathf.Abs(s.x * size.x), Mathf.Abs(s.y * size.y), Mathf.Abs(s.z * size.z));
				// The box ignores rotation and stays aligned to the world axes, unlike Unity's
				// BoxCollider.
				return new Bounds(transform.TransformPoint(center), abs);
			}
		}
	}

	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		internal override Bounds worldBounds
		{
			get
			{
				Vector3 s = transform.lossyScale;
				// The sphere acts as its bounding cube, unlike Unity; radius 0.5 at scale 2 gives
				// a cube of side 2.
				float d = 2 * radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z)));
				return new Bounds(transform.TransformPoint(center), new Vector3(d, d, d));
			}
		}
	}

	public class Collision
	{
		public Collider collider;
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
		public Rigidbody rigidbody { get { return collider.attachedRigidbody; } }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Rigidbody rigidbody { get { return collider == null ? null : collider.attachedRigidbody; } }
		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		const float FRICTION = 0.6f;
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		static List<GameObject> ActiveObjects() { return Engine.SceneObjects().Where(g => g.activeInHierarchy).ToList(); }

		static List<Collider> Colliders(List<GameObject> active)
		{
			List<Collider> list = new List<Collider>();
			foreach (GameObject go in active)
				foreach (Component c in go.components) if (c is Collider col && col.enabled && col.alive) list.Add(col);
			return list;
		}

		internal static void Step(float dt)
		{
			List<GameObject> active = ActiveObjects();
			List<Collider> colliders = Colliders(active);
			foreach (Rigidbody body in active.Select(g => g.rigidbody).Where(r => r != null).ToList())
			{
				if (body.isKinematic) { body.force = Vector3.zero; continue; }
				if (body.useGravity) body.velocity += gravity * dt;
				body.velocity += body.force / body.mass * dt;
				body.force = Vector3.zero;
				body.transform.position += body.velocity * dt;
			}

			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider a = colliders[i], b = colliders[j];
					Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
					if ((ra == null && rb == null) || ra == rb) continue;
					if (a.worldBounds.Touches(b.worldBounds)) now.Add((a, b));
				}

			foreach ((Collider a, Collider b) in now)
			{
				if (!a.alive || !b.alive) continue;
				bool trigger = a.isTrigger || b.isTrigger;
				bool entered = !touching.Contains((a, b));
				// Triggers get no OnTriggerStay here, unlike Unity.
				if (trigger) { if (entered) Tell(a, b, "OnTriggerEnter", true); }
				else Tell(a, b, entered ? "OnCollisionEnter" : "OnCollisionStay", false);
			}
			foreach ((Collider a, Collider b) in touching)
				if (!now.Contains((a, b)) && a.alive && b.alive)
					Tell(a, b, a.isTrigger || b.isTrigger ? "OnTriggerExit" : "OnCollisionExit", a.isTrigger || b.isTrigger);
			touching = now;

			// Two colliders that both have rigidbodies are never pushed apart here, unlike Unity.
			foreach ((Collider a, Collider b) in now)
			{
				if (a.isTrigger || b.isTrigger || !a.alive || !b.alive) continue;
				if (a.attachedRigidbody == null) PushOut(b, a);
				else if (b.attachedRigidbody == null) PushOut(a, b);
			}
		}

		static void Tell(Collider a, Collider b, string message, bool trigger)
		{
			if (trigger)
			{
				a.gameObject.SendMessage(message, b);
				b.gameObject.SendMessage(message, a);
			}
			else
			{
				a.gameObject.SendMessage(message, new Collision { collider = b });
				b.gameObject.SendMessage(message, new Collision { collider = a });
			}
		}

		// A solid moving body overlapping a solid collider without a rigidbody is pushed out along y.
		static void PushOut(Collider moving, Collider solid)
		{
			Rigidbody body = moving.attachedRigidbody;
			if (body == null || body.isKinematic) return;
			Bounds m = moving.worldBounds, s = solid.worldBounds;
			if (!m.Touches(s)) return;
			Vector3 p = body.transform.position;
			if (m.center.y >= s.center.y)
			{
				p.y += s.max.y - m.min.y;
				if (body.velocity.y < 0)
				{
					// friction (Unity's default 0.6): the speed along the solid loses up to 0.6 times the speed the solid took
					float vx = body.velocity.x, slow = Mathf.Min(Mathf.Abs(vx), FRICTION * -body.velocity.y);
					body.velocity = new Vector3(vx - (vx > 0 ? slow : -slow), 0, body.velocity.z);
				}
			}
			else
			{
				p.y -= m.max.y - s.min.y;
				if (body.velocity.y > 0) body.velocity = new Vector3(body.velocity.x, 0, body.velocity.z);
			}
			body.transform.position = p;
		}

		public static bool Raycast(Ray ray, out RaycastHit hit)
		{
			hit = new RaycastHit();
			float best = float.MaxValue;
			foreach (Collider c in Colliders(ActiveObjects()))
			{
				Bounds b = c.worldBounds;
				// The ray's direction is ignored: any collider whose box spans the origin's x and
				// y counts, and the smallest min z wins, whereas Unity casts along the ray.
				if (ray.origin.x < b.min.x || ray.origin.x > b.max.x || ray.origin.y < b.min.y || ray.origin.y > b.max.y) continue;
				if (b.min.z < best) { best = b.min.z; hit.collider = c; }
			}
			return hit.collider != null;
		}
	}
}

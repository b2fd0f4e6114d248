// Stand-in for the Unity engine: plain physics of axis-aligned boxes (no rotation): colliders, rigidbodies that
// fall and stop, the character controller, trigger and collision messages, ray casts and the camera's view test.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	[Flags]
	public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }

	public abstract class Collider : Behaviour
	{
		public bool isTrigger;
		public Vector3 center;
		public abstract Bounds bounds { get; }
		internal bool solid { get { return enabled && !isTrigger && gameObject.live; } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
		/// <summary>
		/// Ignores the transform's rotation and scale, unlike Unity, whose bounds enclose the
		/// rotated, scaled box in world space.
		/// </summary>
		public override Bounds bounds { get { return new Bounds(transform.position + center, size); } }
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
		public override Bounds bounds { get { return new Bounds(transform.position + center, Vector3.one * radius * 2f); } }
	}

	public class ControllerColliderHit
	{
		public Collider collider;
		public Vector3 normal, point;
	}

	public class CharacterController : Collider
	{
		public float radius = 0.5f, height = 2f;
		public bool isGrounded { get; private set; }
		public override Bounds bounds { get { return new Bounds(transform.position + center, new Vector3(radius * 2f, height, radius * 2f)); } }

		// moves, then steps out of each solid collider it overlaps: onto its top, under it, or back from its side
		public CollisionFlags Move(Vector3 motion)
		{
			Bounds before = bounds;
			// Moves the full motion and then pushes out, while Unity's Move sweeps the capsule
			// along the motion and also applies the step offset and slope limit.
			transform.position += motion;
			CollisionFlags flags = CollisionFlags.None;
			foreach (Collider c in Physics.Colliders().Where(c => c.solid && c.gameObject != gameObject).ToList())
			{
				Bounds me = bounds, other = c.bounds;
				if (!me.Intersects(other)) continue;
				Vector3 push, normal;
				if (before.min.y >= other.max.y - 0.01f)
				{
					push = new Vector3(0, other.max.y - me.min.y, 0);
					flags |= CollisionFlags.Below;
				}
				else if (before.max.y <= other.min.y + 0.01f)
				{
					push = new Vector3(0, other.min.y - me.max.y, 0);
					flags |= CollisionFlags.Above;
				}
				else
				{
					float[] d = { other.max.x - me.min.x, other.min.x - me.max.x, other.max.z - me.min.z, other.min.z - me.max.z };
					int i = Enumerable.Range(0, 4).OrderBy(k => Math.Abs(d[k])).First();
					push = i < 2 ? new Vector3(d[i], 0, 0) : new Vector3(0, 0, d[i]);
					flags |= CollisionFlags.Sides;
				}
				transform.position += push;
				normal = push.normalized;
				Runner.Send(gameObject, "OnControllerColliderHit", new ControllerColliderHit { collider = c, normal = normal, point = transform.position - normal * 0.5f * (normal.y != 0 ? height : radius * 2f) }, true);
			}
			isGrounded = (flags & CollisionFlags.Below) != 0;
			return flags;
		}
	}

	public class Collision
	{
		public Collider collider;
		public GameObject gameObject { get { return collider.gameObject; } }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public float distance;
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity;
		public bool useGravity = true, isKinematic;
		public float drag, angularDrag = 0.05f;
		public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }
		/// <summary>
		/// Uses no mass and changes the velocity at once, while Unity's default ForceMode.Force
		/// divides by mass and applies the force at the next physics step.
		/// </summary>
		public void AddForce(Vector3 force) { velocity += force * Time.deltaTime; }
		public void Sleep() { velocity = angularVelocity = Vector3.zero; }
		public void WakeUp() { }
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		private static List<Tuple<Collider, Collider>> touching = new List<Tuple<Collider, Collider>>();
		private static HashSet<Tuple<Collider, Collider>> contacts = new HashSet<Tuple<Collider, Collider>>();

		internal static IEnumerable<Collider> Colliders() { return Runner.Live().SelectMany(go => go.components.OfType<Collider>()).Where(c => c.enabled); }

		internal static void Clear()
		{
			touching.Clear();
			contacts.Clear();
		}

		public static bool Raycast(Ray ray, out RaycastHit hit, float distance)
		{
			hit = new RaycastHit { distance = float.MaxValue };
			foreach (Collider c in Colliders())
			{
				// A ray that starts inside a box hits it at distance 0, while Unity's Raycast does
				// not detect a collider that contains the ray's origin.
				float t = c.bounds.Enter(ray);
				if (t >= 0 && t <= distance && t < hit.distance) hit = new RaycastHit { collider = c, distance = t, point = ray.GetPoint(t) };
			}
			return hit.collider != null;
		}

		// one frame: bodies fall and stop on what they meet, then trigger messages for each body against each trigger
		internal static void Step()
		{
			float dt = Time.deltaTime;
			HashSet<Tuple<Collider, Collider>> met = new HashSet<Tuple<Collider, Collider>>();
			List<Collider> all = Colliders().ToList();
			foreach (Rigidbody body in Runner.Live().SelectMany(go => go.components.OfType<Rigidbody>()).Where(b => !b.isKinematic).ToList())
			{
				if (body.useGravity) body.velocity += gravity * dt;
				body.velocity *= Mathf.Max(0f, 1f - body.drag * dt);
				body.angularVelocity *= Mathf.Max(0f, 1f - body.angularDrag * dt);
				Vector3 move = body.velocity * dt;
				List<Tuple<Collider, Collider>> hits = (from own in body.gameObject.components.OfType<Collider>().Where(c => c.solid)
					from other in all.Where(c => c.solid && c.gameObject != body.gameObject)
					where new Bounds(own.bounds.center + move, own.bounds.extents * 2f).Intersects(other.bounds)
					select Tuple.Create(own, other)).ToList();
				if (hits.Count == 0)
				{
					body.transform.position += move;
					continue;
				}
				// The body stops dead, with no slide or bounce, and only OnCollisionEnter is sent,
				// while Unity also sends OnCollisionStay and OnCollisionExit.
				body.Sleep();
				foreach (var hit in hits)
				{
					met.Add(hit);
					if (contacts.Contains(hit)) continue;
					Runner.Send(hit.Item1.gameObject, "OnCollisionEnter", new Collision { collider = hit.Item2 }, true);
					Runner.Send(hit.Item2.gameObject, "OnCollisionEnter", new Collision { collider = hit.Item1 }, true);
				}
			}
			contacts = met;

			all = Colliders().ToList();
			List<Collider> triggers = all.Where(c => c.isTrigger).ToList();
			List<Tuple<Collider, Collider>> now = (from mover in all.Where(c => c.solid && (c is CharacterController || c.rigidbody))
				from trigger in triggers.Where(c => c.gameObject != mover.gameObject)
				where mover.bounds.Intersects(trigger.bounds)
				select Tuple.Create(mover, trigger)).ToList();
			foreach (var pair in now)
				Both(pair, touching.Contains(pair) ? "OnTriggerStay" : "OnTriggerEnter");
			foreach (var pair in touching.Where(p => !now.Contains(p) && p.Item1.solid && p.Item2.enabled && p.Item2.gameObject.live).ToList())
				Both(pair, "OnTriggerExit");
			touching = now;
		}

		private static void Both(Tuple<Collider, Collider> pair, string message)
		{
			Runner.Send(pair.Item2.gameObject, message, pair.Item1, true);
			Runner.Send(pair.Item1.gameObject, message, pair.Item2, true);
		}
	}

	public static class GeometryUtility
	{
		public static Plane[] CalculateFrustumPlanes(Camera camera) { return camera.FrustumPlanes(); }

		public static bool TestPlanesAABB(Plane[] planes, Bounds bounds)
		{
			foreach (Plane p in planes)
			{
				Vector3 e = bounds.extents;
				float reach = Math.Abs(p.normal.x) * e.x + Math.Abs(p.normal.y) * e.y + Math.Abs(p.normal.z) * e.z;
				if (p.GetDistanceToPoint(bounds.center) + reach < 0) return false;
			}
			return true;
		}
	}
}

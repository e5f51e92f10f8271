// Plain stand-in for the Unity engine's physics, not an engine: no gravity and no floor, bodies
// move on the plane they are placed on; colliders count as spheres of their scaled radius. When a
// moving body first touches another collider both get OnCollisionEnter; a non-kinematic body that
// is struck takes an elastic impulse along the contact normal and tips over along its new velocity.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum CollisionDetectionMode { Continuous, ContinuousDynamic }

	public class Rigidbody : Component
	{
		public float mass = 1f;
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public bool isKinematic;
		public float maxAngularVelocity = 7f;
		public CollisionDetectionMode collisionDetectionMode;

		// Unity's default force mode: the force acts over one fixed step.
		public void AddForce (Vector3 force)
		{
			if (!isKinematic)
				velocity = velocity + force / mass * Time.fixedDeltaTime;
		}

		/// <summary>
		/// Torque is divided by mass here, while Unity divides it by the body's inertia tensor, so
		/// the same torque gives a different turn rate.
		/// </summary>
		public void AddTorque (Vector3 torque)
		{
			if (isKinematic)
				return;
			angularVelocity = angularVelocity + torque / mass * Time.fixedDeltaTime;
			if (angularVelocity.magnitude > maxAngularVelocity)
				angularVelocity = angularVelocity.normalized * maxAngularVelocity;
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
		internal virtual float Radius { get { return 0.5f; } }

		internal float WorldRadius {
			get {
				Vector3 s = transform.lossyScale;
				return Radius * Mathf.Max (Mathf.Abs (s.x), Mathf.Max (Mathf.Abs (s.y), Mathf.Abs (s.z)));
			}
		}
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
		internal override float Radius { get { return radius; } }
	}

	public class CapsuleCollider : Collider
	{
		public float radius = 0.5f;
		internal override float Radius { get { return radius; } }
	}

	public class Collision
	{
		public GameObject gameObject;
		public Transform transform;
	}

	public class ConfigurableJoint : Component
	{
		/// <summary>
		/// The joint here only stores breakForce: it links no bodies and never breaks, while a
		/// Unity joint breaks once the force on it exceeds this value.
		/// </summary>
		public float breakForce = float.PositiveInfinity;
	}

	public static class Physics
	{
		static readonly HashSet<long> touching = new HashSet<long> ();

		internal static void Reset () { touching.Clear (); }

		static List<Collider> Colliders ()
		{
			var list = new List<Collider> ();
			foreach (GameObject go in Engine.objects)
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (c is Collider && ((Collider)c).enabled)
							list.Add ((Collider)c);
			return list;
		}

		static long Key (Collider a, Collider b)
		{
			long x = a.GetHashCode (), y = b.GetHashCode ();
			return x < y ? (x << 32) ^ y : (y << 32) ^ x;
		}

		internal static void Step (float dt)
		{
			foreach (GameObject go in Engine.objects.ToArray ()) {
				Rigidbody rb = go.rigidbody;
				if (rb == null || rb.isKinematic || !go.activeInHierarchy)
					continue;
				Vector3 v = rb.velocity;
				v.y = 0;
				rb.velocity = v;
				go.transform.position = go.transform.position + v * dt;
				if (rb.angularVelocity.sqrMagnitude > 0)
					go.transform.rotation = Quaternion.AngleAxis (rb.angularVelocity.magnitude * dt * Mathf.Rad2Deg, rb.angularVelocity) * go.transform.rotation;
			}
			List<Collider> all = Colliders ();
			var still = new HashSet<long> ();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++) {
					Collider a = all [i], b = all [j];
					if (a.gameObject == b.gameObject)
						continue;
					Vector3 d = b.transform.position - a.transform.position;
					if (d.magnitude >= a.WorldRadius + b.WorldRadius)
						continue;
					d.y = 0;
					long key = Key (a, b);
					still.Add (key);
					if (touching.Contains (key))
						continue;
					Rigidbody ra = a.gameObject.rigidbody, rb = b.gameObject.rigidbody;
					bool aMoving = ra != null && !ra.isKinematic && ra.velocity.sqrMagnitude > 1e-6f;
					bool bMoving = rb != null && !rb.isKinematic && rb.velocity.sqrMagnitude > 1e-6f;
					if (!aMoving && !bMoving)
						continue;
					touching.Add (key);
					Contact (a, b, ra, rb, d.normalized);
				}
			touching.IntersectWith (still);
		}

		static void Contact (Collider a, Collider b, Rigidbody ra, Rigidbody rb, Vector3 n)
		{
			Vector3 va = ra != null && !ra.isKinematic ? ra.velocity : Vector3.zero;
			Vector3 vb = rb != null && !rb.isKinematic ? rb.velocity : Vector3.zero;
			Vector3 rel = va - vb;
			if (ra != null && !ra.isKinematic && rb != null && !rb.isKinematic && Vector3.Dot (rel, n) > 0) {
				float an = Vector3.Dot (va, n), bn = Vector3.Dot (vb, n), ma = ra.mass, mb = rb.mass;
				float an2 = (an * (ma - mb) + 2 * mb * bn) / (ma + mb), bn2 = (bn * (mb - ma) + 2 * ma * an) / (ma + mb);
				ra.velocity = va + n * (an2 - an);
				rb.velocity = vb + n * (bn2 - bn);
				bool aStruck = va.sqrMagnitude < vb.sqrMagnitude;
				Rigidbody struck = aStruck ? ra : rb;
				if (struck.velocity.sqrMagnitude > 1e-6f)
					struck.transform.rotation = Quaternion.FromToRotation (Vector3.up, struck.velocity.normalized);
			}
			Send (a.gameObject, b);
			Send (b.gameObject, a);
		}

		static void Send (GameObject to, Collider other)
		{
			if (to.destroyed || other.destroyed)
				return;
			var c = new Collision { gameObject = other.gameObject, transform = other.transform };
			to.SendMessage ("OnCollisionEnter", c);
		}

		public static bool Raycast (Ray ray, out RaycastHit hit, float distance)
		{
			hit = new RaycastHit ();
			float best = float.MaxValue;
			foreach (Collider c in Colliders ()) {
				Vector3 oc = c.transform.position - ray.origin;
				float t = Vector3.Dot (oc, ray.direction);
				float d2 = oc.sqrMagnitude - t * t, r = c.WorldRadius;
				if (d2 > r * r)
					continue;
				float th = Mathf.Sqrt (r * r - d2), t0 = t - th;
				// A ray that starts inside a collider hits it at distance 0 here, while Unity's
				// Raycast does not report colliders that contain the ray's origin.
				if (t0 < 0)
					t0 = t + th >= 0 ? 0 : -1;
				if (t0 < 0 || t0 > distance || t0 >= best)
					continue;
				best = t0;
				hit = new RaycastHit { transform = c.transform };
			}
			return best < float.MaxValue;
		}

		public static bool Raycast (Ray ray, out RaycastHit hit) { return Raycast (ray, out hit, float.MaxValue); }
	}
}

// Stand-in for the Unity engine: plain physics with sphere colliders, rigidbodies and raycasts.
using System;
using System.Collections.Generic;

namespace UnityEngine {

	/// A sphere round its object's position; the scene sets its radius and whether it is a trigger.
	public class Collider : Component {
		public float radius = 0.5f;
		public bool isTrigger;
	}

	public class Collision {
		public GameObject gameObject;
	}

	public class Rigidbody : Component {
		public float mass = 1;
		public Vector3 velocity;
		public bool freezeRotation;
		/// Unity's default force mode: one physics step of the force.
		public void AddForce(Vector3 force) { velocity = velocity + force * (Physics.timeStep / mass); }
	}

	public struct RaycastHit {
		public Collider collider;
		public float distance;
	}

	public static class Physics {
		internal const float timeStep = 0.02f;
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		internal static List<T> active<T>() where T : Component {
			var found = new List<T>();
			foreach (GameObject go in PlayerLoop.objects.ToArray())
				if (go.activeInHierarchy) foreach (Component c in go.components) if (c is T t) found.Add(t);
			return found;
		}

		internal static void reset() { touching.Clear(); }

		/// Moves rigidbodies by their velocity, then sends one message to both objects for each pair of
		/// colliders that has just begun to overlap.
		internal static void step() {
			foreach (Rigidbody body in active<Rigidbody>())
				body.transform.position = body.transform.position + body.velocity * timeStep;
			List<Collider> colliders = active<Collider>();
			var now = new HashSet<(Collider, Collider)>();
			var begun = new List<(Collider, Collider)>();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++) {
					Collider a = colliders[i], b = colliders[j];
					if (a.gameObject == b.gameObject) continue;
					if ((a.transform.position - b.transform.position).magnitude >= a.radius + b.radius) continue;
					now.Add((a, b));
					if (!touching.Contains((a, b)) && !touching.Contains((b, a))) begun.Add((a, b));
				}
			touching = now;
			foreach (var (a, b) in begun) {
				if (a.isTrigger || b.isTrigger) {
					PlayerLoop.send(a.gameObject, "OnTriggerEnter", b);
					PlayerLoop.send(b.gameObject, "OnTriggerEnter", a);
				} else {
					PlayerLoop.send(a.gameObject, "OnCollisionEnter", new Collision { gameObject = b.gameObject });
					PlayerLoop.send(b.gameObject, "OnCollisionEnter", new Collision { gameObject = a.gameObject });
				}
			}
		}

		/// The nearest collider on a layer in the mask; one the ray starts inside is not hit.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask) {
			hitInfo = new RaycastHit { distance = float.MaxValue };
			foreach (Collider c in active<Collider>()) {
				if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
				Vector3 toCentre = c.transform.position - ray.origin;
				float along = Vector3.Dot(toCentre, ray.direction);
				float apart = toCentre.magnitude * toCentre.magnitude - along * along;
				if (toCentre.magnitude <= c.radius || along < 0 || apart > c.radius * c.radius) continue;
				float t = along - (float)Math.Sqrt(c.radius * c.radius - apart);
				if (t <= distance && t < hitInfo.distance)
					hitInfo = new RaycastHit { collider = c, distance = t };
			}
			return hitInfo.collider != null;
		}
	}
}

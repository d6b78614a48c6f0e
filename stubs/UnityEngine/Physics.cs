// Plain stand-in for the Unity engine (not the game's code): box colliders, trigger messages, rays,
// rigidbodies moved by their forces and nav agents walking straight to their destination.
using System;
using System.Collections.Generic;

namespace UnityEngine;

public class Collider : Component {
	public bool isTrigger;
	public Vector3 size = new Vector3(1, 1, 1);
	internal Vector3 half { get { Vector3 scale = transform.localScale; return new Vector3(size.x * scale.x, size.y * scale.y, size.z * scale.z) * 0.5f; } }
}

public class Rigidbody : Component {
	public Vector3 velocity;
	public void AddForce(Vector3 force) { velocity += force * Time.deltaTime; }
}

public class NavMeshAgent : Behaviour {
	public float speed = 3.5f;
	internal bool moving;
	private Vector3 target;
	public Vector3 destination { get { return target; } set { target = value; moving = true; } }
}

public struct Ray {
	public Vector3 origin, direction;
	public Ray(Vector3 origin, Vector3 direction) {
		this.origin = origin;
		direction.Normalize();
		this.direction = direction;
	}
}

public struct RaycastHit {
	public Vector3 point;
}

public static class Physics {
	private static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

	// the nearest active box in the mask that the ray enters within maxDistance; a box holding the origin is not hit
	public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance = float.PositiveInfinity, int layerMask = -1) {
		hit = new RaycastHit();
		float nearest = maxDistance;
		bool found = false;
		foreach (Collider box in Object.FindObjectsOfType<Collider>()) {
			Vector3 c = box.transform.position, h = box.half, o = ray.origin, d = ray.direction;
			if ((layerMask & (1 << box.gameObject.layer)) == 0 || Within(o - c, h)) continue;
			float near = 0, far = float.PositiveInfinity;
			if (Slab(o.x, d.x, c.x, h.x, ref near, ref far) && Slab(o.y, d.y, c.y, h.y, ref near, ref far)
				&& Slab(o.z, d.z, c.z, h.z, ref near, ref far) && near <= nearest) {
				nearest = near;
				hit.point = o + d * near;
				found = true;
			}
		}
		return found;
	}

	private static bool Slab(float origin, float direction, float center, float half, ref float near, ref float far) {
		if (direction == 0) return Math.Abs(origin - center) <= half;
		float t1 = (center - half - origin) / direction, t2 = (center + half - origin) / direction;
		near = Math.Max(near, Math.Min(t1, t2));
		far = Math.Min(far, Math.Max(t1, t2));
		return near <= far;
	}

	internal static void Step() {
		foreach (Rigidbody body in Object.FindObjectsOfType<Rigidbody>()) body.transform.position += body.velocity * Time.deltaTime;
		foreach (NavMeshAgent agent in Object.FindObjectsOfType<NavMeshAgent>()) {
			if (!agent.enabled || !agent.moving) continue;
			Vector3 way = agent.destination - agent.transform.position;
			float step = agent.speed * Time.deltaTime;
			agent.transform.position = way.magnitude <= step ? agent.destination : agent.transform.position + way * (step / way.magnitude);
		}
		Collider[] colliders = Object.FindObjectsOfType<Collider>();
		HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
		for (int i = 0; i < colliders.Length; i++) {
			for (int j = i + 1; j < colliders.Length; j++) {
				Collider a = colliders[i], b = colliders[j];
				if (!a || !b || !a.gameObject.activeInHierarchy || !b.gameObject.activeInHierarchy || a.gameObject == b.gameObject
					|| !(a.isTrigger || b.isTrigger) || !Overlap(a, b)) continue;
				now.Add((a, b));
				if (touching.Contains((a, b))) continue;
				Enter(a, b);
				Enter(b, a);
			}
		}
		touching = now;
	}

	private static bool Overlap(Collider a, Collider b) { return Within(a.transform.position - b.transform.position, a.half + b.half); }

	private static bool Within(Vector3 d, Vector3 h) { return Math.Abs(d.x) < h.x && Math.Abs(d.y) < h.y && Math.Abs(d.z) < h.z; }

	// Unity destroys at the frame's end, so both sides of a touch hear of it even if the first destroys one
	private static void Enter(Collider self, Collider other) {
		foreach (Component component in self.gameObject.components.ToArray()) {
			if (component) component.Send("OnTriggerEnter", other);
		}
	}
}

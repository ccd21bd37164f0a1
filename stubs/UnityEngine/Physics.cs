// A stand-in for the Unity engine: plain physics. Box colliders as axis-aligned boxes, rays against
// them, trigger messages, bodies that move by their velocity. No gravity, no collisions.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Each fixed step moves the first rigidbody of each live object by its velocity. It then
	/// checks pairs that include a trigger for box overlap and messages only the pairs that were
	/// absent from the previous step's touching set.
	/// </summary>
	[Flags]
	public enum RigidbodyConstraints
	{
		None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8,
		FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64,
		FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public Rigidbody attachedRigidbody { get { return gameObject.GetComponentInParent<Rigidbody>(); } }
		/// <summary>
		/// Colliders other than boxes give no bounds, so rays and triggers pass them by.
		/// </summary>
		internal virtual bool Bounds(out Vector3 min, out Vector3 max) { min = max = transform.position; return false; }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = new Vector3(1, 1, 1);
		internal override bool Bounds(out Vector3 min, out Vector3 max)
		{
			// Ignores rotation and scale, unlike Unity's box collider.
			Vector3 c = transform.position + center;
			min = c - size / 2;
			max = c + size / 2;
			return true;
		}
	}

	public class Rigidbody : Component
	{
		public RigidbodyConstraints constraints;
		public float mass = 1, drag, angularDrag = 0.05f;
		[NonSerialized] public Vector3 velocity;
		public void AddForce(Vector3 force) { velocity = velocity + force / mass * Time.fixedDeltaTime; }
		public void AddRelativeForce(Vector3 force) { AddForce(transform.rotation * force); }
		/// <summary>
		/// Ignores the position, so no torque results, unlike Unity.
		/// </summary>
		public void AddForceAtPosition(Vector3 force, Vector3 position) { AddForce(force); }
		internal void Move(float dt)
		{
			velocity = velocity * Mathf.Max(0, 1 - drag * dt);
			Vector3 d = velocity * dt;
			if ((constraints & RigidbodyConstraints.FreezePositionX) != 0) d.x = 0;
			if ((constraints & RigidbodyConstraints.FreezePositionY) != 0) d.y = 0;
			if ((constraints & RigidbodyConstraints.FreezePositionZ) != 0) d.z = 0;
			transform.position = transform.position + d;
		}
	}

	public class FixedJoint : Component { }
	public class Collision { }

	public struct Ray
	{
		Vector3 direction_;
		public Vector3 origin;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; direction_ = direction.normalized; }
		public Vector3 direction { get { return direction_; } set { direction_ = value.normalized; } }
	}

	public struct RaycastHit
	{
		public Vector3 point, normal;
		public float distance;
		public Collider collider;
		public Rigidbody rigidbody { get { return collider == null ? null : collider.attachedRigidbody; } }
	}

	public static class Physics
	{
		internal static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) { return Raycast(ray, out hitInfo, maxDistance, -1); }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = new RaycastHit();
			bool found = false;
			foreach (Collider c in Colliders())
			{
				Vector3 min, max;
				if ((layerMask & (1 << c.gameObject.layer)) == 0 || !c.Bounds(out min, out max)) continue;
				float t;
				Vector3 n;
				if (!Enter(ray, min, max, out t, out n) || t > maxDistance || (found && t >= hitInfo.distance)) continue;
				found = true;
				hitInfo.distance = t;
				hitInfo.point = ray.origin + ray.direction * t;
				hitInfo.normal = n;
				hitInfo.collider = c;
			}
			return found;
		}

		// Where the ray enters the box from outside; a ray from inside does not hit it.
		static bool Enter(Ray ray, Vector3 min, Vector3 max, out float t, out Vector3 normal)
		{
			float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
			float[] lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			int axis = -1;
			normal = Vector3.zero;
			t = 0;
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(d[i]) < 1e-9f)
				{
					if (o[i] < lo[i] || o[i] > hi[i]) return false;
					continue;
				}
				float a = (lo[i] - o[i]) / d[i], b = (hi[i] - o[i]) / d[i];
				if (a > b) { float s = a; a = b; b = s; }
				if (a > near) { near = a; axis = i; }
				if (b < far) far = b;
			}
			if (axis < 0 || near < 0 || near > far) return false;
			t = near;
			float[] nv = new float[3];
			nv[axis] = d[axis] > 0 ? -1 : 1;
			normal = new Vector3(nv[0], nv[1], nv[2]);
			return true;
		}

		static List<Collider> Colliders()
		{
			List<Collider> all = new List<Collider>();
			foreach (GameObject g in Engine.LiveObjects())
				foreach (Component c in g.comps) if (c is Collider && ((Collider)c).enabled && !c.destroyed) all.Add((Collider)c);
			return all;
		}

		// One fixed step: bodies move, then colliders that begin to overlap, one of them a trigger, are told.
		internal static void Step(float dt)
		{
			foreach (GameObject g in Engine.LiveObjects())
			{
				Rigidbody r = g.GetComponent<Rigidbody>();
				if (r != null) r.Move(dt);
			}
			List<Collider> all = Colliders();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
				{
					Collider a = all[i], b = all[j];
					Vector3 amin, amax, bmin, bmax;
					// Unity also needs a rigidbody on one of the pair, but this pairing does not.
					if (!a.isTrigger && !b.isTrigger) continue;
					if (!a.Bounds(out amin, out amax) || !b.Bounds(out bmin, out bmax)) continue;
					if (amin.x > bmax.x || bmin.x > amax.x || amin.y > bmax.y || bmin.y > amax.y || amin.z > bmax.z || bmin.z > amax.z) continue;
					Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
					if (ra != null && ra == rb) continue;
					now.Add((a, b));
					if (touching.Contains((a, b))) continue;
					Tell(a, b);
					Tell(b, a);
				}
			touching = now;
		}
		static void Tell(Collider self, Collider other)
		{
			Send(self.gameObject, other);
			Rigidbody r = self.attachedRigidbody;
			if (r != null && r.gameObject != self.gameObject) Send(r.gameObject, other);
		}
		static void Send(GameObject g, Collider other)
		{
			foreach (Component c in g.comps.ToArray())
				if (c is MonoBehaviour && ((MonoBehaviour)c).enabled) Engine.Send(c, "OnTriggerEnter", other);
		}
	}
}

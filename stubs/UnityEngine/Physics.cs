// Part of a stand-in of the Unity 3.5 engine: rays hit the axis-aligned bounds of colliders; bodies that are not kinematic fall and
// stop on them (a box sweep a fixed step, no rotation; a bounce only by a physic material, off colliders without a body).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }

	public sealed class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity;
		public float mass = 1f, drag, angularDrag = 0.05f;
		public bool useGravity = true, isKinematic, freezeRotation;
		internal List<Collider> touching = new List<Collider>();
		/// <summary>An impulse or a velocity change at once; a force or an acceleration as if held for one fixed step.</summary>
		public void AddForce(Vector3 force, ForceMode mode)
		{
			if (mode == ForceMode.Impulse) velocity += force / mass;
			else if (mode == ForceMode.VelocityChange) velocity += force;
			else velocity += (mode == ForceMode.Force ? force / mass : force) * Time.fixedDeltaTime;
		}
		public void AddForce(Vector3 force) => AddForce(force, ForceMode.Force);
		public void AddForce(float x, float y, float z) => AddForce(new Vector3(x, y, z), ForceMode.Force);
		public void AddForce(float x, float y, float z, ForceMode mode) => AddForce(new Vector3(x, y, z), mode);
	}

	/// <summary>How a collider's body bounces off a collider without a body that it hits: what of its speed into it comes back (0
	/// none, 1 all).</summary>
	public class PhysicMaterial : Object
	{
		public float bounciness;
	}

	public abstract class Collider : Component
	{
		public bool enabled = true, isTrigger;
		/// <summary>Its physic material; with none it bounces as the default material does: not at all.</summary>
		public PhysicMaterial material;
		/// <summary>World axis-aligned bounds: the transform's position and scale.</summary>
		public virtual Bounds bounds => new Bounds(transform.position, Abs(transform.lossyScale));
		internal static Vector3 Abs(Vector3 v) => new Vector3(Math.Abs(v.x), Math.Abs(v.y), Math.Abs(v.z));
		/// <summary>The body on this object or the nearest one above it.</summary>
		public Rigidbody attachedRigidbody
		{
			get { for (var t = transform; t != null; t = t.par) foreach (var c in t.go.comps) if (c is Rigidbody r) return r; return null; }
		}
	}
	public sealed class BoxCollider : Collider
	{
		public Vector3 center, size = Vector3.one;
		public override Bounds bounds => new Bounds(transform.TransformPoint(center), Abs(Vector3.Scale(size, transform.lossyScale)));
	}
	public sealed class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		public override Bounds bounds
		{
			get { Vector3 s = Abs(transform.lossyScale); return new Bounds(transform.TransformPoint(center), Vector3.one * (2f * radius * Math.Max(s.x, Math.Max(s.y, s.z)))); }
		}
	}
	public sealed class MeshCollider : Collider
	{
		public Mesh sharedMesh;
	}

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
		public Vector3 point { get; internal set; }
		public float distance { get; internal set; }
		public Transform transform => collider?.transform;
		public Rigidbody rigidbody => collider?.go.GetComponent<Rigidbody>();
	}

	public class Collision
	{
		public Collider collider { get; internal set; }
		public Rigidbody rigidbody { get; internal set; }
		/// <summary>The other body's object, or the other collider's when it has no body.</summary>
		public GameObject gameObject => rigidbody != null ? rigidbody.gameObject : collider?.gameObject;
		public Transform transform => gameObject?.transform;
		public Vector3 relativeVelocity { get; internal set; }
	}

	public class ControllerColliderHit
	{
		public Collider collider { get; internal set; }
		public GameObject gameObject => collider?.gameObject;
		public Transform transform => collider?.transform;
	}

	public static class Physics
	{
		public const int DefaultRaycastLayers = ~(1 << 2);
		public static Vector3 gravity { get; set; } = new Vector3(0, -9.81f, 0);
		/// <summary>The least speed into a collider that bounces; a slower one is lost, so that what bounces comes to rest.</summary>
		public static float bounceThreshold { get; set; } = 2;

		/// <summary>Every hit of enabled colliders on active objects in the layer mask, nearest first; as in Unity, a collider the
		/// ray starts inside is not hit.</summary>
		public static RaycastHit[] RaycastAll(Ray ray, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			var hits = new List<RaycastHit>();
			foreach (var g in Engine.objects)
			{
				if ((layerMask & (1 << g.layerVal)) == 0 || !g.activeInHierarchy) continue;
				foreach (var c in g.comps)
					if (c is Collider col && col.enabled && !col.bounds.Contains(ray.origin) && col.bounds.IntersectRay(ray, out float d) && d <= distance)
						hits.Add(new RaycastHit { collider = col, distance = d, point = ray.GetPoint(d) });
			}
			hits.Sort((a, b) => a.distance.CompareTo(b.distance));
			return hits.ToArray();
		}
		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers) =>
			RaycastAll(new Ray(origin, direction), distance, layerMask);
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			var hits = RaycastAll(ray, distance, layerMask);
			hitInfo = hits.Length > 0 ? hits[0] : default;
			return hits.Length > 0;
		}
		public static bool Raycast(Ray ray, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers) => Raycast(ray, out _, distance, layerMask);
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers) =>
			Raycast(new Ray(origin, direction), out hitInfo, distance, layerMask);
		public static bool Raycast(Vector3 origin, Vector3 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers) =>
			Raycast(new Ray(origin, direction), out _, distance, layerMask);
	
		/// <summary>One fixed step of the bodies that are not kinematic and have colliders (a body with none, whose shape the art
		/// would give, stays put): gravity and drag change their velocity; the box of their colliders is pushed out of the
		/// colliders without a body that it overlaps, then swept along the move to the first collider in its way, where it
		/// stops; what goes into a collider is lost, or, into one without a body from the bounce threshold up, turned back times
		/// the most bounciness of its colliders' materials; what slides on a collider under it slows. A collider newly touched
		/// sends OnCollisionEnter to both sides.</summary>
		internal static void Simulate(float dt)
		{
			// every collider that stops a body, with its own body (found once a step)
			List<(Collider c, Rigidbody body)> solid = null;
			foreach (var g in Engine.objects.ToArray())
			{
				if (!(g.comps.Find(c => c is Rigidbody) is Rigidbody rb) || rb.isKinematic || g.destroyed || !g.activeInHierarchy) continue;
				var own = Array.FindAll(g.GetComponentsInChildren<Collider>(), c => c.enabled && !c.isTrigger && c.attachedRigidbody == rb);
				if (own.Length == 0) continue;
				float bounce = own.Max(c => c.material != null ? c.material.bounciness : 0);
				solid = solid ?? Engine.objects.FindAll(o => o.activeInHierarchy).SelectMany(o => o.comps.OfType<Collider>()).Where(c => c.enabled && !c.isTrigger)
					.Select(c => (c, c.attachedRigidbody)).ToList();
				if (rb.useGravity) rb.velocity += gravity * dt;
				rb.velocity *= Math.Max(0, 1 - rb.drag * dt);
				Bounds box = own[0].bounds;
				foreach (var c in own) box.Encapsulate(c.bounds);
				Vector3 at = box.center;
				var touching = new List<Collider>();
				bool grounded = false;
				foreach (var (c, body) in solid)
				{
					if (body == rb) continue;
					Bounds e = Around(c, box);
					if (!e.Contains(at)) continue;
					touching.Add(c);
					// (another body moving into this one touches it, without pushing it out)
					if (body != null) continue;
					// out by the nearest face
					int axis = 0; float best = float.MaxValue, to = 0;
					for (int i = 0; i < 3; i++)
						foreach (float face in new[] { e.min[i], e.max[i] })
							if (Math.Abs(face - at[i]) < best) { best = Math.Abs(face - at[i]); axis = i; to = face; }
					// (the way out is the face's side, also for a box that rests right on it)
					Stop(rb, axis, to == e.max[axis] ? 1 : -1, bounce);
					grounded |= axis == 1 && to == e.max[1];
					at[axis] = to;
				}
				// sliding on what it stands on slows it (the default material's friction, 0.6)
				if (grounded)
				{
					Vector3 v = rb.velocity, side = new Vector3(v.x, 0, v.z);
					float cut = 0.6f * Math.Abs(gravity.y) * dt, speed = side.magnitude;
					rb.velocity = v - (speed <= cut ? side : side * (cut / speed));
				}
				Vector3 move = rb.velocity * dt;
				Collider hit = null;
				float far = move.magnitude;
				Bounds hitBox = default;
				if (far > 0)
					foreach (var (c, body) in solid)
					{
						if (body == rb || touching.Contains(c)) continue;
						Bounds e = Around(c, box);
						if (e.IntersectRay(new Ray(at, move), out float d) && d <= far) { far = d; hit = c; hitBox = e; }
					}
				at += move.normalized * far;
				if (hit != null)
				{
					touching.Add(hit);
					for (int i = 0; i < 3; i++)
						if (Math.Abs(at[i] - hitBox.min[i]) < 1e-3f || Math.Abs(at[i] - hitBox.max[i]) < 1e-3f) Stop(rb, i, hitBox.center[i] - at[i] < 0 ? 1 : -1, hit.attachedRigidbody == null ? bounce : 0);
				}
				g.transform.position += at - box.center;
				var before = rb.touching;
				rb.touching = touching;
				foreach (var c in touching)
				{
					if (before.Contains(c)) continue;
					var other = c.attachedRigidbody;
					Engine.Deliver(g, "OnCollisionEnter", new Collision { collider = c, rigidbody = other, relativeVelocity = rb.velocity });
					Engine.Deliver(other != null ? other.gameObject : c.gameObject, "OnCollisionEnter", new Collision { collider = own[0], rigidbody = rb, relativeVelocity = -rb.velocity });
				}
			}
		}
		/// <summary>The bounds of a collider grown by a box's half size and a skin: where the box's centre touches it.</summary>
		static Bounds Around(Collider c, Bounds box)
		{
			Bounds e = c.bounds;
			e.extents += box.extents + Vector3.one * 0.01f;
			return e;
		}
		/// <summary>What of the velocity goes against the way out (its sign) along an axis is lost, or turned back times the bounciness
		/// when it is not under the bounce threshold.</summary>
		static void Stop(Rigidbody rb, int axis, float outward, float bounce)
		{
			Vector3 v = rb.velocity;
			if (v[axis] * outward < 0) { v[axis] *= Math.Abs(v[axis]) < bounceThreshold ? 0 : -bounce; rb.velocity = v; }
		}
	}
}

// Part of a stand-in of the Unity 3.5 engine: rigidbodies and colliders keep state; rays hit the axis-aligned bounds of colliders.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }

	public sealed class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity;
		public float mass = 1f, drag, angularDrag = 0.05f;
		public bool useGravity = true, isKinematic, freezeRotation;
		/// <summary>Nothing moves here; an impulse or a velocity change still shows in velocity.</summary>
		public void AddForce(Vector3 force, ForceMode mode)
		{
			if (mode == ForceMode.Impulse) velocity += force / mass;
			else if (mode == ForceMode.VelocityChange) velocity += force;
		}
		public void AddForce(Vector3 force) => AddForce(force, ForceMode.Force);
		public void AddForce(float x, float y, float z) => AddForce(new Vector3(x, y, z), ForceMode.Force);
		public void AddForce(float x, float y, float z, ForceMode mode) => AddForce(new Vector3(x, y, z), mode);
	}

	public abstract class Collider : Component
	{
		public bool enabled = true, isTrigger;
		/// <summary>World axis-aligned bounds: the transform's position and scale.</summary>
		public virtual Bounds bounds => new Bounds(transform.position, Abs(transform.lossyScale));
		internal static Vector3 Abs(Vector3 v) => new Vector3(Math.Abs(v.x), Math.Abs(v.y), Math.Abs(v.z));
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
		public GameObject gameObject => collider?.gameObject;
		public Transform transform => collider?.transform;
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
	}
}

// Part of a stand-in of the Unity 3.5 engine: Transform, the hierarchy and its world/local maths.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Keeps each transform's local position, rotation and scale with its parent and child links;
	/// world values are worked out on demand by walking up the parent chain, and world setters
	/// convert back into the parent's space. Reparenting reads the world pose before relinking and
	/// writes it back after, so the order of those steps matters.
	/// </summary>
	public enum Space { World, Self }

	public class Transform : Component, IEnumerable
	{
		internal Vector3 lp, ls = Vector3.one;
		internal Quaternion lr = Quaternion.identity;
		[NonSerialized] internal Transform par;
		[NonSerialized] internal List<Transform> kids = new List<Transform>();
		internal Transform() { }

		public Transform parent { get => par; set => SetParent(value, true); }
		/// <summary>Reparents, keeping the world position, rotation and scale unless told otherwise; activity follows the new parent.</summary>
		internal void SetParent(Transform p, bool keepWorld)
		{
			if (ReferenceEquals(p, par)) return;
			for (Transform t = p; t != null; t = t.par)
				if (t == this) { Debug.LogError("Cannot make a transform a child of itself or of its children."); return; }
			Vector3 wp = position, ws = lossyScale;
			Quaternion wr = rotation;
			par?.kids.Remove(this);
			par = p;
			p?.kids.Add(this);
			if (keepWorld)
			{
				position = wp; rotation = wr;
				ls = p == null ? ws : Div(ws, p.lossyScale);
			}
			if (go != null && !go.destroyed) Engine.Refresh(go);
		}
		static float Div(float a, float b) => b == 0 ? 0 : a / b;
		static Vector3 Div(Vector3 a, Vector3 b) => new Vector3(Div(a.x, b.x), Div(a.y, b.y), Div(a.z, b.z));

		public Transform root { get { Transform t = this; while (t.par != null) t = t.par; return t; } }
		public int childCount => kids.Count;
		public int GetChildCount() => kids.Count;
		public Transform GetChild(int index) => kids[index];
		public IEnumerator GetEnumerator() => kids.ToArray().GetEnumerator();
		public void DetachChildren() { foreach (var k in kids.ToArray()) k.parent = null; }
		public bool IsChildOf(Transform parent) { for (Transform t = this; t != null; t = t.par) if (t == parent) return true; return false; }

		/// <summary>A descendant by name or path "a/b"; on a placeholder object a missing one is made on demand.</summary>
		public Transform Find(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				if (part.Length == 0) continue;
				Transform next = t.kids.Find(k => k.go.objName == part);
				if (next == null)
				{
					if (!t.go.placeholder) return null;
					next = GameObject.Placeholder(part, t.go).transform;
				}
				t = next;
			}
			return t;
		}
		public Transform FindChild(string name) => Find(name);

		public Vector3 localPosition { get => lp; set => lp = value; }
		public Quaternion localRotation { get => lr; set => lr = value; }
		public Vector3 localScale { get => ls; set => ls = value; }
		public Vector3 localEulerAngles { get => lr.eulerAngles; set => lr = Quaternion.Euler(value); }
		public Vector3 position
		{
			get => par == null ? lp : par.TransformPoint(lp);
			set => lp = par == null ? value : par.InverseTransformPoint(value);
		}
		public Quaternion rotation
		{
			get => par == null ? lr : par.rotation * lr;
			set => lr = par == null ? value : Quaternion.Inverse(par.rotation) * value;
		}
		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
		/// <summary>
		/// Scales are multiplied axis by axis and rotation is ignored, so under a rotated parent
		/// with non-uniform scale this can differ from Unity, which takes that rotation into
		/// account.
		/// </summary>
		public Vector3 lossyScale => par == null ? ls : Vector3.Scale(par.lossyScale, ls);
		public Vector3 right { get => rotation * Vector3.right; set => rotation = Quaternion.FromToRotation(Vector3.right, value); }
		public Vector3 up { get => rotation * Vector3.up; set => rotation = Quaternion.FromToRotation(Vector3.up, value); }
		public Vector3 forward { get => rotation * Vector3.forward; set => rotation = Quaternion.LookRotation(value); }
		public Matrix4x4 localToWorldMatrix => par == null ? Matrix4x4.TRS(lp, lr, ls) : par.localToWorldMatrix * Matrix4x4.TRS(lp, lr, ls);

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 w = lp + lr * Vector3.Scale(ls, p);
			return par == null ? w : par.TransformPoint(w);
		}
		public Vector3 TransformPoint(float x, float y, float z) => TransformPoint(new Vector3(x, y, z));
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 l = par == null ? p : par.InverseTransformPoint(p);
			return Div(Quaternion.Inverse(lr) * (l - lp), ls);
		}
		public Vector3 TransformDirection(Vector3 d) => rotation * d;
		public Vector3 InverseTransformDirection(Vector3 d) => Quaternion.Inverse(rotation) * d;

		public void Translate(Vector3 translation) => Translate(translation, Space.Self);
		public void Translate(Vector3 translation, Space relativeTo) => position += relativeTo == Space.World ? translation : TransformDirection(translation);
		public void Translate(float x, float y, float z) => Translate(new Vector3(x, y, z), Space.Self);
		public void Translate(float x, float y, float z, Space relativeTo) => Translate(new Vector3(x, y, z), relativeTo);
		public void Translate(Vector3 translation, Transform relativeTo) => position += relativeTo != null ? relativeTo.TransformDirection(translation) : translation;

		public void Rotate(Vector3 eulerAngles) => Rotate(eulerAngles, Space.Self);
		public void Rotate(Vector3 eulerAngles, Space relativeTo) => Apply(Quaternion.Euler(eulerAngles), relativeTo);
		public void Rotate(float x, float y, float z) => Rotate(new Vector3(x, y, z), Space.Self);
		public void Rotate(float x, float y, float z, Space relativeTo) => Rotate(new Vector3(x, y, z), relativeTo);
		public void Rotate(Vector3 axis, float angle) => Rotate(axis, angle, Space.Self);
		public void Rotate(Vector3 axis, float angle, Space relativeTo) => Apply(Quaternion.AngleAxis(angle, axis), relativeTo);
		void Apply(Quaternion q, Space relativeTo) { if (relativeTo == Space.Self) lr = lr * q; else rotation = q * rotation; }
		public void RotateAround(Vector3 axis, float angle) => Apply(Quaternion.AngleAxis(angle * Mathf.Rad2Deg, axis), Space.World); // Unity 3.5's obsolete form: radians, world axis
		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}

		public void LookAt(Transform target) => LookAt(target.position, Vector3.up);
		public void LookAt(Transform target, Vector3 worldUp) => LookAt(target.position, worldUp);
		public void LookAt(Vector3 worldPosition) => LookAt(worldPosition, Vector3.up);
		public void LookAt(Vector3 worldPosition, Vector3 worldUp)
		{
			Vector3 d = worldPosition - position;
			if (d != Vector3.zero) rotation = Quaternion.LookRotation(d, worldUp);
		}
	}
}

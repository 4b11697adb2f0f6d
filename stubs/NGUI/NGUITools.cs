// Small working replacement of NGUI 2.7 written for this game (own code, written from its callers).
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Helpers of NGUI's NGUITools, Unity 3.5 flavour (the active state of a game object is not nested,
/// so activating or deactivating a widget walks its whole tree), plus the game's own additions.
/// </summary>
static public class NGUITools
{
	static public bool GetActive (GameObject go) { return go != null && go.active; }

	static public void SetActiveSelf (GameObject go, bool state) { go.active = state; }

	static public void SetActive (GameObject go, bool state)
	{
		if (go == null) return;
		if (state) SetActiveSelf(go, true);
		SetActiveChildren(go, state);
		if (!state) SetActiveSelf(go, false);
	}

	static public void SetActiveChildren (GameObject go, bool state)
	{
		Transform t = go.transform;
		for (int i = 0; i < t.childCount; ++i) SetActive(t.GetChild(i).gameObject, state);
	}

	static public void SetLayer (GameObject go, int layer)
	{
		go.layer = layer;
		Transform t = go.transform;
		for (int i = 0; i < t.childCount; ++i) SetLayer(t.GetChild(i).gameObject, layer);
	}

	/// <summary>Destroys the object; a game object is first taken out of its parent, so a grid sees it gone at once.</summary>
	static public void Destroy (UnityEngine.Object obj)
	{
		if (obj == null) return;
		GameObject go = obj as GameObject;
		if (go != null) go.transform.parent = null;
		UnityEngine.Object.Destroy(obj);
	}

	static public T FindInParents<T> (GameObject go) where T : Component
	{
		for (Transform t = go != null ? go.transform : null; t != null; t = t.parent)
		{
			T comp = t.GetComponent<T>();
			if (comp != null) return comp;
		}
		return null;
	}

	static public T[] FindActive<T> () where T : Component
	{
		List<T> list = new List<T>();
		foreach (UnityEngine.Object o in UnityEngine.Object.FindObjectsOfType(typeof(T)))
		{
			T c = o as T;
			if (c != null && GetActive(c.gameObject)) list.Add(c);
		}
		return list.ToArray();
	}

	/// <summary>The first active camera that draws the given layer.</summary>
	static public Camera FindCameraForLayer (int layer)
	{
		int layerMask = 1 << layer;
		foreach (Camera cam in FindActive<Camera>())
			if ((cam.cullingMask & layerMask) != 0) return cam;
		return null;
	}

	/// <summary>Wires a click on the button to target.SendMessage(funcName, button), through its UIButtonMessage.</summary>
	static public UIButtonMessage AddButtonMessage (GameObject btn, GameObject target, string funcName)
	{
		UIButtonMessage msg = btn.GetComponent<UIButtonMessage>();
		if (msg == null) msg = btn.AddComponent<UIButtonMessage>();
		msg.target = target;
		msg.functionName = funcName;
		msg.trigger = UIButtonMessage.Trigger.OnClick;
		return msg;
	}

	/// <summary>Puts a panel at the given vertical position.</summary>
	static public void NGuiEV (Transform panel, float y)
	{
		Vector3 pos = panel.localPosition;
		pos.y = y;
		panel.localPosition = pos;
	}

	/// <summary>Moves a panel vertically by the given amount.</summary>
	static public void NGuiEVDelta (Transform panel, float delta) { NGuiEV(panel, panel.localPosition.y + delta); }
}

/// <summary>The maths that NGUI's widgets, springs and draggable cameras rest on.</summary>
static public class NGUIMath
{
	/// <summary>Direct3D samples texels half a pixel off: NGUI moves even-sized widgets by half a pixel there.</summary>
	static public Vector3 ApplyHalfPixelOffset (Vector3 pos, Vector3 scale)
	{
		RuntimePlatform p = Application.platform;
		if (p == RuntimePlatform.WindowsPlayer || p == RuntimePlatform.WindowsWebPlayer || p == RuntimePlatform.WindowsEditor)
		{
			if (Mathf.RoundToInt(scale.x) == Mathf.RoundToInt(scale.x * 0.5f) * 2) pos.x -= 0.5f;
			if (Mathf.RoundToInt(scale.y) == Mathf.RoundToInt(scale.y * 0.5f) * 2) pos.y += 0.5f;
		}
		return pos;
	}

	/// <summary>Share of the way a spring of the given strength covers in deltaTime (NGUI lerps 0.001*strength each millisecond).</summary>
	static public float SpringLerp (float strength, float deltaTime)
	{
		int ms = Mathf.RoundToInt(Mathf.Min(deltaTime, 1f) * 1000f);
		return 1f - (float)Math.Pow(1f - Mathf.Clamp01(0.001f * strength), ms);
	}

	static public float SpringLerp (float from, float to, float strength, float deltaTime) { return Mathf.Lerp(from, to, SpringLerp(strength, deltaTime)); }

	static public Vector3 SpringLerp (Vector3 from, Vector3 to, float strength, float deltaTime) { return Vector3.Lerp(from, to, SpringLerp(strength, deltaTime)); }

	/// <summary>Slows the velocity down over deltaTime and returns the distance it covered meanwhile.</summary>
	static public Vector2 SpringDampen (ref Vector2 velocity, float strength, float deltaTime)
	{
		int ms = Mathf.RoundToInt(Mathf.Min(deltaTime, 1f) * 1000f);
		float d = 1f - strength * 0.001f;
		float dn = (float)Math.Pow(d, ms);
		Vector2 offset = velocity * (0.06f * (1f - dn) / (1f - d));
		velocity *= dn;
		return offset;
	}

	/// <summary>The offset that brings the rectangle inside the area (or the area inside it when it is the larger).</summary>
	static public Vector2 ConstrainRect (Vector2 minRect, Vector2 maxRect, Vector2 minArea, Vector2 maxArea)
	{
		Vector2 offset = Vector2.zero;
		float diffX = (maxRect.x - minRect.x) - (maxArea.x - minArea.x);
		float diffY = (maxRect.y - minRect.y) - (maxArea.y - minArea.y);
		if (diffX > 0f) { minArea.x -= diffX; maxArea.x += diffX; }
		if (diffY > 0f) { minArea.y -= diffY; maxArea.y += diffY; }
		if (minRect.x < minArea.x) offset.x += minArea.x - minRect.x;
		if (maxRect.x > maxArea.x) offset.x -= maxRect.x - maxArea.x;
		if (minRect.y < minArea.y) offset.y += minArea.y - minRect.y;
		if (maxRect.y > maxArea.y) offset.y -= maxRect.y - maxArea.y;
		return offset;
	}

	/// <summary>World-space bounds of every widget under the root.</summary>
	static public Bounds CalculateAbsoluteWidgetBounds (Transform root) { return WidgetBounds(root, null); }

	/// <summary>Bounds of every widget under the child, in the space of the root.</summary>
	static public Bounds CalculateRelativeWidgetBounds (Transform root, Transform child) { return WidgetBounds(child, root); }

	static Bounds WidgetBounds (Transform child, Transform space)
	{
		bool any = false;
		Bounds b = new Bounds(Vector3.zero, Vector3.zero);
		foreach (UIWidget w in child.GetComponentsInChildren<UIWidget>())
		{
			if (!GetWidgetActive(w)) continue;
			Vector2 off = w.pivotOffset;
			for (int c = 0; c < 4; ++c)
			{
				Vector3 v = w.transform.TransformPoint(new Vector3(off.x + (c & 1), off.y - (c >> 1), 0f));
				if (space != null) v = space.InverseTransformPoint(v);
				if (any) b.Encapsulate(v); else { b = new Bounds(v, Vector3.zero); any = true; }
			}
		}
		return b;
	}

	static bool GetWidgetActive (UIWidget w) { return w.enabled && NGUITools.GetActive(w.gameObject); }
}

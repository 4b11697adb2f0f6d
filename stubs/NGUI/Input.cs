// Small working replacement of NGUI 2.7 written for this game (own code, written from its callers).
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// NGUI's event system, put on a UI camera. The first UICamera (highest camera depth) reads the touches each frame,
/// finds the widget collider under each finger and sends it OnPress(bool), OnDrag(Vector2 delta), OnSelect(bool),
/// OnClick(), OnDoubleClick() and OnDrop(GameObject) by SendMessage, as NGUI does on a touch screen.
/// </summary>
public class UICamera : MonoBehaviour
{
	public enum ClickNotification { None, Always, BasedOnDelta }

	/// <summary>State of one finger.</summary>
	public class MouseOrTouch
	{
		public Vector2 pos;
		public Vector2 delta;
		public Vector2 totalDelta;
		public Camera pressedCam;
		public GameObject current;
		public GameObject pressed;
		public float clickTime = 0f;
		public ClickNotification clickNotification = ClickNotification.Always;
		public bool dragStarted = false;
	}

	public LayerMask eventReceiverMask = -1;
	public float rangeDistance = -1f;
	public float touchDragThreshold = 40f;
	public float touchClickThreshold = 40f;

	/// <summary>The finger whose event is being sent.</summary>
	static public MouseOrTouch currentTouch;
	static public Camera currentCamera;
	static public RaycastHit lastHit;
	static public GameObject hoveredObject;
	static GameObject mSel;
	static List<UICamera> mList = new List<UICamera>();
	static Dictionary<int, MouseOrTouch> mTouches = new Dictionary<int, MouseOrTouch>();

	void Awake ()
	{
		mList.Add(this);
		mList.Sort((a, b) => (b.camera != null ? b.camera.depth : 0f).CompareTo(a.camera != null ? a.camera.depth : 0f));
	}

	void OnDestroy () { mList.Remove(this); }

	/// <summary>True when a widget collider seen by an active UI camera is under the screen point.</summary>
	static public bool Raycast (Vector3 inPos, out RaycastHit hit)
	{
		foreach (UICamera cam in mList)
		{
			Camera c = cam.camera;
			if (c == null || !cam.enabled || !NGUITools.GetActive(cam.gameObject)) continue;
			Vector3 vp = c.ScreenToViewportPoint(inPos);
			if (vp.x < 0f || vp.x > 1f || vp.y < 0f || vp.y > 1f) continue;
			float dist = cam.rangeDistance > 0f ? cam.rangeDistance : c.farClipPlane - c.nearClipPlane;
			RaycastHit[] hits = Physics.RaycastAll(c.ScreenPointToRay(inPos), dist, c.cullingMask & (int)cam.eventReceiverMask);
			if (hits.Length == 0) continue;
			hit = hits[0];
			foreach (RaycastHit h in hits) if (h.distance < hit.distance) hit = h;
			currentCamera = c;
			return true;
		}
		hit = new RaycastHit();
		return false;
	}

	/// <summary>Sends the event to the object, as NGUI does: SendMessage, no receiver required.</summary>
	static public void Notify (GameObject go, string funcName, object obj)
	{
		if (go != null) go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
	}

	void Update ()
	{
		// the first active camera of the list (the deepest) handles the touches, as NGUI's eventHandler
		if (mList.Find(c => c != null && c.enabled && NGUITools.GetActive(c.gameObject)) != this) return;
		for (int i = 0; i < Input.touchCount; ++i)
		{
			Touch touch = Input.GetTouch(i);
			bool pressed = touch.phase == TouchPhase.Began || !mTouches.ContainsKey(touch.fingerId);
			bool unpressed = touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled;
			MouseOrTouch t;
			if (!mTouches.TryGetValue(touch.fingerId, out t)) mTouches[touch.fingerId] = t = new MouseOrTouch();
			currentTouch = t;
			t.delta = pressed ? Vector2.zero : touch.position - t.pos;
			t.pos = touch.position;
			hoveredObject = Raycast(t.pos, out lastHit) ? lastHit.collider.gameObject : null;
			t.current = hoveredObject;
			if (pressed) t.pressedCam = currentCamera;
			else if (t.pressed != null) currentCamera = t.pressedCam;
			ProcessTouch(pressed, unpressed);
			if (unpressed) mTouches.Remove(touch.fingerId);
			currentTouch = null;
		}
	}

	void ProcessTouch (bool pressed, bool unpressed)
	{
		MouseOrTouch t = currentTouch;
		if (pressed)
		{
			Notify(t.pressed, "OnPress", false);
			t.pressed = t.current;
			if (mSel != null && mSel != t.pressed) { Notify(mSel, "OnSelect", false); mSel = null; }
			t.clickNotification = ClickNotification.Always;
			t.totalDelta = Vector2.zero;
			t.dragStarted = false;
			Notify(t.pressed, "OnPress", true);
		}
		else if (t.pressed != null && t.delta.magnitude != 0f)
		{
			t.totalDelta += t.delta;
			float mag = t.totalDelta.magnitude;
			if (!t.dragStarted && touchDragThreshold < mag)
			{
				t.dragStarted = true;
				t.delta = t.totalDelta;
			}
			if (t.dragStarted)
			{
				Notify(t.pressed, "OnDrag", t.delta);
				if (t.clickNotification == ClickNotification.BasedOnDelta && touchClickThreshold < mag) t.clickNotification = ClickNotification.None;
			}
		}
		if (!unpressed || t.pressed == null) return;
		Notify(t.pressed, "OnPress", false);
		if (t.pressed == t.current)
		{
			mSel = t.pressed;
			Notify(mSel, "OnSelect", true);
			if (t.clickNotification != ClickNotification.None)
			{
				float time = Time.realtimeSinceStartup;
				Notify(t.pressed, "OnClick", null);
				if (t.clickTime + 0.25f > time) Notify(t.pressed, "OnDoubleClick", null);
				t.clickTime = time;
			}
		}
		else Notify(t.current, "OnDrop", t.pressed);
		t.pressed = null;
	}
}

/// <summary>Sends target.SendMessage(functionName, gameObject) when its trigger happens on this widget (a click by default).</summary>
public class UIButtonMessage : MonoBehaviour
{
	public enum Trigger { OnClick, OnMouseOver, OnMouseOut, OnPress, OnRelease, OnDoubleClick }

	public GameObject target;
	public string functionName;
	public Trigger trigger = Trigger.OnClick;
	public bool includeChildren = false;

	void OnPress (bool isPressed) { if (enabled && trigger == (isPressed ? Trigger.OnPress : Trigger.OnRelease)) Send(); }

	void OnClick () { if (enabled && trigger == Trigger.OnClick) Send(); }

	void OnDoubleClick () { if (enabled && trigger == Trigger.OnDoubleClick) Send(); }

	void Send ()
	{
		if (string.IsNullOrEmpty(functionName)) return;
		if (target == null) target = gameObject;
		if (!includeChildren) { target.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver); return; }
		foreach (Transform t in target.GetComponentsInChildren<Transform>())
			t.gameObject.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
	}
}

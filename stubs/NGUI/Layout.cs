// Small working replacement of NGUI 2.7 written for this game (own code, written from its callers).
using System.Collections.Generic;
using UnityEngine;

/// <summary>Lays its children out in cells of cellWidth x cellHeight, maxPerLine to a line (0: one line), left to right and downwards.</summary>
public class UIGrid : MonoBehaviour
{
	public enum Arrangement { Horizontal, Vertical }

	public Arrangement arrangement = Arrangement.Horizontal;
	public int maxPerLine = 0;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public bool repositionNow = false;
	public bool sorted = false;
	public bool hideInactive = true;
	bool mStarted = false;

	void Start () { mStarted = true; Reposition(); }

	void Update () { if (repositionNow) { repositionNow = false; Reposition(); } }

	/// <summary>The children to lay out, in order (by name when sorted), the inactive ones left out when hideInactive.</summary>
	static public List<Transform> Children (Transform t, bool sorted, bool hideInactive)
	{
		List<Transform> list = new List<Transform>();
		for (int i = 0; i < t.childCount; ++i)
		{
			Transform child = t.GetChild(i);
			if (!hideInactive || NGUITools.GetActive(child.gameObject)) list.Add(child);
		}
		if (sorted) list.Sort((a, b) => string.Compare(a.name, b.name));
		return list;
	}

	/// <summary>Lays the children out now; before the grid has started, at its first frame.</summary>
	public void Reposition ()
	{
		if (!mStarted) { repositionNow = true; return; }
		int x = 0, y = 0;
		foreach (Transform t in Children(transform, sorted, hideInactive))
		{
			float z = t.localPosition.z;
			t.localPosition = arrangement == Arrangement.Horizontal ? new Vector3(cellWidth * x, -cellHeight * y, z) : new Vector3(cellWidth * y, -cellHeight * x, z);
			if (++x >= maxPerLine && maxPerLine > 0) { x = 0; ++y; }
		}
	}
}

/// <summary>Lays its children out in rows of `columns` (0: one row), each cell as large as its widgets, padding around each.</summary>
public class UITable : MonoBehaviour
{
	public int columns = 0;
	public Vector2 padding = Vector2.zero;
	public bool sorted = false;
	public bool hideInactive = true;
	public bool repositionNow = false;
	bool mStarted = false;

	void Start () { mStarted = true; Reposition(); }

	void LateUpdate () { if (repositionNow) { repositionNow = false; Reposition(); } }

	public void Reposition ()
	{
		if (!mStarted) { repositionNow = true; return; }
		List<Transform> children = UIGrid.Children(transform, sorted, hideInactive);
		int n = children.Count, cols = columns > 0 ? columns : Mathf.Max(1, n);
		Bounds[] cell = new Bounds[n];
		Bounds[] col = new Bounds[cols];
		Bounds[] row = new Bounds[(n + cols - 1) / cols];
		for (int i = 0; i < n; ++i)
		{
			Transform t = children[i];
			Bounds b = NGUIMath.CalculateRelativeWidgetBounds(t, t);
			Vector3 min = Vector3.Scale(b.min, t.localScale), max = Vector3.Scale(b.max, t.localScale);
			cell[i] = new Bounds((min + max) * 0.5f, max - min);
			col[i % cols].Encapsulate(cell[i]);
			row[i / cols].Encapsulate(cell[i]);
		}
		float xOffset = 0f, yOffset = 0f;
		for (int i = 0; i < n; ++i)
		{
			Bounds b = cell[i], c = col[i % cols], r = row[i / cols];
			Vector3 pos = children[i].localPosition;
			pos.x = xOffset - c.min.x + padding.x;
			pos.y = -yOffset - b.center.y - r.extents.y - padding.y;
			children[i].localPosition = pos;
			xOffset += c.size.x + padding.x * 2f;
			if ((i + 1) % cols == 0) { xOffset = 0f; yOffset += r.size.y + padding.y * 2f; }
		}
	}
}

/// <summary>
/// A camera that the finger drags over a list: Press/Drag/Scroll move it, it keeps the momentum when released,
/// and springs back so that the widgets under rootForBounds stay in its view.
/// </summary>
public class UIDraggableCamera : IgnoreTimeScale
{
	public Transform rootForBounds;
	public Vector2 scale = Vector2.one;
	public float scrollWheelFactor = 0f;
	public float momentumAmount = 35f;
	public bool mPressed = false;
	Vector2 mMomentum = Vector2.zero;
	Bounds mBounds;
	float mScroll = 0f;

	Vector3 CalculateConstrainOffset ()
	{
		Camera cam = camera;
		if (cam == null || rootForBounds == null || rootForBounds.childCount == 0) return Vector3.zero;
		Rect r = cam.rect;
		Vector3 bottomLeft = cam.ScreenToWorldPoint(new Vector3(r.xMin * Screen.width, r.yMin * Screen.height, 0f));
		Vector3 topRight = cam.ScreenToWorldPoint(new Vector3(r.xMax * Screen.width, r.yMax * Screen.height, 0f));
		return NGUIMath.ConstrainRect(mBounds.min, mBounds.max, bottomLeft, topRight);
	}

	/// <summary>Brings the content back into view, at once or by a spring; true when it had to move.</summary>
	public bool ConstrainToBounds (bool immediate)
	{
		if (rootForBounds == null) return false;
		Vector3 offset = CalculateConstrainOffset();
		if (offset.magnitude <= 0f) return false;
		if (immediate) transform.position -= offset;
		else
		{
			SpringPosition sp = SpringPosition.Begin(gameObject, transform.position - offset, 13f);
			sp.ignoreTimeScale = true;
			sp.worldSpace = true;
		}
		return true;
	}

	public void Press (bool isPressed)
	{
		if (rootForBounds == null) return;
		mPressed = isPressed;
		if (isPressed)
		{
			mBounds = NGUIMath.CalculateAbsoluteWidgetBounds(rootForBounds);
			mMomentum = Vector2.zero;
			mScroll = 0f;
			SpringPosition sp = GetComponent<SpringPosition>();
			if (sp != null) sp.enabled = false;
		}
		else ConstrainToBounds(false);
	}

	/// <summary>Moves the camera against the finger's movement (in screen pixels).</summary>
	public void Drag (Vector2 delta)
	{
		if (UICamera.currentTouch != null) UICamera.currentTouch.clickNotification = UICamera.ClickNotification.BasedOnDelta;
		UIRoot root = NGUITools.FindInParents<UIRoot>(gameObject);
		if (root != null) delta *= root.pixelSizeAdjustment;
		Vector2 offset = Vector2.Scale(delta, -scale);
		transform.localPosition += (Vector3)offset;
		mMomentum = Vector2.Lerp(mMomentum, mMomentum + offset * (0.01f * momentumAmount), 0.67f);
	}

	public void Scroll (float delta)
	{
		if (!enabled || !NGUITools.GetActive(gameObject)) return;
		if (Mathf.Sign(mScroll) != Mathf.Sign(delta)) mScroll = 0f;
		mScroll += delta * scrollWheelFactor;
	}

	void Update ()
	{
		float delta = UpdateRealTimeDelta();
		if (mPressed)
		{
			SpringPosition sp = GetComponent<SpringPosition>();
			if (sp != null) sp.enabled = false;
			mScroll = 0f;
			return;
		}
		mMomentum += scale * (mScroll * 20f);
		mScroll = NGUIMath.SpringLerp(mScroll, 0f, 20f, delta);
		if (mMomentum.magnitude > 0.01f && rootForBounds != null)
		{
			transform.localPosition += (Vector3)NGUIMath.SpringDampen(ref mMomentum, 9f, delta);
			mBounds = NGUIMath.CalculateAbsoluteWidgetBounds(rootForBounds);
			if (!ConstrainToBounds(false))
			{
				SpringPosition sp = GetComponent<SpringPosition>();
				if (sp != null) sp.enabled = false;
			}
			return;
		}
		mScroll = 0f;
		NGUIMath.SpringDampen(ref mMomentum, 9f, delta);
	}
}

/// <summary>Put on a list item: the finger pressing, dragging or scrolling on it drives the draggable camera.</summary>
public class UIDragCamera : MonoBehaviour
{
	public UIDraggableCamera draggableCamera;

	void Awake () { if (draggableCamera == null) draggableCamera = NGUITools.FindInParents<UIDraggableCamera>(gameObject); }

	bool Live { get { return enabled && NGUITools.GetActive(gameObject) && draggableCamera != null; } }

	void OnPress (bool isPressed) { if (Live) draggableCamera.Press(isPressed); }

	void OnDrag (Vector2 delta) { if (Live) draggableCamera.Drag(delta); }

	void OnScroll (float delta) { if (Live) draggableCamera.Scroll(delta); }
}

/// <summary>A panel whose contents the finger drags: it moves with the finger along `scale`, and ResetPosition puts it back where it started.</summary>
public class UIDraggablePanel : MonoBehaviour
{
	public Vector3 scale = new Vector3(0f, 1f, 0f);
	Vector3 mStart;

	void Awake () { mStart = transform.localPosition; }

	public void Drag (Vector2 delta)
	{
		if (UICamera.currentTouch != null) UICamera.currentTouch.clickNotification = UICamera.ClickNotification.BasedOnDelta;
		transform.localPosition += Vector3.Scale((Vector3)delta, scale);
	}

	public void ResetPosition () { transform.localPosition = mStart; }
}

/// <summary>Put on a panel's item: the finger dragging on it drags the panel.</summary>
public class UIDragPanelContents : MonoBehaviour
{
	public UIDraggablePanel draggablePanel;

	void Start () { if (draggablePanel == null) draggablePanel = NGUITools.FindInParents<UIDraggablePanel>(gameObject); }

	void OnDrag (Vector2 delta) { if (enabled && NGUITools.GetActive(gameObject) && draggablePanel != null) draggablePanel.Drag(delta); }
}

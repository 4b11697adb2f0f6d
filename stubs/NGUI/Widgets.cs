// Small working replacement of NGUI 2.7 written for this game (own code, written from its callers).
using UnityEngine;

/// <summary>
/// Base of every NGUI widget. As in NGUI 2.7 the widget is a unit rectangle placed by its pivot and sized by
/// the transform's local scale. It keeps its state (colour, depth, pivot); drawing is not done.
/// </summary>
public abstract class UIWidget : MonoBehaviour
{
	public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

	public Color color = Color.white;
	public Pivot pivot = Pivot.Center;
	public int depth = 0;
	protected Material mMat;

	public float alpha { get { return color.a; } set { Color c = color; c.a = value; color = c; } }

	/// <summary>Offset of the widget's top-left corner from its pivot, in widget units (x grows right, y grows up).</summary>
	public Vector2 pivotOffset
	{
		get
		{
			int p = (int)pivot;
			return new Vector2(-0.5f * (p % 3), 0.5f * (p / 3));
		}
	}

	public virtual Material material { get { return mMat; } set { mMat = value; } }

	public virtual Texture mainTexture { get { return material != null ? material.mainTexture : null; } set { if (material != null) material.mainTexture = value; } }

	/// <summary>Snaps the widget to whole pixels.</summary>
	public virtual void MakePixelPerfect ()
	{
		Transform t = transform;
		Vector3 pos = t.localPosition;
		t.localPosition = new Vector3(Mathf.Round(pos.x), Mathf.Round(pos.y), Mathf.Round(pos.z));
		Vector3 ls = t.localScale;
		t.localScale = new Vector3(Mathf.Max(1f, Mathf.Round(ls.x)), Mathf.Max(1f, Mathf.Round(ls.y)), 1f);
	}
}

/// <summary>A sprite of an atlas, chosen by name.</summary>
public class UISprite : UIWidget
{
	public string spriteName;
}

public class UISlicedSprite : UISprite { }

public class UILabel : UIWidget
{
	public string text = "";
}

/// <summary>A widget drawing one texture through its own material.</summary>
public class UITexture : UIWidget
{
	/// <summary>The material, made on first use when none was given, so a texture can always be set on it.</summary>
	public override Material material
	{
		get
		{
			if (mMat == null) mMat = new Material(Shader.Find("Unlit/Transparent Colored"));
			return mMat;
		}
		set { mMat = value; }
	}

	public override void MakePixelPerfect ()
	{
		Texture tex = mainTexture;
		if (tex != null) transform.localScale = new Vector3(tex.width, tex.height, 1f);
		base.MakePixelPerfect();
	}
}

/// <summary>A progress bar: the foreground is scaled to the value, and the receiver is told of each change.</summary>
public class UISlider : MonoBehaviour
{
	public enum Direction { Horizontal, Vertical }

	public Transform foreground;
	public Direction direction = Direction.Horizontal;
	public GameObject eventReceiver;
	public string functionName = "OnSliderChange";
	float mValue = 1f;
	Vector3 mFullSize;
	bool mSized = false;

	public float sliderValue
	{
		get { return mValue; }
		set
		{
			float val = Mathf.Clamp01(value);
			if (mSized && val == mValue) return;
			mValue = val;
			if (foreground != null)
			{
				if (!mSized) mFullSize = foreground.localScale;
				Vector3 s = mFullSize;
				if (direction == Direction.Horizontal) s.x *= val; else s.y *= val;
				foreground.localScale = s;
			}
			mSized = true;
			if (eventReceiver != null && !string.IsNullOrEmpty(functionName))
				eventReceiver.SendMessage(functionName, val, SendMessageOptions.DontRequireReceiver);
		}
	}
}

/// <summary>A checkbox: a click flips it, and the receiver is told of the new state.</summary>
public class UICheckbox : MonoBehaviour
{
	public bool startsChecked = true;
	public GameObject eventReceiver;
	public string functionName = "OnActivate";
	bool mChecked;

	void Awake () { mChecked = startsChecked; }

	void OnClick () { if (enabled) isChecked = !isChecked; }

	public bool isChecked
	{
		get { return mChecked; }
		set
		{
			if (mChecked == value) return;
			mChecked = value;
			if (eventReceiver != null && !string.IsNullOrEmpty(functionName))
				eventReceiver.SendMessage(functionName, value, SendMessageOptions.DontRequireReceiver);
		}
	}
}

/// <summary>Root of a UI tree: scales it so that one unit is one pixel of the screen (automatic) or of manualHeight.</summary>
public class UIRoot : MonoBehaviour
{
	public bool automatic = true;
	public int manualHeight = 720;

	public int activeHeight { get { return automatic ? Mathf.Max(2, Screen.height) : manualHeight; } }

	/// <summary>Screen pixels to UI units.</summary>
	public float pixelSizeAdjustment { get { return automatic ? 1f : (float)manualHeight / Mathf.Max(2, Screen.height); } }

	void Start () { Update(); }

	void Update ()
	{
		float size = 2f / activeHeight;
		if (transform.localScale != new Vector3(size, size, size)) transform.localScale = new Vector3(size, size, size);
	}
}

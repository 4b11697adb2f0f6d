// Small working replacement of NGUI 2.7 written for this game (own code, written from its callers).
using UnityEngine;

/// <summary>Base of scripts that move on real time rather than on the scaled game time.</summary>
public class IgnoreTimeScale : MonoBehaviour
{
	float mTimeStart = -1f;
	float mTimeDelta = 0f;

	public float realTimeDelta { get { return mTimeDelta; } }

	/// <summary>Real seconds since the previous call (0 on the first, at most 1).</summary>
	protected float UpdateRealTimeDelta ()
	{
		float now = Time.realtimeSinceStartup;
		mTimeDelta = mTimeStart < 0f ? 0f : Mathf.Clamp(now - mTimeStart, 0f, 1f);
		mTimeStart = now;
		return mTimeDelta;
	}
}

/// <summary>
/// Base of the tweens: while enabled, each frame advances the factor by Time.deltaTime / duration
/// (after delay), eases it by method and the animation curve, and hands it to OnUpdate.
/// </summary>
public abstract class UITweener : IgnoreTimeScale
{
	public enum Method { Linear, EaseIn, EaseOut, EaseInOut, BounceIn, BounceOut }
	public enum Style { Once, Loop, PingPong }

	public Method method = Method.Linear;
	public Style style = Style.Once;
	public AnimationCurve animationCurve = new AnimationCurve(new Keyframe(0f, 0f, 0f, 1f), new Keyframe(1f, 1f, 1f, 0f));
	public float delay = 0f;
	public float duration = 1f;
	public GameObject eventReceiver;
	public string callWhenFinished;

	bool mStarted = false;
	float mStartTime = 0f;
	float mAmountPerDelta = 1f;
	float mFactor = 0f;

	float amountPerDelta
	{
		get
		{
			float amount = duration > 0f ? 1f / duration : 1000f;
			return mAmountPerDelta < 0f ? -amount : amount;
		}
	}

	public float tweenFactor { get { return mFactor; } }

	void Start () { Update(); }

	/// <summary>
	/// This stub always steps on scaled game time (Time.deltaTime, Time.time). NGUI's tweener has
	/// an ignoreTimeScale switch, on by default, that steps it on real time instead.
	/// </summary>
	void Update ()
	{
		if (!mStarted) { mStarted = true; mStartTime = Time.time + delay; }
		if (Time.time < mStartTime) return;
		mAmountPerDelta = amountPerDelta;
		mFactor += mAmountPerDelta * Mathf.Min(Time.deltaTime, Time.time - mStartTime);

		if (style == Style.Loop)
		{
			if (mFactor > 1f) mFactor -= Mathf.Floor(mFactor);
		}
		else if (style == Style.PingPong)
		{
			if (mFactor > 1f) { mFactor = 1f - (mFactor - Mathf.Floor(mFactor)); mAmountPerDelta = -mAmountPerDelta; }
			else if (mFactor < 0f) { mFactor = -mFactor; mFactor -= Mathf.Floor(mFactor); mAmountPerDelta = -mAmountPerDelta; }
		}

		if (style == Style.Once && (mFactor > 1f || mFactor < 0f))
		{
			mFactor = Mathf.Clamp01(mFactor);
			Sample(mFactor, true);
			if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
				eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
			if ((mFactor == 1f && mAmountPerDelta > 0f) || (mFactor == 0f && mAmountPerDelta < 0f)) enabled = false;
		}
		else Sample(mFactor, false);
	}

	/// <summary>Applies the tween at the given factor (0 = from, 1 = to).</summary>
	public void Sample (float factor, bool isFinished)
	{
		float val = Mathf.Clamp01(factor);
		switch (method)
		{
			case Method.EaseIn: val = 1f - Mathf.Sin(0.5f * Mathf.PI * (1f - val)); break;
			case Method.EaseOut: val = Mathf.Sin(0.5f * Mathf.PI * val); break;
			case Method.EaseInOut: val = val - Mathf.Sin(val * 2f * Mathf.PI) / (2f * Mathf.PI); break;
			case Method.BounceIn: val = Bounce(val); break;
			case Method.BounceOut: val = 1f - Bounce(1f - val); break;
		}
		OnUpdate(animationCurve != null ? animationCurve.Evaluate(val) : val, isFinished);
	}

	static float Bounce (float val)
	{
		if (val < 0.363636f) return 7.5685f * val * val;
		if (val < 0.727272f) { val -= 0.545454f; return 7.5625f * val * val + 0.75f; }
		if (val < 0.90909f) { val -= 0.818181f; return 7.5625f * val * val + 0.9375f; }
		val -= 0.9545454f;
		return 7.5625f * val * val + 0.984375f;
	}

	/// <summary>Plays forward (towards to) or in reverse (towards from) from where the tween is.</summary>
	public void Play (bool forward)
	{
		mAmountPerDelta = forward ? Mathf.Abs(mAmountPerDelta) : -Mathf.Abs(mAmountPerDelta);
		enabled = true;
	}

	/// <summary>Goes back to the start of the current direction, delay included.</summary>
	public void Reset ()
	{
		mStarted = false;
		mFactor = mAmountPerDelta < 0f ? 1f : 0f;
		Sample(mFactor, false);
	}

	/// <summary>Plays in the other direction.</summary>
	public void Toggle () { Play(mFactor <= 0f); }

	abstract protected void OnUpdate (float factor, bool isFinished);

	/// <summary>Gets or adds the tween on the object and starts it over the given duration, once, on a linear curve.</summary>
	static public T Begin<T> (GameObject go, float duration) where T : UITweener
	{
		T comp = go.GetComponent<T>();
		if (comp == null) comp = go.AddComponent<T>();
		comp.mStarted = false;
		comp.duration = duration;
		comp.mFactor = 0f;
		comp.mAmountPerDelta = Mathf.Abs(comp.mAmountPerDelta);
		comp.style = Style.Once;
		comp.animationCurve = new AnimationCurve(new Keyframe(0f, 0f, 0f, 1f), new Keyframe(1f, 1f, 1f, 0f));
		comp.eventReceiver = null;
		comp.callWhenFinished = null;
		comp.enabled = true;
		return comp;
	}
}

/// <summary>Tweens the alpha of the widget on the object (or below it).</summary>
public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	protected override void OnUpdate (float factor, bool isFinished)
	{
		UIWidget w = GetComponentInChildren<UIWidget>();
		if (w != null) w.alpha = Mathf.Lerp(from, to, factor);
	}
}

/// <summary>Tweens the local position.</summary>
public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void OnUpdate (float factor, bool isFinished) { transform.localPosition = from * (1f - factor) + to * factor; }

	static public TweenPosition Begin (GameObject go, float duration, Vector3 pos)
	{
		TweenPosition comp = UITweener.Begin<TweenPosition>(go, duration);
		comp.from = go.transform.localPosition;
		comp.to = pos;
		if (duration <= 0f) { comp.Sample(1f, true); comp.enabled = false; }
		return comp;
	}
}

/// <summary>Tweens the local rotation between two sets of Euler angles.</summary>
public class TweenRotation : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void OnUpdate (float factor, bool isFinished) { transform.localRotation = Quaternion.Slerp(Quaternion.Euler(from), Quaternion.Euler(to), factor); }
}

/// <summary>Tweens the local scale.</summary>
public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	protected override void OnUpdate (float factor, bool isFinished) { transform.localScale = from * (1f - factor) + to * factor; }

	static public TweenScale Begin (GameObject go, float duration, Vector3 scale)
	{
		TweenScale comp = UITweener.Begin<TweenScale>(go, duration);
		comp.from = go.transform.localScale;
		comp.to = scale;
		if (duration <= 0f) { comp.Sample(1f, true); comp.enabled = false; }
		return comp;
	}
}

/// <summary>Springs the object's position to the target over the frames, then disables itself.</summary>
public class SpringPosition : IgnoreTimeScale
{
	public Vector3 target = Vector3.zero;
	public float strength = 10f;
	public bool worldSpace = false;
	public bool ignoreTimeScale = false;
	public GameObject eventReceiver;
	public string callWhenFinished;
	float mThreshold = 0f;

	void Update ()
	{
		float delta = ignoreTimeScale ? UpdateRealTimeDelta() : Time.deltaTime;
		Vector3 pos = worldSpace ? transform.position : transform.localPosition;
		if (mThreshold == 0f) mThreshold = (target - pos).magnitude * 0.001f;
		pos = NGUIMath.SpringLerp(pos, target, strength, delta);
		bool done = mThreshold >= (target - pos).magnitude;
		if (done) pos = target;
		if (worldSpace) transform.position = pos; else transform.localPosition = pos;
		if (done)
		{
			enabled = false;
			if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
				eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
		}
	}

	static public SpringPosition Begin (GameObject go, Vector3 pos, float strength)
	{
		SpringPosition sp = go.GetComponent<SpringPosition>();
		if (sp == null) sp = go.AddComponent<SpringPosition>();
		sp.target = pos;
		sp.strength = strength;
		if (!sp.enabled) { sp.mThreshold = 0f; sp.enabled = true; }
		return sp;
	}
}

/*
 * Static helpers that start NGUI tweens on a GameObject. Each one gets a tween component of the
 * needed type, sets its easing, delay, duration and endpoints, starts it with a Begin call and
 * returns it so callers can adjust it further. The two curve-based scale methods destroy any
 * existing TweenScale and add a fresh one. Every other method reuses a component already on the
 * object and adds one only when none exists.
 */
using UnityEngine;

/**
 * Static 类 YXTweenTool Tween工具类
 * */
public static class YXTweenTool
{
	//缩放，播放关闭/开启动画
	public static TweenScale SetTweenScale(GameObject obj, float fDelay, float fDuration, bool bIsZoomIn, Vector3 vOriginScale)
	{
		TweenScale tween = obj.GetComponent<TweenScale>();

		// Destroy instead of reuse, so the new component starts from default settings; Unity
		// removes the old one at the end of the frame.
		if(tween != null)
			Object.Destroy(tween);

		tween = obj.AddComponent("TweenScale") as TweenScale;
		tween.method = UITweener.Method.EaseInOut;
		tween.delay = fDelay;
		tween.duration = fDuration;

		// Only x collapses, to 0.01 rather than 0, so the object folds horizontally but keeps its
		// height and depth; an origin of (1,2,1) collapses to (0.01,2,1).
		Vector3 vMin = new Vector3(0.01f, vOriginScale.y, vOriginScale.z);

		// True runs from the original scale down to the collapsed one; false runs the other way.
		if(bIsZoomIn)
		{
			tween.from = vOriginScale;
			tween.to = vMin;

			// An out-tangent of 0.3 at the start and an in-tangent of 3 at the end make the curve
			// begin slowly and finish fast.
			tween.animationCurve = new AnimationCurve(new Keyframe(0f, 0f, 0f, 0.3f), new Keyframe(1f, 1f, 3f, 0f));
		}
		else
		{
			tween.from = vMin;
			tween.to = vOriginScale;

			// Mirror of the closing curve: a steep start and a gentle landing.
			tween.animationCurve = new AnimationCurve(new Keyframe(0f, 0f, 0f, 3f), new Keyframe(1f, 1f, 0.3f, 0f));
		}

		TweenScale.Begin(obj, fDuration, tween.to);

		return tween;
	}

	//缩放，玩家鼠标动画
	public static TweenScale SetTweenScaleCurve(GameObject obj, float fDelay, float fDuration, Vector3 vFrom, Vector3 vTo)
	{
		TweenScale tween = obj.GetComponent<TweenScale>();
		
		if(tween != null)
			Object.Destroy(tween);
		
		tween = obj.AddComponent("TweenScale") as TweenScale;
		tween.method = UITweener.Method.EaseInOut;
		tween.delay = fDelay;
		tween.duration = fDuration;
		tween.from = vFrom;
		tween.to = vTo;

		// 带节奏的动画
		tween.animationCurve = new AnimationCurve(new Keyframe(0f, 0f, 0f, 4.405f), new Keyframe(0.227f, 1f, 0f, 0f), new Keyframe(0.334f, 0.843f, 0f, 0f), new Keyframe(0.427f, 1f, 0f, 0f), new Keyframe(1f, 1f, 0f, 0f));
		// The curve above reaches 1 at time 0.227, dips to 0.843 at 0.334 and returns to 1 at
		// 0.427, which gives one bounce before it holds at full value.
		TweenScale.Begin(obj, fDuration, tween.to);
		
		return tween;
	}
	
	//平移
	public static TweenPosition SetTweenPosition(GameObject obj, float fDuration, Vector3 vFrom, Vector3 vTo)
	{
		// Shorthand with no delay and EaseInOut easing; both shorter overloads end in the
		// six-argument version.
		return SetTweenPosition(obj, 0.0f, fDuration, vFrom, vTo, UITweener.Method.EaseInOut);
	}
	
	public static TweenPosition SetTweenPosition(GameObject obj, float fDelay, float fDuration, Vector3 vFrom, Vector3 vTo)
	{
		return SetTweenPosition(obj, fDelay, fDuration, vFrom, vTo, UITweener.Method.EaseInOut);
	}
	
	public static TweenPosition SetTweenPosition(GameObject obj, float fDelay, float fDuration, Vector3 vFrom, Vector3 vTo, UITweener.Method method)
	{		
		TweenPosition tween = obj.GetComponent<TweenPosition>();

		if(tween == null)
		{
			tween = obj.AddComponent("TweenPosition") as TweenPosition;
		}

		tween.method = method;
		tween.delay = fDelay;
		tween.duration = fDuration;
		tween.from = vFrom;
		tween.to = vTo;

		UITweener.Begin<TweenPosition>(obj, fDuration);
		
		return tween;
	}
	
	//旋转
	public static TweenRotation SetTweenRotation(Transform tf, float fDelay, float fDuration, Vector3 vFrom, Vector3 vTo)
	{
		// Forwards the transform's GameObject so both overloads share one path.
		return SetTweenRotation(tf.gameObject, fDelay, fDuration, vFrom, vTo);
	}
	
	public static TweenRotation SetTweenRotation(GameObject obj, float fDelay, float fDuration, Vector3 vFrom, Vector3 vTo)
	{
		TweenRotation tween = obj.GetComponent<TweenRotation>();
		
		if(tween == null)
		{
			tween = obj.AddComponent("TweenRotation")as TweenRotation;
		}
		
		tween.method = UITweener.Method.EaseInOut;
		tween.delay = fDelay;
		tween.duration = fDuration;
		tween.from = vFrom;
		tween.to = vTo;

		UITweener.Begin<TweenRotation>(obj, fDuration);
		
		return tween;
	}

	//缩放
	public static TweenScale SetTweenScale(GameObject obj, float fDelay, float fDuration, Vector3 vFrom, Vector3 vTo)
	{
		TweenScale tween = obj.GetComponent<TweenScale>();
		if(tween == null)
		{
			tween = obj.AddComponent("TweenScale")as TweenScale;
		}
		tween.method = UITweener.Method.EaseInOut;
		tween.delay = fDelay;
		tween.duration = fDuration;
		tween.from = vFrom;
		tween.to = vTo;
		
		UITweener.Begin<TweenScale>(obj, fDuration);
		
		return tween;
	}

	//改变透明度 
	public static TweenAlpha SetTweenAlpha(GameObject obj, float fDelay, float fDuration, float fFrom, float fTo)
	{
		
		TweenAlpha tween = obj.GetComponent<TweenAlpha>();
		
		if(tween == null)
		{
			tween = obj.AddComponent("TweenAlpha")as TweenAlpha;
		}
		
		tween.method = UITweener.Method.EaseInOut;
		tween.delay = fDelay;
		tween.duration = fDuration;
		tween.from = fFrom;
		tween.to = fTo;
		
		UITweener.Begin<TweenAlpha>(obj, fDuration);
		
		return tween;
	}

	//修改血条剩余量
	public static YxTweenFill SetTweenFill (GameObject obj, float fDelay, float fDuration, float fFrom, float fTo)
	{
		// Same get-or-add pattern as SetTweenAlpha, applied to YxTweenFill with float endpoints.
		YxTweenFill tween = obj.GetComponent<YxTweenFill>();

		if (tween == null)
		{
			tween = obj.AddComponent("YxTweenFill")as YxTweenFill;
		}

		tween.method = UITweener.Method.EaseInOut;
		tween.delay = fDelay;
		tween.duration = fDuration;
		tween.from = fFrom;
		tween.to = fTo;
		
		UITweener.Begin<YxTweenFill>(obj, fDuration);

		return tween;
	}

}

using UnityEngine;

/**
 * Tween of a bar's fill: moves the UISlider on the object (a blood bar) from one value to another.
 * */
public class YxTweenFill : UITweener
{
	public float from = 1f;
	public float to = 1f;

	private UISlider mSlider;

	override protected void OnUpdate(float factor, bool isFinished)
	{
		if (mSlider == null)
			mSlider = GetComponentInChildren<UISlider>();

		if (mSlider != null)
			mSlider.sliderValue = Mathf.Lerp(from, to, factor);
	}
}

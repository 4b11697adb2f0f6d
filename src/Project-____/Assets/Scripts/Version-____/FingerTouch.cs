using UnityEngine;

/// <summary>
/// The touch event that FingerManager sends to the touched objects
/// (FingerBegin, FingerMove, FingerEnd, FingerCancel, DoubleClick).
/// </summary>
public class FingerTouch
{
	/// <summary>Screen position of the finger.</summary>
	public Vector2 position;

	/// <summary>World point where the finger first hit the object.</summary>
	public Vector3 hitStartPos;

	public static FingerTouch fromTouch(Touch touch)
	{
		FingerTouch ft = new FingerTouch();
		ft.position = touch.position;
		return ft;
	}
}

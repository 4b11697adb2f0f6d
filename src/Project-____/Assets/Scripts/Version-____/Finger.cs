using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A finger that FingerManager follows from touch-down to touch-up:
/// the GUI element it went down on, or the colliders it hit.
/// </summary>
public class Finger
{
	public Touch touch;
	public bool isUI;
	public GUIElement guiEle;
	public List<Collider> colliders = new List<Collider>();
	public bool moved;
}

/*
 * Close destroys the object last registered through SetTarget; with no target set it does nothing.
 */
using UnityEngine;

public class BgClose : MonoBehaviour
{

	public static Transform target;

	public Transform close;

	public static void SetTarget(Transform t) {
		target = t;
	}

	public void Close() {
		if (target == null)
			return;

		GameObject.Destroy(target.gameObject);
	}
}

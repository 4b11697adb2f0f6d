/*
 * Dragging moves the parent by the raw drag delta in local units.
 */
using UnityEngine;

public class MemoryUiCtrl : MonoBehaviour
{

	private void OnDrag(Vector2 delta)
	{
		Vector3 vec = transform.parent.localPosition;
		vec.x += delta.x;
		vec.y += delta.y;
		transform.parent.localPosition = vec;
	}

}

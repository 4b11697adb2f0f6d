/*
 * Hands mouse presses and releases on the door to House.i to handle.
 */
using UnityEngine;

public class RoomDoor : MouseGo {
	public Transform gift;
	public override void MouseDown(Transform tf, Vector3 posi) {
		House.i.MouseDown(tf, posi);
	}

	public override void MouseUp(Transform tf, Vector3 posi) {
		House.i.MouseUp(tf, posi);
	}
}

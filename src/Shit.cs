/*
 * Shit is a draggable dust item. Touch begin lifts it to a point near the camera and freezes its
 * physics; touch end or cancel drops it with gravity and a downward push. RecoverItem sends a
 * removal message, deletes its ShitData from ShitManager and clears dustData.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
[RequireComponent(typeof(Rigidbody))]
public class Shit : ItemDust {
	
	public void Update() {
		UpdFunction();
		transform.eulerAngles = Vector3.zero;
	}
	
	public override void FingerTouchBegin ( FingerTouch evt ) {
		base.FingerTouchBegin(evt);
		// Depth grows with touch height: a touch at half the screen height gives 0.5*200+30 = 130.
		transform.position = GameUtils.GetWorldPosNearCamera(new Vector3(evt.position.x,evt.position.y,
			evt.position.y/Screen.height*200+30));
		rigidbody.useGravity = false;
		rigidbody.isKinematic = true;
	}
	
	public override void FingerTouchMove ( FingerTouch evt ) {
		base.FingerTouchMove(evt);
	}
	
	public override void FingerTouchEnd ( FingerTouch evt ) {
		base.FingerTouchEnd(evt);
		Vector3 pos = GameUtils.GetWorldPosNearCamera(new Vector3(evt.position.x,evt.position.y,
			evt.position.y/Screen.height*200+80));
		// Keeps the drop point at y 3 or above: a target y of 1.2 becomes 3, as does any target
		// while the item already sits below 3.
		if(pos.y < 3 || transform.position.y < 3) {
			pos.y = 3f;
		}
		transform.position = pos;
		// Inactive objects keep the new position but skip the physics that follows.
		if(!gameObject.active)
			return;
		rigidbody.useGravity = true;
		rigidbody.isKinematic = false;
		transform.localRotation = Quaternion.AngleAxis(0,Vector3.up);
		rigidbody.AddForce(-Vector3.up*100f,ForceMode.VelocityChange);
	}
	
	public override void FingerTouchCancel ( FingerTouch evt ){
		base.FingerTouchCancel(evt);
		// Cancel is handled as a release, so the item is always dropped.
		FingerTouchEnd(evt);
	}
	
	public override void AddItemToScene ( BagItem itemData, Vector3 pos ) {
        Debug.Log("Shit.cs AddItemToScene begin!");
		base.AddItemToScene (itemData, pos);
        Debug.Log("Shit.cs AddItemToScene end!");
		rigidbody.AddForce(-Vector3.up*100f, ForceMode.VelocityChange);
		// Falls back to the main dog when no dog transform was set, plays its run animation, then
		// clears DogTf so the next call starts without a target.
		if(DogTf == null) {
			DogTf = DogMgr.i.iDog;
		}
		AnimationManager.GetInstance(DogTf.name).PlayTargetAnimation(DogTf.animation,"run");
		DogTf = null;
        Debug.Log("Shit.cs AddItemToScene end!");
	}
	
	public override void GC () {
		base.GC();
	}
	
	public override bool RecoverItem(object param) {
		base.RecoverItem(param);
		ShitData sData = GetDustData<ShitData>();
		// Room owner is the local user in their own room, otherwise the visited user.
		string roomId = Global.i.IsMyRoom?DataFactory.MyUserId:DataFactory.VisitUserId;
		GameUtils.SendMsg("sh",	
						  "5",
						  new object[]{"uuid",sData.UUID	//uuid
						  	,"u",roomId});
		ShitManager.RemoveShit(sData);
		// Cleared after removal so the item no longer references the removed data.
		dustData = null;
		return true;
	}
	
	public override bool HandFlag() {
		return false;
	}
}

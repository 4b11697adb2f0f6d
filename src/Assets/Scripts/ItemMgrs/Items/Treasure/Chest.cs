/*
 * Chest that opens on touch: pressing plays its Take 001 animation through
 * GameUtils.PlayAnimNotice. PlayAnimNoticeStart sends a b command with the user, item id and index
 * plus the BagItem, and PlayAnimNoticeEnd releases the chest and calls BagMgr.i.CheckChest.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody), typeof(MeshCollider))]
public class Chest : ItemRigibody
{
	/// <summary>
	/// Rotation is forced every frame, so physics never tips the chest out of its -90 degree turn
	/// about x.
	/// </summary>
	public void Update() {
		UpdFunction();
		transform.eulerAngles = Vector3.zero;
		transform.localRotation = Quaternion.AngleAxis(-90, Vector3.right);
	}	
	
	public override void StartFunc ()
	{
		base.StartFunc ();
		
		// The animation is parked at its first frame until touched, and the collider takes its
		// shape from the xiang child's mesh.
		animation["Take 001"].time = 0f;
		animation["Take 001"].speed = 0f;
		animation.Stop();
		(collider as MeshCollider).sharedMesh = transform.FindChild("xiang").GetComponent<MeshFilter>().mesh;
	}
	
	
	public override void FingerTouchBegin (FingerTouch evt)
	{
		base.FingerTouchBegin (evt);
		
		AnimState animState = new AnimState(string.Empty,string.Empty);
		
		Global.i.StartCoroutine(GameUtils.PlayAnimNotice(animation, "Take 001", 1f, WrapMode.Once, Constants.LAYER_SYNC, PlayMode.StopSameLayer,
           animState, true));
	}
	
	public override void FingerTouchEnd (FingerTouch evt)
	{
		base.FingerTouchEnd (evt);
	}
	
	public override void PlayAnimNoticeStart (AnimState param)
	{
		JSONObject jsonObj = GameUtils.GetJSONObject("b","1",
		                  "ut", DataFactory.MyUserId,  
		                  "i", targetData.sId,  
		                  "idx", targetData.idx);
		jsonObj.JustAdd("BagItem", targetData);
		GameUtils.SendMsg(jsonObj);
	}
	
	public override void PlayAnimNoticeEnd (AnimState param)
	{
		GC();
		BagMgr.i.CheckChest();
	}

}

/*
 * A balloon item that floats up after being placed or let go of, stops at a height ceiling that
 * grows with distance from the camera, and then drifts with a random push once a minute. Pieces
 * whose parent is set pass placing, recovering, init and touch calls to the root balloon, which
 * does all the work. InitItem records the local poses of the top and bottom parts and textures
 * them from gift data, and Update writes those poses back each time it runs. Gift balloons, set by
 * InitGift, stay kinematic and ignore most input.
 */
using UnityEngine;

[RequireComponent (typeof(Rigidbody))]
public class Balloon:ItemPack {
	public Transform[] tops;
	public Transform[] btms;
	/// <summary>
	/// Height ceiling at full depth distance, shared by all balloons.
	/// </summary>
	public static float TOP_Y = 70;
	
	Vector3[] localTopPosArr;
	Vector3[] localBtmPosArr;
	Quaternion[] localTopRotationArr;
	Quaternion[] localBtmRotationArr;
	
	private bool startCalTime;
	private float upTime=0;
	private float preAddForceTime=0;
	private bool updTop = false;
	public bool isGift = false;
	/// <summary>
	/// Depth span of the house range, computed on first use and shared by all balloons.
	/// </summary>
	private static float DIS_Z=0;
	//-------------更新气球位置和角度------
	public Balloon parent;
	float lastUpdate = 0;
	public void Update ()
	{
		if(parent!=null)
			return;
		if(isGift)//新手教程中。不用更新
			return;
		lastUpdate += Time.deltaTime;
		// lastUpdate is never reset, so this only delays updates until 0.1 s has passed.
		if(lastUpdate<0.1f)
			return;
		Vector3 pos = transform.position;
		float yHight = GetValidPosY();
		// On reaching the ceiling after release, the balloon is pinned there and switches from
		// rising to drifting.
		if(!moved && pos.y >= yHight){
			pos.y = yHight ;
			transform.position = pos;
			startCalTime = false;
			upTime = 0;
			updTop = true;
		}else{
			// While rising, the upward force grows with time since release.
			if(startCalTime){
				upTime += Time.deltaTime;
				rigidbody.AddForce(Vector3.up * 5 * upTime);
			}
		}
		if(updTop && !rigidbody.isKinematic){
			// On the first update at the top, then every 60 s, velocity is cleared and a random x
			// push from -10 to 20 is added.
			if(preAddForceTime==0 || Time.time - preAddForceTime > 60){
				rigidbody.velocity = Vector3.zero;
				rigidbody.AddForce(Vector3.zero);
				preAddForceTime = Time.time;
				float xForce = CommonUtils.GetRandom(-10f,20f);//60秒后，突然加一个力，使得气球有个真正的随着风飘来飘去的感觉
				rigidbody.AddForce(new Vector3(xForce,1,0));
			}
		}
		if(!rigidbody.isKinematic){
			// A balloon never sinks: downward speed becomes 0.1 upward.
			if(rigidbody.velocity.y < 0){
				Vector3 v = rigidbody.velocity;
				v.y = 0.1f;
				rigidbody.velocity = v;
			}
		}
		CheckPosition();
		transform.eulerAngles = new Vector3(0,90,0);
		if(localTopPosArr!=null){
			for(int i=0;i<tops.Length;i++){
				tops[i].localPosition = localTopPosArr[i];
				tops[i].localRotation = localTopRotationArr[i];
			}
		}
		if(localBtmPosArr!=null){
			for(int i=0;i<btms.Length;i++){
				btms[i].localPosition = localBtmPosArr[i];
				btms[i].localRotation = localBtmRotationArr[i];
			}
		}

	}
	/// <summary>
	/// 获取某个位置的最高点位
	/// </summary>
	/// <returns>The valid position y.</returns>
	private float GetValidPosY(){
		// The ceiling scales from 15 at the camera's z to TOP_Y at the full depth span. For
		// example, span 200 and distance 100 give per 0.5 and 15 + 55 × 0.5 = 42.5.
		if(DIS_Z == 0){
			int[] tmpAct = House.i.actScope;	
			DIS_Z = tmpAct[3] - tmpAct[2];
		}
		Vector3 pos = transform.position;
		float per = Mathf.Abs(pos.z - Global.i.actCamera.position.z) / DIS_Z;
		per = Mathf.Clamp01(per);
		float minH = 15;
		float yHight = minH+(TOP_Y - minH) * per;
		return yHight;
	}
	/// <summary>
	/// 气球拖动结束时放飞气球
	/// </summary>
	void ReleaseBallon(){
		// Floats free with no gravity, restarts the rise timer, clears the drift timer, and
		// returns to scale 3.
		upTime = 0;
		rigidbody.useGravity = false;
		rigidbody.isKinematic = false;
		preAddForceTime = 0;
		startCalTime = true;
		updTop = false;
		transform.localScale = Vector3.one*3.0f;
	}
	public void InitGift(){
		isGift = true;
		rigidbody.useGravity = false;
		rigidbody.isKinematic = true;
	}
	/// <summary>
	/// 放到场景上
	/// </summary>
	/// <param name="itemData">Item data.</param>
	/// <param name="pos">Position.</param>
	public override void AddItemToScene (BagItem itemData,Vector3 pos)
	{
		if(parent!=null){
			parent.AddItemToScene (itemData, pos);
			return;
		}
		if(isGift)//新手教程中。不用触发点击
			return;
		base.AddItemToScene (itemData, pos);
		ReleaseBallon();
		// Registers placement with the bag only once.
		if(!itemData.isInScene){
			itemData.isInScene = true;
			BagMgr.i.PlaceItem(itemData);
			Debug.Log("Balloon.cs PlaceItem end!");
		}
	}
	public override void GC ()
	{
		if(parent!=null){
			parent.GC();
			return;
		}
		if(isGift)//新手教程中。不用gc
			return;
		base.GC ();
	}

	public override bool RecoverItem (object param)
	{
		if(parent!=null){
			return parent.RecoverItem(param);
		}
		// Can only be packed in the player's own room.
		if(!Global.i.IsMyRoom){
			NoticeUi.iNote(LocalLang.CommConst.PACK_BALLOON);
			return false;
		}
		base.RecoverItem (param);
		targetData.isInScene = false;
		BagMgr.i.PlaceItem(targetData);
		return true;
	}
	public override void FingerTouchBegin (FingerTouch evt)
	{
		if(parent!=null){
			parent.TouchBalloon(evt);
			return;
		}
		TouchBalloon(evt);
	}
	public void TouchBalloon (FingerTouch evt)
	{
		if(isGift)//新手教程中。不用触发点击
			return;
		base.FingerTouchBegin (evt);
		// Frozen while held so the drag controls it, and drifting stops.
		if(!rigidbody.isKinematic){
			rigidbody.useGravity = false;
			rigidbody.isKinematic = true;
		}
		updTop = false;
	}

	public override void FingerTouchMove (FingerTouch evt)
	{
		if(parent!=null){
			parent.FingerTouchMove(evt);
			return;
		}
		if(isGift)//新手教程中。不用触发点击
			return;
		base.FingerTouchMove (evt);
		Vector3 pos = transform.position;
		float yHight = GetValidPosY();
		// A drag cannot lift the balloon above the ceiling.
		if(pos.y >= yHight){
			pos.y = yHight ;
			transform.position = pos;
		}
	}

	public override void FingerTouchEnd (FingerTouch evt)
	{
		if(parent!=null){
			parent.FingerTouchEnd(evt);
			return;
		}
		if(isGift)//新手教程中。不用触发点击
			return;
		base.FingerTouchEnd (evt);
		ReleaseBallon();
	}
	
	public bool inited = false;
	public override void InitItem (object param)
	{
		// A root balloon is set up only once, however many children call.
		if(parent!=null && parent.inited)
			return;
		if(parent!=null){
			parent.InitItem(param);
			return;
		}
		base.InitItem (param);
		inited = true;
		string id = (string)param;
		BagItem data = GiftManager.i.GetData(id);
		if(tops!=null){
			localTopPosArr = new Vector3[tops.Length];
			localTopRotationArr = new Quaternion[tops.Length];
			for(int i=0;i<tops.Length;i++){
				Transform top = tops[i];
				localTopPosArr[i]=top.localPosition;
				localTopRotationArr[i]=top.localRotation;
				// giftTops runs parallel to tops. An empty or missing entry gets the placeholder
				// noneTt texture, and the others load from the item's prefix path.
				if(data.giftTops == null || CommonUtils.IsEmpty(data.giftTops[i])){
					top.renderer.material.mainTexture = DarkUi.i.noneTt;
				}else{
					top.renderer.material.mainTexture = Store.i.GetRes<Texture>(GameUtils.GetPrefixPathById(id) + data.giftTops[i]);
				}
			}
		}
		if(btms!=null){
			localBtmPosArr = new Vector3[btms.Length];
			localBtmRotationArr = new Quaternion[btms.Length];
			for(int i=0;i<btms.Length;i++){
				Transform btm = btms[i];
				localBtmPosArr[i]=btm.localPosition;
				localBtmRotationArr[i]=btm.localRotation;
				if(data.giftBtms == null || CommonUtils.IsEmpty(data.giftBtms[i])){
					btm.renderer.material.mainTexture = DarkUi.i.noneTt;
				}else{
					btm.renderer.material.mainTexture = Store.i.GetRes<Texture>(GameUtils.GetPrefixPathById(id) + data.giftBtms[i]);
				}
			}
		}
		transform.localScale = Vector3.one*3.0f;
	}
}

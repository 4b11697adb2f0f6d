/*
 * Keeps the player's queue of incoming gifts from the server and runs the door-delivery scene for
 * the gift at its head. ParseGiftDatas turns each server record into a GiftData and routes it by
 * state. Pending states 1, 4, 7, 8, 10 and 11 join giftDataList. Handled states 2, 3 and 5 become
 * rows in giftMsgList. States 6, 10 and 11 are also stored by dog pair in interGiftDict and
 * InterMng. CheckHasGiftData takes the queue head as nowGift and requests the sender's data;
 * VisitCallback then sets HasData, which lights and rings the door. OpenDoor builds the messenger
 * dog carrying the gift model, and ReceiveGift reports the result, advances the state, pops the
 * head and looks for the next gift.
 */
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

public class GiftManager
{
	/// <summary>
	/// AddMsgData appends rows parsed from server pages and inserts a just-accepted gift at index
	/// 0.
	/// </summary>
	public List<MsgData> giftMsgList = new List<MsgData>(); // 表示時だけメモリ保持。一時的

	/// <summary>
	/// Catalog of giftable items in the order the xml setter reads them.
	/// </summary>
	private List<BagItem> giftList = new List<BagItem>();
	/// <summary>
	/// Each item is stored twice, under its key ("sId_0") and under its bare sId, so GetData(key)
	/// finds it by either form.
	/// </summary>
	private Dictionary<string, BagItem> giftDict = new Dictionary<string, BagItem>();

	/// <summary>
	/// Creation time of the last handled-gift record parsed, sent as "g_c" when paging with get
	/// type "3".
	/// </summary>
	private string oldStartDate = string.Empty;
	/// <summary>
	/// Creation time of the last pending gift queued, sent as "g_c" by the per-minute poll (get
	/// type "2").
	/// </summary>
	private string newStartDate = string.Empty;

	/// <summary>
	/// GetData() clears and refills this same list on every call, so an earlier result changes
	/// under its holder.
	/// </summary>
	List<BagItem> retList = new List<BagItem>();

	/// <summary>
	/// A non-null value blocks CheckHasGiftData from picking another gift until ReceiveGift clears
	/// it.
	/// </summary>
	GiftData nowGift; // 現在の挨拶
	Transform nowGiftTf; // 現在の挨拶アイテム
	Transform giftDog;
	/// <summary>
	/// Direction of the door icon's alpha pulse, +1 rising or -1 falling.
	/// </summary>
	int colorAFlg;
	bool hasData;
	/// <summary>
	/// Setting true refreshes the door at once; setting false leaves the door flag as it is.
	/// </summary>
	private bool HasData
	{
		set
		{
			hasData = value;
			if (hasData)
			{
				FreshDoorGift();
			}
		}
		get { return hasData; }
	}
	private static GiftManager _i;
	/// <summary>
	/// Created lazily on first access; LogoutGC drops it, so the next access starts with empty
	/// queues.
	/// </summary>
	public static GiftManager i
	{
		get
		{
			if (_i == null)
			{
				_i = new GiftManager();
				_i.Init();
			}
			return _i;
		}
	}
	private void Init()
	{
		HasData = false;
		isEnterRoom = false;
		colorAFlg = 1;
		interGiftDict = new Dictionary<string, GiftData>();
		giftDataList = new List<GiftData>();
	}
	public static void LogoutGC()
	{
		_i = null;
	}
	// ギフトデータのパース
	public void ParseGiftDatas(JSONObject json)
	{
		// Without a "gd" array the method returns before msgEnd, the user block or the door
		// refresh are handled.
		ArrayList gDatas = json.GetRecd<ArrayList>("gd");
		if (gDatas == null)
		{
			return;
		}
		// The get type is read from the sent request, so it echoes what SendGetGiftMsg asked for.
		// For types "1" and "3", a page of fewer than 10 records sets msgEnd (7 records with "3"
		// ends paging); the poll type "2" never does.
		string gt = json.GetSend<string>("gt");
		switch (gt)
		{
		case "1": if (gDatas.Count < 10) { msgEnd = true; } break;
		case "2": break;
		case "3": if (gDatas.Count < 10) { msgEnd = true; }
			// An empty type "3" page while the news panel shows type 2 still refreshes that panel.
			if (gDatas.Count <= 0 && NewsUI.i && NewsUI.i.IsAct && NewsUI.i.showType == 2)
			{
				NewsUI.i.FreshNews(0);
			}
			break;
		}
		foreach (Hashtable hashGift in gDatas)
		{
			string itemId = (string)hashGift["i"];
			// Records with an empty item id, or an item ItemMgr does not know, are dropped before
			// any GiftData is built.
			if (CommonUtils.IsEmpty(itemId) || ItemMgr.i.HasntData(itemId))
			{
				continue;
			}
			GiftData gData = new GiftData();
			gData.giftUUID = (string)hashGift["uuid"];
			gData.userId = (string)hashGift["u"];
			gData.fromUserId = (string)hashGift["fu"];
			gData.fromUserName = CommonUtils.Base64Decode((string)hashGift["fn"]);
			gData.state = CommonUtils.ParseInt((string)hashGift["s"]);
			gData.msg = CommonUtils.Base64Decode((string)hashGift["sm"]);
			gData.gmtCreate = (string)hashGift["g_c"];
			gData.itemId = itemId;
			// The decoded "gp" value is the "a|b" dog index pair that GetDogIdArr reads.
			if (hashGift.ContainsKey("gp"))
			{ // 貰った時
				gData.param = CommonUtils.Base64Decode(CommonUtils.GetVal<string>(hashGift, "gp"));
			}
			AddGiftData(gData);
		}
		// 用户数据
		if (json.RecdHasKey("d"))
		{
			Hashtable users = json.GetRecd<Hashtable>("d");
			foreach (Hashtable info in users.Values)
			{
				if (info == null)
					continue;
				string id = (string)info["i"];
				if (CommonUtils.IsEmpty(id))
					continue;
				UserData ud = DataFactory.GetData<UserData>((string)info["i"]);
				UserDataAction.ParseUserBase(ud, info);
				GameData gd = DataFactory.GetData<GameData>(ud.ID);
				UserDataAction.ParseDogBase(gd, info);
			}
		}

		// After parsing, a new head is picked only if no gift is current, then the door is
		// refreshed.
		CheckHasGiftData();
		FreshDoorGift();
	}

	/// <summary>
	/// Linear scan of the queue; a null gift counts as a duplicate, so it is never queued.
	/// </summary>
	private bool HasSameGiftData(GiftData giftData)
	{
		if (giftData == null)
		{
			return true;
		}
		foreach (GiftData sgd in giftDataList)
		{
			if (sgd.IsSame(giftData))
			{
				return true;
			}
		}
		return false;
	}

	// 新规gift数据
	private void AddGiftData(GiftData giftData)
	{
		bool jyohmmResult = false;
		switch (giftData.state)
		{
		// Pending gifts are queued once; a duplicate leaves newStartDate unchanged.
		case 1:
		case 4:
		case 7:
		case 8:
			if (HasSameGiftData(giftData))
			{
				return;
			}
			giftDataList.Add(giftData);
			newStartDate = giftData.gmtCreate;
			break;
		// Also stored under a pair key. For example, userId "A" with param "3|2" gives myDogKey
		// GenKey("A", 2) and tDogKey GenKey(fromUserId, 3), joined by "_".
		case 10:
		case 11:
			if (HasSameGiftData(giftData))
			{
				return;
			}
			giftDataList.Add(giftData);
			newStartDate = giftData.gmtCreate;
			int[] intArr = giftData.GetDogIdArr();
			string key;
			string myDogKey = DataFactory.GenKey(giftData.userId, intArr[1]);
			string tDogKey = DataFactory.GenKey(giftData.fromUserId, intArr[0]);
			key = myDogKey + "_" + tDogKey;
			interGiftDict[key] = giftData;
			InterMng.Instance.AddGift(myDogKey, tDogKey, giftData);
			break;

		// jyohmmResult is a local that starts false, so every such record sets oldStartDate; after
		// a page it holds the last record's time.
		case 2:
		case 3:
		case 5:
			AddMsgData(giftData, false);
			if (!jyohmmResult)
			{
				jyohmmResult = true;
				oldStartDate = giftData.gmtCreate;
			}
			break;

		// State 6 is only stored by pair, without a duplicate check; a later record for the same
		// pair overwrites the earlier one.
		case 6:
			intArr = giftData.GetDogIdArr();
			myDogKey = DataFactory.GenKey(giftData.userId, intArr[1]);
			tDogKey = DataFactory.GenKey(giftData.fromUserId, intArr[0]);
			key = myDogKey + "_" + tDogKey;
			interGiftDict[key] = giftData;
			InterMng.Instance.AddGift(myDogKey, tDogKey, giftData);
			break;
		}
	}
	/// <summary>
	/// Only in the player's own room are the other dogs collected and the visited user cleared.
	/// </summary>
	public void LeaveRoom()
	{
		if (Global.i.IsMyRoom)
		{
			DogMgr.i.GcOAllDog();
			DataFactory.VisitUserId = string.Empty;
		}
	}
	bool isEnterRoom;
	/// <summary>
	/// If the guide is active, SendGetGiftMsg returns false, so isEnterRoom stays false and the
	/// request is retried on the next call; until then CheckHasGiftData does nothing.
	/// </summary>
	public void OnRoom()
	{
		if (!isEnterRoom)
		{
			isEnterRoom = SendGetGiftMsg(DataFactory.MyUserId, "1");
		}
		CheckHasGiftData();
		FreshDoorGift();
	}
	/// <summary>
	/// The door icon stays active only in game, in the player's own room, in Room or Yard, with
	/// nowGift set and HasData true; every other path clears it.
	/// </summary>
	private void FreshDoorGift()
	{
		if (!Global.i.isEnterGame || House.i == null)
		{
			return;
		}
		if (Global.i.IsMyRoom)
		{
			if (Global.i.loc == Locale.Room || Global.i.loc == Locale.Yard)
			{
				if (nowGift != null && HasData)
				{
					House.i.doorGiftAct = true;
					// Once Update has rung the first time, each refresh that lights the door rings
					// again.
					if (firstUpdate)
					{
						SoundManager.Instance.PlaySound("ring", false);
					}
					return;
				}
			}
		}
		House.i.doorGiftAct = false;
	}
	/// <summary>
	/// HasData is reset before the visit request, so the door stays dark until VisitCallback
	/// arrives. nowGift stays at the queue head until ReceiveGift removes it.
	/// </summary>
	public void CheckHasGiftData()
	{
		if (!isEnterRoom)
		{
			return;
		}
		if (nowGift != null)
		{
			return;
		}
		HasData = false;
		nowGift = GetFirstGiftData();
		if (nowGift != null)
		{
			SendVisitMsg(nowGift.fromUserId);
		}
	}
	// 有礼物
	public bool HasGiftData
	{
		get
		{
			return giftDataList.Count > 0;
		}
	}
	private GiftData GetFirstGiftData()
	{
		if (giftDataList.Count > 0)
		{
			GiftData r = giftDataList[0];
			return r;
		}
		return null;
	}
	public void RemoveFirstGiftData()
	{
		if (giftDataList.Count > 0)
		{
			giftDataList.RemoveAt(0);
		}
	}
	/// <summary>
	/// 更新后礼物按钮
	/// </summary>
	private void UpdateDoorGiftIcon()
	{
		// Moves alpha by 0.02 per call and bounces between 0.3 and 1.0. For example, 0.99 rising
		// becomes 1.01, is clamped to 1.0 and turns the direction to falling, so the next call
		// gives 0.98.
		if (House.i.doorGiftAct)
		{
			Color alpha = House.i.doorGiftMat.color;
			alpha.a += colorAFlg * 0.02f; //颜色的Alpha【0~1】
			if (alpha.a < 0.3f)
			{
				alpha.a = 0.3f;
				colorAFlg = 1;
			}
			else if (alpha.a > 1.0f)
			{
				alpha.a = 1.0f;
				colorAFlg = -1;
			}
			House.i.doorGiftMat.color = alpha;
		}
	}
	bool firstUpdate;
	/// <summary>
	/// firstUpdate is set only here, so Update rings once per manager instance; later rings come
	/// from FreshDoorGift.
	/// </summary>
	public void Update()
	{
		if (!Global.i.isEnterGame)
		{
			return;
		}
		if (nowGift == null)
		{
			return;
		}
		if (!HasData)
		{
			return;
		}
		UpdateDoorGiftIcon();
		if (!firstUpdate)
		{
			firstUpdate = true;
			SoundManager.Instance.PlaySound("ring", false);
		}
	}
	private void SendVisitMsg(string id)
	{
		ParkMgr.i.VisitData(id, VisitCallback, null);
	}
	/// <summary>
	/// The id and param are ignored; the callback only marks the sender's data as loaded.
	/// </summary>
	public void VisitCallback(string id, object param)
	{
		HasData = true;
	}
	// 初始化，接收动物形象
	private void InitMessagerDog(object param)
	{
		if (nowGift == null)
		{
			return;
		}
		DataFactory.VisitUserId = nowGift.fromUserId;
		if (nowGift.itemId == "50300004")
		{ // 送给小弟
			GameData otherGd = DataFactory.GetData<UserData>(nowGift.fromUserId).findXiaodi(DataFactory.MyUserId);
			giftDog = DogMgr.i.BldDog(otherGd).transform;
		}
		else
		{
			DogMgr.i.BldOMainDog();
			giftDog = DogMgr.i.oDog;
		}
		giftDog.position = Vector3.zero + new Vector3(75f, 0f, -300f);
		// 执行新动画
		AnimationManager.GetInstance(giftDog.name).PlayTargetAnimation(giftDog.animation, "gift_run");
		BaseDogScript bds = giftDog.GetComponent<BaseDogScript>();
		bds.giftDog = true;
		// The mouth transform is found once by its bone path and cached on the script; every gift
		// model is parented to it.
		if (bds.MouthCubeTf == null)
		{
			bds.MouthCubeTf = GameUtils.FindTransform(giftDog, "Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 Neck/Bip01 Head/FrisbeeCube");
		}
		// States 4, 7 and 8 always carry an envelope with a fixed texture. The other states branch
		// on a masked item id; 10 and 11 fall back to love gift boxes, and only the default branch
		// has the balloon case.
		switch (nowGift.state)
		{
		case 4:
		case 7:
		case 8:
			GenEnvelop(giftDog, "50300001");
			break;
		case 10:
			switch (CommonUtils.ParseInt16(nowGift.itemId) & 2146435072)
			{
			case 1345323008: GenEnvelop(giftDog, nowGift.itemId); break;
			case 1084227584: GenFllowers(giftDog, nowGift.itemId); break;
			default: GenGiftBox(giftDog, "gift_box_love1"); break;
			}
			break;
		case 11:
			switch (CommonUtils.ParseInt16(nowGift.itemId) & 2146435072)
			{
			case 1345323008: GenEnvelop(giftDog, nowGift.itemId); break;
			case 1084227584: GenFllowers(giftDog, nowGift.itemId); break;
			default: GenGiftBox(giftDog, "gift_box_love2"); break;
			}
			break;
		default:
			switch (CommonUtils.ParseInt16(nowGift.itemId) & 2146435072)
			{
			case 1345323008: GenEnvelop(giftDog, nowGift.itemId); break;
			case 1084227584: GenFllowers(giftDog, nowGift.itemId); break;
			case 541065216:
				nowGiftTf = Store.i.GetItemGoRes(nowGift.itemId).transform;
				nowGiftTf.parent = giftDog.GetComponent<BaseDogScript>().MouthCubeTf;
				nowGiftTf.localPosition = new Vector3(0f, -2f, 2f);
				nowGiftTf.GetComponent<Balloon>().InitGift();
				nowGiftTf.GetComponent<Balloon>().InitItem(nowGift.itemId);
				break;
			default: GenGiftBox(giftDog, "gift_box"); break;
			}
			break;
		}
		// The door icon is switched off once the dog exists; CloseDoor moves back to the room
		// after two seconds.
		House.i.doorGiftAct = false;
			
		Global.i.StartCoroutine(CloseDoor());
	}

	/// <summary>
	/// A second mask value turns the flowers into a "gift_box_love2" box; otherwise the flower
	/// model uses the texture named by the item id.
	/// </summary>
	private void GenFllowers(Transform dog, string itemId)
	{
		int flw = CommonUtils.ParseInt16(itemId) & 1085210624;
		if (flw == 1084358656)
		{
			GenGiftBox(dog, "gift_box_love2");
			return;
		}
		nowGiftTf = Store.i.GetGo("other/fbx/gift_flowers").transform;
		nowGiftTf.parent = dog.GetComponent<BaseDogScript>().MouthCubeTf;
		nowGiftTf.localPosition = new Vector3(-7f, 0f, 0f);
		// The texture is set on the shared material, so it applies to every renderer that uses
		// that material.
		nowGiftTf.renderer.sharedMaterial.mainTexture = Store.i.GetRes<Texture>("other/fbx/Textures/" + itemId);
	}
	// 信封
	private void GenEnvelop(Transform dog, string itemId)
	{
		nowGiftTf = Store.i.GetGo("other/fbx/envelop").transform;
		nowGiftTf.parent = dog.GetComponent<BaseDogScript>().MouthCubeTf;
		nowGiftTf.localPosition = new Vector3(0f, -2f, 2f);
		nowGiftTf.localScale = new Vector3(2.8f, 2.8f, 2.8f);
		nowGiftTf.eulerAngles = Vector3.zero;
		nowGiftTf.renderer.sharedMaterial.mainTexture = Store.i.GetRes<Texture>("other/fbx/Textures/" + itemId);
	}
	// 礼物盒子
	private void GenGiftBox(Transform dog, string texture)
	{
		nowGiftTf = Store.i.GetGo("other/fbx/gift_box").transform;
		nowGiftTf.parent = dog.GetComponent<BaseDogScript>().MouthCubeTf;
		nowGiftTf.localScale = new Vector3(0.8f, 0.8f, 0.8f);
		nowGiftTf.localPosition = new Vector3(0f, 0f, 2f);
		nowGiftTf.renderer.sharedMaterial.mainTexture = Store.i.GetRes<Texture>("other/fbx/Textures/" + texture);
	}
	// 礼物旋转
	public void GiftRun()
	{
		if (nowGiftTf == null)
		{
			return;
		}
		if (nowGift.state == 4)
		{
			nowGiftTf.eulerAngles = new Vector3(0f, 0f, 0f);
		}
		else
		{
			switch (CommonUtils.ParseInt16(nowGift.itemId) & 2146435072)
			{
			case 1084227584:
				nowGiftTf.eulerAngles = new Vector3(0f, 0f, 0f);
				break;
			case 541065216:
				nowGiftTf.eulerAngles = new Vector3(0f, 90f, 0f);
				break;
			}
		}
	}
	// 关闭门
	public void CloseDoorCallback(object param)
	{
	}
	public IEnumerator CloseDoor()
	{
		yield return new WaitForSeconds(2.0f);
		House.i.Yard2Room(null, null);
	}
	// 开门
	public void OpenDoor()
	{
		House.i.Room2Yard(InitMessagerDog, null);
	}
	// 送礼响应
	public void Choose(BagItem item)
	{
		UserData ud = DataFactory.MyUserData;
		if (item.giftIsCash)
		{
			if (ud.allRMB < item.giftPrice)
			{
				MsgConfirmUI.i.Alert("10042", new string[0]);
				return;
			}
		}
		else if (ud.gameMoney < item.giftPrice)
		{
			GameUtils.AlertMoney();
			return;
		}
		ShopItem shopItem = new ShopItem();
		shopItem.sId = item.sId;
		shopItem.sPrice = item.giftPrice.ToString();
		shopItem.nPrice = item.giftPrice;
		shopItem.isCash = item.giftIsCash;
		if (shopItem.isCash)
		{
			shopItem.rmb = item.giftPrice;
		}
		else
		{
			shopItem.money = item.giftPrice;
		}
		shopItem.std = ItemMgr.i[shopItem.sId];
		GiftUI.i.ShowHidenTxtMsg(true);
	}
	private void OkFunc(object param)
	{
		string sid = (string)param;
		GiftUI.i.Choose(sid);
		GiftUI.i.ShowHidenTxtMsg(false);
	}
	private void CancelFunc(object param)
	{
		GiftUI.i.ShowHidenTxtMsg(false);
	}
	// 新规赠送
	public void SendMsg(GiftData giftData, string cmd)
	{
		JSONObject json = new JSONObject();
		json.Add("m", "g");// m : 模块
		json.Add("cmd", cmd);
		json.Add("uuid", giftData.giftUUID);
		switch (cmd)
		{
		case "3": // 鉴定
			json.Add("i", giftData.itemId);
			break;
		}
		GameUtils.SendMsg(json);
	}
	// 接受礼物打断动画
	public void ReceiveGiftInterrupt()
	{
		if (nowGiftTf != null)
		{
			Tool.Destroy(nowGiftTf);
		}
	}
	// 领取
	public void ReceiveGift()
	{
		bool addFlg = true;
		InterData outing = null;
		int[] intArr;
		switch (nowGift.state)
		{
		case 1:
		case 10:
		case 11:
			// 分享
			if (SwithPlat.IsShare())
			{
				nowGift.share = true;
			}
			GiftUI.OpenUI(2, nowGift);
			SendMsg(nowGift, "3");
			switch (nowGift.state)
			{
			case 1:
				nowGift.state = 2;
				break;
			case 10:
			case 11:
				nowGift.state = 6;
				break;
			}
			break;
		case 4: // 红包
			GiftUI.OpenUI(3, nowGift);
			nowGift.state = 5;
			SendMsg(nowGift, "5");
			break;
		case 7:
			GiftUI.OpenUI(3, nowGift);
			intArr = nowGift.GetDogIdArr();
			outing = InterMng.Instance.GetInterData(
				DataFactory.MyUserId, intArr[1], nowGift.fromUserId, intArr[0]);
			// At the last relationship level, or with opt "5", "6" or "7", the outing is marked
			// accepted under its key for InterMng.
			if (outing.GetLvl() == Constants.INTER_LVL_CNT - 1
				|| outing.opt == "5" || outing.opt == "6" || outing.opt == "7")//合成
			{
				outing.opt = "7";
				InterMng.Instance.acceptQH[outing.key] = true;
				InterMng.Instance.acceptName[outing.key] = outing.tUserName;
				TaskManager.TaskExecute(34, 1);
			}
			SendMsg(nowGift, "8");
			CatInfo.FreshFriendList();
			NewsUI.FreshNewUI(5);
			addFlg = false;
			break;
		case 8:
			GiftUI.OpenUI(3, nowGift);
			SendMsg(nowGift, "8");
			intArr = nowGift.GetDogIdArr();
			outing = InterMng.Instance.GetInterData(
				DataFactory.MyUserId, intArr[1], nowGift.fromUserId, intArr[0]);
			// Opts "2" and "3" fall back to "1", and "5" and "6" to "4"; other opts stay as they
			// are.
			switch (outing.opt)
			{
			case "2":
			case "3":
				outing.opt = "1";
				break;
			case "5":
			case "6":
				outing.opt = "4";
				break;
			}
			CatInfo.FreshFriendList();
			NewsUI.FreshNewUI(5);
			addFlg = false;
			break;
		}
		if (nowGiftTf != null)
		{
			Tool.Destroy(nowGiftTf);
		}
		// The row uses the advanced state, so an accepted red packet (state 4, now 5) gets message
		// "10044".
		if (addFlg)
		{ // 收到送礼
			AddMsgData(nowGift, true);
		}
		// nowGift is assumed to be the queue head, so it is cleared and the head popped together
		// before the next gift is checked.
		nowGift = null;
		RemoveFirstGiftData();
		DogMgr.i.GcOAllDog();
		if (giftDog != null)
		{
			DogMgr.i.GcDog(giftDog);
		}
		DataFactory.VisitUserId = string.Empty;
		CheckHasGiftData();
	}
	// 获取礼物
	public BagItem GetData(string key)
	{
		if (giftDict.ContainsKey(key))
		{
			return giftDict[key];
		}
		return null;
	}
	// 每一分钟执行的方法，获取笑微友的礼物信息
	public void UpdatePerMin()
	{
		if (isEnterRoom)
		{
			SendGetGiftMsg(DataFactory.MyUserId, "2");
		}
	}
	public void SendMsg(string cmd, params object[] paramVals)
	{
		GameUtils.SendMsg("g", cmd, paramVals);
	}

	/// <summary>
	/// Sends nothing and returns false during the guide. Type "3" pages older records from
	/// oldStartDate, type "2" asks for newer ones from newStartDate, and type "1" sends no date.
	/// </summary>
	public bool SendGetGiftMsg(string userId, string getType)
	{
		if (TaskManager.IsOnGuide)
		{
			return false;
		}
		JSONObject json = new JSONObject();
		json.Add("m", "g");
		json.Add("cmd", "1");
		json.Add("u", userId);
		json.Add("gt", getType);
		switch (getType)
		{
		case "3": // 玩玩具（openui、）
			json.Add("g_c", oldStartDate);
			break;
		case "2": // 	定时（1分钟一次）
			json.Add("g_c", newStartDate);
			json.JustAdd("msg_s", true);
			break;
		}
		GameUtils.SendMsg(json);
		return true;
	}
	private void AddMsgData(GiftData giftData, bool newGift)
	{
		MsgData msgData = new MsgData();
		msgData.UserId = giftData.userId;
		msgData.fromId = giftData.fromUserId;
		string userName = LocalLang.CommConst.STR_YOU;
		// The recipient shows as the local "you" string for the player, otherwise by nickname;
		// ItemMgr must know the item, which ParseGiftDatas ensures for parsed records.
		if (giftData.userId != DataFactory.MyUserId)
		{
			userName = DataFactory.GetData<UserData>(giftData.userId).NickName;
		}
		switch (giftData.state)
		{
		case 5:
			msgData.MsgId = "10044";
			msgData.SetParamValues(
				giftData.fromUserName,
				userName,
				ItemMgr.i[giftData.itemId].name
				);
			break;
		default:
			msgData.MsgId = "10043";
			msgData.SetParamValues(
				giftData.fromUserName,
				userName,
				ItemMgr.i[giftData.itemId].name
				);
			break;
		}
		msgData.DateCreate = giftData.gmtCreate;
		msgData.gift = giftData;
		int scrollTop = 0;
		// A new gift goes on top, and scrollTop 1 makes an open news panel scroll to it.
		if (newGift)
		{
			giftMsgList.Insert(0, msgData);
			scrollTop = 1;
		}
		else
		{
			giftMsgList.Add(msgData);
		}
		if (NewsUI.IsOpenType(2))
		{
			NewsUI.i.FreshNews(scrollTop);
		}
	}
	
	//由笑微友赠送的自己对笑微友允许赠送的礼物列表
	public List<BagItem> GetData()
	{
		InterData mi = GiftUI.i.interData;
		if (mi == null)
		{
			mi = InterMng.Instance.GetMaxInterData(DataFactory.MyUserId, tUserId);
		}
		int interLvlMap = Constants.INTER_LVL_CNT - 4;
		int lvls = 0;
		if (mi != null)
		{
			interLvlMap = InterMng.GetInterLvl(mi.Val);
			lvls = InterMng.Instance.InterLvlUp(mi, InterMng.GetInterLvl(mi.Val), false);
			if (lvls != 0)
			{
				interLvlMap--;
			}
		}
		retList.Clear();
		foreach (BagItem bagItem in giftList)
		{
			if (DataFactory.MyUserData.level < bagItem.giftLvl)
			{ // 玩具大于，玩家等级
				continue;
			}
			// In blessing mode (type 5), only items whose giftConOnly matches the level-up count
			// pass: 3 needs 15 and 6 needs 16; any other count passes none.
			if (GiftUI.i.type == 5)
			{ // 升级祝福
				switch (lvls)
				{
				case 3:
					if (bagItem.giftConOnly == 15)
					{
						retList.Add(bagItem);
					}
					break;
				case 6:
					if (bagItem.giftConOnly == 16)
					{
						retList.Add(bagItem);
					}
					break;
				}
				continue;
			}
			// For example, at relationship level 3 with no pending level-up, items with giftCon up
			// to 5 pass.
			if (bagItem.giftCon <= interLvlMap + 2)
			{ // 通常
				retList.Add(bagItem);
			}
		}
		return retList;
	}
	/// <summary>
	/// FIFO queue of pending gifts; only index 0 is ever delivered.
	/// </summary>
	List<GiftData> giftDataList;
	/// <summary>
	/// Latest gift per "myDogKey_tDogKey" pair.
	/// </summary>
	public Dictionary<string, GiftData> interGiftDict;
	/// <summary>
	/// Set true only in ParseGiftDatas, when a short page shows no older records remain.
	/// </summary>
	public bool msgEnd;
	public string tUserId;
	public string xml
	{
		// Each child node becomes a BagItem; unknown attributes are ignored, and missing ones keep
		// their defaults. Items unknown to ItemMgr are skipped after parsing. Setting the value
		// again appends to the list.
		set
		{
			XmlNode node = XMLFactory.ParseXML(value);
			foreach (XmlNode gift in node.ChildNodes)
			 {  
				BagItem item = new BagItem();
				foreach (XmlAttribute attr in gift.Attributes)
				{
					switch (attr.Name)
					{
					case "item_id":
						item.sId = attr.Value;
						break;
					case "price":
						item.giftPrice = CommonUtils.ParseInt(attr.Value);
						break;
					case "price_type":
						item.giftIsCash = attr.Value == "1";
						break;
					case "top":
						item.giftTops = attr.Value.Split(new char[]{ ','});
						break;
					case "btm":
						item.giftBtms = attr.Value.Split(new char[]{ ','});
						break;
					case "con":
						item.giftCon = CommonUtils.ParseInt(attr.Value);
						break;
					case "con_only":
						item.giftConOnly = CommonUtils.ParseInt(attr.Value);
						break;
					case "lvl":
						item.giftLvl = CommonUtils.ParseInt(attr.Value);
						break;
					}
				}
				item.idx = "0";
				item.key = item.sId + "_" + item.idx;
				item.isGift = true;
				if (ItemMgr.i.HasntData(item.sId))
				{
					continue;
				}
				Global.ImproveItem(item);
				giftList.Add(item);
				giftDict[item.key] = item;
				giftDict[item.sId] = item;
			}
		}
	}
}
public class GiftData : BaseData
{
	public string giftUUID;
	public string userId;
	public string fromUserId;
	public string fromUserName;
	public string itemId;
	public string msg;
	public int state;
	public string param;
	public string gmtCreate;
	public bool share; // 是否分享过
	/// <summary>
	/// Without a param this returns {1, 1}; "3|2" gives [3, 2], with index 0 the sender's dog and
	/// index 1 the recipient's. A non-empty param needs at least two '|'-separated parts.
	/// </summary>
	public int[] GetDogIdArr()
	{
		int[] ret = new int[] { 1, 1 };
		if (!CommonUtils.IsEmpty(param))
		{
			string[] arr = param.Split('|');
			ret[0] = CommonUtils.ParseInt(arr[0]);
			ret[1] = CommonUtils.ParseInt(arr[1]);
		}
		return ret;
	}
	/// <summary>
	/// True for states 6, 9, 10 and 11.
	/// </summary>
	public bool isReq
	{
		get
		{
			return state == 10 || state == 11
				|| state == 6 || state == 9; // 请求ok
		}
	}
	/// <summary>
	/// The copy is a separate object, so advancing its state does not touch the queued original.
	/// </summary>
	public GiftData Clone()
	{
		return new GiftData
		{
			fromUserId = fromUserId,
			fromUserName = fromUserName,
			itemId = itemId,
			giftUUID = giftUUID,
			msg = msg,
			share = share,
			state = state,
			userId = userId,
			param = param
		};
	}
	/// <summary>
	/// A null argument counts as the same. Only sender, item, state, recipient and uuid are
	/// compared.
	/// </summary>
	public bool IsSame(GiftData giftData)
	{
		if (giftData == null)
		{
			return true;
		}
		return giftData.fromUserId == fromUserId && giftData.itemId == itemId && giftData.state == state
			&& giftData.userId == userId && giftData.giftUUID == giftUUID;
	}
}

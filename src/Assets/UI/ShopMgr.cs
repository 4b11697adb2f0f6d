/*
 * Builds the shop catalog from an XML feed, sends purchase requests and applies the server's
 * replies to the player's data. The xml setter resets every table through Init and turns each
 * child node into a ShopItem. Items filtered out by ItemMgr or Native are dropped, unsold ones go
 * to a separate map, and sold ones are priced, checked per platform if they are bones, and filed
 * by SetData. BuyItem routes a chosen id to platform payment, a native purchase or a server
 * message from ReqBuy or ReqBuyPet. DoSuccess dispatches the server's reply on the sent "cmd" to
 * DoBuy or DoBuyPet. One lazily created instance holds all this state until LogoutGC drops it.
 */
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

public class ShopMgr : AbstractBaseAction {
	/// <summary>
	/// Top-level indices into the seven rows that Init builds (0 to 6); GIFT shares index 4 with
	/// HOUSE, and PROP selects row 6, the row sized by STONE_CNT.
	/// </summary>
	public const int FEED = 0;
	public const int DRESS = 1;
	public const int PAINT = 2;
	public const int YARD = 3;
	public const int HOUSE = 4;
	public const int BONE = 5;

	public const int GIFT = 4;
	public const int PROP = 6;

	/// <summary>
	/// Sub-indices inside the YARD row, which has YARD_CNT = 3 slots.
	/// </summary>
	public const int YARD_ZHALAN = 0;
	public const int YARD_GAMES = 1;
	public const int YARD_TREE = 2;

	/// <summary>
	/// Second-dimension sizes for each row; SetData indexes subIdx directly, so an item whose
	/// subIdx is not below its row's count throws IndexOutOfRangeException.
	/// </summary>
	private const int FEED_CNT = 9;
	private const int DRESS_CNT = 8;
	private const int PAINT_CNT = 14;
	private const int YARD_CNT = 3;
	private const int HOUSE_CNT = 9;
	private const int BONE_CNT = 2;
	private const int STONE_CNT = 5;

	private static ShopMgr _i;
	/// <summary>
	/// itemsss finds items by id per type and sub-index, _itemsss holds the same items in feed
	/// order, and allItemList keeps only items of ShopNewType.NEW per type.
	/// </summary>
	private Dictionary<string, ShopItem>[][] itemsss;
	private List<ShopItem>[][] _itemsss;
	public List<ShopItem>[] allItemList;

	/// <summary>
	/// allItems maps every on-sale item by id and unSales every item whose is_sale was not "1";
	/// GetAnyData checks allItems first.
	/// </summary>
	private Dictionary<string, ShopItem> allItems;
	private Dictionary<string, ShopItem> unSales;

	private static Dictionary<string, int> pg;
	private static Dictionary<string, int> ph;

	/// <summary>
	/// Price multiplier chosen by UpdVipLv; 1 means full price until a VIP level is applied.
	/// </summary>
	public float saleOff = 1;

	public enum BUY_TYPE {
		NONE_BUY = 0,
		COLOR_LEAF_BUY = 1
	}

	/// <summary>
	/// Indexed by vipLvl, so level 0 gives 1 and level 3 gives 0.85; vipLvl must be 0 to 6.
	/// </summary>
	private static float[] saleOffs = new float[] { 1, 0.95f, 0.9f, 0.85f, 0.8f, 0.7f, 0.6f };

	/// <summary>
	/// First access constructs the instance and runs Init, so the tables exist before xml or any
	/// indexer is used.
	/// </summary>
	public static ShopMgr i {
		get {
			if (_i == null) {
				_i = new ShopMgr();
				_i.Init();
			}
			return _i;
		}
	}

	private ShopMgr() {
	}

	/// <summary>
	/// Dropping the reference makes the next access to i build a fresh, empty catalog.
	/// </summary>
	public static void LogoutGC() {
		_i = null;
	}

	/// <summary>
	/// Returns the live arrays and lists, so callers see items added by later feeds only if no new
	/// xml has replaced them.
	/// </summary>
	public List<ShopItem>[] this[int type] {
		get {
			return _itemsss[type];
		}
	}

	public List<ShopItem> this[int type, int sub] {
		get {
			return _itemsss[type][sub];
		}
	}

	/// <summary>
	/// Unlike the string indexer, an unknown id here throws KeyNotFoundException.
	/// </summary>
	private ShopItem this[int type, int sub, string id] {
		get {
			return itemsss[type][sub][id];
		}
	}

	/// <summary>
	/// Returns null rather than throwing; unsold items are reachable only through GetAnyData.
	/// </summary>
	public ShopItem this[string id] {
		get {
			return allItems.ContainsKey(id) ? allItems[id] : null;
		}
	}

	public string xml {
		set {
			// Init replaces every table, so each assignment replaces the catalog instead of
			// merging into it.
			Init();
			XmlNode xn = (XmlNode)XMLFactory.ParseXML(value);
			XmlNodeList xnl = xn.ChildNodes;
			foreach (XmlNode node in xnl) {
				ShopItem item = new ShopItem();
				foreach (XmlAttribute attr in node.Attributes) {
					string val = attr.Value;
					switch (attr.Name) {
						case "item_id":
							item.sId = val;
							break;
						case "price":
							item.sPrice = val;
							// int.Parse throws on a non-numeric price and stops the loop, leaving
							// already filed items in place; the other integer attributes go
							// through CommonUtils.ParseInt.
							item.nPrice = int.Parse(val);
							break;
						case "is_cash":
							// Both flags are true only for the exact text "1".
							item.isCash = (val == "1");
							break;
						case "is_sale":
							item.isSale = (val == "1");
							break;
						case "buy_type":
							item.m_nBuyType = (BUY_TYPE)CommonUtils.ParseInt(val);
							break;
						case "item_type":
							item.newType = (ShopNewType)CommonUtils.ParseInt(val);
							break;
					}
				}
				// Items rejected by any of these three checks are stored nowhere, not even in
				// unSales.
				if (ItemMgr.i.HasntData(item.sId)) {
					continue;
				}
				if (Native.i.IgnoreItem(item.sId)) {
					continue;
				}
				if (Native.i.IgnoreOnlineItem(item.sId)) {
					continue;
				}

				// Unsold items skip ImproveItem and price assignment, so their currency fields
				// keep ShopItem's defaults.
				if (!item.isSale) {
					SetUnSale(item);
				} else {
					Global.ImproveItem(item);
					// nPrice goes into exactly one currency field, and the colour-leaf buy type
					// wins over is_cash: buy_type 1, is_cash 1 and price 50 give nColorLeaf 50
					// with rmb untouched.
					if (item.m_nBuyType == BUY_TYPE.COLOR_LEAF_BUY) {
						item.nColorLeaf = item.nPrice;
					} else if (item.isCash) {
						item.rmb = item.nPrice;
					} else {
						item.money = item.nPrice;
					}
					// Bones that ParseBone rejects are dropped entirely.
					if (PayAction.IsBone(item)) {
						if (ParseBone(item))
							continue;
					}
					// This id is filed only while the server time lies within the activity window,
					// both ends included; outside it the item is dropped.
					if (item.sId == "30170001") {
						if (BaseData.nowServerDateTime >= CommonUtils.DateParse(BaseData.actLimitStartTime) && BaseData.nowServerDateTime <= CommonUtils.DateParse(BaseData.actLimitEndTime)) {
							SetData(item);
						}
					} else {
						SetData(item);
					}
				}
			}
		}
	}

	/// <summary>
	/// Returns true when the caller should skip the item. sPrice is first replaced by
	/// std.prodPrice, so a kept bone shows the item data's price. EDITOR always keeps the item, and
	/// any platform not listed is skipped.
	/// </summary>
	private bool ParseBone(ShopItem item) {
		item.sPrice = item.std.prodPrice;
		int boneToken = Global.BoneId2Plat(item.nId);
		switch (Native.i.myPlat) {
			case MyPlat.EDITOR:
				break;
			case MyPlat.IOS_CN:
			case MyPlat.IOS_TW:
			case MyPlat.IOS_JP:
			case MyPlat.IOS_KR:
			case MyPlat.IOS_US:
			case MyPlat.PLG_IOS_DE:
			case MyPlat.PLG_IOS_EN:
			case MyPlat.PLG_IOS_ES:
				if (SwithPlat.IsLoadIosBone(boneToken))
					return true;
				break;
			case MyPlat.ANDROID:
			case MyPlat.ANDROID_RR:
			case MyPlat.ANDROID_91:
			case MyPlat.ANDROID_KR:
			case MyPlat.ANDROID_US:
			case MyPlat.ANDROID_360:
			case MyPlat.ANDROID_MINU:
			case MyPlat.ANDROID_HUAWEI:
			case MyPlat.PLG_ANDR_DE:
			case MyPlat.PLG_ANDR_EN:
			case MyPlat.PLG_ANDR_ES:
				if (SwithPlat.IsLoadAndrBone(boneToken))
					return true;
				break;
			// Each web platform passes its own constant to IsLoadWebBones along with the token.
			case MyPlat.WEB_RR:
				if (SwithPlat.IsLoadWebBones(boneToken, 1611792384))
					return true;
				break;
			case MyPlat.WEB_QQ:
				if (SwithPlat.IsLoadWebBones(boneToken, 1644756992))
					return true;
				break;
			case MyPlat.WEB_SINA:
				if (SwithPlat.IsLoadWebBones(boneToken, 1611923456))
					return true;
				break;
			case MyPlat.PLG_WEB_DE:
				if (SwithPlat.IsLoadWebBones(boneToken, 1636892672))
					return true;
				break;
			default:
				return true;
		}
		return false;
	}

	/// <summary>
	/// Remaps subIdx for certain sub codes to the index of another code, so those items are filed
	/// under that code's slot. Colour-leaf items first get subIdx 2, but any matching sub branch
	/// below overwrites it; subs matching no branch keep their previous subIdx. Only the first
	/// matching branch runs: sub 278921216 takes ItemSub2Idx(272629760).
	/// </summary>
	public static void ParseSub(BaseItem item) {
		if (item is ShopItem && ((ShopItem)item).m_nBuyType == BUY_TYPE.COLOR_LEAF_BUY) {
			item.subIdx = 2;
		}
		if (item.sub == 275775488) {
			item.subIdx = Global.ItemSub2Idx(271581184);
		} else if (item.sub == 276824064) {
			item.subIdx = Global.ItemSub2Idx(274726912);
		} else if (item.sub == 301989888) {
			item.subIdx = Global.ItemSub2Idx(275775488);
		} else if (item.sub == 278921216 || item.sub == 279969792) {
			item.subIdx = Global.ItemSub2Idx(272629760);
		} else if (item.sub == 807403520) {
			item.subIdx = Global.ItemSub2Idx(806354944);
		} else if (item.sub == 810549248 || item.sub == 812646400) {
			item.subIdx = Global.ItemSub2Idx(809500672);
		} else if (item.sub == 808452096 || item.sub == 809500672) {
			// These two codes use one less than their own index.
			item.subIdx = Global.ItemSub2Idx(item.sub) - 1;
		} else if (item.sub == 537919488 || item.sub == 538968064 || item.sub == 545259520 || item.sub == 547356672) {
			item.subIdx = Global.ItemSub2Idx(810549248);
		} else if (item.sub == 541065216) {
			item.subIdx = Global.ItemSub2Idx(1081081856);
		} else if (item.sub == 1083179008) {
			// One more than the index of 1075838976.
			item.subIdx = Global.ItemSub2Idx(1075838976) + 1;
		} else if (item.sub == 1086324736) {
			item.subIdx = Global.ItemSub2Idx(1077936128);
		} else if (item.sub == 1082130432) {
			item.subIdx = Global.ItemSub2Idx(1078984704);
		} else if (item.sub == 1081081856 || item.sub == 1077936128 || item.sub == 1078984704 || item.sub == 1089470464) {
			item.subIdx = Global.ItemSub2Idx(1080033280);
		} else if (item.sub == 1087373312 || item.sub == 1080033280 || item.sub == 1088421888 || item.sub == 1085276160 || item.sub == 1093664768) {
			item.subIdx = Global.ItemSub2Idx(1081081856);
		} else if (item.sub == 1091567616 || item.sub == 1090519040) {
			item.subIdx = Global.ItemSub2Idx(1074790400);
		} else if (item.sub == 1092616192 || item.sub == 1095761920) {
			item.subIdx = Global.ItemSub2Idx(1075838976);
		} else if (1627389952 <= item.sub && item.sub <= 1643118592) {
			item.subIdx = Global.ItemSub2Idx(1611661312);
		} else if (1644167168 <= item.sub && item.sub <= 1659895808) {
			item.subIdx = Global.ItemSub2Idx(1611661312);
		} else if (item.sub == 1863319552) {
			item.subIdx = Global.ItemSub2Idx(1611661312);
		} else if (item.sub == 1612709888 || item.sub == 1613758464) {
			// The id's masked bits are compared with the same constant WEB_QQ passes for bones,
			// choosing between two targets.
			if ((item.nId & 2147418112) == 1644756992) {
				item.subIdx = Global.ItemSub2Idx(1611661312);
			}else {
				item.subIdx = Global.ItemSub2Idx(811597824);
			}
		} else if (item.sub == 1886388224) {
			item.subIdx = Global.ItemSub2Idx(1885339648);
		} else if (item.sub == 1887436800) {
			item.subIdx = Global.ItemSub2Idx(1886388224);
		} else if (item.sub == 548405248) {
			item.subIdx = Global.ItemSub2Idx(542113792);
		}
	}

	/// <summary>
	/// SetData calls the indexer and Add on these slots directly, so every slot must be populated
	/// by the InitArrss calls before any item is filed.
	/// </summary>
	private void Init() {
		unSales = new Dictionary<string, ShopItem>();
		allItems = new Dictionary<string, ShopItem>();
		itemsss = new Dictionary<string, ShopItem>[7][];
		_itemsss = new List<ShopItem>[7][];
		allItemList = new List<ShopItem>[7];
		itemsss[0] = new Dictionary<string, ShopItem>[FEED_CNT];
		itemsss[1] = new Dictionary<string, ShopItem>[DRESS_CNT];
		itemsss[2] = new Dictionary<string, ShopItem>[PAINT_CNT];
		itemsss[3] = new Dictionary<string, ShopItem>[YARD_CNT];
		itemsss[4] = new Dictionary<string, ShopItem>[HOUSE_CNT];
		itemsss[5] = new Dictionary<string, ShopItem>[BONE_CNT];
		itemsss[6] = new Dictionary<string, ShopItem>[STONE_CNT];
		_itemsss[0] = new List<ShopItem>[FEED_CNT];
		_itemsss[1] = new List<ShopItem>[DRESS_CNT];
		_itemsss[2] = new List<ShopItem>[PAINT_CNT];
		_itemsss[3] = new List<ShopItem>[YARD_CNT];
		_itemsss[4] = new List<ShopItem>[HOUSE_CNT];
		_itemsss[5] = new List<ShopItem>[BONE_CNT];
		_itemsss[6] = new List<ShopItem>[STONE_CNT];

		Tool.InitArrss(itemsss);
		Tool.InitArrss(_itemsss);
		Tool.InitArrss(allItemList);
	}

	/// <summary>
	/// Checks on-sale items first, then unsold ones; null if neither holds the id.
	/// </summary>
	public ShopItem GetAnyData(string id) {
		return this[id] ?? GetUnSale(id);
	}

	private ShopItem GetUnSale(string id) {
		return unSales.ContainsKey(id) ? unSales[id] : null;
	}

	/// <summary>
	/// A repeated id overwrites the dictionary entries but is appended again to _itemsss and
	/// allItemList, so those lists can hold both copies.
	/// </summary>
	private void SetData(ShopItem item) {
		itemsss[item.sTypeIdx][item.subIdx][item.sId] = item;
		_itemsss[item.sTypeIdx][item.subIdx].Add(item);
		allItems[item.sId] = item;
		if (item.newType == ShopNewType.NEW) {
			allItemList[item.sTypeIdx].Add(item);
		}
	}

	private void SetUnSale(ShopItem item) {
		unSales[item.sId] = item;
	}

	/// <summary>
	/// Checks run in order: WEB_QQ bones go straight to the QQ payment message, pay items go to the
	/// native purchase unless Amazon blocks buying, then local limits and funds are checked before
	/// the server request is sent. A non-string param yields a null id.
	/// </summary>
	public void BuyItem(object param) {
		string id = param as string;
		ShopItem item = this[id];

		if (Native.i.myPlat == MyPlat.WEB_QQ) {
			int boneToken = Global.BoneId2Plat(item.nId);
			if (boneToken == 1644756992) {
				GameUtils.SendMsg("qq", "2", "goodsmeta", item.std.name + "*" + item.std.des,

				"payitem", item.sId + "*" + item.rmb + "*1", "itemid", item.sId, "openid", QQPlatform.GetInstance().openid,
				"openkey", QQPlatform.GetInstance().openkey, "pf", QQPlatform.GetInstance().pf, "pfkey", QQPlatform.GetInstance().pfkey);
				return;
			}
		}
		if (PayAction.IsPayItem(item)) {
			if (SwithPlat.IsAmazon() && !SwithPlat.canBuy) {
				MsgConfirmUI.i.Alert("10267");
				return;
			}
			Native.i.BuyItem("BuyReceiveMsg", item);
			return;
		}

		// The forever card is refused once foreverCardCnt reaches MAX_DOG_CNT - 2.
		if (id == "30600101" && DataFactory.MyUserData.foreverCardCnt >= Constants.MAX_DOG_CNT - 2) {
			MsgConfirmUI.i.Alert("10183");
			return;
		}
		// A price of 0 disables that side of the funds check: money 200 and rmb 0 only require
		// gameMoney to cover the sale price of 200. A failed check returns without any message.
		int salePrice1 = GameUtils.GetSalePrice(item, item.rmb);
		int salePrice2 = GameUtils.GetSalePrice(item, item.money);

		if ((salePrice2 > 0 && DataFactory.MyUserData.gameMoney < salePrice2) || (salePrice1 > 0 && DataFactory.MyUserData.allRMB < salePrice1)) {
			return;
		}

		if (item.sub == 1613758464) {
			ReqBuyPet(item);
		} else {
			// This item needs level 30 and is refused once storage_maxdogs reaches
			// MAX_STORAGE_DOG_CNT, each with an alert.
			if (item.sId == "30600201") {
				if (DataFactory.MyUserData.level < 30) {
					Debug.Log("[GameUtils]  CheckUseCondition 当前等级无法使用仓库功能");
					TipDlg.i.AlertMsg(LocalLang.CommConst.STR_PROMPT, string.Format(LocalLang.STORAGE_USE_LV, 30), LocalLang.OK);
					return;
				} else if (item.sId == "30600201" && DataFactory.MyUserData.storage_maxdogs >= Constants.MAX_STORAGE_DOG_CNT) {
					Debug.Log("[GameUtils]  CheckUseCondition 仓库拓展达到上限");
					TipDlg.i.AlertMsg(LocalLang.CommConst.STR_PROMPT, string.Format(LocalLang.STORAGE_REACH_MAX, Constants.MAX_STORAGE_DOG_CNT), LocalLang.OK);
					return;
				}
			}
			ReqBuy(item);
		}
		// During the guide, task 19 fires when the request is sent; otherwise DoBuy fires it on
		// success.
		if (TaskManager.IsOnGuide) {
			TaskManager.TaskExecute(19, item.sId);
		}
	}

	public void UpdVipLv() {
		// Sets the discount for the current VIP level, then tells the shop UI.
		saleOff = saleOffs[DataFactory.MyUserData.vipLvl];
		ShopUi.iUpdVipLv();
	}
	//购买成功后遇到网络不好等问题，不知道是否获得相应物品，这时调用一下
	public static string getitemid = string.Empty;
	/// <summary>
	/// The special id goes to PayAction.PayOK; every other id re-sends the buy with cmd "3" and its
	/// shop item attached, which DoSuccess hands to DoBuy through its default branch.
	/// </summary>
	public void retriveItem() {
		if(getitemid == "60210001"){
			PayAction.PayOK(null); 
		} else{
			JSONObject jo = new JSONObject();
			jo.Add("m", "s");
			jo.Add("cmd", "3");
			jo.Add("i", getitemid);
			MoneyManager.AddMoneyInMsg(jo);
			jo.JustAdd("ShopItem", this[getitemid]);
			GameUtils.SendMsg(jo);
		}
	}

	/// <summary>
	/// No "cmd" is sent, so the reply reaches DoBuy; the item is attached so the handler can read
	/// it back with GetSend.
	/// </summary>
	private void ReqBuy(ShopItem item) {
		JSONObject jo = new JSONObject();
		jo.Add("m", "s");
		jo.Add("i", item.sId);
		MoneyManager.AddMoneyInMsg(jo);
		jo.JustAdd("ShopItem", item);
		GameUtils.SendMsg(jo);
	}

	/// <summary>
	/// Sends cmd "4", which DoSuccess routes to DoBuyPet.
	/// </summary>
	private void ReqBuyPet(ShopItem item) {
		JSONObject jo = new JSONObject();
		jo.Add("m", "s");
		jo.Add("cmd", "4");
		jo.Add("i", item.sId);
		MoneyManager.AddMoneyInMsg(jo);
		jo.JustAdd("ShopItem", item);
		GameUtils.SendMsg(jo);
	}

	/// <summary>
	/// Dispatches on the command that was sent, not on anything in the reply.
	/// </summary>
	public override void DoSuccess(JSONObject jo) {
		string cmd = jo.GetSend<string>("cmd");
		switch (cmd) {
			case "4":
				DoBuyPet(jo);
				break;
			default:
				DoBuy(jo);
				break;
		}
	}

	/// <summary>
	/// Deducts the sale price from the same currency field the feed chose, except that cash
	/// purchases on WEB_QQ are not deducted here. It then applies item-specific reply data, fires
	/// tasks and achievements, and finally applies the "md" balances.
	/// </summary>
	private void DoBuy(JSONObject jo) {
		ShopItem item = jo.GetSend<ShopItem>("ShopItem");
		string txt = string.Format(LocalLang.BagUi.buySuccess, item.std.name);
		NoticeUi.iNote(txt);
		Debug.Log("[ShopMgr.DoBuy] " + item.sId);
		if (item.m_nBuyType == BUY_TYPE.COLOR_LEAF_BUY) {
			int salePrice = GameUtils.GetSalePrice(item, item.nColorLeaf);
			DataFactory.MyUserData.SubColorLeaf(salePrice);
		} else if (item.isCash) {
			if (Native.i.myPlat != MyPlat.WEB_QQ) {
				int salePrice = GameUtils.GetSalePrice(item, item.rmb);
				DataFactory.MyUserData.SubRMBMoney(salePrice);
			}
		} else {
			int salePrice = GameUtils.GetSalePrice(item, item.money);
			DataFactory.MyUserData.SubGameMoney(salePrice);
		}
		// In the dog game this type changes the room; otherwise it is added to the bag and placed
		// like other decorations.
		if (item.type == 1879048192) {
			if (Constants.isDogGame) {
				ParkMgr.i.UpdMyRoom(item.std.houseId);
				DataFactory.MyUserData.roomType = item.std.houseId;
			} else {
				string idx = jo.GetRecd<string>("idx");
				BagMgr.i.AddItem(item.sId, idx);
				paintItemToSence(item.sId, idx);
			}
		} else if (PayAction.IsBoneToMoney(item)) {
			// Bone-to-money purchases take both balances straight from the reply.
			DataFactory.MyUserData.rmbMoney = jo.GetRecd<int>("rmb");
			DataFactory.MyUserData.gameMoney = jo.GetRecd<int>("gm");
		} else if (item.sId == "30600101") {
			ArrayList tArray = jo.GetRecd<ArrayList>("dcd");
			UserDataAction.ParseDogCardData(DataFactory.MyUserData, tArray);
			MsgConfirmUI.i.Alert("10181", DataFactory.MyUserData.liveDogCnt + "");
		} else if (item.sId == "30600201") {
			Hashtable upda = jo.GetRecd<Hashtable>("upda");
			DataFactory.MyUserData.storage_maxdogs = CommonUtils.GetVal<int>(upda, "store_lvl");
			MsgConfirmUI.i.Alert("10273", DataFactory.MyUserData.storage_maxdogs + "");
		} else if (item.sId == "30600301") {
			Hashtable upda = jo.GetRecd<Hashtable>("upda");
			DataFactory.MyUserData.cardFrdExpire = CommonUtils.GetVal<string>(upda, "cfe");
			DataFactory.MyUserData.preChkExp = 0;
			MsgConfirmUI.i.Alert("10185");
			UserUi.i.FreshRobotVisible();
		} else if (item.sId == "30600401" || item.sId == "30600402" || item.sId == "30600403") {
			Hashtable upda = jo.GetRecd<Hashtable>("upda");
			DataFactory.MyUserData.cardExpExpire = CommonUtils.GetVal<string>(upda, "cexpe");
			DataFactory.MyUserData.cardExpType = CommonUtils.GetVal<int>(upda, "cexpt");
			DataFactory.MyUserData.cardExpLft = CommonUtils.GetVal<int>(upda, "cexpl");
			UserUi.i.FreshCardExpExpire();
		} else if (item.sId == "30600302") {
			Hashtable upda = jo.GetRecd<Hashtable>("upda");
			if (upda != null)
				UserDataAction.ParseUserPropData(DataFactory.MyUserData, upda);
			UserUi.i.FreshCareRobot();
		} else if (Native.i.myPlat != MyPlat.WEB_QQ) {
			string idx = jo.GetRecd<string>("idx");
			BagMgr.i.AddItem(item.sId, idx);
			paintItemToSence(item.sId, idx);
		} else {
			// A "bd" list grants several items; item ends up as the shop item of the last granted
			// id found, and tasks and achievements below use it.
			if (jo.RecdHasKey("bd")) {
				ArrayList bds = jo.GetRecd<ArrayList>("bd");
				foreach (Hashtable ht in bds) {
					string idx = CommonUtils.GetVal<string>(ht, "idx");
					string id = CommonUtils.GetVal<string>(ht, "i");
					BagMgr.i.AddItem(id, idx);
					item = i[id] ?? item;
				}
			} else {
				string idx = jo.GetRecd<string>("idx");
				BagMgr.i.AddItem(item.sId, idx);
				paintItemToSence(item.sId, idx);
			}
		}

		if (!TaskManager.IsOnGuide) {
			TaskManager.TaskExecute(19, item.sId);
		}
		TaskManager.TaskExecute(10, 1);
		if (item.type == 268435456 || item.type == 1073741824 || item.type == 1879048192) {
			AchieveManager.ParseSomeTypeAchieve(jo);
		}
		// These balances only ever lower the local values: rmb 90 against a local 100 sets 90,
		// while 110 is ignored.
		if (jo.RecdHasKey("md")) {
			Hashtable mdList = jo.GetRecd<Hashtable>("md");
			int tmpRmb = CommonUtils.GetVal<int>(mdList, "rmb");
			if (tmpRmb < DataFactory.MyUserData.rmbMoney) {
				DataFactory.MyUserData.rmbMoney = tmpRmb;
			}
			int tmpGm = CommonUtils.GetVal<int>(mdList, "gm");
			if (tmpGm < DataFactory.MyUserData.gameMoney) {
				DataFactory.MyUserData.gameMoney = tmpGm;
			}
		}
	}

	/// <summary>
	/// The shop item is optional here; the dog comes from "dd" and is built in the scene only when
	/// the player is in the Room and it can be found again by dogId.
	/// </summary>
	private void DoBuyPet(JSONObject jo) {
		ShopItem item = null;
		if (jo.SendHasKey("ShopItem")) {
			item = jo.GetSend<ShopItem>("ShopItem");
			Debug.Log("[ShopMgr.DoBuy] " + item.sId);
			NoticeUi.iNote(LocalLang.Market.SUCC_BUY);
		} else {
			Debug.Log("[ShopMgr.DoBuy] no item.");
		}
		if (jo.RecdHasKey("dd")) {
			Hashtable ht = jo.GetRecd<Hashtable>("dd");
			GameData gameData = GetGameData(ht);
			gameData.Init(DataFactory.MyUserData.ID);
			DataFactory.MyUserData.AddGameData(gameData);
			DataFactory.SetData(gameData.key, gameData);

			if (Global.i.loc == Locale.Room) {
				GameData data = DataFactory.MyUserData.GetGameData(gameData.dogId);
				if (data != null) {
					DogMgr.i.BldDog(data);
				}
			}
		}
	}

	/// <summary>
	/// Runs only outside the dog game. The bag key is itemId_idx, and the item is placed only when
	/// the shop's preview item has the same id; paint items also need h of 0 or more.
	/// </summary>
	private void paintItemToSence(string itemId, string idx) {
		if (!Constants.isDogGame) {
			BagItem bagItem = BagMgr.i[itemId + "_" + idx];
			BagItem bagItem2 = null;
			switch (bagItem.type) {
				case 268435456:
					CatShopUI.DressReset();
					Character.i.UpdDress(false, false, DogMgr.i.dressDog, bagItem);
					break;
				case 1073741824:
					bagItem2 = CatShopUI.i.buyBagItem;
					if (bagItem2 != null && bagItem2.sId == bagItem.sId && bagItem2.h >= 0) {
						bagItem.h = bagItem2.h;
						bagItem.v = bagItem2.v;
						bagItem.isUse = true;
						bagItem.isInScene = true;
						BagMgr.i.PlaceItem(bagItem);
					}
					CatShopUI.PaintReset();
					CatShopUI.i.buyBagItem = null;
					break;
				case 1879048192:
					CatShopUI.PaintHouseReset();
					bagItem2 = CatShopUI.i.buyBagItem;
					if (bagItem2 != null && bagItem2.sId == bagItem.sId) {
						bagItem.h = bagItem2.h;
						bagItem.v = bagItem2.v;
						bagItem.isUse = true;
						bagItem.isInScene = true;
						if (Park.i != null) {
							Park.i.DealCacheDecorateHouse(bagItem);
							Park.i.DecorateMyHouse(bagItem);
						}
					}
					CatShopUI.i.buyBagItem = null;
					break;
			}
		}
	}
	/// <summary>
	/// Builds a dog from reply fields; TypeStr is fixed. Type 0 on another user's dog becomes 1,
	/// and any type above 14 becomes 1, so t 20 gives 1. An empty "xt" sets xt to 100. The stats
	/// after InitGameVal replace the defaults it sets.
	/// </summary>
	public static GameData GetGameData(Hashtable table) {
		GameData gameData = new GameData();
		gameData.UserId = CommonUtils.GetVal<string>(table, "ui");
		gameData.TypeStr = "BorderCollie";
		gameData.dogId = CommonUtils.GetVal<int>(table, "di");
		string tmpName = CommonUtils.GetVal<string>(table, "name");
		gameData.Name = CommonUtils.Base64Decode(tmpName);
		gameData.type = CommonUtils.GetVal<int>(table, "t");
		gameData.Level = CommonUtils.GetVal<int>(table, "lv");
		gameData.IsBoy = CommonUtils.GetVal<bool>(table, "s");
		gameData.dx = CommonUtils.GetVal<int>(table, "dx");
		Hashtable oshash = CommonUtils.GetVal<Hashtable>(table, "skin");
		gameData.skin = JSONObject.ToString(oshash);
		if (gameData.type == 0 && gameData.UserId != DataFactory.MyUserId) {
			gameData.type = 1;
		}
		if (gameData.type > 14) gameData.type = 1;
		Hashtable net_xt = CommonUtils.GetVal<Hashtable>(table, "xt");
		string net_xt_str = JSONObject.ToString(net_xt);
		if (!CommonUtils.IsEmpty(net_xt_str)) {
			gameData.ParseXT = JSONObject.Parse(net_xt_str).RecdData;
		} else {
			gameData.xt = 100;
		}
		gameData.hunxue = CommonUtils.GetVal<int>(table, "hx");
		UserDataAction.InitGameVal(gameData);
		gameData.DogExp = CommonUtils.GetVal<int>(table, "e");
		gameData.Hunger = CommonUtils.GetVal<int>(table, "hu");
		gameData.Clean = CommonUtils.GetVal<int>(table, "c");
		gameData.Joyful = CommonUtils.GetVal<int>(table, "j");
		gameData.Water = CommonUtils.GetVal<int>(table, "w");
		gameData.Health = CommonUtils.GetVal<int>(table, "h");


		gameData.careId = CommonUtils.GetVal<int>(table, "c_i");
		gameData.careNm = CommonUtils.Base64Decode(CommonUtils.GetVal<string>(table, "c_n"));
		gameData.careTime = CommonUtils.GetVal<string>(table, "care_time");

		if (table.ContainsKey("dog_data_json")) {
			Hashtable dog_data_json = CommonUtils.GetVal<Hashtable>(table, "dog_data_json");
			if (dog_data_json != null && dog_data_json.ContainsKey("first_sex")) {
				gameData.FirstSex = CommonUtils.GetVal<int>(dog_data_json, "first_sex");
			}
		}

		return gameData;
	}
}

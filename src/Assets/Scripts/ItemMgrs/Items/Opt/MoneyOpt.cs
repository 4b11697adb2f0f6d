/*
 * Runs a placed coin-earning item through four states kept in nowType: start (ready to begin a
 * deal), process (countdown running), collect (coins waiting) and timeout (collection window
 * missed). The NowType setter swaps textures and visibility for each state. UpdateFunc and
 * UpdatePerMin move process to collect and collect to timeout by comparing DateTime.Now with
 * itemData.settleNow plus settleLeft. Touches send numbered st commands through SendMsgToServer,
 * and Started, CltNow, Collected and GenCoins apply the results back to itemData and the state.
 * AwakeFunc must run before anything else, since it builds the timer panel, hourglass and number
 * displays that every other method uses.
 */
using UnityEngine;
using System;
using System.Collections;

public class MoneyOpt : ItemBase
{
	/// <summary>
	/// State codes stored in nowType; the NowType setter has no case for NONE, so setting it only
	/// hides the timer panel.
	/// </summary>
	public const int MONEY_TYPE_NONE = 0;
	public const int MONEY_TYPE_START = 1; //开始交易
	public const int MONEY_TYPE_COLLECT = 2;//金币等待领取
	public const int MONEY_TYPE_PROCESS = 3;//交易中
	public const int MONEY_TYPE_TIMEOUT = 4;//时间到

	private int nowType;
	private BagItem _itemData;
	private Transform timeShow;
	private Shalou shalou;
	private NumberGO numberGO;
	private NumberGO hourGO;
	private NumberGO minGO;
	private NumberGO secGO;
	private NumberGO markColonOne;
	private NumberGO markColonTwo;
	/// <summary>
	/// Chooses what ChgTimeAlpha fades and refreshes: the h:m:s countdown when true, the single
	/// duration number otherwise.
	/// </summary>
	private bool showProcess;

	/// <summary>
	/// Direction of the alpha pulse in UpdateCoinVisible, +1 while brightening and -1 while
	/// dimming.
	/// </summary>
	private int colorAFlg;
	/// <summary>
	/// Time.time when the timer panel was last shown; 0 means no fade is running, and UpdateHideTag
	/// sets it back to 0 once the panel is hidden.
	/// </summary>
	private float timeTagTime;
	/// <summary>
	/// Set once a collect command is sent, so further taps in the collect state send nothing; a tap
	/// in the start state clears it.
	/// </summary>
	private bool collectFlag;

	public BagItem itemData
	{
		get
		{
			return _itemData; 
		}
		set 
		{
			_itemData = value;
			// The hourglass keeps the same BagItem so its own tap can send the instant-collect
			// command; shalou exists only after AwakeFunc, so this setter needs AwakeFunc to have
			// run.
			shalou.data = value;
		}
	}

	public override void AwakeFunc()
	{
		base.AwakeFunc(); 

		// The hourglass and all six number displays are parented under timeShow, so moving the
		// panel moves them together.
		timeShow = Store.i.GetGo("other/find_coin2", this).transform;
		shalou = Store.i.GetGo("other/shalou",timeShow).GetComponent<Shalou>();
		shalou.transform.localPosition = new Vector3(-40, 3, 0);
		//人民币数字显示
		numberGO = GameUtils.NewNumber(3);
		numberGO.transform.parent = timeShow;

		hourGO = GameUtils.NewNumber(3);
		hourGO.transform.parent = timeShow;
		minGO = GameUtils.NewNumber(3);
		minGO.transform.parent = timeShow;
		secGO = GameUtils.NewNumber(3);
		secGO.transform.parent = timeShow;
		markColonOne = GameUtils.NewNumber(3);
		markColonOne.transform.parent = timeShow;
		markColonTwo = GameUtils.NewNumber(3);
		markColonTwo.transform.parent = timeShow;

		// The three time fields and both colons are drawn smaller than the duration number.
		hourGO.SetSize(0.7f);
		minGO.SetSize(0.7f);
		secGO.SetSize(0.7f);
		markColonOne.SetSize(0.7f);
		markColonTwo.SetSize(0.7f);

		timeTagTime = 0;

		Tool.ActComp(false, timeShow);
		colorAFlg = 1;

		collectFlag = false;		
	} 

	/// <summary>
	/// Remaining seconds are settleLeft minus the time elapsed since settleNow, split into whole
	/// hours, minutes and seconds; for example 3725 seconds left gives 1, then 125 - 120 leaves 2
	/// minutes and 5 seconds.
	/// </summary>
	public void ShowProcessTime() {
		timeShow.renderer.material.mainTexture = Store.i.GetRes<Texture>("other/fbx/Textures/time_going");
		shalou.SetTexture("other/fbx/Textures/shalou");
		float tmp = (float)(itemData.settleLeft - (DateTime.Now.Subtract(itemData.settleNow).TotalSeconds));
		int h = (int)(tmp / 3600f);
		tmp -= h * 3600;
		int m = (int)(tmp / 60);
		tmp -= m * 60;
		int s = (int)(tmp);
		hourGO.ChgNumber(h);
		minGO.ChgNumber(m);
		secGO.ChgNumber(s);
		markColonOne.SetMark("colon");
		markColonTwo.SetMark("colon");
		
		// The panel sits under this item's parent at the item's own local position, so it overlays
		// the item while staying outside this item's hierarchy.
		timeShow.parent = this.transform.parent;
		timeShow.localPosition = this.transform.localPosition;
		//重置铲子的位置
		shalou.transform.localPosition = new Vector3(-40,3,0);

		// The fields are placed along decreasing local x: hours at 3, a colon at -1, minutes at
		// -9, a colon at -12 and seconds at -21.
		hourGO.transform.parent = timeShow;
		hourGO.transform.localPosition = new Vector3(3,6,8);
		markColonOne.transform.parent = timeShow;
		markColonOne.transform.localPosition = new Vector3(-1,6,8);
		minGO.transform.parent = timeShow;
		minGO.transform.localPosition = new Vector3(-9,6,8);
		markColonTwo.transform.parent = timeShow;
		markColonTwo.transform.localPosition = new Vector3(-12,6,8);
		secGO.transform.parent = timeShow;
		secGO.transform.localPosition = new Vector3(-21,6,8);

		Tool.ActComp(true, timeShow);

		// The duration number is hidden while the h:m:s countdown is on show.
		Tool.ActComp(false, numberGO);
		
		// Restarts the fade-in, hold and fade-out cycle run by UpdateHideTag.
		timeTagTime = Time.time;
		showProcess = true;
	}

	/// <summary>
	/// Puts the panel over this item and the duration number on the panel, then hides both, so they
	/// are positioned without being shown.
	/// </summary>
	public void SetTimePos()
	{
		timeShow.parent = this.transform.parent;
		timeShow.localPosition = this.transform.localPosition;
		numberGO.transform.parent = timeShow;
		numberGO.transform.localPosition = new Vector3(1, 6, 2);
		
		Tool.ActComp(false, timeShow, numberGO);
	}

	/// <summary>
	/// On true, the start and collect states reassign their own value so the NowType setter
	/// reapplies their texture and visibility; process and timeout are left as they are. On false,
	/// the item is hidden.
	/// </summary>
	public void ActTarget(bool flag)
	{
		if(flag)
		{
			switch(nowType)
			{
			case MONEY_TYPE_START:
			case MONEY_TYPE_COLLECT:
				NowType = NowType;
				break;
			}
		}
		else
		{
			Tool.ActComp(flag, this);
		}
	}

	/// <summary>
	/// Once the time elapsed since settleNow reaches settleLeft the countdown is over, so the item
	/// is shown and moves to collect.
	/// </summary>
	public void UpdateFunc()
	{
		switch(nowType)
		{
		case MONEY_TYPE_PROCESS:
			if(DateTime.Now.Subtract(itemData.settleNow).TotalSeconds >= itemData.settleLeft) {
				Enabled = true;
				NowType = MONEY_TYPE_COLLECT;
			}
			break;
		}
	}

	/// <summary>
	/// Moves waiting coins to timeout once they have gone unclaimed longer than the prototype's
	/// timeout, in minutes, after the countdown ended. A timeout of 0 means no limit, and nothing
	/// times out during the guide. Example: settleLeft 600 and timeout 30 time out once 600 + 1800
	/// = 2400 seconds have passed since settleNow.
	/// </summary>
	public void UpdatePerMin()
	{
		switch(nowType)
		{
		case MONEY_TYPE_COLLECT:
			if((TaskManager.IsOnGuide == false) && (SettleMgr.GetSettlePrototype(itemData.settleType).timeout != 0)
				&&(DateTime.Now.Subtract(itemData.settleNow).TotalSeconds - itemData.settleLeft >= SettleMgr.GetSettlePrototype(itemData.settleType).timeout * 60))
			{
				NowType = MONEY_TYPE_TIMEOUT;
			}
			break;
		}
	}

	/// <summary>
	/// Any assignment, even of the current value, reapplies the state's visuals; the timer panel is
	/// hidden first, and only the process case shows it again, through ShowProcessTime.
	/// </summary>
	public int NowType
	{
		get
		{
			return nowType;
		}
		set
		{
			nowType = value;
			//时间
			Tool.ActComp(false, timeShow);
			
			switch(nowType)
			{
					//初始金币
			case MONEY_TYPE_START:
				// The start coin is visible only in the player's own room.
				Enabled = Global.i.IsMyRoom;
				this.renderer.material.mainTexture = Store.i.GetRes<Texture>("other/fbx/Textures/find_coin");
				this.renderer.material.color = Color.white;
				break;
				//时间值
			case MONEY_TYPE_PROCESS:
				// GetTimeMat also writes the total duration into numberGO while choosing the
				// material.
				timeShow.renderer.material = GetTimeMat(itemData.settleType);
				Enabled = false;
				Tool.ActComp(true, hourGO, minGO, secGO);
				showProcess = true;
				ShowProcessTime();
				ChgTimeAlpha(1);
				if(Global.i.IsMyRoom) {
					timeTagTime = Time.time;
				}
				break;
				//金币待回收
			case MONEY_TYPE_COLLECT:
				Enabled = true;
				this.renderer.material.mainTexture = Store.i.GetRes<Texture>("other/fbx/Textures/coin_ready");
				break;
				//失败了
			case MONEY_TYPE_TIMEOUT:
				Enabled = true;
				this.renderer.material.mainTexture = Store.i.GetRes<Texture>("other/fbx/Textures/no_coin");
				break;
			}
		}
	}

	/// <summary>
	/// Picks the hour or minute material from the settle duration in seconds and writes the
	/// duration, in whole units, into numberGO: 5400 seconds gives the hour material and 1, while
	/// 900 seconds gives the minute material and 15.
	/// </summary>
	private Material GetTimeMat(int type)
	{
		Material tmpMat = null;
		int tim = SettleMgr.GetTime(type);
		if(tim >= 3600)
		{
			tmpMat = Store.i.GetRes<Material>("other/fbx/Materials/time_hr");
			numberGO.ChgNumber(tim / 60 / 60);
		}
		else
		{
			tmpMat = Store.i.GetRes<Material>("other/fbx/Materials/time_min");
			numberGO.ChgNumber(tim / 60);
		}
		return tmpMat;
	}

	/// <summary>
	/// While coins wait, pulses this item's alpha by 0.008 per call between about 0.3 and 1,
	/// reversing direction at each end.
	/// </summary>
	public void UpdateCoinVisible()
	{
		if(nowType != MONEY_TYPE_COLLECT) return;
		
		Color tmp = this.renderer.material.color;
		tmp.a += colorAFlg * 0.008f;
		if(tmp.a <= 0.3f) 	colorAFlg = 1;
		else if(tmp.a >= 1)
		{
			tmp.a = 1;
			colorAFlg = -1;
		}
		this.renderer.material.color = tmp;
	}

	/// <summary>
	/// Fades the panel on timeTagTime: seconds 0 to 2 fade in, 2 to 4 hold the last alpha, and 4 to
	/// 5 fade out, after which the panel is hidden and the timer cleared. Example: 4.5 seconds in
	/// gives alpha 1 - 0.5 = 0.5.
	/// </summary>
	public void UpdateHideTag()
	{
		if(timeTagTime <= 0) return;

		float flats = Time.time - timeTagTime;
		float alpha = 0;
		//alpha in
		if(flats <= 2) {
			alpha = flats/2;
			ChgTimeAlpha(alpha);
			return;
		}
		else if(flats < 4) {
			return;
		}
		alpha = 1 - (flats - 4);
		if(alpha < 0) {
			Tool.ActComp(false, timeShow);
			ChgTimeAlpha(0);
			timeTagTime = 0;
			return;
		}
		ChgTimeAlpha(alpha);
	}

	/// <summary>
	/// Applies alpha to the panel and hourglass, then to either the countdown, recomputed from the
	/// clock on each call so it keeps ticking while fading, or the duration number.
	/// </summary>
	private void ChgTimeAlpha(float alpha)
	{
		timeShow.renderer.material.color = new Color(1,1,1, alpha);
		shalou.SetAlpha(alpha);
		if(showProcess)
		{
			float tmp = (float)(itemData.settleLeft - (DateTime.Now.Subtract(itemData.settleNow).TotalSeconds));
			int h = (int)(tmp / 3600f);
			tmp -= h * 3600;
			int m = (int)(tmp / 60);
			tmp -= m * 60;
			int s = (int)(tmp);
			hourGO.ChgNumber(h);
			minGO.ChgNumber(m);
			secGO.ChgNumber(s);
			
			hourGO.ChgAlpha(alpha);
			minGO.ChgAlpha(alpha);
			secGO.ChgAlpha(alpha);
			markColonOne.ChgAlpha(alpha);
			markColonTwo.ChgAlpha(alpha);
		}
		else
		{
			numberGO.ChgAlpha(alpha);
		}
	}
	/// <summary>
	/// Write-only: passes the same value to this renderer and to Tool.ActComp for this item.
	/// </summary>
	public bool Enabled
	{
		set
		{
			renderer.enabled = value;
			Tool.ActComp(value, this);
		}
	}


	/// <summary>
	/// Swaps to the pressed texture, the 2 variant, for the current state; the process state has
	/// none.
	/// </summary>
	public override void FingerTouchBegin (FingerTouch evt)
	{
		base.FingerTouchBegin (evt);
		switch(nowType)
		{
		case MONEY_TYPE_START:
			this.renderer.material.mainTexture = Store.i.GetRes<Texture>("other/fbx/Textures/find_coin2");
			break;
		case MONEY_TYPE_COLLECT:
				this.renderer.material.mainTexture = Store.i.GetRes<Texture>("other/fbx/Textures/coin_ready2");
				break;
		case MONEY_TYPE_TIMEOUT:
				this.renderer.material.mainTexture = Store.i.GetRes<Texture>("other/fbx/Textures/no_coin2");
				break;
		}
	}

	/// <summary>
	/// In the start state a release restores the normal texture and, unless CatShopUI.IsTypeAct(2)
	/// is true or the item has expired, opens SettleUI for this item and reports task progress.
	/// Collect and timeout taps shake the parent and then run Collect or Timeout.
	/// </summary>
	public override void FingerTouchEnd (FingerTouch evt)
	{
		base.FingerTouchEnd (evt);
		switch(nowType)
		{
		case MONEY_TYPE_START:
			collectFlag = false;
			this.renderer.material.mainTexture = Store.i.GetRes<Texture>("other/fbx/Textures/find_coin");
			
			//如果孵蛋厂开启状态
			if(CatShopUI.IsTypeAct(2))
				return;
			if(itemData.isExpire)
			{
				GameUtils.AlertExpire(itemData);
				return;
			}
			SettleUi.OpenUI("SettleUI", new object[]{itemData});

			//更新任务
			TaskManager.OptFunc(32);
			// During task 10012 a notice stays up after the settle UI opens.
			if(TaskManager.IsCurrentTask("10012"))
			{
				NoticeUi.iNoteForever(LocalLang.TaskConst.TASK_SETTLE_END_MSG);
			}
			break;
			//金币待回收
		case MONEY_TYPE_COLLECT:
			ItemManager.ShakeItem(transform.parent,itemData.std.shakeType);
			Collect();
			break;
		case MONEY_TYPE_TIMEOUT:
			ItemManager.ShakeItem(transform.parent,itemData.std.shakeType);
			Timeout();
			break;
		}
	}
	//设置为失败
	public void Timeout()
	{
		this.renderer.material.mainTexture = Store.i.GetRes<Texture>("other/fbx/Textures/find_coin");
		NowType = MONEY_TYPE_START;
		if (Global.i.IsMyRoom)
		{
			MsgConfirmUI.i.Alert("10075");
			string[] ax = this.transform.parent.name.Split ('_');
			SendMsgToServer("5", ax [0], ax [1],null);
		}
		else
		{
			MsgConfirmUI.i.Alert("10076");
		}
	}
	//回收币
	public void Collect()
	{
		if(TaskManager.IsCurrentTask("10012"))
		{
			NoticeUi.iNote(LocalLang.TaskConst.TASK_SETTLE_MID_MSG);
			NowType = MONEY_TYPE_START;
		}
		if(collectFlag)
			return;
		
		this.renderer.material.mainTexture = Store.i.GetRes<Texture>("other/fbx/Textures/coin_ready");

		int usePower = Constants.USE_POWER_ONCE;
		if(!Global.i.IsMyRoom)
		{
			usePower = Constants.USE_POWER_TWO;
		}
		if(DataFactory.MyUserData.power < usePower)
		{
			GameUtils.AlertPower("10013",new string[]{DataFactory.MyGameData.Name});
			return;
		}
		InterData tmpInterData = null;
		if(!Global.i.IsMyRoom)
		{
			//坐标是不是自己和对方的朋友
			if(!ParkMgr.i.HasFrdByYxId(DataFactory.VisitUserId) && !DataFactory.OUserData.isCardFrdExpire){
				MsgConfirmUI.i.Alert("10171");
				return;
			}
			tmpInterData = InterMng.Instance.GetMinInterData(DataFactory.MyUserId, DataFactory.VisitUserId);
			if(tmpInterData != null && tmpInterData.dbData)
			{
				if(tmpInterData.GetLvl() <2)
				{
					MsgConfirmUI.i.Alert("10081",DataFactory.GetData<UserData>(DataFactory.VisitUserId).NickName);

					return;
				}
			}
		}
		// GetMinInterData's record gates the level check above, while GetMaxInterData's record is
		// the one sent with the command.
		tmpInterData = InterMng.Instance.GetMaxInterData(DataFactory.MyUserId, DataFactory.VisitUserId);
		
		string[] ax = this.transform.parent.name.Split ('_');
		SendMsgToServer("3", ax [0], ax [1],tmpInterData);
		// Set only after sending, so a failed check leaves the next tap free to try again.
		collectFlag = true;
		
		if(!Global.i.IsMyRoom)
		{
			TaskManager.TaskExecute(15, 1);
		}
		return;
	}
	/// <summary>
	/// Builds an st message with the command, item id and index. When visiting it adds the visited
	/// user and, if given, interaction values. If the visited user has a defence entry and CanSteal
	/// refuses, it returns without sending anything.
	/// </summary>
	public void SendMsgToServer(string cmd, string itemId, string itemIdx,InterData interData)
	{
		JSONObject tmpObj = new JSONObject();
		tmpObj.Add("m","st");
		tmpObj.Add("cmd",cmd);
		if(!Global.i.IsMyRoom)
		{
			tmpObj.Add("u",DataFactory.VisitUserId);
			if(interData != null)
			{
				tmpObj.Add("v",interData.Val);
				tmpObj.Add("di",interData.dogId);
				tmpObj.Add("tdi",interData.tDogId);
				tmpObj.Add("tib",interData.IsBoy);
				if(!DataFactory.OUserData.userBattleData.defenceCat.IsNull&&
				   DataFactory.OUserData.userBattleData.defenceCat.index != 0 )
				{
					GameData gameData = DataFactory.GetData<GameData>(DogMgr.mySltName);
					if(ClientBattleManager.i.CanSteal(DataFactory.MyUserId , gameData.dogId)){
						string friendgp = gameData.UserId+"_"+gameData.dogId;						
						string denmgp = DataFactory.OUserData.userBattleData.defenceCat.ToString();
						tmpObj.Add("recdfriendgp",friendgp);
						tmpObj.Add("recdenmgp",denmgp);
					}
					else{
						return;
					}
				}
			}
		}
		tmpObj.Add("i",itemId);
		tmpObj.Add("idx",itemIdx);
		GameUtils.SendMsg(tmpObj);
	}
	//交易成功产生金币
	public void GenCoins()
	{
		if(itemData == null)return;
		SettlePrototype stp = SettleMgr.GetSettlePrototype(itemData.settleType);
		if(stp == null)
			return;
		int val = stp.val;
		itemData.money += val;
		BagMgr.i.UpdItem(itemData);
		if(!Global.i.IsMyRoom)
		{
			InterData tmpInterData = InterMng.Instance.GetMaxInterData(DataFactory.MyUserId, DataFactory.VisitUserId);
			int rate = tmpInterData.GetMoneyAddRate();
			if(rate < 0 )
			{
				MsgConfirmUI.i.Alert("10081");
				return;
			}
			val = Mathf.FloorToInt((val * (100 + rate)/100)  * 3/10 );
		}
		
		int tmpCoin = val;
		string masterName = "dog";
		if(Global.i.IsMyRoom)
		{
			// At home the coins carry the parent's name; otherwise they carry dog.
			masterName = this.transform.parent.name;
		}
		ItemFactory.DropCoin (transform.position, tmpCoin, masterName);
		itemData.settleType = 0;
		NowType = MONEY_TYPE_START;
	}

	/// <summary>
	/// Same flow for another MoneyOpt, but the dropped amount is 70 percent with no rate applied:
	/// value 100 drops 70.
	/// </summary>
	public void GenOtherCoins(MoneyOpt moneyOpt)
	{
		if(moneyOpt.itemData == null)return;
		SettlePrototype stp = SettleMgr.GetSettlePrototype(moneyOpt.itemData.settleType);
		if(stp == null)
			return;
		int val = stp.val;
		moneyOpt.itemData.money += val;
		BagMgr.i.UpdItem(moneyOpt.itemData);
		val = Mathf.FloorToInt(val * 7/10) ;

		int tmpCoin = val;
		string masterName = "dog";
		if(Global.i.IsMyRoom)
		{
			masterName = moneyOpt.transform.parent.name;
		}
		ItemFactory.DropCoin (moneyOpt.transform.position, tmpCoin, masterName);

		moneyOpt.itemData.settleType = 0;
		moneyOpt.NowType = MONEY_TYPE_START;

	}

	public void Collected()
	{
		itemData.settleType = 0;
		NowType = MONEY_TYPE_START;
	}

	/// <summary>
	/// Writes the field directly, skipping the setter's visuals, and hides the item.
	/// </summary>
	public void TimeNoReched() {
		nowType = MONEY_TYPE_PROCESS;
		Enabled = false;
	}

	/// <summary>
	/// Takes the settle type from the st field, stamps settleNow with the local clock, sets
	/// settleLeft to the full duration and deducts the cost, then enters process so the countdown
	/// starts from these values.
	/// </summary>
	public void Started(JSONObject respData)
	{
		ItemManager.ShakeItem(transform.parent,itemData.std.shakeType);
		itemData.settleType = respData.GetSend<int>("st");
		itemData.settleNow = DateTime.Now;
		itemData.settleLeft = SettleMgr.GetTime(itemData.settleType);
		
		DataFactory.MyUserData.SubGameMoney(SettleMgr.GetSettlePrototype(itemData.settleType).cost , false);
		NowType = MONEY_TYPE_PROCESS;
	}
	/// <summary>
	/// Zeroing settleLeft ends the countdown at once; rmbMoney is updated only when an md entry is
	/// present.
	/// </summary>
	public void CltNow(JSONObject respData)
	{
		ItemManager.ShakeItem(transform.parent,itemData.std.shakeType);
		itemData.settleLeft = 0;
		if(respData.RecdHasKey("md"))
		{
			Hashtable tmpMd = respData.GetRecd<Hashtable>("md");
			DataFactory.MyUserData.rmbMoney = CommonUtils.GetVal<int>(tmpMd,"rmb");
		}
		NowType = MONEY_TYPE_COLLECT;
	}

	/*
	 * 操作金币价值部分
	 */
	private int GetSettleTime(int settleType)
	{
		int tim = SettleMgr.GetTime(settleType);
		return tim;
	}

	private int GetGameMoney(int settleType)
	{
		int money = SettleMgr.GetVal(settleType);
		return money;
	}

	/// <summary>
	/// Destroys the material instances made by renderer.material access on this item and the panel,
	/// then releases numberGO.
	/// </summary>
	public override void GC ()
	{
		base.GC ();
		Tool.Destroy(this.renderer.material, timeShow.renderer.material);
		numberGO.GC();
		numberGO = null;
	}

}
public class PaoMo : ItemBase
{
	public int vertexIdx;
	
	public void Update() {
	}
}

/// <summary>
/// Hourglass on the timer panel: pressing shows its pressed texture, and releasing opens a confirm
/// alert whose OK callback, CollectNow, sends st command 6 with data's id and index.
/// </summary>
public class Shalou : ItemBase
{
	public BagItem data;

	public override void AwakeFunc ()
	{
		base.AwakeFunc ();
		SetTexture("other/fbx/Textures/shalou");
	}

	public override void FingerTouchBegin (FingerTouch evt)
	{
		base.FingerTouchBegin (evt);
		
		//铲子手指点下时的图片
		SetTexture("other/fbx/Textures/shalou2");
	}

	public void SetAlpha(float alpha)
	{
		renderer.material.color = new Color(1,1,1,alpha);
	}
	public void SetTexture(string path)
	{
		renderer.material.mainTexture = Store.i.GetRes<Texture>(path);
	}
	public override void FingerTouchEnd (FingerTouch evt)
	{
		base.FingerTouchEnd (evt);
		
		//铲子手指松开时的图片
		SetTexture("other/fbx/Textures/shalou");
		
		MsgConfirmUI.i.Alert(true, new OkFunction(CollectNow), null,"10255", "2");
	}
	
	private void CollectNow(object param){
		GameUtils.SendMsg("st", "6",
		                  "i", data.sId,  
		                  "idx", data.idx);
		
	}


}

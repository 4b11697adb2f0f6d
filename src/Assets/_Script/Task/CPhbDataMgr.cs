/*
 * Caches leaderboard pages fetched from the server and opens the leaderboard UI. A lazily created
 * singleton holds one list of beauty-board entries plus eight slots of typed-board entries,
 * indexed by board type. The Open methods send a page-0 request when nothing is cached and open
 * the UI at once. Server replies arrive through DoSuccess, which routes by cmd to the beauty
 * parser, the cup-time recorder or the typed-board parser. The parsers append rows to the cached
 * collections, store the player's own rank from "mphb" on page 0, and then open or refresh the UI.
 * LogoutGC drops the instance, so the next access rebuilds empty caches.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class CPhbDataMgr : AbstractBaseAction
{
	//美人榜数据
	public const int	BeautyPHBType = 101;
	/// <summary>
	/// Beauty entries keyed by user ID, kept alongside m_pListData, which holds the same entries in
	/// arrival (rank) order.
	/// </summary>
	private Dictionary<string,BeautyPHBItem> m_pDicData;
	private List<BeautyPHBItem> m_pListData;
	/// <summary>
	/// Set when the first beauty request is sent, so reopening the UI does not resend it. Only Init
	/// sets it back to false, so another request needs a fresh instance after LogoutGC.
	/// </summary>
	private bool m_bRequested = false;
	
	//更新时间
	private float	m_fUpdateTime = 0;
	
	//用户排名信息
	public BeautyPHBItem m_pBeautyItem;


	//表数据
	public const int PHBType = 100;
	/// <summary>
	/// Per-type arrays indexed by board type 0..7, with the size set in Init. A type outside that
	/// range throws IndexOutOfRangeException in every accessor.
	/// </summary>
	private Dictionary<string,PhbItem>[] phbitemss;
	private List<PhbItem>[] _phbitemss;
	//去服务器拿数据成功

	private bool[] reqDataArr;

	//更新时间
	private float[] phbUpdateTime;

	/// <summary>
	/// The player's own entry for each board type, filled from "mphb" when page 0 arrives.
	/// </summary>
	public PhbItem[] arrmyPhbItem;

	private static CPhbDataMgr _i;
	private CPhbDataMgr(){}
	
	
	/// <summary>
	/// Creating the instance and running Init on first access means the arrays exist before any
	/// Open or DoSuccess call.
	/// </summary>
	public static CPhbDataMgr i {
		get {	
			if(_i == null) {
				_i = new CPhbDataMgr();
				_i.Init();
			}
			
			return _i;
		}
	}
	
	public static void LogoutGC() {
		_i = null;
	}
    
	// item
    public List<BeautyPHBItem> getBeautyList(){
        
        return m_pListData;
    }



	/// <summary>
	/// Returns the live cached list rather than a copy, so callers see rows appended by later
	/// pages.
	/// </summary>
	public List<PhbItem> this[int type]{
		get{
			return _phbitemss[type];
		}
	}

	private PhbItem this[int type,int sub]{
		get{
			return _phbitemss[type][sub];
		}
	}



	private void Init()
	{
		m_pDicData = new Dictionary<string,BeautyPHBItem>();
		m_pListData = new List<BeautyPHBItem>();
		
		m_bRequested = false;



		// The eight slots must cover every board type passed to OpenPhbUI and every cmd parsed in
		// DoRevPhbData.
		int num=8;
		phbitemss=new Dictionary<string,PhbItem>[num];
		_phbitemss=new List<PhbItem>[num];
		phbUpdateTime=new float[num];
		arrmyPhbItem=new PhbItem[num];
		reqDataArr=new bool[num];

		for(int i=0;i< phbitemss.Length;i++){
			phbitemss[i]=new Dictionary<string, PhbItem>();
		}
		
		for(int i=0;i< _phbitemss.Length;i++){
			_phbitemss[i]=new List<PhbItem>();
		}


	}
	
	private void SetBeautyData(BeautyPHBItem item)
	{
		// Dictionary.Add throws ArgumentException if the same user ID arrives again, for example
		// if page 0 is received twice. In that case the list append below does not run.
		m_pDicData.Add(item.m_strUserID, item);
		m_pListData.Add(item);
	}


	private void SetIData(int ntype,PhbItem pitem){
		// The indexer overwrites a repeated user ID, but the list still gains a duplicate row.
		phbitemss[ntype][pitem.userId]=pitem;
		_phbitemss[ntype].Add(pitem);
	}
	public void OpenBeautyPHBUI()
	{
		// The request goes out only when none has been sent and the cache is empty or the
		// stored-time test passes. The UI opens either way and fills in when the reply arrives.
		if (!m_bRequested && (m_pListData.Count <= 0 || (m_fUpdateTime - Time.time) > 12 * 60 * 60)) 
		{
			//请求
			m_bRequested = true;
			RequestBeautyPHBData("0");
			CPhbUI.OpenBeautyPHB(0);
		}
		else
		{
			//开界面
			CPhbUI.OpenBeautyPHB(0);
		}
	}

	public void OpenPhbUI(int nType){
		Debug.Log("[CPhbDataMgr.OpenPhbUI]");
		if(!reqDataArr[nType] && (_phbitemss[nType].Count<=0 || (phbUpdateTime[nType]-Time.time)>(12*60*60))){
			//pai ming
			reqDataArr[nType]=true;
			ReqPhbData(nType,"0");
			CPhbUI.Open(nType,0);
		}
		else{
			//KaiJieMian
			CPhbUI.Open(nType,0);
		}
	}
	// 服务器返回
	public override void DoSuccess (JSONObject jo)
	{
		Debug.Log("reveive data on DoSuccess");

		// cmd is read from the echoed sent message: 6 marks a beauty-board page, 8 the cup-count
		// message, and any other value is treated as a typed-board number.
		int _cmd=jo.GetSend<int>("cmd");
		int type = 0;
		type = int.Parse("8");

		//美人榜返回
		if (_cmd == 6) 
		{		
			DoRecvBeautyPHBData(jo);
		}
		else if(type==_cmd){
			RecordSendCupMsgTime();
		}
		else {
			DoRevPhbData(jo);
		}
	}
	//发送请求查看美人榜
	public void RequestBeautyPHBData(string strPage)
	{
		Debug.Log("send beauty phb request");
		JSONObject jo = new JSONObject();
		jo.Add("m","phb");
		jo.Add("cmd",6);
		jo.Add("p",strPage);
		
		GameUtils.SendMsg(jo); 
	}
	
	// 点击头像赠送美人奖杯次数
	public void SendBeautyCupNumMsg(int num)
    {
		JSONObject jo = new JSONObject();
		jo.Add("m","phb");
       	// The reply to this message reaches DoSuccess with cmd 8 and triggers
       	// RecordSendCupMsgTime, so the daily limit starts only once the server answers.
       	jo.Add("cmd","8");
		jo.Add("beauty_cup_num", num);
		GameUtils.SendMsg(jo); 
    }

	public void ReqPhbData(int ntype,string strpage){
		Debug.Log("ReqPhbData begin");
		
		JSONObject jo = new JSONObject();
		jo.Add("m","phb");
		// The board type doubles as the cmd, which is how DoRevPhbData recovers which slot a reply
		// belongs to.
		jo.Add("cmd",ntype.ToString());
		jo.Add("p",strpage);
		
		GameUtils.SendMsg(jo); 
	}
	private void DoRecvBeautyPHBData(JSONObject jo)
	{
		Debug.Log("reveive beauty phb data");
		string strPageData = jo.GetSend<string>("p");
		int nPage = CommonUtils.ParseInt(strPageData);
		
		
		ArrayList arrData = jo.GetRecd<ArrayList>("dphb");								//美人榜数据
		Hashtable ht = null;
		if(jo.RecdHasKey("mphb"))
		{
			ht = jo.GetRecd<Hashtable>("mphb");										//美人排名信息
		}
        
        if(arrData != null) 
		{
			// Only pages 0-9 are accepted; other pages are dropped without showing an alert.
			if(nPage >= 0 && nPage < 10) 
			{
				if (nPage == 0) 
				{
					m_fUpdateTime = Time.time;
                    if(ht != null)
					{
						m_pBeautyItem = new BeautyPHBItem();
						
						m_pBeautyItem.m_strUserID = CommonUtils.GetVal<String>(ht, "uid");
				        m_pBeautyItem.m_strUserNickName = CommonUtils.Base64Decode(CommonUtils.GetVal<String>(ht, "n"));
						m_pBeautyItem.m_nUserOrder = CommonUtils.GetVal<Int32>(ht, "o");
				        m_pBeautyItem.m_nApplyID = CommonUtils.GetVal<Int32>(ht, "num");
				        m_pBeautyItem.m_nTicketCount = CommonUtils.GetVal<Int32>(ht, "t");
					}
				}

				//Set data
				for(int i=0; i< arrData.Count; i++) 
				{
                    //set data
					Hashtable dataHt = arrData[i] as Hashtable;
					
					BeautyPHBItem item = new BeautyPHBItem();
					item.m_strUserID = CommonUtils.GetVal<String>(dataHt, "uid");
				    item.m_strUserNickName = CommonUtils.Base64Decode(CommonUtils.GetVal<String>(dataHt, "n"));
					// Rank comes from position at ten rows per page: page 2, row index 3 gives
					// 2*10+3+1 = 24.
					item.m_nUserOrder = (nPage * 10) + i + 1;
				    item.m_nApplyID = CommonUtils.GetVal<Int32>(dataHt, "num");
				    item.m_nTicketCount = CommonUtils.GetVal<Int32>(dataHt, "t");

					SetBeautyData(item);
				}
				CPhbUI.OpenBeautyPHB(nPage);
            }
		} 
		else 
		{
			// Reached only when the reply has no "dphb" list.
			MsgConfirmUI.i.Alert("10159", new string[0]);
		}
	}

	private void DoRevPhbData(JSONObject jo){
		Debug.Log("receive phb data");
		string strcmd=jo.GetSend<string>("cmd");
		string strPageData = jo.GetSend<string>("p");
		int nPage = CommonUtils.ParseInt(strPageData);
		int ctype=CommonUtils.ParseInt(strcmd);
		
		ArrayList arrData = jo.GetRecd<ArrayList>("dphb");								//表数据
		Hashtable ht = null;
		if(jo.RecdHasKey("mphb"))
		{
			ht = jo.GetRecd<Hashtable>("mphb");										//排名信息
		}
		
		if(arrData != null) 
		{
			if(nPage >= 0 && nPage < 10) 
			{
				if (nPage == 0) 
				{
					// Page 0 stamps the fetch time and replaces the player's own entry; later
					// pages only append rows.
					if(ctype>=0)
						phbUpdateTime[ctype] = Time.time;
					if(ht != null)
					{
						arrmyPhbItem[ctype]=new PhbItem();
						arrmyPhbItem[ctype].userId=CommonUtils.GetVal<String>(ht, "u");
						arrmyPhbItem[ctype].platNum=CommonUtils.GetVal<String>(ht, "pn");
						arrmyPhbItem[ctype].nUserOrderIndex=CommonUtils.GetVal<Int32>(ht, "o");
						arrmyPhbItem[ctype].userNickname=CommonUtils.Base64Decode(CommonUtils.GetVal<String>(ht, "n"));
				        arrmyPhbItem[ctype].nUserCurValue = CommonUtils.GetVal<Int32>(ht, "v");
					}
				}
				
				//Set data
				for(int i=0; i< arrData.Count; i++) 
				{
					//set data
					Hashtable dataHt = arrData[i] as Hashtable;
					
					PhbItem item = new PhbItem();
					item.userId=CommonUtils.GetVal<String>(dataHt, "u");
					item.id=CommonUtils.GetVal<String>(dataHt, "id");
					item.platNum=CommonUtils.GetVal<String>(dataHt, "pn");
					item.nUserOrderIndex = CommonUtils.GetVal<Int32>(dataHt, "o");
					item.userNickname = CommonUtils.Base64Decode(CommonUtils.GetVal<String>(dataHt, "n"));
					item.fname = CommonUtils.Base64Decode(CommonUtils.GetVal<String>(dataHt, "fname"));
					Debug.Log(item.userNickname);

					item.nUserCurValue = CommonUtils.GetVal<Int32>(dataHt, "v");
				    item.type=ctype;

					SetIData(ctype,item);
				}

				// Page 0 opens the board at its first page; later pages refresh the UI only if it
				// is already open.
				if(nPage<=0){
					//开启一遍扉页
					CPhbUI.Open(ctype,nPage);
				}
				else{
					//刷新
					if(CPhbUI.IsOpen){
						CPhbUI.i.FreshNews(0);
					}
				}
            }
		} 
		else 
		{
			MsgConfirmUI.i.Alert("10159", new string[0]);
		}
	}
    /// <summary>
    /// 如果时间差大于一天  则可以发送赠加美女奖杯
    /// </summary>
    public bool IsCanSendCupMsg {
        get {
            if (Tool.HasPlayerPrefs("beauty_cup_send_time")) {
                string timestr = Tool.GetPlayerPrefsString("beauty_cup_send_time");
                if (CommonUtils.IsEmpty(timestr)) return true;
                DateTime dateTime = System.DateTime.Parse(timestr);
                // Compares calendar dates, not elapsed time. Sent at 23:50 and checked at 00:10
                // the next day, day is 1 and sending is allowed.
                int day = (int)(System.DateTime.Now.Date - dateTime.Date).TotalDays;
                if (day >= 1)
                    return true;
                else
                    return false;
            }
            else
                return true;
        }
    }
    /// <summary>
    /// 记录 发送美女奖杯的时间 方便下回判断
    /// </summary>
    public void RecordSendCupMsgTime() {
        // Stored in the current culture's default format, which DateTime.Parse on the same device
        // reads back in IsCanSendCupMsg.
        Tool.SetPlayerPrefsStr("beauty_cup_send_time", DateTime.Now.ToString());
    }
}

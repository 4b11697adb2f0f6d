/*
 * Runs a nine-slot lottery wheel. When the panel starts, it reads reward entries from an XML
 * resource into a static dictionary and fills the slot widgets. The coin or bone button checks the
 * player's funds, sets the static playing flags and sends a lottery request. Update then spins a
 * light around the wheel. Once static SetFinalIndex supplies the winning slot, the spin runs for
 * TIMECOUNT seconds, followed by one second at a speed equal to the remaining angle. SelectItem
 * then snaps the light into the slot and schedules showTip. SetTip, showTip and the close button
 * reset the static flags that block new draws.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using System.Xml;

/// <summary>
/// unity code
/// </summary>
public class LotteryPanelCtrl : MonoBehaviour 
{
	/// <summary>
	/// Static copy of m_tipUI, made in Awake, so that the static SetTip can reach the tip widget.
	/// </summary>
	private static LotteryTipUI _tipUI;
	private static LotteryPanelCtrl _i;
	public LotteryItem[] m_lotteryItem; 
	public Transform m_lightRotate;
	public Transform m_bg;
	public LotteryTipUI m_tipUI;
	/// <summary>
	/// Static, so a new panel instance still sees the state left by the last one; SetFinalIndex,
	/// SetTip and Update all read or reset it.
	/// </summary>
	private static bool m_bStart = false;
	private int m_nCurSpeed= ROTATE_SPEED_NORMAL;
    /// <summary>
    /// Winning slot, counted from 1 to ITEM_COUNT; slot n is the array element at n-1.
    /// </summary>
    public static int m_fialIndex = 0;
	
	public static int getFailIndex()
	{
		return m_fialIndex;
	}
	public Texture m_coinTexture;
	public Texture m_boneTexture;
	public Texture m_expTexture;
	/// <summary>
	/// While this is 0, Update spins without limit; only SetFinalIndex starts the TIMECOUNT
	/// countdown.
	/// </summary>
	private static float m_StartTime = 0;                                //开始转的时间
	private float m_fslowTime = 0;
	private float m_nslowspeed = 0f;
	public const int LOTTERY_BY_COIN_TIMES = 3;
	private const int ROTATE_SPEED_NORMAL = 2700;
	private const int ITEM_COUNT = 9;
	private const int COIN_TIMES = 3;
	private const int BONE_TIMES = 3;
	private const float TIMECOUNT = 5f;
	
	private static Dictionary<int, RwdXMLData> rwdXMLDict = new Dictionary<int, RwdXMLData>();
	public static LotteryPanelCtrl i {
		get { return _i; }
		set {
			if (value == _i) { return; }
			_i = value;
		}
	}
	
	/// <summary>
	/// On first use no instance exists, so the level is loaded instead; Awake then registers the
	/// new instance.
	/// </summary>
	public static void OpenUI() {
		if (i == null) {
			 Store.i.GetLevelObject("level/LotteryUI", delegate (string path, object obj, object param) {
                Native.i.LoadLv("LotteryUI");
            });
		    return;
		}
		NGUITools.SetActive(i.gameObject, true);
	}
	
	public RwdXMLData GetData(int id) {
		if (rwdXMLDict.ContainsKey(id)) { return rwdXMLDict[id]; }
		return null;
	}
	
	/// <summary>
	/// One plus the random value that GetRandomInt returns for the range 0 to the number of loaded
	/// entries.
	/// </summary>
	public static int RandID{
		get{
			return CommonUtils.GetRandomInt(0,rwdXMLDict.Count) +1;
		}
	}
	

	/// <summary>
	/// Each child node becomes one reward, stored by its id, so a duplicate id overwrites the
	/// earlier entry. Only the first ITEM_COUNT children fill slots, because i advances only inside
	/// that branch.
	/// </summary>
	public string xml {
		set {
			int i = 0;
			XmlNode node = XMLFactory.ParseXML(value);
			foreach (XmlNode child in node.ChildNodes)
			{
				RwdXMLData data = new RwdXMLData();
				foreach (XmlAttribute atti in child.Attributes)
	            {
	                switch (atti.Name)
	                {
	                    case "id":
							data.id = CommonUtils.ParseInt(atti.Value);
							break;
	                    case "type":
	                        data.type = CommonUtils.ParseInt(atti.Value);
							break;
						case "val":
	                        data.val = atti.Value;
							break;
	                    case "rate":
							data.rate = CommonUtils.ParseInt(atti.Value);
	                        break;
	                }
	            }
				rwdXMLDict[data.id] = data;
				if(i < ITEM_COUNT)
				{
					if(data.type == 1)
					{
						// Types 1 and 2 show the value followed by a currency label; type 3 shows
						// only the experience label. All three set the count from val.
						m_lotteryItem[i].SetItemInfo(data.val + LocalLang.CommConst.STR_MONEY,m_coinTexture);
						m_lotteryItem[i].SetItemCount(CommonUtils.ParseInt(data.val));
					}
					else if(data.type == 2)
					{
						m_lotteryItem[i].SetItemInfo(data.val + LocalLang.CommConst.STR_BONE, m_boneTexture);
						m_lotteryItem[i].SetItemCount(CommonUtils.ParseInt(data.val));
					}
					else if(data.type == 3)
					{
						m_lotteryItem[i].SetItemInfo(LocalLang.CommConst.STR_EXP, m_expTexture);
						m_lotteryItem[i].SetItemCount(CommonUtils.ParseInt(data.val));
					}
					else if(data.type == 4)
					{
						string strName = ItemMgr.i[data.val].name;
						// The icon arrives asynchronously, so the slot index goes in as the
						// callback parameter; the loop variable i has changed by the time the
						// callback runs.
						Store.i.GetIconTt(data.val,delegate(string path, object obj, object param1) {
							m_lotteryItem[(int)param1].SetItemInfo(strName,obj as Texture);
						},i);
					}
				i++;
				}
				
			}
		}
	}
			
    public static void SetFinalIndex(int index)
    {
		m_bStart = true;
        m_fialIndex = index;
		m_StartTime = Time.time;
    }
	
		
	/// <summary>
	/// Returns the clockwise angle in (0, 360] from the current slot to the winning one, at 40
	/// degrees per slot. For final 2 and current 5: -120, _count 0, result 240. Equal slots give
	/// 360, a full turn.
	/// </summary>
	public int GetAngle(int curIndex)
	{
		int angle = (m_fialIndex- curIndex)*40;
		if(angle <= 0)
		{
			int _count = angle /-360;
			angle += (_count+1)*360;
		}
		return angle;
	}
	
	public int GetCurIndex()
	{
		Vector3 euler = m_lightRotate.localEulerAngles;
		// For z in [0, 360) this gives slot 1 to 9; z = 95 gives 95/40 = 2, so slot 3.
		int index = (int)(euler.z /40) +1;
		return index;
	}
	static bool m_bslowStart = false;
    /// <summary>
    /// Called when the draw fails. It shows the failure tip and clears every spin flag and the
    /// start time so the buttons work again.
    /// </summary>
    public static void SetTip()
    {
        _tipUI.SetTitle(LocalLang.CommConst.STR_PROMPT);
		_tipUI.SetTipText(LocalLang.LotteryConst.LOTTERY_FAIL_COIN);
		_tipUI.SetShow(true);
		
		m_bStart = false;
		m_bIsPlaying = false;
		m_bslowStart = false;
		m_StartTime = 0;
    }
	public void SetMoney(Hashtable money) {
		// A negative value in the reply leaves that balance unchanged.
		int gold = CommonUtils.GetVal<int>(money, "gm");
		if (gold >= 0) { DataFactory.MyUserData.gameMoney = gold; }

		int diamond = CommonUtils.GetVal<int>(money, "rmb");
		if (diamond >= 0) { DataFactory.MyUserData.rmbMoney = diamond; }
	}
	void Awake()
	{
		_i = this;
		_tipUI = m_tipUI;
		// Reparenting under Global keeps the panel in the global hierarchy.
		this.transform.parent = Global.i.transform;
	}
	
	void Start () 
	{
		Store.i.UnLoadLevelObject("LotteryUI");
		NGUITools.SetActive(m_tipUI.gameObject,false);
		InitData();
	}
	
	void InitData()
	{
		xml = Store.i.GetRes<string>("xml/lottery");
	}
	
	void Update () 
	{
	    if( m_bStart)
        {   if (Time.time - m_StartTime >= TIMECOUNT && m_StartTime != 0) 
		    {  
				m_bStart = false;
				m_StartTime = 0f;
				m_nCurSpeed=ROTATE_SPEED_NORMAL;
				m_bslowStart = true;
				m_fslowTime = Time.time;
				m_nslowspeed = GetAngle(GetCurIndex())*1f;
		   }
       	    else
		   {	
		       // The speed drops by 7 each frame from 2700 down to a floor of 720.
		       if (m_nCurSpeed <= 720) 
			   {
				m_nCurSpeed = 720;
	           }
	           else 
	           {
				m_nCurSpeed -= 7;
		       }
			   m_lightRotate.RotateAround(m_bg.position,new Vector3(0,0,1) , m_nCurSpeed * Time.deltaTime);
            }
       }
		
	   if(m_bslowStart)
	   {
			// After one second the slow phase ends and the light is snapped into the winning slot.
			if (Time.time - m_fslowTime >= 1f && m_fslowTime != 0) 
			{
					m_bslowStart = false;
					m_nslowspeed = 0f;
					m_fslowTime = 0f;
			    	SelectItem(m_fialIndex);
				
			}
			else
				m_lightRotate.RotateAround(m_bg.position,new Vector3(0,0,1) , m_nslowspeed * Time.deltaTime);
	   }
	}
	
	void SlowRotate()
	{
	}
	
	void SelectItem(int index)
	{
		if(index <= 0 || index > 9)
		{
			Debug.LogError("index is wrong" + index);
			return;
		}
		Vector3 euler = m_lightRotate.localEulerAngles;
		// Slot n covers z from 40n-50 to 40n-10. If the light stopped outside that range, it is
		// set to 40n-15. For n = 3 the range is 70 to 110 and the fallback is 105.
		if(euler.z < (-10+(index-1)*40) || euler.z > (-10+40*index))
		{
			euler.z = 40*index -15;
		}
		m_lightRotate.localEulerAngles = euler;
		Invoke("showTip",1f);
		
	}
	
	void showTip()
	{
		SoundManager.Instance.PlaySound("get_exp");
		Vector3 euler = m_lightRotate.localEulerAngles;
		// The same snap as SelectItem, applied again in case the angle moved during the one-second
		// delay.
		if(euler.z < (-10+(m_fialIndex-1)*40) || euler.z > (-10+40*m_fialIndex))
		{
			euler.z = 40*m_fialIndex -15;
		}
		m_lightRotate.localEulerAngles = euler;
		m_tipUI.SetLotteryInfo(string.Format(LocalLang.LotteryConst.LOTTERY_GET_TIP,m_lotteryItem[m_fialIndex-1].m_strName),m_lotteryItem[m_fialIndex-1].m_itemPic.mainTexture);
		m_tipUI.SetShow(true);
		m_bIsPlaying = false;
	}

	void OnClickCoinBtn()
	{
		if(m_bIsPlaying) return;
        if( m_bStart || m_bslowStart ) return;

		// Coin draws need at least 500 game money. lotteryCnt allows three such draws; it is
		// counted here, before the request is sent.
		if (DataFactory.MyUserData.gameMoney < 500)
        {
			m_tipUI.SetTitle(LocalLang.CommConst.STR_PROMPT);
			m_tipUI.SetTipText(LocalLang.LotteryConst.L_COIN_NOT_ENOUGH);
			m_tipUI.SetShow(true);
            return;
        }
		if(DataFactory.MyUserData.lotteryCnt < 3)
		{
			DataFactory.MyUserData.lotteryCnt ++; 
		}
		else
		{
			m_tipUI.SetTitle(LocalLang.CommConst.STR_PROMPT);
			m_tipUI.SetTipText(LocalLang.LotteryConst.LOTTERY_FAIL_COIN);
			m_tipUI.SetShow(true);
			m_bStart = false;
			return;
		}
		
		m_bStart = true;
		m_bIsPlaying = true;
		SoundManager.Instance.PlaySound("click_btn");
		SendLotteryRQ("1");
	}
	static bool m_bIsPlaying = false;
	void OnClickBoneBtn()
	{
		if(m_bIsPlaying) return;
        if( m_bStart || m_bslowStart)  return;

		if(DataFactory.MyUserData.allRMB < 5)
		{
			m_tipUI.SetTitle(LocalLang.CommConst.STR_PROMPT);
			m_tipUI.SetTipText(LocalLang.TreeConst.BONE_NOT_ENOUGH);
			m_tipUI.SetShow(true);
            return;
		}
        
        // m_bStart starts the spin immediately; it keeps going until the reply calls SetFinalIndex
        // or SetTip.
        m_bStart = true; 
		m_bIsPlaying = true;
		SoundManager.Instance.PlaySound("click_btn");
		SendLotteryRQ("2");
	}
	
	void OnClickCloseBtn()
	{
		// Destroying the object cancels the pending showTip. The static flag would then stay true
		// and block draws in the next panel, so it is cleared here.
		if (IsInvoking("showTip")) { m_bIsPlaying = false; }
		NGUITools.SetActive(this.gameObject,false);
		Destroy(this.gameObject);
	}
	
	void SendLotteryRQ(string strType)
	{
    // strType is "1" for a coin draw and "2" for a bone draw.
    GameUtils.SendMsg ("loty", "1", new object[]{"lt", strType});
	}
}

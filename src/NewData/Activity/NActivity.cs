/*
 * Runs the lottery wheel screen. On Start it asks NActivityMgr for the prize list, which arrives
 * through InitActivity. The prizes are scattered randomly over the itemArray slots, and a holiday
 * or normal text layout is chosen by server time. Pressing start checks and deducts the 60 bone
 * cost, spins the cursor at full speed and sends the draw request. When the result arrives,
 * SetFinalIndex picks the slot angle and DoFall sets a deceleration that Update applies until the
 * cursor stops on that angle and DoRotEnd announces the prize.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class NActivity : MonoBehaviour
{
	private static NActivity _i;
	public static NActivity i
	{
		get
		{
			return _i;
		}
	}
	public GameObject m_btn_close, m_btn_start;
	public GameObject textTf;
	public TextMesh text_btn_start;
	public TextMesh text_top_tips;
	public TextMesh text_bottom_tips1;
	public TextMesh text_bottom_tips2;
	public TextMesh text_bottom_tips3;

	public Transform cursorTf;
	public NActivityItem[] itemArray;
	
	public GameObject m_btn_coin;
	public TextMesh text_btn_coin;
	
	public LotteryTipUI m_tipUI;
	
	public Texture m_coinTexture;
	public Texture m_boneTexture;

	public GameObject norTextTf = null;
	public TextMesh nor_text_top_tips = null;
	public TextMesh nor_text_bottom_tips1 = null;
	public TextMesh nor_text_bottom_tips2 = null;
	
	public GameObject christmasTextTf = null;
	public TextMesh christ_text_top_tips = null;
	public TextMesh christ_text_bottom_tips1 = null;
	public TextMesh christ_text_bottom_tips2 = null;
	public TextMesh christ_text_bottom_tips3 = null;

	/// <summary>
	/// Spin state shared by RoundCursor, DoFall and Update: rotSpeed is in degrees per second,
	/// fallFactor in degrees per second squared, and finalAngle is where the cursor is snapped when
	/// it stops.
	/// </summary>
	private bool isStartRotate = false;
	private float fallFactor = 0;
	private float rotSpeed = 0;
	private bool isFall = false;
	private float diffAngleZ = 0;
	private bool canCheck = false;
	private float t_realT = 0;
	private float finalAngle = 0;
	
	public TextMesh boneNum;
	public TextMesh bindBoneNum;
	
	/// <summary>
	/// Cursor z angle for each slot index 0–8, stepping down 40 degrees from 350.
	/// </summary>
	private float[] itemBorderAngle = new float[]{350,310,270,230,190,150,110,70,30};
	private int maxRotSpeed = 2300;
	private float slowFallFactor = 10;
	private int slowDwonAngle = 65;
	
	private float offset = 0.5f;
	
	public static void OpenUI()
	{
		Native.i.LoadLv("NActivity");
	}
	
	public void CloseUI()
	{
		_i = null;
		Tool.Destroy(base.gameObject);
	}
	
	private void Awake()
	{
		_i = this;
		if (Global.i != null)
		{
			transform.parent = Global.i.transform;
		}
	}
	
	private void Start()
	{
		NActivityMgr.i.InitActivity();
		UpdateMoney();
		m_btn_start.GetComponent<BoxCollider>().enabled = true;
		m_btn_coin.GetComponent<BoxCollider>().enabled = true;
		
	}
	
	private void Update()
	{
		if (isStartRotate)
		{
			float lastSpeed = rotSpeed;
			float avgSpeed = rotSpeed;
			// While braking, speed drops by fallFactor·deltaTime and the cursor turns by the mean
			// of the old and new speeds, keeping the distance covered close to what DoFall
			// planned. Once that mean reaches zero, z is set exactly to finalAngle to absorb
			// frame-step error. Rotating about Vector3.back makes z decrease.
			if (isFall)
			{
				lastSpeed = rotSpeed;
				rotSpeed -= Time.deltaTime * fallFactor;
				avgSpeed = (lastSpeed + rotSpeed) / 2;
			}
			if (avgSpeed <= 0)
			{
				isStartRotate = false;
				Vector3 euler = cursorTf.localEulerAngles;
				euler.z = finalAngle;
				cursorTf.localEulerAngles = euler;
				DoRotEnd();
				return;
			}
			cursorTf.Rotate(Vector3.back, Time.deltaTime * avgSpeed);
		}
	}
	
	public void UpdateMoney()
	{
		boneNum.text = DataFactory.MyUserData.rmbMoney.ToString();
		bindBoneNum.text = DataFactory.MyUserData.bindRMB.ToString();
	}
	private void InitNormalUI()
	{
    	textTf.SetActive(false);
        norTextTf.SetActive(true);
        christmasTextTf.SetActive(false);
        m_btn_coin.SetActive(false);
		  	
		text_btn_start.text = "X60";
		text_btn_coin.text = "X500";
		
		nor_text_top_tips.text = LocalLang.NORMAL_ACTIVITY_TIPS;
		nor_text_bottom_tips1.text = LocalLang.NORMAL_ACTIVITY_BOTTOM_TIPS1;
		nor_text_bottom_tips2.text = LocalLang.NEW_ACTIVITY_BOTTOM_TIPS2;
	}

	private void InitChristmasUI()
	{
    	textTf.SetActive(false);
        norTextTf.SetActive(false);
        christmasTextTf.SetActive(true);
        m_btn_coin.SetActive(false);
		  	
		text_btn_start.text = "X60";
		
		christ_text_top_tips.text = LocalLang.CHRIST_ACTIVITY_TIPS;
		christ_text_bottom_tips1.text = LocalLang.CHRIST_ACTIVITY_BOTTOM_TIPS1;
		christ_text_bottom_tips2.text = LocalLang.CHRIST_ACTIVITY_BOTTOM_TIPS2;
		
		DateTime startDateTime = CommonUtils.DateParse(BaseData.actStartTime);
		DateTime endDateTime = CommonUtils.DateParse(BaseData.actEndTime);
		
		christ_text_bottom_tips3.text = string.Format(LocalLang.NEW_ACTIVITY_BOTTOM_TIPS3, startDateTime.Year.ToString() + "." + startDateTime.Month.ToString() + "." + startDateTime.Day.ToString() + "-" + endDateTime.Year.ToString() + "." + endDateTime.Month.ToString() + "." + endDateTime.Day.ToString());
	}
	
	public void	OnBtnClick(GameObject obj)
	{
		if(obj == this.m_btn_close)
		{
			Tool.Destroy(base.gameObject);
		}
		else if(obj == this.m_btn_start)
		{
			this.DoBoneStart();
		}
	}
	
	private void DoBoneStart()
	{
		// Only a confirmed dialog reaches DoRealStart.
		if (DataFactory.MyUserData.allRMB < 60)
		{
			TipDlg.i.AlertMsg(LocalLang.TreeConst.BONE_NOT_ENOUGH);
			return;
		}
		SoundManager.Instance.PlaySound("click_btn",false);
		TipDlg.i.AlertMsgTypeNullParam(1, "10342", new BtnClickCall (DoRealStart), null, new string[]{"60"});
		
	}

	
	private void DoRealStart(object param)
	{
		// The spin starts before the server answers, and the start button stays disabled until
		// DoRotEnd.
		RoundCursor(0);
		m_btn_start.GetComponent<BoxCollider>().enabled = false;
		if (DataFactory.MyUserData.bindRMB >= 60)
		{
			DataFactory.MyUserData.bindRMB -= 60;
			this.UpdateMoney();
		}
		else
		{
			// Bound bones are spent first and the rest comes from rmbMoney: with bindRMB 25,
			// bindRMB becomes 0 and rmbMoney drops by 35.
			int chargeRMB = 60 - DataFactory.MyUserData.bindRMB;
			DataFactory.MyUserData.bindRMB = 0;
			DataFactory.MyUserData.rmbMoney = DataFactory.MyUserData.rmbMoney - chargeRMB;
			this.UpdateMoney();
		}
		NActivityMgr.i.SendLotteryGetMsg();
	}
	
	/// <summary>
	/// 转动指针
	/// </summary>
	/// <param name='angle'>
	/// Angle.
	/// </param>
	private void RoundCursor(float angle)
	{
		if (cursorTf == null)
			return;
		// Speed is reset to maxRotSpeed with braking off, so the cursor turns at constant speed
		// until DoFall is called.
		DoRoundReady(angle);
		isStartRotate = true;
	}
	
	private void DoRoundReady(float angle)
	{
		rotSpeed = maxRotSpeed;
		canCheck = false;
		isFall = false;
	}
	
	/// <summary>
	/// 获取指针到一个转速后，需要转过的度数，然后以相同度数的角度转动就能指到正确的位置
	/// </summary>
	/// <param name='angle'>
	/// Angle.
	/// </param>
	private void DoFall(float angle)
	{
		// Braking from speed v to zero over distance d at a constant rate needs a = v²/2d.
		canCheck = true;
		diffAngleZ = GetAngleUnder360(angle);
		float tempz1 = cursorTf.localEulerAngles.z;//获取当前起点距0度线的度数
		// Lifts the current angle above the target by whole turns so the remaining travel toward
		// decreasing z is positive. For example, z 100 and target 350 give 460, leaving 110
		// degrees.
		while(tempz1 < diffAngleZ)
		{
			tempz1 += 360;
		}
		float tempdiff = tempz1 - diffAngleZ;

		// 9000 is a whole multiple of 360, so the extra travel adds full turns without moving the
		// stop point; 110 becomes 9110.
		tempdiff += 9000;
		// With v 2300 and d 9110, fallFactor is 2300²/18220 ≈ 290.3 and t_realT, the braking time
		// 2d/v, is about 7.9 s.
		fallFactor = (maxRotSpeed * maxRotSpeed) / (2 * tempdiff);
		t_realT = (2 * tempdiff) / maxRotSpeed;
		isFall = true;
	}
	/// <summary>
	/// Dos the rot end.
	/// </summary>
	private void DoRotEnd()
	{
		// Re-enables the start button, names the prize when ItemMgr knows it, plays the bigger
		// sound for one specific item id and reports one OPEN_LUCK_HOUR task step.
		m_btn_start.GetComponent<BoxCollider>().enabled = true;
		StdItem stdItem = ItemMgr.i[NActivityMgr.i.GetFinalItemId()];
		if(stdItem!=null)
		{
			NoticeUi.iNote(string.Format(LocalLang.CHILDREN_ACTIVITY.CHILDREN_SUCC_GET, 1, stdItem.name));
		}
		if(NActivityMgr.i.GetFinalItemId() == "6030a001")
		{
			SoundManager.Instance.PlaySound("turntable_big_award",false);
		}
		else
		{
			SoundManager.Instance.PlaySound("turntable_award",false);
		}
		TaskManager.TaskExecute(TaskType.OPEN_LUCK_HOUR, 1);
	}
	
	/// <summary>
	/// Get角度正值的小于360的值，>0小于360
	/// </summary>
	/// <returns>
	/// The angle under3 60.
	/// </returns>
	/// <param name='angle'>
	/// Angle.
	/// </param>
	private float GetAngleUnder360(float angle)
	{
		if (angle == 0)
			return 0;
		// Negatives are raised by whole turns and then the remainder is taken: -30 gives 330 and
		// 725 gives 5.
		while(angle < 0)
		{
			angle += 360;
		}
		float tempangle = angle % 360;
		return tempangle;
	}
	
	/// <summary>
	/// 获取一块区域左右分割点之间的角度表示
	/// </summary>
	/// <returns>
	/// The target angle z.
	/// </returns>
	/// <param name='idx'>
	/// Index.
	/// </param>
	private float GetTargetAngleZ(int idx)
	{
		float angle = 0;
		// An index outside 0–8 yields 0; index 2 gives 270.
		if (0 <= idx && idx <= 8)
		{
			angle = itemBorderAngle[idx];
		}
		return angle;
	}
	
	public void InitActivity(string[] items)
	{
		if (items.Length <= 0)
			return;
		List<int> indexList = new List<int>();
		for (int idx = 0; idx < itemArray.Length; idx++)
		{
			indexList.Add(idx);
		}
		// Each item takes a slot drawn without replacement from the pool of slot indices, so no
		// two items share one. Unpicked slots are not cleared, and more items than slots would
		// exhaust the pool.
		for (int i = 0; i < items.Length; i++)
		{
			int id = UnityEngine.Random.Range(0, indexList.Count);
			int idx = indexList[id];
			indexList.RemoveAt(id);
			itemArray[idx].ClearItem();
			itemArray[idx].SetItem(idx + 1, items[i]);
		}
		Debug.Log("actStartTime" + CommonUtils.DateParse(BaseData.actStartTime));
		Debug.Log("actEndTime" + CommonUtils.DateParse(BaseData.actEndTime));
		
		// The holiday layout is used only when server time lies strictly between the activity
		// start and end.
		if(BaseData.nowServerDateTime < CommonUtils.DateParse(BaseData.actEndTime) && BaseData.nowServerDateTime > CommonUtils.DateParse(BaseData.actStartTime))
		{
			this.InitChristmasUI();
		}
		else
		{
			this.InitNormalUI();
		}
	}
	
	public void InitNormalActivity()
	{
		this.InitNormalUI();
	}
	
	public void SetFinalIndex(string itemId)
	{
		List<int> indexList = new List<int>();
		// For most ids the first matching slot wins; for one specific id every match is collected
		// and one is picked at random. An id on no slot leaves the list empty and the indexer
		// throws.
		for (int i = 0; i < itemArray.Length; i++)
		{
			if (itemArray[i].GetItemId().Equals(itemId))
			{
				indexList.Add(i);
				if(itemId != "20a10003")
				{
					break;
				}
			}
		}
		
		int id = indexList[CommonUtils.GetRandomInt(0, indexList.Count)];
		finalAngle = GetTargetAngleZ(id);
		DoFall(finalAngle);//这是这边的对应0时刻
	}
	
	
	private void showTip(int idx)
	{
	}
}

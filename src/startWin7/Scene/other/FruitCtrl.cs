/*
 * Shows or hides a tree's ordinary fruit and gold fruit, and shows a countdown for each once
 * picking has started. Fruit state is read from TreeMgr: the own tree's data in the player's own
 * room, the friend's tree data otherwise. Update refreshes every 0.2 seconds and counts down a
 * 300-second window from the pick start time. When the window runs out, Update clears that fruit's
 * flags and pick list and hides it. A press swaps a fruit's sprite to its pressed look; the
 * release restores it and either opens the DlgUI prompt or sends a pick request. Owner levels
 * below 21 block all of this.
 */
using System;
using UnityEngine;

public class FruitCtrl : MouseGo {
	public Transform m_fruit;
	public Transform m_goldFruit;
	public TextMesh m_fruitLabel;
	public TextMesh m_goldLabel;
	
	/// <summary>
	/// Seconds gathered from Time.deltaTime since the last refresh in Update; set back to 0 once it
	/// reaches 0.2.
	/// </summary>
	float lastUpdTm = 0f;		// 上次更新时间
	
	// Use this for initialization
	void Start () {
		// Both labels take the shared font and material from Global, so they match other text that
		// uses them.
		m_fruitLabel.font = Global.i.font;
		m_fruitLabel.renderer.material = Global.i.fontOrgMat;
		
		m_goldLabel.font = Global.i.font;
		m_goldLabel.renderer.material = Global.i.fontOrgMat;
	}
		
	public void ShowPanel(bool bshow)
	{
		// Shows or hides the whole fruit panel, fruits and labels together.
		NGUITools.SetActive(gameObject, bshow);
	}	
	
	// 刷新果子剩余时间
	public void UpdateFruitData()
	{
		// Both labels start empty here; only Update writes countdown text into them.
		m_fruitLabel.text = string.Empty;
		m_goldLabel.text = string.Empty;
				
		TreeData.FruitData.FruitInfo fruitinfo = null;
		TreeData.FruitData.FruitInfo goldinfo = null;		

		// 7级果农逻辑特殊处理
		int nFarmerLev = GetTreeOwnerLevel();
		// Below level 21 both fruits are hidden and nothing else is checked; the click handlers
		// and Update use the same threshold.
		if (nFarmerLev < 21)
		{
			NGUITools.SetActive(m_goldFruit.gameObject, false);
			NGUITools.SetActive(m_fruit.gameObject, false);	
			return;
		}
			
		// The FruitInfo objects come from TreeMgr, so the flag changes below also change the data
		// that Update and the click handlers read.
		if (Global.i.IsMyRoom)
		{
			fruitinfo = TreeMgr.i.m_myTreeData.m_fruitData.m_myFruitInfo;
			goldinfo = TreeMgr.i.m_myTreeData.m_fruitData.m_myGoldFruitInfo;
		}
		else
		{
			fruitinfo = TreeMgr.i.m_friendTreeData.m_fruitData.m_myFruitInfo;
			goldinfo = TreeMgr.i.m_friendTreeData.m_fruitData.m_myGoldFruitInfo;
		}	
		
		if (fruitinfo.m_bHavaFruit)
		{
			NGUITools.SetActive(m_fruit.gameObject, true);			
			if (fruitinfo.m_bStartPick)
			{
				// A pick that started more than 300 seconds ago has expired, so the fruit is
				// hidden and both flags are cleared. Unlike Update, this path leaves m_pickList as
				// it is.
				TimeSpan deltaTimeSpan = DateTime.Now.Subtract(fruitinfo.m_fStartPickTime);
				if (deltaTimeSpan.TotalSeconds > 300)
				{
					NGUITools.SetActive(m_fruit.gameObject, false);
					fruitinfo.m_bHavaFruit = false;
					fruitinfo.m_bStartPick = false;
				}
			}			
		}
		else
		{
			NGUITools.SetActive(m_fruit.gameObject, false);
		}
		// The gold fruit follows the same rules as the ordinary fruit.
		if (goldinfo.m_bHavaFruit)
		{
			NGUITools.SetActive(m_goldFruit.gameObject, true);
			if (goldinfo.m_bStartPick)
			{
				TimeSpan deltaTimeSpan = DateTime.Now.Subtract(goldinfo.m_fStartPickTime);
				if (deltaTimeSpan.TotalSeconds > 300)
				{
					NGUITools.SetActive(m_goldFruit.gameObject, false);
					goldinfo.m_bHavaFruit = false;
					goldinfo.m_bStartPick = false;
				}
			}
		}
		else
		{
			NGUITools.SetActive(m_goldFruit.gameObject, false);
		}
	}
	
	/// <summary>
	/// A press only swaps in the pressed sprite; the action runs on release.
	/// </summary>
	public override void MouseDown(Transform tf, Vector3 posi) {
        if (tf == m_fruit)
        {
            SetBgAtlas(m_fruit, "fruitDown");
        }
        if (tf == m_goldFruit)
        {
            SetBgAtlas(m_goldFruit, "goldfruitDown");
        }
    }

	/// <summary>
	/// The two checks are separate ifs; each restores its normal sprite before calling its click
	/// handler.
	/// </summary>
	public override void MouseUp(Transform tf, Vector3 posi) {
        if (tf == m_fruit)
        {
            SetBgAtlas(m_fruit, "fruit");
            OnClickFruit();
        }
        if (tf == m_goldFruit)
        {
            SetBgAtlas(m_goldFruit, "goldfruit");
            OnClickGoldFruit();
        }

			
	}
	
	/// <summary>
	/// 点击果子 响应
	/// </summary>
	void OnClickFruit()
	{
		// Clicks do nothing outside the Yard location.
		if (Global.i.loc!=Locale.Yard) {
			return;
		}
		// 7级果农逻辑特殊处理
		int nFarmerLev = GetTreeOwnerLevel();
		if (nFarmerLev < 21)
		{
			return;
		}		
					
		SoundManager.Instance.PlaySound("click_btn");
		// If picking has not started, a DlgUI prompt opens for fruit type 1, with its text filled
		// from the values 2 and 5. If picking has started, a pick request for type 1 goes straight
		// to TreeMgr.
		if (Global.i.IsMyRoom)
		{
			if (!TreeMgr.i.m_myTreeData.m_fruitData.m_myFruitInfo.m_bStartPick)
			{
				DlgUI.i.SetFruitType(1);
				int nreapcnt = 5;
				DlgUI.i.SetText(string.Format(LocalLang.TreeConst.START_PICK_FRUIT_TEXT, 2, nreapcnt));
				DlgUI.i.ShowPanel(true);	
			}
			else
			{
				TreeMgr.i.SendPickFruitRQ(1);
			}
		}			
		else
		{
			if (!TreeMgr.i.m_friendTreeData.m_fruitData.m_myFruitInfo.m_bStartPick)
			{
				DlgUI.i.SetFruitType(1);
				int nleft= 5;
				DlgUI.i.SetText(string.Format(LocalLang.TreeConst.START_PICK_FRUIT_TEXT, 2, nleft));
				DlgUI.i.ShowPanel(true);
			}
			else
			{				
				TreeMgr.i.SendPickFruitRQ(1);
			}
		}
	}
	
	/// <summary>
	/// 点击金果 响应
	/// </summary>
	void OnClickGoldFruit()
	{
		if (Global.i.loc!=Locale.Yard) {
			return;
		}
		// 7级果农逻辑特殊处理
		int nFarmerLev = GetTreeOwnerLevel();
		if (nFarmerLev < 21)
		{
			return;
		}		
		SoundManager.Instance.PlaySound("click_btn");
			
		// The same flow as OnClickFruit, but it uses fruit type 2 and the gold prompt text.
		TreeData.FruitData.FruitInfo info = null;
		
		if (Global.i.IsMyRoom)
		{
			info = TreeMgr.i.m_myTreeData.m_fruitData.m_myGoldFruitInfo;
		}
		else
		{
			info = TreeMgr.i.m_friendTreeData.m_fruitData.m_myGoldFruitInfo;
		}	
		
		if (!info.m_bStartPick)
		{
			DlgUI.i.SetFruitType(2);
			int nreapcnt = 5;
			DlgUI.i.SetText(string.Format(LocalLang.TreeConst.START_PICK_GOLD_FRUIT_TEXT, 2, nreapcnt));
			DlgUI.i.ShowPanel(true);
		}
		else
		{
			TreeMgr.i.SendPickFruitRQ(2);
		}
	}
	
	/// <summary>
	/// 设置背景帖图
	/// </summary>
	/// <param name="tf"></param>
	/// <param name="atlasName"></param>
	void SetBgAtlas(Transform tf, string atlasName)
	{
		// Expects a child named "Background" that holds a UISlicedSprite; only its sprite name is
		// changed.
		UISlicedSprite bgSprite = tf.FindChild("Background").GetComponent<UISlicedSprite>();
		bgSprite.spriteName = atlasName;
	}

	// Update is called once per frame
	void Update () {
		// 0.2秒刷新一次
		lastUpdTm += Time.deltaTime;
		// Throttles the refresh: at 60 fps, about 12 frames pass before the body runs.
		if (lastUpdTm < 0.2f)
		{
			return;		
		}
		lastUpdTm = 0f;
		
		TreeData.FruitData.FruitInfo fruitinfo = null;
		TreeData.FruitData.FruitInfo goldinfo = null;		
				
		// 7级果农逻辑特殊处理
		int nFarmerLev = GetTreeOwnerLevel();
		// lastUpdTm has already been reset, so a low level still waits a full 0.2 seconds before
		// the next check.
		if (nFarmerLev < 21)
		{
			return;			
		}
				
		if (Global.i.IsMyRoom)
		{
			fruitinfo = TreeMgr.i.m_myTreeData.m_fruitData.m_myFruitInfo;
			goldinfo = TreeMgr.i.m_myTreeData.m_fruitData.m_myGoldFruitInfo;
		}
		else
		{
			fruitinfo = TreeMgr.i.m_friendTreeData.m_fruitData.m_myFruitInfo;
			goldinfo = TreeMgr.i.m_friendTreeData.m_fruitData.m_myGoldFruitInfo;
		}
		
		if (fruitinfo.m_bHavaFruit)
		{
			if (fruitinfo.m_bStartPick)
			{		
				// End time is the pick start plus 300 seconds; the remaining time is that end
				// minus now.
				DateTime endTime = fruitinfo.m_fStartPickTime;			
				endTime = endTime.AddSeconds(300);
				TimeSpan deltaTimeSpan = endTime - DateTime.Now;
				
				if (deltaTimeSpan.TotalSeconds > 0)
				{
					
					string strTime = string.Empty;
					// Builds a zero-padded HH:MM:SS string. For example, 245 seconds left gives
					// "00:04:05".
					if (deltaTimeSpan.Hours < 10)
					{
						strTime += "0";
					}
					strTime += deltaTimeSpan.Hours.ToString() + ":";
					if (deltaTimeSpan.Minutes < 10)
					{
						strTime += "0";
					}
					
					strTime += deltaTimeSpan.Minutes.ToString() + ":";
					if (deltaTimeSpan.Seconds < 10)
					{
						strTime += "0";
					}
					// Picks left is 2 minus the recorded picks; one entry in m_pickList gives 1.
					int nleft = 2 - fruitinfo.m_pickList.Count;
					
					strTime += deltaTimeSpan.Seconds.ToString();
					m_fruitLabel.text = string.Format(LocalLang.TreeConst.FRUIT_LEFT_TIME, strTime, nleft);
				}
				else
				{
					// On expiry the label, both flags and the pick list are all cleared, so the
					// next refresh sees no fruit.
					m_fruitLabel.text = string.Empty;
					fruitinfo.m_bHavaFruit = false;
					fruitinfo.m_bStartPick = false;
					fruitinfo.m_pickList.Clear();
					NGUITools.SetActive(m_fruit.gameObject, false);
				}
			}
		}
		else
		{
			// With no fruit the label is blanked and the fruit is hidden on every refresh.
			m_fruitLabel.text = string.Empty;
			NGUITools.SetActive(m_fruit.gameObject, false);
		}
		
		if (goldinfo.m_bHavaFruit)
		{
			if (goldinfo.m_bStartPick)
			{		
				DateTime endTime = goldinfo.m_fStartPickTime;			
				endTime = endTime.AddSeconds(300);
				TimeSpan deltaTimeSpan = endTime - DateTime.Now;
				
				if (deltaTimeSpan.TotalSeconds > 0)
				{
					
					string strTime = string.Empty;
					if (deltaTimeSpan.Hours < 10)
					{
						strTime += "0";
					}
					strTime += deltaTimeSpan.Hours.ToString() + ":";
					if (deltaTimeSpan.Minutes < 10)
					{
						strTime += "0";
					}
					
					strTime += deltaTimeSpan.Minutes.ToString() + ":";
					if (deltaTimeSpan.Seconds < 10)
					{
						strTime += "0";
					}
					int nleft = 2 - goldinfo.m_pickList.Count;
					
					strTime += deltaTimeSpan.Seconds.ToString();
					m_goldLabel.text = string.Format(LocalLang.TreeConst.GOLD_FRUIT_LEFT_TIME, strTime, nleft);
				}
				else
				{
					// The gold fruit's window has run out; it is reset the same way as the
					// ordinary fruit.
					Debug.Log("金果时间到，消失了!");
					m_goldLabel.text = string.Empty;
					goldinfo.m_bHavaFruit = false;
					goldinfo.m_bStartPick = false;
					goldinfo.m_pickList.Clear();
					NGUITools.SetActive(m_goldFruit.gameObject, false);
				}
			}
		}
		else
		{
			NGUITools.SetActive(m_goldFruit.gameObject, false);
			m_goldLabel.text = string.Empty;
		}
	}
	
	/// <summary>
	/// 获取果树主人等级
	/// </summary>
	public int GetTreeOwnerLevel()
	{
		// Stays 0 when the room owner's user data is null, which fails every level check of 21 or
		// more.
		int level = 0;
		if (Global.i.IsMyRoom)
		{
			if (DataFactory.MyUserData != null)
			{
				level = DataFactory.MyUserData.level;
			}
		}
		else
		{
			if (DataFactory.OUserData != null)
			{
				level = DataFactory.OUserData.level;
			}
		}
		
		return level;
	}
}

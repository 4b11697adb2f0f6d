/*
 * Runs the yard tree, which players water, shake and pick fruit from, for both their own tree and
 * a visited friend's tree. Each request method checks the local tree data and the player's dogs,
 * updates local counters, shows a tip or a confirmation dialog, and sends a "tree" message. The
 * Deal*RS handlers then apply the server's reply to user data, drop reward visuals and queue a
 * delayed result tip. Global.i.IsMyRoom decides in every method whether m_myTreeData or
 * m_friendTreeData is used. A static reward table, filled from an XML resource in StartFunc,
 * drives the random rewards a friend's tree shows when it is shaken.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Xml;

/// <summary>
/// Scene behaviour for one tree object. It registers itself as the static instance and receives
/// start and touch callbacks through BaseBehaviour overrides.
/// </summary>
public class TreeMgr : BaseBehaviour
{
	public Texture		m_smallTree;
	public Texture		m_middleTree;
	public Texture		m_bigTree;
	
	public TreeInfoUI	m_treeInfoUI;
	public TreeCtrlUI	m_treeCtrlUI;
	public FruitCtrl	m_fruitCtrl;

	/// <summary>
	/// Assigned in StartFunc; the response handlers call back through it.
	/// </summary>
	public static TreeMgr i;
	/// <summary>
	/// Set in StartFunc and again in SetOwnerTreeData. The own-room branches read it, and the
	/// friend branches also read its m_shakeFriend map.
	/// </summary>
	public TreeData		m_myTreeData;
	/// <summary>
	/// Filled only by SetOwnerTreeData when visiting, so friend-room paths depend on that call
	/// having run first.
	/// </summary>
	public TreeData		m_friendTreeData;
	public GameObject 	m_shakingGet;
	public LotteryTipUI m_tipUI;
	public DlgUI 		m_startPickTip;
	/// <summary>
	/// Visibility state that FingerTouchBegin flips and showPanels stores.
	/// </summary>
	private bool		m_bshowPanels;
	
	/// <summary>
	/// Static, so every instance shares the reward rows parsed by the xml setter. Keys are row ids,
	/// and a repeated id overwrites the earlier row.
	/// </summary>
	private static Dictionary<int, RwdXMLData> rwdXMLDict = new Dictionary<int, RwdXMLData>();
	
	///摇树的类型
	private int m_nShakeType;
	///摇树的阶段
	private int m_nShakeStage;
	///碰撞盒初始大小和中心
	private bool m_bColliderInit;
	/// <summary>
	/// The collider's authored size and center are kept so that each UpdateTreeStege call scales
	/// from them. Without this, the stage multipliers would compound on every refresh.
	/// </summary>
	private Vector3 m_baseColliderSize;
	private Vector3 m_baseColliderCenter;
	
	/// <summary>
	/// Picks the tree data of whoever owns the current room, along with that owner's level. The
	/// tree object is shown only when the owner is level 21 or higher; otherwise it is deactivated
	/// and the fruit component destroyed. Either way, the panels and visuals are rebuilt through
	/// InitTree.
	/// </summary>
	public void SetOwnerTreeData()
	{
		int level = 0;
		if (Global.i.IsMyRoom) {
			m_myTreeData = DataFactory.MyUserData.prop.m_treeData;
			level = DataFactory.MyUserData.level;
		} else {
			m_friendTreeData = DataFactory.OUserData.prop.m_treeData;
			level = DataFactory.OUserData.level;
		}
		if (level < 21) {
			NGUITools.SetActive(gameObject, false);
			Destroy(m_fruitCtrl);
		} else {
			NGUITools.SetActive(gameObject, true);
		}
		InitTree();
	}
	
	/// <summary>
	/// Refreshes both panels and leaves them hidden, reloads fruit data, then applies the stage
	/// visuals. The data fields must already be set, because UpdateTreeStege reads them.
	/// </summary>
	public void InitTree()
	{
		m_treeInfoUI.UpdateTreeInfo();
		m_treeInfoUI.ShowPanel(false);
		m_treeCtrlUI.UpdateTreeCtrlPanel();
		m_treeCtrlUI.ShowPanel(false);
		m_fruitCtrl.UpdateFruitData();
		
		UpdateTreeStege();
	}
	
	/// <summary>
	/// Waters the current tree with one of the player's dogs. The own tree takes at most 4 of the
	/// player's own waterings. A friend's tree stops at 14 total waterings, and the player may
	/// water a given friend once.
	/// </summary>
	public void SendWaterRQ()
	{
		GameData wGameData = null;
		if (Global.i.IsMyRoom) {
			//自己的神树
			int count = 2 - (m_myTreeData.m_waterData.m_nTotalTimes - m_myTreeData.m_waterData.m_nMyWaterTime);
			// m_nTotalTimes minus m_nMyWaterTime is the number of waterings friends gave. For
			// example, with 4 own and 5 total, count = 2 - 1 = 1, so the tip says one more friend
			// watering is possible. Once count reaches 0, the generic full tip is shown.
			if (m_myTreeData.m_waterData.m_nMyWaterTime >= 4) {
				if (count > 0) {
					string strTip = string.Format(LocalLang.TreeConst.WATER_MY_TREE_FULL_TIP, count);
					NoticeUi.iNote(strTip);
				} else {
					NoticeUi.iNote(LocalLang.TreeConst.WATER_FULL_TIP);
				}
				return;
			}
			// Takes the first uncared dog whose water state is 1 or whose health is nonzero. If no
			// dog qualifies, the player sees the thirsty notice and nothing changes.
			foreach (GameData pGameData in DataFactory.MyUserData.dogDict.Values) {
				if (pGameData.isCared) continue;
				if ((pGameData.GetWaterState() != 1) && 
					(pGameData.Health == 0)) {
					continue;
				}
				wGameData = pGameData;
				break;
			}
			if (wGameData == null) {
				NoticeUi.iNote(LocalLang.TreeConst.GOD_THIRSTY);
				return;
			}
			// Local counters are bumped right away so the info panel updates before the server
			// answers. Message code "1" carries the owner's id.
			m_myTreeData.m_nTotalWaterTime++;
			UpdateTreeStege();
			m_myTreeData.m_waterData.m_nMyWaterTime++;
			m_myTreeData.m_waterData.m_nTotalTimes++;
			GameUtils.SendMsg("tree", "1", "t_u",DataFactory.MyUserId);
		} else {
			// 14 is the total watering cap on a friend's tree, counting every visitor.
			if (m_friendTreeData.m_waterData.m_nTotalTimes >= 14) {
				NoticeUi.iNote(LocalLang.TreeConst.FRIEND_WATER_FULL);
				return;
			}
			// Having the friend's id as a key means the player already watered that friend today.
			// The key also unlocks shaking their tree in SendShakeTreeRQ.
			if (m_myTreeData.m_shakeTreeData.m_shakeFriend.ContainsKey(DataFactory.VisitUserId)) {
				NoticeUi.iNote(LocalLang.TreeConst.HELP_FRIEND_WATER);
				return;
			}
			// With five or more friends already recorded, the visited friend is still recorded
			// with zero shakes, but no water is given.
			if (m_myTreeData.m_shakeTreeData.m_shakeFriend.Count >= 5) {
				m_myTreeData.m_shakeTreeData.m_shakeFriend[DataFactory.VisitUserId] = 0;
				NoticeUi.iNote(LocalLang.TreeConst.HELP_FRIEND_WATER);
				return;
			}
			// Visiting needs a dog whose water state is exactly 1, which is stricter than the
			// own-tree rule.
			foreach (GameData pGameData in DataFactory.MyUserData.dogDict.Values) {
				if (pGameData.isCared) continue;
				if (pGameData.GetWaterState() != 1) {
					continue;
				}
				wGameData = pGameData;
				break;
			}
			if (wGameData == null) {
				NoticeUi.iNote(LocalLang.TreeConst.GOD_THIRSTY);
				return;
			}
			m_friendTreeData.m_nTotalWaterTime++;
			UpdateTreeStege();
			m_friendTreeData.m_waterData.m_nTotalTimes++;
			m_myTreeData.m_shakeTreeData.m_shakeFriend[DataFactory.VisitUserId] = 0;
			GameUtils.SendMsg("tree", "1", "t_u",DataFactory.VisitUserId);
		}
		m_treeInfoUI.UpdateTreeInfo();
		// Watering costs the chosen dog 10 water. The dog is placed 5 units along x from the tree,
		// on the tree's z and at its own y, before the animation plays.
		wGameData.Water -= 10;
		Vector3 target = DogMgr.i.GetDog(wGameData.key).position;
		Vector3 tree = transform.position;
		target.x = tree.x + 5;
		target.z = tree.z;
		SoundManager.Instance.PlaySound("watering", false);
		DogMgr.i.GetDog(wGameData.key).position = target;
		AnimationManager.PlayTargetAnimation(wGameData.key, "peeL");
	}
	
	/// 摇树
	/// Args:
	///  shakeStage:摇树阶段;
	///  shakeType:产生的送的物品类型
	public void SendShakeTreeRQ(int shakeStage, int shakeType)
	{
		// Validates a shake and shows a cost confirmation. Nothing is sent here for the own tree:
		// the dialog's OK button calls SendShakeTreeMsg, which uses the type and stage stored
		// below. Shaking a friend's tree resolves locally and at once.
		GameData wGameData = null;
		if (Global.i.IsMyRoom) {
			// Type 8 pays in bones (rmbMoney) and skips the water, shake-count and dog checks of
			// the coin path.
			if (shakeType == 8) {
				int cBoneCount = 0;
				int firstCost = 0;
				int intervalCost = 0;
				if (shakeStage == 4) {
					firstCost = 5;
					intervalCost = 2;
				} else if (shakeStage == 5) {
					firstCost = 6;
					intervalCost = 3;
				} else if (shakeStage == 6) {
					firstCost = 7;
					intervalCost = 4;
				} 
				// The cost is a sum that gains a term every two paid shakes. At stage 4 (first 5,
				// step 2): 0 or 1 prior shakes cost 5, 2 or 3 cost 5+7=12, and 4 or 5 cost
				// 5+7+9=21. Stages other than 4 to 6 leave both values at 0, so the cost is 0.
				if (m_myTreeData.m_shakeTreeData.m_nShakeByBoneTimes == 0) {
					cBoneCount = firstCost;
				} else {
					for (int i = 0; i < m_myTreeData.m_shakeTreeData.m_nShakeByBoneTimes+1; i = i + 2) {
						cBoneCount += firstCost + intervalCost*(i/2);
					}
				}
				
				//骨头不足
				if (DataFactory.MyUserData.rmbMoney < cBoneCount) {
					NoticeUi.iNote(LocalLang.TreeConst.BONE_NOT_ENOUGH);
					return;
				}
				//记录类型
				m_nShakeType = shakeType;
				m_nShakeStage = shakeStage;
				//提示消耗点信息
				NormalDlg.i.SetTitle(LocalLang.CommConst.STR_PROMPT);
				NormalDlg.i.SetText(string.Format(LocalLang.TreeConst.SHAKE_COST_BONE_TIP, cBoneCount));
				NormalDlg.i.SetBtnLabel(LocalLang.UITxtConst.BTNOK, LocalLang.UITxtConst.BTNCANCEL);
				// The buttons are wired by method name, so renaming SendShakeTreeMsg or HidePanel
				// breaks the dialog.
				NormalDlg.i.m_OKBtn.functionName = "SendShakeTreeMsg";
				NormalDlg.i.m_CancelBtn.functionName = "HidePanel";
				NormalDlg.i.ShowPanel(true);
				return;
			} else {
				// The coin path needs the requested stage to be at most the tree stage plus 3,
				// fewer than 6 prior coin shakes, and at least 6 total waterings.
				if (shakeStage > m_myTreeData.m_nStage + 3) {
					NoticeUi.iNote(LocalLang.TreeConst.NOT_ENOUGH_STAGE);
					return;
				}
				if (m_myTreeData.m_shakeTreeData.m_nMyShakeTimes >= 6) {
					NoticeUi.iNote(LocalLang.TreeConst.FINISHED_SHAKE);
					return;
				}
				if (m_myTreeData.m_waterData.m_nTotalTimes < 6) {
					NoticeUi.iNote(LocalLang.TreeConst.NOT_WATER_FULL);
					return;
				}
				
				//没有属性可以消耗
				foreach (GameData pGameData in DataFactory.MyUserData.dogDict.Values) {
					// A dog qualifies only if all four of its states are 1. The first such uncared
					// dog is enough, and it is not modified here.
					if (pGameData.isCared) continue;
					if ((pGameData.GetWaterState() != 1) ||
						(pGameData.GetHungerState() != 1) ||
						(pGameData.GetCleanState() != 1) ||
						(pGameData.GetJoyState() != 1)) {
						continue;
					}
					wGameData = pGameData;
					break;
				}
				if (wGameData == null) {
					NoticeUi.iNote(LocalLang.TreeConst.DOG_PROP_NOT_FULL);
					return;
				}
				
				m_nShakeType = shakeType;
				m_nShakeStage = shakeStage;
				// The check above keeps m_nMyShakeTimes in 0..5, and that value indexes the
				// per-stage cost tables. Stages outside 4 to 6 leave the cost at 0.
				int cCoinCount = 0;
				if (m_nShakeStage == 4) {
					cCoinCount = Constants.SHAKE_PRIMARY_TREE_COST_COIN[m_myTreeData.m_shakeTreeData.m_nMyShakeTimes];
				} else if(m_nShakeStage == 5) {
					cCoinCount = Constants.SHAKE_MIDDLE_TREE_COST_COIN[m_myTreeData.m_shakeTreeData.m_nMyShakeTimes];
				} else if (m_nShakeStage == 6) {
					cCoinCount = Constants.SHAKE_ADVANCED_TREE_COST_COIN[m_myTreeData.m_shakeTreeData.m_nMyShakeTimes];
				}

				//金币不足
				if (DataFactory.MyUserData.gameMoney < cCoinCount) {
					NoticeUi.iNote(LocalLang.TreeConst.COIN_NOT_ENOUGH);
					return;
				}
				NormalDlg.i.SetTitle(LocalLang.CommConst.STR_PROMPT);
				NormalDlg.i.SetText(string.Format(LocalLang.TreeConst.SHAKE_COST_COIN_TIP, cCoinCount));
				NormalDlg.i.SetBtnLabel(LocalLang.UITxtConst.BTNOK, LocalLang.UITxtConst.BTNCANCEL);
				NormalDlg.i.m_OKBtn.functionName = "SendShakeTreeMsg";
				NormalDlg.i.m_CancelBtn.functionName = "HidePanel";
				NormalDlg.i.ShowPanel(true);
			}
		} else { //摇朋友的树
			// A friend's tree can be shaken only after watering it. The map value counts shakes,
			// up to 2 per friend.
			if (!m_myTreeData.m_shakeTreeData.m_shakeFriend.ContainsKey(DataFactory.VisitUserId)) {
				NoticeUi.iNote(LocalLang.TreeConst.NOT_WATER_FRD_TREE);
				return;
			}
			if (m_myTreeData.m_shakeTreeData.m_shakeFriend[DataFactory.VisitUserId] >= 2) {
				NoticeUi.iNote(LocalLang.TreeConst.SHAKE_TREE_TIME_LIMIT);
				return;
			}
			//没有属性可以消耗
			foreach (GameData pGameData in DataFactory.MyUserData.dogDict.Values) {
				if (pGameData.isCared) continue;
				if ((pGameData.GetWaterState() != 1) ||
					(pGameData.GetHungerState() != 1) ||
					(pGameData.GetCleanState() != 1) ||
					(pGameData.GetJoyState() != 1)) {
					continue;
				}
				wGameData = pGameData;
				break;
			}
			if (wGameData == null) {
				NoticeUi.iNote(LocalLang.TreeConst.DOG_PROP_NOT_FULL);
				return;
			}
			
			// The friend shake sends no message. Its rewards are rolled and shown locally by
			// GetRandByShakeTree before the counter is bumped.
			GetRandByShakeTree();
			m_myTreeData.m_shakeTreeData.m_shakeFriend[DataFactory.VisitUserId]++;
		}
		// Reached after the coin dialog opens or after a friend shake. The bone path has already
		// returned.
		m_treeInfoUI.UpdateTreeInfo();
	}
	
	///发送摇树的sevice
	public void SendShakeTreeMsg()
	{
		// OK handler of the confirmation dialog. It plays the shake, sends message "2" with the
		// stored stage and type, and then bumps the local counter that the next cost lookup reads.
		ItemManager.ShakeItem(transform, 2);
		GameUtils.SendMsg("tree", "2",
							"stoi",DataFactory.MyUserId,
							"sts", m_nShakeStage,
							"stt", m_nShakeType);
		if (m_nShakeType == 7) {
			m_myTreeData.m_shakeTreeData.m_nMyShakeTimes++;
		} else if (m_nShakeType == 8) {
			m_myTreeData.m_shakeTreeData.m_nShakeByBoneTimes++;
		}
	}
	
	/// <summary>
	/// 发送摘果子的service
	/// Type为手摘还是神摘
	/// </summary>
	public void SendPickFruitRQ(int type)
	{
		// Picking fruit needs two players in pickList. Each call adds the caller and sends message
		// "3" until two are listed. The next call after that clears the list and marks the fruit
		// gone locally. Type 1 is the normal fruit and type 2 the gold fruit; other types do
		// nothing.
		if (Global.i.IsMyRoom) {
			if (type == 1) {
				
				// The same player cannot join twice; they get the invite-a-friend notice instead.
				if (m_myTreeData.m_fruitData.m_myFruitInfo.m_pickList.Count < 2) {
					if (!m_myTreeData.m_fruitData.m_myFruitInfo.m_pickList.Contains(DataFactory.MyUserId)) {
						if (m_myTreeData.m_fruitData.m_myFruitInfo.m_pickList.Count == 0) {
							// The first joiner stamps the start time of the pick.
							m_myTreeData.m_fruitData.m_myFruitInfo.m_fStartPickTime = DateTime.Now;
						}
						m_myTreeData.m_fruitData.m_myFruitInfo.m_pickList.Add(DataFactory.MyUserId);
						// Joining an empty list leaves 1 more player needed. That tip shows only
						// if a pick had already been started, because m_bStartPick is set true
						// after the send.
						int pickPlayer = 2 - m_myTreeData.m_fruitData.m_myFruitInfo.m_pickList.Count;
						if (pickPlayer > 0) {
							if (m_myTreeData.m_fruitData.m_myFruitInfo.m_bStartPick == true) {
								m_tipUI.SetTitle(LocalLang.CommConst.STR_PROMPT);
								m_tipUI.SetTipText(string.Format(LocalLang.TreeConst.FRUIT_NEED_PLAYER, pickPlayer));
								m_tipUI.SetShow(true);
							}
						}
						GameUtils.SendMsg("tree", "3", "foid",DataFactory.MyUserId, "ft", 1);
						m_myTreeData.m_fruitData.m_myFruitInfo.m_bStartPick = true;
					} else {
						NoticeUi.iNote(LocalLang.TreeConst.INVITE_FRE_PICK);
					}
					return;
				}
				//执行摘取操作
				m_myTreeData.m_fruitData.m_myFruitInfo.m_pickList.Clear();
				// The list is cleared before the flags reset, so the next pick starts from an
				// empty list with a fresh start time.
				m_myTreeData.m_fruitData.m_myFruitInfo.m_bHavaFruit = false;
				m_myTreeData.m_fruitData.m_myFruitInfo.m_bStartPick = false;
				m_fruitCtrl.UpdateFruitData();		
			} else if (type == 2) {
				
				// Same flow as above, applied to the gold fruit record.
				if (m_myTreeData.m_fruitData.m_myGoldFruitInfo.m_pickList.Count < 2) {
					if (!m_myTreeData.m_fruitData.m_myGoldFruitInfo.m_pickList.Contains(DataFactory.MyUserId)) {
						if (m_myTreeData.m_fruitData.m_myGoldFruitInfo.m_pickList.Count == 0) {
							m_myTreeData.m_fruitData.m_myGoldFruitInfo.m_fStartPickTime = DateTime.Now;
						}
						m_myTreeData.m_fruitData.m_myGoldFruitInfo.m_pickList.Add(DataFactory.MyUserId);
						int pickPlayer = 2 - m_myTreeData.m_fruitData.m_myGoldFruitInfo.m_pickList.Count;
						if (pickPlayer > 0) {
							if (m_myTreeData.m_fruitData.m_myGoldFruitInfo.m_bStartPick == true) {
								m_tipUI.SetTitle(LocalLang.CommConst.STR_PROMPT);
								m_tipUI.SetTipText(string.Format(LocalLang.TreeConst.GOLD_FRUIT_NEED_PLAYER, pickPlayer));
								m_tipUI.SetShow(true);
							}
						}
						GameUtils.SendMsg("tree", "3", "foid",DataFactory.MyUserId, "ft", 2);
						m_myTreeData.m_fruitData.m_myGoldFruitInfo.m_bStartPick = true;
					} else {
						NoticeUi.iNote(LocalLang.TreeConst.INVITE_FRE_PICK);
					}
					return;
				}
				//执行摘取操作
				m_myTreeData.m_fruitData.m_myGoldFruitInfo.m_pickList.Clear();
				m_myTreeData.m_fruitData.m_myGoldFruitInfo.m_bHavaFruit = false;
				m_myTreeData.m_fruitData.m_myGoldFruitInfo.m_bStartPick = false;
				m_fruitCtrl.UpdateFruitData();		
			}
		} else { //摘取朋友的果树
			// Same join flow on the friend's fruit. The message names the visited owner and their
			// nickname, not the player.
			if (type == 1) {
				
				if (m_friendTreeData.m_fruitData.m_myFruitInfo.m_pickList.Count < 2) {
					if (!m_friendTreeData.m_fruitData.m_myFruitInfo.m_pickList.Contains(DataFactory.MyUserId)) {
						if (m_friendTreeData.m_fruitData.m_myFruitInfo.m_pickList.Count == 0) {
							m_friendTreeData.m_fruitData.m_myFruitInfo.m_fStartPickTime = DateTime.Now;
						}
						m_friendTreeData.m_fruitData.m_myFruitInfo.m_pickList.Add(DataFactory.MyUserId);
						int pickPlayer = 2 - m_friendTreeData.m_fruitData.m_myFruitInfo.m_pickList.Count;
						if (pickPlayer > 0) {
							if (m_friendTreeData.m_fruitData.m_myFruitInfo.m_bStartPick == true) {
								m_tipUI.SetTitle(LocalLang.CommConst.STR_PROMPT);
								m_tipUI.SetTipText(string.Format(LocalLang.TreeConst.FRUIT_NEED_PLAYER, pickPlayer));
								m_tipUI.SetShow(true);
							}
						}
						GameUtils.SendMsg("tree", "3", "foid",DataFactory.VisitUserId, 
											"fonn",DataFactory.OUserData.NickName, 
											"ft", 1);
						m_friendTreeData.m_fruitData.m_myFruitInfo.m_bStartPick = true;
					} else {
						NoticeUi.iNote(LocalLang.TreeConst.INVITE_FRE_PICK);
					}
					return;
				}
				//执行摘取操作
				m_friendTreeData.m_fruitData.m_myFruitInfo.m_pickList.Clear();
				m_friendTreeData.m_fruitData.m_myFruitInfo.m_bHavaFruit = false;
				m_friendTreeData.m_fruitData.m_myFruitInfo.m_bStartPick = false;
				m_fruitCtrl.UpdateFruitData();		
			} else if (type == 2) {
				if (m_friendTreeData.m_fruitData.m_myGoldFruitInfo.m_pickList.Count < 2) {
					if (!m_friendTreeData.m_fruitData.m_myGoldFruitInfo.m_pickList.Contains(DataFactory.MyUserId)) {
						if (m_friendTreeData.m_fruitData.m_myGoldFruitInfo.m_pickList.Count == 0) {
							m_friendTreeData.m_fruitData.m_myGoldFruitInfo.m_fStartPickTime = DateTime.Now;
						}
						m_friendTreeData.m_fruitData.m_myGoldFruitInfo.m_pickList.Add(DataFactory.MyUserId);
						int pickPlayer = 2 - m_friendTreeData.m_fruitData.m_myGoldFruitInfo.m_pickList.Count;
						if (pickPlayer > 0) {
							if (m_friendTreeData.m_fruitData.m_myGoldFruitInfo.m_bStartPick == true) {
								m_tipUI.SetTitle(LocalLang.CommConst.STR_PROMPT);
								m_tipUI.SetTipText(string.Format(LocalLang.TreeConst.GOLD_FRUIT_NEED_PLAYER, pickPlayer));
								m_tipUI.SetShow(true);
							}
						}
						GameUtils.SendMsg("tree", "3", "foid",DataFactory.VisitUserId, 
											"fonn",DataFactory.OUserData.NickName, 
											"ft", 2);
						m_friendTreeData.m_fruitData.m_myGoldFruitInfo.m_bStartPick = true;
					} else {
						NoticeUi.iNote(LocalLang.TreeConst.INVITE_FRE_PICK);
					}
					return;
				}
				//执行摘取操作
				m_friendTreeData.m_fruitData.m_myGoldFruitInfo.m_pickList.Clear();
				m_friendTreeData.m_fruitData.m_myGoldFruitInfo.m_bHavaFruit = false;
				m_friendTreeData.m_fruitData.m_myGoldFruitInfo.m_bStartPick = false;
				m_fruitCtrl.UpdateFruitData();			
			}
		}
	}
	
	private void ShowShakingGetTip()
	{
		// Called by name through Invoke after a delay from both response handlers.
		m_tipUI.SetShow(true);
	}
	
	
	public void SetShakingMoney(Hashtable money)
	{
		// An "agm" increment drops that many coins as a visual.
		int addGameMoney = CommonUtils.GetVal<int>(money, "agm");
		if (addGameMoney > 0) {
			ItemFactory.DropCoin(transform.position, addGameMoney, true);
		}
		
		// "gm" and "rmb" overwrite the stored totals rather than adding to them, so they must be
		// the server's full balances.
		int gameMoney = CommonUtils.GetVal<int>(money, "gm");
		DataFactory.MyUserData.gameMoney = gameMoney;
		int rmbMoney = CommonUtils.GetVal<int>(money, "rmb");
		DataFactory.MyUserData.rmbMoney = rmbMoney;
	}
	
	public void SetShakingProp(Hashtable prop)
	{
		// "exp" overwrites the total; "add_exp" only spawns the gain visual.
		int exp = CommonUtils.GetVal<int>(prop, "exp");
		DataFactory.MyUserData.exp = exp;
		
		int addExp =  CommonUtils.GetVal<int>(prop, "add_exp");
		if (addExp > 0) {
			ItemFactory.CreateExp(transform.position, addExp, DataFactory.MyGameData, true);
		}
		
		// "cl" is the absolute leaf total.
		int leaf = CommonUtils.GetVal<int>(prop, "cl");
		DataFactory.MyUserData.m_nLeaf = leaf;
		
		int addLeaf =  CommonUtils.GetVal<int>(prop, "acl");
		// One dropped item per leaf gained, all using the same fixed item id.
		if (addLeaf > 0) {
			for (int i = 0; i < addLeaf; i++) {
				ItemFactory.DropRigItem(transform.position, "50500001", true);
			}
		}
	}
	
	public void GC()
	{
		// Removes the whole tree object, not just this component.
		Tool.Destroy(gameObject);
	}
	
	///根据树木数据，来渲染表现
	private void UpdateTreeStege()
	{
		// Applies texture, scale and collider bounds for the current owner's stage and level.
		// Stage 1 uses the small texture and the base collider; stage 2 uses 1.5 times the
		// collider size and center height; stage 3 uses twice. A stage outside 1 to 3 keeps the
		// current texture and resets the collider to base.
		int treeStege = 0;
		int treeLevel = 0;
		if (Global.i.IsMyRoom) {
			treeStege = m_myTreeData.m_nStage;
			treeLevel = m_myTreeData.m_nLevel;
		} else {
			treeStege = m_friendTreeData.m_nStage;
			treeLevel = m_friendTreeData.m_nLevel;
		}
		Vector3 scaleTree = transform.localScale;
		BoxCollider bCollider = (BoxCollider)transform.GetComponent("BoxCollider");
		// This runs only on the first call; see m_baseColliderSize.
		if (!m_bColliderInit) {
			m_baseColliderSize = bCollider.size;
			m_baseColliderCenter = bCollider.center;
			m_bColliderInit = true;
		}
		Vector3 vSize = m_baseColliderSize;
		Vector3 vCenter = m_baseColliderCenter;
		switch (treeStege) {
		case 1:
			gameObject.renderer.material.mainTexture = m_smallTree;
			// Levels not listed under a stage keep the transform's current local scale as the
			// starting value. In this stage's branch, scaleTree is not written back to the
			// transform.
			switch (treeLevel) {
			case 1:
				break;
			case 2:
				scaleTree = new Vector3(0.55f, 0.55f, 0.55f);
				break;
			case 3:
				scaleTree = new Vector3(0.6f, 0.6f, 0.6f);
				break;
			case 4:
				scaleTree = new Vector3(0.65f, 0.65f, 0.65f);
				break;
			}
			break;
		case 2:
			gameObject.renderer.material.mainTexture = m_middleTree;
			// With a base size of (2,4,2), stage 2 gives (3,6,3). Only the center's y is scaled,
			// so the box grows upward from the same x/z.
			vCenter.y *= 1.5f;
			vSize *= 1.5f;
			switch (treeLevel) {
			case 5:
				scaleTree = new Vector3(0.3f, 0.3f, 0.3f);
				break;
			case 6:
				scaleTree = new Vector3(0.4f, 0.4f, 0.4f);
				break;
			case 7:
				scaleTree = new Vector3(0.5f, 0.5f, 0.5f);
				break;
			}
			transform.localScale = scaleTree;
			break;
		case 3:
			gameObject.renderer.material.mainTexture = m_bigTree;
			vCenter.y *= 2;
			vSize *= 2;
			switch (treeLevel) {
			case 8:
				scaleTree = new Vector3(0.3f, 0.3f, 0.3f);
				break;
			case 9:
				scaleTree = new Vector3(0.4f, 0.4f, 0.4f);
				break;
			case 10:
				scaleTree = new Vector3(0.5f, 0.5f, 0.5f);
				break;
			}
			transform.localScale = scaleTree;
			break;
		}
		// Written in every case, so a stage change never leaves a stale box.
		bCollider.center = vCenter;
		bCollider.size = vSize;
	}
	
	/// <summary>
	/// Registers the singleton, hides every panel and tip, and loads the reward XML. The xml setter
	/// fills the static table that the random shake rewards depend on.
	/// </summary>
	public override void StartFunc ()
	{
		i = this;
		m_myTreeData = DataFactory.MyUserData.prop.m_treeData;
		m_treeCtrlUI.ShowPanel(false);
		m_treeInfoUI.ShowPanel(false);
		m_tipUI.SetShow(false);
		m_startPickTip.ShowPanel(false);
		m_treeInfoUI.UpdateTreeInfo();
		xml = Store.i.GetRes<string>("xml/shakeTree");
	}
	
	/// <summary>
	/// The info panel opens only in the player's own room, while the control panel follows bshow in
	/// any room. Tips are always hidden.
	/// </summary>
	public void showPanels(bool bshow)
	{
		m_bshowPanels = bshow;
		if (Global.i.IsMyRoom) {
			m_treeInfoUI.ShowPanel(bshow);
		} else {
			m_treeInfoUI.ShowPanel(false);
		}
		m_treeCtrlUI.ShowPanel(bshow);
		m_tipUI.SetShow(false);
		m_startPickTip.ShowPanel(false);
	}
	
	public override void FingerTouchBegin (FingerTouch evt)
	{
		// Touches count only in the yard.
		if (Global.i.loc != Locale.Yard) return;
		m_bshowPanels = !m_bshowPanels;
		if (m_bshowPanels) {
			SoundManager.Instance.PlaySound("selectTree", false);
		}
		showPanels(m_bshowPanels);
	}
	
	/// <summary>
	/// Closes everything and resets the toggle, so the next touch opens the panels.
	/// </summary>
	public void HidePanels()
	{
		showPanels(false);
	}
    
    /// <summary>
    /// Returns null for an unknown id instead of throwing.
    /// </summary>
    public RwdXMLData GetData (int id)
    {
        if (rwdXMLDict.ContainsKey(id)) 
        {
            return rwdXMLDict[id];
        }
        else 
            return null;
    }
	
    /// <summary>
    /// Adds one to a random value below the row count, so the result starts at 1.
    /// </summary>
    public static int RandID
    {
        get
        {
            return CommonUtils.GetRandomInt(0, rwdXMLDict.Count) + 1;
        }
    }
	
    /// <summary>
    /// Write-only: each child node of the parsed XML becomes a reward row built from its id, type,
    /// val and rate attributes. Attributes with other names are ignored. Rows accumulate in the
    /// static table across assignments.
    /// </summary>
    public string xml
    {
        set
        {
            XmlNode data = XMLFactory.ParseXML(value);
            foreach (XmlNode node in data.ChildNodes)
            {
                RwdXMLData item = new RwdXMLData();
				foreach (XmlAttribute attr in node.Attributes)
				{
                    switch (attr.Name)
                    {
                        case "id":
                            item.id = CommonUtils.ParseInt(attr.Value);
                            break;
                        case "type":
                            item.type = CommonUtils.ParseInt(attr.Value);
                            break;
                        case "val":
                            item.val = attr.Value;
                            break;
						case "rate":
							item.rate = CommonUtils.ParseInt(attr.Value);
							break;
					}
				}
                // The row is stored only after all its attributes are read, so its key is the
                // parsed id.
                rwdXMLDict[item.id] = item;
            }
        }
    }
	
	/// <summary>
	/// Rolls one common reward for a friend-tree shake. It only builds the tip text and spawns
	/// floating visuals; nothing is granted or sent. The row type picks the branch, and the reward
	/// amounts scale with the friend tree's stage 1 to 3.
	/// </summary>
	private void GetRandComItem(out string strText)
	{
		strText = LocalLang.TreeConst.TREE_TRY_SHAKE + "\n";
		// The integer Random.Range excludes its max, so this picks reward rows 1 to 6.
		int index = UnityEngine.Random.Range(1, 7);
		int stage = m_friendTreeData.m_nStage;
		//钱币
		switch(rwdXMLDict[index].type)
		{
		// Coins: base, plus a 40% chance of a bonus and a 30% chance of a random extra. At stage
		// 2, the 100 base can become 300, plus 100..999 more, for a maximum of 1299.
		case 1:
			int mtemp = 50;
			int mtemp1 = 100;
			int mtemp2 = 500;
			switch (stage) {
			case 1:
				mtemp = 50;
				mtemp1 = 100;
				mtemp2 = 500;
				break;
			case 2:
				mtemp = 100;
				mtemp1 = 200;
				mtemp2 = 1000;
				break;
			case 3:
				mtemp = 200;
				mtemp1 = 300;
				mtemp2 = 1500;
				break;
			default:
				break;
			}
			int eatBuilding = UnityEngine.Random.Range(0, 10);
			if (eatBuilding >= 0 && eatBuilding < 4) {
				mtemp += mtemp1;
			}
			//摇到特殊的
			eatBuilding = UnityEngine.Random.Range(0, 10);
			if (eatBuilding >= 0 && eatBuilding < 3) {
				mtemp += UnityEngine.Random.Range(100, mtemp2);
			}
			//加金币
			strText += mtemp.ToString() + LocalLang.CommConst.STR_MONEY + "\n";
			//创建大量的物品
			for (int i = 0; i <= UnityEngine.Random.Range(1, 5); i++) 
			{
				Texture texture3 = GameUtils.GetResById<Texture2D>(rwdXMLDict[index].val);
				GameObject item = (GameObject)Instantiate(m_shakingGet);
				item.transform.parent = transform;
				item.transform.localEulerAngles = Vector3.zero;
				item.transform.localScale = Vector3.one * 2;
				item.transform.localPosition = new Vector3(UnityEngine.Random.Range(-60, 60), 100, 20);
				item.renderer.material.mainTexture = texture3;
			}
			break;
		case 2:
			// Bones start at 1, with a 40% chance of adding btemp and a 25% chance of adding
			// 1..btemp1-1. At stage 3 that allows 1 to 23.
			int btemp = 1;
			int btemp1 = 1;
			switch (stage) {
			case 1:
				btemp = 1;
				btemp1 = 10;
				break;
			case 2:
				btemp = 2;
				btemp1 = 15;
				break;
			case 3:
				btemp = 3;
				btemp1 = 20;
				break;
			}
			
			int stemp2 = 1;
			int sTemp = UnityEngine.Random.Range(0, 10);
			if (sTemp >= 0 && sTemp < 4) {
				stemp2 += btemp;
			}
			//摇到特殊的
			sTemp = UnityEngine.Random.Range(0, 100);
			if (sTemp >= 0 && sTemp < 25) {
				stemp2 += UnityEngine.Random.Range(1, btemp1);
			}
			
			strText += stemp2.ToString() + LocalLang.CommConst.STR_BONE + "\n";
			break;
		case 3:
			// Experience follows the coin pattern. At stage 1 the result is 100, or 300, plus an
			// optional 100..799.
			int expTemp = 100;
			int expTemp1 = 200;
			int expTemp2 = 800;
			
			switch (stage) {
			case 1:
				expTemp = 100;
				expTemp1 = 200;
				expTemp2 = 800;
				break;
			case 2:
				expTemp = 150;
				expTemp1 = 300;
				expTemp2 = 1400;
				break;
			case 3:
				expTemp = 200;
				expTemp1 = 400;
				expTemp2 = 2500;
				break;
			}
			int expBuilding = UnityEngine.Random.Range(0, 10);
			if (expBuilding >= 0 && expBuilding < 4) {
				expTemp += expTemp1;
			}
			//摇到特殊的
			expBuilding = UnityEngine.Random.Range(0, 10);
			if (expBuilding >= 0 && expBuilding < 3) {
				expTemp += UnityEngine.Random.Range(100, expTemp2);
			}
			
			strText += expTemp.ToString() + LocalLang.CommConst.STR_EXP + "\n";
			for (int i = 0; i < UnityEngine.Random.Range(1, 5); i++) {
				Texture texture3 = GameUtils.GetResById<Texture2D>(rwdXMLDict[index].val);
				GameObject item = (GameObject)Instantiate(m_shakingGet);
				item.transform.parent = transform;
				item.transform.localEulerAngles = Vector3.zero;
				item.transform.localScale = Vector3.one * 2;
				item.transform.localPosition = new Vector3(UnityEngine.Random.Range(-60, 60), 100, 20);
				item.renderer.material.mainTexture = texture3;
			}
			break;
		case 4:
			// Item count: 1, plus bTemp with 40% chance, plus bTemp1 with bTemp2% chance. The
			// row's val is the item id whose name goes into the text.
			int itemTemp = 1;
			int bTemp = 1;
			int bTemp1 = 2;
			int bTemp2 = 20;
			switch (stage) {
			case 1:
				bTemp = 1;
				bTemp2 = 20;
				bTemp1 = 2;
				break;
			case 2:
				bTemp = 2;
				bTemp2 = 25;
				bTemp1 = 3;
				break;
			case 3:
				bTemp = 3;
				bTemp2 = 30;
				bTemp1 = 4;
				break;
			}
			int itemBuilding = UnityEngine.Random.Range(0, 10);
			if (itemBuilding >= 0 && itemBuilding < 4) {
				itemTemp += bTemp;
			}
			//摇到特殊的
			itemBuilding = UnityEngine.Random.Range(0, 100);
			if (itemBuilding >= 0 && itemBuilding < bTemp2) {
				itemTemp += bTemp1;
			}
			
			string itemId = rwdXMLDict[index].val;

			strText += itemTemp.ToString() + ItemMgr.i[itemId].name + "\n";
			// Spawns bTemp icons, not itemTemp, so the number shown can differ from the number in
			// the text.
			for (int j = 0; j < bTemp; j++) {
				GameObject item = (GameObject)Instantiate(m_shakingGet);
				item.transform.parent = transform;
				item.transform.localScale = Vector3.one*2;
				item.transform.localEulerAngles = Vector3.zero;
				item.transform.localPosition = new Vector3(UnityEngine.Random.Range(-60, 60), 100, 20);
				// item is declared inside the loop, so each async icon callback textures its own
				// spawned object.
				Store.i.GetIconTt(rwdXMLDict[index].val, (path,ret,param1) => {
					item.renderer.material.mainTexture = ret as Texture;
				},bTemp);
			}
			break;
		case 5:
			int ratemp = 1;
			int ratemp1 = 2;
			switch (stage) {
			case 1:
				ratemp = 1;
				ratemp1 = 2;
				break;
			case 2:
				ratemp = 2;
				ratemp1 = 3;
				break;
			case 3:
				ratemp = 3;
				ratemp1 = 4;
				break;
			}
			
			int raTemp2 = 1;
			// This range draws 1..9, so the first bonus hits 3 times in 9 and the second 2 times
			// in 9.
			int raTemp = UnityEngine.Random.Range(1, 10);
			if (raTemp >= 0 && raTemp < 4) {
				raTemp2 += ratemp;
			}
			//摇到特殊的
			raTemp = UnityEngine.Random.Range(1, 10);
			if (raTemp >= 0 && raTemp < 3) {
				raTemp2 += UnityEngine.Random.Range(1, ratemp1);
			}
			
			strText += raTemp2.ToString() + LocalLang.CommConst.STR_TREE_EXP + "\n";
			for (int i = 0; i <= UnityEngine.Random.Range(1, 5); i++) {
				Texture texture3 = GameUtils.GetResById<Texture2D>(rwdXMLDict[index].val);
				GameObject item = (GameObject)Instantiate(m_shakingGet);
				item.transform.parent = transform;
				item.transform.localScale = Vector3.one * 2;
				item.transform.localPosition = new Vector3(UnityEngine.Random.Range(-60, 60), 100, 20);
				item.transform.localEulerAngles = Vector3.zero;
				item.renderer.material.mainTexture = texture3;
			}
			break;
		default:
			break;
		}
	}
	
	/// <summary>
	/// Builds the full local result of a friend-tree shake: one common reward, chances for rare
	/// rows 7 to 10, and leaves from row 11. It then plays the shake and shows the tip after one
	/// second.
	/// </summary>
	private void GetRandByShakeTree()
	{
		string strText = string.Empty;
		GetRandComItem(out strText);
		int stage = m_friendTreeData.m_nStage;
		int item_id = 0;
		// Rare drops roll per mille. At stage 1, rows 7 to 10 drop with 1, 10, 10 and 5 chances in
		// 1000. A stage outside 1 to 3 leaves item_id at 0, so nothing drops.
		for (int index = 7; index <= 10; index++)
		{
			switch (index)
			{
			case 7:
				if (stage == 1) {
					item_id = 1;
				} else if (stage == 2) {
					item_id = 3;
				} else if (stage == 3) {
					item_id = 5;
				}
				break;
			case 8:
				if (stage == 1) {
					item_id = 10;
				} else if (stage == 2) {
					item_id = 20;
				} else if (stage == 3) {
					item_id = 30;
				}
				break;
			case 9:
				if (stage == 1) {
					item_id = 10;
				} else if (stage == 2) {
					item_id = 20;
				} else if (stage == 3) {
					item_id = 30;
				}
				break;
			case 10:
				if (stage == 1) {
					item_id = 5;
				} else if (stage == 2) {
					item_id = 10;
				} else if (stage == 3) {
					item_id = 15;
				}
				break;
			}
			int itemRand = UnityEngine.Random.Range(0, 1000);
			if (itemRand >= 0 && itemRand < item_id) {
				strText += (ItemMgr.i[rwdXMLDict[index].val].name + "\n");
				GameObject item = (GameObject)Instantiate(m_shakingGet);
				item.transform.parent = transform;
				item.transform.localScale = Vector3.one * 2;
				item.transform.localPosition = new Vector3(UnityEngine.Random.Range(-60, 60), 100, 20); 
				item.transform.localEulerAngles = Vector3.zero;
				Store.i.GetIconTt(rwdXMLDict[index].val, (path,data,param1) => {
					Texture tex = data as Texture;
					item.renderer.material.mainTexture = tex;			
				}, string.Empty);
			}
		}
		
		// Stages outside 1 to 3 use the stage-1 leaf values.
		int leaf_strip = 5;
		int leaf_strip_pro = 20;
		int leaf_strip_times = 1;
		int leaf_strip_item = 5;
		if (stage == 1) {
			leaf_strip = 5;
			leaf_strip_pro = 20;
			leaf_strip_times = 1;
			leaf_strip_item = 5;
		} else if (stage == 2) {
			leaf_strip = 6;
			leaf_strip_pro = 25;
			leaf_strip_times = 2;
			leaf_strip_item = 7;
		} else if (stage == 3) {
			leaf_strip = 7;
			leaf_strip_pro = 30;
			leaf_strip_times = 3;
			leaf_strip_item = 9;
		}
		
		// Leaves: a leaf_strip-in-10 chance of 1, a 40% chance of leaf_strip_times more, and a
		// leaf_strip_pro% chance of 1..leaf_strip_item-1 more. Stage 2 tops out at 1+2+6=9.
		int leafRand = UnityEngine.Random.Range(0, 10);
		int leafNum = 0;
		if (leafRand >= 0 && leafRand < leaf_strip) {
			leafNum = 1;
		}
		
		leafRand = UnityEngine.Random.Range(0, 10);
		if (leafRand >= 0 && leafRand < 4) {
			leafNum += leaf_strip_times;
		}
		
		leafRand = UnityEngine.Random.Range(0, 100);
		if (leafRand >= 0 && leafRand < leaf_strip_pro) {
			leafNum += UnityEngine.Random.Range(1, leaf_strip_item);
		}
		//得到叶子
		for (int index = 0; index < leafNum; index++)
		{
			GameObject item = (GameObject)Instantiate(m_shakingGet);
			item.transform.parent = transform;
			item.transform.localScale = Vector3.one * 2;
			item.transform.localPosition = new Vector3(UnityEngine.Random.Range(-60, 60), 100, 20); 
			item.transform.localEulerAngles = Vector3.zero;
			// Each leaf icon loads asynchronously into its own spawned object.
			Store.i.GetIconTt(rwdXMLDict[11].val, (path,ret,param1) => {
				item.renderer.material.mainTexture = ret as Texture;
			}, leaf_strip_times);
		}
		if (leafNum > 0) {
			strText += leafNum.ToString() + ItemMgr.i[rwdXMLDict[11].val].name + "\n";
		}
		ItemManager.ShakeItem(transform, 2);
		m_tipUI.SetTitle(LocalLang.TreeConst.TRY_SHAKE_TITLE);
		m_tipUI.SetTipText(strText);
		// Invoked by method name, so ShowTipUI must keep that name.
		Invoke("ShowTipUI", 1);
	}
	
	private void ShowTipUI()
	{
		// Plays the reward sound at the moment the tip appears.
		SoundManager.Instance.PlaySound("get_money", false);
		m_tipUI.SetShow(true);
	}
	
	///处理摇树的响应消息
	public void DealShakeTreeRS(JSONObject json)
	{
		// Reply to shake message "2". The tree data in "upda" goes to the player's or the visited
		// owner's record, depending on the sent "stoi". The owner's tree is then rebuilt, and a
		// tip listing every gain is queued for two seconds later.
		Hashtable bg = json.GetRecd<Hashtable>("upda");
		string stoi = json.GetSend<string>("stoi");
		if (stoi == DataFactory.MyUserId) {
			UserDataAction.ParseTreeData(DataFactory.MyUserData, bg);
		} else {
			UserDataAction.ParseTreeData(DataFactory.OUserData, bg);
		}
		// Rebuilds panels, fruit and stage visuals from the freshly parsed data.
		TreeMgr.i.SetOwnerTreeData();
		
		string strText = string.Empty;
		//经验
		if (json.RecdHasKey("waexp")) {
			// Tree experience is reported only when positive.
			int exp = json.GetRecd<int>("waexp");
			if (exp > 0) {
				ItemFactory.CreateExp(transform.position, exp, DataFactory.MyGameData, true);
				strText += exp.ToString() + LocalLang.TreeConst.TREE_EXP + "\n";
			}
		}
		
		// Balances are overwritten through SetShakingMoney; only the increments go into the text.
		if (json.RecdHasKey("md")) {
			Debug.Log("得到金币");
			Hashtable bgItem = json.GetRecd<Hashtable>("md");
			if (bgItem != null) {
				SetShakingMoney(bgItem);
				int addGameMoney =  CommonUtils.GetVal<int>(bgItem, "agm");
				if (addGameMoney > 0) {
					strText += addGameMoney.ToString() + LocalLang.CommConst.STR_MONEY + "\n";
				}
				int addRmbMoney =  CommonUtils.GetVal<int>(bgItem, "arm");
				if (addRmbMoney > 0) {
					strText += addRmbMoney.ToString() + LocalLang.CommConst.STR_BONE + "\n";
				}
			}
		}
		// "upda" is read a second time here, for player experience and leaves rather than tree
		// data.
		if (json.RecdHasKey("upda")) {
			Debug.Log("得到经验");
			bg = json.GetRecd<Hashtable>("upda");
			if (bg != null) {
				SetShakingProp(bg);
			}
			int addExp =  CommonUtils.GetVal<int>(bg, "add_exp");
			if (addExp > 0) {
				strText += addExp.ToString() + LocalLang.CommConst.STR_EXP + "\n";
			}
			int addLeaf =  CommonUtils.GetVal<int>(bg, "acl");
			if (addLeaf > 0) {
				strText += addLeaf.ToString() + LocalLang.CommConst.STR_LEAF + "\n";
			}
		}
		// Each granted item enters the bag, drops as a visual, and adds its name to the text. Its
		// icon loads asynchronously into the lottery tip.
		if (json.RecdHasKey("bd")) {
			Debug.Log("得到物品");
			ArrayList itemBg = json.GetRecd<ArrayList>("bd");
			foreach(Hashtable itemC1 in itemBg)
			{
				string itemId = CommonUtils.GetVal<string>(itemC1, "i");
				string itemIdx = CommonUtils.GetVal<string>(itemC1, "idx");
				BagMgr.i.AddItem(itemId, itemIdx);
				ItemFactory.DropRigItem(transform.position, itemId, true);
				strText += ItemMgr.i[itemId].name + "\n";
				Store.i.GetIconTt(itemId, (path,ret,param1) => {
					Texture tex = ret as Texture;
					m_tipUI.SetLotteryInfo(string.Empty, tex);
				}, string.Empty);
			}
		}
		
		// Nothing is shown when the reply held no gains.
		if (strText != string.Empty) {
			m_tipUI.SetTitle(LocalLang.CommConst.STR_PROMPT);
			m_tipUI.SetTipText(string.Format(LocalLang.TreeConst.TREE_SHAKE_GET, strText));
			Invoke("ShowShakingGetTip", 2);
		}
	}
	
	/// <summary>
	/// Reply to fruit message "3". Money, experience, leaves and items are applied as in
	/// DealShakeTreeRS, but no tree data is parsed. The tip uses the fruit format.
	/// </summary>
	public void DealFruitRS(JSONObject json)
	{
		Hashtable bg = null;
		string strText = string.Empty;
		if (json.RecdHasKey("md")) {
			Debug.Log("得到金币");
			Hashtable bg1 = json.GetRecd<Hashtable>("md");
			if (bg1 != null) {
				TreeMgr.i.SetShakingMoney(bg1);
				int addGameMoney =  CommonUtils.GetVal<int>(bg1, "agm");
				if (addGameMoney > 0) {
					strText += addGameMoney.ToString() + LocalLang.CommConst.STR_MONEY + "\n";
				}
				int addRmbMoney =  CommonUtils.GetVal<int>(bg1, "arm");
				if (addRmbMoney > 0) {
					strText += addRmbMoney.ToString() + LocalLang.CommConst.STR_BONE + "\n";
				}
			}
		}
		// The player's experience and leaves are overwritten from "upda", and the gains are
		// appended to the text.
		if (json.RecdHasKey("upda")) {
			Debug.Log("得到经验");
			bg = json.GetRecd<Hashtable>("upda");
			if (bg != null) {
				TreeMgr.i.SetShakingProp(bg);
			}
			int addExp =  CommonUtils.GetVal<int>(bg, "add_exp");
			if (addExp > 0) {
				strText += addExp.ToString() + LocalLang.CommConst.STR_EXP + "\n";
			}
			int addLeaf =  CommonUtils.GetVal<int>(bg, "acl");
			if (addLeaf > 0) {
				strText += addLeaf.ToString() + LocalLang.CommConst.STR_LEAF + "\n";
			}
		}
		if (json.RecdHasKey("bd")) {
			Debug.Log("得到物品");
			ArrayList itemBg = json.GetRecd<ArrayList>("bd");
			foreach(Hashtable itemC1 in itemBg)
			{
				string itemId = CommonUtils.GetVal<string>(itemC1, "i");
				string itemIdx = CommonUtils.GetVal<string>(itemC1, "idx");
				BagMgr.i.AddItem(itemId, itemIdx);
				ItemFactory.DropRigItem(transform.position, itemId, true);
				Debug.Log("itemId ==                     " + itemId);
				strText += ItemMgr.i[itemId].name + "\n";
				Store.i.GetIconTt(itemId, (path,ret,param1) => {
					Texture tex = ret as Texture;
					m_tipUI.SetLotteryInfo(string.Empty, tex);
				}, string.Empty);
			}
		}
		// The delayed tip appears only if some gain was listed.
		if (!CommonUtils.IsEmpty(strText)) {
			m_tipUI.SetTitle(LocalLang.CommConst.STR_PROMPT);
			m_tipUI.SetTipText(string.Format(LocalLang.TreeConst.GET_BY_FRUIT, strText));
			Invoke("ShowShakingGetTip", 2);
		}
		// Always refreshes the fruit visuals, even when the reply carried no rewards.
		m_fruitCtrl.UpdateFruitData();			
	}
	
}

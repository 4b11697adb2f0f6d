using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TeamUI : MonoBehaviour
{
	public TextMesh txt_Tittle;
	public TextMesh txt_Choice;
	public TextMesh txt_Brother;
	public TextMesh txt_OK;
	
	static TeamUI _i;
	public static TeamUI i {
		get {
			return _i;
		}
	}
	
	//我的狗狗池
	public Transform BattlePanel;
	public UIDraggableCamera battleMoveCam;
	//我的狗狗列表
	public Transform LookPanel;
	public UIDraggableCamera LookMoveCam;
	//对方的狗狗列表
	public Transform LookOtherPanel;
	public UIDraggableCamera LookOtherCam;
	
	public Transform BattleList;
	public Transform LookList;
	public Transform LookOtherList;
	
	private GameObject tempItem;
	private GameObject tempGameObject;
	
	public GameObject CatPrefab;
	
	public TeamItem  curDragTeamItem;
	
	void Awake()
	{
		// Sets the singleton and creates every collection before Start runs InitUI.
		// BattleBeforeUI.i must already exist, because the three list views are found by name
		// under its transform.
		_i = this;
		
		battleCatList = new List<GameObject>();
		lookCatList = new List<GameObject>();
		lookOtherCatList = new List<GameObject>();
		
		gdBattleCatList = new List<GameData>();
		gdLookCatList = new List<GameData>();
		gdOtherCatList = new List<GameData>();
		
		dicBattleCatList = new Dictionary<GameData, CatID>();
		dicLookCatList = new Dictionary<GameData, CatID>();
		dicOtherCatList = new Dictionary<GameData, CatID>();
		
		BattleList = BattleBeforeUI.i.transform.FindChild("BattleListView");
		LookList = BattleBeforeUI.i.transform.FindChild("LookListView");
		LookOtherList = BattleBeforeUI.i.transform.FindChild("LookOtherListView");
	}
	
	List<GameObject> battleCatList;
	List<GameObject> lookCatList;
	
	List<GameObject> lookOtherCatList;
	
	/// <summary>
	/// Servants of the selected dog, keyed by CatID, as returned by
	/// ClientBattleManager.GetServantList. Only the keys are read here.
	/// </summary>
	Dictionary<CatID, DateTime> dicServant;
	
	
    [HideInInspector]
	public List<GameData> gdBattleCatList;
    /// <summary>
    /// The team sent to battle: SureToEnterTower sends the string form of each CatID value. No
    /// method in this class adds to it, so callers outside it fill this and gdBattleCatList.
    /// </summary>
    [HideInInspector]
	public Dictionary<GameData, CatID> dicBattleCatList;

    [HideInInspector]
	public List<GameData> gdLookCatList;
    [HideInInspector]
	public Dictionary<GameData, CatID> dicLookCatList;

    [HideInInspector]
	public List<GameData> gdOtherCatList;
    [HideInInspector]
	public Dictionary<GameData, CatID> dicOtherCatList;
	
	// Use this for initialization
	void Start ()
	{
		// The labels get their font and text before the grids are built.
		InitFont();
		InitUI();
	}
	
	public void HideUI()
	{
		// Hides this panel and the three list views found in Awake. The spawned items are
		// destroyed separately by GC in OnClickClose.
		NGUITools.SetActive(this.gameObject, false);
		NGUITools.SetActive(BattleList.gameObject, false);
		NGUITools.SetActive(LookList.gameObject, false);
		NGUITools.SetActive(LookOtherList.gameObject, false);
	}

    public void InitFont()
    {
        // Each label needs both the shared font and its material, or the TextMesh renders with the
        // wrong texture.
        txt_Tittle.font = Global.i.nFont;
        txt_Tittle.renderer.material = Global.i.nFontMat;
        txt_Tittle.text = LocalLang.Battle.Battle_OrganizeTeam;

        txt_Choice.font = Global.i.nFont;
        txt_Choice.renderer.material = Global.i.nFontMat;
        txt_Choice.text = LocalLang.Battle.Battle_ChooseFriend;

        txt_Brother.font = Global.i.nFont;
        txt_Brother.renderer.material = Global.i.nFontMat;
        txt_Brother.text = LocalLang.Battle.Battle_Brother;

        txt_OK.font = Global.i.nFont;
        txt_OK.renderer.material = Global.i.nFontMat;
        txt_OK.text = LocalLang.Battle.Battle_Ok;
    }
	
	public void OnClickClose()
	{
		// Reopens the battle choice screen and clears the cursor on BattleBeforeUI, then frees the
		// spawned items and store resources.
		HideUI();
		BattleChoice.OpenUI();
		BattleBeforeUI.i.uiCursor.Clear();
		
		GC();
	}
	
	/// <summary>
	/// 释放资源
	/// </summary>
	void GC()
	{
		// Destroys the item objects and then empties the object lists, so the next InitUI starts
		// with no stale references. The data lists and dictionaries keep their contents.
		GCItem();
		
		battleCatList.Clear();
		lookCatList.Clear();
		lookOtherCatList.Clear();
		
		Store.i.ClearRes();
	}
	
	static CancelFunction mp;
	
	public void OnClickMidlePanel()
	{
		
	}
	
	public void OnClickOk()
	{
		// An empty team is rejected before any resource or money check.
		if(dicBattleCatList.Count == 0)
		{
			NoticeUi.iNote(LocalLang.Battle.need_choose_persion);
			return;
		}
		
		if(!LoadMgr.i.IsLoadResourceComplete(ResourceModule.RM_BATTLE))
		{
			NoticeUi.iNote(LocalLang.Battle.down_load_resource);
			return;
		}
		
		GameData sltGD = DataFactory.GetData<GameData>(DogMgr.mySltName);
		// The life property of the selected dog decides whether a confirmation comes first. Bad,
		// Good and Normal all show message "10311" with the percent from CatLifeProPercent. For
		// example, a value of 0.5 is shown as "50%". Any other value enters directly.
		CatLifeProperties pro = ClientBattleManager.i.GetCatLifeProperties(sltGD);
		
		if(pro == CatLifeProperties.Bad)
		{
			MsgConfirmUI.i.Alert(true, v =>
			                     {
				SureToEnterTower(pro);
			}, null, "10311", ((BattleDataCons.CatLifeProPercent[pro] * 100)+ "%"));
		}
		else if(pro == CatLifeProperties.Good)
		{
			MsgConfirmUI.i.Alert(true, v =>
			                     {
				SureToEnterTower(pro);
			}, null, "10311", BattleDataCons.CatLifeProPercent[pro] * 100 + "%");
		}
		else if(pro == CatLifeProperties.Normal)
		{
			MsgConfirmUI.i.Alert(true, v =>
			                     {
				SureToEnterTower(pro);
			}, null, "10311", BattleDataCons.CatLifeProPercent[pro] * 100 + "%");
		}
		else
		{
			SureToEnterTower(pro);
		}
	}
	
	void SureToEnterTower(CatLifeProperties pro)
	{
		// Collects the battle team's CatIDs as strings, the form RequestBattle takes.
		ArrayList al = new ArrayList();
		
		foreach(var v in dicBattleCatList)
		{
			al.Add(v.Value.ToString());
		}
		
		// Three tiers by today's tower count: at or above MAX_BUY_TOWER_TIMES entry is refused, at
		// or above MAX_TOWER_TIMES it costs a ticket or bones, and below that it is free.
		if(DataFactory.MyUserData.userBattleData.TodayTowerCount >= BattleDataCons.MAX_BUY_TOWER_TIMES)
		{
			NoticeUi.iNote(LocalLang.Battle.cant_buy_count);
		}
		else
		{
			if(DataFactory.MyUserData.userBattleData.TodayTowerCount >=BattleDataCons.MAX_TOWER_TIMES)
			{
				if(DataFactory.MyUserData.userBattleData.HasTowerTicket())
				{
					// The ticket is fetched once for the request and again inside the confirm
					// callback. The instance fetched there is the one removed from the local bag
					// list after the request.
					BagItem tk = DataFactory.MyUserData.userBattleData.GetTowerTicket();
					MsgConfirmUI.i.Alert(true, v =>
					                     {
						BagItem tempTk = DataFactory.MyUserData.userBattleData.GetTowerTicket();
						ClientBattleManager.i.RequestBattle(al, BattleChoice.i.cur_Floor, BattleChoice.i.tdf, tk);
						DataFactory.MyUserData.userBattleData.bagList.Remove(tempTk);
						
						LevelBattleSceneGc();
					}, v1 =>
					                     {
						// The second callback also requests the battle, without passing a ticket.
						ClientBattleManager.i.RequestBattle(al, BattleChoice.i.cur_Floor, BattleChoice.i.tdf);
						LevelBattleSceneGc();
					}, "10308");
				}
				else
				{
					// The cost grows with each paid entry. For example, if MAX_TOWER_TIMES were 3
					// and the count were 4, the cost would be (4 - 3 + 1) = 2 times
					// BUY_TOWER_BONE_INCREMENT, and the next line caps it at BUY_TOWER_MAX_BONE.
					int bone = (DataFactory.MyUserData.userBattleData.TodayTowerCount -BattleDataCons.MAX_TOWER_TIMES + 1)* BattleDataCons.BUY_TOWER_BONE_INCREMENT;
					bone = bone > BattleDataCons.BUY_TOWER_MAX_BONE ? BattleDataCons.BUY_TOWER_MAX_BONE : bone;
					MsgConfirmUI.i.Alert(true, v =>
					                     {
						// The balance is checked only after the player confirms. If it is short,
						// alert "10042" is shown and no battle is requested.
						if(bone > DataFactory.MyUserData.allRMB)
						{
							MsgConfirmUI.i.Alert("10042");
							return;
						}
						
						ClientBattleManager.i.RequestBattle(al, BattleChoice.i.cur_Floor, BattleChoice.i.tdf);
						
						LevelBattleSceneGc();
					}, v1 =>
					                     {}, "10291", bone.ToString());
				}
			}
			else
			{
				ClientBattleManager.i.RequestBattle(al, BattleChoice.i.cur_Floor, BattleChoice.i.tdf);
				LevelBattleSceneGc();
			}
		}
	}
	
	void LevelBattleSceneGc()
	{
		// Turns on the dark overlay, then closes this screen (which also frees its items) and the
		// battle choice screen.
		DarkUi.i.isAct = true;
		OnClickClose();
		BattleChoice.i.OnClickClose();
	}
	
	public void InitBattlePanel()
	{
		int temp = 0;
		// The panel is turned on before items are added, because GCItem turns all three panels
		// off.
		NGUITools.SetActive(BattlePanel.gameObject, true);
		if(gdBattleCatList.Count != 0)
		{
			
			foreach(var v in gdBattleCatList)
			{
				temp ++;
				
				// Each clone is set up the same way. It is parented under the grid and given the
				// panel's layer so the panel's camera draws it. It gets that grid's drag camera so
				// dragging it scrolls the list. Its transform is reset to identity, and its
				// UIButtonMessage targets this object.
				GameObject go = (GameObject)GameObject.Instantiate(CatPrefab);
				go.transform.parent = BattlePanel;
				go.layer=BattlePanel.gameObject.layer;
				go.GetComponent<UIDragCamera>().draggableCamera = battleMoveCam;
				go.transform.localPosition = Vector3.zero;
				go.transform.localEulerAngles = Vector3.zero;
				go.transform.localScale = Vector3.one;
				go.GetComponent<UIButtonMessage>().target = this.gameObject;
				go.GetComponent<TeamItem>().teamType = TeamInfo.TeamType.OnBattle;
				
				// Index 1 marks one of the player's own dogs and 2 any other dog. OnClickItem
				// reads it to choose the green or orange background.
				if(DataFactory.MyUserData.dogDict.ContainsValue(v))
				{
					go.GetComponent<TeamItem>().index = 1;
				}
				else
				{
					go.GetComponent<TeamItem>().index = 2;
				}
				
				TeamItem.i.InitItem(v);
				battleCatList.Add(go);
			}
		}
		
		// At most one empty slot is added: with 0 or 1 members the grid shows one blank, and with
		// 2 or more it shows none.
		if(temp < 2)
		{
			GameObject go = (GameObject)GameObject.Instantiate(CatPrefab);
			go.transform.parent = BattlePanel;
			go.layer=BattlePanel.gameObject.layer;
			go.GetComponent<UIDragCamera>().draggableCamera = battleMoveCam;
			go.transform.localPosition = Vector3.zero;
			go.transform.localEulerAngles = Vector3.zero;
			go.transform.localScale = Vector3.one;
			go.GetComponent<UIButtonMessage>().target = this.gameObject;
			go.GetComponent<TeamItem>().teamType = TeamInfo.TeamType.OnBattle;
			
			TeamItem.i.InitItem(null);
			
			battleCatList.Add(go);
		}
		
		// Makes the UIGrid lay out the new children instead of leaving them all stacked at zero.
		BattlePanel.GetComponent<UIGrid>().repositionNow = true;
	}
	
	public void InitLookPanel()
	{
		int temp = 0;
		NGUITools.SetActive(LookPanel.gameObject, true);
		// Shows every dog in the player's dogDict and pads the grid to at least four slots. For
		// example, 1 dog gives 3 blanks and 5 dogs give none.
		foreach(var v in DataFactory.MyUserData.dogDict.Values)
		{
			temp ++;
			GameObject go = (GameObject)GameObject.Instantiate(CatPrefab);
			go.transform.parent = LookPanel;
			go.layer=LookPanel.gameObject.layer;
			go.GetComponent<UIDragCamera>().draggableCamera = LookMoveCam;
			go.transform.localPosition = Vector3.zero;
			go.transform.localEulerAngles = Vector3.zero;
			go.transform.localScale = Vector3.one;
			go.GetComponent<UIButtonMessage>().target = this.gameObject;
			go.GetComponent<TeamItem>().teamType = TeamInfo.TeamType.Self;
			
			TeamItem.i.InitItem(v);
			lookCatList.Add(go);
			
			//记录数据
			if(!gdLookCatList.Contains(v))
			{
				CatID catid = new CatID(DataFactory.MyUserId, v.dogId);
				gdLookCatList.Add(v);
				dicLookCatList.Add(v,catid);
			}
		}
		
		if(temp < 4)
		{
			for(int i = 0; i < 4 - temp; i ++)
			{
				GameObject go = (GameObject)GameObject.Instantiate(CatPrefab);
				go.transform.parent = LookPanel;
				go.layer=LookPanel.gameObject.layer;
				go.GetComponent<UIDragCamera>().draggableCamera = LookMoveCam;
				go.transform.localPosition = Vector3.zero;
				go.transform.localEulerAngles = Vector3.zero;
				go.transform.localScale = Vector3.one;
				go.GetComponent<UIButtonMessage>().target = this.gameObject;
				go.GetComponent<TeamItem>().teamType = TeamInfo.TeamType.Self;
				
				TeamItem.i.InitItem(null);
				lookCatList.Add(go);
			}
		}
		
		LookPanel.GetComponent<UIGrid>().repositionNow = true;
	}
	
	public void InitLookOtherPanel()
	{
		NGUITools.SetActive(LookOtherPanel.gameObject, true);
		
		GameData myGd=DataFactory.GetData<GameData>(DogMgr.mySltName);
		// Looks up the servants of the currently selected dog for this user.
		dicServant = ClientBattleManager.i.GetServantList(DataFactory.MyGameData.UserId, myGd.dogId);
		
		int temp = 0;
		foreach(var v in dicServant)
		{
			temp ++;
			GameObject go = (GameObject)GameObject.Instantiate(CatPrefab);
			go.transform.parent = LookOtherPanel;
			go.layer=LookOtherPanel.gameObject.layer;
			go.GetComponent<UIDragCamera>().draggableCamera = LookOtherCam;
			go.transform.localPosition = Vector3.zero;
			go.transform.localEulerAngles = Vector3.zero;
			go.transform.localScale = Vector3.one;
			go.GetComponent<UIButtonMessage>().target = this.gameObject;
			
			GameData gd;
			// Prefers the servant data cached on the selected dog's battle data and falls back to
			// DataFactory for servants not cached there.
			if(myGd.battleData.servantData.servantGameData.ContainsKey(v.Key))
			{
				gd=myGd.battleData.servantData.servantGameData[v.Key];
			}
			else
			{
				gd=DataFactory.GetGameData(v.Key.userId, v.Key.index);
			}
			
			
			go.GetComponent<TeamItem>().teamType = TeamInfo.TeamType.Servant;
			TeamItem.i.InitItem(gd);
			
			
			lookOtherCatList.Add(go);
			
			// Records each servant once, keyed by the same CatID the server list used.
			if(!gdOtherCatList.Contains(gd))
			{
				gdOtherCatList.Add(gd);
				dicOtherCatList.Add(gd, v.Key);
			}
		}
		
		if (temp < 4)
		{
			for (int i = 0; i < 4 - temp; i++)
			{
				GameObject go = (GameObject)GameObject.Instantiate(CatPrefab);
				go.transform.parent = LookOtherPanel;
				go.layer=LookOtherPanel.gameObject.layer;
				go.GetComponent<UIDragCamera>().draggableCamera = LookOtherCam;
				go.transform.localPosition = Vector3.zero;
				go.transform.localEulerAngles = Vector3.zero;
				go.transform.localScale = Vector3.one;
				go.GetComponent<UIButtonMessage>().target = this.gameObject;
				go.GetComponent<TeamItem>().teamType = TeamInfo.TeamType.Servant;
				
				TeamItem.i.InitItem(null);
				lookOtherCatList.Add(go);
			}
		}
		
		LookOtherPanel.GetComponent<UIGrid>().repositionNow = true;
	}
	
	public void InitUI()
	{
		// GCItem runs first to destroy old items and turn off every panel. Each Init method then
		// turns its own panel back on.
		GCItem();
		InitLookPanel();
		InitLookOtherPanel();
		InitBattlePanel();
	}
	
	public void GCItem()
	{
		// The lists are not emptied here, so already destroyed entries can remain. The null test
		// skips entries that compare equal to null.
		if(lookCatList.Count != 0)
		{
			foreach(var v in lookCatList)
			{
				if(v != null)
				{
					Tool.Destroy(v);
				}
			}
		}
		
		if(battleCatList.Count != 0)
		{
			foreach(var v in battleCatList)
			{
				if(v != null)
				{
					Tool.Destroy(v);
				}
			}
		}
		
		if(lookOtherCatList.Count != 0)
		{
			foreach(var v in lookOtherCatList)
			{
				if(v != null)
				{
					Tool.Destroy(v);
				}
			}
		}
		// Leaves all three panels off. Callers that rebuild must reactivate them, as every Init
		// and Fresh method does.
		setPanelAwake(false);
	}
	
	public void FreshLookPanel()
	{
		// GCItem clears all three grids, not just this one. FreshPanel therefore calls this method
		// first, before the battle and servant grids are rebuilt.
		GCItem();
		NGUITools.SetActive(LookPanel.gameObject, true);
		int temp = 0;
		if(gdLookCatList.Count != 0)
		{
			// Rebuilds from the recorded gdLookCatList rather than from dogDict, so the grid shows
			// the stored list contents.
			foreach(var v in gdLookCatList)
			{
				temp ++;
				
				GameObject go = (GameObject)GameObject.Instantiate(CatPrefab);
				go.transform.parent = LookPanel;
				go.layer=LookPanel.gameObject.layer;
				go.GetComponent<UIDragCamera>().draggableCamera = LookMoveCam;
				go.transform.localPosition = Vector3.zero;
				go.transform.localEulerAngles = Vector3.zero;
				go.transform.localScale = Vector3.one;
				go.GetComponent<UIButtonMessage>().target = this.gameObject;
				go.GetComponent<TeamItem>().teamType = TeamInfo.TeamType.Self;
				
				TeamItem.i.InitItem(v);
				lookCatList.Add(go);
			}
		}
		
		if(temp < 4)
		{
			for(int i = 0; i < 4 - temp; i ++)
			{
				GameObject go = (GameObject)GameObject.Instantiate(CatPrefab);
				go.transform.parent = LookPanel;
				go.layer=LookPanel.gameObject.layer;
				go.GetComponent<UIDragCamera>().draggableCamera = LookMoveCam;
				go.transform.localPosition = Vector3.zero;
				go.transform.localEulerAngles = Vector3.zero;
				go.transform.localScale = Vector3.one;
				go.GetComponent<UIButtonMessage>().target = this.gameObject;
				go.GetComponent<TeamItem>().teamType = TeamInfo.TeamType.Self;
				
				TeamItem.i.InitItem(null);
				lookCatList.Add(go);
			}
		}
		
		LookPanel.GetComponent<UIGrid>().repositionNow = true;
	}
	
	/// <summary>
	/// Unlike InitBattlePanel, this adds no empty slot and does not call GCItem itself.
	/// </summary>
	public void FreshBattlePanel()
	{
		int temp = 0;
		NGUITools.SetActive(BattlePanel.gameObject, true);
		if(gdBattleCatList.Count != 0)
		{
			
			foreach(var v in gdBattleCatList)
			{
				temp ++;
				
				GameObject go = (GameObject)GameObject.Instantiate(CatPrefab);
				go.transform.parent = BattlePanel;
				go.layer=BattlePanel.gameObject.layer;
				go.GetComponent<UIDragCamera>().draggableCamera = battleMoveCam;
				go.transform.localPosition = Vector3.zero;
				go.transform.localEulerAngles = Vector3.zero;
				go.transform.localScale = Vector3.one;
				go.GetComponent<UIButtonMessage>().target = this.gameObject;
				go.GetComponent<TeamItem>().teamType = TeamInfo.TeamType.OnBattle;
				
				if(DataFactory.MyUserData.dogDict.ContainsValue(v))
				{
					go.GetComponent<TeamItem>().index = 1;
				}
				else
				{
					go.GetComponent<TeamItem>().index = 2;
				}
				
				TeamItem.i.InitItem(v);
				battleCatList.Add(go);
			}
		}
		
		BattlePanel.GetComponent<UIGrid>().repositionNow = true;
	}
	
	public void FreshLookOtherPanel()
	{	
		//对自己的服务器狗数据做一次更新
		for(int i=0;i<gdOtherCatList.Count;i++)
		{
			if( gdOtherCatList[i].type==DogType.Servant)
			{
				GameData gd=DataFactory.GetData<GameData>(DogMgr.mySltName);
				CatID id=new CatID(gdOtherCatList[i].UserId,gdOtherCatList[i].dogId);
				if(gd.battleData !=null && gd.battleData.servantData.servantGameData.ContainsKey(id))
				{
					gdOtherCatList[i]=gd.battleData.servantData.servantGameData[id];
				}
			}
		}
		
		int temp = 0;
		NGUITools.SetActive(LookOtherPanel.gameObject, true);
		if(gdOtherCatList.Count != 0)
		{
			foreach(var v in gdOtherCatList)
			{
				temp ++;
				
				GameObject go = (GameObject)GameObject.Instantiate(CatPrefab);
				go.transform.parent = LookOtherPanel;
				go.layer=LookOtherPanel.gameObject.layer;
				go.GetComponent<UIDragCamera>().draggableCamera = LookOtherCam;
				go.transform.localPosition = Vector3.zero;
				go.transform.localEulerAngles = Vector3.zero;
				go.transform.localScale = Vector3.one;
				go.GetComponent<UIButtonMessage>().target = this.gameObject;
				go.GetComponent<TeamItem>().teamType = TeamInfo.TeamType.Servant;
				TeamItem.i.InitItem(v);
				lookOtherCatList.Add(go);
			}
		}
		
		if(temp < 4)
		{
			for(int i = 0; i < 4 - temp; i ++)
			{
				GameObject go = (GameObject)GameObject.Instantiate(CatPrefab);
				go.transform.parent = LookOtherPanel;
				go.layer=LookOtherPanel.gameObject.layer;
				go.GetComponent<UIDragCamera>().draggableCamera = LookOtherCam;
				go.transform.localPosition = Vector3.zero;
				go.transform.localEulerAngles = Vector3.zero;
				go.transform.localScale = Vector3.one;
				go.GetComponent<UIButtonMessage>().target = this.gameObject;
				go.GetComponent<TeamItem>().teamType = TeamInfo.TeamType.Servant;
				
				TeamItem.i.InitItem(null);
				lookOtherCatList.Add(go);
			}
		}
		
		LookOtherPanel.GetComponent<UIGrid>().repositionNow = true;
	}
	
	public void FreshPanel()
	{
		FreshLookPanel();
		FreshBattlePanel();
		FreshLookOtherPanel();
	}
	
	public void setPanelAwake(bool awake)
	{
		// Turns all three panels on or off together.
		NGUITools.SetActive(LookPanel.gameObject, awake);
		NGUITools.SetActive(BattlePanel.gameObject, awake);
		NGUITools.SetActive(LookOtherPanel.gameObject, awake);
	}
	
	public void OnClickItem(GameObject go)
	{
		// Reads the clicked item's data, its selection child object, and its grid type.
		GameData g = go.GetComponent<TeamItem>().gameData;
		GameObject item = go.GetComponent<TeamItem>().item.gameObject;
		TeamInfo.TeamType t = go.GetComponent<TeamItem>().teamType;
		
		// Deselects the previous item only when a different one is clicked. It hides that item's
		// selection child and restores the background by type: green for own dogs, orange for
		// servants, and for battle items green when index is 1, otherwise orange.
		if(tempItem != null && tempItem != item)
		{
			NGUITools.SetActive(tempItem, false);
			
			TeamInfo.TeamType temp = tempGameObject.GetComponent<TeamItem>().teamType;
			if(temp == TeamInfo.TeamType.Self)
			{
				tempGameObject.GetComponent<TeamItem>().bg.GetComponent<UISprite>().spriteName = "greenbg";
			}
			else if(temp == TeamInfo.TeamType.Servant)
			{
				tempGameObject.GetComponent<TeamItem>().bg.GetComponent<UISprite>().spriteName = "orangebg";
			}
			else if(temp == TeamInfo.TeamType.OnBattle)
			{
				if(tempGameObject.GetComponent<TeamItem>().index == 1)
				{
					tempGameObject.GetComponent<TeamItem>().bg.GetComponent<UISprite>().spriteName = "greenbg";
				}
				else
				{
					tempGameObject.GetComponent<TeamItem>().bg.GetComponent<UISprite>().spriteName = "orangebg";
				}
			}
		}
		
		// An empty slot deselects the previous item but is not itself selected. tempItem still
		// points at the now hidden previous item.
		if(g == null)
		{
			return;
		}
		
		if(t == TeamInfo.TeamType.Self)
		{
			go.GetComponent<TeamItem>().bg.GetComponent<UISprite>().spriteName = "selectGreen";
		}
		else if(t == TeamInfo.TeamType.Servant)
		{
			go.GetComponent<TeamItem>().bg.GetComponent<UISprite>().spriteName = "selectOrange";
		}
		else if(t == TeamInfo.TeamType.OnBattle)
		{
			if(go.GetComponent<TeamItem>().index == 1)
			{
				go.GetComponent<TeamItem>().bg.GetComponent<UISprite>().spriteName = "selectGreen";
			}
			else
			{
				go.GetComponent<TeamItem>().bg.GetComponent<UISprite>().spriteName = "selectOrange";
			}
		}
		
		// Shows the selection child and stores it with its item, so the next click can undo this
		// highlight.
		NGUITools.SetActive(item, true);
		tempItem = item;
		tempGameObject = go;
	}
}

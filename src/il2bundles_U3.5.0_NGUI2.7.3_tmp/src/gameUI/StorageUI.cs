/*
 * Shows a single panel that lists entries from StorageMgr.storageDic, with keys 1 and 2 feeding
 * the right-hand floor list and key 100 feeding the left-hand storage list, plus a Lingyang tab
 * that takes a code. OpenUI loads the "storage" scene additively when no instance exists. Awake
 * then registers the instance, and Start sets fonts before calling SetActive(true), which fills
 * the lists and switches to the Lingyang tab. InitPanelList reuses existing child rows,
 * instantiates the prefab for extra rows and hides leftover rows. The ok button asks for
 * confirmation through TipDlg, and accepting calls SetStorageCallBack, which sends through
 * StorageMgr and destroys the panel.
 */
using UnityEngine;
using System.Collections.Generic;

public class StorageUI : MonoBehaviour {
	static StorageUI _i;
	public static StorageUI i { get { return _i; } }
	public GameObject prefab;
	public Transform firstFloor;
	public Transform secondFloor;
	
	public Transform close;
	public TextMesh title;
	public TextMesh storageFlag;
	public TextMesh stroageCap;
	public TextMesh floorDogNum;
	public Transform ok;
	
	public Transform rightListParent;
	public Transform leftListParent;
	
	public Transform tfBtnStore;
	public Transform tfBtnLingyang;
	public Transform tfRightList;
	public Transform tfLeftList;
	public Transform tfLingyang;
	public TextMesh txtLYDes;
	public TextMesh txtLYLbl;
	public TextMesh txtBtnOK;
	public YxInput lyInput;
	
	[HideInInspector]
	public GameObject selectedObj;
	
	void Awake () {
		_i = this;
		// Reparenting under Global's transform keeps the panel in the same hierarchy as the rest
		// of the UI.
		transform.parent = Global.i.transform;
	}

	// Use this for initialization
	void Start () {
		InitFont();
		// SetActive(true) runs FreshUI and then OnClickLingyang, so the panel first opens on the
		// Lingyang tab with the lists filled but hidden.
		SetActive(true);
	}
	
	void InitFont () {
		title.font = Global.i.btnFont;
		title.renderer.material = Global.i.btnMat;
		title.text = LocalLang.DOG_MGR;
		
		storageFlag.font = Global.i.nFont;
		storageFlag.renderer.material = Global.i.nFontMat;
		storageFlag.text = LocalLang.FixUi.tip_storage;
		
		
		stroageCap.font = Global.i.nFont;
		stroageCap.renderer.material = Global.i.nFontMat;
		
		floorDogNum.font = Global.i.nFont;
		floorDogNum.renderer.material = Global.i.nFontMat;
		
		txtLYDes.font = Global.i.nFont;
		txtLYDes.renderer.material = Global.i.nFontMat;
		txtLYDes.text = LocalLang.BabyConst.INPUT_CODE_DES;
		
		txtLYLbl.font = Global.i.nFont;
		txtLYLbl.renderer.material = Global.i.nFontMat;
		txtLYLbl.text = LocalLang.BabyConst.INPUT_CODE_PRE;
		
		txtBtnOK.font = Global.i.nFont;
		txtBtnOK.renderer.material = Global.i.nFontMat;
		txtBtnOK.text = LocalLang.UITxtConst.BTNOK;
		
		lyInput.label.font = Global.i.nFont;
		lyInput.label.renderer.material = Global.i.nFontMat;
		lyInput.label.text = string.Empty;
	}
	
	public UIDraggableCamera leftMoveCamera;
	public UIDraggableCamera rightMoveCamera;
	
	[HideInInspector]
	public bool isAct
	{
		get
		{
			// OpenUI reads this flag to show a hidden instance again instead of loading the scene
			// a second time.
			return gameObject.active;
		}
	}
	
	
	public static void OpenUI () {
		// UnityEngine.Object's overloaded == treats a destroyed object as null, so after GC
		// destroys the panel this branch reloads the scene.
		if (_i == null) {
			Application.LoadLevelAdditive("storage");
		} else if (!i.isAct) {
			i.SetActive(true);
		}
	}
	
	public void SetActive (bool isShow) {
		NGUITools.SetActive(gameObject, isShow);
		if (isShow) {
			FreshUI();
			// OnClickLingyang runs after FreshUI, so its tab sprites and visibility replace the
			// store-tab state that FreshUI has just set.
			OnClickLingyang();
		}
	}
	
	public void FreshUI () {
		// The floor is reset on every refresh, so the panel always reopens on floor 1 whatever
		// floor was selected before.
		StorageMgr.i.floor = 1;
		FreshFirstFloor();
		FreshStorage();
		
		firstFloor.GetComponentInChildren<UISprite>().spriteName = "1up";
		secondFloor.GetComponentInChildren<UISprite>().spriteName = "2down1";
		
		tfBtnLingyang.Find("Background").GetComponent<UISlicedSprite>().spriteName = "inbgtopon";
		tfBtnStore.Find("Background").GetComponent<UISlicedSprite>().spriteName = "inbgtop";
		
		Tool.NGUIActive(false, tfLingyang);
	}
	
	public void FreshFirstFloor() {
		// Rows are reused and given new data, so a kept selection would point at a row that now
		// shows a different entry.
		selectedObj = null;
		InitPanelList(StorageMgr.i.storageDic[1], rightListParent, rightMoveCamera);
		FreshFirstFCapTxt();
	}
	
	public void FreshSecondFloor() {
		selectedObj = null;
		InitPanelList(StorageMgr.i.storageDic[2], rightListParent, rightMoveCamera);
		FreshSecondFCapTxt();
	}
	
	public void FreshStorage() {
		selectedObj = null;
		InitPanelList(StorageMgr.i.storageDic[100], leftListParent, leftMoveCamera);
		FreshStorageCapTxt();
	}
	
	public void OnClickButtons (GameObject t) {
		// t is the clicked button object, and each branch matches it by its transform.
		if (t.transform == firstFloor) {
			StorageMgr.i.floor = 1;
			
			firstFloor.GetComponentInChildren<UISprite>().spriteName = "1up";
			secondFloor.GetComponentInChildren<UISprite>().spriteName = "2down1";
			FreshFirstFloor();
			
		} else if (t.transform == secondFloor) {
			// When only one floor exists, the floor, sprites and list stay as they are and only a
			// prompt is shown.
			if (DataFactory.MyUserData.OnlyOneFloor) {
				TipDlg.i.AlertMsg(
					LocalLang.CommConst.STR_PROMPT, 
					LocalLang.NOT_OPEN_2_FLOOR,
					LocalLang.OK);
			} else {
				StorageMgr.i.floor = 2;
				
				firstFloor.GetComponentInChildren<UISprite>().spriteName = "1up1";
				secondFloor.GetComponentInChildren<UISprite>().spriteName = "2down";
				FreshSecondFloor();
			}
			
		} else if (t.transform == ok) {
			// Confirmation is refused while both floor lists are empty.
			if (StorageMgr.i.storageDic[1].Count + StorageMgr.i.storageDic[2].Count == 0) {
				TipDlg.i.AlertMsg(
					LocalLang.CommConst.STR_PROMPT, 
					LocalLang.STORAGE_ONLY_ONE,
					LocalLang.OK);
				
			} else {
				int storageCap = StorageMgr.i.storageDic[100].Count - DataFactory.MyUserData.storage_maxdogs;
				string msgTip = LocalLang.STORAGE_CLICK_OK;
				// For example, expire3DayCnt 3 with liveDogCnt 2 shows the recycle tip instead of
				// the default confirmation text.
				if (DataFactory.MyUserData.expire3DayCnt > DataFactory.MyUserData.liveDogCnt) {
					msgTip = LocalLang.STORAGE_RECYCLE_TIPS;
				}
				
				// Only the OK button has a callback, so cancelling just closes the dialog and
				// leaves the lists unchanged.
				TipDlg.i.AlertMsg(
					LocalLang.CommConst.STR_PROMPT, 
					msgTip,
					LocalLang.OK,
					LocalLang.UITxtConst.BTNCANCEL,
					new BtnClickCall(SetStorageCallBack),null, null,null);
			}
		} else if (t.transform == close) {
			// Close restores layers through StorageMgr and destroys the panel without sending
			// anything.
			StorageMgr.i.SetOriginalLayer();
			GC();
		} 
		
		
	}
	
	public void SetStorageCallBack(object param) {
		// The send happens before the panel is destroyed, and the task counter runs after both.
		StorageMgr.i.SendMsg(false);
		GC();
		
		// 放进仓库
		TaskManager.TaskExecute(38, 1);
	}
	
	public void FreshStorageCapTxt() {
		// For example, 3 stored entries with storage_maxdogs 10 reads "<label>:3/10".
		stroageCap.text = LocalLang.STORAGE_CAP + ":" + 
			StorageMgr.i.storageDic[100].Count + "/" + DataFactory.MyUserData.storage_maxdogs;
	}
	
	public void FreshFirstFCapTxt() {
		string str = string.Empty;
		// The limit is liveDogCnt minus the other floor's count, capped at 5. For example,
		// liveDogCnt 7 with 4 on floor 2 gives "/3", while liveDogCnt 12 with 3 on floor 2 gives
		// "/5".
		if (DataFactory.MyUserData.liveDogCnt - StorageMgr.i.storageDic[2].Count >= 5) {
			str = "5";
		}else {
			str = (DataFactory.MyUserData.liveDogCnt - StorageMgr.i.storageDic[2].Count).ToString();
		}
		
		floorDogNum.text = LocalLang.CARRY_NUM + ":" + 
			StorageMgr.i.storageDic[1].Count + "/" + str;
	}
	
	public void FreshSecondFCapTxt () {
		string str = string.Empty;
		// Same capping as FreshFirstFCapTxt, with the two floors swapped.
		if (DataFactory.MyUserData.liveDogCnt - StorageMgr.i.storageDic[1].Count >= 5) {
			str = "5";
		}else {
			str = (DataFactory.MyUserData.liveDogCnt - StorageMgr.i.storageDic[1].Count).ToString();
		}
		
		floorDogNum.text = LocalLang.CARRY_NUM + ":" + 
			StorageMgr.i.storageDic[2].Count + "/" + str;
	}
	
	void InitPanelList (List<GameData> s , Transform listviewParent, UIDraggableCamera moveCamera) {
		// For null or empty data, every row is hidden and returned to the origin, and the method
		// returns before the grid reposition and camera reset.
		if (s == null || s.Count == 0) {
			for (int j = 0; j < listviewParent.GetChildCount(); j++) {
				NGUITools.SetActive(listviewParent.GetChild(j).gameObject, false);
				
				listviewParent.GetChild(j).localPosition = Vector3.zero;
			}
			
			return;
		}
		
		int childCnt = listviewParent.GetChildCount();
		for (int i = 0; i < childCnt; i++) {
			// All existing rows are activated and zeroed first, so that UIGrid.Reposition lays
			// them out again from scratch.
			NGUITools.SetActive(listviewParent.GetChild(i).gameObject, true);
			
			listviewParent.GetChild(i).localPosition = Vector3.zero;
		}
		
		int itemDataCnt = s.Count;
		for ( int i = 0; i < itemDataCnt; i++ ) {
			Transform t = null;
			// childCnt was read before this loop, so indexes at or beyond it need a newly
			// instantiated row.
			if( i >= childCnt ) {
				t = null;
				AddPanelListItem(null, s[i], listviewParent);
			}
			else {
				t = listviewParent.GetChild(i);
				AddPanelListItem(t.gameObject, s[i], listviewParent);
			}
		}
		// Surplus rows are hidden rather than destroyed, so a later, longer list can reuse them.
		for (int i = itemDataCnt; i < childCnt; i ++) {
			NGUITools.SetActive(listviewParent.GetChild(i).gameObject, false);
		}
		listviewParent.GetComponent<UIGrid>().Reposition();
		
		SpringPosition sp = listviewParent.GetComponent<SpringPosition>();
		if (sp != null) {
			// Disabling SpringPosition stops an ongoing spring animation from moving the grid
			// after it has been laid out again.
			sp.enabled = false;
		}
		
		// Returning the drag camera to its origin scrolls the list back to its start.
		moveCamera.transform.localPosition = Vector3.zero;
	}
	
	void AddPanelListItem( GameObject item, GameData data, Transform t ) {
		if( item == null ) {
			item = Instantiate(prefab) as GameObject;
			// Assigning a parent keeps the world transform, which is why local scale, position and
			// rotation are reset right after it.
			item.transform.parent = t;
			item.transform.localScale = Vector3.one;
			item.transform.localPosition = Vector3.zero;
			item.transform.localEulerAngles= Vector3.zero;
		}
		
		item.transform.localScale = Vector3.one;
		
		// The whole row hierarchy takes the list's layer, so every child matches the list it now
		// belongs to.
		SetLayer(item, t.gameObject.layer);
		
		var info = item.GetComponent<UIButtonMessage>();
		info.target = this.gameObject;
		// NGUI sends the click to ClickItem on this panel, passing the row's GameObject.
		info.functionName ="ClickItem";
		
		var camera = item.GetComponent<UIDragCamera>();
		
		var lia = item.GetComponent<StorageItem>();
		lia.gameData = data;
		
		// Each row's drag is bound to its own list's camera, and its state is 0 for the right list
		// and 100 for the left list.
		if (t == rightListParent) {
			camera.draggableCamera = rightMoveCamera;
			lia.state = 0;
		} else if (t == leftListParent) {
			camera.draggableCamera = leftMoveCamera;
			lia.state = 100;
		}
		
		// InitUI runs only after gameData and state are set, and Selected(false) clears any
		// highlight left from the row's earlier use.
		lia.InitUI();
		lia.Selected(false);
	}
	
	/// <summary>
	/// Keeps one selection at a time: the previous row is unhighlighted before the clicked row is
	/// highlighted, even when both are the same row.
	/// </summary>
	void ClickItem(GameObject obj){
		StorageItem lia = null;
		if ( selectedObj != null ) {
        	lia = selectedObj.GetComponent<StorageItem>();
        	lia.Selected( false );
		}
        lia = obj.GetComponent<StorageItem>();
        lia.Selected( true );
        selectedObj = obj;
    }
	
	/// <summary>
	/// Sets the layer depth-first on the object and all of its descendants.
	/// </summary>
	public void SetLayer(GameObject item, int layer){
        item.layer = layer;
        for(int i=0;i<item.transform.childCount;i++){
            SetLayer(item.transform.GetChild(i).gameObject, layer);
        }
    }
	
	// Click button lingyang
	public void OnClickLingyang () {
		// Switches to the Lingyang view: shows tfLingyang and hides the lists, counters, floor
		// buttons and ok button.
		storageFlag.text = LocalLang.UITxtConst.BTNLINGYANG;
		
		
		tfBtnLingyang.Find("Background").GetComponent<UISlicedSprite>().spriteName = "inbgtop";
		tfBtnStore.Find("Background").GetComponent<UISlicedSprite>().spriteName = "inbgtopon";
		
		Tool.NGUIActive(true, tfLingyang);
		
		Tool.NGUIActive(false, tfLeftList, tfRightList, stroageCap.transform, floorDogNum.transform,
			firstFloor, secondFloor, ok);
	}
	
	public void OnClickLYOK () {
		string code = lyInput.labelText;
		// Checks run in this order: the MAX_DOG_CNT cap, then liveDogCnt, then an empty code, and
		// only then is the Base64-encoded code sent.
		if (DataFactory.MyUserData.nowDogCntNoStore >= Constants.MAX_DOG_CNT) {
			MsgConfirmUI.i.Alert("10150", Constants.MAX_DOG_CNT.ToString());
			
		} else if (DataFactory.MyUserData.nowDogCntNoStore >= DataFactory.MyUserData.liveDogCnt) {
			// For example, nowDogCntNoStore 5 with liveDogCnt 5 starts a two-step confirmation
			// chain: InputOK, then LaterOK.
			MsgConfirmUI.i.Alert(true, 
				new OkFunction(InputOK)
				, null, "10182");
			
		} else if (CommonUtils.IsEmpty(code)) {
			MsgConfirmUI.i.Alert("10144");
			
		} else {
			BabyMng.SendMsg("4", "sc", CommonUtils.Base64Encode(code));
		}
		
		
	}
	
	void InputOK (object param) {
		MsgConfirmUI.i.Alert(true, new OkFunction(LaterOK),null, "10180");
	}
	
	void LaterOK (object param) {
		// LaterOK sends message "8" only when liveDogCnt is below MAX_DOG_CNT and allRMB is at
		// least 100.
		if (DataFactory.MyUserData.liveDogCnt >= Constants.MAX_DOG_CNT) {
			MsgConfirmUI.i.Alert("10183");
		}else if (DataFactory.MyUserData.allRMB < 100) {
			MsgConfirmUI.i.Alert("10042");
		} else {
			BabyMng.SendMsg("8");
		}
	}
	
	// Click button bank
	public void OnClickStore () {
		// UnLevel
		if (DataFactory.MyUserData.level < 30) {
			TipDlg.i.AlertMsg(LocalLang.CommConst.STR_PROMPT, 
				string.Format(LocalLang.STORAGE_OPEN_LV, 30),
				LocalLang.OK);
			return;
		}
		
		
		
		storageFlag.text = LocalLang.FixUi.tip_storage;
		
		tfBtnLingyang.Find("Background").GetComponent<UISlicedSprite>().spriteName = "inbgtopon";
		tfBtnStore.Find("Background").GetComponent<UISlicedSprite>().spriteName = "inbgtop";
		
		Tool.NGUIActive(false, tfLingyang);
		Tool.NGUIActive(true, tfLeftList, tfRightList, stroageCap.transform, floorDogNum.transform,
			firstFloor, secondFloor, ok);
		// Only the current floor is refreshed, and any floor value other than 1 or 2 leaves the
		// right list as it is.
		switch (StorageMgr.i.floor) {
		case 1:
			FreshFirstFloor();
			break;
		case 2:
			FreshSecondFloor();
			break;
		}
		FreshStorage();
	}
	
	public void GC () {
		// Destroys the registered instance's object, after which OpenUI reloads the scene.
		Destroy(_i.gameObject);
	}

}

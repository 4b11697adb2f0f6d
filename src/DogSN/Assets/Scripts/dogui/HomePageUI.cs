/*
 * Drives the family home page: a scrolling list of families, a declaration panel for the selected
 * one, and buttons to create, enter, join, search and load more. The list comes from
 * FamilyMgr.i.familiesDic under the key FamilyMgr.i.s_index, where a single space is the key for
 * the unfiltered list. FreshUI rebuilds the rows from that list, reusing existing children, and
 * selects the first row. Button and row presses arrive as messages from NGUI components, and
 * requests go out through GameUtils.SendMsg.
 */
using UnityEngine;
using System.Collections.Generic;

public class HomePageUI : MonoBehaviour
{
	/// <summary>
	/// Used both as the number of characters per line for the declaration and as the minimum player
	/// level for applying to join.
	/// </summary>
	public const int LINENUM = 20; // 没两行的字数

	public Transform t_CreateFamilyUI;

	public Transform t_listViewRoot;
	public Transform t_listView;
	
	/// <summary>
	/// Assigned in Awake, so i stays null until this object has been awake once.
	/// </summary>
	private static HomePageUI _i;
	public static HomePageUI i {
		get {
			return _i;
		}
	}

	public TextMesh txt_familyTag;
	public YxInput yx_search;
	public Transform t_search;
	public TextMesh txt_declarationTag;
	public TextMesh txt_declaration;
	public TextMesh txt_join;
	public TextMesh txt_create;
	public Transform t_join;
	public Transform t_create;

	public GameObject prefab;

	public UIDraggableCamera moveCamera;

	public Transform t_more;
	public TextMesh txt_more;
	
	private GameObject selected;
	
	public BgClose bgClose;


	public static void OpenUI() {
		if (i != null && !i.isAct)
			i.SetAwake(true);
	}

	[HideInInspector]
	public bool isAct { 
		get { 
			return gameObject.active;
		}
	}

	/// <summary>
	/// The list root is toggled together with this object, and opening always rebuilds the list
	/// from FamilyMgr.
	/// </summary>
	public void SetAwake(bool isAwake) {
		NGUITools.SetActive(gameObject, isAwake);
		NGUITools.SetActive(t_listViewRoot.gameObject, isAwake);
		if (isAwake) {
			FreshUI();
		}
	}
	
	void Awake() {
		_i = this;
	}

	void Start() {
		InitFont();
		NGUITools.SetActive(t_listViewRoot.gameObject, isAct);
		FreshUI();
	}

	public void FreshUI() {
		FreshUI(0);
	}

	//刷新狗狗圈列表时会还原到最顶端，这样让列表停在刷新前的位置
	public void FreshUI(int preCnt) {
		// When there is no list for the current key, only the more button is hidden and the rows
		// are left as they were.
		if (FamilyMgr.i.familiesDic.Count == 0 || !FamilyMgr.i.familiesDic.ContainsKey(FamilyMgr.i.s_index)) {
			NGUITools.SetActive(t_more.gameObject, false);
			return;
		}
		InitPanelList(FamilyMgr.i.familiesDic[FamilyMgr.i.s_index], t_listView, preCnt);
		if (FamilyMgr.i.familiesDic[FamilyMgr.i.s_index].Count > 0) {
			Transform firstChild = t_listView.GetChild(0);
			HFamilyItem itm = firstChild.GetComponent<HFamilyItem>();
			itm.Select(true);
			selected = firstChild.gameObject;
			SetDelcare(selected.GetComponent<HFamilyItem>().data.f_declare);
		}
		
		// The more button shows only for the unfiltered list, and only while familiesEndDic marks
		// that list as not finished.
		if(FamilyMgr.i.s_index != " ") {
			NGUITools.SetActive(t_more.gameObject, false);
		} else if (FamilyMgr.i.familiesEndDic[FamilyMgr.i.s_index]) {
			NGUITools.SetActive(t_more.gameObject, false);
		} else { 
			NGUITools.SetActive(t_more.gameObject, true);
		}
	}

	void InitFont() {
		txt_create.font = Global.i.btnFont;
		txt_create.renderer.material = Global.i.btnMat;
		txt_create.text = LocalLang.FAMILY_CREATE;
		txt_join.font = Global.i.btnFont;
		txt_join.renderer.material = Global.i.btnMat;
		txt_join.text = LocalLang.FAMILY_JOININ;
		// Players already in a family see Enter in place of Create, and the Join button is hidden.
		if(DataFactory.MyUserData.isInFamily) {
			txt_create.text = LocalLang.FAMILY_ENTER;
			NGUITools.SetActive(t_join.gameObject, false);
		}
		txt_familyTag.font = Global.i.nFont;
		txt_familyTag.renderer.material = Global.i.nFontMat;
		txt_familyTag.text = LocalLang.FAMILY_CLUB;
		txt_declaration.font = Global.i.nFont;
		txt_declaration.renderer.material = Global.i.nFontMat;
		txt_declaration.text = string.Empty;
		txt_declarationTag.font = Global.i.nFont;
		txt_declarationTag.renderer.material = Global.i.nFontMat;
		txt_declarationTag.text = LocalLang.FAMILY_DECLARATION;
		yx_search.label.font = Global.i.nFont;
		yx_search.label.renderer.material = Global.i.nFontMat;
		yx_search.label.text = string.Empty;
		txt_more.font = Global.i.nFont;
		txt_more.renderer.material = Global.i.nFontMat;
		txt_more.text = LocalLang.GET_MORE;
	}

	/// <summary>
	/// Member and family details are requested only when FamilyMgr has none stored.
	/// </summary>
	void InFamily() {
		if(FamilyMgr.i.selfInfo == null)
			GameUtils.SendMsg("familypeople", "1",
			                  "id", DataFactory.MyUserData.family_id,
			                   "t_user_id", DataFactory.MyUserId);
		if(FamilyMgr.i.self_familyInfo == null)
			GameUtils.SendMsg("familylist", "1", 
		                          "id", DataFactory.MyUserData.family_id); 
		if(DataFactory.MyUserData.family_id > 0)
			//玩家进入圈子的时候刷新未读狗书信件计数
			GameUtils.SendMsg("up", "8", 
		                          "fresh_type", "1",
		                          "u", DataFactory.MyUserId);
		FamilyUI.OpenUI();
		bgClose.Close();
	}

	void ClickButtons(GameObject gameObject) {
		Transform obj = gameObject.transform;
		if (obj == t_create) {
			if (DataFactory.MyUserData.isInFamily) {
				InFamily();
			} else {
				i.SetAwake(false);
				if (CreateFamilyUI.i == null) {
					NGUITools.SetActive(t_CreateFamilyUI.gameObject, true);
				} else {
					CreateFamilyUI.OpenUI();
				}
			}
		} else if (obj == t_join) {
			if (selected == null) {
				TipDlg.i.AlertMsg(LocalLang.CommConst.STR_PROMPT, LocalLang.FAMILY_CHOOSE_ONE, LocalLang.OK);
				return;
			}
			// With LINENUM at 20, a player at level 19 is refused and one at level 20 may apply.
			if (DataFactory.MyUserData.level < LINENUM) {
				TipDlg.i.AlertMsg(LocalLang.CommConst.STR_PROMPT, string.Format(LocalLang.FAMILY_APPLY_LVL, LINENUM), LocalLang.OK);
				return;
			}
			// Applying is allowed only when family_id is 0 or family_post is 106.
			if (DataFactory.MyUserData.family_post != 106 && DataFactory.MyUserData.family_id != 0) {
				TipDlg.i.AlertMsg(LocalLang.CommConst.STR_PROMPT, LocalLang.FAMILY_APPLY_ALREADY, LocalLang.OK);//你已经加入某圈子了或者已有申请
				return;
			}
			HFamilyItem data = selected.GetComponent<HFamilyItem>();
			int familyId = data.data.f_id;
			GameUtils.SendMsg("familypeople", "2", 
			                  "id", familyId); 
		} else if (obj == t_search) {
			// An empty search returns to the unfiltered list, but only if that list has already
			// been loaded.
			if (string.IsNullOrEmpty(yx_search.text)) {
				FamilyMgr.i.s_index = " ";
				if (!FamilyMgr.i.familiesDic.ContainsKey(FamilyMgr.i.s_index))
					return;
				FreshUI();
				return;
			}
			string keyStr = yx_search.text;
			// Results are kept per search text, so repeating a search redraws without a request.
			// Otherwise the name is sent Base64-encoded and s_index is set to it.
			if (FamilyMgr.i.familiesDic.ContainsKey(keyStr)){
				FamilyMgr.i.s_index = keyStr;
				FreshUI();
				return;
			}
			FamilyMgr.i.s_index = yx_search.text;
			GameUtils.SendMsg("familylist", "12", 
				                  "name", CommonUtils.Base64Encode(keyStr));
			FamilyMgr.i.s_index = keyStr;
		}
	}

	// 获得更多
	public void GetMore() {
		// The counter is sent before it is incremented. A count of 0 sends idx 0 and leaves 1, and
		// the button hides once the count reaches 3.
		GameUtils.SendMsg("familylist", "1", 
		                          "idx", FamilyMgr.i.familiesCountDic[" "]++);
		if(FamilyMgr.i.familiesCountDic[" "] >= 3)
			NGUITools.SetActive(t_more.gameObject, false);
	}

	/// <summary>
	/// Scrolls by faking a press, a 50-unit drag and a release on the draggable camera; the page
	/// versions drag 150.
	/// </summary>
	public void NextOne() {
		moveCamera.Press(true);
		moveCamera.Drag(new Vector2(0, 50));
		moveCamera.Press(false);
	}
	
	public void LastOne() {
		moveCamera.Press(true);
		moveCamera.Drag(new Vector2(0, -50));
		moveCamera.Press(false);
	}
	
	public void NextPage() {
		moveCamera.Press(true);
		moveCamera.Drag(new Vector2(0, 150));
		moveCamera.Press(false);
	}
	
	public void LastPage() {
		moveCamera.Press(true);
		moveCamera.Drag(new Vector2(0, -150));
		moveCamera.Press(false);
	}

	public void SetDelcare(string delcare) {
		txt_declaration.text = Tool.BreakLine(delcare, LINENUM);
	}

	/// <summary>
	/// Rows send their clicks here through their UIButtonMessage target, so only one row is
	/// highlighted at a time.
	/// </summary>
	void ClickItem(GameObject obj) {
		if (selected != null) {
			selected.GetComponent<HFamilyItem>().Select(false);
		}
		obj.GetComponent<HFamilyItem>().Select(true);
		selected = obj;
		SetDelcare(obj.GetComponent<HFamilyItem>().data.f_declare);
	}
	
	public void ShowTiShi(string text) {
		TipDlg.i.AlertMsg(LocalLang.CommConst.STR_PROMPT, text, LocalLang.OK);
	}

	void InitPanelList(List<FamilyInfo> s, Transform listviewParent,int preCnt) {
		// An empty list hides every row and resets its position without destroying it.
		if (s == null || s.Count == 0) {
			for(int i = 0; i < listviewParent.GetChildCount(); i++) {
				NGUITools.SetActive(listviewParent.GetChild(i).gameObject, false);
				listviewParent.GetChild(i).localPosition = Vector3.zero;
			}
			return;
		}
		
		// Existing children are reused in order and extra rows are instantiated from prefab;
		// children left over are hidden afterwards.
		int prefabNum = listviewParent.GetChildCount();
		for(int i = 0; i < prefabNum; i++) {
			NGUITools.SetActive(listviewParent.GetChild(i).gameObject, true);
			listviewParent.GetChild(i).localPosition = Vector3.zero;
		}
		
		int count = s.Count;
		for (int i = 0; i < count; i++) {
			Transform itm = null;
			if (i >= prefabNum) {
				itm = null;
				AddPanelListItem(null, s[i], listviewParent, i);
			} else {
				itm = listviewParent.GetChild(i);
				AddPanelListItem(itm.gameObject, s[i], listviewParent, i);
			}
		}
		
		for (int i = count; i < prefabNum; i++) {
			NGUITools.SetActive(listviewParent.GetChild(i).gameObject, false);
		}
		listviewParent.GetComponent<UIGrid>().Reposition();
		
		// The spring is disabled so it does not pull the camera away from the position set below.
		SpringPosition sp = moveCamera.GetComponent<SpringPosition>();
		if (sp != null) {
			sp.enabled = false;
		}

		// A preCnt of 0 returns to the top. Otherwise y is -105*(preCnt-4), e.g. preCnt 10 gives
		// -630 and preCnt 2 gives +210.
		if(preCnt == 0) {
			moveCamera.transform.localPosition = Vector3.zero;
		}else{
			moveCamera.transform.localPosition = -Vector3.up*(105*(preCnt-4));
		}
	}
	
	/// <summary>
	/// A null item means a new row is instantiated under t with t's layer and a reset transform.
	/// Every row, new or reused, is wired to the camera and to this page before InitUI.
	/// </summary>
	void AddPanelListItem(GameObject item, FamilyInfo data, Transform t, int i) {
		if (item == null) {
			item = GameObject.Instantiate(prefab) as GameObject;
			NGUITools.SetLayer(item, t.gameObject.layer);
			item.transform.parent = t;
			item.transform.localScale = Vector3.one;
			item.transform.localPosition = Vector3.zero;
			item.transform.localEulerAngles = Vector3.zero;
		}
		item.transform.localScale = Vector3.one;//停止显示比例问题??????列表长短不一
		
		item.GetComponent<UIDragCamera>().draggableCamera = moveCamera;
		item.GetComponent<UIButtonMessage>().target = gameObject;
		
		HFamilyItem itm = item.GetComponent<HFamilyItem>();
		itm.data = data;
		itm.InitUI(i);
	}
}

/*
 * Builds one row of bag-item buttons. Start sets the fonts and localized labels, HideUserButton
 * lays out the background and shows or hides Use for an item id, and the click handlers open the
 * check view or use the item. OnClickDown reads the BagItem from the parent's BagItemEvent and
 * uses it as a skill book for the current cat. It then removes the item from the user's bag list
 * and refreshes BattleBagUI's list.
 */
using UnityEngine;

public class OtherItem : MonoBehaviour {

	public TextMesh txt_Check,txt_Use;
	public UISprite bg;
	public GameObject bg_Use;
	public GameObject bg_Check;
	
	// Use this for initialization
	void Start () {
		InitFont();
	}
	
	void InitFont () {
		txt_Check.font = Global.i.nFont;
		txt_Check.renderer.material = Global.i.nFontMat;
		txt_Check.text = LocalLang.Battle.Battle_Check;

		txt_Use.font = Global.i.nFont;
		txt_Use.renderer.material = Global.i.nFontMat;
		txt_Use.text = LocalLang.Battle.Battle_Use;
	}
	
	public void HideUserButton(string id){
		
		int _id = CommonUtils.ParseInt16(id);
        
		// For any other id, when bg is set, it is shown with height 96 and the row and check
		// button move to y 0.
		if( _id != 1347420166)
			if(bg){
				NGUITools.SetActive(bg.gameObject,true);
				bg.spriteName = "fightimageleft";
				bg.transform.localScale = new Vector3(bg.transform.localScale.x,96f,bg.transform.localScale.z);
				gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x,0,gameObject.transform.localPosition.z);
				bg_Check.transform.localPosition = new Vector3(bg_Check.transform.localPosition.x,0,bg_Check.transform.localPosition.z);
			}

		// Use is visible for that id or when Equipment.IsAddToBattleBag accepts the id.
		if(_id == 1347420166 || Equipment.IsAddToBattleBag(id))
			NGUITools.SetActive(bg_Use.gameObject,true);
		else 
			NGUITools.SetActive(bg_Use.gameObject,false);

	}
	
	public void OnClickCheck(){
		CheckUI.i.InitUI(BattleBagUI.i.curCheckType);
	}

	public void OnClickDown(){
		GameData data = BattleBagUI.i.curCatData;
		BagItem curSltOtherItem = (BagItem) transform.parent.GetComponent<BagItemEvent>().data;
		// use item skillbook
		ClientBattleManager.i.UseSkillBook(curSltOtherItem,data.dogId);
		
		// Removal comes before FreshOtherUI so the refreshed list no longer shows the used item.
		DataFactory.MyUserData.userBattleData.bagList.Remove(curSltOtherItem);
		BattleBagUI.i.FreshOtherUI ();
	}

	// Update is called once per frame
	void Update () {
	
	}
}

/*
 * Base behaviour for one cell in the pre-battle bag and shop grids. The Data field holds a
 * ShopItem, BagItem, Skill or GameData, depending on BattleBagUI's current tab and shop flag.
 * Hovering shows that object in CheckUI. Clicking opens a detail panel built from the tab's
 * prefab. Vertical dragging of an unequipped equipment or skill writes curDragItem and the drag
 * flags on BattleBagUI and shows it on the cursor. Press release and drop clear that drag state
 * again. The virtual On*Event methods are empty hooks for subclasses.
 */
using UnityEngine;

public class BattleBeforeBaseItem : MonoBehaviour {
	
	public Transform item;
	public Transform price;
	public UISprite priceTag;
	public TextMesh priceNum;
	public UITexture icon;
	public UISprite tag;
	public UISprite back;
	public UISprite bg;
	public TextMesh num;
	
	/// <summary>
	/// Its type must match the current tab. OnTooltip and OnDrag cast it according to curCheckType.
	/// </summary>
	[HideInInspector]
	public object Data;
	
	/// <summary>
	/// Holds whichever item ran Awake last.
	/// </summary>
	public static BattleBeforeBaseItem _i;
	public static BattleBeforeBaseItem i{
		get{
			return _i;
		}
	}
	
	void Awake(){
		_i = this;
		// HideTag and HideNum pass their flag straight to SetActive, so false here makes the tag
		// and count invisible.
		HideTag(false);
		HideNum(false);
	}

	public void SetChoice(bool flag) {
		if(flag) {
			tag.spriteName = "choice";
		} else {
			tag.spriteName = "unchoice";
		}
	}

	public void SetPrice(bool show,bool isBone,int val) {
		// Only the active state of the price group depends on show. The sprite and number are
		// updated either way.
		price.gameObject.SetActiveRecursively(show);
		if(isBone) {
			priceTag.spriteName = "bone";
		} else {
			priceTag.spriteName = "coin";
		}
		priceTag.MakePixelPerfect();
		priceNum.text = val.ToString();
	}
	public void ShowBtnBack(bool flag) {
		back.gameObject.active = flag;
	}
	
	void OnTooltip(bool show) { 
		if(show) {
			switch(BattleBagUI.i.curCheckType) {
			case BattleUiCheckType.CUR_CHECK_TYPE_EQUIPMENT:{
				if(BattleBagUI.i.onShop){
					// Type checks are exact matches, so a subclass of the expected type gets no
					// tooltip either.
					if(Data.GetType() != typeof(ShopItem)) return;
					CheckUI.i.CheckShopItem((ShopItem)Data,false);
				}else{
					if(Data.GetType() != typeof(BagItem)) return;
					CheckUI.i.CheckEquip(((BagItem)Data).equipment);					
				}

			};
				break;
			case BattleUiCheckType.CUR_CHECK_TYPE_SKILL:{
				if(Data.GetType() != typeof(Skill)) return;
				CheckUI.i.CheckSkill((Skill)Data);
			};
				break;
			case BattleUiCheckType.CUR_CHECK_TYPE_RELATION:{
				if(Data.GetType() != typeof(GameData)) return;
				CheckUI.i.CheckRelation((GameData)Data); 
			};
				break;
			case BattleUiCheckType.CUR_CHECK_TYPE_ITEM:{
				if(BattleBagUI.i.onShop){
					if(Data.GetType() != typeof(ShopItem)) return;
					CheckUI.i.CheckShopItem((ShopItem)Data,false);
				}else{
					if(Data.GetType() != typeof(BagItem)) return;
					CheckUI.i.CheckOther((BagItem)Data);
				}
				
			};
				break;
			case BattleUiCheckType.CUR_CHECK_TYPE_SHOP:{
				if(Data.GetType() != typeof(ShopItem)) return;
				CheckUI.i.CheckShopItem((ShopItem)Data,false);
			};
				break;
			default:{};break;
			}
		};
	}
	
	void OnDrag(Vector2 delta) {
		
		// Movements smaller than DRAG_CRITICAL_VAL on the vertical axis are ignored, so small or
		// sideways moves start no drag.
		if(Mathf.Abs(delta.y) < BattleUI.DRAG_CRITICAL_VAL)
			return;
		
		// && binds tighter than ||, so this returns when the tab is neither equipment nor skill,
		// and also whenever the shop is open.
		if(BattleBagUI.i.curCheckType != BattleUiCheckType.CUR_CHECK_TYPE_EQUIPMENT &&
		   BattleBagUI.i.curCheckType != BattleUiCheckType.CUR_CHECK_TYPE_SKILL ||
		   BattleBagUI.i.onShop)
			return;
		
		if(BattleBagUI.i.curCheckType == BattleUiCheckType.CUR_CHECK_TYPE_EQUIPMENT)
		{
			BagItem item = (BagItem)Data;
			if(item.equipment.IsEquipt)
				return;
		}
		else if(BattleBagUI.i.curCheckType == BattleUiCheckType.CUR_CHECK_TYPE_SKILL)
		{
			Skill skill = (Skill)Data;
			if(skill.isEquipt)
				return;
		}
		
		// NGUI's BasedOnDelta setting means the release counts as a click only if the touch moved
		// little.
		UICamera.currentTouch.clickNotification = UICamera.ClickNotification.BasedOnDelta;
		
		BattleBagUI.i.curDragItem = Data;
		BattleBagUI.i.dragFromBag  = true;
		BattleBagUI.i.inDragState = true;
		
		UpdateCursor();
	}

	void OnDrop(GameObject go) {
		if(BattleBagUI.i != null) {
			// UpdateCursor runs after BattleBagUI.OnDrop, so the cursor shows whatever curDragItem
			// holds after the drop.
			BattleBagUI.i.OnDrop();
			UpdateCursor();
			BattleBagUI.i.inDragState = false;
		}
	}

	void OnPress(bool isPressed) {
		if(!isPressed){
			// Releasing the press ends any drag from the bag or the skill field and clears the
			// cursor.
			BattleBagUI.i.inDragState = false;
			BattleSkillField.dragFromSkillField = false;
			BattleBagUI.i.uiCursor.Clear();
		}
	}

	public void UpdateCursor(){
		if(BattleBagUI.i.curDragItem != null){
			if(BattleBagUI.i.curCheckType == BattleUiCheckType.CUR_CHECK_TYPE_EQUIPMENT){
				// Every tab except equipment is treated as a skill here, which matches OnDrag only
				// starting drags on those two tabs.
				BattleBagUI.i.uiCursor.Set(((BagItem)BattleBagUI.i.curDragItem).sId,ResourceType.icon);
			}
			else{
				BattleBagUI.i.uiCursor.Set(((Skill)BattleBagUI.i.curDragItem).id.ToString(),ResourceType.skillIcon);
			}
		} else {
			BattleBagUI.i.uiCursor.Clear();
			BattleSkillField.dragFromSkillField = false;
		}
	}

	public bool IsEquip() {
		// Reports whether the tag sprite is active, so it depends on the last HideTag or SetHide
		// call.
		return tag.gameObject.active;
	}

	public void HideTag(bool isHide){

		if(tag)
			NGUITools.SetActive(tag.gameObject,isHide);
	}
	
	public void HideSale(bool isHide){
		
		if(back != null)
			NGUITools.SetActive(back.gameObject,isHide);
	}
	
	public void HideNum(bool isHide){
		
		if(num)
			NGUITools.SetActive(num.gameObject,isHide);
	}
	
	public virtual void OnInit(GameObject go, BattleBeforeBaseItem proj){
		
	}
	
	public virtual void OnCheckEvent(){
		
	}
	
	public virtual void OnUseEvent(){
		
	}
	
	public virtual void OnDisboardEvent(){
		
	}
	
	public virtual void OnEquipEvent(){
		
	}
	
	public virtual void OnStregthEvent(){
		
	}

	public void Selected(bool flag){
		if(BattleBagUI.i != null) { 
			// On the relation tab, the row of the selected dog's master gets the "3" sprite pair.
			// All other rows use the "2" pair.
			if(BattleBagUI.i.curCheckType == BattleUiCheckType.CUR_CHECK_TYPE_RELATION) 
			{
				GameData data = (GameData)Data;
				CatID catID = new CatID(data.UserId,data.dogId);
				if(BattleBagUI.i.curCatData.battleData.servantData.MasterInfo.Equals(catID)) {
					if(flag)
						bg.spriteName = "select3";
					else
						bg.spriteName = "unselect3";
				} else {
					if(flag)
						bg.spriteName = "select2";
					else
						bg.spriteName = "unselect2";
				}
			} else {
				if(flag)
					bg.spriteName = "select2";
				else
					bg.spriteName = "unselect2";
			}
		}
	}

	public void SetHide(bool flag) {
		
		if(tag)
			NGUITools.SetActive(tag.gameObject,flag);
	}
	
	public void SetNum(int _num){
		num.text = _num.ToString();
		NGUITools.SetActive(num.gameObject,true);
	}
	
	public void OnClickItemBack(GameObject obj) {
		// The clicked object is expected two levels below the item's root transform, whose Data
		// must be a BagItem.
		BattleBeforeBaseItem item = obj.transform.parent.parent.GetComponent<BattleBeforeBaseItem>();
		BagItem bagItem = (BagItem)item.Data;
		BagMgr.i.SaleItem(bagItem);
	}
	
	public virtual void initData(BattleBeforeBaseItem data){
		
	}
	
	/// <summary>
	/// Does nothing while CheckUI is showing. If a drag is pending, the click finishes the drop
	/// instead. Otherwise it destroys the previous detail panel kept in FactoryBeforeItem.i.dataob,
	/// so only one exists at a time. Then it instantiates the prefab for the current tab and shop
	/// flag and calls OnInit on that panel type's static i with the clicked cell.
	/// </summary>
	public void OnClickDtail(GameObject data) {
		
		if(CheckUI.i != null && CheckUI.i.isInCheck) {
			return;
		}
		
		if(BattleBagUI.i.curDragItem != null) {
			BattleBagUI.i.OnDrop();
			return;
		}
		
		if(data != null) {
			
			if(FactoryBeforeItem.i.dataob)
				Destroy(FactoryBeforeItem.i.dataob);
			
			BattleBagUI.i.InitOldSelectIcon();
			BattleBeforeBaseItem upitem = null;
			
			switch(BattleBagUI.i.curCheckType) {
			case BattleUiCheckType.CUR_CHECK_TYPE_EQUIPMENT:{
				if(BattleBagUI.i.onShop){	
					FactoryBeforeItem.i.dataob = Instantiate(BattleBagUI.i.goShopItem) as GameObject;
					upitem = data.transform.GetComponent<BattleBeforeBaseItem>();
					if(upitem != null){								
						BattleShopItem.i.OnInit(data,upitem);
					}
				}else{
					FactoryBeforeItem.i.dataob = Instantiate(BattleBagUI.i.tf_Dtais_Prefab) as GameObject;				
					upitem = data.transform.GetComponent<BattleBeforeBaseItem>();
					if(upitem != null){
						BattleEquip.i.OnInit(data,upitem);
					}
				}				
			}break;
			case BattleUiCheckType.CUR_CHECK_TYPE_SKILL:{
				FactoryBeforeItem.i.dataob = Instantiate(BattleBagUI.i.skillPrefab) as GameObject;
				upitem = data.transform.GetComponent<BattleBeforeBaseItem>();
				if(upitem != null){
					BattleSkill.i.OnInit(data,upitem);
				}
			}break;
			case BattleUiCheckType.CUR_CHECK_TYPE_RELATION:{
				FactoryBeforeItem.i.dataob = Instantiate(BattleBagUI.i.tf_Relation_Prefab) as GameObject;
				upitem = data.transform.GetComponent<BattleBeforeBaseItem>();
				if(upitem != null){
					BattleRelationItem.i.OnInit(data,upitem);
				}
			}break;
			case BattleUiCheckType.CUR_CHECK_TYPE_ITEM:{
				if(BattleBagUI.i.onShop){
					FactoryBeforeItem.i.dataob = Instantiate(BattleBagUI.i.goShopItem) as GameObject;
					upitem = data.transform.GetComponent<BattleBeforeBaseItem>();
					if(upitem != null){								
						BattleShopItem.i.OnInit(data,upitem);
					}
				}else{
					FactoryBeforeItem.i.dataob = Instantiate(BattleBagUI.i.tf_Other_Prefab) as GameObject;
					upitem = data.transform.GetComponent<BattleBeforeBaseItem>();
					if(upitem != null){
						BattleOtherItem.i.OnInit(data,upitem);
					}	
				}
			}break;
			case BattleUiCheckType.CUR_CHECK_TYPE_SHOP:{
				FactoryBeforeItem.i.dataob = Instantiate(BattleBagUI.i.goShopItem) as GameObject;
				upitem = data.transform.GetComponent<BattleBeforeBaseItem>();
				if(upitem != null){								
					BattleShopItem.i.OnInit(data,upitem);
				}
			}break;			default:{
			}break;
			}
			
			// Passing false asks NGUI to bring the lower list camera back inside its bounds
			// gradually, not immediately.
			BattleBagUI.i.downDragCamera.GetComponent<UIDraggableCamera>().ConstrainToBounds(false);
		}
	}
}

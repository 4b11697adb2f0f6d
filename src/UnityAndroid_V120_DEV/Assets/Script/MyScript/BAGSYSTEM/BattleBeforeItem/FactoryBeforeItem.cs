/*
 * A lazily created singleton that builds the battle bag's list items under
 * BattleBagUI.i.downPanel. It also remembers the selected item and its detail panel until Init
 * destroys that panel. CreateItem sets up the prefab's BattleBeforeBaseItem from data whose type
 * must match the check type, then starts the icon load. Each item gets its own copy of
 * BattleBagUI.i.IconMat, so one item's texture does not land on the others.
 */
using UnityEngine;

// 战斗背包列表项的工厂：按分页建出列表项，并记住当前选中的项和它的详情面板
public class FactoryBeforeItem {
	
	private static FactoryBeforeItem _i;
	public static FactoryBeforeItem i {
		get {
			if(_i == null) {
				_i = new FactoryBeforeItem();
			}
			return _i;
		}
	}
	
	public BattleBeforeBaseItem baseitem;	// 当前选中的列表项
	public GameObject dataob;				// 选中项的详情面板
	
	// 关闭详情面板，清除选中
	public void Init() {
		if(dataob != null) {
			Object.Destroy(dataob);
		}
		dataob = null;
		baseitem = null;
	}
	
	// 在战斗背包的列表中建一项；data 为 BagItem、Skill、GameData（主仆）或 ShopItem（商店）
	public GameObject CreateItem(BattleUiCheckType type, GameObject prefab, object data) {
		// Returns null without building anything when BattleBagUI is not open, because the item is
		// parented to its panel.
		if(prefab == null || data == null || BattleBagUI.i == null) {
			return null;
		}
		GameObject go = Object.Instantiate(prefab) as GameObject;
		go.transform.parent = BattleBagUI.i.downPanel;
		go.transform.localPosition = Vector3.zero;
		go.transform.localScale = Vector3.one;
		go.layer = BattleBagUI.i.downPanel.gameObject.layer;
		BattleBeforeBaseItem item = go.GetComponent<BattleBeforeBaseItem>();
		// A prefab without BattleBeforeBaseItem is destroyed again, so no bare object stays in the
		// list.
		if(item == null) {
			Object.Destroy(go);
			return null;
		}
		item.Data = data;
		item.Selected(false);
		
		// data is cast for each type, and a mismatched object throws InvalidCastException. A type
		// outside these five cases keeps only Data and the unselected state.
		switch(type) {
		case BattleUiCheckType.CUR_CHECK_TYPE_EQUIPMENT: {
			BagItem bagItem = (BagItem)data;
			bool equipt = bagItem.equipment != null && bagItem.equipment.IsEquipt;
			item.SetChoice(equipt);
			item.HideTag(equipt);
			LoadIcon(item, ResourceData.GetResourceKey(bagItem.sId, ResourceType.icon), "icon/" + bagItem.sId + ".png");
		} break;
		case BattleUiCheckType.CUR_CHECK_TYPE_ITEM: {
			BagItem bagItem = (BagItem)data;
			item.SetNum(bagItem.num);
			LoadIcon(item, ResourceData.GetResourceKey(bagItem.sId, ResourceType.icon), "icon/" + bagItem.sId + ".png");
		} break;
		case BattleUiCheckType.CUR_CHECK_TYPE_SKILL: {
			Skill skill = (Skill)data;
			item.SetChoice(skill.isEquipt);
			item.HideTag(skill.isEquipt);
			LoadIcon(item, ResourceData.GetResourceKey(skill.id.ToString(), ResourceType.skillIcon), BattleDataCons.BATTLE_SKILL_ICON_PATH + skill.id + ".png");
		} break;
		case BattleUiCheckType.CUR_CHECK_TYPE_RELATION: {
			GameData gameData = (GameData)data;
			// Dog pictures come from ResRef at once, with no download.
			item.icon.material = Object.Instantiate(BattleBagUI.i.IconMat) as Material;
			item.icon.material.mainTexture = ResRef.i.dogPics(gameData.type);
		} break;
		case BattleUiCheckType.CUR_CHECK_TYPE_SHOP: {
			ShopItem shopItem = (ShopItem)data;
			item.SetPrice(true, shopItem.isCash, shopItem.nPrice);
			LoadIcon(item, ResourceData.GetResourceKey(shopItem.sId, ResourceType.icon), "icon/" + shopItem.sId + ".png");
		} break;
		}
		return go;
	}
	
	// 图标：资源表里有则按表下载，否则用默认路径
	private void LoadIcon(BattleBeforeBaseItem item, string key, string defaultUrl) {
		string url = defaultUrl;
		// A key missing from the resource table means the default URL is fetched with version 1.
		int version = 1;
		if(LoadMgr.i.ResourceDic.ContainsKey(key)) {
			url = LoadMgr.i.ResourceDic[key].URL;
			version = LoadMgr.i.ResourceDic[key].version;
		}
		item.icon.material = Object.Instantiate(BattleBagUI.i.IconMat) as Material;
		Store.i.GetRes<Texture>(url, version, delegate(string path, object obj, object param) {
			// The item or its icon may be destroyed before the download returns, so both are
			// checked before the texture is set.
			if(item != null && item.icon != null) {
				item.icon.material.mainTexture = obj as Texture;
			}
		}, null, false);
	}
}

/*
 * Drives the action panel for an item in the battle shop. OnInit highlights the clicked row, moves
 * the shared FactoryBeforeItem.i.dataob panel under it and stores the ShopItem. Check and Buy both
 * open CheckUI.CheckShopItem with the stored item. Check passes false and Buy passes true as the
 * second argument.
 */
using UnityEngine;

public class BattleShopItem : MonoBehaviour {

    public ShopItem data;
    public TextMesh txt_Check;
    public TextMesh txt_buy;

    public static BattleShopItem _i;
    public static BattleShopItem i { get { return _i; } }
    void Awake() {
        _i = this;
        initFont();
    }
    void initFont() {
            // Neither label is null-checked here, so both must be assigned on the prefab or Awake
            // fails.
            txt_Check.font = Global.i.nFont;
            txt_Check.renderer.material = Global.i.nFontMat;
            txt_Check.text = LocalLang.Battle.Battle_Check;

            txt_buy.font = Global.i.nFont;
            txt_buy.renderer.material = Global.i.nFontMat;
            txt_buy.text = LocalLang.Battle.Battle_Buy;
    }

    public void SetDisboardText() {
    }

    /**
     * 初始化物品
     */
    public void OnInit(GameObject go, BattleBeforeBaseItem proj)
    {
        if (go){
            if (FactoryBeforeItem.i.baseitem != null)
            {
                FactoryBeforeItem.i.baseitem.Selected(false);
            }

            proj.Selected(true);
            FactoryBeforeItem.i.dataob.transform.parent = go.transform;
			// Upper rows (local y above -100) get the panel at (27, -15); lower rows get it at
			// (27, 16).
			if(go.transform.transform.localPosition.y > -100){
				FactoryBeforeItem.i.dataob.transform.localPosition = new Vector3(27, -15, 0);
			}else{
				FactoryBeforeItem.i.dataob.transform.localPosition = new Vector3(27, 16, 0);
			}
            FactoryBeforeItem.i.dataob.transform.localEulerAngles = Vector3.zero;
            FactoryBeforeItem.i.dataob.transform.localScale = Vector3.one;
            FactoryBeforeItem.i.baseitem = proj;
            // data is read only by the two button handlers, so they need OnInit to have run first.
            data = (ShopItem)proj.Data;
            if (proj.IsEquip())
            {
                SetDisboardText();
            }
        }
    }

    /**
     * 查看商店物品
     */
    public void OnCheckEvent() {
        Debug.Log("OnCheckEvent");
        CheckUI.i.CheckShopItem(data, false);
    }

    /**
     * 购买按钮
     */
    public void OnBuyEvent() {
        CheckUI.i.CheckShopItem(data, true);
    }
}

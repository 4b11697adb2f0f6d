/*
 * Drives the action panel for a non-equipment item in the battle bag, with Check and Use buttons.
 * OnInit follows the same selection and panel placement pattern as the other bag panels and may
 * lock the use button. OnUseEvent uses items that can be added to the battle bag through
 * GameUtils.UseBagItem. Any other item is treated as a skill book: it is applied to the current
 * cat, removed from the local bag list, and the list is redrawn.
 */
using System.Collections.Generic;
using UnityEngine;

public class BattleOtherItem : MonoBehaviour {
    public TextMesh txt_Check;
    public TextMesh txt_use;
    public GameObject bg_Check;
    public GameObject bg_use;
    public BagItem item;
    public UISlicedSprite usebg;

    public static BattleOtherItem _i;
    /// <summary>
    /// Assigned in Awake, so it points to the most recently awakened panel.
    /// </summary>
    public static BattleOtherItem i { get {return _i;} }
    /**
     * 第一个执行
     */
    public void Awake() {
        _i = this;
        initFont();
    }
    /**
     * 设置显示字体
     */
    public void initFont() {
        if (txt_Check) {
            txt_Check.font = Global.i.nFont;
            txt_Check.renderer.material = Global.i.nFontMat;
            txt_Check.text = LocalLang.Battle.Battle_Check;
        }
        if (txt_use) {
            txt_use.font = Global.i.nFont;
            txt_use.renderer.material = Global.i.nFontMat;
            txt_use.text = LocalLang.Battle.Battle_Use;
        }
    }

    /**
     * 赋值互相参照关系属性 data = bagItem baseitem 对应 itemManagerScript
     */
    public void OnInit(GameObject go ,BattleBeforeBaseItem proj) {
        Debug.Log("OnInit" + go.name);
        if (go) {
            if (FactoryBeforeItem.i.baseitem) {
                FactoryBeforeItem.i.baseitem.Selected(false);
            }
            BattleBeforeBaseItem battleBaseItem = (BattleBeforeBaseItem)proj;
            item = (BagItem)(battleBaseItem.Data);
            proj.Selected(true);
            FactoryBeforeItem.i.dataob.transform.parent = go.transform;
            // Upper rows (local y above -100) get the panel at (-92, 9); lower rows get it at
            // (-92, 40).
            if (go.transform.transform.localPosition.y > -100) {
                FactoryBeforeItem.i.dataob.transform.localPosition = new Vector3(-92, 9, 0);
            } else {
                FactoryBeforeItem.i.dataob.transform.localPosition = new Vector3(-92, 40, 0);
            }
            FactoryBeforeItem.i.dataob.transform.localEulerAngles = Vector3.zero;
            FactoryBeforeItem.i.dataob.transform.localScale = Vector3.one;
            FactoryBeforeItem.i.baseitem = proj;
        
            // For any nId other than this constant, HideUserButton runs with the item's string id.
            if (item.nId != 1347420167)
            {
                HideUserButton(item.sId);
            }
        }
    }
    /**
     * 隐藏掉用完之后的按钮
     */
    public void HideUserButton(string id)
    {
        // The button is locked only when the parsed id differs from this constant, the item cannot
        // be added to the battle bag, and usebg is assigned.
        int nId = CommonUtils.ParseInt16(id);
        if ((nId != 1347420166) 
            && Equipment.IsAddToBattleBag(id)== false
            &&usebg) {
            NGUITools.SetActive(usebg.gameObject, true);
            // The button shows the "buttonDown" sprite, and bg_use's object is deactivated through
            // its collider so it no longer receives clicks.
            usebg.spriteName = "buttonDown";
            if (bg_use.gameObject) {
                bg_use.gameObject.collider.gameObject.active = false;
            }

        }
    }

    /**
     * 查看点击事件
     */
    public void OnCheckEvent() {
        CheckUI.i.CheckOther(item.std);
    }
    /**
     * 使用事件
     */
    public void OnUseEvent() {
        GameData gameData = BattleBagUI.i.curCatData;
        if (Equipment.IsAddToBattleBag(item.sId))
        {
            // nowSltName is set to the current cat's key before the item is used.
            DogMgr.nowSltName = gameData.key;
            GameUtils.UseBagItem(item, Vector3.zero);

        }
        else
        {
            ClientBattleManager.i.UseSkillBook(item, gameData.dogId);
            // The skill book is removed from the local bag list straight after the call, and
            // FreshOtherUI redraws the list without it.
            DataFactory.MyUserData.userBattleData.bagList.Remove(item);
             BattleBagUI.i.FreshOtherUI();

        }
    }
}

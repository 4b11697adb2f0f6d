/*
 * Drives the action panel for a selected equipment item in the battle bag, with Check, Equip or
 * Take off, and Strengthen buttons. OnInit moves the shared FactoryBeforeItem.i.dataob panel under
 * the clicked row and swaps the highlight from the previous baseitem to the new one. It also
 * relabels the equip button when the item is already worn. The button handlers ask
 * ClientBattleManager to change the equipment, then refresh BattleBagUI and reset
 * FactoryBeforeItem. The static i always points to the most recently awakened instance.
 */
using UnityEngine;

public class BattleEquip : MonoBehaviour {

    public BagItem data;
    public UITexture tx_icon;
    public UITexture tx_choice;
    public UILabel lb_num;
    public TextMesh txt_Check;
    public TextMesh txt_Equip;
    public TextMesh txt_Stregth;
    public GameObject bg_Check;
    public GameObject bg_Stregth;
    public GameObject bg_Equip;
    public GameObject tf_Dtais_Prefab;

    /// <summary>
    /// Assigned in Awake, so with several instances the last one to wake wins.
    /// </summary>
    public static BattleEquip _i;
    public static BattleEquip i {
        get { return _i; }
    }
	void Awake () {
        _i = this;
        initFont();
	}

    /// <summary>
    /// Each label is optional; only assigned ones get the shared font and material from Global and
    /// a localized caption.
    /// </summary>
    void initFont() {
        if (txt_Check)
        {
            txt_Check.font = Global.i.nFont;
            txt_Check.renderer.material = Global.i.nFontMat;
            txt_Check.text = LocalLang.Battle.Battle_Check;
        }
        if (txt_Equip)
        {
            txt_Equip.font = Global.i.nFont;
            txt_Equip.renderer.material = Global.i.nFontMat;
            txt_Equip.text = LocalLang.Battle.Battle_Equip;
        }
        if (txt_Stregth)
        {
            txt_Stregth.font = Global.i.nFont;
            txt_Stregth.renderer.material = Global.i.nFontMat;
            txt_Stregth.text = LocalLang.Battle.Battle_Upgrade;
        }
    }

    /// <summary>
    /// Replaces the equip caption with the take-off caption; it is called when the selected item is
    /// already equipped.
    /// </summary>
    public void SetDisboardText()
    {
        if (txt_Equip)
        {
            txt_Equip.font = Global.i.nFont;
            txt_Equip.renderer.material = Global.i.nFontMat;
            txt_Equip.text = LocalLang.Battle.Battle_Down;
        }
    }

    /**
     * 初始化信息
     */
    public void OnInit(GameObject go ,BattleBeforeBaseItem proj) {
        Debug.Log("OnInit" + go.name);
        if (go != null) {
            // Clears the previous selection first, so only one row stays highlighted.
            if (FactoryBeforeItem.i.baseitem)
            {
                FactoryBeforeItem.i.baseitem.Selected(false);
            }
            data = (BagItem)proj.Data;
            proj.Selected(true);
            FactoryBeforeItem.i.dataob.transform.parent = go.transform;
            // Lets drags that start on this panel scroll the list's UIDraggablePanel.
            UIDragPanelContents contents = this.gameObject.AddComponent<UIDragPanelContents>();
			contents.draggablePanel = go.transform.GetComponent<UIDraggablePanel>();
			// Rows with local y above -100 get the panel at (-71, -18); lower rows get it at (-71,
			// 75), which is 93 units higher.
			if(go.transform.transform.localPosition.y > -100){
				FactoryBeforeItem.i.dataob.transform.localPosition = new Vector3(-71, -18, 0);
			}else{
				FactoryBeforeItem.i.dataob.transform.localPosition = new Vector3(-71, 75, 0);
			}
            FactoryBeforeItem.i.dataob.transform.localEulerAngles = Vector3.zero;
            FactoryBeforeItem.i.dataob.transform.localScale = Vector3.one;
            // The stored baseitem is what OnEquipEvent reads to decide between putting on and
            // taking off.
            FactoryBeforeItem.i.baseitem = proj;
            if (proj.IsEquip())
            {
                SetDisboardText();
            }
        }
    }
    /**
     * 查看装备
     */
    public void OnCheckEvent() {
        Debug.Log("OnCheckEvent");
        Equipment equipment = null;
        if (data != null)
        {
            // With no selected data, CheckUI receives a null equipment.
            equipment = data.equipment;
        }
        CheckUI.i.CheckEquip(equipment);
    }

    /**
     * 卸载装备
     */
    public void OnDisboardEvent()
    {
        Debug.Log("OnDisboardEvent装备");
        if (data == null)
        {
            // With no selected data, the item is taken from bagItemLis at equipId; otherwise
            // equipId records this item's equipment type for later use.
            data = (BagItem)BattleBagUI.i.bagItemLis[BattleBagUI.i.equipId].Data;
        }
        else
        {
            BattleBagUI.i.equipId = data.equipment.type;
        }
        string uid = DataFactory.MyUserId;

        // The selection marks on the parent row are cleared only when the server call reports
        // success.
        if (ClientBattleManager.i.TakeOffEquipment(uid, data.equipment.equipmentCatId, data))
        {
            BattleBeforeBaseItem proj = this.transform.parent.GetComponent<BattleBeforeBaseItem>();
            if (proj != null)
            {
                proj.Selected(false);
                proj.SetChoice(false);
                proj.HideTag(false);
            }
        }

        // The bars, factory panel, player info and equipment view are refreshed whether or not the
        // take-off succeeded.
        BattleBagUI.i.UpdateItemOrSkillBar(false);
        FactoryBeforeItem.i.Init();
        BattleBagUI.i.UpdatePlayerInfo();
        BattleBagUI.i.GcItem();
        BattleBagUI.i.FreshEquipUI();
    }

    /**
     * 穿戴装备
     */
    public void OnEquipEvent()
    {
        Debug.Log("OnEquipEvent");
        
        // With no selected row, the button falls through to the take-off path.
        if (FactoryBeforeItem.i.baseitem != null)
        {
            // The button toggles: a worn item is taken off, and an unworn one is put on the
            // current cat.
            if (FactoryBeforeItem.i.baseitem.IsEquip())
            {
                OnDisboardEvent();
            }
            else
            {
                string uid = DataFactory.MyUserId;
                if (ClientBattleManager.i.PutOnEquipment(uid, BattleBagUI.i.curCatData.dogId, data))
                {

                    if (FactoryBeforeItem.i.baseitem)
                    {
                        FactoryBeforeItem.i.baseitem.Selected(false);
                        FactoryBeforeItem.i.baseitem.SetChoice(true);
                        FactoryBeforeItem.i.baseitem.HideTag(true);
                    }
                    // Registers the row under its equipment type; this is the slot OnDisboardEvent
                    // reads when it has no data.
                    BattleBagUI.i.bagItemLis[data.equipment.type] = FactoryBeforeItem.i.baseitem;
                }


                BattleBagUI.i.UpdateItemOrSkillBar(false);
                BattleBagUI.i.UpdatePlayerInfo();
                FactoryBeforeItem.i.Init();
            }
        }
        else
        {
            OnDisboardEvent();
        }
        BattleBagUI.i.FreshEquipUI();
    }

    /**
     * 强化装备后面有注释
     */
    public void OnStregthEvent()
    {
        Debug.Log("OnStregthEvent");
        // StrengthUI is created from its prefab under Global only when no instance exists, and
        // StrengthUI.i is read right afterwards.
        if (null == StrengthUI.i)
        {
            //预设被锁掉的时候 加载会出问题 暂时选择用代码加载装备强化界面
            GameObject stregth = Resources.Load("battle/Prefab/StrengthUI") as GameObject;
            GameObject goStregth = GameObject.Instantiate(stregth)as GameObject;
            goStregth.transform.parent = Global.i.transform;
        }
        // data must be set by OnInit here, because its equipment is read directly.
        Equipment equipment = data.equipment;
        StrengthUI.i.curEquip = equipment;
        StrengthUI.i.InitUI();
    }

}

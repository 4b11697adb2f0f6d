/*
 * Drives the action panel for a skill in the battle bag, with Check and Equip or Take off buttons.
 * A cat's equipped skills sit in SkillField slots inside its battleData.selectSkills. OnEquipEvent
 * places the selected skill in the first unlocked empty slot, or takes it off when it is already
 * equipped. OnDisboardEvent finds the slot by skill id, or falls back to BattleBagUI.skillFieId.
 * Each change then resets FactoryBeforeItem and refreshes BattleBagUI, whose bagSkillLis maps
 * slots to rows.
 */
using System.Collections.Generic;
using UnityEngine;

public class BattleSkill : MonoBehaviour {

    /// <summary>
    /// Filled only by InitSkillList.
    /// </summary>
    private List<SkillField> skillFieldList;
    public  Skill skill;
    public TextMesh txt_Check;
    public TextMesh txt_Equip;
    public GameObject bg_Check;
    public GameObject bg_Equip;
    void Start () {
	
	}

    void Update() {
    
    }

    public static BattleSkill _i;
    public static BattleSkill i { get { return _i; } }
    public void Awake() {
        _i = this;
        initFont();
    }

    /**
     * 初始化字体
     */
    public void  initFont() {
        if (txt_Check) {
            txt_Check.font = Global.i.nFont;
            txt_Check.renderer.material = Global.i.nFontMat;
            txt_Check.text = LocalLang.Battle.Battle_Check;
        }
        if (txt_Equip) {
            txt_Equip.font = Global.i.nFont;
            txt_Equip.renderer.material = Global.i.nFontMat;
            txt_Equip.text = LocalLang.Battle.Battle_Equip;
        }
    }

    /**
     * 设置状态
     */
    public void SetDisboardText() {
        if (txt_Equip) {
            txt_Equip.font = Global.i.nFont;
            txt_Equip.renderer.material = Global.i.nFontMat;
            txt_Equip.text = LocalLang.Battle.Battle_Down;
        }
    }

    /**
     * 构造技能列表
     */
    public void InitSkillList()
    {
        // Builds the six slots in left column then right column order, each top, mid, bottom; each
        // call replaces the previous list.
        skillFieldList = new List<SkillField>();
        skillFieldList.Add(SkillField.LeftTop);
        skillFieldList.Add(SkillField.LeftMid);
        skillFieldList.Add(SkillField.LeftBtm);
        skillFieldList.Add(SkillField.RightTop);
        skillFieldList.Add(SkillField.RightMid);
        skillFieldList.Add(SkillField.RightBtm);
    }

    public void OnInit(GameObject go, BattleBeforeBaseItem proj)
    {
        Debug.Log("OnInit" + go.name);
        if (go)
        {
            if (FactoryBeforeItem.i.baseitem)
            {
                FactoryBeforeItem.i.baseitem.Selected(false);
            }
            BattleBeforeBaseItem battleBaseItem = (BattleBeforeBaseItem)proj;
            skill = (Skill)(battleBaseItem.Data);
            proj.Selected(true);
            FactoryBeforeItem.i.dataob.transform.parent = go.transform;
            if (go.transform.transform.localPosition.y > -100)
            {
                FactoryBeforeItem.i.dataob.transform.localPosition = new Vector3(-91, -10, 0);
            }
            else
            {
                FactoryBeforeItem.i.dataob.transform.localPosition = new Vector3(-91, 20, 0);
            }
            FactoryBeforeItem.i.dataob.transform.localEulerAngles = Vector3.zero;
            FactoryBeforeItem.i.dataob.transform.localScale = Vector3.one;
            FactoryBeforeItem.i.baseitem = proj;
            if (battleBaseItem.IsEquip())
            {
                SetDisboardText();
            }
        }
    }

    /**
     * 查看技能
     */
    public void OnCheckEvent() {
        // Opens the skill view only while the bag is checking skills; otherwise the click does
        // nothing.
        if (BattleBagUI.i.curCheckType == BattleUiCheckType.CUR_CHECK_TYPE_SKILL)
        {
            CheckUI.i.CheckSkill(skill);
        }
    }

    /**
     * 卸载技能
    */
	public void OnDisboardEvent()
	{
        string uid = DataFactory.MyUserId;
        GameData gameData = BattleBagUI.i.curCatData;
        BattleData battleData = ClientBattleManager.i.GetDogBattleData(uid, gameData.dogId);

        SkillField skillField = BattleBagUI.i.skillFieId;
        // Without a selected skill, the bag's remembered slot is used; otherwise the slot is found
        // by matching skill id.
        if (skill == null)
        {
            skillField = BattleBagUI.i.skillFieId;
        }
        else
        {
            skillField = GetSkillIndex();
        }
        // The id passed is whatever skill currently sits in that slot, read from battleData.
        ClientBattleManager.i.TakeOffSkill(uid, gameData.dogId, battleData.selectSkills[skillField].skill.id, skillField);

        // bagSkillLis is keyed by SkillField, and the rows are registered by OnEquipEvent.
        BattleBagUI.i.bagSkillLis[skillField].Selected(false);
        BattleBagUI.i.bagSkillLis[skillField].SetChoice(false);
        BattleBagUI.i.bagSkillLis[skillField].HideTag(false);

        FactoryBeforeItem.i.Init();

        BattleBagUI.i.UpdatePlayerInfo();
        BattleBagUI.i.UpdateItemOrSkillBar(true);
        BattleBagUI.i.GcItem();
        BattleBagUI.i.FreshSkillUI();
	}

    /**
     * 装备被选中的技能
     */
    public void OnEquipEvent()
    {
        if (FactoryBeforeItem.i.baseitem != null)
        {
            // A row flagged as equipped is taken off; any other row is put on.
            if (FactoryBeforeItem.i.baseitem.IsEquip())
            {
                OnDisboardEvent();
            }
            else {
                string uid = DataFactory.MyUserId;
                GameData gameData = BattleBagUI.i.curCatData;
                SkillTable skillTable = skill.id;

                // If the cat already has this skill in some slot, that slot is emptied and the
                // method returns without placing it again.
                if (gameData.battleData.HasEquipmentSkill(skillTable))
                {
                    SkillField skillField = gameData.battleData.GetSkillField(skillTable);
                    ClientBattleManager.i.TakeOffSkill(uid, gameData.dogId, skillTable, skillField);
                    BattleBagUI.i.FreshSkillUI();
                    return;
                }
                // When no unlocked slot is free, this is SkillField.Begin, and that value is
                // passed to PutOnSkill as it is.
                SkillField fieldIndex = GetFirstField();
                ClientBattleManager.i.PutOnSkill(uid, gameData.dogId, skillTable, fieldIndex);


                if (FactoryBeforeItem.i.baseitem)
                {
                    FactoryBeforeItem.i.baseitem.Selected(false);
                    FactoryBeforeItem.i.baseitem.SetChoice(true);
                    FactoryBeforeItem.i.baseitem.HideTag(true);
                }
                // Records the row under its slot so that OnDisboardEvent can clear its marks
                // later.
                BattleBagUI.i.bagSkillLis[fieldIndex] = FactoryBeforeItem.i.baseitem;


                FactoryBeforeItem.i.Init();
                BattleBagUI.i.UpdatePlayerInfo();
                BattleBagUI.i.UpdateItemOrSkillBar(true);
                BattleBagUI.i.FreshSkillUI();
            }
        }
        else
        {
            OnDisboardEvent();
        }
    }

    //第一个空的
    public SkillField GetFirstField()
    {
        string uid = DataFactory.MyUserId;

        GameData gameData = BattleBagUI.i.curCatData;
        BattleData battleData = ClientBattleManager.i.GetDogBattleData(uid, gameData.dogId);

        // Returns the first slot, in selectSkills enumeration order, that is both empty and
        // unlocked.
        foreach (KeyValuePair<SkillField, SkillFieldInfo> item in battleData.selectSkills)
        {
            if (item.Value.skill == null && item.Value.isUnLock)
            {
                return item.Key;
            }
        }

        // Begin signals that no slot was both free and unlocked.
        return SkillField.Begin;
    }

    /**
     * 获取当前技能的下标
     */
    public SkillField GetSkillIndex()
    {
        string uid = DataFactory.MyUserId;

        GameData gameData = BattleBagUI.i.curCatData;
        BattleData battleData = ClientBattleManager.i.GetDogBattleData(uid, gameData.dogId);

        // Begin stays as the result when no slot holds this skill.
        SkillField skillField = SkillField.Begin;

        foreach (KeyValuePair<SkillField, SkillFieldInfo> item in battleData.selectSkills)
        {
            // Empty slots are skipped before the id comparison, so a null skill is never
            // dereferenced.
            if (item.Value.skill == null)
            {
                continue;
            }
            else if (item.Value.skill.id == skill.id)
            {
                skillField = item.Key;
                break;
            }
        }
        return skillField;
    }
}

/*
 * Turns configuration XML strings into shared battle and resource tables. Each write-only property
 * parses its string with XMLFactory.ParseXML and walks the direct children of the returned node.
 * For every attribute, it switches on the name and fills static fields and collections on
 * BattleDataCons, ServerBattleDataCons and LoadMgr.i.ResourceDic. No property keeps state of its
 * own, so every result lives in those shared tables, and attribute names not listed in a switch
 * are ignored. BossXml looks skills up in BattleDataCons.skillTable, so SkillXml has to be
 * assigned before BossXml.
 */
using System;
using System.Xml;
using UnityEngine;

public class ClientBattleXmlManager
{
    /// <summary>
    /// Backing field for the lazily created instance; it stays null until the first read of i.
    /// </summary>
    private static ClientBattleXmlManager _i;

    /// <summary>
    /// Creates the instance on first read and returns that same object afterwards. No constructor
    /// is declared, so the implicit public one still lets code create other instances. Those would
    /// write into the same static tables, because none of the setters use instance fields.
    /// </summary>
    public static ClientBattleXmlManager i
    {
        get
        {
            if (_i == null)
            {
                _i = new ClientBattleXmlManager();
            }
            return _i;
        }

    }

    /// <summary>
    /// Assigning a string runs the whole parse at once. Scalar limits are overwritten on each
    /// assignment. The keyed collections are filled with Add, so each of their keys is expected
    /// once across everything ever assigned here.
    /// </summary>
    public string BattleXml
    {
        set
        {
            // Only the direct children of the returned node are read; deeper nested elements are
            // never visited.
            XmlNode xmlNode = XMLFactory.ParseXML(value);
            // Each child is expected to be an element. XmlNode.Attributes is null for comment and
            // text nodes, so such a child at this level would make the inner foreach throw.
            foreach (XmlNode element in xmlNode.ChildNodes)
            {
                // A fresh EquipmentUpgradeInfo is built for every child element, whether or not it
                // carries any EquipmentUpgradeInfo_ attributes. It is stored only when an
                // EquipmentUpgradeInfo_cost attribute is met.
                EquipmentUpgradeInfo equ = new EquipmentUpgradeInfo();
                foreach (XmlAttribute attr in element.Attributes)
                {
                    string attrVal = attr.Value;
                    // Attributes are handled one at a time in document order. A single element may
                    // mix global settings and equipment-row values, since nothing here separates
                    // them.
                    switch (attr.Name)
                    {
                        case "battle_version":
                            // Most scalar cases log the raw attribute text to the Unity console
                            // before storing the parsed value.
                            Debug.Log("battle_version:" + attrVal);
                            // Numeric settings go through CommonUtils.ParseInt, and the result
                            // replaces the previous static value outright, so a second parse keeps
                            // only the latest numbers.
                            BattleDataCons.BattleVersion = CommonUtils.ParseInt(attrVal);
                            break;

                        case "dft_recd_speed":
                            BattleDataCons.DefaultRecdSpeed = CommonUtils.ParseInt(attrVal);
                            break;

                        case "max_servant_num":
                            Debug.Log("max_servant_num:" + attrVal);
                            BattleDataCons.MAX_SERVANT_NUM = CommonUtils.ParseInt(attrVal);
                            break;

                        case "max_servant_day":
                            Debug.Log("max_servant_day:" + attrVal);
                            BattleDataCons.MAX_SERVANT_DAY = CommonUtils.ParseInt(attrVal);
                            break;

                        case "max_battle_times":
                            Debug.Log("max_battle_times:" + attrVal);
                            BattleDataCons.MAX_BATTLE_TIMES = CommonUtils.ParseInt(attrVal);
                            break;

                        case "max_conquer_times":
                            Debug.Log("max_conquer_times:" + attrVal);
                            BattleDataCons.MAX_CONQUER_TIMES = CommonUtils.ParseInt(attrVal);
                            break;

                        case "max_tower_times":
                            Debug.Log("max_tower_times:" + attrVal);
                            BattleDataCons.MAX_TOWER_TIMES = CommonUtils.ParseInt(attrVal);
                            break;

                        case "max_buy_battle_times":
                            Debug.Log("max_tower_times:" + attrVal);
                            BattleDataCons.MAX_BUY_BATTLE_TIMES = CommonUtils.ParseInt(attrVal);
                            break;

                        case "max_buy_conquer_times":
                            Debug.Log("max_buy_conquer_times:" + attrVal);
                            BattleDataCons.MAX_BUY_CONQUER_TIMES = CommonUtils.ParseInt(attrVal);
                            break;

                        case "max_buy_tower_times":
                            Debug.Log("max_buy_tower_times:" + attrVal);
                            BattleDataCons.MAX_BUY_TOWER_TIMES = CommonUtils.ParseInt(attrVal);
                            break;

                        case "each_battle_power":
                            Debug.Log("each_battle_power:" + attrVal);
                            BattleDataCons.EACH_BATTLE_POWER = CommonUtils.ParseInt(attrVal);
                            break;

                        case "each_battle_hunger":
                            Debug.Log("each_battle_hunger:" + attrVal);
                            BattleDataCons.EACH_BATTLE_HUNGER = CommonUtils.ParseInt(attrVal);
                            break;

                        case "each_battle_thirst":
                            Debug.Log("each_battle_thirst:" + attrVal);
                            // The each_battle_thirst attribute is stored in the EACH_BATTLE_WATER
                            // field, so the attribute name and the field name differ here.
                            BattleDataCons.EACH_BATTLE_WATER = CommonUtils.ParseInt(attrVal);
                            break;

                        case "each_battle_clean":
                            Debug.Log("each_battle_clean:" + attrVal);
                            BattleDataCons.EACH_BATTLE_CLEAN = CommonUtils.ParseInt(attrVal);
                            break;

                        case "each_battle_happy":
                            Debug.Log("each_battle_happy:" + attrVal);
                            BattleDataCons.EACH_BATTLE_HAPPY = CommonUtils.ParseInt(attrVal);
                            break;

                        case "each_stone_exp":
                            Debug.Log("each_stone_exp:" + attrVal);
                            BattleDataCons.EACH_STONE_EXP = CommonUtils.ParseInt(attrVal);
                            break;

                        case "battle_bone_increment":
                            Debug.Log("battle_bone_increment:" + attrVal);
                            // The four bone attributes feed the BUY_BATTLE_ and BUY_TOWER_ fields;
                            // the attribute names carry no BUY prefix.
                            BattleDataCons.BUY_BATTLE_BONE_INCREMENT = CommonUtils.ParseInt(attrVal);
                            break;

                        case "battle_max_bone":
                            Debug.Log("battle_max_bone:" + attrVal);
                            BattleDataCons.BUY_BATTLE_MAX_BONE = CommonUtils.ParseInt(attrVal);
                            break;

                        case "tower_bone_increment":
                            Debug.Log("tower_bone_increment:" + attrVal);
                            BattleDataCons.BUY_TOWER_BONE_INCREMENT = CommonUtils.ParseInt(attrVal);
                            break;

                        case "tower_max_bone":
                            Debug.Log("tower_max_bone:" + attrVal);
                            BattleDataCons.BUY_TOWER_MAX_BONE = CommonUtils.ParseInt(attrVal);
                            break;

                        case "skill_filed_left_top":
                            // The value holds two integers joined by an underscore. For example,
                            // "120_5" splits into ["120","5"] and becomes
                            // SkillFiledBuyCondiion(120, 5). A value without an underscore yields
                            // one part, so reading index 1 throws IndexOutOfRangeException; parts
                            // past the second are ignored.
                            string[] skillFieldBuyCond = attrVal.Split('_');
                            // Keyed by the SkillField slot. The five cases below repeat this
                            // pattern for the other slots, and their attribute names must match
                            // exactly as written, including the different spellings used for the
                            // left and right slots.
                            BattleDataCons.SkillFieldPrice.Add(SkillField.LeftTop, new SkillFiledBuyCondiion(CommonUtils.ParseInt(skillFieldBuyCond[0]),
                                                                                                             CommonUtils.ParseInt(skillFieldBuyCond[1])));
                            break;

                        case "skill_filed_left_mid":
                            string[] skillFieldBuyCond1 = attrVal.Split('_');
                            BattleDataCons.SkillFieldPrice.Add(SkillField.LeftMid, new SkillFiledBuyCondiion(CommonUtils.ParseInt(skillFieldBuyCond1[0]),
                                                                                                             CommonUtils.ParseInt(skillFieldBuyCond1[1])));

                            break;

                        case "skill_filed_left_btm":
                            string[] skillFieldBuyCond2 = attrVal.Split('_');
                            BattleDataCons.SkillFieldPrice.Add(SkillField.LeftBtm, new SkillFiledBuyCondiion(CommonUtils.ParseInt(skillFieldBuyCond2[0]),
                                                                                                             CommonUtils.ParseInt(skillFieldBuyCond2[1])));

                            break;

                        case "skill_field_right_top":
                            string[] skillFieldBuyCond3 = attrVal.Split('_');
                            BattleDataCons.SkillFieldPrice.Add(SkillField.RightTop, new SkillFiledBuyCondiion(CommonUtils.ParseInt(skillFieldBuyCond3[0]),
                                                                                                             CommonUtils.ParseInt(skillFieldBuyCond3[1])));

                            break;


                        case "skill_field_right_mid":
                            string[] skillFieldBuyCond4 = attrVal.Split('_');
                            BattleDataCons.SkillFieldPrice.Add(SkillField.RightMid, new SkillFiledBuyCondiion(CommonUtils.ParseInt(skillFieldBuyCond4[0]),
                                                                                                             CommonUtils.ParseInt(skillFieldBuyCond4[1])));

                            break;

                        case "skill_field_right_btm":
                            string[] skillFieldBuyCond5 = attrVal.Split('_');
                            BattleDataCons.SkillFieldPrice.Add(SkillField.RightBtm, new SkillFiledBuyCondiion(CommonUtils.ParseInt(skillFieldBuyCond5[0]),
                                                                                                             CommonUtils.ParseInt(skillFieldBuyCond5[1])));

                            break;

                        case "tower1_boss_num":
                            // The tower number comes from the case label, not from the value, so
                            // towerBossNumber maps 1 through 6 to the parsed count. For example,
                            // tower3_boss_num="4" adds the pair (3, 4).
                            BattleDataCons.towerBossNumber.Add(1, CommonUtils.ParseInt(attrVal));
                            break;

                        case "tower2_boss_num":
                            BattleDataCons.towerBossNumber.Add(2, CommonUtils.ParseInt(attrVal));
                            break;

                        case "tower3_boss_num":
                            BattleDataCons.towerBossNumber.Add(3, CommonUtils.ParseInt(attrVal));
                            break;

                        case "tower4_boss_num":
                            BattleDataCons.towerBossNumber.Add(4, CommonUtils.ParseInt(attrVal));
                            break;

                        case "tower5_boss_num":
                            BattleDataCons.towerBossNumber.Add(5, CommonUtils.ParseInt(attrVal));
                            break;

                        case "tower6_boss_num":
                            BattleDataCons.towerBossNumber.Add(6, CommonUtils.ParseInt(attrVal));
                            break;


                        case "PVP_STAND_POS_0":
                            // Coordinates are three floats joined by underscores, and a minus sign
                            // does not interfere with the split. For example, "-2.5_0_1" becomes
                            // Vector3(-2.5, 0, 1). Fewer than three parts throws
                            // IndexOutOfRangeException; extra parts are ignored.
                            string[] standPos0 = attrVal.Split('_');
                            Vector3 v30 = new Vector3(CommonUtils.ParseFloat(standPos0[0]),
                                                      CommonUtils.ParseFloat(standPos0[1]),
                                                      CommonUtils.ParseFloat(standPos0[2]));
                            // Position 0 maps to StandPos.OutOfScreen. Positions 1 to 5 fill the
                            // Left slots and 6 to 10 fill the Right slots, in the order the cases
                            // list them.
                            BattleDataCons.pvpStandPos.Add(StandPos.OutOfScreen, v30);
                            break;

                        case "PVP_STAND_POS_1":
                            string[] standPos = attrVal.Split('_');
                            Vector3 v3 = new Vector3(CommonUtils.ParseFloat(standPos[0]),
                                                     CommonUtils.ParseFloat(standPos[1]),
                                                     CommonUtils.ParseFloat(standPos[2]));
                            BattleDataCons.pvpStandPos.Add(StandPos.LeftMiddle, v3);
                            break;

                        case "PVP_STAND_POS_2":
                            string[] standPos1 = attrVal.Split('_');
                            Vector3 v31 = new Vector3(CommonUtils.ParseFloat(standPos1[0]),
                                                      CommonUtils.ParseFloat(standPos1[1]),
                                                      CommonUtils.ParseFloat(standPos1[2]));
                            BattleDataCons.pvpStandPos.Add(StandPos.LeftInside, v31);
                            break;

                        case "PVP_STAND_POS_3":
                            string[] standPos2 = attrVal.Split('_');
                            Vector3 v32 = new Vector3(CommonUtils.ParseFloat(standPos2[0]),
                                                      CommonUtils.ParseFloat(standPos2[1]),
                                                      CommonUtils.ParseFloat(standPos2[2]));
                            BattleDataCons.pvpStandPos.Add(StandPos.LeftOutside, v32);
                            break;

                        case "PVP_STAND_POS_4":
                            string[] standPos3 = attrVal.Split('_');
                            Vector3 v33 = new Vector3(CommonUtils.ParseFloat(standPos3[0]),
                                                      CommonUtils.ParseFloat(standPos3[1]),
                                                      CommonUtils.ParseFloat(standPos3[2]));
                            BattleDataCons.pvpStandPos.Add(StandPos.LeftFrontInside, v33);
                            break;

                        case "PVP_STAND_POS_5":
                            string[] standPos4 = attrVal.Split('_');
                            Vector3 v34 = new Vector3(CommonUtils.ParseFloat(standPos4[0]),
                                                      CommonUtils.ParseFloat(standPos4[1]),
                                                      CommonUtils.ParseFloat(standPos4[2]));
                            BattleDataCons.pvpStandPos.Add(StandPos.LeftFrontOutside, v34);
                            break;

                        case "PVP_STAND_POS_6":
                            string[] standPos5 = attrVal.Split('_');
                            Vector3 v35 = new Vector3(CommonUtils.ParseFloat(standPos5[0]),
                                                      CommonUtils.ParseFloat(standPos5[1]),
                                                      CommonUtils.ParseFloat(standPos5[2]));
                            BattleDataCons.pvpStandPos.Add(StandPos.RightMiddle, v35);
                            break;

                        case "PVP_STAND_POS_7":
                            string[] standPos6 = attrVal.Split('_');
                            Vector3 v36 = new Vector3(CommonUtils.ParseFloat(standPos6[0]),
                                                      CommonUtils.ParseFloat(standPos6[1]),
                                                      CommonUtils.ParseFloat(standPos6[2]));
                            BattleDataCons.pvpStandPos.Add(StandPos.RightInside, v36);
                            break;

                        case "PVP_STAND_POS_8":
                            string[] standPos7 = attrVal.Split('_');
                            Vector3 v37 = new Vector3(CommonUtils.ParseFloat(standPos7[0]),
                                                      CommonUtils.ParseFloat(standPos7[1]),
                                                      CommonUtils.ParseFloat(standPos7[2]));
                            BattleDataCons.pvpStandPos.Add(StandPos.RightOutside, v37);
                            break;

                        case "PVP_STAND_POS_9":
                            string[] standPos8 = attrVal.Split('_');
                            Vector3 v38 = new Vector3(CommonUtils.ParseFloat(standPos8[0]),
                                                      CommonUtils.ParseFloat(standPos8[1]),
                                                      CommonUtils.ParseFloat(standPos8[2]));
                            BattleDataCons.pvpStandPos.Add(StandPos.RightFrontInside, v38);
                            break;

                        case "PVP_STAND_POS_10":
                            string[] standPos9 = attrVal.Split('_');
                            Vector3 v39 = new Vector3(CommonUtils.ParseFloat(standPos9[0]),
                                                      CommonUtils.ParseFloat(standPos9[1]),
                                                      CommonUtils.ParseFloat(standPos9[2]));
                            BattleDataCons.pvpStandPos.Add(StandPos.RightFrontOutside, v39);
                            break;

                        // Rotations reuse the three-float underscore format of the stand positions
                        // and fill pvpStandRot, keyed by side instead of by numbered slot.
                        case "LeftRotation":
                            string[] standRotaion0 = attrVal.Split('_');
                            Vector3 v40 = new Vector3(CommonUtils.ParseFloat(standRotaion0[0]),
                                                      CommonUtils.ParseFloat(standRotaion0[1]),
                                                      CommonUtils.ParseFloat(standRotaion0[2]));
                            BattleDataCons.pvpStandRot.Add(StandRotation.Left, v40);
                            break;

                        case "RightRotation":
                            string[] standRotaion1 = attrVal.Split('_');
                            Vector3 v41 = new Vector3(CommonUtils.ParseFloat(standRotaion1[0]),
                                                      CommonUtils.ParseFloat(standRotaion1[1]),
                                                      CommonUtils.ParseFloat(standRotaion1[2]));
                            BattleDataCons.pvpStandRot.Add(StandRotation.Right, v41);
                            break;
                        // The four EquipmentUpgradeInfo_ attributes build one upgrade row per
                        // element, using the equ object created for that element.
                        case "EquipmentUpgradeInfo_lvl":
                            // The level has to be set before the cost attribute is read, because
                            // cost is the step that stores the row under this level.
                            equ.level = CommonUtils.ParseInt(attrVal);
                            break;
                        case "EquipmentUpgradeInfo_exp":
                            equ.exp = CommonUtils.ParseInt(attrVal);
                            break;
                        case "EquipmentUpgradeInfo_addPer":
                            // Unlike the other equipment values, the add percentage is parsed as a
                            // float and is not divided by 100.
                            equ.attrAddPer = CommonUtils.ParseFloat(attrVal);
                            break;
                        case "EquipmentUpgradeInfo_cost":
                            equ.cost = CommonUtils.ParseInt(attrVal);
                            // Stores the row under equ.level as it stands at this moment. If
                            // EquipmentUpgradeInfo_lvl is missing or comes after cost in the
                            // element, the row is keyed by the field's default value. A second
                            // cost attribute on the same element would try to add the same level
                            // again.
                            BattleDataCons.equUpgradeInfo.Add(equ.level, equ);
                            break;

                        case "life_per_bad":
                            // The life percentage table is written through the indexer, so
                            // repeating these attributes replaces the earlier value rather than
                            // adding a second entry.
                            BattleDataCons.CatLifeProPercent[CatLifeProperties.Bad] = CommonUtils.ParseFloat(attrVal);
                            break;

                        case "life_per_normal":
                            BattleDataCons.CatLifeProPercent[CatLifeProperties.Normal] = CommonUtils.ParseFloat(attrVal);
                            break;

                        case "life_per_good":
                            BattleDataCons.CatLifeProPercent[CatLifeProperties.Good] = CommonUtils.ParseFloat(attrVal);
                            break;

                        case "life_per_perfect":
                            BattleDataCons.CatLifeProPercent[CatLifeProperties.Perfect] = CommonUtils.ParseFloat(attrVal);
                            break;

                        case "npc_anms":
                            string npc_anms = attrVal;
                            // Comma-separated names are appended in order; for example,
                            // "idle,jump" adds "idle" and then "jump". Parts are neither trimmed
                            // nor filtered, so "a, b" adds " b" and an empty value adds one empty
                            // string. Every later parse keeps appending to the same list.
                            string[] anms = npc_anms.Split(',');
                            for (int i = 0; i < anms.Length; i++)
                            {
                                BattleDataCons.NPC_RAND_ANMS.Add(anms[i]);
                            }
                            break;
                    }
                }
            }
            // Reached only when every attribute parsed without an exception. A failing case aborts
            // the setter partway and leaves the shared tables partly filled.
            Debug.Log("complete parse BattleXml.xml");
        }
    }

    /// <summary>
    /// Fills ServerBattleDataCons with server-side battle settings. The values replace earlier
    /// ones, and unlisted attribute names are ignored.
    /// </summary>
    public string ServerBattleXml
    {
        set
        {
            XmlNode xmlNode = XMLFactory.ParseXML(value);
            foreach (XmlNode element in xmlNode.ChildNodes)
            {
                foreach (XmlAttribute attr in element.Attributes)
                {
                    string attrVal = attr.Value;
                    switch (attr.Name)
                    {
                        case "DamegeRandom":
                            // Expects exactly min and max joined by an underscore; for example,
                            // "0.9_1.1" sets min 0.9 and max 1.1. Any other number of parts leaves
                            // both unchanged, and the order of the two numbers is not checked.
                            string[] random = attrVal.Split('_');
                            if (random.Length == 2)
                            {
                                ServerBattleDataCons.damageRandomMin = CommonUtils.ParseFloat(random[0]);
                                ServerBattleDataCons.damageRandomMax = CommonUtils.ParseFloat(random[1]);
                            }
                            break;

                        case "parry_StrikeBack_increase":
                            // Read as an integer and stored directly, replacing the earlier value.
                            ServerBattleDataCons.parry_StrikeBack_increase = CommonUtils.ParseInt(attrVal);
                            break;
                    }
                }
            }
            Debug.Log("complete parse ServerBattleXml.xml");
        }
    }

    /// <summary>
    /// Builds one ResourceData per child element and registers it in LoadMgr.i.ResourceDic under
    /// its key. Attribute order inside an element does not matter, because the row is stored only
    /// after all of its attributes are read.
    /// </summary>
    public string BattleResourceXML
    {
        set
        {
            XmlNode xmlNode = XMLFactory.ParseXML(value);
            foreach (XmlNode element in xmlNode.ChildNodes)
            {
                // A fresh ResourceData per element means fields absent from an element keep the
                // defaults of a new ResourceData.
                ResourceData data = new ResourceData();
                foreach (XmlAttribute attr in element.Attributes)
                {
                    string attrVal = attr.Value;
                    switch (attr.Name)
                    {
                        case "key":
                            data.key = attrVal;
                            break;
                        case "name":
                            data.name = attrVal;
                            break;
                        case "type":
                            // The integer is cast to ResourceModule without a range check, so a
                            // number with no matching enum member is kept as that raw value.
                            data.type = (ResourceModule)CommonUtils.ParseInt(attrVal);
                            break;
                        case "version":
                            data.version = CommonUtils.ParseInt(attrVal);
                            break;
                        case "priority":
                            data.priority = CommonUtils.ParseInt(attrVal);
                            break;
                        case "path":
                            // The path attribute is stored in the URL field.
                            data.URL = attrVal;
                            break;
                    }
                }
                // Indexer assignment: a later element with the same key replaces the earlier one,
                // and reparsing overwrites entries rather than duplicating them.
                LoadMgr.i.ResourceDic[data.key] = data;
            }
            Debug.Log("complete parse BattleResourceXML.xml");
        }
    }

    /// <summary>
    /// Builds one TowerInfos per element and stores it in BattleDataCons.TowerLayerInfo keyed by
    /// its layer number.
    /// </summary>
    public string TowerXml
    {
        set
        {
            XmlNode xmlNode = XMLFactory.ParseXML(value);
            foreach (XmlNode element in xmlNode.ChildNodes)
            {
                TowerInfos info = new TowerInfos();
                foreach (XmlAttribute attr in element.Attributes)
                {
                    string attrVal = attr.Value;
                    switch (attr.Name)
                    {
                        case "layer":
                            info.layer = CommonUtils.ParseInt(attrVal);
                            break;

                        case "bossnum":
                            info.bossNumber = CommonUtils.ParseInt(attrVal);
                            break;

                        // The description text is kept exactly as written in the attribute.
                        case "des":
                            info.des = attrVal;
                            break;

                        case "awards":
                            // Rewards are a comma list appended to info.awards in order, so the
                            // awards list has to exist on a new TowerInfos. Entries are not
                            // trimmed; for example, "a,b" adds "a" and "b".
                            string[] awards = attrVal.Split(',');
                            for (int i = 0; i < awards.Length; i++)
                            {
                                info.awards.Add(awards[i]);
                            }
                            break;
                    }
                }
                // The ContainsKey branch makes this an insert-or-replace, so a duplicated layer
                // keeps the last element. An element without a layer attribute is stored under the
                // default layer value.
                if (BattleDataCons.TowerLayerInfo.ContainsKey(info.layer))
                {
                    BattleDataCons.TowerLayerInfo[info.layer] = info;
                }
                else
                {
                    BattleDataCons.TowerLayerInfo.Add(info.layer, info);
                }
            }
            Debug.Log("complete parse TowerXml.xml");
        }
    }

    /// <summary>
    /// Builds one Skill per element and stores it in BattleDataCons.skillTable by id. BossXml later
    /// clones entries from that table, so this setter must have run before it.
    /// </summary>
    public string SkillXml
    {
        set
        {
            XmlNode xmlNode = XMLFactory.ParseXML(value);
            foreach (XmlNode element in xmlNode.ChildNodes)
            {
                // Each Skill starts fresh, so fields absent from an element keep the Skill
                // defaults. The collections filled below (buffs, failType, attackCount,
                // demageSection, percentSection, addHpPer) are used without null checks and must
                // be created by its constructor.
                Skill skill = new Skill();
                foreach (XmlAttribute attr in element.Attributes)
                {
                    string attrVal = attr.Value;
                    switch (attr.Name)
                    {
                        case "id":
                            // Unchecked enum cast. An element without an id leaves the default
                            // SkillTable value and overwrites whatever skill is stored under it.
                            skill.id = (SkillTable)CommonUtils.ParseInt(attrVal);
                            break;
                        case "name":
                            skill.name = attrVal;
                            break;
                        case "initiative":
                            // Two booleans joined by an underscore: the first sets initiative and
                            // the second isAttack. A value that does not split into exactly two
                            // parts is skipped, leaving both flags at their defaults.
                            string[] strInitParams = attrVal.Split('_');
                            if (strInitParams.Length == 2)
                            {
                                skill.initiative = CommonUtils.ParseBool(strInitParams[0]);
                                skill.isAttack = CommonUtils.ParseBool(strInitParams[1]);
                            }
                            break;
                        case "ignoreFlag":
                            skill.ignoreFlag = CommonUtils.ParseBool(attrVal);
                            break;
                        case "targetType":
                            skill.targetType = (SkillTargetType)CommonUtils.ParseInt(attrVal);
                            // The number is cast to SkillTargetType without a range check.
                            break;
                        case "priority":
                            skill.priority = CommonUtils.ParseInt(attrVal);
                            break;
                        case "coolDown":
                            skill.coolDown = CommonUtils.ParseInt(attrVal);
                            break;
                        case "nextSkill":
                            skill.nextSkill = (SkillTable)CommonUtils.ParseInt(attrVal);
                            break;
                        case "mustUseThisCondition":
                            skill.mustUseThisCondition = CommonUtils.ParseInt(attrVal);
                            break;
                        case "canUseThisCondition":
                            skill.canUseThisCondition = CommonUtils.ParseInt(attrVal);
                            break;
                        case "buffs":
                            // Two BuffTable ids fill slots 0 and 1 of skill.buffs, so that array
                            // needs at least two entries. Other part counts are skipped.
                            string[] strBuff = attrVal.Split('_');
                            if (strBuff.Length == 2)
                            {
                                skill.buffs[0] = (BuffTable)CommonUtils.ParseInt(strBuff[0]);
                                skill.buffs[1] = (BuffTable)CommonUtils.ParseInt(strBuff[1]);
                            }
                            break;
                        case "hitRate":
                            skill.hitRate = CommonUtils.ParseInt(attrVal);
                            break;
                        case "failType":
                            string[] strSkillFail = attrVal.Split('_');
                            // Five booleans in a fixed order: Interrupt, Dodge, Parry, StrikeBack,
                            // CriticalStrike. Each key is overwritten if present and added
                            // otherwise, so the result is the same whether or not the Skill
                            // constructor pre-seeds failType. Any count other than five leaves
                            // failType untouched.
                            if (strSkillFail.Length == 5)
                            {
                                if (skill.failType.ContainsKey(BattleDataAttrIdx.Interrupt))
                                {
                                    skill.failType[BattleDataAttrIdx.Interrupt] = CommonUtils.ParseBool(strSkillFail[0]);
                                }
                                else
                                {
                                    skill.failType.Add(BattleDataAttrIdx.Interrupt, CommonUtils.ParseBool(strSkillFail[0]));
                                }

                                if (skill.failType.ContainsKey(BattleDataAttrIdx.Dodge))
                                {
                                    skill.failType[BattleDataAttrIdx.Dodge] = CommonUtils.ParseBool(strSkillFail[1]);
                                }
                                else
                                {
                                    skill.failType.Add(BattleDataAttrIdx.Dodge, CommonUtils.ParseBool(strSkillFail[1]));
                                }

                                if (skill.failType.ContainsKey(BattleDataAttrIdx.Parry))
                                {
                                    skill.failType[BattleDataAttrIdx.Parry] = CommonUtils.ParseBool(strSkillFail[2]);
                                }
                                else
                                {
                                    skill.failType.Add(BattleDataAttrIdx.Parry, CommonUtils.ParseBool(strSkillFail[2]));
                                }

                                if (skill.failType.ContainsKey(BattleDataAttrIdx.StrikeBack))
                                {
                                    skill.failType[BattleDataAttrIdx.StrikeBack] = CommonUtils.ParseBool(strSkillFail[3]);
                                }
                                else
                                {
                                    skill.failType.Add(BattleDataAttrIdx.StrikeBack, CommonUtils.ParseBool(strSkillFail[3]));
                                }

                                if (skill.failType.ContainsKey(BattleDataAttrIdx.CriticalStrike))
                                {
                                    skill.failType[BattleDataAttrIdx.CriticalStrike] = CommonUtils.ParseBool(strSkillFail[4]);
                                }
                                else
                                {
                                    skill.failType.Add(BattleDataAttrIdx.CriticalStrike, CommonUtils.ParseBool(strSkillFail[4]));
                                }
                            }
                            break;
                        case "attackCount":
                            string[] strAttackCount = attrVal.Split('_');
                            if (strAttackCount.Length == 2)
                            {
                                // Same insert-or-replace pattern with fixed keys 0 and 1, holding
                                // the first and second parsed integers; for example, "2_4" gives
                                // {0: 2, 1: 4}. Other part counts are skipped.
                                if (skill.attackCount.ContainsKey(0))
                                {
                                    skill.attackCount[0] = CommonUtils.ParseInt(strAttackCount[0]);
                                }
                                else
                                {
                                    skill.attackCount.Add(0, CommonUtils.ParseInt(strAttackCount[0]));
                                }

                                if (skill.attackCount.ContainsKey(1))
                                {
                                    skill.attackCount[1] = CommonUtils.ParseInt(strAttackCount[1]);
                                }
                                else
                                {
                                    skill.attackCount.Add(1, CommonUtils.ParseInt(strAttackCount[1]));
                                }
                            }
                            break;

                        case "demageSection":
                            string[] strDemageScope = attrVal.Split('_');
                            // Same two-part layout as attackCount, storing the first integer at
                            // key 0 and the second at key 1 of demageSection.
                            if (strDemageScope.Length == 2)
                            {
                                if (skill.demageSection.ContainsKey(0))
                                {
                                    skill.demageSection[0] = CommonUtils.ParseInt(strDemageScope[0]);
                                }
                                else
                                {
                                    skill.demageSection.Add(0, CommonUtils.ParseInt(strDemageScope[0]));
                                }

                                if (skill.demageSection.ContainsKey(1))
                                {
                                    skill.demageSection[1] = CommonUtils.ParseInt(strDemageScope[1]);
                                }
                                else
                                {
                                    skill.demageSection.Add(1, CommonUtils.ParseInt(strDemageScope[1]));
                                }
                            }
                            break;

                        case "percentSection":
                            string[] strRangePer = attrVal.Split('_');
                            if (strRangePer.Length == 2)
                            {
                                // Both parts are whole-number percents turned into fractions. For
                                // example, "50_20" stores 0.5 at key 0 and 0.2 at key 1.
                                float tempPer = (CommonUtils.ParseInt(strRangePer[0]) / 100f);
                                float tempFixedPer = (CommonUtils.ParseInt(strRangePer[1]) / 100f);

                                if (skill.percentSection.ContainsKey(0))
                                {
                                    skill.percentSection[0] = tempPer;
                                }
                                else
                                {
                                    skill.percentSection.Add(0, tempPer);
                                }

                                if (skill.percentSection.ContainsKey(1))
                                {
                                    skill.percentSection[1] = tempFixedPer;
                                }
                                else
                                {
                                    skill.percentSection.Add(1, tempFixedPer);
                                }
                            }
                            break;

                        case "hpPer":
                            string[] strHpPer = attrVal.Split('_');
                            // Walks every HpSkillHurtType from EnemyAmountHp up to, but not
                            // including, Total. The member whose numeric value is n reads part n -
                            // 1 and divides it by 100. There is no length check here, so a value
                            // with too few parts throws IndexOutOfRangeException.
                            for (HpSkillHurtType tempHpType = HpSkillHurtType.EnemyAmountHp; tempHpType < HpSkillHurtType.Total; tempHpType++)
                            {
                                skill.addHpPer[tempHpType] = CommonUtils.ParseInt(strHpPer[(int)(tempHpType - 1)]) / 100f;
                            }
                            break;
                        case "myCalcAttrIndex":
                            break;

                        case "theirCalcAttrIndex":
                            break;
                        case "formula":
                            skill.formulas = attrVal;
                            break;
                        case "defensePer":
                            // Uses ParseFloat rather than ParseInt before dividing by 100; for
                            // example, "35" becomes 0.35.
                            skill.defensePer = CommonUtils.ParseFloat(attrVal) / 100f;
                            break;
                        case "SummonID":
                            skill.SummonID = attrVal;
                            break;
                        case "petAmount":
                            skill.petAmount = CommonUtils.ParseInt(attrVal);
                            break;
                        case "descript":
                            skill.descript = attrVal;
                            break;
                        case "anmLen":
                            skill.anmLength = CommonUtils.ParseFloat(attrVal);
                            break;
                    }
                }
                // Indexer assignment replaces any skill already stored under the same id,
                // including one from an earlier parse.
                BattleDataCons.skillTable[skill.id] = skill;

            }
            Debug.Log("complete parse SkillXml.xml");
        }
    }

    /// <summary>
    /// Builds one Buff per element and stores it in BattleDataCons.buffTable keyed by id. Attribute
    /// order inside an element does not matter, because storing happens after the attribute loop.
    /// </summary>
    public string buffXml
    {
        set
        {
            XmlNode xmlNode = XMLFactory.ParseXML(value);
            foreach (XmlNode element in xmlNode.ChildNodes)
            {
                // The limitType object, the addAttr, addPerAttr and addHpPer collections are used
                // without null checks, so a new Buff must already provide them.
                Buff buff = new Buff();
                foreach (XmlAttribute attr in element.Attributes)
                {
                    string attrVal = attr.Value;
                    switch (attr.Name)
                    {
                        case "id":
                            buff.id = (BuffTable)CommonUtils.ParseInt(attrVal);
                            break;
                        case "name":
                            buff.name = attrVal;
                            break;
                        case "limitType":
                            // The first part sets LimitAttack and the second LimitCure. Any count
                            // other than two leaves both flags untouched.
                            string[] strLimitType = attrVal.Split('_');
                            if (strLimitType.Length == 2)
                            {
                                buff.limitType.LimitAttack = CommonUtils.ParseBool(strLimitType[0]);
                                buff.limitType.LimitCure = CommonUtils.ParseBool(strLimitType[1]);
                            }
                            break;
                        case "duration":
                            buff.duration = CommonUtils.ParseInt(attrVal);
                            break;
                        case "effectCount":
                            buff.effectCount = CommonUtils.ParseInt(attrVal);
                            break;
                        case "successRate":
                            buff.successRate = CommonUtils.ParseInt(attrVal);
                            break;
                        case "coolDown":
                            buff.coolDown = CommonUtils.ParseInt(attrVal);
                            break;
                        case "durationHours":
                            buff.durationHours = CommonUtils.ParseFloat(attrVal);
                            break;
                        case "vampire":
                            buff.vampire = CommonUtils.ParseInt(attrVal) / 100f;
                            break;
                        case "defendFromHarmType":
                            buff.defendFromHarmType = (DefendFromHarmType)CommonUtils.ParseInt(attrVal);
                            break;
                        case "addAttr":
                            string[] strAddAttr = attrVal.Split('_');
                            // Each BattleDataAttrIdx from Strength up to Total reads part (value -
                            // 1) as a flat integer bonus, so the value lists attribute bonuses
                            // first. If that range covered three members valued 1 to 3,
                            // "5_0_2_10_-3" would give bonuses 5, 0 and 2. Too few parts throws
                            // IndexOutOfRangeException.
                            for (BattleDataAttrIdx tempIdx = BattleDataAttrIdx.Strength;
                                tempIdx < BattleDataAttrIdx.Total; tempIdx++)
                            {
                                buff.addAttr[tempIdx] = CommonUtils.ParseInt(strAddAttr[(int)(tempIdx - 1)]);
                            }
                            // These two are read from the end of the array, so the last two parts
                            // are enemy and friend damage; in the example above, 10 and -3. If the
                            // value has no parts beyond the bonuses, they reread the last two
                            // bonus parts.
                            buff.AddEnemyDamageNum = CommonUtils.ParseInt(strAddAttr[strAddAttr.Length - 2]);
                            buff.AddFriendDamageNum = CommonUtils.ParseInt(strAddAttr[strAddAttr.Length - 1]);
                            break;
                        case "addPerAttr":
                            string[] strPerAddAttr = attrVal.Split('_');
                            for (BattleDataAttrIdx tempIdx = BattleDataAttrIdx.Strength;
                                tempIdx < BattleDataAttrIdx.Total; tempIdx++)
                            {
                                // Same layout as addAttr, but every part is a whole-number percent
                                // divided by 100, so "15" becomes 0.15. The two trailing damage
                                // parts are divided the same way.
                                buff.addPerAttr[tempIdx] = CommonUtils.ParseInt(strPerAddAttr[(int)(tempIdx - 1)]) / 100f;
                            }
                            buff.AddEnemyDamagePer = CommonUtils.ParseInt(strPerAddAttr[strPerAddAttr.Length - 2]) / 100f;
                            buff.AddFriendDamagePer = CommonUtils.ParseInt(strPerAddAttr[strPerAddAttr.Length - 1]) / 100f;
                            break;
                        case "hpPer":
                            string[] strHpPer = attrVal.Split('_');
                            // Each HpHurtType from AmountHp up to Total reads part (value - 1).
                            // Too few parts throws IndexOutOfRangeException.
                            for (HpHurtType tempHpType = HpHurtType.AmountHp; tempHpType < HpHurtType.Total; tempHpType++)
                            {
                                // HurtHP keeps the parsed integer as-is, so "300" stays 300, while
                                // every other member is divided by 100, so "20" becomes 0.2.
                                if (tempHpType == HpHurtType.HurtHP)
                                {
                                    buff.addHpPer[tempHpType] = CommonUtils.ParseInt(strHpPer[(int)(tempHpType - 1)]);
                                }
                                else
                                {
                                    buff.addHpPer[tempHpType] = CommonUtils.ParseInt(strHpPer[(int)(tempHpType - 1)]) / 100f;
                                }
                            }
                            break;
                        case "descript":
                            buff.descript = attrVal;
                            break;
                    }
                }
                // Insert-or-replace by id, so the last element for an id wins and reparsing does
                // not add duplicates.
                if (BattleDataCons.buffTable.ContainsKey(buff.id))
                {
                    BattleDataCons.buffTable[buff.id] = buff;
                }
                else
                {
                    BattleDataCons.buffTable.Add(buff.id, buff);
                }
            }
            Debug.Log("complete parse buffXml.xml");
        }
    }

    /// <summary>
    /// Fills BattleDataCons.buffParticleTable, keyed by the same kind of BuffTable ids that buffXml
    /// uses. Indexer assignment keeps the last element per id. Nothing here requires buffXml to
    /// have been parsed first.
    /// </summary>
    public string buffParticleXml
    {
        set
        {
            XmlNode xmlNode = XMLFactory.ParseXML(value);
            foreach (XmlNode element in xmlNode.ChildNodes)
            {
                BuffParticleInfo buffParticle = new BuffParticleInfo();
                foreach (XmlAttribute attr in element.Attributes)
                {
                    string attrVal = attr.Value;
                    switch (attr.Name)
                    {
                        case "id":
                            buffParticle.id = (BuffTable)CommonUtils.ParseInt(attrVal);
                            break;
                        case "duration":
                            buffParticle.duration = CommonUtils.ParseInt(attrVal);
                            break;
                        case "bout":
                            buffParticle.bout = CommonUtils.ParseInt(attrVal);
                            break;
                        case "effectCount":
                            buffParticle.effectCount = CommonUtils.ParseInt(attrVal);
                            break;
                    }
                }
                BattleDataCons.buffParticleTable[buffParticle.id] = buffParticle;
            }
            Debug.Log("complete parse buffParticleXml.xml");
        }
    }

    /// <summary>
    /// Builds one Pet per element and stores it in BattleDataCons.petTable by its id, which is kept
    /// as text rather than cast to an enum like the skill and buff ids.
    /// </summary>
    public string petXml
    {
        set
        {
            XmlNode xmlNode = XMLFactory.ParseXML(value);
            foreach (XmlNode element in xmlNode.ChildNodes)
            {
                Pet pet = new Pet();
                foreach (XmlAttribute attr in element.Attributes)
                {
                    string attrVal = attr.Value;
                    switch (attr.Name)
                    {
                        case "id":
                            pet.id = attrVal;
                            break;

                        case "name":
                            pet.name = attrVal;
                            break;

                        case "duration":
                            pet.duration = CommonUtils.ParseInt(attrVal);
                            break;

                        case "type":
                            // The type is stored as a plain integer, with no enum cast.
                            pet.type = CommonUtils.ParseInt(attrVal);
                            break;

                        case "hp":
                            pet.hp = CommonUtils.ParseInt(attrVal);
                            break;

                        case "skin":
                            pet.skin = attrVal;
                            break;

                        case "Strength":
                            // Attribute names are case sensitive and must match as written:
                            // "Strength" is capitalised, while "agile" and "stamina" are not.
                            pet.Strength = CommonUtils.ParseInt(attrVal);
                            break;

                        case "agile":
                            pet.Agile = CommonUtils.ParseInt(attrVal);
                            break;

                        case "stamina":
                            pet.Stamina = CommonUtils.ParseInt(attrVal);
                            break;

                        case "strengthPer":
                            // The Per attributes are whole-number percents, so "25" becomes 0.25.
                            pet.StrengthPer = CommonUtils.ParseInt(attrVal) / 100f;
                            break;

                        case "agilePer":
                            pet.AgilePer = CommonUtils.ParseInt(attrVal) / 100f;
                            break;

                        case "staminaPer":
                            pet.StaminaPer = CommonUtils.ParseInt(attrVal) / 100f;
                            break;

                        case "buff":
                            // Only cast to BuffTable and not looked up in buffTable, so buffXml
                            // does not need to be parsed before this.
                            pet.buffID = (BuffTable)CommonUtils.ParseInt(attrVal);
                            break;
                    }
                }
                // Insert-or-replace by id; a later element with the same id wins.
                if (BattleDataCons.petTable.ContainsKey(pet.id))
                {
                    BattleDataCons.petTable[pet.id] = pet;
                }
                else
                {
                    BattleDataCons.petTable.Add(pet.id, pet);
                }
            }
            Debug.Log("complete parse petXml.xml");
        }
    }

    /// <summary>
    /// Builds one Boss per element and stores it in BattleDataCons.bossTable by CatID. Skills are
    /// cloned out of skillTable, so SkillXml must have been assigned before this property.
    /// </summary>
    public string BossXml
    {
        set
        {
            XmlNode xmlNode = XMLFactory.ParseXML(value);
            foreach (XmlNode element in xmlNode.ChildNodes)
            {
                Boss item = new Boss();
                foreach (XmlAttribute attr in element.Attributes)
                {
                    string attrVal = attr.Value;
                    switch (attr.Name)
                    {
                        case "id":
                            // Every boss id pairs the fixed userId "BOSS" with the parsed index;
                            // for example, id="7" gives CatID { userId "BOSS", index 7 }.
                            item.id = new CatID { userId = "BOSS", index = CommonUtils.ParseInt(attrVal) };
                            break;

                        case "name":
                            item.name = attrVal;
                            break;

                        case "type":
                            item.type = CommonUtils.ParseInt(attrVal);
                            break;

                        case "skin":
                            item.skin = attrVal;
                            break;

                        case "level":
                            item.level = CommonUtils.ParseInt(attrVal);
                            break;

                        case "base_attr":
                            string[] strAttrs = attrVal.Split('_');
                            // Three integers in the order strength, agile, stamina, for example
                            // "30_20_50". Any other count skips all three, leaving their defaults.
                            if (strAttrs.Length == 3)
                            {
                                item.strength = CommonUtils.ParseInt(strAttrs[0]);
                                item.agile = CommonUtils.ParseInt(strAttrs[1]);
                                item.stamina = CommonUtils.ParseInt(strAttrs[2]);
                            }
                            break;

                        case "skills":
                            // Each comma-separated skill id is cast to SkillTable and looked up in
                            // skillTable, so each id must already be stored there by SkillXml. The
                            // boss receives what Clone returns rather than the shared template
                            // object.
                            string[] skillParam = attrVal.Split(',');
                            foreach (string str in skillParam)
                            {
                                SkillTable tempSkill = (SkillTable)CommonUtils.ParseInt(str);
                                item.skills.Add(BattleDataCons.skillTable[tempSkill].Clone());
                            }
                            break;

                        case "firstSkills":
                            // firstSkills keeps only the SkillTable ids, with no table lookup, so
                            // these ids do not have to exist in skillTable when this runs.
                            string[] firstskillParam = attrVal.Split(',');
                            foreach (string str in firstskillParam)
                            {
                                SkillTable tempSkill = (SkillTable)CommonUtils.ParseInt(str);
                                item.firstSkills.Add(tempSkill);
                            }
                            break;

                    }
                }
                // Insert-or-replace keyed by CatID, so whether two bosses collide depends on how
                // CatID compares as a dictionary key.
                if (BattleDataCons.bossTable.ContainsKey(item.id))
                {
                    BattleDataCons.bossTable[item.id] = item;
                }
                else
                {
                    BattleDataCons.bossTable.Add(item.id, item);
                }
            }
            // As with the other setters, this is logged only after every element has been stored
            // without an exception.
            Debug.Log("complete parse BossXml.xml");
        }
    }
}

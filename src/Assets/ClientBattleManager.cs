/*
 * Runs the client side of battles as a lazily created singleton. It loads battle XML, registers
 * skill classes, checks daily limits and currency, then sends battle, tower, equipment and skill
 * requests through ServerNotify while keeping local cat data in step. ParseBattleData turns server
 * battle records into a BattleRecd of bouts, and fills dataDic with the participants that
 * GetGameData later reads. Replays run DisplayRecd, then EnterPvpScene, OnPostLoadLevel and
 * finally LevelPvpScene. These share recd, cbFunc, preLocal and isInPvpMode, so recd must be set
 * before the scene loads, and it is cleared on leaving.
 */
using System;
using System.IO;

using System.Collections;
using System.Collections.Generic;

using UnityEngine;

/// <summary>
/// Reached through the static i getter, which builds one instance; all the dictionaries and flags
/// below live on that instance.
/// </summary>
public class ClientBattleManager
{
    /// <summary>
    /// Stays null until i is first read.
    /// </summary>
    private static ClientBattleManager _i = null;

    public static ClientBattleManager i
    {
        get
        {
            // Init runs only here, right after construction, so the XML hand-off and skill
            // registration happen once per created instance; later reads return the same object.
            if (_i == null)
            {
                _i = new ClientBattleManager();
                _i.Init();
            }

            return _i;
        }
    }

    #region public data
    /// <summary>
    /// Transform moved by TowerOutSideDogMoveTo; while it is null that method does nothing.
    /// </summary>
    public Transform battleDogOutTower;
    /// <summary>
    /// Set by OnPostLoadLevel to the loaded scene's root, whose PvpScene component receives the
    /// record.
    /// </summary>
    public Transform pvpScene;
    #endregion

    #region members

    /// <summary>
    /// Becomes true in OnPostLoadLevel and false at the end of LevelPvpScene; IsInPvpMode and
    /// RecdDisplaySpeed read it.
    /// </summary>
    private bool isInPvpMode = false;
    /// <summary>
    /// Reported by RecdDisplaySpeed only while in pvp mode; outside it the getter yields 1 whatever
    /// is stored here.
    /// </summary>
    private int recdDisplaySpeed = 1;
    /// <summary>
    /// Set false by the plain and callback DisplayRecd overloads and true by the overload that
    /// takes a bool.
    /// </summary>
    public bool IsInReviewMode = false;

    //for tower
    private int lastReqTowerIndex = 0;

    //(gameData, actTransform)(for search)
    public Dictionary<GameData, Transform> dogTransDic = new Dictionary<GameData, Transform>();

    //预回顾等级
    public string preEnterPvpVisitId = "";
    /// <summary>
    /// Locale the player was in before the last battle scene; its setter also records whose room
    /// was being visited.
    /// </summary>
    private Locale preLocal = Locale.None;

    //Equipment Fresh Falg
    public LevelObject levelObj = new LevelObject();
    /// <summary>
    /// Holds item id strings; FreshEquipmentInfos casts each entry to string while draining, so
    /// anything other than a string or null makes that cast throw.
    /// </summary>
    public Queue needFreshEquipmentQueue = new Queue();
    private bool equipmentFreshed = false;
    /// <summary>
    /// Record being shown: set by DisplayRecd, read by EnterPvpScene and OnPostLoadLevel, cleared
    /// by LevelPvpScene.
    /// </summary>
    private BattleRecd recd = null;
    /// <summary>
    /// Callback run once when the battle scene is left, then cleared.
    /// </summary>
    private SimpleCall cbFunc = null;

    //Original 顺序刷新设置
    private Dictionary<CatID, Dictionary<int, bool>> optionDic = new Dictionary<CatID, Dictionary<int, bool>>();
    //小猫隐形后刷新颜色
    private Dictionary<int, Shader> dicSkinAlpha = new Dictionary<int, Shader>();

    //偷窃信息记录
    private Dictionary<CatID, bool> stealDic = new Dictionary<CatID, bool>();
    //背包打开时间记录
    private DateTime lastOpenBagTime = DateTime.Now;

    //各种状态值显示用
    private Dictionary<CatID, GameData> dataDic = new Dictionary<CatID, GameData>();
    /// <summary>
    /// Text built up while parsing and written with Debug.Log at the end;
    /// ParseBattleData(JSONObject) resets it, the Hashtable overload appends to what is already
    /// there.
    /// </summary>
    string logTxt = string.Empty;
    /// <summary>
    /// Per-hit state text appended by ParseEachBoutData; only the JSONObject form of
    /// ParseBattleData clears it.
    /// </summary>
    string eachTurnState = string.Empty;
    #endregion
    #region 基础属性

    public bool IsInPvpMode
    {
        get { return isInPvpMode; }
    }

    public int LastReqTowerIndex
    {
        get { return lastReqTowerIndex; }
        set { lastReqTowerIndex = value; }
    }

    public int RecdDisplaySpeed
    {
        get
        {
            // A stored speed of 3 takes effect only once OnPostLoadLevel has set pvp mode; before
            // that and after LevelPvpScene the getter yields 1.
            if (IsInPvpMode == false)
            {
                return 1;
            }
            return this.recdDisplaySpeed;
        }
        set
        {
            recdDisplaySpeed = value;
        }
    }

    public Locale PreLocal
    {
        get { return preLocal; }
        set
        {
            preLocal = value;
            // Entering from a room clears the visit id when the room is the player's own,
            // otherwise keeps the visited user's id so LevelPvpScene can visit them again. Other
            // locales leave preEnterPvpVisitId as it was.
            if (preLocal == Locale.Room)
            {
                if (Global.i.IsMyRoom == true)
                {
                    preEnterPvpVisitId = "";
                }
                else
                {
                    preEnterPvpVisitId = DataFactory.VisitUserId;
                }
            }
        }
    }

    #endregion
    #region init functions

    /// <summary>
    /// Reading i is the only effect: it creates and initializes the singleton if needed. The getter
    /// never yields null, so the early return is never taken.
    /// </summary>
    public void PreInit()
    {
        //安全设定
        if (i == null)
        {
            return;
        }
    }

    // Init all file data
    public void Init()
    {
        // Hands the raw XML text of each battle resource from Store.i to ClientBattleXmlManager.i
        // before any skill classes are registered.
        ClientBattleXmlManager.i.BattleXml = Store.i.GetRes<string>("xml/Battle");
        ClientBattleXmlManager.i.SkillXml = Store.i.GetRes<string>("xml/lang/skill");
        ClientBattleXmlManager.i.buffXml = Store.i.GetRes<string>("xml/lang/Buff");
        ClientBattleXmlManager.i.petXml = Store.i.GetRes<string>("xml/lang/pet");
        ClientBattleXmlManager.i.BossXml = Store.i.GetRes<string>("xml/lang/Boss");
        ClientBattleXmlManager.i.TowerXml = Store.i.GetRes<string>("xml/lang/Tower");
        ClientBattleXmlManager.i.buffParticleXml = Store.i.GetRes<string>("xml/BuffParticle");
        ClientBattleXmlManager.i.BattleResourceXML = Store.i.GetRes<string>("xml/resCfg");

        // Maps each SkillTable entry to the class that implements it; many passive entries share
        // NoEffectSkill. A SkillTable value missing from this list has no entry in skillMap.
        BattleDataCons.skillMap.Add(SkillTable.None, typeof(NoneSkill));
        BattleDataCons.skillMap.Add(SkillTable.PuTongGongJi, typeof(PuTongGongJi));
        BattleDataCons.skillMap.Add(SkillTable.FanJi, typeof(FanJi));
        BattleDataCons.skillMap.Add(SkillTable.TianShengShenLi, typeof(NoEffectSkill));
        BattleDataCons.skillMap.Add(SkillTable.ShenShouLingHuo, typeof(NoEffectSkill));
        BattleDataCons.skillMap.Add(SkillTable.JianYiBuQu, typeof(NoEffectSkill));
        BattleDataCons.skillMap.Add(SkillTable.ShuJinHuoLuo, typeof(NoEffectSkill));
        BattleDataCons.skillMap.Add(SkillTable.ZhongYongZhiDao, typeof(NoEffectSkill));
        BattleDataCons.skillMap.Add(SkillTable.PiCaoRouHou, typeof(NoEffectSkill));
        BattleDataCons.skillMap.Add(SkillTable.ShaShouBenSe, typeof(NoEffectSkill));
        BattleDataCons.skillMap.Add(SkillTable.ZhanDouQiangRen, typeof(NoEffectSkill));
        BattleDataCons.skillMap.Add(SkillTable.KuiJiaHuTi, typeof(NoEffectSkill));
        BattleDataCons.skillMap.Add(SkillTable.ZhiMingShouDuan, typeof(NoEffectSkill));
        BattleDataCons.skillMap.Add(SkillTable.XianFaZhiRen, typeof(NoEffectSkill));
        BattleDataCons.skillMap.Add(SkillTable.YouChouBiBao, typeof(NoEffectSkill));
        BattleDataCons.skillMap.Add(SkillTable.LianXuGongJi, typeof(NoEffectSkill));
        BattleDataCons.skillMap.Add(SkillTable.DunPaiFangYu, typeof(NoEffectSkill));
        BattleDataCons.skillMap.Add(SkillTable.LingBoWeiBu, typeof(NoEffectSkill));
        BattleDataCons.skillMap.Add(SkillTable.JiXianZhiMing, typeof(NoEffectSkill));
        BattleDataCons.skillMap.Add(SkillTable.ChuiSiZhengZha, typeof(NoEffectSkill));
        BattleDataCons.skillMap.Add(SkillTable.LiDaWuQiong, typeof(NoEffectSkill));
        BattleDataCons.skillMap.Add(SkillTable.MinRui, typeof(NoEffectSkill));
        BattleDataCons.skillMap.Add(SkillTable.GangJinTieGu, typeof(NoEffectSkill));
        BattleDataCons.skillMap.Add(SkillTable.YuHuo, typeof(NoEffectSkill));
        BattleDataCons.skillMap.Add(SkillTable.YuShui, typeof(NoEffectSkill));
        BattleDataCons.skillMap.Add(SkillTable.ShenSu, typeof(NoEffectSkill));
        BattleDataCons.skillMap.Add(SkillTable.BaoHuLu, typeof(NoEffectSkill));
        BattleDataCons.skillMap.Add(SkillTable.DaNanBuSi, typeof(DaNanBuSi));
        BattleDataCons.skillMap.Add(SkillTable.KuangZhanBenSe, typeof(KuangZhanBenSe));
        BattleDataCons.skillMap.Add(SkillTable.YouHuo, typeof(YouHuo));
        BattleDataCons.skillMap.Add(SkillTable.ShiWuYouHuo, typeof(ShiWuYouHuo));
        BattleDataCons.skillMap.Add(SkillTable.YuanChengDaJi, typeof(YuanChengDaJi));
        BattleDataCons.skillMap.Add(SkillTable.KuiLeiZhouShu, typeof(KuiLeiZhouShu));
        BattleDataCons.skillMap.Add(SkillTable.BeiCi, typeof(BeiCi));
        BattleDataCons.skillMap.Add(SkillTable.YaoShu, typeof(YaoShu));
        BattleDataCons.skillMap.Add(SkillTable.KongJuPaoXiao, typeof(KongJuPaoXiao));
        BattleDataCons.skillMap.Add(SkillTable.NuBuKeE, typeof(NuBuKeE));
        BattleDataCons.skillMap.Add(SkillTable.HuanXiang, typeof(HuanXiang));
        BattleDataCons.skillMap.Add(SkillTable.ZhaoHuan, typeof(ZhaoHuan));
        BattleDataCons.skillMap.Add(SkillTable.LieRenXianJing, typeof(LieRenXianJing));
        BattleDataCons.skillMap.Add(SkillTable.MengHuYiJi, typeof(MengHuYiJi));
        BattleDataCons.skillMap.Add(SkillTable.YeManChongZhuang, typeof(YeManChongZhuang));
        BattleDataCons.skillMap.Add(SkillTable.TouZhiZhaDan, typeof(TouZhiZhaDan));
        BattleDataCons.skillMap.Add(SkillTable.ZhiLiaoShu, typeof(ZhiLiaoShu));
        BattleDataCons.skillMap.Add(SkillTable.GuZhuYiZhi, typeof(GuZhuYiZhi));
        BattleDataCons.skillMap.Add(SkillTable.TaiShanYaDing, typeof(TaiShanYaDing));
        BattleDataCons.skillMap.Add(SkillTable.WuJinZheMo, typeof(WuJinZheMo));
        BattleDataCons.skillMap.Add(SkillTable.QiangLiHuiFu, typeof(QiangLiHuiFu));
        BattleDataCons.skillMap.Add(SkillTable.ChongJiBo, typeof(ChongJiBo));
        BattleDataCons.skillMap.Add(SkillTable.ShiXueGongJi, typeof(ShiXueGongJi));
        BattleDataCons.skillMap.Add(SkillTable.TiaoDou, typeof(TiaoDou));
        BattleDataCons.skillMap.Add(SkillTable.YinShenYaoShui, typeof(YinShenYaoShui));
        BattleDataCons.skillMap.Add(SkillTable.QuanLiTouZhi, typeof(QuanLiTouZhi));
        BattleDataCons.skillMap.Add(SkillTable.BangMangPaiKeSi, typeof(BangMangPaiKeSi));
        BattleDataCons.skillMap.Add(SkillTable.WeiKaiDeHunZhiYan, typeof(WeiKaiDeHunZhiYan));
        BattleDataCons.skillMap.Add(SkillTable.HunZhiYan, typeof(HunZhiYan));
        BattleDataCons.skillMap.Add(SkillTable.FanHunDie, typeof(FanHunDie));
        BattleDataCons.skillMap.Add(SkillTable.SiFanYu, typeof(SiFanYu));
        BattleDataCons.skillMap.Add(SkillTable.NiLuoHeDeZengLi, typeof(NiLuoHeDeZengLi));
        BattleDataCons.skillMap.Add(SkillTable.ANuBiSiDeZuZhou, typeof(ANuBiSiDeZuZhou));
        BattleDataCons.skillMap.Add(SkillTable.HeLuSiZhiYan, typeof(HeLuSiZhiYan));
        BattleDataCons.skillMap.Add(SkillTable.ZhanShenGuiLai, typeof(ZhanShenGuiLai));
        BattleDataCons.skillMap.Add(SkillTable.JinGu, typeof(JinGu));
        BattleDataCons.skillMap.Add(SkillTable.ChengHuoDaJie, typeof(ChengHuoDaJie));
        BattleDataCons.skillMap.Add(SkillTable.BaiMoAiXin, typeof(BaiMoAiXin));
        BattleDataCons.skillMap.Add(SkillTable.WanMoJiLe, typeof(WanMoJiLe));
        BattleDataCons.skillMap.Add(SkillTable.ErCiQuDong, typeof(ErCiQuDong));
        BattleDataCons.skillMap.Add(SkillTable.DuXingSheJi, typeof(DuXingSheJi));
        BattleDataCons.skillMap.Add(SkillTable.ChaoJiXiShou, typeof(ChaoJiXiShou));
        BattleDataCons.skillMap.Add(SkillTable.ZhongZiBaoDan, typeof(ZhongZiBaoDan));
        BattleDataCons.skillMap.Add(SkillTable.MoGuBaoZi, typeof(MoGuBaoZi));
        BattleDataCons.skillMap.Add(SkillTable.HengSao, typeof(HengSao));
        BattleDataCons.skillMap.Add(SkillTable.FengGouMoShi, typeof(FengGouMoShi));

        Debug.Log("ClientBattleManager Init complate!");
    }

    // Secondary data fresh, for localization
    public void FreshEquipmentInfos()
    {
        // Nothing runs when equipmentFreshed is set or the player has no battle data yet.
        if (equipmentFreshed == true)
            return;
        if (DataFactory.MyUserData.userBattleData == null)
            return;
        // Renames each bag equipment from ItemMgr and appends its upgrade level, so exp reaching
        // level 2 gives "Name +2" and level 0 adds no suffix. Entries with no equipment or no
        // ItemMgr data are skipped.
        foreach (BagItem bagItem in DataFactory.MyUserData.userBattleData.bagList)
        {
            if (bagItem == null || bagItem.equipment == null) continue;
            if (ItemMgr.i.HasntData(bagItem.sId)) continue;
            bagItem.equipment.name = ItemMgr.i[bagItem.sId].name;
            int level = GetEquipmentLevel(bagItem.equipment.exp);
            if (level >= 1)
                bagItem.equipment.name += " +" + level;
            bagItem.equipment.descript = ItemMgr.i[bagItem.sId].des;
        }

        // Then drains the queue; ids absent from equipmentTable are dropped without an update, and
        // the queue ends empty either way.
        while (needFreshEquipmentQueue.Count > 0)
        {
            string sid = (string)needFreshEquipmentQueue.Dequeue();

            if (sid != null && BattleDataCons.equipmentTable.ContainsKey(sid))
            {
                Equipment eq = BattleDataCons.equipmentTable[sid];
                eq.name = ItemMgr.i[sid].name;
                eq.descript = ItemMgr.i[sid].des;
            }
        }
    }

    #endregion
    #region ralations

    //userId: my userId
    public bool IsServant(string userId, int dogId, string tUserId, int tDogId)
    {
        // Returns false for an empty target user or missing game, battle or servant data; only
        // after all of those pass does it ask whether the target cat is one of this cat's
        // servants.
        GameData gd = DataFactory.GetGameData(userId, dogId);
        if (CommonUtils.IsEmpty(tUserId))
        {
            return false;
        }
        if (gd == null)
        {
            return false;
        }
        if (gd.battleData == null)
        {
            return false;
        }
        if (gd.battleData.servantData == null)
        {
            return false;
        }
        return gd.battleData.servantData.IsMyServant(new CatID(tUserId, tDogId));
    }

    //狗小区对战狗出现和消失
    public void TowerOutSideDogMoveTo(Vector3 pos)
    {
        if (battleDogOutTower != null)
        {
            // Adds BattleAI when the dog lacks one, then reads it back so bai is never null below.
            BattleAI bai = battleDogOutTower.GetComponent<BattleAI>();
            if (bai == null)
            {
                battleDogOutTower.gameObject.AddComponent<BattleAI>();
                bai = battleDogOutTower.GetComponent<BattleAI>();
            }
            Vector3 vec = pos - battleDogOutTower.transform.localPosition;
            // Duration is distance over 100 units per second: a target 250 units away takes 2.5
            // seconds.
            float time = (vec.magnitude) / 100;
            float ang = Vector3.Dot(vec.normalized, new Vector3(1.0f, 0f, 0f));

            ang = Mathf.Acos(ang);
            ang = ang * 180 / Mathf.PI;

            Debug.Log("time :" + time);
            // The move runs as a coroutine on Global.i, so this method returns before the dog
            // arrives.
            Global.i.StartCoroutine(bai.RunToTargetPos(battleDogOutTower, pos, time, false));
        }
    }

    /// <summary>
    /// Hides (flag false) or restores (flag true) a transform subtree for one cat. A node named
    /// dietStr ends the walk, so it and all its children keep their state. Hiding records each
    /// node's active flag by instance id under the cat id, then deactivates it; an already recorded
    /// node keeps its first record, so a second hide does not save the hidden state. Restoring
    /// applies recorded flags, leaves unrecorded nodes alone, and keeps the records.
    /// </summary>
    public void SetActiveByOrgOptions(bool flag, CatID id, Transform tf, string dietStr)
    {
        if (flag == false)
        {
            if (tf.gameObject.name == dietStr)
                return;
            int cnt = tf.childCount;
            int ins = tf.GetInstanceID();
            if (optionDic.ContainsKey(id) == true)
            {
                if (optionDic[id].ContainsKey(ins) == false)
                    optionDic[id].Add(ins, tf.gameObject.active);
            }
            else
            {
                Dictionary<int, bool> dic = new Dictionary<int, bool>();
                dic.Add(ins, tf.gameObject.active);
                optionDic.Add(id, dic);
            }
            // Recording happens before deactivating; in the other order every node would be saved
            // as inactive.
            tf.gameObject.active = false;

            for (int i = 0; i < cnt; i++)
            {
                SetActiveByOrgOptions(flag, id, tf.GetChild(i), dietStr);
            }
        }
        else if (flag == true)
        {
            if (tf.gameObject.name == dietStr)
                return;
            int cnt = tf.childCount;
            int ins = tf.GetInstanceID();
            if (optionDic.ContainsKey(id) == true && optionDic[id].ContainsKey(ins) == true)
            {
                tf.gameObject.active = optionDic[id][ins];
            }
            for (int i = 0; i < cnt; i++)
            {
                SetActiveByOrgOptions(flag, id, tf.GetChild(i), dietStr);
            }
        }
    }

    /// <summary>
    /// Coroutine form: waits delay seconds, handles the root node itself, then passes each child to
    /// the immediate overload, so the whole subtree changes in the same frame after the wait.
    /// </summary>
    public IEnumerator SetActiveByOrgOptions(float delay, bool flag, CatID id, Transform tf, string dietStr)
    {
        yield return new WaitForSeconds(delay);

        if (flag == false)
        {
            if (tf.gameObject.name != dietStr)
            {
                int cnt = tf.childCount;
                int ins = tf.GetInstanceID();
                if (optionDic.ContainsKey(id) == true)
                {
                    if (optionDic[id].ContainsKey(ins) == false)
                        optionDic[id].Add(ins, tf.gameObject.active);
                }
                else
                {
                    Dictionary<int, bool> dic = new Dictionary<int, bool>();
                    dic.Add(ins, tf.gameObject.active);
                    optionDic.Add(id, dic);
                }
                tf.gameObject.active = false;

                for (int i = 0; i < cnt; i++)
                {
                    SetActiveByOrgOptions(flag, id, tf.GetChild(i), dietStr);
                }
            }
        }
        else if (flag == true)
        {
            if (tf.gameObject.name != dietStr)
            {
                int cnt = tf.childCount;
                int ins = tf.GetInstanceID();
                if (optionDic.ContainsKey(id) == true && optionDic[id].ContainsKey(ins) == true)
                {
                    tf.gameObject.active = optionDic[id][ins];
                }
                for (int i = 0; i < cnt; i++)
                {
                    SetActiveByOrgOptions(flag, id, tf.GetChild(i), dietStr);
                }
            }
        }
    }

    //小猫的隐形和恢复
    public void SetCatSkinAlpha(int type, Transform tf, string dietStr)
    {
        // Type 1 records the shader of every SkinnedMeshRenderer in the subtree by instance id,
        // overwriting older records. Type 2 sets recorded renderers to Unlit/Texture, and any
        // other type sets them to the transparent shader at alpha 0.2. Types other than 1 act only
        // on nodes already recorded, so type 1 has to run first. A node named dietStr and
        // everything under it is skipped.
        if (type == 1)
        {
            if (tf.gameObject.name == dietStr)
                return;
            int cnt = tf.childCount;
            int ins = tf.GetInstanceID();
            if (dicSkinAlpha.ContainsKey(ins))
            {
                if (tf.GetComponent<SkinnedMeshRenderer>() != null)
                {
                    dicSkinAlpha[ins] = tf.gameObject.GetComponent<SkinnedMeshRenderer>().material.shader;
                }
            }
            else
            {
                if (tf.GetComponent<SkinnedMeshRenderer>() != null)
                {
                    dicSkinAlpha.Add(ins, tf.gameObject.GetComponent<SkinnedMeshRenderer>().material.shader);
                }
            }

            for (int i = 0; i < cnt; i++)
            {
                SetCatSkinAlpha(type, tf.GetChild(i), dietStr);
            }
        }
        else if (type == 2)
        {
            if (tf.gameObject.name == dietStr)
                return;
            int cnt = tf.childCount;
            int ins = tf.GetInstanceID();
            if (dicSkinAlpha.ContainsKey(ins))
            {
                if (tf.GetComponent<SkinnedMeshRenderer>() != null)
                {
                    Shader shader = Shader.Find("Unlit/Texture");
                    tf.gameObject.GetComponent<SkinnedMeshRenderer>().material.shader = shader;
                }
            }

            for (int i = 0; i < cnt; i++)
            {
                SetCatSkinAlpha(type, tf.GetChild(i), dietStr);
            }
        }
        else
        {
            if (tf.gameObject.name == dietStr)
                return;
            int cnt = tf.childCount;
            int ins = tf.GetInstanceID();
            if (dicSkinAlpha.ContainsKey(ins))
            {
                SkinnedMeshRenderer skin = tf.gameObject.GetComponent<SkinnedMeshRenderer>();
                if (skin != null)
                {
                    Shader shader = Shader.Find("Custom/Unlit/Transparent Turn Color");
                    skin.material.shader = shader;
                    Color color = skin.material.color;
                    // Alpha 0.2 leaves the material's own colour at one fifth opacity.
                    color.a = 0.2f;
                    skin.material.color = color;
                }
            }
            for (int i = 0; i < cnt; i++)
            {
                SetCatSkinAlpha(type, tf.GetChild(i), dietStr);
            }
        }
    }

    //设置偷窃记录
    public void SetStealRecd(CatID id, bool ret)
    {
        // A later call overwrites the flag that CanSteal returns for the same cat.
        if (stealDic.ContainsKey(id))
        {
            stealDic[id] = ret;
        }
        else
        {
            stealDic.Add(id, ret);
        }
    }

    // 获得小猫当前状态
    public CatLifeProperties GetCatLifeProperties(GameData gd)
    {
        // Compares the summed five needs with their summed maxima: 250 of 500 gives 0.5, which is
        // Normal. The bands are below 0.4 Bad, below 0.6 Normal, below 0.8 Good, otherwise
        // Perfect. If the maxima sum to zero the quotient is NaN or infinity, every comparison
        // fails and the result is Perfect.
        float curCounter = 0;
        float totalCounter = 0;

        totalCounter = (float)gd.MaxClean + (float)gd.MaxHealth + (float)gd.MaxHunger +
            (float)gd.MaxJoyful + (float)gd.MaxWater;

        curCounter = (float)gd.Clean + (float)gd.Health + (float)gd.Hunger +
            (float)gd.Joyful + (float)gd.Water;

        CatLifeProperties ret;
        float rate = curCounter / totalCounter;
        if (rate < 0.4f)
        {
            ret = CatLifeProperties.Bad;
        }
        else if (rate >= 0.4f && rate < 0.6f)
        {
            ret = CatLifeProperties.Normal;
        }
        else if (rate >= 0.6f && rate < 0.8f)
        {
            ret = CatLifeProperties.Good;
        }
        else
        {
            ret = CatLifeProperties.Perfect;
        }

        return ret;
    }

    /// <summary>
    /// A cat with no record from SetStealRecd can be stolen from.
    /// </summary>
    public bool CanSteal(CatID id)
    {
        if (stealDic.ContainsKey(id))
        {
            return stealDic[id];
        }
        return true;
    }

    /// <summary>
    /// 判断是否能被偷窃
    /// </summary>
    /// <param name="userId"></param>
    /// <param name="dogIdx"></param>
    /// <returns></returns>
    public bool CanSteal(string userId, int dogIdx)
    {
        return CanSteal(new CatID(userId, dogIdx));
    }

    public void DisplayCartoon()
    {
        // The prefab arrives through the Store callback, which parents it under Global.i at its
        // local origin; this method does not wait for it.
        Store.i.GetRes<GameObject>("battle/Prefab/Cartoon", 1,
            delegate(string path, System.Object obj, System.Object param)
            {
                Transform ef = ((GameObject)obj).transform;
                ef.parent = Global.i.transform;
                ef.localPosition = Vector3.zero;
            }, null, true);
    }

    /// <summary>
    /// Shows data's selected nickname on the dog's BattleName TextMesh. An empty or null nickname
    /// removes BattleNameControl, and anything else makes sure one exists; when data has no
    /// battleData the text is cleared but the control is still added. Returns true only when the
    /// dog, the child and its TextMesh all exist.
    /// </summary>
    public bool SetDogBattleName(Transform dog, GameData data)
    {
        bool nickIsNull = false;
        if (data.battleData != null)
        {
            if (data.battleData.btNickName.curSelectNickName == string.Empty ||
                data.battleData.btNickName.curSelectNickName == null)
            {
                nickIsNull = true;
            }
        }
        if (dog != null)
        {
            Transform tBattleName = dog.FindChild("BattleName");
            if (tBattleName != null)
            {
                TextMesh text = tBattleName.GetComponent<TextMesh>();
                if (text != null)
                {
                    text.text = data.battleData != null ? data.battleData.btNickName.curSelectNickName : string.Empty;
                    if (nickIsNull)
                    {
                        BattleNameControl btnc = tBattleName.GetComponent<BattleNameControl>();
                        if (btnc != null)
                        {
                            GameUtils.RemoveComponent<BattleNameControl>(tBattleName.gameObject);
                        }
                    }
                    else
                    {
                        BattleNameControl btnc = tBattleName.GetComponent<BattleNameControl>();
                        if (btnc == null)
                        {
                            tBattleName.gameObject.AddComponent<BattleNameControl>();
                        }
                    }
                    return true;
                }
            }
        }

        return false;
    }

    //user A 设置自己的小猫对战名
    public bool SetBattleNickName(string userId, int dogId, string nickName)
    {
        // Stores nickName as the selected name and adds it to the cat's list when new, then
        // updates the label as SetDogBattleName does. The data changes even when no dog is on
        // screen, in which case the result is false. gd is dereferenced without a check, so the
        // cat must exist in DataFactory.
        bool nickIsNull = false;
        if (nickName == string.Empty || nickName == null)
        {
            nickIsNull = true;
        }
        GameData gd = DataFactory.GetGameData(userId, dogId);
        gd.battleData.btNickName.curSelectNickName = nickName;
        if (gd.battleData.btNickName.GetNickNames().Contains(nickName) == false)
        {
            gd.battleData.btNickName.AddNickName(nickName);
        }

        Transform dog = DogMgr.i.GetDog(gd.key);
        if (dog != null)
        {
            Transform tBattleName = dog.FindChild("BattleName");
            if (tBattleName != null)
            {
                TextMesh text = tBattleName.GetComponent<TextMesh>();
                if (text != null)
                {
                    text.text = nickName;
                    if (nickIsNull)
                    {
                        BattleNameControl btnc = tBattleName.GetComponent<BattleNameControl>();
                        if (btnc != null)
                        {
                            GameObject.Destroy(btnc);
                        }
                    }
                    else
                    {
                        BattleNameControl btnc = tBattleName.GetComponent<BattleNameControl>();
                        if (btnc == null)
                        {
                            tBattleName.gameObject.AddComponent<BattleNameControl>();
                        }
                    }
                    return true;
                }
            }
        }

        return false;
    }

    #endregion
    #region request

    /// <summary>
    /// Requests a fight, conquest or revolt between one of the player's cats and an enemy cat,
    /// returning without a request when the enemy's data is missing locally.
    /// </summary>
    public void RequestBattle(string friendID, int frinedCatIdx, string enemyId, int enemyCatIdx, BattleType bt)
    {
        // Tower battles go through the overload that takes a friend list.
        if (bt == BattleType.BT_TOWER)
            return;

        // The checks run first, so their notices appear even if the request then stops for missing
        // enemy data.
        BattleReturnType brt = JudgeBattleConditions(friendID, frinedCatIdx, enemyId, enemyCatIdx, bt);
        // Both lists carry cat ids as strings, the form ServerNotify serialises as the group JSON.
        ArrayList frdCatIds = new ArrayList();
        ArrayList enmCatIds = new ArrayList();
        frdCatIds.Add(new CatID(friendID, frinedCatIdx).ToString());
        string stealName = "";

        GameData egd = DataFactory.GetGameData(enemyId, enemyCatIdx);
        if (egd != null)
        {
            stealName = egd.Name;
            //征服，需要判断对方是否是仆人
            if (bt == BattleType.BT_CONQUER)
            {
                if (egd.battleData == null)
                {
                    Debug.LogWarning("battle data is null!");
                    return;
                }
                // Conquering a servant targets its master instead; the servant's own id still
                // travels as val[6].
                if (egd.battleData.servantData.IsServant == true)
                {
                    enmCatIds.Add(new CatID(egd.battleData.servantData.MasterInfo.userId, egd.battleData.servantData.MasterInfo.index).ToString());
                }
                else
                {
                    enmCatIds.Add(new CatID(enemyId, enemyCatIdx).ToString());
                }
            }
            else
            {
                enmCatIds.Add(new CatID(enemyId, enemyCatIdx).ToString());
            }

        }
        else
        {
            Debug.LogWarning("enemy gameData is null");
            return;
        }

        // Any result other than FALSE sends, including CAN_BUY and the master-redirect results.
        if (brt != BattleReturnType.FALSE)
        {
            if (bt == BattleType.BT_CONQUER)
            {
                if (egd.battleData.servantData.IsServant == true)
                {
                    // (BattleCmd)bt reuses the battle type's number as the command, so those two
                    // enums must line up. The conquer case reads, in order: type, friend ids,
                    // enemy ids, own cat index, target user and cat, servant id,
                    // DataFactory.OGameData and the target's name.
                    ServerNotify((BattleCmd)bt, bt, frdCatIds, enmCatIds, frinedCatIdx,
                    egd.battleData.servantData.MasterInfo.userId, egd.battleData.servantData.MasterInfo.index, new CatID(enemyId, enemyCatIdx).ToString(),
                    DataFactory.OGameData, stealName);
                }
                else
                {
                    ServerNotify((BattleCmd)bt, bt, frdCatIds, enmCatIds, frinedCatIdx,
                    enemyId, enemyCatIdx, new CatID(enemyId, enemyCatIdx).ToString(),
                    null, stealName);
                }
            }
            else
            {
                // The fight and revolt cases read only the first six arguments, so the trailing
                // nulls are not sent.
                ServerNotify((BattleCmd)bt, bt, frdCatIds, enmCatIds, frinedCatIdx, enemyId, enemyCatIdx, null, null, null);
            }
        }
    }


    /// <summary>
    /// A boss id is the layer times 100 plus a pick from CommonUtils.GetRandomInt(1, cnt + 1):
    /// layer 3 with pick 2 gives 302. EnterPvpScene and GetGameData read the layer back as id /
    /// 100. Layers missing from towerBossNumber give 101.
    /// </summary>
    public int GetRandomBossIndex(int layer)
    {
        if (BattleDataCons.towerBossNumber.ContainsKey(layer))
        {
            int cnt = BattleDataCons.towerBossNumber[layer];
            int idx = CommonUtils.GetRandomInt(1, cnt + 1);
            return layer * 100 + idx;
        }

        //默认返回鼠标1
        return 101;
    }

    public void RequestBattle(ArrayList friends, int towerIdx, TowerDifficulty dif, BagItem ticket = null)
    {
        // Sends only when the player may fight or can buy an attempt. The first entry of friends
        // is parsed as a CatID and its index becomes the request's dog_id, so the list needs at
        // least one entry.
        BattleReturnType brt = JudgeBattleConditions(friends, towerIdx, dif);
        if (brt == BattleReturnType.TRUE || brt == BattleReturnType.CAN_BUY)
        {
            CatID id = new CatID((string)friends[0]);
            // The tower case reads in order: type, friend list, boss index, difficulty, dog index,
            // tower index and optional ticket item.
            ServerNotify(BattleCmd.ReqTower, BattleType.BT_TOWER, friends, GetRandomBossIndex(towerIdx), dif, id.index, towerIdx, ticket);
        }
    }

    #endregion
    #region conditions

    /// <summary>
    /// Returns TRUE, FALSE, or a buy or master-redirect variant, and shows a notice for every
    /// FALSE. The checks run in order and stop at the first failure.
    /// </summary>
    public BattleReturnType JudgeBattleConditions(string friendID, int frinedCatIdx, string enemyId, int enemyCatIdx, BattleType bt)
    {
        // A fight needs power, a healthy cat, an enemy this cat has not yet fought, and a free or
        // purchasable daily slot.
        if (bt == BattleType.BT_FIGHT)
        {
            if (DataFactory.MyUserData.power < BattleDataCons.EACH_BATTLE_POWER)
            {
                NoticeUi.iNote(LocalLang.Battle.poor_power);
                return BattleReturnType.FALSE;
            }
            if (DataFactory.GetGameData(friendID, frinedCatIdx).IsSick == true)
            {
                NoticeUi.iNote(LocalLang.Battle.sick + DataFactory.GetGameData(friendID, frinedCatIdx).Name);
                return BattleReturnType.FALSE;
            }

            //判断是否已经打过此只狗
            if (DataFactory.GetGameData(friendID, frinedCatIdx).battleData.battleNotes.Contains(
                new CatID(enemyId, enemyCatIdx)))
            {
                NoticeUi.iNote(LocalLang.Battle.already_battle);
                return BattleReturnType.FALSE;
            }

            // Past the free limit, each extra fight costs BUY_BATTLE_BONE_INCREMENT times its
            // place beyond the limit: with a limit of 5 and an increment of 10, count 5 costs 10
            // and count 6 costs 20, until MAX_BUY_BATTLE_TIMES stops buying.
            if (DataFactory.MyUserData.userBattleData.TodayBattleCount >= BattleDataCons.MAX_BATTLE_TIMES)
            {
                if (DataFactory.MyUserData.userBattleData.TodayBattleCount < BattleDataCons.MAX_BUY_BATTLE_TIMES)
                {
                    int cost = BattleDataCons.BUY_BATTLE_BONE_INCREMENT * (DataFactory.MyUserData.userBattleData.TodayBattleCount - BattleDataCons.MAX_BATTLE_TIMES + 1);
                    if (DataFactory.MyUserData.allRMB < cost)
                    {
                        NoticeUi.iNote(LocalLang.Battle.poor_bone);
                        return BattleReturnType.FALSE;
                    }

                    return BattleReturnType.CAN_BUY;
                }

                NoticeUi.iNote(LocalLang.Battle.cant_buy_count);
                return BattleReturnType.FALSE;

            }

            return BattleReturnType.TRUE;
        }
        else if (bt == BattleType.BT_CONQUER)
        {
            // A conquest also checks that the enemy is not already this cat's servant, and
            // redirects to the master when the enemy serves someone else. Both cats' data are
            // dereferenced without null checks.
            GameData fgd = DataFactory.GetGameData(friendID, frinedCatIdx);

            GameData egd = DataFactory.GetGameData(enemyId, enemyCatIdx);

            if (DataFactory.MyUserData.power < BattleDataCons.EACH_BATTLE_POWER)
            {
                NoticeUi.iNote(LocalLang.Battle.poor_power);
                return BattleReturnType.FALSE;
            }

            if (fgd.IsSick == true)
            {
                NoticeUi.iNote(LocalLang.Battle.sick + fgd.Name);
                return BattleReturnType.FALSE;
            }

            if (fgd.battleData.servantData.IsMyServant(new CatID(enemyId, enemyCatIdx)) == true)
            {
                NoticeUi.iNote(LocalLang.Battle.already_servant);
                return BattleReturnType.FALSE;
            }

            if (DataFactory.MyUserData.userBattleData.TodayConquerCount >= BattleDataCons.MAX_CONQUER_TIMES)
            {
                if (DataFactory.MyUserData.userBattleData.TodayConquerCount < BattleDataCons.MAX_BUY_CONQUER_TIMES)
                {
                    int cost = BattleDataCons.BUY_BATTLE_BONE_INCREMENT * (DataFactory.MyUserData.userBattleData.TodayConquerCount - BattleDataCons.MAX_CONQUER_TIMES + 1);
                    if (DataFactory.MyUserData.allRMB < cost)
                    {
                        NoticeUi.iNote(LocalLang.Battle.poor_bone);
                        return BattleReturnType.FALSE;
                    }

                    // Buying and redirecting can both apply, which gives CAN_BUY_AND_GOTO_MASTER.
                    if (egd.battleData.servantData.IsServant == true)
                    {
                        return BattleReturnType.CAN_BUY_AND_GOTO_MASTER;
                    }

                    return BattleReturnType.CAN_BUY;
                }

                NoticeUi.iNote(LocalLang.Battle.cant_buy_count);
                return BattleReturnType.FALSE;
            }

            if (egd.battleData.servantData.IsServant == true)
            {
                return BattleReturnType.GOTO_MASTER;
            }

            return BattleReturnType.TRUE;
        }
        else if (bt == BattleType.BT_REVOLT)
        {
            // Revolts and any other type pass without checks.
            return BattleReturnType.TRUE;
        }

        return BattleReturnType.TRUE;
    }

    /// <summary>
    /// A tower attempt needs power; past MAX_TOWER_TIMES each extra one costs
    /// BUY_TOWER_BONE_INCREMENT times its place beyond the limit, with no upper cap here. With a
    /// limit of 3, count 4 costs two increments.
    /// </summary>
    public BattleReturnType JudgeBattleConditions(ArrayList friends, int towerIdx, TowerDifficulty dif)
    {
        if (DataFactory.MyUserData.power < BattleDataCons.EACH_BATTLE_POWER)
        {
            NoticeUi.iNote(LocalLang.Battle.poor_power);
            return BattleReturnType.FALSE;
        }

        if (DataFactory.MyUserData.userBattleData.TodayTowerCount >= BattleDataCons.MAX_TOWER_TIMES)
        {
            int cost = BattleDataCons.BUY_TOWER_BONE_INCREMENT *
                (DataFactory.MyUserData.userBattleData.TodayTowerCount - BattleDataCons.MAX_TOWER_TIMES + 1);

            BattleReturnType rt = BattleReturnType.TRUE;
            if (DataFactory.MyUserData.allRMB < cost)
            {
                NoticeUi.iNote(LocalLang.Battle.poor_bone);
                rt = BattleReturnType.FALSE;
            }
            else
            {
                rt = BattleReturnType.CAN_BUY;
            }
            return rt;
        }

        return BattleReturnType.TRUE;
    }

    /// <summary>
    /// Flattens layer and difficulty into one index: with MAX_TOWER_LAYER_CHOICES of 3, layer 2 and
    /// difficulty value 1 give 4.
    /// </summary>
    public int GetTowerCalcIndex(int layer, TowerDifficulty dif)
    {
        int ret = (layer - 1) * BattleDataCons.MAX_TOWER_LAYER_CHOICES;
        ret += (int)dif;
        return ret;
    }

    /// <summary>
    /// Integer division by 3: indices 3 to 5 map to layer 2 and 6 to layer 3.
    /// </summary>
    public int GetTowerLayerByCalcIndex(int calcIdx)
    {
        return (calcIdx / 3) + 1;
    }

    /// <summary>
    /// Layer towerIdx is allowed only after layer towerIdx - 1 is passed, then the same purchase
    /// rule as the tower overload applies; power is not checked here.
    /// </summary>
    public BattleReturnType JudgeBattleConditions(int towerIdx, TowerDifficulty dif)
    {
        int idx = towerIdx;
        if (DataFactory.MyUserData.userBattleData.IsLayerPass(idx - 1) == false)
        {
            NoticeUi.iNote(LocalLang.Battle.need_pre_pass);
            return BattleReturnType.FALSE;
        }

        if (DataFactory.MyUserData.userBattleData.TodayTowerCount >= BattleDataCons.MAX_TOWER_TIMES)
        {
            int cost = BattleDataCons.BUY_TOWER_BONE_INCREMENT *
                (DataFactory.MyUserData.userBattleData.TodayTowerCount - BattleDataCons.MAX_TOWER_TIMES + 1);

            BattleReturnType rt = BattleReturnType.TRUE;
            if (DataFactory.MyUserData.allRMB < cost)
            {
                NoticeUi.iNote(LocalLang.Battle.poor_bone);
                rt = BattleReturnType.FALSE;
            }
            else
            {
                rt = BattleReturnType.CAN_BUY;
            }
            return rt;
        }

        return BattleReturnType.TRUE;
    }

    #endregion
    #region public methods

    public static bool IsOtherThing(string sid)
    {
        return Equipment.IsOtherThing(sid);
    }

    /// <summary>
    /// Applies a battle's cost to the local player only; calls for other users change nothing.
    /// </summary>
    public void BattleConsume(JSONObject json, string userId, int idx, BattleType type, bool victory)
    {
        if (userId != DataFactory.MyUserId)
        {
            return;
        }

        // The day's counter rises before any server values are copied, whether or not md or upda
        // is present.
        UpdateTodayBattleCount(userId, type);
        // Server values replace the local money and progress outright rather than being added.
        if (json.RecdHasKey("md") == true)
        {
            Hashtable mdTable = json.GetRecd<Hashtable>("md");
            DataFactory.MyUserData.gameMoney = CommonUtils.GetVal<int>(mdTable, "gm");
            DataFactory.MyUserData.rmbMoney = CommonUtils.GetVal<int>(mdTable, "rmb");
        }
        if (json.RecdHasKey("upda") == true)
        {
            Hashtable updaTable = json.GetRecd<Hashtable>("upda");
            DataFactory.MyUserData.power = CommonUtils.GetVal<int>(updaTable, "p");
            DataFactory.MyUserData.exp = CommonUtils.GetVal<int>(updaTable, "exp");
            DataFactory.MyUserData.level = CommonUtils.GetVal<int>(updaTable, "lvl");
        }

        GameData gd = DataFactory.GetGameData(userId, idx);
        // Each need drops by its per-battle amount but stops at zero, so hunger 3 with a cost of 5
        // becomes 0. Joy rises by EACH_BATTLE_HAPPY on victory and falls by it otherwise, with no
        // floor. The cat's data is dereferenced without a check.
        gd.Hunger = gd.Hunger - BattleDataCons.EACH_BATTLE_HUNGER >= 0 ?
            gd.Hunger - BattleDataCons.EACH_BATTLE_HUNGER : 0;
        gd.Water = gd.Water - BattleDataCons.EACH_BATTLE_WATER >= 0 ?
            gd.Water - BattleDataCons.EACH_BATTLE_WATER : 0;
        gd.Clean = gd.Clean - BattleDataCons.EACH_BATTLE_CLEAN >= 0 ?
            gd.Clean - BattleDataCons.EACH_BATTLE_CLEAN : 0;
        gd.Joyful = victory == true ? gd.Joyful + BattleDataCons.EACH_BATTLE_HAPPY :
            gd.Joyful - BattleDataCons.EACH_BATTLE_HAPPY;
    }

    /// <summary>
    /// Fights, conquests and tower runs each have their own counter; other types and other users
    /// leave every counter unchanged.
    /// </summary>
    public void UpdateTodayBattleCount(string userId, BattleType type)
    {
        if (userId == DataFactory.MyUserId)
        {
            if (type == BattleType.BT_FIGHT)
            {
                DataFactory.MyUserData.userBattleData.TodayBattleCount++;
            }
            else if (type == BattleType.BT_CONQUER)
            {
                DataFactory.MyUserData.userBattleData.TodayConquerCount++;
            }
            else if (type == BattleType.BT_TOWER)
            {
                DataFactory.MyUserData.userBattleData.TodayTowerCount++;
            }
        }
    }

    // give the cat a servant
    public void AddServantInfos(CatID frd, CatID enm)
    {
        // Either side may be missing locally, and each side that is present gets updated. The
        // servant stores its master and, when the master is known, gains a nickname made from
        // LocalLang.Battle.somebody_servant plus the master's name.
        GameData fdata = DataFactory.GetGameData(frd.userId, frd.index);
        GameData edata = DataFactory.GetGameData(enm.userId, enm.index);

        if (fdata != null)
        {
            fdata.battleData.servantData.AddServant(enm);
        }

        if (edata != null)
        {
            string nickname = string.Empty;
            if (fdata != null)
                nickname = LocalLang.Battle.somebody_servant + fdata.Name;
            edata.battleData.servantData.MasterInfo = frd;
            if (fdata != null)
                edata.battleData.btNickName.AddNickName(nickname);
        }
    }

    //deprived
    public void DelServantInfos(CatID frd, CatID enm)
    {
        // Mirrors AddServantInfos. The nickname to remove is rebuilt from the master's current
        // name, so it matches only if that name has not changed since it was added.
        GameData fdata = DataFactory.GetGameData(frd.userId, frd.index);
        GameData edata = DataFactory.GetGameData(enm.userId, enm.index);

        if (fdata != null)
        {
            fdata.battleData.servantData.DelServant(enm);
        }

        if (edata != null)
        {
            string nickname = string.Empty;
            if (fdata != null)
                nickname = LocalLang.Battle.somebody_servant + fdata.Name;
            edata.battleData.servantData.MasterInfo.ClearInfo();
            if (fdata != null)
                edata.battleData.btNickName.DelNickName(nickname);
        }
    }

    #endregion
    #region Nick

    /// <summary>
    /// Null when the cat is unknown locally.
    /// </summary>
    public List<string> GetNickNames(string userId, int catIdx)
    {
        GameData gd = DataFactory.GetGameData(userId, catIdx);

        if (gd == null)
        {
            return null;
        }

        return gd.battleData.btNickName.GetNickNames();
    }

    /// <summary>
    /// False when the cat is unknown, otherwise whatever btNickName.SetNickName reports for
    /// nameIdx.
    /// </summary>
    public bool SetNickName(string userId, int catIdx, int nameIdx)
    {
        GameData gd = DataFactory.GetGameData(userId, catIdx);
        if (gd == null)
        {
            return false;
        }

        return gd.battleData.btNickName.SetNickName(nameIdx);
    }

    #endregion
    #region Equipment & Skill

    /// <summary>
    /// Walks the upgrade table from MAX_EQUIPMENT_UPGRADE_LEVEL down and returns the level of the
    /// first entry whose threshold exp reaches. If entry 3 needs 300 and entry 4 needs 500, exp 450
    /// gives entry 3's level. The table needs entries 0 through the maximum, and exp below every
    /// threshold gives 0.
    /// </summary>
    public int GetEquipmentLevel(int exp)
    {
        for (int i = BattleDataCons.MAX_EQUIPMENT_UPGRADE_LEVEL; i >= 0; i--)
        {
            if (exp >= BattleDataCons.equUpgradeInfo[i].exp)
            {
                return BattleDataCons.equUpgradeInfo[i].level;
            }
        }

        return 0;
    }

    /// <summary>
    /// Returns a scaled Clone() of the equipmentTable entry, or null for an empty or unknown id.
    /// level indexes equUpgradeInfo directly, so it must be within that table.
    /// </summary>
    public Equipment GetEquipmentAttrByLevel(string eqId, int level)
    {
        if (CommonUtils.IsEmpty(eqId))
        {
            return null;
        }

        if (BattleDataCons.equipmentTable.ContainsKey(eqId) == false)
        {
            return null;
        }

        Equipment ret_eq = BattleDataCons.equipmentTable[eqId].Clone();
        if (ret_eq == null)
        {
            return null;
        }

        int levelIdx = level;
        for (BattleDataAttrIdx biTemp = BattleDataAttrIdx.Strength; biTemp < BattleDataAttrIdx.Length; biTemp++)
        {
            if (ret_eq.addAttr[biTemp] != 0)
            {
                Debug.Log("------------- pre:" + ret_eq.addAttr[biTemp]);
                float addTemp = ret_eq.addAttr[biTemp];
                // Each nonzero bonus is multiplied by one plus the level's attrAddPer and
                // truncated: at 0.25, 40 becomes 50 and 7 becomes 8.
                addTemp *= (BattleDataCons.equUpgradeInfo[levelIdx].attrAddPer + 1.0f);
                ret_eq.addAttr[biTemp] = (int)(addTemp);
                Debug.Log("------------- end:" + ret_eq.addAttr[biTemp]);
            }
        }

        ret_eq.name = ItemMgr.i[ret_eq.id].name;
        // The suffix is added even at level 0.
        ret_eq.name = ret_eq.name + " +" + levelIdx;
        return ret_eq;
    }

    /// <summary>
    /// 装备升级
    /// </summary>
    /// <param name="userId"></param>
    /// <param name="catIdx"></param>
    /// <param name="item"></param>
    /// <param name="exp">绝对装备经验</param>
    /// <returns></returns>
    public bool UpgradeEquipment(string userId, int catIdx, BagItem item, int exp)
    {
        // exp is the target total experience, not an increase, and only the local player's
        // equipment can be upgraded.
        if (userId != DataFactory.MyUserId)
        {
            return false;
        }
        GameData gd = DataFactory.GetGameData(userId, catIdx);

        if (gd == null)
        {
            return false;
        }

        Equipment tmp_eq = item.equipment;

        if (tmp_eq == null)
        {
            return false;
        }

        int pre_level = GetEquipmentLevel(tmp_eq.exp);
        int pre_exp = tmp_eq.exp;
        // Stones needed is the exp gap divided by EACH_STONE_EXP with integer division: at 100 per
        // stone, going from 150 to 420 needs 2. The stone check runs before the check that the
        // target exceeds the current exp.
        int stoneNeed = (exp - pre_exp) / BattleDataCons.EACH_STONE_EXP;
        if (stoneNeed > DataFactory.MyUserData.userBattleData.intensifyStone)
        {
            NoticeUi.iNote(LocalLang.Battle.poor_stone);
            return false;
        }
        // A target at or below the current exp changes nothing.
        if (tmp_eq.exp >= exp)
        {
            return false;
        }
        tmp_eq.exp = exp;

        int curLevel = GetEquipmentLevel(exp);

        //增加属性，之前属性除掉加成，再与当前加成相加
        for (BattleDataAttrIdx biTemp = BattleDataAttrIdx.Strength; biTemp < BattleDataAttrIdx.Length; biTemp++)
        {
            if (tmp_eq.addAttr[biTemp] != 0)
            {
                Debug.Log("------------- pre:" + tmp_eq.addAttr[biTemp]);
                float addTemp = tmp_eq.addAttr[biTemp];
                // Removes the old level's multiplier and applies the new one, truncating once: 50
                // at old 0.25 and new 0.5 becomes 50 / 1.25 * 1.5 = 60.
                addTemp /= (BattleDataCons.equUpgradeInfo[pre_level].attrAddPer + 1.0f);
                addTemp *= (BattleDataCons.equUpgradeInfo[curLevel].attrAddPer + 1.0f);
                tmp_eq.addAttr[biTemp] = (int)(addTemp);
                Debug.Log("------------- end:" + tmp_eq.addAttr[biTemp]);
            }
        }
        tmp_eq.name = ItemMgr.i[tmp_eq.id].name;
        tmp_eq.name = tmp_eq.name + " +" + curLevel;
        // Exp, attributes, name and stone count change locally before the request goes out. The
        // upgrade case reads user, item id, bag index, exp, stones, old level, new level and name
        // in that order.
        DataFactory.MyUserData.userBattleData.intensifyStone -= stoneNeed;
        ServerNotify(BattleCmd.ReqUpgrade, DataFactory.MyUserId, tmp_eq.id, item.idx, exp, stoneNeed,
            pre_level, curLevel, tmp_eq.name);
        return true;
    }

    /// <summary>
    /// True when any bag entry holds equipment with this id.
    /// </summary>
    public bool HasEquipmentInBag(string eqId)
    {
        foreach (BagItem bi in DataFactory.MyUserData.userBattleData.bagList)
        {
            if (bi.equipment != null && bi.equipment.id.Equals(eqId))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Looks at one bag slot and returns its equipment only when the id matches; an index past the
    /// end gives null.
    /// </summary>
    public Equipment GetEquipmentInBag(string eqId, int bagIdx)
    {
        if (bagIdx >= DataFactory.MyUserData.userBattleData.bagList.Count)
        {
            return null;
        }

        if (DataFactory.MyUserData.userBattleData.bagList[bagIdx].equipment.id.Equals(eqId))
        {
            return DataFactory.MyUserData.userBattleData.bagList[bagIdx].equipment;
        }

        return null;
    }

    public BagItem GetEquipmentBagItem(Equipment eq)
    {
        foreach (BagItem bi in DataFactory.MyUserData.userBattleData.bagList)
        {
            // Casting both sides to object compares references, so only the bag entry holding this
            // exact instance matches, not one with equal fields.
            if ((object)bi.equipment == (object)eq)
            {
                return bi;
            }
        }

        return null;
    }

    /// <summary>
    /// First bag entry whose item id matches, or null.
    /// </summary>
    public BagItem GetBagItemInBattleBag(string itemId)
    {
        foreach (BagItem bi in DataFactory.MyUserData.userBattleData.bagList)
        {
            if (bi.sId == itemId)
            {
                return bi;
            }
        }

        return null;
    }

    /// <summary>
    /// Equips item on the local player's cat in the slot given by its item id, pushing out any
    /// previous item. Both changes happen locally first; the request then marks item as worn by the
    /// cat and the previous bag entry as free.
    /// </summary>
    public bool PutOnEquipment(string userId, int dogId, BagItem item)
    {
        GameData gd = DataFactory.GetGameData(userId, dogId);

        if (gd == null || userId != DataFactory.MyUserId || item.equipment == null)
        {
            return false;
        }

        // The slot comes from the numeric item id through Equipment.GetEquimentType.
        EquimentIdx eqIdx = Equipment.GetEquimentType(CommonUtils.ParseInt16(item.sId));
        Equipment equip = item.equipment;

        if (equip == null)
        {
            return false;
        }

        Equipment prePutOnEquip = null;
        if (gd.battleData.eqmpts[eqIdx] != null)
        {
            prePutOnEquip = gd.battleData.eqmpts[eqIdx];
            // Zero marks the pushed-out equipment as worn by no cat.
            prePutOnEquip.equipmentCatId = 0;
            //下放操作统一到响应中
        }
        equip.equipmentCatId = dogId;
        gd.battleData.eqmpts[eqIdx] = equip;
        if (prePutOnEquip != null)
        {
            // The pushed-out item's bag entry is found by reference so that its key can be cleared
            // in the request.
            BagItem preBi = GetEquipmentBagItem(prePutOnEquip);
            ServerNotify(BattleCmd.ReqPutOnEquipment, userId, dogId, item.sId, item, preBi);
        }
        else
        {
            ServerNotify(BattleCmd.ReqPutOnEquipment, userId, dogId, item.sId, item, null);
        }
        return true;
    }

    /// <summary>
    /// Empties the slot chosen by item's id and clears the worn marker on whatever was in it; it
    /// returns false when the slot is empty or absent. The request clears item's key in the bag.
    /// </summary>
    public bool TakeOffEquipment(string userId, int dogId, BagItem item)
    {
        GameData gd = DataFactory.GetGameData(userId, dogId);

        if (gd == null || userId != DataFactory.MyUserId || item.equipment == null)
        {
            return false;
        }

        EquimentIdx eqIdx = Equipment.GetEquimentType(CommonUtils.ParseInt16(item.sId));
        Equipment takeOffEquip = null;
        if (gd.battleData.eqmpts.ContainsKey(eqIdx))
        {
            takeOffEquip = gd.battleData.eqmpts[eqIdx];
        }

        if (takeOffEquip == null)
        {
            return false;
        }
        takeOffEquip.equipmentCatId = 0;
        gd.battleData.eqmpts[eqIdx] = null;

        ServerNotify(BattleCmd.ReqTakeOffEquipment, userId, dogId, takeOffEquip.id, item);
        return true;
    }

    public void UseSkillBook(BagItem item, int dogId)
    {
        // Sends the cat index, the book's item id and its bag index; nothing local changes here.
        ServerNotify(BattleCmd.ReqUseSkillBook, dogId, item.sId, item.idx);
    }

    /// <summary>
    /// First learned skill with this id, or null when the cat or the skill is missing.
    /// </summary>
    public Skill GetSkillFromSkillList(string userId, int catId, SkillTable skillId)
    {
        GameData gd = DataFactory.GetGameData(userId, catId);
        if (gd == null)
        {
            return null;
        }

        foreach (Skill sk in gd.battleData.skills)
        {
            if (sk.id == skillId)
            {
                return sk;
            }
        }
        return null;
    }

    /// <summary>
    /// Removes each of the skill's buffs that the cat currently has; acts only on the local
    /// player's cats.
    /// </summary>
    public void RemoveSkillBuff(string userId, int dogId, Skill sk)
    {
        GameData gd = DataFactory.GetGameData(userId, dogId);
        if (gd == null || userId != DataFactory.MyUserId)
        {
            return;
        }

        if (gd.battleData != null)
        {
            foreach (KeyValuePair<int, BuffTable> kbffIdx in sk.buffs)
            {
                if (gd.battleData.HasBuff(kbffIdx.Value))
                    gd.battleData.RemoveBuff(kbffIdx.Value);
            }
        }
    }

    /// <summary>
    /// Adds clones of the skill's buffs keyed 0 that the cat lacks and that buffTable defines;
    /// other keys are skipped. Acts only on the local player's cats.
    /// </summary>
    public void AddSkillBuff(string userId, int dogId, Skill sk)
    {
        GameData gd = DataFactory.GetGameData(userId, dogId);
        if (gd == null || userId != DataFactory.MyUserId)
        {
            return;
        }

        if (gd.battleData != null)
        {
            foreach (KeyValuePair<int, BuffTable> kbffIdx in sk.buffs)
            {
                if (kbffIdx.Key == 0 && !gd.battleData.HasBuff(kbffIdx.Value) && BattleDataCons.buffTable.ContainsKey(kbffIdx.Value))
                {
                    gd.battleData.AddBuff(BattleDataCons.buffTable[kbffIdx.Value].Clone());
                }
            }
        }
    }

    /// <summary>
    /// Places skillId in an unlocked field, taking off the occupant first. Buffs follow the swap:
    /// the old skill's are removed and the new one's added before the put-on request carries the
    /// field number. A missing or locked field stops at once, and an unknown skill returns after
    /// the take-off step has already run.
    /// </summary>
    public void PutOnSkill(string userId, int dogId, SkillTable skillId, SkillField skillField)
    {
        GameData gd = DataFactory.GetGameData(userId, dogId);

        if (gd == null || userId != DataFactory.MyUserId)
        {
            return;
        }

        if (gd.battleData.selectSkills.ContainsKey(skillField))
        {
            if (gd.battleData.selectSkills[skillField].isUnLock == false)
            {
                return;
            }
            if (gd.battleData.selectSkills[skillField].skill != null)
            {
                RemoveSkillBuff(userId, dogId, gd.battleData.selectSkills[skillField].skill);
                gd.battleData.selectSkills[skillField].skill.equipmentField = SkillField.Begin;
                ServerNotify(BattleCmd.ReqTakeOffSkill, userId, dogId, skillId);
            }

            Skill sk = GetSkillFromSkillList(userId, dogId, skillId);
            if (sk == null)
            {
                return;
            }

            AddSkillBuff(userId, dogId, sk);
            sk.equipmentField = skillField;
            gd.battleData.selectSkills[skillField].skill = sk;

            ServerNotify(BattleCmd.ReqPutOnSkill, userId, dogId, skillId, (int)skillField);
        }
    }

    /// <summary>
    /// Clears an unlocked field and removes its skill's buffs; the request is sent even when the
    /// field was already empty. The take-off case sends field 0 rather than the field passed in.
    /// </summary>
    public void TakeOffSkill(string userId, int dogId, SkillTable skillId, SkillField skillField)
    {
        GameData gd = DataFactory.GetGameData(userId, dogId);

        if (gd == null || userId != DataFactory.MyUserId)
        {
            return;
        }

        if (gd.battleData.selectSkills.ContainsKey(skillField))
        {
            if (gd.battleData.selectSkills[skillField].isUnLock == false)
            {
                return;
            }
            Skill sk = gd.battleData.selectSkills[skillField].skill;

            if (sk != null)
            {
                RemoveSkillBuff(userId, dogId, sk);
                gd.battleData.selectSkills[skillField].skill = null;
                sk.equipmentField = SkillField.Begin;
            }

            ServerNotify(BattleCmd.ReqTakeOffSkill, userId, dogId, skillId, (int)skillField);
        }
    }

    /// <summary>
    /// Requires a price entry for the field, the cat's level and enough bone currency, each failure
    /// showing a notice. The request is sent only after the player confirms, and only if the field
    /// is still locked then.
    /// </summary>
    public void UnLockSkillField(int catIdx, SkillField index)
    {
        GameData data = DataFactory.GetGameData(DataFactory.MyUserId, catIdx);
        if (BattleDataCons.SkillFieldPrice.ContainsKey(index))
        {
            if (data.Level < BattleDataCons.SkillFieldPrice[index].level)
            {
                NoticeUi.iNote(LocalLang.Battle.need_level + BattleDataCons.SkillFieldPrice[index].level);
                return;
            }
            if (DataFactory.MyUserData.allRMB < BattleDataCons.SkillFieldPrice[index].bone)
            {
                NoticeUi.iNote(LocalLang.Battle.need_bone + BattleDataCons.SkillFieldPrice[index].bone);
                return;
            }
            // Checking the lock inside the callback catches a field that became unlocked between
            // opening the dialog and confirming.
            MsgConfirmUI.i.Alert(true, delegate(object price)
            {
                if (data != null)
                {
                    if (data.battleData.selectSkills[index].isUnLock == false)
                    {
                        ServerNotify(BattleCmd.ReqBuySkillField, DataFactory.MyUserId, catIdx, index);
                    }
                }
            }, null, "10292", BattleDataCons.SkillFieldPrice[index].ToString());
        }
    }

    //下一回合所有卡牌冷却时间-1
    public void FreshSkillCoolDown(BattleRecd recd)
    {
        // Both sides of the record tick their cooldowns; members without game or battle data are
        // skipped.
        foreach (KeyValuePair<CatID, RecdGameData> kv in recd.friendGroup)
        {
            if (kv.Value.gameData != null)
            {
                if (kv.Value.gameData.battleData != null)
                {
                    kv.Value.gameData.battleData.FreshSkillCollDown();
                }
            }
        }

        foreach (KeyValuePair<CatID, RecdGameData> kv in recd.enemyGroup)
        {
            if (kv.Value.gameData != null)
            {
                if (kv.Value.gameData.battleData != null)
                {
                    kv.Value.gameData.battleData.FreshSkillCollDown();
                }
            }
        }
    }

    /// <summary>
    /// Only the local player's cat can guard; this overload stores it in defenceCat and then
    /// notifies the server.
    /// </summary>
    public bool SetDefenceCat(string userId, int index)
    {
        if (userId == DataFactory.MyUserId)
        {
            CatID cat = new CatID(userId, index);
            DataFactory.MyUserData.userBattleData.defenceCat = cat;
            ServerNotify(BattleCmd.ReqSetGuardCat, cat.index);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Unlike the other overload, this one sends the request without updating defenceCat locally.
    /// </summary>
    public bool SetDefenceCat(CatID cat)
    {
        if (cat.userId == DataFactory.MyUserId)
        {
            ServerNotify(BattleCmd.ReqSetGuardCat, cat.index);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Stealing from a visited user whose defenceCat is set starts a battle request between the
    /// thief and that guard. With no guard, or no visited-user data, nothing is sent.
    /// </summary>
    public void OnStealGold(string userId, int catIdx)
    {
        if (DataFactory.OUserData == null)
        {
            return;
        }

        if (DataFactory.OUserData.userBattleData.defenceCat.IsNull == false)
        {
            List<CatID> friends = new List<CatID>();
            List<CatID> enemys = new List<CatID>();

            friends.Add(new CatID(userId, catIdx));
            enemys.Add(new CatID(DataFactory.OUserData.userBattleData.defenceCat.userId,
                DataFactory.OUserData.userBattleData.defenceCat.index));

            ServerNotify(BattleCmd.ReqStealGoldBattle, friends, enemys);
        }
    }

    /// <summary>
    /// Sends the release only when servantId is recorded as a servant of userId's cat.
    /// </summary>
    public void FreeServant(CatID userId, CatID servantId)
    {
        GameData userGd = DataFactory.GetGameData(userId.userId, userId.index);
        if (userGd == null)
        {
            return;
        }

        if (userGd.battleData.servantData.IsMyServant(servantId) == true)
        {
            ServerNotify(BattleCmd.ReqFreeServant, servantId.ToString());
        }
    }


    public BattleData GetDogBattleData(string userId, int dogId)
    {
        GameData gd = DataFactory.GetGameData(userId, dogId);
        if (gd != null)
        {
            return gd.battleData;
        }
        return null;
    }

    public UserBattleData GetUserBattleData(string userId)
    {
        UserData ud = DataFactory.GetData<UserData>(userId);
        if (ud != null)
        {
            return ud.userBattleData;
        }

        return null;
    }

    /// <summary>
    /// Counts are kept per servant cat, then per master, in the cat owner's UserBattleData; a
    /// missing level at any step yields 0.
    /// </summary>
    public int GetRevoltCount(CatID cat, CatID master)
    {
        UserBattleData ubd = GetUserBattleData(cat.userId);
        if (ubd != null)
        {
            if (ubd.revoltNotes.ContainsKey(cat))
            {
                if (ubd.revoltNotes[cat].ContainsKey(master))
                {
                    return ubd.revoltNotes[cat][master];
                }
                else
                {
                    return 0;
                }
            }
            else
            {
                return 0;
            }
        }
        return 0;
    }

    /// <summary>
    /// The servant is the local player's cat with index catId.
    /// </summary>
    public int GetRevoltCount(int catId, string masterUsd, int masterCatIndex)
    {
        return GetRevoltCount(new CatID(DataFactory.MyUserId, catId), new CatID(masterUsd, masterCatIndex));
    }

    /// <summary>
    /// Creates the nested entries as needed, so the first revolt against a master records 1 and the
    /// second 2. Unknown users are ignored.
    /// </summary>
    public void AddRevoltCount(CatID cat, CatID master)
    {
        UserBattleData ubd = GetUserBattleData(cat.userId);
        if (ubd != null)
        {
            if (ubd.revoltNotes.ContainsKey(cat))
            {
                if (ubd.revoltNotes[cat].ContainsKey(master))
                {
                    ubd.revoltNotes[cat][master]++;
                }
                else
                {
                    ubd.revoltNotes[cat][master] = 1;
                }
            }
            else
            {
                ubd.revoltNotes[cat] = new Dictionary<CatID, int>();
                ubd.revoltNotes[cat][master] = 1;
            }
        }
    }

    #endregion

    #region display controllers

    /// <summary>
    /// 播放回放
    /// </summary>
    /// <param name="recd"></param>
    public void DisplayRecd(BattleRecd recd)
    {
        // Refuses a record whose major version, recdVersion / 10000, exceeds the client's: 30000
        // against 20300 compares 3 with 2 and is refused, while 20105 against 20300 passes.
        if (recd == null)
        {
            Debug.LogError("the recd is null!");
            return;
        }
        if (recd.recdVersion / 10000 > BattleDataCons.BattleVersion / 10000)
        {
            NoticeUi.iNote(LocalLang.Battle.Need_New_Version);
            return;
        }
        // The record is stored before EnterPvpScene, which reads it to choose the scene.
        IsInReviewMode = false;
        this.recd = recd;
        EnterPvpScene();
    }

    /// <summary>
    /// A one-argument call binds to the first overload, since C# prefers a candidate with no
    /// omitted optional parameters, so this one is reached only with an explicit bool. After the
    /// checks it enters review mode whatever reView holds.
    /// </summary>
    public void DisplayRecd(BattleRecd recd, bool reView = false)
    {
        if (recd == null)
        {
            Debug.LogError("the recd is null!");
            return;
        }
        if (recd.recdVersion / 10000 > BattleDataCons.BattleVersion / 10000)
        {
            NoticeUi.iNote(LocalLang.Battle.Need_New_Version);
            return;
        }
        IsInReviewMode = true;

        this.recd = recd;
        EnterPvpScene();
    }

    /// <summary>
    /// cbFunc is assigned after DisplayRecd returns; LevelPvpScene runs it once and clears it.
    /// </summary>
    public void DisplayRecd(BattleRecd recd, SimpleCall callBack)
    {
        IsInReviewMode = false;
        DisplayRecd(recd);
        cbFunc = callBack;
    }

    /// <summary>
    /// recd must be set first. Assigning PreLocal captures the visit id before the locale switches
    /// to PVP.
    /// </summary>
    public void EnterPvpScene()
    {
        //切换场景,加一个标记位,标记之前在哪个 locale
        DarkUi.i.isAct = true;
        PreLocal = Global.i.loc;
        Global.i.loc = Locale.PVP;
        House.optType = (int)OperationType.PVP;
        if (recd.enemyLeader.IsBoss == false)
        {
            Native.i.LoadLv("Pvp");
        }
        else
        {
            // A boss id carries the layer in its hundreds, so boss 302 sets tower index 3.
            lastReqTowerIndex = recd.enemyLeader.index / 100;
            Native.i.LoadLv("Tower");
        }
    }

    /// <summary>
    /// Receives the loaded scene's root, which must be a Transform; its PvpScene, if present, gets
    /// recd, so recd has to remain set until this call.
    /// </summary>
    public void OnPostLoadLevel(System.Object param)
    {
        isInPvpMode = true;
        this.pvpScene = (Transform)param;
        PvpScene script = this.pvpScene.GetComponent<PvpScene>();
        if (script != null)
        {
            script.SetRecd(recd);
        }
    }

    /// <summary>
    /// Leaves the battle scene. Room and yard both lead back to a room, visiting the recorded user
    /// again when preEnterPvpVisitId is set, otherwise using the own room's camera. Other locales
    /// reopen the pre-battle UI. The stored callback runs once, and then pvp mode ends.
    /// </summary>
    public void LevelPvpScene()
    {
        Debug.Log("level pvp scene begin!!!");
        // recd is dropped first, so another replay needs a new DisplayRecd call.
        recd = null;

        if (preLocal == Locale.Room || preLocal == Locale.Yard)
        {
            Global.i.loc = Locale.Room;
            if (preEnterPvpVisitId != string.Empty)
            {
                ParkMgr.i.VisitUser(preEnterPvpVisitId);
            }
            else
            {
                Global.i.actCamera = House.i.roomCam;
            }
        }
        else
        {
            BattleBeforeUI.Act();
            UserUi.i.OnBattle();
        }

        if (cbFunc != null)
        {
            cbFunc();
            cbFunc = null;
        }
        isInPvpMode = false;
        Debug.Log("level pvp scene end!!!");
    }

    #endregion
    #region public methods

    public Dictionary<CatID, DateTime> GetServantList(string userId, int index)
    {
        GameData curGd = DataFactory.GetGameData(userId, index);
        if (curGd == null)
        {
            return null;
        }

        return curGd.battleData.servantData.GetServantList();
    }

    /// <summary>
    /// Joins the non-empty servant strings of the player's dogs with commas; dogs with null data
    /// are skipped.
    /// </summary>
    public string GetServantString()
    {
        string ret = string.Empty;
        int i = 0;
        foreach (KeyValuePair<int, GameData> kv in DataFactory.MyUserData.dogDict)
        {
            i++;
            GameData curGd = kv.Value;
            if (curGd == null)
                continue;
            BattleData curBattleData = curGd.battleData;
            string curSrvStr = curBattleData.servantData.GetServantString();
            if (CommonUtils.IsEmpty(curSrvStr) == false)
            {
                if (i != 1)
                {
                    ret += ",";
                }
                ret += curSrvStr;
            }
        }

        return ret;
    }

    /// <summary>
    /// Empty string when the cat or its battle data is missing.
    /// </summary>
    public string GetServantString(string userId, int dogId)
    {
        string ret = string.Empty;
        GameData curGd = DataFactory.GetGameData(userId, dogId);
        if (curGd != null)
        {
            BattleData curBattleData = curGd.battleData;
            if (curBattleData != null)
            {
                ret = curBattleData.servantData.GetServantString();
            }
        }

        return ret;
    }

    #endregion

    public void DisplayAward(List<string> award)
    {
    }

    /// <summary>
    /// Opens the battle bag scene only when battle and icon resources are loaded, the bag is not
    /// already open, and at least 5 seconds have passed since the last accepted open.
    /// lastOpenBagTime starts at construction, so an attempt within 5 seconds of the manager's
    /// creation is ignored, and refused attempts do not restart the wait.
    /// </summary>
    public void OpenBattleBag(System.Object param)
    {
        if (LoadMgr.i.IsLoadResourceComplete(ResourceModule.RM_BATTLE) == false ||
            LoadMgr.i.IsLoadResourceComplete(ResourceModule.RM_ICON) == false)
        {
            NoticeUi.iNote(LocalLang.Battle.down_load_resource);
            return;
        }
        if (BattleBagUI.IsOpen == true)
            return;
        if (DateTime.Now.Subtract(lastOpenBagTime).TotalSeconds < 5)
            return;
        else
            lastOpenBagTime = DateTime.Now;
        Native.i.LoadLv("BattleBag");
    }

    #region parse data
    /// <summary>
    /// 抽象一个gameData用于共用方法计算gameData基础信息，封装计算规则，保护属性
    /// </summary>
    /// <returns></returns>
    public GameData GetGameData(CatID id)
    {
        // Finds or builds data for any battle participant id. Player cats come from dataDic, which
        // ParseBattleData fills, with a fallback to DataFactory; bosses come from bossTable;
        // summons are derived from their summoner. Other ids give null.
        if (id.IsUser)
        {
            if (dataDic.ContainsKey(id))
            {
                return dataDic[id];
            }
            Debug.LogWarning("the gameData dictionary dosenot has " + id);
            return DataFactory.GetGameData(id.userId, id.index);
        }
        else if (id.IsBoss)
        {
            if (!BattleDataCons.bossTable.ContainsKey(id)) return null;
            GameData data = new GameData();
            data.Init("BOSS");
            data.UserId = id.userId;
            // The hundreds of the boss index choose the model: 302 gives 3, Scorpion; values
            // outside 1 to 6 use BorderCollie.
            int tmpType = id.index / 100;
            if (tmpType == 1)
                data.TypeStr = "Mouse";
            else if (tmpType == 2)
                data.TypeStr = "BorderCollie";
            else if (tmpType == 3)
                data.TypeStr = "Scorpion";
            else if (tmpType == 4)
                data.TypeStr = "Bear";
            else if (tmpType == 5)
                data.TypeStr = "JunWang";
            else if (tmpType == 6)
                data.TypeStr = "Dog";
            else
                data.TypeStr = "BorderCollie";
            
            data.dogId = id.index;
            data.Name = BattleDataCons.bossTable[id].name;
            data.type = BattleDataCons.bossTable[id].type;
            data.Level = BattleDataCons.bossTable[id].level;
            data.skin = BattleDataCons.bossTable[id].skin;
            data.clothes = "";
            data.battleData = new BattleData();
            data.battleData.btNickName.AddNickName(data.Name);
            data.battleData.btNickName.curSelectNickName = data.Name;
            
            // Boss skill n goes into the field whose numeric value is n, counting from
            // SkillField.Begin up to the skill count; each is a Clone() of the table skill.
            for (SkillField i = SkillField.Begin; (int)i < BattleDataCons.bossTable[id].skills.Count; ++i)
            {
                SkillFieldInfo info = new SkillFieldInfo(true, BattleDataCons.bossTable[id].skills[(int)(i)].Clone());
                data.battleData.selectSkills[i] = info;
            }
            data.battleData.baseAttr[BattleDataAttrIdx.Stamina] = BattleDataCons.bossTable[id].stamina;//耐力
            data.battleData.baseAttr[BattleDataAttrIdx.Agile] = BattleDataCons.bossTable[id].agile;//敏捷
            data.battleData.baseAttr[BattleDataAttrIdx.Strength] = BattleDataCons.bossTable[id].strength;//力量
            return data;
        }
        else if (id.IsSummoned)
        {

            switch (id.summonedType)
            {
                // A copy of the summoner: its cached record is cloned and stripped of equipment,
                // skills, buffs and selected skills. The three base attributes are then set from
                // the parent's values times the pet table percentages, keyed by the numeric summon
                // type as a string, so parent strength 80 with StrengthPer 0.5 gives 40.
                case SummonedType.Self:
                    {
                        if (dataDic.ContainsKey(id))
                        {
                            GameData gd = dataDic[id].Clone();
                            gd.battleData.eqmpts.Clear();
                            gd.battleData.skills.Clear();
                            gd.battleData.buff.Clear();
                            gd.battleData.selectSkills.Clear();
                            //以下attr均为1， 所以不做考虑
                            GameData parentGd = this.GetGameData(id.SummonedUserId);
                            if (parentGd != null)
                            {
                                string type = ((int)id.summonedType).ToString();
                                gd.battleData.baseAttr[BattleDataAttrIdx.Strength] = (int)(parentGd.battleData.baseAttr[BattleDataAttrIdx.Strength] * BattleDataCons.petTable[type].StrengthPer);
                                gd.battleData.baseAttr[BattleDataAttrIdx.Stamina] = (int)(parentGd.battleData.baseAttr[BattleDataAttrIdx.Stamina] * BattleDataCons.petTable[type].StaminaPer);
                                gd.battleData.baseAttr[BattleDataAttrIdx.Agile] = (int)(parentGd.battleData.baseAttr[BattleDataAttrIdx.Agile] * BattleDataCons.petTable[type].AgilePer);
                            }
                            return gd;
                        }
                        // Without a cached record, the summoner's DataFactory data is cloned the
                        // same way; an invalid or non-user summoner gives null.
                        Debug.LogWarning("the gameData dictionary dosenot has " + id);
                        if (!id.SummonedUserId.Equals(BattleDataCons.InvalidCatID))
                        {
                            if (id.SummonedUserId.IsUser)
                            {
                                GameData gd = DataFactory.GetGameData(id.SummonedUserId.userId, id.SummonedUserId.index).Clone();
                                gd.battleData.eqmpts.Clear();
                                gd.battleData.skills.Clear();
                                gd.battleData.buff.Clear();
                                gd.battleData.selectSkills.Clear();
                                //以下attr均为1， 所以不做考虑
                                GameData parentGd = this.GetGameData(id.SummonedUserId);
                                if (parentGd != null)
                                {
                                    string type = ((int)id.summonedType).ToString();
                                    gd.battleData.baseAttr[BattleDataAttrIdx.Strength] = (int)(parentGd.battleData.baseAttr[BattleDataAttrIdx.Strength] * BattleDataCons.petTable[type].StrengthPer);
                                    gd.battleData.baseAttr[BattleDataAttrIdx.Stamina] = (int)(parentGd.battleData.baseAttr[BattleDataAttrIdx.Stamina] * BattleDataCons.petTable[type].StaminaPer);
                                    gd.battleData.baseAttr[BattleDataAttrIdx.Agile] = (int)(parentGd.battleData.baseAttr[BattleDataAttrIdx.Agile] * BattleDataCons.petTable[type].AgilePer);
                                }
                                return gd;
                            }
                            else
                            {
                                return null;
                            }
                        }
                        else
                        {
                            return null;
                        }
                    }
                // Phantoms take name, type and skin from petTable by SummonedId but attribute
                // percentages from the entry keyed by the summon type, and copy attributes only
                // when the parent has all three.
                case SummonedType.CatPhantom:
                    {
                        if (!BattleDataCons.petTable.ContainsKey(id.SummonedId)) return null;
                        GameData data = new GameData();
                        data.Init(id.userId);
                        data.UserId = id.userId;
                        data.TypeStr = "MaoLing";

                        data.dogId = id.index;
                        data.Name = BattleDataCons.petTable[id.SummonedId].name;
                        data.type = BattleDataCons.petTable[id.SummonedId].type;
                        data.skin = BattleDataCons.petTable[id.SummonedId].skin;
                        data.battleData = new BattleData();
                        GameData parentGd = this.GetGameData(id.SummonedUserId);
                        if (parentGd != null)
                        {
                            string type = ((int)id.summonedType).ToString();
                            if (parentGd.battleData != null
                                && parentGd.battleData.baseAttr.ContainsKey(BattleDataAttrIdx.Strength)
                                && parentGd.battleData.baseAttr.ContainsKey(BattleDataAttrIdx.Stamina)
                                && parentGd.battleData.baseAttr.ContainsKey(BattleDataAttrIdx.Agile))
                            {
                                data.battleData.baseAttr[BattleDataAttrIdx.Strength] = (int)(parentGd.battleData.baseAttr[BattleDataAttrIdx.Strength] * BattleDataCons.petTable[type].StrengthPer);
                                data.battleData.baseAttr[BattleDataAttrIdx.Stamina] = (int)(parentGd.battleData.baseAttr[BattleDataAttrIdx.Stamina] * BattleDataCons.petTable[type].StaminaPer);
                                data.battleData.baseAttr[BattleDataAttrIdx.Agile] = (int)(parentGd.battleData.baseAttr[BattleDataAttrIdx.Agile] * BattleDataCons.petTable[type].AgilePer);
                            }
                        }
                        return data;
                    }
                // Built like the phantom with a dog model, but the parent's attributes are read
                // without checking that they exist.
                case SummonedType.ShiPaiKe:
                    {
                        if (!BattleDataCons.petTable.ContainsKey(id.SummonedId)) return null;
                        GameData data = new GameData();
                        data.Init(id.userId);
                        data.UserId = id.userId;
                        data.TypeStr = "Dog";

                        data.dogId = id.index;
                        data.Name = BattleDataCons.petTable[id.SummonedId].name;
                        data.type = BattleDataCons.petTable[id.SummonedId].type;
                        data.skin = BattleDataCons.petTable[id.SummonedId].skin;
                        data.battleData = new BattleData();
                        GameData parentGd = this.GetGameData(id.SummonedUserId);
                        if (parentGd != null)
                        {
                            string type = ((int)id.summonedType).ToString();
                            data.battleData.baseAttr[BattleDataAttrIdx.Strength] = (int)(parentGd.battleData.baseAttr[BattleDataAttrIdx.Strength] * BattleDataCons.petTable[type].StrengthPer);
                            data.battleData.baseAttr[BattleDataAttrIdx.Stamina] = (int)(parentGd.battleData.baseAttr[BattleDataAttrIdx.Stamina] * BattleDataCons.petTable[type].StaminaPer);
                            data.battleData.baseAttr[BattleDataAttrIdx.Agile] = (int)(parentGd.battleData.baseAttr[BattleDataAttrIdx.Agile] * BattleDataCons.petTable[type].AgilePer);
                        }
                        return data;
                    }
                default:
                    return null;
            }
        }
        return null;
    }
    /// <summary>
    /// Reads btcbtype from the sent part of the message; ParseBattleData uses it when the record
    /// has no recognised type.
    /// </summary>
    public BattleType GetBattleTypeFromCmd(JSONObject json)
    {
        return (BattleType)json.GetSend<int>("btcbtype");
    }


    /// <summary>
    /// Turns a live battle result into a BattleRecd and applies its side effects to the local
    /// player: awards go into the bag, and money, power, exp, level and any new dog are updated.
    /// Log text is reset first. The record is filled in this order: header, awards, currency, type,
    /// starting HP, participants, then bouts.
    /// </summary>
    public BattleRecd ParseBattleData(JSONObject jo)
    {
        logTxt = string.Empty;
        eachTurnState = string.Empty;
        BattleRecd ret = new BattleRecd();

        ret.needShowAwards = true;

        Hashtable rawData = jo.GetRecd<Hashtable>("btdata");

        ret.recdVersion = CommonUtils.GetVal<int>(rawData, "recdver");
        ret.recdCreateTime = CommonUtils.GetVal<string>(rawData, "g_c");

        int win = CommonUtils.GetVal<int>(rawData, "recdvictorygp");
        // Only the value 1 counts as a victory.
        if (win == 1)
        {
            ret.isVictory = true;
        }
        else
        {
            ret.isVictory = false;
        }

        if (jo.RecdHasKey("bd") == true)
        {
            if (jo.RecdHasKey("bd") == true)
            {
                ArrayList awards = jo.GetRecd<ArrayList>("bd");

                // Entries without i, or with an empty i, are skipped; the rest go into the bag and
                // onto the record's award list.
                foreach (Hashtable it in awards)
                {
                    if (it.ContainsKey("i"))
                    {
                        string i = CommonUtils.GetVal<string>(it, "i");
                        if (i == string.Empty)
                        {
                            continue;
                        }
                        string idx = CommonUtils.GetVal<string>(it, "idx");
                        Debug.Log("得到物品" + i);
                        logTxt += ("得到物品" + i) + "\n";
                        BagMgr.i.AddItem(i, idx);
                        ret.AddAwards(i);
                    }
                }
            }
        }

        //更新战斗相关数据模块
        if (jo.RecdHasKey("md") == true)
        {
            int oldGold = DataFactory.MyUserData.gameMoney;
            Hashtable mdTable = jo.GetRecd<Hashtable>("md");
            DataFactory.MyUserData.gameMoney = CommonUtils.GetVal<int>(mdTable, "gm");
            DataFactory.MyUserData.rmbMoney = CommonUtils.GetVal<int>(mdTable, "rmb");
            // Gold gained is the change in balance: 1200 before and 1350 after gives 150.
            ret.gold = DataFactory.MyUserData.gameMoney - oldGold;
        }
        if (jo.RecdHasKey("upda") == true)
        {
            int oldExp = DataFactory.MyUserData.exp;
            Hashtable updaTable = jo.GetRecd<Hashtable>("upda");
            DataFactory.MyUserData.power = CommonUtils.GetVal<int>(updaTable, "p");
            DataFactory.MyUserData.exp = CommonUtils.GetVal<int>(updaTable, "exp");
            DataFactory.MyUserData.level = CommonUtils.GetVal<int>(updaTable, "lvl");
            ret.exp = DataFactory.MyUserData.exp - oldExp;
            // Exp gained is clamped at zero, so a drop in exp reports 0 rather than a negative
            // gain.
            ret.exp = ret.exp < 0 ? 0 : ret.exp;
        }
        // A dog in dd is parsed, added to the player's dogs and kept on the record as catMaoYou.
        if (jo.RecdHasKey("dd") == true)
        {
            Hashtable ddTable = jo.GetRecd<Hashtable>("dd");
            GameData gd = new GameData();
            gd.Init(DataFactory.MyUserId);
            UserDataAction.ParseDogData(gd, ddTable);
            DataFactory.MyUserData.AddGameData(gd);

            ret.catMaoYou = gd;
        }
        if (rawData.ContainsKey("bttstnm") == true)
        {
            ret.targetName = CommonUtils.GetVal<string>(rawData, "bttstnm");
        }
        else
        {
            ret.targetName = string.Empty;
        }
        string typeStr = CommonUtils.GetVal<string>(rawData, "btcbtype");
        // Type codes 1 to 5 map directly; anything else falls back to the type sent in the
        // request.
        if (typeStr == "1")
            ret.battleType = BattleType.BT_FIGHT;
        else if (typeStr == "2")
            ret.battleType = BattleType.BT_CONQUER;
        else if (typeStr == "3")
            ret.battleType = BattleType.BT_CONQUER_MASTER;
        else if (typeStr == "4")
            ret.battleType = BattleType.BT_REVOLT;
        else if (typeStr == "5")
            ret.battleType = BattleType.BT_STEAL;
        else
            ret.battleType = GetBattleTypeFromCmd(jo);

        Dictionary<CatID, int> frdOrgHps = new Dictionary<CatID, int>();
        Dictionary<CatID, int> enmOrgHps = new Dictionary<CatID, int>();
        ParseOriginalState(ref ret, rawData, ref frdOrgHps, ref enmOrgHps);

        //准备信息
        ArrayList recdgameData = CommonUtils.GetVal<ArrayList>(rawData, "recdgamedata");
        // dataDic is rebuilt for this record, replacing the previous battle's participants, before
        // the groups are built, because the enemy loop and GetGameData look participants up here.
        dataDic.Clear();
        for (int i = 0; i < recdgameData.Count; ++i)
        {
            GameData raw_gd = new GameData();
            UserDataAction.ParseDogData(raw_gd, (Hashtable)recdgameData[i]);
            CatID id = new CatID(raw_gd.UserId, raw_gd.dogId);
            dataDic[id] = raw_gd;
        }

        // Leader names arrive Base64 encoded.
        ret.friendLeaderUserName = CommonUtils.Base64Decode(CommonUtils.GetVal<string>(rawData, "recdfrdnm"));
        ret.enemyLeaderUserName = CommonUtils.Base64Decode(CommonUtils.GetVal<string>(rawData, "recdenmnm"));

        StandPos startPos;

        bool isAttacker = false;
        startPos = StandPos.LeftMiddle;
        // The first friend enumerated becomes the leader, and positions count up from LeftMiddle
        // in the same order. Every friend needs data in recdgamedata, since dataDic is indexed
        // directly here.
        foreach (KeyValuePair<CatID, int> kv in frdOrgHps)
        {
            if (isAttacker == false)
            {
                isAttacker = true;
                ret.friendLeader = new CatID(kv.Key);
            }
            RecdGameData rgd = new RecdGameData(frdOrgHps[kv.Key], dataDic[kv.Key], startPos);
            startPos++;
            ret.friendGroup.Add(kv.Key, rgd);
        }

        isAttacker = false;
        startPos = StandPos.RightMiddle;
        // Enemies start at RightMiddle; those without sent data, such as bosses and summons, are
        // built by GetGameData.
        foreach (KeyValuePair<CatID, int> kv in enmOrgHps)
        {
            if (isAttacker == false)
            {
                isAttacker = true;
                ret.enemyLeader = new CatID(kv.Key);
            }

            GameData rgdData = null;
            if (dataDic.ContainsKey(kv.Key) == true)
            {
                rgdData = dataDic[kv.Key];
            }
            else
            {
                rgdData = GetGameData(kv.Key);
            }

            RecdGameData rgd = new RecdGameData(enmOrgHps[kv.Key], rgdData, startPos);
            startPos++;
            ret.enemyGroup.Add(kv.Key, rgd);
        }


        ArrayList recdData = CommonUtils.GetVal<ArrayList>(rawData, "recddata");

        // Bouts are parsed last, once both groups exist.
        ParseRecdArrayList(recdData, ref ret);

        Debug.Log(logTxt);
        return ret;
    }

    /// <summary>
    /// Parses a stored record for viewing. Participants and bouts are handled the same way, but
    /// there are no awards and no currency or dog updates. Exp is read straight from the table,
    /// unknown type codes count as tower battles, and logTxt and eachTurnState are not reset first.
    /// </summary>
    public BattleRecd ParseBattleData(Hashtable dataTable)
    {
        BattleRecd ret = new BattleRecd();
        ret.needShowAwards = false;
        ret.recdVersion = CommonUtils.GetVal<int>(dataTable, "recdver");
        ret.recdCreateTime = CommonUtils.GetVal<string>(dataTable, "g_c");

        string typeStr = CommonUtils.GetVal<string>(dataTable, "btcbtype");
        if (typeStr == "1")
            ret.battleType = BattleType.BT_FIGHT;
        else if (typeStr == "2")
            ret.battleType = BattleType.BT_CONQUER;
        else if (typeStr == "3")
            ret.battleType = BattleType.BT_CONQUER_MASTER;
        else if (typeStr == "4")
            ret.battleType = BattleType.BT_REVOLT;
        else if (typeStr == "5")
            ret.battleType = BattleType.BT_STEAL;
        else
            ret.battleType = BattleType.BT_TOWER;

        int win = CommonUtils.GetVal<int>(dataTable, "recdvictorygp");
        ret.exp = CommonUtils.GetVal<int>(dataTable, "exp");

        if (win == 1)
        {
            ret.isVictory = true;
        }
        else
        {
            ret.isVictory = false;
        }
        Dictionary<CatID, int> frdOrgHps = new Dictionary<CatID, int>();
        Dictionary<CatID, int> enmOrgHps = new Dictionary<CatID, int>();
        ParseOriginalState(ref ret, dataTable, ref frdOrgHps, ref enmOrgHps);

        //准备信息
        ArrayList recdgameData = CommonUtils.GetVal<ArrayList>(dataTable, "recdgamedata");
        dataDic.Clear();
        for (int i = 0; i < recdgameData.Count; ++i)
        {
            GameData raw_gd = new GameData();
            UserDataAction.ParseDogData(raw_gd, (Hashtable)recdgameData[i]);
            CatID id = new CatID(raw_gd.UserId, raw_gd.dogId);
            dataDic[id] = raw_gd;
        }

        ret.friendLeaderUserName = CommonUtils.Base64Decode(CommonUtils.GetVal<string>(dataTable, "recdfrdnm"));
        ret.enemyLeaderUserName = CommonUtils.Base64Decode(CommonUtils.GetVal<string>(dataTable, "recdenmnm"));

        StandPos startPos;

        bool isAttacker = false;
        startPos = StandPos.LeftMiddle;
        foreach (KeyValuePair<CatID, int> kv in frdOrgHps)
        {
            if (isAttacker == false)
            {
                isAttacker = true;
                ret.friendLeader = new CatID(kv.Key);
            }
            RecdGameData rgd = new RecdGameData(frdOrgHps[kv.Key], dataDic[kv.Key], startPos);
            startPos++;
            ret.friendGroup.Add(kv.Key, rgd);
        }

        isAttacker = false;
        startPos = StandPos.RightMiddle;
        foreach (KeyValuePair<CatID, int> kv in enmOrgHps)
        {
            if (isAttacker == false)
            {
                isAttacker = true;
                ret.enemyLeader = new CatID(kv.Key);
            }

            GameData rgdData = null;
            if (dataDic.ContainsKey(kv.Key) == true)
            {
                rgdData = dataDic[kv.Key];
            }
            else
            {
                rgdData = GetGameData(kv.Key);
            }

            RecdGameData rgd = new RecdGameData(enmOrgHps[kv.Key], rgdData, startPos);
            startPos++;
            ret.enemyGroup.Add(kv.Key, rgd);
        }

        ArrayList recdData = CommonUtils.GetVal<ArrayList>(dataTable, "recddata");

        ParseRecdArrayList(recdData, ref ret);

        Debug.Log(logTxt);
        return ret;
    }

    //没日志似的，只好打出来
    public void BattleLog(string path, string log)
    {
        // OpenOrCreate followed by SetLength(0) truncates an existing file, so path ends up
        // holding only log.
        FileStream goufFile = new FileStream(path, FileMode.OpenOrCreate);
        goufFile.SetLength(0);
        StreamWriter sr = new StreamWriter(goufFile);
        sr.Write(log);
        sr.Flush();
        sr.Close();
        goufFile.Close();
    }

    /// <summary>
    /// Fills the two HP maps from recdfriendgp and recdenmgp in list order, and that order later
    /// sets positions and leaders. Dictionary.Add throws if a cat id repeats within one side; recd
    /// itself is not changed.
    /// </summary>
    public void ParseOriginalState(ref BattleRecd recd, Hashtable table,
        ref Dictionary<CatID, int> frdOrgHps, ref Dictionary<CatID, int> enmOrgHps)
    {
        ArrayList rawFrd = CommonUtils.GetVal<ArrayList>(table, "recdfriendgp");
        ArrayList rawEnm = CommonUtils.GetVal<ArrayList>(table, "recdenmgp");

        for (int i = 0; i < rawFrd.Count; ++i)
        {
            Hashtable htTemp = (Hashtable)rawFrd[i];
            string idStr = CommonUtils.GetVal<string>(htTemp, "recdcatid");
            CatID id = new CatID(idStr);
            int hp = CommonUtils.GetVal<int>((Hashtable)rawFrd[i], "recdhp");
            frdOrgHps.Add(id, hp);
        }

        for (int i = 0; i < rawEnm.Count; ++i)
        {
            Hashtable htTemp = (Hashtable)rawEnm[i];
            string idStr = CommonUtils.GetVal<string>(htTemp, "recdcatid");
            CatID id = new CatID(idStr);
            int hp = CommonUtils.GetVal<int>(htTemp, "recdhp");
            enmOrgHps.Add(id, hp);
        }

    }

    /// <summary>
    /// Adds bouts in array order.
    /// </summary>
    public void ParseRecdArrayList(ArrayList recdData, ref BattleRecd recd)
    {
        for (int roundIdx = 0; roundIdx < recdData.Count; roundIdx++)
        {
            EachBoutData ebd = ParseEachBoutData((Hashtable)recdData[roundIdx]);

            recd.AddBoutData(ebd);
        }
    }

    /// <summary>
    /// Turns one bout table into EachBoutData: the attacker with its remaining HP, buffs, buff
    /// damages and skills; every injured cat with the outcome of each hit; and the observers. It
    /// also appends to logTxt and eachTurnState along the way.
    /// </summary>
    public EachBoutData ParseEachBoutData(Hashtable table)
    {
        EachBoutData tmp = new EachBoutData(CommonUtils.GetVal<int>(table, "turncount"));
        tmp.index = CommonUtils.GetVal<int>(table, "turncount");
        string attStr = CommonUtils.GetVal<string>(table, "turnattacker");
        Debug.Log("                    ________________________ attStr:" + attStr);
        tmp.attacker.id = new CatID(attStr);

        logTxt += "\n";
        logTxt += "\n";
        logTxt += "第" + tmp.index + "回合开始\n";
        //攻击者执行后剩余血量
        int emmRemainHp = CommonUtils.GetVal<int>(table, "recdhp");
        tmp.attacker.HP = emmRemainHp;
        string buffStr = CommonUtils.GetVal<string>(table, "turnbuffs");
        // turnbuffs is a comma list of buff numbers; numbers missing from buffTable add nothing.
        string[] buffs = buffStr.Split(',');
        foreach (string b in buffs)
        {
            BuffTable bt = (BuffTable)CommonUtils.ParseInt(b);
            if (BattleDataCons.buffTable.ContainsKey(bt))
            {
                Buff buff = BattleDataCons.buffTable[bt].Clone();
                tmp.attacker.buffs.Add(buff);
            }
        }

        string buffDmg = CommonUtils.GetVal<string>(table, "turnbuffdamages");
        string[] buffDmgs = buffDmg.Split(',');
        Debug.Log("buffDmgStr   :" + buffDmg);
        // Each entry is buffId_damage and is stored under its position in the list, so
        // "12_30,15_8" gives keys 0 and 1. An entry without exactly one underscore is skipped but
        // still logged, which leaves a gap in the keys.
        for (int buffDmgIdx = 0; buffDmgIdx < buffDmgs.Length; ++buffDmgIdx)
        {
            string dmgStr = buffDmgs[buffDmgIdx];
            string[] brs = dmgStr.Split('_');
            if (brs.Length == 2)
            {
                BuffTable bt = (BuffTable)CommonUtils.ParseInt(brs[0]);
                int damage = CommonUtils.ParseInt(brs[1]);
                BuffDamage bd = new BuffDamage(bt, damage);
                tmp.attacker.attackerBuffDamages.Add(buffDmgIdx, bd);
            }

            logTxt += tmp.attacker.id + "                  buff_伤害：" + dmgStr + "\n";
        }

        string skillStr = CommonUtils.GetVal<string>(table, "turnuseskills");
        string[] skills = skillStr.Split(',');
        // Skills are taken as listed, without checking any table, and each is marked as hit.
        foreach (string s in skills)
        {
            SkillTable st = (SkillTable)CommonUtils.ParseInt(s);
            SkillContex sc = new SkillContex(st);
            tmp.attacker.skills.Add(sc);
            tmp.attacker.skillsHit.Add(true);
            logTxt += tmp.attacker.id + "使用技能：" + s + "\n";
        }

        ArrayList injures = CommonUtils.GetVal<ArrayList>(table, "turninjures");
        // Each injured cat gets its remaining HP, its new buffs and one AttackState per hit in
        // turndamages.
        for (int injIdx = 0; injIdx < injures.Count; ++injIdx)
        {
            Hashtable hData = (Hashtable)injures[injIdx];
            string ijidStr = CommonUtils.GetVal<string>(hData, "recdcatid");
            Debug.Log("                    ________________________ ijidStr:" + ijidStr);
            logTxt += "________________________ ijidStr:" + ijidStr + "\n";

            Injurer ijr = new Injurer();
            ijr.id = new CatID(ijidStr);
            //受击者执行后剩余血量
            int insRemainHp = CommonUtils.GetVal<int>(hData, "recdhp");
            ijr.HP = insRemainHp;

            string bufStr = CommonUtils.GetVal<string>(hData, "turnbuffs");
            string[] bufs = bufStr.Split(',');
            foreach (string b in bufs)
            {
                BuffTable bt = (BuffTable)CommonUtils.ParseInt(b);
                if (BattleDataCons.buffTable.ContainsKey(bt))
                {
                    ijr.buffs.Add(BattleDataCons.buffTable[bt].Clone());
                    logTxt += ijr.id + "获得Buff：" + b + "\n";
                }

            }

            ArrayList damages = CommonUtils.GetVal<ArrayList>(hData, "turndamages");
            for (int damageIdx = 0; damageIdx < damages.Count; ++damageIdx)
            {
                if (ijr.HP <= 0)
                {
                    Debug.Log(ijr.id + " 又被鞭尸了");
                }
                Hashtable tDmg = (Hashtable)damages[damageIdx];
                int damage = CommonUtils.GetVal<int>(tDmg, "turnijtakedamages");

                ijr.takeDamageNum.Add(damage);
                logTxt += "被攻击者[" + ijr.id + "]第" + damageIdx + "次受到伤害："+damage+"\n";

                Hashtable hDmg = CommonUtils.GetVal<Hashtable>(tDmg, "turndmgstate");

                AttackState state = new AttackState();
                int stateVal = CommonUtils.GetVal<int>(hDmg, "turndmgstate");
                logTxt += ("被攻击者： " + ijr.id + "  stateVal  :   " + stateVal + "\n");
                // The state value is a bit mask, decoded flag by flag through GetStateVal.
                state.isInterupt = GetStateVal(stateVal, "turndmgsitrp");
                state.isDodge = GetStateVal(stateVal, "turnDmgDodge");
                state.isNoHit = GetStateVal(stateVal, "turnDmgHit");
                state.isParry = GetStateVal(stateVal, "turnDmgParry");
                state.isStrikeBack = GetStateVal(stateVal, "turnDamageStrikeBack");
                if (state.isNoHit == true)
                {
                    Debug.Log("11111111111111111111111111111111111111111111111111");
                }
                // These attacker fields are overwritten by every hit, so the last hit on the last
                // injured cat decides them.
                tmp.attacker.skillsInterupt = state.isInterupt;
                tmp.attacker.interuptCatId = ijr.id;
                tmp.attacker.isStrickBack = state.isStrikeBack;

                if (state.isInterupt == true)
                {
                    Debug.Log("111111111111111111111111111111111111111111111111111111111111111111111111111111111111");
                    tmp.attacker.interuptDmg = CommonUtils.GetVal<int>(tDmg, "turnitrpdms");
                }
                eachTurnState += ("被攻击者： " + ijr.id + "  isInterupt  :   " + state.isInterupt + "\n");
                eachTurnState += ("被攻击者： " + ijr.id + "  isDodge  :   " + state.isDodge + "\n");
                eachTurnState += ("被攻击者： " + ijr.id + "  isNoHit  :   " + state.isNoHit + "\n");
                eachTurnState += ("被攻击者： " + ijr.id + "  isParry  :   " + state.isParry + "\n");
                eachTurnState += ("被攻击者： " + ijr.id + "  isStrikeBack  :   " + state.isStrikeBack + "\n");
                int crits = CommonUtils.GetVal<int>(hDmg, "turnDamageCriticalStrike");
                eachTurnState += ("被攻击者： " + ijr.id + "  criticalStrike  :   " + crits + "\n");
                state.criticalStrike = (CriticalStrikeType)crits;
                // A strike back adds a StrikeBackState and the returned damage to the injured cat,
                // one pair per hit that strikes back.
                if (state.isStrikeBack == true)
                {
                    Hashtable tBackState = CommonUtils.GetVal<Hashtable>(tDmg, "turnbackstate");
                    int backStateVal = CommonUtils.GetVal<int>(tBackState, "turndmgstate");
                    StrikeBackState backState = new StrikeBackState();
                    backState.isInterupt = GetStateVal(backStateVal, "turndmgsitrp");
                    backState.isDodge = GetStateVal(backStateVal, "turnDmgDodge");
                    backState.isNoHit = GetStateVal(backStateVal, "turnDmgHit");
                    backState.isParry = GetStateVal(backStateVal, "turnDmgParry");
                    eachTurnState += ("被攻击者反击： " + ijr.id + "  tmpIj.backStateisInterupt  :   " + backState.isInterupt + "\n");
                    eachTurnState += ("被攻击者反击： " + ijr.id + "  tmpIj.backStateisDodge  :   " + backState.isDodge + "\n");
                    eachTurnState += ("被攻击者反击： " + ijr.id + "  tmpIj.backStateisNoHit  :   " + backState.isNoHit + "\n");
                    eachTurnState += ("被攻击者反击： " + ijr.id + "  tmpIj.backStateisParry  :   " + backState.isParry + "\n");
                    eachTurnState += ("             \n");
                    backState.criticalStrike = (CriticalStrikeType)CommonUtils.GetVal<int>(tBackState, "turnDamageCriticalStrike");
                    ijr.backState.Add(backState);
                    logTxt += ijr.id + "反击，对 " + tmp.attacker.id + " 造成伤害：  " + damage + "\n";
                    ijr.backDamageNum.Add(CommonUtils.GetVal<int>(tDmg, "turnBackdamages"));
                }
                // A turnDmgdt entry marks a double hit with its own damage, state bits and
                // possible strike back. Otherwise a DoubleHitState with isDoubleHit false is still
                // attached, so every AttackState carries one.
                if (tDmg.ContainsKey("turnDmgdt") == true)
                {
                    Hashtable hDoubldHitLevel = CommonUtils.GetVal<Hashtable>(tDmg, "turnDmgdt");

                    state.doubleHitState = new DoubleHitState();
                    state.doubleHitState.isDoubleHit = true;
                    tmp.attacker.isDoubleHit = true;
                    state.doubleHitState.doubleHitDamage = CommonUtils.GetVal<int>(hDoubldHitLevel, "turnijtakedamages");

                    Hashtable hDmg1 = CommonUtils.GetVal<Hashtable>(hDoubldHitLevel, "turndmgstate");
                    int stateVal1 = CommonUtils.GetVal<int>(hDmg1, "turndmgstate");

                    state.doubleHitState.isInterupt = GetStateVal(stateVal1, "turndmgsitrp");
                    state.doubleHitState.isDodge = GetStateVal(stateVal1, "turnDmgDodge");
                    state.doubleHitState.isNoHit = GetStateVal(stateVal1, "turnDmgHit");
                    state.doubleHitState.isParry = GetStateVal(stateVal1, "turnDmgParry");
                    state.doubleHitState.isStrikeBack = GetStateVal(stateVal1, "turnDamageStrikeBack");
                    int crits1 = CommonUtils.GetVal<int>(hDoubldHitLevel, "turnDamageCriticalStrike");
                    state.doubleHitState.criticalStrike = (CriticalStrikeType)crits1;
                    if (state.doubleHitState.isStrikeBack == true)
                    {
                        tmp.attacker.isDoubleHitStrickBack = true;
                        Hashtable tBackState1 = CommonUtils.GetVal<Hashtable>(hDoubldHitLevel, "turnbackstate");
                        int backStateVal = CommonUtils.GetVal<int>(tBackState1, "turndmgstate");
                        StrikeBackState backState = new StrikeBackState();
                        backState.isInterupt = GetStateVal(backStateVal, "turndmgsitrp");
                        backState.isDodge = GetStateVal(backStateVal, "turnDmgDodge");
                        backState.isNoHit = GetStateVal(backStateVal, "turnDmgHit");
                        backState.isParry = GetStateVal(backStateVal, "turnDmgParry");
                        backState.criticalStrike = (CriticalStrikeType)CommonUtils.GetVal<int>(tBackState1, "turnDamageCriticalStrike");
                        state.doubleHitState.backState = backState;
                        state.doubleHitState.backDamageNum = CommonUtils.GetVal<int>(hDoubldHitLevel, "turnBackdamages");
                    }
                    logTxt += ijr.id + "受到伤害：" + damage + "\n";
                }
                else
                {
                    state.doubleHitState = new DoubleHitState();
                    state.doubleHitState.isDoubleHit = false;
                }

                ijr.attackState.Add(state);
            }
            tmp.injurer.Add(ijr);
        }

        //处理旁观者数据
        ArrayList observers = CommonUtils.GetVal<ArrayList>(table, "turninobserver");//周围玩家
        // Observers with a null id are skipped; the id text is split on underscores for the
        // Observer constructor.
        for (int obsIdx = 0; obsIdx < observers.Count; ++obsIdx)
        {
            Hashtable hData = (Hashtable)observers[obsIdx];
            string hIdStr = CommonUtils.GetVal<string>(hData, "turninobserver");
            if (hIdStr == null) continue;
            Observer obs = new Observer(hIdStr.Split('_'));

            string bufStr = CommonUtils.GetVal<string>(hData, "turnbuffs");
            string[] bufs = bufStr.Split(',');
            foreach (string b in bufs)
            {
                BuffTable bt = (BuffTable)CommonUtils.ParseInt(b);
                if (BattleDataCons.buffTable.ContainsKey(bt))
                {
                    obs.buffs.Add(BattleDataCons.buffTable[bt].Clone());
                }
            }

            obs.HP = CommonUtils.GetVal<int>(hData, "recdhp");
            tmp.observer.Add(obs);
            logTxt += "旁观者" + obs.id + "\n";
        }

        logTxt += "第" + tmp.index + "回合结束攻击者：" + tmp.attacker.id + "剩余血量：" + tmp.attacker.HP + "\n";
        foreach (Injurer p in tmp.injurer)
        {
            logTxt += "第" + tmp.index + "回合结束被攻击者：" + p.id + "剩余血量：" + p.HP + "\n";
        }
        foreach (Observer p in tmp.observer)
        {
            logTxt += "第" + tmp.index + "回合结束旁观者：" + p.id + "剩余血量：" + p.HP + "\n";
        }
        return tmp;
    }

    /// <summary>
    /// Tests the one DamageEffect bit chosen by the key: a state with the Dodge bit set makes
    /// turnDmgDodge true whatever the other bits hold. Unknown keys return true.
    /// </summary>
    private bool GetStateVal(int state, string type)
    {
        switch (type)
        {
            case "turndmgsitrp":
                return 0 == (state & (int)DamageEffect.Interrupt) ? false : true;
            case "turnDmgDodge":	//是否闪避
                return 0 == (state & (int)DamageEffect.Dodge) ? false : true;
            case "turnDmgHit":	//是否未命中
                return 0 == (state & (int)DamageEffect.NotHit) ? false : true;
            case "turnDmgParry":	//招架
                return 0 == (state & (int)DamageEffect.Parry) ? false : true;
            case "turnDamageStrikeBack":
                return 0 == (state & (int)DamageEffect.StrikeBack) ? false : true;
            default:
                return true;	
        }
    }
    #endregion

    #region ServerRequest


    /// <summary>
    /// Attaches stored battle data to each relation of gameData: its master, when it is a servant,
    /// and each of its servants, keyed by cat id with their end times. Returns early when there is
    /// no battle data, no relation or no btdata.
    /// </summary>
    public void InitRalation(JSONObject json, GameData gameData)
    {
        Dictionary<CatID, DateTime> tmptable = new Dictionary<CatID, DateTime>();
        if (gameData.battleData == null)
        {
            return;
        }
        if (gameData.battleData.servantData.IsServant)
        {
            tmptable[gameData.battleData.servantData.MasterInfo] = (gameData.battleData.servantData.servantEndTM);
        }
        Dictionary<CatID, DateTime> servants = gameData.battleData.servantData.GetServantList();
        foreach (KeyValuePair<CatID, DateTime> kvp in servants)
        {
            tmptable[(kvp.Key)] = (kvp.Value);
        }
        if (tmptable.Count <= 0)
        {
            return;
        }
        if (!json.RecdHasKey("btdata"))
        {
            return;
        }
        Hashtable btdata = json.GetRecd<Hashtable>("btdata");
        string tk, tk1, recdKey1 = null, recdKey2 = null;
        bool hk, hk1;
        GameData tmp;

        CatID btSer = gameData.battleData.servantData.MasterInfo;
        Debug.Log(btSer.ToString());
        foreach (CatID key in tmptable.Keys)
        {
            // Searches for btdata keys containing the cat id followed by "_" and the end date as
            // yyyy-MM-dd, and separately for keys containing the bare id. The first containing key
            // is taken, and a later key replaces it only on an exact match. A dated match wins; a
            // cat with no match keeps any earlier servantGameData entry.
            tk = key.ToString();
            tk1 = tk;
            tk += '_';
            tk += CommonUtils.GetFormatDate(tmptable[key], "yyyy-MM-dd");
            hk = false;
            hk1 = false;
            foreach (string kk in btdata.Keys)
            {
                if (kk.Contains(tk) && (!hk || kk == tk))
                {
                    hk = true;
                    recdKey1 = kk;
                }
                if (kk.Contains(tk1) && (!hk1 || kk == tk1))
                {
                    hk1 = true;
                    recdKey2 = kk;
                }
            }
            if (hk == false && hk1 == false)
            {
                continue;
            }
            else
            {
                tmp = new GameData();
                if (hk)
                {
                    UserDataAction.ParseDogData(tmp, (Hashtable)btdata[recdKey1]);
                }
                else if (hk1)
                {
                    UserDataAction.ParseDogData(tmp, (Hashtable)btdata[recdKey2]);
                }
                gameData.battleData.servantData.servantGameData[key] = tmp;
            }
        }
    }


    /// <summary>
    /// Encodes one request per command. Each case reads val by position and casts it, so callers
    /// must pass arguments in that case's order and types, and a missing position throws. Commands
    /// without a case send nothing.
    /// </summary>
    public void ServerNotify(BattleCmd cmdType, params object[] val)
    {
        switch (cmdType)
        {
            case BattleCmd.GetBattleData:
                GameUtils.SendMsg("battlemsg_recode", "1");
                break;
            case BattleCmd.ReqFight:
                // Fight reads type, friend ids, enemy ids, own cat index, target user id and
                // target cat index.
                GameUtils.SendMsg("battlemsg", "2", "btcbtype", ((int)val[0]).ToString(), "recdfriendgp", JSONObject.ToString(val[1]), "recdenmgp", JSONObject.ToString(val[2]), "dog_id", ((int)val[3]).ToString(), "t_user_id", (string)val[4], "t_dog_id", ((int)val[5]).ToString());
                break;
            case BattleCmd.ReqComquer:
                {
                    // Conquest adds the servant id, its game data and the target name, which is
                    // Base64 encoded.
                    JSONObject conquerMsg = new JSONObject();
                    conquerMsg.Add("m", "battlemsg");
                    conquerMsg.Add("cmd", "3");
                    conquerMsg.Add("btcbtype", ((int)val[0]).ToString());
                    conquerMsg.Add("recdfriendgp", JSONObject.ToString(val[1]));
                    conquerMsg.Add("recdenmgp", JSONObject.ToString(val[2]));
                    conquerMsg.Add("dog_id", ((int)val[3]).ToString());
                    conquerMsg.Add("t_user_id", (string)val[4]);
                    conquerMsg.Add("t_dog_id", ((int)val[5]).ToString());
                    conquerMsg.Add("bttstid", val[6]);
                    conquerMsg.JustAdd("bttstgd", val[7]);
                    conquerMsg.Add("bttstnm", CommonUtils.Base64Encode((string)val[8]));
                    GameUtils.SendMsg(conquerMsg);
                }
                break;
            case BattleCmd.ReqRevolt:
                GameUtils.SendMsg("battlemsg", "4", "btcbtype", ((int)val[0]).ToString(), "recdfriendgp", JSONObject.ToString(val[1]), "recdenmgp", JSONObject.ToString(val[2]), "dog_id", ((int)val[3]).ToString(), "t_user_id", (string)val[4], "t_dog_id", ((int)val[5]).ToString());
                break;
            case BattleCmd.ReqTower:
                {
                    // The friend list is sent both stringified and as its raw value; a ticket adds
                    // its item id and bag index.
                    JSONObject towerMsg = new JSONObject();
                    towerMsg.Add("m", "battlemsg");
                    towerMsg.Add("cmd", "5");
                    towerMsg.Add("btcbtype", ((int)val[0]).ToString());
                    towerMsg.Add("recdfriendgp", JSONObject.ToString(val[1]));
                    towerMsg.Add("bttctidx", val[2]);
                    towerMsg.Add("bttbd", ((int)val[3]).ToString());
                    towerMsg.Add("dog_id", ((int)val[4]).ToString());
                    towerMsg.Add("tower_curr_level", val[5]);
                    if (val[6] != null)
                    {
                        towerMsg.Add("btupgrdid", ((BagItem)val[6]).sId);
                        towerMsg.Add("btitembgidx", ((BagItem)val[6]).idx);
                    }
                    towerMsg.JustAdd("recdfrdarylst", val[1]);
                    GameUtils.SendMsg(towerMsg);
                }
                break;
            case BattleCmd.ReqEchange:
                GameUtils.SendMsg("battlemsg", "7", "btuserid", val[0], "btexcid", val[1]);
                break;
            case BattleCmd.ReqUpgrade:
                {
                    JSONObject upgradeMsg = new JSONObject();
                    upgradeMsg.Add("m", "battlemsg");
                    upgradeMsg.Add("cmd", "8");
                    upgradeMsg.Add("btuserid", val[0]);
                    upgradeMsg.Add("btupgrdid", val[1]);
                    upgradeMsg.Add("btitembgidx", val[2]);
                    upgradeMsg.Add("bteqexp", val[3]);
                    upgradeMsg.Add("btusstnm", val[4]);
                    upgradeMsg.JustAdd("upgdbl", val[5]);
                    upgradeMsg.JustAdd("upgdel", val[6]);
                    upgradeMsg.JustAdd("upgdeqnm", val[7]);
                    GameUtils.SendMsg(upgradeMsg);
                }
                break;
            case BattleCmd.ReqPutOnEquipment:
                {
                    // Builds a bag update that maps item's key to the wearer's cat id, and the
                    // previous item's key to an empty string.
                    string userId = (string)val[0];
                    int dogId = (int)val[1];
                    CatID cat = new CatID(userId, dogId);
                    BagItem item = (BagItem)val[3];
                    Hashtable putOnHt = new Hashtable();
                    putOnHt[item.key] = cat.ToString();
                    if (val[4] != null)
                    {
                        BagItem offItem = (BagItem)val[4];
                        putOnHt[offItem.key] = string.Empty;
                    }
                    string updateBagStr = MiniJSON.JsonEncode(putOnHt);
                    JSONObject putOnMsg = new JSONObject();
                    putOnMsg.Add("m", "b");
                    putOnMsg.Add("cmd", "3");
                    putOnMsg.Add("ip", updateBagStr);
                    GameUtils.SendMsg(putOnMsg);
                    // Also reports a ModifyDress action to TaskManager.
                    TaskManager.TaskExecute(TaskAction.ModifyDress, 1);
                }
                break;
            case BattleCmd.ReqTakeOffEquipment:
                {
                    // Reads only val[3], whose key is set empty in the bag update.
                    BagItem item = (BagItem)val[3];
                    Hashtable putOffHt = new Hashtable();
                    putOffHt[item.key] = string.Empty;
                    string updateBagStr = MiniJSON.JsonEncode(putOffHt);
                    JSONObject putOffMsg = new JSONObject();
                    putOffMsg.Add("m", "b");
                    putOffMsg.Add("cmd", "3");
                    putOffMsg.Add("ip", updateBagStr);
                    GameUtils.SendMsg(putOffMsg);
                }
                break;
            case BattleCmd.ReqPutOnSkill:
                GameUtils.SendMsg("battlemsg", "12", "btuserid", val[0], "dog_id", val[1], "bteqsklid", ((int)val[2]).ToString(), "eqsklfld", ((int)val[3]).ToString());
                break;
            case BattleCmd.ReqTakeOffSkill:
                // Take-off uses the same command as put-on, with field 0.
                GameUtils.SendMsg("battlemsg", "12", "btuserid", val[0], "dog_id", val[1], "bteqsklid", ((int)val[2]).ToString(), "eqsklfld", 0);
                break;
            case BattleCmd.ReqBuySkillField:
                GameUtils.SendMsg("battlemsg", "14", "btuserid", val[0], "dog_id", val[1], "eqsklfld", val[2]);
                break;
            case BattleCmd.ReqSetGuardCat:
                GameUtils.SendMsg("battlemsg", "15", "dog_id", val[0]);
                break;
            case BattleCmd.ReqFreeServant:
                GameUtils.SendMsg("battlemsg", "18", "dog_id", val[0], "t_user_id", val[1], "t_dog_id", val[2]);
                break;
            case BattleCmd.ReqUseSkillBook:
                GameUtils.SendMsg("battlemsg", "19", "dog_id", val[0], "btupgrdid", val[1], "btitembgidx", val[2]);
                break;
            default:
                break;
        }
    }
    #endregion
}

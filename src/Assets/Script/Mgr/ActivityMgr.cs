/*
 * Loads activity definitions from XML into a static table keyed by activity id. It then drives two
 * activities, daily sign-in (id 1) and cumulative recharge (id 2), by sending server requests and
 * turning the replies into UI state. Send methods fire requests, and the Parse methods handle
 * replies: they store counts and received-award id strings in instance fields, then push a state
 * for each award tier to ActivityUI. Award states compare each tier's required value with the
 * stored count, so the count must be refreshed before the received ids are parsed. The award id of
 * a claim request is remembered so that its reply can append the id to the received list.
 */
using System.Collections.Generic;
using System.Collections;
using System.Xml;
using System;
using UnityEngine;

public class ActivityMgr
{

    /// <summary>
    /// Received sign-in award ids as an underscore-separated string with any leading underscore
    /// stripped; a claim reply appends '_' plus the pending id.
    /// </summary>
    private string m_register_received = string.Empty;

    private string m_recharge_received = string.Empty;

    /// <summary>
    /// Total sign-in days from the server; tiers whose required value is at most this are reached.
    /// </summary>
    private int m_register_num;
    /// <summary>
    /// Award id of the pending sign-in claim, set by SendReceiveMsg and consumed when the claim
    /// reply arrives.
    /// </summary>
    private int m_register_apply;

    /// <summary>
    /// Accumulated recharge amount in bones, compared against each recharge tier's required value.
    /// </summary>
    private int m_bone_num;
    /// <summary>
    /// Award id of the pending recharge claim, appended to m_recharge_received when the reply
    /// arrives.
    /// </summary>
    private int m_recharge_apply;


    /// <summary>
    /// Created lazily on the first read of i.
    /// </summary>
    private static ActivityMgr _i;

    /// <summary>
    /// Last sign-in time from the latest refresh reply that carried last_reg_time. While it is
    /// still DateTime.MinValue, the parameterless RefrashBtnRegister treats the player as able to
    /// sign in, because any current year is later.
    /// </summary>
    private DateTime last_da_time = DateTime.MinValue;

    /// <summary>
    /// Static so the static xml setter can fill it. It holds one list per activity id in document
    /// order, so several nodes with the same id become variants that GetActivityData selects by
    /// position.
    /// </summary>
    private static Dictionary<int, List<ActivityItem>> m_totalDic = new Dictionary<int, List<ActivityItem>>();

    public static ActivityMgr i
    {
        get
        {
            if (_i == null)
            {
                _i = new ActivityMgr();
            }

            return _i;
        }
    }


    /// <summary>
    /// Setting a string rebuilds the whole table; null is ignored and keeps the previous table.
    /// Each child of the root is an activity whose id, text and visib attributes fill an
    /// ActivityItem, and whose own children are award tiers.
    /// </summary>
    public static string xml
    {
        set
        {
            if (value == null) { return; }

            m_totalDic.Clear();

            Debug.Log("开始加载活动xml!");

            XmlNode root = XMLFactory.ParseXML(value);

            foreach (XmlNode actNode in root.ChildNodes)
            {
                ActivityItem actItem = new ActivityItem();

                foreach (XmlAttribute tagAtt in actNode.Attributes)
                {
                    switch (tagAtt.Name)
                    {
                        // The list is created here, so the add at the end of the outer loop needs
                        // every activity node to carry an id attribute.
                        case "id":
                            actItem.m_id = int.Parse(tagAtt.Value);
                        if (!m_totalDic.ContainsKey(actItem.m_id))
                        {
                            m_totalDic.Add(actItem.m_id, new List<ActivityItem>());
                        }
                        break;
                        case "text":
                            actItem.m_introduction = tagAtt.Value;
                        break;
                        case "visib":
                            actItem.m_valid = int.Parse(tagAtt.Value);
                        break;
                    }
                }



                foreach (XmlNode awardNode in actNode.ChildNodes)
                {
                    ActivityAward award = new ActivityAward();

                    foreach (XmlAttribute awardAtt in awardNode.Attributes)
                    {
                        switch (awardAtt.Name)
                        { 
                            case "id":
                                award.m_id = int.Parse(awardAtt.Value);
                            break;
                            case "val":
                                award.m_requireVal = int.Parse(awardAtt.Value);
                            break;
                            // reward holds comma-separated key_amount pairs, e.g. "x_2,y_5" gives
                            // {x:2, y:5}. A repeated key throws from Dictionary.Add, and a pair
                            // without '_' throws when reading kv[1].
                            case "reward":
                                string[] goods = awardAtt.Value.Split(',');

                                for (int j = 0, jlen = goods.Length; j < jlen; j++)
                                {
                                    string[] kv = goods[j].Split('_');

                                    award.m_awardDic.Add(kv[0], int.Parse(kv[1]));
                                }
                            break;
                        }
                    }

                    actItem.m_awardLis.Add(award);

                }

                // Appended in document order; GetActivityData picks entries by this position.
                m_totalDic[actItem.m_id].Add(actItem);
            }

            Debug.Log("活动xml加载完成!");
        }
    }


    /// <summary>
    /// Returns null for an id missing from the table and for any id other than 1 and 2. Id 1 always
    /// takes the first entry. Id 2 takes the entry for the number of whole weeks since
    /// actSpringStartTime, clamped to the list. With 3 entries, 16 days gives 2 (the third entry),
    /// 30 days gives 4, clamped to 2, and a start 10 days ahead gives -1, clamped to 0.
    /// </summary>
    public ActivityItem GetActivityData(int id)
    {
        if (m_totalDic.ContainsKey(id))
        {
            if (id == 1)
            {
                return m_totalDic[id][0];
            } 
            else if (id == 2)
            {
                int dayCount = (int)(BaseData.nowServerDateTime - CommonUtils.DateParse(BaseData.actSpringStartTime)).TotalDays;

                int weekCount = dayCount / 7;

                if (weekCount >= m_totalDic[id].Count)
                {
                    weekCount = m_totalDic[id].Count - 1;
                }

                if (weekCount < 0)
                {
                    weekCount = 0;
                }
                
                return m_totalDic[id][weekCount];
            }
        }

        return null;
    }

    #region 发送消息

    /// <summary>
    /// Asks the server for the state of activity 1 (register message) or 2 (rechargeaward message)
    /// with second argument "1"; any other id sends nothing.
    /// </summary>
    public void SendRefrashMsg(int actId)
    {
        Debug.Log("[ActivityMgr]  发送刷新界面消息，活动id： " + actId);

        if (actId == 1)
        {
            GameUtils.SendMsg("register", "1", new object[] { "user_id", DataFactory.MyUserId });
        }
        else if (actId == 2)
        {
            GameUtils.SendMsg("rechargeaward", "1", new object[] { "user_id", DataFactory.MyUserId });
        }
    }


    /// <summary>
    /// Sign-in request: the register message with second argument "3".
    /// </summary>
    public void SendRegisterMsg()
    {
        Debug.Log("[ActivityMgr]  发送签到消息，用户id： " + DataFactory.MyUserId);

        GameUtils.SendMsg("register", "3", new object[] { "user_id", DataFactory.MyUserId });
    }


    /// <summary>
    /// Stores the requested award id before sending so the claim reply can mark it received; a
    /// second claim before the first reply overwrites it.
    /// </summary>
    public void SendReceiveMsg(int act_id, int award_id)
    {
        Debug.Log("[ActivityMgr]  发送领奖消息，活动id： " + act_id + " 奖励 id： " + award_id);

        if(act_id == 1)
        {
            m_register_apply = award_id;

            GameUtils.SendMsg("register", "2", new object[] { "user_id", DataFactory.MyUserId, "apply_award_id", award_id });
        }
        else if (act_id == 2)
        {
            m_recharge_apply = award_id;

            GameUtils.SendMsg("rechargeaward", "2", new object[] { "user_id", DataFactory.MyUserId, "apply_award_id", award_id });
        }
    }

    #endregion

    #region 收到消息返回

    #region 签到

    /// <summary>
    /// Each value falls back when register_data, data_json or its key is missing. No last_reg_time
    /// enables sign-in and leaves last_da_time unchanged. No total gives 0 days, and no received
    /// ids gives an empty list. The total is stored before the award states are computed, because
    /// those states compare against it.
    /// </summary>
    public void ParseRegisterRefrashData(JSONObject json)
    {
        Debug.LogError("解析刷新界面消息!");

        Debug.LogError("Recd: " + json.RecdDataJosn);



        Hashtable ht = json.GetRecd<Hashtable>("register_data");

        if (ht == null) { Debug.Log("[ActivityMgr] 收到活动消息为空"); }

        Hashtable data_json = null;

        if (ht != null)
        {
            data_json = CommonUtils.GetVal<Hashtable>(ht, "data_json");
        }

        //是否是首次进入
        if (data_json != null && data_json.ContainsKey("last_reg_time"))
        {
            Debug.Log("[ActivityMgr] 不是第一次签到");

            string last_time_str = CommonUtils.GetVal<string>(data_json, "last_reg_time");

            // Kept so the parameterless RefrashBtnRegister can recompute later against the current
            // server time.
            last_da_time = CommonUtils.DateParse(last_time_str);

            Debug.Log("[ActivityMgr] 收到上次签到时间： " + last_da_time.ToString());

            DateTime now = BaseData.nowServerDateTime;

            Debug.Log("[ActivityMgr] 收到当前时间： " + now.ToString());

            RefrashBtnRegister(last_da_time, now);
        }
        else
        {
            Debug.Log("[ActivityMgr] 第一次签到");

            RefrashBtnRegister(true);
        }

        if (data_json != null && data_json.ContainsKey("total_register_num"))
        {
            int total_register_num = CommonUtils.GetVal<int>(data_json, "total_register_num");

            Debug.Log("[ActivityMgr] 收到签到总天数： " + total_register_num.ToString());

            RefrashRegisterNum(total_register_num);
        }
        else
        {
            int total_register_num = 0;

            Debug.Log("[ActivityMgr] 收到签到总天数： " + total_register_num.ToString());

            RefrashRegisterNum(total_register_num);
        }

        if (data_json != null && data_json.ContainsKey("received_award_id"))
        {
            string received_ids = CommonUtils.GetVal<string>(data_json, "received_award_id");

            Debug.Log("[ActivityMgr] 收到已经领取的奖励id： " + received_ids);

            RefrashRegisterAwardState(received_ids);
        }
        else
        {
            Debug.Log("[ActivityMgr] 收到已经领取的奖励id为空");

            RefrashRegisterAwardState(string.Empty);
        }


    }

    public void RefrashBtnRegister(DateTime last, DateTime now)
    {
        bool is_first = false;

        // Compares calendar dates only. Sign-in is enabled when now falls on a later date than
        // last: 23:59 followed by 00:01 the next day gives true, while a later time on the same
        // date, or an earlier now, gives false.
        if ((now.Year > last.Year) || (now.Year == last.Year && now.Month > last.Month) || (now.Year == last.Year && now.Month == last.Month && now.Day > last.Day))
        {
            is_first = true;
        }

        ActivityUI.i.RefrashBtnRegister(is_first);
    }


    /// <summary>
    /// Recomputes from the stored last sign-in time and the current server time.
    /// </summary>
    public void RefrashBtnRegister()
    {
        RefrashBtnRegister(last_da_time, BaseData.nowServerDateTime);
    }


    public void RefrashBtnRegister(bool isFirstRegister)
    {
        ActivityUI.i.RefrashBtnRegister(isFirstRegister);
    }


    public void RefrashRegisterNum(int num)
    {
        m_register_num = num;

        ActivityUI.i.RefrashRegisterNum(m_register_num);
    }

    /// <summary>
    /// Parses received ids. For example, "_2_5" loses its leading underscore, is stored as "2_5"
    /// and yields [2, 5]. Empty pieces from doubled underscores are skipped, and a non-numeric
    /// piece throws from int.Parse. Each sign-in tier then gets state 1 if reached and received, 2
    /// if reached but not received, and 3 if its required days exceed m_register_num.
    /// </summary>
    public void RefrashRegisterAwardState(string ids)
    {
        List<int> list = new List<int>();

        if (ids.StartsWith("_"))
        {
            ids = ids.Remove(0, 1);
        }

        // Stored without the leading underscore; an empty string becomes "_5" after a claim reply
        // and is stripped back to "5" here.
        m_register_received = ids;

        if (ids != string.Empty)
        {
            string[] idLis = ids.Split('_');

            for (int i = 0; i < idLis.Length; i++)
            {
                if(idLis[i] != "_" && idLis[i] != string.Empty) 
                {
                    list.Add(int.Parse(idLis[i]));
                }
            }
        }

        ActivityItem item = GetActivityData(1);

        int awardCount = item.m_awardLis.Count;

        for (int i = 0; i < awardCount; i++)
        {
            ActivityAward award = item.m_awardLis[i];

            int id = award.m_id;

            int require = award.m_requireVal;

            if (require <= m_register_num)
            {
                if (list.Contains(id))
                {
                    ActivityUI.i.RefrashRegisterAwardState(id, 1);
                }
                else
                {
                    ActivityUI.i.RefrashRegisterAwardState(id, 2);
                }
            }
            else if (require > m_register_num)
            {
                ActivityUI.i.RefrashRegisterAwardState(id, 3);
            }

        }
    }
    

    /// <summary>
    /// Sign-in success reply: disables the sign-in button and stores the new total. It then
    /// recomputes states from the received ids already held, since more tiers may now be reached.
    /// </summary>
    public void ParseRegisterData(JSONObject json)
    {
        Debug.LogError("解析签到消息!");

        Debug.LogError("Recd: " + json.RecdDataJosn);


        Hashtable ht = json.GetRecd<Hashtable>("register_data");

        // Without register_data, no state is changed and no notice is shown.
        if (ht == null) { Debug.Log("[ActivityMgr] 收到活动消息为空"); return; }

        Debug.Log("[ActivityMgr] 成功签到");

        NoticeUi.iNote(LocalLang.ACTIVITY.SUCC_REGISTER);

        Hashtable data_json = CommonUtils.GetVal<Hashtable>(ht, "data_json");

        RefrashBtnRegister(false);

        int total_register_num = CommonUtils.GetVal<int>(data_json, "total_register_num");

        RefrashRegisterNum(total_register_num);

        RefrashRegisterAwardState(m_register_received);
    }


    /// <summary>
    /// Claim reply. It adds each granted item listed under bd to the bag and checks chests. When dd
    /// is present, it builds a GameData from di, t and skin, registers it with the user data and
    /// DataFactory, and spawns it if the player is in the room. Finally, it shows the notice and
    /// appends the pending award id to the received list.
    /// </summary>
    public void ParseRegisterAwardData(JSONObject json)
    {
        Debug.LogError("解析领奖消息!");

        Debug.LogError("Recd: " + json.RecdDataJosn);

        ArrayList lis = json.GetRecd<ArrayList>("bd");

        if (lis == null) { Debug.Log("[ActivityMgr] 收到签到活动奖励消息为空"); return; }

        foreach (Hashtable data in lis)
        {
            string id = CommonUtils.GetVal<string>(data, "i");

            string idx = CommonUtils.GetVal<string>(data, "idx");

            Debug.Log("[ActivityMgr] 物品id： " + id);

            BagMgr.i.AddItem(id, idx);
        }

        BagMgr.i.CheckChest();

        if (json.RecdHasKey("dd"))
        {
            Debug.Log("领养猫又消息");

            Hashtable ht = json.GetRecd<Hashtable>("dd");

            // A null dd returns here, before the notice and before the pending id is appended.
            if (ht == null) { Debug.Log("领养猫又消息为空"); return; }

            GameData game = new GameData();

            game.dogId = CommonUtils.GetVal<int>(ht, "di");
            game.type = CommonUtils.GetVal<int>(ht, "t");
            // The new entry starts at level 1 with store 1; Init and InitGameVal run before it is
            // added to the user and to DataFactory.
            game.Level = 1;

            Hashtable ss = CommonUtils.GetVal<Hashtable>(ht, "skin");

            game.skin = JSONObject.ToString(ss);

            game.store = 1;

            game.Init(DataFactory.MyUserData.ID);

            UserDataAction.InitGameVal(game);

            game.UserId = DataFactory.MyUserId;

            DataFactory.MyUserData.AddGameData(game);

            DataFactory.SetData<GameData>(game.key, game);

            // The model is built only in the room, and from the entry read back from the user data
            // by dogId.
            if (Global.i.loc == Locale.Room)
            {
                GameData nowGame = DataFactory.MyUserData.GetGameData(game.dogId);
                if (nowGame != null)
                {
                    Debug.Log(nowGame.UserId);
                    DogMgr.i.BldDog(nowGame);
                }
            }

        }

        Debug.Log("[ActivityMgr] 成功领奖");

        NoticeUi.iNote(LocalLang.ACTIVITY.SUCC_RECEIVE_AWARD);

        // With received "2" and pending id 5, this gives "2_5", and the states are then recomputed
        // from it.
        m_register_received = m_register_received + "_" + m_register_apply;

        RefrashRegisterAwardState(m_register_received);
    }

    #endregion


    #region 充值活动

    /// <summary>
    /// Uses the same fallbacks as the sign-in refresh: a missing recharge_award_data, data_json or
    /// key gives 0 bones or no received ids. The bone total is stored first because the award
    /// states compare against it.
    /// </summary>
    public void ParseRechargeRefrashData(JSONObject json)
    {
        Hashtable ht = null;

        if (json.RecdHasKey("recharge_award_data"))
        {
            ht = json.GetRecd<Hashtable>("recharge_award_data");
        }

        if (ht == null) { Debug.Log("[ActivityMgr] 收到充值活动消息为空"); }

        Hashtable data_json = null;

        if (ht != null)
        {
            data_json = CommonUtils.GetVal<Hashtable>(ht, "data_json");
        }

        if (data_json != null && data_json.ContainsKey("charged_bone_num"))
        {
            int bone = CommonUtils.GetVal<int>(data_json, "charged_bone_num");

            Debug.Log("[ActivityMgr] 收到充值活动累计充值骨头数: " + bone);

            RefrashBoneNum(bone);
        }
        else
        {
            int bone = 0;

            Debug.Log("[ActivityMgr] 没充过值: " + bone);

            RefrashBoneNum(bone);
        }

        if (data_json != null && data_json.ContainsKey("received_award_id"))
        {
            string received_ids = CommonUtils.GetVal<string>(data_json, "received_award_id");

            Debug.Log("[ActivityMgr] 收到已经领取的奖励id： " + received_ids);

            RefrashRechargeAwardState(received_ids);
        }
        else
        {
            Debug.Log("[ActivityMgr] 收到已经领取的奖励id为空");

            RefrashRechargeAwardState(string.Empty);
        }
    }

    private void RefrashBoneNum(int bone)
    {
        m_bone_num = bone;

        ActivityUI.i.RefrashBoneNum(m_bone_num);
    }

    /// <summary>
    /// Parses like RefrashRegisterAwardState, but its tiers come from GetActivityData(2), so the
    /// variant depends on the server date, and they are compared with m_bone_num. With 300 bones
    /// and tiers needing 100 and 500, the first gets 1 or 2 and the second gets 3.
    /// </summary>
    private void RefrashRechargeAwardState(string ids)
    {
        List<int> list = new List<int>();

        if (ids.StartsWith("_"))
        {
            ids = ids.Remove(0, 1);
        }

        m_recharge_received = ids;

        if (ids != string.Empty)
        {
            string[] idLis = ids.Split('_');

            for (int i = 0; i < idLis.Length; i++)
            {
                if (idLis[i] != "_" && idLis[i] != string.Empty)
                {
                    list.Add(int.Parse(idLis[i]));
                }
            }
        }

        ActivityItem item = GetActivityData(2);

        int awardCount = item.m_awardLis.Count;

        for (int i = 0; i < awardCount; i++)
        {
            ActivityAward award = item.m_awardLis[i];

            int id = award.m_id;

            int require = award.m_requireVal;

            if (require <= m_bone_num)
            {
                if (list.Contains(id))
                {
                    ActivityUI.i.RefrashRechargeAwardState(id, 1);
                }
                else
                {
                    ActivityUI.i.RefrashRechargeAwardState(id, 2);
                }
            }
            else if (require > m_bone_num)
            {
                ActivityUI.i.RefrashRechargeAwardState(id, 3);
            }
        }
    }


    /// <summary>
    /// Recharge claim reply; it follows the same steps as ParseRegisterAwardData but appends the
    /// pending recharge award id.
    /// </summary>
    public void ParseRechargeAwardData(JSONObject json)
    {
        ArrayList lis = json.GetRecd<ArrayList>("bd");

        if (lis == null) { Debug.Log("[ActivityMgr] 收到充值活动奖励消息为空"); return; }

        foreach (Hashtable data in lis)
        {
            string id = CommonUtils.GetVal<string>(data, "i");
            string idx = CommonUtils.GetVal<string>(data, "idx");

            Debug.Log("[ActivityMgr] 充值奖励物品id： " + id);

            BagMgr.i.AddItem(id, idx);
        }
        BagMgr.i.CheckChest();

        if (json.RecdHasKey("dd"))
        {
            Debug.Log("领养猫又消息");

            Hashtable ht = json.GetRecd<Hashtable>("dd");

            if (ht == null) { Debug.Log("领养猫又消息为空"); return; }

            GameData game = new GameData();

            game.dogId = CommonUtils.GetVal<int>(ht, "di");
            game.type = CommonUtils.GetVal<int>(ht, "t");
            game.Level = 1;

            Hashtable ss = CommonUtils.GetVal<Hashtable>(ht, "skin");

            game.skin = JSONObject.ToString(ss);

            game.store = 1;

            game.Init(DataFactory.MyUserData.ID);

            UserDataAction.InitGameVal(game);

            game.UserId = DataFactory.MyUserId;

            DataFactory.MyUserData.AddGameData(game);

            DataFactory.SetData<GameData>(game.key, game);

            if (Global.i.loc == Locale.Room)
            {
                GameData nowGame = DataFactory.MyUserData.GetGameData(game.dogId);
                if (nowGame != null)
                {
                    Debug.Log(nowGame.UserId);
                    DogMgr.i.BldDog(nowGame);
                }
            }
        }

        Debug.Log("[ActivityMgr] 充值活动成功领奖");

        NoticeUi.iNote(LocalLang.ACTIVITY.SUCC_RECEIVE_AWARD);

        // Appends the id remembered by SendReceiveMsg, e.g. "3" plus pending 7 gives "3_7", then
        // recomputes states.
        m_recharge_received = m_recharge_received + "_" + m_recharge_apply;

        RefrashRechargeAwardState(m_recharge_received);
    }

    #endregion

    #endregion
}

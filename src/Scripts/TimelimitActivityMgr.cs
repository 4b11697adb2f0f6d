/*
 * Keeps the time-limited activity's tier table and claimed ids in a lazily created singleton and
 * exchanges two messages with the server. The static xml setter rebuilds the tier table, keyed by
 * id, from configuration attributes. SendRefreshMsg asks for the player's recharged bones and
 * claimed ids; ParseRefreshMsg stores the claimed ids and tells TimelimitActivityUI which rows may
 * be claimed. SendRewardMsg claims one tier, and ParseRewardMsg credits its bones and adds any
 * item or dog the server returns. ParseRefreshMsg calls the UI instance directly, so it expects
 * the activity window to be open.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;

public class TimelimitActivityMgr 
{
    private static TimelimitActivityMgr _i;
    public static TimelimitActivityMgr i
    {
        get
        {
            if (_i == null)
            {
                _i = new TimelimitActivityMgr();
            }

            return _i;
        }
    }

    public static string xml
    {
        set
        {
            // A null string leaves the current table untouched; any other value replaces it
            // entirely.
            if (value == null) return;

            XmlNodeList node = XMLFactory.ParseXML(value).ChildNodes;

            // 为了数据保持最新
            dataDic.Clear();

            foreach (XmlNode xn in node)
            {
                TimelimitActivityData data = new TimelimitActivityData();
                // Unknown attributes are ignored and missing ones keep default values, so a node
                // without an id attribute is stored under key 0.
                foreach (XmlAttribute item in xn.Attributes)
                {
                    switch (item.Name)
                    {
                        case "id":
                            data.id = int.Parse(item.Value);
                            break;
                        case "val":
                            data.val = int.Parse(item.Value);
                            break;
                        case "item":
                            // The item attribute is an id and a count joined by an underscore,
                            // e.g. "abc_5" gives itemId "abc" and itemNum 5.
                            string[] itemInfo = item.Value.Split('_');
                            data.itemId = itemInfo[0];
                            data.itemNum = int.Parse(itemInfo[1]);
                            break;
                        case "bone":
                            data.boneNum = int.Parse(item.Value);
                            break;
                        case "param":
                            data.limitDate = item.Value;
                            break;
                    }
                }

                // Indexer assignment lets a later node with a repeated id replace the earlier one
                // instead of throwing.
                dataDic[data.id] = data;
            }
        }
    }

    private List<string> awardIdList = new List<string>();
    /// <summary>
    /// Static, so the table is shared by every caller and is filled by the static xml setter,
    /// independently of the singleton instance.
    /// </summary>
    private static Dictionary<int, TimelimitActivityData> dataDic = new Dictionary<int, TimelimitActivityData>();

    /// <summary>
    /// 根据id获取活动data
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public TimelimitActivityData GetActivityData(int id)
    {
        if (dataDic.ContainsKey(id))
        {
            return dataDic[id];
        }

        // Returns null for an id with no tier; SetData and ParseRewardMsg both check for it.
        return null;
    }

    /// <summary>
    /// 获取活动数据总数量
    /// </summary>
    /// <returns></returns>
    public int GetActivityDataNum()
    {
        return dataDic.Count;
    }

    /// <summary>
    /// 获取服务器返回的奖励列表
    /// </summary>
    /// <returns></returns>
    public List<string> GetAwardIdList()
    {
        // The list object is replaced on each refresh reply, so callers should fetch it again
        // rather than keep an old reference.
        return awardIdList;
    }

    #region 向服务器端发送消息
    /// <summary>
    /// 发送获取充值活动信息的消息
    /// </summary>
    public void SendRefreshMsg()
    {
        GameUtils.SendMsg("timelimit_activity", "1",
            "user_id", DataFactory.MyUserId
            );
    }

    /// <summary>
    /// 发送领取奖励的消息
    /// </summary>
    public void SendRewardMsg(int id)
    {
        GameUtils.SendMsg("timelimit_activity", "2",
            "reward_id", id
            );
    }
    #endregion

    #region 从服务器端接收消息后执行操作
    /// <summary>
    /// 获得充值活动信息处理
    /// </summary>
    /// <param name="json"></param>
    public void ParseRefreshMsg(JSONObject json)
    {
        Hashtable table = json.GetRecd<Hashtable>("timelimit_activity_data");
        Hashtable table2 = CommonUtils.GetVal<Hashtable>(table, "timelimit_data_json");

        // 充值获得骨头数
        int rechargeBones = CommonUtils.GetVal<int>(table2, "recharge_bones");
        // 已领取的奖励id
        string rewardId = CommonUtils.GetVal<string>(table2, "reward_id");
        
        // Claimed ids arrive as one underscore-joined string, so "1_3" becomes ["1", "3"]; an
        // empty string yields one empty entry that matches no tier id.
        string[] idArray = rewardId.Split('_');
        awardIdList.Clear();
        awardIdList = new List<string>(idArray);

        // Each tier makes one UpdateItemState call, and id 0 maps to no row, so those calls only
        // refresh the bones text. Example: with 500 bones recharged, an unclaimed tier with id 2
        // and val 300 passes 2 and enables the second row, while a tier with val 800 passes 0.
        var enumerator = dataDic.GetEnumerator();
        while (enumerator.MoveNext())
        {
            TimelimitActivityData data = enumerator.Current.Value;
            if (awardIdList.Contains(data.id.ToString()))
            {
                TimelimitActivityUI.i.UpdateItemState(0, rechargeBones);
            }
            else
            {
                if (rechargeBones < data.val)
                {
                    TimelimitActivityUI.i.UpdateItemState(0, rechargeBones);
                }
                else
                {
                    TimelimitActivityUI.i.UpdateItemState(data.id, rechargeBones);
                }
            }
        }
    }

    /// <summary>
    /// 领取奖励处理
    /// </summary>
    /// <param name="json"></param>
    public void ParseRewardMsg(JSONObject json)
    {
        // 骨头
        TimelimitActivityData award = GetActivityData(json.GetSend<int>("reward_id"));
        // The claimed tier is found from the reward_id of the sent request, and its configured
        // bones are credited locally.
        if (award != null)
        {
            DataFactory.MyUserData.AddRMBMoney(award.boneNum);
        }

        // 道具
        if (json.RecdHasKey("bd"))
        {
            Hashtable items = json.GetRecd<Hashtable>("bd");
            // Each entry of "bd" carries an item id under "i" and a count under "idx"; entries
            // with an empty id are skipped.
            foreach (Hashtable item in items.Values)
            {
                string propId = CommonUtils.GetVal<string>(item, "i");
                string num = CommonUtils.GetVal<string>(item, "idx");
                if (!CommonUtils.IsEmpty(propId))
                {
                    BagMgr.i.AddItem(propId, num);
                    TipDlg.i.AlertMsg("10253", ItemMgr.i[propId].name);
                }
            }
        }

        // 狗狗
        if (json.RecdHasKey("dd"))
        {
            // The dog record is turned into GameData, bound to the player, and registered both on
            // the user and in DataFactory under its key.
            Hashtable dog = (Hashtable)json.GetRecd<Hashtable>("dd");
            GameData gameData = ShopMgr.GetGameData(dog);
            gameData.Init(DataFactory.MyUserData.ID);
            DataFactory.MyUserData.AddGameData(gameData);
            DataFactory.SetData<GameData>(gameData.key, gameData);
            
            // The dog is built in the scene only in the room, using the copy just stored on the
            // user.
            if (Global.i.loc == Locale.Room)
            {
                GameData loadGD = DataFactory.MyUserData.GetGameData(gameData.dogId);
                if(loadGD != null)
                {
                    DogMgr.i.BldDog(loadGD);
                }
            }

            int rewardId = json.GetSend<int>("reward_id");
            // The notice for the dog names the tier's configured item, found again through the
            // sent reward_id.
            if (dataDic.ContainsKey(rewardId))
            {
                TimelimitActivityData data = dataDic[rewardId];
                string itemId = data.itemId;
                StdItem stdItem = ItemMgr.i[itemId];
                if (stdItem != null)
                {
                    TipDlg.i.AlertMsg("10253", stdItem.name);
                }
            }
        }
    }
    #endregion
}

/*
 * Runs a timed activity with daily sign-in, candy exchange and points exchange, keeping the config
 * tables in static dictionaries and the player's progress on one lazily created shared instance.
 * Init works out from server time whether the activity window is open and where sign-in day
 * counting starts, so it must run before UpdateRegisterPanel. The xml setter fills the reward
 * tables from config. The Send methods post "childrenregister" requests, with command codes 1 to
 * 5. The Parse methods copy the server's counters back into the instance fields and then redraw
 * whichever UI panel is open.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;

public class ChildrenActivityMgr
{
    /// <summary>
    /// Only Init sets this, and while it is false CanGetSweetByJoy always returns false.
    /// </summary>
    public static bool isVisible = false;           //是否在时间段内，决定是否显示活动入口标识
    /// <summary>
    /// Created on first access with no locking, so every caller shares the one instance and its
    /// counters.
    /// </summary>
    public static ChildrenActivityMgr i
    {
        get
        {
            if (_i == null)
                _i = new ChildrenActivityMgr();
            return _i;
        }
    } static ChildrenActivityMgr _i;

    /// <summary>
    /// Keyed by each entry's parsed id, so a second entry with the same id makes Dictionary.Add
    /// throw and stops the load.
    /// </summary>
    public static Dictionary<int, RegisterItem> registerDic = new Dictionary<int, RegisterItem>();      // 签到奖励列表
    public static Dictionary<int, DuiHuanItem> duihuanDic = new Dictionary<int, DuiHuanItem>();         //糖果兑换的物品列表
    public static Dictionary<int, JiFenItem> jifenDic = new Dictionary<int, JiFenItem>();               
    /// <summary>
    /// These stay at DateTime.MinValue until Init parses the configured dates.
    /// </summary>
    public static DateTime startTime = DateTime.MinValue;      //活动开始时间
    public static DateTime endTime = DateTime.MinValue;      //活动结束时间
    public static DateTime registerStartTime = DateTime.MinValue;     //连续签到开始时间
    public static DateTime registerEndTime = DateTime.MinValue;         //连续签到结束时间

    public DateTime last_da_time = DateTime.MinValue;           //上次签到的时间
    public int candyNum = 0;                    //拥有的糖果总数
    private int todayNum = 0;                   //今日最多能获得的糖果数量
    private DateTime lastFreshTime = DateTime.MinValue;         //上次刷新的时间
    public int rechargePoints = 0;              //当前拥有积分
    public int registerDays = 0;                //连续签到天数
    private int buQianDays = 0;                 //已经补签的次数
    /// <summary>
    /// CheckBuQian overwrites this from buQianDays before every check, so the starting value is
    /// never compared.
    /// </summary>
    private int neededBones = 25;               //补签需消耗的骨头数量
    /// <summary>
    /// ParseShakeMsg overwrites this with the server's today_num.
    /// </summary>
    public int christCandyNum = 60;           //圣诞糖果数量
    public ChildrenActivityMgr()
    {
              
    }

    /// <summary>
    /// Both ends of the window are inclusive: with a start of day 1 00:00 and an end of day 7
    /// 00:00, a server time of exactly day 7 00:00 still sets isVisible to true.
    /// </summary>
    public void Init()
    {
        startTime = CommonUtils.DateParse(BaseData.actStartTime);
        endTime = CommonUtils.DateParse(BaseData.actEndTime);

        if (BaseData.nowServerDateTime >= startTime && BaseData.nowServerDateTime <= endTime )//活动开启
        {
            isVisible = true;
        }
        else
        {
            isVisible = false;
        }

        // Sign-in days are counted from the same configured start as the activity itself.
        registerStartTime = CommonUtils.DateParse(BaseData.actStartTime);
    }

    /// <summary>
    /// Expects three levels under the root: group nodes, then category nodes whose id attribute
    /// picks the table (1 sign-in, 2 candy exchange, 3 points exchange), then item nodes. A null
    /// value leaves the tables as they were. Any other value clears all three tables first, so a
    /// reload replaces entries rather than merging with them. A non-numeric id, candy, points or
    /// bone attribute makes int.Parse throw partway through, leaving the tables partly filled.
    /// </summary>
    public static string xml
    {
        set
        {
            if (value == null)
                return;
            registerDic.Clear();
            duihuanDic.Clear();
            jifenDic.Clear();
            Debug.Log("ChildrenActivityUI  开始加载六一活动xml。");
            XmlNode menu = XMLFactory.ParseXML(value);
            foreach (XmlNode node in menu.ChildNodes)
            {
                foreach (XmlAttribute attr in node.Attributes)
                {
                    switch (attr.Name)
                    {
                        case "startTime"://活动开始时间
                            break;
                        case "endTime"://活动终止时间    
                            break;
                        case "visible":

                            break;

                    }
                }
                foreach (XmlNode node2 in node.ChildNodes)
                {
                    // kind is reset for each category node, so a category with no id attribute, or
                    // with an unknown id, has all its items skipped.
                    int kind = 0;
                    foreach (XmlAttribute attr3 in node2.Attributes)
                    {
                        switch (attr3.Name)
                        {
                            case "id":
                                kind = int.Parse(attr3.Value);
                                break;
                            case "startTime"://活动开始时间
                                break;
                            case "endTime"://活动终止时间

                                break;
                        }
                    }

                    foreach (XmlNode node3 in node2.ChildNodes)
                    {
                        // An item node with no id attribute is stored under key 0.
                        if (kind == 1)//签到奖励数据
                        {
                            RegisterItem reItem = new RegisterItem();
                            foreach (XmlAttribute attr3 in node3.Attributes)
                            {
                                switch (attr3.Name)
                                {
                                    case "id":
                                        reItem.id = int.Parse(attr3.Value);
                                        break;

                                    case "candy":
                                        reItem.candyNum = int.Parse(attr3.Value);
                                        break;

                                    case "reward":
                                        reItem.reward = attr3.Value;
                                        break;
                                }
                            }

                            registerDic.Add(reItem.id, reItem);
                        }

                        if (kind == 2)//糖果兑换物品
                        {
                            DuiHuanItem dItem = new DuiHuanItem();
                            foreach (XmlAttribute attr3 in node3.Attributes)
                            {
                                switch (attr3.Name)
                                {
                                    case "id":
                                        dItem.id = int.Parse(attr3.Value);
                                        break;

                                    case "candy":
                                        dItem.candyNum = int.Parse(attr3.Value);
                                        break;

                                    case "reward":
                                        // The single reward attribute fills only maleReward, so
                                        // femaleReward stays null for every loaded item.
                                        dItem.maleReward = attr3.Value;
                                        break;
                                }
                            }

                            duihuanDic.Add(dItem.id, dItem);
                        }


                        if (kind == 3)//积分兑换物品
                        {
                            JiFenItem jifenitem = new JiFenItem();
                            foreach (XmlAttribute attr3 in node3.Attributes)
                            {
                                switch (attr3.Name)
                                {
                                    case "id":
                                        jifenitem.id = int.Parse(attr3.Value);
                                        break;
                                    case "points":
                                        jifenitem.neededPoints = int.Parse(attr3.Value);
                                        break;

                                    case "reward":
                                        jifenitem.reward = attr3.Value;
                                        break;

                                    case "candy":
                                        jifenitem.candy = int.Parse(attr3.Value);
                                        break;

                                    case "bone":
                                        jifenitem.bone = int.Parse(attr3.Value);
                                        break;
                                }
                            }

                            jifenDic.Add(jifenitem.id, jifenitem);
                        }
                    }
                }
            }
        }

    }

    /// <summary>
    /// Chooses between the "sign-in ended" view and the normal sign-in view, working out the
    /// current activity day and the two button states before handing everything to the UI.
    /// </summary>
    public void UpdateRegisterPanel()
    {

        TimeSpan ts = BaseData.nowServerDateTime - registerStartTime;
        // TimeSpan.Days counts whole days only, so 15 days 23 hours after the start still shows
        // the panel, and day 16 onward shows the ended view.
        if (ts.Days >= 16)
        {
            //签到已结束
            ChildrenActivityUI.i.ShowRegisterEnd();
            return;
        }
        //签到信息
        int cur_day = Mathf.FloorToInt((float)(BaseData.nowServerDateTime - registerStartTime).TotalDays) + 1;
        bool hasdao = false;
        // This compares calendar dates only and ignores the time of day, so it is true once the
        // server date is any later date than the last sign-in. It is also true while last_da_time
        // is still MinValue.
        if (BaseData.nowServerDateTime.Year > last_da_time.Year || (BaseData.nowServerDateTime.Year==last_da_time.Year && BaseData.nowServerDateTime.Month>last_da_time.Month) || (BaseData.nowServerDateTime.Year == last_da_time.Year && BaseData.nowServerDateTime.Month == last_da_time.Month && BaseData.nowServerDateTime.Day > last_da_time.Day))
        {
            hasdao = true;
        }

        // If the server's registered-day count already reaches the current activity day, signing
        // in is turned off whatever the date check gave.
        if (cur_day <= registerDays)
        {
            hasdao = false;
        }
        // Make-up sign-in is offered whenever the count is behind the current day; for example,
        // day 5 with 3 registered days gives true.
        bool canbuqian = cur_day > registerDays ? true : false;

        int neededBone = GetBuQianBone();

        ChildrenActivityUI.i.UpdateRegisterPanel(registerDays, cur_day, neededBone, hasdao, canbuqian);
    }

    //刷新糖果兑换界面数据
    public void UpdateDuiHuanPanel()
    {
        ChildrenActivityUI.i.UpdateDuiHuanPanel(candyNum);
    }

    //刷新积分兑换界面数据
    public void UpdateJiFenPanel()
    {
        ChildrenActivityUI.i.UpdateJiFenPanel(rechargePoints);
    }

    //检查补签需要的骨头数量
    public void CheckBuQian()
    {
        int boneCount = DataFactory.MyUserData.allRMB;
        Debug.Log("ChildrenActivityMgr 当前的骨头数 ： " + boneCount);

        // The cost steps with the number of make-ups already done: 0 → 25, 1 → 35, 2 → 50, 3 → 75,
        // 4 or more → 100, the same ladder as GetBuQianBone.
        neededBones = 25;
        if (buQianDays == 1)
        {
            neededBones = 35;
        }
        else if (buQianDays == 2)
        {
            neededBones = 50;
        }
        else if (buQianDays == 3)
        {
            neededBones = 75;
        }
        else if (buQianDays >= 4)
        {
            neededBones = 100;
        }

        // The request is sent only when the allRMB balance covers the cost; otherwise the UI shows
        // the recharge tip and nothing is sent.
        if (boneCount < neededBones)
        {
            //弹出充值提示
            ChildrenActivityUI.i.ShowRechargeTips();
        }
        else
        {
            SendBuQianMsg();
        }
    }

    //获取补签需要的骨头数量
    public int GetBuQianBone()
    {
        int boneNum = 25;
        if (buQianDays == 1)
        {
            boneNum = 35;
        }
        else if (buQianDays == 2)
        {
            boneNum = 50;
        }
        else if (buQianDays == 3)
        {
            boneNum = 75;
        }
        else if (buQianDays >= 4)
        {
            boneNum = 100;
        }
        return boneNum;
    }

    //发送请求刷新界面的消息
    public void SendRefrashMsg()
    {
        Debug.Log("ChildrenActivityMgr [SendRefrashMsg] 发送刷新界面消息");
        // Code "1" asks the server for the player's current activity state, and its response is
        // handled by ParseRegisterRefrashData.
        GameUtils.SendMsg("childrenregister","1" , new object[] { "user_id", DataFactory.MyUserId});
    }

    //发送请求签到的消息
    public void SendRegisterMsg()
    {
        Debug.Log("ChildrenActivityMgr [SendRefrashMsg] 发送签到消息");
        GameUtils.SendMsg("childrenregister", "2", new object[] { "user_id", DataFactory.MyUserId});
    }

    //发送请求补签的消息
    public void SendBuQianMsg()
    {
        Debug.Log("ChildrenActivityMgr [SendRefrashMsg] 发送补签消息");
        GameUtils.SendMsg("childrenregister","3" , new object[] { "user_id", DataFactory.MyUserId});
    }

    //发送请求兑换（糖果兑换）的消息
    public void SendDuiHuanMsg(int idx, string duiHuanItemId)
    {
        Debug.Log("ChildrenActivityMgr [SendRefrashMsg] 发送兑换消息 id ： " + idx);
        Debug.Log("ChildrenActivityMgr [SendRefrashMsg] 兑换物品ID id ： " + duiHuanItemId);
        // Arguments alternate key and value, so this sends user_id, reward_id and reward_item_id
        // with their values.
        GameUtils.SendMsg("childrenregister","4" , new object[] { "user_id", DataFactory.MyUserId,
            "reward_id", idx, "reward_item_id", duiHuanItemId});
    }

    //发送请求兑换（积分兑换）的消息
    public void SendJiFenMsg(int idx)
    {
        Debug.Log("ChildrenActivityMgr [SendRefrashMsg] 发送积分兑换消息 id ： " + idx);
        GameUtils.SendMsg("childrenregister","5" , new object[] { "user_id", DataFactory.MyUserId,
            "jifen_reward_id", idx});
    }

    //解析发出的刷新数据
    public void ParseRegisterRefrashData(JSONObject json)
    {
        // Reads the received payload; a response without this table changes no state and redraws
        // nothing.
        Hashtable jsonData = json.GetRecd<Hashtable>("children_register_data");//json.send.children_register_data
        if (jsonData == null)
        {
            Debug.Log("[ChildrenActivityMgr] 收到刷新消息为空");
            return;
        }

        Debug.Log("[ChildrenActivityMgr] 成功收到刷新消息");
        registerDays = CommonUtils.GetVal<int>(jsonData, "registered_days");
        Debug.Log("[ChildrenActivityMgr] 接收到累计签到的天数 ： " + registerDays);
        buQianDays = CommonUtils.GetVal<int>(jsonData, "added_register_num");
        Debug.Log("[ChildrenActivityMgr] 接收到已经补签的次数 ： " + buQianDays);

        string last_date = CommonUtils.GetVal<string>(jsonData, "last_reg_time");      //最后签到时间
        // The last sign-in time feeds the date comparison in UpdateRegisterPanel.
        last_da_time = CommonUtils.DateParse(last_date);
        Debug.Log("[ChildrenActivityMgr] 收到上次签到时间： "+last_da_time.ToString());
        Debug.Log("[ChildrenActivityMgr] 收到当前时间： " + BaseData.nowServerDateTime.ToString());

        candyNum = CommonUtils.GetVal<int>(jsonData, "candy_num");                     //糖果数量
        Debug.Log("[ChildrenActivityMgr] 糖果总数 ： " + candyNum);
        todayNum = CommonUtils.GetVal<int>(jsonData, "today_num");                     //今日可得的糖果数量
        Debug.Log("[ChildrenActivityMgr] 今天能获得的糖果剩余数量 ： " + todayNum);
        string fresh_date = CommonUtils.GetVal<string>(jsonData, "last_fresh_time");   //上次刷新日期
        // lastFreshTime together with todayNum decides the result of CanGetSweetByJoy.
        lastFreshTime = CommonUtils.DateParse(fresh_date);
        Debug.Log("[ChildrenActivityMgr] 上次刷新的日期 ： " + lastFreshTime.ToString());

        rechargePoints = CommonUtils.GetVal<int>(jsonData, "jifen");                     //当前积分
        Debug.Log("[ChildrenActivityMgr] 当前积分 ： " + rechargePoints);
        
        // The user id inside data_json is only logged.
        Hashtable dataJson = CommonUtils.GetVal<Hashtable>(jsonData, "data_json");       //data_json
        string userId = CommonUtils.GetVal<string>(dataJson, "user_id");               //玩家ID
        Debug.Log("[ChildrenActivityMgr] 用户ID ： " + userId);

        // Only the panel currently shown is redrawn; the other panels pick up the new values when
        // they are next updated.
        if (ChildrenActivityUI.i != null) //子界面
        {
            if (ChildrenActivityUI.i.currenPanel == ChildrenActivityUI.CurrentPanel.QianDao)
            {
                UpdateRegisterPanel();
            }
            else if (ChildrenActivityUI.i.currenPanel == ChildrenActivityUI.CurrentPanel.DuiHuan)
            {
                UpdateDuiHuanPanel();
            }
            else if (ChildrenActivityUI.i.currenPanel == ChildrenActivityUI.CurrentPanel.JiFen)
            {
                UpdateJiFenPanel();
            }
        }

        // The sent cmd tells which request (1 to 5) this response answers and decides what the
        // reward panel is given.
        string tag = json.GetSend<string>("cmd");
        ArrayList bd = json.GetRecd<ArrayList>("bd");
        if (bd != null)
        {
            Dictionary<string, int> dic = new Dictionary<string, int>();
            // Each entry is looked up in the bag as "id_idx". A missing item is added first, and
            // either way its count is set to the server's n rather than added to.
            foreach (Hashtable data in bd)
            {
                string id = CommonUtils.GetVal<string>(data, "i");      //物品id
                string idx = CommonUtils.GetVal<string>(data, "idx");
                Debug.Log("[ParseRegisterRefrashData] 物品id： " + id);
                string sign=id+"_"+idx;
                BagItem item = BagMgr.i[sign];
                if(item==null){
                    item=BagMgr.i.AddItem(id,idx);
                    int num = CommonUtils.GetVal<int>(data, "n");//物品数量
                    item.num=num;
                }else{
                    int num = CommonUtils.GetVal<int>(data, "n");//物品数量
                    item.num=num;
                }
                if(item!=null && BagUi.i!=null){
                    BagUi.i.UpdItem(item);
                }
                // For exchange responses ("4" and "5") no counts are collected, so the panel gets
                // an empty dictionary. For other commands each occurrence of an id adds 1; two
                // entries with the same id give a count of 2.
                if (tag!="4" && tag!="5") {
                    if (!dic.ContainsKey(id))
                    {
                        dic.Add(id, 1);
                    }
                    else
                    {
                        dic[id]++;
                    }
                }
            }

            ChildrenActivityUI.i.ShowJoyPanel(dic,tag);
        }
        else
        {
            // Sign-in and make-up responses with no items still open the reward panel, passing
            // null.
            if (tag == "2" || tag == "3")
            {
                ChildrenActivityUI.i.ShowJoyPanel(null,tag);
            }
        }
    }

    
    //解析签到消息
    public void ParseRegisterRegisterData(JSONObject json)
    {
    }

    /// <summary>
    /// Returns early when the activity data is missing and otherwise hands the same response to
    /// ParseRegisterRefrashData, which re-reads that data, updates the counters and redraws.
    /// </summary>
    public void ParseCheckGetSweet(JSONObject json,bool isInInterUI)
    {
        Hashtable jsonData = json.GetRecd<Hashtable>("children_register_data");//json.send.children_register_data
        if (jsonData == null)
        {
            Debug.Log("[ChildrenActivityMgr] 收到刷新消息为空");
            return;
        }

        if (isInInterUI)
        {
        }
        else
        {
            string diId = json.GetSend<string>("di");
            Transform dog = DogMgr.i.GetDog(diId);
            if (dog != null)
            {
            }
        }

        ParseRegisterRefrashData(json);
    }

    /// <summary>
    /// Drops one sweet per received candy. Each drop shifts x by the random offset from
    /// GetRandomInt(-30, 30) and moves z forward 20 from the previous drop, so three candies land
    /// at z +20, +40 and +60 along a jittered line.
    /// </summary>
    public void ParseShakeMsg(JSONObject json)
    {
        if (json.RecdHasKey("candy_num"))
        {
            Vector3 originPt = json.GetSend<Vector3>("p");
            int number = json.GetRecd<int>("candy_num");
            if (number > 0)
            {
                for (int i = 0; i < number; i++)
                {
                    originPt.x += CommonUtils.GetRandomInt(-30, 30);
                    originPt.z += 20;
                    ItemFactory.DropItem<Sweet>(originPt, "20910002");
                }
            }
        }


        // Updates the counters without redrawing any panel. Here today_num goes into
        // christCandyNum, while ParseRegisterRefrashData puts it into todayNum.
        if (json.RecdHasKey("children_register_data"))
        {
            Hashtable jsonData = json.GetRecd<Hashtable>("children_register_data");//json.send.children_register_data
            registerDays = CommonUtils.GetVal<int>(jsonData, "registered_days");
            christCandyNum = CommonUtils.GetVal<int>(jsonData, "today_num");
            candyNum = CommonUtils.GetVal<int>(jsonData, "candy_num");
            string last_date = CommonUtils.GetVal<string>(jsonData, "last_reg_time");      //最后签到时间
            last_da_time = CommonUtils.DateParse(last_date);
            rechargePoints = CommonUtils.GetVal<int>(jsonData, "jifen");
            buQianDays = CommonUtils.GetVal<int>(jsonData, "added_register_num");
        }

        
    }

    /// <summary>
    /// Drops sweets the same way as ParseShakeMsg and then shows alert "10341" with two values. The
    /// first is the bd.shake value (0 if absent) plus ten per candy, and the second is the candy
    /// count; shake 5 with 3 candies gives "35" and "3".
    /// </summary>
    public void ParseHarvestMsg(JSONObject json)
    {
        int bagName = 0;
        if (json.RecdHasKey("bd"))
        {
            Hashtable jsonData = json.GetRecd<Hashtable>("bd");
            if (jsonData.ContainsKey("shake"))
            {
                bagName = CommonUtils.GetVal<int>(jsonData, "shake");
            }
        }

        if (json.RecdHasKey("candy_num"))
        {
            int number = json.GetRecd<int>("candy_num");
            if (number > 0)
            {
                Vector3 originPt = json.GetSend<Vector3>("p");
                for (int i = 0; i < number; i++)
                {
                    originPt.x += CommonUtils.GetRandomInt(-30, 30);
                    originPt.z += 20;
                    ItemFactory.DropItem<Sweet>(originPt, "20910002");
                }
            }
            // The alert appears whenever candy_num is present, including when the count is 0.
            MsgConfirmUI.i.Alert("10341", new string[] { (bagName + number * 10).ToString(), number.ToString() });
        }
    }


    //判断玩家有没有还有糖果能得到，有的话显示入口标识，没有的话隐藏  true：有 false 没有
    public bool CanGetSweetByJoy()
    {
        // Outside the activity window the entry marker is hidden however many candies remain.
        if (!isVisible)
        {
            return false;
        }

        // This uses the local clock DateTime.Now, not the server time used elsewhere. If the last
        // refresh was on a different day, it returns true even when todayNum is 0; on the same day
        // it needs todayNum above 0.
        if (todayNum > 0 || !CommonUtils.IsSameDay(DateTime.Now, lastFreshTime))
        {
            return true;
        }
        else
        {
            return false;
        }
    }
}

//签到的物品列表
public class RegisterItem
{
    public int id;//id
    public int candyNum;//需求糖果
    public string reward;//奖励的物品列表
}

//兑换的物品列表
public class DuiHuanItem
{
    public int id;//id
    public int candyNum;//需求糖果
    public string maleReward;//奖励的物品列表
    public string femaleReward;//奖励的物品列表
}

//积分兑换的物品列表
public class JiFenItem
{
    public int id;//id
    public int neededPoints;//需求积分
    public string reward;    //奖励的物品列表
    public int candy;       //糖果
    public int bone;        //骨头
}

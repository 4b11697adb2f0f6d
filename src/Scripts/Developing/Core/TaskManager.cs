/*
 * Tracks the player's guide, main, side, battle and daily tasks. Task definitions are parsed from
 * XML into a static dictionary. Tasks in progress sit in a SortedList keyed by id, and finished
 * ones are recorded in a comma-joined string, plus a per-id map for daily tasks. Progress reported
 * through TaskExecute or TaskSetVal updates target values and runs ChkComplete, which records the
 * completion, sends an award message, removes the task and opens a dialog whose confirm callback
 * calls ChkCondition to admit newly eligible tasks. Setup continues only once both TaskDataRec
 * (server data) and CheckTask (game ready) have run, in either order, and meet in TaskInitEnd.
 * Guide steps follow each main task's Arrow sequence: OptFunc(int) advances ArrowIdx when the
 * reported operation matches the expected step.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Xml;

/// <summary>
/// Apart from the instance reference i, which Start sets, all state and members are static, so
/// every caller shares one task state per process until LogoutGC resets it.
/// </summary>
public class TaskManager
{

    #region 公用常量
    /// <summary>
    /// Values matched against TaskProp.type, which comes from the XML "type" attribute;
    /// ChkCondition, ChkComplete, ChkSpecialTaskById and both OptFunc overloads branch on MAIN,
    /// SPECIAL, BATTLE and DAILY.
    /// </summary>
    public const int TASK_TYPE_MAIN = 1;             // 任务类型：主线
    public const int TASK_TYPE_SPECIAL = 2;          // 任务类型：支线
    public const int TASK_TYPE_BRANCH1 = 3;          // 任务类型：分支1
    public const int TASK_TYPE_BRANCH2 = 4;          // 任务类型：分支2
    public const int TASK_TYPE_BATTLE = 5;           // 任务类型：骑兵战斗
    public const int TASK_TYPE_DAILY = 9;            // 任务类型：日常任务

    /// <summary>
    /// Operation codes that make up a task's "arrow" list. OptFunc(int) advances a guide step only
    /// when the reported code equals Arrow[ArrowIdx], and CheckArrow skips steps whose UI state
    /// already holds.
    /// </summary>
    public const int OPT_SKIP = 0;                    // 剧情文本点下一步 不做任何操作
    public const int OPT_OPEN_MENU_MAIN = 11;         // 打开对话菜单
    public const int OPT_OPEN_MENU_USE = 12;          // 打开用品屋菜单
    public const int OPT_OPEN_MENU_TOY = 13;          // 打开玩具屋菜单
    public const int OPT_OPEN_MENU_DRESS = 14;        // 打开外形屋菜单
    public const int OPT_OPEN_MENU_PAINT = 15;        // 打开装饰屋菜单
    public const int OPT_OPEN_MENU_SHOP = 16;         // 打开商店菜单
    public const int OPT_OPEN_PARK = 17;              // 打开公园
    public const int OPT_OPEN_MENU_BAG = 18;          // 打开包包菜单
    public const int OPT_DRAG_FOOD = 21;              // 拖拽食盆
    public const int OPT_DRAG_WATER = 22;             // 拖拽水盆
    public const int OPT_DRAG_BAG_ITEM = 23;          // 拖拽Item
    public const int OPT_DRAG_BAG_TYPE = 24;          // 拖拽道具分组
    public const int OPT_DOUBLECLICK_FLOOR = 25;      // 双击地板
    public const int OPT_CALL_OVER = 26;              // 叫小狗结束
    public const int OPT_EAT_OVER = 27;               // 吃东西结束
    public const int OPT_DRINK_OVER = 28;             // 喝水结束
    public const int OPT_BACK_ITEM = 29;
    public const int OPT_DRESS_OVER = 30;             // 换装结束
    public const int OPT_WASH_OVER = 31;              // 洗澡
    public const int OPT_OPENCOLLECTION = 32;         // 打开百宝箱使用
    public const int OPT_COLLECTION_OVER = 33;        // 关闭百宝箱
    public const int OPT_BUY_OVER = 34;              // 左键单击地板
    public const int OPT_CLOSE_BAG = 35;              // 关闭包包
    public const int OPT_GO_OUT_BEGIN = 36;           // 出门开始
    public const int OPT_GO_OUT_AFTER = 37;           // 出门完成
    public const int OPT_TRAIN_OVER = 38;             // 训练完成
    public const int OPT_STROLL_OVER = 39;            // 散步完成
    public const int OPT_VISIT_OVER = 40;             // 访问完成
    public const int OPT_DRAG_FRISBEE = 41;           // 拖拽飞盘
    public const int OPT_PLAYBALL_OVER = 42;          // 扔球
    public const int OPT_FRISBEE_OVER = 43;           // 扔飞盘
    public const int OPT_CLOSE_SHOP_OVER = 44;        // 关闭商店
    /// <summary>
    /// Alias with the same value as OPT_OPEN_MENU_SHOP, so a step of 16 in an arrow list matches
    /// either name.
    /// </summary>
    public const int _SHOP = OPT_OPEN_MENU_SHOP;      // 宠物商店切到商店页
    public const int _OPT_COIN_DETAIL = 47;           // 宠物商店打开
    public const int _SHOW_ITEM_DETAIL = 48;          // 商店道具详情

    /// <summary>
    /// Target kinds, read from the XML "tar_type" attribute; they are the type argument to
    /// TaskExecute, TaskSetVal and IsCurrentGuide and the key a task's targets are looked up by.
    /// </summary>
    public const int TARGET_TYPE_WELCOME = 1;        // 事件类型：欢迎
    public const int TARGET_TYPE_CALL = 2;           // 事件类型：叫小狗
    public const int TARGET_TYPE_TOUCH = 3;          // 事件类型：摸摸
    public const int TARGET_TYPE_FOOD = 4;           // 事件类型：小狗进食
    public const int TARGET_TYPE_WATER = 5;          // 事件类型：小狗喝水
    public const int TARGET_TYPE_BALL = 6;           // 事件类型：接球
    public const int TARGET_TYPE_WASH = 7;           // 事件类型：洗澡
    public const int TARGET_TYPE_DRESS = 8;          // 事件类型：换装
    public const int TARGET_TYPE_SETTLE_START = 9;   // 事件类型：启动结算
    public const int TARGET_TYPE_BUY = 10;           // 事件类型：购买物品
    public const int TARGET_TYPE_FRISBEE = 11;       // 事件类型：飞盘
    public const int TARGET_TYPE_TRAIN = 12;         // 事件类型：训练
    public const int TARGET_TYPE_STROLL = 13;        // 事件类型：散步
    public const int TARGET_TYPE_VISIT = 14;         // 事件类型：访问
    public const int TARGET_TYPE_COLLECT_OTHER = 15; // 事件类型：收集他人宝箱
    public const int TARGET_TYPE_SICK = 16;          // 事件类型：生病
    public const int TARGET_TYPE_BACK_ITEM = 17;     // 事件类型：背包拖拽到宝箱
    public const int TARGET_TYPE_GUIDE_END = 18;     // 事件类型：结束指引
    public const int TARGET_TYPE_BUY_ITEM = 19;      // 事件类型：购买指定道具
    public const int TARGET_TYPE_TAKE_CARE = 20;     // 事件类型：收集他人金钱
    public const int TARGET_TYPE_PAINT = 21;         // 事件类型：背包拖拽到宝箱
    public const int TARGET_TYPE_ADD_FRD = 22;       // 事件类型：加朋友
    public const int TARGET_TYPE_INTER = 23;         // 事件类型：互动
    public const int TARGET_TYPE_LOOK_FOR = 24;      // 事件类型：寻找
    public const int TARGET_TYPE_CITY_NOTICE = 25;   // 事件类型：城市公告
    public const int TARGET_TYPE_EMAIL = 26;         // 事件类型：邮件
    public const int TARGET_TYPE_SEND_GIFT = 27;     // 事件类型：送礼
    public const int TARGET_TYPE_COLLECT_MONEY = 28; //事件类型：收集金钱
    public const int TARGET_TYPE_SPORT_IN = 29;      // 事件类型：参加奥运会
    public const int TARGET_TYPE_SPORT_WIN = 30;     // 事件类型：赛道收集计数
    public const int TARGET_TYPE_SPORT_BET = 31;     // 事件类型：押注
    public const int TARGET_TYPE_INTER_IMI = 32;     // 事件类型：其他玩家互动
    public const int TARGET_TYPE_BIAOBAI = 33;       // 事件类型：表白
    public const int TARGET_TYPE_QIUHUN = 34;        // 事件类型：求婚
    public const int TARGET_TYPE_POWER = 35;         // 事件类型：测试属性
    public const int TARGET_TYPE_PAINT_ITEM = 36;    // 事件类型：收集挂件
    public const int TARGET_TYPE_GOTO_FLOOR2 = 37;   // 事件类型：前往第二层
    public const int TARGET_TYPE_STORE = 38;         // 事件类型：商城锁店
    public const int TARGET_TYPE_CHOUJIANG = 39;     // 事件类型：百宝箱抽奖
    public const int TARGET_TYPE_VOTE = 40;          // 事件类型：投票
    public const int TARGET_TYPE_BTY_ADD = 41;       // 事件类型：添加爱悦宠
    public const int TARGET_TYPE_HELP_CARE = 43;     // 事件类型：协助照顾
    public const int TARGET_TYPE_JOIN_FAMILY = 44;   // 事件类型：添加小伙伴
    public const int TARGET_TYPE_BISAI_MONEY = 45;   // 事件类型：爱悦宠赛金币
    public const int TARGET_TYPE_ML_PK = 46;         // 事件类型：魔灵宠
    public const int TARGET_TYPE_BTY_VST = 47;       // 事件类型：访问爱悦宠
    public const int TARGET_TYPE_BISAI_TIAOZHANSAI = 48; // 事件类型：爱悦赛（跳跳赛）
    public const int TARGET_TYPE_BISAI_JINJISAI = 49;    // 事件类型：爱悦赛（竞技赛）
    public const int TARGET_TYPE_INTER_FRIEND = 50;   // 事件类型：好友互动
    public const int TARGET_TYPE_ENTER_TOWER = 51;    // 事件类型：进入爬塔
    public const int TARGET_TYPE_TALK = 52;           // 事件类型：剧情对话
    public const int TARGET_TYPE_FIGHT_BACKPACK = 53; // 事件类型：背包
    public const int TARGET_TYPE_PUT_ON_SKILL = 54;   // 事件类型：装备技能
    public const int TARGET_TYPE_PUT_ON_WEAPON = 55;  // 事件类型：装备武器
    public const int TARGET_TYPE_FIGHT = 56;          // 事件类型：战斗
    public const int TARGET_TYPE_CONQUER = 57;        // 事件类型：领地
    public const int TARGET_TYPE_UPGRADE = 58;        // 事件类型：升级
    public const int TARGET_TYPE_BEAT_BOSS = 59;      // 事件类型：挑战Boss
    public const int TARGET_TYPE_ANIMATION_GUID = 60; // 事件类型：动画指引
    public const int TARGET_TYPE_STUDY_SKILL = 61;    // 事件类型：学习技能
    public const int TARGET_TYPE_INCREASE_MOSS = 62;  // 事件类型：演武增加苔钱

    public static UnityEngine.GUITexture[] arrow;     // 箭头

    /// <summary>
    /// Direction values. In the per-step "direct" array read from the XML, -1 means no arrow, and
    /// ShowShader and OptFunc(int) check for it before placing one.
    /// </summary>
    public const int ARROW_DOWN = 0;
    public const int ARROW_LEFT = 1;
    public const int ARROW_UP = 2;
    public const int ARROW_RIGHT = 3;


    #endregion

    #region 任务常量
    // 优先级最高先做这个，否则不能进行下一个任务
    public const string TASK_ID_WELCOM = "10001"; // 欢迎
    /// <summary>
    /// Task ids are strings. taskDict and taskList match them by exact key, but the complete string
    /// is searched with IndexOf, so those checks are substring matches.
    /// </summary>
    public const string TASK_ID_CALL = "10002"; // 叫小狗
    public const string TASK_ID_TOUCH = "10003"; // 摸摸头
    public const string TASK_ID_FOOD = "10004"; // 给小狗喂食
    public const string TASK_ID_WATER = "10005"; // 给小狗喂水
    public const string TASK_ID_BACK_WATER = "10006"; // 给小狗喂水
    public const string TASK_ID_BALL = "10007"; // 扔一个球
    public const string TASK_ID_BALL_N = "10008"; // 扔球n次
    public const string TASK_ID_BUY_YUYE = "10009"; // 购买充气泳池
    public const string TASK_ID_WASH = "10010"; // 洗澡
    public const string TASK_ID_DRESS = "10011"; // 换装
    public const string TASK_ID_SETTLE_START = "10012"; // 结算室
    public const string TASK_ID_BUY = "10013"; // 购买
    public const string TASK_ID_TALK_WITH_NPC = "10303";

    // 优先级次之，或者并排执行
    public const string TASK_ID_TRAIN = "10014"; // 训练
    public const string TASK_ID_STROLL = "10015"; // 散步
    public const string TASK_ID_VISIT = "10016"; // 访问
    public const string TASK_ID_GUIDE_FORCE = "10011"; // 强制每天发给玩家任务

    // 比较特别的任务，如指引
    public const string TASK_ID_GUIDE_END = "10017"; // 完成必须任务
    /// <summary>
    /// Same value as TASK_ID_DRESS, so when ChkComplete finishes that task it also calls EndGuide,
    /// and TaskDataRec ends the guide once this id appears in the completed list.
    /// </summary>
    public const string TASK_ID_LAST = "10011"; // 完成必须任务

    // 支线任务
    public const string TASK_ID_SICK = "20001"; // 支线任务1：生病
    public const string TASK_ID_POWER = "20002"; // 支线任务2：品质
    public const string TASK_ID_DISPLAY_CARTOON = "10301"; //开场动画

    //六期
    public const string TASK_ID_KILL_BOSS_1 = "10310";
    public const string TASK_ID_KILL_BOSS_2 = "10311";
    public const string TASK_ID_KILL_BOSS_3 = "10312";
    public const string TASK_ID_KILL_BOSS_4 = "10313";
    public const string TASK_ID_KILL_BOSS_5 = "10314";
    public const string TASK_ID_KILL_BOSS_6 = "10315";


    #endregion

    /// <summary>
    /// Assigned in Start; the rest of the class does not use it.
    /// </summary>
    public static TaskManager i;

    // 表示游戏是否处于任务中
    public static bool IsOnGuide = false;

    // 表示完成的任务，格式为任务1,任务2
    public static string complete;

    /// <summary>
    /// Raised by TaskDataRec and by ChkCondition when tasks exist. TaskInitEnd requires it, and
    /// Update consumes it to run OptFunc once on the front task.
    /// </summary>
    private static bool updateFlg;

    /// <summary>
    /// Set to true whenever Update runs outside the player's own room, and cleared when Update goes
    /// on to show the front task.
    /// </summary>
    private static bool setArrowDisable;

    /// <summary>
    /// Id of the task most recently passed to OptFunc(TaskData), recorded before the daily-task
    /// early return.
    /// </summary>
    public static string currentTaskId;

    /// <summary>
    /// Builds "id1,id2," from daily tasks whose IsComplete holds. Every id keeps a trailing comma.
    /// The result is null when the daily map is empty and an empty string when it has entries but
    /// none is complete.
    /// </summary>
    public static string dailyComStr
    {
        get
        {
            if (dailyComplete == null || dailyComplete.Count <= 0)
            {
                return null;
            }

            string strCom = string.Empty;
            foreach (string key in dailyComplete.Keys)
            {
                TaskData taskData = dailyComplete[key];
                if (taskData == null || !taskData.IsComplete())
                {
                    continue;
                }
                strCom += key + ",";
            }
            return strCom;
        }
    }

    /// <summary>
    /// Resets session state on logout. taskDict, cacheCom, strComDaily and chkDailyTaskAll are not
    /// touched, so parsed configuration survives for the next login.
    /// </summary>
    public static void LogoutGC()
    {
        taskList.Clear();
        dailyComplete.Clear();
        specialList.Clear();
        updateFlg = false;
        taskFlag = false;
        IsOnGuide = false;
        received = false;
        complete = null;
    }

    // 存储配置信息
    private static Dictionary<string, TaskProp> taskDict = new Dictionary<string, TaskProp>();

    // 正在进行的任务
    private static SortedList<string, TaskData> taskList = new SortedList<string, TaskData>();

    // 日常已完成的任务
    private static Dictionary<string, TaskData> dailyComplete = new Dictionary<string, TaskData>();

    // 支线任务支持多个同时进行的
    private static List<string> specialList = new List<string>();


    // 是否接收过服务器消息
    private static bool received = false;

    // 是否完成日常切初始指引任务
    private static bool chkDailyTaskAll = false;
    /// <summary>
    /// Completed-list string read from CacheMng under "td","c". TaskDataRec loads it only while it
    /// is empty, and once it is non-empty it overrides the server's "c" value.
    /// </summary>
    public static string cacheCom = null;
    /// <summary>
    /// Daily completion string from CacheMng.GetTaskDailyCom. Any daily record from the server
    /// whose id appears in it as a substring is stamped as completed today.
    /// </summary>
    public static string strComDaily = null;

    /// <summary>
    /// Each child node of the parsed document becomes one TaskProp with exactly one Target, built
    /// from the tar_* attributes. Unknown attributes are ignored. Setting the property again adds
    /// or overwrites entries without clearing the earlier ones.
    /// </summary>
    public static string xml
    {
        set
        {
            // The root returned by XMLFactory.ParseXML is treated as an XmlNode, and its direct
            // children are the task entries.
            XmlNode xmlDoc = (XmlNode)XMLFactory.ParseXML(value);
            foreach (XmlNode xn in xmlDoc.ChildNodes)
            {
                TaskProp taskProp = new TaskProp();
                // A Target is created for every node and added even when the node has no tar_type,
                // tar_value or tar_item attributes, in which case it keeps its default field
                // values.
                Target target = new Target();
                foreach (XmlAttribute attr in xn.Attributes)
                {
                    switch (attr.Name)
                    {
                        case "id":
                            taskProp.Id = attr.Value;
                            break;
                        case "name":
                            taskProp.name = attr.Value;
                            break;
                        case "type":
                            taskProp.type = CommonUtils.ParseInt(attr.Value);
                            break;
                        case "content":
                            taskProp.content = attr.Value;
                            break;
                        case "val":
                            taskProp.Val = CommonUtils.ParseInt(attr.Value);
                            break;
                        case "pre":
                            taskProp.pre = attr.Value;
                            break;
                        case "lvl":
                            taskProp.lvl = CommonUtils.ParseInt(attr.Value);
                            break;
                        case "item":
                            taskProp.item = attr.Value;
                            break;
                        case "pre_item":
                            taskProp.PreItem = attr.Value;
                            break;
                        case "rmb":
                            taskProp.RMB = CommonUtils.ParseInt(attr.Value);
                            break;
                        case "money":
                            taskProp.money = CommonUtils.ParseInt(attr.Value);
                            break;
                        case "exp":
                            taskProp.exp = CommonUtils.ParseInt(attr.Value);
                            break;
                        case "img":
                            taskProp.img = attr.Value;
                            break;
                        case "reward_txt":
                            taskProp.rewardTxt = attr.Value;
                            break;
                        case "arrow":
                            // Ordered list of OPT_ codes the guide expects. For example,
                            // "11,12,21" becomes [11,12,21]: open the menu, open the use page,
                            // then drag the food bowl.
                            if (!CommonUtils.IsEmpty(attr.Value))
                            {
                                string[] strArrows = attr.Value.Split(',');
                                int[] intArrow = new int[strArrows.Length];
                                for (int i = 0; i < strArrows.Length; i++)
                                {
                                    intArrow[i] = CommonUtils.ParseInt(strArrows[i]);
                                }
                                taskProp.Arrow = intArrow;
                            }
                            break;
                        case "direct":
                            // Arrow direction per guide step, aligned by index with Arrow, Pos and
                            // Shadepos; -1 suppresses the arrow for that step.
                            if (!CommonUtils.IsEmpty(attr.Value))
                            {
                                string[] strDirect = attr.Value.Split(',');
                                int[] intDirect = new int[strDirect.Length];
                                for (int i = 0; i < strDirect.Length; i++)
                                {
                                    intDirect[i] = CommonUtils.ParseInt(strDirect[i]);
                                }
                                taskProp.direct = intDirect;
                            }
                            break;
                        case "pos":
                            // Comma-separated "x:y" pairs parsed as integers. For example,
                            // "100:200,30:40" gives Pos[0]=(100,200) and Pos[1]=(30,40). Every
                            // entry needs a colon, or strCoodinat[1] is out of range.
                            if (!CommonUtils.IsEmpty(attr.Value))
                            {
                                string[] strPos = attr.Value.Split(',');
                                taskProp.Pos = new Vector2[strPos.Length];
                                for (int i = 0; i < strPos.Length; i++)
                                {
                                    string[] strCoodinat = strPos[i].Split(':');
                                    taskProp.Pos[i].x = CommonUtils.ParseInt(strCoodinat[0]);
                                    taskProp.Pos[i].y = CommonUtils.ParseInt(strCoodinat[1]);
                                }
                            }
                            break;
                        case "shade_pos":
                            // Five colon-separated floats per step. Element 0 is a switch where -1
                            // means no highlight frame; elements 1 to 4 go to TaskGuidUi.SetFrame.
                            // An entry with fewer than five parts throws an index exception.
                            if (!CommonUtils.IsEmpty(attr.Value))
                            {
                                string[] strshadepos = attr.Value.Split(',');
                                taskProp.Shadepos = new float[strshadepos.Length][];
                                for (int i = 0; i < strshadepos.Length; i++)
                                {
                                    string[] strshade = strshadepos[i].Split(':');
                                    taskProp.Shadepos[i] = new float[5];
                                    taskProp.Shadepos[i][0] = CommonUtils.ParseFloat(strshade[0]);
                                    taskProp.Shadepos[i][1] = CommonUtils.ParseFloat(strshade[1]);
                                    taskProp.Shadepos[i][2] = CommonUtils.ParseFloat(strshade[2]);
                                    taskProp.Shadepos[i][3] = CommonUtils.ParseFloat(strshade[3]);
                                    taskProp.Shadepos[i][4] = CommonUtils.ParseFloat(strshade[4]);
                                }
                            }
                            break;
                        case "tar_type":
                            target.type = CommonUtils.ParseInt(attr.Value);
                            break;
                        case "tar_value":
                            target.val = CommonUtils.ParseInt(attr.Value);
                            break;
                        case "tar_item":
                            target.itemId = attr.Value;
                            break;
                        default:
                            break;
                    }
                }
                taskProp.AddTarget(target);

                // The indexer assignment means a later node with the same id replaces the earlier
                // definition.
                taskDict[taskProp.Id] = taskProp;
            }
        }

    }

    // 是否是战斗任务
    public static bool IsBattleTask(TaskData data)
    {
        TaskProp taskProp = GetTask(data.Id);
        if (taskProp == null)
        {
            return false;
        }
        if (taskProp.type == TASK_TYPE_BATTLE)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Sets the shared instance, then reports operation 10005, which OptFunc(int) ignores unless
    /// the guide is on and the front task's current arrow step equals that value.
    /// </summary>
    void Start()
    {
        i = this;
        OptFunc(10005);
    }

    /// <summary>
    /// Per-frame poll with no effect while updateFlg or taskFlag is false. Otherwise it shows the
    /// front task, which is the smallest id in the list's string order, so for five-digit ids the
    /// lowest number.
    /// </summary>
    public static void Update()
    {
        // Runs before the flag checks, so leaving the room always raises setArrowDisable, even
        // when nothing else happens this frame.
        if (!Global.i.IsMyRoom)
        {
            setArrowDisable = true;
        }

        if (!updateFlg)
        {
            return;
        }
        if(!taskFlag)
        {
            return;
        }
        
        setArrowDisable = false;
        // Clearing the flag makes the prompt one-shot until TaskDataRec or ChkCondition raises it
        // again.
        updateFlg = false;


        if (taskList.Count <= 0)
        {
            return;
        }
        TaskData taskData = taskList.Values[0];
        OptFunc(taskData);
    }

    // 查找任务配置
    public static TaskProp GetTask(string id)
    {
        if (!CommonUtils.IsEmpty(id) && taskDict.ContainsKey(id))
        {
            return taskDict[id];
        }
        return null;
    }

    // 是否含有某任务
    public static bool HasTask(string id)
    {
        // True only for tasks currently in taskList, not for completed ones.
        if (!CommonUtils.IsEmpty(id) && taskList.ContainsKey(id))
        {
            return true;
        }
        return false;
    }

    // 任务目标次数累计
    public static bool TaskSetVal(int type, int val)
    {
        if (taskDict.Count <= 0)
        {
            return false;
        }

        int count = taskList.Count;

        bool flag = false;
        // Iterates from the end because ChkComplete removes finished tasks from taskList, which
        // would shift later indices in a forward loop.
        for (int i = count - 1; i >= 0; i--)
        {
            TaskData taskData = taskList.Values[i];
            if (!taskDict.ContainsKey(taskData.Id))
            {
                continue;
            }
            TaskProp taskProp = GetTask(taskData.Id);
            if (taskProp == null || taskProp.GetTarget(type) == null)
            {
                continue;
            }
            taskData.SetTargetVal(type, val);
            if (ChkComplete(taskData))
            {
                flag = true;
            }
        }
        return flag;
    }

    // 检查此任务是否完成
    static bool ChkComplete(TaskData taskData)
    {
        if (taskData.IsComplete())
        {
            if (taskData.Id == TASK_ID_LAST)
            {
                // 任务走完，做任务结束操作
                EndGuide();
            }

            // 之前做的事情,引导用的明暗区域
            if (GuideUI.i != null)
            {
                GuideUI.i.Hide();
            }

            TaskProp taskProp = GetTask(taskData.Id);
            // 添加到任务完成的缓存中
            if (taskProp == null)
            {
                return false;
            }

            // Non-daily ids are appended to complete, so "10001" becomes "10001,10002". Daily
            // tasks are stored in dailyComplete with today's date in yyyy-MM-dd form, and an
            // existing entry only gets its date refreshed.
            if (taskProp.type != TASK_TYPE_DAILY)
            {
                if (CommonUtils.IsEmpty(complete))
                {
                    complete = taskData.Id;
                }
                else
                {
                    complete += ("," + taskData.Id);
                }
            }
            else
            {
                if (dailyComplete.ContainsKey(taskData.Id))
                {
                    dailyComplete[taskData.Id].CompleteDate = CommonUtils.GetFormatDate(DateTime.Now, "yyyy-MM-dd");
                }
                else
                {
                    taskData.CompleteDate = CommonUtils.GetFormatDate(DateTime.Now, "yyyy-MM-dd");
                    dailyComplete.Add(taskData.Id, taskData);
                }
            }

            //发送GetAward消息
            int dogId = DataFactory.MyUserData.mainDog;
            // Award request with "at" "3", the task id under "i" and the main dog id under "di".
            // The MoneyManager calls attach experience fields before the message is sent.
            JSONObject msg = GameUtils.GetJSONObject(
                "at",
                "3",
                "i", taskData.Id, "di", dogId
                );

            
            MoneyManager.AddExpInMsg(msg, dogId);
            MoneyManager.AddUserExpInMsg(msg);

            
            GameUtils.SendMsg(msg);

            //成功后
            //要先手工通过TaskManager中获取到授予奖品信息（包括元宝、金钱、经验、物品），通过弹框提示给用户
            //然后从任务列表中删除该条任务
            taskList.Remove(taskData.Id);

            FixUi.i.RefreshTaskNum();

            if (TaskUI.i != null)
            {
                TaskUI.i.DeleteTask(taskData.Id);
            }

            // The welcome task uses TaskComUI mode 1. Other tasks use a battle alert or TaskComUI
            // mode 2. Every path passes OkComfirm, so ChkCondition and the daily total check run
            // only after the player confirms.
            if (taskData.Id == TASK_ID_WELCOM)
            {
                TaskComUI.OpenUI(OkComfirm, taskData, taskData, 1);
            }
            else
            {
                NoticeUi.Unact();
                if (IsBattleTask(taskData))
                {
                    TaskProp task = GetTask(taskData.Id);
                    if (!CommonUtils.IsEmpty(task.item))
                    {
                        // Builds the award text as the localized prefix followed by each item's
                        // name and a space. For example, item "a,b" gives prefix + name(a) + " " +
                        // name(b) + " ". Each id must exist in ItemMgr.
                        string strAwards = LocalLang.Battle.getAwards;
                        string[] strItems = task.item.Split(',');
                        for (int i = 0; i < strItems.Length; i++)
                        {
                            strItems[i] = ItemMgr.i[strItems[i]].name;
                            strAwards += strItems[i];
                            strAwards += " ";
                        }
                        MsgConfirmUI.i.Alert(false, OkComfirm, taskData, OkComfirm, taskData, "10323", task.name, strAwards);
                    }
                    else
                    {
                        MsgConfirmUI.i.Alert(false, OkComfirm, taskData, OkComfirm, taskData, "10323", task.name, string.Empty);
                    }
                }
                else
                {
                    TaskComUI.OpenUI(OkComfirm, taskData, taskData, 2);
                }
                // Marks that a daily task finished, so the confirm callback runs
                // ChkDailyAllComplete once.
                if (GetTask(taskData.Id).type == TASK_TYPE_DAILY)
                {
                    chkDailyTaskAll = true;
                }
                ItemManager.PlayStarEffect(new Vector2(50, 50));
            }
            // During the guide, the description overlay is hidden and the NoticeUi object is
            // reactivated, so the next prompt can show.
            if (IsOnGuide)
            {
                if (GuideUI.i != null)
                {
                    GuideUI.i.HideDes();
                    Debug.Log("hide frame2 +++++++++++++++++++++++++++");

                    NoticeUi.i.gameObject.SetActiveRecursively(true);
                }

            }
            return true;
        }
        return false;
    }

    // 通知服务器端任何任务相关消息
    public static void SendMsg(string cmd, params System.Object[] paramVals)
    {
        GameUtils.SendMsg("at", cmd, paramVals);
    }

    /// <summary>
    /// Linear scan of tasks in progress; null when the id is not active.
    /// </summary>
    public static TaskData GetCurTask(string id)
    {
        foreach (var task in taskList.Values)
        {
            if (task.Id == id)
            {
                return task;
            }
        }
        return null;
    }

    /// <summary>
    /// Returns the front task. The list must not be empty, or SortedList.Values[0] throws, so check
    /// GetTaskCount first.
    /// </summary>
    public static TaskData GetCurTask()
    {
        return taskList.Values[0];
    }

    // 外部接口，用于任务执行
    public static bool TaskExecute(int type, string val)
    {
        bool res = false;
        if (taskList.Count > 0)
        {
            int count = taskList.Count;
            for (int i = count - 1; i >= 0; i--)
            {
                TaskData taskData = taskList.Values[i];
                if (!taskDict.ContainsKey(taskData.Id))
                {
                    continue;
                }

                TaskProp taskProp = GetTask(taskData.Id);
                if (taskProp == null)
                {
                    return false;
                }

                Target target = taskProp.GetTarget(type);
                // 只关心事件是否完成，忽略last_val
                if (target == null)
                {
                    continue;
                }

                // For example, TaskExecute(TARGET_TYPE_BUY_ITEM, "x") adds 1 only to tasks whose
                // tar_item is "x"; tasks with an empty tar_item never count.
                if (type == TARGET_TYPE_BUY_ITEM)
                {
                    if (CommonUtils.IsEmpty(target.itemId) || val != target.itemId)
                    {
                        continue;
                    }
                    taskData.AddTargetVal(type, 1);
                }
                else if (type == TARGET_TYPE_PAINT_ITEM)
                {
                    taskData.AddTargetVal(type, 1);
                }
                else
                {
                    continue;
                }

                if (ChkComplete(taskData))
                {
                    res = true;
                }
            }
        }
        return res;
    }

    // 外部调用的接口，用于设置任务目标完成情况
    public static bool TaskExecute(int type, int cnt)
    {
        bool res = false;
        if (taskDict == null)
        {
            return res;
        }
        if (taskList.Count > 0)
        {
            int count = taskList.Count;
            for (int i = count - 1; i >= 0; i--)
            {
                TaskData taskData;
                string taskDataId;

                // The try block wraps a single entry, so an exception in one task is logged and
                // the loop moves on to the others.
                try
                {
                    taskData = taskList.Values[i];
                    if (taskData == null)
                    {
                        // Removing at the current index while walking backwards leaves the indices
                        // still to visit unchanged.
                        taskList.RemoveAt(i);
                        continue;
                    }

                    taskDataId = taskData.Id;
                    if (CommonUtils.IsEmpty(taskDataId))
                    {
                        taskList.RemoveAt(i);
                        continue;
                    }
                    if (taskDict == null || !taskDict.ContainsKey(taskDataId))
                    {
                        continue;
                    }

                    TaskProp taskProp = GetTask(taskDataId);
                    if (taskProp == null || taskProp.GetTarget(type) == null)
                    {
                        continue;
                    }
                    taskData.AddTargetVal(type, cnt);
                    if (ChkComplete(taskData))
                    {
                        res = true;
                    }
                }
                catch (Exception e)
                {
                    Debug.LogWarning(e.Message);
                }
            }
            // This mapping runs even if no task matched the type. OptFunc(int) itself ignores
            // codes that are not the current step of the front main task.
            if (IsOnGuide)
            {
                switch (type)
                {
                    case TARGET_TYPE_DRESS:
                        OptFunc(OPT_DRESS_OVER);
                        break;
                    case TARGET_TYPE_STROLL:
                        {
                            OptFunc(OPT_STROLL_OVER);
                            NoticeUi.iNoteForever(LocalLang.TaskConst.TASK_STROLL_MSG);
                        }
                        break;
                    case TARGET_TYPE_SETTLE_START:
                        OptFunc(OPT_COLLECTION_OVER);
                        break;
                    case TARGET_TYPE_CALL:
                        OptFunc(OPT_CALL_OVER);
                        break;
                    case TARGET_TYPE_VISIT:
                        OptFunc(OPT_VISIT_OVER);
                        break;
                    case TARGET_TYPE_TRAIN:
                        OptFunc(OPT_TRAIN_OVER);
                        break;
                    case TARGET_TYPE_BUY:
                        OptFunc(OPT_BUY_OVER);
                        break;
                    case TARGET_TYPE_FOOD:
                        OptFunc(OPT_EAT_OVER);
                        break;
                    case TARGET_TYPE_WATER:
                        OptFunc(OPT_DRINK_OVER);
                        break;
                    case TARGET_TYPE_WASH:
                        OptFunc(OPT_WASH_OVER);
                        break;
                    case TARGET_TYPE_BALL:
                        // The ball step advances only when a task actually completed. With a goal
                        // of 3 throws, the first two calls send nothing and the third sends
                        // OPT_PLAYBALL_OVER.
                        if (res)
                        {
                            OptFunc(OPT_PLAYBALL_OVER);
                        }
                        break;
                    case TARGET_TYPE_BACK_ITEM:
                        OptFunc(OPT_BACK_ITEM);
                        break;
                    case TARGET_TYPE_FRISBEE:
                        OptFunc(OPT_FRISBEE_OVER);
                        break;
                    default:
                        break;
                }
            }
        }
        return res;
    }

    // 延时执行任务
    public static IEnumerator CompleteTask(int delay, int type, int cont)
    {
        yield return new WaitForSeconds(delay);
        TaskExecute(type, cont);

    }

    // 添加支线任务
    private static void AddSpecialTask(string taskId)
    {
        if (!specialList.Contains(taskId))
        {
            specialList.Add(taskId);
        }
    }

    // 检查支线任务，如果有则添加（已经添加的除外）
    public static void ChkSpecialTaskById(string taskId)
    {
        if (!received)
        {
            AddSpecialTask(taskId);
            return;
        }

        if (IsCompleteTask(taskId))
        {

            return;
        }
        TaskProp task = GetTask(taskId);
        if (task == null || task.type != TASK_TYPE_SPECIAL)
        {
            return;
        }
        if (taskList.ContainsKey(taskId))
        {
            return;
        }
        TaskData taskData = new TaskData();
        taskData.Id = taskId;
        // The power task starts with a zero-valued target for every configured target type, and is
        // checked for completion before it is added.
        if (taskId == TASK_ID_POWER)
        {
            // 初始化目标
            foreach (int key in task.TargetDict.Keys)
            {
                Target target = new Target();
                target.type = key;
                target.val = 0;
                taskData.AddTarget(target);
            }
            ChkComplete(taskData);
        }
        AddTaskData(taskData);
    }

    // TaskComUI确认内容
    private static void OkComfirm(object param)
    {
        ChkCondition();
        ChkDailyAllComplete();
    }

    // 检查日常任务是否全部按完成
    private static void ChkDailyAllComplete()
    {
        if (!chkDailyTaskAll)
        {
            return;
        }
        chkDailyTaskAll = false;
        bool dailyAllFlag = true;
        foreach (TaskData taskData in dailyComplete.Values)
        {
            if (!taskData.IsComplete())
            {
                dailyAllFlag = false;
                break;
            }
        }
        if (dailyAllFlag)
        {
            DataFactory.MyUserData.AddGameMoney(Constants.TASK_EXT_MONEY);

            MsgConfirmUI.i.Alert(TASK_ID_GUIDE_END, Constants.TASK_EXT_EXP.ToString(), Constants.TASK_EXT_MONEY.ToString());
        }
    }

    // 根据任务ID取得任务对象
    private static TaskData GetTaskData(string taskId)
    {
        if (taskList.ContainsKey(taskId))
        {
            return taskList[taskId];
        }
        return null;
    }

    // 添加执行的任务
    static bool AddTaskData(TaskData taskData)
    {
        taskList[taskData.Id] = taskData;
        if (taskFlag)
        {
            AddTaskIcon(taskData);
        }
        FixUi.i.RefreshTaskNum();
        return true;
    }

    // 全更新
    static void FreshTaskIcon()
    {
        foreach (TaskData taskData in taskList.Values)
        {
            AddTaskIcon(taskData);
        }
    }


    // 操添加指引图标
    static void AddTaskIcon(TaskData taskData)
    {

    }

    // 显示图标
    public static void ShowShader(TaskData taskData)
    {
        TaskProp task = taskDict[taskData.Id];
        if (task.type != TASK_TYPE_MAIN)
        {
            return;
        }

        // 隐藏之前的阴影区域
        GuideUI.i.Hide();

        if (task.Arrow != null && task.Arrow.Length > 0 && task.direct[taskData.ArrowIdx] != -1)
        {
            // 箭头指向位置
            ArrowPos(task.Pos[taskData.ArrowIdx], task.direct[taskData.ArrowIdx]);
        }
        // The highlight frame and arrow from TaskGuidUi appear only during the guide, and only
        // when the step's shade switch is not -1.
        if (IsOnGuide && task.Shadepos != null && task.Shadepos.Length > 0 && task.Shadepos[taskData.ArrowIdx][0] != -1)
        {

            TaskGuidUi.i.gameObject.SetActiveRecursively(true);
            TaskGuidUi.i.SetFrame(task.Shadepos[taskData.ArrowIdx][1], task.Shadepos[taskData.ArrowIdx][2], task.Shadepos[taskData.ArrowIdx][3], task.Shadepos[taskData.ArrowIdx][4]);
            TaskGuidUi.i.SetArrow(task.direct[taskData.ArrowIdx], task.Pos[taskData.ArrowIdx][0], task.Pos[taskData.ArrowIdx][1]);
        }
    }


    // 完成单个任务提交
    public static bool TaskCommit(JSONObject respData)
    {
        string taskId = respData.GetRecd<string>("i");
        TaskProp task = GetTask(taskId);
        if (task == null)
        {
            return false;
        }

        // 经验值、宠物等级、涂鸦数、已领取第一个百宝箱，还要给下listener
        GameData gameData = DataFactory.MyGameData;
        UserData userData = DataFactory.MyUserData;
        // Money and RMB come from the local configuration, while both experience values are taken
        // from the server reply as given.
        userData.AddGameMoney(task.money);
        userData.AddRMBMoney(task.RMB);

        gameData.DogExp = CommonUtils.ParseInt(respData.GetRecd<string>("e"));
        // 也要提升狗的等级
        int level = GameUtils.GetLevel(gameData.allExp);
        if (gameData.Level != level)
        {
            ExpAction.LevelUp(level, gameData.dogId);
        }
        gameData.Level = level;

        userData.exp = CommonUtils.ParseInt(respData.GetRecd<string>("exp"));
        level = GameUtils.GetLevel(userData.allExp);
        if (userData.level != level)
        {
            ExpAction.LevelUp(level, 0);
        }
        userData.level = level;

        if (respData.RecdHasKey("bd"))
        {
            System.Collections.ArrayList itemArr = respData.GetRecd<System.Collections.ArrayList>("bd");
            CommitAddBagData(itemArr);
        }

        return true;
    }

    // 同步添加背包物品
    public static void CommitAddBagData(System.Collections.ArrayList bagDataArr)
    {
        if (bagDataArr == null || bagDataArr.Count <= 0)
        {
            return;
        }

        foreach (System.Collections.Hashtable bagItem in bagDataArr)
        {
            string itemId = bagItem["i"] as string;
            // During the guide, an item the bag already holds is skipped, so items placed earlier
            // by AddPreItem are not added twice.
            if (IsOnGuide && BagMgr.i.HasDataById(itemId))
            {
                continue;
            }
            string idx = bagItem["idx"] as string;
            BagMgr.i.AddItem(itemId, idx);
        }
    }

    // 此方法存在风险，要求icon只能对应此处所说的任务
    private static void RemoveAllIcon()
    {
        if (taskList == null || taskList.Count <= 0)
        {
            return;
        }
        IconManager.RemoveIconData(IconData.TASK);
        taskList.Clear();
        dailyComplete.Clear();
    }

    // 玩家完成多个任务记录
    public static bool TaskDataRec(JSONObject respData)
    {
        try
        {
            if (!respData.RecdHasKey("td"))
            {
                return true;
            }

            object oTdata = respData.GetRecd<object>("td");
            if (oTdata == null || oTdata is System.Collections.ArrayList)
            {
                return true;
            }
            Hashtable td = (Hashtable)oTdata;

            if (td == null)
            {
                return true;
            }

            if (td.ContainsKey("c"))
            {
                // The server's completed list is replaced by the cached one whenever the cache is
                // non-empty; the cache is read only while cacheCom is still empty.
                complete = (string)td["c"];
                if (CommonUtils.IsEmpty(cacheCom))
                {
                    cacheCom = CacheMng.i.GetVal<string>("td", "c");
                }
                if (!CommonUtils.IsEmpty(cacheCom))
                {
                    complete = cacheCom;
                }

                // The guide ends if the list contains TASK_ID_LAST as a substring. Otherwise, or
                // when "c" is absent, the player is put in guide mode.
                if (complete.IndexOf(TASK_ID_LAST) != -1)
                {
                    EndGuide();
                }
                else
                {
                   
                    IsOnGuide = true;
                }
            }
            else
            {
                IsOnGuide = true;
            }
            if (CommonUtils.IsEmpty(strComDaily))
            {
                strComDaily = CacheMng.i.GetTaskDailyCom();
            }
            // Tasks in progress are discarded here and rebuilt from configuration by ChkCondition,
            // which TaskInitEnd calls below.
            RemoveAllIcon();
            if (td.ContainsKey("dc"))
            {
                string strDaily = (string)td["dc"];
                // The loop starts at 1, so the first comma field is skipped. Each later field is
                // "id:date:targetType:targetValue". For example, ",30001:D:4:2" gives task 30001
                // with completion date D and target 4 at value 2.
                string[] dailyArr = strDaily.Split(',');
                for (int i = 1; i < dailyArr.Length; i++)
                {
                    string strTask = dailyArr[i];
                    if (CommonUtils.IsEmpty(strTask))
                    {
                        continue;
                    }

                    string[] dailyTask = strTask.Split(':');
                    TaskData taskData = new TaskData();
                    taskData.Id = dailyTask[0];
                    taskData.CompleteDate = dailyTask[1];
                    taskData.AddTargetVal(CommonUtils.ParseInt(dailyTask[2]), CommonUtils.ParseInt(dailyTask[3]));

                    // A daily id found, by substring, in the cached daily string is treated as
                    // completed today, whatever date the server sent.
                    if (!CommonUtils.IsEmpty(strComDaily) && strComDaily.Contains(taskData.Id))
                    {
                        taskData.CompleteDate = CommonUtils.GetFormatDate(DateTime.Now, "yyyy-MM-dd");
                    }
                    dailyComplete[taskData.Id] = taskData;
                }
            }
            // updateFlg is raised before TaskInitEnd, which requires it. received is set only
            // afterwards, so side tasks checked during that call are still just queued.
            updateFlg = true;
            TaskInitEnd();

            received = true;

            return true;
        }
        catch (Exception e)
        {

            Debug.LogWarning("[TaskManager] data rec exception ");
            Debug.LogWarning("[TaskManager] data rec exception : " + e.Message);
            return true;
        }
    }

    /// <summary>
    /// True once CheckTask has run; TaskInitEnd, AddTaskData icons and Update all wait for it.
    /// </summary>
    static bool taskFlag = false;
    /// <summary>
    /// Game-ready signal; together with TaskDataRec's updateFlg it lets TaskInitEnd proceed,
    /// whichever of the two arrives last.
    /// </summary>
    public static void CheckTask()
    {
        taskFlag = true;
        TaskInitEnd();
    }

    /// <summary>
    /// Needs both taskFlag and updateFlg. With no tasks in progress and the welcome id not in
    /// complete, it seeds the welcome task at step 0. It then admits eligible tasks, completes any
    /// already satisfied, rechecks queued side tasks and refreshes icons.
    /// </summary>
    static void TaskInitEnd()
    {
        if (!taskFlag)
        {
            return;
        }
        if (!updateFlg)
        {
            return;
        }
        if (taskList.Count <= 0)
        {
            if (CommonUtils.IsEmpty(complete) || complete.IndexOf(TASK_ID_WELCOM) < 0)
            {
                TaskData taskData = new TaskData();
                taskData.Id = TASK_ID_WELCOM;
                taskData.ArrowIdx = 0;
                AddTaskData(taskData);
            }
        }
        ChkCondition();
        if (taskList.Count <= 0)
        {
            return;
        }
        ChkReceiveTaskComplete();


        foreach (string specialId in specialList)
        {
            ChkSpecialTaskById(specialId);
        }

        FreshTaskIcon();

    }

    // 通知可以完成接到的任务了
    static void ChkReceiveTaskComplete()
    {
        if (taskList != null)
        {
            IList<TaskData> tempList = taskList.Values;
            for (int i = tempList.Count - 1; i >= 0; i--)
            {
                TaskData taskData = tempList[i];
                if (taskData == null)
                {
                    continue;
                }
                AddPreItem(taskData);

                ChkComplete(taskData);
            }
        }
    }

    // 不管对方是谁，就看最前面的那条任务，如果和发送参数中的任务id相同，即执行
    public static void OptFunc(TaskData taskData)
    {
        currentTaskId = taskData.Id;
        TaskProp taskProp = taskDict[taskData.Id];
        // 日常任务不要求做提示
        if (taskProp.type == TASK_TYPE_DAILY)
        {
            return;
        }
        switch (taskData.Id)
        {
            case TASK_ID_WELCOM:
                // Formats the stored template with the dog's name and writes it back, so later
                // GetTaskContent calls for this id return the filled text. The welcome target is
                // then executed at once, completing the task.
                taskDict[taskData.Id].content = GetTaskContent(taskData.Id, DataFactory.MyUserData.currDog.Name);
                TaskExecute(TARGET_TYPE_WELCOME, 1);
                ItemManager.PlayStarEffect(new Vector2(50, 50));
                break;
            case TASK_ID_CALL:
                if (taskData == null || DataFactory.MyUserData.currDog == null)
                {
                    return;
                }
                taskDict[taskData.Id].content = GetTaskContent(taskData.Id, DataFactory.MyUserData.currDog.Name);

                NoticeTaskMsg(GetTaskContent(taskData.Id, DataFactory.MyUserData.currDog.Name));

                ShowShader(taskData);
                break;
            case TASK_ID_TOUCH:
                if (taskData == null || DataFactory.MyUserData.currDog == null)
                {
                    return;
                }
                DogMgr.i.iDogScript.RandomHelloRunOrWalk();
                taskDict[taskData.Id].content = GetTaskContent(taskData.Id, DataFactory.MyUserData.currDog.Name);
                NoticeTaskMsg(GetTaskContent(taskData.Id, DataFactory.MyUserData.currDog.Name));

                ShowShader(taskData);
                break;
            case TASK_ID_FOOD:
                //使用shader仅仅提供高亮效果，不做任何禁用点击操作
                NoticeTaskMsg(GetTaskContent(taskData.Id));
                ShowShader(taskData);
                break;
            case TASK_ID_WATER: 
                //使用shader仅仅提供高亮效果，不做任何禁用点击操作
                NoticeTaskMsg(GetTaskContent(taskData.Id));
                ShowShader(taskData);
                break;
            case TASK_ID_BACK_WATER:
                // If the scene lacks the water item, the bag's water item is placed at
                // (Cons.hScrnH, Cons.hScrnV) before the persistent note is shown.
                if (!ItemManager.ContainsItem(Constants.TASK_WATER_KEY))
                {
                    BagItem waterBagItem = BagMgr.i.GetDataByItemId(Constants.TASK_WATER_ITEM_ID);
                    Vector3 rndPos = new Vector3(Cons.hScrnH, Cons.hScrnV);
                    GameUtils.AddItemToScene(waterBagItem, rndPos);
                }
                NoticeUi.iNoteForever(GetTaskContent(taskData.Id));
                break;
         
            case TASK_ID_BALL_N:
                // 向小狗扔n个球
                TaskProp ballTask = GetTask(TASK_ID_BALL_N);
                if (ballTask == null)
                {
                    return;
                }
                taskDict[ballTask.Id].content = GetTaskContent(taskData.Id, ballTask.GetTarget(TARGET_TYPE_BALL).val.ToString());
                // Count shown is achievement target "11" plus the configured ball goal, capped at
                // 6. For example, 4 + 3 = 7, so 6 is displayed.
                int val = DataFactory.GetData<AchieveData>(DataFactory.MyUserId).GetTargetVal("11") +
                    ballTask.TargetDict[TARGET_TYPE_BALL].val;
                if (val > 6)
                {
                    val = 6;
                }

                string msgContent = GetTaskContent(ballTask.Id, val.ToString());
                NoticeTaskMsg(msgContent);
                break;
            case TASK_ID_BUY_YUYE:
                NoticeTaskMsg(GetTaskContent(taskData.Id));
                ShowShader(taskData);
                break;
            case TASK_ID_WASH:
                NoticeTaskMsg(GetTaskContent(taskData.Id));
                ShowShader(taskData);
                DogMgr.i.Seek2Camera();
                break;
            case TASK_ID_DRESS:
                NoticeTaskMsg(GetTaskContent(taskData.Id));
                ShowShader(taskData);
                break;
            case TASK_ID_SETTLE_START:
                // When the configured chair exists, the camera moves to it and its MoneyOpt in
                // state 4 is switched to state 2 before the highlight is shown.
                if (PaintMgr.i.HasTf(Constants.INIT_PAINT_CHAIR))
                {
                    Transform tf = PaintMgr.i.GetTf(Constants.INIT_PAINT_CHAIR);
                    Global.i.actBaseCam.MoveX2(tf.position.x);
                    MoneyOpt opt = MoneyManager.Instance.GetMoneyOpt(Constants.INIT_PAINT_CHAIR);
                    if (opt != null && opt.NowType == 4)
                    {
                        opt.NowType = 2;

                    }
                }
                ShowShader(taskData);
                break;
            case TASK_ID_GUIDE_END: // 完成强制任务后发放一个奖励
                TaskExecute(TARGET_TYPE_GUIDE_END, 1);
                break;

            case TASK_ID_VISIT:
                // The go-out message appears only at step 0; OnRoom resets the step to 0 so it
                // shows again on return.
                if (taskData.ArrowIdx == 0)
                {
                    NoticeTaskMsg(LocalLang.TaskConst.TASK_GO_OUT_MSG);
                }
                ShowShader(taskData);
                break;
            default:
                if (taskData.Id != TASK_ID_GUIDE_END)
                {
                    NoticeTaskMsg(GetTaskContent(taskData.Id));
                }
                ShowShader(taskData);
                break;
        }

        // 隐藏尖号
        if (DogMgr.i.iDogScript != null)
        {
            DogMgr.i.iDogScript.PopReqPao();
        }

    }

    // 显示任务对象，NoticeUi是常驻的
    private static void NoticeTaskMsg(string msg)
    {
        if (IsOnGuide)
        {
            NoticeUi.iNoteForever(msg);
        }
        else
        {
            NoticeUi.iNote(msg);
        }
    }

    // 处理任务指引
    public static void OptFunc(int opt)
    {
        if (!IsOnGuide)
        {
            return;
        }

        // 续玩的时候可能没有任务
        if (taskList.Count <= 0)
        {
            return;
        }
        // 任务目前只支持按顺序完成，不支持并行发展
        TaskData taskData = taskList.Values[0];
        TaskProp task = taskDict[taskData.Id];
        // Type 1 is TASK_TYPE_MAIN.
        if (task.type != 1)
        {
            return;
        }
        if (task.Arrow == null || task.Arrow.Length <= 0)
        {
            return;
        }
        if (taskData.ArrowIdx >= task.Arrow.Length)
        {
            return;
        }
        if (opt == OPT_SKIP)
        {
            return;
        }


        if (taskData.ArrowIdx >= task.Arrow.Length)
        {
            // 提示结束了
            GuideUI.i.Hide();
            return;
        }
        if (task.Arrow[taskData.ArrowIdx] != opt)
        {
            // 用户操作错误或者没有相关提示，则什么也不做
            return;
        }
        taskData.ArrowIdx++;

        // 隐藏之前的遮罩
        GuideUI.i.Hide();

        if (taskData.ArrowIdx >= task.Arrow.Length)
        {
            // 提示全部完成
            return;
        }
        // If the next step is opening the main menu and RMenuUi is already active, that step is
        // skipped too, since the player cannot perform it again.
        if (task.Arrow[taskData.ArrowIdx] == OPT_OPEN_MENU_MAIN)
        {
            // 当打开菜单的时候，马上又弹出一个菜单实际执行
            if (RMenuUi.i != null && RMenuUi.i.isAct)
            {
                taskData.ArrowIdx++;
                if (taskData.ArrowIdx >= task.Arrow.Length)
                {
                    // 提示全部完成
                    return;
                }
            }
        }

        // 指示指引标志
        // 显示箭头
        if (task.direct[taskData.ArrowIdx] != -1)
        {
            ArrowPos(task.Pos[taskData.ArrowIdx], task.direct[taskData.ArrowIdx]);
        }
        //纵向亮显范围，以像素为单位
        float[] ShadePos = task.Shadepos[taskData.ArrowIdx];
        Debug.Log("____________________shadepos");
        //仅在指引的时候才显示
        if (IsOnGuide && ShadePos[0] != -1)
        {

            TaskGuidUi.i.SetFrame(ShadePos[1], ShadePos[2], ShadePos[3], ShadePos[4]);
            TaskGuidUi.i.SetArrow(task.direct[taskData.ArrowIdx], task.Pos[taskData.ArrowIdx][0], task.Pos[taskData.ArrowIdx][1]);
        }
    }

    // 带参数的
    public static void OKFunc(object param)
    {
        TaskExecute(TARGET_TYPE_WELCOME, 1);
    }


    //不要在过程中调用这个发消息，直到游戏主程序完全初始化过之后再发消息，否则消息发出去和回执都等不到
    public static void SendTaskGetMsg()
    {

        SendMsg("1");
    }

    /// <summary>
    /// Scans every configured task and adds each eligible one to taskList. It then fast-forwards
    /// the front task's guide steps and raises updateFlg so Update shows it. Order in taskDict
    /// decides only the order of adding, because taskList sorts by id.
    /// </summary>
    public static void ChkCondition()
    {
        UserData userData = DataFactory.MyUserData;
        foreach (TaskProp task in taskDict.Values)
        {
            if (task.type == TASK_TYPE_BATTLE)
            {
                // 战斗任务，需要获得玩家当前宠物的属性等级
                GameData gameData = DataFactory.GetData<GameData>(DogMgr.mySltName);
                if (gameData != null && task.lvl > gameData.Level)
                {
                    continue;
                }
            }
            else
            {
                if (task.lvl > userData.level)
                {
                    continue;
                }
            }

            // 前置任务是否完成
            if (!CommonUtils.IsEmpty(task.pre) && (CommonUtils.IsEmpty(complete) || complete.IndexOf(task.pre) < 0))
            {
                continue;
            }

            // 已经在进行中
            if (taskList.ContainsKey(task.Id))
            {
                continue;
            }

            // 已经完成
            if ((task.type != TASK_TYPE_DAILY && !CommonUtils.IsEmpty(complete) && complete.IndexOf(task.Id) >= 0) ||
                (task.type == TASK_TYPE_DAILY && ((dailyComplete.ContainsKey(task.Id) && dailyComplete[task.Id].IsComplete()) || (!dailyComplete.ContainsKey(task.Id))))
              )
            {
                continue;
            }

            // The sick side task is added only while some dog is sick.
            if (task.type != TASK_TYPE_BATTLE && !DogMgr.i.IsAnyDogSick && task.Id == TASK_ID_SICK)
            {
                continue;
            }

            TaskData taskData = new TaskData();
            taskData.Id = task.Id;
            AddTaskData(taskData);

            // 如果服务器端返回比较慢，任务就会错误
            if (!taskFlag || !updateFlg)
            {
                AddPreItem(task);
                ChkComplete(taskData);
            }
        }
        if (taskList.Count > 0)
        {
            CheckArrow(taskList.Values[0]);
            updateFlg = true;
        }
    }

    /// <summary>
    /// Looks up the configuration and does nothing for unknown ids.
    /// </summary>
    static void AddPreItem(TaskData taskData)
    {
        TaskProp prop = GetTask(taskData.Id);
        if (prop == null)
        {
            return;
        }
        AddPreItem(prop);
    }

    /// <summary>
    /// During the guide only, gives each comma-separated pre-item the bag lacks, always with index
    /// "1".
    /// </summary>
    static void AddPreItem(TaskProp prop)
    {
        if (IsOnGuide && !CommonUtils.IsEmpty(prop.PreItem))
        {
            string[] preItems = prop.PreItem.Split(',');
            foreach (string preItemId in preItems)
            {
                if (BagMgr.i.HasDataById(preItemId))
                {
                    continue;
                }
                BagMgr.i.AddItem(preItemId, "1");
            }
        }
    }

    // 添加奖励
    public static bool AddTaskPrice(string taskId, bool bInit, System.Collections.ArrayList itemArr)
    {
        TaskProp task = GetTask(taskId);
        if (task == null)
        {
            return false;
        }
        if (!CommonUtils.IsEmpty(task.item))
        {
            string[] items = task.item.Split(',');
            foreach (string id in items)
            {
                if (BagMgr.i.HasDataById(id))
                {
                    continue;
                }
                string idx = BagMgr.i.GetNextMaxIdx(id).ToString();
                BagItem bagItem = BagMgr.i.AddItem(id, idx);
                itemArr.Add(bagItem.key);
            }
        }
        if (!bInit)
        {
            // 初始化的时候不添加内存数据，数据在服务器端一起记录的
            // 只能是显示的时候跳跃而已
            DataFactory.MyUserData.AddGameMoney(task.money);
            DataFactory.MyUserData.AddRMBMoney(task.RMB);
            DataFactory.MyUserData.AddExp(task.exp);
            DataFactory.MyGameData.AddExp(task.exp);
            DataFactory.MyUserData.level = GameUtils.GetLevel(DataFactory.MyUserData.allExp);
            DataFactory.MyGameData.Level = GameUtils.GetLevel(DataFactory.MyGameData.allExp);
        }
        return true;
    }

    // 是否是当前任务
    public static bool IsCurrentTask(string id)
    {
        return taskList.ContainsKey(id);
    }

    /// <summary>
    /// True when the front task defines a target of this type and its data value is still below the
    /// goal. For example, goal 3 with a current value of 2 gives true. A null front entry is
    /// removed and false is returned.
    /// </summary>
    public static bool IsCurrentGuide(int type)
    {
        if (taskList.Count <= 0)
        {
            return false;
        }
        TaskData taskData = taskList.Values[0];
        if (taskData == null)
        {
            taskList.RemoveAt(0);
            return false;
        }
        TaskProp task = GetTask(taskData.Id);
        if (task == null)
        {
            return false;
        }

        // 对比任务配置和实际任务数据
        Target taskTarget = task.GetTarget(type);
        Target dataTarget = taskData.GetTarget(type);
        if (taskTarget != null)
        {
            if (dataTarget == null || dataTarget.val < taskTarget.val)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Substring search of the comma-joined completed list; always false while the list is empty.
    /// </summary>
    public static bool IsCompleteTask(string id)
    {
        return (!CommonUtils.IsEmpty(complete) && complete.IndexOf(id) >= 0);
    }


    /// <summary>
    /// Moves ArrowIdx past steps the current UI already satisfies and stops at the first
    /// unsatisfied step or at the end of Arrow. Daily tasks and tasks without arrows are left
    /// alone.
    /// </summary>
    public static void CheckArrow(TaskData taskData)
    {
        TaskProp task = GetTask(taskData.Id);
        if (task == null || task.type == TASK_TYPE_DAILY || task.Arrow == null || task.Arrow.Length <= 0)
        {
            return;
        }

        if (taskData.ArrowIdx >= task.Arrow.Length)
        {
            return;
        }
        while (taskData.ArrowIdx < task.Arrow.Length)
        {
            bool flag = true;
            int opt = task.Arrow[taskData.ArrowIdx];
            switch (opt)
            {
                case OPT_OPEN_MENU_MAIN:
                    if (RMenuUi.i != null && RMenuUi.i.isAct)
                    {
                        taskData.ArrowIdx++;
                        flag = false;
                    }
                    break;
                case OPT_OPEN_MENU_USE:
                case OPT_OPEN_MENU_TOY:
                case OPT_OPEN_MENU_DRESS:
                case OPT_OPEN_MENU_PAINT:
                    if (CatShopUI.IsOpen)
                    {
                        // The shop page's enum value plus 12 maps to a menu code. For example,
                        // page value 2 gives 14, the dress menu. If a different page is open, it
                        // is closed so the player opens the right one.
                        if ((int)CatShopUI.nowType + OPT_OPEN_MENU_USE == opt)
                        {
                            taskData.ArrowIdx++;
                            flag = false;
                        }
                        else
                        {
                            CatShopUI.Unact();
                        }
                    }
                    break;
                case OPT_OPEN_MENU_SHOP:
                    if (ShopUi.IsAct)
                    {
                        taskData.ArrowIdx++;
                        flag = false;
                    }
                    break;
                // With the bag closed, this step is already done. For the settle task the
                // persistent settle hint is shown as well.
                case OPT_CLOSE_BAG:
                    if (!CatShopUI.IsOpen)
                    {
                        if (IsCurrentTask(TASK_ID_SETTLE_START))
                        {
                            NoticeUi.iNoteForever(LocalLang.TaskConst.TASK_SETTLE_START_MSG);
                        }
                        taskData.ArrowIdx++;
                        flag = false;
                    }
                    break;
                case OPT_STROLL_OVER:
                    if (Global.i.loc == Locale.Park)
                    {
                        taskData.ArrowIdx++;
                        flag = false;
                    }
                    break;
                case OPT_CLOSE_SHOP_OVER:
                    if (!ShopUi.IsAct)
                    {
                        taskData.ArrowIdx++;
                        flag = false;
                    }
                    break;
                default:
                    break;
            }
            if (flag)
            {
                break;
            }
        }
    }

    // 箭头位置和方向
    public static void ArrowPos(Vector2 pos, int direct)
    {
    }

    // 显示箭头方向
    public static void SetArrowVisible(int direct, bool visible)
    {
    }

    /// <summary>
    /// Fills the task's content template with string.Format; the id must exist, and the template
    /// may not reference more arguments than given. For example, "{0}" with the dog's name inserts
    /// that name.
    /// </summary>
    public static string GetTaskContent(string id, params string[] paramValues)
    {
        return string.Format(taskDict[id].content, paramValues);
    }

    /// <summary>
    /// Leaves guide mode and lets GuideUI clean up its state if it exists.
    /// </summary>
    private static void EndGuide()
    {
        IsOnGuide = false;

        // 清理检测
        if (GuideUI.i != null)
        {
            GuideUI.i.Gc();
        }
    }

    // 回到房间时重新提示访问任务
    public static void OnRoom()
    {
        if (IsCurrentTask(TASK_ID_VISIT))
        {
            TaskData taskData = GetCurTask(TASK_ID_VISIT);
            if (taskData != null)
            {
                taskData.ArrowIdx = 0;
                OptFunc(taskData);
            }
        }
    }

    /// <summary>
    /// Returns the live list itself, so changes made by callers alter the shared task state.
    /// </summary>
    public static SortedList<string, TaskData> GetTaskList()
    {
        return taskList;
    }

    public static int GetTaskCount()
    {
        return taskList.Count;
    }

}

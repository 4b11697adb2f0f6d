/*
 * Maps short message action keys to the action types that handle them, in one lookup table filled
 * once. The table is a static dictionary filled by the private constructor. That constructor runs
 * when the static instance field is initialized, and GetInstance hands back that single instance.
 * BeanFactory asks it for a type when it has no cached action for a key, then creates and caches
 * an instance of that type.
 */
using System.Collections.Generic;
using System;

public class ActionMap
{
    /// <summary>
    /// Declared before instance so the dictionary already exists when the instance initializer
    /// calls init; with the two fields swapped, init would add to a null dictionary.
    /// </summary>
    private static Dictionary<string, Type> actionMap = new Dictionary<string, Type>();
    private static ActionMap instance = new ActionMap();
    private ActionMap() { init(); }
    /// <summary>
    /// Dictionary.Add throws on a repeated key, so every key here must be distinct; a duplicate
    /// would make initialization of the whole class fail.
    /// </summary>
    private void init()
    {
        actionMap.Add("l", typeof(LoginAction));        // 登录
        actionMap.Add("ud", typeof(UserDataAction));    // 用户基本信息
        actionMap.Add("m", typeof(MsgAction));          // new Msg通知
        actionMap.Add("at", typeof(TaskAction));        // new Task通知
        actionMap.Add("a", typeof(AchieveAction));      // 成就通知
        actionMap.Add("st", typeof(SettleAction));      // 结算
        actionMap.Add("cs", typeof(ChestsAction));      // 宝箱类型

        actionMap.Add("sh", typeof(ShitAction));        // 铲屎动作
        actionMap.Add("e", typeof(ExpAction));          // 获得经验

        actionMap.Add("p", typeof(PayAction));          // 充值成功

        actionMap.Add("am", typeof(MoneyAction));		// 游戏币

        actionMap.Add("d", typeof(DogAction));          // 狗狗信息变更
        actionMap.Add("g", typeof(GiftAction));         // 扔物品作用结果
        actionMap.Add("i", typeof(InterAction));        // 互动作用结果

        actionMap.Add("em", typeof(EmailAction));       // new Email通知
        actionMap.Add("n", typeof(NoticeUserAction));   // 通知消息

        actionMap.Add("rwd", typeof(RwdAction));        // 领取成长任务奖励

        actionMap.Add("up", typeof(UserPropAction));    // 用户属性

        actionMap.Add("bb", typeof(BabyAction));        // 宝宝生产

        actionMap.Add("cache", typeof(CacheAction));    // 换装
        actionMap.Add("loty", typeof(LotteryMsgReceive));//抽奖
        actionMap.Add("tree", typeof(TreeAction));		// 播种

        actionMap.Add("game", typeof(LittleGameAction));// 洗澡猜拳

        actionMap.Add("acdm", typeof(CareMachineAction));	// 铲屎机动作
        actionMap.Add("familylist", typeof(FamilyListAction));	// 获取家族列表
        actionMap.Add("familypeople", typeof(FamilyPeopleAction));	// 获取家族的人列表
        actionMap.Add("familymsg", typeof(FamilyMsgAction));	// 获取家族消息
        actionMap.Add("familypost", typeof(FamilyPostAction));	// 家族中你的position

        actionMap.Add("battlemsg", typeof(BattleMsgAction));  // 对战信息
        actionMap.Add("battlemsg_recode", typeof(BattleRecdMsgAction));  // 对战结果

        actionMap.Add("register", typeof(RegisterAction));  // 用户购买狗的信息
        actionMap.Add("rechargeaward", typeof(RechargeAction));  // 时间分段的充值信息
        actionMap.Add("market", typeof(MarketAction));  // 集市协议
        actionMap.Add("world_msg", typeof(WorldMsgAction));  // 世界聊天消息协议
        actionMap.Add("qq", typeof(QQAction));  // QQ分享
        actionMap.Add("auction_street", typeof(AuctionStreetAction));  // 拍卖套结栏协议
        actionMap.Add("auction", typeof(AuctionAction));  // 拍卖协议
        actionMap.Add("auction_email", typeof(AuctionEmailAction));  // 拍卖结果Email协议
        actionMap.Add("childrenregister", typeof(ChildrenRegisterAction));  // 拉起狗孩子注册推送
        actionMap.Add("timelimit_activity", typeof(TimelimitActivityAction));  // 限时活动
    }
    public static ActionMap GetInstance()
    {
        return instance;
    }
    /// <summary>
    /// Returns null for an unknown key instead of throwing, e.g. GetType("x") gives null, which
    /// BeanFactory reads as no handler. A null key makes ContainsKey throw.
    /// </summary>
    public Type GetType(string key)
    {
        Type value = null;
        if (actionMap.ContainsKey(key))
        {
            value = actionMap[key];
        }
        return value;
    }
}

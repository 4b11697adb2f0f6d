/*
 * Defines behaviour names as string constants, grouped by shared prefixes: bare names for basic
 * moves, then "i_", "gift_", "t_" and "p_" families, a large "cmd_ia_" family, and "cmd_bed" and
 * "safa_" groups. Within a group, values mostly differ only by suffixes such as _start, _loop,
 * _bark, _end and _to, in either camelCase or snake_case. The class holds no state or methods.
 * Each value is compiled into the code that reads it, and several values match AnimConstants text
 * exactly.
 */
using UnityEngine;

/// <summary>
/// Declared without an access modifier, so it is internal to its assembly. Members are read through
/// the type name, e.g. BehavBaseConst.BEHAV_BASE_SIT, with no instance needed.
/// </summary>
class BehavBaseConst {
    // runtime behaviour
    public const string BEHAV_BASE_RUN = "run";        //地面跑
    /// <summary>
    /// This opening block uses camelCase while later groups use snake_case. String equality is
    /// case-sensitive, so the exact value matters, not the identifier.
    /// </summary>
    public const string BEHAV_BASE_SIT = "sit";    //坐
    public const string BEHAV_BASE_SIT_LOOP = "sitLoop";//在玩游戏中的，类似坐在那里几秒钟
    /// <summary>
    /// Left and right head values differ only by a trailing capital R ("sitHeadStart" vs
    /// "sitHeadStartR"), while the identifiers use an _R suffix.
    /// </summary>
    public const string BEHAV_BASE_SIT_HEAD_START = "sitHeadStart";        //坐左抬头
    public const string BEHAV_BASE_SIT_HEAD_LOOP = "sitHeadLoop";          //坐左抬头
    public const string BEHAV_BASE_SIT_HEAD_END = "sitHeadEnd";            //坐左抬头
    public const string BEHAV_BASE_SIT_HEAD_START_R = "sitHeadStartR";     //坐右抬头
    public const string BEHAV_BASE_SIT_HEAD_LOOP_R = "sitHeadLoopR";       //坐右抬头
    public const string BEHAV_BASE_SIT_HEAD_END_R = "sitHeadEndR";         //坐右抬头
    /// <summary>
    /// "sit_shakehand_l" and the camelCase "shakehandL" below are different strings, so each keeps
    /// its own lowercase-l or capital-L spelling.
    /// </summary>
    public const string BEHAV_BASE_SIT_SHAKEHAND_L = "sit_shakehand_l";    //左手握手
    public const string BEHAV_BASE_SIT_SHAKEHAND_R = "sit_shakehand_r";    //右手握手
    /// <summary>
    /// These two values equal AnimConstants.ANIM_SHAKEHAND_L and ANIM_SHAKEHAND_R character for
    /// character.
    /// </summary>
    public const string BEHAV_BASE_SHAKEHAND_L = "shakehandL";//左手握手
    public const string BEHAV_BASE_SHAKEHAND_R = "shakehandR";//右手握手
    public const string BEHAV_BASE_TOUCH = "touch";        // 站起摸
    public const string BEHAV_BASE_SIT_TOUCH = "sit_touch";// 坐着摸

    public const string BEHAV_BASE_SIT_LICK_START = "sitLickStart";//舔地板
    public const string BEHAV_BASE_SIT_LICK_LOOP = "sitLickLoop";//舔地板
    public const string BEHAV_BASE_SIT_LICK_END = "sitLickEnd";//舔地板

    /// <summary>
    /// Formed from the "sit_touch" value above plus a "_shakehand_l" or "_shakehand_r" suffix.
    /// </summary>
    public const string BEHAV_BASE_SIT_TOUCH_SHAKEHAND_L = "sit_touch_shakehand_l";//坐着摸的时候握手
    public const string BEHAV_BASE_SIT_TOUCH_SHAKEHAND_R = "sit_touch_shakehand_r";//坐着摸的时候握手

    /// <summary>
    /// This family has two opening values, "getdown_touch_start" and "getdown_touch_legair_start",
    /// but only one "getdown_touch_end".
    /// </summary>
    public const string BEHAV_BASE_GETDOWN_TOUCH_START = "getdown_touch_start";  // 小狗第一次趴下
    public const string BEHAV_BASE_GETDOWN_TOUCH_LICK_LOOP = "getdown_touch_lick_loop";//小狗第一次趴下时趴着，好像在舔地板？
    public const string BEHAV_BASE_GETDOWN_TOUCH_LEGAIR_START = "getdown_touch_legair_start"; // 小狗第一次趴下时露出肚皮
    public const string BEHAV_BASE_GETDOWN_TOUCH_END = "getdown_touch_end"; //站起来
    /// <summary>
    /// Only a left variant is declared in this class, with no matching R value.
    /// </summary>
    public const string BEHAV_BASE_ROLL_LOOP_L = "rollLoopL"; // 感觉像滚动背部的动画；
    /// <summary>
    /// "helloLoopBark" below equals AnimConstants.ANIM_HELLO_LOOP_BARK, and the other hello values
    /// have no counterpart there.
    /// </summary>
    public const string BEHAV_BASE_HELLO_START = "helloStart";
    public const string BEHAV_BASE_HELLO_LOOP = "helloLoop";
    public const string BEHAV_BASE_HELLO_LOOP_BARK = "helloLoopBark";
    public const string BEHAV_BASE_HELLO_END = "helloEnd";
    public const string BEHAV_BASE_HELLO_HEAD_START = "helloHeadStart";
    public const string BEHAV_BASE_HELLO_HEAD_LOOP = "helloHeadLoop";
    public const string BEHAV_BASE_HELLO_HEAD_END = "helloHeadEnd";

    public const string BEHAV_BASE_HELLO_LICK_LOOP = "helloLickLoop";
    public const string BEHAV_BASE_EAT_ROTATE = "eatRotate";
    public const string BEHAV_BASE_DRINK_ROTATE = "drinkRotate"; 

    /// <summary>
    /// "to_lick_run" and "to_lick" share the "to_lick" stem, while "lick_run" and "lick_start"
    /// begin with "lick_", so a prefix check on one stem does not catch the other pair.
    /// </summary>
    public const string BEHAV_BASE_TO_LICK_RUN = "to_lick_run";     //跑向某个目标
    public const string BEHAV_BASE_TO_LICK = "to_lick";     //跑向Miss Q， 舔
    public const string BEHAV_BASE_LICK_RUN = "lick_run";     //Miss Q 跑向  dog
    /// <summary>
    /// The identifier has no START, but its value is "lick_start", so readers get the start-phase
    /// name rather than a bare "lick".
    /// </summary>
    public const string BEHAV_BASE_LICK = "lick_start";       // Miss Q 跑来舔
    public const string BEHAV_BASE_LICK_LOOP = "lick_loop";//循环动画


    /// <summary>
    /// The three values share the "sick_lick_" prefix with suffixes run, do and loop, and this
    /// group has no end value.
    /// </summary>
    public const string BEHAV_BASE_SICK_LICK_RUN = "sick_lick_run";     //生病时跑向Q姐跑着舔
    public const string BEHAV_BASE_SICK_LICK_DO = "sick_lick_do";       //生病时跑向Q姐跑着舔的前一部分
    public const string BEHAV_BASE_SICK_LICK_LOOP = "sick_lick_loop";       //生病时跑向Q姐跑着舔的中间舔的一部分；

    /// <summary>
    /// These snake_case sick values differ in style from AnimConstants.ANIM_SICK_LOOP and
    /// ANIM_SICK_SLEEP, which use camelCase.
    /// </summary>
    public const string BEHAV_BASE_SICK_CIRCLE = "sick_circle";//小狗生病了，在那绕圈圈

    public const string BEHAV_BASE_SICK_BARK = "sick_bark";//小狗生病了，在那叫
    /// <summary>
    /// Both values begin "run_back_", which itself starts with "run", so a test for the prefix
    /// "run" would catch them along with BEHAV_BASE_RUN.
    /// </summary>
    public const string BEHAV_BASE_RUN_BACK_RUN = "run_back_run"; //To Miss Q ，跑着跑回来
    public const string BEHAV_BASE_RUN_BACK_BACK = "run_back_back"; //To Miss Q ，抬头看

    /// <summary>
    /// Bare "standup"; the camelCase values below append Start, Loop, LoopBark and End to it.
    /// </summary>
    public const string BEHAV_BASE_STAND_UP = "standup";    //站立
    //站立循环，玩球，俏皮，求安慰2，求安慰4，
    public const string BEHAV_BASE_STAND_UP_START = "standupStart";
    public const string BEHAV_BASE_STAND_UP_LOOP = "standupLoop";
    /// <summary>
    /// Equals AnimConstants.ANIM_STAND_UP_LOOP_BARK.
    /// </summary>
    public const string BEHAV_BASE_STAND_UP_LOOP_BARK = "standupLoopBark";
    public const string BEHAV_BASE_STAND_UP_END = "standupEnd";

    /// <summary>
    /// "i_take_run" extends "i_take", so a prefix check on "i_take" matches both.
    /// </summary>
    public const string BEHAV_BASE_I_TAKE = "i_take";                       // 接球，I 指游戏模式，然后省略了cmd_
    public const string BEHAV_BASE_I_TAKE_RUN = "i_take_run";               // 接球Miss Q扔球 狗狗跑向球
    public const string BEHAV_BASE_I_JIANQI = "i_jianqi";                   // 间吃路线

    public const string BEHAV_BASE_I_YAO = "i_yao";                         // 摇晃路线  
    public const string BEHAV_BASE_I_FANGXIA = "i_fangxia";                 //  放下路线
    /// <summary>
    /// Twelve values share the "i_circle_" prefix, and the stand-up ones spell "standup" as one
    /// word although the identifiers split STAND_UP.
    /// </summary>
    public const string BEHAV_BASE_I_CIRCLE_START = "i_circle_start";               //  绕圈圈
    public const string BEHAV_BASE_I_CIRCLE_SIT_START = "i_circle_sit_start";              //  绕圈圈
    public const string BEHAV_BASE_I_CIRCLE_SIT_LOOP = "i_circle_sit_loop";             //  绕圈圈
    public const string BEHAV_BASE_I_CIRCLE_SIT_BARK = "i_circle_sit_bark";             //  绕圈圈
    public const string BEHAV_BASE_I_CIRCLE_HAPPY_STAND = "i_circle_happy_stand";        //  绕圈圈
    public const string BEHAV_BASE_I_CIRCLE_HAPPY_JUMP = "i_circle_happy_jump";         //  绕圈圈
    public const string BEHAV_BASE_I_CIRCLE_FGT = "i_circle_fgt";         //  绕圈圈
    public const string BEHAV_BASE_I_CIRCLE_STAND_UP_START = "i_circle_standup_start"; //  绕圈圈
    public const string BEHAV_BASE_I_CIRCLE_STAND_UP_LOOP = "i_circle_standup_loop";   //  绕圈圈
    public const string BEHAV_BASE_I_CIRCLE_STAND_UP_BARK = "i_circle_standup_bark";   //  绕圈圈
    public const string BEHAV_BASE_I_CIRCLE_STAND_UP_END = "i_circle_standup_end";     //  绕圈圈
    public const string BEHAV_BASE_I_CIRCLE_WIND = "i_circle_wind";     //  绕圈圈

    /// <summary>
    /// Six "gift_" values: a run pair ("gift_run_start", "gift_run") and a hello set with start,
    /// loop, bark and end.
    /// </summary>
    public const string BEHAV_BASE_GIFT_RUN_START = "gift_run_start";   //NPC送礼，礼物出现，狗狗跑向礼物的初始切片
    public const string BEHAV_BASE_GIFT_RUN = "gift_run";               // NPC送礼，礼物出现，狗狗跑向礼物
    public const string BEHAV_BASE_GIFT_HELLO_START = "gift_hello_start"; // NPC送礼，礼物出现，狗狗开心的始切片
    public const string BEHAV_BASE_GIFT_HELLO_LOOP = "gift_hello_loop";    // NPC送礼，礼物出现，狗狗开心
    public const string BEHAV_BASE_GIFT_HELLO_BARK = "gift_hello_bark";      // NPC送礼，礼物出现，狗狗开心的叫
    public const string BEHAV_BASE_GIFT_HELLO_END = "gift_hello_end";     // NPC送礼，礼物出现，狗狗开心的结束切片
    /// <summary>
    /// "t_follow_to_bark" is "t_follow_to" plus a "_bark" suffix.
    /// </summary>
    public const string BEHAV_BASE_T_FOLLOW_TO = "t_follow_to"; //跟随Miss Q
    public const string BEHAV_BASE_T_FOLLOW_TO_BARK = "t_follow_to_bark"; //跟随Miss Q ，由跟随前进状态转运神六持续叫
    /// <summary>
    /// Five "p_hello" values: the bare name plus start, loop, lick_loop and end suffixes.
    /// </summary>
    public const string BEHAV_BASE_P_HELLO = "p_hello"; //见到朋友扑上去，
    public const string BEHAV_BASE_P_HELLO_START = "p_hello_start";  //见到朋友扑上去，，前半部分动画
    public const string BEHAV_BASE_P_HELLO_LOOP = "p_hello_loop";  // 见到朋友扑上去，循环部分
    public const string BEHAV_BASE_P_HELLO_LICK_LOOP = "p_hello_lick_loop";// 见到朋友扑上去，,偷袭舔地板循环部分
    public const string BEHAV_BASE_P_HELLO_END = "p_hello_end";        // 见到朋友扑上去，,偷袭舔地板结束

    /// <summary>
    /// The sit-lick set has the same base/start/loop/end shape. "p_sit_shakehand" has no l or r
    /// suffix, unlike "sit_shakehand_l" and "sit_shakehand_r".
    /// </summary>
    public const string BEHAV_BASE_P_SIT_LICK = "p_sit_lick";//见到朋友扑上去，，坐着舔脸
    public const string BEHAV_BASE_P_SIT_LICK_START = "p_sit_lick_start";//见到朋友扑上去，，坐着舔脸 前半部分动画
    public const string BEHAV_BASE_P_SIT_LICK_LOOP = "p_sit_lick_loop";//见到朋友扑上去，，坐着舔脸 循环部分
    public const string BEHAV_BASE_P_SIT_LICK_END = "p_sit_lick_end";//见到朋友扑上去，，坐着舔脸 结束部分
    public const string BEHAV_BASE_P_SIT_SHAKEHAND = "p_sit_shakehand";//见到朋友扑上去，，坐着并且握手

    public const string BEHAV_BASE_P_HOWL = "p_howl";//见到朋友扑上去，，嚎叫
    /// <summary>
    /// "p_circle_happy_stand" and "p_circle_fgt" repeat "i_circle_happy_stand" and "i_circle_fgt"
    /// with p_ in place of i_.
    /// </summary>
    public const string BEHAV_BASE_P_CIRCLE_HAPPY_STAND = "p_circle_happy_stand";//见到朋友扑上去， 绕圈卖萌 卖萌
    public const string BEHAV_BASE_P_CIRCLE_HAPPY_STAND_START = "p_circle_happy_stand_start";//见到朋友扑上去， 开心站起来

    /// <summary>
    /// "p_circle_standup" has no phase suffix, whereas the i_circle_ stand-up values come only as
    /// start, loop, bark and end.
    /// </summary>
    public const string BEHAV_BASE_P_CIRCLE_STAND_UP = "p_circle_standup";//见到朋友扑上去，绕圈狗狗站起来
    
    public const string BEHAV_BASE_P_CIRCLE_FGT = "p_circle_fgt"; // 见到朋友扑上去，，绕圈比较可爱

    /// <summary>
    /// The START and END values are "p_" plus the getdown_touch values declared earlier
    /// ("p_getdown_touch_legair_start", "p_getdown_touch_end"), although their identifiers drop the
    /// touch and legair parts.
    /// </summary>
    public const string BEHAV_BASE_P_GETDOWN = "p_getdown"; //见到朋友扑上去，狗狗第一次趴下
    public const string BEHAV_BASE_P_GETDOWN_START = "p_getdown_touch_legair_start";//见到朋友扑上去，狗狗第一次趴下前半段
    public const string BEHAV_BASE_P_GETDOWN_END = "p_getdown_touch_end";           //见到朋友扑上去，狗狗第一次结束

    public const string BEHAV_BASE_SLEEP_START = "sleep_start";//站立睡觉动作
    public const string BEHAV_BASE_SLEEP_LOOP = "sleep_loop";
    public const string BEHAV_BASE_SLEEP_END = "sleep_end";

    /// <summary>
    /// "race_down_start" equals AnimConstants.ANIM_RACE_DOWN, and "race_down_end" has no
    /// counterpart there.
    /// </summary>
    public const string BEHAV_BASE_RACE_DOWN_START = "race_down_start"; //比赛的趴下
    public const string BEHAV_BASE_RACE_DOWN_END = "race_down_end";

    //咱们的联机烤模式
    public const string BEHAV_BASE_IA_START = "cmd_ia_start";    //趴着用鼻子点球
    /// <summary>
    /// Every value from "cmd_ia_start" through the bite group begins with "cmd_ia_", although the
    /// identifiers use IA without the cmd part.
    /// </summary>
    public const string BEHAV_BASE_IA_START_STAND = "cmd_ia_start_stand";    //站立
    public const string BEHAV_BASE_IA_START_SIT_START = "cmd_ia_start_sit_start";    //坐着初始
    public const string BEHAV_BASE_IA_START_SIT_LOOP = "cmd_ia_start_sit_loop";    // // 坐着循环
    public const string BEHAV_BASE_IA_START_SIT_END = "cmd_ia_start_sit_end";    //坐着的结束
    public const string BEHAV_BASE_IA_START_SIT_BARK = "cmd_ia_start_sit_bark";  //坐着的叫
    public const string BEHAV_BASE_IA_START_SIT_ITCH = "cmd_ia_start_sit_itch";  //坐着的挠痒
    public const string BEHAV_BASE_IA_START_BARK = "cmd_ia_start_bark";    //叫
    public const string BEHAV_BASE_IA_START_ITCH = "cmd_ia_start_itch";    //挠痒
    public const string BEHAV_BASE_IA_START_SHAKEHEAD = "cmd_ia_start_shakehead";    //摇头
    public const string BEHAV_BASE_IA_START_TURN_ROUND = "cmd_ia_start_turn_round";    //掉头
    
    /// <summary>
    /// "cmd_ia_hold_" repeats the ten suffixes of "cmd_ia_start_" (stand, five sit_ ones, bark,
    /// itch, shakehead, turn_round). A suffix added to one set is absent from the other until added
    /// there too.
    /// </summary>
    public const string BEHAV_BASE_IA_HOLD = "cmd_ia_hold";    //趴着
    public const string BEHAV_BASE_IA_HOLD_STAND = "cmd_ia_hold_stand";    //站着

    public const string BEHAV_BASE_IA_HOLD_SIT_START = "cmd_ia_hold_sit_start";//坐着初始
    public const string BEHAV_BASE_IA_HOLD_SIT_LOOP = "cmd_ia_hold_sit_loop"; // 坐着循环
    public const string BEHAV_BASE_IA_HOLD_SIT_END = "cmd_ia_hold_sit_end";//坐着的结束
    public const string BEHAV_BASE_IA_HOLD_SIT_BARK = "cmd_ia_hold_sit_bark"; // 坐着的叫
    public const string BEHAV_BASE_IA_HOLD_SIT_ITCH = "cmd_ia_hold_sit_itch";
    public const string BEHAV_BASE_IA_HOLD_BARK = "cmd_ia_hold_bark";    //叫
    public const string BEHAV_BASE_IA_HOLD_ITCH = "cmd_ia_hold_itch";    //挠痒
    public const string BEHAV_BASE_IA_HOLD_SHAKEHEAD = "cmd_ia_hold_shakehead";    //摇头
    public const string BEHAV_BASE_IA_HOLD_TURN_ROUND = "cmd_ia_hold_turn_round";    //掉头
    
    /// <summary>
    /// Hello comes in a plain and a "_to" form, each with a "_bark" variant, so 2 × 2 gives these
    /// four names.
    /// </summary>
    public const string BEHAV_BASE_IA_HELLO = "cmd_ia_hello";    //鼻子对着点球
    public const string BEHAV_BASE_IA_HELLO_BARK = "cmd_ia_hello_bark";    //鼻子对着点球 叫
    public const string BEHAV_BASE_IA_HELLO_TO = "cmd_ia_hello_to";    //鼻子对着点球前进
    public const string BEHAV_BASE_IA_HELLO_TO_BARK = "cmd_ia_hello_to_bark";    //鼻子对着点球前进 叫
    
    /// <summary>
    /// The smell set has start and loop, plus "_to" with its own "_to_loop", and no end value.
    /// </summary>
    public const string BEHAV_BASE_IA_SMELL = "cmd_ia_smell";    //闻球
    public const string BEHAV_BASE_IA_SMELL_START = "cmd_ia_smell_start";    //闻球起始
    public const string BEHAV_BASE_IA_SMELL_LOOP = "cmd_ia_smell_loop";    //闻球循环
    public const string BEHAV_BASE_IA_SMELL_TO = "cmd_ia_smell_to";    //向球趋进
    public const string BEHAV_BASE_IA_SMELL_TO_LOOP = "cmd_ia_smell_to_loop";    //向球趋进循环
    
    /// <summary>
    /// The stand-up phases start, loop, bark and end sit beside "cmd_ia_standup_to".
    /// </summary>
    public const string BEHAV_BASE_IA_STANDUP = "cmd_ia_standup";    //站起来
    public const string BEHAV_BASE_IA_STANDUP_START = "cmd_ia_standup_start";     //站起来起始
    public const string BEHAV_BASE_IA_STANDUP_LOOP = "cmd_ia_standup_loop";     //站起来循环
    public const string BEHAV_BASE_IA_STANDUP_BARK = "cmd_ia_standup_bark";     //站起来转趴着的叫
    public const string BEHAV_BASE_IA_STANDUP_END = "cmd_ia_standup_end";     //站起来结束
    public const string BEHAV_BASE_IA_STANDUP_TO = "cmd_ia_standup_to";     //站起来向点球运动
    /// <summary>
    /// This value does not begin with "cmd_ia_standup", so a prefix check on that stem misses it.
    /// </summary>
    public const string BEHAV_BASE_IA_PK_STANDUP = "cmd_ia_pk_standup";     //啪！球立
    
    /// <summary>
    /// The circle set has loop and end but no start value.
    /// </summary>
    public const string BEHAV_BASE_IA_CIRCLE = "cmd_ia_circle";     //绕圈圈
    public const string BEHAV_BASE_IA_CIRCLE_LOOP = "cmd_ia_circle_loop";     //绕圈圈循环
    public const string BEHAV_BASE_IA_CIRCLE_END = "cmd_ia_circle_end";     //结束转圈圈
    
    /// <summary>
    /// The food and water sets use the same four sit suffixes (start, loop, bark, itch). Unlike the
    /// start and hold sets, they have no sit_end.
    /// </summary>
    public const string BEHAV_BASE_IA_TAKE_FOOD = "cmd_ia_take_food";     //去食盆
    public const string BEHAV_BASE_IA_TAKE_FOOD_SIT_START = "cmd_ia_take_food_sit_start";     //去食盆的坐着起始
    public const string BEHAV_BASE_IA_TAKE_FOOD_SIT_LOOP = "cmd_ia_take_food_sit_loop";     //去食盆的坐着循环
    public const string BEHAV_BASE_IA_TAKE_FOOD_SIT_BARK = "cmd_ia_take_food_sit_bark";     //去食盆的坐着叫
    public const string BEHAV_BASE_IA_TAKE_FOOD_SIT_ITCH = "cmd_ia_take_food_sit_itch";     //去食盆的坐着挠痒

    public const string BEHAV_BASE_IA_TAKE_WATER = "cmd_ia_take_water";     //去水盒
    public const string BEHAV_BASE_IA_TAKE_WATER_SIT_START = "cmd_ia_take_water_sit_start";  //去水盒 坐着起始
    public const string BEHAV_BASE_IA_TAKE_WATER_SIT_LOOP = "cmd_ia_take_water_sit_loop";  //去水盒 坐着循环
    public const string BEHAV_BASE_IA_TAKE_WATER_SIT_BARK = "cmd_ia_take_water_sit_bark"; //去水盒 坐着叫
    public const string BEHAV_BASE_IA_TAKE_WATER_SIT_ITCH = "cmd_ia_take_water_sit_itch";    //去水盒 坐着挠痒
    
    /// <summary>
    /// "cmd_ia_hug_to" itself begins with "cmd_ia_hug", so a prefix check on "cmd_ia_hug" matches
    /// all twelve hug values. The _to set repeats start, forward, loop, back and end.
    /// </summary>
    public const string BEHAV_BASE_IA_HUG = "cmd_ia_hug";//抱起
    public const string BEHAV_BASE_IA_HUG_START = "cmd_ia_hug_start";//抱起起始
    public const string BEHAV_BASE_IA_HUG_FORWARD = "cmd_ia_hug_forward";//抱起前向运动
    public const string BEHAV_BASE_IA_HUG_LOOP = "cmd_ia_hug_loop";//抱着循环
    public const string BEHAV_BASE_IA_HUG_BACK = "cmd_ia_hug_back";//回头
    public const string BEHAV_BASE_IA_HUG_END = "cmd_ia_hug_end";//抱起落地
    public const string BEHAV_BASE_IA_HUG_TO = "cmd_ia_hug_to";//被抱起我前进
    public const string BEHAV_BASE_IA_HUG_TO_START = "cmd_ia_hug_to_start";//被抱起我前进起始
    public const string BEHAV_BASE_IA_HUG_TO_FORWARD = "cmd_ia_hug_to_forward";//被抱起我前进前向运动
    public const string BEHAV_BASE_IA_HUG_TO_LOOP = "cmd_ia_hug_to_loop";//被抱起我前进循环
    public const string BEHAV_BASE_IA_HUG_TO_BACK = "cmd_ia_hug_to_back";//被抱起我前直接松开
    public const string BEHAV_BASE_IA_HUG_TO_END = "cmd_ia_hug_to_end";//被抱起我前进结束

    public const string BEHAV_BASE_IA_LICK = "cmd_ia_lick";//舔脸（站立）
    public const string BEHAV_BASE_IA_LICK_START = "cmd_ia_lick_start";//舔脸 起始
    public const string BEHAV_BASE_IA_LICK_LOOP = "cmd_ia_lick_loop";//舔脸 循环
    public const string BEHAV_BASE_IA_LICK_END = "cmd_ia_lick_end";//舔脸 结束

    /// <summary>
    /// Intimate has a base and a start, mirrored by "_to" and "_to_start".
    /// </summary>
    public const string BEHAV_BASE_IA_INTIMATE = "cmd_ia_intimate";//亲近
    public const string BEHAV_BASE_IA_INTIMATE_START = "cmd_ia_intimate_start";//亲近起始
    public const string BEHAV_BASE_IA_INTIMATE_TO = "cmd_ia_intimate_to";//被亲近
    public const string BEHAV_BASE_IA_INTIMATE_TO_START = "cmd_ia_intimate_to_start";//被亲近起始
    
    /// <summary>
    /// Cow has base/start/loop/end plus "_to" and "_to_walk_back". AnimConstants.ANIM_COW is
    /// instead "halfdown_bark_loop".
    /// </summary>
    public const string BEHAV_BASE_IA_COW = "cmd_ia_cow";//牛（站立）
    public const string BEHAV_BASE_IA_COW_START = "cmd_ia_cow_start";//牛（站立）起始
    public const string BEHAV_BASE_IA_COW_LOOP = "cmd_ia_cow_loop";//牛（站立）循环
    public const string BEHAV_BASE_IA_COW_END = "cmd_ia_cow_end";//牛（站立）结束
    public const string BEHAV_BASE_IA_COW_TO = "cmd_ia_cow_to";//被牛（站立）
    public const string BEHAV_BASE_IA_COW_TO_WALK_BACK = "cmd_ia_cow_to_walk_back";//被牛（站立）退后
    
    /// <summary>
    /// Fight has start, end and run, while its "_to" side has start and run but no end.
    /// </summary>
    public const string BEHAV_BASE_IA_FIGHT = "cmd_ia_fight";//战斗（站立）
    public const string BEHAV_BASE_IA_FIGHT_START = "cmd_ia_fight_start";//战斗开始
    public const string BEHAV_BASE_IA_FIGHT_END = "cmd_ia_fight_end";//战斗失败结束
    public const string BEHAV_BASE_IA_FIGHT_RUN = "cmd_ia_fight_run";//跑开
    public const string BEHAV_BASE_IA_FIGHT_TO = "cmd_ia_fight_to";
    public const string BEHAV_BASE_IA_FIGHT_TO_START = "cmd_ia_fight_to_start";
    public const string BEHAV_BASE_IA_FIGHT_TO_RUN = "cmd_ia_fight_to_run";
    
    /// <summary>
    /// Bite pairs "_bite_start" with "_bite_to" and "_bite_to_lame", and AnimConstants.ANIM_LAME is
    /// the separate text "lame".
    /// </summary>
    public const string BEHAV_BASE_IA_BITE = "cmd_ia_bite";//咬
    public const string BEHAV_BASE_IA_BITE_START = "cmd_ia_bite_start";//咬开始
    public const string BEHAV_BASE_IA_BITE_TO = "cmd_ia_bite_to";//被咬
    public const string BEHAV_BASE_IA_BITE_TO_LAME = "cmd_ia_bite_to_lame";//被咬瘸走
    
    //卧室系统的动作
    public const string BEHAV_BASE_BED_START = "cmd_bed_start"; 
    /// <summary>
    /// The bed values carry "cmd_" without "ia_", and AnimConstants.ANIM_BED is plain "bed".
    /// </summary>
    public const string BEHAV_BASE_BED = "cmd_bed";
    public const string BEHAV_BASE_BED_END = "cmd_bed_end"; 
    
    //沙发系统的动作
    public const string BEHAV_BASE_SAFA_SIT_START = "safa_sit_start";
    /// <summary>
    /// "safa_bed" has an end value but no "safa_bed_start" here. "safa_sit_start" is declared above
    /// it, apart from the other sit values.
    /// </summary>
    public const string BEHAV_BASE_SAFA_BED = "safa_bed";
    public const string BEHAV_BASE_SAFA_BED_END = "safa_bed_end";
   
    /// <summary>
    /// Together with "safa_sit_start" above, the sit set covers start, bare, loop and end.
    /// </summary>
    public const string BEHAV_BASE_SAFA_SIT = "safa_sit";
    public const string BEHAV_BASE_SAFA_SIT_LOOP = "safa_sit_loop";
    public const string BEHAV_BASE_SAFA_SIT_END = "safa_sit_end";
}

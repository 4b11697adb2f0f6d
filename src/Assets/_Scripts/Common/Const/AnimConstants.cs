/*
 * Collects animation name strings as compile-time constants, so their text is built into every
 * place that reads them. Values mix camelCase ("sitBark") and snake_case ("walk_quick"). C# string
 * equality is case-sensitive, so only the exact value counts. Several values equal BehavBaseConst
 * values, e.g. "run" and "shakehandL".
 */
using UnityEngine;

public class AnimConstants {
    // 加载格式 [真实物体名字+行为名字]
    public const string ANIM_STAND = "stand";	//站着
    public const string ANIM_RUN = "run";	//跑动
    public const string ANIM_RUN_WALK = "runwalk";	//任意小跑
    public const string ANIM_WALK = "walk";	       //任意走路
    public const string ANIM_WALK_QUICK = "walk_quick";	       //任意走路（快）
    public const string ANIM_SAD_WALK = "sad_walk";	       //情绪低落走路
    public const string ANIM_BARK = "bark";      //叫
    public const string ANIM_SIT_BARK = "sitBark"; //坐着叫
    public const string ANIM_EAT_LOOP = "eatLoop"; //吃食物
    public const string ANIM_DRINK_LOOP = "drinkLoop";	//喝水
    public const string ANIM_SHAKEHAND_L = "shakehandL";//左手握手
    public const string ANIM_SHAKEHAND_R = "shakehandR";//右手握手
    public const string ANIM_BACK_BD = "backBD";//受挫
    public const string ANIM_GETDOWN_LICK = "getdownLick";//趴着舔地板
    public const string ANIM_WASH_END = "washEnd";//洗刷的结束动作，单机模式和游戏模式都使用到，所以提出来
    public const string ANIM_HOWL = "howl";//嚎叫
    public const string ANIM_SICK_LOOP = "sickLoop";//生病走路，生病舔毛循环，生病追逐，情绪低落走路
    public const string ANIM_SICK_SLEEP = "sickSleepLoop";//生病坐着睡
    public const string ANIM_STAND_UP_LOOP_BARK = "standupLoopBark";//站立循环叫
    public const string ANIM_HELLO_LOOP_BARK = "helloLoopBark";//mq和p2

    /// <summary>
    /// "hello_lick_loop" is not the same string as BehavBaseConst.BEHAV_BASE_HELLO_LICK_LOOP
    /// ("helloLickLoop"), because they differ in case and underscores.
    /// </summary>
    public const string ANIM_HELLO_LICK_LOOP = "hello_lick_loop";

    public const string ANIM_PLAY_BALL = "play_ball";  //玩球
    public const string ANIM_RACE_RUN = "race_run";  //赛跑，类似跑动
    public const string ANIM_RACE_JUMP = "race_jump";//赛跑，类似跳动
    /// <summary>
    /// The value ends in "_start" and is the same text as
    /// BehavBaseConst.BEHAV_BASE_RACE_DOWN_START.
    /// </summary>
    public const string ANIM_RACE_DOWN = "race_down_start";//赛跑，cmd_down中的race_down是一个bitmap动画
    /// <summary>
    /// The value "halfdown_bark_loop" shares no word with the identifier, and readers get this
    /// text, not "cow".
    /// </summary>
    public const string ANIM_COW = "halfdown_bark_loop";//哞
    public const string ANIM_LAME = "lame";//瘸行走
    public const string ANIM_SHOUTUI_R = "shoutuiR";//右手手推
    public const string ANIM_BED = "bed";//床上睡觉
    public const string ANIM_BACK_FLY = "back_fly";//天上飞回地上

}

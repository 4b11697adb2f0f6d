/*
 * Holds one combatant's display values. The full constructor sets HP equal to MaxHp, so a new
 * entry shows a full bar, and buffs starts as an empty list rather than null.
 */
using System.Collections.Generic;
using UnityEngine;

// 战斗界面上一个参与者的显示数据
public class BattleUiData
{
    public CatID id;
    public int HP;
    public int MaxHp;
    public int level;
    public int duration;        // 召唤兽剩余的回合数
    public StandPos sp;
    public Transform tf;
    public List<Buff> buffs = new List<Buff>();

    public BattleUiData()
    {
    }

    public BattleUiData(CatID id, int hp, int level, int duration, Transform tf, StandPos sp)
    {
        this.id = id;
        HP = hp;
        MaxHp = hp;
        this.level = level;
        this.duration = duration;
        this.tf = tf;
        this.sp = sp;
    }
}

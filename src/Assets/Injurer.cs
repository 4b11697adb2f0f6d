/*
 * One bout's injured participant: the damage of each hit, the attack states, the strike-backs and
 * their damage. Its resume-buff check is shared through EachBoutData.
 */
using System.Collections.Generic;

// 一个回合的被攻击者：每次受到的伤害、攻击状态和反击
public class Injurer
{
    public CatID id;
    public int HP;                      // 回合结束时的血量
    public List<Buff> buffs = new List<Buff>();
    public List<int> takeDamageNum = new List<int>();
    public List<AttackState> attackState = new List<AttackState>();
    public List<StrikeBackState> backState = new List<StrikeBackState>();
    public List<int> backDamageNum = new List<int>();

    public ResumeBuffType HasResumeBuff
    {
        get { return EachBoutData.GetResumeBuff(buffs); }
    }
}

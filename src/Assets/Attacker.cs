/*
 * Holds one bout's attacker as read from a battle record. Its buff checks go through
 * EachBoutData's static helpers, so Attacker, Injurer and Observer use the same lookup.
 */
using System.Collections.Generic;

// 一个回合的攻击者
public class Attacker
{
    public CatID id;
    public int HP;                      // 回合结束时的血量
    public List<Buff> buffs = new List<Buff>();
    public Dictionary<int, BuffDamage> attackerBuffDamages = new Dictionary<int, BuffDamage>();
    public List<SkillContex> skills = new List<SkillContex>();
    public List<bool> skillsHit = new List<bool>();
    public bool skillsInterupt;         // 技能被中断
    public CatID interuptCatId;         // 中断者
    public int interuptDmg;             // 中断造成的伤害
    public bool isStrickBack;           // 被反击
    public bool isDoubleHit;            // 连击
    public bool isDoubleHitStrickBack;  // 连击被反击

    /// <summary>
    /// True when any buff in this attacker's list has the given id.
    /// </summary>
    public bool HasBuff(BuffTable bf)
    {
        return EachBoutData.HasBuff(buffs, bf);
    }

    /// <summary>
    /// ShiXueGongJi when that buff is in the list, otherwise None.
    /// </summary>
    public ResumeBuffType HasResumeBuff
    {
        get { return EachBoutData.GetResumeBuff(buffs); }
    }
}

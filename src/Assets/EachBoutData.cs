/*
 * One bout of a battle record: the attacker, the injured and the observers. Its static buff
 * helpers are also used by Attacker and Injurer, so every buff lookup is the same linear scan by
 * buff id.
 */
using System.Collections.Generic;

// 战报中的一个回合：攻击者、被攻击者和旁观者在本回合结束时的状态
public class EachBoutData
{
    public int index;
    public Attacker attacker = new Attacker();
    public List<Injurer> injurer = new List<Injurer>();
    public List<Observer> observer = new List<Observer>();

    public EachBoutData(int index)
    {
        this.index = index;
    }

    // 本回合攻击者的攻击技能（turnuseskills 的最后一个）
    public SkillTable useSkillId
    {
        get
        {
            // With no skills it returns SkillTable.None. Otherwise it returns the last entry, so
            // skills [A, B] give B.
            if (attacker.skills.Count == 0)
            {
                return SkillTable.None;
            }
            return attacker.skills[attacker.skills.Count - 1].SkillID();
        }
    }

    // 本回合中指定的参与者是否带有指定的 buff
    public bool SomeBodyHasBuff(CatID id, BuffTable bf)
    {
        // Each role is matched by id and only that role's own buffs are checked. An id in several
        // roles is true if any of them has the buff.
        if (attacker.id.Equals(id) && HasBuff(attacker.buffs, bf))
        {
            return true;
        }
        foreach (Injurer ij in injurer)
        {
            if (ij.id.Equals(id) && HasBuff(ij.buffs, bf))
            {
                return true;
            }
        }
        foreach (Observer ob in observer)
        {
            if (ob.id.Equals(id) && HasBuff(ob.buffs, bf))
            {
                return true;
            }
        }
        return false;
    }

    public static bool HasBuff(List<Buff> buffs, BuffTable bf)
    {
        foreach (Buff b in buffs)
        {
            if (b.id == bf)
            {
                return true;
            }
        }
        return false;
    }

    // 带吸血 buff 时，造成的伤害按 vampire 比例回血
    public static ResumeBuffType GetResumeBuff(List<Buff> buffs)
    {
        // Only ShiXueGongJi counts as a resume buff; any other buff gives None.
        return HasBuff(buffs, BuffTable.ShiXueGongJi) ? ResumeBuffType.ShiXueGongJi : ResumeBuffType.None;
    }
}

using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Skill contex.
/// </summary>
public class SkillContex {

    //技能
    private Skill skill;

    public SkillContex(SkillTable skillName) {
        Debug.Log("create skill:" + skillName);
        if (BattleDataCons.skillMap.ContainsKey(skillName)) {
            Type skillType = BattleDataCons.skillMap[skillName];
            skill = (Skill)Activator.CreateInstance(skillType);
            if (skillName != SkillTable.None) {
                skill.Init(skillName);
                skill.DepthCopy(BattleDataCons.skillTable[skillName]);
            } else {
                skill.name = LocalLang.Battle.none_skill;
                skill.id = SkillTable.None;
            }
        } else {
            skill = new Skill();
        }
    }

    /// <summary>
    /// 使用技能
    /// </summary>
    public void UseSkill(IDTransform attacker, Dictionary<int, IDTransform> injurer,HitCallBack hitCall) {
        skill.UseSkill(attacker, injurer,hitCall);
    }

    // 允许方法使用一个参数
    public void UseSkill(IDTransform attacker) {
        skill.UseSkill(attacker, null,null);
    }

    /// <summary>
    /// Gets the length of the animation.
    /// </summary>
    /// <returns>The animation length.</returns>
    public float GetAnmLen()
    {
        return skill.anmLength;
    }

    /// <summary>
    /// Needs the run to target.
    /// </summary>
    /// <returns><c>true</c>, if run to target was needed, <c>false</c> otherwise.</returns>
    public bool NeedRunToTarget()
    {
        return skill.NeedRunToTarget();
    }
	
    public bool NeedShowTrail()
    {
        return skill.NeedShowTrail();
    }

    public bool NeedJumpToTarget()
    {
        return skill.NeedJumpToTarget();
    }

    /// <summary>
    /// Needs the shi hou anim.
    /// </summary>
    /// <returns><c>true</c>, if shi hou anim was needed, <c>false</c> otherwise.</returns>
    public bool NeedShiHou()
    {
        return skill.NeedShiHou();
    }

    public bool NeedXuLi()
    {
        return skill.NeedXuLi();
    }

    public string SkillName()
    {
        return skill.name;
    }
	
    public SkillTable SkillID()
    {
        return skill.id;
    }

    public bool IsAttackSkills()
    {
		Debug.Log("skill.isattack:" + skill.isAttack);
		return skill.isAttack;
    }
}

/*
 * Skill that plays a particle effect on the attacker alone, then refreshes the bout UI.
 */
using System.Collections.Generic;
using UnityEngine;

public class ZhanShenGuiLai : Skill {
    /// <summary>
    /// 战神降临
    /// </summary>
    public override void UseSkill(IDTransform attacker, Dictionary<int, IDTransform> injurer, HitCallBack hitCall) {
        Debug.Log("ZhanShenGuiLai");
        // The path comes from the enum member's name, so the prefab must match it.
        PvpScene.i.LoadEffect("battle/Particle/" + SkillTable.ZhanShenGuiLai.ToString(), attacker, Vector3.zero, Vector3.zero, 1.5f, 0, 0, null, null);
        PvpScene.i.UpdateBoutUiData();
    }
}

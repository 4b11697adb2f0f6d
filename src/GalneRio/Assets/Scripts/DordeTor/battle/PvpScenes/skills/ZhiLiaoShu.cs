/*
 * Skill that turns the attacker toward the target at key 0, starts its pre-attack animation, and
 * loads one effect on each target, passing hitCall and that target's position key.
 */
using System.Collections.Generic;
using UnityEngine;

public class ZhiLiaoShu : Skill {
    /// <summary>
    /// 治疗术
    /// </summary>
    public override void UseSkill(IDTransform attacker, Dictionary<int, IDTransform> injurer, HitCallBack hitCall) {
        Debug.Log("治疗术");
        BattleAI ai = attacker.tf.GetComponent<BattleAI>();
        // Without a BattleAI nothing happens: no animation and no effects, so hitCall is never
        // reached.
        if (ai != null) {
            if (injurer.ContainsKey(0)) {
                attacker.tf.LookAt(injurer[0].tf);
            }

            Global.i.StartCoroutine(ai.PlayPreAnim("attack_nao_left", WrapMode.Once));
            foreach (KeyValuePair<int, IDTransform> item in injurer) {
                int injurerPos = item.Key;
                IDTransform ijtf = item.Value;

                PvpScene.i.LoadEffect("battle/Particle/" + SkillTable.ZhiLiaoShu.ToString(), ijtf, Vector3.zero, Vector3.zero, 1.5f, 0, 0, hitCall, injurerPos);
            }
        }
    }
}

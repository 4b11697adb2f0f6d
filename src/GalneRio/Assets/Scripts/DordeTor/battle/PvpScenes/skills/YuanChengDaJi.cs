/*
 * Ranged strike: the attacker and the target at key 0 turn to face each other, then one attack
 * animation and projectile is queued for each target with staggered delays. Each one loads a hit
 * effect on its target and calls hitCall when it lands.
 */
using System.Collections.Generic;
using UnityEngine;

public class YuanChengDaJi : Skill {
    /// <summary>
    /// 远程打击
    /// </summary>
    public override void UseSkill(IDTransform attacker, Dictionary<int, IDTransform> injurer, HitCallBack hitCall) {
        Debug.Log("远程打击");
        string tarPath = string.Empty;

        if (injurer.ContainsKey(0)) {
            attacker.tf.LookAt(injurer[0].tf);
            injurer[0].tf.LookAt(attacker.tf);
        }

        tarPath = "battle/Particle/" + SkillTable.YuanChengDaJi.ToString();

        BattleAI ai = attacker.tf.GetComponent<BattleAI>();
        float waitTime = 0;

        foreach (KeyValuePair<int, IDTransform> item in injurer) {
            int injurerPos = item.Key;
            IDTransform ijtf = item.Value;

            // The projectile aims at a point 10 units along the target's forward and 15 units up
            // from its local position.
            Global.i.StartCoroutine(ai.PlayPreAnim("attack_nao_right", WrapMode.Once, 0.5f, waitTime, attacker, "battle/Particle/YuanChengDaJi"
                , Vector3.zero, BattleDataCons.PVP_FLY_TIME, 0, 0, true, ijtf.tf.localPosition + ijtf.tf.forward * 10f + Vector3.up * 15f
                , delegate(object val) {
                    PvpScene.i.LoadEffect(tarPath + "_attacked", ijtf, Vector3.zero, Vector3.zero, 0, 2, 0, 0, null, null);

                    if (hitCall != null) {
                        hitCall(val);
                    }
                }, injurerPos));

            // Each target starts one flight time plus 0.1 s after the one before; with a flight
            // time of 0.5 the delays are 0, 0.6 and 1.2.
            waitTime = waitTime + BattleDataCons.PVP_FLY_TIME + 0.1f;
        }
    }
}

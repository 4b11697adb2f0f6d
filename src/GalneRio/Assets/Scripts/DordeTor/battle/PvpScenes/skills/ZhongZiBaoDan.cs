/*
 * Skill that turns the attacker and the key-0 target toward each other. If the attacker has a
 * BattleAI, it then starts the attacker's animation, a sound, a launch effect raised above the
 * attacker and one hit effect per target.
 */
using System.Collections.Generic;
using UnityEngine;

public class ZhongZiBaoDan : Skill {
    /// <summary>
    /// 种子爆弹
    /// </summary>
    public override void UseSkill(IDTransform attacker, Dictionary<int, IDTransform> injurer, HitCallBack hitCall) {
        Debug.Log("ZhongZiBaoDan");
        // The turning runs before the BattleAI check, so it happens even when no effect plays.
        if (injurer.ContainsKey(0)) {
            attacker.tf.LookAt(injurer[0].tf);
            injurer[0].tf.LookAt(attacker.tf);
        }

        BattleAI ai = attacker.tf.GetComponent<BattleAI>();
        if (ai != null) {
            Global.i.StartCoroutine(ai.PlayPreAnim("attack_pen_du", WrapMode.Once));

            //播放音效
            SoundManager.Instance.PlaySound("chongjibo", false);

            PvpScene.i.LoadEffect("battle/Particle/ZhongZiBaoDan", attacker, Vector3.up * 10f, Vector3.zero, 0, 1, 0, 0, null, null);

            foreach (KeyValuePair<int, IDTransform> item in injurer) {
                int injurerPos = item.Key;
                IDTransform ijtf = item.Value;

                PvpScene.i.LoadEffect("battle/Particle/ZhongZiBaoDan_attacked", ijtf, Vector3.zero, Vector3.zero, 0, 1, 0, 0, hitCall, injurerPos);
            }
        }
    }
}

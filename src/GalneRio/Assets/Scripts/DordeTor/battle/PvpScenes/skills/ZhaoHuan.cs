/*
 * Summon: plays the caster's curse animation if it has a BattleAI, starts creating a cat phantom,
 * plays the summon sound and refreshes the round UI; NeedRunToTarget reports that no run to a
 * target is needed.
 */
using System.Collections.Generic;
using UnityEngine;

public class ZhaoHuan : Skill {
    /// <summary>
    /// 召唤
    /// </summary>
    public override void UseSkill(IDTransform attacker, Dictionary<int, IDTransform> injurer, HitCallBack hitCall) {
        Debug.Log("召唤");
        BattleAI ai = attacker.tf.GetComponent<BattleAI>();
        if (ai != null) {
            Global.i.StartCoroutine(ai.PlayPreAnim("zu_zhou", WrapMode.Once));
        }

        Global.i.StartCoroutine(PvpScene.i.CreateSummoned(SummonedType.CatPhantom));
        SoundManager.Instance.PlaySound("zhaohuan", false);
        PvpScene.i.UpdateBoutUiData();
    }

    public override bool NeedRunToTarget() {
        return false;
    }
}

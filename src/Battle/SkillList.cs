/*
 * Defines one Skill subclass per skill, each overriding UseSkill(attacker, injurer, hitCall) to
 * stage its animation and effects and to report hits. The injurer dictionary maps a target index
 * to a target. Many skills first make the attacker and the key-0 target face each other. Then, for
 * each entry, they hand hitCall and that key to whatever fires it: a direct call, a
 * BattleAI.PlayPreAnim coroutine started on Global.i, or a PvpScene.i.LoadEffect or LoadWeapon
 * completion. Several skills also write scene-wide state on PvpScene.i, such as owner maps, mode
 * flags, participant lists and a hit delegate, and refresh the bout UI. Boolean overrides and Init
 * expose per-skill settings to the caller.
 */
using UnityEngine;
using System.Collections.Generic;

public class ANuBiSiDeZuZhou : Skill
{
    public ANuBiSiDeZuZhou()
    {

    }

    /// <summary>
    /// Reports a hit for every key in injurer at once, in dictionary enumeration order, with no
    /// animation or effect; an empty dictionary or a null hitCall leaves only the log line.
    /// </summary>
    public override void UseSkill(IDTransform attacker, Dictionary<int, IDTransform> injurer, HitCallBack hitCall)
    {
        Debug.Log("ANuBiSiDeZuZhou");
        foreach (KeyValuePair<int, IDTransform> kv in injurer)
        {
            int injurerIndex = kv.Key;
            if (hitCall != null)
            {
                hitCall(injurerIndex);
            }
        }
    }
}

public class BaiMoAiXin : Skill
{
    public BaiMoAiXin()
    {

    }

    /// <summary>
    /// Hits are reported synchronously for every key, and only then is the bout UI refreshed, so
    /// the refresh sees the state those hits produced.
    /// </summary>
    public override void UseSkill(IDTransform attacker, Dictionary<int, IDTransform> injurer, HitCallBack hitCall)
    {
        // Only the entry under key 0 is turned to face the attacker; with no key 0 nobody turns,
        // and other targets are never faced.
        if (injurer.ContainsKey(0))
        {
            attacker.tf.LookAt(injurer[0].tf);
            injurer[0].tf.LookAt(attacker.tf);
        }
        Debug.Log("BaiMoAiXin");
        foreach (KeyValuePair<int, IDTransform> kv in injurer)
        {
            int injurerIndex = kv.Key;
            if (hitCall != null)
            {
                hitCall(injurerIndex);
            }
        }
        PvpScene.i.UpdateBoutUiData();
    }

    public override bool NeedShiHou()
    {
        return true;
    }
}

//帮忙派克斯
public class BangMangPaiKeSi : Skill
{
    private static HitCallBack mf;

    public BangMangPaiKeSi()
    {

    }

    /// <summary>
    /// Ignores injurer and hitCall entirely, so this skill never reports a hit itself; it plays the
    /// summon animation, spawns a ShiPaiKe summon and shows an effect on the attacker.
    /// </summary>
    public override void UseSkill(IDTransform attacker, Dictionary<int, IDTransform> injurer, HitCallBack hitCall)
    {
        Debug.Log("帮忙派克斯");
        // The path is built from the enum member's name, giving "battle/Particle/BangMangPaiKeSi".
        string effectpath = "battle/Particle/" + SkillTable.BangMangPaiKeSi.ToString();
        var tmpAI = attacker.tf.GetComponent<BattleAI>();
        // The BattleAI check guards only the animation and its whistle sound; the summon, second
        // sound and effect below still run without it.
        if (tmpAI != null)
            Global.i.StartCoroutine(tmpAI.PlayPreAnim("zhao_huan", WrapMode.Once, 0.2f, (val) =>
            {
                SoundManager.Instance.PlaySound("kou_shao");
            }));
        Global.i.StartCoroutine(PvpScene.i.CreateSummoned(SummonedType.ShiPaiKe));
        SoundManager.Instance.PlaySound("shipaike");
        PvpScene.i.LoadEffect(effectpath, attacker, Vector3.zero, Vector3.zero, 0, 2f, 0, 0, null, null);
    }
}

//背刺
public class BeiCi : Skill
{
    public BeiCi()
    {

    }

    /// <summary>
    /// With no BattleAI on the attacker the method returns before the loop, so no target is hit at
    /// all.
    /// </summary>
    public override void UseSkill(IDTransform attacker, Dictionary<int, IDTransform> injurer, HitCallBack hitCall)
    {
        Debug.Log("背刺");
        BattleAI tmpAI = attacker.tf.GetComponent<BattleAI>();
        if (tmpAI == null)
        {
            return;
        }

        foreach (KeyValuePair<int, IDTransform> kv in injurer)
        {
            int injurerIndex = kv.Key;
            // Each target gets its own random draw, and its parity picks the side: a draw of 14 is
            // even and plays attack_nao_left, while 7 plays attack_nao_right.
            int index = CommonUtils.GetRandomInt(50);
            if (index % 2 == 0)
            {
                // hitCall and the target key go into PlayPreAnim, so the hit for this target fires
                // from the animation coroutine instead of here.
                Global.i.StartCoroutine(tmpAI.PlayPreAnim("attack_nao_left", WrapMode.Once, 0.5f, hitCall, injurerIndex, true));
            }
            else
            {
                Global.i.StartCoroutine(tmpAI.PlayPreAnim("attack_nao_right", WrapMode.Once, 0.5f, hitCall, injurerIndex, true));
            }
        }
    }

    public override bool NeedRunToTarget()
    {
        return true;
    }
}

//超级吸收
public class ChaoJiXiShou : Skill
{
    public ChaoJiXiShou()
    {

    }

    /// <summary>
    /// Only a boss whose id.index divided by 100 is exactly 5 attacks, so index 512 qualifies and
    /// 499 does not; any other attacker is turned to face its target but reports no hit.
    /// </summary>
    public override void UseSkill(IDTransform attacker, Dictionary<int, IDTransform> injurer, HitCallBack hitCall)
    {
        Debug.Log("ChaoJiXiShou");
        if (injurer.ContainsKey(0))
        {
            attacker.tf.LookAt(injurer[0].tf);
            injurer[0].tf.LookAt(attacker.tf);
        }
        var tmpAI = attacker.tf.GetComponent<BattleAI>();
        if (tmpAI == null)
        {
            return;
        }
        if (attacker.id.IsBoss && (attacker.id.index / 100) == 5)
        {
            foreach (KeyValuePair<int, IDTransform> kv in injurer)
            {
                int injurerIndex = kv.Key;
                // The attack_pen_du animation is restarted once per target, while each target's
                // hit is carried by its own ChaoJiXiShou effect load.
                Global.i.StartCoroutine(tmpAI.PlayPreAnim("attack_pen_du", WrapMode.Once));
                PvpScene.i.LoadEffect("battle/Particle/ChaoJiXiShou", attacker, Vector3.zero, Vector3.zero, 2f, 0, 0, hitCall, injurerIndex);
            }
        }
    }
}

/// <summary>
/// Adds no overrides, so every call goes to Skill's own members.
/// </summary>
public class ChengHuoDaJie : Skill
{
    public ChengHuoDaJie()
    {

    }
}

//冲击波
public class ChongJiBo : Skill
{
    public ChongJiBo()
    {

    }

    /// <summary>
    /// Copies anmLength from the skill table entry for skillName; when the table lacks that key,
    /// anmLength keeps whatever value it already had.
    /// </summary>
    public override void Init(SkillTable skillName)
    {
        if (BattleDataCons.skillTable.ContainsKey(skillName))
        {
            Debug.Log("BattleDataCons.skillTable[this.id].anmLength:  " + BattleDataCons.skillTable[skillName].anmLength);
            anmLength = BattleDataCons.skillTable[skillName].anmLength;
        }
    }

    /// <summary>
    /// Nothing happens, hits included, when the attacker has no BattleAI. Otherwise each target
    /// gets its own shi_hou animation start, sound and projectile.
    /// </summary>
    public override void UseSkill(IDTransform attacker, Dictionary<int, IDTransform> injurer, HitCallBack hitCall)
    {
        Debug.Log("冲击波");
        var tmpAI = attacker.tf.GetComponent<BattleAI>();
        if (tmpAI != null)
        {
            foreach (KeyValuePair<int, IDTransform> kv in injurer)
            {
                int injurerIndex = kv.Key;
                Global.i.StartCoroutine(tmpAI.PlayPreAnim("shi_hou", WrapMode.Once));
                // The projectile flies toward the target's localPosition and carries hitCall with
                // the target key, so the hit lands when the weapon arrives.
                PvpScene.i.LoadWeapon(0, "battle/Particle/ChongJiBo", attacker, null, kv.Value.tf.localPosition, 1, hitCall, injurerIndex);
                SoundManager.Instance.PlaySound("chongjibo");
            }
        }
    }
}

//大难不死
public class DaNanBuSi : Skill
{
    public DaNanBuSi()
    {

    }

    /// <summary>
    /// Shows an effect on the attacker and refreshes the bout UI; injurer and hitCall are never
    /// used, so no hit is reported.
    /// </summary>
    public override void UseSkill(IDTransform attacker, Dictionary<int, IDTransform> injurer, HitCallBack hitCall)
    {
        Debug.Log("大难不死");
        PvpScene.i.LoadEffect("battle/Particle/" + SkillTable.DaNanBuSi.ToString(), attacker, Vector3.zero, Vector3.zero, 1.5f);
        PvpScene.i.UpdateBoutUiData();
    }
}

//毒性射击
public class DuXingSheJi : Skill
{
    /// <summary>
    /// Adds no overrides, so every call goes to Skill's own members.
    /// </summary>
    public DuXingSheJi()
    {

    }
}

//二次驱动
public class ErCiQuDong : Skill
{
    /// <summary>
    /// Adds no overrides, so every call goes to Skill's own members.
    /// </summary>
    public ErCiQuDong()
    {

    }
}

//反魂蝶
public class FanHunDie : Skill
{
    public FanHunDie()
    {

    }

    /// <summary>
    /// Records the attacker as owner of each target and puts an effect on every target that lasts
    /// as long as the FanHunDie buff and carries that target's hit.
    /// </summary>
    public override void UseSkill(IDTransform attacker, Dictionary<int, IDTransform> injurer, HitCallBack hitCall)
    {
        Debug.Log("反魂蝶");
        if (injurer.ContainsKey(0))
        {
            attacker.tf.LookAt(injurer[0].tf);
            injurer[0].tf.LookAt(attacker.tf);
        }
        var tmpAI = attacker.tf.GetComponent<BattleAI>();
        if (tmpAI != null)
        {
            // The animation plays once for the whole skill, not once per target.
            Global.i.StartCoroutine(tmpAI.PlayPreAnim("attack_nao_left", WrapMode.Once));
            foreach (KeyValuePair<int, IDTransform> kv in injurer)
            {
                int injurerIndex = kv.Key;
                IDTransform ijtf = kv.Value;
                // Keyed by the target's id, so each target id keeps a single owner, the attacker
                // that cast this skill on it.
                PvpScene.i.fanHunDieOwner[kv.Value.id] = attacker;
                PvpScene.i.LoadEffect("battle/Particle/" + SkillTable.FanHunDie.ToString(), ijtf, Vector3.zero, Vector3.zero, BattleDataCons.buffTable[BuffTable.FanHunDie].duration, 0, 0, hitCall, injurerIndex);
            }
        }
        // The UI refresh runs even when the attacker has no BattleAI and no target was processed.
        PvpScene.i.UpdateBoutUiData();
    }
}

//反击
public class FanJi : Skill
{
    public FanJi()
    {

    }

    /// <summary>
    /// Each target takes one of three routes: bosses outside group 2 pick a fixed animation by
    /// their index group, non-Self summons use their own attack, and everything else, including
    /// group-2 bosses and Self summons, uses the random normal attack.
    /// </summary>
    public override void UseSkill(IDTransform attacker, Dictionary<int, IDTransform> injurer, HitCallBack hitCall)
    {
        Debug.Log(attacker.ToString() + "  反击");
        if (injurer.ContainsKey(0))
        {
            attacker.tf.LookAt(injurer[0].tf);
            injurer[0].tf.LookAt(attacker.tf);
        }
        var tmpAI = attacker.tf.GetComponent<BattleAI>();
        if (tmpAI != null)
        {
            foreach (KeyValuePair<int, IDTransform> kv in injurer)
            {
                int injurerIndex = kv.Key;
                // Group is index / 100 in integer division: index 150 gives 1 and plays
                // attack_throw, index 250 gives 2 and falls through to the later branches. Index
                // 50 gives 0, matches no inner case and produces neither animation nor hit.
                if (attacker.id.IsBoss && (attacker.id.index / 100) != 2)
                {
                    if ((attacker.id.index / 100) == 1)
                    {
                        Global.i.StartCoroutine(tmpAI.PlayPreAnim("attack_throw", WrapMode.Once, 0.6f, hitCall, injurerIndex, true));
                    }
                    else if ((attacker.id.index / 100) == 3)
                    {
                        Global.i.StartCoroutine(tmpAI.PlayPreAnim("attack_nao_right", WrapMode.Once, 0.6f, hitCall, injurerIndex, true));
                    }
                    else if ((attacker.id.index / 100) == 4)
                    {
                        Global.i.StartCoroutine(tmpAI.PlayPreAnim("attack_nao_right", WrapMode.Once, 0.6f, hitCall, injurerIndex, true));
                    }
                    else if ((attacker.id.index / 100) == 5)
                    {
                        Global.i.StartCoroutine(tmpAI.PlayPreAnim("attack_pen_du", WrapMode.Once, 0.6f, hitCall, injurerIndex, true));
                    }
                    else if ((attacker.id.index / 100) > 5)
                    {
                        Global.i.StartCoroutine(tmpAI.PlayPreAnim("attack_pai", WrapMode.Once, 0.6f, hitCall, injurerIndex, true));
                    }
                }
                else if (attacker.id.IsSummoned && attacker.id.summonedType != SummonedType.Self)
                {
                    // A CatPhantom plays its animation without hitCall, and the hit comes from the
                    // target-side MaoLingTargetAttacket effect instead.
                    if (attacker.id.summonedType == SummonedType.CatPhantom)
                    {
                        Global.i.StartCoroutine(tmpAI.PlayPreAnim("attack_pai", WrapMode.Once));
                        PvpScene.i.LoadEffect("battle/Particle/MaoLingAttack", attacker, Vector3.zero, Vector3.zero, 0, 3f, 0, 0, null, null);
                        IDTransform ijtf = kv.Value;
                        PvpScene.i.LoadEffect("battle/Particle/MaoLingTargetAttacket", ijtf, Vector3.zero, Vector3.zero, 0.8f, 0.5f, 0, 0, hitCall, injurerIndex);
                    }
                    else if (attacker.id.summonedType == SummonedType.ShiPaiKe)
                    {
                        Global.i.StartCoroutine(tmpAI.PlayPreAnim("attack_pai", WrapMode.Once, 0.6f, hitCall, injurerIndex, true));
                    }

                }
                else
                {
                    ////普通攻击
                    int index = CommonUtils.GetRandomInt(3);
                    if (index == 0)
                    {
                        Global.i.StartCoroutine(tmpAI.PlayPreAnim("attack_nao_left", WrapMode.Once, 0.6f, (val) =>
                        {
                            // hitCall is invoked here without a null check, so this path requires
                            // a non-null hitCall.
                            hitCall(val);
                            // The ShiXueGongJi buff is checked again when the hit fires; if
                            // present, its blood effect shows on the target after the hit.
                            if (PvpScene.i.AttackerHasBuff(attacker.id, BuffTable.ShiXueGongJi))
                            {
                                PvpScene.i.LoadEffect("battle/Particle/ShiXueGongJi_attacked", kv.Value, Vector3.zero, Vector3.zero, 2);
                            }
                        }, injurerIndex, true));
                        // When the attacker lacks the ShiXueGongJi buff at cast time, the
                        // claw-mark effect appears right away instead.
                        if (!PvpScene.i.AttackerHasBuff(attacker.id, BuffTable.ShiXueGongJi))
                        {
                            PvpScene.i.LoadEffect("battle/Particle/ZhuaHen", kv.Value, Vector3.one * 20f, Vector3.zero, 0.5f, 0.5f, 0, 0, null, null);
                        }
                    }
                    else if (index == 1)
                    {
                        Global.i.StartCoroutine(tmpAI.PlayPreAnim("attack_nao_right", WrapMode.Once, 0.6f, (val) =>
                        {
                            hitCall(val);
                            if (PvpScene.i.AttackerHasBuff(attacker.id, BuffTable.ShiXueGongJi))
                            {
                                PvpScene.i.LoadEffect("battle/Particle/ShiXueGongJi_attacked", kv.Value, Vector3.zero, Vector3.zero, 2);
                            }
                        }, injurerIndex, true));
                        if (!PvpScene.i.AttackerHasBuff(attacker.id, BuffTable.ShiXueGongJi))
                        {
                            PvpScene.i.LoadEffect("battle/Particle/ZhuaHen", kv.Value, Vector3.one * 20f, Vector3.zero, 0.5f, 0.5f, 0, 0, null, null);
                        }
                    }
                    else
                    {
                        Global.i.StartCoroutine(tmpAI.PlayPreAnim("bite", WrapMode.Once, 0.6f, hitCall, injurerIndex, true));
                    }
                }
            }
        }
    }
}

public class FengGouMoShi : Skill
{
    public FengGouMoShi()
    {

    }

    /// <summary>
    /// Enters FengGouMoShi mode on the scene and records its participants. Each target's hit comes
    /// from a HengSao effect that loads only after the attack_pai animation reaches its callback.
    /// </summary>
    public override void UseSkill(IDTransform attacker, Dictionary<int, IDTransform> injurer, HitCallBack hitCall)
    {
        Debug.Log("FengGouMoShi");
        if (injurer.ContainsKey(0))
        {
            attacker.tf.LookAt(injurer[0].tf);
            injurer[0].tf.LookAt(attacker.tf);
        }
        // The flag and participant list are set before the BattleAI check, so they change even
        // when no animation or hit follows.
        PvpScene.i.isInFengGouMoShi = true;
        // The list is rebuilt from scratch: the attacker first, then the first target in
        // enumeration order, which need not be key 0. With an empty injurer it holds the attacker
        // alone.
        PvpScene.i.fengGous.Clear();
        PvpScene.i.fengGous.Add(attacker.id);
        foreach (KeyValuePair<int, IDTransform> kv in injurer)
        {
            PvpScene.i.fengGous.Add(kv.Value.id);
            break;
        }
        var tmpAI = attacker.tf.GetComponent<BattleAI>();
        if (tmpAI != null)
        {
            foreach (KeyValuePair<int, IDTransform> kv in injurer)
            {
                int injurerIndex = kv.Key;
                // The index argument to PlayPreAnim is null here; the target key reaches the hit
                // through the captured injurerIndex in the callback.
                Global.i.StartCoroutine(tmpAI.PlayPreAnim("attack_pai", WrapMode.Once, 0.5f, (val) =>
                {
                    PvpScene.i.LoadEffect("battle/Particle/HengSao", attacker, Vector3.zero, Vector3.zero, 0.3f, 0, 0, hitCall, injurerIndex);   
                }, null, true));
            }
        }
    }

    public override bool NeedRunToTarget()
    {
        return true;
    }
}

//孤注一掷
public class GuZhuYiZhi : Skill
{
    public GuZhuYiZhi()
    {

    }

    /// <summary>
    /// Strikes each target in turn with a staggered animation start, taking names from attSkill by
    /// position.
    /// </summary>
    public override void UseSkill(IDTransform attacker, Dictionary<int, IDTransform> injurer, HitCallBack hitCall)
    {
        Debug.Log("孤注一掷");
        if (injurer.ContainsKey(0))
        {
            attacker.tf.LookAt(injurer[0].tf);
            injurer[0].tf.LookAt(attacker.tf);
        }
        // Indexed by target count, so injurer may hold at most three entries; a fourth would read
        // attSkill[3] and throw IndexOutOfRangeException.
        string[] attSkill = new string[]{
			"attack_nao_left",
			"attack_nao_right",
			"attack_nao_left",
		};
        var tmpAI = attacker.tf.GetComponent<BattleAI>();
        if (tmpAI != null)
        {
            int index = 0;
            float interval = 0.0f;
            foreach (KeyValuePair<int, IDTransform> kv in injurer)
            {
                int injurerIndex = kv.Key;
                Global.i.StartCoroutine(tmpAI.PlayPreAnim(attSkill[index], WrapMode.Once, 3f, interval, hitCall, injurerIndex));
                // Starts are staggered by 0.6 seconds: three targets begin at 0, 0.6 and 1.2 with
                // left, right and left animations.
                interval += 0.6f;
                index++;
            }
        }
    }

    public override bool NeedShiHou()
    {
        return true;
    }

    public override bool NeedRunToTarget()
    {
        return true;
    }
}

public class HeLuSiZhiYan : Skill
{
    public HeLuSiZhiYan()
    {

    }

    /// <summary>
    /// Puts the scene into HeLuSiZhiYan mode and stores everything the scene needs to fire later
    /// hits itself; injurer and hitCall are unused here. Without a BattleAI on the attacker, no
    /// state changes at all.
    /// </summary>
    public override void UseSkill(IDTransform attacker, Dictionary<int, IDTransform> injurer, HitCallBack hitCall)
    {
        Debug.Log("HeLuSiZhiYan");
        var tmpAI = attacker.tf.GetComponent<BattleAI>();
        if (tmpAI != null)
        {
            Global.i.StartCoroutine(tmpAI.PlayPreAnim("attack_nao_left", WrapMode.Once));
            // The eye position must be set before LoadEffect, which places the eye effect at that
            // point on the scene transform for the buff's duration.
            PvpScene.i.HeLuSiEyePos = Vector3.up * 100f;
            PvpScene.i.LoadEffect("battle/Particle/" + SkillTable.HeLuSiZhiYan.ToString(), PvpScene.i.sceneTransId, PvpScene.i.HeLuSiEyePos, Vector3.zero, BattleDataCons.buffTable[BuffTable.HeLuSiZhiYan].duration);
            PvpScene.i.isInHeLuSiZhiYan = true;
            PvpScene.i.heLuSiOwner = attacker.tf;
            PvpScene.i.heLuSiOwnerId = attacker.id;
            // Stores this instance's HeLuSiHit as the scene's hit delegate, so later hits use this
            // object rather than the static scene.
            PvpScene.i.heLuSiHit = HeLuSiHit;
            PvpScene.i.HeLuSiGroup = PvpScene.i.GetGroup(attacker.id);
            PvpScene.i.UpdateBoutUiData();
        }
    }

    /// <summary>
    /// val must be a boxed Vector3 target point, or the cast throws InvalidCastException. hitCall
    /// and param pass unchanged to the weapon, so the hit fires when it arrives.
    /// </summary>
    public void HeLuSiHit(object val, HitCallBack hitCall, object param)
    {
        PvpScene.i.LoadWeapon(0.0f, "battle/Particle/HeLuSiWeapon", PvpScene.i.sceneTransId, null, (Vector3)val, 0.5f, hitCall, param);
        SoundManager.Instance.PlaySound("helusizhiyan");
    }
}

//横扫
public class HengSao : Skill
{
    public HengSao()
    {

    }

    /// <summary>
    /// Only changes NeedRunToTarget; UseSkill comes from Skill.
    /// </summary>
    public override bool NeedRunToTarget()
    {
        return true;
    }
}

//幻象
public class HuanXiang : Skill
{
    public HuanXiang()
    {

    }

    /// <summary>
    /// Plays an attack animation when possible, always starts a Self summon and refreshes the UI;
    /// no hit is reported.
    /// </summary>
    public override void UseSkill(IDTransform attacker, Dictionary<int, IDTransform> injurer, HitCallBack hitCall)
    {
        Debug.Log("幻象");
        BattleAI tmpAI = attacker.tf.GetComponent<BattleAI>();
        if (tmpAI != null)
        {
            Global.i.StartCoroutine(tmpAI.PlayPreAnim("attack_nao_right", WrapMode.Once));
        }
        Global.i.StartCoroutine(PvpScene.i.CreateSummoned(SummonedType.Self));
        PvpScene.i.UpdateBoutUiData();
    }
}

/// <summary>
/// Adds no overrides, so every call goes to Skill's own members.
/// </summary>
public class HunZhiYan : Skill
{
    public HunZhiYan()
    {

    }
}

//金骨
public class JinGu : Skill
{
    /// <summary>
    /// Adds no overrides, so every call goes to Skill's own members.
    /// </summary>
    public JinGu()
    {

    }
}

//恐惧咆哮
public class KongJuPaoXiao : Skill
{
    public KongJuPaoXiao()
    {

    }

    /// <summary>
    /// Each target's hit rides on its own roar effect, loaded even when the attacker has no
    /// BattleAI.
    /// </summary>
    public override void UseSkill(IDTransform attacker, Dictionary<int, IDTransform> injurer, HitCallBack hitCall)
    {
        Debug.Log("恐惧咆哮");
        if (injurer.ContainsKey(0))
        {
            attacker.tf.LookAt(injurer[0].tf);
            injurer[0].tf.LookAt(attacker.tf);
        }
        var tmpAI = attacker.tf.GetComponent<BattleAI>();
        if (tmpAI != null)
        {
            Global.i.StartCoroutine(tmpAI.PlayPreAnim("shi_hou", WrapMode.Once));
        }
        BattleGroup group = PvpScene.i.GetGroup(attacker.id);
        string effectPath = string.Empty;
        // Friend-group attackers use the Left roar effect; any other group gets Right.
        if (group == BattleGroup.Friend)
        {
            effectPath = "battle/Particle/PaoXiao_Left";
        }
        else
        {
            effectPath = "battle/Particle/PaoXiao_Right";
        }

        foreach (KeyValuePair<int, IDTransform> kv in injurer)
        {
            int injurerIndex = kv.Key;
            // The effect sits 50 units forward and 20 up from the attacker, one copy per target.
            PvpScene.i.LoadEffect(effectPath, attacker, Vector3.forward * 50f + Vector3.up * 20f, Vector3.zero, 2, 0, 0, hitCall, injurerIndex);
        }
    }
}

//狂战本色
public class KuangZhanBenSe : Skill
{
    public KuangZhanBenSe()
    {

    }

    public override void UseSkill(IDTransform attacker, Dictionary<int, IDTransform> injurer, HitCallBack hitCall)
    {
        Debug.Log("狂战本色");
        var tmpAI = attacker.tf.GetComponent<BattleAI>();
        if (tmpAI != null)
        {
            // A draw of 0 picks the left animation and anything else the right; only one animation
            // plays for the whole skill.
            int index = CommonUtils.GetRandomInt(2);
            if (index == 0)
            {
                Global.i.StartCoroutine(tmpAI.PlayPreAnim("attack_nao_left", WrapMode.Once));
            }
            else
            {
                Global.i.StartCoroutine(tmpAI.PlayPreAnim("attack_nao_right", WrapMode.Once));
            }
        }
        foreach (KeyValuePair<int, IDTransform> kv in injurer)
        {
            int injurerIndex = kv.Key;
            // The attacker effect loads once per target, so with three targets three copies
            // appear.
            PvpScene.i.LoadEffect("battle/Particle/KuangZhanBenSe", attacker, Vector3.zero, Vector3.zero, 0.5f, 3f, 0, 0, null, null);
            // Hits fire immediately and without a null check, so hitCall must not be null whenever
            // injurer has entries.
            hitCall(injurerIndex);
        }
        PvpScene.i.UpdateBoutUiData();
    }
}

//傀儡咒术
public class KuiLeiZhouShu : Skill
{
    public KuiLeiZhouShu()
    {

    }

    /// <summary>
    /// Copies anmLength from the skill table entry for skillName; when the table lacks that key,
    /// anmLength keeps whatever value it already had.
    /// </summary>
    public override void Init(SkillTable skillName)
    {
        if (BattleDataCons.skillTable.ContainsKey(skillName))
        {
            Debug.Log("BattleDataCons.skillTable[this.id].anmLength:  " + BattleDataCons.skillTable[skillName].anmLength);
            anmLength = BattleDataCons.skillTable[skillName].anmLength;
        }
    }

    public override void UseSkill(IDTransform attacker, Dictionary<int, IDTransform> injurer, HitCallBack hitCall)
    {
        Debug.Log("傀儡咒术");
        if (injurer.ContainsKey(0))
        {
            attacker.tf.LookAt(injurer[0].tf);
            injurer[0].tf.LookAt(attacker.tf);
        }
        // tmpAI is used without a null check, so an attacker with no BattleAI throws
        // NullReferenceException as soon as injurer has an entry.
        var tmpAI = attacker.tf.GetComponent<BattleAI>();
        float interval = 0.0f;
        foreach (KeyValuePair<int, IDTransform> kv in injurer)
        {
            int injurerIndex = kv.Key;
            IDTransform ijtf = kv.Value;
            // Each target gets a zu_zhou animation that sends the toy object 30 units forward,
            // with flight time 2 * PVP_FLY_TIME. Its callback shows the cast and impact effects,
            // and the impact effect carries the hit.
            Global.i.StartCoroutine(tmpAI.PlayPreAnim("zu_zhou", WrapMode.Once, 1, interval, "ItemRes/toy/20310000", attacker, Vector3.forward * 30f, 2 * BattleDataCons.PVP_FLY_TIME, 0, 0, (val) =>
            {
                PvpScene.i.LoadEffect("battle/Particle/kuilei_attected", attacker, Vector3.forward * 30, Vector3.zero, 0, 1f, 0, 0, null, null);
                PvpScene.i.LoadEffect("battle/Particle/KuiLeiZhouShu_attected", ijtf, Vector3.zero, Vector3.zero, 0.5f, 0.5f, 0, 0, hitCall, injurerIndex);
                SoundManager.Instance.PlaySound("zhaohuan");
            }));
            // Later targets start later: if PVP_FLY_TIME were 0.5, targets would begin at 0, 1.05
            // and 2.1 seconds, each with a 1.0 second flight.
            interval += 2.1f * BattleDataCons.PVP_FLY_TIME;
        }
    }

    public override bool NeedRunToTarget()
    {
        return false;
    }
}

//猎人陷阱
public class LieRenXianJing : Skill
{
    public LieRenXianJing()
    {

    }

    /// <summary>
    /// Each target gets its own attack_nao_right start carrying its hit; with no BattleAI nothing
    /// is hit.
    /// </summary>
    public override void UseSkill(IDTransform attacker, Dictionary<int, IDTransform> injurer, HitCallBack hitCall)
    {
        Debug.Log("猎人陷阱");
        if (injurer.ContainsKey(0))
        {
            attacker.tf.LookAt(injurer[0].tf);
            injurer[0].tf.LookAt(attacker.tf);
        }
        var tmpAI = attacker.tf.GetComponent<BattleAI>();
        foreach (KeyValuePair<int, IDTransform> kv in injurer)
        {
            int injurerIndex = kv.Key;
            if (tmpAI != null)
            {
                Global.i.StartCoroutine(tmpAI.PlayPreAnim("attack_nao_right", WrapMode.Once, 1f, hitCall, injurerIndex, true));
            }
        }
    }
}

//猛虎一击
public class MengHuYiJi : Skill
{
    public MengHuYiJi()
    {

    }

    public override void UseSkill(IDTransform attacker, Dictionary<int, IDTransform> injurer, HitCallBack hitCall)
    {
        Debug.Log("猛虎一击");
        // Transform names ordered from Bip01 down to Bip01 R Hand, a parent-to-child chain, passed
        // to the LoadEffect overload that takes names instead of an offset.
        string[] attachObjShou = new string[9]{
			"Bip01",
			"Bip01 Pelvis",
			"Bip01 Spine",
			"Bip01 Spine1",
			"Bip01 Neck",
			"Bip01 R Clavicle",
			"Bip01 R UpperArm",
			"Bip01 R Forearm",
			"Bip01 R Hand"
		};
        if (injurer.ContainsKey(0))
        {
            attacker.tf.LookAt(injurer[0].tf);
            injurer[0].tf.LookAt(attacker.tf);
        }
        // Needs no BattleAI; both attacker effects load unconditionally.
        PvpScene.i.LoadEffect("battle/Particle/MengHuYiJi_shou", attacker, attachObjShou, Vector3.zero, 2);
        PvpScene.i.LoadEffect("battle/Particle/MengHuYiJi_body", attacker, Vector3.zero, Vector3.zero, 2);
        foreach (KeyValuePair<int, IDTransform> kv in injurer)
        {
            int injurerIndex = kv.Key;
            IDTransform ijtf = kv.Value;
            // The hit effect's delay is PVP_RUN_TIME minus 0.7: a run time of 1.5 gives 0.8. Each
            // target is hit when its own effect fires.
            PvpScene.i.LoadEffect("battle/Particle/MengHuYiJi_attacked", ijtf, Vector3.zero, Vector3.zero, BattleDataCons.PVP_RUN_TIME - 0.7f, 1f, 0, 0, hitCall, injurerIndex);
        }
    }

    /// <summary>
    /// Run, jump and no trail are declared together; callers read these flags to move the attacker
    /// before UseSkill's effects land.
    /// </summary>
    public override bool NeedRunToTarget()
    {
        return true;
    }

    public override bool NeedShowTrail()
    {
        return false;
    }

    public override bool NeedJumpToTarget()
    {
        return true;
    }
}

//蘑菇孢子
public class MoGuBaoZi : Skill
{
    public MoGuBaoZi()
    {

    }

    /// <summary>
    /// A target's hit takes three chained stages: a small mushroom weapon reaches the target, that
    /// mushroom plays its own throw animation, then the spore effect fires hitCall.
    /// </summary>
    public override void UseSkill(IDTransform attacker, Dictionary<int, IDTransform> injurer, HitCallBack hitCall)
    {
        Debug.Log("MoGuBaoZi");
        var tmpAI = attacker.tf.GetComponent<BattleAI>();
        if (injurer.ContainsKey(0))
        {
            attacker.tf.LookAt(injurer[0].tf);
            injurer[0].tf.LookAt(attacker.tf);
        }
        if (tmpAI != null)
        {
            foreach (KeyValuePair<int, IDTransform> kv in injurer)
            {
                int injurerIndex = kv.Key;
                IDTransform ijtf = kv.Value;
                Global.i.StartCoroutine(tmpAI.PlayPreAnim("attack_throw", WrapMode.Once));
                // The weapon lands on the target's localPosition after a 0.5 delay, and its
                // callback continues the chain.
                PvpScene.i.LoadWeapon(0.5f, "characters/JunWang/JunWangSmall1", PvpScene.i.sceneTransId, ijtf, kv.Value.tf.localPosition, 0.2f, (val) =>
                {
                    // If the scene holds no small mushroom under this target's id, the chain stops
                    // and this target is never hit.
                    if (PvpScene.i.smallMoGuTf.ContainsKey(ijtf.id))
                    {
                        GameObject go = PvpScene.i.smallMoGuTf[ijtf.id].gameObject;
                        BattleAI subAI = go.transform.GetComponent<BattleAI>();
                        if (subAI == null)
                        {
                            // Gives the small mushroom a BattleAI on first use so it can play
                            // attack_throw.
                            go.AddComponent<BattleAI>();
                            subAI = go.GetComponent<BattleAI>();
                        }
                        if (subAI != null)
                        {
                            SoundManager.Instance.PlaySound("mogubaozi");
                            Global.i.StartCoroutine(subAI.PlayPreAnim("attack_throw", WrapMode.Once, 0.9f, (trans) =>
                            {
                                Debug.Log("calc index:" + injurerIndex);
                                // The spore effect lasts as long as the MoGuBaoZi buff and carries
                                // this target's hit.
                                PvpScene.i.LoadEffect("battle/Particle/MoGuBaoZi", ijtf, Vector3.zero, Vector3.zero, 0, BattleDataCons.buffTable[BuffTable.MoGuBaoZi].duration, 0, hitCall, injurerIndex);
                                // The mushroom is destroyed and its entry removed together, so a
                                // later lookup for this id never finds a destroyed object.
                                GameObject.Destroy(PvpScene.i.smallMoGuTf[ijtf.id].gameObject);
                                PvpScene.i.smallMoGuTf.Remove(ijtf.id);
                            }, null, true));
                        }
                    }
                });
            }
        }
    }
}

//尼洛合的增力
public class NiLuoHeDeZengLi : Skill
{
    public NiLuoHeDeZengLi()
    {

    }

    /// <summary>
    /// The attacker effect plays regardless, but target effects and hits need a BattleAI on the
    /// attacker.
    /// </summary>
    public override void UseSkill(IDTransform attacker, Dictionary<int, IDTransform> injurer, HitCallBack hitCall)
    {
        Debug.Log("NiLuoHeDeZengLi");
        var tmpAI = attacker.tf.GetComponent<BattleAI>();
        if (injurer.ContainsKey(0))
        {
            attacker.tf.LookAt(injurer[0].tf);
            injurer[0].tf.LookAt(attacker.tf);
        }
        PvpScene.i.LoadEffect("battle/Particle/NiLuoHeDeZengLi", attacker, Vector3.zero, Vector3.zero, 0, 2f, 0, 0, null, null);
        if (tmpAI != null)
        {
            Global.i.StartCoroutine(tmpAI.PlayPreAnim("attack_nao_left", WrapMode.Once));
            foreach (KeyValuePair<int, IDTransform> kv in injurer)
            {
                int injurerIndex = kv.Key;
                IDTransform ijtf = kv.Value;
                // Each target's effect lasts as long as the NiLuoHeDeZengLi buff and carries that
                // target's hit.
                PvpScene.i.LoadEffect("battle/Particle/NiLuoHeDeZengLi_attacked", ijtf, Vector3.zero, Vector3.zero, BattleDataCons.buffTable[BuffTable.NiLuoHeDeZengLi].duration, 0, 0, hitCall, injurerIndex);
            }
        }
    }
}

//被动技能
public class NoEffectSkill : Skill
{
    public NoEffectSkill()
    {

    }

    /// <summary>
    /// Only logs; hitCall is never invoked, so no target is hit.
    /// </summary>
    public override void UseSkill(IDTransform attacker, Dictionary<int, IDTransform> injurer, HitCallBack hitCall)
    {
        Debug.Log("无特效被动技能");
    }
}

/// <summary>
/// Adds no overrides, so every call goes to Skill's own members.
/// </summary>
public class NoneSkill : Skill
{
    public NoneSkill()
    {

    }
}

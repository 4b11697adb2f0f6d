/*
 * Runs the basic attack for each injurer. The attack is picked by whether the attacker is a boss
 * (keyed by the hundreds digit of its index), a summoned creature other than Self, or an ordinary
 * cat. hitCall and the injurer key are handed to the chosen animation or effect call, which fires
 * them later. Init copies the animation length from the skill table. The attacker needs a
 * BattleAI, or no attack plays.
 */
using UnityEngine;
using System.Collections.Generic;

public class PuTongGongJi : Skill
{
	
	public PuTongGongJi(){
	}
	
	/// <summary>
	/// anmLength is set only when skillTable has an entry for skillName; otherwise the inherited
	/// value stays as it was.
	/// </summary>
	public override void Init(SkillTable skillName){
		if(BattleDataCons.skillTable.ContainsKey(skillName)){
			Debug.Log("BattleDataCons.skillTable[this.id].anmLength:  " + BattleDataCons.skillTable[skillName].anmLength);
			anmLength = BattleDataCons.skillTable[skillName].anmLength;
		}
	}
	
	public override void UseSkill(IDTransform attacker, System.Collections.Generic.Dictionary<int,IDTransform> injurer,HitCallBack hitCall){
		Debug.Log(attacker.ToString() + "  普通攻击");
		// Key 0 is the primary target: attacker and target turn to face each other only when that
		// key exists, and other targets are never faced.
		if(injurer.ContainsKey(0)){
			attacker.tf.LookAt(injurer[0].tf);
			injurer[0].tf.LookAt(attacker.tf);
		}
		BattleAI at = attacker.tf.GetComponent<BattleAI>();
		// Without a BattleAI the method returns right after the facing step, so no animation,
		// effect or hit callback runs for any target.
		if(at == null){
			return;
		}
		foreach(KeyValuePair<int,IDTransform> kv in injurer){
			int index = kv.Key;
			IDTransform target = kv.Value;
			// For a non-negative index this is the hundreds digit, e.g. index 312 gives 312 / 100
			// = 3.
			int bossType = attacker.id.index / 100;
			// Type 2 bosses skip this branch and, unless summoned, take the ordinary random attack
			// below. A boss with index below 100 (type 0) enters here but matches no case, so
			// nothing plays for it.
			if(attacker.id.IsBoss && bossType != 2){
				if(bossType == 1){
					// The throw lands 10 units ahead of the target and 10 units up, along the
					// target's own axes.
					Vector3 throwPos = target.tf.localPosition + target.tf.forward * 10f + target.tf.up * 10f;
					Global.i.StartCoroutine(at.PlayPreAnim("attack_throw",WrapMode.Once,0.5f,0f,attacker,"battle/Particle/DiuNaiLao",Vector3.zero,BattleDataCons.PVP_FLY_TIME,0,false,true,throwPos,hitCall,index));
				}else if(bossType == 3 || bossType == 4){
					Global.i.StartCoroutine(at.PlayPreAnim("attack_nao_right",WrapMode.Once,0.6f,hitCall,index,true));
				}else if(bossType == 5){
					Global.i.StartCoroutine(at.PlayPreAnim("attack_pen_du",WrapMode.Once));
					PvpScene.i.LoadWeapon(0.5f,"battle/Particle/PenDu",attacker,null,target.tf.localPosition + target.tf.forward * 10f,BattleDataCons.PVP_FLY_TIME,hitCall,index);
				}else if(bossType > 5){
					Global.i.StartCoroutine(at.PlayPreAnim("attack_pai",WrapMode.Once,0.6f,delegate(object param){
						PvpScene.i.LoadEffect("battle/Particle/HengSao",attacker,Vector3.zero,Vector3.zero,0.3f,0,false,hitCall,index);
					},null,true));
				}
			}else if(attacker.id.IsSummoned && attacker.id.summonedType != SummonedType.Self){
				if(attacker.id.summonedType == SummonedType.CatPhantom){
					Debug.Log("远古猫灵普通攻击···················································");
					Global.i.StartCoroutine(at.PlayPreAnim("attack_pai",WrapMode.Once));
					PvpScene.i.LoadEffect("battle/Particle/MaoLingAttack",attacker,Vector3.zero,Vector3.zero,0f,3f,false);
					PvpScene.i.LoadEffect("battle/Particle/MaoLingTargetAttacket",target,Vector3.zero,Vector3.zero,0.8f,0.5f,false,0,hitCall,index);
				}else if(attacker.id.summonedType == SummonedType.ShiPaiKe){
					Global.i.StartCoroutine(at.PlayPreAnim("attack_pai",WrapMode.Once,0.6f,hitCall,index,true));
				}
			}else{
				// A value of 0 or 1 picks the left or right claw; any other value falls to the
				// bite.
				int attackType = CommonUtils.GetRandomInt(3);
				if(attackType == 0 || attackType == 1){
					string anmName = attackType == 0 ? "attack_nao_left" : "attack_nao_right";
					// The callback forwards to hitCall first. It then adds the ShiXueGongJi hit
					// effect on the target if the attacker holds that buff when the callback runs.
					Global.i.StartCoroutine(at.PlayPreAnim(anmName,WrapMode.Once,0.6f,delegate(object val){
						hitCall.Invoke(val);
						if(PvpScene.i.AttackerHasBuff(attacker.id,BuffTable.ShiXueGongJi)){
							PvpScene.i.LoadEffect("battle/Particle/ShiXueGongJi_attacked",target,Vector3.zero,Vector3.zero,2f,0,false);
						}
					},index,true));
					// The ZhuaHen claw mark loads only without the buff, so the buffed and plain
					// claw marks never both appear.
					if(!PvpScene.i.AttackerHasBuff(attacker.id,BuffTable.ShiXueGongJi)){
						PvpScene.i.LoadEffect("battle/Particle/ZhuaHen",target,Vector3.one * 20f,Vector3.zero,0.5f,0.5f,false);
					}
				}else{
					Global.i.StartCoroutine(at.PlayPreAnim("bite",WrapMode.Once,0.6f,hitCall,index,true));
				}
				// Buffed claw attacks also get a side-specific effect on the attacker; the bite
				// gets none.
				if(PvpScene.i.AttackerHasBuff(attacker.id,BuffTable.ShiXueGongJi)){
					if(attackType == 0){
						PvpScene.i.LoadEffect("battle/Particle/ShiXueGongJi_left",attacker,Vector3.zero,Vector3.zero,0f,1f,false);
					}else if(attackType == 1){
						PvpScene.i.LoadEffect("battle/Particle/ShiXueGongJi_right",attacker,Vector3.zero,Vector3.zero,0f,1f,false);
					}
				}
			}
		}
	}
	
	public override bool NeedRunToTarget()
	{
		return true;
	}
}

/*
 * Applies the ShiXueGongJi buff. Init copies the animation length from the skill table. UseSkill
 * plays a random claw animation on the attacker, loads one effect per injurer using the buff
 * duration with hitCall and the key, then refreshes the bout UI. PuTongGongJi checks this buff to
 * change its claw effects.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShiXueGongJi : Skill
{
	
	public ShiXueGongJi(){
	}
	
	public override void Init(SkillTable skillName){
		if(BattleDataCons.skillTable.ContainsKey(skillName)){
			Debug.Log("BattleDataCons.skillTable[this.id].anmLength:  " + BattleDataCons.skillTable[skillName].anmLength);
			anmLength = BattleDataCons.skillTable[skillName].anmLength;
		}
	}
	
	public override void UseSkill(IDTransform attacker, System.Collections.Generic.Dictionary<int,IDTransform> injurer,HitCallBack hitCall){
		Debug.Log("嗜血攻击");
		BattleAI at = attacker.tf.GetComponent<BattleAI>();
		if(at != null){
			// A result of 0 picks the left claw; any other value picks the right.
			string anmName = CommonUtils.GetRandomInt(2) == 0 ? "attack_nao_left" : "attack_nao_right";
			Global.i.StartCoroutine(at.PlayPreAnim(anmName,WrapMode.Once));
		}
		foreach(KeyValuePair<int,IDTransform> kv in injurer){
			int index = kv.Key;
			PvpScene.i.LoadEffect("battle/Particle/" + SkillTable.ShiXueGongJi.ToString(),attacker,Vector3.zero,Vector3.zero,0f,BattleDataCons.buffTable[BuffTable.ShiXueGongJi].duration,false,hitCall,index);
		}
		PvpScene.i.UpdateBoutUiData();
	}
	
	/// <summary>
	/// Unlike PuTongGongJi, this skill reports no run to the target.
	/// </summary>
	public override bool NeedRunToTarget()
	{
		return false;
	}
}

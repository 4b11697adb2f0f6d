/*
 * Faces key 0. With a BattleAI, it plays the left claw and a _1 effect on the attacker, then loads
 * a _2 effect on each injurer that carries hitCall and the key. Without a BattleAI, no effect or
 * hit is produced.
 */
using UnityEngine;
using System.Collections.Generic;

public class WuJinZheMo : Skill
{
	
	public WuJinZheMo(){
	}
	
	public override void UseSkill(IDTransform attacker, System.Collections.Generic.Dictionary<int,IDTransform> injurer,HitCallBack hitCall){
		Debug.Log("无尽折磨");
		if(injurer.ContainsKey(0)){
			attacker.tf.LookAt(injurer[0].tf);
			injurer[0].tf.LookAt(attacker.tf);
		}
		BattleAI at = attacker.tf.GetComponent<BattleAI>();
		if(at != null){
			Global.i.StartCoroutine(at.PlayPreAnim("attack_nao_left",WrapMode.Once));
			PvpScene.i.LoadEffect("battle/Particle/" + SkillTable.WuJinZheMo.ToString() + "_1",attacker,Vector3.zero,Vector3.zero,1.5f,0,false);
			// This matches the 1.5 passed for the attacker's _1 effect and stays the same for
			// every target.
			float delayTime = 1.5f;
			foreach(KeyValuePair<int,IDTransform> kv in injurer){
				int index = kv.Key;
				IDTransform ijid = kv.Value;
				PvpScene.i.LoadEffect("battle/Particle/" + SkillTable.WuJinZheMo.ToString() + "_2",ijid,Vector3.zero,Vector3.zero,delayTime,1.5f,false,0,hitCall,index);
			}
		}
	}
}

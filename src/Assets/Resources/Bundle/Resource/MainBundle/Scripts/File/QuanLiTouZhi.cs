/*
 * If the attacker has a BattleAI, starts one attack_throw per injurer, each throwing DiuNaiLao at
 * that injurer's position with hitCall and the key; without one, nothing happens.
 */
using UnityEngine;
using System.Collections.Generic;

public class QuanLiTouZhi : Skill
{
	
	public QuanLiTouZhi(){
	}
	
	public override void UseSkill(IDTransform attacker, System.Collections.Generic.Dictionary<int,IDTransform> injurer,HitCallBack hitCall){
        Debug.Log("全力投掷");
		BattleAI at = attacker.tf.GetComponent<BattleAI>();
		if(at != null){
			float delayTime = 0;
			foreach(KeyValuePair<int,IDTransform> kv in injurer){
				int index = kv.Key;
				IDTransform ijid = kv.Value;
					Global.i.StartCoroutine(at.PlayPreAnim("attack_throw",WrapMode.Once,0.5f,delayTime,attacker,"battle/Particle/DiuNaiLao",Vector3.zero,BattleDataCons.PVP_FLY_TIME, 0, false,true,ijid.tf.localPosition,hitCall,index));
				// This staggers the throws. For example, if PVP_FLY_TIME were 1, the delays would
				// be 0, 1.1 and 2.2.
				delayTime += BattleDataCons.PVP_FLY_TIME + 0.1f;
			}
		}
	}
}

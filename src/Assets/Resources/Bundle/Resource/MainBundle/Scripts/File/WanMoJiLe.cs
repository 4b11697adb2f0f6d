/*
 * Faces key 0 and, if the attacker has a BattleAI, loads a WanMoJiLe effect on the attacker per
 * injurer, each carrying hitCall and the key. NeedShiHou reports true.
 */
using UnityEngine;
using System.Collections.Generic;

public class WanMoJiLe : Skill
{
	public WanMoJiLe(){
	}
	
	public override void UseSkill(IDTransform attacker, System.Collections.Generic.Dictionary<int,IDTransform> injurer,HitCallBack hitCall){
		Debug.Log("WanMoJiLe");
		if(injurer.ContainsKey(0)){
			attacker.tf.LookAt(injurer[0].tf);
			injurer[0].tf.LookAt(attacker.tf);
		}
		BattleAI at = attacker.tf.GetComponent<BattleAI>();
		
		if (at != null) {
			foreach(KeyValuePair<int,IDTransform> kv in injurer){
				int index = kv.Key;
				// attack_pai is started once per injurer, not once per cast.
				Global.i.StartCoroutine(at.PlayPreAnim("attack_pai",WrapMode.Once));
		        PvpScene.i.LoadEffect("battle/Particle/WanMoJiLe",attacker,Vector3.zero,Vector3.zero,1f,2f,false,0,hitCall,index);
			}
        }
		
	}


    public override bool NeedShiHou()
    {
        return true;
    }

}

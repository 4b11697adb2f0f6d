/*
 * Places a QiangLiHuiFu effect in the scene 25 units in front of the attacker, using the
 * attacker's rotation, and plays eat if the attacker has a BattleAI. It then loads the same effect
 * on the attacker once per injurer, each carrying hitCall and the key.
 */
using UnityEngine;
using System.Collections.Generic;

public class QiangLiHuiFu : Skill
{
	
	public QiangLiHuiFu(){
	}
	
	public override void UseSkill(IDTransform attacker, System.Collections.Generic.Dictionary<int,IDTransform> injurer,HitCallBack hitCall){
		Debug.Log("强力回复");
		string tarPath = "battle/Particle/QiangLiHuiFu";
		PvpScene.i.LoadEffect(tarPath,PvpScene.i.sceneTransId,attacker.tf.localPosition + attacker.tf.forward * 25f,attacker.tf.localEulerAngles,3f,0,false);
		BattleAI at = attacker.tf.GetComponent<BattleAI>();
		if(at != null){
			Global.i.StartCoroutine(at.PlayPreAnim("eat",WrapMode.Once));
		}
		foreach(KeyValuePair<int,IDTransform> kv in injurer){
			int index = kv.Key;
			PvpScene.i.LoadEffect(tarPath,attacker,Vector3.zero,Vector3.zero,1f,2f,false,0,hitCall,index);
		}
	}
}

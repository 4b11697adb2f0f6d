/*
 * Faces key 0, plays attack_throw1 on the attacker and sends a TiaoDou weapon at each injurer.
 * When the weapon arrives, a TiaoDou effect appears in the scene 20 units in front of the target,
 * and the target's eat animation runs with hitCall and the key.
 */
using UnityEngine;
using System.Collections.Generic;

public class TiaoDou : Skill
{
	
	public TiaoDou(){
	}
	
	public override void UseSkill(IDTransform attacker, System.Collections.Generic.Dictionary<int,IDTransform> injurer,HitCallBack hitCall){
        Debug.Log("挑逗");
		string tarPath = string.Empty;
		if(injurer.ContainsKey(0)){
			attacker.tf.LookAt(injurer[0].tf);
			injurer[0].tf.LookAt(attacker.tf);
		}
        tarPath = "battle/Particle/TiaoDou";
		BattleAI at = attacker.tf.GetComponent<BattleAI>();
		if(at != null){
			Global.i.StartCoroutine(at.PlayPreAnim("attack_throw1",WrapMode.Once));
		}
		// The same 0.9 goes to every target's eat animation.
		float delayTime = 0.9f;
		foreach(KeyValuePair<int,IDTransform> kv in injurer){
			int index = kv.Key;
			IDTransform ijtf = kv.Value;
			BattleAI ijba = ijtf.tf.GetComponent<BattleAI>();
			PvpScene.i.LoadWeapon(0.5f,tarPath,attacker,ijtf,ijtf.tf.localPosition + ijtf.tf.forward * 10,BattleDataCons.PVP_RUN_TIME,delegate(object param){
				PvpScene.i.LoadEffect(tarPath,PvpScene.i.sceneTransId,ijtf.tf.forward * 20 + ijtf.tf.localPosition,Vector3.zero,2f,0,false);
				// ijba is used with no null check, so each injurer needs a BattleAI.
				Global.i.StartCoroutine(ijba.PlayPreAnim("eat",WrapMode.Once,delayTime,hitCall,index,true));
			},null);
		}
    }

}

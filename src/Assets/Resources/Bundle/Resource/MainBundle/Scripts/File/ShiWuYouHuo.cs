/*
 * Faces key 0, plays the attacker's left claw and launches a ShiWuYouHuo weapon at each injurer.
 * When the weapon arrives, a scene effect appears 20 units in front of the target and the target's
 * eat animation starts. The _attacked effect, which carries hitCall and the key, loads only in
 * eat's callback.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShiWuYouHuo : Skill
{
	
	public ShiWuYouHuo(){
	}
	
	public override void UseSkill(IDTransform attacker, System.Collections.Generic.Dictionary<int,IDTransform> injurer,HitCallBack hitCall){
		Debug.Log("食物诱惑");
		string tarPath = string.Empty;
		if(injurer.ContainsKey(0)){
			attacker.tf.LookAt(injurer[0].tf);
			injurer[0].tf.LookAt(attacker.tf);
		}
		tarPath = "battle/Particle/ShiWuYouHuo";
		BattleAI at = attacker.tf.GetComponent<BattleAI>();
		if(at != null){
			Global.i.StartCoroutine(at.PlayPreAnim("attack_nao_left",WrapMode.Once));
		}
		// The same 0.9 goes to every target's eat animation; it is not increased per target.
		float delayTime = 0.9f;
		foreach(KeyValuePair<int,IDTransform> kv in injurer){
			int index = kv.Key;
			IDTransform ijtf = kv.Value;
			BattleAI ijba = ijtf.tf.GetComponent<BattleAI>();
			// The weapon aims 10 units in front of the target along its forward axis.
			PvpScene.i.LoadWeapon(0.5f,tarPath,attacker,ijtf,ijtf.tf.localPosition + ijtf.tf.forward * 10f,BattleDataCons.PVP_RUN_TIME,delegate(object param){
				PvpScene.i.LoadEffect(tarPath,PvpScene.i.sceneTransId,ijtf.tf.forward * 20f + ijtf.tf.localPosition,Vector3.zero,2f,0,false);
				Global.i.StartCoroutine(ijba.PlayPreAnim("eat",WrapMode.Once,delayTime,delegate(object param1) {
					// The _attacked effect uses the ShiWuYouHuo buff duration from buffTable.
					PvpScene.i.LoadEffect(tarPath + "_attacked",ijtf,Vector3.zero,Vector3.zero,0f,BattleDataCons.buffTable[BuffTable.ShiWuYouHuo].duration,false,hitCall,index);
				},null,true));
			},null);
		}
	}
}

/*
 * Faces key 0, plays the left claw and throws a ZhaDan weapon at each injurer's position. The
 * weapon's callback loads the TouZhiZhaDan blast at the hit position it receives. The blast's
 * callback plays the baozha sound and then calls hitCall with the key.
 */
using UnityEngine;
using System.Collections.Generic;

public class TouZhiZhaDan : Skill
{
	
	public TouZhiZhaDan(){
	}
	
	public override void UseSkill(IDTransform attacker, System.Collections.Generic.Dictionary<int,IDTransform> injurer,HitCallBack hitCall){
		Debug.Log("投掷炸弹");
		if(injurer.ContainsKey(0)){
			attacker.tf.LookAt(injurer[0].tf);
			injurer[0].tf.LookAt(attacker.tf);
		}
		string tarPath = "battle/Particle/ZhaDan";
		BattleAI at = attacker.tf.GetComponent<BattleAI>();
		if(at != null){
			Global.i.StartCoroutine(at.PlayPreAnim("attack_nao_left",WrapMode.Once));
		}
		// Every bomb uses the same 0.5 delay, so throws at several targets are not staggered.
		float delayTime = 0.5f;
		foreach(KeyValuePair<int,IDTransform> kv in injurer){
			int index = kv.Key;
			PvpScene.i.LoadWeapon(delayTime,tarPath,attacker,null,kv.Value.tf.localPosition,BattleDataCons.PVP_FLY_TIME,delegate(object hitPos){
				string blastPath = "battle/Particle/TouZhiZhaDan";
				// hitPos is cast to Vector3, so the weapon callback must pass a position.
				PvpScene.i.LoadEffect(blastPath,PvpScene.i.sceneTransId,(Vector3)hitPos,Vector3.zero,0.5f,0,false,delegate(object param){
					SoundManager.Instance.PlaySound("baozha",false);
					hitCall.Invoke(index);
				},index);
			},null);
		}
	}
}

/*
 * Faces key 0 and, with a BattleAI, plays the kiss sound and the se_you animation. In that
 * animation's callback it sends a _kiss weapon at each injurer. On arrival it loads
 * YouHuo_attacked on the target with hitCall and the key.
 */
using UnityEngine;
using System.Collections.Generic;

public class YouHuo : Skill
{
	
	public YouHuo(){
	}
	
	public override void UseSkill(IDTransform attacker, System.Collections.Generic.Dictionary<int,IDTransform> injurer,HitCallBack hitCall){
        Debug.Log("诱惑");
		string tarPath = string.Empty;
		if(injurer.ContainsKey(0)){
			attacker.tf.LookAt(injurer[0].tf);
			injurer[0].tf.LookAt(attacker.tf);
		}
		BattleAI at = attacker.tf.GetComponent<BattleAI>();
		if(at != null){
			// The sound starts before the animation, not in its callback.
			SoundManager.Instance.PlaySound("kiss", false);
			Global.i.StartCoroutine(at.PlayPreAnim("se_you",WrapMode.Once,0.8f,delegate(object param){
				tarPath = "battle/Particle/YouHuo";
				string resultEffect = string.Empty;
				
				foreach(KeyValuePair<int,IDTransform> kv in injurer){
					int index = kv.Key;
					IDTransform ijid = kv.Value;
					resultEffect = "battle/Particle/YouHuo_attacked";
					// The weapon has no launch delay and uses 1.5 times PVP_RUN_TIME for its
					// flight value.
					PvpScene.i.LoadWeapon(0f,tarPath + "_kiss",attacker,null,ijid.tf.localPosition,BattleDataCons.PVP_RUN_TIME*1.5f,delegate(object pamram1){
						PvpScene.i.LoadEffect(resultEffect,ijid,Vector3.zero,Vector3.zero,0f,3,false,hitCall,index);
					},null);
				}
	        }));
		}
    }

}

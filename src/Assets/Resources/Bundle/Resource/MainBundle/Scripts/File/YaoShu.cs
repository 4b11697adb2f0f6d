/*
 * For each injurer, the attacker's left claw callback loads a start effect that plays the zhaohuan
 * sound. It then calls SetActiveByOrgOptions(false) on the target with the YaoShu tag and loads a
 * side-specific YaoShu effect. That effect's callback loads the _attacked effect and calls
 * SetActiveByOrgOptions(true) with a 1 value. hitCall is never passed on.
 */
using UnityEngine;
using System.Collections.Generic;

public class YaoShu : Skill
{
	
	public YaoShu(){
	}
	
	public override void UseSkill(IDTransform attacker, Dictionary<int,IDTransform> injurer, HitCallBack hitCall){
		Debug.Log("妖术");
		if(injurer.ContainsKey(0)){
			attacker.tf.LookAt(injurer[0].tf);
			injurer[0].tf.LookAt(attacker.tf);
		}
		string tarPath = string.Empty;
		// The attacker must have a BattleAI, because at is dereferenced below without a check.
		BattleAI at = attacker.tf.GetComponent<BattleAI>();
		
		foreach(KeyValuePair<int,IDTransform> kv in injurer){
			int index = kv.Key;
			CatID id = kv.Value.id;
			Transform tf = kv.Value.tf;
			BattleGroup bg = PvpScene.i.GetGroup(id);
			// Targets in the Friend group get the _left effect; all others get _right.
			if(bg == BattleGroup.Friend){
				tarPath = "battle/Particle/YaoShu_left";
			}else{
				tarPath = "battle/Particle/YaoShu_right";
			}
			// This is declared inside the loop, so each callback works on its own target.
			IDTransform idtf = new IDTransform(id,tf);
			string extStr = "YaoShu";
			Global.i.StartCoroutine(at.PlayPreAnim("attack_nao_left",WrapMode.Once,0.8f,delegate(object param) {
				PvpScene.i.LoadEffect("battle/Particle/YaoShu_begin",attacker,Vector3.zero,Vector3.zero,0f,2f,false,0,delegate(object param1) {
					SoundManager.Instance.PlaySound("zhaohuan",false);
				});
				Debug.LogWarning("妖术变形·······························································");
				// Deactivation happens before the effect loads; the matching reactivation runs
				// only from that effect's callback.
				ClientBattleManager.i.SetActiveByOrgOptions(false, idtf.id, idtf.tf, extStr);
				PvpScene.i.LoadEffect(tarPath,idtf,Vector3.up * 5f,Vector3.zero,0f,0,true,delegate(object val){
					Debug.LogWarning("妖术还原·······························································");
					PvpScene.i.LoadEffect(tarPath + "_attacked",idtf,Vector3.zero,Vector3.zero,0f,1f,false);
					Global.i.StartCoroutine(ClientBattleManager.i.SetActiveByOrgOptions(1f, true, idtf.id, idtf.tf, extStr));
				},index);
			}));
		}
	}
}

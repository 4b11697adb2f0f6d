/*
 * Plays the attacker's shi_hou animation if it has a BattleAI, then loads one NuBuKeE effect on
 * the attacker for each injurer entry, each carrying hitCall and that entry's key, and finally
 * refreshes the bout UI.
 */
using UnityEngine;
using System.Collections.Generic;

public class NuBuKeE : Skill
{
	
	public NuBuKeE(){
	}
	
	public override void UseSkill(IDTransform attacker, System.Collections.Generic.Dictionary<int,IDTransform> injurer,HitCallBack hitCall){
        Debug.Log("怒不可遏");
		BattleAI at = attacker.tf.GetComponent<BattleAI>();
		if(at != null){
			Global.i.StartCoroutine(at.PlayPreAnim("shi_hou",WrapMode.Once));
		}
        foreach(KeyValuePair<int,IDTransform> kv in injurer){
            int index = kv.Key;
            PvpScene.i.LoadEffect("battle/Particle/" + SkillTable.NuBuKeE.ToString(),attacker,Vector3.zero,Vector3.zero,0f,BattleDataCons.buffTable[BuffTable.NuBuKeE].duration,false,hitCall,index);
        }
		PvpScene.i.UpdateBoutUiData();
	}
}

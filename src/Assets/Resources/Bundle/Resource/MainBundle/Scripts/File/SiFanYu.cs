/*
 * Plays the attacker's left claw and loads the SiFanYu effect on it, whose callback plays the
 * sifanyu_destroy sound, then refreshes the bout UI. Injurers and hitCall are ignored, so this
 * skill fires no hit callback.
 */
using UnityEngine;

public class SiFanYu : Skill
{
    private static HitCallBack mh;

	public SiFanYu(){
	}
	
	public override void UseSkill(IDTransform attacker, System.Collections.Generic.Dictionary<int,IDTransform> injurer,HitCallBack hitCall){
        Debug.Log("死反玉");
		BattleAI at = attacker.tf.GetComponent<BattleAI>();
		if(at != null){
			Global.i.StartCoroutine(at.PlayPreAnim("attack_nao_left",WrapMode.Once));
        	PvpScene.i.LoadEffect("battle/Particle/SiFanYu",attacker,Vector3.zero,Vector3.zero,0f,0,true,delegate(object param) {
				SoundManager.Instance.PlaySound("sifanyu_destroy",false);
        	});
		}
        PvpScene.i.UpdateBoutUiData();
	}
}

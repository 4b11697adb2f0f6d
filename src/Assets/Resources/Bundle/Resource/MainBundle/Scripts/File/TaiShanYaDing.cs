/*
 * Reports true for NeedXuLi and NeedJumpToTarget. On use it faces key 0, then for each injurer
 * plays the taishanyading sound, loads the hit effect on the target, shakes the camera and loads a
 * scene effect that carries hitCall and the key.
 */
using UnityEngine;
using System.Collections.Generic;

public class TaiShanYaDing : Skill
{
	public TaiShanYaDing(){
	}

	public override void UseSkill(IDTransform attacker, System.Collections.Generic.Dictionary<int,IDTransform> injurer,HitCallBack hitCall){
        Debug.Log("泰山压顶");
		if(injurer.ContainsKey(0)){
			attacker.tf.LookAt(injurer[0].tf);
			injurer[0].tf.LookAt(attacker.tf);
		}
		foreach(KeyValuePair<int,IDTransform> kv in injurer){
			int index = kv.Key;
			IDTransform ijid = kv.Value;
			// The sound and the camera shake repeat once per injurer.
			SoundManager.Instance.PlaySound("taishanyading",false);
			PvpScene.i.LoadEffect("battle/Particle/TaiShanYaDing_attacked",ijid,Vector3.zero,Vector3.zero,0.1f,0.5f,false);
            PvpScene.i.CameraShake(0.5f);
			// No particle path is given here; this effect only carries hitCall and the key.
			PvpScene.i.LoadEffect(string.Empty,PvpScene.i.sceneTransId,Vector3.zero,Vector3.zero,0.2f,0,false,hitCall,index);
		}
	}

    public override bool NeedXuLi()
    {
        return true;
    }

    public override bool NeedJumpToTarget()
    {
        return true;
    }
}

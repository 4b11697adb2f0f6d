/*
 * After facing key 0, calls hitCall at once for each injurer key, with no animation or effect. The
 * overrides report true for NeedRunToTarget, NeedXuLi and NeedShowTrail.
 */
using UnityEngine;
using System.Collections.Generic;

public class YeManChongZhuang : Skill
{
	
	public YeManChongZhuang(){
	}
	
	public override void UseSkill(IDTransform attacker, System.Collections.Generic.Dictionary<int,IDTransform> injurer,HitCallBack hitCall){
        Debug.Log("野蛮冲撞");
		if(injurer.ContainsKey(0)){
			attacker.tf.LookAt(injurer[0].tf);
			injurer[0].tf.LookAt(attacker.tf);
		}
        foreach(KeyValuePair<int,IDTransform> kv in injurer){
            int index = kv.Key;
			// A null hitCall is skipped, so the loop then does nothing.
			if(hitCall != null){
				hitCall.Invoke(index);
			}
        }
		
	}
	
	//需要跑到目标点
    public override bool NeedRunToTarget()
    {
        return true;
    }
	
    public override bool NeedXuLi()
    {
        return true;
    }
	
	public override bool NeedShowTrail()
	{
	    return true;
	}
}

/*
 * After the attacker's throw animation, loads the YinShenYaoShui effect. Its callback loads the
 * _attacked effect, calls SetCatSkinAlpha with modes 1 and 3, then loads an effect with no path
 * whose callback calls mode 2. Injurers and hitCall are unused.
 */
using UnityEngine;

public class YinShenYaoShui : Skill
{
	private IDTransform attacker;
	
	public YinShenYaoShui(){
	}
	
	public override void UseSkill(IDTransform attacker, System.Collections.Generic.Dictionary<int,IDTransform> injurer, HitCallBack hitCall){
		Debug.Log("隐身药水");
		
		string tarPath = "battle/Particle/YinShenYaoShui";
		
		BattleAI at = attacker.tf.GetComponent<BattleAI>();
		if(at != null){
			Global.i.StartCoroutine(at.PlayPreAnim("attack_throw",WrapMode.Once,0.8f,delegate(object param) {
				// This position is the attacker's local position plus 80 up, while the _attacked
				// effect below uses only a 20-up offset.
				PvpScene.i.LoadEffect(tarPath,attacker,attacker.tf.localPosition + Vector3.up * 80f,Vector3.zero,1f,0,false,delegate(object param1) {
					PvpScene.i.LoadEffect(tarPath + "_attacked",attacker,Vector3.up * 20f,Vector3.zero,1f,0,false);
					ClientBattleManager.i.SetCatSkinAlpha(1, attacker.tf, "**");
					ClientBattleManager.i.SetCatSkinAlpha(3, attacker.tf, "**");
					
					// This effect has no particle path; it only carries the callback that sets
					// mode 2.
					PvpScene.i.LoadEffect(string.Empty,attacker,Vector3.zero,Vector3.zero,0f,3,false,delegate(object hitPos1) {
						ClientBattleManager.i.SetCatSkinAlpha(2, attacker.tf, "**");
					});
				});
			}));
		}
	}
}

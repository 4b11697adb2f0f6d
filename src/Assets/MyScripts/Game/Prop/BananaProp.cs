/*
 * A banana prop that does nothing while its dog is jumping. Otherwise, if the dog's IsRdm check
 * passes, it applies BananaAffect and fades out; if not, it plays the pick-up animation. In both
 * cases base.Affect then marks it passed.
 */
using UnityEngine;
using System.Collections;
/// <summary>
/// 香蕉片
/// </summary>
public class BananaProp : BaseProp {
	public override bool Affect(){
		// Returning here skips base.Affect, so isPass stays false.
		if(dog.state == SportState.Jump) return false;
		if(dog.IsRdm(data)){
			dog.BananaAffect(data.type);
			StartCoroutine(FadeOut());
		} else {
			PickUp();
		}
		return base.Affect();
	}
	public override void ClickMe() {
		base.ClickMe();
		PickUp();
		isPass = true;
	}
	void PickUp() {
		StartCoroutine(_PickUp());
	}
	IEnumerator _PickUp() {
		float time = Time.time;
		transform.localScale = Vector3.one;
		transform.eulerAngles = Vector3.one;
		// Repeats every fixed update and stops once two seconds have passed since the start, then
		// deactivates the component.
		while(true) {
			Tool.CompDeltaX(this, 1);
			Tool.CompDeltaY(this, 2);
			Tool.CompDeltaEZ(this, 16);
			Tool.MatColorDA(renderer.material, -0.03f);
			yield return new WaitForFixedUpdate();
			if(Time.time - time > 2) break;
		}
		Tool.ActComp(false, this);
	}

	IEnumerator FadeOut() {
		Tool.MatColorA(renderer.material, 0.5f);
		yield return new WaitForSeconds(0.5f);
		Tool.ActComp(false, this);
	}
}

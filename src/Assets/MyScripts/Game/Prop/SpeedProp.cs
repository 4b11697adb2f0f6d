/*
 * The first Affect runs the IsRdm check once. On success, speed is applied at dog.speedIdx;
 * otherwise dog.isSpeed is set and ClickBg later chooses the index.
 */
using UnityEngine;
/// <summary>
/// 加速
/// </summary>
public class SpeedProp : BaseProp {
	public Texture2D[] tts;

	public override bool Affect () {
		if(!isRdm) {
			isRdm = true;
			if(dog.IsRdm(data)) {
				_Affect(dog.speedIdx);
				return base.Affect();
			}
		}
		dog.isSpeed = true;
		return false;
	}
	public override void ClickBg () {
		base.ClickBg ();

		// l becomes the first index whose threshold is at least currH, or Length if there is none.
		// For example, {10,20} with currH 15 gives 1. tts therefore needs Length+1 textures.
		int l = data.speedLs.Length;
		for(int i = 0; i < l; i++) {
			if(dog.currH <= data.speedLs[i]) {
				l = i;
				break;
			}
		}
		_Affect(l);
		isPass = true;
	}

	void _Affect(int idx) {
		dog.SpeedAffect(data.type, idx);
		renderer.material.mainTexture = tts[idx];
	}
}

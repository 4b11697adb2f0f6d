/*
 * The IsRdm check runs once per prop. If it passes, the dog jumps and is spared; otherwise the
 * hurdle is tipped and HurdleAffect applies.
 */
using UnityEngine;
/// <summary>
/// 槽沟栏
/// </summary>
public class HurdleProp : BaseProp {
	public override bool Affect () {
		if(dog.state == SportState.Jump) return false;

		if(!isRdm) {
			isRdm = true;
			if(dog.IsRdm(data)) {
				dog.Jump();
				return false;
			}
		}
		Tool.CompEZ(this, 90);
		dog.HurdleAffect(data.type);
		return base.Affect();
	}
}

/*
 * Applies the dog's SLineAffect with this prop's type, then base.Affect marks it passed.
 */
using UnityEngine;
/// <summary>
/// 点划线
/// </summary>
public class SLineProp : BaseProp {
	public override bool Affect () {
		dog.SLineAffect(data.type);
		return base.Affect();
	}

}

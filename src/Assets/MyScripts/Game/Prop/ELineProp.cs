/*
 * Applies the dog's ELineAffect with this prop's type, then base.Affect marks it passed.
 */
using UnityEngine;
/// <summary>
/// e字线
/// </summary>
public class ELineProp : BaseProp {
	public override bool Affect () {
		dog.ELineAffect(data.type);
		return base.Affect();
	}
}

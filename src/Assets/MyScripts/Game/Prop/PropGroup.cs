/*
 * Gives every prop the same PropData and hands prop i to Sport.i.dogs[i]. A click on a prop
 * reaches ClickMe only when that prop's dog is Sport.i.iDog.
 */
using UnityEngine;
/// <summary>
/// 道具组
/// </summary>
public class PropGroup : MouseGo {
	public BaseProp[] props;

	public void Init(PropData data) {
		// Needs Sport.i.dogs to have at least props.Length entries.
		for(int i = 0; i < props.Length; i++) {
			BaseProp prop = props[i];
			prop.data = data;
			Sport.i.dogs[i].AddProp(prop);
		}
	}
	public override void MouseDown (Transform tf, Vector3 posi)	{
		if(Sport.i.IsForbidClick()) return;
		foreach(BaseProp prop in props) {
			if(tf != prop.transform) continue;
			if(prop.dog == Sport.i.iDog) {
				prop.ClickMe();
			}
			break;
		}
	}
}

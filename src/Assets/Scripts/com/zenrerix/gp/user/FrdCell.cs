/*
 * Sets its two text labels to the shared global font on Start and hands its mouse down, move and
 * up events to the Friend singleton.
 */
using UnityEngine;

public class FrdCell : MouseGo 
{
	public Transform on,bg,sex,icon,invite;
	public TextMesh nick,lv;
	public Transform m_onLine;

	public void Start()
	{
		nick.font=Global.i.font;
		lv.font=Global.i.font;
	}

	public override void MouseDown(Transform tf, Vector3 posi)
	{
		Friend.i.MouseDown(tf,posi);
	} 

	public override void MouseMove(Transform tf, Vector3 posi)
	{
		Friend.i.MouseMove(tf,posi);
	}

	public override void MouseUp(Transform tf, Vector3 posi)
	{
		Friend.i.MouseUp(tf,posi);
	}
	
	public void Gc()
	{

	}
}

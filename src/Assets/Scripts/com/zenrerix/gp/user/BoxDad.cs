/*
 * Spawns box copies under parent objects and destroys them later, tracking each box by its
 * parent's name.
 */
using UnityEngine;
using System.Collections.Generic;

//落箱用
public class BoxDad : MonoBehaviour 
{
	public Transform stdBox;
	public Texture2D[] boxTts;

	public static BoxDad i;
	public Dictionary<string,Transform> boxes;

	public void Awake() 
	{
		i=this;
		_Start ();
	}
	private void _Start()
	{
		boxes=new Dictionary<string, Transform>();
	}
	public void BldBox(string id,Component parent)
	{
		Transform box=Tool.Inst(stdBox);
		box.parent=parent.transform;
		int x=Tool.Rdm(-60,60);
		Tool.CompLocalX(box, x);
		box.name=id;
		

		// Keyed by parent name, not id, so a second box under the same parent overwrites the entry
		// and the older box is no longer tracked.
		boxes[parent.name]=box;

	}
	public void GcBox(string key)       
	{
		Transform box=boxes[key];
		Tool.Destroy(box);
		boxes.Remove(key);
	}
	
}

/*
 * Unity component that exposes itself through a static instance, holds prefab, anchor and icon
 * references, and toggles the visibility of its lower section.
 */
using UnityEngine;

public class BattleBagItem : MonoBehaviour {
	
	public static BattleBagItem _i;
	
	public static BattleBagItem i{
		get{
			return _i;
		}
	}
	
	public GameObject detaiPrefab;
	public GameObject skillPrefab;
	public GameObject otherPrefab;
    public Transform top;
    public Transform down;
	
	[HideInInspector]
    public GameObject tempGo;
	
	[HideInInspector]
    public GameObject item;
	
	public UITexture topIcon;
	public UITexture downIcon;
	
	void Awake(){
		// Each Awake overwrites the shared static, so i refers to the most recently awakened
		// instance.
		_i = this;
	}
	
	/// <summary> 显示 跟 隐藏 底部的物品 </summary>
	public void HideDown(bool isHide){
		// Passing true activates the lower object and all its children, and false deactivates
		// them.
		down.gameObject.SetActiveRecursively(isHide);
	}
}

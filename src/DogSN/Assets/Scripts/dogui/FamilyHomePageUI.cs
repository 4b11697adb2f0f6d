/*
 * FamilyHomePageUI
 * 狗狗社区主页，可以打开创建狗狗俱乐部，夹入狗狗俱乐部
 */
using UnityEngine;
using System;

public class FamilyHomePageUI : MonoBehaviour {
	/// <summary>
	/// Stops the level from being loaded twice while a load is pending; only OnDestroy resets it.
	/// </summary>
	private static bool isInOpenState = false;

	private static FamilyHomePageUI _i = null;
	public static FamilyHomePageUI i {
		get { 
			return _i;
		}
	}

	[HideInInspector]
	public bool isAct { 
		get { 
			return gameObject.active;
		}
	}

	private static ResCallback nm;

	public static void OpenUI() {
		if (isInOpenState)
			return;
		if (_i == null) {
			isInOpenState = true;
			// For Chinese the level object is fetched from Store first and the level loads in its
			// callback; other languages load the level directly.
			if (LocalLang.myLang == MyLang.CN) {
				// 暂时只有中文有圈子图
				Store.i.GetLevelObject("level/CreateFamily", 
				                       (path, obj, param) => { 
					                      Native.i.LoadLv("CreateFamily");
				                       }, null); 
			}
			else
				Native.i.LoadLv("CreateFamily");
		}
	}

	void Awake() {
		// Releases the Store copy of the level object once this UI has come up.
		Store.i.UnLoadLevelObject("CreateFamily");
		_i = this;
		transform.parent = Global.i.transform;
	}
	
	void Start() {
		BgClose.SetTarget(transform);
	}

	public void FreshUI() {
		BgClose.SetTarget(transform);
		HomePageUI.OpenUI();
		CreateFamilyUI.i.SetAwake(false);
	}
	
	public void GC() {
		// Destroy runs OnDestroy later, which also clears isInOpenState so OpenUI can load the
		// level again.
		Destroy(gameObject);
		_i = null;
	}
	
	void OnDestroy() {
		isInOpenState = false;
		_i = null;
	}
}

/*
 * Temporary start-up UI that maps GUITexture elements to dog keys and, when the mouse is released
 * over a registered texture, makes the dog with that key run ClickAlertBaby. Awake publishes the
 * static instance, keeps the object across scene loads and creates the dictionary, so AddGUITt
 * must not be called before Awake.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 临时启动界面
/// 用于启动临时特殊动画
/// </summary>
public class TepmUI : BaseUI{
	public Dictionary<string, GUITexture> guiTtDict;
    public TepmUI(){}
	public static TepmUI i{
		get{
			return _i;
		}
	}
	private static TepmUI _i;

	public void Awake()
    {
        _i = this;
        DontDestroyOnLoad(this);
		this.guiTtDict = new Dictionary<string, GUITexture>();
    }

	/// <summary>
	/// 动画key
	/// guiTexture
	/// 对应动画内容
	/// 可重复赋值，后者覆盖前者
	/// key用于控制对象唯一性质
	/// </summary>
	public void AddGUITt(string key, GUITexture tt){
		guiTtDict[key] = tt;
	}

	public override void MouseDown(GUIElement guiE, Vector3 posi){
		base.MouseDown(guiE, posi);
	}

	/// <summary>
	/// 点击动画对象
	/// 查询所有记录该预设类对象
	/// 调用该类方法，设置动画
	/// </summary>
	/// <param name="guiE">鼠标点击预设类object</param>
	/// <param name="posi">鼠标点击位置</param>
	public override void MouseUp(GUIElement guiE, Vector3 posi){
		base.MouseUp(guiE, posi);
		// This is a linear scan that stops at the first key whose texture matches the released
		// element.
		foreach(string key in guiTtDict.Keys){
			GUITexture tt = guiTtDict[key];
			if(guiE == tt){
				DogMgr.i.GetDog (key).GetComponent<BaseDogScript> ().ClickAlertBaby ();
				return;
			}
		}
	}
}

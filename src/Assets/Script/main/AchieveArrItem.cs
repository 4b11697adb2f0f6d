/*
 * Fills one achievement row with a name, description, progress text, a background sprite and an
 * award icon. Awake gives the row its own material copy, Start sets up the fonts, and FreshData
 * writes the data in.
 */
using UnityEngine;

public class AchieveArrItem : MonoBehaviour {
	public TextMesh txt_name;							// 名称
	public TextMesh txt_desc;							// 描述
	public TextMesh txt_progress;						// 进度
	public UITexture pic_award;							// award图标
	public UISlicedSprite pic_bg;						// 背景
	
	public Material mat;
	// Use this for initialization
	void Awake ()
	{
		// Each row gets its own copy of mat, so setting mainTexture in FreshData changes only this
		// row's icon and not other rows built from the same material.
		pic_award.material = GameObject.Instantiate(mat) as Material;
	}
	
	void Start ()
	{
		InitFont();
	}
	
	private void InitFont()
	{                        
		Tool.InitBtnTextMesh(txt_name, null);
		Tool.InitContentTextMesh(txt_desc, null);
		Tool.InitContentTextMesh(txt_progress, null);
	}
	
	/// <summary>
	/// 刷新数据
	/// </summary>
	public void FreshData(int index, string bgSpriteName, Texture2D icon_award, string txt_name, string txt_progress, string txt_desc)
	{
		// The icon texture goes on the row's own material copy that Awake made.
		pic_award.material.mainTexture = icon_award;
		pic_bg.spriteName = bgSpriteName;
		
		this.txt_name.text = txt_name;
		this.txt_progress.text = txt_progress;
		this.txt_desc.text = txt_desc;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

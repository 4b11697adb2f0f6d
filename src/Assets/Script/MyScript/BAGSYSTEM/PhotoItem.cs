/*
 * Portrait card for one dog. It shows name, level, a boy or girl sprite and the dog's picture, and
 * Selected turns its highlight on or off.
 */
using UnityEngine;

public class PhotoItem : MonoBehaviour {

	public TextMesh txt_Name;
	public TextMesh txt_Lv;
	public UISprite sex;
	public UITexture photo;
	public Material photoMat;
	public Transform selected;

	[HideInInspector]
	public GameData curCatData;

	void Awake () {
		InitFont ();
	}

	public void InitFont () {
		txt_Name.font = Global.i.nFont;
		txt_Name.renderer.material  = Global.i.nFontMat;
		txt_Name.text = string.Empty;

		txt_Lv.font = Global.i.nFont;
		txt_Lv.renderer.material = Global.i.nFontMat;
		txt_Lv.text = string.Empty;
	}

	public void InitItem(GameData gd) {
		// Each card gets its own copy of photoMat, so setting mainTexture below changes only this
		// card and not every card that shares the asset.
		Material m = Instantiate(photoMat) as Material;
		photo.material = m;
		txt_Name.text = gd.Name;
		txt_Lv.text = gd.Level.ToString();
		if(gd.IsBoy){
			sex.spriteName = "boy";
		}else{
			sex.spriteName = "girl";
		}
		photo.material.mainTexture = ResRef.i.dogPics(gd.type);
		// New cards start with the highlight off.
		NGUITools.SetActive(selected.gameObject, false);
		if(gd != null) {
			curCatData = gd;
		}
	}

	public void Selected(bool isSelect) {
		NGUITools.SetActive(selected.gameObject, isSelect);
	}
}

/*
 * One row of a family list. It shows a FamilyInfo's level, name, leader, member count and money in
 * the shared font, toggles a selection background, and loads the family head image asynchronously
 * into its own photo material.
 */
using UnityEngine;

public class HFamilyItem : MonoBehaviour
{
	[HideInInspector]
	public FamilyInfo data;
	
	public UnityEngine.Transform t_selectedbg;
	public TextMesh txt_lv;
	public TextMesh txt_name;
	public TextMesh txt_leadername;
	public TextMesh txt_dognum;
	public TextMesh txt_money;

	public Material mat;

	public UITexture photo;
	public UISprite bg;

	/// <summary>
	/// Each item gets its own copy of mat, so setting one row's photo does not change the others.
	/// </summary>
	void Awake() {
		photo.material = GameObject.Instantiate(mat) as Material;
	}

	void Start() {
		InitFont();
	}
	
	public void Select(bool isSelected) {
		NGUITools.SetActive(t_selectedbg.gameObject, isSelected);
	}
	
	void InitFont() {
		txt_lv.font = Global.i.nFont;
		txt_lv.renderer.material = Global.i.nFontMat;
		txt_name.font = Global.i.nFont;
		txt_name.renderer.material = Global.i.nFontMat;
		txt_money.font = Global.i.nFont;
		txt_money.renderer.material = Global.i.nFontMat;
		txt_dognum.font = Global.i.nFont;
		txt_dognum.renderer.material = Global.i.nFontMat;
		txt_leadername.font = Global.i.nFont;
		txt_leadername.renderer.material = Global.i.nFontMat;
	}
	
	/// <summary>
	/// data must be set first. The background cycles by position: i of 0, 3 or 6 uses "paizi", 4
	/// uses "paizi1" and 5 uses "paizi2".
	/// </summary>
	public void InitUI(int i) {
		int d = i % 3;
		string spriteName = "paizi";
		if (d > 0)
			spriteName += d;
		bg.spriteName = spriteName;

		Select(false);

		txt_lv.text = data.f_level.ToString();
		txt_name.text = data.f_name;
		txt_dognum.text = data.f_num.ToString();
		txt_leadername.text = data.f_leaderName;
		txt_money.text = data.f_money.ToString();

		SetPhoto();
	}

	void SetPhoto() {
		SetPhoto(data);
	}

	public void SetPhoto(FamilyInfo data) {
		GameUtils.GetWWW(new ImgData(){
			HeadUrl = data.headURL,
			ImgVer = data.imgVer
		}, GetResCallback, data);
	}

	public void GetResCallback(WWW www, object param) {
		// On a failed download the material keeps its current texture, which may belong to an
		// earlier family when the row is reused.
		if (www == null || !string.IsNullOrEmpty(www.error)) {
			return;
		}
		Texture2D tex = www.texture;
		if (tex == null) {
			return;
		}
		photo.material.mainTexture = tex;
	}
}

/*
 * Puts the shared global font, its material and localized captions on a buy label and a check
 * label.
 */
using UnityEngine;

public class BuyItem : MonoBehaviour {

	public TextMesh txt_Buy;
	public TextMesh txt_Check; 

	// Use this for initialization
	void Start () {
	
	}
	
	/// <summary>
	/// Font and renderer material are set as a pair so the TextMesh draws with the material that
	/// matches the font.
	/// </summary>
	public void InitFont () {
		txt_Check.font = Global.i.nFont;
		txt_Check.renderer.material = Global.i.nFontMat;
		txt_Check.text = LocalLang.Battle.Battle_Check;

		txt_Buy.font = Global.i.nFont;
		txt_Buy.renderer.material = Global.i.nFontMat;
		txt_Buy.text = LocalLang.Battle.Battle_Buy;
	}

	void Update () {
	
	}

	public void OnClickBuy(){
		
	}
	
	public void OnClickCheck(){
	}
}

/*
 * Preview popup for a shop item. InitAndShow fills the name, the description wrapped at 18, the
 * price, the currency icon and the item icon, then shows the popup. OkFunc passes the item's sId
 * to GiftUI.Choose and hides it, while CancelFunc only hides it.
 */
using UnityEngine;

public class SelectPreview : MonoBehaviour {

	public Texture2D fishtone, gold;
	public TextMesh txt_name, txt_price, txt_desc, txt_btn;

	public UITexture pic_gift, pic_unit;
	public Material mat;

	private ShopItem data;

	void Awake()
	{
		// Separate material copies let the two textures differ.
		pic_gift.material = Instantiate(mat) as Material;
		pic_unit.material = Instantiate(mat) as Material;
	}
	// Use this for initialization
	void Start () {
		InitFont();
	}

	void InitFont()
	{
		Tool.InitBtnTextMesh(txt_name);
		Tool.InitBtnTextMesh(txt_price);
		Tool.InitContentTextMesh(txt_desc);
		Tool.InitBtnTextMesh(txt_btn, LocalLang.UITxtConst.BTNCHOOSE);
	}
	
	public void InitAndShow(ShopItem data)
	{
		this.data = data;
		txt_btn.text = LocalLang.UITxtConst.BTNCHOOSE;
		txt_name.text = data.std.name;
		txt_desc.text = Tool.BreakLine(data.std.des, 18);
		txt_price.text = data.sPrice;
		// isCash selects the fishtone icon; otherwise the gold icon is shown.
		if(data.isCash)
			pic_unit.material.mainTexture = fishtone;
		else
			pic_unit.material.mainTexture = gold;

		Store.i.GetIconTt(data.std.iconId, (path, obj, param1)=>{
			pic_gift.material.mainTexture = (Texture)obj;
		});

		NGUITools.SetActive(gameObject, true);
	}

	public void OkFunc()
	{
		string id = this.data.sId;
		// Uses the item stored by the last InitAndShow call.
		GiftUI.i.Choose(id);
		NGUITools.SetActive (gameObject, false);
	}
	public void CancelFunc(object param)
	{
		NGUITools.SetActive (gameObject, false);
	}
	// Update is called once per frame
	void Update () {
	
	}
}

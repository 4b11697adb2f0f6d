/*
 * Dialog for one received gift. InitAndShow stores the GiftData, activates the dialog and, through
 * InitParam, sets the labels and binds each button to a method name on gameO_global. Requests
 * (isReq) get accept and refuse buttons with the love background, while other gifts get thank and
 * return-gift buttons. State 3 hides the left and right pair and labels the middle button for
 * returning a gift. The sender's name, level, header picture and sex icon come from the sender id,
 * and refreshHeader later applies a header texture only when it belongs to the current sender.
 */
using UnityEngine;

public class RecDlg : MonoBehaviour
{
	// 显示送礼信息
	public TextMesh txt_msg = null;

	// 显示同意按钮
	public TextMesh txt_btnLeft = null;

	// 显示拒绝按钮
	public TextMesh txt_btnRight = null;
	
	public TextMesh txt_giftName;
	public TextMesh txt_title;
	public TextMesh txt_share;
	public TextMesh txt_btnMid;

	public TextMesh txt_name;
	public TextMesh txt_lv;
	
	public UITexture pic_header;
	public UITexture pic_gift;
	public Material mat;

	public GameObject gameO_btnShare;
	public GameObject gameO_btnLeft;
	public GameObject gameO_btnRight;
	public GameObject gameO_btnMid;
	public GameObject gameO_btnAdd;
	public GameObject gameO_global;

	public GameObject gameO_bgLove;

	public UISlicedSprite spr_sex;
	
	private GiftData giftData;
	
	// Use this for initialization
	void Start () 
	{	
		InitStaticContent();
	}
	
	void Awake()
	{
		// Each UITexture gets its own copy of mat, so setting mainTexture on one leaves the other
		// and the shared material unchanged.
		pic_header.material = Instantiate(mat) as Material;
		pic_gift.material = Instantiate(mat) as Material;
	}


	
	// init static text
	void InitStaticContent()
	{
		Tool.InitContentTextMesh(txt_msg);
		Tool.InitBtnTextMesh(txt_btnLeft);
		Tool.InitBtnTextMesh(txt_btnRight);
		Tool.InitContentTextMesh(txt_giftName);
		Tool.InitBtnTextMesh(txt_title);
		Tool.InitBtnTextMesh(txt_share, LocalLang.UITxtConst.BTNSHARE);
		Tool.InitBtnTextMesh(txt_btnMid);

		Tool.InitBtnTextMesh(txt_name);
		Tool.InitBtnTextMesh(txt_lv);
	}
	
	/// <summary>
	/// Inits the and show.
	/// </summary>
	/// <param name="giftData">Gift data.</param>
	public void InitAndShow(GiftData giftData)
	{
		if(giftData == null)
		{
			return ;
		}
		txt_share.text = LocalLang.UITxtConst.BTNSHARE;	
		this.giftData = giftData;
		NGUITools.SetActive(gameObject, true);
		InitParam(this.giftData);
		
		if(giftData.share)
		{
			NGUITools.SetActive(gameO_btnShare, true);
			addButtonMessage(gameO_btnShare, "fun_btnRectShare");
		}
		else
		{
			NGUITools.SetActive(gameO_btnShare, false);
		}
		if(giftData.state == 3)
		{
			NGUITools.SetActive(gameO_btnLeft, false);
			NGUITools.SetActive(gameO_btnRight, false);
		}
		else
		{
			NGUITools.SetActive(gameO_btnMid, false);
		}

		// The add-friend button is hidden when the sender is already a friend.
		if(ParkMgr.i.IsFrdByYx(giftData.fromUserId))
		{
			NGUITools.SetActive(gameO_btnAdd, false);
		}

		UserData temp = DataFactory.GetData<UserData>(giftData.fromUserId);
		txt_name.text = giftData.fromUserName;
		txt_lv.text = temp.level.ToString();

		GiftUI.i.loadHeader(giftData.fromUserId, pic_header);
		GiftUI.i.setSexIcon(this.giftData.fromUserId, spr_sex);
	}

	void InitParam(GiftData param)
	{
		txt_title.text = string.Empty;
		if(!param.isReq)
		{
			txt_btnLeft.text = LocalLang.UITxtConst.BTNTHANK;
			addButtonMessage(gameO_btnLeft, "fun_btnThank");
			
			txt_btnRight.text = LocalLang.UITxtConst.BTNHUIZENG;
			addButtonMessage(gameO_btnRight, "fun_btnBackSend");
			NGUITools.SetActive(gameO_bgLove, false);
		}
		else
		{
			NGUITools.SetActive(gameO_bgLove, true);

			txt_btnLeft.text = LocalLang.UITxtConst.BTNACCEPT;
			addButtonMessage(gameO_btnLeft, "fun_btnAccept");
			
			txt_btnRight.text = LocalLang.UITxtConst.BTNREFUSE;
			addButtonMessage(gameO_btnRight, "fun_btnRefuse");
		}
		// The gift icon is set inside the callback, whenever Store delivers the texture.
		Store.i.GetIconTt(param.itemId, (path, obj, param1) => {
			pic_gift.material.mainTexture = (Texture)obj;
		});
		txt_giftName.text = ItemMgr.i[param.itemId].name;

		switch(param.state)
		{
		case 3:
		{
			txt_btnMid.text = LocalLang.UITxtConst.BTNHUIZENG;	
			addButtonMessage(gameO_btnMid, "fun_btnBackSend");
			break;
		}
		default:
			break;
		}

		// The message is wrapped at 20 by Tool.BreakLine.
		txt_msg.text = Tool.BreakLine(param.msg, 20);
	}
	public void hideBtnShare()
	{
		NGUITools.SetActive(gameO_btnShare, false);
	}

	public void refreshHeader(string userId, Texture2D pic_header)
	{
		if(pic_header == null)
		{
			return ;
		}
		
		// Null textures and textures for any other user id are ignored.
		if(giftData.fromUserId.Equals(userId))
		{
			this.pic_header.material.mainTexture = pic_header;	
		}
	}

	void addFriend()
	{
		// The add button is hidden before GiftUI is asked to add the friend.
		NGUITools.SetActive(gameO_btnAdd, false);
		GiftUI.i.fun_btnAddFriend();
	}
	
	// Update is called once per frame
	void Update () 
	{
	}

	private void addButtonMessage(GameObject item, string funName)
	{
		// Reuses the existing UIButtonMessage or adds one, so calling again for the same button
		// only replaces the target method name.
		UIButtonMessage giftBtn = item.GetComponent<UIButtonMessage>();
		if(giftBtn == null)
		{
			giftBtn = item.AddComponent<UIButtonMessage>();
		}
		giftBtn.target = gameO_global;
		giftBtn.functionName = funName;
	}

}

/*
 * One row of the cat info message list is filled in from a MsgData and its InterData. InitData
 * picks the row background from the index and loads the owner's head image. From the interaction
 * level and the code returned by InterMng.InterLvlUp it sets the description, the level picture,
 * the hint text and at most one small button. Each button is bound by method name to one of the
 * Btn_Fun_* handlers, which open confirm alerts, GiftUI tabs or send server messages. Awake must
 * copy the materials before any texture is set.
 */
using UnityEngine;
using Dict = System.Collections.Generic.Dictionary<string, System.Collections.Generic.Dictionary<string, string>>;

public class CatInfoItem : MonoBehaviour {
	
	/// <summary>
	/// Passed to Tool.BreakLine as the wrap width for the description text.
	/// </summary>
	const int LINE_NUM = 29; //字数大于此字数就换行
	const string BTN_NAME_NORMAL = "btn4"; //未操作时的按钮的状态图
	const string BTN_NAME_LOVE = "btn5"; //可以高拜时的按钮状态图
	
	public Material mat_inter; //用于显示浪漫等级的材质球
	public Material mat_header; //头像
	
	public UITexture pic_inter; //显示浪漫等级的图片
	public UITexture pic_header; //主人头像
	public UISlicedSprite pic_btn; //按钮图片
	
	public TextMesh txt_desc; //描述
	public TextMesh txt_initer; //准备最终高拜提示
	public TextMesh txt_btn; //本地化后的按钮名称
	public GameObject gameO_btn; //主按钮
	
	int interCode;
	public string fromUserId; //主人头像ID
	int msgIdx; //文件索引
	/// <summary>
	/// The message this row shows. It is set by InitData and read again by every click handler, so
	/// the handlers assume InitData already ran with non-null data.
	/// </summary>
	MsgData itemData;
	
	/// <summary>
	/// On null data it returns before touching any child, so the row keeps its prefab look.
	/// </summary>
	public void InitData(MsgData data, int index) {
		itemData = data;
		if(itemData == null) {
			return;
		}
		
		GameObject bgO = gameObject.transform.Find("bg").gameObject;
		UISlicedSprite bgSlicedSprite = (UISlicedSprite)bgO.GetComponent("UISlicedSprite");
		// Odd indexes (1, 3, 5…) use the second background sprite, so rows alternate in colour.
		if(index%2 == 1) {
			bgSlicedSprite.spriteName =  "itembg2";
		}
		//初始化访问按钮
		Transform visit = transform.FindChild ("visit");
		Transform over = transform.FindChild ("over");
		NGUITools.SetActive (visit.gameObject, false);
		NGUITools.SetActive (over.gameObject, false);
		
		string inviteId = itemData.fromId;
		fromUserId = inviteId;
		//如果这个朋友曾经下载过头像就显示用户的头像，否则显示默认头像	
		InitHeader(fromUserId);
		//初始化浪漫等级
		InterData interD = itemData.interData;
		int inLvl = InterMng.GetInterLvl(interD.Val);
		interCode = InterMng.Instance.InterLvlUp(interD, inLvl);
		
		//如果是收到的‘被取消’消息
		if(itemData.MsgId == "10098") {
			if(interCode == 5 || interCode == 4) { //如果当前状态是典藏或者是高拜审核中
				inLvl = Constants.INTER_LVL_CNT-3;
			} else if(interCode != 0 && interCode != 10){
				inLvl--;
			}
			//获得文本
			string lvlTxt = Constants.textDiffSex[inLvl];
			if(interD.SameSex) {
				lvlTxt = Constants.textSameSex[inLvl];
			}
			//刷新文本
			itemData.SetParamValues(new string[]{interD.tUserName, interD.tDogName, lvlTxt, DataFactory.GetMyGameData(interD.dogId).Name});
		}
		
		// The text is read after SetParamValues, so the adjusted level name is already in it.
		string txt = MsgManager.GetMsgContent(itemData);
		pic_btn.spriteName = BTN_NAME_NORMAL;
		bool isBtnShow = false;
		if(interD != null) {
			inLvl = InterMng.GetInterLvl(interD.Val);
			interCode = InterMng.Instance.InterLvlUp(interD, inLvl);
			pic_inter.material.mainTexture = CatInfo.i.GetPicInterByLv(interD.SameSex, inLvl);
			if(interD.SameSex){
				txt_initer.text = Constants.textSameSex[inLvl];
			} else {
				txt_initer.text = Constants.textDiffSex[inLvl];
			}
			
			// Only the top levels reach the switch: INTER_LVL_CNT-2 for pairs that are not same
			// sex, or INTER_LVL_CNT-1 and above for any pair. Lower levels keep the level text and
			// get no button.
			if( (inLvl == Constants.INTER_LVL_CNT-2 && !interD.SameSex) || inLvl >= Constants.INTER_LVL_CNT-1) {
				// By default the picture for same-sex pairs is one level below inLvl. Case 0
				// resets this to inLvl.
				int lvl = inLvl-1;
				//如果是异性才有申请高拜的条件
				switch (interCode) {
				case 10: //申请高拜
					txt_initer.text = LocalLang.UITxtConst.BTNBABYREQ;
					//小的按钮
					txt_btn.text = LocalLang.UITxtConst.BTNWATCH;
					isBtnShow = true;
					// AddButtonMessage sends the named method to this gameObject on click, so
					// renaming a Btn_Fun_* method silently unbinds its button.
					NGUITools.AddButtonMessage(gameO_btn, gameObject, "Btn_Fun_ViewDetail");
					break;
				case 4: //高拜召唤中
					//设置备注
					txt = string.Format(LocalLang.CommConst.STR_INTER_GB_ING, interD.tUserName, interD.tDogName, DataFactory.GetMyGameData(interD.dogId).Name);
					txt_initer.text = LocalLang.UITxtConst.BTNWAITING;
					//小的按钮
					txt_btn.text = LocalLang.UITxtConst.BTNCANCEL;
					isBtnShow = true;
					NGUITools.AddButtonMessage(gameO_btn, gameObject, "Btn_Fun_Cancel_GB");
					break;
				case 7: //祈花中
					//设置备注
					txt = string.Format(LocalLang.CommConst.STR_INTER_QH_ING, interD.tUserName, interD.tDogName, DataFactory.GetMyGameData(interD.dogId).Name);
					txt_initer.text = LocalLang.UITxtConst.BTNWAITING;
					//小的按钮
					txt_btn.text = LocalLang.UITxtConst.BTNCANCEL;
					isBtnShow = true;
					NGUITools.AddButtonMessage(gameO_btn, gameObject, "Btn_Fun_Cancel_GB");
					break;
				case 3: //通过，申请后被审核通过
					//设置备注
					txt_initer.text = LocalLang.UITxtConst.BTNGAOBAIOK;
					pic_btn.spriteName = BTN_NAME_LOVE;
					txt_btn.text = LocalLang.UITxtConst.BTNGAOBAI;
					isBtnShow = true;
					NGUITools.AddButtonMessage(gameO_btn, gameObject, "Btn_Fun_GB");
					break;
				case 5: //审核通过，典藏
					//设置备注
					txt = string.Format(LocalLang.CommConst.STR_INTER_GB_ED, interD.tUserName, interD.tDogName, DataFactory.GetMyGameData(interD.dogId).Name);
					txt_initer.text = LocalLang.UITxtConst.BTNZHUIQIUZHE;
					//小的按钮
					txt_btn.text = LocalLang.UITxtConst.BTNWATCH;
					isBtnShow = true;
					NGUITools.AddButtonMessage(gameO_btn, gameObject, "Btn_Fun_ViewDetail");
					break;
				case 8: //高拜乞花
					//设置备注
					txt = string.Format(LocalLang.CommConst.STR_INTER_QH_ED, interD.tUserName, interD.tDogName, DataFactory.GetMyGameData(interD.dogId).Name);
					txt_initer.text = LocalLang.UITxtConst.BTNZHUIQIUZHE;
					//小的按钮
					txt_btn.text = LocalLang.UITxtConst.BTNWATCH;
					isBtnShow = true;
					NGUITools.AddButtonMessage(gameO_btn, gameObject, "Btn_Fun_ViewDetail");
					break;
				case 1: //申请乞花
				case 2:
				case 6:
					txt_initer.text = LocalLang.UITxtConst.BTNQIUHUNOK;
					//乞花按钮
					txt_btn.text = LocalLang.UITxtConst.BTNQIUHUN;
					isBtnShow = true;
					NGUITools.AddButtonMessage(gameO_btn, gameObject, "Btn_Fun_QH");
					break;
				case 0: //显示浪漫等级
					lvl = inLvl;
					//如果不能显示高拜和乞花的按钮，初始化右边内容
					InitTxtInterRight();
					break;
				}
				//如果是异性不显示代替高拜的图片
				if(interD.SameSex) {
					pic_inter.material.mainTexture = CatInfo.i.GetPicInterByLv(interD.SameSex, lvl);
				} else {
					pic_inter.material.mainTexture = CatInfo.i.GetPicInterByLv(interD.SameSex, inLvl);
				}
			}
		}
		
		txt_desc.text = Tool.BreakLine(txt, LINE_NUM);
		//如果此时的按钮没有显示，就初始化右边内容
		if(!isBtnShow) {
			InitTxtInterRight();
		}
		
	}

	//初始化小按钮位置
	void InitTxtInterRight() {
		// Hides the button and shifts txt_initer to local x 290.
		NGUITools.SetActive(gameO_btn, false);
		Vector3 localpos = txt_initer.transform.localPosition;
		localpos.x = 290f;
		txt_initer.transform.localPosition = localpos;
	}
	
	//初始化主人头像
	void InitHeader(string fromUserId) {
		// With no ImgData the head texture is left as it is. Otherwise the downloaded texture is
		// used, or the default boy or girl icon is shown while a load is requested. FreshHeadImg
		// applies the loaded image later.
		ImgData imgD = HeadImgManager.GetImgData(fromUserId);
		if(imgD == null) {
			return;
		}
		
		if(imgD.HeadTt != null) {
			pic_header.material.mainTexture = imgD.HeadTt;
		} else {
			UserData user = DataFactory.GetData<UserData>(fromUserId);
			pic_header.material.mainTexture = user.IsBoy?ResRef.i.boyIcon:ResRef.i.girlIcon;
			if(pic_header.material.mainTexture != null) {
				//请求头像
				HeadImgManager.LoadHead(this.fromUserId, 8);
			}
		}
	}
	
	void Awake() {
		// Each row gets its own material copies, so setting mainTexture changes only this row and
		// not every row that shares the asset.
		pic_inter.material = Instantiate(mat_inter) as Material;
		pic_header.material = Instantiate(mat_header) as Material;
	}
	
	void Start () {
		InitFonts();
	}
	
	//显示字体
	void InitFonts() {
		Tool.InitContentTextMesh(txt_desc);
		
		Tool.InitBtnTextMesh(txt_initer);
		Tool.InitBtnTextMesh(txt_btn);
	}
	
	//刷新图片
	public void FreshHeadImg(string userId) {
		// Only replaces the texture once HeadTt exists, so calling it before a load finishes keeps
		// the default icon.
		ImgData imgD = HeadImgManager.GetImgData(userId);
		if(imgD.HeadTt != null) {
			pic_header.material.mainTexture = imgD.HeadTt;
		}
	}
	
	void Update () {
	}
	
	public void OnClickVisit() {
		NGUITools.SetActive(CatInfo.i.gameObject, false);
		ParkMgr.i.VisitUser(itemData.fromId);
	}
	
	public void OnClickOver() {
		InterData interD = itemData.interData;
		int opt = CommonUtils.ParseInt(interD.opt);
		// Picks the alert by Val, opt and SameSex. Example: a same-sex pair with Val 599 gets
		// "10289", and with Val 600 gets "10288". If Val is 0 and opt is below 4, no branch
		// matches and nothing is shown.
		if(interD.Val < 0) { //如果是申请浪漫被拒绝
			MsgConfirmUI.i.Alert("10290", new string[0]);
		} else if((interD.Val > 0 && opt < 4 && !interD.SameSex) || (interD.SameSex && interD.Val > 0 && interD.Val < 600)) { //如果是异性正常解除, 如果是等待高拜就提示不同的文本
			MsgConfirmUI.i.Alert(true, RemoveFunc, interD, null, null, "10289", new string[]{interD.tDogName, DataFactory.GetMyGameData(interD.dogId).Name, 
				interD.SameSex?Constants.textSameSex[interD.GetLvl()]:Constants.textDiffSex[interD.GetLvl()]});
		} else if(opt >= 4 || (interD.SameSex && interD.Val >= 600)) { //如果是同性并且是典藏
			MsgConfirmUI.i.Alert(true, RemoveFunc, interD, null, null, "10288", new string[]{interD.tDogName, DataFactory.GetMyGameData(interD.dogId).Name,
				interD.SameSex?Constants.textSameSex[interD.GetLvl()]:Constants.textDiffSex[interD.GetLvl()]});
		}
	}
	
	//显示详细页面
	public void OnClick() {
		CatInfo.i.UpdateItems(TAB_TYPE.TAB_TYPE_FRIEND, transform);
	}
	
	//删除好友
	void RemoveFunc(object param) {
		InterData data = (InterData)param;
		// Parameters are a flat key, value list. "ss" is "1" for same sex and "2" otherwise.
		InterMng.Instance.SendMsg("4", new object[]{"tu", data.targetUserId, "di", data.dogId, "tdi", data.tDogId, "ss", data.SameSex?"1":"2"});
	}
	
	//取消高拜 - 此处对应的是客户端通讯录的标志：1
	void Btn_Fun_Cancel_GB() {
		InterData data = itemData.interData;
		MsgConfirmUI.i.Alert(true, CancelGB, data, null, null, "10094", new string[]{data.tUserName});
	}
	
	void CancelGB(object param) {
		InterData data = (InterData)param;
		// The pair's current opt is sent back as "oc".
		GiftManager.i.SendMsg("9", new object[]{"u", data.targetUserId, "di", data.dogId, "tdi", data.tDogId, "oc", data.opt});
	}
	
	void Btn_Fun_QH() {
		InterData data = itemData.interData;
		// A tLvl below 25 only shows an alert naming INTER_LAST_OPEN_LVL. Otherwise the code is
		// recomputed, and the gift tab opens only if AlertInterMsg returns true.
		if(data.tLvl < 25) { //如果离开前的等级比较低
			MsgConfirmUI.i.Alert("10084", new string[]{Constants.INTER_LAST_OPEN_LVL.ToString()});
			return;
		}
		int interCode = InterMng.Instance.InterLvlUp(data, InterMng.GetInterLvl(data.Val));
		if(InterMng.Instance.AlertInterMsg(interCode)) {
			CatInfo.i.OnClickClose();
			GiftUI.OpenUI(new object[]{GIFT_tAB_TYPE.QE_HUA, data});
		}
	}
	
	/// <summary>
	/// Opens the same QE_HUA tab as Btn_Fun_QH, but without the level or code checks.
	/// </summary>
	void Btn_Fun_GB() {
		CatInfo.i.OnClickClose();
		InterData data = itemData.interData;
		GiftUI.OpenUI(new object[]{GIFT_tAB_TYPE.QE_HUA, data});
	}
	
	/// <summary>
	/// Opt is compared as a string. With opt "4", or with no gift data outside opt "7", nothing
	/// happens.
	/// </summary>
	void Btn_Fun_ViewDetail() {
		InterData interD = itemData.interData;
		if(interD.opt != "4" && interD.opt != "7"  //如果不是高拜中或者祈花中
			&& itemData.gift != null) { //如果礼物数据不为空（是收到的被典藏后需要查看的详细）
			GiftUI.OpenUI(new object[]{GIFT_tAB_TYPE.SEE, itemData.gift});
		} else if (interD.opt == "7") { //如果是祈花中，需要判断如果是祈花中的话，判断是否是自己给出的，如果是则不能进入查看，如果不是则可以
			bool isBaby = false;
			// Baby value 1 does nothing. Values 5 and 4 proceed only when isMy is true, and values
			// 3 and 2 only when it is false. Values 5 and 3 mark a baby message. Any other value
			// goes on with isBaby false.
			switch (interD.baby) {
			case 1:
				return;
			case 5:
				if (!interD.isMy) {
					MsgConfirmUI.i.Alert("10124", new string[]{});
					return;
				} else {
					isBaby = true;
				}
				break;
			case 4:
				if (!interD.isMy) {
					MsgConfirmUI.i.Alert("10124", new string[]{});
					return;
				}
				break;
			case 3:
				if (interD.isMy) {
					MsgConfirmUI.i.Alert("10124", new string[]{});
					return;
				} else {
					isBaby = true;
				}
				break;
			case 2:
				if (interD.isMy) {
					MsgConfirmUI.i.Alert("10124", new string[]{});
					return;
				}
				break;
			}
			// A temporary MsgData is built only for the alert. The id is picked by isBaby, and the
			// user name plus both dog ids are the parameters.
			MsgData msg = new MsgData();
			if (isBaby) {
				//弹框提示
				msg.MsgId = "10125";
			} else {
				//弹框提示
				msg.MsgId = "10121";
			}
			msg.fromId = interD.targetUserId;
			msg.SetParamValues(new string[]{interD.tUserName, interD.tDogId.ToString(), interD.dogId.ToString()});
			MsgManager.AlertBabyMsg(msg);
		}
	}
}

/*
 * One row of the list shows two GameData entries: the viewed cat (infoData) and one linked cat
 * (xiaodiData). InitData must run first, because isXiaodi and every click handler read both
 * fields. The row text uses DAGE_DES when infoData's servant data names xiaodiData's user and dog
 * as its master, and XIAODI_DES otherwise. The buttons visit that user, request a BT_REVOLT
 * battle, or, after a confirm, send battlemsg "18".
 */
using UnityEngine;
using Dict = System.Collections.Generic.Dictionary<string, System.Collections.Generic.Dictionary<string, string>>;

public class CatInfoItemXiaodi : MonoBehaviour {
	const int LINE_NUM = 29; //字数大于此字数就换行
	const string BTN_NAME_NORMAL = "btn4"; //未操作时的按钮的状态图
	const string BTN_NAME_LOVE = "btn5"; //可以高拜时的按钮状态图
	
	public Material mat_header; //头像
	
	public UITexture pic_header; //主人头像
	public TextMesh txt_desc; //描述
	
	int interCode;
	[HideInInspector]
	public string fromUserId; //主人头像ID
	int msgIdx; //文件索引
	GameData xiaodiData = null;
	GameData infoData = null;
	public bool isXiaodi() {
		// Needs both data fields set, so it is only valid after InitData.
		return ClientBattleManager.i.IsServant(infoData.UserId, infoData.dogId, xiaodiData.UserId, xiaodiData.dogId);
	}
	public void InitData(GameData infoData, GameData data, int index) {
		this.infoData = infoData;
		xiaodiData = data;
		// Stores infoData before the null check, so a null second entry still leaves infoData set.
		if(xiaodiData == null) {
			return;
		}
		GameObject bgO = gameObject.transform.Find("bg").gameObject;
		UISlicedSprite bgSlicedSprite = (UISlicedSprite)bgO.GetComponent("UISlicedSprite");
		if(index%2 == 1) {
			bgSlicedSprite.spriteName =  "itembg2";
		}
		
		// All three action children start hidden.
		Transform visit = transform.FindChild ("visit");
		Transform fangkang = transform.FindChild ("fangkang");
		Transform shifang = transform.FindChild ("shifang");
		NGUITools.SetActive (visit.gameObject, false);
		NGUITools.SetActive (fangkang.gameObject, false);
		NGUITools.SetActive (shifang.gameObject, false);
		
		string inviteId = xiaodiData.UserId;
		fromUserId = inviteId;
		
		// The master check needs both the user id and the dog index to match.
		if(infoData.battleData.servantData.IsServant && infoData.battleData.servantData.MasterInfo.userId == xiaodiData.UserId && infoData.battleData.servantData.MasterInfo.index == xiaodiData.dogId) {
			txt_desc.text = string.Format(LocalLang.DAGE_DES, xiaodiData.Name, infoData.Name);
		} else {
			txt_desc.text = string.Format(LocalLang.XIAODI_DES, xiaodiData.Name, infoData.Name);
		}
	}
	
	//初始化主人头像
	void InitHeader(string fromUserId) {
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
		// A copied material keeps head textures from being shared between rows.
		pic_header.material = Instantiate(mat_header) as Material;
	}
	
	void Start () {
		InitFonts();
	}
	
	//显示字体
	void InitFonts() {
		Tool.InitContentTextMesh(txt_desc);
	}
	
	//刷新图片
	public void FreshHeadImg(string userId) {
		ImgData imgD = HeadImgManager.GetImgData(userId);
		if(imgD.HeadTt != null) {
			pic_header.material.mainTexture = imgD.HeadTt;
		}
	}
	
	void Update () {
	}
	
	public void OnClickVisit() {
		NGUITools.SetActive(CatInfo.i.gameObject, false);
		ParkMgr.i.VisitUser(xiaodiData.UserId);
	}
	
	public void OnClickFangKang() {
		// The viewed cat's ids come first and the linked cat's second, in the order RequestBattle
		// takes them.
		ClientBattleManager.i.RequestBattle(infoData.UserId, infoData.dogId, xiaodiData.UserId, xiaodiData.dogId, BattleType.BT_REVOLT);
	}
	
	public void OnClickShiFang() {
		MsgConfirmUI.i.Alert(true, ShifangOK, null, "10324", new string[]{xiaodiData.Name});
	}
	
	void ShifangOK(object param) {
		// Sends the viewed cat's dog id and the linked cat's user and dog ids.
		GameUtils.SendMsg("battlemsg", "18", new object[]{"dog_id", infoData.dogId, "t_user_id", xiaodiData.UserId, "t_dog_id", xiaodiData.dogId}); 
	}
	
	public void OnClick() {
		CatInfo.i.UpdateItems(TAB_TYPE.TAB_TYPE_XIAODI, transform);
	}
}

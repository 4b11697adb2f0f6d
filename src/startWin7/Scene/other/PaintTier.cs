/*
 * Handles mouse down, move and up on placed items. MouseDown looks up the BagItem by the
 * transform's name and stores it in item. MouseMove and MouseUp read that field, and MouseUp
 * clears it, so the three must arrive in down-move-up order. In sell mode isClick is set: each
 * move drags an icon, and a release inside the shop UI packs the item, possibly after a
 * confirmation. Otherwise events go to the picture handler, the click-info handlers or House.
 */
using System.Collections.Generic;
using UnityEngine;

public class PaintTier : MouseGo {
	public static PaintTier i;

	public BagItem item;
	public GUITexture icon;
	public bool isClick;
	static Dictionary<string, int> nz;

	public void Awake() {
		transform.parent = Global.i.transform;
		i = this;
	}

	public override void MouseDown(Transform tf, Vector3 posi) {
		item = PaintMgr.i.GetData(tf.name);
		// 添加指示牌点击时，显示节日UI（文字说明或需要点击的按钮）,查找名为ChristmasUI的子物体，交由子物体自执行
		if (item.sId == "40430002" || item.sId == "40430003" || item.sId == "40430004")
		{
			CreatChristmasUI(tf);
		}
		
		//显示jinzita批注按钮
		if ((item.nId & 0x7FF00000) == (int)Module.Tower)
		{
			this.CreatWorshipBtn(tf);			
		}
		
		if (Global.i.loc == Locale.Room) {
			// In the room, an item whose inSpace has low 16 bits equal to 2 stops here, after the
			// festival and worship UI have run. It gets no expiry alert, selling, shaking or House
			// handling.
			if ((item.std.inSpace & 0xffff) == 2) {
				return;
			}
		}
		//添加过期物体消息提示
		if (item.isMy && item.isExpire) {
			GameUtils.AlertExpire(item);
			return;
		}
		// 是否点击出售模式
		if (CatShopUI.IsTypeAct(2)){
			isClick=true;
			PaintMgr.i.SwitchTarCamUi(tf, item);
			return;
		}
		
		ItemManager.ShakeItem(tf, item.std.shakeType);	
		// Pictures still shake but skip House dragging. They are handled on release by MouseUpPic.
		if (item.sub == (int)Sub.Pic) {
			return;
		}
		House.i.MouseDown(tf, posi);
	}

	public override void MouseMove(Transform tf, Vector3 posi) {
		if (item.isExpire) {
			return;
		}
		
		if (isClick) {
            // 此处添加拖动图标
			if (icon == null) {
				icon = Store.i.GetIcon(item.std.iconId, 0, 0, Global.i.tempTier);
				Tool.DepthComp(17000, icon);
				PaintMgr.i.PackMove();
				NPaintUI.Unact();
			}
			Tool.MouseGuiTt(icon, posi);
			Global.i.ScaleIcon(icon, item.std.iconScale);
			Tool.ActComp(false, icon);
			Texture2D tt = Store.i.GetIconTt(item.std.iconId);
			if(tt != null){
				CatShopUI.i.DragSltItem(tt, posi);
			}			
			return;
		}

		if (item.sub == (int)Sub.Pic) {
			return;
		}
		House.i.MouseMove(tf, posi);
	}

	public override void MouseUp(Transform tf, Vector3 posi) {
		HandleClick(tf, posi);
		// 如果不是塔，则需去掉批注图层
		if ((item.nId & 0x7FF00000) != (int)Module.Tower)
		{
			Transform worshipTf = tf.FindChild("worship");
			if (worshipTf != null)
			{
				worshipTf.gameObject.SetActive(false);
			}			
		}
		// Cleared after each release; the next MouseDown sets it again.
		item = null;
	}	

	void HandleClick(Transform tf, Vector3 posi) {
		if (item.isExpire) {
			return;
		}

		if (isClick) {
			isClick = false;
			// A click in sell mode with no move has no icon, so it ends here without calling
			// PackItem or DontPack.
			if (icon == null) {
				return;
			}
			if (CatShopUI.i.IsInside(posi)) {
#region 使用绿星出售
			// The money type picks a text id for confirmation, with types 3 and 2 each having
			// their own id. Any other type packs immediately without asking.
			int k = MoneyManager.Instance.GetMoneyNowType(item.key);//物品类型
			string txt = null;
			switch (k){
			case 3:
				txt = "10049";
				break;
			case 2:
				txt = "10050";
				break;
			}
		
			if(txt == null){
				PaintMgr.i.PackItem();
			}else{
				// PackItem and DontPack are handed to the alert as its two callbacks, together
				// with the text id and the item's name.
				MsgConfirmUI.i.Alert(true, PaintMgr.i.PackItem, PaintMgr.i.DontPack, txt, item.std.name);
			}
	        	
#endregion
			} else {
				PaintMgr.i.DontPack();
			}
			// This cleanup runs for both outcomes: the shop's drag preview is hidden and the icon
			// is destroyed.
			Tool.NGUIActive(false, CatShopUI.i.uiSltItem.transform);
			Tool.Destroy(icon);
			icon = null;
			return;
		}

		MoneyManager.Instance.ClickPaint(tf);
		switch (item.sub) {
		case (int)Sub.Pic:
			MouseUpPic(tf);
			break;
		case (int)Sub.ClickInfo:
			// Each known sId first runs Gc on PaintMgr and DogMgr and then opens its UI. Unknown
			// ids do nothing.
			switch (item.std.sId)
			{
			case "41210001":
				PaintMgr.i.Gc();
    			DogMgr.i.Gc();
				FresbeeMgr.OpenUI(item);
				break;
			case "41210002":
				PaintMgr.i.Gc();
    			DogMgr.i.Gc();
				BigStomachDog.OpenUI(item);
				break;
			}
			break;
		default:
			House.i.MouseUp(tf, posi);
			break;
		}
	}

	void MouseUpPic(Transform tf) {
		// A picture without a path lets its owner choose an image. With a path, the texture of the
		// second material is shown, or a loading notice appears if that texture is still null.
		if (item.path == null) {
			if (item.isMy) {
				Native.i.ChooseImg(tf, item);
			}
		} else {
			Texture tt = tf.renderer.materials[1].mainTexture;
			if (tt == null) {
				NoticeUi.iNote(LocalLang.BagUi.loadPic);
			} else {
				PicViewUi.i.ViewPic(tt, tf, item);
			}
		}
	}	

    private void CreatWorshipBtn(Transform tf)
	{
		Transform worshipTf = tf.FindChild("worship");
		if (worshipTf != null)
		{
			Worship worship = worshipTf.GetComponent<Worship>();
			if (worship != null)
			{
				worship.SetItem(this.item);
				//显示批注按钮
				worship.ShowBtnWorship();	
			}
		}
	}

	/// <summary>
	/// 添加节日指示牌点击响应UI
	/// </summary>
	/// <param name="tf"></param>
	private void CreatChristmasUI(Transform tf)
	{
		Transform obj = tf.FindChild("ChristmasUI");
		if (obj != null)
		{
			ChristmasTree christmasTree = obj.GetComponent<ChristmasTree>();
			if (christmasTree != null)
			{
				christmasTree.SetItem(this.item);
				// This toggles the festival UI. If the shake button is visible, both buttons are
				// hidden and the timer is reset. Otherwise the shake button appears, and the gain
				// button appears only in the player's own room.
				if (christmasTree.btnShake.activeInHierarchy)
				{
					christmasTree.HideBtnGain();
					christmasTree.HideBtnShake();
					christmasTree.ResetTimer();
				}
				else
				{
					christmasTree.ShowBtnShake();
					if (Global.i.IsMyRoom)
					{
						christmasTree.ShowBtnGain();
					}
				}
			}
		}
	}
}

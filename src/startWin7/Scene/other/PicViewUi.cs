/*
 * Modal picture viewer that shows a dark backing, the picture and a close button, plus a change
 * button and label in the player's own room only. ViewPic sizes and centres these around the
 * screen half-sizes, stores the transform and bag item, and then activates the viewer. Close
 * deactivates it and drops the stored references. Change passes the stored transform and item to
 * Native.ChooseImg.
 */
using UnityEngine;

public class PicViewUi : MouseUi {
	public Texture2D turnTt;
	public Texture2D turnOnTt;
	public Texture2D closeTt;
	public Texture2D closeOnTt;
	public static PicViewUi i;

	GUITexture bg;
	GUITexture view;
	GUITexture turn;
	GUITexture close;

	Transform tf;
	public BagItem item;
	GUIText txtChg;

	public bool isAct {
		get {
			return _isAct;
		}
		set {
			if (_isAct == value) {
				return;
			}
			_isAct = value;
			if (value) {
				Tool.ActComp(true, bg, view, close);
				// The change button and its label are shown only in the player's own room.
				Tool.ActComp(Global.i.IsMyRoom, turn, txtChg);
			} else {
				_Unact();
				// Clearing tf makes a later change click do nothing until ViewPic runs again.
				tf = null;
				item = null;
			}
			SoundManager.ClickBtn();
		}
	}
	bool _isAct;

	public void Awake() {
		transform.parent = Global.i.transform;
		i = this;
	}

	public void Start() {
		// All elements are built at runtime; the backing uses DarkUi's black texture.
		bg = Tool.BldGuiTt(DarkUi.i.blackTt, this);
		view = Tool.BldGuiTt(this);
		turn = Tool.BldGuiTt(turnTt, Cons.hGameH - 64, 0, this);
		close = Tool.BldGuiTt(closeTt, this);
		txtChg = GameUtils.GetGUIText(transform, "txtChg", CustomColor.COLOR_WHITE, TextAnchor.MiddleCenter, Cons.hGameH, 0, LocalLang.MODIFY);
		Tool.DepthComp(14200, bg, view, turn, close, txtChg);
		_Unact();
	}

	void _Unact() {
		Tool.ActComp(false, this);
		gameObject.active = true;
	}

	public override void MouseDown(GUIElement guiE, Vector3 posi) {
		if (guiE == close) {
			close.texture = closeOnTt;
		} else if (guiE == turn || guiE == txtChg) {
			turn.texture = turnOnTt;
			SoundManager.ClickBtn();
		}
	}

	public override void MouseUp(GUIElement guiE, Vector3 posi) {
		if (guiE == close) {
			close.texture = closeTt;
			isAct = false;
		} else if (guiE == turn || guiE == txtChg) {
			turn.texture = turnTt;
			if (tf != null) {
				Native.i.ChooseImg(tf, item);
			}
		}
	}

	public void ViewPic(Texture tt, Transform _tf, BagItem _item) {
		tf = _tf;
		item = _item;
		float w = item.std.hw;
		float h = item.std.vw;
		// The backing is 20 larger each way and centred on the same point. For example, a 200×100
		// picture gets a 220×120 backing at hGameH−110, hGameV−60.
		float w2 = w + 20;
		float h2 = h + 20;
		float x = Cons.hGameH - w / 2;
		float y = Cons.hGameV - h / 2;
		float x2 = Cons.hGameH - w2 / 2;
		float y2 = Cons.hGameV - h2 / 2;
		// Puts the close button 32 in from the picture's far corner on both axes.
		float rx = w + x - 32;
		float ry = h + y - 32;
		// The change button sits 16 below the backing's edge, and its label 10 above that.
		float ty = y2 - 16;

		Tool.GuiTtHV(bg, w2, h2);
		Tool.GuiTtHV(view, w, h);
		Tool.GuiEHV(bg, x2, y2);
		Tool.GuiEHV(view, x, y);
		Tool.GuiEHV(close, rx, ry);
		Tool.GuiEV(turn, ty);
		Tool.GuiEV(txtChg, ty + 10);
		view.texture = tt;
		isAct = true;
	}
}

/*
 * Singleton overlay of four arrow GUITextures, each with a pressed twin, that moves PaintMgr's
 * target forward, back, left or right. Act starts a load of the "PaintUi" level when no instance
 * exists, and isLoadLv stops repeat loads. Awake then registers the instance, and Start lays out
 * the arrows and activates them. The panel hides itself after Constants.paintHideTime seconds
 * without arrow use. Hiding destroys the component and clears isLoadLv, so the next Act loads it
 * again. iPostRender draws the target mesh with the house paint material.
 */
using UnityEngine;

public class PaintUi : MouseUi {
	public static PaintUi i;
	/// <summary>
	/// True from the load request until Gc or LogoutGC clears it.
	/// </summary>
	static bool isLoadLv;

	public GUITexture up;
	public GUITexture upOn;
	public GUITexture down;
	public GUITexture downOn;
	public GUITexture left;
	public GUITexture leftOn;
	public GUITexture right;
	public GUITexture rightOn;

	/// <summary>
	/// While true, Update runs the auto-hide timer.
	/// </summary>
	public bool isTime;
	public float prevTime;
	bool _isAct;
	bool isAct {
		get {
			return _isAct;
		}
		set {
			// Any assignment restarts the hide timer, even one that does not change the state.
			prevTime = Time.time;
			if (_isAct == value) {
				return;
			}
			_isAct = value;
			if (value) {
				// Only the four normal arrows are shown; the pressed twins stay hidden until a
				// press.
				Tool.ActComp(true, up, down, left, right);
				isTime = true;
			} else {
				_Unact();
				isTime = false;
				Gc();
				// When the panel hides while PaintTier is not clicked, PaintMgr switches its
				// target.
				if (!PaintTier.i.isClick) {
					PaintMgr.i.SwitchTar();
				}
			}
			SoundManager.ClickBtn();
		}
	}
	public static void Act() {
		// With no live instance the level is loaded, at most once until isLoadLv is cleared. With
		// a live instance, only its hide timer restarts.
		if (i == null) {//ui为空才创建
				if (isLoadLv) {
					return;
				}
				isLoadLv = true;
				Native.i.LoadLv("PaintUi");
		} else {
			i.isAct = true;
		}
	}
	
	//关掉打开新物品并转视角的操作面板
	public static void Unact(){
		if (i == null) {
			return;
		}
		i.isAct = false;  
	}

	public static void iPostRender() {
		if (i == null) {
			return;
		}
		i.PostRender();
	}

	public static void LogoutGC() {
		isLoadLv = false;	//在登出场景时关掉gc
	}

	public void Awake() {
		transform.parent = Global.i.transform;
		i = this;
	}

	public void Start() {
		// ge shifts every arrow by 200 on the vertical axis; for example, up ends at 320 and down
		// at 200.
		int ge = 200;	//改箭头位置
		Tool.InitGuiTt(up, 200, 120 + ge, "Scene/HouseRes/Paint/Up");
		Tool.InitGuiTt(upOn, 200, 120 + ge, "Scene/HouseRes/Paint/Up");
		Tool.InitGuiTt(down, 200, 0 + ge, "Scene/HouseRes/Paint/Down");
		Tool.InitGuiTt(downOn, 200, 0 + ge, "Scene/HouseRes/Paint/DownOn");
		Tool.InitGuiTt(left, 130, 60 + ge, "Scene/HouseRes/Paint/Left");
		Tool.InitGuiTt(leftOn, 130, 60 + ge, "Scene/HouseRes/Paint/Left");
		Tool.InitGuiTt(right, 270, 60 + ge, "Scene/HouseRes/Paint/Right");
		Tool.InitGuiTt(rightOn, 270, 60 + ge, "Scene/HouseRes/Paint/Right");
		Tool.DepthComp(14000, up, upOn, down, downOn, left, leftOn, right, rightOn);
		// Everything is hidden first; _isAct starts false, so the setter then runs the full
		// activation.
		_Unact();
		isAct = true;
	}

	void _Unact() {
		// Turns off the components, then sets the GameObject itself back to active.
		Tool.ActComp(false, this);
		gameObject.active = true;
	}

	public void Update() {
		if (isTime) {
			Time2Hide();
		}
	}

	public override void MouseDown(GUIElement guiE, Vector3 posi) {
		// A press swaps an arrow for its pressed twin and plays the click sound.
		if (guiE == up) {
			Tool.ActComp(true, upOn);
			Tool.ActComp(false, up);
			SoundManager.ClickBtn();
		} else if (guiE == down) {
			Tool.ActComp(true, downOn);
			Tool.ActComp(false, down);
			SoundManager.ClickBtn();
		} else if (guiE == left) {
			Tool.ActComp(true, leftOn);
			Tool.ActComp(false, left);
			SoundManager.ClickBtn();
		} else if (guiE == right) {
			Tool.ActComp(true, rightOn);
			Tool.ActComp(false, right);
			SoundManager.ClickBtn();
		}
	}

	public override void MouseUp(GUIElement guiE, Vector3 posi) {
		if (guiE == up) {
			Tool.ActComp(true, up);
			Tool.ActComp(false, upOn);
			PaintMgr.i.LayoutFwd();
			// Each move restarts the hide timer, so steady use keeps the panel open.
			prevTime = Time.time;
		} else if (guiE == down) {
			Tool.ActComp(true, down);
			Tool.ActComp(false, downOn);
			PaintMgr.i.LayoutBack();
			prevTime = Time.time;
		} else if (guiE == left) {
			Tool.ActComp(true, left);
			Tool.ActComp(false, leftOn);
			PaintMgr.i.LayoutLeft();
			prevTime = Time.time;
		} else if (guiE == right) {
			Tool.ActComp(true, right);
			Tool.ActComp(false, rightOn);
			PaintMgr.i.LayoutRight();
			prevTime = Time.time;
		}
	}

	void PostRender(){
		Transform tf = PaintMgr.i.tarTf;
		Mesh mesh = PaintMgr.i.tarMesh;
		// Nothing is drawn without a target, or while PaintTier has an icon.
		if(tf==null||PaintTier.i.icon != null){
			return;
		}	
		House.i.paintMat.SetPass(0);	
		Graphics.DrawMeshNow(mesh, tf.position, tf.rotation);
	}
	
	void Time2Hide() {
		// Hides once Constants.paintHideTime seconds have passed since the last restart of the
		// timer.
		if (Time.time - prevTime < Constants.paintHideTime) {
			return;
		}
		isAct = false;
	}

	void Gc() {
		Tool.Destroy(this);
		isLoadLv = false;
	}
}

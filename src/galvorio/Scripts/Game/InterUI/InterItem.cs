using UnityEngine;

// A button of the interaction menu that InterUI shows over the touched dog.
// menuTop (level 0) sits on the dog and opens the main items (level 1, kinds of interaction);
// a level-1 item opens its children (level 2, the interactions of inter.xml, one command each)
// into the slots after it. interItems holds the items shown in the slots, guiPosArr the slots'
// offsets (design pixels) from the dog, on an arc at its right.
public class InterItem : MonoBehaviour {
	private const float RADIUS = 120f;
	public static Vector2[] guiPosArr = BuildSlots(8);
	public static InterItem[] interItems = new InterItem[guiPosArr.Length];

	public Texture2D pic;
	public Texture2D picDown;
	public string tip;
	public string cmd;					// command of an interaction (cmd_ia_*)
	public bool baiNian;				// the New-Year bow, open only in the spring festival
	public InterItem[] childs;

	[HideInInspector] public int menuLvl;
	[HideInInspector] public int posIdx;
	[HideInInspector] public int resetPosIdx;
	[HideInInspector] public InterXMLData interXMLData;

	private GUITexture gui;
	private GUIText txtTip;

	private static Vector2[] BuildSlots(int cnt) {
		Vector2[] arr = new Vector2[cnt];
		for (int idx = 0; idx < cnt; idx++) {
			float angle = (105f - 30f * idx) * Mathf.Deg2Rad;
			arr[idx] = new Vector2(Mathf.Cos(angle) * RADIUS, Mathf.Sin(angle) * RADIUS);
		}
		return arr;
	}

	// Whether some of its children are shown.
	public bool opened {
		get {
			if (childs == null) return false;
			foreach (InterItem child in childs) {
				if (child.posIdx < interItems.Length && interItems[child.posIdx] == child) return true;
			}
			return false;
		}
	}

	public void Init(Transform parent, int lvl) {
		menuLvl = lvl;
		interXMLData = CommonUtils.IsEmpty(cmd) ? null : InterMng.GetInterXMLData(cmd);
		if (interXMLData == null) {
			interXMLData = new InterXMLData();
			interXMLData.cmd = cmd;
		}
		gui = pic != null ? Tool.BldGuiTt(pic, parent) : Tool.BldGuiTt(parent);
		gui.name = name;
		txtTip = FontTool.GetGUITextWhiteMatCC(parent, 0f, 0f, tip ?? string.Empty);
		Tool.DepthComp(6100f + lvl, gui, txtTip);
		SetVisible(false, Vector2.zero);
		if (childs == null) return;
		for (int idx = 0; idx < childs.Length; idx++) {
			childs[idx].resetPosIdx = idx;
			childs[idx].Init(parent, lvl + 1);
		}
	}

	// Shows the item at the dog's screen point pos (a slot item at its slot), or hides it and frees its slot.
	public void SetVisible(bool visible, Vector2 pos) {
		Tool.ActComp(visible, gui, txtTip);
		if (!visible) {
			if (menuLvl > 0 && posIdx < interItems.Length && interItems[posIdx] == this) interItems[posIdx] = null;
			return;
		}
		Vector2 at = new Vector2(Tool.UnPxH(pos.x), Tool.UnPxV(pos.y));
		if (menuLvl > 0) {
			interItems[posIdx] = this;
			at += guiPosArr[posIdx];
		}
		float halfH = pic == null ? 0f : pic.width / 2f;
		float halfV = pic == null ? 0f : pic.height / 2f;
		Tool.GuiEHV(gui, at.x - halfH, at.y - halfV);
		Tool.GuiEHV(txtTip, at.x, at.y - halfV - 12f);
		gui.color = IsLocked() ? new Color(0.25f, 0.25f, 0.25f, 0.5f) : new Color(0.5f, 0.5f, 0.5f, 0.5f);
	}

	// Shows the item closed: its children hidden.
	public void InitVisible(bool visible, Vector2 pos) {
		ReleaseClick();
		if (childs != null) {
			foreach (InterItem child in childs) child.InitVisible(false, pos);
		}
		SetVisible(visible, pos);
	}

	public void SetTipText(bool visible) {
		Tool.ActComp(visible && gui.gameObject.active, txtTip);
	}

	public bool IsClicked(GUIElement guiE) {
		return guiE != null && (guiE == gui || guiE == txtTip) && gui.gameObject.active;
	}

	public void MouseDown(GUIElement guiE) {
		if (picDown != null) gui.texture = picDown;
	}

	public void MouseUp(GUIElement guiE) {
		if (menuLvl == 0) {
			ReleaseClick();
			if (opened) {
				HideSlots();
			} else {
				InterUI.i.OpenMenu(this);
			}
		} else if (childs != null && childs.Length > 0) {
			InterUI.i.OpenMenu(this);		// stays pressed while its children are open
		} else {
			ReleaseClick();
			DoInter();
		}
	}

	public void ReleaseClick() {
		if (gui != null) gui.texture = pic;
	}

	private bool IsLocked() {
		if (interXMLData.disable || baiNian && !InterUI.i.isCanBaiNian) return true;
		if (interXMLData.lvl <= 0) return false;
		InterData interData = InterMng.Instance.GetInterDataByKey(InterUI.mySltName, InterUI.tarSltName);
		return interData == null || InterMng.GetInterLvl(interData.Val) < interXMLData.lvl;
	}

	// Starts the interaction: my dog plays the command with the other dog; the menu comes back when it ends (CmdIAEnd).
	private void DoInter() {
		if (CommonUtils.IsEmpty(cmd) || IsLocked()) return;
		if (DataFactory.MyUserData.power < interXMLData.power) {
			GameUtils.AlertPower("10013", DataFactory.GetData<GameData>(InterUI.mySltName).Name);
			return;
		}
		InterUI.isPK = cmd.StartsWith("cmd_ia_pk");
		InterUI.m_bIsBaiNian = baiNian;
		if (InterUI.isPK || baiNian) {
			InterUI.pkIDog = InterUI.mySltName;
			InterUI.pkODog = InterUI.tarSltName;
		}
		InterUI.single = true;
		InterMng.Instance.addInterVal = true;
		InterUI.i.SetMenuVisible(false);
		// the dogs may still stand in the last interaction's steps (cmd_ia_hold, cmd_ia_end), which refuse any other step
		// while an interaction runs: the flag is raised once the command has started
		AnimationManager.PlayTargetAnimation(DogMgr.i.GetDog(InterUI.mySltName), cmd);
		InterMng.Instance.interFlag = true;
	}

	private static void HideSlots() {
		for (int idx = 0; idx < interItems.Length; idx++) {
			if (interItems[idx] != null) interItems[idx].SetVisible(false, Vector2.zero);
		}
	}

	// A PK or New-Year show has ended.
	public static void ShowEnd() {
		InterUI.isPK = false;
		InterUI.m_bIsBaiNian = false;
		InterUI.pkIDog = null;
		InterUI.pkODog = null;
	}

	// The interaction cannot go on (e.g. no food to share): drop it and close the menu.
	public static void Close() {
		ShowEnd();
		InterMng.Instance.interFlag = false;
		InterUI.single = false;
		if (InterUI.i == null) return;
		InterUI.i.intering = false;
		InterUI.i.SetMenuVisible(false);
		HideSlots();
	}
}

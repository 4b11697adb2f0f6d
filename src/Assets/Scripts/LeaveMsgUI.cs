/*
 * Runs one leave-message panel. OpenUI loads the "LvMsg" scene additively the first time; later
 * calls only reactivate the existing instance, which Awake registered as the static instance and
 * moved under Global. Callers set the static key and json before the panel sends. SendMsg adds the
 * Base64-encoded input to json under key, passes json to GameUtils.SendMsg, and hides the panel.
 */
using UnityEngine;

/// <summary>
/// unity code
/// </summary>
public class LeaveMsgUI : MonoBehaviour {
	
	private static LeaveMsgUI _i;
	public static LeaveMsgUI i {
		get { return _i; }
	}
	public Transform btn_send;
	public YxInput yx_input;
	public Transform btn_close;
	public TextMesh txt_send;
	
	public static string key;
	[HideInInspector] public static JSONObject json;
	
	public static void OpenUI() {
		if (i == null) {
            Application.LoadLevelAdditive("LvMsg");
        } else if (!i.isAct) { i.SetAwake(true); }
    }
    
    [HideInInspector] public bool isAct { get { return gameObject.active; } }
	public void SetAwake(bool isShow) {
	    NGUITools.SetActive(gameObject, isShow);
	    // Showing clears both the input value and its label, so a reopened panel starts empty.
	    if (isShow) { FreshUI(); }
	}

	private void Awake() {
		_i = this;
		this.transform.parent = Global.i.transform;
	}

	private void Start() {
		InitFont();
	}
	
	private void InitFont() {
	    txt_send.font = Global.i.btnFont;
        txt_send.renderer.material = Global.i.btnMat;
		txt_send.text = LocalLang.SEND_MSG;

		yx_input.label.font = Global.i.nFont;
        yx_input.label.renderer.material = Global.i.nFontMat;
	}

	private void FreshUI() {
		yx_input.text = string.Empty;
		yx_input.label.text = string.Empty;
	}

	private void SendMsg() {
	    // Empty input shows an alert and sends nothing.
	    if (string.IsNullOrEmpty(yx_input.text)) {
			TipDlg.i.AlertMsg(LocalLang.CommConst.STR_PROMPT, LocalLang.LVMSG_NULL, LocalLang.OK);
			return;	            
	    }
	    if (json == null) { Debug.LogError("json is null in lvmsg scene"); return; }
	    json.Add(key, CommonUtils.Base64Encode(yx_input.text));
	    GameUtils.SendMsg(json);
		SetAwake(false);
	}
	
	private void Close() {
	    SetAwake(false);
	}
}

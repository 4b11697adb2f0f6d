/*
 * Full-screen overlay built from generated 1-pixel textures: a dark GUITexture covering a 960x640
 * area and a centered wait animation, both on the Block layer at depth 90000. Setting isAct true
 * starts a fade that steps dark through tts, then animates wait, and a timeout that turns
 * everything off with a notice. The Top*, *Depth and ActInNGUI members instead show dark at a
 * fixed shade with wait hidden.
 */
using UnityEngine;

/// <summary>
/// unity code
/// </summary>
public class NewDarkUI : MonoBehaviour {
	
	public static NewDarkUI i;
	public GUITexture dark;
	public GUITexture wait;
	public Texture2D[] waitTts;
	public Texture2D[] tts;
	public Texture2D blackTt;
	public Texture2D darkTt;
	public Texture2D darkTtD;
	public Texture2D noneTt;
	public Texture2D whiteTt;
    
    public bool isAct {
        get { return _isAct; }
        set {
            // Setting the same value again returns early, so a running animation and its timer are
            // not restarted.
            if (_isAct == value) { return; }
            _isAct = value;
            if (value) {
                dark.texture = tts[0];
                Tool.DepthComp(90000f, dark);
                Tool.ActComp(true, dark);
                Tool.ActComp(false, wait);
                // appCnt 3 lets the first Appear pass the cntVal check at once, and ttIdx starts
                // at 1 because tts[0] is already shown.
                appCnt = 3; cntVal = 1; ttIdx = 1;
                prevTime = Time.time;
                isAppear = true;		
                isWait = false;
            } else {
				Tool.ActComp(false, dark, wait);
                isAppear = false;
            }
        }
    }
    private bool _isAct;
    public bool isAppear;
    
    public float noneDepth {
        set {
            dark.texture = noneTt;
            Tool.DepthComp(value, dark);
            Tool.ActComp(true, dark);
            Tool.ActComp(false, wait);
        }
    }

    public float darkDepth {
        set {
            dark.texture = darkTt;
            Tool.DepthComp(value, dark);
            Tool.ActComp(true, dark);
            Tool.ActComp(false, wait);
        }
    }
	public void ActInNGUI(){
		dark.texture = darkTt;
		Tool.ActComp(true, dark);
		Tool.ActComp(false, wait);
	}
	
	public float blackDepth {
        set {
            dark.texture = blackTt;
            Tool.DepthComp(value, dark);
            Tool.ActComp(true, dark);
            Tool.ActComp(false, wait);
        }
    }

    public void Awake() {
        i = this;
        // When Global.i is null at Awake, _Start does not run and dark, wait and tts keep their
        // inspector values.
        if (Global.i == null) { return; }
        _Start();
    }
    
    private void _Start() {
        tts = new Texture2D[5];
        for (int j = 0; j < tts.Length; j++) {
            // Alpha rises in fifths: tts[0] has alpha 0.2, and tts[4], reused as blackTt, is fully
            // opaque.
            Color color = new Color(0f, 0f, 0f, (j + 1f) / tts.Length);
            tts[j] = Tool.Bld1PxTt(color);
        }
        blackTt = tts[tts.Length - 1];

        darkTt = Tool.Bld1PxTt(0f, 0f, 0f, 255 * 0.3f);
        darkTtD = Tool.Bld1PxTt(0f, 0f, 0f, 255 * 0.6f);
        noneTt = Tool.Bld1PxTt(0f, 0f, 0f, 0f);
        whiteTt = Tool.Bld1PxTt(Color.white);
        dark = Tool.BldGuiTt(darkTt, 0f, 0f, 960f, 640f, this);
        dark.gameObject.layer = LayerMask.NameToLayer("Block");

        ResInfo info = ResInfoMgr.i.GetPic("Lang/loading01");
        // Centers the wait image using the loading01 picture size; for example, a 200x100 picture
        // is placed at 380,270.
        wait = Tool.BldGuiTt(waitTts[0], (960f - info.h) / 2, (640f - info.v) / 2, info.h, info.v, this);
        wait.gameObject.layer = LayerMask.NameToLayer("Block");
        Tool.DepthComp(90000f, dark, wait);
        Tool.ActComp(false, dark, wait);
    }

    public void Update() {
        if (isAppear) {
            Appear();
            Timeout();
        }
    }

    public int appCnt;
    public int cntVal;
    public int ttIdx;
    public bool isWait;
    /// <summary>
    /// Advances one step every cntVal frames. During the fade cntVal is 1, so dark moves from
    /// tts[1] to tts[4] on consecutive frames. When ttIdx reaches tts.Length, wait is shown at
    /// waitTts[0] and cntVal becomes 3, and later steps cycle waitTts, wrapping ttIdx to 0.
    /// </summary>
    private void Appear() {
        appCnt++;
        if (appCnt < cntVal) { return; }
        appCnt = 0;
        if (isWait || Tool.CompAct(wait)) {
            if (ttIdx == waitTts.Length) { ttIdx = 0; }
            wait.texture = waitTts[ttIdx];
            ttIdx++;
        } else {
            if (ttIdx == tts.Length) {
                ttIdx = 1; cntVal = 3;
                wait.texture = waitTts[0];
				Tool.ActComp(true, wait);
            } else {
	            dark.texture = tts[ttIdx];
	            ttIdx++;
            }
        }
    }
    
    public float prevTime;
    private void Timeout() {
        // Time is counted from when isAct last became true; after Constants.darkTimeout seconds
        // the overlay turns off.
        if (Time.time - prevTime < Constants.darkTimeout) { return; }
        isAct = false;
		NoticeUi.iNote(LocalLang.DarkUi.timeout);
    }
    
    public void TopNone() {
        dark.texture = noneTt;
        Tool.DepthComp(90000f, dark);
        Tool.ActComp(true, dark);
        Tool.ActComp(false, wait);
    }

    public void TopDark() {
        dark.texture = darkTt;
        Tool.DepthComp(90000f, dark);
        Tool.ActComp(true, dark);
        Tool.ActComp(false, wait);
    }
    
    public void TopBlack() {
    	dark.texture = blackTt;
        Tool.DepthComp(90000f, dark);
        Tool.ActComp(true, dark);
        Tool.ActComp(false, wait);
    }
    
    public void Unact() {
        Tool.ActComp(false, dark, wait);
    }
    
    public void TopWait() {
        // Going through isAct starts the timer and the animation only if isAct was false. isWait
        // then skips the fade, so each step changes the waitTts frame every third frame over the
        // darkTt shade.
        isAct = true; isWait = true; cntVal = 3; dark.texture = darkTt;
    }
}

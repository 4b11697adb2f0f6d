/*
 * Draws a 960x640 overlay with a loading spinner in front of other UI. Setting isAct to true fades
 * the overlay in through five alpha steps, then cycles the spinner until Constants.darkTimeout
 * elapses, when it hides and shows a notice. The depth setters and Top methods instead show one
 * fixed texture with the spinner hidden.
 */
using UnityEngine;

public class DarkUi : MonoBehaviour {
	public static DarkUi i;

	public GUITexture dark, wait;
	public Texture2D[] tts, waitTts;
	public Texture2D blackTt, darkTt, darkTtD, noneTt,whiteTt;
	
	public bool isAppear;  //是否状态切换
	public int appCnt, cntVal;
	public int ttIdx;
	public bool isWait;
	public float prevTime;
	
	public Transform darkCamera;
	
	#region
	bool _isAct;
	public bool isAct {
		set {
			// Setting the same value does nothing, so a repeated isAct = true neither restarts the
			// fade nor resets the timeout.
			if(_isAct == value) return;
			_isAct = value;
			
			// show
			if (value) {
				dark.texture = tts[0];
				Tool.DepthComp(90000f, dark);
				Tool.ActComp(true, dark);
				Tool.ActComp(false, wait);
				// appCnt starting above cntVal lets the first Appear call advance at once; with
				// cntVal 1 the fade steps every frame.
				appCnt = 3;
				cntVal = 1;   //通过该值来控制背景的浓度变化和loading圆圈的旋转速度
				ttIdx = 1;
				prevTime = Time.time;
				isAppear = true;
				isWait = false;
				
				Tool.ActComp(true, darkCamera);
			} else {
				Tool.ActComp(false, dark, wait);
				isAppear = false;
				Tool.ActComp(false, darkCamera);
			}
		}
		get{return _isAct;}
	}
	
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
	
	public void ActInNGUI()
	{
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
	#endregion
	
	#region
	public void Awake() {
		i = this;
		
		// test cscene
		if (Global.i == null) {
			return;
		}
		
		_Start();
	}
	
	void _Start() {		
		// load tt				
		tts = new Texture2D[5];
		for (int i = 0; i < tts.Length; i++) {
			// Alphas are 0.2, 0.4, 0.6, 0.8 and 1.0, so blackTt is fully opaque.
			Color cr = new Color(0,0,0,(i+1f)/tts.Length);
			tts[i] = Tool.Bld1PxTt(cr);  //bld 1 pixel texture
		}
		blackTt = tts[tts.Length-1];
		darkTt = Tool.Bld1PxTt(0,0,0,76.5f);
		darkTtD = Tool.Bld1PxTt(0,0,0,153f);
		noneTt = Tool.Bld1PxTt(0,0,0,0);
		whiteTt = Tool.Bld1PxTt(Color.white);

    
        //创建背景
		dark = Tool.BldGuiTt(darkTt, 0, 0, 960, 640, this);
        //创建loading圆圈
		ResInfo info = ResInfoMgr.i.GetPic("Lang/loading01");
        // Centres the spinner: (960 - width)/2 and (640 - height)/2.
        wait = Tool.BldGuiTt(waitTts[0], (960f - info.h)/2f, (640f - info.v)/2f, info.h, info.v, this);

		dark.gameObject.layer = darkCamera.gameObject.layer;
		wait.gameObject.layer = darkCamera.gameObject.layer;
		Tool.DepthComp(90000f, dark, wait);
		Tool.ActComp(false, dark, wait, darkCamera);
	}
	#endregion
	
	public void Update() {
		if (isAppear) {
			Appear();
			Timeout();
		}
	}
	
	void Appear() {
        //appCnt完成背景的layer变化
		++appCnt;
		// With cntVal 3, appCnt runs 1 and 2 before returning and 3 proceeds, so the spinner
		// advances every third frame.
		if (appCnt < cntVal) return;
		appCnt = 0;

		// Once in wait mode or the spinner is shown, only the spinner frames cycle, wrapping to 0
		// at the end.
		if (isWait || Tool.CompAct(wait)) {
			if (ttIdx == waitTts.Length) {
				ttIdx = 0;
			}
			wait.texture = waitTts[ttIdx];
			++ttIdx;
			return;
		}

		// The fade ends when all five alpha steps are used: the spinner shows frame 0, and ttIdx
		// restarts at 1 for the next frame.
		if (ttIdx == tts.Length) {
			ttIdx = 1;
			cntVal = 3;
			wait.texture = waitTts[0];
			Tool.ActComp(true, wait);
			return;
		}

		dark.texture = tts[ttIdx];
		++ttIdx;		
	}
	
	//time out
	void Timeout() {
		// Time is measured from prevTime, set when the overlay was activated.
		if (Time.time - prevTime < Constants.darkTimeout) {
			return;
		}
		
		isAct = false;
        NoticeUi.iNote(LocalLang.DarkUi.timeout);
	}
	
	//NGUI调用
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
		// isAct is set first because its setter resets isWait and cntVal; if the overlay is
		// already active, the setter returns early and only the values below change.
		isAct = true;
		isWait = true;
		cntVal = 3;
		dark.texture = darkTt;
	}
}

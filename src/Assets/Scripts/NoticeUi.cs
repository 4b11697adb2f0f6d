/*
 * Shows notices in a banner that slides up from below, stays for a set time and slides back down.
 * Text is broken into lines, and the panel's pieces are sized by the line count. The slide
 * distance maxH is exactly the gap between the hidden and shown positions. Notes that arrive while
 * a notice is showing or sliding wait in cacheTxss and are shown in turn. Static wrappers forward
 * to the instance stored in i by Awake, and _Start must run before any note, because it creates
 * the queue. A forever note has an infinite hide time and stays until closed or deactivated.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// unity code
/// </summary>
public class NoticeUi : MouseUi {

    public static NoticeUi i;

    public Transform trans_top;
    public Transform trans_mid;
    public Transform trans_tx;
    public Transform trans_btm;
    
    public Transform trans_panel;
    public Transform trans_close;
    
    public TextMesh txt_content;

    private float midScaleV;
    
    private bool isFold;
    private bool isMove;
    private float moveSpeed;
    private float moveTime;
    private float moveVal;
    private float maxH;

    private Queue<string[]> cacheTxss;

    private bool isUpdateTime;
    private float prevTime;
    private float hideTime;
    
    public float topV;
    private float midV;
    public float btmV;

	#region 对外函数

	public static void iNoteForever(string tx, params string[] vals) {
        iNoteForever(string.Format(tx, vals));
    }
    
    public static void iNoteForever(string tx) {
	    i.NoteForever(tx);
    }

    public static void iNoteFormat(string tx, params string[] vals) {
        tx = string.Format(tx, vals);
        iNote(tx);
    }
    
    public static void iNote(string tx) {
        i.Note(tx);
    }

    public static void iNote(params string[] txs) {
        i.Note(txs);
    }
    
    public static void Unact() {
        i.isAct = false;
    }
    
    public static void iUnactAll() {
        i.UnactAll();
    }
    
    #endregion

    #region isAct, isForever属性
    
    private bool _isAct;
    private bool isAct {
        get { return _isAct; }
        set {
            if (_isAct == value) { return; }
            _isAct = value;

            // Activation adds maxH to the pending slide and starts the hide timer; deactivation
            // subtracts it. Move then works off the pending amount.
            if (value) {
                Show(value);
                isFold = false;
                
                moveVal += maxH;
                moveTime = 0.2f;
                
                UpdTime();
                isUpdateTime = true;
            } else {
                moveVal -= maxH;
                moveTime = 0.15f;

                isUpdateTime = false;
            }
            isMove = true;
        }
    }
    
    private void Show(bool isShow) {
        NGUITools.SetActive(this.gameObject, isShow);
	}

    private bool _isForever;
    public bool isForever {
        get { return _isForever; }
        set {
            if (_isForever == value) { return; }
            _isForever = value;
            UpdHideTime();
        }
    }
    
    #endregion

    public void Awake() {
        i = this;
    }
    
    public void _Start() {
        isFold = true;
        cacheTxss = new Queue<string[]>();
        
        midScaleV = 28f;

        txt_content.renderer.material = Global.i.fontWhiteMat;
        txt_content.font = Global.i.font;
        _Unact();
    }
    
    private void _Unact() {
        Tool.ActComp(false, this);
        gameObject.active = true;
    }

    public void Update() {
        if (isMove) {
            Move();
        }
        
        if (isUpdateTime) {
            Time2Hide();
        }
    }
    
    private void OnClose() {
        isAct = false;
    }

    private void NoteForever(string tx) {
        // isForever is set after Note, so that its UpdHideTime gives an infinite hide time.
        Note(tx);
        isForever = true;
    }
    
    private void Note(string tx) {
        string[] txs = Tool.BreakLines(tx, Native.i.noticeLen);
        _Note(txs);
        // _Note runs before this flag changes, so it still sees the mode of the notice being
        // shown.
        isForever = false;
    }

    private void Note(params string[] txs) {
        _Note(txs);
        isForever = false;
    }

    private void _Note(string[] txs) {
        // A folded banner shows the note at once. While it slides out the note waits in the queue.
        // A forever notice has its text replaced in place. Otherwise the note is queued and the
        // hide time shortened.
        if (isFold) {
            Layout(txs);
            isAct = true;
        } else {
            if (!isAct) { cacheTxss.Enqueue(txs); return; }
            if (isForever) {
	            ForeverPosi(txs.Length);
	            Cont(txs);
            } else {
	            cacheTxss.Enqueue(txs);
	            UpdHideTime();
            }
        }
    }

    private void Move() {
        if (Mathf.Abs(moveVal) < 1) {
            isMove = false;
            moveSpeed = 0f;

            if (isAct) { return; }

            // Once fully slid out, the banner counts as folded and either shows the next queued
            // note or hides itself.
            isFold = true;
            if (cacheTxss.Count > 0) {
                _Note(cacheTxss.Dequeue());
            } else {
                Show(false);
            }
            return;
        }
        
        // SmoothDamp from 0 gives this frame's step toward the remaining distance. The step is
        // applied to the panel and taken off moveVal, and the slide ends once less than 1 unit
        // remains.
        float val = Mathf.SmoothDamp(0f, moveVal, ref moveSpeed, moveTime);
        moveVal -= val;
        NGUITools.NGuiEVDelta(trans_panel, val);
    }
    
    private void Time2Hide() {
        if (Time.time - prevTime > hideTime) {
            if (cacheTxss.Count > 0) {
                // A queued note replaces the text while the banner stays up, and the timer
                // restarts.
                Layout(cacheTxss.Dequeue());
                UpdTime();
            } else { isAct = false; }
        }
    }
    
    private void Layout(string[] txs) {
        Posi(txs.Length);
        Cont(txs);
        SoundManager.Instance.PlaySound("notice");
    }

	private void ForeverPosi(int len) {
		float midHeight = midScaleV * len;
        float panelY = -320 + midHeight / 2f + btmV;
        NGUITools.NGuiEV(trans_panel, panelY);
        maxH = topV + midHeight + btmV;

		InitPosition(midHeight);
	}
	
	private void InitPosition(float midHeight){
		// The middle piece is stretched to the text height, the top and bottom caps sit at plus or
		// minus half of it, and the text and close button line up with the middle piece.
		Vector3 vIdScal = trans_mid.localScale;
        float h = midHeight;
        vIdScal.y = h;
        trans_mid.localScale = vIdScal;
        
        trans_tx.localPosition = new Vector3(trans_tx.localPosition.x, trans_mid.localPosition.y, -1);
        trans_close.localPosition = new Vector3(trans_close.localPosition.x, trans_mid.localPosition.y, 0);

        trans_top.localPosition = new Vector3(0f, vIdScal.y / 2f, 0f);
        trans_btm.localPosition = new Vector3(0, -vIdScal.y / 2f, 0f);
    }
    
    private void Posi(int len) {
        if (isFold) {
            float midHeight = midScaleV * len;
            // Folded positions the panel below the shown spot. For 2 lines, midHeight is 56:
            // folded y is -348 - topV, shown y is -292 + btmV. The difference is 56 + topV + btmV,
            // which is maxH.
            float panelY = -320 - midHeight / 2f - topV;
            NGUITools.NGuiEV(trans_panel, panelY);
            maxH = topV + midHeight + btmV;

			InitPosition(midHeight);
        } else {
            float midHeight = midScaleV * len;
            float panelY = -320 + midHeight / 2f + btmV;
            NGUITools.NGuiEV(trans_panel, panelY);
            maxH = topV + midHeight + btmV;
            
            InitPosition(midHeight);
        }
    }

    private void Cont(string[] txs) {
        txt_content.text = Tool.Concat(txs);
    }

    private void UpdTime() {
        prevTime = Time.time;
        UpdHideTime();
    }

    private void UpdHideTime() {
        if (isForever) {
            hideTime = Mathf.Infinity;
        } else if (cacheTxss.Count > 0) {
    	    // A shorter or longer hide time from Constants is used, depending on whether notes are
    	    // waiting.
    	    hideTime = Constants.noticeHideTimes[0];
        } else {
            hideTime = Constants.noticeHideTimes[1];
        }
    }
    
    private void UnactAll() {
        // The queue is cleared first so the slide-out hides the banner instead of showing a queued
        // note.
        cacheTxss.Clear();
	    isAct = false;
	}
}

/*
 * Scrolls broadcast text across a banner. The oldest message is taken from WorldMsgMng's queue,
 * placed at a fixed start point and tweened left at a steady speed. When the tween's time runs
 * out, the banner hides and the next queued message starts. The single instance stores itself in a
 * static in Awake, and Start hides the banner until a message plays. Playing continues one message
 * after another as long as each dequeued text is non-empty.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BrodcastUI : MonoBehaviour {
    public TextMesh sysMsg;
    public GameObject sysBg;
    private Vector3 vMsgPos0 = new Vector3(371, 220, -2);
    private Vector3 vMsgPos1 = new Vector3(-135, 220, -2);
    /// <summary>
    /// Estimated width per character. It is used to push the end point left far enough for the
    /// whole text to clear.
    /// </summary>
    private const int nScaleX = 20;
    /// <summary>
    /// Seconds of tween time per unit of the end point's distance left of x = 0.
    /// </summary>
    private const float PLAY_NOTICE_SPEED = 0.025f;

    static BrodcastUI _i;
    public static BrodcastUI i
    {
        get { return _i; }
    }

    void Awake()
    {
        _i = this;
    }

	// Use this for initialization
	void Start () {
        SetShow(false);
	}

    /// <summary>
    /// 播放广播消息.
    /// </summary>
    public void PlayNotice()
    {
        if (WorldMsgMng.i.worldDataList.Count > 0)
        {
            // The message is removed before it is played, so the chained call from PlayNoticeEnd
            // reaches the next one.
            WorldMsgData data = WorldMsgMng.i.worldDataList[0];
            WorldMsgMng.i.worldDataList.RemoveAt(0);
            PlayNotice(data.formatMsg);
        }
    }
	
    /// <summary>
    /// 播放广播消息.
    /// </summary>
    /// <param name="strNotice">消息.</param>
    /// <returns>广播完成时间..</returns>
    public float PlayNotice(string strNotice)
    {
        Debug.Log("[BrodcastUI.PlayNotice] text : " + strNotice);

        float fTime = 0f;
        if (!CommonUtils.IsEmpty(strNotice))
        {
            sysMsg.transform.localPosition = vMsgPos0;
            sysMsg.text = strNotice;
            Tool.ActComp(true, sysMsg.gameObject);

            // Example: a 10-character text gives a length of 200, an end x of -135 - 200 = -335,
            // and a time of 335 * 0.025 = 8.375 s.
            float fTextLen = sysMsg.text.Length * nScaleX;
            Vector3 vPos = vMsgPos1;
            vPos.x -= fTextLen;
            fTime = -vPos.x * PLAY_NOTICE_SPEED;
            SetShow(true);

            YXTweenTool.SetTweenPosition(sysMsg.gameObject, 0f, fTime, vMsgPos0, vPos, UITweener.Method.Linear);

            // Hides the banner and dequeues the next message after exactly the tween's duration.
            StartCoroutine(PlayNoticeEnd(fTime));
        }

        // Returns 0 for an empty text. In that case nothing is shown and no next message is
        // chained.
        return fTime;
    }

    /// <summary>
    /// 处理播放广播结束处理.
    /// </summary>
    /// <param name="time">Time.</param>
    public IEnumerator PlayNoticeEnd(float time)
    {
        yield return new WaitForSeconds(time);
        SetShow(false);
        PlayNotice();
    }

    /// <summary>
    /// 显示/隐藏UI.
    /// </summary>
    /// <param name="bShow">是否显示.</param>
    public void SetShow(bool bShow)
    {
        Tool.NGUIActive(bShow, gameObject);
    }

}

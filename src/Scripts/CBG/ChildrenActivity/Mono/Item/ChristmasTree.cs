/*
 * Drives a tree item's two pop-up buttons, shake and gain. Update counts down a shared timer that
 * hides both buttons five seconds after ShowBtnShake. Clicks arrive through MouseDown and are
 * handled in OnBtnClick. Shake spends 3 power and sends cmd "9"; gain sends cmd "10". SetItem must
 * be called before any click, because both messages read mItem's sId and idx.
 */
using UnityEngine;
using System.Collections;

public class ChristmasTree : MouseGo
{
    public GameObject panelCtrl;
    public GameObject panelTips;
    public GameObject btnShake;
    public GameObject btnGain;

    BagItem mItem;
    /// <summary>
    /// Countdown in seconds. A positive value means counting, and -1 means idle. Starting at 5
    /// hides the buttons five seconds after the item appears unless they are re-shown.
    /// </summary>
    float timer = 5.0f;

    /// <summary>
    /// Captured once in Awake so ShowBtnGain can restore the shake button's original offset.
    /// </summary>
    Vector3 btnShakePos = Vector3.zero;

    void Awake()
    {
        btnShakePos = btnShake.transform.localPosition;
    }

    void Update()
    {
        if (timer > 0)
        {
            timer -= Time.deltaTime;

            // Setting the timer to -1 makes the hide fire once. For example, 0.02 left minus a
            // 0.033 frame gives -0.013, which hides both buttons and then parks the timer at -1.
            if (timer <= 0)
            {
                this.HideBtnShake();
                this.HideBtnGain();
                timer = -1;
            }
        }
    }

    public void SetItem(BagItem item)
    {
        mItem = item;
    }

    public void ResetTimer()
    {
        timer = -1;
    }

    #region 面板接口
    public void HideBtnShake()
    {
        btnShake.SetActive(false);
    }

    public void HideBtnGain()
    {
        btnGain.SetActive(false);
    }

    public void ShowBtnShake()
    {
        btnShake.SetActive(true);
        // Restarts the five-second window. Shown alone, the shake button is centred at x=0 and z=0
        // while keeping its original y.
        timer = 5.0f;
        btnShake.transform.localPosition = new Vector3(0, btnShakePos.y, 0);
    }

    public void ShowBtnGain()
    {
        btnGain.SetActive(true);
        // This neither restarts nor stops the timer, so the pending auto-hide still applies.
        btnShake.transform.localPosition = btnShakePos;
    }

    public void OnBtnClick(GameObject obj)
    {
        if (obj == btnShake)
        {
            var tf = this.transform.parent;

            if (tf != null)
            {
                ResetTimer();
                this.HideBtnGain();
                this.HideBtnShake();

                // Both buttons are hidden before this check, so a click with under 3 power still
                // dismisses them but sends nothing.
                if (DataFactory.MyUserData.power < 3)
                {
                    return;
                }

                ItemManager.ShakeItem(tf, 2);
                // Power is deducted locally before the reply arrives, and only when candy remains.
                // Otherwise alert "10343" is shown and power is left untouched.
                if (ChildrenActivityMgr.i.christCandyNum > 0)
                {
					//先扣了再说
					DataFactory.MyUserData.power -= 3;
					UserUi.i.FreshPowerLine ();
					
                    JSONObject data = new JSONObject();
                    data.Add("m", "b");
                    data.Add("cmd", "9");
                    data.Add("i", mItem.sId);
                    data.Add("idx", mItem.idx);
					// The target is the player's own id in their own room, and the visited user's
					// id elsewhere.
					if(Global.i.IsMyRoom){
                    	data.Add("t_user_id", DataFactory.MyUserId);
					}else{
						data.Add("t_user_id", DataFactory.VisitUserId);
					}
                    data.JustAdd("p", tf.position);
                    GameUtils.SendMsg(data);
                }
                else
                {

                    MsgConfirmUI.i.Alert("10343");
                    return;
                }
            }

           
        }
        else if (obj == btnGain)
        {
            var tf = this.transform.parent;

            ItemManager.ShakeItem(tf, 2);
            ResetTimer();
            this.HideBtnGain();
            this.HideBtnShake();

            JSONObject data = new JSONObject();
            data.Add("m", "b");
            // Cmd "10" carries the item id, index and position, with no target user or power cost.
            data.Add("cmd", "10");
            data.Add("i", mItem.sId);
            data.Add("idx", mItem.idx);
            data.JustAdd("p", tf.position);
            GameUtils.SendMsg(data);
        }
    }
    #endregion

    public override void MouseDown(Transform tf1, Vector3 posi)
    {
        OnBtnClick(tf1.gameObject);
    }

    /// <summary>
    /// Waits 1 second, then drops one candy every 0.3 seconds. Each drop shifts x by a further
    /// random step, so offsets accumulate. For 3 candies, drops fall at 1.3, 1.6 and 1.9 seconds.
    /// </summary>
    IEnumerator DropCandy(int num, Vector3 pos)
    {
        yield return new WaitForSeconds(1.0f);

        for (int i = 0; i < num; i++)
        {
            yield return new WaitForSeconds(0.3f);
            pos.x += CommonUtils.GetRandomInt(-30, 30);
            ItemFactory.DropItem<Sweet>(pos, "20910002");
        }
    }
}

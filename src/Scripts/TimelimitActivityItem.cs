/*
 * Displays one activity tier row: its recharge threshold, reward item icon and count, bone count,
 * and a claim button. The button starts disabled after SetData and is enabled only when the UI
 * marks the tier as reachable. Clicking disables it at once and asks for confirmation; confirming
 * sends the claim, while cancelling re-enables it unless the tier's id is already in the manager's
 * claimed list.
 */
using UnityEngine;

public class TimelimitActivityItem : MonoBehaviour 
{
    public TextMesh tips1;
    public UITexture itemTex;
    public TextMesh itemNum;
    public TextMesh boneNum;
    public GameObject btnGet;   // 领取按钮
    public TextMesh textBtnGet;
    public UISprite sprBtnGet;

    private TimelimitActivityData mData;

    /// <summary>
    /// 设置活动数据
    /// </summary>
    /// <param name="data"></param>
    public void SetData(TimelimitActivityData data)
    {
        // A null tier leaves the row blank and mData unset, so both dialog callbacks later return
        // without acting.
        if (data == null) return;
        mData = data;

        tips1.text = string.Format(LocalLang.TIMELIMIT_ACTIVITY_RECHARGE, mData.val);
        textBtnGet.text = LocalLang.ACTIVITY.BTN_RECEIVE;
        this.SetItem(mData.itemId, mData.itemNum);
        this.SetBone(mData.boneNum);
        this.SetBtnState(false);
    }

    /// <summary>
    /// 设置道具显示
    /// </summary>
    /// <param name="itemId"></param>
    /// <param name="num"></param>
    private void SetItem(string itemId, int num)
    {
        if (itemTex != null)
        {
            itemTex.mainTexture = Store.i.GetIconTt(itemId);
        }

        if (itemNum != null)
        {
            itemNum.text = "X" + num;
        }
    }

    /// <summary>
    /// 设置骨头显示
    /// </summary>
    /// <param name="num"></param>
    private void SetBone(int num)
    {
        if (boneNum != null)
        {
            boneNum.text = "X" + num;
        }
    }

    /// <summary>
    /// 设置按钮显示
    /// </summary>
    /// <param name="isVisible"></param>
    public void SetBtnState(bool isVisible)
    {
        BoxCollider collider = btnGet.GetComponent<BoxCollider>();
        if (collider != null)
        {
            collider.enabled = isVisible;
        }

        // The sprite swap gives the visual state alongside the collider; the colour is reset to
        // white only when enabling.
        sprBtnGet.spriteName = isVisible ? "5" : "6";
        if (isVisible)
        {
            sprBtnGet.color = Color.white;
        }
    }

    public void OnBtnClick()
    {
        // Disabling the collider before the dialog opens stops further clicks on this row while
        // the confirmation is pending.
        SetBtnState(false);
        TipDlg.i.AlertMsgTypeNullParam(TipDlg.TYPE_CONFIRM, "10351", OnGetRewardCallBack, OnCancelCallBack);
    }

    private void OnGetRewardCallBack(object param)
    {
        if (mData == null)
        {
            return;
        }

        TimelimitActivityMgr.i.SendRewardMsg(mData.id);
    }

    private void OnCancelCallBack(object param)
    {
        if (mData == null)
        {
            return;
        }

        // Claimed ids are kept as strings, so the numeric tier id is converted before the lookup.
        if (TimelimitActivityMgr.i.GetAwardIdList().Contains(mData.id.ToString()))
        {
            SetBtnState(false);
        }
        else
        {
            SetBtnState(true);
        }
    }
}

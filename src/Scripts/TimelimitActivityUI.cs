/*
 * Hosts the activity window: it clones one TimelimitActivityItem per configured tier, shows
 * recharge progress and the activity period, and offers recharge and close buttons. Awake
 * publishes the instance through the static accessor so TimelimitActivityMgr can update rows when
 * a refresh reply arrives. Start fills the texts and rows, then asks the server for progress only
 * while server time lies within the activity period. Rows are indexed by tier id minus one, and
 * UpdateItemState relies on that mapping. CloseUI destroys the window and clears the accessor.
 */
using UnityEngine;

/// <summary>
/// 国庆节限时老猫活动UI
/// </summary>
public class TimelimitActivityUI : MonoBehaviour
{
    private static TimelimitActivityUI _i;
    public static TimelimitActivityUI i
    {
        get
        {
            return _i;
        }
    }

    #region 组件
    public UIDraggableCamera draggableCamera;
    public TextMesh leftTips1;
    public TextMesh rechargeBones;
    public TextMesh activityTime;
    public TextMesh activityDes;
    public GameObject btnRecharge;
    public TextMesh textBtnRecharge;
    public GameObject btnClose;
    public GameObject itemPrefab;   //Item克隆体
    public Transform itemList;   //充值豪华礼包列表
    #endregion

    /// <summary>
    /// 活动Items
    /// </summary>
    TimelimitActivityItem[] itemArray;

    public static void OpenUI()
    {
        Native.i.LoadLv("TimelimitActivity");
    }

    public void CloseUI()
    {
        Destroy(_i.gameObject);
        _i = null;
    }

    void Awake()
    {
        _i = this;
    }

    void Start()
    {
        // Without a Global object, LoadMgr parses the XML here instead of the window being
        // parented under Global.
        if (Global.i == null)
        {
            LoadMgr.i.PreParseXml();
        }
        else
        {
            transform.parent = Global.i.transform;
        }
        this.InitText();
        this.InitUI();
    }

    private void InitText()
    {
        leftTips1.text = LocalLang.MID_AUTUMN;
        textBtnRecharge.text = LocalLang.ACTIVITY.BTN_RECHARGE;
        // Progress starts at 0 bones until a refresh reply calls UpdateItemState.
        rechargeBones.text = string.Format(LocalLang.TIMELIMIT_ACTIVITY_NEW_RECHARGE_TIPS, 0);
        activityTime.text = LocalLang.Market.LIMIT + BaseData.actLimitStartTime + "~" + BaseData.actLimitEndTime;
        activityDes.text = LocalLang.RECHARGE_GET_AWARD;
    }

    private void InitUI()
    {
        if (itemPrefab == null) return;

        int count = TimelimitActivityMgr.i.GetActivityDataNum();
        itemArray = new TimelimitActivityItem[count];
        // Tier ids are taken to run from 1 to count, so row i shows tier i and is stored at index
        // i-1. A gap in the ids gives a row null data, which SetData ignores.
        for (int i = 1; i <= count; i++)
        {
            GameObject itemClone = Instantiate(itemPrefab) as GameObject;
            if (itemClone != null)
            {
                itemClone.name = "item" + i;
                itemClone.transform.parent = itemList;
                itemClone.transform.localScale = Vector3.one;

                UIDragCamera uiDragCamera = itemClone.GetComponent<UIDragCamera>();
                if (uiDragCamera != null)
                {
                    uiDragCamera.draggableCamera = draggableCamera;
                }

                TimelimitActivityItem activityItem = itemClone.GetComponent<TimelimitActivityItem>();
                if (activityItem != null)
                {
                    itemArray[i - 1] = activityItem;
                    
                    // 设置Item数据
                    TimelimitActivityData data = TimelimitActivityMgr.i.GetActivityData(i);
                    activityItem.SetData(data);
                }
            }
        }

        // Both bounds are inclusive. Outside the period no refresh is sent, so every claim button
        // stays disabled and 0 bones stays shown.
        if (BaseData.nowServerDateTime >= CommonUtils.DateParse(BaseData.actLimitStartTime) &&
            BaseData.nowServerDateTime <= CommonUtils.DateParse(BaseData.actLimitEndTime))
        {
            TimelimitActivityMgr.i.SendRefreshMsg();
        }
    }

    public void OnBtnClick(GameObject obj)
    {
        if (obj == btnRecharge)
        {
            this.OnRecharge();
        }
        else if (obj == btnClose)
        {
            this.CloseUI();
        }
    }

    private void OnRecharge()
    {
        CatShopUI.OpenUIBone(null);
        // The window closes right after the bone shop is opened.
        CloseUI();
    }

    /// <summary>
    /// 更新指定id达到满足领取条件的item状态
    /// </summary>
    /// <param name="id"></param>
    /// <param name="rechargeBones"></param>
    public void UpdateItemState(int id, int rechargeBones)
    {
        this.rechargeBones.text = string.Format(LocalLang.TIMELIMIT_ACTIVITY_NEW_RECHARGE_TIPS, rechargeBones);

        // Id 0 becomes index -1 and is rejected, so such calls only update the bones text; for
        // example, id 3 enables itemArray[2].
        int index = id - 1;
        if (index < 0 || index >= itemArray.Length)
        {
            return;
        }

        itemArray[index].SetBtnState(true);
    }
}

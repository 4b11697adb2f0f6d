/*
 * Lists family devices in two tabs, storage (tab 0) and shop (tab 1), from
 * FDeviceMgrMsg.i.fdeviceMsgDic, reusing pooled child items under t_listView. SetAwake shows or
 * hides both the panel and a separate list root, and showing it makes FreshUI return to the
 * storage tab. SwitchUI then resets to browse state and rebuilds the list through InitPanelList.
 * ClickOk, allowed only when the player's post has the 128 bit in its authority mask, toggles
 * between browse and edit mode. Leaving edit mode copies each item's input into its DeviceInfo,
 * packs the tab's values into a pipe-separated string, stores it on the family info and sends it
 * in a "familylist" message.
 */
using UnityEngine;
using System.Collections.Generic;

public class FDeviceMgrUI : MonoBehaviour {

    private static FDeviceMgrUI _i;


    public Transform t_tabStorage;//储备标签
    public TextMesh txt_tabStroage;
    public Transform t_tabShop;//商店标签
    public TextMesh txt_tabShop;

    public Transform t_modifyOk;//修改采纳
    public TextMesh txt_modifyOk;

    public Transform t_listView;
    public Transform t_listViewRoot;
    public UIDraggableCamera moveCamera;
    public GameObject prefab;


    public TextMesh txt_ins;
    public TextMesh txt_title;

    /// <summary>
    /// Chooses which fdeviceMsgDic list is shown and which list ClickOk saves.
    /// </summary>
    private int tab;//0表示储备，1表示商店

    /// <summary>
    /// ClickOk flips it between -1 and 1. SwitchUI resets it to -1 and the button to the modify
    /// label, so changing tabs ends edit mode without saving.
    /// </summary>
    private int state = -1;//-1 浏览状态 ，1 修改状态

    /// <summary>
    /// Kept in step with the panel by SetAwake. Awake sets it true, and Start uses it to set the
    /// list root.
    /// </summary>
    [HideInInspector]
    public bool isAct;

    public static FDeviceMgrUI i
    {
        get
        {
            return _i;
        }
    }


    public static void OpenUI()
    {
        if (!i.isAct)
        {
            i.SetAwake(true);
        }
    }

    void Awake()
    {
        _i = this;
        isAct = true;
    }
    // Use this for initialization
    void Start()
    {
        // The list root is activated apart from this panel, so it follows isAct here and in
        // SetAwake.
        NGUITools.SetActive(t_listViewRoot.gameObject, isAct);
        InitFont();
        FreshUI();
    }

    private void InitFont()
    {
        this.txt_tabShop.font = Global.i.btnFont;
        this.txt_tabShop.renderer.material = Global.i.btnMat;
        this.txt_tabShop.text = LocalLang.FAMILY_SHOP;

        this.txt_tabStroage.font = Global.i.btnFont;
        this.txt_tabStroage.renderer.material = Global.i.btnMat;
        this.txt_tabStroage.text = LocalLang.FAMILY_STORAGE;
        this.txt_modifyOk.font = Global.i.btnFont;
        this.txt_modifyOk.renderer.material = Global.i.btnMat;
        this.txt_ins.font = Global.i.nFont;
        txt_ins.renderer.material = Global.i.nFontMat;
        txt_ins.text = LocalLang.FAMILY_DEVICE_INS;

        txt_title.font = Global.i.nFont;
        txt_title.renderer.material = Global.i.nFontMat;
        txt_title.text = LocalLang.FAMILY_DEVMRG;
    }


    public void SetAwake(bool isShow)
    {
        isAct = isShow;
        NGUITools.SetActive(gameObject, isAct);
        NGUITools.SetActive(t_listViewRoot.gameObject, isAct);
        if (isAct)
        {
            FreshUI();
        }
    }

    public void FreshUI()
    {
        // Every opening starts on the storage tab, whatever tab was open before.
        tab = 0;
        SwitchUI();
    }

    private void SwitchUI()
    {
        state = -1;
        txt_modifyOk.text = LocalLang.MODIFY;

        switch (tab)
        {
            case 0:
                InitStorageUI();
                break;
            case 1:
                InitShopUI();
                break;
        }
    }

    private void InitShopUI()
    {
        // The selected tab gets the "select" sprite and the other gets "unselect".
        t_tabShop.GetComponentInChildren<UISlicedSprite>().spriteName = "select";
        t_tabStorage.GetComponentInChildren<UISlicedSprite>().spriteName = "unselect";

        // fdeviceMsgDic is keyed by tab: key 1 holds the shop list and key 0 the storage list. A
        // missing key throws.
        InitPanelList(FDeviceMgrMsg.i.fdeviceMsgDic[1], t_listView);
    }

    private void InitStorageUI()
    {
        t_tabShop.GetComponentInChildren<UISlicedSprite>().spriteName = "unselect";
        t_tabStorage.GetComponentInChildren<UISlicedSprite>().spriteName = "select";

        InitPanelList(FDeviceMgrMsg.i.fdeviceMsgDic[0], t_listView);
    }


    private void Close()
    {
        SetAwake(false);
        // Closing goes back to the family main page.
        FMainPageUI.OpenUI();
    }



    private void ClickTabBtn(GameObject obj)
    {
        // A click from any other object keeps the current tab but still rebuilds the list and
        // leaves edit mode.
        Transform tf = obj.transform;
        if (tf == t_tabShop)
        {
            tab = 1;
        }
        else if (tf == t_tabStorage)
        {
            tab = 0;
        }
        SwitchUI();
    }

    /// <summary>
    /// Scrolls by simulating a press, a drag and a release on the draggable camera. Items move by
    /// 50 units on the y axis and pages by 150, and the Last variants drag in the opposite
    /// direction.
    /// </summary>
    public void NextOne()
    {
        moveCamera.Press(true);
        moveCamera.Drag(new Vector2(0, 50));
        moveCamera.Press(false);
    }

    public void LastOne()
    {
        moveCamera.Press(true);
        moveCamera.Drag(new Vector2(0, -50));
        moveCamera.Press(false);
    }

    public void NextPage()
    {
        moveCamera.Press(true);
        moveCamera.Drag(new Vector2(0, 150));
        moveCamera.Press(false);
    }

    public void LastPage()
    {
        moveCamera.Press(true);
        moveCamera.Drag(new Vector2(0, -150));
        moveCamera.Press(false);
    }

    private void ClickOk()
    {
        // Checks the authority mask of the player's own post. Without the 128 bit the prompt is
        // shown and neither state nor data changes. A post id missing from postAuthoryDic makes
        // the indexer throw.
        if ((FamilyPostMgr.i.postAuthoryDic[FamilyMgr.i.selfInfo.t_post].authory & 128) == 0)
        {
            TipDlg.i.AlertMsg(LocalLang.CommConst.STR_PROMPT, LocalLang.FAMILY_NO_AUTHORY, LocalLang.OK);
            return;
        }
        switch (state)
        {
            case -1:
                // Browse to edit: visible items show their editors and the button reads OK.
                state = 1;
                ShowModifyStateUI(true);
                txt_modifyOk.text = LocalLang.OK;
                break;
            case 1:
                state = -1;
                ShowModifyStateUI(false);
                txt_modifyOk.text = LocalLang.MODIFY;
                // Reads every child, hidden pooled ones included. Each input is parsed with
                // CommonUtils.ParseInt into the item's DeviceInfo.juanxian, so the packing below
                // sees the edited values.
                for (int j = 0; j < t_listView.GetChildCount(); j++)
                {
                    Transform g = t_listView.GetChild(j);
                    FDItemEvent fitem = g.GetComponent<FDItemEvent>();
                    fitem.data.juanxian = CommonUtils.ParseInt(fitem.yx_input.text);
                }
                if (tab == 0)
                {
                    // Five slots indexed by level minus one, so a level outside 1..5 throws. A
                    // level absent from the list stays 0, and a repeated level keeps the last
                    // value. For example, levels 1, 2 and 4 with values 10, 20 and 40 pack to
                    // "10|20|0|40|0".
                    int[] array = new int[5];
                    foreach (DeviceInfo data in FDeviceMgrMsg.i.fdeviceMsgDic[0])
                    {
                        array[data.lv - 1] = data.juanxian;
                    }
                    string curList = string.Empty;
                    // Joins the slots with "|" and no leading separator, always producing five
                    // fields.
                    for (int ii = 0; ii < array.Length; ii++)
                    {
                        if (ii == 0)
                        {
                            curList += array[ii];
                        }
                        else
                        {
                            curList += "|" + array[ii];
                        }
                    }

                    // Local family info is updated before the message goes out, with code "13".
                    FamilyMgr.i.self_familyInfo.device_store = curList;
                    GameUtils.SendMsg("familylist", "13", "id", FamilyMgr.i.self_familyInfo.f_id, "store_vals", curList);

                }
                else if (tab == 1)
                {
                    // Same packing for the shop list, stored in device_shop and sent with code
                    // "14".
                    int[] array2 = new int[5];
                    foreach (DeviceInfo data in FDeviceMgrMsg.i.fdeviceMsgDic[1])
                    {
                        array2[data.lv - 1] = data.juanxian;
                    }
                    string curList = string.Empty;
                    for (int ii = 0; ii < array2.Length; ii++)
                    {
                        if (ii == 0)
                        {
                            curList += array2[ii];
                        }
                        else
                        {
                            curList += "|" + array2[ii];
                        }
                    }

                    FamilyMgr.i.self_familyInfo.device_shop = curList;
                    GameUtils.SendMsg("familylist", "14", "id", FamilyMgr.i.self_familyInfo.f_id, "shop_vals", curList);

                }
                break;
        }
    }

    public void ShowModifyStateUI(bool isShow)
    {
        // Only active children are toggled, so hidden pooled items keep their last selection
        // state.
        int count = t_listView.GetChildCount();
        for (int j = 0; j < count; j++)
        {
            Transform g = t_listView.GetChild(j);
            if (g.gameObject.active)
            {
                FDItemEvent fitem = g.GetComponent<FDItemEvent>();
                fitem.Selected(isShow);
            }

        }
    }

    private void InitPanelList(List<DeviceInfo> s, Transform listviewParent)
    {
        // With a null or empty list, every pooled item is hidden and moved to the origin. The
        // method returns before the grid is laid out and before the camera is reset.
        if (s == null || s.Count == 0)
        {
            for (int i = 0; i < listviewParent.GetChildCount(); i++)
            {
                NGUITools.SetActive(listviewParent.GetChild(i).gameObject, false);
                listviewParent.GetChild(i).localPosition = Vector3.zero;
            }
            return;
        }

        int count = listviewParent.GetChildCount();
        // All pooled items are activated and moved to the origin before being reassigned.
        for (int i = 0; i < count; i++)
        {
            NGUITools.SetActive(listviewParent.GetChild(i).gameObject, true);
            listviewParent.GetChild(i).localPosition = Vector3.zero;
        }
        int cnt = s.Count;
        for (int i = 0; i < cnt; i++)
        {
            Transform t = null;
            // Rows beyond the pool are created from the prefab, and existing children are reused
            // in order. Example: 3 pooled items and 5 devices reuse 3 and create 2.
            if (i >= count)
            {
                t = null;
                AddPanelListItem(null, s[i], i, listviewParent);
            }
            else
            {
                t = listviewParent.GetChild(i);
                AddPanelListItem(t.gameObject, s[i], i, listviewParent);
            }

        }
        // Pooled items beyond the data count are hidden again. Example: 5 pooled items and 2
        // devices hide children 2 to 4.
        for (int i = cnt; i < count; i++)
        {
            NGUITools.SetActive(listviewParent.GetChild(i).gameObject, false);
        }
        // The grid is laid out again, any SpringPosition on the list is disabled, and the camera
        // returns to the origin.
        listviewParent.GetComponent<UIGrid>().Reposition();
        SpringPosition sp = listviewParent.GetComponent<SpringPosition>();
        if (sp != null)
        {
            sp.enabled = false;
        }
        moveCamera.transform.localPosition = Vector3.zero;
    }

    //设置listview中的一项
    private void AddPanelListItem(GameObject item, DeviceInfo data, int index, Transform t)
    {
        // A new item takes the parent's layer and an identity local transform under the list.
        if (item == null)
        {
            item = Instantiate(prefab) as GameObject;
            item.layer = t.gameObject.layer;
            item.transform.parent = t;
            item.transform.localScale = Vector3.one;
            item.transform.localPosition = Vector3.zero;
            item.transform.localEulerAngles = Vector3.zero;
        }
        // The scale is also reset on reused items. The scroll camera is attached so dragging an
        // item moves the list.
        item.transform.localScale = Vector3.one;
        item.GetComponent<UIDragCamera>().draggableCamera = moveCamera;

        FDItemEvent fitem = item.GetComponent<FDItemEvent>();
        fitem.data = data;
        // The item receives only the parity of its index: 0 for even rows and 1 for odd rows.
        fitem.index = index % 2;
        fitem.InitUI();
    }
}

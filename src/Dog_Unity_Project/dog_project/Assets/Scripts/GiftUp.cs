/*
 * Shows a gift-sending panel: a two-column scrolling list of gifts, the player's avatar, both
 * money balances and an editable message. Start loads the gift list from GiftManager and builds
 * rows; InitAndShow reopens the panel for new gift data and reloads the list only when the show
 * type changes. Choosing a gift checks the matching balance, then either shows an alert or passes
 * a ShopItem to the preview panel. Other scripts reach the panel through the static i accessor,
 * which is filled in Awake.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using static LocalLang;

public class GiftUp : MonoBehaviour {

    /// <summary>
    /// Set in Awake, so i returns null until this component has woken.
    /// </summary>
    private static GiftUp _i;

    public TextMesh txt_title;
    public TextMesh txt_sendWord;
    public TextMesh txt_btn;
    public TextMesh txt_goldNum;
    public TextMesh txt_fishtoneNum;
    public UITexture pic_header;
    public Material mat;

    public UITexture pic_good;

    public GameObject header;

    GiftData giftData;
    /// <summary>
    /// -1 means InitAndShow has not run yet; the first show does not trigger a reload because Start
    /// already built the list.
    /// </summary>
    private int showType = -1;
    List<BagItem> giftList;

    public GameObject gameO_item;
    public GameObject gameO_listView;
    public GameObject gameO_grid;
    public UIDraggableCamera moveCamera;

    public GameObject panel_selectPreview;

    public YxInput script_input;

    void Awake()
    {
        // Each picture gets its own copy of mat, so assigning mainTexture to one picture changes
        // neither the other picture nor the shared material asset.
        pic_header.material = Instantiate(mat) as Material;
        pic_good.material = Instantiate(mat) as Material;
        _i = this;
    }

    public static GiftUp i
    {
        get
        {
            return _i;
        }
    }

	// Use this for initialization
	void Start () {
        InitStaticContent();
        InitDataAndItem();
    }

    private void InitDataAndItem()
    {
        giftList = GiftManager.i.GetData();
        InitGiftList();
    }

    /// <summary>
    /// 将礼物的icon和注释展示出来
    /// </summary>
    private void InitGiftList()
    {
        if (giftList == null)
        {
            return;
        }
        this.InitPanelList(giftList, gameO_grid.transform);
    }

    private void InitPanelList(List<BagItem> s, Transform listviewParent)
    {
        // Counting down from the last child keeps the remaining indices valid even if a child is
        // removed at once.
        if (listviewParent.childCount > 0)
        {
            for (int i = listviewParent.childCount - 1; i >= 0; --i)
            {
                NGUITools.Destroy(listviewParent.GetChild(i).gameObject);
            }
        }
       
        // Each row holds two gifts, taken from giftList. For example, 5 gifts give rows at i = 0,
        // 2 and 4, and the row at 4 hides its right slot because 4 == Count - 1. An empty list
        // builds no rows.
        for (int i = 0; i < giftList.Count; i += 2)
        {
            GameObject item = this.initLineItem(null, listviewParent);
            ItemArrLine arrline = item.GetComponent<ItemArrLine>();
            arrline.InitLeftItem(giftList[i]);
            if (i == giftList.Count - 1)
            {
                arrline.hideRightItem();
            }
            else
            {
                arrline.InitRightItem(giftList[i + 1]);
            }
        }
        // The spring is stopped so it cannot keep moving the camera after the reset to the zero
        // position below.
        SpringPosition spring = moveCamera.GetComponent<SpringPosition>();
        if (spring != null)
        {
            spring.enabled = false;
        }
        listviewParent.GetComponent<UIGrid>().Reposition();
        moveCamera.transform.localPosition = Vector3.zero;
    }

    /// <summary>
    /// 初始化固定的文字内容
    /// </summary>
    private void InitStaticContent()
    {
        Tool.InitBtnTextMesh(txt_title, UITxtConst.BTNCHOOSEGIFT);
        Tool.InitContentTextMesh(txt_sendWord);
        Tool.InitBtnTextMesh(txt_btn);
        Tool.InitBtnTextMesh(txt_fishtoneNum);
        Tool.InitBtnTextMesh(txt_goldNum);
    }

    /// <summary>
    /// 隐藏送礼面面
    /// </summary>
    public void Hide()
    {
        NGUITools.SetActive(this.gameObject, false);

        NGUITools.SetActive(gameO_listView, false);
    }

    /// <summary>
    /// 显示送礼面面
    /// </summary>
    public void InitAndShow(GiftData giftData, int showType)
    {
        this.giftData = giftData;

        // The list is rebuilt only when a previous show type exists and differs from the new one;
        // the same show type reuses the rows already built.
        if ((this.showType != -1) && (this.showType != showType))
        {
            InitDataAndItem();
        }

        this.showType = showType;

        txt_title.text = UITxtConst.BTNCHOOSEGIFT;
        script_input.text = giftData.msg;
        script_input.mDefaultText = giftData.msg;
        txt_btn.text = UITxtConst.BTNSENDGIFT;

        txt_goldNum.text = DataFactory.MyUserData.sGameMoney;
        txt_fishtoneNum.text = DataFactory.MyUserData.sRMBMoney;

        GiftUI.i.loadHeader(DataFactory.MyUserId, pic_header);
        moveCamera.transform.localPosition = Vector3.zero;
        NGUITools.SetActive(this.gameObject, true);
        NGUITools.SetActive(gameO_listView, true);
        // The gift picture stays hidden until updateGiftPic is called for a chosen gift.
        NGUITools.SetActive(pic_good.gameObject, false);
    }
    /// <summary>
    /// 刷新钱
    /// </summary>
    public void FreshMoney()
    {
        // Each label is checked for null before it is written.
        if (txt_goldNum != null)
        {
            txt_goldNum.text = DataFactory.MyUserData.sGameMoney;
        }

        if (txt_fishtoneNum != null)
        {
            txt_fishtoneNum.text = DataFactory.MyUserData.sRMBMoney;
        }
    }

    public void hideTxt()
    {
        NGUITools.SetActive(txt_sendWord.gameObject, false);
    }

    public void updateTxt()
    {
        // Returns without changes before InitAndShow has supplied gift data.
        if (giftData == null)
        {
            return;
        }

        NGUITools.SetActive(txt_sendWord.gameObject, true);
        script_input.text = giftData.msg;
    }

    public void updateGiftPic(string itemId)
    {
        if (!pic_good.gameObject.active)
        {
            NGUITools.SetActive(pic_good.gameObject, true);
        }

        // The icon arrives through a callback. A result that is not a Texture2D leaves the
        // material with a null texture.
        Store.i.GetIconTt(itemId, delegate(string path, object obj, object param)
        {
            pic_good.material.mainTexture = obj as Texture2D;
        });
    }

    public void refreshHeader(string userId, Texture2D pic_header)
    {
        // Null textures and pictures for other users are ignored. The parameter hides the field of
        // the same name, so the field is reached through this.
        if (pic_header == null)
        {
            return;
        }

        if (DataFactory.MyUserId.Equals(userId))
        {
            this.pic_header.material.mainTexture = pic_header;
        }
    }
	
    // Update is called once per frame
	void Update () {
	
	}
    /// <summary>
    /// 点击选中界面上的礼物
    /// </summary>
    public void ChooseItem(BagItem item)
    {
        UserData myData = DataFactory.MyUserData;
        // Cash gifts are checked against allRMB, other gifts against gameMoney. For example, a
        // price of 100 with a gameMoney of 80 shows message 10011 with OpenShop as its callback
        // and returns without opening the preview.
        if (item.giftIsCash)
        {
            if (myData.allRMB < item.giftPrice)
            {
                string failReason = MsgManager.GetMsgContent("10042");
                TipDlg.i.AlertMsg(failReason);
                return;
            }
        }
        else
        {
            if (myData.gameMoney < item.giftPrice)
            {
                TipDlg.i.AlertMsg(2, "10011", OpenShop, null, new string[2]);
                return;
            }
        }
        ShopItem sItem = new ShopItem();
        sItem.sId = item.sId;
        sItem.sPrice = item.giftPrice.ToString();
        sItem.nPrice = item.giftPrice;
        sItem.isCash = item.giftIsCash;
        // The price goes into rmb or money to match the currency, and into sPrice and nPrice in
        // both cases.
        if (sItem.isCash)
        {
            sItem.rmb = item.giftPrice;
        }
        else
        {
            sItem.money = item.giftPrice;
        }
        sItem.std = ItemMgr.i[sItem.sId];
        SelectPreview sPreview = panel_selectPreview.GetComponent<SelectPreview>();
        sPreview.InitAndShow(sItem);
        GiftUI.i.ShowHidenTxtMsg(true);
    }

    /// <summary>
    /// 提示信息显示
    /// </summary>
    private void initMsgHint()
    {

        script_input.text = giftData.msg;
    }

    public string getSendWord()
    {
        return script_input.text;
    }

    public string getDefaultSendWord()
    {
        return giftData.msg;
    }

    private GameObject initLineItem(GameObject item, Transform parent)
    {
        if (item == null)
        {
            // A new row is created only when no existing item is passed in. Its layer and
            // transform are matched to the grid parent.
            item = Instantiate(gameO_item) as GameObject;
            item.layer = parent.gameObject.layer;
            item.transform.parent = parent;
            item.transform.localScale = Vector3.one;
            item.transform.localPosition = Vector3.zero;
            item.transform.localEulerAngles = Vector3.zero;
        }
        // Scale, drag camera and row parameters are applied to new rows and reused rows alike.
        item.transform.localScale = Vector3.one;
        item.GetComponent<UIDragCamera>().draggableCamera = moveCamera;
        ItemArrLine arrLine = item.GetComponent<ItemArrLine>();
        arrLine.InitParams(this.gameObject, moveCamera);
        return item;
    }

    /// <summary>
    /// Runs from the low-money alert: it opens the shop, hides this panel and then calls
    /// GiftUI.Unact.
    /// </summary>
    private void OpenShop(object param)
    {
        CatShopUI.OpenUI(5);
        this.Hide();
        GiftUI.Unact();
    }
}

///
/// 赠送礼物界面
/// 
using UnityEngine;
using System;
using System.Collections.Generic;
using static LocalLang;

/// <summary>
/// Drives the gift dialogs: a send panel (GiftUp), a received-gift panel (RecDlg), a thanks/mail
/// panel (Acknowledge) and a send-success panel, switching between them by the int type and the
/// GiftData being shown. OpenUI either reuses the live singleton or loads the GIFT_UI level and
/// parks its arguments in pVals for Start to pick up. Button handlers confirm through TipDlg or
/// MsgConfirmUI, then send commands through GiftManager, EmailMng or GameUtils. giftData holds the
/// outgoing or replied-to gift, recGiftData the received one and interData the interaction record;
/// setting IsAct false tears down and clears interData.
/// </summary>
public class GiftUI : BaseUI
{
    private const string GIFT_RES_PREFIX = "Scene/GiftUI/res/";

    public const int TYPE_SHOW_NONE = 0;             //什么都不显示
    public const int TYPE_SHOW_SEND_UI = 1;          //显示送礼UI界面 
    public const int TYPE_SHOW_REC_UI = 2;           //显示接受礼物界面
    public const int TYPE_SHOW_THKS_UI = 3;          //显示感谢界面
    public const int TYPE_SHOW_SEND_SUCCESS_UI = 4;  //显示赠送成功界面
    public const int TYPE_SHOW_SEND_INTER_UI = 5;    //显示交互选礼物界面
    public const int TYPE_SHOW_EMAIL = 6;            //显示邮件界面

    public const int MSG_CHAR_NUM = 20;   //显示信息字体数目

    /// <summary>
    /// Current mode, one of the TYPE_SHOW_ constants; the send, close, add-friend and head-refresh
    /// handlers branch on it, so it must be set before they run.
    /// </summary>
    public int type = TYPE_SHOW_NONE;
    GiftData giftData;
    MsgData msgData;

    public GameObject panel_giftUp;
    public GameObject panel_recGift;
    public GameObject panel_acknowledage;
    public GameObject panel_sendSuc;
    /// <summary>
    /// Set true by SendGift once a send is confirmed and cleared by ShowUI and ShowSendSuccessUI;
    /// while it is true fun_btnSend ignores clicks, so a second send cannot start until the success
    /// panel shows or the UI is reopened.
    /// </summary>
    public bool sending = false;

    /// <summary>
    /// Default prompt text of the current panel; SendMsg and SendGift compare the trimmed typed
    /// message against it and send STR_NOTHING instead when they match.
    /// </summary>
    private string txt_defaultSendWord;   //自动显示信息字体

    private static GiftUI _i;

    /// <summary>
    /// Backing field for IsAct; the Show methods assign it directly, which marks the UI open
    /// without running the setter's InitGiftUI or teardown.
    /// </summary>
    private bool isAct = false;
    private float initTopY;
    private float initX;
    private float midX;
    private float initBtmY;

    /// <summary>
    /// Reparents under Global's transform and publishes this instance for the static i accessor
    /// that OpenUI, Unact and IsOpen read.
    /// </summary>
    public void Awake()
    {
        transform.parent = Global.i.transform;
        _i = this;
    }

    public static GiftUI i
    {
        get
        {
            return _i;
        }
    }

    /// <summary>
    /// With a live instance, IsAct = true runs InitGiftUI and ShowUI applies the arguments at once;
    /// otherwise the GIFT_UI level is loaded and the arguments wait in pVals[GIFT_UI] until Start
    /// consumes them. paramVals[0] must be a boxed int TYPE_SHOW_ value.
    /// </summary>
    public static void OpenUI(params object[] paramVals)
    {
        Debug.Log("[GiftUI.OpenUI]");
        if (i != null)
        {
            i.IsAct = true;
            i.ShowUI(paramVals);
        }
        else
        {
            LoadLevel(GIFT_UI);
            pVals[GIFT_UI] = paramVals;
        }
    }


    /// <summary>
    /// paramVals[0] picks the mode and decides the rest: SEND_UI expects two strings (target user
    /// id, name), SEND_INTER_UI an InterData, and REC_UI, THKS_UI and EMAIL a GiftData. A null or
    /// empty array changes nothing; types 0 and 4 only record type and show no panel.
    /// </summary>
    private void ShowUI(params object[] paramVals)
    {
        sending = false;
        if (paramVals != null && paramVals.Length > 0)
        {
            int opType = (int)paramVals[0];
            this.type = opType;
            GiftData data = null;
            switch (opType)
            {
                case TYPE_SHOW_SEND_UI:
                    // Fresh outgoing gift for a plain send; state 0 makes fun_btnSendClose close
                    // the UI instead of returning to a received gift.
                    giftData = new GiftData();
                    giftData.fromUserId = (string)paramVals[1];
                    giftData.fromUserName = (string)paramVals[2];
                    giftData.state = 0;
                    giftData.msg = LocalLang.CommConst.GIFT_SEND_DFT_MSG;
                    txt_defaultSendWord = giftData.msg;
                    ShowSendUI(giftData, opType);
                    break;
                case TYPE_SHOW_SEND_INTER_UI:
                    interData = (InterData)paramVals[1];
                    // Interaction send: the target comes from interData, state 6 also closes on
                    // cancel, and interData stays set for fun_btnSend and SendGift.
                    giftData = new GiftData();
                    giftData.fromUserId = interData.targetUserId;
                    giftData.fromUserName = interData.tUserName;
                    giftData.state = 6;
                    giftData.msg = LocalLang.CommConst.GIFT_SEND_INTER_MSG;
                    txt_defaultSendWord = giftData.msg;
                    ShowSendUI(giftData, opType);
                    break;
                case TYPE_SHOW_REC_UI:
                    data = (GiftData)paramVals[1];
                    ShowRecUI(data);
                    break;
                case TYPE_SHOW_EMAIL:
                    data = (GiftData)paramVals[1];
                    txt_defaultSendWord = data.msg;
                    ShowThksUI(data, opType);
                    break;
                case TYPE_SHOW_THKS_UI:
                    data = (GiftData)paramVals[1];
                    txt_defaultSendWord = data.msg;
                    ShowThksUI(data, opType);
                    break;
            }
        }
    }

    /// <summary>
    /// Does nothing when no instance exists; otherwise runs the IsAct teardown.
    /// </summary>
    public static void Unact()
    {
        if (i == null)
        {
            return;
        }
        i.IsAct = false;
    }

    public static bool IsOpen
    {
        get
        {
            if (i == null)
            {
                return false;
            }
            return i.IsAct;
        }
    }

    /// <summary>
    /// Setting true runs InitGiftUI; setting false runs _Unact, drops interData and unloads the
    /// DarkUi dim layer.
    /// </summary>
    bool IsAct
    {
        get
        {
            return isAct;
        }
        set
        {
            isAct = value;
            if (value)
            {
                InitGiftUI();
            }
            else
            {
                _Unact();
                interData = null;
                DarkUi.i.Unact();//暗化UI卸载
            }
        }
    }

    /// <summary>
    /// Runs after OpenUI loaded the level: resets state, shows the parked arguments and removes
    /// them from pVals so a later load does not replay them.
    /// </summary>
    public void Start()
    {
        sending = false;
        IsAct = false;
        ShowUI(pVals[GIFT_UI]);
        pVals.Remove(GIFT_UI);
    }

    public void OnGUI()
    {
    }

    /// <summary>
    /// 初始化赠送礼物界面显示
    /// </summary>
    private void InitGiftUI()
    {

    }
    private void ShowBgUI()
    {

    }
    /// <summary>
    /// 显示送礼界面
    /// </summary>
    /// <param name="giftData"></param>
    public void ShowSendUI(GiftData giftData, int showType)
    {

        // Takes over the given gift, lets GiftUp fill the panel from it and records the recipient
        // in GiftManager.i.tUserId; isAct is set directly, so InitGiftUI does not run again.
        this.giftData = giftData;
        _Unact();
        DarkUi.i.Unact();//暗化UI卸载

        GiftUp gup = panel_giftUp.GetComponent<GiftUp>();
        gup.InitAndShow(giftData, showType);
        GiftManager.i.tUserId = this.giftData.fromUserId;

        this.type = showType;
        HideTxtMsg(null);

        isAct = true;
    }

    /// <summary>
    /// Forwards to GiftUp so the money labels show the current balances.
    /// </summary>
    public void FreshMoney()
    {
        GiftUp gup = panel_giftUp.GetComponent<GiftUp>();
        gup.FreshMoney();
    }

    /// <summary>
    /// 显示留言成功界面
    /// </summary>
    public void ShowSendMsgSuccessUI()
    {
        MsgConfirmUI.i.Alert("10280");
    }

    /// <summary>
    /// 显示赠送礼物成功界面
    /// </summary>
    public void ShowSendSuccessUI()
    {
        // Clears sending so the send button works again, then shows the success dialog.
        sending = false;

        SendDlg s = panel_sendSuc.GetComponent<SendDlg>();
        s.showPanel();

        isAct = true;
    }

    /// <summary>
    /// Records the chosen item on the outgoing gift, which fun_btnSend requires to be non-empty,
    /// and shows its icon on the send panel.
    /// </summary>
    public void Choose(string itemId)
    {
        giftData.itemId = itemId;
        GiftUp gup = panel_giftUp.GetComponent<GiftUp>();
        gup.updateGiftPic(itemId);
    }

    /// <summary>
    /// 显示接受礼物界面
    /// </summary>
    /// <param name="giftData"></param>
    GiftData recGiftData;

    /// <summary>
    /// Stores the received gift in recGiftData, which the accept, refuse, thank, reply, share and
    /// back handlers read, then fills RecDlg.
    /// </summary>
    public void ShowRecUI(GiftData giftData)
    {

        recGiftData = giftData;
        _Unact();
        RecDlg r = panel_recGift.GetComponent<RecDlg>();
        r.InitAndShow(recGiftData);
        isAct = true;
    }

    float friendY = 0f;

    void InitFriendGUI(GiftData param)
    {
    }

    /// <summary>
    /// Applies a head image once HeadImgManager has it: returns while the texture is still null,
    /// otherwise forwards to the panel that matches type. EMAIL mode has no case here, so no header
    /// is refreshed in it.
    /// </summary>
    public void UpdateHead(string userId)
    {
        ImgData imgData = HeadImgManager.GetImgData(userId);
        Texture2D headTt = imgData.HeadTt;
        if (headTt == null)
        {
            return;
        }

        switch (type)
        {
            case TYPE_SHOW_SEND_UI:
            case TYPE_SHOW_SEND_INTER_UI:
                //窗口未关闭时连按两次Esc，giftData可能已为null，需判断后才执行
                if (giftData != null)
                {
                    GiftUp gup = panel_giftUp.GetComponent<GiftUp>();
                    gup.refreshHeader(userId, headTt);
                }
                break;
            case TYPE_SHOW_REC_UI:
                if (recGiftData != null)
                {
                    RecDlg r = panel_recGift.GetComponent<RecDlg>();
                    r.refreshHeader(userId, headTt);
                }
                break;
            case TYPE_SHOW_THKS_UI:
                //窗口未关闭时连按两次Esc，giftData可能已为null，需判断后才执行
                if (giftData != null)
                {
                    Acknowledge a = panel_acknowledage.GetComponent<Acknowledge>();
                    a.refreshHeader(userId, headTt);
                }
                break;
        }
    }

    /// <summary>
    /// 显示感谢界面
    /// </summary>
    /// <param name="giftData"></param>
    /// <param name="showType"></param>
    public void ShowThksUI(GiftData giftData, int showType)
    {
        // Serves both thank-you replies and mail. For THKS_UI with state 2 the message is replaced
        // by the default thanks text and txt_defaultSendWord follows it, so an unedited reply is
        // sent as STR_NOTHING; other states keep the gift's own message.
        this.type = showType;
        this.giftData = giftData;
        _Unact();
        switch (type)
        {
            case TYPE_SHOW_EMAIL:
                switch (giftData.state)
                {
                    case 1:
                        break;
                    case 2:
                        break;
                }
                break;
            case TYPE_SHOW_THKS_UI:

                switch (giftData.state)
                {
                    case 2:
                        giftData.msg = LocalLang.CommConst.GIFT_THKS_DFT_MSG;
                        txt_defaultSendWord = this.giftData.msg;
                        break;
                    case 7:
                    case 8:
                        break;
                    default:
                        break;
                }
                break;
        }
        Acknowledge ack2 = panel_acknowledage.GetComponent<Acknowledge>();
        ack2.InitAndShow(giftData, showType);
        isAct = true;
    }

    // 点击确定发送消息,关闭送礼面面，转到界面显示界面
    public void fun_btnSend()
    {
        // Reads the typed text from the send panel; with no chosen item it alerts and stops,
        // otherwise it asks for confirmation, passing SendGift with giftData as callback and
        // argument and the item name and recipient name as message arguments.
        if (sending)
        {
            return;
        }
        giftData.msg = GiftUp.i.getSendWord();

        if (giftData.itemId == null || giftData.itemId.Length == 0)
        {
            TipDlg.i.AlertMsg("10041", HideTxtMsg, null);
        }
        else
        {
            switch (type)
            {
                case TYPE_SHOW_SEND_INTER_UI:
                    // For interaction sends the prompt changes when the target's dog has a nonzero
                    // blDogId.
                    string msgID = "10040";
                    GameData gData;
                    if (interData != null)
                    {
                        gData = DataFactory.GetGameData(interData.targetUserId, interData.tDogId);
                        if (gData.blDogId > 0)
                        {
                            msgID = "10246";
                        }
                    }
                    TipDlg.i.AlertMsg(2, msgID, SendGift, giftData, HideTxtMsg, null, new string[2] { ItemMgr.i[giftData.itemId].name, giftData.fromUserName });
                    break;
                default:
                    TipDlg.i.AlertMsg(2, "10040", SendGift, giftData, HideTxtMsg, null, new string[2] { ItemMgr.i[giftData.itemId].name, giftData.fromUserName });
                    break;
            }
        }
    }

    // 关闭送礼面面并转到接收面面
    public void fun_btnSendClose()
    {
        // ShowUI sets state 0 or 6 for fresh sends; states 0, 1 and 6 close the whole UI, any
        // other state shows recGiftData's panel again. CatShopUI is deactivated in every case.
        GiftUp gup = panel_giftUp.GetComponent<GiftUp>();
        gup.Hide();

        switch (giftData.state)
        {
            case 0:
            case 1:
            case 6:
                IsAct = false;
                break;
            default:
                ShowRecUI(recGiftData);
                break;
        }
        CatShopUI.Unact();
    }

    public void fun_btnBackSend()
    {
        NGUITools.SetActive(panel_recGift, false);
        // Replies to the sender of recGiftData: the reply is built from recGiftData.Clone(), its
        // message reset to the default send text and itemId cleared, so a new item must be picked
        // before fun_btnSend will send.
        giftData = recGiftData.Clone();
        giftData.msg = LocalLang.CommConst.GIFT_SEND_DFT_MSG;
        txt_defaultSendWord = giftData.msg;
        giftData.itemId = null;
        ShowSendUI(giftData, TYPE_SHOW_SEND_UI);
    }

    public void fun_btnThank()
    {
        NGUITools.SetActive(panel_recGift, false);
        // Opens the thanks panel on a clone of the received gift; ShowThksUI may overwrite its msg
        // with the default thanks text.
        giftData = recGiftData.Clone();
        ShowThksUI(giftData, TYPE_SHOW_THKS_UI);
    }

    public void fun_btnRecClose()
    {
        IsAct = false;
        NGUITools.SetActive(panel_recGift, false);
    }

    public void fun_btnRectShare()
    {
        // Hides the share button, then publishes a get_gift feed with the current user's nickname,
        // the item name and the item id.
        RecDlg r = panel_recGift.GetComponent<RecDlg>();
        r.hideBtnShare();
        IPlatform.IPlat.PublishFeed("get_gift", new string[] {
            DataFactory.MyUserData.NickName, //当前用户的昵称
            ItemMgr.i[recGiftData.itemId].name, 
            recGiftData.itemId
        });       
    }

    public void fun_btnAccept()
    {
        // Dog ids are passed as index 1 then index 0, the same order Accept sends them as di and
        // tdi. If InterMng already records this pairing as accepted, only an info alert with the
        // accepted name is shown; otherwise a confirmation runs Accept on recGiftData.
        int[] dogIds = recGiftData.GetDogIdArr();
        if (InterMng.Instance.IsAccept(dogIds[1], recGiftData.fromUserId, dogIds[0]))
        {
            MsgConfirmUI.i.Alert("10106", new string[] { InterMng.Instance.GetAcceptName(dogIds[1], recGiftData.fromUserId, dogIds[0]) });
        }
        else
        {
            MsgConfirmUI.i.Alert(true, Accept, recGiftData, null, null, "10093", new string[] { LocalLang.CommConst.STR_ACCEPT, recGiftData.fromUserName });
        }
    }

    public void fun_btnRefuse()
    {
        // Uses the same confirmation message as accept with STR_REFUSE as the verb; confirming
        // runs Refuse on recGiftData.
        MsgConfirmUI.i.Alert(true, Refuse, recGiftData, null, null, "10093", new string[] { LocalLang.CommConst.STR_REFUSE, recGiftData.fromUserName });
    }

    public void fun_btnBack()
    {
        NGUITools.SetActive(panel_acknowledage, false);
        ShowRecUI(recGiftData);
    }

    public void fun_btnThanksSend()
    {
        // Takes the message from the Acknowledge panel. In EMAIL mode a full mailbox (allCnt at or
        // above EAMIL_MAX_CNT) only shows an alert, else confirming leads to SendEmailMsg; THKS_UI
        // mode confirms into SendThksMsg.
        giftData.msg = panel_acknowledage.GetComponent<Acknowledge>().getMsg();
        switch (type)
        {
            case TYPE_SHOW_EMAIL:
                if (EmailMng.i.allCnt >= Constants.EAMIL_MAX_CNT)
                {
                    TipDlg.i.AlertMsg(MsgManager.GetMsgProp("10092").GetMsgContent());
                }
                else
                {
                    TipDlg.i.AlertMsg(2, "10045", SendEmailMsg, giftData, HideTxtMsg, null, new string[1] { LocalLang.CommConst.GIFT_EMAIL_TITLE });
                }
                break;
            case TYPE_SHOW_THKS_UI:
                TipDlg.i.AlertMsg(2, "10045", SendThksMsg, giftData, HideTxtMsg, null, new string[1] { LocalLang.CommConst.GIFT_THKS_TITLE });
                break;
        }

    }

    public void fun_btnThanksClose()
    {
        IsAct = false;
        NGUITools.SetActive(panel_acknowledage, false);
    }

    public void fun_btnThanksTopClose()
    {
        // Mail mode closes the UI. Otherwise state 5 closes and state 2 returns to the received
        // gift; for any other state the thanks panel is hidden while the UI stays marked open.
        NGUITools.SetActive(panel_acknowledage, false);
        switch (type)
        {
            case TYPE_SHOW_EMAIL:
                IsAct = false;
                break;
            default:
                switch (giftData.state)
                {
                    case 5:
                        IsAct = false;
                        break;
                    case 2:
                        ShowRecUI(recGiftData);
                        break;
                }
                break;
        }
    }

    public void fun_btnSendGift()
    {
        NGUITools.SetActive(panel_acknowledage, false);

        // Starts a new send to the sender of the shown gift; 1 is TYPE_SHOW_SEND_UI, and state 0
        // makes cancel close the UI.
        GiftData data = new GiftData();
        data.fromUserId = giftData.fromUserId;
        data.fromUserName = giftData.fromUserName;
        data.state = 0;
        data.msg = LocalLang.CommConst.GIFT_SEND_DFT_MSG;
        txt_defaultSendWord = data.msg;
        ShowSendUI(data, 1);
    }

    public void fun_btnAddFriend()
    {
        // Stops once the friend count reaches ParkMgr.MaxFriendCount; otherwise asks ParkMgr to
        // befriend the sender of the gift shown in the current mode, and other modes do nothing.
        if (ParkMgr.i.GetAllFriendCount() >= ParkMgr.MaxFriendCount)
        {
            TipDlg.i.AlertMsg(string.Format(LocalLang.FRIEND_COUNT_REACH_MAX, ParkMgr.MaxFriendCount));
            return;
        }
        switch (this.type)
        {
            case TYPE_SHOW_EMAIL:
            case TYPE_SHOW_THKS_UI:
                if (giftData != null)
                {
                    ParkMgr.i.BeFrd(giftData.fromUserId);
                }
                break;
            case TYPE_SHOW_REC_UI:
                if (recGiftData != null)
                {
                    ParkMgr.i.BeFrd(recGiftData.fromUserId);
                }
                break;
        }
    }

    public void fun_btnFinishClose()
    {
        IsAct = false;
        CatShopUI.Unact();
    }

    /// <summary>
    /// 回调函数
    /// </summary>
    /// <param name="param"></param>
    private void Accept(object param)
    {
        // Sends command 6 with the gift uuid, sender id and both dog ids, then closes the UI and
        // refreshes the friend list.
        GiftData gdata = (GiftData)param;
        int[] dogIds = gdata.GetDogIdArr();
        GiftManager.i.SendMsg("6", new object[] { "uuid", gdata.giftUUID, 
            "u", gdata.fromUserId,
            "di", dogIds[1],
            "tdi", dogIds[0]
        });
        IsAct = false;
        CatInfo.FreshFriendList();
    }

    /// <summary>
    /// 回调函数
    /// </summary>
    /// <param name="param"></param>
    private void Refuse(object param)
    {
        GiftData gdata = (GiftData)param;
        int[] dogIds = gdata.GetDogIdArr();
        // Rolls the interaction record back before sending command 7: opt 2 or 3 returns to 1, and
        // 5 or 6 returns to 4, the reverse of what SendGift sets. Example: SendGift moved opt 1 to
        // 2, and refusing puts it back to 1. Other opt values are left as they are.
        InterData id = InterMng.Instance.GetInterData(DataFactory.MyUserId, dogIds[1], gdata.fromUserId, dogIds[0]);
        switch (id.opt)
        {
            case "2":
            case "3":
                id.opt = "1";
                break;
            case "5":
            case "6":
                id.opt = "4";
                break;
        }
        GiftManager.i.SendMsg("7", new object[] { "uuid", gdata.giftUUID });
        IsAct = false;
        CatInfo.FreshFriendList();
    }

    /// <summary>
    /// 发送信息
    /// </summary>
    void SendMsg(GiftData data, string cmd)
    {
        // Builds a gift command as JSON (m=g plus cmd) and sends it through GameUtils. Command 4
        // marks recGiftData as state 3 and adds the uuid and Base64 item name; 6, 7 and 8 add only
        // the uuid and skip the user, item and message fields; 2 adds nothing extra.
        bool showMsg = true;
        JSONObject json = new JSONObject();
        json.Add("m", "g");
        json.Add("cmd", cmd);
        switch (cmd)
        {
            //发送
            case "4":
                //发送礼物留言要锁定显示感谢面面
                if (recGiftData != null)
                {
                    recGiftData.state = 3;
                }
                json.Add("uuid", data.giftUUID);
                json.Add("in", CommonUtils.Base64Encode(ItemMgr.i[data.itemId].name));
                break;
            //赠送礼物
            case "2":
                break;
            //接受
            case "6":
            //拒绝
            case "7":
            //感谢
            case "8":
                json.Add("uuid", data.giftUUID);
                showMsg = false;
                break;
        }

        if (showMsg)
        {
            json.Add("u", data.fromUserId);
            json.Add("i", data.itemId);
            // The message is sent only if it is non-empty and differs from the default prompt
            // after trimming; for example typed "Hi " against default "Hi" counts as unchanged,
            // and STR_NOTHING is encoded instead.
            if ((data.msg != null) && (data.msg.Length > 0) && !(data.msg.Trim().Equals(txt_defaultSendWord.Trim())))
            {
                json.Add("sm", CommonUtils.Base64Encode(data.msg));
            }
            else
            {
                json.Add("sm", CommonUtils.Base64Encode(LocalLang.CommConst.STR_NOTHING));
            }

        }

        GameUtils.SendMsg(json);        
    }

    //发送留言
    private void SendEmailMsg(object param)
    {
        // Mail goes to the current user in their own room, otherwise to the visited user, which
        // also counts task 26.
        string userId = DataFactory.MyUserId;
        GiftData data = (GiftData)param;

        //如果不是本房间则各种判断及处理
        if (!Global.i.IsMyRoom)
        {
            userId = DataFactory.VisitUserId;
            //成就留言
            TaskManager.TaskExecute(26, 1);
        }

        string myName = DataFactory.GetData<UserData>(DataFactory.MyUserId).NickName;

        // A local MsgData is stored in EmailMng before command 2 is sent; its text is message
        // 10104 filled with the sender's name, followed by the typed message.
        MsgData msg = new MsgData();
        msg.uuid = string.Empty;
        msg.UserId = userId;   //被布置了窝的好友ID
        msg.fromId = DataFactory.MyUserId;  //留言人ID
        msg.MsgId = "10091";
        msg.fromName = myName;  //留言人昵称
        msg.SetParamValues(MsgManager.GetMsgContent("10104", new string[1] { myName }) + data.msg);
        msg.DateCreate = CommonUtils.GetFormatDate(System.DateTime.Now, "HH:mm:ss");
        EmailMng.i.AddNewMsg(userId, msg);//加入信箱
        // The Base64 body is taken from the giftData field, which fun_btnThanksSend also passes in
        // as param.
        EmailMng.i.SendMsg("2", new object[] { "tu", userId, "em", CommonUtils.Base64Encode(giftData.msg), "st",  EmailMng.i.GetStartTime(userId) });

        // Hides through Tool.NGUIActive, then sets the root active again; isAct is not cleared
        // here, so IsOpen keeps its value.
        Tool.NGUIActive(false, gameObject);
        gameObject.active = true;
    }

    //发送感谢消息
    private void SendThksMsg(object param)
    {
        // Sends the thanks as command 4, which also sets recGiftData.state to 3, then closes the
        // UI.
        GiftData data = (GiftData)param;
        SendMsg(data, "4");
        IsAct = false;
    }

    /// <summary>
    /// 回调函数
    /// </summary>
    /// <param name="param"></param>
    private void SendGift(object param)
    {
        // sending is set first, so fun_btnSend ignores further clicks. Interaction sends advance
        // interData.opt and pick command 10 or 11; plain sends go through SendMsg with command 2.
        // Both count task 27.
        sending = true;
        GiftData data = (GiftData)param;
        switch (type)
        {
            case TYPE_SHOW_SEND_INTER_UI:
                TaskManager.TaskExecute(27, 1);
                string sendType = "10";
                // opt 1 with SameSex true, or opt 4, moves to 5 when isMy else 6, and uses command
                // 11; opt 1 otherwise moves to 2 or 3, keeps command 10 and counts task 33.
                // Example: opt 1, SameSex false, isMy true gives opt 2 and command 10. Other opt
                // values stay and go out as 10.
                switch (this.interData.opt)
                {
                    case "1":
                        if (this.interData.SameSex)
                        {
                            if (interData.isMy)
                            {
                                this.interData.opt = "5";
                                sendType = "11";
                            }
                            else
                            {
                                this.interData.opt = "6";
                                sendType = "11";
                            }
                        }
                        else
                        {
                            if (interData.isMy)
                            {
                                this.interData.opt = "2";
                            }
                            else
                            {
                                this.interData.opt = "3";
                            }
                            TaskManager.TaskExecute(33, 1);
                        }
                        break;
                    case "4":
                        if (interData.isMy)
                        {
                            this.interData.opt = "5";
                            sendType = "11";
                        }
                        else
                        {
                            this.interData.opt = "6";
                            sendType = "11";
                        }
                        break;
                }
                // Same default-text check as SendMsg: an empty or unedited message is sent as
                // STR_NOTHING.
                string msg = LocalLang.CommConst.STR_NOTHING;
                if ((data.msg != null) && (data.msg.Length > 0) && !(data.msg.Trim().Equals(txt_defaultSendWord.Trim())))
                {
                    msg = data.msg;
                }
                GiftManager.i.SendMsg(sendType, new object[] { "u", data.fromUserId, //发送目标
                    "di", this.interData.dogId, 
                    "tdi", this.interData.tDogId,
                    "sm", CommonUtils.Base64Encode(msg),
                    "i", data.itemId
                });
                break;
            default:
                // 发送礼物
                SendMsg(data, "2");
                TaskManager.TaskExecute(27, 1);
                break;


        }

    }



    /// <summary>
    /// Set by ShowUI for interaction sends and cleared when IsAct becomes false; fun_btnSend and
    /// SendGift read it.
    /// </summary>
    public InterData interData;

    public void ShowHidenTxtMsg(bool show)
    {
    }

    private void ShowTxtMsg(object param)
    {
    }
    private void HideTxtMsg(object param)
    {
    }

    private void _Unact()
    {
    }

    public void loadHeader(string userId, UITexture pic_header)
    {
        // Shows the cached head texture if there is one; otherwise shows the boy or girl
        // placeholder, taking sex from ParkMgr's user when present and from UserData otherwise,
        // and requests the head through HeadImgManager.LoadHead.
        UserData uData = DataFactory.GetData<UserData>(userId);
        ImgData img = HeadImgManager.GetImgData(userId);
        if (img.HeadTt == null)
        {
            bool isBoy = false;
            User u = ParkMgr.i.GetUser(userId);
            if (u != null)
            {
                isBoy = u.uIsBoy;
            }
            else
            {
                isBoy = uData.IsBoy;
            }
            pic_header.material.mainTexture = isBoy ? ResRef.i.boyIcon : ResRef.i.girlIcon;
            HeadImgManager.LoadHead(userId, 4);
        }
        else
        {
            pic_header.material.mainTexture = img.HeadTt;
        }
    }

    public void setSexIcon(string userId, UISlicedSprite spr_sex)
    {
        // Does nothing without a sprite and hides it for a null or empty user id; sex comes from
        // ParkMgr's user when present, else from UserData.
        if (spr_sex == null)
        {
            return;
        }
        if (userId == null || userId.Length == 0)
        {
            NGUITools.SetActive(spr_sex.gameObject, false);
            return;
        }
        UserData uData = DataFactory.GetData<UserData>(userId);
        bool isBoy = false;
        User u = ParkMgr.i.GetUser(userId);
        if (u != null)
        {
            isBoy = u.uIsBoy;
        }
        else
        {
            isBoy = uData.IsBoy;
        }
        if (isBoy)
        {
            spr_sex.spriteName = "sex_male";
        }
        else
        {
            spr_sex.spriteName = "sex_female";
        }
    }

}

/*
 * Builds and runs the heads-up panel for the player's own profile, or for the visited user when
 * the current room is not the player's own. Start creates every texture and text element once,
 * assigns draw depths and tooltips, then hands off to InitOtherGUI for the visited-user panel. The
 * On* methods are called per location and choose which elements are shown through ActComp calls.
 * Most of them then call UpdateData to fill texts and head pictures. Update blinks the feeds and
 * robot icons, moves floating power popups, and sends a periodic message. MouseDown swaps buttons
 * to pressed textures, and MouseUp restores them and runs the action.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class UserUi : MouseUi
{
    public Texture2D picUser, picUserExt, picBar;
    GUITexture user, userExt, bar, userHeadBg;

    GUITexture userHead;
    GUIText userName, txtMoney, txtLvl, txtExp;

    GUITexture btnFeeds2;
    public Texture2D feedTt2, picInter, picInterDown;
    public Texture2D picGetBaby, picGetBabyDown;
    GUITexture guiGetBaby;

    public Texture2D picExpRate;
    GUITexture guiExpRate;

    public Texture2D picPowerBg, picPowerLine, picPowerSub;
    GUITexture bgPower, bgPowerLine;
    GUIText txtPower;

    /// <summary>
    /// Set to this component in Awake so other code can reach the panel through a static field. It
    /// holds only the most recently woken instance.
    /// </summary>
    public static UserUi i;

    /// <summary>
    /// Full pixel width of the own experience bar, read from bar.pixelInset in Start. Both expPer
    /// and oExpPer scale this value by their fraction.
    /// </summary>
    public float barLen;
    /// <summary>
    /// Full pixel width of the power line, captured in Start before the first FreshPowerLine. That
    /// later call shrinks the drawn width, so the original has to be saved first.
    /// </summary>
    public float powerLineWidth;
    /// <summary>
    /// When false, Update skips FreshFeedsPic, so the new-feeds button stops blinking. Each On*
    /// method sets it, mostly to IsMyRoom, so it is off while visiting.
    /// </summary>
    public bool isShow;

    #region  
    public Texture2D selfMoneySign;
    GUITexture selfMoneyGUI;

    public Texture2D selfBoneSign;
    GUITexture selfBoneGUI;

    public Texture2D m_picBindBone;
    GUITexture m_bindBone;

    public Texture2D selfLvlSign;
    GUITexture selfLvlGUI;

    public Texture2D oLvlSign;

    public Texture2D selfPowerSign;
    GUITexture selfPowerGUI;

    GUIText txtBoneNum;
    GUIText m_txtBindBone;

    public Texture2D oFamilySign;

    GUITexture oFamilySignGUI;

    GUIText txtOFamilyName;

    public Texture2D oExpBgSign, oExpBarSign;
    GUITexture oExpBgGUI, oExpBarGUI;

    /// <summary>
    /// Fraction of the visited user's experience, drawn as the width of oExpBarGUI. Unlike expPer
    /// it is not clamped, so a value above 1 draws wider than barLen.
    /// </summary>
    public float _oExpPer = 0;
    public float oExpPer
    {
        get
        {
            return _oExpPer;
        }
        set
        {
            // Skips redundant redraws. InitOtherGUI sets the backing field to -1 so the first real
            // value always differs and gets drawn.
            if (_oExpPer == value) return;
            _oExpPer = value;
            Tool.GuiTtPxH(oExpBarGUI, value * barLen);
        }
    }

    public float m_fOBarLength;

    ResInfo userInfo, powerInfo, btnFeedsInfo, bgOBKInfo, bgMoneyInfo;
    #endregion

    GUITexture m_oLvlGUI;

    DateTime prePowerTime;
    float preRobot;
    int picRobotIdx = 0;
    /// <summary>
    /// Latch so FreshRobot hides guiRobot only once after the friend card expires, instead of on
    /// every frame. FreshRobotVisible reloads it from the user data.
    /// </summary>
    bool isExp = false;

    bool _isAct = true;
    /// <summary>
    /// Only a change of value does anything. Start assigns false while the field starts as true, so
    /// the setter runs once there. That puts the camera button at x 270 with its tooltip below,
    /// which needs guiCamera to be built already.
    /// </summary>
    public bool isAct
    {
        get { return _isAct; }
        set
        {
            if (_isAct == value) return;
            _isAct = value;
            UpdateGuiCameraTipDir(Dir.D);
            Tool.GuiEH(guiCamera, 270f);
        }
    }

    /// <summary>
    /// Returns quietly when guiCamera has no MsgRecvr. Start adds one to guiCamera, so after Start
    /// this only changes its tooltip direction.
    /// </summary>
    void UpdateGuiCameraTipDir(Dir dir)
    {
        MsgRecvr msgRec = guiCamera.GetComponent<MsgRecvr>();
        if (msgRec == null) return;
        msgRec.tipDir = dir;
    }

    /// <summary>
    /// Puts this panel under the transform of Global.i and registers the static instance before any
    /// Start runs. Code that calls UserUi.i from its own Start can then find it.
    /// </summary>
    public void Awake()
    {
        transform.parent = Global.i.transform;
        i = this;
    }

    #region  cat market
    public Texture2D bgOBK, bgMoney;
    GUITexture guiOBK, guiHeadBK, guiMoney;

    GUITexture guiOHead;
    GUIText txtOName, txtOLvl, txtOExp;

    GUIText txtCMoney;

    public Texture2D picGiftSend, picGiftSendDown;
    GUITexture btnGift;

    public Texture2D picPk, picPkDown, picConq, picConqDown;
    GUITexture btnPk, btnConq;

    public Texture2D picCareMach, picCareMachDown;
    GUITexture m_btnCareMach;

    public Texture2D picActivity, picActivityDown;
    GUITexture m_btnActivity;
    /// <summary>
    /// Worked out once by CheckActivity at the start of Start and never refreshed here. It only
    /// decides whether OnRoom and OnYard show the activity button.
    /// </summary>
    bool isInActivity = false;

    public Texture2D picMarket, picMarketDown;
    GUITexture guiMarket;
    GUITexture guiBtnInter;

    /// <summary>
    /// Set from outside through HasNewFeeds and cleared when the messages button is released. While
    /// true, in the own room, FreshFeedsPic blinks btnFeeds2.
    /// </summary>
    bool hasNewFeeds = false;
    public Texture2D picMsgs, picMsgsDown;
    public Texture2D picCamera, picCameraDown;
    GUITexture guiMsgs, guiCamera;
    GUITexture guiBtyVote;

    public Texture2D[] picRobot;
    GUITexture guiRobot;

    //ticket bg
    public Texture2D picTicketBar;
    GUITexture guiTicketBar;
    GUIText txtTicket;

    public Texture2D picBeautyAdd, picBeautyAddDown;
    GUITexture guiBeautyAdd;

    public Texture2D picBeautyDetail, picBeautyDetailDown;
    GUITexture guiBeautyDetail;

    /// <summary>
    /// Layout for the room location: own-profile widgets when IsMyRoom, visited-user widgets
    /// otherwise. Beauty and ticket elements are always hidden here.
    /// </summary>
    public void OnRoom()
    {
        Tool.ActComp(false, userExt, bar, userName, txtLvl, guiBtyVote);
        Tool.ActComp(false, guiBtyVote, bgPower, bgPowerLine, userName);

        Tool.ActComp(true, guiMsgs, txtPower, selfPowerGUI);
        Tool.ActComp(false, guiBtnInter);
        Tool.ActComp(isInActivity, m_btnActivity);
        Tool.ActComp(!Global.i.ignoreOnline, guiMarket);

        // The own-room list turns guiGetBaby and m_btnCareMach on. The calls after UpdateData then
        // narrow guiGetBaby, and FreshCareRobot narrows the care button by its remaining time.
        Tool.ActComp(Global.i.IsMyRoom, txtMoney, txtBoneNum, m_txtBindBone, user, selfMoneyGUI, selfBoneGUI, m_bindBone, selfLvlGUI, txtLvl, userExt, bar, userHead, userHeadBg, guiGetBaby, m_btnCareMach);

        Tool.ActComp(!Global.i.IsMyRoom, guiHeadBK, guiOHead, guiOBK, oFamilySignGUI, m_oLvlGUI, oExpBgGUI, oExpBarGUI, txtOName, txtOFamilyName, txtOLvl, btnGift, btnPk, btnConq);
        Tool.ActComp(false, guiTicketBar, txtTicket, guiBeautyAdd, guiBeautyDetail, txtCMoney, txtOExp);

        // The robot icon shows only in the player's own room, at the Room location, while the
        // friend card has not expired. This matches the test FreshRobot uses for animating it.
        Tool.ActComp(Global.i.IsMyRoom && Global.i.loc == Locale.Room && !DataFactory.MyUserData.isCardFrdExpire, guiRobot);

        isShow = Global.i.IsMyRoom;

        FreshCardExpExpire();
        UpdateData();
        // Runs after the IsMyRoom-only calls above, so these later calls decide the final state of
        // guiGetBaby and btnGift. Both stay hidden when ignoreOnline is set.
        Tool.ActComp(Global.i.IsMyRoom && !Global.i.ignoreOnline, guiGetBaby);
        Tool.ActComp(!Global.i.IsMyRoom && !Global.i.ignoreOnline, btnGift);
    }

    //pvp
    public void OnPvp()
    {
        // Hides every widget the panel owns, including the camera and both battle buttons, and
        // leaves isShow unchanged.
        Tool.ActComp(false, guiCamera, btnFeeds2);
        Tool.ActComp(false, guiMsgs, txtLvl, txtPower, selfPowerSign, selfPowerGUI);
        Tool.ActComp(false, guiBtnInter, guiBtyVote, bgPower, bgPowerLine, userName, txtBoneNum, m_txtBindBone, user, selfMoneyGUI, selfBoneGUI, m_bindBone, selfLvlGUI, userExt, bar, userHead, userHeadBg, guiGetBaby, m_btnCareMach);
        Tool.ActComp(false, guiHeadBK, guiOHead, guiOBK, oFamilySignGUI, m_oLvlGUI, oExpBgGUI, oExpBarGUI, txtOName, txtOFamilyName, txtOLvl, txtMoney, btnGift);
        Tool.ActComp(false, guiTicketBar, txtTicket, guiBeautyAdd, guiBeautyDetail, txtCMoney, txtOExp, guiRobot, btnPk, btnConq);
    }


    //my user data
    public void ShowMyUserData()
    {
        // Forces the own-profile view whatever the current room. It then fills money, name, head
        // and level directly instead of going through UpdateData.
        Tool.ActComp(false, guiBtyVote, bgPower, bgPowerLine, userName);
        Tool.ActComp(true, guiMsgs, txtPower, selfPowerGUI);
        Tool.ActComp(false, guiBtnInter);

        Tool.ActComp(true, txtMoney, txtBoneNum, m_txtBindBone, user, selfMoneyGUI, selfBoneGUI, m_bindBone, selfLvlGUI, userExt, bar, userHead, userHeadBg, guiGetBaby, m_btnCareMach);

        Tool.ActComp(false, guiHeadBK, guiOHead, guiOBK, oFamilySignGUI, m_oLvlGUI, oExpBgGUI, oExpBarGUI, txtOName, txtOFamilyName, txtOLvl, btnGift, btnPk, btnConq);
        Tool.ActComp(false, guiTicketBar, txtTicket, guiBeautyAdd, guiBeautyDetail, txtCMoney, txtOExp);

        Tool.ActComp(Global.i.loc == Locale.Room && !DataFactory.MyUserData.isCardFrdExpire, guiRobot);

        isShow = true;

        // The experience-rate icon shows only while the experience card has not expired.
        Tool.ActComp(!DataFactory.MyUserData.isCardExpExpire, guiExpRate);
        Tool.ActComp(!Global.i.ignoreOnline, guiGetBaby);

        //update user info
        UserData userData = null;
        userData = DataFactory.MyUserData;
        UpdateGameMoney(userData);
        userName.text = userData.NickName;
        ImgData img = HeadImgManager.MyImgData;
        // With no custom head picture, the gender icon is used. Unlike Start and UpdateData, this
        // path has no NPC icon case.
        if (img.HeadTt == null)
        {
            if (userData.IsBoy)
            {
                userHead.texture = ResRef.i.boyIcon;
            }
            else
            {
                userHead.texture = ResRef.i.girlIcon;
            }
        }
        else
        {
            userHead.texture = img.HeadTt;
        }
        UpdateTxtLvl(userData);

        ShowVisible(true);
    }

    /// <summary>
    /// Same test as in OnRoom. It can be called alone after the card state changes, without redoing
    /// the whole layout.
    /// </summary>
    public void FreshCardExpExpire()
    {
        Tool.ActComp(Global.i.IsMyRoom && !DataFactory.MyUserData.isCardExpExpire, guiExpRate);
    }

    public void FreshCareRobot()
    {
        Debug.Log("FreshCareRobot " + DataFactory.MyUserData.prop.m_fLeftTime);
        // The care button is shown in the own room only while the prop's remaining time is above
        // zero. So a time of 0 hides it.
        Tool.ActComp(Global.i.IsMyRoom && DataFactory.MyUserData.prop.m_fLeftTime > 0, m_btnCareMach);
    }

    public Texture2D picPowerTip;
    [NonSerialized] public GUITexture guiPowerTip;
    [NonSerialized] public GUIText guiTxtPowerTip;

    /// <summary>
    /// Yard layout. It is like OnRoom but without the robot, the experience-rate icon, the get-baby
    /// icon, the care button and the battle buttons.
    /// </summary>
    public void OnYard()
    {
        Tool.ActComp(false, userName, txtLvl, bgPower, bgPowerLine, guiGetBaby, guiRobot, guiExpRate, guiBtyVote, m_btnCareMach, btnPk, btnConq);
        Tool.ActComp(true, guiMsgs, txtPower);
        Tool.ActComp(false, guiBtnInter);
        Tool.ActComp(isInActivity, m_btnActivity);
        Tool.ActComp(!Global.i.ignoreOnline, guiMarket);

        Tool.ActComp(Global.i.IsMyRoom, selfMoneyGUI, txtMoney, selfBoneGUI, m_bindBone, txtBoneNum, m_txtBindBone, selfLvlGUI,
            txtLvl, user, userHead, userHeadBg, userExt, bar);
        Tool.ActComp(!Global.i.IsMyRoom, guiHeadBK, guiOHead, guiOBK, txtOName, txtOFamilyName, oFamilySignGUI, m_oLvlGUI, txtOLvl, btnGift);
        // Narrows btnGift, which the call above already turned on for visitors, by the
        // ignoreOnline flag.
        Tool.ActComp(!Global.i.IsMyRoom && !Global.i.ignoreOnline, btnGift);
        Tool.ActComp(false, guiTicketBar, txtTicket, guiBeautyAdd, guiBeautyDetail, guiMoney, txtCMoney, txtOExp);

        isShow = Global.i.IsMyRoom;
        UpdateData();
    }

    /// <summary>
    /// Park layout. Activity, market and interaction buttons are hidden, and for visitors guiMoney
    /// and the visited-user experience bar are shown.
    /// </summary>
    public void OnPark()
    {
        Tool.ActComp(false, userName, bgPower, bgPowerLine, guiBtnInter, guiGetBaby, guiRobot, guiExpRate, guiBtyVote, m_btnCareMach, m_btnActivity, guiMarket, btnPk, btnConq);
        Tool.ActComp(Global.i.IsMyRoom, selfMoneyGUI, selfBoneGUI, m_bindBone, selfLvlGUI, guiMsgs, txtMoney, txtLvl, txtBoneNum, m_txtBindBone, txtPower,
            userExt, bar, user, userHead, userHeadBg);
        Tool.ActComp(!Global.i.IsMyRoom, guiHeadBK, guiOHead, guiOBK, guiMoney, txtOName, txtOFamilyName, oFamilySignGUI, m_oLvlGUI, txtOLvl, btnGift, oExpBgGUI, oExpBarGUI);
        Tool.ActComp(false, guiTicketBar, txtTicket, guiBeautyAdd, guiBeautyDetail, txtCMoney, txtOExp);
        isShow = Global.i.IsMyRoom;
        UpdateData();
        Tool.ActComp(!Global.i.IsMyRoom && !Global.i.ignoreOnline, btnGift);
    }

    /// <summary>
    /// Same element sets as OnPark, with the btnGift narrowing done before UpdateData rather than
    /// after it.
    /// </summary>
    public void OnAuction()
    {
        Tool.ActComp(false, userName, bgPower, bgPowerLine, guiBtnInter, guiGetBaby, guiRobot, guiExpRate, guiBtyVote, m_btnCareMach, m_btnActivity, guiMarket, btnPk, btnConq);
        Tool.ActComp(Global.i.IsMyRoom, selfMoneyGUI, selfBoneGUI, m_bindBone, selfLvlGUI, guiMsgs, txtMoney, txtLvl, txtBoneNum, m_txtBindBone, txtPower,
            userExt, bar, user, userHead, userHeadBg);
        Tool.ActComp(!Global.i.IsMyRoom, guiHeadBK, guiOHead, guiOBK, guiMoney, txtOName, txtOFamilyName, oFamilySignGUI, m_oLvlGUI, txtOLvl, btnGift, oExpBgGUI, oExpBarGUI);
        Tool.ActComp(false, guiTicketBar, txtTicket, guiBeautyAdd, guiBeautyDetail, txtCMoney, txtOExp);
        isShow = Global.i.IsMyRoom;

        Tool.ActComp(!Global.i.IsMyRoom && !Global.i.ignoreOnline, btnGift);
        UpdateData();
    }


    /// <summary>
    /// Layout for the Buty location. Beauty add and detail buttons, the ticket bar and guiBtyVote
    /// are shown in either room, and the ticket count is refreshed before UpdateData.
    /// </summary>
    public void OnButy()
    {
        Tool.ActComp(false, userName, guiGetBaby, guiRobot, guiExpRate, bgPower, bgPowerLine, guiBtnInter, guiMsgs, btnFeeds2, m_btnCareMach, m_btnActivity, guiMarket, btnPk, btnConq);
        Tool.ActComp(Global.i.IsMyRoom, selfMoneyGUI, txtMoney, selfBoneGUI, m_bindBone, txtBoneNum, m_txtBindBone, user, userHead, userHeadBg, userExt, bar, selfLvlGUI, txtLvl);
        Tool.ActComp(!Global.i.IsMyRoom, guiHeadBK, guiOHead, guiOBK, guiMoney, txtOFamilyName, oFamilySignGUI, m_oLvlGUI, txtOName, txtOLvl, btnGift);
        Tool.ActComp(true, guiBeautyAdd, txtPower, guiBeautyDetail, guiTicketBar, txtTicket, guiBtyVote);
        isShow = Global.i.IsMyRoom;
        Tool.ActComp(!Global.i.IsMyRoom && !Global.i.ignoreOnline, btnGift);

        UpdButyTicket();
        UpdateData();
    }

    /// <summary>
    /// Hides all profile widgets and moves the camera button to x 3 with its tooltip to the right.
    /// The isAct setter and ShowVisible later put it back at 270 with the tooltip below.
    /// </summary>
    public void OnSport()
    {
        Tool.ActComp(false, userName, txtLvl, bgPower, bgPowerLine, guiGetBaby, guiRobot, guiExpRate, guiBtyVote, btnFeeds2, m_btnCareMach, m_btnActivity, guiMarket);
        Tool.ActComp(false, guiMsgs, guiMoney, txtMoney, selfBoneGUI, m_bindBone, txtBoneNum, m_txtBindBone, selfPowerGUI, txtPower, oExpBgGUI, oExpBarGUI,
            user, userHead, userHeadBg, guiBtnInter, selfMoneyGUI, selfLvlGUI);
        Tool.ActComp(false, guiHeadBK, guiOHead, guiOBK, guiMoney, txtOName, txtOFamilyName,
            userExt, bar, oFamilySignGUI, m_oLvlGUI, txtOLvl, txtOExp, txtCMoney, btnGift);
        Tool.ActComp(false, guiTicketBar, txtTicket, guiBeautyAdd, guiBeautyDetail, btnPk, btnConq);
        Tool.GuiEH(guiCamera, 3f);
        UpdateGuiCameraTipDir(Dir.R);
        isShow = false;
    }


    /// <summary>
    /// Hides the same widgets as OnSport but leaves the camera button, the activity button and the
    /// market button untouched.
    /// </summary>
    public void OnBattleBag()
    {
        Tool.ActComp(false, userName, txtLvl, bgPower, bgPowerLine, guiGetBaby, guiRobot, guiExpRate, guiBtyVote, btnFeeds2, m_btnCareMach);
        Tool.ActComp(false, guiMsgs, guiMoney, txtMoney, selfBoneGUI, m_bindBone, txtBoneNum, m_txtBindBone, selfPowerGUI, txtPower, oExpBgGUI, oExpBarGUI,
            user, userHead, userHeadBg, guiBtnInter, selfMoneyGUI, selfLvlGUI);
        Tool.ActComp(false, guiHeadBK, guiOHead, guiOBK, guiMoney, txtOName, txtOFamilyName,
            userExt, bar, oFamilySignGUI, m_oLvlGUI, txtOLvl, txtOExp, txtCMoney, btnGift);
        Tool.ActComp(false, guiTicketBar, txtTicket, guiBeautyAdd, guiBeautyDetail, btnPk, btnConq);
        isShow = false;
    }

    /// <summary>
    /// Battle layout. It keeps the own-room or visited-user header and hides gift, beauty, ticket
    /// and battle buttons.
    /// </summary>
    public void OnBattle()
    {
        Tool.ActComp(false, userName, bgPower, bgPowerLine, guiBtnInter, guiGetBaby, guiRobot, guiExpRate, guiBtyVote, m_btnCareMach, btnFeeds2);
        Tool.ActComp(Global.i.IsMyRoom, selfMoneyGUI, selfBoneGUI, m_bindBone, selfLvlGUI, guiMsgs, txtMoney, txtLvl, txtBoneNum, m_txtBindBone, txtPower,
            userExt, bar, user, userHead, userHeadBg);
        Tool.ActComp(!Global.i.IsMyRoom, guiHeadBK, guiOHead, guiOBK, guiMoney, txtOName, txtOFamilyName, oFamilySignGUI, m_oLvlGUI, txtOLvl, oExpBgGUI, oExpBarGUI);
        Tool.ActComp(false, guiTicketBar, txtTicket, guiBeautyAdd, guiBeautyDetail, btnGift, txtCMoney, txtOExp, btnPk, btnConq);
        isShow = Global.i.IsMyRoom;

        UpdateData();
    }

    /// <summary>
    /// Little games use exactly the sport layout.
    /// </summary>
    public void OnLittleGame()
    {
        OnSport();
    }

    public void UpdButyTicket()
    {
        // Shows the used beauty votes against the constant cap, for example "3/" followed by the
        // cap value.
        txtTicket.text = DataFactory.MyUserData.beautyCnt + "/" + Constants.butyVoteCnt;
    }

    /// <summary>
    /// Places the messages, camera, feeds and interaction buttons along the horizontal axis.
    /// Outside the tower nothing is moved. The interaction button sits 150 pixels further right for
    /// visitors, for example 300 + h + 4 against 150 + h + 4, where h comes from btnFeedsInfo.
    /// </summary>
    void ShowVisible(bool isMy)
    {
        if (Global.i.loc == Locale.TowerOutSide)
        {
            return;
        }
        UpdateGuiCameraTipDir(Dir.D);
        if (isMy)
        {
            Tool.GuiEH(guiMsgs, 270);
            Tool.GuiEH(guiCamera, 270);
            Tool.GuiEH(btnFeeds2, 270);
            Tool.GuiEH(guiBtnInter, 150 + btnFeedsInfo.h + 4);
        }
        else
        {
            SetMsgAndGiftH(270);
            Tool.GuiEH(guiCamera, 270);
            Tool.GuiEH(btnFeeds2, 270);
            Tool.GuiEH(guiBtnInter, 300 + btnFeedsInfo.h + 4);
        }
    }

    /// <summary>
    /// Keeps the gift button 65 pixels right of the messages button. For example, x = 270 puts the
    /// gift at 335.
    /// </summary>
    public void SetMsgAndGiftH(int x)
    {
        Tool.GuiEH(guiMsgs, x);
        Tool.GuiEH(btnGift, x + 65);
    }
    #endregion

    public float _expPer;
    /// <summary>
    /// Fraction of the own level's experience, drawn as bar width. The equality check runs before
    /// clamping, so a value of 1.5 is stored as 1 and draws the full barLen.
    /// </summary>
    public float expPer
    {
        get { return _expPer; }
        set
        {
            if (_expPer == value) return;
            _expPer = value;
            if (_expPer > 1) _expPer = 1;
            Tool.GuiTtPxH(bar, _expPer * barLen);
        }
    }

    /// <summary>
    /// Builds the whole panel once. userInfo, powerInfo and btnFeedsInfo are loaded first because
    /// later positions use their sizes. InitOtherGUI also reads userInfo, so it has to run after
    /// this part.
    /// </summary>
    public void Start()
    {
        // Runs first so isInActivity is known before any On* layout method uses it.
        CheckActivity();

        #region 
        string path = "Scene/UiRes/User/user01_2";
        string selfMoneySignPath = "Scene/UiRes/User/self_money";
        string selfBoneSignPath = "Scene/UiRes/User/self_bone";
        string selfLvlSignPath = "Scene/UiRes/User/self_lvl";
        string selfPowerSignPath = "Scene/UiRes/User/self_power";

        userInfo = ResInfoMgr.i.GetPic(path);
        string barPath = "Scene/UiRes/User/Bar";
        string userExtPath = "Scene/UiRes/User/UserExt";
        string powerPath = "Scene/UiRes/User/power";
        powerInfo = ResInfoMgr.i.GetPic(powerPath);
        string btnFeedsPath = "Scene/UiRes/User/log_xinxianshi";
        btnFeedsInfo = ResInfoMgr.i.GetPic(btnFeedsPath);

        string btnFeeds2Path = "Scene/UiRes/User/message01";
        string userGiftPath = "Scene/UiRes/User/gift_give_icon";
        Debug.Log("selfMoneySign" + selfMoneySign);
        Debug.Log("Cons.gameHeight" + Cons.gameHeight);
        Debug.Log("this" + this);
        Debug.Log("selfMoneySignPath" + selfMoneySignPath);
        // Positions are given as offsets from Cons.gameHeight, so the header follows the screen
        // height. The bone and bound-bone icons share one row, 95 pixels apart.
        selfMoneyGUI = Tool.BldGuiTt(selfMoneySign, 85, Cons.gameHeight - 36, this, selfMoneySignPath);
        selfBoneGUI = Tool.BldGuiTt(selfBoneSign, 85, Cons.gameHeight - 64, this, selfBoneSignPath);
        m_bindBone = Tool.BldGuiTt(m_picBindBone, 180, Cons.gameHeight - 64, this, selfBoneSignPath);
        selfLvlGUI = Tool.BldGuiTt(selfLvlSign, 88, Cons.gameHeight - 92, this, selfLvlSignPath);
        selfPowerGUI = Tool.BldGuiTt(selfPowerSign, 113, Cons.gameHeight - 127, this, selfPowerSignPath);

        user = Tool.BldGuiTt(picUser, -5, Cons.gameHeight - userInfo.v + 6, this, path);
        userExt = Tool.BldGuiTt(picUserExt, 155, Cons.gameHeight - 86, this, userExtPath);
        bar = Tool.BldGuiTt(picBar, 157, Cons.gameHeight - 86, this, barPath);
        userName = FontTool.GetGUITextCC(this, 163, Cons.gameHeight - 37, DataFactory.MyUserData.NickName);
        txtMoney = FontTool.GetGUITextCC(this, 170, Cons.gameHeight - 21, DataFactory.MyUserData.sGameMoney);
        txtBoneNum = FontTool.GetGUITextCC(this, 155, Cons.gameHeight - 50, DataFactory.MyUserData.sRMBMoney);
        m_txtBindBone = FontTool.GetGUITextCC(this, 245, Cons.gameHeight - 50, DataFactory.MyUserData.bindRMB.ToString());

        txtLvl = FontTool.GetGUITextCC(this, 138, Cons.gameHeight - 78);

        guiMsgs = Tool.BldGuiTt(picMsgs, this, btnFeedsPath);
        guiCamera = Tool.BldGuiTt(picCamera, this, btnFeedsPath);
        guiBtyVote = Tool.BldGuiTt(picMsgs, this, btnFeedsPath);
        btnFeeds2 = Tool.BldGuiTt(feedTt2, this, btnFeeds2Path);

        // Vertical placement only. The horizontal positions of these buttons are set later by
        // ShowVisible, the isAct setter or OnSport.
        Tool.GuiEV(guiMsgs, Cons.gameHeight - btnFeedsInfo.v + 6);
        Tool.GuiEV(guiCamera, Cons.gameHeight - 2 * btnFeedsInfo.v + 14);
        Tool.GuiEV(guiBtyVote, Cons.gameHeight - btnFeedsInfo.v + 6);
        Tool.GuiEH(guiBtyVote, 240);
        Tool.GuiEV(btnFeeds2, Cons.gameHeight - btnFeedsInfo.v);

        guiMsgs.name = "guiMsgs";
        guiBtyVote.name = "guiBtyVote";

        // Each MsgRecvr added here carries the tooltip text and direction for its button.
        // UpdateGuiCameraTipDir later changes the direction of the camera tooltip.
        MsgRecvr msgRec = guiMsgs.gameObject.AddComponent<MsgRecvr>();
        msgRec.tipDir = Dir.D;
        msgRec.tipTxt = LocalLang.TipsConst.TIPS_MSGS;

        msgRec = guiCamera.gameObject.AddComponent<MsgRecvr>();
        msgRec.tipDir = Dir.D;
        msgRec.tipTxt = LocalLang.TipsConst.TIPS_CAPTURE;

        // The blinking feeds button starts hidden. Only FreshFeedsPic shows it, and only while
        // there are new feeds.
        Tool.ActComp(false, btnFeeds2);
        btnGift = Tool.BldGuiTt(picGiftSend, 305, Cons.gameHeight - btnFeedsInfo.v + 3, this, userGiftPath);
        // Built from the gift texture for size and then given picInter. MouseDown and MouseUp swap
        // it between picInterDown and picInter.
        guiBtnInter = Tool.BldGuiTt(picGiftSend, 270 + btnFeedsInfo.h + 4, Cons.gameHeight - btnFeedsInfo.v - 8, this, userGiftPath);
        guiBtnInter.texture = picInter;


        msgRec = btnGift.gameObject.AddComponent<MsgRecvr>();
        msgRec.tipDir = Dir.D;
        msgRec.tipTxt = LocalLang.TipsConst.TIPS_GIFT_MSG;

        msgRec = guiBtnInter.gameObject.AddComponent<MsgRecvr>();
        msgRec.tipDir = Dir.D;
        msgRec.tipTxt = LocalLang.TipsConst.TIPS_INTER_MSG;

        btnPk = Tool.BldGuiTt(picPk, 400, Cons.gameHeight - btnFeedsInfo.v + 3, this, userGiftPath);
        btnConq = Tool.BldGuiTt(picConq, 465, Cons.gameHeight - btnFeedsInfo.v + 3, this, userGiftPath);

        msgRec = btnPk.gameObject.AddComponent<MsgRecvr>();
        msgRec.tipDir = Dir.D;
        msgRec.tipTxt = LocalLang.TipsConst.TIPS_PK_MPK;

        msgRec = btnConq.gameObject.AddComponent<MsgRecvr>();
        msgRec.tipDir = Dir.D;
        msgRec.tipTxt = LocalLang.TipsConst.TIPS_PK_CONQ;

        float x = 50;
        bgPower = Tool.BldGuiTt(picPowerBg, 155, Cons.gameHeight - 128, this, powerPath);
        bgPowerLine = Tool.BldGuiTt(picPowerLine, 155, Cons.gameHeight - 128, this, "Scene/UiRes/User/power_line");
        txtPower = FontTool.GetGUITextCC(this, 180, Cons.gameHeight - 112);

        string applyPath = "Scene/UiRes/User/apply";
        ResInfo info = ResInfoMgr.i.GetPic(applyPath);
        // Created with the girl icon as a default. The checks further down replace it with the NPC
        // icon, the boy icon or a loaded head picture.
        userHead = Tool.BldGuiTt(ResRef.i.girlIcon, userInfo.v * 0.15f - 10, Cons.gameHeight - userInfo.v * 0.8f + 2, this, "Scene/ParkRes/NbInfo/Textures/npc_photo_b");
        userHead.name = "userHead";

        // The get-baby, care and robot icons sit on one row spaced by width: x 610, 675 and 740.
        int x2 = 610;
        int y2 = Cons.gameHeight - 66;
        int width = 65;
        guiGetBaby = Tool.BldGuiTt(picGetBaby, x2, y2, this, applyPath);

        MsgRecvr msgRec3 = guiGetBaby.gameObject.AddComponent<MsgRecvr>();
        msgRec3.tipDir = Dir.D;
        msgRec3.tipTxt = LocalLang.TipsConst.TIPS_GET_BABY;

        m_btnCareMach = Tool.BldGuiTt(picCareMach, x2 + width, y2, this, applyPath);
        // picRobot must hold at least two textures, because FreshRobot switches between index 0
        // and 1.
        guiRobot = Tool.BldGuiTt(picRobot[picRobotIdx], x2 + 2 * width, y2, this, applyPath);

        MsgRecvr msgRec4 = m_btnCareMach.gameObject.AddComponent<MsgRecvr>();
        msgRec4.tipDir = Dir.D;
        msgRec4.tipTxt = LocalLang.TipsConst.TIPS_CARE_MACHIN;

        //ExpRate
        guiExpRate = Tool.BldGuiTt(picExpRate, 800, Cons.gameHeight - 77, this, applyPath);

        // An empty uId puts the market and activity buttons 60 pixels higher than otherwise. In
        // both cases the activity button sits 60 pixels above the market.
        bool check = string.IsNullOrEmpty(LoadMgr.i.uId);
        if (check)
        {
            guiMarket = Tool.BldGuiTt(picMarket, 892, Cons.gameHeight - 190, this, applyPath);
            m_btnActivity = Tool.BldGuiTt(picActivity, 892, Cons.gameHeight - 250, this, applyPath);
        }
        else
        {
            guiMarket = Tool.BldGuiTt(picMarket, 892, Cons.gameHeight - 130, this, applyPath);
            m_btnActivity = Tool.BldGuiTt(picActivity, 892, Cons.gameHeight - 190, this, applyPath); 
        }

        MsgRecvr msgRec2 = m_btnActivity.gameObject.AddComponent<MsgRecvr>();
        msgRec2.tipDir = Dir.L;
        msgRec2.tipTxt = LocalLang.TIMELIMIT_ACTIVITY;

        msgRec2 = guiMarket.gameObject.AddComponent<MsgRecvr>();
        msgRec2.tipDir = Dir.L;
        msgRec2.tipTxt = LocalLang.FixUi.tip_market;

        if (HeadImgManager.MyImgData.HeadTt == null)
        {
            if (DataFactory.MyUserNId == Constants.NPC_NID)
            {
                userHead.texture = ResRef.i.npcIcon;
            }
            else if (DataFactory.MyUserData.IsBoy)
            {
                userHead.texture = ResRef.i.boyIcon;
            }
        }
        else
        {
            userHead.texture = HeadImgManager.MyImgData.HeadTt;
        }

        // A copy of userHead given a white texture, to serve as the head's background.
        userHeadBg = Tool.Inst<GUITexture>(userHead);
        userHeadBg.name = "userHeadBg";
        userHeadBg.texture = DarkUi.i.whiteTt;


        guiTicketBar = Tool.BldGuiTt(picTicketBar, 357 + x, Cons.gameHeight - 65, this, "Scene/UiRes/User/voting0");
        txtTicket = GameUtils.GetGUIText(transform, "txtTicket", CustomColor.COLOR_WHITE, TextAnchor.MiddleCenter, 425 + x, 595);

        guiBeautyAdd = Tool.BldGuiTt(picBeautyAdd, Cons.gameWidth - info.h, Cons.gameHeight - info.v, this, applyPath);
        guiBeautyDetail = Tool.BldGuiTt(picBeautyDetail, Cons.gameWidth - info.h, Cons.gameHeight - info.v * 2, this, applyPath);

        MsgRecvr msgRec5 = guiBeautyAdd.gameObject.AddComponent<MsgRecvr>();
        msgRec5.tipDir = Dir.L;
        msgRec5.tipTxt = LocalLang.TipsConst.TIPS_BUTY_ADD;

        MsgRecvr msgRec6 = guiBeautyDetail.gameObject.AddComponent<MsgRecvr>();
        msgRec6.tipDir = Dir.L;
        msgRec6.tipTxt = LocalLang.TipsConst.TIPS_BUTY_RULE;

        // Own-profile elements get depth 1000, and the visited-user elements in InitOtherGUI get
        // 1020.
        Tool.DepthComp(1000, userHeadBg, userHead, user, selfMoneyGUI, selfBoneGUI, m_bindBone, selfLvlGUI, selfPowerGUI, txtPower, userExt, bar, btnGift, guiMarket, m_btnCareMach, m_btnActivity, guiBtyVote, guiMsgs,
            bgPower, bgPowerLine, guiPowerTip, guiTxtPowerTip, userName, txtMoney, txtBoneNum, m_txtBindBone, txtLvl, btnFeeds2, guiGetBaby, guiRobot, guiExpRate, guiTicketBar, txtTicket, guiBeautyAdd, guiBeautyDetail, guiCamera, btnPk, btnConq);
        #endregion

        InitOtherGUI();

        // Triggers the isAct setter once, because the field starts as true.
        isAct = false;

        isShow = true;
        // A value of -1 cannot equal a real fraction, so the expPer setter inside UpdateExpBar
        // always draws the first value.
        _expPer = -1;
        // Read before UpdateExpBar, because the setter scales barLen and later changes the drawn
        // width.
        barLen = bar.pixelInset.width;
        UpdateExpBar(DataFactory.MyUserData);

        // Starts the FreshPower interval from now, so the first message goes out only after a full
        // interval.
        prePowerTime = DateTime.Now;
        powerLineWidth = bgPowerLine.pixelInset.width;
        FreshPowerLine();

        // Created only here. FreshGuiPowerList checks for null in case of updates before Start,
        // and AddPowerSub depends on Start having run.
        guiPowerList = new List<PowerGUI>();

        Tool.ActComp(true, guiCamera);
        Debug.Log("end start");
        Tool.ActComp(!Global.i.ignoreOnline, guiMarket);
        Tool.ActComp(!Global.i.ignoreOnline, guiGetBaby);
    }

    /// <summary>
    /// Builds the visited-user panel: background, head and its white backing, experience bar, level
    /// and family signs, and name texts. All of it starts hidden. It uses userInfo, so Start must
    /// load that before calling this.
    /// </summary>
    private void InitOtherGUI()
    {
        string path = "Scene/UiRes/User/user01_3";
        string userFriendPath = "Scene/UiRes/User/user_friend01";
        bgOBKInfo = ResInfoMgr.i.GetPic(userFriendPath);

        string bgOBKPath = "Scene/UiRes/User/my-bag";
        string oFamilyPath = "Scene/UiRes/User/o_family";
        string m_oLvlPath = "Scene/UiRes/User/self_lvl";
        string barPath = "Scene/UiRes/User/Bar";
        string userExtPath = "Scene/UiRes/User/UserExt";
        bgMoneyInfo = ResInfoMgr.i.GetPic(bgOBKPath);
        guiOBK = Tool.BldGuiTt(bgOBK, -5, Cons.gameHeight - userInfo.v + 6, this, path);
        guiMoney = Tool.BldGuiTt(bgMoney, 120, Cons.gameHeight - bgOBKInfo.v + 7 - bgMoneyInfo.v, this, bgOBKPath);
        // This overload takes a position plus a 76 by 76 size and no texture. UpdateData assigns
        // the head texture later.
        guiOHead = Tool.BldGuiTt(8, Cons.gameHeight - bgOBKInfo.v + 15, 76, 76, this);
        guiOHead.name = "guiOHead";
        guiHeadBK = Tool.Inst<GUITexture>(guiOHead);
        guiHeadBK.name = "guiHeadBK";
        guiHeadBK.texture = DarkUi.i.whiteTt;
        oExpBgGUI = Tool.BldGuiTt(oExpBgSign, 175, Cons.gameHeight - 86, this, userExtPath);
        oExpBarGUI = Tool.BldGuiTt(oExpBarSign, 177, Cons.gameHeight - 86, this, barPath);
        m_oLvlGUI = Tool.BldGuiTt(oLvlSign, 108, Cons.gameHeight - 92, this, m_oLvlPath);
        oFamilySignGUI = Tool.BldGuiTt(oFamilySign, 85, Cons.gameHeight - 36, this, oFamilyPath);

        txtOFamilyName = FontTool.GetGUITextCC(this, 183, Cons.gameHeight - 21);
        txtOName = FontTool.GetGUITextCC(this, 183, Cons.gameHeight - 47);
        txtOLvl = FontTool.GetGUITextCC(this, 158, Cons.gameHeight - 78);
        txtOExp = FontTool.GetGUITextCC(this, 205, Cons.gameHeight - bgOBKInfo.v + 14);
        txtCMoney = FontTool.GetGUITextWhiteMatCC(this, 200, Cons.gameHeight - bgOBKInfo.v - bgMoneyInfo.v / 2);

        Tool.DepthComp(1020, guiHeadBK, guiOHead, guiOBK, oFamilySignGUI, m_oLvlGUI, oExpBgGUI, oExpBarGUI,
            guiMoney, txtOName, txtOFamilyName, txtOLvl, txtOExp, txtCMoney);

        Tool.ActComp(false, guiHeadBK, guiOHead, guiOBK, guiMoney, oFamilySignGUI, m_oLvlGUI, txtOName, txtOFamilyName, txtOLvl, txtOExp, txtCMoney, guiPowerTip, guiTxtPowerTip);

        // Forces the oExpPer setter to draw on its first assignment in UpdateData.
        _oExpPer = -1;
        m_fOBarLength = oExpBarGUI.pixelInset.width;
    }

    /// <param name="userData"></param>
    public void UpdateExpBar(UserData userData)
    {
        // Ignores data for anyone but the local player, so visited-user updates never touch the
        // own bar.
        if (userData.ID != DataFactory.MyUserId) return;
        // Float division. For example, exp 40 with levelExp 160 gives 0.25 of barLen. A levelExp
        // of zero does not throw; a positive exp then gives infinity, which the setter clamps to
        // 1.
        expPer = (float)userData.exp / (float)userData.levelExp;
        UpdateTxtLvl(userData);
    }

    /// <summary>
    /// Like the other own-profile updaters, it returns unless the data's ID is the local user's.
    /// </summary>
    void UpdateTxtLvl(UserData userData)
    {
        if (userData.ID != DataFactory.MyUserId) return;
        txtLvl.text = string.Empty + userData.level;
    }

    /// <summary>
    /// The own head is changed only while in the player's own room. Otherwise the picture goes to
    /// the visited-user head when the id matches the visited user.
    /// </summary>
    public void FreshHead(string userId, Texture2D head)
    {
        if (Global.i.IsMyRoom && userId == DataFactory.MyUserId)
            userHead.texture = head;
        else if (DataFactory.VisitUserId == userId)
            guiOHead.texture = head;
    }

    /// <summary>
    /// Once more than ADD_POWER_TIME minutes have passed since prePowerTime, it resets the timer
    /// and sends the "up" message. It runs every frame from Update, whatever the location.
    /// </summary>
    void FreshPower()
    {
        if ((DateTime.Now.Subtract(prePowerTime)).TotalSeconds <= (Constants.ADD_POWER_TIME * 60))
        {
            return;
        }
        prePowerTime = DateTime.Now;
        GameUtils.SendMsg("up", "1");
    }

    /// <summary>
    /// Draws the power line as a share of its full width and writes "power/max". It needs a
    /// bgPowerLine and a non-empty own user id.
    /// </summary>
    public void FreshPowerLine()
    {
        if (bgPowerLine != null && !CommonUtils.IsEmpty(DataFactory.MyUserId))
        {
            UserData userData = DataFactory.MyUserData;

            float per = 0;
            // A zero or negative power or max leaves per at 0, which avoids dividing by zero.
            // There is no upper clamp, so power 150 with max 100 draws 1.5 times powerLineWidth.
            if (userData.power > 0 && userData.maxPower > 0)
            {
                per = (float)userData.power / (float)userData.maxPower;
            }
            Tool.GuiTtPxH(bgPowerLine, powerLineWidth * per);
            txtPower.text = userData.power + "/" + userData.maxPower;
        }
    }

    /// <summary>
    /// Only the feeds blink depends on isShow. The power timer, power popups and robot animation
    /// run every frame.
    /// </summary>
    public void Update()
    {
        if (isShow)
        {
            FreshFeedsPic();
        }
        FreshPower();
        FreshGuiPowerList();
        FreshRobot();
    }

    /// <summary>
    /// Once the friend card has expired, it hides the robot once and then does nothing more.
    /// Otherwise, in the player's own room at the Room location, it swaps the robot texture every
    /// half second.
    /// </summary>
    void FreshRobot()
    {
        if (DataFactory.MyUserData == null) return;
        if (DataFactory.MyUserData.isCardFrdExpire)
        {
            if (!isExp)
            {
                isExp = true;
                Tool.ActComp(false, guiRobot);
            }
            return;
        }
        // preRobot is updated only after the location check passes, so the half-second gap
        // restarts only on an actual swap.
        if (Time.time - preRobot < 0.5f) return;
        if (!Global.i.IsMyRoom || Global.i.loc != Locale.Room) return;
        preRobot = Time.time;
        // Toggles between 0 and 1: 0 becomes 1 and 1 becomes 0.
        picRobotIdx = 1 - picRobotIdx;
        guiRobot.texture = picRobot[picRobotIdx];
    }

    /// <summary>
    /// Resets the isExp latch from the current card state and applies the same visibility rule as
    /// OnRoom. After a renewal, FreshRobot can then animate again.
    /// </summary>
    public void FreshRobotVisible()
    {
        isExp = DataFactory.MyUserData.isCardFrdExpire;
        Debug.Log("FreshRobotVisible1 " + (Global.i.loc == Locale.Room));
        Debug.Log("FreshRobotVisible2 " + isExp);
        Tool.ActComp(Global.i.IsMyRoom && Global.i.loc == Locale.Room && !isExp, guiRobot);
    }

    /// <summary>
    /// Setting this to true starts the btnFeeds2 blink in FreshFeedsPic. Releasing the messages or
    /// feeds button sets it back to false.
    /// </summary>
    public bool HasNewFeeds
    {
        get
        {
            return hasNewFeeds;
        }
        set
        {
            hasNewFeeds = value;
        }
    }

    bool feedFlag;
    float preFreshTime;
    /// <summary>
    /// Blinks btnFeeds2 at half-second steps while there are new feeds in the own room. In PvP or
    /// review mode the button is forced hidden.
    /// </summary>
    void FreshFeedsPic()
    {
        if (ClientBattleManager.i.IsInPvpMode || ClientBattleManager.i.IsInReviewMode)
        {
            Tool.ActComp(false, btnFeeds2);
            return;
        }
        if (hasNewFeeds == false || Global.i.IsMyRoom == false) return;

        // preFreshTime moves only when a toggle happens, so the steps stay 0.5 seconds apart.
        if (Time.time - preFreshTime < 0.5f) return;

        preFreshTime = Time.time;

        // At Sport or Buty the flag is always false, so the button stays hidden. Elsewhere it
        // flips each step: hidden, shown, hidden.
        feedFlag = !feedFlag && Global.i.loc != Locale.Sport && Global.i.loc != Locale.Buty;
        Tool.ActComp(feedFlag, btnFeeds2);
    }

    /// <summary>
    /// Only shows pressed textures, and does nothing while CatShopUI is open. guiRobot has no
    /// branch here, and guiExpRate has an empty one, so neither changes on press.
    /// </summary>
    public override void MouseDown(GUIElement guiE, Vector3 posi)
    {
        if (CatShopUI.IsOpen) return;


        if (guiE == guiCamera)
        {
            guiCamera.texture = picCameraDown;
        }
        else if (guiE == guiMsgs || guiE == btnFeeds2)
        {
            // Pressing either the messages or the feeds button hides the blinking copy right away.
            // FreshFeedsPic can show it again if hasNewFeeds is still true.
            Tool.ActComp(false, btnFeeds2);
            guiMsgs.texture = picMsgsDown;
        }
        else if (guiE == guiBtyVote)
        {
            guiBtyVote.texture = picMsgsDown;
        }
        else if (guiE == btnGift)
        {
            btnGift.texture = picGiftSendDown;
        }
        else if (guiE == btnPk)
        {
            btnPk.texture = picPkDown;
        }
        else if (guiE == btnConq)
        {
            btnConq.texture = picConqDown;
        }
        else if (guiE == m_btnCareMach)
        {
            m_btnCareMach.texture = picCareMachDown;
        }
        else if (guiE == guiBtnInter)
        {
            guiBtnInter.texture = picInterDown;
        }
        else if (guiE == guiGetBaby)
        {
            guiGetBaby.texture = picGetBabyDown;
        }
        else if (guiE == guiBeautyAdd)
        {
            guiBeautyAdd.texture = picBeautyAddDown;
        }
        else if (guiE == guiBeautyDetail)
        {
            guiBeautyDetail.texture = picBeautyDetailDown;
        }
        else if (guiE == guiExpRate)
        {
        }
        else if (guiE == m_btnActivity)
        {
            m_btnActivity.texture = picActivityDown;
        }
        else if (guiE == guiMarket)
        {
            guiMarket.texture = picMarketDown;
        }
    }

    /// <summary>
    /// Restores each button's normal texture and runs its action. Like MouseDown it ignores input
    /// while CatShopUI is open, so a press started before the shop opened keeps its pressed
    /// texture.
    /// </summary>
    public override void MouseUp(GUIElement guiE, Vector3 posi)
    {
        if (CatShopUI.IsOpen) return;


        // The own header, head or money text opens SelfInfo for the local player. The visited-user
        // parts below open it for the visited user's data.
        if (guiE == user || guiE == userHead || guiE == txtMoney)
        {
            SelfInfo.OpenUI(DataFactory.MyUserData);
        }
        else if (guiE == guiOBK || guiE == guiOHead || guiE == txtOName || guiE == txtOLvl || guiE == txtOExp)
        {
            UserData otherUser = DataFactory.OUserData;
            SelfInfo.OpenUI(otherUser);
        }
        else if (guiE == guiBtyVote)
        {
            guiBtyVote.texture = picMsgs;
            NewsUI.OpenUI(new object[] { 10 });
        }
        else if (guiE == guiMsgs || guiE == btnFeeds2)
        {
            guiMsgs.texture = picMsgs;
            NewsUI.OpenUI(new object[] { });
            // Clearing this stops further blinking. btnFeeds2 stays in whatever state it was left,
            // which the press above set to hidden.
            hasNewFeeds = false;
        }
        else if (guiE == guiCamera)
        {
            guiCamera.texture = picCamera;
            ScreenShot.OpenUi(ScreenShot.Type.ON_BTN);
        }
        else if (guiE == btnGift)
        {
            btnGift.texture = picGiftSend;
            // Looks up the visited user's data again to pass the nickname with the visit id to
            // GiftUI.
            GiftUI.OpenUI(new object[] { 1, DataFactory.VisitUserId, DataFactory.GetData<UserData>(DataFactory.VisitUserId).NickName });
        }
        else if (guiE == btnPk)
        {
            btnPk.texture = picPk;
            // PK and conquer send the same request apart from the battle type: own id and dog,
            // then visited id and the other game data's dog.
            ClientBattleManager.i.RequestBattle(DataFactory.MyUserId, DataFactory.MyGameData.dogId, DataFactory.VisitUserId, DataFactory.OGameData.dogId, BattleType.BT_FIGHT);
        }
        else if (guiE == btnConq)
        {
            btnConq.texture = picConq;
            ClientBattleManager.i.RequestBattle(DataFactory.MyUserId, DataFactory.MyGameData.dogId, DataFactory.VisitUserId, DataFactory.OGameData.dogId, BattleType.BT_CONQUER);
        }
        else if (guiE == m_btnCareMach)
        {
            m_btnCareMach.texture = picCareMach;
            // Loads the RobotUI scene additively the first time, when no CareRobotMgr exists.
            // Later clicks refresh and reactivate the one that already exists.
            if (CareRobotMgr.i == null)
            {
                Application.LoadLevelAdditive("RobotUI");
            }
            else
            {
                CareRobotMgr.i.Refresh();
                CareRobotMgr.i.SetAct(true);
            }
        }
        else if (guiE == m_btnActivity)
        {
            m_btnActivity.texture = picActivity;
            Debug.Log("click activity");
            TimelimitActivityUI.OpenUI();
        }
        else if (guiE == guiBtnInter)
        {
            guiBtnInter.texture = picInter;
            NewsUI.OpenUI(new object[] { 5 });
        }
        else if (guiE == guiGetBaby)
        {
            guiGetBaby.texture = picGetBaby;

            StorageMgr.i.CilckStorage();
        }
        else if (guiE == guiBeautyAdd)
        {
            guiBeautyAdd.texture = picBeautyAdd;

            // With IsByVote, BabyUI opens with argument 13. Otherwise an alert is shown instead.
            if (GameUtils.IsByVote)
            {
                BabyUI.OpenUI(new object[] { 13 });
            }
            else
            {
                MsgConfirmUI.i.Alert("10229", new string[] { });
            }
        }
        else if (guiE == guiBeautyDetail)
        {
            guiBeautyDetail.texture = picBeautyDetail;
            MsgConfirmUI.i.Alert("10224", new string[] { });
        }
        else if (guiE == guiRobot)
        {
            MsgConfirmUI.i.Alert("10252", new string[] { DataFactory.MyUserData.cardFrdExpire });
        }
        else if (guiE == guiExpRate)
        {
            MsgConfirmUI.i.Alert("10257", new string[] { DataFactory.MyUserData.cardExpRate.ToString(), DataFactory.MyUserData.cardExpExpire });
        }
        else if (guiE == guiMarket)
        {
            guiMarket.texture = picMarket;
            Debug.Log("Click market");
            MarketUI.OpenUI();
        }
    }

    /// <summary>
    /// Does nothing outside the player's own room. Inside it, it applies the nickname and the head
    /// picture, falling back to the gender icon.
    /// </summary>
    public void UpdateNameAndHead(UserData userData)
    {
        if (Global.i.IsMyRoom)
        {
            userName.text = userData.NickName;
            ImgData img = HeadImgManager.MyImgData;
            if (img.HeadTt == null)
            {
                if (userData.IsBoy)
                {
                    userHead.texture = ResRef.i.boyIcon;
                }
                else
                {
                    userHead.texture = ResRef.i.girlIcon;
                }
            }
            else
            {
                userHead.texture = img.HeadTt;
            }
        }
    }

    /// <summary>
    /// Fills the visible panel with data. In the own room it sets money, name, head and level. For
    /// a visit it loads the visited user's data and head, and sets name, level, experience text and
    /// bar, and family fields.
    /// </summary>
    void UpdateData()
    {
        UserData userData = null;
        if (Global.i.IsMyRoom)
        {
            userData = DataFactory.MyUserData;
            UpdateGameMoney(userData);
            UpdateNameAndHead(userData);

            UpdateTxtLvl(userData);
            ShowVisible(true);
        }
        else
        {
            // Assumes data for the visited user is already present. Its fields are read below with
            // no null check.
            userData = DataFactory.GetData<UserData>(DataFactory.VisitUserId);
            ImgData img = HeadImgManager.GetImgData(DataFactory.VisitUserId);
            if (img.HeadTt == null)
            {
                if (DataFactory.VisitNId == Constants.NPC_NID)
                {
                    guiOHead.texture = ResRef.i.npcIcon;
                }
                else if (userData.IsBoy)
                {
                    guiOHead.texture = ResRef.i.boyIcon;
                }
                else
                {
                    guiOHead.texture = ResRef.i.girlIcon;
                }
            }
            else
            {
                guiOHead.texture = img.HeadTt;
            }

            ShowVisible(false);

            txtOName.text = userData.NickName;
            txtOLvl.text = userData.level.ToString();
            txtOExp.text = userData.exp + "/" + userData.levelExp;
            // The shown collected-money text resets to 0 on each refresh. allMoney in
            // FreshTxtCMoney does not reset here, only when the visited id changes.
            txtCMoney.text = "0";

            txtOFamilyName.text = userData.familyName;
            // The same ratio as the own bar. For example, exp 30 with levelExp 120 draws
            // oExpBarGUI at 0.25 of barLen.
            oExpPer = (float)userData.exp / (float)userData.levelExp;

            // The family sign and name are shown only while visiting and only when familyName is
            // not the empty string.
            Tool.ActComp(!Global.i.IsMyRoom && userData.familyName != string.Empty, oFamilySignGUI, txtOFamilyName);
        }
    }

    /// <summary>
    /// Adds up money collected during one visit. An empty or different remembered visit id restarts
    /// the sum. For example, in room A, +5 then +3 shows 8; then in room B, +2 shows 2.
    /// </summary>
    public void FreshTxtCMoney(int addMoney)
    {
        if (CommonUtils.IsEmpty(nowUserId) || nowUserId != DataFactory.VisitUserId)
        {
            allMoney = 0;
        }
        allMoney += addMoney;
        nowUserId = DataFactory.VisitUserId;

        txtCMoney.text = allMoney.ToString();
    }

    /// <summary>
    /// Writes all three currency texts, but only for the local user's data.
    /// </summary>
    public void UpdateGameMoney(UserData userData)
    {
        if (userData.ID != DataFactory.MyUserId) return;
        txtMoney.text = userData.sGameMoney;
        txtBoneNum.text = userData.sRMBMoney;
        m_txtBindBone.text = userData.bindRMB.ToString();
    }

    /// <summary>
    /// Visit id and running total kept by FreshTxtCMoney between calls.
    /// </summary>
    string nowUserId;
    int allMoney = 0;

    /// <summary>
    /// Floating power popups still moving. Entries are removed when ChgPos returns false.
    /// </summary>
    List<PowerGUI> guiPowerList;

    /// <param name="power"></param>
    public void AddPowerSub(int power)
    {
        // A popup is added only while the power line is active, so hidden layouts get none.
        if (!bgPowerLine.gameObject.active) return;
        PowerGUI powerGUI = new PowerGUI();
        powerGUI.guiPowerBg = Tool.BldGuiTt(picPowerSub, 405, Cons.gameHeight - powerInfo.v - 8, this, "Scene/UiRes/User/sub_power");
        // The number texture is loaded by the value itself. For example, power 5 loads
        // "other/fbx/Textures/5", so only values with a matching texture show a number.
        powerGUI.guiPowerNum = Tool.BldGuiTt(Store.i.GetRes<Texture>("other/fbx/Textures/" + power), 460, Cons.gameHeight - powerInfo.v + 10, this, "Resources/other/fbx/Textures/0");
        powerGUI.Visible = true;
        guiPowerList.Add(powerGUI);
    }

    void FreshGuiPowerList()
    {
        if (guiPowerList == null) return;
        int num = guiPowerList.Count;
        if (num <= 0) return;
        // Walks backward so RemoveAt does not shift entries that have not been visited yet.
        for (int i = num - 1; i >= 0; i--)
        {
            PowerGUI powerGUI = guiPowerList[i];
            if (!powerGUI.ChgPos())
            {
                guiPowerList.RemoveAt(i);
            }
        }
    }

    Vector3 initGuiPowerSubPos;

    /// <summary>
    /// Decides once whether the timed activity is in its window. The window opens three days before
    /// the start time and runs to the end time inclusive. With no start time set, it is never
    /// active.
    /// </summary>
    void CheckActivity()
    {
        if (CommonUtils.IsEmpty(BaseData.actLimitStartTime))
        {
            isInActivity = false;
            return;
        }
        
        DateTime start = CommonUtils.DateParse(BaseData.actLimitStartTime);
        // For example, a start at noon on the 10th opens the window at noon on the 7th.
        DateTime tmpTime = start.AddDays(-3);
        if (BaseData.nowServerDateTime >= tmpTime && BaseData.nowServerDateTime <= CommonUtils.DateParse(BaseData.actLimitEndTime))
        {
            isInActivity = true;
        }
        else
        {
            isInActivity = false;
        }
    }
}

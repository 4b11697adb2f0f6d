/*
 * Runs a login flow built from GUITexture and GUIText elements. The `step` value decides which
 * elements are active, OnGUI draws text fields for the Login, Reg and Nick steps, and
 * MouseDown/MouseUp swap button textures and move between steps. Outside callers use iActStep and
 * iLoginErr. These either forward to the live instance or store the request in static fields and
 * load the "LoginUi" level, so that Start can replay it through PostStart once every element
 * exists. Login and Reg set busy flags and pass the request to LoginAction. LoginOk, LoginErr,
 * RegOk, RegErr and BindSucc then clear those flags, release the DarkUi wait overlay and change
 * step, and LoginOk finally destroys the component through Gc.
 */
using UnityEngine;
using static LocalLang;

public class LoginUi : MouseUi
{
    /// <summary>
    /// The live instance, published in Awake. iActStep and iLoginErr test it for null to choose
    /// between forwarding the call and deferring it until the level loads.
    /// </summary>
    public static LoginUi i;
    /// <summary>
    /// Button textures come in normal/pressed pairs (xxTt and xxOnTt). MouseDown sets the pressed
    /// one and MouseUp restores the normal one before acting.
    /// </summary>
    public Texture2D lBgTt, entryTt, entryOnTt, chooseTt, chooseOnTt, idBgTt, pwBgTt, regTt, regOnTt, okTt, okOnTt, lTipBgTt;
    public Texture2D rBgTt, emailIptTt, pwdIptTt, pwd2IptTt, userIDBgTt, userIDIconTt, regSucessBlendTt;
    public Texture2D goOnTt, goOnOnTt, rtnTt, rtnOnTt, nickBgTt, boyTt, boyOnTt, girlTt, girlOnTt, endTt, endOnTt, gBgTt, gainTt, gainOnTt,xRtnTt,xRtnOnTt;
    /// <summary>
    /// Current step. ActStep returns early when asked for the step already set, so starting at None
    /// makes the first real step always rebuild the visible elements.
    /// </summary>
    public LoginStep step = LoginStep.None;
    /// <summary>
    /// Busy flags set by Login and Reg when a request is sent. While set, the OK, gain and Finish
    /// releases return without sending again; LoginErr clears isLogin and RegErr clears isReg.
    /// </summary>
    public bool isLogin, isReg;

    /// <summary>
    /// When true, the Reg step's continue button sends a bind request instead of moving to Nick,
    /// and the Reg return button is hidden. BindSucc clears it.
    /// </summary>
    public static bool isBind;
    /// <summary>
    /// Screen rectangles for the Login step's text fields drawn by LoginGui. idStr and pwStr hold
    /// the typed values between OnGUI calls.
    /// </summary>
    public Rect idRect, pwRect;
    public string idStr, pwStr;
    /// <summary>
    /// Rectangles and values for the Reg step's email and two password fields, drawn by RegGui and
    /// checked when the continue button is released.
    /// </summary>
    public Rect emailRect, pw1Rect, pw2Rect;
    public string emailStr, pw1Str, pw2Str;
    /// <summary>
    /// Icons and labels built by RegOk, one per gained item id. Each RegOk call replaces both
    /// arrays.
    /// </summary>
    public GUITexture[] items;
    public GUIText[] itemTxs;

    private GUITexture emailIpt;
    private GUITexture pwdIpt;
    private GUITexture pwd2Ipt;
    private GUITexture userIDBg;
    private GUITexture userIDIcon;

    private GUITexture regSucessBlend;

    /// <summary>
    /// isLoadLv stops a second level load while no instance exists. startFlag records the deferred
    /// request (1 = go to flag1Step, 2 = show flag2Tip as a login error). Each deferred call
    /// overwrites startFlag, so only the latest request is replayed.
    /// </summary>
    private static bool isLoadLv;
    private static int startFlag;
    private static LoginStep flag1Step;
    private static string flag2Tip;
    private GUITexture entry, choose, idBg, pwBg, reg, ok;
    /// <summary>
    /// Platform login button textures. Start builds at most one of the matching GUITextures.
    /// </summary>
    public Texture2D rrTt, rrOnTt, oppoBtnLoginNomal, oppoBtnLoginPressed, jyTt, jyOnTt, qihooTt, qihooOnTt, minuTt, minuOnTt, huaweiTt, huaweiOnTt;
    /// <summary>
    /// At most one of these six buttons is built, picked by the first matching SwithPlat test in
    /// Start; the others stay null.
    /// </summary>
    private GUITexture rr, oppo, jy;
    public GUITexture qihoo, minu, huawei;
    private GUITexture lTipBg;
    private GUIText lTip;
    private GUITexture lBg, rBg;
    private GUITexture goOn, regRtn, rTipBg;
    private GUIText hint, rTip;

    private GUITexture nickBg, boy, girl, end, nickRtn;
    public Rect nickRect;
    public string nickStr;
    private GUITexture gBg, gain;

    private GUITexture xRtn;

    private GUIText num, reward;
    private GUIText id;

    private GUIText m_btnEntryText;
    private GUIText m_btnChooseText;
    private GUIText m_btnRegistText;
    private GUIText m_btnOKText;
    private GUIText m_btnGoonText;
    private GUIText m_btnRegRtnText;
    private GUIText m_btnEndText;
    private GUIText m_btnNickRtnText;
    private GUIText m_UserEmail;
    private GUIText m_pwdText;
    private GUIText m_pwd1Text;
    private GUIText m_rePwdText;
    private GUIText m_nickText;
    private GUIText m_RegSecText;
    private GUIText m_getBonusText;
    private GUIText m_doorIDText;
    private GUIText m_btnReturnText;
    private GUIText m_txt_boy;
    private GUIText m_txt_girl;
    
    
    /// <summary>
    /// Size info of the "Lang/sound1" picture. Its h and v are added to base coordinates to place
    /// labels in Start and in ActStep.
    /// </summary>
    private ResInfo btnEntryInfo;

    public static bool bindEnd;
    /// <summary>
    /// When true, entering the Entry step on the 360, Minu or HuaWei platforms calls
    /// MobileNative.i.PlatSwitchAccount instead of showing that platform's login button.
    /// </summary>
    public static bool isSwitch;

    /// <summary>
    /// If no instance exists, remembers the step and loads the level at most once. For example, two
    /// calls before Start with Login and then Reg record only Reg, and Native.i.LoadLv runs only
    /// for the first call.
    /// </summary>
    public static void iActStep(LoginStep _step)
    {
        if (i == null)
        {
            startFlag = 1;
            flag1Step = _step;
            // A load is already pending; the new step has been stored and will be picked up by
            // PostStart.
            if (isLoadLv) return;
            isLoadLv = true;
            Native.i.LoadLv("LoginUi");
        }
        else
        {
            i.ActStep(_step);
        }
    }

    /// <summary>
    /// Same deferral as iActStep, but stores an error tip (startFlag 2) that PostStart shows
    /// through LoginErr.
    /// </summary>
    public static void iLoginErr(string tip)
    {
        if (i == null)
        {
            startFlag = 2;
            flag2Tip = tip;
            if (isLoadLv) return;
            isLoadLv = true;
            Native.i.LoadLv("LoginUi");
        }
        else
        {
            i.LoginErr(tip);
        }
    }

    /// <summary>
    /// Clears only the load guard, so the next iActStep or iLoginErr can load the level again. Any
    /// pending startFlag is left as it is.
    /// </summary>
    public static void LogoutGC()
    {
        isLoadLv = false;
    }

    /// <summary>
    /// Reparents the component under Global's transform and publishes it as the instance before
    /// Start builds the elements.
    /// </summary>
    public void Awake()
    {
        transform.parent = Global.i.transform;
        i = this;
    }

    /// <summary>
    /// Builds every element at fixed pixel coordinates, gives them depths, hides them all, then
    /// replays any deferred request. Labels are centred on their buttons by adding half the picture
    /// size; for example, if info2.h were 100, m_btnRegistText would be centred at x 284 + 50 =
    /// 334.
    /// </summary>
    public void Start()
    {
        lBg = Tool.BldGuiTt(lBgTt, 249.5f, 174.5f, this, "Scene/LoadRes/Login/login_01");
        entry = Tool.BldGuiTt(entryTt, 372.5f, 343.5f, this, "Lang/sound1");
        choose = Tool.BldGuiTt(chooseTt, 372.5f, 246.5f, this, "Lang/sound1");
        btnEntryInfo = ResInfoMgr.i.GetPic("Lang/sound1");
        ResInfo info2 = ResInfoMgr.i.GetPic("Lang/Close");
        m_btnEntryText	=	GameUtils.GetGUITextBtnMat(this.transform, "m_btnEntryText",	TextAnchor.MiddleCenter,398.5f + btnEntryInfo.h / 2, 343.5f + btnEntryInfo.v / 2, UITxtConst.BTNNEWUSER	);
        m_btnChooseText =	GameUtils.GetGUITextBtnMat(this.transform, "m_btnChooseText",	TextAnchor.MiddleCenter,398.5f + btnEntryInfo.h / 2, 246.5f + btnEntryInfo.v / 2, UITxtConst.BTNLOGINUSER	);
        m_btnRegistText	=	GameUtils.GetGUITextBtnMat(this.transform, "m_btnRegistText",	TextAnchor.MiddleCenter,284 + info2.h / 2, 201 + info2.v / 2, UITxtConst.BTNREGIST		);
        m_btnOKText 	= 	GameUtils.GetGUITextBtnMat(this.transform, "m_btnOKText",		TextAnchor.MiddleCenter,488 + info2.h / 2, 201 + info2.v / 2, UITxtConst.BTNOK			);
        m_btnGoonText=		GameUtils.GetGUITextBtnMat(this.transform, "m_btnGoonText",		TextAnchor.MiddleCenter,455 + info2.h / 2, 100 + info2.v / 2, UITxtConst.BTNCONTINUE	);
        m_btnRegRtnText=		GameUtils.GetGUITextBtnMat(this.transform, "m_btnRegRtnText",		TextAnchor.MiddleCenter,282 + info2.h / 2, 100 + info2.v / 2, UITxtConst.BTNBACK		);
        m_btnEndText	=	GameUtils.GetGUITextBtnMat(this.transform, "m_btnEndText",		TextAnchor.MiddleCenter,400.5f + info2.h / 2, 210 + info2.v / 2, UITxtConst.BTNFINISH		);
        m_btnNickRtnText=	GameUtils.GetGUITextBtnMat(this.transform, "m_btnNickRtnText",	TextAnchor.MiddleCenter,320 + info2.h / 2, 210 + info2.v / 2, UITxtConst.BTNBACK		);
        goOn = Tool.BldGuiTt(goOnTt, 510, 120, this, "Lang/b_finish");
        emailIpt = Tool.BldGuiTt(emailIptTt, 400, 390, this, "Lang/inputDlg");
        pwdIpt = Tool.BldGuiTt(pwdIptTt, 400, 330, this, "Lang/inputDlg");
        pwd2Ipt = Tool.BldGuiTt(pwd2IptTt, 400, 270, this, "Lang/inputDlg");

        userIDBg = Tool.BldGuiTt(userIDBgTt, 435, 445, this, "Lang/userIDBg");
        userIDIcon = Tool.BldGuiTt(userIDIconTt, 270, 445, this, "Lang/userIDIcon");

        emailRect = Tool.PxRect(400, 220, 256, 32);
        pw1Rect = Tool.PxRect(400, 280, 256, 32);
        pw2Rect = Tool.PxRect(400, 340, 256, 32);

        id =
            GameUtils.GetGUITextBtnMat(this.transform, "id", TextAnchor.MiddleCenter, 280 + info2.h / 4,
                                       360 + info2.v / 2, LocalLang.LoginUi.idBg);
        m_UserEmail = GameUtils.GetGUITextBtnMat(this.transform, "m_UserEmail", TextAnchor.MiddleCenter, 270 + info2.h / 4, 370 + info2.v / 2,LocalLang.LoginUi.idBg);
        m_pwdText = GameUtils.GetGUITextBtnMat(this.transform, "m_pwdText", TextAnchor.MiddleCenter, 280 + info2.h / 4, 280 + info2.v / 2, UITxtConst.BTNPWD);
        m_pwd1Text = GameUtils.GetGUITextBtnMat(this.transform, "m_pwd1Text", TextAnchor.MiddleCenter, 270 + info2.h / 4, 310 + info2.v / 2, UITxtConst.BTNPWD);
        m_rePwdText = GameUtils.GetGUITextBtnMat(this.transform, "m_rePwdText", TextAnchor.MiddleCenter, 270 + info2.h / 4, 250 + btnEntryInfo.v / 2, UITxtConst.BTNREPWD);
        m_nickText = GameUtils.GetGUITextBtnMat(this.transform, "m_nickText", TextAnchor.MiddleCenter, 262 + info2.h / 3, 380 + btnEntryInfo.v / 2, UITxtConst.BTNNICK);
        m_RegSecText = GameUtils.GetGUITextBtnMat(this.transform, "m_RegSecText", TextAnchor.MiddleCenter, 400 + info2.h / 2, 500 + btnEntryInfo.v / 2, UITxtConst.BTNREGISTSUC);
        m_getBonusText = GameUtils.GetGUITextBtnMat(this.transform, "m_getBonusText", TextAnchor.MiddleCenter, 390 + info2.h / 2, 370 + btnEntryInfo.v / 2, UITxtConst.BTNGETBONUS);
        m_doorIDText = GameUtils.GetGUITextBtnMat(this.transform, "m_doorIDText", TextAnchor.MiddleCenter, 270 + info2.h / 2, 434 + btnEntryInfo.v / 2, UITxtConst.BTNDOORID);
        idBg = Tool.BldGuiTt(idBgTt, 388, 380, this, "Scene/LoadRes/Login/IptBg");
        idRect = Tool.PxRect(389, 195, 292, 86);
        pwBg = Tool.BldGuiTt(pwBgTt, 388, 300, this, "Scene/LoadRes/Login/IptBg");
        pwRect = Tool.PxRect(389, 280, 292, 86);
        reg = Tool.BldGuiTt(regTt, 333, 220, this, "Lang/b_finish");
        ok = Tool.BldGuiTt(okTt, 532, 220, this, "Lang/b_finish");

        lTipBg = Tool.BldGuiTt(lTipBgTt, 265, 180, this, "Scene/LoadRes/Login/login_tips_p01");
        lTip = FontTool.GetGUITextCC(this, Cons.hGameH, 245);

        // Only the first matching platform gets a login button. On 91 it sits at x 350, on the
        // others at x 20.
        if (SwithPlat.IsRenrenPlat())
        {
            rr = Tool.BldGuiTt(rrTt, 20, 100, this, "Lang/Login_RR");
        }
        else if (SwithPlat.Is91Plat())
        {
            jy = Tool.BldGuiTt(jyTt, 350, 100, this, "Lang/Login_RR");
        }
        else if (SwithPlat.IsOPPO())
        {
            oppo = Tool.BldGuiTt(oppoBtnLoginNomal, 20, 100, this, "Lang/Login_RR");
        }
        else if (SwithPlat.Is360())
        {
            qihoo = Tool.BldGuiTt(qihooTt, 20, 100, this, "Lang/Login_RR");
        }
        else if (SwithPlat.IsMinu())
        {
            minu = Tool.BldGuiTt(minuTt, 20, 100, this, "Lang/Login_RR");
        }
        else if (SwithPlat.IsHuaWei())
        {
            huawei = Tool.BldGuiTt(huaweiTt, 20, 100, this, "Lang/Login_RR");
        }


        rBg = Tool.BldGuiTt(rBgTt, 230, 80, this, "Scene/LoadRes/Login/login_02");
        regRtn = Tool.BldGuiTt(rtnTt, 330, 120, this, "Lang/b_finish");
        rTipBg = Tool.BldGuiTt(lTipBgTt, 246, 90, this, "Scene/LoadRes/Login/login_tips_p01");
        hint = FontTool.GetGUITextCC(this, 450, 215, LocalLang.LoginUi.hint);
        // Rewraps the localized hint through Tool.BreakLine with 26 before it is shown in the Reg
        // step.
        hint.text = Tool.BreakLine(hint.text, 26);
        rTip = FontTool.GetGUITextCC(this, Cons.hGameH, 150);
        nickBg = Tool.BldGuiTt(nickBgTt, 380, 390, this, "Scene/LoadRes/Login/IptBg");
        nickRect = Tool.PxRect(324, 210, 382, 41);
        boy = Tool.BldGuiTt(boyTt, 375, 300, this, "Scene/LoadRes/Login/b_female_01");
        girl = Tool.BldGuiTt(girlTt, 509, 300, this, "Scene/LoadRes/Login/b_female_01");
        m_txt_boy = GameUtils.GetGUITextBtnMat(this.transform, "m_txt_boy", TextAnchor.MiddleCenter, 400, 324, UITxtConst.BOY);
        m_txt_girl = GameUtils.GetGUITextBtnMat(this.transform, "m_txt_girl", TextAnchor.MiddleCenter, 534, 324, UITxtConst.GIRL);
        nickRtn = Tool.BldGuiTt(rtnTt, 360, 230, this, "Lang/b_finish");
        end = Tool.BldGuiTt(endTt, 500.5f, 230, this, "Lang/b_finish");
        gBg = Tool.BldGuiTt(gBgTt, 249.5f, 40.5f, this, "Scene/LoadRes/Login/login_03");
        regSucessBlend = Tool.BldGuiTt(regSucessBlendTt, 290.5f, 80.5f, this, "Scene/LoadRes/Login/reg_sucess");
        gain = Tool.BldGuiTt(gainTt, 430, 90, this, "Lang/b_finish");

        m_btnReturnText = GameUtils.GetGUITextBtnMat(this.transform, "m_btnReturnText", TextAnchor.MiddleCenter, 385 + info2.h / 2, 72 + info2.v / 2, UITxtConst.BTNFINISH);

        xRtn = Tool.BldGuiTt(xRtnTt, 666, 440, this);

        num = FontTool.GetGUITextCC(this, 553, 462);
        reward = FontTool.GetGUITextCC(this, 390 + info2.h / 2, 320 + btnEntryInfo.v / 2);
        // Sets depths for all elements in one call starting at 26000f. RegOk reads gBg's depth
        // back later to place item icons relative to it.
        Tool.DepthComp(26000f, lBg, entry, m_btnEntryText, choose, m_btnChooseText, idBg, pwBg, m_pwdText, id, reg, m_btnRegistText, ok, m_btnOKText, rr, jy, oppo, qihoo, minu, huawei, end, m_btnEndText, nickBg, nickRtn, m_btnNickRtnText, lTipBg, lTip, rBg, m_rePwdText, hint, goOn, emailIpt, pwdIpt, pwd2Ipt, m_pwd1Text, m_UserEmail, m_btnGoonText, regRtn, m_btnRegRtnText, rTipBg, rTip, m_nickText,
                        boy, girl, m_txt_boy, m_txt_girl, gBg, regSucessBlend, m_RegSecText, m_getBonusText, userIDBg, userIDIcon, m_doorIDText, num, reward, gain, m_btnReturnText, xRtn);
        // Everything is hidden here, so with no deferred request (startFlag 0) nothing shows until
        // some caller sets a step.
        _Unact();
        PostStart();
    }

    /// <summary>
    /// Runs the request stored by iActStep or iLoginErr, then resets all three statics so it is not
    /// replayed by a later instance.
    /// </summary>
    private void PostStart()
    {
        switch (startFlag)
        {
            case 1: ActStep(flag1Step); break;
            case 2: LoginErr(flag2Tip); break;
        }
        startFlag = 0;
        flag1Step = LoginStep.None;
        flag2Tip = null;
    }

    /// <summary>
    /// Passes the component to Tool.ActComp(false, ...) and then sets its own game object active
    /// again. ActStep calls this first and then turns on only the new step's elements.
    /// </summary>
    private void _Unact()
    {
        Tool.ActComp(false, this);
        gameObject.active = true;
    }

    /// <summary>
    /// Returns at once on the 91 platform. Elsewhere it draws input fields only for the Login, Reg
    /// and Nick steps, writing the returned text back into the string fields on every GUI event.
    /// </summary>
    public void OnGUI()
    {
        if (SwithPlat.Is91Plat()) return;
        Native.i.GuiTxSetting();
        switch (step)
        {
            case LoginStep.Login: LoginGui(); break;
            case LoginStep.Reg: RegGui(); break;
            case LoginStep.Nick: NickGui(); break;
        }
    }

    /// <summary>
    /// Returns false and changes nothing when _step equals the current step. In that case the step
    /// is not rebuilt and pwStr, pw1Str and pw2Str are not cleared. Otherwise it hides everything,
    /// shows the new step's elements and returns true.
    /// </summary>
    private bool ActStep(LoginStep _step)
    {
        if (step == _step) return false;
        step = _step;
        _Unact();

        switch (step)
        {
            case LoginStep.Entry:
                if (SwithPlat.Is91Plat())
                {
                    Tool.ActComp(true, jy);
                }
                else if (SwithPlat.IsRenrenPlat())
                {
                    Tool.ActComp(true, lBg, entry, m_btnEntryText, choose, m_btnChooseText, rr);
                }
                else if (SwithPlat.IsOPPO())
                {
                    Tool.ActComp(true, oppo);
                    // On OPPO, entering Entry both shows the OPPO button and starts
                    // Native.i.LoginOppo right away.
                    Native.i.LoginOppo();
                }
                else if (SwithPlat.Is360())
                {
                    if (isSwitch)
                    {
                        MobileNative.i.PlatSwitchAccount();
                    }else
                    {
                        Tool.ActComp(true, qihoo);
                    }
                }
                else if (SwithPlat.IsMinu())
                {
                    if (isSwitch)
                    {
                        MobileNative.i.PlatSwitchAccount();
                    }
                    else
                    {
                        Tool.ActComp(true, minu);
                    }
                }
                else if (SwithPlat.IsHuaWei())
                {
                    if (isSwitch)
                    {
                        MobileNative.i.PlatSwitchAccount();
                    }
                    else
                    {
                        Tool.ActComp(true, huawei);
                    }
                }
                else
                {
                    Tool.ActComp(true, lBg, entry, m_btnEntryText, choose, m_btnChooseText, rr);
                }
                break;
            case LoginStep.Login:
                Tool.ActComp(true, lBg, idBg, pwBg, m_pwdText, reg, m_btnRegistText, ok, m_btnOKText, xRtn);
                // The id label is shown only if idStr equals string.Empty when the step is
                // entered. It is not re-checked while the user types.
                Tool.ActComp(idStr == string.Empty, id);
                pwStr = string.Empty;
                break;
            case LoginStep.Reg:
                Tool.ActComp(true, rBg, m_UserEmail, m_rePwdText, goOn, m_btnGoonText, regRtn, m_btnRegRtnText, hint, m_pwd1Text, emailIpt, pwdIpt, pwd2Ipt);
                pw1Str = string.Empty;
                pw2Str = string.Empty;
                // Bind mode moves the continue button and its label to x 415 and 388 + h/3 and
                // hides the return button. Otherwise they go to x 510 and 485 + h/3.
                if (isBind)
                {
                    Tool.GuiEH(goOn, 415);
                    Tool.GuiEH(m_btnGoonText, 388 + btnEntryInfo.h / 3);
                    Tool.ActComp(false, regRtn, m_btnRegRtnText);
                }
                else
                {
                    Tool.GuiEH(goOn, 510);
                    Tool.GuiEH(m_btnGoonText, 485 + btnEntryInfo.h / 3);
                }
                break;
            case LoginStep.Nick:
                // Sex buttons appear only when Global.i.ignoreOnline is false. The Finish release
                // asks for a sex only in that same case.
                Tool.ActComp(!Global.i.ignoreOnline, boy, girl, m_txt_boy, m_txt_girl);
                Tool.ActComp(true, lBg, nickBg, m_nickText, end, m_btnEndText, nickRtn, m_btnNickRtnText);
                // Resets the Finish button to x 500.5. The new-user path in MouseUp moves it to
                // 433.5 after calling ActStep.
                Tool.GuiEH(end, 500.5f);
                Tool.GuiEH(m_btnEndText, 480.5f + btnEntryInfo.h / 3);
                break;
            case LoginStep.Gain:
                Tool.ActComp(true, gBg, regSucessBlend, m_RegSecText, m_getBonusText, m_doorIDText, gain, m_btnReturnText, num, reward, userIDBg, userIDIcon);
                break;
        }
        return true;
    }

    /// <summary>
    /// Switches step, then shows text on the tip elements of the resulting step. Nick reuses the
    /// Login tip lTip. For Entry and Gain the text is not shown.
    /// </summary>
    private void ActStepTip(LoginStep _step, string text)
    {
        ActStep(_step);
        switch (step)
        {
            case LoginStep.Login:
                lTip.text = text;
                Tool.ActComp(true, lTipBg, lTip);
                break;
            case LoginStep.Reg:
                rTip.text = text;
                Tool.ActComp(true, rTipBg, rTip);
                break;
            case LoginStep.Nick:
                lTip.text = text;
                Tool.ActComp(true, lTipBg, lTip);
                break;
        }
    }

    /// <summary>
    /// Returns ActStep's result. When called with the current step (as MouseDown does), ActStep
    /// returns false, so this only hides the step's tip.
    /// </summary>
    private bool UnactStepTip(LoginStep _step)
    {
        bool ret = ActStep(_step);
        switch (step)
        {
            case LoginStep.Login:
                Tool.ActComp(false, lTipBg, lTip);
                break;
            case LoginStep.Reg:
                Tool.ActComp(false, rTipBg, rTip);
                break;
            case LoginStep.Nick:
                Tool.ActComp(false, lTipBg, lTip);
                break;
        }
        return ret;
    }

    public override void MouseDown(GUIElement guiE, Vector3 posi)
    {
        // UnactStepTip(step) hides any tip and yields false, so the check goes on. Presses on the
        // backgrounds, the input boxes or the id label return here before Native.i.UnactKb is
        // called.
        if (UnactStepTip(step) || guiE == lBg || guiE == idBg || guiE == pwBg
            || guiE == id || guiE == rBg || guiE == nickBg) return;
        Native.i.UnactKb();
        if (guiE == entry || guiE == m_btnEntryText)
        {
            entry.texture = entryOnTt;
            m_btnEntryText.text = UITxtConst.BTNNEWUSER;
            SoundManager.ClickBtn();
        }
        else if (guiE == choose || guiE == m_btnChooseText)
        {
            choose.texture = chooseOnTt;
            m_btnChooseText.text = UITxtConst.BTNLOGINUSER;
            SoundManager.ClickBtn();
        }
        else if (guiE == reg || guiE == m_btnRegistText)
        {
            reg.texture = regOnTt;
            SoundManager.ClickBtn();
        }
        else if (guiE == ok || guiE == m_btnOKText)
        {
            ok.texture = okOnTt;
            m_btnOKText.text = UITxtConst.BTNOK;
            SoundManager.ClickBtn();
        }
        else if (guiE == rr)
        {
            rr.texture = rrOnTt;
            SoundManager.ClickBtn();
        }
        else if (guiE == oppo)
        {
            oppo.texture = oppoBtnLoginPressed;
            SoundManager.ClickBtn();
        }
        else if (guiE == jy)
        {
            jy.texture = jyOnTt;
            SoundManager.ClickBtn();
        }
        else if (guiE == qihoo)
        {
            qihoo.texture = qihooOnTt;
            SoundManager.ClickBtn();
        }
        else if (guiE == minu)
        {
            minu.texture = minuOnTt;
            SoundManager.ClickBtn();
        }
        else if (guiE == huawei)
        {
            huawei.texture = huaweiOnTt;
            SoundManager.ClickBtn();
        }
        else if (guiE == goOn || guiE == m_btnGoonText)
        {
            goOn.texture = goOnOnTt;
            SoundManager.ClickBtn();
        }
        else if (guiE == boy || guiE == m_txt_boy)
        {
            girl.texture = girlTt;
            SoundManager.ClickBtn();
        }
        else if (guiE == girl || guiE == m_txt_girl)
        {
            boy.texture = boyTt;
            SoundManager.ClickBtn();
        }
        else if (guiE == regRtn || guiE == m_btnRegRtnText)
        {
            regRtn.texture = rtnOnTt;
            SoundManager.ClickBtn();
        }
        else if (guiE == end || guiE == m_btnEndText)
        {
            end.texture = endOnTt;
            SoundManager.ClickBtn();
        }
        else if (guiE == nickRtn || guiE == m_btnNickRtnText)
        {
            nickRtn.texture = rtnOnTt;
            SoundManager.ClickBtn();
        }
        else if (guiE == gain || guiE == m_btnReturnText)
        {
            gain.texture = gainOnTt;
            SoundManager.ClickBtn();
        }
        else if (guiE == xRtn)
        {
            xRtn.texture = xRtnOnTt;
            SoundManager.ClickBtn();
        }
        
    }

    /// <summary>
    /// Each branch first restores the element's normal texture, then performs the button's action.
    /// </summary>
    public override void MouseUp(GUIElement guiE, Vector3 posi)
    {
        if (guiE == entry || guiE == m_btnEntryText)
        {
            entry.texture = entryTt;
            // On the WebCN platform the new-user button does nothing beyond restoring its texture.
            if (SwithPlat.IsWebCN()) return;
            // The new-user path goes straight to Nick with the close button shown, the nick return
            // button hidden, and Finish moved left to x 433.5.
            ActStep(LoginStep.Nick);
            Tool.ActComp(true, xRtn);
            Tool.ActComp(false, nickRtn, m_btnNickRtnText);
            Tool.GuiEH(end, 433.5f);
            Tool.GuiEH(m_btnEndText, 410.5f + btnEntryInfo.h / 3);
        }
        else if (guiE == choose || guiE == m_btnChooseText)
        {
            choose.texture = chooseTt;
            ActStep(LoginStep.Login);
        }
        else if (guiE == reg || guiE == m_btnRegistText)
        {
            reg.texture = regTt;
            ActStep(LoginStep.Reg);
        }
        else if (guiE == ok || guiE == m_btnOKText)
        {
            ok.texture = okTt;
            // Checks in order: busy, empty id, empty password, Replace8198 cleanup, email format.
            // Each failure shows its tip in the Login step and returns. idStr keeps the cleaned
            // value.
            if (isLogin) return;
            if (idStr == string.Empty)
            {
                ActStepTip(LoginStep.Login, LocalLang.LoginUi.noId);
                return;
            }
            if (pwStr == string.Empty)
            {
                ActStepTip(LoginStep.Login, LocalLang.LoginUi.noPw);
                return;
            }
            idStr = CommonUtils.Replace8198(idStr);
            if (!(Tool.IsEmail(idStr)))
            {
                ActStepTip(LoginStep.Login, LocalLang.LoginUi.errId);
                return;
            }
            Login(idStr, pwStr);
        }
        else if (guiE == rr)
        {
            rr.texture = rrTt;
            MobileNative.i.LoginRenRen();
        }
        else if (guiE == oppo)
        {
            oppo.texture = oppoBtnLoginNomal;
            Native.i.LoginOppo();
        }
        else if (guiE == jy)
        {
            jy.texture = jyTt;
            MobileNative.i.Login91();
        }
        else if (guiE == qihoo)
        {
            qihoo.texture = qihooTt;
            MobileNative.i.PlatLogin();
        }
        else if (guiE == minu)
        {
            minu.texture = minuTt;
            MobileNative.i.PlatLogin();
        }
        else if (guiE == huawei)
        {
            huawei.texture = huaweiTt;
            MobileNative.i.PlatLogin();
        }
        else if (guiE == goOn || guiE == m_btnGoonText)
        {
            goOn.texture = goOnTt;
            // Checks in order: empty email, both password lengths against Constants.loginPwLen,
            // email format after Replace8198, Tool.IsZh on pw1Str, then equality. With a limit of
            // 6, pw1 "abcdef" and pw2 "abc" report shortPw, not cfmPw.
            if (emailStr == string.Empty)
            {
                ActStepTip(LoginStep.Reg, LocalLang.LoginUi.noId);
                return;
            }
            if (pw1Str.Length < Constants.loginPwLen || pw2Str.Length < Constants.loginPwLen)
            {
                ActStepTip(LoginStep.Reg, LocalLang.LoginUi.shortPw);
                return;
            }
            emailStr = CommonUtils.Replace8198(emailStr);
            if (!Tool.IsEmail(emailStr))
            {
                ActStepTip(LoginStep.Reg, LocalLang.LoginUi.errId);
                return;
            }

            if (Tool.IsZh(pw1Str))
            {
                ActStepTip(LoginStep.Reg, LocalLang.LoginUi.errPw);
                return;
            }
            if (pw1Str != pw2Str)
            {
                ActStepTip(LoginStep.Reg, LocalLang.LoginUi.cfmPw);
                return;
            }
            // In bind mode the request goes to LoginAction.i.ReqBindId and the step stays Reg.
            // Otherwise registration continues to the nickname step.
            if (isBind)
            {
                LoginAction.i.ReqBindId(emailStr, pw1Str);
            }
            else
            {
                ActStep(LoginStep.Nick);
            }
        }
        else if (guiE == boy || guiE == m_txt_boy)
        {
            boy.texture = boyOnTt;
        }
        else if (guiE == girl || guiE == m_txt_girl)
        {
            girl.texture = girlOnTt;
        }
        else if (guiE == regRtn || guiE == m_btnRegRtnText)
        {
            regRtn.texture = rtnTt;
            ActStep(LoginStep.Login);
        }
        else if (guiE == end || guiE == m_btnEndText)
        {
            end.texture = endTt;
            if (isReg) return;
            if (nickStr == string.Empty)
            {
                ActStepTip(LoginStep.Nick, LocalLang.LoginUi.noNick);
                return;
            }
            if (!Global.i.ignoreOnline)
            {
                // Both buttons still showing their normal textures means neither sex was picked.
                if (boy.texture == boyTt && girl.texture == girlTt)
                {
                    ActStepTip(LoginStep.Nick, LocalLang.LoginUi.noSex);
                    return;
                }
            }
            Reg();
        }
        else if (guiE == nickRtn || guiE == m_btnNickRtnText)
        {
            nickRtn.texture = rtnTt;
            ActStep(LoginStep.Reg);
        }
        else if (guiE == gain || guiE == m_btnReturnText)
        {
            // Logs in with the email and first password entered during registration, unless a
            // login is already pending.
            gain.texture = gainTt;
            if (isLogin) return;
            Login(emailStr, pw1Str);
        }
        else if (guiE == xRtn)
        {
            xRtn.texture = xRtnTt;
            ActStep(LoginStep.Entry);
        }
    }

    /// <summary>
    /// Marks a login as pending, shows the wait overlay through DarkUi.i.TopWait and sends the
    /// request. The first argument is true only when id is empty.
    /// </summary>
    private void Login(string id, string pw)
    {
        isLogin = true;
       DarkUi.i.TopWait();
        LoginAction.i.ReqLogin(id == string.Empty, id, pw);
    }

    /// <summary>
    /// Hides the 360, Minu or HuaWei login button, calls LoadUi.i.Go, destroys this component
    /// through Gc and turns the DarkUi overlay off. isLogin is not cleared here.
    /// </summary>
    public void LoginOk()
    {
        if (SwithPlat.Is360())
        {
            Tool.ActComp(false, qihoo);
        }
        else if (SwithPlat.IsMinu())
        {
            Tool.ActComp(false, minu);
        }
        else if (SwithPlat.IsHuaWei())
        {
            Tool.ActComp(false, huawei);
        }
        LoadUi.i.Go();
        Gc();
        DarkUi.i.isAct = false;
    }

    /// <summary>
    /// Returns to the Login step with the tip shown, turns the overlay off and clears isLogin so
    /// the OK button can send again.
    /// </summary>
    private void LoginErr(string tip)
    {
        ActStepTip(LoginStep.Login, tip);
        DarkUi.i.isAct = false;
        isLogin = false;
    }

    /// <summary>
    /// The sex flag is true only when boy shows boyOnTt. If the sex buttons are hidden and never
    /// pressed, false is sent.
    /// </summary>
    private void Reg()
    {
        isReg = true;
        DarkUi.i.TopWait();
        LoginAction.i.ReqReg(emailStr, pw1Str, nickStr, boy.texture == boyOnTt);
    }

    /// <summary>
    /// Switches to the Gain step and shows one icon and label per gained item id. Item i's icon
    /// sits at x 265 + 150·i and its label at x 325 + 150·i; for example, the third item (i = 2)
    /// has its icon at 565 and label at 625. isReg is not cleared here.
    /// </summary>
    public void RegOk(string uNum, string[] gains, string rwd)
    {
        // Item elements get a depth 0.1 beyond the gain background's depth.
        float depth = Tool.CompDepth(gBg) + 0.1f;
        items = new GUITexture[gains.Length];
        itemTxs = new GUIText[gains.Length];
        ActStep(LoginStep.Gain);
        num.text = uNum;
        reward.text = string.Format(LocalLang.LoginUi.rwd, rwd);
        for (int i = 0; i < gains.Length; i++)
        {
            string itemId = gains[i];
            StdItem item = ItemMgr.i[itemId];
            // The name is cut at the first '(' only when it is not the first character. For
            // example, "Sword (x)" becomes "Sword " and "(x)" stays whole.
            int tmpIndex = item.name.IndexOf('(');
            string name = tmpIndex > 0 ? item.name.Substring(0, tmpIndex) : item.name;
            GUITexture guiT = Store.i.GetIcon(item.iconId, 265 + 150 * i, 190, this);
            GUIText txt = FontTool.GetGUITextCC(this, 325 + 150 * i, 170, name);
            Global.i.ScaleIcon(guiT, item.iconScale);
            items[i] = guiT;
            itemTxs[i] = txt;
        }
        Tool.DepthComp(depth, items, itemTxs);
        DarkUi.i.isAct = false;
        SoundManager.Instance.PlaySound("task", false);
        ItemManager.PlayStarEffect(new Vector2(50.0f,50.0f));
    }

    /// <summary>
    /// Returns to the Reg step with the tip shown, turns the overlay off and clears isReg so Finish
    /// can send again.
    /// </summary>
    public void RegErr(string tip)
    {
        ActStepTip(LoginStep.Reg, tip);
        DarkUi.i.isAct = false;
        isReg = false;
    }

    /// <summary>
    /// Leaves bind mode, clears the email, returns to Entry, sets bindEnd and calls
    /// LoadMgr.i.StartLoad.
    /// </summary>
    public void BindSucc()
    {
        isBind = false;
        emailStr = string.Empty;
        ActStep(LoginStep.Entry);
        bindEnd = true;
        LoadMgr.i.StartLoad();
    }

    /// <summary>
    /// Both fields are limited to Constants.loginIdPwLen. RegGui reuses the control names
    /// "Login.id" and "Login.pw" for its email and first password.
    /// </summary>
    private void LoginGui()
    {
        idStr = Native.i.EmailField("Login.id", idRect, idStr, false, Constants.loginIdPwLen);
        pwStr = Native.i.PwField("Login.pw", pwRect, pwStr, false, Constants.loginIdPwLen);
    }

    private void RegGui()
    {
        emailStr = Native.i.EmailField("Login.id", emailRect, emailStr, false, Constants.loginIdPwLen);
        pw1Str = Native.i.PwField("Login.pw", pw1Rect, pw1Str, false, Constants.loginIdPwLen);
        pw2Str = Native.i.PwField("Login.pw2", pw2Rect, pw2Str, false, Constants.loginIdPwLen);
    }

    /// <summary>
    /// The nickname field is limited to Constants.loginNickLen characters.
    /// </summary>
    private void NickGui()
    {
        nickStr = Native.i.NameField("Login.nick", nickRect, nickStr, false, Constants.loginNickLen);
    }

    /// <summary>
    /// Passes this component to Tool.Destroy and clears the load guard, so a later iActStep or
    /// iLoginErr loads the level again.
    /// </summary>
    private void Gc()
    {
        Tool.Destroy(this);
        isLoadLv = false;
    }
}

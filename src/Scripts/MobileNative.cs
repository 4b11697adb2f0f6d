/*
 * Bridges the game to the Android native toolkit through one lazily created shared instance. It
 * handles Escape-key exits, checks the server version against the built-in one, routes shop
 * purchases and platform login, logout and social calls to NativeToolkitBinding, and exposes
 * device storage and PCM helpers. Version checks and update dialogs also set Native.i.netState,
 * and the dialog callbacks rely on that shared state, which VerCompare sets before opening its
 * alert.
 */
using System;
using UnityEngine;

public class MobileNative
{
    /// <summary>
    /// Backing field for the lazy singleton; it stays null until i is first read or after LogoutGC
    /// clears it.
    /// </summary>
    private static MobileNative _i;
    public string AssetPrefix = "res/android/";

    private MobileNative()
    {
    }

    /// <summary>
    /// Builds the instance on first access and hands back the same one after that, until LogoutGC
    /// resets it.
    /// </summary>
    public static MobileNative i
    {
        get
        {
            if (_i == null)
            {
                _i = new MobileNative();
            }
            return _i;
        }
    }

    /// <summary>
    /// Clearing the field makes the next access to i build a fresh instance, so AssetPrefix returns
    /// to its default.
    /// </summary>
    public static void LogoutGC()
    {
        _i = null;
    }

    /// <summary>
    /// Returns true only on the frame Escape goes down, so the caller can tell the key was handled.
    /// The 360 platform logs out of the platform, while every other platform asks for confirmation
    /// before Tool.Quit.
    /// </summary>
    public bool ClickExit()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (SwithPlat.Is360())
            {
                this.PlatLogout();
                return true;
            }
            MsgConfirmUI.i.Alert(true, new OkFunction(Tool.Quit), null, "10052");
            return true;
        }
        return false;
    }

    public void HideKbInput(bool isHide)
    {
    }

    /// <summary>
    /// Only the major version decides the path, taken as the text before the first dot. If the
    /// server sends "3.2" and innerVer is "3.1", both majors are 3, so the game pauses and offers
    /// an update that can be cancelled. If the server sends "4.0", the majors differ, so the update
    /// is required and cancelling quits. int.Parse throws if either major is not numeric.
    /// </summary>
    public void VerCompare(JSONObject json)
    {
        string str = json.GetRecd<string>("ver");
        int num = int.Parse(str.Split(new char[] { '.' })[0]);
        int num2 = int.Parse(Constants.innerVer.Split(new char[] { '.' })[0]);
        if (num == num2)
        {
            // Matching majors first mark the network usable, and an identical full version leaves
            // it that way.
            Native.i.netState = NetState.ABLE;
            if (str != Constants.innerVer)
            {
                Native.i.netState = NetState.NONE;
                Tool.Pause();

                // The optional "um" field is Base64-decoded for the dialog and stays empty when it
                // is missing.
                string upToLiteStr = string.Empty;
                if (json.RecdHasKey("um"))
                {
                    upToLiteStr = CommonUtils.Base64Decode(json.GetRecd<string>("um"));
                }
                MsgConfirmUI.i.Alert(true, new OkFunction(this.UpdateVer), CommonUtils.URLDecode(json.GetRecd<string>("da")), new CancelFunction(this.UpdateCancel), null, "11002", upToLiteStr);
            }
        }
        else
        {
            // A different major blocks network use, and the Cancel button becomes Tool.Quit, so
            // the player cannot continue.
            Native.i.netState = NetState.NONE;
            string upToLiteStr = string.Empty;
            if (json.RecdHasKey("um"))
            {
                upToLiteStr = CommonUtils.Base64Decode(json.GetRecd<string>("um"));
            }
            MsgConfirmUI.i.Alert(true, new OkFunction(this.UpdateVer), CommonUtils.URLDecode(json.GetRecd<string>("da")), new CancelFunction(Tool.Quit), null, "11001", upToLiteStr);
        }
    }
    /// <summary>
    /// Undoes the pause and the NONE state set by the optional-update path in VerCompare.
    /// </summary>
    private void UpdateCancel(object param)
    {
        Native.i.netState = NetState.ABLE;
        Tool.Revert();
    }
   
    /// <summary>
    /// Opens the URL passed in by the dialog, then quits. A param that is not a string becomes
    /// null.
    /// </summary>
    private void UpdateVer(object param)
    {
        Application.OpenURL(param as string);
        Tool.Quit(null);
    }

    /// <summary>
    /// The masked item id is checked against three codes. Those items show a native dialog with
    /// their description, and all other items go to the purchase flow.
    /// </summary>
    public void BuyItem(string key, ShopItem item, params object[] objs)
    {
        switch (CommonUtils.ParseInt16(item.sId) & 2147418112)
        {
            case 1611857920:
            case 1612054528:
            case 1612120064:
                NativeToolkitBinding.CallNative("createDialog", new object[] { item.sId, item.std.des });
                break;
            default:
                this.CallNative(item);
                break;
        }
    }
    /// <summary>
    /// Copies the item and the session data (user id, cookie) into a single parameter object for
    /// the native purchase call.
    /// </summary>
    public void CallNative(ShopItem item)
    {
        NativeToolParam param = new NativeToolParam();
        param.itemId = item.sId;
        param.itemName = item.std.name;
        param.itemDesc = item.std.des;
        param.itemPrice = item.std.prodId;
        param.productId = item.std.prodId;
        param.prodId = item.prodId;
        param.userid = DataFactory.MyUserId;
        param.cookie = HTTPBase.GetCookie();
        param.payChooseType = item.payChooseType;
        param.payJson = item.payJson;
        // Platform credentials are only added for 360 and Minu, and only 360 also sends the
        // nickname.
        if (SwithPlat.Is360())
        {
            param.platId = Android360Platform.GetInstance().platId;
            param.platToken = Android360Platform.GetInstance().platToken;
            param.userName = DataFactory.MyNickName;
        }
        else if (SwithPlat.IsMinu())
        {
            param.platId = AndroidMinuPlatform.GetInstance().platId;
            param.platToken = AndroidMinuPlatform.GetInstance().platToken;
        }
        NativeToolkitBinding.purchaseProduct(param);
    }

    public void InviteFrd(NativeToolParam param)
    {
        NativeToolkitBinding.InviteFrd(param);
    }

    public void GetFreeBone(object param)
    {
        MsgConfirmUI.i.Alert(false, new OkFunction(this.InviteOK), null, "10164");
    }

    /// <summary>
    /// The cast throws InvalidCastException if the dialog passes anything other than a
    /// NativeToolParam.
    /// </summary>
    private void InviteOK(object param)
    {
        NativeToolkitBinding.GetFreeBone((NativeToolParam)param);
    }

    public void PlatLogin()
    {
        NativeToolkitBinding.PlatLogin();
    }

    public void PlatSwitchAccount()
    {
        NativeToolkitBinding.PlatSwitchAccount();
    }

    public void PlatLogout()
    {
        NativeToolkitBinding.PlatLogout();
    }

    public bool IsRenrenTokenValid()
    {
        return NativeToolkitBinding.IsRenrenTokenValid();
    }

    public void LoginRenRen()
    {
        NativeToolkitBinding.LoginRenren();
    }

    public bool IsTokenValid()
    {
        return NativeToolkitBinding.IsTokenValid();
    }

    public bool Is91TokenValid()
    {
        return NativeToolkitBinding.Is91TokenValid();
    }

    public void Login91()
    {
        NativeToolkitBinding.Login91();
    }

    public void FeedDialog(string name, string description, string url, string imageUrl, string caption, string actionName, string actionLink, string message)
    {
        NativeToolkitBinding.RenrenFeedDialog(name, description, url, imageUrl, caption, actionName, actionLink, message);
    }

    public void InviteFrd(User u)
    {
        // Only Renren accounts can send invites, and other platforms ignore the call.
        if (Native.i.myPlat == MyPlat.ANDROID_RR)
            NativeToolkitBinding.RenrenInvite(Constants.rrIvtUrl, u.platId, LocalLang.CommConst.RR_IVT_MSG);
    }

    /// <summary>
    /// Renren and 91 sign out and reset myPlat to plain ANDROID. Minu and HuaWei go through
    /// PlatLogout and keep their myPlat. Any other platform does nothing.
    /// </summary>
    public void Logout()
    {
        if (SwithPlat.IsRenrenPlat())
        {
            NativeToolkitBinding.RenrenLoginOut();
            Native.i.myPlat = MyPlat.ANDROID;
        }
        else if (SwithPlat.Is91Plat())
        {
            NativeToolkitBinding.Logout91();
            Native.i.myPlat = MyPlat.ANDROID;
        }
        else if (SwithPlat.IsMinu() || SwithPlat.IsHuaWei())
        {
            PlatLogout();
        }
    }

    public void autoLogin()
    {
        NativeToolkitBinding.autoLogin();
    }

    /// <summary>
    /// Level scores and achievements are only reported on OPPO.
    /// </summary>
    public void SetLevelScore(string lev)
    {
        if (SwithPlat.IsOPPO())
            NativeToolkitBinding.SetOPPOLevelScore(lev);
    }

    public void UnlockAche(string ach)
    {
        if (SwithPlat.IsOPPO())
            NativeToolkitBinding.UnlockOPPOAche(ach);
    }

    public void UpdLiteVer(object param)
    {
    }

    public void EnterNearMe()
    {
        NativeToolkitBinding.EnterNearMe();
    }

    public void Enter91()
    {
        NativeToolkitBinding.Enter91();
    }

    public void ChkBusi()
    {
        NativeToolkitBinding.ChkBusi();
    }

    public void PushMsg(string msg, int delay)
    {
    }

    public void ClearPushMsgAll()
    {
    }

    public string GetMeid()
    {
        return NativeToolkitBinding.GetMeid();
    }

    /// <summary>
    /// The PCM helpers below pass only a string, so they resolve to this overload and not the
    /// ShopItem one.
    /// </summary>
    public void CallNative(string method, params object[] param)
    {
        NativeToolkitBinding.CallNative(method, param);
    }

    public bool HasSDCard()
    {
        return NativeToolkitBinding.HasSDCard();
    }

    public string GetExternalStorageDirectory()
    {
        return NativeToolkitBinding.GetExternalStorageDirectory();
    }

    public string GetWriteFileDir()
    {
        return NativeToolkitBinding.GetWriteFileDir();
    }

    public void PCMStart()
    {
        CallNative("pcmStart");
    }

    public void PCMStop()
    {
        CallNative("pcmStop");
    }

    public void PCMPlay()
    {
        CallNative("pcmPlay");
    }

    public bool IgnoreItem(string itemId)
    {
        return false;
    }

    public bool IgnoreOnlineItem(string itemId)
    {
        return false;
    }

    public void LoginOppo()
    {
        NativeToolkitBinding.LoginOppo();
    }

    public void DoOppoBuy(string amount, string callBackUrl, string partnerOrder, string productDesc, string productName, string type, string count)
    {
        NativeToolkitBinding.DoOppoBuy(amount, callBackUrl, partnerOrder, productDesc, productName, type, count);
    }

    public void ReloginOppo()
    {
        NativeToolkitBinding.ReloginOppo();
    }

    /// <summary>
    /// Unlike CallNative, this uses the native call that returns a value, and the memory info comes
    /// back as a string.
    /// </summary>
    public string GetMemInfo()
    {
        return NativeToolkitBinding.CallNativeRet("getMemInfo");
    }
}

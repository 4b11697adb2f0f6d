using System.Collections.Generic;
using UnityEngine;

// Base of the windows that each live in their own level.
// A window's OpenUI loads its level additively and leaves the call's parameters in pVals
// under the level's name; the window reads them in Start and then removes them.
public class BaseUI : MouseUi
{
    // Levels of the windows (also the keys into pVals).
    public const string AD_UI = "AdUI";
    public const string BABY_UI = "BabyUI";
    public const string CENTER_UI = "CenterUI";
    public const string GG_UI = "GGUI";
    public const string GIFT_UI = "GiftUI";
    public const string ICON_DATA_VIEW_UI = "IconDataViewUI";
    public const string ICON_VIEW_TIER = "IconViewTier";
    public const string INTER_UI = "InterUI";
    public const string NEWS_UI = "NewsUI";
    public const string PHB_UI = "PhbUI";
    public const string RWD_UI = "RwdUI";
    public const string SETTLE_UI = "SettleUI";
    public const string TASK_COM_UI = "TaskComUI";
    public const string NEW_MSG_UI = "NewMsgUI";

    // Depths of the window layers.
    public const float WIN25000 = 25000f;
    public const float WIN25100 = 25100f;

    // Parameters waiting for a window whose level is loading.
    public static Dictionary<string, object[]> pVals = new Dictionary<string, object[]>();

    public static void LoadLevel(string level)
    {
        Application.LoadLevelAdditive(level);
    }

    public void RemoveData(string level)
    {
        pVals.Remove(level);
    }

    public static void LogoutGC()
    {
        pVals.Clear();
    }
}

/*
 * Keeps unconfirmed receipts in memory by kind and mirrors each kind to its own per-user text
 * file, one receipt per line. Init must run first, because while userId is null Save writes
 * nothing and Update sends nothing. Add stores, saves and sends a receipt at once and restarts the
 * retry timer, and Update then resends every held receipt every RETRY_SECS seconds. Remove changes
 * only memory, so the file drops a receipt only on the next Save of that kind.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// 已付款、服务器还没确认的支付票据：按用户存在 rwPath 下的文件里，隔一段时间重新交给服务器（m = "p"），
/// 服务器确认后由 PayAction 删除
/// </summary>
public class PayFileOpt
{
    public const string IPHONE = "iPhone";
    public const string ANDROID = "android";
    public const string KR = "kr";
    private const float RETRY_SECS = 30f;

    private static PayFileOpt _i;
    public static PayFileOpt i
    {
        get
        {
            if (_i == null)
            {
                // Created on first use. LogoutGC discards the instance, so the next login gets a
                // fresh one.
                _i = new PayFileOpt();
            }
            return _i;
        }
    }

    public static void LogoutGC()
    {
        _i = null;
    }

    private string userId;
    private Dictionary<string, List<string>> receipts = new Dictionary<string, List<string>>();
    /// <summary>
    /// Starting at minus RETRY_SECS makes the first Update after Init resend stored receipts
    /// immediately.
    /// </summary>
    private float preSendTime = -RETRY_SECS;

    // 登录后读入此用户存下的票据
    public void Init(string userId)
    {
        this.userId = userId;
        // Drops the previous user's receipts before this user's files are read.
        receipts.Clear();
        foreach (string kind in new string[] { IPHONE, ANDROID, KR })
        {
            string path = FilePath(kind);
            if (File.Exists(path))
            {
                receipts[kind] = new List<string>(File.ReadAllLines(path));
            }
        }
    }

    private string FilePath(string kind)
    {
        // Example: kind android and user 42 give rwPath followed by pay_android_42.txt; rwPath is
        // joined directly, so it must end with a separator.
        return Native.i.rwPath + "pay_" + kind + "_" + userId + ".txt";
    }

    private List<string> Get(string kind)
    {
        if (!receipts.ContainsKey(kind))
        {
            receipts[kind] = new List<string>();
        }
        return receipts[kind];
    }

    public void Add(string kind, string receipt)
    {
        Get(kind).Add(receipt);
        Save(kind);
        Send(kind, receipt);
        preSendTime = Time.time;
    }

    public void Remove(string kind, string receipt)
    {
        // Removes only the first matching entry in memory, and the file keeps it until that kind
        // is saved.
        Get(kind).Remove(receipt);
    }

    public void SaveFileOpt()
    {
        Save(IPHONE);
    }

    public void SaveGGOpt()
    {
        Save(ANDROID);
    }

    public void SaveKROpt()
    {
        Save(KR);
    }

    private void Save(string kind)
    {
        if (userId == null)
        {
            return;
        }
        Directory.CreateDirectory(Native.i.rwPath);
        // Rewrites the whole file from memory, so after a save the file matches that kind's list
        // exactly.
        File.WriteAllLines(FilePath(kind), Get(kind).ToArray());
    }

    // 每秒调用一次：每隔 RETRY_SECS 把未确认的票据重交一次
    public void Update()
    {
        // Example: with RETRY_SECS 30, an Add at 100 s blocks resends until 130 s.
        if (userId == null || Time.time - preSendTime < RETRY_SECS)
        {
            return;
        }
        preSendTime = Time.time;
        // The dictionary and its lists are being enumerated here, so nothing called from Send may
        // add or remove receipts before the loop ends.
        foreach (KeyValuePair<string, List<string>> kv in receipts)
        {
            foreach (string receipt in kv.Value)
            {
                Send(kv.Key, receipt);
            }
        }
    }

    private void Send(string kind, string receipt)
    {
        switch (kind)
        {
            case IPHONE:
                GameUtils.SendMsg("p", "1", "pay_plat", kind, "json_str", receipt);
                break;
            case ANDROID:
                GameUtils.SendMsg("p", "gg", "json_str", receipt, "pm", receipt);
                break;
            // Any kind other than iPhone and android, kr included, is sent with the kr command.
            default:
                GameUtils.SendMsg("p", "kr", "json_str", receipt);
                break;
        }
    }
}

/*
 * RecData keeps only replies whose rm is "0", one per m and cmd pair, and a later reply replaces
 * an earlier one. ParseResp replays the stored reply through HTTPClientManager only while caching
 * is on. The table is static and shared across all requests.
 */
using System.Collections.Generic;

/// <summary>
/// 客户端代答：记下服务器对每种请求（m + cmd）的最近一次成功回复；
/// 开启本地缓存（Constants.userCache）后网络不通时，用它回答同样的请求。
/// </summary>
public class CSrvMng
{
    private static Dictionary<string, string> recdDict = new Dictionary<string, string>();

    private static string GetKey(JSONObject json)
    {
        // Only m and cmd form the key, so requests that differ in other fields share one stored
        // reply.
        return json.GetSend<string>("m") + "_" + json.GetSend<string>("cmd");
    }

    /// <summary>
    /// 记下服务器的成功回复
    /// </summary>
    public static void RecData(JSONObject json)
    {
        if (json.GetRecd<string>("rm") == "0")
        {
            recdDict[GetKey(json)] = json.RecdDataJosn;
        }
    }

    /// <summary>
    /// 网络不通时用记下的回复处理请求，处理了返回 true
    /// </summary>
    public static bool ParseResp(JSONObject json, bool fromServer, bool timeout)
    {
        string recd;
        if (!Constants.userCache || !recdDict.TryGetValue(GetKey(json), out recd))
        {
            return false;
        }
        // The result is HTTPClientManager's answer for the replayed reply.
        return HTTPClientManager.i.ParseResp(recd, json, fromServer);
    }

    /// <summary>
    /// 请求失败时是否要提示网络问题：消息服务器的轮询不需要
    /// </summary>
    public static bool NeedNet(JSONObject json)
    {
        return !json.SendHasKey("msg_s");
    }
}

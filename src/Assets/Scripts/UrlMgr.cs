/// <summary>
/// 服务器地址。Native.Awake 以主服务器地址初始化，握手回复可改 CDN 地址。
/// </summary>
public class UrlMgr
{
    public static string server;        // 主服务器（以 / 结尾）
    public static string downServer;    // 资源下载
    public static string msgServer;     // 消息轮询
    public static string battleSrv;     // 对战
    public static string cdnServer;     // CDN，默认同资源下载

    /// <summary>
    /// Only an exact match with Constants.dbgLocalSrv picks the local debug set, where battleSrv
    /// reuses the message server; any other address gets the regular servers.
    /// </summary>
    public static void Init(string ip)
    {
        server = ip;
        if (ip == Constants.dbgLocalSrv)
        {
            downServer = Constants.dbgLocalDown;
            msgServer = Constants.dbgLocalMsg;
            battleSrv = Constants.dbgLocalMsg;
        }
        else
        {
            downServer = Constants.downSrv;
            msgServer = Constants.msgSrv;
            battleSrv = Constants.battleSrv;
        }
        // cdnServer starts out equal to downServer and can be reassigned separately afterwards.
        cdnServer = downServer;
    }
}

/// <summary>
/// 360 渠道：SDK 登录得到的平台 id 与令牌（支付时交给 SDK）
/// </summary>
public class Android360Platform : IPlat
{
    private static Android360Platform instance;

    public static Android360Platform GetInstance()
    {
        if (instance == null)
        {
            instance = new Android360Platform();
        }
        return instance;
    }
}

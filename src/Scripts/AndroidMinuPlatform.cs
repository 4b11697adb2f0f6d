/// <summary>
/// 米努渠道：SDK 登录得到的平台 id 与令牌（支付时交给 SDK）
/// </summary>
public class AndroidMinuPlatform : IPlat
{
    private static AndroidMinuPlatform instance;

    public static AndroidMinuPlatform GetInstance()
    {
        if (instance == null)
        {
            instance = new AndroidMinuPlatform();
        }
        return instance;
    }
}

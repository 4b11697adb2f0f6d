/// <summary>
/// 服务器回复的处理者，BeanFactory 按请求的 m 找到它
/// </summary>
public abstract class BaseAction
{
    public abstract void DoProcess(JSONObject respData);
}

/// <summary>
/// 一条世界广播消息
/// </summary>
public class WorldMsgData
{
    public int id;
    public string formatMsg;    // 显示的文字
}

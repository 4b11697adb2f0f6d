/// <summary>
/// 消息类型（MsgData.type）
/// </summary>
public enum DefMsgType
{
    Notice = 9,     // 通知（NoticeUserMng 解析的公告）
}

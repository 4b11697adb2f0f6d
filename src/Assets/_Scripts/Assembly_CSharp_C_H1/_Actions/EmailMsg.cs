/// <summary>
/// 表情信模块（m = "em"）的命令
/// </summary>
public class EmailMsg
{
    public const string EMAIL_IGNORE = "2";     // 发信被对方屏蔽（rt = 1）
}

/// <summary>
/// 家族、礼物请求的字段名与家族职位
/// </summary>
public class SysConfig
{
    /// <summary>
    /// Each constant is the field's key as spelled in the request, so changing one changes what is
    /// sent.
    /// </summary>
    public const string CMD = "cmd";
    public const string ID = "id";
    public const string T_USER_ID = "t_user_id";
    public const string NUM = "num";
    public const string STARTPOS = "startpos";
    public const string TYPE = "type";
    public const string SUBTYPE = "subtype";
    public const string SRC = "src";
    public const string CITYCODE = "citycode";
    public const string DEVICE_ID = "device_id";

    /// <summary>
    /// The numbers in the names are the expected post codes, but the values themselves come from
    /// ProtocolConstants.FamilyPost.
    /// </summary>
    public const int FAMILY_POST_100 = ProtocolConstants.FamilyPost.POST_FAMILY_HEAD;     // 族长
    public const int FAMILY_POST_105 = ProtocolConstants.FamilyPost.POST_FAMILY_NORMAL;   // 成员
    public const int FAMILY_POST_106 = ProtocolConstants.FamilyPost.POST_FAMILY_REQ;      // 申请中
}

/// <summary>
/// 家族拍卖行协议定义
/// </summary>
public class AuctionStreetConst : ProtocolConstants.MsgCmdData
{
    /// <summary>
    /// 协议定义操作符
    /// </summary>
    public const string MSG_STREET_VAL = "auction_street";

    /// <summary>
    /// 操作标示
    /// </summary>
    public const string CMD_GET = "1";

    /// <summary>
    /// 关闭摊位操作提示符
    /// </summary>
    public const string CMD_DEL = "2";

    /// <summary>
    /// 创建摊位操作标示符
    /// </summary>
    public const string CMD_CREATE = "3";

	/// <summary>
	/// 刷新摊位金额等信息
	/// </summary>
	public const string CMD_RENEW_STORE = "4";

    /// <summary>
    /// 修改摊位数据
    /// </summary>
    public const string CMD_MODIFY = "5";

	//返回列表数据名
    #region 返回数据定义

    /// <summary>
    /// 数据定义
    /// </summary>
    public const string DATA = "auction_street_data";

    /// <summary>
    /// json格式数据定义
    /// </summary>
    public const string DATA_JSON = "auction_street_data_json";
    #endregion

    #region 参数定义

    /// <summary>
    /// 商铺摊位id
    /// </summary>
    public const string ID = "id";

    /// <summary>
    /// 拍卖行名称-朕昨天寻思, 拍卖行名称和词句描述这1个字段在[起拍-所在-已开]中是必要的，但是在[起拍-所在-没有]等均是不需要的协议数据，暂时[1个字段并存]吧。这就需要把这两个字段的字眼换成通用的。 
    /// </summary>
    public const string NAME = "name";      

    /// <summary>
    /// 家族id if 该值为存储宠物的家族，if (该家族有摊位 oR没有)，get自己已开的摊位 用于取得拍卖行的名字on服务器
    /// </summary>
    public const string FAMILY_ID = "family_id";

    /// <summary>
    /// 家族名字
    /// </summary>
    public const string FAMILY_NAME = "family_name";
 
    /// <summary>
    /// 家族等级
    /// </summary>
    public const string FAMILY_LV = "family_lv";

    /// <summary>
    /// 摊位的价格 当无摊位时，服务器端没有可编辑设置该摊位的方式，通过协议最后发下来的字符串不是上述4个数据，是词句描述，拍卖行-》花费神马神马，，这句话作为返回字眼进行缓存，接到自己摊位创建成功的消息时取出，显示的时候应该: [当无摊位时 该字段为词句描述在服务器端对应的文件]，（当有摊位时）该值为摊位的价格;
    /// </summary>
    public const string RATE_MONEY = "rate_money";
    
    /// <summary>
    /// 摊位有效时间
    /// </summary>
    public const string EXPIRE = "expire"; 
 
    /// <summary>
    /// 摊位类型
    /// </summary>
    public const string TYPE = "type";

    /// <summary>
    /// 拍卖街描述
    /// </summary>
    public const string DECLARE = "des";

    /// <summary>
    /// 物品最大可存储数目
    /// </summary>
    public const string MAX_CNT = "max_cnt";

    /// <summary>
    /// 获取数据开始下标参数
    /// </summary>
    public const string START_IDX = "idx";

    //协议要求形参为 1~20而服务器索要的为0~19
    /// <summary>
    /// 获取数据开始下标
    /// </summary>
    public const int RECORD_START = 0;

    /// <summary>
    /// 拍卖的邮件原件
    /// </summary>
    public const string AUCTION_EMAIL_ID = "email_id";    

    #endregion

    #region 资源定义

    /// <summary>
    /// 界面预设顶层路径
    /// </summary>
    public const string STREET_UI_PREFAB_PATH = "UIPrefab/";

    /// <summary>
    /// 拍卖行资源
    /// </summary>
    public const string AUCTION_HOUSE_TEXTURE = "AuctionHouseRes/";

    #endregion
}

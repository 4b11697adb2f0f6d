/// <summary>
/// 家族拍卖街协议定义
/// </summary>
public class AuctionConst : ProtocolConstants.MsgCmdData
{
    public const string MSG_VAL = "auction";    

    /// <summary>
    /// 操作标示
    /// </summary>
    public const string CMD_GET = "1";

    /// <summary>
    /// 添加拍卖
    /// </summary>
    public const string CMD_ADD = "2";

    /// <summary>
    /// 下架商品
    /// </summary>
    public const string CMD_OFF = "3";

    /// <summary>
    /// 竞拍
    /// </summary>
    public const string CMD_BID = "4";

    /// <summary>
    /// 进入拍卖行操作符
    /// </summary>
    public const string CMD_BUY = "5";   

    #region 参数定义

    /// <summary>
    /// 返回数据json格式定义
    /// </summary>
    public const string DATA = "auction_data";

    /// <summary>
    /// 返回数据json格式定义
    /// </summary>
    public const string DATA_JSON = "auction_data_json";

    /// <summary>
    /// 上架人id
    /// </summary>
    public const string USER_ID = "user_id";   

    /// <summary>
    /// 上架商品类型 道具1 宝宝2
    /// </summary>
    public const string TYPE = "type";  
//        1为基础物品（包括超级芙艾育种树，面包树，水晶武器碎片，宠物蛋，食物宠物，装扮）,
//            2为宠物（也就是goods表中value=501的表中的商品）
    public const int TYPE_ITEM = 1;
    public const int TYPE_PETS = 2;
    /// <summary>
    /// 对于type为 1 是道具类型 在物品类型表中的名字表中的id和类型中的编码
    /// 对于type为2是宠物，在宠物类型表中对应的id，
    /// 对应的宠物在e3中可查询的
    /// 该字段用于玩家获取交易物品的配图
    /// </summary>
    public const string ID = "id";
    /// <summary>
    /// 拍卖街id
    /// </summary>
    public const string AUCTION_STREET_ID = "auction_street_id";
    /// <summary>
    /// 拍卖id
    /// </summary>
    public const string AUCTION_IDX = "auction_idx";
    /// <summary>
    /// 主键 该值为拍卖物品背包数据在服务器（本地）缓存的key值
    /// </summary>
    public const string USRE_ID = "user_id";   

    /// <summary>
    /// 商品名称
    /// </summary>
    public const string NAME = "name";

    /// <summary>
    /// 当前价格
    /// </summary>
    public const string BID_PRICE = "bid_price";

    /// <summary>
    /// 一口价
    /// </summary>
    public const string FIXED_PRICE = "fixed_price"; 

    /// <summary>
    /// 唯一标识一件拍卖物品的对应关系值
    /// </summary>
    public const string AUCTION_KEY = "auction_key";

    /// <summary>
    /// 失效日期
    /// </summary>
    public const string EXPIRE = "expire";

    /// <summary>
    /// 買者id
    /// </summary>
    public const string T_USER_ID = "t_user_id"; 

    /// <summary>
    /// 買者名字
    /// </summary>
    public const string T_NAME = "t_name";

    /// <summary>
    /// 商品状态1上架2下架3已售出
    /// </summary>
    public const string STATE = "state"; 
    public const int STATE_ON = 1;
    public const int STATE_OFF = 2;
    public const int STATE_SALED = 3;

    /// <summary>
    /// 竞价方式1骨头币2花瓣币
    /// </summary>
    public const string MONEY_TYPE = "money_type";
    public const int MONEY_TYPE_BONE = 1;
    public const int MONEY_TYPE_GOLD = 2;

    /// <summary>
    /// 商品说明
    /// </summary>
    public const string DES = "des";    

    #endregion

    #region ret_type 参数定义
    /// <summary>
    /// ret_type数据定义
    /// </summary>
    public const string RET_TYPE = "ret_type";

    /// <summary>
    /// 商品不存在
    /// </summary>
    public const string RET_TYPE_NO_ITEM = "1"; 

    /// <summary>
    /// 无权操作
    /// </summary>
    public const string RET_TYPE_NO_PERMISSION = "2";

    /// <summary>
    /// 余额不足 -押金不够
    /// </summary>
    public const string RET_TYPE_NO_MONEY = "3";

    /// <summary>
    /// 竞拍失败，价格已经更新
    /// </summary>
    public const string RET_TYPE_BID_PRICE_CHANGED = "4";

    /// <summary>
    /// 商品已经售完
    /// </summary>
    public const string RET_TYPE_STATE_ERR = "5";

    /// <summary>
    /// 商品已过期
    /// </summary>
    public const string RET_TYPE_EXPIRED = "6";

    #endregion
}

using System;

public class AuctionHouseItemData
{
    /// <summary>
    /// 当前价格
    /// </summary>
    public int nCurrentPrice = 0;

    /// <summary>
    /// 指定价格
    /// </summary>
    public int nFixedPrice = 0;

    /// <summary>
    /// 最高出价用户的Id
    /// </summary>
    public int nTopPriceUserId = 0;

    /// <summary>
    /// 最高出价用户的名称
    /// </summary>
    public string strTopPriceUserName = null;

    /// <summary>
    /// 物品描述
    /// </summary>
    public string strItemDes = null;

    /// <summary>
    /// 物品Id
    /// </summary>
    public string strItemId = null;

    /// <summary>
    /// 包裹里面的实体
    /// </summary>
    public BagItem bagItem = null;

    /// <summary>
    /// 该物品的失效时间
    /// </summary>
    public DateTime endTime;

    /// <summary>
    /// 宠物数据
    /// </summary>
    public GameData m_petData = null;

    /// <summary>
    /// 持有者的Id
    /// </summary>
    public string strOwnerUserId = null;

    /// <summary>
    /// 持有者的名称
    /// </summary>
    public string strOwberUserName = null;

    /// <summary>
    /// 用于记录男女性别
    /// </summary>
    public bool IsBoy = false;

    /// <summary>
    /// 数组索引，服务端定义，表明数据所属的位置
    /// </summary>
    public int index = 0;

    /// <summary>
    /// Id，服务端定义，Id为表的索引，不可重复
    /// </summary>
    public int id = 0;

    /// <summary>
    /// 竞拍物品状态： 1:出售 2：拍卖 3:下架
    /// </summary>
    public int state = 0;

    /// <summary>
    /// 拍卖物品KEY
    /// </summary>
    public string key;

    /// <summary>
    /// 货币类型：1骨头 2货币
    /// </summary>
    public int moneyType;

    /// <summary>
    /// 物品类型 1物品 2宠物:
    /// </summary>
    public int itemType;

    public AuctionHouseItemData()
    {

    }

    public void Copy(AuctionHouseItemData data)
    {
        nCurrentPrice = data.nCurrentPrice;
        nFixedPrice = data.nFixedPrice;
        nTopPriceUserId = data.nTopPriceUserId;
        strTopPriceUserName = data.strTopPriceUserName;
        strItemDes = data.strItemDes;
        strItemId = data.strItemId;
        endTime = data.endTime;
        strOwnerUserId = data.strOwnerUserId;
        strOwberUserName = data.strOwberUserName;
        index = data.index;
        id = data.id;
        state = data.state;
        key = data.key;
        moneyType = data.moneyType;
        itemType = data.itemType;
    }

    public string Sex
    {
        set { IsBoy = value == "1"; }
    }
    /// <summary>
    /// 判断是不是该格子过期了
    /// </summary>
    public bool OverDue
    {
        get
        {
            if (!IsEmpty && state == 1 && (!CommonUtils.IsEmpty(strItemId) || m_petData != null))
            {
                // 时间已经过了
                return (endTime.Subtract(BaseData.nowServerDateTime).TotalSeconds <= 0);
            }
            else
                return true;
        }

    }

    /// <summary>
    /// 判断是不是空格子
    /// </summary>
    public bool IsEmpty
    {
        get
        {
            return CommonUtils.IsEmpty(strOwnerUserId);
        }
    }

    public override string ToString()
    {
        return string.Format("strOwnerUserId:{0}, strOwberUserName:{1}, itemType:{2}, state:{3}, nCurrentPrice:{4}, nFixedPrice:{5}, nTopPriceUserId:{6}, gameData:{7}, itemId:{8}", strOwnerUserId, strOwberUserName, itemType, state, nCurrentPrice, nFixedPrice, nTopPriceUserId, m_petData == null ? "null" : m_petData.ToString(), strItemId);
    }

    public static AuctionHouseItemData GenEmptyData(int index)
    {
        AuctionHouseItemData tempData = new AuctionHouseItemData();
        tempData.strOwnerUserId = string.Empty;
        tempData.index = index;
        return tempData;
    }
}

/*
 * Handles successful "auction_street" replies. DoSuccess reads the command and an optional
 * callback from the data that was sent, then hands the reply to the matching AuctionStreetMgr
 * parser. The callback runs only after parsing, so it sees the manager's updated state.
 */
using System.Collections.Generic;

/// <summary>
/// 拍卖行action处理
/// </summary>
public class AuctionStreetAction : AbstractBaseAction
{
    public static ParamMsgCallBack callBackFunc;

    /// <summary>
    /// Maps the street message value to its action id; the table is passed to the base constructor.
    /// </summary>
    static Dictionary<string, int> kr = new Dictionary<string, int>()
    {
        //1 商城消息
        { AuctionStreetConst.MSG_STREET_VAL, (int)enum_ActionID.AUCTION_STREET },

    };

    public AuctionStreetAction()
        : base("auction_street", kr)
    {

    }

    /// <summary>
    /// 不同操作返回处理
    /// </summary>
    /// <param name="json"></param>
    public override void DoSuccess(JSONObject json)
    {
        // The base handler runs before any parsing.
        base.DoSuccess(json);

        string cmd = json.GetSend<string>("cmd");

        //当需要取出回调时取出
        ParamMsgCallBack func = json.GetSend<ParamMsgCallBack>(typeof(ParamMsgCallBack).ToString());

        switch (cmd)
        {
            //建立摊位
            case AuctionStreetConst.CMD_CREATE:
                AuctionStreetMgr.i.ParseCreatStore(json);
                break;
            //进入家族拍卖行
            case AuctionStreetConst.CMD_GET:
                AuctionStreetMgr.i.ParseManyTable(json);
                break;

            //修改摊位信息
            case AuctionStreetConst.CMD_MODIFY:
                //解析数据
                AuctionStreetMgr.i.ParseReNewData(json);
                break;

            //结束摊位
            case AuctionStreetConst.CMD_DEL:
                AuctionStreetMgr.i.ParseCloseStore(json);
                break;

            //刷新摊位信息
			case AuctionStreetConst.CMD_RENEW_STORE:
				// Both modify and refresh replies are parsed by ParseReNewData.
				AuctionStreetMgr.i.ParseReNewData(json);
                break;
        }

        //是否需要加载回调
        if (func != null)
        {
            // Runs for any command, including ones that match no case above.
            func(json);
        }
    }
}

/*
 * Builds and sends the client's auction requests. Each method puts m = auction and a cmd code into
 * a JSONObject: 1 fetches one street's listings, 2 lists an item or dog, 3 takes a listing down, 4
 * bids and 5 buys. Every method except the fetch sends only after the player confirms a TipDlg
 * dialog, while the fetch sends at once. An optional ParamMsgCallBack is stored in the same
 * JSONObject under the key of its type name.
 */
using UnityEngine;

/// <summary>
/// 拍卖行逻辑类
/// </summary>
public class AuctionHouseLogic
{
    /// <summary>
    /// 确认按钮事件
    /// </summary>
    static BtnClickCall okCall = null;

    /// <summary>
    /// 取消按钮事件
    /// </summary>
    static BtnClickCall cancelCall = null;

    /// <summary>
    /// 关闭按钮事件
    /// </summary>
    static BtnClickCall closeCall = null;


    /// <summary>
    /// 发送增加物品的请求
    /// </summary>
    public static void SendAddItemRQ(string strItemId, string nBagIdx, int nBasePrice, int nFixedPrice, bool bGold, string des, int nHouseId, int nAuctionItemIdx, string name, ParamMsgCallBack uicallBack = null)
    {
        //bGold是否是以游戏币为单位（是钱币出售方式） 
        int boGold = bGold?2:1;

          // money_type is 2 when bGold is true and 1 otherwise, matching the codes
          // AuctionHouseItemData.moneyType documents. type 1 marks an item listing, i and idx give
          // the item and its bag slot, and auction_idx gives the slot on the street.
          JSONObject jo = new JSONObject();
          jo.Add("m", "auction");
          jo.Add("cmd", "2");
          jo.Add("type", 1);
          jo.Add("i", strItemId);
          jo.Add("idx", nBagIdx);
          jo.Add("bid_price", nBasePrice);
          jo.Add("fixed_price", nFixedPrice);
          jo.Add("money_type", boGold);
          jo.Add("des", des);
          jo.Add("auction_street_id", nHouseId);
          jo.Add("auction_idx", nAuctionItemIdx);
          if (uicallBack != null)
              jo.JustAdd(typeof(ParamMsgCallBack).ToString(), uicallBack);

          // The message is sent only from the confirm delegate and the cancel delegate is empty,
          // so cancelling drops the request; name is passed as the dialog's text argument.
          TipDlg.i.AlertMsg(2, "10335", delegate(object param)
          {
              GameUtils.SendMsg(jo);
          }, jo, delegate(object param)
          {
          }, null, new object[] { name });
    }

    /// <summary>
    /// 发送增加狗的请求
    /// </summary>
    public static void SendAddPetRQ(int dogId, bool bGold, string name, string des, int nBasePrice, int nFixedPrice, int nHouseId, int nAuctionItemIdx, ParamMsgCallBack uicallBack = null)
    {
        //bGold是否是以游戏币为单位（是钱币出售方式）
        int boGold = bGold ? 2 : 1;

        // Sends the same request as SendAddItemRQ, but with type 2 and the dog id in di in place
        // of the item id and bag index.
        JSONObject jo = new JSONObject();
        jo.Add("m", "auction");
        jo.Add("cmd", "2");
        jo.Add("di", dogId);
        jo.Add("type", 2);
        jo.Add("bid_price", nBasePrice);
        jo.Add("fixed_price", nFixedPrice);
        jo.Add("money_type", boGold);
        jo.Add("des", des);
        jo.Add("auction_street_id", nHouseId);
        jo.Add("auction_idx", nAuctionItemIdx);
        if (uicallBack != null)
            jo.JustAdd(typeof(ParamMsgCallBack).ToString(), uicallBack);


        TipDlg.i.AlertMsg(2, "10335", delegate(object param)
           {
               GameUtils.SendMsg(jo);
           }, jo, delegate(object param)
           {
           }, null, new object[] { name });
    }

    /// <summary>
    /// 下架物品
    /// </summary>
    public static void SendOff(int nId, string name, ParamMsgCallBack callBack = null)
    {
        // cmd 3 takes the listing with server id nId off sale once the dialog is confirmed.
        JSONObject json = new JSONObject();
        json.Add("m", "auction");
        json.Add("cmd", "3");
        json.Add("id", nId);
        if (callBack != null)
            json.JustAdd(typeof(ParamMsgCallBack).ToString(), callBack);


        TipDlg.i.AlertMsg(2, "10336", delegate(object param)
        {
            GameUtils.SendMsg(json);
        }, json, delegate(object param)
        {
        }, null, new object[] { name });
    }

    /// <summary>
    /// 竞标
    /// </summary>
    public static void SendBid(int nId, int nPrice, ParamMsgCallBack callBack = null)
    {
        // cmd 4 bids nPrice on listing nId. The dialog takes LocalLang.CONFIRM_AUCTION and the OK
        // and Cancel texts directly instead of a dialog id.
        JSONObject json = new JSONObject();
        json.Add("m", "auction");
        json.Add("cmd", "4");
        json.Add("bid_price", nPrice);
        json.Add("id", nId);
        if (callBack != null)
            json.JustAdd(typeof(ParamMsgCallBack).ToString(), callBack);


        TipDlg.i.AlertMsg(2, string.Empty, LocalLang.CONFIRM_AUCTION, LocalLang.UITxtConst.BTNOK, LocalLang.UITxtConst.BTNCANCEL, delegate(object param)
        {
            GameUtils.SendMsg(json);
        }, null, null, (object)null);
    }

    /// <summary>
    /// 购买
    /// </summary>
    public static void SendBuy(int nId, ParamMsgCallBack callBack = null)
    {
        // cmd 5 buys listing nId and reuses the bid confirmation text.
        JSONObject json = new JSONObject();
        json.Add("m", "auction");
        json.Add("cmd", "5");
        json.Add("id", nId);
        if (callBack != null)
            json.JustAdd(typeof(ParamMsgCallBack).ToString(), callBack);


        TipDlg.i.AlertMsg(2, string.Empty, LocalLang.CONFIRM_AUCTION, LocalLang.UITxtConst.BTNOK, LocalLang.UITxtConst.BTNCANCEL, delegate(object param)
        {
            GameUtils.SendMsg(json);
        }, null, null, (object)null);
    }


    //---------------------------------------------------------------
    // auction数据相关

    /// <summary>
    /// 获得拍卖行列表数据
    /// m:"auction", cmd:1, auction_street_id:拍卖行街道索引
    /// data:{auction_data:强类型数据}
    /// </summary>
    public static void SendGetAuctionHouseData(AuctionStoreData storeData, ParamMsgCallBack callBack = null)
    {
        // A null store is logged and nothing is sent, so neither a reply nor the callback follows.
        if (storeData == null)
        {
            Debug.LogError("=======================================[AuctionHouseLogic.SendGetAuctionHouseData]: 数据为空");
            return;
        }
        // GameUtils.GetJSONObject fills m and cmd, and the request goes out without confirmation.
        JSONObject jo = GameUtils.GetJSONObject("auction", "1");
        jo.Add("auction_street_id", storeData.nId);
        if (callBack != null)
            jo.JustAdd(typeof(ParamMsgCallBack).ToString(), callBack);
        GameUtils.SendMsg(jo);
    }
    //------------------------------
}

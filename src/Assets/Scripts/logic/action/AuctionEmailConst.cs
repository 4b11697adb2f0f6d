/*
 * Keys and codes for the auction_email message: MSG_VAL goes in a request's m field and CMD_* in
 * its cmd field, as AuctionEmailLogic builds them and AuctionEmailAction matches them. The other
 * strings are field names, TYPE_* values 1 to 9 name mail kinds by auction outcome, and STATE_*
 * mark read state.
 */
using UnityEngine;

public class AuctionEmailConst : ProtocolConstants.MsgCmdData {
    
    public const string MSG_VAL = "auction_email";
    public const string CMD_GET = "1";
    public const string CMD_OPEN = "2";
    public const string CMD_CLEAR = "3";

    public const string DATA = "auction_email_data";
    public const string USER_ID = "user_id";
    public const string DATA_JSON = "auction_email_data_json";

    public const string OPENED = "opened";
    public const string NEW_EMAIL = "new_email";
    public const string ID = "id";

    public const string TYPE = "type";
    public const int TYPE_BID_OTHER = 1;
    public const int TYPE_BID_SUCC = 2;
    public const int TYPE_BID_SUCC_GET_MONEY = 3;
    public const int TYPE_OFF = 4;
    public const int TYPE_OFF_BACK_MONEY = 5;
    public const int TYPE_BUY_SUCC = 6;
    public const int TYPE_BUY_SUCC_GET_MONEY = 7;
    public const int TYPE_BUY_BACK_MONEY = 8;
    public const int TYPE_OVER_DUE_OFF = 9;

    public const int STATE_UNREAD = 1;
    public const int STATE_READED = 2;
}

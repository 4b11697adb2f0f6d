/*
 * Defines the vocabulary of a string-keyed message protocol: dictionary key names, command codes
 * and enumerated values, grouped into one nested class per feature module, with no methods or
 * logic. All nested classes except CookieConst, RenrenPlat, Skin, ActType, AndroidPayPlat and
 * CacheConst derive from MsgCmdData, directly or through BasePlat, so shared envelope keys such as
 * CMD, RTN and FROM_PLAT can be named through any module, as in DogData.CMD. A module usually
 * pairs a MSG_VAL that matches an entry in ActType with CMD_* codes and a DATA payload key; for
 * example DogData.MSG_VAL and ActType.ACTTYPE_DOG are both "d". Short key texts are reused across
 * modules and sometimes within one, so the class a constant is read from, not its text, tells
 * which meaning applies. Every member is a compile-time constant except CookieConst.USE_COOKIE, a
 * mutable static flag, so changing any other value means rebuilding every user of it.
 */
using UnityEngine;

/// <summary>
/// Holds only nested classes and no members of its own, so every use is written as a qualified path
/// such as ProtocolConstants.ShopData.CMD_BUY.
/// </summary>
public class ProtocolConstants
{

    /// <summary>
    /// Base for most module classes below. Constants are static, so a subclass exposes these names
    /// under its own name: ProtocolConstants.BagData.RTN resolves to the same "rm" as
    /// MsgCmdData.RTN. It holds no instance state.
    /// </summary>
    public class MsgCmdData
    {
        /// <summary>
        /// PLATFORM has the same text "plat" as CookieConst.PLATFORM, so a value read from a cookie
        /// can be written back under this key without renaming.
        /// </summary>
        public const string PLATFORM = "plat";
        /// <summary>
        /// MSG is a key whose text "m" equals MsgConstData.MSG_VAL and ActType.ACTTYPE_MSG; there
        /// it is a value, here it is a key name, so only its position in a message tells them
        /// apart.
        /// </summary>
        public const string MSG = "m";
        public const string CMD = "cmd";
        public const string CLIENT_NEW = "cnew";

        /// <summary>
        /// GET_TYPE is a key taking the three values below, which are strings, not ints, so a check
        /// must compare against "1", "2" or "3" as text. The key text "gt" is also
        /// RenrenData.RENREN_GET_TOKEN.
        /// </summary>
        public const string GET_TYPE = "gt";
        public const string GET_TYPE_FIRST = "1";
        public const string GET_TYPE_NEW = "2";
        public const string GET_TYPE_OLD = "3";

        /// <summary>
        /// RTN is the key "rm"; RTN_SUCC "0" is a value for it and RTN_CNT "c" is a separate key.
        /// All are strings, so an int 0 read from a payload does not equal RTN_SUCC without
        /// conversion.
        /// </summary>
        public const string RTN = "rm";
        public const string RTN_SUCC = "0";
        public const string RTN_CNT = "c";

        /// <summary>
        /// Three string codes kept next to the RTN group; they are distinct from RTN_SUCC and from
        /// each other.
        /// </summary>
        public const string RR_WELCOME_VAL = "97";
        public const string LOGOUT_VAL = "98";
        public const string NO_RET_VAL = "99";
        /// <summary>
        /// STOP_SERVER is a numeric-looking string compared as text; STOP_SERVER_MSG and TRY_CNT
        /// are key names, not values.
        /// </summary>
        public const string STOP_SERVER = "11003";
        public const string STOP_SERVER_MSG = "ssm";
        public const string TRY_CNT = "trycnt";

        /// <summary>
        /// The texts match HTTP status numbers but are held as strings, so they match only string
        /// values: "504" equals ERR_504, while an int 504 does not.
        /// </summary>
        public const string ERR_404 = "404";
        public const string ERR_504 = "504";
        public const string ERR_502 = "502";

        /// <summary>
        /// Key names as written; the member name GMT_MOIDFIED is spelled as it stands and is the
        /// name other code refers to.
        /// </summary>
        public const string GMT_CREATE = "g_c";
        public const string GMT_MOIDFIED = "g_m";

        public const string UUID = "uuid";

        public const string COOKIE = "cookie";

        public const string MSG_SERVER = "msg_s";

        /// <summary>
        /// CACHE_MSG uses "0" for false and "1" for true, unlike several flags below that use "1"
        /// for yes and "2" for no, so each key must be checked against its own pair.
        /// </summary>
        public const string CACHE_MSG = "cache_msg";
        public const string CACHE_MSG_FALSE = "0";
        public const string CACHE_MSG_TRUE = "1";

        /// <summary>
        /// SYNC_CACHE_DATA defines only a true value, "1"; any other value under this key has no
        /// named meaning here.
        /// </summary>
        public const string SYNC_CACHE_DATA = "s_c_d";
        public const string SYNC_CACHE_DATA_TURE = "1";

        /// <summary>
        /// FROM_PLAT codes are opaque strings, all distinct within this class. Some contain a
        /// decimal point ("12.5", "16.1"), so parsing them as integers fails, and a prefix test is
        /// unsafe: "16.1".StartsWith("16") is true, so FROM_PLAT_IOS_JP_L would pass a check meant
        /// for FROM_PLAT_IOS_JP. Compare with full string equality.
        /// </summary>
        public const string FROM_PLAT = "fp";
        public const string FROM_PLAT_NONE = "0";
        public const string FROM_PLAT_EDITOR = "3";
        public const string FROM_PLAT_WEB = "5";
        public const string FROM_PLAT_WEB_RR = "6";
        public const string FROM_PLAT_WEB_SINA = "7";
        public const string FROM_PLAT_MM_SINA = "701";
        public const string FROM_PLAT_WEB_QQ = "201";
        public const string FROM_PLAT_ANDR_360 = "600";
        public const string FROM_PLAT_ANDR_MINU = "700";
        public const string FROM_PLAT_ANDR_HUAWEI = "800";

        /// <summary>
        /// The _L members are separate codes from their base entries and must be listed explicitly
        /// wherever the base code is checked.
        /// </summary>
        public const string FROM_PLAT_IOS = "1";
        public const string FROM_PLAT_IOS_TW = "12.5";
        public const string FROM_PLAT_IOS_TW_L = "12.6";
        public const string FROM_PLAT_IOS_JP = "16";
        public const string FROM_PLAT_IOS_JP_L = "16.1";

        /// <summary>
        /// FROM_PLAT_ANDR_JUZI_TY has the text "91", the same as Plat91Data.MSG_VAL and
        /// ActType.ACTTYPE_91; they live under different keys, so no clash arises as long as the
        /// key is checked first.
        /// </summary>
        public const string FROM_PLAT_ANDR = "2";
        public const string FROM_PLAT_ANDR_MM = "8";
        public const string FROM_PLAT_ANDR_JUZI = "9";
        public const string FROM_PLAT_ANDR_JUZI_TY = "91";
        public const string FROM_PLAT_ANDR_RR = "10";
        public const string FROM_PLAT_ANDR_91 = "11";
        public const string FROM_PLAT_ANDR_OPPO = "13";
        public const string FROM_PLAT_ANDR_GG_TW = "15"; //谷歌渠道
        public const string FROM_PLAT_ANDR_GG_JP = "14"; //谷歌渠道
        public const string FROM_PLAT_ANDR_17VEE = "400"; //17vee 渠道
        /// <summary>
        /// FROM_PLAT_ANDR_KR shares the text "200" with CLIENT_FLAG_VAL; they belong to different
        /// keys and so do not conflict.
        /// </summary>
        public const string FROM_PLAT_ANDR_KR = "200";
        public const string FROM_PLAT_IOS_KR = "210";
        public const string FROM_PLAT_IOS_KR_L = "220";
        public const string FROM_PLAT_ANDR_GG_KR = "230";

        /// <summary>
        /// Codes in this group and the KR group above step by 10, while the PLG group below uses
        /// smaller steps; neither spacing carries meaning in this file, so treat each as a
        /// standalone code.
        /// </summary>
        public const string FROM_PLAT_ANDR_GG_US = "300";
        public const string FROM_PLAT_IOS_US = "310";
        public const string FROM_PLAT_IOS_US_L = "320";

        /// <summary>
        /// PLG codes fall in three bands, 101 to 105, 121 to 124 and 161 to 163, and pair by suffix
        /// with the PlatformData.PLATFROM_PLG_* names, for example FROM_PLAT_PLG_WEB_EN "162" with
        /// PLATFROM_PLG_WEB_EN "plg_web_en".
        /// </summary>
        public const string FROM_PLAT_PLG_IOS_DE = "101";
        public const string FROM_PLAT_PLG_IOS_EN = "102";
        public const string FROM_PLAT_PLG_IOS_EN_L = "103";
        public const string FROM_PLAT_PLG_IOS_ES = "104";
        public const string FROM_PLAT_PLG_IOS_ES_L = "105";
        public const string FROM_PLAT_PLG_ANDR_DE = "121";
        public const string FROM_PLAT_PLG_ANDR_DE_N = "122";
        public const string FROM_PLAT_PLG_ANDR_EN = "123";
        public const string FROM_PLAT_PLG_ANDR_ES = "124";
        public const string FROM_PLAT_PLG_WEB_DE = "161";
        public const string FROM_PLAT_PLG_WEB_EN = "162";
        public const string FROM_PLAT_PLG_WEB_ES = "163";

        /// <summary>
        /// CLIENT_FLAG has a single defined value, CLIENT_FLAG_VAL.
        /// </summary>
        public const string CLIENT_FLAG = "client_flag";
        public const string CLIENT_FLAG_VAL = "200";

        /// <summary>
        /// Plain key names for a time value, a URL, platform identity and a version; no value
        /// constants are defined for them here.
        /// </summary>
        public const string NOW_SERVER_TIME = "now_server_time";

        public const string HTTP_URL = "http_url";

        /// <summary>
        /// UserData redeclares PLAT_ID as "pi", hiding this one, so
        /// ProtocolConstants.UserData.PLAT_ID yields "pi" while MsgCmdData.PLAT_ID and, for
        /// example, DogData.PLAT_ID yield "pt_id". Pick the class that matches the message being
        /// built.
        /// </summary>
        public const string PLAT_ID = "pt_id";

        public const string PLAT_TOKEN = "pt_token";

        public const string CUR_ROOT_VER = "cur_root_ver";

        /// <summary>
        /// WEATHER is a string key but its values below are ints, unlike most value constants here,
        /// so a value read from a payload as text needs parsing before it is compared with them.
        /// </summary>
        public const string WEATHER = "weather";

        public const int WEATHER_NONE = 0;
        public const int WEATHER_SNOWING = 1;
        public const int WEATHER_RAINING = 2;
        public const int WEATHER_CLOUDY = 3;

        /// <summary>
        /// ACT_FALSE is 2, not 0, so a default int 0 matches neither ACT_YES nor ACT_FALSE.
        /// </summary>
        public const string ACT_VIEW = "act_view";
        public const int ACT_YES = 1;
        public const int ACT_FALSE = 2;

        /// <summary>
        /// These key texts equal HandShakeData.ACT_SPRING_START_TIME and ACT_SPRING_END_TIME, which
        /// HandShakeData also inherits from here, so both names address one dictionary entry and
        /// writing either replaces the other.
        /// </summary>
        public const string ACT_START_TIME = "act_start_time";
        public const string ACT_END_TIME = "act_end_time";
        /// <summary>
        /// The _VAL strings are fixed in year-month-day form with zero-padded fields, so ordinal
        /// string comparison orders them the same way as the dates they spell; changing them means
        /// rebuilding.
        /// </summary>
        public const string ACT_START_TIME_VAL = "2014-11-16";
        public const string ACT_END_TIME_VAL = "2014-11-26";

        /// <summary>
        /// Key names only; the paired _VAL strings follow the same year-month-day form as the group
        /// above.
        /// </summary>
        public const string ACT_LIMIT_START_TIME = "act_limit_start";
        public const string ACT_LIMIT_END_TIME = "act_limit_end";

		public const string ACT_LIMIT_START_TIME_VAL = "2015-03-01";
        public const string ACT_LIMIT_END_TIME_VAL = "2015-04-01";
    }

    /// <summary>
    /// Platform name strings. Because this class derives from MsgCmdData, PlatformData exposes both
    /// the numeric FROM_PLAT codes and these names, which pair by suffix: FROM_PLAT_IOS_TW "12.5"
    /// goes with PLATFROM_IOS_TW "ios_tw". The member prefix is spelled PLATFROM as it stands.
    /// </summary>
    public class PlatformData : MsgCmdData {
      
        /// <summary>
        /// PLATFROM_WEB_RR "rr", PLATFROM_WEB_SINA "xl" and PLATFROM_WEB_QQ "qq" equal the MSG_VAL
        /// of RenrenData, SinaData and QQData and the matching ActType entries, so one string
        /// serves as both platform name and module selector.
        /// </summary>
        public const string PLATFROM_WEB = "web";
        public const string PLATFROM_WEB_RR = "rr";
        public const string PLATFROM_WEB_SINA = "xl";

        public const string PLATFROM_WEB_QQ = "qq";

        public const string PLATFROM_IOS_CN = "ios_cn";
        public const string PLATFROM_IOS_TW = "ios_tw";
        public const string PLATFROM_IOS_TW_L = "ios_tw_l";
        public const string PLATFROM_IOS_JP = "ios_jp";
        public const string PLATFROM_IOS_JP_L = "ios_jp_l";
        public const string PLATFROM_IOS_US = "ios_us";
        /// <summary>
        /// Values are case-sensitive and several share prefixes: "android" starts every Android
        /// name and "android_GG" starts all four GG names, so StartsWith("android_GG") matches
        /// PLATFROM_ANDR_GG_JP, _TW, _KR and _US alike. Use exact equality to tell them apart.
        /// </summary>
        public const string PLATFROM_ANDR = "android";
        public const string PLATFROM_IOS_KR = "ios_kr";
        public const string PLATFROM_ANDR_MM = "android_mm";
        public const string PLATFROM_ANDR_JUZI = "android_jz";
        public const string PLATFROM_ANDR_RR = "android_rr";
        public const string PLATFROM_ANDR_91 = "android_91";
        public const string PLATFROM_ANDR_GG_JP = "android_GG"; //谷歌渠道
        public const string PLATFROM_ANDR_GG_TW = "android_GG_TW"; //谷歌渠道
        public const string PLATFROM_ANDR_GG_KR = "android_GG_KR"; //谷歌渠道
        public const string PLATFROM_ANDR_GG_US = "android_GG_US"; //谷歌渠道
        public const string PLATFROM_ANDR_17VEE = "android_17vee"; //17vee 渠道
        /// <summary>
        /// These three members use the prefix PLAT_ rather than PLATFROM_, so a search for the
        /// platform names must cover both spellings.
        /// </summary>
        public const string PLAT_ANDR_360 = "android_360";
        public const string PLAT_ANDR_MINU = "android_minu";
        public const string PLAT_ANDR_HUAWEI = "android_huawei";
        public const string PLATFROM_ANDR_KR = "android_kr";
        public const string PLATFROM_ANDR_OPPO = "android_oppo";
        public const string PLATFROM_PLG_IOS_DE = "plg_ios_de";
        public const string PLATFROM_PLG_ANDR_DE = "plg_andr_de";
        public const string PLATFROM_PLG_WEB_DE = "plg_web_de";

        public const string PLATFROM_PLG_IOS_EN = "plg_ios_en";
        public const string PLATFROM_PLG_IOS_EN_L = "plg_ios_en_l";
        public const string PLATFROM_PLG_ANDR_EN = "plg_andr_en";
        public const string PLATFROM_PLG_WEB_EN = "plg_web_en";

        public const string PLATFROM_PLG_IOS_ES = "plg_ios_es";
        public const string PLATFROM_PLG_IOS_ES_L = "plg_ios_es_l";
        public const string PLATFROM_PLG_ANDR_ES = "plg_andr_es";
        public const string PLATFROM_PLG_WEB_ES = "plg_web_es";

        /// <summary>
        /// METHOD is a key name only; no values for it are defined here.
        /// </summary>
        public const string METHOD = "method";
    }

    /// <summary>
    /// Constants for the module whose MSG_VAL is "xl", the same text as ActType.ACTTYPE_SINA and
    /// PlatformData.PLATFROM_WEB_SINA. Its commands are "1" and "3" as strings.
    /// </summary>
    public class SinaData : MsgCmdData
    {
        public const string MSG_VAL = "xl";

        public const string CMD_GET_SIG = "1";

        // 获取订单号
        public const string CMD_GET_ORDER_ID = "3";


        /// <summary>
        /// Short key texts "as" and "xlsk"; the second begins with this module's MSG_VAL.
        /// </summary>
        public const string SINA_ACCESS_STRING = "as";
        public const string SINA_SESSION_KEY = "xlsk";

        public const string SINA_DATA = "data";

        /// <summary>
        /// "openPay" is also BasePlat.SHOP_PAY and RenrenData.RENREN_OPENPAY, so all three name one
        /// string.
        /// </summary>
        public const string SINA_OPENPAY = "openPay";

        /// <summary>
        /// "uid" is shared with BasePlat.UID, Plat91Data.UID and RenrenData.UID; "count" is also
        /// RenrenData.COUNT.
        /// </summary>
        public const string SINA_UID = "uid";
		public const string SINA_FRIEND_COUNT = "count";

        // 微博成就 成就ID
        public const string SINA_ACHV_ID = "achv_id";

        // 微博成就 是否显示标题和副标题
        public const string SINA_FRIEND_TRIM = "trim";

        // 微博成就 等级
        public const string SINA_API_PARAMNAME_RANKID = "rank_id";

        // 微博成就 数值  
        public const string SINA_API_PARAMNAME_RANKVALUE = "value";

		// 排行榜名称（这个暂末用上高富帅，白富美）
		public const string SINA_API_TOPRANKID_DPGLEVEL = "1";



        /// <summary>
        /// SIG here is "signature", the same as PayConst.SIGN_KEY, while RenrenData.SIG is "sig";
        /// the two classes' SIG_GET both use "sg". Pick the class for the channel in use.
        /// </summary>
        public const string SIG = "signature";
        public const string SIG_GET = "sg";

        public const string ITEM_DESC = "desc";
        public const string ORDER_ID = "order_id";
        public const string AMOUNT = "amount"; //支付金额

        /// <summary>
        /// SIGN "sign" is a different key from SIG "signature"; both exist in this class.
        /// </summary>
        public const string SIGN = "sign";

        public const string TOKEN = "token";
    }

    /// <summary>
    /// Constants for the module whose MSG_VAL is "91", matching ActType.ACTTYPE_91. Its session key
    /// text "sk" is also RenrenData.RENREN_SESSION_KEY.
    /// </summary>
    public class Plat91Data : MsgCmdData
    {
        public const string MSG_VAL = "91";

        public const string Plat91_SESSIONKEY = "sk";

        public const string DATA = "data";

        public const string UID = "uid";
    }

    /// <summary>
    /// Has no MSG_VAL of its own; PayConst.CMD_17VEE and MsgCmdData.FROM_PLAT_ANDR_17VEE hold the
    /// related command and platform codes. RESULT_STR "rs" has the same text as
    /// PayConst.RET_STATUS.
    /// </summary>
    public class Plat17VEEData : MsgCmdData
    {
        public const string MEMO = "memo"; //商品的描述
        public const string SUBJECT = "subject"; //商品的名称
        public const string ORDER_INFO = "order_info";

        public const string RESULT_STR = "rs";
    }

    /// <summary>
    /// Shared key names for platform login modules; PlgData derives from it and so reaches these as
    /// well as everything in MsgCmdData, two levels up.
    /// </summary>
    public class BasePlat : MsgCmdData
    {
        public const string LOGIN = "login";
        public const string UID = "uid";
        public const string DATA = "data";

        /// <summary>
        /// SHOP_PAY and GET_COOKIE have the same texts as RenrenData.RENREN_OPENPAY and
        /// RENREN_GET_COOKIE, and GET_COOKIE is PascalCase, so comparisons must keep its case.
        /// </summary>
        public const string SHOP_PAY = "openPay";

        public const string GET_COOKIE = "GetCookie";
    }

    /// <summary>
    /// Module whose MSG_VAL "plg" matches ActType.ACTTYPE_PLG; LOGIN, UID and DATA come from
    /// BasePlat.
    /// </summary>
    public class PlgData : BasePlat
    {
        public const string MSG_VAL = "plg";

        /// <summary>
        /// PascalCase command names, compared case-sensitively like BasePlat.GET_COOKIE.
        /// </summary>
        public const string CALL_FRDS = "CallFrds";
        public const string BACK_FRDS = "BackFrds";

        /// <summary>
        /// S_KEY "session_key" has the same text as RenrenData.SESSION_KEY.
        /// </summary>
        public const string SECURE = "secure";
        public const string OWNER = "owner";
        public const string S_ID = "session_id";
        public const string S_KEY = "session_key";

        /// <summary>
        /// Profile field keys; MALE is the only value defined for SEX here.
        /// </summary>
        public const string SEX = "gender";
        public const string BIRTH = "birthdate";
        public const string PIC = "thumbnailurl";

        public const string F_NAME = "firstname";
        public const string L_NAME = "lastname";

        public const string MALE = "male";


    }

    /// <summary>
    /// Module whose MSG_VAL "rr" matches ActType.ACTTYPE_RENREN. Its commands "1", "2" and "3" are
    /// strings; SinaData reuses "1" and "3" with matching names.
    /// </summary>
    public class RenrenData : MsgCmdData
    {
        public const string MSG_VAL = "rr";

        public const string CMD_GET_SIG = "1";
        public const string CMD_GET_TOKEN = "2";

        // 获取订单号
        public const string CMD_GET_ORDER_ID = "3";


        /// <summary>
        /// RENREN_GET_TOKEN "gt" has the same text as the inherited GET_TYPE, so
        /// RenrenData.GET_TYPE and RenrenData.RENREN_GET_TOKEN address one dictionary entry and
        /// writing either replaces the other.
        /// </summary>
        public const string RENREN_GET_TOKEN = "gt";
        public const string RENREN_SESSION_KEY = "sk";
        public const string RENREN_ACCESS_TOKEN = "at";

        public const string RENREN_PAY = "pay";

        public const string RENREN_OPENPAY = "openPay";

        public const string RENREN_BROWSER = "browser";

        public const string RENREN_GET_COOKIE = "GetCookie";

        public const string RENREN_DATA = "data";
        /// <summary>
        /// SIG here is "sig", unlike SinaData.SIG "signature"; SIG_GET is "sg" in both.
        /// </summary>
        public const string SIG = "sig";
        public const string SIG_GET = "sg";

        /// <summary>
        /// Request parameter names as lower-case snake_case strings; TOKEN "token" is also
        /// SinaData.TOKEN.
        /// </summary>
        public const string TOKEN = "token";
        public const string VER = "v";
        public const string SESSION_KEY = "session_key";
        public const string API_KEY = "api_key";
        public const string APP_ID = "app_id";
        public const string CALL_ID = "call_id";
        public const string FORMAT = "format";

        public const string ORDER_NUMBER = "order_number";

        public const string FIELDS = "fields";

        /// <summary>
        /// UIDS_1 and UIDS_2 are separate keys from UIDS, not indexed forms of it.
        /// </summary>
        public const string UID = "uid";
        public const string UIDS = "uids";
        public const string UIDS_1 = "uids1";
        public const string UIDS_2 = "uids2";
        public const string PAGE = "page";
        public const string COUNT = "count";
        public const string URL = "url";
        public const string ACCESS_TOKEN = "access_token";

        /// <summary>
        /// ITEM_DESC, ORDER_ID and AMOUNT repeat the texts of the SinaData members with the same
        /// names.
        /// </summary>
        public const string ITEM_DESC = "desc";
        public const string ORDER_ID = "order_id";
        public const string AMOUNT = "amount"; //支付金额
        public const string NAME = "name";
    }

    /// <summary>
    /// Module whose MSG_VAL "qq" matches ActType.ACTTYPE_QQ.
    /// </summary>
    public class QQData : MsgCmdData
    {
        public const string MSG_VAL = "qq";

		/// <summary>
		/// Channel names come in pairs, a base name and the same name with "_m", and each pair
		/// member is a distinct value to check.
		/// </summary>
		public const string QQ_ZONE = "qzone";
		public const string QQ_ZONE_M = "qzone_m";
		public const string QQ_PENGYOU = "pengyou";
		public const string QQ_PENGYOU_M = "pengyou_m";

		public const string QQ_QPLUS = "qplus";
		public const string QQ_QPLUS_M = "qplus_m";

		public const string QQ_TAPP = "tapp";
		public const string QQ_TAPP_M = "tapp_m";

		public const string QQ_QQGAME = "qqgame";
		public const string QQ_QQGAME_M = "qqgame_m";


        /// <summary>
        /// Key and value texts for login, purchase result and payload; QQ_DATA "data" is the same
        /// text as several other DATA keys such as BasePlat.DATA.
        /// </summary>
        public const string QQ_LOGON = "lg";

        public const string QQ_BUYOK = "buyok";

        public const string QQ_DATA = "data";

        public const string QQ_OPENID = "openid";
        public const string QQ_OPENKEY = "openkey";
        public const string QQ_PF = "pf";
        public const string QQ_PFKEY = "pfkey";

        /// <summary>
        /// CMD_CHECK_WORD "1" and CMD_BUYGOODS "2" are strings; CONTENT "content" is also
        /// WorldMsgConst.CONTENT and FamilyMsg.CONTENT.
        /// </summary>
        public const string CMD_CHECK_WORD = "1";
        public const string CMD_BUYGOODS = "2";

        public const string CONTENT = "content";
    }

    /// <summary>
    /// Module whose MSG_VAL "360" matches ActType.ACTTYPE_360. MSG_LOGIN "login" equals
    /// BasePlat.LOGIN, and its DATA key "qihoo_data" differs from the DATA keys of the sibling
    /// modules so their payloads do not collide.
    /// </summary>
    public class QiHooData : MsgCmdData
    {
        public const string MSG_VAL = "360";

        public const string MSG_LOGIN = "login";

        public const string DATA = "qihoo_data";

        public const string AUTHOR_CODE = "author_code";
    }

    /// <summary>
    /// Same layout as QiHooData, with MSG_VAL "minu" matching ActType.ACTTYPE_MINU and its own DATA
    /// key "minu_data".
    /// </summary>
    public class MinuData : MsgCmdData
    {
        public const string MSG_VAL = "minu";

        public const string MSG_LOGIN = "login";

        /// <summary>
        /// PascalCase value, compared case-sensitively.
        /// </summary>
        public const string MSG_SWITCH_ACCOUNT = "SwitchAccount";

        public const string DATA = "minu_data";
    }

    /// <summary>
    /// Same layout as QiHooData, with MSG_VAL "huawei" matching ActType.ACTTYPE_HUAWEI and DATA
    /// "huawei_data".
    /// </summary>
    public class HuaWeiData : MsgCmdData
    {
        public const string MSG_VAL = "huawei";

        public const string MSG_LOGIN = "login";

        public const string DATA = "huawei_data";
    }

    /// <summary>
    /// Handshake module; MSG_VAL "h" matches ActType.ACTTYPE_HAND_SHAKE.
    /// </summary>
    public class HandShakeData : MsgCmdData
    {

        public const string MSG_VAL = "h";
        /// <summary>
        /// VERSION "ver" is a distinct key from CookieConst.VERNUM "ver_num".
        /// </summary>
        public const string VERSION = "ver";
        public const string DOWN_ADDR = "da";
        public const string UPD_MSG = "um";

        public const string MSG_ID = "msgid";

        /// <summary>
        /// USE_COOKIE here is a key name and is unrelated to the static flag
        /// CookieConst.USE_COOKIE. Its values use "2" for no, so an empty or "0" value matches
        /// neither USE_COOKIE_YES nor USE_COOKIE_NO.
        /// </summary>
        public const string USE_COOKIE = "use_cookie";
        public const string USE_CACHE = "use_cache";

        public const string USE_COOKIE_YES = "1";
        public const string USE_COOKIE_NO = "2";

        public const string USE_CACHE_YES = "1";
        public const string USE_CACHE_NO = "2";

        /// <summary>
        /// The key text differs from the member name, so code should refer to AMAZON_PAY rather
        /// than retype the string.
        /// </summary>
        public const string AMAZON_PAY = "amozon_pay";
        public const string AMAZON_PAY_YES = "1";
        public const string AMAZON_PAY_NO = "2";

        /// <summary>
        /// Same yes/no convention as USE_COOKIE: "1" yes, "2" no.
        /// </summary>
        public const string IGNORE_ONLINE = "ignore_online";
        public const string IGNORE_ONLINE_YES = "1";
        public const string IGNORE_ONLINE_NO = "2";

        /// <summary>
        /// The value is a fixed base address ending in a slash, so a path appended to it should not
        /// start with one.
        /// </summary>
        public const string CDN_SERVER_URL_KEY = "cdn_server_url";
        public const string CDN_SERVER_URL_VAL = "http://cdn.down-cn.example/"; //cdn加速域名

        /// <summary>
        /// These two keys share text with the inherited ACT_START_TIME and ACT_END_TIME, so
        /// HandShakeData.ACT_SPRING_START_TIME and HandShakeData.ACT_START_TIME write the same
        /// entry. ACT_SPIRNG_FALSE is 2, not 0.
        /// </summary>
        public const string ACT_SPIRNG_VIEW = "act_spring_view"; //是否开启春节活动
        public const int ACT_SPIRNG_YES = 1;
        public const int ACT_SPIRNG_FALSE = 2;
        public const string ACT_SPRING_START_TIME = "act_start_time"; //活动开始时间
        public const string ACT_SPRING_END_TIME = "act_end_time"; //活动结束时间
        public const string ACT_SPRING_START_TIME_VAL = "2015-01-01";
        public const string ACT_SPRING_END_TIME_VAL = "2015-02-15";

        /// <summary>
        /// Unlike ACT_SPIRNG_*, this flag uses 0 for no and 1 for yes.
        /// </summary>
        public const string SHOW_WORLD_MSG = "show_world_msg";  //回复消息是否显示世界聊天广播的开关
        public const int SHOW_WORLD_MSG_NO = 0;
        public const int SHOW_WORLD_MSG_YES = 1;

        /// <summary>
        /// Key names with fixed year-month-day value strings; updating the values requires
        /// rebuilding.
        /// </summary>
        public const string SALE_START_TIME = "sale_start_time"; //首充翻倍活动的开始时间
        public const string SALE_END_TIME = "sale_end_time"; //首充翻倍活动的结束时间
        public const string SALE_START_TIME_VAL = "2015-01-15";
        public const string SALE_END_TIME_VAL = "2015-01-17";

    }

    /// <summary>
    /// MSG_VAL "lo" matches ActType.ACTTYPE_LOGOUT_CMD and is unrelated to the inherited LOGOUT_VAL
    /// "98".
    /// </summary>
    public class LogoutData : MsgCmdData
    {
        public const string MSG_VAL = "lo";
    }

    /// <summary>
    /// Login module; MSG_VAL "l" matches ActType.ACTTYPE_LOGIN_CMD and OppoUserInfo.SEND_MSG_VAL.
    /// </summary>
    public class LoginData : MsgCmdData
    {

        public const string MSG_VAL = "l";
        /// <summary>
        /// One- or two-letter key texts; SEX "us" and NICK "n" match UserData.SEX and
        /// UserData.NICK, while DogData.SEX is "s".
        /// </summary>
        public const string ID = "u";
        public const string PW = "p";
        public const string USER_ID = "ui";
        public const string NICK = "n";
        public const string SEX = "us";
        public const string NUM = "i";
        public const string GAIN = "g";
        public const string RWD = "r";
        public const string TODAY_RWD = "t_r";
        public const string LOGIN_DAYS = "l_d";
        /// <summary>
        /// LOGIN_RAND "login_rand" and CookieConst.COOKIE_LOGIN_RAND "cookie_login_rand" are
        /// different keys.
        /// </summary>
        public const string LOGIN_RAND = "login_rand";

        /// <summary>
        /// RENREN_SESSION_KEY here is "rsk", whereas RenrenData.RENREN_SESSION_KEY is "sk"; the
        /// same member name yields different text depending on the class.
        /// </summary>
        public const string RENREN_SESSION_KEY = "rsk";
        public const string SINA_ACCESS_TOKEN = "sat";

        /// <summary>
        /// LOGIN_ADD_BONE takes "0" or "1", while LOGIN_ADD_BONE_CNT is a separate key and
        /// LOGIN_ADD_BONE_CNT_VAL is an int 2, not a string.
        /// </summary>
        public const string LOGIN_ADD_BONE = "lab";
        public const string LOGIN_ADD_BONE_CNT = "labc";
        public const int LOGIN_ADD_BONE_CNT_VAL = 2;
        public const string LOGIN_ADD_BONE_NONE = "0";
        public const string LOGIN_ADD_BONE_OK = "1";

        /// <summary>
        /// MEID's key text "uqr" does not follow its member name; refer to it through the constant.
        /// </summary>
        public const string MEID = "uqr";
        public const string BIND_SUCC = "bs";




        /// <summary>
        /// TYPE_* values "0" to "2" and CMD_LOGIN/CMD_REG "1"/"2" overlap as text, so a "1" means
        /// TYPE_MEID under LOGIN_TYPE or REG_TYPE but CMD_LOGIN under CMD; the key decides.
        /// </summary>
        public const string LOGIN_TYPE = "lt";
        public const string REG_TYPE = "regt";

        public const string TYPE_NONE = "0";
        public const string TYPE_MEID = "1";
        public const string TYPE_BIND = "2";

        public const string CMD_LOGIN = "1";
        public const string CMD_REG = "2";

        /// <summary>
        /// Failure keys: "lf"/"le" for login, "rf"/"re" for registration, and "lmf" for the MEID
        /// case.
        /// </summary>
        public const string LOGIN_FALSE = "lf";
        public const string LOGIN_ERR = "le";

        public const string LOGIN_MEID_F = "lmf";

        public const string REG_FALSE = "rf";
        public const string REG_ERR = "re";


        /// <summary>
        /// HAS_ACT takes one of the HAS_ACT_* values "1" to "5" as strings; HAS_ACT_CONTENT is a
        /// separate key.
        /// </summary>
        public const string HAS_ACT = "h_a";
        public const string HAS_ACT_CONTENT = "h_a_c";

        public const string HAS_ACT_ALL = "1";

        public const string HAS_ACT_AND = "2";

        public const string HAS_ACT_IPHONE = "3";

        public const string HAS_ACT_MOBILE = "4";

        public const string HAS_ACT_RR = "5";
    }

    /// <summary>
    /// Cookie field names. This class does not derive from MsgCmdData, yet PLATFORM "plat" and
    /// FROM_PLATFORM "fp" match MsgCmdData.PLATFORM and FROM_PLAT, so values carry over between
    /// cookie and message unchanged.
    /// </summary>
    public class CookieConst
    {
        public const string DATA = "cookiedata";
        public const string USER_ID = "user_id";
        public const string COOKIE_USER_ID = "cookie_user_id";
        public const string PLATFORM = "plat";
        public const string FROM_PLATFORM = "fp";
        public const string USER_NAME = "nick_name";

        /// <summary>
        /// These two end in an underscore, unlike the other keys here, which suits use as a prefix
        /// joined to another value rather than as a complete key.
        /// </summary>
        public const string DOG_NAME = "dog_name_";
        public const string DOG_SEX = "dog_sex_";

        public const string MAIN_DOG = "main_dog";

        public const string COOKIE_LOGIN_RAND = "cookie_login_rand";

        /// <summary>
        /// RENREN_NAME has the same text as RenrenPlat.NAME.
        /// </summary>
        public const string RENREN_NAME = "RENREN";

        /// <summary>
        /// VERNUM "ver_num" is a different key from HandShakeData.VERSION "ver".
        /// </summary>
        public const string VERNUM = "ver_num";


        /// <summary>
        /// The only member in this file that is not const: a public static field, true at start and
        /// assignable from anywhere, with one value shared by all readers in the process.
        /// </summary>
        public static bool USE_COOKIE = true;
    }

    /// <summary>
    /// Does not derive from MsgCmdData. WEB "web" and ANDROID "android" equal
    /// PlatformData.PLATFROM_WEB and PLATFROM_ANDR.
    /// </summary>
    public class RenrenPlat
    {
        public const string NAME = "RENREN";
        public const string WEB = "web";
        public const string ANDROID = "android";
        public const string IOS = "ios";
    }

    /// <summary>
    /// Module with payload key DATA "btd"; no MSG_VAL is defined for it.
    /// </summary>
    public class Beauty : MsgCmdData
    {
        public const string DATA = "btd";

        /// <summary>
        /// Single-letter keys; USERID "uid" matches BasePlat.UID, while DOGID "did" differs from
        /// DogData.DOG_ID "di".
        /// </summary>
        public const string NUM = "num";
        public const string TICKET = "t";
        public const string CLOTH = "c";
        public const string ORDER = "o";
        public const string USERID = "uid";
        public const string DOGID = "did";
        public const string NICKNAME = "n";

        // 当前查看的排行榜分页信息
        public const string CMD_AKS_PAGE_INDEX = "p";//[optional]

        // 个人排行信息
        public const string MY_PHB = "mphb";

        // 返回信息类型
        public const string RET_TYPE = "rt";

        //活动未开
        public const string RET_TYPE_NO_OPEN = "1";

        //投票已满1000
        public const string RET_TYPE_TOO_MANY = "2";


        //开始时间
        public const string OPEN_DATE = "od";

        /// <summary>
        /// Fixed year-month-day string paired with OPEN_DATE; changing it requires rebuilding.
        /// </summary>
        public const string OPEN_DATE_VAL = "2012-06-21";

    }

    /// <summary>
    /// User module; MSG_VAL "u" matches ActType.ACTTYPE_USER.
    /// </summary>
    public class UserData : MsgCmdData
    {

        /// <summary>
        /// MSG_VAL and NAME are both "u": one is a value under MSG, the other a key inside the
        /// payload. REQ_CNT "rc" is a different key from SportData.PM_PATH only by class.
        /// </summary>
        public const string MSG_VAL = "u";
        public const string DATA = "d";
        public const string REQ_CNT = "rc";

        /// <summary>
        /// Field keys. LONGIN_TIME and LIVE_TYPE in this class share the text "lt", so writing both
        /// into one dictionary keeps only the last value written.
        /// </summary>
        public const string ID = "i";//u_id
        public const string NAME = "u";//userName
        public const string NICK = "n";
        public const string REAL_NAME = "rn";
        public const string SRC = "src";//注册来源
        public const string SEX = "us";
        public const string PHONE = "p";
        public const string EMAIL = "e";
        public const string ROOM = "r";
        public const string ICON = "img";
        public const string ICON_VER = "iv";
        public const string BOX = "c";
        /// <summary>
        /// Hides the inherited MsgCmdData.PLAT_ID "pt_id"; within UserData and through
        /// ProtocolConstants.UserData.PLAT_ID the key is "pi".
        /// </summary>
        public const string PLAT_ID = "pi";
        public const string POPU = "pp";
        public const string NOTICE = "ntc";
        public const string INTER = "it";
        public const string SIGN = "s";
        public const string BIRTHDAY = "b";//生日
        public const string ADDRESS = "a";//居住地
        public const string CONSTELLATION = "cn";//星座
        public const string LONGIN_TIME = "lt";

        /// <summary>
        /// Command codes "1" to "26", each distinct, compared as strings.
        /// </summary>
        public const string CMD_VST = "1";
        public const string CMD_FRD = "2";
        public const string CMD_NB = "3";
        public const string CMD_ATTR = "4";
        public const string CMD_BE_FRD = "5";
        public const string CMD_UPLOAD = "6";

        public const string CMD_CHK_FRD = "7";
        public const string CMD_DEL_FRD = "8";

        public const string CMD_BASE_INFO = "9";
        public const string CMD_ACCEPT_FRD = "10";

        public const string CMD_NB_INFO = "11";
        public const string CMD_NB_NEW = "12";

        public const string CMD_UPLOAD_PIC = "13"; //用户上传图片
        public const string CMD_LIVE = "14"; //获取生活信息
        public const string CMD_USER = "15"; //获取当前用户的信息
        public const string CMD_FRD_LIVE = "16"; //获取好友照顾

        public const string CMD_CARE_SWIT = "17"; //修改照顾开关
        public const string CMD_CARE_DOG = "18"; //照顾宿主小狗
        public const string CMD_BUTY_PY = "19"; //获取宿主PK榜
        public const string CMD_BUTY_VOTE = "20"; //用嘟嘟投票
        public const string CMD_BUTY_ADD = "21"; //用魅力值投票
        public const string CMD_BUY_VOTE = "22"; //购买魅力票

        public const string CMD_GET_BLACKLIST = "23";//读取黑名单
        public const string CMD_ADD_BLACKLIST = "24";//添加黑名单
        public const string CMD_DEL_BLACKLIST = "25";//删除黑名单
        public const string CMD_UPLOAD_FAMILY = "26";//上传家庭照片

        /// <summary>
        /// Neighbour-browse keys. END_DIR takes END_MIN "l", END_MAX "r" or END_BOTH "lr"; END_BOTH
        /// contains both others, so a Contains("l") test matches END_MIN and END_BOTH alike and
        /// only equality separates the three.
        /// </summary>
        public const string NB_TYPE = "nt";
        public const string NB_CURR = "nc";
        public const string NB_PREV = "np";
        public const string NB_NEXT = "nn";

        public const string END_DIR = "dir";
        public const string END_MIN = "l";
        public const string END_MAX = "r";
        public const string END_BOTH = "lr";

        /// <summary>
        /// UID_MIN and UID_MAX are separate keys, "idi" and "idm".
        /// </summary>
        public const string UID_MIN = "idi";
        public const string UID_MAX = "idm";

        public const string FIRST_VST = "vr";

        public const string PASSER = "ps";

        public const string LIVE_TYPE = "lt";
        public const string FRD_LIVE = "f_live";
        public const string BASE_CALL = "bcall";
        public const string LAST_FRESH_TIME = "lft";

        /// <summary>
        /// CARE_SWIT takes "None", "Friend" or "Lover", capitalized, so lower-case input does not
        /// match under ordinal comparison.
        /// </summary>
        public const string CARE_SWIT = "c_swit";
        public const string CARE_NO = "None";
        public const string CARE_FRD = "Friend";
        public const string CARE_LOVE = "Lover";

        /// <summary>
        /// CARE_DOG is a key; CARE_ON, CARE_OFF, CARE_ALL and CARE_ONLY_ONE are "c_"-prefixed value
        /// strings.
        /// </summary>
        public const string CARE_DOG = "c_dog";
        public const string CARE_ON = "c_on";
        public const string CARE_OFF = "c_off";
        public const string CARE_ALL = "c_all";
        public const string CARE_ONLY_ONE = "c_o_o";

        /// <summary>
        /// BTY_TOP uses "1" for yes and "0" for no, unlike BLACK below, which uses "2" for no.
        /// </summary>
        public const string BUTY_KEY = "b_k";
        public const string BUTY_NUM = "b_n";
        public const string BUTY_TKT = "b_t";

        public const string BTY_TOP = "bty_t";
        public const string BTY_TOP_YES = "1";
        public const string BTY_TOP_NO = "0";

        public const string BLACK = "black";    // 嘟嘟图鉴中的友情和爱情字段
        public const string BLACK_YES = "1"; // （是爱情还是友情表示方式）1是黑名单 2不是黑名单
        public const string BLACK_NO = "2";

    }
    /// <summary>
    /// Money module; MSG_VAL "am" matches ActType.ACTTYPE_MONEY, and DATA "md" matches
    /// CacheConst.MONEY_DATA. The same text is also UserPropAttr.MAIN_DOG, so the two cannot share
    /// one dictionary level.
    /// </summary>
    public class MoneyData : MsgCmdData
    {
        public const string MSG_VAL = "am";
        public const string CMD_GET = "1";
        public const string DATA = "md";
        public const string GAME_MONEY = "gm";
        public const string RMB_MONEY = "rmb";
        public const string ADD_BIND_RMB = "add_bind_rmb";
        public const string BIND_RMB = "bind_rmb";
        /// <summary>
        /// VER "mv" has the same text as ExpData.MAX_VAL; they belong to different modules.
        /// </summary>
        public const string VER = "mv";
        /// <summary>
        /// Sync and add keys: "sgm", "agm" and "arm".
        /// </summary>
        public const string SYNC_GAME_MONEY = "sgm";
        public const string ADD_GAME_MONEY = "agm";

        public const string ADD_RMB_MONEY = "arm";
    }

    /// <summary>
    /// MSG_VAL and ActType.ACTTYPE_WORLD_MSG are both "world_msg"; CMD_GET is "1".
    /// </summary>
    public class WorldMsgConst : MsgCmdData
    {
        public const string MSG_VAL = "world_msg";
        public const string DATA = "world_msg_data";
        public const string CMD_GET = "1";

        public const string ID = "id";
        public const string CONTENT = "content";

    }


    /// <summary>
    /// Mail module; MSG_VAL "em" matches ActType.ACTTYPE_EMAIL, and EMAIL_MSG below is also "em", a
    /// key inside the payload rather than a module value.
    /// </summary>
    public class EmailConst : MsgCmdData
    {
        public const string MSG_VAL = "em";
        public const string DATA = "ed";

        public const string CMD_GET = "1";
        public const string CMD_ADD = "2";
        public const string CMD_DEL = "3";
        public const string CMD_DEL_ALL = "4";

        /// <summary>
        /// RET_TYPE "rt" is the same key text used by many modules; only RET_TYPE_FULL "1" is
        /// defined for it here.
        /// </summary>
        public const string RET_TYPE = "rt";
        public const string RET_TYPE_FULL = "1";

        public const string START_TIME = "st";

        public const string ALL_CNT = "ac";

        /// <summary>
        /// Mail states are ints 1 and 2, with no named zero state.
        /// </summary>
        public const int STATE_EMAIL_NEW = 1;
        public const int STATE_EMAIL_BACK = 2;


        public const string HAS_NEW_EMAIL = "hne";

        /// <summary>
        /// USER_ID "u", T_USER_ID "tu" and STATE "s" match the same-named keys in several other
        /// modules.
        /// </summary>
        public const string USER_ID = "u";
        public const string T_USER_ID = "tu";
        public const string T_USER_NAME = "tn";
        public const string STATE = "s";
        public const string EMAIL_MSG = "em";
    }

    /// <summary>
    /// Reward module; MSG_VAL "rwd" matches ActType.ACTTYPE_RWD. Its TYPE_* ints order differently
    /// from ChestsConst.TYPE_* strings, for example TYPE_ITEM is 4 here but "1" there, so codes
    /// cannot be mapped between the two by number.
    /// </summary>
    public class RwdConst : MsgCmdData
    {
        public const string MSG_VAL = "rwd";
        public const string CMD_OPEN = "1";
        public const string RWD_ID = "r_i";
        public const string SLT_IDX = "si";

        public const int TYPE_GAME_MONEY = 1;
        public const int TYPE_RMB_MONEY = 2;
        public const int TYPE_EXP = 3;
        public const int TYPE_ITEM = 4;
    }

    /// <summary>
    /// Gift module; MSG_VAL "g" matches ActType.ACTTYPE_GIFT.
    /// </summary>
    public class GiftData : MsgCmdData
    {
        public const string MSG_VAL = "g";

        /// <summary>
        /// Command codes "1" to "11" as strings.
        /// </summary>
        public const string CMD_GET = "1";
        public const string CMD_SEND = "2";
        public const string CMD_REC = "3";
        public const string CMD_THKS = "4";
        public const string CMD_THKS_OPEN = "5";

        public const string CMD_ACCEPT = "6";
        public const string CMD_REFUSE = "7";
        public const string CMD_END = "8";
        public const string CMD_CANCEL = "9";
        public const string CMD_SEND_INTER_GB = "10";
        public const string CMD_SEND_INTER_QH = "11";


        /// <summary>
        /// GIFT_CON values run 0 to 8, then 15 and 16; they are ints.
        /// </summary>
        public const int GIFT_CON_0 = 0;
        public const int GIFT_CON_1 = 1;
        public const int GIFT_CON_2 = 2;
        public const int GIFT_CON_3 = 3;
        public const int GIFT_CON_4 = 4; //后面新加的表示送锄地或牧牛的成就赠予
        public const int GIFT_CON_5 = 5; //后面新加的表示宿主节点不同步esc返回的成就赠予
        public const int GIFT_CON_6 = 6; //玩具成就总计达到10次
        public const int GIFT_CON_7 = 7; //抛物线成就总计达到20次
        public const int GIFT_CON_8 = 8; //甩水成就 累计达到10次
        public const int GIFT_CON_15 = 15; //super mario成就 累计达到10次
        public const int GIFT_CON_16 = 16; //马赛克成就 单次负10分


        /// <summary>
        /// RET_TYPE values "1" to "3" as strings.
        /// </summary>
        public const string RET_TYPE = "rt";
        public const string RET_TYPE_CANCEL = "1";

        public const string RET_TYPE_ACCEPT_OTHER = "2";
        public const string RET_TYPE_TAR_FQ = "3";

        public const string DATA = "gd";

        /// <summary>
        /// State ints do not line up with command codes: CMD_ACCEPT is "6" but STATE_ACCEPT is 7,
        /// CMD_END is "8" but STATE_END is 9, and STATE_DONT_OPT 6 has no command. Convert between
        /// them by name, not by number.
        /// </summary>
        public const int STATE_NONE = 0;
        public const int STATE_GIVE = 1;
        public const int STATE_RECEVIED = 2;
        public const int STATE_THKS = 3;
        public const int STATE_THKS_ED = 4;
        public const int STATE_THKS_ED_OPEN = 5;
        public const int STATE_DONT_OPT = 6;

        public const int STATE_ACCEPT = 7;
        public const int STATE_REFUSE = 8;
        public const int STATE_END = 9;
        public const int STATE_INTER_GIFT = 10;
        public const int STATE_INTER_GIFT_QH = 11;

        /// <summary>
        /// Payload keys; USER_ID "u", ITEM_ID "i" and STATE "s" reuse texts found in several other
        /// modules.
        /// </summary>
        public const string USER_ID = "u";
        public const string FROM_USER_ID = "fu";//奖励来源id
        public const string FROM_USER_NAME = "fn";//奖励来源名称
        public const string ITEM_ID = "i";//内容ID
        public const string ITEM_NAME = "in";//内容名称
        public const string SEND_MSG = "sm"; //赠予相关信息
        public const string STATE = "s"; //是否已经赠予
        public const string PARAM = "gp";
    }

    /// <summary>
    /// Card record keys with payload DATA "dcd"; no MSG_VAL is defined here.
    /// </summary>
    public class DogCardAttr : MsgCmdData
    {
        public const string DATA = "dcd";
        public const string USER_ID = "u";
        public const string ITEM_ID = "i";
        public const string EXPIRE = "e";
    }

    /// <summary>
    /// DATA "cared" differs from DogData.CARE_DATA "dcared". CMD codes "1" to "4" are strings.
    /// </summary>
    public class CareAttrName : MsgCmdData
    {
        public const string DATA = "cared";

        public const string CMD_GET = "1";
        public const string CMD_CARE = "2";
        public const string CMD_GET_BACK = "3";
        public const string CMD_SEND_BACK = "4";

        public const string USER_ID = "u";
        public const string T_USER_ID = "tu";
        public const string T_DOG_ID = "tdi";
        public const string CLOTHES = "clothes";
    }

    /// <summary>
    /// Dog module; MSG_VAL "d" matches ActType.ACTTYPE_DOG and has the same text as UserData.DATA
    /// and CacheConst.USER_DATA, which are key names.
    /// </summary>
    public class DogData : MsgCmdData
    {
        public const string MSG_VAL = "d";
        /// <summary>
        /// Command codes "1" to "4" and "9" to "20" as strings, each distinct within the class.
        /// </summary>
        public const string CMD_ADOPT = "1";
        public const string CMD_UPD = "2";
        public const string CMD_ADD = "3";
        public const string CMD_UPD_TIMES = "4";
        public const string CMD_CHK_HEALTH_START = "9";
        public const string CMD_CHK_HEALTH_UPDATE = "10";
        public const string CMD_CHK_HEALTH_END = "11";
        public const string CMD_CHK_PROPS = "12"; //让body检查自身的属性是否都已经满
        public const string CMD_GET_DOG = "13"; //读取另外的一只狗（可能是一只狗或者一只胎儿）
        public const string CMD_LOST_BABY = "14"; //胎儿流产
        public const string CMD_CHG_SEX = "15"; //性别转换
        public const string CMD_CHG_NAME = "16"; //改名字
        public const string CMD_GET_SEND_CODE = "17"; //收养
        public const string CMD_ADD_NEW = "18"; //新手宠物
        public const string CMD_STORAGE = "19"; //储物柜
        public const string CMD_STORE_GET = "20"; //提取储物柜物品

        /// <summary>
        /// DOG_KEY "dk" and the target keys "t_u", "t_d" and "t_n"; TreeAttr.WATER_TARGET_ID also
        /// uses "t_u".
        /// </summary>
        public const string UPD_TIMES = "ut";
        public const string DOG_KEY = "dk";//treasure_hunt
        public const string T_USER_ID = "t_u";//target user ID
        public const string T_DOG_ID = "t_d";//target dog ID
        public const string T_DOG_NAME = "t_n";

		/// <summary>
		/// STORE_* ints are codes, not counts: 1, 2, 100 and 200.
		/// </summary>
		public const int STORE_FLOOR_1 = 1;
		public const int STORE_FLOOR_2 = 2;
		public const int STORE_STORE = 100;
		public const int STORE_FAMILY = 200;

        /// <summary>
        /// DATA "dd" matches CacheConst.DOG_DATA; T_DATA and CARE_DATA are distinct keys.
        /// </summary>
        public const string DATA = "dd";
        public const string T_DATA = "t_dd";
        public const string CARE_DATA = "dcared";

        /// <summary>
        /// ID "id" and DOG_ID "di" are separate keys in the same record.
        /// </summary>
        public const string ID = "id";
        public const string USER_ID = "ui";
        public const string DOG_ID = "di";
		public const string STORE = "store";
        public const string NAME = "name";
        public const string TYPE = "t"; //The type of dog,eg:"Oily","Puggle"...
        public const string LEVEL = "lv";
        public const string EXP = "e";
        public const string SEX = "s";
        public const string JOY = "j";
        public const string HEALTH = "h";
        public const string HUNGER = "hu";
        public const string WATER = "w";

        /// <summary>
        /// Each ADD_ key is "a" plus the base key and each SUB_ key below is "sub" plus it: HUNGER
        /// "hu" gives ADD_HUNGER "ahu" and SUB_HUNGER "subhu", CLEAN "c" gives "ac" and "subc". A
        /// new stat should keep this pattern and avoid texts already in use.
        /// </summary>
        public const string CLEAN = "c";
        public const string ADD_JOY = "aj";
        public const string ADD_HEALTH = "ah";
        public const string ADD_HUNGER = "ahu";
        public const string ADD_WATER = "aw";
        public const string ADD_CLEAN = "ac";

        public const string SUB_HEALTH = "subh";
        public const string SUB_HUNGER = "subhu";
        public const string SUB_WATER = "subw";
        public const string SUB_CLEAN = "subc";
        public const string SUB_JOY = "subj";

        /// <summary>
        /// UPD_PROP "up" has the same text as UserPropAttr.MSG_VAL.
        /// </summary>
        public const string UPD_PROP = "up";//每个key之间的标示
        public const string FIRST_SICK = "fs";

        //以下值添加狗的饥饿值、口渴值、干净值的参数
        public const string TIMES_HUNGER = "th";
        public const string TIMES_WATER = "tw";
        public const string TIMES_CLEAN = "tc";

        /// <summary>
        /// MAX_MONEY "mm", MAX_EXP "me" and MAX_POWER "mp" have the same texts as the matching
        /// UserPropAttr members, as does POWER "p" below.
        /// </summary>
        public const string MAX_MONEY = "mm";
        public const string MAX_EXP = "me"; //狗的最大经验值,狗的经验值要实时更新到服务器,但是非平台玩家的经验值无法更新到服务器
        public const string MAX_CACHE_EXP = "mce"; //缓存经验值上限
        public const string MAX_POWER = "mp"; //玩家最大体力值 根据玩家最大经验值的不同而不同

        public const string POWER = "p"; //玩家体力值
        public const string DATE_SLEEP = "ds";
        public const string BABY_TIME = "bt";
        public const string STOP_ALL_TIME = "sat"; //冻结狗属性的最长时间

        /// <summary>
        /// An int; its unit is not stated in this file.
        /// </summary>
        public const int STOP_MAX_VAL = 1500;

        /// <summary>
        /// BABY_NONE_VAL is one more than BABY_ALL_MIN_VAL, 4321 against 4320.
        /// </summary>
        public const int BABY_ALL_MIN_VAL = 4320; //红色 + 橙色
        public const int BABY_NONE_VAL = 4321; //正常宝宝时间
        /// <summary>
        /// Ascending int thresholds 9, 19 and 29, ten apart; a tiering check should test them from
        /// the smallest up.
        /// </summary>
        public const int DOG_FIRST_MAX = 9;
        public const int DOG_SEC_MAX = 19;
        public const int DOG_THREE_MAX = 29;

		/// <summary>
		/// RELATION_NAME_PREFIX is RELATION plus an underscore, so StartsWith(RELATION) matches
		/// both "rela" and any "rela_…" key; test the prefix first. BabyAttrName.RELATION is also
		/// "rela".
		/// </summary>
		public const string RELATION = "rela";
		public const string RELATION_NAME_PREFIX = "rela_";

        public const string XO_TIME = "xxoot";

        /// <summary>
        /// SEND_CODE "sc" and the BANLV_* keys "blu", "bldi" and "blnm".
        /// </summary>
        public const string SEND_CODE = "sc";
        public const string BANLV_USER_ID = "blu";
		public const string BANLV_DOG_ID = "bldi";
		public const string BANLV_NAME = "blnm";

        /// <summary>
        /// Short key texts kept as they stand; HUNXUE "hx" matches BabyAttrName.HUNXUE.
        /// </summary>
        public const string DX = "dx";

        public const string SKIN = "skin";

        public const string XT = "xt";

        public const string HUNXUE = "hx";

        /// <summary>
        /// CARE_ID "c_i" and CARE_NM "c_n" are keys, separate from CARE_TIME.
        /// </summary>
        public const string CARE_ID = "c_i";
        public const string CARE_NM = "c_n";

        public const string CARE_TIME = "care_time"; //可以照顾其他狗的时间

        public const string USE_ITEM = "use_item"; //换性别时用的道具名称

        /// <summary>
        /// An int amount, not a key.
        /// </summary>
        public const int CHG_SEX_MONEY = 50; //换性别花费的钱
        public const string BROTHER_USER_ID = "brother_user_id"; //结拜大哥的user_id
		public const string BROTHER_DOG_ID = "brother_dog_id"; //结拜大哥的狗ID，平台有效
		public const string BROTHER_DOG_NAME = "brother_dog_name"; //结拜大哥的狗昵称，平台有效

        /// <summary>
        /// BATTLE_PROP is a key; the three BATTLE_ members below are plain-word key texts.
        /// </summary>
        public const string BATTLE_PROP = "battle_prop"; //战斗属性
        public const string BATTLE_STRENGTH = "strength"; //力量
        public const string BATTLE_AGILE = "agile"; //速度
        public const string BATTLE_STAMINA = "stamina"; //体力

        public const string SKILLS = "skills"; //技能
        public const string SKILLS_FIELD = "skills_field"; //可装备技能格子数

        public const string XIAODI_LIST = "xiaodi_list"; //小弟列表

        public const string TODAY_PK_NOTES = "pk_notes"; //今天的PK记录

        /// <summary>
        /// DATA_JSON "dog_data_json" is distinct from MarketMsg.DATA_JSON "data_json".
        /// </summary>
        public const string DATA_JSON = "dog_data_json";

        /// <summary>
        /// GROW ints 0, 1 and 2 with 0 as the default.
        /// </summary>
        public const string GROW = "grow"; //是否成长
        public const int GROW_NONE = 0; //默认，不出现成长对话框
        public const int GROW_YES = 1; //成长
        public const int GROW_NO = 2; //成长未成功不再切换外形

        /// <summary>
        /// FIRST_SEX ints 1 and 2; no zero value is named.
        /// </summary>
        public const string FIRST_SEX = "first_sex"; //开始宠物的性别
        public const int FIRST_SEX_YES = 1; //开始的性别是男
        public const int FIRST_SEX_NO = 2; //开始的性别是女
    }

    /// <summary>
    /// User property module; MSG_VAL "up" matches ActType.ACTTYPE_USER_PROP and DogData.UPD_PROP,
    /// and DATA "upda" matches CacheConst.USER_PROP_DATA.
    /// </summary>
    public class UserPropAttr : MsgCmdData
    {
        public const string MSG_VAL = "up";
        public const string DATA = "upda";
        public const string FRESH_DATA = "fresh_data";

        /// <summary>
        /// Command codes "1" to "9" as strings.
        /// </summary>
        public const string CMD_UPD_POWER = "1";
        public const string CMD_CHG_MAIN = "2";
        public const string CMD_STAR_GETBONE = "3";
        public const string CMD_ADD_LOVE = "4";
        public const string CMD_STAR_SHOW = "5"; //去公共小区领取骨头
        public const string CMD_M_PK = "6"; //用户彼此之间的PK
        public const string CMD_BEAUTY_BUY = "7"; //选美购买票数
        public const string CMD_FRESH_DATA = "8"; //刷新数据
        public const string CMD_BAINIAN = "9"; //拜年邀请

		/// <summary>
		/// FRESH_DATA_TYPE has only the value FRESH_DATA_TYPE_FAMILY "1" defined.
		/// </summary>
		public const string FRESH_DATA_TYPE = "fresh_type";
		public const string FRESH_DATA_TYPE_FAMILY = "1";

        /// <summary>
        /// M_PK takes "1" win, "2" fail or "3" equal as strings.
        /// </summary>
        public const string M_PK = "mpk";
        public const string M_PK_WIN = "1";
        public const string M_PK_FAIL = "2";
        public const string M_PK_EQU = "3";

        /// <summary>
        /// PLATE "p_n" has the same text as MoveHouseAttr.PLAT_NUM.
        /// </summary>
        public const string USER_ID = "u";
        public const string PLATE = "p_n"; //plate_num

        public const string BOOK_PLATE = "bk"; //bookable_num

        //以下参数好友宠物属性
        public const string LEVEL = "lvl";
        /// <summary>
        /// LEVEL above is "lvl", whereas DogData.LEVEL is "lv"; AchieveConst.LV also uses "lvl".
        /// </summary>
        public const string EXP = "exp";
        public const string ADDED_EXP = "add_exp";
        public const string CACHE_ADD_EXP = "cacheaexp";
        /// <summary>
        /// MAIN_DOG "md" has the same text as MoneyData.DATA and CacheConst.MONEY_DATA, so it
        /// cannot share one dictionary level with a money payload.
        /// </summary>
        public const string MAIN_DOG = "md";
        /// <summary>
        /// POWER "p" matches DogData.POWER.
        /// </summary>
        public const string POWER = "p"; //Power
        public const string MAX_POWER = "mp"; //玩家最大体力值 根据玩家最大经验值的不同而不同
        public const string PRE_POWER_MODIFIED = "ppm"; //PREVIOUS POWER MODIFIED TIME
        public const string MAX_MONEY = "mm"; //狗的最大钱数
        public const string MAX_EXP = "me"; //狗的最大经验值,狗的经验值要实时更新到服务器,但是非平台玩家的经验值无法更新到服务器	
        public const string STAR = "star"; //shown DPG DEMO
        public const string LOVE = "love";
        public const string VIP_VAL = "vipv";
        public const string VIP_TEST_LVL = "viptl";
        public const string VIP_TEST_EXPIRE = "vipte";

        /// <summary>
        /// Card keys; CARD_EXP_TYPE takes the ints 1 to 3 defined below, and CARE_TYPE "c_t" is a
        /// separate key.
        /// </summary>
        public const string CARD_FRD_EXPIRE = "cfe";
        public const string CARD_FRD_LFT = "cfl";
        public const string CARD_EXP_EXPIRE = "cexpe";
        public const string CARD_EXP_LFT = "cexpl";
        public const string CARD_EXP_TYPE = "cexpt";
        public const string CARE_TYPE = "c_t";
        public const int CARD_EXP_TYPE_1 = 1;
        public const int CARD_EXP_TYPE_2 = 2;
        public const int CARD_EXP_TYPE_3 = 3;


        /// <summary>
        /// Counter keys; PK_ID "pk_id" and LOTTERY_CNT "ltcnt".
        /// </summary>
        public const string BEAUTY_CNT = "beauty_cnt";
        public const string UGLY_CNT = "ugly_cnt"; //记录丑投票的次数，个数超过3个将不能进行felt boy的免费选美投票
        public const string PK_ID = "pk_id";
        public const string LOTTERY_CNT = "ltcnt"; //lottery count value 幸运刮刮的次数

        /// <summary>
        /// STAR ints 1 to 3 with no zero value named, so an unset 0 matches none of them.
        /// </summary>
        public const int STAR_NO = 1; //No STAR
        public const int STAR_SHOW = 2; //向服务器请求“获取骨头”操作
        public const int STAR_OK = 3; //服务器确认获取骨头操作是否成功


        /// <summary>
        /// COLOR_LEAF "cl" and ADDED_COLOR_LEAF "acl" follow the same "a"-prefix pattern as
        /// DogData's ADD_ keys.
        /// </summary>
        public const string COLOR_LEAF = "cl"; //would can traded to bone
        public const string ADDED_COLOR_LEAF = "acl"; //新增的彩鳞

        /// <summary>
        /// Short key texts whose letters do not follow the member names; refer to them through the
        /// constants.
        /// </summary>
        public const string OUT_USE_TIME_LEFT = "hcm"; //to call happy care div's time machine
        public const string MACHINE_ENERGY = "cme"; // the time machine's current energy
        public const string MACHINE_TOTAL_ENERGY = "mte"; // the time machine's current energy
        public const string OUT_USE_TIME = "out"; //离线托管卡使用的时间
        public const string AUTO_CARE_DOG_FLAG = "acdf"; // Auto Care Dog Flag 0:no 1:yes
        public const string AUTO_CARE_DOG_TIME = "acdt"; //Auto Care Dog Time 自动照顾时间节点
        public const string AUTO_CARE_START_TIME = "acst"; //Auto Care Start time time machine启动时间
        public const string CARD_FOOD_LFT = "cfoodl"; //食物卡剩余数量

		/// <summary>
		/// FAMILY_POST "post" matches FamilyPeople.POST and FamilyPost.POST, and STORAGE_LIMIT
		/// "store_lvl" matches Family.STORE_LVL.
		/// </summary>
		public const string FAMILY_ID = "family_id"; //家庭id
		public const string FAMILY_NAME = "family_name"; //家庭名称
		public const string FAMILY_POST = "post"; //家庭职位
		public const string STORAGE_LIMIT = "store_lvl"; //storage limit
		public const string BAOSHI_CNT = "baoshi_cnt"; // baoshi count
		public const string SUIPIAN_CNT = "suipian_cnt";//suipian count
		public const string GUARD_DOG_ID = "guard_dog_id";//守护小狗id
		/// <summary>
		/// Daily count keys; TODAY_REVOLT_CNT's text uses "fankang" as it stands.
		/// </summary>
		public const string TODAY_BATTLE_CNT = "today_battle_cnt";//对决可挑战次数
		public const string TODAY_CONQUER_CNT = "today_conquer_cnt";//征服可挑战次数
		public const string TODAY_TOWER_CNT = "today_tower_cnt";//试炼可挑战次数
		public const string TODAY_REVOLT_CNT = "today_fankang_cnt";//反抗可挑战次数
    }


    /// <summary>
    /// Record module keys; CMD_GET is "1", no MSG_VAL is defined.
    /// </summary>
    public class BeautyRecodeAttrName : MsgCmdData
    {
        public const string CMD_GET = "1";

        public const string DATA = "beard";
        public const string SESSION = "sess";
        public const string NOW_ID = "ni";
        public const string LVL_USER = "lu";
    }

    /// <summary>
    /// Baby module; MSG_VAL "bb" matches ActType.ACTTYPE_BABY and InterConst.BABY, which is a key.
    /// </summary>
    public class BabyAttrName : MsgCmdData
    {
        public const string MSG_VAL = "bb";
        public const string DATA = "bbd";

        /// <summary>
        /// Command codes "1" to "8" as strings.
        /// </summary>
        public const string CMD_SLT_DOG = "1";
        public const string CMD_SLT_ANOTHER = "2";
        public const string CMD_GET_BABY = "3";
        public const string CMD_INPUT_CODE = "4";
        public const string CMD_AGREE_SEND = "5";
        public const string CMD_REFUSE_SEND = "6";
        public const string CMD_SYS_BK = "7";
        public const string CMD_LATER = "8";

        /// <summary>
        /// States run 0 to 4, then jump to 100 for STATE_SLT_ALL.
        /// </summary>
        public const int STATE_NONE = 0; //无怀孕状态或未使用过怀孕道具
        public const int STATE_SLT_ONE = 1; //被选中
        public const int STATE_SLT_TWO = 2; //被选中了两次
        public const int STATE_SLT_T_ONE = 3;
        public const int STATE_SLT_T_TWO = 4;
        public const int STATE_SLT_ALL = 100; //被选中了小狗怀孕过了

        /// <summary>
        /// USER_ID "u", DOG_ID "di", T_USER_ID "tu" and T_DOG_ID "tdi" match the same-named
        /// InterConst members.
        /// </summary>
        public const string USER_ID = "u";
        public const string DOG_ID = "di";
        public const string T_USER_ID = "tu";
        public const string T_DOG_ID = "tdi";

        public const string DOG_TYPE = "dt";
        public const string DOG_SEX = "ds";
        public const string RELATION = "rela";

        /// <summary>
        /// DOG_CODE "dc" and STATE "s".
        /// </summary>
        public const string DOG_CODE = "dc";
        public const string STATE = "s";

        public const string MATHER_NAME = "mn"; //母亲的名字

        public const string HUNXUE = "hx"; //血统欣赏度
    }

    /// <summary>
    /// Shop module; MSG_VAL "s" matches ActType.ACTTYPE_SHOP. Command numbers do not follow
    /// declaration order: CMD_GET is "3" while CMD_BUY is "1".
    /// </summary>
    public class ShopData : MsgCmdData
    {
        public const string MSG_VAL = "s";

        //shop attribute define
        public const string CMD_GET = "3";
        public const string CMD_BUY = "1";
        public const string CMD_BUY_CACHE = "2";
        public const string CMD_BUY_PETS = "4";

        public const string ID = "i";

        /// <summary>
        /// Signed ints -1, 0 and 1 for previous, current and next page.
        /// </summary>
        public const int TYPE_PRE_PAGE = -1;
        public const int TYPE_CUR_PATE = 0;
        public const int TYPE_NEXT_PAGE = 1;
    }

    /// <summary>
    /// Bag module; MSG_VAL "b" matches ActType.ACTTYPE_BAG and DATA "bd" matches
    /// CacheConst.BAG_DATA.
    /// </summary>
    public class BagData : MsgCmdData
    {
        public const string MSG_VAL = "b";
        public const string DATA = "bd";
        public const string DATA_PARK = "bd_park";

        //shop attribute define
        public const string ID = "i"; //item_id
        /// <summary>
        /// KEY "k" and KEY_ "ii" are different keys despite the similar names.
        /// </summary>
        public const string NUM = "n"; //num
        public const string IDX = "idx";
        public const string KEY = "k"; //key
        public const string POSI = "p"; //shelf position .默认为0

        /// <summary>
        /// Floor and key-position keys; KEY_POSI "ip" and KEY_FLOOR "kf" are separate from POSI "p"
        /// and FLOOR_INDEX "fi".
        /// </summary>
        public const string FLOOR_INDEX = "fi"; //宠物楼的楼层索引，当floor_index = 0 表示地上
        public const string KEY_ = "ii";
        public const string KEY_POSI = "ip"; //
        public const string KEY_FLOOR = "kf";

        /// <summary>
        /// SETTLE_LEFT "sl" and SETTLE_TYPE "st" match SettleData's members of the same names.
        /// </summary>
        public const string COLLECT_MONEY = "cm"; //大屏幕显示所有玩家收获的金币总数
        public const string EXPIRE_TIME = "et"; //the item expired date
        public const string SETTLE_LEFT = "sl"; //与玩具相关
        public const string SETTLE_PASS = "sp"; //与玩具相关
        public const string SETTLE_TYPE = "st"; //与玩具相关
        public const string USE_TARGET = "ut";

        /// <summary>
        /// Command codes "1" to "11" as strings.
        /// </summary>
        public const string CMD_USE = "1"; //use a item
        public const string CMD_DEL = "2"; //delete  a item or some items
        public const string CMD_POSI = "3"; //change the item's position in the shelf
        public const string CMD_ADD = "4"; //used to add a item to the bag inventory
        public const string CMD_GET = "5"; //add a item needs a key
        public const string CMD_NEW = "6";
        public const string CMD_SYNC = "7";
        public const string CMD_PARK = "8";
        public const string CMD_SHAKE = "9";
        public const string CMD_HAVEST = "10"; //打开宠物楼的玩具
        public const string CMD_MAMMON = "11"; //大屏幕显示所有玩家当前挖的金币总数
		
		/// <summary>
		/// ITEM_ID "item_id" and ITEM_IDX "item_idx" differ from ID "i" and IDX "idx" above; both
		/// pairs exist in this class.
		/// </summary>
		public const string ITEM_ID = "item_id";//translate client itemID
		public const string ITEM_IDX = "item_idx";//translate database idx
        public const string ITEM_PATH = "item_p";
        public const string TOTAL_MONEY = "ttlm";
        /// <summary>
        /// DEL_TYPE takes "1" or "2" as strings.
        /// </summary>
        public const string DEL_TYPE = "del_type";
        public const string DEL_TYPE_HOME = "1";
        public const string DEL_TYPE_PARK = "2";

        /// <summary>
        /// T_USER_ID "t_user_id" has the same text as Family.T_USER_ID and BattleMsg.T_USER_ID.
        /// </summary>
        public const string EQUIPE_EXP = "equip_exp";
        public const string T_USER_ID = "t_user_id";

        public const string SHAKE_NUM = "shake";
    }

    /// <summary>
    /// Sport module; MSG_VAL "sp" matches ActType.ACTTYPE_SPORT, and DATA "sd" is also
    /// PayConst.GG_SD.
    /// </summary>
    public class SportData : MsgCmdData
    {
        public const string MSG_VAL = "sp";
        public const string DATA = "sd";

        //以下是本次竞技需要重新生成的数据
        public const string P_CNT = "pc";
        /// <summary>
        /// PM_PATH's text "rc" does not follow its member name; refer to it through the constant.
        /// </summary>
        public const string M_CNT = "mc";
        public const string M_NUM = "mn"; //要与谁进行比赛
        public const string PM_RANK = "pr"; //排名
        public const string PM_PATH = "rc"; //比赛过程

        /// <summary>
        /// B_ keys "bu", "bc" and "bcn".
        /// </summary>
        public const string B_RANK = "bu";
        public const string B_COST = "bc";
        public const string B_COIN = "bcn";

        /// <summary>
        /// Commands "1" to "7": init, random, then play/over pairs, with a single B play command.
        /// </summary>
        public const string CMD_INIT = "1";
        public const string CMD_RDM = "2";
        public const string CMD_P_PLAY = "3";
        public const string CMD_P_OVER = "4";
        public const string CMD_M_PLAY = "5";
        public const string CMD_M_OVER = "6";
        public const string CMD_B_PLAY = "7";

        /// <summary>
        /// RDM_MODE takes "Pract", "Match" or "Bet", capitalized and case-sensitive. The key text
        /// "pm" is also PayConst.PAY_MSG.
        /// </summary>
        public const string RDM_MODE = "pm";
        public const string RDM_P = "Pract";
        public const string RDM_M = "Match";
        public const string RDM_B = "Bet";
    }


    /// <summary>
    /// Settle module; MSG_VAL "st" matches ActType.ACTTYPE_SETTLE and has the same text as this
    /// class's SETTLE_TYPE key, which is a different role.
    /// </summary>
    public class SettleData : MsgCmdData
    {
        public const string MSG_VAL = "st";
        public const string DATA = "stled";

        /// <summary>
        /// RET_TYPE values "1" to "9" as strings.
        /// </summary>
        public const string RET_TYPE = "rt";
        public const string RET_TYPE_COLLECTED = "1";
        public const string RET_TYPE_TIME_NO_REACHED = "2";
        public const string RET_TYPE_NO_POWER = "3";
        public const string RET_TYPE_NO_ENOUGH_GAME_MONEY = "4";
        public const string RET_TYPE_TIME_OUT = "5";
        public const string RET_TYPE_FRESH_TIME = "6";
        public const string RET_TYPE_CANT_COLLECT = "7";
        public const string RET_TYPE_EXPIRE = "8";
        public const string RET_TYPE_DAMAGE = "9";

        /// <summary>
        /// TYPE "t"; SETTLE_LEFT and SETTLE_TYPE match BagData's members of the same names.
        /// </summary>
        public const string USER_ID = "u";
        public const string ITEM_ID = "i";
        public const string ITEM_IDX = "idx";
        public const string TYPE = "t";//0 yarn ball,1 happy machine ; 其他的则根据道具 item但是从shop中得来 而不用结算
        public const string SETTLE_LEFT = "sl"; //after the settle how can value left for this item
        public const string SETTLE_TYPE = "st"; //after the settle how can value left for this item
        public const string COLLECT_NAME = "cn";
        /// <summary>
        /// Command numbers are unrelated to RET_TYPE numbers: CMD_COLLECT is "3" while
        /// RET_TYPE_COLLECTED is "1".
        /// </summary>
        public const string CMD_START = "1";
        public const string CMD_END = "2";
        public const string CMD_COLLECT = "3";
        public const string CMD_UPD = "4";
        public const string CMD_TIMEOUT = "5";
        public const string CMD_COLLECT_NOW = "6";
    }

    /// <summary>
    /// Coin module; MSG_VAL "c" matches ActType.ACTTYPE_COIN and the inherited RTN_CNT text.
    /// </summary>
    public class CoinData : MsgCmdData
    {
        public const string MSG_VAL = "c";

        public const string USER_ID = "u";
        /// <summary>
        /// ITEM_NAME "n" and COIN_VAL "v"; the CMD codes "1" to "3" repeat ExpData's.
        /// </summary>
        public const string ITEM_NAME = "n";
        public const string ITEM_NAME_DOG = "item_name_dog";//和大狗相关的货币
        public const string COIN_VAL = "v";
        public const string CMD_GET = "1";
        public const string CMD_GET_NEW = "2";
        public const string CMD_SYNC = "3";
    }
    /// <summary>
    /// Exp module; MSG_VAL "e" matches ActType.ACTTYPE_EXP.
    /// </summary>
    public class ExpData : MsgCmdData
    {
        public const string MSG_VAL = "e";

        public const string USER_ID = "u";
        public const string EXP_VAL = "v";
        public const string MAX_VAL = "mv";
        /// <summary>
        /// UP_LVL uses "1" for ok and "0" for no.
        /// </summary>
        public const string EXP_TYPE = "t";
        public const string UP_LVL = "ul";
        public const string UP_LVL_OK = "1";
        public const string UP_LVL_NO = "0";

        public const string CMD_GET = "1";
        public const string CMD_GET_NEW = "2";
        public const string CMD_SYNC = "3";
    }

    /// <summary>
    /// Friend commands "1" to "5" with no MSG_VAL; CHK_UIDS "cu" is the key for the check command.
    /// </summary>
    public class FriendData : MsgCmdData
    {
        public const string CMD_ADD = "1";
        public const string CMD_GET = "2";
        public const string CMD_UPD = "3";
        public const string CMD_DEL = "4";
        public const string CMD_CHK = "5"; //check if is friend

        public const string CHK_UIDS = "cu";
    }

    /// <summary>
    /// Message module; MSG_VAL "m" matches ActType.ACTTYPE_MSG and the inherited MSG key text.
    /// </summary>
    public class MsgConstData : MsgCmdData
    {
        public const string MSG_VAL = "m";
        public const string DATA = "msd";
        /// <summary>
        /// Command codes "1" to "5" as strings.
        /// </summary>
        public const string CMD_ADD = "1";
        public const string CMD_GET = "2";
        public const string CMD_UPD = "3";
        public const string CMD_DEL = "4";
        public const string CMD_RESET_MSG_TYPE = "5";

        /// <summary>
        /// Keys; START_TIME "st" is also the text of several other modules' keys.
        /// </summary>
        public const string START_TIME = "st";

        public const string USER_ID = "u";
        public const string FROM_ID = "f";
        public const string TYPE = "t";
        public const string MSG_ID = "i";
        public const string PARAMS = "p";

        /// <summary>
        /// Here "1" means no and "2" means yes, the reverse of HandShakeData's flags, where "1" is
        /// yes.
        /// </summary>
        public const string USE_DRUG = "use_drug";
        public const string USE_DRUG_NO = "1";
        public const string USE_DRUG_YES = "2";

    }

    public class TaskConst : MsgCmdData
    {

        //任务模块的命令
        public const string MSG_VAL = "at";
        /// <summary>
        /// Commands "1" get, "2" update and "3" commit as strings.
        /// </summary>
        public const string CMD_GET = "1";
        public const string CMD_UPD = "2";
        public const string CMD_COMMIT = "3";

        //读取任务列表的返回数据结果
        public const string DATA = "td";
        /// <summary>
        /// DATA above is "td", the same text as CacheConst.TASK_DATA; the task field keys are
        /// single letters, TASK_TYPE "tt" and TASK_DAILY_COMPLETE "dc" excepted.
        /// </summary>
        public const string TASK_TARGET = "t";
        public const string TASK_TYPE = "tt";
        public const string TASK_VAL = "v";
        public const string TASK_ID = "i";
        public const string TASK_RECEIVED = "r";
        public const string TASK_COMPLETE = "c";
        public const string TASK_DAILY_COMPLETE = "dc";

        public const string TASK_PRICE_ITEM = "t_p_i";//提交任务所需要的道具列表
    }

    /// <summary>
    /// Chest module; MSG_VAL "cs" matches ActType.ACTTYPE_CHESTS.
    /// </summary>
    public class ChestsConst : MsgCmdData
    {
        public const string MSG_VAL = "cs";

        public const string CMD_CREATE = "1";
        public const string CMD_OPEN = "2";

        /// <summary>
        /// RET_TYPE values "1" and "2" as strings.
        /// </summary>
        public const string RET_TYPE = "rt";
        public const string RET_TYPE_NO_POWER = "1";
        public const string RET_TYPE_OPENED = "2";

        /// <summary>
        /// DATA "cd" has the same text as PollerConst.CHG_DAY.
        /// </summary>
        public const string DATA = "cd";
        public const string TYPE = "t";
        public const string VAL = "v";
        public const string USER_ID = "u";

        /// <summary>
        /// TYPE values "1" to "6" are strings, unlike RwdConst's int types, and number the same
        /// kinds differently.
        /// </summary>
        public const string TYPE_ITEM = "1";
        public const string TYPE_GAME_MONEY = "2";
        public const string TYPE_RMB_MONEY = "3";
        public const string TYPE_GAME_RMB_MONEY = "4";
        public const string TYPE_FULL_STATE = "5"; //体力值已满的额外奖励 根据道具价值可以估算出该奖励值 1-3个道具
        public const string TYPE_NOTHING = "6"; //什么都不给
    }

    /// <summary>
    /// Achievement module; MSG_VAL "a" matches ActType.ACTTYPE_ACHIEVE.
    /// </summary>
    public class AchieveConst : MsgCmdData
    {
        public const string MSG_VAL = "a";
        public const string DATA = "ad";

        /// <summary>
        /// Command codes "1" to "3" as strings.
        /// </summary>
        public const string CMD_GET = "1";
        public const string CMD_UPD = "2";
        public const string CMD_AWARD_ADD = "3";

        /// <summary>
        /// LV "lvl" matches UserPropAttr.LEVEL; VAL "val" differs from the "v" used for VAL in
        /// ChestsConst and InterConst.
        /// </summary>
        public const string TYPE = "t";
        public const string VAL = "val";
        public const string LV = "lvl";
        public const string NUM = "n"; //第几个成就
        public const string AWARD_COUNT = "ac";
        public const string DATA_AWARD = "aad";
        public const string DESC = "desc";
        public const string ITEM_ID = "i";
        public const string ITEM_INDEX = "idx";
        public const string ITEM_NAME = "ie";
        public const string ITEM_NUM = "im";

        public const string USER_ID = "u";

        /// <summary>
        /// Achievement category keys, all distinct from each other and from the other keys declared
        /// in this class; CHESTS "c" has the same text as the inherited RTN_CNT.
        /// </summary>
        public const string VISIT = "v";
        public const string CLEAR = "cr";
        public const string GIFT = "gif";
        public const string USE_COIN = "uc";
        public const string COLLECT_COIN = "cc";
        public const string COLLECT_OTHER_COIN = "coc";
        public const string SHARE = "shr";
        public const string BUY_CLOTHES = "bc";
        public const string BUY_PAINT = "bp";
        public const string BUY_OUT_PAINT = "bop";
        public const string BALL = "b";
        public const string STROLL = "s";
        public const string HAS_CAT = "hc";
        public const string LV_UP = "lu";
        public const string HAS_FRIEND = "hs";
        public const string CHESTS = "c";

        public const string COLLECT_COIN_ACHIEVE = "cca"; //收集达3万彩鳞的成就赠予
    }

    /// <summary>
    /// Module with MSG_VAL "sh", matching ActType.ACTTYPE_SHIT.
    /// </summary>
    public class ShitConst : MsgCmdData
    {
        public const string MSG_VAL = "sh";
        public const string DATA = "std";

        /// <summary>
        /// Command codes "1" to "5" as strings.
        /// </summary>
        public const string CMD_CREATE = "1";
        public const string CMD_GET = "2";
        public const string CMD_DEL = "3";
        public const string CMD_UPD = "4";
        public const string CMD_DEL_NEW = "5";

        /// <summary>
        /// Only x and z position components are carried, under "px" and "pz".
        /// </summary>
        public const string USER_ID = "u";
        public const string POS_X = "px";
        public const string POS_Z = "pz";
    }

    /// <summary>
    /// Pay module; MSG_VAL "p" matches ActType.ACTTYPE_PAY.
    /// </summary>
    public class PayConst : MsgCmdData
    {
        public const string MSG_VAL = "p";

        public const string MSG_PAY_SUCCESS = "pay_success"; //普通的游戏支付成功的广播
        public const string MSG_UNACT_DARK = "uactdark"; //获得通知后解封
        public const string MSG_YL_PAY = "ylpay"; //银联支付
        public const string MSG_GG_PAY = "gg_pay"; //google token
        public const string MSG_CHOOSE = "choose"; //选择框:(目前的通道：支付宝 银联卡 QQ wallet phone 黑ል支付)

        /// <summary>
        /// PARAM_ITEM_ID and IMTE_ID below are both "itemId", two names for one key.
        /// </summary>
        public const string PARAM_DATA = "data"; //商品dict
        public const string PARAM_ITEM_ID = "itemId"; //商品Id

        /// <summary>
        /// CMD_MSM "mm" has the same text as AndroidPayPlat.MM.
        /// </summary>
        public const string CMD_MSM = "mm"; //mobil mm:和游戏本身直接相关的金额 游戏中直接相关的数据
        /// <summary>
        /// RET_STATUS "rs" matches Plat17VEEData.RESULT_STR; PAY_MSG "pm" matches
        /// SportData.RDM_MODE.
        /// </summary>
        public const string RET_STATUS = "rs";
        public const string PAY_MSG = "pm";
        public const string ITEM_ID = "i";

        /// <summary>
        /// Status codes "1" to "7" as strings.
        /// </summary>
        public const string STATUS_INSERT_PAY = "1";
        public const string STATUS_VERIFY_SUCCESS = "2";
        public const string STATUS_VERIFY_FAIL = "3";
        public const string STATUS_UPD_DB_ERR = "4";
        public const string STATUS_HTTP_SEND_FAIL = "5";
        public const string STATUS_NO_PRODUCT = "6";
        public const string STATUS_VERIFIED = "7";

        /// <summary>
        /// Commands mix digit strings "1" to "5" with letter codes "gg", "kr", "yl" and "17vee", so
        /// they cannot be parsed as numbers as a group.
        /// </summary>
        public const string CMD_APPSTORE = "1";
        public const string CMD_RENREN = "2";
        public const string CMD_ALIPAY = "3"; //支付宝
        public const string CMD_GEN_ORDER = "4"; //生成充值订单 保存到服务器上面 下次启动的时候发送到服务器 或者将手机连接网络时上传到服务器
        public const string CMD_GG = "gg"; //谷歌渠道
        public const string CMD_KR = "kr";
        public const string CMD_YL = "yl"; //银联支付
        public const string CMD_17VEE = "17vee"; //17vee 渠道
        public const string CMD_OPPO = "5"; //OPPO

        /// <summary>
        /// ORDER_ID "order_id" matches SinaData.ORDER_ID and RenrenData.ORDER_ID.
        /// </summary>
        public const string ORDER_ID = "order_id";
        public const string JSON_STR = "json_str";
        public const string PAY_PLAT = "pay_plat";
        public const string PAY_VAL = "pay_val";

        public const string IMTE_ID = "itemId";
        /// <summary>
        /// The YL_ keys all start with "y" and are distinct from each other.
        /// </summary>
        public const string YL_MERCHANT_ORDER_ID = "ymoi";
        public const string YL_MERCHANT_ORDER_TIME = "ymot";
        public const string YL_MERCHANT_ORDER_AMT = "ymoa";
        public const string YL_MERCHANT_ORDER_DEC = "ymod";
        public const string YL_TRANS_TIMEOUT = "ytt";
        public const string YL_LANCH_PAY_REQ_DATA = "ylprd";

        /// <summary>
        /// GG_SD "sd" has the same text as SportData.DATA and GG_ST "st" the same as
        /// SettleData.MSG_VAL.
        /// </summary>
        public const string GG_SD = "sd";
        public const string GG_ST = "st";

        /// <summary>
        /// SIGN_KEY "signature" matches SinaData.SIG.
        /// </summary>
        public const string SIGN_KEY = "signature";
        public const string SIGN_DATA_KEY = "sign_data";
        public const string STR_PAY_PATH = "pay/"; //此处不能用"/"信系统判断

        //做的标识判断cmd命令来源的链接地址---和支付相关。
        public const string CMD_PAY_FROM_QQ = "qq";//通过wap的方式生成的分待发货的证据订单.

        /// <summary>
        /// REQ_TYPE has one defined value, REQ_TYPE_CHECK_ORDER "1".
        /// </summary>
        public const string REQ_TYPE = "req_type";
        public const string REQ_TYPE_CHECK_ORDER = "1";//支付宝检查并创建订单
    }

    /// <summary>
    /// Interaction module; MSG_VAL "i" matches ActType.ACTTYPE_INTER and DATA "iad" matches
    /// CacheConst.INTER_DATA.
    /// </summary>
    public class InterConst : MsgCmdData
    {
        public const string MSG_VAL = "i";
        public const string DATA = "iad";

        /// <summary>
        /// Commands "1" to "9" and a separate baby band "100" to "106", all strings.
        /// </summary>
        public const string CMD_GET = "1";
        public const string CMD_UPD = "2";
        public const string CMD_FRESH = "3";
        public const string CMD_REMOVE = "4";
        public const string CMD_GET_ALL = "5";
        public const string CMD_UPD_SUM = "6";
        public const string CMD_GET_NEW = "7";
        public const string CMD_UPD_SUM_NEW = "8";
        public const string CMD_GET_NEW_NEW = "9";

        public const string CMD_BABY_REQ = "100";
        public const string CMD_BABY_ACCEPT = "101";
        public const string CMD_BABY_REFUSE = "102";
        public const string CMD_BABY_RESULT = "103";
        public const string CMD_BABY_CREATE = "104";
        public const string CMD_BABY_NO_RESULT = "105";
        public const string CMD_BABY_ADD_RATE = "106"; //欣赏宿主 使其生孩子几率上升 每次上升10%

        /// <summary>
        /// RET_TYPE values "1" to "6" as strings.
        /// </summary>
        public const string RET_TYPE = "rt";
        public const string RET_TYPE_NO_AIREN = "1"; //没有XO不能生孩子
        public const string RET_TYPE_BABY_HAVE = "2"; //已经在孕期中，不能再生了
        public const string RET_TYPE_BABY_FAIL = "3"; //怀孕失败
        public const string RET_TYPE_ACCPET = "4";
        public const string RET_TYPE_ACCPET_NO = "5";
        public const string RET_TYPE_FIVE = "6";


        /// <summary>
        /// BABY_* ints 1 to 9 in U/T pairs; BABY_NONE is 1, so a default 0 matches none of them.
        /// </summary>
        public const int BABY_NONE = 1;
        public const int BABY_REQ_U_U = 2;
        public const int BABY_REQ_U_T = 3;
        public const int BABY_REQ_T_U = 4;
        public const int BABY_REQ_T_T = 5;
        public const int BABY_ACCEPT_U = 6;
        public const int BABY_ACCEPT_T = 7;
        public const int BABY_HAVE_U = 8;
        public const int BABY_HAVE_T = 9;

        /// <summary>
        /// BABY_SLT_TYPE takes the ints 1 or 2.
        /// </summary>
        public const string BABY_SLT_TYPE = "bst";
        public const int BABY_SLT_TYPE_TA = 1;
        public const int BABY_SLT_TYPE_ME = 2;

        /// <summary>
        /// INTER_OK is 0 and every error code is nonzero (1 to 8 and 10), so a nonzero test
        /// separates success from any listed error.
        /// </summary>
        public const int INTER_OK = 0;
        public const int INTER_ERR_LVL = 1;
        public const int INTER_ERR_LVL_T = 2;
        public const int INTER_ERR_GB = 3;
        public const int INTER_ERR_GB_ING = 4;
        public const int INTER_ERR_GB_ED = 5;
        public const int INTER_ERR_QH = 6;
        public const int INTER_ERR_QH_ING = 7;
        public const int INTER_ERR_QH_ED = 8;
        public const int INTER_ERR_XXOO_REQ = 10;


        /// <summary>
        /// Keys; T_USER_NAME "tn" matches EmailConst.T_USER_NAME.
        /// </summary>
        public const string USER_ID = "u";
        public const string T_USER_ID = "tu";
        public const string T_USER_NAME = "tn";
        public const string INTER_TYPE = "it";
        public const string INTER_ID = "ii";
        public const string VAL = "v";
        public const string OPT_CNT = "oc";
        public const string T_OPT_CNT = "toc";
        public const string REAL_UPD = "ru";

        /// <summary>
        /// IS_MY takes "1" or "2"; the member name IS_MY_TURE is spelled as it stands.
        /// </summary>
        public const string SAME_SEX = "ss";
        public const string IS_TARGET = "ist";
        public const string MSG_ID = "mi";
        public const string MSG_PARAM = "mp";
        public const string IS_MY = "im";
        public const string IS_MY_TURE = "1";
        public const string IS_MY_FALSE = "2";

        public const string DOG_ID = "di";
        public const string T_DOG_ID = "tdi";

        /// <summary>
        /// BABY "bb" is a key here and a module value in BabyAttrName.MSG_VAL.
        /// </summary>
        public const string BABY = "bb";
        public const string XO_CNT = "xc"; //度过xo的次数

        /// <summary>
        /// RATE "rate" and T_IS_BOY "tib" keys.
        /// </summary>
        public const string RATE = "rate";
        public const string T_IS_BOY = "tib";

        /// <summary>
        /// OPT values "0" to "7" as strings; OPT_NONE_ZERO "0" and OPT_NONE "1" are both none
        /// options.
        /// </summary>
        public const string OPT_NONE_ZERO = "0";
        public const string OPT_NONE = "1";
        public const string OPT_REQ_GB = "2";
        public const string OPT_REQ_GB_T = "3";
        public const string OPT_ACCEPT_GB = "4";
        public const string OPT_REQ_QH = "5";
        public const string OPT_REQ_QH_T = "6";
        public const string OPT_ACCEPT_QH = "7";
    }

    /// <summary>
    /// Notice module; MSG_VAL "n" matches ActType.ACTTYPE_NOTICE_USER.
    /// </summary>
    public class NoticeUserConst : MsgCmdData
    {
        public const string MSG_VAL = "n";
        public const string DATA = "nud";
        public const string MY_DATA = "mnud";

        /// <summary>
        /// Command codes "1" to "10" as strings.
        /// </summary>
        public const string CMD_GET = "1";
        public const string CMD_GET_CITY = "2";
        public const string CMD_SEND_CITY = "3";
        public const string CMD_PER = "4";
        public const string CMD_GET_FRD = "5";
        public const string CMD_GET_LOVE = "6";
        public const string CMD_SEND_FRD = "7"; //以前是删除，现在是发送好友消息
        public const string CMD_SEND_LOVE = "8";
        public const string CMD_GET_SYS = "9";
        public const string CMD_SEND_SYS = "10"; //以前是删除，现在是发送爱情消息

        public const int STATE_NONE = 0;//未读状态
        public const int STATE_PER = 1;//单个玩家进行个体通知
        public const int STATE_CITY = 2;//针对居住地的所有玩家进行广播
        public const int STATE_TASK = 3;//新年活动通知 可以自动领取旧的活动奖励
        public const int STATE_FRD = 4;//未删除的友情提醒
        public const int STATE_LOVE = 5;//未删除的爱情提醒

        /// <summary>
        /// Keys; STATE "s" holds one of the STATE_* ints above.
        /// </summary>
        public const string START_TIME = "st";
        public const string USER_ID = "u";
        public const string USER_NAME = "un";
        public const string STATE = "s";
        public const string NOTICE_MSG = "nm"; //广播的消息
    }

    /// <summary>
    /// Poll module; MSG_VAL "pr" matches ActType.ACTTYPE_POLLER and CMD_NEW is "1".
    /// </summary>
    public class PollerConst : MsgCmdData
    {
        public const string MSG_VAL = "pr";
        public const string DATA = "pd";
        public const string CMD_NEW = "1";

        /// <summary>
        /// CHG_DAY "cd" has the same text as ChestsConst.DATA.
        /// </summary>
        public const string CHG_DAY = "cd";
        public const string START_TIME = "st";
    }

    /// <summary>
    /// Ranking module; MSG_VAL "phb" matches ActType.ACTTYPE_PHB.
    /// </summary>
    public class PhbConst : MsgCmdData
    {
        public const string MSG_VAL = "phb";

        // 当前查看的排行榜分页信息
        public const string CMD_AKS_PAGE_INDEX = "p";

        /// <summary>
        /// Two command codes, "1" and "8", as strings.
        /// </summary>
        public const string CMD_GET_PHB = "1";//获取排行版 用uid
        public const string CMD_SEND_CUP_NUM = "8";//发送评比工具数量

        /// <summary>
        /// TYPE_TEST_IN and TYPE_GET_FAMILY are both 4, and TYPE_TEST_GET and TYPE_BEAUTY_CUP are
        /// both 5, so a value alone cannot tell each pair apart and a switch cannot list both of a
        /// pair as cases.
        /// </summary>
        public const int TYPE_LEVEL = 0;//按等级排行
        public const int TYPE_COIN = 1;//按彩鳞排行
        public const int TYPE_RENQI = 2;//按人气排行
        public const int TYPE_LOVE = 3;//按魅力排行
        public const int TYPE_GET_FAMILY = 4;//获取所属家庭排行
        public const int TYPE_BEAUTY_CUP = 5;//获取评比工具排行
        public const int TYPE_TEST_IN = 4;//试炼排行
        public const int TYPE_TEST_GET = 5;//获取试炼排行
		public const int TYPE_GET_BTY = 6;//获取排行版伙伴排行信息
		public const int TYPE_MAX = 8;//获取伙伴最大排行榜数量

        /// <summary>
        /// MY_PHB "mphb" matches Beauty.MY_PHB.
        /// </summary>
        public const string DATA = "dphb";
        public const string MY_PHB = "mphb";
        // 个人排行信息

        public const string USER_ID = "u";

        /// <summary>
        /// PLAT_NUM here is "pn", whereas MoveHouseAttr.PLAT_NUM is "p_n".
        /// </summary>
        public const string PLAT_NUM = "pn"; //平台用户数
        public const string USER_ORDER = "o";

        public const string USER_NICKNAME = "n";

        public const string USER_VALUE = "v";

        public const string ID = "id";

		public const string FNAME = "fname";

        public const string BEAUTY_CUP_NUM = "beauty_cup_num"; //当天评比工具数量
        public const string BEAUTY_CUP_SEND_TIME = "beauty_cup_send_time"; //记录最后一次选美投票时间

    }

    /// <summary>
    /// Move-house module keys with payload DATA "mhd"; no MSG_VAL is defined.
    /// </summary>
    public class MoveHouseAttr : MsgCmdData
    {

        public const string DATA = "mhd";

        /// <summary>
        /// Commands "1" and "2" as strings.
        /// </summary>
        public const string CMD_MOVE = "1"; //open house
        public const string CMD_CANCEL = "2"; //
        /// <summary>
        /// RET_TYPE values "1" to "4" as strings.
        /// </summary>
        public const string RET_TYPE = "rt";
        public const string RET_TYPE_NO_OPEN = "1"; //未开启广告屏幕不能发布
        public const string RET_TYPE_BOOK = "2"; //
        public const string RET_TYPE_HAVE_USER = "3"; //
        public const string RET_TYPE_YOU_BOOKED = "4"; //

        /// <summary>
        /// States start at 1, not 0, so an unset 0 matches no state.
        /// </summary>
        public const int STATE_NONE = 1; //搬迁状态没有开启
        public const int STATE_BOOK = 2; //被预定状态
        public const int STATE_HAVE_USER = 3; //被使用状态
        public const int STATE_BOOKABLE = 4; //可预定状态 和可开启状态是一样的

        /// <summary>
        /// PLAT_NUM "p_n" matches UserPropAttr.PLATE; PRICE "p" and PRICE_TYPE "pt".
        /// </summary>
        public const string PLAT_NUM = "p_n";
        public const string OPEN = "o"; //是否打开搬家屏幕的标记
        public const string USER_ID = "u";
        public const string STATE = "s";

        public const string PRICE = "p";
        public const string PRICE_TYPE = "pt";
    }

    /// <summary>
    /// Skin field keys; single letters. This class does not derive from MsgCmdData.
    /// </summary>
    public class Skin
    {
        public const string BASE_SKIN = "s";
        public const string ALPHA_RATIO = "r";
        public const string A_ALPHA = "a";
        public const string B_ALPHA = "b";
        public const string EYE = "e";
    }

    /// <summary>
    /// Module selector values. Most equal the MSG_VAL of a module class, such as ACTTYPE_BAG and
    /// BagData.MSG_VAL, both "b", so a message can be dispatched by comparing its MSG value against
    /// these.
    /// </summary>
    public class ActType
    {
        public const string ACTTYPE_HAND_SHAKE = "h";
        public const string ACTTYPE_LOGIN_CMD = "l";
        public const string ACTTYPE_LOGOUT_CMD = "lo";
        public const string ACTTYPE_DOG = "d";
        public const string ACTTYPE_USER_PROP = "up";
        public const string ACTTYPE_SHOP = "s"; //商城
        public const string ACTTYPE_BAG = "b"; //背包
        public const string ACTTYPE_SETTLE = "st"; //结算
        public const string ACTTYPE_COIN = "c"; //结算
        /// <summary>
        /// ACTTYPE_USER_DATA "ud" and ACTTYPE_USER "u" are distinct values.
        /// </summary>
        public const string ACTTYPE_USER_DATA = "ud"; //朋友客人那边的数据
        public const string ACTTYPE_USER = "u";
        public const string ACTTYPE_MSG = "m";
        public const string ACTTYPE_TASK = "at";
        public const string ACTTYPE_CHESTS = "cs";
        public const string ACTTYPE_ACHIEVE = "a";
        public const string ACTTYPE_SHIT = "sh";
        public const string ACTTYPE_EXP = "e";
        public const string ACTTYPE_PAY = "p"; //充值
        public const string ACTTYPE_MONEY = "am"; //钱数

        /// <summary>
        /// Channel values equal the MSG_VAL of PlgData, RenrenData, QQData, QiHooData, MinuData,
        /// HuaWeiData, SinaData and Plat91Data.
        /// </summary>
        public const string ACTTYPE_PLG = "plg";
        public const string ACTTYPE_RENREN = "rr";
        public const string ACTTYPE_QQ = "qq";
        public const string ACTTYPE_360 = "360";
        public const string ACTTYPE_MINU = "minu";
        public const string ACTTYPE_HUAWEI = "huawei";
        public const string ACTTYPE_SINA = "xl";
        public const string ACTTYPE_91 = "91";

        public const string ACTTYPE_SPORT = "sp"; //竞技场系统

        public const string ACTTYPE_GIFT = "g"; //赠予系统
        public const string ACTTYPE_EMAIL = "em"; //邮件系统
        public const string ACTTYPE_INTER = "i"; //互动系统
        public const string ACTTYPE_POLLER = "pr"; //轮询协议
        public const string ACTTYPE_NOTICE_USER = "n"; //通知客户端获取对应的消息
        public const string ACTTYPE_RWD = "rwd"; //奖励系统

        public const string ACTTYPE_BABY = "bb"; //宝宝系统

        public const string ACTTYPE_PHB = "phb"; //排行榜系统

        public const string ACTTYPE_CACHE = "cache"; //缓存协议

        /// <summary>
        /// Longer plain-word values; most match a module's MSG_VAL, for example ACTTYPE_FAMILY_LIST
        /// and Family.MSG_VAL, both "familylist".
        /// </summary>
        public const string ACTTYPE_LOTTERY = "loty"; //幸运刮刮乐
        public const string ACTTYPE_TREE = "tree"; //彩虹树
        public const string ACTTYPE_GAME = "game"; //传统游戏
        public const string ACTTYPE_CAREDOG_MACHINE = "acdm"; //自動照顾时间机器
        public const string ACTTYPE_FAMILY_LIST = "familylist"; //家族申请列表
        public const string ACTTYPE_FAMILY_PEOPLE = "familypeople"; //家族成员
        public const string ACTTYPE_FAMILY_MSG = "familymsg"; //家族动态消息
        public const string ACTTYPE_FAMILY_POST = "familypost"; //家族职位管理
        public const string ACTTYPE_BATTLE_MSG = "battlemsg"; //战斗模块
        public const string ACTTYPE_BATTLE_RECD_MSG = "battlemsg_recode"; //战斗模块--观看战斗回放
        public const string ACTTYPE_MARKET = "market"; //交易市场协议
        public const string ACTTYPE_WORLD_MSG = "world_msg"; //跑马灯功能
        public const string ACTTYPE_REGISTER = "register"; //每日登陆领奖系统
        public const string ACTTYPE_RECHARGE_AWARD = "rechargeaward"; //充值翻倍系统
		public const string CHILDREN_ACTIVITY_REGISTER = "childrenregister"; //8.1活动
        public const string ACTTYPE_AUCTION_STREET = "auction_street"; //竞拍文具街
        public const string ACTTYPE_AUCTION = "auction"; //竞拍文具
        public const string ACTTYPE_AUCTION_EMAIL = "auction_email"; //竞拍文具邮件
        public const string TIMELIMIT_ACTIVITY = "timelimit_activity"; //“狂宠欢系统”限时充值活动
    }

    /// <summary>
    /// Pay channel names; the member names alipay and juzi are lower case as they stand. MM "mm"
    /// equals PayConst.CMD_MSM.
    /// </summary>
    public class AndroidPayPlat
    {
        public const string MM = "mm";
        public const string alipay = "alipay";
        public const string juzi = "juzi";
    }

    /// <summary>
    /// Cache upload module. It does not derive from MsgCmdData, so CMD and the other shared keys
    /// must be read from another class; MSG_VAL "cache" matches ActType.ACTTYPE_CACHE.
    /// </summary>
    public class CacheConst
    {
        public const string MSG_VAL = "cache";
        /// <summary>
        /// CMD_UPLOAD_DATA "1" and UPLOAD_DATA_TYPE "udt".
        /// </summary>
        public const string CMD_UPLOAD_DATA = "1";
        public const string DATA = "cached";
        public const string UPLOAD_DATA_TYPE = "udt";
        /// <summary>
        /// These keys reuse the DATA texts of other modules: "md" MoneyData, "d" UserData, "upda"
        /// UserPropAttr, "dd" DogData, "iad" InterConst, "bd" BagData and "td" TaskConst, so a
        /// cached section carries the same key as the live payload.
        /// </summary>
        public const string MONEY_DATA = "md";
        public const string USER_DATA = "d";
        public const string USER_PROP_DATA = "upda";
        public const string DOG_DATA = "dd";
        public const string INTER_DATA = "iad";
        public const string BAG_DATA = "bd";
        public const string BAG_DEL_DATA = "bd_del";
        public const string BAG_POS_DATA = "bd_pos";
        public const string TASK_DATA = "td";
        /// <summary>
        /// FRESH_TIME and FRD_DATA keys.
        /// </summary>
        public const string FRESH_TIME = "fresh_time";
        public const string FRD_DATA = "frdd";
    }

    /// <summary>
    /// Lottery module; MSG_VAL "loty" matches ActType.ACTTYPE_LOTTERY.
    /// </summary>
    public class LotteryData : MsgCmdData
    {

        public const string MSG_VAL = "loty";
        /// <summary>
        /// Command codes "1" to "3" as strings.
        /// </summary>
        public const string CMD_GET = "1";
        public const string CMD_ACT_INIT = "2"; //限时活动开始时候强行全部刷新
        public const string CMD_ACT_GET = "3"; //购买单次之后就立即刷新

        /// <summary>
        /// LOT_TYPE "lt" and the LOT_OUT values use the same "1" coin, "2" bone numbering.
        /// </summary>
        public const string LOT_TYPE = "lt";
        public const string LOT_TYPE_COIN = "1";
        public const string LOT_TYPE_BONE = "2";

        /// <summary>
        /// The key text "lndex" is as written; refer to it through LOTTERY_INDEX.
        /// </summary>
        public const string LOTTERY_INDEX = "lndex";
        public const string LOT_RETURN_TYPE = "rt";

        public const string LOT_OUT_COIN = "1";
        public const string LOT_OUT_BONE = "2";

        public const string DATA = "lottery_data";
    }

    /// <summary>
    /// Tree module; MSG_VAL "tree" matches ActType.ACTTYPE_TREE.
    /// </summary>
    public class TreeAttr : MsgCmdData
    {
        public const string MSG_VAL = "tree";
        /// <summary>
        /// Command codes "1" to "3" as strings.
        /// </summary>
        public const string CMD_WATER = "1";
        public const string CMD_SHAKE = "2";
        public const string CMD_PICK_FRUIT = "3";

        /// <summary>
        /// WATER_TARGET_ID "t_u" matches DogData.T_USER_ID.
        /// </summary>
        public const string WATER_TARGET_ID = "t_u"; //被浇树主人ID
        public const string WATER_TARGET_TREE_DATA = "treedata"; //被浇树数据包

        public const string HISTORY_TOTAL_TIME = "tr_ttl_ts"; //彩虹树累计照顾时间
        public const string TOTAL_TIME = "tr_td_ts"; //今日彩虹树累计时间
        public const string WATER_TO_ME_TIME = "tr_i_td_ts"; //今日别人给自己浇树累计时间

        /// <summary>
        /// RETURN_TYPE values start at "3".
        /// </summary>
        public const string RETURN_TYPE = "rt";
        public const string RETURN_TYPE_OUT_MYSELF = "3"; //彩虹树出界了不能浇自己的树
        public const string RETURN_TYPE_WATERED = "4"; //已经帮别人浇过树了
        public const string RETURN_TYPE_OUT_DRINK = "5"; //浇完自己的树之后不能帮别人浇树

        public const string SHAKED_TREE_OWNER_ID = "stoi"; //被摇树的主人ID
        public const string SHAKE_TREE_TIMES = "s_tr_t"; //摇树次数
        public const string SHAKE_COST_BONE_TIMES = "s_c_b_t"; //摇骨头次数
        public const string SHAKE_TREE_STAGE = "sts"; //摇树的状态，判断是否散花
        public const string SHAKE_GET_DATA = "sgd"; //摇树得到的骨头和彩鳞
        public const string SHAKE_GET_ARRAY = "sga"; //摇树得到骨头和彩鳞的数据包
        public const string WATER_ADD_EXP = "waexp"; //浇树获得的经验值

        /// <summary>
        /// SHAKE_RETURN codes are strings "9", "10" and "11"; ordinal string comparison puts "10"
        /// and "11" before "9", so compare by equality or after parsing.
        /// </summary>
        public const string SHAKE_TREE_TYPE = "stt"; //摇树友情或者爱情都算友情
        public const string SHAKE_RETURN_TYPE = "srt";
        public const string SHAKE_RETURN_NO_WATER = "9";
        public const string SHAKE_RETURN_PROP_NOT_FULL = "10";
        public const string SHAKE_RETURN_FINISH_SHAKE = "11";

        /// <summary>
        /// Fruit keys; FRUIT_TYPE "ft".
        /// </summary>
        public const string FRUIT_OWNER_ID = "foid"; //彩虹果的主人ID
        public const string FRUIT_OWNER_NICK_NAME = "fonn"; //彩虹果的主人昵称
        public const string FRUIT_TYPE = "ft";
        /// <summary>
        /// FRUIT_HAVE_CREATED "FHC" and FRUIT_PICKED "FP" are upper case, while
        /// GOLD_FRUIT_HAVA_CREATED is lower-case "gfhc"; comparisons are case-sensitive.
        /// </summary>
        public const string FRUIT_HAVE_CREATED = "FHC"; //该好友的树上已经出现了彩虹果
        public const string FRUIT_PICKED = "FP"; //彩虹果已经被采摘过
        public const string FRUIT_PICK_START_TIME = "fpst"; //彩虹果开始采摘的时间
        public const string FRUIT_PICK_PLAYER_LIST = "fppl"; //彩虹果包含采摘的玩家列表

        public const string GOLD_FRUIT_HAVA_CREATED = "gfhc";  //彩虹树上出现了彩虹大果
        public const string GOLD_FRUIT_PICKED = "GLFP"; //彩虹大果已被采摘
        public const string GOLD_FRUIT_PICK_TIME = "gfpt"; //彩虹大果可以采摘的时间
        public const string GOLD_FRUIT_PICK_PLAYER_LIST = "gfppl";//彩虹大果包含采摘的玩家列表
        /// <summary>
        /// FRUIT_RETURN_TYPE takes FRUIT_RETURN_PICKED or FRUIT_RETURN_OVER_TIME.
        /// </summary>
        public const string FRUIT_RETURN_TYPE = "frt";
        public const string FRUIT_RETURN_PICKED = "frp";
        public const string FRUIT_RETURN_OVER_TIME = "frot";
    }

    /// <summary>
    /// Mini-game module; MSG_VAL "game" matches ActType.ACTTYPE_GAME.
    /// </summary>
    public class GameAttr : MsgCmdData
    {
        /// <summary>
        /// MSG_CMD "cmd" has the same text as the inherited CMD.
        /// </summary>
        public const string MSG_VAL = "game";
        public const string MSG_CMD = "cmd";
        public const string MSG_TYPE = "msg_type";
        public const string MSG_GET_MONEY = "1";
        public const string MSG_GET_RESULT = "2";

        /// <summary>
        /// Digit strings "1" to "8" are spread across this class's keys and values, and none
        /// repeats within it.
        /// </summary>
        public const string GAME_TYPE = "game_type";
        public const string GAME_TYPE_FRESBEE = "3";
        public const string GAME_TYPE_EAT = "4";

        public const string CLICK_COUNT = "5";
        public const string DOG_RATE = "6";
        /// <summary>
        /// GAME_OWNER_ID "ID_9" and BONE_COUNT "bc_10" carry on that numbering with text prefixes.
        /// </summary>
        public const string GAME_OWNER_ID = "ID_9";
        public const string BONE_COUNT = "bc_10";
        public const string GAME_RESULT = "result";
        public const string GAME_WIN = "7";
        public const string GAME_FAIL = "8";
    }

    /// <summary>
    /// Auto-care module; MSG_VAL "acdm" matches ActType.ACTTYPE_CAREDOG_MACHINE.
    /// </summary>
    public class AutoCareMachine : MsgCmdData
    {
        public const string MSG_VAL = "acdm";
        public const string MSG_CMD = "cmd";
        /// <summary>
        /// MSG_ACTION_TYPE "at" takes values "at_1" to "at_5", each starting with the key text;
        /// "at" is also TaskConst.MSG_VAL and ActType.ACTTYPE_TASK.
        /// </summary>
        public const string MSG_ACTION_TYPE = "at";
        public const string MSG_ADD_ENERGY = "at_1";
        public const string MSG_FULL_PROPTY = "at_2";
        public const string MSG_AUTO_CARE = "at_3";
        public const string MSG_TIME_CARE = "at_4";
        public const string MSG_STOP_CARE = "at_5"; //停止接受托管卡
        /// <summary>
        /// MSG_PAY_BONE "pb" and MSG_CARE_TIME "ct" keys.
        /// </summary>
        public const string MSG_PAY_BONE = "pb";
        public const string MSG_CARE_TIME = "ct";
        public const string RETURN_TYPE = "r_t";//返回服务器的错误信息
        public const string CARE_FAIL = "c_f";//完全照顾失败
    }

    /// <summary>
    /// Family module; MSG_VAL "familylist" matches ActType.ACTTYPE_FAMILY_LIST.
    /// </summary>
    public class Family : MsgCmdData
    {
        public const string MSG_VAL = "familylist";
        public const string DATA = "familyListData";

        public const string CMD_GET = "1";                   //查询家族
        public const string CMD_CREATE = "2";                   //创建家族
        public const string CMD_DEL = "3";                   //删除家族
        public const string CMD_UPD = "4";                   //提升家族等级
        public const string CMD_UPD_CONTRIBUTION = "5";      //更新家族贡献度
        public const string CMD_UPD_DECLARATION = "6";       //更新家族宣言
        public const string CMD_UPD_BULLETIN = "7";          //更新家族告示
        public const string CMD_ADD_MONEY = "8";             //为家族增添资金
        public const string CMD_UPGRADE_LVL = "9";           //升级家族等级
        public const string CMD_UPGRADE_STORE_LVL = "10";    //升级家族仓库等级
        public const string CMD_UPGRADE_SHOP_LVL = "11";     //升级家族商店等级
        public const string CMD_SEARCH = "12";               //搜索家族
        public const string CMD_UPD_STORE_VALS = "13";       //更新当前仓库库存
        public const string CMD_UPD_SHOP_VALS = "14";        //更新当前商店物品
        public const string CMD_ASSIGN_FAMILY = "15";        //转交族长
		public const string CMD_FAMILY_MODIFY_NAME = "16";   // modify family name

        /// <summary>
        /// LEADER_USERID "user_id" has the same text as FamilyPeople.USER_ID, and REQUTST_COUNT
        /// "idx" the same as BagData.IDX.
        /// </summary>
        public const string STORE_VALS = "store_vals";  //仓库中的物品
        public const string SHOP_VALS = "shop_vals";    //商店中的物品
        public const string ID = "id";                  //家族ID
        public const string T_USER_ID = "t_user_id";      //受让族长的user_id
        public const string NAME = "name";              //家族名称
        public const string IMG_VER = "img_ver";        //家族图片ID
        public const string LVL = "level";              //家族等级
        public const string STORE_LVL = "store_lvl";    //仓库等级
        public const string SHOP_LVL = "shop_lvl";      //商店等级
        public const string NUM = "num";                //家族成员数
        public const string PANGMING = "pming";         //当前家族容量上限
        public const string LEADER_USERID = "user_id";       //家族族长ID
        public const string LEADER_NAME = "nick_name";       //家族族长昵称
        public const string MONEY = "money";            //家族可用资金
        public const string CONTRIBUTION = "contribution";  //家族总贡献度
        public const string DELCLARATION = "declaration";   //家族宣言
        public const string BULLETIN = "bulletin";          //家族告示
        public const string REQUTST_COUNT = "idx";          //家族申请人数
        public const string CREATE_TIME = "create_time";    //家族创建时间
        public const string EXPIRE_TIME = "expire_time";    //家族保留期限
        public const string PEOPLE_CNT = "people_cnt";

        /// <summary>
        /// Int costs and level requirements, not keys.
        /// </summary>
        public const int CREATE_RMB_MONEY = 100;    //创建家族所需人民币
        public const int CREATE_GAME_MONEY = 5000;  //创建家族所需游戏币
        public const int CREATE_LVL = 35;           //创建家族所需等级
        public const int ADD_LVL = 20;              //增加家族容量所需等级

        /// <summary>
        /// RET_TYPE is "ret_type" here, not the "rt" used by most modules; its values "1" to "8"
        /// are strings.
        /// </summary>
        public const string RET_TYPE = "ret_type";
        public const string RET_TYPE_NAME_EMPTY = "1";
        public const string RET_TYPE_NAME_EXIT = "2";
        public const string RET_TYPE_MONEY_NOT_ENOUGH = "3";
        public const string RET_TYPE_LVL = "4";
        public const string RET_TYPE_DB_ERR = "5";
        public const string RET_TYPE_ALREAD_FAMILY = "6";
        public const string RET_TYPE_ASSIGN_NOT_MEMBER = "7"; //受让的不是家族的成员
        public const string ET_TYPE_ASSIGN_NOT_HEAD = "8";    //只有族长才有权转交
    }

    /// <summary>
    /// Family member module; MSG_VAL "familypeople" matches ActType.ACTTYPE_FAMILY_PEOPLE.
    /// </summary>
    public class FamilyPeople : MsgCmdData
    {
        public const string MSG_VAL = "familypeople";
        public const string DATA = "familyPeopleData";

        public const string CMD_GET = "1";      //获取家族成员
        public const string CMD_CREATE = "2";   //添加到家族成员 (已从申请名单转入)
        public const string CMD_DEL = "3";      //从家族成员中删除 (Leave,被Fire)
        public const string CMD_GET_ALL = "4";  //列出家族成员
        public const string CMD_AGREE = "5";    //同意加入
        public const string CMD_FIRE = "6";     //族长清退
        public const string CMD_GET_REQ = "7";  //列出等候成员
        public const string CMD_UPD = "8";      //升级副族长
        public const string CMD_REFUSE = "9";   //拒绝加入

        /// <summary>
        /// USER_NAME is "nikename" as written, unlike the "nick_name" used by Family.LEADER_NAME
        /// and FamilyMsg.NICK_NAME.
        /// </summary>
        public const string ID = "id";                  //家族ID
        public const string NAME = "name";              //家族名称
        public const string USER_ID = "user_id";           //玩家user_id
        public const string T_USER_ID = "t_user_id";     //被操作玩家user_id
        public const string USER_NAME = "nikename";     //玩家昵称
        public const string LVL = "level";              //玩家等级
        public const string LINESTATE = "lineState";    //是否在线
        public const string CONTRIBUTION = "contribution";  //贡献度
        public const string POST = "post";                  //职位
    }

    /// <summary>
    /// Family post module; MSG_VAL "familypost" matches ActType.ACTTYPE_FAMILY_POST.
    /// </summary>
    public class FamilyPost : MsgCmdData
    {
        public const string MSG_VAL = "familypost";
        public const string DATA = "familyPostData";

        /// <summary>
        /// Command codes "1" to "4" as strings.
        /// </summary>
        public const string CMD_GET = "1";      //获取家族职位列表
        public const string CMD_CREATE = "2";   //添加家族职位
        public const string CMD_DEL = "3";      //删除家族职位
        public const string CMD_UPD = "4";      //更新职位权限

        /// <summary>
        /// POST "post" holds one of the POST_* ints below.
        /// </summary>
        public const string ID = "id";                  //家族ID
        public const string NAME = "name";              //家族名称
        public const string POST = "post";              //操作玩家的家族职位
        public const string POST_NAME = "post_name";    //职位名称
        public const string POST_LIMIT = "post_limit";          //职位权限

        //post
        public const int POST_FAMILY_HEAD = 100;
        /// <summary>
        /// POST_* ints run 100 to 106 consecutively.
        /// </summary>
        public const int POST_FAMILY_HEAD_VICE = 101;
        public const int POST_FAMILY_PEOPLE_1 = 102;
        public const int POST_FAMILY_PEOPLE_2 = 103;
        public const int POST_FAMILY_PEOPLE_3 = 104;
        public const int POST_FAMILY_NORMAL = 105;
        public const int POST_FAMILY_REQ = 106;

        //post_limit
        public const int POST_LIMIT_NONE = 0;
        /// <summary>
        /// Limits are distinct powers of two, so they combine with bitwise OR and test with AND
        /// without overlap: POST_LIMIT_ADD | POST_LIMIT_DECLARATION is 10, 10 &amp; POST_LIMIT_DEL
        /// is 0, and all eight together make 255.
        /// </summary>
        public const int POST_LIMIT_PROMOTION_DEMOTED = 1;//族长 副族长 编辑编制	大权限 能进入编制界面 且能任命减少副族长和长老的操作
        public const int POST_LIMIT_ADD = 2;//招募申请
        public const int POST_LIMIT_DEL = 4;//开除成员 
        public const int POST_LIMIT_DECLARATION = 8;//更新宣言
        public const int POST_LIMIT_BULLETIN = 16;//编辑族公告
        public const int POST_LIMIT_UP = 32;//捐献 
        public const int POST_LIMIT_PIC = 64;//编辑应援图片
        public const int POST_LIMIT_ITEM_MNG = 128;//道具管理
    }

    /// <summary>
    /// Family message module; MSG_VAL "familymsg" matches ActType.ACTTYPE_FAMILY_MSG.
    /// </summary>
    public class FamilyMsg : MsgCmdData
    {
        public const string MSG_VAL = "familymsg";
        public const string DATA = "familyMsgData";

        /// <summary>
        /// Command codes "1" to "4" as strings.
        /// </summary>
        public const string CMD_GET_OLD = "1";
        public const string CMD_CREATE = "2";   //添加纪录家族动态
        public const string CMD_DEL = "3";
        public const string CMD_GET_NEW = "4";  //获取新家族动态留言

        /// <summary>
        /// TYPE "type" takes the ints TYPE_LEAVE_MSG 1 or TYPE_EVENT 2.
        /// </summary>
        public const string ID = "id";                  //家族ID
        public const string NAME = "name";              //家族名称
        public const string USER_ID = "user_id";           //玩家user_id
        public const string NICK_NAME = "nick_name";        //玩家昵称
        public const string IMG_VER = "img_ver";        //玩家图片
        public const string TYPE = "type";
        public const int TYPE_LEAVE_MSG = 1;
        public const int TYPE_EVENT = 2;
        public const string CONTENT = "content";        //家族动态留言内容
        public const string REQUTST_COUNT = "idx";          //家族申请人数
    }

    /// <summary>
    /// Market module; MSG_VAL "market" matches ActType.ACTTYPE_MARKET.
    /// </summary>
    public class MarketMsg : MsgCmdData
    {
        public const string MSG_VAL = "market";
        public const string DATA = "market_data";

        /// <summary>
        /// Command codes "1" to "7" as strings.
        /// </summary>
        public const string CMD_GET = "1";      //查询物品
        public const string CMD_BUY = "2";      //购买物品
        public const string CMD_ADD = "3";
        public const string CMD_REMOVE = "4";   //剔除市场物品
        public const string CMD_EXPIRED = "5";   //过期市场物品
        public const string CMD_SOLD = "6";   //过期market_id
        public const string CMD_CONTINUE_ADD = "7";   //下架物品继续出售 在所有物品都下架之后 需要将下架的物品强制重新丢入市场 以确保下架的物品不会丢失

        /// <summary>
        /// Market results all start with "0_", so they stay apart from the plain digit codes used
        /// elsewhere.
        /// </summary>
        public const string MONEY_NOT_ENOUGH = "0_1";//玩家金钱不足
        public const string PRICE_HAS_CHANGED = "0_2";//物品价格有变化
        public const string FEE_NOT_ENOUGH = "0_3";//税率不足
        public const string RET_TYPE_NO_THIS_ITEM = "0_4";//市场中无此物品
        public const string RET_TYPE_NO_PERMISSION = "0_5";//权限不足

        /// <summary>
        /// RET_TYPE is "ret_type", as in Family.
        /// </summary>
        public const string RET_TYPE = "ret_type";
        public const string MARKET_TYPE = "market_type";
        public const string OBJ_TYPE = "obj_type";//物品、狗狗或道具
        public const string DATA_JSON = "data_json";
        public const string PRICE = "price";
        public const string PRICE_IS_GOLD = "price_is_gold";//所需货币类型
        public const string TIME_START = "time_start";//上架日期
        public const string TIME_LIMIT = "time_limit";//存在期
        public const string TIME_END = "time_end";//下架日期
        public const string LAST_ADD_TIME = "last_market_add_time";//上次添加至市场时间
        public const string SELLER_ID = "seller_id";//卖家user_id
        public const string SELLER_NAME = "seller_name";//卖家名称
        public const string SELLER_DES = "seller_des";//卖家名称

        /// <summary>
        /// Int page size and per-player listing cap, not keys.
        /// </summary>
        public const int RQ_DATA_COUNT = 30;//每页总数的总数
		public const int USER_MAX_AUC_CNT  = 20; //每个玩家可以上架的物品的总数

    }

	/// <summary>
	/// Module with MSG_VAL "oppo", which has no matching ActType entry.
	/// </summary>
	public class OppoUserInfo : MsgCmdData
	{
		/// <summary>
		/// SEND_MSG_VAL "l" matches LoginData.MSG_VAL, and MSG_CMD "cmd" matches the inherited CMD.
		/// </summary>
		public  const string MSG_VAL = "oppo";
		public const string MSG_CMD = "cmd";
		public const string MSG_CMD_VAL = "oppo_user_data";
		public const string SEND_MSG_VAL = "l";

		/// <summary>
		/// MSG_DATA "data" is the payload key; OPPO_SIGN "BriefUser" is PascalCase.
		/// </summary>
		public const string MSG_DATA = "data";
		public const string OPPO_SIGN = "BriefUser";

		/// <summary>
		/// User field keys in camelCase; USER_ID here is "id".
		/// </summary>
		public const string USER_ID = "id";
		public const string USER_NAME = "name";
		public const string USER_SEX = "sex";
		public const string USER_PROFILE_PICTURE_URL = "profilePictureUrl";
		public const string USER_GAME_BALANCE = "gameBalance"; //游戏余额
		public const string USER_CONSTELLATION = "constellation";//星座

		/// <summary>
		/// OPPO_PAY_SUCCESS "1" and OPPO_PAY_FAIL "2" as strings.
		/// </summary>
		public const string PAY_CMD_VAL = "pay";
		public const string OPPO_PAY_SUCCESS = "1";  //充值成功
		public const string OPPO_PAY_FAIL = "2";	//充值失败
	}

    /// <summary>
    /// Opponent field keys; no MSG_VAL or commands are defined here.
    /// </summary>
    public class PvpData : MsgCmdData
    {
        public const string ENEMY_NAME = "enemy_name";
        public const string ENEMY_CAT_TYPE_ID = "enemy_cat_type_id";
        public const string ENEMY_LEVEL = "enemy_level";
        public const string ENEMY_HP = "enemy_hp";
        public const string ENEMY_EQUIP_PART = "enemy_equip_part";
        public const string ENEMY_EQUIP_ID = "enemy_equip_id";
        public const string ENEMY_EQUIP_LEVEL = "enemy_equip_level";
    }

    /// <summary>
    /// Battle module; MSG_VAL "battlemsg" matches ActType.ACTTYPE_BATTLE_MSG.
    /// </summary>
    public class BattleMsg : MsgCmdData
    {
        public const string MSG_VAL = "battlemsg";

        /// <summary>
        /// Command codes as strings; each is distinct within the class.
        /// </summary>
        public const string CMD_GET_DATA = "1";     //get players all battle data prerequisit(RequestID)
        public const string CMD_REQ_FIGHT = "2";    //request fight prerequisit
        public const string CMD_REQ_COMQUER = "3";  //request battle during pave road task prerequisit
        public const string CMD_REQ_REVOLT = "4";   //request revolt prerequisit
        public const string CMD_REQ_TOWER = "5";   //request tower battle
        public const string CMD_REQ_EXCHANGE = "7"; //replacor
        public const string CMD_REQ_UPGRADE = "8"; //upgrade
        public const string CMD_REQ_USE_ITEM = "9"; //使用提升武器攻击力的道具
        public const string CMD_REQ_PUT_ON_EQUIPMENT = "10"; //穿戴武器
        public const string CMD_REQ_TAKE_OFF_EQUIPMENT = "11"; //卸下武器
        public const string CMD_REQ_PUT_ON_SKILL = "12"; //装备技能
        public const string CMD_REQ_BUY_SKILL_FIELD = "14"; //添加关键格子
        public const string CMD_REQ_SET_GUARD_CAT = "15"; //设置守护宠物
        public const string CMD_REQ_STUDY_SKILL = "16"; //学习技能
        public const string CMD_REQ_XIAODI_INFO = "17"; //查看小弟列表
        public const string CMD_REQ_FREE_XIAODI = "18"; //遣散小弟
        public const string CMD_REQ_USE_SKILL_BOOK = "19"; //使用技能书

        /// <summary>
        /// DATA is "btdata".
        /// </summary>
        public const string DATA = "btdata";

        /// <summary>
        /// Record keys all begin with "recd".
        /// </summary>
        public const string RECD_ID = "recdid";
        public const string RECD_VERSION = "recdver";
        public const string RECD_CHALLENGER = "recdchallenger";
        public const string RECD_VICTORY_GROUP = "recdvictorygp";
        public const string RECD_ORIGINAL_STATE = "recdorgstate";
        public const string RECD_GAME_DATA = "recdgamedata";
        public const string RECD_DATA = "recddata";
        public const string RECD_FRIEND_GROUP = "recdfriendgp";
        public const string RECD_FRIEND_ARRAY_LIST = "recdfrdarylst";
        public const string RECD_ENEMY_GROUP = "recdenmgp";
        public const string RECD_FRIEND_LEADER_NAME = "recdfrdnm";
        public const string RECD_ENEMY_LEADER_NAME = "recdenmnm";
        public const string RECD_CAT_ID = "recdcatid";
        public const string RECD_HP = "recdhp";


        /// <summary>
        /// Turn keys mix lower and camel case, for example "turnDmgDodge" and "turndmgstate", so
        /// comparisons must keep each as written.
        /// </summary>
        public const string TURNS_COUNT = "turncount";
        public const string TURNS_ATTACKER = "turnattacker";
        public const string TURNS_BUFFS = "turnbuffs";
        public const string TURNS_BUFF_DAMAGES = "turnbuffdamages";
        public const string TURNS_ATTACKER_USE_SKILLS = "turnuseskills";
        public const string TURNS_DAMAGES = "turndamages";
        public const string TURNS_INJURE_TAKE_DAMAGE = "turnijtakedamages";
        public const string TURNS_BACK_DAMAGES = "turnBackdamages";
        public const string TURNS_BACK_STATE = "turnbackstate";
        public const string TURNS_DAMAGE_STATE = "turndmgstate";
        public const string TURNS_DAMAGE_STATE_INTERUPT = "turndmgsitrp"; // 中断
        public const string TURNS_DAMAGE_STATE_INTERUPT_DAMAGE = "turnitrpdms";
        public const string TURNS_DAMAGE_STATE_DODGE = "turnDmgDodge";// 闪避
        public const string TURNS_DAMAGE_STATE_HIT = "turnDmgHit";// 攻击
        public const string TURNS_DAMAGE_STATE_PARRYY = "turnDmgParry";  // 招架
        public const string TURNS_DAMAGE_STATE_DOUBLE_HIT = "turnDmgdt"; // 二连击
        public const string TURNS_DAMAGE_STATE_CRITICLE_STRIKE = "turnDamageCriticalStrike"; // 致命一击
        public const string TURNS_DAMAGE_STATE_STRIKE_BACK = "turnDamageStrikeBack"; // 反击
        public const string TURNS_INJURES = "turninjures";
        public const string TURNS_OBSERVER = "turninobserver";
        public const string RECD_AWARD = "btaward";

        /// <summary>
        /// USER_ID here is "btuserid", unlike the "u" or "user_id" of other modules; T_USER_ID
        /// "t_user_id" matches Family.T_USER_ID.
        /// </summary>
        public const string USER_ID = "btuserid";//user_id
        public const string DOG_ID = "dog_id";//dog_id of main dog
        public const string T_USER_ID = "t_user_id";//目标玩家的userid
        public const string T_DOG_ID = "t_dog_id";//目标玩家的主宿的dog_id
        public const string PROPERTY = "t_dog_pro";///目标宿主的属性

        /// <summary>
        /// BATTLE_TYPE values "1" to "6" as strings.
        /// </summary>
        public const string BATTLE_TYPE = "btcbtype";
        public const string BATTLE_TYPE_FIGHT = "1";//request battle during fight prerequisit
        public const string BATTLE_TYPE_COMQUER = "2";//request battle during comqueor prerequisit
        public const string BATTLE_TYPE_COMQUER_MASTER = "3";//request battle during comqueor master level prerequisit
        public const string BATTLE_TYPE_REVOLT = "4";//request battle during revolt prerequisit
        public const string BATTLE_TYPE_GUID = "5";//request battle during guid prerequisit
        public const string BATTLE_TYPE_TOWER = "6";//request battle during test road task prerequisit

        /// <summary>
        /// TAR_SERVANT keys share the "bttst" prefix.
        /// </summary>
        public const string TAR_SERVANT = "bttstid";//剿灭田园宠物id
        public const string TAR_SERVANT_NAME = "bttstnm";//剿灭田园宠物名称
        public const string TAR_SERVANT_GAME_DATA = "bttstgd";//剿灭田园宠物gamedata

        public const string TAR_BOSS_IDX = "bttctidx";//点将数据
        public const string TAR_BOSS_DIFFICULTY = "bttbd";//难度
        public const string BUY_COUNT_TYPE = "btbctp";//购买攻打次数数据字段标识 1.对决 2.征服 3.反抗 4.试炼的购买次数未实现

        public const string EXCHANGE_ITEM_ID = "btexcid";//itemID exchange and replacor

        public const string UPGRADE_ITEM_ID = "btupgrdid";//武器升级的道具id

        public const string ITEM_BAG_INDEX = "btitembgidx"; //武器升级的道具背包index

        public const string USE_STONE_NUM = "btusstnm"; //使用战技精炼石的个数

        public const string UPGRADE_BEFORE_LEVEL = "upgdbl"; //提升之前的等级

        public const string UPGRADE_END_LEVEL = "upgdel"; //提升之后的等级

        public const string UPGRADE_EQUIPMENT_NAME = "upgdeqnm"; //武器的名称

        public const string EQUIPMENT_EXP = "bteqexp"; //武器经验值

        public const string USE_ITEM_ID = "btusitemid"; //使用道具的id

        public const string EQUIPMENT_TARGET = "bteqtar";   //被装备的对象

        public const string EQUIPMENT_SKILL_ID = "bteqsklid";   //穿戴的技能书武器ID

        public const string EQUIPMENT_SKILL_FIELD = "eqsklfld"; //装备技能所在的位置


        /// <summary>
        /// TOWER_CUR_LEVEL "tower_curr_level" as written.
        /// </summary>
        public const string TOWER_CUR_LEVEL = "tower_curr_level";//试炼当前层数

        public const string BROTHER_EXPIRE_TIME = "brother_expire_time";//"剿灭田园宠物"拯救过来的小弟期限"

        /// <summary>
        /// RET_TYPE "ret_type" takes the values "1" to "3" below.
        /// </summary>
        public const string SERVANT_MASTER = "servant_mater"; //主人
        public const string SERVANT_XIAODI = "servant_xiaodi"; //小弟
        public const string RET_TYPE = "ret_type";//[optional] 技能书返回类型

        public const string RET_TYPE_NO_BAOSHI = "1";

        public const string RET_TYPE_NO_ENOUGH_BAOSHI = "2";

        public const string RET_TYPE_CLIENT_BAOSHI_CNT_ZERO = "3";

        //技能作用类型
        public const int INTERRUPT = 1;//中断
        /// <summary>
        /// These skill-effect ints are distinct powers of two, 1 to 16, so they can be combined
        /// with OR and tested with AND: INTERRUPT | HIT is 17, and 17 &amp; DODGE is 0.
        /// </summary>
        public const int DODGE = 2;//闪避
        public const int PARRY = 4;//招架
        public const int STRIKE_BACK = 8;//反击
        public const int HIT = 16;//攻击


    }

    /// <summary>
    /// Battle record module; MSG_VAL "battlemsg_recode" matches ActType.ACTTYPE_BATTLE_RECD_MSG.
    /// </summary>
    public class BattleRecdMsg : MsgCmdData
    {
        public const string MSG_VAL = "battlemsg_recode";
        public const string CMD_GET = "1";                  //获取战斗记录（request ID”
        public const string DATA = "battle_recode_data";    //result data
        public const string USER_ID = "user_id";
        public const string DATA_JSON = "data_json";        //返回的所有用户的最近战斗记录 有序 按时间降序排列
    }

    /// <summary>
    /// Sign-in module; MSG_VAL "register" matches ActType.ACTTYPE_REGISTER.
    /// </summary>
    public class RegisterMsg : MsgCmdData
    {
        public const string MSG_VAL = "register";
        public const string CMD_REFRESH = "1";//进入签到页面
        public const string CMD_GET_AWARD = "2";//监听点击页面事件，并获取对应道具或筹码数量 
        public const string CMD_REGISTER = "3";//记录签到次数

        /// <summary>
        /// DATA_JSON "data_json" is shared with RechargeMsg, ChildrenRegisterMsg, BattleRecdMsg and
        /// MarketMsg; each module's DATA key differs.
        /// </summary>
        public const string DATA = "register_data";
        public const string DATA_JSON = "data_json"; //单个用户对应的签到信息
        public const string USER_ID = "user_id";//签到用户的user_id
        public const string TOTAL_REGISTER_NUM = "total_register_num";//当月总签到次数
        public const string LAST_REG_TIME = "last_reg_time";//上次登陆时间的时间戳（服务器时间戳）
        public const string APPLY_AWARD_ID = "apply_award_id";//申请领取奖励的ID
        public const string RECEIVED_AWARD_ID = "received_award_id";//已经领取的奖励标识['有序序列']
    }

    /// <summary>
    /// Recharge module; MSG_VAL "rechargeaward" matches ActType.ACTTYPE_RECHARGE_AWARD.
    /// </summary>
    public class RechargeMsg : MsgCmdData
    {
        public const string MSG_VAL = "rechargeaward";
        public const string CMD_REFRESH = "1";//获取玩家首充求骨头的数量
        public const string CMD_GET_AWARD = "2";//获取翻倍奖励

        public const string DATA = "recharge_award_data";
        public const string DATA_JSON = "data_json"; //单个用户对应的签到信息
        public const string USER_ID = "user_id";//充值用户的user_id
        public const string CHARGED_BONE_NUM = "charged_bone_num";//玩家充值的骨头总数
        public const string APPLY_AWARD_ID = "apply_award_id";//申请领取奖励的ID
        public const string RECEIVED_AWARD_ID = "received_award_id";//已经领取的奖励标识['有序序列']
    }

    /// <summary>
    /// MSG_VAL "childrenregister" matches ActType.CHILDREN_ACTIVITY_REGISTER.
    /// </summary>
    public class ChildrenRegisterMsg : MsgCmdData
    {
        public const string MSG_VAL = "childrenregister";
        public const string CMD_REFRESH = "1";//进入签到页面
        public const string CMD_REGISTER = "2";//记录签到次数
        public const string CMD_ADDED_REGISTER = "3";//补签
        public const string CMD_REWARD = "4";// 领取奖励
        public const string CMD_JIFEN_REWARD = "5";// 积分兑换奖励
        public const string CMD_CARE_GET_CANDY = "6";// 领取每日可领取的奖励

        public const string DATA = "children_register_data"; //整合每日签到和补签数据
        public const string DATA_JSON = "data_json"; //单个用户对应的签到信息
        public const string USER_ID = "user_id"; //签到用户的user_id
        public const string REGISTERED_DAYS = "registered_days"; //已签到的天数--每日签到
        public const string ADDED_REGISTER_NUM = "added_register_num"; //已补签的天数--补签
        public const string AWARD_ITEM_ID = "award_item_id"; // 合成奖励物品 省略
        public const string LAST_REG_TIME = "last_reg_time"; //上次登陆时间的时间戳（服务器时间戳）
        public const string REWARD_ID = "reward_id"; // 奖励的ID
        public const string REWARD_ITEM_ID = "reward_item_id"; // 奖励
        public const string CANDY_NUM = "candy_num"; // 领取每日可领取的奖励的数量
        public const string JIFEN_REWARD_ID = "jifen_reward_id"; //积分兑换的奖励ID
        public const string POINTS = "jifen"; //积分总数--用于兑换最终奖励
        public const string TODAY_NUM = "today_num"; // 每日可领取的奖励数量
        public const string LAST_FRESH_TIME = "last_fresh_time"; // 上次领取奖励的时间
    }


    /// <summary>
    /// Module whose MSG_VAL "timelimit_activity" matches ActType.TIMELIMIT_ACTIVITY; its DATA_JSON
    /// is "timelimit_data_json", not the shared "data_json".
    /// </summary>
    public class TimelimitActivityMsg : MsgCmdData
    {
        public const string MSG_VAL = "timelimit_activity";
        public const string CMD_REFRESH = "1";//获取玩家首充求骨头的数量
        public const string CMD_REWARD = "2";//领取首充奖励

        public const string DATA = "timelimit_activity_data";
        public const string DATA_JSON = "timelimit_data_json"; //单个用户对应的数据
        public const string USER_ID = "user_id";//充值用户的user_id
        public const string RECHARGE_BONES = "recharge_bones";//玩家充值的骨头总数
        public const string REWARD_ID = "reward_id";//申请领取奖励的ID
    }
}

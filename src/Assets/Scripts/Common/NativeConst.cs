/*
 * String keys, method names and code values for calls between the game and a native layer. Most
 * members are const and compiled into the code that uses them. The few static fields are plain
 * fields that any code can reassign at run time.
 */
using UnityEngine;

public class NativeConst
{
	/// <summary>
	/// These two name a receiving object and method as a pair, so changing one alone breaks the
	/// pairing.
	/// </summary>
	public const string NATIVE_TO_UNITY_OBJ = "Global";
	public const string NATIVE_TO_UNITY_METHOD = "NativeCallBack";
	
	public const string PLAT_IFLYTECK = "android_iflytek";

	public const string KEY_METHOD = "method";
	public const string KEY_PARAM = "param";

	/// <summary>
	/// Each of the four plays a different role: plain call, call with result, JSON call, JSON call
	/// with result.
	/// </summary>
	public const string PLAT_NATIVE_METHOD_VOID = "callNative";//无返回值
	public const string PLAT_NATIVE_METHOD_RET = "callNativeRet";//有返回值
	public const string PLAT_NATIVE_METHOD_JSON_VOID = "callNativeJSON";//json无返回值
	public const string PLAT_NATIVE_METHOD_JSON_RET = "callNativeJSONRet";//json有返回值

	public const string METHOD_TEST = "test";

	/// <summary>
	/// Static and not readonly, so unlike the consts this can be changed while running, and readers
	/// see the current value.
	/// </summary>
	public static string JAVA_PAY_SAVE_FILE_GG_NAME = "gg_pay_1";

	/// <summary>
	/// A shared zero-length array. It holds no elements to change, but the field itself can be
	/// pointed at another array.
	/// </summary>
	public static string[] NATIVE_DFT_PARAM = new string[] { };
	
	public const string METHOD_INIT = "init";
	public const string METHOD_GET_PHOTO = "getPhoto";
	public const string METHOD_GET_MIEI = "getMiei";
	public const string METHOD_GET_SYS_LANGUAGE = "getSysLanguage";
	public const string METHOD_USER_INFO = "userInfo";

	public const string METHOD_HAS_SDCARD = "hasSDCard";

	public const string METHOD_PAY = "pay";
	public const string METHOD_BUY = "buy";
	public const string METHOD_PAY_CHOOSE = "payChoose";
	public const string METHOD_SET_PAY_SAVE_FILE = "setPaySaveFile";
	public const string METHOD_GET_SYS_VER = "getSysVer";
	public const string METHOD_SAVE_TO_ALBUM = "saveToAblum";
	public const string METHOD_GET_TOKEN = "getToken";
	public const string METHOD_FRESH_PAGE = "freshPage";
	public const string METHOD_LOGIN = "login";
	public const string METHOD_LOGOUT = "logout";
	public const string METHOD_RECOVER_MUSIC = "recoverMusic";
	public const string METHOD_EXIT = "exit";
	public const string METHOD_AUTOLOGIN = "autoLogin";
	public const string METHOD_SWITCH_ACCOUNT = "switchAccount";
	public const string METHOD_PLAT_SWITCH_ACCOUNT = "platSwitchAccount";
	public const string METHOD_IS_TOKEN_VALID = "isTokenValid";
	public const string METHOD_PLAT_EXIT = "platExit";
	public const string METHOD_CHECK_COOKIE = "checkCookie";
	public const string METHOD_FRESH_MONEY = "fresh_money";
	public const string METHOD_MAIL_SMS = "mail_sms";

	/// <summary>
	/// The login type key and its four values are static strings, not consts. The values "1" to "4"
	/// are compared as text.
	/// </summary>
	public static string LOGIN_TYPE = "login_type";
	public static string LOGIN_TYPE_GAME_CENTER = "1";
	public static string LOGIN_TYPE_STAND_ALONE = "2";
	public static string LOGIN_TYPE_LOGIN = "3";
	public static string LOGIN_TYPE_SWITCH_ACCOUNT = "4";

	/// <summary>
	/// The sm_ methods come first, and the keys from SMART_IP on name the fields that go with them.
	/// </summary>
	public const string METHOD_SMART_CONNECT = "sm_connect";
	public const string METHOD_SMART_LOGIN = "sm_login";
	public const string METHOD_SMART_JOIN_ROOM = "sm_join_room";
	public const string METHOD_SMART_EXTENSION = "sm_extension";
	public const string METHOD_SMART_EXIT_ROOM = "sm_exit_room";
	public const string METHOD_SMART_DISCONNECT = "sm_disconnect";
	public const string SMART_IP = "ip";
	public const string SMART_PORT = "port";
	public const string SMART_LOGIN_NAME = "login_name";
	public const string SMART_LOGIN_pwd = "login_pwd";
	public const string SMART_ZONE = "zone";

	public const string METHOD_OPEN_SYNTHESIZER = "showSpeechSynthesizer";
	public const string METHOD_OPEN_LISTENER = "OpenListener";//打开录音
	public const string METHOD_READ_RECORD = "readRecord";
	public const string METHOD_CLOSE_SPEECK = "closeSpeeck";
	public const string METHOD_CANCEL_SPEECK = "cancelSpeeck";
	public const string METHOD_SPEECH_SYNTHESIZER = "SpeechSynthesizer";
	
	public const string METHOD_SUBMIT_INFO = "submitInfo";

	public const string METHOD_SHOW_GAME_CENTER = "showGameCenter";
	
	public const string PLATE = "plate";
	public const string HAS_SDCARD_TRUE = "true";
	public const string HAS_SDCARD_FLASE = "false";
	/// <summary>
	/// Pay type codes are the strings "1" to "12", unlike the int PAY_CHOOSE_* codes below, so the
	/// two sets cannot be compared directly.
	/// </summary>
	public const string PAY_TYPE = "pay_type";
	public const string PAY_TYPE_ALI = "1";
	public const string PAY_TYPE_GG = "2";
	public const string PAY_TYPE_IPHONE = "3";
	public const string PAY_TYPE_YL = "4";
	public const string PAY_TYPE_CHOOSE_ALI_YL = "5";
	public const string PAY_TYPE_PINGAN = "6";
	public const string PAY_TYPE_WEB_QQ = "7";
	public const string PAY_TYPE_PLAT_PLUGIN = "8";
	public const string PAY_TYPE_WEB_QQ_PAY = "9";
    public const string PAY_TYPE_YI_DONG = "10";
    public const string PAY_TYPE_DIAN_XIN = "11";
    public const string PAY_TYPE_UNICOM = "12";

    public const string FILE_PATH = "file_path";
	public const string FILE_PARAM = "file_param";
	public const string PAY_CHOOSE = "choose";
	/// <summary>
	/// Int choice codes 0 to 4, kept separate from the string PAY_TYPE_* codes.
	/// </summary>
	public const int PAY_CHOOSE_ALI = 0;
    public const int PAY_CHOOSE_YL = 1;
    public const int PAY_CHOOSE_YI_DONG = 2;
    public const int PAY_CHOOSE_DIAN_XIN = 3;
    public const int PAY_CHOOSE_UNICOM = 4;

    public const string PAY_SIGNATURE = "signature";
	public const string PAY_SIGNED_DATA = "signed_data";
	public const string PAY_SUCCESS = "pay_success";
	public const string TOKEN = "token";
	public const string PLAT_ID = "plat_id";
	public const string ORDER_ID = "order_id";
	public const string TIMESTAMP = "timestamp";
	public const string USER_NAME = "user_name";
	public const string API_KEY = "api_key";
	public const string CM_FLAG = "cm_flag";
	public const string NATFLAG = "natflag";
	public const string SIGN = "sign";
	public const string PAY_SERVER = "pay_server";
	public const string HTTP_SERVER = "http_server";
	public const string DEBUG = "debug";
	public const string LEVEL = "level";
	public const string GENDER = "gender";
	public const string WIDTH = "width";
	public const string HEIGHT = "height";
	public const string ITEM_NAME = "item_name";
	public const string ITEM_DES = "item_des";
	public const string PRICE = "price";
	public const string SYSTEM_LANGUAGE = "sysLanguage";
	/// <summary>
	/// Has the same text, "hasSDCard", as METHOD_HAS_SDCARD, so one string serves as both a method
	/// name and a key.
	/// </summary>
	public const string HAS_SDCARD = "hasSDCard";
	public const string REQ_TIME = "req_time";
	public const string SOUND_KEY = "sound_key";
	public const string SAVE_PATH = "save_path";
	public const string PRODUCT_ID = "product_id";
	public const string ITEM_ID = "item_id";
	public const string TITLE = "title";
	public const string CONTENT = "content";
	public const string OPTIONS = "options";
	public const string TXT_OK = "txt_ok";
	public const string TXT_CANCEL = "txt_cancel";
	public const string TXT_RESET = "txt_reset";
	public const string PAY_URL = "pay_url";
	public const string USER_ID = "user_id";

	public const string YL_LANCH_PAY_REQ_DATA = "yl_lanch_data";
	public const string YL_MERCHANT_ORDER_ID = "yl_order_id";
	public const string YL_MERCHANT_ORDER_TIME = "yl_order_time";


	/// <summary>
	/// Command names for the iflytek platform; the IFLY_* entries below are the field keys used
	/// with them.
	/// </summary>
	public const string CMD_IFLY_SPEEK = "speek";
	public const string CMD_IFLY_CHECK = "check";
	public const string CMD_IFLY_WEATHER = "weather";

	public const string CMD_IFLY_VOLUME_CHANGE = "volumeChange";
	
	public const string IFLY_STATUS = "status";
	public const string IFLY_TEXT = "text";
	public const string IFLY_ARG_VOLUME = "avgVolume";
	public const string IFLY_VOLUME = "volume";

	/// <summary>
	/// Has the same value as METHOD_RECOVER_MUSIC.
	/// </summary>
	public const string RECOVER_MUSIC = "recoverMusic";
}

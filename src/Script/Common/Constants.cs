/*
 * Holds the game's global settings in one static class: compile-time constants, item-ID masks,
 * default tuning values and mutable static fields that the rest of the program reads directly.
 * Three write-only string properties, adoptXml, xml and lConsXml, each parse an XML document and
 * copy each child element's "val" attribute into the matching field. Any field they cover
 * therefore starts at the default written here and is replaced once that XML is assigned.
 * PostParseXml reformats the adopt descriptions, so it needs DOG_DESS to be filled and non-null;
 * GcAdopt later drops the adopt arrays. Start loads the sound switches from stored preferences,
 * and AtlasConstants adds two tab keys.
 */
using System;
using UnityEngine;
using System.Xml;
using System.Globalization;

/// <summary>
/// 常量定义
///</summary>
public class Constants {
	public const float DOUBLE_CLICK_TIME = 0.3f;
	
    public static Vector3 playBallPos = Vector3.zero;
	public static Vector2 defV2 = new Vector2(-1, -1);
	
	public static string encryptKey = "CHANGEME";
	
	public static bool useAssertLevel = false;
	
	public static LayerMask LAYER_ANIMATION = 6;
	public static LayerMask LAYER_BLOCK = 8;
	public static LayerMask LAYER_FLOOR = 9;
	public static LayerMask LAYER_GROUND = 10;
	public static LayerMask LAYER_DRAG = 11;
	public static LayerMask LAYER_DOG = 12;
	public static LayerMask LAYER_ITEM = 13;
	public static LayerMask LAYER_BG = 14;
	public static LayerMask LAYER_SHOP1 = 20;
	public static LayerMask LAYER_SHOP2 = 21;
	public static LayerMask LAYER_CURSOR = 22;
	public static LayerMask LAYER_GIFT = 23;
	public static LayerMask LAYER_TEMP1 = 31;
	public static LayerMask LAYER_TEMP2 = 30;
	public static LayerMask LAYER_TEMP3 = 29;
	public static LayerMask LAYER_SYNC = 28;
	
	public const string STR_BLANK = "";
	public const string CHARSET_UTF8 = "UTF-8";
    public const string CHARSET_DEFAULT = "UTF-8";
    public const float ANIM_CROSS_FADE_TIME = 0.5f;
    public const string AXIS_X = "x" ;
    public const string AXIS_Y = "y" ;
    public const string AXIS_Z = "z" ;
    public const string AXIS_XZ = "xz" ;
    public const string AXIS_XY = "xy" ;
    public const string AXIS_YZ = "yz" ;
    public const string AXIS_XYZ = "xyz" ;
    public const int SORT_ESC = 1;
    public const int SORT_DESC = 0;
    public const float FLOAT_ZERO = 0f;
    public const float FLOAT_ONE = 1f;
    public const int FUNC_INVOKE = 1;
    public const int FUNC_STOP = 2;
    public const int MaxAsyncResourceNumber = 100;
	public const string STR_TRUE = "true";
	public const string STR_FLASE = "false";
	public const string STR_TRUE_VAL = "1";
	
	public const string SEX_BOY = "1";
	public const string SEX_GIRL = "2";
	
	public const string PLAT_RENREN = "renren";
	public const string PLAT_SINA = "sina";
	public const string PLAT_QQ = "qq";
	public const string PLAT_PLG = "plinga";
	
	public const int ANIM_LAYER_DEFAULT = 0;
	public const int ANIM_LAYER_BASE_ANIM = 0;
	public const int ANIM_LAYER_CMD_ANIM = 2;
	
	public const float AI_NO_OPT_TIME = 5; // 无操作超过多少表演切换时间，进入AI
	
	public const float TIME_CHECK_SICK = 3600; // 1小时检测是否得病
	public const float TIME_MINUTE = 1f;
	public const float FRESH_ATTR_TIME = 60f;
	public const float UNIT_HUNGER = 1;
	public const float UNIT_CLEAN = 1;
	public const float UNIT_WARTER = 1;
	public const float UNIT_HAPPY = 1;
	
	public const float TIME_ANIM_CMD = 1; // 动画命令的时间
	
	public const float NEAR_CLIP_PLANNE_DEFAULT = 150;
	public const float NEAR_CLIP_PLANNE_ADD_ITEM = 150;
	public const float NEAR_CLIP_PLANNE_SICK = 120;

	public const string CMD_STATE_TYPE_AI = "1";//自主表演
	public const string CMD_STATE_TYPE_OPT = "2";//操作
	public const string CMD_STATE_TYPE_PARK = "3";//公园表演
	public const string CMD_STATE_TYPE_FACE = "4";//情绪类型
	public const string CMD_STATE_TYPE_RACE = "5";//竞赛类型
	public const string CMD_STATE_TYPE_NEW_ANIM = "6";//最新动画
    public const string CMD_STATE_TYPE_IA = "7";//交互式表演

    public const float NEAR_CLIP_PLANNE_ADD_FRISBEE = 150;
    public const float NEAR_CLIP_PLANNE_CALL = 120;
    public const int RAND_BASE_VAL_SICK = 5000;

    public const int DOG_TYPE_NONE = 0;
    public const int DOG_TYPE_1    = 1; //黑白沙皮
    public const int DOG_TYPE_2    = 2; //萨摩耶
    public const int DOG_TYPE_3    = 3; //金毛
    public const int DOG_TYPE_4    = 4; //阿拉斯加
    public const int DOG_TYPE_5    = 5; //吉娃娃
    public const int DOG_TYPE_6    = 6; //雪纳瑞
    public const int DOG_TYPE_7    = 7; //哈士奇
    public const int DOG_TYPE_8    = 8; //拉布拉多 8种可用
    public const int DOG_TYPE_9    = 9; //金丝熊 蝎子 巨无霸
    public const int DOG_TYPE_10   = 10;
    public const int DOG_TYPE_11   = 11;
    public const int DOG_TYPE_12   = 12;
    public const int DOG_TYPE_13   = 13;
    public const int DOG_TYPE_14   = 14;

    public static bool isDelPrefs = false;
    public static bool isProfile = false;
    public static bool isReAdopt = false;
    public static bool isFest = false;

    /// <summary>
    /// DOG_TYPE_MAX stops at id 8, while DOG_TYPE_ALL_MAX reaches id 14; since DOG_TYPE_NONE is 0,
    /// usable ids run from 1 to one of these limits.
    /// </summary>
    public const int DOG_TYPE_MAX = DOG_TYPE_8;
    public const int DOG_TYPE_ALL_MAX = DOG_TYPE_14;

    /// <summary>
    /// Comma-separated entries, where some entries pair two names with a colon (for example
    /// "sitStart:sitLoop") and others are a single name such as "walk".
    /// </summary>
    public const string CHOOSE_AI = "stand,sitStart:sitLoop,shakehead:stand,fgt:stand,bark:stand,walk,getdownStart:getdownLoop";
    public const string DFT_DOG_TYPE = "BorderCollie";
    public const string DOG_TYPE_SCORPION = "Scorpion";
    public const string DOG_TYPE_MOUSE    = "Mouse";
    public const string DOG_TYPE_BEAR     = "Bear";
    public const string DOG_TYPE_JUN_WANG = "JunWang";
    public const string DOG_TYPE_DOG = "Dog";
    public const string DOG_TYPE_CAT = "Cat";
    public const string DOG_TYPE_MAOLING = "MaoLing";                  
	
    public const int SETTLE_TYPE_NONE = 0;
    public const int RADIUS = 100;

    //game name
    public const string GAME_NAME_DOG = "dog";
    public const string GAME_NAME_CAT = "cat";

    public const string resCfgName = "resCfg";
    public const int XXOO_WAIT_MIN = 120;
    public const int storageOpenLv = 30;

    // 道具类（ID & 0x70000000）与子类（ID & 0x7FF00000）
    public const int ON_BOARD = 0x20000000, ON_ROOM = 0x30000000;  // 可拖进场景使用：玩具、消耗品
    public const int SHOP_DISPEAR = 0x60000000;      // 骨头（充值），详情里不查价格、等级
    /// <summary>
    /// Worked mask example from the rule above: for an ID 0x20512345, ID &amp; 0x7FF00000 =
    /// 0x20500000, which equals this subclass, and ID &amp; 0x70000000 = 0x20000000, which equals
    /// ON_BOARD.
    /// </summary>
    public const int SUB_ItemFollower = 0x20500000;  // 烟花，只能在院子里放
    public const int SUB_ItemStackable = 0x30500000; // 体力道具，显示数量
    public const int PAINT_CLOTH = 0x40400000, PAINT_ICON = 0x40D00000, PAINT_BG = 0x40100000; // 家装：窗帘、墙画、壁纸
    // 公园房屋外观
    public const int HOUSE_DIRECTIONARY = 0x70000000;
    public const int HOUSE_BASE_BASE = 0x70100000;       // 屋顶
    public const int HOUSE_BASE_WALL = 0x70200000;       // 房型（墙）
    public const int HOUSE_TYPE_WINDOW = 0x70300000;     // 窗户
    public const int HOUSE_TYPE_DOOR = 0x70400000;       // 门
    public const int HOUSE_TYPE_DOOR_ID = 0x70500000;    // 门牌
    public const int HOUSE_TYPE_DECORATION = 0x70600000; // 装饰
    public const int HOUSE_TYPE_MATERIAL = 0x70800000;   // 刷墙
    public const int HOUSE_TYPE_ARBORVITAE = 0x70700000; // 篱笆
	
    // 编码和服务端一致不能有下划线
    public static string[] DOG_DESS = new string[]{ "","","","","" };
    /// <summary>
    /// DOG_DESS and DOG_NAMES start as five empty strings and DOG_PRICES as ten prices. adoptXml
    /// replaces each array whole, with its length set by the number of '_'-separated parts, so the
    /// three arrays need not end up the same length.
    /// </summary>
    public static string[] DOG_NAMES = new string[]{ "","","","","" };
    public static int[] DOG_PRICES = new int[]{ 1500,1700,1650,1800,1600,1600,1600,1600,1600,1600 };

    /// <summary>
    /// Seven labels each; textSameSex and textDiffSex share their first five entries and differ
    /// only in the last two.
    /// </summary>
    public static string[] textSameSex = new string[] { 
		LocalLang.UITxtConst.BTNENERMY, 
		LocalLang.UITxtConst.BTNLENGMO, 
		LocalLang.UITxtConst.BTNFRIEND, 
		LocalLang.UITxtConst.BTNHAOYOU, 
		LocalLang.UITxtConst.BTNQINMI,
		LocalLang.UITxtConst.BTNSIDANG, 
		LocalLang.UITxtConst.BTNHAOJIYOU,
			}; // 同性
	
    public static string[] textDiffSex = new string[] { 
		LocalLang.UITxtConst.BTNENERMY, 
		LocalLang.UITxtConst.BTNLENGMO, 
		LocalLang.UITxtConst.BTNFRIEND, 
		LocalLang.UITxtConst.BTNHAOYOU, 
		LocalLang.UITxtConst.BTNQINMI,
		LocalLang.UITxtConst.BTNXIANGLOVE, 
		LocalLang.UITxtConst.BTNLOVER, 
			}; // 异性
	
    // 访客的动画
    public static string[] VISIT_START_ANIM = new string[]{ "stand", "bark", "sit", "t_meet" };

    /// <summary>
    /// Static initialisers run in textual order, so these must stay above CIRCLE_PATH; placed below
    /// it they would still be 0 when the path is built, collapsing the 30°, 45° and 60° points onto
    /// the axes.
    /// </summary>
    private static float VALUE_ANGLE_SIN_60 = Mathf.Sin(60f * Mathf.Deg2Rad);
    private static float VALUE_ANGLE_SIN_45 = Mathf.Sin(45f * Mathf.Deg2Rad);

    /// <summary>
    /// Seventeen points on a radius-100 circle in the XZ plane, going counter-clockwise from +X at
    /// 0°, 30°, 45°, 60°, 90° and so on. For example, the second point is (100·sin60, 0, 50) =
    /// (about 86.6, 0, 50), that is cos30 and sin30 scaled by 100. The last point repeats the
    /// first, closing the loop.
    /// </summary>
    public static Vector3[] CIRCLE_PATH = new Vector3[] {
        new Vector3(100f, 0f, 0f),
        new Vector3(100f * VALUE_ANGLE_SIN_60, 0f, 50f),
        new Vector3(100f * VALUE_ANGLE_SIN_45, 0f, 100f * VALUE_ANGLE_SIN_45),
        new Vector3(50f, 0f, 100f * VALUE_ANGLE_SIN_60),
        new Vector3(0f, 0f, 100f),
        new Vector3(-50f, 0f, 100f * VALUE_ANGLE_SIN_60),
        new Vector3(-100f * VALUE_ANGLE_SIN_45, 0f, 100f * VALUE_ANGLE_SIN_45),
        new Vector3(-100f * VALUE_ANGLE_SIN_60, 0f, 50f),
        new Vector3(-100f, 0f, 0f),
        new Vector3(-100f * VALUE_ANGLE_SIN_60, 0f, -50f),
        new Vector3(-100f * VALUE_ANGLE_SIN_45, 0f, -100f * VALUE_ANGLE_SIN_45),
        new Vector3(-50f, 0f, -100f * VALUE_ANGLE_SIN_60),
        new Vector3(0f, 0f, -100f),
        new Vector3(50f, 0f, -100f * VALUE_ANGLE_SIN_60),
        new Vector3(100f * VALUE_ANGLE_SIN_45, 0f, -100f * VALUE_ANGLE_SIN_45),
        new Vector3(100f * VALUE_ANGLE_SIN_60, 0f, -50f),
        new Vector3(100f, 0f, 0f)
    };

    /// <summary>
    /// Releases the adopt description and price arrays by nulling them; after this, PostParseXml
    /// and any reader of these arrays fail until adoptXml assigns them again. DOG_NAMES is left in
    /// place.
    /// </summary>
    public static void GcAdopt()
    {
        DOG_DESS = null;
        DOG_PRICES = null;
    }
	
    /// <summary>
    /// True when gameName is empty according to CommonUtils.IsEmpty or equals "dog"; gameName
    /// defaults to "dog" and is only changed by lConsXml's "game_name" node.
    /// </summary>
    public static bool isDogGame{get{return CommonUtils.IsEmpty(gameName) || (gameName == GAME_NAME_DOG);}}

    /// <summary>
    /// Setter-only: assigning an XML string parses it and updates the adopt arrays; reading the
    /// property is not possible.
    /// </summary>
    public static string adoptXml{
        set{
            // Each child must be an element carrying a "val" attribute: a missing attribute gives
            // a null from the indexer and a NullReferenceException, and non-element children have
            // null Attributes. Unknown names are ignored, and a repeated name leaves the last
            // value.
            XmlNode root = (XmlNode)XMLFactory.ParseXML(value);
            foreach(XmlNode node in root.ChildNodes){
                string childVal= node.Attributes["val"].Value;
                switch(node.Name){
                    // Splitting on '_' means a value like "a_b_c" becomes three entries, which is
                    // why the encoded text may not contain underscores of its own.
                    case "dog_descrs" :DOG_DESS = childVal.Split('_');break;
                    case "dog_names" : DOG_NAMES = childVal.Split('_');break;
                    case "dog_prices" : DOG_PRICES = Tool.Split<int>(childVal, '_');break;
                }
            }
        }
    }

    /// <summary>
    /// Setter-only: parses the tuning XML and overwrites the matching static fields node by node. A
    /// parse exception stops the loop, leaving earlier nodes applied and later ones at their
    /// previous values.
    /// </summary>
    public static string xml{
		set{
			XmlNode root = (XmlNode)XMLFactory.ParseXML(value);
			foreach(XmlNode node in root.ChildNodes){
                string childVal= node.Attributes["val"].Value;
                switch(node.Name){
                    case "debug_local_server" : dbgLocalSrv = childVal;break;
                    case "debug_local_down" : dbgLocalDown = childVal;break;
                    case "debug_local_msg" : dbgLocalMsg = childVal;break;
                    case "sina_app_url" : sinaAppUrl = childVal;break;
                    case "rr_invite_url" : rrIvtUrl = childVal;break;
                    case "inner_version" : innerVer = childVal;break;
                    case "is_del_prefs" :isDelPrefs = (childVal=="1");break;
                    case "is_profile" : isProfile = (childVal=="1");break;
                    case "is_adopt" : isReAdopt = (childVal=="1");break;
                    // Floats are parsed with InvariantCulture so "1.5" reads the same on every
                    // device locale, whereas the int.Parse calls below use the current culture.
                    case "dress_check_time" : dressCheckTime = float.Parse(childVal, CultureInfo.InvariantCulture);break;
					case "memory_up_upd_time" : memoryUpTime = float.Parse(childVal, CultureInfo.InvariantCulture);break;
					case "nb_upd_time" : nbUpdTime = float.Parse(childVal, CultureInfo.InvariantCulture);break;
					case "py_upd_time" : pyUpdTime = float.Parse(childVal, CultureInfo.InvariantCulture);break;
					case "frd_upd_time" : frdUpdTime = float.Parse(childVal, CultureInfo.InvariantCulture);break;
					case "visit_upd_time" : vstUpdTime = float.Parse(childVal, CultureInfo.InvariantCulture);break;
					case "dark_timeout" : darkTimeout = float.Parse(childVal, CultureInfo.InvariantCulture);break;
                    // These list settings split on ',' rather than '_', so "6,10,20" yields three
                    // floats.
                    case "info_hide_time" : infoHideTimes = Tool.Split<float>(childVal, ',');break;
					case "notice_hide_time" : noticeHideTimes = Tool.Split<float>(childVal, ',');break;
					case "paint_ui_hide_time" : paintHideTime = float.Parse(childVal, CultureInfo.InvariantCulture);break;
					case "passer_rdm_time" : passerRdmTime = float.Parse(childVal, CultureInfo.InvariantCulture);break;
					case "des_len_font_22" : desLenF22 = int.Parse(childVal);break;
					case "des_len_font_16" : desLenF16 = int.Parse(childVal);break;
					case "notice_len_font_22" : noticeLenF22 = int.Parse(childVal);break;
					case "notice_len_font_16" : noticeLenF16 = int.Parse(childVal);break;
					case "notice_scale_font_22" : noticeScaleF22 = float.Parse(childVal, CultureInfo.InvariantCulture);break;
					case "notice_scale_font_16" : noticeScaleF16 = float.Parse(childVal, CultureInfo.InvariantCulture);break;
					case "login_id_pw_max_len" : loginIdPwLen = int.Parse(childVal);break;
					case "login_pw_min_len" : loginPwLen = int.Parse(childVal);break;
					case "login_nick_max_len" : loginNickLen = int.Parse(childVal);break;
					case "park_find_max_len" : parkFindLen = int.Parse(childVal);break;
					case "task_daily_ext_price" : 
						// Expects at least two numbers, money first and then experience: "150,100"
						// gives TASK_EXT_MONEY 150 and TASK_EXT_EXP 100; a single number throws
						// IndexOutOfRangeException.
						int[] arr = Tool.Split<int>(childVal, ','); 
						TASK_EXT_MONEY = arr[0];
						TASK_EXT_EXP = arr[1];
						break;
					case "task_ball_key" : TASK_BALL_KEY = childVal;break;
					case "task_water_key" : TASK_WATER_KEY = childVal;break;
					case "add_power_time" : ADD_POWER_TIME = int.Parse(childVal);break;
					case "use_power_once" : USE_POWER_ONCE = int.Parse(childVal);break;
					case "use_power_two" : USE_POWER_TWO = int.Parse(childVal);break;
					case "use_power_chest" : USE_POWER_CHEST = int.Parse(childVal);break;
					case "touch_add_joyful" : TOUCH_ADD_JOYFUL = int.Parse(childVal);break;
					case "exp_vals" : EXP_VALS = Tool.Split<int>(childVal, ',');break;
					// Keeps the string and integer NPC ids equal; a non-numeric value throws after
					// NPC_SID has already been set.
					case "npc_id" : NPC_SID = childVal;NPC_NID = int.Parse(childVal);break;
					case "is_fest" : isFest = (childVal=="1");break;
					case "dog_max_money" : DOG_MAX_MONEY = int.Parse(childVal);break;
					case "max_prop" : MAX_PROPS = Tool.Split<int>(childVal, ',');break;
					case "init_paint_chair" : INIT_PAINT_CHAIR = childVal;break;
					case "proj_name" : projName = childVal;break;
					// These two nodes call into ParkMgr.i directly, so that instance must be
					// available whenever this XML is assigned.
					case "park_nb_req_len" : ParkMgr.i.InitNbLen(Tool.Split<int>(childVal, ','));break;
					case "park_py_req_len" : ParkMgr.i.InitPyLen(Tool.Split<int>(childVal, ',')); break;
					case "sick_health_add" : SICK_HEALTH_ADD = int.Parse(childVal);break;	
					// Parsed with int.Parse and widened to the float fields, so only whole hours
					// are accepted and "1.5" throws.
					case "sleep_start_hour" : sleepStartHour = int.Parse(childVal);break;	
					case "sleep_end_hour" : sleepEndHour = int.Parse(childVal);break;	
					case "renew_per" : renewPer = float.Parse(childVal, CultureInfo.InvariantCulture);break;
					case "sale_game_price" : saleGamePrice = Tool.Split<int>(childVal, ',');break;
					case "sale_rmb_price" : saleRmbPrice = Tool.Split<int>(childVal, ',');break;
					// Resets INTER_LVL_CNT together with the array so that the level count always
					// matches the loaded thresholds.
					case "interactive_val" : INTERACTIVE_VAL_ARR  = Tool.Split<int>(childVal, ','); INTER_LVL_CNT =  INTERACTIVE_VAL_ARR.Length;break;
                    case "inter_add_star_arr" : INTER_ADD_STAR_ARR = Tool.Split<int>(childVal, ',');break;
					case "interactive_open_val" : INTER_OPEN_VAL = int.Parse(childVal);break;
					case "dog_sub_val_per_min" : DOG_SUB_VAL_PER_MIN  = Tool.Split<float>(childVal, ',');break;
					case "down_load_file_cnt" : DOWN_LOAD_FILE_CNT = int.Parse(childVal);break;
					case "money_add_rate" : MONEY_ADD_RATE = Tool.Split<int>(childVal, ',');break;
					case "email_max_cnt" : EAMIL_MAX_CNT = int.Parse(childVal);break;
					// Only the exact lowercase text "true" turns the flag on; "True" or "1" leave
					// it false.
					case "use_cache" : _userCache = childVal == STR_TRUE; break;
                    case "cache_ver" : cacheVer = CommonUtils.ParseInt(childVal); break;
					case "vip_vals" : VIP_VAL_ARR = Tool.Split<int>(childVal, ','); break;
					case "care_rmb" : careNeedRMB = CommonUtils.ParseInt(childVal); break;
					case "buty_vote" : 
					{
						// Needs three numbers in the order vote count, level, coin cost, e.g.
						// "3,15,10"; fewer than three throws.
						int[] tArr = Tool.Split<int>(childVal, ','); 
						butyVoteCnt = tArr[0];
						butyVoteLv = tArr[1];
						butyVoteCoin = tArr[2];
						break;
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Setter-only: parses the server and platform XML, setting server addresses, the platform
	/// flag, the game name and the UI language.
	/// </summary>
	public static string lConsXml{
		set{
			XmlNode root = (XmlNode)XMLFactory.ParseXML(value);
			foreach(XmlNode node in root.ChildNodes){
                string childVal= node.Attributes["val"].Value;
                switch(node.Name){
                    case "online_server" : onlineSrv = childVal;break;
                    case "debug_online_server" : dbgOnlineSrv = childVal;break;
                    case "down_server" : downSrv = childVal;break;
                    case "msg_server" : msgSrv = childVal;break;
                    case "battle_server" : battleSrv = childVal;break;
                    case "about_url" : aboutUrl = childVal;break;
                    case "gprs_3g_proxy" : gprs3gProxy = childVal;break;
                    case "plat_flag" : platFlag = childVal;break;
					case "plat_val" : 
						// Matched case-insensitively, so "CN" and "cn" both select MyLang.CN; any
						// other code leaves LocalLang.myLang unchanged.
						switch(childVal.ToLower()){
							case "cn": LocalLang.myLang = MyLang.CN; break;
							case "jp": LocalLang.myLang = MyLang.JP; break;
							case "tw": LocalLang.myLang = MyLang.TW; break;
							case "de": LocalLang.myLang = MyLang.DE; break;
							case "en": LocalLang.myLang = MyLang.EN; break;
							case "kr": LocalLang.myLang = MyLang.KR; break;
							case "us": LocalLang.myLang = MyLang.US; break;
						}
						break;
                    case "game_name" : gameName = childVal;break;
                    case "login_server" : loginServer = childVal;break;
				}
			}
		}
	}
    /// <summary>
    /// Evaluated on every read: 5 when the user data has only one floor, otherwise DOG_TYPE_10,
    /// i.e. 10, which equals the first-floor plus second-floor limits of 5 each.
    /// </summary>
    public static int MAX_DOG_CNT { get { return (DataFactory.MyUserData.OnlyOneFloor) ? 5 : Constants.DOG_TYPE_10; } }
    public static int MAX_FIRST_FLOOR_DOG_CNT { get { return 5; } }

    public static int MAX_SEC_FLOOR_DOG_CNT { get { return 5; } }

    public static int MAX_STORAGE_DOG_CNT { get { return 500; } }
	
	
	/// <summary>
	/// Defaults only; the debug_local_server, debug_local_down and debug_local_msg nodes of xml
	/// overwrite them.
	/// </summary>
	public static string dbgLocalSrv = "http://127.0.0.1:80/"; // 本地服务器IP
    public static string dbgLocalDown = "http://127.0.0.1:80/"; // 本地服务器IP
    public static string dbgLocalMsg = "http://127.0.0.1:80/"; // 本地服务器IP
    
    /// <summary>
    /// Replaced by lConsXml's online_server, debug_online_server, down_server and msg_server nodes
    /// when present.
    /// </summary>
    public static string onlineSrv = "http://online.example/"; // 在线服务器IP
    public static string dbgOnlineSrv = "http://main.example/"; // 在线服务器IP
    public static string downSrv = "http://main.example/"; // 在线服务器IP
    public static string msgSrv = "http://chat.example/"; // 在线服务器IP
    
    public static string battleSrv = "http://chat.example/"; // 在线服务器IP
    
    public static string sinaAppUrl = "http://game.weibo.com/sunnypuppies/"; // 新浪应用地址
    public static string rrIvtUrl = "http://apps.renren.com/sunny_puppies/welcome.php"; // 人人游戏连接
	
	public static string aboutUrl = "http://about.example/"; //关于连接
	
	/// <summary>
	/// Stays blank until lConsXml supplies "login_server".
	/// </summary>
	public static string loginServer = STR_BLANK;
	
	public static string gprs3gProxy = "10.0.0.172:80";
	
	/// <summary>
	/// Set from lConsXml's "plat_flag"; gameName below is set from "game_name".
	/// </summary>
	public static string platFlag = "1000";
	public static string gameName = "dog";
	
    /// <summary>
    /// Overwritten by the "inner_version" node of xml.
    /// </summary>
    public static string innerVer = "1.0.6"; // 游戏的内部版本号（比如修改了坐标等等)
	
	public static int necessaryUpdateLevel = 3; // 更新小龟时的好感度执行规则，如果高于此等级，则表扬并且好感度+1，如果低于此等级，则训斥并且好感度-1
	
	public static float dressCheckTime = 180f; // 多久检测换装声音
	public static float memoryUpTime = 360f; // 更新记忆力时间：每6分钟提升1记忆力点
	
	public static float nbUpdTime = 2000.0f; // 多少毫秒检测一次公园请求
	public static float pyUpdTime = 1000.0f; // 更新朋友圈
	public static float frdUpdTime = 2000;	 // 更新邀请朋友给食物
	public static float vstUpdTime = 2000.0f;
	
	public static float darkTimeout = 100f; // 小龟多久没动后压黑
	
    /// <summary>
    /// The defaults have three and two entries, but the info_hide_time and notice_hide_time nodes
    /// can replace them with arrays of any length.
    /// </summary>
    public static float[] infoHideTimes = new float[] { 6, 10, 20 }; // 得分项隐藏时间
    public static float[] noticeHideTimes = new float[] { 3, 5 };
    public static float paintHideTime = 5;
	
	public static float passerRdmTime = 5f; // 陌生人控制时间
	
	/// <summary>
	/// Hours on a 24-hour clock, replaceable by sleep_start_hour and sleep_end_hour.
	/// </summary>
	public static float sleepStartHour = 1f; // 睡眠开始时间 24小时制
	public static float sleepEndHour = 7f; // 睡眠结束时间
	
	public static float renewPer = 0.8f;
	
	public static int[] saleGamePrice = new int[]{ 10, 10 };
	public static int[] saleRmbPrice = new int[]{ 10, 10 };
	
	public static int desLenF22 = 30; // 对话长度
	public static int desLenF16 = 34;
	
	public static int noticeLenF22 = 40; // 通知长度
	public static int noticeLenF16 = 50;
	public static float noticeScaleF22 = 1.1f;
	public static float noticeScaleF16 = 0.8f;
	
	public static int loginIdPwLen = 50; // 如果是注册，则是密码，其他则是ID
	public static int loginPwLen = 6;
	public static int loginNickLen = 12;
	
	public static int parkFindLen = 8;
	
	public static int TASK_EXT_MONEY = 150;
	public static int TASK_EXT_EXP = 100;
	
	public static string TASK_BALL_KEY = "20100001_1";
	
	/// <summary>
	/// BALL_ID_CANT_PLAY and TASK_WATER_ITEM_ID have no XML node and keep these values;
	/// TASK_WATER_KEY "30210001_1" is TASK_WATER_ITEM_ID followed by "_1".
	/// </summary>
	public static string BALL_ID_CANT_PLAY = "20110002";
	
	public static string TASK_WATER_KEY = "30210001_1";
	
	public static string TASK_WATER_ITEM_ID = "30210001";
	
	public static string BONE_TO_GAME_MONEY_ID = "601ff001"; // 骨头兑换小游戏币
	
	/// <summary>
	/// ADD_POWER_TIME, USE_POWER_CHEST, USE_POWER_ONCE and USE_POWER_TWO can be reloaded from xml;
	/// USE_POWER_THREE, USE_POWER_TEN and USE_POWER_FIVE keep these values.
	/// </summary>
	public static int ADD_POWER_TIME = 5; // 相隔多久时间主动回复1点
    public static int USE_POWER_CHEST = 1; // 挑食花费
    public static int USE_POWER_ONCE = 1; // 送出礼物花费
    public static int USE_POWER_TWO = 2; // 其他花费 来袭 金币召唤
    public static int USE_POWER_THREE = 3; // 小游戏净花费
	public static int USE_POWER_TEN = 10; // 加10
	public static int USE_POWER_FIVE = 5; // 启动小游戏花费
	
	public static int TOUCH_ADD_JOYFUL = 5; // 抚摸增加的心情值
	
	/// <summary>
	/// All three are overwritten together by the single "buty_vote" node.
	/// </summary>
	public static int butyVoteCnt = 3;//秀恩爱，投票每次间隔时间
	public static int butyVoteLv = 15;//投票需要的等级
	public static int butyVoteCoin = 10; //投一次票的花费
	
	
	/// <summary>
	/// Ascending thresholds starting at 0; the "exp_vals" node replaces the whole array, so its
	/// length after loading is whatever the XML lists.
	/// </summary>
	public static int[] EXP_VALS = new int[]{ 
		0,20,50,100,250,
		500,750,1000,1500,2000,
		2500,3000,3500,4000,4500,
		5000, 6000,7000, 8000, 9000,
		10000,11000,12000,14000, 18000, // 20
		24000, 32000, 42000, 54000, 68000, // 30  
		84000 , 102000, 122000, 144000,166000, // 40
		188000, 210000, 232000, 254000, 276000, // 50
		298000, 310000, 332000, 354000, 376000, // 60
		398000, 422000, 446000, 470000, 494000, // 70
		518000, 542000, 566000, 592000, 618000, // 80
		644000, 670000, 696000, 722000, 748000, // 90
		774000, 800000, 826000, 854000, 882000, // 100
		910000, 938000, 966000, 994000, 1022000, // 110
		1050000, 1078000, 1106000, 1136000, 1166000, // 120
        1196000, 1226000, 1256000, 1286000, 1316000// 125
	};

    public static int[] TREE_EXP_VALUE = new int[] {
		0,12,35,56,84,120,200,300,500
	};
	public static int[] TREE_STAGE_WITH_LEVEL = new int[] {4,7};

    /// <summary>
    /// Six entries per tier with the first two free; at each index the middle tier costs twice and
    /// the advanced tier three times the primary, e.g. index 4 gives 500, 1000 and 1500.
    /// </summary>
    public static int[] SHAKE_PRIMARY_TREE_COST_COIN = new int[] {0,0,200,300,500,600};
    public static int[] SHAKE_MIDDLE_TREE_COST_COIN = new int[] {0,0,400,600,1000,1200};
    public static int[] SHAKE_ADVANCED_TREE_COST_COIN = new int[] {0,0,600,900,1500,1800};
    /// <summary>
    /// NPC_SID and NPC_NID are kept in step by "npc_id"; NPC_2_SID and MSG_SYSTEM_SID have no XML
    /// node.
    /// </summary>
    public static string NPC_SID = "10000"; // NPC的SID
    public static string NPC_2_SID = "10006"; // 第二个NPC的SID
    public static int NPC_NID = 10000;
    public static string MSG_SYSTEM_SID = "1000000000";
	
	public static int DOG_MAX_MONEY = 400;
	public static int[] MAX_PROPS = new int[]{300, 200, 500, 150, 100};
	public static string INIT_PAINT_CHAIR = "40200001_1";
    public static string projName = "SunnyCat";
	public static int SICK_HEALTH_ADD = 2;
	
	/// <summary>
	/// Both default arrays hold seven ascending-level entries, but "interactive_val" and
	/// "inter_add_star_arr" are loaded separately, so their lengths can diverge.
	/// </summary>
	public static int[] INTERACTIVE_VAL_ARR = new int[]{-50, -25,   0, 100, 300, 600,  1000};
	public static int[] INTER_ADD_STAR_ARR =  new int[]{ -2, -1,    1,   2,   3,   5,    10};
	
	/// <summary>
	/// Initialised from the array above, which works only because that array is declared first; the
	/// "interactive_val" node recomputes it.
	/// </summary>
	public static int INTER_LVL_CNT = INTERACTIVE_VAL_ARR.Length;
	
	/// <summary>
	/// Seven defaults, matching the seven interactive levels, with -1 in the first two slots;
	/// "money_add_rate" can replace it with any length.
	/// </summary>
	public static int[] MONEY_ADD_RATE = new int[]{ -1, -1, 10, 15, 20, 25, 40 };
	
	public static int[] INTER_ADD_VAL_ARR = new int[]{-10, -5, 5, 10, 20};
	
	/// <summary>
	/// Six descending defaults, replaced as a whole by "dog_sub_val_per_min".
	/// </summary>
	public static float[] DOG_SUB_VAL_PER_MIN = new float[]{3.0f, 3.0f, 2.0f, 1.5f, 1.25f, 1.0f};
	public static int DOWN_LOAD_FILE_CNT = 1;
	
	public static int SPORT_OPEN_LVL = 15;
	public static int INTER_OPEN_VAL = 20;
	public static int INTER_OPEN_LVL = 10;
	
	public static int INTER_OPEN_HUG_LVL = 18;
	public static int INTER_LAST_OPEN_LVL = 25;
	
	/// <summary>
	/// One entry per action in the order named in the trailing notes: touch, hug, then the last
	/// action.
	/// </summary>
	public static int[] INTER_NEED_PROP_VAL = new int[]{ 
		10, // ACTION_TOUCH,
		10, // ACTION_HUG,
		20 // ACTION_LAST
	};
	
	public static int NOTICE_CITY_RMB = 5;
	public static int EAMIL_MAX_CNT = 100; // 邮件数
	public static int pkTimes = 5; // 练习赛剩余次数
	
	public static bool hasAct = false;
	
	private static bool _userCache = false;
	
	/// <summary>
	/// True only when the "use_cache" setting is on and Native.i.useCache also reports true, so
	/// either side can switch caching off.
	/// </summary>
	public static bool userCache{
		get{
			return _userCache && Native.i.useCache;
		}
	}
	
	public static int cacheVer = 0;
	public static int[] VIP_VAL_ARR = new int[]{ 0, 600, 1200, 3800, 8000, 20000, 45000};
	
	public static int MAX_CAT_TYPE = 8;
	
	public static int careNeedRMB = 5;
	public static int careLvl = 15;
	
	public static bool isMusicOn = true;
	public static bool isEffectOn = true;
	
	/// <summary>
	/// Any stored value other than exactly "0" counts as on, so both switches are on unless "0" has
	/// been saved for them.
	/// </summary>
	public static void Start(){
		isMusicOn = Tool.GetStrPrefs("music") != "0";
		isEffectOn = Tool.GetStrPrefs("soundEffect") != "0";
	}
	
	/// <summary>
	/// Rewraps each adopt description with Tool.BreakLine using Native.i.desLen; it must run after
	/// adoptXml and before GcAdopt, since a null DOG_DESS throws here.
	/// </summary>
	public static void PostParseXml(){
		for(int i = 0; i < DOG_DESS.Length; i++){
			DOG_DESS[i] = Tool.BreakLine(DOG_DESS[i], Native.i.desLen);
		}
	}
}

/// <summary>
/// Sprite keys for tab states: the normal state uses "tab2" and the pressed state "tab1".
/// </summary>
public class AtlasConstants
{
	public const string TAB_NOMARL = "tab2";
	public const string TAB_DOWN = "tab1";
}

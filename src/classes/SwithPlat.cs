/*
 * Answers platform and channel questions for the rest of the game. The channel is the string
 * Constants.platFlag, compared with ProtocolConstants.MsgCmdData fp codes. When it is NO_CHANNEL,
 * HandShake falls back on Native.i.myPlat through platFp, and then on the running platform. The
 * feature switches, ownership checks, traditional-character input and pay handling build on these
 * checks. Only the channel logo lives on the instance.
 */
using System.Collections.Generic;
using UnityEngine;
using Fp = ProtocolConstants.MsgCmdData;

/// <summary>
/// 平台差异。本包的渠道由 xml/lang/cons 的 plat_flag 给出，取值为握手的 fp 编号
/// （ProtocolConstants.MsgCmdData.FROM_PLAT_*），默认 1000 表示没有渠道。
/// </summary>
public class SwithPlat
{
	private static SwithPlat _i;
	public static SwithPlat i
	{
		get
		{
			if (_i == null) _i = new SwithPlat();
			return _i;
		}
	}

	public const string NO_CHANNEL = "1000";
	public const string FROM_PLAT_ANDR_AMAZON = "330";

	// 骨头（付费道具）id 的平台段，见 Global.BoneId2Plat
	private const int BONE_IOS = 0x60100000;
	private const int BONE_ANDR = 0x60110000;

	public static bool canBuy;		// 亚马逊渠道：服务器允许支付（握手的 amozon_pay）
	public static bool isPlatLogo;	// 加载界面先显示渠道标志

	private static string Channel { get { return Constants.platFlag; } }

	private static bool IsChannel(params string[] fps)
	{
		return System.Array.IndexOf(fps, Channel) >= 0;
	}

	public static bool isAndroid { get { return Application.platform == RuntimePlatform.Android; } }
	public static bool isIPhone { get { return Application.platform == RuntimePlatform.IPhonePlayer; } }

	/// <summary>
	/// Platforms without an entry, NONE among them, fall through to the running-platform default in
	/// HandShake.
	/// </summary>
	private static readonly Dictionary<MyPlat, string> platFp = new Dictionary<MyPlat, string>
	{
		{ MyPlat.EDITOR, Fp.FROM_PLAT_EDITOR }, { MyPlat.WEB, Fp.FROM_PLAT_WEB },
		{ MyPlat.WEB_RR, Fp.FROM_PLAT_WEB_RR }, { MyPlat.WEB_SINA, Fp.FROM_PLAT_WEB_SINA },
		{ MyPlat.WEB_QQ, Fp.FROM_PLAT_WEB_QQ }, { MyPlat.PLG_WEB_DE, Fp.FROM_PLAT_PLG_WEB_DE },
		{ MyPlat.IOS_CN, Fp.FROM_PLAT_IOS }, { MyPlat.IOS_TW, Fp.FROM_PLAT_IOS_TW },
		{ MyPlat.IOS_JP, Fp.FROM_PLAT_IOS_JP }, { MyPlat.IOS_KR, Fp.FROM_PLAT_IOS_KR },
		{ MyPlat.IOS_US, Fp.FROM_PLAT_IOS_US }, { MyPlat.PLG_IOS_DE, Fp.FROM_PLAT_PLG_IOS_DE },
		{ MyPlat.PLG_IOS_EN, Fp.FROM_PLAT_PLG_IOS_EN }, { MyPlat.PLG_IOS_ES, Fp.FROM_PLAT_PLG_IOS_ES },
		{ MyPlat.ANDROID, Fp.FROM_PLAT_ANDR }, { MyPlat.ANDROID_RR, Fp.FROM_PLAT_ANDR_RR },
		{ MyPlat.ANDROID_91, Fp.FROM_PLAT_ANDR_91 }, { MyPlat.ANDROID_KR, Fp.FROM_PLAT_ANDR_KR },
		{ MyPlat.ANDROID_US, Fp.FROM_PLAT_ANDR_GG_US }, { MyPlat.ANDROID_360, Fp.FROM_PLAT_ANDR_360 },
		{ MyPlat.ANDROID_MINU, Fp.FROM_PLAT_ANDR_MINU }, { MyPlat.ANDROID_HUAWEI, Fp.FROM_PLAT_ANDR_HUAWEI },
		{ MyPlat.PLG_ANDR_DE, Fp.FROM_PLAT_PLG_ANDR_DE }, { MyPlat.PLG_ANDR_EN, Fp.FROM_PLAT_PLG_ANDR_EN },
		{ MyPlat.PLG_ANDR_ES, Fp.FROM_PLAT_PLG_ANDR_ES },
	};

	// 握手、登录带的平台号 fp：有渠道用渠道号（编辑器里可以模拟渠道），否则按运行平台
	public static string HandShake()
	{
		// A channel such as FROM_PLAT_ANDR_AMAZON ("330") is returned as it is, ahead of any
		// platform table entry.
		if (Channel != NO_CHANNEL)
		{
			return Channel;
		}
		string fp;
		if (platFp.TryGetValue(Native.i.myPlat, out fp))
		{
			return fp;
		}
		// An unmapped platform on an Android device still reports the plain Android code; any
		// other unmapped platform gives FROM_PLAT_NONE.
		return isAndroid ? Fp.FROM_PLAT_ANDR : Fp.FROM_PLAT_NONE;
	}

	// 渠道 SDK 登录成功后的平台
	public static MyPlat ChannelPlat()
	{
		// Only these five channels map to a platform; any other channel, or no channel, gives
		// MyPlat.NONE.
		if (Is360()) return MyPlat.ANDROID_360;
		if (IsMinu()) return MyPlat.ANDROID_MINU;
		if (IsHuaWei()) return MyPlat.ANDROID_HUAWEI;
		if (IsRenrenPlat()) return MyPlat.ANDROID_RR;
		if (Is91Plat()) return MyPlat.ANDROID_91;
		return MyPlat.NONE;
	}

	#region 渠道
	public static bool Is91Plat() { return IsChannel(Fp.FROM_PLAT_ANDR_91); }
	public static bool IsRenrenPlat() { return IsChannel(Fp.FROM_PLAT_ANDR_RR); }
	public static bool IsOPPO() { return IsChannel(Fp.FROM_PLAT_ANDR_OPPO); }
	public static bool Is360() { return IsChannel(Fp.FROM_PLAT_ANDR_360); }
	public static bool IsMinu() { return IsChannel(Fp.FROM_PLAT_ANDR_MINU); }
	public static bool IsHuaWei() { return IsChannel(Fp.FROM_PLAT_ANDR_HUAWEI); }
	public static bool IsAmazon() { return IsChannel(FROM_PLAT_ANDR_AMAZON); }

	public static bool IsKR()
	{
		// Korean either by channel code or by native platform, so a Korean platform without a
		// channel still counts.
		return IsChannel(Fp.FROM_PLAT_ANDR_KR, Fp.FROM_PLAT_IOS_KR, Fp.FROM_PLAT_IOS_KR_L, Fp.FROM_PLAT_ANDR_GG_KR)
			|| Native.i.myPlat == MyPlat.IOS_KR || Native.i.myPlat == MyPlat.ANDROID_KR;
	}

	// 精简版（_L 渠道）
	public static bool IsSimple()
	{
		return IsChannel(Fp.FROM_PLAT_IOS_TW_L, Fp.FROM_PLAT_IOS_JP_L, Fp.FROM_PLAT_IOS_KR_L,
			Fp.FROM_PLAT_IOS_US_L, Fp.FROM_PLAT_PLG_IOS_EN_L, Fp.FROM_PLAT_PLG_IOS_ES_L);
	}

	public static bool IsWestern()
	{
		MyLang l = LocalLang.myLang;
		return l == MyLang.DE || l == MyLang.EN || l == MyLang.ES || l == MyLang.US;
	}

	public static bool IsWebCN()
	{
		MyPlat p = Native.i.myPlat;
		return p == MyPlat.WEB || p == MyPlat.WEB_RR || p == MyPlat.WEB_SINA || p == MyPlat.WEB_QQ;
	}
	#endregion

	#region 功能开关
	// 能发新鲜事分享：人人、新浪、QQ 网页版和人人安卓渠道
	public static bool IsShare()
	{
		MyPlat p = Native.i.myPlat;
		return p == MyPlat.WEB_RR || p == MyPlat.WEB_SINA || p == MyPlat.WEB_QQ || IsRenrenPlat();
	}

	// 应用商店版才请玩家评分
	public static bool IsComment()
	{
		return isIPhone || isAndroid;
	}

	// 安卓版有免费骨头（积分墙）
	public static bool CanGetFreeBone()
	{
		return isAndroid && !IsKR();
	}

	// true：骨头页被禁止（亚马逊渠道服务器未开放支付）
	public static bool IsShowBoneView()
	{
		// canBuy starts false, so on Amazon the bone page stays blocked until canBuy is set to
		// true; other channels always get false.
		return IsAmazon() && !canBuy;
	}

	// 渠道 SDK 自动登录（OPPO），结果由 MsgFromPlat 回来
	public static bool AutoLogin()
	{
		if (!IsOPPO())
		{
			return false;
		}
		// Returns true as soon as the login is started; its result arrives later.
		MobileNative.i.autoLogin();
		return true;
	}
	#endregion

	#region 资源与骨头的平台归属：true 表示不属于本平台，不加载
	/// <summary>
	/// Both methods compare with the handshake fp, so the iOS and the Android check give the same
	/// answer for the same plat string.
	/// </summary>
	public static bool IsLoadMgrIos(string plat) { return plat != HandShake(); }
	public static bool IsLoadMgrAndr(string plat) { return plat != HandShake(); }
	/// <summary>
	/// A bone token equal to BONE_ANDR passes the Android check and is rejected by this iOS one.
	/// </summary>
	public static bool IsLoadIosBone(int boneToken) { return boneToken != BONE_IOS; }
	public static bool IsLoadAndrBone(int boneToken) { return boneToken != BONE_ANDR; }
	public static bool IsLoadWebBones(int boneToken, int platToken) { return boneToken != platToken; }
	#endregion

	#region 繁体输入
	private static readonly Dictionary<char, char> fanLut = new Dictionary<char, char>();

	// 对照表：依次成对的字符（输入字、繁体字），空白忽略
	public static void InitFanLut(string text)
	{
		// Each call starts from an empty table; null or empty text leaves it empty, and IptLut
		// then returns its input unchanged.
		fanLut.Clear();
		if (string.IsNullOrEmpty(text))
		{
			return;
		}
		List<char> cs = new List<char>();
		foreach (char c in text)
		{
			if (!char.IsWhiteSpace(c)) cs.Add(c);
		}
		// Pairs form after whitespace is dropped, so "A B C D" maps A to B and C to D. An odd last
		// character is ignored, and a repeated input character keeps its last pair.
		for (int n = 0; n + 1 < cs.Count; n += 2)
		{
			fanLut[cs[n]] = cs[n + 1];
		}
	}

	// 繁体版把输入的字换成繁体
	public static string IptLut(string tx)
	{
		// The text comes back unchanged outside the TW language, while the table is empty, or for
		// null or empty input.
		if (LocalLang.myLang != MyLang.TW || fanLut.Count == 0 || string.IsNullOrEmpty(tx))
		{
			return tx;
		}
		char[] cs = tx.ToCharArray();
		for (int n = 0; n < cs.Length; n++)
		{
			char f;
			if (fanLut.TryGetValue(cs[n], out f)) cs[n] = f;
		}
		return new string(cs);
	}
	#endregion

	#region 渠道标志
	private Texture2D platLogo;

	public Texture2D GetPlatLogo()
	{
		// Only these channels try the load, and they retry on each call while nothing was found;
		// isPlatLogo changes only on such a try.
		if (platLogo == null && (Is91Plat() || Is360() || IsMinu() || IsHuaWei() || IsOPPO()))
		{
			platLogo = Resources.Load("Lang/logo_" + Channel) as Texture2D;
			isPlatLogo = platLogo != null;
		}
		return platLogo;
	}

	public void GcPlatLogo()
	{
		// Only drops the reference: the next GetPlatLogo loads it again, and isPlatLogo keeps its
		// value.
		platLogo = null;
	}
	#endregion

	// 商店的支付结果（原生层 BuyReceiveExecute → Native.Callback("BuyReceiveMsg")）：
	// {"rs":"1","receipt":"…"} 已付款，票据存下并交给服务器；其它为未付款
	public static void PayReceive(object param)
	{
		DarkUi.i.isAct = false;
		JSONObject jo = JSONObject.Parse(param as string);
		// Unparsable text, a missing rs, or any rs value but "1" counts as unpaid.
		if (jo == null || !jo.RecdHasKey("rs") || jo.GetRecd<string>("rs") != "1")
		{
			NoticeUi.iNote(LocalLang.CommConst.PAY_ERROR);
			return;
		}
		// The receipt is filed by store: Android splits into KR and ANDROID by IsKR, and every
		// other platform goes to IPHONE.
		string kind = isAndroid ? (IsKR() ? PayFileOpt.KR : PayFileOpt.ANDROID) : PayFileOpt.IPHONE;
		PayFileOpt.i.Add(kind, jo.GetRecd<string>("receipt"));
	}
}

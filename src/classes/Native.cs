/*
 * Wraps device and platform services behind one lazily created singleton and runs the startup
 * network check. Awake fills paths, texture formats, text sizes and the platform code for the
 * running platform. Start then reads reachability and posts a handshake. The reply, or the retry
 * logic, sets netState, which Update polls until it reaches ABLE or ENABLE. Native results come
 * back through Callback, keyed by the same ids that ActView, BuyItem, InviteFrd and ChooseImg
 * store in the callbacks dictionary. Many other methods just forward to MobileNative.i or
 * NativeToolkitBinding.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Net;
using System.IO;
using System;

public class Native 
{
   	/// <summary>
   	/// Backing field for the singleton; it is created on first access to i and dropped by LogoutGC.
   	/// </summary>
   	private static  Native _i;
	public  static Native i
	{
		get {
			if(_i == null) _i = new Native();
			return _i;
		}

	}
	/// <summary>
	/// After this the next access to i builds a fresh instance with default field values, so paths,
	/// formats, callbacks and the GUI skin flag stay unset until Awake runs again.
	/// </summary>
	public static void LogoutGC()
	{
		_i = null;
	}
	
	private Native()
	{	
	}
	
	public bool HasNet()
	{
		// True unless netState is ENABLE, the state that CheckNetAble sets when there is no
		// connection and HandShakeCheck sets once retries run out.
		return netState != NetState.ENABLE;
	}
	
	public string rwPath;
	public string ablumPath;
	public string ablumSavePath;
	public TextureFormat ttFormat;
	public TextureFormat ttFormatA;
	public bool isLog;
	public bool isProfile;
    public NetState netState;
	public string platCmd;
	public MyPlat myPlat;
	public int fontSize_default;
	public int fontSize_btn;
	
	public int desLen;
	public int noticeLen;
	public float noticeScale;
	
	public NetSettings NetSetting;
	public int checkNetCnt;
	
	private int handShakeCnt;
	private bool isSetGuiTx;
	private bool isChkNet;
	public bool useCache;
	private NetSettings preNetSet;
	/// <summary>
	/// Each read compares NetSetting with the value seen at the previous read and then stores the
	/// current one, so a read consumes the change: two reads in a row after a switch return true,
	/// then false.
	/// </summary>
	public bool netChged{
		get { 
			bool ret  = (preNetSet != NetSetting);
			preNetSet = NetSetting;
			return ret;
		}
	}

	public void Awake()
	{		
		// The Editor talks to the local debug server and every other platform to the online one;
		// UrlMgr must be set up first because AwakeNative hands UrlMgr.server to the native
		// toolkit.
		string ip = Constants.dbgOnlineSrv;
		switch(Application.platform)
		{
			case RuntimePlatform.OSXEditor:
			case RuntimePlatform.WindowsEditor:
				ip = Constants.dbgLocalSrv;
				break;
			default:
				break;
		}
		UrlMgr.Init(ip);		
		AwakeNative();		
		ttFormat = TextureFormat.DXT1;
		ttFormatA = TextureFormat.DXT5;
		
		desLen = Constants.desLenF16;
		noticeLen = Constants.noticeLenF16;
		noticeScale = Constants.noticeScaleF16;
		// Font sizes scale with screen width against a 960 pixel base, for example a width of 1920
		// gives 40 and 44.
		fontSize_default = Mathf.RoundToInt(20f*Screen.width/960f);
		fontSize_btn = Mathf.RoundToInt(22f*Screen.width/960f);
		
		rwPath = Application.persistentDataPath + "/";
		
		
		platCmd = "0";
		myPlat = MyPlat.NONE;
		ablumPath = Application.persistentDataPath + "/";
		switch(Application.platform)
		{
			case RuntimePlatform.OSXEditor:
			case RuntimePlatform.WindowsEditor:
				// In the Editor, data goes one folder above the persistent data path into a folder
				// named after the project. The album path becomes the project root, which is
				// dataPath with "/Assets" removed.
				rwPath = rwPath + "../" + Constants.projName + "/";		
				ablumSavePath = rwPath + "album/";	
				ablumPath = Application.dataPath;
				ablumPath = ablumPath.Replace("/Assets", null) + "/";
				platCmd = "3";
				myPlat = MyPlat.EDITOR;
				break;
			case RuntimePlatform.IPhonePlayer:
				// The persistent path is cut at "/Documents/" and rebuilt under Library/Caches.
				// For example, ".../App/Documents/" becomes ".../App/Library/Caches/<projName>/".
				int idxL = rwPath.LastIndexOf("/Documents/");
				rwPath = rwPath.Substring(0,idxL);
				rwPath = rwPath + "/Library/Caches/" + Constants.projName + "/";
				ablumPath = Application.persistentDataPath + "/";
				ablumSavePath = "/var/mobile/Media/Photos/Thumbs/";	
				
				ttFormat = TextureFormat.PVRTC_RGB4;
				ttFormatA = TextureFormat.PVRTC_RGBA4;
				
				desLen = Constants.desLenF22;
				noticeLen = Constants.noticeLenF22;
				noticeScale = Constants.noticeScaleF22;
				
				platCmd = "1";
				myPlat = MyPlat.IOS_CN;
				// Languages not listed keep the IOS_CN platform set just above.
				switch(LocalLang.myLang) {
				case MyLang.TW :
					myPlat = MyPlat.IOS_TW;
					break;
				case MyLang.JP:
					myPlat = MyPlat.IOS_JP;
					break;
				case MyLang.KR:
					myPlat = MyPlat.IOS_KR;
					break;
				case MyLang.DE:
					myPlat = MyPlat.PLG_IOS_DE;
					break;
				case MyLang.EN:
					myPlat = MyPlat.PLG_IOS_EN;
					break;
				case MyLang.ES:
					myPlat = MyPlat.PLG_IOS_ES;
					break;
				case MyLang.US:
					myPlat = MyPlat.IOS_US;
					break;
				default:
					break;
				}
				break;
			case RuntimePlatform.Android:
				string extStPath = GetExternalStorageDirectory();
				// When no external storage path comes back, the internal persistent path is used
				// as the base instead.
				if(extStPath == null || extStPath.Length == 0)
				{
					extStPath = Application.persistentDataPath + "/";
				}
				rwPath = extStPath + Constants.projName + "/";		
				ablumPath = Application.persistentDataPath + "/";
				ablumSavePath = extStPath + "DCIM/Camera/";		

				ttFormat = TextureFormat.ETC_RGB4;
				ttFormatA = TextureFormat.ARGB4444;
				
				desLen = Constants.desLenF22;
				noticeLen = Constants.noticeLenF22;
				noticeScale = Constants.noticeScaleF22;	
				
				isLog = true;	
				isProfile = Constants.isProfile;		
				platCmd = "2";
				// The fixed "2" is replaced at once by the value from SwithPlat.HandShake, the
				// same value sent as "fp" in the handshake.
				platCmd = SwithPlat.HandShake();
				myPlat = MyPlat.ANDROID;			
				break;
			case RuntimePlatform.OSXWebPlayer:
			case RuntimePlatform.WindowsWebPlayer:
				platCmd = "5";
				myPlat = MyPlat.WEB;
				break;
		}
		
		// Runs last so that on Android it can replace the external storage path chosen above.
		FreshRwPath();
	}
	
	public void FreshRwPath()
	{
		// Only Android changes anything: without an SD card, rwPath moves to a project folder
		// under the internal persistent data path.
		switch(Application.platform)
		{
		case RuntimePlatform.Android:
			if(!HasSDCard())
			{
				rwPath = Application.persistentDataPath + "/" + Constants.projName + "/";
				Debug.Log("rwPath : " + rwPath);				
			}		
			break;
		}
		
	}
	
	public void Test()
	{
		
	}
	
	public void Start()
	{
		CheckNet();	
	}
	
	public void CheckNet()
	{
		// Reachability has to be read first, because CheckNetAble decides from NetSetting whether
		// to handshake at all.
		CheckNetSettings();
		CheckNetAble();
	}
	
	public void Update()
	{
		// Polling stops once UpdNet has acted on a final state; Reconnect clears the flag again
		// when asked to.
		if(!isChkNet)
		{
			UpdNet();
		}
		
		UpdNative();
	}
	
	
	private void UpdNet()
	{
		// NONE, the state during a handshake, matches no case, so Update keeps polling until the
		// handshake result or the retry limit changes netState.
		switch(netState)
		{
			case NetState.ABLE:
				NoticeUi.Unact();
				isChkNet = true;
				if(IsPlatInit())
				{
					ChkBusi();
				}	
				break;
			case NetState.ENABLE:	
				NoticeUi.Unact();
				isChkNet = true;
				AlertNetEnable(true);
				break;
		}
	}
	
	
	public bool NotReachable
	{
		get {
			// Refreshes NetSetting as a side effect before checking for NONE.
			CheckNetSettings();
			return NetSetting == NetSettings.NONE;
		}
	}
	
	private void SetUseCookie(JSONObject json)
	{
		if(json.RecdHasKey("use_cookie"))
		{
			// Only the string "1" turns cookies on; any other value turns them off, and an absent
			// key leaves the setting as it is.
			ProtocolConstants.CookieConst.USE_COOKIE = json.GetRecd<string>("use_cookie") == "1";
		}
		
	}
	
	private bool StopServer(JSONObject json)
	{
		if(json.RecdHasKey("msgid"))
		{
			string msgid = json.GetRecd<string>("msgid");
			switch(msgid)
			{
			// Message 11003 shows an alert that cannot be cancelled, with the Base64-decoded "ssm"
			// text, and quits the app on OK. Returning true tells the handshake handler to stop
			// processing the reply.
			case "11003":
				string n = CommonUtils.Base64Decode(json.GetRecd<string>("ssm"));
				MsgConfirmUI.i.Alert(false, new OkFunction(Tool.Quit), (CancelFunction)null, "11003", new string[]{n});
				return true;
			default:
				break;
			}
		}
		return false;
	}
	
	
	public string GetMemInfo()
	{
		return MobileNative.i.GetMemInfo();
	}
	
	
	/// <summary>
	/// Maps a call id to the callback waiting for the native result. Each id holds one callback, so
	/// a second registration under the same id replaces the first.
	/// </summary>
	private Dictionary<string, NativeCallback> callbacks;
	private void AwakeNative()
	{
		checkNetCnt = 3;
		useCache = true;
		callbacks = new Dictionary<string, NativeCallback>();
		NativeToolkitBinding.Init(UrlMgr.server);
	}
	
	private void UpdNative()
	{
		// Once the on-screen keyboard reports done, the focused field is released.
		if(kb != null && kb.done)
		{			
			SetKbDone();
		}
	}

	
	public AsyncOperation LoadLv(string name)
	{
		
		return Application.LoadLevelAsync(name);
		
	}
	
	
	/// <summary>
	/// Replaces the button style only once per instance; a new instance after LogoutGC sets it
	/// again.
	/// </summary>
	public void GuiTxSetting()
	{
		if(isSetGuiTx)
		{
			return;
		}
		isSetGuiTx = true;
		GUI.skin.button = Global.i.BldTxStyle();
	}
	
	
	public string NumField(string id, Rect rect, string tx, bool isHint, int len)
	{
		return TxField(id, rect, tx, len, iPhoneKeyboardType.NumberPad, false, isHint);
	}
	
	public string NameField(string id, Rect rect, string tx,  bool isHint, int len)
	{
		return TxField(id, rect, tx, len, iPhoneKeyboardType.Default, false, isHint);
	}
	
	public string PwField(string id, Rect rect, string tx,  bool isHint, int len)
	{
		
		return TxField(id, rect, tx, len, iPhoneKeyboardType.Default, true, isHint);
	}
	public string EmailField(string id, Rect rect, string tx,  bool isHint, int len)
	{
		return TxField(id, rect, tx, len, iPhoneKeyboardType.EmailAddress, false, isHint);
	}
	
	
	
	/// <summary>
	/// Draws the field as a GUI button. A click on an unfocused field opens the keyboard and
	/// records id as the focused field. While the field is focused, the returned text comes from
	/// the keyboard. Passwords are masked for display and the keyboard starts empty. The result is
	/// clipped to len by Tool.ValidLen and then passed through SwithPlat.IptLut.
	/// </summary>
	private string TxField(string id, Rect rect, string tx,  int len, iPhoneKeyboardType type, bool isPw, bool isHint)
	{
		bool focus = IsFieldFocus(id);
		string showVal = isPw ? Tool.ConvPw(tx) : tx;
		showVal = focus ? Tool.AddShell(showVal) : showVal;
		bool inputVal = GUI.Button(rect, showVal);
		if( inputVal && !focus)
		{
			kbId = id;
			MobileNative.i.HideKbInput (!isHint);
			kb = iPhoneKeyboard.Open(isPw ? string.Empty :tx, type, false, false, isPw);
		}
		
		tx = Tool.ValidLen(focus ? kb.text : tx, len );
		return SwithPlat.IptLut(tx);
	}
	
	private iPhoneKeyboard kb;
	private string kbId;
	public bool IsFieldFocus(string id)
	{
		return id == kbId;
	}
	
	private void SetKbDone()
	{
		kbId = null;
		kb = null;
	}
	
	public void ClearKb()
	{
		if(kb == null)
		{
			return;
		}
		
		kb.text = string.Empty;
	}
	
	public void UnactKb()
	{
		if(kb == null)
		{
			return;
		}
		
		kb.active = false;
		// Clears focus at once, without waiting for Update to see the keyboard finish.
		SetKbDone();
	}
	
	public void Vibrate()
	{
		iPhoneUtils.Vibrate();
	}
	
	public long FileLen(System.IO.FileInfo fi)
	{
		return fi.Length;
	}
	
	public string UniqueId()
	{
		string id = MobileNative.i.GetMeid();
		// Falls back to Unity's device identifier when the native MEID is empty.
		if(CommonUtils.IsEmpty(id))
		{
			id = SystemInfo.deviceUniqueIdentifier;	
		}
		return id;
	}
	
	
	public void ActView(string viewController, NativeCallback callback)
	{
		Debug.Log("[Native.ActView] viewController: " + viewController);
		NativeToolParam param = new NativeToolParam();	
		param.viewController = viewController;
		param.rwPath = rwPath + "img/head.jpg";
		// The controller name is also the callback key, so Callback routes the result back to this
		// caller.
		callbacks[viewController] = callback;
		NativeToolkitBinding.activateUIWithController(param);
	}
	

	
	public void CropScreenShot(string path)
	{
		NativeToolkitBinding.CropScreenShot(path);
	}
	
	public void BuyItem(string key, ShopItem item, params object[] objs)
	{
		Debug.Log("[Native.BuyItem] key: " + key + ", prodId: " + item.sId);		
		// OPPO purchases skip the native store and go through a server message instead, with no
		// callback registered.
		if(SwithPlat.IsOPPO())
		{
			BuyItem(item);			
			return;
		}
		if(!SwithPlat.IsKR())
		{
			DarkUi.i.TopWait();
		}
		// The native purchase result arrives through Callback under key and is handled by
		// SwithPlat.PayReceive.
		callbacks[key] = SwithPlat.PayReceive;
		MobileNative.i.BuyItem(key, item, objs);
	}
	
	public void BuyItem(ShopItem item)
	{
		JSONObject json = null;
		if(SwithPlat.IsOPPO())
		{
			// The "p" message uses channel "5" for OPPO and "4" for all others, and both carry the
			// item id.
			json = GameUtils.GetJSONObject("p", "5", new object[]{"i", item.sId});
		}
		else
		{
			json = GameUtils.GetJSONObject("p", "4", new object[]{"i", item.sId});
		}
		json.JustAdd("ShopItem", item);
		GameUtils.SendMsg(json);	
	}
	
	public void CallNative(ShopItem item)
	{
		MobileNative.i.CallNative(item);
	}
	
	public void JSCall(string funcName, params object[] args)
	{
	}	
	
	public void Callback(string callId, string param)
	{
		// Ids with no registered callback are ignored.
		if(!callbacks.ContainsKey(callId))
		{
			return;
		}
		
		Debug.Log("[Native.Callback] key: " + callId + ", param: " + param);
		NativeCallback callback = callbacks[callId];
		// The entry is removed before the call, so the callback can register itself again under
		// the same id.
		callbacks.Remove(callId);
		callback(param);
	}
	
	private bool IsPlatInit()
	{
		return true;

	}
	
	public void CheckNetSettings()
	{
		// Unknown reachability values are treated as WiFi. GPRS is never set here; only
		// HandShakeCheck switches to it.
		switch(iPhoneSettings.internetReachability)
		{
			case iPhoneNetworkReachability.ReachableViaWiFiNetwork:
				Debug.Log("[Native.CheckNetSettings] WiFi");
			    NetSetting = NetSettings.WIFI;
				break;
			case iPhoneNetworkReachability.ReachableViaCarrierDataNetwork:
				Debug.Log("[Native.CheckNetSettings] GPRS or 3G");
				NetSetting = NetSettings.G3;
				break;
			case iPhoneNetworkReachability.NotReachable:
				Debug.Log("[Native.CheckNetSettings] Not Reachable");
			    NetSetting = NetSettings.NONE;
				break;
			default:
				Debug.Log("[Native.CheckNetSettings] default WiFi");
			    NetSetting = NetSettings.WIFI;
				break;
		}
	}
	
	public void CheckNetAble()
	{
		// Resets the retry count and state for a new attempt. With no connection, the state
		// becomes ENABLE at once, so the next Update shows the reconnect alert.
		handShakeCnt = 0;
		netState = NetState.NONE;
		NoticeUi.iNote(LocalLang.NetConst.CONNECTING);
		switch(NetSetting)
		{
			case NetSettings.WIFI:
			case NetSettings.G3:
			case NetSettings.GPRS:
				HandShake();
				break;
			case NetSettings.NONE:
				netState = NetState.ENABLE;
				break;
		}
		

	}
	
	private void ReHandShke(JSONObject json)
	{
		switch(NetSetting)
		{
			case NetSettings.WIFI:
			case NetSettings.G3:
				break;
			case NetSettings.GPRS:
				// Only the GPRS setting installs the proxy before posting. The post is
				// asynchronous and its reply goes to HandShakeRet.
				HTTPBase.Proxy = new WebProxy(Constants.gprs3gProxy);
				break;
		}
		HTTPBase.PostDataThread(UrlMgr.server, json, HandShakeRet);
	}
	
	private void HandShake()
	{
		JSONObject json = new JSONObject();
		json.Add("m", "h");				
		json.Add("fp", SwithPlat.HandShake());
		ReHandShke(json);
	}
	
	private void HandShakeRet(ResponseData data)
	{
		switch(NetSetting)
		{
			case NetSettings.GPRS:
				// The GPRS route checks the HTTP status and reads resp. The default route checks
				// the error fields and reads wwwText, and it is the only one that stores a cookie
				// from the headers.
				if(data.status == HttpStatusCode.OK)
				{
					Debug.Log("[Native.HandShakeRet] OK ");
					JSONObject retJson = JSONObject.Parse(data.resp);
					if(retJson == null)
					{
						Debug.Log("[Native.HandShakeRet] OK Parse JSON Error : " + data.resp);
						HandShakeCheck(data);
						return;
					}
					
					// A stop message takes priority over all other keys in the reply.
					if(StopServer(retJson))
					{
						return;
					}
					
					if(retJson.RecdHasKey("amozon_pay"))
					{
						SwithPlat.canBuy =  retJson.GetRecd<string>("amozon_pay") == "1";
					}
					if(retJson.RecdHasKey("ignore_online"))
					{
						Global.i.ignoreOnline = retJson.GetRecd<string>("ignore_online") == "1";
					}
					if(retJson.RecdHasKey("cdn_server_url"))
				    {
						UrlMgr.cdnServer = CommonUtils.URLDecode( retJson.GetRecd<string>("cdn_server_url") );
					}
					// The three keys read just above are read again in ParseHandshake together
					// with the rest.
					MobileNative.i.VerCompare(retJson);
					SetUseCookie(retJson);
					ParseHandshake(retJson);
					
				}
				else
				{
					Debug.Log("[Native.HandShakeRet] status : " + data.status);
					HandShakeCheck(data);
				}				
				break;
			default:
				string wwwErr = data.www.error;
				if(!CommonUtils.IsEmpty(data.respError) || !CommonUtils.IsEmpty(wwwErr))
				{					
					Debug.Log("[Native.HandShakeRet] data.respError : " 
					         + data.respError + ", data.www.error : " + wwwErr);
					HandShakeCheck(data);
				}
				else
				{		
					Dictionary<string, string> headers = data.www.responseHeaders;
					Debug.Log("[Native.HandShakeRet] data.www.text : " + data.www.url + " - " + data.wwwText);
					Debug.Log("[Native.HandShakeRet] data.www.text : " + data.wwwText);
					JSONObject retJson = JSONObject.Parse(data.wwwText);
					if(retJson == null)
					{
						HandShakeCheck(data);
						return;
					}
					
					if(StopServer(retJson))
					{
						return;
					}
					
					MobileNative.i.VerCompare(retJson);
					
					SetUseCookie(retJson);
					if(headers.ContainsKey("SET-COOKIE"))
				    {
						string cookie  = headers["SET-COOKIE"];
						Debug.Log("[Native.HandShakeRet] Cookie received");
						HTTPBase.SetCookie(cookie);
					}
					
					if(retJson.RecdHasKey("amozon_pay"))
					{
						SwithPlat.canBuy =  retJson.GetRecd<string>("amozon_pay") == "1";
					}
					
					if(retJson.RecdHasKey("ignore_online"))
					{
						Global.i.ignoreOnline = retJson.GetRecd<string>("ignore_online") == "1";
					}
					
					if(retJson.RecdHasKey("cdn_server_url"))
				    {
						UrlMgr.cdnServer = CommonUtils.URLDecode( retJson.GetRecd<string>("cdn_server_url") );
					}
					ParseHandshake(retJson);
				}
				
				
				break;
		}
	}	
	/// <summary>
	/// Each failed handshake bumps the counter and resends the same JSON. WiFi gives up when the
	/// count passes 3, so there are four attempts in all. G3 and GPRS swap on every failure, and
	/// the swap turns the proxy on or off. They give up when the count passes 6, so there are seven
	/// attempts that alternate between the two.
	/// </summary>
	private void HandShakeCheck(ResponseData data)
	{
		switch(NetSetting)
		{
			case NetSettings.WIFI:
				handShakeCnt++;
				Debug.Log("[Native.HandShakeRet] handShakeCnt: " + handShakeCnt);
				if(handShakeCnt > 3)
				{
					netState = NetState.ENABLE;
				}
				else
				{
					ReHandShke(data.sendJson);
				}
				break;
			case NetSettings.G3:
				handShakeCnt++;
				NetSetting = NetSettings.GPRS;
				if(handShakeCnt > 6)
				{
					netState = NetState.ENABLE;
				}
				else
				{
					ReHandShke(data.sendJson);
				}
				break;
			case NetSettings.GPRS:
				handShakeCnt++;
				NetSetting = NetSettings.G3;
				if(handShakeCnt > 6)
				{
					netState = NetState.ENABLE;
				}
				else
				{
					ReHandShke(data.sendJson);
				}
				break;	
		}
	}
	
	public void AlertNetEnable(bool isSetUpdFlag)
	{
		// Alert 10500 calls Reconnect on OK, passing isSetUpdFlag as its parameter, and quits on
		// cancel.
		MsgConfirmUI.i.Alert(true, new OkFunction(Reconnect), isSetUpdFlag, new CancelFunction( Tool.Quit), null, "10500", new string[0]);
	}
	public void Reconnect(object param)
	{
		// The parameter is the flag given to AlertNetEnable; true lets Update poll the new
		// handshake result again.
		bool isSetUpdFlag = (bool)param;
		CheckNet();
		NoticeUi.iNote(LocalLang.NetConst.CONNECTING);
		if(isSetUpdFlag)
		{
			isChkNet = false;
		}
	}
	
	public void MsgFromPlat(string param)
	{
		IPlatform.IPlat.MsgFromPlat(param);
		DarkUi.i.isAct = false;
	}
	
	public void LoginErr(string tip)
	{
		LoginUi.iLoginErr(tip );
		// After showing the error, the stored preferences are cleared.
		Tool.DelPrefs();
	}
	
	public void LoadIdPw()
	{
		LoadMgr.i.uId = Tool.GetStrPrefs("id");
		LoadMgr.i.uPw = Tool.GetStrPrefs("pw");
		
	}
	
	public void SaveIdPw(string id, string pw)
	{
		LoadMgr.i.uId = id;
		LoadMgr.i.uPw = pw;
		// The id and password are kept in preferences under the keys "id" and "pw", which LoadIdPw
		// reads back.
		Tool.SetPrefs("id", id);
		Tool.SetPrefs("pw", pw);
		
	}
	
	public void Logout(System.Object param)
	{
		Global.i.Logout(param);
	}
	
	public void InviteFrd(string callId, NativeCallback callback)
	{
		Debug.Log("[Native.InviteFrd] callId : " + callId );
		// A null callback is not registered, so a result for this id is ignored by Callback.
		if(callback != null)
		{
			callbacks[callId] = callback;
		}
		NativeToolParam p = new NativeToolParam();
		p.viewController = callId;
		MobileNative.i.InviteFrd(p);
	}
	
	public void GetFreeBone(System.Object param)
	{
		MobileNative.i.GetFreeBone(param);
	}	
	
	public void InviteFrd(User u)
	{
		MobileNative.i.InviteFrd(u);
	}
	
	public void AboutUs()
	{
		Application.OpenURL(Constants.aboutUrl);
	}
	
	public void UserInfo(string id, int lv, bool isBoy, string nick)
	{
		NativeToolkitBinding.UserInfo(id, lv, isBoy, nick);
	}
	
	public void MarkErr(string errId, string msg, string cls)
	{
		NativeToolkitBinding.MarkErr(errId, msg, cls);
	}
	
	public void MarkEvt(string evtId)
	{
		NativeToolkitBinding.MarkEvt(evtId);
	}
	
	public void MarkParam(string evtId)
	{
		NativeToolkitBinding.MarkParam(evtId);
	}
	
	public void AddMarkParam(string key, object val)
	{
		NativeToolkitBinding.AddMarkParam(key, val);
	}
	
	private object[] chooseParas;	
	public void ChooseImg(Transform tf, BagItem item)
	{
		// A pick that is still pending is closed first, which drops its saved parameters before
		// the new ones are stored.
		if(callbacks.ContainsKey("GetPhoto"))
		{
			ChooseOk("close");	
		}		
		
		PicViewUi.i.isAct = false;		
		string path = BagMgr.i.ConcatPath(item);
		// ChooseOk reads these back by position: transform, bag item, then the relative path.
		chooseParas = new object[]{tf, item, path};
		callbacks["GetPhoto"] = ChooseOk;
		Debug.Log("[Native.ChooseImg] " + item.key);
		NativeToolkitBinding.ChooseImg(rwPath + path, item.std.hw, item.std.vw);
	}
	
	public void ChooseOk(System.Object param)
	{
		string path =  param as string;
		// "close" only clears the saved parameters; any other value is the path of the picked
		// image file.
		if(path == "close")
		{
			chooseParas = null;
			return;
		}
		
		Transform tf = chooseParas[0] as Transform;
		BagItem item = chooseParas[1] as BagItem;
		string pth = chooseParas[2] as string;
		item.path = pth;
		// The version is raised before the upload position is built, so the upload and the cache
		// entry both use the new version.
		item.ver++;
		JSONObject json = new JSONObject();	
		string ppath = BagMgr.i.ConcatPaintPosi(item, item.ver);
		json.Add("m", "u");
		json.Add("cmd", "13");
		json.Add("p", ppath);
		json.Add("item_id", item.sId);
		json.Add("item_idx", item.idx);
		json.Add("item_p", item.path);
		// Uploads the file with a "u" message carrying cmd "13", the position and the item data.
		// The cached image for the item path is then dropped so the new one replaces it.
		GameUtils.UploadImg(path, json);
		
		HeadImgManager.DelData(item.path);
		if(tf == null || item.path == null)  
		{
			return;
		}
		ImgData imgData = HeadImgManager.AddData(item.path, item.path, item.ver);
		object[] oArr = new object[]{tf, imgData};
		// Loads the local file and hands it to GetPhotoImg with the transform and cache entry.
		GameUtils.StartGetLocalWWW(path, GetPhotoImg, oArr);
		ChooseOk("close");
	}
	
	public void GetPhotoImg(WWW www, System.Object param)
	{
		object[] oArr = param as object[];
		Transform tf = oArr[0] as Transform;
		ImgData imgData = oArr[1] as ImgData;
		Texture2D tt = GameUtils.GetImgToData(imgData, www);
		// The texture goes into the second material, so the renderer must have at least two.
		tf.renderer.materials[1].mainTexture = tt;
	}
	
	
	
	public void ChkBusi()
	{
		Debug.Log("[Native.ChkBusi]");
		MobileNative.i.ChkBusi();
	}
	
	public void CallNative(String method, params object[] param)
	{
		MobileNative.i.CallNative(method, param);
	}
	// !android
	public bool HasSDCard()
	{
		return MobileNative.i.HasSDCard();
	}
	
	public string GetExternalStorageDirectory()
	{
		return MobileNative.i.GetExternalStorageDirectory();
	}
	
	public string GetWriteFileDir()
	{
		return MobileNative.i.GetWriteFileDir();
	}
	
	
	public void PCMStart()
	{
		MobileNative.i.PCMStart();
	}
	
	public void PCMStop()
	{
		MobileNative.i.PCMStop();
	}
	
	public void PCMPlay()
	{
		MobileNative.i.PCMPlay();
	}
	
	public bool IsWebPlayer()
	{
		return false;
	}
	public bool IgnoreItem(String itemId)
	{
		return MobileNative.i.IgnoreItem(itemId);
	}
	public bool IgnoreOnlineItem(String itemId)
	{
		return MobileNative.i.IgnoreOnlineItem(itemId);
	}

	public void LoginOppo()
	{
		MobileNative.i.LoginOppo();
	}
	
	public void DoOppoBuy(string amount, string callBackUrl, string partnerOrder,
                          string productDesc, string productName, 
                          string type, string count)
	{
		MobileNative.i.DoOppoBuy(amount, callBackUrl, partnerOrder,
                          productDesc, productName, 
                          type, count);
	}
	
	public void ReloginOppo()
	{
		MobileNative.i.ReloginOppo();
	}
    
    private void ParseHandshake(JSONObject json)
    {
	// Each key is optional; a missing key leaves the stored value unchanged.
	if(json.RecdHasKey("amozon_pay"))
	{
		SwithPlat.canBuy =  json.GetRecd<string>("amozon_pay") == "1";
	}
	if(json.RecdHasKey("ignore_online"))
	{
		Global.i.ignoreOnline = json.GetRecd<string>("ignore_online") == "1";
	}
	if(json.RecdHasKey("cdn_server_url"))
	{
		UrlMgr.cdnServer = CommonUtils.URLDecode( json.GetRecd<string>("cdn_server_url") );
	}
	if(json.RecdHasKey("cur_root_ver"))
	{
		BaseData.curRootVer =  json.GetRecd<string>("cur_root_ver");
	}
	if(json.RecdHasKey("weather"))
	{
		BaseData.weather =  json.GetRecd<int>("weather");
	}
	if(json.RecdHasKey("act_view"))
	{
		BaseData.actView =  json.GetRecd<int>("act_view");
	}
	if(json.RecdHasKey("act_start_time"))
	{
		BaseData.actStartTime =  json.GetRecd<string>("act_start_time");
	}
	
	if(json.RecdHasKey("act_end_time"))
	{
		BaseData.actEndTime =  json.GetRecd<string>("act_end_time");
	}
	
	if(json.RecdHasKey("act_spring_view"))
	{
		BaseData.actSpringView =  json.GetRecd<int>("act_spring_view");
	}
	
	// The same act_start_time and act_end_time values also fill the spring event times.
	if(json.RecdHasKey("act_start_time"))
	{
		BaseData.actSpringStartTime =  json.GetRecd<string>("act_start_time");
	}
	
	if(json.RecdHasKey("act_end_time"))
	{
		BaseData.actSpringEndTime =  json.GetRecd<string>("act_end_time");
	}
	
	if(json.RecdHasKey("show_world_msg"))
	{
		BaseData.showWorldMsg =  json.GetRecd<int>("show_world_msg") == 1;
	}
	
	if(json.RecdHasKey("now_server_time"))
	{
		BaseData.nowServerTime = json.GetRecd<string>("now_server_time" );
		// The server time is kept both as the raw string and as a parsed date.
		BaseData.nowServerDateTime = CommonUtils.DateParse(BaseData.nowServerTime);
	}
	
	if(json.RecdHasKey("sale_start_time"))
	{
		BaseData.saleStartTime = json.GetRecd<string>("sale_start_time" );
	}
	
	if(json.RecdHasKey("sale_end_time"))
	{
		BaseData.saleEndTime = json.GetRecd<string>("sale_end_time" );
	}
	
	
	if(json.RecdHasKey("act_limit_start"))
	{
		BaseData.actLimitStartTime = json.GetRecd<string>("act_limit_start");
	}
	
	if(json.RecdHasKey("act_limit_end"))
	{
		BaseData.actLimitEndTime = json.GetRecd<string>("act_limit_end" );
	}
            
                
    }   
}

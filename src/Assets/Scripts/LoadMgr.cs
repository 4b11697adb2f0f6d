/*
 * Downloads a versioned root XML manifest, or falls back to the bundled copy, then fetches every
 * listed config, texture, audio and bundle file, plus an optional resCfg manifest of CDN assets.
 * It then hands the XML text to the game's managers and finally sends the login request. ParseRoot
 * and ParseResCfg fill nowLoadInfos and nowLoadDatas and count entries in resCnt. LoadRes requests
 * the infos in parallel and the datas one at a time. Every completion calls TryEndLoad, and
 * EndLoad runs once loadCnt reaches resCnt. ResourceDic also keeps every resCfg entry, so
 * DownLoadResource coroutines can fetch lower-priority assets on demand later.
 */
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

public class LoadMgr
{
	#region 变量

	/// <summary>
	/// Store keys for the three config files whose reload is tracked by the isUpd flags; LoadEach
	/// compares the stripped resource name against them.
	/// </summary>
	private const string L_CONS_XML = "xml/lang/cons";
	private const string CONS_XML = "xml/constants";
	private const string RES_INFO = "xml/res_info";

	/// <summary>
	/// Account credentials used by Login; Business sets uId to a non-empty value on auto-login so
	/// the empty-id branch is skipped.
	/// </summary>
	public string uId;
	public string uPw;
	/// <summary>
	/// Set when a login request has already been made or is not needed, which makes Login() after
	/// loading return without requesting again.
	/// </summary>
	bool isLogin;
	List<ResInfo> nowLoadInfos;
	List<ResourceData> nowLoadDatas;

	/// <summary>
	/// Keys of ResourceDic entries still waiting in a DownLoadResource pass; download callbacks
	/// dequeue from it, so it is shared state between the coroutine and those callbacks.
	/// </summary>
	public Queue battleResourceQueue = new Queue();
	public Dictionary<string, ResourceData> ResourceDic = new Dictionary<string, ResourceData>();

	private bool isUpdUrlXml;
	private bool isUpdConsXml;
	private bool isUpdResInfo;

	/// <summary>
	/// resCnt counts queued loads, and loadCnt counts TryEndLoad calls starting from -1. The extra
	/// call in ParseRoot or ParseResCfg lifts it to 0, so EndLoad fires exactly when completions
	/// equal resCnt; for 3 infos and 2 datas, resCnt is 5 and the fifth completion ends loading.
	/// </summary>
	private int resCnt;
	private int loadCnt;

	/// <summary>
	/// Progress over the sequential resCfg downloads only; 2 done of 4 gives 0.5 on the update bar.
	/// </summary>
	private int curDownLoadNums;
	private int totalNums;

	private Queue dataQueue = new Queue();
	/// <summary>
	/// Marks xml/txt names that were freshly downloaded this session; isReload reads it and treats
	/// absent keys as false.
	/// </summary>
	private Dictionary<string, bool> reloadDict = new Dictionary<string, bool>();
    #endregion

	#region 实例化

	static LoadMgr _i;

	LoadMgr() { }

	/// <summary>
	/// Lazily creates the single instance and runs Init on first access; after LogoutGC clears _i,
	/// the next access builds a fresh instance with new lists and counters.
	/// </summary>
	public static LoadMgr i
	{
		get
		{
			if (_i == null)
			{
				_i = new LoadMgr();
				_i.Init();
			}
			return _i;
		}
	}

	#endregion

	#region 对外

	public static void LogoutGC()
	{
		_i = null;
	}

	#endregion

	void Init()
	{
		loadCnt = -1;
		nowLoadInfos = new List<ResInfo>();
		nowLoadDatas = new List<ResourceData>();
	}

	/// <summary>
	/// A pending bind jumps to the register step and returns before StartLoad, so no resources load
	/// in that case.
	/// </summary>
	public void Business()
	{
		Debug.Log("[LoadMgr.StartBus] Start business.");
		if (LoginUi.isBind)
		{
			LoginUi.iActStep(LoginStep.Reg);
			return;
		}
		// In a debug build with isDelPrefs, both auto-login and stored credentials are skipped,
		// leaving uId as it was.
		if (Debug.isDebugBuild && Constants.isDelPrefs)
		{
		}
		else if (SwithPlat.AutoLogin())
		{
			isLogin = true;
			uId = "Any Value";
		}
		else if (uId == null && !SwithPlat.Is360() && !SwithPlat.IsMinu() && !SwithPlat.IsHuaWei())
		{
			Native.i.LoadIdPw();
		}
		// With no id, the listed platforms and account switching show the entry screen; otherwise
		// a login request with empty credentials is sent and isLogin is set so it is not repeated
		// after loading.
		if (string.IsNullOrEmpty(uId))
		{
            if (SwithPlat.Is91Plat() || SwithPlat.IsRenrenPlat()
                || SwithPlat.IsOPPO() || SwithPlat.Is360()
                || SwithPlat.IsMinu() || SwithPlat.IsHuaWei())
			{
				LoginUi.iActStep(LoginStep.Entry);
			}
			else if (LoginUi.isSwitch)
			{
				Debug.Log("[LoadMgr.Business] switch login .");
				LoginUi.iActStep(LoginStep.Entry);
			}
			else
			{
				isLogin = true;
				LoginAction.i.ReqLogin(true, string.Empty, string.Empty);
			}
		}
		else
		{
			LoadUi.i.Go();
		}
		// Loading starts on every path except binding, in parallel with whatever login UI was
		// chosen above.
		StartLoad();
	}

	public void StartLoad()
	{
		// The manifest name is "down/root_<ver>.xml", and a non-empty BaseData.curRootVer
		// overrides Constants.innerVer. The same relative name is used for the server URL and the
		// local write path.
		string rootName = "down/root_" + Constants.innerVer + ".xml";
		if (!CommonUtils.IsEmpty(BaseData.curRootVer))
		{
			rootName = "down/root_" + BaseData.curRootVer + ".xml";
		}
		string url = UrlMgr.downServer + rootName;
		string nativePath = Native.i.rwPath + rootName;
		ImgData img = HeadImgManager.GetImgData(rootName);
		img.HeadUrl = rootName;
		img.LoadCnt = 3;
        GameUtils.DownloadFile(img, url, nativePath, ParseRoot, null);
	}

	void ParseRoot(WWW res, object param)
	{
		// Cleared first so a repeated parse does not keep entries from an earlier manifest.
		ResourceDic.Clear();
		// On a download error the bundled "xml/root" text from the store is parsed instead, so
		// loading still proceeds offline.
		string NativeXml = string.IsNullOrEmpty(res.error)?res.text:Store.i.GetRes<string>("xml/root");
		foreach (XmlElement xe0 in XMLFactory.ParseXML(NativeXml))
		{
			ParseEle(xe0, string.Empty);
		}
		// Without a resCfg entry, the initial TryEndLoad runs here. With one, it waits until
		// ParseResCfg has added its entries to resCnt, so loading cannot end early.
		if (!IsHasResCfg)
		{
			TryEndLoad();
			LoadRes();
		}
		else
		{
			string http = string.Format("{0}{1}.{2}", resCfgInfo.path, resCfgInfo.name, resCfgInfo.type);
			GameUtils.GetWWW(new ImgData() { HeadUrl = http, ImgVer = resCfgInfo.ver, callback = LoadResCfg }, null, resCfgInfo);
		}

	}
	bool IsHasResCfg = false;
	ResInfo resCfgInfo;

	private void LoadResCfg(DownLoadData data)
	{
		// A failed or empty fetch passes null, which makes ParseResCfg fall back to the bundled
		// "xml/resCfg".
		bool ok = CommonUtils.IsEmpty(data.error) && data.www != null;
		ParseResCfg(ok ? data.www.text : null);
	}
	void ParseResCfg(string text)
	{
		string NativeXml = !CommonUtils.IsEmpty(text) ? text : Store.i.GetRes<string>("xml/resCfg");
		foreach (XmlElement xe0 in XMLFactory.ParseXML(NativeXml))
		{
			ParseResCfgEle(xe0, string.Empty);
		}
		Debug.Log("[LoadMgr.LoadRoot] Start to load resource.");
		TryEndLoad();
		LoadRes();
	}

	/// <summary>
	/// Walks the resCfg tree recursively. Every leaf becomes a ResourceData stored in ResourceDic
	/// by key, and a duplicate key overwrites the earlier one. Only entries above
	/// necessaryUpdateLevel whose local file is missing are queued for the startup download.
	/// Numeric attributes go through int.Parse, which throws on non-numeric text.
	/// </summary>
	void ParseResCfgEle(XmlElement ele, string path)
	{

		if (ele.HasChildNodes)
		{
			path += ele.Name + "/";
			foreach (XmlElement xe in ele)
			{
				ParseResCfgEle(xe, path);
			}
			return;
		}
		ResourceData info = new ResourceData();
		foreach (XmlAttribute xa in ele.Attributes)
		{
			string aV = xa.Value;
			switch (xa.Name)
			{
				case "key":
					info.key = aV;
					break;
				case "name":
					info.name = aV;
					break;
				case "type":
					info.type = (ResourceModule)int.Parse(aV);
					break;
				case "version":
					info.version = int.Parse(aV);
					break;
				case "priority":
					info.priority = int.Parse(aV);
					break;
				case "path":
					info.URL = aV;
					break;
			}
		}
		ResourceDic[info.key] = info;

		string file = info.GetNativePath();
		if (info.priority > Constants.necessaryUpdateLevel)
		{
			if (!File.Exists(file))
			{
				nowLoadDatas.Add(info);
				resCnt++;
			}
			else
			{
				info = null;
			}
		}
		else
		{
			info = null;
		}
	}

	/// <summary>
	/// Recursively walks the root manifest. Inner elements append "Name/" to the path, and each
	/// leaf becomes a ResInfo with that accumulated path. A leaf is dropped by an early return when
	/// its plat or lang attribute does not match the running platform or language.
	/// </summary>
	void ParseEle(XmlElement ele, string path)
	{
		if (ele.HasChildNodes)
		{
			path += ele.Name + "/";
			foreach (XmlElement xe in ele)
			{
				ParseEle(xe, path);
			}
			return;
		}
		ResInfo info = new ResInfo();
		bool isResCfg = false;
		foreach (XmlAttribute xa in ele.Attributes)
		{
			string aV = xa.Value;
			switch (xa.Name)
			{
				case "name":
					info.name = aV;
					isResCfg = info.name.Equals("resCfg");
					break;
				case "type":
					info.type = aV.ToLower();
					break;
				case "ver":
					info.ver = int.Parse(aV);
					break;
				case "width":
					// width is stored in h and height in v; LoadEach later passes h and v in that
					// order to Tool.WWWTexture.
					info.h = int.Parse(aV);
					break;
				case "height":
					info.v = int.Parse(aV);
					break;
				case "is_alpha":
					info.isAlpha = aV == "1";
					break;
				case "is_pow2":
					info.isPow2 = aV == "1";
					break;
				case "plat":
					// In the editor and on unlisted platforms, any entry carrying a plat attribute
					// is skipped. Mobile platforms defer the match to SwithPlat, and web platforms
					// need an exact code.
					switch (Native.i.myPlat)
					{
						case MyPlat.EDITOR:
							return;
						case MyPlat.IOS_CN:
						case MyPlat.IOS_TW:
						case MyPlat.IOS_JP:
						case MyPlat.IOS_KR:
						case MyPlat.IOS_US:
						case MyPlat.PLG_IOS_DE:
						case MyPlat.PLG_IOS_EN:
						case MyPlat.PLG_IOS_ES:
							if (SwithPlat.IsLoadMgrIos(aV)) return;
							break;
						case MyPlat.ANDROID:
						case MyPlat.ANDROID_RR:
						case MyPlat.ANDROID_91:
						case MyPlat.ANDROID_KR:
						case MyPlat.ANDROID_US:
						case MyPlat.ANDROID_360:
						case MyPlat.ANDROID_MINU:
						case MyPlat.ANDROID_HUAWEI:
						case MyPlat.PLG_ANDR_DE:
						case MyPlat.PLG_ANDR_EN:
						case MyPlat.PLG_ANDR_ES:
                            if (SwithPlat.IsLoadMgrAndr(aV)) return;
							break;
						case MyPlat.WEB_RR:
							if (aV != "rr") return;
							break;
						case MyPlat.WEB_QQ:
							if (aV != "qq") return;
							break;
						case MyPlat.WEB_SINA:
							if (aV != "xl") return;
							break;
                        case MyPlat.PLG_WEB_DE:
                            if (aV != "161") return;
                            break;
						default:
							return;
					}
					break;
				case "lang":
					// In the editor, any entry with a lang attribute is skipped, so only
					// language-neutral entries load there.
					if (Native.i.myPlat == MyPlat.EDITOR)
					{
						return;
					}
					switch (LocalLang.myLang)
					{
						case MyLang.CN:
							if (aV != "cn") return;
							break;
						case MyLang.TW:
							if (aV != "tw") return;
							break;
						case MyLang.JP:
							if (aV != "jp") return;
							break;
						case MyLang.DE:
							if (aV != "de") return;
							break;
						case MyLang.EN:
							if (aV != "en") return;
							break;
						case MyLang.ES:
							if (aV != "es") return;
							break;
						case MyLang.US:
							if (aV != "us") return;
							break;
						case MyLang.KR:
							if (aV != "kr") return;
							break;
						default:
							return;
					}
					break;
			}
		}
		// The resCfg entry is not counted in resCnt; it is fetched separately by ParseRoot and
		// then drives ParseResCfg.
		if (!isResCfg)
		{
			info.path = path;
			nowLoadInfos.Add(info);
			resCnt++;
		}
		else
		{
			info.path = path;
			resCfgInfo = info;
			IsHasResCfg = true;
		}
	}

	/// <summary>
	/// Manifest files are all requested at once with LoadEach as the callback. resCfg assets are
	/// downloaded one at a time, each finish starting the next from dataQueue in LoadEachRes. Both
	/// lists are released afterwards, so another parse needs a new instance.
	/// </summary>
	void LoadRes()
	{
		dataQueue.Clear();
		if (nowLoadDatas.Count > 0)
		{
			// The update bar is shown only when there are resCfg assets to fetch; otherwise it is
			// filled and hidden at once.
			UpdateUI.Act();
			UpdateUI.SetprogressText(string.Empty);
			UpdateUI.SetInfoText(LocalLang.NetConst.Updating);
		}
		else
		{
			UpdateUI.SetprogressText(1f);
			UpdateUI.UnAct();
		}
		curDownLoadNums = 0;
		totalNums = nowLoadDatas.Count;
		for (int i = 0; i < nowLoadInfos.Count; i++)
		{
			ResInfo info = nowLoadInfos[i];
			string http = string.Format("{0}{1}.{2}",info.path,info.name,info.type);
			GameUtils.GetWWW(new ImgData() { HeadUrl = http, ImgVer = info.ver, callback = LoadEach }, null, info);
		}
		nowLoadInfos = null;
		for (int i = 0; i < nowLoadDatas.Count; i++)
		{
			ResourceData info = nowLoadDatas[i];
			dataQueue.Enqueue(info);
		}
		nowLoadDatas = null;
		if (dataQueue.Count > 0)
		{
			ResourceData info = dataQueue.Dequeue() as ResourceData;
			
			string http = info.URL;
			ImgData img = new ImgData();
			img.HeadUrl = http;
			img.ImgVer = info.version;
			img.callback = null;
			img.asset = true;
			img.useCDN = true;
			GameUtils.DownloadFile(img, img.GetNetPath(),img.GetImgNativePath(), null, info, LoadEachRes);
		}
	}

	void LoadEach(DownLoadData data)
	{
		// A failed file still counts toward completion, so one error cannot stall EndLoad; nothing
		// is stored under its name.
		if (data.error != null)
		{
			Debug.LogWarning("[LoadMgr.LoadEach] Error: " + data.error);
			TryEndLoad();
			return;
		}
		WWW www = data.www;
		object res = null;
		ResInfo info = data.param as ResInfo;
		string name = info.path + info.name;
		switch (info.type)
		{
			case "xml":
			case "txt":
				// For text files the first path segment, the manifest's top element, is stripped.
				// For example, "root/xml/lang/cons" becomes "xml/lang/cons", which matches
				// L_CONS_XML. Other types keep the full name as their store key.
				int iRoot = name.IndexOf("/");
				name = name.Substring(iRoot + 1);
				switch (name)
				{
					case L_CONS_XML:
						isUpdUrlXml = true;
						break;
					case CONS_XML:
						isUpdConsXml = true;
						break;
					case RES_INFO:
						isUpdResInfo = true;
						break;
				}
				reloadDict[name] = true;
				res = www.text;
				break;
			case "assetbundle":
				res = www.assetBundle;
				break;
			case "png":
			case "jpg":
				res = Tool.WWWTexture(www, (int)info.h, (int)info.v, info.isAlpha);
				ResInfoMgr.i.SetPic(name, info);
				break;
			case "ogg":
			case "mp3":
			case "wav":
				res = www.GetAudioClip(true);
				break;
		}
		Store.i.SetRes(name, res);
		TryEndLoad();
	}

	/// <summary>
	/// Counts the finished download even on error, updates progress, then starts the next queued
	/// asset before calling TryEndLoad. The chain therefore continues until dataQueue is empty.
	/// </summary>
	void LoadEachRes(DownLoadData data)
	{
		curDownLoadNums++;
		if (!CommonUtils.IsEmpty(data.error))
		{
			Debug.LogWarning("[LoadMgr.LoadEach] Error: " + data.error);
		}
		if (totalNums != 0 && curDownLoadNums >= 0)
		{
			
			UpdateUI.SetprogressText((float)curDownLoadNums / totalNums);
		}
		if (curDownLoadNums >= totalNums)
		{
			UpdateUI.SetprogressText(1.0f);
			UpdateUI.UnAct();
		}
		if (dataQueue.Count > 0)
		{
			ResourceData info = dataQueue.Dequeue() as ResourceData;

			string http = info.URL;
			ImgData img = new ImgData();
			img.HeadUrl = http;
			img.ImgVer = info.version;
			img.callback = null;
			img.asset = true;
			img.useCDN = true;
			GameUtils.DownloadFile(img, img.GetNetPath(), img.GetImgNativePath(), null, info, LoadEachRes);
		}
		TryEndLoad();
		data.Gc();
		if (data.www != null)
			data.www.Dispose();
	}

	/// <summary>
	/// Until every counted load has reported, this only refreshes progress; the call that makes
	/// loadCnt equal resCnt hides the bar and runs EndLoad.
	/// </summary>
	void TryEndLoad()
	{
		loadCnt++;
		if (loadCnt != resCnt)
		{
			if (totalNums != 0)
			{
				UpdateUI.SetprogressText((float)curDownLoadNums / totalNums);
			}
			return;
		}
		UpdateUI.UnAct();
		EndLoad();
	}

	/// <summary>
	/// Order matters: the checker is told loading finished, the XML is handed out and freed, and
	/// only then is login attempted.
	/// </summary>
	void EndLoad()
	{
		Checker.i.LoadOk();
		PostParseXml();
		Login();
	}

	/// <summary>
	/// Public so the bundled strings can be assigned to the managers before any download; the same
	/// keys are read again in PostParseXml.
	/// </summary>
	public void PreParseXml()
	{
		LangMgr.xml = Store.i.GetRes<string>("xml/lang/cn");
		Constants.lConsXml = Store.i.GetRes<string>(L_CONS_XML);
		Constants.xml = Store.i.GetRes<string>(CONS_XML);
		ResInfoMgr.i.xml = Store.i.GetRes<string>(RES_INFO);
		PreParsePropXML();
	}

	bool isReload(string key)
	{
		return reloadDict.ContainsKey(key) && reloadDict[key];
	}

	void PreParsePropXML()
	{
		ItemMgr.i.coreXml = Store.i.GetRes<string>("xml/item");
		ItemMgr.i.desXml = Store.i.GetRes<string>("xml/lang/item_des");
		ShopMgr.i.xml = Store.i.GetRes<string>("xml/shop");
	}

	/// <summary>
	/// Assigns the current store text to every manager, then lets Constants parse. Most of the text
	/// is then deleted from the store, so anything that needs it must be assigned before the DelRes
	/// calls. Keys such as xml/lang/activity and xml/lottery are not deleted here.
	/// </summary>
	void PostParseXml()
	{
		PreParseXml();
		if (isUpdUrlXml)
		{
			Constants.lConsXml = Store.i.GetRes<string>(L_CONS_XML);
		}
		if (isUpdConsXml)
		{
			Constants.xml = Store.i.GetRes<string>(CONS_XML);
		}
		if (isUpdResInfo)
		{
			ResInfoMgr.i.xml = Store.i.GetRes<string>(RES_INFO);
		}
		PreParsePropXML();
		Constants.adoptXml = Store.i.GetRes<string>("xml/lang/adopt");
		SettleMgr.xml = Store.i.GetRes<string>("xml/lang/settle_prototype");
		MsgManager.xml = Store.i.GetRes<string>("xml/lang/msg_prop");
		TaskManager.xml = Store.i.GetRes<string>("xml/lang/task");
		AchieveManager.xml = Store.i.GetRes<string>("xml/lang/achieve_prop");
		IPlatform.xml = Store.i.GetRes<string>("xml/lang/feed");
		CmdBase.xml = Store.i.GetRes<string>("xml/dog_base");
		BehavBase.xml = Store.i.GetRes<string>("xml/behav_base");
		AnimBase.xml = Store.i.GetRes<string>("xml/anim_base");
		SportMgr.i.xml = Store.i.GetRes<string>("xml/sport");
		GiftManager.i.xml = Store.i.GetRes<string>("xml/gift");
		InterMng.xml = Store.i.GetRes<string>("xml/inter");
		RwdMng.xml = Store.i.GetRes<string>("xml/rwd");
		ActivityMgr.xml = Store.i.GetRes<string>("xml/lang/activity");
		ChildrenActivityMgr.xml = Store.i.GetRes<string>("xml/children_activity");
		NActivityMgr.xml = Store.i.GetRes<string>("xml/lottery");
		TimelimitActivityMgr.xml = Store.i.GetRes<string>("xml/timelimit_activity");

		Constants.PostParseXml();

		Store.i.DelRes(L_CONS_XML);
		Store.i.DelRes(CONS_XML);
		Store.i.DelRes(RES_INFO);
		Store.i.DelRes("xml/item");
		Store.i.DelRes("xml/lang/item_des");
		Store.i.DelRes("xml/lang/adopt");
		Store.i.DelRes("xml/lang/settle_prototype");
		Store.i.DelRes("xml/lang/msg_prop");
		Store.i.DelRes("xml/lang/task");
		Store.i.DelRes("xml/lang/achieve_prop");
		Store.i.DelRes("xml/lang/feed");
		Store.i.DelRes("xml/shop");
		Store.i.DelRes("xml/dog_base");
		Store.i.DelRes("xml/behav_base");
		Store.i.DelRes("xml/anim_base");
		Store.i.DelRes("xml/sport");
		Store.i.DelRes("xml/gift");
		Store.i.DelRes("xml/inter");
		Store.i.DelRes("xml/rwd");
		Store.i.DelRes("xml/lang/cn");
		Checker.i.ParseOk();
	}

	/// <summary>
	/// Sends a login with stored credentials unless a login already happened, the platform logs in
	/// by itself, a switch is in progress, or a bind just finished. The bindEnd flag is consumed by
	/// clearing it, so it suppresses only one login.
	/// </summary>
	void Login()
	{
		if (isLogin)
		{
			return;
		}
		if (SwithPlat.IsOPPO() || SwithPlat.Is360() || SwithPlat.IsMinu() || SwithPlat.IsHuaWei())
		{
			return;
		}
		if(LoginUi.bindEnd)
		{
			LoginUi.bindEnd = false;
			return;
		}
		if(LoginUi.isSwitch)
		{
			return;
		}
		LoginAction.i.ReqLogin(false, uId, uPw);
	}

	/// <summary>
	/// Returns true only when every ResourceDic entry of the given type exists on disk. On the
	/// first missing file it starts a background download of that type, unless one is already
	/// running, and returns false. Callers are expected to poll again.
	/// </summary>
	public bool IsLoadResourceComplete(ResourceModule type)
	{
		foreach (KeyValuePair<string, ResourceData> kv in ResourceDic)
		{
			if (kv.Value.type != type)
				continue;
			ImgData info = new ImgData();
			info.HeadUrl = kv.Value.URL;
			info.ImgVer = kv.Value.version;
            info.asset = true;
            info.useCDN = true;
            string nativePath = info.GetImgNativePath();
            if (!File.Exists(nativePath))
            {
                if (!IsDownLoading)
                {
                    Global.i.StartCoroutine(DownLoadResource(type));
                }
                return false;
            }
		}
        return true;
	}

    bool IsDownLoading = false;
    /// <summary>
    /// Builds a sorted key queue for one type and checks its head every 0.01 s. A present file is
    /// dequeued, and a missing one starts a single download whose callback dequeues it. A failed
    /// download is still dequeued, which is why PostDownLoadCheck re-requests anything still
    /// absent.
    /// </summary>
    public IEnumerator DownLoadResource(ResourceModule type)
    {
        IsDownLoading = true;
        battleResourceQueue.Clear();
        List<ResourceData> resourceList = new List<ResourceData>();
        foreach (KeyValuePair<string, ResourceData> kv in ResourceDic)
        {
            if (kv.Value.type != type)
                continue;
            resourceList.Add(kv.Value);
        }
        resourceList.Sort(ResourceData.Compare);
        foreach (var rd in resourceList)
        {
            battleResourceQueue.Enqueue(rd.key);
        }
        //渐进触发
        bool downLoading = false;
        while (battleResourceQueue.Count > 0)
        {
            string key = (string)battleResourceQueue.Peek();
            ImgData img = new ImgData();
            img.HeadUrl = ResourceDic[key].URL;
            img.ImgVer = ResourceDic[key].version;
            img.asset = true;
            img.useCDN = true;
            string nativePath = img.GetImgNativePath();
            if (!File.Exists(nativePath))
            {
                if (!downLoading)
                {
                    downLoading = true;
                    // downLoading keeps only one request in flight; the loop keeps peeking the
                    // same head key until this callback removes it.
                    GameUtils.DownloadFile(img, img.GetNetPath(), img.GetImgNativePath(), null, null, (data) =>
                    {
                        downLoading = false;
                        if (battleResourceQueue.Count > 0)
                        {
                            battleResourceQueue.Dequeue();
                        }
                    });
                }
            }
            else
            {
                if (battleResourceQueue.Count > 0)
                {
                    battleResourceQueue.Dequeue();
                }
                downLoading = false;
            }
            yield return new WaitForSeconds(0.01f);
        }
        //确保资源都下载成功
        PostDownLoadCheck(resourceList);
        IsDownLoading = false;
    }

    /// <summary>
    /// Same progressive pass as the typed overload, but over every ResourceDic entry regardless of
    /// type.
    /// </summary>
    public IEnumerator DownLoadResource()
    {
        IsDownLoading = true;
        battleResourceQueue.Clear();
        List<ResourceData> resourceList = new List<ResourceData>();
        foreach (KeyValuePair<string, ResourceData> kv in ResourceDic)
        {
            resourceList.Add(kv.Value);
        }
        resourceList.Sort(ResourceData.Compare);
        foreach (var rd in resourceList)
        {
            battleResourceQueue.Enqueue(rd.key);
        }
        //渐进触发
        bool downLoading=false;
        while (battleResourceQueue.Count > 0)
        {
            string key = (string)battleResourceQueue.Peek();
            ImgData img = new ImgData();
            img.HeadUrl = ResourceDic[key].URL;
            img.ImgVer = ResourceDic[key].version;
            img.asset = true;
            img.useCDN = true;
            string nativePath = img.GetImgNativePath();
            if (!File.Exists(nativePath))
            {
                if (!downLoading)
                {
                    downLoading = true;
                    GameUtils.DownloadFile(img, img.GetNetPath(), img.GetImgNativePath(), null, null, (data) =>
                    {
                        downLoading = false;
                        if (battleResourceQueue.Count > 0)
                        {
                            battleResourceQueue.Dequeue();
                        }
                    });
                }
            }
            else
            {
                if (battleResourceQueue.Count > 0)
                {
                    battleResourceQueue.Dequeue();
                }
                downLoading = false;
            }
            yield return new WaitForSeconds(0.01f);
        }
        //确保资源都下载成功
        PostDownLoadCheck(resourceList);
        IsDownLoading = false;
    }

    /// <summary>
    /// Starts a download for every listed asset still missing on disk, all at once and without
    /// waiting for them. IsDownLoading is cleared right after this returns, even while these
    /// requests are still running.
    /// </summary>
    private void PostDownLoadCheck(List<ResourceData> rlist)
    {
        foreach (var kv in rlist)
        {
            ImgData info = new ImgData();
            info.HeadUrl = kv.URL;
            info.ImgVer = kv.version;
            info.asset = true;
            info.useCDN = true;
            string nativePath = info.GetImgNativePath();
            if (!File.Exists(nativePath))
            {
                GameUtils.DownloadFile(info, info.GetNetPath(), info.GetImgNativePath(), null, null, (data) =>
                {
                    if (battleResourceQueue.Count > 0)
                    {
                        battleResourceQueue.Dequeue();
                    }
                });
            }
        }
    }
}

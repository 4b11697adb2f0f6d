/*
 * Caches resources by path and resolves each request in order: from the cache, then from
 * Resources.Load, and otherwise from a network download through GameUtils.GetWWW. When a download
 * finishes, GetResCallback stores the result and fires every callback waiting on that path.
 * callbackDict groups callbacks per path, so one download serves all of its waiters. At most
 * MAX_SYNC_REQ_RES_COUNT paths download at once; overflow requests wait in requestQueue, which a
 * coroutine hosted on Global.i drains. GameObjects never enter the cache, so each caller receives
 * its own instance from Tool.Inst, and the icon and item helpers build their paths on top of
 * GetRes.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using System.Linq;

/// <summary>
/// 资源管理类。它用来管理游戏中的所有资源，包括GameObject，Texture，其他类（ps：instance为true的GameObject类型）。
/// 资源可以在游戏获取方便快速返回已经被加载的资源，对于未加载的资源会加载并返回，没加载的资源即时返回null，待资源加载完成后进行Callback回调。
/// 游戏有着大量的资源文件，全部加载会导致Android内存溢出，所以需要对资源进行管理。
/// 资源管理使用比较简单，API： Store.i.GetRes获取
/// </summary>
public class Store
{
	/// <summary>
	/// Cache of loaded non-GameObject resources keyed by path. A key mapped to null still counts as
	/// a hit.
	/// </summary>
	Dictionary<string, object> resStore;
	/// <summary>
	/// When a path has an entry here, the caller's param is appended to it and no download is
	/// started or callback recorded.
	/// </summary>
	Dictionary<string, List<object>> loadingParams;
	Queue<CallBackData> requestQueue = new Queue<CallBackData>();
	/// <summary>
	/// Path to the callbacks waiting on its download; a path present here means a download is in
	/// flight.
	/// </summary>
	Dictionary<string, List<CallBackData>> callbackDict = new Dictionary<string, List<CallBackData>>();
    /// <summary>
    /// GetLevelObject marks each requested level name here.
    /// </summary>
    Dictionary<string,bool> requsetDic=new Dictionary<string, bool>();
	/// <summary>
	/// Cap on paths downloading at once. curReqCount counts those paths, while totalReqCount counts
	/// waiting callbacks and is only logged.
	/// </summary>
	private const int MAX_SYNC_REQ_RES_COUNT = 100;
	private int curReqCount;
	private int totalReqCount;
	private static Store _i;
    /// <summary>
    /// True while GetResThread runs, so CallBackDataEnQueue does not start a second drain.
    /// </summary>
    private bool IsInVoking;
	private Store(){}

	/// <summary>
	/// Lazily creates the single instance and runs Init once, so the dictionaries exist before any
	/// use.
	/// </summary>
	public static Store i{
		get
		{
			if(_i == null)
			{
				_i = new Store();
				_i.Init();
			}
			return _i;
        }
    }
	
    private void Init ()
    {
        resStore = new Dictionary<string, object>();
        loadingParams = new Dictionary<string, List<object>>();
    }

    /// <summary>
    /// With useAssertLevel off, the callback fires immediately with an empty path and a null
    /// object. With it on, a downloaded bundle reaches the callback as a null object; the bundle
    /// itself is stored in ClientBattleManager.i.levelObj.assetBundle.
    /// </summary>
    public void GetLevelObject(string levelName, ResCallback callback,object param = null)
    {
        if (Constants.useAssertLevel)
        {
            requsetDic[levelName] = true;
            i.GetRes<LevelObject>(levelName, (path, obj, param1) => { callback(path, obj, param1); },param);
        }
        else
        {
            callback(string.Empty, null, null);
        }
    }

    /// <summary>
    /// 直接将资源添加到Store管理容器中，资源的key即资源的路径
    /// </summary>
    /// <param name="path">资源key（路径）</param>
    /// <param name="res">资源，这个可以是任意的资源</param>
    public void SetRes (string path, object res)
    {
        // A null resource is still stored, so later GetRes calls for this path hit the cache and
        // return null instead of loading again.
        if (res == null) {
            Debug.LogWarning("[Store.AddRes] Added resource is null, and its path is " + path);
        }
		resStore[path] = res;
	}
	
    /// <summary>
    /// 从Store的容器中删除缓存的资源
    /// </summary>
    /// <param name="path"></param>
    /// <returns></returns>
    public object DelRes(string path)
    {
        // Returns the removed object, or null when the path was not cached; it only drops the
        // cache entry.
        if (!resStore.ContainsKey(path))
        {
            return null;
        }
        object res = resStore[path];
        resStore.Remove(path);
        return res;
	}

    /// <summary>
    /// 从Store中获取资源
    /// 1.如果Store中有需要的资源，返回该资源
    /// 2.如果Store中没有需要的资源，会添加到等待回调列表
    /// </summary>
    /// <typeparam name="T">资源类型</typeparam>
    /// <param name="path">资源路径</param>
    /// <returns>如果资源已经被加载过，会直接返回该资源，否则返回null</returns>
    public T GetRes<T>(string path){
		// Passing no callback means only cached or Resources content is returned; a missing
		// resource returns null and starts no download.
		return GetRes<T>(path,null,null);
	}

    /// <summary>
    /// 从Store中获取资源
    /// 1.如果Store中有需要的资源，返回该资源
    /// 2.如果Store中没有需要的资源，会添加到等待回调列表
    /// </summary>
    /// <typeparam name="T">资源类型</typeparam>
    /// <param name="path">资源路径</param>
    /// <param name="callback">加载完成并正确之后的回调</param>
    /// <param name="param">回调参数</param>
    /// <returns>如果资源已经被加载过，会直接返回该资源，否则返回null</returns>
    public T GetRes<T> (string path, ResCallback callback, object param = null) {
        // If LoadMgr knows the path, its URL and version drive the download; otherwise the path
        // doubles as the network path with version 1.
        if (LoadMgr.i.ResourceDic.ContainsKey(path))
        {
            ResourceData resInfo = LoadMgr.i.ResourceDic[path];
            return GetRes<T>(path, resInfo.URL, resInfo.version, callback, param, true);
        }
        return GetRes<T>(path, 1,callback, param, true);
	}

    public T GetRes<T> (string path, int ver, ResCallback callback, object param = null, bool instance = true) {
        // When LoadMgr has an entry, instance is forced to true and the passed version is ignored.
        if (LoadMgr.i.ResourceDic.ContainsKey(path))
        {
            ResourceData resInfo = LoadMgr.i.ResourceDic[path];
            return GetRes<T>(path, resInfo.URL, resInfo.version, callback, param, true);
        }
        return GetRes<T>(path, path,ver, callback, param, instance);
    }

    public T GetRes<T> (string path, string netPath,int ver, ResCallback Callback, object param, bool instance = true) {
		Type type = typeof(T);
		// Built before the lookup so the same object can be queued or attached to a pending
		// download.
		CallBackData requestData = new CallBackData(Callback, param, path, netPath, ver, instance, type);
		
		object res = null;
		if (resStore.ContainsKey(path)) {
			res = resStore[path];
		} else {
			// Strings are loaded as TextAsset and converted to text further down.
			res = Resources.Load(path, type == typeof(string) ? typeof(TextAsset) : type);
			if (res == null) {
				if (loadingParams.ContainsKey(path)) {
                    List<object> paramList = loadingParams[path];
					paramList.Add(param);
				} else if (Callback != null) {
                    lock (callbackDict)
                    {
                        Debug.Log("req path:::::::::::  "+path);
                        List<CallBackData> callList=null;
                        totalReqCount++;
                        Debug.Log("total req count:++++++++++++++++++++++++++++" + totalReqCount);
                        // A download for this path is already running, so this callback just joins
                        // its list and fires when that download completes.
                        if (callbackDict.ContainsKey(path))
                        {
                            callList = callbackDict[path];
                            Debug.Log("callbackDict contains:" + path + ",add it to dic and return!");
                            callList.Add(requestData);
                            return default(T);
                        }
                        else
                        {
                            // A new path takes one download slot; when all slots are taken, the
                            // request is deferred to the queue.
                            if (curReqCount < MAX_SYNC_REQ_RES_COUNT)
                            {
                                curReqCount++;
                                callList = new List<CallBackData>();
                                callbackDict[path] = callList;
                            }
                            else
                            {
                                CallBackDataEnQueue(requestData);
                                return default(T);
                            }
                        }
                        callList.Add(requestData);

                        // asset marks bundle downloads (GameObject, LevelObject) and audio marks
                        // AudioClip downloads. paras1 carries type, request and instance through
                        // to GetResCallback.
                        ImgData imgData = new ImgData();
                        imgData.HeadUrl = netPath;
                        imgData.ImgVer = ver;

                        imgData.asset = (type == typeof(GameObject) || type == typeof(LevelObject));
                        imgData.audio = (type == typeof(AudioClip));
                        imgData.useCDN = true;
                        object[] paras1 = { type, requestData, instance };
                        GameUtils.GetWWW(imgData, GetResCallback, paras1);
                    }
                }
			}else if(typeof(string) == type){
				
				TextAsset txtAsset = res as TextAsset;
				if(txtAsset != null){
					res = txtAsset.text;
				}
			}
            // GameObjects are not cached because every caller is handed a fresh instance; strings
            // are cached as their text.
            if (res != null && type != typeof(GameObject))
            {
				SetRes(path, res);
			}
		}

        
		// On the asynchronous path this returns null now, and the callback fires later.
		if (res == null) {
			return default(T);
		}
		
		// With a callback, an available resource is delivered synchronously through it and the
		// method returns default. A GameObject is cloned with Tool.Inst first.
		if (Callback != null) {
			if (type == typeof(GameObject))
            {
				GameObject go = Tool.Inst(res as GameObject);
				Callback(path, go, param);
			}else{
				Callback(path, res, param);
			}
			return default(T);
		} else {
			return (T)res;
		}
    }

    /// <summary>
    /// Unpacks the type, request and instance flag packed by GetRes, extracts the object matching
    /// the type, caches it, then notifies every waiter on the path.
    /// </summary>
    private void GetResCallback(WWW res, object param)
    {
        object[] paras = param as object[];
        Type type = paras[0] as Type;
        CallBackData cbData = paras[1] as CallBackData;
        string path = cbData.path;
        bool instance = (bool)paras[2];
        object obj = null;
        bool isInst = false;
        // The bundle's mainAsset becomes the result and the bundle goes to Tool.UnloadAb. Waiters
        // receive clones only when the request asked for an instance; otherwise they receive the
        // asset itself.
        if (type == typeof(GameObject))
        {
            AssetBundle ab = res.assetBundle;
            if (ab != null)
            {
                obj = ab.mainAsset;
            }
            if (instance)
            {
                isInst = true;
            }
            Tool.UnloadAb(ab);
        }
        else if (type == typeof(LevelObject))
        {
            // An earlier bundle under the same URL is unloaded with Unload(false), so objects
            // already loaded from it stay alive. The new bundle replaces it, and obj stays null.
            if (ClientBattleManager.i.levelObj.assetBundle.ContainsKey(res.url))
            {
                ClientBattleManager.i.levelObj.assetBundle[res.url].Unload(false);
            }
            
            ClientBattleManager.i.levelObj.assetBundle[res.url] = res.assetBundle;
        }
        else if (type == typeof(Texture2D) || type == typeof(Texture))
        {
            obj = Tool.WWWTexture(res);
        }
        else if (type == typeof(string))
        {
            obj = res.text;
        }
        else if (type == typeof(AudioClip))
        {
            obj = res.audioClip;
        }
        // Any type not matched above leaves obj null, which SetRes logs and caches as null.
        if (type != typeof(LevelObject) && type != typeof(GameObject))
        {
            SetRes(path, obj);
        }
        
        lock (callbackDict)
        {
            if (!callbackDict.ContainsKey(path))
            {
                Debug.LogWarning("!callbackDict.ContainsKey(path) and return ::::: "+path);
                return;
            }
            // The finished download frees one slot for queued requests.
            curReqCount--;
            int callBackCount = callbackDict[path].Count;
            for (int i = 0; i < callBackCount; i++)
            {
                totalReqCount--;
                Debug.Log("total req count:----------------------------" + totalReqCount);
                CallBackData callObj=callbackDict[path][i];
                ResCallback callback = callObj.cb;
                if (!isInst)
                {
                    callback(path, obj, callObj.param);
                }
                else
                {
                    // Each waiter receives its own clone.
                    GameObject go = Tool.Inst(obj as GameObject);
                    callback(path, go, callObj.param);
                }
            }
            Debug.LogWarning("callbackDict.Remove ::::: " + path);
            // Removing the entry lets a later request for this path start a new download.
            callbackDict.Remove(path);
        }
    }

	/// <summary>
	/// 清缓存
	/// </summary>
	public void ClearRes(){
		// Clears every cached entry, including null ones, before calling Tool.MemoryUpDeep.
		resStore.Clear();
		Tool.MemoryUpDeep();
	}

    /// <summary>
    /// Drains requestQueue while slots are free. When the cap is reached it yields, so it resumes
    /// on a later frame.
    /// </summary>
    IEnumerator GetResThread()
    {
        while (requestQueue.Count > 0)
        {
            IsInVoking = true;
            if (curReqCount < MAX_SYNC_REQ_RES_COUNT)
            {
                CallBackData data = requestQueue.Dequeue();
                curReqCount++;
                if (loadingParams.ContainsKey(data.path))
                {
                    List<object> paramList = loadingParams[data.path];
                    paramList.Add(data.param);
                }
                else if (data.cb != null)
                {
                    List<CallBackData> callList = null;
                    lock (callbackDict)
                    {
                        // The path is already downloading, so the request joins that list and its
                        // slot is released before the next queued item.
                        if (callbackDict.ContainsKey(data.path))
                        {
                            callList = callbackDict[data.path];
                            callList.Add(data);
                            curReqCount--;
                            continue;
                        }
                        else
                        {
                            callList = new List<CallBackData>();
                            callbackDict[data.path] = callList;
                        }
                        callList.Add(data);

                        ImgData imgData = new ImgData();
                        imgData.HeadUrl = data.netPath;
                        imgData.ImgVer = data.version;

                        imgData.asset = (data.type == typeof(GameObject) || data.type == typeof(LevelObject));
                        imgData.audio = data.type == typeof(AudioClip);
                        imgData.useCDN = true;
                        object[] paras1 = { data.type, data, data.instance };
                        GameUtils.GetWWW(imgData, GetResCallback, paras1);
                    }
                }
            }
            else
            {
                yield return false;
            }
        }
        // Once the queue is empty the flag resets and the whole resource cache is cleared.
        IsInVoking = false;
        resStore.Clear();
    }

    /// <summary>
    /// Store is a plain class, so the coroutine is hosted on Global.i. Unity runs a coroutine up to
    /// its first yield at once, which sets IsInVoking before this method returns.
    /// </summary>
    private void CallBackDataEnQueue(CallBackData call)
    {
        requestQueue.Enqueue(call);
        if (!IsInVoking)
        {
            Global.i.StartCoroutine(GetResThread());
        }
    }

    /// <summary>
    /// 卸载地图ab资源
    /// </summary>
    /// <param name="level">level名称，卸载的时候会根据该名称进行检索</param>
    public void UnLoadLevelObject(string level)
    {
        // Takes the first bundle key containing the level name as a substring. For example, "map1"
        // also matches a URL containing "map10". With no match the key stays empty and nothing is
        // unloaded.
        string key = string.Empty;
        foreach(string temp in ClientBattleManager.i.levelObj.assetBundle.Keys)
        {
            if(temp.Contains(level))
            {
                key = temp;
                break;
            }
        }
        if(ClientBattleManager.i.levelObj.assetBundle.ContainsKey(key))
        {
            ClientBattleManager.i.levelObj.assetBundle[key].Unload(false);
            ClientBattleManager.i.levelObj.assetBundle.Remove(key);
            Tool.MemoryUpDeep();
        }
    }

	public GameObject GetItemGoRes(string itemId){
		
		GameObject go = null;
		// headerId & 0x7FF00000 selects the case. For example, 0x40A31234 matches 0x40A00000, and
		// then 0x40A31234 & 0x40AF0000 gives 0x40A30000 for the model lookup.
		int headerId = CommonUtils.ParseInt16(itemId);
        StdItem std = null;
		switch(headerId & 0x7FF00000)
		{
			case 0x40A00000:
				int floor=headerId & 0x40AF0000;
				go = GetGo(GameUtils.GetResPathById(floor));
			   // The lambda captures go and sets its texture when the load finishes, which may
			   // happen before GetRes returns.
			   i.GetRes<Texture>(GameUtils.GetResPathById(itemId), (path, obj, param) =>{
				    go.renderer.material.mainTexture = obj as Texture;
			}, go);
				break;
			case 0x20400000:
				int backId=headerId & 0x204F0000;
				go = GetGo(GameUtils.GetResPathById(backId));
				break;
			case 0x40C00000:
			    int skyId=headerId & 0x40CF0000;
				go = GetGo(GameUtils.GetResPathById(skyId));
			    i.GetRes<Texture>(GameUtils.GetResPathById(itemId), (path, obj, param) =>{
			    go.renderer.material.mainTexture = obj as Texture;
			}, null);
				break;
			case 0x20100000:
			case 0x20200000:
			case 0x20500000:
			case 0x20700000:
			case 0x30100000:
			case 0x30200000:
			case 0x30300000:
				// Uses the item's fbxId model when it has one; otherwise it uses headerId &
				// 0x7FFF0000.
				std = ItemMgr.i[itemId];
			    std = ItemMgr.i[itemId];
				if(std != null && !CommonUtils.IsEmpty(std.fbxId))
					go = GetGo(GameUtils.GetResPathById(std.fbxId));
				else
					go = GetGo(GameUtils.GetResPathById(headerId & 0x7FFF0000));
				break;
			default:
				// Items without data load a model named by the itemId itself; the rest use their
				// fbxId.
				if(ItemMgr.i.HasntData(itemId))
				{
					go = GetGo(GameUtils.GetResPathById(itemId));
					break;
				}
				std = ItemMgr.i[itemId];
				go = GetGo(GameUtils.GetResPathById(std.fbxId));
				break;
        }
		return go;
	}

	/// <summary>
	/// 生成并返回一个3d资源，并将资源的层次属性设置为指定的layer
	/// </summary>
	/// <param name="path">资源路径</param>
	/// <param name="parent">父目录</param>
	/// <param name="layer">要放入的LayerMask层，如：LayerMask.NameToLayer("UI")</param>
	/// <returns>返回资源生成的GameObject</returns>
	public GameObject GetGo(string path, Component parent, LayerMask layer){
		GameObject go = GetGo(path, parent);
		if(go == null){
			return null;
		}
		// Only the root object's layer is set; children keep theirs.
		go.layer = (int)layer;
		return go;
	}

	/// <summary>
	/// 生成并返回一个3d资源
	/// </summary>
	/// <param name="path">资源路径</param>
	/// <param name="parent">父目录</param>
	/// <returns>返回资源生成的GameObject</returns>
	public GameObject GetGo(string path, Component parent){
		GameObject go = GetGo(path);
		if(go == null){
			return null;
		}
		// parent must be non-null, because its transform is read directly.
		go.transform.parent = parent.transform;
		return go;
	}

	/// <summary>
	/// 返回一个资源，如果该资源没加载，这个函数会同步加载它，加载完成之后会返回它
	/// </summary>
	/// <param name="path">资源路径</param>
	/// <returns>返回资源生成的GameObject</returns>
	public GameObject GetGo(string path){
		// Loads synchronously with no callback, so a prefab that is not in Resources yields null.
		// The instance is cloned from the prefab via Tool.Inst.
		GameObject res = GetRes<GameObject>(path);
		if(res == null){
			Debug.LogWarning("[Store.GetGo] path = "+path+", game object null.");
			return null;
		}
		return Tool.Inst(res);
	}

    /// <summary>
    /// 获取指定的装饰物图片资源
    /// </summary>
    /// <param name="festPath">资源路径</param>
    /// <returns></returns>
    public Texture2D GetFestTt(string festPath)
    {
        // Synchronous lookup under the "updImg/festDress/" prefix; it returns null if the resource
        // is not available yet.
        return GetRes<Texture2D>("updImg/festDress/" + festPath);
    }

    /// <summary>
    /// 获取指定的装饰物图片资源
    /// </summary>
    /// <param name="iconId">资源id</param>
    /// <returns></returns>
    public Texture2D GetIconTt(string iconId)
    {
        return GetRes<Texture2D>("icon/" + iconId);
    }

    /// <summary>
    /// 获取指定的装饰物图片资源
    /// </summary>
    /// <param name="iconId">资源id</param>
    /// <param name="Callback">加载完成后的回调</param>
    /// <param name="param">回调参数</param>
    /// <returns></returns>
    public Texture2D GetIconTt(string iconId, ResCallback Callback, object param = null)
    {
        // Same "icon/" prefix as GetIconTt without a callback, but a missing icon is downloaded
        // and delivered to Callback.
        return GetRes<Texture2D>("icon/" + iconId, Callback, param);
    }

    /// <summary>
    /// Sets the layer only on the GUITexture's own object.
    /// </summary>
    public GUITexture GetIcon(string iconId, float h, float v, Component parent, LayerMask layer)
    {
        GUITexture tt = GetIcon(iconId, h, v, parent);
        tt.gameObject.layer = (int)layer;
        return tt;
    }

    /// <summary>
    /// Builds an empty 128×128 GUITexture and positions it with Tool.GuiEHV. The texture is
    /// assigned when the icon loads, immediately if it is already available.
    /// </summary>
    public GUITexture GetIcon(string iconId, float h, float v, Component parent)
    {
        GUITexture tt = GetIcon(parent);
        Store.i.GetIconTt(iconId, (path, obj, param) => {
            tt.texture = obj as Texture;
        }, null);
        Tool.GuiEHV(tt, h, v);
        return tt;
    }

    public GUITexture GetIcon(Component parent, LayerMask layer)
    {
        GUITexture tt = GetIcon(parent);
        tt.gameObject.layer = (int)layer;
        return tt;
    }

    /// <summary>
    /// Every icon starts as a 128×128 GUITexture from Tool.BldGuiTt under the given parent.
    /// </summary>
    public GUITexture GetIcon(Component parent)
    {
        return Tool.BldGuiTt(128f, 128f, parent);
    }
}

/*
 * Manages how furniture items from the bag are shown in a house scene. Items with a non-negative
 * std.h are spawned as GameObjects, placed on one of four occupancy grids (two indoor floors,
 * yard, wall) and tracked by item key. Items with a negative std.h instead retexture or switch on
 * fixed scene transforms registered per sub code and floor. All state lives in a lazily created
 * singleton whose Init sizes the grids, seeds blocked cells with the door transform and registers
 * the fixed transforms. SetTar/SwitchTar choose the target transform and item and the active grid;
 * the Layout* methods search that grid for a free cell, and LayoutOk commits the move, marks the
 * grid, blocks the pathfinding node and notifies BagMgr. Models and textures missing from the
 * cache are requested asynchronously, and their callbacks resume the same build steps.
 */
using UnityEngine;
using System.Collections.Generic;

public class PaintMgr
{	
	/// <summary>
	/// Item ids whose fbxId ResetWallFloor looks up in ItemMgr to restore the default wall, floor
	/// and curtain textures.
	/// </summary>
	const string DFT_WALL_ID = "40800001";
	const string DFT_FLOOR_ID = "40900001";
	const string DFT_CURTAIN_ID = "40600002";
	const string DFT_FENCE_ID = "";

	#region 共用属性
	/// <summary>
	/// items and tfs are both keyed by BagItem.key and hold spawned items and their transforms;
	/// SetData and DelData always write or remove both together.
	/// </summary>
	Dictionary<string, BagItem> items;
	Dictionary<string, Transform> tfs;
	/// <summary>
	/// Fixed-slot items: oItems maps sub code to floor to the item applied there, and oTfs uses the
	/// same keys to map to the scene transform registered in UpdateOTF.
	/// </summary>
	Dictionary<int, Dictionary<int, BagItem>> oItems;
	Dictionary<int, Dictionary<int, Transform>> oTfs;
	/// <summary>
	/// Expired items are keyed by transform name, which GenItem sets to item.key, so
	/// DelExpire(item.key) finds the entry.
	/// </summary>
	Dictionary<string, Transform> eTfs;
	Dictionary<string, Mesh> eMeshs;
	/// <summary>
	/// Occupancy grids indexed [h, v]. A cell holds the transform covering it, null when free, or
	/// fixTf when it is permanently blocked.
	/// </summary>
	Transform[,] fMap; /*一楼*/
	Transform[,] fMap2; /*二楼*/
	/// <summary>
	/// PlaceItem turns a cell into a position with fEdgeH - h*fDelta - std.h*fHalfD and fEdgeV +
	/// v*fDelta.
	/// </summary>
	int fMaxH;
	int fMaxV;
	float fDelta;
	float fHalfD;
	float fEdgeH;
	float fEdgeV;
	Transform[,] yMap; /*小院*/
	int yMaxH;
	int yMaxV;
	float yDelta;
	float yHalfD;
	float yEdgeH;
	float yEdgeV;
	/// <summary>
	/// The wall grid: rows run downward from wEdgeV, and every item on it sits at depth wEdgeZ.
	/// </summary>
	Transform[,] wMap;
	int wMaxH;
	int wMaxV;
	float wDelta;
	float wHalfD;
	float wEdgeH;
	float wEdgeV;
	float wEdgeZ;
	/// <summary>
	/// The door transform, used as a sentinel for blocked cells; MarkMap never overwrites it.
	/// </summary>
	Transform fixTf;
	/// <summary>
	/// The grid chosen by SwitchMap for the current target; it is null with zero bounds when there
	/// is no target.
	/// </summary>
	Transform[,] map;
	int maxH;
	int maxV;
	#endregion
	
	#region 共用方法
	PaintMgr()
	{
	}
	void Init()
	{		
		fMaxH = 29;
		fMaxV = 6;
		fDelta = 32;
		fHalfD = fDelta/2;
		fEdgeH = 464f;
		// Evaluates to -250.
		fEdgeV = -240-10;
		
		wMaxH = 70;
		wMaxV = 8;
		wDelta = 13;
		wHalfD = wDelta/2;
		wEdgeH = 454f;
		wEdgeV = 120f;
		wEdgeZ = -280.0f;
		
		yMaxH = 29;
		yMaxV = 11;
		yDelta = 32;
		yHalfD = yDelta/2;
		// Evaluates to 16*16 + 8*32 - 48 = 464, the same horizontal origin as fEdgeH.
		yEdgeH = 16*yHalfD + 8*yDelta - 48;
		yEdgeV = -1500f;
		
		eTfs   = new Dictionary<string, Transform>();		
		eMeshs = new Dictionary<string, Mesh>();		
		items  = new Dictionary<string, BagItem>();
		tfs    = new Dictionary<string, Transform>();        
		oItems = new Dictionary<int, Dictionary<int, BagItem>>(5);
		// oItems is still empty here, so this passes capacity 0.
		oTfs   = new Dictionary<int, Dictionary<int, Transform>>(oItems.Count);

		if (House.i == null) {
			Debug.LogError("[PaintMgr.Init] House scene isn't loaded");
		}
		// Must be assigned before InitMap, which writes fixTf into the grids.
		fixTf = House.i.door;

		InitMap();
		UpdateOTF ();
	}
	
	/// <summary>
	/// Registers the fixed scene transform for each fixed-slot sub code on floors 1 and 2. msgBox
	/// and fence are the same transform on both floors. SetOTf logs tf.name, so each House
	/// reference must be non-null. Calling this again overwrites the entries.
	/// </summary>
	public void UpdateOTF ()
	{
		SetOTf(1080033280, 1, House.i.m_firstCurtain);			
		SetOTf(1085276160, 1, House.i.msgBox);
		SetOTf(1082130432, 1, House.i.m_firstWall);			
		SetOTf(1083179008, 1, House.i.m_firstFloor);
		SetOTf(1090519040, 1, House.i.fence);
		SetOTf(1093664768, 1, House.i.m_firstMenlian);
		
		SetOTf(1080033280, 2, House.i.m_secondCurtain);			
		SetOTf(1085276160, 2, House.i.msgBox);
		SetOTf(1082130432, 2, House.i.m_secondWall);			
		SetOTf(1083179008, 2, House.i.m_secondFloor);
		SetOTf(1090519040, 2, House.i.fence);
		SetOTf(1093664768, 2, House.i.m_secondMenlian);
	}
	
	/// <summary>
	/// Allocates fresh grids, dropping any earlier occupancy. It then pre-fills blocked regions
	/// with fixTf: floor columns 11-12, rows 0-2 on both floors; wall columns 26-30 and 35-51, rows
	/// 1-7, plus column 32, rows 2-4; yard columns 14-17, rows 2-3.
	/// </summary>
	void InitMap()
	{
		fMap = new Transform[fMaxH, fMaxV];
		fMap2 = new Transform[fMaxH, fMaxV];
		yMap = new Transform[yMaxH, yMaxV];
		wMap = new Transform[wMaxH, wMaxV];
		
		for (int i = 11; i < 13; i++) {
			for (int j = 0; j < 3; j++) {
				fMap[i, j] = fixTf;		
				fMap2[i, j] = fixTf;		
			}
		}
		
		for (int i = 26; i < 31; i++) {
			for (int j = 1; j < wMaxV; j++) {
				wMap[i, j] = fixTf;
			}
		}
		
		for (int i = 32; i < 33; i++) {
			for (int j = 2; j < 5; j++) {
				wMap[i, j] = fixTf;
			}
		}
		
		for (int i = 35; i < 52; i++) {
			for (int j = 1; j < wMaxV; j++) {
				wMap[i, j] = fixTf;
			}
		}
		
		for (int i = 14; i < 18; i++) {
			for (int j = 2; j < 4; j++) {
				yMap[i, j] = fixTf;
			}
		}	
	}
	
	bool HasData (string key)
	{
		return items.ContainsKey (key);
	}
	public bool HasTf (string key)
	{
		return tfs.ContainsKey (key);
	}
	bool HasOData (int sub, int floor)
	{
		return oItems.ContainsKey (sub) && oItems [sub].ContainsKey (floor);
	}
	public bool HasExpire (string key)
	{
		return eTfs.ContainsKey (key);
	}
	
	Transform GetMap (int m, int n)
	{
		return map [m, n];
	}
	public BagItem GetData (string key)
	{
		return items.ContainsKey (key) ? items [key] : null;
	}
	/// <summary>
	/// Returns the first item in enumeration order whose sub matches and which is not, by
	/// reference, among notThis's values. A null or empty notThis accepts the first match; no match
	/// returns null.
	/// </summary>
	public BagItem GetDataBySub (int sub, Dictionary<string, BagItem> notThis)
	{
		
		foreach (BagItem item in items.Values) {
			if (item.sub == sub) {
				if (notThis != null && notThis.Count > 0) {
					bool isFind = false;
					foreach (BagItem nt in notThis.Values) {
						if (item == nt) {
							isFind = true;
							break;
						}
					}
					if (!isFind) {
						return item;
					}
				} else {
					return item;
				}
			}
		}
		return null;
	}
	public Transform GetTf (string key)
	{
		return HasTf (key) ? tfs [key] : null;
	}
	/// <summary>
	/// Unchecked lookup that throws KeyNotFoundException when the slot is absent, so callers test
	/// HasOData first.
	/// </summary>
	BagItem GetOData (int sub, int floor)
	{
		return oItems [sub] [floor];
	}
	/// <summary>
	/// Returns null when the sub code or floor was never registered.
	/// </summary>
	Transform GetOTf (int sub, int floor)
	{
		return ((oTfs.ContainsKey (sub) && null != oTfs [sub]) && oTfs [sub].ContainsKey (floor)) ? oTfs [sub] [floor] : null;
	}
	Mesh GetEMesh (string key)
	{
		return eMeshs [key];
	}
	/// <summary>
	/// Looks among spawned items first. Otherwise the key is parsed as an int sub code and read
	/// from the fixed slot on the current floor, so such a key must be numeric and its slot must
	/// exist.
	/// </summary>
	public BagItem GetAnyData (string key)
	{
		return HasData (key) ? GetData (key) : GetOData (int.Parse(key), House.i.m_nCurFloor);
	}
	
	void SetMap (int m, int n, Transform tf)
	{
		map [m, n] = tf;
	}
	void SetData (Transform tf, BagItem item)
	{
		tfs [item.key] = tf;
		items [item.key] = item;
	}
	/// <summary>
	/// Forces the item onto the given floor and replaces any item already in that slot.
	/// </summary>
	void SetOData (int sub, int floor, BagItem item)
	{
		item.m_nFloor = floor; //跟随当前楼层
		if (!oItems.ContainsKey (sub) || null == oItems [sub]) {
			oItems [sub] = new Dictionary<int, BagItem> ();
		}
		oItems [sub] [floor] = item;
	}
	void SetOTf (int sub, int floor, Transform tf)
	{
		Debug.Log ("[PaintMgr.SetOTf] sub = " + sub + ", floor = " + floor + ", tf = " + tf.name);
		if (!oTfs.ContainsKey (sub) || null == oTfs [sub]) {
			oTfs [sub] = new Dictionary<int, Transform> ();
		}
		oTfs [sub] [floor] = tf;
	}
	void SetExpire (Transform tf, Mesh mesh)
	{
		eTfs [tf.name] = tf;
		eMeshs [tf.name] = mesh;
	}
	
	void DelData (string key)
	{
		tfs.Remove (key);
		items.Remove (key);
	}
	void DelOData (int sub, int floor)
	{
		if(oItems.ContainsKey(sub) && oItems[sub].ContainsKey(floor) ) {
			oItems [sub].Remove (floor);
		}
	}
	public void DelExpire (string key)
	{
		eTfs.Remove (key);
		eMeshs.Remove (key);
	}
	#endregion
	
	#region 摆放家具

	public void LayoutItem (BagItem item)
	{
		LayoutItem(item,true);
	}
	/// <summary>
	/// Alerts by locale and stops if BagMgr refuses the item. Negative std.h goes to UpdOther. An
	/// already spawned item only becomes the target and gets the camera. Otherwise the model comes
	/// from the cache, or, when it is missing and first is true, is requested with the ResourceDic
	/// version (default 1) and finished in GenItemCallBack.
	/// </summary>
	public void LayoutItem (BagItem item,bool first)
	{
		Debug.Log("[PaintMgr.LayoutItem] key: " + item.key);
		if (!BagMgr.i.CanUse (item)) {
			if(Global.i.loc == Locale.Room) {
				TipDlg.i.AlertMsg (LocalLang.PAINT_CANNOT_PLACE_AT_HOME);
			} else if (Global.i.loc == Locale.Yard) { 
				TipDlg.i.AlertMsg (LocalLang.PAINT_CANNOT_PLACE_AT_YARD);
			}
			return;
		}
		Debug.Log("[PaintMgr.LayoutItem] CanUse : " + item.key);
		if (item.std.h < 0) { // 非互动类摆件
			UpdOther (item);
			return;
		}
		Transform tf;
		
		if (HasTf (item.key)) { // 已经摆放过
			tf = GetTf (item.key);
			SwitchTarCamUi (tf, item);		
			return;
		}
		tf = GenItem(item);
		if(tf != null)
		{
			GenItemCallBack(tf, item);
		}
		else if(first)
		{
			string pngKey = ResourceData.GetResourceKey(item.std.fbxId,ResourceType.paint);
			int ver = 1;
			if(LoadMgr.i.ResourceDic.ContainsKey(pngKey))
			{
				ver = LoadMgr.i.ResourceDic[pngKey].version;
			}
			Store.i.GetRes<GameObject>(item.std.fbxId,ver,GenItemCallBack,item,true);
		}
	}
	/// <summary>
	/// Async completion: builds the loaded object exactly as the cached path does, then continues
	/// through the same placement step.
	/// </summary>
	private void GenItemCallBack(string path,object obj,object param)
	{
		BagItem item = param as BagItem;
		GameObject go = obj as GameObject;
		GenItem(go,item);
		GenItemCallBack(go.transform,item);
	}
	/// <summary>
	/// LayoutRight steps forward from the item's stored h,v to the next free cell and commits it.
	/// If the grid has no free cell left, the new object is destroyed, unregistered and untargeted,
	/// and a full notice is shown.
	/// </summary>
	private void GenItemCallBack(Transform tf,BagItem item)
	{
		tf.transform.parent = House.i.paintTier;
		SwitchTar(tf, item);
		if (LayoutRight()) { // 摆在屋内
			BagMgr.i.HLightItem(item);
			NPaintUI.Act();
		} else {
			Gc(tf);
			DelData(item.key);
			SwitchTar(null, null);
			NoticeUi.iNote(LocalLang.BagUi.fullPaint);
		}
	}
	/// <summary>
	/// Builds a copy under any parent with an identity local transform. GenItem also stores it in
	/// tfs/items under item.key, replacing any earlier entry for that key.
	/// </summary>
	public Transform BldDetailItem (BagItem item, Transform tfParent, LayerMask layer)
	{
		GameObject go = Store.i.GetGo (item.std.fbxId, tfParent, layer);
		Transform tf = GenItem (go, item);
		tf.localPosition = Vector3.zero;
		tf.localEulerAngles = Vector3.zero;
		tf.localScale = Vector3.one;
		return tf;
	}
	
	public Transform BldItem (BagItem item)
	{
		return BldItem(item,true);
	}
	/// <summary>
	/// Restores an item at its stored h,v without searching. It returns null when the model still
	/// has to be fetched; in that case BldResCallback finishes the job later.
	/// </summary>
	public Transform BldItem (BagItem item,bool first)
	{
		Transform tf = GenItem ( item);
		if(tf != null)
		{
			tf = BldItemCallBack(tf,item);			
		}
		else if(first)
		{
			string pngKey = ResourceData.GetResourceKey(item.std.fbxId,ResourceType.paint);
			int ver = 1;
			if(LoadMgr.i.ResourceDic.ContainsKey(pngKey))
			{
				ver = LoadMgr.i.ResourceDic[pngKey].version;
			}
			Store.i.GetRes<GameObject>(item.std.fbxId,ver,BldResCallback,item,true);
		}
		return tf;
	}
	private void BldResCallback(string path, object obj, object param)
	{
		BagItem item = param as BagItem;
		if(item == null)
		{
			Debug.Log("[PaintMgr.BldResCallback] item == null ");
			return;
		}
		if(obj == null)
		{
			return;
		}
		GameObject go = obj as GameObject;
		GenItem(go,item);
		BldItemCallBack(go.transform,item);		
	}
	/// <summary>
	/// Uses SetTar rather than SwitchTar, so money icons and tarMesh are untouched. The target is
	/// cleared again right after PlaceItem marks the grid.
	/// </summary>
	private Transform BldItemCallBack(Transform tf,BagItem item)
	{
		tf.transform.parent = House.i.paintTier;
		SetTar(tf, item);
		PlaceItem();            
		SetTar(null, null);
		if (null != tf && item.isExpire) {
			i.AddExpire(tf);
		}
		return tf;
	}
	
	Transform GenItem (BagItem item)
	{
		GameObject go = Store.i.GetGo (item.std.fbxId, House.i.paintTier, Constants.LAYER_BLOCK);
		return GenItem (go, item);
	}
	/// <summary>
	/// Names the object item.key, scales it uniformly, removes any legacy Animation and applies
	/// textures. It gives a BoxCollider to the subs listed below and a MeshCollider to the rest,
	/// then registers the object via SetData.
	/// </summary>
	Transform GenItem (GameObject go, BagItem item)
	{
        if (null == go) {
			Debug.LogWarning("item.std.fbxId not find!");
            return null;
		}

		Transform tf = go.transform;
		BoxCollider bc = null;
		go.name = item.key;
		tf.localScale = item.std.fbxScale * Vector3.one;

		if (null != go.animation) {
			Object.Destroy(go.animation);
		}
		
		GenItemTextures (item, go,true);
		
		switch (item.sub) {
		case 1077936128: // 窗帘
		case 1081081856: // 门
		case 1084227584: // 桌椅
		case 1087373312: // 墙画
		case 1092616192: // 柜子
		case 1095761920: // 垃圾桶
			bc = go.AddComponent<BoxCollider>();
			break;

		default:
			go.AddComponent<MeshCollider>();
			break;
		}
		
		switch (item.sub) {
		case 1087373312: // 墙画
			GetPicImg(false, tf, item);
			break;

		case 1084227584: // 桌椅
			// bc is non-null because this sub is also in the BoxCollider cases above. Each
			// positive bcSize component overrides the auto size; for example, bcSize (0, 5, 0)
			// keeps x and z and sets y to 5.
			Vector3 temp = bc.size;
			Vector3 custSize = item.std.bcSize;
			if (custSize.x > 0) {
				temp.x = custSize.x;
			}
			if (custSize.y > 0) {
				temp.y = custSize.y;
			}
			if (custSize.z > 0) {
				temp.z = custSize.z;
			}
			bc.size = temp;
			break;
		}
		MoneyManager.Instance.NewMoneyIcon(tf, item);
		SetData (tf, item);
		return tf;
	}

	/// <summary>
	/// Objects waiting for a texture, keyed by pngId; TextureCallback looks them up by its path
	/// argument.
	/// </summary>
	private Dictionary<string,List<GameObject>> goTxtDict = new Dictionary<string, List<GameObject>>();
	/// <summary>
	/// For the listed subs, a single pngId sets the material's main texture, and a pngIds array
	/// puts texture i on materials[i]. When a texture is missing and first is true, the object is
	/// queued and a request is made, with a URL only when ResourceDic has an entry. The callback
	/// passes first as false, so a second miss does not request again.
	/// </summary>
	private void GenItemTextures(BagItem item, GameObject go, bool first) 
	{
		if (item.sub == 1077936128 // 窗帘
		    || item.sub == 1086324736 // 地毯
		    || item.sub == 1087373312 // 墙画
		    || item.sub == 1084227584 // 桌椅
		    || item.sub == 1081081856 // 门
		    || item.sub == 1078984704 // 窗
		    || item.sub == 1074790400 // 壁纸
		    || item.sub == 1092616192 // 柜子
		    || item.sub == 1088421888 // 壁挂
		    || item.sub == 1089470464 // 壁挂支架
		    || item.sub == 1075838976 // 床垫
		    || item.sub == 1094713344 // 照明设备
		    || item.sub == 1095761920) { // 垃圾

			if (item.std.pngIds == null || item.std.pngIds.Length <= 0) { // 替换default贴图
				string pngId = item.std.pngId;
				Texture tt = Store.i.GetRes<Texture>(pngId);
				if (null == tt) {
					if(first)
					{
						if(!goTxtDict.ContainsKey(pngId) || goTxtDict[pngId] == null)
						{
							goTxtDict[pngId] = new List<GameObject>();
						}
						goTxtDict[pngId].Add(go);
						string txtPath = ResourceData.GetResourceKey(pngId,ResourceType.paintTexture);
						int txtVer = 1;
						ResourceData rd = null;
						if(LoadMgr.i.ResourceDic.ContainsKey(txtPath))
						{
							rd = LoadMgr.i.ResourceDic[txtPath];
							txtVer = rd.version;
						}
						if(rd != null)
						{
							Store.i.GetRes<Texture>(pngId,rd.URL,txtVer,TextureCallback,item);
						}
						else
						{
							Store.i.GetRes<Texture>(pngId,txtVer,TextureCallback,item);
						}
					}
				} else {
					go.renderer.material.mainTexture = tt;
				}
			} else { // rebuild
				for (int i = 0; i < item.std.pngIds.Length; i++) {
					string pngId = item.std.pngIds[i];
					Texture tt = Store.i.GetRes<Texture>(pngId);
					if (null == tt) {
						if(first)
						{
							if(!goTxtDict.ContainsKey(pngId) || goTxtDict[pngId] == null)
							{
								goTxtDict[pngId] = new List<GameObject>();
							}
							goTxtDict[pngId].Add(go);
							string txtPath = ResourceData.GetResourceKey(pngId,ResourceType.paintTexture);
							int txtVer = 1;
							ResourceData rd = null;
							if(LoadMgr.i.ResourceDic.ContainsKey(txtPath))
							{
								rd = LoadMgr.i.ResourceDic[txtPath];
								txtVer = rd.version;
							}
							if(rd != null)
							{
								Store.i.GetRes<Texture>(pngId,rd.URL,txtVer,TextureCallback,item);
							}
							else
							{
								Store.i.GetRes<Texture>(pngId,txtVer,TextureCallback,item);
							}
						}
					} else {
						go.renderer.materials[i].mainTexture = tt;
					}
				}
			}
		}
	}
	/// <summary>
	/// Re-runs GenItemTextures on every object queued under path, using this request's item.
	/// </summary>
	private void TextureCallback(string path,object obj,object param)
	{
		BagItem item = param as BagItem;
		if(!goTxtDict.ContainsKey(path))
		{
			return;
		}
		List<GameObject> goList = goTxtDict[path];
		if(goList == null)
		{
			return;
		}
		for (int i = 0; i < goList.Count; i++)
		{
			var go = goList[i];
			GenItemTextures(item,go,false);
		}
	}

	/// <summary>
	/// With isChoose true, the viewer flag is cleared and the cached image data for item.path is
	/// dropped before the image is fetched again. A null tf or path stops after that.
	/// </summary>
	public void GetPicImg(bool isChoose, Transform tf, BagItem item)
	{
		if (isChoose)
		{
			PicViewUi.i.isAct = false;
			HeadImgManager.DelData(item.path);
		}
		if (null == tf || null == item.path)
		{
			return;
		}
		ImgData data = HeadImgManager.AddData(item.path, item.path, item.ver);
		GameUtils.GetImg(data, GetImgBack, tf);
	}
	private void GetImgBack(string key, Texture tt, object param)
	{
		if(null == tt) {
			Debug.LogWarning("[PaintMgr.GetImgBack] Callback texture is null. key: " + key);
			return;
		}
		
		Transform tf = param as Transform;
		if (null == tf) {
			return;
		}
		// Writes to material slot 1, so the model needs at least two materials.
		tf.renderer.materials[1].mainTexture = tt;
	}
	#endregion
	
	#region 摆放设置
	
	public void SwitchTarCamUi (Transform tf, BagItem item)
	{
		SwitchTar(tf, item);
		Camera2Tar();
		NPaintUI.Act();
	}
	
	/// <summary>
	/// Returns early when tf is already the target. Otherwise it re-shows the previous target's
	/// money icon, sets the new target and grid, caches the new target's mesh and hides its icon.
	/// </summary>
	public void SwitchTar (Transform tf = null, BagItem item = null)
	{
		if (tf == tarTf) {
			return;
		}
		
		if (null != tarItem) {
			MoneyManager.Instance.ActTarget(tarItem.key, true);
		}
		SetTar(tf, item);

		if (tf == null) {
			_tarMesh = null;
		} else {
			_tarMesh = GetMesh(tf);
			MoneyManager.Instance.ActTarget(item.key, false);
		}
	}
	/// <summary>
	/// Every target change goes through here, so map, maxH and maxV always match the current
	/// target.
	/// </summary>
	void SetTar (Transform tf, BagItem item)
	{
		_tarItem = item;
		_tarTf = tf;
		SwitchMap();
	}
	/// <summary>
	/// Wall subs use the wall grid, and the listed yard subs use the yard grid. Any other sub with
	/// std.inSpace == 2 uses the yard grid; otherwise it uses the floor grid for the current floor,
	/// which is fMap2 only on floor 2.
	/// </summary>
	void SwitchMap ()
	{
		if (null == tarItem) {
			map = null;
			maxH = 0;
			maxV = 0;			
		} else {
			switch (tarItem.sub) {
			case 1087373312: // 墙画
			case 1088421888: // 壁挂
				map = wMap;
				maxH = wMaxH;
				maxV = wMaxV;
				break;

			case 1091567616: // 庭院道具
			case 1092616192: // 柜子
			case 1095761920: // 垃圾桶
				map = yMap;
				maxH = yMaxH;
				maxV = yMaxV;
				break;

			default:
				if (tarItem.std.inSpace == 2) { // 庭院道具
					map = yMap;
					maxH = yMaxH;
					maxV = yMaxV;
				} else { // 室内道具
					map = fMap;
					if (House.i.m_nCurFloor == 2) { // 二楼
						map = fMap2;
					}
					maxH = fMaxH;
					maxV = fMaxV;
				}
			    break;
			}
		}
	}
	/// <summary>
	/// Uses zero-size bounds at the pivot, so only the node containing that point is toggled.
	/// isPass false blocks it and true frees it.
	/// </summary>
	void SetAstarNode (bool isPass, Transform tf, BagItem item)
	{
		if (item.sub == 1081081856 || item.sub == 1087373312 || item.sub == 1088421888) { // 门 墙画 壁挂
			return;
		}
		Vector3 center = tf.position;
		Vector3 size = new Vector3(0, 0, 0);
		Bounds b = new Bounds(center, size);
		AstarPath.active.SetNodes(isPass, b, false);
	}
	/// <summary>
	/// Example for a non-wall item with v = 3: the camera X becomes CompX - 20 + 28.8.
	/// </summary>
	void Camera2Tar ()
	{
		float finalcamX = Tool.CompX(tarTf) - 20f;
		if(tarItem.sub != 1087373312 && tarItem.sub != 1088421888) {
			finalcamX += 9.6f * tarItem.v;
		}
		Global.i.actBaseCam.MoveX2(finalcamX);
		
	}
	bool isYard (StdItem item)
	{
		return item.inSpace == 2;
	}
	/// <summary>
	/// Needs tarItem and tarTf set. Example for an indoor item with h = 2, v = 1 and std.h = 2: x =
	/// 464 - 64 - 32 = 368 and z = -250 + 32 = -218, with y taken from m_posY. Wall items also
	/// offset y by the dog height and move down as v grows.
	/// </summary>
	void PlaceItem ()
	{
		switch (tarItem.sub) {
		case 1087373312: // 墙画
		case 1088421888: // 壁挂
			float xA = wEdgeH - tarItem.h * wDelta - tarItem.std.h * wHalfD;
			float yA = wEdgeV - tarItem.v * wDelta - tarItem.std.v * wHalfD;
			float halfDogY = House.i.GetDogYPos();
			tarTf.position = new Vector3(xA, halfDogY + yA, wEdgeZ);
			break;

		case 1091567616: // 建康院道具
		case 1092616192: // 柜子
		case 1095761920: // 垃圾桶
			float xC = yEdgeH - tarItem.h * yDelta - tarItem.std.h * yHalfD;
			float yC = yEdgeV + tarItem.v * yDelta;
			tarTf.position = new Vector3(xC, (float)tarItem.m_posY, yC);
			break;

		default:
			if (isYard(tarItem.std)) { // 庭院道具
				float xD = yEdgeH - tarItem.h * yDelta - tarItem.std.h * yHalfD;
				float yD = yEdgeV + tarItem.v * yDelta;
				tarTf.position = new Vector3(xD, (float)tarItem.m_posY, yD);

			} else { // 室内道具
				float xE = fEdgeH - tarItem.h * fDelta - tarItem.std.h * fHalfD;
				float yE = fEdgeV + tarItem.v * fDelta;
				float posYE = tarItem.m_posY;
				tarTf.position = new Vector3(xE, posYE, yE);
			}
			break;
		}
		
		MarkMap(tarTf);
		SetAstarNode(false, tarTf, tarItem);
	}
	/// <summary>
	/// MarkMap reads tarItem.h/v, so the old cells must be cleared before h and v change. h &gt; -1
	/// means the item was already placed. Floors other than 1 and 2 keep the previous m_posY.
	/// </summary>
	void LayoutOk (int h, int v)
	{
		//清楚原来的数据		
		if (tarItem.h > -1) {
			MarkMap(null);
			SetAstarNode(true, tarTf, tarItem);			
		}		
		
		#region 更新tarItem数据
		tarItem.h = h;
		tarItem.v = v;
		tarItem.m_nFloor = House.i.m_nCurFloor;
		#endregion
		
		#region 当前楼层
		if (House.i.m_nCurFloor == 1) { 
			tarItem.m_posY = 0;
		} else if (House.i.m_nCurFloor == 2) {
			tarItem.m_posY = 180;
		}
		#endregion
		
		#region 排列摆放和地图
		PlaceItem();
		#endregion
		
		Camera2Tar();
		BagMgr.i.PlaceItem(tarItem);
        SoundManager.Instance.PlaySound("up_furniture", false);
	}
	
	/// <summary>
	/// Works on copies, so the item is unchanged when the method returns false.
	/// </summary>
	public bool LayoutFwd ()
	{
		int h = tarItem.h;
		int v = tarItem.v;
		if (Try2F(ref h, ref v)) {
			LayoutOk(h, v);
			return true;
		}
		return false;
	}
	
	public bool LayoutBack ()
	{
		int h = tarItem.h;
		int v = tarItem.v;
		if (Try2B(ref h, ref v)) {
			LayoutOk(h, v);
			return true;
		}
		return false;
	}
	
	public bool LayoutLeft ()
	{
		int h = tarItem.h;
		int v = tarItem.v;
		if (Try2L(ref h, ref v)) {
			LayoutOk(h, v);
			return true;
		}
		return false;
	}
	
	public bool LayoutRight ()
	{
		int h = tarItem.h;
		int v = tarItem.v;		
		if (Try2R(ref h, ref v)) {
			LayoutOk(h, v);
			return true;
		}	
		return false;
	}
	
	/// <summary>
	/// Each Try2* steps first and only then seeks, so the current cell is never tested again.
	/// </summary>
	bool Try2F (ref int h, ref int v)
	{
		return FwdHv(ref h, ref v) && SeekFwd(ref h, ref v);
	}
	bool Try2B (ref int h, ref int v)
	{
		return BackHv(ref h, ref v) && SeekBack(ref h, ref v);	
	}
	bool Try2L (ref int h, ref int v)
	{
		return PrevHv(ref h, ref v) && SeekPrev(ref h, ref v);	
	}
	bool Try2R (ref int h, ref int v)
	{
		return NextHv(ref h, ref v) && SeekNext(ref h, ref v);
	}
	
	/// <summary>
	/// Recurses once per rejected cell until a free cell is found or the step runs off the grid.
	/// </summary>
	bool SeekFwd (ref int h, ref int v)
	{
		if (EnablePlace(h, v)) {
			return true;
		} else {
			return FwdHv(ref h, ref v) && SeekFwd(ref h, ref v);
		}
	}
	bool SeekBack (ref int h, ref int v)
	{
		if (EnablePlace(h, v)) {
			return true;
		} else {
			return BackHv(ref h, ref v) && SeekBack(ref h, ref v);
		}
	}
	bool SeekNext (ref int h, ref int v)
	{
		if (EnablePlace(h, v)) {
			return true;
		} else {
			return NextHv(ref h, ref v) && SeekNext(ref h, ref v);
		}
	}
	bool SeekPrev (ref int h, ref int v)
	{
		if (EnablePlace(h, v)) {
			return true;
		} else {
			return PrevHv(ref h, ref v) && SeekPrev(ref h, ref v);
		}
	}

	bool FwdHv (ref int h, ref int v)
	{
		v = v - 1;
		return v >= 0;
	}
	/// <summary>
	/// The last valid row is maxV - std.v; with fMaxV 6 and std.v 2, that is row 4.
	/// </summary>
	bool BackHv (ref int h, ref int v)
	{
		v = v + 1;
		return v <= maxV - tarItem.std.v;
	}
	/// <summary>
	/// Scans in row-major order. With maxH 29 and std.h 3, moving from h 26 to 27 wraps to h 0 on
	/// the next row. An unplaced item at h = -1 starts at h 0.
	/// </summary>
	bool NextHv (ref int h, ref int v)
	{
		h = h + 1;
		if (h > maxH - tarItem.std.h) {
			h = 0; //left
			v = v + 1; //down
			if (v > maxV - tarItem.std.v) {
				return false;
			}
		}
		return true;
	}
	/// <summary>
	/// Wraps to the rightmost column that still fits, on the row above.
	/// </summary>
	bool PrevHv (ref int h, ref int v)
	{
		h = h - 1;
		if (h < 0) {
			h = maxH - tarItem.std.h; //right
			v = v - 1; //up
			if (v < 0) {
				return false;
			}
		}
		return true;
	}
	
	/// <summary>
	/// Rejects footprints that go past the grid. The door sub skips occupancy checks. Cells already
	/// held by tarTf count as free, so an item can shift over its own footprint.
	/// </summary>
	bool EnablePlace (int h, int v)
	{
		if (h + tarItem.std.h > maxH || v + tarItem.std.v > maxV) {
			return false;
		}
		if (tarItem.sub == 1081081856) {
			return true;
		}
		for (int i = 0; i < tarItem.std.h; i++) {
			for (int j = 0; j < tarItem.std.v; j++) {
				Transform temp = GetMap(h + i, v + j);
				if (null != temp && temp != tarTf) {
					return false;
				}
			}
		}
		return true;
	}
	/// <summary>
	/// Writes tf over the target's footprint, or null to clear it. A cell holding fixTf is kept,
	/// and RecPlaceItem is called for it instead. The door sub never marks cells.
	/// </summary>
	void MarkMap (Transform tf)
	{
		if (tarItem.sub == 1081081856) {
			return;
		}
		for (int i = 0; i < tarItem.std.h; i++) {
			for (int j = 0; j < tarItem.std.v; j++) {
				int m = tarItem.h + i;
				int n = tarItem.v + j;
				Transform fix_door = GetMap(m, n);
				if (fix_door == fixTf)
				{
					BagMgr.i.RecPlaceItem(tarItem,string.Empty);
				} else {
					SetMap (m, n, tf);
				}
			}
		}
	}
	#endregion
	
	#region 打包 删除
	public void PackMove ()
	{
		Tool.ActComp(false, tarTf);
	}
	public void DontPack (object param = null)
	{
		Tool.ActComp(true, tarTf);
		NPaintUI.Act();
	}
	/// <summary>
	/// DelTar and UnHLightItem need tarItem, so they run before SwitchTar clears it.
	/// </summary>
	public void PackItem (object param = null)
	{
		DelTar();
		BagMgr.i.UnHLightItem(tarItem);
		SwitchTar(null, null);
        SoundManager.Instance.PlaySound("down_furniture", false);

		if (null != CatShopUI.i && null != CatShopUI.i.buyBagItem) {
			CatShopUI.i.buyBagItem.h = -1;
			CatShopUI.i.buyBagItem.v = -1;
		}
	}
	
	/// <summary>
	/// A spawned item is made the target briefly through SetTar so that DelTar can act on it, and
	/// afterwards no target is left at all. A fixed-slot item only loses its slot entry.
	/// </summary>
	public void DelItem (BagItem item)
	{
		if (HasData(item.key)) {
			DelExpire(item.key);
			if (item == tarItem) {
				NPaintUI.Unact();
			}
			Transform tf = GetTf(item.key);
			SetTar(tf, item);
			DelTar();
			SetTar(null, null);
		} else if (HasOData(item.sub, item.m_nFloor)) {
			DelOData (item.sub, item.m_nFloor);
		}
	}	
	/// <summary>
	/// Frees the node and destroys the object. The grid is cleared before h is reset to -1, which
	/// LayoutOk reads as not placed.
	/// </summary>
	void DelTar ()
	{
		Gc(tarItem);
		MarkMap(null);
		DelData(tarItem.key);
		tarItem.h = -1;
		tarItem.v = 0;	// 回收后不可使用
		tarItem.settleType = 0;
	}
	#endregion
	
	#region 更新
	/// <summary>
	/// Keeps overlay registration in step with isExpire, for spawned items only.
	/// </summary>
	public void UpdItem (BagItem item)
	{
		if (!HasTf(item.key)) {
			return;
		}
		if (item.isExpire) {
			Transform tf = GetTf(item.key);
			AddExpire(tf);
		} else {
			DelExpire(item.key);
		}
	}
	
	/// <summary>
	/// Ignores an in-use item whose floor differs from the current one, and returns when no
	/// transform is registered. Selecting the item that already fills the slot turns it off, except
	/// for IsWallFloor subs. Any other item replaces the slot's item and takes over the highlight.
	/// </summary>
	void UpdOther (BagItem item)
	{
		int floor = House.i.m_nCurFloor;
		if (item.isUse && floor != item.m_nFloor) {
			return;
		}		
		
		Transform otf = GetOTf(item.sub, floor);		
		if (null == otf) {
			return;
		}	
		if (!IsWallFloor(item.sub)) {
			float finalcamX = Tool.CompX(otf) - 40f;
			Global.i.actBaseCam.MoveX2(finalcamX);		
		}

		// 如果是原来使用的
		if (HasOData(item.sub, floor)) {
			BagItem bi = GetOData(item.sub, floor);
			if (item == bi) {
				if (!IsWallFloor(bi.sub)) {
					BagMgr.i.UnHLightItem(bi);
					UnactOTf(otf);
					oItems [bi.sub].Remove(floor);
				}
				return;
			}
			
			// 如果是当前楼层的，去掉高亮
			if (bi.m_nFloor == House.i.m_nCurFloor) {
				BagMgr.i.UnHLightItem (bi);
			}
		}
		
		BldOther (item);
		BagMgr.i.HLightItem(item);
	}
	
	/// <summary>
	/// Applies textures and records the slot under the current floor. Subs outside IsWallFloor are
	/// also switched on and renamed to their sub code, which UnactOTf later blanks.
	/// </summary>
	public Transform BldOther (BagItem item)
	{
		Debug.Log(item.sId+", "+item.sub+","+item.m_nFloor);
		int floor = House.i.m_nCurFloor;
		Transform otf = GetOTf(item.sub, floor);
		if (null == otf) {
			return null;
		}
		
		BldOtherTextures(otf, item, true);

		SetOData(item.sub, floor, item);
		if (!IsWallFloor(item.sub)) {
			Tool.ActComp(true, otf);
			otf.name = item.sub.ToString();
		}

		return otf;
	}
	void BldOtherTextures(Transform tf, BagItem item, bool first) 
	{
		Texture2D tex = null;
		
		switch (item.sub) {
		// Loads a day texture (fbxId) and a night texture (fbxId + "_1") into House, then applies
		// the one that matches Global.i.isDay.
		case 1090519040:
			Texture2D tx = Store.i.GetRes<Texture2D>(item.std.fbxId);
			if(null != tx)
			{
				House.i.fenceTt = tx;
			}
			else if(first)
			{
				string pngKey = ResourceData.GetResourceKey(item.std.fbxId,ResourceType.paint);
				int ver = 1;
				if(LoadMgr.i.ResourceDic.ContainsKey(pngKey))
				{
					ver = LoadMgr.i.ResourceDic[pngKey].version;
				}
				Store.i.GetRes<Texture2D>(item.std.fbxId,ver,BldOtherTexturesCallBack,new object[]{tf,item});
			}
			tx = Store.i.GetRes<Texture2D>(item.std.fbxId + "_1");
			if(null != tx)
			{
				House.i.fenceTtN = tx;
			}
			else if(first)
			{
				string pngKey = ResourceData.GetResourceKey(item.std.fbxId + "_1",ResourceType.paint);
				int ver = 1;
				if(LoadMgr.i.ResourceDic.ContainsKey(pngKey))
				{
					ver = LoadMgr.i.ResourceDic[pngKey].version;
				}
				Store.i.GetRes<Texture2D>(item.std.fbxId+ "_1",ver,BldOtherTexturesCallBack,new object[]{tf,item});
			}
			if(Global.i.isDay)
			{
				tex = House.i.fenceTt;
			}
			else
			{
				tex = House.i.fenceTtN;
			}
			House.i.FreshPaint();
			break;
			
		default:
			tex = Store.i.GetRes<Texture2D>(item.std.fbxId);
			if(tex == null && first)
			{
				string id = item.std.fbxId;
				Store.i.GetRes<Texture2D>(id,delegate(string path, object obj, object param) {
					object[] os = param as object[];
					Transform tfCall = os[0] as Transform;
					tfCall.renderer.sharedMaterial.mainTexture = obj as Texture2D;
				},new object[]{tf,item});
			}
			break;
		}
		
		// Runs even when tex is null, so while a request is pending the shared material has no
		// main texture until the callback sets it.
		tf.renderer.sharedMaterial.mainTexture = tex;
	}
	/// <summary>
	/// Rebuilds with first false, re-reading the now cached textures without requesting again.
	/// </summary>
	private void BldOtherTexturesCallBack(string path,object obj,object param)
	{
		object[] os = param as object[];
		Transform tfCall = os[0] as Transform;
		BagItem bi = os[1] as BagItem;
		BldOtherTextures(tfCall,bi,false);
	}
	/// <summary>
	/// On the current floor, IsWallFloor subs go back to default textures and all other fixed
	/// transforms are switched off.
	/// </summary>
	public void PrepHouse ()
	{
		int floor = House.i.m_nCurFloor;
		foreach (int sub in oTfs.Keys) {
			// 防止初始化of1~3某些楼层的房子家具为空(有可能为了共享而处理掉了)
			if(oTfs[sub][floor] == null)
			{
				Debug.LogError("=============家具为空：key:" + sub + ", floor:" + floor);
				continue;
			}

			// 预处理
			if (IsWallFloor(sub)) {
				ResetWallFloor(sub, oTfs[sub][floor]);
			} else {
				UnactOTf(oTfs[sub][floor]);
			}
		}
	}

	/// <summary>
	/// Sub codes without a case leave tf unchanged.
	/// </summary>
	private void ResetWallFloor(int sub,Transform tf)
	{
		switch(sub)
		{
		case 1082130432:
			Store.i.GetRes<Texture>(ItemMgr.i[DFT_WALL_ID].fbxId,delegate(string path, object obj, object param) {
				tf.renderer.material.mainTexture = obj as Texture;
			});
			break;
		case 1083179008:
			Store.i.GetRes<Texture>(ItemMgr.i[DFT_FLOOR_ID].fbxId,delegate(string path, object obj, object param) {
				tf.renderer.material.mainTexture = obj as Texture;
			});
			break;
		case 1080033280:
			Store.i.GetRes<Texture>(ItemMgr.i[DFT_CURTAIN_ID].fbxId,delegate(string path, object obj, object param) {
				tf.renderer.material.mainTexture = obj as Texture;
			});
			break;
		}
	}
	void UnactOTf(Transform tf)
	{
		Tool.ActComp(false, tf);
		tf.name = string.Empty;
	}
	#endregion
	
	#region 过期绘制
	/// <summary>
	/// Requires a MeshFilter on tf.
	/// </summary>
	Mesh GetMesh (Transform tf)
	{
		MeshFilter mf = tf.GetComponent<MeshFilter>();
		return mf.sharedMesh;
	}
	public void AddExpire (Transform tf)
	{
		Mesh mesh = GetMesh(tf);
		SetExpire(tf, mesh);
	}
	
	/// <summary>
	/// Draws each expired item's mesh again with expireMat pass 0. DrawMeshNow renders immediately,
	/// so this has effect only when it is called during rendering.
	/// </summary>
	public void PostRender ()
	{
		foreach (Transform tf in eTfs.Values) {
			Mesh mesh = GetEMesh(tf.name);
			House.i.expireMat.SetPass (0);
			Graphics.DrawMeshNow (mesh, tf.position, tf.rotation);
		}
	}
	
	#endregion
	
	#region 辅助方法
	bool IsWallFloor (int sub)
	{
		return sub == 1082130432 || sub == 1083179008 || sub == 1090519040;
	}
	bool IsCurtain (int sub)
	{
		return sub == 1080033280;
	}
	/// <summary>
	/// The money icon is keyed by the object's name, which GenItem set to the item key.
	/// </summary>
	void Gc (Transform tf)
	{
		Tool.Destroy(tf);
		MoneyManager.Instance.GC(tf.name);
	}
	/// <summary>
	/// No-op when the item has no spawned transform; otherwise its node is freed before the object
	/// is destroyed.
	/// </summary>
	void Gc (BagItem item)
	{
		Transform tf = GetTf(item.key);
		if (null == tf) {
			return;
		}
		SetAstarNode(true, tf, item);
		Gc(tf);
	}
	/// <summary>
	/// Destroys every spawned item, clears all registries except oTfs and rebuilds empty grids. The
	/// current target is left as it is.
	/// </summary>
	public void Gc ()
	{
		foreach (BagItem item in items.Values) {
			Gc(item);
		}
		tfs.Clear();
		items.Clear();
		oItems.Clear();
		eTfs.Clear();
		eMeshs.Clear();
		InitMap();
	}
	#endregion


	#region 单例属性
	static PaintMgr _i;
	/// <summary>
	/// The first access creates the instance and runs Init, so House.i must already exist then.
	/// </summary>
	public static PaintMgr i {
		get {
			if (_i == null) {
				_i = new PaintMgr ();
				_i.Init ();
			}
			return _i;
		}
	}
	/// <summary>
	/// Only drops the reference; the next access builds and initialises a fresh instance.
	/// </summary>
	public static void LogoutGC() {
		PaintMgr._i = null;
	}

	/// <summary>
	/// tarTf and tarItem are set by SetTar; tarMesh is set only by SwitchTar.
	/// </summary>
	Transform _tarTf;
	public Transform tarTf { get { return _tarTf; } }
	BagItem _tarItem;
	public BagItem tarItem { get { return _tarItem; } }
	Mesh _tarMesh;
	public Mesh tarMesh { get { return _tarMesh; } }
	#endregion
}

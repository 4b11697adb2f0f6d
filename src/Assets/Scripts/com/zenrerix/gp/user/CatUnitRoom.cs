/*
 * Builds and edits a player's house model in the park scene by swapping the children of named
 * group objects (roof, wall, window, doors, tag, decoration, grass) under this transform, loading
 * models and textures from Store by item ID. Items travel as keys of the form "id_idx", and the ID
 * part is looked up in ItemMgr, whose sub field picks the group. DecoratHouse(User) chooses the
 * data source, DecorateHouse(dictionary) rebuilds every group, and DecoratOne(item) places one
 * item, recording window and fence positions that the free-slot searches then avoid. The move
 * methods step a window or fence one grid cell within limits derived from the wall's size digit,
 * and the mouse handlers drive the message box and the lamp.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Receives clicks on its children through the MouseDown and MouseUp overrides of MouseGo.
/// </summary>
public class CatUnitRoom : MouseGo {

	/// <summary>
	/// Window grid bounds on the wall plane in local units: x from -30 to 30, y from -30 to 0.
	/// GetWallSizeX and GetWallSizeY widen them for larger walls.
	/// </summary>
	public const int WINDOW_LIMIT_LEFT = -30;
	public const int WINDOW_LIMIT_RIGHT = 30;
	public const int WINDOW_LIMIT_TOP = -30;
	public const int WINDOW_LIMIT_BOTTOM = 000;

	/// <summary>
	/// Bounds for fence and grass items on the ground plane: x from -100 to 40, z from -50 to 10.
	/// </summary>
	public const int DECORATE_LIMIT_LEFT = -100;
	public const int DECORATE_LIMIT_RIGHT = 40;
	public const int DECORATE_LIMIT_FAR = -50;
	public const int DECORATE_LIMIT_NEAR = +10;

	/// <summary>
	/// BASE_WIDTH is both the grid step of every move and the growth of the wall limits per size
	/// step. The DOOR_WINDOW values bound the zone by the door that MoveWindow keeps windows out
	/// of: x strictly between -20 and 20 with y below -10.
	/// </summary>
	public const int BASE_WIDTH = 10;
	public const int DOOR_WINDOW_LEFT = 20;
	public const int DOOR_WINDOW_RIGHT = -20;
	public const int DOOR_WINDOW_TOP = -10;

	/// <summary>
	/// Direction codes for MoveWindow and MoveFence. RIGHT_MOVE lowers x and LEFT_MOVE raises it.
	/// </summary>
	public const int LEFT_MOVE = -1;
	public const int RIGHT_MOVE = 1;
	public const int FORWARD_MOVE = 2;
	public const int BACK_MOVE = -2;

	/// <summary>
	/// Roof scale added for each wall size step above 1.
	/// </summary>
	public const float SCALE_SIZE = 0.25f;

	/// <summary>
	/// Store resource folders; items load as PARK_MODEL/id and PARK_TEXTURE/id.
	/// </summary>
	public const string PARK_PATH = "park";
	public const string PARK_MODEL = "park/Model";
	public const string PARK_TEXTURE = "park/Texture";
	public const string PARK_MATERIAL = "park/Materials";

	/// <summary>
	/// Child names of the group objects under this transform; getTypeName maps each house type
	/// constant to one of them.
	/// </summary>
	public const string HOUSE_TOP_PATH = "housetop";
	public const string HOUSE_WALL_PATH = "wall";
	public const string HOUSE_WINDOW_PATH = "window";
	public const string HOUSE_DOOR_PATH = "doors";
	public const string HOUSE_DOOR_ID_PATH = "tag";
	public const string HOUSE_DECORATION_PATH = "decoration";
	public const string HOUSE_GRASS_PATH = "grass";


	/// <summary>
	/// Clicking this object opens notices for userId and swaps its texture while pressed.
	/// </summary>
	public Transform msgBox;

	/// <summary>
	/// Shows the owner's sNum, set in DecoratHouse.
	/// </summary>
	public TextMesh numNum;
	public TextMesh tktNum;
	
	[HideInInspector]
	public Transform bDog;
	[HideInInspector]
	public DogSkin bSkin;
	
	/// <summary>
	/// Owner's user ID, set in DecoratHouse and passed to NoticeUserMng on a message box click.
	/// </summary>
	[HideInInspector]
	public string userId;

	/// <summary>
	/// All children of m_light are switched together. The flag starts on at night and flips on each
	/// click of the lamp.
	/// </summary>
	public Transform m_light;
	bool m_bLightOn = false;
	
	/// <summary>
	/// Item whose texture is on the wall: the in-use grass-group entry during a full rebuild, or an
	/// in-use HOUSE_TYPE_MATERIAL item in DecoratOne.
	/// </summary>
	public BagItem m_wallImg = null;
	
	/// <summary>
	/// Keyed by the full item key. Windows store (x, y) on the wall and fences store (x, z) on the
	/// ground. Both are cleared at each full rebuild and filled by SetItemPos.
	/// </summary>
	public Dictionary<string, Vector2> m_dicWindowPos = new Dictionary<string, Vector2>();
	public Dictionary<string, Vector2> m_dicFencePos = new Dictionary<string, Vector2>();
	
	/// <summary>
	/// Sets the lamp to match day or night before any click can toggle it.
	/// </summary>
	void Awake() {
		m_bLightOn = !Global.i.isDay;
		// The lamp is optional. Without it only the flag is set.
		if (m_light == null) {
			return;
		}

		for (int i = 0; i < m_light.childCount; i++ ){
			Tool.ActComp(m_bLightOn, m_light.GetChild(i));
		}
	}
	
	
	/// <summary>
	/// True only for a non-empty ID that ItemMgr knows and whose type is HOUSE_DIRECTIONARY. The
	/// other lookups use it as a guard.
	/// </summary>
	public static bool IsValidHouseID(string strHouseItemID) {
		if (string.IsNullOrEmpty(strHouseItemID)) {
			return false;
		}

		StdItem item = ItemMgr.i[strHouseItemID];
		if (item == null) {
			return false;
		}
		return item.type == Constants.HOUSE_DIRECTIONARY;
	}


	/// <summary>
	/// Returns the item's sub field, which serves as its house group type, or 0 for an unknown ID.
	/// </summary>
	public static int GetHouseItemKeyByID(string strItemID) {
		StdItem item = ItemMgr.i[strItemID];
		if (item == null) {
			return 0;
		}
		return item.sub;
		
	}
	
	/// <summary>
	/// Applies one item given as a key "id_idx"; only the part before the first underscore is
	/// checked. Material items retexture every wall child, wall items replace the wall model and
	/// rescale the roof, and any other type goes through DecoratOne.
	/// </summary>
	public void DecorateHouse(string strItemKey) {
		string[] pieces = strItemKey.Split ('_');
		string strItemID = pieces[0];
		if (!CatUnitRoom.IsValidHouseID(strItemID)) {
			Debug.LogError(strItemKey + "error house id");
			return ;
		}

		int iType = CatUnitRoom.GetHouseItemKeyByID(strItemID);

		// A missing texture is only logged; the null is still assigned to every wall child.
		if (iType == Constants.HOUSE_TYPE_MATERIAL) {			//涮墙
			Transform tParent = this.transform.FindChild(CatUnitRoom.getTypeName(Constants.HOUSE_BASE_WALL));
			Texture2D image = Store.i.GetRes<Texture2D>(CatUnitRoom.PARK_TEXTURE + "/" + strItemID);
			if (image == null) {
				Debug.LogWarning(strItemID + "img not find");
			}
			for (int i = 0; i < tParent.childCount; i++) {
				tParent.GetChild(i).renderer.material.mainTexture = image;
			}
		}
		else if (iType == Constants.HOUSE_BASE_WALL)
		{
			Transform tParent = this.transform.FindChild(CatUnitRoom.getTypeName(Constants.HOUSE_BASE_WALL));
			// Each wall child's texture is read before that child is destroyed, so the texture of
			// the last child carries over to the new model.
			Texture texture = null;
			for (int i = 0; i < tParent.childCount; i++) {
				texture = tParent.GetChild(i).renderer.material.mainTexture;
				GameObject.Destroy(tParent.GetChild(i).gameObject);
			}

		
			string modelName = strItemID;
			GameObject model = Store.i.GetRes<GameObject>(CatUnitRoom.PARK_MODEL + "/" + modelName);
			if (model == null) {
				Debug.LogWarning(modelName + "not find");
			}
			GameObject temp = Object.Instantiate(model) as GameObject;
			// The object is named by the full key, so later code splits the child's name on '_' to
			// get the ID back.
			temp.name = strItemKey;

			temp.transform.parent = tParent.transform;
			temp.transform.localPosition = Vector3.zero;
			temp.transform.localScale = Vector3.one;
			temp.transform.localEulerAngles = Vector3.zero;
			temp.renderer.material.mainTexture = texture;

			// Roof pieces are resized to fit the new wall.
			Transform house_top = this.transform.FindChild(CatUnitRoom.getTypeName(Constants.HOUSE_BASE_BASE));
			for(int i =0 ;i <house_top.childCount;i++)
			{
				house_top.GetChild(i).localScale = GetHouseTopScale(strItemID);
			}
			
		}
		else {								//贴纸屋
			// Only sId is filled in, so DecoratOne sees BagItem's own defaults for isUse, key and
			// position.
			BagItem item = new BagItem();
			item.sId = strItemID;
			DecoratOne(item);
		}

	}

	/// <summary>
	/// Full rebuild from a map of group type to items. Saved positions and grass are cleared first,
	/// then each other group is redone through DecoratOne(key, list), and the wall is rebuilt last
	/// so it can take its texture from the grass-group entry.
	/// </summary>
	public void DecorateHouse(Dictionary<int ,List<BagItem>> dic, string strUserID) {
		m_dicFencePos.Clear();
		m_dicWindowPos.Clear();

		//清空草
		Transform houseGrass = this.transform.FindChild(CatUnitRoom.getTypeName(Constants.HOUSE_TYPE_ARBORVITAE));
		// Grass children are only cleared here. The grass list is skipped in the loop below and
		// only supplies the wall texture.
		for (int i =0; i < houseGrass.childCount; i++) {
			GameObject.Destroy(houseGrass.GetChild(i).gameObject);
		}

		//先装饰窗户 门
		foreach (KeyValuePair<int, List<BagItem>> kVp in dic) {
			// Wall and grass entries are handled after this loop.
			if (kVp.Key == Constants.HOUSE_BASE_WALL || kVp.Key == Constants.HOUSE_TYPE_ARBORVITAE){
				continue;
			}
			DecoratOne(kVp.Key, kVp.Value);
		}

		//后换房子
		Transform houseWall = this.transform.FindChild(CatUnitRoom.getTypeName(Constants.HOUSE_BASE_WALL));
		for (int i = 0; i < houseWall.childCount; i++) {
			GameObject.Destroy(houseWall.GetChild(i).gameObject);
		}

		string texID = string.Empty;
		string modelID = string.Empty;
		string modelKey = string.Empty;
		// The first in-use wall item gives the model ID and the object name. If none is found, the
		// fallback ID matches the wall default of GetDefaultBagItem and modelKey stays empty.
		if (dic.ContainsKey(Constants.HOUSE_BASE_WALL) && dic[Constants.HOUSE_BASE_WALL].Count > 0) {
			foreach (BagItem item in  dic[Constants.HOUSE_BASE_WALL]) {
				if (item.isUse) {
					modelID = item.sId;
					modelKey = item.key;
					break;
				}
			}
		}
		if (string.IsNullOrEmpty(modelID)) {
			modelID = "70200100";
		}

		// The first in-use grass-group item gives the wall texture; if none is in use, texID stays
		// empty.
		if (dic.ContainsKey(Constants.HOUSE_TYPE_ARBORVITAE) && dic[Constants.HOUSE_TYPE_ARBORVITAE].Count > 0) {
			foreach (BagItem item in dic[Constants.HOUSE_TYPE_ARBORVITAE]) {
				if (item.isUse) {
					texID = item.sId;
					m_wallImg = item;
					break;
				}
			}
		}
		GameObject model = Store.i.GetRes<GameObject>(CatUnitRoom.PARK_MODEL + "/" + modelID);
		if (model == null) {
			Debug.LogWarning(modelID + "not find");
		}
		GameObject temp = Object.Instantiate(model) as GameObject;
		temp.name = modelKey;
		temp.transform.parent = houseWall.transform;
		temp.transform.localPosition = Vector3.zero;
		temp.transform.localScale = Vector3.one;
		temp.transform.localEulerAngles = Vector3.zero;

		Texture2D image = Store.i.GetRes<Texture2D>(CatUnitRoom.PARK_TEXTURE + "/" + texID);
		if (image == null) {
			Debug.LogWarning(texID + "not find");
		}
		temp.renderer.material.mainTexture = image;

		// Roof scale follows whichever wall ID was chosen above.
		Transform house_top = this.transform.FindChild(CatUnitRoom.getTypeName(Constants.HOUSE_BASE_BASE));
		for(int i =0 ;i <house_top.childCount;i++)
		{
			house_top.GetChild(i).localScale = GetHouseTopScale(modelID);
		}
	}

	/// <summary>
	/// Names the house after the user. For the local user the bag's house map is used when BagMgr
	/// returns one. Otherwise user.houseInfoDic is used, and nothing is rebuilt if it is null.
	/// </summary>
	public void DecoratHouse(User user) {
		this.name = user.sNum;
		userId = user.sId;
		numNum.text = user.sNum;
		
		if (user.sId == DataFactory.MyUserId) {
			Dictionary<int, List<BagItem>> dic = BagMgr.i.GetMyHouseDic();
			if (dic != null) {
				DecorateHouse(dic, user.sId);
				return;
			}
		}

		if ( user.houseInfoDic == null) {
			return;
		}
		DecorateHouse(user.houseInfoDic, user.sId);
	}


	/// <summary>
	/// Places or removes one item. In-use material or wall items go to DecorateHouse(string), which
	/// for those two types does not call back here. Unused window or grass items are removed by
	/// key. Everything else replaces or adds a model built from the item ID.
	/// </summary>
	public void DecoratOne(BagItem item) {
		int iTemType = CatUnitRoom.GetHouseItemKeyByID(item.sId);
		// Material or wall items that are not in use fall through to the general path below.
		if ((iTemType == Constants.HOUSE_TYPE_MATERIAL ||
		     iTemType == Constants.HOUSE_BASE_WALL)){
			if (item.isUse) {
				if (iTemType == Constants.HOUSE_TYPE_MATERIAL) {
					m_wallImg = item;
				}
				DecorateHouse(item.key);
				return;
			}
		}

		// getTypeName returns an empty name for an unknown type, and the group is then not found
		// here.
		Transform tParent = this.transform.FindChild(CatUnitRoom.getTypeName(iTemType));
		if ( tParent == null ) {
			Debug.LogWarning(item.sId + "not find parent");
			return;
		}

		// Windows and grass may hold many items, so an unused one is removed by its key alone.
		if ((iTemType == Constants.HOUSE_TYPE_WINDOW) ||
		    (iTemType == Constants.HOUSE_TYPE_ARBORVITAE)) {
			if (!item.isUse) {
				Transform child = tParent.FindChild(item.key);
				if (child != null) {
					GameObject.Destroy(child.gameObject);
				}
				else {
					Debug.LogWarning(item.key + "not find");
				}
				
				return;
			}
		}
		
		
		string modelName = item.sId;
		string texName = modelName;
		// The model comes from the first six characters plus "00", while the texture uses the full
		// ID. For example, "abcdef12" loads model "abcdef00" and texture "abcdef12". IDs shorter
		// than six characters make Substring throw.
		modelName = modelName.Substring(0, 6) + "00";

		// Other groups hold one item, so all their children are cleared. Windows and grass only
		// replace the object with the same key and keep their siblings.
		if (iTemType != Constants.HOUSE_TYPE_WINDOW && 
		    iTemType != Constants.HOUSE_TYPE_ARBORVITAE) {
			for(int i =0 ; i< tParent.childCount; i++) {
				GameObject.Destroy(tParent.GetChild(i).gameObject);
			}
		}
		else if(tParent.FindChild(item.key) != null)
		{

			GameObject.Destroy(tParent.FindChild(item.key).gameObject);
		}
		
		GameObject model = Store.i.GetRes<GameObject>(CatUnitRoom.PARK_MODEL + "/" + modelName);
		if (model == null) {
			Debug.LogWarning(modelName + "not find");
			return;
		}
		GameObject temp = Object.Instantiate(model) as GameObject;
		temp.name = item.key;
		temp.transform.parent = tParent;

		// An h of -1 means no saved position, so a free grid cell is chosen. A window uses (h, v)
		// as x and y, and a grass item uses them as x and z. The final spot is recorded so the
		// next free-cell search skips it.
		if (iTemType == Constants.HOUSE_TYPE_WINDOW) {
			if (item.h != -1) {
				temp.transform.localPosition = new Vector3(item.h, item.v, 0);
			}
			else {
				temp.transform.localPosition = GetFreeWindowPos(item.key);
			}

			SetItemPos(item.key,
			           new Vector2(temp.transform.localPosition.x, temp.transform.localPosition.y));

		}
		else if (iTemType == Constants.HOUSE_TYPE_ARBORVITAE) {
			if (item.h != -1) {
				temp.transform.localPosition = new Vector3(item.h, 0, item.v);
			}
			else {
				temp.transform.localPosition = GetFreeFencePos(item.key);
			}

			SetItemPos(item.key,
			           new Vector2(temp.transform.localPosition.x, temp.transform.localPosition.z));

		}
		else {
			temp.transform.localPosition = Vector3.zero;
		}

		temp.transform.localScale = Vector3.one;
		temp.transform.localEulerAngles = Vector3.zero;
		
		Texture2D image = Store.i.GetRes<Texture2D>(CatUnitRoom.PARK_TEXTURE + "/" + texName);
		if (image == null) {
			Debug.LogWarning(texName + "not find");
		}
		temp.renderer.material.mainTexture = image;

		// Roof pieces are scaled to the current wall, whose ID comes from the name of the last
		// wall child.
		if (GetHouseItemKeyByID(item.sId) == Constants.HOUSE_BASE_BASE) {
			Transform tHouseWall = this.transform.FindChild(CatUnitRoom.getTypeName(Constants.HOUSE_BASE_WALL));
			string strHouseWallID = string.Empty;
			for (int i = 0; i < tHouseWall.childCount; i++) {
				string[] pieces = tHouseWall.GetChild(i).name.Split('_');
				strHouseWallID = pieces[0];
			}

			Vector3 vScale = GetHouseTopScale(strHouseWallID);
			temp.transform.localScale = vScale; 
		}

	}

	/// <summary>
	/// Builds the default item for a group type, with idx "0", key "sId_0" and isUse true. The
	/// decoration default has an empty ID.
	/// </summary>
	public static BagItem GetDefaultBagItem(int key) {
		BagItem item = new BagItem();
		if (key == Constants.HOUSE_BASE_BASE) {
			item.sId = "70100602";
		}else if (key == Constants.HOUSE_BASE_WALL) {
			item.sId = "70200100";
		}else if (key == Constants.HOUSE_TYPE_WINDOW) {
			item.sId = "7030010c";
		}else if (key == Constants.HOUSE_TYPE_DOOR) {
			item.sId = "70400102";
		}else if (key == Constants.HOUSE_TYPE_DOOR_ID) {
			item.sId = "70500101";
		}else if (key == Constants.HOUSE_TYPE_DECORATION) {
			item.sId = string.Empty;
		}else if (key == Constants.HOUSE_TYPE_ARBORVITAE) {
			item.sId = "7080000c";
		}
		item.idx = "0";
		item.key = item.sId + "_" + item.idx;
		item.isUse = true;

		return item;
	}

	/// <summary>
	/// Replaces a whole group. A null or empty list becomes the group's single default item. The
	/// group's children are cleared, and then each in-use item is placed through DecoratOne(item).
	/// </summary>
	public void DecoratOne(int key, List<BagItem> list) {
		if (list == null || list.Count == 0) {
			list = new List<BagItem>();
			list.Add(GetDefaultBagItem(key));
		}
	
		Transform tParent = this.transform.FindChild(CatUnitRoom.getTypeName(key));
		if (tParent == null) {
			Debug.LogWarning(CatUnitRoom.getTypeName(key) + "not exit");
			return ;
		}
		// GameObject.Destroy takes effect at the end of the frame, so these children can still be
		// found by name later in this call.
		for(int i =0 ; i <tParent.childCount; i++) {
			GameObject.Destroy(tParent.GetChild(i).gameObject);
		}

		foreach (BagItem item in list) {
			if (item.isUse) {
				DecoratOne(item);
			}
			else if (key == Constants.HOUSE_TYPE_WINDOW || key == Constants.HOUSE_TYPE_ARBORVITAE){
				// Unused window or grass items are looked up by sId here, not by key.
				Transform tHouseType = this.transform.FindChild(getTypeName(key));
				Transform tItem = tHouseType.FindChild(item.sId);
				if(tItem != null) {
					DeleteItemPos(item.sId);
					GameObject.Destroy(tItem.gameObject);
				} 
			}
		}
	}

	/// <summary>
	/// Maps a house type constant to its group child name. An unknown type is logged and returns an
	/// empty string.
	/// </summary>
	public static string getTypeName(int type) {
		string strTypeName = string.Empty;
		switch (type) {
		case Constants.HOUSE_BASE_BASE:
			strTypeName = CatUnitRoom.HOUSE_TOP_PATH;
			break;
		case Constants.HOUSE_BASE_WALL:
			strTypeName = CatUnitRoom.HOUSE_WALL_PATH;
			break;
		case Constants.HOUSE_TYPE_WINDOW:
			strTypeName = CatUnitRoom.HOUSE_WINDOW_PATH;
			break;
		case Constants.HOUSE_TYPE_DOOR:
			strTypeName = CatUnitRoom.HOUSE_DOOR_PATH;
			break;
		case Constants.HOUSE_TYPE_DOOR_ID:
			strTypeName = CatUnitRoom.HOUSE_DOOR_ID_PATH;
			break;
		case Constants.HOUSE_TYPE_DECORATION:
			strTypeName = CatUnitRoom.HOUSE_DECORATION_PATH;
			break;
		case Constants.HOUSE_TYPE_ARBORVITAE:
			strTypeName = CatUnitRoom.HOUSE_GRASS_PATH;
			break;
		}
		if (string.IsNullOrEmpty(strTypeName)) {
			Debug.LogError("get type name has errro");
		}

		return strTypeName;
		
	}

	/// <summary>
	/// Pressing the message box shows its pressed texture unless festival mode is on. Pressing an
	/// object on the item layer hands it to Park.SeekBox.
	/// </summary>
	public override void MouseDown (Transform tf, Vector3 posi)
	{
		if (tf == msgBox) {
			if(Constants.isFest)
				return;
			msgBox.renderer.material.mainTexture = Park.i.msgOnTt;
		}else if (tf.gameObject.layer == (int)Constants.LAYER_ITEM) {
			Park.i.SeekBox(tf);
		}
	}

	/// <summary>
	/// Releasing on the message box always opens the owner's notices, and outside festival mode it
	/// also restores the normal texture. Releasing on the lamp toggles all its children.
	/// </summary>
	public override void MouseUp (Transform tf, Vector3 posi)
	{
		if (tf == msgBox) {
			NoticeUserMng.i.ShowNotice(userId);
			if(Constants.isFest)
				return;
			msgBox.renderer.material.mainTexture = Park.i.msgTt;
		}
		else if (tf == m_light) {
			m_bLightOn = !m_bLightOn;
			for (int i = 0; i < m_light.childCount; i++ ){
				Tool.ActComp(m_bLightOn, m_light.GetChild(i));
			}
		}
	}

	/// <summary>
	/// Roof scale for a wall ID, taken from its sixth character n as (1 + (n-1)*0.25, same, 1). For
	/// n = 3 this gives (1.5, 1.5, 1). Empty, invalid or non-wall IDs give Vector3.one, and a
	/// non-digit at that position makes int.Parse throw.
	/// </summary>
	public static Vector3 GetHouseTopScale(string strHouseID) {

		if (string.IsNullOrEmpty(strHouseID)) {
			return Vector3.one;
		}

		if (!IsValidHouseID(strHouseID)) {
			return Vector3.one;
		}
		if (GetHouseItemKeyByID(strHouseID) != Constants.HOUSE_BASE_WALL) {
			return Vector3.one;
		}
		
		// 检查房顶与墙的关系
		int sizeIdx = int.Parse(strHouseID.Substring(5, 1));
		
		Vector3 topScale = new Vector3(
			1 + (sizeIdx - 1) * CatUnitRoom.SCALE_SIZE,
			1 + (sizeIdx - 1) * CatUnitRoom.SCALE_SIZE,
			1);
		return topScale;
	}
	
	
	/// <summary>
	/// ID part of the first child's name in the group, or empty when the group has no children.
	/// </summary>
	public string GetCurHouseIDByKey(int key) {
		Transform tParent = this.transform.FindChild(CatUnitRoom.getTypeName(key));
		if (tParent.childCount == 0) {
			return string.Empty;
		}
		string[] pieces = tParent.GetChild(0).name.Split('_');
		return pieces[0];
	}
	
	
	/// <summary>
	/// True for the IDs that GetDefaultBagItem hands out.
	/// </summary>
	public static bool IsDefaultHouseItem(string strItemID) {
		if (string.IsNullOrEmpty(strItemID)) {
			return false;
		}
		if (strItemID == "70400102" ||
		    strItemID == "70500101" ||
		    strItemID == string.Empty ||
		    strItemID == "70100602" ||
		    strItemID == "7080000c" ||
		    strItemID == "70200100" ||
		    strItemID == string.Empty ||
		    strItemID == "7030010c") {
			return true;
		}
		return false;
	}

	/// <summary>
	/// Finds a placed object by its full key, searching the group chosen by the key's ID part.
	/// Returns null if either the group or the child is missing.
	/// </summary>
	public GameObject GetObjByItem(string strKey) {
		string[] pieces = strKey.Split('_');
		string strItemID = pieces[0];

		int iType = CatUnitRoom.GetHouseItemKeyByID(strItemID);
		Transform parentTransform = this.transform.FindChild(CatUnitRoom.getTypeName(iType));
		if (parentTransform != null) {
			Transform childTransform = parentTransform.Find(strKey);
			if (childTransform == null) {
				return null;
			}else {
				return childTransform.gameObject;
				
			}
		}
		return null;
	}



	/// <summary>
	/// Windows, decorations and grass-group items can be moved; all other types cannot.
	/// </summary>
	public static bool CanMove(string strID) {
		if (GetHouseItemKeyByID(strID) == Constants.HOUSE_TYPE_WINDOW ||
		    GetHouseItemKeyByID(strID) == Constants.HOUSE_TYPE_DECORATION ||
		    GetHouseItemKeyByID(strID) == Constants.HOUSE_TYPE_ARBORVITAE)
		{
			return true;
		}
		return false;
	}


	/// <summary>
	/// Horizontal window limits (left, right) for the current wall, read from the last wall child.
	/// With size digit n, left = -30 + (n-1)*-10 and right = 30 + (n-1)*10, so n = 3 gives (-50,
	/// 50). Without a usable wall ID the result is (-30, 30).
	/// </summary>
	public Vector2 GetWallSizeX() {
		Transform tWall = this.transform.FindChild(CatUnitRoom.getTypeName(Constants.HOUSE_BASE_WALL));
		if (tWall.childCount > 0) {
			string strWallID = string.Empty;
			for(int i =0 ; i< tWall.childCount; i++) {
				string[] pieces = tWall.GetChild(i).name.Split('_');

				strWallID = pieces[0];
			}
			if (string.IsNullOrEmpty(strWallID)){
				return new Vector2(CatUnitRoom.WINDOW_LIMIT_LEFT, CatUnitRoom.WINDOW_LIMIT_RIGHT);
			}

			if (!CatUnitRoom.IsValidHouseID(strWallID)) {
				return new Vector2(CatUnitRoom.WINDOW_LIMIT_LEFT, CatUnitRoom.WINDOW_LIMIT_RIGHT);
			}

			if (CatUnitRoom.GetHouseItemKeyByID(strWallID) != Constants.HOUSE_BASE_WALL) {
				return new Vector2(CatUnitRoom.WINDOW_LIMIT_LEFT, CatUnitRoom.WINDOW_LIMIT_RIGHT);
			}

			int sizeIdx = int.Parse(strWallID.Substring(5, 1));

			Vector2 pos = new Vector2(CatUnitRoom.WINDOW_LIMIT_LEFT + (sizeIdx - 1) * CatUnitRoom.DOOR_WINDOW_TOP,
			                          CatUnitRoom.WINDOW_LIMIT_RIGHT + (sizeIdx - 1) * CatUnitRoom.BASE_WIDTH);
			return pos;
		}
		return new Vector2(CatUnitRoom.WINDOW_LIMIT_LEFT, CatUnitRoom.WINDOW_LIMIT_RIGHT);
	}

	/// <summary>
	/// Vertical window limits (top, bottom): top stays -30 and bottom = 0 + (n-1)*10, so n = 3
	/// gives (-30, 20). Without a usable wall ID the result is (-30, 0).
	/// </summary>
	public Vector2 GetWallSizeY() {
		Transform tWall = this.transform.FindChild(CatUnitRoom.getTypeName(Constants.HOUSE_BASE_WALL));
		if (tWall.childCount > 0) {
			string strWallID = string.Empty;
			for(int i =0 ; i< tWall.childCount; i++) {
				string[] pieces = tWall.GetChild(i).name.Split('_');
				
				strWallID = pieces[0];
			}
			if (string.IsNullOrEmpty(strWallID)){
				return new Vector2(CatUnitRoom.WINDOW_LIMIT_TOP, CatUnitRoom.WINDOW_LIMIT_BOTTOM);
			}
			
			if (!CatUnitRoom.IsValidHouseID(strWallID)) {
				return new Vector2(CatUnitRoom.WINDOW_LIMIT_TOP, CatUnitRoom.WINDOW_LIMIT_BOTTOM);
			}
			
			if (CatUnitRoom.GetHouseItemKeyByID(strWallID) != Constants.HOUSE_BASE_WALL) {
				return new Vector2(CatUnitRoom.WINDOW_LIMIT_TOP, CatUnitRoom.WINDOW_LIMIT_BOTTOM);
			}
			
			int sizeIdx = int.Parse(strWallID.Substring(5, 1));
			
			Vector2 pos = new Vector2(CatUnitRoom.WINDOW_LIMIT_TOP,
			                          CatUnitRoom.WINDOW_LIMIT_BOTTOM + (sizeIdx - 1) * CatUnitRoom.BASE_WIDTH);
			return pos;
		}
		return new Vector2(CatUnitRoom.WINDOW_LIMIT_TOP, CatUnitRoom.WINDOW_LIMIT_BOTTOM);

	}


	public static Vector2 GetDecorateSizeX() {
		return new Vector2(CatUnitRoom.DECORATE_LIMIT_LEFT,
		                   CatUnitRoom.DECORATE_LIMIT_RIGHT);
	}

	public static Vector2 GetDecorateSizeY() {
		return new Vector2(CatUnitRoom.DECORATE_LIMIT_FAR,
		                   CatUnitRoom.DECORATE_LIMIT_NEAR);
	}

	/// <summary>
	/// Returns the position one cell away in the given direction, or the input unchanged when the
	/// step would leave the wall. A sideways step that lands in the door zone snaps x to the zone's
	/// far edge. For example, moving right from (20, -20) reaches x = 10 and snaps to -20.
	/// </summary>
	public Vector3 MoveWindow(string strWindowID, Vector3 pos, int direction) {
		Vector3 oldPos = pos;
		Vector2 vSize = Vector3.zero;
		if (direction == CatUnitRoom.RIGHT_MOVE) {
			vSize = GetWallSizeX();
			pos.x -= CatUnitRoom.BASE_WIDTH;
			if (pos.x < vSize.x ) {
				return oldPos;
			}
			if (pos.y < CatUnitRoom.DOOR_WINDOW_TOP && 
			    pos.x > CatUnitRoom.DOOR_WINDOW_RIGHT && pos.x < CatUnitRoom.DOOR_WINDOW_LEFT) {
				pos.x = CatUnitRoom.DOOR_WINDOW_RIGHT;
			}
		}else if (direction == CatUnitRoom.LEFT_MOVE) {
			vSize = GetWallSizeX();
			pos.x += CatUnitRoom.BASE_WIDTH;
			if (pos.x > vSize.y) {
				return oldPos;
			}
			if (pos.y < CatUnitRoom.DOOR_WINDOW_TOP  && 
			    pos.x > CatUnitRoom.DOOR_WINDOW_RIGHT && pos.x < CatUnitRoom.DOOR_WINDOW_LEFT) {
				pos.x = CatUnitRoom.DOOR_WINDOW_LEFT;
			}
		}else if (direction == CatUnitRoom.BACK_MOVE) {
			// A back step is refused if it lands in the door zone or above the top limit.
			vSize = GetWallSizeY();
			pos.y -= CatUnitRoom.BASE_WIDTH;
			if (pos.y < CatUnitRoom.DOOR_WINDOW_TOP && 
			    pos.x > CatUnitRoom.DOOR_WINDOW_RIGHT && pos.x < CatUnitRoom.DOOR_WINDOW_LEFT) {
				return oldPos;
			}
			if (pos.y < vSize.x) {
				return oldPos;
			}
		}else if (direction == CatUnitRoom.FORWARD_MOVE) {
			vSize = GetWallSizeY();
			pos.y += CatUnitRoom.BASE_WIDTH;
			if (pos.y > vSize.y) {
				return oldPos;
			}
		}
		return pos;
	}

	/// <summary>
	/// Same stepping on the ground plane using x and z. The blocked zone is x strictly between -90
	/// and 20 with z below -20. Sideways steps into it snap x to -90 when moving right or 20 when
	/// moving left; for example, moving left from (-90, z = -30) reaches x = -80 and snaps to 20.
	/// </summary>
	public Vector3 MoveFence(string strFenceID, Vector3 pos, int direction) {
		Vector3 oldPos = pos;
		Vector2 vSize = Vector3.zero;
		if (direction == CatUnitRoom.RIGHT_MOVE) {
			vSize = GetDecorateSizeX();
			pos.x -= CatUnitRoom.BASE_WIDTH;
			if (pos.x < vSize.x ) {
				return oldPos;
			}
			if (pos.x > CatUnitRoom.DECORATE_LIMIT_LEFT + 10 && 
			    pos.x < CatUnitRoom.DOOR_WINDOW_LEFT &&
			    pos.z < -20) {
				pos.x = CatUnitRoom.DECORATE_LIMIT_LEFT + 10;
			}
		}else if (direction == CatUnitRoom.LEFT_MOVE) {
			vSize = GetDecorateSizeX();
			pos.x += CatUnitRoom.BASE_WIDTH;
			if (pos.x > vSize.y) {
				return oldPos;
			}
			if (pos.x > CatUnitRoom.DECORATE_LIMIT_LEFT + 10 && 
			    pos.x < CatUnitRoom.DOOR_WINDOW_LEFT  &&
			    pos.z < -20) {
				pos.x = CatUnitRoom.DOOR_WINDOW_LEFT;
			}
		}else if (direction == CatUnitRoom.FORWARD_MOVE) {
			vSize = GetDecorateSizeY();
			pos.z -= CatUnitRoom.BASE_WIDTH;
			if (pos.z < vSize.x) {
				return oldPos;
			}
			if (pos.z < -20 && 
			    pos.x > CatUnitRoom.DECORATE_LIMIT_LEFT + 10 && 
			    pos.x < CatUnitRoom.DOOR_WINDOW_LEFT) {
				return oldPos;
			}

		}else if (direction == CatUnitRoom.BACK_MOVE) {
			vSize = GetDecorateSizeY();
			pos.z += CatUnitRoom.BASE_WIDTH;
			if (pos.z > vSize.y) {
				return oldPos;
			}
		}
		return pos;

	}

	/// <summary>
	/// Records a position under the full key, for window and grass items only. Any other type is
	/// ignored.
	/// </summary>
	public void SetItemPos(string strKey, Vector2 pos) {
		if (string.IsNullOrEmpty(strKey)) {
			return ;
		}
		string[] pieces = strKey.Split('_');
		string strID = pieces[0];
		if (GetHouseItemKeyByID(strID) == Constants.HOUSE_TYPE_WINDOW) {
			m_dicWindowPos[strKey] = pos;
		}else if (GetHouseItemKeyByID(strID) == Constants.HOUSE_TYPE_ARBORVITAE) {
			m_dicFencePos[strKey] = pos;
		}
	}

	/// <summary>
	/// Checks the fence map first and then the window map, using the string exactly as given.
	/// </summary>
	public void DeleteItemPos(string strID) {

		if (m_dicFencePos.ContainsKey(strID)) {
			m_dicFencePos.Remove(strID);
		}else if (m_dicWindowPos.ContainsKey(strID)) {
			m_dicWindowPos.Remove(strID);
		}
	}

	/// <summary>
	/// Returns the saved spot for this key if there is one. Otherwise it scans rows from the bottom
	/// limit upward (y decreasing, top row excluded) and x from left to right inclusive. Cells with
	/// y below -1 and x within -10 to 10 are skipped, and the first cell no window uses is
	/// returned. On a default wall the first candidate is (-30, 0, 0).
	/// </summary>
	public Vector3 GetFreeWindowPos(string strWindowKey) {
		if (!string.IsNullOrEmpty(strWindowKey) && m_dicWindowPos.ContainsKey(strWindowKey)) {
			Vector2 pos = m_dicWindowPos[strWindowKey];
			return new Vector3(pos.x, pos.y, 0);
		}

		Vector2 vWallSizeX = this.GetWallSizeX();
		Vector2 vWallSizeY = this.GetWallSizeY();
		for (float y = vWallSizeY.y; y > vWallSizeY.x; y -= 10) {
			for (float x = vWallSizeX.x; x <= vWallSizeX.y; x += 10) {

				if (y < -1 && x >= -10 && x <= 10) {
					continue;
				}

				bool isGood = true;
				Vector2 vPos = new Vector2(x, y);
				foreach(KeyValuePair<string, Vector2> kvp in m_dicWindowPos) {
					if (vPos == kvp.Value) {
						isGood = false;
						break;
					}
				}
				if (isGood) {
					return new Vector3(vPos.x, vPos.y, 0);
				}
			}
		}
		// Every cell is taken, so the window is stacked at (left, bottom).
		return new Vector3(vWallSizeX.x, vWallSizeY.y, 0);
	}

	/// <summary>
	/// Returns the saved spot for this key if there is one. Otherwise it scans z from 10 down to
	/// above -50 and x from 40 down to above -100, returning the first cell no fence uses, starting
	/// at (40, 0, 10). If all are taken, it returns (-100, 0, 10).
	/// </summary>
	public Vector3 GetFreeFencePos(string strFenceKey) {
		if (!string.IsNullOrEmpty(strFenceKey) && m_dicFencePos.ContainsKey(strFenceKey)) {
			Vector2 pos = m_dicFencePos[strFenceKey];
			return new Vector3(pos.x, 0, pos.y);
		}
		
		Vector2 vWallSizeX = CatUnitRoom.GetDecorateSizeX();
		Vector2 vWallSizeY = CatUnitRoom.GetDecorateSizeY();
		for (float y = vWallSizeY.y; y > vWallSizeY.x; y -= 10) {
			for (float x = vWallSizeX.y; x > vWallSizeX.x; x -= 10) {
				
				
				bool isGood = true;
				Vector2 vPos = new Vector2(x, y);
				foreach(KeyValuePair<string, Vector2> kvp in m_dicFencePos) {
					if (vPos == kvp.Value) {
						isGood = false;
						break;
					}
				}
				if (isGood) {
					return new Vector3(vPos.x, 0, vPos.y);
				}
			}
		}
		return new Vector3(vWallSizeX.x, 0, vWallSizeY.y);
	}

}

using UnityEngine;
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using Ionic.Zlib;

public class GameUtils {
		public static float animSpeed;
		private static BagItem useItem = null;
		private static string targetUserId = null;

		/// <summary>
		/// Pending downloads keyed by ImgData.HeadUrl. Because it is sorted, ThreadDown takes the
		/// first key in sorted order, not the oldest entry. AddDownLoadData caps it at 5000 entries
		/// and drops a second entry with the same HeadUrl.
		/// </summary>
		private static SortedList<string, DownLoadData> downList = new SortedList<string, DownLoadData>();
		/// <summary>
		/// Finished downloads waiting to be loaded from disk; LoadedImgFromNet removes one per
		/// Update tick.
		/// </summary>
		private static Queue<DownLoadData> loadedList = new Queue<DownLoadData>();
		/// <summary>
		/// False from the moment ThreadDown starts a download until any DownCall or a ThreadDown
		/// failure sets it back. It is one shared flag, not one per download.
		/// </summary>
		private static bool downEnd = true;
		/// <summary>
		/// Number of extra downloads that may start while downEnd is false. Traced from 3: ticks
		/// one to three each start a download and count down to 0, then nothing starts until a
		/// DownCall. Before Global.i.isEnterGame each DownCall adds one back; after that it stays
		/// at 0, so downloads run one at a time.
		/// </summary>
		private static int syncCnt = 3;
		/// <summary>
		/// Time.time of the last Update tick that did work; used for the 0.2 second throttle.
		/// </summary>
		private static float preCheck = 0;
		/// <summary>
		/// Localized names of the three stats, filled lazily by IsEnoughProp; index i pairs with
		/// Constants.INTER_NEED_PROP_VAL[i].
		/// </summary>
		static public string [] INTER_NEED_PROP = null;

		/// <summary>
		/// A null array is ignored; each object is switched through NGUITools.SetActive.
		/// </summary>
		public static void SetActive(bool show, params GameObject [] objs) {
			if (objs == null) {
				return;
			}
			foreach(GameObject obj in objs) {
				NGUITools.SetActive(obj, show);
			}
		}

		public static void PlayAnim(Animation anim, string animName, float speed, WrapMode wrapMode, int layer, PlayMode playMode) {
			PlayAnim(anim,animName,speed,0.5f,wrapMode,layer, playMode);
		}

		private static void PlayAnim(Animation anim, string animName, float speed, float fadeLength, WrapMode wrapMode, int layer, PlayMode playMode) {
			
			if(anim == null){
				return;
			}

			// In the player's own room, at the Room location, a request for "run" plays the
			// "runwalk" clip instead.
			if (Global.i.IsMyRoom && Global.i.loc == Locale.Room){
				if (animName == "run"){
					animName = "runwalk";
				}
			}
			
			AnimationState animState = anim[animName];
			// If the Animation has no clip of that name, nothing is played and no state is
			// changed.
			if (animState == null){
				return;
			}
			
			animState.layer = layer;
			animState.wrapMode = wrapMode;
			
			animState.speed = speed;
			float animLength = animState.length;
			// The fadeLength argument is replaced here by 30% of the clip length, clamped to
			// 0.1–0.5 s. A 1 s clip fades over 0.3 s, a 3 s clip over 0.5 s, and a 0.2 s clip over
			// 0.1 s.
			fadeLength = animLength * 0.3f;
			fadeLength = Mathf.Clamp(fadeLength, 0.1f, 0.5f);
			anim.CrossFade(animName, fadeLength, playMode);
			// Makes the played clip the Animation's default clip, so a later Play() without a name
			// plays it.
			anim.clip = animState.clip;
		}

		public static IEnumerator PlayAnimNotice(Animation anim, string animName, float speed, WrapMode wrapMode, int layer, PlayMode playMode, AnimState state) {
				return PlayAnimNotice(anim, animName, speed, wrapMode, layer, playMode, state, false);
		}
		
		/// <summary>
		/// A coroutine, so it must be run with StartCoroutine. It sends PlayAnimNoticeStart at
		/// once, then waits 95% of the clip's scaled length: a 2 s clip at speed 2 waits 0.95 s.
		/// When reset is true, the clip is rewound to time 0 before playing.
		/// </summary>
		public static IEnumerator PlayAnimNotice(Animation anim, string animName, float speed, WrapMode wrapMode, int layer, PlayMode playMode, AnimState state, bool reset) {
				if (reset) {
						anim[animName].time = 0f;
				}
				PlayAnim(anim, animName, speed, wrapMode, layer, playMode);
				anim.gameObject.SendMessage("PlayAnimNoticeStart", state, SendMessageOptions.DontRequireReceiver);
				if (anim[animName] != null) {
						float time = anim[animName].length;
						time /= speed;
						time *= 0.95f;
						yield return new WaitForSeconds(time);
						// The end notice goes out only for WrapMode.Once clips, and only if the
						// Animation and its GameObject still exist after the wait.
						if (wrapMode == WrapMode.Once
								&& anim != null
								&& anim.gameObject != null
						) {
								anim.gameObject.SendMessage("PlayAnimNoticeEnd", state, SendMessageOptions.DontRequireReceiver);
						}
				}
		}
		
		/// <summary>
		/// Walks up the parent chain and returns the first legacy Animation found, starting with
		/// trans itself. It returns null if none is found up to the root.
		/// </summary>
		public static Animation FindAnim(Transform trans){
			if (trans == null){
				return null;
			}
			while(true){
				if (trans.animation == null){
					trans = trans.parent;
					if (trans == null){
						return null;
					}
				} else {
					return trans.animation;
				}
			}
		}

		/// <summary>
		/// paramVals is read as alternating key, value pairs after the fixed "m" and "cmd" entries.
		/// ("b","1","ut",id) gives {m:"b", cmd:"1", ut:id}. The pairs need an even count, because
		/// an odd count indexes past the end on the last key.
		/// </summary>
		public static JSONObject GetJSONObject (string msg, string cmd, params object[] paramVals)
		{
			JSONObject obj = new JSONObject ();
			obj.Add ("m", msg);
			obj.Add ("cmd", cmd);
			if (paramVals != null) {
				int n = paramVals.Length;
				for(int i = 0; i < n; i += 2) {
					obj.Add(paramVals[i], paramVals[i + 1]);
				}
			}
			return obj;
		}
		
		public static void SendMsg (string msg, string cmd, params object[] paramVals)
		{
			JSONObject obj = GetJSONObject (msg, cmd, paramVals);
			SendMsg (obj);
		}
		
		/// <summary>
		/// Every message from this class goes through the HTTPClientManager singleton.
		/// </summary>
		public static void SendMsg (JSONObject obj)
		{
			HTTPClientManager.i.SendMsg (obj);
		}
		
		public static Transform FindTransform (Transform tf, string path)
		{
			return tf.Find (path);
		}
		/// <summary>
		/// Returns null when the path does not resolve; AddComponent relies on the path existing.
		/// </summary>
		public static GameObject FindGameObject (GameObject go, string path){
			Transform tf = go.transform.Find (path);
			GameObject ret = null;
			if (tf != null) {
				ret = tf.gameObject;
			}
			return ret;
		}
		public static T AddComponent<T> (GameObject go, string path) where T:Component
		{
			GameObject subGo= GameUtils.FindGameObject (go, path);
			return subGo.AddComponent<T> ();
		}
		
		/// <summary>
		/// Object.Destroy removes the component at the end of the frame, so it can still be found
		/// during the current frame. Returns whether a component was present.
		/// </summary>
		public static bool RemoveComponent<T> (GameObject go) where T:Component
		{
				T val = go.GetComponent<T> ();
				if (val != null) {
						UnityEngine.Object.Destroy (val);
						return true;
				}
				return false;
		}

		/// <summary>
		/// For the five listed groups, the low 16 bits of the parsed id are cleared so that
		/// variants share one model. 0x20130005 has group 0x20100000 and loads the path for
		/// 0x20130000. Other ids use their own path.
		/// </summary>
		public static string GetResModelById(string itemId){
			int nItemId = CommonUtils.ParseInt16(itemId);
			string resModelPath = null;
			switch (nItemId & 0x7FF00000){
			case 0x20100000:
			case 0x20200000:
			case 0x30100000:
			case 0x30200000:
			case 0x30300000:
					//包装成共用图片ID
				resModelPath = GetResPathById(nItemId & 0x7FFF0000);
				break;
			default:
				resModelPath = GetResPathById(itemId);
				break;
			}

			return resModelPath;
		}

		/// <summary>
		/// Same sharing rule as GetResModelById plus two more groups, but it returns the id string,
		/// formatted with base 16 by CommonUtils.ToString, instead of a path.
		/// </summary>
		public static string GetModelId(string itemId)
		{
			string modelId = itemId;
			int nItemId = CommonUtils.ParseInt16(itemId);
			switch (nItemId & 0x7FF00000)
			{

			case 0x20100000:
			case 0x20200000:
			case 0x30100000:
			case 0x30200000:
			case 0x30300000:
			case 0x40A00000:
			case 0x40C00000:
					//包装成共用图片ID
					modelId = CommonUtils.ToString((nItemId & 0x7FFF0000), 16);
				break;
			}

			return modelId;
		}

			//获取模型素材路径
			public static string GetResPathById (int intItemId)
			{
				// Zero or negative ids have no resource and give null.
				if (intItemId <= 0) {
					return null;
				}
				string resPath = GetPrefixPathById (intItemId);
				// Convert.ToString with base 16 writes lowercase hex without a prefix, so
				// 0x20130000 becomes "ItemRes/toy/20130000".
				return resPath + Convert.ToString (intItemId, 16);
			}

			//获取前缀路径
			public static string GetPrefixPathById (string itemId)
			{
				int nItemId = CommonUtils.ParseInt16 (itemId);
				return GetPrefixPathById (nItemId);
			}

			//获取前缀路径
			public static string GetPrefixPathById (int intItemId)
			{
				// Bits 0x70000000 choose the category folder. Clothes are split again by the
				// 0x7FF00000 group. An unmatched clothes group stays at "ItemRes/clothes/", and an
				// unknown category returns just "ItemRes/".
				string resMiddlePath = "ItemRes/";

				//类别前缀
					switch (intItemId & 0x70000000) {
					case 0x10000000:
							resMiddlePath += "clothes/";
							switch (intItemId & 0x7FF00000) {
							case 0x10200000:
								resMiddlePath += "glass/";
									break;
							case 0x10300000:
								resMiddlePath += "neck/";
									break;
							case 0x10100000:
								resMiddlePath += "hat/";
									break;
							case 0x10400000:
								resMiddlePath += "shirt/";
									break;
							case 0x10500000:
								resMiddlePath += "shoes/";
									break;
							case 0x10600000:
								resMiddlePath += "face/";
									break;
							case 0x11300000:
								resMiddlePath += "skin/";
									break;
							case 0x11100000:
								resMiddlePath += "eye/";
									break;
							case 0x10800000:
								resMiddlePath += "nose/";
									break;
							case 0x10B00000:
								resMiddlePath += "top/";
									break;
							case 0x10A00000:
								resMiddlePath += "back/";
									break;
							case 0x10900000:
								resMiddlePath += "tail/";
									break;
						}
						break;
				case 0x40000000:
					resMiddlePath += "paint/";
					break;
				case 0x20000000:
					resMiddlePath += "toy/";
					break;
				case 0x30000000:
					resMiddlePath += "use/";
					break;
				case 0x50000000:
					resMiddlePath += "prop/";
					break;
				}
				return resMiddlePath;
			}

			//通过物品id获取物体素材
			public static string GetResPathById (string itemId)
			{
				int nItemId = CommonUtils.ParseInt16 (itemId);
				return GetResPathById (nItemId);
			}

			//通过物品id获取物体素材
			public static T GetResById<T> (string itemId) where T : UnityEngine.Object
			{
				int nItemId = CommonUtils.ParseInt16 (itemId);
				return GetResById<T> (nItemId);
			}

			//通过物品id获取物体素材
			public static T GetResById<T> (int itemId) where T : UnityEngine.Object
			{
				string path = GetResPathById (itemId);
				// Loading is left to Store.i.GetRes, which receives null for non-positive ids.
				T tObj = Store.i.GetRes<T> (path);
				return tObj;
			}

			//通过物品id获取物体
			public static GameObject GetGameObjectById (string itemId)
			{
				int nItemId = CommonUtils.ParseInt16 (itemId);
				return GetGameObjectById (nItemId);
			}
			//获取激活的部分
			public static void GetGameObjectActiveParts(Transform root,ref List<Transform> ret)
			{
			 	for(int i=0; i<root.childCount; i++) 
			    	{
			        	Transform t = root.GetChild(i);
			        	if (t.gameObject.active) {
				            ret.Add(t);
				            GetGameObjectActiveParts(t, ref ret);
				            }
		          	}
			}
			//层级操作
			public static void SetLayerRecursively(Transform tf, int layer)
			{
	 			// Applies the layer to tf and every descendant, whether active or not.
	 			tf.gameObject.layer = layer;
	   			for(int i=0; i<tf.childCount; i++) 
				SetLayerRecursively(tf.GetChild(i),layer);
			}

			//通过物品id获取物体
			public static GameObject GetGameObjectById (int itemId)
			{
				string path = GetResPathById (itemId);
				GameObject go = Store.i.GetRes<GameObject> (path);
				// Each call makes a new instance of the stored prefab. Its name is reset to the
				// prefab's name so it carries no "(Clone)" suffix.
				GameObject retGo = (GameObject)GameObject.Instantiate (go);
				retGo.name = go.name;
				return retGo;
			}

			//获取物体上的脚本
			public static T GetScript<T> (Transform trans) where T:MonoBehaviour
			{
				return trans.GetComponent<T> ();
			}
			//狗去小床点
			public static Vector3 GetGotoBedPoint (string name)
			{
				// Picks where a dog should go to sleep and stores that target on the dog's
				// BaseDogScript. If the dog is not found, it returns Vector3.zero and stores
				// nothing.
				Vector3 point;
				point = Vector3.zero;
				BagItem bedItem = PaintMgr.i.GetDataBySub(0x40C00000, DogMgr.bedDict);
				Transform dog = DogMgr.i.GetDog (name);

				if (dog == null) {
					return point;
				}
				BaseDogScript dogSc = dog.GetComponent<BaseDogScript> ();

				GameData data = DataFactory.GetData<GameData> (name);

				// A bed is used only for the viewer's own dog in their own room, or for the
				// visited user's dog, and then only at the Room location with a bed item present.
				if ((Global.i.IsMyRoom && data.UserId == DataFactory.MyUserId) || (data.UserId == DataFactory.VisitUserId)) {
					if (Global.i.loc == Locale.Room && bedItem != null) {
						Transform itemTf= PaintMgr.i.GetTf(bedItem.key);
					
						//睡觉
						point = itemTf.position;
						// bedTf must be set before the next line, because GetBedPos reads
						// dogSc.bedTf to find the bed's item data.
						dogSc.bedTf = itemTf;
						dogSc.bedPos = itemTf.position + GetBedPos(name);
						// Remembers which bed item this dog took, under its name.
						DogMgr.bedDict[name] = bedItem;
					} else {
						// With no bed, the point lies 120 units in front of the camera and moves
						// 20 units along camera x per dogId, so dog 2 sits at x 40. It is then
						// pulled inside the house scope with a 10 unit margin.
						point = Global.i.actCamera.TransformPoint (new Vector3 ((float)(data.dogId * 20), 0f, 120f));
						point = GetValidPos (point, 10f);
						point.y = House.i.GetDogYPos ();

						dogSc.bedTf = null;
						dogSc.bedPos = point;
					}
				} else {
					point = Global.i.actCamera.TransformPoint(new Vector3((float)(data.dogId * 20), 0f, 120f));
					point = GetValidPos(point, 10f);
					point.y = House.i.GetDogYPos();
					
					dogSc.bedTf = null;
					dogSc.bedPos = point;
				}
				// Whichever branch ran, the returned height is the house's dog floor height.
				point.y = House.i.GetDogYPos();

				return point;
			}

			//睡觉时的距离
			public static Vector3 GetBedPos (string name)
			{
				// Expects the dog's bedTf to be set; the bag item is looked up by that transform's
				// name. The 0x40CF0000 mask picks the bed variant: 0x40C20007 gives 0x40C20000 and
				// offset (-5, 7, 20). An unknown variant or missing item gives zero offset.
				Vector3 pos = Vector3.zero;
				BaseDogScript dogSc = DogMgr.i.GetDog (name).GetComponent<BaseDogScript> ();
				BagItem itemData = PaintMgr.i.GetData(dogSc.bedTf.name);
				if (itemData != null) {
					switch (itemData.nId & 0x40CF0000) {
					case 0x40C10000:
						pos = new Vector3 (-5f, 3f, 20f);
						break;

					case 0x40C20000:
						pos = new Vector3 (-5f, 7f, 20f);
						break;

					case 0x40C30000:
						pos = new Vector3 (-5f, 10f, 20f);
						break;
					}
				}
				return pos;
			}

			//狗返回点
			public static Vector3 GetGoBackPoint ()
			{ 
				// A floor point 120 units in front of the camera, brought inside the house scope
				// with no margin.
				Vector3 point = Global.i.actCamera.TransformPoint (new Vector3 (0f, 0f, 120f));
				point.y = 0f;
				return GetValidPos (point);
			}

			/// <summary>
			/// House.i.actScope is read as [minX, maxX, minZ, maxZ]. The else-if chain corrects at
			/// most one bound per call, checking x before z. With scope {-100,100,-50,50} and
			/// addVal 10, x 130 becomes 90. A null scope returns the point unchanged.
			/// </summary>
			public static Vector3 GetValidPos (Vector3 param, float addVal)
			{
				Vector3 retPoint;

				retPoint = param;
				int[] scope = House.i.actScope;
				if (scope == null) {
						return retPoint;
				}
				if (retPoint.x < scope [0]) {
						retPoint.x = scope [0] + addVal;
				} else if (retPoint.x > scope [1]) {
						retPoint.x = scope [1] - addVal;
				} else if (retPoint.z < scope [2]) {
						retPoint.z = scope [2] + addVal;
				} else if (retPoint.z > scope [3]) {
						retPoint.z = scope [3] - addVal;
				}
				return retPoint;
		}

		
		public static Vector3 GetValidPos (Vector3 param)
		{
			return GetValidPos(param, 0);
		}

		//组合mesh
		//用在快速取得角色资源
		public static GameObject CombineMeshes(GameObject root, List<Transform> activeTrans){
			float preTime = Time.realtimeSinceStartup;
			List<CombineInstance> combineInst = new List<CombineInstance>();
			List<Material> mats = new List<Material>();
			
						foreach(Transform tf in activeTrans)
			{
							MeshRenderer curRenderer = tf.GetComponent<MeshRenderer>();
							if (curRenderer == null)
									continue;
					mats.AddRange(curRenderer.materials);
					
					MeshFilter curFilter = tf.GetComponent<MeshFilter>();
					//combine meshes
					for(int subMeshIndex = 0; subMeshIndex < curFilter.sharedMesh.subMeshCount; subMeshIndex++){
						CombineInstance compInst = new CombineInstance();
						compInst.mesh = curFilter.sharedMesh;
						compInst.subMeshIndex = subMeshIndex;
						combineInst.Add(compInst);
					}
					curRenderer.gameObject.active = false;
			}
			
					//combine the combine instances into root generating the final mesh
					MeshFilter rootFilter = root.GetComponent<MeshFilter>();
					if (rootFilter == null)
					{
							rootFilter = root.AddComponent<MeshFilter>();
					}

					if (rootFilter.sharedMesh != null)
					{
							// Destroys the mesh from an earlier combine so that repeated calls do
							// not pile up mesh objects.
							UnityEngine.Object.Destroy(rootFilter.sharedMesh);
					}
					rootFilter.sharedMesh = new Mesh();
					// With mergeSubMeshes false, each sub-mesh stays separate and lines up with
					// one collected material. With useMatrices false, the source transforms are
					// not applied, so vertices keep each mesh's local coordinates.
					rootFilter.sharedMesh.CombineMeshes(combineInst.ToArray(), false, false);
					//combine materials
					MeshRenderer rootRenderer = root.GetComponent<MeshRenderer>();
					if (rootRenderer == null)
					{
							rootRenderer = root.AddComponent<MeshRenderer>();
					}
					rootRenderer.materials = mats.ToArray();
					Debug.Log("Generating character took: " + (Time.realtimeSinceStartup - preTime)*1000 + " ms");
					return root;
		}

		//平滑间接移动
		public static void SimpleMove (GameObject target, Vector3 targetPos, float t, bool sphere)
		{
			// Moves one step of fraction t toward targetPos; repeated calls every frame approach
			// it. Slerp treats both positions as vectors from the world origin.
			if (sphere) {
				target.transform.position = Vector3.Slerp (target.transform.position, targetPos, t);
			} else {
				target.transform.position = Vector3.Lerp (target.transform.position, targetPos, t);
			}
		}

		public static Ray GetRay (Vector3 position)
		{
			return Global.i.actCamera.camera.ScreenPointToRay (position);
		}

		public static Vector3 GetRayPos (Vector3 position)
		{
			Ray ray = GetRay (position);
			RaycastHit hit;
			// A miss returns Vector3.zero, which cannot be told apart from a hit object at the
			// origin. A hit returns the collider's transform position, not the hit point.
			if (!Physics.Raycast (ray, out hit)) {
				return Vector3.zero;
			} else {
				return hit.collider.transform.position;
			};
		}

		public static void Rotate (Transform transform, Vector3 targetPos)
		{
			// LookRotation takes targetPos as a direction, not a point. The turn eases in at 5 ×
			// deltaTime per frame, and the next line keeps only the yaw.
			transform.rotation = Quaternion.Slerp (transform.rotation, Quaternion.LookRotation (targetPos), 5f * Time.deltaTime);
			transform.eulerAngles = new Vector3 (0f, transform.eulerAngles.y, 0f);
		}

		public static Vector3 GetWorldPosNearCamera (Vector3 pos)
		{
			// pos.z is a distance beyond the near clip plane: with a near plane of 0.3 and z 1,
			// the point is 1.3 units from the camera.
			pos.z = Global.i.actCamera.camera.nearClipPlane + pos.z;
			return Global.i.actCamera.camera.ScreenToWorldPoint (pos);
		}

		public static Vector3 WorldToScreenPoint (Vector3 pos)
		{
			return Global.i.actCamera.camera.WorldToScreenPoint (pos);
		}

		public static Vector3 GetWorldPosition (Vector3 pos)
		{
			return Global.i.actCamera.camera.ScreenToWorldPoint (pos);
		}
		
		
		/// <summary>
		/// Chooses the use path from item.sub. Most paths open a confirmation whose callback sends
		/// the server request, some send directly, and the rest place the item in the scene.
		/// </summary>
		public static void UseBagItem (BagItem item, Vector3 posi)
		{
			switch (item.sub) {
			case 0x30400000:
				GameData data = DataFactory.GetData<GameData> (DogMgr.nowSltName);

				// This item can only be used on a sick dog; it is sent at once for the player's
				// own dog and after confirmation for a visited dog.
				if (!data.IsSick) {
					MsgConfirmUI.i.Alert ("10026", new string[0]);
					return;
				}

				if (data.UserId == DataFactory.MyUserId) {
					//使用在自己狗上
					UseBagItem (item, DataFactory.MyUserId, data.dogId);
				} else {
					//使用在别人狗上
					MsgConfirmUI.i.Alert (true, UsePowerOrDrug, new object[] {
						item,
						DataFactory.VisitUserId,
						data.dogId
					}, null, null, "10035", new string[] {
						DataFactory.OUserData.NickName
					});
				}
				break;

			case 0x30500000:
				if (DataFactory.MyUserData.power >= DataFactory.MyUserData.maxPower) {
					MsgConfirmUI.i.Alert ("10031", new string[] {
							item.std.name
					});
					return;
				}

				// Full power already returned above, so power between 0 and max gets message 10030
				// and power at or below 0 gets 10283. Both confirm on the player's own user with
				// dog 0.
				if (DataFactory.MyUserData.power > 0 && DataFactory.MyUserData.power <= DataFactory.MyUserData.maxPower) {
						//使用体力
					MsgConfirmUI.i.Alert (true, UsePowerOrDrug, new object[] {
						item,
						DataFactory.MyUserId,
						0
					}, null, null, "10030", new string[0]);
				} else {
					MsgConfirmUI.i.Alert (true, UsePowerOrDrug, new object[] {
						item,
						DataFactory.MyUserId,
						0
					}, null, null, "10283", new string[0]);
				}
				break;

			case 0x30100000: //相框
					// Mask 0x301F0000 picks the variant; only 0x30130000 is used on the selected
					// dog, and the rest are placed in the scene.
					switch (item.nId & 0x301F0000) {
					case 0x30130000:
						GameData gameData = DataFactory.GetData<GameData> (DogMgr.nowSltName);
						MsgConfirmUI.i.Alert (true,UsePowerOrDrug,new object[]{item,gameData.UserId,gameData.dogId},null,null,"10117",new string[]{gameData.Name,item.std.name});
						break;
					default:
						AddItemToScene (item, posi);
						break;
					}
					break;
					
			case 0x20500000: //烟花
				// Fireworks work only in the Yard, and the single id 0x20510001 is refused
				// everywhere.
				if (Global.i.loc != Locale.Yard) {
					MsgConfirmUI.i.Alert ("10333", null);
					return;
				} else if(item.nId == 0x20510001) {
					MsgConfirmUI.i.Alert ("10348", null);
					return;
				}
				AddItemToScene (item, posi);
				
				break;
				
			case 0x20600000:
				MsgConfirmUI.i.Alert (true, UseRedBonus, item, null, null, "10330", new string[] {
						item.std.name
				});
				break;
					
			case 0x20800000:
				MsgConfirmUI.i.Alert ("10331", null);
				break;
				
				case 0x30600000:
					CheckUseCondition(item);
					break;
					
					case 0x20A00000:
					UseLiBao(item);
					break;
					
					case 0x30700000:
					UseSpecialPill(item);
					break;
			case 0x20B00000:
			UseMagicalRune(item);
			break;
					
			default:
				AddItemToScene (item, posi);
				break;
			}
			// Reached after every break; the early returns above leave ItemManager.HasItem
			// unchanged.
			ItemManager.HasItem = false;
		}

		/// <summary>
		/// Works only for an item with num &gt; 0 whose key is not already managed. The item is
		/// built at screen centre (Cons.hScrnH, Cons.hScrnV) and attached under tfParent on the
		/// given layer. Returns null in every other case.
		/// </summary>
		public static Transform AddDetailItemToScene (BagItem item, Transform tfParent, LayerMask layer)
		{
			if (!ItemManager.ContainsItem (item.key)) {
				Vector3 screenPos = new Vector3 (Cons.hScrnH, Cons.hScrnV, 0f);
				ItemBase it = null;

				if (item.num > 0) {
					if (!ItemManager.ContainsItem (item.key)) {
						it = ItemManager.BuildItem (item, screenPos);
					} else {
						it = ItemManager.GetItem<ItemBase> (item.sId, item.key);
					}

					if (item.key == ItemManager.itemKey) {
							ItemManager.itemKey = null;
					}
					if (it == null) {
						return null;
					}
					return it.AddItemToScene (item, screenPos, tfParent, layer);
				}
			}
			return null;
		}

		/// <summary>
		/// Starts from a random house position. For the first sub value, the screen-position copy
		/// gets a y from CommonUtils.GetRandom with equal bounds, and the world y goes to
		/// Balloon.TOP_Y. For the second, the world x is moved to the camera x plus a random offset
		/// from -100 to 100.
		/// </summary>
		public static ItemBase AddItemToScene (BagItem item)
		{
				Vector3 worldPos = House.i.RdmPosiNoScope ();
				Vector3 param2 = new Vector3 (worldPos.x, worldPos.y, worldPos.z);
				switch (item.sub) {
				case 541065216:
						param2.y = CommonUtils.GetRandom (Cons.hGameV, Cons.hGameV);
						worldPos.y = global::Balloon.TOP_Y;
						break;

				case 1346371584:
						worldPos.x = Global.i.actCamera.position.x + CommonUtils.GetRandomInt (-100, 100);
						break;
				}
				return GameUtils.AddItemToScene (item, param2, worldPos);
		}

		public static Vector3 GetRmdWorldPos (BagItem item)
		{
				Vector3 rmdPos = House.i.RdmPosiNoScope ();
				switch (item.sub) {
				case 541065216:
										rmdPos.y = global::Balloon.TOP_Y;
										break;
				}
				return rmdPos;
		}
			
		//将物品加入场景或直接使用
		//screenPos：物品在屏幕上的位置
		public static ItemBase AddItemToScene (BagItem item, Vector3 screenPos, Vector3 worldPos)
		{
					ItemBase it = null;
					if (item.sub == 0x20500000) {
							NoticeUi.iNote (LocalLang.FIREWORKTIP);
					}

					if (item.num > 0) {
							if (!ItemManager.ContainsItem (item.key)) {
									it = ItemManager.BuildItem (item, screenPos);
							} else {
									it = ItemManager.GetItem<ItemBase> (item.sId, item.key);
							}

							if (item.key == ItemManager.itemKey) {
									ItemManager.itemKey = null;
							}

							if (it == null) {
									return it;
							}
							it.AddItemToScene (item, screenPos);
							if (worldPos != Vector3.zero) {
									it.transform.position = worldPos;
							}
					}
					return it;
		}

		public static ItemBase AddItemToScene (BagItem item, Vector3 pos)
		{ 
				return AddItemToScene (item, pos, Vector3.zero);
		}

		/// <summary>
		/// Confirmation callback. param must be object[] {BagItem, string userId, boxed int dogId},
		/// as built in UseBagItem; any other shape fails at the casts.
		/// </summary>
		private static void UsePowerOrDrug (object param)
		{
			object[] param2 = (object[])param;

			UseBagItem ((BagItem)param2 [0], (string)param2 [1], (int)param2 [2]);
		}

		private static void UseCards (object param)
		{
				Debug.Log ("向服务器发送使用物品请求");
				object[] param2 = (object[])param;
				UseBagItem ((BagItem)param2 [0], (string)param2 [1], (int)param2 [2]);
		}

		private static void DoUseLiBao (object param)
		{
				object[] param2 = (object[])param;
				UseBagItem ((BagItem)param2 [0], (string)param2 [1], (int)param2 [2]);
		}

		private static void DoSpecialPill(object param)
		{
			object[] param2 = (object[]) param;

			BagItem item = (BagItem)param2 [0];

			UseBagItem (item,(string)param2[1],(int)param2[2]);
		}

		/// <summary>
		/// Only the item is read from the array; the request always targets the player's own user
		/// with dog 0.
		/// </summary>
		private static void DoUseMagicalRune(object param)
		{
			object[] param2 = (object[]) param;
			BagItem item = (BagItem)param2 [0];

			UseBagItem (item, DataFactory.MyUserId, 0);
		}

		/// <summary>
		/// Unlike the other callbacks, param here is the BagItem itself, matching the single item
		/// passed by the red bonus alert.
		/// </summary>
		private static void UseRedBonus (object param)
		{
				Debug.Log ("向服务器发送使用红包请求");

				UseBagItem ((BagItem)param, DataFactory.MyUserId, 0);
		}

		/// <summary>
		/// param is not read; the shop opens with fixed arguments.
		/// </summary>
		public static void BuyXiang (object param)
		{
				CatShopUI.OpenUI (0, 2, 0);
		}

		/// <summary>
		/// Sends the same "b"/"1" use message as UseBagItem, but with ids given by the caller
		/// instead of taken from the item.
		/// </summary>
		public static void UseFirwork (BagItem item, string itemId, string itemIdx, string userId, int dogId)
		{
				Debug.LogError ("向服务器发送使用物品请求： " + itemId + "," + itemIdx);
				JSONObject jo = GameUtils.GetJSONObject ("b", "1",
						"ut", userId, "i", itemId, "idx", itemIdx, "di", dogId
				);
				jo.JustAdd ("BagItem", item);
				GameUtils.SendMsg (jo);
		}

		//向服务器发送使用物品请求
		public static void UseBagItem (BagItem item, string userId, int dogId)
		{
				JSONObject jo = GameUtils.GetJSONObject ("b", "1",
						"ut", userId, "i", item.sId, "idx", item.idx, "di", dogId
				);
				jo.JustAdd ("BagItem", item);
				GameUtils.SendMsg (jo);
		}

		//显示数字
		public static NumberGO NewNumber (int align)
		{
				NumberGO narr = Store.i.GetGo ("other/NumberGO").GetComponent<NumberGO> ();
				narr.Init (align);
				return narr;
		}

		//上传文件
		public static void UploadImg (string srcPath, JSONObject jo)
		{
				// With no message given, a default "u"/"6" message is created. A message passed in
				// is changed in place, because the sender's user id is always added as "i".
				if (jo == null) {
						jo = new JSONObject ();
						jo.Add ("m", "u");
						jo.Add ("cmd", "6");
				}
				jo.Add ("i", DataFactory.MyUserId);
				Debug.Log ("[GameUtils.UploadImg] " + srcPath);

				HTTPBase.UploadFileThread (UrlMgr.downServer, "img", srcPath, "application/octet-stream", jo);
		}

	public static void GetImg(string key, ImgCall Callback,object param) {
		if (CommonUtils.IsEmpty(key)){
			return;
		}
		
		ImgData imgData = HeadImgManager.GetImgData(key);
		GetImg(imgData, Callback, param);
	}
	
	//获取图片(从缓存或者url加载)
	public static void GetImg(ImgData imgData,ImgCall Callback, object param){		
		if (imgData.HeadTt == null){
			if (CommonUtils.IsEmpty(imgData.HeadUrl)){ //url为空,防止多次调用.
				return ;
			}

			object[] callData = new object[] {imgData,Callback,param};
			GetWWW(imgData, GetImgBack, callData);
		}else {
			Callback(imgData.key, imgData.HeadTt, param);
		}
	}

	/// <summary>
	/// Unpacks the array built in GetImg and always calls the original callback, with either the
	/// decoded texture or a placeholder.
	/// </summary>
	private static void GetImgBack(WWW res, object callParam) {
		object[] objArray = callParam as object[];
		ImgData imgData1 = objArray[0] as ImgData;
		ImgCall imgCall1 = objArray[1] as ImgCall;
		object param1 = objArray[2];
		
		Texture2D tt = GetImgToData(imgData1, res);
		imgCall1(imgData1.key, tt, param1);
	}

	//从下载结果生成图片并缓存
	public static Texture2D GetImgToData(ImgData imgData, WWW res) {
		Texture2D tt = Tool.WWWTexture(res);
		if (tt == null) {
			if (DarkUi.i == null) {
				return Tool.Bld1PxTt(0f, 0f, 0f, 0f);
			}
			return DarkUi.i.noneTt;
		}
		if (imgData.HeadTt != null) {
			Tool.Destroy(imgData.HeadTt);
		}
		imgData.HeadTt = tt;
		return tt;
	}

	public static void GetItemModel(string itemId, NativeCallback nativCall, LoadCallback call, object param) {
		GameObject model = Store.i.GetItemGoRes(itemId);
		if (model != null) {
			nativCall(new object[] {itemId, model, param});
			return;
		}
		string itemPath = GetResModelById(itemId);

		ImgData imgData = HeadImgManager.GetImgData("item_" + itemPath);
		if (imgData.go != null){
			nativCall(new object[] {itemId, Tool.Inst(imgData.go), param});
			return;
		}
		if (!CommonUtils.IsEmpty(imgData.HeadUrl)){
			return;
		}
		imgData.HeadUrl = itemPath;
		imgData.ImgVer = 1;
		imgData.asset = true;
		GetWWW(imgData, call, param);
	}

	public static void StartGetLocalWWW(string url ,LoadCallback Callback, object param) {
		url = "file:///" + url;
		Debug.Log("[GameUtils.StartGetWWW] Load file from localhost: " + url);
		Global.i.StartCoroutine(_StartGetWWW(url, Callback, param));
	}

	private static void StartGetLocalWWW(DownLoadData data) {
		data.url = "file:///" + data.savePath;
		Debug.Log("[GameUtils.StartGetWWW] Load file from localhost: " + data.url);
		Global.i.StartCoroutine(_StartGetWWW(data));
	}

	/// <summary>
	/// Fills in the result on data and hands the whole DownLoadData to the ImgData callback,
	/// instead of calling a LoadCallback.
	/// </summary>
	private static IEnumerator _StartGetWWW(DownLoadData data) {
		WWW res = new WWW(data.url);
		yield return res;
		data.www = res;
		data.error = res.error;
		data.imgData.callback(data);
	}

	private static IEnumerator _StartGetWWW(string url ,LoadCallback Callback, object param) {
		WWW res = new WWW(url);
		yield return res;
		if (Callback != null) {
			Callback(res, param);
		}
	}

	//加入图片等下载队列
	public static void GetWWW(ImgData imgData,LoadCallback callback, object param) {
		if (imgData.LoadCnt <= 0) {
			return;
		}

		string path = imgData.GetImgNativePath();
		if (CommonUtils.IsEmpty(path)) {
			return;
		}

		NetSettings netSetting = Native.i.NetSetting;
		//GPRS,流量模式
		if (netSetting == NetSettings.GPRS) {
			if (File.Exists(path)) {
				StartGetLocalWWWDown(new DownLoadData() { url = path, savePath = path, callback = callback, param = param, imgData = imgData, isNative = true});
			} else {
				string prePath = imgData.GetPreVerImgNativePath();
				if (!CommonUtils.IsEmpty(prePath) && File.Exists(prePath)) {
					File.Delete(prePath);
				}
				
			string urlVerPath = imgData.GetNetPath();
				DownloadFile(imgData, urlVerPath, path, callback, param);
		
			}
		} else {
			if (File.Exists(path)) {
				StartGetLocalWWWDown(new DownLoadData() { url = path, savePath = path, callback = callback, param = param, imgData = imgData,isNative = true});
			} else {
				string prePath = imgData.GetPreVerImgNativePath();
				if (!CommonUtils.IsEmpty(prePath) && File.Exists(prePath)) {
					File.Delete(prePath);
				}
				
				string urlVerPath = imgData.GetNetPath();
				DownloadFile(imgData, urlVerPath, path, callback, param);
			}
		}
	}

	public static void DownloadFile(ImgData imgData,string url, string savePath, LoadCallback callback, object param) {
		DownloadFile (imgData, url, savePath, callback, param, null);
	}

		//下载一个文件
		public static void DownloadFile (ImgData imgData, string url, string savePath, LoadCallback callback, object param, DownCallBack downCallback)
		{
				if (imgData.LoadCnt <= 0) {
						return;
				}
				AddDownLoadData (new DownLoadData { url = url, savePath = savePath, callback = callback, param = param, 
						imgData = imgData, downCallback = downCallback
				});
		}

		/// <summary>
		/// Entries are keyed by imgData.HeadUrl, not by url. An entry is dropped silently when the
		/// list holds 5000, HeadUrl is empty, or the same HeadUrl is already pending.
		/// </summary>
		private static void AddDownLoadData (DownLoadData data)
		{
				if (downList.Count < 5000
					   && !CommonUtils.IsEmpty (data.imgData.HeadUrl)
					   && !downList.ContainsKey (data.imgData.HeadUrl)) {
						downList [data.imgData.HeadUrl] = data;
				}
		}

		//取消下载
		public static void CancelDown (string userId)
		{
				ImgData imgData = HeadImgManager.GetImgData (userId);
				if (CommonUtils.IsEmpty (imgData.HeadUrl)) {
						return;
				}
				bool removeRet = downList.Remove (imgData.HeadUrl);
				if (removeRet) {
						Debug.Log ("[GameUtil.CancelDown] " + imgData.HeadUrl);
				}
		}

		//定时处理下载队列
		public static void Update ()
		{
				if (Time.time - preCheck < 0.2f) {
					return; //0.2秒检查一次
				}
				preCheck = Time.time;

				//下载图片
				DownLoadImg ();

				/** 加载已下载的数据 **/
				LoadedImgFromNet ();

		}

		//检查是否是下载成功
		public static bool IsDownLoadFileOK (DownLoadData data)
		{
				if (data.isNative) {
						return true;
				}

				if (!CommonUtils.IsEmpty (data.error)) {
						return false;
				}

				if (data.www != null && !CommonUtils.IsEmpty(data.www.error)) {
						data.error = data.wwwError;
						return false;
				}

				if (!data.imgData.asset && !data.imgData.audio && CommonUtils.IsEmpty (data.wwwText)) {
						data.error = "text is empty";
						return false;
				}

				if (data.imgData.asset) {
						if ((data.www != null && !data.www.isDone)) {
								data.error = "asset is empty";
								return false;
						} else {			
								return true;
						}
				}

				if (data.imgData.audio) {
						if (data.www.audioClip == null) {
								data.error = "audio is empty";
								return false;
						} else {									
								return true;
						}
				}

				JSONObject jo = JSONObject.Parse (data.wwwText);
				if (jo == null) {
						return true;
				}
				string rm = jo.GetRecd<string> ("rm");

				return rm != "404";//404表示无图片返回

		}

		/// <summary>
		/// If the ImgData has its own callback, it gets the whole DownLoadData; otherwise the plain
		/// WWW loader calls data.callback with data.param.
		/// </summary>
		public static void StartGetLocalWWWDown (DownLoadData data)
		{
				if (data.imgData.callback != null) {
						GameUtils.StartGetLocalWWW (data);
				} else {	//文本直接这里读取
						GameUtils.StartGetLocalWWW (data.savePath, data.callback, data.param);
				}
		}
	
	//加载已下载的图片
	private static void LoadedImgFromNet() {
		if (loadedList.Count <= 0) {
			return ;
		}
		DownLoadData data = loadedList.Dequeue();
		NetSettings netSetting = Native.i.NetSetting;
		//GPRS,流量模式
		if (netSetting == NetSettings.GPRS) {
			StartGetLocalWWWDown(data);
		}else{
			StartGetLocalWWWDown(data);
			
		}
		
		data.Gc ();
	}
	
	//下载图片，图片队列大于零开始下.
	private static void DownLoadImg() {
		if (downList.Count <= 0) {
			return;
		}
		// Starts a download when none is running, or while syncCnt still allows extra ones.
		if (downEnd || syncCnt > 0) {
			ThreadDown();
		}
	}
	
	//下载完成的回调函数
	public static void DownCall(DownLoadData data) {
		downEnd = true;
		
		if (!Global.i.isEnterGame) {
			syncCnt++;
		}

		if (data.www != null && (!CommonUtils.IsEmpty(data.wwwError) || CommonUtils.IsEmpty(data.wwwText))) {
			if (data.imgData.LoadCnt > 0) {
				AddDownLoadData(data);
				return;
			}
		}

		if (!CommonUtils.IsEmpty(data.error) && data.imgData.LoadCnt > 0) {
			AddDownLoadData(data);
			return;
		}
		// A LoadCnt of 0 marks this ImgData as finished, so GetWWW and DownloadFile ignore later
		// requests for it.
		data.imgData.LoadCnt = 0;
		
		if (data != null) {
			if (data.downCallback == null) {
				loadedList.Enqueue(data);
			} else {
				data.downCallback(data);
			}
		}
	}
	
	/// <summary>
	/// Takes the first entry in sorted key order. It lowers LoadCnt and removes the entry before
	/// the transfer starts, so DownCall can queue it again. If an exception occurs, it logs the
	/// message and clears the running flag.
	/// </summary>
	private static void ThreadDown() {
		downEnd = false;
		if (syncCnt > 0) {
			syncCnt--;
		}
		
		try {
			DownLoadData data = downList.Values[0];
			
			if (data == null || data.imgData == null) {
				Debug.LogWarning("[GameUtil.ThreadDown] data data.imgData = null");
				downList.RemoveAt(0);
				downEnd = true; //当前线程下载完成
				return;
			}
		
			data.imgData.LoadCnt = data.imgData.LoadCnt - 1;
		
			downList.RemoveAt(0);
			
			HTTPBase.DownloadFileThread(data.url, data.savePath, new DownCallBack(DownCall), data);
		} catch (Exception e) {
			if (e != null) {
				Debug.LogWarning(e.Message);
			}
			downList.RemoveAt(0);
			downEnd = true; //当前线程下载完成
		}
	}

	public static String GetDftFormatDate()
	{
		        return CommonUtils.GetFormatDate(DateTime.Now, "yyyy-MM-dd HH:mm:ss");
		}

		public static GUIText GetGUIText (Transform parent, string name, Color fontMat, TextAnchor anchor, float x, float y, string text)
		{
				return GetGUIText (parent, name, FontType.CONTENT, fontMat, anchor, x, y, text);
		}

		public static GUIText GetGUIBtnText (Transform parent, string name, Color fontMat, TextAnchor anchor, float x, float y, string text)
		{
				return GetGUIText (parent, name, FontType.BTN, fontMat, anchor, x, y, text);
		}

		/// <summary>
		/// Every GUIText overload above and below comes down to this call. The Btn variants use
		/// FontType.BTN, and the OrgMat and BtnMat variants fill in CustomColor.COLOR_ORG or
		/// COLOR_BTN.
		/// </summary>
		public static GUIText GetGUIText (Transform parent, string name, FontType font, Color fontMat, TextAnchor anchor, float x, float y, string text)
		{
				return FontTool.GetGUIText (parent, name, font, fontMat, anchor, x, y, text);
		}

		public static GUIText GetGUIText (Transform parent, string name, Color fontMat, TextAnchor anchor, float x, float y)
		{
				return GetGUIText (parent, name, fontMat, anchor, x, y, string.Empty);
		}

		public static GUIText GetGUIText (Transform parent, string name, Color fontMat, TextAnchor anchor = TextAnchor.MiddleCenter)
		{
				return GetGUIText (parent, name, fontMat, anchor, 0f, 0f);
		}
		public static GUIText GetGUITextOrgMat (Transform parent, string name, TextAnchor anchor, float x, float y)
		{
				return GetGUITextOrgMat (parent, name, anchor, x, y, string.Empty);
		}

		public static GUIText GetGUITextOrgMat (Transform parent, string name, TextAnchor anchor, float x, float y, string text)
		{
				return GetGUIText (parent, name, CustomColor.COLOR_ORG, anchor, x, y, text);
		}

		public static GUIText GetGUITextBtnMatMidCenter (Transform parent, string name, float x, float y, string text)
		{
				return GetGUIBtnText (parent, name, CustomColor.COLOR_BTN, TextAnchor.MiddleCenter, x, y, text);
		}
		
		public static GUIText GetGUITextBtnMat (Transform parent, string name, TextAnchor anchor, float x, float y, string text)
		{
				return GetGUIBtnText (parent, name, CustomColor.COLOR_BTN, anchor, x, y, text);
		}

		public static GUIText GetGUITextOrgMat (Transform parent, string name, TextAnchor anchor)
		{
				return GetGUITextOrgMat (parent, name, anchor, 0f, 0f);
		}

		public static void AlertLiteVer ()
		{
				MsgConfirmUI.i.Alert (true, MobileNative.i.UpdLiteVer, null, "10118");
		}

		public static void AlertPower (string msgId, params string[] vals)
		{
				// Checks special task "20002" before the alert, whose confirm opens the shop's
				// power page.
				TaskManager.ChkSpecialTaskById ("20002");
				MsgConfirmUI.i.Alert (true, CatShopUI.ActPowerPage, null, msgId, vals);
		}
		
		public static void AlertMoney ()
		{
				MsgConfirmUI.i.Alert (true, CatShopUI.OpenUIBone, null, "10011");
		}
		
		/// <summary>
		/// The sale price is computed before the fallback, so a missing shop item sells at
		/// saleGamePrice[0]. Renewal then treats it as a cash item priced at saleRmbPrice[1]. The
		/// renewal cost is renewPer × price, truncated: 0.5 × 99 gives 49. If that is more than the
		/// player's matching currency, only selling is offered; otherwise both selling and renewing
		/// are.
		/// </summary>
		public static void AlertExpire (BagItem bItem)
		{
				ShopItem sItem = ShopMgr.i.GetAnyData (bItem.sId);
				int price = GetSalePrice (sItem, bItem.per);
				if (sItem == null) {
					sItem = new ShopItem();
					sItem.nPrice = Constants.saleRmbPrice[1];
					sItem.isCash = true;
				}

				int curCoin = 0;
				string cashTxt = null;
				if (sItem.m_nBuyType == ShopMgr.BUY_TYPE.COLOR_LEAF_BUY){
					curCoin = DataFactory.MyUserData.m_nLeaf;
					cashTxt = LocalLang.CommConst.STR_LEAF;
				}
				else if (sItem.isCash) {
					curCoin = DataFactory.MyUserData.allRMB;
					cashTxt = LocalLang.CommConst.STR_BONE;
				} else {
					curCoin = DataFactory.MyUserData.gameMoney;
					cashTxt = LocalLang.CommConst.STR_MONEY;
				}
				int aCoin = (int) (Constants.renewPer * sItem.nPrice);
				cashTxt = aCoin + cashTxt;
				
				object[] retSaleItemParam = new object[] { bItem, price};
				object[] retRenewItemParam = new object[] { bItem, sItem.isCash, aCoin};

				if (aCoin > curCoin) {
						MsgConfirmUI.i.Alert (MsgConfirmUI.TYPE_EXPIRE_ALERT, BagMgr.i.SaleItem, retSaleItemParam, null, null, "10100", 
							bItem.std.name, cashTxt, LocalLang.CommConst.NOT_ENOUGH, price.ToString ());
				} else {
						MsgConfirmUI.i.Alert (MsgConfirmUI.TYPE_EXPIRE_CONFIRM, BagMgr.i.SaleItem, retSaleItemParam, BagMgr.i.RenewItem, 
							retRenewItemParam, "10100", bItem.std.name, cashTxt, string.Empty, price.ToString ());
				}
		}

		/// <summary>
		/// Index 0 of the price table applies to consumables, meaning type 0x30000000 or
		/// 0x20000000, and index 1 to everything else. Cash items read saleRmbPrice and others
		/// saleGamePrice.
		/// </summary>
		public static int GetSalePrice (ShopItem item, float per)
		{
				int sPrice;

				if (item == null) {
					sPrice = Constants.saleGamePrice[0]; //当前物品过期退款为0时产生的价格
				} else {					
						bool isConsume = (item.type == 0x30000000) || (item.type == 0x20000000);
						if (item.isCash) {
								if (isConsume) {
										sPrice = Constants.saleRmbPrice [0];
								} else {
										sPrice = Constants.saleRmbPrice [1];
								}
						} else {
								if (isConsume) {
										sPrice = Constants.saleGamePrice [0];
								} else {
										sPrice = Constants.saleGamePrice [1];
								}
						}
				}
				return sPrice;
		}

		/// <summary>
		/// EXP_VALS are read as ascending thresholds, and the level is the highest i with exp ≥
		/// EXP_VALS[i], plus one. With thresholds {0,100,300}, exp 150 is level 2, and exp below
		/// every threshold is level 1.
		/// </summary>
		public static int GetLevel (int exp)
		{
				int levlCnt = Constants.EXP_VALS.Length;
				for (int i = levlCnt - 1; i >= 0; i--) {
						if (exp >= Constants.EXP_VALS [i]) {
								return i + 1;
						}
				}
				return 1;
		}
		
		public static string GzipUncompressStr (WWW res) {
				try {
						// Decompresses the response with Ionic.Zlib; if the data is not gzip, it
						// logs a warning and returns the raw text.
						return GZipStream.UncompressString (res.bytes);
				} catch (Exception e) {
						Debug.LogWarning ("[GameUtils.GzipUncompressStr] " + res.text + "\n" + e.Message + e.StackTrace);
						return res.text;
				}
		}

		public static bool ChkNowUserId (string userId) {
		    // In the player's own room the id is compared with the player's id; when visiting, it
		    // is compared with the visited user's id.
		    return (Global.i.IsMyRoom && userId == DataFactory.MyUserId) || (!Global.i.IsMyRoom) && userId == DataFactory.VisitUserId;
		}
		
		/// <summary>
		/// Unlike GetLevel, this returns the zero-based index of the highest threshold reached, or
		/// 0 if none is reached.
		/// </summary>
		public static int GetVIPLvlByVal (int vipVal) {
		    int ret = 0;
		    for (int i = Constants.VIP_VAL_ARR.Length - 1; i >= 0; i--) {
		        if (vipVal >= Constants.VIP_VAL_ARR[i]) {
		            ret = i;
		            break;
		        }
		    }
		    return ret;
		}

		public static int GetVIPLvlByExpire (int testLv, string expire) {
		    // An empty expiry or a date already past counts as expired and gives 0.
		    bool expired = CommonUtils.IsEmpty(expire) || CommonUtils.DateParse(expire).Subtract(DateTime.Now).TotalSeconds < 0;
		    return expired ? 0 : testLv; 
		}

		/// <summary>
		/// Keeps the larger of lvl and testLvl, where testLvl counts only while its expiry date is
		/// in the future.
		/// </summary>
		public static int GetVIPLvlByExpire (int lvl, int testLvl, string expire) {
		    int testRet = GetVIPLvlByExpire(testLvl, expire);
		    return (lvl > testRet) ? lvl : testRet;
		}

		/// <summary>
		/// Floors the discounted price but keeps a paid item at 1 or more. 99 at 0.8 gives 79, 1 at
		/// 0.8 gives 1, and 0 stays 0.
		/// </summary>
		public static int GetSaleOffPrice (int price, float off) {
		    bool isFree = price == 0;
            price = Mathf.FloorToInt(price * off);
            return (!isFree && price < 1) ? 1 : price;
		}

		public static int GetSalePrice (ShopItem item, int price) {
		    return IsSaleOff (item) ? GetSaleOffPrice (price, ShopMgr.i.saleOff) : price;
		}

		/// <summary>
		/// Colour-leaf purchases are never discounted. Otherwise a discount applies when saleOff is
		/// below 1, except for items in sTypeIdx 5, where only sub 0x60200000 is discounted.
		/// </summary>
		public static bool IsSaleOff (ShopItem item) {
			if (item.m_nBuyType == ShopMgr.BUY_TYPE.COLOR_LEAF_BUY) {
				return false;
			}
		    return ShopMgr.i.saleOff < 1f && (item.sTypeIdx != 5 || item.sub == 0x60200000);
		}

	/// <summary>
	/// Counts as online if the time is less than 12 minutes before now; a time in the future also
	/// counts. An empty date means offline.
	/// </summary>
	public static bool IsOnline(string date) {
		if (CommonUtils.IsEmpty(date)){
			return false;
		}
		DateTime onlineDate = CommonUtils.DateParse(date);
		return (DateTime.Now.Subtract(onlineDate).TotalMinutes) < 12;
	}

	/// <summary>
	/// Checks hunger, water and cleanliness in that order. The first stat below its
	/// Constants.INTER_NEED_PROP_VAL entry shows alert 10086 with that stat's name and returns
	/// false, so only one alert appears.
	/// </summary>
	public static bool IsEnoughProp(GameData gameData) {
		if (INTER_NEED_PROP == null) {
			INTER_NEED_PROP = new string[] {LocalLang.CommConst.INTER_NEED_1,LocalLang.CommConst.INTER_NEED_2,LocalLang.CommConst.INTER_NEED_3};
		}

		if (gameData.Hunger < Constants.INTER_NEED_PROP_VAL [0]) {
			MsgConfirmUI.i.Alert ("10086", new string[] {INTER_NEED_PROP[0]});
			return false;
		}

		if (gameData.Water < Constants.INTER_NEED_PROP_VAL [1]) {
			MsgConfirmUI.i.Alert ("10086", new string[] {INTER_NEED_PROP[1]});
			return false;
		}

		if (gameData.Clean < Constants.INTER_NEED_PROP_VAL [2]) {
			MsgConfirmUI.i.Alert ("10086", new string[] {INTER_NEED_PROP[2]});
			return false;
		}
		return true;
	}

		/// <summary>
		/// Uses local time: Monday to Wednesday for IsByRcd, Thursday and Friday for IsByVote, and
		/// neither at the weekend.
		/// </summary>
		public static bool IsByRcd {
				get {
						return (DateTime.Now.DayOfWeek == DayOfWeek.Monday || DateTime.Now.DayOfWeek == DayOfWeek.Tuesday || DateTime.Now.DayOfWeek == DayOfWeek.Wednesday);
				}
		}
		
		public static bool IsByVote {
				get {
						return (DateTime.Now.DayOfWeek == DayOfWeek.Thursday || DateTime.Now.DayOfWeek == DayOfWeek.Friday);
				}
		}

		/// <summary>
		/// Places the item at screen centre only if it is not already in the scene.
		/// </summary>
		public static void AddItemToSence (BagItem item) {
				if (!ItemManager.ContainsItem (item.key)) {
						Vector3 screenPos = new Vector3 (Cons.hScrnH, Cons.hScrnV, 0f);
						AddItemToScene (item, screenPos);	
				}
		}
		//限时卡使用判断(领养,扩展 还有其他限时卡)
		public static void CheckUseCondition(BagItem item){
			if (item.sId == "30600201") { //扩展，判断等级
				if (DataFactory.MyUserData.level < 30) {
					Debug.Log("[GameUtils]  CheckUseCondition 当前等级无法使用仓库功能");
					TipDlg.i.AlertMsg(LocalLang.CommConst.STR_PROMPT,string.Format(LocalLang.STORAGE_USE_LV,30),LocalLang.OK);
					return;
				}
				//达到最大数目判断
				if (item.sId == "30600201" && DataFactory.MyUserData.storage_maxdogs >= Constants.MAX_STORAGE_DOG_CNT) {
					Debug.Log("[GameUtils]  CheckUseCondition 仓库拓展达到上限");
					TipDlg.i.AlertMsg(LocalLang.CommConst.STR_PROMPT, string.Format(LocalLang.STORAGE_REACH_MAX, Constants.MAX_STORAGE_DOG_CNT), LocalLang.OK);
					return ;
				}
			}
			if (item.sId == "30600101" && DataFactory.MyUserData.foreverCardCnt >= Constants.MAX_DOG_CNT - 2) {
				Debug.Log("[GameUtils]  CheckUseCondition 领养数量达到上限 ： " + DataFactory.MyUserData.foreverCardCnt);
				TipDlg.i.AlertMsg(LocalLang.CommConst.STR_PROMPT,LocalLang.ADOPTION_REACH_MAX,LocalLang.OK);
				return ;
			}
			if (item.sId == "30600102") {
				Debug.Log("[GameUtils]  CheckUseCondition 领养数量 " + (DataFactory.MyUserData.liveDogCnt - 2));
				if (DataFactory.MyUserData.liveDogCnt - 2 >= Constants.MAX_DOG_CNT - 2) { //自己领养+试养数目小于总共数目向服务器发请求，不然客户端弹框提示达到领养上限
					Debug.Log("[GameUtils]  CheckUseCondition 领养数量达到上限 ： " + (DataFactory.MyUserData.liveDogCnt - 2));
					TipDlg.i.AlertMsg(LocalLang.CommConst.STR_PROMPT,LocalLang.ADOPTION_REACH_MAX,LocalLang.OK);
					return ;
				}
			}

			GameData gd = DataFactory.GetData<GameData> (DogMgr.nowSltName);
			MsgConfirmUI.i.Alert (true, UseCards, new object[] { item,gd.UserId,gd.dogId }, null, null, "10330", new string[] {item.std.name});
		
	}

		//使用狗礼包
		public static void UseLiBao (BagItem item) {
				GameData gd = DataFactory.GetData<GameData> (DogMgr.nowSltName);
				MsgConfirmUI.i.Alert (true, DoUseLiBao, new object[] {
						item,
						gd.UserId,
						gd.dogId
				}, null, null, "10330", new string[] {
						item.std.name
				});
		}

		/// <summary>
		/// The confirmation text comes from the pill's sId; any sId other than the three listed
		/// gets an empty message id.
		/// </summary>
		public static void UseSpecialPill(BagItem item) {
			GameData gd = DataFactory.GetData<GameData> (DogMgr.nowSltName);
			string tips = string.Empty;
			if (item.sId == "30700001") {
				tips = "10344";
			}
			else if (item.sId == "30700002") {
				tips = "10345";
			}
			else if (item.sId == "30700003") {
				tips = "10346";
			}
			MsgConfirmUI.i.Alert (true, DoSpecialPill, new object[] {
				item,
				gd.UserId,
				gd.dogId
			}, null, null, tips, new string[] {
				item.std.name
			});
		}
		
		/// <summary>
		/// Returns null when a level load is in progress and Application.loadedLevelName equals
		/// lvlName, so callers must handle a null AsyncOperation.
		/// </summary>
		public static AsyncOperation LoadLevel (string lvlName)
		{	//正在加载同名场景时不再重新Load
				if (Application.isLoadingLevel && Application.loadedLevelName == lvlName) {
						return null;
				}
				AsyncOperation async = Application.LoadLevelAsync (lvlName);
				return async;
		}

		/// <summary>
		/// Only the item goes into the callback array; DoUseMagicalRune sends the request for the
		/// player's own user with dog 0.
		/// </summary>
		public static void UseMagicalRune (BagItem item) {
			MsgConfirmUI.i.Alert (true, DoUseMagicalRune, new object[] {
				item
			}, null, null, "10349", new string[] {
				item.std.name
			});
		}
}

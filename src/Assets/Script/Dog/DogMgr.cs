/*
 * Keeps one lazily created registry of spawned dog Transforms, keyed by GameObject name, and
 * builds, places, animates and destroys dog objects for the player's home, visits to another user,
 * battles, the market and the transformation scene. Most build methods load the BorderCollie
 * prefab through Store.i.GetGo, name the object after gd.key, add a DogSkin and other components,
 * dress it through Character.i, and scale it; BldDog and BldBattleDog also register the result in
 * store, and GcDog undoes that registration. Static selection names (mySltName, myNowActName,
 * nowSltName, tarSltName) decide which registered dog counts as the player's active dog (iDog) and
 * which as the visited host's (oDog). OnHouse rebuilds and places dogs on entering a house;
 * Update, when called while visiting, drives the licking, circling, meeting and following between
 * iDog and oDog. LogoutGC drops the singleton, so the next access to i builds a fresh instance and
 * calls Init again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

public class DogMgr {
	/// <summary>
	/// Singleton instance; stays null until the first read of i, and is reset to null by LogoutGC.
	/// </summary>
	private static DogMgr _i = null;
	
	private DogMgr () {}
	
	/// <summary>
	/// Name of the currently selected dog; GetNowSltDog falls back to iDog while it is empty, and
	/// BldIAllDog overwrites it with myNowActName.
	/// </summary>
	public static string nowSltName = null;
	/// <summary>
	/// Key of the player's selected dog; it seeds myNowActName when that is empty, and GetMySltDog
	/// falls back to iDog while it is empty.
	/// </summary>
	public static string mySltName = null;
	private static string _myNowActName = null;
	/// <summary>
	/// Name of the visited host's selected dog, set by BldOAllDog; GetTarSltDog falls back to oDog
	/// while it is empty.
	/// </summary>
	public static string tarSltName = null;

	/// <summary>
	/// Comma-joined dog names shown by the most recent FreshCareMsg prompt.
	/// </summary>
	public static string curCaredDogName;
	
	/// <summary>
	/// Cache refreshed by the iDogScript getter whenever iDog resolves; while iDog is null the
	/// getter returns whatever was last cached or set.
	/// </summary>
	private BaseDogScript _iDogScript = null;
	/// <summary>
	/// Host's dog transform, assigned together with oDogScript by its setter.
	/// </summary>
	public Transform oDog;
	private BaseDogScript _oDogScript = null;

	/// <summary>
	/// Registry of spawned dogs keyed by GameObject name, which the build methods set to gd.key;
	/// created in Init and emptied entry by entry in GcDog.
	/// </summary>
	private Dictionary<string, Transform> store = null;

	/* 变身卡牌 start */
	public static Dictionary<string, BagItem> bedDict;
	/* 变身卡牌 end */

	private Dictionary<int, ArrayList> careDogNmDict = new Dictionary<int, ArrayList>();

	/// <summary>
	/// Only written through curLeadDogCount, which CalcLeadDogCount assigns.
	/// </summary>
	private int _curLeadDogCount = 0; //当前领养的狗的数目

	/// <summary>
	/// Set true at the end of the first BldIAllDog, so cared dogs are grouped into careDogNmDict
	/// only on the first rebuild of each manager instance.
	/// </summary>
	private bool addCared = false;

	/// <summary>
	/// Update stops circling and plays t_walk once more than 2 seconds have passed since
	/// circleTime; centerPos is the circle's center.
	/// </summary>
	protected float circleTime;
	protected Vector3 centerPos;
	private Vector3[] circlePath;
	private float waitTime;
	/// <summary>
	/// Angles in radians on the circle around centerPos, each advanced by 0.01 per Update call
	/// while both dogs circle.
	/// </summary>
	private float iAngle;
	private float oAngle;
	private float followTime;
	/// <summary>
	/// Dog currently posed for dressing by OnDress; OutDress clears it.
	/// </summary>
	public Transform dressDog;

	/// <summary>
	/// Creates the instance and runs Init exactly once per instance, so after LogoutGC a new store
	/// and a new static bedDict are made on next access.
	/// </summary>
	public static DogMgr i {
		get {
			if (_i == null) {
				_i = new DogMgr ();
                _i.Init();
			}
			return _i;
		}
	}

	/// <summary>
	/// Only drops the reference: the static selection names keep their values and dogs held by the
	/// old store are not destroyed here.
	/// </summary>
	public static void LogoutGC(){
		_i = null;
	}

	/// <summary>
	/// The getter copies mySltName into the backing field when it is empty and keeps that copy, so
	/// later changes to mySltName do not reach it until it is set again or emptied.
	/// </summary>
	public static string myNowActName {
		get {
			if(CommonUtils.IsEmpty(_myNowActName)){
				_myNowActName = mySltName;
			}
			return _myNowActName;
		}
		set {
			Debug.Log("[DogMgr.myNowActName] set val : " + value);
            _myNowActName = value;
		}
	}
	
	/// <summary>
	/// Resolved through store on every access; returns null when myNowActName is empty or not
	/// registered.
	/// </summary>
	public Transform iDog {
		get {
			return GetDog(myNowActName);
		}
	}

	/// <summary>
	/// The setter also routes the dog's "AudioObject" child AudioSource to SoundManager as the
	/// IAudioSource; a null value is cached without touching audio.
	/// </summary>
	public BaseDogScript iDogScript {
		get {
			Transform dog = this.iDog;
			if (dog != null) {
				_iDogScript = dog.gameObject.GetComponent<BaseDogScript>();
			}
			return _iDogScript;
		}
		set {
			_iDogScript = value;
			if (value != null) {
				SoundManager.Instance.IAudioSource = value.transform.Find ("AudioObject").GetComponent<AudioSource> ();
			}
		}
	}

	/// <summary>
	/// The setter dereferences value to set oDog and the OAudioSource, so it requires a non-null
	/// script.
	/// </summary>
	public BaseDogScript oDogScript {
		get {
			return _oDogScript;
		}
		set {
			_oDogScript = value;
			oDog = value.transform;
			SoundManager.Instance.OAudioSource = value.transform.Find ("AudioObject").GetComponent<AudioSource>();
		}
	}
	
	/// <summary>
	/// preTarTime starts at the creation time, so FollowRun waits at least 60 seconds before the
	/// first follow.
	/// </summary>
	private void Init () {
		store = new Dictionary<string, Transform> ();
		preTarTime = Time.time;

		/* 变身功能 start */
		bedDict = new Dictionary<string, BagItem> ();
		/* 变身功能 end */
	}

	/// <summary>
	/// The null/empty check comes first so ContainsKey is never called with a null key.
	/// </summary>
	public bool HasDog (string key) {
		return !String.IsNullOrEmpty (key) && store.ContainsKey (key);
	}
	
	public Transform GetDog (string key) {
		return HasDog(key) ? store[key] : null;
	}
	
	/// <summary>
	/// An unknown or empty key yields the active dog's script rather than null.
	/// </summary>
	public BaseDogScript GetDogScript (string key) {
		Transform dog = this.GetDog(key);
		if (dog == null) {
			return this.iDogScript;
		}

		return dog.GetComponent<BaseDogScript> ();
	}

	public BaseDogScript GetMySltDogScript () {
		return GetDogScript (mySltName);
	}
	
	public Transform GetMySltDog(){
		if (CommonUtils.IsEmpty (mySltName)) {
			return iDog;
		}

		return GetDog (mySltName);
	}

	/// <summary>
	/// Reads .name directly, so the selected dog must exist; the same holds for GetTarSltDogName.
	/// </summary>
	public string GetMySltDogName () {
		return this.GetMySltDog ().name;
	}
	
	public Transform GetTarSltDog(){
		if (CommonUtils.IsEmpty (tarSltName)) {
			return oDog;
		}

		return GetDog (tarSltName);
	}
	
	public string GetTarSltDogName () {
		return this.GetTarSltDog ().name;
	}
	
	public Transform GetNowSltDog () {
		if (CommonUtils.IsEmpty (nowSltName)) {
			return iDog;
		}

		return GetDog (nowSltName);
	}
	

	
	/// <summary>
	/// Keyed by the Transform's name; a second dog with the same name replaces the first entry.
	/// </summary>
	private void SetDog (Transform dog) {
		store [dog.name] = dog;
	}
	
	/// <summary>
	/// An unregistered key gives null, which the Component overload ignores.
	/// </summary>
	public void GcDog (string key) {
		Transform dog = GetDog (key);
		GcDog(dog);
	}

	/// <summary>
	/// Accepts either the BaseDogScript itself or any component of the dog. When a script is found,
	/// its resources and skin are released, then command behaviours and CmdData under the dog's
	/// name are removed, the script (or the given component when there is none) is passed to
	/// Tool.Destroy, and the name is taken out of store.
	/// </summary>
	public void GcDog (Component dog) {
		if (dog == null) {
			return;
		}
		
		BaseDogScript script = dog as BaseDogScript;
		if(script==null)
			script= dog.GetComponent<BaseDogScript> ();

		if (script != null) {
			script.DestroyRes ();
			
			Character.i.GC (script.skin);
		}
		
		// The name is read before Tool.Destroy so the behaviour, data and store entries can still
		// be found by key afterwards.
		string key = dog.name;
		CmdBehavClses.RemoveCmdBehavCls (key);
		DataFactory.RemoveData<CmdData>(key);

		if (script != null) {
			Tool.Destroy (script);
		}else{
			Tool.Destroy(dog);
		}

		store.Remove(key);
	}

	/* 变身功能 start */
	public void GcButyDog (Component dog, DogSkin skin) {
		// Unlike GcDog, this leaves store untouched, as BldButyDog never registers its dog; the
		// caller passes the DogSkin that BldButyDog handed out through its out parameter.
		if (dog == null) {
			return;
		}
		
		string key = dog.name;
		CmdBehavClses.RemoveCmdBehavCls (key);
		/*
		 * skin 不取得， 内存会溢出，会导致变身道理后变身失败。
		 */
		Character.i.GC (skin);
		DataFactory.RemoveData<CmdData>(key);

		Tool.Destroy (dog);
	}
	/* 变身功能 end */

	public void Gc () {
		// Player's dogs are collected first, then the host's dogs found through oDog.
		GcIAllDog();
		GcOAllDog();
	}
	
	/// <summary>
	/// Keeps the active dog (myNowActName) but collects every other own dog and every cared-for dog
	/// of the player.
	/// </summary>
	public void GcIAllDog () {
		UserData myData = DataFactory.MyUserData;
		foreach (GameData dogData in myData.dogDict.Values) {
			if(dogData.key == myNowActName)
				continue;

			GcDog(dogData.key);
		}
		foreach (GameData dogData in myData.careDogDict.Values) {	
			GcDog(dogData.key);
		}
	}

	/// <summary>
	/// Same as GcIAllDog but includes the active dog; BldIAllDog calls it before rebuilding
	/// everything.
	/// </summary>
	public void GcAllMyDog() {
		UserData myData = DataFactory.MyUserData;
		foreach (GameData dogData in myData.dogDict.Values) {
			GcDog(dogData.key);
		}
		foreach (GameData dogData in myData.careDogDict.Values) {	
			GcDog(dogData.key);
		}
	}

	/// <summary>
	/// The host is found from the GameData stored under oDog's name; nothing happens without an
	/// oDog or when that data has an empty UserId.
	/// </summary>
	public void GcOAllDog () {
		if(this.oDog == null) {
			return;
		}

		string uId = DataFactory.GetData<GameData>(oDog.name).UserId;
		if(CommonUtils.IsEmpty(uId)) {
			return;
		}

		UserData hostData = DataFactory.GetData<UserData>(uId);
		foreach (GameData dogData in hostData.dogDict.Values) {
			GcDog (dogData.key);
		}
		foreach (GameData dogData in hostData.careDogDict.Values) {
			GcDog (dogData.key);
		}
	}
	
	/// <summary>
	/// Builds the user's main dog through BldDog(GameData).
	/// </summary>
	public BaseDogScript BldDog (string uId) {
		GameData gd = DataFactory.GetData<UserData> (uId).mainDogData;
		return BldDog(gd);
	}

	/* 变身功能 start (因为皮肤不相同所以用不同版本的狗)*/
	public Transform BldButyDog (GameData gd, Transform parent, out DogSkin skin) {
		// A null gd returns null and a null skin. The dog is spawned under parent at its local
		// origin, gets ChooseAI and a DogSkin (handed back through skin), a ButyDogCollie on each
		// named collider child, clothes from gd.clothes, a 2.2× scale and a hidden BodyCube.
		if (gd == null){
			skin = null;
			return null;
		}

		Debug.Log("[DogMgr.BldButyDog] " + gd.key);
		string name = "characters/BorderCollie/BorderCollie1";
		GameObject go = Store.i.GetGo (name, parent, Constants.LAYER_DOG);
		Transform dog = go.transform;
		dog.localPosition = Vector3.zero;
		go.name = gd.key;
		// Overwrites TypeStr on the caller's GameData before the skin is initialised with it.
		gd.TypeStr = "BorderCollie";

		go.AddComponent<ChooseAI> ();
		skin = go.AddComponent<DogSkin>();
		skin.Init(gd.skin, gd.type, gd.TypeStr);

		// Each path must match the prefab's bone hierarchy; every ButyDogCollie is pointed back at
		// the root dog transform.
		GameUtils.AddComponent<ButyDogCollie> (go, "Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 Neck/Bip01 Head/HeadCube").dog = dog;
		GameUtils.AddComponent<ButyDogCollie> (go, "Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 Neck/Bip01 L Clavicle/Bip01 L UpperArm/Bip01 L Forearm/Bip01 L Hand/LHandCube").dog = dog;
		GameUtils.AddComponent<ButyDogCollie> (go, "Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 Neck/Bip01 R Clavicle/Bip01 R UpperArm/Bip01 R Forearm/Bip01 R Hand/RHandCube").dog = dog;
		GameUtils.AddComponent<ButyDogCollie> (go, "Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 Neck/Bip01 L Clavicle/Bip01 L UpperArm/Bip01 L Forearm/LLegCube").dog = dog;
		GameUtils.AddComponent<ButyDogCollie> (go, "Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 Neck/Bip01 R Clavicle/Bip01 R UpperArm/Bip01 R Forearm/RLegCube").dog = dog;
		GameUtils.AddComponent<ButyDogCollie> (go, "Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/FubuCube").dog = dog;
		GameUtils.AddComponent<ButyDogCollie> (go, "Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/AssCube").dog = dog;
		GameUtils.AddComponent<ButyDogCollie> (go, "Bip01/Bip01 Pelvis/Bip01 Tail/Bip01 Tail1/TailCube").dog = dog;
		GameUtils.AddComponent<ButyDogCollie> (go, "Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 Neck/Bip01 Head/FrisbeeCube").dog = dog;
		GameUtils.AddComponent<ButyDogCollie> (go, "BodyCube").dog = dog;
		
		Character.i.InitDog (go.name);
		Character.i.DressByCloth (gd.clothes, dog);
		Character.i.UpdateTraget (go, true);
		
		// Example: gd.Scale 1.5 gives a uniform local scale of 3.3.
		ScaleDog (dog, 2.2f * gd.Scale);
		DogBodyCubeActive (dog, false);

		return dog;
	}
	/* 变身功能 end */

	public Transform BldBattleDog (GameData gd) {
		// TypeStr picks the prefab path; any TypeStr not listed leaves name empty.
		string name = string.Empty;
		if (gd.TypeStr == "Mouse") {
			name = "characters/Mouse/Mouse1";
		} else if (gd.TypeStr == "Scorpion") {
			name = "characters/Scorpion/Scorpion1";
		} else if (gd.TypeStr == "Bear") {
			name = "characters/Bear/Bear1";
		} else if (gd.TypeStr == "JunWang") {
			name = "characters/JunWang/JunWangBig1";
		} else if (gd.TypeStr == "Dog") {
			name = "characters/Dog/Dog1";
		} else if (gd.TypeStr == "BorderCollie") {
			name = "characters/BorderCollie/BorderCollie1";
		} else if (gd.TypeStr == "MaoLing") {
			name = "characters/MaoLing/MaoLing1";
		}

		GameObject go = Store.i.GetGo (name, Global.i.dogTier, Constants.LAYER_DOG);
		Transform dog = go.transform;
		go.name = gd.key;

		// A BorderCollie script is added to carry the skin (and, for BorderCollie type, to run
		// StartFunc), then removed again below along with HeadLookController and CursorHit;
		// DogSkin and BattleAI stay on the object.
		BaseDogScript script = go.AddComponent<BorderCollie>();

		script.skin = go.AddComponent<DogSkin> ();
		go.AddComponent<BattleAI> ();
		// BorderCollie gets full setup plus a hidden BodyCube; Dog skips StartFunc; MaoLing only
		// gets a SkinnedMeshRenderer, with no skin init or dressing; every other type gets a
		// renderer, skin, clothes and UpdateTraget with false.
		if (gd.TypeStr == "BorderCollie") {
			script.StartFunc();
			script.skin.Init(gd.skin, gd.type, gd.TypeStr);

			Character.i.InitDog (go.name);
			Character.i.DressByCloth (gd.clothes, dog);
			Character.i.UpdateTraget (go, true);
			
			DogBodyCubeActive (dog, false);
		} else if (gd.TypeStr == "Dog") {
			script.skin.Init(gd.skin, gd.type, gd.TypeStr);
			Character.i.InitDog (go.name);
			Character.i.DressByCloth (gd.clothes, dog);
			Character.i.UpdateTraget (go, true);
		} else if (gd.TypeStr == "MaoLing") {
			go.AddComponent<SkinnedMeshRenderer>();
		} else {
			go.AddComponent<SkinnedMeshRenderer>();
			script.skin.Init(gd.skin, gd.type, gd.TypeStr);
			Character.i.InitDog (go.name);
			Character.i.DressByCloth (gd.clothes, dog);
			Character.i.UpdateTraget (go, false);
		}

		GameUtils.RemoveComponent<BorderCollie>(go);
		GameUtils.RemoveComponent<HeadLookController>(go);
		GameUtils.RemoveComponent<CursorHit>(go);
		
		ScaleDog (dog, gd.Scale);
		
		// Registered so GetDog and GcDog can reach battle dogs by gd.key.
		SetDog (dog);

		// An existing "shadow" child is reused, otherwise one is spawned; either way it is
		// centered on the dog and given a fresh Unlit/Transparent material with the shadow
		// texture.
		if (dog.FindChild ("shadow") == null) {
			Transform shadow = Store.i.GetGo ("other/fbx/shadow", dog).transform;
			shadow.position = dog.position;
			shadow.renderer.material = new Material (Shader.Find ("Unlit/Transparent"));
			shadow.renderer.material.mainTexture = Store.i.GetRes<Texture>("other/fbx/Textures/shadow");
		} else {
			Transform shadow = dog.FindChild ("shadow");
			shadow.position = dog.position;
			shadow.renderer.material = new Material (Shader.Find ("Unlit/Transparent"));
			shadow.renderer.material.mainTexture = Store.i.GetRes<Texture>("other/fbx/Textures/shadow");
		}
		
		return dog;
	}

	/// <summary>
	/// Always spawns the BorderCollie prefab whatever TypeStr is, sets the layer on the whole
	/// hierarchy, and does not register the dog in store.
	/// </summary>
	public Transform BldBattleViewDog (GameData gd) {
		string name = "characters/BorderCollie/BorderCollie1";
		
		GameObject go = Store.i.GetGo (name, Global.i.dogTier, Constants.LAYER_DOG);
		Transform dog = go.transform;
		go.name = gd.key;
		
		BaseDogScript script = go.AddComponent<BorderCollie>();

		script.skin = go.AddComponent<DogSkin> ();

		go.AddComponent<BattleAI> ();
		if (gd.TypeStr == "BorderCollie") {
			script.skin.Init(gd.skin, gd.type, gd.TypeStr);

			Character.i.InitDog(go.name);
			Character.i.DressByCloth(gd.clothes, dog);
			Character.i.UpdateTraget(go, true);
			
			DogBodyCubeActive (dog, false);
		} else {
			go.AddComponent<SkinnedMeshRenderer>();
			script.skin.Init(gd.skin, gd.type, gd.TypeStr);
			Character.i.InitDog(go.name);
			Character.i.DressByCloth(gd.clothes, dog);
			Character.i.UpdateTraget(go, true);
		}

		GameUtils.SetLayerRecursively (dog, Constants.LAYER_DOG);

		GameUtils.RemoveComponent<BorderCollie>(go);
		GameUtils.RemoveComponent<HeadLookController>(go);
		GameUtils.RemoveComponent<CursorHit>(go);
		
		ScaleDog (dog, gd.Scale);
		return dog;
	}

	/// <summary>
	/// A display-only copy: null gd returns null, no BaseDogScript is added, the dog is not
	/// registered, and it is scaled 2.5× gd.Scale under parent.
	/// </summary>
	public Transform BldGameDog (GameData gd, Transform parent) {
		if (gd == null){
			return null;
		}
		
		string name = "characters/BorderCollie/BorderCollie1";
		GameObject go = Store.i.GetGo (name, parent, Constants.LAYER_DOG);
		Transform dog = go.transform;
		dog.localPosition = Vector3.zero;
			
		go.name = gd.key;
		gd.TypeStr = "BorderCollie";

		DogSkin skin = go.AddComponent<DogSkin>();
		skin.Init(gd.skin, gd.type, gd.TypeStr);
		
		Character.i.InitDog (go.name);
		Character.i.DressByCloth (gd.clothes, dog);
		Character.i.UpdateTraget (go, true);
			
		ScaleDog (dog, 2.5f * gd.Scale);
		DogBodyCubeActive (dog, false);
		return dog;
	}

	/// <summary>
	/// Dressed with strCloth instead of gd.clothes, and given its own shadow 5 units forward in
	/// local space on the dog's layer; not registered in store.
	/// </summary>
	public Transform BldMarketDog (GameData gd, Transform tfParent, string strCloth, LayerMask layer) {
		if (gd == null){
			Debug.Log ("GameData为空 无法生成狗");
			return null;
		}

		GameObject go = Store.i.GetGo("characters/BorderCollie/BorderCollie1", tfParent, layer);
		Transform tfMarketDog = go.transform;
		tfMarketDog.localPosition = Vector3.zero;

		Transform tfShadow = Store.i.GetGo ("other/fbx/shadow", tfMarketDog).transform;
		tfShadow.position = tfMarketDog.position;
		tfShadow.localPosition = new Vector3 (0, 0, 5);
		tfShadow.gameObject.layer = tfMarketDog.gameObject.layer;
		tfShadow.renderer.material = new Material (Shader.Find ("Unlit/Transparent"));
		tfShadow.renderer.material.mainTexture = Store.i.GetRes<Texture>("other/fbx/Textures/shadow");
		
		// Including the cloth keeps copies of one dog in different clothes apart, e.g. key "d7"
		// with cloth "c3" gives "market_d7_c3".
		go.name = "market_" + gd.key + "_" + strCloth;
		gd.TypeStr = "BorderCollie";
		
		DogSkin skin = go.AddComponent<DogSkin>();
		skin.Init(gd.skin, gd.type, gd.TypeStr);
		
		Character.i.InitDog (go.name);
		Character.i.DressByCloth (strCloth, tfMarketDog);
		Character.i.UpdateTraget (go, true);
		
		ScaleDog (tfMarketDog, 2.5f * gd.Scale);
		DogBodyCubeActive (tfMarketDog, false);
		return tfMarketDog;
	}

	/// <summary>
	/// Builds and registers a full interactive dog. Any exception is logged as a warning and the
	/// method returns whatever was assigned to script before the throw, which is null if it failed
	/// before AddComponent; callers such as BldIAllDog call FreshShadow on the result straight
	/// away.
	/// </summary>
	public BaseDogScript BldDog (GameData gd) {
		BaseDogScript script = null;
		try {
			string name = "characters/BorderCollie/BorderCollie1";
			
			GameObject go = Store.i.GetGo(name, Global.i.dogTier, Constants.LAYER_DOG);
			Transform dog = go.transform;
			go.name = gd.key;
			gd.TypeStr = "BorderCollie";

			script = go.AddComponent<BorderCollie>();
			
			script.skin = go.AddComponent<DogSkin>();
			
			// AIFollow is added here; DogStand later clears its points when it resets a dog.
			go.AddComponent<AIFollow>();
			script.StartFunc();
			script.skin.Init(gd.skin, gd.type, gd.TypeStr);
			
			// One collider-part component per named child; each path must exist in the prefab
			// hierarchy.
			GameUtils.AddComponent<BorderCollieHead>(go, "Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 Neck/Bip01 Head/HeadCube");
			GameUtils.AddComponent<BorderCollieHand>(go, "Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 Neck/Bip01 L Clavicle/Bip01 L UpperArm/Bip01 L Forearm/Bip01 L Hand/LHandCube");
			GameUtils.AddComponent<BorderCollieHand>(go, "Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 Neck/Bip01 R Clavicle/Bip01 R UpperArm/Bip01 R Forearm/Bip01 R Hand/RHandCube");
			GameUtils.AddComponent<BorderCollieLeg>(go, "Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 Neck/Bip01 L Clavicle/Bip01 L UpperArm/Bip01 L Forearm/LLegCube");
			GameUtils.AddComponent<BorderCollieLeg>(go, "Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 Neck/Bip01 R Clavicle/Bip01 R UpperArm/Bip01 R Forearm/RLegCube");
			GameUtils.AddComponent<BorderCollieFubu>(go, "Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/FubuCube");
			GameUtils.AddComponent<BorderCollieAss>(go, "Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/AssCube");
			GameUtils.AddComponent<BorderCollieTail>(go, "Bip01/Bip01 Pelvis/Bip01 Tail/Bip01 Tail1/TailCube");
			GameUtils.AddComponent<BorderCollieFrisbee>(go, "Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 Neck/Bip01 Head/FrisbeeCube");
			GameUtils.AddComponent<BorderCollieBody>(go, "BodyCube");
			
			Character.i.InitDog(go.name);
			
			dog.gameObject.layer = Constants.LAYER_DOG;

			//该部分的逻辑好怪
			if (gd.UserId == DataFactory.MyUserId) {
				if (!gd.isCared) {
					BagMgr.i.DressIDog(dog);
				} else {
					Character.i.DressByCloth(gd.clothes, dog);
				}
			} else {
				if (gd.isCared) {
					Character.i.DressByCloth(gd.clothes, dog);
				} else {
					BagMgr.i.DressODog(dog, gd.UserId);
				}
			}
			Character.i.UpdateTraget (go, true);
			
			ScaleDog(dog, gd.Scale);
			
			DogBodyCubeActive(dog, false);
			
			// Registered in store before being set to the stand pose.
			SetDog (dog);
			
			DogStand (dog);

			// Passes the dog and its data to ClientBattleManager to set its battle name.
			ClientBattleManager.i.SetDogBattleName(dog,gd);
		} catch(Exception e) {
			Debug.LogWarning("[DogMgr.BldDog] exception : " + e.Message);
		}

		return script;
	}

	/// <summary>
	/// param is the carer id string that FreshCareMsg passes to the confirmation dialog.
	/// </summary>
	private void VisitOK (object param) {
		string cUid = (string)param;
		ParkMgr.i.VisitUser(cUid);
	}

	/// <summary>
	/// True when dogDict is empty or every entry in it is cared for.
	/// </summary>
	public bool IsNoDog {
		get {
			foreach (GameData dogData in DataFactory.MyUserData.dogDict.Values) {
				if(dogData.isCared) {
					continue;
				}
				return false;
			}
			return true;
		}
	}

	public bool HasCurFloorDog {
		get {
			int curFloor = House.i.m_nCurFloor;
			foreach (GameData dogData in DataFactory.MyUserData.dogDict.Values) {
				// Logs on every iteration, before the floor test.
				Debug.Log ("[DogMgr.HasCurFloorDog] dogCnt : " + DataFactory.MyUserData.dogDict.Values.Count + ", curFloor : " + curFloor + ", gd.store : " + dogData.store);
				if (!dogData.isCared && dogData.store == curFloor) {
					return true;
				}
			}
			return false;
		}
	}

	/// <summary>
	/// Tries the current floor, then floor 2 when on floor 1, otherwise floor 1; e.g. on floor 3
	/// with no dog there, floor 1 is tried. Returns empty when neither floor has a dog.
	/// </summary>
	public string GetDogNowFloorFirst () {
		string result = i.GetSltName (House.i.m_nCurFloor);
		if(CommonUtils.IsEmpty(result)) {
			if(House.i.m_nCurFloor == 1) {
				result = i.GetSltName (2);
			} else {
				result = i.GetSltName (1);
			}
		}
		
		return result;
	}
	
	/// <summary>
	/// Returns the first uncared dog on that floor in dictionary enumeration order.
	/// </summary>
	public string GetSltName(int floor) {
		foreach (GameData dogData in DataFactory.MyUserData.dogDict.Values) {
			Debug.Log ("[DogMgr.HasCurFloorDog] dogCnt : " + DataFactory.MyUserData.dogDict.Values.Count + ", curFloor : " + floor + ", gd.store : " + dogData.store);
			if (!dogData.isCared && dogData.store == floor) {
				return dogData.key;
			}
		}
		return string.Empty;
	}

	public int GetCareDogCnt (string tUserId) {
		int caredCnt = 0;
		foreach (GameData dogData in DataFactory.MyUserData.dogDict.Values) {
			// careId is compared as a string with tUserId.
			if (dogData.isCared && dogData.careId.ToString() == tUserId) {
				caredCnt++;
			}
		}
		return caredCnt;
	}

	public int careDogCnt {
		get {
			int caredCnt = 0;
			foreach (GameData dogData in DataFactory.MyUserData.dogDict.Values) {
				if (dogData.isCared) {
					caredCnt++;
				}
			}
			return caredCnt;
		}
	}

	/// <summary>
	/// Only counts uncared dogs owned by the current user.
	/// </summary>
	public bool IsAnyDogSick {
		get {
			foreach (GameData dogData in DataFactory.MyUserData.dogDict.Values) {
				if(!dogData.isCared && dogData.UserId == DataFactory.MyUserId && dogData.IsSick) {
					return true;
				}
			}
			return false;
		}
	}

	public int curMyActiveDogCnt {
		get {
			int cnt = 0;
			foreach (GameData dogData in DataFactory.MyUserData.dogDict.Values) {
				// The same filter CalcLeadDogCount uses for a room.
				if(dogData.store == House.i.m_nCurFloor && !dogData.isCared && dogData.UserId == DataFactory.MyUserId) {
					cnt++;
				}
			}
			return cnt;
		}
	}
	
	/// <summary>
	/// In the player's own room it counts own uncared dogs on the current floor, raising 0 to 1; in
	/// the own yard it counts all own uncared dogs and may store 0. Anywhere else the value is left
	/// unchanged.
	/// </summary>
	public void CalcLeadDogCount () {
		if(Global.i.loc == Locale.Room && Global.i.IsMyRoom) {
			int cnt = 0;
			foreach (GameData dogData in DataFactory.MyUserData.dogDict.Values) {
				if(dogData.store == House.i.m_nCurFloor && !dogData.isCared && dogData.UserId == DataFactory.MyUserId) {
					cnt++;
				}
			}

			if(cnt == 0) {
				curLeadDogCount = 1;
			} else {
				curLeadDogCount = cnt;
			}
		} else if(Global.i.loc == Locale.Yard && Global.i.IsMyRoom) {
			int cnt = 0;
			foreach (GameData dogData in DataFactory.MyUserData.dogDict.Values) {
				if(!dogData.isCared && dogData.UserId == DataFactory.MyUserId) {
					cnt++;
				}
			}
			curLeadDogCount = cnt;
		}
	}
	
	public int curLeadDogCount {
		get {
			return _curLeadDogCount;
		} 
		set {
			_curLeadDogCount = value;
		}
	}

	/// <summary>
	/// Unlike curMyActiveDogCnt, this does not filter by UserId, and it is 0 outside the player's
	/// own room or yard.
	/// </summary>
	public int curActiveDogCount {
		get {
			int cnt = 0;
			if(Global.i.loc == Locale.Room && Global.i.IsMyRoom) {
				int curFloor = House.i.m_nCurFloor;
				foreach (GameData dogData in DataFactory.MyUserData.dogDict.Values) {
					if(!dogData.isCared && dogData.store == curFloor) {
						cnt++;
					}
				}
			} else if(Global.i.loc == Locale.Yard && Global.i.IsMyRoom) {
				foreach (GameData dogData in DataFactory.MyUserData.dogDict.Values) {
					if(!dogData.isCared) {
						cnt++;
					}
				}
			}
			return cnt;
		}
	}

	/// <summary>
	/// Handles one carer per call: the first key in enumeration order, its dogs' names joined, the
	/// entry removed, then a confirmation shown. OK visits the carer through VisitOK; cancel calls
	/// FreshCareMsg again, so prompts follow one after another until the dictionary is empty.
	/// </summary>
	public void FreshCareMsg() {
		if(careDogNmDict.Count <= 0) {
			return;
		}
		int carecId = 0;
		foreach (var key in careDogNmDict.Keys) {
			carecId = key;
			break;
		}
		
		ArrayList dogList = careDogNmDict[carecId];
		string careDogNm = string.Empty;
		string careNm = string.Empty;
		
		foreach (GameData careDog in dogList) {
			// The test is on careNm, which is empty only before the first dog, so with dogs A and
			// B the text goes "A" then "A,B".
			if(CommonUtils.IsEmpty(careNm)) {
				careDogNm += careDog.Name;
			} else {
				careDogNm = careDogNm + "," + careDog.Name;
			}
			careNm = careDog.careNm;
		}
		careDogNmDict.Remove (carecId);
		
		Debug.Log ("careNm    " + careNm + "                                careDogNm    " + careDogNm);

		curCaredDogName = careDogNm;
		// Passes the carer's name and the joined dog names as the message arguments, and the carer
		// id as the OK callback's parameter.
		MsgConfirmUI.i.Alert (true, new OkFunction (VisitOK), (object)carecId.ToString(), new CancelFunction (VisitCancel), null, "10219", new string[]{careNm,careDogNm});
	}

	private void VisitCancel(object param) {
		FreshCareMsg();
	}
	
	/// <summary>
	/// The setter keeps _outFloor in step: type 2 means floor 1, type 1 means floor 2, and any
	/// other value (such as 3) leaves _outFloor as it was.
	/// </summary>
	private static int _outOptType = 2;
	private static int _outFloor = 1;
	public static int outOptType {
		get {
			return _outOptType;
		}
		set {
			_outOptType = value;
			switch (_outOptType) {
			case 2:
				_outFloor = 1;
				break;
			case 1:
				_outFloor = 2;
				break;
			}
		}
	}

	//全局变量，让狗聚集在头部位置
	public static Vector3[] addPos = new Vector3[] {Vector3.zero, Vector3.right * 20
		, Vector3.right * -20, Vector3.right * -40, Vector3.right * 40, Vector3.right * -60, Vector3.right * 60};
	/// <summary>
	/// Rebuilds all of the player's dogs. Cared dogs are only grouped for FreshCareMsg (on the
	/// first call) and skipped; other dogs are built when visible: in the own room, optType 3 shows
	/// stores 1 and 2 and otherwise store must equal the current floor; when visiting, outOptType 3
	/// shows stores 1 and 2 and otherwise store must equal _outFloor. The active dog becomes
	/// iDogScript with its shadow on, the others get it off, and care dogs are built last.
	/// </summary>
	public void BldIAllDog () {
		GcAllMyDog();
		UserData myData = DataFactory.MyUserData;
		
		string nowFloorSltName = GetDogNowFloorFirst();
		if(Global.i.IsMyRoom) {
			// In the own room, for these optType values the selection is forced to the first dog
			// on the current floor.
			if(House.optType == 3 || House.optType == 1 || House.optType == 2) {
				nowSltName = nowFloorSltName;
				mySltName = nowFloorSltName;
			}
		}

		bool hasSlt = false;
		BaseDogScript bds = null;
		foreach (GameData dogData in myData.dogDict.Values) {
			Debug.Log("[DogMgr.BldIAllDog] gd.key = " + dogData.key + ", gd.isCared : " + dogData.isCared);
			if(dogData.isCared) {
				if(!addCared) {
					if(!careDogNmDict.ContainsKey(dogData.careId)) {
						careDogNmDict[dogData.careId] = new ArrayList();
					}
					careDogNmDict[dogData.careId].Add(dogData);
				}
				continue;
			}

			// Store values 200 and 100 keep the active dog out of this branch, sending it to the
			// else branch below.
			if (dogData.key == myNowActName && dogData.store != 200 && dogData.store != 100) {
				if (this.iDog == null) {
					/* 变身功能 + VIP start 只有当前选择的表身后才生成狗 */
					if ((Global.i.IsMyRoom && ((House.optType == 3 && (dogData.store == 1 || dogData.store == 2)) || dogData.store == House.i.m_nCurFloor))
					    || (!Global.i.IsMyRoom && ((outOptType == 3 && (dogData.store == 1 || dogData.store == 2)) || (outOptType != 3 && dogData.store == _outFloor)))) {
					/* 变身功能 + VIP start 只有当前选择的表身后才生成狗 */
						iDogScript = BldDog(dogData);
						iDogScript.FreshShadow(true);
						hasSlt = true;
					}
				}
			} else {
				if ((Global.i.IsMyRoom && ((House.optType == 3 && (dogData.store == 1 || dogData.store == 2)) || dogData.store == House.i.m_nCurFloor))
				    || (!Global.i.IsMyRoom && ((outOptType == 3 && (dogData.store == 1 || dogData.store == 2)) || (outOptType != 3 && dogData.store == _outFloor)))) {
					bds = BldDog (dogData);
					bds.FreshShadow (false);
				}
			}
			// Until the active dog has been built, iDogScript follows the most recently built
			// visible dog.
			if (!hasSlt) {
				if ((Global.i.IsMyRoom && ((House.optType == 3 && (dogData.store == 1 || dogData.store == 2)) || dogData.store == House.i.m_nCurFloor))
				    || (!Global.i.IsMyRoom && ((outOptType == 3 && (dogData.store == 1 || dogData.store == 2)) || (outOptType != 3 && dogData.store == _outFloor)))) {
					iDogScript = bds;
				}
			}
		}
		
		// Selection names settle in order: mySltName, then myNowActName, then nowSltName.
		if (CommonUtils.IsEmpty(mySltName)) {
			mySltName = nowFloorSltName;
		}
		myNowActName = mySltName;
		nowSltName = myNowActName;
		
		foreach (GameData dogData in myData.careDogDict.Values) {
			if ((Global.i.IsMyRoom && ((House.optType == 3 && (dogData.store == 1 || dogData.store == 2)) || dogData.store == House.i.m_nCurFloor))
			    || (!Global.i.IsMyRoom && ((outOptType == 3 && (dogData.store == 1 || dogData.store == 2)) || (outOptType != 3 && dogData.store == _outFloor)))) {
				
				bds = BldDog (dogData);
				bds.FreshShadow (false);
			}
		}

		// Later rebuilds skip regrouping cared dogs.
		addCared = true;
	}
	
	/// <summary>
	/// Sets mySltName but not myNowActName, so iDog keeps resolving through myNowActName.
	/// </summary>
	public Transform BldIDog (GameData gd) {
		iDogScript = BldDog (gd);
		iDogScript.FreshShadow (true);
		mySltName = gd.key;
		return iDogScript.transform;
	}
	
	/// <summary>
	/// Builds the visited host's dogs; an empty VisitUserId ends early.
	/// </summary>
	public void BldOAllDog () {
		if (DataFactory.VisitUserId == string.Empty) {
			return;	
		}

		// 清除主人看到的访客宠物的初始状态
		DataFactory.otherDogsStateWhenEnterByDogId.Clear();

		UserData hostData = DataFactory.OUserData;
		bool isFindMain = false;
		foreach (GameData dogData in hostData.dogDict.Values) {
			Debug.Log("dog store == " + dogData.store);
			if(dogData.isCared) {
				continue;
			}
			
			// In the yard every uncared dog except stores 100 and 200 is built; elsewhere only
			// dogs whose store equals the current floor.
			if ((Global.i.loc == Locale.Yard && dogData.store != 100 && dogData.store != 200) || dogData.store == House.i.m_nCurFloor) {
				BaseDogScript bds = BldDog (dogData);

				// The host's main dog wins oDogScript; until it is found each built dog overwrites
				// it. With dogs A, M (main), B in that order, A is set, then M, and B is skipped.
				if(dogData.dogId == hostData.mainDog) {
					oDogScript = bds;
					tarSltName = bds.name;
					isFindMain = true;
				}

				if(!isFindMain) {
					oDogScript = bds;
					tarSltName = bds.name;
				}
			}

			//保存访问前的的状态
			DataFactory.otherDogsStateWhenEnterByDogId[dogData.key] = dogData.GetJoyState();
		}

		foreach (GameData dogData in hostData.careDogDict.Values) {
			if ((Global.i.loc == Locale.Yard && dogData.store != 100 && dogData.store != 200) || dogData.store == House.i.m_nCurFloor) {
				BaseDogScript bds = BldDog (dogData);
				bds.FreshShadow (false);
			}
		}
	}
	
	public void BldOMainDog () {
		GameData gd = DataFactory.OUserData.mainDogData;
		oDogScript = BldDog (gd);
	}

	/// <summary>
	/// Uses the GameData stored under the active name; ScaleDog ignores a missing iDog.
	/// </summary>
	public void ScaleIDog () {
		GameData gd = DataFactory.GetData<GameData>(myNowActName);
		if (gd != null) {
			ScaleDog (iDog, gd.Scale);
		}
	}

	/// <summary>
	/// The GameData for dogId must exist; returns null when that dog is not built.
	/// </summary>
	public Transform ScaleIDog (int dogId) {
		GameData gd = DataFactory.GetMyGameData(dogId);
		Transform dog = GetDog(gd.key);
		if (dog != null) {
			ScaleDog (dog, gd.Scale);
		}
		return dog;
	}
	
	/// <summary>
	/// Example: per 2 with gd.Scale 1.2 gives a uniform scale of 2.4.
	/// </summary>
	public void ScaleDogByPer (Transform dog, float per) {
		GameData gd = DataFactory.GetData<GameData>(dog.name);
		ScaleDog(dog, per * gd.Scale);
	}

	public void ScaleDog (Transform dog, float scale) {
		if(dog == null) {
			return;
		}
		dog.localScale = scale * Vector3.one;
	}

	/// <summary>
	/// In the own room only the player's dogs are rebuilt; when visiting, the host's dogs are built
	/// and placed too. The player's dogs are placed afterwards and the active dog is set to stand.
	/// </summary>
	public void OnHouse (Vector3 posi) {
		if (Global.i.IsMyRoom) {
			BldIAllDog ();
		} else {
			BldIAllDog();
			BldOAllDog();
			PlaceOAllDog(posi);
		}
		PlaceIAllDog(posi);

		DogStand (iDog);
	}
	
	/// <summary>
	/// Does nothing in the Park, Buty and auction locations or in the player's own room. Both dogs
	/// must exist, not be busy, and have current commands of type "1"; then licking takes priority,
	/// then circling or meeting, and otherwise FollowRun.
	/// </summary>
	public void Update () {
		if (Global.i.loc == Locale.Park || Global.i.loc == Locale.Buty || Global.i.loc == Locale.AuctionStreet || Global.i.loc == Locale.AuctionHouse) {
			return;
		}

		if (Global.i.IsMyRoom) {
			return;
		}
		
		if (iDog == null || iDogScript == null || iDogScript.IsBusing() || oDogScript == null || oDogScript.IsBusing()) {
			return;
		}
		
		CmdData isdd = DataFactory.GetData<CmdData>(iDog.name);
		CmdData osdd = DataFactory.GetData<CmdData>(oDog.name);
		if (isdd.NowCmdBaseData.Type != "1" ||  osdd.NowCmdBaseData.Type != "1")
			return;
		if (Lick()) {
			return;
		}
		
		if (isdd.NowState.Equals("t_circle") && osdd.NowState.Equals("t_circle")) {
			if (Time.time - circleTime > 2) {
				AnimationManager.MyMgr.PlayTargetAnimation (iDog.animation, "t_walk");
				return;
			}
			
			float radius = 40;
			
			// Points on a circle of radius 40 in the XZ plane: angle 0 gives centerPos + (0,0,40),
			// angle π/2 gives centerPos + (40,0,0).
			Vector3 iPosi = centerPos + new Vector3 (radius, 0, 0) * Mathf.Sin (iAngle) + new Vector3 (0, 0, radius) * Mathf.Cos (iAngle);
			GameUtils.SimpleMove(iDog.gameObject, iPosi, 1, true);
			
			Vector3 oPosi = centerPos + new Vector3 (radius, 0, 0) * Mathf.Sin (oAngle) + new Vector3 (0, 0, radius) * Mathf.Cos (oAngle);
			GameUtils.SimpleMove(oDog.gameObject, oPosi, 1, true);
			
			// 0.01 radians per call, so the circling speed depends on how often Update is called.
			iAngle += 0.01f;
			oAngle += 0.01f;
			
			// Each dog faces the point one radian ahead on the circle.
			Vector3 vec = centerPos + new Vector3 (radius, 0, 0) * Mathf.Sin (iAngle + 1) + new Vector3 (0, 0, radius) * Mathf.Cos (iAngle + 1);
			iDog.LookAt(vec);
			
			vec = centerPos + new Vector3 (radius, 0, 0) * Mathf.Sin (oAngle + 1) + new Vector3 (0, 0, radius) * Mathf.Cos (oAngle + 1);
			oDog.LookAt(vec);
		} else if ( isdd.NowState.Equals("t_circle") || osdd.NowState.Equals("t_circle") ) {
			AnimationManager.MyMgr.PlayTargetAnimation (iDog.animation, "t_meet");
			AnimationManager.GetInstance(oDog.name).PlayTargetAnimation(oDog.animation, "t_meet");
		} else {
			FollowRun();
		}
	}
	
	private float preTarTime;
	/// <summary>
	/// Skipped during the guide, within 60 seconds of the last attempt, or when the dogs are closer
	/// than about 54.8 units (squared distance 3000). If the i dog is already following, only the
	/// timer is reset; otherwise a random dog plays t_follow. Update ignores the result.
	/// </summary>
	private bool FollowRun() {
		if (TaskManager.IsOnGuide || Time.time - preTarTime < 60 || (iDog.position - oDog.position).sqrMagnitude < 3000) {
			return false;
		}
		
		CmdData idata = DataFactory.GetData<CmdData>(iDog.name);
		if (idata.NowState == "t_follow" || idata.NowState == "t_follow_to") {
			preTarTime = Time.time;
			return true;
		}
		
		preTarTime = Time.time;
		Transform tarDog = GetRandomDog();
		AnimationManager.GetInstance(tarDog.name).PlayTargetAnimation(tarDog.animation, "t_follow");
		return true;
	}
	
	private float lickTime;
	/// <summary>
	/// Never runs in the own room. A random dog already in a lick state counts as handled and
	/// restamps lickTime.
	/// </summary>
	private bool Lick() {
		if(Global.i.IsMyRoom)
			return false;

		Transform tarDog = GetRandomDog();
		if ( tarDog == null )
			return false;
		CmdData tdd = DataFactory.GetData<CmdData>(tarDog.name);
		if (tdd.NowState == "t_lick" || tdd.NowState == "t_lick_run") {
			lickTime = Time.time;
			return true;
		}
		
		// Skips when within 60 seconds of lickTime or when the roll out of 1000 is below 500;
		// either case restamps lickTime.
		if (Time.time - lickTime < 60 || CommonUtils.GetRandomInt(1000) < 500) {
			lickTime = Time.time;
			return false;
		}
		
		return LickDo(tarDog);	
	}
	
	/// <summary>
	/// The partner comes from GetAnotherDog; a partner already licking counts as handled. Dogs
	/// closer than 100 units (squared 10000) are left alone. Otherwise both behaviours target the
	/// midpoint, and dog plays t_lick_run only if the partner's t_lick started.
	/// </summary>
	private bool LickDo(Transform dog) {
		lickTime = Time.time;
		Transform tarDog = GetAnotherDog( dog.name );
		if ( tarDog == null )
			return false;
		CmdData tdd = DataFactory.GetData<CmdData>(tarDog.name);
		if (tdd.NowState == "t_lick" || tdd.NowState == "t_lick_run") {
			lickTime = Time.time;
			return true;
		}
		
		if ((dog.position - tarDog.position).sqrMagnitude < 10000) {
			return false;
		}
		
		Vector3 vec = (dog.position + tarDog.position) / 2;
		CmdBehavBase btb = CmdBehavClses.GetCmdBehavCls(dog.name, "t_lick_run");
		btb.TargetPos = vec;
		btb = CmdBehavClses.GetCmdBehavCls(tarDog.name, "t_lick");
		btb.TargetPos = vec;
		if ( AnimationManager.PlayTargetAnimation(tarDog, "t_lick") ) {
			AnimationManager.PlayTargetAnimation(dog, "t_lick_run");
		}
		
		return true;
	}
	
	/// <summary>
	/// The active dog is placed first, then every registered own dog at the same point, the active
	/// one included.
	/// </summary>
	private void PlaceIAllDog (Vector3 posi) {
		if (iDog != null) {
			PlaceDog (iDog, posi);
		}
		
		foreach (GameData dogData in DataFactory.MyUserData.dogDict.Values) {
			Transform dog = GetDog (dogData.key);
			if(dog == null) {
				continue;
			}
			PlaceDog (dog, posi);
		}
	}
	
	/// <summary>
	/// oDog is placed at posi and turned toward it; the host's other dogs on the current floor go
	/// to a screen-derived point whose height comes from House.GetDogYPos.
	/// </summary>
	private void PlaceOAllDog (Vector3 posi) {
		if (oDog != null) {
			PlaceDog (oDog, posi);
			oDog.localRotation = Quaternion.AngleAxis (60, Vector3.up);	
			oDog.LookAt (posi);
		}
		
		foreach (GameData dogData in DataFactory.OUserData.dogDict.Values) {
			if (dogData.store != House.i.m_nCurFloor || dogData.isCared) {
				continue;
			}
			Vector3 pos = GameUtils.GetWorldPosition(new Vector3(Cons.hGameH, 0, 200));
			pos.y = House.i.GetDogYPos();
			Transform dog = GetDog(dogData.key);
			if(dog != null) {
				PlaceDog(dog, pos);
			}
		}
		
		foreach (GameData dogData in DataFactory.OUserData.careDogDict.Values) {
			if (dogData.store != House.i.m_nCurFloor) {
				continue;
			}
			Vector3 pos = GameUtils.GetWorldPosition(new Vector3(Cons.hGameH, 0, 200));
			pos.y = House.i.GetDogYPos();
			Transform dog = GetDog(dogData.key);
			if(dog != null) {
				PlaceDog(dog, pos);
			}
		}
	}
	
	/// <summary>
	/// Floor 2 forces y to 180; rotation is zeroed only when Global.i.isEnterGame is set.
	/// </summary>
	private void PlaceDog (Transform dog, Vector3 posi) {
		if(House.i.m_nCurFloor == 2) {
			posi.y = 180f;
		}
		if (dog == null) {
			return;
		}
		dog.position = posi;
		if(Global.i.isEnterGame){
			dog.eulerAngles = Vector3.zero;
		}
	}
	
	/// <summary>
	/// In the own room each uncared dog on the current floor is called toward posi. When not in the
	/// guide, a dog in the cmd_ai_paxia_loop state may look back instead, with chance 60% below 30%
	/// of max joy, 50% below 80%, else 30%; e.g. max 100 and joy 50 gives 50%. Any dog in a ball
	/// state ends the whole call. Dogs within 10 units of posi count as arrived and trigger
	/// FOUR_CALL once per call.
	/// </summary>
	private void SeekDog (Vector3 posi) {
		if (Global.i.IsMyRoom) {
			bool first = false;
			int idx = 0;
			foreach (GameData dogData in DataFactory.MyUserData.dogDict.Values) {
				if(dogData.isCared) {
					continue;
				}

				if (dogData.store != House.i.m_nCurFloor) {
					continue;
				}

				Transform dog = GetDog(dogData.key);
				CmdData dd = DataFactory.GetData<CmdData>(dogData.key);

				if(!TaskManager.IsOnGuide && dd.NowState == "cmd_ai_paxia_loop") {
					int rr = 30;
					if(dogData.Joyful < Constants.MAX_PROPS[(int)Propertyes.JOYFUL] * 0.3f) {
						rr = 60;
					} else if(dogData.Joyful < Constants.MAX_PROPS[(int)Propertyes.JOYFUL] * 0.8f) {
						rr = 50;
					}
					
					if(CommonUtils.GetRandomInt(100) < rr) {
						float angle = Quaternion.Angle(dog.rotation, Global.i.actCamera.rotation);
						if(angle < 45) {
							Vector3 vec = dog.transform.forward;
							if(vec.x < 0) {
								AnimationManager.PlayTargetAnimation(dogData.key, "cmd_look_back_l");
							} else {
								AnimationManager.PlayTargetAnimation(dogData.key, "cmd_look_back_r");
							}
						} else if(angle < 90) {
							AnimationManager.PlayTargetAnimation(dogData.key, "cmd_blr");
						} else {
							AnimationManager.PlayTargetAnimation(dogData.key, "cmd_blr");
						}
						
						continue;
					}
				}
				
				switch (dd.NowState) {
				case "playBall":
				case "playBallAct":
				case "viewPlayBall":
					return;
				}
				
				if ((dog.position - posi).sqrMagnitude < 100) {
					if (!first) {
						TaskManager.TaskExecute (TaskType.FOUR_CALL, 1);
						first = true;
					}
				} else {
					// Offsets cycle through the 7 entries of addPos; idx advances even when the
					// slot falls outside actScope and that dog is not sent.
					if(idx >= addPos.Length) {
						idx = 0;
					}
					Vector3 pos = posi + addPos[idx];
					if(pos.x > House.i.actScope[0] && pos.x < House.i.actScope[1]) {
						SeekDog (dog, pos);
						dog.GetComponent<BaseDogScript>().callIdx = idx;
					}
					idx++;
				}
			}
		} else {
			// When visiting, the two dogs take slots 20 units either side of posi, each on the
			// side it is already on: if iDog is right of posi and oDog left, iDog gets +20 and
			// oDog −20; if both are to the right, the one further right takes +20.
			switch (DataFactory.GetData<CmdData>(iDog.name).NowState) {
			case "playBall":
			case "playBallAct":
			case "viewPlayBall":
				return;
			}
		
			Vector3 mpos = posi;
			Vector3 opos = posi;
			if (oDog != null) {
				if (iDog.position.x > posi.x) {
					if (oDog.position.x > posi.x) {
						if (oDog.position.x > iDog.position.x) {
							mpos = posi + new Vector3 (-20, 0, 0);
							opos = posi + new Vector3 (20, 0, 0);
						} else {
							mpos = posi + new Vector3 (20, 0, 0);
							opos = posi + new Vector3 (-20, 0, 0);
						}
					} else {
						mpos = posi + new Vector3 (20, 0, 0);
						opos = posi + new Vector3 (-20, 0, 0);
					}
				} else {
					if (oDog.position.x > posi.x) {
						mpos = posi + new Vector3 (-20, 0, 0);
						opos = posi + new Vector3 (20, 0, 0);
					} else {
						if (oDog.position.x < iDog.position.x) {
							mpos = posi + new Vector3 (20, 0, 0);
							opos = posi + new Vector3 (-20, 0, 0);
						} else {
							mpos = posi + new Vector3 (-20, 0, 0);
							opos = posi + new Vector3 (20, 0, 0);
						}
					}
				}
			}
		
			// When the i dog is already within 3 units of its slot the method returns before
			// moving either dog.
			if ((iDog.position - mpos).sqrMagnitude < 9) {
				return;
			}
			SeekDog (iDog, mpos);
			
			if (oDog != null) {
				if ((oDog.position - opos).sqrMagnitude < 9) {
					return;
				}
				SeekDog (oDog, opos);
			}
		}
	}
	
	private void SeekDog (string name, Vector3 posi) {
		SeekDog(GetDog(name), posi);
	}
	
	/// <summary>
	/// posi is used here only for the distance test after the floor 2 height adjustment. Joy state
	/// 3 always plays callWalkQuick; otherwise beyond 100 units (squared 10000) plays callRun, and
	/// closer plays callWalkQuick.
	/// </summary>
	private void SeekDog (Transform dog, Vector3 posi) {
		if (House.i.m_nCurFloor == 2) {
			posi.y = 180f;
		}

		//如果宠物处于累的阶段 则走路
		if(DataFactory.GetData<GameData>(dog.name).GetJoyState() == 3) {
			AnimationManager.GetInstance(dog.name).PlayTargetAnimation(dog.animation, "callWalkQuick");
			return;
		}

		if ((posi - dog.position).sqrMagnitude > 10000) {
			AnimationManager.GetInstance(dog.name).PlayTargetAnimation(dog.animation, "callRun");
		} else {
			AnimationManager.GetInstance(dog.name).PlayTargetAnimation(dog.animation, "callWalkQuick");
		}
	}
	
	private void SeekIDog (Vector3 posi) {
		SeekDog (iDog, posi);
	}

	/// <summary>
	/// Skipped in the listed locations, without an active dog, or when MyGameData.type is 0. The
	/// target is 120 units in front of the camera, or 220 during task "10002", with y fixed to 180
	/// on floor 2.
	/// </summary>
	public void Seek2Camera () {
		if (Global.i.loc ==Locale.Park || Global.i.loc ==Locale.Sport || Global.i.loc ==Locale.Buty || Global.i.loc ==Locale.TowerOutSide
		    || Global.i.loc == Locale.AuctionStreet || Global.i.loc == Locale.AuctionHouse) {
			return;
		}

		if (iDog == null || DataFactory.MyGameData.type == 0) {
			return;
		}
		
		TaskManager.OptFunc (TaskOptType.TO_YARD);
		
		float df = 120;
		if (TaskManager.IsCurrentTask ("10002")) {
			df += 100;
		}
		Vector3 posi = Global.i.actCamera.TransformPoint (new Vector3 (0, 0, df));
		if(House.i.m_nCurFloor == 2) {
			posi.y = 180f;
		}
		SeekDog (posi);
	}
	
	/// <summary>
	/// Every registered dog must have a BodyCube child.
	/// </summary>
	public void DogBodyCubeActive (bool act) {
		foreach (Transform dog in store.Values) {
			DogBodyCubeActive(dog, act);
		}
	}
	
	private void DogBodyCubeActive(Transform dog, bool act) {
		dog.Find("BodyCube").gameObject.active = act;
	}
	
	/// <summary>
	/// Uses the dog's own height so it only turns horizontally toward the camera.
	/// </summary>
	private void LookAtCamera (string name) {
		GetDog(name).LookAt(new Vector3(Global.i.actCamera.position.x, GetDog(name).position.y, Global.i.actCamera.position.z));
	}

	/// <summary>
	/// Returns the dog being dressed to the room or yard dress position, sets it to stand, then
	/// poses validNextDog when there is one.
	/// </summary>
	public void SwitchDress () {
		Vector3 pos = Global.i.loc == Locale.Room ? House.i.dogDressRoomPos : House.i.dogDressYardPos;
		PlaceDog(dressDog, pos);

		OutDress();

		GameData gd = DataFactory.MyUserData.validNextDog;
		if(gd == null) {
			return;
		}
		OnDress(gd.key);
	}

	public void OnDressAll () {
	}

	/// <summary>
	/// The screen x from Tool.PxH(320) is converted to world space, then the height is reset to the
	/// floor's dog height; the dog is turned −40° about up and plays "dress". An unregistered key
	/// leaves dressDog null.
	/// </summary>
	public void OnDress (string key) {
		if (CommonUtils.IsEmpty(key)) {
			return;
		}

		dressDog = GetDog(key);
		if(dressDog == null) {
			return;
		}

		Vector3 pos = new Vector3(Tool.PxH(320), House.i.GetDogYPos(), 192);
		pos = GameUtils.GetWorldPosition(pos);
		pos.y = House.i.GetDogYPos();
		PlaceDog(dressDog, pos);
		dressDog.localRotation = Quaternion.AngleAxis(-40, Vector3.up);
		AnimationManager.GetInstance(dressDog.name).PlayTargetAnimation(dressDog.animation, "dress");
	}
	
	/// <summary>
	/// DogStand ignores a null dressDog.
	/// </summary>
	public void OutDress () {
		DogStand(dressDog);
		dressDog = null;
	}

	public void ResetDress () {
		if(dressDog == null) {
			return;
		}
		BagMgr.i.DressIDog(dressDog);
	}

	/// <summary>
	/// OnPaint acts once until OutPaint clears the flag; the flag is set even when there is no
	/// current dog.
	/// </summary>
	private bool isOnPaint = false;
	public void OnPaint () {
		if (isOnPaint) {	
			return;
		}
		isOnPaint = true;

		GameData gd = DataFactory.MyUserData.currDog;
		if(gd == null) {
			return;
		}

		Transform dog = GetDog(gd.key);
		if(dog != null) {
			PlaceDog(dog, House.i.dogRoomPosi);
			AnimationManager.GetInstance(dog.name).PlayTargetAnimation(dog.animation, "dress");
		}
	}

	public void OutPaint () {
		isOnPaint = false;

		GameData gd = DataFactory.MyUserData.currDog;
		if(gd == null) {
			return;
		}
		DogStand(gd.key);
	}

	/// <summary>
	/// In the own room this is always iDog. Otherwise it returns the dog at index
	/// GetRandomInt(store.Count) in enumeration order, e.g. index 2 of 3 gives the third dog, and
	/// null when that index is not below the count.
	/// </summary>
	private Transform GetRandomDog () {
		if (Global.i.IsMyRoom) {
			return iDog;
		}
		
		int cnt = CommonUtils.GetRandomInt(store.Count);
		foreach (Transform dog in store.Values) {
			if (cnt <= 0) {
				return dog;
			}
			cnt--;
		}
		return null;
	}
	
	/// <summary>
	/// Returns the looked-up transform, which is null for an unregistered name.
	/// </summary>
	public Transform DogStand (string name) {
		Transform dog = GetDog(name);
		DogStand(dog);
		return dog;
	}
	
	/// <summary>
	/// When the "stand" animation starts, nothing else is done. Otherwise, unless the current
	/// command lists breakedOnly entries, the dog's CmdData is reset and any AIFollow path points
	/// are cleared.
	/// </summary>
	public void DogStand (Transform dog) {
		if (dog == null) {
			return;
		}
		if(AnimationManager.GetInstance(dog.name).PlayTargetAnimation(dog.animation, "stand")) {
			return;
		}
		CmdData dd = DataFactory.GetData<CmdData>(dog.name);
		if(dd.NowCmdBaseData.breakedOnly != null && dd.NowCmdBaseData.breakedOnly.Length > 0) {
			return;
		}
		dd.Init(dog.name);

		AIFollow aif = dog.GetComponent<AIFollow>();
		if(aif != null) {
			aif.ClearPoints();
		}
	}
	
	/// <summary>
	/// A dog owned by the current user is paired with the host's selected dog; any other dog with
	/// the player's selected dog.
	/// </summary>
	public Transform GetAnotherDog (string thisName) {
		GameData gd = DataFactory.GetData<GameData>(thisName);
		if(gd.UserId == DataFactory.MyUserId) {
			return i.GetTarSltDog();
		} else {
			return i.GetMySltDog();
		}
	}

	/// <summary>
	/// Hands out the live store dictionary itself, so changes made by callers alter the registry.
	/// </summary>
	public Dictionary<string, Transform> AllDogs {
		get{
			return this.store;
		}
	}
}

/*
 * Lazily created singleton that keeps per-dog dressing state keyed by the dog GameObject's name: a
 * CharacterGenerator, a flag for whether the last config is already applied, a flag for whether
 * the dog is new, and the bag item worn in each sub slot. InitDog or Reset must create a dog's
 * generator before PutOnItem or TakeOffItem run, because those index generator directly. Dressing
 * calls change items on the generator and clear useLastConfig; Update then rebuilds each active
 * dog once through UpdateTraget, which sets the flag again. GC drops a dog's generator, worn items
 * and new flag, but leaves its useLastConfig entry.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// UT_Character的翻版，新换装趉
/// </summary>
public class Character {
	/// <summary>
	/// Starts true, so Update does nothing until InitDog or Reset runs; nothing here sets it back
	/// to true.
	/// </summary>
	private bool isStop = true;
	/// <summary>
	/// True once a dog's current config has been generated; any dress change sets it false so the
	/// next UpdateTraget regenerates that dog.
	/// </summary>
	private Dictionary<string,bool> useLastConfig = new Dictionary<string, bool>();
	private	Dictionary<string,CharacterGenerator> generator = new Dictionary<string, CharacterGenerator>();
	/// <summary>
	/// True until the first successful UpdateTraget for a dog.
	/// </summary>
	private Dictionary<string, bool> newCharacter = new Dictionary<string, bool>();
	/// <summary>
	/// Per dog name, maps an item's sub slot to the BagItem worn in it.
	/// </summary>
	private	Dictionary<String, Dictionary<int, BagItem>> currDress;

	#region ctor
	private Character() {}
    private static Character instance;
    public static Character i{
        get{
            if (instance==null){
                instance = new Character();
                instance.Init();
            }
            return instance; 
        }
    }
    private void Init() {
		currDress = new Dictionary<String, Dictionary<int, BagItem>>();
	}
	#endregion

    #region MyRegion
    /// <summary>
    /// 换装的一个重置，目前好像没有用
    /// </summary>
    /// <param name="name"></param>
    public void Reset(String name) {
        // Unlike InitDog, this replaces any existing generator, so previously applied items are
        // dropped from it.
        generator[name] = CharacterGenerator.CreateWithConfig();
        generator[name].currentCharacter = name;
        newCharacter[name] = true;
        useLastConfig[name] = false;
        isStop = false;
    }
	/// <summary>
	/// 先初始化狗身上的
	/// </summary>
	/// <param name="name">Name.</param>
	public void InitDog(String name){
        // An existing generator and its flags are kept, so repeated calls for the same dog only
        // re-arm isStop.
        if (!generator.ContainsKey(name))
        {
            generator[name] = CharacterGenerator.CreateWithConfig();
            generator[name].currentCharacter = name;
            newCharacter[name] = true;
            useLastConfig[name] = false;
        }
        isStop = false;
	}
	#endregion
	#region func
    /// <summary>
    /// 旧的逻輯，每一帧循环追踪狗的孓节点
    /// </summary>
	public void Update(){
		if(isStop){
			return;
		}
		// Nothing is tracked while in PvP mode.
		if(ClientBattleManager.i.IsInPvpMode){
			return;
		}
        foreach (var value in DogMgr.i.AllDogs.Values)
        {
            // Null entries and inactive dogs are skipped.
            if (value == null) continue;

            var gameobj = value.gameObject;
            if (gameobj.active)
            {
                UpdateTraget(gameobj, true);
            }
		}
	}
	/// <summary>
	/// 更新狗身上的各种节点
    /// 旧的逻輯，每一帧循环追踪狗身上每一个节点。新逻輯採用的是查狗存的對象來改裝/试装
	/// </summary>
	/// <param name="dog">Dog.</param>
	public void UpdateTraget(GameObject dog, bool combine) {
        var key = dog.name;
        // Returns when the config is already applied, or when the dog has no generator or its
        // config is not ready; in those cases the flag stays unchanged, so a later frame retries.
        if (useLastConfig.ContainsKey(key) && useLastConfig[key] || (!generator.ContainsKey(key) || !generator[key].ConfigReady))
        {
            return;
        }
        // Set before generating, so each dress change leads to one Generate call from Update.
        useLastConfig[key] = true;
        
        // A dog with no entry here is treated as new.
        if (!newCharacter.ContainsKey(key) || newCharacter[key])
        {
            newCharacter[key] = false;
            // Assumes the dog GameObject carries a SkinnedMeshRenderer.
            dog.GetComponent<SkinnedMeshRenderer>().updateWhenOffscreen = false;
        }
		generator[key].Generate(dog);
    }
    /// <summary>
    /// 专门用于对齐的
    /// </summary>
    /// <param name="name">Name.</param>
    public void UserLastFalse(String name){
		useLastConfig[name] = false;
	}

    /***********************************换装变受 begin******************************************************/
    /// <summary>
    /// 旧的逻言,换装的辅助方法，找到 狗的名字后改变其中的衣服. 这个是一件件穿的。 
    /// </summary>
    /// <param name="clothStr">Cloth string.</param>
    /// <param name="dog">Dog.</param>
    public void DressByCloth(String clothStr, Transform dog)
    {
     
        // Cleared even when clothStr is empty, so the dog is regenerated on the next Update
        // anyway.
        PrepDress(dog.name);
        //剱为空直接退出
        if (CommonUtils.IsEmpty(clothStr))
        {
            return;
        }

        // Each comma-separated entry is passed as an item id to PutOnItem(Transform, string),
        // which ignores ids ItemMgr has no data for.
        String[] strs = clothStr.Split(',');
        foreach (String str in strs)
        {
            PutOnItem(dog, str);
        }
    }
    /// <summary>
    /// 就只是把使用旧的 文件名换装变量变为 false
    /// </summary>
    /// <param name="uId">U i.</param>
    public void PrepDress(String uId)
    {
        useLastConfig[uId] = false;
    }

    /// <summary>
    /// 传入物品，根据物品的类型，找到场上对应编号的狗，然后换装
    /// 卸载物品
    /// </summary>
    /// <param name="item">Item.</param>
    public void DelItem(BagItem item)
    {
        // Only items whose type equals 268435456 are handled; others are ignored.
        if (item.type == 268435456)
        {
            // dKey holds the name of the dog wearing the item, as set by UpdDress.
            Transform d = DogMgr.i.GetDog(item.dKey);
            if (d == null) {
                return ;
            }
            UpdDress(true, false, d, item);
        }
    }
	/// <summary>
	/// With isDel the item is removed only if it is the one worn in its slot; with isHL only the
	/// already worn item gets through, and is taken off; otherwise wearing the same item again
	/// takes it off, while a different item replaces whatever occupied the slot.
	/// </summary>
	public void UpdDress(bool isDel, bool isHL, Transform dog, BagItem item) {
        if (dog == null) return;
		if (currDress==null) {
			currDress = new Dictionary<string, Dictionary<int, BagItem>>();
		}
		Dictionary<int, BagItem> dd;
        //如果狗身上已经装载有子物品
        if (currDress.ContainsKey(dog.name)) {
			dd = currDress[dog.name];
		} else {
			dd = new Dictionary<int, BagItem>();
			currDress[dog.name] = dd;
		}
		BagItem preItem = null;
		// Subs 275775488 and 271581184 act as one shared slot: putting either on displaces the
		// item worn in the other.
		if (dd.ContainsKey(item.sub)) {
			preItem = dd[item.sub];
		} else if (item.sub == 275775488) {
			if (dd.ContainsKey(271581184)) {
				preItem = dd[271581184];
			}
		} else if (item.sub==271581184) {
			if (dd.ContainsKey(275775488)) {
				preItem = dd[275775488];
			}
		}
        if (isDel)
        {
            // Reference comparison, so only that exact BagItem instance is removed.
            if (preItem == item)
            { //if当前
                dd.Remove(preItem.sub);
                TakeOffItem(dog, preItem);
            }
            return;
        }
        if (isHL && preItem != item) return ;
		if ( preItem != null ) {
			// The displaced item loses its dog key and highlight before anything new goes on.
			preItem.dKey = null;
			BagMgr.i.UnHLightItem(preItem);
			dd.Remove(preItem.sub);
			// Choosing the worn item again takes it off, puts nothing on and records no task
			// progress.
			if (preItem == item) {
				TakeOffItem(dog, preItem);
				return ;
			}
		}
		InitDress(dog, item);
		item.dKey = dog.name;
		BagMgr.i.HLightItem(item);
		// Task progress is recorded only when an item is actually put on.
		Global.i.StartCoroutine(TaskManager.CompleteTask(2, 8, 1)); //换装
	}
	
	public void UpdDressTakeOff(Transform dog, BagItem item){
		if ( currDress == null ) {
			currDress = new Dictionary<String, Dictionary<int, BagItem>>();
		}
		Dictionary<int, BagItem> dd;
		if (currDress.ContainsKey(dog.name)) {
			dd = currDress[dog.name];
		} else {
			dd = new Dictionary<int, BagItem>();
			currDress[dog.name] = dd;
		}
		// Null or empty revIds remove nothing, though an empty slot map may already have been
		// created for the dog.
		if (item.std.revIds==null) {
			return ;
		}
		if (item.std.revIds.Length <= 0) {
			return ;
		}
		foreach (String sIid in item.std.revIds) {
			//item部会有sub,有静态数抳,sub32位的，int普秱的也是32位的,需要转换物品
			int sub = Global.ItemId2Sub(CommonUtils.ParseInt16(sIid));
			if (!dd.ContainsKey(sub)) {
				continue;
			}
			BagItem r_item = dd[sub];
			if (r_item == null) {
				continue;
			}
			r_item.dKey = null;
			BagMgr.i.UnHLightItem(r_item);
			dd.Remove(r_item.sub);
			TakeOffItem(dog, r_item);
		}
	}
    /// <summary>
    ///  换装方法 真正换装 过程 跟 DressByCloth完亍一祌
    /// </summary>
    /// <param name="dog">Dog.</param>
    /// <param name="item">Item.</param>
    public void InitDress(Transform dog, BagItem item){
        Dictionary<int, BagItem> dd;
        if (currDress.ContainsKey(dog.name))
        {
            dd = currDress[dog.name];
        }
        else
        {
            dd = new Dictionary<int, BagItem>();
            currDress[dog.name] = dd;
        }
        // Overwrites the slot without taking off a previous item; UpdDress removes that first.
        dd[item.sub] = item;

        PutOnItem(dog, item);
    }
    #endregion
    /// <summary>
    /// 训练，穿衣服进来的
    /// </summary>
    /// <param name="dog">Dog.</param>
    /// <param name="item">Item.</param>
    private void PutOnItem(Transform dog,BagItem item){
		PutOnItem(dog, item.std);
	}


    /// <summary>
    /// 训练，穿衣服进来的 穿衣服方法		《-----------------
    /// </summary>
    /// <param name="dog">Dog.</param>
    /// <param name="item">Item std.</param>
    public void PutOnItem(Transform dog, StdItem std){
		// A null dog is ignored, but the generator lookup below throws if no generator exists for
		// this dog's name.
		if ( dog == null ) return ;
		String[] arr = std.suitIds;
		// An item with suitIds changes each listed part on the generator; otherwise the item's own
		// sId is used.
		if (arr!=null && arr.Length > 0) {      
			foreach (String child in arr) {
				generator[dog.name].ChangeItem(dog.gameObject, child);
			}			
		} else {
			generator[dog.name].ChangeItem(dog.gameObject, std.sId);
		}

		useLastConfig[dog.name] = false;
        CmdData data = DataFactory.GetData<CmdData>(dog.name);
        // When the dog's command state is "dress", its current behaviour is advanced with PlayNext
        // after each change.
        if (data.NowState == "dress") {
            CmdBehavBase curr = CmdBehavClses.GetCmdBehavCls(dog.name, data.NowState);
            curr.PlayNext();
        }
    }
	/// <summary>
	/// Puts the on item.训练，兑换主界面，充值送的，又没有用
    /// 往狗中添加物品
	/// </summary>
	/// <param name="dog">Dog.</param>
	/// <param name="item">Item.</param>
	public void PutOnItem( Transform dog, string itemId ){
		// Unknown ids are ignored.
		if ( ItemMgr.i.HasntData(itemId) ) return ;
		var item = ItemMgr.i[itemId];
		PutOnItem(dog, item);
	}
	/// <summary>
	/// Takes off the item.
	/// </summary>
	/// <param name="dog">Dog.</param>
	/// <param name="item">Item.</param>
	public void TakeOffItem( Transform dog, string itemId ){
		if ( ItemMgr.i.HasntData(itemId) ) return ;
		var item = ItemMgr.i[itemId];
		TakeOffItem(dog, item);
	}
    ///< param name="std">Item std.</param>
    /// 卸载物品
    private void TakeOffItem(Transform dog, StdItem std){
		String[] arr = std.suitIds;
		if ( arr != null && arr.Length > 0 ) {
			foreach ( String child in arr ) {
				generator[dog.name].TakeOffItem(dog.gameObject, child);
			}
		} else {
			// Mirrors PutOnItem, removing the suit parts or the single sId.
			generator[dog.name].TakeOffItem(dog.gameObject, std.sId);
		}
		useLastConfig[dog.name] = false;
        CmdData data = DataFactory.GetData<CmdData>(dog.name);
        if (data.NowState == "dress") {
            CmdBehavBase curr = CmdBehavClses.GetCmdBehavCls(dog.name, data.NowState);
            curr.PlayNext();
        }
    }

    private void TakeOffItem(Transform dog, BagItem item)
    {
		TakeOffItem(dog, item.std);
	}
	
	
	/// <summary>
	/// The skin's name must match the dog key; the generator cleans up the skin before its entry is
	/// removed.
	/// </summary>
	public void GC(DogSkin skin){
		String key = skin.name;
		if ( generator.ContainsKey(key) ) {
			generator[key].GC(skin);
			generator.Remove(key);
		}
        if (currDress.ContainsKey(key))
        {
            currDress.Remove(key);
        }
        if (newCharacter.ContainsKey(key))
        {
            newCharacter.Remove(key);
        }
	}
}

/*
 * Keeps static registries of scene items and builds, moves and removes those items. `itemDict`
 * holds one item per name, and `itemListDict` holds lists for items created many times from one id
 * or resource path. Building an item either reuses a registered one or starts a model load, and
 * the load callback attaches the item component and registers it. `Update` drives several
 * animations kept in static fields: coin and exp icons flying to screen targets, a star burst,
 * award textures flying off, and item shaking. All state is static and shared until `GC` or
 * `LogoutGC` clears it.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 道具管理
/// </summary>
public class ItemManager
{
    /// <summary>
    /// Values of `shakeType` that `UpdateShake` handles; any other nonzero type is dropped from the
    /// shake table on its first update.
    /// </summary>
    private const int SHAKE_AIXS_X = 1;
    private const int SHAKE_AIXS_Z = 2;
    /// <summary>
    /// Read from prefs once, when the class is first used, not on each access.
    /// </summary>
    public static string preShitDate = Tool.GetStrPrefs("shit");
    /// <summary>
    /// 是否持有道具
    /// </summary>
    private static bool hasItem = false;
    /// <summary>
    /// 当前操作的道具item
    /// </summary>
    private static ItemBase _itemBase;
    /// <summary>
    /// 场景中的道具列表(name,ItemBase)
    /// </summary>
    private static Dictionary<string, ItemBase> itemDict = new Dictionary<string, ItemBase>();
    /// <summary>
    /// Lists of items made by `GetNewItem` and `GetNewItemByPath`, keyed by item id or resource
    /// path, so one key can hold several instances, unlike `itemDict`.
    /// </summary>
    private static Dictionary<string, List<ItemBase>> itemListDict = new Dictionary<string, List<ItemBase>>();
    /// <summary>
    /// 手指
    /// </summary>
    static Transform handTf;
    static Transform dropTier;
    /// <summary>
    /// Key of the item whose model load `BuildItem(BagItem, Vector2)` started; it is set to null
    /// when that method reuses an existing item. `BuildItem(GameObject, object)` compares against
    /// it.
    /// </summary>
    public static string itemKey;
    #region 金币经验吸取动画
    /// <summary>
    /// Four parallel lists: index i of each list describes the same flying icon. `AddCoinOrExp` and
    /// `AddSweet` add entries to all four together, and `IconGotoTargetPos` removes them together.
    /// </summary>
    static List<ItemRigibody> coinExpList = new List<ItemRigibody>();
    static List<Vector3> endList = new List<Vector3>();
    static List<Vector3> startPosList = new List<Vector3>();
    static List<float> lerpList = new List<float>();
    #endregion
    #region 满分星星特效
    static string[] stars = { "ui/star1", "ui/star2", "ui/star3" };
    /// <summary>
    /// Twenty star textures, created on first use; `LogoutGC` sets this to null so they are built
    /// again.
    /// </summary>
    static List<GUITexture> starList = null;
    static List<Vector2> effectDirect = null;
    static Vector2 starPos;
    /// <summary>
    /// `Time.time` when the star burst began; zero means no burst is playing, and `StarEffect`
    /// returns at once.
    /// </summary>
    static float freshTime = 0;
    #endregion
    #region 计数特效
    static GUITexture bgScoreTexture;
    static GUIText nowScore;
    static GUIText maxScore;
    /// <summary>
    /// Per-texture velocities for the award effect, matched by index to `textureList`.
    /// </summary>
    static List<Vector3> speedV;
    static int playIdx;
    #endregion
    #region 领奖励特效
    static List<GUITexture> textureList;
    static float effectContinueTime = 0.5f;
    /// <summary>
    /// `Time.time` when the award effect began; zero means `PlayAEffect` does nothing.
    /// </summary>
    static float aEffectTime = 0;
    #endregion
    /// <summary>
    /// Shake state keyed by transform name, so a second shake request for a name that is still
    /// shaking is ignored.
    /// </summary>
    private static Dictionary<string, ShakeItem> shakeItemDict = new Dictionary<string, ShakeItem>();

    public static Transform HandTf
    {
        get
        {
            // The hand is created under `itemTier` on first access, and again if the object has
            // been destroyed, since Unity's null check treats destroyed objects as null.
            if (handTf == null)
            {
                handTf = Store.i.GetGo("ItemRes/prop/50110000", Global.i.itemTier).transform;
                handTf.renderer.material.mainTexture = Store.i.GetRes<Texture>("ItemRes/prop/Textures/guide_show_hand");
            }
            return handTf;
        }
    }
    public static Transform DropTier
    {
        get
        {
            if (dropTier == null)
            {
                dropTier = new GameObject("dropTier").transform;
            }
            // The parent is set again on every access, not only when the node is created.
            dropTier.parent = Global.i.itemTier;
            return dropTier;
        }
        set { dropTier = value; }
    }
    /// <summary>
    /// hasItem( 是否持有道具 )
    /// </summary>
    public static bool HasItem
    {
        set { hasItem = value; }
        get { return hasItem; }
    }
    /// <summary>
    /// 当前操作的道具
    /// </summary>
    /// <value>The item_ base.</value>
    public static ItemBase Item_Base
    {
        set { _itemBase = value; }
        get { return _itemBase; }
    }
    /// <summary>
    /// ps.clone会重新构建道具，需要该方法获取当前操作的物体型道具
    /// </summary>
    /// <param name="go">Go.</param>
    public static bool CheckDoubleClick(GameObject go)
    {
        bool flag = false;
        // The current item is overwritten even when the result is false, including with null when
        // `go` has no `ItemBase`.
        _itemBase = go.GetComponent<ItemBase>();
        if (null != _itemBase)
        {
            // Only `Ball` and `FireWork` items return true.
            if (_itemBase is Ball)
            {//球类可以双击
                flag = true;
            }
            else if (_itemBase is FireWork)
            {
                flag = true;
            }
        }
        return flag;
    }

    public static Transform GetItemTransform(string name)
    {
        // Falls back to `GetItem`, which may create and register the item using the part of the
        // name before its first underscore as the id.
        if (itemDict.ContainsKey(name))
        {
            return itemDict[name].transform;
        }
        else
        {
            return GetItem<ItemBase>(name).transform;
        }
    }

    public static bool ContainsItem(string key)
    {
        return itemDict.ContainsKey(key) || itemListDict.ContainsKey(key);
    }

    /// <summary>
    /// 获取场景中道具
    /// </summary>
    /// <param name="key"></param>
    /// <returns></returns>
    public static T GetItem<T>(string key) where T : ItemBase
    {
        if (itemDict.ContainsKey(key))
        {
            return (T)(itemDict[key]);
        }
        else
        {
            // For a key such as "123_4", idx is 3, so "123" becomes the item id and the whole key
            // is the registered name. A key with no underscore returns null.
            int idx = key.IndexOf('_');
            if (idx < 0)
            {
                return null;
            }
            string itemId = key.Substring(0, idx);
            if (CommonUtils.IsEmpty(itemId))
            {
                return null;
            }
            return GetItem<T>(itemId, key);
        }
    }
    /// <summary>
    /// 创建新的道具
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="itemId"></param>
    /// <param name="name"></param>
    /// <returns></returns>
    public static T GetItem<T>(string itemId, string name) where T : ItemBase
    {
        // When no name is given, the item is registered under its id.
        if (CommonUtils.IsEmpty(name))
        {
            name = itemId;
        }
        if (itemDict.ContainsKey(name))
        {
            return (T)itemDict[name];
        }
        // An item is only created when the name is not yet registered; if creation returns null,
        // `itemDict` is left unchanged.
        T t = NewItem<T>(itemId, name);
        if (null == t)
        {
            return null;
        }
        itemDict[name] = t;
        return t;
    }

    private static T NewItem<T>(string itemId, string name) where T : ItemBase
    {
        if (CommonUtils.IsEmpty(itemId))
        {
            return null;
        }
        ItemBase itemBase = ItemFactory.CreateItemBase<T>(itemId, name);
        if (itemBase == null)
        {
            return null;
        }
        // The texture is reset from the id after the factory builds the item.
        itemBase.ResetTexture(itemId);
        return (T)itemBase;
    }

    private static T NewItemByPath<T>(string path) where T : ItemBase
    {
        // Loads the object by resource path and casts its `ItemBase` component to T.
        GameObject go = Store.i.GetGo(path);
        ItemBase itemBase = go.GetComponent<ItemBase>();
        return (T)itemBase;
    }
    
    public static T GetNewItem<T>(string itemId) where T : ItemBase
    {
        // Each call makes a new instance and appends it to the list for that id. `itemDict` is not
        // touched, so `GetItem` does not find these items.
        if (!itemListDict.ContainsKey(itemId))
        {
            itemListDict[itemId] = new List<ItemBase>();
        }
        T t = NewItem<T>(itemId, itemId);
        itemListDict[itemId].Add(t);
        return t;
    }

    public static T GetNewItemByPath<T>(string path) where T : ItemBase
    {
        if (!itemListDict.ContainsKey(path))
        {
            itemListDict[path] = new List<ItemBase>();
        }
        T t = NewItemByPath<T>(path);
        itemListDict[path].Add(t);
        return t;
    }

    public static void BldItemOnDrag(BagItem item, Vector2 pos)
    {
        BuildItem(item, pos);
        // `HasItem` is set at once, even when `BuildItem` has only started an asynchronous model
        // load.
        HasItem = true;
    }

    /// <summary>
    /// 模型加载成功回调
    /// </summary>
    public static void BuildItemCall(object param)
    {
        // `param` is read as an object array with the loaded GameObject at index 1 and the build
        // arguments at index 2; index 0 is not read here.
        object[] args = param as object[];
        GameObject go = (GameObject)args[1];
        if (go == null)
        {
            return;
        }
        // `args[2]` is passed on as `BuildItem`'s param, which expects an object array of a
        // `BagItem` followed by a `Vector2`.
        BuildItem(go, args[2]);
    }
    /// <summary>
    /// 给加载的模型添加道具组件，并加到itemDict中
    /// </summary>
    /// <param name="go"></param>
    /// <param name="param"></param>
    public static void BuildItem(GameObject go, object param)
    {
        object[] args = param as object[];
        BagItem item = (BagItem)args[0];
        Vector2 pos = (Vector2)args[1];
        // The item component is attached to the loaded model by the factory, chosen from the
        // item's `sId` and named by its key.
        ItemBase itemBase = ItemFactory.AddCompnent<ItemBase>(item.sId, go, item.key);
        itemBase.ResetTexture(item.sId);
        itemDict[item.key] = itemBase;
        BuildItem(itemBase, item, pos);
        // `AddItemToScene` runs only when `itemKey` is empty or differs from this item's key. When
        // `itemKey` still holds the key of the load started by `BuildItem(BagItem, Vector2)`, this
        // step is skipped.
        if (CommonUtils.IsEmpty(itemKey) || itemKey != item.key)
        {
            itemBase.AddItemToScene(item, pos);
        }
    }
    /// <summary>
    /// 把道具加到itemDict中
    /// </summary>
    /// <param name="itemData"></param>
    /// <param name="itemBase"></param>
    public static void AddItem(BagItem itemData, ItemBase itemBase)
    {
        itemDict[itemData.key] = itemBase;
    }

    public static ItemBase BuildItem(BagItem itemData, Vector2 pos)
    {
        // Looks up the key, and otherwise tries to create the item from `sId`. A null result means
        // no item could be made yet, so the model is loaded asynchronously.
        ItemBase itemBase = GetItem<ItemBase>(itemData.sId, itemData.key);
        if (itemBase == null)
        {
            // The pending key is recorded before the load starts, so the load callback can match
            // it.
            itemKey = itemData.key;
            HeadImgManager.LoadModel(itemData.sId, new NativeCallback(BuildItemCall), new object[] { itemData, pos });
        }
        else
        {
            itemKey = null;
            BuildItem(itemBase, itemData, pos);
        }
        // Returns null when a load was started, because the item only exists after `BuildItemCall`
        // runs.
        return itemBase;
    }
    
    public static void BuildItem(ItemBase itemBase, BagItem itemData, Vector2 pos)
    {
        // The built item becomes the current item that `Item_Base` returns.
        _itemBase = itemBase;
        _itemBase.InitItem(itemData.sId);
        _itemBase.targetData = itemData;
        // Wash items are tied to the dog: the dog's body cube is turned on, and the item is set to
        // half scale and tilted -30 degrees about X.
        if (_itemBase is WashItem)
        {
            DogMgr.i.DogBodyCubeActive(true);
            _itemBase.GetDogTf(itemData);
            _itemBase.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
            //init rotation
            _itemBase.transform.localRotation = Quaternion.AngleAxis(-30, Vector3.right);
            // Gravity is off and the body is kinematic, so only `MoveItem` positions the item.
            if (_itemBase.rigidbody != null)
            {
                _itemBase.rigidbody.useGravity = false;
                _itemBase.rigidbody.isKinematic = true;
            }
            MoveItem(_itemBase, pos);
            if (itemData.sub == 808452096)
            {
                //task opt
                TaskManager.OptFunc(24);
            }
            if (TaskManager.IsCurrentTask("10010"))
            {
                NoticeUi.iNoteForever(LocalLang.TaskConst.TASK_WASH_MSG);
            }
        }
        else
        {
            _itemBase.BuildAfter(itemData);
            if (_itemBase.rigidbody != null)
            {
                _itemBase.rigidbody.useGravity = false;
                _itemBase.rigidbody.isKinematic = true;
            }
            MoveItem(_itemBase, pos);
        }
    }


    public static void MoveItem(ItemBase item_base, Vector3 pos)
    {
        if (item_base == null)
        {
            return;
        }
        // A wash item checks washing at the position instead of moving.
        if (item_base is WashItem)
        {
            (item_base as WashItem).CheckWash(pos);
        }
        else
        {
            item_base.NewItemMove(pos);
        }
        //-----------task---------
        if (item_base.targetData != null)
        {
            // Each listed `sub` value reports one task operation; other values report nothing.
            switch (item_base.targetData.sub)
            {
                case 537919488:
                    TaskManager.OptFunc(23);
                    break;
                case 538968064:
                    TaskManager.OptFunc(41);
                    break;
                case 806354944:
                    TaskManager.OptFunc(21);
                    break;
                case 807403520:
                    TaskManager.OptFunc(22);
                    break;
            }
        }
    }
    /// <summary>
    /// 金币、经验像scoreUi上前近
    /// </summary>
    /// <param name="item"></param>
    public static void AddCoinOrExp(ItemRigibody item)
    {
        coinExpList.Add(item);
        // The target is the screen point 10% from the left and 75% from the bottom at depth 200,
        // turned into a world position. The math is integer, so a width of 1024 gives 102.
        Vector3 end = GameUtils.GetWorldPosNearCamera(new Vector3(Screen.width * 10 / 100, Screen.height * 75 / 100, 200));
        startPosList.Add(item.transform.position);
        endList.Add(end);
        lerpList.Add(0);
    }
    /// <summary>
    /// 向小娜的嘴里添加糖果
    /// </summary>
    /// <param name="item"></param>
    public static void AddSweet(ItemRigibody item)
    {
        coinExpList.Add(item);
        // The target is 99% of the width (float math) and 65% of the height (integer math), at
        // depth 200.
        Vector3 end = GameUtils.GetWorldPosNearCamera(new Vector3(Screen.width * 99f / 100f, Screen.height * 65 / 100, 200));
        startPosList.Add(item.transform.position);
        endList.Add(end);
        lerpList.Add(0);
    }
    /// <summary>
    /// process( 满分金币经验处理 )
    /// </summary>
    /// <returns></returns>
    public static void Update()
    {
        if (coinExpList.Count > 0)
        {
            int length = coinExpList.Count;
            // The loop runs backwards because `IconGotoTargetPos` can remove entry i from every
            // list.
            for (int i = length - 1; i >= 0; i--)
            {
                // Each frame adds 0.1, so an icon moves for about nine frames and is collected
                // once its value passes 0.9.
                lerpList[i] += 0.1f;
                IconGotoTargetPos(coinExpList[i], startPosList[i], endList[i], lerpList[i]);
            }
        }
        // The star, award and shake animations are stepped on every call, whether or not any icons
        // are flying.
        StarEffect(starPos);
        PlayAEffect();
        UpdateShake();
    }
    /// <summary>
    /// 金币，经验向图标移动
    /// </summary>
    /// <returns></returns>
    public static bool IconGotoTargetPos(ItemRigibody item, Vector3 start, Vector3 end, float lerp)
    {
        if (item == null)
        {
            return true;
        }
        // Up to 0.9 the icon is placed by lerp, so its last placed position is 90% of the way to
        // the target, not the target itself.
        if (lerp <= 0.9f)
        {
            item.transform.position = Vector3.Lerp(start, end, lerp);
        }
        else
        {
            // Entries are removed from the lists by value, so `Remove` takes the first entry equal
            // to start, end or lerp.
            coinExpList.Remove(item);
            startPosList.Remove(start);
            endList.Remove(end);
            lerpList.Remove(lerp);
            // Collection is chosen by the item's concrete type; any other `ItemRigibody` is
            // cleaned up with `GC` instead.
            if (item is Coin)
            {
                ((Coin)item).Collect();
            }
            else if (item is Exp)
            {
                ((Exp)item).Collect();
            }
            else if (item is RigItem)
            {
                ((RigItem)item).Collect();
            }
            else if (item is RedBonus)
            {
                ((RedBonus)item).Collect();
            }
            else
            {
                item.GC();
            }
        }
        // Every path returns true.
        return true;
    }

    public static void RemoveItem(string name)
    {
        if (itemDict.ContainsKey(name))
        {
            itemDict.Remove(name);
        }
    }

    public static void RemoveItem(ItemBase itemBase)
    {
        // Removes the item from `itemDict` by its object name, then deletes the first matching
        // list entry and returns after that one.
        RemoveItem(itemBase.name);
        foreach (string key in itemListDict.Keys)
        {
            List<ItemBase> itemlist = itemListDict[key];
            for (int i = itemlist.Count - 1; i >= 0; i--)
            {
                ItemBase tmp = itemlist[i];
                if (tmp == itemBase)
                {
                    itemListDict[key].RemoveAt(i);
                    return;
                }
            }
        }
    }

    /// <summary>
    /// gc所有道具
    /// </summary>
    public static void GC()
    {
        // The keys are copied first, so the loop does not enumerate the dictionary itself while
        // each item's `GC` runs.
        string[] strArr = new string[itemDict.Count];
        itemDict.Keys.CopyTo(strArr, 0);
        foreach (string str in strArr)
        {
            ItemBase ib = itemDict[str];
            ib.GC();
        }
        itemDict.Clear();
        // The `DropTier` getter makes a node if none exists before it is destroyed. The field is
        // then set to null so the next access makes a new node.
        Tool.Destroy(DropTier);
        dropTier = null;
        itemListDict.Clear();
        shakeItemDict.Clear();

    }

    /// <summary>
    /// 退出gc（不销毁节点）
    /// </summary>
    public static void LogoutGC()
    {
        // The registries are cleared without calling `GC` on the items, and the star list is
        // dropped so it is built again on next use.
        itemDict.Clear();
        itemListDict.Clear();
        starList = null;
    }

    #region PLAY SCORE
    private static void InitStarList(Vector2 pos)
    {
        // Star textures are made only once, but fresh random directions are chosen on every call.
        if (starList == null || starList.Count <= 0)
        {
            starList = new List<GUITexture>();
            effectDirect = new List<Vector2>();
            for (int i = 0; i < 20; i++)
            {
                string str = stars[CommonUtils.GetRandomInt(3)];
                GUITexture texture = Tool.BldGuiTt(Store.i.GetRes<Texture>(str), Global.i.itemTier, "Resources/" + str);
                Tool.DepthComp(29000, texture);
                starList.Add(texture);
            }
        }
        effectDirect.Clear();
        for (int i = 0; i < 20; i++)
        {
            Vector2 dir = new Vector2(CommonUtils.GetRandom(-1, 2), CommonUtils.GetRandom(-1, 2));
            effectDirect.Add(dir);
        }
        foreach (var item in starList)
        {
            // `pos` is in percent of a 960x640 layout; for example, (90, 10) places stars at (864,
            // 64).
            Tool.GuiEHV(item, 960f * pos.x / 100, 640f * pos.y / 100);
            item.gameObject.active = true;
        }
    }

    public static void PlayStarEffect(Vector2 pos)
    {
        starPos = pos;
        InitStarList(pos);
        freshTime = Time.time;
    }

    private static void StarEffect(Vector2 pos)
    {
        if (freshTime == 0 || starList == null || starList.Count <= 0) return;
        float tempTime = Time.time - freshTime;
        GUITexture texture = null;
        for (int i = 0; i < starList.Count; i++)
        {
            texture = starList[i];
            Vector2 dir = effectDirect[i];
            // Each star moves by `dir` times elapsed/0.01 percent. With `dir.x` = 1, after 0.2 s
            // the x percent is `pos.x` + 20.
            Tool.GuiEHV(texture, 960f * (pos.x + dir.x * tempTime / 0.01f) / 100, 640f * (pos.y + dir.y * tempTime / 0.01f) / 100);
        }
        //播放结束
        if (tempTime > 0.5f)
        {
            freshTime = 0;
            for (int i = 0; i < starList.Count; i++)
            {
                texture = starList[i];
                texture.gameObject.active = false;
            }
            return;
        }
    }

    public static void ShowPlayScore(bool visible, int intMaxScore, int intNowScore)
    {
        // Makes sure the type-1 score icon exists before it is shown and filled in.
        NewPlayScore();
        AchieveIcon playIcon = IconManager.GetIconData<AchieveIcon>(1, 0);
        playIcon.SetVisible(visible);
        playIcon.SetText(intMaxScore, intNowScore);
        if (visible)
        {
            // The icon area is refreshed with 420 when the score is shown and 300 when it is
            // hidden.
            IconManager.Fresh(420f);
            FixUi.i.UnactLocaleBtn();
        }
        else
        {
            IconManager.Fresh(300f);
            FixUi.i.RevertLocaleBtn();
        }
    }

    private static void NewPlayScore()
    {
        // The score icon is built once; later calls return while type 1 is still registered.
        if (IconManager.IconList.ContainsKey(1))
        {
            return;
        }
        AchieveIcon playIcon = new AchieveIcon();
        playIcon.Type = 1;
        string iconPath = "Resources/ui/play_count";
        ResInfo resInfo = ResInfoMgr.i.GetPic(iconPath);
        playIcon.IconInfo = resInfo;
        playIcon.Icon = Tool.BldGuiTt(Store.i.GetRes<Texture>("ui/play_count"), 0, 384, IconViewMng.i, iconPath);
        playIcon.MaxScore = FontTool.GetGUITextCC(IconViewMng.i, 48f, 441.6f);
        playIcon.MaxScore.name = "maxScore";
        playIcon.NowScore = FontTool.GetGUITextCC(IconViewMng.i, 48f, 492.8f);
        playIcon.NowScore.name = "nowScore";
        Tool.DepthComp(7000, playIcon.Icon, playIcon.MaxScore, playIcon.NowScore);
        IconManager.AddIconData(playIcon);
    }
    #endregion

    #region AWARD EFFECT
    public static void AddAwardPic(GUITexture texture)
    {
        if (textureList == null)
        {
            textureList = new List<GUITexture>();
        }
        textureList.Add(texture);
    }

    public static void PlayAwardEffect()
    {
        if (textureList == null || textureList.Count <= 0) return;
        aEffectTime = Time.time;
        for (int i = 0; i < textureList.Count; i++)
        {
            GUITexture texture = textureList[i];
            if (speedV == null) speedV = new List<Vector3>();
            // Each velocity carries a texture from its position to (1, 0) in `effectContinueTime`.
            // From x 0.4 that is (1 - 0.4) / 0.5 = 1.2 units per second.
            speedV.Add(new Vector3((1f - texture.transform.position.x) / effectContinueTime, (0 - texture.transform.position.y) / effectContinueTime, 0));
        }
    }

    static void PlayAEffect()
    {
        if (aEffectTime == 0 || textureList == null || textureList.Count <= 0) return;
        float tempTime = Time.time - aEffectTime;
        // The loop runs backwards because finished textures are removed in place.
        for (int i = textureList.Count - 1; i >= 0; i--)
        {
            GUITexture texture = textureList[i];
            // A texture with no matching velocity entry is neither moved nor removed.
            if (i < speedV.Count)
            {
                texture.transform.position = texture.transform.position + speedV[i] * Time.deltaTime;
                if (tempTime > effectContinueTime)
                {
                    Tool.Destroy(texture);
                    textureList.RemoveAt(i);
                    speedV.RemoveAt(i);
                }
            }
        }
        // When the time runs out, the money sound plays, a star burst starts at (90, 10) percent,
        // and `aEffectTime` is reset so the effect stops.
        if (tempTime > effectContinueTime)
        {
            if (textureList.Count <= 0)
            {
                speedV.Clear();
                textureList.Clear();
            }
            //获得金币 特效
            SoundManager.Instance.PlaySound("get_money", false);
            PlayStarEffect(new Vector2(90, 10));
            aEffectTime = 0;
        }
    }
    #endregion

    #region SHAKE
    public static ItemBase GetItemFromSceneBySub(int sub)
    {
        // Returns the first registered item with target data whose `sub` matches and that is not
        // attached to the dog (`DogTf` is null), or null.
        foreach (var item in itemDict.Values)
        {
            if (item == null)
            { continue; }
            if (item.targetData == null)
            { continue; }
            if (item.DogTf != null)
            { continue; }
            if (item.targetData.sub == sub)
            {
                return item;
            }
        }
        return null;
    }

    public static void ShakeItem(Transform tf)
    {
        // The shake type comes from paint data looked up by the transform's name.
        int shakeType = PaintMgr.i.GetAnyData(tf.name).std.shakeType;
        ShakeItem(tf, shakeType);
    }

    public static void ShakeItem(Transform tf, int shakeType)
    {
        // Type 0 means the object does not shake.
        if (shakeType == 0)
        {
            return;
        }
        if (!shakeItemDict.ContainsKey(tf.name))
        {
            // A shake starts with speed 1 and 10 swings, and `flag` 1 marks the first swing as
            // positive.
            ShakeItem shakeItem = new ShakeItem();
            shakeItem.tf = tf;
            shakeItem.angle = 1;
            shakeItem.cnt = 10;
            shakeItem.flag = 1;
            shakeItem.shakeType = shakeType;
            shakeItemDict[tf.name] = shakeItem;
            SoundManager.Instance.PlaySound("catapult", false);
        }
    }
    private static void UpdateShake()
    {
        // The keys are copied because entries are removed during the loop.
        string[] strArr = new string[shakeItemDict.Count];
        shakeItemDict.Keys.CopyTo(strArr, 0);
        foreach (string str in strArr)
        {
            ShakeItem shakeItem = shakeItemDict[str];
            if (shakeItem.tf == null)
            {
                shakeItemDict.Remove(str);
                continue;
            }
            Vector3 angle = shakeItem.tf.eulerAngles;
            // The swing limit shrinks as swings are used up. The math is integer before
            // conversion, so cnt 10 gives 5, cnt 3 gives 1, and cnt 1 gives 0.
            float MAX = 5 * shakeItem.cnt / 10;
            bool needStop = false;
            float a = 0;
            switch (shakeItem.shakeType)
            {
                case SHAKE_AIXS_X:
                    a = angle.x;
                    break;
                case SHAKE_AIXS_Z:
                    a = angle.z;
                    break;
                default:
                    shakeItemDict.Remove(str);
                    continue;
            }
            // Euler angles run from 0 to 360: a positive tilt reads below 180 and a negative one
            // above 180. When the swing passes MAX in its current direction, the angle is clamped
            // just inside the limit and the swing is reversed.
            if (shakeItem.flag == 1 && a < 180 && a >= MAX)
            {
                a = MAX - 0.01f;
                needStop = true;
            }
            else if (shakeItem.flag == -1 && a > 180 && a < 360 - MAX)
            {
                a = 360 - MAX + 0.01f;
                needStop = true;
            }
            Vector3 rotateAxis = Vector3.forward;
            switch (shakeItem.shakeType)
            {
                case SHAKE_AIXS_X:
                    angle.x = a;
                    rotateAxis = Vector3.right;
                    break;
                case SHAKE_AIXS_Z:
                    angle.z = a;
                    rotateAxis = Vector3.forward;
                    break;
                default:
                    break;
            }
            // Reversing flips the direction flag and the speed sign, and uses up one swing. At
            // zero swings the rotation resets to zero and the entry is removed.
            if (needStop)
            {
                shakeItem.flag *= -1;
                shakeItem.angle *= -1;
                shakeItem.cnt--;
                if (shakeItem.cnt <= 0)
                {
                    angle = Vector3.zero;
                    shakeItem.angle = 0;
                    shakeItemDict.Remove(str);
                }
            }
            // The clamped angles are written back, then the transform turns by `deltaTime` times
            // the signed speed about the shake axis.
            shakeItem.tf.eulerAngles = angle;
            shakeItem.tf.RotateAround(rotateAxis, Time.deltaTime * shakeItem.angle);
        }
    }
    #endregion

    public static void DelItem(string itemKey)
    {
        if (itemDict.ContainsKey(itemKey))
        {
            ItemBase itemBase = itemDict[itemKey];
            // The item's dog state is changed before the item is cleaned up; this method does not
            // remove the entry from `itemDict`.
            itemBase.ChangeDogState();
            itemBase.GC();
        }
    }
}

/// <summary>
/// State for one shaking transform, stepped each frame by `UpdateShake`.
/// </summary>
public class ShakeItem
{
    public Transform tf;
    /// <summary>
    /// Signed speed factor for `RotateAround`; its sign flips at each swing limit.
    /// </summary>
    public float angle;
    public int cnt;//剩余次数
    public int flag;//每次仰头倾头的方向标记-1反之1
    public int shakeType;//摇摆方向
}

/*
 * Runs a pre-battle bag screen: the player picks one of their dogs from a photo list, moves
 * equipment and skills between a bag list and six slots, browses relations and shop entries, and
 * sees the dog's attributes and a 3D preview. Start builds the photo list, the preview dog and the
 * equipment tab. Each tab handler then resets the shared lower panel, sets curCheckType and calls
 * a Fresh method, which destroys the old list objects and refills them from DataFactory and
 * ClientBattleManager data. curCheckType, curCatData, onShop and backing are shared state that
 * every refresh reads, so handlers set them before refreshing. OnClickClose tears the whole screen
 * down and destroys this object.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Singleton MonoBehaviour: Awake publishes the instance through i, and OnDrop as well as outside
/// callers such as the relation reply path reach the screen through it while it exists.
/// </summary>
public class BattleBagUI : MonoBehaviour
{
    public TextMesh txt_Equip;
    public TextMesh txt_Skill;
    public TextMesh txt_Ralation;
    public TextMesh txt_Other;
    public TextMesh txt_Des;
    public GameObject dangbLayer;
    #region Lcoal Parameter
    public UISprite tf_Equip;
    public UISprite tf_Skill;
    public UISprite tf_Ralation;
    public UISprite tf_Other;
    public Transform tf_Recover;
    /// <summary>
    /// Recycle-mode flag toggled by OnClickRecovery. InitEquip and InitOther read it, so items
    /// built after a tab switch or refresh keep showing their back buttons while the mode is on.
    /// </summary>
    bool backing = false;
    public Transform leftPanel;
    public Transform downPanel;
    public UIDraggableCamera leftDragCamera;
    public UIDraggableCamera downDragCamera;
    public Transform dogCamera;
    public Transform catList;
    public Transform bagList;
    public Transform tf_Shop;
    public Transform tf_Bag;
    public TextMesh txtSkillCnt;

    public GameObject tf_Equip_Prefab;
    public GameObject tf_Bag_Prefab;
    public GameObject tf_Buy_Prefab;
    public GameObject tf_Dtais_Prefab;
    public GameObject tf_Other_Prefab;
    public GameObject tf_Relation_Prefab;
    public GameObject goShopItem;
    public GameData curClickGameData;
    public UISprite[] Tag;
    public Transform [] tagObject;
    public Transform checkLayer;
    public GameObject photo_Prefab;
    /// <summary>
    /// The item being dragged, a BagItem on the equipment tab or a Skill on the skill tab. OnDrop
    /// checks its runtime type against the active tab and clears it once the drop is handled.
    /// </summary>
    [HideInInspector]
    public object curDragItem;
    /// <summary>
    /// True when a drag started in the bag list. OnDrop only takes an item off a slot when this is
    /// false, meaning the drag began on a slot. OnDrop and OnPress release both reset it.
    /// </summary>
    [HideInInspector]
    public bool dragFromBag = false;
    public bool inDragState = false;
    /// <summary>
    /// Set while the shop listing replaces the bag listing. The equipment and item tab handlers
    /// reopen the shop instead of the bag while it is set. OnClickBag and the relation tab clear
    /// it.
    /// </summary>
    public bool onShop;
    [HideInInspector]
    public GameObject skillPrefab;
    public Material IconMat;
    
    /// <summary>
    /// Slot picked last in OnClickEquiped. It is stored both as a skill field and as an equipment
    /// index because the same six slot objects serve both tabs, with index 0 meaning LeftTop or
    /// Weapon, and so on up to index 5.
    /// </summary>
    [HideInInspector]
    public SkillField skillFieId;
    [HideInInspector]
    public EquimentIdx equipId;
    List<GameObject> skillList;
    List<GameObject> equipList;
    List<GameObject> relationList;
    List<GameObject> otherList;
    List<GameObject> shopList;
    [HideInInspector]
    public List<GameObject> photoList;
    /// <summary>
    /// Bag entries that OnDrop marks as chosen again after an equipment is taken off a slot, keyed
    /// by the removed equipment's type.
    /// </summary>
    [HideInInspector]
    public Dictionary<EquimentIdx, BattleBeforeBaseItem> bagItemLis;
    /// <summary>
    /// Same bookkeeping for skills, keyed by the field the removed skill occupied. OnDrop writes
    /// the entry even when FactoryBeforeItem holds no selected item.
    /// </summary>
    [HideInInspector]
    public Dictionary<SkillField, BattleBeforeBaseItem> bagSkillLis;
    public string Otherid = "";
    /// <summary>
    /// Layer given to the slot popups built in OnClickEquiped and to the labels and backgrounds of
    /// BattleSkill and BattleEquip.
    /// </summary>
    int NGUILayer = 15;
    [HideInInspector]
    public GameData curCatData;
    /// <summary>
    /// Dog shown before the latest photo click. OnClickCatPhoto compares dog ids with it and skips
    /// all rebuilding when the same dog is clicked again.
    /// </summary>
    [HideInInspector]
    public GameData oldCatData;
    /// <summary>
    /// Photo currently highlighted. OnClickCatPhoto deselects it before selecting the new one.
    /// </summary>
    [HideInInspector]
    public GameObject tempPhotoObject;
    [HideInInspector]
    public GameObject curClickObject;
    /// <summary>
    /// Active tab. The tab handlers, OnDrop, OnClickShop and OnClickCatPhoto all branch on it, and
    /// FactoryBeforeItem.CreateItem receives it when bag items are built. InitShop switches it to
    /// the shop type only while shop entries are created.
    /// </summary>
    [HideInInspector]
    public BattleUiCheckType curCheckType = BattleUiCheckType.CUR_CHECK_TYPE_EQUIPMENT;
    #endregion
    [HideInInspector]
    public BattleBeforeBaseItem BaseItem;
    public Transform masterInfo;
    /// <summary>
    /// Position of the lower list as laid out in the scene. Every tab except relations moves the
    /// list back here.
    /// </summary>
    [HideInInspector]
    public Vector3 downPanelOrgPos;
    /// <summary>
    /// Copy of downPanelOrgPos with y set to 0, used only by the relation tab. For example,
    /// (0,-120,0) becomes (0,0,0).
    /// </summary>
    [HideInInspector]
    public Vector3 downPanelNewPos;
    public Transform UICursorTrans;
    [HideInInspector]
    public YxUICursor uiCursor;
    #region Instance
    /// <summary>
    /// Set in Awake and never cleared. After OnClickClose destroys the object, Unity's overloaded
    /// null comparison makes i test equal to null, and IsOpen depends on that.
    /// </summary>
    public static BattleBagUI _i;
    public static BattleBagUI i
    {
        get
        {
            return _i;
        }
    }
    /// <summary>
    /// True only while an instance exists and its GameObject is active. SetAwake(false) makes it
    /// false without destroying anything.
    /// </summary>
    public static bool IsOpen
    {
        get
        {
            return i != null && i.gameObject.active;
        }

    }
    #endregion
    /// <summary>
    /// item is the popup attached to the clicked slot, and tempGo is the slot whose sprite was
    /// switched to "select1". GcItem and InitOldSelectIcon undo both. item1 and tempGo1 are only
    /// ever destroyed or deselected here.
    /// </summary>
    GameObject item;
    GameObject tempGo;
    GameObject tempGo1;
    GameObject item1;

    #region MonoBehaviour
    void Awake()
    {
        Store.i.UnLoadLevelObject("BattleBag");
        _i = this;
        uiCursor = UICursorTrans.GetComponent<YxUICursor>();
        skillList = new List<GameObject>();
        equipList = new List<GameObject>();
        photoList = new List<GameObject>();
        relationList = new List<GameObject>();
        otherList = new List<GameObject>();
        shopList = new List<GameObject>();
        bagItemLis = new Dictionary<EquimentIdx, BattleBeforeBaseItem>();
        bagSkillLis = new Dictionary<SkillField, BattleBeforeBaseItem>();
        // Keep the list's starting position and derive the relation-tab position from it before
        // any tab handler moves the panel.
        downPanelOrgPos = downPanel.localPosition;
        downPanelNewPos = downPanelOrgPos;
        downPanelNewPos.y = 0;
        // The learnable-skill counter is only shown on the skill tab, so it starts hidden.
        Tool.NGUIActive(false, txtSkillCnt.gameObject);
    }
    void Start()
    {
        // InitUI has to run before PlayViewCatClickedAnm. InitUI calls InitItem, which calls
        // BldBattleViewDog and creates the dogTransDic entry that the animation method indexes
        // without a key check.
        InitFont();
        InitUI();
        FixUi.i.OnBattleBag();
        UserUi.i.OnBattleBag();
        dogCamera.gameObject.active = true;
        curCheckType = BattleUiCheckType.CUR_CHECK_TYPE_EQUIPMENT;
        // curCatData was already loaded inside InitUI. It is read again here, and oldCatData is
        // set to match, so the first photo click on the same dog rebuilds nothing.
        curCatData = DataFactory.GetData<GameData>(DogMgr.mySltName);
        oldCatData = curCatData;
        PlayViewCatClickedAnm();
        // Fill the attribute text for the dog selected on entry. Later changes go through
        // UpdatePlayerInfo.
        BattleData BattleData = ClientBattleManager.i.GetDogBattleData(DataFactory.MyUserId,curCatData.dogId);
        FreshDes(BattleData);
    }
    #endregion
    #region Local Method
    public void InitFont() {
        // Every label gets the same global font and material. Tab captions come from LocalLang,
        // and the description stays empty until FreshDes fills it.
        txt_Equip.font = Global.i.nFont;
        txt_Equip.renderer.material = Global.i.nFontMat;
        txt_Equip.text = LocalLang.Battle.Battle_Equip;
        txt_Skill.font = Global.i.nFont;
        txt_Skill.renderer.material = Global.i.nFontMat;
        txt_Skill.text = LocalLang.Battle.Battle_Skill;
        txt_Ralation.font = Global.i.nFont;
        txt_Ralation.renderer.material = Global.i.nFontMat;
        txt_Ralation.text = LocalLang.Battle.Battle_Relation;
        txt_Other.font = Global.i.nFont;
        txt_Other.renderer.material = Global.i.nFontMat;
        txt_Other.text = LocalLang.Battle.Battle_Others;
        txt_Des.font = Global.i.nFont;
        txt_Des.renderer.material = Global.i.nFontMat;
        txt_Des.text = string.Empty;
    }
    public void SetAwake(bool awake)
    {
        // Shows or hides the screen and both lists. Whatever awake is, the preview camera is
        // turned off and the skill counter hidden, so showing the screen again leaves the camera
        // off.
        NGUITools.SetActive(this.gameObject, awake);
        NGUITools.SetActive(catList.gameObject, awake);
        NGUITools.SetActive(bagList.gameObject, awake);
        dogCamera.gameObject.active = false;
        Tool.NGUIActive(false, txtSkillCnt.gameObject);
    }
    /// <summary>
    ///  清空上一次数据
    /// </summary>
    public void InitUI()
    {
        // Reset to the equipment tab: close the master panel and any slot popup, unselect the last
        // slot, and mark only the equipment tab with "tap2".
        HideMasterTrans(false);
        Tool.Destroy(item);
        if (tempGo != null)
        {
            tempGo.GetComponentInChildren<UISprite>().spriteName = "unselect1";
        }
        tf_Equip.GetComponentInChildren<UISprite>().spriteName = "tap2";
        tf_Skill.GetComponentInChildren<UISprite>().spriteName = "tap1";
        tf_Ralation.GetComponentInChildren<UISprite>().spriteName = "tap1";
        tf_Other.GetComponentInChildren<UISprite>().spriteName = "tap1";
        // Reload the current dog before InitItem, because InitItem highlights that dog's photo and
        // builds its preview.
        curCatData = DataFactory.GetData<GameData>(DogMgr.mySltName);
        InitItem();
        curCheckType = BattleUiCheckType.CUR_CHECK_TYPE_EQUIPMENT;

        FreshEquipUI();
       
    }
    public void InitItem()
    {
        // Builds one photo per dog in the user's dogDict under the left panel, then the preview
        // dog and camera for curCatData.
        HideMasterTrans(false);
        foreach (GameData item in DataFactory.MyUserData.dogDict.Values)
        {
            GameObject photoItem = Instantiate(photo_Prefab) as GameObject;
            photoList.Add(photoItem);
            photoItem.transform.parent = leftPanel.transform; 
            photoItem.layer = leftPanel.gameObject.layer;
            photoItem.transform.localPosition = Vector3.zero;
            photoItem.transform.localEulerAngles = Vector3.zero;
            photoItem.transform.localScale = Vector3.one;
            // Button messages from the photo go to this component, and dragging on it scrolls the
            // left list through leftDragCamera.
            photoItem.GetComponent<UIButtonMessage>().target = this.gameObject;
            photoItem.GetComponent<UIDragCamera>().draggableCamera = leftDragCamera;
            photoItem.GetComponent<PhotoItem>().InitItem(item);
            // Only the current dog's photo starts selected. With a null curCatData no photo is
            // highlighted.
            if (curCatData != null && item.dogId == curCatData.dogId)
            {
                photoItem.GetComponent<PhotoItem>().Selected(true);
            }
        }
        BldBattleViewDog(curCatData);
        UpdateDogViewCamera(curCatData);
        downPanel.GetComponent<YxUITable>().columns = -2;
        // Ask the grid to lay out the new photos again, since they were all placed at the origin.
        leftPanel.GetComponent<UIGrid>().repositionNow = true;
    }

    /// <summary>
    /// 建立狗的对象
    /// </summary>
    public void BldBattleViewDog(GameData gd)
    {
        // Preview dogs are cached per GameData in ClientBattleManager.dogTransDic. A dog is built
        // once and reused until DestroyBattleViewDog removes its entry.
        if (!ClientBattleManager.i.dogTransDic.ContainsKey(gd))
        {
            ClientBattleManager.i.dogTransDic[gd] = DogMgr.i.BldBattleViewDog(gd);
            BattleAI ai = ClientBattleManager.i.dogTransDic[gd].GetComponent<BattleAI>();
            if (ai != null)
            {
                // The BattleAI component is optional. A dog without it gets no idle loop.
                ai.PlayAnim("stand", WrapMode.Loop);
            }
            // Parked at 10000 on every local axis. UpdateDogViewCamera moves dogCamera next to it
            // there.
            ClientBattleManager.i.dogTransDic[gd].localPosition = Vector3.one * 10000;
        }
    }
    public void DestroyBattleViewDog(GameData gd)
    {
        // Unknown GameData is ignored. A known one has its object destroyed and its entry removed,
        // so the next BldBattleViewDog builds it afresh.
        if (ClientBattleManager.i.dogTransDic.ContainsKey(gd))
        {
            Destroy(ClientBattleManager.i.dogTransDic[gd].gameObject);
            ClientBattleManager.i.dogTransDic.Remove(gd);
        }
    }
    public void DestroyAllBattleViewDog()
    {
        // Only the current user's dogs are removed from the shared cache.
        foreach (GameData item in DataFactory.MyUserData.dogDict.Values)
        {
            DestroyBattleViewDog(item);
        }
    }
    //Destroy
    public void OnClickClose()
    {
        // Tear-down order: restore the battle layouts, destroy list objects and photos while the
        // lists still exist, tell BattleUI the bag closed, and remove the preview dogs. Only after
        // that are the references dropped.
        FixUi.i.OnBattle();
        UserUi.i.OnBattle();
        curClickObject = null;
        DestroyOrgListObject();
      
        foreach (var item in photoList)
        {
            Destroy(item);
        }
        photoList.Clear();
        HideMasterTrans(false);
        // 通知战斗ui
        BattleUI.i.OnCloseBag();
        DestroyAllBattleViewDog();


        // From here on every serialized and cached reference is null, so no method that touches
        // panels, tabs or lists can run on this instance afterwards.
        txt_Equip = null;
        txt_Skill = null;
        txt_Ralation = null;
        txt_Other = null;
        txt_Des = null;
        dangbLayer = null;

        tf_Equip = null;
        tf_Skill = null;
        tf_Ralation = null;
        tf_Other = null;
        tf_Recover = null;

        leftPanel = null;
        downPanel = null;
        dogCamera = null;
        catList = null;
        bagList = null;
        tf_Shop = null;
        tf_Bag = null;
        txtSkillCnt = null;

        tf_Equip_Prefab = null;
        tf_Bag_Prefab = null;
        tf_Buy_Prefab = null;
        tf_Dtais_Prefab = null;
        tf_Other_Prefab = null;
        tf_Relation_Prefab = null;
        goShopItem = null;

        Tag = null;
        tagObject = null;
        checkLayer = null;
        photo_Prefab = null;
        curDragItem = null;
        skillPrefab = null;
        skillList = null;
        equipList = null;
        relationList = null;
        otherList = null;
        shopList = null;
        photoList = null;
        bagItemLis = null;
        bagSkillLis = null;

        tempPhotoObject = null;
        curClickObject = null;
        BaseItem = null;
        masterInfo = null;
        UICursorTrans = null;
        uiCursor = null;

        // Destroy takes effect at the end of the frame. Store.ClearRes runs immediately after it
        // in the same call.
        Destroy(gameObject);
        Store.i.ClearRes();
    }

    public void OnClickMenuEquip()
    {
        HideMasterTrans(false);
        // Each tab handler puts the list and its drag camera back at the start, so a list that was
        // scrolled earlier opens at the top.
        downPanel.localPosition = downPanelOrgPos;
        downDragCamera.transform.localPosition = Vector3.zero;
        // The lower panel is switched off and on again before the tab's content is rebuilt.
        NGUITools.SetActive(downPanel.gameObject, false);
        NGUITools.SetActive(downPanel.gameObject, true);
        tf_Equip.spriteName = "tap2";
        tf_Skill.spriteName = "tap1";
        tf_Ralation.spriteName = "tap1";
        tf_Other.spriteName = "tap1";
        curCheckType = BattleUiCheckType.CUR_CHECK_TYPE_EQUIPMENT;

        // false selects the equipment tag sprites. SetMaterial then clears all six slot icons, and
        // FreshEquipUI repaints the equipped ones.
        ChangeBarIsEquipOrSkill(false);
        SetMaterial();
        GcItem();
        if (item1 != null)
        {
            Destroy(item1);
        }
        if (null != tempGo1)
        {
            tempGo1.GetComponentInChildren<UISprite>().spriteName = "unselect1";
        }
        // The equipment tab shows the recycle, bag and shop buttons, and the shop button gets its
        // normal "shop" sprite back after the skill tab relabelled it.
        tf_Recover.gameObject.SetActiveRecursively(true);
        tf_Bag.gameObject.SetActiveRecursively(true);
        tf_Shop.gameObject.SetActiveRecursively(true);
        Transform childSprite = tf_Shop.FindChild("Sprite (left)");
        childSprite.GetComponent<UISprite>().spriteName = "shop";
        Tool.NGUIActive(false, txtSkillCnt.gameObject);

        DestroyOrgListObject();
        // onShop survives tab switches. If the shop was open last time, the equipment shop is
        // reopened instead of the bag.
        if (onShop)
        {
            OnClickShop();
        }
        else
        {
            UISprite tfBag = tf_Bag.GetComponentInChildren<UISprite>();
            if (tfBag != null)
            {
                tfBag.spriteName = "storagedown";
            }
            FreshEquipUI();
        }
    }
    public void OnClickMenuSkill()
    {
        HideMasterTrans(false);
        downPanel.localPosition = downPanelOrgPos;
        downDragCamera.transform.localPosition = Vector3.zero;
        NGUITools.SetActive(downPanel.gameObject, false);
        NGUITools.SetActive(downPanel.gameObject, true);
        // Mark the skill tab and switch the slots to skill sprites. The popup and selection from
        // another tab are removed before the skill list is built.
        tf_Equip.spriteName = "tap1";
        tf_Skill.spriteName = "tap2";
        tf_Ralation.spriteName = "tap1";
        tf_Other.spriteName = "tap1";
        curCheckType = BattleUiCheckType.CUR_CHECK_TYPE_SKILL;
        ChangeBarIsEquipOrSkill(true);

        SetMaterial();
        if (item1 != null)
        {
            Destroy(item1);
        }
        if (item != null)
        {
            Destroy(item);
        }
        if (tempGo != null)
        {
            tempGo.GetComponentInChildren<UISprite>().spriteName = "unselect1";
        }

        DestroyOrgListObject();

        // The skill tab has no bag or recycle buttons. The shop button is relabelled "study_skill"
        // and used by OnClickShop to learn a skill.
        tf_Bag.gameObject.SetActiveRecursively(false);
        tf_Recover.gameObject.SetActiveRecursively(false);
        tf_Shop.gameObject.SetActiveRecursively(true);
        Transform childSprite = tf_Shop.FindChild("Sprite (left)");
        childSprite.GetComponent<UISprite>().spriteName = "study_skill";
        Tool.NGUIActive(true, txtSkillCnt.gameObject);
        // Free skill capacity = GetNowSkillCnt minus skills already held, floored at 0. For
        // example, a level 21 dog has capacity 4, so with 3 skills the counter shows 1.
        int totalCnt = GetNowSkillCnt() - curCatData.battleData.skills.Count;
        if (totalCnt < 0)
        {
            totalCnt = 0;
        }
        txtSkillCnt.text = totalCnt.ToString();
        FreshSkillUI();
    }
    public void OnClickMenuRalation()
    {
        // The relation list sits at downPanelNewPos and has no shop, so onShop is cleared here and
        // all three side buttons are hidden below.
        downPanel.localPosition = downPanelNewPos;
        onShop = false;
        NGUITools.SetActive(downPanel.gameObject, false);
        NGUITools.SetActive(downPanel.gameObject, true);
        downDragCamera.transform.localPosition = Vector3.zero;
        tf_Equip.spriteName = "tap1";
        tf_Skill.spriteName = "tap1";
        tf_Ralation.spriteName = "tap2";
        tf_Other.spriteName = "tap1";
        curCheckType = BattleUiCheckType.CUR_CHECK_TYPE_RELATION;
        ChangeBarIsEquipOrSkill(false);

        SetMaterial();
        GcItem();
        if (item1 != null)
        {
            Destroy(item1);
        }
        if (null != tempGo1)
        {
            tempGo1.GetComponentInChildren<UISprite>().spriteName = "unselect1";
        }
        DestroyOrgListObject();

        tf_Bag.gameObject.SetActiveRecursively(false);
        tf_Shop.gameObject.SetActiveRecursively(false);
        tf_Recover.gameObject.SetActiveRecursively(false);
        //取得主人信息
        if(curCatData == null)
        {
            return ;
        }
        string mater = string.Empty;
        // The master id string is sent only when servant data exists, the master has a user id and
        // the dog is a servant. Otherwise it stays empty.
        if (curCatData.battleData.servantData != null)
        {
            if (curCatData.battleData.servantData.MasterInfo.userId != null && curCatData.battleData.servantData.IsServant)
            {
                mater = curCatData.battleData.servantData.MasterInfo.ToString();
            }
        }
        // Either draws the cached relation list or asks the server for it.
        RequireXiaodiInfo(curCatData.dogId,mater, curCatData.battleData.xdlt);
    }
    public void OnClickMenuOther()
    {
        // Item tab: same panel reset as the equipment tab, with bag and shop buttons shown and the
        // recycle button left as it was.
        HideMasterTrans(false);
        downPanel.localPosition = downPanelOrgPos;
        NGUITools.SetActive(downPanel.gameObject, false);
        NGUITools.SetActive(downPanel.gameObject, true);
        downDragCamera.transform.localPosition = Vector3.zero;
        tf_Equip.spriteName = "tap1";
        tf_Skill.spriteName = "tap1";
        tf_Ralation.spriteName = "tap1";
        tf_Other.spriteName = "tap2";
        curCheckType = BattleUiCheckType.CUR_CHECK_TYPE_ITEM;

        ChangeBarIsEquipOrSkill(false);

        SetMaterial();
        if (item1 != null)
        {
            Destroy(item1);
        }
        if (item != null)
        {
            Destroy(item);
        }

        tf_Bag.gameObject.SetActiveRecursively(true);
        tf_Shop.gameObject.SetActiveRecursively(true);
        Transform childSprite = tf_Shop.FindChild("Sprite (left)");
        childSprite.GetComponent<UISprite>().spriteName = "shop";
        Tool.NGUIActive(false, txtSkillCnt.gameObject);
        DestroyOrgListObject();
        
        // As on the equipment tab, an open shop is reopened, here with item shop entries.
        if (onShop)
        {
            OnClickShop();
        }
        else
        {
            UISprite  tfBag = tf_Bag.GetComponentInChildren<UISprite>();
            if (tfBag != null)
            {
                tfBag.spriteName = "storagedown";
            }
            FreshOtherUI();
        }
        
    }
    public void OnClickBag()
    {
        // Leaves the shop view and re-enters the current tab. Only the equipment and item tabs are
        // rebuilt; on the other tabs only the sprites and the recycle button change.
        HideMasterTrans(false);
        downPanel.localPosition = downPanelOrgPos;
        onShop = false;
        UISprite tfShop = tf_Shop.GetComponentInChildren<UISprite>();
        UISprite tfBag = tf_Bag.GetComponentInChildren<UISprite>();
        if (tfShop != null)
        {
            tfShop.spriteName = "shop";
        }
        if (tfBag != null)
        {
            tfBag.spriteName = "storagedown";
        }
        NGUITools.SetActive(tf_Recover.gameObject, true);
        if (curCheckType == BattleUiCheckType.CUR_CHECK_TYPE_EQUIPMENT)
        {
            OnClickMenuEquip();
        }
        else if (curCheckType == BattleUiCheckType.CUR_CHECK_TYPE_ITEM)
        {
            OnClickMenuOther();
        }
        Tool.NGUIActive(false, txtSkillCnt.gameObject);
    }
    /// <summary>
    /// 根据等级换算出目前狗狗携带的最大技能数量
    /// </summary>
    private int GetNowSkillCnt()
    {
      
        // Skill capacity = (level - 15) / 3 + 2 with integer division truncating toward zero,
        // floored at 0. For example, level 21 gives 2 + 2 = 4, level 13 gives 0 + 2 = 2, level 12
        // gives -1 + 2 = 1, and level 1 gives -4 + 2 = -2, which becomes 0.
        int curCatLevel = curCatData.Level;
        int skillCnt = (curCatLevel - 15) / 3 + 2;
        if (skillCnt < 0)
        {
            skillCnt = 0;
        }
        return skillCnt;
    }
    public void OnClickShop()
    {
        HideMasterTrans(false);
        downPanel.localPosition = downPanelOrgPos;
        // On the skill tab the shop button learns a skill. The confirmation opens only while
        // capacity exceeds the number of skills held; otherwise a refusal message shows.
        if (curCheckType == BattleUiCheckType.CUR_CHECK_TYPE_SKILL)
        {
            int curSKillCnt = curCatData.battleData.skills.Count;
            if (GetNowSkillCnt()>curSKillCnt)
            {
                MsgConfirmUI.i.Alert(true, new OkFunction(StudySkill), null, "10296");
            }
            else
            {
                MsgConfirmUI.i.Alert("10297");
            }
        }
        else if (curCheckType == BattleUiCheckType.CUR_CHECK_TYPE_ITEM)
        {
            // Item shop: drop the bag list, mark shop as pressed and bag as released, clear every
            // tab highlight and hide recycle before InitShop fills the list.
            onShop = true;
            DestroyOrgListObject();
            tf_Shop.GetComponentInChildren<UISprite>().spriteName = "shopdown";
            UISprite tfBag = tf_Bag.GetComponentInChildren<UISprite>();
            if (tfBag != null)
            {
                tfBag.spriteName = "storage";
            }
            tf_Equip.spriteName = "tap1";
            tf_Skill.spriteName = "tap1";
            tf_Ralation.spriteName = "tap1";
            tf_Other.spriteName = "tap1";
            NGUITools.SetActive(tf_Recover.gameObject, false);
            curCheckType = BattleUiCheckType.CUR_CHECK_TYPE_ITEM;
            InitShop(BattleUiCheckType.CUR_CHECK_TYPE_ITEM);
            Tool.NGUIActive(false, txtSkillCnt.gameObject);
        }
        else if (curCheckType == BattleUiCheckType.CUR_CHECK_TYPE_EQUIPMENT)
        {
            // Equipment shop: same button changes as the item shop, except curCheckType is not
            // reassigned.
            onShop = true;
            DestroyOrgListObject();
            tf_Shop.GetComponentInChildren<UISprite>().spriteName = "shopdown";
            UISprite tfBag = tf_Bag.GetComponentInChildren<UISprite>();
            if (tfBag != null)
            {
                tfBag.spriteName = "storage";
            }
            tf_Equip.spriteName = "tap1";
            tf_Skill.spriteName = "tap1";
            tf_Ralation.spriteName = "tap1";
            tf_Other.spriteName = "tap1";
            NGUITools.SetActive(tf_Recover.gameObject, false);
            InitShop(BattleUiCheckType.CUR_CHECK_TYPE_EQUIPMENT);
            Tool.NGUIActive(false, txtSkillCnt.gameObject);
        }
    }
    public void RequireXiaodiInfo(int dogId, string brother,string xiaodi)
    {
        // A request is sent when BattleUI.jsonDict has no entry for the dog, or has one whose
        // cached servant data is empty. A non-empty cache is drawn at once. A missing GameData or
        // a null servant dictionary returns with neither drawing nor request.
        bool needRequest = false;
        if (BattleUI.jsonDict.ContainsKey(dogId))
        {
            GameData gd = DataFactory.GetGameData(DataFactory.MyUserId, dogId);
            if (gd == null)
            {
                return;
            }
            ServantData sd = gd.battleData.servantData;
            Dictionary<CatID, GameData> dict = sd.servantGameData;
            if(dict == null)
            {
                return;
            }
            if (dict.Count <= 0)
            {
                needRequest = true;
            }
            else
            {
                FreshRelationUI(dict);
            }
        }
        else
        {
            needRequest = true;
        }
        if (needRequest)
        {
            // Message "17" carries alternating field names and values: dog id, master string and
            // servant list.
            GameUtils.SendMsg("battlemsg", "17", new object[]
                { 
                    "dog_id" ,dogId,
                    "servant_mater",brother,
                    "servant_xiaodi",xiaodi
                });
        }
    }
    private void StudySkill(object obj)
    {
        // Called from the confirmation's OK callback. It sends message "16" with the dog id,
        // redraws the skill list from the data currently held if the skill tab is still open, and
        // records one learned skill for the task system.
        GameUtils.SendMsg("battlemsg", "16", new object[] { "dog_id" ,curCatData.dogId});
        if (curCheckType == BattleUiCheckType.CUR_CHECK_TYPE_SKILL)
        {
            FreshSkillUI();
        }
        TaskManager.TaskExecute(TaskCons.TaskEvent.BattleLearnOneSkill, 1);
    }

    public void OnClickDown()
    {
        // Scroll the photo list by simulating a press, a 50-unit downward drag and a release. The
        // "1" variants use 150 units, three times as far, and the Up variants drag upward.
        leftDragCamera.Press(true);
        leftDragCamera.Drag(new Vector2(0, -50));
        leftDragCamera.Press(false);
    }
    public void OnClickDown1()
    {
        leftDragCamera.Press(true);
        leftDragCamera.Drag(new Vector2(0, -150));
        leftDragCamera.Press(false);
    }
    public void OnClickUp()
    {
        leftDragCamera.Press(true);
        leftDragCamera.Drag(new Vector2(0, 50));
        leftDragCamera.Press(false);
    }
    public void OnClickUp1()
    {
        leftDragCamera.Press(true);
        leftDragCamera.Drag(new Vector2(0, 150));
        leftDragCamera.Press(false);
    }

    #region 回收物品
    /// <summary>
    /// 回收物品
    /// </summary>
    /// <param name="go"></param>

    public void OnClickRecovery(GameObject go)
    {
        Debug.Log("[ CatShopUI.OnClickBack ] : gameObject.name : " + go.name);
        // Each click flips recycle mode. Active items in the lower list show or hide their back
        // button to match.
        backing = !backing;
        for (int i = 0; i < downPanel.childCount; i++)
        {
            Transform childItem = downPanel.GetChild(i);
            if (childItem.gameObject.active)
            {
                BattleBeforeBaseItem shopItem = childItem.GetComponent<BattleBeforeBaseItem>();
                shopItem.ShowBtnBack(backing);
            }
        }
        // Leaving recycle mode commits the pending sales through BagMgr.
        if (!backing)
        {
            // 同步list
            BagMgr.i.CommitSale();
        }
    }
    #endregion
    /// <summary>
    /// 关闭tips后执行
    /// </summary>
    public void OnCloseTipsEvent()
    {
        // Closing a tip deselects the item it belonged to and resets FactoryBeforeItem's selection
        // state.
        if ((bool)FactoryBeforeItem.i.baseitem)
        {
            FactoryBeforeItem.i.baseitem.Selected(false);
        }
        FactoryBeforeItem.i.Init();
    }

    #region 左侧列表
    public void InitOldSelectIcon()
    {
        if (tempGo != null)
        {
            tempGo.GetComponentInChildren<UISprite>().spriteName = "unselect1";
        }
    }
    public void OnClickEquiped(GameObject go)
    {
        
        // Remove any popup from a previous slot click and deselect its item before handling this
        // click.
        if (FactoryBeforeItem.i.dataob)
        {
            Destroy(FactoryBeforeItem.i.dataob);
            FactoryBeforeItem.i.dataob = null;
            if (FactoryBeforeItem.i.baseitem != null)
            {
                FactoryBeforeItem.i.baseitem.Selected(false);
            }
            
        }
        // Outside the skill tab, a slot whose icon material is null is empty, because SetMaterial
        // clears all six and only equipped slots receive a material, so clicking it does nothing.
        if (curCheckType != BattleUiCheckType.CUR_CHECK_TYPE_SKILL && go.GetComponentInChildren<UITexture>().material == null)
        {
            return;
        }
        InitOldSelectIcon();
        if (curCheckType == BattleUiCheckType.CUR_CHECK_TYPE_SKILL)
        {
            // On the skill tab, IsHaveEquipSkill decides instead; for a locked right-hand field it
            // also starts the unlock purchase.
            if (!IsHaveEquipSkill(ref go))
            {
                return;
            }
            if (FactoryBeforeItem.i.dataob == null)
            {
                // The skill popup is parented to the clicked slot on the NGUI layer and offset 12
                // units to the left.
                item = Instantiate(skillPrefab) as GameObject;
                BattleSkill.i.txt_Check.gameObject.layer = NGUILayer;
                BattleSkill.i.txt_Equip.gameObject.layer = NGUILayer;
                BattleSkill.i.bg_Check.gameObject.layer = NGUILayer;
                BattleSkill.i.bg_Equip.gameObject.layer = NGUILayer;
                item.transform.parent = go.transform;
                item.gameObject.layer = NGUILayer;
                item.transform.localPosition = new Vector3(-12, 0, 0); 
                BattleSkill.i.SetDisboardText();
            }

        }
        else
        {
            if (FactoryBeforeItem.i.dataob == null)
            {
                // The equipment popup is parented the same way, offset to (90, -19, 0) from the
                // slot.
                item = Instantiate(tf_Equip_Prefab) as GameObject;
                item.transform.parent = go.transform;
                item.gameObject.layer = NGUILayer;
                BattleEquip.i.txt_Check.gameObject.layer = NGUILayer;
                BattleEquip.i.txt_Equip.gameObject.layer = NGUILayer;
                BattleEquip.i.bg_Check.gameObject.layer = NGUILayer;
                BattleEquip.i.bg_Equip.gameObject.layer = NGUILayer;
                item.transform.localPosition = new Vector3(90, -19, 0); 
                BattleEquip.i.SetDisboardText();
            }
            
        }

        go.GetComponentInChildren<UISprite>().spriteName = "select1";
        // Map the clicked slot by its index in tagObject to both a skill field and an equipment
        // index.
        if (go == tagObject[0].gameObject)
        {
            skillFieId = SkillField.LeftTop;
            equipId = EquimentIdx.Weapon;
        }
        else if (go == tagObject[1].gameObject)
        {
            skillFieId = SkillField.LeftMid;
            equipId = EquimentIdx.Shield;
        }
        else if (go == tagObject[2].gameObject)
        {
            skillFieId = SkillField.LeftBtm;
            equipId = EquimentIdx.Necklace;
        }
        else if (go == tagObject[3].gameObject)
        {
            skillFieId = SkillField.RightTop;
            equipId = EquimentIdx.Clothes;
        }
        else if (go == tagObject[4].gameObject)
        {
            skillFieId = SkillField.RightMid;
            equipId = EquimentIdx.Shoes;
        }
        else if (go == tagObject[5].gameObject)
        {
            skillFieId = SkillField.RightBtm;
            equipId = EquimentIdx.Cuff;
        }
        // Reset the popup's local rotation and scale after reparenting, and remember it in
        // FactoryBeforeItem so the next slot click destroys it.
        item.transform.localEulerAngles = Vector3.zero;
        item.transform.localScale = Vector3.one;
        tempGo = go;
        FactoryBeforeItem.i.dataob = item;
    }
    public void ClickSkillField(string msg, SkillField field)
    {
        UserData myUserData = DataFactory.MyUserData;
        // 点击空白技能框
        string boneStr;
        // Field price entry: the bone count shown in the confirmation and the dog level needed to
        // unlock.
        SkillFiledBuyCondiion skillFrame = BattleDataCons.SkillFieldPrice[field];
        boneStr = skillFrame.bone.ToString();
        // 还没解锁
        if (!curCatData.battleData.selectSkills[field].isUnLock)
        {
            // 判斷能否購買
            int level = curCatData.Level;
            // Only locked fields continue to the purchase check. Buying needs dog level >= the
            // field's level and allRMB >= its bone price. For example, a level 20 dog fails
            // against a field needing level 25 even with enough bones, and the notice shows both
            // the required level and the price.
            int curLevel = BattleDataCons.SkillFieldPrice[field].level;
            int allRmb = myUserData.allRMB;
            int price = BattleDataCons.SkillFieldPrice[field].bone;
            if (level < curLevel || allRmb < price)
            {
                string err = LocalLang.Battle.poor_bone_or_level;
                err= string.Format(err, BattleDataCons.SkillFieldPrice[field].level,//骨头不够
                                    BattleDataCons.SkillFieldPrice[field].bone
                                    );
                NoticeUi.iNote(err);
                return;
            }
            // 狗狗等級要達到解鎖等級 也要有足夠的骨頭
            // 其他部分請求伺服器購買
            object[] vals = new object[3];
            // Request payload: owner user id, dog id, and the field's enum value as the slot
            // index.
            vals[0] = curCatData.UserId;
            vals[1] = curCatData.dogId;
            //技能栏前端下标是1 - 6
            vals[2] = (int)field;
            // The OK callback sends the purchase request to the server; cancel does nothing. msg
            // selects the dialog text and boneStr fills in the price.
            MsgConfirmUI.i.Alert(true,
                                (val)=>{ ClientBattleManager.i.ServerNotify(BattleCmd.ReqBuySkillField, vals);},
                                (val)=>{},
                                msg,
                                 boneStr
                                );
        }
    }
    public void OnClickDtail(GameObject go)
    {
    }
    public void InitEquip()
    {
        // Build a bag-list entry for each bag item that Equipment.IsEquipment accepts. Items the
        // factory cannot build are logged and skipped.
        GameObject go = null;
        UserBattleData userBattleData = DataFactory.MyUserData.userBattleData;
        foreach (BagItem item in userBattleData.bagList)
        {
            if (!Equipment.IsEquipment(item.sId))
            {
                continue;
            }
            go = FactoryBeforeItem.i.CreateItem(curCheckType, tf_Bag_Prefab, item);
            if (go == null)
            {
                Debug.Log("Equipnull");
                continue;
            }
            else
            {
                // Items built while recycle mode is on show their back button straight away.
                if (backing)
                {
                    BattleBeforeBaseItem shopItem = go.GetComponent<BattleBeforeBaseItem>();
                    if (shopItem != null)
                    {
                        shopItem.ShowBtnBack(backing);
                    }
                }
                equipList.Add(go);
            }
        }
        downPanel.GetComponent<YxUITable>().columns = -2;
        downPanel.GetComponent<YxUITable>().repositionNow = true;
    }
    public void InitSkill()
    {
        GameObject go = null;
        string userid = DataFactory.MyUserId;
        // Skills come from the battle data that ClientBattleManager holds for the current dog.
        // Entries with id 0 are skipped, and the rest become bag-list items.
        BattleData BattleData = ClientBattleManager.i.GetDogBattleData(userid, i.curCatData.dogId);
        foreach (Skill item in BattleData.skills)
        {
            //智能愛撫 有過量的技能會出現bid = 0的技能
            if (item.id == 0)
            {
                continue;
            }
            go = FactoryBeforeItem.i.CreateItem(curCheckType, tf_Bag_Prefab,item);
            if (go == null)
            {
                Debug.Log("skillnull");
                continue;
            }
            else
            {
                skillList.Add(go);
            }
        }
        downPanel.GetComponent<YxUITable>().columns = -2;
        downPanel.GetComponent<YxUITable>().repositionNow = true;
    }
    public void HideMasterTrans(bool show)
    {
        // Whatever show is, the master info object is destroyed and the field set to null. show
        // only sets its active state before the deferred destruction, and later calls do nothing.
        if (masterInfo != null)
        {
            NGUITools.SetActive(masterInfo.gameObject, show);
            Destroy(masterInfo.gameObject);
            masterInfo = null;
        }
    }
    public void InitRalation(JSONObject json)
    {
        // Replies that arrive after the user left the relation tab are dropped.
        if (curCheckType != BattleUiCheckType.CUR_CHECK_TYPE_RELATION)
        {
            return;
        }
        // Collect the ids to show: the master with its servant end time if this dog is a servant,
        // then every servant from GetServantList. Without any, nothing is drawn.
        Dictionary<CatID, DateTime> dict = new Dictionary<CatID, DateTime>();
        if (curCatData.battleData.servantData.IsServant)
        {
            dict[curCatData.battleData.servantData.MasterInfo] = curCatData.battleData.servantData.servantEndTM;
        }
        Dictionary<CatID, DateTime> dict1 = curCatData.battleData.servantData.GetServantList();
        foreach (KeyValuePair<CatID, DateTime> item in dict1 )
        {
            dict[item.Key] = item.Value;
        }//取得主人小弟的列表逻辑成功
        if (dict.Count <= 0)
        {
            return;
        }
        //取得具体信息
        if (!json.RecdHasKey("btdata"))
        {
            return;
        }
        // btdata maps record keys to dog records. A key may be the bare id text or the id followed
        // by "_" and a yyyy-MM-dd date.
        System.Collections.Hashtable btdata = json.GetRecd<System.Collections.Hashtable>("btdata");
        GameObject go = null;
        //取得主人的数据
        string catIdstr;
        string catIdstr2;
        string recdKey1 = null, recdKey2 = null;
        bool hasInfo;
        bool hasInfo2;
        GameData data;
        CatID masterId = curCatData.battleData.servantData.MasterInfo;
        Debug.Log(masterId.ToString());
        foreach (var item in dict.Keys)
        {
            catIdstr = item.ToString();
            catIdstr2 = catIdstr;
            catIdstr += "_";
            catIdstr += CommonUtils.GetFormatDate(dict[item],"yyyy-MM-dd");
            hasInfo = false;
            hasInfo2 = false;
            foreach (string userId in btdata.Keys)
            {
                // Key matching: the first key containing the dated string is taken, and a later
                // key is taken only if it equals that string exactly. The bare id is matched the
                // same way. For example, with keys "X_<date>_a" and "X_<date>", the exact
                // "X_<date>" wins.
                if (userId.Contains(catIdstr) && (!hasInfo || userId == catIdstr))
                {
                    hasInfo = true;
                    recdKey1 = userId;
                }
                if (userId.Contains(catIdstr2) && (!hasInfo2 || userId == catIdstr2))
                {
                   hasInfo2 = true;
                   recdKey2 = userId;
                }
            }
            if (!hasInfo && !hasInfo2)
            {
                continue;
            }
            // The dated match is preferred over the bare-id match when both exist.
            data = new GameData();
            if(hasInfo){
                UserDataAction.ParseDogData(data, (Hashtable)btdata[recdKey1]);
            }
            else if (hasInfo2)
            {
                UserDataAction.ParseDogData(data, (Hashtable)btdata[recdKey2]);
            }
            // Cache the parsed dog in servantGameData, so RequireXiaodiInfo can draw from it next
            // time without a request.
            curCatData.battleData.servantData.servantGameData[item] = data;
            Debug.Log(" : " + data.UserId + data.dogId);
            go = FactoryBeforeItem.i.CreateItem(curCheckType, tf_Bag_Prefab, data);
            if (go != null)
            {
                relationList.Add(go);
            }
        }
        // Both branches go through HideMasterTrans, which leaves masterInfo destroyed.
        if (!curCatData.battleData.servantData.IsServant)
        {
            HideMasterTrans(false);
        }
        else
        {
            HideMasterTrans(true);
        }
    }
    public void InitRalation(Dictionary<CatID,GameData> dict)
    {
        // Cached variant: draws one item per stored GameData, with no parsing.
        if (curCheckType != BattleUiCheckType.CUR_CHECK_TYPE_RELATION)
        {
            return;
        }
        if (dict.Count <= 0)
        {
            return;
        }
        GameObject go = null;
        foreach (var item in dict.Keys)
        {
            go = FactoryBeforeItem.i.CreateItem(curCheckType, tf_Bag_Prefab, dict[item]);
            if (go != null)
            {
                relationList.Add(go);
            }
        }
        if (!curCatData.battleData.servantData.IsServant)
        {
            HideMasterTrans(false);
        }
        else
        {
            HideMasterTrans(true);
        }
    }
    public void InitOther()
    {
        GameObject go = null;

        // Keep bag items that are either battle "other" things or items Equipment allows in the
        // battle bag, and drop stacks with a count of 0.
        List<BagItem> otherList = DataFactory.MyUserData.userBattleData.bagList;
        foreach (BagItem item in otherList)
        {
            if (!ClientBattleManager.IsOtherThing(item.sId) && !Equipment.IsAddToBattleBag(item.sId))
            {
                continue;
            }
            if (0 == item.num)
            {
                continue;
            }
            go = FactoryBeforeItem.i.CreateItem(curCheckType, tf_Bag_Prefab, item);
            if (go == null)
            {
                Debug.Log("othernull");
                continue;
            }
            else
            {
                // The field otherList, not the local copy of the bag list, receives the built
                // objects, so DestroyOrgListObject can remove them later.
                this.otherList.Add(go);
                if (backing)
                {
                    BattleBeforeBaseItem shopItem = go.GetComponent<BattleBeforeBaseItem>();
                    if (shopItem != null)
                    {
                        shopItem.ShowBtnBack(backing);
                    }
                }
            }
        }
        downPanel.GetComponent<YxUITable>().columns = -2;
        downPanel.GetComponent<YxUITable>().repositionNow = true;
    }
    public void InitShop(BattleUiCheckType type)
    {
        // Skill shop has no listing here; learning goes through OnClickShop.
        if (type == BattleUiCheckType.CUR_CHECK_TYPE_SKILL)
        {
          
        }
        else if (type == BattleUiCheckType.CUR_CHECK_TYPE_EQUIPMENT)
        {
            GameObject go = null;
            // The equipment shop lists ShopMgr's entries for category 1 and the subindex derived
            // from the given item id.
            List<ShopItem> list = ShopMgr.i[1, Global.i.ItemId2SubIdx(275775488)];
            foreach (ShopItem item in list)
            {
                go = FactoryBeforeItem.i.CreateItem(BattleUiCheckType.CUR_CHECK_TYPE_SHOP, tf_Bag_Prefab, item);
                if (go != null)
                {
                    shopList.Add(go);
                }
            }
            downPanel.GetComponent<YxUITable>().columns = -2;
            downPanel.GetComponent<YxUITable>().repositionNow = true;
        }
        else if (type == BattleUiCheckType.CUR_CHECK_TYPE_ITEM)
        {
            GameObject go = null;

            List<ShopItem> list = ShopMgr.i[6, Global.i.ItemId2SubIdx(1347420160)];
            // curCheckType is the shop type only while these entries are built and returns to the
            // item type at the end.
            curCheckType = BattleUiCheckType.CUR_CHECK_TYPE_SHOP;
            foreach (ShopItem item in list)
            {
                go = FactoryBeforeItem.i.CreateItem(BattleUiCheckType.CUR_CHECK_TYPE_SHOP, tf_Bag_Prefab, item);
                if (go != null)
                {
                    shopList.Add(go);
                }
            }
            // After the category entries, each id in Equipment.battleItemIdArr adds its shop
            // entry, so one item may appear from both sources.
            foreach (string idStr in Equipment.battleItemIdArr)
            {
                ShopItem item = ShopMgr.i[idStr];

                go = FactoryBeforeItem.i.CreateItem(BattleUiCheckType.CUR_CHECK_TYPE_SHOP, tf_Bag_Prefab, item);
                if (go != null)
                {
                    shopList.Add(go);
                }
            }
            downPanel.GetComponent<YxUITable>().columns = -2;
            downPanel.GetComponent<YxUITable>().repositionNow = true;
            curCheckType = BattleUiCheckType.CUR_CHECK_TYPE_ITEM;
        }
    }
    public void FreshUI(SkillTable skillId, SkillField skillField)
    {
   
    }
    public void SetMaterial()
    {
        // Clears the icon material on all six slots; null or texture-less slots are skipped. Icon
        // drawing and the empty-slot test in OnClickEquiped both depend on this clearing.
        for (int i = 0; i < 6; i++)
        {
            if (tagObject[i] == null)
            {
                continue;
            }
            if (tagObject[i].GetComponentInChildren<UITexture>() == null)
            {
                continue;
            }
            tagObject[i].GetComponentInChildren<UITexture>().material = null;
        }
    }
    public void FreshOtherUI()
    {
        // Rebuild the item list and the attribute text for the current dog.
        DestroyOrgListObject();
        InitOther();
        UpdatePlayerInfo();
        downPanel.GetComponent<YxUITable>().columns = -2;
        downPanel.GetComponent<YxUITable>().repositionNow = true;
    }
    public void FreshRelationUI(JSONObject json)
    {
        // The dog id is read from the request that was sent. A reply for a dog other than the one
        // now selected is ignored.
        int dogId =  json.GetSend<int>("dog_id");
        if (curCatData == null || curCatData.dogId != dogId)
	    {
            return;
	    }
        InitRalation(json);
        GcItem();
        UpdatePlayerInfo();
        // The relation list is laid out with -1 columns; the bag lists use -2.
        downPanel.GetComponent<YxUITable>().columns = -1;
        downPanel.GetComponent<YxUITable>().repositionNow = true;
    }
    public void FreshRelationUI(Dictionary<CatID, GameData> dict)
    {
        // Same as the reply path, but for servant data already held in memory.
        if (curCatData == null || dict == null)
        {
            return;
        }
        InitRalation(dict);
        GcItem();
        UpdatePlayerInfo();
        downPanel.GetComponent<YxUITable>().columns = -1;
        downPanel.GetComponent<YxUITable>().repositionNow = true;
    }
    public void FreshSkillUI()
    {
        // Order matters: drop old items, build skill items, clear slot icons, remove the popup,
        // repaint skill icons, then refresh the attributes.
        DestroyOrgListObject();
        InitSkill();
        SetMaterial();
        GcItem();
        UpdateItemOrSkillBar(true);
        UpdatePlayerInfo();
        downPanel.GetComponent<YxUITable>().columns = -2;
        downPanel.GetComponent<YxUITable>().repositionNow = true;
    } 
    public void FreshEquipUI()
    {
        DestroyOrgListObject();
        // Equipment items are built only while the equipment tab is active; otherwise the list
        // stays empty and only the slot icons and attributes refresh.
        if (curCheckType == BattleUiCheckType.CUR_CHECK_TYPE_EQUIPMENT)
        {
            InitEquip();
        }
        GcItem();
        UpdateItemOrSkillBar(false);
        UpdatePlayerInfo();
        downPanel.GetComponent<YxUITable>().columns = -2;
        downPanel.GetComponent<YxUITable>().repositionNow = true;
    }
    public void SetItem()
    {
        // Destroys both popup fields without touching slot selection.
        if (item != null)
        {
            Destroy(item);
        }
        if (item1 != null)
        {
            Destroy(item1);
        }
    }
    public void GcItem()
    {
        // Removes the slot popup and puts the selected slot's sprite back to "unselect1".
        if (item != null)
        {
            Destroy(item);
        }
        if (tempGo != null)
        {
            tempGo.GetComponentInChildren<UISprite>().spriteName = "unselect1";
        }
    }
    public void GcItem1()
    {
        if (item1 != null)
        {
            Destroy(item1);
        }
        if (null != tempGo1)
        {
            tempGo1.GetComponentInChildren<BagItemEvent>().Selected(false);
        }
    }
	#endregion
    #region 右侧列表
    public void UpdateDogViewCamera(GameData gd)
    {
        // No cached preview dog means the camera stays where it is.
        Transform dogTrans = null;
        if (ClientBattleManager.i.dogTransDic.ContainsKey(gd))
        {
            dogTrans = ClientBattleManager.i.dogTransDic[gd];
        }
        if (dogTrans == null)
        {
            return;
        }
        // Camera sits 200 units along the dog's forward axis and 80 up. For example, a dog at
        // (10000,10000,10000) facing +z with up +y puts it at (10000,10080,10200) looking back at
        // the dog.
        Vector3 dogPos = dogTrans.transform.localPosition
            + dogTrans.transform.forward * 200
            + dogTrans.transform.up * 80;
        dogCamera.transform.localPosition = dogPos;
        dogCamera.LookAt(dogTrans.localPosition);
    }

    public void OnClickCatPhoto(GameObject go)
    {
        
        // Selection moves to the clicked photo even when it shows the same dog; the rebuild below
        // runs only for a different dog id.
        if (null != tempPhotoObject)
        {
            tempPhotoObject.GetComponent<PhotoItem>().Selected(false);
        }
        curCatData = go.GetComponent<PhotoItem>().curCatData;
        go.GetComponent<PhotoItem>().Selected(true);
        tempPhotoObject = go;
        if (curCatData.dogId == oldCatData.dogId)
        {
            return;
        }
        oldCatData = curCatData;
        // Refresh the attributes and rebuild the list for the active tab. The relation tab is
        // re-entered through its handler so new servant data is fetched or drawn.
        BattleData BattleData = ClientBattleManager.i.GetDogBattleData(DataFactory.MyUserId,curCatData.dogId);
        FreshDes(BattleData);
        DestroyOrgListObject();

        if (curCheckType == BattleUiCheckType.CUR_CHECK_TYPE_EQUIPMENT)
        {
            FreshEquipUI();
        }
        else if (curCheckType == BattleUiCheckType.CUR_CHECK_TYPE_SKILL)
        {
            FreshSkillUI();
        }
        else if (curCheckType == BattleUiCheckType.CUR_CHECK_TYPE_RELATION)
        {
            tf_Ralation.spriteName = "tap1";
            OnClickMenuRalation();
        }
        else
        {
            FreshOtherUI();
        }
        // The old preview dog is destroyed and a new one built, so the new dog still has its
        // BattleAI component for the greeting animation.
        DestroyAllBattleViewDog();
        BldBattleViewDog(curCatData);
        PlayViewCatClickedAnm();
        UpdateDogViewCamera(curCatData);

    }
    /// <summary>
    /// 展示狗的握手动画
    /// </summary>
    public void PlayViewCatClickedAnm()
    {
        // Needs a dogTransDic entry for curCatData, otherwise the index throws.
        BattleAI ba = ClientBattleManager.i.dogTransDic[curCatData].GetComponent<BattleAI>();
        if (ba != null)
        {
            // Chain: shakehandL once, then sitBark, then the looping stand. Each step checks the
            // component still exists.
            StartCoroutine(ba.PlayPreAnim("shakehandL", WrapMode.Once, 1,
                (param) =>
                {
                    if (null != ba)
                    {
                        StartCoroutine(ba.PlayPreAnim("sitBark", WrapMode.Loop, 1,
                               (param1) =>
                                {
                                    if (ba != null)
                                    {
                                        ba.PlayAnim("stand", WrapMode.Loop);
                                        // Destroying the BattleAI component, not the dog, ends the
                                        // sequence; this preview dog plays no further greetings.
                                        Destroy(ba);
                                    }

                                }, null, true));
                    }
                },
                null,true
                ));
        }

    }
    public void FreshDes(BattleData battleData)
    {
        // Six "label: value" lines from the attribute values, with no newline after the last one.
        string text = LocalLang.Battle.Battle_HP + ": " + battleData.GetAttrSubValues(BattleDataAttrIdx.HP) + "\n";
        text += LocalLang.Battle.Battle_Strength + ": " + battleData.GetAttrSubValues(BattleDataAttrIdx.Strength) + "\n";
        text += LocalLang.Battle.Battle_Agile + ": " + battleData.GetAttrSubValues(BattleDataAttrIdx.Agile) + "\n";
        text += LocalLang.Battle.Battle_Stamina + ": " + battleData.GetAttrSubValues(BattleDataAttrIdx.Stamina) + "\n";
        text += LocalLang.Battle.Battle_Damage + ": " + battleData.GetAttrSubValues(BattleDataAttrIdx.Damage) + "\n";
        text += LocalLang.Battle.Battle_Defence + ": " + battleData.GetAttrSubValues(BattleDataAttrIdx.Defence);
        txt_Des.text = text;
    }

    /// <summary>
    /// 清除列表中物体
    /// </summary>
    private void DestroyOrgListObject()
    {
        // Empties all five list collections. Each object is unparented first because Destroy only
        // takes effect at the end of the frame, so the lower panel stops holding it at once and a
        // reposition in the same frame skips it.
        if (skillList != null)
        {
            foreach (GameObject item in skillList)
            {
                if (null != item)
                {
                    item.transform.parent = null;
                    Destroy(item);
                }
            }
            skillList.Clear();
        }
        if (equipList != null)
        {
            foreach (GameObject item in equipList)
            {
                if (null != item)
                {
                    item.transform.parent = null;
                    Destroy(item);
                }
            }
            equipList.Clear();
        }
        if (relationList != null)
        {
            foreach (GameObject item in relationList)
            {
                if (null != item)
                {
                    item.transform.parent = null;
                    Destroy(item);
                }
            }
            relationList.Clear();
        }
        if (otherList != null)
        {
            foreach (GameObject item in otherList)
            {
                if (null != item)
                {
                    item.transform.parent = null;
                    Destroy(item);
                }
            }
            otherList.Clear();
        }
        if (shopList != null)
        {
            foreach (GameObject item in shopList)
            {
                if (null != item)
                {
                    item.transform.parent = null;
                    Destroy(item);
                }
            }
            shopList.Clear();
        }
    }
    public void UpdateItemOrSkillBar(bool isEquip)
    {
        // Slots are cleared first, so a slot with nothing in the data keeps no icon from earlier.
        // A false argument paints equipment icons and true paints skill icons.
        SetMaterial();
        Material mat;
        if (!isEquip)
        {
            string userId = DataFactory.MyUserId;
            BattleData BattleData = ClientBattleManager.i.GetDogBattleData(userId,curCatData.dogId);
            foreach (KeyValuePair<EquimentIdx, Equipment> item in BattleData.eqmpts)
            {
                if (item.Value == null)
                {
                    continue;
                }
                // Each slot gets its own copy of IconMat, so loading one icon texture does not
                // change the others.
                mat = Instantiate(IconMat) as Material;
                string key = ResourceData.GetResourceKey(item.Value.id, ResourceType.icon);
                string url = string.Empty;
                int version = 1;
                // The URL and version come from LoadMgr's resource table, falling back to
                // "icon/<id>.png" with version 1.
                if (LoadMgr.i.ResourceDic.ContainsKey(key))
                {
                    url = LoadMgr.i.ResourceDic[key].URL;
                    version = LoadMgr.i.ResourceDic[key].version;
                }
                else
                {
                    url = "icon/" + item.Value.id + ".png";
                    version = 1;
                }
                switch (item.Key)
                {
                    case EquimentIdx.Weapon:
                        tagObject[0].GetComponentInChildren<UITexture>().material = mat;
                        // The texture loads asynchronously. The callback finds the slot through
                        // param and sets the texture on whatever material that slot holds when
                        // loading ends.
                        Store.i.GetRes<Texture>(url, version, (path, obj, param) =>
                        {
                            ((Transform)param).GetComponentInChildren<UITexture>().material.mainTexture = obj as Texture;
                        }, tagObject[0]);
                        break;
                    case EquimentIdx.Shield:
                        tagObject[1].GetComponentInChildren<UITexture>().material = mat;
                        Store.i.GetRes<Texture>(url, version, (path, obj, param) =>
                        {
                            ((Transform)param).GetComponentInChildren<UITexture>().material.mainTexture = obj as Texture;
                        }, tagObject[1]);
                        break;
                    case EquimentIdx.Necklace:
                        tagObject[2].GetComponentInChildren<UITexture>().material = mat;
                        Store.i.GetRes<Texture>(url, version, (path, obj, param) =>
                        {
                            ((Transform)param).GetComponentInChildren<UITexture>().material.mainTexture = obj as Texture;
                        }, tagObject[2]);
                        break;
                    case EquimentIdx.Clothes:
                        tagObject[3].GetComponentInChildren<UITexture>().material = mat;
                        Store.i.GetRes<Texture>(url, version, (path, obj, param) =>
                        {
                            ((Transform)param).GetComponentInChildren<UITexture>().material.mainTexture = obj as Texture;
                        }, tagObject[3]);
                        break;
                    case EquimentIdx.Shoes:
                        tagObject[4].GetComponentInChildren<UITexture>().material = mat;
                        Store.i.GetRes<Texture>(url, version, (path, obj, param) =>
                        {
                            ((Transform)param).GetComponentInChildren<UITexture>().material.mainTexture = obj as Texture;
                        }, tagObject[4]);
                        break;
                    case EquimentIdx.Cuff:
                        tagObject[5].GetComponentInChildren<UITexture>().material = mat;
                        Store.i.GetRes<Texture>(url, version, (path, obj, param) =>
                        {
                            ((Transform)param).GetComponentInChildren<UITexture>().material.mainTexture = obj as Texture;
                        }, tagObject[5]);
                        break;
                    default:
                        break;
                }
            }
        }
        else
        {
            string userId = DataFactory.MyUserId;
            BattleData BattleData = ClientBattleManager.i.GetDogBattleData(userId,curCatData.dogId);
            foreach (KeyValuePair<SkillField, SkillFieldInfo> item in BattleData.selectSkills)
            {
                // None and Last are not real fields.
                if (item.Key == SkillField.None || item.Key == SkillField.Last)
                {
                    continue;
                }
                if (!item.Value.isUnLock)
                {
                    // Locked fields show "skill_lock" on Tag[value - 1], so fields with values 1
                    // to 6 map to tags 0 to 5.
                    int idx = (int)item.Key - 1;
                    Tag[idx].spriteName = "skill_lock";
                    
                    continue;
                }
                if (item.Value.skill == null)
                {
                    continue;
                }
                // Unlocked fields with a skill get an icon, from the resource table or
                // "battle/Textures/skill/<id>.png".
                mat = Instantiate(IconMat) as Material;
                string key = ResourceData.GetResourceKey(item.Value.skill.id.ToString(), ResourceType.skillIcon);
                string url = string.Empty;
                int version = 1;
                if (LoadMgr.i.ResourceDic.ContainsKey(key))
                {
                    url = LoadMgr.i.ResourceDic[key].URL;
                    version = LoadMgr.i.ResourceDic[key].version;
                }
                else
                {
                    url = "battle/Textures/skill/" + item.Value.skill.id +".png";
                    version = 1;
                }
                switch (item.Key)
	            {
                    case SkillField.LeftTop:
                        tagObject[0].GetComponentInChildren<UITexture>().material = mat;
			            Store.i.GetRes<Texture>(url, version, (path, obj, param) =>
                        {
                            ((Transform)param).GetComponentInChildren<UITexture>().material.mainTexture = obj as Texture;
                        }, tagObject[0]);
			             break;
                    case SkillField.LeftMid:
                        tagObject[1].GetComponentInChildren<UITexture>().material = mat;
			            Store.i.GetRes<Texture>(url, version, (path, obj, param) =>
                        {
                            ((Transform)param).GetComponentInChildren<UITexture>().material.mainTexture = obj as Texture;
                        }, tagObject[1]);
			             break;
                    case SkillField.LeftBtm:
                        tagObject[2].GetComponentInChildren<UITexture>().material = mat;
			            Store.i.GetRes<Texture>(url, version, (path, obj, param) =>
                        {
                            ((Transform)param).GetComponentInChildren<UITexture>().material.mainTexture = obj as Texture;
                        }, tagObject[2]);
			             break;
                    case SkillField.RightTop:
                        tagObject[3].GetComponentInChildren<UITexture>().material = mat;
			            Store.i.GetRes<Texture>(url, version, (path, obj, param) =>
                        {
                            ((Transform)param).GetComponentInChildren<UITexture>().material.mainTexture = obj as Texture;
                        }, tagObject[3]);
			             break;
                    case SkillField.RightMid:
                        tagObject[4].GetComponentInChildren<UITexture>().material = mat;
			            Store.i.GetRes<Texture>(url, version, (path, obj, param) =>
                        {
                            ((Transform)param).GetComponentInChildren<UITexture>().material.mainTexture = obj as Texture;
                        }, tagObject[4]);
			             break;
                    case SkillField.RightBtm:
                        tagObject[5].GetComponentInChildren<UITexture>().material = mat;
			            Store.i.GetRes<Texture>(url, version, (path, obj, param) =>
                        {
                            ((Transform)param).GetComponentInChildren<UITexture>().material.mainTexture = obj as Texture;
                        }, tagObject[5]);
			             break;
		        }
            }
        }
    }
    public void ChangeBarIsEquipOrSkill(bool isEquip)
    {
        // false sets the six equipment tag sprites in slot order; true sets "skill" on all six.
        if (!isEquip)
        {
            Tag[0].spriteName = "wuqiTag";
            Tag[1].spriteName = "tag2";
            Tag[2].spriteName = "xianglianTag";
            Tag[3].spriteName = "clothTag";
            Tag[4].spriteName = "shoeTag";
            Tag[5].spriteName = "tag1";
        }
        else
        {
            for (int i = 0; i < 6; i++)
            {
                Tag[i].spriteName = "skill";
            }
        }
    }
    // 更新玩家信息
    public void UpdatePlayerInfo()
    {
        // 获得战斗中数据
        BattleData BattleData = ClientBattleManager.i.GetDogBattleData(DataFactory.MyUserId,curCatData.dogId);
        // Reread the current dog's battle data so equip and skill changes show in the attributes.
        FreshDes(BattleData);
    }
    public bool IsHaveEquipSkill(ref GameObject go)
    {
        // Slots 0 to 2 only need an icon material. Slots 3 to 5 must also be unlocked, and a
        // locked one opens the purchase prompt instead. An object that is none of the six returns
        // false.
        if (go == tagObject[0].gameObject)/****装备 与技能 刷新时候会有不同的回调***/
        {
            if (go.GetComponentInChildren<UITexture>().material == null)
            {
                return false;
            }
        }
        else if (go == tagObject[1].gameObject)/****装备 与技能 刷新时候会有不同的回调***/
        {
            if (go.GetComponentInChildren<UITexture>().material == null)
            {
                return false;
            }
        }
        else if (go == tagObject[2].gameObject)/****装备 与技能 刷新时候会有不同的回调***/
        {
            if (go.GetComponentInChildren<UITexture>().material == null)
            {
                return false;
            }
        }
        else if (go == tagObject[3].gameObject)/****装备 与技能 刷新时候会有不同的回调***/
        {
            if (! curCatData.battleData.selectSkills[SkillField.RightTop].isUnLock)
            {
                //技能栏解锁没解锁的要跳转提示
                ClickSkillField("10307", SkillField.RightTop);
                return false;
            }
            if (go.GetComponentInChildren<UITexture>().material == null)
            {
                return false;
            }
        }
        else if (go == tagObject[4].gameObject)/****装备 与技能 刷新时候会有不同的回调***/
        {
                 if (!curCatData.battleData.selectSkills[SkillField.RightMid].isUnLock)
                {
                //技能栏解锁没解锁的要跳转提示
                    ClickSkillField("10307", SkillField.RightMid);
                    return false;
                }
            if (go.GetComponentInChildren<UITexture>().material == null)
            {
                return false;
            }
        }
        else if (go == tagObject[5].gameObject)/****装备 与技能 刷新时候会有不同的回调***/
        {
                 if (!curCatData.battleData.selectSkills[SkillField.RightBtm].isUnLock)
                {
                    //技能栏解锁没解锁的要跳转提示
                     ClickSkillField("10307", SkillField.RightBtm);
                     return false;
                }
            if (go.GetComponentInChildren<UITexture>().material == null)
            {
                return false;
            }
        }
        else
        {
            return false;
        }
        return true;
    }
    public void OnDrop()
    {
        // Handles a drop onto this screen: an item dragged from a slot is taken off.
        if (i.curDragItem == null)
        {
            return;
        }
        string userId = DataFactory.MyUserId;
        GameData gd = i.curCatData;
        if (i.curCheckType == BattleUiCheckType.CUR_CHECK_TYPE_EQUIPMENT)
        {
            if (i.curDragItem != null)
            {
                // On the equipment tab only a BagItem is accepted; any other type returns and
                // leaves the drag state set.
                if (i.curDragItem.GetType() != typeof(BagItem))
                {
                    return;
                }
                BagItem item = (BagItem)i.curDragItem;
                if (item == null)
                {
                    return;
                }
                Debug.Log("dragFromBag : " + dragFromBag);
                if (!dragFromBag)	//装备u栏
                {
                    // Drag came from an equipment slot. On success the selected bag entry is
                    // deselected, marked chosen, its tag hidden and recorded under the equipment
                    // type. The bar, attributes and list are redrawn either way.
                    if (ClientBattleManager.i.TakeOffEquipment(userId,
               i.curCatData.dogId, item))	//填重
                    {
                        if(FactoryBeforeItem.i.baseitem)
                        {
                            FactoryBeforeItem.i.baseitem.Selected(false);
                            FactoryBeforeItem.i.baseitem.SetChoice(true);
                            FactoryBeforeItem.i.baseitem.HideTag(true);
                            i.bagItemLis[item.equipment.type] = FactoryBeforeItem.i.baseitem;
                        }
                    }
                    i.UpdateItemOrSkillBar(false);
                    i.UpdatePlayerInfo();
                    FactoryBeforeItem.i.Init();
                    i.FreshEquipUI();
                }
                // Reset all drag state after handling, whether or not anything was taken off.
                dragFromBag = false;
                i.curDragItem = null;
                uiCursor.Clear();
                BattleSkillField.dragFromSkillField = false;
            }
        }
        else if (i.curCheckType == BattleUiCheckType.CUR_CHECK_TYPE_SKILL)
        {
            // On the skill tab only a Skill is accepted. Its id and current field are passed to
            // TakeOffSkill.
            if (i.curDragItem.GetType() != typeof(Skill))
            {
                return;
            }
            Skill item = (Skill)i.curDragItem;
            if (item == null)
            {
                return;
            }
            SkillTable skillId = item.id;
            SkillField skillField = item.equipmentField;
            if (!dragFromBag)//技能格子
            {
                // TakeOffSkill's result is not checked, so the bag entry and list refresh always
                // follow.
                ClientBattleManager.i.TakeOffSkill(userId, gd.dogId, skillId, skillField);
                if ((bool)FactoryBeforeItem.i.baseitem)
                {
                    FactoryBeforeItem.i.baseitem.Selected(false);
                    FactoryBeforeItem.i.baseitem.SetChoice(true);
                    FactoryBeforeItem.i.baseitem.HideTag(true);
                }
                //填重new
                i.bagSkillLis[skillField] = FactoryBeforeItem.i.baseitem;
                // The selected entry is read above before FactoryBeforeItem.Init resets the
                // selection.
                FactoryBeforeItem.i.Init();
                i.UpdatePlayerInfo();
                i.UpdateItemOrSkillBar(true);
                i.FreshSkillUI();//刷新技能栏
            }
            dragFromBag = false;
            i.curDragItem = null;
            BattleSkillField.dragFromSkillField = false;
            uiCursor.Clear();
        }
    }
    private void OnPress(bool isPressed)
    {
        // Releasing a press over this screen cancels both drag flags and clears the cursor, so a
        // drag released outside a drop target leaves no state behind.
        if (!isPressed)
        {
            i.dragFromBag = false;
            BattleSkillField.dragFromSkillField = false;
            uiCursor.Clear();
        }
    }
	#endregion
    #endregion

}

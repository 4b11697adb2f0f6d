/*
 * A shop or bag grid cell. InitUI(data, type) names the GameObject, stores the data and type, then
 * shows either a page-turn label (type -1 or 1) or item visuals (type 0). Shop items get a price,
 * a currency sprite, a lock and a VIP badge. Bag items get used and bag marks plus either a stack
 * count or a progress bar. The icon loads asynchronously into this cell's own material copy, which
 * Awake creates, so Awake must run before InitUI. Press, drag and scroll go to a UIDraggableCamera
 * so the list scrolls, and when CatShopUI.nowSltType is 1 an upward drag places the item into the
 * scene.
 */
using UnityEngine;


/* 此脚本为商品子项预制件对应脚本 */
// 此脚本功能：
//  负责初始化ui及处理相关逻辑该子项

public class GoodsItemAttr : IgnoreTimeScale 
{
	//隐藏于商店物品子项
	[HideInInspector]
	[SerializeField] private Component target;


    /// <summary>
    /// Set once an upward drag has placed the item, so later drag events move the placed object
    /// instead of placing it again. OnRelease and InitItemUI clear it.
    /// </summary>
    public bool isDraggled = false;                     //是否已被取走
    /// <summary>
    /// InitUI does nothing for any value other than -1, 0 or 1.
    /// </summary>
    public int type;                                  // 0,用于加载物品 -1/1,用于加载翻页按钮
    public Transform t_itemParent;                     // 物品所必须的脚本挂载点
    public Transform tfMoney;                       // 价格挂载点
    public Transform t_pageParent;                     // 页标记所必须的脚本挂载点
    public Transform t_selectedbg;                     // 物品选中的灰色底图挂载点
    public Transform t_bg;                            // 加载物品底图的挂载点
    public TextMesh txt_page;                        // 翻页文字
    public TextMesh txt_money;                       // 商品价格
    public UISprite spriteTag;                       // 价格前钱币标识
    public Transform btnBack;                        // 仓库回收按钮
    public Transform tfLock;                         // 加锁标记
    public Transform tfUsed;                         // 使用中标记
    public UITexture uiVIP;
    public YxProgress yxProgress;                      // 品质条

    public Transform bag;                           // 背包标记

    public UITexture goodsTexture;                   // 加载商品图片的挂载点
    public BaseItem data;                            // 商城物品数据结构体
    public Material mat;
    public UIDraggableCamera draggableCamera;
    public TextMesh itemNum;

    //钱币标识
    public const string SPRITE_NAME_BONES = "bone";
    public const string SPRITE_NAME_COIN = "coin";
    public const string SPRITE_NAME_RMB = "money";
    public const string SPRITE_NAME_Q_DOT = "q_dot";

    /// <summary>
    /// Base icon size, multiplied by the item's iconScale. For example, iconScale 1.5 gives (121.5,
    /// 121.5, 1.5), so z is scaled as well.
    /// </summary>
    private Vector3 initScale = new Vector3(81, 81, 1);
	
	/// <summary>
	/// The drag camera comes from the serialized target, which gets one added if it has none.
	/// Without a target, the nearest one in the parents is used.
	/// </summary>
	void Awake () {
		if (target != null)
		{
			if (draggableCamera == null)
			{
				draggableCamera = target.GetComponent<UIDraggableCamera>();
				
				if (draggableCamera == null)
                {
                    draggableCamera = target.gameObject.AddComponent<UIDraggableCamera>();
                }
			}
			target = null;
		}
		else if (draggableCamera == null)
        {
            draggableCamera = NGUITools.FindInParents<UIDraggableCamera>(gameObject);
        }

        // Each cell gets its own material copy, so setting mainTexture later changes only this
        // cell's icon. Without the copy, every cell sharing mat would show the last loaded icon.
        goodsTexture.material = Instantiate(mat) as Material;
        uiVIP.material = Instantiate(mat) as Material;

        itemNum.text = string.Empty;
        NGUITools.SetActive(itemNum.gameObject, false);
    }

    // 形象字体初始化
    private void InitFont()
    {
        txt_page.font = Global.i.nFont;
        txt_page.renderer.material = Global.i.nFontMat;

        txt_money.font = Global.i.nFont;
        txt_money.renderer.material = Global.i.nFontMat;

        itemNum.font = Global.i.nFont;
        itemNum.renderer.material = Global.i.nFontMat;

        itemNum.text = string.Empty;
        NGUITools.SetActive(itemNum.gameObject, false);
    }

    //商城创建子项时需初始化、
    // 背包创建子项时需初始化
    // 初始化ui
    public void InitUI(BaseItem data, int type)
    {
        // Other BaseItem subtypes keep the current GameObject name.
        if (data is BagItem)
        {
            name = (data as BagItem).key;
        }
        else if (data is ShopItem)
        {
            name = (data as ShopItem).sId;
        }
        // Data and type must be stored first, because InitUI() reads both fields.
        SetDataAndType(data, type);
        InitUI();
    }

	// 背包创建子项时需初始化
	//  初始化ui
    public void InitUI() 
	{
		switch(type) 
		{
			case -1:
                NGUITools.SetActive(t_itemParent.gameObject, false);
                NGUITools.SetActive(t_pageParent.gameObject, true);
                NGUITools.SetActive(t_selectedbg.gameObject, false);
                txt_page.text = LocalLang.PRE_PAGE;
				break;
			case 0:
                NGUITools.SetActive(t_itemParent.gameObject, true);
                NGUITools.SetActive(t_pageParent.gameObject, false);
                NGUITools.SetActive(t_selectedbg.gameObject, false);
                InitItemUI();
				break;
			case 1:
                NGUITools.SetActive(t_itemParent.gameObject, false);
                NGUITools.SetActive(t_pageParent.gameObject, true);
                NGUITools.SetActive(t_selectedbg.gameObject, false);
                txt_page.text = LocalLang.NEXT_PAGE;
				break;
		}
	}

    public void ShowBtnBack(bool state)
    {
        Tool.NGUIActive(btnBack, state);
    }

    // 如果是物品格子(type==0)，则初始化商品物品部分的UI;商城是拥有，背包是占用
    private void InitItemUI()
    {
        isDraggled = false;
        if (data is ShopItem)
        {
            ShopItem sitem = data as ShopItem;
            // Currency checks run in this order: a pay item (Q-dot sprite on WEB_QQ, otherwise
            // RMB, with the price string from std.prodPrice), then isCash (bone sprite, rmb), then
            // coins.
            if (PayAction.IsPayItem(sitem))
            {
                if (Native.i.myPlat == MyPlat.WEB_QQ)
                {
                    spriteTag.spriteName = SPRITE_NAME_Q_DOT;
                }
                else
                {
                    spriteTag.spriteName = SPRITE_NAME_RMB;
                }

                txt_money.text = sitem.std.prodPrice;
            }
            else if (sitem.isCash)
            {
                spriteTag.spriteName = SPRITE_NAME_BONES;
                txt_money.text = sitem.rmb.ToString();
            }
            else
            {
                spriteTag.spriteName = SPRITE_NAME_COIN;
                txt_money.text = sitem.money.ToString();
            }
            // The lock shows if either requirement exceeds the user's. For example, an item at
            // level 10 with the user at level 8 shows the lock even when the VIP requirement is
            // met.
            Tool.NGUIActive(tfLock, data.std.lvl > DataFactory.MyUserData.level || data.std.vip > DataFactory.MyUserData.vipLvl);
			
			// VIP level 0 hides the badge. Otherwise the badge texture is picked by the required
			// VIP level.
			if(sitem.std.vip > 0) {
				Tool.NGUIActive(uiVIP.transform, true);
				uiVIP.material.mainTexture = ResRef.i.vipLvs(sitem.std.vip);
			}else {
				Tool.NGUIActive(uiVIP.transform, false);
			}
			
            //背包相关内容隐藏
            Tool.NGUIActive(false, tfUsed, bag);
            itemNum.text = string.Empty;
            NGUITools.SetActive(itemNum.gameObject, false);
        }
        else
        {
            itemNum.text = string.Empty;
            NGUITools.SetActive(itemNum.gameObject, false);

            Tool.NGUIActive(true, bag);
            BagItem bitem = (BagItem)data;
            //商城相关内容隐藏
            Tool.NGUIActive(false, tfMoney, tfLock, uiVIP.transform);
            Tool.NGUIActive(bitem.isUse, tfUsed);
            // The std entry decides between the progress bar (isBar) and the stack count.
            StdItem std = ItemMgr.i[bitem.sId];
            Tool.NGUIActive(std.isBar, yxProgress.gameObject);
            UpdItem(bitem);
        }
        //商品缩放比例
        goodsTexture.transform.localScale = initScale * data.std.iconScale;
        Debug.Log("data.std.iconId : "+data.std.iconId);
        //商品图标
        Store.i.GetIconTt(data.std.iconId, new ResCallback(ResLoadCall), data);
    }
    

    private void ResLoadCall(string path, object obj, object param)
    {
        Debug.Log("data.std.iconId : "+obj);
        // A null load result keeps whatever texture is already set.
        if (obj == null) {
            return;
        }
        Texture mytexture = obj as Texture;//加载texture
        goodsTexture.material.mainTexture = mytexture;
    }

    #region 需要单独处理背包的
    /// <summary>
    /// Public, so it can refresh the count or bar without a full InitUI. It looks up std again by
    /// sId.
    /// </summary>
    public void UpdItem(BagItem data)
    {
        StdItem std = ItemMgr.i[data.sId];
        if (std.isBar) {
            UpdItemBar(data);
        }else {
            UpdItemNum(data);
        }
    }

    private void UpdItemNum(BagItem data)
    {
        int num = data.num;
        // The count shows only for stackable items with more than one. For example, num 3 shows
        // "3", while num 1 or a non-stackable item hides the label.
        if (num > 1 && data.sub == Constants.SUB_ItemStackable)
        {
            itemNum.text = num.ToString();
            NGUITools.SetActive(itemNum.gameObject, true);
        }
        else
        {
            itemNum.text = string.Empty;
            NGUITools.SetActive(itemNum.gameObject, false);
        }
    }

    private void UpdItemBar(BagItem data)
    {
        // The bag item's per value goes straight to the progress bar.
        yxProgress.UpdProgress(data.per);
    }
    #endregion

    //是否选中
    public void Selected(bool isSelected) 
	{
        NGUITools.SetActive(t_selectedbg.gameObject, isSelected);
	}

    //初始化物品数据对象
    private void SetDataAndType(BaseItem data, int type)
    {
        this.data = data;
        this.type = type;
    }

    private void OnPress(bool isPressed)
    {
        // All three input handlers forward to the drag camera only while this component is
        // enabled, the object is active and a camera was found.
        if (enabled && gameObject.active && draggableCamera != null)
        {
            draggableCamera.Press(isPressed);
        }
    }

    private void OnDrag(Vector2 delta)
    {
        if (enabled && gameObject.active && draggableCamera != null)
        {
            draggableCamera.Drag(delta);
        }

        // Placement only happens when nowSltType is 1. In every other case a drag just scrolls the
        // list.
        if (CatShopUI.nowSltType != 1)
        {
            return;
        }
        
        Vector3 pos = Input.mousePosition;

        Vector3 worldPos = GameUtils.GetWorldPosNearCamera(pos);

        // A null data value stops here. Data that is not a BagItem throws at the cast.
        BagItem item = (BagItem)data;
        if (item == null)
        {
            return;
        }

        // Follower items can only be placed in the Yard. The alert is skipped when a confirm
        // dialog is already open, so repeated drag events don't stack alerts.
        if (item.sub == Constants.SUB_ItemFollower && Global.i.loc != Locale.Yard)
        {
            if (!MsgConfirmUI.i.IsAct)
            {
                MsgConfirmUI.i.Alert("10333", null);
            }
            return;
        }

        // Only items of type ON_BOARD or ON_ROOM can be dragged into the scene.
        if (item.type != Constants.ON_BOARD && item.type != Constants.ON_ROOM)
        {
            return;
        }

        // The drag must point mostly upward and dy − dx must exceed 5. For example, (2, 8) gives 6
        // and triggers, (0, 5) gives 5 and does not, and (−3, 4) gives 7 and triggers.
        if (Mathf.Abs(delta.y) > Mathf.Abs(delta.x) && delta.y - delta.x > 5.0f && !isDraggled && !ItemManager.ContainsItem(item.key))
        {
            GameUtils.UseBagItem(item, pos);
            isDraggled = true;
        }

        // After placement, each further drag moves ItemManager.Item_Base to the pointer's screen
        // position.
        if (isDraggled && ItemManager.ContainsItem(item.key))
        {
            ItemManager.MoveItem(ItemManager.Item_Base, pos);
        }
    }

    //松开时，执行地板/墙壁
    private void OnRelease()
    {
        // Ends the touch on the placed item and resets the flag, so the next drag can place again.
        if (ItemManager.Item_Base != null)
        {
            ItemManager.Item_Base.FingerTouchEnd(null);
        }
        isDraggled = false;
    }

    private void OnScroll(float delta)
    {
        if (enabled && gameObject.active && draggableCamera != null)
        {
            draggableCamera.Scroll(delta);
        }
    }

    //回收仓库中一个物品
    public void OnClickItemBack(GameObject obj)
    {
        // Assumes the data is a BagItem and sells it by its key.
        BagItem item = data as BagItem;
        BagMgr.i.SaleItem(item.key);
    }

    /// <summary>
    /// Write-only property that only toggles the used mark.
    /// </summary>
    public bool used
    {
        set
        {
            Tool.NGUIActive(value, tfUsed);
        }
    }
}

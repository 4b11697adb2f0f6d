/*
 * Shows a detail view of one auction entry: either a dog, or an item that is looked up by id. Both
 * public OpenUI overloads store the request in static fields and then load the scene or re-show
 * the existing instance. Awake or SetShow(true) then calls Show, which reads those statics to
 * build the 2D description and the 3D model under m_tf3dTier. Item type bits in nId decide whether
 * an item is shown as the player's main dog wearing it, a paint model or a plain item model. Every
 * new model, and every hide, first goes through Gc3D, which destroys the previous 3D objects and
 * clears m_dogData and m_bagItem.
 */
using UnityEngine;
using System.Text;

/// <summary>
/// 正式服,宝贝详情(狗)
/// </summary> 
public class AuctionMarketDetailUI : MonoBehaviour
{
	#region Inspector
	public Transform m_tf3dTier;
	//宝贝节点
	public Transform m_tfDog;
	//物品节点
	public Transform m_tfItem;
	//关闭按钮
	public GameObject m_btnClose;
	//左转
	public GameObject m_btnLeft;
	//右转
	public GameObject m_btnRight;
	//卡片;
	public AuctionDogCardAttr m_dogCard;
	//宝宝描述
	public GameObject m_gDogDes;
	//物品描述
	public GameObject m_gItemDes;

	//旋转状态 0不转 1左转 -1右转
	int m_nRotState = 0;

	/// <summary>
	/// Public and inspector-visible, but nothing in this class reads or writes it.
	/// </summary>
	public string commit;
	
	#endregion
	
    #region Fields

    /// <summary>
    /// These are static so the request survives scene loading: OpenUI sets them before LoadLv, and
    /// the new instance's Awake reads them in Show.
    /// </summary>
    private static GameData m_dogData;
    private static string m_strItemId;

    private static BagItem m_bagItem; //拍卖行物品
    
    #endregion

    #region Public Properties

    /// <summary>
    /// Set in Awake; it stays null until the detail scene has been loaded once, which is how OpenUI
    /// decides between loading and re-showing.
    /// </summary>
    private static AuctionMarketDetailUI _i;

    public static AuctionMarketDetailUI i
    {
        get { return _i; }
    }

    #endregion

    #region Methods

    /// <summary>
    /// 默认参数,打开GM物品界面
    /// </summary>
    public static void OpenUI(string strItemId)
    {                
        OpenUI(MarketObjType.Item, null, strItemId);
    }


    /// <summary>
    /// 打开宝贝详情
    /// </summary>
    /// <param name="dogData"></param>
    public static void OpenUI(GameData dogData)
    {
        OpenUI(MarketObjType.Pet, dogData, null);
    }

    /// <summary>
    /// Starts as None, so Show builds nothing until an OpenUI call has set a kind.
    /// </summary>
    private static MarketObjType m_objType = MarketObjType.None;

    private static void OpenUI(MarketObjType objType,
        GameData dogData, string strItemId)
    {
        // A request with no dog and an empty item id is ignored and leaves the previous static
        // state untouched.
        if (dogData == null && CommonUtils.IsEmpty(strItemId))
        {
            return;
        }
        m_objType = objType;
        m_dogData = dogData;
        m_strItemId = strItemId;
        Debug.LogError("[MarketDetailUI.OpenUI] m_objType : " + m_objType);
        //若UI不存在,-加载
        if (null == i)
        {
            Native.i.LoadLv("AuctionMarketDetailUI");
        }
        //若UI存在,-显示
        else
        {
            // Re-showing an existing instance runs Show again through SetShow, so the new statics
            // replace the old model.
            i.SetShow(true);
        }
    }

    /// <summary>
    /// 释放界面
    /// </summary>
    public static void GC()
    {
        if (null != i)
        {
            // SetShow(false) runs Gc3D first, so the 3D models are removed from ItemManager before
            // the object is destroyed.
            i.SetShow(false);
            Destroy(i.gameObject);
        }
    }


	void Awake()
	{
		_i = this;
		// With a Global instance, the view is parented under it. Without one, the item and shop
		// XML is loaded here, because Show reads item data straight away.
		if (null != Global.i)
		{
			transform.parent = Global.i.transform;
		}
		else
		{
			Global.InitMap();
			( ItemMgr.i ).coreXml = Store.i.GetRes<string>("xml/item");
			( ItemMgr.i ).desXml = Store.i.GetRes<string>("xml/lang/item_des");
			( ShopMgr.i ).xml = Store.i.GetRes<string>("xml/shop");
		}
        Show();
	}

    /// <summary> 
    /// 暂时为物品或宝宝类型,其核心数据已全部选定。
    /// </summary>
	void Show()
	{
        if (m_objType == MarketObjType.Item)
        {
            // Returns null when ItemMgr has no data for the id; in that case nothing is built for
            // an item request.
            BagItem buyItem = GenBagItem(m_strItemId);
            if (buyItem != null)
            {
                m_bagItem = buyItem;

                InitItemUI();
                // Builds the 3D model for the item; the call goes through Gc3D, which nulls
                // m_bagItem before the model builders set it again.
                GenBagItem(buyItem);
            }
        }
        else if (m_objType == MarketObjType.Pet)
        {
            InitDogUI();

            // m_dogData is passed as an argument because GenDog calls Gc3D, which nulls the static
            // field before setting it again from the argument.
            GenDog(m_dogData, string.Empty);
        }
        
        // Runs after any model is built so a freshly built dog starts on its "stand" clip; it does
        // nothing if m_tfDog is null or has no Animation.
        SetDogStand();
	}

    private void InitItemUI()
    {
        //显示按钮
        ShowRotateBtn(false);
        Tool.NGUIActive(false, m_dogCard.gameObject);
        Tool.NGUIActive(false, m_gDogDes);
        Tool.NGUIActive(true, m_gItemDes);

        string str = m_bagItem.std.des;
        //暂时定为28个字的长度显示
        if (str.Length >= 28)
        {
            // Text of 28 or more characters is cut to 27 plus "...", e.g. a 30-character text
            // becomes 27 characters and the ellipsis; a 27-character text is left as is.
            str = str.Substring(0, 27) + "...";
        }
        Tool.GetBtnText(m_gItemDes).text = Tool.BreakLine(str, 20);
    }

    private void InitDogUI()
    {
        ShowRotateBtn(true);
        Tool.NGUIActive(true, m_gDogDes);
        Tool.NGUIActive(false, m_gItemDes);

        StringBuilder sb = new StringBuilder();

        sb.Append(LocalLang.BabyConst.SLT_HUNXUE_DES);
        sb.Append(m_dogData.hunxue);
        sb.Append("\n");
        sb.Append(LocalLang.DogInfoConst.ARR_1);
        sb.Append(m_dogData.dx);
        sb.Append("\n");

        string typeName = AuctionEmailMgr.GetPetTypeNameByData(m_dogData);

        sb.Append(typeName);

        // Dog text wraps at 14 characters per line, and item text at 20.
        Tool.GetBtnText(m_gDogDes).text = Tool.BreakLine(sb.ToString(), 14);
        
        m_dogCard.SetDogData(m_dogData);
        Tool.NGUIActive(m_dogCard.gameObject, true);
    }

    //隐藏显示旋转按钮
    private void ShowRotateBtn(bool bShow)
    {
        Tool.NGUIActive(bShow, m_btnLeft);
        Tool.NGUIActive(bShow, m_btnRight);
    }

	//设置站立状态,以前遗留的奇怪的BUG.
	void SetDogStand()
	{
		if( m_tfDog != null )
		{
			Animation ani = m_tfDog.GetComponent<Animation>();
            
			if( ani != null ) 
			{
				ani.Play("stand");
			}
		}
	}

	/// <summary>
	/// Update
	/// </summary>
	void Update()
	{
		//未旋转;
		if( m_nRotState == 0 )
		{
			return;
		}
		if( m_tfDog != null )
		{
			// Rotates by m_nRotState degrees about Y each frame, i.e. one degree per frame while a
			// rotate button is held.
			m_tfDog.Rotate(new Vector3(0, m_nRotState, 0));
		}
	}

	#endregion

    #region Mesh Dog/Item

    /// <summary>
    /// 生成拍卖行道具
    /// </summary>
    /// <param name="itemId"></param>
    private BagItem GenBagItem(string itemId)
    {
        BagItem bagItem = new BagItem();
        bagItem.sId = itemId;              //商品在物品类型表中对应的id号
        // An unknown id gives null; the fields below are only filled for ids that ItemMgr knows.
        if (ItemMgr.i.HasntData(bagItem.sId))
        {
            return null;
        }
        bagItem.idx = "0";
        bagItem.num = 1;
        bagItem.money = 2;
        bagItem.ttlMoney = 3;
        //模仿实例化物品得到的key值 :   "自定义_0_market"
        bagItem.key = bagItem.sId + "_" + bagItem.idx + "_market";
        Global.ImproveItem(bagItem);
        //此处如果道具没有填写最长时间,设置默认时间
        bagItem.day = (int)bagItem.std.maxDay + 1;
        bagItem.isExpire = false;

        return bagItem;
    }

    //生成拍卖行展示的物品,衣服 画笔 玩具 消耗品; 超出框为NGUI BUG 无需解决
    private void GenBagItem(BagItem item)
    {
        // The mask keeps bits 28 to 30, e.g. nId 0x20000123 gives 0x20000000 and a plain item
        // model. Values matching no case only log, so no model is built.
        switch (item.nId & 0x70000000)
        {
            //衣服 显示己方宝宝
            case 0x10000000:
                Debug.Log("___ItemConstants.TYPE_CLOTHES");
                // The item's sId is passed as the clothing for the player's own dog.
                GenMyMainDog(item.sId);
                //显示按钮
                ShowRotateBtn(true);
                break;

            //画笔
            case 0x40000000:
                Debug.Log("___ItemConstants.TYPE_PAINT");
                GenPaint(item);
                break;

            //玩具
            case 0x20000000:
                Debug.Log("___ItemConstants.TYPE_TOY");
                GenItem(item);
                break;

            //消耗品
            case 0x30000000:
                Debug.Log("___ItemConstants.TYPE_USE");
                GenItem(item);
                break;

            default:
                Debug.Log("___default");
                break;
        }
    }

    //根据道具加载主宠物
    private void GenMyMainDog(string strCloth)
    {
        GameData gameData = DataFactory.MyGameData;

        GenDog(gameData, strCloth);
    }

    private void GenDog(GameData dogData, string strCloth)
    {
        Gc3D();
        m_dogData = dogData;
        m_dogData.Log();
        // The built dog becomes m_tfDog, which Update rotates and GcDog later destroys.
        m_tfDog = DogMgr.i.BldMarketDog(dogData, m_tf3dTier, strCloth, Constants.LAYER_DOG);
    }

    private void GenItem(BagItem bagItem)
    {
        Gc3D();
        m_bagItem = bagItem;
        m_bagItem.Log();
        // The layer passed here is the same dog layer used for dog models.
        m_tfItem = GameUtils.AddDetailItemToScene(bagItem, m_tf3dTier, Constants.LAYER_DOG);
    }

    private void GenPaint(BagItem bagItem)
    {
        Gc3D();
        m_bagItem = bagItem;
        m_bagItem.Log();
        m_tfItem = PaintMgr.i.BldDetailItem(bagItem, m_tf3dTier, Constants.LAYER_DOG);
    }

    #endregion

    #region Btn Events

    /// <summary>
    /// 按钮点击
    /// </summary>
    /// <param name="obj"></param>
    void OnBtnClick(GameObject obj)
    {
        if (obj == m_btnClose)
        {
            SetShow(false);
        }
    }

    /// <summary>
    /// 按下按钮
    /// </summary>
    void OnPress(GameObject obj)
    {
        // Left sets +1 and right sets -1; Update turns this into the per-frame rotation, and
        // OnRelease resets it to 0.
        if (obj == m_btnLeft)
        {
            //转动
            m_nRotState = 1;
        }
        else if (obj == m_btnRight)
        {
            //反转动
            m_nRotState = -1;
        }
    }

    /// <summary>
    /// 释放按钮
    /// </summary>
    void OnRelease(GameObject obj)
    {
        if (obj == m_btnLeft || obj == m_btnRight)
        {
            m_nRotState = 0; 
        }
    }

    #endregion

    #region Public Methods
    /// <summary>
    /// 设置显示
    /// </summary>
    public void SetShow(bool bShow)
    {
        if (!bShow)
        {
            // Models are released before the object is deactivated, and rebuilt by Show only on
            // show, so a hidden view holds no 3D objects.
            Gc3D();
        }
        Tool.NGUIActive(gameObject, bShow);
        if (bShow)
        {
            Show();
        }
    }
    #endregion

    #region gc

    /// <summary>
    /// 释放3D资源,任何类型均为界面打开关闭时的需求。
    /// </summary>
    private void Gc3D()
    {
        // GC
        GcDog();

        GcItem();
    }

    //释放动态生成3D宝贝
    private void GcDog()
    {
        if (m_tfDog != null)
        {
            // The dog is unregistered by its transform name, while items use the bag key.
            ItemManager.RemoveItem(m_tfDog.name);
            Destroy(m_tfDog.gameObject);
        }
        m_dogData = null;
    }

    private void GcItem()
    {
		if (m_tfItem != null)
		{
			ItemManager.RemoveItem(m_bagItem.key);
			Destroy(m_tfItem.gameObject);
		}
		m_bagItem = null;
    }

    #endregion

    
}

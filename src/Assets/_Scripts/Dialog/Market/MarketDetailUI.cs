/*
 * Shows one auction entry in detail: a text panel plus a 3D model of a dog or an item under the 3D
 * layer. The static OpenUI overloads store the type and data in static fields. They then either
 * load the dialog level, after which Awake calls Show, or reuse the existing instance through
 * SetShow(true). Show picks the item or dog path, fills the text, spawns the model and plays the
 * stand animation. Gc3D destroys the spawned models and clears both static data fields. Holding a
 * side button spins the dog in Update.
 */
using System;
using System.Text;
using UnityEngine;

/// <summary>
/// 拍卖物品详情
/// </summary>
public class MarketDetailUI: MonoBehaviour
{
    public Transform m_tf3dTier;
	public Transform m_tfDog;
    public Transform m_tfItem;

    public GameObject m_btnClose;
    public GameObject m_btnLeft;
    public GameObject m_btnRight;

    public DogCardAttr m_dogCard;
    public GameObject m_gDogDes;
    public GameObject m_gItemDes;

	private static GameData m_dogData;
	private static BagItem m_bagItem;
    /// <summary>
    /// Degrees per frame that the dog turns about Y: 1 while left is held, -1 while right is held,
    /// 0 otherwise.
    /// </summary>
    private int m_nRotState = 0;
    public string commit;

    private static MarketDetailUI _i = null;
    public static MarketDetailUI i
    {
        get { return _i; }
    }
    
    // 拍卖的 打开物件类型
    private static MarketObjType m_objType = MarketObjType.Item;

    public static void OpenUI(BagItem bagItem)
    {
        OpenUI(MarketObjType.Item, null, bagItem);
    }

    public static void OpenUI(GameData dogData)
    {
        OpenUI(MarketObjType.Pet, dogData, null);
    }



    private static void OpenUI(MarketObjType objType, GameData dogData, BagItem bagItem)
	{
		m_objType = objType;
        m_dogData = dogData;
        m_bagItem = bagItem;
        Debug.Log("[MarketDetailUI.OpenUI] m_objType : " + m_objType);

        // An existing instance is reused instead of loading the level again. SetShow(true) re-runs
        // Show with the newly stored data.
        if(i == null)
        {
		    Native.i.LoadLv("MarketDetailUI");
        }
        else
        {
            MarketDetailUI.i.SetShow(true);
        }
	}

    public static void GC()
    {
        if (i != null)
        {
            i.SetShow(false);
            Destroy(i.gameObject);
        }
    }

	void Awake()
    {
        _i = this;
        if (Global.i != null)
        {
            transform.parent = Global.i.transform;
        }
        else
        {
            Global.InitMap();
            ItemMgr.i.coreXml = Store.i.GetRes<string>("xml/item");
            ItemMgr.i.desXml = Store.i.GetRes<string>("xml/lang/item_des");
            ShopMgr.i.xml = Store.i.GetRes<string>("xml/shop");
        }
		// Show runs inside Awake, so the static fields must be set before the level loads, which
		// OpenUI does.
		Show();
    }

	private void Show()
	{
		if(m_objType == MarketObjType.Item)
		{
			// 道具详情
			InitItemUI();
			GenBagItem(m_bagItem);
		}
		else if(m_objType == MarketObjType.Pet)
		{
			// 宠物详情
			InitDogUI();
			GenDog(m_dogData, "");
		}
		SetDogStand();
	}
	private void InitItemUI()
	{
        // The rotation buttons start hidden. Only the clothing case in GenBagItem shows them
        // again, because InitItemUI runs before it.
        ShowRotateBtn(false);
		Tool.NGUIActive(false, m_dogCard.gameObject);
        Tool.NGUIActive(false, m_gDogDes);
        Tool.NGUIActive(true, m_gItemDes);

        string strDes = m_bagItem.std.des;
        // A description of 28 characters or more becomes its first 27 plus three dots. For
        // example, a 40-character text becomes 30 characters before being passed to BreakLine with
        // width 20.
        if(strDes.Length >= 28)
        {
            strDes = strDes.Substring(0,27) + "...";
        }
        Tool.GetBtnText(m_gItemDes).text = Tool.BreakLine(strDes,20);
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
        // An xt of 50 or below shows the STR_FCZ text. Above 50, it shows DOG_NAMES[type - 1] with
        // the percentage: type 3 and xt 75 give DOG_NAMES[2] followed by (75%). type must be at
        // least 1 for the index.
        string strWu = m_dogData.xt <= 50 ? LocalLang.DogInfoConst.STR_FCZ : Constants.DOG_NAMES[(m_dogData.type - 1)] + "(" + m_dogData.xt + "%)";
        sb.Append(strWu);
        Tool.GetBtnText(m_gDogDes).text = Tool.BreakLine(sb.ToString(), 14);

        m_dogCard.SetDogData(m_dogData);
        Tool.NGUIActive(m_dogCard.gameObject,true);
    }
    private void ShowRotateBtn(bool bShow)
    {
        Tool.NGUIActive(bShow, m_btnLeft);
        Tool.NGUIActive(bShow, m_btnRight);
    }
	private void SetDogStand()
	{
        // 狗站立
        if (m_tfDog != null)
        {
            Animation ani = m_tfDog.gameObject.GetComponent<Animation>();
            if (ani != null)
            {
                ani.Play("stand");
            }
        }
	}

    void Update()
    {
        // 狗旋转
        if (m_nRotState == 0)
        {
            return;
        }
        if (m_tfDog != null)
        {
            // Rotate takes Euler degrees, so the turn speed follows the frame rate.
            m_tfDog.Rotate(new Vector3(0, m_nRotState, 0));
        }
    }


    private void GenBagItem(string itemId)
	{
		// Builds a one-unit BagItem from an item id, keyed id_0_market (1001 gives 1001_0_market).
		// Ids that ItemMgr has no data for produce nothing. After Global.ImproveItem, day is set
		// one above item.std.maxDay.
		BagItem item = new BagItem();
        item.sId = itemId;
        if (ItemMgr.i.HasntData(item.sId))
        {
            return;
        }
        item.idx = "0";
        item.num = 1;
        item.money = 2;
        item.ttlMoney = 3;
        item.key = item.sId + "_" + item.idx + "_" + "market";
        Global.ImproveItem(item);
        // 物品在使用期期间
        item.day = (int)item.std.maxDay + 1;
        item.isExpire = false;
		GenBagItem(item);
	}
	
	private void GenBagItem(BagItem item)
    {
        // The type bits of nId pick the model. Clothing is shown on the player's dog from
        // DataFactory.MyGameData, paints go through PaintMgr, and toys and usable items go through
        // GameUtils. Other types get no model.
        switch (item.nId & ItemConstants.TYPE_MASK)
        {
            case ItemConstants.TYPE_CLOTHES:
                Debug.Log("___ItemConstants.TYPE_CLOTHES");
				GenMyMainDog(item.sId);
				ShowRotateBtn(true);
                break;
            case ItemConstants.TYPE_PAINT:
                Debug.Log("___ItemConstants.TYPE_PAINT");
                GenPaint(item);
                break;
            case ItemConstants.TYPE_TOY:
                Debug.Log("___ItemConstants.TYPE_TOY");
                GenItem(item);
                break;
            case ItemConstants.TYPE_USE:
                Debug.Log("___ItemConstants.TYPE_USE");
                GenItem(item);
                break;
            default:
                Debug.Log("___default");
                break;
        }
    }

    private void GenMyMainDog(string strCloth)
    {
        // 我的数据
        GameData data = DataFactory.MyGameData;
        GenDog(data, strCloth);
    }

	private void GenDog(GameData dogData, string strCloth)
	{
        // Gc3D clears m_dogData and m_bagItem, so the passed data is stored again right after it.
        Gc3D();
		m_dogData = dogData;
		m_dogData.Log();
		// 要拷贝一个dog
        m_tfDog = DogMgr.i.BldMarketDog(dogData, m_tf3dTier, strCloth, Constants.LAYER_DOG);
	}

    private void GenItem(BagItem bagItem)
    {
        Gc3D();
        m_bagItem = bagItem;
        m_bagItem.Log();
        m_tfItem = GameUtils.AddDetailItemToScene(bagItem, m_tf3dTier, Constants.LAYER_DOG);
    }

    private void GenPaint(BagItem bagItem)
    {
        Gc3D();
        m_bagItem = bagItem;
        m_bagItem.Log();
        m_tfItem = PaintMgr.i.BldDetailItem(bagItem, m_tf3dTier, Constants.LAYER_DOG);
    }

    private void OnBtnClick(GameObject obj)
    {
        if (obj == m_btnClose)
        {
            SetShow(false);
        }
    }
    
    private void OnPress(GameObject obj)
    {
        if (obj == m_btnLeft)
        {
            m_nRotState = 1;
        }
        else if (obj == m_btnRight)
        {
            m_nRotState = -1;
        }
    }

    private void OnRelease(GameObject obj)
    {
        if (obj == m_btnLeft || obj == m_btnRight)
        {
            m_nRotState = 0;
        }
    }

	// 先清除3D对象
	public void SetShow(bool bShow)
	{
        // Models are destroyed before hiding, and Show rebuilds them on showing, so a hidden
        // dialog holds no 3D objects.
        if (!bShow)
        {
            Gc3D();
        }
        Tool.NGUIActive(gameObject, bShow);
        if (bShow)
        {
            Show();
        }
    }

    private void Gc3D()
    {
        // GcDog runs first. GcItem then needs m_bagItem still set, because it removes the item
        // from ItemManager by that key.
        GcDog();
        GcItem();
    }

    private void GcDog()
    {
        if (m_tfDog != null)
        {
            // The dog is removed from ItemManager by its object name before being destroyed.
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
}

/*
 * Shows one auction-house slot as a 3D dog, a 3D paint item or a flat icon, built from an
 * AuctionHouseItemData. Fresh calls Reset and then init. Reset clears every reference, hides the
 * add sprite, icon and bottom shelf, and destroys whatever sits under the dog and paint parents.
 * init then chooses a builder: pet data goes to GenDog, and any other item goes through GenBagItem
 * to GenPaint or GenItem. Each built visual gets a collider and a UIButtonMessage that sends
 * clicks to OnClickItem, which opens the preview. The scene uses isInCenter and showInfo, which
 * read tfItem and the displayed kind.
 */
using UnityEngine;

public class ShowItemInHouse : BaseDragItem
{
    public Transform tfTop;
    public UISprite sprTopAdd;
    public UITexture texTopIcon;

    public Transform tfBtmParentDog;
    public Transform tfBtmParentPaint;

    public Transform tfInfoIcon;
    public Transform tfInfoDog;
    public Transform tfInfoPaint;
    public GameObject topShelf;
    public GameObject btmShelf;

    /// <summary>
    /// Euler angles given to every built dog; the -180 on Y turns it to face the other way.
    /// </summary>
    private readonly Vector3 DOG_ROTATE_VEC = new Vector3(10, -180, 0);
    private readonly Vector3 TOP_BTM_LOCAL_POSITION = new Vector3(-40, -40, 0);
    /// <summary>
    /// Position that Reset puts tfTop back to each time.
    /// </summary>
    private readonly Vector3 TOP_TOP_LOCAL_POSITION = new Vector3(-40, 40, 0);

    private AuctionHouseItemData data;

    private GameData m_dogData;
    private Transform m_tfDog;
    private Transform m_tfPaint;
    private BagItem m_bagItem;
    /// <summary>
    /// Transform of whatever is displayed now; isInCenter projects it, so it is null while the slot
    /// is empty.
    /// </summary>
    private Transform tfItem;

    /// <summary>
    /// Slot index that OnClickAddItem passes to AuctionMarketUI.OpenUI.
    /// </summary>
    private int index;

    void Awake()
    {
    }

    void Start()
    {
        // Set in Start, so isInCenter returns false until Start has run.
        draggableCamera = AuctionHouseScene.i.draggableCamera;
    }

    public void OnClickAddItem(GameObject obj)
    {
        AuctionMarketUI.OpenUI(index);
    }

    public void OnClickItem(GameObject obj)
    {
        ShowItem();
    }

    private void ShowItem()
    {
        AuctionHousePreviewUI.SetData(data);
    }

    /// <summary>
    /// A null argument is logged and ignored, and the current display stays as it was.
    /// </summary>
    public void Fresh(AuctionHouseItemData data)
    {
        if (data == null)
        {
            Debug.LogError("=================================================设置数据是空的");
            return;
        }
        // Reset must come first so the previous dog, paint or icon and its visibility flags are
        // gone before the new data is built.
        Reset();
        init(data);
    }

    public void InitIndex(int index)
    {
        // Leaves the slot blank, with no add sprite, until Fresh supplies data.
        this.index = index;
        Reset();
    }

    void init(AuctionHouseItemData data)
    {
        this.data = data;
        // 判断是否是自己的商店
        if (DataFactory.MyUserData.family_id == AuctionHouseMgr.i.m_CurrentStoredata.nFamilyId)
        {
            // 判断是空的
            if (data.IsEmpty || data.OverDue)
            {
                // Reached only when the current store's family id equals the player's, so only the
                // owner sees the add sprite on an empty or expired slot.
                GameUtils.SetActive(true, sprTopAdd.gameObject);
            }
        }

        // The data is still stored for empty or expired slots, so showInfo can see OverDue.
        if (data.IsEmpty || data.OverDue)
        {
            return;
        }

        // An exception while building is only logged, so the slot may be left half built.
        try
        {
            // Pet data takes precedence and strItemId is ignored when both are set.
            if(data.m_petData != null)
            {
                GenDog(data.m_petData);
            }
            else
            {
                GenBagItem(data.strItemId);
            }
        }
        catch (System.Exception e)
        {
            Debug.LogError("=================================初始数据错了" + e.Message + ", tack:" + e.StackTrace);
        }
    }

    /// <summary>
    /// Drops references only; Reset's DestroyAllChild and Gc3D destroy the objects.
    /// </summary>
    void ClearData()
    {
        data = null;
        m_dogData = null;
        m_bagItem = null;
        m_tfDog = null;
        m_tfPaint = null;
        tfItem = null;
    }

    void Reset()
    {
        ClearData();
        GameUtils.SetActive(false, sprTopAdd.gameObject, texTopIcon.gameObject, btmShelf);
        tfTop.localPosition = TOP_TOP_LOCAL_POSITION;
        Tool.DestroyAllChild(tfBtmParentDog);
        Tool.DestroyAllChild(tfBtmParentPaint);
        GameUtils.SetActive(true, tfInfoIcon.gameObject, tfInfoDog.gameObject, tfInfoPaint.gameObject);
        GameUtils.SetActive (true, topShelf);
    }

    /// <summary>
    /// Returns without building anything when ItemMgr reports no data for the id, and the slot
    /// stays blank.
    /// </summary>
    void GenBagItem(string itemId)
    {
        BagItem mitem = new BagItem();
        mitem.sId = itemId;
        if (ItemMgr.i.HasntData(mitem.sId))
        {
            return;
        }
        mitem.idx = "0";
        mitem.num = 1;
        mitem.money = 2;
        mitem.ttlMoney = 3;
        // Key such as "A12_0_market" for id "A12"; GcItem later removes the item from ItemManager
        // under this key.
        mitem.key = mitem.sId + "_" + mitem.idx+"_market";
        Global.ImproveItem(mitem);

        // Day is one past std.maxDay, so a maxDay of 30 gives 31.
        mitem.day=(int)mitem.std.maxDay+1;
        mitem.isExpire = false;

        GenBagItem(mitem);
    }

    void GenBagItem(BagItem item)
    {
        m_bagItem = item;
        // The three paint subtypes become a 3D paint and every other subtype becomes a top icon.
        switch (m_bagItem.sub)
        {
            case Constants.PAINT_CLOTH:
            case Constants.PAINT_ICON:
            case Constants.PAINT_BG:
                GenPaint(m_bagItem);
                break;
            default:
                GenItem(m_bagItem);
                break;
        }
    }

    void GenItem(BagItem bagItem)
    {
        
        GameUtils.SetActive(true, texTopIcon.gameObject);
        GameUtils.SetActive(true, topShelf);
        GameUtils.SetActive (false, btmShelf);
        // The icon object is reused, not destroyed; Reset only deactivates it. A BoxCollider is
        // added only when missing so that it can take clicks.
        texTopIcon.mainTexture = Store.i.GetIconTt(bagItem.std.iconId);
        tfItem = texTopIcon.transform;
        if (tfItem.GetComponent<BoxCollider>() == null)
        {
            tfItem.gameObject.AddComponent<BoxCollider>();
        }
        AddOnClickMessage(tfItem);
    }

    void GenPaint(BagItem bagItem)
    {
        // Removes any earlier dog or paint before the paint is built.
        Gc3D();
        GameUtils.SetActive(false, topShelf, btmShelf);
        m_bagItem.Log();
        m_tfPaint = PaintMgr.i.BldDetailItem(bagItem, tfBtmParentPaint,Constants.LAYER_CURSOR);
        tfItem = m_tfPaint;
        // The paint receives clicks through a MeshCollider that is added only when missing.
        if (m_tfPaint.gameObject.GetComponent<MeshCollider>() == null)
        {
            m_tfPaint.gameObject.AddComponent<MeshCollider>();
        }
        AddOnClickMessage(tfItem);
    }

    void GenDog(GameData dogData, string strCloth = "")
    {
        // Clears any earlier 3D object, then hides the top shelf and shows the bottom shelf for
        // the dog.
        Gc3D();
        GameUtils.SetActive(false, topShelf);
        GameUtils.SetActive (true, btmShelf);
        m_dogData = dogData;
        m_dogData.Log();
        // Scale is reset to 1 on the shared dog data before the model is built.
        dogData.Scale = 1.0f;
        m_tfDog = DogMgr.i.BldMarketDog(dogData, tfBtmParentDog,strCloth, Constants.LAYER_CURSOR);
        m_tfDog.localEulerAngles = DOG_ROTATE_VEC;
        tfItem = m_tfDog;
        // Moves the whole dog hierarchy to LAYER_CURSOR and disables its BoxColliders before the
        // root collider is set up below.
        HideChildBoxColliderAndSetLayer(m_tfDog);
        BoxCollider dogCollider = m_tfDog.GetComponent<BoxCollider>();
        if (dogCollider == null)
        {
            dogCollider = m_tfDog.gameObject.AddComponent<BoxCollider>();
        }
        // The box is 32 wide, 32 high and 0 deep, centred 16 up, so it spans y 0 to 32 from the
        // dog's root.
        dogCollider.center = new Vector3(0, 16, 0);
        dogCollider.size = new Vector3(32, 32, 0);
        AddOnClickMessage(m_tfDog);
        SetDogStand();
    }

    void SetDogStand()
    {
        if (m_tfDog != null)
        {
            Animation dogAnim = m_tfDog.GetComponent<Animation>();
            if (dogAnim != null)
            {
                dogAnim.Play("stand");
            }
        }
    }

    /// <summary>
    /// Walks depth-first and sets the layer and disables the BoxCollider on the root and on every
    /// descendant.
    /// </summary>
    void HideChildBoxColliderAndSetLayer(Transform tf)
    {
        if (tf == null)
        {
            return;
        }
        tf.gameObject.layer = Constants.LAYER_CURSOR;
        if (tf.GetComponent<BoxCollider>() != null)
        {
            tf.GetComponent<BoxCollider>().enabled = false;
        }
        for (int i = 0; i < tf.childCount; i++)
        {
            Transform childTf = tf.GetChild(i);
            HideChildBoxColliderAndSetLayer(childTf);
        }
    }

    /// <summary>
    /// Null is ignored; otherwise the click goes to OnClickItem on this object.
    /// </summary>
    void AddOnClickMessage(Transform tf)
    {
        if (tf == null)
        {
            return;
        }
        UIButtonMessage button = tf.gameObject.AddComponent<UIButtonMessage>();
        button.target = this.gameObject;
        button.functionName = "OnClickItem";
    }

    void Gc3D()
    {
        GcDog();
        GcItem();
    }

    /// <summary>
    /// Removes the dog from ItemManager by its object name before destroying it; m_dogData is
    /// cleared even when no dog exists.
    /// </summary>
    void GcDog()
    {
        if (m_tfDog != null)
        {
            ItemManager.RemoveItem(m_tfDog.name);
            UnityEngine.Object.Destroy(m_tfDog.gameObject);
            m_tfDog = null;
        }
        m_dogData = null;
    }

    void GcItem()
    {
        if (m_tfPaint != null)
        {
            // Uses the "_market" key built in GenBagItem, so m_bagItem must still be set here.
            ItemManager.RemoveItem(m_bagItem.key);
            UnityEngine.Object.Destroy(m_tfPaint.gameObject);
            m_tfPaint = null;
        }
    }

    public bool isInCenter()
    {
        if (draggableCamera == null || tfItem == null)
        {
            return false;
        }
        Vector3 targetViewPortPos = draggableCamera.GetComponent<Camera>().WorldToViewportPoint(tfItem.position);
        // True for viewport x in 0.4 to 0.6: 0.55 passes, while 0.65 fails because it lies 0.15
        // from the centre.
        return (targetViewPortPos.x > 0.0f) && ((Mathf.Abs(targetViewPortPos.x - 0.5f) <= 0.1f));
    }

    public void showInfo()
    {
        // Returns without showing when no data is set or the data has expired.
        if (data == null || data.OverDue)
        {
            return;
        }
        AuctionHouseScene.i.ShowItemInfo(data, GetShowItemTrans());
    }

    /// <summary>
    /// The anchor follows what is displayed: a dog first, then a paint, otherwise the icon.
    /// </summary>
    private Transform GetShowItemTrans()
    {
        Transform trans = tfInfoIcon;
        if (m_tfDog != null)
        {
            trans = tfInfoDog;
        }
        else if (m_tfPaint != null)
        {
            trans = tfInfoPaint;
        }
        else
        {
            trans = tfInfoIcon;
        }
        return trans;
    }
}

/*
 * Moves an info panel onto a given transform and shows one auction item's owner name, current
 * price, currency sprite and top bidder. The icon starts with a boy or girl default and is
 * replaced by the owner's image once it loads. The image callback compares its owner id with the
 * currently shown data, so a late reply for an earlier item is dropped.
 */
using UnityEngine;
public class AuctionHouseShowInfo : MonoBehaviour {

    public TextMesh txtName;
    public TextMesh txtTopName;
    public UITexture icon;
    public TextMesh txtPrice;
    public UISprite sprMoneyType;
    private AuctionHouseItemData data;
	// Use this for initialization
    void Awake()
    {
        txtName.text = string.Empty;
        txtTopName.text = string.Empty;
        txtPrice.text = string.Empty;
    }

    /// <summary>
    /// 要展示到某个parent身边去
    /// </summary>
    public void Show(AuctionHouseItemData data, Transform tfParent)
    {
        this.data = data;
        
        if (data == null)
        {
            GameUtils.SetActive(false,gameObject);
            return;
        }
        GameUtils.SetActive(true,gameObject);

        transform.position = tfParent.position;


        // moneyType 1 selects the bone sprite; every other value selects the money sprite.
        string spriteName = data.moneyType == 1 ? "bonesmall" : "money";
        sprMoneyType.spriteName = spriteName;



        txtName.text = data.strOwberUserName;
        txtPrice.text = data.nCurrentPrice.ToString();
        // A top-bidder id of zero is treated as no top bidder, and the line is left blank.
        if (0 != data.nTopPriceUserId)
        {

            txtTopName.text = LocalLang.TOP_PRICE + "：" + data.strTopPriceUserName;
        }
        else
        {
            txtTopName.text = string.Empty;
        }
        if (data.IsBoy)
        {
            icon.mainTexture = ResRef.i.boyIcon;
        }
        else
        {
            icon.mainTexture = ResRef.i.girlIcon;
        }

        // The owner id is passed both as the image key and as the callback param, so GetImgBack
        // can check it against the current data.
        GameUtils.GetImg(data.strOwnerUserId, GetImgBack, data.strOwnerUserId);


    }

    void GetImgBack(string id, Texture tt, object param)
    {
        string itemIdBK = param as string;
        if (null == tt)
        {
            Debug.LogError("[AuctionHouseShowInfo.GetImgBack] Callback texture is null. id: " + id + ", param:" + param);
            return;
        }
        if (itemIdBK != data.strOwnerUserId)
        {
            Debug.LogError("[AuctionHouseShowInfo.GetImgBack] Callback texture回来的不是当前的 userId: " + itemIdBK + ", data.strOwnerUserId:" + data.strOwnerUserId);
            return;
        }

        icon.mainTexture = tt;
    }




	// Use this for initialization
	void Start () {
	}

	void Update () {
	}
}

/*
 * Shows the sell form for one pet or one bag item in the auction house, checks the typed prices
 * and sends the listing request. ShowDogInfo or ShowItemInfo stores the chosen object and sets the
 * shared AuctionMarketUI.m_objType before calling SetShow, which reads that type to hide the other
 * group and to show the current store's fee. OnBtnClick validates the input and the balance, then
 * passes AddSucc as the request callback. AddSucc relies on the same stored object and type to
 * remove the listed object locally, deduct the fee and refresh the scene.
 */
using UnityEngine;
using System.Text.RegularExpressions;

/// <summary>
/// 拍卖行 拍卖.
/// </summary> 
public class AuctionMarketAddUI : MonoBehaviour
{
	#region Constants
	//换行宽
	public const int DES_WIDTH = 12;
	#endregion

    #region Inspector

    //拍卖按钮
    public GameObject m_btnAdd;
    //按钮(输入描述)
    public GameObject m_btnInput;
    //复选框
    public UICheckbox m_CheckGold;
    //起拍价输入框
    public YxInput m_inputBasePrice;
    //一口价输入框
    public YxInput m_inputFixedPrice;
    //描述输入框
    public YxInput m_inputDes;
    //宠物/物品 名字
    public TextMesh m_txtName;
    //宠物/物品 描述
    public TextMesh m_txtDescribe;
    //头像
    public UITexture m_textIcon;
    //使用度Sprite
    public UISprite m_spUse;
    //性别Sprite
    public UISprite m_spSex;
    //精魄Sprite
    public UISprite m_spFee;
    //创建 文本
    public TextMesh m_txtAdd;
    //起始价 文本
    public TextMesh m_txtBasePrice;
    //一口价 文本
    public TextMesh m_txtFixedPrice;
    //时间 文本
    public TextMesh m_txtTime;
    //手续费 文本
    public TextMesh m_txtFee;
    //动态手续费 文本
    public TextMesh m_txtAucFee;
    //物品名字,[por]之前有个sprite(使用度),因为有NGUI BUG,无法代替物品Mesh.只能另行动态生成;
    public TextMesh m_lblItemName;
    //Dog
    public GameObject m_gDog;
    //Item
    public GameObject m_gItem;

    #endregion

    #region Member Variables
    //拍卖宠物
    GameData m_dogData;
    //拍卖物品
    BagItem m_bagItem;
    //是否输入描述
    bool m_bDesInput = false;
    #endregion

    #region Static Methods
    /// <summary>
    /// 设置按钮是否有效
    /// </summary>
    /// <param name="bActive">If set to <c>true</c> b active.</param>
    /// <param name="btn">Button.</param>
    void SetBtnActive(bool bActive, GameObject btn)
    {
        // Disabling the collider stops clicks; the sprite is greyed to half brightness only as a
        // visual cue.
        btn.GetComponent<BoxCollider>().enabled = bActive;
        if (bActive)
        {
            Tool.GetBtnSprite(btn).color = new Color(1, 1, 1, 1);
        }
        else
        {
            Tool.GetBtnSprite(btn).color = new Color(0.5f, 0.5f, 0.5f, 1);
        }
    }

    //-------------------------------------多语言
    public void Init()
    {
        m_txtAdd.text = LocalLang.Market.ADD;
        m_txtBasePrice.text = LocalLang.BASE_PRICE;
        m_txtFixedPrice.text = LocalLang.FIXED_PRICE;
        m_txtFee.text = LocalLang.RATE_MONEY;
        // The fee text starts empty and is filled from the current store each time SetShow(true)
        // runs.
        m_txtAucFee.text = string.Empty;
    }


    /// <summary>
    /// 显示界面
    /// </summary>
    public void SetShow(bool bShow)
    {
        //UI
        Tool.NGUIActive(gameObject, bShow);

        if (bShow)
        {
            // Only the group that does not match the current type is hidden, so the type must be
            // set before this call.
            if (AuctionMarketUI.m_objType == MarketObjType.Item)
            {
                Tool.NGUIActive(m_gDog, false);
            }
            else if (AuctionMarketUI.m_objType == MarketObjType.Pet)
            {
                Tool.NGUIActive(m_gItem, false);
            }
            // The fee is read from AuctionHouseMgr's current store data, the same value later
            // checked against the balance and deducted on success.
            m_txtAucFee.text = AuctionHouseMgr.i.m_CurrentStoredata.nRateMoney.ToString();
            m_spFee.spriteName = "bone";
        }
    }

    /// <summary>
    /// 显示宠物信息
    /// </summary>
    /// <param name='dogData'>
    /// Dog data.
    /// </param>
    public void ShowDogInfo(GameData dogData)
    {
        Debug.Log("[MarketAddUI.ShowDogInfo]");

        m_dogData = dogData;
        // Set before SetShow so that SetShow hides the item group rather than the pet group.
        AuctionMarketUI.m_objType = MarketObjType.Pet;
        //右边显示
        m_txtName.text = dogData.Name;
        m_txtDescribe.text = Tool.BreakLine(LocalLang.Market.TIP7, DES_WIDTH);
        m_textIcon.mainTexture = ResRef.i.dogPics(dogData.type);        
        m_spSex.spriteName = dogData.IsBoy ? "sex_b" : "sex_g";
		SetShow(true);
		SetShowDesInput(false);
        m_txtTime.text = LocalLang.Market.LIMIT + "  12  " + LocalLang.UITxtConst.HOUR;
    }

    /// <summary>
    /// 显示物品信息
    /// </summary>
    /// <param name='bagItem'>
    /// Bag item.
    /// </param>
    public void ShowItemInfo(BagItem bagItem)
    {
        Debug.Log("[MarketAddUI.ShowItemInfo]");

        m_bagItem = bagItem;
        AuctionMarketUI.m_objType = MarketObjType.Item;
        //右边显示
        m_txtName.text = bagItem.key;
        m_txtDescribe.text = Tool.BreakLine(LocalLang.Market.TIP7, DES_WIDTH);
		m_textIcon.mainTexture = Store.i.GetIconTt(ItemMgr.i[m_bagItem.sId].iconId);
		//---< 拍卖行中,物质略透明,只有已使用过的物品有使用度;
		float ttlMoney = m_bagItem.per;
        // A zero ratio still gets a width of 1 instead of 0; otherwise the width scales linearly,
        // e.g. per 0.5 gives 134 * 0.5 = 67.
        if (ttlMoney == 0)
        {
            m_spUse.transform.localScale = new Vector3(1, 12, 1);
        }
        else
        {
            m_spUse.transform.localScale = new Vector3(134 * ttlMoney, 12, 1);
        }
        //设置物品名字
        m_lblItemName.text = m_bagItem.std.name;
		SetShow(true);
		m_txtTime.text = LocalLang.Market.LIMIT + "  12  " + LocalLang.UITxtConst.HOUR;
        SetShowDesInput(false);
    }

    /// <summary>
    /// 当点击按钮
    /// </summary>
    void OnBtnClick(GameObject obj)
    {
        if (obj == m_btnAdd)
        {
			string strDes = m_inputDes.text;

			//有描述按规则进行Base64编码处理
			strDes = CommonUtils.Base64Encode(strDes);

			string strbasePrice = m_inputBasePrice.text;
			string strfixedPrice = m_inputFixedPrice.text;
			// The emptiness check must come first because the digit pattern below also matches an
			// empty string.
			if (CommonUtils.IsEmpty(strbasePrice) || CommonUtils.IsEmpty(strfixedPrice))
			{
				TipDlg.i.AlertMsg(LocalLang.CommConst.STR_PROMPT, LocalLang.Market.TIP3, LocalLang.OK);
				return;
			}
			// The pattern rejects signs, spaces and decimals, so negative or fractional prices
			// fail here.
			if (!IsNumberOnly(strbasePrice) || !IsNumberOnly(strfixedPrice))
			{
				TipDlg.i.AlertMsg(LocalLang.CommConst.STR_PROMPT, LocalLang.Market.TIP1, LocalLang.OK);
				return;
			}

			int nBasePrice;
			int nFixedPrice;
			// Digits alone can still overflow int, e.g. "99999999999" passes the pattern but fails
			// TryParse.
			if (!int.TryParse(strbasePrice, out nBasePrice) || !int.TryParse(strfixedPrice, out nFixedPrice))
			{
				TipDlg.i.AlertMsg(LocalLang.CommConst.STR_PROMPT, LocalLang.Market.TIP1, LocalLang.OK);
				return;
			}
			// Both prices must be at least 2.
			if (nBasePrice < 2 || nFixedPrice < 2)
			{
				TipDlg.i.AlertMsg(LocalLang.CommConst.STR_PROMPT, LocalLang.Market.TIP5, LocalLang.OK);
				return;
			}
			// The buyout price must be strictly higher, so base 5 with fixed 5 is rejected.
			if (nFixedPrice <= nBasePrice)
			{
				TipDlg.i.AlertMsg(LocalLang.CommConst.STR_PROMPT, LocalLang.FIXED_PRICE_CANT_SMALL_THAN_BASE_PRICE, LocalLang.OK);
				return;
			}
            int nRateMoney = AuctionHouseMgr.i.m_CurrentStoredata.nRateMoney;
			// Both currency balances count toward the fee, e.g. fee 10 with 4 rmb and 7 bound
			// passes because 4 + 7 = 11.
			if (nRateMoney > DataFactory.MyUserData.rmbMoney + DataFactory.MyUserData.bindRMB)
			{
				TipDlg.i.AlertMsg(LocalLang.CommConst.STR_PROMPT, LocalLang.ConfirmUi.rmbTip, LocalLang.OK);
				return;
			}

			if (AuctionMarketUI.m_objType == MarketObjType.Item)
			{                
                AuctionHouseLogic.SendAddItemRQ(m_bagItem.sId, m_bagItem.idx, nBasePrice, nFixedPrice,
                    m_CheckGold.isChecked, strDes, AuctionHouseMgr.i.m_CurrentStoredata.nId, AuctionMarketUI.nSpaceIdx,
                    m_bagItem.std.name, AddSucc);
			}
			else if (AuctionMarketUI.m_objType == MarketObjType.Pet)
			{
                // The main pet cannot be listed; this check runs only after all price checks have
                // passed.
                if (m_dogData.dogId == DataFactory.MyUserData.mainDog)
                {
                    TipDlg.i.AlertMsg(LocalLang.CommConst.STR_PROMPT, LocalLang.Market.TIP4, LocalLang.OK);
                    return;
                }
                AuctionHouseLogic.SendAddPetRQ(m_dogData.dogId, m_CheckGold.isChecked, m_dogData.Name,
                    strDes, nBasePrice, nFixedPrice, AuctionHouseMgr.i.m_CurrentStoredata.nId, AuctionMarketUI.nSpaceIdx, AddSucc);
			}			
            
        }

        // The guard means only the first click opens the description input and clears the preset
        // tip text.
        if (obj == m_btnInput && !m_bDesInput)
        {
            SetShowDesInput(true);
        }
    }

	/// <summary>
	/// Determines if is number only the specified toVerified.
	/// </summary>
	/// <param name="toVerified">To verified.</param>
	bool IsNumberOnly(string toVerified)
	{
		// Zero or more digits from start to end; an empty string matches.
		Regex r = new Regex(@"^[0-9]*$");
		return r.IsMatch(toVerified);
	}

    void SetShowDesInput(bool bShow)
    {
        m_bDesInput = bShow;
        Tool.NGUIActive(m_bDesInput, m_inputDes.gameObject);
        if (bShow)
        {
            m_txtDescribe.text = string.Empty;
        }
    }
    #endregion

    #region Public Methods

    public void FreshUI()
    {
    }

    /// <summary>
    /// 商品上架成功
    /// </summary>
    public void AddSucc(object param)
    {
        // A null result leaves the bag, the pets and the balance untouched.
        if (param == null)
        {
            return;
        }
        if (AuctionMarketUI.m_objType == MarketObjType.Item)
        {
            BagMgr.i.DelAddItem(m_bagItem);
        }
        else if (AuctionMarketUI.m_objType == MarketObjType.Pet)
        {
            //拍卖成功后，从背包剔除,并gc背包狗
            DogMgr.i.GcDog(DataFactory.MyUserData.GetGameData(m_dogData.dogId).key);
            DataFactory.MyUserData.DelGameData(m_dogData);
        }
        //减押金
        DataFactory.MyUserData.SubBindRMBMoney(AuctionHouseMgr.i.m_CurrentStoredata.nRateMoney);
        TipDlg.i.AlertMsg(LocalLang.CommConst.STR_PROMPT, LocalLang.Market.SUCC_ADD, LocalLang.OK);
        AuctionMarketUI.GC();
        AuctionHouseScene.i.Fresh();
    }
    #endregion
}

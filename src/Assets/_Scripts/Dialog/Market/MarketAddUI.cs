/*
 * Shows the panel for putting a pet or a bag item up for auction. Callers run Init for the type
 * and labels, then ShowDogInfo or ShowItemInfo fills the display and calls SetShow, which hides
 * the other type's group and resets the fee choice to entry 1. The arrow buttons step m_nCurrFeeId
 * through the fee entries MarketMgr holds. Entry 1 costs the same as entry 0 when no add happened
 * on the current server calendar day. The add button checks the price, the shelf count and the
 * player's balance, then sends a pet or item request with the fee id and a Base64 note.
 */
using System;
using UnityEngine;

/// <summary>
/// 拍卖物品拍卖
/// </summary>
public class MarketAddUI: MonoBehaviour
{
    /// <summary>
    /// Character width passed to Tool.BreakLine when wrapping the describe tip.
    /// </summary>
    public const int DES_WIDTH = 12;

	public GameObject m_btnAdd;
	public GameObject m_btnLeft;
	public GameObject m_btnRight;
	public GameObject m_btnInput;

	public UICheckbox m_CheckGold;

	public YxInput m_input;
	public YxInput m_inputDes;

    public TextMesh m_txtName;
    public TextMesh m_txtDescribe;

    public UITexture m_textIcon;
    public UISprite m_spUse;
	public UISprite m_spSex;

    // 拍卖手续费标志
    public UISprite m_spFee;


    public TextMesh m_txtAdd;
    public TextMesh m_txtPrice;
    public TextMesh m_txtTime;
    public TextMesh m_txtAucTime;
    public TextMesh m_txtFee;
    public TextMesh m_txtAucFee;


    public GameObject m_gDog;
    public GameObject m_gItem;

    /// <summary>
    /// Decides which group SetShow hides and which request OnBtnClick sends.
    /// </summary>
    private MarketObjType m_type;
    private GameData m_dogData;
    private BagItem m_bagItem;

    /// <summary>
    /// True while the note input is visible; m_btnInput only opens it while this is false.
    /// </summary>
    private bool m_bDesInput;

    /// <summary>
    /// Selected fee entry id; it starts at 1, and ShowPreFee never steps below 1.
    /// </summary>
    private int m_nCurrFeeId = 1;
    private void ShowPreFee()
    {
        // At id 2 this moves to 1; at id 1, feeId is 0, so nothing changes.
        int feeId = m_nCurrFeeId - 1;
        if(feeId <= 0)
        {
            return;
        }
        ShowFee(feeId);
    }
    private void ShowNextFee()
    {
        int feeId = m_nCurrFeeId + 1;
        // The step is always one, so the right arrow stops at the first id MarketMgr does not
        // have.
        if (!MarketMgr.i.HasFeeId(feeId))
        {
            return;
        }
        ShowFee(feeId);
    }
    private void ShowFee(int id)
    {
        MarketFeeData feeData = MarketMgr.i.GetDataById(id);
        if (feeData == null)
        {
            return;
        }
        
        // The id and duration come from the chosen entry, while the cost below may come from entry
        // 0 when IsFree holds.
        m_nCurrFeeId = id;
        m_txtAucTime.text = feeData.m_nTime.ToString() + LocalLang.UITxtConst.HOUR;

        if(IsFree(m_nCurrFeeId))
        {
            feeData = MarketMgr.i.GetDataById(0);
        }

        m_txtAucFee.text = feeData.m_nCount.ToString();
        // spritename
        m_spFee.spriteName = (feeData.m_nType == 1 ? "gold" : "bone");

        // 按钮显示
        int pre = m_nCurrFeeId - 1;
        // The arrow states use the same tests as ShowPreFee and ShowNextFee, so a greyed arrow
        // matches a step that would be ignored.
        if (pre <= 0)
        {
            SetBtnActive(false, m_btnLeft);
        }
        else
        {
            SetBtnActive(true, m_btnLeft);
        }
        int next = m_nCurrFeeId + 1;
        if(!MarketMgr.i.HasFeeId(next))
        {
            SetBtnActive(false, m_btnRight);

        }
        else
        {
            SetBtnActive(true, m_btnRight);
        }
    }
    /// <summary>
    /// 按钮不可用
    /// </summary>
    private void SetBtnActive(bool bActive, GameObject btn)
    {
        // Turning off the collider blocks clicks; the grey tint only shows that state.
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

    /// <summary>
    /// Only id 1 can be free, and only when the last add fell on another calendar day. For example,
    /// a last add yesterday and server time today returns true.
    /// </summary>
    private bool IsFree(int FeeId)
    {
        if (FeeId != 1)
        {
            return false;
        }

        DateTime lastAdd = DataFactory.MyUserData.m_lastAddTime;
        DateTime nowTime = BaseData.nowServerDateTime;

        Debug.Log("[lastAddTime] " + lastAdd.ToString());
        Debug.Log("[nowTime] " + nowTime.ToString());

        // Day, month and year are compared, so the time of day is ignored.
        if (lastAdd.Day == nowTime.Day
            && lastAdd.Month == nowTime.Month
            && lastAdd.Year == nowTime.Year)
        {
            return false;
        }
        return true;
    }

    public void Init(MarketObjType type)
    {
        m_type = type;

        m_txtAdd.text = LocalLang.Market.ADD;
        m_txtPrice.text = LocalLang.Market.PRICE;
        m_txtTime.text = LocalLang.Market.LIMIT;
        // Left empty here; ShowFee fills these when the panel is shown.
        m_txtAucTime.text = string.Empty;
        m_txtFee.text = LocalLang.Market.FEE;
        m_txtAucFee.text = string.Empty;
    }

    public void SetShow(bool bShow)
    {
        Tool.NGUIActive(gameObject, bShow);
        if (bShow)
        {
            // Only the other type's group is hidden; the matching group's active state is left as
            // it is.
            if (m_type == MarketObjType.Item)
            {
                Tool.NGUIActive(m_gDog, false);
            }
            else if (m_type == MarketObjType.Pet)
            {
                Tool.NGUIActive(m_gItem, false);
            }
            // Every showing resets the fee to entry 1 and refreshes the arrows.
            ShowFee(1);
        }
    }

    public void ShowDogInfo(GameData dogData)
    {
        Debug.Log("[MarketAddUI.ShowDogInfo]");
        m_dogData = dogData;
        m_type = MarketObjType.Pet;
        m_txtName.text = dogData.Name;
       
        m_txtDescribe.text = Tool.BreakLine(LocalLang.Market.TIP7, DES_WIDTH);
       
        m_textIcon.mainTexture = ResRef.i.dogPics(dogData.type);
        m_spSex.spriteName = dogData.IsBoy ? "sex_b" : "sex_g";
        SetShow(true);
        // Hides the note input; the wrapped tip stays until m_btnInput opens the input.
        SetShowDesInput(false);
    }

    public void ShowItemInfo(BagItem bagItem)
    {
        Debug.Log("[MarketAddUI.ShowItemInfo]");
        m_bagItem = bagItem;
        m_type = MarketObjType.Item;
        m_txtName.text = bagItem.key;
        m_txtDescribe.text = Tool.BreakLine(LocalLang.Market.TIP7, DES_WIDTH);
        
        m_textIcon.mainTexture = Store.i.GetIconTt(ItemMgr.i[m_bagItem.sId].iconId);
        // Sets the usage bar width to 104 * per, so per 0.5 gives 52; per 0 gives width 1, not 0.
        float per = m_bagItem.per;
        if (per == 0.0f)
        {
            m_spUse.transform.localScale = new Vector3(1, 16, 1);
        }
        else
        {
            m_spUse.transform.localScale = new Vector3(104 * per, 16, 1);
        }
        SetShow(true);
		SetShowDesInput(false);
    }

    private void OnBtnClick(GameObject obj)
    {
        if (obj == m_btnAdd)
        {
			// 拍卖备注
			string toBase64 = m_inputDes.text;
			// The note is encoded before any check and passed as the last argument of both send
			// calls.
			toBase64 = CommonUtils.Base64Encode(toBase64);

            string strPrice = m_input.text;
            if(CommonUtils.IsEmpty(strPrice))
            {
                TipDlg.i.AlertMsg(LocalLang.CommConst.STR_PROMPT, LocalLang.Market.TIP3, LocalLang.OK);
                return;
            }
            if(!IsNumberOnly(strPrice))
            {
                TipDlg.i.AlertMsg(LocalLang.CommConst.STR_PROMPT, LocalLang.Market.TIP1, LocalLang.OK);
                return;
            }
            // IsNumberOnly has already checked that int.TryParse succeeds, so Parse gets a
            // parsable value.
            int iPrice = int.Parse(strPrice);
            // "0" passes the digit check and is rejected here; 1 is rejected next, so the lowest
            // accepted price is 2.
            if (iPrice <= 0)
            {
                TipDlg.i.AlertMsg(LocalLang.CommConst.STR_PROMPT, LocalLang.Market.TIP2, LocalLang.OK);
                return;
            }

            if(iPrice < 2)
            {
                TipDlg.i.AlertMsg(LocalLang.CommConst.STR_PROMPT, LocalLang.Market.TIP5, LocalLang.OK);
                return;
            }
            
            // 货架是否已满
            int cntUp = MarketMgr.i.GetTypeDict(3).m_nTotalCount;
            Debug.Log("已经上架（且未过期）的物品总数 : " + cntUp);
            if (cntUp >= 20)
            {
                string strTip = string.Format(LocalLang.Market.TIP6, 20);
                TipDlg.i.AlertMsg(LocalLang.CommConst.STR_PROMPT, strTip, LocalLang.OK);
                return;
            }

            // The same entry 0 swap as in ShowFee, so the balance check uses the cost that was
            // shown.
            MarketFeeData feeData = MarketMgr.i.GetDataById(m_nCurrFeeId);
            if (IsFree(m_nCurrFeeId))
            {
                feeData = MarketMgr.i.GetDataById(0);
            }

            // 费用是否足够
            if (feeData.m_nType == 1 && feeData.m_nCount > DataFactory.MyUserData.gameMoney)
            {
                // 金币不足
                TipDlg.i.AlertMsg(LocalLang.CommConst.STR_PROMPT, LocalLang.ConfirmUi.payTip, LocalLang.OK);
                return;
            }
            // For type 2, the cost is compared against rmbMoney and bindRMB added together.
            if (feeData.m_nType == 2 && feeData.m_nCount > (DataFactory.MyUserData.rmbMoney + DataFactory.MyUserData.bindRMB))
            {
                // 骨头不足
                TipDlg.i.AlertMsg(LocalLang.CommConst.STR_PROMPT, LocalLang.ConfirmUi.rmbTip, LocalLang.OK);
                return;
            }
            
            // 发送拍卖请求
            if (m_type == MarketObjType.Item)
            {
                MarketMgr.i.SendAddItemRQ(m_bagItem.sId ,m_bagItem.idx ,iPrice ,m_CheckGold.isChecked, m_nCurrFeeId, m_bagItem.std.name, toBase64);
            }
            else if (m_type == MarketObjType.Pet)
            {
                // The main dog cannot be listed; this is checked only after the price and fee
                // checks pass.
                if(m_dogData.dogId == DataFactory.MyUserData.mainDog)
                {
                    TipDlg.i.AlertMsg(LocalLang.CommConst.STR_PROMPT, LocalLang.Market.TIP4, LocalLang.OK);
                    return;
                }
                MarketMgr.i.SendAddPetRQ(m_dogData.dogId, iPrice, m_CheckGold.isChecked, m_nCurrFeeId, m_dogData.Name, toBase64);
            }
        }
        else if (obj == m_btnLeft)
        {
            ShowPreFee();
        }
        else if(obj == m_btnRight)
        {
            ShowNextFee();
        }
		else if (obj == m_btnInput)
		{
			// Once the input is open, more clicks do nothing; ShowDogInfo or ShowItemInfo hides it
			// again.
			if(!m_bDesInput)
			{
				// 如果没有显示 就显示出来
				SetShowDesInput(true);
			}
		}
    }

	private bool IsNumberOnly(string toVerified)
    {
        // The pattern also matches an empty string or an overlong one, but TryParse rejects those;
        // "2147483648" matches and then fails to parse.
        System.Text.RegularExpressions.Regex reg = new System.Text.RegularExpressions.Regex(@"^[0-9]*$");
        int parsed;
        return reg.IsMatch(toVerified) && int.TryParse(toVerified, out parsed);
    }

	private void SetShowDesInput(bool bShow)
    {
        m_bDesInput = bShow;
        Tool.NGUIActive(m_bDesInput, m_inputDes.gameObject);
        if(bShow)
        {
            // The tip is cleared so that the open input takes its place.
            m_txtDescribe.text = string.Empty;
        }
    }
}

/*
 * Detail and purchase form for one store type the family can open. SetData shows the panel, resets
 * the inputs and fills the labels and icon from the AuctionStoreStd. OnClickBuyBtn checks, in
 * order, that fewer than three stores are open, that the name is not empty or the placeholder,
 * that the family has enough money for nRateMoney, and that the rate entry is positive. It then
 * asks AuctionStreetLogic to create the store. On a success reply the family's money is reduced
 * locally and the panel closes, which also drops the stored template.
 */
using UnityEngine;

public class AuctionStoreItemDetailUI : MonoBehaviour
{
    public UITexture icon;
    public TextMesh buyBtnName;
    public TextMesh cancelName;
    public TextMesh inputStoreName;
    public TextMesh storeRateMoney;
    public TextMesh storeRateNum;
    public TextMesh inputDeclare;
    public TextMesh lbl_desName;
    public TextMesh m_lblPerDay;
    public YxInput input_RateMoney;
    public YxInput input_Name;
    public YxInput input_Des;

    /// <summary>
    /// Template set by SetData. The buy handler and the callback read it, so SetData must run
    /// first.
    /// </summary>
    AuctionStoreStd m_stdData;

    void Awake()
    {

    }

    // Use this for initialization
    void Start()
    {

    }

    public void SetData(AuctionStoreStd itemData)
    {
        if (itemData == null)
            return;
        m_stdData = itemData;

        if (!gameObject.activeSelf)
            gameObject.SetActive(true);
        // ResetUI runs first; then the name and description inputs are overwritten with
        // placeholder prompts, which the buy check compares against.
        ResetUI();
        lbl_desName.text = LocalLang.STORE_DECLARE;
        buyBtnName.text = LocalLang.UITxtConst.BTNBUY;
        cancelName.text = LocalLang.UITxtConst.BTNCANCEL;
        input_Name.text = LocalLang.INPUT_STORE_NAME_HERE;
        input_Des.text = LocalLang.INPUT_STORE_DES_HERE;
        m_lblPerDay.text = LocalLang.ACTIVITY.RECHARGE_DIRECTION_3 + "/12" + LocalLang.UITxtConst.HOUR;
        input_RateMoney.mDefaultText = "0";

        // The icon key is built from the template id, e.g. nId 2 gives auction_house_2.
        icon.mainTexture = Store.i.GetIconTt("auction_house_" + itemData.nId);
    }

    public void OnClickCancelBtn()
    {
        gameObject.SetActive(false);
        m_stdData = null;
    }

    public void OnClickBuyBtn()
    {
        // Creation is blocked once the player's own store list holds three or more entries.
        if (AuctionStreetMgr.i.m_myAuctionDataLt.Count >= 3)//m_myAuctionDataLt是自己开了的 待续的商铺（自己开了3个不能再开了）
        {
            TipDlg.i.AlertMsg(string.Empty, LocalLang.FAMILY_CANT_ONLY_OPEN_THREE_STORE, LocalLang.OK);
            return;
        }

        if (0 >= input_Name.text.Length || input_Name.text == LocalLang.INPUT_STORE_NAME_HERE)
        {
            TipDlg.i.AlertMsg(string.Empty, LocalLang.STORE_NAME_CANT_BE_NULL, LocalLang.OK);
            return;
        }

        if (FamilyMgr.i.self_familyInfo.f_money < m_stdData.nRateMoney)
        {
            TipDlg.i.AlertMsg(string.Empty, LocalLang.FAMILY_MONEY_IS_NOT_ENOUTH, LocalLang.OK);
            return;
        }

        string str_Rate = input_RateMoney.text;
        // Empty or non-positive rate text is rejected, e.g. "0" or "-5" fails and "30" passes.
        if (Tool.IsEmpty(str_Rate) || CommonUtils.ParseInt(str_Rate) <= 0)
        {
            TipDlg.i.AlertMsg(string.Empty, LocalLang.STORE_RATE_MONEY_CANT_BE_NULL, LocalLang.OK);
            return;
        }

        AuctionStreetLogic.CreateStore(inputStoreName.text, FamilyMgr.i.self_familyInfo.f_id, inputDeclare.text,
            m_stdData.nId, CommonUtils.ParseInt(str_Rate), CreateAuctionCallBack);
    }

    void ResetUI()
    {
        input_RateMoney.text = "0";
        input_Name.text = string.Empty;
        input_Des.text = string.Empty;
    }

    void CreateAuctionCallBack(object param)
    {
        if (param == null)
            return;
        JSONObject jsonInfo = param as JSONObject;

        string strReleasTime = jsonInfo.GetRecd<string>("rm");

        // An rm field equal to "0" counts as success. Any other value leaves the form open with no
        // message.
        if ("0" == strReleasTime)
        {
            // Deducts the template's nRateMoney, not the amount typed into the rate input.
            FamilyMgr.i.self_familyInfo.f_money -= m_stdData.nRateMoney;//扣掉所估金额
            TipDlg.i.AlertMsg(string.Empty, LocalLang.CREATE_SUCCESS, LocalLang.OK);
            OnClickCancelBtn();
        }
    }
}

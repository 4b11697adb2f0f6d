/*
 * Edits the current auction store's name, declaration and rate. SetData copies the store values
 * into the inputs and shows the panel. OnClickModifyBtn validates the inputs and sends the change.
 * On a success code, the callback writes the inputs back into the same store object and hides the
 * panel. The panel hides itself in Awake and stays hidden until SetData receives non-null data.
 */
using UnityEngine;

public class AuctionHouseSettingUI : MonoBehaviour
{
    private static AuctionHouseSettingUI _ins;
    public static AuctionHouseSettingUI i { get { return _ins; } }


    public UITexture icon;
    public TextMesh buyBtnName;

    public TextMesh cancelName;

    public YxInput input_RateMoney;

    public TextMesh inputStoreName;
    public YxInput input_Name;
    public TextMesh storeRateMoney;
    public TextMesh storeRateNum;
    public YxInput input_Des;
    public TextMesh inputDeclare;
    public TextMesh lbl_desName;
    public TextMesh m_lblPerDay;

    private AuctionStoreData m_runData;
    void Awake()
    {
        _ins = this;
        gameObject.SetActive(false);

    }

    void Start()
    {
        // If SetData ran before the first activation, its data is applied again here; otherwise
        // m_runData is null and SetData returns at once.
        SetData(m_runData);

    }


    public void SetData(AuctionStoreData itemData)
    {
        if (null == itemData)
        {
            return;
        }

        m_runData = itemData;

        if (false == gameObject.activeSelf)
        {
            gameObject.SetActive(true);
        }
        

        ResetUI();
        lbl_desName.text = LocalLang.STORE_DECLARE;

        buyBtnName.text = LocalLang.MODIFY;
        cancelName.text = LocalLang.UITxtConst.BTNCANCEL;

        m_lblPerDay.text = LocalLang.ACTIVITY.RECHARGE_DIRECTION_3 + "/" + LocalLang.ACTIVITY.REGISTER_DIRECTION_2;

        icon.mainTexture = Store.i.GetIconTt("auction_house_" + itemData.auctionStd.nId);
    }

    public void OnClickCancelBtn()
    {
        gameObject.SetActive(false);
        m_runData = null;
    }

    public void OnClickModifyBtn()
    {
        // The name must be non-empty and the rate must parse to a positive number; an empty rate,
        // "0" or "-5" shows an alert and nothing is sent.
        if (0 >= input_Name.text.Length)
        {
            TipDlg.i.AlertMsg(string.Empty, LocalLang.STORE_NAME_CANT_BE_NULL, LocalLang.OK);
            return;
        }

        string nRateMoney = input_RateMoney.text;
        
        if (Tool.IsEmpty(nRateMoney) ||  CommonUtils.ParseInt(nRateMoney) <= 0)
        {
            TipDlg.i.AlertMsg(string.Empty, LocalLang.STORE_RATE_MONEY_CANT_BE_NULL, LocalLang.OK);
            return;
        }

        // If all three inputs equal the stored values, a notice is shown and no request is made.
        if (input_Name.text == m_runData.strName && input_Des.text ==  m_runData.strAuctionDeclare && input_RateMoney.text == m_runData.nRateMoney.ToString())
        {
            NoticeUi.iNote(LocalLang.NO_CHANGE_CANT_MODIFY);
            return;
        }
        // The stored store data is only changed in ModifyAuctionCallBack, after the reply arrives.
        AuctionStreetLogic.ModifyAuction(inputStoreName.text, m_runData.nId, inputDeclare.text, CommonUtils.ParseInt(input_RateMoney.text), ModifyAuctionCallBack);
    }

    void ResetUI()
    {
        input_RateMoney.text = m_runData.nRateMoney.ToString();
        input_Name.text = m_runData.strName;
        input_Des.text = Tool.BreakLine(m_runData.strAuctionDeclare,20);
        input_Name.InitManual();
        input_RateMoney.InitManual();
        input_Des.InitManual();
    }


    /// <summary>
    /// Anything that is not a JSONObject is ignored. Only an "rm" value of "0" counts as success;
    /// any other value leaves the data and the panel unchanged.
    /// </summary>
    public void ModifyAuctionCallBack(object param)
    {
        if (param == null)
        {
            return;
        }
        JSONObject jd = null;
        if (param is JSONObject)
        {
            jd = param as JSONObject;
        }
        else
        {
            return;
        }
        string rm = jd.GetRecd<string>("rm");
        if ("0" == rm)
        {
            TipDlg.i.AlertMsg(string.Empty, LocalLang.MODIFY_SUCCESS, LocalLang.OK);
            m_runData.nRateMoney = CommonUtils.ParseInt(input_RateMoney.text);
            m_runData.strName = input_Name.text;
            m_runData.strAuctionDeclare = input_Des.text;

            OnClickCancelBtn();
        }

    }
}

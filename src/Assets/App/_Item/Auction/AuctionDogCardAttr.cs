/*
 * Fills a draggable card with one dog's level, name, portrait, mood, sex and experience bar, and
 * keeps that dog so a later click can act on it. SetDogData has to run before OnBtnClick, because
 * both click branches pass on the stored data.
 */
using UnityEngine;

public class AuctionDogCardAttr : BaseDragItem
{
    public TextMesh m_txtLv;
    public TextMesh m_txtName;
    public TextMesh m_txtSee;

    public UITexture m_textIcon;    

    public UISprite m_spEmotion;
    public UISprite m_spExp;
    public UISprite m_spSex;

    public GameObject m_btnDetail;

    private GameData m_dogData;

    public void SetDogData(GameData dogData)
    {
        m_dogData = dogData;

      
        m_txtLv.text = dogData.Level.ToString();
        m_txtName.text = dogData.Name;
        
        if (null != m_txtSee)
        {
            m_txtSee.text = LocalLang.Market.SEE;
        }

        m_textIcon.mainTexture = ResRef.i.dogPics(dogData.type);

        UpdateMind(dogData);

        if (dogData.IsBoy)
        {
            m_spSex.spriteName = "sex_b";
        }
        else
        {
            m_spSex.spriteName = "sex_g";
        }

        // The bar's width scales with DogExp/MaxExp up to 92 units at a fixed height of 18. A zero
        // MaxExp skips the division, and a ratio of zero or less keeps a width of 1. Example: 30
        // of 60 exp gives 0.5, so the width is 46.
        if (0 == dogData.MaxExp)
        {
            m_spExp.transform.localScale = new Vector3(1, 18, 1);
        }
        else
        {
            float per = (float)dogData.DogExp / (float)dogData.MaxExp;
            if (per <= 0)
            {
                m_spExp.transform.localScale = new Vector3(1, 18, 1);
            }
            else
            {
                m_spExp.transform.localScale = new Vector3(92 * per, 18, 1);
            }
        }

    }

    /// <summary>
    /// A joy state other than joyous, normal or sad leaves the emotion sprite as it was.
    /// </summary>
    void UpdateMind(GameData dogData)
    {
        switch (dogData.GetJoyState())
        {
            case (int)JoyState.joyous:
                m_spEmotion.spriteName = "happy";
                break;
            case (int)JoyState.normal:
                m_spEmotion.spriteName = "soso";
                break;
            case (int)JoyState.sad:
                m_spEmotion.spriteName = "sad";
                break;
        }
    }

    /// <summary>
    /// The detail button opens the market detail window; any other clicked object shows the dog in
    /// the bag's add panel instead.
    /// </summary>
    void OnBtnClick(GameObject obj)
    {
        if (m_btnDetail == obj)
        {
            AuctionMarketDetailUI.OpenUI(m_dogData);
        }
        else
        {
            AuctionMarketUI.i.m_bagUI.m_addUI.ShowDogInfo(m_dogData);
        }
    }
}

/*
 * Card for one dog in the market. SetDogData stores the GameData and fills in the level, name,
 * icon, mood and sex sprites, an experience bar and a grow marker. Clicking m_btnDetail opens the
 * detail view; any other click shows the dog in the auction bag's add panel.
 */
using UnityEngine;

/// <summary>
/// unity code
/// </summary>
public class DogCardAttr : BaseDragItem {
	
	public UISprite m_spEmotion; 
	public UISprite m_spExp;
	public UISprite m_spSex;
	public UISprite m_spGrow;
	public UITexture m_textIcon;
	
	public TextMesh m_txtLv;
	public TextMesh m_txtName;
	public TextMesh m_txtSee;
	public GameObject m_btnDetail;
	
	private GameData m_dogData; 
	
	public void SetDogData(GameData dogData)
	{
		m_dogData = dogData;
		m_txtLv.text = dogData.Level.ToString();
		m_txtName.text = dogData.Name;
		
		if(m_txtSee!=null)
		{
		m_txtSee.text = LocalLang.Market.SEE;
		}
		m_textIcon.mainTexture = ResRef.i.dogPics(dogData.type);
		UpdateMind(dogData);
		m_spSex.spriteName = dogData.IsBoy? "sex_b":"sex_g";
		
		if(dogData.MaxExp == 0)
		{
			Debug.LogWarning("dogData.MaxExp == 0");
			m_spExp.transform.localScale = new Vector3(1,15,1);
		}
		else
		{
		// Bar width is 69 times the exp ratio; for example, 30 of 120 exp gives 0.25, which is a
		// width of 17.25. A zero MaxExp or a non-positive ratio gives width 1.
		float fPer = (dogData.DogExp*1.0f)/dogData.MaxExp;
		if(fPer <= 0) m_spExp.transform.localScale = new Vector3(1,15,1);
		
		//根据比例修改宽度
		else m_spExp.transform.localScale = new Vector3(69*fPer,15,1);
		}

		// The grow sprite is hidden when IsGrow is true.
		m_spGrow.alpha = dogData.IsGrow ? 0:1;

	}
	void UpdateMind(GameData dogData)
	{
		// Joy states other than 1 to 3 keep the previous sprite.
		switch(dogData.GetJoyState())
        {
            case 1:
                m_spEmotion.spriteName = "happy";
                break;
            case 2:
                m_spEmotion.spriteName = "soso";
                break;
            case 3:
                m_spEmotion.spriteName = "sad";
                break;
        }
	}
	
	
	
	
	void OnBtnClick(GameObject obj)
	{
		if(obj == m_btnDetail)
		{
		MarketDetailUI.OpenUI(m_dogData);
		}
		else
		{
		MarketAuctionUI.i.m_bagUI.m_addUI.ShowDogInfo(m_dogData);
		}
	}
	
}

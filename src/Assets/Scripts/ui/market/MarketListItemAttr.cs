/*
 * Renders one market listing row and routes its button clicks. SetData must be called first: it
 * stores the listing and its tab type, fills in the time, seller, price and item- or pet-specific
 * text, deselects the row, and picks a background from the row index. Selected later shows the
 * buttons allowed for the stored tab type. OnBtnClick passes the stored listing to MarketDetailUI
 * or to MarketMgr's request methods.
 */
using UnityEngine;

public class MarketListItemAttr : BaseDragItem
{
	/// <summary>
	/// Character widths handed to Tool.BreakLine: 14 for the seller block, 12 for the time and
	/// description text.
	/// </summary>
	private const int DES_WIDTH = 14;
	private const int DES_WIDTH2 = 12;
	
	public UITexture m_textIcon;
	public UISprite m_spPrice;
	public UISprite m_spUse;
	public UISprite m_spSex;
	public UISprite m_spBg;
	public UISprite[] m_spLines;
	public TextMesh m_txtName;
	public TextMesh m_txtDes;
	public TextMesh m_txtLimit;
	public TextMesh m_txtSellerName;
	public TextMesh m_txtPrice;
	public GameObject m_btnSee;
	public GameObject m_btnBuy;
	public GameObject m_btnRemove;
	public GameObject m_btnContinue;
	public GameObject m_gUse;

	/// <summary>
	/// Listing shown by this row; it stays null until SetData runs, and every click and selection
	/// reads it.
	/// </summary>
	private MarketListItemData m_data;
	/// <summary>
	/// Tab type stored by SetData; it decides which buttons Selected shows.
	/// </summary>
	private MarketType m_Type;

	/// <summary>
	/// n is the row's position in the list and only drives the background rotation; type is the
	/// MarketType value of the tab the row belongs to.
	/// </summary>
	public void SetData(MarketListItemData data, int type, int n)
	{
		m_data = data;
		m_Type = (MarketType)type;

		Tool.GetBtnText(m_btnBuy).text = LocalLang.Market.BUY;
		Tool.GetBtnText(m_btnRemove).text = LocalLang.Market.REMOVE;
		Tool.GetBtnText(m_btnContinue).text = LocalLang.Market.CONTINUE;

		System.Text.StringBuilder sb = new System.Text.StringBuilder();
		
		// Expired listings show their stored limit in hours, so 24 gives "24" plus the hour label.
		// Live ones show the hours and minutes left until m_endTime, measured against
		// BaseData.nowServerDateTime.
		if (type == (int)MarketType.MyExpire)
		{
			sb.Append(m_data.m_tradeData.m_nLimitTime);
			sb.Append(LocalLang.UITxtConst.HOUR);
		}
		else
		{
			System.TimeSpan leftTime = m_data.m_tradeData.m_endTime.Subtract(BaseData.nowServerDateTime);
			sb.Append(LocalLang.Market.LEFT);
			sb.Append(":");
			sb.Append(leftTime.Hours);
			sb.Append(LocalLang.UITxtConst.HOUR);
			sb.Append(leftTime.Minutes);
			sb.Append(LocalLang.UITxtConst.MINUTE);
		}
		m_txtLimit.text = Tool.BreakLine(sb.ToString(), DES_WIDTH2);

		// Seller block: the name on one line, and the seller ID in parentheses on the next.
		sb = new System.Text.StringBuilder();
		sb.Append(m_data.m_tradeData.m_strSellerName);
		sb.Append("\n");
		sb.Append("(");
		sb.Append(LocalLang.UITxtConst.BTNDOORID);
		sb.Append(":");
		sb.Append(m_data.m_tradeData.m_strSellerID);
		sb.Append(")");
		
		m_txtSellerName.text = Tool.BreakLine(sb.ToString(), DES_WIDTH);

		m_txtPrice.text = m_data.m_tradeData.m_nPrice.ToString();
		// The currency sprite follows m_bGold: gold when true, bone otherwise.
		m_spPrice.spriteName = m_data.m_tradeData.m_bGold ? "gold" : "bone";
		
		
		// A listing carries either a bag item or a pet, and the bag item is checked first. A
		// listing with neither keeps whatever name, icon and description the row showed before.
		if (m_data.m_bagItem != null)
		{
			SetItemData(m_data);
		}
		else if (m_data.m_dogData != null)
		{
			SetDogData(m_data);
		}
		
		// Deselecting here hides every action button, so a freshly filled row starts with none
		// shown.
		Selected(false);
		SetBgAndLines(n);
	}
	
	/// <summary>
	/// Item variant: shows the usage bar and hides the sex sprite, then fills the name,
	/// description, bar width and icon from the bag item.
	/// </summary>
	private void SetItemData(MarketListItemData data)
	{
		BagItem bag = data.m_bagItem;
		
		Tool.NGUIActive(true, m_gUse);
		Tool.NGUIActive(false, m_spSex.gameObject);

		m_txtName.text = bag.std.name;
		string str = m_data.m_tradeData.m_strSellerDes;
		// An empty seller description falls back to the item's standard description.
		if (CommonUtils.IsEmpty(str))
		{
			Debug.Log("玩家描述为空");
			str = bag.std.des;
		}
		// Texts of 24 characters or more are cut to their first 23 plus "...", so a 30-character
		// text becomes 26 characters.
		if (str.Length >= 24)
		{
			str = str.Substring(0, 23) + "...";
		}
		m_txtDes.text = Tool.BreakLine(str, DES_WIDTH2);

		// The bar's x scale is 104 times per, so per 0.5 gives 52; per 0 uses 1 instead of 0.
		float per = bag.per;
		if (per == 0)
		{
			m_spUse.transform.localScale = new Vector3(1, 16, 1);
		}
		else
		{
			m_spUse.transform.localScale = new Vector3(104 * per, 16, 1);
		}
		
		m_textIcon.mainTexture = Store.i.GetIconTt(ItemMgr.i[bag.sId].iconId);
	}
	
	/// <summary>
	/// Pet variant: hides the usage bar and shows the sex sprite. Unlike the item variant, it never
	/// truncates the description.
	/// </summary>
	private void SetDogData(MarketListItemData data)
	{
		GameData dog = data.m_dogData;
		
		Tool.NGUIActive(false, m_gUse);
		Tool.NGUIActive(true, m_spSex.gameObject);
		
		m_txtName.text = dog.Name;
		string str = m_data.m_tradeData.m_strSellerDes;
		// With no seller description, a four-line summary is built from level, hunxue and dx, plus
		// a last line chosen by xt.
		if (CommonUtils.IsEmpty(str))
		{
			Debug.Log("玩家描述为空");
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			sb.Append("LV.");
			sb.Append(dog.Level);
			sb.Append("\n");
			sb.Append(LocalLang.BabyConst.SLT_HUNXUE_DES);
			sb.Append(dog.hunxue);
			sb.Append("\n");
			sb.Append(LocalLang.DogInfoConst.ARR_1);
			sb.Append(dog.dx);
			sb.Append("\n");
			// An xt of 50 or less shows STR_FCZ. Above 50 it shows the name at DOG_NAMES[type - 1]
			// with xt as a percent, so type 2 and xt 75 give DOG_NAMES[1] followed by "(75%)".
			string tempStr = dog.xt <= 50 ? LocalLang.DogInfoConst.STR_FCZ : Constants.DOG_NAMES[dog.type - 1] + "(" + dog.xt + "%)";
			sb.Append(tempStr);
			str = sb.ToString();
		}
		m_txtDes.text = Tool.BreakLine(str, DES_WIDTH2);
		
		m_spSex.spriteName = dog.IsBoy ? "sex_b" : "sex_g";
		
		m_textIcon.mainTexture = ResRef.i.dogPics(dog.type);
	}

	/// <summary>
	/// Cycles three backgrounds by row index: n % 3 of 0, 1 and 2 picks bg_item3, bg_item2 and
	/// bg_item1, so n = 4 gets bg_item2. m_spLines must hold at least four sprites, and each gets
	/// the matching line sprite.
	/// </summary>
	private void SetBgAndLines(int n)
	{
		int tempIdx = n % 3;
		if (tempIdx == 0)
		{
			m_spBg.spriteName = "bg_item3";
			for (int i = 0; i < 4; i++)
			{
				m_spLines[i].spriteName = "bg_itemline3";
			}
		}
		else if (tempIdx == 1)
		{
			m_spBg.spriteName = "bg_item2";
			for (int i = 0; i < 4; i++)
			{
				m_spLines[i].spriteName = "bg_itemline2";
			}
		}
		else
		{
			m_spBg.spriteName = "bg_item1";
			for (int i = 0; i < 4; i++)
			{
				m_spLines[i].spriteName = "bg_itemline1";
			}
		}
	}	
	
	/// <summary>
	/// Clicking the row itself selects it through MarketUI. See opens MarketDetailUI for the item
	/// or pet. Buy, Remove and Continue hand the stored listing to MarketMgr, which builds the
	/// request.
	/// </summary>
	private void OnBtnClick(GameObject obj)
	{
		if (obj == gameObject)
		{
			MarketUI.i.SetSelected(this);
		}
		else if (obj == m_btnSee)
		{
			if (m_data.m_bagItem != null)
			{
				MarketDetailUI.OpenUI(m_data.m_bagItem);
			}
			else if (m_data.m_dogData != null)
			{
				MarketDetailUI.OpenUI(m_data.m_dogData);
			}
		}
		else if (obj == m_btnBuy)
		{
			MarketMgr.i.SendBuyRQ(m_data);
		}
		else if (obj == m_btnRemove)
		{
			MarketMgr.i.SendRemoveRQ(m_data);
		}
		else if (obj == m_btnContinue)
		{
			MarketMgr.i.SendContinueAddRQ(m_data);
		}
	}

	/// <summary>
	/// Selecting applies ShowOptions for the row's type first. Then, for bag items only, it hides
	/// See and shows it again depending on bit fields of nId; pet rows keep See as ShowOptions set
	/// it. Deselecting hides all four buttons.
	/// </summary>
	public void Selected(bool bSel)
	{
		if (bSel)
		{
			ShowOptions(m_Type);
			BagItem i = m_data.m_bagItem;
			if (i != null)
			{
				Debug.Log("****************************");
				Tool.NGUIActive(false, m_btnSee);
				// nId & 0x70000000 picks a group, and further masks decide within it. See is shown
				// only for the masked values listed, except in group 0x30000000, where it is shown
				// for every value except those listed; anything unmatched leaves See hidden. For
				// example, nId 0x10000005 falls in group 0x10000000 and shows See.
				switch (i.nId & 0x70000000)
				{
				case 0x30000000:
					switch (i.nId & 0x301f0000)
					{
					case 0x30130000:
						Debug.Log("春春丸不显示");
						break;
					default:
						switch (i.nId & 0x7ff00000)		//按键上对应的查看按钮 当功能消耗物品无法被查看
						{
						case 0x30400000:
						case 0x30500000:
						case 0x30700000:
							break;
						default:
							Tool.NGUIActive(true, m_btnSee);
							break;
						}
						break;
					}
					break;
				case 0x20000000:
					switch (i.nId & 0x7ff00000)
					{
					case 0x20400000:
						Tool.NGUIActive(true, m_btnSee);
						break;
					}
					break;
				case 0x10000000:
					Tool.NGUIActive(true, m_btnSee);
					break;
				case 0x40000000:
					switch (i.nId & 0x7ff00000)
					{
					case 0x40100000:
					case 0x40200000:
					case 0x40500000:
						Tool.NGUIActive(true, m_btnSee);
						break;
					}
					break;
				default:
					Debug.Log("___default");
					break;
				}
			}
		}
		else
		{
			ShowOptions(MarketType.None);
		}
	}

	/// <summary>
	/// Button sets per tab: Item and Pet show Buy and See; MyAdd shows Remove and See; MyExpire
	/// adds Continue to those; None hides all. Any other type leaves the buttons untouched.
	/// </summary>
	private void ShowOptions(MarketType type)
	{
		switch (type)
		{
		case MarketType.None:
			Tool.NGUIActive(false, m_btnBuy);
			Tool.NGUIActive(false, m_btnRemove);
			Tool.NGUIActive(false, m_btnSee);
			Tool.NGUIActive(false, m_btnContinue);
			break;
		case MarketType.Item:
		case MarketType.Pet:
			Tool.NGUIActive(true, m_btnBuy);
			Tool.NGUIActive(false, m_btnRemove);
			Tool.NGUIActive(true, m_btnSee);
			Tool.NGUIActive(false, m_btnContinue);
			break;
		case MarketType.MyAdd:
			Tool.NGUIActive(false, m_btnBuy);
			Tool.NGUIActive(true, m_btnRemove);
			Tool.NGUIActive(true, m_btnSee);
			Tool.NGUIActive(false, m_btnContinue);
			break;
		case MarketType.MyExpire:
			Tool.NGUIActive(false, m_btnBuy);
			Tool.NGUIActive(true, m_btnRemove);
			Tool.NGUIActive(true, m_btnSee);
			Tool.NGUIActive(true, m_btnContinue);
			break;
		}
	}
}

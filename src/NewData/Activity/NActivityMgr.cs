/*
 * A lazy singleton that keeps lottery state between openings of the wheel screen and talks to the
 * server with 'loty' messages: '2' asks for the prize list and '3' for a draw. ParseInitMsg caches
 * the list and hands it to NActivity. ParseGetMsg passes the drawn index to NActivity and adds the
 * prize to the bag or to the user's data. A separate static xml setter loads activity config into
 * nItemDic and the static date and visibility fields.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

public class NActivityMgr
{
    private static NActivityMgr _i;

    /// <summary>
    /// Activity id → item id → config row, rebuilt on each xml set.
    /// </summary>
    private static Dictionary<int, Dictionary<int, NewActivityItem>> nItemDic = new Dictionary<int, Dictionary<int, NewActivityItem>>();
    public bool isNormal = false;
    public static DateTime startDateTime;
    public static DateTime endDateTime;
    
    private static bool newActivityVisible = false;
    
    public static bool NewActivityVisible
    {
        get { return newActivityVisible; }
    }
	private bool hasInit;
	private string[] items;
	private int finalIndex;
	public string awardItem = string.Empty;
    public static NActivityMgr i
    {
        get
        {
            if (_i == null)
            {
                _i = new NActivityMgr();
            }
            return _i;
        }
    }
    public static string xml
    {
        set
        {
            // A null value keeps the old config. Each top node's attributes overwrite the static
            // dates and visibility, so the last node that has them wins; a missing id counts as 0,
            // and a repeated child id replaces the earlier row.
            if (value == null)
                return;

            nItemDic.Clear();

            XmlNode node = XMLFactory.ParseXML(value) as XmlNode;
            foreach (XmlNode n in node.ChildNodes)
            {
                int mid = 0;
                foreach (XmlAttribute at in n.Attributes)
                {
                    switch (at.Name)
                    {
						case "id":
							mid = int.Parse(at.Value);
							break;
						case "startTime":
							startDateTime = CommonUtils.DateParse(at.Value);
							break;
						case "endTime":
							endDateTime = CommonUtils.DateParse(at.Value);
							break;
						case "visib":
							newActivityVisible = (int.Parse(at.Value) == 1) ? true : false;
							break;
                    }
                }

                if (!nItemDic.ContainsKey(mid))
                {
                    nItemDic[mid] = new Dictionary<int, NewActivityItem>();
                }

                foreach (XmlNode in2 in n.ChildNodes)
                {
                    NewActivityItem mitem = new NewActivityItem();

                    foreach (XmlAttribute at2 in in2.Attributes)
                    {
                        switch (at2.Name)
                        {
                            case "id":
                                mitem.id = int.Parse(at2.Value);
                                break;
                            case "item":
                                mitem.items = at2.Value.Split(new char[] { '_' });
                                break;
                            case "prop":
                                mitem.prop = int.Parse(at2.Value);
                                break;
                        }
                    }

                    nItemDic[mid][mitem.id] = mitem;
                }
            }
        }
    }

	public void InitActivity()
	{
		// After the first init reply the cached items are reused and no request is sent.
		if (!hasInit)
		{
			SendLotteryInitMsg();
		}
		else
		{
			NActivity.i.InitActivity(items);
		}
	}
	
	public void SendLotteryInitMsg()
	{
		GameUtils.SendMsg("loty", "2");
	}
	
	public void ParseInitMsg(JSONObject json)
	{
		Debug.Log("NActivityMgr ParseInitMsg Send:" + json.SendDataJosn);
		Debug.Log("NActivityMgr ParseInitMsg Recd:" + json.RecdDataJosn);
		if (json.RecdHasKey("lottery_data"))
		{
			string data = json.GetRecd<string>("lottery_data");
			// Only the first '|' part is used, split on '_': 'a_b|x' gives items a and b.
			string[] ss = data.Split(new char[]{'|'});
			string sitems = ss[0];
			items = sitems.Split(new char[]{'_'});
			hasInit = true;
			NActivity.i.InitActivity(items);
		}
	}
	
	public void SendLotteryGetMsg()
	{
		GameUtils.SendMsg("loty", "3");
	}
	
	public void ParseGetMsg(JSONObject json)
	{
		Debug.Log("NActivityMgr ParseGetMsg Send:" + json.SendDataJosn);
		Debug.Log("NActivityMgr ParseGetMsg Recd:" + json.RecdDataJosn);
		NActivity.i.UpdateMoney();
		if (json.RecdHasKey("lndex"))
		{
			// The index points into the cached items, so ParseInitMsg must have run first.
			finalIndex = json.GetRecd<int>("lndex");
			NActivity.i.SetFinalIndex(items[finalIndex]);
		}
		if (json.RecdHasKey("bd"))
		{
			Hashtable bagData = json.GetRecd<Hashtable>("bd");
			awardItem = CommonUtils.GetVal<string>(bagData, "i");
			
			Debug.Log("收到物品: " + awardItem);
			string bagIndex = CommonUtils.GetVal<string>(bagData, "idx");
			// An empty bag item id adds nothing.
			if (!CommonUtils.IsEmpty(awardItem))
			{
				BagMgr.i.AddItem(awardItem, bagIndex);
			}
		}
		if (json.RecdHasKey("dd"))
		{
			// Pet data is registered with the user and the data store, and the dog is built only
			// when the player is in the Room.
			awardItem = items[finalIndex];
			Hashtable dogData = json.GetRecd<Hashtable>("dd");
            GameData gameData = ShopMgr.GetGameData(dogData);
			gameData.Init(DataFactory.MyUserData.ID);
			DataFactory.MyUserData.AddGameData(gameData);
            DataFactory.SetData<GameData>(gameData.key, gameData);
			if (Global.i.loc == Locale.Room)
			{
				GameData megaData = DataFactory.MyUserData.GetGameData(gameData.dogId);
				if (megaData != null)
				{
					DogMgr.i.BldDog(megaData);
				}
			}
		}
	}
	
	public string GetFinalItemId()
	{
		// Empty string until items exist and the index is in range.
		if (items != null && items.Length > finalIndex)
		{
			return items[finalIndex];
		}
		return string.Empty;
	}
}

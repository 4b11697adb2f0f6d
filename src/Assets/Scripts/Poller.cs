/*
 * Drives periodic game logic through one lazily created instance. Update runs item updates on
 * every call and, once the game is entered, per-frame manager updates, a per-second tick timed by
 * Unity's Time.time and a per-minute tick timed by DateTime. The minute tick sends the server
 * polls and runs the 5- and 10-minute checks.
 */
using UnityEngine;
using System;

public class Poller
{
    DateTime prevMinTime;

    private Poller() { }
    private static Poller _i;

    public static Poller i
    {
        get
        {
            // Init runs once, right after creation, so the minute timer starts at first access.
            if (_i == null)
            {
                _i = new Poller();
                _i.Init();
            }
            return Poller._i;
        }
    }

    private void Init()
    {
        prevMinTime = DateTime.Now;
    }
    #region Update
    float preSecTime;
    private void UpdatePerSecond()
    {
        // preSecTime starts at 0, so the first tick fires once Time.time reaches 1 second.
        if (Time.time - preSecTime < 1f)
        {
            return;
        }

        preSecTime = Time.time;
        MoneyManager.Instance.UpdateSecond();
        
        PayFileOpt.i.Update();
    }

    DateTime preOnline5 = DateTime.Now;
    DateTime preOnline10 = DateTime.Now;
    
    private void UpdatePerMin()
    {
        if (!Global.i.isEnterGame)
        {
            prevMinTime = DateTime.Now;
            return;
        }
        if (DateTime.Now.Subtract(prevMinTime).TotalSeconds < 60)
        {
            return;
        }

        prevMinTime = DateTime.Now;
        UpdDogAttr();
        MsgManager.Instance.UpdatePerMin();
        GiftManager.i.UpdatePerMin();
        GetMsgPer5Min();
        GetMsgPer10Min();
        MoneyManager.Instance.UpdatePerMin();
        DataFactory.MyUserData.FreshCareDog();
      
        //上交积分
        if (DataFactory.MyUserData.prop.family_id > 0 && DataFactory.MyUserData.prop.family_post == 106)
        {
            GameUtils.SendMsg("up", "8", new object[] { "fresh_type", "1", "u", DataFactory.MyUserId });
        }
    }


    private void GetMsgPer5Min()
    {
        // msg_server_lst_prt_api
        JSONObject json = GameUtils.GetJSONObject("pr", "1");
        json.JustAdd("msg_s", true);
        // The request is sent on every minute tick; lft is 1 only on the first tick at least 5
        // minutes after the last 1 (or after creation), otherwise 0.
        if (DateTime.Now.Subtract(preOnline5).TotalMinutes >= 5)
        {
            json.Add("lft", 1);
            preOnline5 = DateTime.Now;
        }
        else
        {
            json.Add("lft", 0);
        }
        GameUtils.SendMsg(json);

        if (BaseData.showWorldMsg)
        {
            GameUtils.SendMsg("world_msg", "1", new object[] { "id", WorldMsgMng.i.maxId });
        }
    }

    void GetMsgPer10Min()
    {
        // This is only checked on minute ticks, so it fires on the first tick at or past 10
        // minutes.
        if (DateTime.Now.Subtract(preOnline10).TotalMinutes >= 10)
        {
            ParkMgr.i.ChkFrdLive();
            preOnline10 = DateTime.Now;
        }
    }

    public void UpdatePerFrame()
    {
        MoneyManager.Instance.Update();
        MsgManager.Instance.Update();
        DogMgr.i.Update();
        TaskManager.Update();
        IconManager.Update();
        GiftManager.i.Update();
        InterMng.Instance.Update();
        CacheMng.i.Update();
    }

    public void Update()
    {
        ItemManager.Update();

        // ItemManager.Update above runs even before the game is entered; everything below waits
        // for it.
        if (Global.i == null || !Global.i.isEnterGame)
        {
            return;
        }

        UpdatePerFrame();
        UpdatePerSecond();
        UpdatePerMin();
    }
#endregion
    public void UpdDogAttr()
    {
    }
    
}

/*
 * Queues outgoing JSON requests and, on each Update, sends at most one after a 0.05 s gap and
 * processes at most one queued response. SendMsg resets the try counter and AddSend enqueues.
 * SendExecute picks the target URL and posts through HTTPBase with AddRespose as the callback that
 * fills responseList. ResposeExecute parses good replies through ParseResp, which dispatches by
 * the "m" key to a BaseAction, and hands failures to HttpTimeOut, which may queue them again.
 * While checkNet is set, CheckNet runs instead of either queue; a logout stops sending for this
 * instance.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Net;

public class HTTPClientManager
{
    private static HTTPClientManager instance;

    /// <summary>
    /// Minimum seconds between two sends, compared against Time.time.
    /// </summary>
    private float sleepTime = .05f;
    private float preSendTime = 0;
	bool logout = false;
    Queue<JSONObject> requestList;
    Queue<ResponseData> responseList;
	
    //try to send no response count
    private int timeoutCnt;
	// net unreachable and wifi enalbe need go into check net status
	bool  checkNet = false;
	
    /// <summary>
    /// Compared with HTTPBase's cookie in CheckCookie once the game is entered; while empty, the
    /// check always passes.
    /// </summary>
    public string browserCookie;
	
    /// <summary>
    /// Refreshed only when a server reply is dispatched; Logout uses its age to choose the message.
    /// </summary>
    private DateTime clientLastConnectDate;

    private HTTPClientManager()
    {
        clientLastConnectDate = DateTime.Now;
        requestList = new Queue<JSONObject>();
        responseList = new Queue<ResponseData>();
		checkNet = false;
	    logout = false;
        timeoutCnt = 0;
        browserCookie = string.Empty;
    }

    public static HTTPClientManager i
    {
        get
        {
            if (instance == null)
            {
                instance = new HTTPClientManager();
            }
            return instance;
        }
    }
	
    /// <summary>
    /// Resets trycnt to 0 so each new message gets a fresh retry budget; AddSend adds one per
    /// enqueue.
    /// </summary>
    public void SendMsg(JSONObject json)
    {
        json.JustAdd("trycnt", 0);
        AddSend(json);
    }

    private void AddSend(JSONObject json)
    {
		// When the network is reachable but not ABLE, a check starts and checkNet makes Update
		// poll CheckNet instead of sending; the request is still queued.
		if(!Native.i.NotReachable && Native.i.netState != NetState.ABLE)
		{
			// go into check net status
			Native.i.CheckNetAble();
			checkNet = true;
		}

        // The queue holds at most 250 requests; beyond that the request is dropped with a warning.
        if (requestList.Count < 250)
        {
            int tryCnt = json.GetSend<int>("trycnt");
            // okCnt is the attempt limit once the game is entered: 2 for "c" and "e", 1 for any
            // other. Before entering, up to 21 attempts pass. Example: an "e" request with trycnt
            // 1 after entering is queued again as 2, and the next AddSend drops it.
            int okCnt = 1;
            string m=  json.GetSend<string>("m");  
            switch(m)
            {
                case "c" :
                case "e" :
                    okCnt = 2;
                    break;
                default:
                    break;
            }
			if (tryCnt>20 || Global.i.isEnterGame && tryCnt>=okCnt)
            {
                return;
            }
            json.JustAdd("trycnt", tryCnt + 1);
		

            requestList.Enqueue(json);
        }
        else
        {
            Debug.LogWarning("[HTTPClientManager.AddSend] Too many requests !");
        }
    }

    private void AddRespose(ResponseData data)
    {
        responseList.Enqueue(data);
    }

    /// <summary>
    /// Must be called every frame by its owner; while checkNet is set, neither queue is processed.
    /// </summary>
    public void Update()
    {
		if(checkNet)
		{
			CheckNet();
			return;
		}
		
        SendExecute();
        ResposeExecute();
    }

    private void ResposeExecute()
    {
        // Handles one response per call. A response with a www object is judged by its error
        // strings and parsed from wwwText; otherwise only status 200 is parsed. Any failure
        // increments timeoutCnt and goes to HttpTimeOut; any success resets it to 0.
        if (responseList.Count <= 0)
        {
            return;
        }
        ResponseData data = responseList.Dequeue();
        if (data.www != null)
        {


            if ((!CommonUtils.IsEmpty(data.respError) || !CommonUtils.IsEmpty(data.www.error)))
            {
                Debug.Log("HTTPClientManager.ResposeExecute] respError : " + data.respError + ", data.www.error : " + data.www.error + ", send json : " + data.sendJson.ToString());
                timeoutCnt++;
                HttpTimeOut(data.sendJson);
                return;
            }
            timeoutCnt = 0;
            bool f = ParseResp(data.wwwText, data.sendJson, true);
            // ParseResp returns false only for a reply that does not parse. Such a request is
            // queued again only before the game is entered, where it counts against trycnt;
            // otherwise the response data is released.
            if (!f && !Global.i.isEnterGame)
            {
                //main cmd may be had no success
                AddSend(data.sendJson);
            }
            else
            {
                data.GC();
            }
            return;
        }


        switch ((HttpStatusCode)data.status)
        {
            case HttpStatusCode.OK:
                timeoutCnt = 0;
                bool f = ParseResp(data.resp, data.sendJson, true);
                if (!f && !Global.i.isEnterGame)
                {
                    //main cmd may be had no success
                    AddSend(data.sendJson);
                }
                else
                {
                    data.GC();
                }
                break;
            default:
                timeoutCnt++;
                HttpTimeOut(data.sendJson);
                break;
        }

    }

    private void SendExecute()
    {
        if (logout || requestList.Count <= 0 || checkNet)
        {
            return;
        }

        // With sleepTime 0.05, at most about 20 requests go out per second.
        if (Time.time - preSendTime < sleepTime)
        {
            return;
        }
        preSendTime = Time.time;

		// On a cookie mismatch the request stays queued, but the logout flag blocks all later
		// sends.
		if(!CheckCookie())
		{
			Logout();
			return;
		}

        // Routing: an explicit http_url wins, then msg_s selects the message server, then m
        // "battlemsg" the battle server, otherwise the main server. Every reply comes back through
        // AddRespose.
        JSONObject json =requestList.Dequeue();
        Debug.Log ("send json："+json.ToString());
        //多次操作会出现显示时间过长,设置超时时间为50秒
        HTTPBase.TimeoutTime = 50 * 1000;
		
		// world confirm write to http_url
        if (json.SendHasKey("http_url"))
        {
            string temp = json.GetSend<string>("http_url");
            HTTPBase.PostDataThread(temp, json, new ResponseExecute(AddRespose));
        }
        else
        {
            bool chkUrl = json.SendHasKey("msg_s");
            if (chkUrl)
            {
                 HTTPBase.PostDataThread(UrlMgr.msgServer, json, new ResponseExecute(AddRespose));
            }
            else 
            {
               string m =   json.GetSend<string>("m");
                if (m == "battlemsg")
                {
                    HTTPBase.PostDataThread(UrlMgr.battleSrv, json, new ResponseExecute(AddRespose));
                }
                else
                {
                    HTTPBase.PostDataThread(UrlMgr.server, json, new ResponseExecute(AddRespose));
                }
            }
        }

    }

	// check net cycle
	bool  CheckNet()
	{
		// Polled every Update while checkNet is set. NONE keeps waiting. ABLE resumes and clears
		// the notice. ENABLE resumes and shows the network alert unless the game is entered with
		// userCache on. The result is always true.
		Debug.Log("[HTTPClientManager.CheckNet] netState ; " + Native.i.netState);

		switch(Native.i.netState)
		{
			case NetState.NONE:
			break;
			
			case NetState.ABLE:
				checkNet = false;
				NoticeUi.Unact ();
			break;
			
			case NetState.ENABLE:
				checkNet = false;
				if(!Global.i.isEnterGame || !Constants.userCache)
				{
					Native.i.AlertNetEnable  (false);
				}
			break;		
		}

		return true;
	}
	// check Cookie is corrent
	bool  CheckCookie()
	{
		// Returns false only when the game is entered, HTTPBase holds a cookie, both cookies are
		// non-empty and they differ. On non-western platforms each call also makes the JSCall
		// "GetUnityCookie".
		if(!Global.i.isEnterGame)return true;

		if(!SwithPlat.IsWestern ())Native.i.JSCall ("GetUnityCookie");

		if(!HTTPBase.HasWWWCookie ())return true;

		string cookie = HTTPBase.GetCookie ();
		
		if(CommonUtils.IsEmpty (browserCookie) || CommonUtils.IsEmpty (cookie) || cookie == browserCookie )
		{
			return true;
		}

		return false;
	}


    private bool HttpTimeOut(JSONObject json)
    {
        // Retry policy by message kind "m": "p", "s", "b", "g" and "battlemsg" are not queued
        // again. "l" is queued with trycnt reset while no user id is known, and "ud" always is, so
        // both bypass the attempt limit; timeoutCnt reaching checkNetCnt * 2 for "l" or
        // checkNetCnt for "ud" resets the counter.
        bool tJump = false;

        string m = json.GetSend<string>("m");

        switch (m)
        {
            case "p":
                if (json.SendHasKey("cmd"))
                {
                    switch (json.GetSend<string>("cmd"))
                    {
                        case "gg":
                            Debug.Log("pay time out : " + json.ToString());
                            break;

                        case "kr":
                            Debug.Log("pay time out : " + json.ToString());
                            break;
                        default:
                            break;
                    }
                }
                break;

            case "s":
            case "b":
            case "g":
            case "battlemsg":
                

                break;

            case "l":
                if (CommonUtils.IsEmpty(DataFactory.MyUserId))
                {
					if(timeoutCnt>= Native.i.checkNetCnt*2)
					{
						timeoutCnt = 0;
                    	tJump = true;
					}

                    json.JustAdd("trycnt", 0);
                    AddSend(json);
                }
                break;

            case "ud":
                if (timeoutCnt >= Native.i.checkNetCnt)
                {
                    timeoutCnt = 0;
                    tJump = true;
                }

                json.JustAdd("trycnt", 0);
                AddSend(json);
                break;

            default:

                // Below checkNetCnt consecutive failures the request is queued again with trycnt
                // still counting. At the threshold CSrvMng.ParseResp is tried with fromServer
                // false. If it returns false, the counter resets and, when NeedNet holds, the
                // request is queued again before the game is entered, or message 10170 is shown in
                // cache mode.
                if (timeoutCnt >= Native.i.checkNetCnt)
                {
                    if (!CSrvMng.ParseResp(json, false, true))
                    {
                        timeoutCnt = 0;

                        bool tNeed = CSrvMng.NeedNet(json);

                        if (!Global.i.isEnterGame && tNeed)
                        {
                            AddSend(json);
                        }
                        else if (Constants.userCache && tNeed)
                        {
                            NoticeUi.iNote(MsgManager.GetMsgContent("10170"));
                        }

                        tJump = true;
                    }
                }
                else
                {
                    AddSend(json);
                }

                break;
        }

        return tJump;
    }

    public bool ParseResp(string respStr, JSONObject json, bool fromServer)
    {
        // Exceptions are logged and still return true, so the caller does not retry them.
        try
        {
            

            Debug.Log("respStr: " + respStr + ", json: " + json.ToString() + ", fromServer: " + fromServer);

            json = json.ParseRecdJosn(respStr);

            if (json == null)
            {
                return false;
            }

            string rm = json.GetRecd<string>("rm");
            // Reserved rm codes are handled before dispatch: 11003 alerts and quits, 404 and 99
            // are ignored, 502 and 504 queue the request again under trycnt, 98 logs out and 97
            // calls "RetWelcome".
            switch (rm)
            {
                //已在其他地方已登录:'11003'
                case "11003":
                    MsgConfirmUI.i.Alert(false, new OkFunction(Tool.Quit), (CancelFunction)null, "11003", new string[] { CommonUtils.Base64Decode(json.GetRecd<string>("ssm")) });
                    return true;
                case "404":
                case "99":
                    return true;
                case "502":
                case "504":
                    AddSend(json);
                    return true;

                case "98":
                    Logout();
                    return true;

                case "97":
                    Native.i.JSCall("RetWelcome");
                    return true;
            }

            string m = json.GetSend<string>("m");

            BaseAction ba = BeanFactory.GetAction(m);

            if (ba == null)
            {
                return true;
            }

            ba.DoProcess(json);

            // Only server replies reach CSrvMng.RecData and refresh clientLastConnectDate; cached
            // replays with fromServer false do not.
            if(fromServer)
            {
                CSrvMng.RecData(json);
                clientLastConnectDate = DateTime.Now;
            }


        }
        catch (Exception e)
        {
            Debug.LogWarning("[HTTPClientManager.ParseResp] exception : " + e.Message + e.StackTrace);
        }

        return true;
    }


	private void Logout()
    {
        // Sets logout so SendExecute stops sending on this instance. Message 10038 is shown when
        // more than 690 minutes have passed since the last dispatched server reply, 10033
        // otherwise; both buttons call Native.i.Logout.
        logout = true;
        if (DateTime.Now.Subtract(clientLastConnectDate).TotalMinutes > 690)
        {
            MsgConfirmUI.i.Alert(false, new OkFunction(Native.i.Logout), false, new CancelFunction(Native.i.Logout), false, "10038");
        }
        else
        {
            Debug.LogWarning("Logout!!");
            MsgConfirmUI.i.Alert(false, new OkFunction(Native.i.Logout), false, new CancelFunction(Native.i.Logout), false, "10033");
        }
    }

    /// <summary>
    /// Drops the singleton, so the next access to i builds a new instance with empty queues and
    /// logout cleared.
    /// </summary>
    public static void LogoutGC()
    {
        instance = null;
    }
}

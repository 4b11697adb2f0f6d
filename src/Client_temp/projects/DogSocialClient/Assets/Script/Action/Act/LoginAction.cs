/*
 * Builds and sends login, registration and account-binding requests, and handles the server's
 * replies to them. Each request carries "m" = "l" plus a "cmd", and a platform handshake is run
 * first so its result is stored in Native.i.platCmd and sent along. DoProcess dispatches replies
 * on the sent cmd: "1" goes to DoLogin and "2" goes to DoReg. Binding also uses cmd "2", so its
 * "bs" reply arrives in DoReg. A successful login stores cookies and user data, applies tempPlat,
 * and then requests user data; tempPlat is reset to NONE after every login reply.
 */
using System;

/**
 * 登录服务，包括用户名/密码登录，登出，注销
 * */
public class LoginAction : AbstractBaseAction
{

  #region 静态成员

  private static LoginAction _i;

  /// <summary>
  /// Fetched lazily from BeanFactory under key "l" and cached; LogoutGC clears the cache so the
  /// next access fetches it again.
  /// </summary>
  public static LoginAction i { 
    get {
      if (_i == null) {
        _i = BeanFactory.GetAction ("l") as LoginAction;
      }
      return _i;
    }
  }

  public static void LogoutGC()
  {
    _i = null;
  }
    #endregion
	
  #region 成员变量
  /// <summary>
  /// 临时平台
  /// </summary> 
  public MyPlat tempPlat;
  #endregion
    #region function
  /**
   * 登录请求
   * @param id
   * @param pw
   */
  public void ReqLogin(bool isMeid, string id, string pw) {
		Debug.Log("[LoginAction.ReqLogin] isMeid : " + isMeid + ", id : " + id);
		JSONObject json = new JSONObject ();
		json.Add ("m", "l");
		json.Add ("cmd", "1");
		
		// 先握手,在发其它协议.
		Native.i.platCmd = SwithPlat.HandShake ();

		// "http_url" is added only when loginServer is non-empty and the platform is 360, HuaWei
		// or Minu.
		if (!Tool.IsEmpty (Constants.loginServer)) {
			if (SwithPlat.Is360() || SwithPlat.IsHuaWei() || SwithPlat.IsMinu()) {
				json.Add ("http_url", Constants.loginServer);
			}
		}
		json.Add ("plat", Native.i.platCmd);
		
		// 握手返回的fp.存起来.为了在编辑器模拟地址.
		if (ProtocolConstants.CookieConst.USE_COOKIE) {
			HTTPBase.SetCookieVal ("fp", Native.i.platCmd);
		}
		
		// 带上唯一标示
		string uniqueId = Native.i.UniqueId ();
		
		// A device-id login (lt "1") sends only the unique id, while lt "0" also sends the id and
		// password.
		if (isMeid) {
			json.Add ("lt", "1");
			json.Add("uqr", uniqueId);
		} else {
			json.Add ("lt", "0");
			json.Add ("u", id);
			json.Add ("p", pw);
			json.Add("uqr", uniqueId);
		}
		
		GameUtils.SendMsg (json);
  }

    /**
   * 注册请求
   */
  public void ReqReg(string id, string pw, string nick, bool isBoy) {
		JSONObject json = new JSONObject ();
		// 带上唯一标示
		string uniqueId = Native.i.UniqueId ();
		// 游客登录注册不提示系统
		string id_null = id == string.Empty ? "1" : "0";
		// The nickname is sent Base64-encoded.
		nick = CommonUtils.Base64Encode (nick);
		json.Add ("m", "l");
		json.Add ("cmd", "2");
		json.Add ("u", id);
		json.Add ("p", pw);
		json.Add ("n", nick);
		
		// Gender is sent as 1 for a boy and 2 otherwise.
		json.Add ("us", isBoy ? 1 : 2);
		// regt is "1" when the id is empty and "0" otherwise; ReqBindId sends "2".
		json.Add ("regt", id_null);
		json.Add ("uqr", uniqueId);

		//注册也是需要平台信息的，让服务器判断注册此时游戏服务器内存中
		//有此用户的可以判定已经登录成功
	    //增加平台指纹
		Native.i.platCmd = SwithPlat.HandShake();
		json.Add("fp", Native.i.platCmd);
		
		// 握手返回的fp.存起来.为了在编辑器模拟地址.
		if (ProtocolConstants.CookieConst.USE_COOKIE) {
			HTTPBase.SetCookieVal ("fp", Native.i.platCmd);
		}
		
		GameUtils.SendMsg (json);
  }

	/// <summary>
	/// Reuses cmd "2" with regt "2", so the reply is handled by DoReg; unlike the other requests,
	/// it does not set the "fp" cookie.
	/// </summary>
	public void ReqBindId(string id, string pw) {
		JSONObject json = new JSONObject ();
		
		string uniqueId = Native.i.UniqueId ();

		json.Add ("m", "l");
		json.Add ("cmd", "2");
		json.Add ("regt", "2");
		json.Add ("uqr", uniqueId);
		json.Add ("u", id);
		json.Add("p", pw);
		
		Native.i.platCmd = SwithPlat.HandShake();
		json.Add("fp", Native.i.platCmd);
		
		GameUtils.SendMsg (json);
	}
    
  /**
   * 获得用户的数据
   */
  void ReqUserData() {
   			JSONObject json = new JSONObject ();
		json.Add ("m", "ud");
		// Requests module "ud" with a fixed client_flag of "200".
		json.Add("client_flag","200");
		GameUtils.SendMsg (json);
  }
    #endregion

  #region 处理服务端的发包
  /// <summary>
  /// Any cmd other than "1" or "2" is ignored.
  /// </summary>
  public override void DoProcess (JSONObject jo)
  {
    string cmd = jo.GetSend<string> ("cmd");
    switch (cmd) {
      case "1":
        DoLogin (jo);
        break;
      case "2":
        DoReg (jo);
        break;
    }
  }

    #region cmd 1 dealwith login command
  /**
   * 处理登录返回
   * @param jo
   */
  void DoLogin (JSONObject jo) {
    // The result code comes from "rm"; only "0" means success, while "lmf", "lf" and every other
    // value are handled as failures.
    string rt = jo.GetRecd<string> ("rm");
    if (rt == "0") {
      // 处理 cookie.
			if(jo.RecdHasKey ("cookie")) {
				string cookie = jo.GetRecd<string> ("cookie");
				Debug.Log("[LoginAction.DoLogin] cookie received");
				HTTPBase.SetCookie (cookie);
		      	IPlatform.IPlat.SetCookie(cookie);
			}
		  
			// A pending platform choice takes effect only on a successful login.
			if(tempPlat != MyPlat.NONE) {
			  Native.i.myPlat = tempPlat;
			}

			string uId = jo.GetRecd<string> ("ui");

			if (ProtocolConstants.CookieConst.USE_COOKIE) {
      			HTTPBase.SetCookieVal ("user_id", uId);
      			HTTPBase.SetCookieVal ("cookie_user_id", uId);
			}
			
			if (jo.RecdHasKey("login_rand")) {
				string login_rand = jo.GetRecd<string>("login_rand");
				UserData.loginRand = login_rand;
				// 设置cookie
				HTTPBase.SetCookieVal ("cookie_login_rand", login_rand);	  
			}
				
			UserData userData = DataFactory.GetData<UserData>(uId);
			userData.rwdTimes = jo.GetRecd<int> ("t_r");
			userData.loginDays = jo.GetRecd<int> ("l_d");
			if (jo.RecdHasKey("lab")) {
				userData.addBone = jo.GetRecd<string>("lab");
				// addBoneCnt is parsed only when isAddBone holds after addBone has been assigned.
				if (userData.isAddBone)
					userData.addBoneCnt = CommonUtils.ParseInt(jo.GetRecd<string>("labc"));
			}
	
			if (jo.RecdHasKey ("h_a")) { 
				string ha = jo.GetRecd<string> ("h_a");
				string hac = jo.GetRecdBase64Decode("h_a_c");
				// "h_a" chooses where the permanent notice appears: "1" on every device, "2" on
				// Android, "3" on iPhone, "4" on either; other values show nothing.
				switch (ha) {
				case "1" :
					NoticeUi.iNoteForever (hac);
					break;
				case "2" :
					if (SwithPlat.isAndroid)
						NoticeUi.iNoteForever (hac);
					break;
				case "3" :
					if (SwithPlat.isIPhone)
						NoticeUi.iNoteForever (hac);
					break;
				case "4" :
					if (SwithPlat.isIPhone || SwithPlat.isAndroid)
						NoticeUi.iNoteForever (hac);
					break;
				}
			}
				
			// The credentials come from the sent request, not the reply; they are saved only when
			// "u" is not null and the pair differs from LoadMgr's stored values.
			string uu = jo.GetSend<string> ("u");
			string pp = jo.GetSend<string> ("p");
			if(uu == null){}
			else if (uu != LoadMgr.i.uId || pp != LoadMgr.i.uPw) {  
			  Native.i.SaveIdPw (uu, pp);
			}
			// With no LoginUi, only a device-id login (lt "1") moves LoadUi forward; otherwise
			// LoginUi gets LoginOk.
			if (LoginUi.i == null) {
				string lt = jo.GetSend<string> ("lt");
				if (lt == "1")
					LoadUi.i.Go ();
			} else {
				LoginUi.i.LoginOk ();
			}

			IPlatform.IPlat.PlatformServerMsg(jo);
			ReqUserData(); //登录之后就立即拉取用户数据

    } else if (rt == "lmf") {
		
		  Debug.Log("ssssssssssssssssssssssssssssss");
			LoginUi.iActStep (LoginStep.Entry);
		  
    } else if(rt == "lf") {
      // On these platforms a failure sends the UI back to the Entry step instead of showing an
      // error.
      if(SwithPlat.Is91Plat() || SwithPlat.IsRenrenPlat() || SwithPlat.Is360() || SwithPlat.IsMinu() || SwithPlat.IsHuaWei()) {
			  LoginUi.iActStep(LoginStep.Entry);
	  }  else {
			 Native.i.LoginErr (LocalLang.LoginAct.loginFalse);
		 }

    }else {
		  if (SwithPlat.Is91Plat() || SwithPlat.IsRenrenPlat() || SwithPlat.Is360() || SwithPlat.IsMinu() || SwithPlat.IsHuaWei()) {
			  LoginUi.iActStep (LoginStep.Entry);
		  } else {
			  Native.i.LoginErr (LocalLang.LoginAct.loginErr);
		  }
    }
		// Reset after every reply, success or failure, so a stale platform choice cannot apply to
		// a later login.
		tempPlat = MyPlat.NONE;
  }
    #endregion
    #region cmd2 deal with register command
  void DoReg (JSONObject jo) {
    string rt = jo.GetRecd<string> ("rm");
    if (rt == "0") {
      string uId = jo.GetRecd<string> ("i");
      // "g" is split on '_' into an array that is handed to RegOk.
      string [] nGs = jo.GetRecd<string> ("g").Split ('_');
      string r = jo.GetRecd<string> ("r");
      LoginUi.i.RegOk (uId, nGs, r);
      // The stored id and pw prefs are deleted after a successful registration.
      Tool.DelPrefs ("id");
      Tool.DelPrefs ("pw");
    } else if (rt == "bs") {
			Debug.Log("[LoginAction.DoReg] Binding email is ok.");
		  	MsgConfirmUI.i.Alert ("10153");
		    LoginUi.i.BindSucc();
		} else if (rt == "rf") {
		   	LoginUi.i.RegErr (LocalLang.LoginAct.regFalse);
		} else {
		    LoginUi.i.RegErr (LocalLang.LoginAct.regErr);
		}
  }
    #endregion

  #endregion
}

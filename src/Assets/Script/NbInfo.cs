/*
 * Drives a single on-screen info panel for one user, either the owner of a room picked by its name
 * or the owner of a clicked park dog. ActRoom and ActDog first clear the previous target through
 * ReAct, then set nb or dog, and then call ActInfo. ActInfo fills textures, texts and buttons from
 * that user. Mouse-down swaps a button to its pressed texture, and mouse-up restores it and runs
 * the action: friend request, vote, visit, go home, move in, paint shop or close. Static helpers
 * let other code refresh or hide the panel through the instance stored in i.
 */
using UnityEngine;

public class NbInfo : MouseGo {

	public static NbInfo i;

	public Transform beFrd, vote, visit, tfPaint, sex, vipBg, uPic, dPic, bgT, bgB;
	public TextMesh nick, lv, popu, inter, des;
	public TextMesh txtFamily, txtPopularity;
	public Texture2D beFrdTt, beFrdOnTt, voteTt, voteOnTt, visitTt, visitOnTt, liveTt, liveOnTt;
	public Texture2D iBgTt, xBgTt, oBgTt;
	public Texture2D homeTt, homeOnTt, paintTt, paintOnTt;
	public TextMesh textAddFriend, textVote, textVisit;
	public Vector3 initPosi, initScale;
	public User nb;
	public ParkDog dog;

	public static void iUpdFrd () {
		// Friend state is refreshed only when an instance exists and either a dog is shown or the
		// location is the park.
		if (i == null || (i.dog == null && Park.loc != Locale.Park ))	return;
		i.UpdFrd ();
	}
	public static void iUpdInfo () {
		if (i == null)	return;
		i.ActInfo ();
	}
	public static void iUnact () {
		if (i == null)	return;
		i.Unact ();
	}




	/// <summary>
	/// Static, so it is computed once from bgT's shared material and reused by later Start calls.
	/// Example: if bgT's queue is 3000, baseQ becomes 3002, so bgT is set to 3001, uPic to 3000 and
	/// the other parts to 3002. This draws the photo behind the background and the icons and texts
	/// in front of it.
	/// </summary>
	static int baseQ = -1;
	User user {
		get {
			// A shown dog takes precedence, so its owner is used even if nb is also set.
			return dog != null ? dog.u : nb;
		}
	}
	public void Awake () {
		i = this;
	}
	// Use this for initialization
	public void Start () {
		if (baseQ < 0) {
			baseQ = bgT.renderer.sharedMaterial.renderQueue + 2;
		}
		bgT.renderer.sharedMaterial.renderQueue = baseQ - 1;

		textVote.renderer.material = Global.i.btnMat;
		textVote.text = LocalLang.UITxtConst.BTNTOUPIAO;

		textVisit.renderer.material = Global.i.btnMat;
		textVisit.text = LocalLang.UITxtConst.BTNVISIT;

		textAddFriend.renderer.material = Global.i.btnMat;
		textAddFriend.text = LocalLang.UITxtConst.BTNHAOYOU;

		uPic.renderer.sharedMaterial.renderQueue = baseQ - 2;
		dPic.renderer.sharedMaterial.renderQueue = baseQ;
		sex.renderer.sharedMaterial.renderQueue = baseQ;
		vipBg.renderer.sharedMaterial.renderQueue = baseQ;
		beFrd.renderer.sharedMaterial.renderQueue = baseQ;
		vote.renderer.sharedMaterial.renderQueue = baseQ;
		visit.renderer.sharedMaterial.renderQueue = baseQ;
		tfPaint.renderer.sharedMaterial.renderQueue = baseQ;

		
		// These use material rather than sharedMaterial, so each text gets its own material
		// instance before its queue is set.
		des.renderer.material.renderQueue = baseQ;
		nick.renderer.material.renderQueue = baseQ;
		lv.renderer.material.renderQueue = baseQ;
		popu.renderer.material.renderQueue = baseQ;
		inter.renderer.material.renderQueue = baseQ;
		
		textVote.renderer.sharedMaterial.renderQueue = baseQ;
		textAddFriend.renderer.sharedMaterial.renderQueue = baseQ;
		textVisit.renderer.sharedMaterial.renderQueue = baseQ;
		txtFamily.renderer.sharedMaterial.renderQueue = baseQ;
		txtPopularity.renderer.sharedMaterial.renderQueue = baseQ;
		
		nick.font = Global.i.font;
		lv.font = Global.i.font;
		popu.font = Global.i.font;
		inter.font = Global.i.font;
		des.font = Global.i.font;
		textVote.font = Global.i.btnFont;
		textVisit.font = Global.i.btnFont;
		textAddFriend.font = Global.i.btnFont;
		
		// Stored so ActRoom can restore the panel's position and scale before it is reparented to
		// another room.
		initPosi = transform.position;
		initScale = transform.localScale;
		_Unact ();
	}
	void _Unact () {
		Tool.ActComp (false, this);
		gameObject.active = true;
	}
	public void Unact () {
		// Does nothing when no user is shown, so repeated hides don't call Go on a dog again.
		if (user == null)	return;
		nb = null;
		if (dog != null) {
			dog.Go ();
			// Undoes the isHeadAct = false set in ActDog.
			dog.isHeadAct = true;
			dog = null;
		}
		_Unact ();
	}
	public override void MouseDown (Transform tf, Vector3 posi) {
		if (tf == beFrd) {
			beFrd.renderer.sharedMaterial.mainTexture = beFrdOnTt;
			SoundManager.ClickBtn ();
		}
		else if (tf == vote) {
			vote.renderer.sharedMaterial.mainTexture = voteOnTt;
			SoundManager.ClickBtn ();
		}
		else if (tf == visit) {
			SoundManager.ClickBtn ();
			// The pressed texture is chosen to match the current one, and any texture other than
			// home or visit is treated as move-in. The paint button plays no click sound.
			if (visit.renderer.sharedMaterial.mainTexture == homeTt) {
				visit.renderer.sharedMaterial.mainTexture = homeOnTt;
			}
			else if (visit.renderer.sharedMaterial.mainTexture == visitTt) {
				visit.renderer.sharedMaterial.mainTexture = visitOnTt;
			}
			else {
				visit.renderer.sharedMaterial.mainTexture = liveOnTt;
			}
		}
		else if (tf == tfPaint) {
			tfPaint.renderer.sharedMaterial.mainTexture = paintOnTt;
		}
		else if (tf == vipBg) {
			MoneyAction.ShowVIPDes(user.vipLv);
		}
	}
	public override void MouseUp (Transform tf, Vector3 posi) {
		if (tf == beFrd) {
			beFrd.renderer.sharedMaterial.mainTexture = beFrdTt;
			ParkMgr.i.BeFrd(user.sId);
		}
		else if (tf == vote) {
			vote.renderer.sharedMaterial.mainTexture = voteTt;
			
			if (GameUtils.IsByRcd) {
				MsgConfirmUI.i.Alert("10235", new string[0]);
			}
			else {
				ParkMgr.i.VoteButy(user, transform.parent);
				TaskManager.TaskExecute(40, 1);
			}
		}
		else if (tf == visit) {
			// The action is chosen from the visit label text, not from its texture, so the label
			// set in HasInfoAct or NoInfoAct decides what happens.
			if (textVisit.text == LocalLang.UITxtConst.BTNGOHOME) {
				visit.renderer.sharedMaterial.mainTexture = homeTt;
				House.optType = 2;
				DogMgr.outOptType = 2;
				House.i.Enter();
			}
			else if (textVisit.text == LocalLang.UITxtConst.BTNVISIT) {
				visit.renderer.sharedMaterial.mainTexture = visitTt;
				ParkMgr.i.VisitUser(user.sId);
				if (Global.i.loc == Locale.Buty) {
					TaskManager.TaskExecute(47, 1);
				}
			}
			else {
				User ru = user;
				string moneyType = ru.isCash ? LocalLang.CommConst.STR_BONE : LocalLang.CommConst.STR_MONEY;
				visit.renderer.sharedMaterial.mainTexture = liveTt;
				// The arguments are the price, the currency name (bone when isCash, otherwise
				// money) and the room's sNum. On confirm, ParkMgr.i.ReqLive is called with ru.
				MsgConfirmUI.i.Alert(true, new OkFunction(ParkMgr.i.ReqLive), ru, (CancelFunction)null, null, "10168", new string[] { ru.price, moneyType, ru.sNum });
			}
		}
		else if (tf == tfPaint) {
			tfPaint.renderer.sharedMaterial.mainTexture = paintTt;
			CatShopUI.OpenUI (4);
			Friend.Unact ();
		}
		else if (tf == bgT) {
			Unact ();
		}
	}
	public void Toggle (Transform room, bool isUnact) {
		// A room is matched by bNum as text when bNum > 0, otherwise by sNum. Example: with
		// nb.bNum 12, a room named "12" counts as the same one, so it only closes when isUnact is
		// true, while a room named "13" switches the panel to that room.
		if (nb == null || (nb.bNum > 0 && nb.bNum.ToString() != room.name) || (nb.bNum <= 0 && nb.sNum != room.name)) {
			ActRoom (room);
		}
		else {
			if (isUnact)	Unact ();
		}
	}
	void ActRoom (Transform room) {
		// Rooms named "0" never open the panel.
		if (room.name == "0")	return;

		transform.localScale = initScale;
		transform.position = initPosi;
		transform.parent = room;
		switch (Park.loc) {
		case Locale.Park:
			Tool.CompLocalX(this, -20f);
			break;
		case Locale.Buty:
			Tool.CompLocalX(this, 25f);
			break;
		}
		// This must come before nb is assigned, because Unact clears nb and dog.
		ReAct ();
		
		switch (Park.loc) {
		case Locale.Park:
			nb = ParkMgr.i.GetNbByNum (room.name);
			break;
		case Locale.Buty:
			nb = ParkMgr.i.GetPyByNum (room.name);
			break;
		}
		ActInfo ();
	}
	public void ActDog (ParkDog _dog) {
		Vector3 posi = _dog.posi;
		// Places the panel 15 right and 20 up from the dog.
		posi += new Vector3 (15, 20f, 0f);
		transform.position = posi;
		_dog.isHeadAct = false;
		ReAct ();

		// The dog is assigned only after ReAct, since Unact would release it and null it again.
		dog = _dog;
		ActInfo ();
	}
	void ReAct () {
		Unact ();
		Tool.ActComp (true, bgT, bgB);
	}
	void ActInfo () {
		User ru = user;
		if (ru == null)	return;
		// Only live users get the full card. Any other state shows just a description.
		if (ru.state == UserState.Live) {
			HasInfoAct ();
		}
		else {
			NoInfoAct ();
		}
	}
	void NoInfoAct () {
		// Close hides the visit button. Salable shows it with the move-in texture and the BTNRUZHU
		// label, which sends MouseUp to its else branch. Other states leave the buttons untouched.
		switch (user.state) {
		case UserState.Close:
			des.text = LocalLang.NbInfo.close;
			Tool.ActComp (false, visit, textVisit);
			break;
		case UserState.Salable:
			des.text = LocalLang.NbInfo.salable;
			visit.renderer.sharedMaterial.mainTexture = liveTt;
			textVisit.text = LocalLang.UITxtConst.BTNRUZHU;
			Tool.ActComp (true, visit);
			Tool.ActComp (false, textVisit);
			break;
		}
		bgT.renderer.sharedMaterial.mainTexture = xBgTt;
		Tool.ActComp (true, des);
	}
	void HasInfoAct () {
		User _user = user;
		if (_user.uIsBoy) {
			uPic.renderer.sharedMaterial.mainTexture = ResRef.i.boyIcon;
			sex.renderer.sharedMaterial.mainTexture = ResRef.i.boySex;
		}
		else {
			uPic.renderer.sharedMaterial.mainTexture = ResRef.i.girlIcon;
			sex.renderer.sharedMaterial.mainTexture = ResRef.i.girlSex;
		}
		if (_user.nId == Constants.NPC_NID) {
			// The NPC icon overrides the gender icon chosen above.
			uPic.renderer.sharedMaterial.mainTexture = ResRef.i.npcIcon;
		}
		if (_user == ParkMgr.i.me || _user == ParkMgr.i.bMe) {
			bgT.renderer.sharedMaterial.mainTexture = iBgTt;
			visit.renderer.sharedMaterial.mainTexture = homeTt;
			textVisit.text = LocalLang.UITxtConst.BTNGOHOME;
		}
		else {
			bgT.renderer.sharedMaterial.mainTexture = oBgTt;
			visit.renderer.sharedMaterial.mainTexture = visitTt;
			textVisit.text = LocalLang.UITxtConst.BTNVISIT;
		}

		// Type values at or above MAX_CAT_TYPE fall back to picture 0.
		int dType = _user.dType >= Constants.MAX_CAT_TYPE ? 0 : _user.dType;
		dPic.renderer.sharedMaterial.mainTexture = ResRef.i.dogPics(dType);
		vipBg.renderer.sharedMaterial.mainTexture = ResRef.i.vipLvs(_user.vipLv);
		nick.text = _user.uNick;
		lv.text = _user.lv.ToString();
		popu.text = _user.popu.ToString();
		inter.text = _user.inter.ToString();
		txtFamily.text = _user.familyName;
		txtPopularity.text = LocalLang.PhbConst.PHB_RENQI;
		Tool.ActComp (true, uPic, dPic, sex, lv, popu, inter, nick, visit, txtFamily, txtPopularity);
		Tool.ActComp (false, textVisit);
		// The photo loads asynchronously. Until GetImgBack runs, uPic shows the icon set above.
		GameUtils.GetImg (_user.sId, GetImgBack, null);

		switch (Park.loc) {
		case Locale.Park:
			UpdFrd ();
			break;
		case Locale.Buty:
			// With a dog shown in the Buty location, the friend controls are used instead of the
			// vote button.
			if (dog != null)	goto case Locale.Park;
			Tool.ActComp (true, vote);
			Tool.ActComp (false, textVote);
			break;
		}
		if (_user.vipLv > 0) {
			Tool.ActComp (true, vipBg);
		}
	}
	void GetImgBack (string id, Texture tt, object param) {
		if (tt == null) {
			Debug.LogWarning("[NbInfo.GetImgBack] Callback texture is null. id: " + id);
			return;
		}
		User _user = user;
		// The callback is ignored when the panel has since switched to another user, so a late
		// image can't replace the current user's photo.
		if (uPic == null || _user == null || _user.sId != id)	return;
		uPic.renderer.sharedMaterial.mainTexture = tt;
	}
	void UpdFrd () {
		User _user = user;
		// Paint is shown only for the player's own live user (me, not bMe). The friend button is
		// hidden there and is shown for others only when they are not already friends.
		Tool.ActComp (_user != null && _user.state == UserState.Live && _user == ParkMgr.i.me, tfPaint);
		if (_user == null || _user.state != UserState.Live || _user == ParkMgr.i.me)	return;
		bool hasFrd = ParkMgr.i.HasFrdByYxId (_user.sId);
		Tool.ActComp (!hasFrd, beFrd);
		Tool.ActComp (false, textAddFriend);
	}
}

/*
 * Runs one passing dog in the park or the auction street. The constructor builds the model at the
 * scene edge with a random direction and speed, and requests the owner's image for a head. Update
 * moves dog and head each frame and removes the dog from the scene's passers once it crosses the
 * far edge. Toggle stops the dog and shows its owner's info, fetching the user first if needed.
 */
using UnityEngine;


public class ParkDog
{
	public string uId;
	public User u;


	private BaseDogScript model;
	private Transform head;

	private float initS = 0f;
	private float currS = 0f;

	private bool isInfo;


	public ParkDog(GameData gd)
	{
		// Each direction has a 50% chance; it signs both the start side and the speed.
		int dir = Tool.IsRdm(.5f) ? 1 : -1;
		model = DogMgr.i.BldDog(gd);
		model.pDog = this;
		if (Global.i.loc == Locale.AuctionStreet)
		{
			AuctionStreetScene.i.InitDog(model.transform, dir);
			// Starts on the side opposite its heading, e.g. dir 1 puts x at -500 with a positive
			// speed.
			Tool.CompX(model, -dir * MaxH);
			float dz = Tool.Rdm(-30f, 15f);
			Tool.CompDeltaZ(model, dz);

			// One dog in ten stands still; initS stays 0, so Go never starts it.
			if (Tool.IsRdm(.1f)) Stop();
			else
			{
				initS = Tool.Rdm(AuctionStreetScene.i.dogMinSpeed, AuctionStreetScene.i.dogMaxSpeed);
				initS *= dir;
				Go();
			}
		}
		else
		{
			Park.i.InitDog(model.transform, dir);
			Tool.CompX(model, -dir * MaxH);
			float dx = Tool.Rdm(-30f, 15f);
			Tool.CompDeltaZ(model, dx);

			if (Tool.IsRdm(.1f)) Stop();
			else
			{
				initS = Tool.Rdm(Park.i.dogMinSpeed, Park.i.dogMaxSpeed);
				initS *= dir;
				Go();
			}
		}
		uId = gd.UserId;
		if (initS < 90f) GameUtils.GetImg(uId, GetImgBack, null);
	}


	public Vector3 posi
	{
		get {return model.transform.position;}
	}


	public bool isHeadAct
	{
		set {
			if (head == null) return;
			Tool.ActComp(value, head);
		}
	}

	
	float MaxH = 500f;

	// Dog move back and forth in the park
	public void Update()
	{
		UpdH();
	}


	void UpdH()
	{
		float s = 0f;
		if (Global.i.loc == Locale.AuctionStreet)
			s = AuctionStreetScene.i.isUpdDog ? currS : currS - AuctionStreetScene.i.dogSpeed;
		else
			s = Park.i.isUpdDog ? currS : currS - Park.i.dogSpeed;
		if (s == 0f) return;
		float dt = Time.deltaTime * s;
		float x = Tool.CompDeltaX(model, dt);
		if (head != null) Tool.CompDeltaX(head, dt);
		if (Global.i.loc == Locale.AuctionStreet)
		{
			// The auction street removes dogs at 430, not MaxH.
			if (Mathf.Abs(x) > 430f)
			{ Gc(); AuctionStreetScene.i.passers.Remove(this); }
		}
		else if (Mathf.Abs(x) > MaxH)
		{ Gc(); Park.i.passers.Remove(this); }
	}


	public void Toggle()
	{
		// Clicking the dog already shown closes the panel.
		if (this == NbInfo.i.dog) {NbInfo.i.Unact(); return;}
		Stop();
		if (u == null) u = ParkMgr.i.GetUser(uId);
		if (u == null)
		{
			// isInfo stops repeat requests until ActInfo answers.
			if (!isInfo)
			{
				isInfo = true;
				ParkMgr.i.ReqNbInfo(uId, ActInfo);
			}
		}
		else NbInfo.i.ActDog(this);
	}


	public void ActInfo(JSONObject jo)
	{
		if (NbInfo.i == null) return;
		isInfo = false;
		// Drops the answer if the dog was collected or currS is positive again.
		if (model == null || currS > 0f) return;
		u = new User(jo);
		NbInfo.i.ActDog(this);
	}


	// Get the owner's image and put it onto the dog's head
	void GetImgBack(string uId, Texture tt, object param)
	{
		if (tt == null) 
		{
			Debug.LogWarning("[ParkDog.GetImgBack] Callback texture is null. uId: " + uId);
			return;
		}
		if (Park.i == null || model == null) return;
		head = Tool.Inst<Transform>(Park.i.stdHead);
		head.name = uId;
		head.renderer.material.mainTexture = tt;
		// Placed 8 units above the model; UpdH then moves it with the model.
		head.position = model.transform.position + 8f * Vector3.up;
	}


	void Stop()
	{currS = 0f; model.ParkStand();}


	public void Go()
	{
		if (initS == 0f || model == null) return;
		currS = initS;
		if (Global.i.loc == Locale.AuctionStreet) AuctionStreetScene.i.DogGoFreq(model, currS);
		else Park.i.DogGoFreq(model, currS);
	}


	public void Gc()
	{
		DogMgr.i.GcDog(model);
		// Nulling the model makes Go and ActInfo return early.
		model = null;
		if (head != null) Tool.Destroy(head);
		if (this == NbInfo.i.dog) NbInfo.i.Unact();
	}
}

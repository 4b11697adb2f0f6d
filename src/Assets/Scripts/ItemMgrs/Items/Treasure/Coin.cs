/*
 * Physical coin given a random type and launch force. It bounces once on floor, ground or block
 * layers, then freezes and hands itself to ItemManager. Collect releases the coin, credits its
 * face value to the player's money and the MoneyManager totals, and plays a sound for its type.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using System;

/// <summary>
/// 金币
/// </summary>
[RequireComponent(typeof(Rigidbody), typeof(BoxCollider))]
public class Coin : ItemRigibody
{
	public const int COIN_KING = 1;
	public const int COIN_SLIVER = 2;
	public const int COIN_COPPER = 3;
	public const int COIN_KING_VAL = 10;
	public const int COIN_SLIVER_VAL = 3;
	public const int COIN_COPPER_VAL = 1;
	
	public const int COIN_MIN = 1;
	public const int COIN_MAX = 3;
	
	private int parVal;
	
	public int ParVal{
		get{ return parVal;}
	}
	
	private int type;
	
	/// <summary>
	/// Sets both the shared material and parVal; any value other than 1 to 3 leaves both unchanged.
	/// </summary>
	public int Type {
		get{
			return type;
		}
		set{
			type = value;
			switch(type)
			{
			case COIN_KING:
				renderer.sharedMaterial = Store.i.GetRes<Material>("ItemRes/prop/Materials/50110001");
				parVal = COIN_KING_VAL;
				break;
			case COIN_SLIVER:
				renderer.sharedMaterial = Store.i.GetRes<Material>("ItemRes/prop/Materials/50110002");
				parVal = COIN_SLIVER_VAL;
				break;
			case COIN_COPPER:
				renderer.sharedMaterial = Store.i.GetRes<Material>("ItemRes/prop/Materials/50110003");
				parVal = COIN_COPPER_VAL;
				break;
			}
		}
	}
	private int colliderCnt;
	public string itemName;
	private Vector3 initForce;

	public override void StartFunc ()
	{
		base.StartFunc ();
		gameObject.AddComponent<MsgRecvr>().isPick = true;
	}

	public void Update() {
		// AngleAxis of 0 is the identity, so the coin is held unrotated each frame; the second
		// assignment overwrites the first.
		transform.localRotation = Quaternion.AngleAxis (0, Vector3.up);
		transform.localRotation = Quaternion.AngleAxis (0, Vector3.right);

		CheckPosition();
	}

	public void AddForce(Vector3 force)
	{
		rigidbody.AddForce (force, ForceMode.Impulse);
	}
	
	public override void FingerTouchBegin (FingerTouch evt)
	{
		base.FingerTouchBegin (evt);
		OverItem();
	}
	
	/// <summary>
	/// Physics is frozen so the coin stays put once ItemManager holds it, and lastTouchTime is
	/// reset to 0.
	/// </summary>
	public override void OverItem ()
	{
		ItemManager.AddCoinOrExp(this);
		rigidbody.useGravity = false;
		rigidbody.isKinematic = true;
		FingerManager.i.lastTouchTime = 0;
	}
	
	public override void GC ()
	{
		base.GC ();
	}
	
	/// <summary>
	/// Visiting rooms also refresh the shown coin count, and coins named dog are added to a
	/// separate total too.
	/// </summary>
	public void Collect(){
		GC ();
		
		if(!Global.i.IsMyRoom)
		{
			UserUi.i.FreshTxtCMoney(parVal);
		}
		DataFactory.MyUserData.AddGameMoney(parVal);	
		
		MoneyManager.collectMoney += parVal;
		if(itemName == "dog")
		{
			MoneyManager.collectMoneyDog +=parVal;
		}
		MoneyManager.preMoneySendTime = DateTime.Now;

		
		switch(type)
		{
			case COIN_KING:
				SoundManager.Instance.PlaySound("get_money", false);
				break;
			case COIN_SLIVER:
				SoundManager.Instance.PlaySound("get_money_2", false);
				break;
			case COIN_COPPER:
				SoundManager.Instance.PlaySound("get_money_3", false);
				break;
			
		}
		ItemManager.PlayStarEffect(new Vector2(10,90));
	}
	
	/// <summary>
	/// Draws with a bound of COIN_KING_VAL, 10: below 5 gives copper, below 8 silver, otherwise
	/// king.
	/// </summary>
	public void RandomType(){
		int rand = CommonUtils.GetRandomInt(COIN_KING_VAL);
		int tmpType = COIN_COPPER;
		if(rand < 5){
			tmpType = COIN_COPPER;
		}else if(rand < 8){
			tmpType = COIN_SLIVER;
		}else{
			tmpType = COIN_KING;
		}
		Type = tmpType;
	}
	
	/// <summary>
	/// Impulse whose x magnitude comes from GetRandom(0, 60) with a random sign, y from
	/// GetRandom(10, 10) and a fixed z of 30; the bounce count is reset.
	/// </summary>
	public void RandomForce(){
		int ranPos = 1;
		if(CommonUtils.GetRandomInt(2) == 0)
		{
			ranPos = -1;
		}
		initForce = new Vector3 (ranPos * CommonUtils.GetRandom(0,60), CommonUtils.GetRandom(10, 10), 30);
		AddForce(initForce);
		colliderCnt = 0;
	}

	/// <summary>
	/// The first floor, ground or block hit counts a bounce and kicks the coin up by initForce.y
	/// minus 10 times the count. A later hit stops it, makes it kinematic and, unless
	/// isCardFrdExpire is set, hands it to ItemManager.
	/// </summary>
	public override void OnCollisionEnter (Collision collision)
	{
		if(collision.gameObject.layer == Constants.LAYER_FLOOR ||
		   collision.gameObject.layer == Constants.LAYER_GROUND ||
		   collision.gameObject.layer == Constants.LAYER_BLOCK)
		{
			if(colliderCnt >= 1)
			{
				//有值
				if(!rigidbody.isKinematic){
					rigidbody.velocity = Vector3.zero;
					rigidbody.angularVelocity = Vector3.zero;
				}
				rigidbody.useGravity = false;
				rigidbody.isKinematic = true;
				//碰撞地面开启金币将金币加入管理器中等待10秒，开始渐显，3秒后回收
				if(!DataFactory.MyUserData.isCardFrdExpire)
				{
					OverItem();
				}

			}
			else{
				colliderCnt++;	
				AddForce(new Vector3(0, initForce.y - colliderCnt * COIN_KING_VAL, 0));
			}
		}
	}

		
	public override bool HandFlag ()
	{
		return false;
	}
}

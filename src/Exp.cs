/*
 * Exp is a physics-driven experience pickup. RandomType picks a level, and the Type setter derives
 * parVal from it. RandomForce launches the item, and OnCollisionEnter lets it bounce once before
 * freezing it. A touch, or a landing where auto-collect applies, calls OverItem, which hands the
 * item to ItemManager. Collect recycles the item, plays a sound for its level, and credits parVal
 * to the player, a dog, or the player's love value according to expType, reporting level-ups
 * through GameUtils.SendMsg.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
[RequireComponent(typeof(Rigidbody))]
public class Exp : ItemRigibody {
	/* 经验值等级 */
	public const int EXP_1 = 1;
	public const int EXP_2 = 2;
	public const int EXP_3 = 3;
	public const int EXP_4 = 4;
	
	/* 经验值类型 */
	public const int EXP_1_VAL = 1;
	public const int EXP_2_VAL = 2;
	public const int EXP_3_VAL = 5;
	public const int EXP_4_VAL = 10;
	public const int EXP_MIN = 1;
	public const int EXP_MAX = 4;
	
	public const int TYPE_DOG_EXP = 1;//增加狗的经验值
	public const int TYPE_USER_EXP = 2;//增加玩家的经验值
	public const int TYPE_HAPPY = 3;//增加玩家的开心值
	
	/// <summary>
	/// Chooses which branch of Collect receives parVal; defaults to dog experience.
	/// </summary>
	public int expType = TYPE_DOG_EXP;
	
	private int parVal;//经验值
	private int type;//类型
	/// <summary>
	/// Counts floor or ground hits since the last RandomForce; OnCollisionEnter bounces while it is
	/// 0 and freezes the item once it reaches 1.
	/// </summary>
	private int colliderCnt = 0;//碰撞次数
	public string itemName;
	/// <summary>
	/// Kept so the bounce in OnCollisionEnter can derive its upward impulse from initForce.y.
	/// </summary>
	Vector3 initForce;
    public bool isAutoCollect;
	public int dogId;
	
	public override void StartFunc() {
		base.StartFunc();
		//增加接收器
		gameObject.AddComponent<MsgRecvr>().isPick=true;
	}
	
	public void Update() {
		// Both lines assign an angle of 0, so the second wins and the rotation is reset to
		// identity every frame, undoing any spin from physics.
		transform.localRotation = Quaternion.AngleAxis(0,Vector3.up);
        transform.localRotation = Quaternion.AngleAxis(0, Vector3.right);
		CheckPosition();
	}
	
	/**
	 * 吸力
	 */
	public void AddForce(Vector3 force) {
		rigidbody.AddForce(force, ForceMode.Impulse);
	}
	
	public override void FingerTouchBegin ( FingerTouch evt ) {
		base.FingerTouchBegin(evt);
		OverItem();
	}
	
	public override void OverItem () {
		ItemManager.AddCoinOrExp(this);
		// Freezes the body so it stops moving once it has been handed to ItemManager.
		rigidbody.useGravity = false;
		rigidbody.isKinematic = true;
		FingerManager.i.lastTouchTime = 0;
	}
	
	public override void GC () {
		base.GC();
	}
	
	/** 收集  */
	public void Collect () {
		GC();
		//星星掉落动画
		ItemManager.PlayStarEffect(new Vector2(10f,90f));
		//音效控制
		switch(type) {
		case EXP_1:
			SoundManager.Instance.PlaySound("get_exp", false);
			break;
		case EXP_2:
			SoundManager.Instance.PlaySound("get_exp_2", false);
			break;
		case EXP_3:
			SoundManager.Instance.PlaySound("get_exp_3", false);
			break;
		case EXP_4:
			SoundManager.Instance.PlaySound("get_exp_4", false);
			break;
		}
		// User experience forces dogId to 0 first, so the accumulated count is kept under key 0;
		// dog experience looks up that dog's GameData.
		switch(expType) {
		case TYPE_USER_EXP:
			dogId = 0;
			UserData userData = DataFactory.MyUserData;
			userData.AddExp(parVal);
			MoneyManager.AddCltExp(dogId,parVal);
			// For the user, the gain is accumulated before the max-level check; in the dog branch
			// the check comes first, so a max-level dog adds nothing to the count.
			if(userData.level >= Constants.EXP_VALS.Length) {
				return;
			}
			// On level-up the message carries the total experience when Constants.userCache is
			// set, and otherwise the count accumulated in cltExpDict, which is then reset to 0;
			// without a level-up only preExpSendTime is updated.
			if(userData.lvlUp) {
				if(Constants.userCache) {
					GameUtils.SendMsg("e","3",new object[]{"v",DataFactory.MyUserData.allExp,"di",dogId});
				}else {
					GameUtils.SendMsg("e","2",new object[]{"v",MoneyManager.cltExpDict[dogId],"di",dogId});
				}
				//发送后，统计量重置
				MoneyManager.cltExpDict[dogId] = 0;
			}else {
				MoneyManager.preExpSendTime = System.DateTime.Now;
			}
			break;
		case TYPE_DOG_EXP:
			GameData gameData = DataFactory.GetMyGameData(dogId);
			gameData.AddExp(parVal);
			if(gameData.Level >= Constants.EXP_VALS.Length) {
				return;
			}
			MoneyManager.AddCltExp(gameData.dogId,parVal);
			if(gameData.lvlUp) {
				if(Constants.userCache) {
					GameUtils.SendMsg("e","3",new object[]{"v",gameData.allExp,"di",gameData.dogId});
				}else {
					GameUtils.SendMsg("e","2",new object[]{"v",MoneyManager.cltExpDict[gameData.dogId],"di",gameData.dogId});
				}
				//发送后，统计量重置
				MoneyManager.cltExpDict[dogId] = 0;
			}else {
				MoneyManager.preExpSendTime = System.DateTime.Now;
			}
			break;
		case TYPE_HAPPY:
			// Love is reported with the visited user's id, then added locally and passed to
			// ParkMgr.
			GameUtils.SendMsg("up","4",new object[]{"love",parVal,"u",DataFactory.VisitUserId});
			
			DataFactory.MyUserData.love += parVal;
			ParkMgr.i.UpdIInter(parVal);
			break;
		}
	}
	
	public void RandomType() {
		int val = CommonUtils.GetRandomInt(EXP_MIN,EXP_MAX+1);
		// Goes through the Type setter rather than the field, so parVal follows the chosen level.
		Type = val;
	}
	
	public void RandomForce () {
		int n = 1;
		if(CommonUtils.GetRandomInt(2) == 0) {
			n = -1;
		}
		// The sideways component gets a random sign from GetRandomInt(2); the forward component is
		// a fixed 30.
		initForce = new Vector3(n*CommonUtils.GetRandom(0f,60f),
								CommonUtils.GetRandom(10f,10f),30f);
		AddForce(initForce);
		colliderCnt = 0;
	}
	
	public int ParVal {
		get {
			return parVal;
		}
	}
	
	public int Type {
		get {
			return type;
		}
		// Setting Type always recomputes parVal: Type = 3 gives parVal 5, and a value outside 1..4
		// gives 0.
		set {
			type = value;
			parVal = GetVal(type);
		}
	}
	
	/**获取经验值  */
	public static int GetVal(int type) {
		int v = 0;
		switch(type) {
		case EXP_1:
			v = EXP_1_VAL;
			break;
		case EXP_2:
			v = EXP_2_VAL;
			break;
		case EXP_3:
			v = EXP_3_VAL;
			break;
		case EXP_4:
			v = EXP_4_VAL;
			break;
		}
		return v;
	}
	
	public static string GetItemId(int type) {
		// Unknown types fall back to the same id as EXP_1.
		string itemId = "50200001";
		switch(type) {
		case EXP_1:
			itemId = "50200001";
			break;
		case EXP_2:
			itemId = "50200002";
			break;
		case EXP_3:
			itemId = "50200003";
			break;
		case EXP_4:
			itemId = "50200004";
			break;
		}
		return itemId;
	}

    public override void OnCollisionEnter(Collision collision)
    {
		if ((collision.gameObject.layer == Constants.LAYER_FLOOR) ||
			(collision.gameObject.layer == Constants.LAYER_GROUND)) {
			// First landing: colliderCnt becomes 1 and an upward impulse of initForce.y -
			// 1*EXP_4_VAL (initForce.y - 10) is applied; the second landing takes this branch and
			// stops the item.
			if (colliderCnt >= 1) {
				// Velocities are only written while the body is still dynamic, since it is made
				// kinematic just after.
				if (!rigidbody.isKinematic) {
					rigidbody.velocity = Vector3.zero;
					rigidbody.angularVelocity = Vector3.zero;
				}
				rigidbody.useGravity = false;
				rigidbody.isKinematic = true;
                // Collected automatically unless isCardFrdExpire is set and isAutoCollect is
                // false; otherwise the item stays frozen until touched.
                if (!DataFactory.MyUserData.isCardFrdExpire || isAutoCollect)
                {
                    OverItem();
                }
            }else {
				colliderCnt ++;
				AddForce(new Vector3(0, initForce.y - colliderCnt*EXP_4_VAL, 0));
			}
		}
    }	
	public override bool HandFlag() {
		return false;
	}
}

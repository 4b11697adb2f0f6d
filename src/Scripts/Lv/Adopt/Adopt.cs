/*
 * Runs a carousel for choosing a dog type to adopt. Two AdoptHouse objects are used: the current
 * one and a neighbour kept deltaH to one side. Dragging the background or pressing prev/next
 * slides them sideways, and they swap roles when the neighbour nears the centre. Mouse handlers
 * only set dragVal, dragTime and isDrag; each Update then eases out part of dragVal in StartDrag
 * and retypes the neighbour for the side it is on. Pressing ok opens ConfirmUi with a ShopItem,
 * and MakeSure sends the adopt request and updates local data.
 */
using UnityEngine;

public class Adopt : MouseGo {
	public static Adopt i;	
	static bool isLoadLv = false;
    
    public Transform prev, next, shine;
	public AdoptHouse currHouse;
	public Texture2D prevTt, prevOnTt, nextTt, nextOnTt, okTt, okOnTt;
	public Texture2D[] icons;
	public CharacterGenerator skiner;
	/// <summary>
	/// Indices 1 to 8 hold the eight selectable types, and PrevType and NextType wrap inside that
	/// range, so entry 0 is never returned by them.
	/// </summary>
	int[] SLT_TYPE_ARR = {1, 1,2,3,4,5,6,9,10};  //selectable type arr，只有这些类型可选
	
	public AdoptHouse neighbour;  //邻近的house
	public int prevType, nextType;
	
	//helper
	#region
	public float deltaH, halfH;
	public int edgeH;
	
	//drag
	public bool isSwap;
	public bool isDrag;
	public float dragVal;
	public float dragTime;
	public float dragSpeed;
	public KvList<Transform, Vector3> dragPosis;
	#endregion helper
	
	//act
	public static void Act() {
		//@mouse
		if (i != null || isLoadLv) {
			return;
		}
		isLoadLv = true;
		
		Native.i.LoadLv("Adopt");
	}
	
	//@mouse
	public static void iLeave() {		
		// These two cleanups run even when no Adopt instance exists.
		Constants.GcAdopt();
		ConfirmUi.iGcAdopt();
		
		if (i == null) {
			return;
		}
		
		i.Leave();
	}
	
	//@logout
	public static void LogoutGC() {
		isLoadLv = false;
	}
	
	#region base
	public void Awake() {
        transform.parent = Global.i.transform;
        i = this;
	}
	
	public void Start() {
		// deltaH is the spacing between the two houses, and halfH with edgeH sets the swap
		// threshold used in MouseUp and StartDrag.
		deltaH = 100;
		edgeH = 24;
		// comp helper val
		halfH = deltaH/2;
        
		dragPosis = new KvList<Transform, Vector3>();
		skiner = CharacterGenerator.CreateWithConfig();
		
		// 1~6, 9, 10杜宾
        //两个不同的dog，一个作为主dog，另一个作为副dog拖动产生狗先滑动的效果
		currHouse.Init();
		// The neighbour is a copy of the initialised current house, offset deltaH along x.
		neighbour = Tool.Inst<AdoptHouse>(currHouse);
		Tool.CompX(neighbour, deltaH);

		// gcurr and Init the first(中间初始的狗)
		currHouse.Upd(1);
		currHouse.isCurrAi = true;  //只对主dog才有效，副dog在拖动时才被赋予属性
		
		//type
		UpdNbType();
	}

	#endregion base
	public void Update() {
		Shine();
		
		if (isDrag) {
			StartDrag();
		}
	}
	
	public override void MouseDown(Transform tf, Vector3 posi) {
        //pc键盘操作     
        Native.i.UnactKb();
        //bg是背景
		if (tf.gameObject.layer == Constants.LAYER_BG) {  //out plane
			// Records the press point so MouseMove can take frame-to-frame deltas; a new press
			// also cancels any pending swap.
			dragPosis.Add(tf, posi);
			isSwap = false;
			return;
		}
		if (tf == prev) {
			if (!isDrag) {
				// The pressed texture doubles as a flag: MouseUp acts only if it is still set, so
				// prev/next presses made during a drag are ignored.
				prev.renderer.sharedMaterial.mainTexture = prevOnTt;
			}
		} else if (tf == next) {
			if (!isDrag) {
				next.renderer.sharedMaterial.mainTexture = nextOnTt;
			}
		} else if (tf == currHouse.ok) {
			currHouse.ok.renderer.sharedMaterial.mainTexture = okOnTt;
		}
	}
	
	public override void MouseMove(Transform tf, Vector3 posi) {
		if (tf.gameObject.layer == Constants.LAYER_BG) {
			// Moving the pointer left gives a positive deltaX; it is converted with Tool.UnPxH,
			// scaled by 1/11 and accumulated, and the short dragTime makes SmoothDamp follow the
			// finger closely.
			float deltaX = dragPosis[tf].x - posi.x;
			dragVal += Tool.UnPxH(deltaX)/11;			//11 speed
			dragTime = 0.1f;
			
			isDrag = true;
			dragPosis[tf] = posi;
		}
	}

	public override void MouseUp(Transform tf, Vector3 posi) {
		if (tf.gameObject.layer == Constants.LAYER_BG) {
			if (posi != dragPosis[tf]) {
				MouseMove(tf, posi);
			}
			dragPosis.Del(tf);
			
			// add swap			
			float dist = Tool.CompX(neighbour);
			// Example with deltaH 100, halfH 50, edgeH 24: a prevType neighbour at x 70 gives
			// 70-50=20<24, and a nextType neighbour at -70 gives -70+50=-20>-24, so both swap and
			// dragVal brings the neighbour to x 0. Otherwise the current house is snapped back to
			// 0.
			if ((neighbour.type == prevType && dist - halfH < edgeH) || 
				(neighbour.type == nextType && dist + halfH > -edgeH)) {
				dragVal = -dist;
				isSwap = true;
				SoundManager.Instance.PlaySound("chg_page", false);
			} else {
				dragVal = -Tool.CompX(currHouse);
			}
			dragTime = 0.16f;
			isDrag = true;
			return;
		}
		
		if (tf == prev) {
			if (prev.renderer.sharedMaterial.mainTexture == prevOnTt) {
                //左滑前进
				prev.renderer.sharedMaterial.mainTexture = prevTt;
				TurnPage(-deltaH);
			}
		} else if (tf == next) {
			if (next.renderer.sharedMaterial.mainTexture == nextOnTt) {
                //右滑动往回走
				next.renderer.sharedMaterial.mainTexture = nextTt;
				TurnPage(deltaH);
			}
		} else if (tf == currHouse.ok) {
			// item & skin
			StdItem r1 = new StdItem();
			ShopItem r2 = new ShopItem();		
			
			// Constants arrays and icons are indexed by type-1, not by carousel index, so type 9
			// reads entry 8.
			int type2 = currHouse.type-1;
			int price = Constants.DOG_PRICES[type2];
			r1.name = string.Format(LocalLang.Adopt.A_TITLE, Constants.DOG_NAMES[type2]);
			r1.des = Constants.DOG_DESS[type2];
			r2.std = r1;
			r2.sId = currHouse.type.ToString();
			r2.sPrice = price.ToString();
			r2.money = price;
		
			currHouse.ok.renderer.sharedMaterial.mainTexture = okTt;		
			ConfirmUi.iLayout(ConfirmUi.TYPE_SHOP, r2, icons[type2]);
		}
	}
	
	#region change house
	void UpdNbType() {
		prevType = PrevType(currHouse.type);
		nextType = NextType(currHouse.type);
	}
	
	/// <summary>
	/// Maps a type to its position in SLT_TYPE_ARR: 1 to 6 map to themselves, 9 to 7 and 10 to 8;
	/// any other type, 0 included, gives 0.
	/// </summary>
	int GetIdxByType(int type) {
		int idx = 0;
		switch (type) {
		case 0: idx = 0; break;
		case 1: idx = 1; break;		
		case 2: idx = 2; break;
		case 3: idx = 3; break;
		case 4: idx = 4; break;
		case 5: idx = 5; break;
		case 6: idx = 6; break;
        //9，10两种狗跳过了7，8
		case 9: idx = type-2; break;
		case 10: idx = type-2; break;
		}
		return idx;
	}
	int GetTypeByIdx(int idx) {
		return SLT_TYPE_ARR[idx];
	}
	
    //type -> index -> index +1 -> type
    /**
       通过type找到index， index-1是向前一个，需要检查，同理如果是向后面就是index+1
       最后再通过index返回相应的type
     
    **/
	int PrevType(int type) {
		int idx = GetIdxByType(type);
		idx--;
        idx = (idx < 1) ? 8 : idx;
		return GetTypeByIdx(idx);
	}
	int NextType(int type) {
		int idx = GetIdxByType(type);
		idx++;
		idx = (idx > 8) ? 1 : idx;
		return GetTypeByIdx(idx);
	}
	
	void TurnPage(float delta) {
		// Cancels any current offset and then moves by delta; with -deltaH the current house heads
		// to -100, so StartDrag places the prevType neighbour at 0 and the swap follows.
		dragVal = -Tool.CompX(currHouse) + delta;
		isSwap = true;
		dragTime = 0.16f;
		isDrag = true;
		
		SoundManager.Instance.PlaySound("chg_page", false);
	}
	
	void StartDrag() {
		if (Mathf.Abs(dragVal) < 1) {
			StopDrag();
			return;
		}

		// SmoothDamp from 0 toward dragVal yields this frame's step, with dragSpeed carrying the
		// velocity between frames; subtracting the step leaves the remaining distance.
		var delta = Mathf.SmoothDamp(0, dragVal, ref dragSpeed, dragTime);
		
        /**
         在swipe的过程中需要展现副狗的生成前后的pose
         algorithm：
         ----*----5----*----5----*-----
         当主dog的位置在5的地方的时候，向左swipe来产生下一个狗，那么在swipe的过程中需要产生上一个狗，此时上一个狗在——*——的地方
         当主dog的位置在5的地方的时候，向右swipe来产生下一个狗，那么在swipe的过程中需要产生下一个狗，此时下一个狗在——*——的地方
        **/
        
		var other = Tool.CompDeltaX(currHouse, delta);
		dragVal -= delta;
		
        //用来控制副狗的位置
		if (other > 0) {
			neighbour.Upd(nextType);
			Tool.CompX(neighbour, other - deltaH);
		} else {
			neighbour.Upd(prevType);
			Tool.CompX(neighbour, other + deltaH);
		}
		// Both info panels are tilted in proportion to the drag velocity.
		float fv = -dragSpeed/16;
		Tool.CompEZ(currHouse.info, fv);
		Tool.CompEZ(neighbour.info, fv);
		
		// swap check
		if (isSwap) {
			var dist = Tool.CompX(neighbour);
			if ((neighbour.type == prevType && dist - halfH < edgeH) || 
				(neighbour.type == nextType && dist + halfH > -edgeH)) {  //unity界面的左右为 +- 
				SwapHouse();
			}
		}
	}
	
	void StopDrag() {
		isDrag = false;
		dragSpeed = 0;
	}
	
	/// <summary>
	/// The remaining dragVal keeps moving the pair, now measured from the new current house.
	/// Clearing isSwap allows only one swap per gesture or page turn.
	/// </summary>
	void SwapHouse() {
		var t1 = currHouse;
		currHouse = neighbour;
		neighbour = t1;
		
		// current & NextType
		currHouse.isCurrAi = true;
		neighbour.isCurrAi = false;
		UpdNbType();
		
		// reset
		isSwap = false;
	}
	#endregion change house
	
	#region
	void Shine() {
		shine.RotateAround(Vector3.forward, Time.deltaTime/3);
	}
	
	public void MakeSure(string sType, bool isBoy, string nick) {		
		var req = new JSONObject();
		var type = int.Parse(sType);
		int price = Constants.DOG_PRICES[type-1];
		// The request is sent and the purchase is applied to local data at once, without waiting
		// for a reply.
		var strNick = CommonUtils.Base64Encode(nick);
		
		// req		
		req.Add("m", "d");   //dog
		req.Add("cmd", "1");    //adopt
		req.Add("t", sType);    //type
	    req.Add("s", isBoy ? 1 : 2);   //性别
		req.Add("name", strNick);
		GameUtils.SendMsg(req);
		
		// simu
		DataFactory.MyUserData.SubGameMoney(price);
		DataFactory.MyGameData.type = type;
		DataFactory.MyGameData.IsBoy = isBoy;
		DataFactory.MyGameData.Name = nick;
		DataFactory.MyGameData.skin = DogSkin.STD_SKINS[type];
		
		DarkUi.i.isAct = true;
		Checker.i.AdoptOk();
        IPlatform.IPlat.PublishFeed("get_dog", new string[] { sType });
	}
	#endregion
	
	void Leave() {
		ConfirmUi.Unact();
		StopDrag();
		Gc();
	}
	
	/// <summary>
	/// Destroys both houses' price materials and then this component, and clears isLoadLv so Act
	/// can load the level again.
	/// </summary>
	void Gc() {
		// gc cmpt
		currHouse.Gc();
		neighbour.Gc();

		// gc go
		Tool.Destroy(this);
	    isLoadLv = false;	
	}
}

/*
 * Base behaviour for room items: it places or removes an item, finds a dog to act on it, and moves
 * it between a held state and free physics. Scene placement goes through ItemManager and then
 * BuildAfter, while the parented overload builds a detail copy. Each dog lookup stores the BagItem
 * in targetData, and DogTf links the item to its dog, which ChangeState clears.
 */
using UnityEngine;


public class ItemBase : BaseBehaviour
{
	// 正在编辑的宠物
    public bool m_isDetail;
	// 是否已经被狗抱了
    public bool isCatched = false;
	// 落到地板时是否什么也不做
    public bool touchFloorDoNothing = false;
	// 摆放位置尺寸,供家具（房顶房灯）等使用
    public int[][] itemPos = null;
	public BagItem targetData;
	// 当前手持物体(可以手持的情况下，只能有单个物体手持)
	public Transform handItemDogTf;
	public static ItemBase handItem;

    private Transform dogTf = null;
    public Transform DogTf
    {
        get { return this.dogTf; }
        set { this.dogTf = value; }
    }
	// Use this for initialization
	public override void StartFunc()
	{
		base.StartFunc();
		this.isCatched = false;
		this.touchFloorDoNothing = false;
	}

    virtual public void GC()
    {
        // Deactivates the component, unregisters it from ItemManager and then destroys it, so the
        // manager no longer lists the item once it is gone.
        Tool.ActComp(false, this);
        ItemManager.RemoveItem(this);
        Tool.Destroy(this);
    }

    virtual public void AddItemToScene(BagItem itemData, Vector3 pos)
    {
        Tool.ActComp(true, this);
        this.transform.localScale = Vector3.one;
        // targetData must be set before BuildAfter, because the FoodPot branch reads
        // targetData.nId rather than its parameter.
        targetData = itemData;
        this.targetName = this.name;
        ItemManager.MoveItem(this, pos);
        BuildAfter(itemData);
    }

    virtual public Transform AddItemToScene(BagItem itemData, Vector3 pos, Transform tfParent, LayerMask layer)
    {
        Debug.Log("[ItemBase.AddItemToScene] itemData.key: " + itemData.key);
        Tool.ActComp(true, this);
        // Detail placement keeps no BagItem, shows the item at the parent's origin at scale 3, and
        // skips ItemManager and BuildAfter.
        targetData = null;
        this.targetName = this.name;
        transform.parent = tfParent;
        transform.localPosition = Vector3.zero;
        transform.localEulerAngles = Vector3.zero;
        transform.localScale = 3 * Vector3.one;
        gameObject.layer = (int)layer;
        m_isDetail = true;

        return transform;
    }

    /// <summary>
    /// 取出一只闲置的狗
    /// </summary>
    virtual public Transform GetHandTf(BagItem itemData)
    {
        Transform dog = GetNoBusingDogTf(itemData);
        // In the own room GetNoBusingDogTf can return iDog even when it is busy, and it never
        // checks sickness there, so both are checked again here.
        if (dog == null
            || DataFactory.GetData<GameData>(dog.name).IsSick
            || dog.GetComponent<BaseDogScript>().IsBusing())
        {
            dog = null;
        }
        return dog;
        
    }

    virtual public Transform GetSltDogFirst(BagItem itemData)
    {
        this.targetData = itemData;
        if (!Global.i.isEnterGame)
        {
            return null;
        }
        // Prefers the dog named by DogMgr.nowSltName; if it is missing or busy, GetDogTf is used,
        // which may still return a busy iDog.
        Transform dog = DogMgr.i.GetDog(DogMgr.nowSltName);
        if (dog == null || dog.GetComponent<BaseDogScript>().IsBusing())
        {
            dog = GetDogTf(itemData);
        }
        return dog;
    }

    /// <summary>
    /// 取出一只闲置的狗
    /// </summary>
    virtual public Transform GetNoBusingDogTf(BagItem itemData)
    {
        this.targetData = itemData;
        if (!Global.i.isEnterGame)
        {
            return null;
        }
        Transform dog = null;
        if (Global.i.IsMyRoom)
        {
            // iDog is the fallback when every listed dog is missing from DogMgr or busy; sickness
            // is not considered in this branch.
            dog = DogMgr.i.iDog;
            foreach (GameData dogData in DataFactory.MyUserData.dogDict.Values)
            {
                Transform dogTf = DogMgr.i.GetDog(dogData.key);
                if (dogTf == null)
                {
                    continue;
                }
                if (!dogTf.GetComponent<BaseDogScript>().IsBusing())
                {
                    dog = dogTf;
                    break;
                }
            }
        }
        else
        {
            dog = null;
            // When visiting, the first dog in AllDogs that is neither sick nor busy is returned at
            // once, otherwise null.
            foreach (Transform dogTfTemp in DogMgr.i.AllDogs.Values)
            {
                GameData dogData = DataFactory.GetData<GameData>(dogTfTemp.name);
                if (!dogData.IsSick && !dogTfTemp.GetComponent<BaseDogScript>().IsBusing())
                {
                    return dogTfTemp;
                }
            }
        }
        return dog;
    }

    /// <summary>
    /// 取出一只闲置的狗,没有闲着的狗就取自己的狗
    /// </summary>
    virtual public Transform GetDogTf(BagItem itemData)
    {
        Transform dog = GetNoBusingDogTf(itemData);
        if (dog == null)
        {//没有闲着的狗
            dog = DogMgr.i.iDog;
        }
        return dog;
    }

    /// <summary>
    /// 取出一只正生病的的狗,没有返回null
    /// </summary>
    virtual public Transform GetSickDog(BagItem itemData)
    {
        this.targetData = itemData;
        if (Global.i.IsMyRoom)
        {
            // In the own room only iDog is tested, and it is returned even if busy; the other own
            // dogs are never considered.
            if (DataFactory.GetData<GameData>(DogMgr.i.iDog.name).IsSick)
            { // 如果是狗狗自己就直接返回了
                return DogMgr.i.iDog;
            }
        }
        else
        {
            foreach (Transform dogTfTemp in DogMgr.i.AllDogs.Values)
            {
                GameData dogData = DataFactory.GetData<GameData>(dogTfTemp.name);
                if (dogData.IsSick && !dogTfTemp.GetComponent<BaseDogScript>().IsBusing())
                {
                    return dogTfTemp;
                }
            }
        }
        return null;
    }

    virtual public void BuildAfter(BagItem targetItem)
    {
        if (this is FoodPot)
        {
            FoodPot targetItemTemp = this as FoodPot;
            // For nId 0x30150007 the mask gives 0x30150000, one of the three excluded values, so
            // the food keeps its offset; any other masked value re-centres the food.
            if ((targetData.nId & 0x301F0000) != 0x30140000
                && (targetData.nId & 0x301F0000) != 0x30150000
                && (targetData.nId & 0x301F0000) != 0x30160000)
            {
                targetItemTemp.food.localPosition = Vector3.zero;
            }

            ChangeDogState();
        }
        else if (this is WaterPot)
        {
            WaterPot targetItemTemp = this as WaterPot;
            targetItemTemp.water.localPosition = Vector3.zero;
            ChangeDogState();
        }
        else if (this is FireWork)
        {
            FireWork targetItemTemp = this as FireWork;
            targetItemTemp.transform.localScale = Vector3.one * 5f;
            // Only the firework branch reads targetItem; the pot branches rely on targetData
            // already set by the caller.
            this.targetData = targetItem;
        }
    }

    virtual public void ResetTexture(string itemId)
    {
        // 这块不同消耗是相同图片,不同类的继承
    }

    virtual public void ResetTexture(Texture tt)
    {
        // 这块不同消耗是相同图片,不同类的继承
    }

    public void ChangeDogState()
    {
        if (DogTf != null)
        {
            BaseDogScript dog = DogTf.GetComponent<BaseDogScript>();
            dog.TargetItem = null;
        }
    }

    public void ChangeState()
    {
        if (DogTf != null)
        {
            BaseDogScript dog = DogTf.GetComponent<BaseDogScript>();
            CmdData cmdData = DataFactory.GetData<CmdData>(dog.characterName);
            // During an active interaction the dog gets the end animation unless it is in a
            // take-to command; otherwise a dog targeting this item stands, and a Frisbee also
            // clears its target.
            if (InterUI.i != null && InterUI.i.intering && cmdData.NowState != "cmd_ia_take_food_to" && cmdData.NowState != "cmd_ia_take_water_to")
            {
                AnimationManager.PlayTargetAnimation(DogTf, "cmd_ia_end");
            }
            else if (dog.TargetItem == this.transform)
            {
                DogMgr.i.DogStand(DogTf);
                if (this is Frisbee) dog.ClearTarget(3);
            }
            DogTf = null;
        }
    }

    public override void FingerTouchBegin(FingerTouch evt)
    {
        base.FingerTouchBegin(evt);
    }

    public override void FingerTouchMove(FingerTouch evt)
    {
        base.FingerTouchMove(evt);
        // NewItemMove is empty here, so dragging only moves anything in a subclass that overrides
        // it.
        NewItemMove(evt.position);
    }

    public override void FingerTouchEnd(FingerTouch evt)
    {
        base.FingerTouchEnd(evt);
    }

    public override void FingerTouchCancel(FingerTouch evt)
    {
        base.FingerTouchCancel(evt);
        // Cancel is treated as an end, so an overriding FingerTouchEnd runs for both.
        FingerTouchEnd(evt);
    }

    /// <summary>
    /// 确认是否浮空或埋墙
    /// </summary>
    virtual public void CheckPosition()
    {
        this.transform.position = GameUtils.GetValidPos(this.transform.position);
    }

    virtual public void NewItemMove(Vector3 pos)
    {
    }

    virtual public void InitItem(object param)
    {
    }

    virtual public void OverItem()
    { }

    virtual public void CatchItem(Transform parent)
    {
        Transform trans = this.transform;
        // Physics is switched off only when the body is not already kinematic; the item then sits
        // at a fixed local offset under the holder with rotation reset.
        if (!trans.rigidbody.isKinematic)
        {
            trans.rigidbody.useGravity = false;
            trans.rigidbody.isKinematic = true;
        }
        trans.parent = parent;
        trans.localEulerAngles = Vector3.zero;
        trans.localPosition = new Vector3(0, -5, 5);
        isCatched = true;
    }

    virtual public void ReleseItem(Transform parent)
    {
        isCatched = false;
        Transform trans = this.transform;
        // Release turns gravity and physics back on unconditionally and keeps the held world
        // position, so the item falls from where it was carried.
        trans.rigidbody.useGravity = true;
        trans.rigidbody.isKinematic = false;
        trans.parent = parent;
    }

    virtual public void RandomForce()
    {

    }
}

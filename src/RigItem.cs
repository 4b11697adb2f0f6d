/*
 * RigItem repeats the Exp pickup's physics. RandomForce launches it, OnCollisionEnter lets it
 * bounce once and then freezes it, and a touch or qualifying landing calls OverItem to hand it to
 * ItemManager. Collect only recycles it and plays the star effect and the basic experience sound;
 * it carries no value and credits nothing.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
[RequireComponent(typeof(Rigidbody))]
public class RigItem : ItemRigibody {
    /* 经验值等级 */
    public const int EXP_1 = 1;

    private int type;//类型
    /// <summary>
    /// Floor or ground hits since the last RandomForce; 0 means the next landing bounces, 1 means
    /// it freezes.
    /// </summary>
    private int colliderCnt = 0;//碰撞次数
    public string itemName;
    Vector3 initForce;
    public bool isAutoCollect;
    public int dogId;



    public override void StartFunc()
    {
        base.StartFunc();
        //增加接收器
        gameObject.AddComponent<MsgRecvr>().isPick = true;
    }

    public void Update()
    {
        // The second assignment overwrites the first; both reset rotation to identity each frame.
        transform.localRotation = Quaternion.AngleAxis(0, Vector3.up);
        transform.localRotation = Quaternion.AngleAxis(0, Vector3.right);
        CheckPosition();
    }

    /**
	 * 吸力
	 */
    public void AddForce(Vector3 force)
    {
        rigidbody.AddForce(force, ForceMode.Impulse);
    }

    public override void FingerTouchBegin(FingerTouch evt)
    {
        base.FingerTouchBegin(evt);
        OverItem();
    }

    public override void OverItem()
    {
        ItemManager.AddCoinOrExp(this);
        rigidbody.useGravity = false;
        rigidbody.isKinematic = true;
        FingerManager.i.lastTouchTime = 0;
    }

    public override void GC()
    {
        base.GC();
    }

    /** 收集  */
    public void Collect()
    {
        GC();
        ItemManager.PlayStarEffect(new Vector2(10f, 90f));
        SoundManager.Instance.PlaySound("get_exp", false);
    }

    public void RandomForce()
    {
        int n = 1;
        if (CommonUtils.GetRandomInt(2) == 0)
        {
            n = -1;
        }
        // Sideways sign is chosen at random; the forward push is a fixed 30.
        initForce = new Vector3(n * CommonUtils.GetRandom(0f, 60f),
                                CommonUtils.GetRandom(10f, 10f), 30f);
        AddForce(initForce);
        colliderCnt = 0;
    }

    public override void OnCollisionEnter(Collision collision)
    {
        if ((collision.gameObject.layer == Constants.LAYER_FLOOR) ||
            (collision.gameObject.layer == Constants.LAYER_GROUND))
        {
            // The second landing stops the body and may collect it; the first only bounces.
            if (colliderCnt >= 1)
            {
                if (!rigidbody.isKinematic)
                {
                    rigidbody.velocity = Vector3.zero;
                    rigidbody.angularVelocity = Vector3.zero;
                }
                rigidbody.useGravity = false;
                rigidbody.isKinematic = true;

                // Collected on landing unless isCardFrdExpire is set and isAutoCollect is false.
                if (!DataFactory.MyUserData.isCardFrdExpire || isAutoCollect)
                {
                    OverItem();
                }
            }
            else
            {
                colliderCnt++;
                // The bounce impulse at colliderCnt 1 is initForce.y - 10, the same step Exp takes
                // from EXP_4_VAL.
                AddForce(new Vector3(0, initForce.y - colliderCnt * 10, 0));
            }
        }
    }
    public override bool HandFlag()
    {
        return false;
    }
    /// <summary>
    /// Left empty, so no texture is applied for itemId.
    /// </summary>
    public override void ResetTexture(string itemId)
    {
        //无需重设贴图
    }
}

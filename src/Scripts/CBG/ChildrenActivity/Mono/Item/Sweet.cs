/*
 * A random impulse launches the sweet, and it is eaten when touched or on its second floor or
 * ground collision. OverItem acts only once: it hands the sweet to ItemManager.AddSweet and
 * freezes its rigidbody.
 */
using UnityEngine;

/// <summary>
/// 圣诞树摇下来的糖果: 点一下(或落地后)飞进小娜嘴里
/// </summary>
[RequireComponent(typeof(Rigidbody))]
public class Sweet : ItemRigibody
{
    private int colliderCnt;
    private bool eaten;

    public override void RandomForce()
    {
        rigidbody.AddForce(new Vector3(Random.Range(-30f, 30f), 10f, 30f), ForceMode.Impulse);
        // Resets the landing count, so each launch needs two more landings.
        colliderCnt = 0;
    }

    public override void FingerTouchBegin(FingerTouch evt)
    {
        base.FingerTouchBegin(evt);
        OverItem();
    }

    public override void OverItem()
    {
        if (eaten)
        {
            return;
        }
        eaten = true;
        ItemManager.AddSweet(this);
        rigidbody.useGravity = false;
        rigidbody.isKinematic = true;
    }

    public override void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.layer != Constants.LAYER_FLOOR && collision.gameObject.layer != Constants.LAYER_GROUND)
        {
            return;
        }
        // The first landing counts as a bounce; the second one finishes the sweet.
        if (++colliderCnt > 1)
        {
            OverItem();
        }
    }

    public override bool HandFlag()
    {
        return false;
    }
}

/*
 * The red packet is thrown left or right with a random impulse and collected when touched or on
 * its second floor or ground hit. OverItem acts only once: it hands the packet to
 * ItemManager.AddCoinOrExp and freezes its physics. Collect, when called, runs GC, plays a star
 * effect and plays a sound.
 */
using UnityEngine;

/// <summary>
/// 拜年得到的红包: 从狗身上掉出来, 点一下(或落地后)飞向上方收进背包
/// </summary>
[RequireComponent(typeof(Rigidbody))]
public class RedBonus : ItemRigibody
{
	private int colliderCnt;
	private bool collected;

	public override void RandomForce()
	{
		// Picks a side with equal odds, so the sideways push falls between -60 and 60.
		int dir = Random.Range(0, 2) == 0 ? -1 : 1;
		rigidbody.AddForce(new Vector3(dir * Random.Range(0f, 60f), 10f, 30f), ForceMode.Impulse);
		colliderCnt = 0;
	}

	public override void FingerTouchBegin(FingerTouch evt)
	{
		base.FingerTouchBegin(evt);
		OverItem();
	}

	public override void OverItem()
	{
		if (collected)
		{
			return;
		}
		collected = true;
		ItemManager.AddCoinOrExp(this);
		rigidbody.useGravity = false;
		rigidbody.isKinematic = true;
		FingerManager.i.lastTouchTime = 0;
	}

	// 飞到位后收起
	public void Collect()
	{
		GC();
		ItemManager.PlayStarEffect(new Vector2(10f, 90f));
		SoundManager.Instance.PlaySound("get_money", false);
	}

	public override void OnCollisionEnter(Collision collision)
	{
		if (collision.gameObject.layer != Constants.LAYER_FLOOR && collision.gameObject.layer != Constants.LAYER_GROUND)
		{
			return;
		}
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

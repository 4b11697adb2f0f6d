/*
 * Releasing the disc throws it along a parabola to a landing point ahead, and the holding dog or
 * the target's dog is sent after it. Update flies the disc until flyPer reaches 1, or follows the
 * catch while isCatched. ReleaseAndCheckTask drops a caught disc, clears the throw state and
 * counts one frisbee task.
 */
using UnityEngine;

/// <summary>
/// 飞盘: 拿起后松手扔出去, 狗追上去接住(高飞时跳起来接), 叼回来放下
/// </summary>
public class Frisbee : ItemPack
{
	// 飞行路线: 0 低飞, 1 高飞(狗在落点前跳起来接)
	public int pathIdx;
	// 落点
	public Vector3 modify;
	// 已扔出还没被叼走, 狗可以接
	public bool inited;
	// 被狗撞上接住的飞盘名
	public string fixCode;

	private const float FLY_TIME = 1.5f;
	private Vector3 startPos;
	/// <summary>
	/// Starts at 1, so Update does nothing until Throw resets it to 0.
	/// </summary>
	private float flyPer = 1f;

	public void Update()
	{
		if (isCatched)
		{
			UpdCatch();
			return;
		}
		if (!inited || flyPer >= 1f)
		{
			return;
		}
		// 抛物线飞向落点
		flyPer = Mathf.Min(1f, flyPer + Time.deltaTime / FLY_TIME);
		Vector3 pos = Vector3.Lerp(startPos, modify, flyPer);
		// The arc height 4h·t(1-t) peaks at h mid-flight: 120 for a high throw and 40 for a low
		// one, so 90 at t 0.25 on a high throw.
		pos.y += (pathIdx == 1 ? 120f : 40f) * 4f * flyPer * (1f - flyPer);
		transform.position = pos;
	}

	public override void FingerTouchEnd(FingerTouch evt)
	{
		base.FingerTouchEnd(evt);
		if (isCatched || targetData == null)
		{
			return;
		}
		Throw();
	}

	// 松手处在屏幕上半部分就高飞, 飞得更远
	private void Throw()
	{
		startPos = transform.position;
		pathIdx = GameUtils.WorldToScreenPoint(startPos).y > Screen.height / 2 ? 1 : 0;
		modify = startPos + new Vector3(0, 0, pathIdx == 1 ? 250f : 150f);
		modify.y = House.i.GetDogYPos();
		modify = GameUtils.GetValidPos(modify);
		flyPer = 0;
		inited = true;

		Transform dog = handItemDogTf != null ? handItemDogTf : GetDogTf(targetData);
		if (dog == null)
		{
			return;
		}
		BaseDogScript dogScript = dog.GetComponent<BaseDogScript>();
		dogScript.TargetItem = transform;
		dogScript.targetData = targetData;
		if (AnimationManager.GetInstance(dog.name).PlayTargetAnimation(dog.animation, "forFrisbee"))
		{
			DogTf = dog;
		}
	}

	/// <summary>
	/// 从狗嘴里放到地上; 叼回来了就算完成一次飞盘任务
	/// </summary>
	public void ReleaseAndCheckTask()
	{
		// Read before ReleseItem, so the task counts only for a disc that was caught when this
		// began.
		bool caught = isCatched;
		if (caught)
		{
			ReleseItem(Global.i.itemTier);
			UpdOnCollision();
		}
		inited = false;
		fixCode = null;
		if (DogTf != null && DogTf.GetComponent<AiAnim>() != null)
		{
			DogTf.GetComponent<AiAnim>().IsCatched = false;
		}
		if (caught)
		{
			TaskManager.TaskExecute(TaskManager.TARGET_TYPE_FRISBEE, 1);
		}
	}
}

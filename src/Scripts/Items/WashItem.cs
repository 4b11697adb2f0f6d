/*
 * Drags the item with the finger and, when a dog with an animation is under it, keeps that dog
 * washing. Releasing the finger hides the dog body cubes, forgets the dog and calls GC.
 */
using UnityEngine;

/// <summary>
/// 洗澡用品: 拿着在狗身上擦, 狗就洗澡(每次擦都续上), 松手收起(从道具列表里去掉, 可以再拿)
/// </summary>
public class WashItem : ItemBase
{
	/// <summary>
	/// 移到手指(屏幕坐标 pos)处, 擦到狗身上就给它洗
	/// </summary>
	public void CheckWash(Vector3 pos)
	{
		transform.position = GameUtils.GetWorldPosNearCamera(new Vector3(pos.x, pos.y, 50f));
		// 手指下面(道具后面)的狗身
		BaseDogScript bds = null;
		foreach (RaycastHit hit in Physics.RaycastAll(GameUtils.GetRay(pos)))
		{
			bds = hit.collider.GetComponent<BaseDogScript>();
			if (bds != null && bds.anim != null)
			{
				break;
			}
		}
		if (bds == null || bds.anim == null)
		{
			return;
		}
		Transform dog = bds.anim.transform;
		// A dog that is already washing skips the animation call; any other dog must accept the
		// wash clip, or nothing happens.
		if (DataFactory.GetData<CmdData>(dog.name).NowState != "wash"
			&& !AnimationManager.GetInstance(dog.name).PlayTargetAnimation(dog.animation, "wash"))
		{
			return;
		}
		DogTf = dog;
		dog.GetComponent<BaseDogScript>().PlayWash(this);
	}

	public override void FingerTouchEnd(FingerTouch evt)
	{
		base.FingerTouchEnd(evt);
		DogMgr.i.DogBodyCubeActive(false);
		DogTf = null;
		GC();
	}
}

/*
 * Placing the pot calls a dog to it. CallDog is static and takes any ItemBase: it picks DogTf, or
 * else the holding dog or the target's dog. It then points that dog at the item and plays the
 * given state, keeping DogTf only when that animation starts.
 */
using UnityEngine;

/// <summary>
/// 食盆: 放到场景里就叫一只狗过来吃, 吃得越多盆里的食物越少
/// </summary>
public class FoodPot : ItemPack
{
	private Transform foodTf;

	// 盆里的食物
	public Transform food
	{
		get
		{
			if (foodTf == null)
			{
				foodTf = transform.Find("food");
			}
			return foodTf;
		}
	}

	public override void AddItemToScene(BagItem itemData, Vector3 pos)
	{
		base.AddItemToScene(itemData, pos);
		EatAction();
	}

	/// <summary>
	/// 让 DogTf(没有就找一只闲着的狗)过来吃
	/// </summary>
	public bool EatAction()
	{
		return CallDog(this, "forEat");
	}

	// 叫狗来吃/喝: 狗的目标设为这个盆
	public static bool CallDog(ItemBase pot, string state)
	{
		Transform dog = pot.DogTf;
		if (dog == null)
		{
			dog = pot.handItemDogTf != null ? pot.handItemDogTf : pot.GetHandTf(pot.targetData);
		}
		if (dog == null || pot.targetData == null)
		{
			return false;
		}
		// 先换目标(换目标会让狗放下原来的目标), 再开始走过来
		BaseDogScript dogScript = dog.GetComponent<BaseDogScript>();
		dogScript.TargetItem = pot.transform;
		dogScript.targetData = pot.targetData;
		// DogTf becomes null when the animation does not start, so the return value reports
		// whether a dog is coming.
		pot.DogTf = AnimationManager.GetInstance(dog.name).PlayTargetAnimation(dog.animation, state) ? dog : null;
		return pot.DogTf != null;
	}
}

/*
 * Once the pot is placed in the scene, it calls a dog over to drink through
 * FoodPot.CallDog("forDrink"). water finds the child named water once and then caches it.
 */
using UnityEngine;

/// <summary>
/// 水盆: 放到场景里就叫一只狗过来喝, 喝得越多水面越低
/// </summary>
public class WaterPot : ItemPack
{
	private Transform waterTf;

	// 盆里的水
	public Transform water
	{
		get
		{
			if (waterTf == null)
			{
				waterTf = transform.Find("water");
			}
			return waterTf;
		}
	}

	public override void AddItemToScene(BagItem itemData, Vector3 pos)
	{
		base.AddItemToScene(itemData, pos);
		DrinkAction();
	}

	/// <summary>
	/// 让 DogTf(没有就找一只闲着的狗)过来喝
	/// </summary>
	public bool DrinkAction()
	{
		return FoodPot.CallDog(this, "forDrink");
	}
}

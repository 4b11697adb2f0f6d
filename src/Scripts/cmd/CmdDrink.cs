/*
 * Decides whether the drink-end command may finish. While food or water is short and a matching
 * pot in the scene is free or already held by this dog, it claims the pot and starts eating or
 * drinking instead of ending.
 */
using UnityEngine;

public class CmdDrinkEnd : CmdBehavBase
{
	//**************************
	public CmdDrinkEnd() {}
	public override bool EndCondition() {
		GameData gameData = DataFactory.GetData<GameData>(DogName);
		ItemBase itemBase = null;
		if(gameData.GetHungerState() != 1 && 
			(itemBase = ItemManager.GetItemFromSceneBySub(806354944)) != null) {
			if(itemBase.DogTf == null || itemBase.DogTf == DogTf) {
				FoodPot food = (itemBase as FoodPot);
				food.DogTf = DogTf;
				if(food.EatAction()) {
					return false;
				}
			}
		}
		if(gameData.GetWaterState() != 1 && 
			(itemBase = ItemManager.GetItemFromSceneBySub(807403520)) != null) {
			if(itemBase.DogTf == null || itemBase.DogTf == DogTf) {
				WaterPot water = (itemBase as WaterPot);
				water.DogTf = DogTf;
				if(water.DrinkAction()) {
					return false;
				}
			}
		}
		// A sick dog goes back to lying down and returns true here, skipping the base check.
		if(DataFactory.GetData<GameData>(DogName).IsSick) {
			DogScript.ContinueSickGetDown();
			return true;
		}
		return base.EndCondition();
	}
	//**************************
}

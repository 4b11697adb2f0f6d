using UnityEngine;

[System.Serializable]
public class CharacterItem
{
	public string itemId;
	public Texture itemTexture;

	/// <summary>
	/// Sets only the id; itemTexture stays null until assigned.
	/// </summary>
	public CharacterItem(string itemId){
		this.itemId = itemId;
	}
}

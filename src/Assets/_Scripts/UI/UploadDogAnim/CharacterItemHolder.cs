/*
 * Asset that stores a list of CharacterItem, starting empty.
 */
using System.Collections.Generic;
using UnityEngine;
/// 物品容器
public class CharacterItemHolder : ScriptableObject
{
	public List<CharacterItem> content = new List<CharacterItem>();
}

/*
 * Asset that stores a list of Material, starting empty.
 */
using System.Collections.Generic;
using UnityEngine;

public class MaterialHolder : ScriptableObject
{
	public List<Material> materials = new List<Material>();
}

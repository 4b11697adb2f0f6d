// Stand-in for CharacterGenerator, the Unity "Character Customization" example as this game changed it.
// A generator holds one character's configuration: the character's name and the items it wears. Each
// worn item is a part under the character's GameObject, made from its prefab in Resources
// ("DogRes/Cloth/<id>") and kept inactive as a mesh source; Generate combines the body's and the parts'
// meshes into the root's SkinnedMeshRenderer, the body dressed in the skin's materials. The skin is the
// character's DogSkin component, a game script: it is found by name and its Material fields are read,
// since this assembly does not see the game's types.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class CharacterGenerator
{
	const string SKIN = "DogSkin";
	const string ITEM_PATH = "DogRes/Cloth/";

	public string currentCharacter;

	readonly Dictionary<string, GameObject> parts = new Dictionary<string, GameObject>();
	Mesh bodyMesh, mesh;

	public static CharacterGenerator CreateWithConfig()
	{
		return new CharacterGenerator();
	}

	// Parts load at once from Resources, so a configuration is ready as soon as it names its character.
	public bool ConfigReady {
		get { return currentCharacter != null; }
	}

	// Puts an item on the character: its part joins root, shown from the next Generate.
	public void ChangeItem(GameObject root, string itemId)
	{
		if (parts.ContainsKey(itemId)) {
			return;
		}
		GameObject prefab = Resources.Load(ITEM_PATH + itemId, typeof(GameObject)) as GameObject;
		GameObject part = prefab != null ? (GameObject)Object.Instantiate(prefab) : new GameObject();
		part.name = itemId;
		part.transform.parent = root.transform;
		part.transform.localPosition = Vector3.zero;
		part.transform.localRotation = Quaternion.identity;
		part.active = false;
		parts[itemId] = part;
	}

	// Takes an item off: its part leaves root, gone from the next Generate.
	public void TakeOffItem(GameObject root, string itemId)
	{
		GameObject part;
		if (parts.TryGetValue(itemId, out part)) {
			parts.Remove(itemId);
			Object.Destroy(part);
		}
	}

	// Builds the character on root: one mesh of the body and the worn parts, with their materials.
	public void Generate(GameObject root)
	{
		SkinnedMeshRenderer r = Renderer(root);
		if (bodyMesh == null && r.sharedMesh != mesh) {
			bodyMesh = r.sharedMesh;
		}
		List<CombineInstance> combine = new List<CombineInstance>();
		List<Material> mats = new List<Material>(SkinMaterials(root.GetComponent(SKIN)));
		AddMesh(combine, bodyMesh);
		foreach (GameObject part in parts.Values) {
			foreach (SkinnedMeshRenderer pr in part.GetComponentsInChildren<SkinnedMeshRenderer>(true)) {
				AddMesh(combine, pr.sharedMesh);
				mats.AddRange(pr.sharedMaterials);
			}
		}
		if (mesh != null) {
			Object.Destroy(mesh);
		}
		mesh = new Mesh();
		mesh.CombineMeshes(combine.ToArray(), false, false);
		r.sharedMesh = mesh;
		r.sharedMaterials = mats.ToArray();
	}

	// Dresses the body in the skin's current materials, leaving the worn parts' as they are.
	public void ResetSkinTextuers(GameObject root)
	{
		SkinnedMeshRenderer r = Renderer(root);
		Material[] skin = SkinMaterials(root.GetComponent(SKIN));
		Material[] mats = r.sharedMaterials;
		if (mats == null || mats.Length < skin.Length) {
			System.Array.Resize(ref mats, skin.Length);
		}
		skin.CopyTo(mats, 0);
		r.sharedMaterials = mats;
	}

	// Frees what was made for the character: its parts, its mesh and the skin's materials.
	public void GC(Component skin)
	{
		foreach (GameObject part in parts.Values) {
			Object.Destroy(part);
		}
		parts.Clear();
		if (mesh != null) {
			Object.Destroy(mesh);
			mesh = null;
		}
		foreach (Material m in SkinMaterials(skin)) {
			Object.Destroy(m);
		}
	}

	static SkinnedMeshRenderer Renderer(GameObject root)
	{
		SkinnedMeshRenderer r = root.GetComponent<SkinnedMeshRenderer>();
		if (r == null) {
			r = root.AddComponent<SkinnedMeshRenderer>();
		}
		return r;
	}

	static void AddMesh(List<CombineInstance> combine, Mesh m)
	{
		if (m == null) {
			return;
		}
		for (int i = 0; i < m.subMeshCount; i++) {
			CombineInstance ci = new CombineInstance();
			ci.mesh = m;
			ci.subMeshIndex = i;
			combine.Add(ci);
		}
	}

	// The skin's materials (body first, then eyes): its public Material fields that are set.
	static Material[] SkinMaterials(Component skin)
	{
		List<Material> mats = new List<Material>();
		if (skin != null) {
			foreach (FieldInfo f in skin.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)) {
				Material m = f.FieldType == typeof(Material) ? (Material)f.GetValue(skin) : null;
				if (m != null) mats.Add(m);
			}
		}
		return mats.ToArray();
	}
}

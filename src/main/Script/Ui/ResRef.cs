/*
 * Texture lookup for UI icons, kept as one instance parented under Global. Each property and
 * method loads from Resources on every call, with paths built from the given number. vipLvs maps
 * level 0 to 1, so 0 and 1 return the same picture.
 */
using UnityEngine;

public class ResRef : MonoBehaviour {

	public static ResRef i;
	public Texture2D boyIcon { get { return Resources.Load("ResRef/Textures/npc_photo_b") as Texture2D; }}
	public Texture2D girlIcon { get { return Resources.Load("ResRef/Textures/npc_photo_g") as Texture2D; }}
	public Texture2D npcIcon { get { return Resources.Load("ResRef/Textures/photo_npc_g") as Texture2D; }}

	public Texture2D boySex { get { return Resources.Load("ResRef/Textures/sex_b") as Texture2D; }}
	public Texture2D girlSex { get { return Resources.Load("ResRef/Textures/sex_g") as Texture2D; }}

	public Texture2D m_picOnline { get { return Resources.Load("ResRef/Textures/online") as Texture2D; }}
	public Texture2D m_picOffline { get { return Resources.Load("ResRef/Textures/offline") as Texture2D; }}

	public Texture2D dogPics(int type)
	{
		return Resources.Load ("ResRef/DogPics/" + type) as Texture2D;
	}

	public Texture2D bossPics (int id) {
		return Resources.Load ("ResRef/BossPics/" + id) as Texture2D;
	}
	public Texture2D vipLvs (int level) {
		if (level == 0) {
			level = 1;
		}
		return Resources.Load ("ResRef/VipLevels/vip_" + level) as Texture2D;
	}
	//数字
	public Texture2D nums(int num)
	{
		return Resources.Load ("other/fbx/Textures/" + num) as Texture2D;
	}
	/// <summary>
	/// Without a live instance this falls back to DarkUi's none texture.
	/// </summary>
	private static Texture2D iGetDftHead(bool isBoy) {
		return i == null ? DarkUi.i.noneTt : i.GetDftHead(isBoy);
	}
	public void Awake () {
		transform.parent = Global.i.transform;
		i = this;
		Native.i.LoadLv("Ui");
	}

	public void Start () {
		// Reports readiness to Checker once Start runs.
		Checker.i.RefOk();

	}
	/// <summary>
	/// Returns the boy icon for true and the girl icon otherwise.
	/// </summary>
	Texture2D GetDftHead(bool isBoy) {
		return isBoy ? boyIcon : girlIcon;
	}
}

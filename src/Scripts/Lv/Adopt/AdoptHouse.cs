/*
 * Holds one carousel slot: a dog model with ChooseAI and DogSkin added, a price image and a name
 * text. Init must run before Upd. Upd retextures, renames and reskins the slot only when the type
 * changes.
 */
using UnityEngine;

public class AdoptHouse : MonoBehaviour {
	public Transform info, ok, price;
	
	public Texture2D[] priceTts;
	public Texture2D picNick;
	public TextMesh txtLY, txtNick;
	
	//helper
	[HideInInspector]
	public int type;  //1~6, 7~10
	[HideInInspector]
	public Transform dog;
	[HideInInspector]
	public ChooseAI dogAi;
    [HideInInspector]
    public DogSkin dogSkin;
	
	public string[] TXT_DOG_TYPE_ARR;

	//act & gc
	public bool isCurrAi {
		set {dogAi.IsCurrent = value;}
	}

	#region
	public void Init() {
		TXT_DOG_TYPE_ARR = Constants.DOG_NAMES;
        dog = Store.i.GetGo("characters/BorderCollie/BorderCollie1", this).transform;

        dogAi = dog.gameObject.AddComponent<ChooseAI>();
        dogSkin = dog.gameObject.AddComponent<DogSkin>();
		
		//texts
		Tool.InitTextMesh(txtLY, Global.i.btnFont, Global.i.btnMat, LocalLang.UITxtConst.BTNLINGYANG, Vector3.one*1.8f);
		Tool.InitTextMesh(txtNick, Global.i.btnFont, Global.i.btnMat, TXT_DOG_TYPE_ARR[0], Vector3.one* 1.5f);
	}

	// upd when type changed
	public void Upd(int t) {
		// StartDrag calls this every frame, so repeated calls with the same type do nothing.
		if (type == t) {
			return;
		}
		type = t;
		name = t.ToString();
		
		// Price textures and names are indexed by type-1.
		price.renderer.material.mainTexture = priceTts[t-1];		
		txtNick.text = TXT_DOG_TYPE_ARR[t-1];
			
		// re create cmpts
		dogSkin.Init(string.Empty, t, "BorderCollie");
		Adopt.i.skiner.ResetSkinTextuers(dog.gameObject);
	}
	
	public void Gc() {
		// Releases the material instance that renderer.material created in Upd.
		Tool.Destroy(price.renderer.material);
	}
	#endregion
}

/*
 * Builds the skin and eye materials for a dog from a small JSON description. Init uses the
 * STD_SKINS default when no description is given. Parse splits the "s" value into a main texture
 * id and an optional mask id, gathers alpha layer ids from "a" and "b", and reads the eye id from
 * "e". Render then loads each texture from Resources through dictionaries on DogRef.i, so an id
 * that loads is stored once and shared. When a main, mask or eye texture is missing, it falls back
 * to a default id.
 */
using System;
using System.Collections;
using UnityEngine;

public class DogSkin : MonoBehaviour
{
	private const string STD_SKIN_1 = "{\"s\":\"11300001\",\"e\":\"11100001\"}";
	private const string STD_SKIN_2 = "{\"s\":\"11300002\",\"e\":\"11100002\"}";
	private const string STD_SKIN_3 = "{\"s\":\"11300003\",\"e\":\"11100002\"}";
	private const string STD_SKIN_4 = "{\"s\":\"11300004\",\"e\":\"11100002\"}";
	private const string STD_SKIN_5 = "{\"s\":\"11300005\",\"e\":\"11100001\"}";
	private const string STD_SKIN_6 = "{\"s\":\"11300006\",\"e\":\"11100002\"}";
	private const string STD_SKIN_7 = "{\"s\":\"11300007\",\"e\":\"11100002\"}";
	private const string STD_SKIN_8 = "{\"s\":\"11300008\",\"e\":\"11100002\"}";
	private const string STD_SKIN_9 = "{\"s\":\"11300009\",\"e\":\"11100001\"}";
	private const string STD_SKIN_10 = "{\"s\":\"11300010\",\"e\":\"11100002\"}";
	private const string STD_SKIN_11 = "{\"s\":\"11300011\",\"e\":\"11100001\"}";
	private const string STD_SKIN_12 = "{\"s\":\"11300012\",\"e\":\"11100001\"}";
	private const string STD_SKIN_13 = "{\"s\":\"11300013\",\"e\":\"11100001\"}";
	private const string STD_SKIN_14 = "{\"s\":\"11300014\",\"e\":\"11100001\"}";
	private const string STD_SKIN_15 = "{\"s\":\"11300015\",\"e\":\"11100001\"}";

	/// <summary>
	/// Default skin for each type, looked up by index. Entries 0 and 1 are the same, so types 1 to
	/// 15 each get their matching main id and type 0 repeats type 1.
	/// </summary>
	public static string[] STD_SKINS = 
	{ 
		"{\"s\":\"11300001\",\"e\":\"11100001\"}", "{\"s\":\"11300001\",\"e\":\"11100001\"}",
		"{\"s\":\"11300002\",\"e\":\"11100002\"}", "{\"s\":\"11300003\",\"e\":\"11100002\"}",
		"{\"s\":\"11300004\",\"e\":\"11100002\"}", "{\"s\":\"11300005\",\"e\":\"11100001\"}",
		"{\"s\":\"11300006\",\"e\":\"11100002\"}", "{\"s\":\"11300007\",\"e\":\"11100002\"}",
		"{\"s\":\"11300008\",\"e\":\"11100002\"}", "{\"s\":\"11300009\",\"e\":\"11100001\"}",
		"{\"s\":\"11300010\",\"e\":\"11100002\"}", "{\"s\":\"11300011\",\"e\":\"11100001\"}",
		"{\"s\":\"11300012\",\"e\":\"11100001\"}", "{\"s\":\"11300013\",\"e\":\"11100001\"}",
		"{\"s\":\"11300014\",\"e\":\"11100001\"}", "{\"s\":\"11300015\",\"e\":\"11100001\"}"
	};
	//{"s":"11300005_11300006_11300007","a":"11200003"}
	public string mainId;
	/// <summary>
	/// Set only when "s" contains an underscore; otherwise it keeps any earlier value.
	/// </summary>
	public string maskId;
	/// <summary>
	/// Read from "r" and used as the alpha of skinMat's color when alpha layers are present.
	/// </summary>
	public float alphaPer;

	public string[] alphaIds;

	public string eyeId;
	public string[] partIds;

	public int type;

	public Material skinMat;
	public Material eyeMat;

	public string typeStr;

	/// <summary>
	/// An out-of-range type falls back to index 0 here, while Init falls back to 1; both return the
	/// same string.
	/// </summary>
	public string GetStdSkin(int type) {
		if (type >= STD_SKINS.Length) {
			type = 0;
		}
		return STD_SKINS[type];
	}

	/// <summary>
	/// Types of 16 or more are clamped to 1. An empty skin then takes that type's default, e.g.
	/// type 3 gives s 11300003 and e 11100002. typeStr is not set here, so eyeMat is built only if
	/// an earlier call set it.
	/// </summary>
	public void Init(string skin, int _type) {
		type = _type;
		if (type >= STD_SKINS.Length)
			type = 1;
		if (string.IsNullOrEmpty(skin))
			skin = STD_SKINS[type];
		string info = "[DogSkin.Init] skin: {0}, type: {1}";
		Debug.Log(string.Format(info, skin, type));
		Hashtable data = JSONObject.Parse(skin).RecdData;
		Parse(data);
	}
	/// <summary>
	/// Records typeStr before Parse runs Render, because Render reads it to decide whether to build
	/// the eye material.
	/// </summary>
	public void Init(string skin, int _type, string _str) {
		type = _type;
		if (type >= STD_SKINS.Length)
			type = 1;
		typeStr = _str;
		if (string.IsNullOrEmpty(skin))
			skin = STD_SKINS[type];
		string info = "[DogSkin.Init] skin: {0}, type: {1}";
		Debug.Log(string.Format(info, skin, type));
		Hashtable data = JSONObject.Parse(skin).RecdData;
		Parse(data);
	}

	/// <summary>
	/// Example: s "11300005_11300006_11300007" with a "11200003" gives mainId 11300005 and maskId
	/// 11300006, and the third part is ignored. Without an underscore, "r", "a" and "b" are never
	/// read.
	/// </summary>
	void Parse(Hashtable data) {
		if (data == null)
			return;
		string[] ss = CommonUtils.GetVal<string>(data, "s").Split('_');
		mainId = ss[0];
		string[] ssa = null;
		string[] ssb = null;
		if (ss.Length > 1) {
			maskId = ss[1];
			alphaPer = CommonUtils.GetVal<float>(data, "r");
			string ssa1 = CommonUtils.GetVal<string>(data, "a");//Alpha
			string ssb1 = CommonUtils.GetVal<string>(data, "b");
			if (!string.IsNullOrEmpty(ssa1)) {
				ssa = ssa1.Split('_');
			}
			if (!string.IsNullOrEmpty(ssb1)) {
				ssb = ssb1.Split('_');
			}
		}
		alphaIds = Tool.Concat<string>(ssa, ssb);
		eyeId = CommonUtils.GetVal<string>(data, "e");
		partIds = new string[]{mainId, eyeId};

		Render();
	}

	void Render() {
		// At most four alpha layers are used, e.g. six ids give 4 and only the first four are
		// bound.
		int alphaCnt = Mathf.Clamp(alphaIds.Length, 0, 4);
		// A texture that loads is cached under its id. When it fails to load, nothing is cached
		// for that id and mainId is switched to the default id.
		if (!DogRef.i.dkinTts.ContainsKey(mainId)) {
			Texture2D sTexture = Resources.Load("DogRes/Skin/" + mainId) as Texture2D;
			if (sTexture != null)
				DogRef.i.dkinTts[mainId] = sTexture;
			else {
				mainId = "11300001";
				if (!DogRef.i.dkinTts.ContainsKey(mainId)) {
					DogRef.i.dkinTts[mainId] = Resources.Load("DogRes/Skin/" + mainId) as Texture2D;
				}
			}
		}
		Texture2D mainTexture = DogRef.i.dkinTts[mainId];
		skinMat = new Material(Global.i.shader);
		// Without alpha layers the material keeps Global.i.shader. Otherwise the shader is picked
		// by layer count, e.g. two ids select the "Alpha 2" variant.
		if (alphaCnt == 0) {
			skinMat.mainTexture = mainTexture;
		}
		else {
			skinMat.shader = Shader.Find("Custom/Layer/Alpha Lerp Mask with Alpha " + alphaCnt);
			skinMat.mainTexture = mainTexture;
			skinMat.color = new Color(1.0f, 1.0f, 1.0f, alphaPer);
			if (!DogRef.i.dkinTts.ContainsKey(maskId)) {
				Texture2D sTexture = Resources.Load("DogRes/Skin/" + maskId) as Texture2D;
				if (sTexture != null)
					DogRef.i.dkinTts[maskId] = sTexture;
				else {
					maskId = "11300001";
					if (!DogRef.i.dkinTts.ContainsKey(maskId)) {
						DogRef.i.dkinTts[maskId] = Resources.Load("DogRes/Skin/" + maskId) as Texture2D;
					}
				}
			}
			skinMat.SetTexture("_MaskTex", DogRef.i.dkinTts[maskId]);
			// Alpha textures are stored even when the load returns null, and they bind to
			// _AlphaTex0 upward in alphaIds order.
			for(int i = 0; i < alphaCnt; i++) {
				string aId = alphaIds[i];
				if (!DogRef.i.dkinATts.ContainsKey(aId)) {
					DogRef.i.dkinATts[aId] = Resources.Load("DogRes/Alpha/" + aId) as Texture2D;
				}
				if (DogRef.i.dkinATts.ContainsKey(aId)) {
					skinMat.SetTexture("_AlphaTex" + i, DogRef.i.dkinATts[aId]);
				}
			}
		}
		// For any other typeStr, eyeMat keeps whatever it held before.
		if (typeStr == "BorderCollie" || typeStr == "Dog") {
			eyeMat = new Material(Global.i.shader);
			if (!DogRef.i.dEyeTts.ContainsKey(eyeId)) {
				Texture2D eTexture = Resources.Load("DogRes/Eye/" + eyeId) as Texture2D;
				if (eTexture != null)
					DogRef.i.dEyeTts[eyeId] = eTexture;
				else {
					eyeId = "11100001";
					if (!DogRef.i.dEyeTts.ContainsKey(eyeId)) {
						DogRef.i.dEyeTts[eyeId] = Resources.Load("DogRes/Eye/" + eyeId) as Texture2D;
					}
				}
			}
			eyeMat.mainTexture = DogRef.i.dEyeTts[eyeId];
		}
	}
}

/*
 * Drives the equipment upgrade panel, where the player picks a number of stones and sees the
 * level, attributes and gold cost they lead to before confirming. Each stone adds EACH_STONE_EXP
 * experience. Start fills the "before" side from curEquip, so curEquip must be set first. AddStone
 * and DecreaseStone change curNumber and costGold and animate the bar through OnChangeStone.
 * OnClickStrength checks gold, asks ClientBattleManager to upgrade, then animates and shows the
 * final attributes. Progress values above 1 count as extra levels, which SetProgress unwraps, and
 * the static instance is set in Awake and cleared in OnClickClose.
 */
#region
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
#endregion

/// <summary>
/// 强化装备界面
/// </summary>
public class StrengthUI : MonoBehaviour
{
	public TextMesh txt_StrengthBefore;
	public TextMesh txt_StrengthAfter;
	public TextMesh txt_StrengthBeforeLevel;
	public TextMesh txt_StrengthAfterLevel;
	public TextMesh txt_Strength;
	public TextMesh txt_Money;
	public Transform strenth_Progress;
	public TextMesh number;
	/// <summary>
	/// Stones currently chosen. It starts at 0, is reset by InitUI and OnClickClose, and can never
	/// exceed the stones the player owns.
	/// </summary>
	private int curNumber = 0;
	/// <summary>
	/// Gold for curNumber stones. It is recomputed on every add or remove and compared with
	/// gameMoney before the upgrade request is sent.
	/// </summary>
	private int costGold;
	public Transform upgradeButton;
	public UISprite upgradeButtonBg;

	[HideInInspector]	public int index;
	/// <summary>
	/// Must be assigned before Start, since InitUI reads its id, descript, addAttr and exp.
	/// Progress and cost are read from BattleEquip.i.data.equipment instead.
	/// </summary>
	[HideInInspector]	public Equipment curEquip;
	
	//之前
	public UITexture texBefore;
	//强化后
	public UITexture texAfter;
	public UISprite tagAfter;
	
	/// <summary>
	/// Template only. InitUI makes one copy and shares it between both textures, so setting the
	/// icon never touches this asset.
	/// </summary>
	public Material mat;

	private static StrengthUI _i;

	public static StrengthUI i {
		get {
			return _i;
		}
	}

	void Awake() {
		// Whichever instance wakes last becomes the one returned by i.
		_i = this;
	}

	// Use this for initialization
	void Start ()
	{
		InitFont();
		InitUI();
		
		SetNumbers(0);
	}
	
	
	/// <summary>
	/// Gets the level exp percent.继续经验
	/// </summary>
	/// <returns>The level exp percent.</returns>
	/// <param name="exp">Exp.</param>
	public float GetLevelExpPercent(int exp)
	{
		// Returns how far exp lies between its level's threshold and the next one's. For example,
		// with thresholds 100 and 200, an exp of 150 gives 0.5.
		int level = ClientBattleManager.i.GetEquipmentLevel(exp);
		// Clamping keeps the index inside equUpgradeInfo when the level is one below the maximum.
		int nextLevel = level + 1 >= BattleDataCons.MAX_EQUIPMENT_UPGRADE_LEVEL ? BattleDataCons.MAX_EQUIPMENT_UPGRADE_LEVEL : level + 1;
		// At the maximum level there is no next threshold, so the bar shows empty.
		if(level == BattleDataCons.MAX_EQUIPMENT_UPGRADE_LEVEL)
		{
			return 0;
		}
		int getLevelExpInc = BattleDataCons.equUpgradeInfo[nextLevel].exp - BattleDataCons.equUpgradeInfo[level].exp;
		int getExpInc = exp - BattleDataCons.equUpgradeInfo[level].exp;
			
		return (float)getExpInc / (float)getLevelExpInc;
	}



	/// <summary>
	/// Inits the U.
	/// </summary>
	public void InitUI()
	{
		// A fresh copy on each call, shared by both textures so one texture load fills both.
		Material m = Instantiate(mat) as Material;
		
		texBefore.material = m;
		texAfter.material = m;
		
		// Looks up the icon's registered URL, falling back to "icon/<id>.png" when no resource
		// entry exists. ShowUpgradeResult and ShowTempUpgradeResult repeat this lookup.
		string key = ResourceData.GetResourceKey(curEquip.id, ResourceType.icon);
		int binaryType = 1;
		string url= "";
		
		if(LoadMgr.i.ResourceDic.ContainsKey(key))
		{
			url = LoadMgr.i.ResourceDic[key].URL;
		}
		else
		{
			url = "icon/"+curEquip.id+".png";
		}
		
		// The texture is assigned inside the callback, so both icons stay blank until GetRes
		// delivers it.
		Store.i.GetRes<Texture>(url, binaryType, (path, obj, param) => {
				texBefore.material.mainTexture = obj as Texture;
				texAfter.material.mainTexture = obj as Texture;
		});
		
		Dictionary<BattleDataAttrIdx, int> dicArr = curEquip.addAttr;
		txt_StrengthBefore.text = curEquip.descript;
		SetArr(dicArr, txt_StrengthBefore);
		
		// The type tag is switched on here and its sprite is chosen by SetTag.
		NGUITools.SetActive(tagAfter.gameObject, true);
		//标签
		SetTag();
		
		txt_StrengthAfter.text = string.Empty;
		txt_StrengthBeforeLevel.text = LocalLang.Battle.CurEquip_Level + ": " + ClientBattleManager.i.GetEquipmentLevel(curEquip.exp);
		txt_StrengthAfterLevel.text = string.Empty;



		// The bar starts from the bag item's equipment, not from curEquip.
		Equipment equip = BattleEquip.i.data.equipment;
		strenth_Progress.GetComponent<UISlider>().sliderValue = GetLevelExpPercent(equip.exp);

		upgradeButtonBg.spriteName = "button";
		
		curNumber = 0;
		SetNumbers(curNumber);
		// Re-shows the button that OnClickStrength hides after a successful upgrade.
		upgradeButton.gameObject.active = true;
	}

	public void SetAwake(bool awake) {
		// Hides the whole panel whatever value is passed.
		NGUITools.SetActive(this.gameObject, false);
	}

	public void InitFont()
	{
		txt_StrengthBefore.font = Global.i.nFont;
		txt_StrengthBefore.renderer.material = Global.i.nFontMat;
		txt_StrengthBefore.text = string.Empty;

		txt_StrengthAfter.font = Global.i.nFont;
		txt_StrengthAfter.renderer.material = Global.i.nFontMat;
		txt_StrengthAfter.text = string.Empty;

		txt_Strength.font = Global.i.nFont;
		txt_Strength.renderer.material = Global.i.nFontMat;
		txt_Strength.text = LocalLang.Battle.Battle_Upgrade;

		txt_Money.font = Global.i.nFont;
		txt_Money.renderer.material = Global.i.nFontMat;
		txt_Money.text = string.Empty;

		txt_StrengthAfterLevel.font = Global.i.nFont;
		txt_StrengthAfterLevel.renderer.material = Global.i.nFontMat;
		txt_StrengthAfterLevel.text = string.Empty;
	}





	/// <summary>
	/// Adds the stone.
	/// </summary>
	public void AddStone()
	{
		Equipment equip = BattleEquip.i.data.equipment;
		// destExp is the exp with the current stones and exp is the exp with one more. For
		// example, if EACH_STONE_EXP were 10, exp 40 with 2 stones gives destExp 60 and exp 70.
		int destExp = equip.exp + curNumber * BattleDataCons.EACH_STONE_EXP;
		int exp = destExp + BattleDataCons.EACH_STONE_EXP;
		int afterStageLevel = ClientBattleManager.i.GetEquipmentLevel(exp);
		
		// Refuses a stone that would go past the top level's threshold; landing exactly on it is
		// allowed.
		if(exp > BattleDataCons.equUpgradeInfo[BattleDataCons.MAX_EQUIPMENT_UPGRADE_LEVEL].exp)
		{
			NoticeUi.iNote(LocalLang.Battle.already_max_exp);
			return;
		}

		// The count may not exceed the stones the player owns.
		if(curNumber + 1 > DataFactory.MyUserData.userBattleData.intensifyStone)
		{
			NoticeUi.iNote(LocalLang.Battle.poor_stone);
			return;
		}
		
		curNumber ++;
		SetNumbers(curNumber);
		
		// The cost is rebuilt for the whole count rather than adjusted by one stone.
		int cost = GetUpgradeCost(curNumber);
		costGold = cost;
		txt_Money.text = cost.ToString();

		txt_StrengthAfterLevel.text = LocalLang.Battle.StrengthAfter_Level + ": " + afterStageLevel;

		//如果超过了下个等级     经验该变时间轴
		OnChangeStone(destExp, exp);
	}

	/// <summary>
	/// Decreases the stone.
	/// </summary>
	public void DecreaseStone()
	{
		Equipment equip = BattleEquip.i.data.equipment;
		// Removing at zero does nothing, so the count never goes negative.
		if(curNumber <= 0)
		{
			return;
		}
		
		// Passing (current total, one stone less) to OnChangeStone makes the bar animate
		// backwards.
		int destExp = equip.exp + curNumber * BattleDataCons.EACH_STONE_EXP;
		int exp = destExp - BattleDataCons.EACH_STONE_EXP;
		int afterStageLevel = ClientBattleManager.i.GetEquipmentLevel(exp);
	
		curNumber --;
		SetNumbers(curNumber);
		
		int cost = GetUpgradeCost(curNumber);
		costGold = cost;
		txt_Money.text = cost.ToString();

		txt_StrengthAfterLevel.text = LocalLang.Battle.StrengthAfter_Level + ": " + afterStageLevel;

		//如果超过了下个等级     经验该变时间轴
		OnChangeStone(destExp, exp);

	}
	
	/// <summary>
	/// Gets the upgrade cost.
	/// </summary>
	/// <returns>The upgrade cost.</returns>
	/// <param name="num">Number.强化次数</param>
	public int GetUpgradeCost(int num)
	{
		// Adds, for each stone in turn, the cost of the level the equipment is at before that
		// stone, stepping exp as it goes. num 0 gives 0; two stones that both stay in level 1 cost
		// twice equUpgradeInfo[1].cost.
		int gold = 0;
		Equipment equip = BattleEquip.i.data.equipment;
		int exp = equip.exp;
		for(int i = 1;i <= num;i++)
		{
			int level = ClientBattleManager.i.GetEquipmentLevel(exp);
			gold += BattleDataCons.equUpgradeInfo[level].cost;
			exp += 10;//强化石每次改变   10点经验
		}
		return gold;
	}
	
	public void OnClickStrength()
	{
		string userId = DataFactory.MyUserId;
		int dogId = BattleBagUI.i.curCatData.dogId;
		BagItem bi = BattleEquip.i.data;
		Equipment equip = BattleEquip.i.data.equipment;
		int curExp = equip.exp;
		int destExp = BattleDataCons.EACH_STONE_EXP * curNumber + equip.exp;
		
		int curLevel = ClientBattleManager.i.GetEquipmentLevel(curExp);
		int destLevel = ClientBattleManager.i.GetEquipmentLevel(destExp);
		
		float curPer = GetLevelExpPercent(curExp);
		float destPer = GetLevelExpPercent(destExp);
		
		// Adds whole levels crossed, so a value above 1 means wrapping. For example, going from
		// level 2 to level 3 with destPer 0.25 becomes 1.25: the bar fills, resets, then stops at
		// 0.25.
		destPer += (destLevel - curLevel);
		
		gDestPer = destPer;

		// Gold is checked before the upgrade request, so nothing is sent when the player is short.
		if(costGold > DataFactory.MyUserData.gameMoney)
		{
			NoticeUi.iNote(LocalLang.Battle.poor_gold);
			return;
		}
		// On failure nothing animates and the stone count stays as chosen.
		bool ret = ClientBattleManager.i.UpgradeEquipment(userId, dogId, bi, destExp);
		if(!ret)
		{
			return;
		}

		// Stops any preview animations still running from AddStone or DecreaseStone so they don't
		// fight the final animation over the slider.
		StopAllCoroutines();
		isInVolking = false;
		if(!isInVolking)
		{
			StartCoroutine(SetProgress(curPer, gDestPer, 0.1f, () => {
				ShowUpgradeResult();
				upgradeButton.gameObject.active = false;
				// The button stays hidden until InitUI runs again. curEquip.exp is updated only
				// when the animation finishes.
				upgradeButtonBg.spriteName = "buttonDown";
				//强化后的经验
				curEquip.exp = destExp;
			}));
		}
		
		
	}

	/// <summary>
	/// Ons the change stone.
	/// </summary>
	/// <param name="orgExp">强化前的经验.</param>
	/// <param name="destExp">强化后的经验值.</param>
	public void OnChangeStone(int orgExp, int destExp)
	{
		// Uses the same scheme as OnClickStrength: the level difference is added to the target
		// fraction so SetProgress can wrap across levels.
		int curLevel = ClientBattleManager.i.GetEquipmentLevel(orgExp);
		int desLvl = ClientBattleManager.i.GetEquipmentLevel(destExp);
		float curPer = GetLevelExpPercent(orgExp);
		float destPer = GetLevelExpPercent(destExp);
		destPer += (desLvl - curLevel);
		gDestPer = destPer;
		// Earlier animations are not stopped here. The preview attributes appear only when this
		// animation reaches its end.
		StartCoroutine(SetProgress(curPer, destPer, 0.1f,()=>{
			ShowTempUpgradeResult(desLvl);
		}));
	}

	/// <summary>
	/// 最终的镶嵌效果
	/// </summary>
	public void ShowUpgradeResult()
	{

		string key = ResourceData.GetResourceKey(curEquip.id, ResourceType.icon);
		int binaryType = 1;
		string url= "";
		if(LoadMgr.i.ResourceDic.ContainsKey(key))
		{
			url = LoadMgr.i.ResourceDic[key].URL;
		}
		else
		{
			url = "icon/"+curEquip.id+".png";
		}
		
		Store.i.GetRes<Texture>(url, binaryType, (path, obj, param) => {
				texBefore.material.mainTexture = obj as Texture;
				texAfter.material.mainTexture = obj as Texture;
		});
			
		Equipment equip = BattleEquip.i.data.equipment;
		// Fills the "after" label from the bag item's equipment attributes.
		SetArr(equip.addAttr, txt_StrengthAfter);
	}
	
	/// <summary>
	/// 拖动效果
	/// </summary>
	/// <param name="level">Level.</param>
	public void ShowTempUpgradeResult(int level)
	{
		string key = ResourceData.GetResourceKey(curEquip.id, ResourceType.icon);
		int binaryType = 1;
		string url= "";
		if(LoadMgr.i.ResourceDic.ContainsKey(key))
		{
			url = LoadMgr.i.ResourceDic[key].URL;
		}
		else
		{
			url = "icon/"+curEquip.id+".png";
		}
		
		Store.i.GetRes<Texture>(url, binaryType, (path, obj, param) => {
				texBefore.material.mainTexture = (Texture)obj;
				texAfter.material.mainTexture = (Texture)obj;
		});
		
		// Fetches the attributes the equipment would have at that level, without changing the
		// equipment itself.
		Equipment equip = ClientBattleManager.i.GetEquipmentAttrByLevel(BattleEquip.i.data.equipment.id, level);
		SetArr(equip.addAttr, txt_StrengthAfter);
	}
	
	/// <summary>
	/// 设置文本个数
	/// </summary>
	/// <param name="number">Number.</param>
	public void SetNumbers(int number)
	{
		this.number.text = number.ToString();
	}

	/// <summary>
	/// Latest target progress, including whole levels crossed, written by OnChangeStone and
	/// OnClickStrength.
	/// </summary>
	private float gDestPer;
	
	/// <summary>
	/// True while SetProgress runs.
	/// </summary>
	bool isInVolking;
	/// <summary>
	/// 设置最终进度
	/// </summary>
	/// <returns>The progress.</returns>
	/// <param name="start">Start.</param>
	/// <param name="end">End.最终的经验值.</param>
	/// <param name="inc">Inc.</param>
	public IEnumerator SetProgress(float start, float end, float inc, StrengthDelegate call)
	{
		// Moves the slider from start toward end by inc every inc seconds, then runs call. The end
		// value may be above 1 or below 0 to pass through level boundaries. When start equals end,
		// the downward branch sets end at once.
		isInVolking = true;
		Debug.Log("start:  " + start + "           " + "end:  " + end);
		if(start < end)
		{
			strenth_Progress.GetComponent<UISlider>().sliderValue = start;
			
			while (true) {
				float temp = strenth_Progress.GetComponent<UISlider>().sliderValue;
				// Wraps to the next level once the slider reads 1. For example, start 0.8 and end
				// 1.25 go 0.9, 1, then reset to 0 with end 0.25, and climb until the slider
				// settles on 0.25.
				if(end >1  &&temp == 1){
					strenth_Progress.GetComponent<UISlider>().sliderValue = 0;
					temp = 0;
					end = end -1;
				}
				// The final step snaps to end exactly, so an overshoot by inc is never left
				// showing.
				if (temp >= end) {
					strenth_Progress.GetComponent<UISlider>().sliderValue = end;
					break;
				}
				
				temp += inc;
				yield return new WaitForSeconds(inc);
				strenth_Progress.GetComponent<UISlider>().sliderValue =temp;

			}
		}
		else
		{
			strenth_Progress.GetComponent<UISlider>().sliderValue = start;
			
			while (true) {
				float temp = strenth_Progress.GetComponent<UISlider>().sliderValue;
				// Wraps when moving down: at 0 with end below 0, stepping continues from 1 and end
				// gains one level.
				if(end < 0 &&temp == 0){
					strenth_Progress.GetComponent<UISlider>().sliderValue = 0;
					temp = 1;
					end = end + 1;
				}
				if (temp <= end) {
					strenth_Progress.GetComponent<UISlider>().sliderValue = end;
					break;
				}
				temp -= inc;
				yield return new WaitForSeconds(inc);
				strenth_Progress.GetComponent<UISlider>().sliderValue = temp;

			}
		}
		// Runs only when the end is reached. A coroutine stopped by StopAllCoroutines never calls
		// back.
		if(call != null) {
			call();
		}
		isInVolking = false;
	}
	
	/// <summary>
	/// Sets the arr.
	/// </summary>
	/// <param name="dicArr">Dic arr.</param>
	/// <param name="lable">Lable.</param>
	public void SetArr(Dictionary<BattleDataAttrIdx, int> dicArr, TextMesh lable)
	{
		// Clears the label, then appends one "name: +value" line per nonzero attribute, in
		// dictionary order. Zero values and keys not listed below add nothing, so an empty
		// dictionary leaves the label blank.
		int count = 0;
		lable.text = string.Empty;
		foreach(KeyValuePair<BattleDataAttrIdx, int> kvp in dicArr) 
		{
			count ++;
			switch (kvp.Key)
			{
			case BattleDataAttrIdx.Strength:
				
				if(kvp.Value != 0)
					lable.text += LocalLang.Battle.Battle_Strength + ": +" + kvp.Value + "\n";
				break;
			case BattleDataAttrIdx.Agile:
				
				if(kvp.Value != 0)
					lable.text += LocalLang.Battle.Battle_Agile + ": +" + kvp.Value + "\n";
				break;
			case BattleDataAttrIdx.Stamina:
				
				if(kvp.Value != 0)
					lable.text += LocalLang.Battle.Battle_Stamina + ": +" + kvp.Value + "\n";
				break;
			case BattleDataAttrIdx.Damage:
				
				if(kvp.Value != 0)
					lable.text += LocalLang.Battle.Battle_Damage + ": +" + kvp.Value + "\n";
				break;
			case BattleDataAttrIdx.Defence:
				
				if(kvp.Value != 0)
					lable.text += LocalLang.Battle.Battle_Defence + ": +" + kvp.Value + "\n";
				break;
			case BattleDataAttrIdx.HP:
				
				if(kvp.Value != 0)
					lable.text += LocalLang.Battle.Battle_HP + ": +" + kvp.Value + "\n";
				break;
			case BattleDataAttrIdx.Speed:
				
				if(kvp.Value != 0)
					lable.text += LocalLang.Battle.Battle_Speed + ": +" + kvp.Value + "\n";
				break;
			case BattleDataAttrIdx.Parry:
				
				if(kvp.Value != 0)
					lable.text += LocalLang.Battle.Battle_Parry + ": +" + kvp.Value + "\n";
				break;
			case BattleDataAttrIdx.Dodge:
				
				if(kvp.Value != 0)
					lable.text += LocalLang.Battle.Battle_Dodge + ": +" + kvp.Value + "\n";
				break;
			case BattleDataAttrIdx.CriticalStrike:
				
				if(kvp.Value != 0)
					lable.text += LocalLang.Battle.Battle_CriticalStrike + ": +" + kvp.Value + "\n";
				break;
			case BattleDataAttrIdx.StrikeBack:
				
				if(kvp.Value != 0)
					lable.text += LocalLang.Battle.Battle_StrikeBack + ": +" + kvp.Value + "\n";
				break;
			case BattleDataAttrIdx.DoubleHit:
				
				if(kvp.Value != 0)
					lable.text += LocalLang.Battle.Battle_DoubleHit + ": +" + kvp.Value + "\n";
				break;
			case BattleDataAttrIdx.Interrupt:
				
				if(kvp.Value != 0)
					lable.text += LocalLang.Battle.Battle_Interrupt + ": +" + kvp.Value + "\n";
				break;
			default:
				break;
			}
		}
	}
	
	/// <summary>
	/// Sets the tag.
	/// </summary>
	public void SetTag()
	{
		// The equipment type comes from the id parsed as a 16-bit integer. Types not listed keep
		// the previous sprite.
		switch (Equipment.GetEquimentType(CommonUtils.ParseInt16(curEquip.id))) 
		{
		case EquimentIdx.Weapon:
			tagAfter.spriteName = "wuqiTag";
			break;
		case EquimentIdx.Cuff:
			tagAfter.spriteName = "tag1";
			break;
		case EquimentIdx.Shield:
			tagAfter.spriteName = "tag2";
			break;
		case EquimentIdx.Shoes:
			tagAfter.spriteName = "shoeTag";
			break;
		case EquimentIdx.Necklace:
			tagAfter.spriteName = "xianglianTag";
			break;
		case EquimentIdx.Clothes:
			tagAfter.spriteName = "clothTag";
			break;
		}
	}

	/// <summary>
	/// Raises the on click close event.
	/// </summary>
	public void OnClickClose()
	{
		SetAwake(false);
		curNumber = 0;
		SetNumbers(0);
		txt_Money.text = string.Empty;

		// Destroys the panel, and clearing _i makes StrengthUI.i return null until a new panel
		// wakes.
		Destroy(this.gameObject);
		_i = null;
	}

	/// <summary>
	/// Callback that SetProgress runs after the bar reaches its target.
	/// </summary>
	public delegate void StrengthDelegate();
}

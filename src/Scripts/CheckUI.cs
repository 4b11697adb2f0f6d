/*
 * Shows a battle inspection panel with the icon, name and description of a skill, an equipment
 * piece, a bag or standard item, an assist dog or a shop item. The panel is a lazily built
 * singleton: `i` loads the prefab on first access and parents it under Global, while Awake records
 * the instance, sets fonts and hides it. Each Check method reactivates the panel and hides the
 * price or buy controls as needed. It also gives the photo widget its own material copy and
 * resolves an icon path through LoadMgr's resource table, falling back to a fixed folder, then
 * fills the text in the Store load callback. Closing or GC destroys the object and clears `_i`, so
 * the next access to `i` builds a fresh panel. Shop inspection keeps the item so the buy button
 * can confirm through MsgConfirmUI before calling ShopMgr.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 战斗中检视面板
/// </summary>
public class CheckUI : MonoBehaviour
{

    public TextMesh txt_Des;

    public TextMesh txt_Name;

    public TextMesh txtSkillAttack;

    /// <summary>
    /// Receives a new copy of photoMat on each inspection, and the loaded icon is set as that
    /// copy's mainTexture.
    /// </summary>
    public UITexture photo;

    /// <summary>
    /// Only InitUI's default branch shows this sprite instead of the photo; the other branches hide
    /// it or leave it as it is.
    /// </summary>
    public UISprite tag;


    /// <summary>
    /// Template material; it is cloned with Instantiate before use, so changing the icon texture
    /// never alters this asset.
    /// </summary>
    public Material photoMat;

    public Material tagMat;

    /// <summary>
    /// Backing instance, set in Awake and cleared by GC and OnClickClose; reading it directly does
    /// not build the panel, unlike the `i` property.
    /// </summary>
    public static CheckUI _i;
    public static CheckUI i
    {
        get
        {
            if (_i == null)
            {
                // If the prefab is saved active, its Awake runs inside Instantiate and already
                // sets `_i`; the assignment below sets it in either case.
                GameObject prefab = Resources.Load("battle/Prefab/CheckUI") as GameObject;
                GameObject item = Instantiate(prefab) as GameObject;
                // Parenting under Global with a zero local position puts the panel at the parent's
                // origin.
                item.transform.parent = Global.i.transform;
                item.transform.localPosition = Vector3.zero;
                _i = item.GetComponent<CheckUI>();
            }
            return _i;
        }
    }

    void Awake()
    {
        // Whichever instance wakes becomes the singleton; fonts are set before the panel is
        // hidden, and SetAwake(false) keeps it hidden until a Check method activates it again.
        _i = this;
        InitFont();
        SetAwake(false);
    }

    /// <summary>
    /// 主动销毁
    /// </summary>
    public static void GC()
    {
        // A null `_i` makes this a no-op, so repeated calls do nothing; `_i` is cleared at once,
        // so `i` builds a new panel even while Unity's deferred Destroy is still pending.
        if (_i != null)
        {
            Destroy(_i.transform.gameObject);
            _i = null;
        }
    }

    /// <summary>
    /// 购买按钮
    /// </summary>
    public Transform tfBuy;
    /// <summary>
    /// 购买按钮字体
    /// </summary>
    public TextMesh txtBuy;
    /// <summary>
    /// 价格板
    /// </summary>
    public Transform price;
    /// <summary>
    /// 价格图片
    /// </summary>
    public UISprite priceTag;
    /// <summary>
    /// 价格数字
    /// </summary>
    public TextMesh priceNum;

    /// <summary>
    /// 是否在检视
    /// </summary>
    public bool isInCheck;

    /// <summary>
    /// 转化字体
    /// </summary>
    public void InitFont()
    {
        NGUITools.SetActive(tfBuy.gameObject,false);
        // The description label takes both font and material from Global; the buy label below gets
        // only the font.
        txt_Des.font = Global.i.nFont;
        txt_Des.renderer.material = Global.i.nFontMat;
        txt_Des.text = string.Empty;

        txtBuy.font = Global.i.nFont;
        
        txt_Des.text = LocalLang.Battle.Battle_Buy;
    }

    /// <summary>
    /// Filled from the current selection instead of a passed object; the Check methods call it when
    /// given null. It reads the player's battle data for the dog selected in BattleBagUI and resets
    /// the skill-attack label, price board and buy button first.
    /// </summary>
    public void InitUI(BattleUiCheckType type)
    {
        txtSkillAttack.text = string.Empty;
        NGUITools.SetActive(price.gameObject, false);
        NGUITools.SetActive(tfBuy.gameObject,false);
        string userId = DataFactory.MyUserId;
        BattleData myData = ClientBattleManager.i.GetDogBattleData(userId, BattleBagUI.i.curCatData.dogId);
        // A fresh material copy per call, shadowing the template field, so each icon load writes
        // into its own material.
        Material photoMat = Instantiate(this.photoMat) as Material;
        switch (type)
        {
            case BattleUiCheckType.CUR_CHECK_TYPE_EQUIPMENT:
                NGUITools.SetActive(photo.gameObject, true);
                NGUITools.SetActive(tag.gameObject, false);
                // The equipment comes from BattleBagUI's equipId selection, not from a parameter.
                Equipment equip = myData.eqmpts[BattleBagUI.i.equipId];
                photo.material = photoMat;
                string url001 = ResourceData.GetResourceKey(equip.id, ResourceType.icon);
                int life001 = 1;
                string resPath001 = string.Empty;
                // Uses the URL registered in LoadMgr for this key if there is one; otherwise it
                // builds a folder path, e.g. id "1001" gives "icon/1001.png".
                if (LoadMgr.i.ResourceDic.ContainsKey(url001))
                {
                    resPath001 = LoadMgr.i.ResourceDic[url001].URL;
                }
                else
                {
                    resPath001 = "icon/" + equip.id + ".png";
                }
                // The texture, name and stat lines are set only in the callback, so the previous
                // text stays on screen until the load returns.
                Store.i.GetRes<Texture>(resPath001, life001,
                    (path, obj, param) =>
                    {
                        photo.material.mainTexture = obj as Texture;
                        txt_Name.text = equip.name;
                        SetArr(equip.addAttr, txt_Des);
                    }, null, false);
                break;

            case BattleUiCheckType.CUR_CHECK_TYPE_SKILL:
                NGUITools.SetActive(photo.gameObject, true);
                // The skill comes from the player's selected skills, indexed by BattleBagUI's
                // skillFieId.
                SkillFieldInfo skill = myData.selectSkills[BattleBagUI.i.skillFieId];
                photo.material = photoMat;
                string url002 = ResourceData.GetResourceKey(skill.skill.id.ToString(), ResourceType.skillIcon);
                int life002 = 1;
                string resPath002 = string.Empty;
                if (LoadMgr.i.ResourceDic.ContainsKey(url002))
                {
                    resPath002 = LoadMgr.i.ResourceDic[url002].URL;
                }
                else
                {
                    // The skill icon fallback uses a separate folder from item and equipment
                    // icons, e.g. skill id 12 gives "battle/Textures/skill/12.png".
                    resPath002 = "battle/Textures/skill/" + skill.skill.id + ".png";
                }
                Store.i.GetRes<Texture>(resPath002, life002,
                    (path, obj, param) =>
                    {
                        photo.material.mainTexture = obj as Texture;
                        txt_Name.text = BattleDataCons.skillTable[skill.skill.id].name;
                        // The name and description are looked up in skillTable by skill id, and
                        // the description is passed to Tool.BreakLine with 20.
                        txt_Des.text = Tool.BreakLine(BattleDataCons.skillTable[skill.skill.id].descript, 20);
                    }, null, false);
                
                break;
            case BattleUiCheckType.CUR_CHECK_TYPE_ITEM:
                NGUITools.SetActive(photo.gameObject, true);
                NGUITools.SetActive(tag.gameObject, false);
                photo.material = photoMat;
                // The item is taken from BattleOtherItem's current item, and its sId is used for
                // the icon key, fallback path and ItemMgr lookup.
                string url003 = ResourceData.GetResourceKey(BattleOtherItem.i.item.sId, ResourceType.icon);
                int life003 = 1;
                string resPath003 = string.Empty;
                if (LoadMgr.i.ResourceDic.ContainsKey(url003))
                {
                    resPath003 = LoadMgr.i.ResourceDic[url003].URL;
                }
                else
                {
                    resPath003 = "icon/" + BattleOtherItem.i.item.sId + ".png";
                }
                Store.i.GetRes<Texture>(resPath003, life003,
                    (path, obj, param) =>
                    {
                        photo.material.mainTexture = obj as Texture;
                        txt_Name.text = ItemMgr.i[BattleOtherItem.i.item.sId].name;
                        txt_Des.text = ItemMgr.i[BattleOtherItem.i.item.sId].des;
                    }, null, false);
                break;
            // Shop only switches photo on and tag off, with no texture or text; the relation case
            // changes nothing.
            case BattleUiCheckType.CUR_CHECK_TYPE_SHOP:
                NGUITools.SetActive(photo.gameObject, true);
                NGUITools.SetActive(tag.gameObject, false);
                break;
            case BattleUiCheckType.CUR_CHECK_TYPE_RELATION:
                break;
            default:
                // Any other type hides the photo and shows the tag sprite with fixed name and
                // description text.
                NGUITools.SetActive(photo.gameObject, false);
                NGUITools.SetActive(tag.gameObject, true);
                tag.spriteName = "tag1";
                txt_Des.text = "1111111";
                txt_Name.text = "sdfsdfsdfsdf";
                break;
        }
    }


    /// <summary>
    /// 查看技能
    /// </summary>
    /// <param name="skill"></param>
    public void CheckSkill(Skill skill)
    {
        // SetActiveRecursively turns on every child, including the buy button and price board, so
        // both are hidden again right after.
        gameObject.SetActiveRecursively(true);
        NGUITools.SetActive(tfBuy.gameObject, false);
        NGUITools.SetActive(price.gameObject, false);
        if (skill != null)
        {
            NGUITools.SetActive(photo.gameObject, true);
            Material photoMat = Instantiate(this.photoMat) as Material;
            photo.material = photoMat;
            string url = ResourceData.GetResourceKey(skill.id.ToString(), ResourceType.skillIcon);
            int life = 1;
            string resPath = string.Empty;
            if (LoadMgr.i.ResourceDic.ContainsKey(url))
            {
                resPath = LoadMgr.i.ResourceDic[url].URL;
            }
            else
            {
                resPath = "battle/Textures/skill/" + skill.id + ".png";
            }
            Store.i.GetRes<Texture>(resPath, life,
                (path, obj, param) =>
                {
                    photo.material.mainTexture = obj as Texture;
                    txt_Des.text = Tool.BreakLine(BattleDataCons.skillTable[skill.id].descript, 20);
                    txt_Name.text = BattleDataCons.skillTable[skill.id].name;
                    // The skill's initiative flag picks Battle_ZHUDONG when true and
                    // Battle_BEIDONG when false for the attack label.
                    txtSkillAttack.text= BattleDataCons.skillTable[skill.id].initiative? LocalLang.Battle.Battle_ZHUDONG:LocalLang.Battle.Battle_BEIDONG ;
                },null,false);
        }
        else
            InitUI(BattleUiCheckType.CUR_CHECK_TYPE_SKILL);
    }

    /// <summary>
    /// 查看装备
    /// </summary>
    /// <param name="equip"></param>
    public void CheckEquip(Equipment equip)
    {
        gameObject.SetActiveRecursively(true);
        txtSkillAttack.text = string.Empty;
        // Marks the panel as inspecting; OnClickClose clears it.
        isInCheck = true;
        NGUITools.SetActive(price.gameObject, false);

        NGUITools.SetActive(tfBuy.gameObject, false);

        

        if (equip != null)
        {
            NGUITools.SetActive(photo.gameObject, true);
            Material photoMat = Instantiate(this.photoMat) as Material;
            photo.material = photoMat;

            string url = ResourceData.GetResourceKey(equip.id, ResourceType.icon);
            int life = 1;
            string resPath = string.Empty;
            if (LoadMgr.i.ResourceDic.ContainsKey(url))
            {
                resPath = LoadMgr.i.ResourceDic[url].URL;
            }
            else
            {
                resPath = "icon/" + equip.id + ".png";
            }
            Store.i.GetRes<Texture>(resPath, life,
                (path, obj, param) =>
                {
                    photo.material.mainTexture = obj as Texture;
                    // SetArr first overwrites txt_Des with the bonus lines, then the description
                    // is put in front, e.g. descript "Sharp" with Strength 5 gives "Sharp", then
                    // the Strength label with "+5".
                    SetArr(equip.addAttr, txt_Des);
                    txt_Des.text = equip.descript + "\n" + txt_Des.text;
                    txt_Name.text = equip.name;
                }, null, false);

        }
        else
            InitUI(BattleUiCheckType.CUR_CHECK_TYPE_EQUIPMENT);
    }

    /// <summary>
    /// 查看物品
    /// </summary>
    /// <param name="item"></param>
    public void CheckOther(BagItem item)
    {
        gameObject.SetActiveRecursively(true);
        txtSkillAttack.text = string.Empty;
        isInCheck = true;
        NGUITools.SetActive(price.gameObject, false);
        NGUITools.SetActive(tfBuy.gameObject, false);
        if (item != null)
        {
            NGUITools.SetActive(photo.gameObject, true);
            Material photoMat = Instantiate(this.photoMat) as Material;
            photo.material = photoMat;
            string url = ResourceData.GetResourceKey(item.sId, ResourceType.icon);
            int life = 1;
            string resPath = string.Empty;
            if (LoadMgr.i.ResourceDic.ContainsKey(url))
            {
                resPath = LoadMgr.i.ResourceDic[url].URL;
            }
            else
            {
                resPath = "icon/" + item.sId + ".png";
            }
            Store.i.GetRes<Texture>(resPath, life,
                (path, obj, param) =>
                {
                    photo.material.mainTexture = obj as Texture;
                    // Bag items carry only an sId here, so the name and description come from
                    // ItemMgr.
                    txt_Des.text = Tool.BreakLine(ItemMgr.i[item.sId].des, 20);
                    txt_Name.text = ItemMgr.i[item.sId].name;
                }, null, false);

        }
        else
            InitUI(BattleUiCheckType.CUR_CHECK_TYPE_ITEM);
    }
    /// <summary>
    /// 查看物品
    /// </summary>
    /// <param name="item"></param>
    public void CheckOther(StdItem item)
    {
        gameObject.SetActiveRecursively(true);
        txtSkillAttack.text = string.Empty;
        isInCheck = true;
        NGUITools.SetActive(price.gameObject, false);
        NGUITools.SetActive(tfBuy.gameObject, false);
        if (item != null)
        {
            NGUITools.SetActive(photo.gameObject, true);
            Material photoMat = Instantiate(this.photoMat) as Material;
            photo.material = photoMat;
            string url = ResourceData.GetResourceKey(item.sId, ResourceType.icon);
            int life = 1;
            string resPath = string.Empty;
            if (LoadMgr.i.ResourceDic.ContainsKey(url))
            {
                resPath = LoadMgr.i.ResourceDic[url].URL;
            }
            else
            {
                resPath = "icon/" + item.sId + ".png";
            }
            Store.i.GetRes<Texture>(resPath, life,
                (path, obj, param) =>
                {
                    photo.material.mainTexture = obj as Texture;
                    // This overload reads the name and description straight from the StdItem
                    // instead of ItemMgr.
                    txt_Des.text = Tool.BreakLine(item.des, 20);
                    txt_Name.text = item.name;
                }, null, false);

        }
        else
            InitUI(BattleUiCheckType.CUR_CHECK_TYPE_ITEM);
    }

    /// <summary>
    /// 查看助战狗
    /// </summary>
    /// <param name="data"></param>
    public void CheckRelation(GameData data)
    {
        gameObject.SetActiveRecursively(true);
        txtSkillAttack.text = string.Empty;
        isInCheck = true;
        NGUITools.SetActive(price.gameObject, false);
        NGUITools.SetActive(tfBuy.gameObject, false);
        
            NGUITools.SetActive(photo.gameObject, true);
            Material photoMat = Instantiate(this.photoMat) as Material;
            photo.material = photoMat;
            // The dog picture comes synchronously from ResRef by dog type, so unlike the other
            // views there is no load callback.
            photo.material.mainTexture = ResRef.i.dogPics(data.type);
            if (data.battleData != null)
            {
                // FreshSubAttr runs before subAttr is read, so the three lines use the values it
                // leaves in place; without battleData the name and description keep their previous
                // text.
                data.battleData.FreshSubAttr();
                txt_Name.text = data.Name;
                txt_Des.text = string.Empty;
                // The description is rebuilt from empty as three lines of strength, agility and
                // stamina, each ending in a newline.
                txt_Des.text += LocalLang.Battle.Battle_Strength + ": " + data.battleData.subAttr[BattleDataAttrIdx.Strength] + "\n";
                txt_Des.text += LocalLang.Battle.Battle_Agile + ": " + data.battleData.subAttr[BattleDataAttrIdx.Agile] + "\n";
                txt_Des.text += LocalLang.Battle.Battle_Stamina + ": " + data.battleData.subAttr[BattleDataAttrIdx.Stamina] + "\n";
            }
    }


    /// <summary>
    /// 查看商城物品
    /// </summary>
    /// <param name="item"></param>
    /// <param name="buy"></param>
    public void CheckShopItem(ShopItem item,bool buy)
    {
        gameObject.SetActiveRecursively(true);
        txtSkillAttack.text = string.Empty;
        isInCheck = true;
        // Shop view is the only one that shows the price board; the buy button stays hidden until
        // the icon has loaded.
        NGUITools.SetActive(price.gameObject, true);
        NGUITools.SetActive(tfBuy.gameObject, false);
        if (item != null)
        {
            NGUITools.SetActive(photo.gameObject, true);
            Material photoMat = Instantiate(this.photoMat) as Material;
            photo.material = photoMat;
            string url = ResourceData.GetResourceKey(item.sId, ResourceType.icon);
            int life = 1;
            string resPath = string.Empty;
            if (LoadMgr.i.ResourceDic.ContainsKey(url))
            {
                resPath = LoadMgr.i.ResourceDic[url].URL;
            }
            else
            {
                resPath = "icon/" + item.sId + ".png";
            }
            Store.i.GetRes<Texture>(resPath, life,
                (path, obj, param) =>
                {
                    photo.material.mainTexture = obj as Texture;
                    // Shop descriptions are passed to BreakLine with 18 rather than 20.
                    txt_Des.text = Tool.BreakLine(item.std.des, 18);
                    txt_Name.text = item.std.name;
                    // The buy flag decides whether the button appears, and shopItem is stored in
                    // the same callback, so OnClickBuy acts on the last item whose icon finished
                    // loading.
                    NGUITools.SetActive(tfBuy.gameObject, buy);
                    shopItem = item;
                }, null, false);
        }

        // isCash picks the "bone" sprite, otherwise "coin"; the price board is filled at once,
        // outside the load callback.
        if (item.isCash)
        {
            priceTag.spriteName = "bone";
        }
        else
        { priceTag.spriteName = "coin"; }

        // MakePixelPerfect resizes the sprite to its native pixel size after the sprite name
        // changes.
        priceTag.MakePixelPerfect();
        priceNum.text = item.nPrice.ToString();
    }

    /// <summary>
    /// 商城道具数据
    /// </summary>
    private ShopItem shopItem;
    /// <summary>
    /// 点击购买
    /// </summary>
    public void OnClickBuy()
    {
        // Opens a confirm dialog that receives BuyItem as its callback, shopItem as that
        // callback's parameter, the code "10279" and the item name as an argument.
        MsgConfirmUI.i.Alert(true, BuyItem, shopItem, null, null, "10279",new string[]{shopItem.std.name});

    }
    /// <summary>
    /// 购买道具
    /// </summary>
    /// <param name="param"></param>
    private void BuyItem(object param)
    {
        
        // The confirm dialog's parameter is cast back to ShopItem, and only its sId is sent to
        // ShopMgr.
        ShopItem item = param as ShopItem;
        ShopMgr.i.BuyItem(item.sId);


    }

    /// <summary>
    /// 设置显示
    /// </summary>
    /// <param name="awake"></param>
    public void SetAwake(bool awake)
    {
        
        // NGUITools.SetActive switches the whole panel object on or off.
        NGUITools.SetActive(gameObject, awake);
    }
    #region 点击方法
    /// <summary>
    /// 点击关闭
    /// </summary>
    public void OnClickClose()
    {
        // Clears texts and the inspect flag before destroying; clearing `_i` makes the next access
        // to `i` instantiate the prefab again.
        txt_Des.text = string.Empty;
        txt_Name.text = string.Empty;
        isInCheck = false;
        Destroy(gameObject);
        _i = null;
    }
    #endregion

    /// <summary>
    /// Rewrites the label with one line per attribute in dictionary enumeration order, skipping
    /// zero values and keys that have no case below. For example, {Strength: 5, Agile: 0, HP: 20}
    /// gives the Strength line with "+5", then the HP line with "+20". The label is always emptied
    /// first, so an empty dictionary leaves it blank.
    /// </summary>
    public void SetArr(Dictionary<BattleDataAttrIdx, int> dicArr, TextMesh lable)
    {
        int index = 0;
        lable.text = string.Empty;
        foreach (var pair in dicArr)
        {
            index++;
            switch (pair.Key)
            {
                case BattleDataAttrIdx.Strength:
                    // Zero bonuses are left out so that only nonzero stats appear; the same check
                    // repeats for every attribute case.
                    if (pair.Value != 0)
                    {
                        lable.text += LocalLang.Battle.Battle_Strength + ": +" + pair.Value + "\n";
                    }
                    break;
                case BattleDataAttrIdx.Agile:
                    if (pair.Value != 0)
                    {
                        lable.text += LocalLang.Battle.Battle_Agile + ": +" + pair.Value + "\n";
                    }
                    break;
                case BattleDataAttrIdx.Stamina:
                    if (pair.Value != 0)
                    {
                        lable.text += LocalLang.Battle.Battle_Stamina + ": +" + pair.Value + "\n";
                    }
                    break;
                case BattleDataAttrIdx.Damage:
                    if (pair.Value != 0)
                    {
                        lable.text += LocalLang.Battle.Battle_Damage + ": +" + pair.Value + "\n";
                    }
                    break;
                case BattleDataAttrIdx.Defence:
                    if (pair.Value != 0)
                    {
                        lable.text += LocalLang.Battle.Battle_Defence + ": +" + pair.Value + "\n";
                    }
                    break;
                case BattleDataAttrIdx.HP:
                    if (pair.Value != 0)
                    {
                        lable.text += LocalLang.Battle.Battle_HP + ": +" + pair.Value + "\n";
                    }
                    break;
                case BattleDataAttrIdx.Speed:
                    if (pair.Value != 0)
                    {
                        lable.text += LocalLang.Battle.Battle_Speed + ": +" + pair.Value + "\n";
                    }
                    break;
                case BattleDataAttrIdx.Parry:
                    if (pair.Value != 0)
                    {
                        lable.text += LocalLang.Battle.Battle_Parry + ": +" + pair.Value + "\n";
                    }
                    break;
                case BattleDataAttrIdx.Dodge:
                    if (pair.Value != 0)
                    {
                        lable.text += LocalLang.Battle.Battle_Dodge + ": +" + pair.Value + "\n";
                    }
                    break;
                case BattleDataAttrIdx.CriticalStrike:
                    if (pair.Value != 0)
                    {
                        lable.text += LocalLang.Battle.Battle_CriticalStrike + ": +" + pair.Value + "\n";
                    }
                    break;
                case BattleDataAttrIdx.StrikeBack:
                    if (pair.Value != 0)
                    {
                        lable.text += LocalLang.Battle.Battle_StrikeBack + ": +" + pair.Value + "\n";
                    }
                    break;
                case BattleDataAttrIdx.DoubleHit:
                    if (pair.Value != 0)
                    {
                        lable.text += LocalLang.Battle.Battle_DoubleHit + ": +" + pair.Value + "\n";
                    }
                    break;
                case BattleDataAttrIdx.Interrupt:
                    if (pair.Value != 0)
                    {
                        lable.text += LocalLang.Battle.Battle_Interrupt + ": +" + pair.Value + "\n";
                    }
                    break;
            }
        }
    }
}

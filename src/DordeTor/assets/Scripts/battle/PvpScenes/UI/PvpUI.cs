/*
 * Drives the on-screen battle HUD and the result screen. Init builds one Fighter card for each
 * friend and enemy entry in PvpScene.i's UI data, with each side stacked down its own list by its
 * own counter. It also starts asynchronous loads of buff icons into a dictionary that the Fighter
 * cards read through getBuffTexture. After the fight, showResultUI and ShowAwards fill the result
 * and award panels and store the callbacks and battle record that OnClickOk, OnClickRepeat and
 * OnClickAwardIcon use later. The static accessor keeps the first instance that wakes, and
 * destroying the object drops both dictionaries.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;

public class PvpUI : MonoBehaviour {
    private static PvpUI _i;

    /// <summary>
    /// Folder prefix joined with a buff's numeric id to build its resource key; the fallback URL in
    /// Init repeats the same folder with ".png".
    /// </summary>
    private string buffTexPath = "battle/Textures/buff/";
    public Transform exitBtn;               //返回按钮
    public Transform panel;                 //奖励界面

    //奖励图标
    public Transform awards;                //奖励根节点
    public Transform ExpRoot;               //经验根节点
    public TextMesh ExpNum;                 //经验数值
    public Transform GoldRoot;              //金币根节点
    public TextMesh GoldNum;                //金币数值

    public UITexture[] IconTexs;            //物品图标
    public TextMesh OkBtnText;
    public TextMesh AwardsTitle;
    public TextMesh txtBtnRepeat;

    public resultAnimation result;

    /// <summary>
    /// Fighter cards keyed by cat id; makeFighterUI fills it, delCat removes entries, GC sets it to
    /// null.
    /// </summary>
    private Dictionary<CatID, Fighter> dicFighters;
    /// <summary>
    /// Buff textures arrive as loads complete, so a buff can be missing until its callback runs and
    /// getBuffTexture returns null meanwhile.
    /// </summary>
    private Dictionary<BuffTable, Texture> dicBuffTex;
    /// <summary>
    /// Vertical step between cards; Init sets -90, so the card at index 2 sits at y = -180.
    /// </summary>
    private int offset;
    /// <summary>
    /// Next slot index for the friend side (enuIndex for the enemy side); addCat uses the value
    /// then increments it, and Init resets both to 0.
    /// </summary>
    private int freIndex;
    private int enuIndex;

    /// <summary>
    /// Type codes kept in awardData.type: ShowAwards picks equipment or other from the item id and
    /// game data for the companion, and OnClickAwardIcon branches on them.
    /// </summary>
    public int AWARD_TYPE_EQUIPMENT = 1;
    public int AWARD_TYPE_GAME_DATA = 2;
    public int AWARD_TYPE_OTHER = 3;
    /// <summary>
    /// Maps each shown icon object to what it stands for, so a click on an icon can be resolved to
    /// its award.
    /// </summary>
    private Dictionary<GameObject, awardData> giveAwards = new Dictionary<GameObject, awardData>();

    /// <summary>
    /// Set by ShowAwards and used afterwards by OnClickOk and OnClickRepeat.
    /// </summary>
    private OkFunction okCall;
    private OkFunction repeatCall;
    private BattleRecd lastRecd;

    public static PvpUI i {
        get {
            return _i;
        }
    }

    /// <summary>
    /// Only the first instance becomes i; later instances still set their labels, but the accessor
    /// keeps pointing at the first. The award panel stays hidden until ShowAwards.
    /// </summary>
    private void Awake() {
        if (_i == null) {
            _i = this;
        }

        OkBtnText.text = LocalLang.Battle.Battle_Ok;
        AwardsTitle.text = LocalLang.Battle.getAwards;
        txtBtnRepeat.text = LocalLang.Battle.battle_repeat;
        awards.gameObject.SetActiveRecursively(false);
    }

    public void HideUI() {
        hideResultUI();
    }

    private void OnDestroy() {
        GC();
    }

    /// <summary>
    /// Drops the card and texture references and asks CheckUI to release its resources.
    /// </summary>
    private void GC() {
        dicFighters = null;
        dicBuffTex = null;

        //释放人物checkui资源
        CheckUI.GC();
    }

    /// <summary>
    /// Counters are reset before any card is added, so both sides start again at index 0 on each
    /// call.
    /// </summary>
    public void Init() {
        Debug.Log("pvpui init begin!!!");

        offset = -90;
        freIndex = 0;
        enuIndex = 0;
        dicFighters = new Dictionary<CatID, Fighter>();

        //朋友界面
        foreach (KeyValuePair<CatID, BattleUiData> item in PvpScene.i.frdUiData) {
            addCat(item.Key, item.Value, true);
        }

        //敌方界面
        foreach (KeyValuePair<CatID, BattleUiData> item in PvpScene.i.enmUiData) {
            addCat(item.Key, item.Value, false);
        }

        //buff
        dicBuffTex = new Dictionary<BuffTable, Texture>();
        // Walks every BuffTable value from TianShengShenLi up to, but not including, the value
        // cast from 66.
        for (var bt = BuffTable.TianShengShenLi; bt < (BuffTable)66; bt++) {
            // A C# for loop shares one loop variable across iterations, so this copy makes each
            // load callback capture its own buff rather than the last value.
            BuffTable buffType = bt;
            string key = ResourceData.GetResourceKey(buffTexPath + (int)bt, ResourceType.buffIcon);
            string url = string.Empty;
            int version = 1;

            // Uses the manifest's URL and version when the key is listed; otherwise builds a path
            // in the same folder with version 1.
            if (LoadMgr.i.ResourceDic.ContainsKey(key)) {
                url = LoadMgr.i.ResourceDic[key].URL;
                version = LoadMgr.i.ResourceDic[key].version;
            } else {
                url = "battle/Textures/buff/" + (int)bt + ".png";
                version = 1;
            }

            Store.i.GetRes<Texture>(url, version, delegate(string path, object obj, object param) {
                Texture memTex = obj as Texture;
                // Skips failed loads, and keeps the first texture if the same buff arrives again,
                // since Add throws on a duplicate key.
                if (memTex != null && !dicBuffTex.ContainsKey(buffType)) {
                    dicBuffTex.Add(buffType, memTex);
                }
            }, null);
        }

        // Flags every card that already exists to redraw on its next Update.
        FreshBattleUI();
        Debug.Log("pvpui init end!!!");
    }

    //刷新人物位置
    public void FreshBattleUI() {
        Debug.Log("pvpui Fresh Battle UI");
        if (dicFighters != null)
            foreach (Fighter item in dicFighters.Values) {
                // Fighter.Update clears this flag and redraws, so several calls in one frame cost
                // a single redraw.
                item.freshNow = true;
            }
    }

    /// <summary>
    /// Coroutine: shows the battle-begin prefab under the panel, waits one second, runs the
    /// callback while the overlay still exists, then destroys it.
    /// </summary>
    public IEnumerator ShowBeginAnimation(SimpleCall callBack) {
        //先显示战斗开始的动画
        GameObject obj = Resources.Load("battle/Prefab/BattleBeginUI") as GameObject;
        GameObject bg = Instantiate(obj) as GameObject;
        bg.transform.parent = panel;

        yield return new WaitForSeconds(1);

        callBack();

        //销毁战斗开始动画资源
        Destroy(bg);

        Debug.Log("显示战斗开始动画");
    }

    /// <summary>
    /// Activates the result object and lets it pick the win or lose texture.
    /// </summary>
    public void showResultUI(bool isWin) {
        NGUITools.SetActive(result.gameObject, true);
        result.show(isWin);
    }

    /// <summary>
    /// 显示结果奖励界面
    /// </summary>
    public void ShowAwards(BattleRecd recd, OkFunction callBack, OkFunction repeatFunc) {
        // Rows for experience and gold are hidden when their value is zero, and shown with the
        // number otherwise.
        Debug.Log("Show Awards begin");

        okCall = callBack;
        repeatCall = repeatFunc;
        lastRecd = recd;

        awards.gameObject.SetActiveRecursively(true);

        if (recd.exp == 0) {
            ExpRoot.gameObject.SetActiveRecursively(false);
        } else {
            ExpRoot.gameObject.SetActiveRecursively(true);
            ExpNum.text = recd.exp.ToString();
        }

        if (recd.gold == 0) {
            GoldRoot.gameObject.SetActiveRecursively(false);
        } else {
            GoldRoot.gameObject.SetActiveRecursively(true);
            GoldNum.text = recd.gold.ToString();
        }

        //奖励
        giveAwards.Clear();
        // For an odd count of at most four awards, every icon shifts right by half the spacing of
        // the first two slots to centre the row; slots at x=0 and x=100 give a shift of 50.
        // Reading IconTexs[1] needs at least two slots.
        float offsetx = 0;
        if (recd.awards.Count % 2 != 0 && recd.awards.Count <= 4) {
            offsetx = (IconTexs[1].gameObject.transform.localPosition.x - IconTexs[0].gameObject.transform.localPosition.x) / 2;
        }

        //隐藏所有物品标签，显示相应的物品
        for (int index = 0; index < IconTexs.Length; index++) {
            // All slots are hidden first, so icons left over from an earlier call are not shown.
            IconTexs[index].gameObject.SetActiveRecursively(false);
        }

        // Counts the slots filled by awards; after the loop it is the index of the next free slot,
        // used for the companion.
        int membertps = 0;
        for (int index = 0; index < recd.awards.Count; index++) {
            // Awards beyond the number of slots are dropped.
            if (index >= IconTexs.Length) {
                break;
            }

            IconTexs[index].gameObject.SetActiveRecursively(true);
            // Each shown slot gets its own new material, so setting its texture leaves the other
            // icons unchanged.
            IconTexs[index].material = new Material(Shader.Find("Unlit/Transparent"));

            string key = ResourceData.GetResourceKey(recd.awards[index], ResourceType.icon);
            string url = string.Empty;
            int version = 1;

            if (LoadMgr.i.ResourceDic.ContainsKey(key)) {
                url = LoadMgr.i.ResourceDic[key].URL;
                version = LoadMgr.i.ResourceDic[key].version;
            } else {
                url = "icon/" + recd.awards[index] + ".png";
                version = 1;
            }

            // The slot is passed as param, so the texture lands on the right icon whenever its
            // load finishes.
            Store.i.GetRes<Texture>(url, version, delegate(string url1, object obj, object param) {
                ((UITexture)param).material.mainTexture = obj as Texture;
            }, IconTexs[index]);

            Vector3 v1 = IconTexs[index].transform.localPosition;
            v1.x += offsetx;
            IconTexs[index].transform.localPosition = v1;

            // Ids that Equipment.IsEquipment rejects are typed as other, so a click opens the item
            // view instead of the equipment view.
            int type = AWARD_TYPE_EQUIPMENT;
            if (!Equipment.IsEquipment(recd.awards[index])) {
                type = AWARD_TYPE_OTHER;
            }

            awardData data = new awardData(type, recd.awards[index]);
            giveAwards[IconTexs[index].gameObject] = data;

            membertps++;
        }

        //如果有卯友，并且卯友不为空
        if (membertps < IconTexs.Length && recd.catMaoYou != null) {
            // The companion takes the slot after the last award, and is not shown when every slot
            // is already filled.
            IconTexs[membertps].gameObject.SetActiveRecursively(true);
            IconTexs[membertps].material = new Material(Shader.Find("Unlit/Transparent"));
            IconTexs[membertps].material.mainTexture = ResRef.i.dogPics(recd.catMaoYou.type);

            Vector3 v1 = IconTexs[membertps].transform.localPosition;
            v1.x += offsetx;
            IconTexs[membertps].transform.localPosition = v1;

            awardData data = new awardData(AWARD_TYPE_GAME_DATA, recd.catMaoYou);
            giveAwards[IconTexs[membertps].gameObject] = data;
        }

        Debug.Log("Show Awards  end!!!");
    }

    /// <summary>
    /// 返回
    /// </summary>
    public void OnClickOk() {
        // Calls the stored ok callback with null; it does nothing before ShowAwards has stored
        // one.
        Debug.Log("on click ok and call ok function!!!");
        if (okCall != null) {
            Debug.Log("ok call start!!!!!");

            okCall(null);

            Debug.Log("ok call end!!!!!");
        }
    }

    /// <summary>
    /// Works only for tower battles. It checks, in order, the daily buy limit, the leader's game
    /// data, power, hunger, water and cleanliness; any failure leaves through OnClickOk, and all
    /// but the missing-data case first show a notice.
    /// </summary>
    public void OnClickRepeat() {
        if (lastRecd.battleType != BattleType.BT_TOWER) {
            return;
        }

        if (DataFactory.MyUserData.userBattleData.TodayTowerCount >= BattleDataCons.MAX_BUY_TOWER_TIMES) {
            NoticeUi.iNote(LocalLang.Battle.cant_buy_count);
            OnClickOk();
            return;
        }

        UserData ud = DataFactory.MyUserData;
        GameData gd = DataFactory.GetGameData(DataFactory.MyUserId, lastRecd.friendLeader.index);
        if (gd == null) {
            OnClickOk();
            return;
        }

        if (ud.power < BattleDataCons.EACH_BATTLE_POWER) {
            NoticeUi.iNote(LocalLang.Battle.poor_power);
            OnClickOk();
            return;
        }

        if (gd.Hunger < BattleDataCons.EACH_BATTLE_HUNGER) {
            string tips = string.Format(LocalLang.Battle.poor_hunger, gd.Name);
            NoticeUi.iNote(tips);
            OnClickOk();
            return;
        }

        if (gd.Water < BattleDataCons.EACH_BATTLE_WATER) {
            string tips = string.Format(LocalLang.Battle.poor_water, gd.Name);
            NoticeUi.iNote(tips);
            OnClickOk();
            return;
        }

        if (gd.Clean < BattleDataCons.EACH_BATTLE_CLEAN) {
            string tips = string.Format(LocalLang.Battle.poor_clean, gd.Name);
            NoticeUi.iNote(tips);
            OnClickOk();
            return;
        }

        //消耗加骨头真的是太恶心了。但是没办法，神要这样
        if (DataFactory.MyUserData.userBattleData.TodayTowerCount >= BattleDataCons.MAX_TOWER_TIMES) {
            // From MAX_TOWER_TIMES onward, a repeat needs a tower ticket or a bone payment; below
            // it, the branch at the end requests the battle directly.
            if (DataFactory.MyUserData.userBattleData.HasTowerTicket()) {
                BagItem ticket = DataFactory.MyUserData.userBattleData.GetTowerTicket();

                // Confirming sends the request with the ticket and removes the ticket from the
                // bag; declining sends it without one. Both paths call repeatCall.
                MsgConfirmUI.i.Alert(true,
                    delegate(object val) {
                        BagItem bi = DataFactory.MyUserData.userBattleData.GetTowerTicket();
                        ClientBattleManager.i.RequestBattle(lastRecd.friendArrayList, lastRecd.towerLayer, lastRecd.towerDiff, ticket);
                        DataFactory.MyUserData.userBattleData.bagList.Remove(bi);
                        repeatCall(null);
                    },
                    delegate(object val1) {
                        ClientBattleManager.i.RequestBattle(lastRecd.friendArrayList, lastRecd.towerLayer, lastRecd.towerDiff, null);
                        repeatCall(null);
                    }, "10308");
            } else {
                //消耗骨头
                int bone = (DataFactory.MyUserData.userBattleData.TodayTowerCount - BattleDataCons.MAX_TOWER_TIMES + 1) * BattleDataCons.BUY_TOWER_BONE_INCREMENT;
                // Cost grows with each extra run and is capped: with an increment of 10, a count
                // equal to MAX_TOWER_TIMES costs 10, the next run 20, and so on up to
                // BUY_TOWER_MAX_BONE.
                bone = bone > BattleDataCons.BUY_TOWER_MAX_BONE ? BattleDataCons.BUY_TOWER_MAX_BONE : bone;

                MsgConfirmUI.i.Alert(true,
                    delegate(object val) {
                        // The balance is checked only on confirm; if it is too low, an alert is
                        // shown and the screen leaves through OnClickOk.
                        if (bone > DataFactory.MyUserData.allRMB) {
                            MsgConfirmUI.i.Alert("10042");
                            OnClickOk();
                            return;
                        }

                        ClientBattleManager.i.RequestBattle(lastRecd.friendArrayList, lastRecd.towerLayer, lastRecd.towerDiff, null);
                        repeatCall(null);
                    },
                    delegate(object val1) {
                        OnClickOk();
                    }, "10291", new string[] { bone.ToString() });
            }
        } else {
            // Still under the free count: request the same layer and difficulty again.
            ClientBattleManager.i.RequestBattle(lastRecd.friendArrayList, lastRecd.towerLayer, lastRecd.towerDiff, null);
            repeatCall(null);
        }
    }

    /// <summary>
    /// 点击图标，查看装备
    /// </summary>
    public void OnClickAwardIcon(GameObject item) {
        // The item must be an icon registered by the latest ShowAwards, since the dictionary
        // indexer throws for any other object.
        if (CheckUI.i != null) {
            awardData data = giveAwards[item];
            if (data.data == null)
                return;

            // Equipment opens only when the id is also found in equipmentTable.
            if (data.type == AWARD_TYPE_EQUIPMENT) {
                //判断是不是装备
                if (Equipment.IsEquipment(data.data as string)) {
                    //装备
                    if (BattleDataCons.equipmentTable.ContainsKey(data.data as string)) {
                        CheckUI.i.CheckEquip(BattleDataCons.equipmentTable[data.data as string]);
                    }
                }
            } else if (data.type == AWARD_TYPE_GAME_DATA) {
                //卯友
                CheckUI.i.CheckRelation(data.data as GameData);
            } else {
                //附件
                StdItem std = null;
                // Other items are looked up in ItemMgr, and nothing opens when none is found.
                std = ItemMgr.i[data.data as string];

                if (std != null) {
                    CheckUI.i.CheckOther(std);
                }
            }
        }
    }

    /// <summary>
    /// 设置结果界面不可见
    /// </summary>
    public void hideResultUI() {
        result.hide();
        NGUITools.SetActive(result.gameObject, false);
    }

    /// <summary>
    /// 设置UI可见性
    /// </summary>
    public void SetAwake(bool show) {
        // Shows or hides the whole UI hierarchy.
        gameObject.SetActiveRecursively(show);
    }

    /// <summary>
    /// Returns null for a buff whose icon has not loaded yet or was never requested.
    /// </summary>
    public Texture getBuffTexture(BuffTable bt) {
        if (dicBuffTex != null && dicBuffTex.ContainsKey(bt)) return dicBuffTex[bt];
        return null;
    }

    /// <summary>
    /// The entry is removed before its card is destroyed; unknown ids are ignored. The remaining
    /// cards keep their uiIndex.
    /// </summary>
    public void delCat(CatID cat_id) {
        if (dicFighters.ContainsKey(cat_id)) {
            Fighter old = dicFighters[cat_id];
            dicFighters.Remove(cat_id);
            GameObject.Destroy(old.gameObject);
        }
    }

    /// <summary>
    /// Each side has its own counter, so the friend list and the enemy list both start at index 0.
    /// </summary>
    public void addCat(CatID cat_id, BattleUiData bud, bool isFriend) {
        if (isFriend) {
            makeFighterUI(cat_id, bud, true, freIndex++);
        } else {
            makeFighterUI(cat_id, bud, false, enuIndex++);
        }
    }

    /// <summary>
    /// Friends and enemies use different prefabs, list parents and a sideways offset of -15 or +15.
    /// The list parent is found by name, so that object must exist and be active.
    /// </summary>
    private void makeFighterUI(CatID catId, BattleUiData bud, bool isFriend, int uiIndex) {
        string path = "battle/Prefab/";
        string ul;
        int dx = 0;
        if (isFriend) {
            path += "challenger";
            ul = "challengerList";
            dx = -15;
        } else {
            path += "beChallenger";
            ul = "beChallengerList";
            dx = 15;
        }

        GameObject rsc = Resources.Load(path) as GameObject;
        GameObject fiter = Instantiate(rsc) as GameObject;
        // Names the card "userId_index".
        fiter.name = catId.userId + "_" + catId.index;
        fiter.layer = gameObject.layer;
        fiter.transform.parent = GameObject.Find(ul).transform;

        Fighter fig = fiter.GetComponent<Fighter>();
        fig.catId = catId;
        fig.uiIndex = uiIndex;
        fig.isFriend = isFriend;

        fig.photo.material = new Material(Shader.Find("Unlit/Transparent"));
        GameData gd = DataFactory.GetGameData(catId.userId, catId.index);
        // A type of 0 is written back as 1 on the game data before the picture is chosen.
        gd.type = gd.type == 0 ? 1 : gd.type;
        // Users show a picture chosen by type and bosses one chosen by boss index; other ids get
        // no texture.
        if (catId.IsUser) {
            fig.photo.material.mainTexture = ResRef.i.dogPics(DataFactory.GetGameData(catId.userId, catId.index).type);
        } else if (catId.IsBoss) {
            int bossIndex = catId.BossIndex;
            fig.photo.material.mainTexture = ResRef.i.bossPics(bossIndex);
        }

        // Slot 0 is full size on the list axis; later slots are scaled to 0.8 and shifted
        // sideways, so a friend at index 2 sits at (-15, -180, 0).
        if (uiIndex == 0) {
            fiter.transform.localScale = Vector3.one;
            fiter.transform.localPosition = new Vector3(0, uiIndex * offset, 0);
        } else {
            fiter.transform.localScale = new Vector3(0.8f, 0.8f, 1);
            fiter.transform.localPosition = new Vector3(dx, uiIndex * offset, 0);
        }

        Fighter frg = fiter.GetComponent<Fighter>();
        if (frg != null) {
            // An earlier entry with the same id is overwritten.
            dicFighters[catId] = frg;
        }

        FreshBattleUI();
    }

    /// <summary>
    /// Asks for confirmation; on confirm it exits the scene when one exists and hides the exit
    /// button, while declining does nothing.
    /// </summary>
    public void OnClickExitScene() {
        MsgConfirmUI.i.Alert(true,
                    delegate(object val) {
                        if (PvpScene.i != null) {
                            PvpScene.i.ExitScene(null);
                        }
                        exitBtn.gameObject.SetActiveRecursively(false);
                    }, null, "10309");
    }

    /// <summary>
    /// data holds an item id string for equipment and other awards, and a GameData for the
    /// companion.
    /// </summary>
    private struct awardData {
        public int type;
        public object data;

        public awardData(int type, object data) {
            this.type = type;
            this.data = data;
        }
    }
}

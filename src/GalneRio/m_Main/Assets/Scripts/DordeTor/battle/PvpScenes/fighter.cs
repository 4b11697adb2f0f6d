/*
 * One battle HUD card for a cat, showing its photo, HP numbers, HP bar, level and a grid of buff
 * icons. Setting freshNow makes the next Update redraw it from PvpScene's friend or enemy data for
 * catId, using buff textures from PvpUI. Buff icon objects are reused by position and created when
 * needed through an asynchronous load. Extra icons are deactivated rather than destroyed.
 */
using UnityEngine;
using System.Collections.Generic;

public class Fighter : MonoBehaviour {
    public UITexture photo;          //对战图片
    public Transform T_hpInfo;
    public Transform T_hpLable;
    public Transform T_maxHpLable;
    public Transform T_blood;
    public Transform T_buffList;
    public UILabel level;

    public CatID catId;              //对应宠物Id
    [HideInInspector]
    public int uiIndex;
    [HideInInspector]
    public bool isFriend = false;    //我方标记
    private List<GameObject> listOfBuff;

    //if One character leave bat,then neede to fresh all character's Positon
    public bool freshNow = false;

    void Awake() {
        listOfBuff = new List<GameObject>();
    }

    // Use this for initialization
    void Start() {
    }

    // Update is called once per frame
    void Update() {
        if (freshNow) {
            // The flag is cleared before the redraw, so several requests in one frame lead to a
            // single redraw.
            freshNow = false;
            freshUI();
        }
    }

    private void freshUI() {
        if (catId.IsNull) {
            return;
        }

        BattleUiData bud = null;
        if (isFriend == true) {
            // catId must be in that side's dictionary, since the indexer throws otherwise.
            bud = PvpScene.i.frdUiData[catId];
        } else {
            bud = PvpScene.i.enmUiData[catId];
        }

        int buffIndex = 0;
        for (; buffIndex < bud.buffs.Count; buffIndex++) {
            Buff item = bud.buffs[buffIndex];
            Texture memTex = PvpUI.i.getBuffTexture(item.id);         //buff 图片
            // A buff whose icon has not loaded is skipped but still uses its index, so the slot at
            // that position is left as it was.
            if (memTex == null) {
                continue;
            }

            // No object exists yet for this position, so one is created; it is appended to the
            // list only when its load calls back.
            if (buffIndex >= listOfBuff.Count) {
                if (memTex != null) {
                    makeBuff(item.id, memTex);
                }
            } else {
                GameObject theBuff = listOfBuff[buffIndex];
                if (theBuff.active == true) {
                    // An active slot is given a new texture and size only when its name does not
                    // match this buff.
                    if (theBuff.name != "buff_" + item.id) {
                        UITexture uiTex = theBuff.GetComponent<UITexture>();
                        uiTex.material.mainTexture = memTex;

                        theBuff.transform.localScale = new Vector3(memTex.width, memTex.height, 1);
                    }
                } else {
                    // An inactive slot is reused: it is renamed, given the texture, sized to the
                    // texture's pixels and switched on again.
                    theBuff.name = "buff_" + item.id;
                    UITexture uiTex = theBuff.GetComponent<UITexture>();
                    uiTex.material.mainTexture = memTex;

                    theBuff.transform.localScale = new Vector3(memTex.width, memTex.height, 1);
                    theBuff.gameObject.SetActiveRecursively(true);
                }
            }

            T_buffList.gameObject.GetComponent<UIGrid>().repositionNow = true;
        }

        //删除无用buff
        for (; buffIndex < listOfBuff.Count; buffIndex++) {
            // Slots past the last buff are hidden, and the inactive branch above can pick them up
            // again later.
            listOfBuff[buffIndex].gameObject.SetActiveRecursively(false);
        }

        T_hpLable.gameObject.GetComponent<UILabel>().text = "" + bud.HP;
        T_maxHpLable.gameObject.GetComponent<UILabel>().text = "" + bud.MaxHp;
        level.text = bud.level.ToString();
        // A max HP of zero shows an empty bar instead of dividing by zero; otherwise 30 of 120
        // gives 0.25.
        if (bud.MaxHp == 0) {
            T_blood.gameObject.GetComponent<UISlider>().sliderValue = 0;
        } else {
            T_blood.gameObject.GetComponent<UISlider>().sliderValue = (float)bud.HP / (float)bud.MaxHp;
        }
    }

    /// <summary>
    /// Once the prefab loads, it gets the UI layer and its own material with the buff texture, goes
    /// under the buff grid at the texture's pixel size, is added to the list, and the grid is asked
    /// to reposition.
    /// </summary>
    private void makeBuff(BuffTable buffID, Texture buffTex) {
        Store.i.GetRes<GameObject>("battle/Prefab/buff", 1, delegate(string path, object obj, object param) {
            GameObject go = obj as GameObject;
            go.layer = PvpUI.i.transform.gameObject.layer;
            UITexture uiTex = go.GetComponent<UITexture>();
            uiTex.material = new Material(Shader.Find("Unlit/Transparent"));
            uiTex.material.mainTexture = buffTex;
            go.transform.parent = T_buffList;
            go.transform.localScale = new Vector3(buffTex.width, buffTex.height, 1);
            listOfBuff.Add(go);
            T_buffList.gameObject.GetComponent<UIGrid>().repositionNow = true;
        }, null, true);
    }
}

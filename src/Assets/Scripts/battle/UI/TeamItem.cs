/*
 * Shows one slot of the team screen: a pet's name, photo and sex, with a background and button
 * label set by teamType. Dragging vertically past DRAG_CRITICAL_VAL marks the item as TeamUI's
 * curDragTeamItem and shows the cursor. Dropping on an item or panel calls OnClickJoin with the
 * dragged item. OnClickJoin moves that item's GameData between TeamUI's paired lists and
 * dictionaries, then refreshes the panel. Joining the battle list needs level MIN_TOWER_LEVEL and
 * allows at most three entries. InitItem fills the slot after Awake.
 */
#region
using System;
using System.Collections.Generic;
using UnityEngine;
#endregion

public class TeamItem : MonoBehaviour
{
    public TextMesh txt_Name;
    public TextMesh txt_Check;
    public TextMesh txt_Join;
    public Transform photo;
    public Material mat;
    public Transform sex;
    public Transform choice;
    public Transform bg;
    public Transform item;
    /// <summary>
    /// Set in the inspector. It chooses the background, the join label, and which lists a join
    /// moves data between.
    /// </summary>
    public TeamInfo.TeamType teamType;

    [HideInInspector]
    public GameData gameData;
    [HideInInspector]
    public CatID catId;
    [HideInInspector]
    public int index;

    /// <summary>
    /// Public and overwritten by each Awake, so with many slots it holds the most recently woken
    /// one.
    /// </summary>
    public static TeamItem _i;
    public static TeamItem i
    {
        get
        {
            return _i;
        }
    }

    void Awake()
    {
        _i = this;
        InitFont();
    }

    void Start()
    {

    }

    /// <summary>
    /// Raises the drag event.
    /// </summary>
    /// <param name="delta">Delta.</param>
    void OnDrag(Vector2 delta)
    {
        // Empty slots cannot be dragged.
        if (gameData == null)
            return;

        // Only vertical movement past the threshold starts a drag; smaller or horizontal moves are
        // ignored.
        if (Mathf.Abs(delta.y) < BattleUI.DRAG_CRITICAL_VAL)
            return;
        TeamUI.i.curDragTeamItem = this;
        UpdateCursor();
    }

    /// <summary>
    /// Raises the drop event.
    /// </summary>
    void OnDrop()
    {
        if (TeamUI.i.curDragTeamItem != null)
        {
            // Moves the dragged item's data based on that item's type, not this slot's, then
            // clears the cursor.
            OnClickJoin(TeamUI.i.curDragTeamItem);
            TeamUI.i.curDragTeamItem = null;
            UpdateCursor();
        }
    }

    /// <summary>
    /// Updates the cursor.
    /// </summary>
    public void UpdateCursor()
    {
        if (TeamUI.i.curDragTeamItem != null)
        {
            // The cursor shows this slot's data, so UpdateCursor should be called on the dragged
            // item.
            BattleBeforeUI.i.uiCursor.Set(gameData);
        }
        else
        {
            BattleBeforeUI.i.uiCursor.Clear();
        }
    }

    /// <summary>
    /// Inits the font.
    /// </summary>
    public void InitFont()
    {
        txt_Name.font = Global.i.nFont;
        txt_Name.renderer.material = Global.i.nFontMat;
        txt_Name.text = string.Empty;

        txt_Check.font = Global.i.nFont;
        txt_Check.renderer.material = Global.i.nFontMat;
        txt_Check.text = LocalLang.Battle.Battle_Check;

        txt_Join.font = Global.i.nFont;
        txt_Join.renderer.material = Global.i.nFontMat;

        // A None slot keeps whatever join label it already has.
        if (teamType == TeamInfo.TeamType.Self || teamType == TeamInfo.TeamType.Servant)
        {
            txt_Join.text = LocalLang.Battle.Battle_OnStage;
        }
        else if (teamType == TeamInfo.TeamType.OnBattle)
        {
            txt_Join.text = LocalLang.Battle.Battle_OffStage;
        }
    }

    /// <summary>
    /// Inits the item.
    /// </summary>
    /// <param name="gameData">Game data.</param>
    public void InitItem(GameData gameData)
    {
        // Replaces the field with a copy, so every call adds another copy.
        mat = Instantiate(mat) as Material;
        switch (teamType)
        {
            case TeamInfo.TeamType.None:
                {
                    bg.GetComponent<UISprite>().spriteName = "orangebg";
                }
                break;



            case TeamInfo.TeamType.Self:
                {
                    bg.GetComponent<UISprite>().spriteName = "greenbg";
                    txt_Join.text = LocalLang.Battle.Battle_OnStage;
                }
                break;
            case TeamInfo.TeamType.Servant:
                {
                    bg.GetComponent<UISprite>().spriteName = "orangebg";
                    txt_Join.text = LocalLang.Battle.Battle_OnStage;
                }
                break;
            case TeamInfo.TeamType.OnBattle:
                {
                    txt_Join.text = LocalLang.Battle.Battle_OffStage;
                    // On the battle list, the player's own pets get a green background and others
                    // an orange one.
                    if (DataFactory.MyUserData.dogDict.ContainsValue(gameData))
                    {
                        bg.GetComponent<UISprite>().spriteName = "greenbg";
                    }
                    else
                    {
                        bg.GetComponent<UISprite>().spriteName = "orangebg";
                    }

                }
                break;

        }

        // Puts the texts and the direct children of item on this slot's layer so they render with
        // it.
        item.gameObject.layer = this.gameObject.layer;
        txt_Name.gameObject.layer = this.gameObject.layer;
        txt_Check.gameObject.layer = this.gameObject.layer;
        txt_Join.gameObject.layer = this.gameObject.layer;
        for (int i = 0; i < item.GetChildCount(); i++)
        {
            item.GetChild(i).gameObject.layer = this.gameObject.layer;
        }

        NGUITools.SetActive(choice.gameObject, false);
        // A tick marks pets outside the battle list that are already chosen for battle.
        if (teamType != TeamInfo.TeamType.OnBattle)
        {
            if (TeamUI.i.gdBattleCatList.Contains(gameData))
            {
                NGUITools.SetActive(choice.gameObject, true);
                choice.GetComponent<UISprite>().spriteName = "choice";
            }
        }
       
        NGUITools.SetActive(item.gameObject, false);
        //如果是空的则不显示图片
        if (gameData != null)
        {
            // gameData is stored only when not null, so an empty call keeps any earlier data while
            // hiding photo and sex.
            this.gameData = gameData;
            SetAwake(true);
            txt_Name.text = gameData.Name;
            UITexture tTex = photo.GetComponent<UITexture>();
            // Each fill builds a new unlit transparent material for the photo, taken from the
            // pet's type.
            tTex.material = new Material(Shader.Find("Unlit/Transparent"));
            tTex.material.mainTexture = (Texture)ResRef.i.dogPics(gameData.type);
            if (gameData.IsBoy)
            {
                sex.GetComponent<UISprite>().spriteName = "sex_male";
            }
            else
            {
                sex.GetComponent<UISprite>().spriteName = "sex_female";
            }
        }
        else
            SetAwake(false);
    }

    public void SetAwake(bool awake)
    {
        // Toggles only the photo and sex icons; the name and buttons stay visible.
        NGUITools.SetActive(this.photo.gameObject, awake);
        NGUITools.SetActive(this.sex.gameObject, awake);
    }



    /// <summary>
    /// Raises the on click check event.
    /// </summary>
    public void OnClickCheck()
    {
        CheckUI.i.CheckRelation(gameData);
    }

    /// <summary>
    /// Raises the on click join event.
    /// </summary>
    public void OnClickJoin()
    {
        if (teamType == TeamInfo.TeamType.Self)
        {
            // Both join paths require the player to reach MIN_TOWER_LEVEL.
            if (DataFactory.MyUserData.level < BattleDataCons.MIN_TOWER_LEVEL)
            {
                NoticeUi.iNote(LocalLang.Battle.poor_level);
                return;
            }
            // The check fires when the count is above 2, so at most three pets fit in battle.
            if (TeamUI.i.gdBattleCatList.Count > 2)
            {
                NoticeUi.iNote(LocalLang.Battle.overflow_num);
                return;
            }
            TeamUI.i.gdBattleCatList.Add(gameData);
            TeamUI.i.gdLookCatList.Remove(gameData);//本队移除     我的队伍添加
            // The dictionary value follows the data from the look list to the battle list, so both
            // dictionaries must hold the key being moved.
            TeamUI.i.dicBattleCatList[gameData] = TeamUI.i.dicLookCatList[gameData];
            TeamUI.i.dicLookCatList.Remove(gameData);
            TeamUI.i.FreshPanel();
        }
        else if (teamType == TeamInfo.TeamType.Servant)
        {
            if (DataFactory.MyUserData.level < BattleDataCons.MIN_TOWER_LEVEL)
            {
                NoticeUi.iNote(LocalLang.Battle.poor_level);
                return;
            }
            if (TeamUI.i.gdBattleCatList.Count > 2)
            {
                NoticeUi.iNote(LocalLang.Battle.overflow_num);
                return;
            }
            TeamUI.i.gdBattleCatList.Add(gameData);//本队添加
            TeamUI.i.gdOtherCatList.Remove(gameData);//远征队移除
            TeamUI.i.dicBattleCatList[gameData] = TeamUI.i.dicOtherCatList[gameData];
            TeamUI.i.dicOtherCatList.Remove(gameData);
            TeamUI.i.FreshPanel();
        }
        else if (teamType == TeamInfo.TeamType.OnBattle)
        {
            //本队中移除     其他队伍添加  如果是自己的，则添加自己的狗0    队伍      判断是谁的加在谁的里面
            TeamUI.i.gdBattleCatList.Remove(gameData);
            // A pet found among the player's own dogs goes back to the look list; any other pet
            // goes to the other list.
            foreach (GameData gd in DataFactory.MyUserData.dogDict.Values)
            {
                if (gd == gameData)
                {
                    TeamUI.i.gdLookCatList.Add(gameData);
                    TeamUI.i.dicLookCatList[gameData] = TeamUI.i.dicBattleCatList[gameData];
                    TeamUI.i.dicBattleCatList.Remove(gameData);
                    TeamUI.i.FreshPanel();
                    return;
                }
            }
            TeamUI.i.gdOtherCatList.Add(gameData);
            TeamUI.i.dicOtherCatList[gameData] = TeamUI.i.dicBattleCatList[gameData];
            TeamUI.i.FreshPanel();
            // In this branch the panel refreshes before the battle entry is removed from the
            // dictionary.
            TeamUI.i.dicBattleCatList.Remove(gameData);

        }
    }

    /// <summary>
    /// Raises the on click join event.
    /// </summary>
    /// <param name="item">Item.</param>
    public void OnClickJoin(TeamItem item)
    {
        // Same moves as the parameterless join, but driven by the given item's type and data. The
        // drop handlers call it with the dragged item.
        if (item.teamType == TeamInfo.TeamType.Self)
        {
            if (DataFactory.MyUserData.level < BattleDataCons.MIN_TOWER_LEVEL)
            {
                NoticeUi.iNote(LocalLang.Battle.poor_level);
                return;
            }
            // The same three-pet limit applies to dragged items.
            if (TeamUI.i.gdBattleCatList.Count > 2)
            {
                NoticeUi.iNote(LocalLang.Battle.overflow_num);
                return;
            }
            TeamUI.i.gdBattleCatList.Add(item.gameData);
            TeamUI.i.gdLookCatList.Remove(item.gameData);
            TeamUI.i.dicBattleCatList[item.gameData] = TeamUI.i.dicLookCatList[item.gameData];
            TeamUI.i.dicLookCatList.Remove(item.gameData);
            TeamUI.i.FreshPanel();
        }
        else if (item.teamType == TeamInfo.TeamType.Servant)
        {
            if (DataFactory.MyUserData.level < BattleDataCons.MIN_TOWER_LEVEL)
            {
                NoticeUi.iNote(LocalLang.Battle.poor_level);
                return;
            }
            if (TeamUI.i.gdBattleCatList.Count > 2)
            {
                NoticeUi.iNote(LocalLang.Battle.overflow_num);
                return;
            }
            TeamUI.i.gdBattleCatList.Add(item.gameData);
            TeamUI.i.gdOtherCatList.Remove(item.gameData);
            TeamUI.i.dicBattleCatList[item.gameData] = TeamUI.i.dicOtherCatList[item.gameData];
            TeamUI.i.dicOtherCatList.Remove(item.gameData);
            TeamUI.i.FreshPanel();
        }
        else if (item.teamType == TeamInfo.TeamType.OnBattle)
        {
            // The data leaves the battle list first, then is sent to the look or other list
            // depending on whether it is one of the player's own dogs.
            TeamUI.i.gdBattleCatList.Remove(item.gameData);
            foreach (GameData gd in DataFactory.MyUserData.dogDict.Values)
            {
                if (gd == item.gameData)
                {
                    TeamUI.i.gdLookCatList.Add(item.gameData);
                    TeamUI.i.dicLookCatList[item.gameData] = TeamUI.i.dicBattleCatList[item.gameData];
                    TeamUI.i.dicBattleCatList.Remove(item.gameData);
                    TeamUI.i.FreshPanel();
                    return;
                }
            }
            TeamUI.i.gdOtherCatList.Add(item.gameData);
            TeamUI.i.dicOtherCatList[item.gameData] = TeamUI.i.dicBattleCatList[item.gameData];
            TeamUI.i.FreshPanel();
            TeamUI.i.dicBattleCatList.Remove(item.gameData);
        }
    }
}

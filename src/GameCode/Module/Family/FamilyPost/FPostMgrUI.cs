/*
 * Drives the family post management screen, with a left list of posts and a right list of
 * permission entries showing which entries the selected post holds. FreshLeftUI fills the left
 * rows from FamilyPostMgr.i.postAuthoryDic, selects the first post and calls FreshRightUI.
 * FreshRightUI flags each entry of familyAuthoryList against that post's authory mask and lays out
 * the right list through InitRPanelList and AddPanelListItem. selectedObj keeps the highlighted
 * left row between clicks. Close sends every post's mask to the server, hides the screen and
 * reopens the family main page and manager screens.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FPostMgrUI : MonoBehaviour {

    /// <summary>
    /// Set in Awake, so i and OpenUI only work once the object has been active at least once;
    /// before that i is null.
    /// </summary>
    static FPostMgrUI _i;
    public Transform t_authoryListView;
    public Transform t_authoryListViewRoot;
    public UIDraggableCamera moveCamera;
    public Transform t_leftListView;
    public GameObject rightPrefab;
    public TextMesh txt_postTag;
    public TextMesh txt_title;
    public TextMesh txt_authoryTag;

    [HideInInspector]
    public GameObject selectedObj = null;
    public static FPostMgrUI i
    {
        get { return _i; }
    }

    /// <summary>
    /// Shows the screen only if it is hidden, so a repeated call does not rebuild the lists again.
    /// </summary>
    public static void OpenUI()
    {
        if (!i.isAct)
        {
            i.SetAwake(true);
        }
    }

    /// <summary>
    /// Toggles both this object and the right list root; showing also rebuilds both lists and
    /// resets the selection to the first post.
    /// </summary>
    public void SetAwake(bool isShow)
    {
        NGUITools.SetActive(gameObject, isShow);
        NGUITools.SetActive(t_authoryListViewRoot.gameObject, isShow);

        if (isShow)
        {
            FreshUI();
        }
    }

    [HideInInspector]
    public bool isAct
    {
        get { return gameObject.active; }
    }

    void Awake()
    {
        _i = this;
    }

	// Use this for initialization
	void Start () {
        // Makes the right list root visible on the first showing, when the object was activated
        // from outside and SetAwake has not run.
        NGUITools.SetActive(t_authoryListViewRoot.gameObject, true);

        InitFont();
        FreshUI();
	}

    void InitFont()
    {

        txt_postTag.font = Global.i.nFont;
        txt_postTag.renderer.material = Global.i.nFontMat;
        txt_postTag.text = LocalLang.FAMILY_POST;


        txt_authoryTag.font = Global.i.nFont;
        txt_authoryTag.renderer.material = Global.i.nFontMat;
        txt_authoryTag.text = LocalLang.FAMILY_AUTHORY;


        txt_title.font = Global.i.nFont;
        txt_title.renderer.material = Global.i.nFontMat;
        txt_title.text = LocalLang.FAMILY_POSTMRG;
    }

    public void FreshUI()
    {
        FreshLeftUI();
    }

    public void FreshLeftUI()
    {
        // Each left row is matched to the post keyed 100 + its index, so row 0 shows post 100 and
        // row 1 shows post 101; the dictionary needs a key for every row or the lookup throws
        // KeyNotFoundException.
        for (int i = 0; i < t_leftListView.GetChildCount() ; i++)
        {
            Transform t = t_leftListView.GetChild(i);
            FPLItemEvent item = t.GetComponent<FPLItemEvent>();
            item.InitUI(FamilyPostMgr.i.postAuthoryDic[100 + i]);
            // After every refresh the first row becomes the selection, and only it drives the
            // right list.
            if (i == 0)
            {
                item.Selected(true);
                selectedObj = t.gameObject;
                FreshRightUI(item.data.postId);
            }
            else
            {
                item.Selected(false);
            }
            
        }
    }

    public void FreshRightUI( int postId)
    {
        // postId must be a key of postAuthoryDic.
        FamilyPostAuthory postAuth = FamilyPostMgr.i.postAuthoryDic[postId];
        int authory = postAuth.authory;

        for (int i = 0; i < FamilyPostMgr.i.familyAuthoryList.Count ; i++)
        {
            FamilyAuthory item = FamilyPostMgr.i.familyAuthoryList[i];
            // Entry ids are tested as bit flags: with authory 6 (binary 110), an entry with id 4
            // gives 4 & 6 = 4 and is marked held, while id 1 gives 0 and is not.
            if ((item.id & authory) != 0)
            {
                item.isHave = true;
            }
            else
            {
                item.isHave = false;
            }
        }

        // isHave is written onto the shared FamilyAuthory objects, so any other reader of
        // familyAuthoryList sees the flags of the post shown last.
        InitRPanelList(FamilyPostMgr.i.familyAuthoryList, t_authoryListView);
    }

    /// <summary>
    /// Handler for the left rows, called with the clicked row's GameObject; the right list is
    /// rebuilt for that row's post.
    /// </summary>
    void ClickLeftItem(GameObject obj)
    {
        FPLItemEvent preSelect = null;
        if (selectedObj != null)
        {
            preSelect = selectedObj.GetComponent<FPLItemEvent>();
            preSelect.Selected(false);
        }

        preSelect = obj.GetComponent<FPLItemEvent>();
        preSelect.Selected(true);
        selectedObj = obj;

        FreshRightUI(preSelect.data.postId);
    }

    void InitRPanelList(List<FamilyAuthory> s, Transform listviewParent)
    {
        // With no data every row is hidden and moved to the origin, and the grid, spring and
        // camera are left as they were.
        if (s == null || s.Count == 0)
        {
            for (int i = 0; i < listviewParent.GetChildCount(); i++)
            {
                NGUITools.SetActive(listviewParent.GetChild(i).gameObject, false);
                listviewParent.GetChild(i).localPosition = Vector3.zero;
            }
            return;
        }


        // Existing children are reused in order; the count is taken before any new rows are
        // instantiated, so the hiding loop below only covers old rows.
        int itemCount = listviewParent.GetChildCount();
        for (int i = 0; i < itemCount; i++)
        {
            NGUITools.SetActive(listviewParent.GetChild(i).gameObject, true);
            listviewParent.GetChild(i).localPosition = Vector3.zero;
        }

        int listCount = s.Count;

        for (int i = 0; i < listCount; i++)
        {
            Transform t = null;
            if (i >= itemCount)
            {
                t = null;
                AddPanelListItem(null, s[i], listviewParent);
            }
            else
            {
                t = listviewParent.GetChild(i);
                AddPanelListItem(t.gameObject, s[i], listviewParent);
            }
        }

        // Rows beyond the data length are hidden rather than destroyed, so they can be reused on
        // the next call.
        for (int i = listCount; i < itemCount ; i++)
        {
            NGUITools.SetActive(listviewParent.GetChild(i).gameObject, false);
        }

        // Reposition lays out rows that were all placed at zero; disabling SpringPosition and
        // zeroing the drag camera stop any running scroll motion and return the view to its start
        // position.
        listviewParent.GetComponent<UIGrid>().Reposition();

        SpringPosition sp = listviewParent.GetComponent<SpringPosition>();

        if (sp != null)
            sp.enabled = false;

        moveCamera.transform.localPosition = Vector3.zero;
    }

    /// <summary>
    /// When item is null a row is created from rightPrefab on the parent's layer with an identity
    /// local transform. Either way the row then gets the drag camera, so dragging it scrolls the
    /// list, and its data; the prefab must carry UIDragCamera and FPRItemEvent.
    /// </summary>
    void AddPanelListItem(GameObject item, FamilyAuthory data, Transform t)
    {
        if (item == null)
        {

            item = Instantiate(rightPrefab) as GameObject;
            item.layer = t.gameObject.layer;
            item.transform.parent = t;
            item.transform.localScale = Vector3.one;
            item.transform.localPosition = Vector3.zero;
            item.transform.localEulerAngles = Vector3.zero;
           

        }
        item.transform.localScale = Vector3.one;
        item.GetComponent<UIDragCamera>().draggableCamera = moveCamera;
        FPRItemEvent subItem = item.GetComponent<FPRItemEvent>();
        subItem.data = data;
        subItem.InitUI();
    }




    /// <summary>
    /// Posts every entry of postAuthoryDic, with its name Base64-encoded, as a JSON string under
    /// familyPostData together with the family id and name. The send happens on every close,
    /// whether or not anything changed.
    /// </summary>
    void Close()
    {
        ArrayList authoryUpdateList = new ArrayList();
        foreach (KeyValuePair<int, FamilyPostAuthory> kv in FamilyPostMgr.i.postAuthoryDic)
        {
            Hashtable post = new Hashtable();
            post.Add("post", kv.Value.postId);
            post.Add("post_name", CommonUtils.Base64Encode(kv.Value.postName));
            post.Add("post_limit", kv.Value.authory);
            authoryUpdateList.Add(post);
        }

        Hashtable dataJson = new Hashtable();
        dataJson.Add("familyPostData", authoryUpdateList);

        GameUtils.SendMsg("familypost", "4", new object[] { "id", DataFactory.MyUserData.family_id, "name", FamilyMgr.i.self_familyInfo.f_name,
            "familyPostData", JSONObject.ToString(dataJson)});

       

        SetAwake(false);

        FMainPageUI.OpenUI();
        FamilyMgrUI.OpenUI();
    }

    /// <summary>
    /// Enables or disables the box on every right row, including rows that are currently hidden.
    /// </summary>
    public void FreshRightClick(bool isActive)
    {
        int itemCount = t_authoryListView.childCount;
        for (int i = 0; i < itemCount; i++)
        {
            Transform t = t_authoryListView.GetChild(i);
            FPRItemEvent subItem = t.GetComponent<FPRItemEvent>();
            subItem.SetBoxActive(isActive);
        }
    }
}

/*
 * Shows the family member list in pages of four rows, reusing the same row objects under
 * t_itemParent on every page. FreshUI computes the page count from FamilyMembersMgr's
 * officialSize, resets to page 1 and fills the rows. The page handlers step currentPage and refill
 * the rows, and ClickItem keeps one row selected at a time. Rows take members from the list stored
 * under key 105, and slots past the last member get null data so they render blank.
 */
using UnityEngine;

public class FMemberLookUI : MonoBehaviour {
    public const int OnePageSize = 4;

    /// <summary>
    /// Assigned in Awake; OpenUI and the static accessor depend on Awake having run.
    /// </summary>
    private static FMemberLookUI _i;
    public static FMemberLookUI i
    {
        get
        {
            return _i;
        }
    }

    /// <summary>
    /// Acts only when the panel is inactive, so calling it on an open panel does not reset its
    /// page.
    /// </summary>
    public static void OpenUI()
    {
        if (!i.isAct)
        {
            i.SetAwake(true);
        }
    }

    [HideInInspector]
    public bool isAct
    {
        get
        {
            return gameObject.active;
        }
    }

    public Transform t_lastPage;

    public Transform t_nextPage;

    public TextMesh txt_showPages;

    public TextMesh txt_title;

    public Transform t_itemParent;

    /// <summary>
    /// currentPage is 1-based, or 0 when there are no members; pageSize holds the page count.
    /// </summary>
    private int currentPage;
    private int pageSize;
    /// <summary>
    /// Row whose visit button is currently shown; it is cleared whenever the page changes.
    /// </summary>
    [HideInInspector]
    public GameObject selected;

    void Awake()
    {
        _i = this;
    }

    void Start()
    {
        InitFont();
        FreshUI();
    }

    void InitFont()
    {
        txt_showPages.font = Global.i.nFont;
        txt_showPages.renderer.material = Global.i.nFontMat;
        txt_title.font = Global.i.nFont;
        txt_title.renderer.material = Global.i.nFontMat;
        txt_title.text = LocalLang.FAMILY_MEMLOOK;
    }

    /// <summary>
    /// Showing always refreshes back to page 1, while hiding only deactivates.
    /// </summary>
    public void SetAwake(bool isShow)
    {
        NGUITools.SetActive(gameObject, isShow);
        if (isShow)
        {
            FreshUI();
        }
    }

    public void FreshUI()
    {        
        currentPage = 1;
        // Ceiling division by four: officialSize 9 gives off 1 and pageSize 2 + 1 = 3, while 8
        // gives off 0 and pageSize 2. With no members both counters are 0 and the label reads 0/0.
        int off = (int)(FamilyMembersMgr.i.officialSize % 4);
        pageSize = (off == 0) ? (int)(FamilyMembersMgr.i.officialSize / 4) : (int)(FamilyMembersMgr.i.officialSize / 4) + 1;
        if (pageSize == 0)
        {
            currentPage = 0;
        }
        txt_showPages.text = currentPage + "/" + pageSize;
        SetPageData();        
    }

    /// <summary>
    /// Does nothing on the last page. Otherwise it drops the selection, since refilling calls
    /// InitUI, which hides every visit button.
    /// </summary>
    void ShowNextPage()
    {
        if (currentPage >= pageSize)
        {
            return;
        }
        currentPage = currentPage + 1;
        txt_showPages.text = currentPage + "/" + pageSize;
        selected = null;
        SetPageData();
    }

    void ShowLastPage()
    {
        if (currentPage <= 1)
        {
            return;
        }
        currentPage = currentPage - 1;
        txt_showPages.text = currentPage + "/" + pageSize;

        for (int i = 0; i < t_itemParent.childCount; ++i)
        {
            NGUITools.SetActive(t_itemParent.GetChild(i).gameObject, true);
        }

        selected = null;
        SetPageData();
    }

    void SetPageData()
    {

        // With no members every slot is blanked, and the method returns before the member list is
        // read.
        if (pageSize == 0)
        {
            for (int j = 0; j < t_itemParent.childCount; ++j)
            {
                Transform o = t_itemParent.GetChild(j);
                FMItemEvent item = o.GetComponent<FMItemEvent>();
                item.data = null;
                item.index = j%2;
                item.InitUI();
            }
            return;
        }

        for (int i = 0; i < t_itemParent.childCount; ++i)
        {
            NGUITools.SetActive(t_itemParent.GetChild(i).gameObject, true);
        }
        // Index of the page's first member, e.g. page 3 starts at 8.
        int start = (currentPage - 1)*4;
        int num = 0;
        // Pages before the last are full, so child slot j gets member start + j.
        if (pageSize != currentPage)
        {
            for (int j = 0; j < t_itemParent.childCount; ++j)
            {
                Transform o = t_itemParent.GetChild(j);
                FMItemEvent item = o.GetComponent<FMItemEvent>();
                item.data = FamilyMembersMgr.i.currentListDic[105][start + j];
                item.index = j%2;
                item.InitUI();
            }
        }
        else
        {
            // On the last page only the remaining members fill slots: officialSize 9 with start 8
            // gives num 1, so slot 0 gets member 8 and the rest get null data.
            num = FamilyMembersMgr.i.officialSize - start;
            for (int j = 0; j < num; ++j)
            {
                Transform o = t_itemParent.GetChild(j);
                FMItemEvent item = o.GetComponent<FMItemEvent>();
                item.data = FamilyMembersMgr.i.currentListDic[105][start + j];
                item.index = j%2;
                item.InitUI();
            }

            for (int j = num; j < t_itemParent.childCount; ++j)
            {
                Transform o = t_itemParent.GetChild(j);
                FMItemEvent item = o.GetComponent<FMItemEvent>();
                item.data = null;
                item.index = j%2;
                item.InitUI();
            }
        }
    }

    /// <summary>
    /// Hides this panel and reopens the family main page.
    /// </summary>
    void Close()
    {
        SetAwake(false);
        FMainPageUI.OpenUI();
    }

    /// <summary>
    /// Clicking the already selected row or an empty row changes nothing. Otherwise the new row's
    /// visit button is shown before the old row's button is hidden.
    /// </summary>
    void ClickItem(GameObject obj)
    {
        if (obj == selected)
        {
            return;
        }
        FMItemEvent item = null;
        item = obj.GetComponent<FMItemEvent>();
        if (item.data == null)
        {
            return;
        }
        item.Selected(true);
        if (selected != null)
        {
            item = selected.GetComponent<FMItemEvent>();
            item.Selected(false);
        }
        selected = obj;
    }
}

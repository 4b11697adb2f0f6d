/*
 * Shows two scrolling lists of GameData from StorageMgr.i.fDogListDic, key 1 on the left and key 0
 * on the right, each with a count/limit caption. Awake publishes the instance through the static
 * i, Start fills both lists, and SetAwake(true) refills them on every show. List items are pooled
 * children of each list transform. They are reused, topped up from prefab or hidden, and wired to
 * call ClickLeftItem or ClickRightItem back on this object.
 */
using UnityEngine;
using System.Collections.Generic;

public class FStorageUI : MonoBehaviour {

    public Transform t_listViewRoot;
    public Transform t_leftListView;
    public Transform t_rightListView;

	// Use this for initialization
	void Start () {
        NGUITools.SetActive(t_listViewRoot.gameObject, true);
        InitFont();
        FreshUI();
    }
    #region Left
    private GameObject leftSelected;
    public UIDraggableCamera leftMoveCamera;
    public TextMesh leftCapText;
    private void FreshLeftCapTxt()
    {
        // Reads as the label, a colon, then the left count over storageMaxDogs[200]; 4 entries
        // against a limit of 10 shows 4/10.
        leftCapText.text = LocalLang.STORAGE_CAP + ":" + StorageMgr.i.fDogListDic[1].Count + "/" + StorageMgr.i.storageMaxDogs[200];
    }
    #endregion
    #region Right
    private GameObject rightSelected;
    public UIDraggableCamera rightMoveCamera;
    public TextMesh rightCapText;
    private void FreshRightCapTxt()
    {
        rightCapText.text = LocalLang.CARRY_NUM + ":" + StorageMgr.i.fDogListDic[0].Count + "/" + DataFactory.MyUserData.liveDogCnt;
     }
    #endregion

    /// <summary>
    /// Only one item per side stays selected: the previous one is cleared before the clicked one is
    /// marked. ClickLeftItem does the same for the left list.
    /// </summary>
    public void ClickRightItem(GameObject obj)
    {
	    FStorageItemEvent itemEvent = null;
	    if (rightSelected != null)
	    {
	        itemEvent = rightSelected.GetComponent<FStorageItemEvent>();
	        itemEvent.Selected(false);
	    }

	    itemEvent = obj.GetComponent<FStorageItemEvent>();
	    itemEvent.Selected(true);
        rightSelected = obj;


	}
    public void ClickLeftItem(GameObject obj)
    {
        FStorageItemEvent itemEvent = null;
        if (leftSelected != null)
        {
            itemEvent = leftSelected.GetComponent<FStorageItemEvent>();
            itemEvent.Selected(false);
        }

        itemEvent = obj.GetComponent<FStorageItemEvent>();
        itemEvent.Selected(true);
        leftSelected = obj;
    }

    public GameObject prefab;

    private void FreshUI()
    {
        FreshLeftUI();
        FreshRightUI();
    }
    public void FreshLeftUI()
    {
        InitPanelList(StorageMgr.i.fDogListDic[1], t_leftListView, leftMoveCamera);
        FreshLeftCapTxt();
    }
    public void FreshRightUI()
    {
        InitPanelList(StorageMgr.i.fDogListDic[0], t_rightListView,rightMoveCamera);
        FreshRightCapTxt();
    }

    /// <summary>
    /// Unlike ClickOk, this leaves without sending anything, after restoring StorageMgr's original
    /// layer.
    /// </summary>
    private void Close()
    {
        StorageMgr.i.SetOriginalLayer();
        SetAwake(false);
        FMainPageUI.OpenUI();
    }
    /// <summary>
    /// An empty or null list hides and resets every pooled child, then returns before the grid,
    /// spring and camera steps.
    /// </summary>
    void InitPanelList(List<GameData> s, Transform listviewParent,UIDraggableCamera moveCamera)
    {
        if (s == null || s.Count == 0)
        {
            for (int i = 0; i < listviewParent.GetChildCount(); i++)
            {
                NGUITools.SetActive(listviewParent.GetChild(i).gameObject, false);

                listviewParent.GetChild(i).localPosition = Vector3.zero;
            }
            return;
        }
        // Captured first because AddPanelListItem parents new instances here and grows the child
        // count. Example: 3 children and 5 items reuse 3 and create 2; 5 children and 2 items fill
        // 2 and hide 3.
        int maxChildCount = listviewParent.GetChildCount();
        for (int i = 0; i < maxChildCount; i++)
        {
             NGUITools.SetActive(listviewParent.GetChild(i).gameObject,true);
            listviewParent.GetChild(i).localPosition = Vector3.zero;
        }

        int count = s.Count;
        for (int i = 0; i < count; i++)
        {
            Transform child = null;
            if (i >= maxChildCount)
            {
                child = null;
                AddPanelListItem(null, s[i], listviewParent);
            }
            else
            {
                child = listviewParent.GetChild(i);
                AddPanelListItem(child.gameObject, s[i], listviewParent);
            }
        }
        for (int i = count; i < maxChildCount; i++)
        {
            NGUITools.SetActive(listviewParent.GetChild(i).gameObject,false);

        }
        // Disabling the spring and zeroing the drag camera resets the view over the freshly
        // laid-out grid.
        listviewParent.GetComponent<UIGrid>().Reposition();
        SpringPosition spring = listviewParent.GetComponent<SpringPosition>();
        if (spring != null)
        {
            spring.enabled = false;
        }

        moveCamera.transform.localPosition = Vector3.zero;
    }
    /// <summary>
    /// A null item means the pool ran short, so a prefab instance is made under t. The side is
    /// chosen by comparing t with the two list roots. The left list gets state 1 and ClickLeftItem,
    /// the right list gets state 0 and ClickRightItem, and then InitUI draws the data.
    /// </summary>
    void AddPanelListItem(GameObject item, GameData data,Transform t)
    {
        if (item == null)
        {
            item = Instantiate(prefab) as GameObject;
            item.transform.parent = t;
            item.transform.localScale = Vector3.one;
            item.transform.localPosition = Vector3.zero;
            item.transform.localEulerAngles = Vector3.zero;
        }
        item.transform.localScale = Vector3.one;

        SetLayer(item, t.gameObject.layer);

        UIButtonMessage uiButoonMessage = item.GetComponent<UIButtonMessage>();
        uiButoonMessage.target = gameObject;

        UIDragCamera dragCamera = item.GetComponent<UIDragCamera>();

        FStorageItemEvent itemEvent = item.GetComponent<FStorageItemEvent>();
        itemEvent.data = data;

        if (t == t_leftListView)
        {
            dragCamera.draggableCamera = leftMoveCamera;
            uiButoonMessage.functionName = "ClickLeftItem";
            itemEvent.state = 1;
        }
        else if(t == t_rightListView)
        {
            dragCamera.draggableCamera = rightMoveCamera;
            uiButoonMessage.functionName = "ClickRightItem";
            itemEvent.state = 0;
        }
        itemEvent.InitUI();
    }

    private void ClickOk()
    {
        // Refused with an alert when storageDic[1] and storageDic[2] are both empty. Otherwise
        // DogMgr's GcIAllDog then BldIAllDog run, StorageMgr sends with true, and the main page
        // reopens.
        if (StorageMgr.i.storageDic[1].Count + StorageMgr.i.storageDic[2].Count == 0)
        {
            TipDlg.i.AlertMsg(LocalLang.CommConst.STR_PROMPT, LocalLang.STORAGE_ONLY_ONE, LocalLang.OK);
            return;
        }

        int deleteCount = StorageMgr.i.fDogListDic[1].Count - StorageMgr.i.storageMaxDogs[200];
        DogMgr.i.GcIAllDog();
        DogMgr.i.BldIAllDog();
        StorageMgr.i.SendMsg(true);
        SetAwake(false);
        FMainPageUI.OpenUI();
    }

    public void SetLayer(GameObject item, int layer)
    {
        item.layer = layer;
        for (int i = 0; i < item.transform.childCount; i++)
        {
            SetLayer(item.transform.GetChild(i).gameObject, layer);
        }
    }

    #region 显示
    private static FStorageUI _i;
    public static FStorageUI i
    {
        get
        {
            return _i;
        }
    }

    public static void OpenUI()
    {
        // Needs Awake to have set i first; does nothing when the object is already active.
        if (!i.isAct)
        {
            i.SetAwake(true);
        }
    }
    [HideInInspector]
    public bool isAct { get { return gameObject.active; } }

    public void SetAwake(bool isShow)
    {
        // The list root is toggled with this object so both hide and show together, and showing
        // also refreshes both lists and captions.
        NGUITools.SetActive(gameObject, isShow);

        NGUITools.SetActive(t_listViewRoot.gameObject, isShow);

        if (isShow)
        {
            FreshUI();
        }
    }
    #endregion 显示
   
    public TextMesh txt_title;
    void Awake()
    {
        _i = this;
    }

    void InitFont()
    {
        txt_title.font = Global.i.btnFont;
        txt_title.renderer.material = Global.i.btnMat;

        txt_title.text = LocalLang.FAMILY_STORAGE;


        leftCapText.font = Global.i.nFont;
        leftCapText.renderer.material = Global.i.nFontMat;

        rightCapText.font = Global.i.nFont;
        rightCapText.renderer.material = Global.i.nFontMat;
    }
}

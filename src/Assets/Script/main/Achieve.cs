/*
 * Shows the achievement list as a scrollable grid of rows, one row per tier of each achievement.
 * OpenUI either loads the "Achieve" level, whose Awake registers the singleton under Global, or
 * reactivates an existing hidden instance. Start and SetAwake(true) call FreshUI, which walks the
 * achievement ids from 1 to the count and has InitItem create and fill a row for each tier.
 * Progress comes from the owner's data, or from the visited user's when not in the player's own
 * room. OnClose hides the panel, destroys it with its grid, clears the singleton and reactivates
 * RMenuUi.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 成就
/// </summary>
public class Achieve : MonoBehaviour {
    /// <summary>
    /// Set in Awake and cleared in GC, so a null value tells OpenUI that the level must be loaded
    /// again.
    /// </summary>
    private static Achieve _i;
    public TextMesh txt_title;

    public Transform trans_grid;
    public GameObject gameO_item;

	public Texture2D bgCupKing;
	public Texture2D bgCupSliver;
	public Texture2D bgCupCopper;
	public Texture2D bgCupNone;

	public UIDraggableCamera moveCamera;
	
	private static ResCallback qb;
	public static Achieve i
	{
		get{return _i;}
	}
	
	[HideInInspector]
	public bool isAct
	{
		get{
			return gameObject.active;
		}
	}


	public static void OpenUI()
	{
		if(i == null)
		{
			// With no live instance the prefab is fetched first, and the level is loaded only from
			// the callback.
			Store.i.GetLevelObject("level/Achieve", delegate(string path, object obj, object param) 
			{
				Native.i.LoadLv("Achieve");
			}, null);
		}
		else if(!i.isAct)
		{
			i.SetAwake(true);
		}
	}
	
	public void SetAwake(bool isAwake)
	{
		NGUITools.SetActive(this.gameObject, isAwake);
		// The grid is shown, hidden and destroyed separately from this object, so its state is
		// kept in step with the panel's.
		NGUITools.SetActive(this.trans_grid.gameObject, isAwake);
		if(isAwake)
		{
			FreshUI();
		}
	}
	void Awake()
	{
		Store.i.UnLoadLevelObject("Achieve");
		_i = this;
		transform.parent = Global.i.transform;
	}
	
	/// <summary>
	/// 刷新界面
	/// </summary>
	private void FreshUI()
	{
		txt_title.text = LocalLang.RMenuUi.tip_achi;
		int count = AchieveManager.propDict.Count;
		// Achievement ids start at 1, so a count of 3 builds rows for ids 1, 2 and 3.
		for(int i = 0;i < count;i ++)
		{
			InitItem(i+1);
		}

		// Any running spring is stopped and the camera is reset to the origin, so a reopened list
		// starts at the top.
		SpringPosition sp = moveCamera.GetComponent<SpringPosition>();
		if(sp != null)
		{
			sp.enabled = false;
		}
		this.trans_grid.GetComponent<UIGrid>().Reposition();
		this.trans_grid.GetComponent<UIGrid>().repositionNow = true;
		this.moveCamera.transform.localPosition = Vector3.zero;
	}
	//添加单个item
	private void InitItem(int index)
	{
		string userId = DataFactory.MyUserId;
		// When visiting another room, that user's achievement data is shown instead of the
		// owner's.
		if(!Global.i.IsMyRoom)
			userId = DataFactory.VisitUserId;
        AchieveData data = DataFactory.GetData<AchieveData>(userId);

		AchieveProp prop = AchieveManager.GetAchieveProp(index);
		string targetId = prop.id;
		List<AchieveItem> aitemlist = prop.GetAchieveItemList();

        int curVal = data.GetTargetVal(targetId);
		
		string bgSpriteName = GetBgSpriteName(index);
		
		// All tiers of one achievement share its current value and its background colour.
		foreach(AchieveItem aitem in aitemlist)
        {
            GameObject obj = CreateItem();
            AchieveArrItem aai = obj.GetComponent<AchieveArrItem>();
			
			if(aai != null)
			{
				string txt_name = string.Empty;
				string txt_progress = string.Empty;
				string txt_desc = string.Empty;
				
				txt_name = aitem.Name;    
				// The tier value fills the format slot in prop.content, and the result is passed
				// to Tool.BreakLine with 42.
				txt_desc = Tool.BreakLine(LocalLang.AchieveConst.ACHIEVE_TARGET + string.Format(prop.content,aitem.Val), 42);
				
				// For a tier of 10 with curVal 4, the text is PROCESS_PREFIX followed by "4/10",
				// and from curVal 10 up it is PROCESS_COMPLETE.
				if(aitem.Val <= curVal)
				{
					txt_progress = LocalLang.AchieveConst.PROCESS_COMPLETE;
				}
				else
				{
					txt_progress = LocalLang.AchieveConst.PROCESS_PREFIX + curVal + "/" + aitem.Val;
				}
				aai.FreshData(index, bgSpriteName, GetIconByLv(aitem, curVal), txt_name, txt_progress, txt_desc);
			}
		}
	}

	private string GetBgSpriteName(int index)
	{
		// Backgrounds alternate by achievement id: id 2 gets "itembg2" and id 3 gets "itembg".
		return index%2==0 ?"itembg2":"itembg";
	}
	
	/// <summary>
	/// 创建一行数据
	/// </summary>
	private GameObject CreateItem()
	{		
		GameObject obj = GameObject.Instantiate(gameO_item) as GameObject;
		obj.layer = trans_grid.gameObject.layer;
		obj.transform.parent = trans_grid;
		obj.transform.localScale = Vector3.one;
		obj.transform.localPosition = Vector3.zero;
		obj.transform.localEulerAngles = Vector3.zero;

		// Each row forwards drags to the list camera, so the list can be scrolled by dragging any
		// row.
		obj.GetComponent<UIDragCamera>().draggableCamera = moveCamera;
		
		return obj;
	}
	
	private void Start()
	{
		InitFont();
		SetAwake(true);
	}

	public Texture2D GetIconByLv(AchieveItem nowItem, int achieveValue)
	{
		Texture2D icon = bgCupNone;
		if (nowItem == null)
			return icon;

		// An unreached tier keeps the empty cup, and a reached one shows its award icon or a cup
		// by level.
		if(achieveValue >= nowItem.Val)
		{
			if (nowItem.HasAward())
			{
				icon = null;
				// If the callback has not set the icon by the time the request returns, the cup
				// for the tier's level is used.
				Store.i.GetIconTt(nowItem.awardId, delegate(string path, object obj, object param1) {
					icon = obj as Texture2D;
				}, null);
				if (icon == null)
					icon =  GetIconByLv(nowItem.lvl);
			}
			else
			{
				icon =  GetIconByLv(nowItem.lvl);
			}
		}
		return icon;
	}

	private Texture2D GetIconByLv(int lv)
	{
		Texture2D icon = bgCupNone;
		// Levels 1, 2 and 3 map to the copper, silver and king cups; 0 and any other value map to
		// the empty cup.
		switch(lv)
		{
		case 0:
			icon = bgCupNone;
			break;
		case 1:
			icon = bgCupCopper;
			break;
		case 2:
			icon = bgCupSliver;
			break;
		case 3:
			icon = bgCupKing;
			break;
		default:
			icon = bgCupNone;
			break;
		}
		return icon;
	}
	
	private void Update()
	{

	}
	
	#region Function Button
	private void InitFont()
	{                        
		Tool.InitBtnTextMesh(txt_title, null);
	}

	private void Up()
	{
		// Each scroll button simulates a press, drag and release on the camera: 50 units for a
		// small step and 390 for a large one, with the sign giving the direction.
		moveCamera.Press(true);	
		moveCamera.Drag(new Vector2(0f, -50f));
		moveCamera.Press(false);	
	}

	private void UpUp()
	{
		moveCamera.Press(true);	
		moveCamera.Drag(new Vector2(0f, -390f));
		moveCamera.Press(false);	
	}

	private void Down()
	{
		moveCamera.Press(true);	
		moveCamera.Drag(new Vector2(0f, 50f));
		moveCamera.Press(false);	
	}

	private void DownDown()
	{
		moveCamera.Press(true);	
		moveCamera.Drag(new Vector2(0f, 390f));
		moveCamera.Press(false);	
	}
	private void OnClose()
	{
		SetAwake(false);
        GC();
    }

	public void GC()
	{
		if(RMenuUi.i != null)
			RMenuUi.i.isAct = true;
		Object.Destroy(this.gameObject);
		Object.Destroy(this.trans_grid.gameObject);
		_i = null;
	}
	#endregion
}

/*
 * Shows one task's detail. SetTaskPropData stores the task, chooses the background and flag
 * sprites by type and then calls ShowTask. ShowTask fills the title and content, then places each
 * reward (coin, then exp, then RMB, then item icons) in the next world-position slot. Awake caches
 * the slot positions from awardsObj, and Start caches the reward icon and title positions, which
 * ShowTask reads, so Start must run before ShowTask. Back returns to the TaskUI list, and exit
 * hands off to TaskUI.GC.
 */
using UnityEngine;
using System.Collections.Generic;

public class TaskInfo : MonoBehaviour {
	public TextMesh m_txtTitle;
	public TextMesh m_txtContent;
	public TextMesh m_txtAwardTitle;
    public GameObject m_iconAward;

	
	public UISprite m_spriteCoin;
	public TextMesh m_txtCoin;
	public UISprite m_spriteExp;
	public TextMesh m_txtExp;
	public UISprite m_spriteBone;
	public TextMesh m_txtBone;
	
	public Transform m_imgParent;
	
	public GameObject m_btnBack;
	
	public GameObject m_parent;
	
	private TaskProp m_curTask;
	
	public UISprite m_spriteBg1;
	public UISprite m_spriteTaskFlag;
	
	private static TaskInfo _i;
	public static TaskInfo i { get { return _i; } }
	
    private List<Vector3> awardsTitleGoPos;
	 public GameObject[] awardsObj;
     private Vector3[] awardsPos;
	void Awake () {
		_i = this;

        // awardsPos holds one slot per awardsObj entry, stored as world positions.
        int cnt = awardsObj.Length;
        awardsPos = new Vector3[cnt];
        for (int i = 0; i < cnt; ++i)
        {
            awardsPos[i] = awardsObj[i].transform.position;
        }
	}

	// Use this for initialization
	void Start () {
        awardsTitleGoPos = new List<Vector3>(2);
        awardsTitleGoPos.Add(m_iconAward.gameObject.transform.position);
        awardsTitleGoPos.Add(m_txtAwardTitle.gameObject.transform.position);
	}
	
	
	public void SetTaskPropData (TaskProp taskProp) {
		m_curTask = taskProp;
		
		if (!this.m_spriteBg1.gameObject.active)
		{
			this.m_spriteBg1.gameObject.active = true;
		}
		switch (taskProp.type)
		{
		// Types 2 to 4 share the branch look, and type 9 and any unknown type both use the daily
		// look.
		case 1: // main task
			m_spriteBg1.spriteName = "MainTaskBg";
			m_spriteTaskFlag.spriteName = "MainTaskFlag";
			break;
		case 2: // rid task
		case 3:
		case 4:
			m_spriteBg1.spriteName = "BranchTaskBg";
			m_spriteTaskFlag.spriteName = "BranchTaskFlag";
			break;
		case 9: // day task
			m_spriteBg1.spriteName = "DailyTaskBg";
			m_spriteTaskFlag.spriteName = "DailyTaskFlag";
			break;
		default:
			m_spriteBg1.spriteName = "DailyTaskBg";
			m_spriteTaskFlag.spriteName = "DailyTaskFlag";
			break;
		}
		ShowTask();
	}
	
	public void ShowTask () {
        List<GameObject> awardList = new List<GameObject>(10);
		NGUITools.SetActive(this.gameObject, true);
		
		Tool.InitTextMesh(m_txtTitle, Global.i.btnFont, Global.i.btnMat, m_curTask.name);
		string content = Tool.BreakLine(m_curTask.content, 40);
		Tool.InitTextMesh(m_txtContent, Global.i.bFont, Global.i.fontOrgMat, content);
		Tool.InitTextMesh(m_txtAwardTitle, Global.i.btnFont, Global.i.btnMat, LocalLang.CommConst.STR_TASK_REWARD);

        // awardIdx is both the next free slot and, at the end, the number of rewards shown.
        int awardIdx =0;
		if (m_curTask.money > 0)
		{

			m_txtCoin.text = m_curTask.money.ToString();
			NGUITools.SetActive(m_txtCoin.gameObject, true);
			NGUITools.SetActive(m_spriteCoin.gameObject, true);
			m_spriteCoin.gameObject.transform.position = awardsPos[awardIdx];
			// The amount text sits 0.15 to the right of its icon and 0.01 below it, in world
			// units.
			m_txtCoin.gameObject.transform.position = new Vector3(awardsPos[awardIdx].x + 0.15f,awardsPos[awardIdx].y-0.01f,awardsPos[awardIdx].z);
            awardList.Add(m_spriteCoin.gameObject);
            awardList.Add(m_txtCoin.gameObject);
			++awardIdx;
		}
		else
		{
			NGUITools.SetActive(m_txtCoin.gameObject, false);
			NGUITools.SetActive(m_spriteCoin.gameObject, false);
		}
		if (m_curTask.exp > 0)
		{

			m_txtExp.text = m_curTask.exp.ToString();
			NGUITools.SetActive(m_txtExp.gameObject, true);
			NGUITools.SetActive(m_spriteExp.gameObject, true);
			m_spriteExp.gameObject.transform.position = awardsPos[awardIdx];
			m_txtExp.gameObject.transform.position = new Vector3(awardsPos[awardIdx].x + 0.15f, awardsPos[awardIdx].y - 0.01f, awardsPos[awardIdx].z);
            awardList.Add(m_spriteExp.gameObject);
            awardList.Add(m_txtExp.gameObject);
            ++awardIdx;
		}
		else
		{
			NGUITools.SetActive(m_txtExp.gameObject, false);
			NGUITools.SetActive(m_spriteExp.gameObject, false);
		}
		if (m_curTask.RMB > 0)
		{

			m_txtBone.text = m_curTask.RMB.ToString();
			NGUITools.SetActive(m_spriteBone.gameObject, true);
			NGUITools.SetActive(m_txtBone.gameObject, true);
			m_spriteBone.gameObject.transform.position = awardsPos[awardIdx];
			m_txtBone.gameObject.transform.position = new Vector3(awardsPos[awardIdx].x + 0.15f, awardsPos[awardIdx].y - 0.01f, awardsPos[awardIdx].z);
            awardList.Add(m_spriteBone.gameObject);
            awardList.Add(m_txtBone.gameObject);
            ++awardIdx;
		}
		else
		{
			NGUITools.SetActive(m_spriteBone.gameObject, false);
			NGUITools.SetActive(m_txtBone.gameObject, false);
		}

        // The goods container and its children are hidden first, and each icon is shown again only
        // once its texture has loaded.
        NGUITools.SetActive(m_parent.transform.FindChild("goods").gameObject, false);
		if (!string.IsNullOrEmpty(m_curTask.item))
		{
			string[] items = m_curTask.item.Split(',');
			if (items.Length >0)
			{
				for (int i=0;i<items.Length;i++)
				{
					if (string.IsNullOrEmpty(items[i]))
					{
						continue;
					}
					
					// Icons are looked up by item index while slots are counted only for non-empty
					// items. For example, "a,,b" puts good0 in slot 0 and good2 in slot 1.
					Transform goodT = m_parent.transform.FindChild("goods/good"+i.ToString());
					goodT.position = awardsPos[awardIdx];
                    awardList.Add(goodT.gameObject);
					UITexture imgGood = (UITexture)goodT.gameObject.GetComponent("UITexture");
					// The callback runs whenever the icon arrives, and a null texture leaves that
					// good hidden.
					Store.i.GetIconTt(items[i], (path,ret,param2) => {
						Texture2D texture = ret as Texture2D;
		            	if (texture != null)
		            	{ 
		                	imgGood.material.mainTexture = texture;
                            NGUITools.SetActive(goodT.gameObject, true);
							
		            	}
					},null);
                    ++ awardIdx;
				}
			}
		}

        // With three or fewer rewards, the title, the icon and every placed reward move down by
        // 0.15 from their current positions.
        if (awardIdx <= 3)
        {
            m_iconAward.transform.position = new Vector3(awardsTitleGoPos[0].x, awardsTitleGoPos[0].y - 0.15f, awardsTitleGoPos[0].z);
            m_txtAwardTitle.gameObject.transform.position = new Vector3(awardsTitleGoPos[1].x, awardsTitleGoPos[1].y - 0.15f, awardsTitleGoPos[1].z);

            for (int i = 0; i < awardList.Count; ++i )
             {
                 awardList[i].transform.position = new Vector3(awardList[i].transform.position.x, awardList[i].transform.position.y - 0.15f, awardList[i].transform.position.z);
             }
        }

        if (awardIdx <= 0)
        {
            // With no rewards at all, the reward title and icon are hidden.
            m_txtAwardTitle.transform.gameObject.active = false;
            m_iconAward.active = false;
        }
    }
	
	/// <summary>
	/// Keeps the panel active but hides the content's parent object.
	/// </summary>
	public void HideTask () {
		NGUITools.SetActive(this.gameObject, true);
		NGUITools.SetActive(this.m_txtContent.transform.parent.gameObject, false);
	}
	void OnClickBack () {
		NGUITools.SetActive(this.gameObject, true);
		// Hiding m_parent and showing the list view, along with clearing the flag, returns TaskUI
		// to its list state.
		NGUITools.SetActive(m_parent, false);
		NGUITools.SetActive(TaskUI.i.m_listView, true);
		
		TaskUI.m_bIsShowTaskDetail = false;
	}
	
	void OnClickExit () {
		TaskUI.i.GC();
	}
	
	
}

/*
 * Shows one row of the task list. SetTaskProp stores the task, chooses sprites by type, sets the
 * title and a shortened content and activates the row. OnSelectItem sets TaskUI's detail flag and
 * passes the stored task to TaskUI.SetSelectItem.
 */
using UnityEngine;

public class TaskItem : MonoBehaviour {
	// 内容最大长度
	public const int CONTENT_LENGTH = 20;
	
	private TaskProp m_taskProp;
	
	public TextMesh m_txtTitle;
	public TextMesh m_txtContent;
	
	public UISprite m_TaskItemBg;
	public UISprite m_TaskItemFlag;
	
	public int m_nIndex;
	
	public void SetTaskProp (TaskProp prop) {
		m_taskProp = prop;
		
		switch (prop.type)
		{
		case 1: // main task
			m_TaskItemBg.spriteName = "MainTaskItemBg";
			m_TaskItemFlag.spriteName = "MainTaskFlag";
			break;
		case 2: // rid task
		case 3:
		case 4:
			m_TaskItemBg.spriteName = "BranchTaskItemBg";
			m_TaskItemFlag.spriteName = "BranchTaskFlag";
			break;
		case 9: // day task
			m_TaskItemBg.spriteName = "DailyTaskItemBg";
			m_TaskItemFlag.spriteName = "DailyTaskFlag";
			break;
		default:
			m_TaskItemBg.spriteName = "DailyTaskItemBg";
			m_TaskItemFlag.spriteName = "DailyTaskFlag";
			break;
		}
		
		m_txtTitle.text = prop.name;
		
		string _content = prop.content;
		
		// Content longer than 20 characters becomes its first 18 characters plus "...", so a
		// 25-character text ends up 21 characters long.
		if (prop.content.Length > CONTENT_LENGTH)
		{
			_content = prop.content.Substring(0,18) + "...";
		}
		
		m_txtContent.text = _content;
		
		NGUITools.SetActive(this.gameObject, true);
	}
	
	public TaskProp GetTaskProp () {
		return m_taskProp;
	}
	
	public void OnSelectItem () {
		TaskUI.m_bIsShowTaskDetail = true;
		TaskUI.i.SetSelectItem(m_taskProp);
	}
	
	
}

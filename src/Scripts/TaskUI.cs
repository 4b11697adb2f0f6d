/*
 * Shows the player's task list as one cloned row per task under a drag-scrolled parent, and
 * switches to a detail panel when a row is chosen. OpenUI loads the TaskUI scene the first time;
 * Awake then stores the instance in the static accessor and parents it under Global, and Start
 * fills the list from TaskManager. Choosing a row hides the list and raises the static detail
 * flag, which Update mirrors onto the TaskInfo background every frame. Exiting destroys the whole
 * object, so the next OpenUI loads the scene again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TaskUI : MonoBehaviour
{
    private static TaskUI _i;
    public static TaskUI i { get { return _i; } }

    public GameObject m_taskItemPrefab;
    public UIDraggableCamera m_camera;
    public Transform m_itemParent;
    public GameObject m_listView;
    public TaskInfo m_taskInfoUI;
    public TextMesh m_txtTitle;

    public static bool m_bIsShowTaskDetail = false;

    public static void OpenUI()
    {
        // Unity's overloaded equality makes a destroyed instance compare equal to null, so after
        // GC this branch reloads the scene instead of reusing the old object.
        if (i == null)
        {
            Application.LoadLevelAdditive("TaskUI");
        }
        else
        {
            i.SetShow(true);
        }
    }

    void Awake()
    {
        _i = this;

        _i.transform.parent = Global.i.transform;
    }

	void Start () {
        m_taskInfoUI.HideTask();
        Tool.InitTextMesh(m_txtTitle, Global.i.btnFont, Global.i.btnMat, LocalLang.CommConst.STR_TASK);
        this.InitTaskData(TaskManager.GetTaskList());

        // The flag is static and outlives a destroyed instance, so a fresh load clears it and
        // starts on the list view.
        m_bIsShowTaskDetail = false;

	}

    //初始化显示的task
    public void InitTaskData(SortedList<string, TaskData> sortList)
    {
        // An empty or missing list returns before clearing, so any rows already shown stay in
        // place.
        if (sortList == null || sortList.Count == 0) return;

        List<TaskProp> showList = new List<TaskProp>();
        // SortedList enumerates in ascending key order, so rows appear sorted by task id string.
        foreach (KeyValuePair<string, TaskData> item in sortList)
        {
            TaskProp prop = TaskManager.GetTask(item.Key);
            showList.Add(prop);
        }

        // Destroy is deferred to the end of the frame, so childCount and the child indices stay
        // stable while this loop runs.
        for (int i = 0; i < m_itemParent.childCount; i++)
        {
            GameObject.Destroy(m_itemParent.GetChild(i).gameObject);
        }

        for (int i = 0; i < showList.Count; i++)
        {
            GameObject go = (GameObject)GameObject.Instantiate(m_taskItemPrefab);
            go.transform.parent = m_itemParent;
            // The row's name is its position in the list, the same value stored in m_nIndex below.
            go.name = i.ToString();
            go.transform.localEulerAngles = Vector3.zero;
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = new Vector3(0, 0, -1);
            go.GetComponent<UIDragCamera>().draggableCamera = m_camera;

            TaskItem item = (TaskItem)go.GetComponent("TaskItem");
            item.SetTaskProp(showList[i]);
            item.m_nIndex = i;
        }
    }

    //删除task
    public void DeleteTask(string strTaskID)
    {
        if (string.IsNullOrEmpty(strTaskID)) return;

        // Only the first row whose task id matches is removed.
        for (int i = 0; i < m_itemParent.childCount; i++)
        {
            TaskItem item = m_itemParent.GetChild(i).GetComponent<TaskItem>();
            if (item.GetTaskProp().Id == strTaskID)
            {
                GameObject.Destroy(item.gameObject);
                break;
            }
        }
    }

    void Update()
    {
        if (m_bIsShowTaskDetail)
        {
            TaskInfo.i.m_spriteBg1.transform.gameObject.active = true;
        }
        else
        {
            TaskInfo.i.m_spriteBg1.transform.gameObject.active = false;
        }
    }

    public void GC()
    {
        GameObject.Destroy(gameObject);
    }

    void OnClickExit()
    {
        this.GC();
    }

    public void SetSelectItem(TaskProp prop)
    {
        NGUITools.SetActive(m_listView, false);
        m_taskInfoUI.SetTaskPropData(prop);
        m_bIsShowTaskDetail = true;
    }

    void SetShow(bool bShow)
    {
        NGUITools.SetActive(gameObject, bShow);
    }
}

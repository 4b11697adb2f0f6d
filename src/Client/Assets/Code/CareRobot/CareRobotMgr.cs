/*
 * Runs a singleton care robot manager: it drives the robot panel and sends "acdm" command messages
 * to the server. Awake registers the instance and moves it under Global's transform. Update
 * watches timed care mode "at_4" and re-sends the timed request each time a whole care interval
 * has passed. The Send methods check machine energy before sending. The two Deal handlers apply
 * returned user and dog data to DataFactory.MyUserData and update the UI.
 */
using UnityEngine;
using System.Collections;
using System;

public class CareRobotMgr : MonoBehaviour {

    /// <summary>
    /// Assigned in Awake, so the most recently awakened instance is the one returned by i.
    /// </summary>
    private static CareRobotMgr m_instance;

    public CareRobotUI m_robotUI;

    public static CareRobotMgr i
    {
        get { return m_instance; }
    }

    public void SetAct(bool bAct)
    {
        m_robotUI.ShowPanel(bAct);
    }

    public void Refresh()
    {
        m_robotUI.InitUI();
    }

    void Awake()
    {
        m_instance = this;
        transform.parent = Global.i.transform;
    }

    // Use this for initialization
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Timed renewal runs only while time is left, the machine has energy, the care type is
        // "at_4" and the interval is positive; the positive interval also keeps the division below
        // safe.
        if (DataFactory.MyUserData.prop.m_fLeftTime > 0f
            && DataFactory.MyUserData.CareMachineEnergy > 0
            && DataFactory.MyUserData.prop.m_strCareType == "at_4"
            && DataFactory.MyUserData.prop.m_nCareDogTime > 0)
        {
            DateTime careDateTime = CommonUtils.DateParse(DataFactory.MyUserData.prop.m_strStartCareTime);
            // Whole hours since the stored start time, rounded down.
            int nHour = Mathf.FloorToInt((float)DateTime.Now.Subtract(careDateTime).TotalHours);
            if (nHour >= DataFactory.MyUserData.prop.m_nCareDogTime)
            {
                // The start time moves forward by whole intervals only, so a partial interval
                // keeps counting. With a 3-hour interval, a 10:00 start and a 17:30 clock, nHour
                // is 7, 7/3 is 2, and the start becomes 16:00.
                careDateTime = careDateTime.AddHours((nHour / DataFactory.MyUserData.prop.m_nCareDogTime) * DataFactory.MyUserData.prop.m_nCareDogTime);
                DataFactory.MyUserData.prop.m_strStartCareTime = CommonUtils.GetFormatDate(careDateTime, "yyyy-MM-dd HH:mm:ss");
                // Storing the new start first stops the next frame from sending the request again.
                i.SendCareByTimeRQ(DataFactory.MyUserData.prop.m_nCareDogTime);
            }
        }
    }

    /// <summary>
    /// 发送增加能量消息
    /// </summary>
    /// <param name="bone">骨头数</param>
    public void SendAddEnergyRQ(int bone)
    {
        // Zero or negative bone counts send nothing.
        if (bone <= 0)
        {
            return;
        }
        GameUtils.SendMsg("acdm", "cmd",
            "at", "at_1",
            "pb", bone);
    }

    /// <summary>
    /// 发送补充属性消息
    /// </summary>
    public void SendFullDogPropRQ()
    {
        if (DataFactory.MyUserData.CareMachineEnergy <= 0)
        {
            MsgConfirmUI.i.Alert("10263");
            return;
        }
        GameUtils.SendMsg("acdm", "cmd", "at", "at_2");
    }

    /// <summary>
    /// 发送持续清洁
    /// </summary>
    public void SendAutoCareRQ()
    {
        if (DataFactory.MyUserData.CareMachineEnergy <= 0)
        {
            MsgConfirmUI.i.Alert("10263");
            return;
        }
        GameUtils.SendMsg("acdm", "cmd", "at", "at_3");
    }

    /// <summary>
    /// 发送结束持续清洁
    /// </summary>
    public void SendStopCareRQ()
    {
        GameUtils.SendMsg("acdm", "cmd", "at", "at_5");
    }
    
    /// <summary>
    /// 发送解锁时长清洁
    /// </summary>
    public void SendCareByTimeRQ(int hours)
    {
        // A negative hour count is clamped to 0, and a 0-hour request skips the energy check
        // below.
        if (hours < 0)
        {
            hours = 0;
        }

        if (DataFactory.MyUserData.CareMachineEnergy <= 0 && hours > 0)
        {
            MsgConfirmUI.i.Alert("10263");
            return;
        }

        GameUtils.SendMsg("acdm", "cmd",
            "at", "at_4",
            "ct", hours);
    }

    /// <summary>
    /// 处理清洁机器人消息
    /// </summary>
    public void DealGameRS(JSONObject json)
    {
        // User properties are always parsed, while dog data is parsed only when "dd" is present.
        Hashtable upda = json.GetRecd<Hashtable>("upda");
        UserDataAction.ParseUserPropData(DataFactory.MyUserData, upda);
        ArrayList dds = json.GetRecd<ArrayList>("dd");
        if (dds != null)
        {
            UserDataAction.ParseDogData(DataFactory.MyUserData, dds);
        }
        if (json.RecdHasKey("md"))
        {
            Hashtable uplt = json.GetRecd<Hashtable>("md");
            if (uplt != null)
            {
                // The returned money value updates both the stored money and the bone count shown
                // in the supplement dialog.
                int rmb = CommonUtils.GetVal<int>(uplt, "rmb");
                DataFactory.MyUserData.rmbMoney = rmb;
                DialogBuChong dialog = (DialogBuChong)m_robotUI.buChongDialog.GetComponent("DialogBuChong");
                dialog.SetMyBoneNumContent(rmb);
            }
        }
    }

    /// <summary>
    /// 处理清洁机器人返回错误
    /// </summary>
    public void DealFailRS(JSONObject json)
    {
        Hashtable upda = json.GetRecd<Hashtable>("upda");
        UserDataAction.ParseUserPropData(DataFactory.MyUserData, upda);
        ArrayList dds = json.GetRecd<ArrayList>("dd");
        if (dds != null)
        {
            UserDataAction.ParseDogData(DataFactory.MyUserData, dds);
        }
        string result = json.GetRecd<string>("r_t");
        // Only the "c_f" result hides the panel and shows an alert; any other result just
        // refreshes data.
        if (result == "c_f")
        {
            m_robotUI.ShowPanel(false);
            MsgConfirmUI.i.Alert("10262");
        }
    }

    /// <summary>
    /// Destroys the whole GameObject, which also removes its child objects.
    /// </summary>
    public void GC()
    {
        Destroy(gameObject);
    }
}

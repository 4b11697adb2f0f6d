/*
 * Holds one message: its type, dialog mode, an attached gift, interaction or battle record, and
 * the callbacks with the parameters a dialog passes to them. Text parameters are kept both as the
 * raw string and as a split array.
 */
using System;
using UnityEngine;

public class MsgData : BaseData
{
    public String uuid;             // 唯一标识
    public String UserId;           // 用户ID
    public String fromId;           // 发送人ID
    public String fromName;         // 发送人Name
    public int type;                // 消息类型 1 交易 2 好友 3 家族 4 铲屎
    public int alertType;           // 对话框模式 1正常确认 2带数量 3带内容输入
    public String MsgId;            // 文本ID
    private String[] paramValues;   // 参数值组
    public String param;            // 文本参数
    public string DateCreate;       // 创建日期
    public string DateModified;     // 修改日期

    public GiftData gift;           // 礼品对象
    public InterData interData;     // 交互对象

    public BattleRecd recdData;

    // 回调函数
    public OkFunction OkFunc;
    public object OkParam;

    public CancelFunction CancelFunc;
    public object cancelParam;

    public CloseFunction closeFunc;
    public PrepareFunction prepareFunction;
    public object prepareParam;
    public object closeParam;

    public string key;

    public MsgData() {}

    /// <summary>
    /// The key given to Init is also stored as UserId.
    /// </summary>
    public override void Init(string key)
    {
        base.Init(key);
        this.UserId = key;
    }

    public bool isNotice { get { return type == (int) DefMsgType.Notice; } }

    public String[] ParamValues { get { return paramValues; } }


    /// <summary>
    /// A null value is ignored, so param and the array keep their previous contents; otherwise
    /// "a|b" gives two values, "a" and "b".
    /// </summary>
    public void SetParamValues(String val)
    {

        if (val == null)
            return;

        param = val;
        paramValues = val.Split('|');
    }

    /// <summary>
    /// Replaces only the array, so param keeps whatever string it held before.
    /// </summary>
    public void SetParamValues(params String[] val)
    {

        paramValues = val;
    }
}

/*
 * Shared base for two-dog interaction commands. PreStart loads the GameData of InterUI's two
 * selected names, picks the partner transform and caches both scales. Start then refuses when
 * there is no visit user id or while the partner sleeps. Except on the first visit, EndStart sends
 * a random configured interaction value to InterMng for the listed commands, and PreEnd raises
 * intimacy before the base end runs.
 */
using UnityEngine;

public class CmdIABase : CmdBehavBase
{
    /// <summary>
    /// 自己的比例系数(scale)
    /// </summary>
    protected float scale;
    /// <summary>
    /// 另一只狗的比例系数(scale)
    /// </summary>
    protected float anotherScale;
    /// <summary>
    /// 两只狗距离
    /// </summary>
    protected float distance;
    /// <summary>
    /// 自己的狗游戏数据
    /// </summary>
    protected GameData iGameData;
    /// <summary>
    /// 目标狗游戏数据
    /// </summary>
    protected GameData tGameData;

    //另一条狗
    public override Transform Another
    {
        // Returns the cached partner when one is set. Otherwise it looks up
        // DogMgr.i.GetDog(DogName) and caches that result, which may be null.
        get
        {
            if (null != this.xj)
            {
                return this.xj;
            }
            this.xj = DogMgr.i.GetDog(DogName);
            return this.xj;
        }
        set
        {
            this.xj = value;
        }
    }

    public override bool PreStart()
    {
        base.PreStart();

        // These always follow InterUI's selected pair, whichever of the two dogs this command runs
        // on.
        iGameData = DataFactory.GetData<GameData>(InterUI.mySltName);
        tGameData = DataFactory.GetData<GameData>(InterUI.tarSltName);

        //另一只狗
        if (DogName == InterUI.mySltName)
        {
            // The partner is the selected name that is not DogName; if DogName matches neither
            // name, the "my" dog is picked.
            Another = DogMgr.i.GetDog(InterUI.tarSltName);
        }
        else
        {
            Another = DogMgr.i.GetDog(InterUI.mySltName);
        }

        scale = DataFactory.GetData<GameData>(DogName).Scale;
        // When no partner is found, anotherScale keeps its previous value.
        if (null != Another)
        {
            anotherScale = DataFactory.GetData<GameData>(Another.name).Scale;
        }
        return true;
    }

    public override bool Start()
    {
        // Interactions need a visit user id, and a partner in the sleep or sickSleep state also
        // blocks the start before base.Start runs.
        if (CommonUtils.IsEmpty(DataFactory.VisitUserId))
        {
            return false;
        }
        switch (DataFactory.GetData<CmdData>(Another.name).NowState)
        {
            case "sickSleep":
            case "sleep":
                return false;
        }

        return base.Start();
    }

    public override bool EndStart(float speed)
    {
        bool isOk = base.EndStart(speed);
        // On the first visit the base result is returned and no value is sent.
        if (InterMng.firstVisit)
        {
            return isOk;
        }
        int val = 0;
        InterXMLData xmlData = null;
        switch (cmdBaseData.Name)
        {
            case "cmd_ia_hello":
            case "cmd_ia_smell":
            case "cmd_ia_standup":
            case "cmd_ia_circle":
            case "cmd_ia_hug":
            case "cmd_ia_lick":
            case "cmd_ia_intimate":
            case "cmd_ia_xxoo":
            case "cmd_ia_cow":
            case "cmd_ia_fight":
            case "cmd_ia_bite":
                {
                    //随机取一个互动数值
                    xmlData = InterMng.GetInterXMLData(cmdBaseData.Name);
                    int len = xmlData.vals.Length;
                    // Draws one entry of the command's configured vals using a random index from
                    // GetRandomInt(0, len). Any other command name leaves val at 0.
                    val = xmlData.vals[CommonUtils.GetRandomInt(0, len)];
                }
                break;
        }
        // A value of 0 means no change, and nothing is sent.
        if (val != 0 && null != Another)
        {
            InterMng.Instance.SendUpdMsg(iGameData, tGameData, xmlData.type, xmlData.id, val);
        }
        return isOk;
    }

    public override bool PreEnd()
    {
        //每次交互结束后(发送协议前), 与对方的游戏亲密度增加相同的值
        InterMng.Instance.InterLvlChg(iGameData, tGameData);

        return base.PreEnd();
    }

    public override bool End()
    {
        bool isOk = base.End();
        return isOk;
    }
}

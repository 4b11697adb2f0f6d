/*
 * Sends the dog along a path to a random spot in the house, then back along a call path. It
 * refuses to start while the dog is sick or busy.
 */
using UnityEngine;

//--随机跑去某处。
public class CmdRunBack : CmdBehavBase
{
    public override bool Condition()
    {
        //生病不执行
        if (DataFactory.GetData<GameData>(DogName).IsSick)
        {
            return false;
        }
        if (DogScript.IsBusing())
        {
            return false;
        }
        return base.Condition();
    }

    public override bool Start()
    {
        bool isOk = base.Start();
        // Start and BehavStart discard the base result and report only whether RunBack built a
        // path for the current phase.
        isOk = RunBack();
        return isOk;
    }

    public override bool BehavStart()
    {
        bool isOk = base.BehavStart();
        isOk = RunBack();
        return isOk;
    }

    public bool RunBack()
    {
        switch (NowBehav)
        {
            case "run_back_run":
                {
                    //随机取一个目标点创建路径
                    Vector3 target = House.i.RdmPosi();
                    return BuildPath(target);
                }
            case "run_back_back":
                {
                    return CreateCallPath();
                }
        }
        // Any other phase name builds nothing and returns false, so that start fails.
        return false;
    }

    public override CmdRetState DoSomething()
    {
        CmdRetState ret = base.DoSomething();
        ret.setAITime = true;
        switch (NowBehav)
        {
            case "run_back_run":
                {
                }
                break;
        }
        return ret;
    }
}

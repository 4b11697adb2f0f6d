/*
 * Drives each dog's scripted commands. CmdBehavBase binds a command to one dog by DogName: Init
 * loads the command's config row by dog name and runtime class name, then ReInit resolves the
 * dog's transform, scripts, starting behaviour and partner dog. Condition, the start hooks, the
 * per-tick DoAction/DoSomething and the end hooks are virtual, and the subclasses below override
 * them for sitting, fetching, eating and drinking. Condition, PlayAnim and End read cmdBaseData,
 * so Init has to find a config row first. The static idx is shared by every instance and dog, and
 * CreateCallPath uses it to hand out spread-out arrival slots.
 */
using System;
using UnityEngine;

/// <summary>
/// Holds one command's state for one dog. Every reference field except cmdBaseData and TargetTf is
/// filled from DogName by ReInit, so DogName must be set before Init.
/// </summary>
public class CmdBehavBase
{
    public Transform DogTf;
    public BaseDogScript DogScript;
    public AIFollow FollowScript;
    public Vector3 TargetPos;
    public Transform TargetTf;
    /// <summary>
    /// Next arrival slot for CreateCallPath. Because the field is static, calls for different dogs
    /// advance the same counter, which is what gives each called dog a different offset.
    /// </summary>
    public static int idx = 0;
    public string DogName;
    public CmdBaseData cmdBaseData;
    public string PreBehav;
    string _nowBehav;

    public string NowBehav
    {
        set
        {
            _nowBehav = value;
        }
        get
        {
            return _nowBehav;
        }
    }

    /// <summary>
    /// Backing field for Another. The getter overwrites it on every read, so a value assigned
    /// through the setter lasts only until the next get.
    /// </summary>
    protected Transform xj;

    /// <summary>
    /// Reading Another re-queries DogMgr each time, so it follows whichever dog is currently the
    /// partner rather than a cached one.
    /// </summary>
    public virtual Transform Another
    {
        set
        {
            xj = value;
        }
        get
        {
            xj = DogMgr.i.GetAnotherDog(DogName);
            return xj;
        }
    }

    /// <summary>
    /// Returns Vector3.zero when there is no partner, so callers cannot tell "no partner" from a
    /// partner standing at the origin.
    /// </summary>
    public Vector3 anotherPos
    {
        get
        {
            if (Another == null)
            {
                return Vector3.zero;
            }
            return Another.position;
        }
    }

    /// <summary>
    /// The config lookup key is GetType().Name, so a subclass must be named exactly as its config
    /// entry. Init returns true even when ReInit fails to find the dog or partner.
    /// </summary>
    public virtual bool Init()
    {
        cmdBaseData = CmdBase.GetCmdBaseDataByClsName(DogName, GetType().Name);
        ReInit();
        return true;
    }

    public string userId
    {
        get
        {
            return DataFactory.GetData<GameData>(DogName).UserId;
        }
    }

    /// <summary>
    /// Returns false without touching DogScript or FollowScript when the dog is missing. Otherwise
    /// it refreshes both, resets NowBehav to the config's first behaviour, and returns whether a
    /// partner exists, so a lone dog yields false even though its own fields resolved.
    /// </summary>
    public virtual bool ReInit()
    {
        DogTf = DogMgr.i.GetDog(DogName);
        if (DogTf == null)
        {
            return false;
        }
        DogScript = DogTf.GetComponent<BaseDogScript>();
        FollowScript = DogTf.GetComponent<AIFollow>();
        if (cmdBaseData != null)
        {
            //preBehav 用来标记cmdbaseData中Pre对应的behav是否已经转换完毕
            PreBehav = null;
            NowBehav = cmdBaseData.behav;
        }

        Another = DogMgr.i.GetAnotherDog(DogName);
        return xj != null;
    }

    public virtual void PreCondition()
    {
    }

    /// <summary>
    /// The PreCondition hook runs first. A missing dog gets one ReInit retry. The level gate then
    /// rejects dogs below the config level; for example, level 3 against lvl 5 gives false, and
    /// level 5 against lvl 5 passes.
    /// </summary>
    public virtual bool Condition()
    {
        PreCondition();
        if (DogTf == null)
        {
            ReInit();
        }

        if (DogTf == null)
        {
            return false;
        }

        GameData gameData = DataFactory.GetData<GameData>(DogName);
        if (gameData.Level < cmdBaseData.lvl)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// If the dog is holding something (AiAnim.IsCatched), the frisbee named by
    /// DogScript.TargetItem is released before the new command runs. The goback, fangxia and yao
    /// commands are excluded, so for them the held item stays in the mouth here.
    /// </summary>
    public virtual bool PreStart()
    {
        if (cmdBaseData.Name != "goback" && cmdBaseData.Name != "fangxia" && cmdBaseData.Name != "yao" && DogTf != null && DogTf.GetComponent<AiAnim>() != null && DogTf.GetComponent<AiAnim>().IsCatched)
        {
            Frisbee f = ItemManager.GetItem<Frisbee>(DogScript.TargetItem.name);
            f.ReleaseAndCheckTask();
        }
        return true;
    }

    public virtual bool Start()
    {
        return true;
    }

    /// <summary>
    /// Plays the current behaviour's animation at the given speed; -1 means the configured speed
    /// unchanged.
    /// </summary>
    public virtual bool EndStart(float speed)
    {
        PlayAnim(speed);
        return true;
    }


    public virtual bool PreEnd()
    {
        return true;
    }

    /// <summary>
    /// Returns true at once when the dog is gone. Otherwise it clears any pending follow path, sets
    /// callIdx to -1 so the dog holds no arrival slot, and broadcasts ForceEnd with this command's
    /// AnimState; DontRequireReceiver keeps SendMessage quiet when no component handles it.
    /// </summary>
    public virtual bool End()
    {
        if (DogTf == null)
        {
            return true;
        }

        if (FollowScript != null)
        {
            FollowScript.ClearPoints();
        }
        if (DogTf.gameObject != null)
        {
            DogScript.callIdx = -1;
            AnimState state = new AnimState(DogName, cmdBaseData.Name);
            DogTf.gameObject.SendMessage("ForceEnd", state, SendMessageOptions.DontRequireReceiver);
        }
        return true;
    }

    public virtual bool GC()
    {
        return true;
    }

    public virtual bool EndCondition()
    {
        return true;
    }
    public virtual bool Stop()
    {
        return true;
    }

    /// <summary>
    /// Exceptions from DoSomething are logged with the concrete class name and turned into a new
    /// CmdRetState. The caller then receives a default state instead of the per-dog shared one, and
    /// the failure never propagates.
    /// </summary>
    public virtual CmdRetState DoAction()
    {
        try
        {
            CmdRetState state = DoSomething();
            return state;
        }
        catch (System.Exception e)
        {
            Debug.Log("[CmdBehavClses.DoAnim] exception : " + e.Message +  ",  class : " + GetType().Name);
            return new CmdRetState();
        }
        
    }

    /// <summary>
    /// The state object is the per-dog instance from DataFactory, reset by Init on every call.
    /// Subclasses call this first and then set flags such as setAITime, doFlag or addFlag on the
    /// same object.
    /// </summary>
    public virtual CmdRetState DoSomething()
    {
        CmdRetState state = DataFactory.GetData<CmdRetState>(DogName);
        state.Init(DogName);
        return state;
    }

    /// <summary>
    /// Passes -1 as a sentinel that PlayAnim(float) maps to a base speed of 1.
    /// </summary>
    public virtual bool PlayAnim()
    {
        return PlayAnim(-1);
    }

    /// <summary>
    /// Plays the behaviour on the partner dog through the AnimationManager registered under the
    /// partner's object name.
    /// </summary>
    public void PlayAnotherAnim(string behav)
    {
        if (Another != null)
        {
            AnimationManager.GetInstance(Another.name).PlayTargetAnimation(Another.animation, behav);
        }
    }

    /// <summary>
    /// Finds the partner's command instance for this behaviour and advances it to its configured
    /// next behaviour. Nothing happens when either the partner or that instance is missing.
    /// </summary>
    public void PlayAnotherNext(string behav)
    {
        if (Another != null)
        {
            CmdBehavBase anotherCmd = CmdBehavClses.GetCmdBehavCls(Another.name, behav);
            if (anotherCmd != null)
            {
                anotherCmd.PlayNext();
            }
        }
    }

    /// <summary>
    /// Resolves NowBehav to its BehavBaseData, then its Anim name to AnimBaseData. The final speed
    /// is the requested speed (or 1 for -1) times AnimBaseData.Speed: -1 with Speed 1.5 gives 1.5,
    /// and 2 with Speed 1.5 gives 3. The coroutine runs on Global.i because this class is not a
    /// MonoBehaviour. A failed lookup throws, is logged, and returns false.
    /// </summary>
    public virtual bool PlayAnim(float speed)
    {
        try
        {
            BehavBaseData behavBaseData = BehavBase.GetBehavBaseData(NowBehav);
            AnimState animState = new AnimState(DogName, cmdBaseData.Name);
            AnimBaseData animBaseData = AnimBase.GetAnimBaseData(behavBaseData.Anim);
            if (speed == -1)
            {
                speed = 1;
            }

            speed *= animBaseData.Speed;
            Global.i.StartCoroutine(GameUtils.PlayAnimNotice(DogTf.animation, animBaseData.BehavBase, speed
                , behavBaseData.WrapMode, cmdBaseData.layer, PlayMode.StopAll, animState));
            return true;
        }
        catch (System.Exception e)
        {
            Debug.Log("[CmdBehavClses.PlayAnim] exception : " + e.Message);
            return false;
        }
    }

    public virtual bool BehavStart()
    {
        return true;
    }

    public virtual bool EndBehavStart()
    {
        PlayAnim();
        return true;
    }

    /// <summary>
    /// Clears the follow path, then stops one of two sound channels depending on whether the dog's
    /// owner is the local user.
    /// </summary>
    public virtual bool BehavEnd()
    {
        if (FollowScript != null)
        {
            FollowScript.ClearPoints();
        }
        if (userId == DataFactory.MyUserId)
        {
            //自己的宠物
            SoundManager.Instance.StopSound(2);
        }
        else
        {
            //好友的宠物
            SoundManager.Instance.StopSound(3);
        }
        return true;
    }

    /// <summary>
    /// Uses the Next field configured for the current behaviour.
    /// </summary>
    public virtual bool PlayNext()
    {
        string next = BehavBase.GetBehavBaseData(NowBehav).Next;
        return PlayNext(next);
    }

    /// <summary>
    /// An empty next plays the command's AutoNext animation and still returns false. Otherwise the
    /// level gate and, when MindStates is non-empty, the joy-state gate must both pass.
    /// Array.BinarySearch needs MindStates sorted ascending; for example, {1,3} with joy state 2
    /// gives a negative index and false.
    /// </summary>
    public virtual bool PlayNext(string next)
    {
        if (CommonUtils.IsEmpty(next))
        {
            AnimationManager.GetInstance(DogName).PlayTargetAnimation(DogTf.animation, cmdBaseData.AutoNext);
            return false;
        }

        BehavBaseData nextBehavData = BehavBase.GetBehavBaseData(next);
        GameData gameData = DataFactory.GetData<GameData>(DogName);
        if (gameData.Level < nextBehavData.Lvl)
        {
            return false;
        }

        if (nextBehavData.MindStates != null && nextBehavData.MindStates.Length > 0)
        {
            int state = gameData.GetJoyState();
            if (Array.BinarySearch(nextBehavData.MindStates, state) < 0)
            {
                return false;
            }
        }

        return AnimationManager.GetInstance(DogName).PlayTargetAnimation(DogTf.animation, cmdBaseData.Name, next);
    }

    public virtual bool CreateCallPath()
    {
        return CreateCallPath(-1);
    }

    public virtual bool CreateCallPath(Vector3 posi)
    {
        return CreateCallPath(-1, posi);
    }


    /// <summary>
    /// A pIdx of -1 keeps the shared idx. Elsewhere than the local room, the target is shifted 20
    /// units along x per slot. The direction depends on the dog and the partner; the partner is
    /// taken as a point 120 units ahead of the camera when missing. For example, posi.x 0, dog x
    /// 50, partner x 80 and idx 1 give posi.x -20.
    /// </summary>
    public virtual bool CreateCallPath(int pIdx, Vector3 posi)
    {
        if (pIdx != -1)
        {
            idx = pIdx;
        }

        // Height is dropped here because only x and z matter for the slot offset and bounds test;
        // BuildPath later sets y to the dog height.
        posi.y = 0;
        if (!Global.i.IsMyRoom)
        {
            Transform xjTf = DogMgr.i.GetAnotherDog(DogName);
            Vector3 xjPos = Global.i.actCamera.TransformPoint(new Vector3(0, 0, 120));
            if (xjTf != null)
            {
                xjPos = xjTf.position;
            }

            if (DogTf.position.x > posi.x)
            {
                if (xjPos.x > posi.x && xjPos.x > DogTf.position.x)
                {
                    posi += new Vector3(-20, 0, 0) * idx;
                }
                else
                {
                    posi += new Vector3(20, 0, 0) * idx;
                }
            }
            else
            {
                if (xjPos.x <= posi.x && xjPos.x < DogTf.position.x)
                {
                    posi += new Vector3(20, 0, 0) * idx;
                }
                else
                {
                    posi += new Vector3(-20, 0, 0) * idx;
                }
            }
        }
        else
        {
            // With no dogs in the local user's room, this returns before idx or callIdx change.
            if (DataFactory.MyUserData.dogDict == null || DataFactory.MyUserData.dogDict.Count <= 0)
            {
                return false;
            }

            // A single dog goes straight to the target; with several dogs, each one gets the
            // addPos offset for its slot.
            if (DataFactory.MyUserData.dogDict.Count > 1)
            {
                posi += DogMgr.addPos[idx];
            }
        }
        // The slot is recorded and idx advanced before the bounds test, so a call that returns
        // false below still consumes a slot.
        DogScript.callIdx = idx;
        ++idx;
        // Wrap limit is the smaller of addPos.Length and 3 outside the room, or of addPos.Length
        // and the dog count inside it; with two dogs in the room, slots go 0, 1, 0, 1.
        if (!Global.i.IsMyRoom)
        {
            if (idx >= DogMgr.addPos.Length || idx >= 3)
            {
                idx = 0;
            }
        }
        else
        {
            if (idx >= DogMgr.addPos.Length || idx >= DataFactory.MyUserData.dogDict.Count)
            {
                idx = 0;
            }
        }
        
        // actScope is read as min x, max x, min z, max z. A target outside that rectangle yields
        // false and no path.
        if (posi.x < House.i.actScope[0] ||
        posi.x > House.i.actScope[1] ||
        posi.z < House.i.actScope[2] ||
        posi.z > House.i.actScope[3])
        {
            return false;
        }
        return BuildPath(posi);
    }

    /// <summary>
    /// The target is the point 120 units along the camera's local forward, at dog height. This sets
    /// idx itself and passes pIdx on, where the same test sets it again.
    /// </summary>
    public virtual bool CreateCallPath(int pIdx)
    {
        if (pIdx != -1)
        {
            idx = pIdx;
        }
        var pos = Global.i.actCamera.TransformPoint(new Vector3(0, 0, 120));
        pos.y = House.i.GetDogYPos();
        return CreateCallPath(pIdx, pos);
    }

    /// <summary>
    /// Snaps both the dog and the target to House's dog height so the path stays on one plane.
    /// testStraightLine and postProcessor are set on the shared pathfinder and seeker before
    /// StartPath. A path reporting an error makes the dog stand and returns false.
    /// </summary>
    public virtual bool BuildPath(Vector3 posi)
    {
		Vector3 myPosition = DogTf.position;
		myPosition.y = House.i.GetDogYPos();
		posi.y = House.i.GetDogYPos();
		DogTf.position = myPosition;
        Seeker seeker = DogTf.GetComponent<Seeker>();
        AstarPath.active.testStraightLine = true;
        seeker.postProcessor = Seeker.PostProcessor.None;
        AstarPath.Path p = seeker.StartPath(DogTf.position, posi);

        if (p.error)
        {
            DogMgr.i.DogStand(DogTf);
            return false;
        }
        return true;
    }
}

/// <summary>
/// This and the other empty subclasses exist so that Init's GetType().Name lookup finds a config
/// row; all of their behaviour comes from CmdBehavBase.
/// </summary>
public class CmdSit2Stand : CmdBehavBase
{

}

public class CmdGetdown2Stand : CmdBehavBase
{

}

public class CmdGetdown2StandL : CmdBehavBase
{

}

public class CmdGetdown2StandR : CmdBehavBase
{

}

public class CmdLegair2StandL : CmdBehavBase
{

}

public class CmdLegair2StandR : CmdBehavBase
{

}

public class CmdIdle : CmdBehavBase
{

}

public class CmdWalk : CmdBehavBase
{

}

public class CmdStand : CmdBehavBase
{

}

public class CmdRun : CmdBehavBase
{
    /// <summary>
    /// Paths to a random spot in the house. The BuildPath result is ignored, so Start reports
    /// success even when no path was found.
    /// </summary>
    public override bool Start()
    {
        base.Start();
        Vector3 pos = House.i.RdmPosi();
        BuildPath(pos);
        return true;
    }


}

public class CmdShakeTail : CmdBehavBase
{
    
}

public class CmdBark : CmdBehavBase
{
    
}

public class CmdAIShakeHead : CmdBehavBase
{

}

public class CmdAIItch : CmdBehavBase
{

}

public class CmdAIShakeHip : CmdBehavBase
{

}

public class CmdAIBacklegGrd : CmdBehavBase
{

}

/// <summary>
/// Sit behaviour whose sitLoop tries bark, then itch, then a random head tilt, stopping at the
/// first that returns true. The head phases set setAITime; the start phases record when the loop
/// began; the loop phases advance after sitHeadLoopKeepTime seconds; the end phases restart the
/// head-tilt cooldown.
/// </summary>
public class CmdAISit : CmdSitBase
{
    public override CmdRetState DoSomething()
    {
        CmdRetState state = base.DoSomething();
        switch (NowBehav)
        {
            case "sit":
                preSitHeadTime = Time.time;
                break;
            case "sitLoop":
                bool result = DogScript.SitBark();
                if (!result)
                {
                    result = DogScript.SitItch();
                }
                if (!result)
                {
                    RandSitHead();
                }
                break;
            case "sitHeadStart":
            case "sitHeadStartR":
                state.setAITime = true;
                preSitHeadLoopTime = Time.time;
                break;
            case "sitHeadLoop":
            case "sitHeadLoopR":
                state.setAITime = true;
                if (Time.time - preSitHeadLoopTime > sitHeadLoopKeepTime)
                {
                    PlayNext();
                }
                break;
            case "sitHeadEnd":
            case "sitHeadEndR":
                state.setAITime = true;
                preSitHeadTime = Time.time;
                break;
        }
        return state;
    }
}
/// <summary>
/// Shared timers and head-tilt logic for the sit commands. another is cached once in Start, unlike
/// the Another property, which re-queries on every read.
/// </summary>
public class CmdSitBase : CmdBehavBase
{
    public float preSitHeadTime;
    public float preSitHeadLoopTime;
    public float preShakehandTime;
    public int sitHeadLoopKeepTime;
    public Transform another;

    public override bool Start()
    {
        another = DogMgr.i.GetAnotherDog(DogName);
        return base.Start();
    }

    /// <summary>
    /// Order: a 4-second cooldown since preSitHeadTime, then the timer is reset, then it declines
    /// while the partner is starting or looping a head tilt, then a random draw may decline, then a
    /// coin flip picks the left or right variant. Once a tilt is played, the loop keep time is
    /// drawn with GetRandomInt(2, 7).
    /// </summary>
    public bool RandSitHead()
    {
        if (Time.time - preSitHeadTime < 4f)
        {
            return false;
        }

        preSitHeadTime = Time.time;
        if (another != null)
        {
            string anotherBehav = DataFactory.GetData<CmdData>(another.name).NowBehav;
            if (anotherBehav == "sitHeadStart" || anotherBehav == "sitHeadLoop" || anotherBehav == "sitHeadStartR" || anotherBehav == "sitHeadLoopR")
            {
                return false;
            }
        }

        if (CommonUtils.GetRandomInt(1000) < 100)
        {
            return false;
        }

        if (CommonUtils.GetRandomInt(100) < 50)
        {
            PlayNext("sitHeadStart");
        }
        else
        {
            PlayNext("sitHeadStartR");
        }
        sitHeadLoopKeepTime = CommonUtils.GetRandomInt(2, 7);
        return true;
    }

    /// <summary>
    /// Order: a 3-second cooldown, then the timer is reset before any decline, then a random draw
    /// may decline, then it declines while the partner is already shaking hands, then a second draw
    /// picks the left or right hand.
    /// </summary>
    public bool RandShakeHand()
    {
        if (Time.time - preShakehandTime < 3)
        {
            return false;
        }
        preShakehandTime = Time.time;
        if (CommonUtils.GetRandomInt(1000) < 500)
        {
            return false;
        }

        if (another != null)
        {
            string anotherBehav = DataFactory.GetData<CmdData>(another.name).NowBehav;
            if (anotherBehav == "sit_shakehand_l" || anotherBehav == "sit_shakehand_r")
            {
                return false;
            }
        }

        if (CommonUtils.GetRandomInt(1000) < 500)
        {
            PlayNext("sit_shakehand_l");
        }
        else
        {
            PlayNext("sit_shakehand_r");
        }
        return true;
    }

}

public class CmdSit : CmdSitBase
{
    /// <summary>
    /// Differs from CmdAISit in three ways: "sit" also sets setAITime, sitLoop adds RandShakeHand
    /// as a fourth option, and only "sitHeadEndR" restarts the head-tilt cooldown, so "sitHeadEnd"
    /// matches no case here.
    /// </summary>
    public override CmdRetState DoSomething()
    {
        CmdRetState state = base.DoSomething();
        switch (NowBehav)
        {
            case "sit":
                state.setAITime = true;
                preSitHeadTime = Time.time;
                break;
            case "sitLoop":
                bool result = DogScript.SitBark();
                if (!result)
                {
                    result = DogScript.SitItch();
                }
                if (!result)
                {
                    result = RandSitHead();
                }
                if (!result)
                {
                    result = RandShakeHand();
                }
                break;
            case "sitHeadStart":
            case "sitHeadStartR":
                state.setAITime = true;
                preSitHeadLoopTime = Time.time;
                break;
            case "sitHeadLoop":
            case "sitHeadLoopR":
                state.setAITime = true;
                if (Time.time - preSitHeadLoopTime > sitHeadLoopKeepTime)
                {
                    PlayNext();
                }
                break;
            case "sitHeadEndR":
                state.setAITime = true;
                preSitHeadTime = Time.time;
                break;
        }
        return state;
    }

}

public class CmdShakeHead : CmdBehavBase
{

}

public class CmdShoutuiL : CmdBehavBase
{

}

public class CmdShoutuiR : CmdBehavBase
{

}

public class CmdGetdown : CmdBehavBase
{
}

public class CmdShakeHandR : CmdBehavBase
{

}

public class CmdShakeHandL : CmdBehavBase
{

}

public class CmdLiedownR : CmdBehavBase
{

}

public class CmdLiedownL : CmdBehavBase
{

}

public class CmdLegairR : CmdBehavBase
{

}

public class CmdLegairL : CmdBehavBase
{

}

public class CmdYao : CmdBehavBase
{
}

public class CmdJie : CmdBehavBase
{
}

public class CmdJianqi : CmdBehavBase
{

}

public class CmdFangxia : CmdBehavBase
{
    /// <summary>
    /// Releases every Frisbee under the mouth before the common end handling. Iterating from the
    /// last child keeps the remaining indices valid if a release detaches a child.
    /// </summary>
    public override bool End()
    {
        if (DogScript.MouthCubeTf != null)
        {
            int count = DogScript.MouthCubeTf.GetChildCount();
            for (int i = count - 1; i >= 0; --i)
            {
                Transform childTf = DogScript.MouthCubeTf.GetChild(i);
                ItemBase item = childTf.GetComponent<ItemBase>();
                if (item is Frisbee)
                {
                    (item as Frisbee).ReleaseAndCheckTask();
                }
            }
        }
        return base.End();
    }
}

/// <summary>
/// Fetch command: Start empties the mouth of frisbees, and each tick sets doFlag and setAITime and
/// drives DogScript.FrisbeeFun.
/// </summary>
public class CmdForFrisbee : CmdBehavBase
{
    public override bool Start()
    {
        if (DogScript.MouthCubeTf != null)
        {
            int count = DogScript.MouthCubeTf.GetChildCount();
            for (int i = count - 1; i >= 0; --i)
            {
                Transform childTf = DogScript.MouthCubeTf.GetChild(i);
                ItemBase item = childTf.GetComponent<ItemBase>();
                if (item is Frisbee)
                {
                    (item as Frisbee).ReleaseAndCheckTask();
                }
            }
        }
        return base.Start();
    }

    public override CmdRetState DoSomething()
    {
        CmdRetState state = base.DoSomething();
        state.doFlag = true;
        state.setAITime = true;
        DogScript.FrisbeeFun();
        return state;
    }

    public override bool End()
    {
        return base.End();
    }
}

/// <summary>
/// Same per-tick work as CmdForFrisbee, with its own mouth-clearing loop at Start.
/// </summary>
public class CmdConForFrisbee : CmdBehavBase
{
    public override bool Start()
    {
        if (DogScript.MouthCubeTf != null)
        {
            int count = DogScript.MouthCubeTf.GetChildCount();
            for (int i = 0; i < count; ++i)
            {
                Transform childTf = DogScript.MouthCubeTf.GetChild(i);
                ItemBase item = childTf.GetComponent<ItemBase>();
                if (item is Frisbee)
                {
                    (item as Frisbee).ReleaseAndCheckTask();
                }
            }
        }
        return base.Start();
    }

    public override CmdRetState DoSomething()
    {
        CmdRetState state = base.DoSomething();
        state.doFlag = true;
        state.setAITime = true;
        DogScript.FrisbeeFun();
        return state;
    }
}

/// <summary>
/// Each tick steers the dog toward GameUtils.GetGoBackPoint(). PreStart skips the release for
/// goback, so the frisbee is carried back and dropped only in End.
/// </summary>
public class CmdGoback : CmdBehavBase
{
    public override CmdRetState DoSomething()
    {
        CmdRetState state = base.DoSomething();
        state.setAITime = true;
        Vector3 posi = GameUtils.GetGoBackPoint();
        FollowScript.MoveTowards(posi);
        return state;
    }

    public override bool End()
    {
        if (DogScript.MouthCubeTf != null)
        {
            int count = DogScript.MouthCubeTf.GetChildCount();
            for (int i = count - 1; i >= 0; --i)
            {
                Transform childTf = DogScript.MouthCubeTf.GetChild(i);
                ItemBase item = childTf.GetComponent<ItemBase>();
                if (item is Frisbee)
                {
                    (item as Frisbee).ReleaseAndCheckTask();
                }
            }
        }
        return base.End();
    }
}

public class CmdEatRotate : CmdBehavBase
{
    float iAngle;
    Vector3 itemPos;
    float rotateTime;

    /// <summary>
    /// For a command of type "7", this runs only while the current state is cmd_ia_take_food_to;
    /// other command types use just the base check.
    /// </summary>
    public override bool Condition()
    {
        bool flag = base.Condition();
        CmdData cmdData = DataFactory.GetData<CmdData>(DogName);
        if (cmdData.NowCmdBaseData.Type == "7" && cmdData.NowState != "cmd_ia_take_food_to")
        {
            return false;
        }
        return flag;
    }

    /// <summary>
    /// Finds the dog's angle around the food. Vector3.Angle against forward gives 0 to 180 degrees,
    /// so a negative x offset is mirrored to 360 minus the angle. For example, a dog 40 units east
    /// gives 90 degrees, or pi/2; a dog 40 units west gives 270 degrees. The result is in radians
    /// for Sin and Cos.
    /// </summary>
    public override bool Start()
    {
        base.Start();
        itemPos = TargetTf.position;
        itemPos.y = House.i.GetDogYPos();
        Vector3 futurePosiRotate = DogTf.position - itemPos;
        Vector3 dur = Vector3.forward;
        iAngle = Vector3.Angle(futurePosiRotate, dur);
        if (futurePosiRotate.x < dur.x)
        {
            iAngle = 360 - iAngle;
        }
        iAngle *= Mathf.Deg2Rad;
        rotateTime = Time.time;
        return true;
    }

    /// <summary>
    /// During eatRotate, each tick moves the dog to the point at iAngle on a 40-unit circle around
    /// the food, advances the angle by 0.04 radians, and looks 1 radian ahead so the dog faces
    /// along the circle. At iAngle pi/2 the point is food plus (40, 0, 0). Two seconds after Start,
    /// the dog turns to the food and forEat plays.
    /// </summary>
    public override CmdRetState DoSomething()
    {
        CmdRetState state = base.DoSomething();
        state.setAITime = true;
        switch (NowBehav)
        {
            case "eatRotate":
                float rotateRa = 40;
                Vector3 rotatePos = itemPos + new Vector3(rotateRa, 0, 0) * Mathf.Sin(iAngle) + new Vector3(0, 0, rotateRa) * Mathf.Cos(iAngle);
                GameUtils.SimpleMove(DogTf.gameObject, rotatePos, 1f, true);
                iAngle += 0.04f;
                Vector3 lookPos = itemPos + new Vector3(rotateRa, 0, 0) * Mathf.Sin(iAngle + 1) + new Vector3(0, 0, rotateRa) * Mathf.Cos(iAngle + 1);
                DogTf.LookAt(lookPos);
                if (Time.time - rotateTime > 2)
                {
                    DogTf.LookAt(TargetTf);
                    AnimationManager.GetInstance(DogName).PlayTargetAnimation(DogTf.animation, "forEat");
                }
                break;
            case "forEat":
                break;
            case "EatCompl":
                break;
        }
        return state;
    }
}

public class CmdForEat : CmdBehavBase
{
    /// <summary>
    /// Same type "7" gate as CmdEatRotate: it runs only in the cmd_ia_take_food_to state.
    /// </summary>
    public override bool Condition()
    {
        bool flag = base.Condition();
        CmdData cmdData = DataFactory.GetData<CmdData>(DogName);
        if (cmdData.NowCmdBaseData.Type == "7" && cmdData.NowState != "cmd_ia_take_food_to")
        {
            return false;
        }
        return flag;
    }

    /// <summary>
    /// Calls DogScript.ForEatDO on every tick with doFlag and setAITime set.
    /// </summary>
    public override CmdRetState DoSomething()
    {
        CmdRetState state = base.DoSomething();
        state.setAITime = true;
        state.doFlag = true;
        DogScript.ForEatDO();
        return state;
    }
}

public class CmdEat : CmdBehavBase
{
    /// <summary>
    /// Loads the eating indicator texture and shows it before the base start runs.
    /// </summary>
    public override bool Start()
    {
        DogScript.InitAddTf("other/fbx/Textures/add_eat");
        Tool.ActComp(true, DogScript.DogAddValTf);
        return base.Start();
    }

    /// <summary>
    /// addFlag carries EatDO's result for this tick; PopAddTf runs after it on every tick.
    /// </summary>
    public override CmdRetState DoSomething()
    {
        CmdRetState state = base.DoSomething();
        state.setAITime = true;
        state.doFlag = true;
        state.addFlag = DogScript.EatDO();
        DogScript.PopAddTf();
        return state;
    }

    /// <summary>
    /// Slot 0 is cleared here, while CmdDrink clears slot 1. The indicator is hidden, task 20 runs
    /// only for another user's pet, and cmd_ia_end plays while the interaction UI is active.
    /// </summary>
    public override bool End()
    {
        base.End();
        DogScript.ClearTarget(0);
        if (DogScript != null)
        {
            if (DogScript.DogAddValTf != null)
            {
                Tool.ActComp(false, DogScript.DogAddValTf);
            }
        }

        if (userId != DataFactory.MyUserId)
        {
            TaskManager.TaskExecute(20, 1);
        }

        if (InterUI.i != null && InterUI.i.intering)
        {
            AnimationManager.PlayTargetAnimation(DogTf, "cmd_ia_end");
        }
        return true;
    }
}

public class CmdEatEnd : CmdBehavBase
{
    /// <summary>
    /// Returning false keeps the command going. That happens when the dog is sent on to the food
    /// pot (unless hunger state is 1) or the water pot (unless water state is 1), provided the pot
    /// is unclaimed or already claimed by this dog and its action starts. Food is tried before
    /// water. A sick dog then ends only when ContinueSickGetDown returns false.
    /// </summary>
    public override bool EndCondition()
    {

        GameData gameData = DataFactory.GetData<GameData>(DogName);
        ItemBase item = null;
        if (gameData.GetHungerState() != 1)
        {
            //检查是否有navi冒出来可以吃
            item = ItemManager.GetItemFromSceneBySub(806354944);
            if (item != null)
            {
                if (item.DogTf == null || item.DogTf == DogTf)
                {
                    FoodPot foodPot = item as FoodPot;
                    foodPot.DogTf = DogTf;
                    if (foodPot.EatAction())
                    {
                        return false;
                    }
                }
            }
        }

        if (gameData.GetWaterState() != 1)
        {
            //检查是否有navi冒出来可以喝水
            item = ItemManager.GetItemFromSceneBySub(807403520);
            if (item != null)
            {
                if (item.DogTf == null || item.DogTf == DogTf)
                {
                    WaterPot waterPot = item as WaterPot;
                    waterPot.DogTf = DogTf;
                    if (waterPot.DrinkAction())
                    {
                        return false;
                    }
                }
            }
        }



        if (DataFactory.GetData<GameData>(DogName).IsSick)
        {
            //true 生病 趴下了 满足接宠物
            return !DogScript.ContinueSickGetDown();
        }
        else
        {
            return base.EndCondition();
        }
    }

  
}

public class CmdForBall : CmdBehavBase
{
    /// <summary>
    /// Drives DogScript.ForBall on every tick with setAITime set.
    /// </summary>
    public override CmdRetState DoSomething()
    {
        CmdRetState state = base.DoSomething();
        state.setAITime = true;
        DogScript.ForBall();
        return state;
    }
}

public class CmdDrinkRotate : CmdBehavBase
{
    float iAngle;
    Vector3 itemPos;
    float rotateTime;

    /// <summary>
    /// Drinking mirror of CmdEatRotate: for a type "7" command, it runs only in the
    /// cmd_ia_take_water_to state.
    /// </summary>
    public override bool Condition()
    {
        bool flag = base.Condition();
        CmdData cmdData = DataFactory.GetData<CmdData>(DogName);
        if (cmdData.NowCmdBaseData.Type == "7" && cmdData.NowState != "cmd_ia_take_water_to")
        {
            return false;
        }
        return flag;
    }

    /// <summary>
    /// Same angle setup as CmdEatRotate, measured around the water target.
    /// </summary>
    public override bool Start()
    {
        base.Start();
        itemPos = TargetTf.position;
        itemPos.y = House.i.GetDogYPos();
        Vector3 futurePosiRotate = DogTf.position - itemPos;
        Vector3 dur = Vector3.forward;
        iAngle = Vector3.Angle(futurePosiRotate, dur);
        if (futurePosiRotate.x < dur.x)
        {
            iAngle = 360 - iAngle;
        }
        iAngle *= Mathf.Deg2Rad;
        rotateTime = Time.time;
        return true;
    }

    /// <summary>
    /// Circles the water at radius 40, then after two seconds faces it and switches to forDrink.
    /// </summary>
    public override CmdRetState DoSomething()
    {
        CmdRetState state = base.DoSomething();
        state.setAITime = true;
        switch (NowBehav)
        {
            case "drinkRotate":
                float rotateRa = 40;
                Vector3 rotatePos = itemPos + new Vector3(rotateRa, 0, 0) * Mathf.Sin(iAngle) + new Vector3(0, 0, rotateRa) * Mathf.Cos(iAngle);
                GameUtils.SimpleMove(DogTf.gameObject, rotatePos, 1f, true);

                iAngle += 0.04f;
                Vector3 lookPos = itemPos + new Vector3(rotateRa, 0, 0) * Mathf.Sin(iAngle + 1) + new Vector3(0, 0, rotateRa) * Mathf.Cos(iAngle + 1);
                DogTf.LookAt(lookPos);
                if (Time.time - rotateTime > 2)
                {
                    DogTf.LookAt(TargetTf);
                    AnimationManager.GetInstance(DogName).PlayTargetAnimation(DogTf.animation, "forDrink");
                }
                break;
            case "forDrink":
                break;
            case "drinkCompl":
                break;
        }
        return state;
    }
}

public class CmdForDrink : CmdBehavBase
{
    public override bool Condition()
    {
        bool flag = base.Condition();
        CmdData cmdData = DataFactory.GetData<CmdData>(DogName);
        if (cmdData.NowCmdBaseData.Type == "7" && cmdData.NowState != "cmd_ia_take_water_to")
        {
            return false;
        }
        return flag;
    }

    /// <summary>
    /// Calls DogScript.ForWaterDO on every tick with doFlag and setAITime set.
    /// </summary>
    public override CmdRetState DoSomething()
    {
        CmdRetState state = base.DoSomething();
        state.setAITime = true;
        state.doFlag = true;
        DogScript.ForWaterDO();
        return state;
    }
}

public class CmdDrink : CmdBehavBase
{
    /// <summary>
    /// Unlike CmdEat, the base start runs before the water indicator is loaded and shown; its
    /// result is discarded and true returned.
    /// </summary>
    public override bool Start()
    {
        base.Start();
        DogScript.InitAddTf("other/fbx/Textures/add_water");
        Tool.ActComp(true, DogScript.DogAddValTf);
        return true;
    }

    /// <summary>
    /// addFlag carries WaterDO's result for this tick; PopAddTf runs after it.
    /// </summary>
    public override CmdRetState DoSomething()
    {
        CmdRetState state = base.DoSomething();
        state.setAITime = true;
        state.doFlag = true;
        state.addFlag = DogScript.WaterDO();
        DogScript.PopAddTf();
        return state;
    }

    /// <summary>
    /// Mirrors CmdEat.End, clearing target slot 1 instead of 0.
    /// </summary>
    public override bool End()
    {
        base.End();
        DogScript.ClearTarget(1);
        if (DogScript != null)
        {
            if (DogScript.DogAddValTf != null)
            {
                Tool.ActComp(false, DogScript.DogAddValTf);
            }
            
        }
        
        if (userId != DataFactory.MyUserId)
        {
            TaskManager.TaskExecute(20, 1);
        }

        if (InterUI.i != null && InterUI.i.intering)
        {
            AnimationManager.PlayTargetAnimation(DogTf, "cmd_ia_end");
        }
        return true;
    }
}

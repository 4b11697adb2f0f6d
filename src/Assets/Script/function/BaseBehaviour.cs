/*
 * Turns finger input and animation start and end notices into state on a scene object, and picks
 * the next animation when a one-shot animation finishes. Awake resolves the Animation and the
 * object's name, and then the Finger methods record each touch phase before calling overridable
 * hooks. PlayAnimNoticeStart marks an animation name as pending in playOnceDict. PlayAnimNoticeEnd
 * and PlayAnimNoticeInterrupt act only while that mark is set, and they clear it. Per-object
 * command state is read from DataFactory CmdData, keyed by object or character name.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BaseBehaviour : AbstractBaseBehaviour
{
    protected FingerTouch beginEvt;
    protected FingerTouch moveEvt;
    protected FingerTouch endEvt;
    protected FingerTouch cancelEvt;

    protected float beginTime;
    protected float moveTime;
    protected float endTime;
    protected float cancelTime;

    protected bool begin;
    protected bool moved;
    protected bool ended;

    public Animation anim;

    public string nowCmdB = string.Empty;

    /// <summary>
    /// Maps an animation name to whether a start notice is still waiting for its end or interrupt;
    /// a missing key and false both mean nothing is pending.
    /// </summary>
    private Dictionary<string, bool> playOnceDict = new Dictionary<string, bool>();

    //对象名
    protected string targetName;

    private string charaName;

    /// <summary>
    /// Empty when Awake found no Animation, so callers that key data by this name must handle the
    /// empty case.
    /// </summary>
    public string characterName
    {
        get
        {
            if (anim == null)
            {
                return string.Empty;
            }
            else
            {
                return anim.name;
            }
        }
    }

    public void Awake()
    {
    
        // Must run before AwakeFunc, so that subclass setup already sees anim and targetName.
        anim = GameUtils.FindAnim(transform);
        targetName = transform.gameObject.name;
        AwakeFunc();
        


    }

    public virtual void AwakeFunc()
    {
       
    }

    public virtual void StartFunc()
    {

    }

    public void Start()
    {
        // In PvP mode, subclass start logic is skipped entirely.
        if (ClientBattleManager.i.IsInPvpMode == false)
        {
            StartFunc();
        }
    }

    public void CatchFrisbee()
    {
        anim.transform.GetComponent<AiAnim>().CatchFrisbee();
    }

    public void FingerBegin(FingerTouch evt)
    {
        Debug.Log("[BaseBehaviour.FingerBegin] [" + name + "] targetName = " + targetName);
        this.beginEvt = evt;
        this.beginTime = Time.time;
        this.ended = false;
        this.moved = false;
        this.begin = true;
        this.FingerTouchBegin(evt);
    }

    public void FingerMove(FingerTouch evt)
    {
        this.moveEvt = evt;
        this.moveTime = Time.time;
        this.moved = true;
        this.begin = true;
        this.ended = false;
        this.FingerTouchMove(evt);
    }

    /// <summary>
    /// Ending a touch stamps both the end and the cancel fields, the same as FingerCancel, so later
    /// code can read either one.
    /// </summary>
    public void FingerEnd(FingerTouch evt)
    {
        this.endEvt = evt;
        this.cancelEvt = evt;
        this.endTime = Time.time;
        this.cancelTime = Time.time;
        this.begin = false;
        this.moved = false;
        this.ended = false;
        this.FingerTouchEnd(evt);
    }

    public void FingerCancel(FingerTouch evt)
    {
        this.cancelEvt = evt;
        this.endEvt = evt;
        this.endTime = Time.time;
        this.cancelTime = Time.time;
        this.begin = false;
        this.moved = false;
        this.ended = false;
        this.FingerTouchCancel(evt);
    }

    public override void FingerTouchBegin(FingerTouch evt)
    {
    }

    public override void FingerTouchMove(FingerTouch evt)
    {
    }

    public override void FingerTouchEnd(FingerTouch evt)
    {
    }

    public override void FingerTouchCancel(FingerTouch evt)
    {
    }

    public override void PlayAnimNoticeEnd(AnimState param)
    {
        // Repeated or unmatched end notices are ignored: only the first end after a start gets
        // past this check.
        if (!playOnceDict.ContainsKey(param.ObjectAnimName) || !playOnceDict[param.ObjectAnimName])
        {
            return;
        }

        playOnceDict[param.ObjectAnimName] = false;

        CmdData db = DataFactory.GetData<CmdData>(param.ObjectName);

        // While the object is in "conForFrisbee", the notice is used up but no follow-up animation
        // is chosen.
        if (db.NowState.Equals("conForFrisbee"))
        {
            return;
        }

        // The state moved to another behaviour during playback, so the mark is set again, which
        // lets PlayAnimNoticeInterrupt pass its own flag check and handle the notice as an
        // interrupt.
        if (!db.NowState.Equals(param.behaviourName))
        {
            playOnceDict[param.ObjectAnimName] = true;
            PlayAnimNoticeInterrupt(param);
            return;
        }


        // IsDoing is cleared before the EndCondition check, so it stays false even when the method
        // returns early.
        db.IsDoing = false;

        if (!db.Now.EndCondition())
        {
            return;
        }


        BehavBaseData data = BehavBase.GetBehavBaseData(db.NowBehav);

        // The follow-up is chosen in priority order: go back to the previous behaviour, then the
        // behaviour's Next, then the queued db.Next (used once and cleared), then the command's
        // AutoNext, then the previous animation. At most one of these is played.
        if (data.GotoPre && !CommonUtils.IsEmpty(db.PreBehav))
        {
            AnimationManager.GetInstance(param.ObjectName).PlayTargetAnimation(anim, db.NowState, db.PreBehav);
        }
        else if (!CommonUtils.IsEmpty(data.Next))
        {
            AnimationManager.GetInstance(param.ObjectName).PlayTargetAnimation(anim, db.NowState, data.Next);
        }
        else if (db.Next != null)
        {
            AnimationManager.GetInstance(param.ObjectName).PlayTargetAnimation(anim, db.NextState);
            db.Next = null;
        }
        else if (!CommonUtils.IsEmpty(db.NowCmdBaseData.AutoNext))
        {
            AnimationManager.GetInstance(param.ObjectName).PlayTargetAnimation(anim, db.NowCmdBaseData.AutoNext);
        }
        else if (db.NowCmdBaseData.gotoPre)
        {
            AnimationManager.GetInstance(param.ObjectName).PlayPreAnim(anim);
        }


        // Runs whenever EndCondition passed, even if no branch above played anything.
        EndFuncExecute(param);

    }

    public void ClearAll()
    {
        if (playOnceDict != null)
        {
            playOnceDict.Clear();
        }
    }

    public void ForceEnd(AnimState param)
    {
        // Runs even when this animation has no entry in the map.
        CheckState();

        if (!playOnceDict.ContainsKey(param.ObjectAnimName))
        {
            return;
        }

        // Drops the entry itself, so a later end notice fails the ContainsKey check and is
        // ignored.
        playOnceDict.Remove(param.ObjectAnimName);
    }

    private void CheckState()
    {
        if (CommonUtils.IsEmpty(characterName))
        {
            return;
        }

        // Looks at the other dog paired with this character. If that dog is in "t_sick_lick", it
        // is moved on to its next step.
        Transform trf = DogMgr.i.GetAnotherDog(characterName);

        if (trf == null)
        {
            return;
        }

        CmdData db = DataFactory.GetData<CmdData>(trf.name);

        switch (db.NowState)
        {
            case "t_sick_lick":
                db.Now.PlayNext();
                break;
        }
    }

    private void EndFuncExecute(AnimState param)
    {
        // Per-behaviour extras after an end; "shit" and unlisted behaviours add nothing.
        switch (param.behaviourName)
        {
            case "shit":
                break;

            case "fangxia":
                AnimationManager.GetInstance(characterName).PlayTargetAnimation(anim, "aiSit");
                break;
            case "jie":
                AnimationManager.GetInstance(name).PlayTargetAnimation(animation, "goback");
                break;
        }
    }

    public override void PlayAnimNoticeStart(AnimState param)
    {
        if (playOnceDict.ContainsKey(param.ObjectAnimName))
        {
            playOnceDict[param.ObjectAnimName] = true;
        }
        else
        {
            playOnceDict.Add(param.ObjectAnimName, true);
        }
    }

    public override void PlayAnimNoticeInterrupt(AnimState param)
    {
        Debug.Log("[BaseBehaviour] PlayAnimOnceInterrupt " + param.ObjectAnimName);

        if (!playOnceDict.ContainsKey(param.ObjectAnimName) || !playOnceDict[param.ObjectAnimName])
        {
            return;
        }


        // Reads state by characterName, whereas PlayAnimNoticeEnd reads it by param.ObjectName.
        CmdData db = DataFactory.GetData<CmdData>(characterName);

        // If the character is still in the behaviour this animation belongs to, the mark is kept.
        if (db.NowState.Equals(param.behaviourName))
        {
            return;
        }

        playOnceDict[param.ObjectAnimName] = false;




        // If the current animation is "run", the AIFollow movement on this object is stopped.
        if (DataFactory.GetData<CmdData>(characterName).NowAnim.Equals("run"))
        {
            GetComponent<AIFollow>().MoveStop(true);
        }
    }


}

/*
 * Keeps one AnimationManager per name in a static dictionary and drives command-state changes for
 * the dog of that name. PlayTargetAnimation calls ChangeState, which runs CheckCondition, the
 * sickness, duplicate and lookup checks and the behaviour's own Condition, then decides whether
 * the current command may be interrupted through breakeds, pre lists, BreakOnly, BreakedType and
 * BreakedSpecial. On success the shared CmdData gets new Now, Pre and possibly Next behaviours.
 * PlayAnim then starts the new behaviour, or replays the state with an explicit or AutoNext
 * behaviour when Start returns false. PlaySound times sounds against the clip length as a
 * coroutine on Global.i, and ChgSpeed rescales the current animation.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class AnimationManager
{
    /// <summary>
    /// Private so instances come only from GetInstance, which caches them by name.
    /// </summary>
    private AnimationManager(string name)
    {
        this.name = name;
    }
    /// <summary>
    /// Resolves the manager for the main dog key on first access and keeps it in myMgr until
    /// LogoutGC clears it, so a later change of mainDogData.key is not seen before then.
    /// </summary>
    public static AnimationManager MyMgr
    {
        get
        {
            if (myMgr == null)
            {
                myMgr = GetInstance(DataFactory.MyUserData.mainDogData.key);
            }
            return myMgr;
        }
    }
    #region  mngDict
    private string name;
    /// <summary>
    /// Managers keyed by name; nothing in this class removes entries, so a repeated name always
    /// yields the same object.
    /// </summary>
    private static Dictionary<string, AnimationManager> mngDict = new Dictionary<string, AnimationManager>();
    private static AnimationManager myMgr;
    #endregion

    /// <summary>
    /// Returns the registered manager for name or creates and registers one; a null name makes the
    /// Dictionary lookup throw.
    /// </summary>
    public static AnimationManager GetInstance(string name)
    {
        if (mngDict.ContainsKey(name))
        {
            return mngDict[name];

        }
        else
        {
            AnimationManager newMgr = new AnimationManager(name);

            mngDict[name] = newMgr;

            return newMgr;
        }
    }
    /// <summary>
    /// Game-rule gate run before any transition logic; false vetoes the state. The rules apply in
    /// order: dress, the interaction-flag rules for Type "7", the end-to-stand rule, then the task
    /// run block. While NowState is "dress", only "stand" passes.
    /// </summary>
    private bool CheckCondition(string state)
    {
        CmdData nextCmdData = DataFactory.GetData<CmdData>(name);
        if ("dress".Equals(nextCmdData.NowState) && state != "stand")
        {
            return false;
        }
        // With a Type "7" current command and InterMng.Instance.interFlag set, everything except
        // "park" and "cmd_ia_end" is refused unless it is the follow-up that matches the take-to
        // state, e.g. NowState "cmd_ia_take_food_to" accepts only "forEat" or "eatRotate".
        if (state != "park" && nextCmdData.NowCmdBaseData.Type == "7" && InterMng.Instance.interFlag && state != "cmd_ia_end")
        {
            if (nextCmdData.NowState == "cmd_ia_take_food_to")
            {
                if (state == "forEat" || state == "eatRotate")
                {
                    return true;
                }
            }
            if (nextCmdData.NowState == "cmd_ia_take_water_to")
            {
                if (state == "forDrink" || state == "drinkRotate")
                {
                    return true;
                }
            }
            return false;
        }
        if (state != "park")
        {
            // Without that flag, a Type "7" current command may only move to another Type "7"
            // state; from "cmd_ia_end_to_stand", only "stand" or a Type "7" target passes.
            if (nextCmdData.NowCmdBaseData.Type == "7" && nextCmdData.NowState != "cmd_ia_end_to_stand"
                && CmdBase.GetCmdBaseDataByCmdName(name, state).Type != "7")
            {
                return false;
            }else if(nextCmdData.NowState == "cmd_ia_end_to_stand" && state != "stand"
                && CmdBase.GetCmdBaseDataByCmdName(name, state).Type != "7")
            {
                return false;
            }
        }
        // While any of the listed tasks is current, "run" and "run_back" are refused.
        if (TaskManager.IsCurrentTask("10001") || TaskManager.IsCurrentTask("10002")
            || TaskManager.IsCurrentTask("10003") || TaskManager.IsCurrentTask("10010"))
        {
            if (state == "run" || state == "run_back")
            {
                return false;
            }
        }
        return true;
    }
    /// <summary>
    /// Returns true only when the shared CmdData was switched to the new command. It calls ReInit
    /// on the new behaviour but not Start; PlayTargetAnimation does that through PlayAnim.
    /// </summary>
    public bool ChangeState(string state)
    {
        if (CommonUtils.IsEmpty(state))
        {
            return false;
        }
        if (!CheckCondition(state))
        {
            return false;
        }
        CmdData tCmdData = DataFactory.GetData<CmdData>(name);

        GameData tGameData = DataFactory.GetData<GameData>(name);
        // A sick dog may only enter commands whose sickCanDo is set; otherwise message 10016 is
        // shown with the dog's name. A state with no CmdBaseData passes here and is rejected
        // further down.
        if (tGameData.IsSick)
        {
            CmdBaseData tCmdBaseData = CmdBase.GetCmdBaseDataByCmdName(name, state);
            if (tCmdBaseData != null && !(tCmdBaseData.sickCanDo))
            {
                //生病了
                string tMsg = MsgManager.GetMsgContent("10016", new string[] { tGameData.Name });
                NoticeUi.iNote(tMsg);
                return false;
            }
        }

        // Requesting the current state returns false, so repeated calls do not restart it.
        if (state.Equals(tCmdData.NowState))
        {
            return false;
        }
        CmdBaseData nextCmdBaseData = CmdBase.GetCmdBaseDataByCmdName(name, state);
        if (nextCmdBaseData == null)
        {
            Debug.LogWarning("[AnimationManager.ChangeState] no this CmdBaseData : " + state);
            return false;
        }
        // The behaviour object's own Condition can still veto the switch after the data lookup
        // succeeded.
        CmdBehavBase tCBB = CmdBehavClses.GetCmdBehavCls(name, state);
        if (!tCBB.Condition())
        {
            return false;
        }

        //end the old cmd
        CmdBaseData nowCmd = DataFactory.GetData<CmdData>(name).NowCmdBaseData;
        bool chk = false;
        bool hasBreak = false;

        //check with breakeds
        string[] breakeds = nowCmd.breakeds;
        // Interrupt rules are tried in turn until one allows it: the current command's breakeds
        // naming state, the next command's pre list, breakedTypes, then the special case. Example:
        // breakeds = {"sit"} lets "sit" through at once; with the same list and state "run",
        // hasBreak is set, so an empty pre list skips BreakOnly and the check falls through to
        // BreakedType.
        if (breakeds != null && breakeds.Length > 0)
        {
            hasBreak = true;
            foreach (string b in breakeds)
            {
                if (b.Equals(state))
                {
                    chk = true;
                    break;
                }
            }
        }
        if (!chk)
        {
            string[] pres = nextCmdBaseData.pre;
            // With no pre list, breakedOnly is consulted only when the current command has no
            // breakeds list at all.
            if (pres == null || pres.Length <= 0)
            {
                if (!hasBreak)
                {
                    chk = BreakOnly(nowCmd, nextCmdBaseData);
                }
            }
            else
            {
                if (!chk)
                {
                    // An "all" entry defers to BreakOnly without ending the loop; an entry equal
                    // to the current state, ignoring case, allows the switch outright.
                    foreach (string pre in pres)
                    {
                        if (pre == "all")
                        {
                            chk = BreakOnly(nowCmd, nextCmdBaseData);
                        }
                        else if (CommonUtils.EqualsIgnoreCase(tCmdData.NowState, pre))
                        {
                            chk = true;
                            break;
                        }
                    }
                }
            }
        }


        //check with breakedTypes
        if (!chk)
        {
            chk = BreakedType(nowCmd, nextCmdBaseData);
        }
        //check with special
        if (!chk)
        {
            chk = BreakedSpecial(nowCmd, nextCmdBaseData);
        }
        if (!chk)
        {
            return false;
        }

        #region change cmd
        //执行上个动作的结束事件
        tCmdData.Now.PreEnd();
        //状态是是否动作中
        if (tCmdData.IsDoing)
        {
            tCmdData.IsDoing = false;
        }
        //是否看着用户
        tCmdData.LookAt = nextCmdBaseData.lookAt;
        //change animation state

        if (DogMgr.i.GetDog(name) != null)
        {
            // The dog script gets the old NowState and the new state before CmdData.Now is
            // replaced, so it sees the transition while the data still reports the old state.
            DogMgr.i.GetDog(name).GetComponent<BaseDogScript>().ChangeState(tCmdData.NowState, state);
        }

        //是否需要更换上一个动作
        if (!state.Equals(tCmdData.NowState))
        {
            // state cannot equal NowState here because of the earlier return, so Pre always
            // becomes the outgoing behaviour.
            tCmdData.Pre = tCmdData.Now;
        }
        //是否需要预先动作
        string preState = nextCmdBaseData.GetPreCmd(tCmdData.NowState);
        if (!CommonUtils.IsEmpty(preState))
        {
            if (tCmdData.Pre.EndCondition())
            {
                tCmdData.Pre.End();
            }
            tCmdData.Next= CmdBehavClses.GetCmdBehavCls(name, state);
            state = preState;

        }
        tCmdData.Now = CmdBehavClses.GetCmdBehavCls(name, state);
        tCmdData.Now.ReInit();

        //if not ai, don't update
        if (tCmdData.Now.cmdBaseData.Type != "1")
        {
            // A Type other than "1" records the entry time in AITime. Type "1" sets it to 0 and
            // hands the state to the dog's AiAnim. The false returns for a missing dog or PvP mode
            // come after CmdData has already changed, so false here does not mean nothing changed.
            tCmdData.AITime = Time.time;
        }
        else
        {
            tCmdData.AITime = 0;
            Transform dog = DogMgr.i.GetDog(name);
            if (dog == null)
            {
                return false;
            }
            if (ClientBattleManager.i.IsInPvpMode)
            {
                return false;
            }
           
            dog.GetComponent<AiAnim>().UpdateNowBehaviour(state);

        }
        #endregion change cmd

        return true;
    }

    /// <summary>
    /// Extra hard-coded rule: from "cmd_ai_paxia_loop", any command not of Type "1" may interrupt.
    /// </summary>
    private bool BreakedSpecial(CmdBaseData nowCmd, CmdBaseData nextCmd)
    {
        if (nowCmd.Name == "cmd_ai_paxia_loop" && nextCmd.Type != "1")
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Allows the switch when nextCmd.Type is listed in the current command's breakedTypes; a null
    /// or empty list allows nothing.
    /// </summary>
    private bool BreakedType(CmdBaseData nowCmd, CmdBaseData nextCmd)
    {


        if (nowCmd.breakedTypes == null || nowCmd.breakedTypes.Length <= 0)
        {
            return false;
        }
        foreach (string s in nowCmd.breakedTypes)
        {
            if (s == nextCmd.Type)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Opposite default to BreakedType: a null or empty breakedOnly allows any next command,
    /// otherwise only listed names pass. Example: breakedOnly = {"stand"} lets "stand" through and
    /// blocks "sit".
    /// </summary>
    private bool BreakOnly(CmdBaseData nowCmd, CmdBaseData nextCmd)
    {
        bool chk = false;
        if (nowCmd.breakedOnly == null || nowCmd.breakedOnly.Length <= 0)
        {
            chk = true;
        }
        else
        {
            foreach (string bo in nowCmd.breakedOnly)
            {
                if (nextCmd.Name == bo)
                {
                    chk = true;
                    break;
                }
            }
        }

        return chk;
    }

    /// <summary>
    /// The manager is found by the transform's name, so the dog object's name must match the key of
    /// its CmdData.
    /// </summary>
    public static bool PlayTargetAnimation(Transform dog, string behav)
    {
        return GetInstance(dog.name).PlayTargetAnimation(dog.animation, behav);
    }
    public static bool PlayTargetAnimation(string name, string behav)
    {
        Transform dog = DogMgr.i.GetDog(name);
        // The dog must exist for name, since dog.name and dog.animation are read directly.
        return GetInstance(dog.name).PlayTargetAnimation(dog.animation, behav);
    }
    public bool PlayTargetAnimation(Animation anim, string playCmd)
    {
        return PlayTargetAnimation(anim, playCmd, -1);
    }
    /// <summary>
    /// The shorter overloads pass speed -1 on to EndStart. After a successful ChangeState this ends
    /// the previous behaviour's animation part, plays the current NowBehav, starts the new one's
    /// animation part and schedules its sounds.
    /// </summary>
    public bool PlayTargetAnimation(Animation anim, string playCmd, float speed)
    {
        if (CommonUtils.IsEmpty(playCmd))
        {
            return false;
        }
        bool chk = ChangeState(playCmd);
        if (chk)
        {
            CmdData tCmd = DataFactory.GetData<CmdData>(name);
            tCmd.Pre.BehavEnd();
            PlayAnim(anim, tCmd, speed, tCmd.NowBehav);
            tCmd.Now.BehavStart();
            Global.i.StartCoroutine(PlaySound(anim, tCmd));

            return true;
        }
        return false;
    }
    /// <summary>
    /// 只改变当前播放的动画，方便动态改变animtion
    /// </summary>
    /// <param name="behav">改变动作行为</param>
    /// <returns></returns>
    public bool PlayTargetAnimation(Animation anim, string playCmd, string behav)
    {
        // No ChangeState or rule check runs here. The current behaviour's animation part ends,
        // NowBehav is replaced and PlayNowBehav starts it; the result is always true.
        CmdData tCmd = DataFactory.GetData<CmdData>(name);
        tCmd.Now.BehavEnd();
        tCmd.NowBehav = behav;
        PlayNowBehav(anim, tCmd);
        Global.i.StartCoroutine(PlaySound(anim, tCmd));

        return true;
    }

    public void PlayAnim(Animation anim, CmdData cmdData)
    {
        PlayAnim(anim, cmdData, -1);
    }

    /// <summary>
    /// Ends Pre, then runs Now through PreStart and Condition; a false Condition stops before
    /// Start. A true Start finishes with EndStart(speed). A false Start replays the current state
    /// through the behav-only overload, using behav or, when none was given, the NowBehav of the
    /// AutoNext command; nothing more happens if that is empty too.
    /// </summary>
    public void PlayAnim(Animation anim, CmdData cmdData, float speed, string behav)
    {
        CmdBehavBase tCmdPre = cmdData.Pre;
        if (tCmdPre != null)
        {
            tCmdPre.End();
        }

        CmdBehavBase tCmdBehavBase = cmdData.Now;
        tCmdBehavBase.PreStart();
        if (!tCmdBehavBase.Condition())
        {
            return;
        }
        if (tCmdBehavBase.Start())
        {
            tCmdBehavBase.EndStart(speed);
        }
        else
        {
            if (CommonUtils.IsEmpty(behav))
            {
                string autoNext = tCmdBehavBase.cmdBaseData.AutoNext;
                behav = CmdBehavClses.GetCmdBehavCls(name, autoNext).NowBehav;
            }
            if (CommonUtils.IsEmpty(behav))
            {
                return;
            }
            GetInstance(name).PlayTargetAnimation(DogMgr.i.GetDog(name).animation, cmdData.NowState, behav);
        }

    }
    public void PlayAnim(Animation anim, CmdData cmdData, float speed)
    {
        PlayAnim(anim, cmdData, speed, null);
    }
    /// <summary>
    /// BehavStart true leads to EndBehavStart. False moves on to the AutoNext command through the
    /// full PlayTargetAnimation, so ChangeState and all its checks apply.
    /// </summary>
    public void PlayNowBehav(Animation anim, CmdData cmdData)
    {
        //只有动画，没有事件
        CmdBehavBase tCmdBehavBase = cmdData.Now;
        if (tCmdBehavBase.BehavStart())
        {
            tCmdBehavBase.EndBehavStart();
        }
        else
        {
            GetInstance(name).PlayTargetAnimation(DogMgr.i.GetDog(name).animation, tCmdBehavBase.cmdBaseData.AutoNext);
        }
    }

    /// <summary>
    /// Plaies the pre anim.
    /// </summary>
    /// <param name="anim">Anim.</param>
    public void PlayPreAnim(Animation anim)
    {
        // Swaps Now and Pre so the previous command becomes current without ChangeState's checks,
        // then repeats the play sequence of PlayTargetAnimation and pushes NowState to AiAnim. A
        // second call swaps them back.
        CmdData tCmdData = DataFactory.GetData<CmdData>(name);
        Debug.Log("[AnimationManager.PlayPreAnim] preState = " + tCmdData.PreState);
        CmdBehavBase temp = tCmdData.Now;
        tCmdData.Now = tCmdData.Pre;
        tCmdData.Pre = temp;

        tCmdData.Pre.BehavEnd();
        PlayAnim(anim, tCmdData);
        tCmdData.Now.BehavStart();
        Global.i.StartCoroutine(PlaySound(anim, tCmdData));
        tCmdData.LookAt = tCmdData.NowCmdBaseData.lookAt;

        DogMgr.i.GetDog(name).GetComponent<AiAnim>().UpdateNowBehaviour(tCmdData.NowState); ;
    }

    /// <summary>
    /// Plaies the sound.
    /// </summary>
    /// <returns>The sound.</returns>
    /// <param name="anim">Anim.</param>
    /// <param name="cmdData">Cmd data.</param>
    public IEnumerator PlaySound(Animation anim, CmdData cmdData)
    {
        BehavBaseData behavData = BehavBase.GetBehavBaseData(cmdData.NowBehav);
        AnimBaseData animData = AnimBase.GetAnimBaseData(behavData.Anim);
        // Delays are fractions of this clip length. Example: a 3 s clip in "helloLoopBark" waits
        // 10 * 3 / 30 = 1 s before each of the two barks.
        float len = anim[animData.BehavBase].clip.length;
        float wait = 0;
        //声音，0‘自己’:1'路人' 2'主场景当前狗' 3‘其他狗’
        int audio = 2;
        // The channel stays 2 only when this manager's name is iDog's name, and becomes 3
        // otherwise.
        if (DogMgr.i.iDog == null || !name.Equals(DogMgr.i.iDog.name))
        {
            audio = 3;
        }
        GameData gameData = null;
        switch (animData.Name)
        {
            case "drinkLoop":
                SoundManager.Instance.PlaySound("drinking", true, audio);
                break;
            case "eatLoop":
                SoundManager.Instance.PlaySound("eating", true, audio);
                break;
            case "sitBark":
                // Scale above 0.6 picks the deeper bark. GameData is fetched by anim.name, so the
                // Animation's object name must match the data key.
                gameData = DataFactory.GetData<GameData>(anim.name);
                if (gameData.Scale > 0.6f)
                {
                    SoundManager.Instance.PlaySound("bark2", false, audio);
                }
                else
                {
                    SoundManager.Instance.PlaySound("bark", false, audio);
                }
                break;
            case "run":
                if (Global.i.loc == Locale.Room)
                {
                    SoundManager.Instance.PlaySound("run_room", true, audio);
                }
                else if (Global.i.loc == Locale.Yard)
                {
                    SoundManager.Instance.PlaySound("run_yard", true, audio);
                }
                break;
            case "helloLoopBark":
                gameData = DataFactory.GetData<GameData>(anim.name);
                if (gameData.Scale > 0.6f)
                {
                    wait = 10f * len / 30;
                    yield return new WaitForSeconds(wait);
                    SoundManager.Instance.PlaySound("bark", false, audio);
                    wait = 10f * len / 30;
                    yield return new WaitForSeconds(wait);
                    SoundManager.Instance.PlaySound("bark2", false, audio);
                }
                else
                {
                    wait = 10f * len / 30;
                    yield return new WaitForSeconds(wait);
                    SoundManager.Instance.PlaySound("small_bark2", false, audio);
                    wait = 10f * len / 30;
                    yield return new WaitForSeconds(wait);
                    SoundManager.Instance.PlaySound("small_bark2", false, audio);
                }
				break;
            case "standupLoopBark":
                gameData = DataFactory.GetData<GameData>(anim.name);
                if (gameData.Scale > 0.6f)
                {
                    // Waits of 6/20 and then 13/20 of the clip put the barks at 30% and 95% of it;
                    // a 2 s clip barks at 0.6 s and 1.9 s.
                    wait = 6f * len / 20;
                    yield return new WaitForSeconds(wait);
                    SoundManager.Instance.PlaySound("bark", false, audio);
                    wait = 13f * len / 20;
                    yield return new WaitForSeconds(wait);
                    SoundManager.Instance.PlaySound("bark2", false, audio);
                }
                else
                {
                    wait = 6f * len / 20;
                    yield return new WaitForSeconds(wait);
                    SoundManager.Instance.PlaySound("small_bark2", false, audio);
                    wait = 13f * len / 20;
                    yield return new WaitForSeconds(wait);
                    SoundManager.Instance.PlaySound("small_bark2", false, audio);
                }
                break;
			case "bark":
                gameData = DataFactory.GetData<GameData>(anim.name);
                if (gameData.Scale > 0.6f)
                {
                    SoundManager.Instance.PlaySound("bark2", false, audio);
                }
                else
                {
                    SoundManager.Instance.PlaySound("bark", false, audio);
                }
                break;
            case "backBD":
                gameData = DataFactory.GetData<GameData>(anim.name);
                // A large dog barks once at once. A small dog barks at 49/90 and 59/90 of the
                // clip.
                if (gameData.Scale > 0.6f)
                {
                    SoundManager.Instance.PlaySound("bark", false, audio);
                }
                else
                {
                    wait = 49f * len / 90;
                    yield return new WaitForSeconds(wait);
                    SoundManager.Instance.PlaySound("small_bark2", false, audio);
                    wait = 10f * len / 90;
                    yield return new WaitForSeconds(wait);
                    SoundManager.Instance.PlaySound("small_bark2", false, audio);
                }
                break;
            case "washEnd":
                SoundManager.Instance.PlaySound("washEnd", true, audio);
                // The clean sound follows one full clip length after the washEnd sound starts.
                wait = len;
                yield return new WaitForSeconds(wait);
                SoundManager.Instance.PlaySound("clean", false, audio);
                break;
            case "howl":
                SoundManager.Instance.PlaySound("howl", false, audio);
                break;
            case "sickLoop":
                SoundManager.Instance.PlaySound("sick_bark", false, audio);
                break;
            case "sickSleepLoop":
                SoundManager.Instance.PlaySound("sleep", false, audio);
                break;
            default:
                break;
        }

    }

    /// <summary>
    /// Replays the current animation looping at speed val on the command's layer. In "parkWalk",
    /// val up to 0.25 gives 1.6 + 8 * val on the walk clip, and above that switches to "run" at 1.3
    /// + 1.3 * (val - 0.25). Example: 0.2 gives 3.2, and 0.45 gives run at 1.56.
    /// </summary>
    public void ChgSpeed(Animation anim, float val)
    {
        CmdData cmd = DataFactory.GetData<CmdData>(name);
        string aniRes = AnimBase.GetAnimBase(BehavBase.GetBehavBaseData(cmd.NowBehav).Anim);
        switch (cmd.NowState)
        {
            case "parkWalk":
                float die = 0.25f;
                if (val > die)
                {
                    val -= die;
                    aniRes = "run";
                    val = 1.3f + 1.3f * val;
                }
                else
                {
                    val = 1.6f + 8 * val;
                }
                break;
            default: break;
        }

        GameUtils.PlayAnim(anim, aniRes, val, WrapMode.Loop, cmd.NowCmdBaseData.layer, PlayMode.StopSameLayer);
    }
    /// <summary>
    /// Clears only the cached main-dog manager so MyMgr resolves again from the next main dog key;
    /// the per-name dictionary is left as is.
    /// </summary>
    public static void LogoutGC()
    {
        myMgr = null;
    }
}

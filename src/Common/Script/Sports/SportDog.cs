/*
 * Holds one dog's race state and drives its model: speed currS, track height currH, acceleration
 * and its queue of props. Sport calls UpdAcce and LogciH each frame and ChkProp feeds it props,
 * whose callbacks move the dog through Prep, Ready, Gun, End and Over and report back to Sport.
 * Jumps, falls and stops save the running speed with Pause, and Go restores it through Revert.
 * CalcPath uses kinematics over SportMgr's prop list to predict a finish time and a hit pattern,
 * and IsRdm reads those outcomes back in Bet mode.
 */
using UnityEngine;
using System.Text;
using System.Collections;
using System.Collections.Generic;
    
public class SportDog
{
    public SportState state;
    public User u;
    public int idx;
    /// <summary>
    /// Lane whose simulated outcomes this dog replays in Bet mode, assigned by Sport.RankDog.
    /// </summary>
    public int bIdx;
    /// <summary>
    /// Selects the speedDs and speedTs entry that CalcPath uses for a speed prop.
    /// </summary>
    public int speedIdx = 1;
    public float currS;
    /// <summary>
    /// Reads SportMgr.i, so a SportMgr must exist when a dog is created.
    /// </summary>
    public float currH = SportMgr.i.bornH;
    public bool isFit;
    public bool isSpeed;
    public string path;
    public string time;
    public string log;

    /// <summary>
    /// When false, UpdAcce keeps goA even outside the minS-to-maxS band.
    /// </summary>
    private bool isReviseS = true;
    /// <summary>
    /// Speed saved by Pause and restored by Revert, so the first Go starts the dog at 90.
    /// </summary>
    private float tempS = 90f;
    private float minS = 60f;
    private float maxS = 180f;
    private float currA;
    private float goA = 30f;
    private float aboveA = -60f;
    private float belowA = 60f;
    /// <summary>
    /// sAcce is added to goA at the gun, and eAcce replaces it after the end line. sDelay is the
    /// wait before the gun takes effect, and eDelay the run-out before Over.
    /// </summary>
    private float sAcce = Tool.Rdm(0, 1);
    private float eAcce = Tool.Rdm(-120, -100);
    private float sDelay = Tool.Rdm(0, 0.5f);
    private float eDelay = Tool.Rdm(0.5f, 1);
    private static Dictionary<string, int> pk;

    private float jumpD = 90f;
    private float jumpS = 120f;
    private float fallD = 50f;
    private float fallS = 80f;
    /// <summary>
    /// Set in the constructor: jumpT = 90 / 120 = 0.75 s and fallT = 50 / 80 = 0.625 s.
    /// </summary>
    private float jumpT;
    private float fallT;

    /// <summary>
    /// A non-player dog gets a prop's effect with chance 0.6 for fit props and 0.4 otherwise.
    /// jumpSP and jumpSFP scale speed on a jump outside and inside the fit window.
    /// </summary>
    private float fitP = 0.6f;
    private float unfitP = 0.4f;
    private float jumpSP = 0.8f;
    private float jumpSFP = 1f;

    private LinkedList<BaseProp> props = new LinkedList<BaseProp>();
    /// <summary>
    /// Cursor to the first prop not yet passed; GetProp advances it.
    /// </summary>
    private LinkedListNode<BaseProp> propNode;
    private BaseDogScript model;

    public SportDog(bool isIDog, BaseDogScript _model)
    {
        model = _model;
        // The player dog waits 0 to 0.25 s instead of 0 to 0.5 s.
        if (isIDog) { sDelay *= 0.5f; }
        jumpT = jumpD / jumpS;
        fallT = fallD / fallS;
    }

    public void Reset()
    {
        isFit = false;
        isSpeed = false;
    }

    public void AddProp(BaseProp prop)
    {
        prop.dog = this;
        props.AddLast(prop);
        // Only the first add sets the cursor; later props are reached through Next.
        if (propNode == null) { propNode = props.First; }
        // If the dog is already past an added end line's minH, currH is clamped to it and the
        // model is placed dualH below the line's x.
        if (prop is ELineProp && currH > prop.data.minH)
        {
            currH = prop.data.minH;
            float x = Tool.CompX(prop) - Sport.i.dualH;
            Tool.CompX(model, x);
        }
	}

    public BaseProp GetProp()
    {
        BaseProp prop = null;
        while (true)
        {
            // Returns null once the list is exhausted; the cursor stays on the returned prop, so
            // the next call starts there.
            if (propNode == null) { break; }
            prop = propNode.Value;
            if (prop != null && !prop.isPass) { break; }
            propNode = propNode.Next;
            prop = null;
        }
        return prop;
    }

    public float Pause(float speed)
    {
        // Returns the previously saved speed. A second Pause before Revert overwrites the first
        // saved speed. For example, currS 80 and Pause(120) leave tempS 80 and currS 120.
        float old = tempS;
        tempS = currS;
        currS = speed;
        return old;
    }

    public void Revert()
    {
        currS = tempS;
        tempS = 0;
    }

    public bool IsRdm(PropData data)
    {
        bool isFit = data.type.isFit;
        bool isBool = false;
        // In Pract and Match, the player dog gets the effect exactly when the prop is not a fit
        // prop, while other dogs roll. In Bet, the outcome CalcPath recorded for lane bIdx is
        // replayed, so CalcPath and RankDog must run first.
        switch (Sport.i.mode)
        {
            case SportMode.Pract:
            case SportMode.Match:
                isBool = this == Sport.i.iDog ? (!isFit) : (IsRdm(isFit));
                break;
            case SportMode.Bet: isBool = data.isAffects[bIdx]; break;
        }
        Log("IsRdm", isBool);
        return isBool;
    }

    private bool IsRdm(bool isFit)
    {
        return Tool.IsRdm(isFit ? fitP : unfitP);
    }

    public bool IsEndOver()
    {
        return state == SportState.End || state == SportState.Over;
    }

    public bool IsPrepEnd()
    {
        return state == SportState.Prep || state == SportState.End;
    }

    public bool LogciH(float delta)
    {
        // Zero movement returns false, so Sport skips moving the track and the model.
        if (delta == 0) { return false; }
        if (!IsEndOver())
        { SportInUi.i.UpdMap(idx, delta / SportMgr.i.raceH); }
        currH += delta;
        return true;
    }

    public void ModelH(float delta)
    {
        Tool.CompDeltaX(model, delta);
    }

    public void UpdAcce()
    {
        // goA applies between 60 and 180; outside that band, if isReviseS is set, speed is pulled
        // back at 60 per second. For example, currS 200 with deltaTime 0.02 gives 200 - 1.2 =
        // 198.8.
        currA = goA;
        if (currS > maxS)
        {
            if (isReviseS) { currA = aboveA; }
        }
        else if (currS < minS)
        {
            if (isReviseS) { currA = belowA; }
        }
        currS += Time.deltaTime * currA;
        // Clamped at zero, which is reached after End, when goA is eAcce (about -100 to -120).
        if (currS < 0) { currS = 0; }
        model.SportGoFreq(currS);
    }

    private void DelayReviseS(float delay)
    {
        // Only a boost at or above maxS suspends the revise.
        if (currS < maxS) { return; }
        // SportDog is not a component, so the coroutine runs on Sport.
        Sport.i.StartCoroutine(_DelayReviseS(delay));
    }

    private IEnumerator _DelayReviseS(float delay)
    {
        Log("DelayReviseS", delay);
        isReviseS = false;
        yield return new WaitForSeconds(delay);
        // After End, isReviseS stays false.
        if (!IsEndOver()) { isReviseS = true; }
    }

    public float CalcPath()
    {
        // Starts from the reaction delay and the saved speed tempS.
        float span = sDelay;
        float speed = tempS;
        StringBuilder builder = new StringBuilder();

        float dist = SportMgr.i.bornH;
        float acce = goA;

        while (true)
        {
            PropData data = SportMgr.i.GetProp();
            if (data == null) { break; }
            PropType type = data.type;
            bool bool_ = false;
            // Each prop moves dist to its minH at constant acceleration acce and adds the time to
            // span. The start line changes only the speed and adds sAcce, as Gun does, with no
            // time added.
            switch (type.name)
            {
                case Sport.S_LINE:
                    speed = Tool.VelocityByVAS(speed, acce, data.minH - dist);
                    dist = data.minH;
                    acce += sAcce;
                    break;
                case Sport.HURDLE:
                    // A hit on a hurdle is a jump: speed times 0.8, plus 0.75 s and 90 units. A
                    // miss is a fall: speed times speedP, plus 0.625 s and 50 units.
                    bool_ = CalcPath(data, acce, ref span, ref speed, ref dist);
                    if (bool_)
                    {
                        speed *= jumpSP;
                        span += jumpT;
                        dist += jumpD;
                    }
                    else
                    {
                        speed = _HurdleAffect(speed, type);
                        span += fallT;
                        dist += fallD;
                    }
                    break;
                case Sport.SPEED:
                    bool_ = CalcPath(data, acce, ref span, ref speed, ref dist);
                    if (bool_)
                    {
                        speed = _SpeedAffect(speed, type, speedIdx);
                        // Above maxS, the boost runs for speedTs[speedIdx] seconds at acce before
                        // the run goes on, mirroring the suspended revise.
                        if (speed > maxS)
                        {
                            float acc = type.speedTs[speedIdx];
                            float dis = Tool.SpaceByVAT(speed, acce, acc);
                            speed = Tool.VelocityByVAT(speed, acce, acc);
                            span += acc;
                            dist += dis;
                        }
                    }
                    break;
                case Sport.BANANA:
                    bool_ = CalcPath(data, acce, ref span, ref speed, ref dist);
                    if (bool_)
                    {
                        speed = _BananaAffect(speed, type);
                        span += fallT;
                        dist += fallD;
                    }
                    break;
                case Sport.E_LINE:
                    span += Tool.TimeByVAS(speed, acce, data.minH - dist);
                    break;
            }

            // One flag per prop, such as "0,1,1,0,0".
            if (builder.Length != 0) { builder.Append(","); }
            builder.Append(bool_ ? 1 : 0);
            SportMgr.i.PassProp();
        }
        // Rewinds SportMgr's prop list, so the next dog's CalcPath sees the same props.
        SportMgr.i.ResetProp();

        path = builder.ToString();
        return span;
    }

    private bool CalcPath(PropData data, float acce, ref float span,
        ref float speed, ref float dist)
    {
        // The outcome is rolled with the plain fit or unfit chance for every dog, including the
        // player, and is stored per lane in data.isAffects for IsRdm to replay in Bet mode.
        float len = data.minH - dist;
        bool isEffect = IsRdm(data.type.isFit);
        span += Tool.TimeByVAS(speed, acce, len);
        speed = Tool.VelocityByVAS(speed, acce, len);
        dist = data.minH;
        data.isAffects[idx] = isEffect;
        return isEffect;
    }

    public IEnumerator Prep(float delay)
    {
        yield return new WaitForSeconds(delay);
        Log("Prep", delay);
        // Go restores tempS, so the dog runs to the start line at the saved speed, and only then
        // does the state become Prep.
        Go();
        state = SportState.Prep;
    }

    private void Ready()
    {
        Log("Ready", string.Empty);
        // Stop saves the speed into tempS for the later Go.
        Stop();
        state = SportState.Ready;
        Sport.i.ChkPrep();
    }

    public IEnumerator Gun()
    {
        yield return new WaitForSeconds(sDelay);
        Log("Gun", string.Empty);
        // goA keeps the added sAcce for the rest of the race, until End replaces it.
        goA += sAcce;
        // Outside Bet mode, the player dog waits in Gun state for a click in Sport.HandleClick.
        if (this == Sport.i.iDog && Sport.i.mode != SportMode.Bet)
        { state = SportState.Gun; }
        else { Go(); }
    }

    public void Go()
    {
        Log("Go", string.Empty);
        Revert();
        model.SportGo(currS);
    }

    public void Jump()
    {
        Log("Jump", string.Empty);
        // Inside the fit window speed is kept (factor 1); otherwise it is cut to 0.8 of itself, so
        // 100 becomes 80, which Pause then saves while the jump runs at 120.
        currS *= isFit ? jumpSFP : jumpSP;
        isFit = false;
        isReviseS = true;
        Pause(jumpS);
        model.SportJump(jumpT);

        if (this == Sport.i.iDog)
        { SoundManager.Instance.PlaySound("race_jump"); }
    }

    private void Fall()
    {
        Log("Fall", string.Empty);
        isReviseS = true;
        Pause(fallS);
        model.SportFall(fallT);
    }

    public void Speed()
    {
        Log("Speed", string.Empty);
        // Needs a current prop; Sport calls this only when the prop check has set isSpeed.
        GetProp().ClickBg();
    }

    private void End()
    {
        Log("End", string.Empty);
        isReviseS = false;
        // With revise off and goA negative, UpdAcce slows the dog to zero.
        goA = eAcce;
        state = SportState.End;
        time = SportInUi.i.clockTx.text;
        // Arrival order in dRanks is the finish order.
        Sport.i.dRanks.Add(this);
        Sport.i.StartCoroutine(Over());
        if (this == Sport.i.iDog)
        { SoundManager.Instance.PlaySound("race_end"); }
    }

    private IEnumerator Over()
    {
        yield return new WaitForSeconds(eDelay);
        Log("Over", string.Empty);
        Stop();
        state = SportState.Over;
        Sport.i.ChkOver();
    }

    private void Stop()
    {
        Log("Stop", string.Empty);
        Pause(0);
        model.SportStand();
    }

    public void SLineAffect(PropType type)
    {
        Ready();
    }

    public void HurdleAffect(PropType type)
    {
        currS = _HurdleAffect(currS, type);
        Fall();
        if (this == Sport.i.iDog)
        { SoundManager.Instance.PlaySound("race_down"); }
    }

    private float _HurdleAffect(float speed, PropType type)
    {
        return speed * type.speedP;
    }

    public void SpeedAffect(PropType type, int i)
    {
        currS = _SpeedAffect(currS, type, i);
        // A boost above maxS is not pulled back for speedTs[i] seconds.
        DelayReviseS(type.speedTs[i]);
        if (this == Sport.i.iDog)
        { SoundManager.Instance.PlaySound("fast"); }
    }

    private float _SpeedAffect(float speed, PropType type, int i)
    {
        return speed + type.speedDs[i];
    }

    public void BananaAffect(PropType type)
    {
        currS = _BananaAffect(currS, type);
        Fall();
        if (this == Sport.i.iDog)
        { SoundManager.Instance.PlaySound("fall"); }
    }

    private float _BananaAffect(float speed, PropType type)
    {
        return speed * type.speedP;
    }

    public void ELineAffect(PropType type)
    {
        End();
    }

    public void Gc()
    {
        // The player's own model is kept and moved 999 down on y; other models go back to DogMgr.
        if (model == DogMgr.i.iDogScript)
        { Tool.CompDeltaY(model, -999); }
        else { DogMgr.i.GcDog(model); }
    }

    private void Log(string func, object log)
    {
        string content = "[SportDog.{0}] log: {1}, currS: {2}, currH: {3}, {4}";
        content = string.Format(content, func, log, currS, currH, log);
        Debug.Log(content);
    }
}

/*
 * Replays a recorded PvP battle held in a BattleRecd that SetRecd must supply before Start runs,
 * because InitScene reads it to build every unit's model, stand slot and HP entry. After the PvpUI
 * opening animation, the Display coroutine walks the record bout by bout and fires each attacker's
 * skills. From the skills' hit callbacks it shows numbers and labels, changes HP in frdUiData or
 * enmUiData, and starts death checks, revival checks and strike backs. Update runs beside it,
 * advancing the timed moves in mvList, the camera follow, and the per-unit rate-limited queues of
 * damage numbers and skill names. Effects loaded through the LoadEffect and LoadWeapon families
 * get a particleLifeMgr tagged with an owner id and are kept in particleDic, so bout and hit
 * counters can be advanced per unit, and at the end the awards UI leads to GC, which releases the
 * models, nulls the shared collections and destroys this object.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Inherits MouseGo. Unit state lives in two parallel views that this class keeps in step: the
/// battle record's friendGroup and enemyGroup, which decide side and stand slot, and frdUiData and
/// enmUiData, which hold the displayed HP, buffs and model transform. InitScene fills both,
/// AddSumandToGroup writes both, and DelSumandFromGroup removes from both.
/// </summary>
public class PvpScene : MouseGo
{
    /// <summary>
    /// Parent for the number, label, weapon and flying effects created here. Awake pairs this
    /// transform with the "PVP_SCENE" id in sceneTransId, and weapons copy its layer.
    /// </summary>
    public Transform gameObj;
    /// <summary>
    /// If left unassigned in the inspector, Awake falls back to a child named PvpCam. Its local
    /// position and angles at Awake become the rest pose that CameraEndFollow and ShakeCamera
    /// return to, and Update moves it while a follow is active.
    /// </summary>
    public Transform pvpCam;
    /// <summary>
    /// Must carry a PvpUI component; Start takes it from here to hide the UI, initialise it and run
    /// the opening animation that starts the replay.
    /// </summary>
    public Transform pvpUi;

    /// <summary>
    /// Set through SetParientTowerScene; GC destroys its game object together with the scene when
    /// it is not null.
    /// </summary>
    [HideInInspector]
    public Transform towerScene;

    /// <summary>
    /// Display data of the friendly side, keyed by unit id. Membership decides the side:
    /// ChangeBlood, ModifyBlood, ChangeBuffs, GetUiData and DelSumandFromGroup check this
    /// dictionary before enmUiData, so an id should be in only one of the two.
    /// </summary>
    [HideInInspector]
    public Dictionary<CatID, BattleUiData> frdUiData = new Dictionary<CatID, BattleUiData>();

    /// <summary>
    /// Enemy counterpart of frdUiData, filled by InitScene and AddSumandToGroup and emptied entry
    /// by entry by DelSumandFromGroup.
    /// </summary>
    [HideInInspector]
    public Dictionary<CatID, BattleUiData> enmUiData = new Dictionary<CatID, BattleUiData>();

    /// <summary>
    /// Assigned in Awake, so it refers to the most recently awakened scene; the weapon-loading
    /// callback writes smallMoGuTf through it rather than through this.
    /// </summary>
    [HideInInspector]
    public static PvpScene i;

    /// <summary>
    /// Every particleLifeMgr created by the LoadEffect and LoadWeapon families is appended here.
    /// UpdateBoutCount and UpdateEffectCount scan the whole list and forward to the entries whose
    /// owner matches.
    /// </summary>
    [HideInInspector]
    public List<particleLifeMgr> particleDic = new List<particleLifeMgr>();

    /// <summary>
    /// Incremented with every append to particleDic; Display advances effect counts only while it
    /// is above zero.
    /// </summary>
    [HideInInspector]
    public int curParticleNumber = 0;

    /// <summary>
    /// While true, Display applies neither the attacker's ShiXueGongJi lifesteal nor the
    /// ShiXueGongJi healing of an injurer that strikes back.
    /// </summary>
    [HideInInspector]
    public bool isInHeLuSiZhiYan = false;

    [HideInInspector]
    public Transform heLuSiOwner;

    [HideInInspector]
    public CatID heLuSiOwnerId;

    [HideInInspector]
    public HeLuSiHitCallBack heLuSiHit;

    //合卢寺技能攻击的阵营
    [HideInInspector]
    public BattleGroup HeLuSiGroup;

    //合卢寺技能，眼睛的位置
    [HideInInspector]
    public Vector3 HeLuSiEyePos;

    /// <summary>
    /// Maps each unit id to its id and model transform. InitScene and CreateSummoned add entries
    /// and DelSumandFromGroup removes them. GetIdTransform returns null for ids that are not
    /// present, for example a summoned unit after its removal.
    /// </summary>
    public Dictionary<CatID, IDTransform> recdIdTransformDic = new Dictionary<CatID, IDTransform>();

    /// <summary>
    /// Cleared by ChangeBlood and ModifyBlood when a unit listed in fengGous has its HP pushed
    /// below zero. A result of exactly zero leaves it set, because those checks use &lt; 0 before
    /// clamping.
    /// </summary>
    [HideInInspector]
    public bool isInFengGouMoShi = false;

    [HideInInspector]
    public Dictionary<CatID, IDTransform> fanHunDieOwner = new Dictionary<CatID, IDTransform>();

    /// <summary>
    /// Ids whose drop below zero HP ends the mode flagged by isInFengGouMoShi.
    /// </summary>
    [HideInInspector]
    public List<CatID> fengGous = new List<CatID>();

    /// <summary>
    /// Built in Awake from the fixed id "PVP_SCENE" with index 0 and the gameObj transform.
    /// </summary>
    [HideInInspector]
    public IDTransform sceneTransId;

    /// <summary>
    /// Created in Awake. LoadWeaponGameObject stores the spawned weapon transform here under the
    /// target's id whenever the path contains JunWangSmall1, so a second such weapon aimed at the
    /// same unit replaces the first entry.
    /// </summary>
    [HideInInspector]
    public Dictionary<CatID, Transform> smallMoGuTf;

    /// <summary>
    /// Holds DamageNumberInfo items that arrived less than 0.5 s after the previous number for the
    /// same unit. It is an untyped Queue, so items are cast back on Peek and Dequeue. Update
    /// releases at most one item per frame and only when the unit at the head is free, so a waiting
    /// head also holds back the items for other units behind it.
    /// </summary>
    [HideInInspector]
    public Queue DamageQueue = new Queue();

    /// <summary>
    /// SkillInfo items waiting for their owner's 1.5 s skill-name gate; Update drains it in the
    /// same way as DamageQueue.
    /// </summary>
    Queue SkillNameQueue = new Queue();
    /// <summary>
    /// Ids of summoned units to remove. Display queues summoned observers with HP changes, and
    /// CheckSpecialSkillState queues a summoned unit when it dies.
    /// </summary>
    Queue DelSummondQueue = new Queue();

    // 用户的buff粒子特效名称
    private Dictionary<CatID, List<BuffTable>> UserParticleSheet = new Dictionary<CatID, List<BuffTable>>();

    //BOSS、人物、召唤兽站位标志,index为站位，false为空，true为占用**********************
    private bool[] standPosFlag = new bool[11];

    [HideInInspector]
    public bool exitBattleFlag = false;

    /// <summary>
    /// Only the x components are read: horizontal follow keeps the camera x between camRightBound.x
    /// (-50) and camLeftBound.x (50), so the left bound holds the larger value. A target at x = 70
    /// puts the camera at 50, and one at x = -80 puts it at -50.
    /// </summary>
    Vector3 camLeftBound = new Vector3(50.0f, 124.0f, 522.0f);
    Vector3 camRightBound = new Vector3(-50.0f, 124.0f, 522.0f);

    /// <summary>
    /// Active timed moves. MoveToTargetPos and MoveToTargetPosEx append to it, and Update advances
    /// each entry every frame and drops it once its elapsed time passes its duration.
    /// </summary>
    private List<TransformMoveInfos> mvList = new List<TransformMoveInfos>();
    /// <summary>
    /// Wall-clock time of the last damage number shown for each unit, read by NowCanLoadNumber.
    /// DateTime.Now is not affected by Time.timeScale, unlike the move timing in Update.
    /// </summary>
    private Dictionary<CatID, DateTime> lastNumberTime = new Dictionary<CatID, DateTime>();
    /// <summary>
    /// The same per-unit stamp for skill names, read by NowCanLoadSkillName with a 1.5 s spacing.
    /// </summary>
    private Dictionary<CatID, DateTime> lastSkillNameTime = new Dictionary<CatID, DateTime>();

    // 每一回合所有的战斗详细信息
    public EachBoutData gEachBoutData;

    // 战报的数据
    BattleRecd battleRecd;

    //当前显示的回合
    int curDisPlayBout;

    //当前使用技能的用户Id
    CatID lastUseSkillPerson;

    //摄像机初始位置
    Vector3 orgCamPos;

    //摄像机初始角度
    Vector3 orgCamAng;

    //摄像机跟随类型
    CameraFollowType curFollowType;

    //摄像机跟踪对象
    Transform curFolloWTar;

    /// <summary>
    /// Runs before Start, so the static instance, sceneTransId and the camera rest pose already
    /// exist when Start and the replay begin. The rest pose must be captured here, before any
    /// follow or shake has moved the camera, because CameraEndFollow and ShakeCamera reset to it.
    /// </summary>
    void Awake()
    {
        i = this;

        CatID id = new CatID("PVP_SCENE", 0);
        Transform tf = gameObj;
        sceneTransId = new IDTransform(id, tf);

        Debug.Log("pvp scene awake!!!");

        // An inspector-assigned camera takes precedence; otherwise a direct child named PvpCam is
        // looked up.
        if (pvpCam == null)
        {
            pvpCam = gameObject.transform.Find("PvpCam");
        }

        //初始化摄像机跟随
        orgCamPos = pvpCam.localPosition;
        orgCamAng = pvpCam.localEulerAngles;
        // Follow starts off, so Update leaves the camera alone until CameraFollow is called.
        curFollowType = CameraFollowType.CamFT_NONE;
        curFolloWTar = null;

        // Created here rather than at declaration; GC later sets it to null.
        smallMoGuTf = new Dictionary<CatID, Transform>();
    }

    /// <summary>
    /// Start is a coroutine: the setup before the 0.2 s wait runs on the first frame, and the
    /// replay itself is started only from the opening animation's callback. InitScene needs
    /// battleRecd, so SetRecd has to be called between Awake and this first step of Start.
    /// </summary>
    IEnumerator Start()
    {
        Global.i.loc = Locale.PVP;

        //离开正在进入的房间
        House.i.LeaveRoom();

        // Reparents the scene under Global.i's transform before ClientBattleManager receives it.
        transform.parent = Global.i.transform;

        // ClientBattleManager要求执行的初始化
        ClientBattleManager.i.OnPostLoadLevel(transform);

        //初始化战斗场景，当前包括1个boss，四个队友和召唤兽
        InitScene();    

        // Other UIs are deactivated or switched to their PvP mode before the battle UI is shown.
        Debug.Log("mutex other uis!!!");
        InfoUi.Unact();
        RMenuUi.i.Unact();

        FixUi.i.OnPvp();
        UserUi.i.OnPvp();

        // ParkUi.i and BattleBeforeUI.i are null-checked here, unlike the other UI instances used
        // in this method.
        if (ParkUi.i != null)
        {
            ParkUi.i.OnBattle();
        }

        if (BattleBeforeUI.i != null)
        {
            BattleBeforeUI.i.Leave();
        }

        // Makes pvpCam the camera held in Global.i.actCamera for the rest of the battle.
        Global.i.actCamera = pvpCam;

        PvpUI pvpSrc = pvpUi.GetComponent<PvpUI>();

        pvpSrc.HideUI();

        pvpSrc.Init();

        // DarkUi is lifted and the result UI hidden only after this 0.2 s wait, which is measured
        // in scaled time.
        yield return new WaitForSeconds(0.2f);

        DarkUi.i.isAct = false;

        pvpSrc.hideResultUI();

        SoundManager.Instance.PlayMusic();

        // Display is started from the callback of ShowBeginAnimation, so bout playback waits for
        // the opening animation. Both coroutines belong to this component and stop when it is
        // destroyed.
        StartCoroutine(pvpSrc.ShowBeginAnimation(
            new SimpleCall(() => {
                StartCoroutine(Display());
            })));

        // Ends this coroutine after one more frame; the replay keeps running in its own coroutine.
        yield return 0;
    }

    /// <summary>
    /// 设置塔楼的父节点
    /// </summary>
    /// <param name="parient"></param>
    public void SetParientTowerScene(Transform parient)
    {
        // Stored only so that GC can destroy the tower when the scene ends.
        towerScene = parient;
    }

    //设置战报
    public void SetRecd(BattleRecd recd)
    {
        // Must be called before Start runs, because InitScene, Display and most lookups read
        // battleRecd.
        battleRecd = recd;
    }

    public void DestroyScene()
    {
        // Destroys only this game object. Unlike GC, it does not release the unit models, the
        // tower or loaded resources.
        Destroy(this.gameObject);
    }

    /// <summary>
    /// Runs three jobs each frame in this order: it advances the timed moves, applies the camera
    /// follow, and releases at most one queued damage number and one queued skill name.
    /// </summary>
    void Update()
    {
        //位移列表更新
        if (mvList.Count > 0)
        {
            // Iterates backwards because finished entries are removed inside the loop; removing an
            // entry never shifts the indices still to be visited.
            for (int i = mvList.Count - 1; i >= 0; --i)
            {
                TransformMoveInfos moveInfo = mvList[i];
                // Elapsed time grows by Time.deltaTime, so moves follow scaled game time.
                moveInfo.useTime += Time.deltaTime;

                if (moveInfo.useGravity == false)
                {
                    // Linear move: the position is the start plus the per-second speed times the
                    // elapsed time. The entry is dropped on the first frame past its duration
                    // without snapping to endPos, so the object keeps the last position computed
                    // within the duration. With a 1 s move and frames at 0.98 s and 1.01 s, it
                    // stays at 98 % of the way.
                    if (moveInfo.useTime <= moveInfo.time)
                    {
                        moveInfo.tf.localPosition = moveInfo.startPos + moveInfo.speed * moveInfo.useTime;
                    }
                    else
                    {
                        mvList.Remove(moveInfo);
                    }
                }
                else
                {
                    // Arc move: x and z advance linearly with the per-second force components,
                    // while y adds a slope term and a sine bump.
                    if (moveInfo.useTime <= moveInfo.time)
                    {
                        float xSpeed = moveInfo.force.x;
                        float zSpeed = moveInfo.force.z;

                        // ZWeight runs from 0 to π over the move, so sin(ZWeight) rises from 0 to
                        // 1 at half time and falls back to 0. This puts the bump's peak of
                        // BattleDataCons.MAX_THROW_HIGHT at the midpoint.
                        float ZWeight = (moveInfo.useTime / moveInfo.time) * Mathf.PI;
                        float newXVal = xSpeed * moveInfo.useTime;
                        float ySinVal = BattleDataCons.MAX_THROW_HIGHT * Mathf.Sin(ZWeight);
                        // The slope term scales the absolute x offset by the sine of the line's
                        // elevation ZAngle, and the bump is divided by its cosine. For a level
                        // throw ZAngle is 0, the slope term vanishes, and y is just
                        // MAX_THROW_HIGHT × sin(π·t/T) above the start.
                        float ySinVal1 = Mathf.Abs(newXVal) * Mathf.Sin(moveInfo.ZAngle);
                        float newYVal = ySinVal1 + ySinVal / Mathf.Cos(moveInfo.ZAngle);
                        float newZVal = zSpeed * moveInfo.useTime;

                        Vector3 newPos = new Vector3(moveInfo.startPos.x + newXVal, moveInfo.startPos.y + newYVal, moveInfo.startPos.z + newZVal);

                        moveInfo.tf.localPosition = newPos;
                    }
                    else
                    {
                        // On arrival the callback gets param when one was supplied, otherwise the
                        // object's final local position boxed as a Vector3. The callback fires
                        // before the entry is removed.
                        if (moveInfo.hitCall != null)
                        {
                            if (moveInfo.param == null)
                            {
                                moveInfo.hitCall(moveInfo.tf.localPosition);
                            }
                            else
                            {
                                moveInfo.hitCall(moveInfo.param);
                            }
                        }

                        // Removal is by reference, not by index, so the right entry goes even if
                        // the callback appended new moves to mvList; appended moves sit above the
                        // current index and are first advanced on the next frame.
                        mvList.Remove(moveInfo);
                    }
                }
            }
        }

        //位置跟随 CameraFollowType.CamFT_Horizontal
        if (curFollowType != CameraFollowType.CamFT_NONE && curFolloWTar != null)
        {
            // Follow runs only while a type other than CamFT_NONE and a target are set. Unity's
            // overloaded null test also skips a target whose object has been destroyed.
            Vector3 pos = pvpCam.localPosition;
            Vector3 angle = pvpCam.localEulerAngles;

            switch (curFollowType)
            {
                // Camera x copies the target's local x, clamped into [-50, 50]; y, z and the
                // angles are left as they are.
                case CameraFollowType.CamFT_Horizontal:
                    pos.x = curFolloWTar.localPosition.x;

                    if (pos.x > camLeftBound.x)
                    {
                        pos.x = camLeftBound.x;
                    }
                    else if (pos.x < camRightBound.x)
                    {
                        pos.x = camRightBound.x;
                    }

                    break;
                // Adds a fortieth of the target's height to the camera's current y every frame, so
                // the offset accumulates, and then clamps y into [170, 190]. From y = 180 with the
                // target at height 40, the camera climbs 1 unit per frame and stops at 190 after
                // 10 frames.
                case CameraFollowType.CamFT_Vertical:
                    pos.y += curFolloWTar.localPosition.y / 40;
                    pos.y = (pos.y > 190.0f) ? 190.0f : pos.y;
                    pos.y = (pos.y < 170.0f) ? 170.0f : pos.y;
                    break;
                case CameraFollowType.CamFT_Horizontal_Vertical:
                    pos.y += curFolloWTar.localPosition.y / 40;
                    pos.y = (pos.y > 190.0f) ? 190.0f : pos.y;
                    pos.y = (pos.y < 170.0f) ? 170.0f : pos.y;
                    break;
                // Places the camera 10 units along the target's forward and 5 up from the target's
                // local position, and copies its local angles.
                case CameraFollowType.CamFT_FirstPerson:
                    pos = curFolloWTar.localPosition + curFolloWTar.forward * 10 + Vector3.up * 5;
                    angle = curFolloWTar.localEulerAngles;
                    break;
                // Places the camera 40 units behind and 40 above the target, and copies its local
                // angles.
                case CameraFollowType.CamFT_ThirdPerson:
                    pos = curFolloWTar.localPosition + curFolloWTar.forward * (-40) + Vector3.up * 40;
                    angle = curFolloWTar.localEulerAngles;
                    break;
            }

            // Both values are written back on every frame of an active follow, so other code that
            // moves the camera, such as ShakeCamera, competes with the follow while it runs.
            pvpCam.localPosition = pos;
            pvpCam.localEulerAngles = angle;
        }

        //数值队列
        if (DamageQueue.Count > 0)
        {
            // Peek leaves a blocked head in place; NowCanLoadNumber stamps the time itself when it
            // returns true.
            DamageNumberInfo info = (DamageNumberInfo)DamageQueue.Peek();

            if (NowCanLoadNumber(info.idTransform.id))
            {
                lastNumberTime[info.idTransform.id] = DateTime.Now;

                DamageNumberInfo info1 = (DamageNumberInfo)DamageQueue.Dequeue();
                // Goes straight to the DamageNumberInfo overload, which does not pass the gate a
                // second time.
                LoadDamageNumber(info1);
            }
        }

        //技能名队列
        if (SkillNameQueue.Count > 0)
        {
            SkillInfo info = (SkillInfo)SkillNameQueue.Peek();

            // Same pattern for skill names, using the 1.5 s gate of NowCanLoadSkillName.
            if (NowCanLoadSkillName(info.owner.id))
            {
                lastSkillNameTime[info.owner.id] = DateTime.Now;
                SkillInfo info1 = (SkillInfo)SkillNameQueue.Dequeue();
                LoadSkillName(info1);
            }
        }
    }

    /// <summary>
    /// Gate for damage numbers, with a side effect. When the unit has no stamp or at least 0.5 s
    /// have passed, it stamps the current time and returns true, so the caller must then show the
    /// number; otherwise it returns false and leaves the stamp unchanged. A number at t = 0 shows
    /// at once, a second one at t = 0.3 s is queued, and Update releases it on the first frame at
    /// or after t = 0.5 s.
    /// </summary>
    bool NowCanLoadNumber(CatID id)
    {
        if (lastNumberTime.ContainsKey(id))
        {
            TimeSpan ts = DateTime.Now.Subtract(lastNumberTime[id]);

            if (ts.TotalSeconds < 0.5f)
            {
                return false;
            }
            else
            {
                lastNumberTime[id] = DateTime.Now;
                return true;
            }
        }
        else
        {
            lastNumberTime[id] = DateTime.Now;
            return true;
        }
    }

    /// <summary>
    /// Same gate for skill names, with 1.5 s spacing per owner; a stamp is set on every true
    /// result.
    /// </summary>
    bool NowCanLoadSkillName(CatID id)
    {
        if (lastSkillNameTime.ContainsKey(id))
        {
            TimeSpan ts = DateTime.Now.Subtract(lastSkillNameTime[id]);

            if (ts.TotalSeconds < 1.5f)
            {
                return false;
            }
            else
            {
                lastSkillNameTime[id] = DateTime.Now;
                return true;
            }
        }
        else
        {
            lastSkillNameTime[id] = DateTime.Now;
            return true;
        }
    }

    /// <summary>
    /// 加载数值
    /// </summary>
    /// <param name="val"></param>
    /// <param name="type"></param>
    /// <param name="idtf"></param>
    public void LoadDamageNumber(int val, DamageNumberType type, IDTransform idtf)
    {
        // Zero values are dropped, and other values are turned into their magnitude. So -120 and
        // 120 both show 120, and only the type tells healing from damage.
        if (val == 0)
        {
            return;
        }
        else
        {
            val = Mathf.Abs(val);
        }

        DamageNumberInfo info = new DamageNumberInfo(val, type, idtf);

        // Gated numbers are queued for Update. A unit that is free gets its number immediately and
        // has already been stamped by the check.
        if (!NowCanLoadNumber(idtf.id))
        {
            DamageQueue.Enqueue(info);
        }
        else
        {
            LoadDamageNumber(info);
        }
    }

    /// <summary>
    /// 加载技能名
    /// </summary>
    /// <param name="info"></param>
    public void LoadSkillName(SkillInfo info)
    {
        // Shows a queued skill name on its owner, using the shared "battle/Prefab/state" prefab.
        // This overload does no gating of its own, because Update has already passed the gate.
        SkillTable val = info.id;
        IDTransform idtf = info.owner;

        // 取特效
        string path = "battle/Prefab/state";
        Store.i.GetRes<GameObject>(path, 1, (path1, obj1, param1) =>
        {
            GameObject obj = obj1 as GameObject;
            obj.transform.parent = this.gameObj;

            DamageState ds = obj.GetComponent<DamageState>();
            ds.Set(val, idtf);
        }, null, true);
    }

    /// <summary>
    /// 加载技能名
    /// </summary>
    /// <param name="id"></param>
    /// <param name="idtf"></param>
    public void LoadSkillName(SkillTable id, IDTransform idtf)
    {
        // Entry point for skill names. The name goes through NowCanLoadSkillName and is queued
        // when the owner showed one less than 1.5 s ago; otherwise the same state prefab is loaded
        // at once.
        SkillInfo info = new SkillInfo(id, idtf);

        if (!NowCanLoadSkillName(idtf.id))
        {
            SkillNameQueue.Enqueue(info);
        }
        else
        {
            // 取特效
            string path = "battle/Prefab/state";
            Store.i.GetRes<GameObject>(path, 1, (path1, obj1, param1) =>
            {
                GameObject obj = obj1 as GameObject;
                obj.transform.parent = this.gameObj;

                DamageState ds = obj.GetComponent<DamageState>();
                ds.Set(id, idtf);
            }, null, true);
        }
    }

    /// <summary>
    /// 特殊状态头顶显示
    /// </summary>
    /// <param name="type"></param>
    /// <param name="idtf"></param>
    public void LoadDamageState(DamageStateType type, IDTransform idtf)
    {
        // Status labels such as NoHit, Dodge, Parry, DoubleHit and StrikeBack use the same state
        // prefab, but they are neither gated nor queued, so several can appear on one unit at
        // once.
        string path = "battle/Prefab/state";

        Store.i.GetRes<GameObject>(path, 1, (path1, obj1, param1) =>
        {
            GameObject obj = obj1 as GameObject;
            obj.transform.parent = this.gameObj;

            DamageState ds = obj.GetComponent<DamageState>();
            ds.Set(type, idtf);
        }, null, true);
    }

    /// <summary>
    /// 加载数值
    /// </summary>
    /// <param name="dmgInfo"></param>
    public void LoadDamageNumber(DamageNumberInfo dmgInfo)
    {
        // Shows a number without gating. The "resume" sound for healing plays at this point, so
        // for a queued number it plays when Update releases it.
        if (dmgInfo.val == 0)
        {
            return;
        }

        if (dmgInfo.type == DamageNumberType.Resume)
        {
            SoundManager.Instance.PlaySound("resume");
        }

        int val = dmgInfo.val;
        DamageNumberType type = dmgInfo.type;

        string path = "battle/Prefab/numbers";

        Store.i.GetRes<GameObject>(path, 1, (path1, obj1, param1) =>
        {
            GameObject obj = obj1 as GameObject;
            obj.transform.parent = this.gameObj;

            DamageNumber numbers = obj.GetComponent<DamageNumber>();

            if (numbers != null)
            {
                numbers.Set(type, val, dmgInfo.idTransform);
            }
        }, null, true);
    }

    /// <summary>
    /// Move up to a certian distance in a specifial time.
    /// </summary>
    /// <param name="pos"></param>
    /// <param name="time"></param>
    public void MoveToTargetPos(Transform tf, Vector3 pos, float time)
    {
        // Linear move from the transform's current local position to pos in time seconds. Speed is
        // the per-second offset, so moving from (0,0,0) to (10,0,0) in 0.5 s gives (20,0,0).
        TransformMoveInfos moveInfo = new TransformMoveInfos();
        moveInfo.tf = tf;
        moveInfo.startPos = tf.localPosition;
        moveInfo.endPos = pos;
        moveInfo.speed = (moveInfo.endPos - moveInfo.startPos) / time;
        moveInfo.useTime = 0.0f;
        moveInfo.time = time;
        moveInfo.useGravity = false;

        mvList.Add(moveInfo);
    }

    /// <summary>
    /// The same linear move, which also stores hitCall and param on the entry.
    /// </summary>
    public void MoveToTargetPos(Transform tf, Vector3 pos, float time, HitCallBack hitCall, object param)
    {
        TransformMoveInfos moveInfo = new TransformMoveInfos();
        moveInfo.tf = tf;
        moveInfo.startPos = tf.localPosition;
        moveInfo.endPos = pos;
        moveInfo.speed = (moveInfo.endPos - moveInfo.startPos) / time;
        moveInfo.useTime = 0.0f;
        moveInfo.time = time;
        moveInfo.useGravity = false;
        moveInfo.hitCall = hitCall;
        moveInfo.param = param;

        mvList.Add(moveInfo);
    }

    /// <summary>
    /// 特殊点移动物体（类似抛物线效果）
    /// </summary>
    /// <param name="tf"></param>
    /// <param name="destPos"></param>
    /// <param name="time"></param>
    /// <param name="force"></param>
    /// <param name="hitCall"></param>
    /// <param name="param"></param>
    public void MoveToTargetPosEx(Transform tf, Vector3 destPos, float time, Vector3 force, HitCallBack hitCall, object param)
    {
        // Arc move towards destPos. The straight line from start to end is measured once here, and
        // Update builds the curve from its elevation angle and its per-second offset.
        TransformMoveInfos moveInfo = new TransformMoveInfos();
        moveInfo.tf = tf;
        moveInfo.startPos = tf.localPosition;
        moveInfo.endPos = destPos;

        Vector3 dirVec = moveInfo.endPos - moveInfo.startPos;

        moveInfo.distance = Vector3.Magnitude(dirVec);

        float deltaY = dirVec.y;
        float norDis = Vector3.Magnitude(dirVec);

        float yDivDfaceDir = deltaY / norDis;
        // ZAngle is the elevation of the start-to-end line in radians. For an offset of (40, 30,
        // 0) the length is 50, the ratio is 0.6 and ZAngle is about 0.644 rad (36.9°); a level
        // offset gives 0.
        float ZAngle = Mathf.Asin(yDivDfaceDir);

        moveInfo.ZAngle = ZAngle;
        // Per-second offset, so the x and z offsets Update computes equal the full displacement at
        // time seconds; for (40, 30, 0) over 2 s it is (20, 15, 0).
        moveInfo.force = dirVec / time;
        moveInfo.useTime = 0.0f;
        moveInfo.time = time;
        moveInfo.useGravity = true;

        moveInfo.hitCall = hitCall;
        moveInfo.param = param;

        mvList.Add(moveInfo);
    }

    /// <summary>
    /// Load an effect to the given user.
    /// </summary>
    /// <param name="path"></param>
    /// <param name="parient"></param>
    /// <param name="partStr"></param>
    /// <param name="pos"></param>
    /// <param name="duration"></param>
    /// <param name="bout"></param>
    public void LoadEffect(string path, IDTransform parient, string[] partStr, Vector3 pos, float duration, int bout = 0, int effectCount = 0, HitCallBack hitCall = null, object param = null)
    {
        // Attaches an effect to a nested child of the unit. partStr lists child names from the
        // unit root downwards, so {"Bip01", "Bip01 Pelvis"} resolves to parient.tf/Bip01/Bip01
        // Pelvis. partStr needs at least one element, and every name must exist at its level.
        Store.i.GetRes<GameObject>(path, 1, (path1, obj1, param1) =>
        {
            GameObject obj = obj1 as GameObject;
            Transform tf = parient.tf.FindChild(partStr[0]);

            for (int i = 1; i < partStr.Length; ++i)
            {
                tf = tf.FindChild(partStr[i]);
            }

            obj.transform.parent = tf;
            // The effect takes the unit's layer, and its local angles are reset so that it follows
            // the orientation of the child it hangs from.
            obj.layer = parient.tf.gameObject.layer;
            obj.transform.localPosition = pos;
            obj.transform.localEulerAngles = Vector3.zero;

            // The life manager records the lifetime, bout count and effect count, plus the owner
            // id that UpdateBoutCount and UpdateEffectCount match against.
            obj.AddComponent<particleLifeMgr>();
            particleLifeMgr pm = obj.GetComponent<particleLifeMgr>();
            pm.liftSeconds = duration;
            pm.lifBouts = bout;
            pm.effectCount = effectCount;
            pm.owner = parient.id;

            curParticleNumber++;
            particleDic.Add(pm);
        }, null, true);
    }

    /// <summary>
    /// Chooses where the effect hangs from the path text, checked in this order. ShiXueGongJi_left
    /// or _right go to the hand bones, MengHuYiJi_shou goes to the right hand, and any path
    /// containing ChaoJiXiShou or any other non-empty path goes to the unit root. An empty path
    /// creates an invisible placeholder. Every branch returns without doing anything when the unit
    /// has no transform.
    /// </summary>
    public void LoadEffect(string path, IDTransform parient, Vector3 pos, Vector3 rot, float duration, int bout = 0, int effectCount = 0, HitCallBack hitCall = null, object param = null)
    {
        if (path.Contains("ShiXueGongJi_left") || path.Contains("ShiXueGongJi_right"))
        {
            if (parient.tf == null)
            {
                return;
            }

            Store.i.GetRes<GameObject>(path, 1, (path1, obj1, param1) =>
            {
                // 左手
                GameObject obj = obj1 as GameObject;
                // Walks the Bip01 skeleton chain from the root through pelvis, spine, neck,
                // clavicle, upper arm and forearm to the left hand bone.
                obj.transform.parent = parient.tf.FindChild("Bip01").FindChild("Bip01 Pelvis").FindChild("Bip01 Spine").FindChild("Bip01 Spine1").FindChild("Bip01 Neck").FindChild("Bip01 L Clavicle").FindChild("Bip01 L UpperArm").FindChild("Bip01 L Forearm").FindChild("Bip01 L Hand");
                // 右手
                GameObject obj2 = obj1 as GameObject;
                obj2.transform.parent = parient.tf.FindChild("Bip01").FindChild("Bip01 Pelvis").FindChild("Bip01 Spine").FindChild("Bip01 Spine1").FindChild("Bip01 Neck").FindChild("Bip01 R Clavicle").FindChild("Bip01 R UpperArm").FindChild("Bip01 R Forearm").FindChild("Bip01 R Hand");

                // 设置左手的位置
                obj.layer = parient.tf.gameObject.layer;
                obj.transform.localPosition = pos;
                obj.transform.localEulerAngles = rot;

                obj.AddComponent<particleLifeMgr>();
                particleLifeMgr pm = obj.GetComponent<particleLifeMgr>();
                pm.liftSeconds = duration;
                pm.lifBouts = bout;
                pm.effectCount = effectCount;
                pm.owner = parient.id;
                pm.hitCall = hitCall;
                pm.param = param;
                curParticleNumber ++; 
                particleDic.Add(pm);

                // 设置右手的位置
                obj2.layer = parient.tf.gameObject.layer;
                obj2.transform.localPosition = pos;
                obj2.transform.localEulerAngles = rot;

                obj2.AddComponent<particleLifeMgr>();
                particleLifeMgr pm2 = obj2.GetComponent<particleLifeMgr>();
                pm2.liftSeconds = duration;
                pm2.lifBouts = bout;
                pm2.effectCount = effectCount;
                pm2.owner = parient.id;
                curParticleNumber++;
                particleDic.Add(pm2);

            }, null, true);
        }
        else if (path.Contains("MengHuYiJi_shou"))
        {
            if (parient.tf == null)
            {
                return;
            }

            Store.i.GetRes<GameObject>(path, 1, (path1, obj1, param1) =>
            {
                GameObject obj = obj1 as GameObject;
                // The same walk down the right arm, ending at the right hand bone.
                obj.transform.parent = parient.tf.FindChild("Bip01").FindChild("Bip01 Pelvis").FindChild("Bip01 Spine").FindChild("Bip01 Spine1").FindChild("Bip01 Neck").FindChild("Bip01 R Clavicle").FindChild("Bip01 R UpperArm").FindChild("Bip01 R Forearm").FindChild("Bip01 R Hand");
                obj.layer = parient.tf.gameObject.layer;
                obj.transform.localPosition = pos;
                obj.transform.localEulerAngles = rot;

                obj.AddComponent<particleLifeMgr>();
                particleLifeMgr pm = obj.GetComponent<particleLifeMgr>();
                pm.liftSeconds = duration;
                pm.lifBouts = bout;
                pm.effectCount = effectCount;
                pm.owner = parient.id;
                curParticleNumber ++;
                particleDic.Add(pm);

            }, null, true);
        }
        else if (path.Contains(SkillTable.ChaoJiXiShou.ToString()))
        {
            if (parient.tf == null)
            {
                return;
            }

            Store.i.GetRes<GameObject>(path, 1, (path1, obj1, param1) =>
            {
                GameObject obj = obj1 as GameObject;
                obj.transform.parent = parient.tf;
                obj.layer = parient.tf.gameObject.layer;
                obj.transform.localPosition = pos;
                obj.transform.localEulerAngles = rot;

                obj.AddComponent<particleLifeMgr>();
                particleLifeMgr pm = obj.GetComponent<particleLifeMgr>();
                pm.liftSeconds = duration;
                pm.lifBouts = bout;
                pm.effectCount = effectCount;
                pm.owner = parient.id;
                pm.hitCall = hitCall;
                pm.param = param;
                curParticleNumber ++;
                particleDic.Add(pm);

            }, null, true);
        }
        else if (path != string.Empty)
        {
            if (parient.tf == null)
            {
                return;
            }

            // General case: the effect sits at pos and rot relative to the unit root, with hitCall
            // and param on its life manager.
            Store.i.GetRes<GameObject>(path, 1, (path1, obj1, param1) =>
            {
                GameObject obj = obj1 as GameObject;
                obj.transform.parent = parient.tf;
                obj.layer = parient.tf.gameObject.layer;
                obj.transform.localPosition = pos;
                obj.transform.localEulerAngles = rot;

                obj.AddComponent<particleLifeMgr>();
                particleLifeMgr pm = obj.GetComponent<particleLifeMgr>();
                pm.liftSeconds = duration;
                pm.lifBouts = bout;
                pm.effectCount = effectCount;
                pm.owner = parient.id;
                pm.hitCall = hitCall;
                pm.param = param;
                curParticleNumber ++;
                particleDic.Add(pm);

            }, null, true);
        }
        else
        {
            if (parient.tf == null)
            {
                return;
            }

            // With an empty path no resource is loaded. Instead, an empty object under the unit
            // carries a particleLifeMgr, so the duration, counts and hitCall are still tracked
            // through particleDic.
            GameObject weaponObj = new GameObject();
            weaponObj.transform.parent = parient.tf;
            weaponObj.layer = parient.tf.gameObject.layer;
            weaponObj.transform.localPosition = Vector3.up * 10000.0f;
            weaponObj.AddComponent<particleLifeMgr>();
            particleLifeMgr pm = weaponObj.GetComponent<particleLifeMgr>();
            pm.liftSeconds = duration;
            pm.lifBouts = bout;
            pm.effectCount = effectCount;
            pm.owner = parient.id;
            pm.hitCall = hitCall;
            pm.param = param;
            curParticleNumber ++;
            particleDic.Add(pm);
        }
    }

    /// <summary>
    /// Delayed form, in which delay comes before duration. A call such as LoadEffect(path, idtf,
    /// zero, zero, 0.3f, 2.0f, 0, 0, null, null) resolves here, because 2.0f cannot convert to the
    /// int bout of the immediate overload. It means a 0.3 s delay and a 2 s duration.
    /// </summary>
    public void LoadEffect(string path, IDTransform parient, Vector3 pos, Vector3 rot, float delay, float duration, int bout, int effectCount, HitCallBack hitCall, object param)
    {
        Debug.Log(path);
        StartCoroutine(DelayLoadEffect(path, parient, pos, rot, delay, duration, bout, effectCount, hitCall, param));
    }

    /// <summary>
    /// Waits in scaled time before handing over to the immediate overload, so the check for a
    /// missing unit transform happens only after the delay.
    /// </summary>
    IEnumerator DelayLoadEffect(string path, IDTransform parient, Vector3 pos, Vector3 rot, float delay, float duration, int bout, int effectCount, HitCallBack hitCall, object param)
    {
        Debug.Log(path);
        yield return new WaitForSeconds(delay);
        LoadEffect(path, parient, pos, rot, duration, bout, effectCount, hitCall, param);
    }

    // 技能脚本的另一种写法：untilHit 为 true 时特效保留到有效一次（effectCount = 1）
    public void LoadEffect(string path, IDTransform parient, Vector3 pos, Vector3 rot, float duration, int bout, bool untilHit, HitCallBack hitCall = null, object param = null)
    {
        // Delegates to the immediate overload with bout and duration unchanged.
        LoadEffect(path, parient, pos, rot, duration, bout, untilHit ? 1 : 0, hitCall, param);
    }

    public void LoadEffect(string path, IDTransform parient, Vector3 pos, Vector3 rot, float delay, float duration, bool untilHit, int bout = 0, HitCallBack hitCall = null, object param = null)
    {
        // Delayed counterpart: untilHit becomes an effect count of 1 or 0, and bout defaults to 0.
        LoadEffect(path, parient, pos, rot, delay, duration, bout, untilHit ? 1 : 0, hitCall, param);
    }

    /// <summary>
    /// 加载毒狗老腰等技能的特效
    /// </summary>
    /// <param name="path"></param>
    /// <param name="parient"></param>
    /// <param name="delayTime"></param>
    /// <param name="duration1"></param>
    /// <param name="bout1"></param>
    /// <param name="targetPath"></param>
    /// <param name="injurer"></param>
    /// <param name="duration2"></param>
    /// <param name="bout2"></param>
    public void LoadEffect(string path, IDTransform parient, float delayTime, float duration1, int bout1, string targetPath, Dictionary<int, IDTransform> injurer, float duration2, int bout2, HitCallBack hitCall, object param)
    {
        // Starts the two-phase coroutine. It flies one effect from the caster to each injurer and
        // then attaches a second effect to each of them.
        Debug.Log(path);
        StartCoroutine(LoadEffectAndMoveToTarget(path, parient, delayTime, duration1, bout1, targetPath, injurer, duration2, bout2, hitCall, param));
    }

    /// <summary>
    /// Starts the coroutine that, after delaySecond, spawns a projectile at the caster and sends it
    /// towards tarPos.
    /// </summary>
    public void LoadWeapon(float delaySecond, string path, IDTransform parient, IDTransform target, Vector3 tarPos, float duration, HitCallBack hitCall, object param = null)
    {

        Debug.Log(path);
        StartCoroutine(LoadWeaponGameObject(delaySecond, path, parient, target, tarPos, duration, hitCall, param));
    }

    /// <summary>
    /// After the delay, the projectile is loaded and placed relative to the caster according to its
    /// path. It gets a particleLifeMgr with duration as its lifetime and hitCall as its callback,
    /// and is moved to tarPos over duration seconds. The move entries carry no callback, so hitCall
    /// is left to the life manager.
    /// </summary>
    IEnumerator LoadWeaponGameObject(float delaySecond, string path, IDTransform parient, IDTransform target, Vector3 tarPos, float duration, HitCallBack hitCall, object param)
    {
        Debug.Log(path);

        yield return new WaitForSeconds(delaySecond);

        Store.i.GetRes<GameObject>(path, 1, (path1, obj1, param1) =>
        {
            GameObject obj = obj1 as GameObject;

            if (path.Contains("JunWangSmall1"))
            {
                // Keyed by the target id; a later JunWangSmall1 aimed at the same unit overwrites
                // the entry.
                i.smallMoGuTf[target.id] = obj.transform;
            }

            obj.transform.parent = this.gameObj;
            obj.layer = gameObj.gameObject.layer;
            // Default start is 15 units in front of the caster; the branches below may override
            // it.
            obj.transform.localPosition = parient.tf.localPosition + parient.tf.forward * 15;

            // These two paths start at half scale, 10 units above HeLuSiEyePos, and are turned
            // towards tarPos as seen from a point 100 units below the eye.
            if (path == "battle/Particle/HeLuSiWeapon" || path == "battle/Particle/ChaoJiXiShou")
            {
                obj.transform.localScale = Vector3.one * 0.5f;
                obj.transform.localPosition = HeLuSiEyePos + Vector3.up * 10;

                Vector3 tmpEyes = HeLuSiEyePos;
                tmpEyes.y += -100;

                //与x,z正方向的夹角
                Vector3 dir = tarPos - tmpEyes;
                dir = Vector3.Normalize(dir);

                // The angles come from the unit direction's angle to +x, applied negated as the z
                // rotation, and its angle to +z, applied negated as the x rotation. For a
                // direction of (1, 0, 0) the angle to x is 0 and the angle to z is 90°, which
                // gives euler (-90, 0, 0).
                float sita = Vector3.Dot(dir, new Vector3(1, 0, 0));
                sita = Mathf.Acos(sita);

                Vector3 euler = Vector3.zero;
                euler.z = -sita * Mathf.Rad2Deg;

                sita = Vector3.Dot(dir, new Vector3(0, 0, 1));
                sita = Mathf.Acos(sita);

                euler.x = -sita * Mathf.Rad2Deg;

                obj.transform.localEulerAngles = euler;
            }
            else
            {
                // Other paths: DiuNaiLao starts 20 units above the caster along its up axis,
                // YinShenYaoShui 60, and PenDu and YouHuo_kiss 10. Any other path keeps the
                // forward start and copies the caster's local angles.
                if (path == "battle/Particle/DiuNaiLao")
                {
                    obj.transform.localPosition = parient.tf.localPosition + parient.tf.up * 20;
                }
                else
                {
                    if (path == "battle/Particle/YinShenYaoShui")
                    {
                        obj.transform.localPosition = parient.tf.localPosition + parient.tf.up * 60;
                    }
                    else
                    {
                        if (path == "battle/Particle/PenDu")
                        {
                            obj.transform.localPosition = parient.tf.localPosition + parient.tf.up * 10;
                        }
                        else
                        {
                            if (path == "battle/Particle/YouHuo_kiss")
                            {
                                obj.transform.localPosition = parient.tf.localPosition + parient.tf.up * 10;
                            }
                            else
                            {
                                obj.transform.localEulerAngles = parient.tf.localEulerAngles;
                            }
                        }
                    }
                }
            }

            // Any path containing YuanChengDaJi plays the throw sound at spawn.
            if (path.Contains("YuanChengDaJi"))
            {
                SoundManager.Instance.PlaySound("throw");
            }

            obj.AddComponent<particleLifeMgr>();
            particleLifeMgr pm = obj.GetComponent<particleLifeMgr>();
            pm.liftSeconds = duration;
            // Bout and effect counts are set to zero for projectiles; only duration, hitCall and
            // param come from the caller.
            pm.lifBouts = 0;
            pm.effectCount = 0;
            pm.hitCall = hitCall;
            pm.param = param;

            if (path.Contains("JunWangSmall1"))
            {
                // JunWangSmall1 projectiles are flagged for manual destruction on their life
                // manager.
                pm.manualDestroy = true;
            }

            // The owner is the caster, so the caster's counts, not the target's, reach this
            // manager through UpdateBoutCount and UpdateEffectCount.
            pm.owner = parient.id;

            curParticleNumber++;
            particleDic.Add(pm);

            Vector3 src = obj.transform.localPosition;
            Vector3 dest = tarPos;

            Vector3 force = new Vector3();
            force.x = (dest - src).x / duration;

            // 竖直方向受力
            force.y = (1.0f * BattleDataCons.Gravity.y) * duration + BattleDataCons.MAX_FLY_HIGHT;

            force.z = (dest - src).z / duration;

            // HeLuSiWeapon flies in a straight line; everything else, ChaoJiXiShou included,
            // follows the arc of MoveToTargetPosEx.
            if (path != "battle/Particle/HeLuSiWeapon")
            {
                MoveToTargetPosEx(obj.transform, dest, duration, force, null, null);
            }
            else
            {
                MoveToTargetPos(obj.transform, dest, duration);
            }
        }, null, true);
    }

    /// <summary>
    /// Phase one waits delayTime, then for every injurer spawns the effect at the caster and flies
    /// it straight to 10 units above that injurer over duration1. Phase two, if targetPath is not
    /// empty, attaches the second effect at each injurer's origin with duration2, bout2, hitCall
    /// and param. The same callback is therefore registered once per injurer.
    /// </summary>
    IEnumerator LoadEffectAndMoveToTarget(string path, IDTransform parient, float delayTime, float duration1, int bout1, string targetPath, Dictionary<int, IDTransform> injurer, float duration2, int bout2, HitCallBack hitCall, object param)
    {
        Debug.Log(path);

        yield return new WaitForSeconds(delayTime);

        //将特效，移动到被攻击者头顶
        foreach (KeyValuePair<int, IDTransform> ij in injurer)
        {
            Store.i.GetRes<GameObject>(path, 1, (path1, obj1, param1) =>
            {
                GameObject obj = obj1 as GameObject;

                obj.transform.parent = this.gameObj;
                obj.layer = gameObj.gameObject.layer;
                obj.transform.localPosition = parient.tf.localPosition;
                obj.transform.localEulerAngles = Vector3.zero;

                obj.AddComponent<particleLifeMgr>();
                particleLifeMgr pm = obj.GetComponent<particleLifeMgr>();
                pm.liftSeconds = duration1;
                pm.lifBouts = bout1;
                // Owned by the injurer, not the caster, so counters advanced for the injurer reach
                // this effect.
                pm.owner = ij.Value.id;
                curParticleNumber++;
                particleDic.Add(pm);

                MoveToTargetPos(obj.transform, ij.Value.tf.localPosition + 10.0f * Vector3.up, duration1);

            }, null, true);
        }

        // Phase two is timed from the phase-one requests and waits the same duration1 as the
        // flights.
        yield return new WaitForSeconds(duration1);

        if (targetPath != string.Empty)
        {
            foreach (KeyValuePair<int, IDTransform> ij in injurer)
            {
                Store.i.GetRes<GameObject>(targetPath, 1, (path1, obj1, param1) =>
                {
                    GameObject obj = obj1 as GameObject;
                    obj.transform.parent = ij.Value.tf;
                    obj.transform.localPosition = Vector3.zero;
                    obj.layer = ij.Value.tf.gameObject.layer;

                    obj.AddComponent<particleLifeMgr>();
                    particleLifeMgr pm = obj.GetComponent<particleLifeMgr>();
                    pm.liftSeconds = duration2;
                    pm.lifBouts = bout2;
                    pm.owner = ij.Value.id;
                    pm.hitCall = hitCall;
                    pm.param = param;
                    curParticleNumber++;
                    particleDic.Add(pm);

                }, null, true);
            }
        }
    }

    /// <summary>
    /// Forwards a bout tick to every registered effect owned by id; several effects of one unit may
    /// match.
    /// </summary>
    public void UpdateBoutCount(CatID id)
    {
        for (int i = 0; i < particleDic.Count; ++i)
        {
            if (particleDic[i].owner.Equals(id))
            {
                particleDic[i].UpdateBoutCount();
            }
        }
    }

    /// <summary>
    /// Forwards a landed-hit tick in the same way. Display calls it for the injurer on each hit
    /// that was neither dodged nor marked isNoHit.
    /// </summary>
    public void UpdateEffectCount(CatID id)
    {
        for (int i = 0; i < particleDic.Count; ++i)
        {
            if (particleDic[i].owner.Equals(id))
            {
                particleDic[i].UpdateEffectCount();
            }
        }
    }

    /// <summary>
    /// Camera follow someone.
    /// </summary>
    /// <param name="target"></param>
    /// <param name="type"></param>
    public void CameraFollow(Transform target, CameraFollowType type)
    {
        // Update starts applying the follow on its next run; passing a null target makes Update
        // skip the follow.
        curFollowType = type;
        curFolloWTar = target;
    }

    /// <summary>
    /// 相机停止跟随
    /// </summary>
    public void CameraEndFollow()
    {
        // Stops the follow and puts the camera back to the pose captured in Awake, which removes
        // any follow offset at once.
        curFollowType = CameraFollowType.CamFT_NONE;
        curFolloWTar = null;

        pvpCam.localPosition = orgCamPos;
        pvpCam.localEulerAngles = orgCamAng;
    }

    /// <summary>
    /// Camera shake with special time.
    /// </summary>
    /// <param name="time"></param>
    public void CameraShake(float time)
    {
        StartCoroutine(ShakeCamera(time));
    }

    /// <summary>
    /// 相机震动
    /// </summary>
    /// <param name="time"></param>
    /// <returns></returns>
    IEnumerator ShakeCamera(float time)
    {
        // Four vertical bumps of decreasing height, measured from the rest pose rather than the
        // current position: Strenth × per gives 4, 3, 2 and 1 units. Each bump spends half its
        // share of time raised and half at rest, and the shares 0.4 + 0.3 + 0.2 + 0.1 add up to
        // the whole time. With time = 1 s the camera is 4 up for 0.2 s, at rest for 0.2 s, 3 up
        // for 0.15 s, and so on, ending at rest.
        float Strenth = 10.0f;

        float per1 = 0.4f;
        float per2 = 0.3f;
        float per3 = 0.2f;
        float per4 = 0.1f;

        // Starts from the rest pose, so a shake during a follow jumps away from the follow
        // position.
        Vector3 camPos = orgCamPos;
        camPos.y = orgCamPos.y + per1 * Strenth;

        pvpCam.transform.localPosition = camPos;
        yield return new WaitForSeconds(time * per1 * 0.5f);

        pvpCam.transform.localPosition = orgCamPos;
        yield return new WaitForSeconds(time * per1 * 0.5f);

        camPos.y = orgCamPos.y + per2 * Strenth;
        pvpCam.transform.localPosition = camPos;
        yield return new WaitForSeconds(time * per2 * 0.5f);

        pvpCam.transform.localPosition = orgCamPos;
        yield return new WaitForSeconds(time * per2 * 0.5f);

        camPos.y = orgCamPos.y + per3 * Strenth;
        pvpCam.transform.localPosition = camPos;
        yield return new WaitForSeconds(time * per3 * 0.5f);

        pvpCam.transform.localPosition = orgCamPos;
        yield return new WaitForSeconds(time * per3 * 0.5f);

        camPos.y = orgCamPos.y + per4 * Strenth;
        pvpCam.transform.localPosition = camPos;
        yield return new WaitForSeconds(time * per4 * 0.5f);

        pvpCam.transform.localPosition = orgCamPos;
        yield return new WaitForSeconds(time * per4 * 0.5f);

    }

    /// <summary>
    /// Builds both sides from the record. Each unit gets a model, a transform map entry, a stand
    /// slot, its facing, an idle loop, and UI data with current and maximum HP. Friends face
    /// StandRotation.Left and enemies face StandRotation.Right.
    /// </summary>
    private void InitScene()
    {
        Debug.Log("init pvp scene begin!!!");

        //四个站位置无人
        for (int i = 0; i < BattleDataCons.MAX_BATTLE_PERSON_NUMBER; ++i)
        {
            // Only the first MAX_BATTLE_PERSON_NUMBER of the 11 slot flags are cleared here; the
            // slots used in this battle are then marked as units are placed.
            standPosFlag[i] = false;
        }

        foreach (KeyValuePair<CatID, RecdGameData> kvp in battleRecd.friendGroup)
        {
            //UI信息
            BattleUiData data = new BattleUiData();
            data.id = kvp.Key;

            if (battleRecd.friendGroup.ContainsKey(data.id))
            {
                //血量
                data.HP = battleRecd.friendGroup[data.id].HP;
                // Maximum HP is the HP recorded at the start, so later healing in ChangeBlood is
                // capped at that value even if the unit began the battle hurt.
                data.MaxHp = data.HP;

                //组建模型
                Transform par = DogMgr.i.BldBattleDog(battleRecd.friendGroup[data.id].gameData);

                //数据保存下来
                recdIdTransformDic[kvp.Key] = new IDTransform(kvp.Key, par);

                //摆放位置
                data.sp = battleRecd.friendGroup[data.id].standPos;
                // The model goes to the table position of its recorded slot. The slot flag set
                // further down keeps GetStandPosition from handing the same slot to a summoned
                // unit.
                par.transform.localPosition = BattleDataCons.pvpStandPos[battleRecd.friendGroup[data.id].standPos];
                par.transform.localEulerAngles = BattleDataCons.pvpStandRot[StandRotation.Left];

                //Attention!!!先找，再配置
                data.tf = par;
                data.level = battleRecd.GetRecdGameData(data.id).Level;

                //播放动作
                BattleAI ba = par.GetComponent<BattleAI>();

                if (ba != null)
                {
                    // PlayPreAnim is started as a coroutine, so every unit loops attack_wait
                    // without holding up the build.
                    StartCoroutine(ba.PlayPreAnim("attack_wait", WrapMode.Loop));
                }

                //数据入组
                standPosFlag[(int)battleRecd.friendGroup[data.id].standPos] = true;

                // A repeated id overwrites the earlier entry instead of throwing.
                if (frdUiData.ContainsKey(data.id))
                {
                    frdUiData[data.id] = data;
                }
                else
                {
                    frdUiData.Add(data.id, data);
                }
            }
        }

        foreach (KeyValuePair<CatID, RecdGameData> kvp in battleRecd.enemyGroup)
        {
            //UI信息
            BattleUiData data = new BattleUiData();
            data.id = kvp.Key;

            if (battleRecd.enemyGroup.ContainsKey(data.id))
            {
                //血量
                data.HP = battleRecd.enemyGroup[data.id].HP;
                data.MaxHp = data.HP;

                //组建模型
                Transform par = DogMgr.i.BldBattleDog(battleRecd.enemyGroup[data.id].gameData);

                //数据保存下来
                recdIdTransformDic[kvp.Key] = new IDTransform(kvp.Key, par);

                //摆放顺序
                data.sp = battleRecd.enemyGroup[data.id].standPos;
                par.transform.localPosition = BattleDataCons.pvpStandPos[battleRecd.enemyGroup[data.id].standPos];
                // Enemies face the opposite way from friends.
                par.transform.localEulerAngles = BattleDataCons.pvpStandRot[StandRotation.Right];

                //Attention!!!先找，再配置
                data.tf = par;
                data.level = battleRecd.GetRecdGameData(data.id).Level;

                //播放动作
                BattleAI ba = par.GetComponent<BattleAI>();

                if (ba != null)
                {
                    StartCoroutine(ba.PlayPreAnim("attack_wait", WrapMode.Loop));
                }

                //数据入组
                standPosFlag[(int)battleRecd.enemyGroup[data.id].standPos] = true;

                if (enmUiData.ContainsKey(data.id))
                {
                    enmUiData[data.id] = data;
                }
                else
                {
                    enmUiData.Add(data.id, data);
                }
            }
        }

        Debug.Log("init pvp scene end!!!");
    }

    /// <summary>
    /// Returns the displayed HP, checking friends first; unknown ids give 0, the same as a dead
    /// unit.
    /// </summary>
    public int GetSomeBodyBlood(CatID id)
    {
        int hp = 0;

        if (frdUiData.ContainsKey(id))
        {
            hp = frdUiData[id].HP;
        }
        else if (enmUiData.ContainsKey(id))
        {
            hp = enmUiData[id].HP;
        }

        return hp;

    }

    /// <summary>
    /// val is subtracted, so positive values are damage and negative ones are healing. With HP 100
    /// of 100, val 30 leaves 70, val -50 gives 150 capped to 100, and val 150 gives -50 clamped to
    /// 0. The last case also ends the isInFengGouMoShi mode if the unit is in fengGous. Unknown ids
    /// change nothing but still refresh the UI.
    /// </summary>
    public void ChangeBlood(CatID id, int val)
    {
        // A zero change returns before the UI refresh.
        if (val == 0)
        {
            return;
        }

        if (frdUiData.ContainsKey(id))
        {   //友方加血扣血
            Debug.Log("[" + id.ToString() + "]  :HP: " + frdUiData[id].HP + " - " + val);

            frdUiData[id].HP -= val;

            if (frdUiData[id].HP < 0)
            {
                frdUiData[id].HP = 0;

                if (isInFengGouMoShi && fengGous.Contains(id))
                {
                    isInFengGouMoShi = false;
                }
            }
            else if (frdUiData[id].HP > frdUiData[id].MaxHp)
            {
                frdUiData[id].HP = frdUiData[id].MaxHp;
            }
        }
        else if (enmUiData.ContainsKey(id))
        {   //敌方加血扣血
            Debug.Log("[" + id.ToString() + "]  :HP: " + enmUiData[id].HP + " - " + val);
            enmUiData[id].HP -= val;

            if (enmUiData[id].HP < 0)
            {
                enmUiData[id].HP = 0;

                if (isInFengGouMoShi && fengGous.Contains(id))
                {
                    isInFengGouMoShi = false;
                }
            }
            else if (enmUiData[id].HP > enmUiData[id].MaxHp)
            {
                enmUiData[id].HP = enmUiData[id].MaxHp;
            }
        }

        PvpUI.i.FreshBattleUI();
    }

    /// <summary>
    /// Sets HP to an absolute value instead of applying a change. Negative values are clamped to 0
    /// and trigger the fail animation and the fengGou mode reset. Values above MaxHp are not
    /// capped, and exactly 0 triggers neither.
    /// </summary>
    public void ModifyBlood(CatID id, int val)
    {
        if (frdUiData.ContainsKey(id))
        {   //友方加血扣血
            frdUiData[id].HP = val;

            if (frdUiData[id].HP < 0)
            {
                frdUiData[id].HP = 0;

                BattleAI ba = frdUiData[id].tf.GetComponent<BattleAI>();

                if (ba != null)
                {
                    ba.PlayPreAnim("fail", WrapMode.Once);
                }

                if (isInFengGouMoShi && fengGous.Contains(id))
                {
                    isInFengGouMoShi = false;
                }
            }
        }
        else if (enmUiData.ContainsKey(id))
        {   //敌方加血扣血
            enmUiData[id].HP = val;

            if (enmUiData[id].HP < 0)
            {
                enmUiData[id].HP = 0;

                BattleAI ba = enmUiData[id].tf.GetComponent<BattleAI>();

                if (ba != null)
                {
                    ba.PlayPreAnim("fail", WrapMode.Once);
                }

                if (isInFengGouMoShi && fengGous.Contains(id))
                {
                    isInFengGouMoShi = false;
                }
            }
        }

        PvpUI.i.FreshBattleUI();
    }

    /// <summary>
    /// buff改变
    /// </summary>
    /// <param name="id"></param>
    /// <param name="buffs"></param>
    public void ChangeBuffs(CatID id, List<Buff> buffs)
    {
        // Replaces the unit's buff list and starts particle effects for new buffs that have an
        // entry in buffParticleTable. It then prunes UserParticleSheet to the current buffs. With
        // a recorded [A, B] and new buffs [B, C], only C's effect is loaded, and the record ends
        // as [B, C]. Pruning only edits the record, so a buff that returns later loads a new
        // effect.
        if (frdUiData.ContainsKey(id))
        {
            frdUiData[id].buffs = buffs;
        }
        else if (enmUiData.ContainsKey(id))
        {
            enmUiData[id].buffs = buffs;
        }

        // 记录buff粒子
        if (!UserParticleSheet.ContainsKey(id))
        {
            UserParticleSheet[id] = new List<BuffTable>();
        }

        foreach (Buff tBuff in buffs)
        {
            if (BattleDataCons.buffParticleTable.ContainsKey(tBuff.id)
                && !SomeBodyHasEffect(id, tBuff.id))
            {
                // The effect path ends in the buff's numeric enum value; duration, bout and effect
                // count come from the table entry.
                LoadEffect("battle/Particle/BuffParticle/" + (int)tBuff.id,
                            GetIdTransform(id), Vector3.zero,
                            Vector3.zero,
                            BattleDataCons.buffParticleTable[tBuff.id].duration,
                            (int)BattleDataCons.buffParticleTable[tBuff.id].bout,
                            (int)BattleDataCons.buffParticleTable[tBuff.id].effectCount,
                            null,
                            null);

                UserParticleSheet[id].Add(tBuff.id);
            }
        }

        // 清空已经没有的buff的粒子特效
        List<BuffTable> nowBuffType = new List<BuffTable>();
        foreach (Buff tBuff in buffs)
        {
            nowBuffType.Add(tBuff.id);
        }

        for (int i = UserParticleSheet[id].Count - 1; i >= 0; --i)
        {
            if (!nowBuffType.Contains(UserParticleSheet[id][i]))
            {
                UserParticleSheet[id].RemoveAt(i);
            }
        }

        // One UI refresh after the whole buff list has been processed.
        PvpUI.i.FreshBattleUI();
    }

    // 1.判断对应的id是否传送了任何buff
    // 2.判断指定的用户是否有指定的buff 
    // 3.返回结果
    public bool SomeBodyHasEffect(CatID userId, BuffTable bf)
    {
        // False for units never passed to ChangeBuffs; otherwise true while the buff's effect is
        // recorded for that unit.
        if (!UserParticleSheet.ContainsKey(userId))
        {
            return false;
        }

        return UserParticleSheet[userId].Contains(bf);
    }

    /// <summary>
    /// Null for ids without a model entry, including summoned units that have already been removed.
    /// </summary>
    public IDTransform GetIdTransform(CatID id)
    {
        if (recdIdTransformDic.ContainsKey(id))
        {
            return recdIdTransformDic[id];
        }

        return null;
    }

    /// <summary>
    /// Friend data takes precedence over enemy data; null when the id is on neither side.
    /// </summary>
    public BattleUiData GetUiData(CatID id)
    {
        if (frdUiData.ContainsKey(id))
        {
            return frdUiData[id];
        }

        if (enmUiData.ContainsKey(id))
        {
            return enmUiData[id];
        }

        return null;
    }

    /// <summary>
    /// Reads the GameData from the battle record, friends first; null when the id is found on
    /// neither side.
    /// </summary>
    public GameData GetRecdGameData(CatID id)
    {
        if (battleRecd.friendGroup.ContainsKey(id))
        {
            return battleRecd.friendGroup[id].gameData;
        }

        if (enmUiData.ContainsKey(id))
        {
            return battleRecd.enemyGroup[id].gameData;
        }

        return null;
    }

    private Transform GetDogTf(CatID id)
    {
        foreach (KeyValuePair<CatID, BattleUiData> kvp in frdUiData)
        {
            if (kvp.Key.Equals(id))
            {
                return kvp.Value.tf;
            }
        }

        foreach (KeyValuePair<CatID, BattleUiData> kvp in enmUiData)
        {
            if (kvp.Key.Equals(id))
            {
                return kvp.Value.tf;
            }
        }

        return null;
    }

    /// <summary>
    /// 更新界面数据
    /// </summary>
    public void UpdateBoutUiData()
    {
        // Applies the buffs of the bout that Display most recently stored in gEachBoutData.
        BoutUpdateUiData(gEachBoutData);
    }

    /// <summary>
    /// 根据一个回合的结果，更新界面上的BUFF
    /// </summary>
    private void BoutUpdateUiData(EachBoutData boutData)
    {
        // Calls ChangeBuffs for the attacker, every injurer and every observer, and each call
        // refreshes the UI once.
        Debug.Log("update bout data!************************************************************");

        //更新BUFF
        ChangeBuffs(boutData.attacker.id, boutData.attacker.buffs);

        foreach (Injurer ij in boutData.injurer)
        {
            ChangeBuffs(ij.id, ij.buffs);
        }

        foreach (Observer ob in boutData.observer)
        {
            ChangeBuffs(ob.id, ob.buffs);
        }
    }

    private void DisplayBattleResult()
    {
        Debug.Log("Display Battle Result begin");

        if (battleRecd == null)
        {
            return;
        }

        PvpUI.i.showResultUI(battleRecd.isVictory);

        string resultInfo = string.Empty;

        switch (battleRecd.battleType)
        {
            case BattleType.BT_FIGHT:

                if (battleRecd.isVictory)
                {
                    resultInfo = string.Format(LocalLang.Battle.fight_sucess,
                        GetRecdGameData(battleRecd.enemyLeader).Name,
                        battleRecd.exp);

                    // 消息，战斗胜利
                    TaskManager.TaskExecute(TaskEvent.Battle, 1);
                }
                else
                {
                    resultInfo = string.Format(LocalLang.Battle.fight_fail, GetRecdGameData(battleRecd.enemyLeader).Name);
                }

                break;
            case BattleType.BT_CONQUER:

                if (battleRecd.isVictory)
                {
                    resultInfo = string.Format(LocalLang.Battle.conquer_sucess,
                        GetRecdGameData(battleRecd.friendLeader).Name,
                        GetRecdGameData(battleRecd.enemyLeader).Name);

                    // 消息，征服Boss
                    TaskManager.TaskExecute(TaskEvent.ConquestBoss, 1);

                }
                else
                {
                    resultInfo = string.Format(LocalLang.Battle.conquer_fail,
                        GetRecdGameData(battleRecd.friendLeader).Name,
                        GetRecdGameData(battleRecd.enemyLeader).Name);
                }

                break;
            case BattleType.BT_CONQUER_MASTER:
                GameData gdF = GetRecdGameData(battleRecd.friendLeader);
                GameData gdL = GetRecdGameData(battleRecd.enemyLeader);

                if (battleRecd.isVictory)
                {
                    if (battleRecd.comquerTarget != null)
                    {
                        resultInfo = string.Format(LocalLang.Battle.conquer_master_sucess,
                                                        gdF.Name,
                                                        gdL.Name,
                                                        battleRecd.comquerTarget.Name
                                                     );
                    }
                }
                else
                {
                    if (battleRecd.comquerTarget != null)
                    {
                        resultInfo = string.Format(LocalLang.Battle.conquer_master_fail,
                            gdF.Name,
                            gdL.Name,
                            battleRecd.comquerTarget.Name
                        );
                    }
                }

                break;
            case BattleType.BT_TOWER:
                // 得到BOSS的类型
                int bossType = battleRecd.enemyLeader.BossType;

                // 得到BOSS UI要显示的信息
                if (battleRecd.isVictory)
                {
                    string temp = "10310";

                    int i_temp = CommonUtils.ParseInt(temp);

                    resultInfo = string.Format(LocalLang.Battle.boss_sucess, GetRecdGameData(battleRecd.enemyLeader).Name);

                    if (TaskManager.IsCurrentTask((i_temp + bossType - 1).ToString()))
                    {
                        TaskManager.TaskExecute(TaskEvent.ConquestBossInTower, 1);
                    }
                }
                else
                {
                    resultInfo = string.Format(LocalLang.Battle.fight_fail, GetRecdGameData(battleRecd.enemyLeader).Name);
                }

                break;
            case BattleType.BT_REVOLT:

                if (battleRecd.isVictory)
                {
                    resultInfo = string.Format(LocalLang.Battle.revolt_sucess,
                        GetRecdGameData(battleRecd.friendLeader).Name,
                        GetRecdGameData(battleRecd.enemyLeader).Name);
                }
                else
                {
                    resultInfo = string.Format(LocalLang.Battle.revolt_fail,
                        GetRecdGameData(battleRecd.friendLeader).Name,
                        GetRecdGameData(battleRecd.enemyLeader).Name);
                }

                break;
            case BattleType.BT_STEAL:

                if (battleRecd.isVictory)
                {
                    resultInfo = string.Format(LocalLang.Battle.steal_sucess, battleRecd.gold);
                }
                else
                {
                    resultInfo = LocalLang.Battle.steal_fail;
                }

                break;
        }

        NoticeUi.iNote(resultInfo);

        Debug.Log("Display Battle Result end");
    }

    /// <summary>
    /// 更新技能冷却时间
    /// </summary>
    /// <param name="id"></param>
    public void UpdateSkillCoolDown(CatID id)
    {
        // Counts every selected skill of the unit down by one, never below zero: 2 becomes 1, then
        // 0, then stays at 0. Units without GameData are ignored.
        GameData gd = GetRecdGameData(id);
        if (gd != null)
        {
            foreach (KeyValuePair<SkillField, SkillFieldInfo> sf in gd.battleData.selectSkills)
            {
                if (sf.Value.skill != null)
                {
                    sf.Value.skill.coolDown--;
                    if (sf.Value.skill.coolDown < 0)
                    {
                        sf.Value.skill.coolDown = 0;
                    }
                }
            }
        }
    }

    private void UpdateSummonedDuration(CatID id)
    {
        if (frdUiData.ContainsKey(id))
        {
            frdUiData[id].duration--;
        }
        else if (enmUiData.ContainsKey(id))
        {
            enmUiData[id].duration--;
        }
    }

    private void CheckSummonedDuration(CatID attacker)
    {
        Debug.Log(" Check Summoned Duration begin!!!");

        //非召唤兽跳过
        if (!attacker.IsSummoned)
        {
            return;
        }

        //数据结构变化
        if (frdUiData.ContainsKey(attacker))
        {
            if (frdUiData[attacker].duration <= 0)
            {
                DelSumandFromGroup(attacker);
            }
        }
        else if (enmUiData.ContainsKey(attacker))
        {
            if (enmUiData[attacker].duration <= 0)
            {
                DelSumandFromGroup(attacker);
            }
        }

        Debug.Log(" Check Summoned Duration end!!!");
    }

    private void DelSummonedFromQueue()
    {
        while (DelSummondQueue.Count > 0)
        {
            DelSumandFromGroup((CatID)DelSummondQueue.Dequeue());
        }
    }

    /// <summary>
    /// Per-unit guard for CheckSpecialSkillState. It is true while a check for that id is running,
    /// including its 2 s waits, so further calls for the same id return at once instead of
    /// queueing.
    /// </summary>
    Dictionary<CatID, bool> mutexDic = new Dictionary<CatID, bool>();

    /// <summary>
    /// Decides what happens to a unit at zero HP. Without GameData the unit dies; otherwise
    /// DaNanBuSi is tried first, and ZhanShenGuiLai only if DaNanBuSi did not revive. A skill
    /// revives only when it is equipped, its cooldown is 0 and the bout holds the matching buff;
    /// after 2 s its cooldown is reset from skillTable, the skill is used and the stand animation
    /// plays. Dying means HP 0, the fail animation unless the unit is a CatPhantom summon, and
    /// queueing in DelSummondQueue for summoned units.
    /// </summary>
    IEnumerator CheckSpecialSkillState(CatID id, EachBoutData eachBoutData)
    {
        bool needCheck = false;

        if (!mutexDic.ContainsKey(id))
        {
            needCheck = true;
        }
        else
        {
            if (mutexDic[id] == false)
            {
                needCheck = true;
            }
        }

        if (needCheck)
        {
            mutexDic[id] = true;

            GameData gd = GetRecdGameData(id);
            BattleUiData dataAtc = GetUiData(id);

            // Built for the Dust effect in the fail-animation callbacks.
            IDTransform idtf = new IDTransform(id, dataAtc.tf);

            if (dataAtc != null)
            {
                BattleAI ba = dataAtc.tf.gameObject.GetComponent<BattleAI>();

                if (ba != null)
                {
                    if (gd == null)
                    {
                        dataAtc.HP = 0;

                        // CatPhantom summons skip the fail animation. For other units, the
                        // animation's callback adds a Dust effect, delayed 0.3 s and lasting 2 s,
                        // when the unit is a boss with BossType 4.
                        if (!id.IsSummoned || (id.IsSummoned && id.summonedType != SummonedType.CatPhantom))
                        {
                            StartCoroutine(ba.PlayPreAnim("fail", WrapMode.Once, 0.6f, delegate(object param)
                            {
                                if (id.IsBoss && id.BossType == 4)
                                {
                                    LoadEffect("battle/Particle/Dust", idtf, Vector3.zero, Vector3.zero, 0.3f, 2.0f, 0, 0, null, null);
                                }
                            }, null, false));
                        }

                        if (id.IsSummoned)
                        {
                            DelSummondQueue.Enqueue(id);
                        }
                    }
                    else
                    {
                        bool isUseDaNanBuSi = false;
                        // 得到技能的冷却值
                        SkillFieldInfo sf = gd.battleData.GetSelectedSkill(SkillTable.DaNanBuSi);

                        if (sf == null)
                        {
                            // A boss with BossType 4 that lacks DaNanBuSi is not marked dead here;
                            // its outcome is left to the ZhanShenGuiLai check below.
                            if (!(id.IsBoss && id.BossType == 4))
                            {
                                Debug.Log(id + "  未装备大难不死");

                                dataAtc.HP = 0;

                                if (!id.IsSummoned || (id.IsSummoned && id.summonedType != SummonedType.CatPhantom))
                                {
                                    StartCoroutine(ba.PlayPreAnim("fail", WrapMode.Once, 0.6f, delegate(object param)
                                    {
                                        if (id.IsBoss && id.BossType == 4)
                                        {
                                            LoadEffect("battle/Particle/Dust", idtf, Vector3.zero, Vector3.zero, 0.3f, 2.0f, 0, 0, null, null);
                                        }
                                    }, null, false));
                                }

                                if (id.IsSummoned)
                                {
                                    DelSummondQueue.Enqueue(id);
                                }
                            }
                        }
                        else
                        {
                            //技能冷却大于0，表示技能不可用  
                            if (sf.coolDown != 0)
                            {
                                Debug.Log(id + "  大难不死在冷却中");

                                dataAtc.HP = 0;

                                if (!id.IsSummoned || (id.IsSummoned && id.summonedType != SummonedType.CatPhantom))
                                {
                                    StartCoroutine(ba.PlayPreAnim("fail", WrapMode.Once, 0.6f, delegate(object param)
                                    {
                                        if (id.IsBoss && id.BossType == 4)
                                        {
                                            LoadEffect("battle/Particle/Dust", idtf, Vector3.zero, Vector3.zero, 0.3f, 2.0f, 0, 0, null, null);
                                        }
                                    }, null, false));
                                }

                                if (id.IsSummoned)
                                {
                                    DelSummondQueue.Enqueue(id);
                                }
                            }
                            else
                            {
                                if (eachBoutData.SomeBodyHasBuff(id, BuffTable.DaNanBuSi))
                                {
                                    // Marks the revival, so the ZhanShenGuiLai check is skipped
                                    // for this death.
                                    isUseDaNanBuSi = true;

                                    Debug.Log(id + "   buff中有大难不死技能");

                                    // DaNanBuSi leaves a single point of HP, set before the wait
                                    // so the unit is not at zero during the 2 s delay.
                                    dataAtc.HP = 1;

                                    if (!id.IsSummoned || (id.IsSummoned && id.summonedType != SummonedType.CatPhantom))
                                    {
                                        StartCoroutine(ba.PlayPreAnim("fail", WrapMode.Once, 0.6f, delegate(object param)
                                        {
                                            if (id.IsBoss && id.BossType == 4)
                                            {
                                                LoadEffect("battle/Particle/Dust", idtf, Vector3.zero, Vector3.zero, 0.3f, 2.0f, 0, 0, null, null);
                                            }
                                        }, null, false));
                                    }

                                    // During this wait mutexDic still holds this id, so new checks
                                    // for the unit are ignored.
                                    yield return new WaitForSeconds(2.0f);

                                    PvpUI.i.FreshBattleUI();

                                    // Resetting the cooldown from skillTable blocks another
                                    // DaNanBuSi revival until UpdateSkillCoolDown has counted it
                                    // back to 0.
                                    sf.coolDown = BattleDataCons.skillTable[SkillTable.DaNanBuSi].coolDown;

                                    SkillContex skill = new SkillContex(SkillTable.DaNanBuSi);
                                    skill.UseSkill(new IDTransform(dataAtc.id, dataAtc.tf));

                                    PvpUI.i.FreshBattleUI();

                                    StartCoroutine(ba.PlayPreAnim("stand", WrapMode.Once));
                                }
                                else
                                {
                                    Debug.Log(id + "   buff中没有大难不死技能");
                                    dataAtc.HP = 0;

                                    if (!id.IsSummoned || (id.IsSummoned && id.summonedType != SummonedType.CatPhantom))
                                    {
                                        StartCoroutine(ba.PlayPreAnim("fail", WrapMode.Once, 0.6f, delegate(object param)
                                        {
                                            if (id.IsBoss && id.BossType == 4)
                                            {
                                                LoadEffect("battle/Particle/Dust", idtf, Vector3.zero, Vector3.zero, 0.3f, 2.0f, 0, 0, null, null);
                                            }
                                        }, null, false));
                                    }

                                    if (id.IsSummoned)
                                    {
                                        DelSummondQueue.Enqueue(id);
                                    }
                                }
                            }
                        }

                        // Runs whenever DaNanBuSi did not revive, including after the branches
                        // above have already set HP to 0.
                        if (!isUseDaNanBuSi)
                        {
                            // 得到技能的冷却值
                            SkillFieldInfo sfzs = gd.battleData.GetSelectedSkill(SkillTable.ZhanShenGuiLai);

                            if (sfzs == null)
                            {
                                Debug.Log(id + "  未装备战神归来");
                                dataAtc.HP = 0;

                                if (!id.IsSummoned || (id.IsSummoned && id.summonedType != SummonedType.CatPhantom))
                                {
                                    StartCoroutine(ba.PlayPreAnim("fail", WrapMode.Once, 0.6f, delegate(object param)
                                    {
                                        if (id.IsBoss && id.BossType == 4)
                                        {
                                            LoadEffect("battle/Particle/Dust", idtf, Vector3.zero, Vector3.zero, 0.3f, 2.0f, 0, 0, null, null);
                                        }
                                    }, null, false));
                                }

                                if (id.IsSummoned)
                                {
                                    DelSummondQueue.Enqueue(id);
                                }
                            }
                            else
                            {
                                //技能冷却大于0，表示技能不可用  
                                if (sfzs.coolDown != 0)
                                {
                                    Debug.Log(id + "  战神归来在冷却中");

                                    dataAtc.HP = 0;

                                    if (!id.IsSummoned || (id.IsSummoned && id.summonedType != SummonedType.CatPhantom))
                                    {
                                        StartCoroutine(ba.PlayPreAnim("fail", WrapMode.Once, 0.6f, delegate(object param)
                                        {
                                            if (id.IsBoss && id.BossType == 4)
                                            {
                                                LoadEffect("battle/Particle/Dust", idtf, Vector3.zero, Vector3.zero, 0.3f, 2.0f, 0, 0, null, null);
                                            }
                                        }, null, false));
                                    }

                                    if (id.IsSummoned)
                                    {
                                        DelSummondQueue.Enqueue(id);
                                    }
                                }
                                else
                                {
                                    if (eachBoutData.SomeBodyHasBuff(id, BuffTable.ZhanShenGuiLai))
                                    {
                                        Debug.Log(id + "   buff中有战神归来技能");

                                        // ZhanShenGuiLai restores full HP, where DaNanBuSi leaves
                                        // a single point.
                                        dataAtc.HP = dataAtc.MaxHp;

                                        if (!id.IsSummoned || (id.IsSummoned && id.summonedType != SummonedType.CatPhantom))
                                        {
                                            StartCoroutine(ba.PlayPreAnim("fail", WrapMode.Once, 0.6f, delegate(object param)
                                            {
                                                if (id.IsBoss && id.BossType == 4)
                                                {
                                                    LoadEffect("battle/Particle/Dust", idtf, Vector3.zero, Vector3.zero, 0.3f, 2.0f, 0, 0, null, null);
                                                }
                                            }, null, false));
                                        }

                                        yield return new WaitForSeconds(2.0f);

                                        sfzs.coolDown = BattleDataCons.skillTable[SkillTable.ZhanShenGuiLai].coolDown;

                                        SkillContex skill = new SkillContex(SkillTable.ZhanShenGuiLai);
                                        skill.UseSkill(new IDTransform(dataAtc.id, dataAtc.tf));

                                        PvpUI.i.FreshBattleUI();

                                        StartCoroutine(ba.PlayPreAnim("stand", WrapMode.Once));
                                    }
                                    else
                                    {
                                        Debug.Log(id + "   buff中没有战神归来技能");
                                        dataAtc.HP = 0;

                                        if (!id.IsSummoned || (id.IsSummoned && id.summonedType != SummonedType.CatPhantom))
                                        {
                                            StartCoroutine(ba.PlayPreAnim("fail", WrapMode.Once, 0.6f, delegate(object param)
                                            {
                                                if (id.IsBoss && id.BossType == 4)
                                                {
                                                    LoadEffect("battle/Particle/Dust", idtf, Vector3.zero, Vector3.zero, 0.3f, 2.0f, 0, 0, null, null);
                                                }
                                            }, null, false));
                                        }

                                        if (id.IsSummoned)
                                        {
                                            DelSummondQueue.Enqueue(id);
                                        }
                                    }
                                }


                            }
                        }
                    }
                }
            }

            // Releases the guard at the end of every path, so a later death of the same unit is
            // checked again.
            mutexDic[id] = false;
        }
    }

    /// <summary>
    /// 是否能复活
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public bool CanResurrection(CatID id)
    {
        // Probes whether a revival skill can fire, without playing anything: ZhanShenGuiLai first,
        // and DaNanBuSi only if that probe fails. For a unit with UI data and a BattleAI, both
        // probes write 0 to its HP. The HP read beforehand is written back only when revival is
        // possible, so a unit that cannot revive is left at 0.
        BattleUiData data = GetUiData(id);
        int hp = (data != null) ? data.HP : 0;
        bool can = CheckZhanShenGuiLaiState(id, gEachBoutData) || CheckDaNanBuSiState(id, gEachBoutData);

        if (can && data != null)
        {
            data.HP = hp;
        }

        return can;
    }

    /// <summary>
    /// Test of the DaNanBuSi conditions used by CanResurrection. It is true only when the unit has
    /// UI data with a BattleAI and has GameData, the skill is equipped with cooldown 0, and the
    /// buff is in the given bout. Unlike CheckSpecialSkillState, it has no BossType exception and
    /// changes no cooldown or animation.
    /// </summary>
    private bool CheckDaNanBuSiState(CatID id, EachBoutData eachBoutData)
    {
        GameData gd = GetRecdGameData(id);
        BattleUiData dataAtc = GetUiData(id);

        if (dataAtc != null)
        {
            BattleAI ba = dataAtc.tf.gameObject.GetComponent<BattleAI>();

            if (ba != null)
            {
                if (gd == null)
                {
                    dataAtc.HP = 0;

                    return false;
                }
                else
                {
                    // 得到技能的冷却值
                    SkillFieldInfo sf = gd.battleData.GetSelectedSkill(SkillTable.DaNanBuSi);

                    if (sf == null)
                    {
                        Debug.Log(id + "  未装备大难不死");

                        dataAtc.HP = 0;

                        return false;
                    }
                    else
                    {
                        //技能冷却大于0，表示技能不可用  
                        if (sf.coolDown != 0)
                        {
                            Debug.Log(id + "  大难不死在冷却中");

                            dataAtc.HP = 0;

                            return false;
                        }
                        else
                        {
                            if (eachBoutData.SomeBodyHasBuff(id, BuffTable.DaNanBuSi))
                            {
                                Debug.Log(id + "   buff中有大难不死技能");

                                dataAtc.HP = 0;

                                return true;
                            }
                            else
                            {
                                Debug.Log(id + "   buff中没有大难不死技能");
                                dataAtc.HP = 0;

                                return false;
                            }
                        }
                    }
                }
            }
        }

        return false;
    }

    /// <summary>
    /// The same test for ZhanShenGuiLai.
    /// </summary>
    private bool CheckZhanShenGuiLaiState(CatID id, EachBoutData eachBoutData)
    {
        GameData gd = GetRecdGameData(id);
        BattleUiData dataAtc = GetUiData(id);

        if (dataAtc != null)
        {
            BattleAI ba = dataAtc.tf.gameObject.GetComponent<BattleAI>();

            if (ba != null)
            {
                if (gd == null)
                {
                    dataAtc.HP = 0;

                    return false;
                }
                else
                {
                    // 得到技能的冷却值
                    SkillFieldInfo sf = gd.battleData.GetSelectedSkill(SkillTable.ZhanShenGuiLai);

                    if (sf == null)
                    {
                        Debug.Log(id + "  未装备战神归来");
                        dataAtc.HP = 0;

                        return false;
                    }
                    else
                    {
                        //技能冷却大于0，表示技能不可用  
                        if (sf.coolDown != 0)
                        {
                            Debug.Log(id + "  战神归来在冷却中");

                            dataAtc.HP = 0;

                            return false;
                        }
                        else
                        {
                            if (eachBoutData.SomeBodyHasBuff(id, BuffTable.ZhanShenGuiLai))
                            {
                                Debug.Log(id + "   buff中有战神归来技能");

                                dataAtc.HP = 0;

                                return true;
                            }
                            else
                            {
                                Debug.Log(id + "   buff中没有战神归来技能");
                                dataAtc.HP = 0;

                                return false;
                            }
                        }


                    }
                }
            }
        }

        return false;
    }

    /// <summary>
    /// The side is read from the battle record, so summoned units added through AddSumandToGroup
    /// are found too; unknown ids give None.
    /// </summary>
    public BattleGroup GetGroup(CatID id)
    {
        foreach (KeyValuePair<CatID, RecdGameData> kvp in battleRecd.friendGroup)
        {
            if (kvp.Key.Equals(id))
            {
                return BattleGroup.Friend;
            }
        }

        foreach (KeyValuePair<CatID, RecdGameData> kvp in battleRecd.enemyGroup)
        {
            if (kvp.Key.Equals(id))
            {
                return BattleGroup.Enemy;
            }
        }

        return BattleGroup.None;
    }

    /// <summary>
    /// True for any unit in either record group, summoned or not.
    /// </summary>
    public bool HasSumand(CatID id)
    {
        foreach (KeyValuePair<CatID, RecdGameData> kvp in battleRecd.friendGroup)
        {
            if (kvp.Key.Equals(id))
            {
                return true;
            }
        }

        foreach (KeyValuePair<CatID, RecdGameData> kvp in battleRecd.enemyGroup)
        {
            if (kvp.Key.Equals(id))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// None falls back to the friendly facing.
    /// </summary>
    public Vector3 GetStandAngle(BattleGroup grp)
    {
        if (grp == BattleGroup.Friend)
        {
            return BattleDataCons.pvpStandRot[StandRotation.Left];
        }
        else if (grp == BattleGroup.Enemy)
        {
            return BattleDataCons.pvpStandRot[StandRotation.Right];
        }

        return BattleDataCons.pvpStandRot[StandRotation.Left];
    }

    /// <summary>
    /// Table position of the unit's recorded slot, or the zero vector when the id is in neither
    /// group.
    /// </summary>
    public Vector3 GetUserStandPos(CatID id)
    {
        foreach (KeyValuePair<CatID, RecdGameData> kvp in battleRecd.friendGroup)
        {
            if (kvp.Key.Equals(id))
            {
                return BattleDataCons.pvpStandPos[kvp.Value.standPos];
            }
        }

        foreach (KeyValuePair<CatID, RecdGameData> kvp in battleRecd.enemyGroup)
        {
            if (kvp.Key.Equals(id))
            {
                return BattleDataCons.pvpStandPos[kvp.Value.standPos];
            }
        }

        return Vector3.zero;
    }

    /// <summary>
    /// Falls back to StandPos.LeftInside for unknown ids.
    /// </summary>
    public StandPos GetUserStandPosIndex(CatID id)
    {
        foreach (KeyValuePair<CatID, RecdGameData> kvp in battleRecd.friendGroup)
        {
            if (kvp.Key.Equals(id))
            {
                return kvp.Value.standPos;
            }
        }

        foreach (KeyValuePair<CatID, RecdGameData> kvp in battleRecd.enemyGroup)
        {
            if (kvp.Key.Equals(id))
            {
                return kvp.Value.standPos;
            }
        }

        return StandPos.LeftInside;
    }

    /// <summary>
    /// Returns the first free slot in enum order: LeftMiddle through LeftRightside for friends, and
    /// RightMiddle through RightRightside for enemies. This relies on those ranges being contiguous
    /// in StandPos. The slot is not marked here; the caller sets standPosFlag. A full side, or the
    /// None group, gives OutOfScreen.
    /// </summary>
    public Vector3 GetStandPosition(BattleGroup grp, out StandPos standPos)
    {
        if (grp == BattleGroup.Friend)
        {
            for (StandPos sp = StandPos.LeftMiddle; sp <= StandPos.LeftRightside; ++sp)
            {
                if (standPosFlag[(int)sp] == false)
                {
                    standPos = sp;
                    return BattleDataCons.pvpStandPos[sp];
                }
            }
        }
        else if (grp == BattleGroup.Enemy)
        {
            for (StandPos sp = StandPos.RightMiddle; sp <= StandPos.RightRightside; ++sp)
            {
                if (standPosFlag[(int)sp] == false)
                {
                    standPos = sp;
                    return BattleDataCons.pvpStandPos[sp];
                }
            }
        }

        standPos = StandPos.OutOfScreen;
        return BattleDataCons.pvpStandPos[StandPos.OutOfScreen];
    }

    public int GetSummonedIndex(CatID user, SummonedType type)
    {
        return 1;
    }

    /// <summary>
    /// Registers a summoned unit in both the UI data and the battle record of its side, overwriting
    /// any entry with the same id; the None group registers nothing.
    /// </summary>
    public void AddSumandToGroup(CatID id, BattleGroup gp, BattleUiData data, RecdGameData rdgd)
    {
        if (gp == BattleGroup.Friend)
        {
            frdUiData[id] = data;
            battleRecd.friendGroup[id] = rdgd;
        }
        else if (gp == BattleGroup.Enemy)
        {
            enmUiData[id] = data;
            battleRecd.enemyGroup[id] = rdgd;
        }
    }

    /// <summary>
    /// Removes a unit completely: it frees its slot, destroys its BattleAI and model, and drops it
    /// from the UI data, the record and the transform map. An id on neither side only loses its
    /// transform map entry.
    /// </summary>
    public void DelSumandFromGroup(CatID id)
    {
        // Read first, because the lookup scans battleRecd and the record entry is removed further
        // down.
        StandPos standPos = GetUserStandPosIndex(id);

        if (id.IsSummoned)
        {
            if (id.summonedType == SummonedType.ShiPaiKe)
            {
                BattleUiData data = GetUiData(id);
                // The shipaike sound plays only when a ShiPaiKe summon is removed while it still
                // has more than 0 HP.
                if (data != null && data.HP > 0)
                {
                    SoundManager.Instance.PlaySound("shipaike");
                }
            }
        }

        if (frdUiData.ContainsKey(id))
        {
            standPosFlag[(int)standPos] = false;

            BattleAI ba = frdUiData[id].tf.gameObject.GetComponent<BattleAI>();

            if (ba != null)
            {
                Tool.Destroy(ba);
            }

            Tool.Destroy(frdUiData[id].tf.gameObject);
            frdUiData.Remove(id);

            if (battleRecd.friendGroup.ContainsKey(id))
            {
                battleRecd.friendGroup.Remove(id);
            }
        }
        else if (enmUiData.ContainsKey(id))
        {
            standPosFlag[(int)standPos] = false;

            BattleAI ba = enmUiData[id].tf.gameObject.GetComponent<BattleAI>();

            if (ba != null)
            {
                Tool.Destroy(ba);
            }

            Tool.Destroy(enmUiData[id].tf.gameObject);
            enmUiData.Remove(id);

            if (battleRecd.enemyGroup.ContainsKey(id))
            {
                battleRecd.enemyGroup.Remove(id);
            }
        }

        if (recdIdTransformDic.ContainsKey(id))
        {
            recdIdTransformDic.Remove(id);
        }
    }

    /// <summary>
    /// Builds a summoned unit for the attacker of the current bout, read from lastUseSkillPerson,
    /// so it must run while Display is on that bout. Its id text is the summoner's text, plus "_",
    /// plus the type's number: if the summoner prints as u1 and the type value is 3, the id text is
    /// u1_3.
    /// </summary>
    public IEnumerator CreateSummoned(SummonedType type)
    {
        string userId = lastUseSkillPerson.ToString() + "_" + ((int)type).ToString();

        int index = GetSummonedIndex(lastUseSkillPerson, type);

        CatID cat = new CatID(userId, index);

        GameData gd = null;

        // Self copies the summoner's own GameData from the record; other types get theirs from
        // ClientBattleManager.
        if (type == SummonedType.Self)
        {
            gd = GetRecdGameData(lastUseSkillPerson);
        }
        else
        {
            gd = ClientBattleManager.i.GetGameData(cat);
        }

        // The summon's HP is read from the HP attribute of its GameData and is used for both
        // current and maximum HP.
        int SummonedHp = gd.battleData.GetAttrSubValues(BattleDataAttrIdx.HP);

        Debug.Log("create summoned:" + cat.ToString() + "SummonedHp:" + SummonedHp);

        // An existing summon with the same id is removed first, which frees its slot for the new
        // one.
        if (HasSumand(cat))
        {
            DelSumandFromGroup(cat);
        }

        if (gd != null)
        {
            //组建模型
            Transform tf = DogMgr.i.BldBattleDog(gd);

            //确定阵营、所在方位
            BattleGroup gp = GetGroup(lastUseSkillPerson);

            StandPos standPos;
            // Takes the first free slot of the summoner's side and marks it at once.
            Vector3 pos = GetStandPosition(gp, out standPos);

            //数据保存下来
            recdIdTransformDic[cat] = new IDTransform(cat, tf);

            //数据入组
            standPosFlag[(int)standPos] = true;

            //摆放位置、播放特效
            if (type == SummonedType.ShiPaiKe)
            {
                // ShiPaiKe starts off screen and runs to its slot; the coroutine waits
                // PVP_RUN_TIME plus 0.1 s for it to arrive.
                tf.transform.localPosition = BattleDataCons.pvpStandPos[StandPos.OutOfScreen];
            }
            else if (type == SummonedType.Self)
            {
                // Self appears at the summoner's slot with the HuanXiang effect and slides to its
                // own slot in 0.5 s.
                tf.transform.localPosition = GetUserStandPos(lastUseSkillPerson);

                IDTransform idtf = new IDTransform(cat, tf);
                LoadEffect("battle/Particle/HuanXiang",
                            idtf,
                            Vector3.zero,
                            Vector3.zero,
                            0.0f,
                            BattleDataCons.PVP_RUN_TIME,
                            0,
                            0,
                            null,
                            null);
            }
            else
            {
                IDTransform idtf = new IDTransform(cat, tf);
                Vector3 beginPos = pos;
                beginPos.y -= 50.0f;

                // Other types start 50 units below the slot with the MaoLingWait effect. That call
                // resolves to the delayed overload, so 0.0f is the delay and 9999 the duration.
                // Only CatPhantom is then moved, over 1 s.
                tf.transform.localPosition = beginPos;

                //播放特效--毛绒特效
                LoadEffect("battle/Particle/MaoLingWait",
                            idtf,
                            Vector3.zero,
                            Vector3.zero,
                            0.0f,
                            9999,
                            0,
                            0,
                            null,
                            null);
            }

            //播放动作
            BattleAI ba = tf.GetComponent<BattleAI>();

            if (ba != null)
            {
                if (type == SummonedType.ShiPaiKe)
                {
                    StartCoroutine(ba.RunToTargetPos(tf, pos, BattleDataCons.PVP_RUN_TIME, GetStandAngle(gp)));
                    yield return new WaitForSeconds(BattleDataCons.PVP_RUN_TIME + 0.1f);
                }
                else if (type == SummonedType.Self)
                {
                    StartCoroutine(ba.MoveToTargetPos(tf, pos, 0.5f));
                    yield return new WaitForSeconds(0.5f);
                }
                else if (type == SummonedType.CatPhantom)
                {
                    StartCoroutine(ba.RotateToTargetPos(tf, pos, 1.0f));
                    yield return new WaitForSeconds(1.0f);
                }
            }

            // The unit joins its side's UI data and record only when its SummonedId has a petTable
            // entry, whose duration is stored with it. Otherwise it keeps its model, slot and
            // transform map entry but has no UI data.
            if (gp != BattleGroup.None)
            {
                StandRotation rot = StandRotation.Left;

                if (gp == BattleGroup.Friend)
                {
                    if (BattleDataCons.petTable.ContainsKey(cat.SummonedId))
                    {
                        Pet pt = BattleDataCons.petTable[cat.SummonedId];
                        rot = StandRotation.Left;

                        //数据入队、入组        
                        BattleUiData uiData = new BattleUiData(cat, SummonedHp, gd.Level, (int)pt.duration, tf, standPos);
                        RecdGameData recdGd = new RecdGameData(SummonedHp, gd, standPos);
                        AddSumandToGroup(cat, gp, uiData, recdGd);

                    }
                }
                else
                {
                    if (BattleDataCons.petTable.ContainsKey(cat.SummonedId))
                    {
                        Pet pt = BattleDataCons.petTable[cat.SummonedId];
                        rot = StandRotation.Right;

                        //数据入队、入组      
                        BattleUiData uiData = new BattleUiData(cat, SummonedHp, gd.Level, (int)pt.duration, tf, standPos);
                        RecdGameData recdGd = new RecdGameData(SummonedHp, gd, standPos);
                        AddSumandToGroup(cat, gp, uiData, recdGd);
                    }
                }

                // Friends face Left and enemies face Right, the same as units placed by InitScene.
                tf.transform.localEulerAngles = BattleDataCons.pvpStandRot[rot];

                //播放动作
                if (ba != null)
                {
                    StartCoroutine(ba.PlayPreAnim("attack_wait", WrapMode.Loop));
                }
            }
        }

        PvpUI.i.FreshBattleUI();
    }


    private void DisplayBattleBegin()
    {

    }


    public bool AttackerHasBuff(CatID attackerId, BuffTable bf)
    {
        return battleRecd.dataList[curDisPlayBout].attacker.HasBuff(bf);
    }

    /// <summary>
    /// Plays the bouts in order. For each bout it records the attacker in lastUseSkillPerson and
    /// starts a death check if the recorded attacker HP is at or below 0. It then queues summoned
    /// observers with HP changes for removal, stores the bout in gEachBoutData, refreshes buffs,
    /// fires the attacker's buff and pre-attack skills, and fires the bout's skill with a hit
    /// callback. It waits for the skill animation, scaled by RecdDisplaySpeed, and shows the awards
    /// after the last bout.
    /// </summary>
    IEnumerator Display()
    {
        //遍历每个回合
        for (curDisPlayBout = 0; curDisPlayBout < battleRecd.dataList.Count; ++curDisPlayBout)
        {
            lastUseSkillPerson = battleRecd.dataList[curDisPlayBout].attacker.id;

            //将一个回合中攻击者死亡事件，挂到队列中 
            if (battleRecd.dataList[curDisPlayBout].attacker.HP <= 0)
            {
                // Runs as its own coroutine, so the bout goes on while any revival wait is
                // pending.
                StartCoroutine(CheckSpecialSkillState(battleRecd.dataList[curDisPlayBout].attacker.id, battleRecd.dataList[curDisPlayBout]));
            }

            //判断召唤兽回合结束，是否要回到队列中
            foreach (Observer ob in battleRecd.dataList[curDisPlayBout].observer)
            {
                // A summoned observer whose changeHp list is not empty is queued for removal.
                if (ob.changeHp.Count > 0)
                {
                    //召唤兽死亡
                    if (ob.id.IsSummoned)
                    {
                        DelSummondQueue.Enqueue(ob.id);
                    }
                }
            }

            //播放当前回合数据
            gEachBoutData = battleRecd.dataList[curDisPlayBout];

            //更新界面数据
            UpdateBoutUiData();

            //攻击者---------------------------
            BattleUiData dataAtc = GetUiData(battleRecd.dataList[curDisPlayBout].attacker.id);

            IDTransform atcIdTf = new IDTransform(battleRecd.dataList[curDisPlayBout].attacker.id, dataAtc.tf);
            BattleAI ba = dataAtc.tf.GetComponent<BattleAI>();
            GameData gdAtc = GetRecdGameData(battleRecd.dataList[curDisPlayBout].attacker.id);

            List<SkillContex> skillSheet = new List<SkillContex>();

            // Buff and pre-attack skills are fired only when the attacker has GameData.
            if (gdAtc != null)
            {
                //初始化
                for (SkillField sf = SkillField.attackerUpBuffSkill; sf <= SkillField.PreAttackSkill; ++sf)
                {
                    // The list gets one slot per SkillField from attackerUpBuffSkill to
                    // PreAttackSkill and is indexed by (int)sf, which requires attackerUpBuffSkill
                    // to have the value 0.
                    skillSheet.Add(null);
                }

                // 加上攻击者的攻击增益BUFF
                for (SkillField sf = SkillField.attackerUpBuffSkill; sf <= SkillField.attackerUpBuffSkill; ++sf)
                {
                    SkillFieldInfo skillInfoUp = gdAtc.battleData.selectSkills[sf];

                    if (skillInfoUp.skill != null)
                    {
                        // Only a skill of use type UT_BUFF in the buff slot is queued, and further
                        // down only a UT_NORMAL skill in the pre-attack slot.
                        if (skillInfoUp.skill.use == UseType.UT_BUFF)  //存在BUFF技能
                        {
                            skillSheet[(int)sf] = new SkillContex(skillInfoUp.skill.id);
                        }
                    }
                }

                // 加上攻击者的前置攻击
                for (SkillField sf = SkillField.PreAttackSkill; sf <= SkillField.PreAttackSkill; ++sf)
                {
                    SkillFieldInfo skillInfoUp = gdAtc.battleData.selectSkills[sf];

                    if (skillInfoUp.skill != null)
                    {
                        if (skillInfoUp.skill.use == UseType.UT_NORMAL)
                        {
                            skillSheet[(int)sf] = new SkillContex(skillInfoUp.skill.id);
                        }
                    }
                }

                // Queued skills fire in field order, with a 0.5 s pause after each one that fires;
                // empty slots add no pause.
                for (SkillField sf = SkillField.attackerUpBuffSkill; sf <= SkillField.PreAttackSkill; ++sf)
                {
                    if (skillSheet[(int)sf] != null)
                    {
                        skillSheet[(int)sf].UseSkill(atcIdTf);
                        // 等待
                        yield return new WaitForSeconds(0.5f);
                    }
                }
            }

            // Keyed by the injurer's position in the bout's injurer list, which is also the param
            // the hit callback receives. Injurers found on neither side get no entry, so the keys
            // can have gaps.
            Dictionary<int, IDTransform> injurersIdtfSheet = new Dictionary<int, IDTransform>();

            List<CatID> injurers = new List<CatID>();

            for (int i = 0; i < battleRecd.dataList[curDisPlayBout].injurer.Count; ++i)
            {
                Injurer ij = gEachBoutData.injurer[i];

                injurers.Add(ij.id);

                UnityEngine.Transform ijTf = null;

                if (frdUiData.ContainsKey(ij.id))
                {
                    ijTf = frdUiData[ij.id].tf;
                    injurersIdtfSheet[i] = new IDTransform(ij.id, frdUiData[ij.id].tf);
                }
                else if (enmUiData.ContainsKey(ij.id))
                {
                    ijTf = enmUiData[ij.id].tf;
                    injurersIdtfSheet[i] = new IDTransform(ij.id, enmUiData[ij.id].tf);
                }

                Debug.Log("对被攻击者：【" + ij.id.userId + "_" + ij.id.index + "]");
            }

            // The bout's skill is built even when no injurer was found; it is then not used, but
            // its animation length still sets the wait at the end of the bout.
            SkillContex attackerSkill = new SkillContex(battleRecd.dataList[curDisPlayBout].useSkillId);

            // 攻击
            if (injurersIdtfSheet.Count > 0)
            {
                // The callback runs per hit, with the injurer's index as param; null or
                // out-of-range values are ignored.
                attackerSkill.UseSkill(atcIdTf, injurersIdtfSheet, delegate(object param)
                {
                    if (param == null || (int)param >= gEachBoutData.injurer.Count)
                    {
                        return;
                    }

                    Dictionary<CatID, bool> needUpdate = new Dictionary<CatID, bool>();
                    needUpdate.Clear();

                    // Only the injurer at index param is processed.
                    for (int i = 0; i < gEachBoutData.injurer.Count; ++i)
                    {
                        Injurer ij = gEachBoutData.injurer[i];

                        if (param == null)
                        {
                            continue;
                        }

                        if ((int)param != i)
                        {
                            continue;
                        }

                        if (ij == null)
                        {
                            continue;
                        }

                        Transform ijTf = null;

                        IDTransform ijIdTf = injurersIdtfSheet[(int)param];

                        if (injurersIdtfSheet.ContainsKey((int)param))
                        {
                            if (injurersIdtfSheet[(int)param] != null)
                            {

                            }

                            ijTf = injurersIdtfSheet[(int)param].tf;
                        }

                        Debug.Log("对被攻击者：【" + ij.id.userId + "_" + ij.id.index + "]");

                        // An injurer without damage values is skipped.
                        if (ij.takeDamageNum == null)
                        {
                            continue;
                        }

                        // Each takeDamageNum entry is one hit, and attackState[i2] describes the
                        // same hit, so attackState needs at least as many entries.
                        for (int i2 = 0; i2 < ij.takeDamageNum.Count; ++i2)
                        {
                            int val = ij.takeDamageNum[i2];

                            //对每个被攻击者，单次攻击对应的攻击效果，是否应该显示，即做成回调
                            if (attackerSkill.SkillID() == SkillTable.ChaoJiXiShou)
                            {
                                // With ChaoJiXiShou, each hit's value also heals the attacker: 80
                                // damage shows 80 as healing on the attacker, and ChangeBlood(-80)
                                // adds 80 up to its maximum.
                                LoadDamageNumber((int)val, DamageNumberType.Resume, atcIdTf);
                                ChangeBlood(gEachBoutData.attacker.id, -val);
                            }

                            BattleAI injurerBa = ijTf.GetComponent<BattleAI>();

                            // Without a BattleAI on the injurer, the rest of the hit is skipped,
                            // including its HP change.
                            if (injurerBa == null)
                            {
                                continue;
                            }
                            else
                            {
                                // Effect counts on the injurer advance only for attack skills
                                // whose hit landed, that is, a hit neither dodged nor marked
                                // isNoHit.
                                if (!ij.attackState[i2].isDodge && !ij.attackState[i2].isNoHit)
                                {
                                    if (attackerSkill.IsAttackSkills())
                                    {
                                        if (curParticleNumber > 0)
                                        {
                                            //更新回合数
                                            UpdateEffectCount(ij.id);
                                        }
                                    }
                                }

                                // One of these branches runs per hit, checked in this order; the
                                // number, HP change, lifesteal and death check below run for every
                                // state.
                                if (ij.attackState[i2].isNoHit)
                                {
                                    //无视防御
                                    LoadDamageState(DamageStateType.NoHit, atcIdTf);
                                }
                                else if (ij.attackState[i2].isDodge)
                                {
                                    LoadDamageState(DamageStateType.Dodge, ijIdTf);

                                    // Dodging bosses other than BossType 2, and CatPhantom
                                    // summons, step 20 units back and return, taking 0.1 s each
                                    // way; other dodgers play ge_dang1.
                                    if ((ij.id.IsBoss && ij.id.BossType != 2)
                                        || (ij.id.summonedType == SummonedType.CatPhantom)
                                        || (ij.id.summonedType == SummonedType.CatPhantom))
                                    {

                                        Vector3 ijOrgPos = ijTf.localPosition;

                                        StartCoroutine(injurerBa.MoveToTargetPos(ijTf, ijOrgPos + ijTf.forward * (-20.0f), 0.1f, delegate(object pram)
                                        {

                                            StartCoroutine(injurerBa.MoveToTargetPos(ijTf, ijOrgPos, 0.1f));
                                        }, null));
                                    }
                                    else
                                    {
                                        StartCoroutine(injurerBa.PlayPreAnim("ge_dang1", WrapMode.Once));
                                    }

                                    SoundManager.Instance.PlaySound("dodge");
                                    StartCoroutine(injurerBa.PlayPreAnim("ge_dang1", WrapMode.Once));
                                }
                                else if (ij.attackState[i2].isParry)
                                {
                                    SoundManager.Instance.PlaySound("parry");
                                    LoadDamageState(DamageStateType.Parry, ijIdTf);
                                    StartCoroutine(injurerBa.PlayPreAnim("ge_dang2", WrapMode.Once));
                                }
                                else if (ij.attackState[i2].doubleHitState.isDoubleHit)    //连击
                                {
                                    // A double hit runs an extra PuTongGongJi against the same
                                    // injurer. Its callback shows and applies doubleHitDamage,
                                    // checks for death, and handles a strike back on that extra
                                    // hit.
                                    LoadDamageState(DamageStateType.DoubleHit, atcIdTf);

                                    // Copies i2 because the for-loop variable is a single variable
                                    // shared by all iterations. The callback runs later and would
                                    // otherwise read whatever value i2 holds by then.
                                    int index = i2;

                                    SkillContex sk = new SkillContex(SkillTable.PuTongGongJi);
                                    Dictionary<int, IDTransform> injurer = new Dictionary<int, IDTransform>();

                                    injurer.Add(0, injurersIdtfSheet[(int)param]);

                                    sk.UseSkill(atcIdTf, injurer,

                                        //攻击动画开始
                                        delegate(object param1)
                                        {
                                            //动画
                                            StartCoroutine(injurerBa.PlayPreAnim("attacted_1", WrapMode.Once));

                                            //显示数值
                                            int dVal = ij.attackState[index].doubleHitState.doubleHitDamage;

                                            LoadDamageNumber(dVal, DamageNumberType.Normal, ijIdTf);

                                            //改变血量
                                            ChangeBlood(ij.id, dVal);

                                            SoundManager.Instance.PlaySound("attack");

                                            // 检查被攻击者的受伤状态
                                            BattleUiData ijData = GetUiData(ij.id);

                                            // ijData is read right after ChangeBlood, so the check
                                            // sees the HP just applied.
                                            if (ijData.HP <= 0)
                                            {
                                                StartCoroutine(CheckSpecialSkillState(ij.id, gEachBoutData));

                                                if (CanResurrection(ij.id))
                                                {
                                                    needUpdate[ij.id] = true;
                                                }
                                            }

                                            // A strike back during the double hit uses
                                            // doubleHitState's backDamageNum and fires only when
                                            // that value is above 0.
                                            if (ij.attackState[index].doubleHitState.isStrikeBack)
                                            {
                                                LoadDamageState(DamageStateType.StrikeBack, ijIdTf);

                                                int backVal = ij.attackState[index].doubleHitState.backDamageNum;

                                                if (backVal > 0)
                                                {
                                                    Debug.Log("被攻击者：【" + ij.id.userId + "_" + ij.id.index + "] 反击，对攻击者：【" + gEachBoutData.attacker.id.userId + "_" + gEachBoutData.attacker.id.index + "]造成" + backVal + "点伤害");

                                                    if (injurersIdtfSheet.ContainsKey((int)param))
                                                    {
                                                        Transform atcTf = injurersIdtfSheet[(int)param].tf;

                                                        // Lifesteal on the injurer that strikes back: rVal =
                                                        // -backVal × vampire. So backVal 50 with vampire 0.2
                                                        // gives -10, which is shown as 10 and added to the
                                                        // injurer's HP through ChangeBlood.
                                                        if (ij.HasResumeBuff == ResumeBuffType.ShiXueGongJi && !isInHeLuSiZhiYan)
                                                        {
                                                            int rVal = (int)(backVal * BattleDataCons.buffTable[BuffTable.ShiXueGongJi].vampire * (-1));
                                                            LoadDamageNumber(rVal, DamageNumberType.Resume, ijIdTf);
                                                            ChangeBlood(ij.id, rVal);
                                                        }

                                                        // FanJi is cast from the injurer's model at the
                                                        // attacker. Its callback plays the hit animation on
                                                        // the attacker and applies backVal as damage to it.
                                                        SkillContex sk1 = new SkillContex(SkillTable.FanJi);
                                                        Dictionary<int, IDTransform> injurer1 = new Dictionary<int, IDTransform>();

                                                        injurer1.Add(0, new IDTransform(gEachBoutData.attacker.id, atcIdTf.tf));

                                                        sk1.UseSkill(new IDTransform(ij.id, atcTf), injurer1,

                                                            delegate(object param2)
                                                            {
                                                                //动画
                                                                StartCoroutine(ba.PlayPreAnim("attacted_1", WrapMode.Once));

                                                                //显示数值
                                                                LoadDamageNumber(backVal, DamageNumberType.Normal, ijIdTf);

                                                                //改变血量
                                                                ChangeBlood(gEachBoutData.attacker.id, backVal);

                                                                SoundManager.Instance.PlaySound("attack");

                                                                // 检查攻击者的受伤状态
                                                                BattleUiData dataAtc1 = GetUiData(gEachBoutData.attacker.id);

                                                                // The attacker's HP is checked after the strike-back
                                                                // damage; at 0 or below, the attacker's own death
                                                                // check starts.
                                                                if (dataAtc1.HP <= 0)
                                                                {
                                                                    StartCoroutine(CheckSpecialSkillState(gEachBoutData.attacker.id, gEachBoutData));
                                                                }
                                                            }
                                                        );
                                                    }
                                                }

                                            }
                                        }
                                    );
                                }
                                else
                                {
                                    // Nonzero hits play a reaction: plain attacks
                                    // (SkillTable.None) use attacted_1 and the attack sound, and
                                    // skills use attacted_2 and attack_skill.
                                    if (val != 0)
                                    {
                                        if (attackerSkill.SkillID() == SkillTable.None)
                                        {
                                            StartCoroutine(injurerBa.PlayPreAnim("attacted_1", WrapMode.Once));
                                            SoundManager.Instance.PlaySound("attack");
                                        }
                                        else
                                        {
                                            StartCoroutine(injurerBa.PlayPreAnim("attacted_2", WrapMode.Once));
                                            SoundManager.Instance.PlaySound("attack_skill");
                                        }
                                    }

                                    // CatPhantom summons also get the MaoLingAttacket effect, with
                                    // no delay and a 1 s duration through the delayed overload.
                                    if (ij.id.IsSummoned && ij.id.summonedType == SummonedType.CatPhantom)
                                    {
                                        IDTransform temp = injurersIdtfSheet[(int)param];

                                        LoadEffect("battle/Particle/MaoLingAttacket",
                                            temp,
                                            Vector3.zero,
                                            Vector3.zero,
                                            0.0f,
                                            1.0f,
                                            0,
                                            0,
                                            null,
                                            null
                                            );
                                    }
                                }

                                //显示数值
                                DamageNumberType number = DamageNumberType.Normal;

                                // Positive values pick Normal, CriticalStrike or Extreme from the
                                // hit's criticalStrike, and only positive values are shown at this
                                // point.
                                if (val < 0)
                                {
                                    number = DamageNumberType.Resume;
                                }
                                else if (val > 0)
                                {
                                    //暴击、极限暴击
                                    if (ij.attackState[i2].criticalStrike == CriticalStrikeType.CriticalStrike)
                                    {
                                        Debug.Log("暴击");

                                        number = DamageNumberType.CriticalStrike;
                                    }
                                    else if (ij.attackState[i2].criticalStrike == CriticalStrikeType.Extreme)
                                    {
                                        Debug.Log("极限暴击");

                                        number = DamageNumberType.Extreme;
                                    }
                                    else
                                    {
                                        number = DamageNumberType.Normal;
                                    }
                         
                                    LoadDamageNumber((int)val, number, ijIdTf);
                                }

                                //改变血量
                                ChangeBlood(ij.id, val);

                                SoundManager.Instance.PlaySound("attack");

                                //吸血
                                if (gEachBoutData.attacker.HasResumeBuff == ResumeBuffType.ShiXueGongJi && !isInHeLuSiZhiYan)
                                {
                                    // Attacker lifesteal: AtcVal = -val × vampire. So a 100 hit
                                    // with vampire 0.3 gives -30, which is shown as 30 on the
                                    // attacker and heals it by 30. A zero hit gives 0, and both
                                    // calls then do nothing.
                                    int AtcVal = (int)(-1 * val * BattleDataCons.buffTable[BuffTable.ShiXueGongJi].vampire);
                                    Debug.Log(AtcVal);
                                    LoadDamageNumber(Mathf.Abs(AtcVal), DamageNumberType.Resume, atcIdTf);
                                    ChangeBlood(gEachBoutData.attacker.id, AtcVal);
                                }

                                // 检查被攻击者的受伤状态
                                BattleUiData data = GetUiData(ij.id);

                                // StartCoroutine runs CheckSpecialSkillState up to its first
                                // yield. So unless a check for this unit is already running,
                                // CanResurrection reads the 0 or 1 that the check has just
                                // written.
                                if (data.HP <= 0)
                                {
                                    StartCoroutine(CheckSpecialSkillState(ij.id, gEachBoutData));

                                    if (CanResurrection(ij.id))
                                    {
                                        needUpdate[ij.id] = true;
                                    }
                                }

                                // A regular strike back needs a backDamageNum entry for this hit
                                // with a value above 0.
                                if (ij.attackState[i2].isStrikeBack)
                                {
                                    //更新被攻击者伤害列表
                                    if (ij.backDamageNum.Count > i2)
                                    {
                                        int backVal = ij.backDamageNum[i2];

                                        if (backVal > 0)
                                        {
                                            LoadDamageState(DamageStateType.StrikeBack, ijIdTf);

                                            Debug.Log("被攻击者：【" + ij.id.userId + "_" + ij.id.index + "] 反击，对攻击者：【" + gEachBoutData.attacker.id.userId + "_" + gEachBoutData.attacker.id.index + "]造成" + backVal + "点伤害");

                                            if (injurersIdtfSheet.ContainsKey((int)param))
                                            {
                                                Transform atcTf = injurersIdtfSheet[(int)param].tf;

                                                if (ij.HasResumeBuff == ResumeBuffType.ShiXueGongJi && !isInHeLuSiZhiYan)
                                                {
                                                    int rVal = (int)(backVal * BattleDataCons.buffTable[BuffTable.ShiXueGongJi].vampire * (-1));
                                                    LoadDamageNumber(rVal, DamageNumberType.Resume, ijIdTf);
                                                    ChangeBlood(ij.id, rVal);
                                                }

                                                SkillContex sk1 = new SkillContex(SkillTable.FanJi);
                                                Dictionary<int, IDTransform> injurer1 = new Dictionary<int, IDTransform>();

                                                injurer1.Add(0, new IDTransform(gEachBoutData.attacker.id, atcIdTf.tf));

                                                sk1.UseSkill(new IDTransform(ij.id, atcTf), injurer1,

                                                    delegate(object param2)
                                                    {
                                                        //动画
                                                        StartCoroutine(ba.PlayPreAnim("attacted_1", WrapMode.Once));

                                                        //显示数值
                                                        LoadDamageNumber(backVal, DamageNumberType.Normal, atcIdTf);

                                                        //改变血量
                                                        ChangeBlood(gEachBoutData.attacker.id, backVal);

                                                        SoundManager.Instance.PlaySound("attack");

                                                        // 检查攻击者的受伤状态
                                                        BattleUiData dataAtc1 = GetUiData(gEachBoutData.attacker.id);

                                                        if (dataAtc1.HP <= 0)
                                                        {
                                                            StartCoroutine(CheckSpecialSkillState(gEachBoutData.attacker.id, gEachBoutData));
                                                        }
                                                    }
                                                );
                                            }
                                        }
                                    }
                                }
                            }
                        }

                    }

                    //动画结束
                    BoutUpdateUiData(gEachBoutData);
                });
            }
            // The next bout starts after the skill's animation length divided by RecdDisplaySpeed,
            // so a speed of 2 turns a 2 s animation into a 1 s wait.
            yield return new WaitForSeconds(attackerSkill.GetAnmLen() / ClientBattleManager.i.RecdDisplaySpeed);
        }
        // Runs once, after the last bout.
        ShowBattleAwards();
    }

    private void ShowBattleAwards()
    {
        Debug.Log("Show Battle Awards begin!!!");
        // The awards UI receives the record and the two exit paths, ExitScene and
        // OnlyDestroyPvpScene.
        PvpUI.i.ShowAwards(battleRecd, ExitScene, OnlyDestroyPvpScene);
    }

    /// <summary>
    /// Hides the battle UI, turns DarkUi back on, releases the scene through GC, and then calls
    /// LevelPvpScene. Unity's Destroy inside GC takes effect at the end of the frame, so the calls
    /// after it still run.
    /// </summary>
    public void ExitScene(object param)
    {
        Debug.Log("exit scene begin!!!!!");


        PvpUI.i.SetAwake(false);
        NoticeUi.Unact();

        DarkUi.i.isAct = true;

        // 释放资源
        GC();

        ClientBattleManager.i.LevelPvpScene();

        Debug.Log("exit scene end!!!");
    }

    /// <summary>
    /// The same teardown as ExitScene, without calling LevelPvpScene.
    /// </summary>
    public void OnlyDestroyPvpScene(object param)
    {
        PvpUI.i.SetAwake(false);
        NoticeUi.Unact();
        DarkUi.i.isAct = true;

        GC();
    }

    /// <summary>
    /// Hands every unit model back to DogMgr, then clears and nulls the shared collections. It also
    /// destroys the tower, clears loaded resources and destroys this object. After it runs, methods
    /// that touch those collections must not be called on this instance.
    /// </summary>
    private void GC()
    {
        Debug.Log("pvpscene gc start!!");

        foreach (KeyValuePair<CatID, BattleUiData> kvp in frdUiData)
        {
            DogMgr.i.GcDog(kvp.Value.tf);
        }

        foreach (KeyValuePair<CatID, BattleUiData> kvp2 in enmUiData)
        {
            DogMgr.i.GcDog(kvp2.Value.tf);
        }

        frdUiData.Clear();
        enmUiData.Clear();

        recdIdTransformDic.Clear();

        frdUiData = null;
        enmUiData = null;

        particleDic = null;
        recdIdTransformDic = null;
        fanHunDieOwner = null;
        fengGous = null;

        smallMoGuTf = null;
        DamageQueue = null;
        SkillNameQueue = null;
        DelSummondQueue = null;
        UserParticleSheet = null;
        standPosFlag = null;

        Tool.MemoryUpDeep();

        //删除塔楼
        if (towerScene != null)
        {
            GameObject.Destroy(towerScene.gameObject);
        }

        Store.i.ClearRes();

        GameObject.Destroy(this.gameObject);

        Debug.Log("pvpscene gc end!!");
    }


    private void CheckBlood(EachBoutData boutData)
    {
        Debug.Log("Check Blood begin!!!!");

        BattleUiData dataAtc = GetUiData(boutData.attacker.id);

        if (dataAtc != null)
        {
            int realHp = dataAtc.HP;

            if (boutData.attacker.HP != realHp)
            {
                Debug.LogWarning("第" + boutData.index + "回合，【" + boutData.attacker.id.ToString() + "】血量不正确:boutData.attacker.HP: " + boutData.attacker.HP + "  attackerUiHp:" + realHp);
                dataAtc.HP = boutData.attacker.HP;
            }
        }

        foreach (Injurer ij in boutData.injurer)
        {
            BattleUiData data = GetUiData(ij.id);

            if (data != null)
            {
                int realVal = data.HP;

                if (ij.HP != realVal)
                {
                    Debug.LogWarning("第" + boutData.index + "回合，【" + ij.id.ToString() + "】血量不正确:ij.HP: " + ij.HP + "  uiHp:" + realVal);
                    data.HP = ij.HP;
                }
            }
        }

        Debug.Log("Check Blood end!!!!");
    }
}

/// <summary>
/// 位置移动信息
/// </summary>
public class TransformMoveInfos
{
    public Transform tf;            //自移动体
    public Vector3 startPos;        //自移动体起始位置
    public Vector3 endPos;          //自移动体结束位置
    /// <summary>
    /// Per-second offset, used only by linear moves.
    /// </summary>
    public Vector3 speed;           //自移动体移动速度
    /// <summary>
    /// Seconds elapsed so far, grown by Update with Time.deltaTime; the move ends on the first
    /// frame this exceeds time.
    /// </summary>
    public float useTime;           //自移动体移动时间
    public float time;              //自移动体移动耗时
    public bool useGravity;         //是否使用重力
    /// <summary>
    /// Per-second offset for arc moves; Update reads only its x and z.
    /// </summary>
    public Vector3 force;           //移动速度分量
    /// <summary>
    /// Elevation of the start-to-end line in radians, taken as the asin of height over length.
    /// </summary>
    public float ZAngle;            //水平面和直线的夹角
    public float radian;            //重力的影响力
    public float distance;          //初始点和最终点的距离
    /// <summary>
    /// Invoked by Update only for arc moves, with param or with the final local position.
    /// </summary>
    public HitCallBack hitCall;     //移动结束回调
    public object param;            //回调参数
}

/// <summary>
/// Receives param, or, for arc moves without param, the final local position boxed as a Vector3.
/// Display's hit callback treats the value as the injurer's index.
/// </summary>
public delegate void HitCallBack(object param);
public delegate void HeLuSiHitCallBack(object val, HitCallBack hitCall, object param);

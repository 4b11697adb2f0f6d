/*
 * Has the dog fetch one of two specific scene items. Condition finds the item and keeps it in
 * itemBase. i_take walks to it and, once CanStop allows, plays the next step and grabs the item
 * halfway through that animation. i_take_run heads to a point in front of the camera, i_fangxia
 * drops the item halfway through its animation, and End drops anything still held. Both timed
 * steps run as coroutines on Global.i.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

//叼起, 目标是玩具
public class CmdITake : CmdBehavBase
{
    /// <summary>
    /// Item being fetched; it stays set between Condition calls and is cleared only when released.
    /// </summary>
    private ItemBase itemBase;

    public override bool Condition()
    {
        if (!base.Condition())
        {
            return false;
        }
        //生病不执行
        if (DataFactory.GetData<GameData>(DogName).IsSick)
        {
            return false;
        }
        if (DogScript.IsBusing())
        {
            return false;
        }
        /**
         *  背景木盒： 806354944
         *  靠垫： 807403520
         */
        int[] subs = { 806354944, 807403520 };
        // Tries the sub codes in order and stops at the first hit; the search is skipped when an
        // item is already kept.
        for (int i = 0; null == itemBase && i < subs.Length; i++)
        {
            int sub = subs[i];
            itemBase = ItemManager.GetItemFromSceneBySub(sub);
        }
        // Fails when nothing is found or when the item is already the hand item.
        if (null == itemBase
            || itemBase == ItemBase.handItem)
        {
            return false;
        }
        return true;
    }

    public override bool Start()
    {
        base.Start();
        return true;
    }

    public override CmdRetState DoSomething()
    {
        CmdRetState ret = base.DoSomething();
        ret.setAITime = true;
        switch (NowBehav)
        {
            case "i_take":
                {
                    // If the item is gone, the dog barks and stays in this phase.
                    if (null == itemBase
                        || null == itemBase.transform)
                    {
                        AnimationManager.GetInstance(DogName).PlayTargetAnimation(DogTf.animation, "bark");
                        return ret;
                    }
                    if (DogScript.CanStop(itemBase.transform))
                    {
                        // Plays the current behaviour's Next and starts the pickup timer; an empty
                        // Next does nothing this tick.
                        string next = BehavBase.GetBehavBaseData(NowBehav).Next;
                        if (!CommonUtils.IsEmpty(next))
                        {
                            AnimationManager.GetInstance(DogName).PlayTargetAnimation(DogTf.animation, cmdBaseData.Name, next);
                            Global.i.StartCoroutine(Jianqi());
                        }
                    }
                    else
                    {
                        FollowScript.MoveTowards(itemBase.transform.position);
                    }
                }
                break;
        }
        return ret;
    }

    public override bool BehavStart()
    {
        bool isOk = base.BehavStart();
        switch (NowBehav)
        {
            case "i_fangxia":
                {
                    Global.i.StartCoroutine(Fangxia());
                }
                break;
            case "i_take_run":
                {
                    // Target 140 units ahead of the camera along its local z.
                    Vector3 pos = Global.i.actCamera.TransformPoint(new Vector3(0f, 0f, 140f));
                    CreateCallPath(pos);
                }
                break;
        }
        return isOk;
    }

    IEnumerator Fangxia()
    {
        // NowBehav is read before the wait, so the delay is half the clip of the phase that
        // started the coroutine.
        float len = DogTf.animation[AnimBase.GetAnimBase(BehavBase.GetBehavBaseData(NowBehav).Anim)].clip.length;
        yield return new WaitForSeconds(len / 2f);
        FangxiaItem();
    }

    void FangxiaItem()
    {
        if (null == itemBase)
        {
            return;
        }
        // Clearing after release makes later calls do nothing and lets Condition search again.
        itemBase.ReleseItem(Global.i.itemTier);
        itemBase = null;
    }

    IEnumerator Jianqi()
    {
        float len = DogTf.animation[AnimBase.GetAnimBase(BehavBase.GetBehavBaseData(NowBehav).Anim)].clip.length;
        yield return new WaitForSeconds(len / 2f);
        JianqiItem();
    }

    void JianqiItem()
    {
        // If the item vanished during the wait, the dog barks instead.
        if (null == itemBase
            || null == itemBase.transform)
        {
            AnimationManager.GetInstance(DogName).PlayTargetAnimation(DogTf.animation, "bark");
            return;
        }
        itemBase.CatchItem(DogScript.MouthCubeTf);
        itemBase.touchFloorDoNothing = true;
        //当前动物身上有道具, 则抛道具
        if (null != itemBase.DogTf
            && itemBase.DogTf.name != DogTf.name)
        {
            BaseDogScript dogScript = itemBase.DogTf.GetComponent<BaseDogScript>();

            //正在做  衔物体到另一只狗时, 才抛道具
            if (dogScript.IsBusing()
                && dogScript.TargetItem == itemBase.transform
                )
            {
                dogScript.ChangeFace("f_angry", true);


                //动物播抛道具动画
                AnimationManager.GetInstance(itemBase.DogTf.name).PlayTargetAnimation(itemBase.DogTf.animation, "bark");
            }
        }
    }

    public override bool End()
    {
        base.End();
        // Runs after base.End, so an item still held is dropped whatever phase the command ends
        // in.
        FangxiaItem();
        return true;
    }
}

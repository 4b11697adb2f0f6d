/*
 * Makes the dog circle the current hand item. It walks to within 30 units, sits facing the item,
 * and every 2 seconds randomly barks, stands happily, plays fgt or stands up. In the wind phase it
 * orbits the item on a 30-unit circle. Whenever no item is in hand it falls back to aiSit.
 * preBarkTime times the sit choices, and iAngle carries the orbit angle between ticks.
 */
using UnityEngine;

//--叼起玩具，绕着主人转圈圈
public class CmdICircle : CmdBehavBase
{
    //旋转角度
    float iAngle;
    //手上物品的位置
    Vector3 itemPos;
    /// <summary>
    /// Time of the last sit choice or active phase; sit_loop acts once 2 seconds have passed since
    /// it.
    /// </summary>
    float preBarkTime;

    public override bool Condition()
    {
        if (DogScript.IsBusing())
        {
            return false;
        }
        //生病不执行
        if (DataFactory.GetData<GameData>(DogName).IsSick)
        {
            return false;
        }
        //抓气球
        if (ItemBase.handItem is Balloon
            && CommonUtils.GetRandomInt(1000) < 600)
        {
            return false;
        }
        return base.Condition();
    }

    public override bool Start()
    {
        base.Start();
        // Without a hand item the dog sits and the start fails.
        if (null == ItemBase.handItem)
        {
            AnimationManager.GetInstance(DogName).PlayTargetAnimation(DogTf.animation, "aiSit");

            return false;
        }
        iAngle = 0f;
        itemPos = Vector3.zero;
        return true;
    }

    public override CmdRetState DoSomething()
    {
        CmdRetState ret = base.DoSomething();
        ret.setAITime = true;
        //物品被放置后
        if (null == ItemBase.handItem)
        {
            AnimationManager.GetInstance(DogName).PlayTargetAnimation(DogTf.animation, "aiSit");
            return ret;
        }

        switch (NowBehav)
        {
            case "i_circle_start":
                {
                    if (null != ItemBase.handItem)
                    {
                        itemPos = ItemBase.handItem.transform.position;
                        itemPos.y = House.i.GetDogYPos();
                        // 900 is 30 squared. Beyond 30 units the dog keeps walking and this phase
                        // repeats next tick; within range the angle resets and the next phase
                        // plays.
                        if ((DogTf.position - itemPos).sqrMagnitude > 900f)
                        {
                            DogTf.GetComponent<AIFollow>().MoveTowards(itemPos);
                            return ret;
                        }
                    }
                    iAngle = 0f;
                    PlayNext();
                }
                break;
            case "i_circle_sit_start":
                {
                    preBarkTime = Time.time;
                    DogScript.RotateTowards(ItemBase.handItem.transform.position);
                }
                break;
            case "i_circle_sit_loop":
                {
                    // Every 2 seconds one GetRandomInt(1000) roll picks among four quarters. Below
                    // 250 it barks, below 500 it refreshes itemPos and stands happily, below 750
                    // it plays fgt, and otherwise it stands up.
                    if (Time.time - preBarkTime > 2f)
                    {
                        preBarkTime = Time.time;
                        int rdm = CommonUtils.GetRandomInt(1000);
                        if (rdm < 250)
                        {
                            PlayNext("i_circle_sit_bark");
                        }
                        else if (rdm < 500)
                        {
                            itemPos = ItemBase.handItem.transform.position;
                            itemPos.y = House.i.GetDogYPos();
                            PlayNext("i_circle_happy_stand");
                        }
                        else if (rdm < 750)
                        {
                            PlayNext("i_circle_fgt");
                        }
                        else
                        {
                            PlayNext("i_circle_standup_start");
                        }
                    }
                }
                break;
            case "i_circle_sit_bark":
            case "i_circle_happy_jump":
                {
                    // Restamped on every tick, so sit_loop's 2-second wait counts from when these
                    // phases last ran.
                    preBarkTime = Time.time;
                }
                break;
            case "i_circle_happy_stand":
            case "i_circle_standup_start":
            case "i_circle_standup_loop":
            case "i_circle_standup_end":
            case "i_circle_fgt":
                {
                    preBarkTime = Time.time;
                    // Restamps the timer and keeps the dog facing the item throughout these
                    // standing and fgt phases.
                    DogScript.RotateTowards(ItemBase.handItem.transform.position);
                }
                break;
            case "i_circle_wind":
                {
                    if (null != ItemBase.handItem)
                    {
                        itemPos = ItemBase.handItem.transform.position;
                        itemPos.y = House.i.GetDogYPos();
                        //第一次循环时, 判断是否还在范围内, 否则结束
                        if (0 == iAngle)
                        {
                            Vector3 dir = DogTf.position; dir.y = House.i.GetDogYPos();
                            dir = dir - itemPos;
                            // 1000 is about 31.6 squared, a little over the 30-unit radius. Beyond
                            // that the dog goes back to walking toward the item.
                            if (dir.sqrMagnitude > 1000f)
                            {
                                PlayNext("i_circle_start");
                                return ret;
                            }
                            //开始计算旋转角度, 保证从dir的位置开始绕着旋转
                            Vector3 forward = Vector3.forward;
                            // Vector3.Angle is unsigned (0 to 180 degrees), so when dir points
                            // toward negative x the angle is mirrored to 2π minus it. For example,
                            // dir (-30, 0, 0) gives 90°, which is π/2, then 3π/2; there sin is -1
                            // and cos is 0, putting the circle point back at the dog.
                            iAngle = Vector3.Angle(forward, dir) * Mathf.Deg2Rad;
                            //if 人->手的向量x < 人->圆的向量
                            if (dir.x < forward.x)
                            {
                                iAngle = 2f * Mathf.PI - iAngle;
                            }
                        }
                    }
                    else
                    {
                        AnimationManager.GetInstance(DogName).PlayTargetAnimation(DogTf.animation, "aiSit");
                        return ret;
                    }
                    //转圈
                    float radius = 30f;
                    // The x offset is radius·sin and the z offset is radius·cos, so angle 0 is +z
                    // and growing angles turn toward +x.
                    Vector3 move = itemPos + Vector3.right * radius * Mathf.Sin(iAngle) + Vector3.forward * radius * Mathf.Cos(iAngle);
                    GameUtils.SimpleMove(DogTf.gameObject, move, 1f, true);

                    //先转身
                    iAngle += 0.04f;
                    Vector3 other = itemPos + Vector3.right * radius * Mathf.Sin(iAngle + 1f) + Vector3.forward * radius * Mathf.Cos(iAngle + 1f);
                    DogScript.RotateTowards(other);
                    break;
                }
        }
        return ret;
    }

    public override bool BehavStart()
    {
        bool result = base.BehavStart();
        // Resetting here makes every new wind phase redo its range check and starting angle.
        iAngle = 0f;
        return result;
    }
}

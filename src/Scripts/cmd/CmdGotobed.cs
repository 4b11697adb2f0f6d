/*
 * Dog behaviour commands, each a CmdBehavBase subclass driven through Condition, Start, per-frame
 * DoSomething, BehavStart/BehavEnd and End/EndCondition. Most branch on the current sub-behaviour
 * name NowBehav. Several move the dog by spreading a displacement over one play of the "bed"
 * animation and translating by that rate each frame. Others compare Time.time with stored
 * timestamps before calling PlayNext. Two-dog commands choose a partner transform in Start,
 * differently for the local user and another user, and drive its animation through
 * AnimationManager, sometimes after a coroutine delay run on Global.i. Every DoSomething override
 * here sets setAITime on the returned state.
 */
using System;
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Walks the dog to a bed point and, once near, stops it and requests the cmd_bed animation.
/// </summary>
public class CmdGotobed : CmdBehavBase
{
	//**************************
	//移动至目标
	private Vector3 pos;
	//**************************
	public CmdGotobed() {}
	public override bool Start()
	{
		bool ret = base.Start();
		// pos is taken once per Start; DoSomething never recomputes it, so a moved bed point is
		// not followed mid-command.
		pos = GameUtils.GetGotoBedPoint(DogName);
		return ret;
	}
	public override CmdRetState DoSomething()
	{
		CmdRetState cmdRetState = base.DoSomething();
		cmdRetState.setAITime = true;
		cmdRetState.doFlag = true;
		// 1600 is a squared distance, so the dog keeps moving until it is within 40 units of pos.
		// Inside that range it stops, and cmd_bed is requested again on every frame it stays
		// there.
		if((this.DogTf.position - pos).sqrMagnitude > 1600f) {
			FollowScript.MoveTowards(pos);
		} else {
			FollowScript.MoveStop(true);
			AnimationManager.GetInstance(DogName).PlayTargetAnimation(DogTf.animation,
						"cmd_bed");
		}
		return cmdRetState;
	}
}

/// <summary>
/// Climbs into the bed. When no bed transform is set, Condition and Start refuse the command and
/// fall back to ChkSleep, so the dog still settles into a lying or sleeping animation.
/// </summary>
public class CmdBed : CmdBehavBase
{
	private Vector3 bedPos;
	private Vector3 initPos;
	private Vector3 transPos;
	public CmdBed() {}
	public override bool Condition()
	{
		if(DogScript.bedTf == null) {
			ChkSleep();
			return false;
		}
		return base.Condition();
	}
	public override bool Start()
	{
		bool ret = base.Start();
		if(DogScript.bedTf == null) {
			ChkSleep();
			ret = false;
		} else {
			initPos = DogTf.position;
			AnimBaseData animBaseData = AnimBase.GetAnimBaseData("bed");
			// transPos is a velocity: the gap to bedPos divided by the bed clip's playback time
			// (length over Speed). Translating by transPos*deltaTime during cmd_bed therefore
			// covers the gap in one play. E.g. a 100-unit gap with a 2 s clip at Speed 1 gives 50
			// units per second.
			transPos = (DogScript.bedPos - initPos) /
					(DogTf.animation[animBaseData.BehavBase].length / animBaseData.Speed);
		}
		return ret;
	}
	public override CmdRetState DoSomething()
	{
		CmdRetState cmdRetState = base.DoSomething();
		cmdRetState.setAITime = true;
		switch(NowBehav) {
			case "cmd_bed_start":
				{
					break;
				}
			case "cmd_bed":
				{
					DogTf.Translate(transPos * Time.deltaTime, Space.World);
					break;
				}
			case "cmd_bed_end":
				{
					break;
				}
		}
		return cmdRetState;
	}
	public override bool EndCondition()
	{
		// The base result is discarded and only the sub-behaviour decides. At cmd_bed_end it runs
		// ChkSleep and returns false; for any other sub-behaviour it returns true.
		base.EndCondition();
		switch(NowBehav) {
			case "cmd_bed_end":
				{
					ChkSleep();
					return false;
				}
			default:
				return true;
		}
	}
	/// <summary>
	/// Plays the sleep animation only when DogScript.SleepCondition allows it, and reports whether
	/// it did.
	/// </summary>
	private bool Sleep()
	{
		if(DogScript.SleepCondition()) {
			AnimationManager.GetInstance(DogName).PlayTargetAnimation(DogTf.animation,
						"sleep");
			return true;
		}
		return false;
	}
	/// <summary>
	/// Chooses the pose to settle into. Normal sleep wins if allowed. Otherwise, if any of hunger,
	/// water, clean or joy is not state 1, sleep is tried once more and sick is played if that
	/// fails. If all four are 1, sickSleep plays and sickSleepTime is stamped.
	/// </summary>
	private void ChkSleep()
	{
		GameData gameData = DataFactory.GetData<GameData>(DogName);
		if(Sleep()) {
			return;
		}
		//！！注意，顺序必须是【八成以下】【饥饿】【口渴】【脏】【不开心】！！
		if(gameData.GetHungerState() != 1 ||
			gameData.GetWaterState() != 1 ||
			gameData.GetCleanState() != 1 ||
			gameData.GetJoyState() != 1) {
			if(Sleep()) {
				return;
			}
			AnimationManager.GetInstance(DogName).PlayTargetAnimation(DogTf.animation,
						"sick");
		} else {
			AnimationManager.GetInstance(DogName).PlayTargetAnimation(DogTf.animation,
						"sickSleep");
			DogScript.sickSleepTime = DateTime.Now;
		}
	}
}

/// <summary>
/// Climbs out of the bed. With no bed, Start plays callRun and fails. Otherwise it aims 40 units
/// along world forward at floor height and moves there during cmd_bed at the same per-clip rate as
/// CmdBed.
/// </summary>
public class CmdBedLeave : CmdBehavBase
{
	private Vector3 transPos;
	private Vector3 pos;
	public CmdBedLeave() {}
	public override bool Start()
	{
		base.Start();
		if(DogScript.bedTf == null) {
			AnimationManager.GetInstance(DogName).PlayTargetAnimation(DogTf.animation,
						"callRun");
			return false;
		} else {
			pos = DogTf.position + Vector3.forward * 40f;
			pos.y = House.i.GetDogYPos();
			AnimBaseData animBaseData = AnimBase.GetAnimBaseData("bed");
			// Example: from (0,5,0) with floor height 0 the target is (0,0,40). With a 2 s clip at
			// Speed 1, transPos is (0,-2.5,20) per second.
			transPos = (pos - DogTf.position) /
					(DogTf.animation[animBaseData.BehavBase].length / animBaseData.Speed);
			return true;
		}
	}
	/// <summary>
	/// When cmd_bed begins, the bed item is shaken if its transform still exists.
	/// </summary>
	public override bool BehavStart()
	{
		switch(NowBehav) {
			case "cmd_bed":
				{
					if(DogScript.bedTf != null) {
						ItemManager.ShakeItem(DogScript.bedTf);
					}
					break;
				}
		}
		return base.BehavStart();
	}
	public override CmdRetState DoSomething()
	{
		CmdRetState cmdRetState = base.DoSomething();
		cmdRetState.setAITime = true;
		switch(NowBehav) {
			case "cmd_bed_start":
				{
					break;
				}
			case "cmd_bed":
				{
					DogTf.Translate(transPos * Time.deltaTime, Space.World);
					break;
				}
			case "cmd_bed_end":
				{
					break;
				}
		}
		return cmdRetState;
	}
	public override bool End()
	{
		// Clearing bedTf makes CmdBed and CmdBedLeave see no bed until bedTf is assigned again.
		DogScript.bedTf = null;
		return base.End();
	}
}

/// <summary>
/// Gets onto a painted sofa area named by DogScript.triggerName. The target is the area's position
/// raised by the item's sitH and shifted half the collider depth along world z. It is reached
/// during safa_bed at the bed clip's per-play rate.
/// </summary>
public class CmdSafaSit : CmdBehavBase
{
	private Vector3 transPos;
	private float preTime;
	public CmdSafaSit() {}
	public override bool Start()
	{
		bool ret = base.Start();
		Transform area = PaintMgr.i.GetTf(DogScript.triggerName);
		// With no area Start fails, but base.Start has already run by then.
		if(area == null) {
			return false;
		}
		Vector3 areaSize = area.collider.bounds.size;
		BagItem data = PaintMgr.i.GetData(DogScript.triggerName);

		Vector3 targetPos = area.transform.position + new Vector3(0, data.std.sitH, areaSize.z / 2);
		AnimBaseData animBaseData = AnimBase.GetAnimBaseData("bed");
		transPos = (targetPos - DogTf.position) /
					(DogTf.animation[animBaseData.BehavBase].length / animBaseData.Speed);
		return ret;
	}
	public override CmdRetState DoSomething()
	{
		CmdRetState cmdRetState = base.DoSomething();
		cmdRetState.setAITime = true;
		// Every sub-behaviour other than safa_bed and safa_sit_loop restamps preTime each frame.
		// The loop's timer therefore counts from the last such frame, and once more than 3 s have
		// passed PlayNext moves on.
		switch(NowBehav) {
			case "safa_bed":
				{
					DogTf.Translate(transPos * Time.deltaTime, Space.World);
					break;
				}
			case "safa_sit_loop":
				{
					if(Time.time - preTime > 3.0f) {
						PlayNext();
					}
					break;
				}
			default:
				{
					preTime = Time.time;
					break;
				}
		}
		return cmdRetState;
	}
}
/// <summary>
/// Inherits CmdSafaSit unchanged; only the command type differs.
/// </summary>
public class CmdSafaSitUp : CmdSafaSit
{
	public CmdSafaSitUp() {}
}

public class CmdSick : CmdBehavBase
{
	private float preSickBarkTime;
	public CmdSick() {}
	public override bool Start()
	{
		// TargetPos is fixed one unit to world right of the start position, so RotateTowards keeps
		// the dog facing that way for the whole command.
		TargetPos = DogTf.position + Vector3.right;
		return base.Start();
	}
	public override CmdRetState DoSomething()
	{
		CmdRetState cmdRetState = base.DoSomething();
		cmdRetState.setAITime = true;
		DogScript.RotateTowards(TargetPos);
		// The sick sound coroutine starts at most once per 30 s. preSickBarkTime starts at 0, so
		// the first sound comes on the first frame after Time.time passes 30.
		if(Time.time - preSickBarkTime > 30f) {
			Global.i.StartCoroutine(AnimationManager.GetInstance(DogName).PlaySound(DogTf.animation,
					DataFactory.GetData<CmdData>(DogName)));
			preSickBarkTime = Time.time;
		}

		// if are able to sleep, play animation
		GameData data = DataFactory.GetData<GameData>(DogName);
		if(data.GetHungerState() == 1 && 
			data.GetWaterState() == 1 && 
			data.GetCleanState() == 1 && 
			data.GetJoyState() == 1) {
			// sickSleep is requested on every frame in which all four states are 1.
			AnimationManager.GetInstance(DogName).PlayTargetAnimation(DogTf.animation,
						"sickSleep");
		}
		return cmdRetState;
	}
	public override bool End()
	{
		// With the transform gone, End returns true without running base.End. Otherwise the dog is
		// first snapped to floor height.
		if (DogTf == null) {
			return true;
		}
		
		Vector3 endPos = DogTf.position;
		endPos.y = House.i.GetDogYPos();
		DogTf.position = endPos;
		return base.End();
	}
}
public class CmdSickEnd : CmdBehavBase
{
	public CmdSickEnd() {}
}

/// <summary>
/// Sick sleep. Start shows the sleep bar and health overlay, stamps sickSleepTime and sends health
/// code 9. Each frame runs SickSleep and PopAddTf and refreshes the bar. End hides both widgets and
/// the ZZZ and sends code 11.
/// </summary>
public class CmdSickSleep : CmdBehavBase
{
	public CmdSickSleep() {}
	public override bool Start()
	{
		base.Start();
		DogScript.PushMsgsSleepAwake();
		DogScript.ShowSleepBar(true);
		GameData gameData = DataFactory.GetData<GameData>(this.DogName);
		// The 1.0f forces float division: Health 30 of MaxHealth 120 gives an x scale of 0.25.
		DogScript.DogSickBar.Find("health_line").localScale = new Vector3(1.0f * gameData.Health / gameData.MaxHealth, 1, 1);
		DogScript.InitAddTf("other/fbx/Textures/add_health");
		Tool.ActComp(true, DogScript.DogAddValTf);
		DogScript.sickSleepTime = DateTime.Now;
		DogScript.SendHealth("9", DogName);
		//防止趴下继续Sleep
		TargetPos = DogTf.position + Vector3.right;
		return true;
	}
	public override CmdRetState DoSomething()
	{
		CmdRetState cmdRetState = base.DoSomething();
		cmdRetState.setAITime = true;
		DogScript.SickSleep();
		DogScript.PopAddTf();
		//防止倒下继续Sleep
		DogScript.RotateTowards(TargetPos);
		// The bar is re-shown, the overlay re-enabled and health_line rescaled each frame only
		// while DogSickBar exists.
		if(DogScript.DogSickBar != null) {
			DogScript.ShowSleepBar(true);
			Tool.ActComp(true, DogScript.DogAddValTf);
			GameData gameData = DataFactory.GetData<GameData>(this.DogName);
			DogScript.DogSickBar.Find("health_line").localScale = 
				new Vector3(1.0f * gameData.Health / gameData.MaxHealth, 1, 1);
		}
		return cmdRetState;
	}
	public override bool End()
	{
		Tool.ActComp(false, DogScript.DogSickBar, DogScript.DogAddValTf);
		DogScript.HideZZZ();
		DogScript.SendHealth("11", DogName);
		return base.End();
	}
}

public class CmdHello : CmdBehavBase
{
	//喉部动作标识
	private bool isHeadOpt;
	private float preTime;
	private float preHelloLickTime;
	private float helloLickTimes;
	private int loopCnt;
	public CmdHello() {}
	public override bool Start()
	{
		base.Start();
		preTime = Time.time;
		loopCnt = 0;
		return true;
	}
	public override CmdRetState DoSomething()
	{
		CmdRetState cmdRetState = base.DoSomething();
		cmdRetState.setAITime = true;
		// Each frame the dog turns toward the point one unit in front of the active camera,
		// flattened to floor height.
		Vector3 targetPos = Global.i.actCamera.TransformPoint(new Vector3(0, 0, 1));
		targetPos.y = House.i.GetDogYPos();
		DogScript.RotateTowards(targetPos);
		switch(NowBehav) {
			case "helloStart":
				{
					break;
				}
			case "helloLoop":
				{
					//发呆随机时长设定
					if(Time.time - preTime > 1f) {
						//循环超出时长后，下一个动作转为helloEnd
						if(loopCnt > 4) {
							PlayNext("helloEnd");
							return cmdRetState;
						}
						loopCnt++;
						preTime = Time.time;
						//fancy动作1：叫2下后趴下
						//fancy动作2：舔嘴后趴下
						//发出的叫声占比: 原50% : 35% : 15%
						//小型犬会多出15%舔舌头动作
						//				（50 ~ 0）	（35 ~ 15）（15 ~ 30）
						int dice = CommonUtils.GetRandomInt(1000);
						GameData gameData = DataFactory.GetData<GameData>(DogName);
						// barkProb falls as Scale grows. At Scale 0.2 it is 600: a dice under 600
						// barks, under 700 licks, otherwise ends. At Scale 1.0 it is 200, widening
						// the lick band to 200–699. Above Scale 1.4 the threshold is negative and
						// barking never happens.
						float barkProb = 700.0f - 500f * gameData.Scale;
						if(dice < barkProb) {
							PlayNext("helloLoopBark");
						} else if(dice < 700) {
							PlayNext("helloLickLoop");
							preHelloLickTime = Time.time;
							// The lick lasts the hello_lick_loop clip length times the random
							// count from GetRandomInt(1, 4), measured from preHelloLickTime.
							helloLickTimes = DogTf.animation["hello_lick_loop"].clip.length *
							                 CommonUtils.GetRandomInt(1, 4);
						} else {
							PlayNext("helloEnd");
						}
					}
					break;
				}
			case "helloLoopBark":
				{
					// helloLoopBark restamps preTime every frame, so the 1 s wait in helloLoop
					// counts from the last bark frame.
					preTime = Time.time;
					break;
				}
			case "helloEnd":
				{
					break;
				}
			case "helloLickLoop":
				{
					if(Time.time - preHelloLickTime > helloLickTimes) {
						PlayNext();
						preTime = Time.time;
					}
					break;
				}
		}
		return cmdRetState;
	}
	/// <summary>
	/// The base result is ignored and true is always returned. The head_right face is reset only
	/// when helloLoop or helloLoopBark ends with isHeadOpt set.
	/// </summary>
	public override bool BehavEnd()
	{
		base.BehavEnd();
		switch(NowBehav) {
			case "helloStart":
				{
					break;
				}
			case "helloLoop":
				{
					if(isHeadOpt) {
						DogScript.ChangeFace("head_right", false);
						isHeadOpt = false;
					}
					break;
				}
			case "helloLoopBark":
				{
					if(isHeadOpt) {
						DogScript.ChangeFace("head_right", false);
						isHeadOpt = false;
					}
					break;
				}
		}
		return true;
	}
}
public class CmdHelloEnd : CmdBehavBase
{
	public CmdHelloEnd() {}
}

public class CmdHelloStand : CmdBehavBase
{
	public CmdHelloStand() {}
}

public class CmdHelloRun : CmdBehavBase
{
	public CmdHelloRun() {}
	/// <summary>
	/// Start's result is whether CreateCallPath built a path; base.Start's result is ignored.
	/// </summary>
	public override bool Start()
	{
		base.Start();
		//目标定死
		return CreateCallPath();
	}
	public override CmdRetState DoSomething()
	{
		CmdRetState cmdRetState = base.DoSomething();
		cmdRetState.setAITime = true;
		return cmdRetState;
	}
}
//800以下
public class CmdHelloWalkQuick : CmdBehavBase
{
	public CmdHelloWalkQuick() {}

	public override bool Start()
	{
		base.Start();
		bool ret = CreateCallPath();
		return ret;
	}
	public override CmdRetState DoSomething()
	{
		CmdRetState cmdRetState = base.DoSomething();
		cmdRetState.setAITime = true;

		return cmdRetState;
	}
}

public class CmdCall : CmdBehavBase
{
	//检查是否停下用
	private float preCheckTime;
	public CmdCall() {}
	public override bool Start()
	{
		base.Start();
		bool ret = CreateCallPath();
		//无法创建路径直接结束
		if(!ret) {
			return false;
		}
		// preCheckTime starts here, so the first position check comes about a second after Start.
		preCheckTime = Time.time;
		return true;
	}
	public override CmdRetState DoSomething()
	{
		CmdRetState cmdRetState = base.DoSomething();
		cmdRetState.setAITime = true;
		
		//检测玩家是否出现在视线范围内
		if(Time.time - preCheckTime > 1f) {
			//超过这个时间才检测玩家的位置
			//重置检测时间间隔
			preCheckTime = Time.time;
			//为方便判断，把两者坐标的y轴转为一样
			Vector3 transPos = Global.i.actCamera.TransformPoint(new Vector3(0, 0, 120));
			transPos.y = House.i.GetDogYPos();
			// The target is 120 units ahead of the camera at floor height. A squared distance over
			// 500 (about 22.4 units) rebuilds the path with DogScript.callIdx.
			if((DogTf.position - transPos).sqrMagnitude > 500f) {
				//重新创建路径
				CreateCallPath(DogScript.callIdx);
			}
		}
		return cmdRetState;
	}
	public override bool End()
	{
		// base.End's result is ignored; End always returns true after calling TaskExecute(2, 1).
		base.End();
		TaskManager.TaskExecute(2, 1);
		return true;
	}
}
//800以下
public class CmdCallWalkQuick : CmdBehavBase
{
	private float preCheckTime;
	public CmdCallWalkQuick() {}

	/// <summary>
	/// Start, DoSomething and End repeat CmdCall step for step with their own timer.
	/// </summary>
	public override bool Start()
	{
		base.Start();
		bool ret = CreateCallPath();
		if(!ret) {
			return false;
		}
		preCheckTime = Time.time;
		return true;
	}
	public override CmdRetState DoSomething()
	{
		CmdRetState cmdRetState = base.DoSomething();
		cmdRetState.setAITime = true;
		//检测玩家是否出现在视线范围内
		if(Time.time - preCheckTime > 1f) {
			//超过这个时间才检测玩家的位置
			//重置检测时间间隔
			preCheckTime = Time.time;
			//为方便判断，把两者坐标的y轴转为一样
			Vector3 transPos = Global.i.actCamera.TransformPoint(new Vector3(0, 0, 120));
			transPos.y = House.i.GetDogYPos();
			if((DogTf.position - transPos).sqrMagnitude > 500f) {
				//重新创建路径
				CreateCallPath(DogScript.callIdx);
			}
		}
		return cmdRetState;
	}
	public override bool End()
	{
		base.End();
		TaskManager.TaskExecute(2, 1);
		return true;
	}
}


public class CmdSickSleepEnd : CmdBehavBase
{
	public CmdSickSleepEnd() {}
}

public class CmdShit : CmdBehavBase
{
	public CmdShit() {}
}

public class CmdTouch : CmdBehavBase
{
	public CmdTouch() {}
	public override CmdRetState DoSomething()
	{
		CmdRetState cmdRetState = base.DoSomething();
		cmdRetState.setAITime = true;
		// addFlag carries DogScript.JoyfulDO(false) on every frame of the command.
		cmdRetState.addFlag = DogScript.JoyfulDO(false);
		switch(NowBehav) {
			case "touch":
				{
					break;
				}
		}
		return cmdRetState;
	}
}
public class CmdSitTouch : CmdBehavBase
{
	private float startTouchTime;
	private float sitLickTimes;
	private float startSitLickTime;
	private float shakeHandTimes;
	private float startShakeHandTime;
	//**************************
	//坐下 摸头恋爱后状态跳转脚本
	//**************************
	public CmdSitTouch() {}
	public override bool Start()
	{
		base.Start();
		startTouchTime = Time.time;
		return true;
	}
	public override CmdRetState DoSomething()
	{
		CmdRetState cmdRetState = base.DoSomething();
		cmdRetState.setAITime = true;
		// addFlag carries DogScript.JoyfulDO(false) on every frame, whatever the sub-behaviour.
		cmdRetState.addFlag = DogScript.JoyfulDO(false);
		switch(NowBehav) {
			case "sit_touch":
				{
					//先播放5秒正常坐下动作
					if(Time.time - startTouchTime > 5f) {
						startTouchTime = Time.time;
						//指定随机范围内整数摸头变2次舔舌头
						//并且中途有概率对应的握手
						if(PlayNext()) {
							string an = AnimBase.GetAnimBase(BehavBase.GetBehavBaseData(NowBehav).Anim);
							sitLickTimes = DogTf.animation[an].clip.length * CommonUtils.GetRandomInt(1, 4);
							shakeHandTimes = sitLickTimes;
							startShakeHandTime = Time.time;
						}
					}
					break;
				}
			case "sitLickStart":
				{
					// sitLickStart restamps startSitLickTime every frame, so sitLickLoop's wait
					// counts from the last start frame.
					startSitLickTime = Time.time;
					break;
				}
			case "sitLickLoop":
				{
					if(Time.time - startSitLickTime > sitLickTimes) {
						PlayNext();
					}
					break;
				}
			case "sitLickEnd":
				{
					//回到起始状态
					startTouchTime = Time.time;
					break;
				}
			case "sit_touch_shakehand_l":
			case "sit_touch_shakehand_r":
				{
					// Both handshake sides share one timer, started when the duration was rolled.
					// After it elapses, the 5 s sit_touch wait restarts.
					if(Time.time - startShakeHandTime > shakeHandTimes) {
						PlayNext();
						//回到起始状态
						startTouchTime = Time.time;
					}
					break;
				}
		}
		return cmdRetState;
	}
}
//**************************
public class CmdGetdownTouch : CmdBehavBase
{
	private float preLickTime;
	private float lickTimes;
	//趴下摸头后状态跳转脚本
	public CmdGetdownTouch() {}
	public override bool Start()
	{
		base.Start();
		// The lick wait is rolled once per Start: the getdownLick clip length times a random
		// count. Both sub-behaviours below advance after it elapses and then restart the same
		// wait.
		preLickTime = Time.time;
		lickTimes = DogTf.animation["getdownLick"].clip.length *
					CommonUtils.GetRandomInt(1, 4);
		return true;
	}
	public override CmdRetState DoSomething()
	{
		CmdRetState cmdRetState = base.DoSomething();
		cmdRetState.setAITime = true;
		cmdRetState.addFlag = DogScript.JoyfulDO(false);
		switch(NowBehav) {
			case "getdown_touch_start":
			case "getdown_touch_lick_loop":
				{
					if(Time.time - preLickTime > lickTimes) {
						PlayNext();
						preLickTime = Time.time;
					}
					break;
				}
		}
		return cmdRetState;
	}
}

public class CmdSitBark : CmdBehavBase
{
	public CmdSitBark() {}
}


public class CmdSitItch : CmdBehavBase
{
	public CmdSitItch() {}
	public override bool Start()
	{
		if(userId == DataFactory.MyUserId){
			SoundManager.Instance.PlaySound("scratching", false, 2);
		}else{
			SoundManager.Instance.PlaySound("scratching", false, 3);
		}
		
		return base.Start();
	}
	
}


public class CmdItch : CmdBehavBase
{
	public CmdItch() {}
	public override bool Start()
	{
		if(userId == DataFactory.MyUserId){
			SoundManager.Instance.PlaySound("scratching", false, 2);
		}else{
			SoundManager.Instance.PlaySound("scratching", false, 3);
		}
		
		return base.Start();
	}
	
}

public class CmdDress : CmdBehavBase
{
	public CmdDress() {}
	public override CmdRetState DoSomething()
	{
		CmdRetState cmdRetState = base.DoSomething();
		cmdRetState.setAITime = true;
		return cmdRetState;
	}
}

public class CmdHalfdown : CmdBehavBase
{
	public CmdHalfdown() {}
}

public class CmdHalfdownEnd : CmdBehavBase
{
	public CmdHalfdownEnd() {}
}

public class CmdStandup : CmdBehavBase
{
	private Transform targetDog;
	private float loopTime;
	private int barkCnt;
	public CmdStandup() {}
	/// <summary>
	/// Refused while the dog is sick or DogScript.IsBusing() reports true, before the base check.
	/// </summary>
	public override bool Condition()
	{
		GameData gameData = DataFactory.GetData<GameData>(DogName);
		if(gameData.IsSick) {
			return false;
		}
		if(DogScript.IsBusing()) {
			return false;
		}
		return base.Condition();
	}
	public override bool Start()
	{
		base.Start();
		if(userId == DataFactory.MyUserId) {
			// The partner is Another for the local user and DogMgr.i.iDog otherwise. Start fails
			// when that partner is null.
			targetDog = Another;
		} else {
			targetDog = DogMgr.i.iDog;
		}
		loopTime = Time.time;
		return targetDog != null;
	}
	public override CmdRetState DoSomething()
	{
		CmdRetState cmdRetState = base.DoSomething();
		cmdRetState.setAITime = true;
		switch(NowBehav) {
			case "standup":
				{
					// 2500 is squared, so beyond 50 units the dog walks toward the partner and
					// returns early. Within 50 units the next behaviour plays and the partner's
					// standup is scheduled.
					if((DogTf.position - targetDog.position).sqrMagnitude > 
						2500f) {
						DogTf.GetComponent<AIFollow>().MoveTowards(targetDog.position);
						return cmdRetState;
					}
					//让他们脸对脸，改变大小体型一起玩的基础
					PlayNext();
					Global.i.StartCoroutine(YieldStandup(targetDog));
					break;
				}
			case "standupStart":
				{
					DogScript.RotateTowards(targetDog.position);
					break;
				}
			case "standupLoop":
				{
					// standupLoop lasts 0.5 s, counted from the last frame spent in a
					// sub-behaviour handled by default.
					if(Time.time - loopTime > 0.5f) {
						PlayNext();
					}
					break;
				}
			case "standupEnd":
				{
					break;
				}
			default:
				{
					loopTime = Time.time;
					break;
				}
		}
		return cmdRetState;
	}

	/// <summary>
	/// Runs on Global.i. It waits 0.2 s, then starts the partner's standup only if the partner
	/// transform still exists.
	/// </summary>
	private IEnumerator YieldStandup(Transform target)
	{
		yield return new WaitForSeconds(0.2f);
		if(target != null) {
			AnimationManager.GetInstance(target.name).PlayTargetAnimation(target.animation,
						"standup");
		}
	}
}

public class CmdStandupEnd : CmdBehavBase
{
	public CmdStandupEnd() {}
}

//**************************

public class CmdHandStandup : CmdBehavBase
{
	public CmdHandStandup() {}
}
public class CmdFgt : CmdBehavBase
{
	public CmdFgt() {}
}
public class CmdHowl : CmdBehavBase
{
	public CmdHowl() {}
}
public class CmdTurnRound : CmdBehavBase
{
	public CmdTurnRound() {}
}
public class CmdRollL : CmdBehavBase
{
	public CmdRollL() {}
	public override CmdRetState DoSomething()
	{
		CmdRetState cmdRetState = base.DoSomething();
		cmdRetState.setAITime = true;
		return cmdRetState;
	}
}
public class CmdRollR : CmdBehavBase
{
	public CmdRollR() {}
	public override CmdRetState DoSomething()
	{
		CmdRetState cmdRetState = base.DoSomething();
		cmdRetState.setAITime = true;
		return cmdRetState;
	}
}
public class CmdUp : CmdBehavBase
{
	public CmdUp() {}
	public override bool Start()
	{
		// The dog is snapped to floor height before base.Start, and UpRotate then runs every
		// frame.
		Vector3 endPos = DogTf.position;
		endPos.y = House.i.GetDogYPos();
		DogTf.position = endPos;
		return base.Start();
	}
	public override CmdRetState DoSomething()
	{
		CmdRetState cmdRetState = base.DoSomething();
		cmdRetState.setAITime = true;
		DogScript.UpRotate();
		return cmdRetState;
	}
}
public class CmdUpEnd : CmdBehavBase
{
	public CmdUpEnd() {}
}
public class CmdHUp : CmdBehavBase
{
	public CmdHUp() {}
	public override bool Start()
	{
		// Same steps as CmdUp: floor snap in Start, UpRotate each frame.
		Vector3 endPos = DogTf.position;
		endPos.y = House.i.GetDogYPos();
		DogTf.position = endPos;
		return base.Start();
	}
	public override CmdRetState DoSomething()
	{
		CmdRetState cmdRetState = base.DoSomething();
		cmdRetState.setAITime = true;
		DogScript.UpRotate();
		return cmdRetState;
	}
}
public class CmdHUpEnd : CmdBehavBase
{
	public CmdHUpEnd() {}
}
public class CmdHJump : CmdBehavBase
{
	public CmdHJump() {}
	public override CmdRetState DoSomething()
	{
		CmdRetState cmdRetState = base.DoSomething();
		cmdRetState.setAITime = true;
		return cmdRetState;
	}
}

public class CmdPeeL : CmdBehavBase
{
	public CmdPeeL() {}
}
public class CmdPeeR : CmdBehavBase
{
	public CmdPeeR() {}
}

public class CmdTWalk : CmdBehavBase
{
	//要决定移动方向和他是否要动作，防止互相移动,只能一方移动(索引化？)
	Transform targetDog;
	bool follow;
	public CmdTWalk() {}
	public override bool Condition()
	{
		GameData gameData = DataFactory.GetData<GameData>(DogName);
		if(gameData.IsSick) {
			return false;
		}
		if(DogScript.IsBusing()) {
			return false;
		}
		return base.Condition();
	}
	/// <summary>
	/// Picks a random room point from House.i.RdmPosi and the other dog: oDog for the local user,
	/// iDog otherwise. Start fails if that dog is missing or BuildPath fails.
	/// </summary>
	public override bool Start()
	{
		base.Start();
		//目标为房间中心
		Vector3 targetPos = House.i.RdmPosi();
		//设置走路对象是为了在移动时不让另一只做任何动作
		if(userId == DataFactory.MyUserId) {
			targetDog = DogMgr.i.oDog;
		} else {
			targetDog = DogMgr.i.iDog;
		}
		follow = false;
		return targetDog != null && BuildPath(targetPos);
	}
	public override CmdRetState DoSomething()
	{
		CmdRetState cmdRetState = base.DoSomething();
		cmdRetState.setAITime = true;
		//setwalktrans可能出错，他就停在那了
		if(targetDog == null) {
			return cmdRetState;
		}
		// follow makes the partner's t_walk_follow start only once, 0.5 s after the first frame.
		if(!follow) {
			follow = true;
			//等待走路状态结束再启动进入跟随模式
			Global.i.StartCoroutine(YieldTWalkFollow());
		}
		return cmdRetState;
	}
	public IEnumerator YieldTWalkFollow()
	{
		yield return new WaitForSeconds(0.5f);
		if(targetDog != null) {
			AnimationManager.GetInstance(targetDog.name).PlayTargetAnimation(targetDog.animation,
						"t_walk_follow");
		}
	}
	public override bool End()
	{
		//恢复站立待机
		if(targetDog != null) {
			// End returns the partner to stand if it still exists, then runs base.End.
			AnimationManager.GetInstance(targetDog.name).PlayTargetAnimation(targetDog.animation,
						"stand");
		}
		return base.End();
	}
}
public class CmdTWalkFollow : CmdBehavBase
{
	//跟随对象
	Transform targetDog;
	//跟随点
	Vector3 movePos;
	public CmdTWalkFollow() {}
	public override bool Condition()
	{
		GameData gameData = DataFactory.GetData<GameData>(DogName);
		if(gameData.IsSick) {
			return false;
		}
		if(DogScript.IsBusing()) {
			return false;
		}
		return base.Condition();
	}
	public override bool Start()
	{
		base.Start();
		//获得被跟随对象，实际是以自己的相对位置不断逼近不断跟随
		if(userId == DataFactory.MyUserId) {
			// The leader is oDog for the local user and iDog otherwise. movePos is zeroed so the
			// first frame rolls a fresh follow point.
			targetDog = DogMgr.i.oDog;
		} else {
			targetDog = DogMgr.i.iDog;
		}
		movePos = Vector3.zero;
		return targetDog != null;
	}
	public override CmdRetState DoSomething()
	{
		CmdRetState cmdRetState = base.DoSomething();
		cmdRetState.setAITime = true;
		// A new follow point is rolled on the first frame (movePos zero) or when the squared
		// distance to the leader exceeds 500, about 22.4 units. It lies GetRandomInt(10, 20) units
		// to the leader's right and between -10 and 20 along its forward. E.g. right 15 and
		// forward 5 from a leader at the origin facing +z gives (15,0,5).
		if(movePos == Vector3.zero || (DogTf.position - targetDog.position).sqrMagnitude > 
			500f) {
			Vector3 vecRight = targetDog.right.normalized * CommonUtils.GetRandomInt(10, 20);
			Vector3 vecForward = targetDog.forward.normalized * CommonUtils.GetRandom(-10.0f, 20.0f);
			movePos = targetDog.position + vecRight + vecForward;
		}
		FollowScript.MoveTowards(movePos);
		return cmdRetState;
	}
}
public class CmdTTogether : CmdBehavBase
{
	public CmdTTogether() {}
}

public class CmdTFollow : CmdBehavBase
{
	//为随机目标为房间中心，跟随其中一只狗
	//为跟随完成而停止
	bool followTo;
	public CmdTFollow() {}
	public override bool Condition()
	{
		GameData gameData = DataFactory.GetData<GameData>(DogName);
		if(gameData.IsSick) {
			return false;
		}
		if(DogScript.IsBusing()) {
			return false;
		}
		return base.Condition();
	}
	public override bool Start()
	{
		base.Start();
		//目标为房间中心
		Vector3 targetPos = House.i.RdmPosi();
		// Without a path the follow points are cleared and Start fails.
		if(!BuildPath(targetPos)) {
			FollowScript.ClearPoints();
			return false;
		}
		followTo = false;
		return true;
	}
	public override CmdRetState DoSomething()
	{
		CmdRetState cmdRetState = base.DoSomething();
		cmdRetState.setAITime = true;
		// Only on the first frame, the dog returned by GetAnotherDog is switched to t_follow_to.
		if(!followTo) {
			followTo = true;
			Transform other = DogMgr.i.GetAnotherDog(DogName);
			if(other != null) {
				AnimationManager.GetInstance(other.name).PlayTargetAnimation(other.animation,
						"t_follow_to");
			}
		}
		return cmdRetState;
	}
	public override bool End()
	{
		// With no partner, End returns true without running base.End. Otherwise the partner plays
		// the AutoNext of its current command data before the base End.
		if(Another == null) {
			return true;
		}
		//设置对方状态
		CmdData anotherData = DataFactory.GetData<CmdData>(Another.name);
		PlayAnotherAnim(anotherData.NowCmdBaseData.AutoNext);
		return base.End();
	}
}

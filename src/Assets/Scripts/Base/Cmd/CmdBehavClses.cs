/*
 * Creates and caches one behaviour object for each animal name and command name. GetCmdBehavCls
 * gets the command's cls value from CmdBase and maps it to a Type through clsDict, which the
 * static constructor fills. It then creates the instance, sets DogName, calls Init, and reuses
 * that instance on later calls. When the data, class name or registered type is missing, it logs
 * an error and returns one shared defaultCmdBehav, which is not cached, so the lookup runs again
 * next time. RemoveCmdBehavCls drops one animal's instances, and LogoutGC drops all of them.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
public class CmdBehavClses 
{
	
	/// <summary>
	/// Shared by every failed lookup for all animals, so any state it holds is common to all of
	/// them.
	/// </summary>
	private static CmdBehavBase defaultCmdBehav = new CmdBehavBase();
	/// <summary>
	/// The outer key is the animal name passed by callers and the inner key is the command name;
	/// each value is an initialized instance that belongs to that animal.
	/// </summary>
	private static Dictionary<string,Dictionary<string,CmdBehavBase>> cmdBehavClsDict = new Dictionary<string, Dictionary<string,CmdBehavBase>>();

	/// <summary>
	/// After this, the next GetCmdBehavCls call for this name builds new instances and calls Init
	/// again.
	/// </summary>
	public static void RemoveCmdBehavCls(string name)
	{
		if(cmdBehavClsDict.ContainsKey(name))
		{
			cmdBehavClsDict.Remove(name);
		}
	}
	
	/// <summary>
	/// 获取指令对应的行为类
	/// </summary>
	/// <returns>The cmd behav cls.</returns>
	/// <param name="name">Name.动物名字</param>
	/// <param name="cmdName">Cmd name. 命令名字</param>
	public static CmdBehavBase GetCmdBehavCls(string name,string cmdName )
	{
		//动物名字不存在初始化
		if(!cmdBehavClsDict.ContainsKey(name))
		{
			// The per-animal table is created even when the lookup below fails, leaving an empty
			// entry.
			cmdBehavClsDict[name] = new Dictionary<string, CmdBehavBase>();
		}
		//没有这个指令
		if(!cmdBehavClsDict[name].ContainsKey(cmdName))
		{
			//获取指令基础数据
			CmdBaseData cmdBaseData = CmdBase.GetCmdBaseDataByCmdName( name,cmdName);
			//获取类名
			string clsName = cmdBaseData == null ? null : cmdBaseData.clsName;
			//如果没有类名,使用默认类
			if(CommonUtils.IsEmpty(clsName))
			{
				// Reached when CmdBase has no entry for this dog's type and command, or the entry
				// has no cls attribute. Nothing is cached, so every such call logs again.
				Debug.LogError("[CmdBehavClses] GetCmdBehavCls clsName = null ");
				return defaultCmdBehav;
			}
			//获取类
			Type type = GetType(clsName);
			//没有类就用默认类
			if(type == null)
			{
				// The cls text is not a key in clsDict. The registry dictionary compares
				// case-sensitively, so a name that differs only in case also fails here.
				Debug.LogError("[CmdBehavClses] GetCmdBehavCls type = null " +clsName);
				return defaultCmdBehav;
			}
			
			//从这个类型构造相应对象
			CmdBehavBase cmdBehav = (CmdBehavBase)Activator.CreateInstance(type);
			// DogName is set first so it is already in place when Init runs.
			cmdBehav.DogName = name;
			cmdBehav.Init();//初始化
			// Stored only after Init returns; if Init throws, nothing is cached and the next call
			// tries again.
			cmdBehavClsDict[name][cmdName] = cmdBehav;
			
		}
		// A cached instance is returned as-is on later calls, and Init is not called again.
		return cmdBehavClsDict[name][cmdName];
	}

	/// <summary>
	/// Clears every cached instance for every animal; later lookups rebuild and re-initialize them.
	/// </summary>
	public static void LogoutGC()
	{
		cmdBehavClsDict.Clear();
	}

	/// <summary>
	/// Maps the exact cls string from the command XML to its Type. A new command class can be
	/// created only after it is registered here.
	/// </summary>
	private static Dictionary<string,Type> clsDict = new Dictionary<string, Type>();
	/// <summary>
	/// Runs before the class is first used and after the static field initializers, so clsDict
	/// exists and is filled before any GetType call.
	/// </summary>
	static CmdBehavClses()
	{
		Init ();
	}
	private static void Init()
	{
		// Each key must match the cls attribute text exactly. A repeated key would overwrite the
		// earlier Type.
		clsDict["CmdSit2Stand"] = typeof(CmdSit2Stand);
		
		
		clsDict["CmdGetdown2Stand"] = typeof(CmdGetdown2Stand);
		
		clsDict["CmdGetdown2StandL"] = typeof(CmdGetdown2StandL);
		clsDict["CmdGetdown2StandR"] = typeof(CmdGetdown2StandR);
		
		clsDict["CmdLegair2StandL"] = typeof(CmdLegair2StandL);
		clsDict["CmdLegair2StandR"] = typeof(CmdLegair2StandR);
		
		clsDict["CmdIdle"] = typeof(CmdIdle);
		clsDict["CmdWalk"] = typeof(CmdWalk);
		clsDict["CmdStand"] = typeof(CmdStand);
		clsDict["CmdRun"] = typeof(CmdRun);
		clsDict["CmdShakeTail"] = typeof(CmdShakeTail);
		
		
		
		clsDict["CmdBark"] =  typeof(CmdBark);
		
		
		
		clsDict["CmdAISit"] = typeof(CmdAISit);
		
		clsDict["CmdAIShakeHead"] = typeof(CmdAIShakeHead);
		clsDict["CmdAIItch"] = typeof(CmdAIItch);
		clsDict["CmdAIShakeHip"] = typeof(CmdAIShakeHip);
		clsDict["CmdAIBacklegGrd"] = typeof(CmdAIBacklegGrd);
		
		
		clsDict["CmdShakeHead"] = typeof(CmdShakeHead);
		clsDict["CmdShoutuiL"] = typeof(CmdShoutuiL);
		clsDict["CmdShoutuiR"] = typeof(CmdShoutuiR);
		clsDict["CmdSit"] = typeof(CmdSit);
		clsDict["CmdGetdown"] = typeof(CmdGetdown);
		clsDict["CmdShakeHandR"] = typeof(CmdShakeHandR);
		clsDict["CmdShakeHandL"] = typeof(CmdShakeHandL);
		clsDict["CmdLiedownR"] = typeof(CmdLiedownR);
		clsDict["CmdLiedownL"] = typeof(CmdLiedownL);
		clsDict["CmdLegairR"] = typeof(CmdLegairR);
		clsDict["CmdLegairL"] = typeof(CmdLegairL);
		clsDict["CmdYao"] = typeof(CmdYao);
		clsDict["CmdJie"] = typeof(CmdJie);
		clsDict["CmdJianqi"] = typeof(CmdJianqi);
		clsDict["CmdFangxia"] = typeof(CmdFangxia);
		clsDict["CmdForFrisbee"] = typeof(CmdForFrisbee);
		clsDict["CmdConForFrisbee"] = typeof(CmdConForFrisbee);
		
		
		clsDict["CmdGoback"] = typeof(CmdGoback);
		
		
		clsDict["CmdEatRotate"] = typeof(CmdEatRotate);
		
		clsDict["CmdForEat"] = typeof(CmdForEat);
		clsDict["CmdEat"] = typeof(CmdEat);
		clsDict["CmdEatEnd"] = typeof(CmdEatEnd);
		
		
		clsDict["CmdForBall"] = typeof(CmdForBall);
		
		
		
		clsDict["CmdDrinkRotate"] = typeof(CmdDrinkRotate);
		
		
		clsDict["CmdForDrink"] = typeof(CmdForDrink);
		
		clsDict["CmdDrink"] = typeof(CmdDrink);
		clsDict["CmdDrinkEnd"] = typeof(CmdDrinkEnd);
		
		
		clsDict["CmdWashStand"] = typeof(CmdWashStand);
		
		clsDict["CmdWash"] = typeof(CmdWash);
		clsDict["CmdWashEnd"] = typeof(CmdWashEnd);
		
		
		clsDict["CmdGotobed"] = typeof(CmdGotobed);
		
		clsDict["CmdBed"] = typeof(CmdBed);
		clsDict["CmdBedLeave"] = typeof(CmdBedLeave);
		
		clsDict["CmdSafaSit"] = typeof(CmdSafaSit);
		clsDict["CmdSafaSitUp"] = typeof(CmdSafaSitUp);
		
		clsDict["CmdSick"] = typeof(CmdSick);
		clsDict["CmdSickEnd"] = typeof(CmdSickEnd);
		
		clsDict["CmdSickSleep"] = typeof(CmdSickSleep);
		
		clsDict["CmdHello"] = typeof(CmdHello);
		clsDict["CmdHelloEnd"] = typeof(CmdHelloEnd);
		clsDict["CmdHelloStand"] = typeof(CmdHelloStand);
		
		clsDict["CmdHelloRun"] = typeof(CmdHelloRun);
		clsDict["CmdHelloWalkQuick"] = typeof(CmdHelloWalkQuick);
		clsDict["CmdCall"] = typeof(CmdCall);
		clsDict["CmdCallWalkQuick"] = typeof(CmdCallWalkQuick);
		
		
		clsDict["CmdSickSleepEnd"] = typeof(CmdSickSleepEnd);
		clsDict["CmdShit"] = typeof(CmdShit);
		clsDict["CmdTouch"] = typeof(CmdTouch);
		clsDict["CmdSitTouch"] = typeof(CmdSitTouch);
		clsDict["CmdGetdownTouch"] = typeof(CmdGetdownTouch);
		clsDict["CmdSitBark"] = typeof(CmdSitBark);
		clsDict["CmdSitItch"] = typeof(CmdSitItch);
		
		
		clsDict["CmdItch"] = typeof(CmdItch);
		clsDict["CmdDress"] = typeof(CmdDress);
		clsDict["CmdHalfdown"] = typeof(CmdHalfdown);
		clsDict["CmdHalfdownEnd"] = typeof(CmdHalfdownEnd);
		clsDict["CmdStandup"] = typeof(CmdStandup);
		
		
		clsDict["CmdStandupEnd"] = typeof(CmdStandupEnd);
		clsDict["CmdHandStandup"] = typeof(CmdHandStandup);
		clsDict["CmdFgt"] = typeof(CmdFgt);
		clsDict["CmdHowl"] = typeof(CmdHowl);
		clsDict["CmdTurnRound"] = typeof(CmdTurnRound);
		clsDict["CmdRollL"] = typeof(CmdRollL);
		clsDict["CmdRollR"] = typeof(CmdRollR);
		clsDict["CmdUp"] = typeof(CmdUp);
		clsDict["CmdUpEnd"] = typeof(CmdUpEnd);
		clsDict["CmdHUp"] = typeof(CmdHUp);
		clsDict["CmdHUpEnd"] = typeof(CmdHUpEnd);
		clsDict["CmdHJump"] = typeof(CmdHJump);
		clsDict["CmdPeeL"] = typeof(CmdPeeL);
		clsDict["CmdPeeR"] = typeof(CmdPeeR);
		clsDict["CmdPlayBall"] = typeof(CmdPlayBall);
		
		clsDict["CmdPlayBallAct"] = typeof(CmdPlayBallAct);
		clsDict["CmdViewPlayBall"] = typeof(CmdViewPlayBall);
		clsDict["CmdPark"] = typeof(CmdPark);
		clsDict["CmdParkWalk"] = typeof(CmdParkWalk);
		
		
		clsDict["CmdTWalk"] = typeof(CmdTWalk);
		
		clsDict["CmdTWalkFollow"] = typeof(CmdTWalkFollow);
		clsDict["CmdTTogether"] = typeof(CmdTTogether);
		clsDict["CmdTFollow"] = typeof(CmdTFollow);
		clsDict["CmdTFollowTo"] = typeof(CmdTFollowTo);
		clsDict["CmdTMeet"] = typeof(CmdTMeet);
		clsDict["CmdTCircle"] = typeof(CmdTCircle);
		clsDict["CmdTLickRun"] = typeof(CmdTLickRun);
		clsDict["CmdTLick"] = typeof(CmdTLick);
		clsDict["CmdTSickLick"] = typeof(CmdTSickLick);
		clsDict["CmdITake"] = typeof(CmdITake);
		clsDict["CmdICircle"] = typeof(CmdICircle);
		clsDict["CmdRunBack"] = typeof(CmdRunBack);
		clsDict["CmdFAngry"] = typeof(CmdFAngry);
		clsDict["CmdFHappy"] = typeof(CmdFHappy);
		clsDict["CmdFDaze"] = typeof(CmdFDaze);
		clsDict["CmdFSad"] = typeof(CmdFSad);
		clsDict["CmdFMouth"] = typeof(CmdFMouth);
		clsDict["CmdRaceStand"] = typeof(CmdRaceStand);
		
		clsDict["CmdRaceRun"] = typeof(CmdRaceRun);
		clsDict["CmdRaceJump"] = typeof(CmdRaceJump);
		clsDict["CmdRaceDown"] = typeof(CmdRaceDown);
		clsDict["CmdGiftStand"] = typeof(CmdGiftStand);
		
		clsDict["CmdGiftRun"] = typeof(CmdGiftRun);
		
		
		clsDict["CmdPlayNowHello"] = typeof(CmdPlayNowHello);
		clsDict["CmdPlayNowSitLick"] = typeof(CmdPlayNowSitLick);
		clsDict["CmdPlayNowSitShakeHand"] = typeof(CmdPlayNowSitShakeHand);
		clsDict["CmdPlayNowHowl"] = typeof(CmdPlayNowHowl);
		clsDict["CmdPlayNowHappyStand"] = typeof(CmdPlayNowHappyStand);
		clsDict["CmdPlayNowStandup"] = typeof(CmdPlayNowStandup);
		clsDict["CmdPlayNowFGT"] = typeof(CmdPlayNowFGT);
		clsDict["CmdPlayNowGetdown"] = typeof(CmdPlayNowGetdown);
		
		
		clsDict["CmdSleep"] = typeof(CmdSleep);
		
		
		clsDict["CmdIAStart"] = typeof(CmdIAStart);
		clsDict["CmdIAHold"] = typeof(CmdIAHold);
		
		clsDict["CmdIAEnd"] = typeof(CmdIAEnd);
		clsDict["CmdIAEndToStand"] = typeof(CmdIAEndToStand);
		
		
		clsDict["CmdIAHello"] = typeof(CmdIAHello);
		clsDict["CmdIAHelloTo"] = typeof(CmdIAHelloTo);
		
		clsDict["CmdIASmell"] = typeof(CmdIASmell);
		clsDict["CmdIASmellTo"] = typeof(CmdIASmellTo);
		
		clsDict["CmdIAStandup"] = typeof(CmdIAStandup);
		clsDict["CmdIAStandupTo"] = typeof(CmdIAStandupTo);
		clsDict["CmdIAPKStandup"] = typeof(CmdIAPKStandup);
		clsDict["CmdIAPKRound"] = typeof(CmdIAPKRound);
		
		clsDict["CmdIAPKFgt"] = typeof(CmdIAPKFgt);
		
		clsDict["CmdIACircle"] = typeof(CmdIACircle);
		clsDict["CmdIACircleTo"] = typeof(CmdIACircleTo);
		
		clsDict["CmdIATakeFood"] = typeof(CmdIATakeFood);
		clsDict["CmdIATakeFoodTo"] = typeof(CmdIATakeFoodTo);
		
		clsDict["CmdIATakeWater"] = typeof(CmdIATakeWater);
		clsDict["CmdIATakeWaterTo"] = typeof(CmdIATakeWaterTo);
		
		clsDict["CmdIAHug"] = typeof(CmdIAHug);
		clsDict["CmdIAHugTo"] = typeof(CmdIAHugTo);
		
		clsDict["CmdIALick"] = typeof(CmdIALick);
		clsDict["CmdIALickTo"] = typeof(CmdIALickTo);
		
		clsDict["CmdIAIntimate"] = typeof(CmdIAIntimate);
		clsDict["CmdIAIntimateTo"] = typeof(CmdIAIntimateTo);
		
		clsDict["CmdIAXXOO"] = typeof(CmdIAXXOO);
		clsDict["CmdIAXXOOTo"] = typeof(CmdIAXXOOTo);
		
		clsDict["CmdIACow"] = typeof(CmdIACow);
		clsDict["CmdIACowTo"] = typeof(CmdIACowTo);

		clsDict["CmdIAFight"] = typeof(CmdIAFight);
		clsDict["CmdIAFightTo"] = typeof(CmdIAFightTo);

		clsDict["CmdIABite"] = typeof(CmdIABite);
		clsDict["CmdIABiteTo"] = typeof(CmdIABiteTo);

		clsDict["CmdAIPaxia"] = typeof(CmdAIPaxia);
		
		clsDict["CmdAIPaxiaLoop"] = typeof(CmdAIPaxiaLoop);
		
		clsDict["CmdBLR"] = typeof(CmdBLR);
		clsDict["CmdLookBackL"] = typeof(CmdLookBackL);
		clsDict["CmdLookBackR"] = typeof(CmdLookBackR);

		clsDict["CmdBackFly"] = typeof(CmdBackFly);
	}

	/// <summary>
	/// Returns null for a name not registered in clsDict; GetCmdBehavCls answers that with
	/// defaultCmdBehav.
	/// </summary>
	private static Type GetType(string clsName)
	{
		if(clsDict.ContainsKey(clsName))
		{
			return clsDict[clsName];
		}
		return null;
	}
}

/*
 * Loads command definitions for each dog type from XML and returns them by command name or by
 * class name. Assigning xml walks each /dog_base/dog node and lowercases its name to use as the
 * type key. Every child node becomes a CmdBaseData stored in both tables, and commands of type "4"
 * also go into that type's startInitDict list in document order. The lookup methods turn a dog's
 * name into its type through its GameData record first, so callers pass one dog's name, not a
 * type.
 */
using System;
using UnityEngine;
using System.Xml;
using System.Collections.Generic;
public class CmdBase 
{
	/// <summary>
	/// The outer key is the lowercased dog type; the inner key is the command name exactly as
	/// written in the XML, matched case-sensitively.
	/// </summary>
	private static Dictionary<string,Dictionary<string,CmdBaseData>> cmdBaseDict = new Dictionary<string, Dictionary<string, CmdBaseData>>();
	//这个用clsName，做唯一标示
	private static Dictionary<string,Dictionary<string,CmdBaseData>> cmdBaseClsNameDict = new Dictionary<string, Dictionary<string, CmdBaseData>>();
	public static Dictionary<string,List<CmdBaseData>> startInitDict = new Dictionary<string, List<CmdBaseData>> ();
	public static string xml {
		set
		{
			XmlElement root = XMLFactory.ParseXML(value);
			//获取所有狗
			XmlNodeList nodeList = XMLFactory.GetNodeList(root,"/dog_base/dog");
			foreach(XmlNode node in nodeList)
			{
				//狗的类型
				string nameStr = XMLFactory.GetAttributeValue(node,"name");
				nameStr = nameStr.ToLower();//强制为小写
				// The tables are created once per type. Repeated dog nodes or later xml
				// assignments merge into the existing commands and overwrite those with equal
				// names.
				if(!cmdBaseDict.ContainsKey(nameStr))
				{
					cmdBaseDict[nameStr] = new Dictionary<string, CmdBaseData>();
					cmdBaseClsNameDict[nameStr] = new Dictionary<string, CmdBaseData>();
				}
				
				// A new list is built for each dog node and assigned at the end, so if a type
				// appears twice, the last node's start list replaces the earlier one.
				List<CmdBaseData> startInitList = new List<CmdBaseData>();
			
				
				foreach(XmlNode cmdNode in node.ChildNodes)
				{
					CmdBaseData cmdBaseData = new CmdBaseData();
					cmdBaseData.Name = XMLFactory.GetAttributeValue(cmdNode,"name");
					cmdBaseData.Type = XMLFactory.GetAttributeValue(cmdNode,"type");
					string breakedTypeStr = XMLFactory.GetAttributeValue(cmdNode,"breaked_type");
					if(!CommonUtils.IsEmpty(breakedTypeStr))
					{
						cmdBaseData.breakedTypes = breakedTypeStr.Split(',');
					}
					string preStr = XMLFactory.GetAttributeValue(cmdNode,"pre");
					if(!CommonUtils.IsEmpty(preStr))
					{
						cmdBaseData.pre = preStr.Split(',');
					}
					string breakedStr = XMLFactory.GetAttributeValue(cmdNode,"breaked");
					if(!CommonUtils.IsEmpty(breakedStr))
					{
						cmdBaseData.breakeds = breakedStr.Split(',');
					}
					string breakedOnlyStr = XMLFactory.GetAttributeValue(cmdNode,"breaked_only");
					if(!CommonUtils.IsEmpty(breakedOnlyStr))
					{
						cmdBaseData.breakedOnly = breakedOnlyStr.Split(',');
					}
					string lvlStr = XMLFactory.GetAttributeValue(cmdNode,"lvl");
					if(!CommonUtils.IsEmpty(lvlStr))
					{
						cmdBaseData.lvl = CommonUtils.ParseInt(lvlStr);
					}
					cmdBaseData.behav = XMLFactory.GetAttributeValue(cmdNode,"behav");
					cmdBaseData.lookAt = CommonUtils.ParseInt(XMLFactory.GetAttributeValue(cmdNode,"lookAt"));
					cmdBaseData.rotate = XMLFactory.GetAttributeValue(cmdNode,"rotate") == "true";
					//判断 是否 需要 去以前状态
					cmdBaseData.gotoPre = XMLFactory.GetAttributeValue(cmdNode,"gotoPre") == "true";
					// Defaults to true: only the exact text "false" turns it off. This differs
					// from rotate and gotoPre, which need exactly "true" to turn on.
					cmdBaseData.sickCanDo = XMLFactory.GetAttributeValue(cmdNode,"sickCanDo") != "false";
				
					cmdBaseData.clsName = XMLFactory.GetAttributeValue(cmdNode,"cls");
					cmdBaseData.MustAI = XMLFactory.GetAttributeValue(cmdNode,"mustAI");
					
					//自动播放的指令集
					string autoNext = XMLFactory.GetAttributeValue (cmdNode, "autoNext");
					if(!CommonUtils.IsEmpty(autoNext))
					{
						cmdBaseData.AutoNexts = autoNext.Split(',');
					}
					
					//layer
					string layerStr = XMLFactory.GetAttributeValue(cmdNode,"layer");
					// An empty layer attribute gives 0.
					if(CommonUtils.IsEmpty(layerStr))
					{
						cmdBaseData.layer = 0;
					}
					else
					{
						cmdBaseData.layer = CommonUtils.ParseInt(layerStr);
					}
					
					//AddMixTf
					cmdBaseData.AddMixTf = XMLFactory.GetAttributeValue(cmdNode,"add_tf");
					
					//OptChild
					cmdBaseData.OptChild = XMLFactory.GetAttributeValue(cmdNode,"opt_child") == "true";
					
					
					//duration
					string durationStr = XMLFactory.GetAttributeValue(cmdNode,"duration");
					if(!CommonUtils.IsEmpty(durationStr))
					{
						// The duration attribute must have two comma parts, min then max; for
						// example, "3,8" gives MinSencond 3 and MaxSencond 8. A single value makes
						// durationStrArr[1] throw.
						string[] durationStrArr = durationStr.Split(',');
						cmdBaseData.MinSencond = CommonUtils.ParseInt(durationStrArr[0]);
						cmdBaseData.MaxSencond = CommonUtils.ParseInt(durationStrArr[1]);
					}
					
					//获取preCmd
					string preCmd = XMLFactory.GetAttributeValue(cmdNode,"preCmd");
					if(!CommonUtils.IsEmpty(preCmd))
					{
						string[] commands = preCmd.Split(',');
						foreach(string comm in commands)
						{
							// Each item must be key:value, the same format as preAnim in
							// BehavBase; an item without a colon throws.
							string[] preCommands = comm.Split(':');
							cmdBaseData.AddPreCmd(preCommands[0],preCommands[1] );
						}
					}
					
					//获取nexts
					string nextStr = XMLFactory.GetAttributeValue(cmdNode,"next");
					if(!CommonUtils.IsEmpty(nextStr))
					{
						cmdBaseData.Nexts = nextStr.Split(',');
					}
					
					//启动指令存储在启动列表中
					if(cmdBaseData.Type == "4")
					{
						startInitList.Add(cmdBaseData);
					}
					//将数据放入字典中
					cmdBaseDict[nameStr][cmdBaseData.Name] = cmdBaseData; 
					if(!CommonUtils.IsEmpty(cmdBaseData.clsName))
					{
						// If two commands of one type share a cls value, the later one owns the
						// class-name entry.
						cmdBaseClsNameDict[nameStr][cmdBaseData.clsName] = cmdBaseData;
					}
						
				}
				
				
				//真正的添加数据
				startInitDict[nameStr] = startInitList;
			}
		}
	}
	
	
	/// <summary>
	/// 根据指令名获取指令基础数据
	/// </summary>
	/// <returns>The cmd base data by cmd name.</returns>
	/// <param name="dogName">Dog name.</param>
	/// <param name="cmdName">Cmd name.</param>
	public static CmdBaseData GetCmdBaseDataByCmdName(string dogName,string cmdName)
	{
		GameData gameData = DataFactory.GetData<GameData>(dogName);
		if(CommonUtils.IsEmpty(gameData.TypeStr))
		{
			return null;
		}
		// Type keys were lowercased when loaded, so the lookup lowercases too; cmdName is matched
		// as given.
		string type = gameData.TypeStr.ToLower();
		if(!cmdBaseDict.ContainsKey(type) || !cmdBaseDict[type].ContainsKey(cmdName))
		{
			return null;
		}
		return cmdBaseDict[type][cmdName];
	}
	

	/// <summary>
	/// 根据类名获取指令基础数据
	/// </summary>
	/// <returns>The cmd base data by cls name.</returns>
	/// <param name="dogName">Dog name.</param>
	/// <param name="clsName">Cls name.</param>
	public static CmdBaseData GetCmdBaseDataByClsName(string dogName,string clsName)
	{
		GameData gameData = DataFactory.GetData<GameData>(dogName);
		if(CommonUtils.IsEmpty(gameData.TypeStr))
		{
			return null;
		}
		string type = gameData.TypeStr.ToLower();
		if(!cmdBaseClsNameDict.ContainsKey(type) || !cmdBaseClsNameDict[type].ContainsKey(clsName))
		{
			return null;
		}
		return cmdBaseClsNameDict[type][clsName];
	}
	
}

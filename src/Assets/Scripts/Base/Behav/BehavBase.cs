/*
 * Loads behaviour (animation) definitions from XML into static tables and returns them by name.
 * Assigning the xml property parses each /behav_base/behav node into a BehavBaseData and stores it
 * by name. Entries with a level above 1 are also stored by level, and their description is
 * replaced by localized text when one exists for that level. The tables are never cleared, so a
 * later assignment overwrites entries with the same name or level and keeps all others.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class BehavBase
{
	// 互动(cmd_ia)动画名，同 BehavBaseConst.BEHAV_BASE_IA_*
	public const string cmd_ia_circle = "cmd_ia_circle", cmd_ia_circle_loop = "cmd_ia_circle_loop", cmd_ia_end = "cmd_ia_end", cmd_ia_end_to_stand = "cmd_ia_end_to_stand",
		cmd_ia_hello_bark = "cmd_ia_hello_bark", cmd_ia_intimate = "cmd_ia_intimate", cmd_ia_intimate_start = "cmd_ia_intimate_start", cmd_ia_lick = "cmd_ia_lick",
		cmd_ia_lick_loop = "cmd_ia_lick_loop", cmd_ia_lick_start = "cmd_ia_lick_start", cmd_ia_pk_standup = "cmd_ia_pk_standup", cmd_ia_smell = "cmd_ia_smell",
		cmd_ia_smell_loop = "cmd_ia_smell_loop", cmd_ia_smell_start = "cmd_ia_smell_start", cmd_ia_smell_to_loop = "cmd_ia_smell_to_loop", cmd_ia_standup = "cmd_ia_standup",
		cmd_ia_standup_loop = "cmd_ia_standup_loop", cmd_ia_standup_to = "cmd_ia_standup_to", cmd_ia_take_food = "cmd_ia_take_food", cmd_ia_take_water = "cmd_ia_take_water";

	/// <summary>
	/// 动画列表
	/// </summary>
	private static Dictionary<string,BehavBaseData> behavBaseDict = new Dictionary<string, BehavBaseData>();
	/// <summary>
	/// 动画等级字典
	/// </summary>
	public static Dictionary<int,BehavBaseData> lvlBehavDict = new Dictionary<int, BehavBaseData>();

	/// <summary>
	/// Localized descriptions keyed by level. They are refilled at the start of every xml
	/// assignment, so the text comes from LocalLang at load time. Levels with no entry here keep
	/// their des attribute.
	/// </summary>
	private static Dictionary<int, string> BEHAV_DES_DICT = new Dictionary<int, string>();

	/// <summary>
	/// Write-only: all parsing happens in the setter. Assign the data before using GetBehavBaseData
	/// or lvlBehavDict.
	/// </summary>
	public static string xml 
	{
		set
		{
			BEHAV_DES_DICT[9] = LocalLang.CommConst.STR_BEHAV_DES_HELLO_LICK;
			BEHAV_DES_DICT[10] = LocalLang.CommConst.STR_BEHAV_DES_SIT_LICK;
			BEHAV_DES_DICT[11] = LocalLang.CommConst.STR_BEHAV_DES_SIT_SHAKEHAND;
			BEHAV_DES_DICT[13] = LocalLang.CommConst.STR_BEHAV_DES_HOWL;
			BEHAV_DES_DICT[14] = LocalLang.CommConst.STR_BEHAV_DES_I_CIRCLE_STAND;
			BEHAV_DES_DICT[15] = LocalLang.CommConst.STR_BEHAV_DES_SIT_TOUCH;
			BEHAV_DES_DICT[17] = LocalLang.CommConst.STR_BEHAV_DES_I_CIRCLE_STANDUP;
			BEHAV_DES_DICT[18] = LocalLang.CommConst.STR_BEHAV_DES_GETDOWN_TOUCH;
			BEHAV_DES_DICT[19] = LocalLang.CommConst.STR_BEHAV_DES_I_CIRCLE_FGT;

			System.Xml.XmlElement root = XMLFactory.ParseXML(value);
			//获取所有behav
			System.Xml.XmlNodeList nodeList = XMLFactory.GetNodeList(root,"/behav_base/behav");
			foreach(System.Xml.XmlNode node in nodeList)
			{
				BehavBaseData behavBaseData = new BehavBaseData();
				behavBaseData.Name = XMLFactory.GetAttributeValue(node,"name");
				behavBaseData.Anim = XMLFactory.GetAttributeValue(node,"anim");
				behavBaseData.Lvl = CommonUtils.ParseInt(XMLFactory.GetAttributeValue(node,"lvl"));
				behavBaseData.Img = XMLFactory.GetAttributeValue(node,"img");
				behavBaseData.Des = XMLFactory.GetAttributeValue(node,"des");
				//心情值
				string mindStateStr = XMLFactory.GetAttributeValue(node,"mind_state");
				if(!CommonUtils.IsEmpty(mindStateStr))
				{
					// A comma list of integers; for example, "1,3" gives MindStates {1, 3}. When
					// the attribute is empty, MindStates stays null.
					string [] mindStates = mindStateStr.Split(',');
					int len = mindStates.Length;
					behavBaseData.MindStates = new int[len];
					for(int i = 0; i < len; i ++)
					{
						behavBaseData.MindStates[i] = CommonUtils.ParseInt(mindStates[i]);
					}
				}
				// 是否需要转身
				behavBaseData.Rotate = XMLFactory.GetAttributeValue(node,"rotate") == "true";
				// 判断 是否 需要 去以前状态
				behavBaseData.GotoPre = XMLFactory.GetAttributeValue(node,"gotoPre") == "true";
				// 当前状态
				behavBaseData.PNow = XMLFactory.GetAttributeValue(node,"p_now");
				// next
				string nextStr = XMLFactory.GetAttributeValue(node,"next");
				if(!CommonUtils.IsEmpty(nextStr))
				{
					// The raw list is kept here; BehavBaseData.Next chooses one item each time it
					// is read.
					behavBaseData.Nexts = nextStr.Split(',');
				}
				// wrapMode
				behavBaseData.WrapMode = GetWrapMode(XMLFactory.GetAttributeValue(node,"wrapMode"));
		
				//fadeIn的预动画
				string preAnimStr = XMLFactory.GetAttributeValue(node,"preAnim");
				if(!CommonUtils.IsEmpty(preAnimStr))
				{
					string[] preAnims = preAnimStr.Split(',');
					foreach(string partStr in preAnims)
					{
						// Each comma item must have the form anim:preAnim; an item without a colon
						// makes preAnimArr[1] throw. For example, "walk:stand" maps walk to stand
						// through AddPreAnim.
						string[] preAnimArr = partStr.Split(':');
						behavBaseData.AddPreAnim(preAnimArr[0],preAnimArr[1]);
					}
				}
				//添加动画
				behavBaseDict[behavBaseData.Name] = behavBaseData;
				
				//有等级的动作都要记住
				if(behavBaseData.Lvl > 1)
				{
					// Only levels above 1 get here. A level listed in BEHAV_DES_DICT (9, 10, 11,
					// 13, 14, 15, 17, 18 or 19) swaps the XML des for the localized text.
					if(BEHAV_DES_DICT.ContainsKey(behavBaseData.Lvl))
					{
						behavBaseData.Des = BEHAV_DES_DICT[behavBaseData.Lvl];
					}

					// There is one entry per level, so when two behavs share a level, the later
					// node in the XML wins.
					lvlBehavDict[behavBaseData.Lvl] = behavBaseData;
				}
			}

		}
	}
            




	/// <summary>
	/// 获取播放模式
	/// </summary>
	/// <returns>The wrap mode.</returns>
	/// <param name="wrapMode">Wrap mode.</param>
	private static WrapMode GetWrapMode(string wrapMode)
	{
		// Loop is the default for an empty attribute and also the result for any text that matches
		// no case below.
		WrapMode mode = WrapMode.Loop;
		if(CommonUtils.IsEmpty(wrapMode))
		{
			return mode;
		}
		// Matching ignores case through ToLower; for example, "PingPong" becomes "pingpong" and
		// maps to WrapMode.PingPong.
		switch(wrapMode.ToLower())
		{
		case "loop":
			mode = WrapMode.Loop;
			break;
		case "once":
			mode = WrapMode.Once;
			break;
		case "pingpong":
			mode = WrapMode.PingPong;
			break;
		case "clamp":
			mode = WrapMode.Clamp;
			break;
		case "clampforever":
			mode = WrapMode.ClampForever;
			break;
		}
		return mode;
	}
	
	
	/// <summary>
	/// 获取动画基础数据
	/// </summary>
	/// <returns>The behav base data.</returns>
	/// <param name="name">Name.</param>
	public static BehavBaseData GetBehavBaseData(string name)
	{
		//名字存在时返回对应动画，否则返回默认动画
		if(!CommonUtils.IsEmpty(name) && behavBaseDict.ContainsKey(name))
		{
			return behavBaseDict[name];
		}
		// Used for an empty or unknown name. The loaded XML must define a behav named bark, or
		// this indexer throws KeyNotFoundException.
		return behavBaseDict["bark"];
	}
}

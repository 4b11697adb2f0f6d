/*
 * Static fields hold values shared by every data class, and isSnowing is derived from weather.
 * Instances offer only the virtual Init hook, which is empty here, for subclasses.
 */
using System;

/// <summary>
/// DataFactory 管理的数据基类。静态部分是握手时服务器下发的全局数据（服务器时间、天气、活动时间等）。
/// </summary>
public class BaseData
{
	public static string nowServerTime;					// 服务器时间（文本）
	/// <summary>
	/// Holds the local time until a server value is assigned.
	/// </summary>
	public static DateTime nowServerDateTime = DateTime.Now;	// 服务器时间
	public static string curRootVer;					// 当前资源根版本
	public static int weather;							// 天气 MsgCmdData.WEATHER_*
	public static bool showWorldMsg;					// 是否显示世界消息

	public static int actView;							// 活动是否开放
	public static string actStartTime;
	public static string actEndTime;
	public static int actSpringView;					// 春节活动是否开放
	public static string actSpringStartTime;
	public static string actSpringEndTime;
	public static string actLimitStartTime;				// 限时活动
	public static string actLimitEndTime;
	public static string saleStartTime;					// 打折时间
	public static string saleEndTime;

	public static bool isSnowing
	{
		get { return weather == ProtocolConstants.MsgCmdData.WEATHER_SNOWING; }
	}

	/// <summary>
	/// DataFactory 新建数据时以其键调用
	/// </summary>
	public virtual void Init(string key)
	{
	}
}

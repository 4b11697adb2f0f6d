/// <summary>
/// 宝宝系统（m = "bb"）的请求，命令同 ProtocolConstants.BabyAttrName.CMD_*
/// </summary>
public class BabyMng
{
	public static void SendMsg(string cmd, params object[] paramVals)
	{
		GameUtils.SendMsg(ProtocolConstants.BabyAttrName.MSG_VAL, cmd, paramVals);
	}
}

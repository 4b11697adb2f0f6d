/*
 * Declares an empty CmdBehavBase subclass and a record of boolean command-state flags that Init
 * resets.
 */
using UnityEngine;
//这里存储CommandBehavior里onUpdate and onStart 返回的数据
public class CmdBackFly : CmdBehavBase
{

}
public class CmdRetState : BaseData
{
	public bool update;
	public bool preStart;
	public bool start;
	public bool endStart;
	public bool end;
	public bool stop;
	public bool doFlag;
	public bool addFlag;
	public bool setAITime;
	/// <summary>
	/// Sets all nine flags back to false, so no value from an earlier use carries over.
	/// </summary>
	public override void Init (string key)
	{
		update = false;
		preStart = false;
		start = false;
		endStart = false;
		
		end = false;
		stop = false;
		doFlag = false;
		
		addFlag = false;
		setAITime = false;
	}
}

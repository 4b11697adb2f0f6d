/// <summary>
/// 小游戏 对应的action
/// </summary>
public class LittleGameAction:AbstractBaseAction
{
	public LittleGameAction ()
	{

	}
	
	/// <summary>
	/// Routes a success by the sent "game_type": "3" goes to FresbeeMgr and "4" to BigStomachDog;
	/// other types get only the base handling.
	/// </summary>
	public override void  DoSuccess (JSONObject json)
	{
		base.DoSuccess (json);
		string type = json.GetSend<string>("game_type");
		switch(type){
			case "3":
				FresbeeMgr.i.DealGameMsg(json);
				break;		
			
			case "4": 
			BigStomachDog.i.DealGameMsg(json);
				break;
			
			default:
				break;
		}
	}

	/// <summary>
	/// On failure only type "3" is forwarded, and FresbeeMgr gets the same DealGameMsg call it gets
	/// on success.
	/// </summary>
	public override void  DoFail (JSONObject json)
	{
		base.DoFail (json);
		string type = json.GetSend<string>("game_type");
		switch(type){
			case "3":
				FresbeeMgr.i.DealGameMsg(json);
				break;
		
			case "4": 
				break;
			
			default:
				break;
		}
	}


}

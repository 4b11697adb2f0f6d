/// <summary>
/// Routes a task reply by its received "rm" code to success or failure handling, and on success
/// acts on the command that was sent.
/// </summary>
public class TaskAction: AbstractBaseAction {

	public const int ModifyDress = TaskManager.TARGET_TYPE_PUT_ON_WEAPON;	// 任务事件：穿上装备

	public TaskAction(){}

	public override void DoProcess(JSONObject respData){
        if(respData == null){
            return;
        }
        // Only "0" counts as success; every other value goes to TaskFail.
        string returnCode = respData.GetRecd<string>("rm"); 
        switch(returnCode){
        case "0":
            TaskSuccess(respData);
                break;
		default: TaskFail(respData);
			break;
		}
	}

    private void TaskFail(JSONObject respData){}

    private void TaskSuccess(JSONObject respData){
        // The command is read from the sent request, not the reply; "2" and unlisted commands fall
        // through with no effect.
        string flag = respData.GetSend<string>("cmd");
        switch(flag){
        case "1":TaskManager.TaskDataRec(respData);
                GiftManager.i.OnRoom();
                MsgManager.Instance.SendMsg(DataFactory.MyUserId, 5, "1");
		         break;
            case "2":break;
            case "3":TaskManager.TaskCommit(respData);break;
        }
    }

}

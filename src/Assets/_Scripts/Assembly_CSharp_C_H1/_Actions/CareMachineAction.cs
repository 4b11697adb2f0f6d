/// <summary>
/// Runs the base handling, then forwards the reply to CareRobotMgr: DealGameRS on success,
/// DealFailRS on failure.
/// </summary>
public class CareMachineAction : AbstractBaseAction
{
    public CareMachineAction()
    {
    }

    public override void DoSuccess(JSONObject json)
    {
        base.DoSuccess(json);
        CareRobotMgr.i.DealGameRS(json);
    }

    public override void DoFail(JSONObject json)
    {
        base.DoFail(json);
        CareRobotMgr.i.DealFailRS(json);
    }
}

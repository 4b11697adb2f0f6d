/// <summary>
/// Family shop manager; it has only an empty constructor and no state.
/// </summary>
public class FamilyShopMgr
{
    public FamilyShopMgr()
    {

    }
}

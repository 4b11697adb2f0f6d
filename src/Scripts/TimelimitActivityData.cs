/// <summary>
/// Holds one activity tier from XML: recharge threshold, reward item and count, and bones.
/// </summary>
public class TimelimitActivityData
{
    public int id;
    public int val;
    public string itemId;
    public int itemNum;
    public int boneNum;
    public string limitDate;
}

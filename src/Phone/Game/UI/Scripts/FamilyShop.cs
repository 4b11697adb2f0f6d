/// <summary>
/// Plain data holder carrying a single integer level.
/// </summary>
public class FamilyShopInfo
{
    public int level;
}

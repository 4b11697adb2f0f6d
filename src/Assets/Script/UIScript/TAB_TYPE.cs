// Tab of CatInfo: the cat itself, its friends, its servants (xiaodi).
public enum TAB_TYPE
{
    TAB_TYPE_SELF,
    TAB_TYPE_FRIEND,
    TAB_TYPE_XIAODI
}

// How NewsUI.FreshNews refreshes its list (the number of new messages on top): battle records are refreshed in place.
public enum NewsUIFreshType
{
	TYPE_RECD = 0
}

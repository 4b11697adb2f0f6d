// Side of a GUI element on which its tip is shown (MsgRecvr.tipDir): down, left, right.
public enum Dir
{
    D,
    L,
    R
}

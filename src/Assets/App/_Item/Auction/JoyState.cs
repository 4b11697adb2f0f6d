/// <summary>
/// 心情状态，值与 GameData.STATE_GOOD/COMM/BAD 对应
/// </summary>
public enum JoyState
{
    joyous = 1,
    normal = 2,
    sad = 3,
}

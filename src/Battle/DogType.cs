/// <summary>
/// 狗狗在队伍中的身份（GameData.type）
/// </summary>
public class DogType
{
	public const int Servant = 3;	// 小弟，同 TeamInfo.TeamType.Servant
}

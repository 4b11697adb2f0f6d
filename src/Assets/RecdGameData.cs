// 战报中一方成员的初始数据：血量、宠物数据、站位
public class RecdGameData
{
    /// <summary>
    /// A participant's starting HP, game data and stand position. BattleRecd seeds its running HP
    /// table from HP.
    /// </summary>
    public int HP;
    public GameData gameData;
    public StandPos standPos;

    public RecdGameData(int hp, GameData gameData, StandPos standPos)
    {
        HP = hp;
        this.gameData = gameData;
        this.standPos = standPos;
    }
}

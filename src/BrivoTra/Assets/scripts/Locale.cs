/// <summary>
/// 当前所在的场景
/// </summary>
public enum Locale
{
    None,
    Prep,       // 领养
    Room,       // 房间
    Yard,       // 庭院
    Park,       // 公园
    Game,       // 小游戏
    Sport,      // 赛跑
    Buty,       // 美容街
    PVP,        // 对战
    TowerOutSide,   // 魔塔外
    AuctionStreet,  // 拍卖街
    AuctionHouse,   // 拍卖行
}

/// <summary>
/// 登录界面的步骤
/// </summary>
public enum LoginStep
{
    None,
    Entry,  // 选择登录或新用户
    Login,  // 账号登录
    Reg,    // 注册
    Nick,   // 取昵称
    Gain,   // 领取新手奖励
}

/// <summary>
/// Ranking entry: user id, nickname, rank, vote count, entry id.
/// </summary>
public class BeautyPHBItem
{
    public string m_strUserID;

    public int m_nUserOrder;//排名

    public string m_strUserNickName;

    public int m_nTicketCount;//投票数

    public int m_nApplyID;//参赛ID

}

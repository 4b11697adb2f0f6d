/*
 * Plain data holders for activity configuration: each activity owns a list of award tiers, and
 * each tier maps reward keys to amounts.
 */
using System.Collections.Generic;

public class ActivityItem
{
    public int m_id;
    public string m_introduction;
    public List<ActivityAward> m_awardLis;
    public int m_valid;

    public ActivityItem()
    {
        m_awardLis = new List<ActivityAward>();
    }
}


public class ActivityAward
{
    public int m_id;
    public int m_requireVal;
    public Dictionary<string, int> m_awardDic;

    public ActivityAward()
    {
        m_awardDic = new Dictionary<string, int>();
    }
}

/*
 * Pairs a simulated finish time with a lane index, sorting by ascending time.
 */
using System;
public class TimeRank : IComparable<TimeRank>
{
    public float time;
    public int rank;
    public int CompareTo(TimeRank o)
    {
        return time.CompareTo(o.time);
    }
}

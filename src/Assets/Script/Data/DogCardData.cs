/*
 * Works out a card's expiry status by comparing its expire date with the user's login time; an
 * empty expire string makes all three properties true.
 */
using System;

public class DogCardData : BaseData
{
    public String itemId;
    public String expire;   // 有效期

    public DogCardData() { }

    public bool isExpire
    { get { return CommonUtils.IsEmpty(expire) || CommonUtils.DateParse(expire).Subtract(DataFactory.MyUserData.LoginTime).TotalSeconds < 0; } }

    /// <summary>
    /// True only once expiry lies more than three days before login, e.g. four days earlier gives
    /// -4 days.
    /// </summary>
    public bool isExpire3Days
    { get { return CommonUtils.IsEmpty(expire) || CommonUtils.DateParse(expire).Subtract(DataFactory.MyUserData.LoginTime).TotalDays < -3; } }

    public bool isForever
    { get { return CommonUtils.IsEmpty(expire) || CommonUtils.DateParse(expire).Subtract(DataFactory.MyUserData.LoginTime).TotalDays > 100; } }

}

/*
 * Serializable record of one family; device_store and device_shop hold '|'-separated values that
 * FDeviceMgrMsg turns into per-level entries.
 */
using System;

[Serializable]
public class FamilyInfo
{
    public int f_id;
    public string f_name;
    public int f_level;
    public int f_num;
    public int f_money;
    public string f_leaderId;
    public string f_leaderName;
    public string f_declare;
    public string f_bulletin;
    public int f_fix;
    public int f_storage_lv;
    public int f_shop_lv;
    public string device_store;
    public string device_shop;
    public string expire_time;

    public string headURL;//家族图标
    public int imgVer = 0;

    public int f_pangming = -1;
}

/*
 * Builds two lists of DeviceInfo from the player's family record and keeps them in a lazily
 * created singleton: device_store goes under key 0 and device_shop under key 1. The first read of
 * i runs Init, which reads FamilyMgr.i at that moment. The lists therefore reflect whatever
 * self_familyInfo held then. GC drops the instance, so the next read rebuilds both lists from the
 * current record.
 */
using UnityEngine;
using System.Collections.Generic;

public class FDeviceMgrMsg
{
    private static FDeviceMgrMsg _i;
    public Dictionary<int, List<DeviceInfo>> fdeviceMsgDic;

    public static FDeviceMgrMsg i
    {
        get
        {
            if (_i == null)
            {
                _i = new FDeviceMgrMsg();
                _i.Init();
            }
            return _i;
        }
    }

    /// <summary>
    /// Each string is split on '|', and the segment at index n becomes level n+1. For example,
    /// "3|7" gives levels 1 and 2 with juanxian 3 and 7, and levels 3 to 5 are then padded with 0.
    /// A null family record or an empty string yields five entries that are all zero.
    /// </summary>
    public void Init()
    {
        fdeviceMsgDic = new Dictionary<int, List<DeviceInfo>>();
       
        List<DeviceInfo> l_deviceInfo = new List<DeviceInfo>();

            if (FamilyMgr.i.self_familyInfo == null || string.IsNullOrEmpty(FamilyMgr.i.self_familyInfo.device_store))
            {
                for (int i = 0; i < 5; i++)
                {
                    DeviceInfo info = new DeviceInfo();
                    info.lv = i + 1;
                    info.juanxian = 0;
                    l_deviceInfo.Add(info);
                }
            }
            else
            {
                l_deviceInfo.Clear();
                string[] deviceStore = FamilyMgr.i.self_familyInfo.device_store.Split(new char[] { '|' });
                // Every segment is kept, so more than five segments give a list longer than five.
                // An empty segment between two bars still takes a level and shifts every level
                // after it.
                for (int i = 0; i < deviceStore.Length; i++)
                {
                    DeviceInfo info = new DeviceInfo();
                    info.lv = i + 1;
                    info.juanxian = CommonUtils.ParseInt(deviceStore[i]);
                    l_deviceInfo.Add(info);
                }

                if (l_deviceInfo.Count < 5)
                {
                    int count = l_deviceInfo.Count;
                    for (int i = count; i < 5; i++)
                    {
                        DeviceInfo info = new DeviceInfo();
                        info.lv = i + 1;
                        info.juanxian = 0;
                        l_deviceInfo.Add(info);
                    }
                }
            }

        fdeviceMsgDic[0] = l_deviceInfo;

        l_deviceInfo = new List<DeviceInfo>();
        if (FamilyMgr.i.self_familyInfo == null || string.IsNullOrEmpty(FamilyMgr.i.self_familyInfo.device_shop))
        {
            for (int i = 0; i < 5; i++)
            {
                DeviceInfo info = new DeviceInfo();
                info.lv = i + 1;
                info.juanxian = 0;
                l_deviceInfo.Add(info);
            }

        }
        else
        {
            l_deviceInfo.Clear();
            string[] deviceShop = FamilyMgr.i.self_familyInfo.device_shop.Split(new char[] { '|' });
            for (int i = 0; i < deviceShop.Length; i++)
            {
                DeviceInfo info = new DeviceInfo();
                info.lv = i + 1;
                info.juanxian = CommonUtils.ParseInt(deviceShop[i]);
                l_deviceInfo.Add(info);
            }

            if (l_deviceInfo.Count < 5)
            {
                int count = l_deviceInfo.Count;
                for (int i = count; i < 5; i++)
                {
                    DeviceInfo info = new DeviceInfo();
                    info.lv = i + 1;
                    info.juanxian = 0;
                    l_deviceInfo.Add(info);
                }
            }
        }
        fdeviceMsgDic[1] = l_deviceInfo;
    }

    public static void GC()
    {
        _i = null;
    }
}

public class DeviceInfo
{
    public int lv;
    public int juanxian;
}

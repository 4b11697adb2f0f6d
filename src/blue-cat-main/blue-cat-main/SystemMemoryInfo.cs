/*
 * Reads an underscore-separated memory string from Native.i.GetMemInfo, logs it, and converts
 * fields 0 and 2 from bytes to whole megabytes as the available and total figures. It then derives
 * a used percentage. For "2097152_0_8388608", available is 2, total is 8, and the load is 100 * (8
 * - 2) / 8 = 75.
 */
using System;
using UnityEngine;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices;

public class SystemMemoryInfo
{
    private static SystemMemoryInfo _i;
    public SystemMemoryInfo()
    {
    }

    public static SystemMemoryInfo i
    {
        get
        {
            if (_i == null)
            {
                _i = new SystemMemoryInfo();
            }
            return _i;
        }
    }

    public MEMORY_INFO_MB GetMemoryInfo()
    {
        MEMORY_INFO meminfo = new MEMORY_INFO();
        MEMORY_INFO_MB mbInfo = new MEMORY_INFO_MB();
        string tempStr = Native.i.GetMemInfo();

        Debug.Log(tempStr);

        string[] temps = tempStr.Split('_');

        // Field 1 is not read. The float quotient is truncated by the cast to uint, so 1.9 MB
        // becomes 1.
        mbInfo.dwAvailPhys = (uint)(CommonUtils.ParseFloat(temps[0]) / 1048576.0f);
        mbInfo.dwTotalPhys = (uint)(CommonUtils.ParseFloat(temps[2]) / 1048576.0f);
        // Integer division truncates, so available 3 and total 8 give 100 * 5 / 8 = 62.
        mbInfo.dwMemoryLoad =
            (uint)(100UL * (mbInfo.dwTotalPhys - mbInfo.dwAvailPhys) / mbInfo.dwTotalPhys);
        return mbInfo;
    }
}

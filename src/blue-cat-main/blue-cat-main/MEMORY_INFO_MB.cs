/*
 * Sequential layout keeps the three fields in declared order for native interop.
 */
using System.Runtime.InteropServices;

// 系统内存状态：可用、总量（MB）和占用百分比
[StructLayout(LayoutKind.Sequential)]
public struct MEMORY_INFO_MB
{
    public uint dwMemoryLoad;
    public uint dwTotalPhys;
    public uint dwAvailPhys;
}

using System.Runtime.InteropServices;

// 系统内存状态的原始值；SystemMemoryInfo 直接从原生层的 "可用_阈值_总量" 换算出 MEMORY_INFO_MB
[StructLayout(LayoutKind.Sequential)]
public struct MEMORY_INFO
{
}

/// <summary>
/// 日志: 调试版才输出普通日志和警告
/// </summary>
public class Debug
{
    /// <summary>
    /// Defaults to false, so Log and LogWarning print nothing until it is set. LogError always
    /// prints.
    /// </summary>
    public static bool isDebugBuild;

    public static void Log(object msg)
    {
        if (isDebugBuild) UnityEngine.Debug.Log(msg);
    }

    public static void LogWarning(object msg)
    {
        if (isDebugBuild) UnityEngine.Debug.LogWarning(msg);
    }

    public static void LogError(object msg)
    {
        UnityEngine.Debug.LogError(msg);
    }
}

/*
 * Appends timestamped engine log lines to a file under Native.i.rwPath. The writer opens lazily on
 * the first write and flushes after each line. Exit closes it, and a later write opens it again in
 * append mode.
 */
using System;
using System.IO;
using UnityEngine;

// 设备上的日志文件 rwPath/log.yxlog：Native.isLog 时 Global.HandleLog 把引擎日志写进来
public class Debuger {
    private static StreamWriter writer;

    public static void WriteLog(LogType type, string log) {
        if (writer == null) {
            Directory.CreateDirectory(Native.i.rwPath);
            writer = new StreamWriter(Native.i.rwPath + "log.yxlog", true);
        }
        writer.WriteLine("[" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "][" + type + "] " + log);
        writer.Flush();
    }

    // 退出时关闭日志文件
    public static void Exit() {
        if (writer != null) {
            writer.Close();
            writer = null;
        }
    }
}

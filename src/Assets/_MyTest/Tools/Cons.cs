using UnityEngine;

/// <summary>
/// 界面坐标常量：设计尺寸 960 x 640，实际像素按屏幕缩放（Tool 的 GUI 几何用）
/// </summary>
public class Cons
{
    public const bool VERSION_BEFORE_UNITY_4 = true;    // Unity 3.5

    public const int gameWidth = 960;                   // 设计宽
    public const int gameHeight = 640;                  // 设计高
    public const int hGameH = gameWidth / 2;            // 设计宽的一半
    public const int hGameV = gameHeight / 2;           // 设计高的一半

    public static float hPer { get { return Screen.width / (float)gameWidth; } }      // 横向缩放
    public static float vPer { get { return Screen.height / (float)gameHeight; } }    // 纵向缩放
    public static float hScrnH { get { return Screen.width / 2f; } }           // 屏幕宽的一半
    public static float hScrnV { get { return Screen.height / 2f; } }          // 屏幕高的一半

    public static float moveH { get { return 10f * hPer; } }    // 横向拖动超过它才算移动
    public static float moveV { get { return 10f * vPer; } }    // 纵向拖动超过它才算移动
}

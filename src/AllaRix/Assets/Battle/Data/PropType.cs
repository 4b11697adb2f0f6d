/// <summary>
/// 對於速度更新的定義
/// </summary>
public class PropType
{
    /// <summary>
    /// 对象id
    /// </summary>
    public string name;
    /// <summary>
    /// 底盘運動位置數值，是否是以長度條走方式計算
    /// (true 距離 = 速度 × 時間，速度變化以加速度計算)
    /// （false 距離 = 底盘百分比距離 × 底盘總距離,速度變化以百分比計算）
    /// </summary>
    public bool isFit;
    /// <summary>
    /// 底盘運動的偏移量
    /// </summary>
    public float offset;
    /// <summary>
    /// 底盘運動的長度
    /// </summary>
    public float range;
    /// <summary>
    /// 底盘適值，為過渡運算使用
    /// </summary>
    public float fit;
    public float speedP;//not fit using
    public float speedD;//not fit using
    public float speedV;//not fit using
    /// <summary>
    /// 底盘速度值集合的長度條属性不常改變
    /// </summary>
    public float[] speedLs;
    /// <summary>
    /// 底盘速度值集合的百分比属性不常改變
    /// </summary>
    public float[] speedDs;
    /// <summary>
    /// 底盘速度值集合的時間属性不常改變
    /// </summary>
    public float[] speedTs;
}

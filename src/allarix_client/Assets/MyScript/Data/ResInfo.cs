/// <summary>
/// 每个资源的描述
/// </summary>
public class ResInfo
{
    /// <summary>
    /// All fields default to null, zero or false until a caller assigns them.
    /// </summary>
    public string name;
    public string type;
    public string path;
    public int ver;
    public float h;
    public float v;
    public bool isPow2;
    public bool isAlpha;
}

/// <summary>
/// Plain data holder for a Name, BehavBase string and Speed, each a get/set property over a private
/// field with no checks.
/// </summary>
public class AnimBaseData
{
    private string name;
    private string behavBase;
    private float speed;
    #region get set
    public string Name
    {
        get { return name; }
        set { name = value; }
    }

    public string BehavBase
    {
        get { return behavBase; }
        set { behavBase = value; }
    }

    public float Speed
    {
        get { return speed; }
        set { speed = value; }
    }
    #endregion
}

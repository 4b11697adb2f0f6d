/// <summary>
/// Plain data holder for one entry read from XML, with no behaviour of its own.
/// </summary>
public class InterXMLData {
    // xml
    public int type;
    public int id;
    public int[] vals;
    public string cmd;
    public int lvl;
    public int power;
    public bool disable;
}

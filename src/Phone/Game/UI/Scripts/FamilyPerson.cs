/*
 * Serializable record of one family member; imgVer starts at 1, where FamilyInfo's starts at 0.
 */
using System;

[Serializable]
public class FamilyPerson
{
    public int f_id;
    public string f_name;
    public string t_userid;
    public string t_name;
    public int t_lv;
    public int t_juanxian;
    public int t_post;
    public bool t_lineState;

    public string headURL;
    public int imgVer = 1;
}

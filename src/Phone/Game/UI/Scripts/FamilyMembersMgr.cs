/*
 * Lazily created singleton that holds family members in two maps keyed 105 and 106, each mapping a
 * string key to a FamilyPerson. currentListDic has matching lists, and a time map starts empty.
 * officialSize and applyingSize count the 105 and 106 maps. GC drops the instance, so the next
 * access starts empty.
 */
using UnityEngine;
using System.Collections.Generic;

public class FamilyMembersMgr
{
    private static FamilyMembersMgr _i;
    public Dictionary<int, Dictionary<string, FamilyPerson>> fmembersDic;
    public Dictionary<int, List<FamilyPerson>> currentListDic;
    public Dictionary<int, System.DateTime> fmemLastTimeDic;

    public static FamilyMembersMgr i
    {
        get
        {
            if (_i == null)
            {
                _i = new FamilyMembersMgr();
                _i.Init();
            }
            return _i;
        }
    }

    public int officialSize
    {
        // Only keys 105 and 106 are seeded by Init, so any other key would throw here.
        get { return fmembersDic[105].Count; }

    }
    public int applyingSize
    {
        get { return fmembersDic[106].Count; }

    }

    private void Init()
    {
        fmembersDic = new Dictionary<int, Dictionary<string, FamilyPerson>>();
        fmembersDic.Add(105, new Dictionary<string, FamilyPerson>());
        fmembersDic.Add(106, new Dictionary<string, FamilyPerson>());

        currentListDic = new Dictionary<int, List<FamilyPerson>>();
        currentListDic.Add(106, new List<FamilyPerson>());
        currentListDic.Add(105, new List<FamilyPerson>());
        fmemLastTimeDic = new Dictionary<int, System.DateTime>();
    }

    public static void GC()
    {
        _i = null;
    }
}

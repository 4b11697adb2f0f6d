/*
 * Lazily created singleton holding the player's own family and member record, plus family search
 * caches keyed by an index string. Init seeds the caches for DEFAULT_INDEX, a single space, with
 * not-ended and a count of 0. It also maps levels 1 to 5 onto 150, 210, 280, 360 and 450, whose
 * steps grow by 10 each level (60, 70, 80, 90).
 */
using UnityEngine;
using System.Collections.Generic;
using System;
public class FamilyMgr
{

    private static FamilyMgr _i;

    public FamilyInfo self_familyInfo;
    public FamilyPerson selfInfo;
    public Dictionary<string, List<FamilyInfo>> familiesDic;
    public Dictionary<string, bool> familiesEndDic;
    public Dictionary<string, int> familiesCountDic;
    public Dictionary<int, int> familyFixDic;
    public const string DEFAULT_INDEX = " ";

    public static FamilyMgr i
   {
       get
       {
           if (_i == null)
           {
               _i = new FamilyMgr();
               _i.Init();
           }
           return _i;
       }
   }

    private void Init()
   {
        familiesDic = new Dictionary<string, List<FamilyInfo>>();
        familiesEndDic = new Dictionary<string, bool>();
        familiesCountDic = new Dictionary<string, int>();
        s_index = FamilyMgr.DEFAULT_INDEX;
        familiesEndDic[s_index] = false;
        familiesCountDic[s_index] = 0;

        familyFixDic = new Dictionary<int, int>();
        familyFixDic.Add(1, 150);
        familyFixDic.Add(2, 210);
        familyFixDic.Add(3, 280);
        familyFixDic.Add(4, 360);
        familyFixDic.Add(5, 450);
    }

    public static void GC()
    {
        _i = null;
    }

    //搜索时首字母缓存
    public string s_index = FamilyMgr.DEFAULT_INDEX;


}

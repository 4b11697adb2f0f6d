/*
 * Holds the fixed cost tables for upgrading the family, its storage and its shop, built in code
 * the first time the lazy singleton is read. The outer key picks the table (0 family, 1 shop, 2
 * storage) and the inner key is the target level from 1 to 5, so looking up the current level + 1
 * gives the cost of the next upgrade. GC drops the instance so that the next access builds the
 * tables again.
 */
using UnityEngine;
using System.Collections.Generic;

public class FUpgradeMgr {

    static FUpgradeMgr _i;


    //公会:0, 商店:1, 仓库:2
    public Dictionary<int, Dictionary<int, UpdateData>> updateMsgDic;

    public static FUpgradeMgr i
    {
        get
        {
            if (_i == null)
            {
                _i = new FUpgradeMgr();
                _i.Init();
            }
            return _i;
        }
    }

    void Init()
    {
        SetUpdateDic();
    }


    /// <summary>
    /// Replaces the whole table before the three fill methods run. Each of them uses
    /// Dictionary.Add, so calling one again without this reset throws ArgumentException on its
    /// duplicate outer key.
    /// </summary>
    public void SetUpdateDic()
    {
        updateMsgDic = new Dictionary<int, Dictionary<int, UpdateData>>();
        
        SetFamilyUpdate();
        SetStorageUpdate();
        SetShoppingUpdate();
    }

    /// <summary>
    /// Level 1 costs 0, and each later level adds 5000 money and 5 to numLimit; for example, key 3
    /// holds money 10000 and numLimit 40.
    /// </summary>
    public void SetFamilyUpdate()
    {
        Dictionary<int, UpdateData> familyDic = new Dictionary<int, UpdateData>();

        UpdateData lv1 = new UpdateData();
        lv1.lv = 1;
        lv1.money = 0;
        lv1.numLimit = 30;

        familyDic.Add(1, lv1);

        UpdateData lv2 = new UpdateData();
        lv2.lv = 2;
        lv2.money = 5000;
        lv2.numLimit = 35;

        familyDic.Add(2, lv2);

        UpdateData lv3 = new UpdateData();
        lv3.lv = 3;
        lv3.money = 10000;
        lv3.numLimit = 40;

        familyDic.Add(3, lv3);

        UpdateData lv4 = new UpdateData();
        lv4.lv = 4;
        lv4.money = 15000;
        lv4.numLimit = 45;

        familyDic.Add(4, lv4);

        UpdateData lv5 = new UpdateData();
        lv5.lv = 5;
        lv5.money = 20000;
        lv5.numLimit = 50;

        familyDic.Add(5, lv5);

        updateMsgDic.Add(0, familyDic);
    }

    /// <summary>
    /// Storage costs rise by 3000 per level; numLimit is left at its default 0 here and in the shop
    /// table.
    /// </summary>
    public void SetStorageUpdate()
    {
        Dictionary<int, UpdateData> storageDic = new Dictionary<int, UpdateData>();

        UpdateData lv1 = new UpdateData();
        lv1.lv = 1;
        lv1.money = 0;


        storageDic.Add(1, lv1);

        UpdateData lv2 = new UpdateData();
        lv2.lv = 2;
        lv2.money = 3000;


        storageDic.Add(2, lv2);

        UpdateData lv3 = new UpdateData();
        lv3.lv = 3;
        lv3.money = 6000;


        storageDic.Add(3, lv3);

        UpdateData lv4 = new UpdateData();
        lv4.lv = 4;
        lv4.money = 9000;


        storageDic.Add(4, lv4);

        UpdateData lv5 = new UpdateData();
        lv5.lv = 5;
        lv5.money = 12000;

        storageDic.Add(5, lv5);

        updateMsgDic.Add(2 , storageDic);
    }

    /// <summary>
    /// Same costs as storage, stored under outer key 1.
    /// </summary>
    public void SetShoppingUpdate()
    {
        Dictionary<int, UpdateData> shopDic = new Dictionary<int, UpdateData>();

        UpdateData lv1 = new UpdateData();
        lv1.lv = 1;
        lv1.money = 0;


        shopDic.Add(1, lv1);

        UpdateData lv2 = new UpdateData();
        lv2.lv = 2;
        lv2.money = 3000;


        shopDic.Add(2, lv2);

        UpdateData lv3 = new UpdateData();
        lv3.lv = 3;
        lv3.money = 6000;


        shopDic.Add(3, lv3);

        UpdateData lv4 = new UpdateData();
        lv4.lv = 4;
        lv4.money = 9000;


        shopDic.Add(4, lv4);

        UpdateData lv5 = new UpdateData();
        lv5.lv = 5;
        lv5.money = 12000;

        shopDic.Add(5, lv5);

        updateMsgDic.Add(1, shopDic);
    }

    public static void GC()
    {
        _i = null;
    }
}

/// <summary>
/// One row of a cost table: the target level, the money required and numLimit, which only the
/// family table sets.
/// </summary>
public class UpdateData
{
    public int lv;
    public int money;
    public int numLimit;
}

/*
 * Caches the player's dogs by layer for the kennel screen and sends layer changes back to the
 * server. The singleton wraps the user's dogLayerDic: layers 1 and 2 are floors, 100 is storage,
 * and 200 is sent only for a family store. It derives a view that merges floors 1 and 2, records
 * each dog's layer at Init in dogStoreDic, and counts care dogs per layer. StorageItem moves dogs
 * between the lists, SetOriginalLayer undoes those moves from dogStoreDic, and SendMsg sends the
 * current lists.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

/// <summary>
/// 狗仓数据缓存与处理
/// </summary>
public class StorageMgr
{
    /// <summary>
    /// 单例
    /// </summary>
    private static StorageMgr _i;
    /// <summary>
    /// First access creates the instance and runs Init, so DataFactory.MyUserData must already hold
    /// its dog layers.
    /// </summary>
    public static StorageMgr i
    {
        get
        {
            if(_i == null)
            {
                _i = new StorageMgr();
                _i.Init();
            }
            return _i;
        }
    }

    private StorageMgr()
    {
    }

    /// <summary>
    /// The floor currently shown, 1 or 2; StorageItem reads it to pick buttons and target lists.
    /// </summary>
    public int floor = 1;

    public Dictionary<int,List<GameData>> fDogListDic;//第一二层给客户端显示成了都在1楼，所以才有的这个。

    public Dictionary<int,List<GameData>> storageDic;

    /// <summary>
    /// Maps dogId to layer as of the last Init; SetOriginalLayer restores layers from it.
    /// </summary>
    public Dictionary<int,int> dogStoreDic;

    public Dictionary<int,int> fStorageMaxDogs = new Dictionary<int, int>()
    {
        {1,1},
        {2,2},
        {3,3},
        {4,4},
        {5,5},
    };

    /// <summary>
    /// 每层样子的上限
    /// </summary>
    public Dictionary<int,int> storageMaxDogs = new Dictionary<int, int>()
    {
        {1,Constants.MAX_FIRST_FLOOR_DOG_CNT},
        {2,Constants.MAX_SEC_FLOOR_DOG_CNT},
        {200,0}
    };

    /// <summary>
    /// 每楼层照顾中的人数
    /// </summary>
    public Dictionary<int, int> careDogFloorDic;

    /// <summary>
    /// storageDic is the same dictionary object as dogLayerDic, not a copy, so moves made through
    /// it change the user data directly; Add on dogStoreDic throws if a dogId is listed on two
    /// layers.
    /// </summary>
    public void Init()
    {
        //一层和网上改成了一层
        storageDic = DataFactory.MyUserData.dogLayerDic;

        SetCareDogFloor();

        //所以这里也加了一个字典
        fDogListDic = new Dictionary<int, List<GameData>>();
        SetFamilyDic();

        //这个字典用来存储楼层状态的。方便在给服务器发送数据的时候用
        dogStoreDic = new Dictionary<int, int>();
        foreach (int key in storageDic.Keys)
        {
            foreach (GameData data in storageDic[key])
            {
                dogStoreDic.Add(data.dogId,data.store);
            }
        }
        
    }

    public void SetCareDogFloor()
    {
        //照顾中的状态发生了改变，所以这里每次都重新算
        careDogFloorDic = new Dictionary<int, int>();
        
        careDogFloorDic[1] = 0;
        careDogFloorDic[2] = 0;
        careDogFloorDic[100] = 0;

        foreach (string key in DataFactory.MyUserData.careDogDict.Keys)
        {
            // Each care dog raises the counter for its store; a store other than 1, 2 or 100 has
            // no counter, and the indexer throws.
            careDogFloorDic[DataFactory.MyUserData.careDogDict[key].store]++;
        }
    }

    /// <summary>
    /// 重新设置facmily字典
    /// </summary>
    public void SetFamilyDic()
    {
        // The lists are cleared in place rather than replaced, so code already holding
        // fDogListDic[0] or [1] sees the new contents.
        if(!fDogListDic.ContainsKey(0))
        {
            fDogListDic.Add(0,new List<GameData>());
        }
        else if(fDogListDic[0].Count!=0)
        {
            fDogListDic[0].Clear();
        }


        if(!fDogListDic.ContainsKey(1))
        {
            fDogListDic.Add(1,new List<GameData>());
        }
        else if(fDogListDic[1].Count!=0)
        {
            fDogListDic[1].Clear();
        }

        // Layer 100 goes into neither display list.
        foreach (int key in storageDic.Keys)
        {
            if(key == 1 || key == 2)
            {
                fDogListDic[0].AddRange(storageDic[key]);
            }
            else if (key == 200)
            {
                fDogListDic[1].AddRange(storageDic[key]);
            }
        }

    }
    
    /// <summary>
    /// Puts every dog back on its Init layer. Store values are restored before the lists are
    /// cleared, since after clearing the loop would find no dogs; SetDogLayer then rebuilds the
    /// lists and SetFamilyDic refreshes the merged view. A dog added after Init has no dogStoreDic
    /// entry, and the lookup throws.
    /// </summary>
    public void SetOriginalLayer()
    {
        //发送px(保存数据)之前，所有狗的层数回归到原始状态
        foreach(int key in i.storageDic.Keys)
        {
            for(int j = 0; j<i.storageDic[key].Count; j++)
            {
                GameData d = i.storageDic[key][j];
                d.store = i.dogStoreDic[d.dogId];
            }
        }

        //这个时候清空楼层。
        if(i.storageDic.ContainsKey(1))
        {
            i.storageDic[1].Clear();
        }
        if(i.storageDic.ContainsKey(2))
        {
            i.storageDic[2].Clear();
        }
        if(i.storageDic.ContainsKey(100))
        {
            i.storageDic[100].Clear();
        }
        if(i.storageDic.ContainsKey(200))
        {
            i.storageDic[200].Clear();
        }

        //根据原来的数据重新布置楼层
        DataFactory.MyUserData.SetDogLayer();

        //设置楼层的时候修改了层数，所以要重新tolistlayer
        SetFamilyDic();

    }
    
    /// <summary>
    /// 把各楼层的狗发送给服务器保存
    /// </summary>
    public void SendMsg(bool isFamilyStore)
    {
        string cat1 = string.Empty;
        string cat2 = string.Empty;
        string cat3 = string.Empty;
        string cat5 = string.Empty;

        // Each layer becomes its dog ids joined by '|': dogs 12 and 34 on floor 1 give "12|34",
        // and an empty layer stays an empty string.
        foreach (int key in i.storageDic.Keys)
        {
            foreach (GameData d in i.storageDic[key])
            {
                switch (key)
                {
                    case 1:
                        if(string.IsNullOrEmpty(cat1))
                            cat1 += d.dogId;
                        else
                            cat1 = cat1 + "|" + d.dogId;
                        break;
                    case 2:
                        if(string.IsNullOrEmpty(cat2))
                            cat2 += d.dogId;
                        else
                            cat2 = cat2 + "|" + d.dogId;
                        break;
                    case 100:
                        if(string.IsNullOrEmpty(cat3))
                            cat3 += d.dogId;
                        else
                            cat3 = cat3 + "|" + d.dogId;
                        break;
                    case 200:
                        if (isFamilyStore)
                        {
                            if(string.IsNullOrEmpty(cat5))
                                cat5 += d.dogId;
                            else
                                cat5 = cat5 + "|" + d.dogId;

                        }
                        break;
                }
            }
        }


        // All four keys are sent, even when their values are empty.
        Hashtable ht = new Hashtable();
        ht.Add(1,cat1);
        ht.Add(2,cat2);
        ht.Add(100,cat3);
        ht.Add(200, cat5);

        GameUtils.SendMsg("d","19","store", JSONObject.ToString(ht));
    }

    public void ParseGetStore(JSONObject json)
    {
        if (json == null)
            return;
        
        // Here "dd" is read as a table whose values are the dog records; ParseAllDog reads the
        // same key as a list.
        Hashtable dogsData = json.GetRecd<Hashtable>("dd");
        if (dogsData != null) 
        {
            foreach (Hashtable sUser in dogsData.Values)
            {
                UserDataAction.AddDogData(DataFactory.MyUserData, sUser);
            }
        }

        // Init runs after the dogs are added, so the layer maps and care counts include them.
        Init();

        // Set only here, so CilckStorage sends the request again on each click until a reply has
        // been parsed.
        hasRequest = true;

        StorageUI.OpenUI();

    }


    public void ParseAllDog(JSONObject json)
    {
        Debug.Log("=======================ParseAllDog");
        if (json == null)
            return;
        
        ArrayList dogsData = json.GetRecd<ArrayList>("dd");
        if (dogsData != null) 
        {
            foreach (Hashtable sUser in dogsData)
            {
                UserDataAction.AddDogData(DataFactory.MyUserData, sUser);
            }
        }

        //删除狗对象
        DogMgr.i.GcAllMyDog();
        //清空序列
        DogMgr.i.BldIAllDog();
    }



    bool hasRequest;

    /// <summary>
    /// 点击狗仓
    /// </summary>
    public void CilckStorage()
    {
        if(hasRequest)
        {
            StorageUI.OpenUI();
            return;
        }

        //第一次请求拉取数据
        GameUtils.SendMsg("d","20","store",100,"client_flag","200");
    }

    /// <summary>
    /// Clearing the instance makes the next access build a new one and run Init against the current
    /// user data.
    /// </summary>
    public static void LogoutGC() {
        _i = null;
    }
}

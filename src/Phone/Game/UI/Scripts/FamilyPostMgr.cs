/*
 * Lazily created singleton holding family permission data. authoryDic maps bit flags 1 through 128
 * to their labels, and familyAuthoryList copies them as FamilyAuthory entries. postAuthoryDic
 * gives each post id from 100 to 105 a name and a combined flag mask. Init builds these in a fixed
 * order and clears isGetFromNet. GC drops the instance, so the next access rebuilds the defaults.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 堂主职权
/// </summary>
public class FamilyPostAuthory
{
    /// <summary>
    /// 堂主 101
    /// </summary>
    public int postId;

    /// <summary>
    /// 堂主
    /// </summary>
    public string postName;

    /// <summary>
    /// 次权限 
    /// </summary>
    public int authory;
}

public class FamilyAuthory
{
    public string name;
    public int id;
    public bool isHave;
}

public class FamilyPostMgr
{
    private static FamilyPostMgr _i;
    public Dictionary<int, string> authoryDic;
    public Dictionary<int, FamilyPostAuthory> postAuthoryDic;
    public List<FamilyAuthory> familyAuthoryList;

    public static FamilyPostMgr i
    {
        get 
        {
            if (_i == null)
            {
                _i = new FamilyPostMgr();
                _i.Init();
            }
            return _i;
        }
    }

    private void Init()
    {
        SetAuthoryDic();

        // Must follow SetAuthoryDic, because the list is built by iterating authoryDic.
        SetFamilyAuthoryList();

        SetDefaultPostAuthoryDic();

        isGetFromNet = false;
    }

    private void SetFamilyAuthoryList()
    {
        familyAuthoryList = new List<FamilyAuthory>();
        foreach (KeyValuePair<int, string> authory in authoryDic)
        {
            // Every entry starts with isHave false, and its id and name come straight from the
            // authoryDic pair.
            FamilyAuthory fi = new FamilyAuthory();
            fi.id = authory.Key;
            fi.name = authory.Value;
            fi.isHave = false;
            if (fi.id != 105)
            {
                familyAuthoryList.Add(fi);
            }
        }
    }

    /// <summary>
    /// Keys are distinct powers of two, so several can combine in one authory mask; for example, 2
    /// + 8 = 10 selects just those two entries.
    /// </summary>
    private void SetAuthoryDic()
    {
        authoryDic = new Dictionary<int, string>();
        authoryDic.Add(1, LocalLang.FAMILY_UPDOWN_POST);
        authoryDic.Add(2, LocalLang.FAMILY_RECRUIT);
        authoryDic.Add(4, LocalLang.FAMILY_DEL_MEMBER);
        authoryDic.Add(8, LocalLang.FAMILY_DECLARATION);
        authoryDic.Add(16, LocalLang.FAMILY_GONGGAO);
        authoryDic.Add(32, LocalLang.FAMILY_UPLVL_TAG);
        authoryDic.Add(64, LocalLang.FAMILY_PIC_MGR);
        authoryDic.Add(128, LocalLang.FAMILY_SHESHI_MGR);
    }

    private void SetDefaultPostAuthoryDic()
    {      
        postAuthoryDic = new Dictionary<int, FamilyPostAuthory>();
        FamilyPostAuthory fi = new FamilyPostAuthory();
        fi.postId = 100;
        fi.postName = LocalLang.FAMILY_POST_LEADER;
        // 255 is 1 + 2 + 4 + ... + 128, which covers every flag in authoryDic; the other posts
        // start at 0, which covers none.
        fi.authory = 255;
        postAuthoryDic.Add(fi.postId, fi);

        fi = new FamilyPostAuthory();
        fi.postId = 101;
        fi.postName = LocalLang.FAMILY_POST_FU_LEADER;
        fi.authory = 0;
        postAuthoryDic.Add(fi.postId, fi);

        fi = new FamilyPostAuthory();
        fi.postId = 102;
        fi.postName = LocalLang.FAMILY_POST_1_MEM;
        fi.authory = 0;
        postAuthoryDic.Add(fi.postId, fi);

        fi = new FamilyPostAuthory();
        fi.postId = 103;
        fi.postName = LocalLang.FAMILY_POST_2_MEM;
        fi.authory = 0;
        postAuthoryDic.Add(fi.postId, fi);

        fi = new FamilyPostAuthory();
        fi.postId = 104;
        fi.postName = LocalLang.FAMILY_POST_3_MEM;
        fi.authory = 0;
        postAuthoryDic.Add(fi.postId, fi);

        fi = new FamilyPostAuthory();
        fi.postId = 105;
        fi.postName = LocalLang.FAMILY_POST_O_MEM;
        fi.authory = 0;
        postAuthoryDic.Add(fi.postId, fi);       
    }
   
    public static void GC()
    {
        _i = null;
    }

    //如果网络已获取当前堂权限，则不再重新获取
    public bool isGetFromNet;
}

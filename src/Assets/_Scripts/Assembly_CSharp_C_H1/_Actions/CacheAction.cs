/*
 * Applies the reply to a cache upload. Experience entries in "dd" go through ExpAction.ExpDo, and
 * bag entries in "bd" go to TaskManager.CommitAddBagData. The listed cache keys are then deleted
 * whether or not either key was present.
 */
using System.Collections;

/// <summary>
///  放到后台的缓存
/// </summary>
public class CacheAction : AbstractBaseAction
{
    public CacheAction ()
    {
    }

    public override void DoSuccess (JSONObject json)
    {
        base.DoSuccess (json);

        if (json.RecdHasKey ("dd")) {
            ArrayList zr = json.GetRecd<ArrayList> ("dd");
            foreach (Hashtable z in zr) {
                int di = CommonUtils.GetVal<int> (z, "di");
                int lv = CommonUtils.GetVal<int> (z, "lv");
                int v = CommonUtils.GetVal<int> (z, "v");
                // An entry is skipped if dogDict is null or the entry's "di" is not one of the
                // user's dogs.
                if (DataFactory.MyUserData.dogDict == null || !DataFactory.MyUserData.dogDict.ContainsKey (di)) {
                    continue;
                }
                ExpAction.ExpDo (di, lv, v);
            }
        }

        if (json.RecdHasKey ("bd")) {
            ArrayList bz = json.GetRecd<ArrayList> ("bd");
            TaskManager.CommitAddBagData(bz);
        }

        CacheMng.i.DelVal ("upda");
        CacheMng.m.DelVal ("md");
        CacheMng.i.DelVal ("d");
        CacheMng.i.DelVal ("bd_pos");
        CacheMng.i.DelVal ("bd_del");
        CacheMng.i.DelVal ("dd");
        CacheMng.i.DelVal ("td");
    }
}

/*
 * Init resets the shared segment counter and fills the first segment. Each Upd clears this unit's
 * props, then places every prop from SportMgr whose midH falls before this segment's end, offset
 * from the segment's start. The counter is static, so all units share one sequence.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 一段赛道(长 Sport.unitH): 两段交替接在狗的前方, 每段摆着落在这一段里的道具
/// </summary>
public class SportUnit : MonoBehaviour
{
    //下一段赛道的序号
    private static int nextIdx;
    private List<PropGroup> groups = new List<PropGroup>();

    //比赛开始: 从第一段铺起
    public void Init()
    {
        nextIdx = 0;
        Upd();
    }

    //接到前方: 摆上下一段的道具
    public void Upd()
    {
        Gc();
        float minH = nextIdx * Sport.i.unitH;
        float maxH = minH + Sport.i.unitH;
        ++nextIdx;
        while (true)
        {
            PropData data = SportMgr.i.GetProp();
            // The first prop past this segment is left for the next call, because PassProp runs
            // only after a prop is placed.
            if (data == null || data.midH >= maxH) { break; }
            PropGroup group = Sport.i.BldPropGroup(data.type.name, this, data.midH - minH);
            group.Init(data);
            groups.Add(group);
            SportMgr.i.PassProp();
        }
    }

    //看台上的观众换上随机的贴图
    public void Dress()
    {
        // Only children whose names start with "viewer" and have a renderer get a random texture,
        // and only when textures exist.
        for (int _i = 0; _i < transform.childCount; _i++)
        {
            Transform child = transform.GetChild(_i);
            if (child.name.StartsWith("viewer") && child.renderer != null && Sport.i.viewerTts.Count > 0)
            { child.renderer.material.mainTexture = Sport.i.viewerTts[Tool.Rdm(Sport.i.viewerTts.Count)]; }
        }
    }

    public void Gc()
    {
        foreach (PropGroup group in groups)
        {
            if (group != null) { Tool.Destroy(group.gameObject); }
        }
        groups.Clear();
    }
}

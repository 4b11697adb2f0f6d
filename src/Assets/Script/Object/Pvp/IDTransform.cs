/*
 * Pairs a combatant's CatID with its model Transform, storing both references unchanged.
 */
using UnityEngine;

// 战斗场景中的一个参与者：CatID 与它的模型
public class IDTransform
{
    public CatID id;
    public Transform tf;

    public IDTransform(CatID id, Transform tf)
    {
        this.id = id;
        this.tf = tf;
    }
}

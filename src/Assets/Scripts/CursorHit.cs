/*
 * Each LateUpdate, after animation has posed the bones, turns the dog's head toward the held item,
 * or toward the active camera when the command asks to look at the user. Otherwise the animated
 * pose is left alone.
 */
using UnityEngine;

/// <summary>
/// 狗狗的头看向用户手上拿着的道具, 或在指令要求时看向用户(镜头)
/// </summary>
public class CursorHit : MonoBehaviour
{
    //狗已进入场景, 开始看
    public bool isGo;
    //用户手上拿着道具
    public bool handSomething;
    //手上道具的位置
    public Vector3 itemPos;

    private Transform head;

    public void LateUpdate()
    {
        if (!isGo)
        {
            return;
        }
        Vector3 target;
        if (handSomething)
        {
            target = itemPos;
        }
        else if (DataFactory.GetData<CmdData>(name).LookAt != 0)
        {
            target = Global.i.actCamera.position;
        }
        else
        {
            return;
        }
        if (head == null)
        {
            head = transform.Find("Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 Neck/Bip01 Head");
        }
        if (head == null || target == head.position)
        {
            return;
        }
        // A Slerp factor of 0.5 covers half the remaining angle every frame.
        head.rotation = Quaternion.Slerp(head.rotation, Quaternion.LookRotation(target - head.position), 0.5f);
    }
}

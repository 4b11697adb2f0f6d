using UnityEngine;

// Put on the "BattleName" text over a cat that has a battle nickname: keeps the name turned to the active camera.
public class BattleNameControl : MonoBehaviour
{
    void LateUpdate()
    {
        if (Global.i != null && Global.i.actCamera != null)
        {
            transform.rotation = Global.i.actCamera.rotation;
        }
    }
}

/*
 * Forwards drops and clicks on this panel to BattleBagUI.i, skipping both when it is null; a click
 * also closes tips first.
 */
using UnityEngine;

public class BattleDownPanelScript : MonoBehaviour
{
    void OnDrop()
    {
        if (BattleBagUI.i != null)
        {
            BattleBagUI.i.OnDrop();
        }
    }
    void OnClick()
    {
        if (BattleBagUI.i != null)
        {
            BattleBagUI.i.OnCloseTipsEvent();
            BattleBagUI.i.OnDrop();
        }
    }
}

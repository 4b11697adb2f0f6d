/*
 * Forwards NGUI drop and click events on the bag's lower panel to BattleBagUI; a click closes the
 * tips and then runs the same drop handler.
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
        BattleBagUI.i.OnCloseTipsEvent();
        if (BattleBagUI.i != null)
        {
            BattleBagUI.i.OnDrop();
        }
    }
}

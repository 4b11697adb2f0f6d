using UnityEngine;

// A "-power" mark that UserUi shows when power is spent: it rises for a moment and is then destroyed.
public class PowerGUI
{
    private const float LIFE = 1.2f;     // seconds on screen
    private const float RISE = 60f;      // design pixels risen per second

    public GUITexture guiPowerBg;
    public GUITexture guiPowerNum;
    private float startTime = Time.time;

    public bool Visible
    {
        get { return guiPowerBg != null && guiPowerBg.gameObject.active; }
        set { Tool.ActComp(value, guiPowerBg, guiPowerNum); }
    }

    // Moves the mark one frame up; false once it is gone.
    public bool ChgPos()
    {
        if (guiPowerBg == null || Time.time - startTime > LIFE)
        {
            Tool.Destroy(guiPowerBg, guiPowerNum);
            return false;
        }
        float dv = RISE * Time.deltaTime;
        Tool.GuiEDeltaV(guiPowerBg, dv);
        Tool.GuiEDeltaV(guiPowerNum, dv);
        return true;
    }
}

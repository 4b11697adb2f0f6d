/*
 * Shows one row's level and juanxian values from its DeviceInfo record, picks one of two
 * background sprites by index, and shows or hides an input widget to mark selection. Start applies
 * the shared font and material to the three text components. InitUI must run after data and index
 * are set, and every call leaves the row unselected.
 */
using UnityEngine;

public class FDItemEvent : MonoBehaviour {

    private int lv;
    private int juanXian;

    public YxInput yx_input;

    public TextMesh txt_lv;
    public TextMesh txt_juanxian;

    public DeviceInfo data;

    public UISprite bg;

    [HideInInspector]
    public int index = 0;

    // Use this for initialization
    void Start()
    {
        InitFont();
    }

    public void InitFont()
    {
        yx_input.label.font = Global.i.nFont;
        yx_input.label.renderer.material = Global.i.nFontMat;
        txt_lv.font = Global.i.nFont;
        txt_lv.renderer.material = Global.i.nFontMat;
        txt_juanxian.font = Global.i.nFont;
        txt_juanxian.renderer.material = Global.i.nFontMat;
    }

    public void InitUI()
    {
        txt_lv.text = data.lv.ToString();
        txt_juanxian.text = data.juanxian.ToString();
        // Only indexes 0 and 1 pick a sprite; any other index leaves the current background
        // unchanged.
        if (index == 0)
        {
            bg.spriteName = "itembg";
        }
        else if (index == 1)
        {
            bg.spriteName = "itembg2";
        }

        Selected(false);
    }

    public void Selected(bool isSelelcted)
    {
        NGUITools.SetActive(yx_input.gameObject, isSelelcted);
    }
}

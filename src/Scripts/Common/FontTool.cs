/*
 * Builds GUIText labels with the project's fonts, materials and colors. Each public overload fills
 * in defaults and forwards until it reaches the GetGUIText overload that takes a name. That
 * overload creates the label under a parent through Tool.BldGuiTx, then lets InitFontAndColor
 * choose the font, material and size. The suffix letters name the anchor: CC is middle centre, CL
 * middle left, CR middle right, TC upper centre and TL upper left. Overloads that take no color
 * get the orange content color, and the Btn family gets the button font and button color.
 */
using UnityEngine;

public class FontTool
{
    public FontTool()
    {

    }
    // 白色文字
    public static GUIText GetGUITextWhiteMatCC(Component parant)
    {
        return GetGUITextWhiteMatCC(parant, null);
    }
    public static GUIText GetGUITextWhiteMatCC(Component parant, string text)
    {
        return GetGUITextWhiteMatCC(parant, 0, 0, text);
    }
    public static GUIText GetGUITextWhiteMatCC(Component parant, float x, float y)
    {
        return GetGUITextWhiteMatCC(parant, x, y, null);
    }
    /// <summary>
    /// x and y go straight to Tool.BldGuiTx. The overloads without a position use 0, 0, and those
    /// without text pass null, which leaves the label's text unset.
    /// </summary>
    public static GUIText GetGUITextWhiteMatCC(Component parant, float x, float y, string text)
    {
        return GetGUIText(parant, CustomColor.COLOR_WHITE, TextAnchor.MiddleCenter, x, y, text);
    }

    /// <summary>
    /// The layer is applied after the label is built. LayerMask converts to its integer value and
    /// gameObject.layer takes a layer index, so the mask's value must be that index.
    /// </summary>
    public static GUIText GetGUITextWhiteMatCR(Component parant, float x, float y, string text, LayerMask layer)
    {
        GUIText retVal = GetGUIText(parant, CustomColor.COLOR_WHITE, TextAnchor.MiddleRight, x, y, text);
        retVal.gameObject.layer = layer;
        return retVal;
    }

    /// <summary>
    /// Same as the positioned CR overload at 0, 0 with no text.
    /// </summary>
    public static GUIText GetGUITextWhiteMatCR(Component parant, LayerMask layer)
    {
        GUIText retVal = GetGUIText(parant, CustomColor.COLOR_WHITE, TextAnchor.MiddleRight, 0, 0, null);
        retVal.gameObject.layer = layer;
        return retVal;
    }

    public static GUIText GetGUITextWhiteMatCL(Component parant, float x, float y, string text)
    {
        return GetGUIText(parant, CustomColor.COLOR_WHITE, TextAnchor.MiddleLeft, x, y, text);
    }

    public static GUIText GetGUITextWhiteMatCL(Component parant, float x, float y)
    {
        return GetGUITextWhiteMatCL(parant, x, y, null);
    }




    // 灰色文本，如购买金币确认对话框那种颜色
    public static GUIText GetGUITextGrayMatCC(Component parant, string text)
    {
        return GetGUITextGrayMatCC(parant, 0, 0, text);
    }

    /// <summary>
    /// Gray labels keep the content font and only switch to the gray material.
    /// </summary>
    public static GUIText GetGUITextGrayMatCC(Component parant, float x, float y, string text)
    {
        return GetGUIText(parant, CustomColor.COLOR_GRAY, TextAnchor.MiddleCenter, x, y, text);
    }






    // 橘黄色文本，如品质剩余时间那种颜色
    public static GUIText GetGUITextCC(Component parant, string text)
    {
        return GetGUITextCC(parant, 0, 0, text);
    }

    public static GUIText GetGUITextCC(Component parant)
    {
        return GetGUITextCC(parant, null);
    }

    public static GUIText GetGUITextCC(Component parant, float x, float y, LayerMask layer)
    {
        // Orange, middle-centre and without text; the layer is set afterwards.
        GUIText retVal = GetGUITextCC(parant, x, y);
        retVal.gameObject.layer = layer;
        return retVal;
    }

    public static GUIText GetGUITextCC(Component parant, float x, float y, string text)
    {
        return GetGUIText(parant, TextAnchor.MiddleCenter, x, y, text);
    }

    public static GUIText GetGUITextCC(Component parant, float x, float y)
    {
        return GetGUITextCC(parant, x, y, null);
    }

    public static GUIText GetGUITextCL(Component parant, float x, float y)
    {
        return GetGUITextCL(parant, x, y, null);
    }

    public static GUIText GetGUITextCL(Component parant, float x, float y, string text)
    {
        return GetGUIText(parant, TextAnchor.MiddleLeft, x, y, text);
    }

    public static GUIText GetGUITextTC(Component parant, float x, float y, string text)
    {
        return GetGUIText(parant, TextAnchor.UpperCenter, x, y, text);
    }

    public static GUIText GetGUITextTC(Component parant, float x, float y)
    {
        return GetGUIText(parant, TextAnchor.UpperCenter, x, y, null);
    }

    public static GUIText GetGUITextTC(Component parant, string text)
    {
        return GetGUITextTC(parant, 0, 0, text);
    }

    public static GUIText GetGUITextTC(Component parant)
    {
        return GetGUITextTC(parant, null);
    }

    public static GUIText GetGUITextTL(Component parant, float x, float y, string text)
    {
        return GetGUIText(parant, TextAnchor.UpperLeft, x, y, text);
    }


    //========================================================================================
    public static GUIText GetGUIText(Component parant, TextAnchor anchor, float x, float y, string text)
    {
        // Anchor-only entry point; the color defaults to COLOR_ORG through GetGUITextOrgMat.
        return GetGUITextOrgMat(parant, anchor, x, y, text);
    }
    // 橘黄色，默认
    public static GUIText GetGUITextOrgMat(Component parent, TextAnchor anchor, float x, float y, string text)
    {
        return GetGUIText(parent, CustomColor.COLOR_ORG, anchor, x, y, text);
    }

    public static GUIText GetGUIText(Component parent, Color fontMat, TextAnchor anchor, float x, float y, string text)
    {
        // Overloads that take a color but no font use FontType.CONTENT; only the Btn family
        // switches to FontType.BTN.
        return GetGUIText(parent, FontType.CONTENT, fontMat, anchor, x, y, text);
    }
    public static GUIText GetGUIText(Component parent, Color fontMat, TextAnchor anchor, float x, float y)
    {
        return GetGUIText(parent, FontType.CONTENT, fontMat, anchor, x, y, null);
    }

    // 按钮文本用gui 字符串
    public static GUIText GetGuiBtnTextCC(Component parant, string text)
    {
        return GetGuiBtnTextCC(parant, 0, 0, text);
    }
    public static GUIText GetGuiBtnTextCC(Component parant, float x, float y, string text)
    {
        return GetGUIBtnText(parant, TextAnchor.MiddleCenter, x, y, text);
    }

    public static GUIText GetGUIBtnText(Component parant, TextAnchor anchor, float x, float y, string text)
    {
        // Button labels combine COLOR_BTN with the button font.
        return GetGUITextBtnMat(parant, anchor, x, y, text);
    }
    public static GUIText GetGUITextBtnMat(Component parent, TextAnchor anchor, float x, float y, string text)
    {
        return GetGUIBtnText(parent, CustomColor.COLOR_BTN, anchor, x, y, text);
    }

    public static GUIText GetGUIBtnText(Component parent, Color fontMat, TextAnchor anchor, float x, float y, string text)
    {
        return GetGUIText(parent, FontType.BTN, fontMat, anchor, x, y, text);
    }
	
	// 扩展接口
	public static GUIText GetGUIText(Component parent, string name, FontType font, Color fontMat, TextAnchor anchor, float x, float y, string text)
	{
		// When a name is given it replaces the created object's name. Font and color are applied
		// before the anchor and text are set.
		GUIText retVal = null;

		retVal = Tool.BldGuiTx(x, y, parent);
		if (name != null)
		{
			retVal.name = name;
		}
        InitFontAndColor(retVal, font, fontMat);

        retVal.anchor = anchor;
        if (text != null)
        {
            retVal.text = text;
        }
        return retVal;
	}
	
	// 原接口
    public static GUIText GetGUIText(Component parent, FontType font, Color fontMat, TextAnchor anchor, float x, float y, string text)
    {
        // Same as the builder above, but the object is not renamed.
        return GetGUIText(parent, null, font, fontMat, anchor, x, y, text);
    }




    //初始化字体和字体色
    private static void InitFontAndColor(GUIText retVal, FontType fontType, Color colorType)
    {
        // BTN selects btnFont, and CONTENT or any other type selects Global.i.font.
        Font font = Global.i.font;
        switch (fontType)
        {
            case FontType.BTN:
                font = Global.i.btnFont;
                break;
            case FontType.CONTENT:
                font = Global.i.font;
                break;
            default:
                break;
        }

        // The material is picked by comparing the color with the CustomColor constants, with the
        // orange material as fallback. The requested color is then written to that material, so an
        // unlisted color still tints the orange material.
        Material material = Global.i.fontOrgMat;
        if (colorType == CustomColor.COLOR_ORG)
        {
            material = Global.i.fontOrgMat;
        }
        else if (colorType == CustomColor.COLOR_BTN)
        {
            material = Global.i.btnMat;
        }
        else if (colorType == CustomColor.COLOR_GRAY)
        {
            material = Global.i.fontGrayMat;
        }
        else if (colorType == CustomColor.COLOR_WHITE)
        {
            material = Global.i.fontWhiteMat;
        }

        retVal.font = font;
        retVal.material = material;
        retVal.material.color = colorType;

        // 设置字体大小
        if (!Cons.VERSION_BEFORE_UNITY_4)
        {
            switch (fontType)
            {
                case FontType.BTN:
                    retVal.fontSize = Native.i.fontSize_btn;
                    break;
                case FontType.CONTENT:
                    retVal.fontSize = Native.i.fontSize_default;
                    break;
                default:
                    break;
            }
        }
    }
}

/// <summary>
/// FontTool compares colors against these constants to choose a material. Changing one of them
/// changes which material those labels get.
/// </summary>
public class CustomColor
{
    public CustomColor()
    { 
    }
    public static Color COLOR_GRAY = new Color32(200, 200, 200, 255);
    public static Color COLOR_WHITE = new Color32(255, 255, 255, 255);
    /// <summary>
    /// Read once, when CustomColor is first initialized. It takes Global.i.orgColor if Global.i
    /// exists at that moment and the fixed color otherwise; later changes to orgColor are not seen.
    /// </summary>
    public static Color COLOR_ORG = (Global.i == null) ? new Color(155f / 255f, 93f / 255f, 37f / 255f) : Global.i.orgColor;
    public static Color COLOR_BTN = new Color32(102, 42, 2, 255);
}

using System;
using System.Text;
using System.Xml.Serialization;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;

using UnityEngine;

using Random = UnityEngine.Random;

/// <summary>工具</summary>
public static class Tool 
{ 
    private const string ZH_REGEX = @"[\u4e00-\u9fa5]";
    private const string ASC_REGEX = @"^[\x00-\x7f]*$";
    private const string NUM_REGEX = @"^\d+$";

    /* 
     * ASCII    CHARACTERS  HEX     UNICODE
     * 0—31     控制字符    (null)  (Note 1)    \x00-\x1f
     * 32       space       20                  \x20
     * 33—47    !"#$%&'()*+,-./   2122232425262728292a2b2c2d2e2f
     * 48—57    0123456789  3031323334353637383940
     * 58—64    :;<=>?@     3a3b3c3d3e3f40
     * 65—90    A…Z                                     \x41-\x5a
     * 91—96	[\]^_`      5b5c5d5e5f60
     * 97—122	a…z                                     \x61-\x7a
     * 123—126	{|}~        7b7c7d7e
     * 127      DEL                                     \x7f
     */
    private const int NUM_MIN = '0';
    private const int NUM_MAX = '9';
    private const int ZH_MIN = 19968;
    private const int ZH_MAX = 40869;
    private const int ASC_MIN = 0x00;
    private const int ASC_MAX = 0x7f;
    private const int CHAR_A_U = 'A';
    private const int CHAR_Z_U = 'Z';
    private const int CHAR_A_L = 'a';
    private const int CHAR_Z_L = 'z';

    #region Convert

    public static int Parse16(string s)
    {
        return int.Parse(s, System.Globalization.NumberStyles.HexNumber);
    }
    public static string Parse16(int n)
    {
        return n.ToString("x");
    }
    public static string ParseUnicode(string us)
    {
        if (string.IsNullOrEmpty(us))
        {
            return string.Empty;
        }
        string[] unis = Regex.Split(us, "\\\\u");
        var sb = new StringBuilder();
        sb.Append(unis[0]);
        for (int i = 1; i < unis.Length; i++)
        {
            int n = Math.Min(4, unis[i].Length);
            char c = (char)Parse16(unis[i].Substring(0, n));
            sb.Append(c);
            sb.Append(unis[i].Substring(n));
        }
        // Wa\u559c\u5929\u624d。\u3002\u3002\u3002Wa\u5feb\u4e50。
        return sb.ToString();
    }
    #endregion

    #region Calc Num
    /// <summary>return true if n is odd]</summary>
    public static bool IsOdd(int n)
    {
        return (n & 1) == 1;
    }
    /// <summary>return true if n is even]</summary>
    public static bool IsEven(int n)
    {
        return (n & 1) == 0;
    }
    /// <summary>除法(不足除数按除数所得倍数)</summary>
    public static int DivNum(int dividend, int divisor)
    {
        int a = dividend / divisor;
        return (dividend % divisor) > 0 ? a + 1 : a;
    }
    /// <summary>除法(足除数按除数所得倍数)</summary>
    public static int DivIdx(int dividend, int divisor)
    {
        int a = dividend / divisor;
        a = ((dividend % divisor) > 0 ? a : a - 1);
        return a < 0 ? 0 : a;
    }
    #endregion

    #region Calc Pixel
    /// <summary>screen width - %</summary>
    public static float PerScrnH(float h) { return (h / Screen.width); }
    /// <summary>screen height - %</summary>
    public static float PerScrnV(float v) { return (v / Screen.height); }
    /// <summary>game width - %</summary>
    public static float PerGameH(float h) { return (h / 960f); }
    /// <summary>game height - %</summary>
    public static float PerGameV(float v) { return (v / 640f); }
    /// <summary>% width</summary>
    public static float PxH(float h) { return (h * Cons.hPer); }
    /// <summary>% height</summary>
    public static float PxV(float v) { return (v * Cons.vPer); }
    /// <summary>% width</summary>
    public static float UnPxH(float h) { return (h / Cons.hPer); }
    /// <summary>% height</summary>
    public static float UnPxV(float v) { return (v / Cons.vPer); }
    #endregion

    #region GUI
    /// <summary>%</summary>
    public static GUILayoutOption OptH(float h)
    {
        h = Tool.PxH(h);
        return GUILayout.Width(h);
    }
    /// <summary>%</summary>
    public static GUILayoutOption OptV(float v)
    {
        v = Tool.PxV(v);
        return GUILayout.Height(v);
    }

    public static Rect TtPxRect(Texture tt)
    {
        return PxRect(tt.width, tt.height);
    }

    public static Rect PxRect(float h, float v)
    {
        return PxRect(0, 0, h, v);
    }

    public static Rect PxRect(float h, float v, float hw, float vw)
    {
        h = PxH(h); v = PxV(v);
        hw = PxH(hw); vw = PxV(vw);
        return new Rect(h, v, hw, vw);
    }
    #endregion

    #region Build
    public static GUIText BldGuiTx()
    {
        return (new GameObject("GuiText")).AddComponent<GUIText>();
    }
    public static GUIText BldGuiTx(string text)
    {
        GUIText tx = BldGuiTx();
        tx.name = text;
        tx.text = text;
        return tx;
    }
    public static GUIText BldGuiTx(Component parent)
    {
        GUIText tx = BldGuiTx();
        tx.transform.parent = parent.transform;
        return tx;
    }
    public static GUIText BldGuiTx(string text, Component parent)
    {
        GUIText tx = BldGuiTx(text);
        tx.transform.parent = parent.transform;
        return tx;
    }
    public static GUIText BldGuiTx(LayerMask layer)
    {
        GUIText tx = BldGuiTx();
        tx.gameObject.layer = layer;
        return tx;
    }
    public static GUIText BldGuiTx(string text, LayerMask layer)
    {
        GUIText tx = BldGuiTx(text);
        tx.gameObject.layer = layer;
        return tx;
    }
    public static GUIText BldGuiTx(Component parent, LayerMask layer)
    {
        GUIText tx = BldGuiTx(parent);
        tx.gameObject.layer = layer;
        return tx;
    }
    public static GUIText BldGuiTx(string text, Component parent, LayerMask layer)
    {
        GUIText tx = BldGuiTx(text, parent);
        tx.gameObject.layer = layer;
        return tx;
    }

    public static GUIText BldGuiTx(float h, float v)
    {
        GUIText tx = BldGuiTx(); GuiEHV(tx, h, v);
        return tx;
    }
    public static GUIText BldGuiTx(string text, float h, float v)
    {
        GUIText tx = BldGuiTx(text); GuiEHV(tx, h, v);
        return tx;
    }
    public static GUIText BldGuiTx(float h, float v, Component parent)
    {
        GUIText tx = BldGuiTx(parent); GuiEHV(tx, h, v);
        return tx;
    }
    public static GUIText BldGuiTx(string text, float h, float v, Component parent)
    {
        GUIText tx = BldGuiTx(text, parent); GuiEHV(tx, h, v);
        return tx;
    }
    public static GUIText BldGuiTx(float h, float v, LayerMask layer)
    {
        GUIText tx = BldGuiTx(layer); GuiEHV(tx, h, v);
        return tx;
    }
    public static GUIText BldGuiTx(string text, float h, float v, LayerMask layer)
    {
        GUIText tx = BldGuiTx(text, layer); GuiEHV(tx, h, v);
        return tx;
    }
    public static GUIText BldGuiTx(float h, float v, Component parent, LayerMask layer)
    {
        GUIText tx = BldGuiTx(parent, layer); GuiEHV(tx, h, v);
        return tx;
    }
    public static GUIText BldGuiTx(string text, float h, float v, Component parent, LayerMask layer)
    {
        GUIText tx = BldGuiTx(text, parent, layer); GuiEHV(tx, h, v);
        return tx;
    }

    public static GUITexture BldGuiTt()
    {
        GUITexture tt = (new GameObject("GuiTexture")).AddComponent<GUITexture>();
        tt.transform.localScale = Vector3.zero;
        return tt;
    }
    public static GUITexture BldGuiTt(Component parent)
    {
        GUITexture tt = BldGuiTt();
        tt.transform.parent = parent.transform;
        return tt;
    }
    public static GUITexture BldGuiTt(LayerMask layer)
    {
        GUITexture tt = BldGuiTt();
        tt.gameObject.layer = layer;
        return tt;
    }
    public static GUITexture BldGuiTt(Component parent, LayerMask layer)
    {
        GUITexture tt = BldGuiTt(parent);
        tt.gameObject.layer = layer;
        return tt;
    }

    public static GUITexture BldGuiTt(Texture2D tt, float h, float v, float hw, Component parent, string path)
    {
        ResInfo info = ResInfoMgr.i.GetPic(path);
        return BldGuiTt(tt, h, v, hw, info.v, parent);
    }
    public static GUITexture BldGuiTt(float h, float v)
    {
        GUITexture tt = BldGuiTt();
        _InitGuiTt(tt, h, v);
        return tt;
    }
    public static GUITexture BldGuiTt(float h, float v, Component parent)
    {
        GUITexture tt = BldGuiTt(parent);
        _InitGuiTt(tt, h, v);
        return tt;
    }
    public static GUITexture BldGuiTt(float h, float v, LayerMask layer)
    {
        GUITexture tt = BldGuiTt(layer);
        _InitGuiTt(tt, h, v);
        return tt;
    }
    public static GUITexture BldGuiTt(float h, float v, Component parent, LayerMask layer)
    {
        GUITexture tt = BldGuiTt(parent, layer);
        _InitGuiTt(tt, h, v);
        return tt;
    }
    public static GUITexture BldGuiTt(Texture2D tt, float h, float v, float hw, float vw)
    {
        GUITexture gt = BldGuiTt(h, v, hw, vw);
        gt.texture = tt;
        return gt;
    }
    public static GUITexture BldGuiTt(float h, float v, float hw, float vw)
    {
        GUITexture tt = BldGuiTt(hw, vw);
        GuiEHV(tt, h, v);
        return tt;
    }
    public static GUITexture BldGuiTt(Texture2D tt, float h, float v, float hw, float vw, Component parent)
    {
        GUITexture gt = BldGuiTt(h, v, hw, vw, parent);
        gt.texture = tt;
        return gt;
    }
    public static GUITexture BldGuiTt(float h, float v, float hw, float vw, Component parent)
    {
        GUITexture tt = BldGuiTt(hw, vw, parent);
        GuiEHV(tt, h, v);
        return tt;
    }
    public static GUITexture BldGuiTt(Texture2D tt, float h, float v, float hw, float vw, LayerMask layer)
    {
        GUITexture gt = BldGuiTt(h, v, hw, vw, layer);
        gt.texture = tt;
        return gt;
    }
    public static GUITexture BldGuiTt(float h, float v, float hw, float vw, LayerMask layer)
    {
        GUITexture tt = BldGuiTt(hw, vw, layer);
        GuiEHV(tt, h, v);
        return tt;
    }
    public static GUITexture BldGuiTt(Texture2D tt, float h, float v, float hw, float vw, Component parent, LayerMask layer)
    {
        GUITexture gt = BldGuiTt(h, v, hw, vw, parent, layer);
        gt.texture = tt;
        return gt;
    }
    public static GUITexture BldGuiTt(float h, float v, float hw, float vw, Component parent, LayerMask layer)
    {
        GUITexture tt = BldGuiTt(hw, vw, parent, layer);
        GuiEHV(tt, h, v);
        return tt;
    }

    private static GUITexture _BldGuiTt(Texture tt)
    {
        GUITexture gt = BldGuiTt();
        gt.name = tt.name;
        gt.texture = tt;
        return gt;
    }

    public static GUITexture BldGuiTt(Texture tt)
    {
        GUITexture gt = _BldGuiTt(tt);
        InitGuiTt(gt);
        return gt;
    }
    public static GUITexture BldGuiTt(Texture tt, Component parent, string path)
    {
        GUITexture gt = _BldGuiTt(tt);
        InitGuiTt(gt, parent, path);
        return gt;
    }
    public static GUITexture BldGuiTt(Texture tt, Component parent)
    {
        GUITexture gt = _BldGuiTt(tt);
        InitGuiTt(gt, parent);
        return gt;
    }
    public static GUITexture BldGuiTt(Texture tt, LayerMask layer)
    {
        GUITexture gt = _BldGuiTt(tt);
        InitGuiTt(gt, layer);
        return gt;
    }
    public static GUITexture BldGuiTt(Texture tt, Component parent, LayerMask layer, string path)
    {
        GUITexture gt = _BldGuiTt(tt);
        InitGuiTt(gt, parent, layer, path);
        return gt;
    }
    public static GUITexture BldGuiTt(Texture tt, Component parent, LayerMask layer)
    {
        GUITexture gt = _BldGuiTt(tt);
        InitGuiTt(gt, parent, layer);
        return gt;
    }

    public static GUITexture BldGuiTt(Texture tt, float h, float v)
    {
        GUITexture gt = _BldGuiTt(tt);
        InitGuiTt(gt, h, v);
        return gt;
    }
    public static GUITexture BldGuiTt(Texture tt, float h, float v, Component parent, string path)
    {
        GUITexture gt = BldGuiTt(h, v, parent, path);
        gt.name = tt.name;
        gt.texture = tt;
        return gt;
    }
    public static GUITexture BldGuiTt(float h, float v, Component parent, string path)
    {
        ResInfo info = ResInfoMgr.i.GetPic(path);
        return BldGuiTt(h, v, info.h, info.v, parent);
    }
    public static GUITexture BldGuiTt(Texture tt, float h, float v, Component parent)
    {
        GUITexture gt = _BldGuiTt(tt);
        InitGuiTt(gt, h, v, parent);
        return gt;
    }
    public static GUITexture BldGuiTt(Texture tt, float h, float v, LayerMask layer)
    {
        GUITexture gt = _BldGuiTt(tt);
        InitGuiTt(gt, h, v, layer);
        return gt;
    }
    public static GUITexture BldGuiTt(Texture tt, float h, float v, Component parent, LayerMask layer, string path)
    {
        GUITexture gt = BldGuiTt(h, v, parent, layer, path);
        gt.name = tt.name;
        gt.texture = tt;
        return gt;
    }
    public static GUITexture BldGuiTt(float h, float v, Component parent, LayerMask layer, string path)
    {
        ResInfo info = ResInfoMgr.i.GetPic(path);
        return BldGuiTt(h, v, info.h, info.v, parent, layer);
    }
    public static GUITexture BldGuiTt(Texture tt, float h, float v, Component parent, LayerMask layer)
    {
        GUITexture gt = _BldGuiTt(tt);
        InitGuiTt(gt, h, v, parent, layer);
        return gt;
    }
    #endregion

    #region GuiTt
    private static void _InitGuiTt(GUITexture tt, float h, float v)
    {
        if (tt != null) { tt.transform.localScale = Vector3.zero; tt.pixelInset = PxRect(h, v); }
    }
    public static void InitGuiTt(GUITexture tt, string path)
    {
        if (tt != null) { ResInfo info = ResInfoMgr.i.GetPic(path); _InitGuiTt(tt, info.h, info.v); }
    }
    public static void InitGuiTt(GUITexture tt)
    {
        if (tt != null) { _InitGuiTt(tt, tt.texture.width, tt.texture.height); }
    }
    public static void InitGuiTt(GUITexture tt, Component parent, string path)
    {
        if ((tt != null) && (parent != null))
        {
            InitGuiTt(tt, path);
            tt.transform.parent = parent.transform;
        }
    }
    public static void InitGuiTt(GUITexture tt, Component parent)
    {
        if ((tt != null) && (parent != null))
        {
            InitGuiTt(tt);
            tt.transform.parent = parent.transform;
        }
    }
    public static void InitGuiTt(GUITexture tt, LayerMask layer, string path)
    {
        if (tt != null)
        {
            InitGuiTt(tt, path);
            tt.gameObject.layer = layer;
        }
    }
    public static void InitGuiTt(GUITexture tt, LayerMask layer)
    {
        if (tt != null)
        {
            InitGuiTt(tt);
            tt.gameObject.layer = layer;
        }
    }
    public static void InitGuiTt(GUITexture tt, Component parent, LayerMask layer, string path)
    {
        if ((tt != null) && (parent != null))
        {
            InitGuiTt(tt, parent, path);
            tt.gameObject.layer = layer;
        }
    }
    public static void InitGuiTt(GUITexture tt, Component parent, LayerMask layer)
    {
        if ((tt != null) && (parent != null))
        {
            InitGuiTt(tt, parent);
            tt.gameObject.layer = layer;
        }
    }

    public static void InitGuiTt(GUITexture tt, float h, float v, string path)
    {
        if (tt != null)
        {
            InitGuiTt(tt, path);
            GuiEHV(tt, h, v);
        }
    }
    public static void InitGuiTt(GUITexture tt, float h, float v)
    {
        if (tt != null)
        {
            InitGuiTt(tt);
            GuiEHV(tt, h, v);
        }
    }
    public static void InitGuiTt(GUITexture tt, float h, float v, Component parent, string path)
    {
        if ((tt != null) && (parent != null))
        {
            InitGuiTt(tt, parent, path);
            GuiEHV(tt, h, v);
        }
    }
    public static void InitGuiTt(GUITexture tt, float h, float v, Component parent)
    {
        if ((tt != null) && (parent != null))
        {
            InitGuiTt(tt, parent);
            GuiEHV(tt, h, v);
        }
    }
    public static void InitGuiTt(GUITexture tt, float h, float v, LayerMask layer, string path)
    {
        if (tt != null)
        {
            InitGuiTt(tt, layer, path);
            GuiEHV(tt, h, v);
        }
    }
    public static void InitGuiTt(GUITexture tt, float h, float v, LayerMask layer)
    {
        if (tt != null)
        {
            InitGuiTt(tt, layer);
            GuiEHV(tt, h, v);
        }
    }
    public static void InitGuiTt(GUITexture tt, float h, float v, Component parent, LayerMask layer)
    {
        if ((tt != null) && (parent != null))
        {
            InitGuiTt(tt, parent, layer);
            GuiEHV(tt, h, v);
        }
    }

    public static void MouseGuiTt(GUITexture tt, Vector3 mouse)
    {
        if ((tt != null) && (tt.texture != null))
        {
            float h = (float)Tool.UnPxH(mouse.x) - (tt.texture.width / 2f);
            float v = (float)Tool.UnPxV(mouse.y) - (tt.texture.height / 2f);
            GuiEHV(tt, h, v);
        }
    }
    #endregion
    #region GuiE
    /// <summary>% screen</summary>
    public static void GuiEHV(GUIElement guiE, float hv) { GuiEHV(guiE, hv, hv); }
    /// <summary>% screen</summary>
    public static void GuiEHV(GUIElement guiE, float h, float v) { GuiEH(guiE, h); GuiEV(guiE, v); }
    /// <summary>% width screen</summary>
    public static void GuiEH(GUIElement guiE, float h) { CompX(guiE, PerGameH(h)); }
    /// <summary>% height screen</summary>
    public static void GuiEV(GUIElement guiE, float v) { CompY(guiE, PerGameV(v)); }

    /// <summary>% screen</summary>
    public static void GuiEDeltaHV(GUIElement guiE, float hv) { GuiEDeltaHV(guiE, hv, hv); }
    /// <summary>% screen</summary>
    public static void GuiEDeltaHV(GUIElement guiE, float h, float v) { GuiEDeltaH(guiE, h); GuiEDeltaV(guiE, v); }
    /// <summary>% width screen</summary>
    public static void GuiEDeltaH(GUIElement guiE, float h) { CompDeltaX(guiE, PerGameH(h)); }
    /// <summary>% height screen</summary>
    public static void GuiEDeltaV(GUIElement guiE, float v) { CompDeltaY(guiE  , PerGameV(v)); }
    /// <summary>% width screen</summary>
    public static float GuiEH(GUIElement guiE) { return (960 * CompX(guiE)); }
    /// <summary>% height screen</summary>
    public static float GuiEV(GUIElement guiE) { return (640 * CompY(guiE)); }
    #endregion

    #region CompTransform
    public static float CompLocalX(Component comp) { if (comp != null) { return comp.transform.localPosition.x; } return 0; }
    public static float CompX(this Component comp) { if (comp != null) { return comp.transform.position.x; } return 0; }
    public static float CompLocalY(Component comp) { if (comp != null) { return comp.transform.localPosition.y; } return 0; }
    public static float CompY(Component comp) { if (comp != null) { return comp.transform.position.y; } return 0; }
    public static float CompLocalZ(Component comp) { if (comp != null) { return comp.transform.localPosition.z; } return 0; }
    public static float CompZ(this Component comp) { if (comp != null) { return comp.transform.position.z; } return 0; }
    // xy
    public static void CompLocalXY(Component comp, float xy) { if (comp != null) { CompLocalXY(comp, xy, xy); } }
    public static void CompXY(Component comp, float xy) { if (comp != null) { CompXY(comp, xy, xy); } }
    public static void CompLocalXY(Component comp, float x, float y)
    {
        if (comp != null)
        {
            Vector3 vec = comp.transform.localPosition;
            vec.x = x; vec.y = y;
            comp.transform.localPosition = vec;
        }
    }
    public static void CompXY(Component comp, float x, float y)
    {
        if (comp != null)
        {
            Vector3 vec = comp.transform.position;
            vec.x = x; vec.y = y;
            comp.transform.position = vec;
        }
    }
    public static void CompLocalX(Component comp, float x)
    {
        if (comp != null) { ; Vector3 vec = comp.transform.localPosition; vec.x = x; comp.transform.localPosition = vec; }
    }
    public static void CompX(this Component comp, float x)
    {
        if (comp != null) { ; Vector3 vec = comp.transform.position; vec.x = x; comp.transform.position = vec; }
    }
    public static void CompLocalY(Component comp, float y)
    {
        if (comp != null) { ; Vector3 vec = comp.transform.localPosition; vec.y = y; comp.transform.localPosition = vec; }
    }
    public static void CompY(Component comp, float y)
    {
        if (comp != null) { Vector3 vec = comp.transform.position; vec.y = y; comp.transform.position = vec; }
    }
    public static void CompLocalZ(Component comp, float z)
    {
        if (comp != null) { Vector3 vec = comp.transform.localPosition; vec.z = z; comp.transform.localPosition = vec; }
    }
    public static void CompZ(Component comp, float z)
    {
        if (comp != null) { Vector3 vec = comp.transform.position; vec.z = z; comp.transform.position = vec; }
    }

    // move - comp
    public static void CompDeltaXY(Component comp, float xy) { if (comp != null) { CompDeltaXY(comp, xy, xy); } }
    public static void CompDeltaXY(Component comp, float x, float y)
    {
        if (comp != null) { CompDeltaX(comp, x); CompDeltaY(comp, y); }
    }
    public static float CompLocalDX(Component comp, float delta)
    {
        if (comp == null) { return 0; }
        float v = CompLocalX(comp);
        if (delta == 0) { return v; }
        v = v + delta;
        CompLocalX(comp, v);
        return v;
    }
    public static float CompDeltaX(this Component comp, float delta)
    {
        if (comp == null) { return 0; }
        float v = CompX(comp);
        if (delta == 0) { return v; }
        v = v + delta;
        CompX(comp, v);
        return v;
    }
    public static float CompDeltaY(Component comp, float delta)
    {
        if (comp == null) { return 0; }
        float v = CompY(comp);
        if (delta == 0) { return v; }
        v = v + delta;
        CompY(comp, v);
        return v;
    }
    public static float CompDeltaZ(Component comp, float delta)
    {
        if (comp == null) { return 0; }
        float v = CompZ(comp);
        if (delta == 0) { return v; }
        v = v + delta;
        CompZ(comp, v);
        return v;
    }
    /// <summary>compZ - valueZ negative direction</summary>
    public static float CompDeltaDepth(Component comp, float delta)
    {
        if (comp == null) { return 0; }
        return CompDeltaZ(comp, delta);
    }
    public static float CompDepth(Component comp)
    {
        if (comp == null) { return 0; }
        return CompZ(comp);
    }

    // move - comp[]
    public static void DepthComp(float d, Component comp)
    {
        if (comp != null) { CompZ(comp, d); }
    }
    public static void DepthComp(float d, params object[] eles)
    {
        if (eles != null) { _DepthComp(d, 1, eles); }
    }
    public static void DepthComp(float depth, float delta, params object[] eles)
    {
        _DepthComp(depth, delta, eles);
    }
    private static float _DepthComp(float depth, float delta, IEnumerable eles)
    {
        Dictionary<string, GUITexture> ttls = eles as Dictionary<string, GUITexture>;
        Dictionary<string, GUIText> ttxs = eles as Dictionary<string, GUIText>;
        if (ttls != null) { eles = ttls.Values; }
        else if (ttxs != null) { eles = ttxs.Values; }
        foreach (object e in eles)
        {
            Component guiE = e as Component;
            IEnumerable items = e as IEnumerable;
            if (guiE != null) { DepthComp(depth, guiE); depth += delta; }
            else if (items != null) { depth = _DepthComp(depth, delta, items); }
            else { }// error
        }
        return depth;
    }
    #endregion

    #region CompGuiE
    // act - go
    public static void ToggleGo(GameObject go) { ActGo(!go.active, go); }
    public static void ToggleComp(Component comp) { ToggleGo(comp.gameObject); }

    public static bool CompAct(this Component comp)
    {
        return comp.gameObject.active;
    }
    public static void ActGo(bool isAct, GameObject go)
    {
        go.SetActiveRecursively(isAct);
    }
    public static void ActComp(this bool isAct, Component comp)
    {
        ActGo(isAct, comp.gameObject);
    }

    // act 
    public static void ActComp(bool isAct, params object[] eles) { _ActComp(false, isAct, eles); }
    public static void ToggleComp(params object[] eles) { _ActComp(true, false, eles); }
    private static void _ActComp(bool isToggle, bool isAct, IEnumerable eles)
    {
        Dictionary<string, GUITexture> ttls = eles as Dictionary<string, GUITexture>;
        Dictionary<string, GUIText> ttxs = eles as Dictionary<string, GUIText>;
        if (ttls != null) { eles = ttls.Values; }
        else if (ttxs != null) { eles = ttxs.Values; }
        foreach (object e in eles)
        {
            Component guiE = e as Component;
            IEnumerable items = e as IEnumerable;
            if (guiE != null) { if (isToggle) { ToggleComp(guiE); } else { ActComp(isAct, guiE); } }
            else if (items != null) { _ActComp(isToggle, isAct, items); }
            else { }// error
        }
    }
    public static void ActGuiChild(bool isAct, Component comp)
    {
        if (comp == null) { return; }
        GUIElement[] guiEs = comp.GetComponentsInChildren<GUIElement>(true);
        ActComp(isAct, guiEs);
    }
    #endregion
    
    #region Destroy
    public static void Destroy(GameObject go)
    {
        if (go == null) { return; }
        MonoBehaviour.Destroy(go);
    }
    public static void DestroyImmediate(GameObject go)
    {
        if (go == null) { return; }
        MonoBehaviour.DestroyImmediate(go);
    }
    public static void Destroy(Component comp)
    {
        if (comp == null) { return; }
        Destroy(comp.gameObject);
    }
    public static void Destroy(params object[] eles)
    {
        _Destroy(eles);
    }
    private static void _Destroy(IEnumerable eles)
    {
        // Dictionary
        Dictionary<string, GUITexture> ttls = eles as Dictionary<string, GUITexture>;
        Dictionary<string, GUIText> ttxs = eles as Dictionary<string, GUIText>;
        if (ttls != null) { eles = ttls.Values; }
        else if (ttxs != null) { eles = ttxs.Values; }
        foreach (object e in eles)
        {
            GameObject go = e as GameObject;
            Component guiE = e as Component;
            IEnumerable items = e as IEnumerable;
            UnityEngine.Object assts = e as UnityEngine.Object;

            if (go != null) { MonoBehaviour.Destroy(go); }
            else if (guiE != null) { MonoBehaviour.Destroy(guiE.gameObject); }
            else if (items != null) { _Destroy(items); }
            else if (assts != null) { MonoBehaviour.DestroyImmediate(assts, true); }
            else { }// error
        }
    }
    public static void GcAssetBundle(AssetBundle ab)
    {
        Global.i.StartCoroutine(DelayUnloadAb(ab));
    }
    private static IEnumerator DelayUnloadAb(AssetBundle ab)
    {
        yield return new WaitForSeconds(1.0f);
        UnloadAb(ab);
    }
    // An AssetBundle created from a file uses weak-references to it, when all weak references go away the file handle is closed.
    public static void UnloadAb(AssetBundle ab)
    {
        if (ab == null) { return; }
        ab.Unload(false);
    }
    #endregion

    #region Transform
    public static float GuiTtH(GUITexture tt, float h)
    {
        if (tt == null) { return 0; }
        h = Tool.PxH(h); GuiTtPxH(tt, h); return h;
    }
    public static void GuiTtPxH(GUITexture tt, float h)
    {
        if (tt == null) { return; }
        Rect rect = tt.pixelInset; rect.xMax = h; tt.pixelInset = rect;
    }
    public static float GuiTtV(GUITexture tt, float v)
    {
        if (tt == null) { return 0; }
        v = Tool.PxV(v); GuiTtPxV(tt, v); return v;
    }
    public static void GuiTtPxV(GUITexture tt, float v)
    {
        if (tt == null) { return; }
        Rect rect = tt.pixelInset; rect.yMax = v; tt.pixelInset = rect;
    }
    public static void GuiTtHV(GUITexture tt, float hv)
    {
        if (tt == null) { return; }
        GuiTtHV(tt, hv, hv);
    }
    public static void GuiTtHV(GUITexture tt, float h, float v)
    {
        if (tt == null) { return; }
        GuiTtH(tt, h); GuiTtV(tt, v);
    }
    public static void GuiTtPxHV(GUITexture tt, float hv)
    {
        if (tt == null) { return; }
        GuiTtPxHV(tt, hv, hv);
    }
    public static void GuiTtPxHV(GUITexture tt, float h, float v)
    {
        if (tt == null) { return; }
        GuiTtPxH(tt, h); GuiTtPxV(tt, v);
    }
    public static void GuiTtHV(GUITexture tt, float h, float v, float hw, float vw)
    {
        if (tt == null) { return; }
        GuiEHV(tt, h, v);
        GuiTtHV(tt, hw, vw);
    }
    public static void GuiTtPxHV(GUITexture tt, float h, float v, float hw, float vw)
    {
        if (tt == null) { return; }
        GuiEHV(tt, h, v);
        GuiTtPxHV(tt, hw, vw);
    }
    #endregion

    #region Init 
    public static void InitArrss<T>(T[][] tss)
    {
        foreach (T[] ts in tss)
        {
            for (int i = 0; i < ts.Length; i++)
            {
                ts[i] = (T) Activator.CreateInstance(typeof(T));
            }
        }
    }
    public static void InitArrss<T>(T[] ts)
    {
        for (int i = 0; i < ts.Length; i++)
        {
            ts[i] = (T)Activator.CreateInstance(typeof(T));
        }
    }
    #endregion

    #region XYZ - Euler
    public static float CompLocalEX(Component comp) { if (comp != null) { return comp.transform.localEulerAngles.x; } return 0; }
    public static float CompEX(Component comp) { if (comp != null) { return comp.transform.eulerAngles.x; } return 0; }
    public static float CompLocalEY(Component comp) { if (comp != null) { return comp.transform.localEulerAngles.y; } return 0; }
    public static float CompEY(this Component comp) { if (comp != null) { return comp.transform.eulerAngles.y; } return 0; }
    public static float CompLocalEZ(Component comp) { if (comp != null) { return comp.transform.localEulerAngles.z; } return 0; }
    public static float CompEZ(Component comp) { if (comp != null) { return comp.transform.eulerAngles.z; } return 0; }

    public static void CompLocalEX(Component comp, float x)
    {
        if (comp == null) { return; }
        Vector3 vec = comp.transform.localEulerAngles; vec.x = x; comp.transform.localEulerAngles = vec;
    }
    public static void CompEX(Component comp, float x)
    {
        if (comp == null) { return; }
        Vector3 vec = comp.transform.eulerAngles; vec.x = x; comp.transform.eulerAngles = vec;
    }
    public static void CompLocalEY(Component comp, float y)
    {
        if (comp == null) { return; }
        Vector3 vec = comp.transform.localEulerAngles; vec.y = y; comp.transform.localEulerAngles = vec;
    }
    public static void CompEY(this Component comp, float y)
    {
        if (comp == null) { return; }
        Vector3 vec = comp.transform.eulerAngles; vec.y = y; comp.transform.eulerAngles = vec;
    }
    public static void CompLocalEZ(Component comp, float z)
    {
        if (comp == null) { return; }
        Vector3 vec = comp.transform.localEulerAngles; vec.z = z; comp.transform.localEulerAngles = vec;
    }
    public static void CompEZ(Component comp, float z)
    {
        if (comp == null) { return; }
        Vector3 vec = comp.transform.eulerAngles; vec.z = z; comp.transform.eulerAngles = vec;
    }

    /// <summary>Euler rotaion</summary>
    public static float CompDeltaEX(Component comp, float delta)
    {
        if (comp == null) { return 0; }
        float v = CompEX(comp);
        if (delta == 0) { return v; }
        v = v + delta;
        CompEX(comp, v);
        return v;
    }
    /// <summary>Euler rotaion</summary>
    public static float CompDeltaEY(Component comp, float delta)
    {
        if (comp == null) { return 0; }
        float v = CompEY(comp);
        if (delta == 0) { return v; }
        v = v + delta;
        CompEY(comp, v);
        return v;
    }
    /// <summary>Euler rotaion</summary>
    public static float CompDeltaEZ(Component comp, float delta)
    {
        if (comp == null) { return 0; }
        float v = CompEZ(comp);
        if (delta == 0) { return v; }
        v = v + delta;
        CompEZ(comp, v);
        return v;
    }
    #endregion

    #region RGBA
    public static float MatColorDR(Material mat, float delta)
    {
        if (mat == null) { return 0; }
        float v = Tool.MatColorR(mat);
        if (delta == 0) { return v; }
        v = v + delta;
        MatColorR(mat, v);
        return v;
    }
    public static float MatColorR(Material mat) { if (mat == null) { return 0; } return mat.color.r; }
    public static void MatColorR(Material mat, float r) 
    {
        if (mat == null) { return; }
        Color color = mat.color; color.r = r; mat.color = color;
    }


    public static float MatColorDG(Material mat, float delta)
    {
        if (mat == null) { return 0; }
        float v = Tool.MatColorG(mat);
        if (delta == 0) { return v; }
        v = v + delta;
        MatColorG(mat, v);
        return v;
    }
    public static float MatColorG(Material mat) { if (mat == null) { return 0; } return mat.color.g; }
    public static void MatColorG(Material mat, float g)
    {
        if (mat == null) { return; }
        Color color = mat.color; color.g = g; mat.color = color;
    }


    public static float MatColorDB(Material mat, float delta)
    {
        if (mat == null) { return 0; }
        float v = Tool.MatColorB(mat);
        if (delta == 0) { return v; }
        v = v + delta;
        MatColorB(mat, v);
        return v;
    }
    public static float MatColorB(Material mat) { if (mat == null) { return 0; } return mat.color.b; }
    public static void MatColorB(Material mat, float b)
    {
        if (mat == null) { return; }
        Color color = mat.color; color.b = b; mat.color = color;
    }


    public static float MatColorDA(Material mat, float delta)
    {
        if (mat == null) { return 0; }
        float v = Tool.MatColorA(mat);
        if (delta == 0) { return v; }
        v = v + delta;
        MatColorA(mat, v);
        return v;
    }
    public static float MatColorA(Material mat) { if (mat == null) { return 0; } return mat.color.a; }
    public static void MatColorA(Material mat, float a)
    {
        if (mat == null) { return; }
        Color color = mat.color; color.a = a; mat.color = color;
    }
    #endregion

    #region Inst
    public static GameObject Inst(GameObject go)
    {
        if (go == null) { return null; }
        return Inst(go, go.transform.parent);
    }
    public static GameObject Inst(GameObject go, Component parent)
    {
        if (go == null) { return null; }
        GameObject instGo = MonoBehaviour.Instantiate(go) as GameObject;
        instGo.name = go.name;
        if (parent != null) { instGo.transform.parent = parent.transform; }
        if ((instGo.renderer != null) && (instGo.renderer.sharedMaterial == null))
        {
            instGo.renderer.sharedMaterial = go.renderer.sharedMaterial;
        }
        instGo.transform.localPosition = go.transform.localPosition;
        instGo.transform.localEulerAngles = go.transform.localEulerAngles;
        instGo.transform.localScale = go.transform.localScale;
        return instGo;
    }
    public static GameObject Inst(GameObject go, Vector3 posi, Component parent)
    {
        if (go == null) { return null; }
        GameObject o = Inst(go, parent); o.transform.position = posi;
        return o;
    }
    public static GameObject Inst(GameObject go, Quaternion rota, Component parent)
    {
        if (go == null) { return null; }
        GameObject o = Inst(go, parent); o.transform.rotation = rota;
        return o;
    }
    public static GameObject Inst(GameObject go, Vector3 posi, Quaternion rota, Component parent)
    {
        if (go == null) { return null; }
        GameObject o = Inst(go, posi, parent); o.transform.rotation = rota;
        return o;
    }


    public static T Inst<T>(T comp) where T : Component
    {
        if (comp == null) { return null; }
        return Inst<T>(comp, comp.transform.parent);
    }
    public static T Inst<T>(T comp, Component parent) where T : Component
    {
        if (comp == null) { return null; }
        T instComp = (T)MonoBehaviour.Instantiate(comp);
        instComp.name = comp.name;
        if (parent != null)
        {
            instComp.transform.parent = parent.transform;
            instComp.transform.localPosition = comp.transform.localPosition;
            instComp.transform.localEulerAngles = comp.transform.localEulerAngles;
            instComp.transform.localScale = comp.transform.localScale;
        }
        return instComp;
    }
    public static T Inst<T>(T comp, Vector3 posi, Component parent) where T : Component
    {
        if (comp == null) { return null; }
        T o = Inst<T>(comp, parent); o.transform.position = posi;
        return o;
    }
    public static T Inst<T>(T comp, Quaternion rota, Component parent) where T : Component
    {
        if (comp == null) { return null; }
        T o = Inst<T>(comp, parent); o.transform.rotation = rota;
        return o;
    }
    public static T Inst<T>(T comp, Vector3 posi, Quaternion rota, Component parent) where T : Component
    {
        if (comp == null) { return null; }
        T o = Inst<T>(comp, posi, parent); o.transform.rotation = rota;
        return o;
    }
    #endregion

    #region Chk Str
    public static bool IsBlankDot(char c)
    {
        return (c == ' ' || c == ',' || c == '.' || c == '!' || c == '\"' || c == '\'');
    }

    /// <summary>中文</summary>
    public static bool IsZh(string zh)
    {
        switch (zh.Length)
        {
            case 0: return false;
            case 1: return IsZh(zh[0]);
            default:
                try
                {
                    return Regex.IsMatch(zh, ZH_REGEX);
                }
                catch (Exception ex)
                {
                    Debug.LogWarning("[Tool.IsZh] " + ex.Message + ex.StackTrace);
                    return false;
                }
        }
    }
    /// <summary>中文</summary>
    public static bool IsZh(char zh)
    {
        int i = zh;
        return ((ZH_MIN <= i) && (i <= ZH_MAX)); 
    }

    /// <summary>ASCII</summary>
    public static bool IsAsc(string asc)
    {
        switch (asc.Length)
        {
            case 0: return true;
            case 1: return IsAsc(asc[0]);
            default:
                try
                {
                    return Regex.IsMatch(asc, ASC_REGEX);
                }
                catch (Exception ex)
                {
                    Debug.LogWarning("[Tool.IsAsc] " + ex.Message + ex.StackTrace);
                    return false;
                }
        }
    }
    /// <summary>ASCII</summary>
    public static bool IsAsc(char asc)
    {
        int i = asc;
        // \u0000-(null)
        return ((ASC_MIN <= i) && (i <= ASC_MAX));
    }

    /// <summary>数字</summary>
    public static bool IsNum(string num)
    {
        if (num == null) { return false; }
        switch (num.Length)
        {
            case 0: return false; 
            case 1: return IsNum(num[0]);
            default:
                try
                {
                    return Regex.IsMatch(num, NUM_REGEX);
                }
                catch (Exception ex)
                {
                    Debug.LogWarning("[Tool.IsNum] " + ex.Message + ex.StackTrace);
                    return false;
                }
        }
    }
    /// <summary>数字</summary>
    public static bool IsNum(char num)
    {
        int i = num;
        return ((NUM_MIN <= i) && (i <= NUM_MAX)); 
    }
    /// <summary>字母</summary>
    public static bool IsLetter(char letter) 
    {
        int i = letter;
        return ((CHAR_A_L <= i) && (i <= CHAR_Z_L)) ||
            ((CHAR_A_U <= i) && (i <= CHAR_Z_U));
    }
    /// <summary>字母/数字</summary>
    public static bool IsLetterOrNum(char c)
    {
        return IsNum(c) || IsLetter(c);
    }
    /// <summary>Email</summary>
    public static bool IsEmail(string email)
    {
        return (email.Length >= 5) && IsMail(email);
    }
    public static bool IsMail(string email)
    {
        int num = 0;
        bool per = false, atExist = false, prefComp = false;
        foreach (char c in email)
        {
            if (num == 0 && !IsLetterOrNum(c)) { return false; }
            if (per)
            {
                if (!IsLetterOrNum(c)) { return false; }
                per = false;
            }
            else if (c == '.' || c == '_' || c == '-') 
            {
                per = true;
                if (atExist && c == '.') { prefComp = true; }
            }
            else if (c == '@')
            {
                if (atExist) { return false; }
                atExist = true;
                per = true;
            }
            else if (!IsLetterOrNum(c)) { return false; }
            ++num;
        }
        if (!atExist || (per || !prefComp)) { return false; }
        return true;
    }

    #endregion

    #region Pars Str
    /// <summary>分割文本</summary>
    public static string ValidLen(string tx, int len)
    {
        if (len < 0 || 2 * tx.Length <= len) { return tx; }
        StringBuilder sb = new StringBuilder();
        int curLen = 0; 
        foreach (char c in tx) 
        {
            if (c != '\n')
            {
                curLen += (IsAsc(c) ? 1 : 2);
                if (curLen > len) { break; } // break to enter next line
            }
            sb.Append(c);
        }
        return sb.ToString();
    }

    /// <summary>分割文本(换行符) - 空格 ☆☆☆ fast(不支持'\n')</summary>
    public static string BreakLineDe(string tx, int len)
    {
        tx = tx.Replace(" \n", "\n");
        tx = tx.Replace("\n ", "\n");
        tx = tx.Replace(" ", "\n");
        string[] words = tx.Split('\n');
        StringBuilder sb = new StringBuilder();
        int curLen = 0;
        if (words.Length <= 1)
        {
            return BreakLineComm(tx, len);
        }
        for (int index = 0; index < words.Length; index++)
        {
            string word = words[index];
            if (curLen + word.Length > len)
            {
                sb.Append('\n');
                curLen = 0;
            }
            curLen += word.Length + 1;
            sb.Append(word);
            sb.Append(" ");
        }
        return sb.ToString();
    }
    /// <summary>分割文本(换行符) - 汉字 ★★★ slow(支持'\n')</summary>
    public static string BreakLineComm(string tx, int len)
    {
        if (len < 0 || 2 * tx.Length <= len) { return tx; }
        if (len < 2) { return string.Empty; }
        StringBuilder sb = new StringBuilder();
        int curLen = 0;
        char pre = ' ';
        foreach (char c in tx) 
        { 
            bool IsCjkEn = false;
            if (c == '\n') { curLen = 0; }
            else
            {
                int clen = (IsAsc(c) ? 1 : 2);
                if (curLen + clen > len)
                {
                    curLen = clen;
                    if ((!IsBlankDot(pre)) && IsBlankDot(c))
                    {
                        sb.Append(c);
                        IsCjkEn = true;
                    }
                    else { }
                    sb.Append('\n'); // break to enter next line
                }
                else
                {
                    curLen += clen;
                }
            }
            if (!IsCjkEn) { sb.Append(c); }
            pre = c;
        }
        return sb.ToString();
    }
    /// <summary>分割文本(换行符)</summary>
    public static string BreakLine(string tx, int len)
    {
        if (SwithPlat.IsWestern())
        {
            return BreakLineDe(tx, len); // German Arabic
        }
        return BreakLineComm(tx, len);
    }
    public static string BreakLinesWithN(string tx)
    {
        if (tx == null) { return null; }
        string[] arr = tx.Split('\n');
        StringBuilder sb = new StringBuilder();
        for (int i = 0; i < arr.Length; i++)
        {
            sb.Append(arr[i]);
            if (i != arr.Length - 1)
            {
                sb.Append("\n");
            }
        }
        return sb.ToString();
    }

    /// <summary>分割文本(换行符) - 空格 ☆☆☆ fast(不支持'\n')</summary>
    public static string[] BreakLinesDe(string tx, int len)
    {
        tx = tx.Replace(" \n", "\n");
        tx = tx.Replace("\n ", "\n");
        tx = tx.Replace(" ", "\n");
        List<string> lines = new List<string>();
        string[] words = tx.Split('\n');
        StringBuilder sb = new StringBuilder();
        for (int index = 0; index < words.Length; index++)
        {
            string word = words[index];
            if (sb.Length + word.Length > len)
            {
                lines.Add(sb.ToString());
                sb.Length = 0;
            }
            if (sb.Length != 0)
            {
                sb.Append(" ");
            }
            sb.Append(word);
        }
        if (sb.Length != 0)
            lines.Add(sb.ToString());
        return lines.ToArray();
    }
    /// <summary>分割文本(换行符) - 汉字 ★★★ slow(支持'\n')</summary>
    public static string[] BreakLines(string tx, int len)
    {
        if (SwithPlat.IsWestern())
        {
            return BreakLinesDe(tx, len); // German Arabic
        }

        if (len < 0 || 2 * tx.Length <= len) { return new string[] { tx }; }
        if (len < 2) { return new string[] { string.Empty }; }
        List<string> lines = new List<string>();
        StringBuilder sb = new StringBuilder();
        int curLen = 0;
        char pre = ' ';
        foreach (char c in tx)
        {
            bool IsCjkEn = false;
            if (c == '\n') { curLen = 0; lines.Add(sb.ToString()); sb.Length = 0; }
            else
            {
                int clen = (IsAsc(c) ? 1 : 2);
                if (curLen + clen > len)
                {
                    curLen = clen;
                    if ((!IsBlankDot(pre)) && IsBlankDot(c))
                    {
                        sb.Append(c);
                        IsCjkEn = true;
                    }
                    else { }
                    lines.Add(sb.ToString()); // break to enter next line
                 sb.Length = 0;
                }
                else
                {
                    curLen += clen;
                }
                if (!IsCjkEn) { sb.Append(c); }
                pre = c;
            }
        }
        lines.Add(sb.ToString());
        return lines.ToArray();
    }

    public static string Concat(string[] texts)
    {
        StringBuilder sb = new StringBuilder();
        for (int i = 0; i < texts.Length; i++)
        {
            if (i > 0) { sb.Append("\n"); }
            sb.Append(texts[i]);
        }
        return sb.ToString();
    }
    public static T[] Concat<T>(T[] t1, T[] t2)
    {
        if (t1 == null) { t1 = new T[0]; }
        if (t2 == null) { t2 = new T[0]; }
        T[] ts = new T[t1.Length + t2.Length];
        t1.CopyTo(ts, 0);
        t2.CopyTo(ts, t1.Length);
        return ts;
    }
    public static Color Colour(float r, float g, float b)
    {
        return new Color(r / 255.0f, g / 255.0f, b / 255.0f);
    }
    public static Color Colour(float r, float g, float b, float a)
    {
        return new Color(r / 255.0f, g / 255.0f, b / 255.0f, a / 255.0f);
    }
    public static void SetColor(Transform root, Color color)
    {
        bool hasChild = false;
        foreach (Transform child in root)
        {
            hasChild = true;
            SetColor(child, color);
        }
        if (hasChild) { return; }
        root.renderer.sharedMaterial.color = color;
    }
    #endregion

    #region Time Prefs
    /// <summary>Time.scale</summary>
    public static void ScaleTime(float scale)
    {
        Time.timeScale = scale;
        Time.fixedDeltaTime = scale * Global.i.fixDTime;
    }
    /// <summary>暂停</summary>
    public static void Pause() { ScaleTime(0); }
    /// <summary>恢复</summary>
    public static void Revert() { ScaleTime(1); }
    /// <summary>退出</summary>
    public static void Quit(object param)
    {
        PlayerPrefs.Save();
        Application.Quit();
        #if UNITY_IPHONE || UNITY_SAMSUNG
        NativeToolkitBinding.Exit();
        #endif
    }
    public static void MemoryUp()
    {
        GC.Collect();
    }
    public static void MemoryUpDeep()
    {
        FingerManager.i.ManualUp();
        Native.i.LoadLv("Empty"); // clear players image memory
        Resources.UnloadUnusedAssets();
        MemoryUp();
    }
    public static bool HasPrefs(string key)
    {
        return PlayerPrefs.HasKey(key);
    }
    public static void SetPrefs(string key, int val) 
    {
        PlayerPrefs.SetInt(key, val);
    }
    public static void SetPrefs(string key, float val) 
    {
        PlayerPrefs.SetFloat(key, val);
    }
    public static void SetPrefs(string key, string val)  
    {
        PlayerPrefs.SetString(key, val);
    }
    public static int GetIntPrefs(string key)
    {
        return PlayerPrefs.GetInt(key);
    }
    public static int GetIntPrefs(string key, int dftVal)
    {
        return PlayerPrefs.GetInt(key, dftVal);
    }
    public static float GetFloatPrefs(string key)
    {
        return PlayerPrefs.GetFloat(key);
    }
    public static float GetFloatPrefs(string key, float dftVal)
    {
        return PlayerPrefs.GetFloat(key, dftVal);
    }
    public static string GetStrPrefs(string key)
    {
        return PlayerPrefs.GetString(key);
    }
    public static string GetStrPrefs(string key, string dftVal)
    {
        return PlayerPrefs.GetString(key, dftVal);
    }
    public static void DelPrefs()
    {
        PlayerPrefs.DeleteAll();
    }
    public static void DelPrefs(string key)
    {
        PlayerPrefs.DeleteKey(key);
    }
    #endregion

    #region Pix
    public static Texture2D WWWTexture(WWW res)
    {
        if (!string.IsNullOrEmpty(res.error)) { return null; }
        Texture2D tt = res.texture;

        tt.Compress(true); // more memory
        return tt;
    }

    public static Texture2D WWWTexture(WWW res, int h, int v)
    {
        return WWWTexture(res, h, v, false, false);
    }
    public static Texture2D WWWTexture(WWW res, int h, int v, bool isAlpha)
    {
        return WWWTexture(res, h, v, isAlpha, false);
    }
    public static Texture2D WWWTexture(WWW res, int h, int v, bool isAlpha, bool isMip)
    {
        return WWWTexture(res);
    }
    #endregion

    #region GUIXT
    public static void DftTx(params GUIText[] txs)
    {
        foreach (GUIText tx in txs) { DftTx(tx); }
    }
    public static void DftTx(GUIText tx)
    {
        tx.font = Global.i.font;
        tx.material = Global.i.fontOrgMat;
        tx.anchor = TextAnchor.MiddleCenter;
    }
    #endregion

    #region Native
    /// <summary>已弃用,原生TextField代替输入效果</summary>
    public static string ConvPw(string pw)
    {
        if (string.IsNullOrEmpty(pw)) { return string.Empty; }
        StringBuilder sb = new StringBuilder();
        for (int i = 0; i < pw.Length; i++)
        {
            sb.Append('*');
        }
        return sb.ToString();
    }
    public static void ScaleGui()
    {
        if (!Debug.isDebugBuild) { return; }
        GUI.matrix = GuiMatrix();
    }
    public static Matrix4x4 GuiMatrix()
    {
        if (!Global.i.isSetGuiMatrix)
        {
            Global.i.isSetGuiMatrix = true;
            Vector3 sc = new Vector3(Cons.hPer, Cons.vPer, 1);
            Global.i.guiMatrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, sc);
        }
        return Global.i.guiMatrix;
    }
    public static string GuiFocus()
    {
        return GUI.GetNameOfFocusedControl();
    }
    public static void GuiFocus(string id)
    {
        GUI.SetNextControlName(id);
    }
    public static bool IsGuiFocus(string id)
    {
        return id == GuiFocus();
    }
    public static string DelShell(string tx)
    {
        if (tx.EndsWith("|")) { return tx.Substring(0, tx.Length - 1); }
        return tx;
    }
    public static string AddShell(string tx)
    {
        if (tx.EndsWith("|")) { return tx; }
        return (tx + "|");
    }
    #endregion

    #region Draw
    /// <summary>Create a Texture2D RGBA32</summary>
    public static Texture2D Bld1PxTt(float r, float g, float b)
    {
        return Bld1PxTt(r, g, b, 255f);
    }
    /// <summary>Create a Texture2D RGBA32</summary>
    public static Texture2D Bld1PxTt(float r, float g, float b, float a)
    {
        Color c = Tool.Colour(r, g, b, a);
        return Bld1PxTt(c);
    }
    /// <summary>Create a Texture2D RGBA32</summary>
    public static Texture2D Bld1PxTt(Color color)
    {
        Texture2D tt = new Texture2D(1, 1, TextureFormat.RGBA32, false);
        tt.SetPixel(0, 0, color);
        tt.Apply();
        return tt;
    }
    #endregion

    #region Random
    public static int Rdm(int n) { return Rdm(0, n); }
    public static int Rdm(int min, int max) { return Random.Range(min, max); }
    public static float Rdm(float n) { return Rdm(0, n); }
    public static float Rdm(float min, float max) { return Random.Range(min, max); }
    /// <summary>0 ~ 1</summary>
    public static float Rdm() { return Rdm(1f); }
    /// <summary>chance per 1</summary>
    public static bool IsRdm(float per) { return (Rdm() < per); }
    #endregion

    #region Other
    public static T[] Split<T>(string val, char s)
    {
        string[] strs = val.Split(s);
        T[] ts = new T[strs.Length];
        T t = default(T);
        for (int i = 0; i < strs.Length; i++)
        {
            string str = strs[i];
            object o = t;
            if (t == null) { o = str; }
            else if (str != string.Empty)
            {
                if (t is int) { o = int.Parse(str); }
                else if (t is float) { o = float.Parse(str, System.Globalization.CultureInfo.InvariantCulture); }
                else if (t is bool) { o = (str == "1"); }
                else if (t is DateTime) { o = DateTime.Parse(str); }
            }
            ts[i] = (T)o;
        }
        return ts;
    }
    public static void Void(object param)
    {

    }
    #endregion

    public static void MarkSysInfo()
    {
        Native.i.AddMarkParam("Device Model Name", SystemInfo.deviceModel);
        Native.i.AddMarkParam("Device Mobile Equipment IDentifier", SystemInfo.deviceUniqueIdentifier);
        Native.i.AddMarkParam("Operating System", SystemInfo.operatingSystem);
        Native.i.AddMarkParam("CPU Type", SystemInfo.processorType);
        Native.i.AddMarkParam("Memory Size", SystemInfo.systemMemorySize + " MB");
        Native.i.AddMarkParam("GPU Type", SystemInfo.graphicsDeviceName + " @ " + SystemInfo.graphicsDeviceVendor);
        Native.i.AddMarkParam("GPU Identity", SystemInfo.graphicsDeviceID + "-" + SystemInfo.graphicsDeviceVendorID);
        Native.i.AddMarkParam("Graphics Shader Level", SystemInfo.graphicsShaderLevel);
        Native.i.AddMarkParam("Supports Image Effects", SystemInfo.supportsImageEffects);
        Native.i.MarkParam("Launch Application");
    }
    public static string SysInfo()
    {
        StringBuilder sb = new StringBuilder();
        sb.Append("Model: ");
        sb.Append(SystemInfo.deviceModel);
        sb.Append("\n");
        sb.Append("MEID: ");
        sb.Append(SystemInfo.deviceUniqueIdentifier);
        sb.Append("\n");
        sb.Append("Sys: ");
        sb.Append(SystemInfo.operatingSystem);
        sb.Append("\n");
        sb.Append("CPU: ");
        sb.Append(SystemInfo.processorType);
        sb.Append("\n");
        sb.Append("Memory: ");
        sb.Append(SystemInfo.systemMemorySize);
        sb.Append(" MB\n");
        sb.Append("GPU: ");
        sb.Append(SystemInfo.graphicsDeviceName);
        sb.Append(" @ ");
        sb.Append(SystemInfo.graphicsDeviceVendor);
        sb.Append("\n");
        sb.Append("GPUID: ");
        sb.Append(SystemInfo.graphicsDeviceID);
        sb.Append("-");
        sb.Append(SystemInfo.graphicsDeviceVendorID);
        sb.Append("\n");
        sb.Append("ShaderLv: ");
        sb.Append(SystemInfo.graphicsShaderLevel);
        sb.Append("\n");
        sb.Append("ImgEffect: ");
        sb.Append(SystemInfo.supportsImageEffects);
        sb.Append("\n");
        return sb.ToString();
    }
    /// <summary>T=(-v+√(v²+2as))/a</summary>
    public static float TimeByVAS(float v, float a, float s)
    {
        float temp = Mathf.Sqrt(v * v + 2 * a * s) - v;
        return temp / a;
    }
    /// <summary>v=√(v²+2as)</summary>
    public static float VelocityByVAS(float v, float a, float s)
    {
        return Mathf.Sqrt(2 * a * s + v * v);
    }
    /// <summary>v=v0+at</summary>
    public static float VelocityByVAT(float v, float a, float t)
    {
        return (v + a * t);
    }
    /// <summary>s=(v0+vt)t/2</summary>
    public static float SpaceByVVT(float v0, float vt, float t)
    {
        float v = v0 + vt;
        return (v * t / 2);
    }
    /// <summary>s=vt+at²/2</summary>
    public static float SpaceByVAT(float v, float a, float t)
    {
        return (v * t + a * t * t / 2);
    }
    public static string Datetime()
    {
        return DateTime.Now.ToString();
    }
    public static void ConvArr2Dic<T>(IEnumerable arr, ref Dictionary<string, T> dic) where T : UnityEngine.Object
    {
        if (dic == null) { dic = new Dictionary<string, T>(); }
        foreach (T o in arr) { dic[o.name] = o; }
    }
    public static string EnterLines(string strSrc, int len)
    {
        if (strSrc == null || len <= 0) { return null; }
        int pendingLineCnt = (strSrc.Length / len);
        Debug.Log("lien count ==" + pendingLineCnt);
        string rst = string.Empty;
        for (int i = 0; i <= pendingLineCnt; i++)
        {
            int pendingChars = len;
            if (pendingChars + i * len > strSrc.Length)
            {
                pendingChars = strSrc.Length - i * len;
            }
            string lineStr = strSrc.Substring(i * len, pendingChars);
            lineStr += "\n";
            rst += lineStr;
        }
        return rst;
    }
    public static void InitTextMesh(TextMesh txtMesh, Font font, Material mat, string txt)
    {
        InitTextMesh(txtMesh, font, mat, txt, Vector3.one);
    }
    public static void InitBtnTextMesh(TextMesh txtMesh, string txt = null)
    {
        InitTextMesh(txtMesh, Global.i.btnFont, Global.i.btnMat, txt, Vector3.one);
    }
    public static void InitContentTextMesh(TextMesh txtMesh, string txt = null)
    {
        InitTextMesh(txtMesh, Global.i.nFont, Global.i.nFontMat, txt, Vector3.one);
    }
    public static void InitTextMesh(TextMesh txtMesh, Font font, Material mat, string txt, Vector3 scale)
    {
        if (font != null)
        {
            txtMesh.font = font;
        }
        if (mat != null)
        {
            txtMesh.renderer.sharedMaterial = mat;
        }
        if (txt != null)
        {
            txtMesh.text = txt;
        }
        txtMesh.transform.localScale = scale;
    }

    /*************************************  NGUI  *************************************/
    /// <summary>SetActiveRecursively(1x Active && 2xRenderer [both(Not close child?)->
    ///     root + child] BTN,close child) + 当有children时，会隐藏孩子，NGUITools.SetActive是
    ///     只隐藏孙子(renderer , enabled?)</summary>
    public static void NGUIActive(Transform tf, bool state)
    {
        if (tf == null) { return; }
        NGUITools.SetActive(tf.gameObject, state);
    }
    public static void NGUIActive(GameObject go, bool state)
    {
        NGUITools.SetActive(go, state);
    }
    public static void NGUIActive(bool state, params GameObject[] gos)
    {
        if (gos == null || gos.Length <= 0) { return; }
        foreach (GameObject go in gos)
        {
            if (go == null) { continue; }
            NGUIActive(go, state);
        }
    }
    public static void NGUIActive(bool state, params Transform[] tfs)
    {
        if (tfs == null || tfs.Length <= 0) { return; }
        foreach (Transform tf in tfs)
        {
            if (tf == null) { continue; }
            NGUIActive(tf, state);
        }
    }

    /// <summary>字符串为null或itemsEmpty为true，均返回true</summary>
    public static bool IsEmpty(string str) { return (str == null || str.Length == 0); }

    /// <summary>设置激活, 单处无处引用</summary>
    public static void SetActiveSelf(GameObject obj, bool bActive)
    {
        if (obj != null) { NGUITools.SetActiveSelf(obj, bActive); }
    }

    /// <summary>设置激活，包含孩子, 单处无处引用</summary>
    public static void SetObjActive(GameObject obj, bool bActive)
    {
        if (obj != null)
        {
            SetActiveSelf(obj, bActive);
            SetChildActive(obj, bActive);
        }
    }

    public static void SetChildActive(GameObject obj, bool bActive)
    {
        if (obj != null)
        {
            for (int i = 0, imax = obj.transform.GetChildCount(); i < imax; i++)
            {
                Transform t = obj.transform.GetChild(i);
                SetObjActive(t.gameObject, bActive);
            }
        }
    }

    public static bool IsObjActive(GameObject obj)
    {
        if (obj == null) { return false; }
        return NGUITools.GetActive(obj);
    }

    /// <summary>通过btn弹出层上的panel层上的sprite，panel层无Sprite，子层为tex+label？</summary>
    public static UISprite GetBtnSprite(GameObject btnObj)
    {
        Transform panel = null;
        UISprite sp = null;
        for (int i = 0; i < btnObj.transform.childCount; i++)
        {
            panel = btnObj.transform.GetChild(i);
            sp = panel.GetComponent<UISprite>();
            if (sp != null)
            {
                return sp;
            }
        }
        return null;
    }

    public static TextMesh GetBtnText(GameObject btnObj)
    {
        Transform panel = null;
        TextMesh txt = null;
        for (int i = 0; i < btnObj.transform.childCount; i++)
        {
            panel = btnObj.transform.GetChild(i);
            txt = panel.GetComponent<TextMesh>();
            if (txt != null)
            {
                return txt;
            }
        }
        return null;
    }

    public static void DestroyAllChild(Transform tfParent)
    {
        if ((tfParent == null) || (tfParent.GetChildCount() == 0)) { return; }
        for (int i = 0; i < tfParent.GetChildCount(); i++)
        {
            Tool.Destroy(tfParent.GetChild(i).gameObject);
        }
    }

    /// <summary>旋转：time！=0旋转不变，speed依赖time！=0 或 time！=0旋转将起效</summary>
    public static TweenRotation SetTweenRotation(GameObject obj, float fDelay, float fDuration,
                                Vector3 vFrom, Vector3 vTo)
    {
        TweenRotation tween = obj.GetComponent<TweenRotation>();
        if (tween == null)
        {
            tween = (TweenRotation)obj.AddComponent("TweenRotation");
        }
        tween.method = UITweener.Method.EaseInOut;
        tween.delay = fDelay;
        tween.duration = fDuration;
        tween.from = vFrom;
        tween.to = vTo;
        UITweener.Begin<TweenRotation>(obj, fDuration);
        return tween;
    }
    /*************************************  NGUI  *************************************/

    /*************************************  PlayerPrefs  *************************************/
    static public string GetPlayerPrefsString(string key)
    {
        return PlayerPrefs.GetString(key);
    }
    
    static public int GetPlayerPrefsInt(string key)
    {
        return PlayerPrefs.GetInt(key);
    }
    
    static public bool HasPlayerPrefs(string key)
    {
        return PlayerPrefs.HasKey(key);
    }

    static public void SetPlayerPrefsInt(string key, int val)
    {
        PlayerPrefs.SetInt(key, val);
        PlayerPrefs.Save();
    }

    static public void SetPlayerPrefsStr(string key, string val)
    {
        PlayerPrefs.SetString(key, val);
        PlayerPrefs.Save();
    }
    /*************************************  PlayerPrefs  *************************************/
}

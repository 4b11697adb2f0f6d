// Font of a GUIText (FontTool): the buttons' font or the content font.
public enum FontType
{
    BTN,
    CONTENT
}

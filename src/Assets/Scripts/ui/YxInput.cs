using UnityEngine;

// The project's text input: NGUI's UIInput drawing into a TextMesh label. Selecting it (NGUI's OnSelect)
// opens the device keyboard, whose text it follows until done. An empty input shows mDefaultText.
public class YxInput : MonoBehaviour
{
    public TextMesh label;
    public int maxChars = 0;

    [HideInInspector]
    public string mDefaultText = string.Empty;

    private string mText = string.Empty;
    private bool mDoInit = true;
    private bool mSelected;
    private iPhoneKeyboard mKeyboard;

    void Awake()
    {
        Init();
    }

    // The label's text at start is the default one.
    private void Init()
    {
        if (!mDoInit) return;
        mDoInit = false;
        if (label == null) label = GetComponentInChildren<TextMesh>();
        if (label != null && string.IsNullOrEmpty(mDefaultText)) mDefaultText = label.text ?? string.Empty;
    }

    // Takes what the label shows now as the input's text (the default text counts as empty).
    public void InitManual()
    {
        Init();
        mText = label == null || label.text == mDefaultText ? string.Empty : label.text;
    }

    public string text
    {
        get
        {
            Init();
            return mText;
        }
        set
        {
            Init();
            mText = value ?? string.Empty;
            if (maxChars > 0 && mText.Length > maxChars) mText = mText.Substring(0, maxChars);
            if (label != null) label.text = mText.Length == 0 && !mSelected ? mDefaultText : mText;
        }
    }

    public string labelText
    {
        get
        {
            Init();
            return label == null ? mText : label.text;
        }
        set
        {
            text = value;
        }
    }

    public void SetTxtAndDefault(string str)
    {
        mDefaultText = str ?? string.Empty;
        text = str;
    }

    void OnSelect(bool isSelected)
    {
        if (!enabled || mSelected == isSelected) return;
        mSelected = isSelected;
        if (isSelected)
        {
            mKeyboard = iPhoneKeyboard.Open(mText, iPhoneKeyboardType.Default, false, false, false);
        }
        else if (mKeyboard != null)
        {
            mKeyboard.active = false;
            mKeyboard = null;
        }
        text = mText;
    }

    void Update()
    {
        if (mKeyboard == null) return;
        if (mKeyboard.text != mText) text = mKeyboard.text;
        if (mKeyboard.done) OnSelect(false);
    }
}

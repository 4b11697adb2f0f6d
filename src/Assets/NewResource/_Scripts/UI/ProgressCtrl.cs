using UnityEngine;


/// <summary>
/// Draws a horizontal bar whose length is m_curValue out of m_maxSize, scaled to the width of
/// m_midBg. Callers set the size and value, then call activeUse(true). While active, each Update
/// resizes m_midBar with its left edge fixed and places the optional m_rightmBar at its right end.
/// When the value reaches the maximum it is clamped and drawing stops, so a later value change
/// needs activeUse(true) again.
/// </summary>
public class ProgressCtrl : MonoBehaviour
{
    public GameObject m_midBar;
    public GameObject m_midBg;
    public GameObject m_rightmBar;
    private GameObject m_leftpBar;
    private GameObject m_leftBg;
    private GameObject m_rightBg;
    private float m_curValue;
    private bool m_bActive = false;
    private float m_maxSize = 100.0f;
    private float m_stepSize = 1.0f;

    public void SetSize(int stepSize, int MaxSize)
    {
        m_maxSize = MaxSize;
        m_stepSize = stepSize;
    }

    public void SetCurValue(float curValue)
    {
        m_curValue = curValue;
    }

    public void AddCurValue(float addValue)
    {
        m_curValue += addValue;
    }

    public float GetCurValue()
    {
        return m_curValue;
    }

    public float GetMaxValue()
    {
        return m_maxSize;
    }

    public float GetStepValue()
    {
        return m_stepSize;
    }

    public void activeUse(bool bActive)
    {
        m_bActive = bActive;

    }

    /// <summary>
    /// Advances by one step per call, and only while active. The step is set by the first argument
    /// of SetSize.
    /// </summary>
    public void UpdateBar()
    {
        if (m_bActive)
        {
            m_curValue += m_stepSize;
        }
    }

    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (m_bActive)
        {
            Posi();

            // The clamp runs after drawing, and turning the bar inactive means it is not redrawn
            // afterwards.
            if (m_curValue >= m_maxSize)
            {
                m_bActive = false;
                m_curValue = m_maxSize;
            }

        }
    }

    private void Posi()
    {
        if (m_bActive)
        {
            Vector3 firstPosi = m_midBar.transform.localPosition;
            Vector3 firstScale = m_midBar.transform.localScale;
            // The left edge is kept fixed: centre minus half the width. Example: centre 0 and
            // width 100 gives -50. With a background width of 200, max 5 and value 3, the bar is
            // 120 wide and its new centre is -50 + 60 = 10.
            float fmPbarlen = firstPosi.x - firstScale.x / 2;
            float fMbarEndlen = m_midBg.transform.localScale.x;
            float fMbarendParsent = fMbarEndlen / m_maxSize;
            float fbarLen = fMbarendParsent * m_curValue;
            firstScale.x = fbarLen;
            m_midBar.transform.localScale = firstScale;
            firstPosi.x = fmPbarlen + firstScale.x / 2;
            m_midBar.transform.localPosition = firstPosi;

            if (m_rightmBar != null)
            {
                Vector3 rScale = m_rightmBar.transform.localScale;
                // The right cap's centre moves to the bar's right edge plus half the cap's own
                // width, so the cap touches the bar's end.
                firstPosi.x += firstScale.x / 2 + rScale.x / 2;
                m_rightmBar.transform.localPosition = firstPosi;

            }
        }
    }

}

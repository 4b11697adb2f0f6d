/*
 * Fills one row of the family member list from a FamilyPerson and controls whether that row's
 * visit button shows. The list owner sets data and index, then calls InitUI. InitUI writes the
 * texts, picks the alternating background and hides the visit button. Selected later shows the
 * button for the chosen row, but never for an empty row or for the current user's own row.
 */
using UnityEngine;

public class FMItemEvent : MonoBehaviour {

    public TextMesh txt_name;

    public TextMesh txt_lv;

    public TextMesh txt_juanxian;

    public TextMesh txt_zhiwei;

    public UISprite bg;

    public FamilyPerson data;

    public Transform t_visit;

    public TextMesh txt_visit;

    /// <summary>
    /// Row parity set by the list owner: 0 picks the itembg sprite and 1 picks itembg2. Any other
    /// value leaves the background unchanged.
    /// </summary>
    [HideInInspector]
    public int index;

    void Start()
    {
        InitFont();
    }

    /// <summary>
    /// The level, t_juanxian and post fields are optional and null-checked, while txt_name and
    /// txt_visit are used unchecked, so they must be assigned.
    /// </summary>
    void InitFont()
    {
        txt_name.font = Global.i.nFont;
        txt_name.renderer.material = Global.i.nFontMat;
        if(txt_lv != null)
        {
            txt_lv.font = Global.i.nFont;
            txt_lv.renderer.material = Global.i.nFontMat;
        }
        if(txt_juanxian != null)
        {
            txt_juanxian.font = Global.i.nFont;
            txt_juanxian.renderer.material = Global.i.nFontMat;
        }
        if(txt_zhiwei != null)
        {
            txt_zhiwei.font = Global.i.nFont;
            txt_zhiwei.renderer.material = Global.i.nFontMat;
        }

        txt_visit.font = Global.i.btnFont;
        txt_visit.renderer.material = Global.i.btnMat;
        txt_visit.text = LocalLang.UITxtConst.BTNVISIT;
    }


	/// <summary>
	/// With no data every text is cleared so an empty slot shows blank. The post text is looked up
	/// by data.t_post in FamilyPostMgr's post table. It ends by deselecting, so a reused row never
	/// keeps a visible visit button.
	/// </summary>
	public void InitUI()
    {
        if (data == null)
        {
            if (txt_lv != null)
            {
                txt_lv.text = string.Empty;
            }
            txt_name.text = string.Empty;
            if (txt_juanxian != null)
            {
                txt_juanxian.text = string.Empty;
            }
            if (txt_zhiwei != null)
            {
                txt_zhiwei.text = string.Empty;
            }
        }
        else
        {
            txt_name.text = data.t_name;
            if (txt_lv != null)
            {
                txt_lv.text = data.t_lv.ToString();
            }
            if (txt_juanxian != null)
            {
                txt_juanxian.text = data.t_juanxian.ToString();
            }
            if (txt_zhiwei != null)
            {
                txt_zhiwei.text = FamilyPostMgr.i.postAuthoryDic[data.t_post].postName;
            }
        }
        if(index == 0)
        {
            bg.spriteName = "itembg";
        }
        else if(index == 1)
        {
            bg.spriteName = "itembg2";
        }
        Selected(false);
	}

    /// <summary>
    /// The visit button is shown only when isShow is true, the row has data and the member is not
    /// the current user; otherwise it is hidden.
    /// </summary>
    public void Selected(bool isShow)
    {
        if (data == null)
        {
            NGUITools.SetActive(t_visit.gameObject, false);
            return;
        }
        if(data.t_userid == DataFactory.MyUserId)
        {
            NGUITools.SetActive(t_visit.gameObject, false);
            return;
        }
        NGUITools.SetActive(t_visit.gameObject, isShow);
    }

    /// <summary>
    /// Starts a visit to this row's member, then calls OnDestroy on the family UI.
    /// </summary>
    void Visit()
    {
        ParkMgr.i.VisitUser(data.t_userid);
        FamilyUI.i.OnDestroy();
    }
}

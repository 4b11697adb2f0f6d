/*
 * Shows one award tier. SetItemProp records the tier id, writes a description containing the
 * required value, and lays out one icon per reward entry. SetReceiveBtnState restyles the claim
 * button from a state code: 1 gives the received look, 2 makes the button clickable, and 3 shows
 * it disabled. AwardID exposes the tier id for callers.
 */
using System.Collections.Generic;
using UnityEngine;

public class ActivityItemUI : MonoBehaviour
{
    public TextMesh m_direction;
    public GameObject m_btn_receive;
    public GameObject m_awardPrefab;
    public Transform m_awardParent;


    private int m_award_id;


    public int AwardID
    {
        get { return m_award_id; }
    }


    public void SetItemProp(ActivityAward award)
    {
        m_award_id = award.m_id;

        if(m_direction != null)
        {
            // Colour built from byte components divided by 255.
            ActivityUI.SetTextColor(m_direction, new Color(0x57/(0.0f+0xff), 0x2f/(0.0f+0xff), 0));

            // The required value sits in brackets between two localized phrases.
            m_direction.text = LocalLang.ACTIVITY.BTN_REGISTER + "【" + award.m_requireVal + "】" + LocalLang.ACTIVITY.REGISTER_DIRECTION_2;
        }

        SetAwardItem(award.m_awardDic);
    }


    /// <summary>
    /// Lays rewards out in one row starting at x = -170 with a gap of 88, so the third reward sits
    /// at -170 + 2 * 88 = 6. Positions follow the dictionary's enumeration order, and nothing is
    /// created when m_awardPrefab is null. Each copy is named award_&lt;index&gt;_&lt;key&gt;.
    /// </summary>
    private void SetAwardItem(Dictionary<string, int> dic)
    {
        int count = dic.Count;

        int index = 0;

        foreach (string key in dic.Keys)
        {
            if (m_awardPrefab != null)
            {
                GameObject item = Tool.Inst(m_awardPrefab);

                item.transform.name = "award_" + index + "_" + key;

                item.transform.parent = m_awardParent;

                item.transform.localPosition = new Vector3(-170 + index * 88, -20, 0);

                item.transform.localScale = Vector3.one;

                TextMesh lbl_num = item.transform.FindChild("lbl_num").GetComponent<TextMesh>();

                if (lbl_num != null)
                {
                    ActivityUI.SetTextColor(lbl_num, Color.white);

                    // Amount shown as X followed by the count, e.g. "X3".
                    lbl_num.text = "X" + dic[key];
                }

                UITexture icon = item.transform.FindChild("icon").GetComponent<UITexture>();

                if (icon != null)
                {
                    // This one key loads its texture by path under icon/; every other key goes
                    // through GetIconTt.
                    if (key == "60100001")
                    {
                        icon.mainTexture = Store.i.GetRes<Texture>("icon/" + key);

                    }
                    else
                    {
                        icon.mainTexture = Store.i.GetIconTt(key);
                    }
                }

                index++;
            }
        }
    }


    /// <summary>
    /// Looks up the label, background sprite and collider under m_btn_receive. If any is missing it
    /// returns with the button unchanged, and a state code other than 1, 2 or 3 also changes
    /// nothing.
    /// </summary>
    public void SetReceiveBtnState(int state)
    {
        TextMesh lbl_receive = m_btn_receive.transform.FindChild("lbl_receive").GetComponent<TextMesh>();

        if (lbl_receive == null)
        {
            Debug.Log("[ActivityItemUI]  没有找到textmesh");

            return;
        }

        UISprite background = m_btn_receive.transform.FindChild("Background").GetComponent<UISprite>();

        if (background == null)
        {
            Debug.Log("[ActivityItemUI]  没有找到uisprite");

            return;
        }

        BoxCollider boxcollider = m_btn_receive.GetComponent<BoxCollider>();

        if (boxcollider == null)
        {
            Debug.Log("[ActivityItemUI]  没有找到boxcollider");

            return;
        }

        switch (state)
        {
            case 1:
                {
                    lbl_receive.text = LocalLang.ACTIVITY.BTN_HAVE_RECEIVE;

                    background.spriteName = "button_have_receive";

                    // Disabling the collider blocks clicks; only state 2 enables it.
                    boxcollider.enabled = false;

                    // Switches the label to its second material for the received look; states 2
                    // and 3 restore the first, so the renderer needs at least two materials.
                    lbl_receive.GetComponent<MeshRenderer>().material = lbl_receive.GetComponent<MeshRenderer>().materials[1];

                    ActivityUI.SetTextColor(lbl_receive, new Color(70/(0.0f+0xff), 3/(0.0f+0xff), 25/(0.0f+0xff)));
                }
                break;
            case 2:
                {
                    lbl_receive.text = LocalLang.ACTIVITY.BTN_RECEIVE;

                    background.spriteName = "button_can_receive";

                    boxcollider.enabled = true;

                    lbl_receive.GetComponent<MeshRenderer>().material = lbl_receive.GetComponent<MeshRenderer>().materials[0];

                    ActivityUI.SetTextColor(lbl_receive, Color.white);
                }
                break;
            case 3:
                {
                    lbl_receive.text = LocalLang.ACTIVITY.BTN_RECEIVE;

                    background.spriteName = "button_cannot_receive";

                    boxcollider.enabled = false;

                    lbl_receive.GetComponent<MeshRenderer>().material = lbl_receive.GetComponent<MeshRenderer>().materials[0];

                    ActivityUI.SetTextColor(lbl_receive, Color.white);
                }
                break;
        }

    }
}

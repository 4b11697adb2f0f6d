/*
 * Handles the room UI's buttons: opening the settings panel for the current store, returning to
 * the street, and a throttled manual refresh that redraws the scene's cells.
 */
using UnityEngine;
using System;

public class AuctionHouseUI : MonoBehaviour
{
    private static AuctionHouseUI _ins;
    public static AuctionHouseUI i { get { return _ins; } }

    public Transform m_tranPreviewUI;
    public GameObject m_objSettingBtn;

    public void OnClickSettingUI()
    {
        AuctionHouseSettingUI.i.SetData(AuctionHouseMgr.i.m_CurrentStoredata);
    }

    public void OnClickExitHouse()
    {
       
        AuctionStreetScene.LoadStreet(Locale.AuctionStreet);
    }

    public void OnClickRefreshBtn()
    {
        if (!AuctionHouseMgr.i.IsCanFresh)
        {
            NoticeUi.iNote(LocalLang.FRESH_IS_TOO_BUSY);
            return;
        }

        // The timestamp is taken before the request is sent, so repeated clicks are refused while
        // the reply is still pending.
        AuctionHouseMgr.i.m_lastFreshTime = DateTime.Now;

        AuctionHouseLogic.SendGetAuctionHouseData(AuctionHouseMgr.i.m_CurrentStoredata, Fresh);
    }

    public void Fresh(object param)
    {
        // The reply can arrive after the house is left, so without a scene instance nothing is
        // redrawn.
        if (null == AuctionHouseScene.i)
        {
            return;
        }
        AuctionHouseScene.i.Fresh();

    }

    void Awake()
    {
        transform.parent = AuctionHouseScene.i.transform;
        _ins = this;
    }

    void Start()
    {
        // The settings button is shown only when the store belongs to the user's family and either
        // no family info is loaded or the user is the family leader; in every other case it is
        // hidden.
        if (AuctionHouseMgr.i.m_CurrentStoredata.nFamilyId != DataFactory.MyUserData.family_id ||
            AuctionHouseMgr.i.m_CurrentStoredata.nFamilyId == DataFactory.MyUserData.family_id && FamilyMgr.i.self_familyInfo != null && DataFactory.MyUserId != FamilyMgr.i.self_familyInfo.f_leaderId )
        {
            if (null != m_objSettingBtn)
            {
                m_objSettingBtn.SetActive(false);
            }
        }else
        {
            m_objSettingBtn.SetActive(true);
        }
    }
}

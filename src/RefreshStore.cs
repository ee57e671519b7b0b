/*
 * Runs a store screen with one tab per eRefreshStore type; its item list comes from
 * RefreshStore.m_aStoreData and its stock resets on a timer. LoadRes builds the hidden instance
 * once, and Show and SelectTab set the static m_eType and call UpdateUI, which refreshes the list,
 * tabs, labels, alarm badges and VIP badge. Each frame, Update counts down to the next refresh and
 * asks the server for new stock at zero. CpUI_RefreshStore_Slot draws one item's icon, currency,
 * price and name.
 */
using UnityEngine;
using NETWORK.Protocol;
using NETWORK;

public class CpUI_RefreshStore : MonoBehaviour
{
    public static CpUI_RefreshStore m_This = null;

    public CpUIList m_CpUIList;

    public UILabel m_ulRemain;
    public UILabel m_ulRemainTime;
    public UILabel m_ulBtn;
    public UISprite m_usBtn;

    public UISprite m_usVip;



    public CpUI_RefreshStore_Slot[] m_aItem = new CpUI_RefreshStore_Slot[16];
    public GameObject[]             m_goTab = new GameObject[(int)eRefreshStore.CNT];
    public UISprite[]               m_usTab = new UISprite[(int)eRefreshStore.CNT];
    public UILabel[]                m_ulTab = new UILabel[ (int)eRefreshStore.CNT];

    public UISprite[]                     m_usAlram = new UISprite[(int)eRefreshStore.CNT];

    /// <summary>
    /// Current tab; it starts at CNT, which is outside the per-type arrays, so Show or SelectTab
    /// must set it before UpdateUI indexes with it.
    /// </summary>
    public static eRefreshStore     m_eType = eRefreshStore.CNT;

    /// <summary>
    /// Instantiates the prefab under the clipping root and leaves it inactive; Show activates it.
    /// </summary>
    public static void LoadRes()
    {
        GameObject goResource = (GameObject)ResourceMgr.Instantiate("UI", "RefreshStore");

        m_This = goResource.GetComponent<CpUI_RefreshStore>();
        if (m_This == null)
        {
            CpDebug.Log("CpUI_Store 없음 Prefabs/UI/RefreshStore");
            return;
        }

        goResource.transform.parent = UIMgr.UIClipping.transform;
        goResource.transform.localPosition = new Vector3(0, 0, 0);
        goResource.transform.localScale = new Vector3(1, 1, 1);

        UIMgr.AdjustUISize(goResource);
        goResource.SetActive(false);
    }

    // State - Refresh store Type
    public static CpUI_RefreshStore Show(bool bShow, int nState = 0, bool bDestroyImmediately = false)
    {
        // Hiding only deactivates, so the instance and its state survive until the next Show.
        if (!bShow)
        {
            if (m_This == null)
                return null;

            m_This.gameObject.SetActive(false);
            return null;
        }


        if (m_This == null)
            LoadRes();

        m_This.gameObject.SetActive(true);

        m_eType = (eRefreshStore)nState;

        m_This.UpdateUI();

        return m_This;
    }


    public void UpdateUI()
    {
        UpdateUI_Info();
        UpdateUI_Tab();
        UpdateUI_KW();
        UpdateUI_Alram();
        UpdateUI_VIP();
    }

    public void UpdateUI_Info()
    {
        // Rebinds the row callback and restarts at the first line, so a tab change shows the list
        // from the top.
        m_This.m_CpUIList.onUpdateList = this.UpdateUI_Slot;
        m_This.m_CpUIList.m_nItemCnt = RefreshStore.m_aStoreData[(int)m_eType].Count;
        m_This.m_CpUIList.m_nStartLineIdx = 0;
        m_This.m_CpUIList.UpdateListAll();
    }

    public void UpdateUI_Tab()
    {
        for (int i = 0; i < (int)eRefreshStore.CNT; i++)
        {
            if(i == (int)m_eType)
                m_usTab[i].spriteName = "Btn_RN_Tab01_Enable";
            else
                m_usTab[i].spriteName = "Btn_RN_Tab01_Disable";

            // Types with no store data have their tab hidden.
            if(RefreshStore.m_aStoreData[i].Count <= 0)
                m_goTab[i].SetActive(false);
            else
                m_goTab[i].SetActive(true);
        }
    }


    /// <summary>
    /// Fills one row; rows beyond the data are hidden, and a null entry leaves the row as it was.
    /// </summary>
    public void UpdateUI_Slot(int nListIdx, int nDataIdx)
    {
        if (nListIdx < 0 || nListIdx >= m_aItem.Length)
            return;

        if (nDataIdx < 0 || nDataIdx >= RefreshStore.m_aStoreData[(int)m_eType].Count)
        {
            m_aItem[nListIdx].gameObject.SetActive(false);
            return;
        }

        if (RefreshStore.m_aStoreData[(int)m_eType][nDataIdx] == null)
            return;

        m_aItem[nListIdx].gameObject.SetActive(true);
        m_aItem[nListIdx].Update_Slot(RefreshStore.m_aStoreData[(int)m_eType][nDataIdx]);

        // Bit nDataIdx of the type's info mask marks a locked item; nDataIdx 3, for example, tests
        // 1 << 3 = 8.
        long nValue = 0;
        nValue = 1L << nDataIdx;

        if ((User.m_RefeshStore.refreshInfo[(int)m_eType].info & nValue) == 0)
            m_aItem[nListIdx].m_goLock.SetActive(false);
        else
            m_aItem[nListIdx].m_goLock.SetActive(true);
    }

    public void UpdateUI_KW()
    {
        Utility.SetTextWithFont(m_ulTab[0], KW.Get("STR_REFRESHSTORE_00"));
        Utility.SetTextWithFont(m_ulTab[1], KW.Get("STR_REFRESHSTORE_01"));
        Utility.SetTextWithFont(m_ulTab[2], KW.Get("STR_REFRESHSTORE_02"));
        Utility.SetTextWithFont(m_ulTab[3], KW.Get("STR_REFRESHSTORE_07"));
        Utility.SetTextWithFont(m_ulTab[4], KW.Get("STR_REFRESHSTORE_08"));

        Utility.SetTextWithFont(m_ulRemain, KW.Get("STR_REFRESHSTORE_05"));
        Utility.SetTextWithFont(m_ulBtn, KW.Get("STR_REFRESHSTORE_06"));

    }

    /// <summary>
    /// Loops over m_aRefresh, so m_usAlram needs at least that many entries.
    /// </summary>
    public void UpdateUI_Alram()
    {
        for (int i = 0; i < RefreshStore.m_aRefresh.Length; i++)
        {
            if (RefreshStore.m_aRefresh[i] == true)
                m_usAlram[i].gameObject.SetActive(true);
            else
                m_usAlram[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Scans grades 1 up to the user's grade and shows the badge if any of the first three benefits
    /// of any such grade has nKind 2 or the store-sale type. Grade 0, or a grade missing from the
    /// table, ends with the badge hidden.
    /// </summary>
    public void UpdateUI_VIP()
    {
        for (int i = 0; i  < User.data.nVipGrade ; i++)
        {
            CVipData Vip = VipTbl.GetData((ushort)(i+1));
            if (Vip == null)
                break;

            for (int j = 0; j < 3; j++)
            {
                if (Vip.aBenefit[j].nKind == 2 || Vip.aBenefit[j].nType == (byte)eVipBenefitType.eVBT_SaleStore )
                {
                    this.m_usVip.gameObject.SetActive(true);
                    return;
                }
            }
        }
        this.m_usVip.gameObject.SetActive(false);
    }

    // Refresh store
    public static void SelectTab(eRefreshStore eType)
    {

        // Sets the tab both here and in RefreshStore, clears that tab's alarm flag and redraws;
        // needs a live instance.
        m_eType = eType;
        RefreshStore.m_Type = m_eType;
        if (RefreshStore.m_aRefresh[(int)m_eType] == true)  //refresh에 떠있는 접속 중일때 확인했다며 닫기
        {
            RefreshStore.m_aRefresh[(int)m_eType] = false;
        }
        m_This.UpdateUI();

    }

    /// <summary>
    /// Remaining seconds are tTime plus 10800 minus the estimated server time. That estimate is the
    /// login server time plus the seconds elapsed since the client login mark.
    /// </summary>
    void Update()
    {
        if (m_This == null)
            return;

        // 3시간 기준으로 갱신까지 남은 시간을 표시.
        long nReamin = (10800L - User.m_tLoginServerTime + User.m_tLoginClientTime + (long)User.m_RefeshStore.refreshInfo[(int)m_eType].tTime - (long)Time.realtimeSinceStartup);

        if (nReamin < 0)
            nReamin = 0;

        // Example: 3725 s gives 1 h, (3725 - 3600) / 60 = 2 min and 3725 % 60 = 5 s, shown as
        // 01:02:05.
        long nTemHour = nReamin / 3600;
        long nTemMin = (nReamin - (nTemHour * 3600)) / 60;
        long nTemSec = nReamin % 60;

        Utility.SetTextWithFont(m_ulRemainTime, string.Format("{0:00}:{1:00}:{2:00}", nTemHour, nTemMin, nTemSec));

        // 서버에 갱신 요청.
        if (nReamin <= 0 && MsgBox.bShow == false && RefreshStore.m_bWaitRecv == false)
        {
            // While the count sits at zero, this check runs every frame; only an open message box
            // or m_bWaitRecv stops a repeated send.
            RefreshStore.SendStoreGacha();
        }

    }


}

/// <summary>
/// One store row widget, filled by Update_Slot from a CStoreData entry.
/// </summary>
public class CpUI_RefreshStore_Slot : MonoBehaviour
{
    public UITexture m_utIcon;
    public UILabel m_ulName;
    
    public GameObject m_goLock;

    public UISprite m_usMoney;
    public UILabel m_ulMoney;

    /// <summary>
    /// A null entry, or a unit or item code missing from its table, returns early and leaves the
    /// money and name as they were. Reward types other than unit, item and card skip the icon.
    /// </summary>
    public void Update_Slot(CStoreData tbl)
    {


        if(tbl == null)
            return;

        switch (tbl.itemType)
        {
            case eRewardType.Unit:
                {

                    CUnitData UnitData = UnitTbl.GetData(tbl.GachaCode);
                    if(UnitData == null)
                        return;


                    CpTweenCmd.Texture(m_utIcon.gameObject, "UITexture_Icon_Unit", tbl.IconCode);
                }
                break;
            case eRewardType.Item:
            case eRewardType.Card:
                {
                    CItemData tblData = ItemTbl.GetData(tbl.GachaCode);
                    if (tblData == null)
                        return;
                    CpTweenCmd.Texture(m_utIcon.gameObject, "UITexture_Icon_Item", tbl.IconCode);
                }
                break;
        }

        // Currencies outside the four cases keep the sprite from the row's previous use.
        if (m_usMoney != null)
        {
            switch (tbl.emoney)
            {
                case        eMoneyType.Gold :
                    m_usMoney.spriteName = "Img_Lobby_Gold";
                break;
                case eMoneyType.Gem:
                    m_usMoney.spriteName = "Img_Lobby_Jem";
                    break;
                case eMoneyType.HeroCoin:
                    m_usMoney.spriteName = "Img_Lobby_HeroCoin";
                    break;
                case eMoneyType.GuildCoin:
                    m_usMoney.spriteName = "Img_Lobby_Guildcoin";
                    break;
            }
        }
        if(m_ulMoney != null)
        {
            // The price shown is fCost times (1 + fSale), truncated to an int; e.g. fCost 1000
            // with fSale -0.2 shows 800, and without the benefit fSale stays 0 and 1000 shows.
            float fSale = 0f;
            if (User.IsVipBenefit(eVipBenefitType.eVBT_SaleStore, eVipContentsType.eVCT_RefreshStore))
            {
                fSale = User.GetVipBenefit(eVipBenefitType.eVBT_SaleStore, eVipContentsType.eVCT_RefreshStore );
            }
            Utility.SetTextWithFont(m_ulMoney, ((int)(tbl.fCost + (tbl.fCost * fSale))).ToString());
        }

        // The name is picked by using Main.m_eLanguage as an index into tbl.Name.
        if(m_ulName != null)
            Utility.SetTextWithFont(m_ulName, tbl.Name[(int)Main.m_eLanguage]);

    }
}

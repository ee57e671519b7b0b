/*
 * Static client-side helpers for small UI features, chiefly the refreshing store. RefreshStore
 * keeps one list of goods per tab in m_aStoreData. These lists are rebuilt from the refresh info
 * stored in User by looking each entry up in RefreshStoreTbl and StoreTbl. The request methods
 * check timers, currency or a confirmation dialog before sending a packet, and the Recv methods
 * copy the server's answer back into User and redraw the store UI. NoticeMgr gates notice popups
 * behind a permit flag, and Floating holds a display flag.
 */
using System.Collections.Generic;
using UnityEngine;
using LitJson;



public class Floating
{
    static public bool m_bShowFloating = false;
    static float m_fTime = 0.0f;
}

public class NoticeMgr
{
    static public CpUI_Notice m_CpUI_Notice = null;
    /// <summary>
    /// Show does nothing until this is set true.
    /// </summary>
    static public bool m_bNoticePermit = false;

    /// <summary>
    /// Shows or hides the notice popup and keeps the returned panel, but only when IsPlayNotice and
    /// m_bNoticePermit both allow it.
    /// </summary>
    public static void Show(bool bShow, string strDesc = "", int nMinitue = 0, CpUI_Notice.eNoticeType eType = CpUI_Notice.eNoticeType.CNT)
    {
        if (IsPlayNotice() == false) return;
        if (m_bNoticePermit == false) return;

        m_CpUI_Notice = CpUI_Notice.Show(bShow, strDesc, nMinitue, eType);
    }

    public static bool IsPlayNotice()
    {
        m_CpUI_Notice = null;
        if (m_CpUI_Notice)
        {
            return false;
        }

        return true;
    }
}

public class RefreshStore
{
    public static CpUI_RefreshStore m_CpUI_Store = null;
    /// <summary>
    /// One goods list per store tab; the length 5 matches eRefreshStore.CNT, which the m_aRefresh
    /// initializer below also fixes at five entries. Slots stay null until InitList creates them.
    /// </summary>
    public static List<CStoreData>[] m_aStoreData = new List<CStoreData>[5];
    public static eRefreshStore m_Type = eRefreshStore.CNT;
    public static int m_nBuyIdx = 0;
    public static bool[] m_aRefresh = new bool[(int)eRefreshStore.CNT] { false, false, false, false, false };
    /// <summary>
    /// Raised when a gacha request is sent and lowered again in RecvStoreGacha.
    /// </summary>
    public static bool m_bWaitRecv = false;         // 무한 대기 방지 체크

    /// <summary>
    /// Closing empties every tab list first; nState is stored as the current tab so later slot
    /// selections index the matching list.
    /// </summary>
    public static void Show(bool bShow, int nState = 0)
    {
        if (bShow == false)
        {
            RefreshStore.InitList();
        }

        m_Type = (eRefreshStore)nState;

        m_CpUI_Store = CpUI_RefreshStore.Show(bShow, nState, false);
    }

    public static void InitList()
    {
        // Creates any missing list and empties every list, so after this call all five entries are
        // non-null and empty.
        for (int i = 0; i < (int)eRefreshStore.CNT; ++i)
        {
            if (null == m_aStoreData[i])
                m_aStoreData[i] = new List<CStoreData>();

            m_aStoreData[i].Clear();
        }
    }

    /// <summary>
    /// Returns true as soon as any tab is due, meaning a non-positive tTime or a remaining time at
    /// or below zero.
    /// </summary>
    public static bool CheckRefresh()
    {
        for (int i = 0; i < (int)eRefreshStore.CNT; ++i)
        {
            if (User.m_RefeshStore.refreshInfo[i].tTime <= 0)
                return true;

            // Remaining time is 10800 plus the tab's tTime shifted onto the client clock (minus
            // server login time, plus client login time), minus seconds since startup. Example:
            // tTime 5000, server login 5000, client login 0 and 10800 seconds elapsed give 0, so
            // the tab is due.
            long tRemain = 10800 - User.m_tLoginServerTime + User.m_tLoginClientTime + User.m_RefeshStore.refreshInfo[i].tTime - (long)Time.realtimeSinceStartup;
            if( tRemain <= 0 )
                return true;
        }
        return false;
    }

    public static void SendStoreGacha()
    {
        // Each slot of aIdx gets its own tab index when that tab is due and -1 otherwise, using
        // the same remaining-time formula as CheckRefresh. For example, with only tabs 1 and 3 due
        // it holds {-1, 1, -1, 3, -1}.
        NETWORK.Protocol.REFRESH_STORE_GACHA_REQ_C_TO_S recv = new NETWORK.Protocol.REFRESH_STORE_GACHA_REQ_C_TO_S(true);
        for (int i = 0; i < (int)eRefreshStore.CNT; ++i)
        {
            if (User.m_RefeshStore.refreshInfo[i].tTime <= 0)
            {
                recv.aIdx[i] = i;
            }
            else
            {
                long tRemain = 10800 - User.m_tLoginServerTime + User.m_tLoginClientTime + User.m_RefeshStore.refreshInfo[i].tTime - (long)Time.realtimeSinceStartup;
                if (tRemain <= 0)
                    recv.aIdx[i] = i;
                else
                    recv.aIdx[i] = -1;
            }
        }

        bool bSend = false;
        for (int i = 0; i < (int)eRefreshStore.CNT; ++i)
        {
            if (recv.aIdx[i] != -1)
                bSend = true;
        }

        // No packet is sent when every slot is -1, and the wait flag is raised before the send.
        if (bSend == true)
        {
            m_bWaitRecv = true;
            NETWORK.Net.Send(NETWORK.LINE.GAME, NETWORK.Protocol.MSGT.STORE, (byte)NETWORK.Protocol.STORE.REFRESH_STORE_GACHA_REQ, recv);
        }
    }

    /// <summary>
    /// Copies each returned refresh entry into User by index and turns the nonzero bytes of
    /// aRefresh into flags. It then rebuilds all tab lists and either opens the store window when
    /// none is held or redraws the open one.
    /// </summary>
    public static void RecvStoreGacha(ref NETWORK.Protocol.REFRESH_STORE_GACHA_RES_S_TO_C recv)
    {
        m_bWaitRecv = false;

        for (int i = 0; i < recv.refreshStore.Length; ++i)
        {
            User.m_RefeshStore.refreshInfo[i].info = recv.refreshStore[i].info;
            User.m_RefeshStore.refreshInfo[i].nIdx = recv.refreshStore[i].nIdx;
            User.m_RefeshStore.refreshInfo[i].tTime = recv.refreshStore[i].tTime;
        }

        for (int i = 0; i < recv.aRefresh.Length; ++i)
        {
            m_aRefresh[i] = recv.aRefresh[i] != 0;
        }
    
        #region 아이템리스트 보여주기
        UpdateStoreGoodsList();

        if (m_CpUI_Store == null)
        {
            UIMgr.Show(eUI.RefreshStore, (int)CpUI_RefreshStore.m_eType, true, 0);
        }
        else
            CpUI_RefreshStore.m_This.UpdateUI();

        #endregion
    }

    /// <summary>
    /// Rebuilds every tab from scratch. Each refresh entry names a table row whose codes are looked
    /// up in StoreTbl, and the goods found go to the list of that row's eType. Rows or codes that
    /// are not found are skipped, and an eType outside Tab0 to Tab4 adds nothing.
    /// </summary>
    public static void UpdateStoreGoodsList()
    {
        RefreshStore.InitList();
        for (int i = 0; i < User.m_RefeshStore.refreshInfo.Length; ++i)
        {
            CRefreshStoreData refreshTable = RefreshStoreTbl.GetData((ushort)User.m_RefeshStore.refreshInfo[i].nIdx);

            if (refreshTable == null)
                continue;

            for (int j = 0; j < refreshTable.strCode.Length; ++j)
            { 
                CStoreData storedata = StoreTbl.GetData(refreshTable.strCode[j]);
                if (storedata == null)
                    continue;

                switch (refreshTable.eType)
                {
                    case eRefreshStore.Tab0:
                        m_aStoreData[(int)eRefreshStore.Tab0].Add(storedata);
                        break;
                    case eRefreshStore.Tab1:
                        m_aStoreData[(int)eRefreshStore.Tab1].Add(storedata);
                        break;
                    case eRefreshStore.Tab2:
                        m_aStoreData[(int)eRefreshStore.Tab2].Add(storedata);
                        break;
                    case eRefreshStore.Tab3:
                        m_aStoreData[(int)eRefreshStore.Tab3].Add(storedata);
                        break;
                    case eRefreshStore.Tab4:
                        m_aStoreData[(int)eRefreshStore.Tab4].Add(storedata);
                        break;
                }
            }
        }
    }

    public static void StoreSelectSlot( int nValue )
    {
        CStoreData storedata = new CStoreData();

        // The UI list position is turned into a data index, which also selects the bit tested in
        // the tab's info mask.
        int nIdx = m_CpUI_Store.m_CpUIList.GetDataIdx(nValue);
        storedata = StoreTbl.GetData( m_aStoreData[(int)m_Type][nIdx].Code );
        if( storedata == null )
            return;
        
        // Bit nIdx of info marks a slot; e.g. nIdx 3 tests 0x08, and a set bit stops the purchase
        // here.
        long nInfo = 0x01L << ( nIdx );
        if ((User.m_RefeshStore.refreshInfo[(int)m_Type].info & nInfo) != 0)
        {
            return;
        }

        float salePercent = 0f;
        if (User.IsVipBenefit( eVipBenefitType.eVBT_SaleStore, eVipContentsType.eVCT_RefreshStore ))
        {
            salePercent = User.GetVipBenefit(eVipBenefitType.eVBT_SaleStore, eVipContentsType.eVCT_RefreshStore);
        }

        float fCost = storedata.fCost;
        // Cost grows by its own fraction salePercent, e.g. 100 with 0.1 becomes 110 and with -0.2
        // becomes 80; without the VIP benefit it stays unchanged.
        fCost += fCost * salePercent;

        // Each listed currency is compared against its matching balance, and a shortage opens a
        // one-button message and stops. Currencies not listed pass without a check.
        switch (storedata.emoney)
        {
            case eMoneyType.Gold:
                if( User.data.nMoney < fCost )
                {
                    MsgBox.Open(eMsgBoxType.OneButton, KW.Get("HT_FRIEND_7_24") );
                    return;
                }
                break;
            case eMoneyType.Gem:
                if( User.data.nGem < fCost )
                {
                    MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MESSAGE_27_6"),"default",eCmd.CloseMsgBox, eCmd.CloseMsgBox, "default", "default", "default", -1, -1, "default");
                    return;
                }
                break;
            case eMoneyType.HeroCoin:
                if( User.data.nHCoin < fCost )
                {
                    MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MSG_HEROCOIN00"), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox, "default", "default", "default", -1, -1, "default");
                    return;
                }
                break;
            case eMoneyType.GuildCoin:
                if( User.data.nGuildCoin < fCost )
                {
                    MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MSG_GUILDSTORE04"), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox, "default", "default", "default", -1, -1, "default");
                    return;
                }
                break;
        }

        
        // The chosen goods are stored on Store before the inventory check, and m_nBuyIdx is
        // recorded before the confirmation dialog opens with the UseStore command.
        Store.m_StoreData = storedata;

        if (Store.InvenCheck(storedata) == false)
        {
            return;
        }

        m_nBuyIdx = nIdx;
        if (!MsgBox.bShow && storedata != null)
        {
            MsgBox.Open(eMsgBoxType.GuildStore, KW.Get("STR_MESSAGE_27_16"), storedata.Name[(int)Main.m_eLanguage], eCmd.UseStore, eCmd.CloseMsgBox, "default", "default", "default", (int)storedata.fValue, -1, storedata.IconCode);

            return;
        }
    }

    /// <summary>
    /// Only the purchase bitmask of the reported tab is updated before the store UI redraws.
    /// </summary>
    public static void RecvBuyItem(ref NETWORK.Protocol.REFRESH_STORE_BUY_RES_S_TO_C recv)
    {
        User.m_RefeshStore.refreshInfo[recv.nStoreIdx].info = recv.refreshStore.info;
        m_CpUI_Store.UpdateUI();
    }

    /// <summary>
    /// Works in two passes. With no message box showing, it only asks for confirmation, priced at
    /// 20 gems times one more than the tab's refresh count (a count of 2 gives 60). When called
    /// while a box is showing, it rechecks the gem balance against the same price and either offers
    /// the gem tab or sends the renewal request for the current tab.
    /// </summary>
    public static void ProductRenewal()
    {
        if (!MsgBox.bShow)
        {
            int cost = 20 * (User.m_RefeshStore.byRefreshCnt[(int)m_Type] + 1);
            MsgBox.Open(eMsgBoxType.TwoButton, string.Format(KW.Get("STR_REFRESHSTORE_10"), cost), KW.Get("STR_REFRESHSTORE_09"), eCmd.RE_Product_Renewal, eCmd.CloseMsgBox);
            return;
        }

        if (User.data.nGem < 20 * (User.m_RefeshStore.byRefreshCnt[(int)m_Type] + 1))
        {
            MsgBox.Open(eMsgBoxType.TwoButton, KW.Get("STR_REFRESHSTORE_11"),"default",eCmd.OpenForceGemTab,eCmd.CloseMsgBox);
            return;
        }

        NETWORK.Protocol.REFRESH_STORE_RENEWAL_REQ_C_TO_S recv = new NETWORK.Protocol.REFRESH_STORE_RENEWAL_REQ_C_TO_S(true);
        recv.nStoreIdx = (int)m_Type;
        NETWORK.Net.Send(NETWORK.LINE.GAME, NETWORK.Protocol.MSGT.STORE, (byte)NETWORK.Protocol.STORE.REFRESH_STORE_RENEWAL_REQ, recv);
    }

    /// <summary>
    /// Updates gems, then the tab's mask, table index and refresh count, but not tTime. It then
    /// clears the reported tab's list and refills by the new row's eType. A missing table row
    /// returns before the list is cleared or the UI redrawn.
    /// </summary>
    public static void RecvRenewalItem(ref NETWORK.Protocol.REFRESH_STORE_RENEWAL_RES_S_TO_C recv)
    {
        MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_REFRESHSTORE_12"),"default",eCmd.CloseMsgBox, eCmd.CloseMsgBox, "default", "default", "default", -1, -1, "default");

        User.data.nGem = recv.nGem;
        CpUI_TrayUserInfo.UpdateUI_UserInfo();

        User.m_RefeshStore.refreshInfo[recv.nStoreIdx].info = recv.refreshStore.info;
        User.m_RefeshStore.refreshInfo[recv.nStoreIdx].nIdx = recv.refreshStore.nIdx;
        User.m_RefeshStore.byRefreshCnt[recv.nStoreIdx] = recv.byRefreshCnt;

        CRefreshStoreData RefreshData = RefreshStoreTbl.GetData((ushort)User.m_RefeshStore.refreshInfo[recv.nStoreIdx].nIdx);
        if (RefreshData == null)
            return;

        m_aStoreData[recv.nStoreIdx].Clear();
        for (int j = 0; j < RefreshData.strCode.Length; ++j)
        {
            CStoreData storedata = StoreTbl.GetData(RefreshData.strCode[j]);
            if (storedata == null)
                continue;

            switch( RefreshData.eType )
            {
                case eRefreshStore.Tab0:
                    m_aStoreData[(int)eRefreshStore.Tab0].Add(storedata);
                    break;
                case eRefreshStore.Tab1:
                    m_aStoreData[(int)eRefreshStore.Tab1].Add(storedata);
                    break;
                case eRefreshStore.Tab2:
                    m_aStoreData[(int)eRefreshStore.Tab2].Add(storedata);
                    break;
                case eRefreshStore.Tab3:
                    m_aStoreData[(int)eRefreshStore.Tab3].Add(storedata);
                    break;
                case eRefreshStore.Tab4:
                    m_aStoreData[(int)eRefreshStore.Tab4].Add(storedata);
                    break;
            }
        }

        m_CpUI_Store.UpdateUI();
    }

	/// <summary>
	/// Applies the same due test as CheckRefresh over the five tabs, except that an entry whose
	/// tTime, nIdx and info are all zero is skipped rather than counted as due.
	/// </summary>
	public static bool RefreshStoreAlram()
	{
		for (int i = 0; i < 5; ++i) 
		{
			if (User.m_RefeshStore.refreshInfo[i].tTime == 0 && User.m_RefeshStore.refreshInfo[i].nIdx == 0 && User.m_RefeshStore.refreshInfo[i].info == 0)
				continue;

			if (User.m_RefeshStore.refreshInfo[i].tTime <= 0) 
			{
				return true;
			}

			long tRemain = 10800 - User.m_tLoginServerTime + User.m_tLoginClientTime + User.m_RefeshStore.refreshInfo[i].tTime - (long)Time.realtimeSinceStartup;
			if (tRemain <= 0) 
			{
				return true;
			}
        }
		return false;
	}
}

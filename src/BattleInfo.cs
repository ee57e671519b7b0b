/// <summary>
/// Keeps the battle-info window's ranking data and moves it between the server and that window.
/// Show opens or closes the window and, for each ranking view, sends the matching rank request. The
/// Recv handlers then rebuild the shared static lists, add the player's own row where the window is
/// open, sort and renumber, and redraw the list only if the window still shows the same view.
/// SendVisitUserReq and OpenPartyRaid read the current UI state and those lists later, so the lists
/// must be filled before a row is visited.
/// </summary>
public class BattleInfo
{
    /// <summary>
    /// Window instance returned by CpUI_BattleInfo.Show; the handlers check it for null before
    /// adding the player's row or refreshing, and the AddMyRank helpers index User.aRaid by its
    /// m_nRaidType.
    /// </summary>
    public static CpUI_BattleInfo m_CpUI_BattleInfo;

    /// <summary>
    /// One list serves all four raid views, so it holds whichever raid ranking response arrived
    /// last.
    /// </summary>
    public static System.Collections.Generic.List<NETWORK.Protocol.RAID_RANK_DATA> RaidRankList;
    public static System.Collections.Generic.List<NETWORK.Protocol.KINGDOM_WAR_RANK_DATA> KingdomWar_Friend_RankList;
    public static System.Collections.Generic.List<NETWORK.Protocol.KINGDOM_WAR_RANK_DATA> KingdomWar_Total_RankList;
    /// <summary>
    /// Scratch list for rows with ranking 0 during a friend raid response; it is cleared and
    /// refilled on each response.
    /// </summary>
    public static System.Collections.Generic.List<NETWORK.Protocol.RAID_RANK_DATA> TempRaidListForZeroRankSort;

    #region UI
    public static void Show(bool bShow, int nState = 0, bool bDestroyImmediately = false)
    {
        // The window is created or hidden first, so the responses to the requests below find
        // m_CpUI_BattleInfo set.
        m_CpUI_BattleInfo = CpUI_BattleInfo.Show(bShow, nState, bDestroyImmediately);
        if (bShow == false)
            return;

        // Each raid view asks for its own rank type: friend 0, total 1, real-time friend 2,
        // real-time total 3.
        switch ((CpUI_BattleInfo.eUIState)nState)
        {
            case CpUI_BattleInfo.eUIState.Raid_Rank_Friend:   SendRaidRankInfoReq(0); break;
            case CpUI_BattleInfo.eUIState.Raid_Rank_Total:    SendRaidRankInfoReq(1); break;

            case CpUI_BattleInfo.eUIState.Real_Raid_Rank_Friend:
                SendRaidRankInfoReq(2);

                // Leaves the real-time dungeon whenever network slot 3 is in any state other than
                // the enum's default value.
                if (NETWORK.Net.m_Net[3].m_eConnectState != default(NETWORK.CONNECT_STATE))
                    RealTimeRaid.LeaveDungeon();

                break;
            case CpUI_BattleInfo.eUIState.Real_Raid_Rank_Total:    SendRaidRankInfoReq(3); break;

            case CpUI_BattleInfo.eUIState.Guild_Raid_Member:
            // The numeric UI state itself is sent as the rank type; RecvKingdomWarRankInfoRes
            // treats a reply of type 3 as the friend list and any other value as the total list.
            case CpUI_BattleInfo.eUIState.KingdomWar_Rank_Total:   SendKingdomWarRankInfoReq((byte)nState); break;
        }
    }

    public static void SendRaidRankInfoReq(byte byType)
    {
        NETWORK.Protocol.RAID_RANK_INFO_REQ_C_TO_S send = new NETWORK.Protocol.RAID_RANK_INFO_REQ_C_TO_S(true);
        send.byRankType = byType;
        NETWORK.Net.Send(NETWORK.LINE.GAME, NETWORK.Protocol.MSGT.RAID, 2, send);
    }

    /// <summary>
    /// Any result other than RES_SUCCESS leaves the list and the window unchanged.
    /// </summary>
    public static void RecvTotalRaidRankInfoRes(ref NETWORK.Protocol.TOTAL_RAID_RANK_INFO_RES_S_TO_C recv)
    {
        NETWORK.Protocol.NET_RESULT result = (NETWORK.Protocol.NET_RESULT)recv.nResult;
        if (result != NETWORK.Protocol.NET_RESULT.RES_SUCCESS)
        {
            return;
        }

        if (RaidRankList == null)
            RaidRankList = new System.Collections.Generic.List<NETWORK.Protocol.RAID_RANK_DATA>();

        RaidRankList.Clear();

        // Exactly 10 slots are read no matter how many are filled; unranked slots are dropped, so
        // the list can end up shorter than 10.
        for (int i = 0; i < 10; i++)
        {
            if (recv.aRankData[i].nRanking == 0) continue; //파티 보고 참여 했는데 랭킹이 0 이라면 리스트에 추가 하지 않고 
            RaidRankList.Add(new NETWORK.Protocol.RAID_RANK_DATA(recv.aRankData[i]));
        }

        if (recv.byRankType == 1)//전체 10위권 랭크 Packet Req ///0,1 => 파티원 보고 / 2,3 => 유저 본인 공략전 에 대한 랭크
        {
            if (m_CpUI_BattleInfo != null && CpUI_BattleInfo.m_UIState == CpUI_BattleInfo.eUIState.Raid_Rank_Total)
                m_CpUI_BattleInfo.UpdateUI_CpUIList(CpUI_BattleInfo.eUIState.Raid_Rank_Total);
        }
        else
        {
            if (m_CpUI_BattleInfo != null && CpUI_BattleInfo.m_UIState == CpUI_BattleInfo.eUIState.Real_Raid_Rank_Total)
                m_CpUI_BattleInfo.UpdateUI_CpUIList(CpUI_BattleInfo.eUIState.Real_Raid_Rank_Total);
        }
    }

    public static void RecvFriendRaidRankInfoRes(ref NETWORK.Protocol.FRIEND_RAID_RANK_INFO_RES_S_TO_C recv)
    {
        NETWORK.Protocol.NET_RESULT result = (NETWORK.Protocol.NET_RESULT)recv.nResult;
        if (result != NETWORK.Protocol.NET_RESULT.RES_SUCCESS)
        {
            return;
        }

        if (RaidRankList == null)
            RaidRankList = new System.Collections.Generic.List<NETWORK.Protocol.RAID_RANK_DATA>();

        RaidRankList.Clear();

        if (TempRaidListForZeroRankSort == null)
            TempRaidListForZeroRankSort = new System.Collections.Generic.List<NETWORK.Protocol.RAID_RANK_DATA>();

        TempRaidListForZeroRankSort.Clear();

        // Only wCnt entries are read; ranked rows and rank-0 rows go into separate lists so the
        // unranked rows can be placed after every ranked row.
        for (int i = 0; i < recv.wCnt; i++)
        {
            if (recv.aRankData[i].nRanking == 0)
            {
                    TempRaidListForZeroRankSort.Add(new NETWORK.Protocol.RAID_RANK_DATA(recv.aRankData[i]));
            }
            else
            {
                RaidRankList.Add(new NETWORK.Protocol.RAID_RANK_DATA(recv.aRankData[i]));
            }
        }

        // The player's row is added only while the window is open.
        // A player with rank 0 goes into the unranked group and is never sorted.
        if (m_CpUI_BattleInfo != null)
        {
            // The player's record for the window's raid type decides which group the player's own
            // row joins.
            if(User.aRaid[m_CpUI_BattleInfo.m_nRaidType].nRanking != 0)
                AddMyRankToFriendRaidRank(ref RaidRankList); //유저 본인이 Dungeon Data List에 포함된 경우
            else
                AddMyRankToFriendRaidRank(ref TempRaidListForZeroRankSort);//유저 본인이 Dungeon Data List에 포함 되지 않는 경우
        }

        //랭킹 정렬 수행
        RaidRankList.Sort(new RankComparer());
        //순위 재부여
        for (int i = 0; i < RaidRankList.Count; i++)
        {
            // Each element is copied out, given its 1-based position as its rank and stored back.
            // For example, server ranks 3, 7 and 12 plus the player's rank 5 sort to 3, 5, 7, 12
            // and become 1, 2, 3, 4.
            NETWORK.Protocol.RAID_RANK_DATA data = RaidRankList[i];
            data.nRanking = i + 1;
            RaidRankList[i] = data;
        }
        //0등 데이터 붙임
        int nRankWithZero = RaidRankList.Count + 1;
        for (int i = 0; i < TempRaidListForZeroRankSort.Count; i++)
        {
            NETWORK.Protocol.RAID_RANK_DATA data = TempRaidListForZeroRankSort[i];
            // Unranked rows continue the numbering after the ranked rows: with 4 ranked rows
            // nRankWithZero is 5, so they get 5, 6 and so on, in the order received.
            data.nRanking = i + nRankWithZero;
            RaidRankList.Add(data);
        }

        if (recv.byRankType == 0)//파티원 정보 보고 Packet Req ///0,1 => 파티원 보고 / 2,3 => 유저 본인 공략전 에 대한 랭크
        {
            if (m_CpUI_BattleInfo != null && CpUI_BattleInfo.m_UIState == CpUI_BattleInfo.eUIState.Raid_Rank_Friend)
                m_CpUI_BattleInfo.UpdateUI_CpUIList(CpUI_BattleInfo.eUIState.Raid_Rank_Friend);
        }
        else
        {
            if (m_CpUI_BattleInfo != null && CpUI_BattleInfo.m_UIState == CpUI_BattleInfo.eUIState.Real_Raid_Rank_Friend)
                m_CpUI_BattleInfo.UpdateUI_CpUIList(CpUI_BattleInfo.eUIState.Real_Raid_Rank_Friend);
        }
    }

    /// <summary>
    /// The caller's UI state value goes out unchanged as the rank type.
    /// </summary>
    public static void SendKingdomWarRankInfoReq(byte UIState)
    {
        NETWORK.Protocol.KINGDOM_WAR_RANK_INFO_REQ_C_TO_S send = new NETWORK.Protocol.KINGDOM_WAR_RANK_INFO_REQ_C_TO_S(true);
        send.byRankType = UIState;
        NETWORK.Net.Send(NETWORK.LINE.GAME, NETWORK.Protocol.MSGT.KINGDOM_WAR, 2, send);
    }

    public static void RecvKingdomWarRankInfoRes(ref NETWORK.Protocol.KINGDOM_WAR_RANK_INFO_RES_S_TO_C recv)
    {
        NETWORK.Protocol.NET_RESULT result = (NETWORK.Protocol.NET_RESULT)recv.nResult;
        if (result != NETWORK.Protocol.NET_RESULT.RES_SUCCESS)
        {
            return;
        }

        // Each list is created the first time it is needed and only cleared after that.
        if (recv.byRankType == 3)
        {
            if (KingdomWar_Friend_RankList == null)
                KingdomWar_Friend_RankList = new System.Collections.Generic.List<NETWORK.Protocol.KINGDOM_WAR_RANK_DATA>();
            else
                KingdomWar_Friend_RankList.Clear();

            // All 10 slots are kept here, including empty ones, unlike the raid total handler.
            for (int i = 0; i < 10; i++)
                KingdomWar_Friend_RankList.Add(new NETWORK.Protocol.KINGDOM_WAR_RANK_DATA(recv.aRankData[i]));

            // The player's entry takes its rank and score from the open window's raid type, so the
            // entry is added only while the window is open.
            if (m_CpUI_BattleInfo != null)
                AddMyRankToFriendKingdomWarRank(ref KingdomWar_Friend_RankList);
            // Ascending by nRanking, so the player's appended row moves to its rank position;
            // List.Sort is not stable, so rows with equal rank may come out in any order.
            KingdomWar_Friend_RankList.Sort(new KWRankComparer());

            // Unlike the raid handlers, this refresh does not check which view is currently shown.
            if (m_CpUI_BattleInfo != null)
                m_CpUI_BattleInfo.UpdateUI_CpUIList(CpUI_BattleInfo.eUIState.Guild_Raid_Member);
        }
        else
        {
            if (KingdomWar_Total_RankList == null)
                KingdomWar_Total_RankList = new System.Collections.Generic.List<NETWORK.Protocol.KINGDOM_WAR_RANK_DATA>();
            else
                KingdomWar_Total_RankList.Clear();

            // The total list is kept in server order and is not sorted.
            for (int i = 0; i < 10; i++)
                KingdomWar_Total_RankList.Add(new NETWORK.Protocol.KINGDOM_WAR_RANK_DATA(recv.aRankData[i]));

            if (m_CpUI_BattleInfo != null)
                m_CpUI_BattleInfo.UpdateUI_CpUIList(CpUI_BattleInfo.eUIState.KingdomWar_Rank_Total);
        }
    }
    #endregion

    #region Send Packet
    public static void SendVisitUserReq(int nIdx)
    {
        if (m_CpUI_BattleInfo == null) return;
        // nIdx is a slot in the visible item array; GetDataIdx maps it to the row index in the
        // data list behind that slot.
        if (nIdx < 0 || nIdx >= m_CpUI_BattleInfo.m_aItem_Rank_List.Length) return;

        NETWORK.Protocol.VISIT_USER_REQ_C_TO_S send = new NETWORK.Protocol.VISIT_USER_REQ_C_TO_S(true);
        int nDataIdx = m_CpUI_BattleInfo.m_CpUIList_Rank_List.GetDataIdx(nIdx);
        // The name is read from the list that backs the current view, so the raid states all read
        // RaidRankList.
        switch (CpUI_BattleInfo.m_UIState)
        {
            case CpUI_BattleInfo.eUIState.Raid_Rank_Friend:
            case CpUI_BattleInfo.eUIState.Raid_Rank_Total:
            case CpUI_BattleInfo.eUIState.Real_Raid_Rank_Friend:
            case CpUI_BattleInfo.eUIState.Real_Raid_Rank_Total:    send.szUserName = RaidRankList[nDataIdx].szUserName; break;
            case CpUI_BattleInfo.eUIState.Guild_Raid_Member:       send.szUserName = KingdomWar_Friend_RankList[nDataIdx].szUserName; break;
            case CpUI_BattleInfo.eUIState.KingdomWar_Rank_Total:    send.szUserName = KingdomWar_Total_RankList[nDataIdx].szUserName; break;
        }
        NETWORK.Net.Send(NETWORK.LINE.GAME, NETWORK.Protocol.MSGT.USER, 132, send);
    }
    #endregion

    #region Util
    private class RankComparer : System.Collections.Generic.IComparer<NETWORK.Protocol.RAID_RANK_DATA>
    {
        public int Compare(NETWORK.Protocol.RAID_RANK_DATA a, NETWORK.Protocol.RAID_RANK_DATA b)
        {
            // Ascending by nRanking; equal ranks compare as equal.
            return a.nRanking.CompareTo(b.nRanking);
        }
    }

    private class KWRankComparer : System.Collections.Generic.IComparer<NETWORK.Protocol.KINGDOM_WAR_RANK_DATA>
    {
        public int Compare(NETWORK.Protocol.KINGDOM_WAR_RANK_DATA a, NETWORK.Protocol.KINGDOM_WAR_RANK_DATA b)
        {
            return a.nRanking.CompareTo(b.nRanking);
        }
    }

    /// <summary>
    /// Requires m_CpUI_BattleInfo to be non-null, because rank, score and join count come from
    /// User.aRaid at the window's m_nRaidType. The row is appended unsorted and the caller sorts
    /// it.
    /// </summary>
    public static void AddMyRankToFriendRaidRank(ref System.Collections.Generic.List<NETWORK.Protocol.RAID_RANK_DATA> list)
    {
        NETWORK.Protocol.RAID_RANK_DATA info = new NETWORK.Protocol.RAID_RANK_DATA(true);
        info.szUserName = User.data.chName;
        info.byLevel = User.data.byLevel;
        info.nRanking = User.aRaid[m_CpUI_BattleInfo.m_nRaidType].nRanking;
        info.nScore = User.aRaid[m_CpUI_BattleInfo.m_nRaidType].nScore;
        info.nJoinNum = User.aRaid[m_CpUI_BattleInfo.m_nRaidType].nJoinNum;
        info.byKingdom = User.data.byKingdom;
        info.byArenaClass = User.BattleArenaData.byArenaClass;
        list.Add(info);
    }

    public static void AddMyRankToFriendKingdomWarRank(ref System.Collections.Generic.List<NETWORK.Protocol.KINGDOM_WAR_RANK_DATA> list)
    {
        NETWORK.Protocol.KINGDOM_WAR_RANK_DATA info = new NETWORK.Protocol.KINGDOM_WAR_RANK_DATA();
        info.szUserName = User.data.chName;
        info.byLevel = User.data.byLevel;
        info.nRanking = User.aRaid[m_CpUI_BattleInfo.m_nRaidType].nRanking;
        info.nScore = User.aRaid[m_CpUI_BattleInfo.m_nRaidType].nScore;
        info.nJoinNum = User.aRaid[m_CpUI_BattleInfo.m_nRaidType].nJoinNum;
        info.byArenaClass = User.BattleArenaData.byArenaClass;
        // Leader fields are filled only when a normal party leader exists; otherwise they keep the
        // values from the constructor.
        CUnitInfo leader = User.GetCurPartyLeader(eParty.Normal);
        if (leader != null)
        {
            info.LeaderUnitData.wIdx = leader.data.wIdx;
            info.LeaderUnitData.byLevel = leader.data.byLevel;
            info.LeaderUnitData.byUpgrade = leader.data.byUpgrade;
        }
        list.Add(info);
    }

    public static void OpenPartyRaid()
    {
        // States not listed here do nothing.
        switch (CpUI_BattleInfo.m_UIState)
        {
            case CpUI_BattleInfo.eUIState.Raid_Rank_Friend:
            case CpUI_BattleInfo.eUIState.Raid_Rank_Total:
            case CpUI_BattleInfo.eUIState.Raid_Reward:
                // With no raid count left, a one-button message is shown and the party screen is
                // not opened.
                if (User.data.byRaidCnt <= 0) { MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MSG_WANTED01"), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox, "default", "default", "default", -1, -1, "default", eGrade.CNT); return; }
                Party.OpenForBattleReady(6, 4);
                break;

            case CpUI_BattleInfo.eUIState.Real_Raid_Rank_Friend:
            case CpUI_BattleInfo.eUIState.Real_Raid_Rank_Total:
            case CpUI_BattleInfo.eUIState.Real_Raid_Reward:
                // At least 6 empty item slots are needed before the real-time raid window opens;
                // otherwise a one-button message is shown instead.
                if (User.GetEmptyItemSlotCnt() < 6) { MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MSG_ERRUNEQUIP"), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox, "default", "default", "default", -1, -1, "default", eGrade.CNT); return; }
                UIMgr.Show(eUI.RealTimeRaid, 0, true, 0);
                break;
        }
    }
    #endregion
}

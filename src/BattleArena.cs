/*
 * Holds the static client state for the arena mode and handles its server exchanges. Each Send
 * method builds a request struct and sends it on the game line, and the matching Recv method
 * updates User data and the lists here, then opens UI or sends the next request. Matchmaking runs
 * as a chain: a user-rank reply recomputes the party count and asks for match units, unit replies
 * fill m_aEnemy, and item replies walk enemies 0 to 2, parties 0 to 2, then trigger a type-2 count
 * update and show the arena UI. Opening a player's details chains the same way through
 * m_BAUserInfo, requesting party items 0, 1 and 2 before showing the window. A smaller class
 * number counts as a promotion in ArenaClassUp.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using NETWORK;
using NETWORK.Protocol;

/// <summary>
/// Static-only class, so every screen shares one copy of the arena state; Init resets only part of
/// it (the user info, the enemy entries, the selection and the set counters), and the lists keep
/// their entries until a new reply clears them.
/// </summary>
public class BattleArena
{
    /// <summary>
    /// Set counters and party indices for a match; Init sets all six to zero.
    /// </summary>
    public static byte m_byBA_WinNeedSetCnt;
    public static byte m_byBA_CurSet;
    public static byte m_byBA_AllyWinSetCnt;
    public static byte m_byBA_EnemyWinSetCnt;
    public static byte m_byBA_AllyPartyIdx;
    public static byte m_byBA_EnemyPartyIdx;
    /// <summary>
    /// Deadline on the Time.realtimeSinceStartup scale, in whole seconds, taken from server times
    /// in RecvBattleArenaCountUpdateRes; Check_InitBtn(Cooltime) reports a cooldown while the
    /// deadline is still ahead of the current realtime.
    /// </summary>
    public static long m_tCoolTime;


    /// <summary>
    /// Chooses which check Check_InitBtn runs; CNT is its default argument and runs Cooltime first,
    /// then Remain.
    /// </summary>
    public enum eInitType
    {
        Cooltime,
        Remain,
        ServerTime,
        CNT,
    }

    /// <summary>
    /// Number of parties (1 to 3) set by CalcBattleArenaPartyCnt and read through PartyCnt.
    /// </summary>
    static int m_nPartyCnt = 0;
    /// <summary>
    /// Current class for ArenaClassUp_Test; each call steps it one place up or down.
    /// </summary>
    public static eBA_Class testType = eBA_Class.GRADE_BRONZE_1;

    /// <summary>
    /// Player shown in the detail window; the user-info reply refills it and each item reply adds
    /// one party's equipment.
    /// </summary>
    public static CBAUserInfo m_BAUserInfo = new CBAUserInfo();
    /// <summary>
    /// Match opponents in the order the unit replies arrived; item replies find their entry by
    /// name.
    /// </summary>
    public static List<CBAUserInfo> m_aEnemy = new List<CBAUserInfo>();
    /// <summary>
    /// Selected opponent, stored by SendBattleArenaCountUpdateReq; -1 means none.
    /// </summary>
    public static int m_nEnemyIdx = -1;
    /// <summary>
    /// Returns null for any index outside the list, e.g. -1 after Init, or 2 while only two
    /// opponents have arrived.
    /// </summary>
    public static CBAUserInfo m_Enemy 
    { 
        get 
        { 
            if (m_nEnemyIdx < 0 || m_nEnemyIdx >= m_aEnemy.Count) 
            {
                return null;
            }
            
            return BattleArena.m_aEnemy[BattleArena.m_nEnemyIdx]; 
        }
    }

    /// <summary>
    /// Private area-window reference read by the int overload of SendBattleArenaVisitUserReq, which
    /// does nothing while it is null.
    /// </summary>
    static CpUI_Area_BattleArena m_CpUI_Area_BattleArena = null;
    public static int m_nEIdx = 0;

    /// <summary>
    /// Keeps the window returned by the last Show call.
    /// </summary>
    static CpUI_BattleArena m_CpUI_BattleArena = null;
    /// <summary>
    /// Rebuilt on each successful rank-list reply; SendUserInfoReq reads it through the rank
    /// window's data index.
    /// </summary>
    public static List<BATTLE_ARENA_RANK_LIST_DATA> m_aRankData = new List<BATTLE_ARENA_RANK_LIST_DATA>();
    /// <summary>
    /// Rebuilt on each successful record reply; SendUserInfoReq takes the target name from it when
    /// the record window is open.
    /// </summary>
    public static List<BATTLE_ARENA_RECORD_LIST_DATA> m_aRecordData = new List<BATTLE_ARENA_RECORD_LIST_DATA>();

    public static int PartyCnt { get { return m_nPartyCnt; } }
    /// <summary>
    /// Time of the last user-rank request that passed the throttle; the default value has Ticks 0,
    /// which disables the 2-second check on the first call.
    /// </summary>
    public static DateTime dtRefresh = new DateTime();

    /// <summary>
    /// Re-initialises each enemy entry in place without removing it, so m_aEnemy.Count does not
    /// change; only the selection index goes back to -1.
    /// </summary>
    public static void Init()
    {
        m_BAUserInfo.Init();

        for(int i = 0; i < m_aEnemy.Count; i++)
        {
            m_aEnemy[i].Init();
        }
        m_nEnemyIdx = -1;

        m_byBA_WinNeedSetCnt = 0;
        m_byBA_CurSet = 0;
        m_byBA_AllyWinSetCnt = 0;
        m_byBA_EnemyWinSetCnt = 0;
        m_byBA_AllyPartyIdx = 0;
        m_byBA_EnemyPartyIdx = 0;
    }

    public static void CalcBattleArenaPartyCnt()
    {
        // The class comes from the current ranking; a ranking of 0 falls back to the stored class
        // (see GetArenaClass).
        eBA_Class eClass = GetArenaClass(User.BattleArenaData.nRanking);

        // Classes up to 4 get three parties, 5 to 10 get two, and higher numbers get one; e.g.
        // class 7 gives 2.
        if ((int)eClass <= 4)
        {
            m_nPartyCnt = 3;
        }
        else if ((int)eClass <= 10)
        {
            m_nPartyCnt = 2;
        }
        else
        {
            m_nPartyCnt = 1;
        }
    }

    public static void Show(bool bShow, bool bDestroyImmediately = false)
    {
        // Keeps the window instance so later code in this class can reach it.
        m_CpUI_BattleArena = CpUI_BattleArena.Show(bShow, bDestroyImmediately);
    }

    public static void SendBattleArena()
    {
        // The arena uses the single stage row "StageBa00"; if the row is missing, the method logs
        // and returns without touching the current stage.
        CStageData stage = StageTbl.GetData("StageBa00");

        if (stage == null)
        {
            CpDebug.Log("Battle Arena Table is null - Call by DC");
            return;
        }

        // Clears the current area and builds a fresh Stage.m_Stage from the table row before the
        // enter request is sent.
        User.CurArea = null;
        Stage.m_Stage = new CStage();
        Stage.m_Stage.tbl = stage;
        Stage.m_Stage.code = stage.Code;

        Stage.SendEnterStage(true);
    }

    public static void SendArenaMatchInfo()
    { 
    }

    //---------------------------------------------------------------------------
    public static void SendArenaRankInfoReq(byte UIState)   // Arena Map 관련
    {
        // Despite its name, this sends no packet: MyRank opens the area window on tab 0 and Reward
        // opens it on tab 3, and any other state does nothing.
        CpDebug.Log("AreaMap::SendArenaRankInfoReq()");

        switch((CpUI_Area_BattleArena.eBattleArenaUIState)UIState)
        {
            case CpUI_Area_BattleArena.eBattleArenaUIState.MyRank:
                CpUI_Area_BattleArena.Show(true, 0);
                break;
            case CpUI_Area_BattleArena.eBattleArenaUIState.Reward:
                CpUI_Area_BattleArena.Show(true, 3);
                break;
        }
    }
    //---------------------------------------------------------------------------
    public static void RecvArenaRankInfoRes(ref ARENA_RANK_INFO_RES_S_TO_C recv) // Arena Map 관련
    {

    }
    //---------------------------------------------------------------------------
    public static void SendBattleArenaVisitUserReq(int nIdx)
    {
        // Needs the area window and a row index within its item array; otherwise nothing is sent.
        if (m_CpUI_Area_BattleArena == null)
        {
            return;
        }

        if(nIdx < 0 || nIdx >= m_CpUI_Area_BattleArena.m_aItem_BattleArena.Length)
        {
            return;
        }

        // The request is sent with only what the (true) constructor sets, on the USER channel with
        // subtype 132.
        VISIT_USER_REQ_C_TO_S send = new VISIT_USER_REQ_C_TO_S(true);
        int nDataIdx = m_CpUI_Area_BattleArena.m_CpUIList_BattleArena.GetDataIdx(nIdx);

        switch(CpUI_Area_BattleArena.m_CurrentBattleArenaUI)
        {
            case CpUI_Area_BattleArena.eBattleArenaUIState.Carnavan:
                break;
            case CpUI_Area_BattleArena.eBattleArenaUIState.Serdin:
                break;
        }
        

        Net.Send(LINE.GAME, MSGT.USER, 132, send);
    }
    public static void SendBattleArenaVisitUserReq(string szUserName)
    {
        // A null name shows a developer box and sends nothing; an empty string still goes out.
        if (szUserName == null)
        {
            MsgBox.Open(eMsgBoxType.Dev, " (SendBattleArenaVisitUserReq)", "[BUG]");
            return;
        }

        VISIT_USER_REQ_C_TO_S send = new VISIT_USER_REQ_C_TO_S(true);
        send.szUserName = szUserName;

        Net.Send(LINE.GAME, MSGT.USER, 132, send);
    }
    //--------------------------------------------------------------------------- TEST CODE 기여도 올리기
    public static void SendIncreaseArenaScoreReq(int nBattleArenaScore)
    {
        // A zero amount is refused, and so is an amount above current GP; a negative amount passes
        // both checks whenever GP is not below it.
        if(nBattleArenaScore == 0)
        {
            MsgBox.Open(eMsgBoxType.OneButton, " [Test] Gp를 입력하세요.");
            return;
        }
        if(User.data.nGp < nBattleArenaScore)
        {
            MsgBox.Open(eMsgBoxType.OneButton, " [Test] Gp가 부족합니다.");
            return;
        }

        INCREASE_BATTLE_ARENA_SCORE_REQ_C_TO_S send = new INCREASE_BATTLE_ARENA_SCORE_REQ_C_TO_S(true);
        send.nArenaScore = nBattleArenaScore;

        // Sent as BATTLEARENA subtype 4; the input field is reset to "0" right after sending,
        // before any reply arrives.
        Net.Send(LINE.GAME, MSGT.BATTLEARENA, 4, send);
        CpUI_Area_Arena_ScoreUp.Input.text = "0";
    }

    public static void RecvIncreaseArenaScoreRes(ref INCREASE_BATTLE_ARENA_SCORE_RES_S_TO_C recv)
    {
        CpDebug.Log("AreaMap::RecvIncreaseArenaScoreRes" + recv.nResult.ToString());

        // Success reopens the area window on tab 0 so the new score shows; a wrong-GP result and
        // any other code only show a message.
        switch ((NET_RESULT)recv.nResult)
        {
            case NET_RESULT.RES_SUCCESS:
                {
                    MsgBox.Open(eMsgBoxType.OneButton, " [Test] 기여도 올리기 성공");
                    CpUI_Area_BattleArena.Show(true, 0);
                }
                break;
            case NET_RESULT.RES_WRONG_GP_VALUE:
                {
                    MsgBox.Open(eMsgBoxType.OneButton, " [Test] Gp가 부족합니다.");
                }
                break;
            default:
                {
                    MsgBox.Open(eMsgBoxType.OneButton, " [Test] 기여도 올리기 실패" + recv.nResult.ToString());
                }
                break;
        }
    }
    //---------------------------------------------------------------------------
    public static void SendBattleArenaCountUpdateReq(int nType, int nEnemyIdx = -1)
    {
        // Every type except 2 needs at least 10 gems; e.g. with 9 gems type 0 stops here, while
        // type 2 goes on.
        if(User.data.nGem - 10 < 0 && nType != 2)  //임시
        {
            MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MESSAGE_27_6"));
            return;
        }

        // Types 0 and 1 reach the send only when a message box is already showing; otherwise they
        // open a two-button confirm carrying their eCmd and return. Type 2 and any other value
        // skip the confirm.
        if(!MsgBox.bShow)
        {
            switch (nType)
            {
                case 0:
                    {
                        string temp = string.Format(KW.Get("STR_MSG_HOH05"), 10);
                        MsgBox.Open(eMsgBoxType.TwoButton, temp, "default", eCmd.BA_Init_CoolTime);
                        return; 
                    }
                case 1:
                    {
                        string temp = string.Format(KW.Get("STR_MSG_BATTLEARENA_01"), 10);
                        MsgBox.Open(eMsgBoxType.TwoButton, temp, "default", eCmd.BA_Init_RemainCnt);
                        return;
                    }
            }
        }

        // Stored before sending so the reply handler can check which opponent was chosen; the
        // default -1 blocks the challenge branch there.
        m_nEnemyIdx = nEnemyIdx;
        ARENA_UPDATE_COUNT_REQ_C_TO_S send = new ARENA_UPDATE_COUNT_REQ_C_TO_S(true);
        send.byType = (byte)nType;

        Net.Send(LINE.GAME, MSGT.BATTLEARENA, 18, send);
    }
    public static void RecvBattleArenaCountUpdateRes(ref ARENA_UPDATE_COUNT_RES_S_TO_C recv)
    {
        // Success and RES_UPDATE_BATTLE_ARENA_INFO both copy the reset counts, remaining count,
        // last-battle time, gems and today's count, then refresh the tray and the arena window;
        // only the second can go on to start a battle.
        switch ((NET_RESULT)recv.nResult)
        {
            case NET_RESULT.RES_SUCCESS:
                {
                    User.data.byBattleArena_CountInit_Cnt = (byte)recv.nInitRemainCnt;
                    User.data.byBattleArena_TimeInit_Cnt = (byte)recv.nInitCooltimeCnt;
                    User.data.byBattleArenaCnt = (byte)recv.nRemainCnt;
                    User.data.tLastBattleArena = recv.lLastBattleArena;
                    User.data.nGem = recv.nGem;

                    User.BattleArenaData.nTodayBattlecnt = recv.nArenaTodayCnt;

                    // Converts the server deadline to local realtime: with realtime 100,
                    // lLastBattleArena 5000 and server time 4940, m_tCoolTime becomes 160, so the
                    // cooldown lasts 60 seconds.
                    m_tCoolTime = (long)Time.realtimeSinceStartup + recv.lLastBattleArena - recv.lCurrServerTime;

                    CpUI_TrayUserInfo.UpdateUI_UserInfo();
                    CpUI_BattleArena.UpdateUI();
                }
                break;
            case NET_RESULT.RES_NEED_MORE_GEM:
                {
                    // A gem shortage only shows a message and changes no state.
                    MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MESSAGE_27_6"));
                    return;
                }
            case NET_RESULT.RES_UPDATE_BATTLE_ARENA_INFO:
                {
                    User.data.byBattleArena_CountInit_Cnt = (byte)recv.nInitRemainCnt;
                    User.data.byBattleArena_TimeInit_Cnt = (byte)recv.nInitCooltimeCnt;
                    User.data.byBattleArenaCnt = (byte)recv.nRemainCnt;
                    User.data.tLastBattleArena = recv.lLastBattleArena;
                    User.data.nGem = recv.nGem;

                    User.BattleArenaData.nTodayBattlecnt = recv.nArenaTodayCnt;

                    m_tCoolTime = (long)Time.realtimeSinceStartup + recv.lLastBattleArena - recv.lCurrServerTime;

                    CpUI_TrayUserInfo.UpdateUI_UserInfo();
                    CpUI_BattleArena.UpdateUI();

                    // 도전 대전
                    if (recv.byType == 2
                     && m_nEnemyIdx >= 0
                     && m_nEnemyIdx < 3)
                    {
                        // Only for a type-2 reply with a stored opponent index of 0 to 2. The
                        // remaining-count check runs before the cooldown check, so when both apply
                        // the count message is the one shown, and a blocked challenge never enters
                        // the stage.
                        if (Check_InitBtn(eInitType.Remain))
                        {
                            MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MSG_BA01"));
                            return;
                        }
                        if (Check_InitBtn(eInitType.Cooltime))
                        {
                            MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MSG_BA00"));
                            return;
                        }

                        BattleArena.SendBattleArena();
                    }
                }
                break;
            default:
                {
                    // Any other result only logs and leaves the user data unchanged.
                    CpDebug.Log("Failed - RecvBattleArenaUserRankRes :: Call by DC");
                }
                break;
        }
    }

    //--------------------------------------------------------------------------- 랭킹
    public static void SendBattleArenaRankListReq()
    {
        // Rank list request, BATTLEARENA subtype 20; the reply fills m_aRankData.
        CpDebug.Log("SendBattleArenaRankListReq");
        ARENA_RANK_LIST_REQ_C_TO_S send = new ARENA_RANK_LIST_REQ_C_TO_S(true);


        Net.Send(LINE.GAME, MSGT.BATTLEARENA, 20, send);
    }

    public static void RecvBattleArenaRankListRes(ref ARENA_RANK_LIST_RES_S_TO_C recv)
    {
        CpDebug.Log("RecvBattleArenaRankListRes");

        NET_RESULT eResult = (NET_RESULT)recv.nResult;
        switch (eResult)
        {
            case NET_RESULT.RES_SUCCESS:
                {
                    // The list is cleared only on success, so a failed reply keeps the previous
                    // ranking.
                    m_aRankData.Clear();

                    for(int i=0; i<50; i++)
                    {
                        // The reply has 50 fixed slots; slots with a rank outside 1 to 50 are
                        // empty and skipped (e.g. rank 0), and the rest keep their slot order.
                        if(recv.aRankData[i].nRank <= 0 || recv.aRankData[i].nRank > 50)
                        {
                            continue;
                        }
                        
                        BATTLE_ARENA_RANK_LIST_DATA data = recv.aRankData[i];
                        m_aRankData.Add(data);
                    }

                    CpUI_BattleArena_Rank.Show(true);
                }
                break;
            default:
                {
                    CpDebug.Log("Failed - RecvBattleArenaRankListRes :: Call by DC");
                }
                break;
        }
    }

    //--------------------------------------------------------------------------- 전투 기록
    public static void SendBattleArenaRecordListReq()
    {
        // Battle record request, BATTLEARENA subtype 26; the reply fills m_aRecordData.
        CpDebug.Log("SendBattleArenaRecordListReq");
        ARENA_BATTLE_RECORD_REQ_C_TO_S send = new ARENA_BATTLE_RECORD_REQ_C_TO_S(true);

        Net.Send(LINE.GAME, MSGT.BATTLEARENA, 26, send);
    }

    public static void RecvBattleArenaRecordListRes(ref ARENA_BATTLE_RECORD_RES_S_TO_C recv)
    {
        CpDebug.Log("RecvBattleArenaRecordListRes");

        NET_RESULT eResult = (NET_RESULT)recv.nResult;
        switch (eResult)
        {
            case NET_RESULT.RES_SUCCESS:
                {
                    m_aRecordData.Clear();

                    // The reply has 20 fixed slots; a slot whose tBattleTime is zero or negative
                    // is empty and skipped.
                    for(int i=0; i<20; i++)
                    {
                        // Each kept record is a new initialised struct, so fields not copied below
                        // keep their Init values.
                        BATTLE_ARENA_RECORD_LIST_DATA Data = new BATTLE_ARENA_RECORD_LIST_DATA();
                        Data.Init();
                        if (recv.aRecordData[i].tBattleTime <= 0)
                        {
                            continue;
                        }

                        Data.nRank      = recv.aRecordData[i].nRank;
                        Data.tBattleTime= recv.aRecordData[i].tBattleTime;
                        Data.wLv        = recv.aRecordData[i].wLv;
                        Data.wUnitIdx   = recv.aRecordData[i].wUnitIdx;
                        Data.wUnitLv    = recv.aRecordData[i].wUnitLv;

                        Data.szTargetName = recv.aRecordData[i].szTargetName;
                        Data.szUserName = recv.aRecordData[i].szUserName;

                        Data.byResut    = recv.aRecordData[i].byResut;
                        
                        m_aRecordData.Add(Data);
                    }

                    // Opens the record window, then updates the last-time marker in NewAlram with
                    // no argument, unlike the alarm reply, which passes the server time.
                    CpUI_BattleArena_Record.Show(true);

                    NewAlram.Update_BattleArenaLastTime();
                }
                break;
            default:
                {
                    CpDebug.Log("Failed - RecvBattleArenaRankListRes :: Call by DC");
                }
                break;
        }
    }

    public static void RecvBattleArenaAlramRes(ref ARENA_BATTLE_RECORD_ALRAM_RES_S_TO_C recv)
    {
        CpDebug.Log("RecvBattleArenaAlramRes");

        NET_RESULT eResult = (NET_RESULT)recv.nResult;
        switch (eResult)
        {
            case NET_RESULT.RES_SUCCESS:
                {
                    // Hands the server's last record time to NewAlram.
                    NewAlram.Update_BattleArenaLastTime(recv.tLastTime);
                }
                break;
            default:
                {
                    CpDebug.Log("Failed - RecvBattleArenaAlramRes :: Call by DC");
                }
                break;
        }
    }

    //--------------------------------------------------------------------------- 상세 정보
    public static void SendUserInfoReq(int nListIdx)
    {
        // The target name comes from the open list window, checked rank first, then record; the
        // list row index is turned into a data index by that window. If neither window is open,
        // the request goes out with the name left at its constructed value.
        CpDebug.Log("Send");
        ARENA_USER_INFO_REQ_C_TO_S send = new ARENA_USER_INFO_REQ_C_TO_S(true);

        int nDataIdx = 0;

        if (CpUI_BattleArena_Rank.m_This != null)
        {
            nDataIdx = CpUI_BattleArena_Rank.GetDataIdx(nListIdx);
            send.szUserName = m_aRankData[nDataIdx].szUserName;
        }
        else if (CpUI_BattleArena_Record.m_This != null)
        {
            nDataIdx = CpUI_BattleArena_Record.GetDataIdx(nListIdx);
            send.szUserName = m_aRecordData[nDataIdx].szTargetName;
        }
        
        // BATTLEARENA subtype 22; the reply starts the detail chain in RecvBattleArenaUserInfoRes.
        Net.Send(LINE.GAME, MSGT.BATTLEARENA, 22, send);
    }

    public static void RecvBattleArenaUserInfoRes(ref ARENA_USER_INFO_RES_S_TO_C recv)
    {
        CpDebug.Log("RecvBattleArenaUserInfoRes");

        NET_RESULT eResult = (NET_RESULT)recv.nResult;
        switch (eResult)
        {
            case NET_RESULT.RES_SUCCESS:
                {
                    CpDebug.Log("Success");
                    // Recreates the shared detail object if it was nulled, then resets it before
                    // filling it, so nothing from the previous player stays.
                    if (m_BAUserInfo == null)
                    {
                        m_BAUserInfo = new CBAUserInfo();
                    }

                    m_BAUserInfo.Init();

                    m_BAUserInfo.strName = recv.szUserName;
                    m_BAUserInfo.nRank = recv.nRank;
                    m_BAUserInfo.nLv = recv.byLevel;
                    // A level of 0 from the server is shown as 1.
                    m_BAUserInfo.nLv = Math.Max(1, m_BAUserInfo.nLv);
                    m_BAUserInfo.nExp = recv.nExp;

                    // Only an exact empty string is replaced by the localized default comment; a
                    // null comment does not equal string.Empty and is stored as it is.
                    if(recv.szComment == string.Empty)
                    {
                        m_BAUserInfo.strComment = KW.Get("STR_COMMENT_17_1");
                    }
                    else
                    {
                        m_BAUserInfo.strComment = recv.szComment;
                    }

                    // 리더 포지션 저장
                    m_BAUserInfo.m_Party[0][recv.byLeaderSlot_0].bLeader = true;
                    // Each leader slot byte is used directly as an index into the six-slot party,
                    // for all three parties, so it must be below 6.
                    m_BAUserInfo.m_Party[1][recv.byLeaderSlot_1].bLeader = true;
                    m_BAUserInfo.m_Party[2][recv.byLeaderSlot_2].bLeader = true;
                    // Fills units for all three parties of six slots each; equipment is added
                    // later by the item replies.
                    for (int nPartyIdx = 0; nPartyIdx < 6; ++nPartyIdx)
                    {
                        m_BAUserInfo.m_Party[0][nPartyIdx].unit.UpdateData(new UNIT_DATA(recv.aParty_0_Unit[nPartyIdx]), false);
                        m_BAUserInfo.m_Party[1][nPartyIdx].unit.UpdateData(new UNIT_DATA(recv.aParty_1_Unit[nPartyIdx]), false);
                        m_BAUserInfo.m_Party[2][nPartyIdx].unit.UpdateData(new UNIT_DATA(recv.aParty_2_Unit[nPartyIdx]), false);
                    }

                    // The leader unit gets both its unit data and its equipment from this one
                    // reply.
                    m_BAUserInfo.m_BAUserLeaderUnit.UpdateData(new UNIT_DATA(recv.LeaderUnitData), false);
                    m_BAUserInfo.m_BAUserLeaderUnit.UpdateEquipData(new UNIT_ITEM_DATA(recv.LeaderUnitItemData));

                    m_BAUserInfo.strGuildName = recv.szGuildName;

                    // Starts the item chain at party 0; each item reply requests the next party.
                    SendUserItemInfoReq(recv.szUserName, 0);
                }
                break;
            default:
                {
                    CpDebug.Log("Failed - RecvBattleArenaRankListRes :: Call by DC");
                }
                break;
        }
    }

    public static void SendUserItemInfoReq(string strName, byte byPartyIdx)
    {
        // byte is unsigned, so only the upper bound can reject: party indices 0 to 2 are valid.
        if (byPartyIdx < 0 || byPartyIdx >= 3)
        {
            return;
        }

        ARENA_USER_ITEM_INFO_REQ_C_TO_S send = new ARENA_USER_ITEM_INFO_REQ_C_TO_S(true);
        send.szUserName = strName;
        send.byPartyIdx = byPartyIdx;

        // BATTLEARENA subtype 24.
        Net.Send(LINE.GAME, MSGT.BATTLEARENA, 24, send);
    }

    public static void RecvBattleArenaUserItemInfoRes(ref ARENA_USER_ITEM_INFO_RES_S_TO_C recv)
    {
        CpDebug.Log("RecvBattleArenaUserItemInfoRes");

        NET_RESULT eResult = (NET_RESULT)recv.nResult;
        switch (eResult)
        {
            case NET_RESULT.RES_SUCCESS:
                {
                    // With no detail object there is nothing to fill, so the chain stops here and
                    // the window is not shown.
                    if(m_BAUserInfo == null)
                    {
                        CpDebug.Log("RecvBattleArenaUserItemInfoRes - Call by DC ");
                        return;
                    }

                    if(recv.byPartyIdx < 0 || recv.byPartyIdx >= 3)
                    {
                        return;
                    }

                    m_BAUserInfo.strName = recv.szUserName;

                    // Each reply adds equipment to the six units of its own party only.
                    for(int i=0; i<6; ++i)
                    {
                        m_BAUserInfo.m_Party[recv.byPartyIdx][i].unit.UpdateEquipData(new UNIT_ITEM_DATA(recv.aUnitItemData[i]));
                    }

                    // The five soul-scroll slots are overwritten on every reply in the chain, so
                    // the party-2 reply's stones are the ones that remain.
                    for(int i=0; i<5; ++i)
                    {
                        CItemData pItemTbl = ItemTbl.GetData(recv.aSoulStone[i].wIdx);
                        m_BAUserInfo.m_SoulScroll.m_aEquip[i].UpdateItem(new ITEM_DATA(recv.aSoulStone[i]), pItemTbl);
                    }

                    // Chain order: reply for party 0 requests party 1, party 1 requests party 2,
                    // and party 2 opens the detail window in RANK mode.
                    if(recv.byPartyIdx == 0)
                    {
                        SendUserItemInfoReq(recv.szUserName, 1); // 2차 파티장비정보 요청
                    }
                    else if(recv.byPartyIdx == 1)
                    {
                        SendUserItemInfoReq(recv.szUserName, 2); // 3차 파티장비정보 요청
                    }
                    else
                    {
                        CpUI_BattleArena_UserInfo.Show(true, CpUI_BattleArena_UserInfo.eInfoType.RANK);
                    }
                }
                break;
            default:
                {
                    CpDebug.Log("Failed - RecvBattleArenaRankListRes :: Call by DC");
                }
                break;
        }
    }
    //------------------------------------------------------------------------------------------
    public static void SendReceiveBattleArenaRewardReq()
    {
        // Reward claim, BATTLEARENA subtype 6.
        RECEIVE_BATTLE_ARENA_REWARD_REQ_C_TO_S send = new RECEIVE_BATTLE_ARENA_REWARD_REQ_C_TO_S(true);
        NETWORK.Net.Send(NETWORK.LINE.GAME, NETWORK.Protocol.MSGT.BATTLEARENA, 6, send);
    }

    public static void RecvReceiveBattleArenaRewardRes(ref RECEIVE_BATTLE_ARENA_REWARD_RES_S_TO_C recv)
    {
        CpDebug.Log("AreaMap::RecvReceiveBattleArenaRewardRes" + recv.nResult.ToString());

        switch ((NET_RESULT)recv.nResult)
        {
            case NET_RESULT.RES_SUCCESS:
                {
                    // All six reward slots are reset first, so slots 3 to 5 stay empty after the
                    // three gacha rewards below fill slots 0 to 2.
                    for (int i = 0; i < 6; ++i)
                    {
                        RewardSys.m_aReward[i].Init();
                    }

                    for (int i = 0; i < 3; ++i)
                    {
                        // Each reward is added to the user and also placed in the reward slots
                        // that RewardSys.Begin presents.
                        User.AddReward(new REWARD(recv.aGacha[i]));
                        RewardSys.m_aReward[i] = new REWARD(recv.aGacha[i]);
                    }
                    RewardSys.Begin(RewardSys.eType.Reward);

                    CpUI_TrayUserInfo.UpdateUI_UserInfo();
                }
                break;
            case NET_RESULT.RES_ALREADY_RECEIVED_REWARD:
                {
                    // A reward that was already claimed only shows a message.
                    MsgBox.Open(eMsgBoxType.OneButton, " [Test] 이미 보상을 받음");
                }
                break;
            default:
                {
                    MsgBox.Open(eMsgBoxType.Dev, " (RecvReceiveBattleArenaRewardRes)", "[BUG]");
                }
                break;
        }
    }

    public static void SendBattleArenaClassUpReq()
    {
        // Class-up request, BATTLEARENA subtype 8; a success reply changes nothing here, and any
        // failure shows a developer box with the code.
        ARENA_CLASS_UP_REQ_C_TO_S send = new ARENA_CLASS_UP_REQ_C_TO_S(true);
        NETWORK.Net.Send(NETWORK.LINE.GAME, NETWORK.Protocol.MSGT.BATTLEARENA, 8, send);
    }

    public static void RecvBattleArenaClassUpRes(ref ARENA_CLASS_UP_RES_S_TO_C recv)
    {
        NET_RESULT eResult = (NET_RESULT)recv.nResult;
        switch (eResult)
        {
            case NET_RESULT.RES_SUCCESS:
                {
                    
                }
                break;
            default:
                {
                    MsgBox.Open(eMsgBoxType.Dev, " (RecvBattleArenaClassUpRes) - " + recv.nResult.ToString(), "[BUG]");
                }
                break;
        }
    }
    public static void SendBattleArenaUserRankReq(byte byRefresh = 0)
    {
        // 연타 방지용
        if (!MsgBox.bShow)
        {
            // A call with no message box showing is ignored if it comes under 2 seconds after the
            // last accepted one; e.g. calls at 0 s and 1.5 s drop the second. With a box showing,
            // the throttle is skipped.
            if (dtRefresh.Ticks != 0)
            {
                TimeSpan tmp = DateTime.Now - dtRefresh;
                if (tmp.TotalSeconds < 2)
                {
                    return;
                }
            }
        }
        // Stamped before the refresh checks, so a call that then stops at the money check or the
        // confirm still restarts the 2-second window.
        dtRefresh = DateTime.Now;

        if (byRefresh == 1)
        {
            // 원정대 초기화가 가능한지 확인
            if (User.data.nMoney < 1000)
            {
                // A refresh (byRefresh 1) costs 1000 money: below that it shows a message; with
                // enough money and no box showing, it opens a confirm carrying
                // BA_Refresh_MatchList and returns, so the request goes out only when called with
                // a box already shown.
                MsgBox.Open(eMsgBoxType.OneButton, KW.Get("HT_FRIEND_7_24"), KW.Get("STR_OK"));
                return;
            }
            if (!MsgBox.bShow)
            {
                MsgBox.Open(eMsgBoxType.TwoButton, string.Format(KW.Get("STR_MSG_BAREFRESH00"), 1000), "default", eCmd.BA_Refresh_MatchList);
                return;
            }
        }

        // The connecting indicator stays up through the matchmaking chain;
        // RecvBattleArenaFindMatchItemRes hides it after each item reply.
        Connecting.Show(true, 10);

        ARENA_USER_RANK_REQ_C_TO_S send = new ARENA_USER_RANK_REQ_C_TO_S(true);
        send.byRefresh = byRefresh;

        Net.Send(LINE.GAME, MSGT.BATTLEARENA, 12, send);
    }

    public static void RecvBattleArenaUserRankRes(ref ARENA_USER_RANK_RES_S_TO_C recv)
    {
        NET_RESULT eResult = (NET_RESULT)recv.nResult;
        switch (eResult)
        {
            case NET_RESULT.RES_SUCCESS:
                {
                    // Ranking and class are stored before CalcBattleArenaPartyCnt because
                    // GetArenaClass reads them, and the match-unit request follows only on
                    // success.
                    User.BattleArenaData.nRanking = recv.nRank;
                    User.BattleArenaData.nMaxRanking = recv.nMaxRank;

                    User.data.byBattleArena_Class = recv.byClass;
                    CalcBattleArenaPartyCnt();
                    SendBattleArenaFindMatchUnitReq();
                }
                break;
            default:
                {
                    CpDebug.Log("Failed - RecvBattleArenaUserRankRes :: Call by DC");
                }
                break;
        }
    }
    //--------------------------------------------------------------------------- 원정대 찾기 로직
    public static void SendBattleArenaFindMatchUnitReq()
    {
        // BATTLEARENA subtype 14; the server answers with one reply per opponent, marked by
        // byState.
        ARENA_FIND_MATCH_UNIT_REQ_C_TO_S send = new ARENA_FIND_MATCH_UNIT_REQ_C_TO_S(true);
        Net.Send(LINE.GAME, MSGT.BATTLEARENA, 14, send);
    }
    public static void RecvBattleArenaFindMatchUnitRes(ref ARENA_FIND_MATCH_UNIT_RES_S_TO_C recv)
    {
        NET_RESULT eResult = (NET_RESULT)recv.nResult;
        switch (eResult)
        {
            case NET_RESULT.RES_SUCCESS:
                {
                    // A reply with byState 0 clears the old opponents but does not reset
                    // m_nEnemyIdx.
                    if (recv.byState == 0) // 1차로 받는
                    {
                        m_aEnemy.Clear();
                    }

                    // Only replies with a positive rank add an opponent; e.g. replies with states
                    // 0, 1 and 2, each with a rank, leave three entries.
                    if (recv.nRank > 0)
                    {
                        CBAUserInfo EnemyInfo = new CBAUserInfo();
                        EnemyInfo.nRank = recv.nRank;
                        EnemyInfo.strName = recv.szName;
                        EnemyInfo.nLv = recv.wUserLv;

                        // Leader indices select slots within each six-unit party, as in the
                        // user-info reply.
                        EnemyInfo.m_Party[0][recv.byLeaderIdx_0].bLeader = true;
                        EnemyInfo.m_Party[1][recv.byLeaderIdx_1].bLeader = true;
                        EnemyInfo.m_Party[2][recv.byLeaderIdx_2].bLeader = true;

                        for (int nPartyIdx = 0; nPartyIdx < 6; ++nPartyIdx)
                        {
                            EnemyInfo.m_Party[0][nPartyIdx].unit.UpdateData(new UNIT_DATA(recv.aParty_0_Unit[nPartyIdx]), false);
                        }

                        for (int nPartyIdx = 0; nPartyIdx < 6; ++nPartyIdx)
                        {
                            EnemyInfo.m_Party[1][nPartyIdx].unit.UpdateData(new UNIT_DATA(recv.aParty_1_Unit[nPartyIdx]), false);
                        }

                        for (int nPartyIdx = 0; nPartyIdx < 6; ++nPartyIdx)
                        {
                            EnemyInfo.m_Party[2][nPartyIdx].unit.UpdateData(new UNIT_DATA(recv.aParty_2_Unit[nPartyIdx]), false);
                        }

                        // 리스트 저장
                        m_aEnemy.Add(EnemyInfo);
                    }

                    // The reply with byState 2 closes the list and starts the item chain with
                    // opponent 0, parties 0 to 2.
                    if (recv.byState == 2)
                    {
                        SendBattleArenaFindMatchItemReq(0, 0);
                        SendBattleArenaFindMatchItemReq(0, 1);
                        SendBattleArenaFindMatchItemReq(0, 2);
                    }
                }
                break;
            default:
                {
                    CpDebug.Log("Failed - RecvBattleArenaUserRankRes :: Call by DC");
                }
                break;
        }
    }

    public static void SendBattleArenaFindMatchItemReq(byte byEnemyIdx, byte byPartyIdx)
    {
        // Both indices are bytes, so only the upper bound 3 can reject.
        if (byEnemyIdx < 0 || byEnemyIdx >= 3)
        {
            return;
        }
        if (byPartyIdx < 0 || byPartyIdx >= 3)
        {
            return;
        }
        ARENA_FIND_MATCH_ITEM_REQ_C_TO_S send = new ARENA_FIND_MATCH_ITEM_REQ_C_TO_S(true);
        send.byEnemyIdx = byEnemyIdx;
        send.byPartyIdx = byPartyIdx;
        // BATTLEARENA subtype 16.
        Net.Send(LINE.GAME, MSGT.BATTLEARENA, 16, send);
    }

    public static void RecvBattleArenaFindMatchItemRes(ref ARENA_FIND_MATCH_ITEM_RES_S_TO_C recv)
    {
        NET_RESULT eResult = (NET_RESULT)recv.nResult;
        switch (eResult)
        {
            case NET_RESULT.RES_SUCCESS:
                {
                    bool bFind = false;
                    // The reply is matched by name to the first opponent with that name; with no
                    // match nothing is stored, but the chain below still advances.
                    for (int i = 0; i < m_aEnemy.Count; i++)
                    {
                        if (m_aEnemy[i].strName == recv.szName)
                        {
                            for (int k = 0; k < 6; ++k)
                            {
                                // The equipment goes to the six units of the party named in the
                                // reply; the five soul-scroll slots are overwritten on each match.
                                m_aEnemy[i].m_Party[recv.byPartyIdx][k].unit.UpdateEquipData(new UNIT_ITEM_DATA(recv.aEquip[k]));
                            }

                            for (int k = 0; k < 5; ++k)
                            {
                                CItemData pItemTbl = ItemTbl.GetData(recv.aSoulStone[k].wIdx);
                                m_aEnemy[i].m_SoulScroll.m_aEquip[k].UpdateItem(new ITEM_DATA(recv.aSoulStone[k]), pItemTbl);
                            }
                            bFind = true;
                        }

                        if (bFind)
                        {
                            break;
                        }
                    }


                    // 임시 매칭
                    if (recv.byEnemyIdx == 0 && recv.byPartyIdx == 2)
                    {
                        // The next opponent's three requests go out as soon as the party-2 reply
                        // for the current opponent arrives, whether or not its party 0 and 1
                        // replies have come in.
                        SendBattleArenaFindMatchItemReq(1, 0);
                        SendBattleArenaFindMatchItemReq(1, 1);
                        SendBattleArenaFindMatchItemReq(1, 2);
                    }
                    else if (recv.byEnemyIdx == 1 && recv.byPartyIdx == 2)
                    {
                        SendBattleArenaFindMatchItemReq(2, 0);
                        SendBattleArenaFindMatchItemReq(2, 1);
                        SendBattleArenaFindMatchItemReq(2, 2);
                    }
                    else if (recv.byEnemyIdx == 2 && recv.byPartyIdx == 2)
                    {
                        // After opponent 2 is done, a type-2 count update refreshes counters; it
                        // passes the default -1, so m_nEnemyIdx becomes -1 and the challenge
                        // branch in the count reply is not taken for this update.
                        SendBattleArenaCountUpdateReq(2);
                        // If the arena UI is already up, nothing changes; from a battle, the lobby
                        // scene loads with the arena UI; from anywhere else, the arena UI is
                        // shown.
                        if (UIMgr.CurUIState == eUI.BattleArena)
                        {
                        }
                        else if(UIMgr.CurUIState == eUI.Battle)
                        {
                            SceneMgr.ChangeScene(eScene.Lobby, eUI.BattleArena, false);
                        }
                        else
                        {
                            UIMgr.Show(eUI.BattleArena, 0, true);
                        }
                    }
                }
                break;
            default:
                {
                    CpDebug.Log("Failed - RecvBattleArenaUserRankRes :: Call by DC");
                }
                break;
        }
        // Runs after every item reply, success or failure, including the intermediate ones.
        Connecting.Show(false);
    }

    //---------------------------------------------------------------------------
    public static void ArenaClassUp()
    {
        // 승급하지 않음
        if (User.data.byBattleArena_Class == User.BattleArenaData.byArenaClass)
        {
            // Compares the class from the server with the last class shown; if they are equal,
            // nothing happens.
            return;
        }

        // A stored 0 is replaced by 23, one past the highest class 22 that GetArenaClass maps to,
        // so any real class taken from the max ranking compares as smaller.
        if (User.BattleArenaData.byArenaClass == 0)
        {
            User.BattleArenaData.byArenaClass = 23;
        }

        // The effect plays only when the class from the best-ever ranking is smaller than the
        // stored one; e.g. stored 10 and max-rank class 8 plays 10 then 8.
        byte byMaxClass = (byte)GetArenaClass(User.BattleArenaData.nMaxRanking);
        // 승급
        if (byMaxClass < User.BattleArenaData.byArenaClass)
        {
            // before
            GameObject objBefore = ResourceMgr.Instantiate("Effect", "UI_BattleInfo_RankUp_Before");
            // The "before" effect shows the previous class at once; both effects sit under the
            // normal UI root at z -100 and are registered for BattleArena cleanup.
            CpUI_BattleArena_Efx Efx_Before = objBefore.GetComponent<CpUI_BattleArena_Efx>();
            if (Efx_Before != null)
            {
                Efx_Before.transform.parent = UIMgr.UINormal.transform;
                Efx_Before.transform.localPosition = new Vector3(0, 0, -100);
                Efx_Before.transform.localScale = Vector3.one;
                Efx_Before.Play_ClassUp((eBA_Class)User.BattleArenaData.byArenaClass, false, 0f, true);
                CpTweenCmd.Active(UIMgr.UINormal, Efx_Before.gameObject, true, 0f, false);
                CpGarbageEfx.Add(Efx_Before.gameObject, CpGarbageEfx.eType.BattleArena);
            }

            SoundMgr.PlayUIEffectSound("RankUp_1", 0, 1f, -1f);

            // Sets the package standby flag while the effects play.
            Package.m_bStandby = true;

            // after
            GameObject objAfter = ResourceMgr.Instantiate("Effect", "UI_BattleInfo_RankUp_After");
            // The "after" effect shows the server's current class and is activated with a
            // 2.35-second delay, so it follows the "before" effect.
            CpUI_BattleArena_Efx Efx_After = objAfter.GetComponent<CpUI_BattleArena_Efx>();
            if (Efx_After != null)
            {
                Efx_After.transform.parent = UIMgr.UINormal.transform;
                Efx_After.transform.localPosition = new Vector3(0, 0, -100);
                Efx_After.transform.localScale = Vector3.one;
                Efx_After.Play_ClassUp((eBA_Class)User.data.byBattleArena_Class, true, 0f, false);
                CpTweenCmd.Active(UIMgr.UINormal, Efx_After.gameObject, true, 2.35f, false);
                CpGarbageEfx.Add(Efx_After.gameObject, CpGarbageEfx.eType.BattleArena);
            }

            SoundMgr.PlayUIEffectSound("RankUp_2", 0, 1f, -1f);
        }

        // Any differing class is stored here, promotion or not, so the same class-up effect does
        // not play twice.
        User.BattleArenaData.byArenaClass = User.data.byBattleArena_Class;
    }

    public static void ArenaClassUp_Test(bool bUp)
    {
        // Moving up lowers testType by one, and values below 2 are first reset to
        // GRADE_CHALLENGER_1; moving down raises it by one, and values above 21 are first reset to
        // GRADE_BRONZE_2.
        eBA_Class eDiviSionValue = testType;
        if(bUp)
        {
            if((int)testType < 2)
            {
                testType = eBA_Class.GRADE_CHALLENGER_1;
            }

            eDiviSionValue = testType;
            testType = testType - 1;
        }
        else
        {
            if((int)testType > 21)
            {
                testType = eBA_Class.GRADE_BRONZE_2;
            }

            eDiviSionValue = testType;
            testType = testType + 1;
        }

        // before
        GameObject objBefore = ResourceMgr.Instantiate("Effect", "UI_BattleInfo_RankUp_Before");
        CpUI_BattleArena_Efx Efx_Before = objBefore.GetComponent<CpUI_BattleArena_Efx>();
        if (Efx_Before != null)
        {
            Efx_Before.transform.parent = UIMgr.UINormal.transform;
            Efx_Before.transform.localPosition = new Vector3(0, 0, -100);
            Efx_Before.transform.localScale = Vector3.one;
            // Plays the value from before the step as "before" and the stepped value as "after",
            // using the same placement, delay and sounds as ArenaClassUp.
            Efx_Before.Play_ClassUp(eDiviSionValue, false, 0f, true);
            CpTweenCmd.Active(UIMgr.UINormal, Efx_Before.gameObject, true, 0f, false);
            CpGarbageEfx.Add(Efx_Before.gameObject, CpGarbageEfx.eType.BattleArena);
        }

        SoundMgr.PlayUIEffectSound("RankUp_1", 0, 1f, -1f);

        Package.m_bStandby = true;

        // after
        GameObject objAfter = ResourceMgr.Instantiate("Effect", "UI_BattleInfo_RankUp_After");
        CpUI_BattleArena_Efx Efx_After = objAfter.GetComponent<CpUI_BattleArena_Efx>();
        if (Efx_After != null)
        {
            Efx_After.transform.parent = UIMgr.UINormal.transform;
            Efx_After.transform.localPosition = new Vector3(0, 0, -100);
            Efx_After.transform.localScale = Vector3.one;
            Efx_After.Play_ClassUp(testType, true, 0f, false);
            CpTweenCmd.Active(UIMgr.UINormal, Efx_After.gameObject, true, 2.35f, false);
            CpGarbageEfx.Add(Efx_After.gameObject, CpGarbageEfx.eType.BattleArena);
        }

        SoundMgr.PlayUIEffectSound("RankUp_2", 0, 1f, -1f);
    }

    public static bool Check_InitBtn(eInitType type = eInitType.CNT)
    {
        // True means the action is blocked; the ServerTime case sets nothing and so returns false.
        bool ret = false;
        switch(type)
        {
            case eInitType.Cooltime:
                {
                    // Compares against the deadline set from the count reply; e.g. m_tCoolTime 160
                    // at realtime 150 is still blocked.
                    if(m_tCoolTime - (long)Time.realtimeSinceStartup > 0 )
                    {
                        ret = true;
                    }
                    else
                    {
                        ret = false;
                    }
                }
                break;
            case eInitType.Remain:
                {
                    // The count is a byte, so this is true only at zero.
                    if(User.data.byBattleArenaCnt <= 0)
                    {
                        ret = true;
                    }
                    else
                    {
                        ret = false;
                    }
                }
                break;
            case eInitType.ServerTime:
                {

                }
                break;
            default:
                {
                    // The default case returns as soon as a cooldown is found; otherwise the
                    // remaining-count check decides.
                    ret = Check_InitBtn(eInitType.Cooltime);
                    if(ret)
                    {
                        return ret;
                    }
                    ret = Check_InitBtn(eInitType.Remain);
                }
                break;
        }

        return ret;
    }

    
    public static string GetArenaClassSpriteName(eBA_Class eClass)
    {
        string Name = string.Empty;

        // Class n is table row n - 1 (e.g. class 1 reads row 0); ids outside 0 to GetCount() use
        // row 21's icon, or an empty string if that row is missing.
        int id = (int)(eClass - 1);
        if (id < 0 || id >= BArenaTbl.GetCount() + 1)
        {
            CBArenaData pTblData = BArenaTbl.GetData(21);
            if (pTblData != null)
            {
                return pTblData.Icon;
            }

            return Name;
        }

        CBArenaData pTblData2 = BArenaTbl.GetData(id);

        // A missing row leaves the empty name.
        if(pTblData2 != null)
        {
            Name = pTblData2.Icon; 
        }
        

        return Name;
    }

    public static eBA_Class GetArenaClass(int nRank)
    {
        eBA_Class eClass = eBA_Class.CNT;

        // Rank 0 has no ranking yet, so the stored class is used when it is between 1 and 22.
        if(nRank == 0)
        {
            eClass = (eBA_Class)User.data.byBattleArena_Class;
            if ((int)eClass < 1
                || (int)eClass >= 23)
            {
                // With no valid stored class, the default follows stage progress, checked from the
                // later stage down: Stage2009 gives BRONZE_1, Stage1009 gives BRONZE_2, and
                // otherwise BRONZE_3.
                if (Stage.CheckStageClear("Stage2009")) // 3-5 클리어
                {
                    return eBA_Class.GRADE_BRONZE_1;
                }
                if (Stage.CheckStageClear("Stage1009")) // 2-5 클리어
                {
                    return eBA_Class.GRADE_BRONZE_2;
                }

                return eBA_Class.GRADE_BRONZE_3;
            }

            return eClass;
        }

        for (int i = 0; i < BArenaTbl.GetCount(); i++)
        {
            CBArenaData pTbl = BArenaTbl.GetData(i);
            if (pTbl == null)
            {
                continue;
            }

            // Takes the first row whose rank range covers the rank and whose type equals the game
            // server's world id; if no row matches, CNT is returned.
            if (nRank >= pTbl.nStart_Rank && nRank <= pTbl.nEnd_Rank
                && pTbl.nType == Net.m_GameServer.byWorldID)
            {
                // Rows cycle through 22 classes per world: nIdx 23 gives 1, and nIdx 44 gives 0,
                // which is turned into 22.
                int n = pTbl.nIdx % 22;
                if (n == 0)
                {
                    n = 22;
                }

                eClass = (eBA_Class)(n);
                break;
            }
        }
        return eClass;
    }

    public static string GetArenaClassString(eBA_Class eClass)
    {
        // Uses the same row mapping as the sprite lookup; the name is chosen by the current
        // language index.
        int id = (int)(eClass - 1);
        if (id < 0 || id >= BArenaTbl.GetCount() + 1)
        {
            // An out-of-range id uses row 21; if that row is missing, the lookup goes on with the
            // original id and can end in "NotData".
            CBArenaData pTblData = BArenaTbl.GetData(21);
            if (pTblData != null)
            {
                return pTblData.Name[(int)Main.m_eLanguage];
            }
        }

        CBArenaData pTbl = BArenaTbl.GetData(id);
        if (pTbl == null)
        {
            CpDebug.Log("Failed Arena Class Load - Call by DC");
            return "NotData";
        }

        return pTbl.Name[(int)Main.m_eLanguage];
    }

}

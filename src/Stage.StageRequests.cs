/*
 * Handles the client side of a stage's lifecycle on the game network line. It builds enter, leave,
 * retry, next-floor, continue and reward request packets, and applies the server's replies to
 * shared static state. The static fields m_Stage, m_aAllyGenInfo and m_aAllyInfo tie the flow
 * together: senders copy m_Stage's table index into packets, and receivers overwrite the ally
 * arrays from the reply before allies or the battle scene are rebuilt from them. Entry helpers set
 * m_Stage before sending, so the enter reply can be checked against it. Leave replies then route
 * to a lobby screen, the next stage or a re-entry, depending on the leave type the server echoes
 * back.
 */
using UnityEngine;
using NETWORK;
using NETWORK.Protocol;

public partial class Stage
{
    /// <summary>
    /// Checks and applies the server's enter-stage reply. A reply for a stage other than m_Stage
    /// returns false with a dev message. On success it marks the stage unlocked, picks the first
    /// party of the matching mode, copies per-mode counters, fills the ally arrays, switches to the
    /// battle scene and resets the per-stage accumulators. Every failure code only opens a message
    /// box and returns true, so false comes back only for an index mismatch or a missing party
    /// index.
    /// </summary>
    static public bool RecvEnterStageRes(ref ENTER_STAGE_RES_S_TO_C recv)
    {
        if (recv.wStageIdx != m_Stage.tbl.wIdx)
        {
            MsgBox.Open(eMsgBoxType.Dev, "RecvEnterStageRes - Invalid StageIndex :  - " + recv.wStageIdx);
            return false;
        }

        // nResult arrives as an int and is cast so each known code gets its own branch; a code not
        // listed here opens nothing and the method still returns true.
        switch ((NET_RESULT)recv.nResult)
        {
            case NET_RESULT.RES_SUCCESS:
                if (m_Stage.bUnlock == false)
                    m_Stage.bUnlock = true;

                // A stage that arrives with type None is given Default, so later code that
                // branches on the CStage type sees a concrete value.
                if (m_Stage.type == CStage.eType.None)
                    m_Stage.type = CStage.eType.Default;

                switch (m_Stage.tbl.StageType)
                {
                    case eStageType.EndlessDungeon:
                        {
                            // The check below treats byte.MaxValue from GetFirstPartyIdx as "no
                            // party", and entry stops before any battle state is written.
                            EndlessDungeon.m_byCurrPartyIdx = Party.GetFirstPartyIdx(eParty.EndlessDungeon);
                            if (EndlessDungeon.m_byCurrPartyIdx == byte.MaxValue)
                            {
                                MsgBox.Open(eMsgBoxType.Dev, "Call by DC - EndlessDungeon.CurrIdx = " + EndlessDungeon.m_byCurrPartyIdx);
                                return false;
                            }
                            // Slot 1 of aParty receives the endless dungeon party choice;
                            // RecvRetryEndlessDungeonRes rewrites this same slot after a retry.
                            User.aParty[1].m_byCurPartyIdx = EndlessDungeon.m_byCurrPartyIdx;
                            break;
                        }
                    case eStageType.Raid:
                        {
                            Raid.m_byCurrPartyIdx = Party.GetFirstPartyIdx(eParty.Raid);
                            if (Raid.m_byCurrPartyIdx == byte.MaxValue)
                            {
                                MsgBox.Open(eMsgBoxType.Dev, "Call by DC - Raid.CurrIdx = " + Raid.m_byCurrPartyIdx);
                                return false;
                            }
                            // Slot 4 receives the raid party choice, and RecvRetryRaidRes writes
                            // the same slot. The server's raid count is stored at the same point.
                            User.aParty[4].m_byCurPartyIdx = Raid.m_byCurrPartyIdx;
                            User.data.byRaidCnt = recv.byRaidCnt;
                        }
                        break;
                    case eStageType.GuildWar:
                        {
                            Guild.m_byGW_WinNeedSetCnt = 3;         // 3판 2선승 방식(HardCoding)
                            // The set counter and both win counts restart at zero on every guild
                            // war entry, so a new match does not carry the previous match's score.
                            Guild.m_byGW_CurSet = 0;
                            Guild.m_byGW_AllyWinSetCnt = 0;
                            Guild.m_byGW_EnemyWinSetCnt = 0;
                            Guild.m_byGW_AllyPartyIdx = 0;          // 처음 선택된 파티
                            Guild.m_byGW_EnemyPartyIdx = 0;         // 처음 선택된 파티
                            break;
                        }

                    case eStageType.BattleArena:
                        {
                            BattleArena.m_byBA_WinNeedSetCnt = 3;   // 3판 2선승 방식(HardCoding)
                            // The arena counters are reset the same way as the guild war ones, for
                            // every arena entry.
                            BattleArena.m_byBA_CurSet = 0;
                            BattleArena.m_byBA_AllyWinSetCnt = 0;
                            BattleArena.m_byBA_EnemyWinSetCnt = 0;
                            BattleArena.m_byBA_AllyPartyIdx = 0;    // 처음 선택된 파티
                            BattleArena.m_byBA_EnemyPartyIdx = 0;   // 처음 선택된 파티
                            break;
                        }
                    case eStageType.TrialTower:
                        {
                            // Normal and hard trial tower counts are taken from the reply as
                            // absolute values instead of being decremented locally.
                            User.data.byTrialtower_NCnt = recv.byTrialNCnt;
                            User.data.byTrialtower_HCnt = recv.byTrialHCnt;
                        }
                        break;

                    case eStageType.GuildRaid:
                        {
                            GUILD_MEMBER_DATA info = Guild.GetMyGuildInfo();
                            if (info == null)
                                return true;

                            // The guild raid count goes into the caller's own guild member record
                            // returned by GetMyGuildInfo.
                            info.byRaidCnt = recv.byGuildRaidCnt;
                        }
                        break;
                }
                // 전투 정보 초기화
                for (int i = 0; i < (int)ePartyPos.CNT; ++i)
                {
                    // Each ePartyPos slot gets a fresh MOB_GEN_INFO and SERVER_UNIT_INFO built
                    // from the reply, so the reply arrays must hold at least ePartyPos.CNT
                    // entries.
                    m_aAllyGenInfo[i] = new MOB_GEN_INFO(recv.aAllyGenInfo[i]);
                    m_aAllyInfo[i] = new SERVER_UNIT_INFO(recv.aAllyInfo[i]);
                }

                // The reply's unit serial is kept in Party for use after the scene change.
                Party.m_TempUnitSerial = recv.UnitSerial;

                // 전투 시작
                SceneMgr.ChangeScene(eScene.Battle, eUI.Battle);


                // Init
                m_fEndlessDungeonAccumulateTime = 0.0f;
                // These accumulators restart at zero for each entered stage. SendEnterNextFloorReq
                // later sends m_fEndlessDungeonAccumulateTime to the server as nTime.
                m_nAccmulateGoldInStage = 0;
                m_fGuildRaidAccumulateTime = 0.0f;


                ResetAccuDamage();

             

                User.data.byWantedCnt = recv.byWantedCnt;

                // Both preview panels are closed whatever stage type was entered.
                CpUI_Guild_War_Preview.Show(false);
                CpUI_BattleArena_Preview.Show(false, -1);

                PerfectClear.Init();
                break;
            case NET_RESULT.RES_FAILED:
                MsgBox.Open(eMsgBoxType.Dev, "RecvEnterStageRes-RES_FAILED" + recv.nResult);
                break;
            // Four licence codes share two message keys: the general and raid codes show
            // STR_MESSAGE_30, and the arena and wanted codes show STR_MESSAGE_33.
            case NET_RESULT.RES_DONT_HAVE_LICENSE:
                MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MESSAGE_30"));
                break;
            case NET_RESULT.RES_DONT_HAVE_LICENSE_BATTLE_ARENA:
                MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MESSAGE_33"));
                break;
            case NET_RESULT.RES_DONT_HAVE_LICENSE_RAID:
                MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MESSAGE_30"));
                break;
            case NET_RESULT.RES_DONT_HAVE_LICENSE_WANTED:
                MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MESSAGE_33"));
                break;
            case NET_RESULT.RES_NEED_MORE_SP:
                // The SP prompt appears only when local SP is really below the stage cost;
                // otherwise this reply shows nothing. If every listed item count is zero, the buy
                // dialog opens. If any one of those items is held, the use dialog opens instead.
                if (User.data.nSp < m_Stage.tbl.nCostSP)
                {
                    if (User.GetItemCount(238) <= 0 && User.GetItemCount(239) <= 0 && User.GetItemCount(240) <= 0 && User.GetItemCount(241) <= 0 && User.GetItemCount(242) <= 0 && User.GetItemCount(243) <= 0 && User.GetItemCount(26) <= 0)
                        MsgBox.Open(eMsgBoxType.BuySp);
                    else
                        MsgBox.Open(eMsgBoxType.UseSp);
                }
                break;
            case NET_RESULT.RES_NEED_MORE_AP:
                // This follows the same buy-or-use choice as the SP case, but checks a separate
                // list of item ids and opens the AP dialogs.
                if (User.data.nAp < m_Stage.tbl.nCostSP)
                {
                    if (User.GetItemCount(244) <= 0 && User.GetItemCount(245) <= 0 && User.GetItemCount(246) <= 0 && User.GetItemCount(247) <= 0 && User.GetItemCount(248) <= 0 && User.GetItemCount(249) <= 0 && User.GetItemCount(27) <= 0)
                        MsgBox.Open(eMsgBoxType.BuyAp);
                    else
                        MsgBox.Open(eMsgBoxType.UseAp);
                }
                break;
            case NET_RESULT.RES_WANTED_TIME_OVER:
                MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MESSAGE_88"));
                break;
            case NET_RESULT.RES_WRONG_BATTLE_ARENA_COOLTIME:
                MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MSG_BA00"));
                break;
            case NET_RESULT.RES_WRONG_BATTLE_ARENA_REMAIN:
                MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MSG_WANTED01"));
                break;
            case NET_RESULT.RES_WRONG_RAID_COUNT:
                MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MSG_WANTED01"));
                break;
            case NET_RESULT.RES_WRONG_TRIAL_COUNT:
                MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MSG_WANTED01"));
                break;
        }

        return true;
    }

    /// <summary>
    /// Asks the server to leave the current stage and returns true on every path. The packet
    /// carries the stage index, the leave type as a ushort and the battle room serial.
    /// RecvLeaveStageRes later dispatches on the leave type echoed back in the reply.
    /// </summary>
    static public bool SendLeaveStage(eStageLeaveType LeaveType = eStageLeaveType.Default)
    {
        // 스테이지 종료 처리 진행 중 버튼 입력으로 인해 중간에 OnApplicationPaused()가 호출되는 것 방지 코드
        ProcChangeState(eState.End);

        LEAVE_STAGE_REQ_C_TO_S pkt = new LEAVE_STAGE_REQ_C_TO_S(true);
        pkt.wStageIdx = m_Stage.tbl.wIdx;
        pkt.wLeaveType = (ushort)LeaveType;
        pkt.RoomSerial = m_RoomSerial;
        Net.Send(NETWORK.LINE.GAME, MSGT.EXPLORE, (ushort)MSGT_EXPLORE._LEAVE_STAGE_REQ_C_TO_S, pkt);
        return true;
    }

    /// <summary>
    /// Applies the server's leave reply. A non-success result, or a leave type at or beyond
    /// eStageLeaveType.CNT, stops with a dev message before any state is cleared. Otherwise the
    /// battle room is cleared and the temporary party is rebuilt before the switch, so every
    /// destination below starts from a cleared room.
    /// </summary>
    static public void RecvLeaveStageRes(ref LEAVE_STAGE_RES_S_TO_C recv)
    {
        #region Error
        if (recv.nResult != (int)NET_RESULT.RES_SUCCESS)
        {
            MsgBox.Open(eMsgBoxType.Dev, "RecvLeaveStageRes-Failed" + recv.nResult);
            return;
        }

        if (recv.wStageIdx != m_Stage.tbl.wIdx)
        {
            MsgBox.Open(eMsgBoxType.Dev, "RecvLeaveStageRes-Success" + recv.nResult);
        }
        // wLeaveType must be below CNT for the cast in the switch to name a real member; for
        // example, a value equal to CNT returns here.
        if ((int)eStageLeaveType.CNT <= recv.wLeaveType)
        {
            MsgBox.Open(eMsgBoxType.Dev, "RecvLeaveStageRes-Success");
            return;
        }
        #endregion

        // Leave Arena
        BattleRoomClear();

        // 현재 스테이지에서 임시편성 진행 시 Temp 파티 재편성
        Party.MakeTempParty();

        switch ((eStageLeaveType)recv.wLeaveType)
        {
            case eStageLeaveType.GuildWar:
                {
                    Guild.SendGuild_WarBattleRoomData();
                    break;
                }
            case eStageLeaveType.Default: // 승리해서 Stage 끝낸 경우
                ProcEndBattle(true);
                break;
            case eStageLeaveType.EnterNextStage:    // 다음 스테이지
                {
                    // 다음 스테이지 인덱스 찾기
                    CStage NextStage = null;
                    // Walks the current area's stages in order and stops at the first locked one,
                    // so a successor is found only if m_Stage is reached before any locked stage.
                    // Example: stages A, B, C with A and B unlocked. If m_Stage is A, NextStage
                    // becomes B and index 1 is saved. If m_Stage is C, the i + 1 check breaks and
                    // NextStage stays null.
                    for (int i = 0; i < User.CurArea.aStage.Count; ++i)
                    {
                        if (User.CurArea.aStage[i].bUnlock == false)
                            break;

                        if (m_Stage.code != User.CurArea.aStage[i].code)
                            continue;

                        if (i + 1 >= User.CurArea.aStage.Count)
                            break;

                        NextStage = User.CurArea.aStage[i + 1];

                        Party.m_nCurrentStageIndex = i + 1;

                        DB.Save_Stage(Party.m_nCurrentStageIndex);
                        break;
                    }

                    if (NextStage == null)
                    {
                        // The code treats the string "-1" in NextArea as "no following area" and
                        // goes straight to the lobby.
                        if (User.CurArea.tbl.NextArea == "-1")
                        {
                            CpCmd.Cmd_ToLobby();
                            return;
                        }

                        // Searches all areas for the one whose code equals NextArea. Its first
                        // stage is used only if it exists, is unlocked and has table data;
                        // otherwise the loop breaks with NextStage null and the lobby path below
                        // runs. CurArea and the stage index change only when a stage is found.
                        for (int i = 0; i < User.aArea.Count; ++i)
                        {
                            if (User.aArea[i].tbl == null || User.aArea[i].tbl.Code != User.CurArea.tbl.NextArea)
                                continue;

                            if (User.aArea[i].aStage.Count <= 0 || User.aArea[i].aStage[0].bUnlock == false || User.aArea[i].aStage[0].tbl == null)
                                break;

                            NextStage = User.aArea[i].aStage[0];

                            Party.m_nCurrentStageIndex = 0;
                            User.CurArea = User.aArea[i];
                            break;
                        }
                    }

                    if (NextStage == null)
                    {
                        CpCmd.Cmd_ToLobby();
                        return;
                    }

                    // m_Stage is replaced before the explorer info request, so that request and
                    // the later enter reply both use the new stage's index.
                    m_Stage = NextStage;
                    if (m_Stage.tbl == null)
                    {
                        MsgBox.Open(eMsgBoxType.Dev, "ProcLeaveStage - m_Stage.tbl Is Null");
                        CpCmd.Cmd_ToLobby();
                        return;
                    }

                    // A loading screen is shown and explorer info is requested for the new stage.
                    // ReEntry below uses the same pair, after keeping the reply's room serial.
                    CpUI_Loading.Show(true, 0);
                    Party.SendExplorerInfoReq(m_Stage.tbl.wIdx);
                    break;
                }
            case eStageLeaveType.ReEntry: // 스테이지 재도전
                {
                    // The room serial from the leave reply is stored in Party so the re-entry
                    // targets that room.
                    Party.m_BattleRoomSerial = recv.RoomSerial;
                    CpUI_Loading.Show(true, 0);
                    Party.SendExplorerInfoReq(m_Stage.tbl.wIdx);
                    break;
                }
            case eStageLeaveType.MeetRandBoss: // 사냥 중 랜덤보스 발견
                {

                    break;
                }
            case eStageLeaveType.ToLobby:  // 신규 로비 이동
                CpCmd.Cmd_ToLobby();
                break;
            case eStageLeaveType.ToWorld:    // 이동 가능 지역으로 이동 ex) 로비 - 신규 스테이지(모험튜토리얼)
                SceneMgr.ChangeScene(eScene.Lobby, eUI.World);
                break;

            case eStageLeaveType.BattleList:    // 현재 자리 유지, Battle 화면 끔
                break;

            case eStageLeaveType.Option_ToWorld:    // 옵션에서 지역 이동 선택시 로비로 복귀 플래그
                SceneMgr.ChangeScene(eScene.Lobby, eUI.World);
                break;

            case eStageLeaveType.BattleArena:   // 투기장 이동
                // Leftover effects are destroyed before the lobby arena screen loads; the other
                // lobby destinations change scene without this call.
                CpGarbageEfx.AllDestroy();
                SceneMgr.ChangeScene(eScene.Lobby, eUI.BattleArena);
                break;

            case eStageLeaveType.RaidInfo:      // 레이드정보 이동
                SceneMgr.ChangeScene(eScene.Lobby, eUI.BattleInfo);
                break;

            case eStageLeaveType.GuildRaid:      // 길드레이드 이동
                SceneMgr.ChangeScene(eScene.Lobby, eUI.GuildRaid);
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// Shows the connecting indicator and requests the max-level reward for m_Stage;
    /// RecvStageLvMaxRewardRes hides the indicator first, whatever the result.
    /// </summary>
    static public bool SendStageLvMaxRewardReq()
    {
        Connecting.Show(true);
        STAGE_LV_MAX_REWARD_REQ_C_TO_S pkt = new STAGE_LV_MAX_REWARD_REQ_C_TO_S(true);
        pkt.wStageIdx = m_Stage.tbl.wIdx;
        Net.Send(NETWORK.LINE.GAME, MSGT.EXPLORE, (ushort)MSGT_EXPLORE._STAGE_LV_MAX_REWARD_REQ_C_TO_S, pkt);
        return true;
    }

    /// <summary>
    /// On success, marks the reward as taken by setting byLvMaxReward to 1 and zeroes the stage
    /// exp. It then resets every RewardSys slot, credits the user, places the reward in slot 0 and
    /// starts the StageLvMax reward flow before refreshing both UIs. The reset loop must run before
    /// slot 0 is filled, or entries left from an earlier reward would stay in the later slots.
    /// </summary>
    static public bool RecvStageLvMaxRewardRes(ref STAGE_LV_MAX_REWARD_RES_S_TO_C recv)
    {
        Connecting.Show(false);

        switch ((NET_RESULT)recv.nResult)
        {
            case NET_RESULT.RES_SUCCESS:
                m_Stage.m_Data.byLvMaxReward = 1;
                m_Stage.m_Data.wExp = 0;

                for (int i = 0; i < RewardSys.m_aReward.Length; ++i)
                    RewardSys.m_aReward[i].Init();

                User.AddReward(new NETWORK.Protocol.REWARD(recv.Reward));
                RewardSys.m_aReward[0] = new NETWORK.Protocol.REWARD(recv.Reward);
                RewardSys.Begin(RewardSys.eType.StageLvMax);
                StageMaxUpdateUI();

                CpUI_Reward_QuickBattle.UpdateUI_StageMaxLvReward();
                break;

            // With a full inventory, the message is picked by reward type. A type other than item,
            // card or unit leaves msg empty, and no box opens.
            case NET_RESULT.RES_ITEM_INVEN_NEED_EMPTY_SLOT:
                string msg = string.Empty;
                switch (recv.Reward.byType)
                {
                    case (byte)eRewardType.Item:
                        msg = KW.Get("STR_MSG_ERRUNEQUIP"); break;
                    case (byte)eRewardType.Card:
                        msg = KW.Get("STR_MSG_ERRUCARD"); break;
                    case (byte)eRewardType.Unit:
                        msg = KW.Get("STR_MSG_ERRUNUIT"); break;
                }

                if (msg != string.Empty)
                    MsgBox.Open(eMsgBoxType.OneButton, msg);
                break;
        }

        return true;
    }


    /// <summary> 무한의 던전 - 전멸 후 재도전 요청 </summary>
    static public bool SendRetryEndlessDungeonReq()
    {
        // Raises CpUI_Battle.m_bFirstFight before sending the endless dungeon retry request;
        // RecvRetryEndlessDungeonRes handles the reply.
        CpUI_Battle.m_bFirstFight = true;
        RETRY_ENDLESS_DUNGEON_REQ_C_TO_S pkt = new RETRY_ENDLESS_DUNGEON_REQ_C_TO_S(true);
        Net.Send(LINE.GAME, MSGT.EXPLORE, (ushort)MSGT_EXPLORE._RETRY_ENDLESS_DUNGEON_REQ_C_TO_S, pkt);
        return true;
    }

    /// <summary> 무한의 던전 - 전멸 후 재도전 응답 </summary>
    static public bool RecvRetryEndlessDungeonRes(ref RETRY_ENDLESS_DUNGEON_RES_S_TO_C recv)
    {
        // On success, stores the server's party choice in slot 1 and refills the ally arrays. It
        // destroys the current allies and recreates the team from those arrays, so the arrays must
        // be filled before ProcCreateMyTeam. It then positions the allies, shows the battle UI,
        // sets m_bBattle and starts the endless dungeon timer. Any other result changes nothing.
        switch ((NET_RESULT)recv.nResult)
        {
            case NET_RESULT.RES_SUCCESS:
                {
                    User.aParty[1].m_byCurPartyIdx = recv.byPartyIdx;
                    for (int i = 0; i < (int)ePartyPos.CNT; ++i)
                    {
                        m_aAllyGenInfo[i] = new MOB_GEN_INFO(recv.aAllyGenInfo[i]);
                        m_aAllyInfo[i] = new SERVER_UNIT_INFO(recv.aAllyInfo[i]);
                    }

                    UnitMgr.ProcDestroyAlly();
                    ProcCreateMyTeam();

                    // The ally's list index is used as its party position. For example, the ally
                    // at index 2 is placed at GetBattlePos(Ally, (ePartyPos)2). Null or invalid
                    // units are skipped and keep their spawn position.
                    int nObjCnt = UnitMgr.GetAllyCnt();
                    for (int i = 0; i < nObjCnt; ++i)
                    {
                        CUnit unit = UnitMgr.GetAllyAt(i);
                        if (unit == null || unit.bValid == false)
                            continue;

                        unit.Position = GetBattlePos(eUnitType.Ally, (ePartyPos)i);
                    }

                    UIMgr.Show(eUI.Battle);
                    m_bBattle = true;

                    EndlessDungeonTimer(true);
                }
                break;
            case NET_RESULT.RES_FAILED:
            default:
                break;
        }
        return true;
    }

    /// <summary> 레이드 - 전멸 후 재도전 요청 </summary>
    static public bool SendRetryRaidReq()
    {
        // Raises CpUI_Battle.m_bFirstFight, as the endless dungeon retry does, then sends the raid
        // retry request.
        CpUI_Battle.m_bFirstFight = true;
        RETRY_RAID_REQ_C_TO_S pkt = new RETRY_RAID_REQ_C_TO_S(true);
        Net.Send(LINE.GAME, MSGT.EXPLORE, (ushort)MSGT_EXPLORE._RETRY_RAID_REQ_C_TO_S, pkt);
        return true;
    }

    /// <summary> 레이드 - 전멸 후 재도전 응답 </summary>
    static public bool RecvRetryRaidRes(ref RETRY_RAID_RES_S_TO_C recv)
    {
        // Matches the endless dungeon retry reply, except that the party choice goes to slot 4 and
        // no timer is started.
        switch ((NET_RESULT)recv.nResult)
        {
            case NET_RESULT.RES_SUCCESS:
                {
                    User.aParty[4].m_byCurPartyIdx = recv.byPartyIdx;
                    for (int i = 0; i < (int)ePartyPos.CNT; ++i)
                    {
                        m_aAllyGenInfo[i] = new MOB_GEN_INFO(recv.aAllyGenInfo[i]);
                        m_aAllyInfo[i] = new SERVER_UNIT_INFO(recv.aAllyInfo[i]);
                    }

                    UnitMgr.ProcDestroyAlly();
                    ProcCreateMyTeam();

                    int nObjCnt = UnitMgr.GetAllyCnt();
                    for (int i = 0; i < nObjCnt; ++i)
                    {
                        CUnit unit = UnitMgr.GetAllyAt(i);
                        if (unit == null || unit.bValid == false)
                            continue;

                        unit.Position = GetBattlePos(eUnitType.Ally, (ePartyPos)i);
                    }

                    UIMgr.Show(eUI.Battle);
                    m_bBattle = true;
                }
                break;
            case NET_RESULT.RES_FAILED:
            default:
                break;
        }
        return true;
    }

    /// <summary> 무한의 던전 - 층 이동 요청 </summary>
    static public bool SendEnterNextFloorReq()
    {
        // Only valid while the current stage has table data of endless dungeon type; otherwise a
        // dev message is shown, false is returned and nothing is sent.
        if (m_Stage.tbl == null || m_Stage.tbl.StageType != eStageType.EndlessDungeon)
        {
            MsgBox.Open(eMsgBoxType.Dev, "SendEnterNextFloorReq");
            return false;
        }

        ENTER_NEXT_FLOOR_REQ_C_TO_S pkt = new ENTER_NEXT_FLOOR_REQ_C_TO_S(true);
        // The int cast truncates the accumulated time; for example, 12.9 is sent as 12.
        pkt.nTime = (int)Stage.m_fEndlessDungeonAccumulateTime;
        Net.Send(NETWORK.LINE.GAME, MSGT.EXPLORE, (ushort)MSGT_EXPLORE._ENTER_NEXT_FLOOR_REQ_C_TO_S, pkt);
        return true;
    }

    /// <summary> 무한의 던전 - 층 이동 응답 </summary>
    static public bool RecvEnterNextFloorRes(ref ENTER_NEXT_FLOOR_RES_S_TO_C recv)
    {
        // Two success codes are handled. RES_SUCCESS swaps m_Stage for the new floor, resets the
        // mob index and returns to the Explore state without reloading the scene.
        // RES_ENTER_NEXT_FLOOR also refills the ally arrays and reloads the battle scene. In both
        // cases an index missing from EndlessDungeonTbl leaves m_Stage untouched and opens a dev
        // message.
        switch ((NET_RESULT)recv.nResult)
        {
            case NET_RESULT.RES_SUCCESS:
                CStageData tblData = EndlessDungeonTbl.GetData(recv.wStageIdx);

                if (tblData == null)
                    MsgBox.Open(eMsgBoxType.Dev, "RecvEnterNextFloorRes-1 : " + recv.wStageIdx);
                else
                {
                    // The new CStage gets only its tbl; code, unlock flag and type keep their
                    // defaults.
                    Stage.m_Stage = new CStage() { tbl = tblData };

                    Stage.m_nMobIdx = 0;
                    Stage.ProcChangeState(eState.Explore);
                }
                break;
            case NET_RESULT.RES_ENTER_NEXT_FLOOR:
                CStageData data = EndlessDungeonTbl.GetData(recv.wStageIdx);

                if (data == null)
                    MsgBox.Open(eMsgBoxType.Dev, "RecvEnterNextFloorRes-1 : " + recv.wStageIdx);
                else
                {
                    Stage.m_Stage = new CStage();
                    Stage.m_Stage.tbl = data;

                    // Each position takes the server's data, then its HP is replaced with the
                    // matching live ally's current health, so damage carries over between floors.
                    // For example, if the server sends 1000 and the ally has 640 left, the next
                    // floor starts at 640. A missing or invalid ally keeps the server value.
                    for (int i = 0; i < (int)ePartyPos.CNT; ++i)
                    {
                        Stage.m_aAllyGenInfo[i] = new MOB_GEN_INFO(recv.aAllyGenInfo[i]);
                        Stage.m_aAllyInfo[i] = new SERVER_UNIT_INFO(recv.aAllyInfo[i]);

                        CUnit ally = UnitMgr.GetAlly((ePartyPos)i);
                        if (ally != null && ally.bValid)
                        {
                            Stage.m_aAllyGenInfo[i].m_nHp = ally.m_nCurHealth;
                        }
                    }

                    EndlessDungeon.ActiveObject(eObjectAniType.Idle);

                    SceneMgr.ChangeScene(eScene.Battle, eUI.Battle, true);
                }
                break;
            default:
                MsgBox.Open(eMsgBoxType.Dev, "RecvEnterNextFloorRes-2 : " + recv.nResult);
                break;
        }

        return true;
    }

    /// <summary>
    /// 전투 이어하기 요청 패킷 전송
    /// </summary>
    static public void SendContinueStageReq()
    {
        // Sends a continue request that carries no fields; RecvContinueStageRes applies the reply.
        CONTINUE_STAGE_REQ_C_TO_S pkt = new CONTINUE_STAGE_REQ_C_TO_S(true);
        Net.Send(NETWORK.LINE.GAME, MSGT.EXPLORE, (ushort)MSGT_EXPLORE._CONTINUE_STAGE_REQ_C_TO_S, pkt);
    }

    /// <summary>
    /// On success, closes the reward display, applies the server's gem total and refreshes the
    /// tray. It then resumes the fight: it shows the battle UI, resets stage-step progress to 0,
    /// sets every enemy that can still fight to Idle, sends the passive-skill packet for each ally
    /// and resets team cooldowns. The Battle state is entered last, after units and cooldowns are
    /// reset.
    /// </summary>
    static public void RecvContinueStageRes(ref CONTINUE_STAGE_RES_S_TO_C recv)
    {
        switch ((NET_RESULT)recv.nResult)
        {
            case NET_RESULT.RES_SUCCESS:
                RewardSys.End();

                // 젬 차감 처리
                User.data.nGem = recv.nGem;
                CpUI_TrayUserInfo.UpdateUI_UserInfo();

                // 전투 종료 후 배틀 이어서 시작하는 처리
                ShowBattle();
                CpUI_Battle.ProcUpdateStageStep(0.0f);
                for (int i = 0; i < UnitMgr.GetEnemyCnt(); ++i)
                {
                    CUnit unit = UnitMgr.GetEnemyAt(i);
                    if (unit != null && unit.CanBattle())
                        unit.ActCtrl.Action(eAniType.Idle);
                }
                for (int i = 0; i < UnitMgr.GetAllyCnt(); ++i)
                {
                    CUnit unit = UnitMgr.GetAllyAt(i);
                    if (unit != null)
                        CUnit.ProcSendActSkillHit(unit, unit, byte.MaxValue, SkillTbl.GetData("StageRe01"), 1); // 패시브 스킬 연출용 패킷( 스테이지 이어하기 시 패시브 스킬 아이콘 표시 )
                }

                ProcResetMyTeamCoolTime();


                ProcChangeState(eState.Battle);
                break;
            case NET_RESULT.RES_FAILED:
            default:
                break;
        }
    }

    /// <summary>
    /// Enters a raid area's first stage. With zero empty item slots and no message box already
    /// open, it shows a notice and returns false without sending anything.
    /// </summary>
    public static bool EnterRaid(string strArea)
    {
        // 가방 empty slot 확인 체크 추가
        if (User.GetEmptyItemSlotCnt() == 0 && !MsgBox.bShow)
        {
            MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MESSAGE_27_30"));
            return false;
        }

        // Areas are matched by code. If none matches, CurArea stays as it was and that area's
        // first stage is entered.
        for (int i = 0; i < User.aArea.Count; ++i)
        {
            if (User.aArea[i].code == strArea)
            {
                User.CurArea = User.aArea[i];
                break;
            }
        }

        // Requires CurArea to hold at least one stage with table data, because its index and type
        // are read below.
        m_Stage = User.CurArea.aStage[0];

        // The mob index restarts at zero so the new stage begins with its first mob.
        m_nMobIdx = 0;

        CpDebug.Log("ENTER_STAGE_REQ_C_TO_S");
        ENTER_STAGE_REQ_C_TO_S pkt = new ENTER_STAGE_REQ_C_TO_S(true);
        // RecvEnterStageRes compares the reply's stage index against this m_Stage.
        pkt.wStageIdx = m_Stage.tbl.wIdx;
        pkt.byStageType = (byte)m_Stage.tbl.StageType;
        Net.Send(NETWORK.LINE.GAME, MSGT.EXPLORE, (ushort)MSGT_EXPLORE._ENTER_STAGE_REQ_C_TO_S, pkt);
        return true;
    }

    /// <summary>
    /// Returns false only when m_Stage is null; otherwise it calls SendEnterStage(true) and returns
    /// true.
    /// </summary>
    public static bool EnterRealTimeRaid()
    {
        if (m_Stage == null)
            return false;

        SendEnterStage(true);
        return true;
    }

    public static void EnterKingdomWar(string strArea)
    {
        // Only opens CSBox with an empty string; no stage request is sent.
        CSBox.Open(string.Empty);
    }

    public static void EnterKingdomWarRaid(string strArea)
    {
        // Same as EnterKingdomWar: opens CSBox with an empty string and sends nothing.
        CSBox.Open(string.Empty);
    }

    /// <summary>
    /// Maps a row index in the gift note UI to an entry in User.NoteList. The row is first
    /// bounds-checked against m_aNoteItem and then converted with GetDataIdx. The resulting note
    /// must be in range, non-null and of type Wanted. Each failed check stops with its own dev tag,
    /// CounterAttackReq1 to 3; an out-of-range row returns silently.
    /// </summary>
    public static void EnterWanted_CounterAttack(int nNoteIndex)
    {
        if (nNoteIndex < 0 || nNoteIndex >= CpUI_GiftNoteBox.m_This.m_aNoteItem.Length)
            return;

        int noteIdx = CpUI_GiftNoteBox.m_This.m_ulNoteList.GetDataIdx(nNoteIndex);
        if (noteIdx < 0 || noteIdx >= User.NoteList.Count)
        {
            MsgBox.Open(eMsgBoxType.Dev, "CounterAttackReq1");
            return;
        }
        if (User.NoteList[noteIdx] == null)
        {
            MsgBox.Open(eMsgBoxType.Dev, "CounterAttackReq2");
            return;
        }
        if (User.NoteList[noteIdx].etype != eNoteType.Wanted)
        {
            MsgBox.Open(eMsgBoxType.Dev, "CounterAttackReq3");
            return;
        }

        // The counterattack uses the fixed stage code StageWa01; if the table lacks it, the method
        // returns without any message.
        CStageData _tblStage = StageTbl.GetData("StageWa01");
        if (_tblStage == null)
            return;

        // BattleRoom 만들기
        Stage.m_Stage = new CStage();
        // A fresh CStage gets both tbl and code, so the enter reply's index check matches this
        // stage.
        Stage.m_Stage.tbl = _tblStage;
        Stage.m_Stage.code = _tblStage.Code;
        Stage.m_nMobIdx = 0;

        ENTER_STAGE_REQ_C_TO_S pkt = new ENTER_STAGE_REQ_C_TO_S(true);
        pkt.wStageIdx = m_Stage.tbl.wIdx;
        pkt.byStageType = (byte)m_Stage.tbl.StageType;
        // The note's sender becomes the target user of the counterattack.
        pkt.szTargetUserName = User.NoteList[noteIdx].strSender;
        Net.Send(LINE.GAME, MSGT.EXPLORE, (ushort)MSGT_EXPLORE._ENTER_STAGE_REQ_C_TO_S, pkt);

        // The note, identified by its date, is deleted right after the enter request is sent,
        // without waiting for the enter reply.
        DELETE_NOTE_REQ_C_TO_S pkt2 = new DELETE_NOTE_REQ_C_TO_S(true);
        pkt2.tTime = User.NoteList[noteIdx].date;
        Net.Send(LINE.GAME, MSGT.NOTE, (ushort)NOTE.DELETE_NOTE_REQ_C_TO_S, pkt2);
    }


    #region MAXSTAGE
    static public void ShowTspObject(bool bShow = true)
    {
        // Shows or hides the tspObject of every map sector; sectors without one are skipped.
        foreach (var s in m_MapSector)
        {
            if (s.tspObject != null)
                s.tspObject.SetActive(bShow);
        }
    }
    #endregion MAXSTAGE

    /// <summary>
    /// 액터 카메라 설정
    /// </summary>
    static public void InitActorCamera()
    {
        if (m_ActorCamera != null && m_ActorCamera.root != null)
        {
            // Any existing camera rig has its movement stopped and is destroyed before a new one
            // is created.
            CpMoveCtrl.Stop(m_ActorCamera.root.gameObject);
            GameObject.Destroy(m_ActorCamera.root);
        }

        // 초기화
        m_ActorCamera.Init();

        // 생성
        m_ActorCamera.root = (GameObject)GameObject.Instantiate(m_CamRes);
        // The instantiated prefab must have a child named camera carrying a Camera, and a
        // CpCameraCtrl on its root. Both fields are read right after.
        m_ActorCamera.cam = m_ActorCamera.root.transform.Find("camera").GetComponent<Camera>();
        m_ActorCamera.ctrl = m_ActorCamera.root.GetComponent<CpCameraCtrl>();

        // 카메라 배치
        m_ActorCamera.root.transform.position = GetCamPos();
        m_ActorCamera.cam.transform.rotation = GetCamRotate();
        // The FOV from GetCamFOV goes to the controller and is also assigned directly to
        // fieldOfView below, so the camera holds that value right after creation.
        m_ActorCamera.ctrl.Fov(GetCamFOV(), 10f);

        // 시야각
        m_ActorCamera.cam.fieldOfView = GetCamFOV();
    }
}

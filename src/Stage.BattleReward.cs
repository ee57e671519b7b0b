/*
 * Applies the server's battle-result and battle-room-entry responses to the static state of the
 * partial Stage class, and holds the battle helpers those flows lean on. RecvBattleRewardRes
 * branches on the result code: it resumes exploring, retries an endless dungeon or raid, starts
 * the next arena or guild-war set, reports an invalid room, or applies rewards to User data.
 * Applied rewards then either fill the quick-battle panel when the world UI is current, or fill
 * RewardSys and move to the Reward state. RecvEnterBattleRoomRes builds a fresh CStage from the
 * response and switches to the battle scene. CheckUnitCondition and CheckAllEnemyDie scan the same
 * ally and enemy lists, skipping pets, to decide whether a side has no living units.
 */
using System;
using System.Security.Cryptography;
using UnityEngine;

using NETWORK;
using NETWORK.Protocol;

using Random = UnityEngine.Random;

public partial class Stage
{
    /// <summary>
    /// byWin is stored before the switch, so every branch, including the message-box-only one,
    /// leaves m_Result holding the server's win flag.
    /// </summary>
    public static void RecvBattleRewardRes( ref BATTLE_REWARD_RES_S_TO_C recv) //RES_BATTLE_REWARD
    {
        // Runs before any branch is chosen, so it happens for every result code.
        AdjustSkillCoolTimeForNetworkDelay();

        m_Result.byWin = recv.byWin;

        // RES_SUCCESS shares the default branch, so any code not listed here is treated as a
        // successful reward.
        switch((NET_RESULT)recv.nResult)
        {
            // Exp is granted to the party and the stage goes back to Explore without showing the
            // reward screen.
            case NET_RESULT.RES_EXPLORE_CONTINUE:
                {
                    CUnit U;
                    // Slot index i serves as the ePartyPos, the index into recv.aRewardUnitExp and
                    // the index into the CpUI_Reward arrays, so all three must be ordered by party
                    // position.
                    for (int i = 0; i < 6; i++)
                    {
                        U = UnitMgr.GetAlly((ePartyPos)i);
                        // Empty slots, units without a table and pets are skipped, and their
                        // entries in aRewardUnitExp are ignored.
                        if (U == null || U.Tbl == null || U.Tbl.unitDataType == eUnitDataType.Pet) continue;

                        // Exp is added to the user's roster record found by serial, not to the
                        // battle unit; a serial missing from the roster skips the slot.
                        CUnitInfo Info = User.GetUnit(U.Info.data.Serial);
                        if(Info == null) continue;

                        // The UI accumulator is raised under the same condition as the record, so
                        // a max-level unit shows no gained exp.
                        if (CUnitInfo.CheckLvMax(Info) == false)
                        {
                            Info.data.nExp += recv.aRewardUnitExp[i];

                            CpUI_Reward.m_aUnitExp[i] += recv.aRewardUnitExp[i];
                        }

                        // UnitLevelUp is called even when no exp was added; only its result
                        // decides the level-up flag and effects.
                        bool bLvUp = CUnitInfo.UnitLevelUp(Info);
                        if (bLvUp == true)
                        {
                            CpUI_Reward.m_aLvUp[i] = true;
                        }

                        // Dead units still get exp and level-ups on their record, but no floating
                        // text, heal or level-up effect.
                        if (U.UnitState != eUnitState.Die)
                        {
                            U.ProcExpFont(recv.aRewardUnitExp[i], bLvUp);
                            // Only units with health left are set idle, stopped and healed for the
                            // next stretch of exploring.
                            if (U.m_nCurHealth > 0)
                            {
                                U.ActCtrl.Action(eAniType.Idle);
                                U.ActCtrl.StopMove();

                                //Stage가 길 경우 체력 유지하면서 계속 달린다.
                                U.BattleRecoverHP(eRecoverType.Battle);
                            }
                            // UpdateAbility must run before the read, so health is reset to
                            // Ability[9] as computed for the new level.
                            if (bLvUp == true)
                            {
                                U.UpdateAbility();
                                U.m_nCurHealth = (int)U.Ability[9];

                                SoundMgr.PlayUIEffectSound("Exp_LevelUp");
                                EffectMgr.CreateEffect("Effect_Unit_Lv_Up", U);
                            }
                        }
                    }

                    // The timers are reset after the state change.
                    ProcChangeState(eState.Explore);

                    m_fAutoTimer = 0f;
                    m_fReStartTimer = 1.5f;
                }
                break;
            // Stops the endless dungeon timer first, which folds the elapsed time into the
            // accumulated total, then freezes enemies and requests a retry.
            case NET_RESULT.RES_SELECT_ENDLESS_DUNGEON_PARTY:
                EndlessDungeonTimer(false);

                {
                    CUnit Unit;
                    // Enemies are walked by count and index; null entries or units without an
                    // action controller are skipped.
                    int cnt = UnitMgr.GetEnemyCnt();
                    for (int i = 0; i < cnt; i++)
                    {
                        Unit = UnitMgr.GetEnemyAt(i);
                        if (Unit == null || Unit.ActCtrl == null) continue;

                        Unit.ActCtrl.Action(eAniType.Idle);
                        Unit.ActCtrl.StopMove();
                        Unit.ProcMotionBroken();
                    }
                }

                SendRetryEndlessDungeonReq();
                break;
            // Same enemy freeze as the endless dungeon retry, without a timer, followed by a raid
            // retry request.
            case NET_RESULT.RES_SELECT_RAID_PARTY:
                {
                    CUnit Unit;
                    int cnt = UnitMgr.GetEnemyCnt();
                    for (int i = 0; i < cnt; i++)
                    {
                        Unit = UnitMgr.GetEnemyAt(i);
                        if (Unit == null || Unit.ActCtrl == null) continue;

                        Unit.ActCtrl.Action(eAniType.Idle);
                        Unit.ActCtrl.StopMove();
                        Unit.ProcMotionBroken();
                    }
                }

                SendRetryRaidReq();
                break;
            // Set counters go to BattleArena or Guild depending on stage type; any other stage
            // type copies none of them but still resets distance and returns to Explore.
            case NET_RESULT.RES_BATTLE_ARENA_NEXT_SET:
                if (m_Stage.tbl.StageType == eStageType.BattleArena)
                {
                    BattleArena.m_byBA_WinNeedSetCnt = recv.byWinNeedSetCnt;
                    BattleArena.m_byBA_CurSet = recv.byCurSet;
                    BattleArena.m_byBA_AllyWinSetCnt = recv.byAllyWinSetCnt;
                    BattleArena.m_byBA_EnemyWinSetCnt = recv.byEnemyWinSetCnt;
                    BattleArena.m_byBA_AllyPartyIdx = recv.byAllyPartyIdx;
                    BattleArena.m_byBA_EnemyPartyIdx = recv.byEnemyPartyIdx;
                }
                else if (m_Stage.tbl.StageType == eStageType.GuildWar)
                {
                    Guild.m_byGW_WinNeedSetCnt = recv.byWinNeedSetCnt;
                    Guild.m_byGW_CurSet = recv.byCurSet;
                    Guild.m_byGW_AllyWinSetCnt = recv.byAllyWinSetCnt;
                    Guild.m_byGW_EnemyWinSetCnt = recv.byEnemyWinSetCnt;
                    Guild.m_byGW_AllyPartyIdx = recv.byAllyPartyIdx;
                    Guild.m_byGW_EnemyPartyIdx = recv.byEnemyPartyIdx;
                }

                m_fCurExploreDist = 0f;
                ProcChangeState(eState.Explore);
                break;
            // The only action is a one-button message whose confirm command is Opt_ToArea; no
            // reward data is applied.
            case NET_RESULT.RES_INVALID_BATTLE_ROOM:
                MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MSG_HOH08"), "default", eCmd.Opt_ToArea, eCmd.CloseMsgBox);
                break;
            case NET_RESULT.RES_SUCCESS:
            default:
                {
                    // Money and exp are added to the current totals, while the fields after them
                    // are overwritten with the server's values. Example: nMoney 1000 with
                    // nRewardMoney 250 becomes 1250, but nSp simply becomes recv.nUserSp.
                    User.data.nMoney += recv.nRewardMoney;
                    User.data.nExp += recv.nRewardExp;
                    User.data.nDefenseClear = recv.nDefenseClear;
                    User.data.nSpMax = recv.nUserSpMax;
                    User.data.nSp = recv.nUserSp;
                    User.data.nApMax = recv.nUserApMax;
                    User.data.nAp = recv.nUserAp;
                    User.data.byFriendMax = recv.byUserFriendMax;

                    // Each per-content counter is copied only when the stage type matches, so
                    // other types keep their stored values.
                    if (m_Stage.tbl.StageType == eStageType.Raid)
                        User.data.byRaidCnt = recv.byRaidCnt;

                    if (m_Stage.tbl.StageType == eStageType.RealTimeRaid)
                        User.data.byRealRaidCnt = recv.byRealRaidCnt;

                    if (m_Stage.tbl.StageType == eStageType.TrialTower)
                    {
                        User.data.byTrialtower_NCnt = recv.byTrialNCnt;
                        User.data.byTrialtower_HCnt = recv.byTrialHCnt;
                        User.data.wTrialtower_normal = recv.wTrialtower_normal;
                        User.data.wTrialtower_hard = recv.wTrialtower_hard;
                    }

                    if (m_Stage.tbl.StageType == eStageType.EventDungeon)
                    {
                        User.data.byEventDungeon[0] = recv.byEventDungeon_0;
                        User.data.byEventDungeon[1] = recv.byEventDungeon_1;
                        User.data.byEventDungeon[2] = recv.byEventDungeon_2;
                        User.data.byEventDungeon[3] = recv.byEventDungeon_3;
                        User.data.byEventDungeon[4] = recv.byEventDungeon_4;
                    }

                    // Normal stages record the area code and the cleared stage so the world map
                    // can refer to them.
                    if (m_Stage.tbl.StageType == eStageType.Normal)
                    {
                        m_strAreaCode = User.CurArea.code;
                        WorldMap.m_clearStage = m_Stage;
                    }

                    // On a Hall of Heroes win every battle room entry whose serial matches
                    // m_BattleRoom gets byState 1; the loop does not stop at the first match.
                    // m_BattleRoom is the room RecvEnterBattleRoomRes looked up by serial.
                    if (m_Stage.tbl.StageType == eStageType.HallOfHeroes && recv.byWin == 1)
                    {
                        for (int i = 0; i < User.BattleRoomList.Count; i++)
                        {
                            if (User.BattleRoomList[i].m_BattleRoomData.RoomSerial == m_BattleRoom.m_BattleRoomData.RoomSerial)
                                User.BattleRoomList[i].m_BattleRoomData.byState = 1;
                        }
                    }

                    m_Stage.Level = recv.byStageLevel;
                    m_Stage.Exp = recv.wStageExp;
                    m_Stage.m_Data.byRank = recv.byStageRank;

                    // A byLvUp of 1 runs User.LevelUp and flags the reward screen; any other value
                    // leaves both untouched.
                    m_Result.byLvUp = recv.byLvUp;
                    if (m_Result.byLvUp == 1)
                    {
                        User.LevelUp();
                        RewardSys.m_bLvUp = true;
                    }

                    // The tray refresh comes after every User.data field above has been written,
                    // so it shows the new totals.
                    CpUI_TrayUserInfo.UpdateUI_UserInfo();

                    // All six reward entries are added to the user on both the quick-battle and
                    // normal paths below.
                    for (int i = 0; i < 6; i++)
                    {
                        User.AddReward(new REWARD(recv.aReward[i]));
                    }

                    // When the world UI is current, the result belongs to a quick battle and is
                    // shown on the world map instead of through the Reward state.
                    if (UIMgr.CurUIState == eUI.World)
                    {
                        // Every valid item slot whose serial matches the returned ticket takes the
                        // server's count, and a count of 0 clears the slot with Init.
                        ITEM_S sitem = new ITEM_S(recv.QuickBattleTicket);

                        for (int i = 0; i < User.Item.Count; i++)
                        {
                            if (User.Item[i].IsValid() == false) continue;

                            if (User.Item[i].m_Data.Serial != sitem.Serial)
                                continue;

                            if (sitem.wCnt == 0)
                                User.Item[i].Init();
                            else
                                User.Item[i].m_Data.nCount = sitem.wCnt;
                        }

                        // Unit exp goes to the members of party 0 by slot j, which must match the
                        // order of aRewardUnitExp; empty, invalid and pet slots are skipped.
                        for (int j = 0; j < 6; j++)
                        {
                            if (User.aParty[0].CurParty[j].unit != null && User.aParty[0].CurParty[j].unit.IsValid() == true)
                            {
                                CUnitInfo Info = User.aParty[0].CurParty[j].unit;
                                if (Info.IsValid() == false || Info.tbl.unitDataType == eUnitDataType.Pet) continue;

                                if (CUnitInfo.CheckLvMax(Info) == false)
                                {
                                    Info.data.nExp += recv.aRewardUnitExp[j];
                                }
                                CpUI_Reward_QuickBattle.m_aLvUp[j] = false;//Lv 변경된 것을 보여주기 위해 사용되는 변수.
                                CpUI_Reward_QuickBattle.m_aLvUp[j] = CUnitInfo.UnitLevelUp(Info);
                            }
                        }

                        // The world map is shown before the quick-battle reward data is filled and
                        // its panel opened.
                        WorldMap.Show(true, 1, false);

                        // m_nQuickBattleRecvCnt picks which m_aQBReward entry this response fills.
                        // It is raised after the panel opens, so the first response fills entry 0
                        // and the next fills entry 1.
                        for (int j = 0; j < 6; j++)
                        {
                            CpUI_Reward_QuickBattle.m_aQBReward[CpUI_WorldMap.m_nQuickBattleRecvCnt].m_aReward[j]
                                = new REWARD(recv.aReward[j]);
                        }
                        // User exp and unit exp are summed across quick-battle responses, while
                        // gold is stored per entry.
                        CpUI_Reward_QuickBattle.m_nUserExp += recv.nRewardExp;

                        for (int i = 0; i < 6; i++)
                        {
                            CpUI_Reward_QuickBattle.m_aUnitExp[i] += recv.aRewardUnitExp[i];
                        }

                        CpUI_Reward_QuickBattle.m_aQBReward[CpUI_WorldMap.m_nQuickBattleRecvCnt].m_nGold = recv.nRewardMoney;

                        CpUI_Reward_QuickBattle.Show(true);

                        CpUI_WorldMap.m_nQuickBattleRecvCnt++;

                        // Clears the level-up flag that was set above for a user level-up, so on
                        // this path it stays false.
                        RewardSys.m_bLvUp = false;
                    }
                    else
                    {
                        // On the normal path RewardSys values are overwritten, not summed, ready
                        // for the Reward state to display.
                        for (int i = 0; i < 6; i++)
                        {
                            RewardSys.m_aReward[i] = new REWARD(recv.aReward[i]);
                        }

                        RewardSys.m_nExp = recv.nRewardExp;
                        RewardSys.m_nGold = recv.nRewardMoney;
                        RewardSys.m_nHCoin = recv.nRewardHcoin;
                        RewardSys.m_nGp = recv.nRewardGp;
                        RewardSys.m_nKWScore = recv.nRewardKWScore;

                        // Only a byLobbyEvent of 1 gives true; any other value gives false.
                        RewardSys.m_bLobbyEvent = recv.byLobbyEvent == 1 ? true : false;

                        {
                            CUnit Unit;
                            for (int i = 0; i < 6; i++)
                            {
                                Unit = UnitMgr.GetAlly((ePartyPos)i);
                                if (Unit == null || Unit.Tbl == null || Unit.Tbl.unitDataType == eUnitDataType.Pet) continue;

                                CUnitInfo Info = User.GetUnit(Unit.Info.data.Serial);
                                if (Info == null) continue;

                                // Same slot walk as the continue-exploring branch, but the Exp_Up
                                // sound plays once for each unit that gained exp.
                                if (CUnitInfo.CheckLvMax(Info) == false)
                                {
                                    Info.data.nExp += recv.aRewardUnitExp[i];

                                    CpUI_Reward.m_aUnitExp[i] += recv.aRewardUnitExp[i];

                                    SoundMgr.PlayUIEffectSound("Exp_Up");
                                }

                                bool bLvUp = CUnitInfo.UnitLevelUp(Info);
                                if (bLvUp == true)
                                {
                                    CpUI_Reward.m_aLvUp[i] = true;
                                }

                                if (Unit.UnitState != eUnitState.Die)
                                {
                                    Unit.ProcExpFont(recv.aRewardUnitExp[i], bLvUp);

                                    // Unlike the continue-exploring branch, health is reset after
                                    // a level-up only when the unit still has health, and no idle,
                                    // stop or heal step runs here.
                                    if (bLvUp == true)
                                    {
                                        Unit.UpdateAbility();
                                        if (Unit.m_nCurHealth > 0)
                                        {
                                            Unit.m_nCurHealth = (int)Unit.Ability[9];
                                        }

                                        SoundMgr.PlayUIEffectSound("Exp_LevelUp");
                                        EffectMgr.CreateEffect("Effect_Unit_Lv_Up", Unit);

                                    }
                                }
                            }
                        }

                        RewardSys.m_byClearRank = recv.byStageClearRank;

                        // On an arena win the current ranking is kept in nOldRanking before it is
                        // overwritten, so old and new ranking are both available; the party count
                        // is then recalculated.
                        if (m_Stage.tbl.StageType == eStageType.BattleArena && recv.byWin == 1)
                        {
                            int nRank = recv.nBattleArenaRank;

                            User.BattleArenaData.nOldRanking = User.BattleArenaData.nRanking;
                            User.BattleArenaData.nRanking = nRank;
                            User.BattleArenaData.nMaxRanking = recv.nBattleArenaMaxRank;

                            BattleArena.CalcBattleArenaPartyCnt();
                        }

                        // A guild-war win copies the same set counters that the next-set branch
                        // writes.
                        if (m_Stage.tbl.StageType == eStageType.GuildWar && recv.byWin == 1)
                        {
                            Guild.m_byGW_WinNeedSetCnt = recv.byWinNeedSetCnt;
                            Guild.m_byGW_CurSet = recv.byCurSet;
                            Guild.m_byGW_AllyWinSetCnt = recv.byAllyWinSetCnt;
                            Guild.m_byGW_EnemyWinSetCnt = recv.byEnemyWinSetCnt;
                            Guild.m_byGW_AllyPartyIdx = recv.byAllyPartyIdx;
                            Guild.m_byGW_EnemyPartyIdx = recv.byEnemyPartyIdx;
                        }

                        // The arena class is copied for every stage type on this path.
                        User.data.byBattleArena_Class = recv.byBattleArenaClass;

                        // A won non-boss endless dungeon floor skips the Reward state. Negative
                        // gold is clamped, so a reward of -5 adds 0, and a result of 0 from
                        // ProcEnterNextFloor sends the player to the lobby.
                        if (m_Stage.tbl.StageType == eStageType.EndlessDungeon && recv.byWin == 1 && m_Stage.tbl.bossType != eBossType.Boss)
                        {
                            m_nAccmulateGoldInStage += Mathf.Max(recv.nRewardMoney, 0);
                            if (0 == ProcEnterNextFloor())
                                CpCmd.Cmd_ToLobby();
                        }
                        else
                        {
                            //졌을 경우 튜토 스토리 진행으로 강제 진행 시킴.
                            if (recv.byWin == 0 && m_Stage.m_Data.byState == 0 && m_Stage.tbl.Code == "Stage1009" &&
                                m_fLoseTutorialDelay < 0f && Tutorial.CheckTutorial(eTutorial_0.Lose_Tutorial0) == false)
                            {
                                // The return skips the Reward state change below, so the lose
                                // tutorial takes over instead of the reward screen.
                                Stage.LoseTutorial(eLoseTutorialType.Rin);
                                Tutorial.StartTutorial(eTutorial_0.Lose_Tutorial0);
                                return;
                            }
                            //졌을경우 성장초보자 패키지 안내 출력 (패키지 구매전까지)
                            if (recv.byWin == 0)
                            {
                                // Neither lose check below returns, so after they set their
                                // tutorial flags the Reward state is still entered.
                                if (m_Stage.tbl.Code == "Stage1009" && m_Stage.m_Data.byState == 0 && Tutorial.CheckTutorial(eTutorial_0.Beginner_Package0) == false)
                                {
                                    Tutorial.StartTutorial(eTutorial_0.Beginner_Package0);
                                    Tutorial.m_eLoseType = eLoseType.Lose1_10;
                                    Tutorial.m_bLoseTutorial = true;
                                }
                                //졸경우 천년의 숙면 강화 패키지 안내 출력 (패키지 구매전까지)
                                if (m_Stage.tbl.Code == "Stage2009" && m_Stage.m_Data.byState == 0)
                                {
                                    Tutorial.m_eLoseType = eLoseType.Lose2_10;
                                    Tutorial.m_bLoseTutorial = true;
                                }
                            }

                            // Reached on every non-endless-dungeon result and on an endless
                            // dungeon loss or boss floor, unless the lose tutorial returned first.
                            ProcChangeState(eState.Reward);
                        }
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Handles the server's answer to entering a battle room; a message box is shown for each
    /// failure code, and then the battle is set up.
    /// </summary>
    public static void RecvEnterBattleRoomRes(ref ENTER_BATTLE_ROOM_RES_S_TO_C recv)//RES_ENTER_HERO
    {
        switch ((NET_RESULT)recv.nResult)
        {
            case NET_RESULT.RES_SUCCESS:
                // Works on the CStage held in m_Stage when the response arrives; it is unlocked,
                // and a None type becomes Default.
                if (m_Stage != null)
                {
                    if (!m_Stage.bUnlock)
                    {
                        m_Stage.bUnlock = true;
                    }

                    if (m_Stage.type == CStage.eType.None)
                        m_Stage.type = CStage.eType.Default;
                }
                break;
            case NET_RESULT.RES_FAILED:
                // The developer message box shows the raw numeric result code in its text.
                MsgBox.Open(eMsgBoxType.Dev, "RecvEnterStageRes-RES_FAILED" + recv.nResult.ToString(), "[BUG]", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
                break;
            case NET_RESULT.RES_DONT_HAVE_LICENSE:
                MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MESSAGE_30"), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
				break;
			case NET_RESULT.RES_DONT_HAVE_LICENSE_BATTLE_ARENA:
                MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MESSAGE_33"), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
				break;
            case NET_RESULT.RES_DONT_HAVE_LICENSE_RAID:
                MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MESSAGE_30"), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
				break;
			case NET_RESULT.RES_DONT_HAVE_LICENSE_WANTED:
                MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MESSAGE_33"), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
				break;
			// Shows a box only when the local SP is below the stage cost. The held count of the
			// listed item codes then picks the box: none offers a purchase, any offers to use one.
			case NET_RESULT.RES_NEED_MORE_SP:
                // sp 부족할 때 보유 수량 체크
                if (User.data.nSp < m_Stage.tbl.nCostSP)
                {
                    int nItemSpCount = User.GetItemCount(238) +
                        User.GetItemCount(239) +
                      User.GetItemCount(240) +
                      User.GetItemCount(241) +
                      User.GetItemCount(242) +
                      User.GetItemCount(243) +
                      User.GetItemCount(26);

                    if (nItemSpCount <= 0) // sp 부족하고 보유수량 없으면
                    {
                        MsgBox.Open(eMsgBoxType.BuySp, "default", "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
                    }
                    else // sp 부족해도 보유수량 있는 경우
                    {
                        MsgBox.Open(eMsgBoxType.UseSp, "default", "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
                    }
                }
                break;

            // Shows a box only when the local AP check holds, choosing between the buy and use
            // boxes by the summed count of the listed item codes.
            case NET_RESULT.RES_NEED_MORE_AP:
                // ap 부족할 때 보유 수량 체크
                if (User.data.nAp < m_Stage.tbl.nCostSP)
                {
                    int nItemApCount = User.GetItemCount(244) +
                        User.GetItemCount(245) +
                      User.GetItemCount(246) +
                      User.GetItemCount(247) +
                      User.GetItemCount(248) +
                      User.GetItemCount(249) +
                      User.GetItemCount(27);

                    if (nItemApCount <= 0) // ap 부족하고 보유수량 없으면
                    {
                        MsgBox.Open(eMsgBoxType.BuyAp, "default", "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
                    }
                    else // ap 부족해도 보유수량 있는 경우
                    {
                        MsgBox.Open(eMsgBoxType.UseAp, "default", "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
                    }
                }
                break;
        }

        // This setup runs after the switch for every result code, including the failure cases
        // above.
        CStage Stage = new CStage();

        // A missing table entry is only logged; the stage is still assigned with a null tbl.
        Stage.tbl = StageTbl.GetData(recv.wStageIdx);

        if (Stage.tbl == null)
            CpDebug.Log("Stage is Null");


        m_Stage = Stage;
        // The mob index, level and current step count come straight from the response.
        m_nMobIdx = recv.byMobIdx;
        m_Stage.Level = recv.byStageLv;
        m_Stage.CurProcCnt = recv.wCurrStepCnt;

        // Each of the six slots takes the ally spawn info, ally unit info and mob spawn info, so
        // the response arrays must hold at least six entries.
        for (int i = 0; i < 6; i++)
        {
            m_aAllyGenInfo[i] = new MOB_GEN_INFO(recv.aAllyGenInfo[i]);
            m_aAllyInfo[i] = new SERVER_UNIT_INFO(recv.aAllyInfo[i]);
            m_aMobGenInfo[i] = new MOB_GEN_INFO(recv.aMobGenInfo[i]);
        }

        m_RoomSerial = recv.Serial;

        // m_BattleRoom is cleared and then set to the first room with the same serial; it stays
        // null when none matches.
        m_BattleRoom = null;
        for (int i = 0; i < User.BattleRoomList.Count; i++)
        {
            if (User.BattleRoomList[i].m_BattleRoomData.RoomSerial == m_RoomSerial)
            {
                m_BattleRoom = User.BattleRoomList[i];
                break;
            }
        }

        // Accumulated damage is zeroed before the scene change so the new battle's record starts
        // empty.
        m_Stage.responsibility = true;
        BattleRecord.m_nAccumDmg = 0;
        SceneMgr.ChangeScene(eScene.Battle, eUI.Battle, false, 0);
    }

    /// <summary>
    /// Sends a request to leave the battle arena queue on the GAME line under BATTLEARENA with
    /// message number 11.
    /// </summary>
    public static void LeaveBattleArena()
    {
        LEAVE_BATTLE_ARENA_QUEUE_REQ_C_TO_S req = new LEAVE_BATTLE_ARENA_QUEUE_REQ_C_TO_S(true);
        Net.Send(LINE.GAME, MSGT.BATTLEARENA, 11, req);
    }

    /// <summary>
    /// Returns at once when no party friend is set; otherwise finds the first explorer entry whose
    /// friend name equals PartyFriendID.
    /// </summary>
    public static void ProcExplorer()
    {
        if (User.PartyFriendID == null) return;

        CFriend HeroFriend = null;
        for (int i = 0; i < User.ExplorerList.Count; i++)
        {
            if (User.PartyFriendID == User.ExplorerList[i].data.szFriendName)
            {
                HeroFriend = User.ExplorerList[i];
                break;
            }
        }
    }

    /// <summary>
    /// Entry is refused only when the inventory has no empty slot and no message box is already
    /// open. Otherwise a new stage is built from the endless dungeon table, CurArea becomes the
    /// first area with code Area00011 (unchanged if none), and the enter request is sent.
    /// </summary>
    public static void EnterEndlessDungeon(ushort idx)
    {
		if (User.GetEmptyItemSlotCnt () == 0 && MsgBox.bShow == false) {
            MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MESSAGE_27_30"), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
			return;
		}

        m_Stage = new CStage();
        m_Stage.tbl = EndlessDungeonTbl.GetData(idx);

        for (int i=0; i<User.aArea.Count; i++)
        {
            if (User.aArea[i].code == "Area00011")
            {
                User.CurArea = User.aArea[i];
                break;
            }
        }

        SendEnterStage(true);
    }

    /// <summary>
    /// Starting stores the start time; stopping adds the elapsed time to the total. Example:
    /// started at 100 s, stopped at 130 s with 20 s already accumulated gives 50 s.
    /// </summary>
    public static void EndlessDungeonTimer(bool bShow, bool bSend = false)
    {
        m_bEndlessDungeonTimer = bShow;

        if (bShow == true)
        {
            m_fEndlessDungeonStartTime = Time.time;
        }
        else
        {
            m_fEndlessDungeonAccumulateTime = Time.time - m_fEndlessDungeonStartTime + m_fEndlessDungeonAccumulateTime;
        }
    }

    /// <summary>
    /// Works like EndlessDungeonTimer, and starting also sets m_fGuildRaidRooptime to the current
    /// time.
    /// </summary>
    public static void GuildRaidTimer(bool bShow, bool bSend = false)
    {
        m_bGuildRaidTimer = bShow;

        if (bShow == true)
        {
            m_fGuildRaidStartTime = Time.time;
            m_fGuildRaidRooptime = Time.time;
        }
        else
        {
            m_fGuildRaidAccumulateTime = Time.time - m_fGuildRaidStartTime + m_fGuildRaidAccumulateTime;
        }
    }

    /// <summary>
    /// Returns false only for Wanted and Raid; every other type, listed or not, returns true.
    /// </summary>
    public static bool StageValidate(eStageType type)
    {
        bool bresult = false;

        switch (type)
        {
            case eStageType.EndlessDungeon:
                bresult = true;
                break;

            case eStageType.BattleArena:
                bresult = true;
                break;
			case eStageType.Wanted:
                bresult = false;
				break;
			case eStageType.Raid:
                bresult = false;
                break;
            case eStageType.HallOfHeroes:
                bresult = true;
                break;
            default:
                bresult = true;
                break;
        }

        return bresult;
    }

    /// <summary>
    /// A positive delay is stored as an absolute time, so Time.time 10 with fDelay 2 stores 12;
    /// zero or a negative delay stores 0. Every non-null ally and enemy is then paused or resumed.
    /// </summary>
    public static void AllUnitPause(bool bPause, float fDelay = 0)
    {
        m_bAllUnitPause = bPause;

        if (fDelay > 0)
        {
            m_fAllUnitPauseDelay = Time.time + fDelay;
        }
        else
        {
            m_fAllUnitPauseDelay = 0f;
        }

        CUnit Unit;
        int cnt = UnitMgr.GetAllyCnt();
        for (int i = 0; i < cnt; i++)
        {
            Unit = UnitMgr.GetAllyAt(i);
            if (Unit != null)
            {
                Unit.Pause(bPause);
            }
        }

        cnt = UnitMgr.GetEnemyCnt();
        for (int i = 0; i < cnt; i++)
        {
            Unit = UnitMgr.GetEnemyAt(i);
            if (Unit != null)
            {
                Unit.Pause(bPause);
            }
        }
    }

    /// <summary>
    /// Does nothing outside the battle state, or while the story tutorial has reached step 12 but
    /// not 13.
    /// </summary>
    public static void Use_SkillCombo()
    {
        if (IsBattleState() == false)
            return;

        // 튜토리얼 스토리 을 때 하이라이트 스킬 콤보 안되게.
        if (Tutorial.m_bStoryTutorial == true &&
            Tutorial.CheckTutorial(eTutorial_2.TutorialStory_12) && Tutorial.CheckTutorial(eTutorial_2.TutorialStory_13) == false)
            return;
        
        // Combo counts 1 to 5 map to Solo through Team_5; any other count leaves CNT, which is
        // still passed to ProcHighlight.
        eHighlightType eSkillCount = eHighlightType.CNT;  // 하이라이트 콤보 1, 2, 3, 4 구분.
        int nComboCount = CpUI_SkillHighlight.Get_ComboCount();
        switch (nComboCount)
        {
            case 1: eSkillCount = eHighlightType.Solo; break;
            case 2: eSkillCount = eHighlightType.Team_2; break;
            case 3: eSkillCount = eHighlightType.Team_3; break;
            case 4: eSkillCount = eHighlightType.Team_4; break;
            case 5: eSkillCount = eHighlightType.Team_5; break;
            default:
                break;
        }

        // The highlight start plays only when the special-skill option is on; skills below are
        // cast either way.
        if (Option.GetSpecialSkill())
            ProcHighlight(eHighlight.Start, null, eSkillCount, 255);

        {
            // Allies that are null, invalid or unable to use skills are skipped. The first ally
            // that finds every enemy dead ends the method, so later allies do not cast.
            CUnit U;
            int cnt = UnitMgr.GetAllyCnt();
            for (int i = 0; i < cnt; i++)
            {
                U = UnitMgr.GetAllyAt(i);
                if (U == null || !U.bValid) continue;
                if (U.CanUseSkill() == false) continue;

                if (Stage.CheckAllEnemyDie(U) == true)
                    return;
                // Only units with nSpecial 1500, skill slot 6 off cooldown and a portrait other
                // than "-1" cast; area skills pick their targets into m_aTempActTarget before the
                // cast starts.
                if (U.Info.data.nSpecial == 1500 && U.Skill[6].fCooltime <= Time.time
                    && U.Tbl.Skill_Portrait != "-1")
                {
                    if (U.Skill[6].tbl.range == eSkillRange.Area)
                    {
                        U.m_aTempActTarget.Clear();
                        CUnit.SelectSkillTargets(U, U.Skill[6].tbl, U.m_aTempActTarget, ref U.m_ActTargetPos, true, true);
                    }

                    U.ProcStartSkillCasting(6);
                }
            }
        }
    }
    /// <summary>
    /// Only in Hall of Heroes with an ally attacker is damage recorded, filed under the target's
    /// party position; Raid and other types record nothing.
    /// </summary>
    public static void HitPostEvent(CUnit Attacker, CUnit Target, eStageType StageType, int nDamage)
    {
        switch (StageType)
        {
            case eStageType.HallOfHeroes:
                if (Attacker != null)
                {
                    if (Attacker.UnitType == eUnitType.Ally)
                        BattleRecord.AddBattleRecordDamage((int)Target.m_ePartyPos, nDamage);
                }
                break;

            case eStageType.Raid:
                break;
        }
    }

    /// <summary>
    /// Each content type counts as unlocked once one specific stage is cleared; types not listed
    /// return false.
    /// </summary>
    public static bool CheckContentsClear(eStageType type)
    {
        bool bresult = false;

        switch (type)
        {
            case eStageType.EndlessDungeon:
                bresult = CheckStageClear("Stage1009");
                break;
            case eStageType.BattleArena:
                bresult = CheckStageClear("Stage2009");
                break;
            case eStageType.Wanted:
                bresult = CheckStageClear("Stage3009");
                break;
            case eStageType.HallOfHeroes:
                bresult = CheckStageClear("Stage4009");
                break;
            case eStageType.Raid:
                bresult = CheckStageClear("Stage5009");
                break;
            case eStageType.Labyrinth:
                bresult = CheckStageClear("Stage6009");
                break;
        }

        return bresult;
    }

    /// <summary>
    /// A stage counts as cleared when it has exp above 0, a byLvMaxReward of 1 or a BossClear of 1.
    /// A matching code that fails all three does not end the search, so later areas with that code
    /// are still checked.
    /// </summary>
    public static bool CheckStageClear(string strCode)
    {
        for (int i = 0; i < User.aArea.Count; i++)
        {
            for (int j = 0; j < User.aArea[i].aStage.Count; j++)
            {
                if (User.aArea[i].aStage[j].code == strCode)
                {
                    if (User.aArea[i].aStage[j].Exp > 0)
                        return true;
                    else if (User.aArea[i].aStage[j].m_Data.byLvMaxReward == 1)
                        return true;
                    else if (User.aArea[i].aStage[j].BossClear == 1)
                        return true;
                }
            }
        }

        return false;
    }

    //여기서 액터는 공격자.
    public static bool CheckAllEnemyDie(CUnit actor)
    {
        if (actor == null) return false;

        CUnit U;
        bool bAllyDie = true;

        int cnt = UnitMgr.GetAllyCnt();
        for (int i = 0; i < cnt; i++)
        {
            U = UnitMgr.GetAllyAt(i);
            if (U == null) continue;
            if (U.Tbl.unitDataType == eUnitDataType.Pet) continue;
            if (U.m_nCurHealth > 0)
            {
                bAllyDie = false;
            }
        }

        bool bEnemyDie = true;

        cnt = UnitMgr.GetEnemyCnt();
        for (int i = 0; i < cnt; i++)
        {
            U = UnitMgr.GetEnemyAt(i);
            if (U == null) continue;
            if (U.Tbl.unitDataType == eUnitDataType.Pet) continue;
            if (U.m_nCurHealth > 0)
            {
                bEnemyDie = false;
            }
        }

        if (actor.UnitType == eUnitType.Ally && bEnemyDie == true)
            return true;
        else if (actor.UnitType == eUnitType.Enemy && bAllyDie == true)
            return true;

        return false;
    }

    /// <summary>
    /// Returns true only when one side is wiped and every losing unit has finished its die motion.
    /// bWin is set before any early return, so it reads true while allies live; when both sides are
    /// wiped it is false and allies are the losing side.
    /// </summary>
    public static bool CheckUnitCondition(ref bool bWin)
    {
        CUnit Unit;
        bool bAllyDie = true;

        int cnt = UnitMgr.GetAllyCnt();
        for (int i = 0; i < cnt; i++)
        {
            Unit = UnitMgr.GetAllyAt(i);  
            if (Unit == null) continue;
            if (Unit.Tbl.unitDataType == eUnitDataType.Pet) continue;
            if (Unit.m_nCurHealth > 0)
            {
                bAllyDie = false;
            }
        }

        bool bEnemyDie = true;

        cnt = UnitMgr.GetEnemyCnt();
        for (int i = 0; i < cnt; i++)
        {
            Unit = UnitMgr.GetEnemyAt(i);
            if (Unit == null) continue;
            if (Unit.Tbl.unitDataType == eUnitDataType.Pet) continue;
            if (Unit.m_nCurHealth > 0)
            {
                bEnemyDie = false;
            }                
        }

        bWin = !bAllyDie;

        if (bAllyDie == false && bEnemyDie == false)
        {
            return false;
        }
        else if (bAllyDie == false && m_Stage.tbl.StageType == eStageType.DefenseDungeon)
        {
            int nCntEndRegen = 0;
            for (int i = 0; i < 5; i++)
            {
                if (m_RegenPoint[i].m_bEndRegen == true)
                    nCntEndRegen++;
            }

            if(nCntEndRegen < 5)
                return false;
        }

        // The skill area effect is ended before the losing units are processed.
        SkillAreaEffect.End(false);

        // Allies lose when all are dead; otherwise enemies are the losing side.
        eUnitType eType = eUnitType.CNT;
        if (bAllyDie == true)
            eType = eUnitType.Ally;
        else
            eType = eUnitType.Enemy;

        cnt = UnitMgr.GetUnitCnt();
        for (int i = 0; i < cnt; i++)
        {
            Unit = UnitMgr.GetUnitAt(i);
            if (Unit == null || !Unit.bValid) continue;
            if (Unit.Tbl.unitDataType == eUnitDataType.Pet) continue;
            if (Unit.UnitType != eType) continue;

            // Losing units not yet dead are killed here, their buffs cleared and the
            // die animation forced.
            if (Unit.UnitState != eUnitState.Die)
            {
                Unit.ClearBuff(false);

                if (Unit.ActCtrl != null)
                {
                    Unit.ActCtrl.Action(eAniType.Die);
                }
				ProcUnitDie(Unit);
            }

            // Returns false as soon as any losing unit is not in the Die state or its die motion
            // is unfinished, so true comes only after all of them have ended.
            if (Unit.UnitState != eUnitState.Die)
                return false;

            if (Unit.CheckDieMotionEnd() == false)
                return false;
        }
        return true;
    }
}

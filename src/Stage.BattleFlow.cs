/*
 * Builds, routes and tears down the units and screens of a battle stage, all through static state
 * shared by this partial Stage class. Guild war setup rebuilds the ally and enemy parties from
 * stored party data, while ProcCreateEnemy spawns enemies either from per-slot generation data in
 * m_aMobGenInfo or from the stage table, then positions them by stage type. During battle,
 * ProcUnitDie clears selections, skill reservations and highlights that point at a dying unit, and
 * ProcHighlight steps a skill cut-in through Start, Step_1, Step_2 and End, restoring lighting,
 * shaders and speed at End. ProcEndBattle chooses where the player goes next by stage type and
 * result, and ProcMissionClear unlocks areas and saves them.
 */
using System.Collections.Generic;
using UnityEngine;
using LitJson;
using NETWORK;
using NETWORK.Protocol;

public partial class Stage
{
    public static void ProcCreateGuildWarUnits()
    {
        // Runs only while a guild war stage is loaded; every other stage type returns without
        // touching either party.
        if (m_Stage == null || m_Stage.tbl == null || m_Stage.tbl.StageType != eStageType.GuildWar)
        {
            return;
        }

        // When both selected party indexes are zero, both current indexes are reset to zero and
        // both sides are rebuilt. Otherwise only a side whose current index differs from the
        // selected one is rebuilt. Because these are else-if branches, when both sides differ only
        // the ally side is rebuilt on this call.
        if(Guild.m_byGW_AllyPartyIdx == 0 && Guild.m_byGW_EnemyPartyIdx == 0)
        {
            User.aParty[(int)eParty.GuildWar].m_byCurPartyIdx = 0;
            Guild.m_WarEnemyParty.m_Party.m_byCurPartyIdx = 0;

            ProcCreateGuildWarAlly();
            ProcCreateGuildWarEnemy();
        }
        else if(User.aParty[(int)eParty.GuildWar].m_byCurPartyIdx != Guild.m_byGW_AllyPartyIdx)
        {
            User.aParty[(int)eParty.GuildWar].m_byCurPartyIdx = Guild.m_byGW_AllyPartyIdx;
            ProcCreateGuildWarAlly();
        }
        else if(Guild.m_WarEnemyParty.m_Party.m_byCurPartyIdx != Guild.m_byGW_EnemyPartyIdx)
        {
            Guild.m_WarEnemyParty.m_Party.m_byCurPartyIdx = Guild.m_byGW_EnemyPartyIdx;
            ProcCreateGuildWarEnemy();
        }

        // Rebuilding destroys and recreates units, so every remaining valid unit has its action
        // target cleared to keep it from holding a target chosen before the rebuild.
        CUnit unit;
        int nCnt = UnitMgr.GetUnitCnt();
        for (int i = 0; i < nCnt; i++)
        {
            unit = UnitMgr.GetUnitAt(i);
            if (unit == null || !unit.bValid)
            {
                continue;
            }

            unit.m_ActTarget = null;
        }
    }

    /// <summary>
    /// Destroys the current allies, then spawns one hidden ally for each valid slot of the current
    /// guild war party.
    /// </summary>
    public static void ProcCreateGuildWarAlly()
    {
        UnitMgr.ProcDestroyAlly();
        CUnit unit;
        CPartyInfo.CParty ThisParty = User.aParty[(int)eParty.GuildWar].CurParty;
        // Six party slots are read. Slots 0 to 4 are matched against the user's unit list and slot
        // 5 against the pet list.
        for (int i = 0; i < 6; i++)
        {
            if (ThisParty[i].unit == null || !ThisParty[i].unit.IsValid())
            {
                continue;
            }

            // A fresh CUnitInfo filled by Copy replaces the matching entry, found by Serial, in
            // the user list, and the party slot is pointed at that same object, so the list and
            // the party share one instance afterwards.
            CUnitInfo tmpInfo = new CUnitInfo();
            tmpInfo.Copy(ThisParty[i].unit);
            // Up to 150 list entries are scanned; the loop stops at the first entry whose Serial
            // matches, and if none matches, the party slot keeps its old object.
            for (int j = 0; j < 150; j++)
            {
                CUnitInfo tmpSource = null;
                if (i < 5)
                {
                    tmpSource = User.GetUnitAt(j);
                    if (tmpSource == null || !tmpSource.IsValid())
                    {
                        continue;
                    }

                    if (tmpSource.data.Serial == ThisParty[i].unit.data.Serial)
                    {
                        User.SetUnitAt(j, tmpInfo);
                        ThisParty[i].unit = tmpInfo;
                        break;
                    }
                }
                else
                {
                    tmpSource = User.GetPetAt(j);
                    if (tmpSource == null || !tmpSource.IsValid())
                    {
                        continue;
                    }

                    if (tmpSource.data.Serial == ThisParty[i].unit.data.Serial)
                    {
                        User.SetPetAt(j, tmpInfo);
                        ThisParty[i].unit = tmpInfo;
                        break;
                    }
                }
            }

            // A second new CUnitInfo is filled and handed to CreateUnit, so the spawned unit is
            // given an object other than the one now shared by the party and the user list.
            tmpInfo = new CUnitInfo();
            tmpInfo.Copy(ThisParty[i].unit);
            unit = UnitMgr.CreateUnit(tmpInfo, eUnitType.Ally, (ePartyPos)i, -1, -1, ThisParty[i].bLeader, false);
            if(unit.m_HeadInfo != null)
            {
                unit.m_HeadInfo.Show(false);
            }

            // nSpecial is zeroed on the spawned unit's own info, which leaves the party and list
            // copy as it was.
            unit.Info.data.nSpecial = 0;
            // Allies are pushed 5 units along x and then deactivated, so they stay hidden until
            // other code activates them. Enemies get the opposite shift of -5.
            Vector3 Pos = unit.Position;
            Pos.x += 5f;
            unit.Position = Pos;
            unit.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Destroys the enemies through ProcDestroyEnemy, which also drops the RaidBoss reference, then
    /// spawns the opposing guild's current party.
    /// </summary>
    public static void ProcCreateGuildWarEnemy()
    {
        ProcDestroyEnemy();

        for (int i = 0; i < 6; i++)
        {
            // A slot is skipped when its unit has no table data or is not valid. The unit object
            // itself is used here without a null check.
            if (Guild.m_WarEnemyParty.CurParty[i].unit.tbl == null || !Guild.m_WarEnemyParty.CurParty[i].unit.IsValid())
            {
                continue;
            }

            // The enemy party's CUnitInfo is passed straight to CreateUnit, without the copy made
            // on the ally side.
            CUnit unit = UnitMgr.CreateUnit(Guild.m_WarEnemyParty.CurParty[i].unit, eUnitType.Enemy, (ePartyPos)i, -1, -1, Guild.m_WarEnemyParty.CurParty[i].bLeader, false);
            // Each enemy is placed at its create position and sent toward its battle position. It
            // is then shifted 5 units back along x and deactivated.
            unit.Position = GetCreatePos(eUnitType.Enemy, (ePartyPos)i);
            unit.ActCtrl.MoveToPos(GetBattlePos(eUnitType.Enemy, (ePartyPos)i), 5f, 0f, CpActCtrl.eMoveStyle.AttackToTarget, false);
            unit.m_HeadInfo.Show(false);
            Vector3 Pos = unit.Position;
            Pos.x -= 5f;
            unit.Position = Pos;
            unit.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Spawns the enemy wave for the current stage, places each enemy according to the stage type,
    /// and then resets the per-slot generation data.
    /// </summary>
    public static void ProcCreateEnemy()
    {
        if (m_Stage == null || m_Stage.tbl == null)
        {
            return;
        }

        UnitMgr.ProcDestroyEnemy();

        // If any of the six generation slots has a nonzero level, the whole wave is built from
        // those slots. Otherwise it is built from the stage table's mob list.
        bool bGuild = false;
        CUnitData unitData;
        for (int i = 0; i < 6; i++)
        {
            if (m_aMobGenInfo[i].m_byLv != 0)
            {
                bGuild = true;
                break;
            }
		}

        if(bGuild)
        {
            for (int i = 0; i < 6; i++)
            {
                // A generation slot spawns only when both its level and its current HP are above
                // zero, so a slot kept at zero HP is left empty.
                if (m_aMobGenInfo[i].m_byLv == 0 || m_aMobGenInfo[i].m_nHp <= 0)
                {
				    continue;
			    }
                unitData = UnitTbl.GetData(m_aMobGenInfo[i].m_wIdx);
                if (unitData == null)
                {
                    continue;
                }

                // The unit's level comes from the slot, and UpdateData is called after the table
                // row and level are set. Current and maximum HP are passed through from the slot,
                // and the slot becomes the leader only when m_byLeader is exactly 1.
                CUnitInfo tmpUnitInfo = new CUnitInfo();
                tmpUnitInfo.tbl = unitData;
                tmpUnitInfo.data.wIdx = unitData.wIdx;
                tmpUnitInfo.data.byLevel = m_aMobGenInfo[i].m_byLv;
                tmpUnitInfo.UpdateData(tmpUnitInfo.data);
                UnitMgr.CreateUnit(tmpUnitInfo, eUnitType.Enemy, (ePartyPos)i, (int)m_aMobGenInfo[i].m_nHp, (int)m_aMobGenInfo[i].m_nHp_Max, (m_aMobGenInfo[i].m_byLeader==1?true:false), false);
            }
        }
        else
        {
            // An out-of-range mob index leaves the wave empty. The return also skips positioning
            // and the reset of m_aMobGenInfo at the end of the method.
            if (m_nMobIdx < 0 || m_nMobIdx >= Def.STAGE_MOB_INFO_SIZE)
            {
                return;
            }

            CMobGenInfo tmpMobInfo = m_Stage.tbl.aMobInfo[m_nMobIdx];

            for (int i = 0; i < 6; i++)
            {
                unitData = UnitTbl.GetData(tmpMobInfo.aMobCode[i]);
                if (unitData == null)
                {
                    continue;
                }

                CUnitInfo tmpUnitInfo = new CUnitInfo();
                tmpUnitInfo.tbl = unitData;
                tmpUnitInfo.data.wIdx = unitData.wIdx;
                // The level is the stage level plus the mob entry's base level, cast to byte. For
                // example, 10 + 5 gives 15. The cast keeps only the low 8 bits, so 200 + 60 gives
                // 4.
                tmpUnitInfo.data.byLevel = (byte)(m_Stage.Level + tmpMobInfo.nBaseLv);
                tmpUnitInfo.UpdateData(tmpUnitInfo.data);
                // Table-built enemies still take HP from the matching generation slot when that
                // slot has a positive maximum. Otherwise they pass -1 for both values, as the
                // guild war spawns do.
                if (m_aMobGenInfo[i].m_nHp_Max > 0)
                {
                    UnitMgr.CreateUnit(tmpUnitInfo, eUnitType.Enemy, (ePartyPos)i, (int)m_aMobGenInfo[i].m_nHp, (int)m_aMobGenInfo[i].m_nHp_Max, false, false);
                }
                else
                {
                    UnitMgr.CreateUnit(tmpUnitInfo, eUnitType.Enemy, (ePartyPos)i, -1, -1, false, false);
                }
            }
        }

        CUnit unit;
        int nCnt = UnitMgr.GetEnemyCnt();
        // Here i counts enemies in UnitMgr's order, and that count is what becomes the party
        // position for the battle and create position lookups.
        for (int i = 0; i < nCnt; i++)
        {
            unit = UnitMgr.GetEnemyAt(i);
            if (unit == null || !unit.bValid)
            {
                continue;
            }

            switch (m_Stage.tbl.StageType)
            {
                case eStageType.Raid:
                    // Raid places every enemy at one fixed point, turns flying off and hides it.
                    // Each valid enemy overwrites RaidBoss, so the last one in the loop remains
                    // the boss.
                    unit.Position = new Vector3(-14f, -2.983131f, 0f);
                    unit.m_bFly = false;
                    unit.m_HeadInfo.Show(false);
                    if (unit.bValid)
                    {
                        RaidBoss = unit;
                    }
			        if (RaidBoss != null)
			        {
                        RaidBoss.gameObject.SetActive(false);
			        }
                    break;
                case eStageType.RealTimeRaid:
                    // RealTimeRaid also uses a fixed spot and turns the unit to face negative z.
                    // Unlike Raid, the boss is left active.
                    unit.Position = new Vector3(0f, 1.5f, 25.79f);
                    unit.m_HeadInfo.Show(false);
                    unit.ActCtrl.SetRotateToDir(new Vector3(0f, 0f, -1f));
			        if (unit.bValid)
			        {
				        RaidBoss = unit;
			        }
                    break;
                case eStageType.EndlessDungeon:
                    // Endless dungeon enemies appear directly at their battle position, with a
                    // boss or normal summon effect chosen by the stage's boss type.
                    unit.Position = GetBattlePos(eUnitType.Enemy, (ePartyPos)i);
                    if (unit.Tbl.unitDataType != eUnitDataType.Pet)
                    {
                        unit.m_HeadInfo.Show(true);
                    }
                    if (m_Stage.tbl.bossType == eBossType.Boss)
                    {
                        EffectMgr.CreateEffect("Effect_summons_Boss", unit.Position);
				    }
                    else
                    {
                        EffectMgr.CreateEffect("Effect_summons", unit.Position);
				    }
                    break;
                case eStageType.TrialTower:
                    unit.Position = GetCreatePos(eUnitType.Enemy, (ePartyPos)i);
			        // Pets never show head info here, or in the default branch below.
			        if (unit.Tbl.unitDataType != eUnitDataType.Pet)
			        {
                        unit.m_HeadInfo.Show(true);
			        }
                    // On the final step of a boss trial tower, with a Boss already set, the enemy
                    // stays at its create position. In every other case it is moved 3 units back
                    // along x.
                    if (m_Stage.tbl.bossType == eBossType.Boss && m_Stage.CurProcCnt == m_Stage.tbl.nStepCnt && Boss != null)
                    {
                    }
                    else
                    {
                        Vector3 position = unit.Position;
                        position.x -= 3f;
                        unit.Position = position;
			        }

                    break;
                case eStageType.Normal:
                case eStageType.Labyrinth:
                default:
                    unit.Position = GetCreatePos(eUnitType.Enemy, (ePartyPos)i);
			        if (unit.Tbl.unitDataType != eUnitDataType.Pet)
			        {
                        unit.m_HeadInfo.Show(true);
			        }
                    break;			
            }
        }

        // In a real-time raid only the master client runs enemy AI and sends their packets. Every
        // other client has both turned off for all enemies.
        if(m_Stage.tbl.StageType == eStageType.RealTimeRaid)
        {
            nCnt = UnitMgr.GetEnemyCnt();
            for (int i = 0; i < nCnt; i++)
            {
                unit = UnitMgr.GetEnemyAt(i);
                if (unit == null || !unit.bValid)
                {
                    continue;
                }

                if (!RealTimeRaid.m_bMaster)
                {
                    unit.m_bAI = false;
                    unit.m_bSendPacket = false;
                }
                else
                {
                    unit.m_bAI = true;
                    unit.m_bSendPacket = true;
                }
            }
        }

        // The generation slots are reset only after the level check, HP and leader flags above
        // have all been read.
        for (int i = 0; i < 6; i++)
        {
            m_aMobGenInfo[i].Init();
        }
    }

    /// <summary>
    /// RaidBoss is cleared together with the enemies so it does not keep pointing at a destroyed
    /// unit.
    /// </summary>
    public static void ProcDestroyEnemy()
    {
        RaidBoss = null;
        UnitMgr.ProcDestroyEnemy();
    }

    /// <summary>
    /// Index 0 reserves the Balista's first skill against RaidBoss, and index 1 reserves the
    /// Blocker's first skill. Each does so only when that object's RaidInfo reports it can be used.
    /// ReleaseSkillReserve runs first, so an earlier reservation is replaced rather than added to.
    /// </summary>
    public static void ProcUseRaidObject(int nIdx)
    {
        if (nIdx == 0 && Balista.RaidInfo.CanUse())
        {
            ReleaseSkillReserve();
			m_SkillReserve.actor = Balista;
			m_SkillReserve.nSkillIdx = 0;
			m_SkillReserve.skillTbl = Balista.Skill[0].tbl;
			m_SkillReserve.targetList.Add(RaidBoss);
        }

        if (nIdx == 1 && Blocker.RaidInfo.CanUse())
        {
            ReleaseSkillReserve();
			m_SkillReserve.actor = Blocker;
			m_SkillReserve.nSkillIdx = 0;
			m_SkillReserve.skillTbl = Blocker.Skill[0].tbl;

            // For the Blocker, RaidBoss is added as the target once, and only if at least one ally
            // can still battle. With no such ally, the reservation has an actor but no targets.
            CUnit unit;
            int nCnt = UnitMgr.GetAllyCnt();
            for (int i = 0; i < nCnt; i++)
            {
                unit = UnitMgr.GetAllyAt(i);
                if (unit != null && unit.CanBattle())
                {
                    m_SkillReserve.targetList.Add(RaidBoss);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Clears every battle selection that points at a unit which has just died. It acts only in the
    /// Battle state and only on a valid unit already in the Die state.
    /// </summary>
    public static void ProcUnitDie(CUnit unit)
    {
        if (m_eState != eState.Battle)
        {
            return;
        }

        if(unit == null || !unit.bValid || unit.UnitState != eUnitState.Die)
        {
            return;
        }

        // 0xff is the value this code uses for no attack target. It is written back only when the
        // dead unit was the attack target and has head info.
        if(m_byAttackTarget == GetUnitIdx(unit) && unit.m_HeadInfo != null)
        {
            m_byAttackTarget = 0xff;
			UnselectAttackTarget();
		}

        // A reservation is dropped when its actor is the dead ally, or when its only target is
        // this unit and SkillSys no longer accepts it as a target. Reservations with several
        // targets are left alone.
        if (unit.UnitType == eUnitType.Ally && m_SkillReserve.actor == unit && unit.m_HeadInfo != null)
        {
            ReleaseSkillReserve();
            UnselectSkillTarget();
		}

        if (m_SkillReserve.targetList.Count == 1 && m_SkillReserve.targetList[0] == unit && !SkillSys.IsValidSkillTarget(m_SkillReserve.actor, unit, m_SkillReserve.skillTbl) && unit.m_HeadInfo != null)
        {
            ReleaseSkillReserve();
            UnselectSkillTarget();
		}

        if (unit.m_HeadInfo != null)
        {
            unit.m_HeadInfo.Show(false);
        }

        // eHighlight.CNT marks that no highlight is running. The End phase sets it back, so a
        // highlight centred on this unit is finished early.
        if (m_eHighlight != eHighlight.CNT && m_HighlightUnit == unit)
        {
            ProcHighlight(eHighlight.End);
        }

        if (m_SelectUnit == unit)
        {
            m_SelectUnit = null;
        }

        unit.Active_Select(false);
    }

    /// <summary>
    /// Leaves a battle: clears party friends, puts time scale back to 1 and resets the actor
    /// camera, then routes by stage type. Almost every branch calls RewardSys.End before changing
    /// state, UI or scene.
    /// </summary>
    public static void ProcEndBattle(bool bLeave = false)
    {
        Party.InitPartyFriend();

        Time.timeScale = 1f;

        InitActorCamera();

        switch (m_Stage.tbl.StageType)
        {
            case eStageType.Tutorial:
                RewardSys.End();
			    CpCmd.Cmd_ToLobby();
                break;
            case eStageType.Raid:
                RewardSys.End();
                ProcChangeState(eState.End);
			    CpCmd.Cmd_ToLobby();
                break;
            case eStageType.RealTimeRaid:
                RewardSys.End();
                ProcChangeState(eState.End);
				CpCmd.Cmd_ToLobby();
                break;
            case eStageType.Normal:
                // For a normal stage left outside the Reward and Battle states, the player goes
                // straight back to the area. The early return skips RewardSys.End and
                // BattleRoomClear.
                if (m_eState != eState.Reward && m_eState != eState.Battle)
                {
					CpCmd.Cmd_ToArea(m_Stage.tbl.Code, 0);
                    return;
                }
				if (m_Result.byWin == 1)
				{
					int nStepCnt = m_Stage.tbl.nStepCnt;
					if (m_Stage.tbl.StageType == eStageType.HallOfHeroes)
					{
						nStepCnt = 1;
					}
					// A win returns to the area, with mission clear, only once CurProcCnt has
					// reached the stage's step count. An earlier win goes to the lobby.
					if (m_Stage.CurProcCnt == nStepCnt && m_Stage.tbl.StageType != eStageType.Raid)
					{
                        RewardSys.End();
                        ProcMissionClear();
						CpCmd.Cmd_ToArea(m_Stage.tbl.Code, 0);
					}
					else
					{
                        RewardSys.End();
						CpCmd.Cmd_ToLobby();
					}
                    BattleRoomClear();
                }
                else
                {
					RewardSys.End();

					// After a loss in a battle room (serial not 0), the player returns to the area
					// only if that room is still listed with byState below 1 or above 3.
					// Otherwise, or without a room, the player goes to the lobby.
					if (m_RoomSerial != 0L)
					{
						bool bRoom = false;
						for (int i = 0; i < User.BattleRoomList.Count; i++)
						{
							if (User.BattleRoomList[i].m_BattleRoomData.RoomSerial == m_RoomSerial && (User.BattleRoomList[i].m_BattleRoomData.byState < 1 || User.BattleRoomList[i].m_BattleRoomData.byState > 3))
							{
								bRoom = true;
								break;
							}
						}
						if (bRoom)
						{
							CpCmd.Cmd_ToArea(m_Stage.tbl.Code, 0);
						}
						else
						{
							CpCmd.Cmd_ToLobby();
						}
                    }
					else
					{
						CpCmd.Cmd_ToLobby();
					}
                }
            	break;
            case eStageType.TrialTower:
                RewardSys.End();
                UIMgr.Show(eUI.TrialTower);
            	break;
            case eStageType.EventDungeon:
                RewardSys.End();
                UIMgr.Show(eUI.EventDungeon);
            	break;
            case eStageType.Labyrinth:
                RewardSys.End();
                UIMgr.Show(eUI.Labyrinth);
            	break;
            case eStageType.BattleArena:
				// An arena run ends on a loss, on its last step, or when bLeave is set. Otherwise
				// it goes back to Explore with the team reset for the next fight, and the battle
				// room is cleared either way.
				if (m_Result.byWin == 0 || m_Stage.CurProcCnt == m_Stage.tbl.nStepCnt || bLeave)
				{
                    RewardSys.End();
                    ProcChangeState(eState.End);
                    UIMgr.Show(eUI.BattleArena);
				}
				else
				{
					RewardSys.End();
                    ProcChangeState(eState.Explore);
                    ProcResetMyTeam();
				}
                BattleRoomClear();
				break;
            case eStageType.DefenseDungeon:
                RewardSys.End();
                UIMgr.Show(eUI.DefenseDungeon);
            	break;
            case eStageType.Wanted:
                RewardSys.End();
                UIMgr.Show(eUI.Wanted);
            	break;
            case eStageType.GuildWar:
                RewardSys.End();
                Guild.SendGuild_WarBattleRoomData();
            	break;
            case eStageType.EndlessDungeon:
                RewardSys.End();
                UIMgr.Show(eUI.EndlessDungeon);
            	break;
            case eStageType.HallOfHeroes:
                RewardSys.End();
                BattleRoomClear();
                UIMgr.Show(eUI.BattleRecord);
                break;
            case eStageType.GuildRaid:
                RewardSys.End();
                BattleRoomClear();
                UIMgr.Show(eUI.Guild);
                break;
            default:
                // Any other stage type clears the mission and continues exploring only on the
                // final step with the boss cleared. A plain win returns to Explore, and a loss
                // changes to the lobby scene on the World UI.
                if (m_Stage.CurProcCnt == m_Stage.tbl.nStepCnt && m_Stage.BossClear == 1 && m_Stage.tbl.StageType != eStageType.Raid)
                {
                    RewardSys.End();
                    ProcMissionClear();
                    ProcExplorer();
                }
                else if (m_Result.byWin == 1)
                {
                    RewardSys.End();
                    ProcChangeState(eState.Explore);
                }
                else
                {
                    RewardSys.End();
                    SceneMgr.ChangeScene(eScene.Lobby, eUI.World, false, 0);
                }
                break;
        }
    }

    /// <summary>
    /// Handles the server reply to a defeat guide request and shows the outcome through the reward
    /// UI or a message box.
    /// </summary>
    public static void RecvDefeatGuideRewardRes(ref DEFEATGUIDE_RES_S_TO_C recv)
    {
        CpDebug.Log("AreaMap::RecvDefeatGuideRewardRes" + recv.nResult.ToString());
        NET_RESULT nNetResult = (NET_RESULT)recv.nResult;
        switch (nNetResult)
        {
            case NET_RESULT.RES_SUCCESS:
            {
                // All six reward slots are reset, then only the first three are filled from
                // aGacha. Each of those three is also added to the user's rewards before the
                // reward panel and user tray are refreshed.
                for (int i = 0; i < 6; i++)
                {
                    RewardSys.m_aReward[i].Init();
                }
                for (int i = 0; i < 3; i++)
                {
                    User.AddReward(new REWARD(recv.aGacha[i]));
                    RewardSys.m_aReward[i] = new REWARD(recv.aGacha[i]);
                }
                if (CpUI_Reward.m_This != null)
                {
                    CpUI_Reward.m_This.UpdateUI_DefeatGuide();
                }
                CpUI_TrayUserInfo.UpdateUI_UserInfo();
                break;
            }
            case NET_RESULT.RES_ALREADY_RECEIVED_REWARD:
                MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MSG_NOMOREGIFT00"));
                break;
            // Any result code other than success or already-received opens a developer message
            // box.
            default:
                MsgBox.Open(eMsgBoxType.Dev, "RecvReceiveRaidRewardRes", "[BUG]");
                break;
        }
    }

    /// <summary>
    /// Only values 0, 3, 6 and 7 send a request to the server. Any other value just refreshes the
    /// defeat guide panel, which needs CpUI_Reward.m_This to be set.
    /// </summary>
    public static void SendDefeatGuideReq(int nValue)
    {
        if (nValue != 0 && nValue != 3 && nValue != 6 && nValue != 7)
        {
            CpUI_Reward.m_This.UpdateUI_DefeatGuide();
            return;
        }
        DEFEATGUIDE_REQ_C_TO_S send = new DEFEATGUIDE_REQ_C_TO_S(true);
        send.nDefeatType = (int)nValue;
        Net.Send(LINE.GAME, MSGT.BATTLE, (int)MSGT_BATTLE._DEFEATGUIDE_REQ_C_TO_S, send);
    }

    /// <summary>
    /// Ends the reward screen, then opens the screen mapped to m_eDefeat[nValue]. A defeat kind
    /// without a case leaves only the reward screen closed.
    /// </summary>
    public static void MoveToUI(int nValue)
    {
        RewardSys.End();
        switch (CpUI_Reward.m_eDefeat[nValue])
        {
            case eDefeat.eUnitUpgrade:
                CpCmd.Cmd_OpenUnitUpgrade(0);
                break;
            case eDefeat.eEquipItem:
                CpCmd.Cmd_OpenInven_Item(0);
                break;
            case eDefeat.eChageEquipItem:
                CpCmd.Cmd_OpenInven_Item(0);
                break;
            case eDefeat.eSkillUpgrade:
                {
                    // The unit inventory is sorted by party, high first, before index 0 is read.
                    // That makes the profile open on whichever unit the sort puts first, and only
                    // if that unit is valid.
                    InvenSort.m_Sort_Unit = eSortUnit.Party;
                    InvenSort.m_Sort_Unit_HighLow = eHighLow.High;
                    InvenSort.Sort(eInven.eUnit);

                    UnitProfile.m_UnitInfo = User.GetUnitAt(0);
                    if (UnitProfile.m_UnitInfo != null && UnitProfile.m_UnitInfo.IsValid())
                    {
                        UIMgr.Show(eUI.UnitProfile);
                    }
                }
                break;
            case eDefeat.eQuestReward:
                CpCmd.Cmd_QU_OpenQuest(0);
                break;
            case eDefeat.eReceiveGift:
                CpCmd.Cmd_GN_Open(0);
                break;
            case eDefeat.eFirstDefeat:
            case eDefeat.eNothing:
                CpCmd.Cmd_OpenInven_Item(0);
                break;
        }
    }

    /// <summary>
    /// Runs the skill highlight as a small state machine: Start sets up visuals and either advances
    /// itself or waits for a cut-in, Step_1 and Step_2 move the camera, and End restores the scene
    /// and sends any team bonus skill. Raid stage types never highlight.
    /// </summary>
    public static void ProcHighlight(eHighlight highlight, CUnit attacker = null, eHighlightType type = eHighlightType.Solo, byte bySkillIdx = 0xff)
    {
        if (m_Stage.tbl.StageType == eStageType.Raid || m_Stage.tbl.StageType == eStageType.RealTimeRaid)
        {
            return;
        }

        // A request with the type whose value is zero is ignored while any other type, other than
        // CNT, is running. This keeps it from interrupting a highlight already in progress.
        if (type == 0 && m_eHighlightType != 0 && m_eHighlightType != eHighlightType.CNT)
        {
            return;
        }

        // Repeating the current phase with the same type does nothing. That guard still lets Start
        // call this method again for Step_1, because the phase differs.
        if(m_eHighlight == highlight && m_eHighlightType == type)
        {
            return;
        }

        m_eHighlight = highlight;
        switch (highlight)
        {
            case eHighlight.Start:
                m_HighlightUnit = attacker;
                m_byHighlightSkillIdx = bySkillIdx;
                m_eHighlightType = type;
                switch (m_eHighlightType)
                {
                    case eHighlightType.NormalSolo:
                        if (m_HighlightUnit != null)
                        {
                            // All units are paused, and the self-illumination shader is looked up
                            // once and cached on CUnit for later calls.
                            AllUnitPause(true, 0.3f);
                            EffectMgr.CreateEffect("Effect_Casting_Default", m_HighlightUnit);
                            if (CUnit.m_SelfIlluminShader == null)
                            {
                                CUnit.m_SelfIlluminShader = Shader.Find("Custom/SelfIllumin");
                            }
                            if (CUnit.m_SelfIlluminShader != null)
                            {
                                m_HighlightUnit.ApplyShader(CUnit.m_SelfIlluminShader, new Color(0.7f, 0.7f, 0.7f));

                                // In Labyrinth and Hall of Heroes only ally targets are lit. Every
                                // other stage lights all of the attacker's temporary targets.
                                if (m_Stage.tbl.StageType == eStageType.Labyrinth || m_Stage.tbl.StageType == eStageType.HallOfHeroes)
                                {
                                    for (int i = 0; i < m_HighlightUnit.m_aTempActTarget.Count; i++)
                                    {
                                        if (m_HighlightUnit.m_aTempActTarget[i].UnitType == eUnitType.Ally)
                                        {
                                            m_HighlightUnit.m_aTempActTarget[i].ApplyShader(CUnit.m_SelfIlluminShader, new Color(0.7f, 0.7f, 0.7f));
                                        }
                                    }
                                }
                                else
                                {
                                    for (int i = 0; i < m_HighlightUnit.m_aTempActTarget.Count; i++)
                                    {
                                        m_HighlightUnit.m_aTempActTarget[i].ApplyShader(CUnit.m_SelfIlluminShader, new Color(0.7f, 0.7f, 0.7f));
                                    }
                                }
                            }

                            CUnit unit;
                            int nCnt = UnitMgr.GetUnitCnt();
                            for (int i = 0; i < nCnt; i++)
                            {
                                unit = UnitMgr.GetUnitAt(i);
                                // Units that are neither the attacker nor its targets lose head
                                // info and move to layer 0. Unlike the ally and enemy loops below,
                                // this loop does not check bValid.
                                if (unit != null && unit != m_HighlightUnit && !m_HighlightUnit.IsTargetUnit(unit))
                                {
                                    unit.m_HeadInfo.Show(false);
                                    if (unit.gameObject != null)
                                    {
                                        Utility.SetLayer(unit.gameObject, 0, true);
                                    }
                                }
                            }

                            // Removing the lightmaps and lowering ambient light darkens the scene
                            // around the lit units, and 0.7 slows the game speed until End puts it
                            // back to 1.
                            LightmapSettings.lightmaps = null;
                            RenderSettings.ambientLight = new Color(0.3f, 0.3f, 0.3f);
                            m_fHighlightSpeed = 0.7f;
                            ApplyGameSpeed();
                        }
                        break;
                    case eHighlightType.Solo:
                    case eHighlightType.Team_2:
                    case eHighlightType.Team_3:
                    case eHighlightType.Team_4:
                    case eHighlightType.Team_5:
                    default:
                        // Only a Solo highlight fades bystanders, to alpha 0.15, and only when the
                        // transparent shader exists. In Hall of Heroes, enemies are never faded.
                        if(m_eHighlightType == eHighlightType.Solo && m_HighlightUnit != null && CUnit.m_TransparentShader != null)
                        {
                            CUnit unit;
                            int nCnt = UnitMgr.GetAllyCnt();
                            for (int i = 0; i < nCnt; i++)
                            {
                                unit = UnitMgr.GetAllyAt(i);
                                if (unit != null && unit != m_HighlightUnit && !m_HighlightUnit.IsTargetUnit(unit) && unit.gameObject != null)
                                {
                                    unit.ApplyShader(CUnit.m_TransparentShader, 0.15f);
                                }
                            }

                            nCnt = UnitMgr.GetEnemyCnt();
                            for (int i = 0; i < nCnt; i++)
                            {
                                unit = UnitMgr.GetEnemyAt(i);
                                if (m_Stage.tbl.StageType != eStageType.HallOfHeroes && unit != null && unit != m_HighlightUnit && !m_HighlightUnit.IsTargetUnit(unit) && unit.gameObject != null)
                                {
                                    unit.ApplyShader(CUnit.m_TransparentShader, 0.15f);
                                }
                            }
                        }
                        // The highlight backdrop is moved to the negative of the current explore
                        // distance along x, and the normal map sectors are hidden while it is
                        // shown.
                        if (m_HighlightMap != null)
                        {
                            m_HighlightMap.SetActive(true);
                            Vector3 tmpPos = m_HighlightMap.transform.position;
                            tmpPos.x = -m_fCurExploreDist;
                            m_HighlightMap.transform.position = tmpPos;
                        }
                        for (int i = 0; i < m_MapSector.Count; i++)
                        {
                            m_MapSector[i].gameObject.SetActive(false);
                        }
                        ShowHeadInfo_AllUnit(false, false, false, true);
                        m_ActorCamera.ctrl.ProcHighlightMove(eHighlight.Start);
                        break;
                }
                switch (m_eHighlightType)
                {
                    // NormalSolo advances to Step_1 at once. An ally Solo, and every team type,
                    // advances only when CpUI_SkillHighlight.Play returns false, so a cut-in that
                    // does play must move the highlight on later.
                    case eHighlightType.NormalSolo:
                        if (m_HighlightUnit != null)
                        {
                            ProcHighlight(eHighlight.Step_1);
                        }
                        break;
                    case eHighlightType.Solo:
                        if (m_HighlightUnit != null)
                        {
                            if (m_HighlightUnit.UnitType == eUnitType.Ally)
                            {
                                if (!CpUI_SkillHighlight.Play(m_HighlightUnit.Tbl))
                                {
                                    ProcHighlight(eHighlight.Step_1);
                                }
                            }
                            else
                            {
                                ProcHighlight(eHighlight.Step_1);
                            }
                        }
                        break;
                    case eHighlightType.Team_2:
                    case eHighlightType.Team_3:
                    case eHighlightType.Team_4:
                    case eHighlightType.Team_5:
                        if (!CpUI_SkillHighlight.Play(null))
                        {
                            ProcHighlight(eHighlight.Step_1);
                        }
                        break;
                }
                break;
            case eHighlight.Step_1:
                if (m_eHighlightType == 0)
                {
                    break;
                }
                m_ActorCamera.ctrl.ProcHighlightMove(eHighlight.Step_1);
                break;
            case eHighlight.Step_2:
                // Step_2 with the zero-value type goes straight to End, which skips the camera
                // move.
                if (m_eHighlightType == 0)
                {
                    ProcHighlight(eHighlight.End);
                }
                else
                {
                    m_ActorCamera.ctrl.ProcHighlightMove(eHighlight.Step_2);
                }
                break;
            case eHighlight.End:
                // End puts back the saved lightmaps, ambient light and unit shaders, and shows the
                // map sectors and head info again. Skill reservation marks are then redrawn for
                // the phase they were in.
                LightmapSettings.lightmaps = m_aSceneLightmapData;
                RenderSettings.ambientLight = m_SceneAmbientLight;
                ApplyUnitShader_AllUnit();
                if (m_HighlightMap != null)
                {
                    m_HighlightMap.SetActive(false);
                }
                for (int i = 0; i < m_MapSector.Count; i++)
                {
                    m_MapSector[i].gameObject.SetActive(true);
                }
                ShowHeadInfo_AllUnit(true, true);
                if (m_SkillReserve.IsValid())
                {
                    if (!m_SkillReserve.bReserveComplete)
                    {
                        UpdateHeadInfo_SkillReserveStart();
                    }
                    else
                    {
                        UpdateHeadInfo_SkillReserveComplete();
                    }
                }
                if (m_ActorCamera != null && m_ActorCamera.ctrl != null)
                {
                    m_ActorCamera.ctrl.ProcHighlightMove(eHighlight.End);
                }
                m_fHighlightSpeed = 1f;
                ApplyGameSpeed();
                m_HighlightUnit = null;
                m_byHighlightSkillIdx = 0xff;
                m_HighlightPos = Vector3.zero;
                // Setting CNT marks that no highlight is running. m_eHighlightType keeps its value
                // until the end of this case, because the bonus skill lookup below reads it.
                m_eHighlight = eHighlight.CNT;

                CSkillData skillTbl = null;
                // Team_2 to Team_5 each map to their own SPBonus skill. Any other type leaves
                // skillTbl null, and the hit is still sent with a null skill.
                switch (m_eHighlightType)
                {
                    case eHighlightType.Team_2:
                        skillTbl = SkillTbl.GetData("SPBonus00");
                        break;
                    case eHighlightType.Team_3:
                        skillTbl = SkillTbl.GetData("SPBonus01");
                        break;
                    case eHighlightType.Team_4:
                        skillTbl = SkillTbl.GetData("SPBonus02");
                        break;
                    case eHighlightType.Team_5:
                        skillTbl = SkillTbl.GetData("SPBonus03");
                        break;
                }

                List<CUnit> aTarget = new List<CUnit>();

                {
                    CUnit unit;
                    int nCnt = UnitMgr.GetAllyCnt();
                    // The targets are the valid allies with health above zero, so dead allies
                    // never receive the bonus.
                    for (int i = 0; i < nCnt; i++)
                    {
                        unit = UnitMgr.GetAllyAt(i);
                        if (unit == null || !unit.bValid)
                        {
                            continue;
                        }
                        if (unit.m_nCurHealth <= 0)
                        {
                            continue;
                        }
                        aTarget.Add(unit);
                    }
                }

                CUnit.ProcSendActSkillHit(null, aTarget, 0xff, skillTbl, 1);

                m_eHighlightType = eHighlightType.CNT;
                break;
        }
    }

    /// <summary>
    /// Resets the stage step counter, unlocks the area whose code matches this stage if the stage
    /// is the current area's clear mission, then recomputes every area's unlock state and saves the
    /// areas.
    /// </summary>
    public static void ProcMissionClear()
    {
        m_Stage.CurProcCnt = 0;
        if (User.CurArea.tbl.ClearMission == m_Stage.code) {
            for (int i = 0; i < User.aArea.Count; i++)
            {
                if (User.aArea[i].tbl.Code == m_Stage.code)
                {
                    // The area is unlocked along with its first stage. The first stage is what
                    // keeps the area unlocked through the recomputation below.
                    User.aArea[i].bUnlock = true;
                    if (User.aArea[i].aStage.Count > 0)
                    {
                        User.aArea[i].aStage[0].bUnlock = true;
                    }
                    break;
                }
            }
        }

        // Each area's flag is rebuilt from its stages: an area is unlocked only if at least one of
        // its stages is. An area with no stages always ends up locked.
        for (int i = 0; i < User.aArea.Count; i++)
        {
            User.aArea[i].bUnlock = false;
            for (int j = 0; j < User.aArea[i].aStage.Count; j++)
            {
                if (User.aArea[i].aStage[j].bUnlock)
                {
                    User.aArea[i].bUnlock = true;
                    break;
                }
            }
		}

        DB.Save_Area();
    }

    /// <summary>
    /// Treats the map sectors as a ring, moving the one behind the current sector to the current
    /// sector's trigger so the map keeps extending. With 3 sectors and current index 0, sector 2 is
    /// moved to sector 0's trigger and the index becomes 1; from index 2 it wraps back to 0.
    /// </summary>
    public static void ProcNextMapSector()
    {
        // A ring needs at least two sectors, because with one the sector being moved would be the
        // current one.
        if (m_MapSector.Count < 2)
        {
            CpDebug.Log("오류");
            return;
        }

        // An index outside the sector list leaves everything unchanged.
        if (m_nCurMapSector < 0 || m_nCurMapSector >= m_MapSector.Count)
        {
            return;
        }

        int nPrevIdx = m_nCurMapSector - 1;
        if (nPrevIdx < 0)
        {
            nPrevIdx = m_MapSector.Count - 1;
        }

        m_MapSector[nPrevIdx].gameObject.transform.position = m_MapSector[m_nCurMapSector].trigger.transform.position;
        m_nCurMapSector++;
        if (m_nCurMapSector >= m_MapSector.Count)
        {
            m_nCurMapSector = 0;
        }
    }

    /// <summary>
    /// Raid stages only: animates the actor camera to a fixed takedown pose. Every other stage type
    /// leaves the camera unchanged.
    /// </summary>
    public static void ProcAnimateCamera_Takedown()
    {
        if (m_Stage.tbl.StageType != eStageType.Raid)
        {
            return;
        }
        m_ActorCamera.ctrl.Animate(new Vector3(3.2f, 4.2f, 8.4f), Quaternion.Euler(new Vector3(15.4f, 216.4f, 357.4f)), 50f, 5f, 1f, 5f);
    }

    /// <summary>
    /// Raid stages only: animates the camera to a fixed takeoff pose, with the same trailing
    /// arguments as the takedown move but a different position, rotation and third argument.
    /// </summary>
    public static void ProcAnimateCamera_Takeoff()
    {
        if (m_Stage.tbl.StageType != eStageType.Raid)
        {
            return;
        }
        m_ActorCamera.ctrl.Animate(new Vector3(6.5f, 2.2f, 3.4f), Quaternion.Euler(new Vector3(352.8f, 253.7f, 0.8f)), 70f, 5f, 1f, 5f);
    }
};

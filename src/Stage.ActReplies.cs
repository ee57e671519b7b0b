/*
 * Applies server replies for stage exploration and battle actions to the client's static stage
 * state, units and UI. RecvExploreEventRes stores the explore result in m_ExploreRes, refreshes
 * the party and mob spawn data, and then calls ProcExploreEvent, which turns the result code into
 * a stage-state change and reward popups. The attack, skill and skill-list handlers resolve units
 * by index, record the current attacker, and pass the hit on to the unit code. The buff add and
 * remove handlers build or drop a CBuff on the target, refresh its abilities and head UI, and
 * interrupt animations or chain follow-up skills.
 */
using UnityEngine;
using NETWORK.Protocol;

public partial class Stage
{
    public static bool RecvExploreEventRes(ref EXPLORE_EVENT_RES_S_TO_C recv)
    {
        // The wait flag is cleared before the null check, so a reply that arrives after the stage
        // is gone still releases the wait.
        Stage.m_bWaitRecvStartExploreRes = false;
        if (Stage.m_Stage == null)
            return false;
        Stage.m_Stage.CurProcCnt = recv.byProcCnt;

        // The user's SP is overwritten with the value reported in the reply.
        User.data.nSp = recv.nCostSp;
        if (Stage.m_Stage.tbl.nStepCnt > 0)
            CpUI_Battle.ProcUpdateStageStep(1.5f);
      
        // Picks the battle room whose serial matches the reply. If no room in User.BattleRoomList
        // matches, m_BattleRoom stays null.
        m_RoomSerial = recv.RoomSerial;
        m_BattleRoom = null;

        for (int ih = 0; ih < User.BattleRoomList.Count; ++ih)
        {
            if (User.BattleRoomList[ih].m_BattleRoomData.RoomSerial == m_RoomSerial)
            {
                m_BattleRoom = User.BattleRoomList[ih];
                break;
            }
        }

        // The result is stored, not applied here. ProcExploreEvent reads it right after the party
        // and mob data below are refreshed.
        m_ExploreRes.Init();
        m_ExploreRes.bValid = true;
        m_ExploreRes.nResult = recv.nResult;
        // The same aValue slots feed several reward pairs. ProcExploreEvent reads only the pair
        // that matches the event, such as nRewardSp and nSp for an Sp event.
        m_ExploreRes.nRewardSp = recv.aValue[0];
        m_ExploreRes.nSp = recv.aValue[1];
        m_ExploreRes.nRewardAp = recv.aValue[0];
        m_ExploreRes.nAp = recv.aValue[1];
        m_ExploreRes.nRewardMoney = recv.aValue[0];
        m_ExploreRes.nMoney = recv.aValue[1];
        m_ExploreRes.nRewardExp = recv.aValue[2];
        m_ExploreRes.nExp = recv.aValue[3];
        m_ExploreRes.byLvUp = recv.byLvUp;

        if (Stage.m_Stage.tbl.StageType != eStageType.RealTimeRaid)
        {
            // Real-time raids skip this party refresh. Otherwise all six party positions are
            // checked, and empty ones are skipped.
            for (var i = 0; i < 6; i++)
            {
                if (UnitMgr.GetAlly((ePartyPos)i) == null) continue;

                // nSpecial is saved here and written back after UpdateData, so the server's unit
                // data does not replace the client's current value.
                int nSpecial = UnitMgr.GetAlly((ePartyPos)i).Info.data.nSpecial;

                UnitMgr.GetAlly((ePartyPos)i).Info.UpdateItemData(new UNIT_ITEM_DATA(recv.aAllyInfo[i].item));
                UnitMgr.GetAlly((ePartyPos)i).Info.UpdateCardData(new UNIT_ITEM_DATA(recv.aAllyInfo[i].item));
                UnitMgr.GetAlly((ePartyPos)i).Info.UpdateData(new UNIT_DATA(recv.aAllyInfo[i].unit), false);
                UnitMgr.GetAlly((ePartyPos)i).UpdateAbility();
                // Ability is recomputed and then overwritten with the server's array, so the
                // server's ability values are the ones that stay.
                UnitMgr.GetAlly((ePartyPos)i).Ability = recv.aAllyInfo[i].aAbility;
                UnitMgr.GetAlly((ePartyPos)i).Info.data.nSpecial = nSpecial;
            }
        }
        // Stores all six mob spawn entries whatever the event is, so any battle started by
        // ProcExploreEvent sees the new spawn data.
        for (int i = 0; i < 6; ++i)
        {
            m_aMobGenInfo[i] = new MOB_GEN_INFO(recv.aMobGenInfo[i]);
        }

        ProcExploreEvent();
    
        bool bMove = true;
        // These stage types keep the party in place. For them the camera and move sequence below
        // is skipped, and the explore distance does not grow.
        switch (m_Stage.tbl.StageType)
        {
            case eStageType.Raid:
            case eStageType.BattleArena:
            case eStageType.GuildRaid:
            case eStageType.Tutorial:
            case eStageType.GuildWar:
            case eStageType.DefenseDungeon:
            case eStageType.RealTimeRaid:
                {
                    bMove = false;
                }
                break;
            default:
                break;
        }

        m_bExplore = true;
     
        // The stage's area buff is sent while the explore distance is still zero. On moving stages
        // the distance becomes 10 after the first step, so later events skip this.
        if (m_fCurExploreDist == 0 && m_Stage.tbl.areaBuffCode != string.Empty)
        {
            CSkillData tbl = SkillTbl.GetData(m_Stage.tbl.areaBuffCode);
            if (tbl != null)
            {
                CUnit unit;
                int cnt = UnitMgr.GetAllyCnt();
                for (int i = 0; i < cnt; ++i)
                {
                    unit = UnitMgr.GetAllyAt(i);
                    // Units that are missing, invalid or at zero health get no area buff.
                    if (unit == null || !unit.bValid || unit.m_nCurHealth <= 0) continue;
                    // With apply type 1, allies whose attribute matches the stage attribute are
                    // left out.
                    if (m_Stage.tbl.nBuffApplyType == 1 && unit.Info.attribute == m_Stage.tbl.attribute) continue;
                    // The buff is sent as a skill hit from the unit to itself, with 255 in the
                    // byte argument and 1 as the final argument.
                    CUnit.ProcSendActSkillHit(unit, unit, (byte)255, tbl, 1);
                }
            }
        }

        if (bMove)
        {
            ChangeToExploreCamera();
            // Each moving step adds 10 to the explore distance. That is what turns off the
            // first-step area buff above.
            m_fCurExploreDist += 10;
            switch (m_Stage.tbl.StageType)
            {
                case eStageType.EndlessDungeon:
                    m_ActorCamera.ctrl.MoveToPos(GetCamPos(eBattleCameraStyle.EndlessDungeon_Explore), 5);
                    break;
                case eStageType.TrialTower:
                    m_ActorCamera.ctrl.MoveToPos(GetCamPos(eBattleCameraStyle.TrialTower_Start), 5);
                    break;
                default:
                    m_ActorCamera.ctrl.MoveToPos(GetCamPos(), 5);
                    break;
            }

            SoundMgr.PlayUIEffectSound("move");

            CUnit unit;
            int cnt = UnitMgr.GetAllyCnt();
            for (int i = 0; i < cnt; i++)
            {
                unit = UnitMgr.GetAllyAt(i);
                // Dead allies stay where they are. Every other ally runs to its battle position
                // for its unit type and party slot.
                if (unit == null || unit.UnitState == eUnitState.Die) continue;

                unit.ActCtrl.MoveToPos(GetBattlePos(unit.UnitType, unit.m_ePartyPos), 5, 0.0f, CpActCtrl.eMoveStyle.AttackToTarget, false);
                // The run effect is only turned on at graphic type 0 or lower.
                if (unit.m_RunEffect != null && Option.GetGraphicType() < 1)
                    CpTweenCmd.Active(unit.gameObject, unit.m_RunEffect, true);
            }
        }

        return true;
    }

    public static void ProcExploreEvent()
    {
        // Returns at once unless RecvExploreEventRes has marked the stored result valid.
        if (m_ExploreRes.bValid == false) return;

        eExploreEvent eEvent = (eExploreEvent)m_ExploreRes.nResult;
        switch (eEvent)
        {
            case eExploreEvent.Mob_0: 
            case eExploreEvent.Mob_1:
            case eExploreEvent.Mob_2: 
            case eExploreEvent.Mob_3:
                {
                    // Mob_0 to Mob_3 set mob index 0 to 3, and the enemy appears 0.5 seconds
                    // later.
                    if (eEvent == eExploreEvent.Mob_0) m_nMobIdx = 0;
                    else if (eEvent == eExploreEvent.Mob_1) m_nMobIdx = 1;
                    else if (eEvent == eExploreEvent.Mob_2) m_nMobIdx = 2;
                    else if (eEvent == eExploreEvent.Mob_3) m_nMobIdx = 3;

                    m_EnemyMeetDelay = Time.time + 0.5f;

                    // Endless dungeons wait one second before the next step. Other stage types
                    // allow it at once.
                    if (m_Stage.tbl.StageType == eStageType.EndlessDungeon)
                    {
                        m_fStepDelay = Time.time + 1.0f;
                    }
                    else
                    {
                        m_fStepDelay = Time.time;
                    }
                    
                    ProcChangeState(eState.Prologue); 
                }
                break;

            case eExploreEvent.Boss:
                {
                    // A boss reuses mob index 3 and waits 2 seconds before the enemy meeting,
                    // longer than a normal mob.
                    m_nMobIdx = 3;
                    m_EnemyMeetDelay = Time.time + 2.0f;
                    
                    ProcChangeState(Stage.eState.Prologue);
                }
                break;

            case eExploreEvent.Sp:
                {
                    // The popup gets the reward amount, and the user's SP is set to the new total
                    // from the reply.
                    CpUI_ExploreEvent_AddSpApExpLvUp.nTargetSp = m_ExploreRes.nRewardSp;
                    CpUI_ExploreEvent_AddSpApExpLvUp.Show(true, CpUI_ExploreEvent_AddSpApExpLvUp.eType.Sp, false);

                    User.data.nSp = m_ExploreRes.nSp;

                    ProcChangeState(eState.Explore);
                }
                break;
            case eExploreEvent.Ap:
                {
                    CpUI_ExploreEvent_AddSpApExpLvUp.nTargetAp = m_ExploreRes.nRewardAp;
                    CpUI_ExploreEvent_AddSpApExpLvUp.Show(true, CpUI_ExploreEvent_AddSpApExpLvUp.eType.Ap, false);

                    User.data.nAp = m_ExploreRes.nAp;

                    ProcChangeState(eState.Explore);
                }
                break;
            case eExploreEvent.ExpGold:
                {
                    CpUI_ExploreEvent_AddSpApExpLvUp.nTargetMoney = m_ExploreRes.nRewardMoney;
                    CpUI_ExploreEvent_AddSpApExpLvUp.nTargetExp = m_ExploreRes.nRewardExp;

                    User.data.nMoney = m_ExploreRes.nMoney;
                    User.data.nExp = m_ExploreRes.nExp;

                    // The state changes to Explore before the popup is chosen. A level-up flag of
                    // exactly 1 shows the level-up popup, raises the user's level and refreshes
                    // the user info tray. Any other value shows the plain exp and gold popup.
                    ProcChangeState(eState.Explore);

                    if (m_ExploreRes.byLvUp == (byte)1)
                    {
                        CpUI_ExploreEvent_AddSpApExpLvUp.Show(true, CpUI_ExploreEvent_AddSpApExpLvUp.eType.ExpGoldLevelUp, false);
                        User.LevelUp();
                        CpUI_TrayUserInfo.UpdateUI_UserInfo();
                    }
                    else
                    {
                        CpUI_ExploreEvent_AddSpApExpLvUp.Show(true, CpUI_ExploreEvent_AddSpApExpLvUp.eType.ExpGold, false);
                    }
                }
                break;
            case eExploreEvent.StageClear:
                {
                    // Stage clear goes straight to the End state, with no popup.
                    ProcChangeState(eState.End);
                }
                break;

            case eExploreEvent.Arena: 
            case eExploreEvent.GuildWar:
                {
                    ProcChangeState(eState.Prologue);
                }
                break;

            case eExploreEvent.Wanted://기사단 원정대
                {
                    m_EnemyMeetDelay = Time.time + 0.5f;
                    ProcChangeState(eState.Prologue);
                }
                break;

            case eExploreEvent.RandomBoss://원정대 보스 전투
                {
                    m_EnemyMeetDelay = Time.time + 3.0f;
                    ProcChangeState(eState.Prologue);
                }
                break;
            case eExploreEvent.Raid://원정대
                {
                    m_EnemyMeetDelay = Time.time + 0.5f;
                    ProcChangeState(eState.Prologue);
                }
                break;

            // MeetFriend, and any result not listed here, changes no state.
            case eExploreEvent.MeetFriend:
                {
                    break;
                }
            default: break;
        }
    }

    public static void RecvActAttackRes(ref ACT_ATTACK_HIT_RES_S_TO_C recv)
    {
        CUnit actor = GetUnitByIdx(recv.byActorIdx);
        CUnit target = GetUnitByIdx(recv.DmgInfo.byTargetIdx);

        // Both the attacker and the target must resolve to units. Otherwise the whole reply is
        // dropped.
        if (actor == null || target == null) return;

        switch ((eActResult)recv.DmgInfo.byActionResult)
        {
            case eActResult.Success:
                {
                    // Only a Success result changes anything. It records the attacker and its
                    // target before the unit plays the hit and HitPostEvent runs.
                    Stage.m_CurAttacker = actor;
                    actor.m_ActTarget = target;

                    actor.RecvActAttack(ref recv);

                    HitPostEvent(actor, target, Stage.m_Stage.tbl.StageType, recv.DmgInfo.nDmg);
                }
                break;
            case eActResult.CantAttackFlyType:
                break;
            default: break;
        }
    }

    public static void RecvActSkillRes(ref ACT_SKILL_HIT_RES_S_TO_C recv)
    {
        CUnit actor = GetUnitByIdx(recv.byActorIdx);
        CUnit target = GetUnitByIdx(recv.DmgInfo.byTargetIdx);

        // Unlike the plain attack reply, this one goes on when the units are not found.
        // m_CurAttacker keeps its previous value if the actor index does not resolve.
        if (actor != null)
        {
            Stage.m_CurAttacker = actor;       
        }

        switch ((eActResult)recv.DmgInfo.byActionResult)
        {
            case eActResult.Success:
                {
                    CUnit.RecvActSkillHit(ref recv);

                    HitPostEvent(actor, target, Stage.m_Stage.tbl.StageType, recv.DmgInfo.nDmg);
                }
                break;
            case eActResult.CantAttackFlyType:
                break;
            default: break;
        }
    }

    public static void RecvActSkillListRes(ref ACT_SKILL_HIT_LIST_RES_S_TO_C recv)
    {
        // Both branches pass the list to the unit code. A resolved actor only adds the update of
        // m_CurAttacker.
        CUnit actor = GetUnitByIdx(recv.byActorIdx);
        if (actor == null)
        {
            CUnit.RecvActSkillHitList(ref recv);
        }
        else
        {
            Stage.m_CurAttacker = actor;

            CUnit.RecvActSkillHitList(ref recv);
        }
    }

    public static void RecvActBuffAddRes(ref ACT_BUFF_ADD_RES_S_TO_C recv)
    {
        // Resolves both units from the reply's indexes and forwards them. Callers that already
        // hold the units can call the other overload directly.
        RecvActBuffAddRes(ref recv, GetUnitByIdx(recv.byActorIdx), GetUnitByIdx(recv.byTargetIdx));
    }
    public static void RecvActBuffAddRes(ref ACT_BUFF_ADD_RES_S_TO_C recv, CUnit actor, CUnit target)
    {
        // Nothing happens without a target or a known skill table entry.
        if (target == null) return;

        CSkillData tbl = SkillTbl.GetData(recv.wSkillIdx);
        if (tbl == null) return;

        CBuff buff = new CBuff();
        buff.tbl = tbl;
        buff.attacker = actor;
        buff.target = target;
        buff.bySkillLv = recv.bySkillLv;
        buff.fEndTime = Time.time + recv.fTime;
        // Each of the three effect slots is copied from the skill table and scaled by the skill
        // level sent in the reply.
        for (int i = 0; i < 3; ++i)
        {
            switch (tbl.aContEffect[i].eEffect)
            {
                case eContEff.AbsorbDmgAD:
                case eContEff.AbsorbDmgAP:
                case eContEff.AbsorbDmg:
                    {
                        // An absorb shield with a known caster is sized from the caster's AD, or
                        // from AP when nAttackKind is not 0. Example: AD 100, fAddValue 10,
                        // fMultiValue 0.5, fIncrease 0.1 and level 3 give 10.3 and 0.8, so the
                        // final value is 100 + 10.3 + 80 = 190.3.
                        if (actor != null)
                        {
                            buff.aContEff[i] = tbl.aContEffect[i];

                            float addValue = 0.0f;
                            if (tbl.aContEffect[i].fAddValue > 0)
                            {
                                addValue = tbl.aContEffect[i].fAddValue + tbl.aContEffect[i].fIncrease * recv.bySkillLv;
                            }

                            float multipleVaule = 0.0f;
                            if (tbl.aContEffect[i].fMultiValue > 0)
                            {
                                multipleVaule = tbl.aContEffect[i].fMultiValue + tbl.aContEffect[i].fIncrease * recv.bySkillLv;
                            }

                            float fFinalAddValue = 0;
                            if (tbl.nAttackKind == 0)
                            {
                                // When the table's flat value is zero or less, only the ratio part
                                // counts, for example AD 100 × 0.8 = 80. If the ratio is also zero
                                // or less, the shield is 0.
                                if (tbl.aContEffect[i].fAddValue <= 0)
                                {
                                    fFinalAddValue = actor.Ability[(int)eAbility.AD] * multipleVaule;
                                }
                                else
                                {
                                    fFinalAddValue = actor.Ability[(int)eAbility.AD] + addValue + actor.Ability[(int)eAbility.AD] * multipleVaule;
                                }
                            }
                            else
                            {
                                if (tbl.aContEffect[i].fAddValue <= 0)
                                {
                                    fFinalAddValue = actor.Ability[(int)eAbility.AP] * multipleVaule;
                                }
                                else
                                {
                                    fFinalAddValue = actor.Ability[(int)eAbility.AP] + addValue + actor.Ability[(int)eAbility.AP] * multipleVaule;
                                }
                            }

                            buff.aContEff[i].fAddValue = fFinalAddValue;
                        }
                        else
                        {
                            // Without a caster, the table values are scaled like the default case
                            // below.
                            buff.aContEff[i] = tbl.aContEffect[i];
                            if (buff.aContEff[i].fAddValue != 0)
                            {
                                buff.aContEff[i].fAddValue += buff.aContEff[i].fIncrease * recv.bySkillLv;
                            }
                            if (buff.aContEff[i].fMultiValue != 0)
                            {
                                buff.aContEff[i].fMultiValue += buff.aContEff[i].fIncrease * recv.bySkillLv;
                            }
                        }
                    }
                    break;
                default:
                    {
                        buff.aContEff[i] = tbl.aContEffect[i];
                        // Only nonzero fields are scaled. Example: fAddValue 20, fIncrease 5 and
                        // level 2 give 30, and a zero fMultiValue stays zero.
                        if (buff.aContEff[i].fAddValue != 0)
                        {
                            buff.aContEff[i].fAddValue += buff.aContEff[i].fIncrease * recv.bySkillLv;
                        }
                        if (buff.aContEff[i].fMultiValue != 0)
                        {
                            buff.aContEff[i].fMultiValue += buff.aContEff[i].fIncrease * recv.bySkillLv;
                        }
                    }
                    break;
            }
        }
        // Immunities of the target are applied to the buff before it is added.
        CUnit.ApplyConEffImmune(target.Info, buff);
     
        // AddBuff can return null. In that case the UI, ability, health and animation updates
        // below are all skipped.
        buff = target.m_BuffCtrl.AddBuff(buff);
        if (buff != null)
        {
            target.m_HeadInfo.UpdateUI_BuffDebuff();
            target.m_HeadInfo.UpdateUI_BuffDebuffAlram(buff);

            target.UpdateAbility();

            //hp변화..
            for (int i = 0; i < 3; ++i)
            {
                eContEff checkValue = tbl.aContEffect[i].eEffect;
                switch (checkValue)
                {
                    case eContEff.Health_Max:
                        {
                            if (actor != null && target != null)
                            {
                                // A max-health buff also heals by the same amount, based on the
                                // table's base health for the target's level. Example: fHealth
                                // 1000, fHealthInc 50, level 10 give 1500, and fMultiValue 0.1
                                // with no flat value adds 150. Health is then capped at the new
                                // Health_Max.
                                float health = target.Tbl.fHealth + target.Tbl.fHealthInc * target.Info.data.byLevel;

                                float addValue = tbl.aContEffect[i].fAddValue + health * tbl.aContEffect[i].fMultiValue;

                                target.m_nCurHealth += (int)addValue;

                                if (target.m_nCurHealth > (int)target.Ability[(int)eAbility.Health_Max])
                                    target.m_nCurHealth = (int)target.Ability[(int)eAbility.Health_Max];
                            }
                        }
                        break;
                }
            }

            bool bStun = false;
            bool bImpotent = false;
            bool bFear = false;
            for (int i = 0; i < 3; ++i)
            {
                // Stun and Banish count as stun. Silence, Provoke and Daze block actions, and Fear
                // is tracked on its own.
                if (tbl.aContEffect[i].eEffect == eContEff.Stun ||
                    tbl.aContEffect[i].eEffect == eContEff.Banish)
                {
                    bStun = true;
                }

                if (tbl.aContEffect[i].eEffect == eContEff.Slience ||
                    tbl.aContEffect[i].eEffect == eContEff.Provoke ||
                    tbl.aContEffect[i].eEffect == eContEff.Daze)
                {
                    bImpotent = true;
                }

                if (tbl.aContEffect[i].eEffect == eContEff.Fear)
                {
                    bFear = true;
                }
            }

            // A living, stunned target goes to Idle unless it is playing its death animation, and
            // its current motion is broken.
            if (target.m_nCurHealth > 0 && bStun == true)
            {
                if (target.ActCtrl.CurAniType != eAniType.Die)
                {
                    target.ActCtrl.Action(eAniType.Idle, true);
                }
                target.ProcMotionBroken();
            }
            {
                // Without a stun, only a casting or skill animation is cut off by the blocking
                // effects or fear. Other animations go on.
                if (target.m_nCurHealth > 0 && bStun == false)
                {
                    if (bImpotent == true || bFear == true)
                    {
                        switch (target.ActCtrl.CurAniType)
                        {
                            case eAniType.Casting:
                            case eAniType.Skill_0:
                            case eAniType.Skill_1:
                            case eAniType.Skill_2:
                            case eAniType.Skill_3:
                            case eAniType.Skill_4:
                            case eAniType.Skill_5:
                            case eAniType.Skill_6:
                            {
                                target.ActCtrl.Action(eAniType.Idle, true);
                                target.ProcMotionBroken();
                            }
                            break;
                        }
   
                        if (bFear == true)
                        {
                            // Fear also clears the target's current action target.
                            target.m_ActTarget = null;
                        }
                    }
                }
            }            
        }
    }

    public static void RecvActBuffRemoveRes(ref ACT_BUFF_REMOVE_RES_S_TO_C recv)
    {
        RecvActBuffRemoveRes(ref recv, GetUnitByIdx(recv.byActorIdx), GetUnitByIdx(recv.byTargetIdx));
    }
    public static void RecvActBuffRemoveRes(ref ACT_BUFF_REMOVE_RES_S_TO_C recv, CUnit actor, CUnit target)
    {
        if (target == null) return;

        CSkillData tbl = SkillTbl.GetData(recv.wSkillIdx);
        if (tbl == null) return;

        // The head UI and abilities are refreshed even when RemoveBuff reports that nothing was
        // removed.
        bool bRemove = target.m_BuffCtrl.RemoveBuff(tbl);

        target.m_HeadInfo.UpdateUI_BuffDebuff();
        target.UpdateAbility();

        // An explosion removal fires each CallSkill action effect whose fFunc is 1. It looks up
        // the skill named in strFunction and skips any name the table does not know.
        if (recv.byExplosion == 1 && bRemove)
        {
            for (int i = 0; i < 3; ++i)
            {
                if (tbl.aActEffect[i].eEffect == eActEff.CallSkill && tbl.aActEffect[i].fFunc == 1f)
                {
                    CSkillData cs = SkillTbl.GetData(tbl.aActEffect[i].strFunction);
                    if (cs == null) continue;

                    CUnit.ProcSendActSkillHit(actor, target, (byte)255, cs, 1);
                }
            }
        }
    }

    public static void RecvActBossTakeoffRes(ref NETWORK.Protocol.ACT_BOSS_TAKEOFF_RES_S_TO_C recv)
    {
        // The takeoff is only played while a raid boss is set.
        if (Stage.RaidBoss != null)
        {
            Stage.RaidBoss.ProcAct_Takeoff();
        }
    }
}

/*
 * Applies the follow-up effects of a single combat result (a CActResult carrying actor, target,
 * skill table and damage info) after the hit itself is resolved. The static ProcActResult_*
 * handlers each check their own gate and then act. Those gates include whether the hit is the
 * first (byCurHit == 0) or the last (byCurHit == byHitCntMax - 1) of a multi-hit, the damage type,
 * and whether a continuous effect is active on actor or target. Effects include flinch, knockback,
 * airborne, camera shake, passive skills triggered by hits, kills and deaths, cooldown changes and
 * special gauge gain. Triggered skills run either through ProcSkillWithNoMotion or, when the unit
 * owns the matching animation, through m_ActReserve, SelectSkillTargets, ProcAct_Skill and
 * SetSkillCooltime. The instance methods ProcMotionBroken, SetSkillCooltime and ApplyDamage change
 * a unit's own state, and ApplyDamage runs the death sequence when health reaches zero.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using NETWORK.Protocol;
using NETWORK;

public partial class CUnit {

    #region Proc ActResult

    /// <summary>
    /// Chooses the target's hit reaction in priority order: airborne and knockback are checked
    /// first and only on the last hit of a multi-hit. The random flinch is rolled only when neither
    /// of them applied. A null result, a missing target or a target already at zero health returns
    /// before anything moves.
    /// </summary>
    public static void ProcActResult_Struck_KnockBack_AirBorne(CActResult actResult) {
        if (actResult == null || actResult.target == null || actResult.target.m_nCurHealth <= 0)
            return;

        // bStruck and bKnockBack record that a displacement effect fired, which suppresses the
        // flinch roll below. doStruck decides whether the single Struck action is played at the
        // end.
        bool bStruck = false;
        bool bKnockBack = false;

        bool doStruck = false;

        //AirBorn
        if (actResult.DmgInfo.byCurHit == actResult.DmgInfo.byHitCntMax - 1 && actResult.skillTbl != null && SkillSys.HaveActEff(actResult.skillTbl, eActEff.AirBorne)
            && !actResult.target.ContEffect[(int)eContEff.NotAirborne].IsActive()
            && !actResult.target.ContEffect[(int)eContEff.MezResist].IsActive()
            && actResult.DmgInfo.byDmgType != (byte)eDmgType.AbsoluteKill) {
            // Scans the three action-effect slots for the first AirBorne entry and passes its
            // fAddValue to ProcAirborne. The surrounding check blocks airborne when NotAirborne or
            // MezResist is active or the damage is AbsoluteKill. For a 3-hit skill, only byCurHit
            // 2 passes the last-hit test.
            for (int i = 0; i < 3; i++) {
                if (actResult.skillTbl.aActEffect[i].eEffect == eActEff.AirBorne) {
                    actResult.target.ProcMotionBroken();
                    actResult.target.ActCtrl.ProcAirborne(actResult.skillTbl.aActEffect[i].fAddValue);
                    break;
                } //end if
            } //end for
            // Set after the loop whatever slot matched, so the plain flinch is skipped. The Struck
            // animation is requested only when the target isn't already playing Die.
            bStruck = true;
            if (actResult.target.ActCtrl.CurAniType != eAniType.Die)
                doStruck = true;
        } //end if
        //KnockBack
        if (actResult.DmgInfo.byCurHit == actResult.DmgInfo.byHitCntMax - 1 && actResult.skillTbl != null && SkillSys.HaveActEff(actResult.skillTbl, eActEff.KnockBack) && actResult.actor != null
            && !actResult.target.ContEffect[(int)eContEff.NotAirborne].IsActive()
            && !actResult.target.ContEffect[(int)eContEff.MezResist].IsActive()
            && actResult.DmgInfo.byDmgType != (byte)eDmgType.AbsoluteKill) {
            // Knockback also needs a non-null actor, because the push direction runs from actor to
            // target. The NotAirborne and MezResist effects block knockback as well as airborne.
            for (int i = 0; i < 3; i++) {
                if (actResult.skillTbl.aActEffect[i].eEffect == eActEff.KnockBack) {
                    // Destination is target plus the unit direction scaled by fAddValue. Example:
                    // actor at (0,0,0), target at (1,0,0), fAddValue 2 gives direction (1,0,0) and
                    // destination (3,0,0).
                    Vector3 vTargetPos = actResult.target.Position - actResult.actor.Position;
                    vTargetPos.Normalize();
                    vTargetPos *= actResult.skillTbl.aActEffect[i].fAddValue;
                    vTargetPos = actResult.target.Position + vTargetPos;
                    // Clamps x to [-3.2 - m_fCurExploreDist, 3.2 - m_fCurExploreDist] and z to
                    // [-2, 2]. With m_fCurExploreDist 10, an x of -5 is pulled back to -6.8.
                    if (vTargetPos.x < -3.2f - Stage.m_fCurExploreDist)
                        vTargetPos.x = -3.2f - Stage.m_fCurExploreDist;
                    if (vTargetPos.x > 3.2f - Stage.m_fCurExploreDist)
                        vTargetPos.x = 3.2f - Stage.m_fCurExploreDist;
                    if (vTargetPos.z < -2.0f)
                        vTargetPos.z = -2.0f;
                    if (vTargetPos.z > 2.0f)
                        vTargetPos.z = 2.0f;

                    // ProcMotionBroken stops any current move and effects before the knockback
                    // move is issued, so the new MoveToPos isn't competing with an earlier one.
                    // m_bKnockBack marks the unit as being pushed.
                    actResult.target.ProcMotionBroken();
                    actResult.target.m_bKnockBack = true;
                    actResult.target.ActCtrl.MoveToPos( vTargetPos, 15.0f, 0.0f, CpActCtrl.eMoveStyle.AttackToTarget, false );
                    break;
                } //end if
            } //end for
            bKnockBack = true;
            if (actResult.target.ActCtrl.CurAniType != eAniType.Die)
                doStruck = true;
        } //end if

        //Struck
        if (!bStruck && !bKnockBack && actResult.DmgInfo.byDmgType == (byte)eDmgType.Dmg
            && actResult.target.ActCtrl.CurAniType != eAniType.Casting
            && actResult.target.ActCtrl.CurAniType != eAniType.Skill_0
            && actResult.target.ActCtrl.CurAniType != eAniType.Skill_1
            && actResult.target.ActCtrl.CurAniType != eAniType.Skill_2
            && actResult.target.ActCtrl.CurAniType != eAniType.Skill_3
            && actResult.target.ActCtrl.CurAniType != eAniType.Skill_4
            && actResult.target.ActCtrl.CurAniType != eAniType.Skill_5
            && actResult.target.ActCtrl.CurAniType != eAniType.Skill_6
            && actResult.target.ActCtrl.CurAniType != eAniType.Die) {
			// In a DefenseDungeon stage, allied targets never flinch from plain damage. Every
			// other target rolls against its Tenacity, but only for Dmg results while not casting,
			// using a skill animation or dying.
			if (!(Stage.m_Stage != null && Stage.m_Stage.tbl != null && Stage.m_Stage.tbl.StageType == eStageType.DefenseDungeon && actResult.target.m_eUnitType==eUnitType.Ally)) {
				int nRand = UnityEngine.Random.Range( 1, 1001 );
	            // Tenacity is read on a 1..1000 scale: a roll of 1..1000 must exceed it, so a
	            // rate of 300 gives a 70% chance to flinch and 1000 or more never flinches.
	            if (nRand > actResult.target.Ability[(int)eAbility.Tenacity]) {
	                doStruck = true;
	                // A successful flinch halts the target's movement so the Struck action isn't
	                // overridden by a running move.
	                actResult.target.ActCtrl.StopMove();
	            }
			}
        } // end if

        // One Action call at the end means a hit that both launches and knocks back still plays
        // Struck only once.
        if (doStruck)
            actResult.target.ActCtrl.Action(eAniType.Struck, true);
    } // end ProcActResult_Struck_KnockBack_AirBorne

    /// <summary>
    /// Shakes the actor camera for damaging hits, except in DefenseDungeon stages and for non-Dmg
    /// results such as heals.
    /// </summary>
    public static void ProcActResult_MonitorShake(CActResult actResult) {
        if (Stage.m_Stage != null && Stage.m_Stage.tbl != null && Stage.m_Stage.tbl.StageType == eStageType.DefenseDungeon) return;

        if (actResult == null || actResult.DmgInfo.byDmgType != (byte)eDmgType.Dmg) return;

        switch (actResult.type) {
            case eActResultType.eAttack:
                // Normal attacks shake only on a critical hit (bCri == 1).
                if (actResult.DmgInfo.bCri == 1)
                    CpBound.Play(Stage.m_ActorCamera.cam.gameObject, new Vector3(0.0f, 0.0f, 1f), 60.0f, 0.08f, 4);
                break;
            case eActResultType.eSkill_0:
            case eActResultType.eSkill_1:
            case eActResultType.eSkill_2:
            case eActResultType.eSkill_3:
            case eActResultType.eSkill_4:
            case eActResultType.eSkill_5:
                // For skill slots 0 to 5, the last hit of an airborne skill uses the (0,1,0)
                // vector with 0.17 as its fourth argument. Any other hit uses (0,0,1) with 0.15,
                // both with 80 as the third argument. Skill_6 and other result types fall through
                // with no shake.
                if (actResult.DmgInfo.byCurHit == actResult.DmgInfo.byHitCntMax - 1 && SkillSys.HaveActEff(actResult.skillTbl, eActEff.AirBorne)) {
                    if (Stage.m_ActorCamera != null && Stage.m_ActorCamera.cam != null)
                        CpBound.Play(Stage.m_ActorCamera.cam.gameObject, new Vector3(0.0f, 1.0f, 0.0f), 80.0f, 0.17f, 4);
                } else {
                    if (Stage.m_ActorCamera != null && Stage.m_ActorCamera.cam != null)
                        CpBound.Play(Stage.m_ActorCamera.cam.gameObject, new Vector3(0.0f, 0.0f, 1f), 80.0f, 0.15f, 4);
                }
                break;
            case eActResultType.eSkill_Sp_0:
                // The special skill Sp_0 uses the largest values of the switch, 100 and 0.2.
                if (Stage.m_ActorCamera != null && Stage.m_ActorCamera.cam != null)
                    CpBound.Play(Stage.m_ActorCamera.cam.gameObject, new Vector3(0.0f, 0.0f, 1f), 100f, 0.2f, 4);
                break;
        } // end switch
    } // end ProcActResult_MonitorShake

    /// <summary>
    /// Lets the actor cast passive skills when it lands the first hit of a damaging result. This
    /// requires the actor's ActiveSkillByHit continuous effect to be active.
    /// </summary>
    public static void ProcActResult_ActiveSkillByHit(CActResult actResult) {
        if (actResult.DmgInfo.byDmgType != (byte)eDmgType.Dmg || actResult.DmgInfo.byCurHit != 0 || actResult.target == null || actResult.actor == null || !actResult.actor.ContEffect[(int)eContEff.ActiveSkillByHit].IsActive())
            return;

        // An fFunc of exactly 1 on the effect limits the trigger to critical hits; non-criticals
        // return here.
        if (actResult.actor.ContEffect[(int)eContEff.ActiveSkillByHit].fFunc == 1f && actResult.DmgInfo.bCri == 0)
            return;

        // Each skill slot is tried in turn. A slot needs a valid passive and both cooldowns
        // expired; fCooltime and fAICooltime hold absolute Time.time deadlines, so a value at or
        // after now means the slot is still cooling.
        for (int i = 0; i < Def.UNIT_SKILL_CNT; i++) {
            if (!actResult.actor.m_aPassive[i].IsValid()) continue;
            if (actResult.actor.Skill[i].fCooltime >= Time.time || actResult.actor.Skill[i].fAICooltime >= Time.time) continue;

            CSkillData tbl = null;
            // Takes the first ActiveSkillByHit entry whose strFunction resolves to a skill table;
            // entries naming an unknown skill are passed over.
            for (int ii = 0; ii < SkillTbl.CONT_EFFECT_CNT; ii++) {
                if (actResult.actor.m_aPassive[i].aContEff[ii].eEffect != eContEff.ActiveSkillByHit)
                    continue;

                tbl = SkillTbl.GetData(actResult.actor.m_aPassive[i].aContEff[ii].strFunction);
                if (tbl == null) continue;
                else break;
            } // end for

            if (tbl == null) continue;

            // Random.Range with integer bounds returns 0..99. With fMultiValue 0.3, rolls 0..30
            // succeed, which is 31 of 100. Each slot rolls separately, so several slots can fire
            // on one hit.
            if (UnityEngine.Random.Range(0, 100) <= actResult.actor.ContEffect[(int)eContEff.ActiveSkillByHit].fMultiValue * 100f) {
                ProcSkillWithNoMotion(actResult.actor, (byte)i, tbl, 1);
            }
        } // end for
    } // end ProcActResult_ActiveSkillByHit

    /// <summary>
    /// Casts the skill named by a buff on the actor when the actor lands the first hit of a
    /// damaging result. It can then remove that buff.
    /// </summary>
    public static void ProcActResult_CallSkillFromBuffByHit(CActResult actResult) {
        if (actResult.DmgInfo.byDmgType != (byte)eDmgType.Dmg || actResult.DmgInfo.byCurHit != 0 || actResult.target == null || actResult.actor == null || !actResult.actor.ContEffect[(int)eContEff.CallSkillFromBuffByHit].IsActive())
            return;

        // The continuous effect being active doesn't guarantee the buff object is found, so a null
        // buff ends processing.
        CBuff buff = actResult.actor.m_BuffCtrl.GetBuff(eContEff.CallSkillFromBuffByHit);
        if (buff == null)
            return;

        bool bRemoveBuff = false;
        // Only the first CallSkillFromBuffByHit slot of the buff is used. If its skill name
        // doesn't resolve, the method returns with the buff kept.
        for (int i = 0; i < SkillTbl.CONT_EFFECT_CNT; i++) {
            if (buff.aContEff[i].eEffect == eContEff.CallSkillFromBuffByHit) {
                CSkillData skillTbl = SkillTbl.GetData(buff.aContEff[i].strFunction);
                if (skillTbl == null)
                    return;

                // Passes 255 in place of a skill slot index, since the skill comes from the buff
                // rather than one of the actor's slots.
                ProcSkillWithNoMotion(actResult.actor, 255, skillTbl, 1);

                // An fFunc of exactly 1 makes the buff single-use: it is removed after one
                // trigger.
                if (buff.aContEff[i].fFunc == 1f)
                    bRemoveBuff = true;
                break;
            }
        }

        if (bRemoveBuff) {
            // In a real-time raid instance, an actor with m_bSendPacket set asks the battle server
            // to remove the buff, using RealTimeRaid unit indices. Actor and target are both the
            // actor because the buff sits on itself.
            if (RealTimeRaid.m_nIndunIdx != -1 && actResult.actor != null && actResult.actor.m_bSendPacket && Stage.m_Stage.tbl.StageType == eStageType.RealTimeRaid) {
				ACT_BUFF_REMOVE_REQ_C_TO_S c2s_INFO = new ACT_BUFF_REMOVE_REQ_C_TO_S(true);
				c2s_INFO.nIndunIdx = RealTimeRaid.m_nIndunIdx;
                c2s_INFO.byActorIdx = RealTimeRaid.GetUnitIdx(actResult.actor);
                c2s_INFO.byTargetIdx = RealTimeRaid.GetUnitIdx(actResult.actor);
                c2s_INFO.wSkillIdx = (ushort)buff.tbl.nIdx;
				NETWORK.Net.Send(NETWORK.LINE.BATTLE, MSGT.BATTLE,(int)MSGT_BATTLE._ACT_BUFF_REMOVE_REQ_C_TO_S, c2s_INFO);
            }
            else {
                // Outside that case, the same request struct is built with Stage unit indices and
                // handed straight to RecvActBuffRemove_Server, so removal happens locally.
                ACT_BUFF_REMOVE_REQ_C_TO_S info = new ACT_BUFF_REMOVE_REQ_C_TO_S(true);
                info.byActorIdx = Stage.GetUnitIdx(actResult.actor);
                info.byTargetIdx = Stage.GetUnitIdx(actResult.actor);
                info.wSkillIdx = (ushort)buff.tbl.nIdx;
                ClientBattleSys.RecvActBuffRemove_Server(ref info);
            }

        }
    } // end ProcActResult_CallSkillFromBuffByHit

    /// <summary>
    /// Runs only for the first hit of an Active-type skill. It casts the skill named directly in
    /// the actor's ActiveSkillByAciveSkill effect, with no slot scan, cooldown test or chance roll.
    /// </summary>
    public static void ProcActResult_ActiveSkillByActiveSkill(CActResult actResult) {
        if (actResult.skillTbl == null || actResult.skillTbl.type != eSkillType.Active || actResult.DmgInfo.byCurHit != 0 || actResult.target == null || actResult.actor == null || !actResult.actor.ContEffect[(int)eContEff.ActiveSkillByAciveSkill].IsActive()) return;

        CSkillData tbl = SkillTbl.GetData(actResult.actor.ContEffect[(int)eContEff.ActiveSkillByAciveSkill].strFunction);
        if (tbl == null) return;

        ProcSkillWithNoMotion(actResult.actor, 255, tbl, 1);
    }

    /// <summary>
    /// Fires when a damaging result leaves the target at zero health or less. There is no hit-index
    /// test or random roll, so each eligible actor slot with a resolvable ActiveSkillByKill entry
    /// casts.
    /// </summary>
    public static void ProcActResult_ActiveSkillByKill(CActResult actResult) {
        if (actResult.DmgInfo.byDmgType != (byte)eDmgType.Dmg || actResult.target == null || actResult.target.m_nCurHealth > 0 || actResult.actor == null || !actResult.actor.ContEffect[(int)eContEff.ActiveSkillByKill].IsActive())
            return;

        for (int i = 0; i < Def.UNIT_SKILL_CNT; i++) {
            if (!actResult.actor.m_aPassive[i].IsValid()) continue;
            if (actResult.actor.Skill[i].fCooltime >= Time.time || actResult.actor.Skill[i].fAICooltime >= Time.time) continue;

            CSkillData tbl = null;
            for (int ii = 0; ii < SkillTbl.CONT_EFFECT_CNT; ii++) {
                if (actResult.actor.m_aPassive[i].aContEff[ii].eEffect != eContEff.ActiveSkillByKill)
                    continue;

                tbl = SkillTbl.GetData(actResult.actor.m_aPassive[i].aContEff[ii].strFunction);
                if (tbl == null) continue;
                else break;
            } // end for

            if (tbl == null) continue;

            ProcSkillWithNoMotion(actResult.actor, (byte)i, tbl, 1);
        } // end for
    } // end ProcActResult_ActiveSkillByKill

    /// <summary>
    /// Lets the dying target itself cast its ActiveSkillByDie passives. Slots are still gated by
    /// the target's own valid passives and expired cooldowns.
    /// </summary>
    public static void ProcActResult_ActiveSkillByDie(CActResult actResult) {
        if (actResult.DmgInfo.byDmgType != (byte)eDmgType.Dmg || actResult.target == null || actResult.target.m_nCurHealth > 0 || !actResult.target.ContEffect[(int)eContEff.ActiveSkillByDie].IsActive())
            return;

        for (int i = 0; i < Def.UNIT_SKILL_CNT; i++) {
            if (!actResult.target.m_aPassive[i].IsValid()) continue;
            if (actResult.target.Skill[i].fCooltime >= Time.time || actResult.target.Skill[i].fAICooltime >= Time.time) continue;

            CSkillData tbl = null;
            for (int ii = 0; ii < SkillTbl.CONT_EFFECT_CNT; ii++) {
                if (actResult.target.m_aPassive[i].aContEff[ii].eEffect != eContEff.ActiveSkillByDie)
                    continue;

                tbl = SkillTbl.GetData(actResult.target.m_aPassive[i].aContEff[ii].strFunction);
                if (tbl == null) continue;

                // Maps slot index 0..6 to animation Skill_0..Skill_6. Any other index keeps CNT,
                // so HaveMotion decides for that value.
                eAniType eSkillAniType = eAniType.CNT;
                switch (i) {
                    case 0: eSkillAniType = eAniType.Skill_0; break;
                    case 1: eSkillAniType = eAniType.Skill_1; break;
                    case 2: eSkillAniType = eAniType.Skill_2; break;
                    case 3: eSkillAniType = eAniType.Skill_3; break;
                    case 4: eSkillAniType = eAniType.Skill_4; break;
                    case 5: eSkillAniType = eAniType.Skill_5; break;
                    case 6: eSkillAniType = eAniType.Skill_6; break;
                }

                // With a matching animation, the skill runs through the reservation path. Init
                // clears m_ActReserve, the fields are filled, SelectSkillTargets fills aTarget,
                // ProcAct_Skill starts the action, and SetSkillCooltime begins the slot's
                // cooldown. Without that animation it runs through ProcSkillWithNoMotion instead.
                if (actResult.target.HaveMotion(eSkillAniType)) {
                    actResult.target.m_ActReserve.Init();
                    actResult.target.m_ActReserve.bValid = true;
                    actResult.target.m_ActReserve.bySkillIdx = (byte)i;
                    actResult.target.m_ActReserve.skillTbl = tbl;
                    actResult.target.m_ActReserve.actType = eSkillAniType;
                    Vector3 vTemp = Vector3.zero;
                    SelectSkillTargets(actResult.target, actResult.target.m_ActReserve.skillTbl, actResult.target.m_ActReserve.aTarget, ref vTemp, false, true);
                    actResult.target.ProcAct_Skill();
                    actResult.target.SetSkillCooltime(i);
                } else {
                    ProcSkillWithNoMotion(actResult.target, (byte)i, tbl, 1);
                }
            } // end for

        } // end for
    } // end ProcActResult_ActiveSkillByDie

    /// <summary>
    /// When a unit dies, its living teammates with ActiveSkillByAllyDie active may cast. Allies
    /// react to an ally death and enemies to an enemy death; a target of any other UnitType leaves
    /// the list empty.
    /// </summary>
    public static void ProcActResult_ActiveSkillByAllyDie(CActResult actResult) {
        if (actResult.target == null || actResult.target.m_nCurHealth > 0) return;

        List<CUnit> tempList = new List<CUnit>();
        if (actResult.target.UnitType == eUnitType.Ally) {
            int nCnt = UnitMgr.GetAllyCnt();
            CUnit unit;
            for (int i = 0; i < nCnt; i++) {
                unit = UnitMgr.GetAllyAt(i);
                // Skips null or invalid units, the dead unit itself and units without the effect,
                // so only qualifying survivors are collected before any casting starts.
                if (unit == null || !unit.bValid || actResult.target == unit || !unit.ContEffect[(int)eContEff.ActiveSkillByAllyDie].IsActive())
                    continue;

                tempList.Add(unit);
            } // end for
        } // end if
        else if (actResult.target.UnitType == eUnitType.Enemy) {
            int nCnt = UnitMgr.GetEnemyCnt();
            CUnit unit;
            for (int i = 0; i < nCnt; i++) {
                unit = UnitMgr.GetEnemyAt(i);
                if (unit == null || !unit.bValid || actResult.target == unit || !unit.ContEffect[(int)eContEff.ActiveSkillByAllyDie].IsActive())
                    continue;

                tempList.Add(unit);
            } // end for
        } // end else if

        // Per qualifying unit, each slot takes the first resolvable ActiveSkillByAllyDie entry. It
        // then uses the reservation path when the unit has the slot's animation, or
        // ProcSkillWithNoMotion otherwise.
        for (int i = 0; i < tempList.Count; i++) {
            for (int ii = 0; ii < Def.UNIT_SKILL_CNT; ii++) {
                if (!tempList[i].m_aPassive[ii].IsValid()) continue;
                if (tempList[i].Skill[ii].fCooltime >= Time.time || tempList[i].Skill[ii].fAICooltime >= Time.time) continue;

                CSkillData tbl = null;
                for (int iii = 0; iii < SkillTbl.CONT_EFFECT_CNT; iii++) {
                    if (tempList[i].m_aPassive[ii].aContEff[iii].eEffect != eContEff.ActiveSkillByAllyDie)
                        continue;

                    tbl = SkillTbl.GetData(tempList[i].m_aPassive[ii].aContEff[iii].strFunction);
                    if (tbl == null) continue;
                    else break;
                } // end for
                if (tbl == null) continue;

                eAniType eSkillAniType = eAniType.CNT;
                switch (ii) {
                    case 0: eSkillAniType = eAniType.Skill_0; break;
                    case 1: eSkillAniType = eAniType.Skill_1; break;
                    case 2: eSkillAniType = eAniType.Skill_2; break;
                    case 3: eSkillAniType = eAniType.Skill_3; break;
                    case 4: eSkillAniType = eAniType.Skill_4; break;
                    case 5: eSkillAniType = eAniType.Skill_5; break;
                    case 6: eSkillAniType = eAniType.Skill_6; break;
                }

                if (tempList[i].HaveMotion(eSkillAniType)) {
                    tempList[i].m_ActReserve.Init();
                    tempList[i].m_ActReserve.bValid = true;
                    tempList[i].m_ActReserve.bySkillIdx = (byte)ii;
                    tempList[i].m_ActReserve.skillTbl = tbl;
                    tempList[i].m_ActReserve.actType = eSkillAniType;
                    Vector3 vTemp = Vector3.zero;
                    SelectSkillTargets(tempList[i], tempList[i].m_ActReserve.skillTbl, tempList[i].m_ActReserve.aTarget, ref vTemp, false, true);
                    tempList[i].ProcAct_Skill();
                    tempList[i].SetSkillCooltime(ii);
                } else {
                    ProcSkillWithNoMotion(tempList[i], (byte)ii, tbl, 1);
                } // end if
            } // end for
        } // end for
    } // end ProcActResult_ActiveSkillByAllyDie

    /// <summary>
    /// Mirror of the ally-death handler: a death makes the opposing side react. Allies scan for an
    /// enemy death and enemies for an ally death, using the ActiveSkillByEnemyDie effect.
    /// </summary>
    public static void ProcActResult_ActiveSkillByEnemyDie(CActResult actResult) {
        if (actResult.target == null || actResult.target.m_nCurHealth > 0) return;

        List<CUnit> tempList = new List<CUnit>();
        if (actResult.target.UnitType == eUnitType.Enemy) {
            int nCnt = UnitMgr.GetAllyCnt();
            CUnit unit;
            for (int i = 0; i < nCnt; i++) {
                unit = UnitMgr.GetAllyAt(i);
                if (unit == null || !unit.bValid || actResult.target == unit || !unit.ContEffect[(int)eContEff.ActiveSkillByEnemyDie].IsActive())
                    continue;

                tempList.Add(unit);
            } // end for
        } // end if
        else if (actResult.target.UnitType == eUnitType.Ally) {
            int nCnt = UnitMgr.GetEnemyCnt();
            CUnit unit;
            for (int i = 0; i < nCnt; i++) {
                unit = UnitMgr.GetEnemyAt(i);
                if (unit == null || !unit.bValid || actResult.target == unit || !unit.ContEffect[(int)eContEff.ActiveSkillByEnemyDie].IsActive())
                    continue;

                tempList.Add(unit);
            } // end for
        } // end else if

        // Same per-slot flow as the ally-death handler: cooldown gate, first resolvable entry,
        // then reservation path or no-motion cast.
        for (int i = 0; i < tempList.Count; i++) {
            for (int ii = 0; ii < Def.UNIT_SKILL_CNT; ii++) {
                if (!tempList[i].m_aPassive[ii].IsValid()) continue;
                if (tempList[i].Skill[ii].fCooltime >= Time.time || tempList[i].Skill[ii].fAICooltime >= Time.time) continue;

                CSkillData tbl = null;
                for (int iii = 0; iii < SkillTbl.CONT_EFFECT_CNT; iii++) {
                    if (tempList[i].m_aPassive[ii].aContEff[iii].eEffect != eContEff.ActiveSkillByEnemyDie)
                        continue;

                    tbl = SkillTbl.GetData(tempList[i].m_aPassive[ii].aContEff[iii].strFunction);
                    if (tbl == null) continue;
                    else break;
                } // end for
                if (tbl == null) continue;

                eAniType eSkillAniType = eAniType.CNT;
                switch (ii) {
                    case 0: eSkillAniType = eAniType.Skill_0; break;
                    case 1: eSkillAniType = eAniType.Skill_1; break;
                    case 2: eSkillAniType = eAniType.Skill_2; break;
                    case 3: eSkillAniType = eAniType.Skill_3; break;
                    case 4: eSkillAniType = eAniType.Skill_4; break;
                    case 5: eSkillAniType = eAniType.Skill_5; break;
                    case 6: eSkillAniType = eAniType.Skill_6; break;
                }

                if (tempList[i].HaveMotion(eSkillAniType)) {
                    tempList[i].m_ActReserve.Init();
                    tempList[i].m_ActReserve.bValid = true;
                    tempList[i].m_ActReserve.bySkillIdx = (byte)ii;
                    tempList[i].m_ActReserve.skillTbl = tbl;
                    tempList[i].m_ActReserve.actType = eSkillAniType;
                    Vector3 vTemp = Vector3.zero;
                    SelectSkillTargets(tempList[i], tempList[i].m_ActReserve.skillTbl, tempList[i].m_ActReserve.aTarget, ref vTemp, false, true);
                    tempList[i].ProcAct_Skill();
                    tempList[i].SetSkillCooltime(ii);
                } else {
                    ProcSkillWithNoMotion(tempList[i], (byte)ii, tbl, 1);
                } // end if
            } // end for
        } // end for
    } // end ProcActResult_ActiveSkillByEnemyDie

    public static void ProcActResult_AbilityByHpRate(CActResult actResult) {
        if ((actResult.DmgInfo.byDmgType == (byte)eDmgType.Dmg || actResult.DmgInfo.byDmgType == (byte)eDmgType.Heal) && actResult.DmgInfo.byCurHit == 0 && actResult.actor != null && actResult.actor.ContEffect[(int)eContEff.AbilityByHpRate].IsActive()) {
        }
    }

    /// <summary>
    /// Applies only to damaging first hits that carry no skill table, so basic attacks trigger it
    /// and skill hits don't.
    /// </summary>
    public static void ProcActResult_ReduceCooltimeByHit(CActResult actResult) {
        if (actResult == null || actResult.skillTbl != null || actResult.DmgInfo.byDmgType != (byte)eDmgType.Dmg || actResult.DmgInfo.byCurHit != 0 || actResult.actor == null || !actResult.actor.ContEffect[(int)eContEff.ReduceCooltimeByHit].IsActive())
            return;

        // Every off-cooldown slot whose passive has ReduceCooltimeByHit starts its own cooldown
        // here. The index kept is the last such slot, because the outer loop continues after each
        // match.
        int nReduceCooltimeSkillIdx = -1;
        for (int i = 0; i < Def.UNIT_SKILL_CNT; i++) {
            if (!actResult.actor.m_aPassive[i].IsValid()) continue;
            if (actResult.actor.Skill[i].fCooltime >= Time.time || actResult.actor.Skill[i].fAICooltime >= Time.time) continue;

            for (int ii = 0; ii < SkillTbl.CONT_EFFECT_CNT; ii++) {
                if (actResult.actor.m_aPassive[i].aContEff[ii].eEffect != eContEff.ReduceCooltimeByHit)
                    continue;

                actResult.actor.SetSkillCooltime(i);
                nReduceCooltimeSkillIdx = i;
                break;
            }
        }

        // Every other slot that has a table and is still cooling has its deadline pulled 1 second
        // earlier. Example: fCooltime = now + 5 becomes now + 4. The recorded slot is skipped so
        // the cooldown just set isn't reduced at once.
        for (int i = 0; i < Def.UNIT_SKILL_CNT; i++) {
            if (actResult.actor.Skill[i].tbl == null)
                continue;

            if (i == nReduceCooltimeSkillIdx)
                continue;

            if (actResult.actor.Skill[i].fCooltime >= Time.time) {
                actResult.actor.Skill[i].fCooltime--;
                if (actResult.actor.m_eUnitType == eUnitType.Ally) {
                    // For allies, the battle UI is refreshed for ActiveSkill, AttackSkill and slot
                    // 6. This pairs with SetSkillCooltime, which skips its cooldown-check packet
                    // while ReduceCooltimeByHit is active.
                    if (i == (int)SkillType.ActiveSkill || i == (int)SkillType.AttackSkill || i == 6)
                        CpUI_Battle.ProcCooltimeComplete(actResult.actor, (byte)i, true);
                }
            }
        }
    }

    public static void ProcActResult_TakeoffTakedown(CActResult actResult) {
        if (actResult == null || actResult.target == null || actResult.skillTbl == null)
            return;

        // Takedown acts only on a flying target and Takeoff only on a grounded one, each read from
        // m_bFly at the time of its check.
        if (SkillSys.HaveActEff(actResult.skillTbl, eActEff.Takedown) && actResult.target.m_bFly)
            actResult.target.ProcAct_Takedown();

        if (SkillSys.HaveActEff(actResult.skillTbl, eActEff.Takeoff) && !actResult.target.m_bFly)
            actResult.target.ProcAct_Takeoff();
    }

    /// <summary>
    /// Grants the actor special gauge once per result, on the first hit. The base value is chosen
    /// by priority: kill first, then skill use, then plain damage; a result matching none, such as
    /// a skill-less heal, gives 0 and returns.
    /// </summary>
    public static void ProcActResult_SpecialGage(CActResult actResult) {
        if (actResult == null || actResult.actor == null || actResult.DmgInfo.byCurHit != 0)
            return;

        bool bKill = false;
        float fValue = 0;
        if (actResult.target != null && actResult.target.m_nCurHealth <= 0) {
            fValue = (int)eCapaPoint.KILL_TARGET;
            bKill = true;
        } else if (actResult.skillTbl != null) {
            fValue = (int)eCapaPoint.USE_SKILL;
        } else if (actResult.DmgInfo.byDmgType == (byte)eDmgType.Dmg) {
            fValue = (int)eCapaPoint.ATTACK;
        }

        if (fValue == 0)
            return;

        eClassType eType = actResult.actor.Tbl.classType;
        switch (eType) {
            // Supporter-class actors earn 1.5 times the base.
            case eClassType.Supporter: fValue *= 1.5f; break;
        }

        // Adds a flat bonus plus a proportional one. Example: base 10 for a Supporter becomes 15;
        // with fAddValue 5 and fMultiValue 0.2 it gives 15 + 5 + 3 = 23, truncated to int when
        // added.
        fValue = fValue + actResult.actor.ContEffect[(int)eContEff.AddSpecialGage].fAddValue + fValue * actResult.actor.ContEffect[(int)eContEff.AddSpecialGage].fMultiValue;

        actResult.actor.m_UnitInfo.data.nSpecial += (int)fValue;
        // The gauge is capped at 1500, the same cap ApplyDamage uses for SpecialGage.
        if (actResult.actor.m_UnitInfo.data.nSpecial > 1500)
            actResult.actor.m_UnitInfo.data.nSpecial = 1500;

        Stage.UpdateSpecialGage(actResult.actor);

        // The floating gauge number is shown only for kills.
        if (bKill) actResult.actor.ProcDamageFont(eDmgType.SpecialGage, (int)fValue, (byte)eAtkType.NORMAL, null, 1.5f);
    }

    /// <summary>
    /// Lets the target cast passives when struck by the first hit of a damaging result from a
    /// non-null actor. It uses the target's own cooldowns and the ActiveSkillByStruck chance, with
    /// the same 0..99 roll as ActiveSkillByHit.
    /// </summary>
    public static void ProcActResult_ActiveSkillByStruck(CActResult actResult) {
        if (actResult.DmgInfo.byDmgType != (byte)eDmgType.Dmg || actResult.DmgInfo.byCurHit != 0 || actResult.target == null || !actResult.target.ContEffect[(int)eContEff.ActiveSkillByStruck].IsActive() || actResult.actor == null)
            return;

        for (int i = 0; i < Def.UNIT_SKILL_CNT; i++) {
            if (!actResult.target.m_aPassive[i].IsValid()) continue;
            if (actResult.target.Skill[i].fCooltime >= Time.time || actResult.target.Skill[i].fAICooltime >= Time.time) continue;

            CSkillData tbl = null;
            for (int ii = 0; ii < SkillTbl.CONT_EFFECT_CNT; ii++) {
                if (actResult.target.m_aPassive[i].aContEff[ii].eEffect != eContEff.ActiveSkillByStruck)
                    continue;

                tbl = SkillTbl.GetData(actResult.target.m_aPassive[i].aContEff[ii].strFunction);
                if (tbl == null) continue;
                else break;
            } // end for

            if (tbl == null) continue;

            if (UnityEngine.Random.Range(0, 100) <= actResult.target.ContEffect[(int)eContEff.ActiveSkillByStruck].fMultiValue * 100f) {
                ProcSkillWithNoMotion(actResult.target, (byte)i, tbl, 1);
            }
        } // end for
    } // end ProcActResult_ActiveSkillByStruck

    #endregion // end Proc ActResult

    /// <summary>
    /// Interrupts the unit's current action by stopping movement and removing its effect and
    /// casting visuals. It can also end a running highlight: in solo modes only when this unit is
    /// the highlighted one. In team modes it ends when an ally is interrupted, unless some ally is
    /// already playing Skill_6.
    /// </summary>
    public void ProcMotionBroken() {
        ActCtrl.StopMove();
        DestroyCpEffect();
        DestroyCastingEffect();

        switch (Stage.m_eHighlightType) {
            case eHighlightType.NormalSolo:
            case eHighlightType.Solo:
                if (Stage.m_eHighlight != eHighlight.CNT && Stage.m_HighlightUnit == this) {
                    Stage.ProcHighlight(eHighlight.End, null, eHighlightType.Solo, 255);
                }
                break;
            case eHighlightType.Team_2:
            case eHighlightType.Team_3:
            case eHighlightType.Team_4:
            case eHighlightType.Team_5:
                if (m_eUnitType == eUnitType.Ally && Stage.m_eHighlight != eHighlight.CNT) {
                    bool bHighlightSkillStart = false;

                    int nCnt = UnitMgr.GetAllyCnt();
                    CUnit unit;
                    for (int i = 0; i < nCnt; i++) {
                        unit = UnitMgr.GetAllyAt(i);
                        if (unit == null || unit.ActCtrl == null) continue;

                        if (unit.ActCtrl.CurAniType == eAniType.Skill_6) {
                            bHighlightSkillStart = true;
                            break;
                        }
                    }

                    if (!bHighlightSkillStart) {
                        Stage.ProcHighlight(eHighlight.End, null, eHighlightType.Solo, 255);
                    } // end if
                } // end if
                break;
            default:
                break;
        } // end switch

    } // end ProcMotionBroken

    /// <summary>
    /// Starts a cooldown for one slot; an out-of-range index or a slot without a table does
    /// nothing. Example: base 10, fAddValue 2, fMultiValue 0.3 gives 10 - 2 - 3 = 5. Reductions
    /// summing to 7 would give 3, which is raised to the 50% floor of 5. The cheat flag zeroes ally
    /// cooldowns.
    /// </summary>
    public void SetSkillCooltime(int nSkillIdx) {
        if (nSkillIdx < 0 || nSkillIdx >= Def.UNIT_SKILL_CNT)
            return;

        if (Skill[nSkillIdx].tbl == null) //didn't exist
            return;

        float fDefaultCooltime = Skill[nSkillIdx].tbl.fCooltime;
        float fAddCooltime = fDefaultCooltime - ContEffect[(int)eContEff.ReduceCoolTime].fAddValue - fDefaultCooltime * ContEffect[(int)eContEff.ReduceCoolTime].fMultiValue;
        if (fAddCooltime < fDefaultCooltime * 0.5f)
            fAddCooltime = fDefaultCooltime * 0.5f;

        if (UnitType == eUnitType.Ally && Cheat.m_bCoolTime)
            fAddCooltime = 0f;

        // fTotalCooltime keeps the duration, while fCooltime is the absolute deadline that the
        // handlers above compare with Time.time.
        Skill[nSkillIdx].fTotalCooltime = fAddCooltime;
        Skill[nSkillIdx].fCooltime = Time.time + fAddCooltime;
        if (UnitType == eUnitType.Ally) {
            // Ally slots 0 and 1 report the cooldown start to the game server, unless
            // ReduceCooltimeByHit is active on this unit.
            if (nSkillIdx == 0 || nSkillIdx == 1) {
                if (!ContEffect[(int)eContEff.ReduceCooltimeByHit].bActive) {
                    ACT_COOLTIME_CHECK_REQ_C_TO_S info = new ACT_COOLTIME_CHECK_REQ_C_TO_S(true);
                    info.byActorIdx = Stage.GetUnitIdx(this);
                    info.bySkillIdx = (byte)nSkillIdx;
                    NETWORK.Net.Send( NETWORK.LINE.GAME, MSGT.BATTLE, (int)MSGT_BATTLE._ACT_COOLTIME_CHECK_REQ_C_TO_S, info );
                }
            }
        }
    }

    /// <summary>
    /// Changes health or gauge by type; pets ignore everything. An nHP other than -1 is an absolute
    /// health value that replaces the current one, and otherwise nDmg is applied as a delta.
    /// </summary>
    public void ApplyDamage(eDmgType dt, int nDmg, int nHP) {
        if (Tbl.unitDataType == eUnitDataType.Pet) return;

        int nOldHP = m_nCurHealth;
        switch (dt) {
            // A unit at zero health can't be healed. The result is clamped to Health_Max, so
            // healing 50 at 980 of 1000 leaves 1000.
            case eDmgType.Heal:
                if (m_nCurHealth <= 0)
                    return;

                if (nHP != -1) {
                    m_nCurHealth = nHP;
                }
                else {
                    m_nCurHealth += nDmg;
                }

                if (m_nCurHealth >= (int)Ability[(int)eAbility.Health_Max])
                    m_nCurHealth = (int)Ability[(int)eAbility.Health_Max];

                break;

            case eDmgType.Resurrect:
                // Revival counts only when health goes from exactly 0 to a positive value. Only
                // then does a Die-state unit return to Stand with the Idle action and its shader
                // reapplied, and its head info is shown again.
                bool addHealth = false;
                if (nHP != -1) {
                    if (m_nCurHealth == 0 && nHP > 0) addHealth = true;
                    m_nCurHealth = nHP;
                    
                }
                else {
                    if (m_nCurHealth == 0 && nDmg > 0) addHealth = true;
                    m_nCurHealth += nDmg;
                }

                if ( m_nCurHealth >= ( int ) Ability[ (int ) eAbility.Health_Max] )
                    m_nCurHealth = ( int ) Ability[ (int ) eAbility.Health_Max];

                if (addHealth) {
                    CpDebug.Log("AddHealth");
                    if (m_eUnitState == eUnitState.Die) {
                        m_eUnitState = eUnitState.Stand;
                        m_ActCtrl.Action( eAniType.Idle, false );
                        ApplyUnitShader();
                    }

					if(Tbl.unitDataType != eUnitDataType.Pet)
                    	m_HeadInfo.Show( true);
                }

                break;
            case eDmgType.Dmg:
                // Damage to a unit already at zero health is ignored.
                if (m_nCurHealth <= 0)
                    return;

                if (nHP != -1) {
                    m_nCurHealth = nHP;
                }
                else {
                    m_nCurHealth -= nDmg;
                }

                // On reaching zero or less, ProcActResultList runs before health is clamped to 0.
                // Buffs are then cleared, motion broken, Die played and the stage told of the
                // death, in that order.
                if (m_nCurHealth <= 0) {
                    ProcActResultList(false);

                    m_nCurHealth = 0;
                    ClearBuff(false);
                    ProcMotionBroken();
                    ActCtrl.StopMove();
                    if (m_ActCtrl != null)
                        m_ActCtrl.Action(eAniType.Die, false);
                    Stage.ProcUnitDie(this);
                } // end if

                //체력 조건 스킬 체크.
                if (ContEffect[(int)eContEff.ActiveSkillPerHPRate].IsActive() && CanUseSkill()) {
                    // A slot fires when the health ratio drops below its fMultiValue threshold.
                    // Example: 250 of 1000 gives 0.25, so a threshold of 0.3 fires and 0.2 does
                    // not. Only fCooltime is checked here, not fAICooltime, and thresholds of 0 or
                    // less are skipped.
                    for (int i = 0; i < Def.UNIT_SKILL_CNT; i++) {
                        if (!m_aPassive[i].IsValid()) continue;
                        if (Skill[i].fCooltime >= Time.time) continue;

                        for (int ii = 0; ii < SkillTbl.CONT_EFFECT_CNT; ii++) {
                            if (m_aPassive[i].aContEff[ii].eEffect != eContEff.ActiveSkillPerHPRate)
                                continue;

                            if (m_aPassive[i].aContEff[ii].fMultiValue <= 0.0f)
                                continue;

                            float fRate = (float)m_nCurHealth / (float)Ability[(int)eAbility.Health_Max];
                            if (m_aPassive[i].aContEff[ii].fMultiValue <= fRate)
                                continue;

                            CSkillData tbl = SkillTbl.GetData(m_aPassive[i].aContEff[ii].strFunction);
                            if (tbl == null) continue;

                            ProcSkillWithNoMotion(this, (byte)i, tbl, 1);
                        } // end for
                    } // end for
                } // end if

                break;
            case eDmgType.SpecialGage:
                // SpecialGage adds nDmg to the gauge, caps it at 1500 and refreshes its display.
                m_UnitInfo.data.nSpecial += nDmg;
                if (m_UnitInfo.data.nSpecial >= 1500)
                    m_UnitInfo.data.nSpecial = 1500;

                Stage.UpdateSpecialGage(this);
                break;
            case eDmgType.Cooltime:
                break;
            default:
                break;
        }

        // Abilities are recomputed only when health actually changed and AbilityByHpRate is
        // active, so gauge and cooldown results never trigger it.
        if (nOldHP != m_nCurHealth) {
            if (ContEffect[(int)eContEff.AbilityByHpRate].IsActive()) {
                UpdateAbility();
            }
        }
    } // end ApplyDamage
} // end CUnit

/*
 * Picks which skill a unit uses, finds its targets, starts its cast, places melee attackers around
 * their target, and reports attack and skill hits. ProcStartSkillCasting() asks GetUseSkillIdx for
 * a slot, and ProcStartSkillCasting(byte) then fills m_ActReserve, applies any skill-chain swap,
 * targets again, starts the animation and sets cooldowns. Targets come from SelectSkillTargets,
 * which fills a caller-supplied list and shares m_ActTargetPos by ref with its callers. Hits take
 * one of two routes. In RealTimeRaid stages they are sent over the network, and in every other
 * stage type the same request is built and handed directly to ClientBattleSys as if it came back
 * from the server.
 */
using UnityEngine;
using System.Collections.Generic;

public partial class CUnit
{
	#region StaticFunc

	/// <summary>
	/// Returns the spot where the actor stands to attack: on the line from the target toward the
	/// actor, at the standoff distance, rotated around the target until CheckActAttackPos accepts
	/// it. A null actor or target gives Vector3.zero, and attacking oneself gives the actor's own
	/// position.
	/// </summary>
	public static Vector3 GetActAttackPos(CUnit actor, CUnit target)
	{
		if (actor == null || target == null)
		{
			return Vector3.zero;
		}
		
		if (actor == target)
		{
			return actor.Position;
		}
		
        // For these two target kinds the attacker aims at the target's centre dummy instead of a
        // ring spot, and CheckActAttackPos also accepts any spot for them.
        if ( target.Tbl.unitDataType == eUnitDataType.Berkas || target.Tbl.unitDataType == eUnitDataType.GuildRaidBoss )
        {
            return target.ActCtrl.Dummy_Center.transform.position;
        }

		// The standoff distance is 90% of the actor's attack distance, so a distance of 2.0 stands 1.8
		// from the target. Under IronWall it is a fixed 0.9, whatever the size.
		float fDist = actor.Ability[(int)eAbility.AttackDist];
        if (actor.m_UnitInfo.aContEffect[(int)eContEff.IronWall].IsActive())
        {
            fDist = 0.9f;
        }
        else
        {
            fDist *= 0.9f;
        }

		// When actor and target share a position, Unity's Normalize yields a zero vector, so every
		// candidate collapses onto the target's position.
		Vector3 _v = actor.Position - target.Position;
		_v = Vector3.Normalize(_v);
		
		Vector3 vPos = target.Position + _v * fDist;
		
		// Every retry rotates the original direction rather than the last candidate, and the angle
		// flips sign each step and doubles every second step. Tried angles run 0, 7, -7, 14, -14,
		// 28, -28, and so on. After 50 failed checks the last candidate computed is returned
		// without being checked.
		float fRotCheck = 7.0f;
		int nCheckCount = 0;
		for (int i = 0; i < 50; i++)
		{
			if (CheckActAttackPos(actor, target, vPos))
			{
				break;
			}
			
			Vector3 _v1 = _v;
			// The angle is kept in degrees and converted to radians only here; _v1 is a fresh copy
			// so _v stays the base direction.
			Utility.Rotate_Y(ref _v1, (float)(System.Math.PI / 180.0f) * fRotCheck);
		
			vPos = target.Position + _v1 * fDist;
			
			fRotCheck *= -1.0f;
			
			if (nCheckCount == 1)
			{
				fRotCheck *= 2.0f;
				nCheckCount = 0;
			}
			else
				nCheckCount++;
		}
		
		return vPos;

	}

	/// <summary>
	/// A spot is free when no valid living unit other than the actor and the target lies within 0.5
	/// of it. A running unit is judged by its move destination rather than its current position, so
	/// a spot it is heading to counts as taken. Berkas and GuildRaidBoss targets accept every spot.
	/// </summary>
	public static bool CheckActAttackPos(CUnit actor, CUnit target, Vector3 pos)
	{
		if (target != null && target.bValid && 
			(target.Tbl.unitDataType == eUnitDataType.Berkas || target.Tbl.unitDataType == eUnitDataType.GuildRaidBoss))
		{
			return true;
		}
		
		CUnit unit;
		int nUnitCnt = UnitMgr.GetUnitCnt();
		for (int i = 0; i < nUnitCnt; i++)
		{
			unit = UnitMgr.GetUnitAt(i);
			if (unit == null || !unit.bValid || unit.m_nCurHealth <= 0)
			{
				continue;
			}
			
			if (unit == actor) continue;
			if (unit == target) continue;
			
			if (unit.UnitState == eUnitState.Run)
			{
				if (Distance(pos, unit.ActCtrl.m_MoveTargetPos) < 0.5f)
				{
					return false;
				}
			}
			else
			{
				if (Distance(pos, unit.Position) < 0.5f)
				{
					return false;
				}
			}
		}
		
		return true;
	}

	/// <summary>
	/// Reports one basic attack hit. In RealTimeRaid the request is sent only when the raid
	/// instance index is set and the actor has m_bSendPacket; otherwise nothing happens. Other
	/// stage types build the same request with Stage unit indices and pass it straight to
	/// ClientBattleSys. Hit counts are cast to byte, so 256 arrives as 0.
	/// </summary>
	public static void ProcSendActAttackHit(CUnit actor, CUnit target, int nHitCntMax, int nCurHit)
	{
		if (actor == null || target == null)
		{
			return;
		}
		
		//PB
		switch (Stage.m_Stage.tbl.StageType)
		{
			case eStageType.RealTimeRaid:
				if (RealTimeRaid.m_nIndunIdx != -1)
				{
					if (actor != null && actor.m_bSendPacket)
					{
						NETWORK.Protocol.ACT_ATTACK_HIT_REQ_C_TO_S pkt = new NETWORK.Protocol.ACT_ATTACK_HIT_REQ_C_TO_S(true);
						pkt.nIndunIdx = RealTimeRaid.m_nIndunIdx;
						pkt.byActorIdx = RealTimeRaid.GetUnitIdx(actor);
						pkt.byTargetIdx = RealTimeRaid.GetUnitIdx(target);
						pkt.byHitCntMax = (byte)nHitCntMax;
						pkt.byCurHit = (byte)nCurHit;
						
						NETWORK.Net.Send(NETWORK.LINE.BATTLE, NETWORK.Protocol.MSGT.BATTLE, (int)NETWORK.Protocol.MSGT_BATTLE._ACT_ATTACK_HIT_REQ_C_TO_S, pkt);
					}
				}
				break;
			default:
				NETWORK.Protocol.ACT_ATTACK_HIT_REQ_C_TO_S _pkt = new NETWORK.Protocol.ACT_ATTACK_HIT_REQ_C_TO_S(true);
				_pkt.byActorIdx = Stage.GetUnitIdx(actor);
				_pkt.byTargetIdx = Stage.GetUnitIdx(target);
				_pkt.byHitCntMax = (byte)nHitCntMax;
				_pkt.byCurHit = (byte)nCurHit;
				
				ClientBattleSys.RecvActAttackHit_Server(ref _pkt);
				break;
		}
	}

    /// <summary>
    /// The chosen slot's targets and m_ActTargetPos were already filled by GetUseSkillIdx before
    /// the cast. Highlights play only when the special-skill option is on: Solo for the special
    /// slot, and NormalSolo when this unit holds the stage's skill reservation.
    /// </summary>
    public bool ProcStartSkillCasting()
    {
        byte bySkillIdx = GetUseSkillIdx();
        if (bySkillIdx == Def.U8_MAX)
        {
            return false;
        }

        bool bRet = ProcStartSkillCasting(bySkillIdx);
        if (Option.GetSpecialSkill())
        {
            if (bRet && bySkillIdx == (byte)eSkillIdx.SPECIAL)
            {
                Stage.ProcHighlight(eHighlight.Start, this, eHighlightType.Solo, bySkillIdx);
            }
            else if (bRet && Stage.m_SkillReserve.IsValid() && Stage.m_SkillReserve.actor == this)
            {
                Stage.ProcHighlight(eHighlight.Start, this, eHighlightType.NormalSolo, bySkillIdx);
            }
        }

        return bRet;
    }
	
    /// <summary>
    /// Returns the slot to use, or Def.U8_MAX when none fits. The order is: an ally's stage
    /// reservation, then the special slot in auto mode, then the first lower slot that is off
    /// cooldown, not passive and finds targets. A reservation returns before the act-start and
    /// global-cooldown check below, so it skips that check.
    /// </summary>
    public byte GetUseSkillIdx()
    {
        if (!CanUseSkill())
        {
            return Def.U8_MAX;
        }

        // Auto mode applies to allies when the user's auto-skill flag is set or the unit is a pet,
        // and to enemies except during the story tutorial. Other unit types stay manual.
        bool bAutoSkill = false;
        
        switch (m_eUnitType)
        {
            case eUnitType.Ally:
                if (Stage.m_SkillReserve.IsValid() && Stage.m_SkillReserve.actor == this)
                {
                    // While the reserved slot's cooldown or AI cooldown is running, the unit waits
                    // instead of falling through to another skill.
                    if (Skill[Stage.m_SkillReserve.nSkillIdx].fCooltime > Time.time || Skill[Stage.m_SkillReserve.nSkillIdx].fAICooltime > Time.time)
                    {
                        return Def.U8_MAX;
                    }
                    
                    m_ActTargetPos = Stage.m_SkillReserve.targetPos;
                    
                    m_aTempActTarget.Clear();
                    // Targets are refreshed from the reserved position, but the result is ignored
                    // and the reservation is returned even with an empty list.
                    // ProcStartSkillCasting(byte) then rejects an empty list for non-Front ranges.
                    SelectSkillTargets(this, Skill[Stage.m_SkillReserve.nSkillIdx].tbl, m_aTempActTarget, ref m_ActTargetPos, false);
                    
                    return (byte)Stage.m_SkillReserve.nSkillIdx;
                }
                if (User.bAutoSkill || m_UnitInfo.tbl.unitDataType == eUnitDataType.Pet)
                {
                    bAutoSkill = true;
                }
                break;
            case eUnitType.Enemy:
                if (Tutorial.m_bStoryTutorial)
                {
                    bAutoSkill = false;
                }
                else
                {
                    bAutoSkill = true;
                }
                break;
        }
        
        //스킬 레디 체크
        if (m_fActStartTime > Time.time || m_fGlobalSkillCooltime > Time.time)
        {
            return Def.U8_MAX;
        }

        // Special availability: allies get it only in the four listed stage types and only when
        // nSpecial equals 1500. Enemies need the same value in the three listed types and always
        // have it in the rest. Other unit types never get it.
        bool bAvailableSpecial = false;

        switch (UnitType)
        {
            case eUnitType.Ally:
                switch (Stage.m_Stage.tbl.StageType)
                {
                    case eStageType.GuildWar:
			        case eStageType.DefenseDungeon:
					case eStageType.RealTimeRaid:
			        case eStageType.BattleArena:
                        if (Info.data.nSpecial == 1500) bAvailableSpecial = true;
                        break;
                    default:
                        bAvailableSpecial = false;
                        break;
                }
                break;
            case eUnitType.Enemy:
                switch (Stage.m_Stage.tbl.StageType)
                {
                    case eStageType.BattleArena:
			        case eStageType.Tutorial:
			        case eStageType.GuildWar:
                        if (Info.data.nSpecial == 1500) bAvailableSpecial = true;
                        break;
                    default:
                        bAvailableSpecial = true;
                        break;
                }
                break;
        }

        //오의 스킬 사용 여부 체크
        if (bAutoSkill && bAvailableSpecial)
        {
            // Slot 6 is tried first and only in auto mode; outside auto mode the special is
            // reached only through a reservation.
            if (Skill[6].IsValid() && Skill[6].fCooltime <= Time.time &&
                Skill[6].fAICooltime <= Time.time && !IsPassiveSkill(Skill[6].tbl))
            {
                m_aTempActTarget.Clear();
                if (SelectSkillTargets(this, Skill[6].tbl, m_aTempActTarget, ref m_ActTargetPos, bAutoSkill))
                {
                    return (byte)eSkillIdx.SPECIAL;
                }
            }
        }
        
        //스킬 사용 여부 체크
        for (int i = 0; i < (int)eSkillIdx.SPECIAL; i++)
        {
            // Without auto mode, only slots 0 and 1 are skipped, so the remaining slots below
            // SPECIAL can still be chosen here.
            if (!bAutoSkill && i < 2) continue;
            
            if (!Skill[i].IsValid() || Skill[i].fCooltime > Time.time || Skill[i].fAICooltime > Time.time || IsPassiveSkill(Skill[i].tbl))
            {
                continue;
            }
            
            // The temp list is cleared per attempt so targets from a failed slot do not leak into
            // the next one. m_ActTargetPos is not reset, and an Area attempt in auto mode can move
            // it even when it then fails.
            m_aTempActTarget.Clear();
            
            if (!SelectSkillTargets(this, Skill[i].tbl, m_aTempActTarget, ref m_ActTargetPos, bAutoSkill))
            {
                continue;
            }
            
            return (byte)i;
        }
        
        return Def.U8_MAX;
    }

	/// <summary>
	/// Starts the given slot's skill. It returns false for an out-of-range slot, or when a
	/// non-Front skill finds no targets. On success it has started the action, set the global and
	/// slot cooldowns and updated perfect-clear tracking.
	/// </summary>
	public bool ProcStartSkillCasting(byte bySkillIdx)
	{
		if (bySkillIdx < 0 || bySkillIdx >= (int)eSkillIdx.CNT)
		{
			return false;
		}
		
		//casting 체크
		m_ActReserve.Init();
		m_ActReserve.bValid = true;
		m_ActReserve.bySkillIdx = bySkillIdx;
		// Slot n maps to animation Skill_n. A skill chain may swap the table below, but the
		// animation, casting time and cooldown stay tied to the slot.
		switch((eSkillIdx)bySkillIdx)
		{
			case eSkillIdx.NORMAL_0: m_ActReserve.actType = eAniType.Skill_0; m_ActReserve.skillTbl = Skill[(int)bySkillIdx].tbl;  break;
			case eSkillIdx.NORMAL_1: m_ActReserve.actType = eAniType.Skill_1; m_ActReserve.skillTbl = Skill[(int)bySkillIdx].tbl;  break;
			case eSkillIdx.ACTIVE_0: m_ActReserve.actType = eAniType.Skill_2; m_ActReserve.skillTbl = Skill[(int)bySkillIdx].tbl;  break;
			case eSkillIdx.ACTIVE_1: m_ActReserve.actType = eAniType.Skill_3; m_ActReserve.skillTbl = Skill[(int)bySkillIdx].tbl;  break;
			case eSkillIdx.ACTIVE_2: m_ActReserve.actType = eAniType.Skill_4; m_ActReserve.skillTbl = Skill[(int)bySkillIdx].tbl;  break;
			case eSkillIdx.ACTIVE_3: m_ActReserve.actType = eAniType.Skill_5; m_ActReserve.skillTbl = Skill[(int)bySkillIdx].tbl;  break;
			case eSkillIdx.SPECIAL:  m_ActReserve.actType = eAniType.Skill_6; m_ActReserve.skillTbl = Skill[(int)bySkillIdx].tbl;  break;
		}
		
		//스킬 체인 여부 체크
		CBuff buff = m_BuffCtrl.GetBuff(eContEff.SkillChain);
		if (buff != null && buff.tbl != null)
		{
			int nFuncIdx = -1;
			for (int i = 0; i < 3; i++)
			{
				if (buff.aContEff[i].eEffect == eContEff.SkillChain)
				{
					nFuncIdx = i;
					break;
				}
			}
			
			if (nFuncIdx != -1 && buff.nOverlapCnt >= buff.aContEff[nFuncIdx].fFunc - 1 && 
				(byte)buff.aContEff[nFuncIdx].fMultiValue == bySkillIdx)
			{
				CSkillData chainTbl = SkillTbl.GetData(buff.aContEff[nFuncIdx].strFunction);
				if (chainTbl != null)
				{
					m_ActReserve.skillTbl = chainTbl;
				}	
			}
		}

		//타겟팅
		SelectSkillTargets(this, m_ActReserve.skillTbl, m_ActReserve.aTarget, ref m_ActTargetPos
			, false);
		
		// Targets are gathered into m_ActReserve.aTarget using the possibly chained table. Front
		// skills are allowed to fire with nobody in front, while every other range needs at least
		// one target.
		if (m_ActReserve.skillTbl.range != eSkillRange.Front && m_ActReserve.aTarget.Count == 0)
		{
			return false;
		}

		// A running unit is halted and set to idle first, so the skill action does not start
		// mid-move.
		if (m_eUnitState == eUnitState.Run)
		{
			UnitState = eUnitState.Stand;
			ActCtrl.Action(eAniType.Idle, false);
			ActCtrl.StopMove();
		}

		// The casting time is read from the slot's own table, not a chained one. A positive time
		// plays the Casting action first; zero or less runs the skill at once.
		if (Skill[(int)bySkillIdx].tbl.fCastingTime > 0.0f)
			ProcAction(eAniType.Casting, bySkillIdx);
		else
			ProcAct_Skill();

		// The 0.5 global cooldown is set by unit type, then the slot's own cooldown. These are the
		// timers that GetUseSkillIdx checks.
		Stage.ProcGlobalSkillCooltime(UnitType, 0.5f);
		
		SetSkillCooltime(bySkillIdx);

		// The stage reservation is cleared only when actor, slot and the slot's table all match
		// it, so a chained or different skill leaves it in place.
		if (Stage.m_SkillReserve.actor == this && Stage.m_SkillReserve.nSkillIdx == bySkillIdx && Stage.m_SkillReserve.skillTbl == Skill[(int)bySkillIdx].tbl)
		{
			Stage.ReleaseSkillReserve();
			Stage.UnselectSkillTarget();
		}
		
		//set sp skill gauge
		if (m_ActReserve.actType == eAniType.Skill_6)
		{
			// Casting the special empties the gauge. In stages that require nSpecial to be 1500,
			// the special cannot be chosen again until the gauge refills.
			Info.data.nSpecial = 0;
			Stage.UpdateSpecialGage(this);
		}
		
		//update perfect clear
		eActResultType eArtActResultType = eActResultType.CNT;
		switch (bySkillIdx)
		{
			case 0: eArtActResultType = eActResultType.eSkill_0; break;
			case 1: eArtActResultType = eActResultType.eSkill_1; break;
			case 2: eArtActResultType = eActResultType.eSkill_2; break;
			case 3: eArtActResultType = eActResultType.eSkill_3; break;
			case 4: eArtActResultType = eActResultType.eSkill_4; break;
			case 5: eArtActResultType = eActResultType.eSkill_5; break;
			case 6: eArtActResultType = eActResultType.eSkill_Sp_0; break;
		}
		PerfectClear.UpdatePerfectClear(this, eArtActResultType, false);

		return true;
	}

	/// <summary>
	/// Applies a skill's hit without an animation. It sets the slot cooldown, selects targets with
	/// the default flags and sends the hit at once. The result is false only for a null actor, a
	/// null table, or the null check inside ProcSendActSkillHit. An empty target list still goes
	/// out as a list request with no target indices written.
	/// </summary>
	public static bool ProcSkillWithNoMotion(CUnit actor, byte bySkillIdx, CSkillData skillTbl, 
		int nHitCntMax = 1, int nCurHit = 0)
	{
		if (actor == null)
		{
			return false;
		}
		
		actor.SetSkillCooltime(bySkillIdx);

		actor.m_aTempActTarget.Clear();
		SelectSkillTargets(actor, skillTbl, actor.m_aTempActTarget, ref actor.m_ActTargetPos);
		
		bool bRet = ProcSendActSkillHit(actor, actor.m_aTempActTarget, bySkillIdx, skillTbl, nHitCntMax, nCurHit);
		
		return bRet;
	}
	
	/// <summary>
	/// Reports a single-target skill hit by the same two routes as attack hits, adding the slot and
	/// the table's nIdx as a ushort. It returns true even when the raid gate stopped the send.
	/// </summary>
	public static bool ProcSendActSkillHit(CUnit actor, CUnit target, byte bySkillIdx, 
		CSkillData skillTbl, int nHitCntMax, int nCurHit = 0)
	{
		if (target == null || skillTbl == null)
		{
			return false;
		}

		//PB
		switch (Stage.m_Stage.tbl.StageType)
		{
			case eStageType.RealTimeRaid:
				if (RealTimeRaid.m_nIndunIdx != -1)
				{
					if (actor != null && actor.m_bSendPacket)
					{
						NETWORK.Protocol.ACT_SKILL_HIT_REQ_C_TO_S pkt = new NETWORK.Protocol.ACT_SKILL_HIT_REQ_C_TO_S(true);
						pkt.nIndunIdx = RealTimeRaid.m_nIndunIdx;
						pkt.byActorIdx = RealTimeRaid.GetUnitIdx(actor);
						pkt.bySkillIdx = bySkillIdx;
						pkt.wSkillIdx = (ushort)skillTbl.nIdx;
						pkt.byTargetIdx = RealTimeRaid.GetUnitIdx(target);
						pkt.byHitCntMax = (byte)nHitCntMax;
						pkt.byCurHit = (byte)nCurHit;
						
						NETWORK.Net.Send(NETWORK.LINE.BATTLE, NETWORK.Protocol.MSGT.BATTLE, (int)NETWORK.Protocol.MSGT_BATTLE._ACT_SKILL_HIT_REQ_C_TO_S, pkt);
					}
				}
				break;
			default:
				NETWORK.Protocol.ACT_SKILL_HIT_REQ_C_TO_S _pkt = new NETWORK.Protocol.ACT_SKILL_HIT_REQ_C_TO_S(true);
				_pkt.byActorIdx = Stage.GetUnitIdx(actor);
				_pkt.bySkillIdx = bySkillIdx;
				_pkt.wSkillIdx = (ushort)skillTbl.nIdx;
				_pkt.byTargetIdx = Stage.GetUnitIdx(target);
				_pkt.byHitCntMax = (byte)nHitCntMax;
				_pkt.byCurHit = (byte)nCurHit;
				
				ClientBattleSys.RecvActSkillHit_Server(ref _pkt);
				break;
		}
		
		// For a RaidObject actor, the stage reservation's target list is cleared and
		// RaidInfo.Action is run on the reservation's actor, not on the actor argument.
		if (actor != null && actor.UnitType == eUnitType.RaidObject)
		{
			Stage.m_SkillReserve.targetList.Clear();
			Stage.m_SkillReserve.actor.RaidInfo.Action();
		}
		
		return true;
	}

	/// <summary>
	/// Exactly one target delegates to the single-target request; zero or several targets use the
	/// list request. In both cases CallSkill effects run afterwards. Because called skills come
	/// back through this method, their own CallSkill effects are processed too.
	/// </summary>
	public static bool ProcSendActSkillHit(CUnit actor, List<CUnit> aTarget, byte bySkillIdx, 
		CSkillData skillTbl, int nHitCntMax, int nCurHit = 0)
	{
		if (aTarget == null || skillTbl == null)
		{
			return false;
		}
		
		if (aTarget.Count == 1)
		{
			ProcSendActSkillHit(actor, aTarget[0], bySkillIdx, skillTbl, nHitCntMax, nCurHit);
		}
		else
		{
			//PB
			switch (Stage.m_Stage.tbl.StageType)
			{
				case eStageType.RealTimeRaid:
					if (RealTimeRaid.m_nIndunIdx != -1)
					{
						if (actor != null && actor.m_bSendPacket)
						{
							NETWORK.Protocol.ACT_SKILL_HIT_LIST_REQ_C_TO_S pkt = new NETWORK.Protocol.ACT_SKILL_HIT_LIST_REQ_C_TO_S(true);
							pkt.nIndunIdx = RealTimeRaid.m_nIndunIdx;
							pkt.byActorIdx = RealTimeRaid.GetUnitIdx(actor);
							pkt.bySkillIdx = bySkillIdx;
							pkt.wSkillIdx = (ushort)skillTbl.nIdx;
							pkt.byHitCntMax = (byte)nHitCntMax;
							pkt.byCurHit = (byte)nCurHit;
							
							for (int i = 0; i < aTarget.Count; i++)
							{
								// The list request holds at most 32 target indices, so targets
								// past the 32nd are not reported.
								if (i >= 32) break;
								
								pkt.aTargetIdx[i] = RealTimeRaid.GetUnitIdx(aTarget[i]);
							}
							
							NETWORK.Net.Send(NETWORK.LINE.BATTLE, NETWORK.Protocol.MSGT.BATTLE, (int)NETWORK.Protocol.MSGT_BATTLE._ACT_SKILL_HIT_LIST_REQ_C_TO_S, pkt);
						}
					}
					break;
				default:
					NETWORK.Protocol.ACT_SKILL_HIT_LIST_REQ_C_TO_S _pkt = new NETWORK.Protocol.ACT_SKILL_HIT_LIST_REQ_C_TO_S(true);
					_pkt.byActorIdx = Stage.GetUnitIdx(actor);
					_pkt.bySkillIdx = bySkillIdx;
					_pkt.wSkillIdx = (ushort)skillTbl.nIdx;
					_pkt.byHitCntMax = (byte)nHitCntMax;
					_pkt.byCurHit = (byte)nCurHit;
					
					for (int i = 0; i < aTarget.Count; i++)
					{
						if (i >= 32) break;
						
						_pkt.aTargetIdx[i] = Stage.GetUnitIdx(aTarget[i]);
					}
					
					ClientBattleSys.RecvActSkillHitList_Server(ref _pkt);
					break;
			}
			
			if (actor != null && actor.UnitType == eUnitType.RaidObject)
			{
				Stage.m_SkillReserve.targetList.Clear();
				Stage.m_SkillReserve.actor.RaidInfo.Action();
			}
		}
		
		ProcSkillCallBySkill(actor, bySkillIdx, skillTbl, nHitCntMax, nCurHit);
		
		return true;
	}
	
	/// <summary>
	/// For each of the table's three action-effect entries that is CallSkill with fFunc 0, this
	/// looks up the named table and selects fresh targets into a new list without auto mode or the
	/// heal gate. It then sends them as a hit under the original slot index and hit counts. Entries
	/// with any other fFunc are skipped, and so are names with no table.
	/// </summary>
	public static void ProcSkillCallBySkill(CUnit actor, byte bySkillIdx, CSkillData skillTbl, int nHitCntMax, int nCurHit)
	{
		if (!SkillSys.HaveActEff(skillTbl, eActEff.CallSkill))
		{
			return;
		}
		
		for (int i = 0; i < 3; i++)
		{
			if (skillTbl.aActEffect[i].eEffect != eActEff.CallSkill || skillTbl.aActEffect[i].fFunc != 0)
			{
				continue;
			}
			
			CSkillData tbl = SkillTbl.GetData(skillTbl.aActEffect[i].strFunction);
			if (tbl == null)
			{
				continue;
			}
			
			List<CUnit> aTarget = new List<CUnit>();
			
			SelectSkillTargets(actor, tbl, aTarget, ref actor.m_ActTargetPos, false, false);
			
			ProcSendActSkillHit(actor, aTarget, bySkillIdx, tbl, nHitCntMax, nCurHit);
		}
	}
	
	/// <summary>
	/// A table counts as passive when any of its three passive-effect entries holds an effect value
	/// in the range [0, eContEff.CNT). Entries outside that range, such as negative values, count
	/// as empty, and a null table is not passive.
	/// </summary>
	public static bool IsPassiveSkill(CSkillData tbl)
	{
		if (tbl == null)
		{
			return false;
		}
		
		for (int i = 0; i < 3; i++)
		{
			if ((int)tbl.aPassiveEffect[i].eEffect >= 0 && (int)tbl.aPassiveEffect[i].eEffect < (int)eContEff.CNT)
			{
				return true;
			}
		}
		
		return false;
	}
	
	/// <summary>
	/// Returns true, meaning go ahead, unless this is an auto-cast, Ally-targeting heal or
	/// heal-over-time. Such a cast is allowed only when some valid, living, non-pet target ally is
	/// below 60% health. For example, 500/1000 (0.5) qualifies, while 600/1000 (0.6) does not.
	/// </summary>
	public static bool CheckAutoHealAvailable(CSkillData tbl, CUnit actor, bool bAuto)
	{
		if (!bAuto || tbl == null || tbl.targeting != eSkillTarget.Ally || actor == null)
		{
			return true;
		}
		
		if (!SkillSys.HaveActEff(tbl, eActEff.Heal) && !SkillSys.HaveContEff(tbl, eContEff.DotHeal))
		{
			return true;
		}
		
		CUnit unit;
		int nUnitCnt = UnitMgr.GetUnitCnt();
		for (int i = 0; i < nUnitCnt; i++)
		{
			unit = UnitMgr.GetUnitAt(i);
			if (unit == null || !unit.bValid || unit.m_nCurHealth <= 0 || unit.Tbl.unitDataType == eUnitDataType.Pet || !SkillSys.IsValidSkillTarget(actor, unit, tbl))
			{
				continue;
			}
			
			float fRatio = (float)unit.m_nCurHealth / unit.Ability[(int)eAbility.Health_Max];
			if (fRatio < 0.6f)
			{
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// Appends targets to the caller's list without clearing it, skipping units already there. It
	/// returns whether the list ends non-empty, so earlier contents count toward success. rPos is
	/// read and written only by the Area range. bAITageting only affects the All range.
	/// </summary>
	public static bool SelectSkillTargets(CUnit actor, CSkillData tbl, List<CUnit> aTarget, ref Vector3 rPos,
		bool bAuto = false, bool bAITageting = true)
	{
		if (tbl == null)
		{
			return false;
		}
		
		// A skill targeting Oneself returns true even when the actor is not a valid target and nothing was
		// added.
		if (actor != null && tbl.targeting == eSkillTarget.Oneself)
		{
			if (!aTarget.Contains(actor))
			{
				if (SkillSys.IsValidSkillTarget(actor, actor, tbl))
				{
					aTarget.Add(actor);
				}
			}
			return true;
		}
		
		CUnit unit;
		
		switch (tbl.range)
		{
			case eSkillRange.One:
			case eSkillRange.Random:
			case eSkillRange.Farthest:
			case eSkillRange.AdHigh:
			case eSkillRange.AdLow:
			case eSkillRange.ApHigh:
			case eSkillRange.ApLow:
			case eSkillRange.HpHigh:
			case eSkillRange.HpLow:
			case eSkillRange.AdDefHigh:
			case eSkillRange.AdDefLow:
			case eSkillRange.ApRegHigh:
			case eSkillRange.ApRegLow:
			case eSkillRange.DodgeHigh:
			case eSkillRange.DodgeLow:
			case eSkillRange.AtkSpdHigh:
			case eSkillRange.AtkSpdLow:
				// SelectSkillTarget picks one unit by the range's rule. With a positive
				// fSkillSize, every valid target within that distance of the picked unit is added
				// as well.
				CUnit targetUnit = SelectSkillTarget(actor, tbl, bAuto);
				
				if (targetUnit == null)
				{
					return false;
				}
				
				if (!aTarget.Contains(targetUnit))
				{
					aTarget.Add(targetUnit);
				}
				if (tbl.fSkillSize > 0)
				{
					switch (tbl.targeting)
					{
						case eSkillTarget.Ally:
							if (targetUnit == null)
							{
								targetUnit = actor;
							}
							break;
						case eSkillTarget.Enemy:
							if (targetUnit == null && actor != null)
							{
								targetUnit = actor.m_ActTarget;
							}
							break;
					}
					
					if (!aTarget.Contains(targetUnit))
					{
						aTarget.Add(targetUnit);
					}
					
					int nUnitCnt = UnitMgr.GetUnitCnt();
					for (int i = 0; i < nUnitCnt; i++)
					{
						unit = UnitMgr.GetUnitAt(i);
						if (unit != null && targetUnit != null && targetUnit != unit && Distance(targetUnit.Position, unit) < tbl.fSkillSize &&
							SkillSys.IsValidSkillTarget(actor, unit, tbl) && !aTarget.Contains(unit))
						{
							aTarget.Add(unit);
						}
					}
				}
				
				break;
			// Front measures distance along x only: ally actors reach units at smaller x, enemy
			// actors units at larger x, each strictly within fSkillDist. For example, an ally at x
			// 5 with distance 3 reaches a unit at x 3 but not one at x 1 or x 6. A null actor adds
			// nothing.
			case eSkillRange.Front:
				{
					int nUnitCnt = UnitMgr.GetUnitCnt();
					for (int i = 0; i < nUnitCnt; i++)
					{
						unit = UnitMgr.GetUnitAt(i);
						if (SkillSys.IsValidSkillTarget(actor, unit, tbl) && !aTarget.Contains(unit))
						{
							if (actor != null)
							{
								if (actor.m_eUnitType == eUnitType.Ally)
								{
									if (actor.Position.x > unit.Position.x)
									{
										if(actor.Position.x - unit.Position.x < tbl.fSkillDist)
										{
											aTarget.Add(unit);
										}
									}
								}
								else if (actor.m_eUnitType == eUnitType.Enemy)
								{
									if(actor.Position.x < unit.Position.x)
									{
										if(unit.Position.x - actor.Position.x < tbl.fSkillDist)
										{
											aTarget.Add(unit);
										}
									}
								}	
							}
						}
					}
				}
				break;
			case eSkillRange.All:
				// All range with the AI gate on an Ally heal: some eligible ally must be below the
				// threshold. The threshold is 1.0 when manual (anyone hurt) and 0.6 in auto, so a
				// full-health team makes even a manual cast fail. Passing the gate needs only one
				// such ally, and every valid target is then added.
				if (bAITageting && tbl.targeting == eSkillTarget.Ally)
				{
					if (SkillSys.HaveActEff(tbl, eActEff.Heal) || SkillSys.HaveContEff(tbl, eContEff.DotHeal))
					{
						int nTargetIndex = -1;
						float fHealthRatio = 1.0f;
						if (bAuto)
						{
							fHealthRatio = 0.6f;
						}
						
						int nUnitCnt = UnitMgr.GetUnitCnt();
						for (int i = 0; i < nUnitCnt; i++)
						{
							unit = UnitMgr.GetUnitAt(i);
							if (unit == null || !unit.bValid || unit.m_nCurHealth <= 0 || unit.Tbl.unitDataType == eUnitDataType.Pet || !SkillSys.IsValidSkillTarget(actor, unit, tbl))
							{
								continue;
							}
							
							float fRatio = (float)unit.m_nCurHealth / unit.Ability[(int)eAbility.Health_Max];
							if (fRatio < fHealthRatio)
							{
								nTargetIndex = i;
								fHealthRatio = fRatio;
							}
						}
						if (nTargetIndex == -1)
						{
							return false;
						}
					}
				}
				
				{
					int nUnitCnt = UnitMgr.GetUnitCnt();
					for (int i = 0; i < nUnitCnt; i++)
					{
						unit = UnitMgr.GetUnitAt(i);
						if (SkillSys.IsValidSkillTarget(actor, unit, tbl) && !aTarget.Contains(unit))
						{
							aTarget.Add(unit);
						}
					}
				}
				
				break;
			case eSkillRange.Others:
				// Filtered ranges first run the auto heal check. Others then adds every valid
				// target except the actor, while the Female, Male, Human and Monster ranges below
				// add valid targets of that gender or data type, the actor included.
				if (!CheckAutoHealAvailable(tbl, actor, bAuto))
				{
					return false;
				}
				{
					int nUnitCnt = UnitMgr.GetUnitCnt();
					for (int i = 0; i < nUnitCnt; i++)
					{
						unit = UnitMgr.GetUnitAt(i);
						if (SkillSys.IsValidSkillTarget(actor, unit, tbl) && !aTarget.Contains(unit))
						{
							if(actor != unit)
							{
								aTarget.Add(unit);
							}
						}
					}
				}
				break;
			case eSkillRange.Female:
				if (!CheckAutoHealAvailable(tbl, actor, bAuto))
				{
					return false;
				}
				{
					int nUnitCnt = UnitMgr.GetUnitCnt();
					for (int i = 0; i < nUnitCnt; i++)
					{
						unit = UnitMgr.GetUnitAt(i);
						if (SkillSys.IsValidSkillTarget(actor, unit, tbl) && !aTarget.Contains(unit))
						{
							if (unit.Tbl.gender == eUnitGenderType.Female)
							{
								aTarget.Add(unit);
							}
						}
					}
				}
				break;
			case eSkillRange.Male:
				if (!CheckAutoHealAvailable(tbl, actor, bAuto))
				{
					return false;
				}
				{
					int nUnitCnt = UnitMgr.GetUnitCnt();
					for (int i = 0; i < nUnitCnt; i++)
					{
						unit = UnitMgr.GetUnitAt(i);
						if (SkillSys.IsValidSkillTarget(actor, unit, tbl) && !aTarget.Contains(unit))
						{
							if (unit.Tbl.gender == eUnitGenderType.Male)
							{
								aTarget.Add(unit);
							}
						}
					}
				}
				break;
			case eSkillRange.Human:
				if (!CheckAutoHealAvailable(tbl, actor, bAuto))
				{
					return false;
				}
				{
					int nUnitCnt = UnitMgr.GetUnitCnt();
					for (int i = 0; i < nUnitCnt; i++)
					{
						unit = UnitMgr.GetUnitAt(i);
						if (SkillSys.IsValidSkillTarget(actor, unit, tbl) && !aTarget.Contains(unit))
						{
							if (unit.Tbl.unitDataType == eUnitDataType.Human)
							{
								aTarget.Add(unit);
							}
						}
					}
				}
				break;
			case eSkillRange.Monster:
				if (!CheckAutoHealAvailable(tbl, actor, bAuto))
				{
					return false;
				}
				{
					int nUnitCnt = UnitMgr.GetUnitCnt();
					for (int i = 0; i < nUnitCnt; i++)
					{
						unit = UnitMgr.GetUnitAt(i);
						if (SkillSys.IsValidSkillTarget(actor, unit, tbl) && !aTarget.Contains(unit))
						{
							if (unit.Tbl.unitDataType == eUnitDataType.Monster)
							{
								aTarget.Add(unit);
							}
						}
					}
				}
				break;
			case eSkillRange.Circle:
				//타겟팅
				if (tbl.targeting == eSkillTarget.Ally)
				{
					//Auto Heal Available Check
					if (SkillSys.HaveActEff(tbl, eActEff.Heal) || SkillSys.HaveContEff(tbl, eContEff.DotHeal))
					{
						// Circle uses the same hurt-ally gate as All, but here it applies whatever
						// bAITageting says.
						int nTargetIndex = -1;
						float fHealthRatio = 1.0f;
						if (bAuto)
						{
							fHealthRatio = 0.6f;
						}
						
						int nUnitCnt = UnitMgr.GetUnitCnt();
						for (int i = 0; i < nUnitCnt; i++)
						{
							unit = UnitMgr.GetUnitAt(i);
							if (unit == null || !unit.bValid || unit.m_nCurHealth <= 0 || unit.Tbl.unitDataType == eUnitDataType.Pet || !SkillSys.IsValidSkillTarget(actor, unit, tbl))
							{
								continue;
							}
							
							float fRatio = (float)unit.m_nCurHealth / unit.Ability[(int)eAbility.Health_Max];
							if (fRatio < fHealthRatio)
							{
								nTargetIndex = i;
								fHealthRatio = fRatio;
							}
						}
						if (nTargetIndex == -1)
						{
							return false;
						}
					}
				}
				
				// Circle is centred on the actor. A size of zero or less adds nothing, so the cast
				// fails at the final empty check.
				if (tbl.fSkillSize > 0)
				{
					int nUnitCnt = UnitMgr.GetUnitCnt();
					for (int i = 0; i < nUnitCnt; i++)
					{
						unit = UnitMgr.GetUnitAt(i);
						if (unit != null && actor != null && Distance(actor.Position, unit) < tbl.fSkillSize && SkillSys.IsValidSkillTarget(actor, unit, tbl) && !aTarget.Contains(unit))
						{
							aTarget.Add(unit);
						}
					}
				}
				
				break;
			case eSkillRange.Area:
				//타겟팅
				if (tbl.targeting == eSkillTarget.Ally)
				{
					//Auto Heal Available Check
					if (SkillSys.HaveActEff(tbl, eActEff.Heal) || SkillSys.HaveContEff(tbl, eContEff.DotHeal))
					{
						int nTargetIndex = -1;
						float fHealthRatio = 1.0f;
						if (bAuto)
						{
							fHealthRatio = 0.6f;
						}
						
						int nUnitCnt = UnitMgr.GetUnitCnt();
						for (int i = 0; i < nUnitCnt; i++)
						{
							unit = UnitMgr.GetUnitAt(i);
							if (unit == null || !unit.bValid || unit.m_nCurHealth <= 0 || unit.Tbl.unitDataType == eUnitDataType.Pet || !SkillSys.IsValidSkillTarget(actor, unit, tbl))
							{
								continue;
							}
							
							float fRatio = (float)unit.m_nCurHealth / unit.Ability[(int)eAbility.Health_Max];
							if (fRatio < fHealthRatio)
							{
								nTargetIndex = i;
								fHealthRatio = fRatio;
							}
						}
						if (nTargetIndex == -1)
						{
							return false;
						}
					}
				}
				
				// Area needs a positive size. In auto mode the centre becomes the hit position of
				// the actor's closest skill target; otherwise it is the rPos the caller passed in.
				if (tbl.fSkillSize <= 0)
				{
					return false;
				}
				
				if (bAuto)
				{
					unit = actor.GetMyClosestSkillTarget(tbl);
					rPos = unit.HitPosition;
				}
				
				{
					int nUnitCnt = UnitMgr.GetUnitCnt();
					for (int i = 0; i < nUnitCnt; i++)
					{
						unit = UnitMgr.GetUnitAt(i);
						// Area compares hit positions rather than unit positions, both for the
						// centre and for each unit.
						if (unit != null && Distance(rPos, unit.HitPosition) < tbl.fSkillSize && SkillSys.IsValidSkillTarget(actor, unit, tbl) && !aTarget.Contains(unit))
						{
							aTarget.Add(unit);
						}
					}
				}
				break;
		}
		
		// Every range except Oneself ends here. A list that was already non-empty on entry
		// succeeds even when this call added nothing.
		if (aTarget.Count == 0)
		{
			return false;
		}

		return true;
	}

	#endregion
}

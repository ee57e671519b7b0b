/*
 * Resolves combat hits locally on the server's behalf. Each *_Server entry point takes a request
 * packet, looks units up through Stage, works out damage, heals, misses and buff changes, and
 * enqueues a response packet into one of four static queues. Update, called from outside, drains
 * those queues in a fixed order (attack, skill, skill list, buff removal) and passes each response
 * to the matching Stage handler. Damage on every path runs through ApplyDamage_Server and its
 * helpers, and skill effects run through ProcSkill, ProcActEff and ProcContEff, which may enqueue
 * buff removals while a hit is being worked out. Buff additions skip the queues and go to Stage at
 * once, while the queues and the units' ContEffect values, such as absorb shields drained in
 * place, are the state all these methods share.
 */
using System;
using System.Collections;


///////////////////////////////////////////////////////////////////////////////////////////////////////
// 스테이지 관련 이벤트 처리 클래스.
///////////////////////////////////////////////////////////////////////////////////////////////////////
class ClientBattleSys
{
    //////////////////////////////////////////////////////
    // Act Attack.
    ///////////////////////////////////////////////////////
    public static Queue m_ActAttackHit = new Queue( );

    //////////////////////////////////////////////////////
    // Act Skill.
    ///////////////////////////////////////////////////////
    public static Queue m_ActSkillHit = new Queue( );


    /// <summary>
    /// Holds multi-target skill results, one entry per request, with a DMG_INFO slot for each of up
    /// to 32 targets. Like the other queues it is a non-generic Queue, so only
    /// ACT_SKILL_HIT_LIST_RES_S_TO_C may be enqueued here, or the cast in Update throws
    /// InvalidCastException.
    /// </summary>
    public static Queue m_ActSkillHitList = new Queue( );

    //////////////////////////////////////////////////////
    // Act Buff Remove.
    ///////////////////////////////////////////////////////
    public static Queue m_ActBuffRemove = new Queue( );


    // / 업데이트.
    public static void Update( )
    {
        //////////////////////////////////////////////////////
        // Act Attack.
        ///////////////////////////////////////////////////////
        while (m_ActAttackHit.Count > 0)
        {
            // Count is re-read on every pass, so anything enqueued into this queue while the loop
            // runs is also handled in the same Update. Attack results are delivered first of the
            // four queues.
            NETWORK.Protocol.ACT_ATTACK_HIT_RES_S_TO_C recv = (NETWORK.Protocol.ACT_ATTACK_HIT_RES_S_TO_C)m_ActAttackHit.Dequeue( );

            // / 서버에 결과 응답 커맨드 넘겨줌.
            Stage.RecvActAttackRes(ref recv);
        }


        //////////////////////////////////////////////////////
        // Act Skill.
        ///////////////////////////////////////////////////////
        while (m_ActSkillHit.Count > 0)
        {
            // Besides direct skill hits, this queue also gets buff tick results from
            // RecvActBuffEffect_Server and chained skill casts fired from a normal attack, so an
            // entry here can carry 255 as its actor index.
            NETWORK.Protocol.ACT_SKILL_HIT_RES_S_TO_C recv = (NETWORK.Protocol.ACT_SKILL_HIT_RES_S_TO_C)m_ActSkillHit.Dequeue( );

            // / 서버에 결과 응답 커맨드 넘겨줌.
            Stage.RecvActSkillRes(ref recv);
        }


        // Multi-target results are drained after single-target ones, so Stage sees every
        // single-target skill result of this Update first.
        while (m_ActSkillHitList.Count > 0)
        {
            NETWORK.Protocol.ACT_SKILL_HIT_LIST_RES_S_TO_C recv = (NETWORK.Protocol.ACT_SKILL_HIT_LIST_RES_S_TO_C)m_ActSkillHitList.Dequeue( );

            // / 서버에 결과 응답 커맨드 넘겨줌.
            Stage.RecvActSkillListRes(ref recv);
        }

        //////////////////////////////////////////////////////
        // Act Buff Remove.
        ///////////////////////////////////////////////////////
        while (m_ActBuffRemove.Count > 0)
        {
            // Buff removals are drained last, after every hit result of this Update. Removals
            // queued while damage was being worked out (a shield used up, a one-time immunity
            // spent, a skill chain consumed) therefore reach Stage only after the hit that caused
            // them.
            NETWORK.Protocol.ACT_BUFF_REMOVE_RES_S_TO_C recv = (NETWORK.Protocol.ACT_BUFF_REMOVE_RES_S_TO_C)m_ActBuffRemove.Dequeue( );

            // / 서버에 결과 응답 커맨드 넘겨줌.
            Stage.RecvActBuffRemoveRes(ref recv);
        }
    }



    /// /////////////////////////////////////////////////////////////////////////////////////////////////////////
    // 전투 처리.  ( 일반 공격 처리 )
    // 20140422. 데미지 관련은 모두 서버 로직으로 넘김.
    // 클라이언트는 통신만 담당.
    #region //-- 전투 처리.  ( 일반 공격 처리 )
    /// /////////////////////////////////////////////////////////////////////////////////////////////////////////
    // 액션 어택 공격 패킷이 도착 함.  ( Server )
    public static void RecvActAttackHit_Server(ref NETWORK.Protocol.ACT_ATTACK_HIT_REQ_C_TO_S recv)
    {
        // Either lookup may give null. CanHit below returns false for any null unit, and it runs
        // before the first dereference of actor or target, so no separate null check is needed
        // here.
        CUnit actor = Stage.GetUnitByIdx( recv.byActorIdx );      // 공격자.
        CUnit target = Stage.GetUnitByIdx( recv.byTargetIdx );      // 공격 대상.


        // / critical하면 true.
        bool bCri = false;
        // Starts as a plain hit. The checks below can turn it into Miss or Dodge, and when the hit
        // lands ApplyDamage_Server replaces it with Dmg or with an immune or absorb type.
        eDmgType dt = eDmgType.Dmg;

        // / 응답 커맨드 생성.
        var res = new NETWORK.Protocol.ACT_ATTACK_HIT_RES_S_TO_C( true );
        res.DmgInfo.byActionResult = (byte)eActResult.Success;
        // The hit counters are echoed from the request so the result names which hit of a
        // multi-hit attack it belongs to. byHitCntMax is also passed to ApplyDamage_Server to
        // split the damage.
        res.DmgInfo.byHitCntMax = recv.byHitCntMax;
        res.DmgInfo.byCurHit = recv.byCurHit;

        // Stays true only while the hit lands. Once a Miss or Dodge clears it, the skill chain and
        // ApplyDamage_Server are skipped, yet a result is still enqueued; its nDmg then carries
        // the raw AD value read below, and byDmgType holds Miss or Dodge.
        bool bAction = true;

        // When the target cannot be hit the method returns before anything is queued, so no attack
        // result reaches the stage for this hit; the Fail result set above is discarded.
        if (false == CanHit( actor, target ))
        {
            res.DmgInfo.byActionResult = (byte)eActResult.Fail;
            bAction = false;
            return;
        }

        // / 착란 상태이면 miss.
        if (actor.ContEffect[22].IsActive( ))
        {
            // Each later check runs only while dt is not already Miss, so the first check that
            // fails decides the result type and no further random roll is spent.
            dt = eDmgType.Miss;
            bAction = false;
        }

        // / 시전자 명중 및 피격자 회피 계산. ( Miss )
        if (dt != eDmgType.Miss && false == CUnit.CalcHit( actor, target ))
        {
            dt = eDmgType.Miss;
            bAction = false;
        }

        // / 피격자 회피 상태이면 miss.
        if (dt != eDmgType.Miss && target.ContEffect[34].IsActive( ) && UnityEngine.Random.Range( 0, 100 ) <= target.ContEffect[34].fMultiValue * 100)
        {
            // Integer Range(0, 100) yields 0 to 99. With fMultiValue 0.3 the threshold is 30, so
            // rolls 0 through 30 pass and 31 of 100 attacks become Dodge.
            dt = eDmgType.Dodge;
            bAction = false;
        }
        // ////////////////////////////////////////////////////////////////////////////////////////
        // // 20140626. SkillChain 처리.
        // ////////////////////////////////////////////////////////////////////////////////////////
        float rDmg = actor.Ability[ (int)eAbility.AD ];

        // The chain runs only on the first hit (byCurHit 0) of an attack that landed, and only
        // while the attacker's slot 39 is active. Its strFunction names the skill whose stacks on
        // the target are counted.
        if (bAction == true && recv.byCurHit == 0 && actor.ContEffect[39].IsActive( ))
        {
            // The chained skill is looked up by name; if the table has no such entry, the whole
            // chain step does nothing.
            CSkillData skillTbl = SkillTbl.GetData( actor.ContEffect[39].strFunction );

            if (skillTbl != null)
            {
                // Looks for the chained skill among the target's buffs, not the attacker's, so
                // stacks are counted per target.
                CBuff buff = target.m_BuffCtrl.GetBuff( skillTbl );


                // When the target's stack count equals fFunc - 1, the stacks are spent: a removal
                // is queued and bonus damage added. Example: fFunc 3 with 2 stacks, AD 100,
                // fAddValue 20 and fMultiValue 0.5 give rDmg 100 + 20 + 50 = 170. With no buff, or
                // any other count, the chained skill is cast instead.
                if (buff != null && buff.nOverlapCnt == actor.ContEffect[39].fFunc - 1)
                {
                    NETWORK.Protocol.ACT_BUFF_REMOVE_RES_S_TO_C buffRecv = new NETWORK.Protocol.ACT_BUFF_REMOVE_RES_S_TO_C(true);
                    buffRecv.byActorIdx = Stage.GetUnitIdx( actor );
                    buffRecv.byTargetIdx = Stage.GetUnitIdx( target );
                    buffRecv.wSkillIdx = (ushort)skillTbl.nIdx;
                    buffRecv.byExplosion = (byte)eExplosion.No;

                    m_ActBuffRemove.Enqueue( buffRecv );

                    // The bonus is added before ApplyDamage_Server, so it is split by byHitCntMax
                    // and passes through the level penalty, crit and defence just like the base
                    // AD.
                    rDmg += actor.ContEffect[39].fAddValue + actor.Ability[(int)eAbility.AD]*actor.ContEffect[39].fMultiValue;
                }
                else
                {

                    // Builds a synthetic skill request and resolves it at once. bySkillIdx
                    // byte.MaxValue is outside 0..6, so RecvActSkillHit_Server takes the table
                    // through wSkillIdx and uses skill level 0, which drops every fIncrease term.
                    NETWORK.Protocol.ACT_SKILL_HIT_REQ_C_TO_S lSkillRecv = new NETWORK.Protocol.ACT_SKILL_HIT_REQ_C_TO_S( true );
                    lSkillRecv.byActorIdx = Stage.GetUnitIdx( actor );                            // 시전자 인덱스.
                    lSkillRecv.byTargetIdx = Stage.GetUnitIdx( target );                             // 시전 대상 인덱스.
                    lSkillRecv.bySkillIdx = byte.MaxValue;                                     // 스킬 인덱스.
                    lSkillRecv.wSkillIdx = (ushort)skillTbl.nIdx;                                        // 스킬 인덱스 번호.
                    lSkillRecv.byCurHit = 0;
                    // One hit with byCurHit 0 means the damage is not split and ProcSkill may
                    // apply the skill's continuous effect as a buff. The skill result is enqueued
                    // in m_ActSkillHit before this attack's own result is enqueued.
                    lSkillRecv.byHitCntMax = 1;

                    // 스킬 사용.
                    RecvActSkillHit_Server( ref lSkillRecv );
                }
            }

        }


        // / 데미지 처리.
        int nLifeSteal = 0;
        // Only ApplyDamage_Server fills these; on a Miss or Dodge they stay 0 in the result.
        int nReflectDmg = 0;
        if (bAction == true)
            ApplyDamage_Server( actor, target, eDmgKind.AD, recv.byHitCntMax, ref rDmg, ref dt, ref nLifeSteal, ref nReflectDmg, ref bCri );

        // / 액션 어택 hit 응답 커맨드 셋팅.
        res.byActorIdx = Stage.GetUnitIdx( actor );
        res.DmgInfo.byTargetIdx = Stage.GetUnitIdx( target );
        // The cast truncates toward zero, so 170.9 becomes 170.
        res.DmgInfo.nDmg = (int)rDmg;
        res.DmgInfo.nLifeSteal = nLifeSteal; // 20140619 흡혈 추가.
        res.DmgInfo.nReflectDmg = nReflectDmg;
        res.DmgInfo.byDmgType = (byte)dt;
        res.nActSerial = 0;
        res.DmgInfo.bCri = (byte)((bCri == true) ? 1 : 0);
        res.DmgInfo.byAttribute = (byte)actor.Info.attribute;
        res.DmgInfo.byDmgKind = 0;
        res.DmgInfo.byBlocking = 0; // 방어.


        // / 커맨드 큐에 저장.
        m_ActAttackHit.Enqueue( res );


        // / 20150128. file_check.
        Stage.AccuMulateDamage(actor, res.DmgInfo);
    }
    #endregion



    /// /////////////////////////////////////////////////////////////////////////////////////////////////////////
    // 전투 처리.  ( 스킬 처리 )
    // 20140422. 데미지 관련은 모두 서버 로직으로 넘김.
    // 클라이언트는 통신만 담당.
    #region //-- 전투 처리.  ( 스킬 처리 )
    /// /////////////////////////////////////////////////////////////////////////////////////////////////////////
    // 액션 스킬 공격 패킷이 도착 함.  ( Server )
    public static void RecvActSkillHit_Server(ref NETWORK.Protocol.ACT_SKILL_HIT_REQ_C_TO_S recv)
    {
        // The actor may be null here. Every later use of it is guarded, so a skill can still
        // resolve against a target with no caster, using 0 as its skill level.
        CUnit actor = Stage.GetUnitByIdx( recv.byActorIdx );    // 시전자.

        // / 시전자가 액티브 스킬일 경우.
        CSkillData tbl = null;

        // A zero wSkillIdx with an active slot of 0..6 takes the table from the caster's equipped
        // skill. Any other request, including one with no actor, looks the table up by wSkillIdx.
        if (recv.wSkillIdx == 0 && recv.bySkillIdx >= 0 && recv.bySkillIdx < 7 && actor != null)
        {
            tbl = actor.Skill[recv.bySkillIdx].tbl; // 액티브 스킬 테이블 인덱스.

        }
        else
        {
            tbl = SkillTbl.GetData( recv.wSkillIdx );
        }



        // / 스킬 테이블이 없으면 리턴.
        if (tbl == null)
            return;

        // / 시전 대상.
        CUnit target = Stage.GetUnitByIdx( recv.byTargetIdx );

        // / 시전 대상이 없으면 리턴.
        if (target == null)
            return;

        // Skill chain for skills: the caster's own SkillChain buff can swap the cast skill for
        // another once enough stacks exist. This runs before CanUseSkillToTarget, so the checks
        // below apply to the swapped table.
        if (actor != null)
        {
            // ////////////////////////////////////////////////////////////////////////////////////////
            // // 20140626. SkillChain 처리.
            // ////////////////////////////////////////////////////////////////////////////////////////
            CBuff buffSkillChain = actor.m_BuffCtrl.GetBuff( eContEff.SkillChain );

            // Needs both the buff and its table, because buffSkillChain.tbl.nIdx names the buff in
            // the removal below.
            if (buffSkillChain != null && buffSkillChain.tbl != null)
            {
                // Finds which of the buff's three continuous effects is the SkillChain one, since
                // its fields hold the thresholds. If none is, the chain is ignored.
                int nIdxSkillChain = -1;
                for (int i = 0; i < 3; ++i)
                {
                    if (buffSkillChain.aContEff[i].eEffect == eContEff.SkillChain)
                    {
                        nIdxSkillChain = i;
                        break;
                    }
                }

                if (nIdxSkillChain != -1)
                {
                    // Fires when the stack count reaches fFunc - 1 and the slot stored in
                    // fMultiValue, cast to byte, equals the slot used. Example: fFunc 4, 3 stacks,
                    // fMultiValue 2.0 and a cast from slot 2 swap in the skill named by
                    // strFunction.
                    if (buffSkillChain.nOverlapCnt >= buffSkillChain.aContEff[nIdxSkillChain].fFunc - 1 &&
                        (byte)buffSkillChain.aContEff[nIdxSkillChain].fMultiValue == recv.bySkillIdx)
                    {
                        CSkillData skillTbl = SkillTbl.GetData( buffSkillChain.aContEff[nIdxSkillChain].strFunction );

                        if (skillTbl != null)
                        {
                            // If the named skill is not in the table, the original stays, but the
                            // removal below is still queued.
                            tbl = skillTbl;
                        }



                        // The buff is removed only on the last hit. With byHitCntMax 3 that is
                        // byCurHit 2, so every hit of a multi-hit cast uses the swapped table and
                        // the removal is queued once.
                        if (recv.byHitCntMax == recv.byCurHit + 1)
                        {
                            NETWORK.Protocol.ACT_BUFF_REMOVE_RES_S_TO_C buffRecv = new NETWORK.Protocol.ACT_BUFF_REMOVE_RES_S_TO_C(true);
                            buffRecv.byActorIdx = Stage.GetUnitIdx( actor );
                            // The target index is the caster too, because the SkillChain buff sits
                            // on the caster.
                            buffRecv.byTargetIdx = Stage.GetUnitIdx( actor );
                            buffRecv.wSkillIdx = (ushort)buffSkillChain.tbl.nIdx;
                            buffRecv.byExplosion = (byte)eExplosion.No;

                            m_ActBuffRemove.Enqueue( buffRecv );
                        }
                    }
                }
            }

        }
        // / 타겟 시전이 가능한지 체크.
        if (false == CanUseSkillToTarget( target, tbl ))
            return;

        // / 스킬 응답 커맨드 생성.
        var res = new NETWORK.Protocol.ACT_SKILL_HIT_RES_S_TO_C( true );
        res.DmgInfo.byActionResult = (byte)eActResult.Success;

        // Like the normal attack, a Fail here returns before enqueuing, so the filled res is not
        // sent to the stage.
        if (actor != null && false == CanHit( actor, target ))
        {
            res.DmgInfo.byActionResult = (byte)eActResult.Fail;
            res.DmgInfo.byHitCntMax = recv.byHitCntMax;
            res.DmgInfo.byCurHit = recv.byCurHit;
            res.byActorIdx = Stage.GetUnitIdx( actor );

            return;
        }

        // / DMG_INFO 생성.
        var dmgInfo = new NETWORK.Protocol.DMG_INFO( true );

        if (actor != null)
        {
            dmgInfo.byAttribute = (byte)actor.Info.attribute;
        }
        // The counters are set before ProcSkill because its effects read byHitCntMax to split
        // values and byCurHit to allow buffs only on the first hit.
        dmgInfo.byHitCntMax = recv.byHitCntMax;
        dmgInfo.byCurHit = recv.byCurHit;


        // Slot 96 on the target gives a chance to answer an enemy skill with AbsoluteKill. When it
        // procs, byDmgType becomes AbsoluteKill and ProcSkill is skipped, so the skill deals no
        // damage and adds no buff. It cannot proc on skills that carry AbsoluteKill themselves, on
        // casts from a unit of the same UnitType, or, when slot 96's fFunc is 1, on skills with
        // RemoveBuff.
        bool bprocSkill = false;
        if (false == SkillSys.HaveActEff( tbl, eActEff.AbsoluteKill ))
        {
            if (null != actor)
            {
                if (target.ContEffect[96].IsActive( ) && actor.UnitType != target.UnitType)
                {
                    if (target.ContEffect[96].fFunc != 1f || false == SkillSys.HaveActEff( tbl, eActEff.RemoveBuff ))
                    {
                        // Same roll shape as the dodge check: fMultiValue 0.25 lets rolls 0 to 25
                        // pass, which is 26 of 100 casts.
                        if (UnityEngine.Random.Range( 0, 100 ) <= target.ContEffect[96].fMultiValue * 100)
                        {
                            dmgInfo.byDmgType = (byte)eDmgType.AbsoluteKill;

                            bprocSkill = true;
                        }
                    }
                }
            }
        }

        if (false == bprocSkill)
        {
            // The level stays 0 for table-sourced casts such as chained skills with bySkillIdx
            // 255, so CalcSkillEffectValue and the buff duration add no per-level increase.
            byte byUseSLv = 0;
            if (recv.bySkillIdx >= 0 && recv.bySkillIdx < 7 && actor != null)
            {
                byUseSLv = (byte)actor.Info.GetSkillLevel(recv.bySkillIdx);
            }

            // / 스킬 처리.
            ProcSkill( actor, target, byUseSLv, tbl, ref dmgInfo );
        }

        // / 액티브 스킬 응답 커맨드 셋팅.
        res.byActorIdx = Stage.GetUnitIdx( actor );                         // 시전자 인덱스.
        // Both indices are echoed from the request, so after a skill-chain swap the result still
        // names the skill that was requested, not the table that was used.
        res.bySkillIdx = recv.bySkillIdx;                              // 액티브 스킬 인덱스.
        res.wSkillIdx = recv.wSkillIdx;                                // 스킬 인덱스.
        res.nActSerial = 0;
        res.DmgInfo.byTargetIdx = recv.byTargetIdx;                           // 타격 대상 인덱스.
        if (actor != null)
        {
            res.DmgInfo.byAttribute = (byte)actor.Info.attribute;
        }                 // 시전자 속성.
        res.DmgInfo.nDmg = dmgInfo.nDmg;                                // 데미지.
        res.DmgInfo.nLifeSteal = dmgInfo.nLifeSteal;                          // 흡혈.
        res.DmgInfo.nReflectDmg = dmgInfo.nReflectDmg;                         // 반사.
        res.DmgInfo.byDmgType = dmgInfo.byDmgType;                            // 대미지 종류.
        res.DmgInfo.bCri = dmgInfo.bCri;                                 // 크리티컬.
        res.DmgInfo.byDmgKind = dmgInfo.byDmgKind;                            // 데미지 종류.
        res.DmgInfo.nHeal = dmgInfo.nHeal;                                 // 힐.
        res.DmgInfo.byHealType = dmgInfo.byHealType;                            // 힐링 종류.
        res.DmgInfo.byBlocking = dmgInfo.byBlocking;                            // 방어.
        res.DmgInfo.byHitCntMax = recv.byHitCntMax;
        res.DmgInfo.byCurHit = recv.byCurHit;

        // / 커맨드 큐에 저장.
        m_ActSkillHit.Enqueue( res );


        // / 20150128. file_check.
        Stage.AccuMulateDamage(actor, res.DmgInfo);
    }
    #endregion // 전투 처리.  ( 스킬 처리 )

    /// /////////////////////////////////////////////////////////////////////////////////////////////////////////
    // 액션 스킬 ( 다중타겟 ).  ( Server )
    public static void RecvActSkillHitList_Server(ref NETWORK.Protocol.ACT_SKILL_HIT_LIST_REQ_C_TO_S recv)
    {
        // Same flow as RecvActSkillHit_Server, but one request names up to 32 targets and one
        // response holds a DMG_INFO for each target slot. Each target is rolled and resolved on
        // its own.
        CUnit actor = Stage.GetUnitByIdx(recv.byActorIdx);

        // / 시전자가 액티브 스킬일 경우.
        CSkillData tbl = null;
        // This check also requires actor.Info, which the level lookup below reads; without it the
        // table comes from wSkillIdx.
        if(actor != null && actor.Info != null && recv.wSkillIdx == 0 && recv.bySkillIdx >= 0 && recv.bySkillIdx < 7 )
        {
            tbl = actor.Skill[recv.bySkillIdx].tbl; // 액티브 스킬 테이블 인덱스.
        }
        else
        {
            tbl = SkillTbl.GetData(recv.wSkillIdx);
        }
        
        // Unlike the single-target path, the chain runs before the null-table check, so a chain
        // swap can supply a table even when the first lookup found none.
        if(actor != null)
        {
            // ////////////////////////////////////////////////////////////////////////////////////////
            // // 20140626. SkillChain 처리.
            // ////////////////////////////////////////////////////////////////////////////////////////
            CBuff buffSkillChain = actor.m_BuffCtrl.GetBuff( eContEff.SkillChain );

            if(buffSkillChain != null && buffSkillChain.tbl != null)
            {
                int nIdxSkillChain = -1;
                for(int i = 0; i < 3; ++i)
                {
                    if(buffSkillChain.aContEff[i].eEffect == eContEff.SkillChain)
                    {
                        nIdxSkillChain = i;
                        break;
                    }
                }

                if(nIdxSkillChain != -1)
                {
                    if(buffSkillChain.nOverlapCnt >= buffSkillChain.aContEff[nIdxSkillChain].fFunc - 1 &&
                        (byte)buffSkillChain.aContEff[nIdxSkillChain].fMultiValue == recv.bySkillIdx)
                    {
                        CSkillData skillTbl = SkillTbl.GetData( buffSkillChain.aContEff[nIdxSkillChain].strFunction );

                        if(skillTbl != null)
                        {
                            tbl = skillTbl;
                        }

                        // As in the single-target path, the removal is queued once, on the last
                        // hit of the cast.
                        if(recv.byHitCntMax == recv.byCurHit + 1)
                        {
                            NETWORK.Protocol.ACT_BUFF_REMOVE_RES_S_TO_C buffRecv = new NETWORK.Protocol.ACT_BUFF_REMOVE_RES_S_TO_C( true );
                            buffRecv.byActorIdx = Stage.GetUnitIdx( actor );
                            buffRecv.byTargetIdx = Stage.GetUnitIdx( actor );
                            buffRecv.wSkillIdx = (ushort)buffSkillChain.tbl.nIdx;
                            buffRecv.byExplosion = (byte)eExplosion.No;

                            m_ActBuffRemove.Enqueue( buffRecv );
                        }
                    }
                }
            }

        }


        // / 스킬 테이블이 없으면 리턴.
        if (tbl == null)
            return;

        // / 스킬 응답 커맨드 생성.
        var res = new NETWORK.Protocol.ACT_SKILL_HIT_LIST_RES_S_TO_C( true );
        res.byActorIdx = Stage.GetUnitIdx( actor );                             // 시전자 인덱스.
        res.bySkillIdx = recv.bySkillIdx;                                  
        res.wSkillIdx = recv.wSkillIdx;                                   

        // Target slots skipped below, for an index of byte.MaxValue or a unit that cannot be
        // found, keep whatever values the response constructor gave them.
        res.nActSerial = 0;

        // / 시전 대상 돌림.
        for (int i = 0; i < 32; ++i)
        {
            // / 시전 대상이 없으면 패스.
            if (byte.MaxValue == recv.aTargetIdx[i])
                continue;

            // / 시전 대상 얻음.
            CUnit target = Stage.GetUnitByIdx( recv.aTargetIdx[i] );

            // / 타겟 없으면 패스.
            if (target == null)
                continue;


            // A unit that cannot be hit gets a Fail entry but is not counted in AccuMulateDamage.
            if (actor != null && false == CanHit( actor, target ))
            {
                res.aDmgInfo[i].byActionResult = (byte)eActResult.Fail;
                res.aDmgInfo[i].byHitCntMax = recv.byHitCntMax;
                res.aDmgInfo[i].byCurHit = recv.byCurHit;
            }
            else
            {
                // / DMG_INFO 생성.
                var dmgInfo = new NETWORK.Protocol.DMG_INFO( true );
                // A fresh DMG_INFO for each target, so damage added by several act effects does
                // not carry over from one target to the next.
                dmgInfo.byHitCntMax = recv.byHitCntMax;
                dmgInfo.byCurHit = recv.byCurHit;
                if (actor != null && actor.Info != null)
                {
                    dmgInfo.byAttribute = (byte)actor.Info.attribute;
                }

                // The slot 96 roll is made separately for each target, so one cast can be answered
                // by some targets and not by others.
                bool bprocSkill = false;
                if (false == SkillSys.HaveActEff( tbl, eActEff.AbsoluteKill ))
                {
                    if (null != actor)
                    {
                        if (target.ContEffect[96].IsActive( ) && actor.UnitType != target.UnitType)
                        {
                            if (target.ContEffect[96].fFunc != 1f || false == SkillSys.HaveActEff( tbl, eActEff.RemoveBuff ))
                            {
                                if (UnityEngine.Random.Range( 0, 100 ) <= target.ContEffect[96].fMultiValue * 100)
                                {
                                    dmgInfo.byDmgType = (byte)eDmgType.AbsoluteKill;

                                    bprocSkill = true;
                                }
                            }
                        }
                    }
                }

                if (false == bprocSkill)
                {
                    byte byUseSLv = 0;
                    if (actor != null && recv.bySkillIdx >= 0 && recv.bySkillIdx < 7)
                    {
                        byUseSLv = (byte)actor.Info.GetSkillLevel(recv.bySkillIdx);
                    }

                    // / 스킬 처리.
                    ProcSkill( actor, target, byUseSLv, tbl, ref dmgInfo );
                }

                // / 액티브 스킬 응답 커맨드 셋팅.
                res.aDmgInfo[i].byTargetIdx = recv.aTargetIdx[i];      // 타격 대상 인덱스.
                if (actor != null)
                {
                    res.aDmgInfo[i].byAttribute = (byte)actor.Info.attribute;
                }         // 시전자 속성.
                res.aDmgInfo[i].nDmg = dmgInfo.nDmg;                        // 데미지.
                res.aDmgInfo[i].nLifeSteal = dmgInfo.nLifeSteal;                  // 흡혈.
                res.aDmgInfo[i].nReflectDmg = dmgInfo.nReflectDmg;                 // 반사.
                res.aDmgInfo[i].byDmgType = dmgInfo.byDmgType;                    // 데미지 종류.
                res.aDmgInfo[i].bCri = dmgInfo.bCri;                         // 크리티컬.
                res.aDmgInfo[i].byDmgKind = dmgInfo.byDmgKind;                    // 데미지 종류.
                res.aDmgInfo[i].nHeal = dmgInfo.nHeal;                         // 힐.
                res.aDmgInfo[i].byHealType = dmgInfo.byHealType;                    // 힐링 종류.
                res.aDmgInfo[i].byBlocking = dmgInfo.byBlocking;                    // 방어.
                // Success is written for every resolved target, including one whose slot 96 proc
                // replaced the skill.
                res.aDmgInfo[i].byActionResult = (byte)eActResult.Success;
                res.aDmgInfo[i].byHitCntMax = dmgInfo.byHitCntMax;
                // These equal the request's counters, so all resolved slots in one response share
                // the same hit number.
                res.aDmgInfo[i].byCurHit = dmgInfo.byCurHit;

                // / 20150128. file_check.
                Stage.AccuMulateDamage(actor, res.aDmgInfo[i]);
            }
        }

        // / 커맨드 큐에 저장.
        m_ActSkillHitList.Enqueue( res );
    }
    /// <summary>
    /// Resolves one tick of a running buff. The buff is found by skill table on the unit at
    /// byActorIdx, and the tick hits buff.target with buff.attacker as its source, so the unit
    /// holding the buff and the unit it affects can differ. Nothing is enqueued when the table,
    /// that unit, the buff or its target is missing or invalid.
    /// </summary>
    public static void RecvActBuffEffect_Server(ref NETWORK.Protocol.ACT_BUFF_EFFECT_REQ_C_TO_S recv)
    {
        CSkillData tbl = SkillTbl.GetData( recv.wSkillIdx );

        // / 스킬 테이블이 없으면 리턴.
        if (tbl == null)
            return;

        CUnit actor = Stage.GetUnitByIdx( recv.byActorIdx );

        // / 버프 시전자 없으면 리턴.
        if (actor == null || actor.Info == null || actor.Info.tbl == null || actor.bValid == false)
            return;

        CBuff buff = actor.m_BuffCtrl.GetBuff( tbl );

        // / 버프 없으면 리턴.
        if (buff == null || buff.IsValid( ) == false || buff.target == null || buff.target.Info == null || buff.target.Info.tbl == null || buff.target.bValid == false)
            return;

        // / DMG_INFO 생성.
        var dmgInfo = new NETWORK.Protocol.DMG_INFO( true );
        if (actor != null && actor.Info != null && actor.Info.tbl != null && actor.bValid == true)
        {
            dmgInfo.byAttribute = (byte)actor.Info.attribute;
        }
        // A single hit with byCurHit 0, so ApplyDamage_Server and the heal path skip their per-hit
        // split.
        dmgInfo.byHitCntMax = 1;
        dmgInfo.byCurHit = 0;

        // / 버프 시전자,대상,데미지.
        for (int i = 0; i < 3; ++i)
        {
            // Runs the table's three continuous effects at the buff's stored level.
            // Damage-over-time effects add to nDmg, heal-over-time effects overwrite nHeal, and
            // others add nothing; for example, a burn of 30 plus a poison of 20 gives nDmg 50.
            ProcContEff( buff.attacker, buff.target, buff.bySkillLv, buff.tbl, ref buff.tbl.aContEffect[i], ref dmgInfo );
        }

        // / 스킬 응답 커맨드 생성.
        var res = new NETWORK.Protocol.ACT_SKILL_HIT_RES_S_TO_C( true );

        res.DmgInfo.byActionResult = (byte)eActResult.Success;

        // The caster and slot are written as 255 rather than as unit indices, and the result goes
        // into the skill-hit queue, not the attack or list queue.
        res.byActorIdx = 255;        // 시전자 인덱스.
        res.bySkillIdx = 255;        // 액티브 스킬 인덱스.
        res.wSkillIdx = recv.wSkillIdx;      // 스킬 인덱스.
        res.nActSerial = 0;
        res.DmgInfo.byTargetIdx = Stage.GetUnitIdx( buff.target );      // 타격 대상 인덱스.
        if (buff.attacker != null && buff.attacker.Info != null && buff.attacker.Info.tbl != null && buff.attacker.bValid == true)
        {
            res.DmgInfo.byAttribute = (byte)buff.attacker.Info.attribute;
        }     // 시전자 속성.
        res.DmgInfo.nDmg = dmgInfo.nDmg;          // 데미지.
        res.DmgInfo.nLifeSteal = dmgInfo.nLifeSteal;    // 흡혈.
        res.DmgInfo.nReflectDmg = dmgInfo.nReflectDmg;   // 반사.
        res.DmgInfo.byDmgType = dmgInfo.byDmgType;      // 대미지 종류.
        res.DmgInfo.bCri = dmgInfo.bCri;           // 크리티컬.
        res.DmgInfo.byDmgKind = dmgInfo.byDmgKind;      // 데미지 종류.
        res.DmgInfo.nHeal = dmgInfo.nHeal;           // 힐.
        res.DmgInfo.byHealType = dmgInfo.byHealType;      // 힐링 종류.
        res.DmgInfo.byBlocking = dmgInfo.byBlocking;      // 방어.

        // / 커맨드 큐에 저장.
        m_ActSkillHit.Enqueue( res );
    }



    /// /////////////////////////////////////////////////////////////////////////////////////////////////////////
    // 전투 처리.  ( 버프 제거 )
    #region //-- 전투 처리.  ( 버프 제거 )
    /// /////////////////////////////////////////////////////////////////////////////////////////////////////////
    // 액션 버프 제거 패킷이 도착 함.  ( Server )
    public static void RecvActBuffRemove_Server(ref NETWORK.Protocol.ACT_BUFF_REMOVE_REQ_C_TO_S recv)
    {
        // / 액티브 Remove 응답 커맨드 생성.
        var res = new NETWORK.Protocol.ACT_BUFF_REMOVE_RES_S_TO_C( true );

        // Passes the request's indices and skill through unchanged. Nothing is checked or looked
        // up, and byExplosion is fixed to No.
        res.byActorIdx = recv.byActorIdx;              // 시전자 인덱스.
        res.byTargetIdx = recv.byTargetIdx;               // 시전 대상 인덱스.
        res.byExplosion = (byte)eExplosion.No;
        res.wSkillIdx = recv.wSkillIdx;

        // / 커맨드 큐에 저장.
        m_ActBuffRemove.Enqueue( res );
    }
    #endregion // 전투 처리.  ( 버프 제거 )


    /// /////////////////////////////////////////////////////////////////////////////////////////////////////////
    // 20140506.
    private static bool CanHit(CUnit actor, CUnit target)
    {
        // Missing units or tables count as unhittable, which callers turn into Fail.
        if (actor == null || target == null || actor.Tbl == null || target.Tbl == null)
            return false;

        // A flying target can be hit only by a unit whose attack type is Range. A ground target
        // can be hit by any unit that has a table.
        if (target.m_bFly)
        {
            if (actor.Tbl.attackType == eAttackType.Range)
                return true;
            else
                return false;
        }

        return true;
    }


    // 20140506.
    private static bool CanUseSkillToTarget(CUnit target, CSkillData tbl)
    {
        if (tbl == null)
            return false;

        if (target == null || target.bValid == false)
            return false;

        // / 절대 피해는 체크하지 않음.
        if (SkillSys.HaveActEff( tbl, eActEff.AbsoluteKill ) == true)
            return true;


        // If any of the three act effects is Resurrect, only a target with health of 0 or below is
        // valid, and a living target rejects the skill. A skill with AbsoluteKill passes the check
        // above before this, even on a living target.
        bool bResurrect = false;
        // / 부활 스킬이 있으면 체크 안함.
        for (int j = 0; j < 3; ++j)
        {
            if (tbl.aActEffect[j].eEffect == eActEff.Resurrect)
                bResurrect = true;
        }

        if (bResurrect == true)
        {
            if (target.m_nCurHealth <= 0)
                return true;
            else
                return false;
        }

        // Every other skill is allowed on any valid target.
        return true;
    }


    /// /////////////////////////////////////////////////////////////////////////////////////////////////////////
    // 20140421.
    public static float CalcSkillEffectValue(CUnitInfo actor, byte bySkillLv, int nAttackKind, float fAddValue, float fMultiValue, float fIncrease)
    {
        // fIncrease scales only the parts that are not zero. Example: fAddValue 50, fMultiValue
        // 1.2, fIncrease 0.1 and level 5 give 50.5 and 1.7.
        if (fAddValue != 0)
            fAddValue += fIncrease * bySkillLv;
        if (fMultiValue != 0)
            fMultiValue += fIncrease * bySkillLv;

        float rValue = 0f;

        if (actor != null)
        {
            // For AD or AP, the ability is the base. With AD 200 the example gives 200 + 50.5 +
            // 200 * 1.7 = 590.5. When fAddValue is 0 the base is not added, and only 200 * 1.7 =
            // 340 remains.
            if (nAttackKind == (byte)eDmgKind.AD)
            {
                if (fAddValue == 0)
                    rValue = actor.aAbility[(int)eAbility.AD] * fMultiValue;
                else
                    rValue = (actor.aAbility[(int)eAbility.AD] + fAddValue + actor.aAbility[(int)eAbility.AD] * fMultiValue);
            }
            else if (nAttackKind == (byte)eDmgKind.AP)
            {
                if (fAddValue == 0)
                    rValue = actor.aAbility[(int)eAbility.AP] * fMultiValue;
                else
                    rValue = (actor.aAbility[(int)eAbility.AP] + fAddValue + actor.aAbility[(int)eAbility.AP] * fMultiValue);
            }
            else
            {
                // Any other kind, and the no-actor branch below, ignore abilities and return
                // fAddValue + fMultiValue, or fMultiValue alone when fAddValue is 0.
                if (fAddValue == 0)
                    rValue = fMultiValue;
                else
                    rValue = fAddValue + fMultiValue;
            }
        }
        else
        {
            if (fAddValue == 0)
                rValue = fMultiValue;
            else
                rValue = fAddValue + fMultiValue;
        }

        return rValue;
    }


    // 20150204.
    public static float CalcGuildSkillEffectValue(byte bySkillLv, int nAttackKind, float fAddValue, float fMultiValue, float fIncrease)
    {
        // Level scaling works as in CalcSkillEffectValue, but no unit is involved. For AD and AP a
        // nonzero fAddValue wins outright and fMultiValue is dropped, so 10 and 0.2 with fIncrease
        // 0 return 10. Other kinds add both parts.
        if (fAddValue != 0)
            fAddValue += fIncrease * bySkillLv;
        if (fMultiValue != 0)
            fMultiValue += fIncrease * bySkillLv;

        float rValue = 0f;

        {
            if (nAttackKind == (byte)eDmgKind.AD)
            {
                if (fAddValue == 0)
                    rValue = fMultiValue;
                else
                    rValue = fAddValue;
            }
            else if (nAttackKind == (byte)eDmgKind.AP)
            {
                if (fAddValue == 0)
                    rValue = fMultiValue;
                else
                    rValue = fAddValue;
            }
            else
            {
                if (fAddValue == 0)
                    rValue = fMultiValue;
                else
                    rValue = fAddValue + fMultiValue;
            }
        }


        return rValue;
    }


    // 20140422.
    public static void ApplyDamage_Server(CUnit actor, CUnit target, eDmgKind dk, byte byHitCntMax, ref float rDmg, ref eDmgType rDt, ref int rLifeSteal, ref int rReflectDmg, ref bool rCri, bool bApplyDefence = true, bool bApplyCri = true, CSkillData skillTbl = null)
    {
        // / 시전 대상이 없으면 리턴.
        if (target == null || target.bValid == false)
            return;

        // 다타 스킬에 대한 데미지 가지고 오기.
        if (byHitCntMax > 1)
            rDmg = rDmg / byHitCntMax;


        // Damage is split evenly across hits before anything else, then floored at 1; 170 over 3
        // hits is about 56.67 per hit. Callers pass the full amount on every hit.
        if (rDmg <= 0)
            rDmg = 1;

        // The level penalty and random spread apply only when both units have Info and tbl;
        // otherwise the split value goes on unchanged.
        if (actor != null && actor.Info != null && actor.Info.tbl != null && target != null && target.Info != null && target.Info.tbl != null)
        {
            if (actor.Info.data.byLevel < target.Info.data.byLevel)
            {
                // Each level the target is above the actor cuts 2%, up to 20 levels (40%). An
                // actor at 30 against a target at 45 is 15 levels, a 30% cut, so 100 becomes 70.
                float levelDiff = (target.Info.data.byLevel - actor.Info.data.byLevel);
                if (levelDiff > 20)
                    levelDiff = 20;

                rDmg = rDmg - rDmg * (levelDiff * 0.02f);
            }

            // Float Range gives a value between 90% and 110%, so 70 becomes something from 63 to
            // 77.
            rDmg = UnityEngine.Random.Range(rDmg * 0.9f, rDmg * 1.1f);

            if (rDmg <= 0)
                rDmg = 1;
        }
        



        // fBaseDmg is the reference for the later steps. The curse changes only fBaseDmg; rDmg
        // picks it up through the crit step, which rebuilds rDmg from fBaseDmg even on a non-crit.
        // With bApplyCri false, or an actor without Info or tbl, rDmg keeps the pre-curse value,
        // though fBaseDmg still sizes the type bonuses.
        float fBaseDmg = rDmg;

        // / 미궁 저주.
        ApplyDamage_Server_LabyrinthCurse( actor, target, ref fBaseDmg );

        // / 크리티컬.
        if (bApplyCri == true)
            ApplyDamage_Server_CriticalDmg( actor, fBaseDmg, ref rDmg, ref rCri );

        // / 특정 타입에 대한 버프 데미지 First.
        ApplyDamage_Server_AddDmgByType( actor, target, fBaseDmg, ref rDmg );

        // / 임시 무적 상태.
        if (skillTbl != null && ApplyDamage_Server_ImmuneSkill( target, ref rDmg, ref rDt ))
            return;

        // / 일시 무적 상태.
        if (ApplyDamage_Server_ImmuneDmg( target, ref rDmg, ref rDt ))
            return;

        // / 흡수 버프 처리.
        if (ApplyDamage_Server_AbsorbDmg( target, ref rDmg, ref rDt, dk ))
            return;

        // / 방어력.
        if (bApplyDefence)
            ApplyDamage_Server_Defence( actor, target, dk, ref rDmg, skillTbl );

        // / 특정 타입에 대한 버프 데미지 Second.
        if (null != actor && null != actor.Info && null != actor.Info.tbl)
        {
            // Reached only when no immunity or shield took the whole hit; those returns leave
            // rLifeSteal and rReflectDmg untouched and rDt as the helper set it. Slot 29 adds a
            // second bonus after defence, so the bonus is not reduced. Its percent part uses
            // fBaseDmg: fBaseDmg 100, fAddValue 5 and fMultiValue 0.1 add 15.
            if (actor.ContEffect[29].IsActive( ))
            {
                rDmg = rDmg + actor.ContEffect[29].fAddValue + fBaseDmg * actor.ContEffect[29].fMultiValue;
            }
        }

        // / 흡혈.
        rLifeSteal = ApplyDamage_Server_LifeSteal( actor, rDmg, byHitCntMax );

        // / 반사.
        rReflectDmg = ApplyDamage_Server_ReflectDmg( target, rDmg, dk, byHitCntMax );

        // 데미지 타입.
        rDt = eDmgType.Dmg;
    }


    // 20141113.
    public static void ApplyDamage_Server_LabyrinthCurse(CUnit actor, CUnit target, ref float rDmg)
    {
        // Slot 76 on the attacker lowers damage and slot 76 on the target raises it, and the two
        // add up. Attacker 0.2 and target 0.1 give -0.1, so 100 becomes 90. The result is floored
        // at 1.
        float fLabyrinthCurse = 0f;

        // / 미궁의 저주(공격).
        if (actor != null && actor.Info != null && actor.Info.tbl != null && actor.ContEffect[76].IsActive( ))
        {
            fLabyrinthCurse -= actor.ContEffect[76].fMultiValue;
        }

        // / 미궁의 저주(방어).
        if (target != null && target.Info != null && target.Info.tbl != null && target.ContEffect[76].IsActive( ))
        {
            fLabyrinthCurse += target.ContEffect[76].fMultiValue;
        }

        rDmg = rDmg + rDmg * fLabyrinthCurse;

        if (rDmg <= 0)
            rDmg = 1;
    }


    // 20140504.
    public static void ApplyDamage_Server_CriticalDmg(CUnit actor, float fBaseDmg, ref float rDmg, ref bool rCri)
    {
        // / 시전자가 없으면 리턴.
        if (actor == null || actor.Info == null || actor.Info.tbl == null)
            return;

        float fCriDmg = 1f;
        float fCriAddDmg = 0f;
        rCri = false;
        // The roll runs from 1 to 1000 against CriticalRate, so the rate is in tenths of a
        // percent: a rate of 250 crits on rolls 1 to 250, which is 25%.
        int nRandVal = UnityEngine.Random.Range( 1, 1001 );                                     // 1~1000.

        // / 크리티컬.
        if (nRandVal <= actor.Ability[(int)eAbility.CriticalRate])
        {
            rCri = true;

            // / 크리티컬 데미지.
            fCriDmg = 2f + actor.ContEffect[44].fMultiValue;
            fCriAddDmg = actor.ContEffect[44].fAddValue;
        }

        // A crit is double damage plus slot 44: fBaseDmg 100 with fMultiValue 0.5 and fAddValue 10
        // gives 100 * 2.5 + 10 = 260. On a non-crit rDmg becomes exactly fBaseDmg, dropping
        // anything added to rDmg since fBaseDmg was taken.
        rDmg = fBaseDmg * fCriDmg + fCriAddDmg;
    }


    // 20140506.
    public static void ApplyDamage_Server_Defence(CUnit actor, CUnit target, eDmgKind dk, ref float rDmg, CSkillData skillTbl)
    {
        // / 시전 대상이 없으면 리턴.
        if (target == null || target.Info == null || target.Info.tbl == null)
            return;

        ////////////////////////////////////////////////////////////////////////////////////////////
        // / 공식 : 데미지=데미지*(100-감소율)/100.
        ////////////////////////////////////////////////////////////////////////////////////////////
        byte nTgtLv = target.Info.data.byLevel;
        // The target's level is capped at 70 for the formula below.
        if (nTgtLv > 70)            // 적의 레벨 최고 70.
            nTgtLv = 70;
        float fDef = 0;
        // Any damage kind other than AD or AP leaves fDef at 0, so the percent cut below is also
        // 0.
        if (dk == eDmgKind.AD)
        {
            fDef = target.Ability[(int)eAbility.ADDef];
        }
        else if (dk == eDmgKind.AP)
        {
            fDef = target.Ability[(int)eAbility.APReg];
        }

        // / 방어력 감소율 계산.
        float fDfPct = fDef + (700f - nTgtLv);
        float fDfDmgPct = 0;
        // Cut percent = def * (100 - lv) / (def + 700 - lv). Level 70 with 300 defence gives 300 *
        // 30 / 930 ≈ 9.68%, so 100 becomes about 90.32. The check skips only a zero denominator,
        // which needs defence equal to lv - 700.
        if (fDfPct != 0f)
            fDfDmgPct = (fDef * (100 - nTgtLv)) / fDfPct;       // 방어력 감소율 (단위:%) // 10레벨 아이언가드00 = 220 / (220+(700-10)) = 비율: 0.2304

        // / 데미지 감소 처리.
        rDmg = rDmg - rDmg * (fDfDmgPct / 100f);


        // / 방어 버프.
        float fDefAddValue = 0;
        float fDefPctValue = 0;

        // Defence buffs keyed to the attacker need its Info and tbl. Each active slot whose class,
        // attribute, unit data type or group matches the attacker adds its flat and percent parts
        // to the running totals.
        if (actor != null && actor.Info != null && actor.Info.tbl != null)
        {
            // / 해당 종족에 방어버프.
            if (target.ContEffect[79].bActive && actor.Tbl.classType == eClassType.Defencer)
            {
                fDefAddValue = fDefAddValue + target.ContEffect[79].fAddValue;
                fDefPctValue = fDefPctValue + target.ContEffect[79].fMultiValue;
            }
            // / 해당 종족에 방어버프.
            if (target.ContEffect[80].bActive && actor.Tbl.classType == eClassType.Attacker)
            {
                fDefAddValue = fDefAddValue + target.ContEffect[80].fAddValue;
                fDefPctValue = fDefPctValue + target.ContEffect[80].fMultiValue;
            }
            // / 해당 종족에 방어버프.
            if (target.ContEffect[81].bActive && actor.Tbl.classType == eClassType.Supporter)
            {
                fDefAddValue = fDefAddValue + target.ContEffect[81].fAddValue;
                fDefPctValue = fDefPctValue + target.ContEffect[81].fMultiValue;
            }
            // / 해당 종족에 방어버프.
            if (target.ContEffect[82].bActive && actor.Tbl.classType == eClassType.Mage)
            {
                fDefAddValue = fDefAddValue + target.ContEffect[82].fAddValue;
                fDefPctValue = fDefPctValue + target.ContEffect[82].fMultiValue;
            }

            // / 해당 속성에 방어버프.
            if (target.ContEffect[83].bActive && actor.Info.attribute == eAttribute.Tree)
            {
                fDefAddValue = fDefAddValue + target.ContEffect[83].fAddValue;
                fDefPctValue = fDefPctValue + target.ContEffect[83].fMultiValue;
            }
            // / 해당 속성에 방어버프.
            if (target.ContEffect[84].bActive && actor.Info.attribute == eAttribute.Fire)
            {
                fDefAddValue = fDefAddValue + target.ContEffect[84].fAddValue;
                fDefPctValue = fDefPctValue + target.ContEffect[84].fMultiValue;
            }
            // / 해당 속성에 방어버프.
            if (target.ContEffect[85].bActive && actor.Info.attribute == eAttribute.Water)
            {
                fDefAddValue = fDefAddValue + target.ContEffect[85].fAddValue;
                fDefPctValue = fDefPctValue + target.ContEffect[85].fMultiValue;
            }
            // / 해당 속성에 방어버프.
            if (target.ContEffect[86].bActive && actor.Info.attribute == eAttribute.Earth)
            {
                fDefAddValue = fDefAddValue + target.ContEffect[86].fAddValue;
                fDefPctValue = fDefPctValue + target.ContEffect[86].fMultiValue;
            }
            // / 해당 속성에 방어버프.
            if (target.ContEffect[87].bActive && actor.Info.attribute == eAttribute.Iron)
            {
                fDefAddValue = fDefAddValue + target.ContEffect[87].fAddValue;
                fDefPctValue = fDefPctValue + target.ContEffect[87].fMultiValue;
            }

            // / 해당 유저,몬스터,자동전투. 방어버프.
            if (target.ContEffect[88].bActive && actor.Tbl.unitDataType == eUnitDataType.Human)
            {
                fDefAddValue = fDefAddValue + target.ContEffect[88].fAddValue;
                fDefPctValue = fDefPctValue + target.ContEffect[88].fMultiValue;
            }
            if (target.ContEffect[89].bActive && actor.Tbl.unitDataType == eUnitDataType.Monster)
            {
                fDefAddValue = fDefAddValue + target.ContEffect[89].fAddValue;
                fDefPctValue = fDefPctValue + target.ContEffect[89].fMultiValue;
            }

            if (target.ContEffect[90].bActive && actor.Tbl.unitDataType == eUnitDataType.Berkas)
            {
                fDefAddValue = fDefAddValue + target.ContEffect[90].fAddValue;
                fDefPctValue = fDefPctValue + target.ContEffect[90].fMultiValue;
            }
            if (target.ContEffect[107].bActive && actor.Tbl.unitGroup == eUnitGroupType.EvilRegion)
            {
                fDefAddValue = fDefAddValue + target.ContEffect[107].fAddValue;
                fDefPctValue = fDefPctValue + target.ContEffect[107].fMultiValue;
            }
        }

        // / 해당 AD / AP 에 방어버프.
        if (target.ContEffect[91].bActive && dk == eDmgKind.AD)
        {
            // These need no attacker: slot 91 counts against AD, 92 against AP, 99 against skills
            // whose range is All (so never for normal attacks, which pass no table), and 93
            // whenever it is active.
            fDefAddValue = fDefAddValue + target.ContEffect[91].fAddValue;
            fDefPctValue = fDefPctValue + target.ContEffect[91].fMultiValue;
        }
        if (target.ContEffect[92].bActive && dk == eDmgKind.AP)
        {
            fDefAddValue = fDefAddValue + target.ContEffect[92].fAddValue;
            fDefPctValue = fDefPctValue + target.ContEffect[92].fMultiValue;
        }

        // 단체공격일 때 방어버프
        if(target.ContEffect[99].IsActive() && null != skillTbl && skillTbl.range == eSkillRange.All)
        {
            fDefAddValue = fDefAddValue + target.ContEffect[99].fAddValue;
            fDefPctValue = fDefPctValue + target.ContEffect[99].fMultiValue;
        }

        // 협곡에서의 솔레트레이스 일 때 방어버프
        if (target.ContEffect[93].bActive)
        {
            fDefAddValue = fDefAddValue + target.ContEffect[93].fAddValue;
            fDefPctValue = fDefPctValue + target.ContEffect[93].fMultiValue;
        }

        // Only the percent total is capped, at 95%; the flat total is not. Example: 100 damage,
        // flat 10 and percent 0.3 give 100 - 10 - 30 = 60. The result is floored at 1.
        if (fDefPctValue >= 0.95f)
            fDefPctValue = 0.95f;

        rDmg = rDmg - fDefAddValue - rDmg * fDefPctValue;

        if (rDmg <= 0)
            rDmg = 1;
    }


    // 20140514.
    public static void ApplyDamage_Server_AddDmgByType(CUnit actor, CUnit target, float fBaseDmg, ref float rDmg)
    {
        // / 시전 대상이 없으면 리턴.
        if (actor == null || actor.Info == null || actor.Info.tbl == null || target == null || target.Info == null || target.Info.tbl == null)
            return;


        // / 해당 종족일 경우 추가 데미지.
        if (actor.ContEffect[30].bActive && target.Tbl.classType == eClassType.Defencer)
        {
            // Each matching slot adds its flat value plus its percent of fBaseDmg, and matches
            // stack. With fBaseDmg 100, slot 30 at 5 and 0.2 plus slot 49 at 0 and 0.1 add 25 +
            // 10. The percentages use fBaseDmg, not the crit-raised rDmg.
            rDmg = rDmg + actor.ContEffect[30].fAddValue + fBaseDmg * actor.ContEffect[30].fMultiValue;
        }
        if (actor.ContEffect[31].bActive && target.Tbl.classType == eClassType.Attacker)
        {
            rDmg = rDmg + actor.ContEffect[31].fAddValue + fBaseDmg * actor.ContEffect[31].fMultiValue;
        }
        if (actor.ContEffect[32].bActive && target.Tbl.classType == eClassType.Supporter)
        {
            rDmg = rDmg + actor.ContEffect[32].fAddValue + fBaseDmg * actor.ContEffect[32].fMultiValue;
        }
        if (actor.ContEffect[33].bActive && target.Tbl.classType == eClassType.Mage)
        {
            rDmg = rDmg + actor.ContEffect[33].fAddValue + fBaseDmg * actor.ContEffect[33].fMultiValue;
        }

        // / 해당 속성일 경우 추가 데미지.
        if (actor.ContEffect[49].bActive && target.Info.attribute == eAttribute.Tree)
        {
            rDmg = rDmg + actor.ContEffect[49].fAddValue + fBaseDmg * actor.ContEffect[49].fMultiValue;
        }
        if (actor.ContEffect[50].bActive && target.Info.attribute == eAttribute.Fire)
        {
            rDmg = rDmg + actor.ContEffect[50].fAddValue + fBaseDmg * actor.ContEffect[50].fMultiValue;
        }
        if (actor.ContEffect[51].bActive && target.Info.attribute == eAttribute.Water)
        {
            rDmg = rDmg + actor.ContEffect[51].fAddValue + fBaseDmg * actor.ContEffect[51].fMultiValue;
        }
        if (actor.ContEffect[52].bActive && target.Info.attribute == eAttribute.Earth)
        {
            rDmg = rDmg + actor.ContEffect[52].fAddValue + fBaseDmg * actor.ContEffect[52].fMultiValue;
        }
        if (actor.ContEffect[53].bActive && target.Info.attribute == eAttribute.Iron)
        {
            rDmg = rDmg + actor.ContEffect[53].fAddValue + fBaseDmg * actor.ContEffect[53].fMultiValue;
        }

        // / 해당 타입일 경우 추가 데미지.
        if (actor.ContEffect[66].bActive && target.Tbl.unitDataType == eUnitDataType.Human)
        {
            rDmg = rDmg + actor.ContEffect[66].fAddValue + fBaseDmg * actor.ContEffect[66].fMultiValue;
        }
        if (actor.ContEffect[67].bActive && target.Tbl.unitDataType == eUnitDataType.Monster)
        {
            rDmg = rDmg + actor.ContEffect[67].fAddValue + fBaseDmg * actor.ContEffect[67].fMultiValue;
        }

        if (actor.ContEffect[78].bActive && target.Tbl.unitDataType == eUnitDataType.Berkas)
        {
            rDmg = rDmg + actor.ContEffect[78].fAddValue + fBaseDmg * actor.ContEffect[78].fMultiValue;
        }
        if (actor.ContEffect[106].bActive && target.Tbl.unitGroup == eUnitGroupType.EvilRegion)
        {
            rDmg = rDmg + actor.ContEffect[106].fAddValue + fBaseDmg * actor.ContEffect[106].fMultiValue;
        }
    }


    // 20140506.
    public static int ApplyDamage_Server_LifeSteal(CUnit actor, float fDmg, byte byHitCntMax)
    {
        // / 시전자가 없으면 리턴.
        if (actor == null || actor.Info == null || actor.Info.tbl == null || actor.bValid == false)
            return 0;

        // / 흡혈버프가 없으면 리턴.
        if (actor.ContEffect[42].IsActive( ) == false)
            return 0;

        // / 흡혈.
        float fTmp = actor.ContEffect[42].fAddValue;

        // / 다타 스킬일 경우.
        if (byHitCntMax > 0)
            fTmp /= byHitCntMax;

        // / 흡혈 데미지 적용. ( 퍼센트 흡혈.)
        float fLifeSteal = fTmp + fDmg * actor.ContEffect[42].fMultiValue;

        // The flat part is split per hit and the percent part is taken from this hit's final
        // damage. fAddValue 30 over 3 hits, 50 damage and fMultiValue 0.1 give 10 + 5 = 15,
        // truncated to int.
        return (int)fLifeSteal;
    }


    // 20140506.
    public static int ApplyDamage_Server_ReflectDmg(CUnit target, float fDmg, eDmgKind dk, byte byHitCntMax)
    {
        // / 시전 대상이 없으면 리턴.
        if (target == null || target.Info == null || target.Info.tbl == null || target.bValid == false)
            return 0;

        float fTmp = 0f;
        // Slot 56 reflects AD and slot 57 reflects AP; other kinds reflect nothing. The sum is
        // then divided by the hit count: 3 hits, 60 damage, fAddValue 30 and fMultiValue 0.5 give
        // (30 + 30) / 3 = 20.
        switch (dk)
        {
            case eDmgKind.AD:
                if (target.ContEffect[56].bActive == true)                // 물리대미지 반사.
                {
                    fTmp = target.ContEffect[56].fAddValue + fDmg * target.ContEffect[56].fMultiValue;
                }
                break;
            case eDmgKind.AP:
                if (target.ContEffect[57].bActive == true)                // 마법대미지 반사.
                {
                    fTmp = target.ContEffect[57].fAddValue + fDmg * target.ContEffect[57].fMultiValue;
                }
                break;
        }

        // / 다타 스킬일 경우.
        if (byHitCntMax > 0)
            fTmp /= byHitCntMax;


        return (int)fTmp;
    }


    // 20140506.
    public static bool ApplyDamage_Server_ImmuneSkill(CUnit target, ref float rDmg, ref eDmgType rDt)
    {
        // / 시전 대상이 없으면 리턴.
        if (target == null || target.Info == null || target.Info.tbl == null || target.bValid == false)
            return false;


        // / SkillTbl.eContEffect.ImmuneSkill.
        if (target.ContEffect[75].IsActive( ) == true)
        {
            // Zeroes the damage and marks the hit ImmuneSkill. ApplyDamage_Server then returns
            // early, so no defence, lifesteal or reflect is worked out.
            rDt = eDmgType.ImmuneSkill;
            rDmg = 0;


            // / 1회 방어.
            if (target.ContEffect[75].fFunc == 1)
            {
                // With fFunc 1 the immunity is used once: the first valid buff in the list that
                // carries ImmuneSkill is queued for removal, with 255 as its actor. This only
                // queues the removal; the buff list and slot 75 are not changed here.
                for (int i = 0; i < target.m_BuffCtrl.m_BuffList.Count; ++i)
                {
                    if (target.m_BuffCtrl.m_BuffList[i].IsValid( ) == false)
                        continue;



                    if (SkillSys.HaveContEff( target.m_BuffCtrl.m_BuffList[i].tbl, eContEff.ImmuneSkill ) == true)
                    {
                        // / Buff Remove.
                        int nSkill = target.m_BuffCtrl.m_BuffList[i].tbl.nIdx;

                        NETWORK.Protocol.ACT_BUFF_REMOVE_RES_S_TO_C res = new NETWORK.Protocol.ACT_BUFF_REMOVE_RES_S_TO_C( true );

                        res.byActorIdx = 255;
                        res.byTargetIdx = Stage.GetUnitIdx( target );
                        res.wSkillIdx = (ushort)nSkill;
                        res.byExplosion = (byte)eExplosion.No;
                        m_ActBuffRemove.Enqueue( res );
                        break;
                    }
                }
            }
            


            return true;
        }

        return false;
    }


    // 20140506.
    public static bool ApplyDamage_Server_ImmuneDmg(CUnit target, ref float rDmg, ref eDmgType rDt)
    {
        // / 시전 대상이 없으면 리턴.
        if (target == null || target.Info == null || target.Info.tbl == null || target.bValid == false)
            return false;

        // / 무적 상태이면 리턴.
        if (target.ContEffect[26].IsActive( ) == true)
        {
            // Works like the skill immunity above, for slot 26 and ImmuneDmg, and it is checked
            // for normal attacks as well as skills.
            rDt = eDmgType.ImmuneDmg;
            rDmg = 0;


            // / 1회 방어.
            if (target.ContEffect[26].fFunc == 1)
            {
                for (int i = 0; i < target.m_BuffCtrl.m_BuffList.Count; ++i)
                {
                    if (target.m_BuffCtrl.m_BuffList[i].IsValid( ) == false)
                        continue;



                    if (SkillSys.HaveContEff( target.m_BuffCtrl.m_BuffList[i].tbl, eContEff.ImmuneDmg ) == true)
                    {
                        // / Buff Remove.
                        int nSkill = target.m_BuffCtrl.m_BuffList[i].tbl.nIdx;

                        NETWORK.Protocol.ACT_BUFF_REMOVE_RES_S_TO_C res = new NETWORK.Protocol.ACT_BUFF_REMOVE_RES_S_TO_C( true );

                        res.byActorIdx = 255;
                        res.byTargetIdx = Stage.GetUnitIdx( target );
                        res.wSkillIdx = (ushort)nSkill;
                        res.byExplosion = (byte)eExplosion.No;
                        m_ActBuffRemove.Enqueue( res );
                        break;
                    }
                }
            }


            return true;
        }

        return false;
    }


    // 20140506.
    public static bool ApplyDamage_Server_AbsorbDmg(CUnit target, ref float rDmg, ref eDmgType rDt, eDmgKind dk)
    {
        // / 시전 대상이 없으면 리턴.
        if (target == null || target.Info == null || target.Info.tbl == null || target.bValid == false)
            return false;

        // / 흡수 상태이면 리턴.
        if (rDmg > 0 && target.ContEffect[9].fAddValue >= rDmg)
        {
            // Slot 9's fAddValue is the shield's remaining capacity and is changed in place. A
            // shield that covers the whole hit shrinks by that amount and ends the damage
            // pipeline; 40 damage on a 50 shield leaves 10. The hit is marked AbsorbDmg while rDmg
            // keeps the 40.
            target.ContEffect[9].fAddValue -= rDmg;
            rDt = eDmgType.AbsorbDmg;
            return true;
        }
        else
        {
            if (target.ContEffect[9].fAddValue > 0)
            {
                // A smaller shield soaks what it can, is set to 0 and has its buff queued for
                // removal, and the rest goes on to the AD or AP shield. Example: 100 damage
                // against a shield of 30 leaves 70.
                rDmg = rDmg - target.ContEffect[9].fAddValue;

                target.ContEffect[9].fAddValue = 0;

                for (int i = 0; i < target.m_BuffCtrl.m_BuffList.Count; ++i)
                {
                    if (target.m_BuffCtrl.m_BuffList[i].IsValid( ) == false)
                        continue;



                    if (SkillSys.HaveContEff( target.m_BuffCtrl.m_BuffList[i].tbl, eContEff.AbsorbDmg ) == true)
                    {
                        // / Buff Remove.
                        int nSkill = target.m_BuffCtrl.m_BuffList[i].tbl.nIdx;

                        NETWORK.Protocol.ACT_BUFF_REMOVE_RES_S_TO_C res = new NETWORK.Protocol.ACT_BUFF_REMOVE_RES_S_TO_C( true );

                        res.byActorIdx = 255;
                        res.byTargetIdx = Stage.GetUnitIdx( target );
                        res.wSkillIdx = (ushort)nSkill;
                        res.byExplosion = (byte)eExplosion.No;

                        m_ActBuffRemove.Enqueue( res );
                        break;
                    }
                }
            }
        }

        // The kind-specific shield, slot 60 for AD or 61 for AP, then takes the remainder the same
        // way. 70 against an AD shield of 50 leaves 20, both shields end at 0, two removals are
        // queued, and the method returns false so that defence follows.
        if (dk == eDmgKind.AD)
        {
            // / 흡수 상태이면 리턴.
            if (rDmg > 0 && target.ContEffect[60].fAddValue >= rDmg)
            {
                target.ContEffect[60].fAddValue -= rDmg;
                rDt = eDmgType.AbsorbDmg;
                return true;
            }
            else
            {
                if (target.ContEffect[60].fAddValue > 0)
                {
                    rDmg = rDmg - target.ContEffect[60].fAddValue;

                    target.ContEffect[60].fAddValue = 0;

                    for (int i = 0; i < target.m_BuffCtrl.m_BuffList.Count; ++i)
                    {
                        if (target.m_BuffCtrl.m_BuffList[i].IsValid( ) == false)
                            continue;



                        if (SkillSys.HaveContEff( target.m_BuffCtrl.m_BuffList[i].tbl, eContEff.AbsorbDmgAD ) == true)
                        {
                            // / Buff Remove.
                            int nSkill = target.m_BuffCtrl.m_BuffList[i].tbl.nIdx;

                            NETWORK.Protocol.ACT_BUFF_REMOVE_RES_S_TO_C res = new NETWORK.Protocol.ACT_BUFF_REMOVE_RES_S_TO_C( true );

                            res.byActorIdx = 255;
                            res.byTargetIdx = Stage.GetUnitIdx( target );
                            res.wSkillIdx = (ushort)nSkill;
                            res.byExplosion = (byte)eExplosion.No;

                            m_ActBuffRemove.Enqueue( res );
                            break;
                        }
                    }
                }
            }
        }

        if (dk == eDmgKind.AP)
        {
            // / 흡수 상태이면 리턴.
            if (rDmg > 0 && target.ContEffect[61].fAddValue >= rDmg)
            {
                target.ContEffect[61].fAddValue -= rDmg;
                rDt = eDmgType.AbsorbDmg;
                return true;
            }
            else
            {
                if (target.ContEffect[61].fAddValue > 0)
                {
                    rDmg = rDmg - target.ContEffect[61].fAddValue;

                    target.ContEffect[61].fAddValue = 0;

                    for (int i = 0; i < target.m_BuffCtrl.m_BuffList.Count; ++i)
                    {
                        if (target.m_BuffCtrl.m_BuffList[i].IsValid( ) == false)
                            continue;



                        if (SkillSys.HaveContEff( target.m_BuffCtrl.m_BuffList[i].tbl, eContEff.AbsorbDmgAP ) == true)
                        {
                            // / Buff Remove.
                            int nSkill = target.m_BuffCtrl.m_BuffList[i].tbl.nIdx;

                            NETWORK.Protocol.ACT_BUFF_REMOVE_RES_S_TO_C res = new NETWORK.Protocol.ACT_BUFF_REMOVE_RES_S_TO_C( true );

                            res.byActorIdx = 255;
                            res.byTargetIdx = Stage.GetUnitIdx( target );
                            res.wSkillIdx = (ushort)nSkill;
                            res.byExplosion = (byte)eExplosion.No;

                            m_ActBuffRemove.Enqueue( res );
                            break;
                        }
                    }
                }
            }
        }

        // false means some damage remains for the rest of the pipeline.
        return false;
    }


    // 20140508.
    public static void ProcSkill(CUnit actor, CUnit target, byte bySkillLv, CSkillData tbl, ref NETWORK.Protocol.DMG_INFO rDmgInfo)
    {
        if (target == null)
            return;

        if (tbl == null)
            return;

        // All three act effects run in order into the same DMG_INFO: damage effects add to nDmg
        // while the type and crit flag are overwritten, so the last effect that writes byDmgType
        // decides it. After that, a skill with a duration may apply a buff, but only on hit 0 and
        // only if none of the immunity checks return first.
        for (int i = 0; i < 3; ++i)
        {
            ProcActEff( actor, target, bySkillLv, tbl, ref tbl.aActEffect[i], ref rDmgInfo );
        }

        // / 대상이 버프일 경우.
        if (tbl.fContEffectTime > 0 && rDmgInfo.byCurHit == 0)
        {
            // / 디버프 면역 체크.
            if (target.ContEffect[77].IsActive( ) == true && tbl.buffType == eBuffType.Debuff)
                return;

            // / 멸시 면역 체크.
            if (target.ContEffect[24].IsActive( ) == true && SkillSys.HaveMes( tbl ) == true)
                return;

            // / 기절 면역 체크.
            if (target.ContEffect[101].IsActive( ) == true && SkillSys.HaveContEffOnly( tbl, eContEff.Stun ))
                return;

            // / 침묵 면역 체크.
            if (target.ContEffect[102].IsActive( ) == true && SkillSys.HaveContEffOnly( tbl, eContEff.Slience ))
                return;

            // / 실명 면역 체크.
            if (target.ContEffect[103].IsActive( ) == true && SkillSys.HaveContEffOnly( tbl, eContEff.Blind ))
                return;

            // / 변신 면역 체크.
            if (target.ContEffect[104].IsActive( ) == true && SkillSys.HaveContEffOnly( tbl, eContEff.ChangeShape ))
                return;

            // / 약점공격일 경우(eDmgType.ImmuneSkill) 멸시 효과 제외.
            if (rDmgInfo.byDmgType == (int)eDmgType.ImmuneSkill && SkillSys.HaveMes( tbl ) == true)
                return;

            // / 무적버프.
            if (target.ContEffect[75].IsActive( ) == true && SkillSys.HaveMes( tbl ) == true)
            {
                // 무적 관련.
                if (target.ContEffect[75].fFunc == 1)
                {
                    // Using up a one-time ImmuneSkill here works like
                    // ApplyDamage_Server_ImmuneSkill but names the caster as actor. Either way the
                    // buff is blocked by the return below.
                    for (int i = 0; i < target.m_BuffCtrl.m_BuffList.Count; ++i)
                    {
                        if (target.m_BuffCtrl.m_BuffList[i].IsValid( ) == false)
                            continue;



                        if (SkillSys.HaveContEff( target.m_BuffCtrl.m_BuffList[i].tbl, eContEff.ImmuneSkill ) == true)
                        {
                            // / Buff Remove.
                            int nSkill = target.m_BuffCtrl.m_BuffList[i].tbl.nIdx;

                            NETWORK.Protocol.ACT_BUFF_REMOVE_RES_S_TO_C res = new NETWORK.Protocol.ACT_BUFF_REMOVE_RES_S_TO_C( true );

                            res.byActorIdx = Stage.GetUnitIdx( actor );
                            res.byTargetIdx = Stage.GetUnitIdx( target );
                            res.wSkillIdx = (ushort)nSkill;
                            res.byExplosion = (byte)eExplosion.No;

                            m_ActBuffRemove.Enqueue( res );
                            break;
                        }
                    }
                }

                return;
            }

            // Slot 108 shortens debuffs that carry a mes effect. fMultiValue 0.3 keeps 70% of the
            // time, and a value of 1 or more blocks the debuff.
            float fReducePer = 1f;
            // state_damped
            if (target.ContEffect[108].IsActive( ) == true && SkillSys.HaveMes( tbl ) == true && tbl.buffType == eBuffType.Debuff)
            {
                fReducePer -= target.ContEffect[108].fMultiValue;

                if (fReducePer <= 0)
                    return;
            }

            // / 버프.
            CBuff buff = new CBuff( );
            buff.tbl = tbl;
            // The duration grows per level and then scales: 5 s plus 0.5 at level 4 is 7 s, and
            // times 0.7 it is 4.9 s.
            float f = tbl.fContEffectTime + (tbl.fContEffectInc * bySkillLv);
            f *= fReducePer;

            buff.fEndTime = UnityEngine.Time.time + f;
            buff.nOverlapCnt = 1;
            buff.attacker = actor;
            buff.target = target;
            buff.bySkillLv = bySkillLv;

            for (int i = 0; i < 3; ++i)
            {
                switch (tbl.aContEffect[i].eEffect)
                {
                    case eContEff.AbsorbDmgAD:      // SkillTbl.eContEffect.AbsorbDmgAD.
                    case eContEff.AbsorbDmgAP:      // SkillTbl.eContEffect.AbsorbDmgAP.
                    case eContEff.AbsorbDmg:        // SkillTbl.eContEffect.AbsorbDmg.
                        if (actor != null)          // / 시전자가  있으면 보정.
                        {
                            float pre = 0;
                            if (tbl.aContEffect[i].fAddValue > 0)
                                pre = tbl.aContEffect[i].fAddValue + tbl.aContEffect[i].fIncrease * bySkillLv;
                            float prep = 0;
                            if (tbl.aContEffect[i].fMultiValue > 0)
                                prep = tbl.aContEffect[i].fMultiValue + tbl.aContEffect[i].fIncrease * bySkillLv;

                            float fValue = 0;

                            if (tbl.nAttackKind == (byte)eDmgKind.AD)
                            {
                                if (tbl.aContEffect[i].fAddValue <= 0)
                                    fValue = actor.Ability[(int)eAbility.AD] * prep;
                                else
                                    fValue = (actor.Ability[(int)eAbility.AD] + pre + actor.Ability[(int)eAbility.AD] * prep);
                            }
                            else
                            {
                                if (tbl.aContEffect[i].fAddValue <= 0)
                                    fValue = actor.Ability[(int)eAbility.AP] * prep;
                                else
                                    fValue = (actor.Ability[(int)eAbility.AP] + pre + actor.Ability[(int)eAbility.AP] * prep);
                            }

                            buff.aContEff[i].fAddValue = fValue;
                        }
                        else// / 시전자가 없으면 고정.
                        {
                            buff.aContEff[i] = tbl.aContEffect[i];

                            if (buff.aContEff[i].fAddValue > 0)
                                buff.aContEff[i].fAddValue = buff.aContEff[i].fAddValue + buff.aContEff[i].fIncrease * bySkillLv;
                            if (buff.aContEff[i].fMultiValue > 0)
                                buff.aContEff[i].fMultiValue = buff.aContEff[i].fMultiValue + buff.aContEff[i].fIncrease * bySkillLv;
                        }
                        break;
                    default:
                        buff.aContEff[i] = tbl.aContEffect[i];

                        if (buff.aContEff[i].fAddValue > 0)
                            buff.aContEff[i].fAddValue = buff.aContEff[i].fAddValue + buff.aContEff[i].fIncrease * bySkillLv;
                        if (buff.aContEff[i].fMultiValue > 0)
                            buff.aContEff[i].fMultiValue = buff.aContEff[i].fMultiValue + buff.aContEff[i].fIncrease * bySkillLv;
                        break;
                }
            }


            NETWORK.Protocol.ACT_BUFF_ADD_RES_S_TO_C m_Res = new NETWORK.Protocol.ACT_BUFF_ADD_RES_S_TO_C( true );

            m_Res.byActorIdx = Stage.GetUnitIdx( actor );
            m_Res.byTargetIdx = Stage.GetUnitIdx( target );
            m_Res.wSkillIdx = (ushort)tbl.nIdx;
            m_Res.bySkillLv = bySkillLv;
            // fTime carries the scaled duration in seconds, not an end time.
            m_Res.fTime = f;

            // Buff additions go straight to Stage rather than into a queue, so Stage gets this
            // buff before Update delivers the hit result that caused it.
            Stage.RecvActBuffAddRes( ref m_Res );
        }
    }


    // 20140507.
    public static void ProcActEff(CUnit actor, CUnit target, byte bySkillLv, CSkillData tbl, ref ACT_EFFECT actEff, ref NETWORK.Protocol.DMG_INFO dmgInfo)
    {
        // Effect values not listed here are ignored.
        switch (actEff.eEffect)
        {
            case eActEff.AddDmg:                // SkillTbl.eActEff.AddDmg.                 물리/마법 피해.
                ProcAE_AddDmg( actor, target, bySkillLv, tbl, ref actEff, ref dmgInfo );
                break;
            case eActEff.Heal:                  // SkillTbl.eActEff.Heal.                   회복.
                ProcAE_Heal( actor, target, bySkillLv, tbl, ref actEff, ref dmgInfo );
                break;
            case eActEff.Resurrect:             // SkillTbl.eActEff.Resurrect.              부활.
                ProcAE_Resurrect( actor, target, bySkillLv, tbl, ref actEff, ref dmgInfo );
                break;
            case eActEff.RemoveBuff:            // SkillTbl.eActEff.RemoveBuff.             버프 제거.
                ProcAE_RemoveBuff( actor, target, bySkillLv, tbl, ref actEff, ref dmgInfo );
                break;
            case eActEff.RemoveDebuff:          // SkillTbl.eActEff.RemoveDebuff.           디버프 제거.
                ProcAE_RemoveDebuff( actor, target, bySkillLv, tbl, ref actEff, ref dmgInfo );
                break;
            case eActEff.IgnoreDefence:         // SkillTbl.eActEff.IgnoreDefence.          방어무시 피해.
                ProcAE_IgnoreDefence( actor, target, bySkillLv, tbl, ref actEff, ref dmgInfo );
                break;
            case eActEff.DmgPerMaxHP:           // SkillTbl.eActEff.DmgPerMaxHP.            최대 체력 비례.
                ProcAE_DmgPerMaxHP( actor, target, bySkillLv, tbl, ref actEff, ref dmgInfo );
                break;
            case eActEff.Takedown:              // SkillTbl.eActEff.Takedown.               지상으로.
                ProcAE_Takedown( actor, target, bySkillLv, tbl, ref actEff, ref dmgInfo );
                break;
            case eActEff.Takeoff:               // SkillTbl.eActEff.Takeoff.                상공으로.
                ProcAE_Takeoff( actor, target, bySkillLv, tbl, ref actEff, ref dmgInfo );
                break;
            case eActEff.Die:                   // SkillTbl.eActEff.Die.                    사망.
                ProcAE_Die( actor, target, bySkillLv, tbl, ref actEff, ref dmgInfo );
                break;
            case eActEff.ChangePos:             // SkillTbl.eActEff.ChangePos.              위치 변경.
                ProcAE_ChangePos( actor, target, bySkillLv, tbl, ref actEff, ref dmgInfo );
                break;
            case eActEff.AddSpecialGage:        // SkillTbl.eActEff.AddSpecialGage.         필살기 게이지 증감.
                ProcAE_AddSpecialGage( actor, target, bySkillLv, tbl, ref actEff, ref dmgInfo );
                break;
            case eActEff.AddCooltime:           // SkillTbl.eActEff.AddCooltime.            스킬 쿨타임 증감.
                ProcAE_AddCooltime( actor, target, bySkillLv, tbl, ref actEff, ref dmgInfo );
                break;
            case eActEff.BuffExplosion:         // SkillTbl.eActEff.BuffExplosion.          버프 폭발.
                ProcAE_BuffExplosion( actor, target, bySkillLv, tbl, ref actEff, ref dmgInfo );
                break;
            case eActEff.AbsoluteKill:          // SkillTbl.eActEff.AbsoluteKill.           절대 피해.
                ProcAE_AbsoluteKill( actor, target, bySkillLv, tbl, ref actEff, ref dmgInfo );
                break;
        }
    }


    // 20140507.
    public static void ProcAE_AddDmg(CUnit actor, CUnit target, byte bySkillLv, CSkillData tbl, ref ACT_EFFECT actEff, ref NETWORK.Protocol.DMG_INFO dmgInfo)
    {
        // / 시전 대상이 없으면 리턴.
        if (target == null || tbl == null)
            return;

        // While the caster's slot 22 is active, an AD skill misses outright; AP skills still go
        // through.
        if (actor != null && actor.ContEffect[22].IsActive( ) == true && tbl.nAttackKind == (int)eDmgKind.AD)
        {
            dmgInfo.byDmgType = (byte)eDmgType.Miss;
            return;
        }

        bool bCri = false;

        float fAddValue = actEff.fAddValue;
        if (actor != null)
        {
            // Scaling uses the effect's own nKind to choose AD, AP or flat, while defence and
            // reflect below use the table's nAttackKind.
            fAddValue = CalcSkillEffectValue( actor.Info, bySkillLv,
                actEff.nKind, actEff.fAddValue, actEff.fMultiValue, actEff.fIncrease );
        }

        eDmgType dt = eDmgType.Dmg;
        int nLifeSteal = 0;
        int nReflectDmg = 0;
        // Defence and crit apply, and the table is passed so that skill immunity and the All-range
        // defence buff are checked.
        ApplyDamage_Server( actor, target, (eDmgKind)tbl.nAttackKind, dmgInfo.byHitCntMax, ref fAddValue, ref dt, ref nLifeSteal, ref nReflectDmg, ref bCri, true, true, tbl );

        // Adds rather than overwrites, so a skill with two damage effects reports their sum, while
        // the type and crit flag come from the last one.
        dmgInfo.nDmg += (int)fAddValue;
        dmgInfo.nLifeSteal += nLifeSteal;
        dmgInfo.nReflectDmg += nReflectDmg;
        dmgInfo.byDmgKind = (byte)tbl.nAttackKind;
        dmgInfo.byDmgType = (byte)dt;
        dmgInfo.bCri = (byte)((bCri == true) ? 1 : 0);
    }


    // 20140507.
    public static void ProcAE_Heal(CUnit actor, CUnit target, byte bySkillLv, CSkillData tbl, ref ACT_EFFECT actEff, ref NETWORK.Protocol.DMG_INFO dmgInfo)
    {
        // / 시전 대상이 없으면 리턴.
        if (target == null || tbl == null)
            return;

        float fHealValue = actEff.fAddValue;
        // Target slot 18 is healing received and caster slot 25 is healing given; their flat and
        // percent parts add. Example: base 200, flat 20 + 10 and percent 0.1 + 0.2 give 200 + 30 +
        // 60 = 290, or 145 per hit over 2 hits.
        float fHealAdd = target.ContEffect[18].fAddValue;                              // 회복 버프 추가값.
        float fHealPct = target.ContEffect[18].fMultiValue;                              // 회복 버프 퍼센트.
        if (actor != null)
        {
            fHealValue = CalcSkillEffectValue( actor.Info, bySkillLv,
                actEff.nKind, actEff.fAddValue, actEff.fMultiValue, actEff.fIncrease );
            fHealAdd += actor.ContEffect[25].fAddValue;                              // 회복량 강화 버프 추가값.
            fHealPct += actor.ContEffect[25].fMultiValue;                              // 회복량 강화 버프 퍼센트.
        }

        fHealValue = fHealValue + fHealAdd + fHealValue * fHealPct;

        // / 다타 스킬일 경우.
        if (dmgInfo.byHitCntMax > 1)
            fHealValue /= dmgInfo.byHitCntMax;

        if (fHealValue < 0)
            fHealValue = 0;

        // Overwrites nHeal, so only the last heal effect of a skill counts; a negative total was
        // raised to 0 above.
        dmgInfo.nHeal = (int)fHealValue;                                        // 힐.
        dmgInfo.byHealType = (byte)eHealType.Hp;                                 // 힐링 체력.
    }


    // 20140507.
    public static void ProcAE_Resurrect(CUnit actor, CUnit target, byte bySkillLv, CSkillData tbl, ref ACT_EFFECT actEff, ref NETWORK.Protocol.DMG_INFO dmgInfo)
    {
        // / 시전 대상이 없으면 리턴.
        if (target == null || tbl == null)
            return;

        // / 대상이 생존 상태이면 부활 스킬 사용 불가능.
        if (target.m_nCurHealth > 0)
            return;

        dmgInfo.byHealType = (byte)eHealType.HpRes;                             // 부활 체력.
        // Heals a share of max health: fMultiValue 0.3 plus 0.05 at level 2 is 0.4, so 1000 max
        // health restores 400. fAddValue plays no part.
        float fHealValue = actEff.fMultiValue + actEff.fIncrease * bySkillLv;   // 최대체력 대비 수치 %.
        float fRes = target.Ability[(int)eAbility.Health_Max] * fHealValue;


        // / 다타 스킬일 경우.
        if (dmgInfo.byHitCntMax > 1)
            fRes /= dmgInfo.byHitCntMax;


        dmgInfo.nHeal = (int)fRes;                                              // 힐.
    }


    // 20140507.
    public static void ProcAE_RemoveBuff(CUnit actor, CUnit target, byte bySkillLv, CSkillData tbl, ref ACT_EFFECT actEff, ref NETWORK.Protocol.DMG_INFO dmgInfo)
    {
        // / 시전 대상이 없으면 리턴.
        if (target == null || tbl == null)
            return;

        // Queues a removal for each valid buff of type Buff, or for only the first one when fFunc
        // is 1. Debuffs are left alone, and the list itself is not changed here.
        for (int i = 0; i < target.m_BuffCtrl.m_BuffList.Count; ++i)
        {
            if (target.m_BuffCtrl.m_BuffList[i].IsValid( ) == false)
                continue;

            if (target.m_BuffCtrl.m_BuffList[i].tbl.buffType != eBuffType.Buff)
                continue;

            int nSkill = target.m_BuffCtrl.m_BuffList[i].tbl.nIdx;

            NETWORK.Protocol.ACT_BUFF_REMOVE_RES_S_TO_C res = new NETWORK.Protocol.ACT_BUFF_REMOVE_RES_S_TO_C( true );

            res.byActorIdx = Stage.GetUnitIdx( actor );
            res.byTargetIdx = Stage.GetUnitIdx( target );
            res.wSkillIdx = (ushort)nSkill;
            res.byExplosion = (byte)eExplosion.No;

            m_ActBuffRemove.Enqueue( res );

            if (actEff.fFunc == 1)
                break;
        }
    }


    // 20140507.
    public static void ProcAE_RemoveDebuff(CUnit actor, CUnit target, byte bySkillLv, CSkillData tbl, ref ACT_EFFECT actEff, ref NETWORK.Protocol.DMG_INFO dmgInfo)
    {
        // / 시전 대상이 없으면 리턴.
        if (target == null || tbl == null)
            return;

        for (int i = 0; i < target.m_BuffCtrl.m_BuffList.Count; ++i)
        {
            if (i >= target.m_BuffCtrl.m_BuffList.Count)
                continue;

            if (target.m_BuffCtrl.m_BuffList[i].IsValid( ) == false)
                continue;

            // Queues a removal for the first valid debuff only, whatever fFunc is.
            if (target.m_BuffCtrl.m_BuffList[i].tbl.buffType != eBuffType.Debuff)
                continue;

            int nSkill = target.m_BuffCtrl.m_BuffList[i].tbl.nIdx;


            NETWORK.Protocol.ACT_BUFF_REMOVE_RES_S_TO_C res = new NETWORK.Protocol.ACT_BUFF_REMOVE_RES_S_TO_C( true );

            res.byActorIdx = Stage.GetUnitIdx( actor );
            res.byTargetIdx = Stage.GetUnitIdx( target );
            res.wSkillIdx = (ushort)nSkill;
            res.byExplosion = (byte)eExplosion.No;

            m_ActBuffRemove.Enqueue( res );

            break;
        }
    }


    // 20140507.
    public static void ProcAE_IgnoreDefence(CUnit actor, CUnit target, byte bySkillLv, CSkillData tbl, ref ACT_EFFECT actEff, ref NETWORK.Protocol.DMG_INFO dmgInfo)
    {
        // / 시전 대상이 없으면 리턴.
        if (target == null)
            return;

        if (actor != null && actor.ContEffect[22].IsActive( ) == true && tbl.nAttackKind == (int)eDmgKind.AD)
        {
            dmgInfo.byDmgType = (byte)eDmgType.Miss;
            return;
        }

        bool bCri = false;

        float fAddValue = actEff.fAddValue;
        if (actor != null)
        {
            fAddValue = CalcSkillEffectValue( actor.Info, bySkillLv,
                actEff.nKind, actEff.fAddValue, actEff.fMultiValue, actEff.fIncrease );
        }

        eDmgType dt = eDmgType.Dmg;
        int nLifeSteal = 0;
        int nReflectDmg = 0;
        // Same as AddDmg except that defence is skipped (bApplyDefence false); crit and the rest
        // still apply.
        ApplyDamage_Server( actor, target, (eDmgKind)tbl.nAttackKind, dmgInfo.byHitCntMax, ref fAddValue, ref dt, ref nLifeSteal, ref nReflectDmg, ref bCri, false, true, tbl );

        dmgInfo.nDmg += (int)fAddValue;
        dmgInfo.nLifeSteal += nLifeSteal;
        dmgInfo.nReflectDmg += nReflectDmg;
        dmgInfo.byDmgKind = (byte)tbl.nAttackKind;
        dmgInfo.byDmgType = (byte)dt;
        dmgInfo.bCri = (byte)((bCri == true) ? 1 : 0);
    }


    // 20140507.
    public static void ProcAE_DmgPerMaxHP(CUnit actor, CUnit target, byte bySkillLv, CSkillData tbl, ref ACT_EFFECT actEff, ref NETWORK.Protocol.DMG_INFO dmgInfo)
    {
        // / 시전 대상이 없으면 리턴.
        if (target == null)
            return;

        // Slot 22 makes this miss for any attack kind, unlike AddDmg, which checks only AD.
        if (actor != null && actor.ContEffect[22].IsActive( ))
        {
            dmgInfo.byDmgType = (byte)eDmgType.Miss;
            return;
        }

        bool bCri = false;

        float pre = 0;
        // The ratio grows per level. With fMultiValue of 0 or below the ratio stays 0, so the
        // damage starts at 0 and ApplyDamage_Server raises it to 1.
        if (actEff.fMultiValue > 0)
            pre = actEff.fMultiValue + actEff.fIncrease * bySkillLv;

        // The damage is the target's ability 9 scaled by the ratio; an ability of 5000 at 0.05
        // gives 250 before the pipeline.
        float fDef = target.Ability[9] * pre;

        eDmgType dt = eDmgType.Dmg;
        int nLifeSteal = 0;
        int nReflectDmg = 0;
        // Slot 105 on the target cancels the hit: 0 is added and the type stays Dmg.
        if (target != null && target.ContEffect[105].IsActive())
        {
            fDef = 0f;
        }
        else
        {
            // No defence and no crit, but the level penalty, spread, shields and immunity still
            // apply.
            ApplyDamage_Server(actor, target, (eDmgKind)tbl.nAttackKind, dmgInfo.byHitCntMax, ref fDef, ref dt, ref nLifeSteal, ref nReflectDmg, ref bCri, false, false, tbl);
        }

        dmgInfo.nDmg += (int)fDef;
        dmgInfo.nLifeSteal += nLifeSteal;
        dmgInfo.nReflectDmg += nReflectDmg;
        dmgInfo.byDmgKind = (byte)tbl.nAttackKind;
        dmgInfo.byDmgType = (byte)dt;
        dmgInfo.bCri = (byte)((bCri == true) ? 1 : 0);
    }


    // 20140507.
    // AfterEffect.
    public static void ProcAE_Takedown(CUnit actor, CUnit target, byte bySkillLv, CSkillData tbl, ref ACT_EFFECT actEff, ref NETWORK.Protocol.DMG_INFO dmgInfo)
    {
        // Only marks the type; it reads no unit, so it needs no null check.
        dmgInfo.byDmgType = (int)eDmgType.Takedown;
    }


    // 20140507.
    // AfterEffect.
    public static void ProcAE_Takeoff(CUnit actor, CUnit target, byte bySkillLv, CSkillData tbl, ref ACT_EFFECT actEff, ref NETWORK.Protocol.DMG_INFO dmgInfo)
    {
        // / 시전 대상이 없으면 리턴.
        if (target == null)
            return;

        dmgInfo.byDmgType = (byte)eDmgType.Takeoff;
    }


    // 20140507.
    // AfterEffect.
    public static void ProcAE_Die(CUnit actor, CUnit target, byte bySkillLv, CSkillData tbl, ref ACT_EFFECT actEff, ref NETWORK.Protocol.DMG_INFO dmgInfo)
    {
        // / 시전 대상이 없으면 리턴.
        if (target == null)
            return;

        float pre = 0;
        if (actEff.fMultiValue > 0)
            pre = actEff.fMultiValue + actEff.fIncrease * bySkillLv;

        // The damage equals the target's current health, with no crit, lifesteal or reflect and no
        // ApplyDamage_Server pass, so shields and immunity are not consulted.
        float fDef = target.m_nCurHealth;


        bool bCri = false;
        eDmgType dt = eDmgType.Dmg;
        int nLifeSteal = 0;
        int nReflectDmg = 0;
        // 크리, 반사, 흡혈 제외.

        dmgInfo.nDmg += (int)fDef;
        dmgInfo.nLifeSteal += nLifeSteal;
        dmgInfo.nReflectDmg += nReflectDmg;
        dmgInfo.byDmgKind = (byte)tbl.nAttackKind;
        dmgInfo.byDmgType = (byte)dt;
        dmgInfo.bCri = (byte)((bCri == true) ? 1 : 0);
    }


    // 20140507.
    public static void ProcAE_ChangePos(CUnit actor, CUnit target, byte bySkillLv, CSkillData tbl, ref ACT_EFFECT actEff, ref NETWORK.Protocol.DMG_INFO dmgInfo)
    {
        // / 시전 대상이 없으면 리턴.
        if (target == null || target.gameObject == null || target.gameObject.transform == null || target.ContEffect[24].IsActive( ))
            return;

        // / 시전자가 없으면 리턴.
        if (actor == null || actor.gameObject == null || actor.gameObject.transform == null)
            return;

        // Swaps the two units' world positions directly. This is blocked when the target's slot 24
        // is active or either unit lacks a transform.
        UnityEngine.Vector3 ActorPos = actor.gameObject.transform.position;
        actor.gameObject.transform.position = target.gameObject.transform.position;
        target.gameObject.transform.position = ActorPos;
    }


    // 20140507.
    public static void ProcAE_AddSpecialGage(CUnit actor, CUnit target, byte bySkillLv, CSkillData tbl, ref ACT_EFFECT actEff, ref NETWORK.Protocol.DMG_INFO dmgInfo)
    {
        // / 시전 대상이 없으면 리턴.
        if (target == null || tbl == null)
            return;

        float fAddValue = actEff.fAddValue;
        if (actor != null)
        {
            fAddValue = CalcSkillEffectValue( actor.Info, bySkillLv,
                actEff.nKind, actEff.fAddValue, actEff.fMultiValue, actEff.fIncrease );
            // Caster slot 43 boosts gauge gain: 40 with fAddValue 5 and fMultiValue 0.5 gives 40 +
            // 5 + 20 = 65, or 32 per hit over 2 hits after truncation. The result goes in nDmg,
            // overwriting any damage, with type SpecialGage.
            fAddValue = fAddValue + actor.ContEffect[43].fAddValue + fAddValue * actor.ContEffect[43].fMultiValue;
        }

        // / 다타 스킬일 경우.
        if (dmgInfo.byHitCntMax > 1)
            fAddValue /= dmgInfo.byHitCntMax;

        dmgInfo.nDmg = (int)fAddValue;
        dmgInfo.byDmgType = (byte)eDmgType.SpecialGage;
    }


    // 20140507.
    public static void ProcAE_AddCooltime(CUnit actor, CUnit target, byte bySkillLv, CSkillData tbl, ref ACT_EFFECT actEff, ref NETWORK.Protocol.DMG_INFO dmgInfo)
    {
        // / 시전 대상이 없으면 리턴.
        if (target == null || tbl == null)
            return;

        float fAddValue = actEff.fAddValue;
        float fMultiValue = actEff.fMultiValue;
        if (actor != null)
        {
            // With a caster, both values get the per-level increase, even a value of zero; without
            // a caster the raw values are used.
            fAddValue = actEff.fAddValue + actEff.fIncrease * bySkillLv;
            fMultiValue = actEff.fMultiValue + actEff.fIncrease * bySkillLv;
        }

        // / 다타 스킬일 경우.
        if (dmgInfo.byHitCntMax > 1)
        {
            fAddValue /= dmgInfo.byHitCntMax;
            fMultiValue /= dmgInfo.byHitCntMax;
        }

        // Seconds are sent as thousandths in integer fields: -1.5 becomes -1500 in nDmg, and the
        // multiplier goes into nLifeSteal the same way, both overwriting earlier values.
        dmgInfo.nDmg = (int)(fAddValue * 1000f);
        dmgInfo.nLifeSteal = (int)(fMultiValue * 1000f);
        dmgInfo.byDmgType = (byte)eDmgType.Cooltime;
    }


    // 20140507.
    public static void ProcAE_BuffExplosion(CUnit actor, CUnit target, byte bySkillLv, CSkillData tbl, ref ACT_EFFECT actEff, ref NETWORK.Protocol.DMG_INFO dmgInfo)
    {
        // / 시전 대상이 없으면 리턴.
        if (target == null || tbl == null)
            return;


        for (int i = 0; i < target.m_BuffCtrl.m_BuffList.Count; ++i)
        {
            if (target.m_BuffCtrl.m_BuffList[i].IsValid( ) == false)
                continue;

            // Matches the buff by comparing its table code with strFunction, and only while its
            // stack count is at most fFunc. The first match is queued with byExplosion Yes.
            if (target.m_BuffCtrl.m_BuffList[i].tbl.code != actEff.strFunction)
                continue;

            if (target.m_BuffCtrl.m_BuffList[i].nOverlapCnt > actEff.fFunc)
                continue;

            int nSkill = target.m_BuffCtrl.m_BuffList[i].tbl.nIdx;

            NETWORK.Protocol.ACT_BUFF_REMOVE_RES_S_TO_C res = new NETWORK.Protocol.ACT_BUFF_REMOVE_RES_S_TO_C( true );

            res.byActorIdx = Stage.GetUnitIdx( actor );
            res.byTargetIdx = Stage.GetUnitIdx( target );
            res.wSkillIdx = (ushort)nSkill;
            res.byExplosion = (byte)eExplosion.Yes;

            m_ActBuffRemove.Enqueue( res );
            break;
        }
    }


    // 20140507.
    public static void ProcAE_AbsoluteKill(CUnit actor, CUnit target, byte bySkillLv, CSkillData tbl, ref ACT_EFFECT actEff, ref NETWORK.Protocol.DMG_INFO dmgInfo)
    {
        // / 시전 대상이 없으면 리턴.
        if (target == null)
            return;

        float pre = 0;
        if (actEff.fMultiValue > 0)
            pre = actEff.fMultiValue + actEff.fIncrease * bySkillLv;

        // The damage equals the target's current health, as in Die, and it likewise skips
        // ApplyDamage_Server.
        float fDef = target.m_nCurHealth;


        bool bCri = false;
        eDmgType dt = eDmgType.Dmg;
        // 크리, 반사, 흡혈 제외.
        int nLifeSteal = 0;
        int nReflectDmg = 0;

        dmgInfo.nDmg += (int)fDef;
        dmgInfo.nLifeSteal += nLifeSteal;
        dmgInfo.nReflectDmg += nReflectDmg;
        dmgInfo.byDmgKind = (byte)tbl.nAttackKind;
        dmgInfo.byDmgType = (byte)dt;
        dmgInfo.bCri = (byte)((bCri == true) ? 1 : 0);
    }


    // 20140508.
    public static void ProcContEff(CUnit actor, CUnit target, byte bySkillLv, CSkillData tbl, ref CONT_EFFECT contEff, ref NETWORK.Protocol.DMG_INFO dmgInfo)
    {
        // / 시전 대상이 없으면 리턴.
        if (target == null)
            return;

        // Only damage-over-time and heal-over-time continuous effects produce a value here; the
        // others add nothing.
        switch (contEff.eEffect)
        {
            case eContEff.DotDmgBurn:           // SkillTbl.eContEffect.DotDmgBurn.         화상 도트 데미지.
            case eContEff.DotDmgPoison:         // SkillTbl.eContEffect.DotDmgPoison.       중독 도트 데미지.
            case eContEff.DotDmgBleeding:       // SkillTbl.eContEffect.DotDmgBleeding.     출혈 도트 데미지.
                ProcCE_DotDmg( actor, target, bySkillLv, tbl, ref contEff, ref dmgInfo );
                break;
            case eContEff.DotHeal:              // SkillTbl.eContEffect.DotHeal.            도트 힐.
                ProcCE_DotHeal( actor, target, bySkillLv, tbl, ref contEff, ref dmgInfo );
                break;
        }
    }


    // 20140527.
    public static void ProcCE_DotDmg(CUnit actor, CUnit target, byte bySkillLv, CSkillData tbl, ref CONT_EFFECT contEff, ref NETWORK.Protocol.DMG_INFO dmgInfo)
    {
        // / 시전 대상이 없으면 리턴.
        if (target == null)
            return;

        bool bCri = false;

        float fAddValue = contEff.fAddValue;
        if (actor != null)
        {
            fAddValue = CalcSkillEffectValue( actor.Info, bySkillLv,
                contEff.nKind, contEff.fAddValue, contEff.fMultiValue, contEff.fIncrease );
        }

        eDmgType dt = eDmgType.Dmg;
        int nLifeSteal = 0;
        int nReflectDmg = 0;
        // Ticks go through the full damage pipeline with defence and crit, using the tick's hit
        // count.
        ApplyDamage_Server( actor, target, (eDmgKind)tbl.nAttackKind, dmgInfo.byHitCntMax, ref fAddValue, ref dt, ref nLifeSteal, ref nReflectDmg, ref bCri, true, true, tbl );

        // nDmg accumulates across the buff's effects, while the type and crit flag are overwritten
        // by the last one.
        dmgInfo.nDmg += (int)fAddValue;
        dmgInfo.byDmgKind = (byte)tbl.nAttackKind;
        dmgInfo.byDmgType = (byte)dt;
        dmgInfo.bCri = (byte)((bCri == true) ? 1 : 0);
    }


    // 20140508.
    public static void ProcCE_DotHeal(CUnit actor, CUnit target, byte bySkillLv, CSkillData tbl, ref CONT_EFFECT contEff, ref NETWORK.Protocol.DMG_INFO dmgInfo)
    {
        // / 시전 대상이 없으면 리턴.
        if (target == null)
            return;

        float fHealValue = contEff.fAddValue;
        float fHealAdd = target.ContEffect[18].fAddValue;                              // 회복 버프 추가값.
        float fHealPct = target.ContEffect[18].fMultiValue;                              // 회복 버프 퍼센트.
        if (actor != null)
        {
            fHealValue = CalcSkillEffectValue( actor.Info, bySkillLv,
                contEff.nKind, contEff.fAddValue, contEff.fMultiValue, contEff.fIncrease );
            fHealAdd += actor.ContEffect[25].fAddValue;                              // 회복량 강화 버프 추가값.
            fHealPct += actor.ContEffect[25].fMultiValue;                              // 회복량 강화 버프 퍼센트.
        }

        // Same heal formula as ProcAE_Heal: a tick of 50 with flat 10 and percent 0.2 gives 50 +
        // 10 + 10 = 70.
        fHealValue = fHealValue + fHealAdd + fHealValue * fHealPct;

        // / 다타 스킬일 경우.
        if (dmgInfo.byHitCntMax > 1)
            fHealValue /= dmgInfo.byHitCntMax;

        if (fHealValue < 0)
            fHealValue = 0;

        dmgInfo.nHeal = (int)fHealValue;                                        // 힐.
        dmgInfo.byHealType = (byte)eHealType.Hp;                                 // 힐링 체력.
    }
}

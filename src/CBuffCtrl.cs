/*
 * Keeps the buffs on one unit and drives them over time. AddBuff overwrites an existing Provoke
 * buff, stacks onto a buff with the same skill data, or stores the incoming object itself with a
 * newly created visual effect. Each Update call fires damage, heal or skill ticks at three-second
 * intervals and marks expired buffs. It hands both either to the server in real-time raids or to
 * the local battle system. Removal goes through CBuff.Release so attached effects end.
 */
using UnityEngine;
using System.Collections.Generic;

public class CBuffCtrl
{
	CUnit					m_Unit;
	public List< CBuff >	m_BuffList;

	public CBuffCtrl( CUnit unit )
	{
		m_Unit = unit;
		m_BuffList = new List< CBuff >();
	}

	public CBuff AddBuff( CBuff addBuff )
	{
		// A buff needs a positive end time. A buff whose three slots all hold CNT is also rejected
		// below, and neither case is stored.
		if( addBuff == null || addBuff.fEndTime <= 0f ) return null;

		bool bAdd = false;
		for( int i=0; i<3; i++ )
		{
			if( addBuff.aContEff[ i ].eEffect != eContEff.CNT )
			{	// 추가할 버프가 있다 또는 해제할 버프가 있다.
				bAdd = true;
				break;
			}
		}
		if( !bAdd ) return null;


		// 타겟팅강제 버프는 기존 버프에 덮어쓴다.
		CBuff buff = ( addBuff.aContEff[ 0 ].eEffect == eContEff.Provoke || addBuff.aContEff[ 1 ].eEffect == eContEff.Provoke || addBuff.aContEff[ 2 ].eEffect == eContEff.Provoke ) ? GetBuff( eContEff.Provoke ) : null;
		// While any Provoke buff is present, an incoming Provoke buff overwrites it instead of being
		// added or stacked, and the returned buff is the overwritten one.
		if( buff != null )
		{
			// Only skill data, slots and end time are replaced; the effect, attacker, stack count
			// and fActTime of the existing Provoke buff stay.
			buff.tbl = addBuff.tbl;
			for( int i=0; i<3; i++ )
			{
				buff.aContEff[ i ] = addBuff.aContEff[ i ];
			}
			buff.fEndTime = addBuff.fEndTime;

			return buff;
		}


		// 같은 버프일 경우는 중첩시킨다.
		for( int i=0; i<m_BuffList.Count; i++ )
		{
			// Same skill data is matched by reference. The stack count rises until it reaches
			// tbl.nBuffOverlap and then stays there, while the end time is still refreshed.
			if( m_BuffList[ i ].tbl != null && m_BuffList[ i ].tbl == addBuff.tbl )
			{
				// 버프갯수 갱신
				if( m_BuffList[ i ].nOverlapCnt < m_BuffList[ i ].tbl.nBuffOverlap )
					m_BuffList[ i ].nOverlapCnt++;

				m_BuffList[ i ].fEndTime = addBuff.fEndTime;
				for( int j=0; j<3; j++ )
				{
					m_BuffList[ i ].aContEff[ j ] = addBuff.aContEff[ j ];
					// Scales the incoming value, not the stored one, so stacks do not compound:
					// fAddValue 10, fBuffInc 0.2, nOverlapCnt 2 gives 10 + 10*0.2*2 = 14.
					m_BuffList[ i ].aContEff[ j ].fAddValue = addBuff.aContEff[ j ].fAddValue + addBuff.aContEff[ j ].fAddValue * m_BuffList[ i ].tbl.fBuffInc * m_BuffList[ i ].nOverlapCnt;
					m_BuffList[ i ].aContEff[ j ].fMultiValue = addBuff.aContEff[ j ].fMultiValue + addBuff.aContEff[ j ].fMultiValue * m_BuffList[ i ].tbl.fBuffInc * m_BuffList[ i ].nOverlapCnt;
				}
				return m_BuffList[ i ];
			}
		}

		// The incoming object is stored itself, not a copy, so the caller's reference becomes the
		// live buff.
		CpEffectCtrl effect = EffectMgr.CreateEffect( addBuff.tbl.buffEffect, m_Unit );
		if( effect != null )
			addBuff.effect = effect;

		m_BuffList.Add( addBuff );

		return addBuff;
	}

	/// <summary>
	/// Matches against the skill table's effect slots rather than the per-buff aContEff copy, and
	/// returns the first match in list order.
	/// </summary>
	public CBuff GetBuff( eContEff eff )
	{
		foreach( CBuff buffValue in m_BuffList )
		{
			if( buffValue.tbl == null ) continue;

			for( int j=0; j<3; j++ )
			{
				if( eff == buffValue.tbl.aContEffect[ j ].eEffect )
					return buffValue;
			}
		}
		return null;
	}

	public CBuff GetBuff( CSkillData tbl )
	{
		if( tbl == null ) return null;

		foreach( CBuff buffValue in m_BuffList )
		{
			if( buffValue.tbl == tbl ) return buffValue;
		}
		return null;
	}

	/// <summary>
	/// Removes only the first buff with this skill data. A null argument matches a buff whose tbl
	/// is null.
	/// </summary>
	public bool RemoveBuff( CSkillData tbl )
	{
		for( int i=0; i<m_BuffList.Count; i++ )
		{
			if( m_BuffList[ i ].tbl == tbl )
			{
				RemoveBuff( i );
				return true;
			}
		}
		return false;
	}

	public bool RemoveBuff( int nIndex )
	{
		if( nIndex < 0 || m_BuffList.Count <= nIndex ) return false;

		m_BuffList[ nIndex ].Release();

		m_BuffList.RemoveAt( nIndex );

		return true;
	}

	public void ClearBuff( bool bClearAbsolute = true )
	{
		// The index advances only when a buff is kept, because RemoveAt shifts later entries down.
		for( int i=0; i<m_BuffList.Count;  )
		{
			if( !bClearAbsolute && m_BuffList[ i ].tbl != null && m_BuffList[ i ].tbl.buffType == eBuffType.Absolute )
				i++;
			else
			{
				m_BuffList[ i ].Release();
				m_BuffList.RemoveAt( i );
			}
		}
	}

	public void Update()
	{
		// No buff ticks or expires on a unit with zero or less health.
		if( m_Unit.m_nCurHealth <= 0 ) return;

		for( int i=0; i<m_BuffList.Count; i++ )
		{
			// An fEndTime of 0 is how an expired buff is marked below, so it is skipped from then
			// on.
			if( m_BuffList[ i ].tbl == null || m_BuffList[ i ].fEndTime == 0f ) continue;

			if( m_BuffList[ i ].fActTime < Time.time )
			{	// 즉시효과 발동하자.
				for( int j=0; j<3; j++ )
				{
					if( m_BuffList[ i ].tbl.aContEffect[ j ].eEffect == eContEff.DotDmgBleeding ||
						m_BuffList[ i ].tbl.aContEffect[ j ].eEffect == eContEff.DotDmgBurn ||
						m_BuffList[ i ].tbl.aContEffect[ j ].eEffect == eContEff.DotDmgPoison ||
						m_BuffList[ i ].tbl.aContEffect[ j ].eEffect == eContEff.DotHeal )
					{
						// In a real-time raid, a unit that sends packets reports the tick to the
						// server. Otherwise the same request is handed straight to the local
						// battle system.
						if( RealTimeRaid.m_nIndunIdx != -1 && m_Unit != null && m_Unit.m_bSendPacket && Stage.m_Stage.tbl.StageType == eStageType.RealTimeRaid )
						{
							NETWORK.Protocol.ACT_BUFF_EFFECT_REQ_C_TO_S packet = new NETWORK.Protocol.ACT_BUFF_EFFECT_REQ_C_TO_S( true );

							packet.nIndunIdx	= RealTimeRaid.m_nIndunIdx;
							packet.byActorIdx	= (byte)RealTimeRaid.GetUnitIdx( m_Unit );
							packet.wSkillIdx	= (ushort)m_BuffList[ i ].tbl.nIdx;

							NETWORK.Net.Send( NETWORK.LINE.BATTLE, NETWORK.Protocol.MSGT.BATTLE, (ushort)NETWORK.Protocol.MSGT_BATTLE._ACT_BUFF_EFFECT_REQ_C_TO_S, packet );
						}
						else
						{
							NETWORK.Protocol.ACT_BUFF_EFFECT_REQ_C_TO_S packet = new NETWORK.Protocol.ACT_BUFF_EFFECT_REQ_C_TO_S( true );

							packet.byActorIdx	= Stage.GetUnitIdx( m_Unit );
							packet.wSkillIdx	= (ushort)m_BuffList[ i ].tbl.nIdx;

							ClientBattleSys.RecvActBuffEffect_Server( ref packet );
						}

						// The next tick comes three seconds later. The return means each Update
						// call handles at most one tick or expiry across all buffs.
						m_BuffList[ i ].fActTime = Time.time + 3f;
						return;
					}

					if( m_BuffList[ i ].tbl.aContEffect[ j ].eEffect == eContEff.DotCallSkill && m_BuffList[ i ].attacker != null )
					{
						CSkillData tbl = SkillTbl.GetData( m_BuffList[ i ].tbl.aContEffect[ j ].strFunction );
						if( tbl != null )
						{
							// skill 슬롯번호 찾자.
							byte bySlot = 0xFF;
							// Searches the attacker's seven skill slots for the one holding this
							// buff's skill data. If none matches, no skill fires but the timer
							// still resets.
							for( int k=0; k<7; k++ )
							{
								if( m_BuffList[ i ].attacker.Skill[ k ].tbl == m_BuffList[ i ].tbl )
								{
									bySlot = (byte)k;
									break;
								}
							}

							if( bySlot != 0xFF )
							{
								Vector3 vTgtPos = Vector3.zero;
								List< CUnit > vecTarget = new List< CUnit >();

								CUnit.SelectSkillTargets( m_BuffList[ i ].attacker, tbl, vecTarget, ref vTgtPos, false, true );

								CUnit.ProcSendActSkillHit( m_BuffList[ i ].attacker, vecTarget, bySlot, tbl, 1, 0 );
							}
						}

						m_BuffList[ i ].fActTime = Time.time + 3f;

						return;
					}
				}
			}

			// 버프사라질타이밍이다.
			if( m_BuffList[ i ].fEndTime != 0f && m_BuffList[ i ].fEndTime < Time.time )
			{	// 버프사라진다~~!
				// Cleared before notifying so the expiry is reported once. The buff remains in the
				// list until removal is carried out elsewhere.
				m_BuffList[ i ].fEndTime = 0f;

				// 사라지라고 명령을 전해주자.
				// 서버에게 패킷을 보내준다.
				if( RealTimeRaid.m_nIndunIdx != -1 && m_Unit != null && m_Unit.m_bSendPacket && Stage.m_Stage.tbl.StageType == eStageType.RealTimeRaid )
				{
					NETWORK.Protocol.ACT_BUFF_REMOVE_REQ_C_TO_S packet = new NETWORK.Protocol.ACT_BUFF_REMOVE_REQ_C_TO_S( true );

					packet.nIndunIdx	= RealTimeRaid.m_nIndunIdx;
					packet.byActorIdx	= (byte)RealTimeRaid.GetUnitIdx( m_Unit );
					// The unit is both actor and target of the removal.
					packet.byTargetIdx	= (byte)RealTimeRaid.GetUnitIdx( m_Unit );
					packet.wSkillIdx	= (ushort)m_BuffList[ i ].tbl.nIdx;

					NETWORK.Net.Send( NETWORK.LINE.BATTLE, NETWORK.Protocol.MSGT.BATTLE, (ushort)NETWORK.Protocol.MSGT_BATTLE._ACT_BUFF_REMOVE_REQ_C_TO_S, packet );
				}
				else
				{
					NETWORK.Protocol.ACT_BUFF_REMOVE_REQ_C_TO_S packet = new NETWORK.Protocol.ACT_BUFF_REMOVE_REQ_C_TO_S( true );

					packet.byActorIdx	= Stage.GetUnitIdx( m_Unit );
					packet.byTargetIdx	= Stage.GetUnitIdx( m_Unit );
					packet.wSkillIdx	= (ushort)m_BuffList[ i ].tbl.nIdx;

					ClientBattleSys.RecvActBuffRemove_Server( ref packet );
				}

				return;
			}
		}
	}

	/// <summary>
	/// Expired buffs, marked by fEndTime 0, are ignored.
	/// </summary>
	public bool HaveDebuff()
	{
		for( int i=0; i<m_BuffList.Count; i++ )
		{
			if( m_BuffList[ i ].tbl == null || m_BuffList[ i ].fEndTime == 0f ) continue;

			if( m_BuffList[ i ].tbl.buffType == eBuffType.Debuff )
				return true;
		}

		return false;
	}
}

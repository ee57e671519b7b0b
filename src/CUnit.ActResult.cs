/*
 * Turns a unit's attacks and skills into queued hit results and fired bullets, then applies each
 * result's damage, healing, statistics, effects, sounds and follow-up triggers. Hit results wait
 * in m_actResultList with a serial number. ProcFireBullet raises m_nActSerial once per bullet
 * fired, and ProcActResultList releases only the entries whose serial is at or below that counter,
 * unless the check is turned off. ProcActResult runs the static ProcActResult_* steps in a fixed
 * order with damage first, so the later steps see the updated health. The ApplyShader, SetAlpha
 * and ProcAlpha helpers change shaders and colour alpha across a unit's renderers, and the hit
 * step uses them to set and fade the alpha of struck units.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class CUnit
{
	#region ActResult

	/// <summary>
	/// Queues one hit result for later processing by ProcActResultList. A zero hit count is only
	/// logged, and nothing is queued. The result's serial decides when it is released relative to
	/// the unit's bullet counter.
	/// </summary>
	public void ProcAddActResult(CUnit target, int nHitCnt, int nActSerial, CSkillData skillTbl, eActResultType type, NETWORK.Protocol.DMG_INFO DmgInfo, int nHitCntMax = 1, int nCurHitIdx = 0)
	{
		if (nHitCnt == 0)
		{
			CpDebug.Log( nHitCnt );
			return;
		}
		CActResult actResult = new CActResult();		
		actResult.actor = this;
		actResult.target = target;
		actResult.nActSerial = nActSerial;
		actResult.skillTbl = skillTbl;
		actResult.type = type;
		actResult.DmgInfo = DmgInfo;
		this.m_actResultList.Add(actResult);
	}

	/// <summary>
	/// Splits one result into nDevideCnt results with consecutive serials, starting at the source
	/// serial. Every part but the last gets the average share plus a random offset of up to
	/// fAddRate of that share. The last part gets the original damage minus what the earlier parts
	/// took. Example: 100 damage in 3 parts gives 33.33 each, and 0.2*3 = 0.6 keeps the rate at
	/// 0.2, so offsets reach at most 6.67; draws of 35 and 30 leave 35 for the last part. Returns
	/// false without adding anything on null input or a count of zero or less.
	/// </summary>
	public static bool DevideActResult(List<CActResult> list, CActResult actResult, int nDevideCnt)
	{
		if (list == null || actResult == null || nDevideCnt <= 0)
		{
			return false;
		}
		int nRefDmg				= actResult.DmgInfo.nDmg;
		float fAddDmg			= (float)actResult.DmgInfo.nDmg / nDevideCnt;
		float fAddRate			= 0.2f;
		// From six parts upward 0.2*n exceeds 1 and the rate becomes 0.9/n, for example 0.15 for
		// six parts. This keeps the summed offsets of the earlier parts under one average share,
		// so for positive damage the last part is never left with a negative remainder.
		if (fAddRate * nDevideCnt > 1.0f)
		{
			fAddRate			= (1.0f / nDevideCnt) * 0.9f;
		}
		float fRand				= fAddDmg * fAddRate;
		int nActSerial			= actResult.nActSerial;
		for (int i = 0 ; i < nDevideCnt ; i++)
		{
			CActResult actResult2	= new CActResult();
			actResult2.actor		= actResult.actor;
			actResult2.target		= actResult.target;
			actResult2.nActSerial	= nActSerial++;
			actResult2.skillTbl		= actResult.skillTbl;
			actResult2.type			= actResult.type;
			actResult2.DmgInfo		= actResult.DmgInfo;
			if (i + 1 == nDevideCnt)
			{
				actResult2.DmgInfo.nDmg	= nRefDmg;
				list.Add(actResult2);
			}
			else
			{
				// The int cast truncates toward zero, and whatever is cut off stays in nRefDmg and
				// ends up in the last part.
				actResult2.DmgInfo.nDmg	= (int)(fAddDmg + UnityEngine.Random.Range(-fRand, fRand));
				list.Add(actResult2);
				nRefDmg					-= actResult2.DmgInfo.nDmg;
			}
		}
		return true;
	}
	
	/// <summary>
	/// Sends the hit for the current action. With no reserved skill it sends a plain attack against
	/// m_ActTarget. With a valid reservation it sends the reserved skill against its reserved
	/// targets. A reserved skill that is not valid sends nothing.
	/// </summary>
	public void ProcHit(int nHitCntMax, int nCurHit)
	{
		// 실시간레이드 && 보낼대상이아님
		if (RealTimeRaid.m_nIndunIdx != -1 
			&& !this.m_bSendPacket)
		{
			return;
		}
		if (m_ActReserve.skillTbl == null)
		{
			ProcSendActAttackHit(this, this.m_ActTarget, nHitCntMax, nCurHit);
		}
		else if (m_ActReserve.bValid)
		{
			ProcSendActSkillHit(this, m_ActReserve.aTarget, m_ActReserve.bySkillIdx, m_ActReserve.skillTbl, nHitCntMax, nCurHit);
		}
	}

	/// <summary>
	/// Fires the bullets for the current hit and raises m_nActSerial once per bullet, which lets
	/// ProcActResultList release queued results up to that serial. Speed, bullet code and hit count
	/// start from the unit's basic attack values. Skill slots 0 to 6 replace them with the per-slot
	/// arrays of m_ActCtrl and the skill table's bullet.
	/// </summary>
	public void ProcFireBullet(int nCurHitCnt)
	{	
		// 실시간레이드 && 보낼대상이아님
		if (RealTimeRaid.m_nIndunIdx != -1 
			&& !this.m_bSendPacket)
		{
			return;
		}

		float fSpeed		= m_ActCtrl.Speed_Attack_Bullet;
		string bullet 		= Tbl.BulletCode;
		// Stays 1 when the attack index is out of range or the action is neither an attack nor a
		// skill; the value becomes byHitCntMax on every bullet.
		int nDevideCnt	 	= 1;
		// 0xFF marks "no skill slot" and is carried as bySkillIdx for plain attacks.
		byte skillIdx 		= 0xFF;
		CSkillData skillTbl = null;
		switch (m_ActReserve.actType)
		{
		case eAniType.Attack:
			fSpeed			= this.m_ActCtrl.Speed_Attack_Bullet;
			bullet			= this.Tbl.BulletCode;
			if (m_ActCtrl.m_nCurAttackIdx >= 0 && m_ActCtrl.m_nCurAttackIdx < m_ActCtrl.aAttack_Cnt.Length)
			{
				nDevideCnt	= m_ActCtrl.aAttack_Cnt[m_ActCtrl.m_nCurAttackIdx];
			}
			break;
		case eAniType.Skill_0:
		case eAniType.Skill_1:
		case eAniType.Skill_2:
		case eAniType.Skill_3:
		case eAniType.Skill_4:
		case eAniType.Skill_5:
		case eAniType.Skill_6:
			switch (m_ActReserve.actType)
			{
			case eAniType.Skill_0: skillIdx = 0; break;
			case eAniType.Skill_1: skillIdx = 1; break;
			case eAniType.Skill_2: skillIdx = 2; break;
			case eAniType.Skill_3: skillIdx = 3; break;
			case eAniType.Skill_4: skillIdx = 4; break;
			case eAniType.Skill_5: skillIdx = 5; break;
			case eAniType.Skill_6: skillIdx = 6; break;
			}

			// A slot with no table leaves skillTbl null, so the bullet is fired below like a plain
			// attack at m_ActTarget, still using the slot's hit count and speed.
			skillTbl 		= this.Skill[skillIdx].tbl;			
			nDevideCnt		= m_ActCtrl.aSkillAtkCnt[skillIdx];
			fSpeed			= m_ActCtrl.aSkillBulletSpeed[skillIdx];
			if (this.Skill[skillIdx].tbl != null)
			{
				bullet 		= this.Skill[skillIdx].tbl.bullet;
			}
			break;
		}

		// 버프 반사 스킬인경우 '대상 지정'스킬을 '지정안하고 사용한 경우'에는 '랜덤'으로 공격한다.
		if (skillTbl == null || this.ContEffect[(int)eContEff.ReflectSkill_Target_Random].IsActive())
		{
			// 반사
			CActResult actResult			= new CActResult();
			actResult.actor					= this;
			actResult.bySkillIdx			= skillIdx;
			actResult.skillTbl 				= skillTbl;
			actResult.target				= this.m_ActTarget;
			actResult.DmgInfo.byCurHit		= (byte)nCurHitCnt;
			actResult.DmgInfo.byHitCntMax	= (byte)nDevideCnt;
			// A single bullet goes to m_ActTarget for a plain attack, for a skill slot with no
			// table, or for any skill while ReflectSkill_Target_Random is active.
			CpBullet.FireBullets(actResult
				, bullet
				, fSpeed, 0.0f);
			m_nActSerial++;
		}
		else
		{
			// A Random-range skill fires one bullet at a target drawn by
			// ProcFrieBullet_GetRandTarget. Any other range fires one bullet per reserved target,
			// so an empty target list fires nothing and leaves the serial unchanged.
			if (skillTbl.range == eSkillRange.Random)
			{
				// 광역
				CActResult actResult			= new CActResult();
				actResult.actor					= this;
				actResult.bySkillIdx			= skillIdx;
				actResult.skillTbl 				= skillTbl;
				actResult.target				= ProcFrieBullet_GetRandTarget(skillTbl);
				actResult.DmgInfo.byCurHit		= (byte)nCurHitCnt;
				actResult.DmgInfo.byHitCntMax	= (byte)nDevideCnt;
				CpBullet.FireBullets(actResult
					, bullet
					, fSpeed, 0.0f);
				m_nActSerial++;
			}
			else
			{
				// 마지막 사용한 대상
				for (int i = 0 ; i < m_ActReserve.aTarget.Count ; i++)
				{
					CActResult actResult			= new CActResult();
					actResult.actor					= this;
					actResult.bySkillIdx			= skillIdx;
					actResult.skillTbl 				= skillTbl;
					actResult.target				= m_ActReserve.aTarget[i];
					actResult.DmgInfo.byCurHit		= (byte)nCurHitCnt;
					actResult.DmgInfo.byHitCntMax	= (byte)nDevideCnt;
					CpBullet.FireBullets(actResult
						, bullet
						, fSpeed, 0.0f);
					m_nActSerial++;
				}
			}
		}

		// 스킬 예약을 해놨는데 '스킬로 인해 총알 생성' 이벤트를 받았을 경우 '스킬 예약을 풀어준다'
		if (Stage.m_SkillReserve.skillTbl != null && Stage.m_SkillReserve.actor == this)
		{
			// Stays -1 for plain attacks, whose action type matches no skill slot, so the release
			// below is skipped for them.
			int iSkillIdx		= -1;
			switch (m_ActReserve.actType)
			{
			case eAniType.Skill_0: iSkillIdx = 0; break;
			case eAniType.Skill_1: iSkillIdx = 1; break;
			case eAniType.Skill_2: iSkillIdx = 2; break;
			case eAniType.Skill_3: iSkillIdx = 3; break;
			case eAniType.Skill_4: iSkillIdx = 4; break;
			case eAniType.Skill_5: iSkillIdx = 5; break;
			case eAniType.Skill_6: iSkillIdx = 6; break;
			}
			// The stage reservation is released only when it belongs to this unit, names the same
			// slot, and still points at the same skill table as that slot.
			if (iSkillIdx != -1 && Stage.m_SkillReserve.nSkillIdx == iSkillIdx && Stage.m_SkillReserve.skillTbl == this.Skill[iSkillIdx].tbl)
			{
				Stage.ReleaseSkillReserve();
				Stage.UnselectSkillTarget();
			}
		}
	}
	
	/// <summary>
	/// Picks one unit uniformly at random in two passes. The first pass counts units that are
	/// valid, pass IsValidSkillTarget for this skill and are not hidden. The second pass walks the
	/// same filter up to the drawn position. Example: with eligible units at list indexes 1, 4 and
	/// 6, a draw of 2 returns index 6. Both passes assume the unit list does not change between
	/// them.
	/// </summary>
	public CUnit ProcFrieBullet_GetRandTarget(CSkillData skillTbl)
	{
		int nCnt		= 0;
		int nUnitCnt	= UnitMgr.GetUnitCnt();
		CUnit unit		= null;
		for (int i = 0 ; i < nUnitCnt ; i++)
		{
			unit		= UnitMgr.GetUnitAt(i);
			if (unit == null || !unit.bValid || !SkillSys.IsValidSkillTarget(this, unit, skillTbl) 
				|| unit.ContEffect[(int)eContEff.Hide].IsActive())
			{
				continue;
			}
			nCnt++;
		}
		// The integer Range excludes the upper bound, so nRand lies in 0..nCnt-1. With no eligible
		// unit the second pass matches nothing and nIndex stays -1, which sends control to the
		// fallback below.
		int nRand		= UnityEngine.Random.Range(0, nCnt);
		int nIterator	= -1;
		int nIndex		= -1;
		for (int i = 0 ; i < nUnitCnt ; i++)
		{
			unit		= UnitMgr.GetUnitAt(i);
			if (unit == null || !unit.bValid || !SkillSys.IsValidSkillTarget(this, unit, skillTbl) 
				|| unit.ContEffect[(int)eContEff.Hide].IsActive())
			{
				continue;
			}
			nIterator++;
			if (nRand == nIterator)
			{
				nIndex	= i;
				break;
			}			
		}

		// '대상을 찾지 못했다'면 '킬수 없는 대상지정스킬 사용중이 아닌 캐릭터' 중에서 아무데나 쏘도록 한다.
		if (nIndex == -1)
		{
			nCnt		= 0;
			for (int i = 0 ; i < nUnitCnt ; i++)
			{
				unit		= UnitMgr.GetUnitAt(i);
				// The fallback ignores the skill's targeting rules. It takes any valid unit of a
				// different unit type that is not a pet and is not under the Hide effect.
				if (unit == null || !unit.bValid || unit.m_eUnitType == this.m_eUnitType || unit.Tbl.unitDataType == eUnitDataType.Pet || unit.ContEffect[(int)eContEff.Hide].IsActive())
				{
					continue;
				}
				nCnt++;
			}
			nRand			= UnityEngine.Random.Range(0, nCnt);
			nIterator		= -1;
			nIndex			= -1;
			nUnitCnt		= UnitMgr.GetUnitCnt();
			for (int i = 0 ; i < nUnitCnt ; i++)
			{
				unit		= UnitMgr.GetUnitAt(i);
				if (unit == null || !unit.bValid || unit.m_eUnitType == this.m_eUnitType || unit.Tbl.unitDataType == eUnitDataType.Pet || unit.ContEffect[(int)eContEff.Hide].IsActive())
				{
					continue;
				}
				nIterator++;
				if (nRand == nIterator)
				{
					nIndex	= i;
					break;
				}
			}
		}

		return UnitMgr.GetUnitAt(nIndex);
	}
	
	/// <summary>
	/// Processes queued results in list order. With bCheckActSerial set, a result whose serial is
	/// above m_nActSerial stays queued until the counter catches up; passing false flushes every
	/// entry.
	/// </summary>
	public void ProcActResultList(bool bCheckActSerial = true)
	{
		int nLen		= m_actResultList.Count;
		for (int i = 0 ; i < nLen ; )
		{			
			if (bCheckActSerial && m_actResultList[i].nActSerial > this.m_nActSerial)
			{
				i++;
				continue;
			}
			CActResult actResult	= m_actResultList[i];
			// The entry is removed before it is processed and i is not advanced, because RemoveAt
			// shifts the next entry into slot i. nLen is re-read afterwards so the loop follows
			// any change in the list's length during processing.
			m_actResultList.RemoveAt(i);
			ProcActResult(actResult);
			nLen					= m_actResultList.Count;
		}
	}

	/// <summary>
	/// Swaps the shader only on skinned-mesh materials; other renderers keep theirs. It returns
	/// early when the shader equals the recorded m_CurShader, so m_CurShader must track every
	/// shader change made through these overloads.
	/// </summary>
	public void ApplyShader(Shader shader)
	{
		if (shader == null || m_CurShader == shader || m_GameObject == null)
		{
			return;
		}
		SkinnedMeshRenderer[] aRender	= m_GameObject.GetComponentsInChildren<SkinnedMeshRenderer>();
		if (aRender == null)
		{
			return;
		}
		for (int i = 0 ; i < aRender.Length ; i++)
		{
			for (int k = 0 ; k < aRender[i].materials.Length ; k++)
			{
				// Reading Renderer.materials gives this renderer its own material instances, so
				// the change does not reach shared material assets.
				Material mat	= aRender[i].materials[k];
				if (mat != null && mat.shader != shader)
				{
					mat.shader	= shader;
				}
			}
		}
		m_CurShader			= shader;
	}

	/// <summary>
	/// Unlike the single-argument overload, this one runs even when the shader is unchanged, so the
	/// colour is applied on every call. The _Color tint goes to every renderer. The shader swap
	/// applies only to SkinnedMeshRenderer and only when the shader differs from m_CurShader.
	/// </summary>
	public void ApplyShader(Shader shader, Color color)
	{
		if (shader == null || m_GameObject == null)
		{
			return;
		}
		bool bChange		= (m_CurShader != shader);
		Renderer[] aRender	= m_GameObject.GetComponentsInChildren<Renderer>();
		if (aRender == null)
		{
			return;
		}
		for (int i = 0 ; i < aRender.Length ; i++)
		{
			for (int k = 0 ; k < aRender[i].materials.Length ; k++)
			{
				Material mat	= aRender[i].materials[k];
				if (mat == null)
				{
					continue;
				}
				if (mat.HasProperty("_Color"))
				{
					mat.color	= color;
				}
				if (bChange && aRender[i].GetType() == typeof(SkinnedMeshRenderer) && mat.shader != shader)
				{
					mat.shader	= shader;
				}
			}
		}
		if (bChange)
		{
			m_CurShader		= shader;
		}
	}

	/// <summary>
	/// Works like the colour overload, but keeps each material's RGB and replaces only the alpha.
	/// </summary>
	public void ApplyShader(Shader shader, float fAlpha)
	{
		if (shader == null || m_GameObject == null)
		{
			return;
		}
		bool bChange		= (m_CurShader != shader);
		Renderer[] aRender	= m_GameObject.GetComponentsInChildren<Renderer>();
		if (aRender == null)
		{
			return;
		}
		for (int i = 0 ; i < aRender.Length ; i++)
		{
			for (int k = 0 ; k < aRender[i].materials.Length ; k++)
			{
				Material mat	= aRender[i].materials[k];
				if (mat == null)
				{
					continue;
				}
				if (mat.HasProperty("_Color"))
				{
					mat.color	= new Color(mat.color.r, mat.color.g, mat.color.b, fAlpha);
				}
				if (bChange && aRender[i].GetType() == typeof(SkinnedMeshRenderer) && mat.shader != shader)
				{
					mat.shader	= shader;
				}
			}
		}
		if (bChange)
		{
			m_CurShader		= shader;
		}
	}

	/// <summary>
	/// These static helpers work on any transform's renderer hierarchy, not just a unit's, and skip
	/// materials that lack the named property.
	/// </summary>
	public static void SetShaderColor(Transform tf, Color color)
	{
		if (tf.gameObject == null)
		{
			return;
		}
		Renderer[] aRender	= tf.gameObject.GetComponentsInChildren<Renderer>();
		if (aRender == null)
		{
			return;
		}
		for (int i = 0 ; i < aRender.Length ; i++)
		{
			for (int k = 0 ; k < aRender[i].materials.Length ; k++)
			{
				Material mat	= aRender[i].materials[k];
				if (mat != null && mat.HasProperty("_Color"))
				{
					mat.color	= color;
				}
			}
		}
	}

	public static void SetAlpha(Transform tf, float fAlpha)
	{
		if (tf.gameObject == null)
		{
			return;
		}
		Renderer[] aRender	= tf.gameObject.GetComponentsInChildren<Renderer>();
		if (aRender == null)
		{
			return;
		}
		for (int i = 0 ; i < aRender.Length ; i++)
		{
			for (int k = 0 ; k < aRender[i].materials.Length ; k++)
			{
				Material mat	= aRender[i].materials[k];
				if (mat != null && mat.HasProperty("_Color"))
				{
					mat.color	= new Color(mat.color.r, mat.color.g, mat.color.b, fAlpha);
				}
			}
		}
	}

	/// <summary>
	/// Uses the same walk as SetAlpha but writes the _Shininess float instead of the colour.
	/// </summary>
	public static void SetShininess(Transform tf, float fValue)
	{
		if (tf.gameObject == null)
		{
			return;
		}
		Renderer[] aRender	= tf.gameObject.GetComponentsInChildren<Renderer>();
		if (aRender == null)
		{
			return;
		}
		for (int i = 0 ; i < aRender.Length ; i++)
		{
			for (int k = 0 ; k < aRender[i].materials.Length ; k++)
			{
				Material mat	= aRender[i].materials[k];
				if (mat != null && mat.HasProperty("_Shininess"))
				{
					mat.SetFloat("_Shininess", fValue);
				}
			}
		}
	}

	/// <summary>
	/// Starts an alpha fade on m_ActCtrl after stopping the fade this unit started before, so only
	/// one fade per unit runs and the newest call wins. Without m_ActCtrl nothing happens.
	/// </summary>
	public void ProcAlpha(float fAlpha, float fSpeed = 15.0f)
	{
		if (m_ActCtrl == null)
		{
			return;
		}
		if (m_EtorAlpha != null)
		{
			m_ActCtrl.StopCoroutine(m_EtorAlpha);
		}
		m_EtorAlpha		= CoProc_Alpha(fAlpha, fSpeed);
		m_ActCtrl.StartCoroutine(m_EtorAlpha);
	}

	/// <summary>
	/// Fades every _Color material linearly from the current alpha to the clamped target, moving
	/// fSpeed alpha units per second and writing all materials each frame. Example: going from 1 to
	/// 0 takes about a third of a second at speed 3, and about four frames at 60 fps with the
	/// default 15. The renderer list is captured once, at the start.
	/// </summary>
	public IEnumerator CoProc_Alpha(float fTargetAlpha, float fSpeed)
	{
		if (m_GameObject == null)
		{
			yield break;
		}
		Renderer[] aRender	= m_GameObject.GetComponentsInChildren<Renderer>();
		if (aRender == null)
		{
			yield break;
		}

		// 현재 투명도
		float fCurAlpha		= 0.0f;
		bool bFind			= false;
		// Only the first material that has _Color supplies the start value; if no material has it,
		// the fade starts from 0.
		for (int i = 0 ; i < aRender.Length && !bFind ; i++)
		{
			for (int k = 0 ; k < aRender[i].materials.Length ; k++)
			{
				Material mat	= aRender[i].materials[k];
				if (mat != null && mat.HasProperty("_Color"))
				{
					fCurAlpha	= mat.color.a;
					bFind		= true;
					break;
				}
			}
		}

		fTargetAlpha		= Mathf.Clamp01(fTargetAlpha);
		if (fTargetAlpha == fCurAlpha)
		{
			yield break;
		}

		// The direction is fixed once. Each step clamps at the target, so the loop ends exactly on
		// it instead of overshooting.
		bool bUp			= (fTargetAlpha >= fCurAlpha);
		while (fTargetAlpha != fCurAlpha)
		{
			if (bUp)
			{
				fCurAlpha	+= fSpeed * Time.deltaTime;
				if (fCurAlpha > fTargetAlpha)
				{
					fCurAlpha	= fTargetAlpha;
				}
			}
			else
			{
				fCurAlpha	-= fSpeed * Time.deltaTime;
				if (fCurAlpha < fTargetAlpha)
				{
					fCurAlpha	= fTargetAlpha;
				}
			}
			for (int i = 0 ; i < aRender.Length ; i++)
			{
				for (int k = 0 ; k < aRender[i].materials.Length ; k++)
				{
					Material mat	= aRender[i].materials[k];
					if (mat != null && mat.HasProperty("_Color"))
					{
						mat.color	= new Color(mat.color.r, mat.color.g, mat.color.b, fCurAlpha);
					}
				}
			}
			yield return null;
		}
		yield return null;
	}

	/// <summary>
	/// Applies one hit result through the ProcActResult_* steps. Damage, effects, numbers, shake
	/// and struck reactions always run. The follow-up steps run only when the target was not
	/// already dead before this result, so results landing on a dead target trigger no abilities,
	/// cooldown changes or chained skills.
	/// </summary>
	public static void ProcActResult(CActResult actResult)
	{
		if (actResult == null)
		{
			return;
		}
		bool bTargetDie			= false;
		// This is a snapshot taken before damage: true means the target was already valid and at
		// zero health or below.
		if (actResult.target != null && actResult.target.bValid && actResult.target.m_nCurHealth <= 0)
		{
			bTargetDie			= true;
		}
		// 대미지/회복량 체력에 적용
		ProcActResult_ApplyDamage(actResult);
		// 타격 이펙트/타격음
		ProcActResult_HitEffectHitSound(actResult);
		// 대미지 폰트
		ProcActResult_DamageFont(actResult);
		// 타격 쉐이크
		ProcActResult_MonitorShake(actResult);
		// 경직
		ProcActResult_Struck_KnockBack_AirBorne(actResult);

		// For an ally actor in a DefenseDungeon stage, the hit-triggered skill chain is skipped,
		// while the takeoff, gauge, ability and cooldown steps still run.
		if (!bTargetDie)
		{
			// 이륙 강타/지면 강타
			ProcActResult_TakeoffTakedown(actResult);
			// 특수 게이지
			ProcActResult_SpecialGage(actResult);
			// 체력0<->30%이상 체력에 의한 어빌리티
			ProcActResult_AbilityByHpRate(actResult);
			// 타격에 의한 스킬 쿨타임 감소
			ProcActResult_ReduceCooltimeByHit(actResult);
			// 희귀지역내에서 '아군'이 몬스터에게 타격
			if (Stage.m_Stage != null && Stage.m_Stage.tbl != null && Stage.m_Stage.tbl.StageType == eStageType.DefenseDungeon
				&& actResult.actor != null && actResult.actor.m_eUnitType == eUnitType.Ally)
			{

			}
			else
			{
				// 타격에 의한 액티브 스킬 발생
				ProcActResult_ActiveSkillByHit(actResult);
				// 크리/회복/회피시전 버프 -> 스킬쿨타임 감소 or 스킬강제사용(이륙/회피/맨도류어빌리티)
				ProcActResult_CallSkillFromBuffByHit(actResult);
				// 액티브 스킬에 의해 유발되는 액티브 스킬
				ProcActResult_ActiveSkillByActiveSkill(actResult);
				// 처치시 발동
				ProcActResult_ActiveSkillByKill(actResult);
				// 죽였을 때 발동
				ProcActResult_ActiveSkillByDie(actResult);
				// 아군이 죽었을 때 발동
				ProcActResult_ActiveSkillByAllyDie(actResult);
				// 적이 죽였을 때 발동
				ProcActResult_ActiveSkillByEnemyDie(actResult);
				// 피격시 발동
				ProcActResult_ActiveSkillByStruck(actResult);
			}

			// Re-checked after the steps above, so a target killed by this result also reaches the
			// boss check below.
			if (actResult.target != null && actResult.target.bValid && actResult.target.m_nCurHealth <= 0)
			{
				// '피격'에 의한 사망
				bTargetDie	= true;
			}
		}

		// bTargetDie is also true for a boss that was already dead, so a later result on that boss
		// reaches this update as well.
		if (bTargetDie		// 타겟이 죽었고
			&& actResult.target != null // 타겟이 있고
			&& actResult.target == Stage.Boss // 타겟이 보스이고
			&& Stage.m_Stage.tbl.nStepCnt == Stage.m_Stage.CurProcCnt) // 마지막 스텝
		{
			// 타겟(보스)을 죽였으므로 퍼펙트 클리어 체크
			PerfectClear.UpdatePerfectClear(actResult.actor, actResult.type, true);
		} 
	}

	/// <summary>
	/// Writes health changes and statistics, applying healing (nHeal with byHealType) before
	/// damage. A Cooltime result is not damage: its nDmg and nLifeSteal adjust the target's skill
	/// cooldowns instead. Otherwise nDmg hits the target, nLifeSteal heals the actor and
	/// nReflectDmg hurts the actor, each using the HP value carried in DmgInfo.
	/// </summary>
	public static void ProcActResult_ApplyDamage(CActResult actResult)
	{
		if (actResult == null || actResult.target == null)
		{
			return;
		}

		// While Cheat.m_bUnbetable is set, every result except AbsorbDmg ones has its damage
		// zeroed, whichever unit is hit.
		if (Cheat.m_bUnbetable && actResult.DmgInfo.byDmgType != (byte)eDmgType.AbsorbDmg)
			actResult.DmgInfo.nDmg = 0;

		// Health before this result, used at the end to count a kill only when this result takes
		// the target from above zero to zero or below; hits on a dead target add no kills.
		int nRefCurHealth	= actResult.target.m_nCurHealth;
		// 회복
		if (actResult.target != null && actResult.DmgInfo.nHeal > 0)
		{
			actResult.target.ApplyDamage((eDmgType)actResult.DmgInfo.byHealType, actResult.DmgInfo.nHeal, actResult.DmgInfo.nTargetHP);
			actResult.target.m_aStatistic[(int)eStatistic.HealthRecovery]		+= actResult.DmgInfo.nHeal;
		}
		if (actResult.DmgInfo.byDmgType == (byte)eDmgType.Cooltime)
		{
			// Walks slots 0 to 6 and skips invalid ones. Example: nDmg 500 adds 0.5 to fCooltime,
			// and nLifeSteal 100 adds another 10% of that slot's fTotalCooltime.
			for (int i = 0 ; i < 7 ; i++)
			{
				if (!actResult.target.Skill[i].IsValid())
				{
					continue;
				}
				actResult.target.Skill[i].fCooltime		+= actResult.DmgInfo.nDmg * 0.001f;
				actResult.target.Skill[i].fCooltime		+= actResult.DmgInfo.nLifeSteal * 0.001f * actResult.target.Skill[i].fTotalCooltime;
			}
		}
		else
		{
			actResult.target.ApplyDamage((eDmgType)actResult.DmgInfo.byDmgType, actResult.DmgInfo.nDmg, actResult.DmgInfo.nTargetHP);
			if (actResult.actor != null && actResult.DmgInfo.nLifeSteal > 0)
			{
				actResult.actor.ApplyDamage(eDmgType.Heal, actResult.DmgInfo.nLifeSteal, actResult.DmgInfo.nActorHP);
				actResult.actor.m_aStatistic[(int)eStatistic.HealthRecovery]		+= actResult.DmgInfo.nLifeSteal;
			}

			if (actResult.actor != null && actResult.DmgInfo.nReflectDmg > 0)
			{
				actResult.actor.ApplyDamage(eDmgType.Dmg, actResult.DmgInfo.nReflectDmg, actResult.DmgInfo.nActorHP);
				// Reflected damage is credited to the target's AdDmg or ApDmg according to the
				// skill's nAttackKind, and counted as taken by the actor. A reflect without a
				// skill table still adds to the target's TotalDmg.
				if (actResult.skillTbl != null)
				{
					if (actResult.skillTbl.nAttackKind == 0)
						actResult.target.m_aStatistic[(int)eStatistic.AdDmg]	+= actResult.DmgInfo.nReflectDmg;
					else
						actResult.target.m_aStatistic[(int)eStatistic.ApDmg]	+= actResult.DmgInfo.nReflectDmg;
				}
					
				actResult.actor.m_aStatistic[(int)eStatistic.TakenDmg]	+= actResult.DmgInfo.nReflectDmg;

				actResult.target.m_aStatistic[(int)eStatistic.TotalDmg]			+= actResult.DmgInfo.nReflectDmg;
			}
		}

		// 대미지
		if (actResult.actor != null)
		{
			// Dmg results go to the actor's AdDmg when there is no skill table or nAttackKind is
			// 0, otherwise to ApDmg. The same amount is added to the target's TakenDmg and the
			// actor's TotalDmg. A Heal-type result credits nDmg to the actor's HealthRecovery.
			switch ((eDmgType)actResult.DmgInfo.byDmgType)
			{
			case eDmgType.Heal:
				actResult.actor.m_aStatistic[(int)eStatistic.HealthRecovery]	+= actResult.DmgInfo.nDmg;
				break;
			case eDmgType.Dmg:
				if (actResult.skillTbl != null)
				{
					if (actResult.skillTbl.nAttackKind == 0)
						actResult.actor.m_aStatistic[(int)eStatistic.AdDmg]	+= actResult.DmgInfo.nDmg;
					else
						actResult.actor.m_aStatistic[(int)eStatistic.ApDmg]	+= actResult.DmgInfo.nDmg;

				}
				else
				{
					actResult.actor.m_aStatistic[(int)eStatistic.AdDmg]	+= actResult.DmgInfo.nDmg;
				}
					
				actResult.target.m_aStatistic[(int)eStatistic.TakenDmg]	+= actResult.DmgInfo.nDmg;

				actResult.actor.m_aStatistic[(int)eStatistic.TotalDmg]			+= actResult.DmgInfo.nDmg;
				break;
			}
			// The healing is credited to the actor here, in addition to the target's own
			// HealthRecovery added above.
			switch ((eDmgType)actResult.DmgInfo.byHealType)
			{
			case eDmgType.Heal:
			case eDmgType.Resurrect:
				actResult.actor.m_aStatistic[(int)eStatistic.HealthRecovery]	+= actResult.DmgInfo.nHeal;
				break;
			}

			// 처치
			if (nRefCurHealth > 0 && actResult.target.m_nCurHealth <= 0)
			{
				actResult.actor.m_aStatistic[(int)eStatistic.Kill]++;
			}
		}
	}
		
	/// <summary>
	/// Plays the visuals and sounds for a hit. Plain attacks show the actor's hit effect, or
	/// Hit_Critical on a crit; skills show the skill's hit effect. Looping effects are switched to
	/// one-shot. The last-hit sound plays when byCurHit equals byHitCntMax - 1, for example hit 2
	/// of a three-hit result.
	/// </summary>
	public static void ProcActResult_HitEffectHitSound(CActResult actResult)
	{
		if (actResult == null || actResult.target == null)
		{
			return;
		}

		// 타격이펙트
		if (actResult.actor != null && actResult.skillTbl == null)
		{
			CpEffectCtrl effect				= null;
			if (actResult.DmgInfo.bCri == 1)// 크리티컬
			{
				effect			= EffectMgr.CreateEffect("Hit_Critical", actResult.target);
			}
			else
			{
				effect			= EffectMgr.CreateEffect(actResult.actor.Tbl.HitCode, actResult.target);
			}
			if (effect != null && effect.bLoop == true)
			{
				effect.bLoop	= false;
			}
			if (actResult.DmgInfo.byCurHit == actResult.DmgInfo.byHitCntMax - 1)
			{
				SoundMgr.PlayGameEffectSound(actResult.actor.Tbl.LastHitSound);
			}
			else
			{
				SoundMgr.PlayGameEffectSound(actResult.actor.Tbl.HitSound);
			}
		}
		else if (actResult.skillTbl != null)
		{
			CpEffectCtrl obj				= EffectMgr.CreateEffect(actResult.skillTbl.hitEffect, actResult.target);
			if (obj != null && obj.bLoop == true)
			{
				obj.bLoop					= false;
			}
			if (actResult.DmgInfo.byCurHit == actResult.DmgInfo.byHitCntMax - 1)
			{
				SoundMgr.PlayGameEffectSound(actResult.skillTbl.LastHitSound);
			}
			else
			{
				SoundMgr.PlayGameEffectSound(actResult.skillTbl.hitSound);
			}
		}

		// 랜덤으로 타격사운드
		if (actResult.DmgInfo.byCurHit == actResult.DmgInfo.byHitCntMax - 1)
		{
			// Only on the last hit, nRand below 20 gives a 20% chance of playing one of the
			// target's first four attacked sounds; aAttackedSound needs at least four entries.
			int nRand = UnityEngine.Random.Range(0, 100);
			if (nRand < 20)
			{
				SoundMgr.PlayGameEffectSound(actResult.target.Tbl.aAttackedSound[UnityEngine.Random.Range(0, 4)]);
			}
		}

		// 스태틱쉐이더적용
		switch (((eDmgType)actResult.DmgInfo.byDmgType))
		{
		case eDmgType.Dmg:
		case eDmgType.Miss:
		case eDmgType.Dodge:
		case eDmgType.AbsorbDmg:
		case eDmgType.ImmuneDmg:
			// Hidden targets, and scenes with an area-effect object, are left alone. Outside
			// Labyrinth and HallOfHeroes stages, every struck target is set to alpha 1 and faded
			// to 0 at speed 3. In those stages, or with no stage data, only ally targets are.
			if (actResult.target.ContEffect[(int)eContEff.Hide].IsActive())
			{

			}
			else
			{
				// 투명도

				if (SkillAreaEffect.m_goAreaEffect != null)
				{
				}
				else if (Stage.m_Stage != null && Stage.m_Stage.tbl != null && Stage.m_Stage.tbl.StageType != eStageType.Labyrinth && Stage.m_Stage.tbl.StageType != eStageType.HallOfHeroes)
				{
					// 타격시 투명도
					SetAlpha(actResult.target.gameObject.transform, 1.0f);
					actResult.target.ProcAlpha(0.0f, 3.0f);
				}
				else
				{
					// 던전 && 아군 && 피격일 경우에만 투명도
					if (actResult != null && actResult.target != null && actResult.target.UnitType == eUnitType.Ally)
					{
						// 타격시 투명도
						SetAlpha(actResult.target.gameObject.transform, 1.0f);
						actResult.target.ProcAlpha(0.0f, 3.0f);
					}
				}
			}

			break;
		}

		// 반사대미지
		if (actResult.actor != null && actResult.DmgInfo.nReflectDmg > 0)
		{
			// Reflected damage shows the target's hit effect on the actor, with the same 20%
			// last-hit sound chance using the actor's sounds.
			EffectMgr.CreateEffect(actResult.target.Tbl.HitCode, actResult.actor);
			if (actResult.DmgInfo.byCurHit == actResult.DmgInfo.byHitCntMax - 1)
			{
				int nRand = UnityEngine.Random.Range(0, 100);
				if (nRand < 20)
				{
					SoundMgr.PlayGameEffectSound(actResult.actor.Tbl.aAttackedSound[UnityEngine.Random.Range(0, 4)]);
				}
			}

			// Unlike the struck target, the actor is faded only while an area-effect object
			// exists: it is set to 0.5 and faded to 0.3 at the default speed.
			if (!actResult.target.ContEffect[(int)eContEff.Hide].IsActive() && SkillAreaEffect.m_goAreaEffect != null)
			{
				// 투명도
				SetAlpha(actResult.actor.gameObject.transform, 0.5f);
				actResult.actor.ProcAlpha(0.3f);
			}
		}
	}
	
	/// <summary>
	/// Shows the main number through the target's ProcDamageFont(actResult). It then adds extra
	/// numbers for healing on the target and for life steal and reflected damage on the actor,
	/// matching the health changes made in ProcActResult_ApplyDamage.
	/// </summary>
	public static void ProcActResult_DamageFont(CActResult actResult)
	{
		if (actResult == null || actResult.target == null)
		{
			return;
		}

		actResult.target.ProcDamageFont(actResult);
		if (actResult.target != null && actResult.DmgInfo.nHeal > 0)
		{
			actResult.target.ProcDamageFont(eDmgType.Heal, actResult.DmgInfo.nHeal, 0, actResult.skillTbl);
		}
		if (actResult.actor != null && actResult.DmgInfo.nLifeSteal > 0)
		{
			actResult.actor.ProcDamageFont(eDmgType.Heal, actResult.DmgInfo.nLifeSteal, 0, actResult.skillTbl);
		}
		if (actResult.actor != null && actResult.DmgInfo.nReflectDmg > 0)
		{
			actResult.actor.ProcDamageFont(eDmgType.Dmg, actResult.DmgInfo.nReflectDmg, 0);
		}
	}

	#endregion // ActResult
}

/*
 * Static battle helpers on Stage, driven by the current stage type (m_Stage.tbl.StageType) and
 * battle state (m_eState). They place ally and enemy formation slots along the explore path and
 * choose where units spawn. They store speed and auto-skill choices and turn them into
 * Time.timeScale, and they show or tint unit head info. They also run skill reservation:
 * ReserveSkillStart fills the shared m_SkillReserve and highlights candidates,
 * ProcSelectUnit_Skill narrows it to the tapped unit, and ReleaseSkillReserve resets it. Most UI
 * feedback goes through m_CpUI_Battle.
 */
using UnityEngine;

/// <summary>
/// Class for each battle stage.
/// </summary>
public partial class Stage
{
	#region UnitPos
	/// <summary>
	/// Returns a formation slot's world position from fixed offsets per stage type and side. Most
	/// layouts subtract m_fCurExploreDist from x, so the whole formation slides toward -x as
	/// exploration advances. For example, default ally FrontLeft at distance 10 gives (1-10, 0,
	/// -0.9) = (-9, 0, -0.9). Enemies sit at smaller x than allies with mirrored z, so the two
	/// sides face each other.
	/// </summary>
	public static Vector3 GetBattlePos(eUnitType eType, ePartyPos epos)
	{
		switch (eType)
		{
			case eUnitType.Ally:
			{
					switch (m_Stage.tbl.StageType)
					{
						case eStageType.EndlessDungeon:
							{
								switch (epos)
								{
									case ePartyPos.FrontLeft: return new Vector3(1f - m_fCurExploreDist, 0f, -0.9f);
									case ePartyPos.FrontRight: return new Vector3(1f - m_fCurExploreDist, 0f, 0.9f);
									case ePartyPos.BackLeft: return new Vector3(2.8f - m_fCurExploreDist, 0f, -1.6f);
									case ePartyPos.BackMid: return new Vector3(2.2f - m_fCurExploreDist, 0f, 0f);
									case ePartyPos.BackRight: return new Vector3(2.8f - m_fCurExploreDist, 0f, 1.6f);
									case ePartyPos.Pet: return new Vector3(2.2f - m_fCurExploreDist, 0f, 1.8f);
								}
							}
							break;

						case eStageType.GuildRaid:
							{
								switch (epos)
								{
									case ePartyPos.FrontLeft: return new Vector3(2f - m_fCurExploreDist, 0f, -1.5f);
									case ePartyPos.FrontRight: return new Vector3(2f - m_fCurExploreDist, 0f, 1.5f);
									case ePartyPos.BackLeft: return new Vector3(5f - m_fCurExploreDist, 0f, -2f);
									case ePartyPos.BackMid: return new Vector3(4f - m_fCurExploreDist, 0f, 0f);
									case ePartyPos.BackRight: return new Vector3(3.8f - m_fCurExploreDist, 0f, 2f);
									case ePartyPos.Pet: return new Vector3(3.2f - m_fCurExploreDist, 0f, 2.2f);
								}
							}
							break;

						// Real-time raid ignores exploration distance: allies stand on a fixed
						// layout around the origin at negative z.
						case eStageType.RealTimeRaid:
							{
								switch (epos)
								{
									case ePartyPos.FrontLeft: return new Vector3(-1f, 0f, -0.5f);
									case ePartyPos.FrontRight: return new Vector3(1f, 0f, -0.5f);
									case ePartyPos.BackLeft: return new Vector3(0f, 0f, -1.5f);
									case ePartyPos.BackMid: return new Vector3(-1.5f, 0f, -2f);
									case ePartyPos.BackRight: return new Vector3(1.5f, 0f, -2f);
									case ePartyPos.Pet: return new Vector3(2.2f, 0f, -2.5f);

								}
							}
							break;

						// Default ally layout matches the endless dungeon one except FrontRight,
						// which sits 0.5 further along x.
						default:
							{
								switch (epos)
								{
									case ePartyPos.FrontLeft: return new Vector3(1f - m_fCurExploreDist, 0f, -0.9f);
									case ePartyPos.FrontRight: return new Vector3(1.5f - m_fCurExploreDist, 0f, 0.9f);
									case ePartyPos.BackLeft: return new Vector3(2.8f - m_fCurExploreDist, 0f, -1.6f);
									case ePartyPos.BackMid: return new Vector3(2.2f - m_fCurExploreDist, 0f, 0f);
									case ePartyPos.BackRight: return new Vector3(2.8f - m_fCurExploreDist, 0f, 1.6f);
									case ePartyPos.Pet: return new Vector3(2.2f - m_fCurExploreDist, 0f, 1.8f);
								}
							}
							break;
					}
				}
				break;

			case eUnitType.Enemy:
				{
					switch (m_Stage.tbl.StageType)
					{
						case eStageType.EndlessDungeon:
							{
								switch (epos)
								{
									case ePartyPos.FrontLeft: return new Vector3(-2f - m_fCurExploreDist, 0f, 0.9f);
									case ePartyPos.FrontRight: return new Vector3(-2f - m_fCurExploreDist, 0f, -0.9f);
									case ePartyPos.BackLeft: return new Vector3(-3.3f - m_fCurExploreDist, 0f, 1.6f);
									case ePartyPos.BackMid: return new Vector3(-2.7f - m_fCurExploreDist, 0f, 0f);
									case ePartyPos.BackRight: return new Vector3(-3.3f - m_fCurExploreDist, 0f, -1.6f);
									case ePartyPos.Pet: return new Vector3(-2.7f - m_fCurExploreDist, 0f, 1.8f);
								}
							}
							break;

						case eStageType.TrialTower:
							{
								switch (epos)
								{
									case ePartyPos.FrontLeft: return new Vector3(-2f - m_fCurExploreDist, 0f, 0.9f);
									case ePartyPos.FrontRight: return new Vector3(-2f - m_fCurExploreDist, 0f, -0.9f);
									case ePartyPos.BackLeft: return new Vector3(-3.3f - m_fCurExploreDist, 0f, 1.6f);
									case ePartyPos.BackMid: return new Vector3(-2.7f - m_fCurExploreDist, 0f, 0f);
									case ePartyPos.BackRight: return new Vector3(-3.3f - m_fCurExploreDist, 0f, -1.6f);
									case ePartyPos.Pet: return new Vector3(-2.7f - m_fCurExploreDist, 0f, 1.8f);
								}
							}
							break;

						case eStageType.DefenseDungeon:
							{
								// Defense dungeon enemies use the stored regen point position for
								// slots with index up to 4 whose regen point exists; anything else
								// lands on the origin.
								if (null != m_RegenPoint[(int)epos] && (int)epos <= 4)
								{
									return m_RegenPoint[(int)epos].m_vRegenPos;
								}
								else
								{
									return new Vector3(0f, 0f, 0f);
								}
							}

						default:
							{
								switch (epos)
								{
									case ePartyPos.FrontLeft: return new Vector3(-1.5f - m_fCurExploreDist, 0f, 0.9f);
									case ePartyPos.FrontRight: return new Vector3(-1f - m_fCurExploreDist, 0f, -0.9f);
									case ePartyPos.BackLeft: return new Vector3(-2.8f - m_fCurExploreDist, 0f, 1.6f);
									case ePartyPos.BackMid: return new Vector3(-2.2f - m_fCurExploreDist, 0f, 0f);
									case ePartyPos.BackRight: return new Vector3(-2.8f - m_fCurExploreDist, 0f, -1.6f);
									case ePartyPos.Pet: return new Vector3(-2.2f - m_fCurExploreDist, 0, 1.8f);
								}
							}
							break;

					}
				}
				break;

		}
		// Reached for unit types other than Ally and Enemy, or for a slot value no case matches;
		// callers get the origin.
		return new Vector3(0f, 0f, 0f);
	}

	/// <summary>
	/// Spawn position for a slot, derived from its battle position so units appear off to one side
	/// and then move in. Allies in a real-time raid start 20 units back along -z. Other allies
	/// start 5 units along +x, e.g. default FrontLeft at distance 0 gives battle (1, 0, -0.9) and
	/// spawn (6, 0, -0.9). Enemies spawn directly on their battle position.
	/// </summary>
	public static Vector3 GetCreatePos(eUnitType eType, ePartyPos epos)
	{
		switch (eType)
		{
			case eUnitType.Ally:
				{
					Vector3 v;
					v = Vector3.zero;
					switch (m_Stage.tbl.StageType)
					{
						case eStageType.RealTimeRaid:
							{
								v = GetBattlePos(eType, epos);
								v.z = v.z - 20f;
							}
							break;

						default:
							{
								v = GetBattlePos(eType, epos);
								v.x = v.x + 5f;
							}
							break;
					}
					return v;
				}

			case eUnitType.Enemy:
				{
					Vector3 v;
					v = GetBattlePos(eType, epos);
					return v;
				}
		}
		// Other unit types fall back to the battle position, which GetBattlePos resolves to the
		// origin.
		return GetBattlePos(eType, epos);
	}
	#endregion

	#region SetBattleSpeed
	public static void ToggleAutoSkill()
	{
		SetAutoSkill(!User.bAutoSkill);
	}

	/// <summary>
	/// Does nothing while there is no battle UI or a story tutorial runs. Arena, guild war and
	/// defense dungeon always force auto skill on and skip saving, whatever bAuto says. Other
	/// stages store the requested value and persist it through DB.Save_BattleOption before the UI
	/// refreshes.
	/// </summary>
	public static void SetAutoSkill(bool bAuto)
	{
		if (null == m_CpUI_Battle)
			return;
		if (Tutorial.m_bStoryTutorial)
			return;

		switch (m_Stage.tbl.StageType)
		{
			case eStageType.BattleArena:
			case eStageType.GuildWar:
			case eStageType.DefenseDungeon:
				{
					User.bAutoSkill = true;
				}
				break;

			default:
				{
					User.bAutoSkill = bAuto;
					DB.Save_BattleOption();
				}
				break;

		}
		m_CpUI_Battle.UpdateUI_AutoSkill();

		return;
	}

    /// <summary>
    /// Toggles byFast between 2 and 0; from 1 it jumps straight to 2. Every toggle sends a
    /// speed-info message to the game server. This method does not touch Time.timeScale.
    /// </summary>
    public static void ToggleBattleFastest()
    {
		if (User.byFast == 2)
			User.byFast = 0;
		else
			User.byFast = 2;
	
			NETWORK.Protocol.BATTLE_SPEED_INFO_C_TO_S Proto = new NETWORK.Protocol.BATTLE_SPEED_INFO_C_TO_S(true);
			NETWORK.Net.Send(NETWORK.LINE.GAME, NETWORK.Protocol.MSGT.BATTLE,
				(byte)NETWORK.Protocol.MSGT_BATTLE._BATTLE_SPEED_INFO_C_TO_S, Proto);
	
    }

    /// <summary>
    /// Same as ToggleBattleFastest but cycles byFast between 1 and 0; from 2 it goes to 1.
    /// </summary>
    public static void ToggleBattleFast()
    {
		if (User.byFast == 1)
			User.byFast = 0;
		else
			User.byFast = 1;

		NETWORK.Protocol.BATTLE_SPEED_INFO_C_TO_S Proto = new NETWORK.Protocol.BATTLE_SPEED_INFO_C_TO_S(true);
		NETWORK.Net.Send(NETWORK.LINE.GAME, NETWORK.Protocol.MSGT.BATTLE,
			(byte)NETWORK.Protocol.MSGT_BATTLE._BATTLE_SPEED_INFO_C_TO_S, Proto);
    }

	/// <summary>
	/// Flips the Normal/Fast choice belonging to the current stage type and saves it in PlayerPrefs
	/// under that type's own key. Stage types without a case change nothing, yet the double-speed
	/// UI still refreshes and ApplyGameSpeed still runs.
	/// </summary>
	public static void SelectEndlessSpeed()
	{
		switch ( m_Stage.tbl.StageType )
		{
		case eStageType.EndlessDungeon:
			if ( EndlessDungeon.m_EndlessSpeed == eBattleSpeed.Normal )
				EndlessDungeon.m_EndlessSpeed = eBattleSpeed.Fast;
			else
				EndlessDungeon.m_EndlessSpeed = eBattleSpeed.Normal;
			// PlayerPrefs에 저장.
			PlayerPrefs.SetInt("EndlessSpeed", (int)EndlessDungeon.m_EndlessSpeed);
			break;

		case eStageType.Labyrinth:
			if ( Labyrinth.m_LabyrinthSpeed == eBattleSpeed.Normal )
				Labyrinth.m_LabyrinthSpeed = eBattleSpeed.Fast;
			else
				Labyrinth.m_LabyrinthSpeed = eBattleSpeed.Normal;
			// PlayerPrefs에 저장.
			PlayerPrefs.SetInt("LabyrinthSpeed", (int)Labyrinth.m_LabyrinthSpeed);
			break;

		case eStageType.Normal:
			if ( WorldMap.m_ExploreSpeed == eBattleSpeed.Normal )
				WorldMap.m_ExploreSpeed = eBattleSpeed.Fast;
			else
				WorldMap.m_ExploreSpeed = eBattleSpeed.Normal;
			// PlayerPrefs에 저장.
			PlayerPrefs.SetInt("ExploreSpeed", (int)WorldMap.m_ExploreSpeed);
			break;
		}
		
		m_CpUI_Battle.UpdateUI_DoubleSpeed();
		ApplyGameSpeed();
	}

	/// <summary>
	/// Recomputes the global time scale from the stage's speed choice and the VIP speed benefit,
	/// multiplied by m_fHighlightSpeed. When m_eState is CNT the factor stays 1. A Fast choice only
	/// counts if the player holds the matching VIP benefit; otherwise the factor stays 1. For
	/// example, a benefit of 1.5 with highlight speed 1 gives timeScale 1.5, and with highlight
	/// speed 0.3 gives 0.45.
	/// </summary>
	public static void ApplyGameSpeed()
	{
		float fSpeed = 1f;
		if (eState.CNT != m_eState)
		{
			switch (m_Stage.tbl.StageType)
			{
				case eStageType.EndlessDungeon:
					{
						if (User.IsVipBenefit(eVipBenefitType.eVBT_Speed, eVipContentsType.eVCT_EndlessDungeon) &&
							EndlessDungeon.m_EndlessSpeed == eBattleSpeed.Fast)
						{
							fSpeed = User.GetVipBenefit(eVipBenefitType.eVBT_Speed, eVipContentsType.eVCT_EndlessDungeon);
						}
					}
					break;

				case eStageType.Labyrinth:
					{
						if (User.IsVipBenefit(eVipBenefitType.eVBT_Speed, eVipContentsType.eVCT_Labyrinth) &&
							Labyrinth.m_LabyrinthSpeed == eBattleSpeed.Fast)
						{
							fSpeed = User.GetVipBenefit(eVipBenefitType.eVBT_Speed, eVipContentsType.eVCT_Labyrinth);
						}
					}
					break;

				case eStageType.Normal:
					{
						if (User.IsVipBenefit(eVipBenefitType.eVBT_Speed, eVipContentsType.eVCT_Normal) &&
							WorldMap.m_ExploreSpeed == eBattleSpeed.Fast)
						{
							fSpeed = User.GetVipBenefit(eVipBenefitType.eVBT_Speed, eVipContentsType.eVCT_Normal);
						}
					}
					break;
			}

			// A zero or negative benefit value would stop or break time, so it is replaced by
			// normal speed.
			if (0 >= fSpeed)
				fSpeed = 1f;
		}

		// Kept in m_fAdjustGameSpeed so the highlight factor can later be recombined with it.
		m_fAdjustGameSpeed = fSpeed;
		Time.timeScale = m_fAdjustGameSpeed * m_fHighlightSpeed;
		
	}
	#endregion

	#region HeadInfo
	/// <summary>
	/// Shows or hides head info for every unit in UnitMgr's list. bLifeOnly skips units with health
	/// at or below 0 and bDeathOnly skips units above 0; both true together skip every unit.
	/// bApplyPet false leaves pets untouched, and units without head info are skipped.
	/// </summary>
	public static void ShowHeadInfo_AllUnit(bool bShow, bool bLifeOnly = false, bool bDeathOnly = false, bool bApplyPet = true)
	{
		int nCnt = UnitMgr.GetUnitCnt();
		for (int i = 0; i < nCnt; i++)
		{
			CUnit unit = UnitMgr.GetUnitAt(i);
			if (null == unit)
				continue;
			if (bLifeOnly && 0f >= unit.m_nCurHealth)
				continue;
			if (bDeathOnly && 0f < unit.m_nCurHealth)
				continue;
			if (!bApplyPet)
			{
				if (null != unit.Tbl && eUnitDataType.Pet == unit.Tbl.unitDataType)
					continue;
			}

			if (null != unit.m_HeadInfo)
				unit.m_HeadInfo.Show(bShow);
		}
	}

	/// <summary>
	/// Same filters as ShowHeadInfo_AllUnit, applied only to the ally list.
	/// </summary>
	public static void ShowHeadInfo_Ally(bool bShow, bool bLifeOnly = false, bool bDeathOnly = false, bool bApplyPet = true)
	{
		int nCnt = UnitMgr.GetAllyCnt();
		for (int i = 0; i < nCnt; i++)
		{
			CUnit unit = UnitMgr.GetAllyAt(i);
			if (null == unit)
				continue;
			if (bLifeOnly && 0f >= unit.m_nCurHealth)
				continue;
			if (bDeathOnly && 0f < unit.m_nCurHealth)
				continue;
			if (!bApplyPet)
			{
				if (null != unit.Tbl && eUnitDataType.Pet == unit.Tbl.unitDataType)
					continue;
			}

			if (null != unit.m_HeadInfo)
				unit.m_HeadInfo.Show(bShow);
		}

	}
	#endregion

	#region UnitShader
	public static void ApplyUnitShader_AllUnit()
	{
		int nCnt = UnitMgr.GetUnitCnt();
		for (int i = 0; i < nCnt; i++)
		{
			CUnit unit = UnitMgr.GetUnitAt(i);
			if (null != unit)
				unit.ApplyUnitShader();
		}
	}

    /// <summary>
    /// Picks the attribute in order: the given unit table, then the current stage's table, then
    /// CNT, which the overload below maps to the opaque grey.
    /// </summary>
    public static Color GetShaderColor(CUnitData tbl = null)
    {
        eAttribute eAttr = eAttribute.CNT;
        if (null != tbl)
        {
            return GetShaderColor(tbl.attribute);
        }
        if (null != m_Stage && null != m_Stage.tbl)
        {
            return GetShaderColor(m_Stage.tbl.attribute);
        }
        return GetShaderColor(eAttr);
    }

	/// <summary>
	/// Elements use half alpha. Any other value gets an opaque grey.
	/// </summary>
	public static Color GetShaderColor(eAttribute eAttr)
	{
		switch (eAttr)
		{
		case eAttribute.Fire:
			return new Color(1f, 0.392156869f, 0.392156869f, 0.5f);
		case eAttribute.Water:
			return new Color(0f, 0.529411793f, 1f, 0.5f);
		case eAttribute.Tree:
			return new Color(0.0980392173f, 0.7843137f, 0.0980392173f, 0.5f);
		case eAttribute.Iron:
			return new Color(1f, 1f, 1f, 0.5f);
		case eAttribute.Earth:
			return new Color(0.7843137f, 0.7843137f, 0.196078435f, 0.5f);
		}
		return new Color(0.345098048f, 0.345098048f, 0.345098048f, 1f);
	}
	#endregion

	#region CommonFunction
	/// <summary>
	/// Passes the object's transform to CUnit.SetAlpha; go must not be null because its transform
	/// is read directly.
	/// </summary>
	public static void SetAlpha(GameObject go, float fAlpha)
	{
		CUnit.SetAlpha(go.transform, fAlpha);
	}
	#endregion

	#region Skill
	/// <summary>
	/// Sets the global-skill-cooldown end time for every unit on the given side as an absolute
	/// Time.time timestamp. For example, at Time.time 30 with 2 seconds it stores 32. With the
	/// default of 0 the cooldown ends immediately. Time.time follows Time.timeScale, so the
	/// cooldown shortens in real time when the game runs fast.
	/// </summary>
	public static void ProcGlobalSkillCooltime(eUnitType type, float fGlobalCooltime = 0f)
	{
		int nCnt = UnitMgr.GetUnitCnt();
		for (int i = 0; i < nCnt; i++)
		{
			CUnit unit = UnitMgr.GetUnitAt(i);
			if (null == unit)
				continue;
			if (unit.UnitType != type)
				continue;
			unit.m_fGlobalSkillCooltime = Time.time + fGlobalCooltime;
		}
	}
	#endregion

	#region SkillReserve
	/// <summary>
	/// Index-based entry point for reserving an ally's skill. During a story tutorial the caller's
	/// indices are ignored and replaced by the ones the tutorial stored, but only inside the three
	/// listed story steps. Outside those steps the call returns. The ally must exist, the slot must
	/// be 0 to 6 and hold a skill, and area-range skills are rejected here.
	/// </summary>
	public static void ReserveSkillStart(int nUnitIdx, int nSkillIdx)
	{
		if (Tutorial.m_bStoryTutorial)
		{
			// Story Tutorials
			bool bSkillTuto = false;

			// -1 in either tutorial index means no tutorial skill is pending.
			if (-1 == Tutorial.m_nUnitIdx || -1 == Tutorial.m_nSkillIdx)
				return;

			// 1_2
			if (Tutorial.CheckTutorial(eTutorial_2.TutorialStory_2) && !Tutorial.CheckTutorial(eTutorial_2.TutorialStory_3))
			{
				nUnitIdx = Tutorial.m_nUnitIdx;
				nSkillIdx = Tutorial.m_nSkillIdx;
				// Resets both tutorial indices to -1 so the stored tutorial skill is consumed by
				// one call.
				Tutorial.m_nUnitIdx = Tutorial.m_nSkillIdx = -1;
				bSkillTuto = true;
			}

			// 1_5_1
			if (Tutorial.CheckTutorial(eTutorial_2.TutorialStory_7) && !Tutorial.CheckTutorial(eTutorial_2.TutorialStory_8))
			{
				nUnitIdx = Tutorial.m_nUnitIdx;
				nSkillIdx = Tutorial.m_nSkillIdx;
				Tutorial.m_nUnitIdx = Tutorial.m_nSkillIdx = -1;
				bSkillTuto = true;
			}

			// 1_6_1
			if (Tutorial.CheckTutorial(eTutorial_2.TutorialStory_11) && !Tutorial.CheckTutorial(eTutorial_2.TutorialStory_12))
			{
				nUnitIdx = Tutorial.m_nUnitIdx;
				nSkillIdx = Tutorial.m_nSkillIdx;
				Tutorial.m_nUnitIdx = Tutorial.m_nSkillIdx = -1;
				bSkillTuto = true;
			}

			if (false == bSkillTuto)
				return;
		}

		CUnit ally = UnitMgr.GetAllyAt(nUnitIdx);
		if (null == ally || !(0 <= nSkillIdx && 7 > nSkillIdx) || null == ally.Skill[nSkillIdx].tbl ||
			eSkillRange.Area == ally.Skill[nSkillIdx].tbl.range)
		{
			return;
		}

		ReserveSkillStart(ally, ally.Skill[nSkillIdx].tbl);
	}

	/// <summary>
	/// Reservation entry point by skill table. It rejects missing data, allies that cannot fight or
	/// use skills, arena and guild war stages, and any state other than Battle. The skill must be
	/// one of the ally's 7 slots, matched by reference. It then resets the old reservation, fills
	/// m_SkillReserve, gathers and highlights targets with effects, plays the selection sound and
	/// tells the UI the reservation is complete.
	/// </summary>
	public static void ReserveSkillStart(CUnit ally, CSkillData skillTbl, Vector3 targetPos = new Vector3())
	{
		if (null == skillTbl || null == ally || !ally.CanBattle() || !ally.CanUseSkill() ||
			eStageType.BattleArena == m_Stage.tbl.StageType || eStageType.GuildWar == m_Stage.tbl.StageType ||
			eState.Battle != m_eState)
		{				
			return;
		}

		int nSkillIdx = -1;
		// Reference comparison: a table equal in content but a different instance is not found,
		// and the method returns at -1.
		for (int i = 0; i < 7; i++)
		{
			if (ally.Skill[i].tbl == skillTbl)
			{
				nSkillIdx = i;
				break;
			}
		}
		if (-1 == nSkillIdx)
			return;

		UnselectSkillTarget();

		// Must run before the fields below are set, because it calls m_SkillReserve.Init, which
		// would wipe them.
		ReleaseSkillReserve();

		m_CpUI_Battle.UpdateUI_ReserveSkill(ally, nSkillIdx);

	
		m_SkillReserve.actor = ally;
		m_SkillReserve.nSkillIdx = nSkillIdx;
		m_SkillReserve.skillTbl = skillTbl;
		m_SkillReserve.targetPos = targetPos;
		// Starts from an empty list; SelectSkillTargets fills it and may also rewrite targetPos
		// through the ref argument.
		m_SkillReserve.targetList.Clear();
		// 스킬을 수행할 수 있는 대상 일단 강조.
		CUnit.SelectSkillTargets(ally, m_SkillReserve.skillTbl, m_SkillReserve.targetList, ref m_SkillReserve.targetPos, false, true);
		UpdateHeadInfo_SkillReserveComplete(true);


		SoundMgr.PlayUIEffectSound("SkillSelect", 0f, 1f, -1f, eLoadType.AssetBundle);


		m_CpUI_Battle.UpdateUI_ReserveSkill(m_SkillReserve.actor, m_SkillReserve.nSkillIdx);
		m_CpUI_Battle.ProcSkillReserveComplete();
	}

	/// <summary>
	/// Linear search of the reserved targets by reference; null never matches.
	/// </summary>
	public static bool IsSkillReservedTarget(CUnit target)
	{
		if (null == target)
			return false;

		for (int i = 0; i < m_SkillReserve.targetList.Count; i++)
		{
			if (m_SkillReserve.targetList[i] == target)
				return true;
		}
		return false;
	}

	/// <summary>
	/// Highlights every candidate the reserved skill could hit, before a target is picked. Oneself
	/// skills highlight nothing. Enemy candidates are skipped in Raid stages, and pets and units
	/// rejected by SkillSys.IsValidSkillTarget are skipped on both sides. m_SkillReserve.skillTbl
	/// must already be set.
	/// </summary>
	public static void UpdateHeadInfo_SkillReserveStart()
	{
		int nCnt;
		switch (m_SkillReserve.skillTbl.targeting)
		{
		case eSkillTarget.Oneself:
			break;
		case eSkillTarget.Enemy:
			{
				nCnt = UnitMgr.GetEnemyCnt();
				for (int i = 0; i < nCnt; i++)
				{
					CUnit unit = UnitMgr.GetEnemyAt(i);
					if (null == unit || !unit.bValid || eUnitDataType.Pet == unit.Tbl.unitDataType || !SkillSys.IsValidSkillTarget(m_SkillReserve.actor, unit, m_SkillReserve.skillTbl) || eStageType.Raid == m_Stage.tbl.StageType)
						continue;

					unit.m_HeadInfo.Show(true);
					unit.m_HeadInfo.ShowSelectSkill(true, false, m_SkillReserve.actor);
				}
			}
			break;
		case eSkillTarget.Ally:
			{
				nCnt = UnitMgr.GetAllyCnt();
				for (int i = 0; i < nCnt; i++)
				{
					CUnit unit = UnitMgr.GetAllyAt(i);
					if (null == unit || !unit.bValid || eUnitDataType.Pet == unit.Tbl.unitDataType || !SkillSys.IsValidSkillTarget(m_SkillReserve.actor, unit, m_SkillReserve.skillTbl))
						continue;

					unit.m_HeadInfo.Show(true);
					unit.m_HeadInfo.ShowSelectSkill(true, false, m_SkillReserve.actor);
				}
			}
			break;
		}
	}

	/// <summary>
	/// Marks each confirmed target's head info as selected for the reserving actor. With
	/// bShowEffect it also spawns a select effect, using the enemy or ally variant by the unit's
	/// side. Pets, units without head info and every unit in Raid stages are skipped.
	/// </summary>
	public static void UpdateHeadInfo_SkillReserveComplete(bool bShowEffect = false)
	{
		int nCnt = m_SkillReserve.targetList.Count;
		for (int i = 0; i < nCnt; i++)
		{
			CUnit unit = m_SkillReserve.targetList[i];
			if (null == unit || eUnitDataType.Pet == unit.Tbl.unitDataType || null == unit.m_HeadInfo || eStageType.Raid == m_Stage.tbl.StageType)
				continue;

			unit.m_HeadInfo.Show(true);
			unit.m_HeadInfo.ShowSelectSkill(true, true, m_SkillReserve.actor);

			if (bShowEffect)
			{
				if (eUnitType.Enemy == unit.UnitType)
					EffectMgr.CreateEffect("Effect_Select_Enemy", unit);
				else
					EffectMgr.CreateEffect("Effect_Select_Ally", unit);
			}
		}
	}

	/// <summary>
	/// Resets m_SkillReserve through Init; the UI panel, its release handling and the tooltip are
	/// only touched while the battle UI exists.
	/// </summary>
	public static void ReleaseSkillReserve()
	{
		m_SkillReserve.Init();
		if ( null != m_CpUI_Battle )
		{
			m_CpUI_Battle.m_SkillReserve.SetActive(false);
			m_CpUI_Battle.ProcReleaseSkillReserve();

			CpUI_Battle.ShowToolTip(false);
		}
	}
	#endregion

	#region Select
	/// <summary>
	/// Single-unit selection, active only in a defense dungeon during Battle. Dead units and the
	/// already selected unit are ignored. Every ally is deselected first so exactly the tapped unit
	/// ends up selected, and the selection mode becomes One.
	/// </summary>
	public static void ProcSelectUnit(CUnit unit)
	{
		if (eStageType.DefenseDungeon != m_Stage.tbl.StageType)
			return;
		if (eState.Battle != m_eState)
			return;
		if (0 >= unit.m_nCurHealth)
			return;

		if (m_SelectUnit == unit)
			return;

		CUnit allyUnit = null;

		int nCnt = UnitMgr.GetAllyCnt();
		for (int i = 0; i < nCnt; i++)
		{
			allyUnit = UnitMgr.GetAllyAt(i);
			if ( null != allyUnit )
				allyUnit.Active_Select(false);
		}

		m_eSelectUnit = eSelectUnit.One;
		m_CpUI_Battle.UpdateUI_AllSelect();

		m_SelectUnit = unit;
		m_SelectUnit.Active_Select(true);
	}

	/// <summary>
	/// Selects every living non-pet ally, explicitly deselects dead ones and pets, switches the
	/// mode to All and clears the single selection.
	/// </summary>
	public static void ProcSelectAllAlly()
	{
		if (eStageType.DefenseDungeon != m_Stage.tbl.StageType)
			return;
		if (eState.Battle != m_eState)
			return;

		CUnit allyUnit = null;

		int nCnt = UnitMgr.GetAllyCnt();
		for (int i = 0; i < nCnt; i++)
		{
			allyUnit = UnitMgr.GetAllyAt(i);
			if (null == allyUnit)
				continue;

			if (0 >= allyUnit.m_nCurHealth || eUnitDataType.Pet == allyUnit.Tbl.unitDataType)
				allyUnit.Active_Select(false);
			else
				allyUnit.Active_Select(true);
		}

		m_eSelectUnit = eSelectUnit.All;
		m_CpUI_Battle.UpdateUI_AllSelect();

		m_SelectUnit = null;
	}

	/// <summary>
	/// Deselects every ally; mode CNT stands for no selection and the single selection is cleared.
	/// </summary>
	public static void ProcUnselectAllAlly()
	{
		if (eStageType.DefenseDungeon != m_Stage.tbl.StageType)
			return;
		if (eState.Battle != m_eState)
			return;

		CUnit allyUnit = null;

		int nCnt = UnitMgr.GetAllyCnt();
		for (int i = 0; i < nCnt; i++)
		{
			allyUnit = UnitMgr.GetAllyAt(i);
			if (null == allyUnit)
				continue;
			allyUnit.Active_Select(false);
		}

		m_eSelectUnit = eSelectUnit.CNT;
		m_CpUI_Battle.UpdateUI_AllSelect();

		m_SelectUnit = null;
	}

	/// <summary>
	/// Handles a tap while a skill reservation is open. It returns true when the tap belongs to the
	/// reservation and false when the caller should handle it otherwise. Nothing happens unless a
	/// reservation is valid and not yet complete. A tap on the wrong side returns false. A tap on a
	/// unit that SkillSys rejects returns true but leaves the reservation open, so the player can
	/// tap again.
	/// </summary>
	static bool ProcSelectUnit_Skill(CUnit unit)
	{
		if (null == unit || !unit.bValid)
			return false;

		if (!m_SkillReserve.IsValid() || true == m_SkillReserve.bReserveComplete)
			return false;

		CSkillData skillTbl = m_SkillReserve.skillTbl;

		// Only Valid Unit Can Be Selected
		if (eSkillTarget.Oneself == skillTbl.targeting && unit.UnitType == eUnitType.Enemy )
			return false;
		if (eSkillTarget.Ally == skillTbl.targeting && unit.UnitType == eUnitType.Enemy)
			return false;
		if (eSkillTarget.Enemy == skillTbl.targeting && unit.UnitType == eUnitType.Ally)
			return false;

		UnselectSkillTarget();


		if ( false == SkillSys.IsValidSkillTarget( m_SkillReserve.actor, unit, skillTbl ) )
			return true;


		// The tapped unit replaces the candidate list gathered in ReserveSkillStart, so at most
		// one target remains.
		m_SkillReserve.targetList.Clear();

		// Check SkillTarget
		switch (skillTbl.targeting)
		{
			case eSkillTarget.Oneself:
				// With a self-target skill, tapping another ally leaves the list empty, yet the
				// steps below still mark the reservation complete.
				if (unit == m_SkillReserve.actor)
					m_SkillReserve.targetList.Add(unit);
				break;

			case eSkillTarget.Ally:
				if (unit.UnitType == eUnitType.Ally)
				{
					// Both range branches add the same single unit, so range does not change the
					// result here.
					if (eSkillRange.One == skillTbl.range || eSkillRange.Front == skillTbl.range)
						m_SkillReserve.targetList.Add(unit);
					else
						m_SkillReserve.targetList.Add(unit);
				}
				// Skip Non-Target Things
				else
				{
					// Do Nothing
				}
				break;

			case eSkillTarget.Enemy:

				if (unit.UnitType == eUnitType.Enemy)
				{
					if (eSkillRange.One == skillTbl.range || eSkillRange.Front == skillTbl.range)
						m_SkillReserve.targetList.Add(unit);
					else
						m_SkillReserve.targetList.Add(unit);
				}
				// Skip Non-Target Things
				else
				{
					// Do Nothing
				}
				break;
		}

		UpdateHeadInfo_SkillReserveComplete(true);


		SoundMgr.PlayUIEffectSound("SkillSelect", 0f, 1f, -1f, eLoadType.AssetBundle);


		m_CpUI_Battle.UpdateUI_ReserveSkill(m_SkillReserve.actor, m_SkillReserve.nSkillIdx);
		m_CpUI_Battle.ProcSkillReserveComplete();

		// Set last; once true, later taps are refused by the check at the top.
		m_SkillReserve.bReserveComplete = true;

		return true;
	}

	/// <summary>
	/// Picks the tapped enemy as the attack target. The unit must be a valid, not-dead enemy
	/// present in UnitMgr's enemy list. In Raid stages it returns false without selecting.
	/// Otherwise it shows the selection mark and stores the unit's index from GetUnitIdx in
	/// m_byAttackTarget.
	/// </summary>
	static bool ProcSelectUnit_Default(CUnit unit)
	{
		if (null == unit || !unit.bValid || eUnitType.Enemy != unit.UnitType || eUnitState.Die == unit.UnitState)
			return false;

		CUnit attackUnit;
		int nCount = UnitMgr.GetEnemyCnt();
		for (byte i = 0; i < nCount; i++)
		{
			attackUnit = UnitMgr.GetEnemyAt(i);
			if (attackUnit == unit)
			{
				if ( eStageType.Raid != m_Stage.tbl.StageType )
				{
					UnselectAttackTarget();
					if ( null != unit.m_HeadInfo )
						unit.m_HeadInfo.ShowSelect(true);
					m_byAttackTarget = GetUnitIdx(unit);
					return true;
				}
				else
					return false;
			}
		}

		return false;
	}

	public static void UnselectAttackTarget()
	{
	}

	public static void UnselectSkillTarget()
	{
	}

	public static void UnselectAllUnit()
	{
		UnselectAttackTarget();
		UnselectSkillTarget();
	}
	#endregion

	/// <summary>
	/// Sends the start-explore request on the game line and then sets m_bWaitRecvStartExploreRes to
	/// record that its response is outstanding.
	/// </summary>
	public static void SendStartExploreReq()
	{
		NETWORK.Protocol.START_EXPLORE_REQ_C_TO_S proto = new NETWORK.Protocol.START_EXPLORE_REQ_C_TO_S(true);
		NETWORK.Net.Send(NETWORK.LINE.GAME, NETWORK.Protocol.MSGT.EXPLORE, (byte)NETWORK.Protocol.MSGT_EXPLORE._START_EXPLORE_REQ_C_TO_S, proto);

		m_bWaitRecvStartExploreRes = true;
	}
}

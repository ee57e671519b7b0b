/*
 * Picks targets for skills and standard attacks, checks whether a unit may act, attack or cast,
 * and applies server hit results to units. SelectSkillTarget is static and scans every unit in
 * UnitMgr by index, keeping the best candidate for the skill's targeting and range rules;
 * FindStdAttackTarget and GetMyClosestSkillTarget scan the same list from this unit's point of
 * view. The Recv methods turn network packets into CActResult objects and pass them to
 * ProcActResult, first flushing the actor's pending result list. ProcAct_Skill runs a reserved
 * skill action, either resolving it at once when the unit has no animation for it or starting that
 * animation. ProcActEnd then clears the reservation and result list and may end a stage highlight.
 */
using UnityEngine;
using System;
using NETWORK;

public partial class CUnit
{
	///////////////////////////////////////// for 스킬타겟 찾기
	public static CUnit SelectSkillTarget(CUnit actor, CSkillData tbl, bool bAuto = false)
	{
		// Any missing input gives no target at all; an actor without a Tbl is treated the same as
		// a null actor.
		if (actor == null || actor.Tbl == null || tbl == null) return null;
		// Self-targeting skills return the actor without checking IsValidSkillTarget or any range
		// rule.
		if (tbl.targeting == eSkillTarget.Oneself)
		{
			return actor;
		}
		else
		{
			// Each case below scans the whole unit list and returns as soon as it has a winner; a
			// case that finds no candidate breaks out of the switch and the method ends with null.
			switch (tbl.range)
			{
				case eSkillRange.One:
					if (tbl.targeting == eSkillTarget.Ally)
					{
						// Only the first matching branch of this else-if chain runs, so a skill
						// with a heal effect never reaches the resurrect, debuff or buff branches,
						// even if its heal search comes up empty.
						if (SkillSys.HaveActEff(tbl, eActEff.Heal) || SkillSys.HaveContEff(tbl, eContEff.DotHeal))
						{
							int unitIdx = -1;
							float value = 1f;
							// With bAuto the unit's ratio must be below 0.6 rather than below 1 to
							// qualify, so automatic casting skips allies who are only slightly
							// hurt and returns null when nobody is under that bar.
							if (bAuto == true)
							{
								value = 0.6f;
							}
							int cnt = UnitMgr.GetUnitCnt();
							CUnit target;
							for (int i = 0; i < cnt; ++i)
							{
								target = UnitMgr.GetUnitAt(i);
								if (target == null) continue;
								if (target.bValid == false) continue;
								if (target.m_nCurHealth <= 0) continue;
								if (SkillSys.IsValidSkillTarget(actor, target, tbl) == false) continue;
								// The ratio is current health over Ability[9]; the unit with the
								// smallest ratio below the running value wins. Example with bAuto:
								// ratios 0.8, 0.5 and 0.55 give 0.5, because 0.8 is not below 0.6
								// and 0.55 is not below 0.5. Ties keep the earlier index, since
								// the comparison is strict.
								float ratio = (float)target.m_nCurHealth / (float)target.Ability[9];
								if (ratio < value)
								{
									unitIdx = i;
									value = ratio;
								}
							}
							// If no living, valid unit had a ratio under the bar, control falls to
							// the break at the end of this case and the method returns null.
							if (unitIdx != -1)
							{
								return UnitMgr.GetUnitAt(unitIdx);
							}
						}
						else if (SkillSys.HaveActEff(tbl, eActEff.Resurrect))
						{
							// Resurrect needs dead targets: this first pass counts units at zero
							// health or below that are not pets and pass IsValidSkillTarget, so
							// the second pass can pick one of them uniformly at random.
							int cnt = UnitMgr.GetUnitCnt();
							int check_Cnt = 0;
							CUnit check_target;
							for (int i = 0; i < cnt; i++)
							{
								check_target = UnitMgr.GetUnitAt(i);
								if (check_target == null) continue;
								if (check_target.bValid == false) continue;
								if (check_target.m_nCurHealth > 0) continue;
								if (check_target.Tbl.unitDataType == eUnitDataType.Pet) continue;
								if (SkillSys.IsValidSkillTarget(actor, check_target, tbl) == false) continue;
								check_Cnt++;
							}
							// The int overload of Random.Range excludes its upper bound, so the
							// pick is 0 to check_Cnt - 1. Example: with 3 dead candidates it
							// returns 0, 1 or 2, and the second pass stops at that many-th
							// candidate.
							int selected_member_Cnt = UnityEngine.Random.Range(0, check_Cnt);
							int target_Cnt = -1;
							int unitIdx = -1;
							// This pass must use exactly the same filters as the counting pass, or
							// the random index could point past the last candidate or favour some
							// units. If the count was 0, Random.Range returns 0, no candidate is
							// found, unitIdx stays -1 and the method returns null.
							for (int i = 0; i < cnt; ++i)
							{
								check_target = UnitMgr.GetUnitAt(i);
								if (check_target == null) continue;
								if (check_target.bValid == false) continue;
								if (check_target.m_nCurHealth > 0) continue;
								if (check_target.Tbl.unitDataType == eUnitDataType.Pet) continue;
								if (SkillSys.IsValidSkillTarget(actor, check_target, tbl) == false) continue;
								target_Cnt++;
								if (selected_member_Cnt == target_Cnt)
								{
									unitIdx = i;
									break;
								}
							}
							if (unitIdx != -1)
							{
								return UnitMgr.GetUnitAt(unitIdx);
							}
						}
						else if (SkillSys.HaveActEff(tbl, eActEff.RemoveDebuff))
						{
							// Same two-pass random pick as resurrect, but over living non-pet
							// units whose buff controller reports a debuff.
							int cnt = UnitMgr.GetUnitCnt();
							int check_Cnt = 0;
							CUnit check_target;
							for (int i = 0; i < cnt; i++)
							{
								check_target = UnitMgr.GetUnitAt(i);
								if (check_target == null) continue;
								if (check_target.bValid == false) continue;
								if (check_target.m_nCurHealth <= 0) continue;
								if (check_target.m_BuffCtrl.HaveDebuff() == false) continue;
								if (check_target.Tbl.unitDataType == eUnitDataType.Pet) continue;
								if (SkillSys.IsValidSkillTarget(actor, check_target, tbl) == false) continue;
								check_Cnt++;
							}
							int selected_member_Cnt = UnityEngine.Random.Range(0, check_Cnt);
							int target_Cnt = -1;
							int unitIdx = -1;
							for (int i = 0; i < cnt; ++i)
							{
								check_target = UnitMgr.GetUnitAt(i);
								if (check_target == null) continue;
								if (check_target.bValid == false) continue;
								if (check_target.m_nCurHealth <= 0) continue;
								if (check_target.m_BuffCtrl.HaveDebuff() == false) continue;
								if (check_target.Tbl.unitDataType == eUnitDataType.Pet) continue;
								if (SkillSys.IsValidSkillTarget(actor, check_target, tbl) == false) continue;
								target_Cnt++;
								if (selected_member_Cnt == target_Cnt)
								{
									unitIdx = i;
									break;
								}
							}
							if (unitIdx != -1)
							{
								return UnitMgr.GetUnitAt(unitIdx);
							}
						}
						else if (SkillSys.HaveContEff(tbl, eContEff.APReg) || SkillSys.HaveContEff(tbl, eContEff.ADDef) ||
							SkillSys.HaveContEff(tbl, eContEff.DotHeal) || SkillSys.HaveContEff(tbl, eContEff.AbsorbDmg))
						{
							// Buff-style skills pick the lowest health ratio below 1, like the
							// heal branch, but this loop does not skip units with zero or less
							// health, so it relies on IsValidSkillTarget to reject dead units.
							// Units at full ratio or above never qualify.
							int unitIdx = -1;
							float value = 1f;
							int cnt = UnitMgr.GetUnitCnt();
							for (int i = 0; i < cnt; ++i)
							{
								CUnit target = UnitMgr.GetUnitAt(i);
								if (target == null) continue;
								if (target.bValid == false) continue;
								if (SkillSys.IsValidSkillTarget(actor, target, tbl) == false) continue;
								float ratio = (float)target.m_nCurHealth / (float)target.Ability[9];
								if (ratio < value)
								{
									unitIdx = i;
									value = ratio;
								}
							}
							if (unitIdx != -1)
							{
								return UnitMgr.GetUnitAt(unitIdx);
							}
						}
						else if (SkillSys.IsValidSkillTarget(actor, actor, tbl) == true)
						{
							// Reached only when none of the effect types above matched; an ally
							// single-target skill then falls back to the actor if the actor itself
							// is a valid target.
							return actor;
						}
					}
					else if (tbl.targeting == eSkillTarget.Enemy)
					{
						// The current m_ActTarget is kept if it is strictly closer than
						// Ability[8], still a valid target for this skill and not hidden, which
						// avoids switching targets each time the skill is used.
						if (actor.m_ActTarget != null && Distance(actor.Position, actor.m_ActTarget) < actor.Ability[8] &&
							SkillSys.IsValidSkillTarget(actor, actor.m_ActTarget, tbl) == true && actor.m_ActTarget.ContEffect[(int)eContEff.Hide].IsActive() == false)
						{
							return actor.m_ActTarget;
						}
						else
						{
							// Otherwise the nearest valid, unhidden unit strictly inside
							// Ability[8] is chosen: value starts at that limit and shrinks to each
							// accepted unit's distance, so a later unit must be strictly closer to
							// replace an earlier one.
							int unitIdx = -1;
							float value = actor.Ability[8];
							int cnt = UnitMgr.GetUnitCnt();
							for (int i = 0; i < cnt; ++i)
							{
								CUnit target = UnitMgr.GetUnitAt(i);
								if (target == null) continue;
								if (target.bValid == false) continue;
								if (Distance(actor.Position, target) >= value) continue;
								if (SkillSys.IsValidSkillTarget(actor, target, tbl) == false) continue;
								if (target.ContEffect[(int)eContEff.Hide].IsActive() == true) continue;
								unitIdx = i;
								value = Distance(actor.Position, target);
							}
							if (unitIdx != -1)
							{
								return UnitMgr.GetUnitAt(unitIdx);
							}
						}
					}
					break;
				case eSkillRange.Random:
					// Random range uses the same two-pass count-then-pick scheme as the resurrect
					// branch, over valid, unhidden units; with no candidates it returns null.
					int cnt_ran = UnitMgr.GetUnitCnt();
					int count_ran = 0;
					CUnit check_target_ran;
					for (int i = 0; i < cnt_ran; ++i)
					{
						check_target_ran = UnitMgr.GetUnitAt(i);
						if (check_target_ran == null) continue;
						if (check_target_ran.bValid == false) continue;
						if (SkillSys.IsValidSkillTarget(actor, check_target_ran, tbl) == false) continue;
						if (check_target_ran.ContEffect[(int)eContEff.Hide].IsActive() == true) continue;
						count_ran++;
					}
					int randomUnit = UnityEngine.Random.Range(0, count_ran);
					int target_Count_ran = -1;
					int targetUnit = -1;
					for (int i = 0; i < cnt_ran; ++i)
					{
						check_target_ran = UnitMgr.GetUnitAt(i);
						if (check_target_ran == null) continue;
						if (check_target_ran.bValid == false) continue;
						if (SkillSys.IsValidSkillTarget(actor, check_target_ran, tbl) == false) continue;
						if (check_target_ran.ContEffect[(int)eContEff.Hide].IsActive() == true) continue;
						target_Count_ran++;
						if (randomUnit == target_Count_ran)
						{
							targetUnit = i;
							break;
						}
					}
					if (targetUnit != -1)
					{
						return UnitMgr.GetUnitAt(targetUnit);
					}
					break;
				case eSkillRange.Farthest:
					// Farthest starts from float.MinValue so the first valid unit always wins,
					// then a later unit replaces it only when strictly farther. The cheap distance
					// test comes before IsValidSkillTarget so most units are skipped without the
					// full check.
					int farthestUnit = -1;
					float farthestDistance = float.MinValue;
					int cnt_far = UnitMgr.GetUnitCnt();
					CUnit target_far;
					for (int i = 0; i < cnt_far; ++i)
					{
						target_far = UnitMgr.GetUnitAt(i);
						if (target_far == null) continue;
						if (target_far.bValid == false) continue;
						if (Distance(actor.Position, target_far) <= farthestDistance) continue;
						if (SkillSys.IsValidSkillTarget(actor, target_far, tbl) == false) continue;
						if (target_far.ContEffect[(int)eContEff.Hide].IsActive() == true) continue;
						farthestUnit = i;
						farthestDistance = Distance(actor.Position, target_far);
					}
					if (farthestUnit != -1)
					{
						return UnitMgr.GetUnitAt(farthestUnit);
					}
					break;
				// This and each stat case that follows share one pattern: start the best value at
				// float.MinValue for the high cases or float.MaxValue for the low cases, keep a
				// unit only if its stat strictly beats the best so far and it is valid and
				// unhidden, so ties go to the lowest index.
				case eSkillRange.AdHigh:
					int adhighUnit = -1;
					float adhighAd = float.MinValue;
					int cnt_ad_high = UnitMgr.GetUnitCnt();
					CUnit target_ad_high;
					for (int i = 0; i < cnt_ad_high; ++i)
					{
						target_ad_high = UnitMgr.GetUnitAt(i);
						if (target_ad_high == null) continue;
						if (target_ad_high.bValid == false) continue;
						if (target_ad_high.Ability[(int)eAbility.AD] <= adhighAd) continue;
						if (SkillSys.IsValidSkillTarget(actor, target_ad_high, tbl) == false) continue;
						if (target_ad_high.ContEffect[(int)eContEff.Hide].IsActive() == true) continue;
						adhighUnit = i;
						adhighAd = target_ad_high.Ability[(int)eAbility.AD];
					}
					if (adhighUnit != -1)
					{
						return UnitMgr.GetUnitAt(adhighUnit);
					}
					break;
				case eSkillRange.AdLow:
					int adlowUnit = -1;
					// The low cases mirror the high ones: a unit must be strictly below the best
					// so far. Example: AD values 30, 20, 20 at indexes 0, 1, 2 select index 1.
					float adlowAd = float.MaxValue;
					int cnt_ad_low = UnitMgr.GetUnitCnt();
					CUnit target_ad_low;
					for (int i = 0; i < cnt_ad_low; ++i)
					{
						target_ad_low = UnitMgr.GetUnitAt(i);
						if (target_ad_low == null) continue;
						if (target_ad_low.bValid == false) continue;
						if (target_ad_low.Ability[(int)eAbility.AD] >= adlowAd) continue;
						if (SkillSys.IsValidSkillTarget(actor, target_ad_low, tbl) == false) continue;
						if (target_ad_low.ContEffect[(int)eContEff.Hide].IsActive() == true) continue;
						adlowUnit = i;
						adlowAd = target_ad_low.Ability[(int)eAbility.AD];
					}
					if (adlowUnit != -1)
					{
						return UnitMgr.GetUnitAt(adlowUnit);
					}
					break;
				case eSkillRange.ApHigh:
					int aphighUnit = -1;
					float aphighAp = float.MinValue;
					int cnt_ap_high = UnitMgr.GetUnitCnt();
					CUnit target_ap_high;
					for (int i = 0; i < cnt_ap_high; ++i)
					{
						target_ap_high = UnitMgr.GetUnitAt(i);
						if (target_ap_high == null) continue;
						if (target_ap_high.bValid == false) continue;
						if (target_ap_high.Ability[(int)eAbility.AP] <= aphighAp) continue;
						if (SkillSys.IsValidSkillTarget(actor, target_ap_high, tbl) == false) continue;
						if (target_ap_high.ContEffect[(int)eContEff.Hide].IsActive() == true) continue;
						aphighUnit = i;
						aphighAp = target_ap_high.Ability[(int)eAbility.AP];
					}
					if (aphighUnit != -1)
					{
						return UnitMgr.GetUnitAt(aphighUnit);
					}
					break;
				case eSkillRange.ApLow:
					int aplowUnit = -1;
					float aplowAp = float.MaxValue;
					int cnt_ap_low = UnitMgr.GetUnitCnt();
					CUnit target_ap_low;
					for (int i = 0; i < cnt_ap_low; ++i)
					{
						target_ap_low = UnitMgr.GetUnitAt(i);
						if (target_ap_low == null) continue;
						if (target_ap_low.bValid == false) continue;
						if (target_ap_low.Ability[(int)eAbility.AP] >= aplowAp) continue;
						if (SkillSys.IsValidSkillTarget(actor, target_ap_low, tbl) == false) continue;
						if (target_ap_low.ContEffect[(int)eContEff.Hide].IsActive() == true) continue;
						aplowUnit = i;
						aplowAp = target_ap_low.Ability[(int)eAbility.AP];
					}
					if (aplowUnit != -1)
					{
						return UnitMgr.GetUnitAt(aplowUnit);
					}
					break;
				case eSkillRange.HpHigh:
					// The HP cases compare current health m_nCurHealth rather than an Ability
					// entry, so they rank by absolute health and not by ratio.
					int hphighUnit = -1;
					float hphighHp = float.MinValue;
					int cnt_hp_high = UnitMgr.GetUnitCnt();
					CUnit target_hp_high;
					for (int i = 0; i < cnt_hp_high; ++i)
					{
						target_hp_high = UnitMgr.GetUnitAt(i);
						if (target_hp_high == null) continue;
						if (target_hp_high.bValid == false) continue;
						if (target_hp_high.m_nCurHealth <= hphighHp) continue;
						if (SkillSys.IsValidSkillTarget(actor, target_hp_high, tbl) == false) continue;
						if (target_hp_high.ContEffect[(int)eContEff.Hide].IsActive() == true) continue;
						hphighUnit = i;
						hphighHp = target_hp_high.m_nCurHealth;
					}
					if (hphighUnit != -1)
					{
						return UnitMgr.GetUnitAt(hphighUnit);
					}
					break;
				case eSkillRange.HpLow:
					int hplowUnit = -1;
					float hplowHp = float.MaxValue;
					int cnt_hp_low = UnitMgr.GetUnitCnt();
					CUnit target_hp_low;
					for (int i = 0; i < cnt_hp_low; ++i)
					{
						target_hp_low = UnitMgr.GetUnitAt(i);
						if (target_hp_low == null) continue;
						if (target_hp_low.bValid == false) continue;
						if (target_hp_low.m_nCurHealth >= hplowHp) continue;
						if (SkillSys.IsValidSkillTarget(actor, target_hp_low, tbl) == false) continue;
						if (target_hp_low.ContEffect[(int)eContEff.Hide].IsActive() == true) continue;
						hplowUnit = i;
						hplowHp = target_hp_low.m_nCurHealth;
					}
					if (hplowUnit != -1)
					{
						return UnitMgr.GetUnitAt(hplowUnit);
					}
					break;
				case eSkillRange.AdDefHigh:
					int addefhighUnit = -1;
					float addefhighDef = float.MinValue;
					int cnt_addef_high = UnitMgr.GetUnitCnt();
					CUnit target_addef_high;
					for (int i = 0; i < cnt_addef_high; ++i)
					{
						target_addef_high = UnitMgr.GetUnitAt(i);
						if (target_addef_high == null) continue;
						if (target_addef_high.bValid == false) continue;
						if (target_addef_high.Ability[(int)eAbility.ADDef] <= addefhighDef) continue;
						if (SkillSys.IsValidSkillTarget(actor, target_addef_high, tbl) == false) continue;
						if (target_addef_high.ContEffect[(int)eContEff.Hide].IsActive() == true) continue;
						addefhighUnit = i;
						addefhighDef = target_addef_high.Ability[(int)eAbility.ADDef];
					}
					if (addefhighUnit != -1)
					{
						return UnitMgr.GetUnitAt(addefhighUnit);
					}
					break;
				case eSkillRange.AdDefLow:
					int addeflowUnit = -1;
					float addeflowDef = float.MaxValue;
					int cnt_addef_low = UnitMgr.GetUnitCnt();
					CUnit target_addef_low;
					for (int i = 0; i < cnt_addef_low; ++i)
					{
						target_addef_low = UnitMgr.GetUnitAt(i);
						if (target_addef_low == null) continue;
						if (target_addef_low.bValid == false) continue;
						if (target_addef_low.Ability[(int)eAbility.ADDef] >= addeflowDef) continue;
						if (SkillSys.IsValidSkillTarget(actor, target_addef_low, tbl) == false) continue;
						if (target_addef_low.ContEffect[(int)eContEff.Hide].IsActive() == true) continue;
						addeflowUnit = i;
						addeflowDef = target_addef_low.Ability[(int)eAbility.ADDef];
					}
					if (addeflowUnit != -1)
					{
						return UnitMgr.GetUnitAt(addeflowUnit);
					}
					break;
				case eSkillRange.ApRegHigh:
					int apreghighUnit = -1;
					float apreghighReg = float.MinValue;
					int cnt_apreg_high = UnitMgr.GetUnitCnt();
					CUnit target_apreg_high;
					for (int i = 0; i < cnt_apreg_high; ++i)
					{
						target_apreg_high = UnitMgr.GetUnitAt(i);
						if (target_apreg_high == null) continue;
						if (target_apreg_high.bValid == false) continue;
						if (target_apreg_high.Ability[(int)eAbility.APReg] <= apreghighReg) continue;
						if (SkillSys.IsValidSkillTarget(actor, target_apreg_high, tbl) == false) continue;
						if (target_apreg_high.ContEffect[(int)eContEff.Hide].IsActive() == true) continue;
						apreghighUnit = i;
						apreghighReg = target_apreg_high.Ability[(int)eAbility.APReg];
					}
					if (apreghighUnit != -1)
					{
						return UnitMgr.GetUnitAt(apreghighUnit);
					}
					break;
				case eSkillRange.ApRegLow:
					int apreglowUnit = -1;
					float apreglowReg = float.MaxValue;
					int cnt_apreg_low = UnitMgr.GetUnitCnt();
					CUnit target_apreg_low;
					for (int i = 0; i < cnt_apreg_low; ++i)
					{
						target_apreg_low = UnitMgr.GetUnitAt(i);
						if (target_apreg_low == null) continue;
						if (target_apreg_low.bValid == false) continue;
						if (target_apreg_low.Ability[(int)eAbility.APReg] >= apreglowReg) continue;
						if (SkillSys.IsValidSkillTarget(actor, target_apreg_low, tbl) == false) continue;
						if (target_apreg_low.ContEffect[(int)eContEff.Hide].IsActive() == true) continue;
						apreglowUnit = i;
						apreglowReg = target_apreg_low.Ability[(int)eAbility.APReg];
					}
					if (apreglowUnit != -1)
					{
						return UnitMgr.GetUnitAt(apreglowUnit);
					}
					break;
				case eSkillRange.DodgeHigh:
					int dodgehighUnit = -1;
					float dodgehighD = float.MinValue;
					int cnt_dodge_high = UnitMgr.GetUnitCnt();
					CUnit target_dodge_high;
					for (int i = 0; i < cnt_dodge_high; ++i)
					{
						target_dodge_high = UnitMgr.GetUnitAt(i);
						if (target_dodge_high == null) continue;
						if (target_dodge_high.bValid == false) continue;
						if (target_dodge_high.Ability[(int)eAbility.DodgeRate] <= dodgehighD) continue;
						if (SkillSys.IsValidSkillTarget(actor, target_dodge_high, tbl) == false) continue;
						if (target_dodge_high.ContEffect[(int)eContEff.Hide].IsActive() == true) continue;
						dodgehighUnit = i;
						dodgehighD = target_dodge_high.Ability[(int)eAbility.DodgeRate];
					}
					if (dodgehighUnit != -1)
					{
						return UnitMgr.GetUnitAt(dodgehighUnit);
					}
					break;
				case eSkillRange.DodgeLow:
					int dodgelowUnit = -1;
					float dodgelowD = float.MaxValue;
					int cnt_dodge_low = UnitMgr.GetUnitCnt();
					CUnit target_dodge_low;
					for (int i = 0; i < cnt_dodge_low; ++i)
					{
						target_dodge_low = UnitMgr.GetUnitAt(i);
						if (target_dodge_low == null) continue;
						if (target_dodge_low.bValid == false) continue;
						if (target_dodge_low.Ability[(int)eAbility.DodgeRate] >= dodgelowD) continue;
						if (SkillSys.IsValidSkillTarget(actor, target_dodge_low, tbl) == false) continue;
						if (target_dodge_low.ContEffect[(int)eContEff.Hide].IsActive() == true) continue;
						dodgelowUnit = i;
						dodgelowD = target_dodge_low.Ability[(int)eAbility.DodgeRate];
					}
					if (dodgelowUnit != -1)
					{
						return UnitMgr.GetUnitAt(dodgelowUnit);
					}
					break;
				case eSkillRange.AtkSpdHigh:
					int atkspdhighUnit = -1;
					float atkspdhighSpd = float.MinValue;
					int cnt_atk_high = UnitMgr.GetUnitCnt();
					CUnit target_atk_high;
					for (int i = 0; i < cnt_atk_high; ++i)
					{
						target_atk_high = UnitMgr.GetUnitAt(i);
						if (target_atk_high == null) continue;
						if (target_atk_high.bValid == false) continue;
						if (target_atk_high.Ability[(int)eAbility.AttackSpeed] <= atkspdhighSpd) continue;
						if (SkillSys.IsValidSkillTarget(actor, target_atk_high, tbl) == false) continue;
						if (target_atk_high.ContEffect[(int)eContEff.Hide].IsActive() == true) continue;
						atkspdhighUnit = i;
						atkspdhighSpd = target_atk_high.Ability[(int)eAbility.AttackSpeed];
					}
					if (atkspdhighUnit != -1)
					{
						return UnitMgr.GetUnitAt(atkspdhighUnit);
					}
					break;
				case eSkillRange.AtkSpdLow:
					int atkspdlowUnit = -1;
					float atkspdlowSpd = float.MaxValue;
					int cnt_atk_low = UnitMgr.GetUnitCnt();
					CUnit target_atk_low;
					for (int i = 0; i < cnt_atk_low; ++i)
					{
						target_atk_low = UnitMgr.GetUnitAt(i);
						if (target_atk_low == null) continue;
						if (target_atk_low.bValid == false) continue;
						if (target_atk_low.Ability[(int)eAbility.AttackSpeed] >= atkspdlowSpd) continue;
						if (SkillSys.IsValidSkillTarget(actor, target_atk_low, tbl) == false) continue;
						if (target_atk_low.ContEffect[(int)eContEff.Hide].IsActive() == true) continue;
						atkspdlowUnit = i;
						atkspdlowSpd = target_atk_low.Ability[(int)eAbility.AttackSpeed];
					}
					if (atkspdlowUnit != -1)
					{
						return UnitMgr.GetUnitAt(atkspdlowUnit);
					}
					break;
				default:
					break;
			}
		}
		// Reached when targeting is neither Oneself nor matched by a case, or when a case found no
		// candidate.
		return null;
	}
	/// <summary>
	/// 몬스터 테이블 정보의 범위값을 유닛이 가지고있는 이펙트 정보를 참조해서 범위를 계산한다. 일단은 도발 체크와 현혹 체크
	/// </summary>
	public CUnit FindStdAttackTarget()
	{
		// While provoked or dazed, the unit attacks the unit that applied that effect, as long as
		// it is still valid and attackable; Provoke is tried before Daze. If neither caster
		// qualifies, the normal search below runs.
		if (ContEffect[(int)eContEff.Provoke].IsActive() == true || ContEffect[(int)eContEff.Daze].IsActive() == true) // 도발 혹은 현혹 활성화
		{
			CBuff buff = m_BuffCtrl.GetBuff(eContEff.Provoke);
			if(buff != null && buff.attacker != null && buff.attacker.bValid == true && CanAttackTarget(buff.attacker)) //도발의경우
				return buff.attacker;
			buff = m_BuffCtrl.GetBuff(eContEff.Daze);
			if (buff != null && buff.attacker != null && buff.attacker.bValid == true && CanAttackTarget(buff.attacker)) //현혹
				return buff.attacker;
		}
		// First pass: the first active, attackable unit of the other type with FirstTarget active
		// is returned at once, before any distance check, so that effect overrides nearness.
		CUnit target;
		int cnt = UnitMgr.GetUnitCnt();
		for (int i = 0; i < cnt; ++i)
		{
			target = UnitMgr.GetUnitAt(i);
			if (target == null) continue;
			if (target.bValid == false) continue;
			if (target.gameObject.activeSelf == false) continue;
			if (m_eUnitType == target.m_eUnitType) continue;
			if (CanAttackTarget(target) == false) continue;
			if (target.ContEffect[(int)eContEff.FirstTarget].IsActive() == false) continue;
			return target;
		}
		// Second pass picks the nearest attackable unit. With Sentinel active the side filter is
		// inverted so only units of this unit's own type pass, which matches the rule in
		// CanAttackTarget.
		CUnit focus = null;
		for (int i = 0; i < cnt; ++i)
		{
			target = UnitMgr.GetUnitAt(i);
			if (target == null) continue;
			if (target.bValid == false) continue;
			if (target.gameObject.activeSelf == false) continue;
			if (ContEffect[(int)eContEff.Sentinel].IsActive() == true) // 청각우위 -같은쪽
			{
				if(m_eUnitType != target.m_eUnitType) continue;
			}
			else
			{
				if (m_eUnitType == target.m_eUnitType) continue;
			}
			if (CanAttackTarget(target) == false) continue;
			// The first candidate seeds focus and is then compared with itself, which changes
			// nothing; later units replace it only when strictly closer, so equal distances keep
			// the earlier index.
			if (focus == null)
				focus = target;
			float forcusDistance = Distance(Position, focus);
			if (forcusDistance > Distance(Position, target))
				focus = target;
		}
		return focus;
	}
	/// <summary>
	/// 스킬 대상이 될 수 있는 유닛 중 가장 가까운 유닛을 반환한다.
	/// </summary>
	public CUnit GetMyClosestSkillTarget(CSkillData tbl)
	{
		// Whether a unit is usable here is decided entirely by IsValidSkillTarget; there is no
		// separate null or bValid test in this loop.
		if (tbl == null) return null;
		CUnit closest = null;
		CUnit target;
		int cnt = UnitMgr.GetUnitCnt();
		for (int i = 0; i < cnt; ++i)
		{
			target = UnitMgr.GetUnitAt(i);
			// Returns null when no unit passes; otherwise the nearest one, with ties kept at the
			// lower index.
			if (SkillSys.IsValidSkillTarget(this, target, tbl) == false) continue;
			if (closest == null)
				closest = target;
			float closestDistance = Distance(Position, closest);
			if (closestDistance > Distance(Position, target))
				closest = target;
		}
		return closest;
	}
	/// <summary>
	/// 액터의 체력이 0초과 상태이면 true를 반환한다.
	/// </summary>
	public bool CanBattle()
	{
		// Health exactly 0 counts as unable to battle, the same bar used by CanAct and
		// CanAttackTarget.
		if (m_nCurHealth <= 0) return false;
		return true;
	}
	/// <summary>
	/// 기절, 석화, 공중, 넉백, 피격, 죽은상태, Invalid 상태일때 false를 반환
	/// </summary>
	public bool CanAct()
	{
		// Any one of these conditions blocks action; the order only affects which check returns
		// first, since every failure gives false.
		if (ContEffect[(int)eContEff.Stun].IsActive()) return false;
		if (ContEffect[(int)eContEff.PetricFaction].IsActive()) return false;
		if (bValid == false) return false; // 이게 없으면 Invalid 상태인데도 스킬 사용하는 경우 발생
		if (m_bAirborne) return false;
		if (m_bKnockBack) return false;
		if (m_eUnitState == eUnitState.Struck) return false;
		if (m_nCurHealth <= 0) return false;
		return true;
	}
	/// <summary>
	/// 사망, 석화, 은신, Invalid 상태의 대상이면 false 반환
	/// </summary>
	public bool CanAttackTarget(CUnit target)
	{
		// The cheap null and validity checks come first so the later checks can safely read
		// target.Tbl and target.ContEffect.
		if(target == null) return false;
		if (target.bValid == false) return false;
		if (target.Tbl.unitDataType == eUnitDataType.Pet) return false;
		if (target.m_nCurHealth <= 0) return false;
		if (target == this) return false;
		if (target.ContEffect[(int)eContEff.PetricFaction].IsActive()) return false;
		if (target.ContEffect[(int)eContEff.Hide].IsActive()) return false;
		// Sentinel inverts the side rule: normally only units of a different m_eUnitType can be
		// attacked, but with Sentinel active only units of the same type can.
		if (ContEffect[(int)eContEff.Sentinel].IsActive() == true)
		{
			if (m_eUnitType != target.m_eUnitType) return false;
		}
		else
		{
			if (m_eUnitType == target.m_eUnitType) return false;
		}
		return true;
	}
	/// <summary>
	/// 현재 타격 대상의 유닛인지 체크
	/// </summary>
	public bool IsTargetUnit(CUnit target)
	{
		if (target == null) return false;
		// Membership is decided by reference equality over m_aTempActTarget; a null target is
		// never treated as a member.
		for (int i = 0; i < m_aTempActTarget.Count; ++i)
		{
			if (m_aTempActTarget[i] == target) return true;
		}
		return false;
	}
	/// <summary>
	/// 죽는 모션 끝에 도달했는지 체크
	/// </summary>
	public bool CheckDieMotionEnd()
	{
		// Only a unit already in the Die state can have finished its death motion; the animation
		// check is delegated to m_ActCtrl.
		if (m_eUnitState != eUnitState.Die) return false;

		if (m_ActCtrl.CheckDieMotionEnd() == true)
		{
			return true;
		}
		return false;
	}
	/// <summary>
	/// 스킬을 현재 사용할 수 있는 상태인지 체크
	/// </summary>
	public bool CanUseSkill()
	{
		// Any of these continuous effects blocks casting; Provoke, Daze and Sentinel also steer
		// FindStdAttackTarget, so a unit under them falls back to standard attacks.
		if (ContEffect[(int)eContEff.Slience].IsActive()) return false;
		if (ContEffect[(int)eContEff.Provoke].IsActive()) return false;
		if (ContEffect[(int)eContEff.PetricFaction].IsActive()) return false;
		if (ContEffect[(int)eContEff.Sentinel].IsActive()) return false;
		if (ContEffect[(int)eContEff.Daze].IsActive()) return false;
		// 디펜스 몬스터 스킬 비허용 -관리 편의상 이렇게 처리
		if (m_eUnitType == eUnitType.Ally && Stage.m_Stage != null &&
			Stage.m_Stage.tbl != null && Stage.m_Stage.tbl.StageType == eStageType.DefenseDungeon) return false;
		// Dead units cannot cast, checked after the effect and stage rules.
		if (CanBattle() == false) return false;
		return true;
	}
	public void RecvActAttack(ref NETWORK.Protocol.ACT_ATTACK_HIT_RES_S_TO_C recv)
	{
		// 타격 가능한 상대(일반필드유닛_pc, 투기장유닛_pc,...)
		CActResult result = new CActResult();
		// The packet fields are copied into a CActResult and the target is resolved from its stage
		// index, so the same path as locally produced results can apply the hit.
		result.nActSerial = recv.nActSerial;
		result.actor = this;
		result.target = Stage.GetUnitByIdx(recv.DmgInfo.byTargetIdx);
		result.type = eActResultType.eAttack;
		result.DmgInfo = recv.DmgInfo;
		RecvActAttack(result);

		// 서버 HP UPDATE는 DMG계산에 차이가 있을 떄, UPDATE 요청
		if (recv.DmgInfo.byDmgType == 0 && recv.DmgInfo.nDmg > 0 && m_bDmgCheck == false)            // PK PVE 서버 유닛 체력 UPDATE
		{
			// When the hit is damage type 0 with positive damage, a damage check request carrying
			// the actor, target, hit count, critical flag, unit type and damage is sent to the
			// server; m_bDmgCheck limits this to once while the flag stays true.
			NETWORK.Protocol.ACT_DMG_CHECK_REQ_C_TO_S send = new NETWORK.Protocol.ACT_DMG_CHECK_REQ_C_TO_S(true);
			send.byActorIdx = Stage.GetUnitIdx(this);
			send.byTargetIdx = result.DmgInfo.byTargetIdx;
			send.byHitCntMax = result.DmgInfo.byHitCntMax;
			send.byCurHit = result.DmgInfo.byCurHit;
			send.byCri = result.DmgInfo.bCri;
			send.byUnitType = (byte)UnitType;
			send.nDmg = result.DmgInfo.nDmg;
			Net.Send(LINE.GAME, NETWORK.Protocol.MSGT.BATTLE, (byte)NETWORK.Protocol.MSGT_BATTLE._ACT_DMG_CHECK_REQ_C_TO_S, send);
			// Set after sending so later hits on this unit skip the request until something else
			// clears the flag.
			m_bDmgCheck = true;
		}
	}
	public void RecvActAttack(CActResult result)
	{
		// Pending results are processed before m_nActSerial is overwritten, so they are handled
		// while the previous action serial is still in place, and only then is the new result
		// applied.
		ProcActResultList();
		m_nActSerial = result.nActSerial;
		ProcActResult(result);
	}
	/// <summary>
	/// 예약된 스킬 액션을 시전한다.
	/// </summary>
	public void ProcAct_Skill()
	{
		// The casting effect is removed and the unit is marked as in battle before the reserved
		// action is resolved.
		DestroyCastingEffect();
		m_bBattle = true;
		int nIdx = 0;
		// The reserved animation type maps to a skill slot 0 to 6; any other action type leaves
		// the slot at 0.
		switch (m_ActReserve.actType)
		{
			case eAniType.Skill_0: nIdx = 0; break;
			case eAniType.Skill_1: nIdx = 1; break;
			case eAniType.Skill_2: nIdx = 2; break;
			case eAniType.Skill_3: nIdx = 3; break;
			case eAniType.Skill_4: nIdx = 4; break;
			case eAniType.Skill_5: nIdx = 5; break;
			case eAniType.Skill_6: nIdx = 6; break;
		}
		// The sound and the range switch that follows both run only when the slot has a table.
		if (Skill[nIdx].tbl != null)
			SoundMgr.PlayGameEffectSound(Skill[nIdx].tbl.attackSound, 0f);
		if (Skill[nIdx].tbl != null)
		switch (Skill[nIdx].tbl.range)
		{
			// Area-style ranges act without a single target, so m_ActTarget is cleared and the
			// unit turns along the x axis: toward -x for Ally units and +x for all others.
			case eSkillRange.Area:
			case eSkillRange.Others:
			case eSkillRange.Female:
			case eSkillRange.Male:
			case eSkillRange.Human:
			case eSkillRange.Monster:
			case eSkillRange.Front:
			case eSkillRange.All:
				m_ActTarget = null;
				if (m_eUnitType == eUnitType.Ally)
					m_ActCtrl.SetRotateToDir(new Vector3(-1f, 0f, 0f));
				else
				{
					m_ActCtrl.SetRotateToDir(new Vector3(1f, 0f, 0f));
				}
				break;
		}
		// Without an animation clip for the slot, the skill is resolved immediately through
		// ProcSkillWithNoMotion, and a unit still in Casting state is returned to Idle so it does
		// not stay stuck there.
		if (HaveMotion(m_ActReserve.actType) == false)
		{
			// 모션이 없으면 ActLevel 끝나기 전에 처리한다.
			// 모션이 있으면 액션 끝에서 처리한다.
			ProcSkillWithNoMotion(this, (byte)nIdx, Skill[nIdx].tbl, 1, 0);
			if (m_eUnitState == eUnitState.Casting)
				m_ActCtrl.Action(eAniType.Idle, false);
			return;
		}
		else
		{
			CBuff buff = m_BuffCtrl.GetBuff(eContEff.SkillChain); // 스킬체인 이펙트
			if (buff != null && buff.tbl != null)
			{
				// Only the first three continuous effects of the buff are searched for the
				// SkillChain entry; if none is SkillChain the reserved action is left unchanged.
				int nEffIdx = -1;
				for (int i = 0; i < 3; ++i)
				{
					if (buff.aContEff[i].eEffect == eContEff.SkillChain)
					{
						nEffIdx = i;
						break;
					}
				}
				if (nEffIdx != -1)
				{
					// The chain triggers when the buff's overlap count reaches fFunc - 1,
					// fMultiValue names the slot being cast, fAddValue names a slot from 0 to 6,
					// and strFunction resolves in SkillTbl. Example: fFunc 3, overlap count 2,
					// fMultiValue 1, fAddValue 4 while casting slot 1 swaps the action to Skill_4.
					if (buff.nOverlapCnt >= buff.aContEff[nEffIdx].fFunc - 1 &&
						buff.aContEff[nEffIdx].fAddValue >= 0f && buff.aContEff[nEffIdx].fAddValue < 7f && // fMultiValue가 인덱스 값이라 일단 비교한다.
						(int)(buff.aContEff[nEffIdx].fMultiValue) == nIdx && SkillTbl.GetData(buff.aContEff[nEffIdx].strFunction) != null)
					{
						// Only the reserved animation type changes; nIdx and the sound played
						// above still belong to the original slot.
						switch ((int)(buff.aContEff[nEffIdx].fAddValue))
						{
							case 0: m_ActReserve.actType = eAniType.Skill_0; break;
							case 1: m_ActReserve.actType = eAniType.Skill_1; break;
							case 2: m_ActReserve.actType = eAniType.Skill_2; break;
							case 3: m_ActReserve.actType = eAniType.Skill_3; break;
							case 4: m_ActReserve.actType = eAniType.Skill_4; break;
							case 5: m_ActReserve.actType = eAniType.Skill_5; break;
							case 6: m_ActReserve.actType = eAniType.Skill_6; break;
						}
					}
				}
			}
			// The motion then runs for the reserved, possibly chained, action type.
			ProcAction(m_ActReserve.actType, 255);
		}
	}
	public bool HaveMotion(eAniType type)
	{
		// A skill type counts as having motion only when the animation component has a clip named
		// for that slot, skill_00 to skill_06; every other action type returns false.
		switch (type)
		{
			case eAniType.Skill_0:
				if (m_ActCtrl.m_Animation["skill_00"] != null)
					return true;
				break;
			case eAniType.Skill_1:
				if (m_ActCtrl.m_Animation["skill_01"] != null)
					return true;
				break;
			case eAniType.Skill_2:
				if (m_ActCtrl.m_Animation["skill_02"] != null)
					return true;
				break;
			case eAniType.Skill_3:
				if (m_ActCtrl.m_Animation["skill_03"] != null)
					return true;
				break;
			case eAniType.Skill_4:
				if (m_ActCtrl.m_Animation["skill_04"] != null)
					return true;
				break;
			case eAniType.Skill_5:
				if (m_ActCtrl.m_Animation["skill_05"] != null)
					return true;
				break;
			case eAniType.Skill_6:
				if (m_ActCtrl.m_Animation["skill_06"] != null)
					return true;
				break;
		}
		return false;
	}
	public static void RecvActSkillHit(ref NETWORK.Protocol.ACT_SKILL_HIT_RES_S_TO_C recv)
	{
		// The actor may not resolve; pending results are flushed only when it does, but the hit is
		// still processed below with a null actor.
		CUnit actor = Stage.GetUnitByIdx(recv.byActorIdx);
		if (actor != null)
		{
			actor.ProcActResultList();
		}

		// 타겟이 내가 스킬 사용해서 타격 계산하는건 Delegate 에서 바로한다.
		CSkillData skillTbl = SkillTbl.GetData(recv.wSkillIdx);
		if (skillTbl == null)
		{
			return;
		}
		// A slot index outside the valid range leaves the type at CNT, and slot 6 maps to the
		// special skill type rather than a seventh normal one.
		eActResultType resultType = eActResultType.CNT;
		if (recv.bySkillIdx >= 0 && recv.bySkillIdx < Def.UNIT_SKILL_CNT)
		{
			switch (recv.bySkillIdx)
			{
				case 0: resultType = eActResultType.eSkill_0; break;
				case 1: resultType = eActResultType.eSkill_1; break;
				case 2: resultType = eActResultType.eSkill_2; break;
				case 3: resultType = eActResultType.eSkill_3; break;
				case 4: resultType = eActResultType.eSkill_4; break;
				case 5: resultType = eActResultType.eSkill_5; break;
				case 6: resultType = eActResultType.eSkill_Sp_0; break;
			}
		}
		// Returns early above when the skill index is unknown to SkillTbl, so every result built
		// here carries a skill table.
		ProcActResult(new CActResult
		{
			nActSerial = recv.nActSerial,
			actor = actor,
			target = Stage.GetUnitByIdx(recv.DmgInfo.byTargetIdx),
			type = resultType,
			DmgInfo = recv.DmgInfo,
			skillTbl = skillTbl,
		});
	}
	public static void RecvActSkillHitList(ref NETWORK.Protocol.ACT_SKILL_HIT_LIST_RES_S_TO_C recv)
	{
		CUnit actor = Stage.GetUnitByIdx(recv.byActorIdx);
		if (actor != null)
		{
			actor.ProcActResultList();
		}

		// 타겟이 내가 스킬 사용해서 타격 계산하는건 Delegate 에서 바로한다.
		CSkillData skillTbl = SkillTbl.GetData(recv.wSkillIdx);
		if (skillTbl == null)
		{
			return;
		}
		// Unlike the single-hit handler, an out-of-range slot index here falls back to eSkill_0
		// instead of CNT.
		eActResultType resultType = eActResultType.eSkill_0;
		if (recv.bySkillIdx >= 0 && recv.bySkillIdx < Def.UNIT_SKILL_CNT)
		{
			switch (recv.bySkillIdx)
			{
				case 0: resultType = eActResultType.eSkill_0; break;
				case 1: resultType = eActResultType.eSkill_1; break;
				case 2: resultType = eActResultType.eSkill_2; break;
				case 3: resultType = eActResultType.eSkill_3; break;
				case 4: resultType = eActResultType.eSkill_4; break;
				case 5: resultType = eActResultType.eSkill_5; break;
				case 6: resultType = eActResultType.eSkill_Sp_0; break;
			}
		} 
		// The packet always carries PC_MAX_OTHERS_COUNT damage entries; entries whose target index
		// does not resolve to a unit are skipped, so unused slots produce no result.
		for (int i = 0; i < (int)CNSTMAX.PC_MAX_OTHERS_COUNT; ++i)
		{
			CUnit target = Stage.GetUnitByIdx(recv.aDmgInfo[i].byTargetIdx);
			if (target == null) continue;
			// Entries marked as a dead result are skipped and never reach ProcActResult.
			if (recv.aDmgInfo[i].byActionResult == (int)eActResult.eDead) continue;
			ProcActResult(new CActResult
			{
				nActSerial = recv.nActSerial,
				actor = actor,
				target = target,
				type = resultType,
				DmgInfo = recv.aDmgInfo[i],
				skillTbl = skillTbl,
			});
		}
	}

	/// <summary>
	/// 액션이 끝났을때 처리
	/// </summary>
	public void ProcActEnd()
	{
		// Pending results are flushed with the true flag before anything else, including in the
		// lobby and for lobby or tooltip units, which return right after.
		ProcActResultList(true);
		if (UIMgr.CurUIState == eUI.Lobby || m_eUnitType == eUnitType.Lobby || m_eUnitType == eUnitType.ToolTip) return;
		// 원거리 총알처리 전투 종료시 체크
		if (Tbl.attackType != eAttackType.Melee && CpBullet.CheckMyBullet(this) != null) // 총알처리
		{
			// A ranged unit that still has a live bullet from CpBullet leaves battle here.
			if (m_bBattle == true)
			{
				m_bBattle = false;
			}
		}

		// The reservation and the result list are reset for every in-battle unit, so a following
		// action starts without leftovers.
		m_ActReserve.Init();
		m_actResultList.Clear();
		// Highlight handling runs only while a highlight is active, CNT meaning none.
		if (Stage.m_eHighlight != eHighlight.CNT)
		{
			switch (Stage.m_eHighlightType)
			{
				case eHighlightType.NormalSolo:
				case eHighlightType.Solo:
					if (Stage.m_HighlightUnit == this)
					{
						if (Tbl.attackType != eAttackType.Melee)
						{
							CpBullet bullet = CpBullet.CheckMyBullet(this);

							// For the highlighted ranged unit the highlight is kept only while its
							// bullet still carries a first result whose skill table equals the
							// highlighted slot's table; a missing bullet, an empty list or an
							// out-of-range slot index ends it.
							if (bullet == null || bullet.m_ActResultList.Count <= 0 || bullet.m_ActResultList[0].skillTbl == null ||
								Stage.m_byHighlightSkillIdx < 0 || Stage.m_byHighlightSkillIdx >= Def.UNIT_SKILL_CNT ||
								bullet.m_ActResultList[0].skillTbl != Skill[Stage.m_byHighlightSkillIdx].tbl)
							{
								Stage.ProcHighlight(eHighlight.End, null);
							}
						}
						else
						{
							Stage.ProcHighlight(eHighlight.End, null);
						}
					}
					break;
				case eHighlightType.Team_2:
				case eHighlightType.Team_3:
				case eHighlightType.Team_4:
				case eHighlightType.Team_5:
					bool bAllChase = true;
					{
						CUnit check_unit;
						// Team highlights end only when no valid ally is still playing the Skill_6
						// animation; the first ally found in it keeps the highlight running.
						int cnt = UnitMgr.GetAllyCnt();
						for (int i = 0; i < cnt; i++)
						{
							check_unit = UnitMgr.GetAllyAt(i);
							if (check_unit == null) continue;
							if (check_unit.bValid == false) continue;
							if (check_unit.ActCtrl.CurAniType == eAniType.Skill_6)
							{
								bAllChase = false;
								break;
							}
						}
					}
					if (bAllChase == true)
					{
						Stage.ProcHighlight(eHighlight.End, null); // 주인공 액션 끝났으니 셋팅 초기화
					}
					break;
			}
		}
	}

	/// <summary>
	/// 강제이동, 날아가기 패턴 표시
	/// </summary>
	public void ProcAct_Takedown()
	{
		// Clearing m_bFly and setting the Takedown state before starting the animation keeps state
		// and motion in step; the camera animation is started last.
		m_bFly = false;
		m_eUnitState = eUnitState.Takedown;
		m_ActCtrl.Action(eAniType.Takedown_Start, false);
		Stage.ProcAnimateCamera_Takedown();
	}
	/// <summary>
	/// 적 위에 올라가기 패턴 표시
	/// </summary>
	public void ProcAct_Takeoff()
	{
		// The mirror of ProcAct_Takedown: the unit is marked flying, enters the Takeoff state and
		// animation, and then the camera and a jump sound are started.
		m_bFly = true;
		m_eUnitState = eUnitState.Takeoff;
		m_ActCtrl.Action(eAniType.Takeoff_Start, false);

		Stage.ProcAnimateCamera_Takeoff();
		SoundMgr.PlayGameEffectSound("Berkas0_L_Jump", 0);
	}
};

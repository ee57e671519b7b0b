/*
 * Static helpers for skills: level-up rules and skill level caps worked out from unit level and
 * upgrades, scans of a skill's three effect slots, the target check for casting, and expansion of
 * tagged description text into colored numbers. The level helpers share one table of per-slot
 * offsets: slot 1 uses 29, slot 2 uses 9, slot 3 uses 49, slot 6 uses 19, and every other slot
 * uses 0. CanSkillLvUp and NeedUnitLvForNextSkillLvUp add these offsets, and both GetSkillLvMax
 * overloads subtract them, so changing one method alone makes the requirement and the cap
 * disagree. GetSkillDescription and GetGuildSkillDescription each call their parser repeatedly,
 * and every call rewrites the first tag of the string in place through a ref parameter. The unit
 * and guild parsers use the same tag grammar but call different ClientBattleSys formulas.
 */
using UnityEngine;
using System.Collections.Generic;

public class SkillSys {
	
	static private List<CActResult> m_SkillResult = new List<CActResult>();
	
	/// <summary>
	/// Returns true when the unit level is strictly above the level required for the next level of
	/// skill slot nSkillIdx, which must be 0 to 6. The current skill level and the unit level both
	/// come from UnitProfile.m_UnitInfo. The per-level factor nSkillUpLvAdjust and the pet upgrade
	/// count come from the unitInfo argument.
	/// </summary>
	public static bool CanSkillLvUp( CUnitInfo unitInfo, int nSkillIdx )
	{
		if( unitInfo == null || nSkillIdx < 0 || nSkillIdx >= 7 || unitInfo.aSkill[nSkillIdx].tbl == null )
			return false;
		
		// Base requirement is the current skill level times nSkillUpLvAdjust. Example: skill level
		// 5 with an adjust of 2 gives 10, before any pet discount or slot offset.
		int nNeedUnitLv = UnitProfile.m_UnitInfo.data.aSkillLevel[nSkillIdx] * unitInfo.aSkill[nSkillIdx].tbl.nSkillUpLvAdjust;
		
		// An upgraded pet needs 2 × adjust fewer levels for each upgrade. The result is floored at
		// 1 before the slot offset is added. Example: 10 − 3 × 2 × 2 = −2, which is raised to 1.
		if( unitInfo.tbl.unitDataType == eUnitDataType.Pet && unitInfo.data.byUpgrade > 0 )
		{
			nNeedUnitLv -= unitInfo.data.byUpgrade * 2 * unitInfo.aSkill[nSkillIdx].tbl.nSkillUpLvAdjust;
			if( nNeedUnitLv <= 0 )
				nNeedUnitLv = 1;
		}
		
		// These slot offsets match NeedUnitLvForNextSkillLvUp and are subtracted in both
		// GetSkillLvMax overloads. Example: slot 2 with the base of 10 above gives 19.
		if( nSkillIdx == 1 )
			nNeedUnitLv += 29;
		else if( nSkillIdx == 2 )
			nNeedUnitLv += 9;
		else if( nSkillIdx == 3 )
			nNeedUnitLv += 49;
		else if( nSkillIdx == 6 )
			nNeedUnitLv += 19;
		
		// A requirement of 19 passes only at unit level 20 or higher. A requirement of 0 is also
		// refused. Slots 0, 4 and 5 reach 0 at skill level 0 when the unit is not an upgraded pet.
		if( nNeedUnitLv <= 0 || nNeedUnitLv >= UnitProfile.m_UnitInfo.data.byLevel )
			return false;
		
		return true;
	}
	
	/// <summary>
	/// Returns the unit level needed for the next skill level, or -1 for a null unit, a slot
	/// outside 0 to 6, or a slot with no table. It uses the same base and slot offsets as
	/// CanSkillLvUp but applies no pet discount. It adds 1 because CanSkillLvUp requires a unit
	/// level strictly above the requirement. Example: skill level 5, adjust 2 and slot 2 give 10 +
	/// 9 + 1 = 20.
	/// </summary>
	public static int NeedUnitLvForNextSkillLvUp( CUnitInfo unitInfo, int nSkillIdx )
	{
		if( unitInfo == null || nSkillIdx < 0 || nSkillIdx >= 7 || unitInfo.aSkill[nSkillIdx].tbl == null )
			return -1;
		
		int nNeedUnitLv = UnitProfile.m_UnitInfo.data.aSkillLevel[nSkillIdx] * unitInfo.aSkill[nSkillIdx].tbl.nSkillUpLvAdjust;
			
		if( nSkillIdx == 1 )
			nNeedUnitLv += 29;
		else if( nSkillIdx == 2 )
			nNeedUnitLv += 9;
		else if( nSkillIdx == 3 )
			nNeedUnitLv += 49;
		else if( nSkillIdx == 6 )
			nNeedUnitLv += 19;
		
		return ( nNeedUnitLv + 1 );
	}
	
	/// <summary>
	/// Skill level cap from an upgrade count alone: 70, plus 2 per upgrade, minus the slot offset.
	/// Example: slot 3 with 5 upgrades gives 70 + 10 − 49 = 31. Slot 0 with no upgrades gives 70.
	/// </summary>
	public static int GetSkillLvMax( int nSkillIdx, byte byUpgrade = (byte)0 )
	{
		int nMax = 70 + byUpgrade * 2;	
		
		if( nSkillIdx == 1 )
			nMax -= 29;
		else if( nSkillIdx == 2 )
			nMax -= 9;
		else if( nSkillIdx == 3 )
			nMax -= 49;
		else if( nSkillIdx == 6 )
			nMax -= 19;
		
		return nMax;
	}
	
	/// <summary>
	/// Skill level cap for a given unit, which must be non-null, with a valid slot index. Non-pets
	/// get 70 + 2 × upgrade, as in the other overload. Pets start at 70 and gain 2 ×
	/// nSkillUpLvAdjust per upgrade, matching the pet discount in CanSkillLvUp. Example: a pet with
	/// 3 upgrades and an adjust of 2 on slot 6 gets 70 + 12 − 19 = 63.
	/// </summary>
	public static int GetSkillLvMax( int nSkillIdx, CUnitInfo unitInfo )
	{
		int nMax = 0;
		
		if( unitInfo.tbl.unitDataType == eUnitDataType.Pet )
			nMax = 70;
		else
			nMax = 70 + unitInfo.data.byUpgrade * 2;	
		
		// The slot's skill table is read only on this path, so a non-pet or a pet without upgrades
		// does not need one.
		if( unitInfo.tbl.unitDataType == eUnitDataType.Pet && unitInfo.data.byUpgrade > 0 )
			nMax += unitInfo.data.byUpgrade * 2 * unitInfo.aSkill[nSkillIdx].tbl.nSkillUpLvAdjust;
		
		if( nSkillIdx == 1 )
			nMax -= 29;
		else if( nSkillIdx == 2 )
			nMax -= 9;
		else if( nSkillIdx == 3 )
			nMax -= 49;
		else if( nSkillIdx == 6 )
			nMax -= 19;
		
		return nMax;
	}
	
	/// <summary>
	/// True when any of the skill's three active effect slots holds the given type. A null table
	/// gives false, and slots beyond index 2 are never looked at.
	/// </summary>
	public static bool HaveActEff( CSkillData tbl, eActEff type )
	{
		if( tbl == null )
			return false;
		
		for( int i = 0; i < 3; ++i )
		{
			if( tbl.aActEffect[i].eEffect == type )
				return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// Same scan as HaveActEff, but over the three continuous effect slots.
	/// </summary>
	public static bool HaveContEff( CSkillData tbl, eContEff type )
	{
		if( tbl == null )
			return false;
		
		for( int i = 0; i < 3; ++i )
		{
			if( tbl.aContEffect[i].eEffect == type )
				return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// Returns true when every effect in the AD to CNT range equals the given type. Entries
	/// outside that range are skipped, so a skill with no effect in range also returns true. Only a
	/// null table gives false.
	/// </summary>
	public static bool HaveContEffOnly( CSkillData tbl, eContEff type )
	{
		if( tbl == null )
			return false;
		
		for( int i = 0; i < 3; ++i )
		{
			if( tbl.aContEffect[i].eEffect < eContEff.AD || tbl.aContEffect[i].eEffect >= eContEff.CNT )
				continue;
			
			if( tbl.aContEffect[i].eEffect != type )
				return false;
		}
		
		return true;
	}
	
	/// <summary>
	/// True when any of the three continuous effect slots holds one of the nine types listed below.
	/// A null table gives false.
	/// </summary>
	public static bool HaveMes( CSkillData tbl )
	{
		if( tbl == null )
			return false;
		
		for( int i = 0; i < 3; ++i )
		{
			if( tbl.aContEffect[i].eEffect == eContEff.Provoke || tbl.aContEffect[i].eEffect == eContEff.ChangeAttribute || tbl.aContEffect[i].eEffect == eContEff.Stun || tbl.aContEffect[i].eEffect == eContEff.Fear || tbl.aContEffect[i].eEffect == eContEff.Slience || tbl.aContEffect[i].eEffect == eContEff.Blind || tbl.aContEffect[i].eEffect == eContEff.ChangeShape || tbl.aContEffect[i].eEffect == eContEff.Daze || tbl.aContEffect[i].eEffect == eContEff.Banish )
				return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// Decides whether actor may use skill tbl on target. It first works out which side, Ally or
	/// Enemy, the skill may hit. It then checks life: a Resurrect skill needs a dead target, and
	/// any other skill needs a living one. A pet target, a null target, a target with a null Tbl,
	/// or a null skill always gives false. actor may be null.
	/// </summary>
	public static bool IsValidSkillTarget( CUnit actor, CUnit target, CSkillData tbl )
	{
		if( target == null || target.Tbl == null || target.Tbl.unitDataType == eUnitDataType.Pet || tbl == null )
			return false;

		eUnitType nCalcTargetType = eUnitType.CNT;
		eUnitType nSkillTargetType = eUnitType.CNT;
		
		// With an actor, the allowed side is measured from the actor's own side. An active
		// ContEffect[20] first swaps that side, so an Ally actor under it aims Enemy-targeting
		// skills at Ally units.
		if( actor != null && actor.Info != null )
		{
			if( actor.ContEffect[20].IsActive() ) // confusion
			{
				// An actor whose UnitType is neither Ally nor Enemy leaves both side values at
				// CNT. In that case only a target whose UnitType is CNT passes the side check.
				switch( actor.UnitType )
				{
				case eUnitType.Ally:
					nCalcTargetType = eUnitType.Enemy;
					break;
				case eUnitType.Enemy:
					nCalcTargetType = eUnitType.Ally;
					break;
				}
			}
			else
			{
				nCalcTargetType = actor.UnitType;
			}
			
			// Enemy targeting picks the side opposite nCalcTargetType, and any other targeting
			// value picks the same side.
			switch( nCalcTargetType )
			{
			case eUnitType.Ally:
				if( tbl.targeting == eSkillTarget.Enemy )
					nSkillTargetType = eUnitType.Enemy;
				else
					nSkillTargetType = eUnitType.Ally;
				break;
			case eUnitType.Enemy:
				if( tbl.targeting == eSkillTarget.Enemy )
					nSkillTargetType = eUnitType.Ally;
				else
					nSkillTargetType = eUnitType.Enemy;
				break;
			}
		}
		else
		{
			// Without an actor or its Info, sides are absolute: Enemy targeting hits Enemy units,
			// and anything else hits Ally units.
			if( tbl.targeting == eSkillTarget.Enemy )
				nSkillTargetType = eUnitType.Enemy;
            else
				nSkillTargetType = eUnitType.Ally;
		}
		
        if( target.UnitType != nSkillTargetType )
			return false;
		
		// Resurrect is found through the skill's active effect slots, so any skill carrying it in
		// one of its three slots takes this branch.
		if( HaveActEff( tbl, eActEff.Resurrect ) )
		{
			if( target.m_nCurHealth > 0 )
				return false;
			
			// This applies to a resurrect that does not use Enemy targeting, on a target with
			// ContEffect[40] active. The target's passives are searched for an ActiveSkillByDie
			// effect whose named skill also carries Resurrect. If such a skill is found, the
			// target is refused.
			if( tbl.targeting != eSkillTarget.Enemy && target.ContEffect[40].IsActive() )
			{
				CSkillData skill = null;
				
				for( int i = 0; i < 7; ++i )
				{
					if( !target.m_aPassive[i].IsValid() )
						continue;
						
					// A passive is skipped while either cooldown end time on the matching Skill
					// entry is at or after Time.time.
					if( target.Skill[i].fCooltime >= Time.time || target.Skill[i].fAICooltime >= Time.time )
						continue;
					
					for( int j = 0; j < 3; ++j )
					{
						if( target.m_aPassive[i].aContEff[j].eEffect != eContEff.ActiveSkillByDie )
							continue;
						
						// The break leaves only the inner loop, so later passives keep searching.
						// The last ActiveSkillByDie lookup wins, even one that returns null.
						skill = SkillTbl.GetData( target.m_aPassive[i].aContEff[j].strFunction );
						if( skill != null )
							break;
					}
				}
				
				if( skill != null && HaveActEff( skill, eActEff.Resurrect ) )
					return false;
			}
		}
		else
		{
			// A non-resurrect skill needs a target with health above 0 and without ContEffect[70]
			// active.
			if( target.ContEffect[70].IsActive() )
				return false;
			
			if( target.m_nCurHealth <= 0 )
				return false;
		}
			
		return true;
	}
	
	/// <summary>
	/// Returns the description for Main.m_eLanguage with up to ten value tags expanded, using
	/// unitInfo at skill level bySkillLv. A null table gives an empty string.
	/// </summary>
	public static string GetSkillDescription( CUnitInfo unitInfo, CSkillData tbl, byte bySkillLv )
	{
		if( tbl == null )
			return string.Empty;
		
		string strOutput = tbl.aDesc[(int)Main.m_eLanguage];
		
		// Each pass replaces the first tag still in the text, so at most ten tags are expanded.
		// The loop stops at the first pass that returns false, for example when no '<' remains.
		for( int i = 0; i < 10; ++i )
		{
			if( !ParsingSkillDesc( ref strOutput, unitInfo, tbl, bySkillLv ) )
				break;
		}
		
		return strOutput;
	}
	
	/// <summary>
	/// Replaces the first tag in strDesc with a colored number and returns true. It returns false
	/// when there is no '&lt;' or the tag is not understood. After '&lt;', the first character
	/// picks the source: 'a' for active effect, 'c' for continuous effect, 'p' for passive effect
	/// and 't' for continuous duration. For 'a', 'c' and 'p', a form letter ('a' or 'm') and a slot
	/// digit from 0 to 2 follow. Example: "&lt;cm1&gt;" prints continuous slot 1 in the 'm' form.
	/// </summary>
	public static bool ParsingSkillDesc( ref string strDesc, CUnitInfo unitInfo, CSkillData tbl, byte bySkillLv )
	{
		if( tbl == null )
			return false;
		
		string strColor = string.Empty;
		string strFloat = string.Empty;
		
		// Each search covers the whole string, so the first '<' and the first '>' are found
		// independently of each other.
		int nStart = strDesc.IndexOfAny( "<".ToCharArray() );
		if( nStart == -1 )
			return false;
		
		int nEnd = strDesc.IndexOfAny( ">".ToCharArray() );
		if( nEnd == -1 && nStart >= nEnd )
			return false;
		
		// strCom holds everything after '<', meaning the tag body and the rest of the text.
		// strDesc keeps only the text before the tag, and the value and the rest are appended at
		// the end.
		string strCom = strDesc.Substring( nStart + 1 );
		
		strDesc = strDesc.Substring( 0, nStart );
		
		float fOutput = 0;
		
		// Only 'a', 't', 'c' and 'p' are handled. Any other first character skips the switch, and
		// the tag becomes "0[-]" with no color.
		switch( strCom[0] )
		{
		case 'a': // ACTIVE SKILL EFFECT VALUE
			{
				byte bySource = 0;
				byte byOut = 0;
				// 'a' and 'm' choose the output form for a slot of this skill. 's' switches to
				// reading a sub-skill. Example: "<as0t>" prints the duration of the skill named by
				// active slot 0.
				switch( strCom[1] )
				{
				case 'a':
					byOut = 0;
					break;
				case 'm':
					byOut = 1;
					break;
				case 's':
					bySource = 1;
					break;
				default:
					return false;
				}
				
				if( bySource == 0 )
				{
					int nIndex = -1;
					switch( strCom[2] )
					{
					case '0':
						nIndex = 0;
						break;
					case '1':
						nIndex = 1;
						break;
					case '2':
						nIndex = 2;
						break;
					default:
						return false;
					}
					
					// The color tag comes from the effect's nKind. A kind other than 0, 1 or 2
					// leaves the value uncolored, but the closing "[-]" is still appended.
					switch( tbl.aActEffect[nIndex].nKind )
					{
					case 0:
						strColor = "[FF5E00]";
						break;
					case 1:
						strColor = "[ABF200]";
						break;
					case 2:
						strColor = "[FFBB00]";
						break;
					}
					
					// The value comes from ClientBattleSys.CalcSkillEffectValue, given the unit,
					// the skill level and the slot's add, multiply and increase figures.
					fOutput = ClientBattleSys.CalcSkillEffectValue( unitInfo, bySkillLv, tbl.aActEffect[nIndex].nKind, tbl.aActEffect[nIndex].fAddValue, tbl.aActEffect[nIndex].fMultiValue, tbl.aActEffect[nIndex].fIncrease );
					
					// The 'm' form applies only when the skill's nAttackKind is 2; otherwise 'm'
					// prints the same whole number as 'a'. The value is cut to three decimals and
					// multiplied by 100, and its first decimal digit is kept as text. Example:
					// 0.25 becomes 25.0 and prints as "25.0". Unlike 't', a zero digit is still
					// shown.
					if( byOut == 1 && tbl.nAttackKind == 2 )
					{
						fOutput = (int)( fOutput * 1000 ) * 0.001f;
						fOutput *= 100;
						
						int nTemp = (int)fOutput;
						float fTemp = fOutput - nTemp;
						// Mathf.Abs keeps the digit positive, because the whole part already
						// carries the sign. Without it, a negative value would print a second
						// minus sign after the point.
						nTemp = (int)( Mathf.Abs(fTemp) * 10 );
						
						strFloat = "." + nTemp;
					}
					// Casting to int cuts toward zero. For 'm' the cut fraction survives in
					// strFloat, while for 'a' it is lost, so 7.9 prints as 7.
					fOutput = (int)fOutput;
				}
				else
				{
					int nIndex = -1;
					switch( strCom[2] )
					{
					case '0':
						nIndex = 0;
						break;
					case '1':
						nIndex = 1;
						break;
					case '2':
						nIndex = 2;
						break;
					default:
						return false;
					}
					
					// The sub-skill is the SkillTbl entry named by strFunction in this skill's
					// active slot. A name that gives no entry makes the pass return false.
					CSkillData subTbl = SkillTbl.GetData( tbl.aActEffect[nIndex].strFunction );
					if( subTbl == null )
						return false;
					
					// The fourth character picks what to read from the sub-skill: 'a' for an
					// active slot, 'c' for a continuous slot, or 't' for its duration. For 'a' and
					// 'c', the fifth and sixth characters give the form and the slot digit.
					switch( strCom[3] )
					{
					case 'a':
						{
							byOut = 0;
							switch( strCom[4] )
							{
							case 'a':
								byOut = 0;
								break;
							case 'm':
								byOut = 1;
								break;
							default:
								return false;
							}
							
							switch( strCom[5] )
							{
							case '0':
								nIndex = 0;
								break;
							case '1':
								nIndex = 1;
								break;
							case '2':
								nIndex = 2;
								break;
							default:
								return false;
							}
								
							switch( subTbl.aActEffect[nIndex].nKind )
							{
							case 0:
								strColor = "[FF5E00]";
								break;
							case 1:
								strColor = "[ABF200]";
								break;
							case 2:
								strColor = "[FFBB00]";
								break;
							}
							
							fOutput = ClientBattleSys.CalcSkillEffectValue( unitInfo, bySkillLv, subTbl.aActEffect[nIndex].nKind, subTbl.aActEffect[nIndex].fAddValue, subTbl.aActEffect[nIndex].fMultiValue, subTbl.aActEffect[nIndex].fIncrease );
							
							// The 'm' form here checks the parent skill's nAttackKind, not the
							// sub-skill's. The parent's unit and skill level also feed the
							// formula.
							if( byOut == 1 && tbl.nAttackKind == 2 )
							{
								fOutput = (int)( fOutput * 1000 ) * 0.001f;
								fOutput *= 100;
								
								int nTemp = (int)fOutput;
								float fTemp = fOutput - nTemp;
								nTemp = (int)( Mathf.Abs(fTemp) * 10 );
								
								strFloat = "." + nTemp;
							}
							
							fOutput = (int)fOutput;
						}
						break;
					case 't':
						{
							strColor = "[FAE84B]";
							// Same duration rule as the top-level 't' tag, applied to the
							// sub-skill's table with the parent's skill level.
							fOutput = subTbl.fContEffectTime + subTbl.fContEffectInc * bySkillLv;
							fOutput = (int)( fOutput * 10 ) * 0.1f;
							int nC = (int)( fOutput * 10 );
							int nD = ((int)fOutput) * 10;
							if( (nC - nD) > 0 )
								strFloat = "." + (nC - nD);
							
							fOutput = (int)fOutput;
						}
						break;
					case 'c':
						{
							byOut = 0;
							switch( strCom[4] )
							{
							case 'a':
								byOut = 0;
								break;
							case 'm':
								byOut = 1;
								break;
							default:
								return false;
							}
							
							switch( strCom[5] )
							{
							case '0':
								nIndex = 0;
								break;
							case '1':
								nIndex = 1;
								break;
							case '2':
								nIndex = 2;
								break;
							default:
								return false;
							}
								
							switch( subTbl.aContEffect[nIndex].nKind )
							{
							case 0:
								strColor = "[FF5E00]";
								break;
							case 1:
								strColor = "[ABF200]";
								break;
							case 2:
								strColor = "[FFBB00]";
								break;
							}
							
							fOutput = ClientBattleSys.CalcSkillEffectValue( unitInfo, bySkillLv, subTbl.aContEffect[nIndex].nKind, subTbl.aContEffect[nIndex].fAddValue, subTbl.aContEffect[nIndex].fMultiValue, subTbl.aContEffect[nIndex].fIncrease );
							
							if( byOut == 1 && tbl.nAttackKind == 2 )
							{
								fOutput = (int)( fOutput * 1000 ) * 0.001f;
								fOutput *= 100;
								
								int nTemp = (int)fOutput;
								float fTemp = fOutput - nTemp;
								nTemp = (int)( Mathf.Abs(fTemp) * 10 );
								
								strFloat = "." + nTemp;
							}
							
							fOutput = (int)fOutput;
						}
						break;
					default:
						return false;
					}
				}
			}
			break;
		case 't': // CONTINUE EFFECT TIME
			{
				strColor = "[FAE84B]";
				// A duration needs no unit: it is the base time plus the per-level increase times
				// bySkillLv.
				fOutput = tbl.fContEffectTime + tbl.fContEffectInc * bySkillLv;
				// The value is cut to one decimal. nC is the value in tenths and nD is the whole
				// part in tenths, so nC − nD is the tenths digit, which is shown only when above
				// 0. Example: 1.5 + 0.5 × 2 = 2.5 gives 25 − 20 = 5 and prints "2.5". 3 + 0.5 × 2
				// = 4 prints "4" with no point.
				fOutput = (int)( fOutput * 10 ) * 0.1f;
				int nC = (int)( fOutput * 10 );
				int nD = ((int)fOutput) * 10;
				if( (nC - nD) > 0 )
					strFloat = "." + (nC - nD);
				
				fOutput = (int)fOutput;
			}
			break;
		case 'c': // CONTINUE SKILL VALUE
			{
				byte byOut = 0;
				// Continuous tags have no 's' form, so the second character must be 'a' or 'm'.
				switch( strCom[1] )
				{
				case 'a':
					byOut = 0;
					break;
				case 'm':
					byOut = 1;
					break;
				default:
					return false;
				}
				
				int nIndex = -1;
				switch( strCom[2] )
				{
				case '0':
					nIndex = 0;
					break;
				case '1':
					nIndex = 1;
					break;
				case '2':
					nIndex = 2;
					break;
				default:
					return false;
				}
				
				switch( tbl.aContEffect[nIndex].nKind )
				{
				case 0:
					strColor = "[FF5E00]";
					break;
				case 1:
					strColor = "[ABF200]";
					break;
				case 2:
					strColor = "[FFBB00]";
					break;
				}
				
				// Continuous values use the same formula, color and 'm' rules as active ones,
				// applied to aContEffect.
				fOutput = ClientBattleSys.CalcSkillEffectValue( unitInfo, bySkillLv, tbl.aContEffect[nIndex].nKind, tbl.aContEffect[nIndex].fAddValue, tbl.aContEffect[nIndex].fMultiValue, tbl.aContEffect[nIndex].fIncrease );
				
				if( byOut == 1 && tbl.nAttackKind == 2 )
				{
					fOutput = (int)( fOutput * 1000 ) * 0.001f;
					fOutput *= 100;
					
					int nTemp = (int)fOutput;
					float fTemp = fOutput - nTemp;
					nTemp = (int)( Mathf.Abs(fTemp) * 10 );
					
					strFloat = "." + nTemp;
				}
				
				fOutput = (int)fOutput;
			}
			break;
		case 'p': // PASSIVE SKILL VALUE
			{
				byte bySource = 0;
				byte byOut = 0;
				// 'p' follows the 'a' branch step by step but reads aPassiveEffect, including the
				// 's' sub-skill form.
				switch( strCom[1] )
				{
				case 'a':
					byOut = 0;
					break;
				case 'm':
					byOut = 1;
					break;
				case 's':
					bySource = 1;
					break;
				default:
					return false;
				}
				
				if( bySource == 0 )
				{
					int nIndex = -1;
					switch( strCom[2] )
					{
					case '0':
						nIndex = 0;
						break;
					case '1':
						nIndex = 1;
						break;
					case '2':
						nIndex = 2;
						break;
					default:
						return false;
					}
					
					switch( tbl.aPassiveEffect[nIndex].nKind )
					{
					case 0:
						strColor = "[FF5E00]";
						break;
					case 1:
						strColor = "[ABF200]";
						break;
					case 2:
						strColor = "[FFBB00]";
						break;
					}
					
					fOutput = ClientBattleSys.CalcSkillEffectValue( unitInfo, bySkillLv, tbl.aPassiveEffect[nIndex].nKind, tbl.aPassiveEffect[nIndex].fAddValue, tbl.aPassiveEffect[nIndex].fMultiValue, tbl.aPassiveEffect[nIndex].fIncrease );
					
					if( byOut == 1 && tbl.nAttackKind == 2 )
					{
						fOutput = (int)( fOutput * 1000 ) * 0.001f;
						fOutput *= 100;
						
						int nTemp = (int)fOutput;
						float fTemp = fOutput - nTemp;
						nTemp = (int)( Mathf.Abs(fTemp) * 10 );
						
						strFloat = "." + nTemp;
					}
					fOutput = (int)fOutput;
				}
				else
				{
					int nIndex = -1;
					switch( strCom[2] )
					{
					case '0':
						nIndex = 0;
						break;
					case '1':
						nIndex = 1;
						break;
					case '2':
						nIndex = 2;
						break;
					default:
						return false;
					}
					
					// Here the sub-skill name comes from strFunction of the passive slot rather
					// than the active slot.
					CSkillData subTbl = SkillTbl.GetData( tbl.aPassiveEffect[nIndex].strFunction );
					if( subTbl == null )
						return false;
					
					switch( strCom[3] )
					{
					case 'a':
						{
							byOut = 0;
							switch( strCom[4] )
							{
							case 'a':
								byOut = 0;
								break;
							case 'm':
								byOut = 1;
								break;
							default:
								return false;
							}
							
							switch( strCom[5] )
							{
							case '0':
								nIndex = 0;
								break;
							case '1':
								nIndex = 1;
								break;
							case '2':
								nIndex = 2;
								break;
							default:
								return false;
							}
								
							switch( subTbl.aActEffect[nIndex].nKind )
							{
							case 0:
								strColor = "[FF5E00]";
								break;
							case 1:
								strColor = "[ABF200]";
								break;
							case 2:
								strColor = "[FFBB00]";
								break;
							}
							
							fOutput = ClientBattleSys.CalcSkillEffectValue( unitInfo, bySkillLv, subTbl.aActEffect[nIndex].nKind, subTbl.aActEffect[nIndex].fAddValue, subTbl.aActEffect[nIndex].fMultiValue, subTbl.aActEffect[nIndex].fIncrease );
							
							// As in the other sub-skill branches, the parent's nAttackKind decides
							// the 'm' form.
							if( byOut == 1 && tbl.nAttackKind == 2 )
							{
								fOutput = (int)( fOutput * 1000 ) * 0.001f;
								fOutput *= 100;
								
								int nTemp = (int)fOutput;
								float fTemp = fOutput - nTemp;
								nTemp = (int)( Mathf.Abs(fTemp) * 10 );
								
								strFloat = "." + nTemp;
							}
							
							fOutput = (int)fOutput;
						}
						break;
					case 't':
						{
							strColor = "[FAE84B]";
							// The sub-skill's duration is scaled by the parent's bySkillLv.
							fOutput = subTbl.fContEffectTime + subTbl.fContEffectInc * bySkillLv;
							fOutput = (int)( fOutput * 10 ) * 0.1f;
							int nC = (int)( fOutput * 10 );
							int nD = ((int)fOutput) * 10;
							if( (nC - nD) > 0 )
								strFloat = "." + (nC - nD);
							
							fOutput = (int)fOutput;
						}
						break;
					case 'c':
						{
							byOut = 0;
							switch( strCom[4] )
							{
							case 'a':
								byOut = 0;
								break;
							case 'm':
								byOut = 1;
								break;
							default:
								return false;
							}
							
							switch( strCom[5] )
							{
							case '0':
								nIndex = 0;
								break;
							case '1':
								nIndex = 1;
								break;
							case '2':
								nIndex = 2;
								break;
							default:
								return false;
							}
								
							switch( subTbl.aContEffect[nIndex].nKind )
							{
							case 0:
								strColor = "[FF5E00]";
								break;
							case 1:
								strColor = "[ABF200]";
								break;
							case 2:
								strColor = "[FFBB00]";
								break;
							}
							
							fOutput = ClientBattleSys.CalcSkillEffectValue( unitInfo, bySkillLv, subTbl.aContEffect[nIndex].nKind, subTbl.aContEffect[nIndex].fAddValue, subTbl.aContEffect[nIndex].fMultiValue, subTbl.aContEffect[nIndex].fIncrease );
							
							if( byOut == 1 && tbl.nAttackKind == 2 )
							{
								fOutput = (int)( fOutput * 1000 ) * 0.001f;
								fOutput *= 100;
								
								int nTemp = (int)fOutput;
								float fTemp = fOutput - nTemp;
								nTemp = (int)( Mathf.Abs(fTemp) * 10 );
								
								strFloat = "." + nTemp;
							}
							
							fOutput = (int)fOutput;
						}
						break;
					default:
						return false;
					}
				}
			}
			break;
		}

		// The result is the text before the tag, then the color, the whole part, the optional
		// fraction, "[-]", and finally the text after the tag. Example: "Deals <aa0> damage" with
		// value 120 and kind 0 becomes "Deals [FF5E00]120[-] damage".
		strDesc = strDesc + strColor + fOutput.ToString() + strFloat + "[-]";
		
		// The '>' is searched inside strCom, so it is the first one after the tag's '<', and the
		// tag body up to it is dropped. If there is none, IndexOfAny gives -1 and all of strCom is
		// appended after the value.
		nEnd = strCom.IndexOfAny( ">".ToCharArray() );
		strDesc = strDesc + strCom.Substring( nEnd + 1 );
		
		return true;
	}
	
	/// <summary>
	/// Guild counterpart of GetSkillDescription, with the same ten-pass loop. The values depend
	/// only on the skill and its level, not on any unit.
	/// </summary>
	public static string GetGuildSkillDescription( CSkillData tbl, byte bySkillLv )
	{
		if( tbl == null )
			return string.Empty;
		
		string strOutput = tbl.aDesc[(int)Main.m_eLanguage];
		
		for( int i = 0; i < 10; ++i )
		{
			if( !ParsingGuildSkillDesc( ref strOutput, tbl, bySkillLv ) )
				break;
		}
		
		return strOutput;
	}
	
	/// <summary>
	/// Uses the same tag grammar, colors and number formatting as ParsingSkillDesc. Effect values
	/// come from ClientBattleSys.CalcGuildSkillEffectValue, which takes no unit, while durations
	/// use the same base-plus-increase rule.
	/// </summary>
	public static bool ParsingGuildSkillDesc( ref string strDesc, CSkillData tbl, byte bySkillLv )
	{
		if( tbl == null )
			return false;
		
		string strColor = string.Empty;
		string strFloat = string.Empty;
		
		int nStart = strDesc.IndexOfAny( "<".ToCharArray() );
		if( nStart == -1 )
			return false;
		
		int nEnd = strDesc.IndexOfAny( ">".ToCharArray() );
		if( nEnd == -1 && nStart >= nEnd )
			return false;
		
		// As in ParsingSkillDesc, the text after '<' is kept in strCom and strDesc is cut back to
		// the text before the tag.
		string strCom = strDesc.Substring( nStart + 1 );
		
		strDesc = strDesc.Substring( 0, nStart );
		
		float fOutput = 0;
		
		switch( strCom[0] )
		{
		case 'a': // ACTIVE SKILL EFFECT VALUE
			{
				byte bySource = 0;
				byte byOut = 0;
				switch( strCom[1] )
				{
				case 'a':
					byOut = 0;
					break;
				case 'm':
					byOut = 1;
					break;
				case 's':
					bySource = 1;
					break;
				default:
					return false;
				}
				
				if( bySource == 0 )
				{
					int nIndex = -1;
					switch( strCom[2] )
					{
					case '0':
						nIndex = 0;
						break;
					case '1':
						nIndex = 1;
						break;
					case '2':
						nIndex = 2;
						break;
					default:
						return false;
					}
					
					switch( tbl.aActEffect[nIndex].nKind )
					{
					case 0:
						strColor = "[FF5E00]";
						break;
					case 1:
						strColor = "[ABF200]";
						break;
					case 2:
						strColor = "[FFBB00]";
						break;
					}
					
					// The guild formula takes the skill level and the slot's kind, add, multiply
					// and increase figures, with no unit.
					fOutput = ClientBattleSys.CalcGuildSkillEffectValue( bySkillLv, tbl.aActEffect[nIndex].nKind, tbl.aActEffect[nIndex].fAddValue, tbl.aActEffect[nIndex].fMultiValue, tbl.aActEffect[nIndex].fIncrease );
					
					if( byOut == 1 && tbl.nAttackKind == 2 )
					{
						fOutput = (int)( fOutput * 1000 ) * 0.001f;
						fOutput *= 100;
						
						int nTemp = (int)fOutput;
						float fTemp = fOutput - nTemp;
						nTemp = (int)( Mathf.Abs(fTemp) * 10 );
						
						strFloat = "." + nTemp;
					}
					fOutput = (int)fOutput;
				}
				else
				{
					int nIndex = -1;
					switch( strCom[2] )
					{
					case '0':
						nIndex = 0;
						break;
					case '1':
						nIndex = 1;
						break;
					case '2':
						nIndex = 2;
						break;
					default:
						return false;
					}
					
					// The sub-skill is looked up by the active slot's strFunction, exactly as in
					// ParsingSkillDesc.
					CSkillData subTbl = SkillTbl.GetData( tbl.aActEffect[nIndex].strFunction );
					if( subTbl == null )
						return false;
					
					switch( strCom[3] )
					{
					case 'a':
						{
							byOut = 0;
							switch( strCom[4] )
							{
							case 'a':
								byOut = 0;
								break;
							case 'm':
								byOut = 1;
								break;
							default:
								return false;
							}
							
							switch( strCom[5] )
							{
							case '0':
								nIndex = 0;
								break;
							case '1':
								nIndex = 1;
								break;
							case '2':
								nIndex = 2;
								break;
							default:
								return false;
							}
								
							switch( subTbl.aActEffect[nIndex].nKind )
							{
							case 0:
								strColor = "[FF5E00]";
								break;
							case 1:
								strColor = "[ABF200]";
								break;
							case 2:
								strColor = "[FFBB00]";
								break;
							}
							
							fOutput = ClientBattleSys.CalcGuildSkillEffectValue( bySkillLv, subTbl.aActEffect[nIndex].nKind, subTbl.aActEffect[nIndex].fAddValue, subTbl.aActEffect[nIndex].fMultiValue, subTbl.aActEffect[nIndex].fIncrease );
							
							// The 'm' form again depends on the parent skill's nAttackKind.
							if( byOut == 1 && tbl.nAttackKind == 2 )
							{
								fOutput = (int)( fOutput * 1000 ) * 0.001f;
								fOutput *= 100;
								
								int nTemp = (int)fOutput;
								float fTemp = fOutput - nTemp;
								nTemp = (int)( Mathf.Abs(fTemp) * 10 );
								
								strFloat = "." + nTemp;
							}
							
							fOutput = (int)fOutput;
						}
						break;
					case 't':
						{
							strColor = "[FAE84B]";
							fOutput = subTbl.fContEffectTime + subTbl.fContEffectInc * bySkillLv;
							fOutput = (int)( fOutput * 10 ) * 0.1f;
							int nC = (int)( fOutput * 10 );
							int nD = ((int)fOutput) * 10;
							if( (nC - nD) > 0 )
								strFloat = "." + (nC - nD);
							
							fOutput = (int)fOutput;
						}
						break;
					case 'c':
						{
							byOut = 0;
							switch( strCom[4] )
							{
							case 'a':
								byOut = 0;
								break;
							case 'm':
								byOut = 1;
								break;
							default:
								return false;
							}
							
							switch( strCom[5] )
							{
							case '0':
								nIndex = 0;
								break;
							case '1':
								nIndex = 1;
								break;
							case '2':
								nIndex = 2;
								break;
							default:
								return false;
							}
								
							switch( subTbl.aContEffect[nIndex].nKind )
							{
							case 0:
								strColor = "[FF5E00]";
								break;
							case 1:
								strColor = "[ABF200]";
								break;
							case 2:
								strColor = "[FFBB00]";
								break;
							}
							
							fOutput = ClientBattleSys.CalcGuildSkillEffectValue( bySkillLv, subTbl.aContEffect[nIndex].nKind, subTbl.aContEffect[nIndex].fAddValue, subTbl.aContEffect[nIndex].fMultiValue, subTbl.aContEffect[nIndex].fIncrease );
							
							if( byOut == 1 && tbl.nAttackKind == 2 )
							{
								fOutput = (int)( fOutput * 1000 ) * 0.001f;
								fOutput *= 100;
								
								int nTemp = (int)fOutput;
								float fTemp = fOutput - nTemp;
								nTemp = (int)( Mathf.Abs(fTemp) * 10 );
								
								strFloat = "." + nTemp;
							}
							
							fOutput = (int)fOutput;
						}
						break;
					default:
						return false;
					}
				}
			}
			break;
		case 't': // CONTINUE EFFECT TIME
			{
				strColor = "[FAE84B]";
				// Durations match the unit parser, since neither formula involves a unit.
				fOutput = tbl.fContEffectTime + tbl.fContEffectInc * bySkillLv;
				fOutput = (int)( fOutput * 10 ) * 0.1f;
				int nC = (int)( fOutput * 10 );
				int nD = ((int)fOutput) * 10;
				if( (nC - nD) > 0 )
					strFloat = "." + (nC - nD);
				
				fOutput = (int)fOutput;
			}
			break;
		case 'c': // CONTINUE SKILL VALUE
			{
				byte byOut = 0;
				switch( strCom[1] )
				{
				case 'a':
					byOut = 0;
					break;
				case 'm':
					byOut = 1;
					break;
				default:
					return false;
				}
				
				int nIndex = -1;
				switch( strCom[2] )
				{
				case '0':
					nIndex = 0;
					break;
				case '1':
					nIndex = 1;
					break;
				case '2':
					nIndex = 2;
					break;
				default:
					return false;
				}
				
				switch( tbl.aContEffect[nIndex].nKind )
				{
				case 0:
					strColor = "[FF5E00]";
					break;
				case 1:
					strColor = "[ABF200]";
					break;
				case 2:
					strColor = "[FFBB00]";
					break;
				}
				
				// Continuous values also go through the guild formula.
				fOutput = ClientBattleSys.CalcGuildSkillEffectValue( bySkillLv, tbl.aContEffect[nIndex].nKind, tbl.aContEffect[nIndex].fAddValue, tbl.aContEffect[nIndex].fMultiValue, tbl.aContEffect[nIndex].fIncrease );
				
				if( byOut == 1 && tbl.nAttackKind == 2 )
				{
					fOutput = (int)( fOutput * 1000 ) * 0.001f;
					fOutput *= 100;
					
					int nTemp = (int)fOutput;
					float fTemp = fOutput - nTemp;
					nTemp = (int)( Mathf.Abs(fTemp) * 10 );
					
					strFloat = "." + nTemp;
				}
				
				fOutput = (int)fOutput;
			}
			break;
		case 'p': // PASSIVE SKILL VALUE
			{
				byte bySource = 0;
				byte byOut = 0;
				switch( strCom[1] )
				{
				case 'a':
					byOut = 0;
					break;
				case 'm':
					byOut = 1;
					break;
				case 's':
					bySource = 1;
					break;
				default:
					return false;
				}
				
				if( bySource == 0 )
				{
					int nIndex = -1;
					switch( strCom[2] )
					{
					case '0':
						nIndex = 0;
						break;
					case '1':
						nIndex = 1;
						break;
					case '2':
						nIndex = 2;
						break;
					default:
						return false;
					}
					
					switch( tbl.aPassiveEffect[nIndex].nKind )
					{
					case 0:
						strColor = "[FF5E00]";
						break;
					case 1:
						strColor = "[ABF200]";
						break;
					case 2:
						strColor = "[FFBB00]";
						break;
					}
					
					fOutput = ClientBattleSys.CalcGuildSkillEffectValue( bySkillLv, tbl.aPassiveEffect[nIndex].nKind, tbl.aPassiveEffect[nIndex].fAddValue, tbl.aPassiveEffect[nIndex].fMultiValue, tbl.aPassiveEffect[nIndex].fIncrease );
					
					if( byOut == 1 && tbl.nAttackKind == 2 )
					{
						fOutput = (int)( fOutput * 1000 ) * 0.001f;
						fOutput *= 100;
						
						int nTemp = (int)fOutput;
						float fTemp = fOutput - nTemp;
						nTemp = (int)( Mathf.Abs(fTemp) * 10 );
						
						strFloat = "." + nTemp;
					}
					fOutput = (int)fOutput;
				}
				else
				{
					int nIndex = -1;
					switch( strCom[2] )
					{
					case '0':
						nIndex = 0;
						break;
					case '1':
						nIndex = 1;
						break;
					case '2':
						nIndex = 2;
						break;
					default:
						return false;
					}
					
					// For a passive sub-skill tag, the name comes from the passive slot's
					// strFunction.
					CSkillData subTbl = SkillTbl.GetData( tbl.aPassiveEffect[nIndex].strFunction );
					if( subTbl == null )
						return false;
					
					switch( strCom[3] )
					{
					case 'a':
						{
							byOut = 0;
							switch( strCom[4] )
							{
							case 'a':
								byOut = 0;
								break;
							case 'm':
								byOut = 1;
								break;
							default:
								return false;
							}
							
							switch( strCom[5] )
							{
							case '0':
								nIndex = 0;
								break;
							case '1':
								nIndex = 1;
								break;
							case '2':
								nIndex = 2;
								break;
							default:
								return false;
							}
								
							switch( subTbl.aActEffect[nIndex].nKind )
							{
							case 0:
								strColor = "[FF5E00]";
								break;
							case 1:
								strColor = "[ABF200]";
								break;
							case 2:
								strColor = "[FFBB00]";
								break;
							}
							
							fOutput = ClientBattleSys.CalcGuildSkillEffectValue( bySkillLv, subTbl.aActEffect[nIndex].nKind, subTbl.aActEffect[nIndex].fAddValue, subTbl.aActEffect[nIndex].fMultiValue, subTbl.aActEffect[nIndex].fIncrease );
							
							if( byOut == 1 && tbl.nAttackKind == 2 )
							{
								fOutput = (int)( fOutput * 1000 ) * 0.001f;
								fOutput *= 100;
								
								int nTemp = (int)fOutput;
								float fTemp = fOutput - nTemp;
								nTemp = (int)( Mathf.Abs(fTemp) * 10 );
								
								strFloat = "." + nTemp;
							}
							
							fOutput = (int)fOutput;
						}
						break;
					case 't':
						{
							strColor = "[FAE84B]";
							fOutput = subTbl.fContEffectTime + subTbl.fContEffectInc * bySkillLv;
							fOutput = (int)( fOutput * 10 ) * 0.1f;
							int nC = (int)( fOutput * 10 );
							int nD = ((int)fOutput) * 10;
							if( (nC - nD) > 0 )
								strFloat = "." + (nC - nD);
							
							fOutput = (int)fOutput;
						}
						break;
					case 'c':
						{
							byOut = 0;
							switch( strCom[4] )
							{
							case 'a':
								byOut = 0;
								break;
							case 'm':
								byOut = 1;
								break;
							default:
								return false;
							}
							
							switch( strCom[5] )
							{
							case '0':
								nIndex = 0;
								break;
							case '1':
								nIndex = 1;
								break;
							case '2':
								nIndex = 2;
								break;
							default:
								return false;
							}
								
							switch( subTbl.aContEffect[nIndex].nKind )
							{
							case 0:
								strColor = "[FF5E00]";
								break;
							case 1:
								strColor = "[ABF200]";
								break;
							case 2:
								strColor = "[FFBB00]";
								break;
							}
							
							// Continuous slots of a passive's sub-skill use the guild formula with
							// the parent's skill level.
							fOutput = ClientBattleSys.CalcGuildSkillEffectValue( bySkillLv, subTbl.aContEffect[nIndex].nKind, subTbl.aContEffect[nIndex].fAddValue, subTbl.aContEffect[nIndex].fMultiValue, subTbl.aContEffect[nIndex].fIncrease );
							
							if( byOut == 1 && tbl.nAttackKind == 2 )
							{
								fOutput = (int)( fOutput * 1000 ) * 0.001f;
								fOutput *= 100;
								
								int nTemp = (int)fOutput;
								float fTemp = fOutput - nTemp;
								nTemp = (int)( Mathf.Abs(fTemp) * 10 );
								
								strFloat = "." + nTemp;
							}
							
							fOutput = (int)fOutput;
						}
						break;
					default:
						return false;
					}
				}
			}
			break;
		}

		// The output is assembled the same way as in ParsingSkillDesc.
		strDesc = strDesc + strColor + fOutput.ToString() + strFloat + "[-]";
		
		nEnd = strCom.IndexOfAny( ">".ToCharArray() );
		strDesc = strDesc + strCom.Substring( nEnd + 1 );
		
		return true;
	}
}

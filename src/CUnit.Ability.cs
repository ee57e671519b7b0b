/*
 * Computes a unit's combat stats and applies the effects that feed them. Effect sources are summed
 * by ApplyContEffect into the per-effect array aContEffect: passive skills, equipped items with
 * their options, cards and upgrade options, a soul scroll, and active buffs. UpdateAbility resets
 * that array, rebuilds it and then hands it to CUnitInfo.UpdateAbility. Each static Calc_*
 * function derives one stat from the table base, the level, class-weighted ability points and that
 * array, while the Calc_Pure* functions use only the table base and the level. GetEquip_Ability is
 * a separate path that totals one stat straight from the equipment without touching the array. The
 * remaining methods roll hits, recover HP, show damage and exp text, destroy effect objects and
 * pause the unit.
 */
using UnityEngine;
using NETWORK;
using NETWORK.Protocol;

// 캐릭터(유닛, 보스) 관리 컴포넌트
//________________________________________________________________________________________________________________________________
//________________________________________________________________________________________________________________________________

public partial class CUnit
{
	//_____________________________________________________________________________________
	public void ProcApplyItemBuff()
	{
		// Walks every equip slot and sends a self-targeted Immune skill hit for each ImmuneSkill
		// effect it finds on the item's options, its cards' options or its upgrade options, so an
		// item carrying two such effects sends two hits.
		for ( int i=0; i < (int)eEquipSlot.CNT; i++ )
		{
			CItem pItem = Info.equip[i];
			if ( !pItem.IsValid() )
				continue;

			// 아이템 Op
			{
				for ( int j=0; j < Def.ITEM_OPTION_CNT; j++ )
				if ( pItem.m_aOption[j].eEffect == eContEff.ImmuneSkill )
				{
					// The Immune skill row is looked up again for each match; if the table has no
					// such row, nothing is sent for that match.
					CSkillData pSkillData = SkillTbl.GetData( (ushort)eSkill.ForceSkillNum_Immune );
					if ( pSkillData != null )
					{
						// Actor and target are both this unit, and the skill level passed is 1.
						ProcSendActSkillHit( this, this, 0xff, pSkillData, 1 ); // target index 0xff == 이 경우는 무조건 날라오도록
					}
				}			
			}

			// 카드 부착 Op
			{
				for ( int j=0; j < Def.ITEM_CARD_SLOT_CNT; j++ )
				{
					// A card slot with no table row is empty and is skipped.
					if ( pItem.m_aCard[j].m_Tbl == null )
						continue;

					// Card option slots are split by the host item's type. Weapon and Ring items
					// read only slots 0 and 1; every other type reads only slot 2 and up.
					for ( int k=0; k < Def.ITEM_OPTION_CNT; k++ )
					{
						// Normal 아이템이거나 악세서리일 때
						if ( pItem.m_Tbl.itemType == eItemType.Weapon || pItem.m_Tbl.itemType == eItemType.Ring )
						{
							if ( k >= 2 )
								continue;
						}
						// 그외에 경우
						else
						{
							if ( k < 2 )
								continue;
						}

						// This reads the card's own rolled options (m_aOption), not its table
						// effects (m_Tbl.aEffect), which GetEquip_Ability and ApplyEquip read.
						if ( pItem.m_aCard[j].m_aOption[k].eEffect == eContEff.ImmuneSkill )
						{
							CSkillData pSkillData = SkillTbl.GetData( (ushort)eSkill.ForceSkillNum_Immune );
							if ( pSkillData != null )
							{
								ProcSendActSkillHit( this, this, 0xff, pSkillData, 1 ); // target index 0xff == 이 경우는 무조건 날라오도록
							}
						}	
					}

				}
			}

			// 업그레이드 Op
			{
				// Upgrade extra options are scanned the same way as the item's own options, over
				// Def.ITEM_UPGRADE_OPT_SIZE slots.
				for ( int j=0; j < Def.ITEM_UPGRADE_OPT_SIZE; j++ )
				if ( pItem.m_aUpExOption[j].eEffect == eContEff.ImmuneSkill )
				{
					CSkillData pSkillData = SkillTbl.GetData( (ushort)eSkill.ForceSkillNum_Immune );
					if ( pSkillData != null )
					{
						ProcSendActSkillHit( this, this, 0xff, pSkillData, 1 ); // target index 0xff == 이 경우는 무조건 날라오도록
					}
				}		
			}
		}
	}

	//_____________________________________________________________________________________
	public static float GetEquip_Ability( CUnitInfo info, eContEff type )
	{
		// fEquipAdd collects the flat item value of a Weapon or Armor, fEquipRatio collects summed
		// add values, and fEquipBasicMulti collects summed multipliers that are later scaled by
		// the base value.
		float fEquipAdd			= 0.0f;
		float fEquipRatio		= 0.0f;
		float fEquipBasicMulti	= 0.0f;

		for ( int i=0; i < (int)eEquipSlot.CNT; i++ )
		{	
			CItem pItem = info.equip[i];
			if ( !pItem.IsValid() )
				continue;

			//---------------------------------------------------------
			// 1.2. Equip Item
			//---------------------------------------------------------

			// 1) Item
			{
				// 1) 공격력
				if ( pItem.m_Tbl.itemType == eItemType.Weapon && type == eContEff.AD )
				{
					// The flat item value counts toward AD only on Weapon items and toward
					// ADDef only on Armor. Other item types add nothing flat.
					fEquipAdd += pItem.m_Data.nValue;
				}

				// 방어도 도 추가
				else if ( pItem.m_Tbl.itemType == eItemType.Armor && type == eContEff.ADDef )
				{
					fEquipAdd += pItem.m_Data.nValue;
				}

				// 2) 추가 옵션
				for ( int s=0; s < Def.ITEM_OPTION_CNT; s++ )
				{
					CONT_EFFECT tContEff = pItem.m_aOption[s];
					// Entries outside the range None..CNT are empty and are skipped, and only
					// entries whose effect equals the requested type count.
					if ( tContEff.eEffect <= eContEff.None || tContEff.eEffect >= eContEff.CNT )
						continue;
					if ( tContEff.eEffect != type )
						continue;

					fEquipRatio			+= tContEff.fAddValue;
					fEquipBasicMulti	+= tContEff.fMultiValue;
				}
			}

			// 2) Card
			{
				for ( int j=0; j < Def.ITEM_CARD_SLOT_CNT; j++ )
				{
					if ( pItem.m_aCard[j].m_Tbl == null )
						continue;

					// Cards contribute their table effects, eContEffectCard.CNT entries each, with
					// no split by the host item's type.
					for ( int s=0; s < (int)eContEffectCard.CNT; s++ )
					{
						CONT_EFFECT tContEff = pItem.m_aCard[j].m_Tbl.aEffect[s];
						if ( tContEff.eEffect <= eContEff.None || tContEff.eEffect >= eContEff.CNT )
							continue;
						if ( tContEff.eEffect != type )
							continue;

						fEquipRatio			+= tContEff.fAddValue;
						fEquipBasicMulti	+= tContEff.fMultiValue;
					}
				}
			}

			//---------------------------------------------------------
			// 2.2 Up(UpCount) Force
			//---------------------------------------------------------

			// 1) Item
			{
				
				// 1) 공격력 Up Count 증가 (아이템)
				if ( pItem.m_Tbl.itemType == eItemType.Weapon && type == eContEff.AD )
				{
					// The upgrade bonus m_fUpAddValue joins fEquipRatio, so it ends up as a flat
					// amount in the final sum rather than being scaled by the base.
					fEquipRatio += pItem.m_fUpAddValue;
				}
				
				// 방어도 도 추가
				else if ( pItem.m_Tbl.itemType == eItemType.Armor && type == eContEff.ADDef )
				{
					fEquipRatio += pItem.m_fUpAddValue;
				}
				
				// 2) 추가 옵션
				for ( int s=0; s < Def.ITEM_UPGRADE_OPT_SIZE; s++ )
				{
					CONT_EFFECT tContEff = pItem.m_aUpExOption[s];
					if ( tContEff.eEffect <= eContEff.None || tContEff.eEffect >= eContEff.CNT )
						continue;
					if ( tContEff.eEffect != type )
						continue;
					
					fEquipRatio			+= tContEff.fAddValue;
					fEquipBasicMulti	+= tContEff.fMultiValue;
				}
			}

		}

		//---------------------------------------------------------
		// 3. Result
		//---------------------------------------------------------
		
		// 1) Basic Value
		float fResult = 0.0f;
		// Leveled stats take the table value plus the per-level increase times the level. HitRate,
		// DodgeRate and CriticalRate use the table value alone. Any other type leaves fResult at
		// 0, so its result is fEquipAdd + fEquipRatio.
		switch ( type )
		{
		case eContEff.AD :
			fResult = info.tbl.fAD;
			fResult += info.tbl.fADInc * info.data.byLevel;
			break;

		case eContEff.ADDef :
			fResult = info.tbl.fADDef;
			fResult += info.tbl.fADDefInc * info.data.byLevel;
			break;

		case eContEff.AP	:
			fResult = info.tbl.fAP;
			fResult += info.tbl.fAPInc * info.data.byLevel;
			break;

		case eContEff.APReg	:
			fResult = info.tbl.fAPReg;
			fResult += info.tbl.fAPRegInc * info.data.byLevel;
			break;

		case eContEff.AttackSpeed :
			fResult = info.tbl.fAtkSpeed;
			// The attack speed base falls by fAtkSpeedInc for each level instead of rising.
			fResult -= info.tbl.fAtkSpeedInc * info.data.byLevel;

			// 스펙이 설정값 만큼 항시 고정 (공격력 처럼)
			float fNewValue = fResult;

			// Example: with a base of 1000 and a ratio of 0.25 this gives 1000 * (1000 / 1250) =
			// 800, and with a ratio of -0.2 the else branch gives 1000 + 1000 * 0.2 = 1200, so a
			// positive ratio lowers the value and a negative ratio raises it.
			if ( fEquipRatio >= 0.0f )
			{
				fNewValue = fResult * (fResult / ( fResult + fResult * fEquipRatio ));
			}
			else	// 마이너스인 경우
			{
				fNewValue = fResult + fResult * -1.0f * fEquipRatio;
			}
			
			// The value is floored at 500 and truncated to a whole number. This case returns
			// early, so fEquipAdd and fEquipBasicMulti never affect AttackSpeed.
			if ( fNewValue < 500.0f )
				fNewValue = 500.0f;

			return (int)fNewValue;

		case eContEff.Health_Max :
			fResult = info.tbl.fHealth;
			fResult += info.tbl.fHealthInc * info.data.byLevel;
			break;

		case eContEff.HitRate :
			fResult = info.tbl.fHitRate;
			break;

		case eContEff.DodgeRate :
			fResult = info.tbl.fDodgeRate;
			break;

		case eContEff.CriticalRate :
			fResult = info.tbl.fCriticalRate;
			break;
		}

		// fResult * fEquipBasicMulti keeps only the equipment's share of the base; fResult is not
		// added on its own. With no multipliers, the result is the flat item value plus the summed equipment ratio.
		fResult =  fEquipAdd + fEquipRatio + fResult * fEquipBasicMulti;
		// Example: a Weapon with nValue 50 and an AD option with fAddValue 10 and fMultiValue 0.2,
		// on a base of 100, returns 50 + 10 + 100 * 0.2 = 80.
		return fResult;
	}

	//_____________________________________________________________________________________
	public void ApplySoulScrollAbility( CUnitInfo info )
	{
		// Without a unit table or a current stage, no soul scroll effect is applied.
		if ( info.tbl == null )
			return;

		if ( Stage.m_Stage == null )
			return;
		
		CSoulScroll soulScroll = null;
		
		// 1. Enemy
		if ( m_eUnitType == eUnitType.Enemy )
		{
			// An Enemy takes the arena opponent's scroll only in a BattleArena stage; an Enemy in
			// any other stage gets none.
			if ( Stage.m_Stage.tbl.StageType == eStageType.BattleArena )
			{
				soulScroll = BattleArena.m_Enemy.m_SoulScroll;
			}
		}
		// 2. Ally or Boss
		else if ( m_eUnitType == eUnitType.Ally )
		{
			// An Ally takes the first of the user's scrolls whose byType equals the current stage
			// type. Units that are neither Enemy nor Ally get no scroll.
			for ( int i=0; i < User.aSoulScroll.Length; i++ )
			{
				CSoulScroll scroll = User.aSoulScroll[ i ];
				
				// 불일치 ... continue
				if ( scroll.m_Data.byType != (byte)Stage.m_Stage.tbl.StageType )
					continue;
				soulScroll = scroll;
				break;
			}
		}
		
		if ( soulScroll == null )
			return;
		
		// The scroll's UpdateAbility runs first, and then each of its m_aContEffect entries, one
		// per eContEff index, is added at skill level 0.
		soulScroll.UpdateAbility();
		
		for ( int i=0; i < (int)eContEff.CNT; i++ )
		{
			ApplyContEffect( info, 0, soulScroll.m_aContEffect[ i ] );
		}
	}
	
	//_____________________________________________________________________________________
	public static float Calc_Str( CUnitInfo info )
	{
		if ( info.tbl == null )
			return 0.0f;
		
		// 1) Basic Value
		float fBasic = info.tbl.fStr;
		// Example: fStr 20 with fStrInc 2 at level 5 gives 30. Add 5 with multiplier 0.1 at index
		// 71, plus add 3 at index 74, then gives 30 + 5 + 3 + 3 = 41. Index 74 feeds Str, Dex and
		// Int alike.
		fBasic += info.tbl.fStrInc * info.data.byLevel;
		
		//----------------------------------------------------------------------------
		// 2) Basic + 덧셈처리
		//----------------------------------------------------------------------------
		float fPerfect_Basic =
			fBasic 							+ 
			info.aContEffect[ 71].fAddValue + fBasic * info.aContEffect[ 71].fMultiValue +
			info.aContEffect[ 74].fAddValue + fBasic * info.aContEffect[ 74].fMultiValue;		
		
		// A negative total clamps to 0.
		if ( fPerfect_Basic < 0.0f )
			fPerfect_Basic = 0.0f;
		
		return fPerfect_Basic;
	}
	
	//_____________________________________________________________________________________
	public static float Calc_Dex( CUnitInfo info )
	{
		if ( info.tbl == null )
			return 0.0f;
		
		// 1) Basic Value
		float fBasic = info.tbl.fDex;
		// Dex has the same shape as Calc_Str, with index 72 in place of 71.
		fBasic += info.tbl.fDexInc * info.data.byLevel;
		
		//----------------------------------------------------------------------------
		// 2) Basic + 덧셈처리
		//----------------------------------------------------------------------------
		float fPerfect_Basic =
			fBasic 							+ 
			info.aContEffect[ 72].fAddValue + fBasic * info.aContEffect[ 72].fMultiValue +
			info.aContEffect[ 74].fAddValue + fBasic * info.aContEffect[ 74].fMultiValue;		
		
		if ( fPerfect_Basic < 0.0f )
			fPerfect_Basic = 0.0f;
		
		return fPerfect_Basic;
	}
	
	//_____________________________________________________________________________________
	public static float Calc_Int( CUnitInfo info )
	{
		if ( info.tbl == null )
			return 0.0f;
		
		// 1) Basic Value
		float fBasic = info.tbl.fInt;
		// Int has the same shape as Calc_Str, with index 73 in place of 71.
		fBasic += info.tbl.fIntInc * info.data.byLevel;
		
		//----------------------------------------------------------------------------
		// 2) Basic + 덧셈처리
		//----------------------------------------------------------------------------
		float fPerfect_Basic =
			fBasic 							+ 
			info.aContEffect[ 73].fAddValue + fBasic * info.aContEffect[ 73].fMultiValue +
			info.aContEffect[ 74].fAddValue + fBasic * info.aContEffect[ 74].fMultiValue;		
		
		if ( fPerfect_Basic < 0.0f )
			fPerfect_Basic = 0.0f;
		
		return fPerfect_Basic;
	}
	
	//_____________________________________________________________________________________
	public static float Calc_AD( CUnitInfo info )
	{
		if ( info.tbl == null )
			return 0.0f;
		
		// 1) Basic Value
		float fBasic = info.tbl.fAD;
		fBasic += info.tbl.fADInc * info.data.byLevel;
		
		// Ability point 0 adds 3 AD per point for each of the four classes, and point 1 adds 7,
		// 10, 5 or 5 for Defencer, Attacker, Supporter or Mage. A class outside these four gets no
		// points. Example: an Attacker with base 100, aAbility[0] = 10 and aAbility[1] = 20 gets
		// 100 + 30 + 200 = 330.
		switch ( info.tbl.classType )
		{
		case eClassType.Defencer	: fBasic += info.aAbility[ 0 ] * 3;	break;
		case eClassType.Attacker	: fBasic += info.aAbility[ 0 ] * 3;	break;
		case eClassType.Supporter	: fBasic += info.aAbility[ 0 ] * 3;	break;
		case eClassType.Mage		: fBasic += info.aAbility[ 0 ] * 3;	break;
		}
		
		switch ( info.tbl.classType )
		{
		case eClassType.Defencer	: fBasic += info.aAbility[ 1 ] * 7;	break;
		case eClassType.Attacker	: fBasic += info.aAbility[ 1 ] * 10;	break;
		case eClassType.Supporter	: fBasic += info.aAbility[ 1 ] * 5;	break;
		case eClassType.Mage		: fBasic += info.aAbility[ 1 ] * 5;	break;
		}
		

		//----------------------------------------------------------------------------
		// 2) Basic + 덧셈처리
		//----------------------------------------------------------------------------
		float fPerfect_Basic =
			fBasic 												+ 
			info.aContEffect[ (int)eContEff.AD ].fAddValue 		+ fBasic * info.aContEffect[ (int)eContEff.AD ].fMultiValue +
			info.aContEffect[ (int)eContEff.AD_01 ].fAddValue 	+ fBasic * info.aContEffect[ (int)eContEff.AD_01 ].fMultiValue;		
		
		// The multipliers scale fBasic after the ability points have been added, and the result
		// never drops below 1.
		if ( fPerfect_Basic < 1.0f )
			fPerfect_Basic = 1.0f;
		
		return fPerfect_Basic;
	}
	
	//_____________________________________________________________________________________
	public static float Calc_AP( CUnitInfo info )
	{
		if ( info.tbl == null )
			return 0.0f;
		
		// 1) Basic Value
		float fBasic = info.tbl.fAP;
		fBasic += info.tbl.fAPInc * info.data.byLevel;
		
		// Each point of aAbility[2] adds 3, 5, 9 or 10 AP for Defencer, Attacker, Supporter or
		// Mage.
		switch ( info.tbl.classType )
		{
		case eClassType.Defencer	: fBasic += info.aAbility[ 2 ] * 3;	break;
		case eClassType.Attacker	: fBasic += info.aAbility[ 2 ] * 5;	break;
		case eClassType.Supporter	: fBasic += info.aAbility[ 2 ] * 9;	break;
		case eClassType.Mage		: fBasic += info.aAbility[ 2 ] * 10;	break;
		}
		

		//----------------------------------------------------------------------------
		// 2) Basic + 덧셈처리
		//----------------------------------------------------------------------------
		float fPerfect_Basic =
			fBasic 												+ 
			info.aContEffect[ (int)eContEff.AP ].fAddValue 		+ fBasic * info.aContEffect[ (int)eContEff.AP ].fMultiValue +
			info.aContEffect[ (int)eContEff.AD_01 ].fAddValue 	+ fBasic * info.aContEffect[ (int)eContEff.AD_01 ].fMultiValue;		
		
		// AP never drops below 1.
		if ( fPerfect_Basic < 1.0f )
			fPerfect_Basic = 1.0f;
		
		return fPerfect_Basic;
	}
	
	//_____________________________________________________________________________________
	public static float Calc_ADDef( CUnitInfo info )
	{
		if ( info.tbl == null )
			return 0.0f;
		
		// 1) Basic Value
		float fBasic = info.tbl.fADDef;
		fBasic += info.tbl.fADDefInc * info.data.byLevel;
		
		// Each point of aAbility[0] adds 10 ADDef for a Defencer and 5 for the other three
		// classes. Only the ADDef entry of the effect array applies, and the total is floored at
		// 0.
		switch ( info.tbl.classType )
		{
		case eClassType.Defencer	: fBasic += info.aAbility[ 0 ] * 10;	break;
		case eClassType.Attacker	: fBasic += info.aAbility[ 0 ] * 5;	break;
		case eClassType.Supporter	: fBasic += info.aAbility[ 0 ] * 5;	break;
		case eClassType.Mage		: fBasic += info.aAbility[ 0 ] * 5;	break;
		}
		

		//----------------------------------------------------------------------------
		// 2) Basic + 덧셈처리
		//----------------------------------------------------------------------------
		float fPerfect_Basic =
			fBasic 												+ 
			info.aContEffect[ (int)eContEff.ADDef ].fAddValue 	+ fBasic * info.aContEffect[ (int)eContEff.ADDef ].fMultiValue;
		
		if ( fPerfect_Basic < 0.0f )
			fPerfect_Basic = 0.0f;
		
		return fPerfect_Basic;
	}
	
	//_____________________________________________________________________________________
	public static float Calc_APReg( CUnitInfo info )
	{
		if ( info.tbl == null )
			return 0.0f;
		
		// 1) Basic Value
		float fBasic = info.tbl.fAPReg;
		fBasic += info.tbl.fAPRegInc * info.data.byLevel;
		
		// Each point of aAbility[2] adds 10, 5, 6 or 5 APReg for Defencer, Attacker, Supporter or
		// Mage, and the total is floored at 0.
		switch ( info.tbl.classType )
		{
		case eClassType.Defencer	: fBasic += info.aAbility[ 2 ] * 10;	break;
		case eClassType.Attacker	: fBasic += info.aAbility[ 2 ] * 5;	break;
		case eClassType.Supporter	: fBasic += info.aAbility[ 2 ] * 6;	break;
		case eClassType.Mage		: fBasic += info.aAbility[ 2 ] * 5;	break;
		}
		
		//----------------------------------------------------------------------------
		// 2) Basic + 덧셈처리
		//----------------------------------------------------------------------------
		float fPerfect_Basic =
			fBasic 												+ 
			info.aContEffect[ (int)eContEff.APReg ].fAddValue 	+ fBasic * info.aContEffect[ (int)eContEff.APReg ].fMultiValue;
		
		if ( fPerfect_Basic < 0.0f )
			fPerfect_Basic = 0.0f;
		
		return fPerfect_Basic;
	}

	//_____________________________________________________________________________________
	public static float Calc_AttackDist( CUnitInfo info )
	{
		if ( info.tbl == null )
			return 0.0f;
		
		// 1) Basic Value
		float fBasic = info.tbl.fAtkDist;

		//----------------------------------------------------------------------------
		// 2) Basic + 덧셈처리
		//----------------------------------------------------------------------------
		float fPerfect_Basic =
			fBasic 												+ 
			info.aContEffect[ (int)eContEff.AttackDist ].fAddValue 	+ 
			fBasic * info.aContEffect[ (int)eContEff.AttackDist ].fMultiValue;
		
		// Attack distance has no level or class term, and any total at or below 1 becomes 1.
		if ( fPerfect_Basic <= 1.0f )
			fPerfect_Basic = 1.0f;
		
		return fPerfect_Basic;
	}

	//_____________________________________________________________________________________
	public static float Calc_AttackSpeed( CUnitInfo info )
	{
		if ( info.tbl == null )
			return 0.0f;
		
		// 1) Basic Value
		float fBasic = info.tbl.fAtkSpeed;
		// As in GetEquip_Ability, the base falls by the per-level increase.
		fBasic -= info.tbl.fAtkSpeedInc * info.data.byLevel;

		float fAbilityMulti = 0.0f;
		// Only an Attacker gets a class term, 0.001 per aAbility[1] point; the other classes
		// multiply by 0.
		switch ( info.tbl.classType )
		{
		case eClassType.Defencer	: fAbilityMulti = info.aAbility[ 1 ] * 0.0f;		break;
		case eClassType.Attacker	: fAbilityMulti = info.aAbility[ 1 ] * 0.001f;	break;
		case eClassType.Supporter	: fAbilityMulti = info.aAbility[ 1 ] * 0.0f;		break;
		case eClassType.Mage		: fAbilityMulti = info.aAbility[ 1 ] * 0.0f;		break;
		}

		//----------------------------------------------------------------------------
		// 2) Basic + 덧셈처리
		//----------------------------------------------------------------------------

		// 스펙이 설정값 만큼 항시 고정 (공격력 처럼)
		float fNewValue = fBasic;
		
		// The branch is chosen by the effect multiplier alone, and the Attacker term is added in
		// both branches. Example: base 1000, multiplier 0.2 and an Attacker with 100 points gives
		// 1000 * 1000 / 1300 ≈ 769.2; a multiplier of -0.3 with the same points gives 1000 + 1000
		// * 0.2 = 1200.
		if ( info.aContEffect[(int)eContEff.AttackSpeed].fMultiValue >= 0.0f )
		{
			fNewValue = fBasic * (fBasic / ( fBasic + fBasic * ( info.aContEffect[(int)eContEff.AttackSpeed].fMultiValue + fAbilityMulti ) ));
		}
		else	// 마이너스인 경우
		{
			fNewValue = fBasic + fBasic * -1.0f * ( info.aContEffect[(int)eContEff.AttackSpeed].fMultiValue + fAbilityMulti );
		}
		
		// The value is floored at 500 and, unlike the AttackSpeed case of GetEquip_Ability, is
		// returned as an untruncated float.
		if ( fNewValue < 500.0f )
			fNewValue = 500.0f;
		
		return fNewValue;
	}
	
	//_____________________________________________________________________________________
	public static float Calc_Health_Max( CUnitInfo info )
	{
		if ( info.tbl == null )
			return 0.0f;
		
		// 1) Basic Value
		float fBasic = info.tbl.fHealth;
		fBasic += info.tbl.fHealthInc * info.data.byLevel;
		
		// Each point of aAbility[0] adds 60 health for a Defencer and 30 for the other three
		// classes. There is no clamp on the result.
		switch ( info.tbl.classType )
		{
		case eClassType.Defencer	: fBasic += info.aAbility[ 0 ] * 60;	break;
		case eClassType.Attacker	: fBasic += info.aAbility[ 0 ] * 30;	break;
		case eClassType.Supporter	: fBasic += info.aAbility[ 0 ] * 30;	break;
		case eClassType.Mage		: fBasic += info.aAbility[ 0 ] * 30;	break;
		}
		
		//----------------------------------------------------------------------------
		// 2) Basic + 덧셈처리
		//----------------------------------------------------------------------------
		float fPerfect_Basic =
			fBasic 														+ 
			info.aContEffect[ (int)eContEff.Health_Max ].fAddValue 		+ fBasic * info.aContEffect[ (int)eContEff.Health_Max ].fMultiValue;
		
		return fPerfect_Basic;
	}
	
	//_____________________________________________________________________________________
	public static float Calc_HitRate( CUnitInfo info )
	{
		// Hit, dodge and critical rates use the table value alone, with no level term, no ability
		// points and no clamp.
		if ( info.tbl == null )
			return 0.0f;
		
		// 1) Basic Value
		float fBasic = info.tbl.fHitRate;
		
		//----------------------------------------------------------------------------
		// 2) Basic + 덧셈처리
		//----------------------------------------------------------------------------
		float fPerfect_Basic =
			fBasic 												+ 
			info.aContEffect[ (int)eContEff.HitRate ].fAddValue + fBasic * info.aContEffect[ (int)eContEff.HitRate ].fMultiValue;		
		
		return fPerfect_Basic;
	}
	
	//_____________________________________________________________________________________
	public static float Calc_DodgeRate( CUnitInfo info )
	{
		if ( info.tbl == null )
			return 0.0f;
		
		// 1) Basic Value
		float fBasic = info.tbl.fDodgeRate;
		
		//----------------------------------------------------------------------------
		// 2) Basic + 덧셈처리
		//----------------------------------------------------------------------------
		float fPerfect_Basic =
			fBasic 													+ 
			info.aContEffect[ (int)eContEff.DodgeRate ].fAddValue 	+ fBasic * info.aContEffect[ (int)eContEff.DodgeRate ].fMultiValue;		
		
		return fPerfect_Basic;
	}
	
	//_____________________________________________________________________________________
	public static float Calc_CiriticalRate( CUnitInfo info )
	{
		if ( info.tbl == null )
			return 0.0f;
		
		// 1) Basic Value
		float fBasic = info.tbl.fCriticalRate;
		
		//----------------------------------------------------------------------------
		// 2) Basic + 덧셈처리
		//----------------------------------------------------------------------------
		float fPerfect_Basic =
			fBasic 														+ 
			info.aContEffect[ (int)eContEff.CriticalRate ].fAddValue 	+ fBasic * info.aContEffect[ (int)eContEff.CriticalRate ].fMultiValue;		
		
		return fPerfect_Basic;
	}
	
	//_____________________________________________________________________________________
	public static float Calc_Tenacity( CUnitInfo info )
	{
		if ( info.tbl == null )
			return 0.0f;
		
		// 1) Basic Value
		float fBasic = info.tbl.fStrong;
		// Tenacity uses fStrong plus fStrong_Lv per level, with no class term and no clamp.
		fBasic += info.tbl.fStrong_Lv * info.data.byLevel;
		
		//----------------------------------------------------------------------------
		// 2) Basic + 덧셈처리
		//----------------------------------------------------------------------------
		float fPerfect_Basic = 
			fBasic 													+ 
			info.aContEffect[ (int)eContEff.Tenacity ].fAddValue 	+ 
			fBasic * info.aContEffect[ (int)eContEff.Tenacity ].fMultiValue;		
		
		return fPerfect_Basic;
	}
	/// <summary>
	/// Sums weighted unit, skill, equipment and card terms into a single whole-number score. It
	/// returns 0 when info or its table is null.
	/// </summary>
	public static int Calc_Power( CUnitInfo info )
	{
		if( info == null || info.tbl == null )
			return 0;
		
		// Example: grade 2, upgrade 1, level 10, fRare 5, enchant 2 and medal level 3 give 270 +
		// 90 + 38 + 15 + 100 + 6 = 519.
		float fUnit =
			((int)info.tbl.grade + 1) * 90 +
			info.data.byUpgrade * 90 +
			info.data.byLevel * 3.8f +
			info.tbl.fRare * 3 +
			info.data.byEnchant * 50 +
			info.data.wMedalLevel * 2;
		
		float fSkill = 0.0f;		
		// Each valid skill slot adds 1.5 per level, read from aSkillLevel at the same index.
		for ( int i=0; i<(int)eSkillIdx.CNT; ++i )
		{
			if ( !info.aSkill[i].IsValid() )
				continue;
			
			fSkill += info.data.aSkillLevel[i] * 1.5f;
		}
		
		float fEquip = 0.0f;
		for ( int i=0; i<(int)eEquipSlot.CNT; ++i )
		{
			if ( !info.equip[i].IsValid() )
				continue;
			
			// Example: an item of grade 1 with upgrade 5 and fRare 4 adds 40 + 3 + 2 = 45.
			fEquip += (info.equip[i].m_Tbl.nGrade + 1) * 20 + info.equip[i].m_Data.byUpgrade * 0.6f+ info.equip[i].m_Tbl.fRare * 0.5f;
		}
		
		float fCard = 0.0f;
		for ( int i=0; i<(int)eEquipSlot.CNT; ++i )
		{
			if ( !info.equip[i].IsValid() )
				continue;
			
			for ( int j=0; j<Def.ITEM_CARD_SLOT_CNT; ++j )
			{
				if ( !info.equip[i].m_aCard[j].IsValid() )
					continue;
				
				// Each valid card on a valid equipped item adds (grade + 1) * 2 plus half its
				// rarity.
				fCard += (info.equip[i].m_aCard[j].m_Tbl.nGrade+1) * 2.0f + info.equip[i].m_aCard[j].m_Tbl.fRare*0.5f;
				
			}
		}
		
		// Fractions are dropped only once, by truncating the total sum toward zero.
		return (int)(fUnit + fSkill + fEquip + fCard);
		
	}
	
	
	//_____________________________________________________________________________________
	public static float Calc_PureAD( CUnitInfo info )
	{
		// The Calc_Pure* group uses only the table base and the level, with no ability points and
		// no effects. AD and AP are floored at 1, attack speed at 500, and the rest are unclamped.
		if ( info.tbl == null )
			return 0.0f;
		
		// 1) Basic Value
		float fBasic = info.tbl.fAD;
		fBasic += info.tbl.fADInc * info.data.byLevel;
		
		//----------------------------------------------------------------------------
		// 2) Basic + 덧셈처리
		//----------------------------------------------------------------------------
		if ( fBasic < 1.0f )
			fBasic = 1.0f;
		
		return fBasic;
	}
	
	//_____________________________________________________________________________________
	public static float Calc_PureAP( CUnitInfo info )
	{
		if ( info.tbl == null )
			return 0.0f;
		
		// 1) Basic Value
		float fBasic = info.tbl.fAP;
		fBasic += info.tbl.fAPInc * info.data.byLevel;
		
		//----------------------------------------------------------------------------
		// 2) Basic + 덧셈처리
		//----------------------------------------------------------------------------
		if ( fBasic < 1.0f )
			fBasic = 1.0f;
		
		return fBasic;
	}
	
	//_____________________________________________________________________________________
	public static float Calc_PureADDef( CUnitInfo info )
	{
		if ( info.tbl == null )
			return 0.0f;
		
		// 1) Basic Value
		float fBasic = info.tbl.fADDef;
		fBasic += info.tbl.fADDefInc * info.data.byLevel;

		//----------------------------------------------------------------------------
		// 2) Basic + 덧셈처리
		//----------------------------------------------------------------------------

		return fBasic;
	}
	
	//_____________________________________________________________________________________
	public static float Calc_PureAPReg( CUnitInfo info )
	{
		if ( info.tbl == null )
			return 0.0f;
		
		// 1) Basic Value
		float fBasic = info.tbl.fAPReg;
		fBasic += info.tbl.fAPRegInc * info.data.byLevel;
		
		//----------------------------------------------------------------------------
		// 2) Basic + 덧셈처리
		//----------------------------------------------------------------------------
		return fBasic;
	}
	
	//_____________________________________________________________________________________
	public static float Calc_PureAttackSpeed( CUnitInfo info )
	{
		if ( info.tbl == null )
			return 0.0f;
		
		// 1) Basic Value
		float fBasic = info.tbl.fAtkSpeed;
		fBasic -= info.tbl.fAtkSpeedInc * info.data.byLevel;
		
		
		//----------------------------------------------------------------------------
		// 2) Basic + 덧셈처리
		//----------------------------------------------------------------------------
		
		if ( fBasic < 500.0f )
			fBasic = 500.0f;
		
		return fBasic;
	}
	
	//_____________________________________________________________________________________
	public static float Calc_PureHealth_Max( CUnitInfo info )
	{
		if ( info.tbl == null )
			return 0.0f;
		
		// 1) Basic Value
		float fBasic = info.tbl.fHealth;
		fBasic += info.tbl.fHealthInc * info.data.byLevel;
		
		
		//----------------------------------------------------------------------------
		// 2) Basic + 덧셈처리
		//----------------------------------------------------------------------------
		
		return fBasic;
	}
	
	//_____________________________________________________________________________________
	public static float Calc_PureHitRate( CUnitInfo info )
	{
		if ( info.tbl == null )
			return 0.0f;
		
		// 1) Basic Value
		float fBasic = info.tbl.fHitRate;
		
		//----------------------------------------------------------------------------
		// 2) Basic + 덧셈처리
		//----------------------------------------------------------------------------
		
		return fBasic;
	}
	
	//_____________________________________________________________________________________
	public static float Calc_PureDodgeRate( CUnitInfo info )
	{
		if ( info.tbl == null )
			return 0.0f;
		
		// 1) Basic Value
		float fBasic = info.tbl.fDodgeRate;
		
		//----------------------------------------------------------------------------
		// 2) Basic + 덧셈처리
		//----------------------------------------------------------------------------
		
		return fBasic;
	}
	
	//_____________________________________________________________________________________
	public static float Calc_PureCiriticalRate( CUnitInfo info )
	{
		if ( info.tbl == null )
			return 0.0f;
		
		// 1) Basic Value
		float fBasic = info.tbl.fCriticalRate;
		
		//----------------------------------------------------------------------------
		// 2) Basic + 덧셈처리
		//----------------------------------------------------------------------------
		
		return fBasic;
	}
	
	//________________________________________________________________________________________________________________________________
	//________________________________________________________________________________________________________________________________
	public void ClearBuff( bool bClearAbsolute = true )
	{
		// Buffs are cleared first and the head UI is refreshed. UpdateAbility then rebuilds the
		// stats without the removed buffs; without that last call the stats would still include
		// them.
		if ( m_BuffCtrl != null )
			m_BuffCtrl.ClearBuff( bClearAbsolute );

		if ( m_HeadInfo != null )
		{
			m_HeadInfo.UpdateUI_BuffDebuff();
		}

		UpdateAbility();
	}

	//________________________________________________________________________________________________________________________________
	public void Pause( bool bPause )
	{
		// The flag is stored and then passed on to ActCtrl.
		m_bPause = bPause;
		ActCtrl.Pause( m_bPause );
	}

	//________________________________________________________________________________________________________________________________
	public void DestroyCpEffect()
	{		
		// Each effect object is destroyed and then the list is emptied, so no destroyed references
		// remain in it.
		for ( int i = 0; i < m_aCpEffect.Count; i++ )
		{
			if ( m_aCpEffect[ i ] != null && m_aCpEffect[ i ].gameObject != null )
			{
				GameObject.Destroy( m_aCpEffect[ i ].gameObject );
			}
		}

		m_aCpEffect.Clear();
	}

	//________________________________________________________________________________________________________________________________
	public void DestroyCastingEffect()
	{		
		if ( m_CastingEffect != null && m_CastingEffect.gameObject != null )
		{
			GameObject.Destroy( m_CastingEffect.gameObject );
			// The field is cleared after the destroy, so a later call does nothing until a new
			// casting effect is set.
			m_CastingEffect = null;
		}
	}

	//________________________________________________________________________________________________________________________________
	public void BattleRecoverHP( eRecoverType type )
	{
		if ( m_UnitInfo == null )
			return;

		float fRandRate = 0.0f;

		// The recovered share of maximum health is 30% for a Defencer, 10% for an Attacker and 20%
		// for any other class.
		switch ( m_UnitInfo.tbl.classType )
		{
			case eClassType.Defencer :
			{
				fRandRate = 0.3f;		
				break;
			}
			
			case eClassType.Attacker :
			{
				fRandRate = 0.1f;
				break;
			}
			
			default :
			{
				fRandRate = 0.2f;		
				break;
			}
		}

		float fMaxHealth	= m_UnitInfo.aAbility[ (int)eAbility.Health_Max ];
		
		// Example: a Defencer with maximum health 1000 regains (int)(1000 * 0.3) = 300.
		int iRandAdd		= (int)(fMaxHealth * fRandRate);
		m_nCurHealth		+= iRandAdd;

		switch ( type )
		{
			// A Tutorial recovery sets health to full, overriding the class share.
			case eRecoverType.Tutorial	:
			{
				m_nCurHealth	= (int)m_UnitInfo.aAbility[ (int)eAbility.Health_Max ];		
				break;
			}
		}

		// Health is capped at the maximum, truncated to a whole number.
		if ( m_nCurHealth >= (int)fMaxHealth )
			m_nCurHealth = (int)fMaxHealth;		

		// The number shown is iRandAdd, even when the cap or the tutorial path changed the health
		// actually gained.
		ProcDamageFont( eDmgType.Heal, iRandAdd );
	}
	//_____________________________________________________________________________________
	// 두 위치 사이의 거리
	public static float Distance( Vector3 vPos, Vector3 vTarget )
	{
		return Vector3.Distance( vPos, vTarget );
	}

	// 위치와 유닛 사이의 거리
	public static float Distance( Vector3 vPos, CUnit target )
	{
		return Vector3.Distance( vPos, target.Position );
	}

	//_____________________________________________________________________________________
	/// <summary>
	/// Recomputes the unit's effects and stats: the passive skills of its slots, its equipment,
	/// its soul scroll and its buffs are summed into the effect array, then every stat is
	/// recalculated from it. Health is kept within the new maximum.
	/// </summary>
	public void UpdateAbility()
	{
		if ( m_UnitInfo == null || m_UnitInfo.tbl == null )
			return;

		// Every entry is reset first so that sums from a previous pass don't carry over; all the
		// sources below then add into the same entries.
		for ( int i=0; i < m_UnitInfo.aContEffect.Length; i++ )
			m_UnitInfo.aContEffect[ i ].Init();

		// 패시브 스킬
		ApplyPassive( m_UnitInfo, 0, this );

		// 장비
		ApplyEquip( m_UnitInfo );

		// 소울스크롤
		ApplySoulScrollAbility( m_UnitInfo );

		// 버프 (값은 버프를 걸 때 이미 계산됨)
		for ( int i=0; i < m_BuffCtrl.m_BuffList.Count; i++ )
		{
			// Each buff's stored effects are added at skill level 0, so their fIncrease adds
			// nothing.
			CBuff buff = m_BuffCtrl.m_BuffList[ i ];
			for ( int j=0; j < buff.aContEff.Length; j++ )
				ApplyContEffect( m_UnitInfo, 0, buff.aContEff[ j ] );
		}

		// The stat values are computed only after every source has been added, and the health cap
		// below reads Ability after that call.
		CUnitInfo.UpdateAbility( m_UnitInfo );

		if ( m_nCurHealth > (int)Ability[ (int)eAbility.Health_Max ] )
			m_nCurHealth = (int)Ability[ (int)eAbility.Health_Max ];
	}

	//_____________________________________________________________________________________
	/// <summary>
	/// Adds the effects of the passive skills in the unit's slots, each at its skill level raised by
	/// nValue (the unit's rarity where the item tooltip passes it, else 0). Given the battle unit,
	/// its passive slots (m_aPassive) are filled with those skills as well.
	/// </summary>
	public static void ApplyPassive( CUnitInfo info, int nValue, CUnit unit = null )
	{
		for ( int i=0; i < info.aSkill.Length; i++ )
		{
			// Every in-range passive slot is reset for each skill index, valid or not, so a slot
			// whose skill is missing or not passive ends up empty.
			if ( unit != null && i < unit.m_aPassive.Length )
				unit.m_aPassive[ i ].Init();

			if ( !info.aSkill[ i ].IsValid() || info.aSkill[ i ].tbl.type != eSkillType.Passive )
				continue;

			// Example: skill level 3 with nValue 2 gives level 5, and an effect with fIncrease 4
			// then adds 20 on top of its fAddValue.
			int nSkillLv = info.GetSkillLevel( i ) + nValue;
			for ( int j=0; j < SkillTbl.CONT_EFFECT_CNT; j++ )
			{
				ApplyContEffect( info, nSkillLv, info.aSkill[ i ].tbl.aContEffect[ j ] );
				if ( unit != null && i < unit.m_aPassive.Length )
					unit.m_aPassive[ i ].aContEff[ j ] = info.aSkill[ i ].tbl.aContEffect[ j ];
			}
			if ( unit != null && i < unit.m_aPassive.Length )
				unit.m_aPassive[ i ].tbl = info.aSkill[ i ].tbl;
		}
	}

	//_____________________________________________________________________________________
	// The medal grade (GradeData: the exp and icon of each level) and the transcendence (the
	// higher level cap of CUnitInfo.GetMaxLevel) have no effect rows of their own: nothing to add.
	public static void ApplyMedal( CUnitInfo info, int nValue = 0 )
	{
	}

	/// <summary>
	/// Adds the effects of the unit's enchant material (its ItemData row, strEnchantMaterial)
	/// once for each enchant level, nValue levels more.
	/// </summary>
	public static void ApplyEnchant( CUnitInfo info, int nValue = 0 )
	{
		// Example: enchant 3 with nValue 1 gives 4, so a material effect with fAddValue 10 and
		// fMultiValue 0.05 adds 40 and 0.2. A level of 0 or below, or a missing material row, adds
		// nothing.
		int nEnchant = info.data.byEnchant + nValue;
		CItemData material = info.tbl == null ? null : ItemTbl.GetData( info.tbl.strEnchantMaterial );
		if ( material == null || nEnchant <= 0 )
			return;

		for ( int i=0; i < material.aEffect.Length; i++ )
		{
			CONT_EFFECT eff = material.aEffect[ i ];
			eff.fAddValue	*= nEnchant;
			eff.fMultiValue	*= nEnchant;
			ApplyContEffect( info, 0, eff );
		}
	}

	public static void ApplyTranscendence( CUnitInfo info, int nValue = 0 )
	{
	}

	/// <summary>
	/// Adds the effect (EffData) of each of the unit's chains (ChainData, strChainCode) whose
	/// heroes the user all owns (User.CheckChainUnit), as the unit profile shows them active.
	/// </summary>
	public static void ApplyChain( CUnitInfo info )
	{
		if ( info.tbl == null )
			return;

		// Each chain code is looked up in ChainTbl, and codes with no row are skipped.
		for ( int i=0; i < info.tbl.strChainCode.Length; i++ )
		{
			CChainData chain = ChainTbl.GetData( info.tbl.strChainCode[ i ] );
			if ( chain == null )
				continue;

			bool bActive = true;
			for ( int j=0; j < chain.HeroCode.Length; j++ )
			{
				// Empty hero codes and "-1" entries are not checked, so a chain whose every entry
				// is empty or "-1" counts as active.
				if ( !string.IsNullOrEmpty( chain.HeroCode[ j ] ) && chain.HeroCode[ j ] != "-1" && !User.CheckChainUnit( chain.HeroCode[ j ] ) )
					bActive = false;
			}
			if ( bActive )
				ApplyContEffect( info, 0, chain.EffData );
		}
	}

	//_____________________________________________________________________________________
	/// <summary>
	/// Adds one effect to the unit's effect array: it becomes active, its add and multiply values
	/// build up (the add value grows by fIncrease per skill level), and fFunc and strFunction are
	/// taken from the last source. Empty slots (None, CNT) are skipped.
	/// </summary>
	public static void ApplyContEffect( CUnitInfo info, int nSkillLv, CONT_EFFECT contEffect )
	{
		// An effect outside the range None..CNT has no slot in the array and is ignored.
		if ( contEffect.eEffect <= eContEff.None || contEffect.eEffect >= eContEff.CNT )
			return;

		int nIdx = (int)contEffect.eEffect;
		info.aContEffect[ nIdx ].bActive		= true;
		info.aContEffect[ nIdx ].eEffect		= contEffect.eEffect;
		// Example: starting from a reset entry, a source with fAddValue 5 and fIncrease 2 at level
		// 3 adds 11, and a second source with fAddValue 4 brings the entry to 15.
		info.aContEffect[ nIdx ].fAddValue		+= contEffect.fAddValue + contEffect.fIncrease * nSkillLv;
		info.aContEffect[ nIdx ].fMultiValue	+= contEffect.fMultiValue;
		info.aContEffect[ nIdx ].fFunc			= contEffect.fFunc;
		info.aContEffect[ nIdx ].strFunction	= contEffect.strFunction;
	}

	//_____________________________________________________________________________________
	/// <summary>
	/// Adds what the equipped items give: a weapon's value (and its upgrade percent) to AD, an
	/// armor's to ADDef, then every option, card effect and upgrade option.
	/// </summary>
	public static void ApplyEquip( CUnitInfo info )
	{
		for ( int i=0; i < (int)eEquipSlot.CNT; i++ )
		{
			CItem pItem = info.equip[ i ];
			if ( !pItem.IsValid() )
				continue;

			// For item types other than Weapon and Armor, eEffect keeps whatever Init sets, and
			// ApplyContEffect adds the entry only if that value lies inside None..CNT.
			CONT_EFFECT tValue = new CONT_EFFECT();
			tValue.Init();
			if ( pItem.m_Tbl.itemType == eItemType.Weapon )
				tValue.eEffect = eContEff.AD;
			else if ( pItem.m_Tbl.itemType == eItemType.Armor )
				tValue.eEffect = eContEff.ADDef;
			tValue.fAddValue	= pItem.m_Data.nValue;
			// Here the upgrade value goes into the multiplier, whereas GetEquip_Ability adds it to
			// the ratio.
			tValue.fMultiValue	= pItem.m_fUpAddValue;
			ApplyContEffect( info, 0, tValue );

			for ( int s=0; s < Def.ITEM_OPTION_CNT; s++ )
				ApplyContEffect( info, 0, pItem.m_aOption[ s ] );

			// Cards contribute their table effects. Options, card effects and upgrade options all
			// pass through ApplyContEffect's range check, so empty entries cost nothing.
			for ( int j=0; j < Def.ITEM_CARD_SLOT_CNT; j++ )
			{
				if ( pItem.m_aCard[ j ].m_Tbl == null )
					continue;
				for ( int s=0; s < (int)eContEffectCard.CNT; s++ )
					ApplyContEffect( info, 0, pItem.m_aCard[ j ].m_Tbl.aEffect[ s ] );
			}

			for ( int s=0; s < Def.ITEM_UPGRADE_OPT_SIZE; s++ )
				ApplyContEffect( info, 0, pItem.m_aUpExOption[ s ] );
		}
	}

	//_____________________________________________________________________________________
	/// <summary>
	/// Takes out of a buff the effects the unit is immune to: stun, silence, blind and change of
	/// shape each by their own immunity, and all of a debuff under ImmuneDebuff. A buff left with
	/// no effect is then refused by AddBuff.
	/// </summary>
	public static void ApplyConEffImmune( CUnitInfo info, CBuff buff )
	{
		if ( info == null || buff == null )
			return;

		// A buff counts as a debuff only when it has a table whose buffType is Debuff.
		bool bDebuff = buff.tbl != null && buff.tbl.buffType == eBuffType.Debuff;
		for ( int i=0; i < buff.aContEff.Length; i++ )
		{
			eContEff eff = buff.aContEff[ i ].eEffect;
			if ( ( bDebuff && info.aContEffect[ (int)eContEff.ImmuneDebuff ].IsActive() ) ||
				( eff == eContEff.Stun && info.aContEffect[ (int)eContEff.ImmuneStun ].IsActive() ) ||
				( eff == eContEff.Slience && info.aContEffect[ (int)eContEff.ImmuneSlience ].IsActive() ) ||
				( eff == eContEff.Blind && info.aContEffect[ (int)eContEff.ImmuneBlind ].IsActive() ) ||
				( eff == eContEff.ChangeShape && info.aContEffect[ (int)eContEff.ImmuneChangeShape ].IsActive() ) )
			{
				// Init clears the entry in place instead of removing it, so the effect array keeps
				// its length.
				buff.aContEff[ i ].Init();
			}
		}
	}

	//_____________________________________________________________________________________
	/// <summary>
	/// 명중 판정: the target's dodge rate less the actor's hit rate is its chance (per 1000) to
	/// evade. False means the hit misses.
	/// </summary>
	public static bool CalcHit( CUnit actor, CUnit target )
	{
		if ( actor == null || target == null || actor.Ability == null || target.Ability == null )
			return true;

		// Example: dodge 150 against hit 50 gives an evade of 100, and a roll from 1 to 1000 must
		// exceed it, a 90% chance to hit. An evade of 0 or less always hits, and 1000 or more
		// always misses.
		float fEvade = target.Ability[ (int)eAbility.DodgeRate ] - actor.Ability[ (int)eAbility.HitRate ];
		int nRandVal = UnityEngine.Random.Range( 1, 1001 );
		return nRandVal > fEvade;
	}

	//_____________________________________________________________________________________
	// 타격 결과의 데미지 폰트
	public void ProcDamageFont( CActResult actResult )
	{
		// Heal results with a positive nHeal are skipped here; every other result shows nDmg, with
		// bCri and the skill table.
		eDmgType dt = (eDmgType)actResult.DmgInfo.byDmgType;
		if ( dt == eDmgType.Heal && actResult.DmgInfo.nHeal > 0 )
			return;		// 힐은 따로 표시

		ProcDamageFont( dt, actResult.DmgInfo.nDmg, actResult.DmgInfo.bCri, actResult.skillTbl );
	}

	// 데미지 폰트
	public void ProcDamageFont( eDmgType dt, int nValue, byte byCri = 0, CSkillData skillTbl = null, float fScale = 1.0f )
	{
		// No font is shown while the unit has no action controller.
		if ( m_ActCtrl == null )
			return;

		CpUI_DamageFont.Show( dt, this, nValue, byCri, skillTbl, gameObject );
		// Any scale other than 1 multiplies the current local scale of CpUI_DamageFont.m_This
		// after Show.
		if ( fScale != 1.0f && CpUI_DamageFont.m_This != null )
			CpUI_DamageFont.m_This.transform.localScale *= fScale;
	}

	// 경험치 획득 표시
	public void ProcExpFont( int nExp, bool bLvUp )
	{
		if ( m_HeadInfo == null )
			return;

		// The text is "EXP +" followed by the amount, with 1.0f passed to ProcMent.
		m_HeadInfo.ProcMent( string.Format( "EXP +{0}", nExp ), 1.0f );
	}
}

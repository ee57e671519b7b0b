/*
 * Holds one unit's client state: the server UNIT_DATA record, equipped items, computed abilities,
 * ongoing effects, skills and the unit's table row. UpdateData fills data and tbl from a server
 * record and resolves skill rows, and UpdateEquipData then fills equipment and attaches cards to
 * items by serial. Level helpers read tbl, so they need a unit for which IsValid is true.
 * UnitLevelUp raises the level while experience covers the next table row, and the CheckLvMax and
 * GetMaxLevel pairs apply per-grade caps, with non-pet Legend units gaining two levels per
 * upgrade.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class CUnitInfo {
	public NETWORK.Protocol.UNIT_DATA data;
	public CItem[] equip;
	public float[] aAbility;									// 능력치 배열
	public CONT_EFFECT[] aContEffect;							// 지속효과 배열
	public SKILL[] aSkill;										// 소유 스킬 배열 ( 최대 7장 )
	public eAttribute attribute;								// 속성
	public CUnitData tbl;										// 유닛 테이블!

	public CUnitInfo() {
		data = new NETWORK.Protocol.UNIT_DATA(true);
		// Each slot gets a CItem here because Init calls Init on the existing items rather than
		// creating them.
		equip = new CItem[(int)eEquipSlot.CNT]; for(int i=0;i<(int)eEquipSlot.CNT;i++) {
			equip[i] = new CItem();
			equip[i].Init();
		}
		aAbility = new float[(int)eAbility.CNT]; 
		aContEffect = new CONT_EFFECT[(int)eContEff.CNT];
		aSkill = new SKILL[(int)eSkillIdx.CNT]; 
		// Init runs only after every array exists, since it resets each element in place.
		Init();
	}

	public void Copy( CUnitInfo unitInfo ) {
		if( unitInfo == null )
			return;

		data.Copy( unitInfo.data );
		for( int i = 0; i < unitInfo.equip.Length; i++ )
			equip[i].Copy( unitInfo.equip[i] );
		// CopyTo needs each destination array to be at least as long as the source.
		unitInfo.aAbility.CopyTo( aAbility, 0 );
		unitInfo.aContEffect.CopyTo( aContEffect, 0 );
		unitInfo.aSkill.CopyTo( aSkill, 0 );
		attribute = unitInfo.attribute;
		tbl = unitInfo.tbl;
	}

	public void Init() {
		// The key named by the current serial is deleted before data is replaced; done afterward,
		// it would use the fresh record's serial.
		DB.Delete_NewKey( data.Serial.ToString() );
		data = new NETWORK.Protocol.UNIT_DATA(true);
		for(int i = 0; i < (int)eEquipSlot.CNT; i++) {
			equip[i].Init();
		}
		for(int i = 0; i < (int)eAbility.CNT; i++) {
			aAbility[i] = 0.0f;
		}
		for(int i = 0; i < (int)eContEff.CNT; i++) {
			aContEffect[i].Init();
		}
		for(int i = 0; i < (int)eSkillIdx.CNT; i++) {
			aSkill[i].Init();
		}
		attribute = eAttribute.CNT;
		tbl = null;
	}

	public bool IsValid() {
		if(tbl == null)
			return false;
		return true;
	}


	public void SetLevel( int nLv )
	{
		if(IsValid() == false)
			return;

		// A level with no table row, or a unit without tbl, leaves level and experience unchanged.
		CUnitExpData expData = UnitExpTbl.GetData(nLv);
		if(expData == null)
			return;

		// Experience becomes the total needed for nLv at this unit's grade, the least that level
		// requires.
		data.nExp = expData.aNeedTotalExp[(int)tbl.grade];
		data.byLevel = (byte)nLv;
	}

	public static bool UnitLevelUp( CUnitInfo info ) {
		byte byBeforeLv = info.data.byLevel;

		// This loop takes at most 70 steps and needs tbl to be set. It stops when the next level
		// has no row, the grade is out of range, experience falls short, or the cap is already
		// reached.
		for( uint i = 0; i < 70; i++ ) {
			CUnitExpData tblExpData = UnitExpTbl.GetData( (info.data.byLevel + 1) );
			if( tblExpData == null )
				break;
			if( (int)info.tbl.grade < 0 || (int)info.tbl.grade >= (int)eGrade.CNT )
				break;
			if( tblExpData.aNeedTotalExp[(int)info.tbl.grade] > info.data.nExp )
				break;
			if( CheckLvMax(info) == true )
				break;
			info.data.byLevel += 1;
		}
		// True only if at least one level was gained. Example: a Normal unit at 19 with experience
		// for 21 rises to 20, then stops because CheckLvMax reports the cap of 20.
		return ( byBeforeLv != info.data.byLevel );
	}

	public bool UpdateData( NETWORK.Protocol.UNIT_DATA unitData, bool bIgnoreTbl = false )
	{
		CUnitData tblUnit = UnitTbl.GetData( unitData.wIdx );
		// With bIgnoreTbl the record is accepted without a table row; tbl then becomes null and
		// the skill rows keep their previous values.
		if(bIgnoreTbl == false && tblUnit == null)
			return false;


		tbl = tblUnit;
		data.Copy( unitData );
		if(tbl != null) {
			for( int i=0 ; i<(int)eSkillIdx.CNT ; ++i ) {
				// Each skill slot takes its row from the unit table's skill list in slot order.
				aSkill[i].tbl = SkillTbl.GetData( tbl.aSkill[i] );
			}
			// Pets with an extra skill replace the table's EX slot with the server-given skill and
			// its level.
			if( tbl.unitDataType == eUnitDataType.Pet && unitData.nExSkill > 0 ) {
				aSkill[(int)eSkill.EX].tbl = SkillTbl.GetData( (ushort)unitData.nExSkill );
				data.aSkillLevel[(int)eSkill.EX] = unitData.byExSkillLevel;
			}			
		}
		return true;
	}

	public bool UpdateEquipData( NETWORK.Protocol.UNIT_ITEM_DATA UnitItemData ) {
		UpdateItemData( UnitItemData );
		// UpdateCardData reads the serials written into equip, so items must be updated first.
		UpdateCardData( UnitItemData );
		return true;
	}

	public bool UpdateItemData( NETWORK.Protocol.UNIT_ITEM_DATA UnitItemData ) {
		for( int i = 0; i < (int)eEquipSlot.CNT; ++i ) {
			// Slots with no item index, or whose index has no table row, are skipped and keep
			// whatever they held before.
			if( UnitItemData.ItemData[i].wIdx == 0 )
				continue;
			CItemData tblData = ItemTbl.GetData( UnitItemData.ItemData[i].wIdx );
			if( tblData == null ) 
				continue;

			equip[i].Init();
			equip[i].UpdateItem( UnitItemData.ItemData[i], tblData );
		}
		return true;
	}

	public bool UpdateCardData( NETWORK.Protocol.UNIT_ITEM_DATA UnitItemData ) {
		for( int i = 0; i < (int)eEquipSlot.CNT; ++i ) {
			// Empty slots and empty sockets (serial 0) are skipped.
			if( equip[i].m_Data.Serial == 0 )
				continue;

			for( int n = 0; n < Def.ITEM_CARD_SLOT_CNT; ++n ) {
				if( equip[i].m_Data.CardSerial[n] == 0 )
					continue;
				// Each socket is matched against every card entry by serial; a socket whose serial
				// matches nothing keeps its previous card.
				for( int m = 0; m < UnitItemData.CardData.Length; ++m ) {
					if( UnitItemData.CardData[m].Serial == 0 )
						continue;

					if( equip[i].m_Data.CardSerial[n] == UnitItemData.CardData[m].Serial ) {
						CItemData tblData = ItemTbl.GetData( UnitItemData.CardData[m].wIdx );
						if( tblData != null ) {
							equip[i].m_aCard[n].Init();
							equip[i].m_aCard[n].m_Data.Copy( UnitItemData.CardData[m] );
							equip[i].m_aCard[n].m_Tbl = tblData;
							// UpdateItem is re-run with the item's own data and row after each
							// card is attached.
							equip[i].UpdateItem( equip[i].m_Data, equip[i].m_Tbl );
						}
					}
				}
			}
		}
		return true;
	}

	public static bool CheckLvMax( CUnitInfo info ) {
		// Pets are checked against the cap without upgrades; other units pass byUpgrade.
		if( info.tbl.unitDataType == eUnitDataType.Pet )
			return CheckLvMax( info.tbl.grade, (int)info.data.byLevel );
		else
			return CheckLvMax( info.tbl.grade, (int)info.data.byLevel, info.data.byUpgrade );
	}

	public static bool CheckLvMax( eGrade grade, int nLevel, byte byUpgrade ) {
		switch( grade ) {
		case eGrade.Normal:		return (nLevel >= 20);
		case eGrade.Magic:		return (nLevel >= 30);
		case eGrade.Rare:		return (nLevel >= 40);
		case eGrade.Master:		return (nLevel >= 50);
		case eGrade.Unique:		return (nLevel >= 60);
		// Example: Legend with byUpgrade 3 caps at 70 + 3 * 2 = 76.
		case eGrade.Legend:		return (nLevel >= 70 + byUpgrade * 2);
		// Grades outside the six listed never count as capped.
		default:				return false;
		}
	}

	public static bool CheckLvMax( eGrade grade, int nLevel ) {
		switch( grade ) {
		case eGrade.Normal:		return (nLevel >= 20);
		case eGrade.Magic:		return (nLevel >= 30);
		case eGrade.Rare:		return (nLevel >= 40);
		case eGrade.Master:		return (nLevel >= 50);
		case eGrade.Unique:		return (nLevel >= 60);
		case eGrade.Legend:		return (nLevel >= 70);
		default:				return false;
		}
	}

	/// <summary>
	/// Pets ignore byUpgrade here, as in CheckLvMax.
	/// </summary>
	public static int GetMaxLevel( CUnitInfo info ) {
		if( info.tbl.unitDataType == eUnitDataType.Pet )
			return GetMaxLevel( info.tbl.grade );
		else
			return GetMaxLevel( info.tbl.grade, info.data.byUpgrade );
	}

	public static int GetMaxLevel( eGrade grade ) {
		switch( grade ) {
		case eGrade.Normal:		return 20;
		case eGrade.Magic:		return 30;
		case eGrade.Rare:		return 40;
		case eGrade.Master:		return 50;
		case eGrade.Unique:		return 60;
		case eGrade.Legend:		return 70;
		// Grades outside the six listed report 20.
		default:				return 20;
		}
	}

	public static int GetMaxLevel( eGrade grade, byte byUpgrade ) {
		switch( grade ) {
		case eGrade.Normal:		return 20;
		case eGrade.Magic:		return 30;
		case eGrade.Rare:		return 40;
		case eGrade.Master:		return 50;
		case eGrade.Unique:		return 60;
		case eGrade.Legend:		return 70 + byUpgrade * 2;
		default:				return 20;
		}
	}

	/// <summary>
	/// Returns a bracketed hex color tag for the grade; unknown grades get an empty string.
	/// </summary>
	public static string GetUnitColorCodeByGrade( eGrade grade ) {
		switch( grade ) {
		case eGrade.Normal:		return "[D5D5D5]";
		case eGrade.Magic:		return "[74D36D]";
		case eGrade.Rare:		return "[5CD1E5]";
		case eGrade.Master:		return "[E5D85C]";
		case eGrade.Unique:		return "[B677FF]";
		case eGrade.Legend:		return "[CC723D]";
		default:				return string.Empty;
		}
	}

	public int GetSkillLevel( int nSkillIdx ) {
		// Indices outside the skill slots give 0.
		if( nSkillIdx < 0 || nSkillIdx >= (int)eSkillIdx.CNT )
			return 0;

		// 정상적인 스킬이 아니라면, 0을 리턴
		if( !aSkill[nSkillIdx].IsValid() )
			return 0;

		// Bonuses stack on the stored level. Example: base 3 on an active skill with active bonus
		// 2.0 and all-skill bonus 1.0 gives 6.
		int nLevel = data.aSkillLevel[nSkillIdx];

		// 일반 스킬류 레벨 보정
		if( aContEffect[(int)eContEff.AddSkillLv_Active].bActive && aSkill[nSkillIdx].tbl.type == eSkillType.Active ) {
			// The int cast drops any fraction, so a bonus of 1.9 adds 1.
			nLevel += (int)aContEffect[(int)eContEff.AddSkillLv_Active].fAddValue;
		}
		// 패시브 스킬류 레벨 보정
		if( aContEffect[(int)eContEff.AddSkillLv_Passive].bActive && aSkill[nSkillIdx].tbl.type == eSkillType.Passive ) {
			nLevel += (int)aContEffect[(int)eContEff.AddSkillLv_Passive].fAddValue;
		}
		// 모든 스킬 레벨 보정		
		if( aContEffect[(int)eContEff.AddSkillLv_All].bActive ) {
			nLevel += (int)aContEffect[(int)eContEff.AddSkillLv_All].fAddValue;
		}
		return nLevel;
	}

	public static void UpdateAbility( CUnitInfo unitInfo )
	{
		if(unitInfo == null) {
			return;
		}

		// Only these fourteen ability entries are recomputed; any other aAbility slot keeps its
		// value.
		unitInfo.aAbility[(int)eAbility.Str]				= CUnit.Calc_Str(unitInfo);
		unitInfo.aAbility[(int)eAbility.Dex]				= CUnit.Calc_Dex(unitInfo);
		unitInfo.aAbility[(int)eAbility.Int]				= CUnit.Calc_Int(unitInfo);
		unitInfo.aAbility[(int)eAbility.AD]					= CUnit.Calc_AD(unitInfo);
		unitInfo.aAbility[(int)eAbility.AP]					= CUnit.Calc_AP(unitInfo);
		unitInfo.aAbility[(int)eAbility.ADDef]				= CUnit.Calc_ADDef(unitInfo);
		unitInfo.aAbility[(int)eAbility.APReg]				= CUnit.Calc_APReg(unitInfo);
		unitInfo.aAbility[(int)eAbility.AttackDist]			= CUnit.Calc_AttackDist(unitInfo);
		unitInfo.aAbility[(int)eAbility.AttackSpeed]		= CUnit.Calc_AttackSpeed(unitInfo);
		unitInfo.aAbility[(int)eAbility.Health_Max]			= CUnit.Calc_Health_Max(unitInfo);
		unitInfo.aAbility[(int)eAbility.HitRate]			= CUnit.Calc_HitRate(unitInfo);
		unitInfo.aAbility[(int)eAbility.DodgeRate]			= CUnit.Calc_DodgeRate(unitInfo);
		unitInfo.aAbility[(int)eAbility.CriticalRate]		= CUnit.Calc_CiriticalRate(unitInfo);
		unitInfo.aAbility[(int)eAbility.Tenacity]			= CUnit.Calc_Tenacity(unitInfo);
	}

	public static bool CanEquip( CUnitData unitTbl, CItemData itemTbl ) {
		if( unitTbl == null || itemTbl == null )
			return false;

		// Only weapons, armor, necklaces and rings can be equipped.
		if( itemTbl.itemType != eItemType.Weapon && itemTbl.itemType != eItemType.Armor && itemTbl.itemType != eItemType.Necklace && itemTbl.itemType != eItemType.Ring )
			return false;

		// An equip class of -1 lets any class equip the item; otherwise the item's class must
		// equal the unit's.
		if( itemTbl.eEquipType == (eClassType)(-1) )
			return true;
		if( itemTbl.eEquipType == unitTbl.classType )
			return true;

		return false;
	}
}

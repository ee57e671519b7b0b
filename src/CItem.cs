/*
 * Builds and keeps a client-side item: the raw ITEM_DATA received from the network, the effect
 * entries derived from it, and references to its table rows. UpdateItem turns server data into
 * that derived state. It copies the data, looks up the set-item row from the item row's
 * SetItemCode, and converts each of the four raw options into a CONT_EFFECT through
 * ConvertOptionEffToContEff. It then applies the upgrade table for levels 1 to 15 and refreshes
 * valid cards. Init, Copy and Swarp reset this state or move it between instances, and
 * CalcResetOptionCost is a separate cost formula that reads no instance state.
 */
using System.Xml.Serialization;


/// <summary>
/// 아이템
/// </summary>
public class CItem
{
	#region MemberVariable
	public NETWORK.Protocol.ITEM_DATA	m_Data;				// 아이템 기본 데이터
	/// <summary>
	/// Always four entries, built in the constructor. Init and UpdateItem both loop over exactly
	/// four, and entry i is filled from aOptionType[i] and aOptionValue[i].
	/// </summary>
	public CONT_EFFECT[]				m_aOption;			// 옵션 정보 (NETWORK.Protocol.ITEM_DATA 옵션 배열과 동일 배열)
	/// <summary>
	/// Two slots. UpdateItem calls UpdateCard only on slots whose own IsValid returns true.
	/// </summary>
	public CCard[]						m_aCard;			// 카드슬롯 카드 정보
	/// <summary>
	/// Taken from the upgrade row's aPlus table by UpdateItem. It stays 0 when there is no item
	/// row, no upgrade row, or the upgrade level is outside 1 to 15.
	/// </summary>
	public float						m_fUpAddValue;		// 강화 +%,
	/// <summary>
	/// Three entries, filled by UpdateItem only for upgrade levels 1 to 15. An entry whose raw type
	/// is 255 stays cleared.
	/// </summary>
	public CONT_EFFECT[]				m_aUpExOption;		// 강화 추가옵션 정보 (+ 일때 정보 변환)
	// 원본 테이블 참조
	public CItemData					m_Tbl;				// 아이템 테이블
	/// <summary>
	/// Set by UpdateItem through SetItemTbl.GetData, and only when an item row is present.
	/// </summary>
	public SetItemData					m_SetTbl;			// 세트아이템 테이블
	#endregion

	#region Constructor
	/// <summary>
	/// Allocates every option, card and upgrade-option element up front, so Init, Copy and
	/// UpdateItem can call methods on them without null checks.
	/// </summary>
	public CItem()
	{
		m_Data					= new NETWORK.Protocol.ITEM_DATA(true);
		m_aOption				= new CONT_EFFECT[4];
		m_aOption[0]			= new CONT_EFFECT();
		m_aOption[1]			= new CONT_EFFECT();
		m_aOption[2]			= new CONT_EFFECT();
		m_aOption[3]			= new CONT_EFFECT();
		m_aCard					= new CCard[2];
		m_aCard[0]				= new CCard();
		m_aCard[1]				= new CCard();
		m_fUpAddValue			= 0;
		m_aUpExOption			= new CONT_EFFECT[3];
		m_aUpExOption[0]		= new CONT_EFFECT();
		m_aUpExOption[1]		= new CONT_EFFECT();
		m_aUpExOption[2]		= new CONT_EFFECT();
		m_Tbl					= null;
		m_SetTbl				= null;
	}
	#endregion

	#region Method - Init
	/// <summary>
	/// Returns the item to the constructor's empty state. It reuses the existing option, card and
	/// upgrade-option objects through their own Init rather than allocating new ones.
	/// </summary>
	public void Init()
	{
		// Must run before m_Data is replaced on the next line, because the key is built from the
		// current serial. Moving it after would use the serial of the fresh, empty data.
		DB.Delete_NewKey(m_Data.Serial.ToString());

		m_Data					= new NETWORK.Protocol.ITEM_DATA(true);
		for (int i=0; i<4; ++i)	m_aOption[i].Init();
		for (int i=0; i<2; ++i) m_aCard[i].Init();
		m_fUpAddValue			= 0;
		for (int i=0; i<3; ++i) m_aUpExOption[i].Init();
		m_Tbl					= null;
		m_SetTbl				= null;
	}
	#endregion

	#region Method - IsValid
	/// <summary>
	/// Validity depends only on whether an item table row is attached. The serial and data are not
	/// checked, so data received with a null row counts as invalid.
	/// </summary>
	public bool IsValid()
	{
		if (m_Tbl == null)	return	false;

		return	true;
	}
	#endregion

	#region Method - Copy
	/// <summary>
	/// A null source leaves this item unchanged. m_Data and the cards go through their own Copy
	/// methods, while option entries, upgrade entries and table rows are assigned element by
	/// element. Unlike Init, it does not touch the DB key.
	/// </summary>
	public void Copy(CItem item)
	{
		if (item == null)	return;

		m_Data					.Copy(item.m_Data);
		m_aOption[0]			 = item.m_aOption[0];
		m_aOption[1]			 = item.m_aOption[1];
		m_aOption[2]			 = item.m_aOption[2];
		m_aOption[3]			 = item.m_aOption[3];
		m_aCard[0]				.Copy(item.m_aCard[0]);
		m_aCard[1]				.Copy(item.m_aCard[1]);
		m_fUpAddValue			 = item.m_fUpAddValue;
		m_aUpExOption[0]		 = item.m_aUpExOption[0];
		m_aUpExOption[1]		 = item.m_aUpExOption[1];
		m_aUpExOption[2]		 = item.m_aUpExOption[2];
		m_Tbl					 = item.m_Tbl;
		m_SetTbl				 = item.m_SetTbl;
	}
	#endregion

	#region Method - Swarp
	/// <summary>
	/// Exchanges the full contents of two items through a temporary CItem. This item's state is
	/// saved first, because copying the other item in would overwrite it. Returns false only for a
	/// null argument.
	/// </summary>
	public bool Swarp(CItem item)
	{
		if (item == null)	return	false;

		CItem					 Temp = new CItem();

		Temp					.Copy(this);
		Copy(item);
		item					.Copy(Temp);
		return	true;
	}
	#endregion

	#region Method - UpdateItem
	/// <summary>
	/// Rebuilds all derived state from server data and a table row. Options are converted even when
	/// tbl is null, but the set-item and upgrade steps need a row. Cards are refreshed last, after
	/// options and upgrade values are in place.
	/// </summary>
	public void UpdateItem(NETWORK.Protocol.ITEM_DATA data, CItemData tbl)
	{
		m_Data					.Copy(data);
		m_Tbl					 = tbl;
		// The null check is needed because SetItemCode is read from tbl.
		if (m_Tbl != null)	m_SetTbl = SetItemTbl.GetData(tbl.SetItemCode);
		for (int i=0; i<4; ++i) 
		{
			// Clearing comes first because the converter writes only eEffect and one value field.
			// An unmatched option type writes nothing, so the entry ends up cleared instead of
			// keeping the previous option.
			m_aOption[i].Init();
			// The raw byte type is cast to eOptionEff, and the value at the same index is paired
			// with it.
			ConvertOptionEffToContEff((eOptionEff)m_Data.aOptionType[i], m_Data.aOptionValue[i], ref m_aOption[i]);
		}

		// aPlus is indexed by upgrade level minus one, so level 1 reads aPlus[0] and level 15
		// reads aPlus[14]. m_fUpAddValue and m_aUpExOption are cleared first, so level 0 or
		// above 15 leaves them empty.
		m_fUpAddValue			= 0;
		for (int i=0; i<3; ++i) m_aUpExOption[i].Init();
		if (m_Tbl != null && data.byUpgrade > 0 && data.byUpgrade <= 15)
		{
			// The upgrade row is chosen by the item row's UpgradeCode, not by anything in the
			// network data.
			CEquipUpgradeData upgradeData = EquipUpgradeTbl.GetData(m_Tbl.UpgradeCode);

			// With no upgrade row, m_fUpAddValue stays 0, but the extra options below are still
			// converted.
			if (upgradeData != null)
				m_fUpAddValue		 = upgradeData.aPlus[data.byUpgrade-1];

			for (int i=0; i<3; ++i) 
			{
				// A raw type of 255 is skipped, so that entry keeps the cleared state it got
				// before this block.
				if (m_Data.aUpExOptionType[i] == 255)	continue;
				ConvertOptionEffToContEff((eOptionEff)m_Data.aUpExOptionType[i], m_Data.aUpExOptionValue[i], ref m_aUpExOption[i]);
			}
		}

		for (int i=0; i<2; ++i) { if (!m_aCard[i].IsValid())	continue; m_aCard[i].UpdateCard(); }
	}
	#endregion

	/// <summary>
	/// Maps an option type to an effect kind plus a value. A plain type stores fValue in fAddValue,
	/// and its _Multi twin stores it in fMultiValue under the same eContEff. Only eEffect and one
	/// value field are written; SkillShield is the exception. A type with no case leaves result
	/// untouched, so callers clear it first.
	/// </summary>
	public static void ConvertOptionEffToContEff(eOptionEff type, float fValue, ref CONT_EFFECT result)
	{
		switch (type)
		{
		case		eOptionEff.AD:							{ result.eEffect = eContEff.AD;							result.fAddValue = fValue;	break; }
		case		eOptionEff.AD_Multi:					{ result.eEffect = eContEff.AD;							result.fMultiValue = fValue;	break; }
		case		eOptionEff.AP:							{ result.eEffect = eContEff.AP;							result.fAddValue = fValue;	break; }
		case		eOptionEff.AP_Multi:					{ result.eEffect = eContEff.AP;							result.fMultiValue = fValue;	break; }
		case		eOptionEff.ADDef:						{ result.eEffect = eContEff.ADDef;						result.fAddValue = fValue;	break; }
		case		eOptionEff.ADDef_Multi:					{ result.eEffect = eContEff.ADDef;						result.fMultiValue = fValue;	break; }
		case		eOptionEff.APReg:						{ result.eEffect = eContEff.APReg;						result.fAddValue = fValue;	break; }
		case		eOptionEff.APReg_Multi:					{ result.eEffect = eContEff.APReg;						result.fMultiValue = fValue;	break; }
		// AttackSpeed has no _Multi twin and stores its value in fMultiValue.
		case		eOptionEff.AttackSpeed:					{ result.eEffect = eContEff.AttackSpeed;				result.fMultiValue = fValue;	break; }
		case		eOptionEff.Health_Max:					{ result.eEffect = eContEff.Health_Max;					result.fAddValue = fValue;	break; }
		case		eOptionEff.Health_Max_Multi:			{ result.eEffect = eContEff.Health_Max;					result.fMultiValue = fValue;	break; }
		// HitRate, DodgeRate and CriticalRate likewise store only into fMultiValue.
		case		eOptionEff.HitRate:						{ result.eEffect = eContEff.HitRate;					result.fMultiValue = fValue;	break; }
		case		eOptionEff.DodgeRate:					{ result.eEffect = eContEff.DodgeRate;					result.fMultiValue = fValue;	break; }
		case		eOptionEff.CriticalRate:				{ result.eEffect = eContEff.CriticalRate;				result.fMultiValue = fValue;	break; }
		case		eOptionEff.AddHeal:						{ result.eEffect = eContEff.AddHeal;					result.fAddValue = fValue;	break; }
		case		eOptionEff.AddHeal_Multi:				{ result.eEffect = eContEff.AddHeal;					result.fMultiValue = fValue;	break; }
		case		eOptionEff.LifeSteal:					{ result.eEffect = eContEff.LifeSteal;					result.fAddValue = fValue;	break; }
		case		eOptionEff.LifeSteal_Multi:				{ result.eEffect = eContEff.LifeSteal;					result.fMultiValue = fValue;	break; }
		case		eOptionEff.AddSpecialGage:				{ result.eEffect = eContEff.AddSpecialGage;				result.fAddValue = fValue;	break; }
		case		eOptionEff.AddSpecialGage_Multi:		{ result.eEffect = eContEff.AddSpecialGage;				result.fMultiValue = fValue;	break; }
		case		eOptionEff.AddCriDmg:					{ result.eEffect = eContEff.AddCriDmg;					result.fAddValue = fValue;	break; }
		case		eOptionEff.AddCriDmg_Multi:				{ result.eEffect = eContEff.AddCriDmg;					result.fMultiValue = fValue;	break; }
		case		eOptionEff.Tenacity:					{ result.eEffect = eContEff.Tenacity;					result.fAddValue = fValue;	break; }
		case		eOptionEff.Tenacity_Multi:				{ result.eEffect = eContEff.Tenacity;					result.fMultiValue = fValue;	break; }
		case		eOptionEff.AddSkillLv_Active:			{ result.eEffect = eContEff.AddSkillLv_Active;			result.fAddValue = fValue;	break; }
		case		eOptionEff.AddSkillLv_Passive:			{ result.eEffect = eContEff.AddSkillLv_Passive;			result.fAddValue = fValue;	break; }
		case		eOptionEff.AddSkillLv_All:				{ result.eEffect = eContEff.AddSkillLv_All;				result.fAddValue = fValue;	break; }
		case		eOptionEff.AddDmgToTree:				{ result.eEffect = eContEff.AddDmgToTree;				result.fAddValue = fValue;	break; }
		case		eOptionEff.AddDmgToTree_Multi:			{ result.eEffect = eContEff.AddDmgToTree;				result.fMultiValue = fValue;	break; }
		case		eOptionEff.AddDmgToFire:				{ result.eEffect = eContEff.AddDmgToFire;				result.fAddValue = fValue;	break; }
		case		eOptionEff.AddDmgToFire_Multi:			{ result.eEffect = eContEff.AddDmgToFire;				result.fMultiValue = fValue;	break; }
		case		eOptionEff.AddDmgToWater:				{ result.eEffect = eContEff.AddDmgToWater;				result.fAddValue = fValue;	break; }
		case		eOptionEff.AddDmgToWater_Multi:			{ result.eEffect = eContEff.AddDmgToWater;				result.fMultiValue = fValue;	break; }
		case		eOptionEff.AddDmgToEarth:				{ result.eEffect = eContEff.AddDmgToEarth;				result.fAddValue = fValue;	break; }
		case		eOptionEff.AddDmgToEarth_Multi:			{ result.eEffect = eContEff.AddDmgToEarth;				result.fMultiValue = fValue;	break; }
		case		eOptionEff.AddDmgToIron:				{ result.eEffect = eContEff.AddDmgToIron;				result.fAddValue = fValue;	break; }
		case		eOptionEff.AddDmgToIron_Multi:			{ result.eEffect = eContEff.AddDmgToIron;				result.fMultiValue = fValue;	break; }
		case		eOptionEff.AddDmgToDefencer:			{ result.eEffect = eContEff.AddDmgToDefencer;			result.fAddValue = fValue;	break; }
		case		eOptionEff.AddDmgToDefencer_Multi:		{ result.eEffect = eContEff.AddDmgToDefencer;			result.fMultiValue = fValue;	break; }
		case		eOptionEff.AddDmgToAttacker:			{ result.eEffect = eContEff.AddDmgToAttacker;			result.fAddValue = fValue;	break; }
		case		eOptionEff.AddDmgToAttacker_Multi:		{ result.eEffect = eContEff.AddDmgToAttacker;			result.fMultiValue = fValue;	break; }
		case		eOptionEff.AddDmgToSupporter:			{ result.eEffect = eContEff.AddDmgToSupporter;			result.fAddValue = fValue;	break; }
		case		eOptionEff.AddDmgToSupporter_Multi:		{ result.eEffect = eContEff.AddDmgToSupporter;			result.fMultiValue = fValue;	break; }
		case		eOptionEff.AddDmgToMage:				{ result.eEffect = eContEff.AddDmgToMage;				result.fAddValue = fValue;	break; }
		case		eOptionEff.AddDmgToMage_Multi:			{ result.eEffect = eContEff.AddDmgToMage;				result.fMultiValue = fValue;	break; }
		// GainGold, GainItem and GainUnitExp store only a multiplier, with no additive form.
		case		eOptionEff.GainGold:					{ result.eEffect = eContEff.GainGold;					result.fMultiValue = fValue;	break; }
		case		eOptionEff.GainItem:					{ result.eEffect = eContEff.GainItem;					result.fMultiValue = fValue;	break; }
		case		eOptionEff.GainUnitExp:					{ result.eEffect = eContEff.GainUnitExp;				result.fMultiValue = fValue;	break; }
		case		eOptionEff.ReflectADDmg:				{ result.eEffect = eContEff.ReflectADDmg;				result.fAddValue = fValue;	break; }
		case		eOptionEff.ReflectADDmg_Multi:			{ result.eEffect = eContEff.ReflectADDmg;				result.fMultiValue = fValue;	break; }
		case		eOptionEff.ReflectAPDmg:				{ result.eEffect = eContEff.ReflectAPDmg;				result.fAddValue = fValue;	break; }
		case		eOptionEff.ReflectAPDmg_Multi:			{ result.eEffect = eContEff.ReflectAPDmg;				result.fMultiValue = fValue;	break; }
		case		eOptionEff.ReduceCoolTime:				{ result.eEffect = eContEff.ReduceCoolTime;				result.fAddValue = fValue;	break; }
		case		eOptionEff.ReduceCoolTime_Multi:		{ result.eEffect = eContEff.ReduceCoolTime;				result.fMultiValue = fValue;	break; }
		case		eOptionEff.AddDmgToHuman:				{ result.eEffect = eContEff.AddDmgToHuman;				result.fAddValue = fValue;	break; }
		case		eOptionEff.AddDmgToHuman_Multi:			{ result.eEffect = eContEff.AddDmgToHuman;				result.fMultiValue = fValue;	break; }
		case		eOptionEff.AddDmgToMonster:				{ result.eEffect = eContEff.AddDmgToMonster;			result.fAddValue = fValue;	break; }
		case		eOptionEff.AddDmgToMonster_Multi:		{ result.eEffect = eContEff.AddDmgToMonster;			result.fMultiValue = fValue;	break; }
		case		eOptionEff.Strength:					{ result.eEffect = eContEff.Strength;					result.fAddValue = fValue;	break; }
		case		eOptionEff.Strength_Multi:				{ result.eEffect = eContEff.Strength;					result.fMultiValue = fValue;	break; }
		case		eOptionEff.Dexterity:					{ result.eEffect = eContEff.Dexterity;					result.fAddValue = fValue;	break; }
		case		eOptionEff.Dexterity_Multi:				{ result.eEffect = eContEff.Dexterity;					result.fMultiValue = fValue;	break; }
		case		eOptionEff.Intelligence:				{ result.eEffect = eContEff.Intelligence;				result.fAddValue = fValue;	break; }
		case		eOptionEff.Intelligence_Multi:			{ result.eEffect = eContEff.Intelligence;				result.fMultiValue = fValue;	break; }
		case		eOptionEff.AddAllStatus:				{ result.eEffect = eContEff.AddAllStatus;				result.fAddValue = fValue;	break; }
		case		eOptionEff.AddAllStatus_Multi:			{ result.eEffect = eContEff.AddAllStatus;				result.fMultiValue = fValue;	break; }
		// fValue is ignored here. It becomes ImmuneSkill with fFunc and fAddValue both set to 1.
		case		eOptionEff.SkillShield:					{ result.eEffect = eContEff.ImmuneSkill;				result.fFunc = 1; result.fAddValue = 1;	break; }
		case		eOptionEff.RecoveryRate:				{ result.eEffect = eContEff.RecoveryRate;				result.fAddValue = fValue;	break; }
		case		eOptionEff.RecoveryRate_Multi:			{ result.eEffect = eContEff.RecoveryRate;				result.fMultiValue = fValue;	break; }
		case		eOptionEff.AddDmgToBerkas:				{ result.eEffect = eContEff.AddDmgToBerkas;				result.fAddValue = fValue;	break; }
		case		eOptionEff.AddDmgToBerkas_Multi:		{ result.eEffect = eContEff.AddDmgToBerkas;				result.fMultiValue = fValue;	break; }
		case		eOptionEff.ReduceDmgByDefencer:			{ result.eEffect = eContEff.ReduceDmgByDefencer;		result.fAddValue = fValue;	break; }
		case		eOptionEff.ReduceDmgByDefencer_Multi:	{ result.eEffect = eContEff.ReduceDmgByDefencer;		result.fMultiValue = fValue;	break; }
		case		eOptionEff.ReduceDmgByAttacker:			{ result.eEffect = eContEff.ReduceDmgByAttacker;		result.fAddValue = fValue;	break; }
		case		eOptionEff.ReduceDmgByAttacker_Multi:	{ result.eEffect = eContEff.ReduceDmgByAttacker;		result.fMultiValue = fValue;	break; }
		case		eOptionEff.ReduceDmgBySupporter:		{ result.eEffect = eContEff.ReduceDmgBySupporter;		result.fAddValue = fValue;	break; }
		case		eOptionEff.ReduceDmgBySupporter_Multi:	{ result.eEffect = eContEff.ReduceDmgBySupporter;		result.fMultiValue = fValue;	break; }
		case		eOptionEff.ReduceDmgByMage:				{ result.eEffect = eContEff.ReduceDmgByMage;			result.fAddValue = fValue;	break; }
		case		eOptionEff.ReduceDmgByMage_Multi:		{ result.eEffect = eContEff.ReduceDmgByMage;			result.fMultiValue = fValue;	break; }
		case		eOptionEff.ReduceDmgByTree:				{ result.eEffect = eContEff.ReduceDmgByTree;			result.fAddValue = fValue;	break; }
		case		eOptionEff.ReduceDmgByTree_Multi:		{ result.eEffect = eContEff.ReduceDmgByTree;			result.fMultiValue = fValue;	break; }
		case		eOptionEff.ReduceDmgByFire:				{ result.eEffect = eContEff.ReduceDmgByFire;			result.fAddValue = fValue;	break; }
		case		eOptionEff.ReduceDmgByFire_Multi:		{ result.eEffect = eContEff.ReduceDmgByFire;			result.fMultiValue = fValue;	break; }
		case		eOptionEff.ReduceDmgByWater:			{ result.eEffect = eContEff.ReduceDmgByWater;			result.fAddValue = fValue;	break; }
		case		eOptionEff.ReduceDmgByWater_Multi:		{ result.eEffect = eContEff.ReduceDmgByWater;			result.fMultiValue = fValue;	break; }
		case		eOptionEff.ReduceDmgByEarth:			{ result.eEffect = eContEff.ReduceDmgByEarth;			result.fAddValue = fValue;	break; }
		case		eOptionEff.ReduceDmgByEarth_Multi:		{ result.eEffect = eContEff.ReduceDmgByEarth;			result.fMultiValue = fValue;	break; }
		case		eOptionEff.ReduceDmgByIron:				{ result.eEffect = eContEff.ReduceDmgByIron;			result.fAddValue = fValue;	break; }
		case		eOptionEff.ReduceDmgByIron_Multi:		{ result.eEffect = eContEff.ReduceDmgByIron;			result.fMultiValue = fValue;	break; }
		case		eOptionEff.ReduceDmgByHuman:			{ result.eEffect = eContEff.ReduceDmgByHuman;			result.fAddValue = fValue;	break; }
		case		eOptionEff.ReduceDmgByHuman_Multi:		{ result.eEffect = eContEff.ReduceDmgByHuman;			result.fMultiValue = fValue;	break; }
		case		eOptionEff.ReduceDmgByMonster:			{ result.eEffect = eContEff.ReduceDmgByMonster;			result.fAddValue = fValue;	break; }
		case		eOptionEff.ReduceDmgByMonster_Multi:	{ result.eEffect = eContEff.ReduceDmgByMonster;			result.fMultiValue = fValue;	break; }
		case		eOptionEff.ReduceDmgByBerkas:			{ result.eEffect = eContEff.ReduceDmgByBerkas;			result.fAddValue = fValue;	break; }
		case		eOptionEff.ReduceDmgByBerkas_Multi:		{ result.eEffect = eContEff.ReduceDmgByBerkas;			result.fMultiValue = fValue;	break; }
		case		eOptionEff.ReduceDmgByAD:				{ result.eEffect = eContEff.ReduceDmgByAD;				result.fAddValue = fValue;	break; }
		case		eOptionEff.ReduceDmgByAD_Multi:			{ result.eEffect = eContEff.ReduceDmgByAD;				result.fMultiValue = fValue;	break; }
		case		eOptionEff.ReduceDmgByAP:				{ result.eEffect = eContEff.ReduceDmgByAP;				result.fAddValue = fValue;	break; }
		case		eOptionEff.ReduceDmgByAP_Multi:			{ result.eEffect = eContEff.ReduceDmgByAP;				result.fMultiValue = fValue;	break; }
		case		eOptionEff.ReduceDmg:					{ result.eEffect = eContEff.ReduceDmg;					result.fAddValue = fValue;	break; }
		case		eOptionEff.ReduceDmg_Multi:				{ result.eEffect = eContEff.ReduceDmg;					result.fMultiValue = fValue;	break; }
		case		eOptionEff.FixedDamage:					{ result.eEffect = eContEff.FixedDamage;				result.fAddValue = fValue;	break; }
		case		eOptionEff.FixedDamage_Multi:			{ result.eEffect = eContEff.FixedDamage;				result.fMultiValue = fValue;	break; }
		// These three on-hit types store only into fMultiValue.
		case		eOptionEff.TargetRecoveryRateByHit:		{ result.eEffect = eContEff.TargetRecoveryRateByHit;	result.fMultiValue = fValue;	break; }
		case		eOptionEff.APDmgOnHitAfterSkill:		{ result.eEffect = eContEff.APDmgOnHitAfterSkill;		result.fMultiValue = fValue;	break; }
		case		eOptionEff.ADDmgOnHitAfterSkill:		{ result.eEffect = eContEff.ADDmgOnHitAfterSkill;		result.fMultiValue = fValue;	break; }
		case		eOptionEff.MezResist:					{ result.eEffect = eContEff.MezResist;					result.fAddValue = fValue;  break; }
		case		eOptionEff.MezResist_Multi:				{ result.eEffect = eContEff.MezResist;					result.fMultiValue = fValue;  break; }
		// Resurrect stores its value in fMultiValue.
		case		eOptionEff.Resurrect:					{ result.eEffect = eContEff.Resurrect;					result.fMultiValue = fValue;  break; }
		// Maps to eContEff.ReduceCooltimeByHit, spelled with a lowercase t, unlike the option
		// name.
		case		eOptionEff.ReduceCoolTimeByHit:			{ result.eEffect = eContEff.ReduceCooltimeByHit;		result.fAddValue = fValue;	 break; }
		case		eOptionEff.AddDmgToBasin:				{ result.eEffect = eContEff.AddDmgToBasin;				result.fAddValue = fValue;	break; }
		case		eOptionEff.AddDmgToBasin_Multi:			{ result.eEffect = eContEff.AddDmgToBasin;				result.fMultiValue = fValue;	break; }
		case		eOptionEff.ReduceDmgByBasin:			{ result.eEffect = eContEff.ReduceDmgByBasin;			result.fAddValue = fValue;	break; }
		case		eOptionEff.ReduceDmgByBasin_Multi:		{ result.eEffect = eContEff.ReduceDmgByBasin;			result.fMultiValue = fValue;	break; }
		}
	}

	/// <summary>
	/// The cost is a grade base, plus a per-step charge for every 5 of nUpRate, doubled once per
	/// reset up to six doublings. Example: grade 2, nUpRate 12, nResetCount 3 gives 12/5=2 steps,
	/// 20000+4000*2=28000, then times 8 = 224000. A grade outside 0 to 5 leaves both amounts at 0,
	/// so the result is 0.
	/// </summary>
	public static int CalcResetOptionCost(int nGrade, int nUpRate, int nResetCount)
	{
		int res = 0;

		// Integer division truncates, so rates 10 to 14 all count as 2 steps.
		int updateUpRate = nUpRate / 5;
		int updateCost = 0;

		switch (nGrade)
		{
		// In every grade the step cost is one fifth of the base, for example 5000 and 1000.
		case 0:
			res = 5000;
			updateCost = 1000;
			break;

		case 1:
			res = 10000;
			updateCost = 2000;
			break;

		case 2:
			res = 20000;
			updateCost = 4000;
			break;

		case 3:
			res = 50000;
			updateCost = 10000;
			break;

		case 4:
			res = 100000;
			updateCost = 20000;
			break;

		case 5:
			res = 200000;
			updateCost = 40000;
			break;
		}

		res += updateCost * updateUpRate;

		// A zero or negative reset count applies no multiplier.
		if (nResetCount > 0)
		{
			int upResetCount = 1;
			// The loop runs min(nResetCount, 6) times. Counts 1 to 6 give multipliers 2 to 64, and
			// any count of 7 or more stays at 64.
			for (int i = 0; i < (nResetCount < 7 ? nResetCount : 6); i++)
				upResetCount *= 2;
				
			// The multiplier covers the whole sum, including the upgrade-rate part.
			res *= upResetCount;
		}

		return res;
	}
}

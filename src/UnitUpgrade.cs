/*
 * Static state and logic behind the unit and pet upgrade screen. Show rebuilds the candidate lists
 * from the user's inventory, and the Select and UnSelect methods move entries between those lists
 * and the material lists. Every material pick requires a base serial in m_lBaseUnit.
 * SendUpgradeUnit and SendUpgradePet check the selection and the user's money, then send one
 * request. RecvUpgradeUnit and RecvUpgradePet apply the server's result to the base and fill the
 * before/after stat fields, the level counts and the gauge rate. When a confirmation popup is
 * open, SelectUnit and SelectItem use the index saved in m_nValue, and the warning checks are
 * skipped.
 */
using UnityEngine;
using System.Collections.Generic;
using NETWORK.Protocol;
using NETWORK;

public class UnitUpgrade
{
	/// <summary>
	/// Pairs an item serial with a stack count, for both m_InvenItem and m_MaterialItemList. It is
	/// a struct, so a List indexer returns a copy and m_nCnt cannot be changed in place. That is
	/// why the code replaces entries with RemoveAt followed by Insert.
	/// </summary>
	public struct ListSlot
	{
	    public long m_nSerial;
	    public int m_nCnt;
	    
	    /// <summary>
	    /// new ListSlot() leaves serial 0 and count 0. Init sets serial -1 and count 1 instead.
	    /// </summary>
	    public void Init()
	    {
	        m_nSerial = -1;
	        m_nCnt = 1;
	    }
	}
	
	// Script............................................................
	public static CpUI_UnitUpgrade m_CpUI_UnitUpgrade = null;
	
	// 재료..............................................................
	public static List<long> m_MaterialUnitList = new List<long>();
	/// <summary>
	/// Holds the pet materials chosen by SelectItem, with one entry per item serial. A repeated
	/// pick of the same serial adds to that entry's count. The eCount.Unit cap applies to the
	/// number of entries, not to the total count.
	/// </summary>
	public static List<ListSlot> m_MaterialItemList = new List<ListSlot>();
	
	// 베이스............................................................
	public static long m_lBaseUnit = 0;
		
	// Inven..............................................................
	public static List< CUnitInfo > m_InvenUnit = null;
	/// <summary>
	/// Rebuilt by ProcMakeInvenPet, which leaves out pets whose serial appears in
	/// m_MaterialItemList.
	/// </summary>
	public static List< CUnitInfo > m_InvenPet = null;
	/// <summary>
	/// Item stacks offered as pet materials. SelectItem lowers a stack's count as units move to the
	/// material list, and UnSelectItem adds the count back.
	/// </summary>
	public static List< ListSlot > m_InvenItem = null;
	
	// InvenUnitPopUp....................................................
	public static CpUI_InvenUnitPopUp	m_CpUI_InvenUnitPopUp = null;

	// Change..............................................................
	public enum eUpGradeUnit
	{
		Unit,
		Pet,
		
		CNT,
	};
	/// <summary>
	/// Decides which lists Show rebuilds. Pet uses item materials and the pet list, while Unit uses
	/// unit materials and the unit list.
	/// </summary>
	public static eUpGradeUnit m_eUpGradeUnit = eUpGradeUnit.Unit;

	//UpGrade	Info........................................................
	public static int m_nItemSelectCount = 0;			// Item을 여러개 선택해주기 위해 사용하는 임시 변수
	public static int m_nLvPrev = 0;					// 강화 전 레벨
	public static int m_nAtkPrev = 0;					// 강화 전 물리 공격력
	public static int m_nDefPrev = 0;					// 강화 전 방어력
	public static int m_nHpPrev = 0;					// 강화 전 Hp
	public static int m_nPowerPrev = 0;					// 강화 전 Power
	public static int m_nMagicPrev = 0;					// 강화 전 마법 공격력
	public static int m_nRegPrev = 0;					// 강화 전 마법 방어력
	public static int m_nLvNext = 0;					// 강화 후 레벨
	public static int m_nAtkNext = 0;					// 강화 후 물리 공격력
	public static int m_nDefNext = 0;					// 강화 후 방어력
	public static int m_nHpNext = 0;					// 강화 후 Hp
	public static int m_nPowerNext = 0;					// 강화 후 Power
	public static int m_nMagicNext = 0;					// 강화 후 마법 공격력
	public static int m_nRegNext = 0;					// 강화 후 마법 방어력
	public static int m_nLvMax = 0;						// 해당 유닛이 갈 수 있는 최대 레벨
	public static int m_nLvUpCnt = -1;					// 몇 레벨 만큼 올라갔는지
	public static int m_nStep = -1;						// 업그레이드 할 때 보여지는 단계 수
	/// <summary>
	/// SelectUnit stores the data index here before opening its two-button equipment warning.
	/// SelectUnit and SelectItem read it back whenever MsgBox.bShow is true.
	/// </summary>
	public static int m_nValue = 0;						// 팝업에 보내주기 위한 임시 변수
	public static bool m_bLvUp = false;					// 레벨 업을 했는지. 안 했으면 데미지 변화X
	public static bool m_bUpgrade = false;				// 업그레이드를 했는지
	/// <summary>
	/// Set by SelectItem just before it opens CpUI_SelectBox for a stack larger than one. While it
	/// is true, SelectItem skips the box and moves m_nItemSelectCount items.
	/// </summary>
	public static bool m_bItemSelect = false;			// Item을 선택했는지
	public static float m_fDelayTime = 0f;				// 화면 갱신 딜레이
	/// <summary>
	/// Fraction of the next level's experience span already filled, for example 200 of 500 gives
	/// 0.4. It stays -1 until a receive handler finds next-level data.
	/// </summary>
	public static float m_fTargetExpRate = -1f;			// 게이지 도달하게 될 비율

	// Show................................................................
	public static bool IsShow()
	{
		// True while a window reference is held. The reference comes from the value that
		// CpUI_UnitUpgrade.Show returns.
		return m_CpUI_UnitUpgrade != null ? true : false;
	}
	/// <summary>
	/// nState is cast to CpUI_UnitUpgrade.eState. States other than 0 and 1, such as the 3 used
	/// after a level up, only forward to the window and keep the current lists.
	/// </summary>
	public static void Show( bool bShow, int nState = 0, bool bDestroyImmediately = false)
	{
		// && binds tighter than ||, so this reads as (bShow && nState == 0) || nState == 1. State
		// 1 rebuilds even when bShow is false. Materials are cleared before the rebuild, so the
		// exclusion checks in the ProcMake methods find nothing and every valid entry is listed
		// again.
		if ( bShow && nState == 0 || nState == 1 )
		{
			m_MaterialUnitList.Clear();
			m_MaterialItemList.Clear();
			InvenSort.CurInven	= eInven.eUnitUpgrade;
			InvenSort.m_Sort_Unit = eSortUnit.Grade;

            // While any of the Upgrade_Unit_1 to Upgrade_Unit_4 tutorial steps is running, the
            // list is sorted by date instead of grade.
            if (Tutorial.IsTutorialIng(eTutorial_0.Upgrade_Unit_1) || Tutorial.IsTutorialIng(eTutorial_0.Upgrade_Unit_2) || Tutorial.IsTutorialIng(eTutorial_0.Upgrade_Unit_3) || Tutorial.IsTutorialIng(eTutorial_0.Upgrade_Unit_4))
            {
                InvenSort.m_Sort_Unit = eSortUnit.Date;
            }

			// Pet mode builds the item list and then the pet list. Unit mode builds only the unit
			// list, and the pet and item lists keep whatever they held before.
			if ( m_eUpGradeUnit == eUpGradeUnit.Pet )
			{
				ProcMakeInvenItem();
				ProcMakeInvenPet();
			}
			else
			{
				ProcMakeInvenUnit();
			}
		}
		m_CpUI_UnitUpgrade = CpUI_UnitUpgrade.Show(bShow, (CpUI_UnitUpgrade.eState)nState, bDestroyImmediately);
	}
	
	// Unit Upgrade를 하기 위한 Inven Making...............................
	public static void ProcMakeInvenUnit()
	{
		// A new list is made on every call. Slots 0 to UnitMAX-1 are read, empty or invalid units
		// are skipped, and units whose serial is already in m_MaterialUnitList are left out. The
		// inner loop only sets a flag and keeps scanning.
		m_InvenUnit = new List< CUnitInfo >();

		CUnitInfo pUnit = null;
        for (int i = 0; i < (int)eCount.UnitMAX; i++)
        {
            pUnit = User.GetUnitAt(i);
            if (pUnit == null || !pUnit.IsValid())
                continue;

			bool bNotStack = false;
			for (int j = 0; j < m_MaterialUnitList.Count; j++)
			{
				if (pUnit.data.Serial == m_MaterialUnitList[j])
				{
					bNotStack = true;
				}			
			}

			if ( !bNotStack )
			{
				m_InvenUnit.Add(pUnit);		
			}
        }
		
		// Show calls this before it stores the window reference, so on first open the field may
		// still be null. In that case the UI refresh is skipped.
		if ( m_CpUI_UnitUpgrade )
		{
			m_CpUI_UnitUpgrade.UpdateUI_CpUIList();
			m_CpUI_UnitUpgrade.UpdateUI_SortButton();
		}
	}

	// Pet Upgrade를 하기 위한 Inven Making.................................
	public static void ProcMakeInvenPet()
	{
		m_InvenPet = new List< CUnitInfo >();
		// The unit inventory is sorted before pets are read with GetPetAt. The pet slots are
		// walked up to eCount.UnitMAX.
		InvenSort.Sort(eInven.eUnit);
		
		CUnitInfo pUnit = null;
        for (int i = 0; i < (int)eCount.UnitMAX; i++)
        {
            pUnit = User.GetPetAt(i);
            if (pUnit == null || !pUnit.IsValid())
                continue;
			
			bool bNotStack = false;
			// The exclusion compares pet serials with the serials in m_MaterialItemList, not with
			// m_MaterialUnitList.
			for (int j = 0; j < m_MaterialItemList.Count; j++)
			{
				if (pUnit.data.Serial == m_MaterialItemList[j].m_nSerial)
				{
					bNotStack = true;
				}			
			}		
			
			if ( !bNotStack )
			{
				m_InvenPet.Add(pUnit);		
			}
        }
		
		if ( m_CpUI_UnitUpgrade )
		{
			m_CpUI_UnitUpgrade.UpdateUI_CpUIList();	
			m_CpUI_UnitUpgrade.UpdateUI_SortButton();
		}
	}
	
	// Pet Upgrade Inven Item Serial........................................
	public static void ProcMakeInvenItem()
	{
		m_InvenItem = new List< ListSlot >();
		
		// A user choice of either pet-upgrade sort is kept. Any other sort mode is replaced with
		// PetUpgradeDate.
		if ( InvenSort.m_Sort_Item != eSortItem.PetUpgradeDate && InvenSort.m_Sort_Item != eSortItem.PetUpgradeGrade )
			InvenSort.m_Sort_Item = eSortItem.PetUpgradeDate;
		
		InvenSort.Sort(eInven.eItem);
		
		// A single slot variable is reused. ListSlot is a struct, so each Add stores its own copy
		// of the current values.
		ListSlot slot;
		slot = new ListSlot();
		
		// Each valid entry of User.Item becomes a slot with its full stack count. No filter on
		// item kind is applied here.
		for (int i = 0; i < User.Item.Count; i++)
		{
			if (User.Item[i].IsValid())
			{
				slot.m_nSerial	= User.Item[i].m_Data.Serial;
				slot.m_nCnt		= User.Item[i].m_Data.nCount;
				m_InvenItem.Add(slot);
			}		
		}
		
		if ( m_CpUI_UnitUpgrade )
		{
			m_CpUI_UnitUpgrade.UpdateUI_CpUIList();	
			m_CpUI_UnitUpgrade.UpdateUI_SortButton();
		}
	}

	// Base Unit Reset...................................................
	public static void ResetUnit()
	{
		// Clearing the base first lets Show(true, 0) return the screen to base selection, with
		// empty materials and rebuilt lists.
		m_lBaseUnit = 0;
		Show(true, 0);
	}
	
	// Select Unit.......................................................
	public static void SelectUnit( int nIndex )
	{
		// Turns the clicked UI row into an index into m_InvenUnit. With no base selected, the pick
		// becomes the base. Otherwise it becomes a material after a series of checks, and the
		// first check that fails returns early.
		int nIdx	= m_CpUI_UnitUpgrade.m_CpUIList_Unit.GetDataIdx(nIndex);
		
		// 팝업 확인이면 ..
		if ( MsgBox.bShow )
		{
			nIdx	= m_nValue;
		}
		
		// The index must also be below the user's unit slot count, byUnitSlotCnt. Out-of-range
		// picks only end the tutorial step.
		if ( nIdx < 0 || nIdx >= m_InvenUnit.Count || nIdx >= User.data.byUnitSlotCnt )
		{
			Tutorial.Tutorial_Exception(eTutorial_0.Upgrade_Unit_0);
			return;
		}
		if ( !m_InvenUnit[ nIdx ].IsValid() )
		{	
			MsgBox.Open( eMsgBoxType.Dev, "SelectUnit1", "[BUG]" );
			return;
		}

		// A unit already at its maximum level cannot become the base. The check is skipped once a
		// base is set.
		if ( CUnitInfo.CheckLvMax( m_InvenUnit[ nIdx ] ) && m_lBaseUnit == 0 )
		{
			MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MSG_UNITUPGRADE00"));
			Tutorial.Tutorial_Exception(eTutorial_0.Upgrade_Unit_0);
			return;
		}

		if (  m_lBaseUnit != 0 )
		{
			// 사용 가능한 최대 경헙치
			int nPossibleExp =0;
			// Adds up the nUpgradeExp of up to eCount.Unit current materials, skipping entries
			// that no longer resolve to a valid unit. The clicked unit is not part of this sum.
			for ( int i = 0 ; i < m_MaterialUnitList.Count  ; i ++ )
			{
				if ( i >= (int)eCount.Unit )
				{
					break;
				}
				CUnitInfo pInfo = User.GetUnit( m_MaterialUnitList[i] );
				if ( pInfo == null || false == pInfo.IsValid() )
				{
					continue;
				}
				nPossibleExp += pInfo.tbl.nUpgradeExp;
			}

			CUnitInfo pBaseInfo = User.GetUnit( m_lBaseUnit );
			if ( pBaseInfo == null )
			{
				MsgBox.Open(eMsgBoxType.Dev, "SelectUnit2", "[BUG]");
				return;
			}
			
			int nMaxLevel = CUnitInfo.GetMaxLevel( pBaseInfo );
			CUnitExpData pData = UnitExpTbl.GetData( nMaxLevel );

			if ( null == pData )
			{
				MsgBox.Open(eMsgBoxType.Dev, "SelectUnit3", "[BUG]");
				return;
			}
			else if ( pData.aNeedTotalExp[(int)pBaseInfo.tbl.grade] <= pBaseInfo.data.nExp + nPossibleExp )
			{
				MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MSG_UNITUPGRADE00"));
				Tutorial.Tutorial_Exception(eTutorial_0.Upgrade_Unit_0);
				return;
			}
			
			// Base를 선택 취소
			if ( m_lBaseUnit == m_InvenUnit[nIdx].data.Serial )
			{
				ResetUnit();
				Tutorial.Tutorial_Exception(eTutorial_0.Upgrade_Unit_0);
				return;
			}
			// 혹시 파티에 있는 유닛을 재료로 사용하려고 할 때 (이런 경우는 없겠지만 일단 대응)
			if ( Party.IsPartyMember(m_InvenUnit[ nIdx ]) || Party.IsDefenseMember(m_InvenUnit[ nIdx ]) )
			{
				MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_UNITUPGRADE_WARNING1"));
				Tutorial.Tutorial_Exception(eTutorial_0.Upgrade_Unit_0);
				return;
			}

			// The number of materials is capped at eCount.Unit. This matches the size of the
			// request's material array that SendUpgradeUnit fills.
			if ( m_MaterialUnitList.Count >= (int)eCount.Unit )
			{
				MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_UNITUPGRADE_WARNING2"));
				Tutorial.Tutorial_Exception(eTutorial_0.Upgrade_Unit_0);
				return;
			}

			// Compares object references, so this matches only when the list holds the same
			// CUnitInfo instance that User.GetUnit returns for the leader serial.
			if (m_InvenUnit[ nIdx ] == User.GetUnit( User.data.m_nLeaderUnitSerial ) )
			{
				MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_error_LeaderHero2"));
				return;
			}

			// 장착중인 아이템이 있으면 경고...
			if ( MsgBox.bShow == false )
			{
				for ( int i = 0 ; i < (int)eEquipSlot.CNT ; ++i  )
				{
					if ( m_InvenUnit[ nIdx ].equip[i].IsValid() )
					{
						MsgBox.Open(eMsgBoxType.TwoButton, KW.Get("HT_UNIT_3_12"), KW.Get("STR_MSG_WARNING"), eCmd.UU_SelectUnit);
						m_nValue = nIdx;
						Tutorial.Tutorial_Exception(eTutorial_0.Upgrade_Unit_0);
						return;
					}
				}			
			}
			
			// Unit Upgrade Material Select
			m_MaterialUnitList.Add( m_InvenUnit[nIdx].data.Serial );
			m_InvenUnit.RemoveAt( nIdx );
			m_CpUI_UnitUpgrade.UpdateUI();
			m_CpUI_UnitUpgrade.UpdateUI_CpUIList();

            // Starts tutorial step Upgrade_Unit_4 only when steps 0 to 3 are complete and step 4
            // is not.
            if (!Tutorial.CheckTutorial(eTutorial_0.Upgrade_Unit_4) && Tutorial.CheckTutorial(eTutorial_0.Upgrade_Unit_0) && Tutorial.CheckTutorial(eTutorial_0.Upgrade_Unit_1) && Tutorial.CheckTutorial(eTutorial_0.Upgrade_Unit_2) && Tutorial.CheckTutorial(eTutorial_0.Upgrade_Unit_3))
            {
                Tutorial.StartTutorial(eTutorial_0.Upgrade_Unit_4);
            }
		}
		// Base Unit Select
		else
		{
			// Records the level before the upgrade. Show(true, 1) then clears the materials and
			// rebuilds m_InvenUnit, which still lists the base because only materials are
			// excluded.
			m_nLvPrev = (int)m_InvenUnit[nIdx].data.byLevel;
			m_lBaseUnit = m_InvenUnit[ nIdx ].data.Serial;
			Show(true, 1);
			m_CpUI_UnitUpgrade.UpdateUI_CpUIList();
		}
	}
	
	// UnSelect Unit.....................................................
	public static void UnSelectUnit( int nIndex )
	{
		// nIndex is a position in m_MaterialUnitList, not a UI row.
		if ( nIndex < 0 || nIndex >= m_MaterialUnitList.Count )
		{
			return;
		}

		CUnitInfo pCUnit = User.GetUnit( m_MaterialUnitList[ nIndex ] );
		if ( pCUnit == null )
		{
			MsgBox.Open(eMsgBoxType.Dev, "UnSelectUnit", "[BUG]");
			return;
		}
		
		// The unit is appended to the end of m_InvenUnit, so it sits outside the sorted order
		// until the next rebuild. Remove deletes the first matching serial.
		m_InvenUnit.Add( pCUnit );
		m_MaterialUnitList.Remove( pCUnit.data.Serial );
		m_CpUI_UnitUpgrade.UpdateUI();
		m_CpUI_UnitUpgrade.UpdateUI_CpUIList();
		m_CpUI_UnitUpgrade.UpdateUI_UnitUpgradeInfo();
	}

	// Select Item.......................................................
	public static void SelectItem( int nIndex )
	{
		// Uses the same list widget, m_CpUIList_Unit, to turn the row into an index, here into
		// m_InvenItem. The index must also be below byItemSlotCnt.
		int nIdx	= m_CpUI_UnitUpgrade.m_CpUIList_Unit.GetDataIdx(nIndex);
		
		// 팝업 확인이면 ..
		if ( MsgBox.bShow )
		{
			nIdx	= m_nValue;
		}

		if ( nIdx < 0 || nIdx >= m_InvenItem.Count || nIdx >= User.data.byItemSlotCnt )
		{
			Tutorial.Tutorial_Exception(eTutorial_0.Upgrade_Unit_0);
			return;
		}

		// Pet materials cannot be chosen before a base pet is set.
		if (  m_lBaseUnit == 0 )
		{
			MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_PET23"));
			Tutorial.Tutorial_Exception(eTutorial_0.Upgrade_Unit_0);
			return;
		}
		
		if (  m_lBaseUnit != 0 )
		{
			// 사용 가능한 최대 경헙치
			int nPossibleExp =0;
			// Each material adds its item nExp times its count. For example, nExp 50 with count 3
			// adds 150.
			for ( int i = 0 ; i < m_MaterialItemList.Count  ; i ++ )
			{
				if ( i >= (int)eCount.Unit )
				{
					break;
				}
				CItem pInfo = User.GetItem( m_MaterialItemList[i].m_nSerial );
				if ( pInfo == null || false == pInfo.IsValid() )
				{
					continue;
				}
				nPossibleExp += pInfo.m_Tbl.nExp * m_MaterialItemList[i].m_nCnt;
			}
			
			// The base is looked up as a pet, and the same maximum-level experience cap as in
			// SelectUnit is then applied.
			CUnitInfo pBaseInfo = User.GetPet( m_lBaseUnit );
			if ( pBaseInfo == null )
			{
				MsgBox.Open(eMsgBoxType.Dev, "SelectUnit2", "[BUG]");
				return;
			}
			
			int nMaxLevel = CUnitInfo.GetMaxLevel( pBaseInfo );
			CUnitExpData pData = UnitExpTbl.GetData( nMaxLevel );
			
			if ( null == pData )
			{
				MsgBox.Open(eMsgBoxType.Dev, "SelectUnit3", "[BUG]");
				return;
			}
			else if ( pData.aNeedTotalExp[(int)pBaseInfo.tbl.grade] <= pBaseInfo.data.nExp + nPossibleExp )
			{
				MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MSG_UNITUPGRADE00"));
				Tutorial.Tutorial_Exception(eTutorial_0.Upgrade_Unit_0);
				return;
			}

			if ( m_MaterialItemList.Count >= (int)eCount.Unit )
			{
				MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_UNITUPGRADE_WARNING2"));
				Tutorial.Tutorial_Exception(eTutorial_0.Upgrade_Unit_0);
				return;
			}
			
			// Pet Upgrade Material Select
			if ( m_InvenItem[ nIdx ].m_nCnt > 1 && false == m_bItemSelect )
			{
				m_bItemSelect = true;
				CpUI_SelectBox.Show(true, nIndex, CpUI_SelectBox.SelectType.Pet);
				return;
			}
			
			// 1개 일 때 
			if ( m_InvenItem[ nIdx ].m_nCnt == 1 )
			{
				m_nItemSelectCount = 1;
			}
			
			// If the serial is already a material, the picks are merged. For example, stock 5 with
			// a material count of 2: choosing 3 gives a material of 5 and leaves 2 in stock, while
			// choosing 5 gives a material of 7 and removes the stock entry.
			for ( int i = 0; i < m_MaterialItemList.Count; i++ )
			{
				if ( m_MaterialItemList[ i ].m_nSerial == m_InvenItem[ nIdx ].m_nSerial )
				{
					if ( m_InvenItem[ nIdx ].m_nCnt - m_nItemSelectCount > 0 )
					{
						
						ListSlot slot;
						slot = new ListSlot();
						slot.m_nSerial			= m_InvenItem[ nIdx ].m_nSerial;
						slot.m_nCnt				= m_MaterialItemList[ i ].m_nCnt + m_nItemSelectCount;
						m_MaterialItemList.RemoveAt( i );
						m_MaterialItemList.Insert( i, slot );
						
						ListSlot slot2;
						slot2 = new ListSlot();
						slot2.m_nSerial			= m_InvenItem[ nIdx ].m_nSerial;
						slot2.m_nCnt			= m_InvenItem[ nIdx ].m_nCnt - m_nItemSelectCount ;
						m_InvenItem.RemoveAt( nIdx );
						m_InvenItem.Insert( nIdx, slot2 );

					}
					else
					{
						
						ListSlot slot;
						slot = new ListSlot();
						slot.m_nSerial			= m_InvenItem[ nIdx ].m_nSerial;
						slot.m_nCnt				= m_MaterialItemList[ i ].m_nCnt + m_nItemSelectCount;
						m_MaterialItemList.RemoveAt( i );
						m_MaterialItemList.Insert( i, slot );
						
						m_InvenItem.RemoveAt( nIdx );
					}
					m_CpUI_UnitUpgrade.UpdateUI();
					m_CpUI_UnitUpgrade.UpdateUI_CpUIList();
					return;
				}
			}
			
			// 장비 갯수가 0보다 클 때는 Slot을 그대로 지우지 않고 선택한 수만큼 뺀다
			if ( m_InvenItem[ nIdx ].m_nCnt - m_nItemSelectCount > 0)
			{

				ListSlot slot;
				slot = new ListSlot();
				slot.m_nSerial		= m_InvenItem[ nIdx ].m_nSerial;
				slot.m_nCnt			= m_nItemSelectCount;
				m_MaterialItemList.Add( slot );	
				
				ListSlot slot2;
				slot2 = new ListSlot();
				slot2.m_nSerial			= m_InvenItem[ nIdx ].m_nSerial;
				slot2.m_nCnt			= m_InvenItem[ nIdx ].m_nCnt - m_nItemSelectCount ;
				m_InvenItem.RemoveAt( nIdx );
				m_InvenItem.Insert( nIdx, slot2 );
			}
			else
			{
				// When the choice takes the whole stack, the material entry copies the stack's
				// count and the inventory entry is removed.
				ListSlot slot;
				slot = new ListSlot();
				slot.m_nSerial	= m_InvenItem[ nIdx ].m_nSerial;
				slot.m_nCnt		= m_InvenItem[ nIdx ].m_nCnt;	
				m_MaterialItemList.Add( slot );	

				m_InvenItem.RemoveAt( nIdx );	
			}

			m_CpUI_UnitUpgrade.UpdateUI();
			m_CpUI_UnitUpgrade.UpdateUI_CpUIList();
		}
	}
	
	// UnSelect Item.....................................................
	public static void UnSelectItem( int nIndex )
	{
		// Returns the whole material entry. It is merged into an existing stack with the same
		// serial, or appended if there is none, and the material entry is removed in both cases.
		if ( nIndex < 0 || nIndex >= m_MaterialItemList.Count )
		{
			return;
		}
		
		for ( int i = 0; i < m_InvenItem.Count; i++ )
		{
			if ( m_InvenItem[ i ].m_nSerial == m_MaterialItemList[ nIndex ].m_nSerial )
			{
				// 해제 시키려는 아이템이 인벤토리에 이미 있으면
				ListSlot slot;
				slot = new ListSlot();
				slot.m_nSerial		= m_InvenItem[ i ].m_nSerial;
				slot.m_nCnt			= m_InvenItem[ i ].m_nCnt + m_MaterialItemList[ nIndex ].m_nCnt;
				m_InvenItem.RemoveAt( i );
				m_InvenItem.Insert( i, slot );
				m_MaterialItemList.RemoveAt( nIndex );
				m_CpUI_UnitUpgrade.UpdateUI();
				m_CpUI_UnitUpgrade.UpdateUI_CpUIList();
				m_CpUI_UnitUpgrade.UpdateUI_UnitUpgradeInfo();
				return;
			}
		}
		// 인벤토리에 해제 시키는 아이템이 없으면
		m_InvenItem.Add( m_MaterialItemList[ nIndex ] );
		m_MaterialItemList.RemoveAt( nIndex );
		m_CpUI_UnitUpgrade.UpdateUI();
		m_CpUI_UnitUpgrade.UpdateUI_CpUIList();
		m_CpUI_UnitUpgrade.UpdateUI_UnitUpgradeInfo();
	}

	// Select Pet.......................................................
	public static void SelectPet( int nIndex )
	{
		// nIndex indexes CpUI_InvenUnitPopUp.m_aInven directly and is not bounds-checked here.
		// ProcClickInvenUnitPopUpSlot checks it before calling. This path always sets the base and
		// never adds a material.
		if ( CUnitInfo.CheckLvMax( CpUI_InvenUnitPopUp.m_aInven[ nIndex ] ) && m_lBaseUnit == 0 )
		{
			MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MSG_UNITUPGRADE00"));
			return;
		}
		// 베이스 유닛 선택......................................
		m_nLvPrev = (int)CpUI_InvenUnitPopUp.m_aInven[ nIndex ].data.byLevel;
		m_lBaseUnit = CpUI_InvenUnitPopUp.m_aInven[ nIndex ].data.Serial;
		Show(true, 1);
		m_CpUI_UnitUpgrade.UpdateUI_CpUIList();
	}

	// UnSelect Pet.......................................................
	public static void UnSelectPet( int nIndex )
	{
		// Works on m_MaterialUnitList but looks the entry up as a pet and returns it to
		// m_InvenPet. Remove deletes the first matching serial.
		if ( nIndex < 0 || nIndex >= m_MaterialUnitList.Count )
		{
			return;
		}
		
		CUnitInfo pCUnit = User.GetPet( m_MaterialUnitList[ nIndex ] );
		if ( pCUnit == null )
		{
			MsgBox.Open(eMsgBoxType.Dev, "UnSelectUnit", "[BUG]");
			return;
		}
		
		m_InvenPet.Add( pCUnit );
		m_MaterialUnitList.Remove( pCUnit.data.Serial );
		m_CpUI_UnitUpgrade.UpdateUI();
		m_CpUI_UnitUpgrade.UpdateUI_CpUIList();
		m_CpUI_UnitUpgrade.UpdateUI_UnitUpgradeInfo();
	}
	
	//.............................................................
	//
	// Send Upgrade Unit...... 업그레이드를 만약 하나라도 시켰으면 Confirm해서만 Unit Box를 닫을 수 있어야 한다..
	// 서버에 보냄..........................................................................
	public static void SendUpgradeUnit()
	{
		// The checks run in order: base selected, base found, at least one material, base below
		// maximum level, enough money, then the grade warning. Only after all of them is the
		// request sent.
		if ( m_lBaseUnit == 0 )
		{
			MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MESSAGE_6"));
			Tutorial.Tutorial_Exception(eTutorial_0.Upgrade_Unit_0);
			return;
		}
		
		CUnitInfo pUnit = User.GetUnit( m_lBaseUnit );
		if ( pUnit == null )
		{
			Tutorial.Tutorial_Exception(eTutorial_0.Upgrade_Unit_0);
			return;
		}

		if ( m_MaterialUnitList.Count == 0 )
		{
			MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MESSAGE_5"));
			Tutorial.Tutorial_Exception(eTutorial_0.Upgrade_Unit_0);
			return;
		}
		
		if ( CUnitInfo.CheckLvMax( pUnit ) )
		{	
			MsgBox.Open(eMsgBoxType.OneButtonWithImg, KW.Get("STR_MSG_ERRUPGRADEUNIT"), KW.Get("STR_OK"));
			Tutorial.Tutorial_Exception(eTutorial_0.Upgrade_Unit_0);
			return;
		}

		// Each material costs nUpgradeCost × (1 + 0.1 × level), truncated to an integer per
		// material. For example, a cost of 100 at level 5 gives 100 + 50 = 150.
		int nNeedMoney = 0;
		for ( int i = 0 ; i < m_MaterialUnitList.Count  ; i ++ )
		{
			if ( i >= (int)eCount.Unit )
			{
				break;
			}
			CUnitInfo pInfo = User.GetUnit( m_MaterialUnitList[i] );
			if ( pInfo == null || false == pInfo.IsValid() )
			{
				continue;
			}
			float fUpgradeCost = pInfo.tbl.nUpgradeCost;
			nNeedMoney += (int)(fUpgradeCost + (fUpgradeCost * pInfo.data.byLevel * 0.1f));
		}
		
		// Compares against the locally held money. The server's reply later overwrites nMoney in
		// RecvUpgradeUnit.
		if ( User.data.nMoney < nNeedMoney )
		{
			MsgBox.Open(eMsgBoxType.OneButton, KW.Get("HT_FRIEND_7_24"), KW.Get("STR_OK"));
			Tutorial.Tutorial_Exception(eTutorial_0.Upgrade_Unit_0);
			return;
		}
		
		// A material of Magic grade or higher opens a confirmation and returns. While a message
		// box is open this scan is skipped, so the same call goes on to send.
		if ( MsgBox.bShow == false )
		{
			for ( int i = 0; i < m_MaterialUnitList.Count ; i++ )
			{
				if ( i >= (int)eCount.Unit )
				{
					break;
				}
				CUnitInfo pInfo = User.GetUnit( m_MaterialUnitList[i] );
				if ( pInfo == null || false == pInfo.IsValid() )
				{
					continue;
				}
				if ( pInfo.tbl.grade >= eGrade.Magic )
				{
					MsgBox.Open( eMsgBoxType.TwoButton, KW.Get("STR_MSG_WARNINGUNITMAGIC"),KW.Get("STR_OK"), eCmd.UpgradeUnit );
					Tutorial.Tutorial_Exception(eTutorial_0.Upgrade_Unit_0);
					return;
				}
			}
		}
		

		
		// 서버에 강화를 요청한다........................................................
		UPGRADE_UNIT_REQ_C_TO_S send = new UPGRADE_UNIT_REQ_C_TO_S(true);
		send.UnitSerial = pUnit.data.Serial;
		send.byType = (byte)SEND_UPGRADE_UNIT.eUNIT;

		// Parses as (i < m_MaterialUnitList.Count) == true, which is the usual loop bound. It
		// stops at eCount.Unit entries.
		for ( int i = 0 ; i < m_MaterialUnitList.Count == true; ++i )
		{
			if ( i >=(int)eCount.Unit )
			{
				break;
			}
			CUnitInfo pInfo = User.GetUnit( m_MaterialUnitList[i] );
			if ( pInfo == null || false == pInfo.IsValid() )
			{
				continue;
			}
			send.aMaterial[i] = pInfo.data.Serial;
		}
		Net.Send(LINE.GAME, MSGT.USER, (short)PROTOCOL_USER.USER_UPGRADE_UNIT_REQ, send);
	}

	//..........................................................
	// 강화 완료 후 받음.........................................
	public static void RecvUpgradeUnit( ref UPGRADE_UNIT_RES_S_TO_C recv )
	{
		// 재료로 사용된 유닛 리스트 초기화
		m_MaterialUnitList.Clear();

		// 장착 UI Select List 초기화
		InvenUnit.SelectList.Clear();

		// 베이스 유닛이 만약 없으면 문제가 있다.......................
		CUnitInfo pUnit = User.GetUnit( recv.UpSerial );
		// If the base unit is not found, the handler returns before removing materials or changing
		// any stats.
		if ( pUnit == null )
		{
			return;
		}
			
		// 재료로 사용된 유닛 삭제........................................
		for ( int i = 0 ; i < (int)eCount.Unit ; i ++ )
		{
			User.RemoveUnit( recv.aMaterial[i] );
		}

		// UnitUpgrade Inven에서도 삭제..........................................
		for ( int i = 0 ; i < m_InvenUnit.Count; i ++ )
		{
			for ( int j = 0 ; j < (int)eCount.Unit ; j ++ )
			{
				if ( recv.aMaterial[j] == m_InvenUnit[ i ].data.Serial )
				{
					m_InvenUnit.RemoveAt( i );
				}
			}
		}
		
		// Hammer사용
		if ( recv.ItemSerial != 0 )
		{
			CItem pItem = User.GetItem( recv.ItemSerial, eFromType.Inven );
			if ( pItem != null )
			{
				// 갯수가 1개보다 많으면
				if ( pItem.m_Data.nCount > 1 )
				{
					pItem.m_Data.nCount--;
				}
				// 아이템 Init
				else
				{
					pItem.Init();
				}
			}
		}
		
		//..유닛 능력치를 활성화..
		pUnit.aAbility[(int)eAbility.Str] = CUnit.Calc_Str( pUnit );
		pUnit.aAbility[(int)eAbility.Dex] = CUnit.Calc_Dex( pUnit );
		pUnit.aAbility[(int)eAbility.Int] = CUnit.Calc_Int( pUnit );

		// 강화 전 능력치 설정....................................
		m_nAtkPrev = (int)CUnit.Calc_AD( pUnit );
		m_nDefPrev = (int)CUnit.Calc_ADDef( pUnit );
		m_nHpPrev = (int)CUnit.Calc_Health_Max( pUnit );
		m_nMagicPrev = (int)CUnit.Calc_AP( pUnit );
		m_nRegPrev = (int)CUnit.Calc_APReg( pUnit );
		m_nPowerPrev = CUnit.Calc_Power( pUnit );
		
		// 베이스 유닛에 대한 정보 갱신
		int nPrevLv = (int)pUnit.data.byLevel;
		// Experience, level and the user's money come from the server reply. The loop below may
		// then raise the level further from that experience.
		pUnit.data.nExp		= recv.nUpExp;
		pUnit.data.byLevel	= recv.byLevel;
		User.data.nMoney	= recv.nMoney;

		CUnitExpData pData = null;
		// Raises the level while the experience reaches the next level's total for the unit's
		// grade. It stops when the table has no next entry or the unit hits its maximum. For
		// example, level 10 with exp 1200, where level 11 needs 1000 and level 12 needs 1500, ends
		// at level 11.
		while ( true )
		{
			pData = UnitExpTbl.GetData( (int)pUnit.data.byLevel + 1 );
			if ( pData == null )
			{
				break;
			}
			
			// 도달할 수 있는 경험치 보다 높으면 더 Level이 오르지 않는 것을 체크해라......
			if ( pData.aNeedTotalExp[ (int)pUnit.tbl.grade ] > pUnit.data.nExp )
			{
				break;				
			}
			
			// Level 증가
			pUnit.data.byLevel++;
			
			// Max일 경우........................
			if ( CUnitInfo.CheckLvMax(pUnit))
			{
				break;
			}
		}
		      
		// 어느만큼 게이지가 올라갈지 
        pData = UnitExpTbl.GetData((int)pUnit.data.byLevel + 1);
        if (pData != null)
        {
            int grade			= (int)pUnit.tbl.grade;
			int nCurExp			= pUnit.data.nExp - pData.aPrevNeedTotalExp[grade];
            
            CpDebug.Log("nCurExp : " + nCurExp);
			
			int nNeedExp		= pData.aNeedTotalExp[grade] - pData.aPrevNeedTotalExp[grade];
			CpDebug.Log("aNeedTotalExp : " + pData.aNeedTotalExp[grade]);
			CpDebug.Log("aPrevNeedTotalExp : " + pData.aPrevNeedTotalExp[grade]);
			CpDebug.Log( "nNeedExp : " + nNeedExp );
            m_fTargetExpRate = (float)nCurExp / nNeedExp;
        }
        
		// 강화 시킨 후 count.............
		m_nLvUpCnt	= (int)pUnit.data.byLevel - nPrevLv;
		m_nLvPrev	= nPrevLv;
		m_nLvNext	= (int)pUnit.data.byLevel;

		// Level cap shown per grade. Legend adds 2 per byUpgrade, for example byUpgrade 3 gives
		// 76. A grade not listed here leaves m_nLvMax as it was.
		switch ( pUnit.tbl.grade )
		{
		case eGrade.Normal:
			m_nLvMax	= 20;
			break;
		case eGrade.Magic:
			m_nLvMax	= 30;
			break;
		case eGrade.Rare:
			m_nLvMax	= 40;
			break;
		case eGrade.Master:
			m_nLvMax	= 50;
			break;
		case eGrade.Unique:
			m_nLvMax	= 60;
			break;
		case eGrade.Legend:
			m_nLvMax	= 70 + (pUnit.data.byUpgrade * 2);
			break; 
		}

		// 변경된 능력치 적용............................................
		if ( nPrevLv < pUnit.data.byLevel )
		{
			pUnit.aAbility[(int)eAbility.Str] = CUnit.Calc_Str( pUnit );
			pUnit.aAbility[(int)eAbility.Dex] = CUnit.Calc_Dex( pUnit );
			pUnit.aAbility[(int)eAbility.Int] = CUnit.Calc_Int( pUnit );
			m_nAtkNext = (int)CUnit.Calc_AD( pUnit );
			m_nDefNext = (int)CUnit.Calc_ADDef( pUnit );
			m_nHpNext = (int)CUnit.Calc_Health_Max( pUnit );
			m_nMagicNext = (int)CUnit.Calc_AP( pUnit );
			m_nRegNext = (int)CUnit.Calc_APReg( pUnit );
			m_nPowerNext = CUnit.Calc_Power( pUnit );
			
			// 레벨이 올랐으니 두번쨰 UI를 보여준다...........................
			Show(true, 3);
			m_bLvUp	= true;
		}
		else
		{
			m_bLvUp	= false;
		}

		// 단계 수 초기화
		m_nStep = 0;

		// 파티에 속한 유닛일 수도 있으니 갱신을 한다...............
		for ( int i = 0 ; i < (int)eParty.CNT; i ++ )
		{
			User.aParty[i].UpdateParty();
		}

		// BattleMode
		if(SceneMgr.CurScene == eScene.Battle)
		{
			if ( m_bLvUp == true )
			{
				UnitMgr.ProcDestroyAlly();
				Stage.ProcCreateMyTeam();
			}
		}
		
		// Refreshes the tray's user info after the money change.
		CpUI_TrayUserInfo.UpdateUI_UserInfo();
	}



	//.............................................................
	//
	// Send Upgrade Pet...... 업그레이드를 만약 하나라도 시켰으면 Confirm해서만 Unit Box를 닫을 수 있어야 한다..
	// 서버에 보냄..........................................................................
	public static void SendUpgradePet()
	{
		// Same order of checks as SendUpgradeUnit, applied to the base pet and the item materials.
		if ( m_lBaseUnit == 0 )
		{
			MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MESSAGE_6"));
			Tutorial.Tutorial_Exception(eTutorial_0.Upgrade_Unit_0);
			return;
		}
		
		CUnitInfo pUnit = User.GetPet( m_lBaseUnit );
		if ( pUnit == null )
		{
			Tutorial.Tutorial_Exception(eTutorial_0.Upgrade_Unit_0);
			return;
		}
		
		if ( m_MaterialItemList.Count == 0 )
		{
			MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MESSAGE_5"));
			Tutorial.Tutorial_Exception(eTutorial_0.Upgrade_Unit_0);
			return;
		}
		
		if ( CUnitInfo.CheckLvMax( pUnit ) )
		{	
			MsgBox.Open(eMsgBoxType.OneButtonWithImg, KW.Get("STR_MSG_ERRUPGRADEUNIT"), KW.Get("STR_OK"));
			Tutorial.Tutorial_Exception(eTutorial_0.Upgrade_Unit_0);
			return;
		}
		
		int nNeedMoney = 0;
		for ( int i = 0 ; i < m_MaterialItemList.Count  ; i ++ )
		{
			if ( i >= (int)eCount.Unit )
			{
				break;
			}
			CItem pInfo = User.GetItem( m_MaterialItemList[i].m_nSerial );
			if ( pInfo == null || false == pInfo.IsValid() )
			{
				continue;
			}
			// Each material costs nCost × (1 + 0.1 × the item's byUpgrade), truncated per entry.
			// The stack count in m_nCnt does not enter this sum.
			float fCost = pInfo.m_Tbl.nCost;
			nNeedMoney += (int)(fCost + (fCost * pInfo.m_Data.byUpgrade * 0.1f));
		}
		
		if ( User.data.nMoney < nNeedMoney )
		{
			MsgBox.Open(eMsgBoxType.OneButton, KW.Get("HT_FRIEND_7_24"), KW.Get("STR_OK"));
			Tutorial.Tutorial_Exception(eTutorial_0.Upgrade_Unit_0);
			return;
		}
		
		if ( MsgBox.bShow == false )
		{
			for ( int i = 0; i < m_MaterialItemList.Count ; i++ )
			{
				if ( i >= (int)eCount.Unit )
				{
					break;
				}
				CItem pInfo = User.GetItem( m_MaterialItemList[i].m_nSerial );
				if ( pInfo == null || false == pInfo.IsValid() )
				{
					continue;
				}
				// The item grade is stored as an int, so it is compared with eGrade.Magic cast to
				// int.
				if ( pInfo.m_Tbl.nGrade >= (int)eGrade.Magic )
				{
					MsgBox.Open( eMsgBoxType.TwoButton, KW.Get("STR_MSG_WARNINGUNITMAGIC"),KW.Get("STR_OK"), eCmd.UpgradeUnit );
					Tutorial.Tutorial_Exception(eTutorial_0.Upgrade_Unit_0);
					return;
				}
			}
		}
		
		
		
		// 서버에 강화를 요청한다........................................................
		UPGRADE_UNIT_REQ_C_TO_S send = new UPGRADE_UNIT_REQ_C_TO_S(true);
		send.UnitSerial = pUnit.data.Serial;
		send.byType = (byte)SEND_UPGRADE_UNIT.ePET;
		
		// Each request slot carries the item serial and its chosen count, narrowed to ushort.
		for ( int i = 0 ; i < m_MaterialItemList.Count == true; ++i )
		{
			if ( i >=(int)eCount.Unit )
			{
				break;
			}
			CItem pInfo = User.GetItem( m_MaterialItemList[i].m_nSerial );
			if ( pInfo == null || false == pInfo.IsValid() )
			{
				continue;
			}
			send.aItem[i].Serial = pInfo.m_Data.Serial;
			send.aItem[i].wCnt	 = (ushort)m_MaterialItemList[i].m_nCnt;
		}
		Net.Send(LINE.GAME, MSGT.USER, (short)PROTOCOL_USER.USER_UPGRADE_UNIT_REQ, send);
	}
	
	//..........................................................
	// 강화 완료 후 받음.........................................
	public static void RecvUpgradePet( ref UPGRADE_UNIT_RES_S_TO_C recv )
	{
		// 재료로 사용된 아이템 리스트 초기화
		m_MaterialItemList.Clear();
		
		// 장착 UI Select List 초기화
		InvenItem.m_SelectList_Item.Clear();
		
		// 베이스 유닛이 만약 없으면 문제가 있다.......................
		CUnitInfo pUnit = User.GetPet( recv.UpSerial );
		if ( pUnit == null )
		{
			return;
		}
		
		// 재료로 사용된 아이템 삭제........................................
		for ( int i = 0 ; i < (int)eCount.Unit; ++i )
		{
			CItem pItem = User.GetItem( recv.aItem[i].Serial );
			User.RemoveItem( pItem, (int)recv.aItem[i].wCnt  );
		}

		// Hammer사용
		if ( recv.ItemSerial != 0 )
		{
			CItem pItem = User.GetItem( recv.ItemSerial, eFromType.Inven );
			if ( pItem != null )
			{
				// 갯수가 1개보다 많으면
				if ( pItem.m_Data.nCount > 1 )
				{
					pItem.m_Data.nCount--;
				}
				// 아이템 Init
				else
				{
					pItem.Init();
				}
			}
		}
		
		//..유닛 능력치를 활성화..
		pUnit.aAbility[(int)eAbility.Str] = CUnit.Calc_Str( pUnit );
		pUnit.aAbility[(int)eAbility.Dex] = CUnit.Calc_Dex( pUnit );
		pUnit.aAbility[(int)eAbility.Int] = CUnit.Calc_Int( pUnit );
		
		// 강화 전 능력치 설정....................................
		m_nAtkPrev = (int)CUnit.Calc_AD( pUnit );
		m_nDefPrev = (int)CUnit.Calc_ADDef( pUnit );
		m_nHpPrev = (int)CUnit.Calc_Health_Max( pUnit );
		m_nMagicPrev = (int)CUnit.Calc_AP( pUnit );
		m_nRegPrev = (int)CUnit.Calc_APReg( pUnit );
		m_nPowerPrev = CUnit.Calc_Power( pUnit );
		
		// 베이스 유닛에 대한 정보 갱신
		int nPrevLv = (int)pUnit.data.byLevel;
		pUnit.data.nExp		= recv.nUpExp;
		pUnit.data.byLevel	= recv.byLevel;
		User.data.nMoney	= recv.nMoney;
		
		CUnitExpData pData = null;
		while ( true )
		{
			pData = UnitExpTbl.GetData( (int)pUnit.data.byLevel + 1 );
			if ( pData == null )
			{
				break;
			}
			
			// 도달할 수 있는 경험치 보다 높으면 더 Level이 오르지 않는 것을 체크해라......
			if ( pData.aNeedTotalExp[ (int)pUnit.tbl.grade ] > pUnit.data.nExp )
			{
				break;				
			}
			
			// Level 증가
			pUnit.data.byLevel++;
			
			// Max일 경우........................
			if ( CUnitInfo.CheckLvMax(pUnit))
			{
				break;
			}
		}
		
		// 어느만큼 게이지가 올라갈지 
		pData = UnitExpTbl.GetData((int)pUnit.data.byLevel + 1);
		if (pData != null)
		{
			int grade			= (int)pUnit.tbl.grade;
			int nCurExp			= pUnit.data.nExp - pData.aPrevNeedTotalExp[grade];
			
			CpDebug.Log("nCurExp : " + nCurExp);
			
			int nNeedExp		= pData.aNeedTotalExp[grade] - pData.aPrevNeedTotalExp[grade];
			CpDebug.Log("aNeedTotalExp : " + pData.aNeedTotalExp[grade]);
			CpDebug.Log("aPrevNeedTotalExp : " + pData.aPrevNeedTotalExp[grade]);
			CpDebug.Log( "nNeedExp : " + nNeedExp );
			m_fTargetExpRate = (float)nCurExp / nNeedExp;
		}
		
		// 강화 시킨 후 count.............
		m_nLvUpCnt	= (int)pUnit.data.byLevel - nPrevLv;
		m_nLvPrev	= nPrevLv;
		m_nLvNext	= (int)pUnit.data.byLevel;
		
		switch ( pUnit.tbl.grade )
		{
		case eGrade.Normal:
			m_nLvMax	= 20;
			break;
		case eGrade.Magic:
			m_nLvMax	= 30;
			break;
		case eGrade.Rare:
			m_nLvMax	= 40;
			break;
		case eGrade.Master:
			m_nLvMax	= 50;
			break;
		case eGrade.Unique:
			m_nLvMax	= 60;
			break;
		case eGrade.Legend:
			m_nLvMax	= 70 + (pUnit.data.byUpgrade * 2);
			break; 
		}
		
		// 변경된 능력치 적용............................................
		if ( nPrevLv < pUnit.data.byLevel )
		{
			pUnit.aAbility[(int)eAbility.Str] = CUnit.Calc_Str( pUnit );
			pUnit.aAbility[(int)eAbility.Dex] = CUnit.Calc_Dex( pUnit );
			pUnit.aAbility[(int)eAbility.Int] = CUnit.Calc_Int( pUnit );
			m_nAtkNext = (int)CUnit.Calc_AD( pUnit );
			m_nDefNext = (int)CUnit.Calc_ADDef( pUnit );
			m_nHpNext = (int)CUnit.Calc_Health_Max( pUnit );
			m_nMagicNext = (int)CUnit.Calc_AP( pUnit );
			m_nRegNext = (int)CUnit.Calc_APReg( pUnit );
			m_nPowerNext = CUnit.Calc_Power( pUnit );
			
			// 레벨이 올랐으니 두번쨰 UI를 보여준다...........................
			Show(true, 3);
			m_bLvUp	= true;
		}
		else
		{
			m_bLvUp	= false;
		}
		
		// 단계 수 초기화
		m_nStep = 0;
		
		// 파티에 속한 유닛일 수도 있으니 갱신을 한다...............
		for ( int i = 0 ; i < (int)eParty.CNT; i ++ )
		{
			User.aParty[i].UpdateParty();
		}
		
		// BattleMode
		if(SceneMgr.CurScene == eScene.Battle)
		{
			if ( m_bLvUp == true )
			{
				UnitMgr.ProcDestroyAlly();
				Stage.ProcCreateMyTeam();
			}
		}
		
		CpUI_TrayUserInfo.UpdateUI_UserInfo();
	}

	
	// Inven Unit Popup...................................................
	public static void ProcClickInvenUnitPopUpSlot( int nUIIdx )
	{
		// Both windows must be open. A click on an out-of-range or invalid entry returns without
		// closing the popup.
		if ( m_CpUI_InvenUnitPopUp == null || m_CpUI_UnitUpgrade == null)
		{
			return;
		}
		
		int nIdx = m_CpUI_InvenUnitPopUp.m_CpUIList.GetDataIdx(nUIIdx);
		if ( nIdx < 0 || nIdx >= CpUI_InvenUnitPopUp.m_aInven.Count )
		{
			return;
		}
		
		if ( false == CpUI_InvenUnitPopUp.m_aInven[ nIdx ].IsValid() )
		{
			return;
		}

		switch ( CpUI_InvenUnitPopUp.m_eUIState )
		{
		case CpUI_InvenUnitPopUp.eUIState.Default:
			break;
		// In Pet mode the base serial is set before SelectPet runs. SelectPet's maximum-level
		// check only runs while no base is set, so it does not apply on this path.
		case CpUI_InvenUnitPopUp.eUIState.UnitUpgradeSelect:
			if ( m_eUpGradeUnit == eUpGradeUnit.Pet )
			{
				m_lBaseUnit = CpUI_InvenUnitPopUp.m_aInven[ nIdx ].data.Serial;
			}
			
			SelectPet( nIdx );
			
			break;
		}
		// After any valid click, whatever the popup state, the popup is closed with the Default
		// state.
		CpUI_InvenUnitPopUp.Show( false, CpUI_InvenUnitPopUp.eUIState.Default );
	}
	public static void OpenInvenUnitPopUp( int nUIState )
	{
		// The returned popup reference is stored, and ProcClickInvenUnitPopUpSlot needs it to read
		// the clicked row.
		m_CpUI_InvenUnitPopUp = CpUI_InvenUnitPopUp.Show(true, (CpUI_InvenUnitPopUp.eUIState)nUIState);
	}
	
	public static void CloseInvenUnitPopUp()
	{
		// Stores whatever Show returns when hiding the popup.
		m_CpUI_InvenUnitPopUp = CpUI_InvenUnitPopUp.Show( false, CpUI_InvenUnitPopUp.eUIState.Default );
	}
	
}

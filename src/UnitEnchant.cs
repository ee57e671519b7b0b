/*
 * Drives unit enchanting on the client through static state: the base unit's serial, the open
 * enchant window and the unit picker. Choosing a unit in the picker sets the base unit.
 * SendUnitEnchantReq checks the enchant cap, gold and material, asks for confirmation and then
 * sends UNIT_ENCHANT_REQ. RecvUnitEnchantRes applies the server's money, unit data and material
 * counts and resets the window. Gold and material costs per target level come from two fixed
 * tables.
 */
using System;
using UnityEngine;
using NETWORK.Protocol;
using NETWORK;

//------------------------------------------------------------------------
// 유닛 강화
//------------------------------------------------------------------------
public class UnitEnchant
{
	//____________________________________________________________________
	public static long					m_lBaseUnit				= 0;			
	public static eUnitDataType			m_eUnit					= eUnitDataType.Unit;
	
	//____________________________________________________________________
	public static CpUI_UnitEnchant		m_CpUI_UnitEchant		= null;
	public static CpUI_InvenUnitPopUp	m_CpUI_InvenUnitPopUp	= null;

	//____________________________________________________________________
	public static long					m_MaterialUnit			= 0;
	
	//________________________________________________________________________________________________________________________________
	// ○ show off
	public static void Show( bool bShow, int nState = 0, bool bDestroyImmediately = false )
	{
		m_CpUI_UnitEchant = CpUI_UnitEnchant.Show( bShow, (CpUI_UnitEnchant.eState)nState, bDestroyImmediately );
	}
	
	//________________________________________________________________________________________________________________________________
	// ○ send msg
	public static void SendUnitEnchantReq()
	{
		// The window's log string is compared exactly with "Impossible Enchant"; on a match
		// STR_ENHANCE07 is shown and nothing is sent.
		string strLog = m_CpUI_UnitEchant.CompareRetuenLog();

		if( strLog == "Impossible Enchant")
		{
			MsgBox.Open(eMsgBoxType.OneButton, KW.Get( "STR_ENHANCE07" ), ("default"), (eCmd.CloseMsgBox), (eCmd.CloseMsgBox), ("default"), ("default"),  ("default"),-1, -1,  "default", eGrade.CNT );
			return;
		}

		// 1. 유닛정보와 아이템정보 찾음
		CUnitInfo pBaseUnitInfo	= User.GetUnit( m_lBaseUnit );
		
		// An unknown unit, a missing table, or an enchant level of 10 or more returns with no
		// message.
		if ( pBaseUnitInfo == null || pBaseUnitInfo.tbl == null || pBaseUnitInfo.data.byEnchant >= 10 )
			return;
		
		// 2. 조건확인 - 골드량: 소모골드 수량 부족 
		int nNeedGold = GetEnchantNeedGoldCost( pBaseUnitInfo.data.byEnchant + 1 );
		if ( User.data.nMoney < nNeedGold )
		{
			MsgBox.Open( eMsgBoxType.OneButton, KW.Get("STR_ENHANCE04"), ("default"),(eCmd.CloseMsgBox), (eCmd.CloseMsgBox),  ("default"), ("default"),  ("default"),-1, -1,  "default", eGrade.CNT );			
			return;
		}
		
		// 3. 조건확인 - 아이템: 소모아이템 수량 부족
		CItemData tMatData = ItemTbl.GetData(pBaseUnitInfo.tbl.strEnchantMaterial);
		if ( tMatData == null )
		{
			MsgBox.Open( eMsgBoxType.OneButton, KW.Get("STR_ENHANCE04"), ("default"),(eCmd.CloseMsgBox), (eCmd.CloseMsgBox),  ("default"), ("default"),  ("default"),-1, -1,  "default", eGrade.CNT );			
			return;
		}
		
		// 4. 조건확인 - 아이템: 필요한 재료수량과 재료파편수량 비교
		int nNeedMatCnt				= GetEnchantNeedMaterialCount( pBaseUnitInfo.data.byEnchant + 1 );
		int nHaveMatCnt				= User.GetPieceCnt(tMatData);
		int nHavePieceCnt			= User.GetPieceCnt( (ushort)ePieceType.UnitSoul );
		int MatCnt					= 0;
		// Example: needing 35 with 20 material and 30 UnitSoul pieces passes (50 ≥ 35), and MatCnt
		// becomes the 15 souls to be used, shown in STR_ENHANCE02; with 20 material and 10 souls
		// the check fails.
		if ( nHaveMatCnt + nHavePieceCnt < nNeedMatCnt )
		{
			MsgBox.Open( eMsgBoxType.OneButton, KW.Get("STR_ENHANCE03"), ("default"),(eCmd.CloseMsgBox), (eCmd.CloseMsgBox),  ("default"), ("default"),  ("default"),-1, -1,  "default", eGrade.CNT );			
			return;
		}
		else if ( nNeedMatCnt > nHaveMatCnt )
		{
			MatCnt = nNeedMatCnt - nHaveMatCnt;		
		}
		
		// 5. 강화 요청
		if ( !MsgBox.bShow )
		{
			// With no message box open, this call only opens the confirm box with
			// eCmd.UEN_ClickUnitEnchant and returns; the request is sent only by a call made while
			// a box is showing.
			string str;
			if ( MatCnt > 0 )
			{
				str = string.Format( KW.Get("STR_ENHANCE02"), MatCnt );
			}
			else
			{
				str = KW.Get("STR_ENHANCE01");
			}
			
			MsgBox.Open( eMsgBoxType.TwoButton, str, "default"
			            , eCmd.UEN_ClickUnitEnchant
			            , eCmd.CloseMsgBox, "default", "default", "default", -1, -1, "default", eGrade.CNT );
			return;
		}
		
		// Only the base unit's serial goes into the request.
		UNIT_ENCHANT_REQ_C_TO_S req			= new UNIT_ENCHANT_REQ_C_TO_S( true );
		req.EnchantUnit						= m_lBaseUnit;
		
		// 패킷 전송
		Net.Send
		(
			LINE.GAME, MSGT.USER, (byte)(eProtocol_Cmd.UNIT_ENCHANT_REQ), req
		);
	}
	//________________________________________________________________________________________________________________________________
	// ○ request rsp
	public static void RecvUnitEnchantRes( ref UNIT_ENCHANT_RES_S_TO_C recv )
	{
		//마지막 골드량 저장 
		User.data.nMoney = recv.nMoney;
		// The money is overwritten with the server's total before the tray UI refreshes.
		CpUI_TrayUserInfo.UpdateUI_UserInfo();

		// 1) 유닛찾기
		CUnitInfo info = User.GetUnit( recv.EnchantUnit.Serial );
		if ( info != null )
		{
			// The unit's data is replaced by the response, and an unknown serial is ignored.
			info.UpdateData( new UNIT_DATA( recv.EnchantUnit ), false );
		}
		
		// 2) 강화재료 업데이트
		for ( int i=0; i<2; ++i )
		{
			// For each of the two material entries, a count of 0 empties the slot with Init;
			// otherwise the count becomes the server's value.
			CItem pItem = User.GetPiece( recv.aMatItem[i].Serial );
			if ( pItem == null || !pItem.IsValid() )
				continue;
			
			// 1. 소모한 경우 아이템은 0
			if ( recv.aMatItem[i].wCnt == 0 )
			{
				pItem.Init();
			}
			// 2. 갯수를 가지는 경우
			else
			{
				pItem.m_Data.nCount = recv.aMatItem[i].wCnt;
			}
		}
		
		// 3) 화면 업데이트 
		CpUI_UnitEnchant.UIState = CpUI_UnitEnchant.eState.BaseUnit;
		// The window returns to the BaseUnit state at step 0. m_lBaseUnit is unchanged, so the
		// same unit stays selected.
		CpUI_UnitEnchant.m_nStep = 0;
	}
	//________________________________________________________________________________________________________________________________
	public static int GetEnchantNeedGoldCost( int nEnchant )
	{
		// Levels 1 to 10 have fixed costs, and any other level costs 1,000,000.
		switch ( nEnchant )
		{
		case 1: return 5000;
		case 2: return 20000;
		case 3: return 35000;
		case 4: return 50000;
		case 5: return 75000;
		case 6: return 100000;
		case 7: return 250000;
		case 8: return 500000;
		case 9: return 750000;
		case 10: return 1000000;
		}
		return 1000000;
	}
	//________________________________________________________________________________________________________________________________
	public static int GetEnchantNeedMaterialCount( int nEnchant )
	{
		// Levels 1 to 10 have fixed counts, and any other level needs 200.
		switch ( nEnchant )
		{
		case 1: return 5;
		case 2: return 20;
		case 3: return 35;
		case 4: return 50;
		case 5: return 75;
		case 6: return 100;
		case 7: return 125;
		case 8: return 150;
		case 9: return 175;
		case 10: return 200;
		}
		return 200;
	}
	//________________________________________________________________________________________________________________________________
	public static void ProcClickInvenUnitPopUpSlot( int nUIIdx )
	{
		if ( m_CpUI_InvenUnitPopUp == null || m_CpUI_UnitEchant == null )
			return;
		
		// The visible slot index is mapped to a data index, and indexes out of range or invalid
		// entries are ignored.
		int nDataIdx = m_CpUI_InvenUnitPopUp.m_CpUIList.GetDataIdx( nUIIdx );
		if ( nDataIdx < 0 || nDataIdx >= CpUI_InvenUnitPopUp.m_aInven.Count )
			return;
		
		if ( !CpUI_InvenUnitPopUp.m_aInven[ nDataIdx ].IsValid() )
			return;
		
		// The material unit is reset in every UI state, before the switch.
		m_MaterialUnit = 0;
		
		switch ( CpUI_InvenUnitPopUp.m_eUIState )
		{
		case CpUI_InvenUnitPopUp.eUIState.Default				:
			break;
		case CpUI_InvenUnitPopUp.eUIState.EnchantEnableUnit		:
			
			// Only in the EnchantEnableUnit state is the base unit replaced, after which the
			// window is redrawn and the picker closes.
			CpUI_UnitEnchant.UIState = CpUI_UnitEnchant.eState.BaseUnit;
			
			// 베이스 유닛 교체
			m_lBaseUnit = CpUI_InvenUnitPopUp.m_aInven[ nDataIdx ].data.Serial;
			
			m_CpUI_UnitEchant.UpdateUI();
			
			CloseInvenUnitPopUp();
			
			break;
		}
	}
	//________________________________________________________________________________________________________________________________
	public static void OpenInvenUnitPopUp( int nUIState )
	{
		m_CpUI_InvenUnitPopUp = CpUI_InvenUnitPopUp.Show( true, (CpUI_InvenUnitPopUp.eUIState)nUIState );
	}
	//________________________________________________________________________________________________________________________________
	public static void CloseInvenUnitPopUp()
	{
		// Closing stores Show's return value, the same way opening does.
		m_CpUI_InvenUnitPopUp = CpUI_InvenUnitPopUp.Show( false, (CpUI_InvenUnitPopUp.eUIState)CpUI_InvenUnitPopUp.eUIState.Default );
	}
}

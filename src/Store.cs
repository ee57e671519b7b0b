/*
 * Runs the in-game shop: it sorts the store table into per-tab lists, checks funds, free slots,
 * purchase windows and subscription state, and sends purchase requests or starts a platform
 * payment for cash items. Selection state is shared through static fields. A list index picked in
 * the UI becomes m_StoreData, and the send, confirm and receive methods all read m_StoreData
 * afterwards, so it must be set before any of them runs. Most purchases take two calls on the same
 * entry point: the first opens a price confirmation box, and the second, made while that box is
 * showing, sends the request. Server replies update the user's balances, the period flags and the
 * gacha result slots. For multi-pulls, ProcShowGacha11Unit then shows the results one at a time,
 * and CloseStoreReward advances it.
 */
using UnityEngine;
using System.Collections.Generic;
using NETWORK;
using NETWORK.Protocol;
using System;

/// <summary>
/// Static-only facade. Every member is static, so the whole shop shares one selection and result
/// state.
/// </summary>
public class Store
{
	//과금 테이블
	public static List< CStoreData >[]  m_aItem = new List< CStoreData >[ 13 ];
	/// <summary>
	/// Eleven result slots for a multi-pull, walked by ProcShowGacha11Unit. The array stays null
	/// until Init runs, so any gacha receive before Init would fail.
	/// </summary>
	public static REWARD[]              m_aGacha = null;

	//UI 제어 변수
	public static CpUI_Store		m_CpUI_Store = null;
	/// <summary>
	/// Friend-picker panel opened by ShowFriendList. SelectFriendFromFriendList reads its list to
	/// turn a row into a friend index.
	/// </summary>
	public static CpUI_Store_FriendList	m_CpUI_Store_FriendList = null;
	public static CpUI_Store_Gift		m_CpUI_Store_Gift = null;
	/// <summary>
	/// Cursor into m_aGacha for the multi-pull reveal. -1 means no reveal is in progress; 0 to 10
	/// is the next slot to try.
	/// </summary>
	public static int			m_nGachaIdx = -1;
	/// <summary>
	/// The row currently being bought or gifted. Confirm boxes, SendUseStore, InvenCheck's pet
	/// check and the result popup in RecvUseStoreRes all read this field, not a parameter.
	/// </summary>
	public static CStoreData		m_StoreData = null;
	public static int			m_nFriendIndex = -1;//받을 유저의 인덱스
	/// <summary>
	/// Last revealed unit, item or card, plus its table row. The reward panel reads these after
	/// CpUI_Store_Reward.Show is called; they are overwritten on each reveal.
	/// </summary>
	public static ITEM_DATA			m_ItemData;
	public static CItemData			m_ItemTbl;
	public static UNIT_DATA			m_UnitData;
	public static CUnitData			m_UnitTbl;
	public static CARD_DATA			m_CardData;
	public static CItemData			m_CardTbl;

	public static string[]			m_strStorePrice = new string[ 40 ];
	public static string			m_strNationCode = string.Empty;
	public static string			m_strNStorePrice = string.Empty;

	/// <summary>
	/// Table index of the gacha row that SendUseGaChaReq resolved from the base box and the pull
	/// count.
	/// </summary>
	public static int			m_nCurBuyGacha = 0;
	public static string			m_strHelp = string.Empty;
	public static string			m_strTitle = string.Empty;
	public static CItem			m_ResetItem;
	public static CItem			m_BaseItem = new CItem();
	/// <summary>
	/// FIFO queue of event units. ProcShowEventUnit removes the head each time it shows one.
	/// </summary>
	public static List< CUnitData >	m_aEventUnitTbl = new List< CUnitData >();
	public static bool			m_bEventUnit = false;

	/// <summary>
	/// Set once a subscription status reply has been applied.
	/// </summary>
	public static bool m_bCheckSubscribe = false;
	/// <summary>
	/// One flag per subscription product. true makes CheckSubscribe refuse the purchase. The flags
	/// are set from RecvCheckSubscribeRes, and RecvUseStoreRes sets them to true when a
	/// subscription is bought.
	/// </summary>
	public static bool m_bFirstProduct = true;
	public static bool m_bSecendProduct = true;
	public static bool m_bThirdProduct = true;
	public static bool m_bFourthProduct = true;
	public static bool m_bFifthProduct = true;

	// 초기화
	public static void Init()
	{
		// Rebuilds the eleven gacha slots and empties all tab lists. It has to run after StoreTbl
		// is loaded, or the tabs stay empty.
		m_aGacha = new REWARD[ 11 ];

		for ( int k = 0; k < 11; k++ )
			m_aGacha[ k ] = new REWARD( true );

		for ( int i = 0 ; i < 13 ; i++ ) 
		{
			// 과금, 멤버쉽, 무료, 강화, 진화, 수면, 포획, 친밀, 개미굴, 부화장, 쿠폰 하우스 , 기분, 뽑기
			m_aItem[i] = new List< CStoreData >();
		}
		//과금정보
		Dictionary< int , CStoreData >.Enumerator enumerator = StoreTbl.m_mapData.GetEnumerator();
		// The loop walks the dictionary with an explicit enumerator, for Count steps. Rows whose
		// estore value falls outside 0..12 are silently left out of every tab. Order within a tab
		// follows the dictionary's enumeration order.
		for ( int i = 0 ; i < StoreTbl.m_mapData.Count ; i++ )
		{
			// MoveNext must come before reading Current. Without it, the first Current read would
			// be invalid.
			enumerator.MoveNext();
			if( (int)enumerator.Current.Value.estore >= 0 && (int)enumerator.Current.Value.estore < 13 )
				m_aItem[(int)enumerator.Current.Value.estore].Add(enumerator.Current.Value);
		}
	}

	/// <summary>
	/// The store counts as shown exactly when the panel handle is non-null.
	/// </summary>
	public static bool IsShow()
	{
		if( m_CpUI_Store == null )
			return false;
		return true;
	}

	/// <summary>
	/// Stores whatever CpUI_Store.Show returns, so the handle tracks the panel's state after each
	/// call.
	/// </summary>
	public static void Show( bool bShow , int nState =0 )
	{
		m_CpUI_Store = CpUI_Store.Show( bShow , nState , false );
	}

	/// <summary>
	/// Before the friend list opens for gifting, checks that the user can pay for the row selected
	/// in the store (CpUI_Store.m_nCurrDataIdx in the current tab). This check runs for bShow false
	/// as well, including the call from SelectFriendFromFriendList.
	/// </summary>
	public static void ShowFriendList( bool bShow )
	{
		int nIdx = CpUI_Store.m_nCurrDataIdx;
		// Only Gem, Gold, GP and HeroCoin are checked here. Cash and every other currency pass
		// straight through. Each shortfall shows a one-button box with its own text key and stops
		// the method.
		switch( m_aItem[ (int)CpUI_Store.m_UIState ][ nIdx ].emoney )
		{
		case eMoneyType.Gem:
			if( User.data.nGem < m_aItem[ (int)CpUI_Store.m_UIState ][ nIdx ].fCost )
			{
				MsgBox.Open( eMsgBoxType.OneButton , KW.Get( "STR_MESSAGE_27_6" ) , "default" , eCmd.CloseMsgBox , eCmd.CloseMsgBox , "default" , "default" , "default" ,-1 , -1 , "default" , eGrade.CNT );
				return;
			}
			break;
		case eMoneyType.Gold:
			if( User.data.nMoney < m_aItem[ (int)CpUI_Store.m_UIState ][ nIdx ].fCost )
			{
				MsgBox.Open( eMsgBoxType.OneButton , KW.Get( "HT_FRIEND_7_24" ) , "default" , eCmd.CloseMsgBox , eCmd.CloseMsgBox , "default" , "default" , "default" ,-1 , -1 , "default" , eGrade.CNT );
				return;
			}
			break;
		case eMoneyType.GP:
			if( User.data.nGp < m_aItem[ (int)CpUI_Store.m_UIState ][ nIdx ].fCost )
			{
				MsgBox.Open( eMsgBoxType.OneButton , KW.Get( "STR_MESSAGE_27_7" ) , "default" , eCmd.CloseMsgBox , eCmd.CloseMsgBox , "default" , "default" , "default" ,-1 , -1 , "default" , eGrade.CNT );
				return;
			}
			break;
		case eMoneyType.HeroCoin:
			if( User.data.nHCoin < m_aItem[ (int)CpUI_Store.m_UIState ][ nIdx ].fCost )
			{
				MsgBox.Open( eMsgBoxType.OneButton , KW.Get( "STR_MESSAGE_27_5" ) , "default" , eCmd.CloseMsgBox , eCmd.CloseMsgBox , "default" , "default" , "default" ,-1 , -1 , "default" , eGrade.CNT );
				return;
			}
			break;
		}
		// The row is read again after the checks and kept in m_StoreData, which ShowGiftBox later
		// uses for the name and icon.
		CStoreData storeData = m_aItem[ (int)CpUI_Store.m_UIState ][ CpUI_Store.m_nCurrDataIdx ];
		if( storeData == null )
		{
			return;
		}
		m_StoreData = storeData;
		m_CpUI_Store_FriendList = CpUI_Store_FriendList.Show( bShow );
	}

	/// <summary>
	/// Opens, or on false closes, the gift confirmation for m_StoreData to the friend at
	/// m_nFriendIndex. Confirming issues eCmd.GI_SendGift. The nState argument is not read.
	/// </summary>
	public static void ShowGiftBox( bool bShow, eStoreUIState nState )
	{
		if( bShow == false )
		{
			MsgBox.Close();
			return;
		}

		// Item rows take their icon and grade from ItemTbl by GachaCode. If the item is missing,
		// the defaults ("default" icon, eGrade.CNT) stay. All other reward types use the row's own
		// icon and no grade.
		string szIconCode = "default";
		eGrade eRewardGrade = eGrade.CNT;

		if (m_StoreData.itemType == eRewardType.Item)
		{
			CItemData data = ItemTbl.GetData(m_StoreData.GachaCode);
			if( data != null)
			{
				eRewardGrade = (eGrade)data.nGrade;
				szIconCode = data.iconResCode;
			}
		}
		else szIconCode = m_StoreData.IconCode;

		// Fills the friend's name into the localized format string and the row name in the current
		// language, and passes both to the two-button confirm box.
		MsgBox.Open( eMsgBoxType.ConfirmItem_TwoBtn , 
			String.Format( KW.Get( "STR_MESSAGE_27_33" ) , User.FriendList[ m_nFriendIndex ].data.szFriendName ) , 
			m_StoreData.Name[ (int)Main.m_eLanguage ],
			eCmd.GI_SendGift , eCmd.CloseMsgBox , 
			"default" , "default" , "default" ,
			-1 , -1 ,
			szIconCode,
			eRewardGrade );
	}

	/// <summary>
	/// Converts the clicked visible row into a data index through the friend panel's list. The
	/// result is stored in m_nFriendIndex, which ShowGiftBox then uses.
	/// </summary>
	public static void SelectFriendFromFriendList( int nIndex )
	{
		m_nFriendIndex = m_CpUI_Store_FriendList.m_CpUIList.GetDataIdx( nIndex );
		// Indexes FriendList directly with the mapped value; a null entry only logs and aborts.
		if( User.FriendList[ m_nFriendIndex ] == null )
		{
			CpDebug.Log( "큰일남 FriendList 잘못된 인덱스" );
			return;
		}
		// Closes the picker first, then opens the gift confirm, so the confirm is the only box
		// showing.
		ShowFriendList( false );
		ShowGiftBox( true, eStoreUIState.Confirm_UI );
	}

	// 뽑기창 닫기
	public static void CloseStoreReward()
	{
		// Shows the next multi-pull result first. Only when no reveal remains does it hide the
		// reward panel, and it starts gacha tutorial step 3 once steps 0 to 2 are done and 3 is
		// not.
		if( ProcShowGacha11Unit() == false )
		{
			CpUI_Store_Reward.Show(false, eRewardType.CNT);

			if ( !Tutorial.CheckTutorial(eTutorial_0.Gacha_Unit_3) &&
				Tutorial.CheckTutorial(eTutorial_0.Gacha_Unit_0) &&
				Tutorial.CheckTutorial(eTutorial_0.Gacha_Unit_1) &&
				Tutorial.CheckTutorial(eTutorial_0.Gacha_Unit_2) )
			{
				Tutorial.StartTutorial(eTutorial_0.Gacha_Unit_3);
			}
		}

		// When the store panel is closed, for example after a reward reached from elsewhere,
		// queued event units are shown next. The reward panel is hidden once the queue is empty.
		if( m_CpUI_Store == null )
		{
			if( ProcShowEventUnit() == false)
				CpUI_Store_Reward.Show(false, eRewardType.CNT);
		}

		// The store list is refreshed after every close, so availability and prices reflect the
		// new balances.
		CpUI_Store.UpdateList();
	}

	//스킵하기
	public static void ProcSkipStoreResult()
	{
		// The first skip only fast-forwards the reward effect. A skip while no effect is left to
		// skip, which UpdateUi_Effect_Skip reports as false, closes the result as CloseStoreReward
		// does.
		if( !CpUI_Store_Reward.UpdateUi_Effect_Skip() )
		{
			CloseStoreReward();
		}
	}

	#region 송신

	/// <summary>
	/// Returns the product id exactly as given.
	/// </summary>
	public static string ConvertPID( string StorePid )
	{
		return StorePid;
	}

	/// <summary>
	/// Sends the purchase for m_StoreData. Cash rows start a platform payment through
	/// sdAndroidStoreManager. Every other currency sends a USE_STORE request to the game server.
	/// </summary>
	public static void SendUseStore( int nValue )
	{
		if( m_StoreData != null )
		{
			if( m_StoreData.emoney == eMoneyType.Cash )
			{
				// For the three linked cash codes, nValue picks the variant: 0 gives PaStore09, 1
				// gives PaStore10 and 2 gives PaStore11. Any other value keeps the selected row.
				if(m_StoreData.Code == "PaStore09" || m_StoreData.Code == "PaStore10" || m_StoreData.Code == "PaStore11")
				{
					if(nValue == 1)
					{
						m_StoreData = StoreTbl.GetData("PaStore10");
					}
					else if(nValue == 0)
					{
						m_StoreData = StoreTbl.GetData("PaStore09");
					}
					else if(nValue == 2)
					{
						m_StoreData = StoreTbl.GetData("PaStore11");
					}
				}
				// The product id is recorded on User.PayData before the payment starts, so the
				// payment result can be matched to the product.
				User.PayData.szProductId = m_StoreData.ProductID;
				Singleton<sdAndroidStoreManager>.Instance.startPayment(m_StoreData.ProductID);
			}
			else
			{
				USE_STORE_REQ_C_TO_S send = new USE_STORE_REQ_C_TO_S( true );
				send.wStoreIdx = (ushort)m_StoreData.nIdx;
				
				// nTimeType carries the caller's nValue unchanged. For example, the tutorial
				// passes 4, and BuyLvUpPackage passes the row index.
				if( nValue == 4)
				{
					send.nTimeType = nValue;
				}
				else
				{
					send.nTimeType = nValue;
				}

				// Refresh-store rows also carry the tab and slot from RefreshStore, which must
				// already be set by that screen.
				if ( m_StoreData.estore == eStore.Refresh)
				{
					send.nRefreshStoreTabIdx = (int)RefreshStore.m_Type;
					send.nRefreshStoreItemIdx = RefreshStore.m_nBuyIdx;
				}

				// Sent as STORE message subtype 1 on the game line. The subscription query uses
				// subtype 9 on the same message type.
				Net.Send( LINE.GAME , MSGT.STORE , 1 , send );
			}
		}
		else
		{
			CpDebug.Log( "Store::SendUseStore() - m_StoreData is Null " );
		}
	}

	/// <summary>
	/// Forwards to the command layer only while the store panel is open. nUIIdx is not read.
	/// </summary>
	public static void SelectStore( int nUIIdx , int nValue )
	{
		if( m_CpUI_Store == null )
			return;

		CpCmd.Cmd_UseStore( nValue );
	}

	//튜토리얼 일때는 가챠만 보내기위한 함수
	public static void SendUseStore_Tuto( int nUIIdx )
	{
		// Tutorial purchase path. It always takes the first row of the current tab and ignores the
		// clicked row.
		if( m_CpUI_Store == null )
		{
			CpDebug.Log( "SendUseStoreReq" );
			return;
		}

		int nIdx = 0;//
		CStoreData storeData = m_aItem[ (int)CpUI_Store.m_UIState ][ nIdx ];
		if( storeData == null )
		{
			return;
		}
		m_StoreData = storeData;
		CItemData data = null;
		//한번 눌려지고 메시지 창이 뜬거면 보내고 아닐경우 
		if( MsgBox.bShow == false )
		{
			// First call (no message box showing): opens the price confirm box, whose confirm
			// button issues eCmd.Tuto_Gacha. Second call, made while that box is still showing:
			// closes the box and sends the request.
			eGrade eRewardGrade = eGrade.CNT;
			string szIconCode = "default";
			if( storeData.itemType == eRewardType.Item)
			{
				data = ItemTbl.GetData(m_StoreData.GachaCode);
				if (data != null)
				{
					eRewardGrade = (eGrade)data.nGrade;
					szIconCode = data.iconResCode;
				}
			}
			else
			{
				szIconCode = m_StoreData.IconCode;
			}
			MsgBox.Open( eMsgBoxType.Price , 
				KW.Get( "STR_MESSAGE_27_16" ) , 
				data == null ? m_aItem[ (int)CpUI_Store.m_UIState ][ nIdx ].Name[ (int)Main.m_eLanguage ] : data.aName[ (int)Main.m_eLanguage ],
				eCmd.Tuto_Gacha , eCmd.CloseMsgBox , 
				"default" , "default" , "default" , 
				-1 , -1 , 
				szIconCode,
				eRewardGrade);

			// Starts tutorial step 2 only once steps 0 and 1 are done and step 2 is not.
			if ( !Tutorial.CheckTutorial(eTutorial_0.Gacha_Unit_2) &&
				Tutorial.CheckTutorial(eTutorial_0.Gacha_Unit_0) &&
				Tutorial.CheckTutorial(eTutorial_0.Gacha_Unit_1) )
			{
				Tutorial.StartTutorial(eTutorial_0.Gacha_Unit_2);
			}
		}
		else
		{
			MsgBox.Close( false );

			// The value 4 is passed to SendUseStore as nValue, so it ends up in the request's
			// nTimeType.
			nUIIdx = 4;
			SendUseStore( nUIIdx );
		}
	}

	/// <summary>
	/// Resolves which gacha row to buy from the selected base box and the pull count, checks
	/// inventory and funds, then opens the confirm box whose button issues eCmd.UseStore.
	/// </summary>
	public static void SendUseGaChaReq( int nValue )
	{
		if( m_CpUI_Store == null )
			return;

		if( m_StoreData == null )
			return;

		// Gacha11 
		switch( (eStoreRandomBox)m_StoreData.nIdx )
		{
		// The selected row's nIdx is read as eStoreRandomBox. nValue 10 and 11 jump to fixed rows,
		// and anything else keeps the base row. For example, a Hero box with nValue 10 gives row
		// 2, and with 11 gives row 3. Non-box rows always keep their own nIdx.
		case eStoreRandomBox.Hero:
			if( nValue == 10 )
				m_nCurBuyGacha = 2;
			else
			if( nValue == 11 )
				m_nCurBuyGacha = 3;
			else
				m_nCurBuyGacha = (ushort)m_StoreData.nIdx;
			break;
		case eStoreRandomBox.Item:
			if( nValue == 10 )
				m_nCurBuyGacha = 5;
			else
			if( nValue == 11 )
				m_nCurBuyGacha = 6;
			else
				m_nCurBuyGacha = (ushort)m_StoreData.nIdx;
			break;
		case eStoreRandomBox.Card:
			if( nValue == 10 )
				m_nCurBuyGacha = 8;
			else
			if( nValue == 11 )
				m_nCurBuyGacha = 9;
			else
				m_nCurBuyGacha = (ushort)m_StoreData.nIdx;
			break;
		case eStoreRandomBox.HeroCoin:
			if( nValue == 10 )
				m_nCurBuyGacha = 11;
			else
			if (nValue == 11)
				m_nCurBuyGacha = 12;
			else
				m_nCurBuyGacha = (ushort)m_StoreData.nIdx;
			break;
		default:
			m_nCurBuyGacha = (ushort)m_StoreData.nIdx;
			break;
		}

		// m_StoreData is replaced with the resolved row, so the confirm and the later send use the
		// 10- or 11-pull row, not the base box.
		CStoreData storeTbl = StoreTbl.GetData( m_nCurBuyGacha );
		m_StoreData = storeTbl;

		// The gacha popup is hidden before any message box opens, so the two never overlap.
		if ( CpUI_Store_Gacha.IsShow() )
			CpUI_Store_Gacha.Show( false, 4 );
		// Inventory is checked before funds. A full bag shows its message and stops even if the
		// user could pay.
		if( InvenCheck( storeTbl ) == false )
			return;
		// Only Gem and HeroCoin shortfalls are caught here. Gold, GP and GuildCoin rows pass,
		// unlike in CheckMoney.
		switch( storeTbl.emoney )
		{
		case eMoneyType.Gem:
			if( User.data.nGem < storeTbl.fCost )
			{
				MsgBox.Open( eMsgBoxType.OneButton , KW.Get( "STR_MESSAGE_27_6" ) , "default" , eCmd.CloseMsgBox , eCmd.CloseMsgBox , "default" , "default" , "default" ,-1 , -1 , "default" , eGrade.CNT );
				return;
			}
			break;
		case eMoneyType.HeroCoin:
			if( User.data.nHCoin < storeTbl.fCost )
			{
				MsgBox.Open( eMsgBoxType.OneButton , KW.Get( "STR_MESSAGE_27_5" ) , "default" , eCmd.CloseMsgBox , eCmd.CloseMsgBox , "default" , "default" , "default" ,-1 , -1 , "default" , eGrade.CNT );
				return;
			}
			break;
		}

		//한번 눌려지고 메시지 창이 뜬거면 보내고 아닐경우 
		if( MsgBox.bShow == false )
		{
			// Runs only when no box is showing. If a box is already open, this call sends nothing
			// and leaves the existing box for the user.
			CItemData data = null;
			eGrade eRewardGrade = eGrade.CNT;
			string szIconCode = "default";
			if (m_StoreData.itemType == eRewardType.Item)
			{
				data = ItemTbl.GetData(m_StoreData.GachaCode);
				if (data != null)
				{
					eRewardGrade = (eGrade)data.nGrade;
					// Item gacha rows use the store row's icon but the item's grade.
					szIconCode = m_StoreData.IconCode;
				}
			}
			else
			{
				szIconCode = m_StoreData.IconCode;
			}

			if( m_StoreData != null )
			{
				MsgBox.Open( eMsgBoxType.Price , 
					KW.Get( "STR_MESSAGE_27_16" ) , 
					data == null ? storeTbl.Name[ (int)Main.m_eLanguage ] : data.aName[ (int)Main.m_eLanguage ],
					eCmd.UseStore , eCmd.CloseMsgBox , 
					"default" , "default" , "default" , 
					-1 , -1 , 
					szIconCode,
					eRewardGrade);
			}
		}
	}

	/// <summary>
	/// Main purchase entry for a clicked row. It maps the row, picks the variant, runs
	/// CheckSubscribe, TimeCheck and InvenCheck in that order, then either sends now or shows a
	/// confirmation.
	/// </summary>
	public static void SendUseStoreReq( int nUIIdx , int nValue )
	{
		if( m_CpUI_Store == null )
			return;

		int nIdx = 0;
		// The visible row index is mapped to the tab's data index through the panel's list.
		nIdx = m_CpUI_Store.m_CpUIList.GetDataIdx( nUIIdx );
		CStoreData storeData=null;
		// On the GHero, GItem and GCard tabs, nValue 2 buys the table row right after the listed
		// one. For example, a listed nIdx of 40 looks up StoreTbl row 41; other values buy the
		// listed row.
		if( CpUI_Store.m_UIState == eStore.GHero || CpUI_Store.m_UIState == eStore.GItem || CpUI_Store.m_UIState == eStore.GCard )
		{
			if( nValue == 2 )
			{
				storeData = StoreTbl.GetData( m_aItem[ (int)CpUI_Store.m_UIState ][ nIdx ].nIdx+1 );
			}
			else
			{
				storeData = m_aItem[ (int)CpUI_Store.m_UIState ][ nIdx ];
			}
		}
		else
		{
			storeData = m_aItem[ (int)CpUI_Store.m_UIState ][ nIdx ];
		}
		if( storeData == null )
		{
			return;
		}
		// m_StoreData is set before the checks because InvenCheck reads m_StoreData.estore for the
		// pet-slot decision.
		m_StoreData = storeData;
		// Each check shows its own message and returns false. The first failure ends the purchase,
		// so later checks never show a second box.
		if( !CheckSubscribe( storeData ) )
		{
			return;
		}

		if( !TimeCheck( storeData ))
		{
			return;
		}
		if( !InvenCheck( storeData ) )
				return;

		// 즉시사용
		if( nValue == 1 )
		{
			// nValue 1 sends immediately, with no fund check and no confirm box.
			SendUseStore( nValue );
		}
		// 돈체크
		else
		{
			// Every other value checks all five in-game currencies through CheckMoney before any
			// confirm box is shown.
			if ( !CheckMoney( storeData ) )
				return;
	
			//한번 눌려지고 메시지 창이 뜬거면 보내고 아닐경우 
			if( MsgBox.bShow == false && CpUI_Store.m_UIState != eStore.Subscrible )
			{
				// Confirm box for every tab except Subscrible. Its button issues eCmd.UseStore,
				// which leads back to the actual send.
				CItemData data = null;
				eGrade eRewardGrade = eGrade.CNT;
				string szIconCode = "default";
				if( storeData.itemType == eRewardType.Item)
				{
					data = ItemTbl.GetData(m_StoreData.GachaCode);
					if (data != null)
					{
						eRewardGrade = (eGrade)data.nGrade;
						szIconCode = m_StoreData.IconCode;
					}
				}
				else
				{
					szIconCode = m_StoreData.IconCode;
				}
				if( m_StoreData != null )
				{
					string str = string.Empty;
					// Package and period-style time types use the package purchase text. All other
					// rows use the generic price text.
					switch( (eFreeType)m_StoreData.nTimeType )
					{
					case eFreeType.Period:
					case eFreeType.First:
					case eFreeType.LevelUp:
					case eFreeType.PowerUp:
					case eFreeType.Happiness:
					case eFreeType.Substance:
					case eFreeType.Month:
					case eFreeType.UpdatePack:
					case eFreeType.HeroFirst:
					case eFreeType.HeroSecond:
					case eFreeType.HeroThird:
					case eFreeType.NewComer:
					case eFreeType.Awake1:
					case eFreeType.Event:
					case eFreeType.Awake2:
					case eFreeType.Awake3:
					case eFreeType.Change:
						str = KW.Get( "STR_MSG_PACKAGE04" );
						break;
					default:
						str = KW.Get( "STR_MESSAGE_27_16" );
						break;
					}
					MsgBox.Open( eMsgBoxType.Price , 
						str , 
						data == null ? storeData.Name[ (int)Main.m_eLanguage ] : data.aName[ (int)Main.m_eLanguage ],
						eCmd.UseStore , eCmd.CloseMsgBox , 
						"default" , "default" , "default" , 
						-1 , -1 , 
						szIconCode,
						eRewardGrade);
				}
			}
			else if (MsgBox.bShow == false && CpUI_Store.m_UIState == eStore.Subscrible)
			{
				// The Subscrible tab opens a help box instead of the price confirm, using
				// arguments 15 and 0.
				CpUI_HelpMsgBox.Show( true, 15, 0 );
			}
		}
	}
	#endregion
	#region 수신
	/// <summary>
	/// Applies a purchase result. The result code decides which flags or period times to update.
	/// Afterwards a result popup for m_StoreData is shown whenever that field is set, whatever the
	/// code was.
	/// </summary>
	public static void RecvUseStoreRes( ref USE_STORE_RES_S_TO_C recv )
	{
		switch( (NET_RESULT)recv.nResult )
		{
		case NET_RESULT.RES_STORE_PERIOD:
			// Copies all 18 period timestamps from the server. TimeCheck and CanBuy read these
			// same entries.
			for( int i = 0 ; i < 18 ; i++ )
				User.data.aPeriodTime[i] = recv.aPeriodTime[i];
			if(m_CpUI_Store != null)
				m_CpUI_Store.UpdateUIPeriod();
			break;
		case NET_RESULT.RES_STORE_SUBSCRIBE:
			// Gacha types 12 to 16 mark subscription products one to five as owned. From then on,
			// CheckSubscribe refuses that product.
			switch(recv.nGachaType)
			{
				case 12:
					m_bFirstProduct = true;
					break;
				case 13:
					m_bSecendProduct = true;
					break;
				case 14:
					m_bThirdProduct = true;
					break;
				case 15:
					m_bFourthProduct = true;
					break;
				case 16:
					m_bFifthProduct = true;
					break;
				default:
					break;
			}

			if(m_CpUI_Store != null)
				m_CpUI_Store.UpdateUIPeriod();
			// Closes the subscription help box if it is still open after the purchase.
			if( CpUI_HelpMsgBox.m_This != null )
				CpCmd.Cmd_HelpClose();
			break;
		case NET_RESULT.RES_STORE_LV_UP_PACK_0:
			// Setting the level-up pack flag to 1 makes BuyLvUpPackage refuse a second purchase.
			// The quest panel is reopened in its current state so it can redraw.
			User.data.byLvUpPack_0 = 1;
			if( CpUI_Quest.IsShow() )
				CpUI_Quest.Show( true, (int)CpUI_Quest.m_UIState, false );
			break;
		case NET_RESULT.RES_STORE_LV_UP_PACK_1:
			User.data.byLvUpPack_1 = 1;
			if( CpUI_Quest.IsShow() )
				CpUI_Quest.Show( true, (int)CpUI_Quest.m_UIState, false );
			break;
		}


		if( m_StoreData != null )
		{
			eGrade eRewardGrade = eGrade.CNT;
			string szIconCode = "default";
			// Reward type byte 1 looks the item up by the row's GachaCode. AP and SP potions show
			// the store row's icon, and other items show their own icon; both use the item's
			// grade.
			if( recv.reward.byType == 1 )
			{
				CItemData data = ItemTbl.GetData(m_StoreData.GachaCode);
				if (data != null)
				{
					if( data.itemType == eItemType.ApPotion || data.itemType == eItemType.SpPotion )
					{
						eRewardGrade = (eGrade)data.nGrade;
						szIconCode = m_StoreData.IconCode;
					}
					else
					{
						eRewardGrade = (eGrade)data.nGrade;
						szIconCode = data.iconResCode;
					}
				}
			}
			else
			{
				szIconCode = m_StoreData.IconCode;
			}
			SoundMgr.PlayUIEffectSound("Shop_Buy", 0f, 1f, -1f, eLoadType.AssetBundle);
			// Guild-store purchases use the guild confirm box and pass the row's fValue, truncated
			// to int, as a number argument.
			if ( m_StoreData.estore == eStore.Guild)
			{
				MsgBox.Open(eMsgBoxType.GuildStoreConfirmItem,
							KW.Get( "STR_GUILD85" ),
							m_StoreData.Name[ (int)Main.m_eLanguage ],
							eCmd.CloseMsgBox , 
							eCmd.CloseMsgBox , 
							"default" , "default" , "default",
							(int)m_StoreData.fValue,
							-1 , 
							szIconCode,
							eRewardGrade);
			}
			else
			{
				MsgBox.Open( eMsgBoxType.ConfirmItem , 
					KW.Get( "STR_MESSAGE_27_17" ) , 
					m_StoreData.Name[ (int)Main.m_eLanguage ],
					eCmd.CloseMsgBox , eCmd.CloseMsgBox , 
					"default" , "default" , "default",
					-1 , -1 , 
					szIconCode,
					eRewardGrade);
			}
		}
		// If bought from the package panel, packages with Type below 3 are marked as reached in
		// aStorePackage, and the panel is closed.
		if( Package.m_CpUI_Package != null )
		{
			if( (int)Package.m_PackageData.Type < 3 )
				User.data.aStorePackage[ (int)Package.m_PackageData.Type ].byGoal = (byte)1;
			Package.Show( false , 0 );
		}
	}

	//보상이 유닛일때 장비일때
	//홈레이블일때 스토어 유닛일때
	public static void RecvUseStoreGachaRes( ref USE_STORE_GACHA_RES_S_TO_C recv )
	{
		// Applies a single gacha result. It copies the three free-pull timestamps, credits the
		// reward, then shows it according to the current tab and sets the paid currency's balance.
		if ( CpUI_Store_Gacha.IsShow() )
			CpUI_Store_Gacha.Show( false, 4 );
		// EnableFreeItem adds the row cooldowns to these timestamps to decide whether a free pull
		// is ready.
		User.data.tLastStoreFreeUnit = recv.tLastStoreFreeUnit;
		User.data.tLastStoreFreeItem = recv.tLastStoreFreeItem;
		User.data.tLastStoreFreeCard = recv.tLastStoreFreeCard;

		//가챠 획득이 있으면 여기에 넣기
		m_nGachaIdx = -1;
		// m_nGachaIdx was set to -1 just above, so a later CloseStoreReward does not replay an old
		// multi-pull as if results were pending.
		User.AddReward( new REWARD( recv.Gacha ) );

		switch( (eRewardType)recv.Gacha.byType )
		{
		case eRewardType.Unit:
			m_UnitData = new UNIT_DATA( true );
			m_UnitData.byLevel = 1;
			m_UnitData.wIdx = recv.Gacha.wIdx;
			m_UnitData.Serial = recv.Gacha.Serial;
			m_UnitData.tDate = recv.Gacha.tDate;
			m_UnitTbl = UnitTbl.GetData( m_UnitData.wIdx );
			// An unknown unit index returns early. That skips the balance update and the tray
			// refresh below.
			if( m_UnitTbl == null )
				return;
			UnitResMgr.GetData(m_UnitTbl.ResCode);
			//창고 유닛추가, 새로고침

			if( CpUI_Store.m_UIState == eStore.House || CpUI_Store.m_UIState == eStore.GHero || CpUI_Store.m_UIState == eStore.GPet)
			{
				// On the House, GHero and GPet tabs the unit appears in the animated reward panel.
				// Other tabs show a plain confirm box with the unit's name, icon and grade.
				CpUI_Store_Reward.Show( true, eRewardType.Unit );
			}
			else
			{
				SoundMgr.PlayUIEffectSound("Shop_Buy", 0f, 1f, -1f, eLoadType.AssetBundle);
				MsgBox.Open( eMsgBoxType.ConfirmItem , 
					KW.Get( "STR_MESSAGE_27_17" ) , 
					m_UnitTbl.aName[ (int)Main.m_eLanguage ],
					eCmd.CloseMsgBox , 
					eCmd.CloseMsgBox , 
					"default" , "default" , "default",
					-1 , -1 , 
					m_UnitTbl.IconCode,
					m_UnitTbl.grade);
			}
			break;
		case eRewardType.Item:
			m_ItemData = new ITEM_DATA( true );
			m_ItemData.wIdx = recv.Gacha.wIdx;
			m_ItemData.Serial = recv.Gacha.Serial;
			m_ItemData.nCount = recv.Gacha.nCnt;
			m_ItemData.bLock[0] = (byte)recv.Gacha.byLock[0];
			m_ItemData.bLock[1] = (byte)recv.Gacha.byLock[1];
			m_ItemData.tDate = recv.Gacha.tDate;
			// Items use the same tab split, House or GItem for the reward panel and a box
			// elsewhere.
			m_ItemTbl = ItemTbl.GetData( m_ItemData.wIdx );
			//창고 아이템창 수량 변경

			if( CpUI_Store.m_UIState == eStore.House || CpUI_Store.m_UIState == eStore.GItem )
			{
				CpUI_Store_Reward.Show( true, eRewardType.Item );
			}
			else
			{
				SoundMgr.PlayUIEffectSound("Shop_Buy", 0f, 1f, -1f, eLoadType.AssetBundle);
				MsgBox.Open( eMsgBoxType.ConfirmItem , 
					KW.Get( "STR_MESSAGE_27_17" ) , 
					m_ItemTbl.aName[ (int)Main.m_eLanguage ],
					eCmd.CloseMsgBox , 
					eCmd.CloseMsgBox , 
					"default" , "default" , "default",
					-1 , -1 , 
					m_ItemTbl.iconResCode,
					(eGrade)m_ItemTbl.nGrade);
			}
			break;
		// Cards appear only on the House and GCard tabs; other tabs show nothing for a card.
		case eRewardType.Card:
			m_CardData = new CARD_DATA( true );
			m_CardData.wIdx = recv.Gacha.wIdx;
			m_CardData.Serial = recv.Gacha.Serial;
			m_CardData.tDate = recv.Gacha.tDate;
			m_CardTbl = ItemTbl.GetData( m_CardData.wIdx );
			//창고 카드창 수량 변경
			
			if( CpUI_Store.m_UIState == eStore.House || CpUI_Store.m_UIState == eStore.GCard )
			{
				CpUI_Store_Reward.Show( true, eRewardType.Card );
			}
			break;
		}
		
		// nCostValue is the server's balance after payment and replaces the local value outright.
		// Currencies not listed here keep their old balance.
		switch( (eMoneyType)recv.byCostType )
		{
		case eMoneyType.Gold:
			//구매비용 감안 했기 때문에
			User.data.nMoney = recv.nCostValue;
			break;
		case eMoneyType.Gem:
			//구매비용 감안 했기 때문에
			User.data.nGem = recv.nCostValue;
			break;
		case eMoneyType.GP:
			//구매비용 감안 했기 때문에
			User.data.nGp = recv.nCostValue;
			break;
		case eMoneyType.HeroCoin:
			User.data.nHCoin = recv.nCostValue;
			break;
		}

		CpUI_TrayUserInfo.UpdateUI_UserInfo();
		CpDebug.Log( "RecvUseStoreUnitRes" );
	}

	/// <summary>
	/// Applies an 11-pull result. It credits all slots, rebuilds m_aGacha, and starts the
	/// one-at-a-time reveal from slot 0.
	/// </summary>
	public static void RecvUseStoreGacha11Res( ref USE_STORE_GACHA_11_RES_S_TO_C recv )
	{
		CpDebug.Log( "RecvUseStoreUnit11Res" );

		if ( CpUI_Store_Gacha.IsShow() )
			CpUI_Store_Gacha.Show( false, 4 );

		//가챠 획득이 있으면 여기에 넣기
		for( int i = 0 ; i < 11 ; i++ )
		{
			// Each slot is credited, then reset with Init. Only slots with a nonzero wIdx are
			// copied back, so empty results stay as Init left them and the reveal skips them.
			User.AddReward( new REWARD( recv.aGacha[i] ) );

			m_aGacha[i].Init();
			if( recv.aGacha[i].wIdx == 0 )
				continue;
			m_aGacha[i] = new REWARD( recv.aGacha[i] );
		}
		// The cursor is set to 0 before the first reveal so that ProcShowGacha11Unit starts at the
		// first slot.
		m_nGachaIdx = 0;

		ProcShowGacha11Unit();

		switch( (eMoneyType)recv.byCostType )
		{
		case eMoneyType.Gold:
			//구매비용 감안 했기 때문에
			User.data.nMoney = recv.nCostValue;
			break;
		case eMoneyType.Gem:
			//구매비용 감안 했기 때문에
			User.data.nGem = recv.nCostValue;
			break;
		case eMoneyType.GP:
			//구매비용 감안 했기 때문에
			User.data.nGp = recv.nCostValue;
			break;
		case eMoneyType.HeroCoin:
			User.data.nHCoin = recv.nCostValue;
			break;
		}
		CpUI_TrayUserInfo.UpdateUI_UserInfo();
	}

	/// <summary>
	/// Shows the next revealable multi-pull result and advances the cursor. It returns false when
	/// no reveal is in progress, which CloseStoreReward takes as the signal to close.
	/// </summary>
	public static bool ProcShowGacha11Unit()
	{
		if( m_nGachaIdx < 0 || m_nGachaIdx >= 11 )
			return false;

		// The cursor skips forward to the next slot with a nonzero wIdx. For example, with the
		// cursor at 3, slots 3 and 4 empty and slot 5 filled, slot 5 is shown and the cursor ends
		// at 6.
		for( int i = m_nGachaIdx ; i < 11 ; i++ )
		{
			if( m_aGacha[i].wIdx != 0 )
			{
				m_nGachaIdx = i;
				break;
			}
		}

		switch( (eRewardType)m_aGacha[ m_nGachaIdx ].byType )
		{
		case eRewardType.Unit:
			m_UnitData = new UNIT_DATA( true );
			m_UnitData.byLevel = 1;
			m_UnitData.wIdx = m_aGacha[ m_nGachaIdx ].wIdx;
			m_UnitData.Serial = m_aGacha[ m_nGachaIdx ].Serial;
			m_UnitData.tDate = m_aGacha[ m_nGachaIdx ].tDate;
			m_UnitTbl = UnitTbl.GetData( m_UnitData.wIdx );
			if( m_UnitTbl != null )
			{
				UnitResMgr.GetData(m_UnitTbl.ResCode);
				// The panel is hidden and then shown again for each result, so it redraws with the
				// new data instead of keeping the previous one.
				CpUI_Store_Reward.Show( false, eRewardType.CNT );
				CpUI_Store_Reward.Show( true, eRewardType.Unit );
			}
			break;
		case eRewardType.Item:
			m_ItemData = new ITEM_DATA( true );
			m_ItemData.wIdx = m_aGacha[ m_nGachaIdx ].wIdx;
			m_ItemData.Serial = m_aGacha[ m_nGachaIdx ].Serial;
			m_ItemData.nCount = m_aGacha[ m_nGachaIdx ].nCnt;
			m_ItemData.bLock[0] = (byte)m_aGacha[ m_nGachaIdx ].byLock[0];
			m_ItemData.bLock[1] = (byte)m_aGacha[ m_nGachaIdx ].byLock[1];
			m_ItemData.tDate = m_aGacha[ m_nGachaIdx ].tDate;
			m_ItemTbl = ItemTbl.GetData( m_ItemData.wIdx );
			CpUI_Store_Reward.Show( false, eRewardType.CNT );
			CpUI_Store_Reward.Show( true, eRewardType.Item );
			break;
		case eRewardType.Card:
			m_CardData = new CARD_DATA( true );
			m_CardData.wIdx = m_aGacha[ m_nGachaIdx ].wIdx;
			m_CardData.Serial = m_aGacha[ m_nGachaIdx ].Serial;
			m_CardData.tDate = m_aGacha[ m_nGachaIdx ].tDate;
			m_CardTbl = ItemTbl.GetData( m_CardData.wIdx );
			CpUI_Store_Reward.Show( false, eRewardType.CNT );
			CpUI_Store_Reward.Show( true, eRewardType.Card );
			break;
		}
		// After slot 10 is shown the cursor reaches 11 and is reset to -1, so the next call
		// returns false.
		m_nGachaIdx++;

		if( m_nGachaIdx >= 11 )
		{
			m_nGachaIdx = -1;
		}
		return true;
	}

	/// <summary>
	/// True if any free gacha row on the hero gacha tab is off cooldown. A row is ready when last free
	/// use plus tCoolTime is at or before now.
	/// </summary>
	public static bool EnableFreeItem()
	{
		bool bRet = false;

		int nIndex = (int)eStore.GHero;
		for( int i = 0 ; i < m_aItem[ nIndex ].Count ; i++ )
		{
			switch( (eFreeType)m_aItem[ nIndex ][i].nTimeType )
			{
			case eFreeType.Unit:
				{
					// The ready time is a fixed epoch base (midnight plus 9 hours) plus the last
					// free use plus the row's cooldown, all in seconds, compared with the device's
					// DateTime.Now. For example, a last use of 1000 and a cooldown of 3600 become
					// ready at base+4600s. The inner break leaves only the switch; the bRet check
					// below ends the loop.
					DateTime Temp = new DateTime( 1970 , 1 , 1 , 9 , 0, 0 );
					DateTime TempNextNewsTime = Temp.AddSeconds(User.data.tLastStoreFreeUnit + m_aItem[ nIndex ][i].tCoolTime);
					TimeSpan span = TempNextNewsTime - DateTime.Now;
					if( span <= TimeSpan.Zero )
					{
						bRet = true;
						break;
					}
				}
				break;
			case eFreeType.Item:
				{
					DateTime Temp = new DateTime( 1970 , 1 , 1 , 9 , 0, 0 );
					DateTime TempNextNewsTime = Temp.AddSeconds(User.data.tLastStoreFreeItem + m_aItem[ nIndex ][i].tCoolTime);
					TimeSpan span = TempNextNewsTime - DateTime.Now;
					if ( span <= TimeSpan.Zero )
					{
						bRet = true;
						break;
					}
				}
				break;
			case eFreeType.Card:
				{
					DateTime Temp = new DateTime( 1970 , 1 , 1 , 9 , 0, 0 );
					DateTime TempNextNewsTime = Temp.AddSeconds(User.data.tLastStoreFreeCard + m_aItem[ nIndex ][i].tCoolTime);
					TimeSpan span = TempNextNewsTime - DateTime.Now;
					if ( span <= TimeSpan.Zero )
					{
						bRet = true;
						break;
					}
				}
				break;
			}

			if( bRet )
				break;
		}
		return bRet;
	}

	//돈 체크하기
	public static bool CheckMoney( CStoreData storetbl )
	{
		// Compares the user's balance for the row's currency with fCost. Each shortfall shows its
		// own message and returns false. Cash and unlisted currencies always pass.
		switch( storetbl.emoney )
		{
		case eMoneyType.Gem:
			if( User.data.nGem < storetbl.fCost )
			{
				MsgBox.Open( eMsgBoxType.OneButton , KW.Get( "STR_MESSAGE_27_6" ) , "default" , eCmd.CloseMsgBox , eCmd.CloseMsgBox , "default" , "default" , "default" ,-1 , -1 , "default" , eGrade.CNT );
				return false;
			}
			break;
		case eMoneyType.Gold:
			if( User.data.nMoney < storetbl.fCost )
			{
				MsgBox.Open( eMsgBoxType.OneButton , KW.Get( "HT_FRIEND_7_24" ) , "default" , eCmd.CloseMsgBox , eCmd.CloseMsgBox , "default" , "default" , "default" ,-1 , -1 , "default" , eGrade.CNT );
				return false;
			}
			break;
		case eMoneyType.GP:
			if( User.data.nGp < storetbl.fCost )
			{
				MsgBox.Open( eMsgBoxType.OneButton , KW.Get( "STR_MESSAGE_27_7" ) , "default" , eCmd.CloseMsgBox , eCmd.CloseMsgBox , "default" , "default" , "default" ,-1 , -1 , "default" , eGrade.CNT );
				return false;
			}
			break;
		case eMoneyType.HeroCoin:
			if( User.data.nHCoin < storetbl.fCost )
			{
				MsgBox.Open( eMsgBoxType.OneButton , KW.Get( "STR_MESSAGE_27_5" ) , "default" , eCmd.CloseMsgBox , eCmd.CloseMsgBox , "default" , "default" , "default" ,-1 , -1 , "default" , eGrade.CNT );
				return false;
			}
			break;
		case eMoneyType.GuildCoin:
			if( User.data.nGuildCoin < storetbl.fCost )
			{
				MsgBox.Open( eMsgBoxType.OneButton , KW.Get( "STR_MSG_GUILDSTORE04" ) , "default" , eCmd.CloseMsgBox , eCmd.CloseMsgBox , "default" , "default" , "default" ,-1 , -1 , "default" , eGrade.CNT );
				return false;
			}
			break;
		}

		return true;
	}

	//인벤체크
	public static bool InvenCheck( CStoreData storeTbl )
	{
		// Returns false if the reward would not fit, showing a message for each slot shortage. The
		// pet check reads m_StoreData.estore rather than the argument's, so m_StoreData must
		// already point at the row being bought.
		switch ( storeTbl.itemType )
		{
		case eRewardType.Item:
			// Single item and card rewards need one free slot; both count item slots.
			int nItemCnt = 1;
			// 아이템 공간이 없음
			if ( User.GetEmptyItemSlotCnt() < nItemCnt ) 
			{
				MsgBox.Open( eMsgBoxType.OneButton , KW.Get("STR_MSG_ERRUNEQUIP") , "default" , eCmd.CloseMsgBox , eCmd.CloseMsgBox , "default" , "default" , "default" ,-1 , -1 , "default" , eGrade.CNT );
				return false;
			}
			break;
		case eRewardType.Card:
			int nCardCnt = 1;
			// 카드 공간이 없음
			if ( User.GetEmptyItemSlotCnt() < nCardCnt ) 
			{
				MsgBox.Open( eMsgBoxType.OneButton , KW.Get("STR_MSG_ERRUNEQUIPCARD") , "default" , eCmd.CloseMsgBox , eCmd.CloseMsgBox , "default" , "default" , "default" ,-1 , -1 , "default" , eGrade.CNT );
				return false;
			}
			break;
		case eRewardType.Unit:
			int nUnitCnt = 1;
			// Unit rewards count pet slots on the GPet tab and unit slots everywhere else.
			if( m_StoreData.estore == eStore.GPet )
			{
				// 펫 공간이 없음
				if ( User.GetEmptyPetSlotCnt() < nUnitCnt ) 
				{
					MsgBox.Open( eMsgBoxType.OneButton , KW.Get("STR_MSG_ERPET") , "default" , eCmd.CloseMsgBox , eCmd.CloseMsgBox , "default" , "default" , "default" ,-1 , -1 , "default" , eGrade.CNT );
					return false;
				}
			}
			else
			{
				// 유닛 공간이 없음
				if ( User.GetEmptyUnitSlotCnt() < nUnitCnt ) 
				{
					MsgBox.Open( eMsgBoxType.OneButton , KW.Get("STR_MSG_ERRUNUIT") , "default" , eCmd.CloseMsgBox , eCmd.CloseMsgBox , "default" , "default" , "default" ,-1 , -1 , "default" , eGrade.CNT );
					return false;
				}
			}
			break;
		case eRewardType.Gacha:
		case eRewardType.Gacha_11:
			// For gachas, the reward type is taken from the first reward of the first random box
			// in the gacha entry, and the slot need is 1, or 11 for Gacha_11. A missing gacha or
			// box row, or an unhandled reward type, returns false with no message.
			CGachaData gachaData = GachaTbl.GetData( storeTbl.GachaCode );
			
			if( gachaData == null )
				return false;
			CRandBoxData randBoxData = RandBoxTbl.GetData( gachaData.aGacha[0].Code );
			if( randBoxData == null )
				return false;

			int nCnt = 1;
			if( storeTbl.itemType == eRewardType.Gacha_11 )
				nCnt = 11;

			switch( randBoxData.aReward[0].rewardType )
			{
			case eRewardType.Unit:
				if ( m_StoreData.estore == eStore.GPet )
				{
					// 펫 공간이 없음
					if ( User.GetEmptyPetSlotCnt() < nCnt ) 
					{
						MsgBox.Open( eMsgBoxType.OneButton , KW.Get("STR_MSG_ERPET") , "default" , eCmd.CloseMsgBox , eCmd.CloseMsgBox , "default" , "default" , "default" ,-1 , -1 , "default" , eGrade.CNT );
						return false;
					}
				}
				else
				{
					// 유닛 공간이 없음
					if ( User.GetEmptyUnitSlotCnt() < nCnt ) 
					{
						MsgBox.Open( eMsgBoxType.OneButton , KW.Get("STR_MSG_ERRUNUIT") , "default" , eCmd.CloseMsgBox , eCmd.CloseMsgBox , "default" , "default" , "default" ,-1 , -1 , "default" , eGrade.CNT );
						return false;
					}
				}
				break;
			case eRewardType.Item:
				// 아이템 공간이 없음
				if ( User.GetEmptyItemSlotCnt() < nCnt ) 
				{
					MsgBox.Open( eMsgBoxType.OneButton , KW.Get("STR_MSG_ERRUNEQUIP") , "default" , eCmd.CloseMsgBox , eCmd.CloseMsgBox , "default" , "default" , "default" ,-1 , -1 , "default" , eGrade.CNT );
					return false;
				}
				break;
			case eRewardType.Card:
				// 카드 공간이 없음
				if ( User.GetEmptySlotCnt() < nCnt ) 
				{
					MsgBox.Open( eMsgBoxType.OneButton , KW.Get("STR_MSG_ERRUNEQUIPCARD") , "default" , eCmd.CloseMsgBox , eCmd.CloseMsgBox , "default" , "default" , "default" ,-1 , -1 , "default" , eGrade.CNT );
					return false;
				}
				break;
			default:
				return false;
			}
			break;
		}

		return true;
	}

	//기간 판매 아이템 체크
	public static bool TimeCheck( CStoreData storeTbl )
	{
		// Only Period and Package rows are checked. All other rows return true. It refuses while
		// the stored next-buy time is still ahead of the server clock.
		if( storeTbl.itemType == eRewardType.Period || storeTbl.itemType == eRewardType.Package )
		{
			//사용한 시간 + 갱신횟수(일주일) 
			double PeriodTime = 0;
			// Period and PremiumPeriod use whichever of the two stored times is later. Time types
			// not listed keep 0, which puts the next-buy time at the base, so they pass once the
			// server time is past it.
			switch((eFreeType)storeTbl.nTimeType)
			{
			case eFreeType.LevelUp:
				PeriodTime = User.data.aPeriodTime[(int)eStorePeriod.LevelUp];
				break;
			case eFreeType.PowerUp:
				PeriodTime = User.data.aPeriodTime[(int)eStorePeriod.PowerUp];
				break;
			case eFreeType.Happiness:
				PeriodTime = User.data.aPeriodTime[(int)eStorePeriod.Happiness];
				break;
			case eFreeType.Month:
				PeriodTime = User.data.aPeriodTime[(int)eStorePeriod.Month];
				break;
			case eFreeType.Substance:
				PeriodTime = User.data.aPeriodTime[(int)eStorePeriod.Substance];
				break;
			case eFreeType.Period:
			case eFreeType.PremiumPeriod:
				if( User.data.aPeriodTime[ (int)eStorePeriod.Period ] >= User.data.aPeriodTime[ (int)eStorePeriod.PremiumPeriod ] )
				{
					PeriodTime = User.data.aPeriodTime[ (int)eStorePeriod.Period ];
				}
				else
				{
					PeriodTime = User.data.aPeriodTime[ (int)eStorePeriod.PremiumPeriod ];
				}
				break;
			}

			DateTime TempEnd = new DateTime( 1970 , 1 , 1 , 9 , 0, 0 );
			DateTime NextBuyTime = TempEnd.AddSeconds( PeriodTime );
			DateTime TempStart = new DateTime(1970, 1, 1, 9, 0, 0);
			// Current time comes from the server clock (Party.m_CurServerTime), not the device
			// clock that EnableFreeItem uses.
			DateTime CurrTime = TempStart.AddSeconds(Party.m_CurServerTime);
			TimeSpan span = NextBuyTime - CurrTime;

			switch( (eFreeType)storeTbl.nTimeType )
			{
			case eFreeType.Period:
			case eFreeType.PremiumPeriod:
				// Period types are refused only when more than one whole day remains. For example,
				// 36 hours gives Days = 1 and passes, while 49 hours gives Days = 2 and is
				// refused. Other types are refused while any positive seconds remain.
				if( (int)span.Days > 1 )
				{
					MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MSG_PACKAGE03"), storeTbl.Name[(int)Main.m_eLanguage], eCmd.CloseMsgBox, eCmd.CloseMsgBox, "default", "default", "default", -1, -1, "default", eGrade.CNT);
					return false;
				}
				break;
			default:
				if (span.TotalSeconds > 0)
				{
					MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MSG_PACKAGE03"), storeTbl.Name[(int)Main.m_eLanguage], eCmd.CloseMsgBox, eCmd.CloseMsgBox, "default", "default", "default", -1, -1, "default", eGrade.CNT);
					return false;
				}
				break;
			}
		}
		return true;
	}

	/// <summary>
	/// Shows the head of the event-unit queue and removes it. It returns false, and clears
	/// m_bEventUnit, once the queue is empty.
	/// </summary>
	public static bool ProcShowEventUnit()
	{
		if( m_aEventUnitTbl.Count <= 0 )
		{
			m_bEventUnit = false;
			return false;
		}

		m_UnitTbl = m_aEventUnitTbl[0];
		if( m_UnitTbl == null )
			return false;

		if( m_UnitTbl != null )
		{
			CpUI_Store_Reward.Show( false, eRewardType.CNT );
			CpUI_Store_Reward.Show( true, eRewardType.Unit );
			m_aEventUnitTbl.RemoveAt( 0 );
		}
		return true;
	}
	#endregion

	public static void StoreHelp( int nIdx , int nValue )
	{
		int nDataIdx = 0;
		// Maps the clicked row, then stores the row's help text key and localized name in static
		// fields before asking the panel to show help. The panel then reads those fields.
		nDataIdx = m_CpUI_Store.m_CpUIList.GetDataIdx( nIdx );

		CStoreData storeTbl = m_aItem[ (int)CpUI_Store.m_UIState ][ nDataIdx ];
		if( storeTbl == null )
			return;
		m_strHelp = storeTbl.strKWCode;
		m_strTitle = storeTbl.Name[(int)Main.m_eLanguage];
		m_CpUI_Store.StoreHelp( nValue );	
	}

	//구독자 관련
	public static void SendCheckSubscribeReq()
	{
		// A connecting indicator (10f) is shown while waiting; RecvCheckSubscribeRes hides it. The
		// query goes out as STORE subtype 9.
		Connecting.Show( true , 10f , false );
		CHECK_SUBSCRIBE_REQ_C_TO_S send = new CHECK_SUBSCRIBE_REQ_C_TO_S( true );
		Net.Send( LINE.GAME, MSGT.STORE, 9, send );
	}

	public static void RecvCheckSubscribeRes( ref CHECK_SUBSCRIBE_RES_S_TO_C recv )
	{
		Connecting.Show( false , 10f , false );

		// For each product, 0 clears the flag and 1 sets it. Any other byte leaves the previous
		// value.
		if( recv.byFirstProduct == 0 )
			m_bFirstProduct = false;
		else if( recv.byFirstProduct == 1 )
			m_bFirstProduct = true;

		if (recv.bySecendProduct == 0)
			m_bSecendProduct = false;
		else if (recv.bySecendProduct == 1)
			m_bSecendProduct = true;

		if (recv.byThirdProduct == 0)
			m_bThirdProduct = false;
		else if (recv.byThirdProduct == 1)
			m_bThirdProduct = true;

		if (recv.byFourthProduct == 0)
			m_bFourthProduct = false;
		else if (recv.byFourthProduct == 1)
			m_bFourthProduct = true;

		if (recv.byFifthProduct == 0)
			m_bFifthProduct = false;
		else if (recv.byFifthProduct == 1)
			m_bFifthProduct = true;

		m_bCheckSubscribe = true;

		// If the store is already the current UI, it refreshes with 6; otherwise it opens the
		// store with 6.
		if( UIMgr.CurUIState == eUI.Store && m_CpUI_Store != null)
		{
			m_CpUI_Store.UpdateUI(6);
		}
		else
		{
			UIMgr.Show(eUI.Store, 6, true, 0);
		}

		if ( m_CpUI_Store != null)
			m_CpUI_Store.UpdateUIPeriod();

		// Package state is rebuilt last, after the flags and the UI are updated.
		Package.Set_StorePackage();
	}

	/// <summary>
	/// Refuses a Subscrible-tab row whose matching product flag is true, with the package message.
	/// All other rows and time types pass.
	/// </summary>
	public static bool CheckSubscribe( CStoreData storetbl )
	{
		if( storetbl.estore == eStore.Subscrible )
		{
			switch( (eFreeType)storetbl.nTimeType )
			{
			case eFreeType.FirstSubscribe:
				if( m_bFirstProduct )
				{
					MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MSG_PACKAGE03"), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox, "default", "default", "default", -1, -1, "default", eGrade.CNT);
					return false;
				}
				break;
			case eFreeType.SecendSubscribe:
				if (m_bSecendProduct)
				{
					MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MSG_PACKAGE03"), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox, "default", "default", "default", -1, -1, "default", eGrade.CNT);
					return false;
				}
				break;
			case eFreeType.ThirdSubscribe:
				if (m_bThirdProduct)
				{
					MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MSG_PACKAGE03"), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox, "default", "default", "default", -1, -1, "default", eGrade.CNT);
					return false;
				}
				break;
			case eFreeType.FourthSubscribe:
				if (m_bFourthProduct)
				{
					MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MSG_PACKAGE03"), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox, "default", "default", "default", -1, -1, "default", eGrade.CNT);
					return false;
				}
				break;
			case eFreeType.FifthSubscribe:
				if (m_bFifthProduct)
				{
					MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MSG_PACKAGE03"), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox, "default", "default", "default", -1, -1, "default", eGrade.CNT);
					return false;
				}
				break;
			}
		}
		return true;
	}

	//퀘스트 UI에서 쓸 레벨업 패키지
	public static void BuyLvUpPackage()
	{
		// The quest panel's state picks one of two fixed store rows, 139 or 661. Each is refused
		// once its bought flag is nonzero. The row index is also passed to SendUseStore as nValue.
		if( CpUI_Quest.m_UIState == CpUI_Quest.eUIState.LvUpPack_0 )
		{
			if( User.data.byLvUpPack_0 != 0 )
			{
				return ;
			}
			CStoreData storeData = StoreTbl.GetData( 139 );
			if( storeData == null )
			{
				return ;
			}

			m_StoreData = storeData;
			SendUseStore( 139 );
		}
		else if( CpUI_Quest.m_UIState == CpUI_Quest.eUIState.LvUpPack_1 )
		{
			if( User.data.byLvUpPack_1 != 0 )
			{
				return ;
			}
			CStoreData storeData = StoreTbl.GetData( 661 );
			if( storeData == null )
			{
				return ;
			}
			
			m_StoreData = storeData;
			SendUseStore( 661 );
		}
	}

	/// <summary>
	/// Maps User.m_chNationCode, an ISO 3166 two-letter country code, to an ISO 4217 currency code
	/// string. Some regions return "NON", and any unlisted code returns "USD".
	/// </summary>
	public static string GetNationType()
	{
		switch( User.m_chNationCode )
		{
		case "AD":
			return "EUR";
		case "AE":
			return "AED";
		case "AF":
			return "AFN";
		case "AG":
			return "XCD";
		case "AI":
			return "XCD";
		case "AL":
			return "ALL";
		case "AM":
			return "AMD";
		case "AN":
			return "NON";
		case "AO":
			return "AOA";
		case "AQ":
			return "NON";
		case "AR":
			return "ARS";
		case "AS":
			return "USD";
		case "AT":
			return "EUR";
		case "AU":
			return "AUD";
		case "AW":
			return "AWG";
		case "AX":
			return "NON";
		case "AZ":
			return "AZN";
		case "BA":
			return "BAM";
		case "BB":
			return "BBD";
		case "BD":
			return "BDT";
		case "BE":
			return "EUR";
		case "BF":
			return "XOF";
		case "BG":
			return "BGN";
		case "BH":
			return "BHD";
		case "BI":
			return "BIF";
		case "BJ":
			return "XOF";
		case "BL":
			return "EUR";
		case "BM":
			return "BMD";
		case "BN":
			return "BND";
		case "BO":
			return "BOB";
		case "BQ":
			return "USD";
		case "BR":
			return "BRL";
		case "BS":
			return "BSD";
		case "BT":
			return "BTN";
		case "BV":
			return "NOK";
		case "BW":
			return "BWP";
		case "BY":
			return "BYR";
		case "BZ":
			return "BZD";
		case "CA":
			return "CAD";
		case "CC":
			return "AUD";
		case "CD":
			return "CDF";
		case "CF":
			return "XAF";
		case "CG":
			return "XAF";
		case "CH":
			return "CHF";
		case "CI":
			return "XOF";
		case "CK":
			return "NZD";
		case "CL":
			return "CLP";
		case "CM":
			return "XAF";
		case "CN":
			return "CNY";
		case "CO":
			return "COP";
		case "CR":
			return "CRC";
		case "CS":
			return "CSK";
		case "CU":
			return "CUP";
		case "CV":
			return "CVE";
		case "CW":
			return "ANG";
		case "CX":
			return "AUD";
		case "CY":
			return "EUR";
		case "CZ":
			return "CZK";
		case "DE":
			return "EUR";
		case "DJ":
			return "DJF";
		case "DK":
			return "DKK";
		case "DM":
			return "XCD";
		case "DO":
			return "DOP";
		case "DZ":
			return "DZD";
		case "EC":
			return "USD";
		case "EE":
			return "EUR";
		case "EG":
			return "EGP";
		case "EH":
			return "NON";
		case "ER":
			return "ERN";
		case "ES":
			return "EUR";
		case "ET":
			return "ETB";
		case "EU":
			return "EUR";
		case "FI":
			return "EUR";
		case "FJ":
			return "FJD";
		case "FK":
			return "FKP";
		case "FM":
			return "USD";
		case "FO":
			return "DKK";
		case "FR":
			return "EUR";
		case "GA":
			return "XAF";
		case "GB":
			return "GBP";
		case "GD":
			return "XCD";
		case "GE":
			return "GEL";
		case "GF":
			return "NON";
		case "GG":
			return "GBP";
		case "GH":
			return "GHS";
		case "GI":
			return "GIP";
		case "GL":
			return "DKK";
		case "GM":
			return "GMD";
		case "GN":
			return "GNF";
		case "GP":
			return "EUR";
		case "GQ":
			return "XAF";
		case "GR":
			return "EUR";
		case "GS":
			return "GBP";
		case "GT":
			return "GTQ";
		case "GU":
			return "USD";
		case "GW":
			return "XOF";
		case "GY":
			return "GYD";
		case "HK":
			return "HKD";
		case "HM":
			return "AUD";
		case "HN":
			return "HNL";
		case "HR":
			return "HRK";
		case "HT":
			return "USD";
		case "HU":
			return "HUF";
		case "ID":
			return "IDR";
		case "IE":
			return "EUR";
		case "IL":
			return "ILS";
		case "IM":
			return "GBP";
		case "IN":
			return "INR";
		case "IO":
			return "GBP";
		case "IQ":
			return "IQD";
		case "IR":
			return "IRR";
		case "IS":
			return "ISK";
		case "IT":
			return "EUR";
		case "JE":
			return "GBP";
		case "JM":
			return "JMD";
		case "JO":
			return "JOD";
		case "JP":
			return "JPY";
		case "KE":
			return "KES";
		case "KG":
			return "KGS";
		case "KH":
			return "KHR";
		case "KI":
			return "AUD";
		case "KM":
			return "KMF";
		case "KN":
			return "XCD";
		case "KP":
			return "KPW";
		case "KR":
			return "KRW";
		case "KW":
			return "KWD";
		case "KY":
			return "KYD";
		case "KZ":
			return "KZT";
		case "LA":
			return "LAK";
		case "LB":
			return "LBP";
		case "LC":
			return "XCD";
		case "LI":
			return "CHF";
		case "LK":
			return "LKR";
		case "LR":
			return "LRD";
		case "LS":
			return "LSL";
		case "LT":
			return "EUR";
		case "LU":
			return "EUR";
		case "LV":
			return "EUR";
		case "LY":
			return "LYD";
		case "MA":
			return "MAD";
		case "MC":
			return "EUR";
		case "MD":
			return "MDL";
		case "ME":
			return "EUR";
		case "MF":
			return "NON";
		case "MG":
			return "MGA";
		case "MH":
			return "USD";
		case "MK":
			return "MKD";
		case "ML":
			return "XOF";
		case "MM":
			return "THB";
		case "MN":
			return "MNT";
		case "MO":
			return "HKD";
		case "MP":
			return "USD";
		case "MQ":
			return "EUR";
		case "MR":
			return "MRO";
		case "MS":
			return "XCD";
		case "MT":
			return "EUR";
		case "MU":
			return "MMK";
		case "MV":
			return "MVR";
		case "MW":
			return "MWK";
		case "MX":
			return "MXN";
		case "MY":
			return "MYR";
		case "MZ":
			return "MZN";
		case "NA":
			return "NAD";
		case "NC":
			return "XPF";
		case "NE":
			return "XOF";
		case "NF":
			return "AUD";
		case "NG":
			return "NGN";
		case "NI":
			return "NIO";
		case "NL":
			return "EUR";
		case "NO":
			return "NOK";
		case "NP":
			return "NPR";
		case "NR":
			return "AUD";
		case "NU":
			return "NZD";
		case "NZ":
			return "NZD";
		case "OM":
			return "OMR";
		case "PA":
			return "PAB";
		case "PE":
			return "PEN";
		case "PF":
			return "XPF";
		case "PG":
			return "PGK";
		case "PH":
			return "PHP";
		case "PK":
			return "PKR";
		case "PL":
			return "PLN";
		case "PM":
			return "EUR";
		case "PN":
			return "NZD";
		case "PR":
			return "USD";
		case "PS":
			return "ILS";
		case "PT":
			return "EUR";
		case "PW":
			return "USD";
		case "PY":
			return "PYG";
		case "QA":
			return "QAR";
		case "RE":
			return "EUR";
		case "RO":
			return "RON";
		case "RS":
			return "RSD";
		case "RU":
			return "RUB";
		case "RW":
			return "RWF";
		case "SA":
			return "SAR";
		case "SB":
			return "SBD";
		case "SC":
			return "SCR";
		case "SD":
			return "SDG";
		case "SE":
			return "SEK";
		case "SG":
			return "BND";
		case "SH":
			return "SHP";
		case "SI":
			return "EUR";
		case "SJ":
			return "NON";
		case "SK":
			return "EUR";
		case "SL":
			return "SLL";
		case "SM":
			return "EUR";
		case "SN":
			return "XOF";
		case "SO":
			return "SOS";
		case "SR":
			return "SRD";
		case "SS":
			return "SSP";
		case "ST":
			return "STD";
		case "SV":
			return "USD";
		case "SX":
			return "ANG";
		case "SY":
			return "SYP";
		case "SZ":
			return "SZL";
		case "TC":
			return "USD";
		case "TD":
			return "XAF";
		case "TF":
			return "NON";
		case "TG":
			return "XOF";
		case "TH":
			return "THB";
		case "TJ":
			return "TJS";
		case "TK":
			return "NZD";
		case "TL":
			return "USD";
		case "TM":
			return "TMT";
		case "TN":
			return "TND";
		case "TO":
			return "TOP";
		case "TP":
			return "NON";
		case "TR":
			return "TRY";
		case "TT":
			return "TTD";
		case "TV":
			return "AUD";
		case "TW":
			return "TWD";
		case "TZ":
			return "TZS";
		case "UA":
			return "UAH";
		case "UG":
			return "UGX";
		case "UM":
			return "NON";
		case "US":
			return "USD";
		case "UY":
			return "UYU";
		case "UZ":
			return "UZS";
		case "VA":
			return "EUR";
		case "VC":
			return "XCD";
		case "VE":
			return "VEF";
		case "VG":
			return "USD";
		case "VI":
			return "USD";
		case "VN":
			return "VND";
		case "VU":
			return "VUV";
		case "WF":
			return "XPF";
		case "WS":
			return "WST";
		case "YE":
			return "YER";
		case "YT":
			return "EUR";
		case "YU":
			return "YUM";
		case "ZA":
			return "ZAR";
		case "ZM":
			return "ZMW";
		case "ZW":
			return "USD";
		default:
			return "USD";
		}
	}

	// 상품을 구매할 수 있는지를 판단한다
	public static bool CanBuy(CStoreData goods)
	{
		// Period and Package rows with one of the listed one-time time types count as unbuyable
		// once their aPeriodTime entry is 1 or more. A null row is never buyable; every other row
		// is buyable.
		if (null == goods)
		{
			return false;
		}

		if (goods.itemType == eRewardType.Period || goods.itemType == eRewardType.Package)
		{
			int index = -1;
			switch( (eFreeType)goods.nTimeType )
			{
			case eFreeType.First:
				index = (int)eStorePeriod.First;
				break;
			case eFreeType.UpdatePack:
				index = (int)eStorePeriod.UpdatePack;
				break;
			case eFreeType.HeroFirst:
				index = (int)eStorePeriod.HeroFirst;
				break;
			case eFreeType.HeroSecond:
				index = (int)eStorePeriod.HeroSecond;
				break;
			case eFreeType.HeroThird:
				index = (int)eStorePeriod.HeroThird;
				break;
			case eFreeType.NewComer:
				index = (int)eStorePeriod.NewComer;
				break;
			case eFreeType.Awake1:
				index = (int)eStorePeriod.Awake1;
				break;
			case eFreeType.Event:
				index = (int)eStorePeriod.Event;
				break;
			case eFreeType.Awake2:
				index = (int)eStorePeriod.Awake2;
				break;
			case eFreeType.Awake3:
				index = (int)eStorePeriod.Awake3;
				break;
			case eFreeType.Change:
				index = (int)eStorePeriod.Change;
				break;
			}
			if ( -1 != index )
			{
				if (User.data.aPeriodTime[index] >= 1)
				{
					return false;
				}
			}
		}
		return true;
	}

	/// <summary>
	/// Comparison for List.Sort. Buyable rows come before unbuyable ones, two unbuyable rows
	/// compare equal, and buyable pairs order by ascending nIdx.
	/// </summary>
	public static int Sort_List_Vaild(CStoreData lhs, CStoreData rhs)
	{
		// 구매할 수 없다
		if (false == CanBuy(lhs) && false == CanBuy(rhs))
		{
			return 0;
		}
		if ( CanBuy(lhs) && false == CanBuy(rhs) )
		{
			return -1;
		}
		if (false == CanBuy(lhs) && CanBuy(rhs) )
		{
			return 1;
		}

		//default 인덱스 정렬
		if( lhs.nIdx < rhs.nIdx )
			return -1;
		return 1;
	}
	
}

/*
 * Runs the inventory screen's tabs for items, cards, essences, pieces, medals and soul stones as
 * static handlers that share one sub-state and one selection list per category. Show moves
 * UISubState, clears the category's "new" markers and re-sorts the lists. Click handlers read
 * UISubState and either open tooltips or toggle an entry in the matching select list, capped at
 * 10. Sell, dismantle and slot-purchase requests take two steps: a call made with no message box
 * open only opens a confirmation, and the request is sent on a call made while a box is showing.
 * Server replies rewrite User's stack counts and money, clear the select list and redraw the
 * screen, tooltips and pop-ups.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Every member is static, so this state is shared by every caller for as long as the program runs.
/// The select lists are emptied only by explicit Clear calls, such as those in the single-stack
/// sell paths, SelectItem and the receive handlers.
/// </summary>
public class InvenItem
{
	/// <summary>
	/// The screen's current mode. The click handlers, ProcSell and ProcCancleSell branch on it, and
	/// Show(true, n) casts n into it, so n must be a member value of this enum.
	/// </summary>
	public static eUISubState UISubState;
	
	/// <summary>
	/// Values count up from Item = 0 in declaration order: Sell_Item is 3, Dismantle_Item 6,
	/// Exchange_Essence 7, Piece 8, Make_Piece 10, Medal 11 and SoulStone 13. Show compares its int
	/// argument with these numbers directly, so reordering the members changes which states Show
	/// puts in the same category.
	/// </summary>
	public enum eUISubState
	{
		Item = 0,
		Card,
		Essence,

		Sell_Item,
		Sell_Card,
		Sell_Essence,
		Dismantle_Item,
		
		Exchange_Essence,
		
		Piece,
		Sell_Piece,
		Make_Piece,

		Medal,
		Sell_Medal,
		
		SoulStone,
		Sell_SoulStone,

		CNT,
	}
	
	/// <summary>
	/// One selected stack: the item's serial and how many of it to sell. Because this is a struct,
	/// changing a copy read from a list does not change the entry stored in the list.
	/// </summary>
	public struct ListSlot
	{
		public long m_nSerial;
		public int m_nCnt;
		
		/// <summary>
		/// Sets no serial (-1) and a count of 1, so a slot that is added without setting m_nCnt
		/// sells or dismantles a single unit.
		/// </summary>
		public void Init()
		{
			m_nSerial = -1;
			m_nCnt    = 1;
		}
	}
	
	/// <summary>
	/// Handle returned by CpUI_InvenItem.Show. IsShow and GetLeftUIState decide whether the screen
	/// is open from whether this is null. Handlers such as ProcClick_Card call into it directly, so
	/// they expect the screen to be open.
	/// </summary>
	public static CpUI_InvenItem m_CpUI_InvenItem;
	/// <summary>
	/// Selections for selling or dismantling, one list per category. Each click handler stops
	/// adding at 10 entries, and the receive handlers drop any reply that lists more than 10.
	/// </summary>
	public static List<ListSlot> m_SelectList_Item = new List<ListSlot>();
	/// <summary>
	/// Cards are sold whole, so this list holds only serials and UpdateSellPrice_Card adds one
	/// price per card.
	/// </summary>
	public static List<long> m_SelectList_Card = new List<long>();
	public static List<ListSlot> m_SelectList_Essence = new List<ListSlot>();
	public static List<ListSlot> m_SelectList_Piece = new List<ListSlot>();
	public static List<ListSlot> m_SelectList_Medal = new List<ListSlot>();
	public static List<ListSlot> m_SelectList_SoulStone = new List<ListSlot>();

	/// <summary>
	/// Serial of the last entry clicked in each category, or -1 when nothing is chosen. The
	/// single-stack sell paths read it to find what to sell.
	/// </summary>
	public static long m_LastSelect_Item = -1;
	/// <summary>
	/// UI slot index of the last item picked in sell or dismantle mode. SetSellCount uses it to
	/// mark that slot once a quantity has been chosen.
	/// </summary>
	private static int  m_nLastSelectUIIdx_Item = -1;
	public static long m_LastSelect_Card = -1;
	public static long m_LastSelect_Essence = -1;
	private static int  m_nLastSelectUIIdx_Essence = -1;
	public static long m_LastSelect_Piece = -1;
	private static int  m_nLastSelectUIIdx_Piece = -1;
	public static long m_LastSelect_Medal = -1;
	private static int  m_nLastSelectUIIdx_Medal= -1;
	public static long m_LastSelect_SoulStone = -1;
	private static int  m_nLastSelectUIIdx_SoulStone= -1;
	
	/// <summary>
	/// Gold total shown in sell confirmations. Each UpdateSellPrice_ method sets it to zero and
	/// refills it, so it holds only the category that was computed last.
	/// </summary>
	public static int m_nSellCost;
	public static bool m_bSort = true;
	
	/// <summary>
	/// Serial of the equipped item opened in the left tooltip from a unit's equip slot, or 0 when
	/// there is none. ProcCloseTooltipItem compares it with the left tooltip's item to decide what
	/// to restore.
	/// </summary>
	public static long m_tTempEquipItemSerial;
	
	/// <summary>
	/// Opens or closes the inventory screen, or moves it to sub-state nUIState. Closing clears the
	/// "new" markers of the category in view and shuts every linked tooltip and pop-up. Opening
	/// clears those markers only when the target state belongs to a different category, then
	/// re-sorts the lists and picks the inventory list to show.
	/// </summary>
	public static void Show(bool bShow, int nUIState = 0, int nUnitIdx = 0, bool bDestroyImmediately = false)
	{
		if( bShow == false )
		{
			if( m_CpUI_InvenItem != null )
			{
				// Each case group covers a category's view mode, sell mode and related modes, so
				// leaving from any of them clears that category's markers. Only valid slots have
				// their keys deleted.
				switch( UISubState )
				{
					case eUISubState.Item:
					case eUISubState.Sell_Item:
					case eUISubState.Dismantle_Item:
					{
						for( int i=0; i<User.Item.Count; i++ )
						{
							if( User.Item[i].IsValid() == true )
							{
								DB.Delete_NewKey(User.Item[i].m_Data.Serial.ToString());
							}
						}
						break;
					}
					case eUISubState.Card:
					case eUISubState.Sell_Card:
					{
						for( int i=0; i<User.Card.Count; i++ )
						{
							if( User.Card[i].IsValid() == true )
							{
								DB.Delete_NewKey(User.Card[i].m_Data.Serial.ToString());
							}
						}
						break;
					}
					case eUISubState.Essence:
					case eUISubState.Sell_Essence:
					case eUISubState.Exchange_Essence:
					{
						for( int i=0; i<User.Essence.Count; i++ )
						{
							if( User.Essence[i].IsValid() == true )
							{
								DB.Delete_NewKey(User.Essence[i].m_Data.Serial.ToString());
							}
						}
						break;
					}
					case eUISubState.Piece:
					case eUISubState.Sell_Piece:
					{
						for( int i=0; i<User.Piece.Count; i++ )
						{
							if( User.Piece[i].IsValid() == true )
							{
								DB.Delete_NewKey(User.Piece[i].m_Data.Serial.ToString());
							}
						}
						break;
					}
					case eUISubState.Medal:
					case eUISubState.Sell_Medal:
					{
						for( int i=0; i<User.Medal.Count; i++ )
						{
							if( User.Medal[i].IsValid() == true )
							{
								DB.Delete_NewKey(User.Medal[i].m_Data.Serial.ToString());
							}
						}
						break;
					}
					case eUISubState.SoulStone:
					case eUISubState.Sell_SoulStone:
					{
						for( int i=0; i<User.SoulStone.Count; i++ )
						{
							if( User.SoulStone[i].IsValid() == true )
							{
								DB.Delete_NewKey(User.SoulStone[i].m_Data.Serial.ToString());
							}
						}
						break;
					}
				}
			}
			
			CpUI_InvenItemPopUp.Close();
			CpUI_InvenCardPopUp.Close();
			
			TooltipItem.Close(eTTSide.Left);
			TooltipItem.Close(eTTSide.Right);
			
			// bShow is false on this branch, so this call hides the upgrade panel along with the
			// other panels below.
			ItemUpgrade.Show(bShow, 6);
			CardMix.Show(false, 6);
			CpUI_UnitProfile.Show(false);
			SoulStoneMix.Show(false, 6);
		}
		else
		{
			// Markers are cleared only when the target state lies outside the current category.
			// Example: going from Item (0) to Sell_Item (3) keeps them, because 3 is one of 0, 3
			// and 6. Going from Item to Card (1) clears every item marker.
			switch( UISubState )
			{
				case eUISubState.Item:
				case eUISubState.Sell_Item:
				case eUISubState.Dismantle_Item:
					if( nUIState != 0 && nUIState != 3 && nUIState != 6 )
					{
						for( int i=0; i<User.Item.Count; i++ )
						{
							if( User.Item[i].IsValid() == true )
							{
								DB.Delete_NewKey(User.Item[i].m_Data.Serial.ToString());
							}
						}
					}
					break;
				case eUISubState.Card:
				case eUISubState.Sell_Card:
					if( nUIState != 1 && nUIState != 4 )
					{
						for( int i=0; i<User.Card.Count; i++ )
						{
							if( User.Card[i].IsValid() == true )
							{
								DB.Delete_NewKey(User.Card[i].m_Data.Serial.ToString());
							}
						}
					}
					break;
				case eUISubState.Essence:
				case eUISubState.Sell_Essence:
				case eUISubState.Exchange_Essence:
					if( nUIState != 2 && nUIState != 5 && nUIState != 7 )
					{
						for( int i=0; i<User.Essence.Count; i++ )
						{
							if( User.Essence[i].IsValid() == true )
							{
								DB.Delete_NewKey(User.Essence[i].m_Data.Serial.ToString());
							}
						}
					}
					break;
				case eUISubState.Piece:
				case eUISubState.Sell_Piece:
					// Make_Piece (10) is not in this group, so moving from Piece to Make_Piece
					// clears the piece markers.
					if( nUIState != 8 && nUIState != 9 )
					{
						for( int i=0; i<User.Piece.Count; i++ )
						{
							if( User.Piece[i].IsValid() == true )
							{
								DB.Delete_NewKey(User.Piece[i].m_Data.Serial.ToString());
							}
						}
					}
					break;
				case eUISubState.Medal:
				case eUISubState.Sell_Medal:
					if( nUIState != 11 && nUIState != 12 )
					{
						for( int i=0; i<User.Medal.Count; i++ )
						{
							if( User.Medal[i].IsValid() == true )
							{
								DB.Delete_NewKey(User.Medal[i].m_Data.Serial.ToString());
							}
						}
					}
					break;
				case eUISubState.SoulStone:
				case eUISubState.Sell_SoulStone:
					if( nUIState != 13 && nUIState != 14 )
					{
						for( int i=0; i<User.SoulStone.Count; i++ )
						{
							if( User.SoulStone[i].IsValid() == true )
							{
								DB.Delete_NewKey(User.SoulStone[i].m_Data.Serial.ToString());
							}
						}
					}
					break;
			}
			
			// Every change of state drops the tracking of the equipped-item tooltip from the
			// previous state.
			m_tTempEquipItemSerial = 0;
	
			// CurInven still holds the previous inventory here, because it is reassigned further
			// down. The piece sort direction goes back to Low unless pieces were already in view.
			if(InvenSort.CurInven != eInven.ePiece)
				InvenSort.m_Sort_Piece_HighLow = eHighLow.Low;

			// Items, cards and pieces are re-sorted before the state changes. Essences, medals and
			// soul stones are not sorted here.
			InvenSort.Sort(eInven.eItem);
			InvenSort.Sort(eInven.eCard);
			InvenSort.Sort(eInven.ePiece);

			// The int is cast without a range check, so callers pass eUISubState values.
			UISubState = (eUISubState)nUIState;

			// Only item, piece and soul-stone states get their own list. Every other state falls
			// to eCard, including Dismantle_Item, Essence, Make_Piece and Medal. Example:
			// Show(true, 6) sets CurInven to eCard.
			switch( UISubState )
			{
				case eUISubState.Item:
				case eUISubState.Sell_Item:		InvenSort.CurInven = eInven.eItem;		break;
				case eUISubState.Piece:
				case eUISubState.Sell_Piece:	InvenSort.CurInven = eInven.ePiece;		break;
				case eUISubState.SoulStone:
				case eUISubState.Sell_SoulStone:InvenSort.CurInven = eInven.eSoulStone;	break;
				default:						InvenSort.CurInven = eInven.eCard;		break;
			}
		}
		
		// Runs whether the screen opens or closes, after all the state above is set, so the screen
		// sees the new UISubState and CurInven when it builds.
		m_CpUI_InvenItem = CpUI_InvenItem.Show(bShow, bDestroyImmediately);
	}
	
	/// <summary>
	/// Returns eInven.CNT to mean "not shown" when the screen is closed. Otherwise it asks the
	/// screen which list its left side shows.
	/// </summary>
	public static eInven GetLeftUIState()
	{
		if( m_CpUI_InvenItem == null )
		{
			return eInven.CNT;
		}
		
		return m_CpUI_InvenItem.GetLeftUIState();
	}
	
	public static bool IsShow()
	{
		return( m_CpUI_InvenItem == null ) ? false : true;
	}
	
	public static void UseItem(eItemSlot eType, int nSlotIndex)
	{

	}
	
	/// <summary>
	/// Sends one SP potion use request for the item's serial and changes no inventory data here. A
	/// null or invalid item returns without sending or logging.
	/// </summary>
	public static void SendUseSpPotion(CItem item)
	{
		if( item == null || item.IsValid() == false )
		{
			return;
		}
		
		NETWORK.Protocol.USE_SP_POTION_REQ_C_TO_S send = new NETWORK.Protocol.USE_SP_POTION_REQ_C_TO_S(true);
		
		send.Serial = item.m_Data.Serial;
			
		NETWORK.Net.Send(NETWORK.LINE.GAME, NETWORK.Protocol.MSGT.USER, (short)NETWORK.Protocol.USER_MSG.USE_SP_POTION_REQ_C_TO_S, send);
	}
	
	/// <summary>
	/// Same flow as SendUseSpPotion, but sends the AP potion message.
	/// </summary>
	public static void SendUseApPotion(CItem item)
	{
		if( item == null || item.IsValid() == false )
		{
			return;
		}
		
		NETWORK.Protocol.USE_AP_POTION_REQ_C_TO_S send = new NETWORK.Protocol.USE_AP_POTION_REQ_C_TO_S(true);
		
		send.Serial = item.m_Data.Serial;
			
		NETWORK.Net.Send(NETWORK.LINE.GAME, NETWORK.Protocol.MSGT.USER, (short)NETWORK.Protocol.USER_MSG.USE_AP_POTION_REQ_C_TO_S, send);
	}
	
	/// <summary>
	/// Receives the quantity chosen for a stack, where nIdx is that count, and appends a slot to
	/// the list for the item's type. Any type other than essence, piece, medal or soul stone goes
	/// to the item list. A null item is logged and ignored.
	/// </summary>
	public static void SetSellCount(CItem item, int nIdx)
	{
		if( item == null )
		{
			CpDebug.Log("Can't Set Count");
			return;
		}
		
		ListSlot slot = new ListSlot();
		slot.Init();
		slot.m_nSerial = item.m_Data.Serial;
		slot.m_nCnt    = nIdx;
		
		switch( item.m_Tbl.itemType )
		{
			case eItemType.Essence:		m_SelectList_Essence.Add(slot);		break;
			case eItemType.Piece:		m_SelectList_Piece.Add(slot);		break;
			case eItemType.Medal:		m_SelectList_Medal.Add(slot);		break;
			case eItemType.SoulStone:	m_SelectList_SoulStone.Add(slot);	break;
			default:					m_SelectList_Item.Add(slot);		break;
		}
		
		// With the right tooltip open, this is a direct sell from the tooltip. The list for that
		// type is reset to just this slot and sent.
		if( TooltipItem.IsShow(eTTSide.Right) == true )
		{
			// byType tells the server which category the serials belong to: 0 items, 1 essences, 2
			// pieces, 3 medals, 4 soul stones. RecvSellItemRes switches on the same numbers.
			NETWORK.Protocol.SELL_ITEM_REQ_C_TO_S send = new NETWORK.Protocol.SELL_ITEM_REQ_C_TO_S(true);
			List<ListSlot> list = null;

			switch( item.m_Tbl.itemType )
			{
				case eItemType.Essence:		list = m_SelectList_Essence;		send.byType = 1;	break;
				case eItemType.Piece:		list = m_SelectList_Piece;			send.byType = 2;	break;
				case eItemType.Medal:		list = m_SelectList_Medal;			send.byType = 3;	break;
				case eItemType.SoulStone:	list = m_SelectList_SoulStone;		send.byType = 4;	break;
				default:					list = m_SelectList_Item;			send.byType = 0;	break;
			}
			
			// The slot was already appended above. Clearing the list and adding the slot again
			// leaves exactly this one slot and drops any earlier selection of the same type.
			list.Clear();
			list.Add(slot);
			
			// With a single slot, wCount is 1 and the loop copies just that slot. m_nCnt is
			// narrowed to ushort for the message.
			send.wCount = (ushort)list.Count;
			
			for( int i=0; i<send.wCount; i++ )
			{
				send.aItem[i].Serial = list[i].m_nSerial;
				send.aItem[i].wCnt   = (ushort)list[i].m_nCnt;
			}
			
			NETWORK.Net.Send(NETWORK.LINE.GAME, NETWORK.Protocol.MSGT.USER, (short)NETWORK.Protocol.USER_MSG.SELL_ITEM_REQ_C_TO_S, send);
		}
		else
		{
			// Without the right tooltip, the slot stays in the list and the UI slot remembered by
			// the click handler is marked as selected. Soul stones are marked through the item
			// grid calls, as in ProcClick_SoulStone.
			switch( item.m_Tbl.itemType )
			{
				case eItemType.Essence:
				{
					m_CpUI_InvenItem.Select_Essence(m_nLastSelectUIIdx_Essence, true);
					break;
				}
				case eItemType.Piece:
				{
					m_CpUI_InvenItem.Select_Piece(m_nLastSelectUIIdx_Piece, true);
					break;
				}
				case eItemType.Medal:
				{
					m_CpUI_InvenItem.Select_Medal(m_nLastSelectUIIdx_Medal, true);
					break;
				}
				case eItemType.SoulStone:
				{
					m_CpUI_InvenItem.Select_Item(m_nLastSelectUIIdx_Item, true);
					break;
				}
				default:
				{
					m_CpUI_InvenItem.Select_Item(m_nLastSelectUIIdx_Item, true);
					break;
				}
			}
			
			m_CpUI_InvenItem.UpdateUI_Sell();
		}
	}
	
	/// <summary>
	/// Adds sell price times chosen count over the selected items that are still found in the
	/// inventory. Serials that no longer resolve add nothing. Example: slots of price 50 x 3 and 20
	/// x 1 give 170.
	/// </summary>
	public static void UpdateSellPrice_Item()
	{
		m_nSellCost = 0;
		
		for( int i=0; i<m_SelectList_Item.Count; i++ )
		{
			CItem item = User.GetItem(m_SelectList_Item[i].m_nSerial, eFromType.Inven);
			
			if( item != null )
			{
				m_nSellCost += item.m_Tbl.priceInfo.nSellPrice * m_SelectList_Item[i].m_nCnt;
			}
		}
	}
	
	/// <summary>
	/// Same sum over the essence list. Essences are looked up by serial alone.
	/// </summary>
	public static void UpdateSellPrice_Essence()
	{
		m_nSellCost = 0;
		
		for( int i=0; i<m_SelectList_Essence.Count; i++ )
		{
			CItem item = User.GetEssence(m_SelectList_Essence[i].m_nSerial);
			
			if( item != null )
			{
				m_nSellCost += item.m_Tbl.priceInfo.nSellPrice * m_SelectList_Essence[i].m_nCnt;
			}
		}
	}
	
	/// <summary>
	/// Adds one sell price per selected card, with no count factor, because the card list holds
	/// only serials.
	/// </summary>
	public static void UpdateSellPrice_Card()
	{
		m_nSellCost = 0;
		
		for( int i=0; i<m_SelectList_Card.Count; i++ )
		{
			CCard card = User.GetCard(m_SelectList_Card[i]);
			
			if( card != null )
			{
				m_nSellCost += card.m_Tbl.priceInfo.nSellPrice;
			}
		}
	}
	
	/// <summary>
	/// Same sum over the piece list.
	/// </summary>
	public static void UpdateSellPrice_Piece()
	{
		m_nSellCost = 0;
		
		for( int i=0; i<m_SelectList_Piece.Count; i++ )
		{
			CItem item = User.GetPiece(m_SelectList_Piece[i].m_nSerial);
			
			if( item != null )
			{
				m_nSellCost += item.m_Tbl.priceInfo.nSellPrice * m_SelectList_Piece[i].m_nCnt;
			}
		}
	}
	
	/// <summary>
	/// Same sum over the medal list.
	/// </summary>
	public static void UpdateSellPrice_Medal()
	{
		m_nSellCost = 0;
		
		for( int i=0; i<m_SelectList_Medal.Count; i++ )
		{
			CItem item = User.GetMedal(m_SelectList_Medal[i].m_nSerial);
			
			if( item != null )
			{
				m_nSellCost += item.m_Tbl.priceInfo.nSellPrice * m_SelectList_Medal[i].m_nCnt;
			}
		}
	}
	
	/// <summary>
	/// Same sum over the soul stone list.
	/// </summary>
	public static void UpdateSellPrice_SoulStone()
	{
		m_nSellCost = 0;
		
		for( int i=0; i<m_SelectList_SoulStone.Count; i++ )
		{
			CItem item = User.GetSoulStone(m_SelectList_SoulStone[i].m_nSerial);
			
			if( item != null )
			{
				m_nSellCost += item.m_Tbl.priceInfo.nSellPrice * m_SelectList_SoulStone[i].m_nCnt;
			}
		}
	}
	
	/// <summary>
	/// Sells the whole stack of the last selected item straight from its tooltip, using the same
	/// confirm-then-send steps as the list requests.
	/// </summary>
	public static void SendSellItem(MonoBehaviour component)
	{
		CItem item = null;
		
		// An item worn by a unit is refused with a warning before any selection changes, so the
		// inventory lookup below runs only for items that are not equipped.
		item = User.GetItem(m_LastSelect_Item, eFromType.UnitEquip);
		
		if (item != null)
		{
			MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_EQUIPERR_18_1"),KW.Get("STR_MSG_WARNING"),eCmd.CloseMsgBox,eCmd.CloseMsgBox);
			item = null;
			return;
		}

		item = User.GetItem(m_LastSelect_Item, eFromType.Inven);

		if( item == null )
		{
			CpDebug.Log("item is null");
			return;
		}
		
		CpDebug.Log(item.m_Data.Serial);
		CpDebug.Log(item.m_Data.nCount);
		
		// The item list is replaced by this one stack at its full count, so the price and the
		// request cover only this item and any earlier selection is gone.
		m_SelectList_Item.Clear();
		
		ListSlot slot = new ListSlot();
		slot.Init();
		slot.m_nSerial = item.m_Data.Serial;
		slot.m_nCnt    = item.m_Data.nCount;
		
		m_SelectList_Item.Add(slot);
		
		UpdateSellPrice_Item();

		// With no message box open, this only shows the confirmation and returns. The send code
		// below runs on a later call made while a message box is showing.
		if( !MsgBox.bShow ) {

			string strMsg = string.Empty;
			
			if (item != null && item.m_Tbl.nGrade >= 1) {

				string str = string.Empty;
				// The loop runs nGrade + 1 times because the bound includes nGrade, so grade 2
				// repeats the marker string three times inside the warning.
				for(int i = 0;i <= item.m_Tbl.nGrade;i ++) {

					str += KW.Get("STR_MESSAGE_14");
				}

				strMsg += string.Format(KW.Get("STR_MSG_WARNINGUNITMAGIC"), str) + "\n";
			}

			strMsg += KW.Get("STR_MSG_SELL") + "\n\n";
			strMsg += KW.Get("STR_MSG_SELLPRICE") +" "+ m_nSellCost.ToString() + " " + KW.Get("STR_GOLD_ENG");
			MsgBox.Open(eMsgBoxType.TwoButton, strMsg,KW.Get("STR_MSG_WARNING"), eCmd.TI_SellItem_Direct, eCmd.CloseMsgBox);

			// The calling component is stored on the box's first button, the one opened with
			// TI_SellItem_Direct.
			if( MsgBox.Btn != null )
			{
				MsgBox.Btn[0].cmdComponent = component;
			}
			
			return;
		}
		
		NETWORK.Protocol.SELL_ITEM_REQ_C_TO_S send = new NETWORK.Protocol.SELL_ITEM_REQ_C_TO_S(true);
		
		send.byType = 0;
		send.wCount = (ushort)m_SelectList_Item.Count;
		
		for( int i=0; i<send.wCount; i++ )
		{
			send.aItem[i].Serial = m_SelectList_Item[i].m_nSerial;
			send.aItem[i].wCnt   = (ushort)m_SelectList_Item[i].m_nCnt;
		}
		
		CpDebug.Log("send");
		
		NETWORK.Net.Send(NETWORK.LINE.GAME, NETWORK.Protocol.MSGT.USER, (short)NETWORK.Protocol.USER_MSG.SELL_ITEM_REQ_C_TO_S, send);
	}
	
	/// <summary>
	/// Sells a whole essence stack from a tooltip. component must be a TooltipItem, because the
	/// explicit cast throws on any other type. Its side picks which tooltip slot holds the item.
	/// </summary>
	public static void SendSellEssence(MonoBehaviour component)
	{
		TooltipItem itemTT = (TooltipItem) component;
		
		if (TooltipItem.aItemTbl[(int)itemTT.m_eSide] == null)
		{
			return;
		}
		
		// Continues only when the tooltip on that side holds a valid essence. Any other type
		// returns without changing anything.
		if (TooltipItem.aItemTbl[(int)itemTT.m_eSide].itemType != eItemType.Essence || TooltipItem.aItem[(int)itemTT.m_eSide] == null || TooltipItem.aItem[(int)itemTT.m_eSide].IsValid() == false)
		{
			return;
		}
		
		CItem item = TooltipItem.aItem[(int)itemTT.m_eSide];
		
		// Replaces the essence selection with the whole stack, so the price computed next covers
		// all of it.
		m_SelectList_Essence.Clear();
		
		ListSlot slot = new ListSlot();
		slot.Init();
		slot.m_nSerial = item.m_Data.Serial;
		slot.m_nCnt    = item.m_Data.nCount;
		
		m_SelectList_Essence.Add(slot);
		
		UpdateSellPrice_Essence();

		if( !MsgBox.bShow ) {

			string strMsg = string.Empty;

			if (item != null && item.m_Tbl.nGrade >= 1) {

				string str = string.Empty;
				for(int i = 0;i <= item.m_Tbl.nGrade;i ++) {

					str += KW.Get("STR_MESSAGE_14");
				}

				strMsg += string.Format(KW.Get("STR_MSG_WARNINGUNITMAGIC"), str) + "\n";
			}

			strMsg += KW.Get("STR_MSG_SELL") + "\n\n";
			strMsg += KW.Get("STR_MSG_SELLPRICE") +" "+ m_nSellCost.ToString() + " " + KW.Get("STR_GOLD_ENG");
			MsgBox.Open(eMsgBoxType.TwoButton, strMsg,KW.Get("STR_MSG_WARNING"), eCmd.TI_SellItem_Direct, eCmd.CloseMsgBox);

			if( MsgBox.Btn != null )
			{
				MsgBox.Btn[0].cmdComponent = component;
			}
			
			return;
		}
		
		NETWORK.Protocol.SELL_ITEM_REQ_C_TO_S send = new NETWORK.Protocol.SELL_ITEM_REQ_C_TO_S(true);
		
		// byType 1 marks the serials as essences.
		send.byType = 1;
		send.wCount = (ushort)m_SelectList_Essence.Count;
		
		for( int i=0; i<send.wCount; i++ )
		{
			send.aItem[i].Serial = m_SelectList_Essence[i].m_nSerial;
			send.aItem[i].wCnt   = (ushort)m_SelectList_Essence[i].m_nCnt;
		}
		
		CpDebug.Log("send");
		
		NETWORK.Net.Send(NETWORK.LINE.GAME, NETWORK.Protocol.MSGT.USER, (short)NETWORK.Protocol.USER_MSG.SELL_ITEM_REQ_C_TO_S, send);
	}
	
	/// <summary>
	/// Takes the piece from m_LastSelect_Piece, not from a tooltip slot, but still stores component
	/// on the confirm button.
	/// </summary>
	public static void SendSellPiece(MonoBehaviour component)
	{
		CItem item = User.GetPiece(m_LastSelect_Piece);

		if( item == null )
		{
			CpDebug.Log("item is null");
			return;
		}
		
		CpDebug.Log(item.m_Data.Serial);
		CpDebug.Log(item.m_Data.nCount);
		
		m_SelectList_Piece.Clear();
		
		ListSlot slot = new ListSlot();
		slot.Init();
		slot.m_nSerial = item.m_Data.Serial;
		slot.m_nCnt    = item.m_Data.nCount;
		
		m_SelectList_Piece.Add(slot);
		
		UpdateSellPrice_Piece();

		if( !MsgBox.bShow ) {

			string strMsg = string.Empty;
			
			if (item != null && item.m_Tbl.nGrade >= 1) {

				string str = string.Empty;
				for(int i = 0;i <= item.m_Tbl.nGrade;i ++) {

					str += KW.Get("STR_MESSAGE_14");
				}
				
				strMsg += string.Format(KW.Get("STR_MSG_WARNINGUNITMAGIC"), str) + "\n";
			}

			strMsg += KW.Get("STR_MSG_SELL") + "\n\n";
			strMsg += KW.Get("STR_MSG_SELLPRICE") +" "+ m_nSellCost.ToString() + " " + KW.Get("STR_GOLD_ENG");
			MsgBox.Open(eMsgBoxType.TwoButton, strMsg,KW.Get("STR_MSG_WARNING"), eCmd.TI_SellItem_Direct, eCmd.CloseMsgBox);

			if( MsgBox.Btn != null )
			{
				MsgBox.Btn[0].cmdComponent = component;
			}
			
			return;
		}
		
		NETWORK.Protocol.SELL_ITEM_REQ_C_TO_S send = new NETWORK.Protocol.SELL_ITEM_REQ_C_TO_S(true);
		
		// byType 2 marks the serials as pieces.
		send.byType = 2;
		send.wCount = (ushort)m_SelectList_Piece.Count;
		
		for( int i=0; i<send.wCount; i++ )
		{
			send.aItem[i].Serial = m_SelectList_Piece[i].m_nSerial;
			send.aItem[i].wCnt   = (ushort)m_SelectList_Piece[i].m_nCnt;
		}
		
		CpDebug.Log("send");
		
		NETWORK.Net.Send(NETWORK.LINE.GAME, NETWORK.Protocol.MSGT.USER, (short)NETWORK.Protocol.USER_MSG.SELL_ITEM_REQ_C_TO_S, send);
	}
	
	/// <summary>
	/// Same flow as SendSellEssence: it checks for a valid medal on the tooltip's side, sells the
	/// whole stack and sends byType 3.
	/// </summary>
	public static void SendSellMedal(MonoBehaviour component)
	{
		TooltipItem itemTT = (TooltipItem) component;
		
		if (TooltipItem.aItemTbl[(int)itemTT.m_eSide] == null)
		{
			return;
		}
		
		if (TooltipItem.aItemTbl[(int)itemTT.m_eSide].itemType != eItemType.Medal || TooltipItem.aItem[(int)itemTT.m_eSide] == null || TooltipItem.aItem[(int)itemTT.m_eSide].IsValid() == false)
		{
			return;
		}
		
		CItem item = TooltipItem.aItem[(int)itemTT.m_eSide];
		
		m_SelectList_Medal.Clear();
		
		ListSlot slot = new ListSlot();
		slot.Init();
		slot.m_nSerial = item.m_Data.Serial;
		slot.m_nCnt    = item.m_Data.nCount;
		
		m_SelectList_Medal.Add(slot);
		
		UpdateSellPrice_Medal();

		if( !MsgBox.bShow ) {

			string strMsg = string.Empty;

			if (item != null && item.m_Tbl.nGrade >= 1) {

				string str = string.Empty;
				for(int i = 0;i <= item.m_Tbl.nGrade;i ++) {

					str += KW.Get("STR_MESSAGE_14");
				}

				strMsg += string.Format(KW.Get("STR_MSG_WARNINGUNITMAGIC"), str) + "\n";
			}

			strMsg += KW.Get("STR_MSG_SELL") + "\n\n";
			strMsg += KW.Get("STR_MSG_SELLPRICE") +" "+ m_nSellCost.ToString() + " " + KW.Get("STR_GOLD_ENG");
			MsgBox.Open(eMsgBoxType.TwoButton, strMsg,KW.Get("STR_MSG_WARNING"), eCmd.TI_SellItem_Direct, eCmd.CloseMsgBox);

			if( MsgBox.Btn != null )
			{
				MsgBox.Btn[0].cmdComponent = component;
			}
			
			return;
		}
		
		NETWORK.Protocol.SELL_ITEM_REQ_C_TO_S send = new NETWORK.Protocol.SELL_ITEM_REQ_C_TO_S(true);
		
		send.byType = 3;
		send.wCount = (ushort)m_SelectList_Medal.Count;
		
		for( int i=0; i<send.wCount; i++ )
		{
			send.aItem[i].Serial = m_SelectList_Medal[i].m_nSerial;
			send.aItem[i].wCnt   = (ushort)m_SelectList_Medal[i].m_nCnt;
		}
		
		CpDebug.Log("send");
		
		NETWORK.Net.Send(NETWORK.LINE.GAME, NETWORK.Protocol.MSGT.USER, (short)NETWORK.Protocol.USER_MSG.SELL_ITEM_REQ_C_TO_S, send);
	}
	
	/// <summary>
	/// Same flow as SendSellEssence for a soul stone on the tooltip's side, sent with byType 4.
	/// </summary>
	public static void SendSellSoulStone(MonoBehaviour component)
	{
		TooltipItem itemTT = (TooltipItem) component;
		
		if (TooltipItem.aItemTbl[(int)itemTT.m_eSide] == null)
		{
			return;
		}

		if (TooltipItem.aItemTbl[(int)itemTT.m_eSide].itemType != eItemType.SoulStone || TooltipItem.aItem[(int)itemTT.m_eSide] == null || TooltipItem.aItem[(int)itemTT.m_eSide].IsValid() == false)
		{
			return;
		}
		
		CItem item = TooltipItem.aItem[(int)itemTT.m_eSide];
		
		m_SelectList_SoulStone.Clear();
		
		ListSlot slot = new ListSlot();
		slot.Init();
		slot.m_nSerial = item.m_Data.Serial;
		slot.m_nCnt    = item.m_Data.nCount;
		
		m_SelectList_SoulStone.Add(slot);
		
		UpdateSellPrice_SoulStone();

		if( !MsgBox.bShow ) {

			string strMsg = string.Empty;

			if (item != null && item.m_Tbl.nGrade >= 1) {

				string str = string.Empty;
				for(int i = 0;i <= item.m_Tbl.nGrade;i ++) {

					str += KW.Get("STR_MESSAGE_14");
				}

				strMsg += string.Format(KW.Get("STR_MSG_WARNINGUNITMAGIC"), str) + "\n";
			}

			strMsg += KW.Get("STR_MSG_SELL") + "\n\n";
			strMsg += KW.Get("STR_MSG_SELLPRICE") +" "+ m_nSellCost.ToString() + " " + KW.Get("STR_GOLD_ENG");
			MsgBox.Open(eMsgBoxType.TwoButton, strMsg,KW.Get("STR_MSG_WARNING"), eCmd.TI_SellItem_Direct, eCmd.CloseMsgBox);

			if( MsgBox.Btn != null )
			{
				MsgBox.Btn[0].cmdComponent = component;
			}
			
			return;
		}
		
		NETWORK.Protocol.SELL_ITEM_REQ_C_TO_S send = new NETWORK.Protocol.SELL_ITEM_REQ_C_TO_S(true);
		
		send.byType = 4;
		send.wCount = (ushort)m_SelectList_SoulStone.Count;
		
		for( int i=0; i<send.wCount; i++ )
		{
			send.aItem[i].Serial = m_SelectList_SoulStone[i].m_nSerial;
			send.aItem[i].wCnt   = (ushort)m_SelectList_SoulStone[i].m_nCnt;
		}
		
		CpDebug.Log("send");
		
		NETWORK.Net.Send(NETWORK.LINE.GAME, NETWORK.Protocol.MSGT.USER, (short)NETWORK.Protocol.USER_MSG.SELL_ITEM_REQ_C_TO_S, send);
	}
	
	/// <summary>
	/// Maps a clicked grid cell to its User.Item index, then acts by UISubState. Item shows
	/// tooltips, Sell_Item toggles a sell selection, Dismantle_Item toggles a dismantle selection,
	/// and any other state just shows the tooltip.
	/// </summary>
	public static void ProcClick_Item(int nUIIdx)
	{
		if( m_CpUI_InvenItem == null )
		{
			return;
		}
		
		int nDataIdx = m_CpUI_InvenItem.m_CpUIList_Item.GetDataIdx(nUIIdx);
		
		// The five indices just past the owned slots act as add-slot cells. Example: with 30
		// slots, indices 30 to 34 start a slot purchase, while 35 or -1 are ignored.
		if( nDataIdx >= User.data.byItemSlotCnt && nDataIdx < User.data.byItemSlotCnt+5  )
		{
			ProcAddSlot_Item();
			return;
		}
		else if( nDataIdx < 0 || nDataIdx >= User.data.byItemSlotCnt )
		{
			return;
		}
		
		if( User.Item[nDataIdx].IsValid() == false )
		{
			return;
		}
		
		switch( UISubState )
		{
			case eUISubState.Item:
				// Clicking the item already selected does nothing, so the tooltip is not rebuilt.
				if( User.GetItem(m_LastSelect_Item, eFromType.Inven) == User.Item[nDataIdx] )
				{
					return;
				}
				
				m_LastSelect_Item = User.Item[nDataIdx].m_Data.Serial;
				
				m_CpUI_InvenItem.ReleaseSelect_Item();
				m_CpUI_InvenItem.Select_Item(nUIIdx, true);
				
				TooltipExplore.Show(false);
				// Weapons, armor, necklaces and rings also sort units by party, highest first, and
				// show the unit at index 0 in the unit tooltip next to the item tooltip. Designs
				// also open the item-making pop-up.
				switch (User.Item[nDataIdx].m_Tbl.itemType)
				{
					case eItemType.Weapon:
					case eItemType.Armor:
					case eItemType.Necklace:
					case eItemType.Ring:
						InvenSort.m_Sort_Unit = eSortUnit.Party;
						InvenSort.m_Sort_Unit_HighLow = eHighLow.High;
						InvenSort.Sort(eInven.eUnit);
						
						CUnitInfo unitInfo = User.GetUnitAt(0);
						
						if( unitInfo != null && unitInfo.IsValid() == true )
						{
							TooltipUnit.Show(true, unitInfo, TooltipUnit.eState.Inventory);
						}
						
						TooltipItem.Show(User.Item[nDataIdx], TooltipItem.eUIState.Default, eTTSide.Right);
			        break;
					case eItemType.Design:
						TooltipItem.Show(User.Item[nDataIdx], TooltipItem.eUIState.Default, eTTSide.Right);
						CpUI_ItemMake_Popup.Show(true);
						break;
					default:
						TooltipItem.Show(User.Item[nDataIdx], TooltipItem.eUIState.Default, eTTSide.Right);
						break;
				}
				
				break;
			case eUISubState.Sell_Item:
				// A linear search checks whether this stack is already selected. A second click on
				// a selected stack removes it.
				bool bSelected = false;
				int nSelectIdx = -1;
				
				for( int i=0; i<m_SelectList_Item.Count; i++ )
				{
					if( m_SelectList_Item[i].m_nSerial == User.Item[nDataIdx].m_Data.Serial )
					{
						bSelected = true;
						nSelectIdx = i;
						break;
					}
				}
				
				if( bSelected == false )
				{
					// At 10 selected stacks new picks are ignored, but the sell panel is still
					// redrawn below.
					if( m_SelectList_Item.Count >= 10 )
					{
						break;
					}
					
					m_LastSelect_Item = User.Item[nDataIdx].m_Data.Serial;
					m_nLastSelectUIIdx_Item = nUIIdx;
					
					ListSlot slot = new ListSlot();
					slot.Init();
					
					int nCnt = User.Item[nDataIdx].m_Data.nCount;
					
					// Stacks of 2 or more open the quantity box and add nothing here. Single items
					// are added at once with the count of 1 set by Init.
					if (nCnt >= 2)
					{
						SellBox.Open(nCnt, eItemType.CNT, eCmd.ClickSellBox, eCmd.ClickSellBox);
					}
					else
					{
						slot.m_nSerial = User.Item[nDataIdx].m_Data.Serial;
						
						m_SelectList_Item.Add(slot);

						m_CpUI_InvenItem.Select_Item(nUIIdx, true);
						m_CpUI_InvenItem.UpdateUI_Sell();
					}
				}
				else
				{
					// The stored copy is fetched by index and removed by value. Because it is the
					// exact struct held in the list, Remove finds and drops the first equal entry.
					ListSlot slot = new ListSlot();
					slot.Init();
					slot = m_SelectList_Item[nSelectIdx];
					
					m_SelectList_Item.Remove(slot);

					m_CpUI_InvenItem.Select_Item(nUIIdx, false);
				}
				
				m_CpUI_InvenItem.UpdateUI_Sell();
				break;
			case eUISubState.Dismantle_Item:
				// Only weapons, armor, necklaces and rings can be dismantled. Other types return
				// before any state or UI changes.
				switch (User.Item[nDataIdx].m_Tbl.itemType)
				{
					case eItemType.Weapon:
					case eItemType.Armor:
					case eItemType.Necklace:
					case eItemType.Ring:
						break;
					default:
						return;
				}
				
				bool bDismantleSelected = false;
				int nDismantleSelectIdx = -1;
				
				for( int i=0; i<m_SelectList_Item.Count; i++ )
				{
					if( m_SelectList_Item[i].m_nSerial == User.Item[nDataIdx].m_Data.Serial )
					{
						bDismantleSelected = true;
						nDismantleSelectIdx = i;
						break;
					}
				}
				
				if( bDismantleSelected == false )
				{
					if( m_SelectList_Item.Count >= 10 )
					{
						break;
					}
					
					m_LastSelect_Item = User.Item[nDataIdx].m_Data.Serial;
					m_nLastSelectUIIdx_Item = nUIIdx;
					
					// Dismantling takes whole items, so the count stays at Init's 1 and no
					// quantity box opens.
					ListSlot slot = new ListSlot();
					slot.Init();
					
					slot.m_nSerial = User.Item[nDataIdx].m_Data.Serial;
					
					m_SelectList_Item.Add(slot);

					m_CpUI_InvenItem.Select_Item(nUIIdx, true);
					
				}
				else
				{
					ListSlot slot = new ListSlot();
					slot.Init();
					slot = m_SelectList_Item[nDismantleSelectIdx];
					
					m_SelectList_Item.Remove(slot);
					
					m_CpUI_InvenItem.Select_Item(nUIIdx, false);
				}
				
				// Redraws the dismantle panel after any toggle, and also when the cap of 10
				// blocked an add.
				m_CpUI_InvenItem.UpdateUI_Dismantle();
				break;
			default:
				TooltipItem.Show(User.Item[nDataIdx], TooltipItem.eUIState.Default, eTTSide.Right);
				TooltipExplore.Show(false);
				break;
		}
	}
	
	/// <summary>
	/// In Card view, a click shows the card with a weapon item pop-up on the left. In Sell_Card, it
	/// toggles the card's serial in the sell list, capped at 10. Other states do nothing.
	/// </summary>
	public static void ProcClick_Card(int nUIIdx)
	{
		int nDataIdx = m_CpUI_InvenItem.m_CpUIList_Card.GetDataIdx(nUIIdx);
		
		if( nDataIdx < 0 || nDataIdx >= User.data.byCardSlotCnt )
		{
			return;
		}
		
		if( User.Card[nDataIdx].IsValid() == false )
		{
			return;
		}
		
		switch( UISubState )
		{
			case eUISubState.Card:
				// The check compares serials rather than objects, so clicking the same card again
				// changes nothing.
				if( m_LastSelect_Card == User.Card[nDataIdx].m_Data.Serial )
				{
					return;
				}
				
				m_LastSelect_Card = User.Card[nDataIdx].m_Data.Serial;
				
				m_CpUI_InvenItem.ReleaseSelect_Card();
				m_CpUI_InvenItem.Select_Card(nUIIdx, true);

				TooltipItem.Show(User.Card[nDataIdx], TooltipItem.eUIState.Default, eTTSide.Right);
				CpUI_InvenItemPopUp.Show(CpUI_InvenItemPopUp.eUIState.Default, CpUI_InvenItemPopUp.eTab.Weapon, eTTSide.Left);
				break;
			case eUISubState.Sell_Card:
				bool bSelected = false;
				
				for( int i=0; i<m_SelectList_Card.Count; i++ )
				{
					if( m_SelectList_Card[i] == User.Card[nDataIdx].m_Data.Serial )
					{
						bSelected = true;
						break;
					}
				}
				
				if( bSelected == false )
				{
					if( m_SelectList_Card.Count >= 10 )
					{
						break;
					}
					m_LastSelect_Card = User.Card[nDataIdx].m_Data.Serial;
					m_SelectList_Card.Add(User.Card[nDataIdx].m_Data.Serial);

					m_CpUI_InvenItem.Select_Card(nUIIdx, true);
					m_CpUI_InvenItem.UpdateUI_Sell();
				}
				else
				{
					// List<long>.Remove drops the first matching serial. The search above prevents
					// duplicates from being added.
					m_SelectList_Card.Remove(User.Card[nDataIdx].m_Data.Serial);

					m_CpUI_InvenItem.Select_Card(nUIIdx, false);
				}
				
				m_CpUI_InvenItem.UpdateUI_Sell();
				break;
		}
	}
	
	/// <summary>
	/// Essences sit in fixed UI slots, one per code, rather than in a data list. The index is
	/// range-checked against eEssenceSlot.CNT and then turned into a table code.
	/// </summary>
	public static void ProcClick_Essence(int nUIIdx)
	{
		if( nUIIdx < 0 || nUIIdx >= (int)eEssenceSlot.CNT )
		{
			return;
		}
		
		string strCode = GetEssenceCodeByUIIdx(nUIIdx);
		CItem essence = User.GetEssence(strCode);
		
		// When the user owns none of this essence, a new CItem carrying only the table data is
		// used, so tooltips and the exchange screen can still show it.
		if (essence == null)
		{
			essence = new CItem();
			essence.m_Tbl = ItemTbl.GetData(strCode);
		}
		
		// Set before the switch, so the exchange screen holds the clicked essence in every state.
		CpUI_Exchange_Essence.m_SelectEssence = essence;
		
		switch( UISubState )
		{
			case eUISubState.Exchange_Essence:
				// Only essences whose makeCode is "-1" can be exchanged. Others return without a
				// message.
				if (essence.m_Tbl.makeCode != "-1")
				{
					return;
				}
				
				// Exchange needs at least 3 of the essence. With fewer, a message box opens and
				// the exchange screen stays closed.
				if (essence.m_Data.nCount < 3)
				{
					MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MSG_CHANGEATTRIBUTE00"),null,eCmd.CloseMsgBox,eCmd.CloseMsgBox);
					return;
				}
				
				int nSlotIdx = 0;
				
				// Fills the exchange targets from UI slots 0, 2, 4, 6 and 8, skipping the clicked
				// code. Example: clicking slot 2 fills four targets from slots 0, 4, 6 and 8,
				// while clicking slot 3 fills five.
				for (int i=0;i<5 ;++i )
				{
					string strCodeTemp = GetEssenceCodeByUIIdx(i*2);
					
					if (strCodeTemp == strCode) continue;
					
					CItem essenceTemp = User.GetEssence(strCodeTemp);
					if (essenceTemp == null)
					{
						essenceTemp = new CItem();
						essenceTemp.m_Tbl = ItemTbl.GetData(strCodeTemp);
					}

					CpUI_Exchange_Essence.m_aEssence[nSlotIdx] = essenceTemp;
					++nSlotIdx;
				}

				CpUI_Exchange_Essence.Show(true, 0, 0);
				break;
			case eUISubState.Essence:
				if (User.GetEssence(m_LastSelect_Essence) == essence)
				{
					return;
				}
				
				m_LastSelect_Essence = essence.m_Data.Serial;
				TooltipExplore.Show(false);
				TooltipItem.Show(essence, TooltipItem.eUIState.Default, eTTSide.Right);
				break;
			case eUISubState.Sell_Essence:
				// A serial of 0 returns at once, before the selection search.
				if( essence.m_Data.Serial == 0 )
				{
					return;
				}
				
				bool bSelected = false;
				int nSelectIdx = -1;
				
				for( int i=0; i<m_SelectList_Essence.Count; i++ )
				{
					if( m_SelectList_Essence[i].m_nSerial == essence.m_Data.Serial )
					{
						bSelected = true;
						nSelectIdx = i;
						break;
					}
				}
				
				if( bSelected == false )
				{
					if( m_SelectList_Essence.Count >= 10 )
					{
						break;
					}
					
					m_LastSelect_Essence = essence.m_Data.Serial;
					m_nLastSelectUIIdx_Essence = nUIIdx;
					
					ListSlot slot = new ListSlot();
					slot.Init();
					
					int nCnt = essence.m_Data.nCount;
					
					// Essences need at least 3 to sell. Three or more opens the quantity box and
					// fewer shows a message; in neither case is a slot added here.
					if (nCnt >= 3)
					{
						SellBox.Open(nCnt, eItemType.Essence, eCmd.ClickSellBox, eCmd.ClickSellBox);
					}
					else
					{
						MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MSG_ChangeAttribute00"), null, eCmd.CloseMsgBox, eCmd.CloseMsgBox);
					}
				}
				else
				{
					// Removal works as in the item path, and the selection mark on that slot is
					// cleared.
					ListSlot slot = new ListSlot();
					slot.Init();
					slot = m_SelectList_Essence[nSelectIdx];
					
					m_SelectList_Essence.Remove(slot);
					
					m_CpUI_InvenItem.Select_Essence(nUIIdx, false);
				}
				
				m_CpUI_InvenItem.UpdateUI_Sell();
				break;
			default:
				TooltipItem.Show(essence, TooltipItem.eUIState.Default, eTTSide.Right);
				TooltipExplore.Show(false);
				break;
		}
	}
	
	/// <summary>
	/// Piece clicks map through the piece grid to User.Piece. Data indices outside 0 to 49 are
	/// ignored.
	/// </summary>
	public static void ProcClick_Piece(int nUIIdx)
	{
		if( m_CpUI_InvenItem == null )
		{
			return;
		}

		int nDataIdx = m_CpUI_InvenItem.m_CpUIList_Piece.GetDataIdx(nUIIdx);
		
		if( nDataIdx < 0 || nDataIdx >= 50 )
		{
			return;
		}
		
		if( User.Piece[nDataIdx].IsValid() == false )
		{
			return;
		}
		
		switch( UISubState )
		{
			case eUISubState.Piece:
				if( User.GetPiece(m_LastSelect_Item) == User.Piece[nDataIdx] || User.Piece[nDataIdx].m_Tbl == null )
				{
					return;
				}
				
				m_LastSelect_Piece = User.Piece[nDataIdx].m_Data.Serial;
				
				m_CpUI_InvenItem.ReleaseSelect_Piece();
				// Only pieces whose makeCode is not "-1" get the selected mark, but the tooltip
				// opens for every piece.
				if (User.Piece[nDataIdx].m_Tbl.makeCode != "-1")
					m_CpUI_InvenItem.Select_Piece(nUIIdx, true);
				
				TooltipExplore.Show(false);
				TooltipItem.Show(User.Piece[nDataIdx], TooltipItem.eUIState.Default, eTTSide.Right);
				break;
			case eUISubState.Sell_Piece:
				bool bSelected = false;
				int nSelectIdx = -1;
				
				for( int i=0; i<m_SelectList_Piece.Count; i++ )
				{
					if( m_SelectList_Piece[i].m_nSerial == User.Piece[nDataIdx].m_Data.Serial )
					{
						bSelected = true;
						nSelectIdx = i;
						break;
					}
				}
				
				if( bSelected == false )
				{
					if( m_SelectList_Piece.Count >= 10 )
					{
						break;
					}
					
					m_LastSelect_Piece = User.Piece[nDataIdx].m_Data.Serial;
					m_nLastSelectUIIdx_Piece = nUIIdx;
					
					ListSlot slot = new ListSlot();
					slot.Init();
					
					int nCnt = User.Piece[nDataIdx].m_Data.nCount;
					
					// Same toggle rules as items: a cap of 10, the quantity box for stacks of 2 or
					// more, and a single unit added at once otherwise.
					if (nCnt >= 2)
					{
						SellBox.Open(nCnt, eItemType.Piece, eCmd.ClickSellBox, eCmd.ClickSellBox);
					}
					else
					{
						slot.m_nSerial = User.Piece[nDataIdx].m_Data.Serial;
						
						m_SelectList_Piece.Add(slot);
						
						m_CpUI_InvenItem.Select_Piece(nUIIdx, true);
						m_CpUI_InvenItem.UpdateUI_Sell();
					}
				}
				else
				{
					ListSlot slot = new ListSlot();
					slot.Init();
					slot = m_SelectList_Piece[nSelectIdx];
					
					m_SelectList_Piece.Remove(slot);
					
					m_CpUI_InvenItem.Select_Piece(nUIIdx, false);
				}
				
				m_CpUI_InvenItem.UpdateUI_Sell();
				break;
			default:
				TooltipItem.Show(User.Item[nDataIdx], TooltipItem.eUIState.Default, eTTSide.Right);
				TooltipExplore.Show(false);
				break;
		}
	}
	
	/// <summary>
	/// Medals use fixed slots like essences. The code comes from GetMedalCodeByUIIdx, and table
	/// data alone is used when the user owns none of that medal.
	/// </summary>
	public static void ProcClick_Medal(int nUIIdx)
	{
		if( nUIIdx < 0 || nUIIdx >= (int)eMedalSlot.CNT )
		{
			return;
		}
		
		string strCode = GetMedalCodeByUIIdx(nUIIdx);
		CItem medal = User.GetMedal(strCode);
		
		if (medal == null)
		{
			medal = new CItem();
			medal.m_Tbl = ItemTbl.GetData(strCode);
		}
		
		switch( UISubState )
		{
			case eUISubState.Medal:
				if( User.GetMedal(m_LastSelect_Medal) == medal )
				{
					return;
				}
				
				m_LastSelect_Medal = medal.m_Data.Serial;
				TooltipExplore.Show(false);
				TooltipItem.Show(medal, TooltipItem.eUIState.Default, eTTSide.Right);
				break;
			case eUISubState.Sell_Medal:
				// A medal whose serial is 0 returns before the selection search.
				if( medal.m_Data.Serial == 0 )
				{
					return;
				}
				
				bool bSelected = false;
				int nSelectIdx = -1;
				
				for( int i=0; i<m_SelectList_Medal.Count; i++ )
				{
					if( m_SelectList_Medal[i].m_nSerial == medal.m_Data.Serial )
					{
						bSelected = true;
						nSelectIdx = i;
						break;
					}
				}
				
				if( bSelected == false )
				{
					if( m_SelectList_Medal.Count >= 10 )
					{
						break;
					}
					
					m_LastSelect_Medal = medal.m_Data.Serial;
					m_nLastSelectUIIdx_Medal = nUIIdx;
					
					ListSlot slot = new ListSlot();
					slot.Init();
					
					int nCnt = medal.m_Data.nCount;
					
					// Unlike essences, medals open the quantity box from 2 upward, and a single
					// medal is added directly.
					if (nCnt >= 2)
					{
						SellBox.Open(nCnt, eItemType.Medal, eCmd.ClickSellBox, eCmd.ClickSellBox);
					}
					else
					{
						slot.m_nSerial = medal.m_Data.Serial;
						
						m_SelectList_Medal.Add(slot);
						
						m_CpUI_InvenItem.Select_Medal(nUIIdx, true);
						m_CpUI_InvenItem.UpdateUI_Sell();
					}
				}
				else
				{
					ListSlot slot = new ListSlot();
					slot.Init();
					slot = m_SelectList_Medal[nSelectIdx];
					
					m_SelectList_Medal.Remove(slot);
					
					m_CpUI_InvenItem.Select_Medal(nUIIdx, false);
				}
				
				m_CpUI_InvenItem.UpdateUI_Sell();
				break;
			default:
				TooltipItem.Show(medal, TooltipItem.eUIState.Default, eTTSide.Right);
				TooltipExplore.Show(false);
				break;
		}
	}
	
	/// <summary>
	/// Soul stones are laid out in the item grid. The UI index is mapped through m_CpUIList_Item
	/// and marked with the item select calls, while the data comes from User.SoulStone.
	/// </summary>
	public static void ProcClick_SoulStone(int nUIIdx)
	{
		if( m_CpUI_InvenItem == null )
		{
			return;
		}

		int nDataIdx = m_CpUI_InvenItem.m_CpUIList_Item.GetDataIdx(nUIIdx);
		
		// The five cells past the owned slots do nothing here, unlike the add-slot cells in
		// ProcClick_Item.
		if( nDataIdx >= User.data.bySoulStoneSlotCnt && nDataIdx < User.data.bySoulStoneSlotCnt+5  )
		{
			return;
		}
		else if( nDataIdx < 0 || nDataIdx >= User.data.bySoulStoneSlotCnt )
		{
			return;
		}
		
		if( User.SoulStone[nDataIdx].IsValid() == false )
		{
			return;
		}
		
		switch( UISubState )
		{
			case eUISubState.SoulStone:
				if( User.GetSoulStone(m_LastSelect_SoulStone, eFromType.Inven) == User.SoulStone[nDataIdx] )
				{
					return;
				}
				
				m_LastSelect_SoulStone = User.SoulStone[nDataIdx].m_Data.Serial;
				
				m_CpUI_InvenItem.ReleaseSelect_Item();
				m_CpUI_InvenItem.Select_Item(nUIIdx, true);
				
				TooltipExplore.Show(false);
				// Mirrors the item view branch, switching on the stone's item type to decide which
				// extra panels open.
				switch (User.SoulStone[nDataIdx].m_Tbl.itemType)
				{
					case eItemType.Weapon:
					case eItemType.Armor:
					case eItemType.Necklace:
					case eItemType.Ring:
						InvenSort.m_Sort_Unit = eSortUnit.Party;
						InvenSort.m_Sort_Unit_HighLow = eHighLow.High;
						InvenSort.Sort(eInven.eUnit);
						
						CUnitInfo unitInfo = User.GetUnitAt(0);
						
						if( unitInfo != null && unitInfo.IsValid() == true )
						{
							TooltipUnit.Show(true, unitInfo, TooltipUnit.eState.Inventory);
						}
						
						TooltipItem.Show(User.SoulStone[nDataIdx], TooltipItem.eUIState.Default, eTTSide.Right);
						break;
					case eItemType.Design:
						TooltipItem.Show(User.SoulStone[nDataIdx], TooltipItem.eUIState.Default, eTTSide.Right);
						CpUI_ItemMake_Popup.Show(true);
						break;
					default:
						TooltipItem.Show(User.SoulStone[nDataIdx], TooltipItem.eUIState.Default, eTTSide.Right);
						break;
				}
				break;
			case eUISubState.Sell_SoulStone:
				bool bSelected = false;
				int nSelectIdx = -1;
				for( int i=0; i<m_SelectList_SoulStone.Count; i++ )
				{
					if( m_SelectList_SoulStone[i].m_nSerial == User.SoulStone[nDataIdx].m_Data.Serial )
					{
						bSelected = true;
						nSelectIdx = i;
						break;
					}
				}
				
				if( bSelected == false )
				{
					if( m_SelectList_SoulStone.Count >= 10 )
					{
						break;
					}
					
					m_LastSelect_SoulStone = User.SoulStone[nDataIdx].m_Data.Serial;
					m_nLastSelectUIIdx_SoulStone = nUIIdx;
					
					ListSlot slot = new ListSlot();
					slot.Init();
					
					int nCnt = User.SoulStone[nDataIdx].m_Data.nCount;
					
					// Stacks of 2 or more open the quantity box. A single stone is added at once
					// and marked in the item grid.
					if (nCnt >= 2)
					{
						SellBox.Open(nCnt, eItemType.CNT, eCmd.ClickSellBox, eCmd.ClickSellBox);
					}
					else
					{
						slot.m_nSerial = User.SoulStone[nDataIdx].m_Data.Serial;
						
						m_SelectList_SoulStone.Add(slot);

						m_CpUI_InvenItem.Select_Item(nUIIdx, true);
						m_CpUI_InvenItem.UpdateUI_Sell();
						
					}
				}
				else
				{
					ListSlot slot = new ListSlot();
					slot.Init();
					slot = m_SelectList_SoulStone[nSelectIdx];
					
					m_SelectList_SoulStone.Remove(slot);

					m_CpUI_InvenItem.Select_Item(nUIIdx, false);
				}
				
				m_CpUI_InvenItem.UpdateUI_Sell();
				break;
			default:
				TooltipItem.Show(User.Item[nDataIdx], TooltipItem.eUIState.Default, eTTSide.Right);
				TooltipExplore.Show(false);
				break;
		}
	}
	
	/// <summary>
	/// Maps a fixed essence slot to its table code; the code numbers do not follow the slot order.
	/// Any index without a matching case returns string.Empty.
	/// </summary>
	public static string GetEssenceCodeByUIIdx(int nUIIdx)
	{
		switch (nUIIdx)
		{
			case (int)eEssenceSlot.Spell:			return "Essence06";
			case (int)eEssenceSlot.Sword:			return "Essence01";
			case (int)eEssenceSlot.Bow:				return "Essence09";
			case (int)eEssenceSlot.Bullet:			return "Essence04";
			case (int)eEssenceSlot.ElemSpell:		return "Essence05";
			case (int)eEssenceSlot.Helmet:			return "Essence00";
			case (int)eEssenceSlot.Leather:			return "Essence08";
			case (int)eEssenceSlot.Twohand:			return "Essence03";
			case (int)eEssenceSlot.Shield:			return "Essence07";
			case (int)eEssenceSlot.Accessory:		return "Essence02";
		}
		
		return string.Empty;
	}
	
	/// <summary>
	/// Opens exchange mode only from the plain essence view, after closing the explore tooltip and
	/// the right item tooltip. Exchange_Essence is in the essence group, so Show keeps the new
	/// markers.
	/// </summary>
	public static void ProcChangeEssence()
	{
		if( UISubState != eUISubState.Essence )
		{
			return;
		}
		
		TooltipExplore.Show(false);
		TooltipItem.Close(eTTSide.Right);
		Show(true, (int)eUISubState.Exchange_Essence);
	}
	
	/// <summary>
	/// Moves each view state to its sell state after closing tooltips. In any other state the
	/// tooltips still close but the state does not change.
	/// </summary>
	public static void ProcShowSellMenu()
	{
		TooltipExplore.Show(false);
		TooltipItem.Close(eTTSide.Right);

		switch( UISubState )
		{
			case eUISubState.Item:		Show(true, (int)eUISubState.Sell_Item);			break;
			case eUISubState.Card:		Show(true, (int)eUISubState.Sell_Card);			break;
			case eUISubState.Essence:	Show(true, (int)eUISubState.Sell_Essence);		break;
			case eUISubState.Piece:		Show(true, (int)eUISubState.Sell_Piece);		break;
			case eUISubState.Medal:		Show(true, (int)eUISubState.Sell_Medal);		break;
			case eUISubState.SoulStone:	Show(true, (int)eUISubState.Sell_SoulStone);	break;
		}
	}
	
	/// <summary>
	/// In the soul scroll UI the sub-state is first set to SoulStone, so the soul stone mix opens
	/// whatever state was left before. Card view opens card mix, and other states do nothing.
	/// </summary>
	public static void ProcShowMixMenu()
	{
		if(UIMgr.CurUIState == eUI.SoulScroll)
		{
			UISubState = eUISubState.SoulStone;
		}
		switch(UISubState)
		{
			case eUISubState.Card:
				ProcShowCardMix();
				break;
			case eUISubState.SoulStone:
				ProcShowSoulStoneMix();
				break;
		}
	}
	
	/// <summary>
	/// Maps a fixed medal slot to its table code, and returns string.Empty for any other index.
	/// </summary>
	public static string GetMedalCodeByUIIdx(int nUIIdx)
	{
		switch (nUIIdx)
		{
			case (int)eMedalSlot.AP_Recover:			return "Medal0000";
			case (int)eMedalSlot.EXP_Shortage:			return "Medal0005";
			case (int)eMedalSlot.SP_Recover:			return "Medal0001";
			case (int)eMedalSlot.EXP_UP:				return "Medal0006";
			case (int)eMedalSlot.AP_Shortage:			return "Medal0002";
			case (int)eMedalSlot.Time_UP:				return "Medal0007";
			case (int)eMedalSlot.SP_Shortage:			return "Medal0003";
			case (int)eMedalSlot.Hero:					return "Medal0008";
			case (int)eMedalSlot.Penaltyless:			return "Medal0004";
			case (int)eMedalSlot.Score_UP:				return "Medal0009";
		}
		
		return string.Empty;
	}

	/// <summary>
	/// Routes the sell button to the request for the current state. Both Card and Sell_Card go to
	/// SendSellCardReq, which does not check the state itself.
	/// </summary>
	public static void ProcSell()
	{
		switch( UISubState )
		{
			case eUISubState.Sell_Item:			SendSellItemReq();		break;
			case eUISubState.Card:
			case eUISubState.Sell_Card:			SendSellCardReq();		break;
			case eUISubState.Sell_Essence:		SendSellEssenceReq();	break;
			case eUISubState.Sell_Piece:		SendSellPieceReq();		break;
			case eUISubState.Sell_Medal:		SendSellMedalReq();		break;
			case eUISubState.Sell_SoulStone:	SendSellSoulStoneReq();	break;
		}
	}
	
	/// <summary>
	/// Returns each sell state to its view state. Both states are in one category, so Show keeps
	/// the new markers. The select list is not cleared here.
	/// </summary>
	public static void ProcCancleSell()
	{
		switch( UISubState )
		{
			case eUISubState.Sell_Item:			Show(true, (int)eUISubState.Item);			break;
			case eUISubState.Sell_Card:			Show(true, (int)eUISubState.Card);			break;
			case eUISubState.Sell_Essence:		Show(true, (int)eUISubState.Essence);		break;
			case eUISubState.Sell_Piece:		Show(true, (int)eUISubState.Piece);			break;
			case eUISubState.Sell_Medal:		Show(true, (int)eUISubState.Medal);			break;
			case eUISubState.Sell_SoulStone:	Show(true, (int)eUISubState.SoulStone);		break;
		}
	}

	/// <summary>
	/// Sends the whole item select list after a confirmation. It logs and returns when nothing is
	/// selected or when the screen is not in Sell_Item.
	/// </summary>
	public static void SendSellItemReq()
	{
		if( m_SelectList_Item.Count <= 0 )
		{
			CpDebug.Log("선택된 아이템이 없음");
			return;
		}
		
		if( UISubState != eUISubState.Sell_Item )
		{
			CpDebug.Log("판매 모드가 아님");
			return;
		}
		
		// The first call opens the confirm box with II_SellItem and returns. The request is built
		// only on a call made while a message box is open.
		if( !MsgBox.bShow ) {

			CItem item = null;

			// Finds the first valid selected item of grade 1 or higher. item is reset on each
			// pass, so it ends null when none qualifies and no grade warning is added.
			for (int i=0; i < m_SelectList_Item.Count; ++i) {

				ListSlot slot = m_SelectList_Item[i];
				item = User.GetItem(slot.m_nSerial, eFromType.Inven);
				
				if (item != null && item.IsValid() && item.m_Tbl.nGrade >= 1)
					break;
				
				item = null;
			}

			string strMsg = string.Empty;

			if (item != null && item.m_Tbl.nGrade >= 1) {

				string str = string.Empty;
				for(int i = 0;i <= item.m_Tbl.nGrade;i ++) {

					str += KW.Get("STR_MESSAGE_14");
				}

				strMsg += string.Format(KW.Get("STR_MSG_WARNINGUNITMAGIC"), str) + "\n";
			}

			strMsg += KW.Get("STR_MSG_SELL") + "\n\n";
			// Shows m_nSellCost as last computed by UpdateSellPrice_Item; it is not recomputed
			// here.
			strMsg += KW.Get("STR_MSG_SELLPRICE")+" "+m_nSellCost.ToString()+" "+KW.Get("STR_GOLD_ENG");
			MsgBox.Open(eMsgBoxType.TwoButton, strMsg, KW.Get("STR_MSG_WARNING"), eCmd.II_SellItem, eCmd.CloseMsgBox);
			
			return;
		}
		
		NETWORK.Protocol.SELL_ITEM_REQ_C_TO_S send = new NETWORK.Protocol.SELL_ITEM_REQ_C_TO_S(true);
		
		send.byType = 0;
		send.wCount = (ushort)m_SelectList_Item.Count;
		
		// wCount is the list size narrowed to ushort. The click handlers keep it at 10 or fewer.
		for( int i=0; i<send.wCount; i++ )
		{
			send.aItem[i].Serial = m_SelectList_Item[i].m_nSerial;
			send.aItem[i].wCnt   = (ushort)m_SelectList_Item[i].m_nCnt;
		}
		
		NETWORK.Net.Send(NETWORK.LINE.GAME, NETWORK.Protocol.MSGT.USER, (short)NETWORK.Protocol.USER_MSG.SELL_ITEM_REQ_C_TO_S, send);
	}
	
	/// <summary>
	/// Same flow as SendSellItemReq for essences, sent with byType 1. Here the state is checked
	/// before the list.
	/// </summary>
	public static void SendSellEssenceReq()
	{
		if( UISubState != eUISubState.Sell_Essence )
		{
			CpDebug.Log("판매 모드가 아님");
			return;
		}
		
		if( m_SelectList_Essence.Count <= 0 )
		{
			CpDebug.Log("선택된 아이템이 없음");
			return;
		}
		
		if( !MsgBox.bShow ) {

			CItem item = null;

			for (int i=0; i < m_SelectList_Essence.Count; ++i) {

				ListSlot slot = m_SelectList_Essence[i];
				item = User.GetEssence(slot.m_nSerial);
				
				if (item != null && item.IsValid() && item.m_Tbl.nGrade >= 1)
					break;
				
				item = null;
			}

			string strMsg = string.Empty;

			if (item != null && item.m_Tbl.nGrade >= 1) {

				string str = string.Empty;
				for(int i = 0;i <= item.m_Tbl.nGrade;i ++) {

					str += KW.Get("STR_MESSAGE_14");
				}
				
				strMsg += string.Format(KW.Get("STR_MSG_WARNINGUNITMAGIC"), str) + "\n";
			}

			strMsg += KW.Get("STR_MSG_SELL") + "\n\n";
			strMsg += KW.Get("STR_MSG_SELLPRICE")+" "+m_nSellCost.ToString()+" "+KW.Get("STR_GOLD_ENG");
			MsgBox.Open(eMsgBoxType.TwoButton, strMsg,KW.Get("STR_MSG_WARNING"), eCmd.II_SellItem, eCmd.CloseMsgBox);
			
			return;
		}
		
		NETWORK.Protocol.SELL_ITEM_REQ_C_TO_S send = new NETWORK.Protocol.SELL_ITEM_REQ_C_TO_S(true);
		
		send.byType = 1;
		send.wCount = (ushort)m_SelectList_Essence.Count;
		
		for( int i=0; i<send.wCount; i++ )
		{
			send.aItem[i].Serial = m_SelectList_Essence[i].m_nSerial;
			send.aItem[i].wCnt   = (ushort)m_SelectList_Essence[i].m_nCnt;
		}
		
		NETWORK.Net.Send(NETWORK.LINE.GAME, NETWORK.Protocol.MSGT.USER, (short)NETWORK.Protocol.USER_MSG.SELL_ITEM_REQ_C_TO_S, send);
	}
	
	/// <summary>
	/// Same flow as SendSellItemReq for pieces, sent with byType 2.
	/// </summary>
	public static void SendSellPieceReq()
	{
		if( m_SelectList_Piece.Count <= 0 )
		{
			CpDebug.Log("선택된 아이템이 없음");
			return;
		}
		
		if( UISubState != eUISubState.Sell_Piece )
		{
			CpDebug.Log("판매 모드가 아님");
			return;
		}
		
		if( !MsgBox.bShow ) {

			CItem item = null;

			for (int i=0; i < m_SelectList_Piece.Count; ++i) {

				ListSlot slot = m_SelectList_Piece[i];
				item = User.GetPiece(slot.m_nSerial);
				
				if (item != null && item.IsValid() && item.m_Tbl.nGrade >= 1)
					break;
				
				item = null;
			}

			string strMsg = string.Empty;

			if (item != null && item.m_Tbl.nGrade >= 1) {

				string str = string.Empty;
				for(int i = 0;i <= item.m_Tbl.nGrade;i ++) {

					str += KW.Get("STR_MESSAGE_14");
				}
				
				strMsg += string.Format(KW.Get("STR_MSG_WARNINGUNITMAGIC"), str) + "\n";
			}

			strMsg += KW.Get("STR_MSG_SELL") + "\n\n";
			strMsg += KW.Get("STR_MSG_SELLPRICE")+" "+m_nSellCost.ToString()+" "+KW.Get("STR_GOLD_ENG");
			MsgBox.Open(eMsgBoxType.TwoButton, strMsg,KW.Get("STR_MSG_WARNING"), eCmd.II_SellItem, eCmd.CloseMsgBox);
			
			return;
		}
		
		NETWORK.Protocol.SELL_ITEM_REQ_C_TO_S send = new NETWORK.Protocol.SELL_ITEM_REQ_C_TO_S(true);
		
		send.byType = 2;
		send.wCount = (ushort)m_SelectList_Piece.Count;
		
		for( int i=0; i<send.wCount; i++ )
		{
			send.aItem[i].Serial = m_SelectList_Piece[i].m_nSerial;
			send.aItem[i].wCnt   = (ushort)m_SelectList_Piece[i].m_nCnt;
		}
		
		NETWORK.Net.Send(NETWORK.LINE.GAME, NETWORK.Protocol.MSGT.USER, (short)NETWORK.Protocol.USER_MSG.SELL_ITEM_REQ_C_TO_S, send);
	}
	
	/// <summary>
	/// Same flow as SendSellItemReq for medals, sent with byType 3.
	/// </summary>
	public static void SendSellMedalReq()
	{
		if( UISubState != eUISubState.Sell_Medal )
		{
			CpDebug.Log("판매 모드가 아님");
			return;
		}
		
		if( m_SelectList_Medal.Count <= 0 )
		{
			CpDebug.Log("선택된 아이템이 없음");
			return;
		}
		
		if( !MsgBox.bShow ) {

			CItem item = null;

			for (int i=0; i < m_SelectList_Medal.Count; ++i) {

				ListSlot slot = m_SelectList_Medal[i];
				item = User.GetMedal(slot.m_nSerial);
				
				if (item != null && item.IsValid() && item.m_Tbl.nGrade >= 1)
					break;
				
				item = null;
			}

			string strMsg = string.Empty;

			if (item != null && item.m_Tbl.nGrade >= 1) {

				string str = string.Empty;
				for(int i = 0;i <= item.m_Tbl.nGrade;i ++) {

					str += KW.Get("STR_MESSAGE_14");
				}
				
				strMsg += string.Format(KW.Get("STR_MSG_WARNINGUNITMAGIC"), str) + "\n";
			}

			strMsg += KW.Get("STR_MSG_SELL") + "\n\n";
			strMsg += KW.Get("STR_MSG_SELLPRICE")+" "+m_nSellCost.ToString()+" "+KW.Get("STR_GOLD_ENG");
			MsgBox.Open(eMsgBoxType.TwoButton, strMsg,KW.Get("STR_MSG_WARNING"), eCmd.II_SellItem, eCmd.CloseMsgBox);
			
			return;
		}
		
		NETWORK.Protocol.SELL_ITEM_REQ_C_TO_S send = new NETWORK.Protocol.SELL_ITEM_REQ_C_TO_S(true);
		
		send.byType = 3;
		send.wCount = (ushort)m_SelectList_Medal.Count;
		
		for( int i=0; i<send.wCount; i++ )
		{
			send.aItem[i].Serial = m_SelectList_Medal[i].m_nSerial;
			send.aItem[i].wCnt   = (ushort)m_SelectList_Medal[i].m_nCnt;
		}
		
		NETWORK.Net.Send(NETWORK.LINE.GAME, NETWORK.Protocol.MSGT.USER, (short)NETWORK.Protocol.USER_MSG.SELL_ITEM_REQ_C_TO_S, send);
	}
	
	/// <summary>
	/// Same flow for soul stones with byType 4. When the state is wrong or nothing is selected, it
	/// returns without a log.
	/// </summary>
	public static void SendSellSoulStoneReq()
	{
		if( UISubState != eUISubState.Sell_SoulStone )
		{
			return;
		}
		
		if( m_SelectList_SoulStone.Count <= 0 )
		{
			return;
		}
		
		if( !MsgBox.bShow ) {

			CItem item = null;

			for (int i=0; i < m_SelectList_SoulStone.Count; ++i) {

				ListSlot slot = m_SelectList_SoulStone[i];
				item = User.GetSoulStone(slot.m_nSerial);
				
				if (item != null && item.IsValid() && item.m_Tbl.nGrade >= 1)
					break;
				
				item = null;
			}

			string strMsg = string.Empty;

			if (item != null && item.m_Tbl.nGrade >= 1) {

				string str = string.Empty;
				for(int i = 0;i <= item.m_Tbl.nGrade;i ++) {

					str += KW.Get("STR_MESSAGE_14");
				}
				
				strMsg += string.Format(KW.Get("STR_MSG_WARNINGUNITMAGIC"), str) + "\n";
			}

			strMsg += KW.Get("STR_MSG_SELL") + "\n\n";
			strMsg += KW.Get("STR_MSG_SELLPRICE")+" "+m_nSellCost.ToString()+" "+KW.Get("STR_GOLD_ENG");
			MsgBox.Open(eMsgBoxType.TwoButton, strMsg,KW.Get("STR_MSG_WARNING"), eCmd.II_SellItem, eCmd.CloseMsgBox);
			
			return;
		}
		
		NETWORK.Protocol.SELL_ITEM_REQ_C_TO_S send = new NETWORK.Protocol.SELL_ITEM_REQ_C_TO_S(true);
		
		send.byType = 4;
		send.wCount = (ushort)m_SelectList_SoulStone.Count;
		
		for( int i=0; i<send.wCount; i++ )
		{
			send.aItem[i].Serial = m_SelectList_SoulStone[i].m_nSerial;
			send.aItem[i].wCnt   = (ushort)m_SelectList_SoulStone[i].m_nCnt;
		}
		
		NETWORK.Net.Send(NETWORK.LINE.GAME, NETWORK.Protocol.MSGT.USER, (short)NETWORK.Protocol.USER_MSG.SELL_ITEM_REQ_C_TO_S, send);
	}
	
	/// <summary>
	/// Applies a sell reply. Replies listing more than 10 entries are logged and dropped, matching
	/// the cap of 10 on every request. For the category named by byType, it clears the select list
	/// and writes each returned serial's remaining count.
	/// </summary>
	public static void RecvSellItemRes(ref NETWORK.Protocol.SELL_ITEM_RES_S_TO_C recv)
	{
		if( recv.wCount > 10 )
		{
			CpDebug.Log(recv.wCount);
			return;
		}
		
		switch( recv.byType )
		{
			case 0:
			{
				m_SelectList_Item.Clear();
				
				for( int i=0; i<recv.wCount; i++ )
				{
					// Every slot is scanned for each returned serial, so a serial held in two
					// slots would be updated in both.
					for( int j=0; j<User.Item.Count; j++ )
					{
						if( User.Item[j].m_Data.Serial == recv.aItem[i].Serial )
						{
							// wCnt is what the stack holds afterwards: 0 resets the slot with
							// Init, and any other value replaces nCount.
							if( recv.aItem[i].wCnt <= 0 )
							{
								User.Item[j].Init();
							}
							else
							{
								User.Item[j].m_Data.nCount = recv.aItem[i].wCnt;
							}
						}
					}
				}
				
				InvenSort.Sort(eInven.eItem);
			}
			break;
			
			case 1:
			{
				m_SelectList_Essence.Clear();
				
				for( int i=0; i<recv.wCount; i++ )
				{
					for( int j=0; j<User.Essence.Count; j++ )
					{
						if( User.Essence[j].m_Data.Serial == recv.aItem[i].Serial )
						{
							if( recv.aItem[i].wCnt <= 0 )
							{
								User.Essence[j].Init();
							}
							else
							{
								User.Essence[j].m_Data.nCount = recv.aItem[i].wCnt;
							}
						}
					}
				}
			}
			break;
			
			case 2:
			{
				m_SelectList_Piece.Clear();
				
				for( int i=0; i<recv.wCount; i++ )
				{
					for( int j=0; j<User.Piece.Count; j++ )
					{
						if( User.Piece[j].m_Data.Serial == recv.aItem[i].Serial )
						{
							if( recv.aItem[i].wCnt <= 0 )
							{
								User.Piece[j].Init();
							}
							else
							{
								User.Piece[j].m_Data.nCount = recv.aItem[i].wCnt;
							}
						}
					}
				}
				
				InvenSort.Sort(eInven.ePiece);
			}
			break;
			
			case 3:
			{
				m_SelectList_Medal.Clear();
				
				for( int i=0; i<recv.wCount; i++ )
				{
					for( int j=0; j<User.Medal.Count; j++ )
					{
						if( User.Medal[j].m_Data.Serial == recv.aItem[i].Serial )
						{
							if( recv.aItem[i].wCnt <= 0 )
							{
								User.Medal[j].Init();
							}
							else
							{
								User.Medal[j].m_Data.nCount = recv.aItem[i].wCnt;
							}
						}
					}
				}
				
				InvenSort.Sort(eInven.eItem);
			}
			break;
			
			case 4:
			{
				m_SelectList_SoulStone.Clear();
				
				for( int i=0; i<recv.wCount; i++ )
				{
					// Soul stones are looked up by serial directly, and serials that are not found
					// are skipped.
					CItem item = User.GetSoulStone(recv.aItem[i].Serial);
					if( null == item )
					{
						continue;
					}
					if( recv.aItem[i].wCnt <= 0 )
					{
						item.Init();
					}
					else
					{
						item.m_Data.nCount = recv.aItem[i].wCnt;
					}
				}
				
				InvenSort.Sort(eInven.eSoulStone);
				CpUI_InvenItemPopUp.UpdateUI_ItemList(true);
			}
			break;
			
			// An unknown byType returns before money or UI are touched.
			default:
				return;
		}
		
		// Money is set to the total sent in the reply, not increased by the sale price.
		User.data.nMoney = recv.nMoney;
		
		TooltipItem.Close(eTTSide.Right);
        TooltipItem.Close(eTTSide.Left);
		// Outside the soul scroll UI the item pop-up closes as well; inside it, the pop-up is left
		// open.
		if (UIMgr.CurUIState != eUI.SoulScroll)
		CpUI_InvenItemPopUp.Close();
		CpUI_InvenCardPopUp.Close();
		
		if( m_CpUI_InvenItem != null )
		{
			TooltipUnit.Show(false);
			m_CpUI_InvenItem.UpdateUI();
		}

		CpUI_TrayUserInfo.UpdateUI_UserInfo();
		
		if (UIMgr.CurUIState == eUI.UnitProfile)
				UnitProfile.PostEvent_SellItem();
	}
	
	/// <summary>
	/// Unlike the other sell requests, this recomputes the card price itself before confirming and
	/// does not check UISubState. It sends only serials, in SELL_CARD_REQ_C_TO_S.
	/// </summary>
	public static void SendSellCardReq()
	{
		if( m_SelectList_Card.Count <= 0 )
		{
			CpDebug.Log("선택된 아이템이 없음");
			return;
		}
		
		UpdateSellPrice_Card();
		
		if( !MsgBox.bShow ) {

			CCard card = null;

			for (int i=0; i < m_SelectList_Card.Count; ++i) {

				card = User.GetCard(m_SelectList_Card[i]);
				
				if (card != null && card.IsValid() && card.m_Tbl.nGrade >= 1)
					break;
				
				card = null;
			}

			string strMsg = string.Empty;

			if (card != null && card.m_Tbl.nGrade >= 1) {

				string str = string.Empty;
				for(int i = 0;i <= card.m_Tbl.nGrade;i ++) {

					str += KW.Get("STR_MESSAGE_14");
				}
				
				strMsg += string.Format(KW.Get("STR_MSG_WARNINGUNITMAGIC"), str) + "\n";
			}
			
			strMsg += KW.Get("STR_MSG_SELL") + "\n\n";
			strMsg += KW.Get("STR_MSG_SELLPRICE")+" "+m_nSellCost.ToString()+" "+KW.Get("STR_GOLD_ENG");
			MsgBox.Open(eMsgBoxType.TwoButton, strMsg,KW.Get("STR_MSG_WARNING"), eCmd.II_SellItem, eCmd.CloseMsgBox);
			
			return;
		}
		
		NETWORK.Protocol.SELL_CARD_REQ_C_TO_S send = new NETWORK.Protocol.SELL_CARD_REQ_C_TO_S(true);
		
		send.wCount = (ushort)m_SelectList_Card.Count;
		
		for( int i=0; i<send.wCount; i++ )
		{
			send.aSerial[i] = m_SelectList_Card[i];
		}
		
		NETWORK.Net.Send(NETWORK.LINE.GAME, NETWORK.Protocol.MSGT.USER, (short)NETWORK.Protocol.USER_MSG.SELL_CARD_REQ_C_TO_S, send);
	}
	
	/// <summary>
	/// Clears every card slot whose serial appears in the reply, sets money from the reply and
	/// re-sorts cards. A reply with more than 10 entries is dropped before anything changes.
	/// </summary>
	public static void RecvSellCardRes(ref NETWORK.Protocol.SELL_CARD_RES_S_TO_C recv)
	{
		if( recv.wCount > 10 )
		{
			CpDebug.Log(recv.wCount);
			return;
		}
		
		User.data.nMoney = recv.nMoney;
		
		m_SelectList_Card.Clear();
		
		for( int i=0; i<recv.wCount; i++ )
		{
			for( int j=0; j<User.Card.Count; j++ )
			{
				if( User.Card[j].m_Data.Serial == recv.aSerial[i] )
				{
					User.Card[j].Init();
				}
			}
		}
		
		InvenSort.Sort(eInven.eCard);
		
		if( m_CpUI_InvenItem != null )
		{
			m_CpUI_InvenItem.UpdateUI();
		}
		
		CpUI_TrayUserInfo.UpdateUI_UserInfo();
		
		// If the right tooltip shows a card that was just sold, all tooltips and pop-ups close.
		// The unit tooltip then stays up with its actor in the unit profile and is hidden anywhere
		// else.
		if( TooltipItem.IsShow(eTTSide.Right) && TooltipItem.aCard[(int)eTTSide.Right].IsValid() == true )
		{
			for( int i=0; i<recv.wCount; i++ )
			{
				if( recv.aSerial[i] == TooltipItem.aCard[(int)eTTSide.Right].m_Data.Serial )
				{
					TooltipItem.Close(eTTSide.Right);
                    TooltipItem.Close(eTTSide.Left);
					CpUI_InvenItemPopUp.Close();
					CpUI_InvenCardPopUp.Close();
					
					if( TooltipUnit.IsShow() == true )
					{
						if (UIMgr.CurUIState == eUI.UnitProfile)
						{
							TooltipUnit.ShowActorAndTopLayer(true);
						}
						else
						{
							TooltipUnit.Show(false);
						}
					}
					
					break;
				}
			}
		}
	}
	
	/// <summary>
	/// Dismantles the selected items after a confirmation that carries the same grade warning. Only
	/// serials are sent, because dismantling takes whole items.
	/// </summary>
	public static void SendDismantleItemReq()
	{
		if( m_SelectList_Item.Count <= 0 )
		{
			CpDebug.Log("선택된 아이템이 없음");
			return;
		}
		
		if( UISubState != eUISubState.Dismantle_Item )
		{
			CpDebug.Log("판매 모드가 아님");
			return;
		}
		
		if( !MsgBox.bShow ) {

			CItem item = null;

			for (int i=0; i < m_SelectList_Item.Count; ++i) {

				ListSlot slot = m_SelectList_Item[i];
				item = User.GetItem(slot.m_nSerial, eFromType.Inven);
				
				if (item != null && item.IsValid() && item.m_Tbl.nGrade >= 1)
					break;
				
				item = null;
			}

			string strMsg = string.Empty;

			if (item != null && item.m_Tbl.nGrade >= 1) {

				string str = string.Empty;
				for(int i = 0;i <= item.m_Tbl.nGrade;i ++) {

					str += KW.Get("STR_MESSAGE_14");
				}

				strMsg += string.Format(KW.Get("STR_MSG_WARNINGUNITMAGIC"), str) + "\n";
			}

			strMsg += KW.Get("STR_MSG_ITEMBREAK_00");
			MsgBox.Open(eMsgBoxType.TwoButton, strMsg, KW.Get("STR_MSG_WARNING"), eCmd.II_DismantleItem, eCmd.CloseMsgBox);
			
			return;
		}
		
		NETWORK.Protocol.DISMANTLE_ITEM_REQ_C_TO_S send = new NETWORK.Protocol.DISMANTLE_ITEM_REQ_C_TO_S(true);
		
		send.wCnt = (ushort)m_SelectList_Item.Count;
		
		for( int i=0; i<send.wCnt; i++ )
		{
			send.aSerial[i] = m_SelectList_Item[i].m_nSerial;
		}
		
		NETWORK.Net.Send(NETWORK.LINE.GAME, NETWORK.Protocol.MSGT.USER, (short)NETWORK.Protocol.USER_MSG.DISMANTLE_ITEM_REQ_C_TO_S, send);
	}
	
	/// <summary>
	/// Removes the dismantled items and adds each reward to the user. It then merges the rewards by
	/// table index into the 10-entry display list of CpUI_Reward_ExtractUnit and shows that panel.
	/// </summary>
	public static void RecvDismantleItemRes(ref NETWORK.Protocol.DISMANTLE_ITEM_RES_S_TO_C recv)
	{
		if( recv.wRemoveCnt > 10 )
		{
			CpDebug.Log(recv.wRemoveCnt);
			return;
		}
		
		m_SelectList_Item.Clear();
		
		for( int i=0; i<recv.wRemoveCnt; i++ )
		{
			for( int j=0; j<User.Item.Count; j++ )
			{
				if( User.Item[j].m_Data.Serial == recv.aRemoveItem[i] )
				{
					User.Item[j].Init();
				}
			}
		}
		
		for( int i=0; i<recv.wRewardCnt; i++ )
		{
			User.AddReward(new NETWORK.Protocol.REWARD(recv.aReward[i]));
		}
		
		// All 10 display entries are reset first, so an entry whose wIdx is 0 counts as free
		// space.
		for( int i=0; i<10; i++ )
		{
			CpUI_Reward_ExtractUnit.m_aRewardItem[i].Init();
		}
		
		int nCnt = 0;
		// Each reward goes into the first free entry or adds to an entry with the same wIdx,
		// whichever comes first; nOverlapedCnt is used when it is nonzero, nCnt otherwise.
		// Example: rewards A x2, B x1, A x3 give A 5 and B 1, with nCnt 2.
		for( int i=0; i<recv.wRewardCnt; i++ )
		{
			for( int j=0; j<10; j++ )
			{
				if (CpUI_Reward_ExtractUnit.m_aRewardItem[j].m_Data.wIdx == 0)
				{
					if (recv.aReward[i].nOverlapedCnt == 0)
					{
						CpUI_Reward_ExtractUnit.m_aRewardItem[j].m_Data.nCount = recv.aReward[i].nCnt;
					}
					else
					{
						CpUI_Reward_ExtractUnit.m_aRewardItem[j].m_Data.nCount = recv.aReward[i].nOverlapedCnt;
					}

					CpUI_Reward_ExtractUnit.m_aRewardItem[j].m_Data.wIdx = recv.aReward[i].wIdx;
					CpUI_Reward_ExtractUnit.m_aRewardItem[j].m_Tbl = ItemTbl.GetData(recv.aReward[i].wIdx);
					nCnt ++;
					
					break;
				}
				else if (CpUI_Reward_ExtractUnit.m_aRewardItem[j].m_Data.wIdx == recv.aReward[i].wIdx)
				{
					if (recv.aReward[i].nOverlapedCnt == 0)
					{
						CpUI_Reward_ExtractUnit.m_aRewardItem[j].m_Data.nCount += recv.aReward[i].nCnt;
						
					}
					else
					{
						CpUI_Reward_ExtractUnit.m_aRewardItem[j].m_Data.nCount += recv.aReward[i].nOverlapedCnt;
					}
					
					break;
				}
			}
		}
		
		// nCnt counts distinct entries, not total units.
		CpUI_Reward_ExtractUnit.m_nRewardCnt = nCnt;
		CpUI_Reward_ExtractUnit.Show(true);
		
		if (CpUI_Reward_ExtractUnit.m_This != null)
		{
			// The title is set only when the reward panel exists after Show.
			Utility.SetTextWithFont(CpUI_Reward_ExtractUnit.m_This.m_ulTitle, KW.Get("STR_ITEMBREAK_00"), true);
		}
		
		InvenSort.Sort(eInven.eItem);
		
		TooltipItem.Close(eTTSide.Right);
        TooltipItem.Close(eTTSide.Left);
		CpUI_InvenItemPopUp.Close();
		CpUI_InvenCardPopUp.Close();
		
		if( m_CpUI_InvenItem != null )
		{
			TooltipUnit.Show(false);
			m_CpUI_InvenItem.UpdateUI();
		}
	}
	
	/// <summary>
	/// Buys item slots for gems while the count is below 100. The price rises by 10 gems for each 5
	/// slots above 30. Example: with 40 slots the step is 2 and the cost is 30 gems.
	/// </summary>
	public static void ProcAddSlot_Item()
	{
		if( User.data.byItemSlotCnt >= 100 )
		{
			MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_ADDSLOT_29_3"), null, eCmd.CloseMsgBox, eCmd.CloseMsgBox);
			
			return;
		}
		
		int nStep = (User.data.byItemSlotCnt - 30) / 5;
		int nGem = 10 + (10 * nStep);

		string strMsg = string.Format(KW.Get("STR_ADDITEMSLOT"), nGem);
		
		// When gems are short, the buy-gem box shows the current and needed amounts and nothing is
		// sent.
		if( User.data.nGem < nGem)
		{
			strMsg += "\n" + KW.Get("STR_MESSAGE_27_35");
			MsgBox.Open(eMsgBoxType.BuyGem, strMsg,KW.Get("STR_ADDITEMSLOT_1"), eCmd.CloseMsgBox, eCmd.CloseMsgBox, null, null, null, User.data.nGem, nGem);
			return;
		}
		
		// Same two-step confirm: the UseGem box carries InvenItem_AddSlot, and the request is sent
		// on a call made while a box is open.
		if( !MsgBox.bShow ) {
			
			MsgBox.Open(eMsgBoxType.UseGem, strMsg,KW.Get("STR_ADDITEMSLOT_1"), eCmd.InvenItem_AddSlot, eCmd.CloseMsgBox, null, null, null, User.data.nGem, nGem);
			return;
		}
		
		NETWORK.Protocol.ADD_ITEMSLOT_REQ_C_TO_S send = new NETWORK.Protocol.ADD_ITEMSLOT_REQ_C_TO_S(true);
		
		NETWORK.Net.Send(NETWORK.LINE.GAME, NETWORK.Protocol.MSGT.USER, (short)NETWORK.Protocol.USER_MSG.ADD_ITEMSLOT_REQ_C_TO_S, send);
	}
	
	/// <summary>
	/// Unit slots stop at 150 and are priced from 50 upward. Example: 60 slots give step 2 and a
	/// cost of 30 gems. In the pet list view, the pet message is shown instead of any purchase.
	/// </summary>
	public static void ProcAddSlot_Unit()
	{
		if( User.data.byUnitSlotCnt >= 150 )
		{
			if (CpUI_PartyEx.ListState == CpUI_PartyEx.eListState.Pet)
			{
				MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_PET44"), null, eCmd.CloseMsgBox, eCmd.CloseMsgBox);
				return;
			}
			
			MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_ADDSLOT_29_1"), null, eCmd.CloseMsgBox, eCmd.CloseMsgBox);
			
			return;
		}
		
		int nStep = (User.data.byUnitSlotCnt - 50) / 5;
		int nGem = 10 + (10 * nStep);
		
		string strMsg = string.Format(KW.Get("STR_ADDUNITSLOT"), nGem);
		
		if( User.data.nGem < nGem)
		{
			strMsg += "\n" + KW.Get("STR_MESSAGE_27_35");
			MsgBox.Open(eMsgBoxType.BuyGem, strMsg, KW.Get("STR_ADDITEMSLOT_1"), eCmd.CloseMsgBox, eCmd.CloseMsgBox, null, null, null, User.data.nGem, nGem);
			return;
		}
		
		if( !MsgBox.bShow ) {
			
			if (CpUI_PartyEx.ListState == CpUI_PartyEx.eListState.Pet)
			{
				MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_PET44"), null, eCmd.CloseMsgBox, eCmd.CloseMsgBox);
				return;
			}
			
			MsgBox.Open(eMsgBoxType.UseGem, strMsg, KW.Get("STR_ADDITEMSLOT_1"), eCmd.InvenUnit_AddSlot, eCmd.CloseMsgBox, null, null, null, User.data.nGem, nGem);
			return;
		}
		
		NETWORK.Protocol.ADD_UNITSLOT_REQ_C_TO_S send = new NETWORK.Protocol.ADD_UNITSLOT_REQ_C_TO_S(true);
		
		NETWORK.Net.Send(NETWORK.LINE.GAME, NETWORK.Protocol.MSGT.USER, (short)NETWORK.Protocol.USER_MSG.ADD_UNITSLOT_REQ_C_TO_S, send);
	}
	
	/// <summary>
	/// Card slots stop at 100 and are priced from 30 upward, like item slots.
	/// </summary>
	public static void ProcAddSlot_Card()
	{
		if( User.data.byCardSlotCnt >= 100 )
		{
			MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_ADDSLOT_29_2"), null, eCmd.CloseMsgBox, eCmd.CloseMsgBox);
			
			return;
		}
		
		int nStep = (User.data.byCardSlotCnt - 30) / 5;
		int nGem = 10 + (10 * nStep);

		string strMsg = string.Format(KW.Get("STR_ADDCARDSLOT2"), nGem);
		
		if( User.data.nGem < nGem)
		{
			strMsg += "\n" + KW.Get("STR_MESSAGE_27_35");
			MsgBox.Open(eMsgBoxType.BuyGem, strMsg, KW.Get("STR_ADDITEMSLOT_1"), eCmd.CloseMsgBox, eCmd.CloseMsgBox, null, null, null, User.data.nGem, nGem);
			return;
		}
		
		if( !MsgBox.bShow ) {
			
			MsgBox.Open(eMsgBoxType.UseGem, strMsg, KW.Get("STR_ADDITEMSLOT_1"), eCmd.InvenCard_AddSlot, eCmd.CloseMsgBox, null, null, null, User.data.nGem, nGem);
			return;
		}
		
		NETWORK.Protocol.ADD_CARDSLOT_REQ_C_TO_S send = new NETWORK.Protocol.ADD_CARDSLOT_REQ_C_TO_S(true);
		
		NETWORK.Net.Send(NETWORK.LINE.GAME, NETWORK.Protocol.MSGT.USER, (short)NETWORK.Protocol.USER_MSG.ADD_CARDSLOT_REQ_C_TO_S, send);
	}
	
	/// <summary>
	/// Opens a single message box and sends no request.
	/// </summary>
	public static void ProcAddSlot_Piece()
	{
		MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_PIECE_STR00"), null, eCmd.CloseMsgBox, eCmd.CloseMsgBox);
	}
	
	/// <summary>
	/// Soul stone slots stop at 50 and are priced from 20 upward. Example: 25 slots give step 1 and
	/// a cost of 20 gems. The confirm box carries InvenItem_AddSlot.
	/// </summary>
	public static void ProcAddSlot_SoulStone()
	{
		if( User.data.bySoulStoneSlotCnt >= 50 )
		{
			MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_SOUL20"), null, eCmd.CloseMsgBox, eCmd.CloseMsgBox);
			
			return;
		}
		
		int nStep = (User.data.bySoulStoneSlotCnt - 20) / 5;
		int nGem = 10 + (10 * nStep);
		
		string strMsg = string.Format(KW.Get("STR_SOUL23"), nGem);
		
		if( User.data.nGem < nGem)
		{
			strMsg += "\n" + KW.Get("STR_MESSAGE_27_35");
			MsgBox.Open(eMsgBoxType.BuyGem, strMsg, KW.Get("STR_ADDITEMSLOT_1"), eCmd.CloseMsgBox, eCmd.CloseMsgBox, null, null, null, User.data.nGem, nGem);
			return;
		}
		
		if( !MsgBox.bShow ) {
			
			MsgBox.Open(eMsgBoxType.UseGem, strMsg, KW.Get("STR_ADDITEMSLOT_1"), eCmd.InvenItem_AddSlot, eCmd.CloseMsgBox, null, null, null, User.data.nGem, nGem);
			return;
		}
		
		NETWORK.Protocol.ADD_SOUL_STONE_SLOT_REQ_C_TO_S send = new NETWORK.Protocol.ADD_SOUL_STONE_SLOT_REQ_C_TO_S(true);
		
		NETWORK.Net.Send(NETWORK.LINE.GAME, NETWORK.Protocol.MSGT.USER, (short)NETWORK.Protocol.USER_MSG.ADD_SOUL_STONE_SLOT_REQ_C_TO_S, send);
	}
	
	/// <summary>
	/// Handles a TooltipItem closing and ignores any other component. Item selection is cleared
	/// first. What stays open then depends on which side closed and on which pop-ups are showing.
	/// </summary>
	public static void ProcCloseTooltipItem(MonoBehaviour component)
	{
		if( component == null || component.GetType() != typeof(TooltipItem) )
		{
			return;
		}
		
		m_LastSelect_Item = -1;
		m_CpUI_InvenItem.ReleaseSelect_Item();
		
		TooltipItem itemTT = (TooltipItem) component;
		
		
		if( itemTT.m_eSide == eTTSide.Left )
		{
			// A left tooltip opened beside a left-side item pop-up just closes.
			if (CpUI_InvenItemPopUp.IsShow() == true && CpUI_InvenItemPopUp.m_eSide == eTTSide.Left)
			{
				TooltipItem.Close(eTTSide.Left);
			}
			else
			{
				// The left tooltip shows the equipped item opened from the unit's equip slot. The
				// unit tooltip is restored if an item pop-up or item tooltip remains on the right
				// and is hidden otherwise, and the tracked serial is reset to 0.
				if (m_tTempEquipItemSerial == TooltipItem.aItem[(int)eTTSide.Left].m_Data.Serial)
				{
					if (CpUI_InvenItemPopUp.IsShow() == true && CpUI_InvenItemPopUp.m_eSide == eTTSide.Right)
					{
						TooltipUnit.ShowActorAndTopLayer(true);
					}
					else if (TooltipItem.IsShow(eTTSide.Right) == true && TooltipItem.aTTType[(int)eTTSide.Right] == eTTType.Item)
					{
						TooltipUnit.ShowActorAndTopLayer(true);

						TooltipItem._UpdateUI_CompareArrowOff();
					}
					else
					{
						TooltipUnit.Show(false);
					}
					
					m_tTempEquipItemSerial = 0;
					
					TooltipItem.Close(itemTT.m_eSide);
					CpUI_InvenCardPopUp.Close();
					
					if (TooltipItem.IsShow(eTTSide.Right) == true && TooltipItem.aTTType[(int)eTTSide.Right] == eTTType.Card)
					{
						TooltipItem.Close(eTTSide.Right);
					}
				}
				else
				{
					// Otherwise, if the tracked equipped item still exists, it is shown again on
					// the left and the item pop-up opens on the right at the tab for its type.
					// Weapon is the default tab.
					CItem item = User.GetItem(m_tTempEquipItemSerial, eFromType.UnitEquip);
					
					if (item != null && item.IsValid() == true)
					{
						TooltipItem.Show(item, TooltipItem.eUIState.UnitEquip, eTTSide.Left);
						TooltipItem.Close(eTTSide.Right);
						
						CpUI_InvenItemPopUp.eTab eSlot = CpUI_InvenItemPopUp.eTab.Weapon;
						
						switch (TooltipItem.aItemTbl[(int)eTTSide.Left].itemType)
						{
							case eItemType.Weapon:		eSlot = CpUI_InvenItemPopUp.eTab.Weapon;	break;	// 무기
							case eItemType.Armor:		eSlot = CpUI_InvenItemPopUp.eTab.Armor;		break;	// 방어구
							case eItemType.Ring:		eSlot = CpUI_InvenItemPopUp.eTab.Ring;		break;	// 반지
							case eItemType.Necklace:	eSlot = CpUI_InvenItemPopUp.eTab.Necklace;	break;	// 목걸이
						}
						
						CpUI_InvenItemPopUp.Show(CpUI_InvenItemPopUp.eUIState.Default, eSlot, eTTSide.Right);
						CpUI_InvenCardPopUp.Close();
					}
					else
					{
						// No tracked equipped item remains, so the unit tooltip, the left tooltip
						// and both pop-ups close.
						TooltipUnit.Show(false);
						TooltipItem.Close(itemTT.m_eSide);
						CpUI_InvenItemPopUp.Close();
						CpUI_InvenCardPopUp.Close();
						
						if (TooltipItem.IsShow(eTTSide.Right) == true && TooltipItem.aTTType[(int)eTTSide.Right] == eTTType.Card)
						{
							TooltipItem.Close(eTTSide.Right);
						}
					}
				}
			}
		}
		else if( itemTT.m_eSide == eTTSide.Right )
		{
			// When the right side closes, an item tooltip closes alone if the item pop-up is open;
			// otherwise both tooltips and the unit tooltip close. A card tooltip follows the same
			// rule with the card pop-up.
			switch( TooltipItem.aTTType[(int)eTTSide.Right] )
			{
				case eTTType.Item:
				{
					if (CpUI_InvenItemPopUp.IsShow() == true)
					{
						TooltipItem.Close(eTTSide.Right);
						
						if( itemTT.m_eSide == eTTSide.Left && TooltipUnit.IsShow() )
						{
							TooltipUnit.ShowActorAndTopLayer(true);
						}
					}
					else
					{
						TooltipUnit.Show(false);
						TooltipItem.Close(eTTSide.Left);
						TooltipItem.Close(eTTSide.Right);
					}
				}
				break;
					
				case eTTType.Card:
				{
					if (CpUI_InvenCardPopUp.IsShow() == true)
					{
						TooltipItem.Close(eTTSide.Right);
					}
					else
					{
						TooltipItem.Close(eTTSide.Left);
						TooltipItem.Close(eTTSide.Right);
						CpUI_InvenItemPopUp.Close();
					}
				}
				break;
			}
		}
	}
	
	/// <summary>
	/// Handles a click on equip slot nIdx in the unit tooltip. A filled slot shows its item on the
	/// left and records its serial for ProcCloseTooltipItem, while an empty slot closes both
	/// tooltips. nIdx is cast straight to a pop-up tab, so equip slot order must match tab order.
	/// </summary>
	public static void ProcClickToolTipUnitEquipSlot(int nIdx)
	{
		if( nIdx < 0 || nIdx >= (int)eEquipSlot.CNT )
			return;
		
		if (null == TooltipUnit.m_UnitInfo || false == TooltipUnit.m_UnitInfo.IsValid())
			return;
		
		if (TooltipUnit.m_UnitInfo.equip[nIdx].IsValid() == true)
		{
			TooltipUnit.ShowActorAndTopLayer(false);
			m_tTempEquipItemSerial = TooltipUnit.m_UnitInfo.equip[nIdx].m_Data.Serial;
			TooltipItem.Show(TooltipUnit.m_UnitInfo.equip[nIdx], TooltipItem.eUIState.UnitEquip, eTTSide.Left);

			// When the right tooltip already shows an item of the same type, it stays open and no
			// pop-up opens.
			if( TooltipItem.IsShow(eTTSide.Right) == true && TooltipItem.aItem[(int)eTTSide.Right].m_Tbl.itemType == TooltipUnit.m_UnitInfo.equip[nIdx].m_Tbl.itemType )
			{
				return;
			}
			else
			{
				TooltipItem.Close(eTTSide.Right);
				CpUI_InvenItemPopUp.Show(CpUI_InvenItemPopUp.eUIState.Default, (CpUI_InvenItemPopUp.eTab)nIdx, eTTSide.Right);
				CpUI_InvenCardPopUp.Close();
			}
		}
		else
		{
			TooltipItem.Close(eTTSide.Left);
			TooltipItem.Close(eTTSide.Right);
			CpUI_InvenItemPopUp.Show(CpUI_InvenItemPopUp.eUIState.Default, (CpUI_InvenItemPopUp.eTab)nIdx, eTTSide.Right);
			CpUI_InvenCardPopUp.Close();
		}
	}
	
	/// <summary>
	/// Closes the item pop-up and everything tied to it, cancels any upgrade in progress and clears
	/// the last selected item.
	/// </summary>
	public static void ProcCloseInvenItemPopUp()
	{
		TooltipUnit.Show(false);
		CpUI_InvenItemPopUp.Close();
		CpUI_InvenCardPopUp.Close();
		
		ItemUpgrade.UpgradeCancel();
		
		CpUI_ItemUpgrade.Show(false);
		SoulStoneMix.Show(false, 6);

		TooltipItem.Close(eTTSide.Left);
		TooltipItem.Close(eTTSide.Right);
		m_LastSelect_Item = -1;
	}

	/// <summary>
	/// Starts an upgrade for the item in the calling tooltip. ItemUpgrade is reset first so earlier
	/// slots do not carry over, and the item's serial goes into the item slot. Tooltips are then
	/// hidden and the item pop-up opens on the right in upgrade mode.
	/// </summary>
	public static void ProcShowItemUpgrade(MonoBehaviour component)
	{
		if( component == null )
		{
			return;
		}
		
		if( component.GetType() != typeof(TooltipItem) )
		{
			return;
		}

		TooltipItem itemTT = (TooltipItem) component;
		
		if( TooltipItem.aItem[(int)itemTT.m_eSide] == null || TooltipItem.aItem[(int)itemTT.m_eSide].IsValid() == false )
		{
			return;
		}

		ItemUpgrade.Init();

		ItemUpgrade.m_aItem[(int)eIUSlot.Item] = TooltipItem.aItem[(int)itemTT.m_eSide].m_Data.Serial;
		ItemUpgrade.Upgrade_ItemEquip(true, User.GetItem(TooltipItem.aItem[(int)itemTT.m_eSide].m_Data.Serial));

		ItemUpgrade.Show(true, 6);
		TooltipUnit.Show(false);
		TooltipItem.Close(eTTSide.Left);
		TooltipItem.Close(eTTSide.Right);
		CpUI_InvenCardPopUp.Close();

		CpUI_InvenItemPopUp.Show(CpUI_InvenItemPopUp.eUIState.ItemUpgrade, CpUI_InvenItemPopUp.eTab.Weapon, eTTSide.Right);
		CpUI_InvenItemPopUp.ChangePos(eTTSide.Right);
	}
	
	/// <summary>
	/// Sends the slot click to medal upgrade when that panel is showing and to item upgrade
	/// otherwise, then refreshes the pop-up's list.
	/// </summary>
	public static void ProcClickItemUpgradeItemSlot(int nIdx)
	{
		if (CpUI_MedalUpgrade.IsShow() == true)
		{
			MedalUpgrade.ClickItemSlot((eIUSlot)nIdx);
		}
		else
		{
			ItemUpgrade.ClickItemSlot((eIUSlot)nIdx);
		}
		
		if( CpUI_InvenItemPopUp.IsShow() == true)
		{
			CpUI_InvenItemPopUp.UpdateUI_ItemList(false);
		}
	}
	
	/// <summary>
	/// Cancels the upgrade, closes its panel and pop-up, and clears the last selected item.
	/// </summary>
	public static void ProcCloseItemUpgradePopUp()
	{
		ItemUpgrade.UpgradeCancel();
		
		CpUI_ItemUpgrade.Show(false);
		CpUI_InvenItemPopUp.Close();
		
		m_LastSelect_Item = -1;
	}
	
	/// <summary>
	/// Leaves the upgrade by showing the unit profile UI.
	/// </summary>
	public static void ProcCloseItemUpgradePopUp_Unit()
	{
		UIMgr.Show(eUI.UnitProfile, 0, true);
		
		m_LastSelect_Item = -1;
	}
	
	/// <summary>
	/// After an equip change, refreshes the unit tooltip and opens the item pop-up at the changed
	/// slot's tab if it is closed. It then re-sorts items, redraws the pop-up and screen, and
	/// closes both tooltips last.
	/// </summary>
	public static void PostEvent_EquipUnequipItem(eEquipSlot slot)
	{
		if (TooltipUnit.IsShow() == true)
		{
			TooltipUnit.UpdateUI(TooltipUnit.m_UnitInfo);
			TooltipUnit.ShowActorAndTopLayer(true);
		}
		
		if (CpUI_InvenItemPopUp.IsShow() == false)
		{
			CpUI_InvenItemPopUp.Show(CpUI_InvenItemPopUp.eUIState.Default, (CpUI_InvenItemPopUp.eTab)slot, eTTSide.Right);
		}
		
		InvenSort.Sort(eInven.eItem);
		
		CpUI_InvenItemPopUp.UpdateUI(CpUI_InvenItemPopUp.m_eUIState, CpUI_InvenItemPopUp.m_eTab);
		
		if (m_CpUI_InvenItem != null)
		{
			m_CpUI_InvenItem.UpdateUI();
		}
		
		TooltipItem.Close(eTTSide.Left);
		TooltipItem.Close(eTTSide.Right);
		CpUI_InvenCardPopUp.Close();
	}
	
	
	/// <summary>
	/// In card view, closing the card pop-up also closes card mix. Elsewhere, the left item tooltip
	/// decides: an equipped item reopens the item pop-up at its tab, and an unequipped one moves to
	/// the right tooltip. With no left item, card mix and the card pop-up close and the method
	/// returns.
	/// </summary>
	public static void ProcCloseInvenCardPopUp()
	{
		switch (UISubState)
		{
			case eUISubState.Card:
				{
					if (TooltipItem.IsShow(eTTSide.Left) == true && TooltipItem.aTTType[(int)eTTSide.Left] == eTTType.Item)
					{
						TooltipItem.Close(eTTSide.Left);
					}
					
					CpUI_InvenItemPopUp.Close();
					CpUI_InvenCardPopUp.Close();
					CardMix.Show(false, 6);
				}
				break;
				
			default:
				{
					if (TooltipItem.IsShow(eTTSide.Left) == true && TooltipItem.aTTType[(int)eTTSide.Left] == eTTType.Item)
					{
						if (User.GetItem(TooltipItem.aItem[(int)eTTSide.Left].m_Data.Serial, eFromType.UnitEquip) != null)
						{
							CpUI_InvenCardPopUp.Close();
							
							CpUI_InvenItemPopUp.eTab eSlot = CpUI_InvenItemPopUp.eTab.Weapon;
							
							switch (TooltipItem.aItemTbl[(int)eTTSide.Left].itemType)
							{
								case eItemType.Weapon:		eSlot = CpUI_InvenItemPopUp.eTab.Weapon;	break;	// 무기
								case eItemType.Armor:		eSlot = CpUI_InvenItemPopUp.eTab.Armor;		break;	// 방어구
								case eItemType.Ring:		eSlot = CpUI_InvenItemPopUp.eTab.Ring;		break;	// 반지
								case eItemType.Necklace:	eSlot = CpUI_InvenItemPopUp.eTab.Necklace;	break;	// 목걸이
							}
							
							CpUI_InvenItemPopUp.Show(CpUI_InvenItemPopUp.eUIState.Default, eSlot, eTTSide.Right);
							
							return;
						}
						else
						{
							if (TooltipUnit.IsShow() == true)
							{
								TooltipUnit.ShowActorAndTopLayer(true);
							}
							
							TooltipItem.Show(TooltipItem.aItem[(int)eTTSide.Left], TooltipItem.eUIState.Default, eTTSide.Right);
							TooltipItem.Close(eTTSide.Left);
						}
					}
					else
					{
						CpUI_CardMix.Show(false, 0);
						CpUI_InvenCardPopUp.Close();
						return;
					}
					
					CpUI_InvenItemPopUp.Close();
					CpUI_InvenCardPopUp.Close();
				}
				break;
		}
	}

	/// <summary>
	/// Opens card mix with the card pop-up in mix mode on the right, and hides the tooltips and the
	/// item pop-up.
	/// </summary>
	public static void ProcShowCardMix()
	{
		CardMix.Show(true, 6);
		TooltipUnit.Show(false);
		TooltipItem.Close(eTTSide.Left);
		TooltipItem.Close(eTTSide.Right);
		CpUI_InvenCardPopUp.Show(eTTSide.Right, CpUI_InvenCardPopUp.eUIState.CardMix);
		CpUI_InvenItemPopUp.Close();
	}
	
	/// <summary>
	/// Passes the slot click to CardMix and refreshes the card list if the card pop-up is open.
	/// </summary>
	public static void ProcClickCardMixCardSlot(int nIdx)
	{
		CardMix.ClickCardSlot(nIdx);
		
		if( CpUI_InvenCardPopUp.IsShow() == true)
		{
			CpUI_InvenCardPopUp.UpdateUI_CardList(false);
		}
	}
	
	public static void ProcCloseCardMix()
	{
		CardMix.Show(false, 6);
		CpUI_InvenCardPopUp.Close();
	}
	
	/// <summary>
	/// Passes the slot click to SoulStoneMix and refreshes the item pop-up's list if it is open.
	/// </summary>
	public static void ProcClickSoulStoneMixSoulStoneSlot(int nIdx)
	{
		SoulStoneMix.ClickSoulStoneSlot(nIdx);
		
		if( CpUI_InvenItemPopUp.IsShow() == true)
		{
			CpUI_InvenItemPopUp.UpdateUI_ItemList(false);
		}
	}

	/// <summary>
	/// Fills the item select list automatically with items of grade 0 to 4, in User.Item order,
	/// until 10 are chosen. The sort mode is set and the screen redrawn before the scan, and the
	/// screen is redrawn again after it.
	/// </summary>
	public static void SelectItem()
	{
		m_SelectList_Item.Clear();
		InvenSort.m_Sort_Item = eSortItem.Item;
		m_CpUI_InvenItem.UpdateUI();
		for (int i = 0; i < User.Item.Count; ++i )
		{
			if (m_SelectList_Item.Count >= 10)
			break;
			if (User.Item[i] == null || User.Item[i].m_Tbl == null)
				continue;

			if (User.Item[i].m_Tbl.nGrade == 0 || User.Item[i].m_Tbl.nGrade == 1 || User.Item[i].m_Tbl.nGrade == 2 || User.Item[i].m_Tbl.nGrade == 3|| User.Item[i].m_Tbl.nGrade == 4)
			{
				// Depends on eItemType order: any type declared after Ring is skipped.
				if (User.Item[i].m_Tbl.itemType > eItemType.Ring)
					continue;
			ListSlot slot = new ListSlot();
			slot.Init();
			slot.m_nSerial = User.Item[i].m_Data.Serial;
			m_SelectList_Item.Add(slot);
			}
		}
		m_CpUI_InvenItem.UpdateUI();
	}

	/// <summary>
	/// Opens piece making only from the piece view. Make_Piece is outside the piece group in Show,
	/// so the piece markers are cleared.
	/// </summary>
	public static void ProcShowMakePieceMenu()
	{
		if( UISubState != eUISubState.Piece )
		{
			return;
		}
		
		TooltipExplore.Show(false);
		TooltipItem.Close(eTTSide.Right);
		Show(true, (int)eUISubState.Make_Piece);
	}
	
	/// <summary>
	/// Opens the soul stone mix with the item pop-up in its mix mode, then hides tooltips, card mix
	/// and the card pop-up.
	/// </summary>
	public static void ProcShowSoulStoneMix()
	{
		SoulStoneMix.Show(true, 6);
		CpUI_InvenItemPopUp.Show(CpUI_InvenItemPopUp.eUIState.SoulStoneMix, CpUI_InvenItemPopUp.eTab.Weapon, eTTSide.Right);
		TooltipUnit.Show(false);
		TooltipItem.Close(eTTSide.Left);
		TooltipItem.Close(eTTSide.Right);
		CardMix.Show(false, 6);
		CpUI_InvenCardPopUp.Close();
	}
	
	public static void ProcCloseSoulStoneMix()
	{
		SoulStoneMix.Show(false, 6);
	}
}

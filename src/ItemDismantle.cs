/*
 * Client side of item dismantling. ProcItemDismantle takes the item shown in a TooltipItem and
 * finds it in the inventory or, failing that, in a unit's equipment. It checks the item type and
 * dismantle code, then opens a confirmation box. It sends the request only when called while a
 * message box is showing. RecvItemDismantle applies the server's reply: it rewrites the result
 * item, clears the removed item, and swaps an equipped result into a free inventory slot. It then
 * refreshes the open screen and shows the result.
 */
using NETWORK;
using NETWORK.Protocol;

public class ItemDismantle
{
	public static void ProcItemDismantle(UnityEngine.MonoBehaviour component)
	{
		// The exact-type comparison rejects subclasses of TooltipItem as well as other components.
		if (component == null || component.GetType() != typeof(TooltipItem))	return;
		TooltipItem tt = (TooltipItem)component;

		// m_eSide picks which entry of the static TooltipItem.aItem array is used.
		if (TooltipItem.aItem[(int)tt.m_eSide] == null || !TooltipItem.aItem[(int)tt.m_eSide].IsValid())	return;

		CItem source_item = User.GetItem(TooltipItem.aItem[(int)tt.m_eSide].m_Data.Serial, eFromType.Inven);
		long unit_serial = 0;
		// These stay 0 and 255 when the item is found in the inventory, and are set only when it
		// is found equipped.
		byte equip_slot = 255;

		if (source_item == null)
		{
			source_item = User.GetItem(TooltipItem.aItem[(int)tt.m_eSide].m_Data.Serial, eFromType.UnitEquip);

			if (source_item == null)
				return;

			// An equipped item is handled only if a free inventory slot exists. Otherwise nothing
			// happens.
			int item_slot = User.FindEmptyItemSlot();

			if (item_slot == -1)
				return;
			
			CUnitInfo unit;
			// Scans unit indices 0 to 149. The break exits only the equip loop, so later units are
			// still checked and the last match is kept. A zero serial never matches.
			for (int i = 0; i < 150; i++)
			{
				unit = User.GetUnitAt(i);

				if (unit == null)
					continue;

				for (int k = 0; k < unit.equip.Length; k++)
				{
					if (TooltipItem.aItem[(int)tt.m_eSide].m_Data.Serial != 0 &&
						TooltipItem.aItem[(int)tt.m_eSide].m_Data.Serial == unit.equip[k].m_Data.Serial)
					{
						unit_serial = unit.data.Serial;
						equip_slot = (byte)k;
						break;
					}
				}
			}
		}

		if (!source_item.IsValid())
			return;

		// Only weapons, armor, necklaces and rings can be dismantled.
		if (source_item.m_Tbl.itemType != eItemType.Weapon && source_item.m_Tbl.itemType != eItemType.Armor &&
			source_item.m_Tbl.itemType != eItemType.Necklace && source_item.m_Tbl.itemType != eItemType.Ring)
			return;

		// The dismantle code must be exactly 9 characters long.
		if (source_item.m_Tbl.dismantleCode.Length != 9)
			return;

		if (!MsgBox.bShow)
		{
			// Button 0 carries TI_ItemDismantle and this component, and button 1 closes the box.
			MsgBox.Open(eMsgBoxType.TwoButton, KW.Get("STR_ITEMBREAK_16_1"), KW.Get("STR_MSG_WARNING"),
				eCmd.TI_ItemDismantle, eCmd.CloseMsgBox);
			if (MsgBox.Btn != null)   MsgBox.Btn[0].cmdComponent = component;
			return;
		}

		ITEM_DISMANTLE_REQ_C_TO_S pktdis = new ITEM_DISMANTLE_REQ_C_TO_S(true);
		pktdis.UnitSerial = unit_serial;
		pktdis.byEquipSlot = equip_slot;
		pktdis.SourceSerial = source_item.m_Data.Serial;
		// The packet carries the source serial plus the unit and slot, or 0 and 255 for an
		// inventory item.
		Net.Send(LINE.GAME, MSGT.USER, 103, pktdis);
	}

	public static void RecvItemDismantle(ref ITEM_DISMANTLE_RES_S_TO_C recv)
	{
		// The result item is looked up under its serial among inventory items, then among equipped
		// items, and no screen is updated unless it is found.
		CItem item = User.GetItem(recv.ResultItem.Serial);
		if (item == null)
			return;

		// The existing entry is cleared first, which also deletes its DB key, then its data and
		// table row are replaced from the reply.
		item.Init();
		item.m_Data = new ITEM_DATA(recv.ResultItem);
		item.m_Tbl = ItemTbl.GetData(recv.ResultItem.wIdx);
			
		if (recv.RemoveItem != 0)
		{
			CItem remove_item = User.GetItem(recv.RemoveItem);

			if (remove_item != null)
				remove_item.Init();
		}

		// Only equip slots 0 to 3 are handled. The empty inventory slot swaps contents with the
		// unit's slot, moving the result into the inventory.
		if (recv.UnitSerial != 0 && recv.byEquipSlot >= 0 && recv.byEquipSlot < 4)
		{
			int item_slot = User.FindEmptyItemSlot();

			if (item_slot != -1)
			{
				CUnitInfo unit = User.GetUnit(recv.UnitSerial);

				if (unit != null)
					User.Item[item_slot].Swarp(unit.equip[(int)recv.byEquipSlot]);
			}
		}

		if (UIMgr.CurUIState == eUI.Inven_Item)
		{
			// A pending selection is reset only while the right-hand tooltip is open.
			if (TooltipItem.IsShow(eTTSide.Right) && InvenItem.m_LastSelect_Item != -1)
				InvenItem.m_LastSelect_Item = -1;
			UIMgr.Show(eUI.Inven_Item, 0, true);
		}
		else if (UIMgr.CurUIState == eUI.UnitProfile)
			UnitProfile.PostEvent_DismantleItem();

		eGrade grade = eGrade.CNT;
		string icon = "default";
		grade = (eGrade)item.m_Tbl.nGrade;
		icon = item.m_Tbl.iconResCode;
		SoundMgr.PlayUIEffectSound("Shop_Buy");
		// The confirmation box shows the result item's name in the current language, along with
		// its code, count, grade and icon.
		MsgBox.Open(eMsgBoxType.ConfirmItem, KW.Get("STR_MESSAGE_78"), item.m_Tbl.aName[(int)Main.m_eLanguage],
			eCmd.CloseMsgBox, eCmd.CloseMsgBox, "default", "default",
			item.m_Tbl.code, item.m_Data.nCount, eItemGrade: grade, strIconCode: icon);
	}
}

/*
 * Holds the item-upgrade screen's selection as six static item serials, with zero meaning an empty
 * slot. An item placed in a slot has one taken off its count, and removing it gives that one back.
 * SendUpgradeItem checks the selection, shows a message box for each failed check, and then sends
 * the serials to the server. RecvItemUpgrade applies the server's answer to the inventory, records
 * per-material gains for the effect, and keeps only the upgraded item selected. GetUpgradeCost and
 * the screen read the same slot array.
 */
using UnityEngine;
using NETWORK.Protocol;
using NETWORK;

public class ItemUpgrade
{
	/// <summary>
	/// Slot serials indexed by eIUSlot; InitialUI treats index 0 as the item being upgraded and the
	/// rest as materials.
	/// </summary>
	public static long[] m_aItem = new long[6];
	/// <summary>
	/// Per-material results copied from the last upgrade response, in the server's material order
	/// (0 to 4).
	/// </summary>
	public static int[] m_aGainExp = new int[5];
	public static byte[] m_aResultType = new byte[5];
	public static int[] m_aGainMaxExp = new int[5];
	public static int m_nStep = -1;
	/// <summary>
	/// Share of the materials' full exp that an upgrade gives at least; the screen shows the gain from
	/// this share up to the full sum.
	/// </summary>
	public const float F_MIN_PERCENT = 0.5f;

	private static CpUI_ItemUpgrade m_UI = null;

	/// <summary>
	/// Clears the slots without returning the reserved counts, unlike UpgradeCancel.
	/// </summary>
	public static void Init()
	{
		for (int loop = 0; loop < 6; ++loop) {
			m_aItem[loop] = 0;
		}
	}

	public static void Show(bool bShow, int nSelectSlot = (int)eIUSlot.Max)
	{
		m_UI = CpUI_ItemUpgrade.Show(bShow);
	}

	public static bool IsShow()
	{
		return (m_UI == null) ? false : true;
	}

	/// <summary>
	/// Drops the upgrade target if it no longer resolves, is invalid, or is already at grade 15 or
	/// above, then empties every material slot.
	/// </summary>
	public static void InitialUI()
	{
		CItem srcItem = User.GetItem(m_aItem[0]);
		if(srcItem == null || srcItem.IsValid() == false)
		{
			m_aItem[0] = 0;
		}

		if(srcItem != null && srcItem.m_Data.byUpgrade >= 15)
		{
			m_aItem[0] = 0;
		}

		m_aItem[1] = 0;
		m_aItem[2] = 0;
		m_aItem[3] = 0;
		m_aItem[4] = 0;
		m_aItem[5] = 0;

	}

	public static void UpdateUI()
	{
		if(m_UI != null)
		{
			m_UI.UpdateUI();
		}
	}

	/// <summary>
	/// Empties every slot and gives each item found its reserved count back.
	/// </summary>
	public static void UpgradeCancel()
	{
		for (int loop = 0; loop < m_aItem.Length; ++loop) {
			CItem item = User.GetItem(m_aItem[loop]);
			m_aItem[loop] = 0;
			
			if(item == null){
				continue;
			}
			
			ItemUpgrade.Upgrade_ItemEquip(false, item);
		}
	}

	/// <summary>
	/// Keeps the inventory count equal to what is not placed in a slot: placing takes one, removing
	/// returns one.
	/// </summary>
	public static void Upgrade_ItemEquip(bool equip, CItem item)
	{
		if(equip)
		{
			item.m_Data.nCount--;
		}
		else
		{
			item.m_Data.nCount++;
		}
	}

	public static void ClickItemSlot(eIUSlot slot)
	{
		if(slot < eIUSlot.Equip || slot >= eIUSlot.Max)
		{
			return;
		}

		// Clicking the target slot clears the whole selection, since materials only make sense
		// with a target.
		if(slot == eIUSlot.Equip) {
			for (int loop = 0; loop < m_aItem.Length; ++loop) {
				CItem item = User.GetItem(m_aItem[loop]);
				m_aItem[loop] = 0;
				
				if(item == null){
					continue;
				}
				
				ItemUpgrade.Upgrade_ItemEquip(false, item);
			}
		}else{
			CItem slotItem = User.GetItem(m_aItem[(int)slot]);
			if(slotItem != null){
				ItemUpgrade.Upgrade_ItemEquip(false, slotItem);
			}
			m_aItem[(int)slot] = 0;
			// Closes the gap so filled slots stay contiguous; ProcSelectItemInInvenItemPopUp fills
			// the first empty slot.
			ShiftItemSlot(slot);
		}

		m_UI = CpUI_ItemUpgrade.Show(true);

		CpUI_InvenItemPopUp.UpdateUI_ItemList (false);
	}

	/// <summary>
	/// Moves every later slot down by one and zeroes the last. With six slots, clearing slot 2 of
	/// [A,B,C,D,E,F] gives [A,B,D,E,F,0].
	/// </summary>
	public static void ShiftItemSlot(eIUSlot slot)
	{
		for(int i = (int)slot; i < (int)eIUSlot.Max; ++i){
			if(i + 1 >= (int)eIUSlot.Max || i+1 >= m_aItem.Length)
			{
				m_aItem[i] = 0;
				break;
			}

			m_aItem[i] = m_aItem[i+1];
		}
	}

	public static void SendUpgradeItem()
	{
		// Checks run in order: target present, at least one material, target below grade 15,
		// enough money, then the upgraded-material warning.
		if(m_aItem[(int)eIUSlot.Equip] == 0){

			MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_ITUPGRADE_21_2"), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox, "default", "default", "default", -1, -1, "default", eGrade.CNT);

			return;
		}

		if(	m_aItem[(int)eIUSlot.Exp] == 0 && 
		   m_aItem[(int)eIUSlot.Exp2] == 0 && 
		   m_aItem[(int)eIUSlot.Exp3] == 0 && 
		   m_aItem[(int)eIUSlot.Exp4] == 0 && 
		   m_aItem[(int)eIUSlot.Upgrade] == 0  ){
			
			MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_ITUPGRADE_21_3"), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox, "default", "default", "default", -1, -1, "default", eGrade.CNT);
			
			return;
		}

		int nNeedMonay = 0;

		if(m_aItem[(int)eIUSlot.Equip] != 0)
		{
			CItem equip =  User.GetItem(m_aItem[(int)eIUSlot.Equip]);
			if(equip.m_Data.byUpgrade == 15)
			{
				MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_ITUPGRADE_21_1"), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox, "default", "default", "default", -1, -1, "default", eGrade.CNT);
				return;
			}

			nNeedMonay = GetUpgradeCost(equip);
		}

		if(User.data.nMoney < nNeedMonay)
		{
			MsgBox.Open (eMsgBoxType.OneButton, KW.Get ("HT_FRIEND_7_24"), KW.Get ("STR_OK"), eCmd.CloseMsgBox, eCmd.CloseMsgBox, "default", "default", "default", -1, -1, "default", eGrade.CNT);
			
			return;
		}

		// check material
		if(!MsgBox.bShow)
		{
			for(int i = 1; i < m_aItem.Length; ++i)
			{
				CItem item = User.GetItem(m_aItem[i]);
				if(item != null && item.m_Data.byUpgrade >= 1 &&
				   item.m_Tbl.itemType != eItemType.UpgradeStone			)
				{
					MsgBox.Open (eMsgBoxType.TwoButton, KW.Get("STR_ITUPGRADE_22_01"), "default", eCmd.IU_SendUpgradeItem, eCmd.CloseMsgBox, "default", "default", "default", -1, -1, "default", eGrade.CNT);
					
					return;
				}
			}
		}

		ITEM_UPGRADE_REQ_C_TO_S send = new ITEM_UPGRADE_REQ_C_TO_S(true);
		send.UpgradeItemSerial = m_aItem[(int)eIUSlot.Equip];
		send.aMaterialSerial[0] = m_aItem[(int)eIUSlot.Exp];
		send.aMaterialSerial[1] = m_aItem[(int)eIUSlot.Exp2];
		send.aMaterialSerial[2] = m_aItem[(int)eIUSlot.Exp3];
		send.aMaterialSerial[3] = m_aItem[(int)eIUSlot.Exp4];
		send.aMaterialSerial[4] = m_aItem[(int)eIUSlot.Upgrade];

		Net.Send(LINE.GAME, MSGT.USER, (short)SAT.ITEM_UPGRADE_REQ_C_TO_S, send);
	}

	public static void RecvItemUpgrade(ref ITEM_UPGRADE_RES_S_TO_C recv)
	{
		int nCurExp = 0;
		byte byCurGrade = 0;
		
		CItem item = User.GetItem(recv.Upgrade.Serial);
		if(item == null){
			return;
		}
		
		nCurExp = item.m_Data.nExp;
		byCurGrade = item.m_Data.byUpgrade;
		
		// The count copied into the item is zero, and the exp and grade saved above are restored
		// after the refresh. The item therefore keeps its pre-upgrade exp and grade locally even
		// though recv.Upgrade carries the server's copy.
		recv.Upgrade.nCount = 0;
		
		item.UpdateItem(new ITEM_DATA(recv.Upgrade), item.m_Tbl);
		
		item.m_Data.nExp = nCurExp;
		item.m_Data.byUpgrade = byCurGrade;

		for(int i = 0; i < 5; ++i)
		{
			m_aGainMaxExp[i] = 0;
		}

		for (int loop = 0; loop < 5; ++loop) {
			if(recv.aMaterialItem[loop].Serial == 0){
				continue;
			}

			CItem buzzardItem = User.GetItem(recv.aMaterialItem[loop].Serial, eFromType.Inven);
			if(buzzardItem == null){
				continue;
			}

			// The server's remaining count replaces the local one. A stack that reaches zero is
			// removed; otherwise it is re-added so the inventory picks up the new count.
			buzzardItem.m_Data.nCount = recv.aMaterialItem[loop].wCnt;

			// Records each material's full table exp; together with F_MIN_PERCENT this gives the
			// gain range.
			m_aGainMaxExp[loop] = buzzardItem.m_Tbl.nUpgradeExp;

			if(buzzardItem.m_Data.nCount <= 0){
				buzzardItem.Init();
				User.RemoveItem(buzzardItem, buzzardItem.m_Data.nCount);
			}else{
				User.AddItem(buzzardItem.m_Data, true);
			}
		}

		User.data.nMoney = recv.nMoney;
		
		for(int i = 0; i < 6; ++i){
			m_aItem[i] = 0;
		}

		
		// Only the upgraded item stays selected, so the player can add materials for the next step
		// at once.
		m_aItem[(int)eIUSlot.Equip] = recv.Upgrade.Serial;

		for(int i = 0; i < 5; ++i)
		{
			m_aGainExp[i] = recv.aGainExp[i];
			m_aResultType[i] = recv.aResultType[i];
		}

		CpUI_ItemUpgrade.ItemUpgrade_Efx();
				
		CpUI_TrayUserInfo.UpdateUI_UserInfo();

		if(InvenItem.m_CpUI_InvenItem != null)
			InvenItem.m_CpUI_InvenItem.UpdateUI ();

		// Starts tutorial step 5 only when steps 0 to 4 are done and step 5 is not.
		if( Tutorial.CheckTutorial( eTutorial_1.Upgrade_Item_5 ) == false && 
                Tutorial.CheckTutorial( eTutorial_1.Upgrade_Item_0 ) &&
                Tutorial.CheckTutorial( eTutorial_1.Upgrade_Item_1 ) &&
                Tutorial.CheckTutorial( eTutorial_1.Upgrade_Item_2 ) &&
                Tutorial.CheckTutorial( eTutorial_1.Upgrade_Item_3 ) &&
                Tutorial.CheckTutorial( eTutorial_1.Upgrade_Item_4 ) )
		{
			Tutorial.StartTutorial( eTutorial_1.Upgrade_Item_5 );
		}
	}

	/// <summary>
	/// Returns (nPriceBase + next grade² × nPriceAdjust) × number of materials that resolve to
	/// items. For example, at grade 3 the next grade is 4; with base 100, adjust 10 and two
	/// materials, the cost is (100 + 16×10) × 2 = 520. With no materials, the target at grade 15,
	/// or no table entry, it returns 0.
	/// </summary>
	public static int GetUpgradeCost(CItem item)
	{
		if(item == null)
		{
			return 0;
		}
		
		if(item.m_Data.byUpgrade < 0 || item.m_Data.byUpgrade >= 15)
		{
			return 0;
		}
		
		CEquipUpgradeData tbl = EquipUpgradeTbl.GetData(item.m_Tbl.UpgradeCode);
		if(tbl == null)
		{
			return 0;
		}
		
		int nDestNodeIdx = item.m_Data.byUpgrade + 1;

		int cnt = 0;
		for(int i = 0; i < m_aItem.Length; ++i){
			if(i == (int)eIUSlot.Equip){
				continue;
			}

			if(m_aItem[i] == 0){
				continue;
			}

			CItem matItem = User.GetItem(m_aItem[i]);
			if(matItem != null)
			{
				++cnt;
			}
		}
		
		return (tbl.nPriceBase + (nDestNodeIdx * nDestNodeIdx * tbl.nPriceAdjust)) * cnt;
	}

	public static void ProcSelectItemInInvenItemPopUp(CItem item)
	{
		if(item == null)
		{
			return;
		}

		if(m_UI == null)
		{
			return;
		}

		if(m_aItem[(int)eIUSlot.Equip] == item.m_Data.Serial){
			return;
		}

		// A stack already placed can fill another slot only while some of its count remains
		// unplaced.
		for(int i = 0; i < 6; ++i){
			if(m_aItem[i] == item.m_Data.Serial){

				if(item.m_Data.nCount < 1){
					return;
				}
			}
		}

		// Takes the first empty slot. If all slots are full, nothing is placed, but the screen
		// still refreshes.
		for(int i = 0; i < (int)eIUSlot.Max; ++i)
		{
			if(m_aItem[i] == 0){
				Upgrade_ItemEquip(true, item);
				m_aItem[i] = item.m_Data.Serial;
				break;
			}
		}
		
		m_UI.UpdateUI();
	}

	public static bool IsInSelectedItems(long serial)
	{
		if(serial == 0)
		{
			return false;
		}
		
		for(int i = 0; i < 6; ++i)
		{
			if(m_aItem[i] == serial)
			{
				return true;
			}
		}

		return false;
	}
}

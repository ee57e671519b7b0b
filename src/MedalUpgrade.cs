/*
 * Manages the medal slots used to raise a unit's medal level, with the target unit taken from
 * TooltipUnit.m_UnitInfo. Choosing a medal reserves a count by moving it from the medal's own
 * nCount into a slot of m_aItem, and removing a slot or cancelling moves it back. SendUpgradeItem
 * sends the unit serial plus the first five slots. RecvItemUpgrade restores the reserved counts,
 * subtracts what the server reports as used, stores the new level and experience and clears all
 * slots. The statics outlive the screen, so Show(false) with the screen open cancels any
 * reservation.
 */
using UnityEngine;
using NETWORK.Protocol;
public class MedalUpgrade
{
    /// <summary>
    /// Selected medals, one per slot, each holding a serial and a reserved count; serial 0 marks an
    /// empty slot. Only the first five are sent as material.
    /// </summary>
    public static NETWORK.Protocol.MEDAL_S_S[] m_aItem = new NETWORK.Protocol.MEDAL_S_S[6];
	/// <summary>
	/// Quantity to reserve on the next pick; it is set to 1 for a medal with a single copy.
	/// </summary>
	public static int m_nItemSelectCount = 0;
	/// <summary>
	/// Set while the quantity box is open for a medal with several copies, so the next pick
	/// reserves m_nItemSelectCount instead of opening the box again.
	/// </summary>
	public static bool m_bItemSelect = false;

    /// <summary>
    /// Experience gained per material slot from the last response, computed as table exp times used
    /// count.
    /// </summary>
    public static int[] m_aGainExp = new int[5];
    public static byte[] m_aResultType = new byte[5];

    public static int[] m_aGainMaxExp = new int[5];
    public static int m_nStep = -1;

    private static CpUI_MedalUpgrade m_UI = null;

    public static void Init()
    {
		// Resets serial and count of all six slots without returning counts to medals;
		// UpgradeCancel is what returns them.
		for(int i = 0; i < 6; ++i)
		{
			m_aItem[i].Serial = 0;
			m_aItem[i].nCnt = 0;
		}
	}	
    public static void Show(bool bShow)
    {
        // Closing while the screen is open returns every reservation first and closes the item
        // popup.
        if (bShow == false && m_UI != null)
        {
            UpgradeCancel();

            if (CpUI_InvenItemPopUp.IsShow() == true)
                CpUI_InvenItemPopUp.Close();
        }
        m_UI = CpUI_MedalUpgrade.Show(bShow);
    }

    public static bool IsShow()
    {
        if (m_UI == null)
            return false;

        return true;
    }

    public static void InitialUI()
    {
        // Clears the item-upgrade base slot if that item is gone, invalid or at upgrade 15 or
        // higher. It then empties medal slots 1 to 5, leaving slot 0 and all counts as they are.
        CItem oldItem = User.GetItem(ItemUpgrade.m_aItem[(int)eIUSlot.BASE]);
        if (oldItem == null || oldItem.IsValid() == false)
            ItemUpgrade.m_aItem[(int)eIUSlot.BASE] = 0;
        if (oldItem != null && oldItem.m_Data.byUpgrade >= 15)
            ItemUpgrade.m_aItem[(int)eIUSlot.BASE] = 0;

        m_aItem[1].Serial = 0;
        m_aItem[2].Serial = 0;
        m_aItem[3].Serial = 0;
        m_aItem[4].Serial = 0;
        m_aItem[5].Serial = 0;
    }

    public static void UpdateUI()
    {
        if (m_UI != null)
            m_UI.UpdateUI(TooltipUnit.m_UnitInfo);
    }

    public static void UpgradeCancel()
    {
        // Looks the medal up before zeroing the slot serial, then adds the slot's count back to
        // it. Slots whose serial finds no medal are skipped.
        for (int i = 0; i < m_aItem.Length; i++)
        {
            CItem item = User.GetMedal(m_aItem[i].Serial);
            m_aItem[i].Serial = 0;

            if (item == null)
                continue;

			Upgrade_ItemEquip(false, item, m_aItem[i].nCnt);
        }
    }

    /// <summary>
    /// equip true takes nCnt from the medal's stock and false gives it back. For example, a stock
    /// of 5 with nCnt 2 becomes 3 or 7.
    /// </summary>
    public static void Upgrade_ItemEquip(bool equip, CItem item, int nCnt)
    {
        if (equip)
        {
            item.m_Data.nCount -= nCnt;
        }
        else
        {
            item.m_Data.nCount += nCnt;
        }
    }

    /// <summary>
    /// Returns the slot's reserved count to its medal, empties the slot and closes the gap, then
    /// redraws through the screen's static instance.
    /// </summary>
    public static void ClickItemSlot(eIUSlot slot)
    {
        if ((int)slot < 0 || (int)slot >= 6)
            return;

        CItem item = User.GetMedal(m_aItem[(int)slot].Serial);
        if (item == null)
            return;
		
		item.m_Data.nCount += m_aItem[(int)slot].nCnt;
        m_aItem[(int)slot].Serial = 0;
		m_aItem[(int)slot].nCnt = 0;

        ShiftItemSlot(slot);

        CpUI_MedalUpgrade.m_This.UpdateUI(TooltipUnit.m_UnitInfo);
    }

    public static void ShiftItemSlot(eIUSlot slot)
    {
        // Moves each later slot down one place, starting at the cleared slot. Clicking slot 1
        // moves slot 2 into 1, slot 3 into 2, and so on, and the last slot reached is emptied. The
        // loop stops at eIUSlot.CNT or the array end, whichever comes first.
        for (int i = (int)slot; i < (int)eIUSlot.CNT; i++)
        {
            if (i + 1 >= (int)eIUSlot.CNT || i + 1 >= m_aItem.Length)
            {
                m_aItem[i].Serial = 0;
				m_aItem[i].nCnt = 0;
                break;
            }

            m_aItem[i] = m_aItem[i + 1];
        }
    }

    public static void SendUpgradeItem()
    {
        // Level 200 is the cap, and no request is sent at or above it.
        if (TooltipUnit.m_UnitInfo.data.wMedalLevel >= 200)
        {
            MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_GRADE0013"), KW.Get("STR_OK"), eCmd.CloseMsgBox, eCmd.CloseMsgBox);

            return;
        }

        if (m_aItem[0].Serial == 0 &&
            m_aItem[1].Serial == 0 &&
            m_aItem[2].Serial == 0 &&
            m_aItem[3].Serial == 0 &&
            m_aItem[4].Serial == 0)
        {
            MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_ITUPGRADE_21_3"), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox);

            return;
        }

        // Cost is each medal's table nCost times its reserved count over the first five slots. For
        // example, 3 medals costing 100 plus 1 costing 250 gives 550, and this total must not
        // exceed the user's money.
        int nCost = 0;
        for (int i = 0; i < 5; ++i)
        {
            CItem item = User.GetMedal(m_aItem[i].Serial);
            if (item == null)
                continue;

            nCost += item.m_Tbl.nCost * m_aItem[i].nCnt;
        }

        if (User.data.nMoney < nCost)
        {
            MsgBox.Open(eMsgBoxType.OneButton, KW.Get("HT_FRIEND_7_24"), KW.Get("STR_OK"), eCmd.CloseMsgBox, eCmd.CloseMsgBox);

            return;
        }

        // Entry 0 carries the unit serial, and entries 1 to 5 carry slots 0 to 4 with their
        // counts.
        NETWORK.Protocol.MEDAL_UPGRADE_REQ_C_TO_S send = new NETWORK.Protocol.MEDAL_UPGRADE_REQ_C_TO_S(true);
        send.aItem[0].Serial = TooltipUnit.m_UnitInfo.data.Serial;
        send.aItem[1].Serial = m_aItem[0].Serial;
        send.aItem[2].Serial = m_aItem[1].Serial;
        send.aItem[3].Serial = m_aItem[2].Serial;
        send.aItem[4].Serial = m_aItem[3].Serial;
        send.aItem[5].Serial = m_aItem[4].Serial;

		send.aItem[1].nCnt = m_aItem[0].nCnt;
		send.aItem[2].nCnt = m_aItem[1].nCnt;
		send.aItem[3].nCnt = m_aItem[2].nCnt;
		send.aItem[4].nCnt = m_aItem[3].nCnt;
		send.aItem[5].nCnt = m_aItem[4].nCnt;
        NETWORK.Net.Send(NETWORK.LINE.GAME, NETWORK.Protocol.MSGT.USER, (ushort)NETWORK.Protocol.CODE_USER.MEDAL_UPGRADE_REQ, send);
    }

    public static void RecvItemUpgrade(ref NETWORK.Protocol.MEDAL_UPGRADE_RES_S_TO_C recv)
    {
        CUnitInfo unit = User.GetUnit(recv.aItem[0].Serial);
        if (unit == null)
            return;

        // Gives back every reservation, so the stock matches the inventory before the server's
        // usage is taken off below.
        for (int i = 0; i < 5; i++)
        {
            CItem item = User.GetMedal(m_aItem[i].Serial);
            if (item == null)
                continue;

			item.m_Data.nCount += m_aItem[i].nCnt;
        }

        if (m_UI != null)
        {
            // The old level and exp go to the screen before being overwritten, so it can show the
            // change.
            m_UI.m_wPrevLv = unit.data.wMedalLevel;
            m_UI.m_nPrevExp = unit.data.nMedalExp;
        }

        unit.data.wMedalLevel = recv.wLv;
        unit.data.nMedalExp = recv.nExp;

        // The gain for slot i uses response entry i+1. Entries with no medal or a count of 0 keep
        // their earlier value.
        for (int i = 0; i < 5; i++)
        {
            CItem item = User.GetMedal(recv.aItem[i + 1].Serial);
            if (item == null || recv.aItem[i + 1].nCnt == 0)
                continue;

            m_aGainExp[i] = item.m_Tbl.nExp * recv.aItem[i + 1].nCnt;
        }

        for (int i = (int)eIUSlot.MATERIAL_01; i < (int)eIUSlot.CNT; i++)
        {
            if (recv.aItem[i].Serial == 0)
                continue;

            CItem item = User.GetMedal(recv.aItem[i].Serial);
            if (item == null)
                continue;

			// Used counts come from the response. A medal left with 0 or less is reset; otherwise
			// its data is stored again through User.AddMedal.
			item.m_Data.nCount -= recv.aItem[i].nCnt;

			if(item.m_Data.nCount <= 0)
			{
				item.Init();
			}
			else
			{
				User.AddMedal(item.m_Data);
			}
        }

        User.data.nMoney = recv.nMoney;

        // All slots are emptied without returning counts, since the reservations were already
        // returned above.
        for (int i = (int)eIUSlot.BASE; i < (int)eIUSlot.CNT; i++)
        {
            m_aItem[i].Serial = 0;
			m_aItem[i].nCnt = 0;
        }

        CpUI_MedalUpgrade.m_fAccumExp = 0;

        if (m_UI != null)
            m_UI.InitUI();
        CpUI_MedalUpgrade.ItemUpgrade_Efx();
        CpUI_TrayUserInfo.UpdateUI_UserInfo();
        TooltipUnit.UpdateUI(unit);
    }

    /// <summary>
    /// Sums table cost times count over all six slots, skipping empty slots and serials that find
    /// no medal.
    /// </summary>
    public static int GetUpgradeCost()
    {
        int cost = 0;
        for (int i = 0; i < 6; ++i)
        {
            if (m_aItem[i].Serial == 0)
                continue;
            CItem item = User.GetMedal(m_aItem[i].Serial);
            if (item != null)
                cost += item.m_Tbl.nCost *  m_aItem[i].nCnt;
        }
        return cost;
    }

    public static void ProcSelectItemInInvenItemPopUp(CItem item)
    {
        if (item == null)
            return;
        if (m_UI == null)
            return;

        if (TooltipUnit.m_UnitInfo.data.wMedalLevel >= 200)
        {
            MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_GRADE0013"), KW.Get("STR_OK"), eCmd.CloseMsgBox, eCmd.CloseMsgBox);

            return;
        }

        // A medal with several copies opens the quantity box on the first pick and returns. The
        // repeat pick, with m_bItemSelect set, reserves m_nItemSelectCount, while a single copy
        // always reserves 1.
        if (item.m_Data.nCount > 1)
		{
			if(MedalUpgrade.m_bItemSelect == false)
			{
				MedalUpgrade.m_bItemSelect = true;
				
				CpUI_SelectBox.Show(true, 0, CpUI_SelectBox.SelectType.Medal, item.m_Data.Serial);
				return;
			}
		}
		else
		{	
			m_nItemSelectCount = 1;
		}

		int nRemoveSlot = 0;

    	// Adds to the slot already holding this medal, or else fills the first empty slot.
    	// nRemoveSlot counts the slots passed over, so reaching 5 means all five hold other medals
    	// and nothing was reserved.
    	for (int i = 0; i < 5; ++i)
    	{
			if (m_aItem[i].Serial == item.m_Data.Serial)
			{
				item.m_Data.nCount -= m_nItemSelectCount;
				MedalUpgrade.m_aItem[i].nCnt += m_nItemSelectCount;
				break;
			}
			else if (m_aItem[i].Serial == 0)
			{
				item.m_Data.nCount -= m_nItemSelectCount;
				MedalUpgrade.m_aItem[i].Serial = item.m_Data.Serial;
				MedalUpgrade.m_aItem[i].nCnt = m_nItemSelectCount;

				break;
			}
			nRemoveSlot++;
        }

        if (nRemoveSlot >= 5)
		{
            MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_UNITUPGRADE_WARNING2"), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
            return;
        }	
		
        m_UI.UpdateUI(TooltipUnit.m_UnitInfo);
    }

    public static bool IsInSelectedItems(long serial)
    {
        // Serial 0 marks an empty slot, so it never counts as selected.
        if (serial == 0)
            return false;

        for (int i = 0; i < (int)eIUSlot.CNT; ++i)
        {
            if (m_aItem[i].Serial == serial)
                return true;
        }
        return false;
    }
}

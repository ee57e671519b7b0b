/*
 * Holds the static state for resetting an item's options and drives the confirmation.
 * SetOptionItem picks the item from a tooltip and prices it, and Show records the item and window
 * type and opens or closes the window. ItemResetOp checks that money or a reset ticket is
 * available before opening a two-button box whose confirm sends eCmd.ResetItemOp.
 */
using UnityEngine;

public class CpResetItemOption : MonoBehaviour
{
	private static CpUI_Reset_Item_Option m_CpUI_Reset_Item_Option;
	public static CItem m_ResetOptionItem;
	public static string m_msg = new string(string.Empty.ToCharArray());

    public static int m_nItemResetOptionCost;

    public static long m_ResetTicketSerial;
    public static eResetCostKind m_eResetCostkind;

    public static int m_nTicketIndex;

	public static int m_nOpenKind;

	public static eUIType m_eUIType;//현재 열린 창 타입 


    public static void Show(bool bShow, eUIType eType = eUIType.ResetOption, bool bDestroyImmediately = false,CItem ShowItem = null)
    {
		// A null ShowItem keeps the previously chosen item.
		if(ShowItem != null)
		{
			m_ResetOptionItem = ShowItem;
		}
		if(bShow)
		{
			m_eUIType = eType;
		}
        m_CpUI_Reset_Item_Option = CpUI_Reset_Item_Option.show(bShow);
    }

    public static void SetOptionItem(MonoBehaviour component)
    {
        // Only an exact TooltipItem passes, not a subclass, because the runtime type is compared
        // with !=.
        if (component == null || component.GetType() != typeof(TooltipItem))
        {
            return;
        }

        TooltipItem tooltip = (TooltipItem)component;

        if (TooltipItem.aItem[(int)tooltip.m_eSide] == null || !TooltipItem.aItem[(int)tooltip.m_eSide].IsValid())
        {
            return;
        }

        m_ResetOptionItem = TooltipItem.aItem[(int)tooltip.m_eSide];

        // The cost is derived from the item's grade, upgrade level and state.
        m_nItemResetOptionCost = CItem.CalcResetOptionCost(m_ResetOptionItem.m_Tbl.nGrade, m_ResetOptionItem.m_Data.byUpgrade, m_ResetOptionItem.m_Data.byState);
    }


    // 아이템 초기화
    public static void ItemResetOp(int nState)
    {
        // 비용으로 초기화
        if (nState == 0)
        {
            m_eResetCostkind = eResetCostKind.Money;

            // 게임머니가 충분하지 않음
            if (User.data.nMoney < m_nItemResetOptionCost)
            {
                TooltipItem.SetAppendFormat(ref m_msg, "STR_EQUIPOPTION01", m_nItemResetOptionCost);
                MsgBox.Open(eMsgBoxType.OneButton, m_msg, "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
                return;
            }

            TooltipItem.SetAppendFormat(ref m_msg, "STR_MSG_EQUIPOPTION00", m_nItemResetOptionCost);

        }
        // 초기화 파우더(티켓)으로 초기화 
        else if (nState == 1)
        {
            m_eResetCostkind = eResetCostKind.Ticket;
            // -1 marks "no ticket found"; the loop takes the first ResetOptionTicket among the
            // user's items and records its index and serial.
            m_ResetTicketSerial = -1;

            // 초기화 티켓 아이템을 가지고 있는지 확인 
            for (int i = 0; i < User.Item.Count; ++i)
            {
                if (User.Item[i].m_Tbl == null)
                    continue;

                if (User.Item[i].m_Tbl.itemType == eItemType.ResetOptionTicket)
                {
                    m_nTicketIndex = i; // 아이템 초기화 티켓의 인덱스

                    m_ResetTicketSerial = User.Item[i].m_Data.Serial;
                    m_msg = KW.Get("STR_EQUIPOPTION02");
                    break;
                }
            }

            // 초기화 티켓 아이템이 없음
            if (m_ResetTicketSerial == -1)
            {
                m_msg = KW.Get("STR_EQUIPOPTION03");
                MsgBox.Open(eMsgBoxType.OneButton, m_msg, "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
                return;
            }
        }

        // Any nState other than 0 or 1 skips both branches and reuses whatever m_msg already
        // holds; no box is opened if one is already showing.
        if (!MsgBox.bShow)
        {
            MsgBox.Open(eMsgBoxType.TwoButton, m_msg,
                              "default", eCmd.ResetItemOp, eCmd.CloseMsgBox);
        }
    }
}

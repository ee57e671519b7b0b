/*
 * Handles clicks on the two card slots of the item held in Item: a locked slot leads to an unlock
 * confirmation, and confirming clears that slot's lock flag and saves. All state is static, so
 * Item must be set before any slot is clicked.
 */
using NETWORK;
using NETWORK.Protocol;
public class CardEquip {
    public static CItem Item;
    public static CCard SelectedCard_0;
    public static CCard SelectedCard_1;
    private static CpUI_CardSlot m_Card_0;
    private static CpUI_CardSlot m_Card_1;
    public static void Init()
    {
    }
    public static void UpdateUI()
    {
    }
    public static void ClickCardSlot(int nIdx)
    {
        if (nIdx < 0 || nIdx >= 2)
        {
            return;
        }
        if (Item == null || !Item.IsValid())
        {
            return;
        }
        // 잠겨 있으면 언락
        if (Item.m_Data.bLock[nIdx] != 0)
        {
            ProcUnlockCardSlot(nIdx);
        }
    }
    /// <summary>
    /// Runs in two passes. With no message box open, it only opens the confirmation and stores nIdx
    /// on the left button. When it is called again while the box is shown, it clears bLock[nIdx]
    /// and saves.
    /// </summary>
    public static void ProcUnlockCardSlot(int nIdx)
    {
        if (!MsgBox.bShow)
        {
            CpDebug.Log("test");
            MsgBox.Open(eMsgBoxType.TwoButtonWithImg, KW.Get("STR_MSG_ADDCARDSLOT"), "default", eCmd.CE_UnlockCardSlot, eCmd.CloseMsgBox);
            if (MsgBox.Btn != null)
            {
                MsgBox.Btn[(int)MsgBox.eButton.Left].aCmdValue[0] = nIdx;
            }
            return;
        }

        if (nIdx < 0 || nIdx >= 2)
        {
            return;
        }
        if (Item == null || !Item.IsValid())
        {
            return;
        }
        // 0 means unlocked, which is the same value ClickCardSlot tests for.
        Item.m_Data.bLock[nIdx] = 0;
        UpdateUI();

        DB.Save();
    }
}

/*
 * Shows a draggable list of a random box's rewards, lets the player pick one entry, and sends that
 * pick to the server. Callers set m_CItemData and Serial before Show(true). Show(true) creates or
 * reuses the single instance in m_This, loads the box data from m_CItemData.makeCode, hooks
 * UpdateUI_Slot into the list and redraws the title and rows. SelectGachaSlot records a pick in
 * static state (nNum and one of three reward data fields), and UpdateUI_Slot reads that state to
 * redraw the highlight as the list maps slots to data entries. SelectRequest sends the pick, and
 * Show(false) clears all static state through Release before destroying the object.
 */
using UnityEngine;

public class CpUI_SelectGacha : MonoBehaviour {

    public UIDraggablePanel m_DragablePanel;
    /// <summary>
    /// The box item being opened: Show reads its makeCode, Update_KW its name and SelectRequest its
    /// itemType, so it must be set before Show(true).
    /// </summary>
    public static CItemData m_CItemData = null;
    /// <summary>
    /// Reloaded on every Show(true); its aReward array sets the row count and is indexed by data
    /// index everywhere below.
    /// </summary>
    public static CRandBoxData m_CRandBoxData = null;
    public CpUIList m_CpUIList;

    public UILabel m_ulTitle;
    public UILabel m_ulBtn;

    /// <summary>
    /// Serial and nNum are the two values SelectRequest sends; nNum holds the data index of the
    /// picked reward, not the slot index, and -1 while none is picked.
    /// </summary>
    public static long Serial = 0;
    public static int nNum = -1;

    /// <summary>
    /// At most one of these three holds table data for the picked reward, chosen by reward type;
    /// UpdateUI_Slot draws the highlight only while one of them is non-null.
    /// </summary>
    static CUnitData m_UnitData = null;
    static CItemData m_ItemData = null;
    static CItemData m_CardData = null;

    /// <summary>
    /// SelectGachaSlot walks indices 0 to 29 directly, so this pool must keep 30 slots.
    /// </summary>
    public CpUI_SelectGacha_Slot[] m_aSelectGachaSlot = new CpUI_SelectGacha_Slot[30];

    /// <summary>
    /// The one live window; IsShow tests it against null.
    /// </summary>
    public static CpUI_SelectGacha m_This = null;

    /// <summary>
    /// Returns every static pick and box field to its default, with nNum at -1, so the next open
    /// starts with nothing picked.
    /// </summary>
    public static void Release()
    {
        m_UnitData = null;
        m_ItemData = null;
        m_CardData = null;
        m_CItemData = null;
        m_CRandBoxData = null;
        Serial = 0;
        nNum = -1;
    }

    public static bool IsShow()
    {
        if (m_This == null)
        {
            return false;
        }

        return true;
    }

    public static CpUI_SelectGacha Show(bool bShow)
    {
        if (!bShow)
        {
            if (m_This == null)
            {
                return null;
            }

            Release();

            CpDestroy.Begin(m_This.gameObject, 0f);

            return null;
        }

        // Only the first Show(true) instantiates and parents the prefab; later calls refresh the
        // existing window.
        if (m_This == null)
        {
            GameObject kObjs = ResourceMgr.Instantiate("UI", "Select_Gacha");

            m_This = kObjs.GetComponent<CpUI_SelectGacha>();

            if (m_This == null)
            {
                CpDebug.Log("CpUI_Store 없음 Prefabs/UI/Store");
                return null;
            }

            kObjs.transform.parent = UIMgr.UIClipping.transform;
            kObjs.transform.localPosition = new Vector3(0f, 0f, -70f);
            kObjs.transform.localScale = new Vector3(1f, 1f, 1f);

            UIMgr.AdjustUISize(kObjs);
        }

        // This runs even when the window is already open, so setting a new m_CItemData and calling
        // Show(true) again rebuilds the list for that box.
        m_CRandBoxData = RandBoxTbl.GetData(m_CItemData.makeCode);

        // The row-drawing method is hooked in before the refresh below.
        m_This.m_CpUIList.onUpdateList = m_This.UpdateUI_Slot;

        m_This.Update_KW();
        m_This.Update_UI();

        return m_This;
    }

    /// <summary>
    /// The count includes rewards with a negative nCnt, which UpdateUI_Slot then hides; the list
    /// restarts at its first line and the panel is pulled back inside its bounds.
    /// </summary>
    public void Update_UI()
    {
        m_CpUIList.m_nItemCnt = m_CRandBoxData.aReward.Length;

        m_CpUIList.m_nStartLineIdx = 0;

        m_CpUIList.Reposition();
        m_CpUIList.UpdateListAll();

        m_DragablePanel.RestrictWithinBounds(false);
    }

    public void Update_KW()
    {
        Utility.SetTextWithFont(m_ulTitle, m_CItemData.aName[(int)Main.m_eLanguage], true, true);
        Utility.SetTextWithFont(m_ulBtn, KW.Get("STR_CHOICE"), true, true);
    }

    /// <summary>
    /// nListIdx is the visible slot and nDataIdx the reward entry it shows. For example, slot 2
    /// showing entry 7 is highlighted only when nNum is 7 and a picked reward's data was loaded.
    /// </summary>
    public void UpdateUI_Slot(int nListIdx, int nDataIdx)
    {
        if (nListIdx < 0 || nListIdx >= m_aSelectGachaSlot.Length)
        {
            return;
        }

        // A slot past the end of the rewards is hidden, which covers a partly filled last line.
        if (nDataIdx < 0 || nDataIdx >= m_CRandBoxData.aReward.Length)
        {
            m_aSelectGachaSlot[nListIdx].gameObject.SetActive(false);
            return;
        }

        // A negative count marks a reward that is not offered, so its slot is hidden.
        if (m_CRandBoxData.aReward[nDataIdx].nCnt < 0)
        {
            m_aSelectGachaSlot[nListIdx].gameObject.SetActive(false);
            return;
        }

        // The highlight is recomputed on every redraw, so it follows the data entry rather than
        // the slot as the list scrolls.
        m_aSelectGachaSlot[nListIdx].m_usSelect.gameObject.SetActive(nDataIdx == nNum && (m_UnitData != null || m_ItemData != null || m_CardData != null));

        switch (m_CRandBoxData.aReward[nDataIdx].rewardType)
        {
            case eRewardType.Unit:
                {
                    m_aSelectGachaSlot[nListIdx].m_CpUI_UnitIcon.gameObject.SetActive(true);
                    m_aSelectGachaSlot[nListIdx].m_CpUI_ItemSlot.gameObject.SetActive(false);
                    m_aSelectGachaSlot[nListIdx].m_CpUI_CardSlot.gameObject.SetActive(false);

                    CUnitData kUnitData = UnitTbl.GetData(m_CRandBoxData.aReward[nDataIdx].Code);

                    if (kUnitData == null)
                    {
                        return;
                    }

                    m_aSelectGachaSlot[nListIdx].m_CpUI_UnitIcon.UpdateUI(kUnitData);

                    if (m_aSelectGachaSlot[nListIdx].m_CpUI_UnitIcon.m_Grade != null)
                    {
                        // Grades map to star sprites 01 to 06 from Normal to Legend; any other
                        // grade leaves the sprite name as it was.
                        switch (kUnitData.grade)
                        {
                            case eGrade.Normal:
                                m_aSelectGachaSlot[nListIdx].m_CpUI_UnitIcon.m_Grade.spriteName = "Img_RN_Star_01";
                                break;
                            case eGrade.Magic:
                                m_aSelectGachaSlot[nListIdx].m_CpUI_UnitIcon.m_Grade.spriteName = "Img_RN_Star_02";
                                break;
                            case eGrade.Rare:
                                m_aSelectGachaSlot[nListIdx].m_CpUI_UnitIcon.m_Grade.spriteName = "Img_RN_Star_03";
                                break;
                            case eGrade.Master:
                                m_aSelectGachaSlot[nListIdx].m_CpUI_UnitIcon.m_Grade.spriteName = "Img_RN_Star_04";
                                break;
                            case eGrade.Unique:
                                m_aSelectGachaSlot[nListIdx].m_CpUI_UnitIcon.m_Grade.spriteName = "Img_RN_Star_05";
                                break;
                            case eGrade.Legend:
                                m_aSelectGachaSlot[nListIdx].m_CpUI_UnitIcon.m_Grade.spriteName = "Img_RN_Star_06";
                                break;
                        }

                        m_aSelectGachaSlot[nListIdx].m_CpUI_UnitIcon.m_Grade.gameObject.SetActive(true);
                    }

                    Utility.SetTextWithFont(m_aSelectGachaSlot[nListIdx].m_ulNmae, kUnitData.aName[(int)Main.m_eLanguage], true, true);
                    m_aSelectGachaSlot[nListIdx].m_ulNmae.gameObject.SetActive(true);
                }
                break;

            case eRewardType.Item:
                {
                    m_aSelectGachaSlot[nListIdx].m_CpUI_UnitIcon.gameObject.SetActive(false);
                    m_aSelectGachaSlot[nListIdx].m_CpUI_ItemSlot.gameObject.SetActive(true);
                    m_aSelectGachaSlot[nListIdx].m_CpUI_CardSlot.gameObject.SetActive(false);

                    CItemData kItemData = ItemTbl.GetData(m_CRandBoxData.aReward[nDataIdx].Code);

                    if (kItemData == null)
                    {
                        return;
                    }

                    m_aSelectGachaSlot[nListIdx].m_CpUI_ItemSlot.UpdateData(kItemData);

                    Utility.SetTextWithFont(m_aSelectGachaSlot[nListIdx].m_ulNmae, kItemData.aName[(int)Main.m_eLanguage], true, true);
                    m_aSelectGachaSlot[nListIdx].m_ulNmae.gameObject.SetActive(true);
                }
                break;

            case eRewardType.Card:
                {
                    m_aSelectGachaSlot[nListIdx].m_CpUI_UnitIcon.gameObject.SetActive(false);
                    m_aSelectGachaSlot[nListIdx].m_CpUI_ItemSlot.gameObject.SetActive(false);
                    m_aSelectGachaSlot[nListIdx].m_CpUI_CardSlot.gameObject.SetActive(true);

                    // Card rows hide the name label and show only the card slot.
                    m_aSelectGachaSlot[nListIdx].m_ulNmae.gameObject.SetActive(false);

                    CItemData kItemData = ItemTbl.GetData(m_CRandBoxData.aReward[nDataIdx].Code);

                    if (kItemData == null)
                    {
                        return;
                    }

                    m_aSelectGachaSlot[nListIdx].m_CpUI_CardSlot.UpdateData(kItemData);
                }
                break;
        }
    }

    /// <summary>
    /// nValue is a slot index, not a data index. Tapping a slot that is not highlighted clears the
    /// highlighted one and picks this entry; tapping it again unpicks it. For example, tapping slot
    /// 3 while it shows entry 10 sets nNum to 10, and a second tap sets it back to -1.
    /// </summary>
    public static void SelectGachaSlot(int nValue)
    {
        if (!m_This.m_aSelectGachaSlot[nValue].m_usSelect.gameObject.activeSelf)
        {
            // Only visible slots are checked, and the loop stops at the first highlight found,
            // since at most one is on.
            for (int i = 0; i < 30; i++)
            {
                if (!m_This.m_aSelectGachaSlot[i].gameObject.activeSelf)
                {
                    continue;
                }

                if (m_This.m_aSelectGachaSlot[i].m_usSelect.gameObject.activeSelf)
                {
                    m_UnitData = null;
                    m_ItemData = null;
                    m_CardData = null;

                    m_This.m_aSelectGachaSlot[i].m_usSelect.gameObject.SetActive(false);
                    break;
                }
            }

            // Converts the tapped slot into its data entry, which is the value stored in nNum and
            // sent later.
            int nIndex = m_This.m_CpUIList.GetDataIdx(nValue);

            nNum = nIndex;

            switch (m_CRandBoxData.aReward[nIndex].rewardType)
            {
                case eRewardType.Unit:
                    {
                        m_UnitData = UnitTbl.GetData(m_CRandBoxData.aReward[nIndex].Code);
                        m_ItemData = null;
                        m_CardData = null;
                    }
                    break;
                case eRewardType.Item:
                    {
                        m_UnitData = null;
                        m_ItemData = ItemTbl.GetData(m_CRandBoxData.aReward[nIndex].Code);
                        m_CardData = null;
                    }
                    break;
                case eRewardType.Card:
                    {
                        m_UnitData = null;
                        m_ItemData = null;
                        // Card rewards are also looked up in ItemTbl; only the field that holds
                        // them differs from items.
                        m_CardData = ItemTbl.GetData(m_CRandBoxData.aReward[nIndex].Code);
                    }
                    break;
            }

            // The highlight is turned on even if the lookup returned null, but the next
            // UpdateUI_Slot redraw shows it only while one of the three data fields is set.
            m_This.m_aSelectGachaSlot[nValue].m_usSelect.gameObject.SetActive(true);
        }
        else
        {
            m_UnitData = null;
            m_ItemData = null;
            m_CardData = null;
            nNum = -1;

            m_This.m_aSelectGachaSlot[nValue].m_usSelect.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Picks the request by the box's item type: MagicJewel sends an item-use select-box request on
    /// the user channel, and QuadRuple sends a gift-receive request on the gift channel. Any other
    /// type sends nothing. Serial and nNum are sent as they are, including -1 when nothing is
    /// picked.
    /// </summary>
    public static void SelectRequest()
    {
        if (m_CItemData.itemType == eItemType.MagicJewel)
        {
            NETWORK.Protocol.ITEM_USE_SELECTMBOX_REQ_C_TO_S Protocol = new NETWORK.Protocol.ITEM_USE_SELECTMBOX_REQ_C_TO_S(true);
            Protocol.ItemSerial = Serial;
            Protocol.nNum = nNum;

            NETWORK.Net.Send(NETWORK.LINE.GAME, NETWORK.Protocol.MSGT.USER, NETWORK.Protocol.USER_PROTOCOL.ITEM_USE_SELECTMBOX_REQ, Protocol);
        }

        else if (m_CItemData.itemType == eItemType.QuadRuple)
        {
            NETWORK.Protocol.RECEIVE_GIFT_REQ_C_TO_S Protocol = new NETWORK.Protocol.RECEIVE_GIFT_REQ_C_TO_S(true);
            Protocol.Serial = Serial;
            Protocol.nNum = nNum;

            NETWORK.Net.Send(NETWORK.LINE.GAME, NETWORK.Protocol.MSGT.GIFT, NETWORK.Protocol.USER_GIFT.RECEIVE_ITEM_GIFT_REQ, Protocol);
        }
    }
}

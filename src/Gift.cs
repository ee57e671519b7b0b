/*
 * Handles gifts on the client: it builds gift requests to the game server and applies each server
 * reply to User.GiftList, the gift-note box and message boxes. Send methods check their index
 * against User.FriendList or User.GiftList, and against the store or item table, before sending.
 * Receive methods switch on the result code. Claiming all gifts arrives in batches: each batch
 * removes gifts by serial, and unexpired ones are tallied by reward type into m_ListGiftMsg
 * through Set_GiftMsg. Only the batch with byEnd == 1 refreshes the UI and opens either a warning
 * box or GiftMsgBox.
 */
using UnityEngine;
using System.Collections.Generic;

public class Gift
{
    /// <summary>
    /// Set on a successful send-gift reply to Time.realtimeSinceStartup, truncated to whole seconds
    /// by the cast.
    /// </summary>
    public static long m_tPlayTime;
    /// <summary>
    /// One row of the claimed-gift summary: a reward type and the summed count of all tallied gifts
    /// of that type, built by Set_GiftMsg.
    /// </summary>
    public class CGiftMsg
    {
        public int nType;
        public int nCount;
        public CGiftMsg()
        {
            // eRewardType.CNT marks an entry not yet filled by Copy.
            nType = (int)eRewardType.CNT;
            nCount = 0;
        }
        /// <summary>
        /// Starts a row from the gift's reward type and count. A null gift leaves the row
        /// unchanged.
        /// </summary>
        public void Copy(CGift gift)
        {
            if (gift == null)
                return;

            this.nType = gift.rewardtype;
            this.nCount = gift.nCount;
        }
        /// <summary>
        /// Adds the gift's count without checking its type, so the caller must pass a gift whose
        /// rewardtype equals nType, as Set_GiftMsg does after Get_GiftMsg matches.
        /// </summary>
        public void Update(CGift gift)
        {
            if (gift == null)
                return;

            this.nCount += gift.nCount;
        }
    }
    /// <summary>
    /// Holds at most one row per reward type, because Set_GiftMsg adds a row only when Get_GiftMsg
    /// finds none for that type.
    /// </summary>
    public static List<CGiftMsg> m_ListGiftMsg = new List<CGiftMsg>();

    public static void Init()
    {

    }

    /// <summary>
    /// nFriendIndex indexes User.FriendList directly, and nStoreIndex is both the store-table key
    /// and the index sent to the server.
    /// </summary>
    public static void SendGiftReq(int nFriendIndex, int nStoreIndex)
    {

        // Only a null entry is caught here.
        if (User.FriendList[nFriendIndex] == null)
        {
            CpDebug.Log("Gift::SendGiftReq() - wrong nFriendIndex ");
            return;
        }
        CStoreData store = StoreTbl.GetData(nStoreIndex);

        if (store == null)
        {
            CpDebug.Log("Gift::SendGiftReq - invalid StoreIndex ");
            return;
        }

        NETWORK.Protocol.SEND_GIFT_REQ_C_TO_S recv = new NETWORK.Protocol.SEND_GIFT_REQ_C_TO_S(true);
        recv.szFriendName = User.FriendList[nFriendIndex].data.szFriendName;
        recv.wStoreIdx = (ushort)nStoreIndex;
        // The count sent is the store value truncated toward zero, so an fValue of 2.9 sends 2.
        recv.nCount = (int)store.fValue;
        NETWORK.Net.Send(NETWORK.LINE.GAME, NETWORK.Protocol.MSGT.GIFT, (int)NETWORK.Protocol.MSGT_GIFT.SEND_REQ, (object)recv);
    }

    /// <summary>
    /// On success, each of the recv.nCount entries in recv.data becomes a new CGift appended to
    /// User.GiftList.
    /// </summary>
    public static void RecvSendGiftRes(ref NETWORK.Protocol.SEND_GIFT_RES_S_TO_C recv)
    {
        switch ((NETWORK.Protocol.NET_RESULT)recv.nResult)
        {
            case NETWORK.Protocol.NET_RESULT.RES_SUCCESS:
                {
                    m_tPlayTime = (long)Time.realtimeSinceStartup;
                    for (int i = 0; i < recv.nCount; ++i)
                    {
                        CGift gift = new CGift();

                        gift.Serial = recv.data[i].nSerial;
                        gift.strName = recv.data[i].szName;
                        gift.strSender = recv.data[i].szSender;
                        gift.nCount = recv.data[i].nCount;
                        gift.wIndex = recv.data[i].wIndex;
                        gift.date = recv.data[i].tDate;
                        gift.giftType = (eGiftType)recv.data[i].byGiftType;
                        gift.rewardtype = recv.data[i].nRewardType;
                        gift.tTimeLift = recv.data[i].tTimeLift;
                        gift.strTitle = recv.data[i].szTitle;

                        // An entry from the local player with serial and count both -1 is a
                        // notice, not a gift. It opens a box naming the gift and returns, so later
                        // entries and the UI refresh below are skipped.
                        if (User.data.chName == gift.strSender && gift.Serial == -1 && gift.nCount == -1)
                        {
                            MsgBox.Open(eMsgBoxType.OneButton,
                                       string.Format(KW.Get("STR_MESSAGE_1"), gift.strName, "default"),
                                       "default",
                                       eCmd.CloseMsgBox, eCmd.CloseMsgBox,
                                       "default",
                                       "default",
                                       "default", -1, -1, "default");
                            return;
                        }

                        User.GiftList.Add(gift);
                        // The list is re-sorted after every add, so it stays sorted even if the
                        // loop returns early.
                        User.SortingGift();
                    }

                    if (GiftNote.m_CpUI_GiftNoteBox != null)
                        GiftNote.m_CpUI_GiftNoteBox.UpdateUI();

                    // The center toast appears only in the base scene.
                    if (SceneMgr.CurScene == SceneMgr.State.Base)
                    {
                        string strMessage = KW.Get("STR_MESSAGE_27_3");
                        CenterBox.Open(-1, strMessage, string.Empty, string.Empty);
                    }
                }
                break;
            // A refresh result is accepted with no action.
            case NETWORK.Protocol.NET_RESULT.RES_REFRESH_GIFT:
                break;
            default:
                CpDebug.Log(" Gift::RecvSendGiftRes Result : " + recv.nResult.ToString());
                break;
        }
    }

    /// <summary>
    /// nIdx is a row of the open note box's gift list; GetDataIdx maps it to the index in
    /// User.GiftList. Without an open box, nothing is sent.
    /// </summary>
    public static void SendReceiveGiftReq(int nIdx)
    {
        if (GiftNote.m_CpUI_GiftNoteBox == null)
        {
            CpDebug.Log("Gift::SendReceiveGiftReq() - m_CpUi_Gift is Null ");
            return;
        }

        int nDataIdx = GiftNote.m_CpUI_GiftNoteBox.m_ulGiftList.GetDataIdx(nIdx);

        if (User.GiftList[nDataIdx] == null)
        {
            CpDebug.Log("Gift::SendReceiveGiftReq - wrong GiftIndex ");
            return;
        }

        CItemData item = ItemTbl.GetData(User.GiftList[nDataIdx].wIndex);
        // A QuadRuple item sends no request here. Its serial and item data are handed to
        // CpUI_SelectGacha, and that UI is shown instead.
        if (item != null && item.itemType == eItemType.QuadRuple)
        {
            CpUI_SelectGacha.Serial = User.GiftList[nDataIdx].Serial;
            CpUI_SelectGacha.m_CItemData = item;
            CpUI_SelectGacha.Show(true);
            return;
        }

        // byDummy is 1 only for Dummy_ArenaDaily gifts. The server echoes it back, and
        // RecvReceiveGiftRes uses it to choose how to find the claimed gift.
        byte byDummy = 0;
        eGiftType eType = User.GiftList[nDataIdx].giftType;
        switch (eType)
        {
            case eGiftType.Dummy_ArenaDaily:
                byDummy = 1;
                break;
            default:
                break;
        }

        NETWORK.Protocol.RECEIVE_GIFT_REQ_C_TO_S recv = new NETWORK.Protocol.RECEIVE_GIFT_REQ_C_TO_S(true);
        recv.Serial = User.GiftList[nDataIdx].Serial;
        recv.byDummy = byDummy;
        NETWORK.Net.Send(NETWORK.LINE.GAME, NETWORK.Protocol.MSGT.GIFT, (int)NETWORK.Protocol.MSGT_GIFT.RECEIVE_REQ, (object)recv);
    }

    /// <summary>
    /// Success removes the claimed gift, refreshes the UI and shows what was received. Each
    /// full-inventory result opens its own message.
    /// </summary>
    public static void RecvReceiveGiftRes(ref NETWORK.Protocol.RECEIVE_GIFT_RES_S_TO_C recv)
    {
        switch ((NETWORK.Protocol.NET_RESULT)recv.nResult)
        {
            case NETWORK.Protocol.NET_RESULT.RES_SUCCESS:
                {
                    // If no list entry matches, gift stays this fresh CGift, and its default
                    // wIndex is what gets looked up below.
                    CGift gift = new CGift();
                    bool bIsShowMsg = false;
                    // A normal claim is matched by serial. Only a gift whose reward type is Unit
                    // gets the unit reward box.
                    if (recv.byDummy == 0)
                    {
                        for (int i = 0; i < User.GiftList.Count; ++i)
                        {
                            if (User.GiftList[i].Serial == recv.Serial)
                            {
                                gift = User.GiftList[i];
                                if (gift.rewardtype == (int)eRewardType.Unit)
                                    bIsShowMsg = true;

                                User.GiftList.RemoveAt(i);
                                break;
                            }
                        }
                    }
                    else
                    {
                        // A dummy claim removes the first gift with serial 0 and empties
                        // User.GiftDummyList.
                        for (int i = 0; i < User.GiftList.Count; ++i)
                        {
                            if (User.GiftList[i].Serial == 0)
                            {
                                gift = User.GiftList[i];
                                User.GiftList.RemoveAt(i);
                                break;
                            }
                        }
                        User.GiftDummyList.Clear();
                    }

                    User.SortingGift();
                    if (GiftNote.m_CpUI_GiftNoteBox != null)
                        GiftNote.m_CpUI_GiftNoteBox.UpdateUI();

                    // A claim made through the selection UI closes that UI and skips the reward
                    // box.
                    if (CpUI_SelectGacha.IsShow())
                    {
                        CpUI_SelectGacha.Show(false);
                        CpUI_TrayUserInfo.UpdateUI_UserInfo();
                        return;
                    }
                    // Unit rewards are looked up in UnitTbl and all others in ItemTbl. A missing
                    // row returns before the tray refresh.
                    if (bIsShowMsg)
                    {
                        CUnitData unit = UnitTbl.GetData(gift.wIndex);
                        if (unit == null)
                        {
                            CpDebug.Log("RecvReceiveGiftRes - item Data is Null - call by KM");
                            return;
                        }
                        SoundMgr.PlayUIEffectSound("Shop_Buy");
                        MsgBox.Open(eMsgBoxType.GiftItem, KW.Get("STR_MSG_GIFT_00"), unit.aName[(int)Main.m_eLanguage],
                            eCmd.CloseMsgBox, eCmd.CloseMsgBox, "default", "default", unit.Code, gift.nCount, -1, unit.IconCode, unit.grade);
                    }
                    else
                    {
                        CItemData item = ItemTbl.GetData(gift.wIndex);
                        if (item == null)
                        {
                            CpDebug.Log("RecvReceiveGiftRes - item Data is Null - call by KM");
                            return;
                        }
                        // GiftTicket items are removed without a reward box.
                        if (item.itemType != eItemType.GiftTicket)
                        {
                            SoundMgr.PlayUIEffectSound("Shop_Buy");
                            MsgBox.Open(eMsgBoxType.GiftItem, KW.Get("STR_MSG_GIFT_00"), item.aName[(int)Main.m_eLanguage],
                                eCmd.CloseMsgBox, eCmd.CloseMsgBox, "default", "default", item.code, gift.nCount, -1, item.iconResCode, (eGrade)item.nGrade);
                        }
                    }
                    CpUI_TrayUserInfo.UpdateUI_UserInfo();
                }
                break;
            // A full unit inventory and a full pet inventory share one message.
            case NETWORK.Protocol.NET_RESULT.RES_UNIT_INVEN_NEED_EMPTY_SLOT:
            case NETWORK.Protocol.NET_RESULT.RES_PET_INVEN_NEED_EMPTY_SLOT:
                MsgBox.Open(eMsgBoxType.OneButton,
                    KW.Get("STR_MSG_ERRUNUIT"),
                    "default",
                    eCmd.CloseMsgBox, eCmd.CloseMsgBox,
                    "default",
                    "default",
                    "default", -1, -1, "default");
                break;
            case NETWORK.Protocol.NET_RESULT.RES_ITEM_INVEN_NEED_EMPTY_SLOT:
                MsgBox.Open(eMsgBoxType.OneButton,
                    KW.Get("STR_MSG_ERRUNEQUIP"),
                    "default",
                    eCmd.CloseMsgBox, eCmd.CloseMsgBox,
                    "default",
                    "default",
                    "default", -1, -1, "default");
                break;
            case NETWORK.Protocol.NET_RESULT.RES_CARD_INVEN_NEED_EMPTY_SLOT:
                MsgBox.Open(eMsgBoxType.OneButton,
                    KW.Get("STR_MSG_ERRUCARD"),
                    "default",
                    eCmd.CloseMsgBox, eCmd.CloseMsgBox,
                    "default",
                    "default",
                    "default", -1, -1, "default");
                break;
            case NETWORK.Protocol.NET_RESULT.RES_PIECE_INVEN_NEED_EMPTY_SLOT:
                MsgBox.Open(eMsgBoxType.OneButton,
                    KW.Get("STR_PIECE_03"),
                    "default",
                    eCmd.CloseMsgBox, eCmd.CloseMsgBox,
                    "default",
                    "default",
                    "default", -1, -1, "default");
                break;
            // Ignored with no message.
            case NETWORK.Protocol.NET_RESULT.RES_INVALID_BATTLE_ARENA_REWARD:
                break;
            // An expired gift is dropped locally by serial before the player is told.
            case NETWORK.Protocol.NET_RESULT.RES_GIFT_TIME_OVER:
                for (int i = 0; i < User.GiftList.Count; ++i)
                {
                    if (User.GiftList[i].Serial == recv.Serial)
                    {
                        User.GiftList.RemoveAt(i);
                        break;
                    }
                }
                if (GiftNote.m_CpUI_GiftNoteBox != null)
                    GiftNote.m_CpUI_GiftNoteBox.UpdateUI();
                MsgBox.Open(eMsgBoxType.OneButton,
                    KW.Get("STR_MSG_TIMEGIFT00"),
                    "default",
                    eCmd.CloseMsgBox, eCmd.CloseMsgBox,
                    "default",
                    "default",
                    "default", -1, -1, "default");
                break;
            default:
                CpDebug.Log(" Gift::RecvReceiveGiftRes - Result : " + recv.nResult.ToString());
                break;
        }
    }

    /// <summary>
    /// Shows the connecting indicator with 5.0f and sends an empty claim-all request. The reply
    /// arrives in RecvReceiveAllGiftsRes.
    /// </summary>
    public static void SendReceiveAllGiftsReq(int nIdx)
    {
        Connecting.Show(true, 5.0f);
        NETWORK.Protocol.RECEIVE_ALL_GIFTS_REQ_C_TO_S recv = new NETWORK.Protocol.RECEIVE_ALL_GIFTS_REQ_C_TO_S(true);
        NETWORK.Net.Send(NETWORK.LINE.GAME, NETWORK.Protocol.MSGT.GIFT, (int)NETWORK.Protocol.MSGT_GIFT.RECEIVE_ALL, (object)recv);
    }

    /// <summary>
    /// Linear search by reward type; returns the first match, or null when nothing matches or the
    /// list is null.
    /// </summary>
    public static CGiftMsg Get_GiftMsg(CGift gift)
    {
        if (m_ListGiftMsg == null)
            return null;

        for (int i = 0; i < m_ListGiftMsg.Count; ++i)
        {
            if (m_ListGiftMsg[i].nType == gift.rewardtype)
                return m_ListGiftMsg[i];
        }
        return null;
    }
    /// <summary>
    /// For non-unit gifts of type GMTool, Period or PremiumPeriod, rewardtype is first derived from
    /// the item table, overwriting the gift's field. The gift is then tallied. For example, a
    /// 50-count gem gift added to an existing Gem row of 100 makes the row 150.
    /// </summary>
    public static void Set_GiftMsg(CGift gift)
    {
        if (gift == null)
        {
            CpDebug.Log("[Gift][Set_GiftMsg]:: Gift Is Null - Call by JH");
            return;
        }

        if (gift.rewardtype != (int)eRewardType.Unit)
        {
            if (gift.giftType == eGiftType.GMTool ||
                gift.giftType == eGiftType.Period ||
                gift.giftType == eGiftType.PremiumPeriod)
            {
                CItemData item = ItemTbl.GetData(gift.wIndex);
                // A gift whose item has no row gets no reward type and stays out of the summary.
                if (item == null)
                    return;
                switch (item.itemType)
                {
                    case eItemType.Etc:
                        // Etc items with any other code keep the reward type they already had.
                        if (item.code == "IGold0000")
                            gift.rewardtype = (int)eRewardType.Gold;
                        else if (item.code == "IGem00000")
                            gift.rewardtype = (int)eRewardType.Gem;
                        else if (item.code == "IHCoin000")
                            gift.rewardtype = (int)eRewardType.HeroCoin;
                        break;
                    case eItemType.Card:
                        gift.rewardtype = (int)eRewardType.Card;
                        break;
                    default:
                        gift.rewardtype = (int)eRewardType.Item;
                        break;
                }
            }
        }
        // Only these seven reward types are tallied; gifts of any other type are left out of the
        // summary.
        switch ((eRewardType)gift.rewardtype)
        {
            case eRewardType.Unit:
            case eRewardType.Item:
            case eRewardType.Card:
            case eRewardType.Gold:
            case eRewardType.HeroCoin:
            case eRewardType.Gem:
            case eRewardType.GCoin:
                {
                    CGiftMsg gm = new CGiftMsg();
                    gm = Get_GiftMsg(gift);
                    if (gm == null)
                    {
                        gm = new CGiftMsg();
                        gm.Copy(gift);
                        m_ListGiftMsg.Add(gm);
                    }
                    else
                    {
                        gm.Update(gift);
                    }
                }
                break;
            default:
                break;
        }
    }

    public static void RecvReceiveAllGiftsRes(ref NETWORK.Protocol.RECEIVE_ALL_GIFTS_RES_S_TO_C recv)
    {
        switch ((NETWORK.Protocol.NET_RESULT)recv.nResult)
        {
            case NETWORK.Protocol.NET_RESULT.RES_SUCCESS:
                {
                    // Each batch carries ten serials in recv.aGift. Every gift with a matching
                    // serial is removed. nCount advances only when nothing was removed, because
                    // RemoveAt shifts the next gift into that index. For example, serials [7,7,9]
                    // with aGift[i] = 7 leave [9].
                    for (int i = 0; i < 10; ++i)
                    {
                        int nCount = 0;
                        while (nCount < User.GiftList.Count)
                        {
                            if (User.GiftList[nCount].Serial == recv.aGift[i])
                            {
                                // A tTimeLift of -1 never expires. Otherwise the gift is tallied
                                // only while server time is at most date + tTimeLift: with date
                                // 1000 and tTimeLift 600, time 1600 counts and 1601 does not.
                                // Expired gifts are still removed.
                                if (User.GiftList[nCount].tTimeLift == -1 ||
                                    recv.tCurServerTime <= User.GiftList[nCount].date + User.GiftList[nCount].tTimeLift)
                                {
                                    Gift.Set_GiftMsg(User.GiftList[nCount]);
                                }

                                User.GiftList.RemoveAt(nCount);
                            }
                            else
                                nCount++;
                        }
                    }
                    // Only the final batch refreshes the box and opens a summary.
                    if (recv.byEnd == 1)
                    {
                        if (GiftNote.m_CpUI_GiftNoteBox != null)
                            GiftNote.m_CpUI_GiftNoteBox.UpdateUI();
                        // A warning opens one of four texts whose OK command is GI_GiftMsgBoxOpen.
                        // The return skips the direct GiftMsgBox.Show, which runs only when there
                        // is no warning.
                        switch ((eGiftWarningMsgType)recv.byWarning)
                        {
                            case eGiftWarningMsgType.Item:
                            case eGiftWarningMsgType.ItemCard:
                            case eGiftWarningMsgType.ItemUnitCard:
                            case eGiftWarningMsgType.ItemUnitPiece:
                            case eGiftWarningMsgType.ItemCardPiece:
                            case eGiftWarningMsgType.ItemUnitCardPiece:
                                MsgBox.Open(eMsgBoxType.OneButton,
                                KW.Get("HT_STORE_12_1"),
                                "default",
                                eCmd.GI_GiftMsgBoxOpen, eCmd.CloseMsgBox,
                                "default",
                                "default",
                                "default", -1, -1, "default");
                                return;
                            case eGiftWarningMsgType.Unit:
                            case eGiftWarningMsgType.UnitCard:
                            case eGiftWarningMsgType.UnitPiece:
                            case eGiftWarningMsgType.UnitCardPiece:
                                MsgBox.Open(eMsgBoxType.OneButton,
                                KW.Get("HT_STORE_12_3"),
                                "default",
                                eCmd.GI_GiftMsgBoxOpen, eCmd.CloseMsgBox,
                                "default",
                                "default",
                                "default", -1, -1, "default");
                                return;
                            case eGiftWarningMsgType.Card:
                            case eGiftWarningMsgType.CardPiece:
                                MsgBox.Open(eMsgBoxType.OneButton,
                                KW.Get("HT_STORE_12_2"),
                                "default",
                                eCmd.GI_GiftMsgBoxOpen, eCmd.CloseMsgBox,
                                "default",
                                "default",
                                "default", -1, -1, "default");
                                return;
                            case eGiftWarningMsgType.Piece:
                                MsgBox.Open(eMsgBoxType.OneButton,
                                KW.Get("STR_PIECE_03"),
                                "default",
                                eCmd.GI_GiftMsgBoxOpen, eCmd.CloseMsgBox,
                                "default",
                                "default",
                                "default", -1, -1, "default");
                                return;
                            default:
                                break;
                        }
                        GiftMsgBox.Show(true, 0);

                    }
                }
                break;
            case NETWORK.Protocol.NET_RESULT.RES_ITEM_INVEN_NEED_EMPTY_SLOT:
                MsgBox.Open(eMsgBoxType.OneButton,
                    KW.Get("STR_MESSAGE_27_11"),
                    "default",
                    eCmd.CloseMsgBox, eCmd.CloseMsgBox,
                    "default",
                    "default",
                    "default", -1, -1, "default");
                break;
            default:
                CpDebug.Log(" Gift::RecvReceiveAllGiftsRes - Result : " + recv.nResult.ToString());
                break;
        }
    }

    /// <summary>
    /// Appends one gift pushed by the server, without sorting or a UI refresh. Its rewardtype is
    /// not copied from the packet. The serial is logged before the result is checked.
    /// </summary>
    public static void AddGiftRes(ref NETWORK.Protocol.ADD_GIFT_RES_S_TO_C recv)
    {
        CpDebug.Log(" Gift::AddGiftRes - nSerial : " + recv.GiftData.nSerial.ToString());
        switch ((NETWORK.Protocol.NET_RESULT)recv.nResult)
        {
            case NETWORK.Protocol.NET_RESULT.RES_SUCCESS:
                {
                    CGift gift = new CGift();
                    gift.Serial = recv.GiftData.nSerial;
                    gift.strName = recv.GiftData.szName;
                    gift.strSender = recv.GiftData.szSender;
                    gift.nCount = recv.GiftData.nCount;
                    gift.wIndex = recv.GiftData.wIndex;
                    gift.date = recv.GiftData.tDate;
                    gift.giftType = (eGiftType)recv.GiftData.byGiftType;
                    gift.tTimeLift = recv.GiftData.tTimeLift;
                    User.GiftList.Add(gift);
                }
                break;
            default:
                CpDebug.Log(" Gift::AddGiftRes - Result : " + recv.nResult.ToString());
                break;
        }
    }

    /// <summary>
    /// Drops gifts whose date + tTimeLift is strictly below User.m_tCurServerTime, the same
    /// boundary as the claim-all check. --i makes the loop revisit the index the next gift shifted
    /// into.
    /// </summary>
    public static void GiftTimeCheckRemove()
    {
        for (int i = 0; i < User.GiftList.Count; ++i)
        {
            if (User.GiftList[i].tTimeLift == -1)
                continue;

            if (User.m_tCurServerTime > User.GiftList[i].date + User.GiftList[i].tTimeLift)
            {
                User.GiftList.RemoveAt(i);
                --i;
            }
        }
    }

    /// <summary>
    /// UpdateUI runs right after sending, so it shows the current list, not the server's reply.
    /// </summary>
    public static void SendRefreshGiftRequest()
    {
        Connecting.Show(true, 1.0f);
        NETWORK.Protocol.REFRESH_GIFT_REQ_C_TO_S recv = new NETWORK.Protocol.REFRESH_GIFT_REQ_C_TO_S(true);
        NETWORK.Net.Send(NETWORK.LINE.GAME, NETWORK.Protocol.MSGT.GIFT, (int)NETWORK.Protocol.MSGT_GIFT.REFRESH_REQ, (object)recv);

        if (GiftNote.m_CpUI_GiftNoteBox != null)
            GiftNote.m_CpUI_GiftNoteBox.UpdateUI();
    }
}

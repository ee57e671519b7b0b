/*
 * Holds the static state behind the profile screen: name, level, exp, arena class, comment, guild,
 * six party slots and a leader unit, filled from one of three sources. Show fills them from the
 * player's own data or from the arena opponent. For Friend it sets only the chain flag and shows
 * whatever RecvVisitUserRes stored before it opened the screen as Friend. Comment editing and note
 * sending are two-step: the first call opens an input box, and a second call while the box is
 * shown sends the packet. A leader change goes from ClickLeaderUnitButton to the unit popup, then
 * ProcClickInvenUnitPopUpSlot sends the request and shows a connecting indicator until
 * RecvUpdateLeaderUnitRes. Init must run before any of this, because the slot array starts with
 * null entries.
 */
using UnityEngine;

public class UserProfile
{
    /// <summary>
    /// Show casts its nState argument to this type; CNT is the number of states and is handled by
    /// the default branch, which shows nothing.
    /// </summary>
    public enum eType : int
    {
        User = 0,
        Friend,
        BattleArena,

        CNT
    }

    /// <summary>
    /// Records which source filled the fields; ClickLeaderUnitButton opens the leader popup only
    /// for User.
    /// </summary>
    public static eType m_Type = eType.User;
    public static CpUI_UserProfile m_CpUI_UserProfile = null;

    //
    public static string m_strUserName = string.Empty;
    public static byte m_byUserLv = 0;
    public static int m_nUserExp = 0;
    public static eBA_Class m_eUserClass = eBA_Class.GRADE_BRONZE_3;
    public static string m_strUserComment = string.Empty;
    /// <summary>
    /// Index, 0 to 5, of the slot whose unit the tooltip shows after an icon click.
    /// </summary>
    public static int m_nCurSelectIdx = 0;
    /// <summary>
    /// Index, 0 to 5, of the party leader's slot, used as a fallback when no separate leader unit
    /// is set.
    /// </summary>
    public static int m_nLeaderIdx = 0;

    public static string m_strGuildName = string.Empty;

    // 리더유닛 변경
    public static CpUI_InvenUnitPopUp m_CpUI_InvenUnitPopUp = null;
    /// <summary>
    /// A value of 0 means no leader unit is chosen, so Show and RecvVisitUserRes fall back to the
    /// party leader slot. Hiding the profile resets it to 0.
    /// </summary>
    public static long m_nLeaderUnitSerial = 0;

    /// <summary>
    /// Six slots indexed by party position; the loops use either 6 or MAX_PARTY_MEMBER as their
    /// bound.
    /// </summary>
    public static CUnitInfo[] m_aUnitInfo = new CUnitInfo[6];
    public static CUnitInfo m_LeaderUnitInfo = null;


    /// <summary>
    /// True only while the player's own profile is shown.
    /// </summary>
    public static bool m_bApplyChain = false;

    /// <summary>
    /// Creates the slot objects and the leader object that Show and RecvVisitUserRes later reset
    /// with Init and fill with Copy, so it must run first.
    /// </summary>
    public static void Init()
    {
        for (int i = 0; i < 6; i++)
        {
            m_aUnitInfo[i] = new CUnitInfo();
        }

        m_LeaderUnitInfo = new CUnitInfo();
    }

    public static void Show(bool bShow, int nState = 0, bool bDestroyImmediately = false)
    {
        // Hiding drops the UI reference, hides the unit tooltip and the panel, and clears the
        // guild name and leader serial.
        if (!bShow)
        {
            m_CpUI_UserProfile = null;
            TooltipUnit.Show(false);

            CpUI_UserProfile.Show(false, nState, bDestroyImmediately);
            
            m_strGuildName = string.Empty;
            m_nLeaderUnitSerial = 0;

            return;
        }
        
        m_Type = (eType)nState;
		
        switch (m_Type)
        {
            case eType.User:
                m_bApplyChain = true;

                m_byUserLv = User.data.byLevel;
                m_strUserName = User.data.chName;
                m_nUserExp = User.data.nExp;
                m_eUserClass = BattleArena.GetArenaClass(User.BattleArenaData.nRanking);
                m_nLeaderIdx = 0;
                m_nCurSelectIdx = 0;

                m_strGuildName = User.data.m_szGuildName;

                // An empty comment is replaced with a localized placeholder text for display.
                if (User.data.chComment == string.Empty)
                    m_strUserComment = KW.Get("STR_COMMENT_17_1");
                else
                    m_strUserComment = User.data.chComment;

                // Every slot is reset first, so a slot that is empty in the current party does not
                // keep a unit from an earlier profile.
                foreach (CUnitInfo unit in m_aUnitInfo)
                {
                    unit.Init();
                }

                CPartyInfo.CParty party = User.aParty[(int)eParty.Normal].CurParty;
                for (int i = 0; i < (int)eMaxCnt.MAX_PARTY_MEMBER; ++i)
                {
                    // Empty or invalid party members are skipped and leave their slot in its reset
                    // state.
                    if (party == null || party[i].unit == null || party[i].unit.IsValid() == false)
                    {
                        continue;
                    }

                    m_aUnitInfo[i].Copy(party[i].unit);
                }

                m_nLeaderIdx = 0;
                CUnitInfo LeaderUnitInfo = User.GetCurPartyLeader(eParty.Normal);
                // m_nLeaderIdx ends at the leader's slot, or at 6 when no slot matches. 6 is past
                // the array, so it is then reset to the first slot.
                foreach (CUnitInfo tempUnit in m_aUnitInfo)
                {
                    if (LeaderUnitInfo != null && LeaderUnitInfo.IsValid() == true
                         && tempUnit != null && tempUnit.IsValid() == true && tempUnit.data.Serial == LeaderUnitInfo.data.Serial)
                        break;

                    m_nLeaderIdx++;
                }
                if (m_nLeaderIdx >= m_aUnitInfo.Length)
                    m_nLeaderIdx = 0;

                // 리더유닛 변경
                m_LeaderUnitInfo.Init();
                m_nLeaderUnitSerial = User.data.m_nLeaderUnitSerial;
                // A stored serial of 0 means the player chose no leader unit, so the party
                // leader's slot supplies both the serial and the shown unit.
                if (m_nLeaderUnitSerial == 0)
                {
                    m_nLeaderUnitSerial = m_aUnitInfo[m_nLeaderIdx].data.Serial;
                    m_LeaderUnitInfo.Copy(m_aUnitInfo[m_nLeaderIdx]);
                }
                else
                {
                    m_LeaderUnitInfo.Copy(User.GetUnit(User.data.m_nLeaderUnitSerial));
                }

                break;
            // Friend only clears the chain flag; the shown data was stored by RecvVisitUserRes
            // before it opened the screen.
            case eType.Friend:
                m_bApplyChain = false;
                break;
            case eType.BattleArena:
                m_bApplyChain = false;

                m_byUserLv = (byte)BattleArena.m_BAUserInfo.nLv;
                m_strUserName = BattleArena.m_BAUserInfo.strName;

                int iExp = BattleArena.m_BAUserInfo.nExp;
                // A missing or non-positive exp is replaced by the total exp needed for the
                // opponent's level.
                if (iExp <= 0) { iExp = UserExpTbl.GetData(BattleArena.m_BAUserInfo.nLv).nNeedTotalExp; }
                m_nUserExp = iExp;

                m_eUserClass = BattleArena.GetArenaClass(BattleArena.m_BAUserInfo.nRank);

                m_nLeaderIdx = 0;

                m_strUserComment = BattleArena.m_BAUserInfo.strComment;

                m_strGuildName = BattleArena.m_BAUserInfo.strGuildName;

                m_nCurSelectIdx = 0;
                // All six arena slots are copied, including empty ones.
                for (int i = 0; i < 6; ++i)
                {
                    m_aUnitInfo[i].Init();
                    m_aUnitInfo[i].Copy(BattleArena.m_BAUserInfo.CurParty[i].unit);
                }

                m_nLeaderIdx = BattleArena.m_BAUserInfo.LeaderIdx;
                m_nCurSelectIdx = m_nLeaderIdx;

                // 리더유닛 변경
                m_LeaderUnitInfo.Init();
                // A leader serial of 0 on the opponent falls back to the unit in the arena party's
                // leader slot.
                if (BattleArena.m_BAUserInfo.m_BAUserLeaderUnit.data.Serial == 0)
                {
                    m_nLeaderUnitSerial = BattleArena.m_BAUserInfo.CurParty[m_nLeaderIdx].unit.data.Serial;
                    m_LeaderUnitInfo.Copy(BattleArena.m_BAUserInfo.CurParty[m_nLeaderIdx].unit);
                }
                else
                {
                    m_nLeaderUnitSerial = BattleArena.m_BAUserInfo.m_BAUserLeaderUnit.data.Serial;
                    m_LeaderUnitInfo.Copy(BattleArena.m_BAUserInfo.m_BAUserLeaderUnit);
                }

                break;
            default:
                return;
        }

        // The tooltip opens on the leader unit before the panel is shown.
        TooltipUnit.Show(true, m_LeaderUnitInfo, TooltipUnit.eState.UserProfile);

        m_CpUI_UserProfile = CpUI_UserProfile.Show(bShow, nState);
    }

    /// <summary>
    /// Shows the tooltip for the clicked party slot. It does nothing without an open panel, for an
    /// index outside 0 to 5, for an empty slot, or when there is no valid leader.
    /// </summary>
    public static void ClickUnitIcon(int nValue/* 0 ~ 5 */)
    {
        if (m_CpUI_UserProfile == null)
        {
            return;
        }

        if (nValue < 0 || nValue >= (int)eMaxCnt.MAX_PARTY_MEMBER)
        {
            return;
        }

        if (m_aUnitInfo[nValue] == null || m_aUnitInfo[nValue].IsValid() == false ||
            m_LeaderUnitInfo == null || m_LeaderUnitInfo.IsValid() == false)
        {
            return;
        }

        // 리더유닛을 가리고 있고 현재 리더를 선택하려고하면 리턴
        if (TooltipUnit.m_UnitInfo != m_LeaderUnitInfo && nValue == m_nCurSelectIdx)
        {
            return;
        }

        CpDebug.Log("ClickUnitIcon");

        m_nCurSelectIdx = nValue;
        TooltipUnit.Show(true, m_aUnitInfo[m_nCurSelectIdx], TooltipUnit.eState.UserProfile);

        m_CpUI_UserProfile.m_SelectUnit.SetActive(true);
        m_CpUI_UserProfile.UpdateUI_SelectUnit();
    }

    /// <summary>
    /// The first call, with no message box open, opens a 30-character input prefilled with the
    /// current comment, and its confirm command leads back here. The later call, with the box
    /// shown, checks the text against the slang table and sends it.
    /// </summary>
    public static void ProcEditComment()
    {
        if (MsgBox.bShow == false)
        {
            MsgBox.Open(eMsgBoxType.Input, KW.Get("HT_MESSAGE_8_1"), "default", eCmd.UP_EditComment, eCmd.CloseMsgBox);
            MsgBox.Input.maxChars = 30;

            MsgBox.Input.defaultText = m_strUserComment;
            return;
        }
        // Checks table entries 1 up to nCount minus 1, each a case-insensitive pattern in the
        // current language. Any match returns without sending and without a message.
        for (int tab = 1; tab < SlangTbl.nCount; tab++)
        {
            if (System.Text.RegularExpressions.Regex.IsMatch(MsgBox.Input.label.text, SlangTbl.GetData((ushort)tab).strWord[(int)Main.m_eLanguage], System.Text.RegularExpressions.RegexOptions.IgnoreCase))
            {
                return;
            }
        }
        NETWORK.Protocol.UPDATE_COMMENT_REQ_C_TO_S packet = new NETWORK.Protocol.UPDATE_COMMENT_REQ_C_TO_S(true);
        packet.szComment = MsgBox.Input.label.text;

        NETWORK.Net.Send(
            NETWORK.LINE.GAME,
            NETWORK.Protocol.MSGT.USER,
            (byte)NETWORK.Protocol.USERMSG.UPDATE_COMMENT_REQ,
            packet);
    }
    /// <summary>
    /// On success, the comment the server returns is stored for the player and, if the panel is
    /// open, shown. A failure leaves everything unchanged.
    /// </summary>
    public static void RecvUpdateComment(ref NETWORK.Protocol.UPDATE_COMMENT_RES_S_TO_C recv)
    {
        switch ((NETWORK.Protocol.NET_RESULT)recv.nResult)
        {
            case NETWORK.Protocol.NET_RESULT.RES_SUCCESS:
                User.data.chComment = recv.szComment;
                m_strUserComment = User.data.chComment;

                if (m_CpUI_UserProfile != null)
                {
                    Utility.SetTextWithFont(m_CpUI_UserProfile.m_UserComment, m_strUserComment, true, true);
                }
                break;
            case NETWORK.Protocol.NET_RESULT.RES_FAILED:
                break;
        }
    }

    /// <summary>
    /// Uses the same two steps as ProcEditComment. The note is addressed to m_strUserName, the name
    /// of the profile currently shown.
    /// </summary>
    public static void ProcSendNote()
    {
        if (MsgBox.bShow == false)
        {
            MsgBox.Open(eMsgBoxType.Input, KW.Get("HT_MESSAGE_8_1"), "default", eCmd.UP_SendNote, eCmd.CloseMsgBox);
            MsgBox.Input.maxChars = 30;
            return;
        }

        NETWORK.Protocol.INSERT_NOTE_REQ_C_TO_S packet = new NETWORK.Protocol.INSERT_NOTE_REQ_C_TO_S(true);
        packet.szFriendName = m_strUserName;
        packet.szMsg = MsgBox.Input.label.text;
        packet.byType = (byte)eNoteType.Normal;

        NETWORK.Net.Send(
            NETWORK.LINE.GAME,
            NETWORK.Protocol.MSGT.NOTE,
            (byte)NETWORK.Protocol.NOTEMSG.INSERT_NOTE_REQ,
            packet);
    }

    public static void RecvVisitUserRes(ref NETWORK.Protocol.VISIT_USER_RES_S_TO_C recv)
    {
        switch ((NETWORK.Protocol.NET_RESULT)recv.nResult)
        {
            case NETWORK.Protocol.NET_RESULT.RES_SUCCESS:
                CpDebug.Log("RecvVisitUserRes");

                m_strUserName = recv.szUserName;
                m_byUserLv = (byte)recv.nLevel;
                m_nUserExp = recv.nExp;
                // A ranking of 0 or less means the user has no arena rank, so the class is taken
                // directly from the packet.
                if (recv.nRanking <= 0) { m_eUserClass = (eBA_Class)recv.Arena_Class; }
                else { m_eUserClass = BattleArena.GetArenaClass(recv.nRanking); }
                if (recv.szComment == string.Empty)
                    m_strUserComment = KW.Get("STR_COMMENT_17_1");
                else
                    m_strUserComment = recv.szComment;

                m_nLeaderIdx = recv.PartyLeaderUnitIndex;
                m_nCurSelectIdx = m_nLeaderIdx;

                // All slots are cleared first; the loop below then fills only the slots whose unit
                // index is non-zero.
                for (int i = 0; i < (int)eMaxCnt.MAX_PARTY_MEMBER; i++)
                {
                    m_aUnitInfo[i].Init();
                }

                for (int i = 0; i < (int)eMaxCnt.MAX_PARTY_MEMBER; i++)
                {
                    if (recv.UnitData[i].wIdx == 0)
                    {
                        continue;
                    }

                    // Skill levels are copied slot by slot onto the unit data before the equipment
                    // and unit data are applied.
                    for (int j = 0; j < (int)eSkillSlot.MAX; j++)
                    {
                        m_aUnitInfo[i].data.aSkillLevel[j] = recv.UnitData[i].aSkillLevel[j];
                    }

                    m_aUnitInfo[i].UpdateEquipData(new NETWORK.Protocol.UNIT_ITEM_DATA(recv.UnitItemData[i]));

                    m_aUnitInfo[i].UpdateData(new NETWORK.Protocol.UNIT_DATA(recv.UnitData[i]), false);
                }

                // 리더유닛 변경 - 추가수정
                m_LeaderUnitInfo.Init();
                for (int i = 0; i < (int)eSkillSlot.MAX; i++)
                {
                    m_LeaderUnitInfo.data.aSkillLevel[i] = recv.LeaderUnitData.aSkillLevel[i];
                }
                m_nLeaderUnitSerial = recv.LeaderUnitData.Serial;

                // A leader serial of 0 falls back to the party leader's slot, as in Show.
                if (m_nLeaderUnitSerial == 0)
                {
                    m_nLeaderUnitSerial = m_aUnitInfo[m_nLeaderIdx].data.Serial;
                    m_LeaderUnitInfo.Copy(m_aUnitInfo[m_nLeaderIdx]);
                }
                else
                {
                    m_LeaderUnitInfo.UpdateEquipData(new NETWORK.Protocol.UNIT_ITEM_DATA(recv.LeaderUnitItemData));
                    m_LeaderUnitInfo.UpdateData(new NETWORK.Protocol.UNIT_DATA(recv.LeaderUnitData), false);
                }

                m_strGuildName = recv.szGuildName;

                // The profile is opened as Friend, whose Show branch keeps the values stored
                // above.
                UIMgr.Show(eUI.UserProfile, (int)eType.Friend);
                break;
            case NETWORK.Protocol.NET_RESULT.RES_FAILED:
                MsgBox.Open(eMsgBoxType.Dev, " (RecvVisitUserRes)", "[BUG]", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
                break;
        }
    }
    /// <summary>
    /// Shows the item in equipment slot nIdx of whichever unit the tooltip currently displays, a
    /// party slot unit or the leader. If that slot is empty or the tooltip shows another unit, both
    /// item tooltips close.
    /// </summary>
    public static void ProcClickToolTipUnitEquipSlot(int nIdx)
    {
        if (nIdx < 0 || nIdx >= Def.UNIT_EQUIP_SLOT_CNT)
        {
            return;
        }

        if (m_nCurSelectIdx < 0 || m_nCurSelectIdx >= (int)eMaxCnt.MAX_PARTY_MEMBER)
        {
            return;
        }

        if (m_aUnitInfo[m_nCurSelectIdx] == null || m_aUnitInfo[m_nCurSelectIdx].IsValid() == false ||
            m_LeaderUnitInfo == null || m_LeaderUnitInfo.IsValid() == false)
        {
            return;
        }

        // 리더유닛 클릭
        if (TooltipUnit.m_UnitInfo == m_aUnitInfo[m_nCurSelectIdx] && m_aUnitInfo[m_nCurSelectIdx].equip[nIdx].IsValid())
        {
            TooltipItem.Show(m_aUnitInfo[m_nCurSelectIdx].equip[nIdx], TooltipItem.eUIState.UserProfile, eTTSide.Right);
        }
        else if (TooltipUnit.m_UnitInfo == m_LeaderUnitInfo && m_LeaderUnitInfo.equip[nIdx].IsValid())
        {
            TooltipItem.Show(m_LeaderUnitInfo.equip[nIdx], TooltipItem.eUIState.UserProfile, eTTSide.Right);
        }
        else
        {
            TooltipItem.Close(eTTSide.Left);
            TooltipItem.Close(eTTSide.Right);
        }
    }

    // 리더유닛 팦업창!
    public static void OpenInvenUnitPopUp()
    {
        m_CpUI_InvenUnitPopUp = CpUI_InvenUnitPopUp.Show(true, CpUI_InvenUnitPopUp.eUIState.LeaderUnitSelect);
    }
    public static void CloseInvenUnitPopUp()
    {
        m_CpUI_InvenUnitPopUp = CpUI_InvenUnitPopUp.Show(false, CpUI_InvenUnitPopUp.eUIState.Default);
    }

    /// <summary>
    /// Maps the clicked row of the scroll list to an index in the popup's inventory and sends that
    /// unit as the new leader. The tooltip switches to the unit before the server replies. The
    /// popup closes and the connecting indicator stays until RecvUpdateLeaderUnitRes.
    /// </summary>
    public static void ProcClickInvenUnitPopUpSlot(int nUIIdx)
    {
        if (m_CpUI_InvenUnitPopUp == null || m_CpUI_UserProfile == null)
        {
            return;
        }

        // The row index differs from the data index once the list is scrolled, so the list does
        // the mapping.
        int nDataIdx = m_CpUI_InvenUnitPopUp.m_CpUIList.GetDataIdx(nUIIdx);
        if (nDataIdx < 0 || nDataIdx >= CpUI_InvenUnitPopUp.m_aInven.Count)
        {
            return;
        }

        if (CpUI_InvenUnitPopUp.m_aInven[nDataIdx].IsValid() == false)
        {
            return;
        }

        NETWORK.Protocol.LEADER_UNIT_UPDATE_REQ_C_TO_S packet = new NETWORK.Protocol.LEADER_UNIT_UPDATE_REQ_C_TO_S(true);
        packet.nLeaderUnitSerial = CpUI_InvenUnitPopUp.m_aInven[nDataIdx].data.Serial;

        NETWORK.Net.Send(
            NETWORK.LINE.GAME,
            NETWORK.Protocol.MSGT.USER,
            (byte)NETWORK.Protocol.USERMSG.LEADER_UNIT_UPDATE_REQ,
            packet);

        CUnitInfo OwnUnitInfo = User.GetUnit(CpUI_InvenUnitPopUp.m_aInven[nDataIdx].data.Serial);
        TooltipUnit.Show(true, OwnUnitInfo, TooltipUnit.eState.UserProfile);

        m_CpUI_InvenUnitPopUp = CpUI_InvenUnitPopUp.Show(false, CpUI_InvenUnitPopUp.eUIState.Default);
        Connecting.Show(true);
    }

    /// <summary>
    /// Shows the leader in the tooltip and hides the slot selection marker. The leader popup opens
    /// only on the player's own profile.
    /// </summary>
    public static void ClickLeaderUnitButton()
    {
        if (m_LeaderUnitInfo != null)
        {
            TooltipUnit.Show(true, m_LeaderUnitInfo, TooltipUnit.eState.UserProfile);
        }

        if (m_Type == eType.User)
        {
            OpenInvenUnitPopUp();
        }

        m_CpUI_UserProfile.m_SelectUnit.SetActive(false);
    }

    public static void RecvUpdateLeaderUnitRes(ref NETWORK.Protocol.LEADER_UNIT_UPDATE_RES_S_TO_C recv)
    {
        // The connecting indicator shown when the request was sent is hidden whatever the result.
        Connecting.Show(false);

        switch ((NETWORK.Protocol.NET_RESULT)recv.nResult)
        {
            case NETWORK.Protocol.NET_RESULT.RES_SUCCESS:
                // 리더유닛 변경
                User.data.m_nLeaderUnitSerial = recv.nLeaderUnitSerial;

                CUnitInfo OwnUnitInfo = User.GetUnit(User.data.m_nLeaderUnitSerial);

                m_LeaderUnitInfo.Copy(OwnUnitInfo);

                m_nLeaderUnitSerial = User.data.m_nLeaderUnitSerial;
                break;

            case NETWORK.Protocol.NET_RESULT.RES_FAILED:

                MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_error_LeaderHero"), "LeaderHero", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
                break;
        }
    }

    /// <summary>
    /// Closes the medal upgrade view and the item popup together.
    /// </summary>
    public static void ProcCloseInvenItemPopUp()
    {
        MedalUpgrade.Show(false);

        CpUI_InvenItemPopUp.Close();

        return;
    }
}

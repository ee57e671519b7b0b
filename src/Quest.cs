/*
 * Drives the client side of quests as static helpers over User.QuestInfo, an array of quest lists
 * indexed by eQuestType. Server replies (RecvQuestUpdateRes, RecvQuestRewardRes,
 * RecvQuestUpdateChapterRes) rewrite quest data in place and record pending quests in
 * m_StartQuest, m_CompleteQuest and m_LobbyQuest. The ment functions then walk that quest's table
 * lines one at a time, with m_eMentType and m_nStep shared between ProcQuestMentStart, which
 * starts a sequence, and ProcQuestMent, which advances it. A reward claim goes from
 * SendQuestRewardReq to the server, the reply fills RewardSys, and ProcPopupClose or
 * ProcStoryQuestEnd later runs the command RewardSys holds. UI rows become slot indices through
 * the open CpUI_Quest instance, both for rewards and for navigation.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using NETWORK.Protocol;
using NETWORK;

public class Quest
{
    /// <summary>
    /// Holds whatever the last CpUI_Quest.Show call returned. SendQuestRewardReq and ProcNavigating
    /// stop early while it is null and read its row lists to map a UI row to a slot index.
    /// </summary>
    static CpUI_Quest m_CpUI_Quest = null;

    /// <summary>
    /// Quest whose completion ment is pending. It is set by RecvQuestUpdateRes when a quest reaches
    /// Reward and is cleared by InitQuestInfo, ProcPopupClose, the end of a Complete ment, or a
    /// failed CanGetReward check.
    /// </summary>
    public static CQuest m_CompleteQuest;
    /// <summary>
    /// Pending quest for the Start ment. RecvQuestRewardRes sets it to the newly inserted quest in
    /// its byType 10 branch, and InitQuestInfo or the end of a Start ment clears it.
    /// </summary>
    public static CQuest m_StartQuest;
    /// <summary>
    /// Pending quest for the Lobby ment, set together with m_StartQuest in RecvQuestRewardRes.
    /// InitQuestInfo leaves it alone; only the end of a Lobby ment clears it.
    /// </summary>
    public static CQuest m_LobbyQuest;
    /// <summary>
    /// Records which quest the current or last Start ment sequence was begun for.
    /// ProcQuestMentStart compares it with m_StartQuest so the same sequence is not restarted, and
    /// ProcQuestMent reads it to find the lines to show.
    /// </summary>
    public static CQuest m_CurStartMentQuest;
    public static CQuest m_CurCompleteMentQuest;
    public static CQuest m_CurLobbyMentQuest;

    /// <summary>
    /// Computed each time it is read, by scanning every list from index 0 up to eQuestType.CNT; it
    /// is true as soon as any quest has state Reward, and false when all lists are empty.
    /// </summary>
    public static bool       m_bAlarm
    {
        get
        {
            for (int i = 0; i < (int)eQuestType.CNT; ++i)
            {
                foreach (CQuest qd in User.QuestInfo[i])
                {
                    if (qd.m_Data.byState == (int)eQuestState.Reward)
                        return true;
                }
            }
            return false;
        }
    }



    //  << Show
    public static void Show(bool bShow, int nState=(int)CpUI_Quest.eUIState.Daily, bool bDestroyImmediately=false)
    {
        // Hiding also goes through here, so m_CpUI_Quest always takes the value that
        // CpUI_Quest.Show returns for the request.
        m_CpUI_Quest = CpUI_Quest.Show(bShow, nState, bDestroyImmediately);
    }
    //  >> 

    public static void      ProcClickTab(int nIdx)
    {
        // Tab clicks are ignored while the quest window is closed, so this never opens it.
        if (!CpUI_Quest.IsShow())
            return;

        switch (CpUI_Quest.m_UIState)
        {
            // In the event states, tab 0 and tab 1 switch to Event_0 and Event_1 only when that
            // state is not already showing, which avoids a rebuild when the current tab is clicked
            // again; tab 2 does nothing.
            case CpUI_Quest.eUIState.Event_0:
            case CpUI_Quest.eUIState.Event_1:
            case CpUI_Quest.eUIState.Event_2:
                switch (nIdx)
                {
                    case 0:     if (CpUI_Quest.m_UIState != CpUI_Quest.eUIState.Event_0)   m_CpUI_Quest = CpUI_Quest.Show(true, (int)CpUI_Quest.eUIState.Event_0, false);     break;
                    case 1:     if (CpUI_Quest.m_UIState != CpUI_Quest.eUIState.Event_1)   m_CpUI_Quest = CpUI_Quest.Show(true, (int)CpUI_Quest.eUIState.Event_1, false);     break;
                    case 2:     break;
                }
                break;
            // The level-up pack states handle only tabs 0 and 1 in the same way; any other index
            // is ignored.
            case CpUI_Quest.eUIState.LvUpPack_0:
            case CpUI_Quest.eUIState.LvUpPack_1:
                switch(nIdx)
                {
                    case 0:     if (CpUI_Quest.m_UIState != CpUI_Quest.eUIState.LvUpPack_0)   m_CpUI_Quest = CpUI_Quest.Show(true, (int)CpUI_Quest.eUIState.LvUpPack_0, false);     break;
                    case 1:     if (CpUI_Quest.m_UIState != CpUI_Quest.eUIState.LvUpPack_1)   m_CpUI_Quest = CpUI_Quest.Show(true, (int)CpUI_Quest.eUIState.LvUpPack_1, false);     break;
                }
                break;
            default:
                // In every other state the tab index is passed directly as the UI state value. For
                // example, nIdx 3 opens whatever eUIState has the value 3.
                m_CpUI_Quest = CpUI_Quest.Show(true, nIdx, false);
                break;
        }
    }

    //  << Quest - Icon Code  >>
    public static string GetQuestIconCode(CQuestData quest)
    {
        // A null quest, and any goal not listed below, yields an empty code. Several goals share
        // one icon code, such as Win_Raid and Play_Raid.
        if (quest == null)
            return string.Empty;

        switch (quest.ePurpose)
        {
            case eQuestGoal.Kill_Mob:           return "Icon_Quest0000";
            case eQuestGoal.Kill_Boss:          return "Icon_Quest0001";
            case eQuestGoal.Stage_Clear:        return "Icon_Quest0003";
            case eQuestGoal.Stage_Clear_Code:   return "Icon_Quest0003";
            case eQuestGoal.Win_Raid:           return "Icon_Quest0002";
            case eQuestGoal.Play_Raid:          return "Icon_Quest0002";
            case eQuestGoal.Win_Wanted:         return "Icon_Quest0022";
            case eQuestGoal.Play_Wanted:        return "Icon_Quest0022";
            case eQuestGoal.Win_BattleArena:    return "Icon_Quest0004";
            case eQuestGoal.Play_BattleArena:   return "Icon_Quest0004";
            case eQuestGoal.Win_EndlessDungeon: return "Icon_Quest0000";
            case eQuestGoal.Play_EndlessDungeon:return "Icon_Quest0000";
            case eQuestGoal.Summon_HeroStone:   return "Icon_Quest0022";
            case eQuestGoal.Win_HallOfHero:     return "Icon_Quest0006";
            case eQuestGoal.Summon_Friend:      return "Icon_Quest0005";
            case eQuestGoal.Gain_Weapon:        return "Icon_Quest0007";
            case eQuestGoal.Gain_Armor:         return "Icon_Quest0008";
            case eQuestGoal.Gain_Card:          return "Icon_Quest0009";
            case eQuestGoal.Gain_Gold:          return "Icon_Quest0010";
            case eQuestGoal.Gain_Unit:          return "Icon_Quest0011";
            case eQuestGoal.Unit_Upgrade:       return "Icon_Quest0012";
            case eQuestGoal.Unit_Evolution:     return "Icon_Quest0013";
            case eQuestGoal.Item_Make:          return "Icon_Quest0014";
            case eQuestGoal.Item_Upgrade:       return "Icon_Quest0016";
            case eQuestGoal.Card_Mix:           return "Icon_Quest0015";
            case eQuestGoal.Use_Potion:         return "Icon_Quest0017";
            case eQuestGoal.Item_Dismantle:     return "Icon_Quest0016";
            case eQuestGoal.Unit_Extract:       return "Icon_Quest0022";
            case eQuestGoal.Use_Gacha:          return "Icon_Quest0020";
            case eQuestGoal.Buy_Gold:           return "Icon_Quest0010";
            case eQuestGoal.EventClear:         return "Icon_Quest0022";
            case eQuestGoal.Win_Labyrinth:      return "Icon_Quest0007";
            case eQuestGoal.Play_Labyrinth:     return "Icon_Quest0007";
            case eQuestGoal.GoldTree:           return "Icon_Quest0010";

            case eQuestGoal.GuildAttendance:    return "Icon_Quest0022";
            case eQuestGoal.GuildContribute:    return "Icon_Quest0022";
            case eQuestGoal.Play_GuildRaid:     return "Icon_Quest0001";
            case eQuestGoal.Play_Trialtower:    return "Icon_Quest0003";
            case eQuestGoal.Play_GuildWar:      return "Icon_Quest0007";
        }

        return string.Empty;
    }

    //
    //  false:  넘쳤다.
    public static bool CanGetReward(CQuest quest)
    {
        // Returns true only when the user has room for every unit, item and card reward that the
        // quest table lists.
        if (quest == null || quest.m_Tbl == null)
            return false;

        int nNeedUnitSlot = 0;
        int nNeedItemSlot = 0;
        int nNeedCardSlot = 0;

        // Only reward entries whose code is exactly REWARD.CODE_LENGTH characters long are
        // counted. An entry whose code does not resolve in its table is skipped, so it needs no
        // slot.
        for (int i = 0; i < (int)REWARD.eCnt.Max; ++i)
        {
            if (quest.m_Tbl.aReward[i].Code.Length != REWARD.CODE_LENGTH)
                continue;

            switch ((eRewardType)quest.m_Tbl.aReward[i].nType)
            {
                case eRewardType.Unit:
                    CUnitData unit = UnitTbl.GetData(quest.m_Tbl.aReward[i].Code);
                    if (unit == null)
                        break;
                    nNeedUnitSlot++;
                    break;
                case eRewardType.Item:
                    CItemData item = ItemTbl.GetData(quest.m_Tbl.aReward[i].Code);
                    if (item == null)
                        break;
                    nNeedItemSlot++;
                    break;
                // Card rewards are looked up in ItemTbl like items, but they are counted against
                // User.GetEmptySlotCnt rather than the item slot count.
                case eRewardType.Card:
                    CItemData card = ItemTbl.GetData(quest.m_Tbl.aReward[i].Code);
                    if (card == null)
                        break;
                    nNeedCardSlot++;
                    break;
            }
        }

        // Each kind of reward is checked against its own free count. For example, two item rewards
        // with one empty item slot give false, even if unit slots are free.
        if (User.GetEmptyUnitSlotCnt() >= nNeedUnitSlot && User.GetEmptyItemSlotCnt() >= nNeedItemSlot && User.GetEmptySlotCnt() >= nNeedCardSlot)
            return true;
        return false;
    }

    //  Quest Update
    public static void RecvQuestUpdateRes(ref QUEST_UPDATE_RES_S_TO_C recv)
    {
        // The number of quest lists is read once. Every list is searched for each received entry,
        // because the reply does not say which list a quest is in.
        int nQuestType = User.QuestInfo.Length;

        //
        for (int i = 0; i < (int)QUEST.COUNT; i++)
        {
            // Entries with byType equal to QUEST.eDummy are unused positions in the fixed-size
            // array and are skipped.
            if (recv.aQuest[i].byType == QUEST.eDummy)
                continue;

            for (int j = 0; j < nQuestType; j++)
            {
                for (int k = User.QuestInfo[j].Count, n = 0; n < k; n++)
                {
                    CQuest quest = User.QuestInfo[j][n];

                    // A quest matches a received entry only when both type and step are equal.
                    // Every matching quest in every list gets a fresh copy of the data.
                    if (quest == null || quest.m_Data.byType != recv.aQuest[i].byType || quest.m_Data.byStep != recv.aQuest[i].byStep)
                        continue;

                    quest.m_Data = new QUEST_DATA(recv.aQuest[i]);

                    if (quest.m_Data.byState != (int)eQuestState.Reward)
                        continue;

                    // Because && binds tighter than ||, a reward-ready quest of byType 10 always
                    // replaces m_CompleteQuest, and any other type replaces it only when it is
                    // null or also not type 10. For example, if the current quest has type 10 and
                    // an incoming type-5 quest reaches Reward, the type-10 quest stays.
                    if (quest.m_Data.byType == 10 || m_CompleteQuest != null && m_CompleteQuest.m_Data.byType != 10 || m_CompleteQuest == null)
                        m_CompleteQuest = quest;
                }
            }
        }

        CpUI_TrayUserInfo.UpdateUI_UserInfo();

        // Open windows are rebuilt in their current state so that the new quest data shows at
        // once; the mission window is refreshed with -1.
        if (CpUI_Quest.IsShow())
            CpUI_Quest.Show(true, (int)CpUI_Quest.m_UIState, false);

        if (CpUI_Mission.IsShow())
        {
            CpUI_Mission.Show(true, -1, false);
        }
    }

    /// <summary>
    /// Clears only the start and complete quests; m_LobbyQuest and the m_Cur* ment records are
    /// kept.
    /// </summary>
    public static void InitQuestInfo()
    {
        if (m_StartQuest != null)
            m_StartQuest = null;

        if (m_CompleteQuest != null)
            m_CompleteQuest = null;
    }

    //  스토리 퀘스트 클리어 여부
    public static bool CheckQuestClear(string strCode)
    {
        // Scans only the Story list and skips entries without a table row. The result is true only
        // if an entry with this table code has state Clear, and reward-ready entries do not count.
        for (int i = 0; i < User.QuestInfo[(int)eQuestType.Story].Count; i++)
        {
            if (User.QuestInfo[(int)eQuestType.Story][i].m_Tbl == null)
                continue;

            if (User.QuestInfo[(int)eQuestType.Story][i].m_Tbl.Code == strCode && User.QuestInfo[(int)eQuestType.Story][i].m_Data.byState == (int)eQuestState.Clear)
                return true;
        }

        return false;
    }

    public static bool CheckQuestIng()
    {
        // The lobby quest is not considered here.
        if (m_StartQuest != null || m_CompleteQuest != null)
            return true;

        return false;
    }

    public static bool CheckStoryQuestIng()
    {
        // Either pending quest counts when its table type is Story. Unlike CheckQuestClear, this
        // reads m_Tbl with no null check.
        if (m_StartQuest != null && m_StartQuest.m_Tbl.eType == eQuestType.Story)
            return true;

        if (m_CompleteQuest != null && m_CompleteQuest.m_Tbl.eType == eQuestType.Story)
            return true;

        return false;
    }



    /// <summary>
    /// Type of the ment sequence that was started last. Its initial value, CNT, matches none of the
    /// repeat guards in ProcQuestMentStart, so the first start of any type goes through.
    /// </summary>
    public static Quest.eMentType    m_eMentType = Quest.eMentType.CNT;

    /// <summary>
    /// CNT is used only as the "no type yet" value and the count; ProcQuestMentStart rejects it as
    /// an argument.
    /// </summary>
    public enum eMentType
    {
        Start           = 0,
        Complete,
        Lobby,
        CNT,
    }

    /// <summary>
    /// Index into the current ment array of the next line to show. It is reset to 0 on each start
    /// and incremented after each line is shown, so the line on screen is at m_nStep - 1.
    /// </summary>
    static int                  m_nStep = 0;
    static bool                 m_bEvent = false;

    #region     << Quest Story Ment Functions >>

    public static bool ProcQuestMentStart(Quest.eMentType mentType)
    {
        // Validates the argument and requires at least one pending quest, without checking that
        // the pending quest matches the requested type; that check happens after the switch below.
        if (mentType != eMentType.Start && mentType != eMentType.Complete && mentType != eMentType.Lobby)
            return false;

        if (m_StartQuest == null && m_CompleteQuest == null && m_LobbyQuest == null)
            return false;

        // These guards stop a sequence of the same type from restarting for the quest it already
        // ran for. A new pending quest of that type, or a different type, gets through.
        if (m_eMentType == eMentType.Start && mentType == eMentType.Start && m_CurStartMentQuest != null && m_CurStartMentQuest == m_StartQuest)
            return false;

        if (m_eMentType == eMentType.Complete && mentType == eMentType.Complete && m_CurCompleteMentQuest != null && m_CurCompleteMentQuest == m_CompleteQuest)
            return false;

        if (m_eMentType == eMentType.Lobby && mentType == eMentType.Lobby && m_CurLobbyMentQuest != null && m_CurLobbyMentQuest == m_LobbyQuest)
            return false;


        //  멘트 초기화
        m_eMentType = mentType;

        //
        CQuest quest = null;
        switch(m_eMentType)
        {
            // The m_Cur* record and m_eMentType are written before the null and table checks, so a
            // false return after this point still leaves them changed.
            case eMentType.Start:       quest = m_CurStartMentQuest = m_StartQuest;           break;   
            case eMentType.Complete:    quest = m_CurCompleteMentQuest = m_CompleteQuest;      break; 
            case eMentType.Lobby:       quest = m_CurLobbyMentQuest = m_LobbyQuest;      break; 
        }
        if (quest == null)
            return false;

        // The table row is looked up again by type and step instead of reading quest.m_Tbl. The
        // ment line array is then chosen by type: aStart, aFinish or aLobby.
        CQuestData quest_tbl = QuestTbl.GetData(quest.m_Data.byType, quest.m_Data.byStep);
        if (quest_tbl == null)
            return false;

        //
        sQuestInfo[] quest_ment = null;
        switch (m_eMentType)
        {
            case eMentType.Start:       quest_ment = quest_tbl.aStart;      break;
            case eMentType.Complete:    quest_ment = quest_tbl.aFinish;     break;
            case eMentType.Lobby:       quest_ment = quest_tbl.aLobby;      break;
        }

        if (quest_ment.Length == 0)
            return false;

        //  첫 멘트 출력
        m_nStep = 0;
        // An invalid first line stops Start and Complete sequences with a log. A Lobby sequence
        // goes on, because it may only show the chapter screen below.
        if (quest_ment[m_nStep].line == Invalid.INT_STR)
        {
            switch (m_eMentType)
            {
                case eMentType.Start: CpDebug.Log(quest_tbl.Code + "[" + quest_tbl.Name + "] 퀘스트의 스타트 멘트가 없습니다. 철수와 상의하세요."); return false;
                case eMentType.Complete: CpDebug.Log(quest_tbl.Code + "[" + quest_tbl.Name + "] 퀘스트의 완료 멘트가 없습니다. 철수와 상의하세요."); return false;
                case eMentType.Lobby:  break;
                default: CpDebug.Log(quest_tbl.Code + "[" + quest_tbl.Name + "] 퀘스트의 멘트에 오류가 있습니다. 철수와 상의하세요."); return false;
            }
                
        }

        //  멘트의 마지막 체크
        if (m_nStep + 1 >= quest_ment.Length || quest_ment[m_nStep + 1].line == Invalid.INT_STR)
            CpUI_QuestMent.m_bLast = true;
        else
            CpUI_QuestMent.m_bLast = false;

        if (m_eMentType == eMentType.Lobby && quest_tbl.EventDesc != Invalid.INT_STR && m_LobbyQuest.m_Data.byChapter == 0)
        {
            CpUI_QuestMent.Show_Chapter(true, quest_tbl.EventTitle, quest_tbl.EventDesc);

            //  최초 1회는 멘트 표시 시점에 서버에게 보여줬다고 알림
            QUEST_UPDATE_CHAPTER_C_TO_S send = new QUEST_UPDATE_CHAPTER_C_TO_S(true);
            send.byQuestType = m_LobbyQuest.m_Data.byType;
            // Chapter 1 is what CheckLobbyQuest treats as already seen. The local value changes
            // only when RecvQuestUpdateChapterRes handles the server's reply.
            send.byChapter = 1;

            Net.Send(LINE.GAME, MSGT.QUEST, (int)MSGT_QUEST.UPDATE_CHAPTER_REQ, send);
            
        }
        else
        {
            // This is reached for a Lobby sequence whose first line is invalid and that did not
            // show the chapter screen; nothing is shown and the result is false.
            if (quest_ment[m_nStep].line == Invalid.INT_STR)
                return false;

            CpUI_QuestMent.Show(true, quest_ment[m_nStep], true);

            //  다음 멘트 인덱스로 이동
            m_nStep++;
        }

        return true;
    }

    /// <summary>
    /// True while a lobby quest is pending and its chapter value is anything other than 1,
    /// including the 0 that ProcQuestMentStart checks for.
    /// </summary>
    public static bool CheckLobbyQuest()
    {
        if (m_LobbyQuest == null)
            return false;

        if (m_LobbyQuest.m_Data.byChapter == 1)
            return false;

        return true;
    }

    /// <summary>
    /// Advances the sequence that ProcQuestMentStart began. It returns true while a line is still
    /// being shown and false once the sequence has ended or cannot run. With three valid lines:
    /// start shows [0]; calls then show [1] and [2], setting m_bLast on [2]; the fourth call ends
    /// the sequence.
    /// </summary>
    public static bool ProcQuestMent()
    {
        // Returns false if no sequence was ever recorded, or if every pending quest has already
        // been cleared.
        if (m_CurStartMentQuest == null && m_CurCompleteMentQuest == null && m_CurLobbyMentQuest == null)
            return false;

        if (m_CompleteQuest == null && m_StartQuest == null &&  m_LobbyQuest == null)
        {
            return false;
        }

        //
        CQuest quest = null;
        // The quest is taken from the m_Cur* record chosen by m_eMentType, not from the pending
        // field, so it is the same quest the sequence was started for.
        switch (m_eMentType)
        {
            case eMentType.Start:       quest = m_CurStartMentQuest;          break;
            case eMentType.Complete:    quest = m_CurCompleteMentQuest;       break;
            case eMentType.Lobby:       quest = m_CurLobbyMentQuest;            break;
        }

        CQuestData quest_tbl = QuestTbl.GetData(quest.m_Data.byType, quest.m_Data.byStep);
        if (quest_tbl == null)
            return false;

        //
        sQuestInfo[] quest_ment = null;
        switch (m_eMentType)
        {
            case eMentType.Start:       quest_ment = quest_tbl.aStart;        break;
            case eMentType.Complete:    quest_ment = quest_tbl.aFinish;       break;
            case eMentType.Lobby:       quest_ment = quest_tbl.aLobby;          break;
        }

        if (quest_ment.Length == 0)
            return false;

        // When a line is already on screen, Skip_Typing gets that line's text first. A true result
        // consumes this call without advancing, so a tap during typing ends the typing rather than
        // skipping the line.
        if(m_nStep - 1 >= 0)
        {
            if (CpUI_QuestMent.Skip_Typing(Q_KW.Get(quest_ment[m_nStep - 1].line))) // pass w/o Chat Typing T,T 
            {
                return true;
            }
        }
        

        //  Step 마지막에 멘트 쏘기
        if (m_nStep >= quest_ment.Length || quest_ment[m_nStep].line == Invalid.INT_STR)
        {
            //  멘트 종료            
            switch (m_eMentType)
            {
                // Ending clears both the pending quest and the m_Cur* record of this type, so
                // ProcQuestMentStart can start the next quest of that type.
                case eMentType.Start:       m_StartQuest = null;            m_CurStartMentQuest = null;        break;
                case eMentType.Complete:    m_CompleteQuest = null;         m_CurCompleteMentQuest = null;     break;
                case eMentType.Lobby:         m_LobbyQuest = null;              m_CurLobbyMentQuest = null;          break;
            }


            CpUI_QuestMent.Close();

            // Only the end of a Lobby sequence calls the lobby tutorial check.
            if (m_eMentType == eMentType.Lobby)     // 2017-06-20 CpUI_Lobby가 CpUI_LobbyEx로 변경되어 수정
                CpUI_LobbyEx.Check_Tutorial();
            return false;
        }

        //  멘트의 마지막 체크
        if (m_nStep + 1 >= quest_ment.Length || quest_ment[m_nStep + 1].line == Invalid.INT_STR)
            CpUI_QuestMent.m_bLast = true;
        else
            CpUI_QuestMent.m_bLast = false;

        //  다음 멘트 Show
        CpUI_QuestMent.Show(true, quest_ment[m_nStep], true);

        //  다음 멘트 인덱스로 이동
        m_nStep++;

        return true;
    }

    #endregion



    /// <summary>
    /// Called when the reward popup closes. It drops the complete ment state, closes the ment and
    /// reward UI, ends RewardSys and clears the pending quests. It then runs the command held in
    /// RewardSys, which RecvQuestRewardRes may have set to ToLobby.
    /// </summary>
    public static void ProcPopupClose()
    {
        m_CompleteQuest = null;
        m_CurCompleteMentQuest = null;
        CpUI_QuestMent.Close();

        CpUI_QuestReward.Show(false, null);
        RewardSys.End();
        InitQuestInfo();
        CpCmd.ProcessCmd((eCmd)RewardSys.m_Cmd, RewardSys.m_aValue, RewardSys.m_uiCmd);
        CpDebug.Log("Prev Cmd : " + RewardSys.m_Cmd.ToString());
    }

    #region     << Quest Reward Functions >>

    /// <summary>
    /// Turns a UI row into a slot in User.QuestInfo, checks it locally, and sends the claim. The
    /// server's reply is handled by RecvQuestRewardRes.
    /// </summary>
    public static void SendQuestRewardReq(int nUIIdx)
    {
        if (m_CpUI_Quest == null)
            return;

        //  유저의 퀘스트 슬롯 idx  <= 리스트 안의 순서, UI의 순서와는 무관 (퀘스트 시트의 순서, idx를 참조)
        int nSlotIdx = 0;
        // The slot comes from the list's data index, not the row position, because the UI order
        // can differ from the list order. States not listed in this switch, such as the Mission
        // ones, leave nSlotIdx at 0.
        switch(CpUI_Quest.m_UIState)
        {
            case CpUI_Quest.eUIState.Daily:
            case CpUI_Quest.eUIState.Weekly:
            case CpUI_Quest.eUIState.Monthly:
            case CpUI_Quest.eUIState.Battle:
            case CpUI_Quest.eUIState.Collect:
            case CpUI_Quest.eUIState.Consume:
            case CpUI_Quest.eUIState.Story:
                if (nUIIdx < 0 || nUIIdx >= m_CpUI_Quest.m_aItem.Length)
                    return;

                nSlotIdx = m_CpUI_Quest.m_CpUIList.GetDataIdx(nUIIdx);
                break;
            case CpUI_Quest.eUIState.Event_0:
            case CpUI_Quest.eUIState.Event_1:
            case CpUI_Quest.eUIState.Event_2:
                if (nUIIdx < 0 || nUIIdx >= m_CpUI_Quest.m_aItem_Event.Length)
                    return;

                nSlotIdx = m_CpUI_Quest.m_CpUIList_Event.GetDataIdx(nUIIdx);
                break;
            case CpUI_Quest.eUIState.LvUpPack_0:
            case CpUI_Quest.eUIState.LvUpPack_1:
                // Values of 100 and above are taken as slot indices offset by 100 and bypass the
                // row mapping. For example, 102 gives slot 2.
                if (nUIIdx >= 100)  // Level Up Pack 보상 수령
                {
                    nSlotIdx = nUIIdx - 100;
                    CpDebug.Log(nSlotIdx);
                    
                }
                else
                {  
                    if (nUIIdx < 0 || nUIIdx >= m_CpUI_Quest.m_aItem_Event.Length)
                        return;

                    nSlotIdx = m_CpUI_Quest.m_CpUIList_Event.GetDataIdx(nUIIdx);
                }
                break;
        }

        //
        eQuestType e = eQuestType.CNT;
        switch (CpUI_Quest.m_UIState)
        {
            case CpUI_Quest.eUIState.Story:     e = eQuestType.Story;       break;
            case CpUI_Quest.eUIState.Daily:     e = eQuestType.Daily;       break;
            case CpUI_Quest.eUIState.Weekly:    e = eQuestType.Weekly;      break;
            case CpUI_Quest.eUIState.Monthly:   e = eQuestType.Monthly;     break;
            case CpUI_Quest.eUIState.Battle:    e = eQuestType.Battle;      break;
            case CpUI_Quest.eUIState.Collect:   e = eQuestType.Collect;     break;
            case CpUI_Quest.eUIState.Consume:   e = eQuestType.Consume;     break;

            case CpUI_Quest.eUIState.Event_0:   e = eQuestType.Event_0;     break;
            case CpUI_Quest.eUIState.Event_1:   e = eQuestType.Event_1;     break;
            case CpUI_Quest.eUIState.Event_2:   e = eQuestType.Event_2;     break;

            case CpUI_Quest.eUIState.LvUpPack_0:   e = eQuestType.LvUpPack_0;     break;
            case CpUI_Quest.eUIState.LvUpPack_1:   e = eQuestType.LvUpPack_1;     break;


            case CpUI_Quest.eUIState.Mission_0:         e = eQuestType.Mission_0;         break;
            case CpUI_Quest.eUIState.MissionClear_0:    e = eQuestType.MissionClear_0;    break;
            case CpUI_Quest.eUIState.Mission_1:         e = eQuestType.Mission_1;         break;
            case CpUI_Quest.eUIState.MissionClear_1:    e = eQuestType.MissionClear_1;    break;

        }

        QUEST_REWARD_REQ_C_TO_S send = new QUEST_REWARD_REQ_C_TO_S(true);
        if(User.QuestInfo[(int)e][nSlotIdx] == null)
        {
            CpDebug.Log("error");
            return;
        }

        // The state is compared with the raw value 1 rather than with the enum.
        if (User.QuestInfo[(int)e][nSlotIdx].m_Data.byState != 1)
        {
            CpDebug.Log("Not Reward");
            return;
        }

        // When the rewards would not fit, the pending completion ment is dropped and a message box
        // opens instead of a request being sent.
        if(!CanGetReward(User.QuestInfo[(int)e][nSlotIdx]))
        {
            m_CompleteQuest = null;
            m_CurCompleteMentQuest = null;
            CpUI_QuestMent.Close();

            //  견습 마법서 갯수가 넘친다는 메시지박스
            MsgBox.Open(eMsgBoxType.OneButton,
                                        KW.Get("STR_QUEST_30_2"),
                                        "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
            return;
        }

        // The request carries only the quest type, so the server reply identifies the quest by
        // type alone.
        send.byQuestType = User.QuestInfo[(int)e][nSlotIdx].m_Data.byType;
        Net.Send(LINE.GAME, MSGT.QUEST, (int)MSGT_QUEST.REWARD_REQ, send);
    }

    /// <summary>
    /// For each list, only the first quest whose type matches gets the new chapter, because break
    /// leaves only the inner loop. CheckLobbyQuest and ProcQuestMentStart read this value.
    /// </summary>
    public static void RecvQuestUpdateChapterRes(ref QUEST_UPDATE_CHAPTER_S_TO_C recv)
    {
        CpDebug.Log("RecvQuestUpdateChapterRes");
        for (int i = 0; i < (int)eQuestType.CNT; i++)
        {
            for (int j = 0; j < User.QuestInfo[i].Count; j++)
            {
                if(User.QuestInfo[i][j].m_Data.byType == recv.byQuestType)
                {
                    User.QuestInfo[i][j].m_Data.byChapter = recv.byChapter;
                    break;
                }
            }
        }
    }

    public static void RecvQuestRewardRes(ref QUEST_REWARD_RES_S_TO_C recv)
    {
        // A REWARD_BOX_ITEM result only shows a message formatted with REWARD.MAX_DEFAULT_ITEM; no
        // quest data or reward state changes.
        if (recv.nResult == (int)MSG.REWARD_BOX_ITEM)
        {
            MsgBox.Open(eMsgBoxType.OneButton,
                                            string.Format(KW.Get("STR_MSG_QUEST000"), REWARD.MAX_DEFAULT_ITEM),
                                            "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
            return;
        }

        bool bUpdateOK = false;

        CQuestData tbl = null; 
        // Only the first quest in any list whose type matches is updated. bUpdateOK ends both
        // loops even when the table lookup fails.
        for (int i = 0; i < (int)eQuestType.CNT; ++i)
        {
            for (int k = 0; k < User.QuestInfo[i].Count; ++k)
            {
                if (User.QuestInfo[i][k].m_Data.byType != recv.quest.byType)
                    continue;

                CQuestData new_tbl = QuestTbl.GetData(recv.quest.byType, recv.quest.byStep);
                if (new_tbl != null)
                {
                    tbl = User.QuestInfo[i][k].m_Tbl;

                    //ToLobby가 아닌일반적인 스토리 퀘스트 보상시
                    if (recv.quest.byType == 10)
                    {
                        //클리어 여부 초기화
                        for (int j = 0; j < User.QuestInfo[i].Count; j++)
                        {
                            User.QuestInfo[i][j].m_Data.byState = (int)eQuestState.Clear;
                            User.QuestInfo[i][j].m_Data.nGoalCnt = User.QuestInfo[i][j].m_Tbl.nTargetValue;
                        }

                        //신규 퀘스트 등록
                        CQuest s = new CQuest();
                        s.m_Data = new QUEST_DATA(recv.quest);
                        s.m_Tbl = new_tbl;

                        User.QuestInfo[i].Insert(0, s);

                        m_StartQuest = s;
                        m_LobbyQuest = s;

                        // A valid EventTitle sets RewardSys to go to the lobby. That command runs
                        // later, in ProcPopupClose or ProcStoryQuestEnd.
                        if(m_LobbyQuest.m_Tbl.EventTitle != Invalid.INT_STR)
                        {
                            RewardSys.m_uiCmd = "ToLobby";
                            RewardSys.m_Cmd = eCmd.ToLobby;
                        }
                    }
                    else
                    {
                        //신규 퀘스트 데이터 세팅
                        User.QuestInfo[i][k].m_Data = new QUEST_DATA(recv.quest);
                        User.QuestInfo[i][k].m_Tbl = new_tbl;
                    }
                }
                else
                {
                    // When the next step has no table row, type and step are only logged, and the
                    // quest keeps its old data.
                    CpDebug.Log(recv.quest.byType);
                    CpDebug.Log(recv.quest.byStep);
                }

                bUpdateOK = true;
                break;
            }

            if (bUpdateOK)
                break;
        }

        

        //
        for (int i = 0; i < 6; ++i)
            RewardSys.m_aReward[i].Init();
        // The reward display is filled from recv.aGacha, one entry for each of the REWARD.eCnt.Max
        // slots.
        for (int i = 0; i < (int)REWARD.eCnt.Max; ++i)
            RewardSys.m_aReward[i] = new REWARD(recv.aGacha[i]);

        if (CpUI_QuestMent.IsShow())
            CpUI_QuestMent.Close();

        // With the mission window open, it is refreshed and the reward flow begins in a mission
        // mode: Mission_Stage when Mission.m_nGiftType is 0 and Mission_Page otherwise. All other
        // claims begin the Quest mode.
        if ( CpUI_Mission.IsShow() )
        {
            CpUI_Mission.Show( true, -1, false );
            if (Mission.m_nGiftType == 0)
                RewardSys.Begin(RewardSys.eType.Mission_Stage);
            else
                RewardSys.Begin(RewardSys.eType.Mission_Page);
        }
        else
            RewardSys.Begin(RewardSys.eType.Quest);

        CpUI_TrayUserInfo.UpdateUI_UserInfo();
    }

    #endregion

    #region     << Quest List Sort Functions >>

    //  Quest 리스트 내 소팅
    public static void      ProcSort()
    {
        //
        System.Comparison<CQuest> sortFunc = new System.Comparison<CQuest>(Sort_Quest);

        //  << Story, Mission_0 제외 >>
        for(int i = 0; i < User.QuestInfo.Length; ++i)
        {
            // Story and Mission_0 keep their list order. The byType 10 branch in
            // RecvQuestRewardRes puts the newest story quest at index 0, and that order is kept.
            if (i == (int)eQuestType.Story || i == (int)eQuestType.Mission_0)      continue;

            User.QuestInfo[i].Sort(sortFunc);
        }
    }

    //  Story, Mission을 제외한 나머지는 진행 중, 클리어 가능, 비활성을 기준으로 소팅
    //  진행을 해야하는 메뉴이기 때문에 진행 중인걸 상단에 둠.
    //  컨텐츠 ID 오름차순은 넣었으나, 스토리 퀘스트처럼 '이전'도 있기 때문에 미할당 UI는 비활성
    //  보관용으로 Story와 Mission은 소팅 없음.
    public static int       Sort_Quest(CQuest lhs, CQuest rhs)
    {
        // Only a pair where both tables are null compares equal. If exactly one table is null and
        // the states do not decide the order, the quest without a table sorts last.
        if(lhs.m_Tbl == null && rhs.m_Tbl == null) return 0;

        //  클리어 가능 먼저
        if (lhs.m_Data.byState == (int)eQuestState.Reward && rhs.m_Data.byState != (int)eQuestState.Reward) return -1;
        // Reward-ready quests come first, then Play before Clear. Pairs not decided by these rules
        // fall through to the table index.
        if (lhs.m_Data.byState != (int)eQuestState.Reward && rhs.m_Data.byState == (int)eQuestState.Reward) return 1;

        //  진행 가능 다음
        if (lhs.m_Data.byState == (int)eQuestState.Play && rhs.m_Data.byState == (int)eQuestState.Clear)      return -1;
        if (lhs.m_Data.byState == (int)eQuestState.Clear && rhs.m_Data.byState == (int)eQuestState.Play)      return 1;

        if (lhs.m_Tbl == null) return 1;
        if (rhs.m_Tbl == null) return -1;

        //  그 이상에는 ID 오름차순.
        return (lhs.m_Tbl.nIdx < rhs.m_Tbl.nIdx) ? -1 : 1;
    }

    #endregion

    /// <summary>
    /// Does the same as ProcPopupClose without first clearing the completion ment or closing the
    /// ment UI, then runs the command stored in RewardSys.
    /// </summary>
    public static void ProcStoryQuestEnd()
    {
        CpUI_QuestReward.Show(false, null);
        RewardSys.End();
        InitQuestInfo();
        CpCmd.ProcessCmd((eCmd)RewardSys.m_Cmd, RewardSys.m_aValue, RewardSys.m_uiCmd);
        CpDebug.Log("Prev Cmd : " + RewardSys.m_Cmd.ToString());
    }

    //  Quest->Navi
    public static void      ProcNavigating(int nUIIdx)
    {
        if (m_CpUI_Quest == null)
            return;

        // Unlike SendQuestRewardReq, the level-up pack states always map rows through the event
        // list here; there is no offset of 100.
        if (nUIIdx < 0)
            return;

        //  유저의 퀘스트 슬롯 idx  <= 리스트 안의 순서, UI의 순서와는 무관 (퀘스트 시트의 순서, idx를 참조)
        int nSlotIdx = 0;
        switch(CpUI_Quest.m_UIState)
        {
            case CpUI_Quest.eUIState.Daily:
            case CpUI_Quest.eUIState.Weekly:
            case CpUI_Quest.eUIState.Monthly:
            case CpUI_Quest.eUIState.Battle:
            case CpUI_Quest.eUIState.Collect:
            case CpUI_Quest.eUIState.Consume:
            case CpUI_Quest.eUIState.Story:
                if (nUIIdx < 0 || nUIIdx >= m_CpUI_Quest.m_aItem.Length)
                    return;

                nSlotIdx = m_CpUI_Quest.m_CpUIList.GetDataIdx(nUIIdx);
                break;
            case CpUI_Quest.eUIState.Event_0:
            case CpUI_Quest.eUIState.Event_1:
            case CpUI_Quest.eUIState.Event_2:
            case CpUI_Quest.eUIState.LvUpPack_0:    
            case CpUI_Quest.eUIState.LvUpPack_1:
                if (nUIIdx < 0 || nUIIdx >= m_CpUI_Quest.m_aItem_Event.Length)
                    return;

                nSlotIdx = m_CpUI_Quest.m_CpUIList_Event.GetDataIdx(nUIIdx);
                break;
        }

        //
        eQuestType e = eQuestType.CNT;
        switch (CpUI_Quest.m_UIState)
        {
            case CpUI_Quest.eUIState.Story:     e = eQuestType.Story;       break;
            case CpUI_Quest.eUIState.Daily:     e = eQuestType.Daily;       break;
            case CpUI_Quest.eUIState.Weekly:    e = eQuestType.Weekly;      break;
            case CpUI_Quest.eUIState.Monthly:   e = eQuestType.Monthly;     break;
            case CpUI_Quest.eUIState.Battle:    e = eQuestType.Battle;      break;
            case CpUI_Quest.eUIState.Collect:   e = eQuestType.Collect;     break;
            case CpUI_Quest.eUIState.Consume:   e = eQuestType.Consume;     break;

            case CpUI_Quest.eUIState.Event_0:    e = eQuestType.Event_0;    break;
            case CpUI_Quest.eUIState.Event_1:    e = eQuestType.Event_1;    break;
            case CpUI_Quest.eUIState.Event_2:    e = eQuestType.Event_2;    break;

            case CpUI_Quest.eUIState.LvUpPack_0:     e = eQuestType.LvUpPack_0;     break;
            case CpUI_Quest.eUIState.LvUpPack_1:     e = eQuestType.LvUpPack_1;     break;
        }

        if(User.QuestInfo[(int)e][nSlotIdx] == null)
        {
            CpDebug.Log("error");
            return;
        }

        // Only quests in Play state can be navigated to; reward-ready and cleared quests are
        // logged and ignored.
        if (User.QuestInfo[(int)e][nSlotIdx].m_Data.byState != (int)eQuestState.Play)
        {
            CpDebug.Log("You Can't go to Quest Navigation - wrong Stage : " + (eQuestState)User.QuestInfo[(int)e][nSlotIdx].m_Data.byState);
            return;
        }

        //  << Guide Quest Monster  >>
        switch(User.QuestInfo[(int)e][nSlotIdx].m_Tbl.eNaviType)
        {
            case eQuestNaviType.Stage:
            case eQuestNaviType.Store:
                {
                    // The move below runs only when MsgBox.bShow is already true on entry.
                    // Otherwise the method stops after opening a two-button confirmation, with
                    // nUIIdx stored in the first button's command value.
                    if (!MsgBox.bShow)
                    {
                        MsgBox.Open(eMsgBoxType.TwoButton,
                                                        KW.Get("STR_MESSAGE_87"),
                                                        "default", eCmd.QU_QuestNavi, eCmd.CloseMsgBox);
                        if (MsgBox.Btn != null)
                            MsgBox.Btn[0].aCmdValue[0] = nUIIdx;

                        return;
                    }
                }
                break;
            default:
                {
                    switch(User.QuestInfo[(int)e][nSlotIdx].m_Tbl.eNaviType)
                    {
                        // Navi types that lead to locked content stop with a message. Stage
                        // content must be cleared through Stage.CheckContentsClear, and guild
                        // types require guild membership.
                        case eQuestNaviType.Endless:        if(!Stage.CheckContentsClear(eStageType.EndlessDungeon))
                                                            {
                                                                MsgBox.Open(eMsgBoxType.OneButton,
                                                                KW.Get("STR_MESSAGE_80"),
                                                                "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
                                                                return;
                                                            }
                                                            break;
                        case eQuestNaviType.BattleArena:    if(!Stage.CheckContentsClear(eStageType.BattleArena))
                                                            {
                                                                MsgBox.Open(eMsgBoxType.OneButton,
                                                                KW.Get("STR_MESSAGE_73"),
                                                                "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
                                                                return;
                                                            }
                                                            break;
                        case eQuestNaviType.Wanted:         if(!Stage.CheckContentsClear(eStageType.Wanted))
                                                            {
                                                                MsgBox.Open(eMsgBoxType.OneButton,
                                                                KW.Get("STR_MESSAGE_33"),
                                                                "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
                                                                return;
                                                            }
                                                            break;
                        case eQuestNaviType.HallOfHeroes:   if(!Stage.CheckContentsClear(eStageType.HallOfHeroes))
                                                            {
                                                                MsgBox.Open(eMsgBoxType.OneButton,
                                                                KW.Get("STR_MESSAGE_90"),
                                                                "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
                                                                return;
                                                            }
                                                            break;
                        case eQuestNaviType.Raid:           if(!Stage.CheckContentsClear(eStageType.Raid))
                                                            {
                                                                MsgBox.Open(eMsgBoxType.OneButton,
                                                                KW.Get("STR_MESSAGE_91"),
                                                                "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
                                                                return;
                                                            }
                                                            break;
                        case eQuestNaviType.Labyrinth:      if (!Stage.CheckContentsClear(eStageType.Labyrinth))
                                                            {
                                                                MsgBox.Open(eMsgBoxType.OneButton,
                                                                KW.Get("STR_MESSAGE_92"),
                                                                "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
                                                                return;
                                                            }
                                                            break;

                        case eQuestNaviType.Guild:
                        case eQuestNaviType.GuildRaid:
                        case eQuestNaviType.GuildWar:
                            {
                                if (!Guild.IsGuild())
                                {
                                    MsgBox.Open(eMsgBoxType.OneButton,
                                    KW.Get("STR_QUEST_07"),
                                    "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
                                    return;
                                }
                            }
                            break;
                    }

                    // Once the checks pass, the same confirmation rule as Stage and Store applies
                    // before any move.
                    if (!MsgBox.bShow)
                    {
                        MsgBox.Open(eMsgBoxType.TwoButton,
                                                        KW.Get("STR_MESSAGE_87"),
                                                        "default", eCmd.QU_QuestNavi, eCmd.CloseMsgBox);
                        if (MsgBox.Btn != null)
                            MsgBox.Btn[0].aCmdValue[0] = nUIIdx;
                        return;
                    }
                }
                break;
        }

        //
        switch(User.QuestInfo[(int)e][nSlotIdx].m_Tbl.eNaviType)
        {
            // An invalid clear code is logged, but the search still runs. It then matches only a
            // stage whose code equals that value.
            case eQuestNaviType.Stage:  string strStageCode = User.QuestInfo[(int)e][nSlotIdx].m_Tbl.strClearCode;
                                        if (strStageCode == Invalid.INT_STR)
                                            CpDebug.Log("Stage Code wrong - code : " + strStageCode);

                                        for (int i = 0; i < User.aArea.Count; ++i)
                                        {
                                            for (int k = 0; k < User.aArea[i].aStage.Count; ++k)
                                            {
                                                if (User.aArea[i].aStage[k].code == strStageCode)
                                                {
                                                    // A matching stage that is locked ends the
                                                    // navigation with no message.
                                                    if (!User.aArea[i].aStage[k].bUnlock)
                                                        return;

                                                    // The area, stage codes and stage are set before the
                                                    // scene changes, so the world UI opens on the target
                                                    // stage.
                                                    User.CurArea = User.aArea[i];
                                                    Stage.m_strStageCode = strStageCode;
                                                    Stage.m_strAreaCode = User.CurArea.code;
                                                    Stage.m_Stage = User.aArea[i].aStage[k];
                                                    SceneMgr.ChangeScene(eScene.Lobby, eUI.World, true, 1);

                                                    return;
                                                }
                                            }
                                        }
                                        break;
            case eQuestNaviType.Store:      break;
            // Store does nothing here. Every other navi type is passed to
            // TooltipExplore.MoveToStage.
            default:                        TooltipExplore.MoveToStage(User.QuestInfo[(int)e][nSlotIdx].m_Tbl.eNaviType);     break;
        }
    }
}

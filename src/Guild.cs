/*
 * Keeps the client's guild state in static fields and moves it between the game server and the
 * guild windows. Send methods post requests on LINE.GAME, many of them after checking local state
 * first: membership, grade from m_MemberList, money, or whether a message box is showing. Recv
 * methods take the server reply by ref, rebuild or patch the static lists, and refresh any window
 * whose stored reference is non-null. Some flows chain requests: the war info view asks for the
 * battle rooms, then the player's own guild, then the enemy guild, and each handler reads what the
 * step before it stored. Confirm-style actions take two calls: the first opens a message box, and
 * the second sends the request.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using NETWORK;
using NETWORK.Protocol;

/// <summary>
/// Used only through static members, and no instance is created here; every window reference and
/// list lives for the whole session.
/// </summary>
public class Guild {

    /// <summary>
    /// Page indexes for the guild window, passed around as int nState. CNT is not a page; it is
    /// written into CpUI_Guild.m_UIState before refreshes so the stored state differs from every
    /// real page.
    /// </summary>
    public enum eUIGuild
    {
        Find = 0,
        Create = 1,
        FindInfo = 2,
        FindWarInfo = 3,
        Lobby = 4,

        CNT = 5,
    }

    /// <summary>
    /// Numbered like System.DayOfWeek, Sunday 0 to Saturday 6, so RecvGuild_RaidEnterRes can cast a
    /// DayOfWeek straight to it. CNT marks m_eToday as not yet known.
    /// </summary>
    public enum eUIGuildDay
    {
        Sunday = 0,
        Monday = 1,
        Tuesday = 2,
        Wednesday = 3,
        Thursday = 4,
        Friday = 5,
        Saturday = 6,

        CNT = 7,
    }

    /// <summary>
    /// Pages of the guild manager window. GuildMGROpen treats Ask differently from the others
    /// because it first fetches the join request list from the server.
    /// </summary>
    public enum eUIGuildManager
    {
        Manager = 0,
        Attend = 1,
        Contribute = 2,
        Ask = 3,

        CNT = 4,
    }

    /// <summary>
    /// Picks the comparer that GuildMemverSorting applies to m_MemberList.
    /// </summary>
    public enum eMemberSorting
    {
        Grade = 0,
        Lv = 1,
        Conncting = 2,

        CNT = 3,
    }

    /// <summary>
    /// Compared with m_Guild.byWarState. Ask is set after a matching reply. Fight lets
    /// SendGuildWarMatching skip straight to the battle room. Any value other than Normal blocks
    /// kicking members and stops a master from leaving.
    /// </summary>
    public enum eGuildWarState
    {
        Normal = 0,
        Ask = 1,
        Fight = 2,
    }

    public enum eGuildLogType
    {
        GuildWarResult = 0,
        GuildWarMemberResult = 1,
    }

//------------------------------------------------------------------------------
// 길드 데이터.
    public static List<GUILD_MEMBER_DATA>    m_MemberList = new List<GUILD_MEMBER_DATA>();        // 길드 멤버리스트
    /// <summary>
    /// Shared by the recommendation reply and the name-search reply (RecvFindGuild), each of which
    /// replaces its contents. Join failures remove entries from it by name.
    /// </summary>
    public static List<GUILD_DATA> m_RecommendList = new List<GUILD_DATA>();                    // 길드 추천리스트

    /// <summary>
    /// Built with the bool constructor as an empty placeholder, and reset the same way when the
    /// player leaves or is kicked.
    /// </summary>
    public static GUILD_DATA m_Guild = new GUILD_DATA( true );                                     // 인포에서 받은 길드 데이터

    public static List<GUILD_MEMBER_DATA>    m_FindMemberList = new List<GUILD_MEMBER_DATA>();        // 찾기시 길드 멤버리스트
    public static GUILD_DATA m_FindGuild = new GUILD_DATA( true );                                     // 찾기시 받은 길드 데이터

    public static List<GUILD_MEMBER_DATA> m_AskList = new List<GUILD_MEMBER_DATA>();               // 길드 가입 신청 리스트

    /// <summary>
    /// Each window reference is set from that window's Show return value. Handlers read null as
    /// "window not open" and skip the refresh.
    /// </summary>
    public static CpUI_Guild m_CpUI_Guild;                                                      // 길드UI
    public static CpUI_LobbyGuild m_CpUI_LoobyGuild;                                            // 길드로비UI.
    public static CpUI_Guild_Manager m_CpUI_Guild_Manager;                                      // 길드매니져UI.
    public static CpUI_Guild_Store m_CpUI_Guild_Store;                                          // 길드상점UI
    public static CpUI_Guild_Skill m_CpUI_Guild_Skill;                                          // 길드스킬UI.
    public static CpUI_Guild_War m_CpUI_Guild_War;                                              // 길드전UI.
    public static CpUI_Guild_Raid m_CpUI_Guild_Raid;                                            // 길드공략UI.
    public static CpUI_Guild_War_Info m_CpUI_Guild_War_Info;                                    // 길드전 정보UI.

    /// <summary>
    /// Set in SendGuild_WarEnemyParty and sent as the target by SendGuild_WarEnemyCheck, so the
    /// check has to follow a party request.
    /// </summary>
    public static string m_strEnemyName;                                                        // 길드전 상대 이름.
    
    public static List<CStoreData> m_aStoreData = new List<CStoreData>();                       // 길드상점 데이터.

    public static List<CSkillData> m_aGuildSkillData = new List<CSkillData>();                  // 길드스킬 데이터.
    public static List<CGuildSkillData> m_aHaveGuildSkill = new List<CGuildSkillData>();        // 길드스킬(길드가 갖고있는)
    /// <summary>
    /// Set only when a recommendation or search reply holds at least one guild. While it is true,
    /// GuildOpen reuses the cached list without asking the server.
    /// </summary>
    private static bool m_bRecommend = false;                                                   // 추천길드 받았는지

    /// <summary>
    /// Set true by RecvGuildInfo when it opens the lobby; GuildOpen then goes to the lobby without
    /// a new request. A secede or a server kick sets it back to false.
    /// </summary>
    public static bool m_bGuildLoading = false;                                     // 길드 로딩중

    /// <summary>
    /// Guards GuildSkillLoad together with a non-empty m_aGuildSkillData. Nothing in this class
    /// resets it, so after a load that found entries the table is read only once.
    /// </summary>
    private static bool m_bSkillLoadng = false;                                                 // 스킬로딩중

    public static List<GUILD_RANK_DATA> m_aGuildRankData = new List<GUILD_RANK_DATA>();         // 길드 랭킹리스트
    public static GUILD_RANK_DATA m_MyGuildRankData = new GUILD_RANK_DATA();                    // 내길드 정보

    public static List<CGWarRewData> m_aGuildWarRewData = new List<CGWarRewData>();             // 보상데이터

    public static List<GUILD_LOG_DATA> m_aGuildWarLogData = new List<GUILD_LOG_DATA>();         // 로그데이터

    public static List<GUILD_RANK_DATA> m_aGuildRaidRankData = new List<GUILD_RANK_DATA>();         // 레이드 길드 랭킹리스트
    public static GUILD_RANK_DATA m_MyGuildRaidRankData = new GUILD_RANK_DATA();                    // 내길드 정보

    public static GUILD_DATA m_WarGuild = new GUILD_DATA( true );                               // 길드전에 상대 길드.
    public static List<GUILD_MEMBER_DATA> m_WarMemberList = new List<GUILD_MEMBER_DATA>();      // 길드전에(찾기) 길드 멤버리스트.
    /// <summary>
    /// RecvGuildWarMyGuild puts the same GUILD_MEMBER_DATA objects in this list and in
    /// m_MemberList, so a change to an entry shows in both lists.
    /// </summary>
    public static List<GUILD_MEMBER_DATA> m_MyWarMemberList = new List<GUILD_MEMBER_DATA>();    // 내길드배틀룸에 등록된 멤버 리스트.
    /// <summary>
    /// Both rooms are replaced by RecvGuildWarBattleRoom. Their aUserData names decide which
    /// members enter m_MyWarMemberList and m_WarMemberList.
    /// </summary>
    public static GUILD_BATTLE_ROOM_DATA m_MyBattleRoom = new GUILD_BATTLE_ROOM_DATA( true );   // 내 길드배틀룸.
    public static GUILD_BATTLE_ROOM_DATA m_WarBattleRoom = new GUILD_BATTLE_ROOM_DATA( true );  // 길드전에 상대 길드 배틀룸.

    public static byte m_byGW_WinNeedSetCnt = 3;                                                // 이겨야 하는 최소 콧트
    public static byte m_byGW_CurSet = 0;                                                       // 현제 세트
    public static byte m_byGW_AllyWinSetCnt = 0;                                                // 아군 이긴갯수.
    public static byte m_byGW_EnemyWinSetCnt = 0;                                               // 적군 이긴 갯수.
    public static byte m_byGW_AllyPartyIdx = 0;                                                 // 아군 파티.
    public static byte m_byGW_EnemyPartyIdx = 0;                                                // 적군 파티.

    /// <summary>
    /// Reused for each opponent. SendGuild_WarEnemyParty calls Init on it before asking for a new
    /// opponent, and the match-party handlers fill its three parties.
    /// </summary>
    public static CGWUserInfo m_WarEnemyParty = new CGWUserInfo();                              // 대전 상대방 파티 데이터.

//------------------------------------------------------------------------------
// init
    public static void Init() {}
//------------------------------------------------------------------------------
// Sort
    public static void UpdateList_ItemSort(byte byType)
    {
        if (byType == 0)    // 아군
        {
            Comparison<GUILD_MEMBER_DATA> comp = new Comparison<GUILD_MEMBER_DATA>(Sort_ArenaRankPointAlly);
            m_MyWarMemberList.Sort(comp);    
        }
        else                // 적군
        {
            Comparison<GUILD_MEMBER_DATA> comp = new Comparison<GUILD_MEMBER_DATA>(Sort_ArenaRankPointEnemy);
            m_WarMemberList.Sort(comp);
        }
    }

    /// <summary>
    /// Linear scan of the enemy battle room for an exact name match, returning that slot's byFlag.
    /// A name that is not in the room returns 0, the same value as a slot whose flag is 0.
    /// </summary>
    public static int FindWarGuildUserFlag(string name)
    {
        int nFlag = 0;
        for (int i = 0; i < GameDefine.MAX_GUILD_BATTLE_ROOM_USER; ++i )
        {
            if (m_WarBattleRoom.aUserData[i].szUser == name)
            {
                nFlag = m_WarBattleRoom.aUserData[i].byFlag;
                break;
            }
        }
        return nFlag;
    }

    /// <summary>
    /// After the null rules, members whose enemy battle-room flag is 0 go back first, then members
    /// with nArenaRank 0, and the rest sort ascending by nArenaRank, so rank 1 comes before rank 4.
    /// Each comparison scans the battle room up to twice.
    /// </summary>
    public static int Sort_ArenaRankPointEnemy(GUILD_MEMBER_DATA lhs, GUILD_MEMBER_DATA rhs)
    {
        if (lhs == null && rhs == null)
            return 0;   // 서로 교환하지 않음
        if (lhs != null && rhs == null)
            return 1;   // lhs를 rhs 다음에 놓음.
        if (lhs == null && rhs != null)
            return -1;  // lhs를 rhs 이전에 놓음.

        // The flag test runs before the rank test. A flagged member with rank 0 therefore still
        // sorts ahead of an unflagged member with rank 1, because the rhs flag check returns -1
        // first.
        if (FindWarGuildUserFlag(lhs.szName) == 0)
            return 1;
        if (FindWarGuildUserFlag(rhs.szName) == 0)
            return -1;

        if (lhs.nArenaRank == 0)
            return 1;   // 데이터 없으면 맨뒤로.
        if (rhs.nArenaRank == 0)
            return -1;  // 데이터 없으면 맨뒤로.

        if (lhs.nArenaRank == rhs.nArenaRank)
            return 0;   // 서로 교환하지 않음.
        return lhs.nArenaRank > rhs.nArenaRank ? 1 : -1;
    }

    /// <summary>
    /// Same ordering as the enemy comparer without the battle-room flag step: rank 0 goes last, and
    /// the rest sort ascending by nArenaRank.
    /// </summary>
    public static int Sort_ArenaRankPointAlly(GUILD_MEMBER_DATA lhs, GUILD_MEMBER_DATA rhs)
    {
        if (lhs == null && rhs == null)
            return 0;   // 서로 교환하지 않음.
        if (lhs != null && rhs == null)
            return 1;   // lhs를 rhs 다음에 놓음.
        if (lhs == null && rhs != null)
            return -1;  // lhs를 rhs 이전에 놓음.

        if (lhs.nArenaRank == 0)
            return 1;   // 데이터 없으면 맨뒤로.
        if (rhs.nArenaRank == 0)
            return -1;  // 데이터 없으면 맨뒤로.

        if (lhs.nArenaRank == rhs.nArenaRank)
            return 0;   // 서로 교환하지 않음.
        return lhs.nArenaRank > rhs.nArenaRank ? 1 : -1;
    }

    /// <summary>
    /// Sorts ascending by nGrade: with grades 3 and 1, the member with 1 is placed first, because
    /// lhs &gt; rhs returns 1. In all these comparers null entries sort before non-null ones.
    /// </summary>
    public static int Sort_Guild_Grade(GUILD_MEMBER_DATA lhs, GUILD_MEMBER_DATA rhs)
    {
        if (lhs == null && rhs == null)
            return 0;   // 서로 교환하지 않음
        if (lhs != null && rhs == null)
            return 1;   // lhs를 rhs 다음에 놓음.
        if (lhs == null && rhs != null)
            return -1;  // lhs를 rhs 이전에 놓음.

        if (lhs.nGrade == rhs.nGrade)
            return 0;   // 서로 교환하지 않음.
        return lhs.nGrade > rhs.nGrade ? 1 : -1;    // 높은 수가 먼저.
    }
    
    /// <summary>
    /// Sorts descending by byLv, so level 30 comes before level 12. A byLv of 0 counts as no data
    /// and goes to the back.
    /// </summary>
    public static int Sort_Guild_Lv(GUILD_MEMBER_DATA lhs, GUILD_MEMBER_DATA rhs)
    {
        if (lhs == null && rhs == null )
            return 0;   // 서로 교환하지 않음.
        if (lhs != null && rhs == null)
            return 1;   // lhs를 rhs 다음에 놓음.
        if (lhs == null && rhs != null)
            return -1;  // lhs를 rhs 이전에 놓음.

        if (lhs.byLv == 0)
            return 1;   // 데이터 없으면 맨뒤로.
        if (rhs.byLv == 0)
            return -1;  // 데이터 없으면 맨뒤로.

        if (lhs.byLv == rhs.byLv)
            return 0;   // 서로 교환하지 않음.
        return lhs.byLv < rhs.byLv ? 1 : -1;
    }

    /// <summary>
    /// Sorts descending by nLastLogin: a larger value sorts first, so 1700 comes before 1200.
    /// </summary>
    public static int Sort_Guild_Conncting(GUILD_MEMBER_DATA lhs, GUILD_MEMBER_DATA rhs)
    {
        if (lhs == null && rhs == null)
            return 0;   // 서로 교환하지 않음.
        if (lhs != null && rhs == null)
            return 1;   // lhs를 rhs 다음에 놓음.
        if (lhs == null && rhs != null)
            return -1;  // lhs를 rhs 이전에 놓음.

        if (lhs.nLastLogin == rhs.nLastLogin)
            return 0;   // 서로 교환하지 않음.
        return lhs.nLastLogin < rhs.nLastLogin ? 1 : -1;
    }

    /// <summary>
    /// Re-sorts m_MemberList in place. Does nothing when the manager window is closed or when type
    /// already equals CpUI_Guild_Manager.m_SortingState. m_SortingState is only read here, never
    /// written. CNT matches no case and leaves the order as it is.
    /// </summary>
    public static void GuildMemverSorting(eMemberSorting type)
    {
        if (m_CpUI_Guild_Manager == null)
            return;

        if (CpUI_Guild_Manager.m_SortingState == type)
            return;

        switch (type)
        {
            case eMemberSorting.Grade:
                {
                    Comparison<GUILD_MEMBER_DATA> comp = new Comparison<GUILD_MEMBER_DATA>(Sort_Guild_Grade);
                    m_MemberList.Sort(comp);
                }
                break;
            case eMemberSorting.Lv:
                {
                    Comparison<GUILD_MEMBER_DATA> comp = new Comparison<GUILD_MEMBER_DATA>(Sort_Guild_Lv);
                    m_MemberList.Sort(comp);
                }
                break;
            case eMemberSorting.Conncting:
                {
                    Comparison<GUILD_MEMBER_DATA> comp = new Comparison<GUILD_MEMBER_DATA>(Sort_Guild_Conncting);
                    m_MemberList.Sort(comp);
                }
                break;
        }
    }
//------------------------------------------------------------------------------

//------------------------------------------------------------------------------
// 길드스킬 로드. ( 테이블 데이터 )
    public static void GuildSkillLoad()
    {
        if (m_bSkillLoadng == true && m_aGuildSkillData.Count >= 1 )
            return;

        m_bSkillLoadng = true;

        m_aGuildSkillData = new List<CSkillData>();
        CSkillData data = SkillTbl.GetData("GuildS000");
        if (data != null && data.nContents != -1)
            m_aGuildSkillData.Add(data);
        data = SkillTbl.GetData("GuildS001");
        if (data != null && data.nContents != -1)
            m_aGuildSkillData.Add(data);
        data = SkillTbl.GetData("GuildS002");
        if (data != null && data.nContents != -1)
            m_aGuildSkillData.Add(data);
        data = SkillTbl.GetData("GuildS003");
        if (data != null && data.nContents != -1)
            m_aGuildSkillData.Add(data);
        data = SkillTbl.GetData("GuildS004");
        if (data != null && data.nContents != -1)
            m_aGuildSkillData.Add(data);
        data = SkillTbl.GetData("GuildS005");
        if (data != null && data.nContents != -1)
            m_aGuildSkillData.Add(data);
        data = SkillTbl.GetData("GuildS006");
        if (data != null && data.nContents != -1)
            m_aGuildSkillData.Add(data);
        data = SkillTbl.GetData("GuildS007");
        if (data != null && data.nContents != -1)
            m_aGuildSkillData.Add(data);
        data = SkillTbl.GetData("GuildS008");
        if (data != null && data.nContents != -1)
            m_aGuildSkillData.Add(data);
        data = SkillTbl.GetData("GuildS009");
        if (data != null && data.nContents != -1)
            m_aGuildSkillData.Add(data);
        data = SkillTbl.GetData("GuildS010");
        if (data != null && data.nContents != -1)
            m_aGuildSkillData.Add(data);
        data = SkillTbl.GetData("GuildS011");
        if (data != null && data.nContents != -1)
            m_aGuildSkillData.Add(data);
        data = SkillTbl.GetData("GuildS012");
        if (data != null && data.nContents != -1)
            m_aGuildSkillData.Add(data);
        data = SkillTbl.GetData("GuildS013");
        if (data != null && data.nContents != -1)
            m_aGuildSkillData.Add(data);
        data = SkillTbl.GetData("GuildS014");
        if (data != null && data.nContents != -1)
            m_aGuildSkillData.Add(data);
    }

//------------------------------------------------------------------------------

//------------------------------------------------------------------------------
// Open Close
    public static void Show(bool bShow, int nState = 0, bool bDestroyImmediately = false)
    {
        // Routes by page. Find, Create, FindInfo and FindWarInfo all go to the single CpUI_Guild
        // window with nState passed on. Lobby ignores nState and bDestroyImmediately. Other
        // values, including CNT, do nothing. Each call overwrites the stored window reference.
        eUIGuild state = (eUIGuild)nState;

        switch (state)
        {
            case eUIGuild.Find:
            case eUIGuild.Create:
            case eUIGuild.FindInfo:
            case eUIGuild.FindWarInfo:
                m_CpUI_Guild = CpUI_Guild.Show(bShow, nState, bDestroyImmediately);
                break;
            case eUIGuild.Lobby:
                // Loading skills first means m_aGuildSkillData is filled before the lobby window
                // is created.
                GuildSkillLoad();
                m_CpUI_LoobyGuild = CpUI_LobbyGuild.Show(bShow);
                break;
        }
    }

    public static void GuildManagerShow(bool bShow, int nState = 0, bool bDestroyImmediately = false)
    {
        // The Recv handlers test this stored reference before touching the manager window.
        m_CpUI_Guild_Manager = CpUI_Guild_Manager.Show(bShow, nState, bDestroyImmediately);
    }

    public static void GuildOpen(int nState = 0)
    {

        // Only the Find page has extra logic; every other page is shown directly. For Find, a
        // guild member goes to the lobby and a player without a guild gets the recommendation
        // list. Each path first asks the server unless the data is already cached in
        // m_bGuildLoading or m_bRecommend.
        eUIGuild state = (eUIGuild)nState;

        switch (state)
        {
            case eUIGuild.Find:
                if (Guild.IsGuild())
                {
                    if (m_bGuildLoading)    // 로딩이 되 있으면.
                    {
                        UIMgr.Show(eUI.Guild, (int)eUIGuild.Lobby, true);
                    }
                    else
                    {
                        // Shows the waiting indicator and asks for guild info. RecvGuildInfo is
                        // where m_bGuildLoading is set and the lobby opened. This request goes out
                        // as MSGT.USER, unlike the other guild requests in this class, which use
                        // MSGT.GUILD.
                        Connecting.Show(true);
                        GUILD_INFO_REQ_C_TO_S send = new GUILD_INFO_REQ_C_TO_S(true);
                        send.nSeq = User.data.m_nGuildChannel;
                        send.szGuildName = User.data.m_szGuildName;
                        Net.Send(LINE.GAME, MSGT.USER, (int)eUserLogic.GuildInfoReq, send);
                    }
 
                }
                else
                {
                    if (m_bRecommend)  // 추천길드 이미 받았다면
                    {
                        UIMgr.Show(eUI.Guild, (int)eUIGuild.Find, true);
                        
                    }
                    else
                    {
                        // RecvGuildRecommend stores the list, sets m_bRecommend and opens the Find
                        // page.
                        Connecting.Show(true);
                        GUILD_RECOMMEND_REQ_C_TO_S send = new GUILD_RECOMMEND_REQ_C_TO_S(true);
                        Net.Send(LINE.GAME, MSGT.GUILD, (int)eGuildLogic.RecommendReq, send);
                    }
                }
                break;
            default:
                UIMgr.Show(eUI.Guild, nState, true);
                break;
        }
    }

    public static void GuildMGROpen(int nState = 0)
    {
        // Manager, Attend and Contribute open directly. Ask sends the ask-list request, and
        // RecvGuildAskList refreshes the Ask page when the reply arrives. SendGuildAskList does
        // nothing when the manager window is not open.
        eUIGuildManager state = (eUIGuildManager)nState;

        switch (state)
        {
            case eUIGuildManager.Manager:
            case eUIGuildManager.Attend:
            case eUIGuildManager.Contribute:
                UIMgr.Show(eUI.GuildManager, nState, true);
                break;
            case eUIGuildManager.Ask:
                SendGuildAskList();
                break;
        }
    }

    public static void GuildWarOpen(bool bShow, int nValue = 0)
    {
        // These Open wrappers each store the window reference returned by Show. The handlers below
        // test that reference before refreshing the window.
        m_CpUI_Guild_War = CpUI_Guild_War.Show(bShow, nValue);
    }

    public static void GuildStoreOpen(bool bShow)
    {
        m_CpUI_Guild_Store = CpUI_Guild_Store.Show(bShow);
    }

    public static void GuildSkillOpen(bool bShow)
    {
        m_CpUI_Guild_Skill = CpUI_Guild_Skill.Show(bShow);
    }

    public static void GuildRaidOpen(bool bShow, int nValue = 0)
    {
        m_CpUI_Guild_Raid = CpUI_Guild_Raid.Show(bShow,nValue);
    }

    public static void GuildWarInfoOpen(bool bShow)
    {
        m_CpUI_Guild_War_Info = CpUI_Guild_War_Info.Show(bShow);
    }
//------------------------------------------------------------------------------

//------------------------------------------------------------------------------
// Utill.

// 현제 길드인터페이스 여는지 체크 - 현제 길드에 속해있는지.
    public static bool IsGuild()
    {
        // Membership comes from User.data, not from m_MemberList: it needs both a non-zero guild
        // channel and a non-empty guild name. The join, kick, secede and refusal handlers keep
        // those two fields in step.
        if (User.data.m_nGuildChannel == 0 || User.data.m_szGuildName == string.Empty)
            return false;
        return true;
    }


    /// <summary>
    /// Finds the player's own entry by character name and casts its nGrade. An empty roster, or one
    /// without the player, returns eGD_CNT. eGD_CNT matches neither master nor vice master, so
    /// every grade-gated Send method refuses.
    /// </summary>
    public static eGuildGrade GetGuildGrade()
    {
        for (int i = 0; i < m_MemberList.Count; i++)
        {
            if ( m_MemberList[i].szName == User.data.chName)
            {
                return (eGuildGrade)m_MemberList[i].nGrade;
            }
        }
        return eGuildGrade.eGD_CNT;
    }

    /// <summary>
    /// Same lookup as GetGuildGrade for any name. eGD_CNT means the name is not in m_MemberList;
    /// the match is exact and case-sensitive.
    /// </summary>
    public static eGuildGrade WhatIsHisGrade(string name)
    {
        for (int i = 0; i < m_MemberList.Count; i++)
        {
            if (m_MemberList[i].szName == name)
            {
                return (eGuildGrade)m_MemberList[i].nGrade;
            }
        }
        return eGuildGrade.eGD_CNT;
    }

    public static bool IsMyGuild(string name)
    {
        for (int i = 0; i < m_MemberList.Count; i++)
        {
            if (m_MemberList[i].szName == name)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Returns the roster object itself, so callers that write to it, such as
    /// RecvGuild_InitRemainRaidCntRes, change m_MemberList directly. Returns null when the player
    /// is not listed.
    /// </summary>
    public static GUILD_MEMBER_DATA GetMyGuildInfo()
    {
        for (int i = 0; i < m_MemberList.Count; i++)
        {
            if (m_MemberList[i].szName == User.data.chName)
            {
                return m_MemberList[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Counts vice masters in the roster and returns false once the count reaches
    /// eMaxGuildRank.ViceMaster. True means one more could be appointed.
    /// </summary>
    public static bool ViceMasterCheck()
    {
        int iIndex = 0;
        for (int i = 0; i < m_MemberList.Count; i++)
        {
            if (m_MemberList[i].nGrade == (int)eGuildGrade.eGD_ViceMaster)
            {
                ++iIndex;
            }
        }

        if (iIndex >= (int)eMaxGuildRank.ViceMaster)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Rebuilds m_aHaveGuildSkill from m_Guild.aSkill, keeping only indexes whose level is above 0.
    /// For example, aSkill {0,2,0,1,0,...} yields (index 1, level 2) and (index 3, level 1).
    /// Nothing in this class calls it after skill replies, so a caller has to run it again after
    /// m_Guild changes.
    /// </summary>
    public static void SetHaveGuildSkill()
    {
        m_aHaveGuildSkill = new List<CGuildSkillData>();

        for (int i = 0; i < (int)eMaxGuildSkill.eCNT; i++)
        {
            if (m_Guild.aSkill[i] > 0)
            {
                CGuildSkillData GuildSkill = new CGuildSkillData();
                GuildSkill.nIndex = i;
                GuildSkill.bySkillLv = m_Guild.aSkill[i];
                m_aHaveGuildSkill.Add(GuildSkill);
            }
        }
    }

    /// <summary>
    /// Pairs a position in m_Guild.aSkill with that skill's level.
    /// </summary>
    public class CGuildSkillData 
    {
        public int nIndex;
        public byte bySkillLv;
    }

    // 길드전 상대 유저 정보.
    public class CGWUserInfo
    {
        public int nLv;
        public string strName;
        public CPartyInfo m_Party;

        /// <summary>
        /// Allocates a CUnitInfo for each of the 5 parties by 6 slots. The match-party handlers can
        /// then call UpdateData and UpdateEquipData on any unit in parties 0 to 2 without creating
        /// it first.
        /// </summary>
        public CGWUserInfo()
        {
            m_Party = new CPartyInfo();
            for (int i = 0; i < 5; i++)
            {
                for (int j = 0; j < 6; j++)
                {
                    m_Party[i][j].unit = new CUnitInfo();
                }
            }
        }

        /// <summary>
        /// The party CPartyInfo treats as current; LeaderIdx looks only at this one.
        /// </summary>
        public CPartyInfo.CParty CurParty
        {
            get { return m_Party.CurParty; }
        }

        /// <summary>
        /// Index of the first of the 6 slots with bLeader set, or -1 when none is.
        /// </summary>
        public int LeaderIdx
        {
            get
            {
                for (int i = 0; i < 6; i++)
                {
                    if (CurParty[i].bLeader)
                        return i;
                }
                return -1;
            }
        }

        /// <summary>
        /// Called by SendGuild_WarEnemyParty before each new opponent request, so one opponent's
        /// name and level do not carry over to the next.
        /// </summary>
        public void Init()
        {
            nLv = 0;
            strName = string.Empty;
            m_Party.Init(false);
        }
    }


    // 길드상점 슬롯을 선택했을때.
    public static void GuildStoreSelectSlot(int nValue)
    {
        // nValue is a slot in the store list widget. GetDataIdx turns it into an index into
        // m_aStoreData, whose nIdx then selects the store table row.
        int idx = m_CpUI_Guild_Store.m_CpUIList.GetDataIdx(nValue);

        CStoreData data = StoreTbl.GetData(m_aStoreData[idx].nIdx);

        if (data == null)
            return;

        // Store.m_StoreData is set before the point, inventory and money checks, so it keeps this
        // item even when a check stops the purchase.
        Store.m_StoreData = data;

        // A player not found in the roster stops here without a message.
        GUILD_MEMBER_DATA myInfo = GetMyGuildInfo();
        if (myInfo == null)
            return;

        if (data.nGuildPoint > myInfo.nGuildPoint)   // 명예가 부족하면.
        {
            MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_GUILD82"), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
            return;
        }

        if (Store.InvenCheck(data) == false)
            return;

        if (Store.CheckMoney(data) == false)
            return;

        // The confirm box carries eCmd.UseStore and opens only when no other message box is up.
        // Nothing is sent from this method.
        if (MsgBox.bShow == false)
        {
            if (data != null)
            {
                MsgBox.Open(eMsgBoxType.GuildStore, KW.Get("STR_MESSAGE_27_16"), data.Name[(int)Main.m_eLanguage], eCmd.UseStore, eCmd.CloseMsgBox, "default", "default", "default", (int)data.fValue, -1, data.IconCode);
                return;
            }
        }
    }
//------------------------------------------------------------------------------


//------------------------------------------------------------------------------
// 길드전 시작

    public static void StartGuildWar()
    {
        // Enters the fixed stage code GuildWar0. RecvGuildWarEnemyCheckData calls this once the
        // server accepts the chosen enemy.
        CStageData tbl = StageTbl.GetData("GuildWar0");
        if (tbl == null)
        {
            CpDebug.Log("Battle Arena Table is null - Call by DC");
            return;
        }
        else
        {
            // User.CurArea is cleared before Stage.m_Stage is replaced and the enter request is
            // sent.
            User.CurArea = null;
            Stage.m_Stage = new CStage() { tbl = tbl, code = tbl.Code };
            Stage.SendEnterStage(true);
        }
    }

    public static bool GetWarTime()
    {
        // Returns true while the remaining seconds are positive. Remaining is 25200 + nWarTime
        // minus (m_tLoginServerTime + realtimeSinceStartup - m_tLoginClientTime). Example:
        // nWarTime 1000, login server time 5000, login client time 100 and realtime 200 give 25200
        // - 5000 + 100 + 1000 - 200 = 21100, so the result is true.
        long tRemainTime = 25200 - User.m_tLoginServerTime + User.m_tLoginClientTime + m_MyBattleRoom.nWarTime - (long)Time.realtimeSinceStartup;
        if (tRemainTime <= 0)
            return false;
        return true;
    }
//------------------------------------------------------------------------------

//------------------------------------------------------------------------------
// Recv Data
    public static void RecvGuildInfo( ref GUILD_INFO_RES_S_TO_C recv )
    {
        // The guild and roster are reset before reading. A reply with nCnt 0 therefore leaves an
        // empty placeholder guild and roster, opens no window and does not set m_bGuildLoading.
        m_Guild = new GUILD_DATA(true);
        m_MemberList = new List<GUILD_MEMBER_DATA>();

        if ( recv.nCnt > 0 )
        {
            m_Guild = new GUILD_DATA( recv.GuildData );
            // Entries past GameDefine.MAX_GUILD are ignored even when nCnt is larger, and a blank
            // name marks an unused slot.
            for ( int i = 0 ; i < recv.nCnt ; i++)
            {
                if (i >= GameDefine.MAX_GUILD)
                    break;
                if (recv.aGuildMemberData[i].szName == string.Empty)
                    continue;

                GUILD_MEMBER_DATA NewData = new GUILD_MEMBER_DATA(recv.aGuildMemberData[i]);
                m_MemberList.Add( NewData );
            }

            // A creation result also carries the new money balance, which replaces
            // User.data.nMoney.
            if (recv.nResult == (int)NET_RESULT.RES_GUILD_CREATE_SUCCESS)
            {
                User.data.nMoney = recv.nMoney;
                MsgBox.Open(eMsgBoxType.OneButton, string.Format(KW.Get("STR_MSG_GUILD44"), m_Guild.szName), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox);   // 길드 설립 완료 메세지
            }

            if ( recv.nResult == (int)NET_RESULT.RES_GUILD_INFO_SUCCESS )
            {
                MsgBox.Open(eMsgBoxType.OneButton, string.Format(KW.Get("STR_MSG_GUILD41"), m_Guild.szName), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox);   // 길드 접속 완료 메세지
            }

            // On either success the guild's channel and name are copied into User.data, which
            // makes IsGuild true. The create page is then closed and guild chat connected.
            if ( recv.nResult == (int)NET_RESULT.RES_GUILD_INFO_SUCCESS || recv.nResult == (int)NET_RESULT.RES_GUILD_CREATE_SUCCESS )
            {
                User.data.m_nGuildChannel = Guild.m_Guild.nSeq;
                User.data.m_szGuildName = Guild.m_Guild.szName;

                Guild.Show( false, (int)Guild.eUIGuild.Create, false );

                Chatting.ConnectGuildChannel();
            }
            // The lobby opens for every reply that has members, whatever nResult is.
            UIMgr.Show( eUI.Guild, (int)Guild.eUIGuild.Lobby, true );
            m_bGuildLoading = true;
        }
    }

    public static void RecvGuildRecommend( ref GUILD_RECOMMEND_RES_S_TO_C recv )
    {
        // The list is rebuilt from scratch: slots with nSeq 0 are skipped and at most
        // MAX_RECOMMEND_LIST are read. An empty reply leaves m_bRecommend as it was, so if it was
        // false GuildOpen asks again next time.
        m_RecommendList = new List<GUILD_DATA>();

        if ( recv.nCnt > 0 )
        {
            for ( int i = 0 ; i < recv.nCnt ; i++)
            {
                if (i >= GameDefine.MAX_RECOMMEND_LIST)
                    break;

                if ( recv.aGuildData[i].nSeq == 0 )
                    continue;

                GUILD_DATA NewData = new GUILD_DATA(recv.aGuildData[i]);
                m_RecommendList.Add( NewData );
            }
            m_bRecommend = true;
        }
        Connecting.Show(false);

        // Writing CNT makes the stored state differ from every real page before the Find page is
        // shown.
        CpUI_Guild.m_UIState = eUIGuild.CNT;
        UIMgr.Show(eUI.Guild, (int)eUIGuild.Find, true);
    }

    public static void RecvFindGuild(ref GUILD_INFO_RES_S_TO_C recv)
    {
        // A name search replaces the recommendation list with the one guild found, or with
        // nothing, so the Find page shows the search result instead of the recommendations. The
        // page is refreshed only when the guild window is open.
        m_RecommendList = new List<GUILD_DATA>();

        if (recv.nCnt > 0)
        {
            GUILD_DATA NewData = new GUILD_DATA(recv.GuildData);
            m_RecommendList.Add(NewData);

            m_bRecommend = true;
        }
        Connecting.Show(false);

        if (m_CpUI_Guild != null)
        {
            CpUI_Guild.m_UIState = eUIGuild.CNT;
            m_CpUI_Guild.UpdateUI((int)eUIGuild.Find);
        }
    }

    public static void RecvFindGuildInfo( ref GUILD_INFO_RES_S_TO_C recv )
    {
        // Fills m_FindGuild and m_FindMemberList for the detail view, with the same MAX_GUILD cap
        // and blank-name skip as RecvGuildInfo. The member list is cleared in place.
        m_FindGuild = new GUILD_DATA( true );
        m_FindMemberList.Clear();

        if ( recv.nCnt > 0 )
        {
            m_FindGuild = new GUILD_DATA( recv.GuildData );
            for ( int i = 0 ; i < recv.nCnt ; i++)
            {
                if (i >= GameDefine.MAX_GUILD)
                    break;
                if (recv.aGuildMemberData[i].szName == string.Empty)
                    continue;

                GUILD_MEMBER_DATA NewData = new GUILD_MEMBER_DATA(recv.aGuildMemberData[i]);
                m_FindMemberList.Add( NewData );
            }
        }
        Connecting.Show(false);
        // The guild, war and raid windows all send the same FindInfoReq. When the guild window is
        // closed, the reply opens that window on FindWarInfo instead of refreshing the FindInfo
        // page.
        if (m_CpUI_Guild != null)
        {
            CpUI_Guild.m_UIState = eUIGuild.CNT;
            m_CpUI_Guild.UpdateUI((int)eUIGuild.FindInfo);
        }
        else
        {
            UIMgr.Show(eUI.Guild, (int)eUIGuild.FindWarInfo, true);
        }
    }

    public static void RecvGuildJoin(ref GUILD_JOIN_RES_S_TO_C recv)
    {
        // Handles a join reply by result code, then refreshes the Find page if the guild window is
        // open. ASK_SUCCESS stores the pending guild name, which blocks further join and create
        // requests until it is cleared.
        switch ((NET_RESULT)recv.nResult)
        {
            case NET_RESULT.RES_GUILD_JOIN_ASK_SUCCESS:
                {
                    User.data.m_szAskGuildName = recv.szGuildName;    // 길드 받고있는, 신청하고있는길드
                }
                break;
            case NET_RESULT.RES_GUILD_JOIN_FAILED:
                {
                    // A guild that refused the request or is full is removed from the
                    // recommendation list by name before the message shows.
                    for (int i = 0; i < m_RecommendList.Count; i++)
                    {
                        if (m_RecommendList[i].szName == recv.szGuildName)
                        {
                            m_RecommendList.Remove(m_RecommendList[i]);
                        }
                    }
                    
                    MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MSG_GUILD37"), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
                }
                break;
            case NET_RESULT.RES_GUILD_JOIN_FAILED_MEMBER_MAX:
                {
                    for (int i = 0; i < m_RecommendList.Count; i++)
                    {
                        if (m_RecommendList[i].szName == recv.szGuildName)
                        {
                            m_RecommendList.Remove(m_RecommendList[i]);
                        }
                    }

                    MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MSG_GUILD45"), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
                }
                break;
            case NET_RESULT.RES_GUILD_JOIN_MORE_TIME:
                {
                    // tJoinTime is divided by 3600 with integer division and shown as whole hours,
                    // at least 1. So 1800 gives 0 and is shown as 1, 5400 gives 1, and 9000 gives
                    // 2.
                    long L = recv.tJoinTime / (60 * 60);

                    if (L < 1)
                    {
                        MsgBox.Open(eMsgBoxType.OneButton, string.Format(KW.Get("STR_MSG_GUILD61"), 1), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
                    }
                    else
                    {
                        MsgBox.Open(eMsgBoxType.OneButton, string.Format(KW.Get("STR_MSG_GUILD61"), (int)L), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
                    }
                }
                break;
        }

        if (m_CpUI_Guild != null)
        {
            CpUI_Guild.m_UIState = eUIGuild.CNT;
            m_CpUI_Guild.UpdateUI((int)eUIGuild.Find);
        }
    }

    public static void RecvGuildJoinCancle()
    {
        // Clears the pending request name, so join and create become possible again, and refreshes
        // the Find page if it is open.
        User.data.m_szAskGuildName = string.Empty;

        if (m_CpUI_Guild != null)
        {
            CpUI_Guild.m_UIState = eUIGuild.CNT;
            m_CpUI_Guild.UpdateUI((int)eUIGuild.Find);
        }
    }

    public static void RecvGuildStateChange(ref GUILD_STATE_CHANGE_RES_S_TO_C recv)
    {
        // Stores the new join mode. The manager's auto checkmark turns on for eGDS_Auto and off
        // for eGDS_NotAuto, and any other value leaves it as it is.
        m_Guild.byType = recv.byType;

        if (m_CpUI_Guild_Manager != null)
        {
            if (m_Guild.byType == (int)eGuildState.eGDS_Auto)
            {
                m_CpUI_Guild_Manager.m_goAutoCheckMarck.SetActive(true);
            }
            else if (m_Guild.byType == (int)eGuildState.eGDS_NotAuto)
            {
                m_CpUI_Guild_Manager.m_goAutoCheckMarck.SetActive(false);
            }
        }
    }

    public static void RecvGuildAskList( ref GUILD_INFO_RES_S_TO_C recv)
    {
        // Replaces the pending-request list in place, hides the waiting indicator and redraws the
        // Ask page.
        m_AskList.Clear();

        if ( recv.nCnt > 0 )
        {
            for ( int i = 0 ; i < recv.nCnt ; i++)
            {
                if (i >= GameDefine.MAX_GUILD)
                    break;
                if (recv.aGuildMemberData[i].szName == string.Empty)
                    continue;

                GUILD_MEMBER_DATA NewData = new GUILD_MEMBER_DATA(recv.aGuildMemberData[i]);
                m_AskList.Add( NewData );
            }
        }
        Connecting.Show(false);

        if (m_CpUI_Guild_Manager != null)
        {
            CpUI_Guild_Manager.m_UIState = eUIGuildManager.CNT;
            m_CpUI_Guild_Manager.UpdateUI((int)eUIGuildManager.Ask);
        }
    }

    public static void RecvGuildAccept(ref GUILD_ACCEPT_RES_S_TO_C recv)
    {
        // A reply with a blank member name changes nothing. Otherwise the accepted player moves
        // from m_AskList to m_MemberList. m_Guild.nMemberCnt, which SendGuildAccept compares with
        // the limit, is not changed here.
        if (recv.MemberData.szName != string.Empty )
        {
            for (int i = 0; i < m_AskList.Count; i++)
            {
                if (m_AskList[i].szName == recv.MemberData.szName)
                {
                    m_AskList.Remove(m_AskList[i]);
                }
            }

            GUILD_MEMBER_DATA NewData = new GUILD_MEMBER_DATA(recv.MemberData);
            m_MemberList.Add(NewData);

            if (m_CpUI_Guild_Manager != null)
            {
                CpUI_Guild_Manager.m_UIState = eUIGuildManager.CNT;
                m_CpUI_Guild_Manager.UpdateUI((int)eUIGuildManager.Ask);
            }
        }
    }

    public static void RecvGuildRefusal(ref GUILD_REFUSAL_RES_S_TO_C recv)
    {
        // Drops the refused player from m_AskList by exact name and redraws the Ask page.
        for (int i = 0; i < m_AskList.Count; i++)
        {
            if (m_AskList[i].szName == recv.szTargetName )
            {   
                m_AskList.Remove( m_AskList[i] );
            }
        }

        if (m_CpUI_Guild_Manager != null)
        {
            CpUI_Guild_Manager.m_UIState = eUIGuildManager.CNT;
            m_CpUI_Guild_Manager.UpdateUI((int)eUIGuildManager.Ask);
        }
    }

    public static void RecvGuildSecede( ref GUILD_SECEDE_RES_S_TO_C recv)
    {
        // SECEDE_SUCCESS clears every guild field in User.data and the local guild data and stores
        // the secede time from the reply. It also sets m_bGuildLoading false, so a later GuildOpen
        // asks the server again. SECEDE_FAILED reopens a two-button box carrying eCmd.GD_Secede.
        switch ((NET_RESULT)recv.nResult)
        {
            case NET_RESULT.RES_GUILD_SECEDE_SUCCESS:
                {
                    User.data.m_szGuildName = string.Empty;
                    User.data.m_szAskGuildName = string.Empty;
                    User.data.m_nGuildChannel = 0;
                    User.data.m_tmSecedeGuildTime = recv.nSecedeTime;
                    m_bGuildLoading = false;

                    m_Guild = new GUILD_DATA(true);
                    m_MemberList = new List<GUILD_MEMBER_DATA>();


                    UIMgr.Show(eUI.Lobby, 0, true);

                    Chatting.GuildChannelDisconnet();
                }
                break;
            case NET_RESULT.RES_GUILD_SECEDE_FAILED:
                {
                    MsgBox.Open(eMsgBoxType.TwoButton, KW.Get("STR_MSG_GUILD21"), "default", eCmd.GD_Secede, eCmd.CloseMsgBox);
                }
                break;
        }
    }

    public static void RecvGuildIntroduce(ref GUILD_INTRODUCE_CHANGE_RES_S_TO_C recv)
    {
        // Updates the local introduction and redraws the manager window on its Manager page,
        // whatever page it was showing.
        m_Guild.szIntroduce = recv.szIntroduce;

        if (m_CpUI_Guild_Manager != null)
        {
            CpUI_Guild_Manager.m_UIState = eUIGuildManager.CNT;
            m_CpUI_Guild_Manager.UpdateUI((int)eUIGuildManager.Manager);
        }
    }

    public static void RecvGuildNotice(ref GUILD_NOTICE_CHANGE_RES_S_TO_C recv)
    {
        // Same as the introduction handler, for the notice text.
        m_Guild.szNotice = recv.szNotice;

        if (m_CpUI_Guild_Manager != null)
        {
            CpUI_Guild_Manager.m_UIState = eUIGuildManager.CNT;
            m_CpUI_Guild_Manager.UpdateUI((int)eUIGuildManager.Manager);
        }
    }

    public static void RecvGuildMemberKick(ref GUILD_MEMBER_KICK_RES_S_TO_C recv)
    {
        // 리스트에서 지운다.
        for (int i = 0; i < m_MemberList.Count; i++)
        {
            if (m_MemberList[i].szName == recv.szTargetName)
            {
                m_MemberList.Remove( m_MemberList[i] );
            }
        }

        CpCmd.Cmd_Return();
    }

    public static void RecvGuildGradeChange(ref GUILD_GRADE_CHANGE_RES_S_TO_C recv)
    {
        // A transfer to master updates the target's grade and copies their level, name and leader
        // unit into m_Guild's master fields. The player's own grade is then set to the literal 2.
        // Any other grade change updates only the target's nGrade. The local roster is patched
        // without a new fetch.
        if (recv.nTargetGrade == (int)eGuildGrade.eGD_Master)   // 길드 마스터라면 내 길드 등급 변경.
        {
            for (int i = 0; i < m_MemberList.Count; i++)
            {
                if (m_MemberList[i].szName == recv.szTargetName)
                {
                    m_MemberList[i].nGrade = recv.nTargetGrade;
                    m_Guild.byMasterLv      = m_MemberList[i].byLv;
                    m_Guild.szMaster        = m_MemberList[i].szName;
                    m_Guild.leaderUnitData  = m_MemberList[i].leaderUnitData;
                }
            }

            for (int i = 0; i < m_MemberList.Count; i++)
            {
                if (m_MemberList[i].szName == User.data.chName)
                {
                    m_MemberList[i].nGrade = 2;
                }
            }
        }
        else
        {
            for (int i = 0; i < m_MemberList.Count; i++)
            {
                if (m_MemberList[i].szName == recv.szTargetName)
                {
                    m_MemberList[i].nGrade = recv.nTargetGrade;
                }
            } 
        }
        CpCmd.Cmd_Return();
    }

    public static void RecvGuildServerNotice(ref GUILD_SERVER_NOTICE_RES_S_TO_C recv)
    {
        // Handles membership events sent by the server. JOIN_ACCEPT fills User.data so IsGuild
        // turns true, but m_bGuildLoading stays false, so the next GuildOpen fetches guild info.
        // MEMBER_KICK clears guild state like a successful secede but records no secede time.
        // JOIN_REFUSAL clears the pending request and the guild fields.
        switch ((NET_RESULT)recv.nResult)
        {
            case NET_RESULT.RES_GUILD_SERVER_JOIN_ACCEPT:
                {
                    User.data.m_szGuildName = recv.GuildData.szName;
                    User.data.m_nGuildChannel = recv.GuildData.nSeq;
                    User.data.m_szAskGuildName = string.Empty;

                    CenterBox.Open(-1, KW.Get("STR_MSG_GUILD34"), string.Empty, string.Empty);

                    Chatting.ConnectGuildChannel();

                    // Cmd_Return runs only while the guild window reference is set.
                    if (m_CpUI_Guild != null)
                    {
                        CpCmd.Cmd_Return();
                    }
                }
                break;
            case NET_RESULT.RES_GUILD_SERVER_MEMBER_KICK:
                {
                    User.data.m_szGuildName = string.Empty;
                    User.data.m_szAskGuildName = string.Empty;
                    User.data.m_nGuildChannel = 0;

                    m_Guild = new GUILD_DATA(true);
                    m_MemberList = new List<GUILD_MEMBER_DATA>();

                    m_bGuildLoading = false;
                    CenterBox.Open(-1, KW.Get("STR_MSG_GUILD35"), string.Empty, string.Empty);

                    Chatting.GuildChannelDisconnet();

                    // The player is sent to the main lobby only when the manager window or the
                    // guild lobby window is open.
                    if (m_CpUI_Guild_Manager != null || m_CpUI_LoobyGuild != null)
                    {
                        UIMgr.Show(eUI.Lobby, 0, true);
                    }
                }
                break;
            case NET_RESULT.RES_GUILD_SERVER_JOIN_REFUSAL:
                {
                    User.data.m_szGuildName = string.Empty;
                    User.data.m_szAskGuildName = string.Empty;
                    User.data.m_nGuildChannel = 0;

                    CenterBox.Open(-1, KW.Get("STR_MSG_GUILD36"), string.Empty, string.Empty);

                    // When the guild window is open, the Find page is reopened with the stored
                    // state reset to CNT.
                    if (m_CpUI_Guild != null)
                    {
                        CpUI_Guild.m_UIState = eUIGuild.CNT;
                        UIMgr.Show(eUI.Guild, (int)eUIGuild.Find, true);
                    }

                }
                break;
        }
    }
//------------------------------------------------------------------------------

//------------------------------------------------------------------------------
// Attend.
    public static void RecvGuildAttend()
    {
        // Counts the attendance locally by incrementing wNowAttend rather than reading a server
        // value. It then marks the player's own entry Done, which SendGuild_Attend checks to block
        // a second attendance.
        m_Guild.wNowAttend++;
        for (int i = 0; i < m_MemberList.Count; i++)
        {
            if (m_MemberList[i].szName == User.data.chName)
            {
                m_MemberList[i].byAttend = (byte)eGuildAttend.Done;
            }
        }

        // m_UIState is static, so it is reset even when the manager window is closed; only the
        // redraw and the label update need the window.
        CpUI_Guild_Manager.m_UIState = eUIGuildManager.CNT;
        if (m_CpUI_Guild_Manager != null)
        {
            m_CpUI_Guild_Manager.UpdateUI((int)eUIGuildManager.Attend);
            m_CpUI_Guild_Manager.UpdateKW();
        }
    }

    /// <summary>
    /// Marks the player's reward as taken, then maps the server's attendance count to the tier
    /// shown in the message. 1 to 4 gives 1, 5 to 9 gives 2, 10 to 19 gives 3, 20 to 29 gives 4, 30
    /// or more gives 5, and 0 gives 0. For example, wAttendNum 12 shows tier 3.
    /// </summary>
    public static void RecvGuildAttendReward(ref GUILD_ATTEND_REWARD_RES_S_TO_C recv)
    {
        for (int i = 0; i < m_MemberList.Count; i++)
        {
            if (m_MemberList[i].szName == User.data.chName)
            {
                m_MemberList[i].byAttendReward = (byte)eGuildReward.Done;
            }
        }

        CpUI_Guild_Manager.m_UIState = eUIGuildManager.CNT;
        if (m_CpUI_Guild_Manager != null)
        {
            m_CpUI_Guild_Manager.UpdateUI((int)eUIGuildManager.Attend);
        }

        int nValue = 0;
        if (recv.wAttendNum >= 1 && recv.wAttendNum < 5)
        {
            nValue = 1;
        }
        else if (recv.wAttendNum >= 5 && recv.wAttendNum < 10)
        {
            nValue = 2;
        }
        else if (recv.wAttendNum >= 10 && recv.wAttendNum < 20)
        {
            nValue = 3;
        }
        else if (recv.wAttendNum >= 20 && recv.wAttendNum < 30)
        {
            nValue = 4;
        }
        else if (recv.wAttendNum >= 30)
        {
            nValue = 5;
        }
        else
        {
            nValue = 0;
        }

        MsgBox.Open(eMsgBoxType.OneButton, string.Format(KW.Get("STR_MSG_GUILD55"), nValue), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
    }

    /// <summary>
    /// Stores the server's contribution count on the player's entry; SendGuild_Contribute refuses
    /// once it is 1 or more. The message follows the grade echoed back, and a grade outside Low,
    /// Normal and High shows no message.
    /// </summary>
    public static void RecvGuildContribute(ref GUILD_CONTRIBUTE_RES_S_TO_C recv)
    {
        for (int i = 0; i < m_MemberList.Count; i++)
        {
            if (m_MemberList[i].szName == User.data.chName)
            {
                m_MemberList[i].byContribute = recv.byContributeNum;
            }
        }

        CpUI_Guild_Manager.m_UIState = eUIGuildManager.CNT;
        if (m_CpUI_Guild_Manager != null)
        {
            m_CpUI_Guild_Manager.UpdateUI((int)eUIGuildManager.Contribute);
        }

        switch (recv.byContributeGrade)
        {
            case (int)eGuildContribute.Low:
                MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MSG_GUILD52"), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
                break;
            case (int)eGuildContribute.Normal:
                MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MSG_GUILD53"), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
                break;
            case (int)eGuildContribute.High:
                MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MSG_GUILD54"), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
                break;
        }
    }

    public static void RecvGuildUpdateExpPoint(ref GUILD_UPDATE_EXP_POINT_RES_S_TO_C recv)
    {
        m_Guild.nExp = recv.nGExp;
        m_Guild.nPoint = recv.nGPoint;
        if (m_CpUI_Guild_Manager != null)
        {
            // Saves the manager window's current page, writes CNT, then redraws with the saved
            // page, so the view stays on the same page while the exp and point figures change.
            eUIGuildManager state = (eUIGuildManager)CpUI_Guild_Manager.m_UIState;
            CpUI_Guild_Manager.m_UIState = eUIGuildManager.CNT;
            m_CpUI_Guild_Manager.UpdateUI((int)state);
            m_CpUI_Guild_Manager.UpdateKW();
        }
    }

    /// <summary>
    /// Updates the player's guild points by removing the entry and appending it again. The entry
    /// therefore moves to the end of m_MemberList, out of any order set by GuildMemverSorting.
    /// GuildStoreSelectSlot reads nGuildPoint from this entry.
    /// </summary>
    public static void RecvGuildUpdateRepute(ref GUILD_UPDATE_REPUTE_RES_S_TO_C recv)
    {
        for (int i = 0; i < m_MemberList.Count; i++)
        {
            if (m_MemberList[i].szName == User.data.chName)
            {
                GUILD_MEMBER_DATA NewData = m_MemberList[i];
                NewData.nGuildPoint = recv.nGRepute;
                m_MemberList.Remove(m_MemberList[i]);
                m_MemberList.Add(NewData);
            }
        }
    }
//------------------------------------------------------------------------------
// Skill.
    public static void RecvGuildSkillReset(ref GUILD_SKILL_RESET_RES_S_TO_C recv)
    {
        // Takes the points from the reply and zeroes all eMaxGuildSkill.eCNT skill levels locally,
        // rather than reading levels from the reply.
        m_Guild.nPoint = recv.nPoint;
        m_Guild.bySkillPoint = recv.bySkillPoint;

        for ( int i = 0 ; i < (int)eMaxGuildSkill.eCNT ; i++ )
        {
            m_Guild.aSkill[i] = 0;
        }

        if (m_CpUI_Guild_Skill != null)
        {
            m_CpUI_Guild_Skill.UpdateUI();
            m_CpUI_Guild_Skill.UpdateKW();
        }
    }

    /// <summary>
    /// Unlike the reset, this copies every skill level from the reply, so local levels match the
    /// server after an upgrade. m_aHaveGuildSkill is not rebuilt here; SetHaveGuildSkill does that.
    /// </summary>
    public static void RecvGuildSkillUp(ref GUILD_SKILL_UP_RES_S_TO_C recv)
    {
        m_Guild.nPoint = recv.nPoint;
        m_Guild.bySkillPoint = recv.bySkillPoint;

        for (int i = 0; i < (int)eMaxGuildSkill.eCNT; i++)
        {
            m_Guild.aSkill[i] = recv.aSkill[i];
        }

        if (m_CpUI_Guild_Skill != null)
        {
            m_CpUI_Guild_Skill.UpdateUI();
            m_CpUI_Guild_Skill.UpdateKW();
        }
    }

// 레벨 업.
    public static void RecvGuildLvUp(ref GUILD_LV_UP_RES_S_TO_C recv)
    {
        // The message opens before the fields change. Level, exp and skill points all come from
        // the reply, and the manager window redraws on the page it was showing.
        MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MSG_GUILD63"), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox);

        m_Guild.nLv = recv.nLv;
        m_Guild.nExp = recv.nExp;
        m_Guild.bySkillPoint = recv.bySkillPoint;

        if (m_CpUI_Guild_Manager != null)
        {
            int state = (int)CpUI_Guild_Manager.m_UIState;
            CpUI_Guild_Manager.m_UIState = eUIGuildManager.CNT;
            m_CpUI_Guild_Manager.UpdateUI(state);
            m_CpUI_Guild_Manager.UpdateKW();
        }
    }

// 길드공략 시작.
    private static DateTime m_CurTime = DateTime.Now;
    /// <summary>
    /// Weekday of the last guild raid entry, taken from server time in RecvGuild_RaidEnterRes. It
    /// stays CNT until the first entry.
    /// </summary>
    public static eUIGuildDay m_eToday = eUIGuildDay.CNT;

    /// <summary>
    /// On success, turns the server's seconds into a date, picks the stage for that weekday and
    /// requests explorer info for it. RES_GUILD_RAID_NOT_USE_TIME and any other result change
    /// nothing here.
    /// </summary>
    public static void RecvGuild_RaidEnterRes( ref GUILD_RAID_ENTER_RES_S_TO_C recv)
    {
        NET_RESULT result = (NET_RESULT)recv.nResult;

        switch (result)
        {
            case NET_RESULT.RES_SUCCESS:
                {
                    // Seconds are added to 1970-01-01 09:00, which puts the result nine hours
                    // after UTC before DayOfWeek is read, so the weekday changes at that offset.
                    m_CurTime = new DateTime(1970, 1, 1, 9, 0 , 0).AddSeconds(recv.tTime);
                    m_eToday = (eUIGuildDay)m_CurTime.DayOfWeek;
                    // The stage index is eGuildRand.eStage plus the weekday number: a Wednesday
                    // entry uses eStage + 3, and a Sunday entry uses eStage itself.
                    ushort usIdx = (ushort)((int)eGuildRand.eStage + (int)m_eToday);

                    CStage stage = new CStage();
                    stage.tbl = StageTbl.GetData(usIdx);

                    Stage.m_Stage = stage;

                    // The party stage index is reset to 0 and the party window is set to the guild
                    // raid entry state before the explorer request goes out.
                    Party.m_nCurrentStageIndex = 0;
                    CpUI_PartyEx.UIState = CpUI_PartyEx.eState.EnterGuildRaid;

                    Party.SendExplorerInfoReq(stage.tbl.wIdx);
                }
                break;
            case NET_RESULT.RES_GUILD_RAID_NOT_USE_TIME:    // 사용시간이 아닐때.
                break;
        }
    }
//------------------------------------------------------------------------------

//------------------------------------------------------------------------------
// 길드전 신청.
    public static void RecvGuildWarMatching(ref GUILD_WAR_MATCHING_RES_S_TO_C recv)
    {
        // A matching reply puts the guild in Ask and stores the time from the reply. While the
        // state is not Normal, SendGuildWarMatching refuses to ask again, kicks are refused, and a
        // master cannot leave.
        m_Guild.byWarState = (byte)eGuildWarState.Ask;
        m_Guild.tWarAskTime = recv.tWarTime;

        if (m_CpUI_Guild_War != null)
        {
            m_CpUI_Guild_War.Update_Btn(m_Guild.byWarState);
        }
    }
//------------------------------------------------------------------------------

//------------------------------------------------------------------------------
// 길드공략 리미트 초기화- 젬.
    public static void RecvGuild_InitRemainRaidCntRes( ref GUILD_INIT_REMAIN_RAID_CNT_RES_S_TO_C recv)
    {
        // Success applies only while the player's own raid count is still 0, the same condition
        // SendGuild_InitRemainRaidCnt checks. The new count and gem balance come from the reply,
        // and the tray and the raid window are then refreshed.
        NET_RESULT result = (NET_RESULT)recv.nResult;

        switch (result)
        {
            case NET_RESULT.RES_GUILD_INIT_REMAIN_RAID_CNT_FAILED:  // 실패
                break;
            case NET_RESULT.RES_SUCCESS:
                {
                    GUILD_MEMBER_DATA info = GetMyGuildInfo();
                    if (info == null)
                        return;

                    if (info.byRaidCnt != 0)
                        return;

                    info.byRaidCnt = recv.byRaidCnt;

                    User.data.nGem = recv.nGem;
                    CpUI_TrayUserInfo.UpdateUI_UserInfo();

                    m_CpUI_Guild_Raid.UpdateUI_Info();

                }
                break;
        }
    }
//------------------------------------------------------------------------------
// 길드 랭크.
    public static void RecvGuildRankData(ref GUILD_RANK_RES_S_TO_C recv)
    {
        // Both lists are cleared in place, and ranking slots with a blank guild name are skipped.
        m_aGuildRankData.Clear();
        m_aGuildWarRewData.Clear();
        m_MyGuildRankData = new GUILD_RANK_DATA( recv.myRankData );
        
        for (int i = 0; i < GameDefine.MAX_GUILD_RANK; i++)
        {
            if (recv.aRankData[i].szGuildName == string.Empty)
                continue;

            m_aGuildRankData.Add(new GUILD_RANK_DATA(recv.aRankData[i]));
        }

        // Reward rows are read from the table for ids 1 through MAX_GWREW - 1; id 0 is not loaded.
        // The war window opens after both lists are filled.
        for (int i = 1; i < GameDefine.MAX_GWREW; i++ )
        {
            m_aGuildWarRewData.Add(GWarRewTbl.GetData(i));
        }

        UIMgr.Show( eUI.GuildWar, 0, true );
    }

    public static void RecvGuildRaidPointUpdate(ref GUILD_RAID_POINT_UPDATE_RES_S_TO_C recv)
    {
        // Stores the guild raid point and the player's current and top raid points from the reply.
        m_Guild.nRaidPoint = recv.nGuildRaidPoint;
        for (int i = 0; i < m_MemberList.Count; i++)
        {
            if (m_MemberList[i].szName == User.data.chName)
            {
                m_MemberList[i].nRaidPoint = recv.nMemberRaidPoint;
                m_MemberList[i].nTopRaidPoint = recv.nMemberTopRaidPoint;
            }
        }
    }

//------------------------------------------------------------------------------
// 길드전 정보.

    public static void RecvGuildWarMyGuild(ref GUILD_INFO_RES_S_TO_C recv)
    {
        // Second step of the war info chain: replaces m_Guild and the roster from the reply and
        // collects members named in m_MyBattleRoom, so RecvGuildWarBattleRoom must have stored the
        // room first. Unlike RecvGuildInfo, it does not check nCnt before replacing m_Guild.
        m_Guild = new GUILD_DATA( recv.GuildData );
        m_MyWarMemberList.Clear();       // 정보창에서 띄울 파티 데이터 리스트.
        m_MemberList.Clear();

        for (int i = 0; i < recv.nCnt; i++)
        {
            if (i >= GameDefine.MAX_GUILD)
                break;

            if (recv.aGuildMemberData[i].szName == string.Empty)
                continue;

            
            // bType turns true when the member's name appears in any slot of the player's battle
            // room.
            bool bType = false;
            for (int k = 0; k < GameDefine.MAX_GUILD_BATTLE_ROOM_USER; k++ )
            {
                if ( recv.aGuildMemberData[i].szName == m_MyBattleRoom.aUserData[k].szUser )
                {
                    bType = true;
                }
            }

            GUILD_MEMBER_DATA NewData = new GUILD_MEMBER_DATA(recv.aGuildMemberData[i]);
            if ( bType )
            {
                m_MyWarMemberList.Add( NewData );
            }
            // The same object goes into both lists.
            m_MemberList.Add(NewData);  // 전체 등록리스트.
        }

        UpdateList_ItemSort(0); // 아군.

        // Asks for the opposing guild named in m_Guild.szWarName; the enemy list is built from
        // that reply.
        GUILD_INFO_REQ_C_TO_S send = new GUILD_INFO_REQ_C_TO_S(true);
        send.szGuildName = m_Guild.szWarName;
        Net.Send(LINE.GAME, MSGT.GUILD, (int)eGuildLogic.InfoWarReq, send);
    }

    public static void RecvGuildWarGuild(ref GUILD_INFO_RES_S_TO_C recv)
    {
        // Last step of the chain: stores the opposing guild, keeps only its members named in
        // m_WarBattleRoom, sorts them with the enemy comparer, then hides the waiting indicator
        // and opens the war info window.
        m_WarGuild = new GUILD_DATA( recv.GuildData );
        m_WarMemberList.Clear();       // 정보창에서 띄울 파티 데이터 리스트.

        for (int i = 0; i < recv.nCnt; i++)
        {
            if (i >= GameDefine.MAX_GUILD)
                break;

            if (recv.aGuildMemberData[i].szName == string.Empty)
                continue;

            bool bType = false;
            for (int k = 0; k < GameDefine.MAX_GUILD_BATTLE_ROOM_USER; k++)
            {
                if (recv.aGuildMemberData[i].szName == m_WarBattleRoom.aUserData[k].szUser)
                {
                    bType = true;
                }
            }

            if ( bType )
            {
                GUILD_MEMBER_DATA NewData = new GUILD_MEMBER_DATA(recv.aGuildMemberData[i]);
                m_WarMemberList.Add(NewData);
            }
        }

        UpdateList_ItemSort(1);

        Connecting.Show(false);
        UIMgr.Show(eUI.GuildWarInfo, 0, true);
    }

    public static void RecvGuildWarBattleRoom(ref GUILD_WAR_BATTLEROOM_RES_S_TO_C recv)
    {
        // First reply after SendGuild_WarBattleRoomData: stores both battle rooms, then requests
        // the player's own guild with InfoManagerReq so the member lists can be split by room.
        m_MyBattleRoom = new GUILD_BATTLE_ROOM_DATA(recv.MyBattleRoom);
        m_WarBattleRoom = new GUILD_BATTLE_ROOM_DATA(recv.WarBattleRoom);

        GUILD_INFO_REQ_C_TO_S send = new GUILD_INFO_REQ_C_TO_S(true);
        send.nSeq = User.data.m_nGuildChannel;
        send.szGuildName = User.data.m_szGuildName;
        Net.Send(LINE.GAME, MSGT.GUILD, (int)eGuildLogic.InfoManagerReq, send);
    }
//------------------------------------------------------------------------------
// 길드전 로그 .

    // 길드전 로그.
    public static void RecvGuildWarLog(ref GUILD_LOG_WAR_RESULT_RES_S_TO_C recv)
    {
        // Scans a fixed GameDefine.MAX_GUILD slots rather than a count from the reply, skipping
        // blank guild names. The war window shows the log if it is open.
        m_aGuildWarLogData.Clear();

        for (int i = 0; i < GameDefine.MAX_GUILD; i++)
        {
            if (recv.aLogData[i].szGuildName == string.Empty)
                continue;

            m_aGuildWarLogData.Add(new GUILD_LOG_DATA(recv.aLogData[i]));
        }

        if (m_CpUI_Guild_War != null)
        {
            m_CpUI_Guild_War.RecvLogInfo();
        }
    }

    // 멤버 로그.
    public static void RecvGuildWarMemberLog(ref GUILD_LOG_WAR_RESULT_RES_S_TO_C recv)
    {
        // Parses into the same m_aGuildWarLogData list as the guild log, so the two logs replace
        // each other. This one opens the member log window.
        m_aGuildWarLogData.Clear();

        for (int i = 0; i < GameDefine.MAX_GUILD; i++)
        {
            if (recv.aLogData[i].szGuildName == string.Empty)
                continue;

            m_aGuildWarLogData.Add(new GUILD_LOG_DATA(recv.aLogData[i]));
        }
        CpUI_Guild_War_Log.Show(true);
    }
//------------------------------------------------------------------------------


//------------------------------------------------------------------------------


    public static void RecvGuildWarMatchParty(ref GUILD_WAR_MATCH_PARTY_RES_S_TO_C recv)
    {
        // Fills the opponent's name, level and three parties: one leader flag per party from the
        // reply's leader indexes, then six units each.
        m_WarEnemyParty.strName = recv.szName;
        m_WarEnemyParty.nLv = recv.wUserLv;

        m_WarEnemyParty.m_Party[0][recv.byLeaderIdx_0].bLeader = true;
        m_WarEnemyParty.m_Party[1][recv.byLeaderIdx_1].bLeader = true;
        m_WarEnemyParty.m_Party[2][recv.byLeaderIdx_2].bLeader = true;

        for (int i = 0; i < 6; i++)
        {
            m_WarEnemyParty.m_Party[0][i].unit.UpdateData(new UNIT_DATA(recv.aParty_0_Unit[i]), false);
        }
        for (int i = 0; i < 6; i++)
        {
            m_WarEnemyParty.m_Party[1][i].unit.UpdateData(new UNIT_DATA(recv.aParty_1_Unit[i]), false);
        }
        for (int i = 0; i < 6; i++)
        {
            m_WarEnemyParty.m_Party[2][i].unit.UpdateData(new UNIT_DATA(recv.aParty_2_Unit[i]), false);
        }

        
        // Requests equipment for each of the three parties. Each item reply carries its own
        // byPartyIdx, which RecvGuildWarMatchPartyItem reads.
        SendGuild_WarEnemyPartyItem(0);
        SendGuild_WarEnemyPartyItem(1);
        SendGuild_WarEnemyPartyItem(2);
    }

    public static void RecvGuildWarMatchPartyItem(ref GUILD_WAR_MATCH_ITEM_RES_S_TO_C recv)
    {
        // Applies the six equipment entries for the party named by byPartyIdx and shows the
        // preview window. With three requests sent, the preview's Show(true) runs once per reply.
        Connecting.Show(false);

        for (int i = 0; i < 6; i++)
        {
            m_WarEnemyParty.m_Party[recv.byPartyIdx][i].unit.UpdateEquipData(new UNIT_ITEM_DATA(recv.aEquip[i]));
        }

        CpUI_Guild_War_Preview.Show(true);
    }

// 길드레이드 랭킹.
    public static void RecvGuildRaidRankData( ref GUILD_RAID_RANK_RES_S_TO_C recv )
    {
        // Same parsing as the war ranking. The raid window is opened only when its reference is
        // null.
        m_aGuildRaidRankData.Clear();
        m_MyGuildRaidRankData = new GUILD_RANK_DATA( recv.myRankData );
        for (int i = 0; i < GameDefine.MAX_GUILD_RANK; i++)
        {
            if (recv.aRankData[i].szGuildName == string.Empty)
                continue;
            m_aGuildRaidRankData.Add(new GUILD_RANK_DATA(recv.aRankData[i]));
        }

        if (m_CpUI_Guild_Raid == null)
            UIMgr.Show(eUI.GuildRaid, 0, true);
    }

// 적군 체크.
    public static void RecvGuildWarEnemyCheckData( ref GUILD_WAR_ENEMY_CHECK_RES_S_TO_C recv)
    {
        // Success starts the war stage. ENEMY_MORE_HP and ENEMY_BATTLE show the same message, and
        // CHECK_FAILED shows a fixed literal text.
        NET_RESULT result = (NET_RESULT)recv.nResult;

        switch (result)
        {
            case NET_RESULT.RES_GUILD_WAR_ENEMY_CHECK_SUCCESS:
                StartGuildWar();   
                break;
            case NET_RESULT.RES_GUILD_WAR_ENEMY_MORE_HP:
                MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_GUILDWAR_MSG09"), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
                break;
            case NET_RESULT.RES_GUILD_WAR_ENEMY_BATTLE:
                MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_GUILDWAR_MSG09"), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
                break;
            case NET_RESULT.RES_GUILD_WAR_ENEMY_CHECK_FAILED:
                MsgBox.Open(eMsgBoxType.OneButton, "데이터 요청 실패 .", "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
                break;
        }
    }

// 길드전 보상.
    public static void RecvGuildWarReward( ref GUILD_WAR_REWARD_RES_S_TO_C recv )
    {
        // Marks the player's war reward as taken, updates the reward button if the war window is
        // open, and stops at the first match.
        for (int i = 0; i < m_MemberList.Count; i++)
        {
            if (m_MemberList[i].szName == User.data.chName)
            {
                m_MemberList[i].byWarReward = (int)eGuildReward.Done;

                if (m_CpUI_Guild_War != null)
                {
                    m_CpUI_Guild_War.Update_RewardBtn(m_MemberList[i].byWarReward);
                }
                break;
            }
        }

        // 보상 초기화
        for (int i = 0; i < 6; i++)
        {
            // The first six reward display slots are reset before the new rewards are written.
            RewardSys.m_aReward[i].Init();
        }

        // Each of the GameDefine.MAX_GACHA entries is added to the player's holdings and placed in
        // the reward display at the same index. The reward sequence then starts and the tray
        // refreshes.
        for (int j = 0; j < GameDefine.MAX_GACHA; j++)
        {
            User.AddReward(new REWARD(recv.aGacha[j]));
            RewardSys.m_aReward[j] = new REWARD(recv.aGacha[j]);
        }

        RewardSys.Begin(RewardSys.eType.Reward);
        CpUI_TrayUserInfo.UpdateUI_UserInfo();
    }

    public static void RecvGuildRaidReward(ref GUILD_RAID_REWARD_RES_S_TO_C recv)
    {
        // Marks the raid reward taken on the player's entry, then refreshes the raid window's info
        // panel.
        for (int i = 0; i < m_MemberList.Count; i++)
        {
            if (m_MemberList[i].szName == User.data.chName)
            {
                m_MemberList[i].byRaidReward = (int)eGuildReward.Done;
            }
        }
        m_CpUI_Guild_Raid.UpdateUI_Info();
    }

    public static void RecvGuildFristConnectInfo(ref GUILD_INFO_RES_S_TO_C recv)
    {
        // Fills m_Guild and the roster without opening any window, then runs the guild alarm check
        // and updates the lobby alarm if the lobby exists. m_bGuildLoading is left as it was, so
        // GuildOpen still fetches info.
        m_Guild = new GUILD_DATA(recv.GuildData);
        m_MemberList.Clear();

        for (int i = 0; i < recv.nCnt; i++)
        {
            if (i >= GameDefine.MAX_GUILD)
                break;

            if (recv.aGuildMemberData[i].szName == string.Empty)
                continue;

            GUILD_MEMBER_DATA NewData = new GUILD_MEMBER_DATA(recv.aGuildMemberData[i]);
            m_MemberList.Add(NewData);
        }

        CpUI_LobbyGuild.Check_GuildAlarm();

        if (CpUI_LobbyEx.m_This != null)
        {
            CpUI_LobbyEx.UpdateUI_Alram();
        }
    }
//------------------------------------------------------------------------------
// Send Data

// 길드생성. - 컨트롤러에서 보낸 데이터 체크.

    public static void SendGuildCreate()
    {
        // Checks run in a fixed order, and the first failure shows its message: a pending join, an
        // empty name, a level under 10, money under 100000, a banned-word match in the name, then
        // one in the introduction.
        if (m_CpUI_Guild == null)
            return;

        if (User.data.m_szAskGuildName != string.Empty)     // 가입신청한 길드가 있으면.
        {
            MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MSG_GUILD30"), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
            return;
        }

        if (m_CpUI_Guild.m_InputGuildName.text == string.Empty)
        {
            MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MSG_GUILD28"), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
            return;
        }

        if (User.data.byLevel < 10)
        {
            MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MSG_GUILD43"), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
            return;
        }

        if (User.data.nMoney < 100000)      // 10만 골드
        {
            MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MSG_GUILD42"), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
            return;
        }

        // 이름 금지어 체크.
        for ( int i = 1 ; i < SlangTbl.nCount ; i++ )
        {
            // Each slang table entry from index 1 to nCount - 1 is used as a regular expression
            // against the whole text, ignoring case. Any match anywhere rejects the text and
            // clears that input field.
            if (Regex.IsMatch(m_CpUI_Guild.m_InputGuildName.text, SlangTbl.GetData((ushort)i).strID, RegexOptions.IgnoreCase))
            {
                MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MSG_GUILD28"), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
                m_CpUI_Guild.m_InputGuildName.text = string.Empty;
                return;
            }
        }

        // 인사말 금지어 체크.
        for (int i = 1; i < SlangTbl.nCount; i++)
        {
            if (Regex.IsMatch(m_CpUI_Guild.m_InputGuildInfo.text, SlangTbl.GetData((ushort)i).strID, RegexOptions.IgnoreCase))
            {
                MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MSG_GUILD38"), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
                m_CpUI_Guild.m_InputGuildInfo.text = string.Empty;
                return;
            }
        }

        Connecting.Show(true);

        // RecvGuildInfo has a branch for RES_GUILD_CREATE_SUCCESS that updates money, connects
        // chat and opens the lobby.
        GUILD_CREATE_REQ_C_TO_S send = new GUILD_CREATE_REQ_C_TO_S(true);
        send.szGuildName = m_CpUI_Guild.m_InputGuildName.text;
        send.szIntroduce = m_CpUI_Guild.m_InputGuildInfo.text;
        Net.Send(LINE.GAME, MSGT.GUILD, (int)eGuildLogic.CreateReq, send);
    }

// 추천 리스트 다시 받기.
    public static void SendRecommendRefresh()
    {
        // Asks for fresh recommendations even when m_bRecommend is already true; only needs the
        // guild window to be open.
        if (m_CpUI_Guild == null)
            return;

        Connecting.Show(true);
        GUILD_RECOMMEND_REQ_C_TO_S send = new GUILD_RECOMMEND_REQ_C_TO_S(true);
        Net.Send(LINE.GAME, MSGT.GUILD, (int)eGuildLogic.RecommendReq, send);
    }

// 찾기
    public static void SendGuildFind()
    {
        if (m_CpUI_Guild == null)
            return;

        // An empty search text stops with a message. Otherwise the typed name is sent as typed.
        if (m_CpUI_Guild.m_InputFindGuild.text == string.Empty)     // 길드 이름 입력.
        {
            MsgBox.Open(eMsgBoxType.OneButton, KW.Get("HT_FRIEND_7_13"), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
            return;
        }

        Connecting.Show(true);

        GUILD_FIND_REQ_C_TO_S send = new GUILD_FIND_REQ_C_TO_S(true);
        send.szGuildName = m_CpUI_Guild.m_InputFindGuild.text;
        Net.Send(LINE.GAME, MSGT.GUILD, (int)eGuildLogic.FindReq, send);
    }

// 찾기 - 정보 
    public static void SendGuildInfoFind(int nValue)
    {
        // nValue indexes the guild window's list items, and the item's displayed guild name is the
        // key sent to the server.
        if (m_CpUI_Guild == null)
            return;

        if (m_CpUI_Guild.m_aGuildItem[nValue] == null)
            return;

        Connecting.Show(true);

        GUILD_FIND_INFO_REQ_C_TO_S send = new GUILD_FIND_INFO_REQ_C_TO_S(true);
        send.szGuildName = m_CpUI_Guild.m_aGuildItem[nValue].m_ulGuildName.text;
        Net.Send(LINE.GAME, MSGT.GUILD, (int)eGuildLogic.FindInfoReq, send);
    }

// 길드전 정보보기 - 정보 
    public static void SendGuildWarInfoFind(int nValue)
    {
        // Sends the same FindInfoReq as the guild window but takes the name from a war ranking
        // slot. RecvFindGuildInfo decides which page shows the reply.
        if (m_CpUI_Guild_War == null)
            return;

        if (m_CpUI_Guild_War.m_aGuildWarSlot[nValue] == null)
            return;

        Connecting.Show(true);

        GUILD_FIND_INFO_REQ_C_TO_S send = new GUILD_FIND_INFO_REQ_C_TO_S(true);
        send.szGuildName = m_CpUI_Guild_War.m_aGuildWarSlot[nValue].m_ulGuildName.text;
        Net.Send(LINE.GAME, MSGT.GUILD, (int)eGuildLogic.FindInfoReq, send);
    }

// 길드공략 정보보기 - 정보
    public static void SendGuildRaidInfoFind(int nValue)
    {
        // Raid ranking version of the same detail request.
        if (m_CpUI_Guild_Raid == null)
            return;

        if (m_CpUI_Guild_Raid.m_aGuildRank[nValue] == null)
            return;

        Connecting.Show(true);

        GUILD_FIND_INFO_REQ_C_TO_S send = new GUILD_FIND_INFO_REQ_C_TO_S(true);
        send.szGuildName = m_CpUI_Guild_Raid.m_aGuildRank[nValue].m_ulGuildName.text;
        Net.Send(LINE.GAME, MSGT.GUILD, (int)eGuildLogic.FindInfoReq, send);
    }

// 가입신청.
    public static void SendGuildJoin(int nValue)
    {
        // A pending request blocks a new one. The target name is read from the clicked item's
        // label.
        if (m_CpUI_Guild == null)
            return;

        if (m_CpUI_Guild.m_aGuildItem[nValue] == null)
            return;

        if (User.data.m_szAskGuildName != string.Empty)     // 길드 중복 신청
        {
            MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MSG_GUILD30"), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
            return;
        }
        
        Connecting.Show(true);

        GUILD_JOIN_REQ_C_TO_S send = new GUILD_JOIN_REQ_C_TO_S(true);
        send.szGuildName = m_CpUI_Guild.m_aGuildItem[nValue].m_ulGuildName.text;
        Net.Send(LINE.GAME, MSGT.GUILD, (int)eGuildLogic.JoinReq, send);
    }

// 선택된 길드 가입 신청.
    public static void SendGuildSelectJoin()
    {
        // Joins the guild last loaded into m_FindGuild by RecvFindGuildInfo, not a list item.
        if (m_CpUI_Guild == null)
            return;

        if (User.data.m_szAskGuildName != string.Empty)     // 길드 중복 신청
        {
            MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MSG_GUILD30"), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
            return;
        }
        
        Connecting.Show(true);

        GUILD_JOIN_REQ_C_TO_S send = new GUILD_JOIN_REQ_C_TO_S(true);
        send.szGuildName = m_FindGuild.szName;
        Net.Send(LINE.GAME, MSGT.GUILD, (int)eGuildLogic.JoinReq, send);
    }

// 가입취소.
    public static void SendGuildJoinCancle( int nValue )
    {
        // Does nothing unless a request is pending. The name sent is the clicked item's label, not
        // m_szAskGuildName.
        if (m_CpUI_Guild == null)
            return;

        if (m_CpUI_Guild.m_aGuildItem[nValue] == null)
            return;

        if (User.data.m_szAskGuildName == string.Empty)
            return;

        Connecting.Show(true);

        GUILD_JOIN_CANCLE_REQ_C_TO_S send = new GUILD_JOIN_CANCLE_REQ_C_TO_S(true);
        send.szGuildName = m_CpUI_Guild.m_aGuildItem[nValue].m_ulGuildName.text;
        Net.Send(LINE.GAME, MSGT.GUILD, (int)eGuildLogic.JoinCancleReq, send);
    }

// 가입방식 변경.
    public static void SendGuildStateChange()
    {
        // Master only. Sends the opposite of the current join mode: Auto becomes NotAuto, and any
        // other value becomes Auto. The local mode changes only in RecvGuildStateChange.
        if (m_CpUI_Guild_Manager == null)
            return;

        if (GetGuildGrade() != eGuildGrade.eGD_Master)
        {
            MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MSG_GUILD31"), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
            return;
        }

        Connecting.Show(true);

        GUILD_STATE_CHANGE_REQ_C_TO_S send = new GUILD_STATE_CHANGE_REQ_C_TO_S(true);
        send.szGuildName = m_Guild.szName;

        if (m_Guild.byType == (int)eGuildState.eGDS_Auto)
        {
            send.byType = (int)eGuildState.eGDS_NotAuto;    
        }
        else
        {
            send.byType = (int)eGuildState.eGDS_Auto;
        }

        Net.Send(LINE.GAME, MSGT.GUILD, (int)eGuildLogic.StateChangeReq, send);
    }

// 길드포에서 가입신청 목록 다시 받기.
    public static void SendGuildAskList()
    {
        // Needs the manager window; RecvGuildAskList replaces the list when the reply arrives.
        if (m_CpUI_Guild_Manager == null)
            return;

        Connecting.Show(true);

        GUILD_ASK_LIST_REQ_C_TO_S send = new GUILD_ASK_LIST_REQ_C_TO_S(true);
        send.szGuildName = m_Guild.szName;
        Net.Send(LINE.GAME, MSGT.GUILD, (int)eGuildLogic.AskListReq, send);
    }

// 가입승인.
    public static void SendGuildAccept(int nValue)
    {
        // nValue indexes the manager's ask items. Master or vice master only, and refused once
        // m_Guild.nMemberCnt has reached GameDefine.MAX_GUILD. The target is the item's displayed
        // name.
        if (m_CpUI_Guild_Manager == null || m_CpUI_Guild_Manager.m_aAskItem[nValue] == null)
            return;

        if (GetGuildGrade() != eGuildGrade.eGD_Master && GetGuildGrade() != eGuildGrade.eGD_ViceMaster)
        {
            MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MSG_GUILD31"), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
            return;
        }

        if (m_Guild.nMemberCnt >= GameDefine.MAX_GUILD)
        {
            MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MSG_GUILD39"), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
            return;
        }

        Connecting.Show(true);

        GUILD_ACCEPT_REQ_C_TO_S send = new GUILD_ACCEPT_REQ_C_TO_S(true);
        send.szGuildName = m_Guild.szName;
        send.Seq = m_Guild.nSeq;
        send.szTargetName = m_CpUI_Guild_Manager.m_aAskItem[nValue].m_ulName.text;
        Net.Send(LINE.GAME, MSGT.GUILD, (int)eGuildLogic.Accept, send);
    }

// 거부.
    public static void SendGuildRefusal(int nValue)
    {
        // Same grade gate as accepting, without the capacity check.
        if (m_CpUI_Guild_Manager == null || m_CpUI_Guild_Manager.m_aAskItem[nValue] == null)
            return;

        if (GetGuildGrade() != eGuildGrade.eGD_Master && GetGuildGrade() != eGuildGrade.eGD_ViceMaster)
        {
            MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MSG_GUILD31"), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
            return;
        }

        Connecting.Show(true);

        GUILD_REFUSAL_REQ_C_TO_S send = new GUILD_REFUSAL_REQ_C_TO_S(true);
        send.szGuildName = m_Guild.szName;
        send.szTargetName = m_CpUI_Guild_Manager.m_aAskItem[nValue].m_ulName.text;
        Net.Send(LINE.GAME, MSGT.GUILD, (int)eGuildLogic.Refusal, send);
    }

// 길드 탈퇴.
    public static void SendGuildSecede()
    {
        // Needs a guild channel. A master can leave only as the sole roster member and only while
        // the war state is Normal. The first call, with no message box showing, opens a confirm
        // box carrying eCmd.GD_Secede and returns. The request is sent only by a call made while
        // MsgBox.bShow is true, and it includes the player's grade.
        if (m_CpUI_Guild_Manager == null)
            return;

        if (User.data.m_nGuildChannel == 0)
            return;

        if(GetGuildGrade() == eGuildGrade.eGD_Master )      // 마스터 일때는.
        {
            if (m_MemberList.Count > 1 )
            {
                MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MSG_GUILD21"), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
                return;
            }
            
            if (m_Guild.byWarState != (byte)eGuildWarState.Normal)
            {
                MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_GUILDWAR_MSG11"), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
                return;
            }

            if (MsgBox.bShow == false)
            {
                MsgBox.Open(eMsgBoxType.TwoButton, KW.Get("STR_MSG_GUILD19"), "default", eCmd.GD_Secede, eCmd.CloseMsgBox);
                return;
            }
        }
        else
        {
            if (MsgBox.bShow == false)
            {
                MsgBox.Open(eMsgBoxType.TwoButton, KW.Get("STR_MSG_GUILD40"), "default", eCmd.GD_Secede, eCmd.CloseMsgBox);
                return;
            }
        }

        Connecting.Show(true);

        GUILD_SECEDE_REQ_C_TO_S send = new GUILD_SECEDE_REQ_C_TO_S(true);
        send.szGuildName = m_Guild.szName;
        send.nGrade = (int)GetGuildGrade();
        Net.Send(LINE.GAME, MSGT.GUILD, (int)eGuildLogic.Secede, send);
    }

// 길드 인사말 (변경인지, 공지사항 변경인지 확인 후 보내기)
    public static void SendGuildNoticeChange()
    {
        // Works in two calls like SendGuildSecede. With no box showing, it opens an input box
        // filled with the notice when m_byLetterState is 0, otherwise with the introduction, and
        // returns. A later call made while a box shows checks the text and sends using the same
        // m_byLetterState, so that value must not change between the two calls.
        if (m_CpUI_Guild_Manager == null)
            return;

        if (GetGuildGrade() != eGuildGrade.eGD_Master && GetGuildGrade() != eGuildGrade.eGD_ViceMaster)
        {
            MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MSG_GUILD31"), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
            return;
        }

        if (MsgBox.bShow == false)
        {
            if (CpUI_Guild_Manager.m_byLetterState == 0)
            {
                MsgBox.Open(eMsgBoxType.Input, KW.Get("STR_MSG_GUILD25"), "default", eCmd.GD_NoticeChange, eCmd.CloseMsgBox);
                MsgBox.Input.defaultText = m_Guild.szNotice;
                MsgBox.Input.maxChars = 30;             // TEXT 길이 30글자 고정.
            }
            else
            {
                MsgBox.Open(eMsgBoxType.Input, KW.Get("STR_MSG_GUILD24"), "default", eCmd.GD_NoticeChange, eCmd.CloseMsgBox);
                MsgBox.Input.defaultText = m_Guild.szIntroduce;
                MsgBox.Input.maxChars = 30;             // TEXT 길이 30글자 고정.
            }

            return;         // 여기서 한번 리턴. 그리고.
        }

        for (int i = 1; i < SlangTbl.nCount; i++)
        {
            // A banned word clears the input and replaces the input box with a one-button message;
            // nothing is sent.
            if (Regex.IsMatch(MsgBox.Input.text, SlangTbl.GetData((ushort)i).strID, RegexOptions.IgnoreCase))
            {
                MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MSG_GUILD38"), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
                MsgBox.Input.text = string.Empty;
                return;
            }
        }

        Connecting.Show(true);      // 여기 들어오면 패킷 보냄.

        if (CpUI_Guild_Manager.m_byLetterState == 0)
        {
            GUILD_NOTICE_CHANGE_REQ_C_TO_S send = new GUILD_NOTICE_CHANGE_REQ_C_TO_S(true);
            send.szGuildName = m_Guild.szName;
            send.szNotice = MsgBox.Input.text;
            Net.Send(LINE.GAME, MSGT.GUILD, (int)eGuildLogic.NoticeChange, send);
        }
        else
        {
            GUILD_INTRODUCE_CHANGE_REQ_C_TO_S send = new GUILD_INTRODUCE_CHANGE_REQ_C_TO_S(true);
            send.szGuildName = m_Guild.szName;
            send.szIntroduce = MsgBox.Input.text;
            Net.Send(LINE.GAME, MSGT.GUILD, (int)eGuildLogic.IntroduceChange, send);
        }
    }

// 길드 등급 변경.
    public static void SendGuildChangeGrade( CpUI_Select_Option.SendData s )
    {
        // Master only. The target name and leader unit serial come from UserProfile, and the new
        // grade comes from s.n. The local roster changes in RecvGuildGradeChange.
        if (GetGuildGrade() != eGuildGrade.eGD_Master)
        {
            MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MSG_GUILD31"), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
            return;
        }

        Connecting.Show(true);

        GUILD_GRADE_CHANGE_REQ_C_TO_S send = new GUILD_GRADE_CHANGE_REQ_C_TO_S(true);
        send.szGuildName = m_Guild.szName;
        send.szTargetName = UserProfile.m_strUserName;
        send.nTargetGrade = s.n;

        send.LeaderUnit = UserProfile.m_nLeaderUnitSerial;

        send.nMyGrade = (int)GetGuildGrade();

        Net.Send(LINE.GAME, MSGT.GUILD, (int)eGuildLogic.GradeChange, send);
    }

// 길드 멤버 추방.
    public static void SendGuildMemberKick(string name)
    {
        // Master only, and only while the war state is Normal. The message box is closed right
        // after sending, and RecvGuildMemberKick removes the roster entry.
        if (GetGuildGrade() != eGuildGrade.eGD_Master)
        {
            MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MSG_GUILD31"), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
            return;
        }

        if (m_Guild.byWarState != (byte)eGuildWarState.Normal)
        {
            MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_GUILDWAR_MSG10"), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
            return;
        }

        Connecting.Show(true);

        GUILD_MEMBER_KICK_REQ_C_TO_S send = new GUILD_MEMBER_KICK_REQ_C_TO_S(true);
        send.szGuildName = m_Guild.szName;
        send.szTargetName = name;
        Net.Send(LINE.GAME, MSGT.GUILD, (int)eGuildLogic.GradeKick, send);

        MsgBox.Close(false);
    }

// 기부 도우미 불러오기.
    public static void ContributeHelp()
    {
        if (m_CpUI_Guild_Manager == null)
            return;

        CpUI_HelpMsgBox.Show(true, (int)CpUI_HelpMsgBox.eHelpMsgState.GuildContribute, 0);
    }

// 기부하기.
    public static void SendGuild_Contribute(int nValue)
    {
        // Checks the cost against the local balance: Low needs 50000 money, Normal 100000 money
        // and High 150 gems. A byContribute of 1 or more then refuses, and a player not in the
        // roster returns silently. The chosen grade is sent as a byte.
        if (m_CpUI_Guild_Manager == null)
            return;

        switch (nValue)
        {
            case (int)eGuildContribute.Low:
                if (User.data.nMoney < 50000)
                {
                    MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MSG_GUILD56"), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
                    return;
                }
                break;
            case (int)eGuildContribute.Normal:
                if (User.data.nMoney < 100000)
                {
                    MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MSG_GUILD56"), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
                    return;
                }
                break;
            case (int)eGuildContribute.High:
                if (User.data.nGem < 150)
                {
                    MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MSG_GUILD56"), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
                    return;
                }
                break;
        }

        GUILD_MEMBER_DATA info = GetMyGuildInfo();
        if (info != null)
        {
            if (info.byContribute >= 1)
            {
                MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MSG_GUILD50"), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
                return;
            }
        }
        else
        {
            return;
        }

        Connecting.Show(true);

        GUILD_CONTRIBUTE_REQ_C_TO_S send = new GUILD_CONTRIBUTE_REQ_C_TO_S(true);
        send.szGuildName = m_Guild.szName;
        send.byContributeGrade = (byte)nValue;
        Net.Send(LINE.GAME, MSGT.GUILD, (int)eGuildLogic.ContributeReq, send);
    }
//------------------------------------------------------------------------------
// 출석체크 - 도우미

    public static void AttendHelp()
    {
        if (m_CpUI_Guild_Manager == null)
            return;

        CpUI_HelpMsgBox.Show(true, (int)CpUI_HelpMsgBox.eHelpMsgState.GuildAttend, 0);
    }
// attend
    public static void SendAttendReward()
    {
        if (m_CpUI_Guild_Manager == null)
            return;

        // Refused when m_Guild.wBeforeAttend is 0, or when the player's byAttendReward is already
        // Done; a player not in the roster returns silently.
        if (m_Guild.wBeforeAttend == 0 )
        {
            MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MSG_GUILD51"), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
            return;
        }

        GUILD_MEMBER_DATA info = GetMyGuildInfo();
        if (info != null)
        {
            if (info.byAttendReward == (int)eGuildReward.Done)
            {
                MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MSG_GUILD49"), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
                return;
            }
        }
        else
        {
            return;
        }

        Connecting.Show(true);

        GUILD_ATTEND_REWARD_REQ_C_TO_S send = new GUILD_ATTEND_REWARD_REQ_C_TO_S(true);
        send.szGuildName = m_Guild.szName;
        Net.Send(LINE.GAME, MSGT.GUILD, (int)eGuildLogic.AttendRewardReq, send);
    }

    public static void SendGuild_Attend()
    {
        // Refuses a second attendance using byAttend on the player's entry, which RecvGuildAttend
        // sets to Done.
        if (m_CpUI_Guild_Manager == null)
            return;

        GUILD_MEMBER_DATA info = GetMyGuildInfo();
        if (info != null)
        {
            if (info.byAttend == (int)eGuildAttend.Done)
            {
                MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MSG_GUILD48"), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
                return;
            }
        }
        else
        {
            return;
        }

        Connecting.Show(true);

        GUILD_ATTEND_REQ_C_TO_S send = new GUILD_ATTEND_REQ_C_TO_S(true);
        send.szGuildName = m_Guild.szName;
        Net.Send(LINE.GAME, MSGT.GUILD, (int)eGuildLogic.AttendReq, send);
    }
//------------------------------------------------------------------------------
// 길드전 매칭.
    public static void SendGuildWarMatching()
    {
        // A guild already in Fight skips every check, including the grade gate, and goes straight
        // to the battle-room request.
        if (m_Guild.byWarState == (int)eGuildWarState.Fight)   // 2이면 바로 입장.
        {
            SendGuild_WarBattleRoomData();
            return;
        }

        // Otherwise only a master or vice master can ask, and not while a request is in Ask or
        // with fewer than 5 roster members.
        if (GetGuildGrade() != eGuildGrade.eGD_Master && GetGuildGrade() != eGuildGrade.eGD_ViceMaster)
        {
            MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MSG_GUILD31"), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
            return;
        }

        if (m_Guild.byWarState == (int)eGuildWarState.Ask)
        {
            MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_GUILDWAR_MSG01"), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
            return;
        }

        if (m_MemberList.Count < 5)
        {
            MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_GUILD79"), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
            return;
        }

        GUILD_WAR_MATCHING_REQ_C_TO_S send = new GUILD_WAR_MATCHING_REQ_C_TO_S(true);
        send.nMemberCnt = m_MemberList.Count;
        send.nWarPoint = m_Guild.nWarPoint;
        send.szGuildName = m_Guild.szName;

        // Every roster name is copied into the request in roster order, along with the member
        // count and war point.
        for (int i = 0; i < m_MemberList.Count; i++)
        {
            send.aGuildMemberData[i].szName = m_MemberList[i].szName;
        }

        Net.Send(LINE.GAME, MSGT.GUILD, (int)eGuildLogic.WarMatchingReq, send);
    }
//------------------------------------------------------------------------------
// 길드스킬
    public static void SendGuild_SkillReset()
    {
        // Master only. Skips when bySkillPoint already equals nLv * GUILD_SKILL_RATE, which is 6
        // points for level 3 and a rate of 2. Needs at least GUILD_SKILL_RESET_POINT guild points.
        // The first call opens a box carrying eCmd.GD_Skill_Reset; only a call made while a box
        // shows sends.
        if (m_CpUI_Guild_Skill == null)
            return;

        if (GetGuildGrade() != eGuildGrade.eGD_Master)
        {
            MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MSG_GUILD31"), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
            return;
        }

        if (m_Guild.bySkillPoint == (m_Guild.nLv * GameDefine.GUILD_SKILL_RATE))       // 길드 스킬 포인트가 초기화 해야할 포인트와 같으면.
        {
            MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MSG_GUILD64"), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
            return;
        }

        if (m_Guild.nPoint < GameDefine.GUILD_SKILL_RESET_POINT)     // 길드 점수.
        {
            MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MSG_GUILD59"), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
            return;
        }

        if (!MsgBox.bShow)
        {
            MsgBox.Open(eMsgBoxType.TwoButton, string.Format(KW.Get("STR_MSG_GUILD57"), (int)GameDefine.GUILD_SKILL_RESET_POINT), KW.Get("STR_GUILD67"), eCmd.GD_Skill_Reset, eCmd.CloseMsgBox);
            return;
        }

        Connecting.Show(true);

        GUILD_SKILL_RESET_REQ_C_TO_S send = new GUILD_SKILL_RESET_REQ_C_TO_S(true);

        send.szGuildName = m_Guild.szName;

        Net.Send(LINE.GAME, MSGT.GUILD, (int)eGuildLogic.SkillResetReq, send);
    }

    public static void SendGuild_SkillUp(int nValue)
    {
        if (m_CpUI_Guild_Skill == null)
            return;

        // nValue indexes the skill window's info entries, and an entry without data is ignored.
        if (m_CpUI_Guild_Skill.m_aInfoSkill[nValue].m_data == null)
            return;

        if (GetGuildGrade() != eGuildGrade.eGD_Master)
        {
            MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MSG_GUILD31"), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
            return;
        }

        if (m_Guild.bySkillPoint < 1)
        {
            MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MSG_GUILD58"), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
            return;
        }

        // The upgrade cost is nSkillUpGold plus fSkillUpGoldAdjust times the skill's current
        // level, truncated to int. With 1000 gold, an adjust of 250.5 and level 2, the player's
        // guild needs 1000 + 501 = 1501 points.
        int nValue1 = m_CpUI_Guild_Skill.m_aInfoSkill[nValue].m_data.nSkillUpGold + (int)(m_CpUI_Guild_Skill.m_aInfoSkill[nValue].m_data.fSkillUpGoldAdjust * m_Guild.aSkill[m_CpUI_Guild_Skill.m_aInfoSkill[nValue].m_nIdex]);
        if (m_Guild.nPoint < nValue1)     // 길드 점수.
        {
            MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MSG_GUILD59"), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
            return;
        }

        // A skill cannot be raised past the guild's level: with nLv 3, a skill already at 3 is
        // refused.
        if (m_Guild.aSkill[m_CpUI_Guild_Skill.m_aInfoSkill[nValue].m_nIdex] >= m_Guild.nLv)
        {
            MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_GUILD76"), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
            return;
        }

        Connecting.Show(true);

        GUILD_SKILL_UP_REQ_C_TO_S send = new GUILD_SKILL_UP_REQ_C_TO_S(true);

        send.szGuildName = m_Guild.szName;
        send.szSkillCode = m_CpUI_Guild_Skill.m_aInfoSkill[nValue].m_data.code;
        send.nIndex = m_CpUI_Guild_Skill.m_aInfoSkill[nValue].m_nIdex;

        // The whole local skill array is sent along with the index and code of the skill being
        // raised.
        for (int i = 0; i < (int)eMaxGuildSkill.eCNT; i++ )
        {
            send.aSkill[i] = m_Guild.aSkill[i];
        }

        Net.Send(LINE.GAME, MSGT.GUILD, (int)eGuildLogic.SkillUPGradeReq, send );
    }

// 길드 레벨업 - 길드 포인트 사용.
    public static void SendGuild_LvUp()
    {
        // Master only. Reads the exp needed at the current level from GuildExpTbl and refuses
        // while m_Guild.nExp is below it; a level missing from the table returns silently. The
        // current level is sent, and RecvGuildLvUp applies the new one.
        if (m_CpUI_Guild_Manager == null)
            return;

        if (GetGuildGrade() != eGuildGrade.eGD_Master)
        {
            MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MSG_GUILD31"), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
            return;
        }

        CGuildExpData data = GuildExpTbl.GetData(m_Guild.nLv);
        if (data == null)
            return;

        if (data.nGuildExp > m_Guild.nExp)
        {
            MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MSG_GUILD60"), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
            return;
        }

        Connecting.Show(true);

        GUILD_LV_UP_REQ_C_TO_S send = new GUILD_LV_UP_REQ_C_TO_S(true);
        send.szGuildName = m_Guild.szName;
        send.nLv = m_Guild.nLv;
        Net.Send(LINE.GAME, MSGT.GUILD, (int)eGuildLogic.LvUpReq, send);
    }
//------------------------------------------------------------------------------
// 길드공략 시작 패킷.
    public static int m_nGuildRaidTopScore = 0;

    /// <summary>
    /// Copies the player's nTopRaidPoint into m_nGuildRaidTopScore, then sends an entry request
    /// with no fields set. RecvGuild_RaidEnterRes picks the stage from the reply's time.
    /// </summary>
    public static void SendGuild_RaidEnterReq()
    {
        GUILD_MEMBER_DATA info = GetMyGuildInfo();
        if (info == null)
            return;

        m_nGuildRaidTopScore = 0;
        m_nGuildRaidTopScore = info.nTopRaidPoint;

        Connecting.Show(true);
        GUILD_RAID_ENTER_REQ_C_TO_S send = new GUILD_RAID_ENTER_REQ_C_TO_S(true);

        Net.Send(LINE.GAME, MSGT.GUILD, (int)eGuildLogic.RaidEnterReq, send);
    }
//------------------------------------------------------------------------------
// 길드공략 - 잼으로 초기화.
    public static void SendGuild_InitRemainRaidCnt()
    {
        // Allowed only when the player's raid count is 0 and the gem balance reaches
        // GUILD_RAID_INIT_RAID_CNT_GEM. No waiting indicator is shown for this request.
        GUILD_MEMBER_DATA info = GetMyGuildInfo();
        if (info == null)
            return;

        if (info.byRaidCnt != 0)
            return;

        if (User.data.nGem < GameDefine.GUILD_RAID_INIT_RAID_CNT_GEM)
        {
            MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MESSAGE_27_35"), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
            return;
        }

        GUILD_INIT_REMAIN_RAID_CNT_REQ_C_TO_S send = new GUILD_INIT_REMAIN_RAID_CNT_REQ_C_TO_S(true);

        Net.Send(LINE.GAME, MSGT.GUILD, (int)eGuildLogic.InitRemainRaidCntReq, send);
    }

// 길드 랭킹 받기.
    public static void SendGuild_RankData()
    {
        Connecting.Show(true);

        // Sends the guild name. The reply handler fills both the ranking and the war reward rows
        // and opens the war window.
        GUILD_RANK_REQ_C_TO_S send = new GUILD_RANK_REQ_C_TO_S(true);
        send.szGuildName = m_Guild.szName;
        Net.Send(LINE.GAME, MSGT.GUILD, (int)eGuildLogic.RankReq, send);
    }
//------------------------------------------------------------------------------
// 길드전 배틀 룸 요청.
    public static void SendGuild_WarBattleRoomData()
    {
        // Starts the war info chain with both guild names. The following handlers are
        // RecvGuildWarBattleRoom, RecvGuildWarMyGuild and RecvGuildWarGuild, in that order.
        Connecting.Show(true);

        GUILD_WAR_BATTLEROOM_REQ_C_TO_S send = new GUILD_WAR_BATTLEROOM_REQ_C_TO_S(true);
        send.szMyGuildName = m_Guild.szName;
        send.szWarGuildName = m_Guild.szWarName;

        Net.Send(LINE.GAME, MSGT.GUILD, (int)eGuildLogic.WarBattleRoomReq, send);
    }

// 길드, 멤버 로그 요청.
    public static void SendGuild_WarLogData()
    {
        Connecting.Show(true);
        // The guild log and the member log use the same request type and differ only in the logic
        // code.
        GUILD_LOG_WAR_RESULT_REQ_C_TO_S send = new GUILD_LOG_WAR_RESULT_REQ_C_TO_S(true);
        Net.Send(LINE.GAME, MSGT.GUILD, (int)eGuildLogic.WarGuildLogReq, send);
    }

    public static void SendGuild_WarMemberLogData()
    {
        Connecting.Show(true);
        GUILD_LOG_WAR_RESULT_REQ_C_TO_S send = new GUILD_LOG_WAR_RESULT_REQ_C_TO_S(true);
        Net.Send(LINE.GAME, MSGT.GUILD, (int)eGuildLogic.WarMemberLogReq, send);
    }

// 길드레이드 랭킹 요청.
    public static void SendGuild_RaidRankData()
    {
        Connecting.Show(true);

        GUILD_RAID_RANK_REQ_C_TO_S send = new GUILD_RAID_RANK_REQ_C_TO_S(true);
        send.szGuildName = m_Guild.szName;
        Net.Send(LINE.GAME, MSGT.GUILD, (int)eGuildLogic.RaidRankReq, send);
    }
//------------------------------------------------------------------------------
// 길드전 상대 파티 가져오기.
    public static void SendGuild_WarEnemyParty(int nValue)
    {
        // Checks run in order: war time left, at least one filled slot among the first five of the
        // GuildWar expert party, the target's flag in the enemy room, the target not already in
        // battle, and the player listed in m_MyWarMemberList. Only then is the old opponent
        // cleared and a new one requested.
        if ( GetWarTime() == false )
        {
            MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_GUILD84"), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
            return;
        }

        int nFlag = 0;
        // nFlag counts empty slots, so 5 means all five checked slots are empty.
        for (int i = 0; i < 5; i++)
        {
            if ( User.aParty[(int)eParty.GuildWar][(int)CpUI_ExplorerEx.eSub.eSub_Expert][i].unit == null )
                ++nFlag;
        }

        if ( nFlag == 5 )
        {
            MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_GUILD78"), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
            return;
        }

        // The list widget slot is mapped to an index in m_WarMemberList. The flag lookup here goes
        // through the war info window, not through this class's FindWarGuildUserFlag.
        int nValue1 = m_CpUI_Guild_War_Info.m_CpUIList_Enemy.GetDataIdx(nValue);
        int nFlag2 = m_CpUI_Guild_War_Info.FindWarGuildUserFlag(m_WarMemberList[nValue1].szName);
        if (nFlag2 == 0)
        {
            MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_GUILDWAR_MSG04"), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
            return;
        }

        if (m_CpUI_Guild_War_Info.BattleCheckState(nValue1))
        {
            MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_GUILDWAR_MSG09"), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
            return;
        }

        bool bMessage = false;
        for (int i = 0; i < m_MyWarMemberList.Count; i++)
        {
            if(m_MyWarMemberList[i].szName == User.data.chName)
            {
                bMessage = true;
                break;
            }
        }
        
        if (bMessage == false)
        {
            MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_GUILDWAR_MSG13"), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
            return;
        }

        // 상대 파티 초기화.
        m_WarEnemyParty.Init();

        GUILD_WAR_MATCH_PARTY_REQ_C_TO_S send = new GUILD_WAR_MATCH_PARTY_REQ_C_TO_S(true);
        send.szName = m_WarMemberList[nValue1].szName;
        // The name is kept in m_strEnemyName for the entry check that SendGuild_WarEnemyCheck
        // sends.
        m_strEnemyName = m_WarMemberList[nValue1].szName;

        Net.Send(LINE.GAME, MSGT.GUILD, (int)eGuildLogic.WarGuildMatchPartyReq, send);
    }

    // 적군 장비 요청.
    public static void SendGuild_WarEnemyPartyItem(byte byPartyIdx)
    {
        // Only party indexes 0, 1 and 2 are sent; 3 and above return.
        if (byPartyIdx < 0 || byPartyIdx >= 3)
            return;

        GUILD_WAR_MATCH_ITEM_REQ_C_TO_S send = new GUILD_WAR_MATCH_ITEM_REQ_C_TO_S(true);
        send.byPartyIdx = byPartyIdx;

        Net.Send(LINE.GAME, MSGT.GUILD, (int)eGuildLogic.WarGuildMatchPartyItem, send);
    }


// 길드전 진입 패킷 보내기.
    public static void SendGuild_WarEnemyCheck()
    {
        // Needs war time left. The target is whoever was last requested in
        // SendGuild_WarEnemyParty, and a success reply starts the war stage.
        if (GetWarTime() == false)
        {
            MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_GUILD84"), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
            return;
        }

        Connecting.Show(true);

        GUILD_WAR_ENEMY_CHECK_REQ_C_TO_S send = new GUILD_WAR_ENEMY_CHECK_REQ_C_TO_S(true);
        send.szGuildName = m_Guild.szName;
        send.szTargetName = m_strEnemyName;
        Net.Send(LINE.GAME, MSGT.GUILD, (int)eGuildLogic.EnemyCheck, send);
    }
//------------------------------------------------------------------------------
// 길드전 보상.
    public static void SendGuild_WarReward()
    {
        // Server time counted as seconds from 1970-01-01 09:00, the same clock as the raid entry.
        // Claims are refused on Monday from 00:00 to 00:29 of that clock, then when nOldRanking is
        // 0, then when the player's reward is already Done. The first message opens only if no
        // other box is showing.
        DateTime target = new DateTime(1970, 1, 1, 9, 0, 0).AddSeconds( User.m_tCurServerTime );

        if (target.DayOfWeek == DayOfWeek.Monday && target.Hour == 0 && target.Minute < 30)      // 30분 아래...
        {
            if (MsgBox.bShow == false)
            {
                MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_CHECK000"), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
            }
            return;
        }

        if (Guild.m_MyGuildRankData.nOldRanking == 0)
        {
            MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_GUILDWAR_MSG015"), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
            return;
        }

        GUILD_MEMBER_DATA info = GetMyGuildInfo();
        if (info == null)
            return;

        if (info.byWarReward == (int)eGuildReward.Done)
        {
            MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_GUILDWAR_MSG016"), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
            return;
        }

        Connecting.Show(true);

        GUILD_WAR_REWARD_REQ_C_TO_S send = new GUILD_WAR_REWARD_REQ_C_TO_S(true);
        send.szGuildName = m_Guild.szName;
        Net.Send(LINE.GAME, MSGT.GUILD, (int)eGuildLogic.WarRewardReq, send);
    }


    public static void SendGuild_RaidReward()
    {
        // Same clock as the war reward, but the 00:00 to 00:29 block applies every day, and
        // m_Guild.nRaidOldPoint must be non-zero.
        DateTime target = new DateTime(1970, 1, 1, 9, 0, 0).AddSeconds(User.m_tCurServerTime);

        if (target.Hour == 0 && target.Minute < 30)      // 30분 아래...
        {
            if (MsgBox.bShow == false)
            {
                MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_CHECK000"), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
            }
            return;
        }

        if (Guild.m_Guild.nRaidOldPoint == 0)
        {
            MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_GUILDRAID_MSG05"), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
            return;
        }

        GUILD_MEMBER_DATA info = GetMyGuildInfo();
        if (info == null)
            return;
        
        if (info.byRaidReward == (int)eGuildReward.Done)
        {
            MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_GUILDWAR_MSG016"), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
            return;
        }

        Connecting.Show(true);

        GUILD_RAID_REWARD_REQ_C_TO_S send = new GUILD_RAID_REWARD_REQ_C_TO_S(true);
        send.szGuildName = m_Guild.szName;
        Net.Send(LINE.GAME, MSGT.GUILD, (int)eGuildLogic.RaidRewardReq, send);
    }

//------------------------------------------------------------------------------

}
